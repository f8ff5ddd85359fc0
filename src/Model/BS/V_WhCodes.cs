/*
 * Maps BS.V_WhCodes to a read-only Entity Framework class with the same code, company, division,
 * usage-flag and audit columns as V_OpCodes and no further fields.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.BS
{
    [System.ComponentModel.DataAnnotations.Schema.Table("V_WhCodes", Schema = "BS")]
    public class V_WhCodes : BaseEntity
    {
        public long CodeID { get; }
        public long GroupCodeId { get; }
        public string GroupCode { get; }
        public string CodeName { get; }
        public string CodeValue { get; }
        public string ComCode { get; }
        public string DivCode { get; }

        /// <summary>
        /// IsUse is nullable, so null is a valid stored state. Its DbValue arguments set Value 1,
        /// against Value 0 on IsRemove, and both use the NullOrEmpty option with IsNew true.
        /// </summary>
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
