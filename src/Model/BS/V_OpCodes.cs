/*
 * Maps the BS.V_OpCodes database object to an Entity Framework class holding each code row's
 * identifiers and text, its company and division columns, usage flags and audit stamps. Every
 * property has only a getter, so callers can read the values but cannot assign them.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.BS
{
    /// <summary>
    /// The Table attribute overrides the class-name convention, so renaming the class leaves the
    /// mapped name and the BS schema unchanged.
    /// </summary>
    [System.ComponentModel.DataAnnotations.Schema.Table("V_OpCodes", Schema = "BS")]
    public class V_OpCodes : BaseEntity
    {
        public long CodeID { get; }
        public long GroupCodeId { get; }
        public string GroupCode { get; }
        public string CodeName { get; }
        public string CodeValue { get; }
        public string ComCode { get; }
        public string DivCode { get; }

        [DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true, Value = 1)]
        [DisplayName("사용")]
        public bool? IsUse { get; }

        [DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true, Value = 0)]
        [DisplayName("삭제")]
        public bool? IsRemove { get;}

        [DisplayName("생성일")]
        public DateTime CreateDate { get; }
        [DisplayName("생성자")]
        public string CreateUser { get; }
        [DisplayName("수정일")]
        public DateTime UpdateDate { get; }
        [DisplayName("수정자")]
        public string UpdateUser { get; }
    }
}
