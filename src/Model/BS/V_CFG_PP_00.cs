using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.BS
{
    /// <summary>
    /// Production settings (view BS.V_CFG_PP_00 over the CFG-PP-00 code): the procedures that
    /// return the next production document and lot numbers.
    /// </summary>
    [Table("V_CFG_PP_00", Schema = "BS")]
    public class V_CFG_PP_00 : BaseEntity
    {
        [DisplayName("지시번호생성")] public string GeneratorPodDocNo { get; set; }
        /// <summary>
        /// Procedure name for the production result and raw-material document numbers.
        /// </summary>
        [DisplayName("실적번호생성")] public string CodeAttr06 { get; set; }
        /// <summary>
        /// Lot-number command; "{0}" in it is replaced before it runs.
        /// </summary>
        [DisplayName("로트번호생성")] public string CodeAttr07 { get; set; }
        [DisplayName("공정지시번호생성")] public string CodeAttr08 { get; set; }
        [DisplayName("공정실적번호생성")] public string CodeAttr09 { get; set; }
    }
}
