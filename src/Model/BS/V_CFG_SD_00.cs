/*
 * Maps the BS.V_CFG_SD_00 table or view to an entity with get-only properties holding one row of
 * settings. Each row has two format strings, three Generator document-number fields, a day count
 * and a run of CodeAttr columns.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;

using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.BS
{
    [Table("V_CFG_SD_00", Schema = "BS")]
    public partial class V_CFG_SD_00 : BaseEntity
    {
        /// <summary>
        /// ComCode and DivCode, captioned company and division, are the same pair that V_ComCodes,
        /// V_DivCodes, V_DpCodes and V_DwCodes carry.
        /// </summary>
        [DisplayName("회사")]
        public string ComCode { get; }

        [DisplayName("사업부")]
        public string DivCode { get; }
        public string PlanFormat { get; }
        public string PriceFormat { get; }
        public string GeneratorSdDocNo { get; }
        public string GeneratorSodDocNo { get; }
        public string GeneratorSrmDocNo { get; }
        /// <summary>
        /// AddDays is nullable, so a row may hold no day count at all; CodeAttr07 below is a plain
        /// bool and cannot be null.
        /// </summary>
        public int? AddDays { get; }
        public bool CodeAttr07 { get; }
        public string CodeAttr08 { get; }
        public string CodeAttr09 { get; }
        public string CodeAttr10 { get; }
        public string CodeAttr11 { get; }
        public string CodeAttr15 { get; }
        public string CodeAttr16 { get; }
        public string CodeAttr17 { get; }
    }
}
