using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.BS
{
    /// <summary>
    /// Material settings (view BS.V_CFG_MM_10 over the CFG-MM-10 code): the names of the
    /// procedures that return the next stock-in and stock-out document numbers.
    /// </summary>
    [Table("V_CFG_MM_10", Schema = "BS")]
    public class V_CFG_MM_10 : BaseEntity
    {
        [DisplayName("입고번호생성")] public string GeneratorSiDocNo { get; set; }
        [DisplayName("출고번호생성")] public string GeneratorSoDocNo { get; set; }
    }
}
