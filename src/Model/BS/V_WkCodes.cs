/*
 * Maps BS.V_WkCodes to a read-only Entity Framework class. It carries the shared code, company and
 * division columns, a Remark text and the usage flags. Its audit columns are the creating user
 * plus the update user and update date.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using Wavegram.RxControls.Data.Entity;


namespace PelneZa.Core.Model.BS
{
    [System.ComponentModel.DataAnnotations.Schema.Table("V_WkCodes", Schema = "BS")]
    public class V_WkCodes : BaseEntity
    {
        public long CodeID { get; }
        public long GroupCodeId { get; }
        public string GroupCode { get; }
        public string CodeName { get; }
        public string CodeValue { get; }
        public string ComCode { get; }
        public string DivCode { get; }

        /// <summary>
        /// Remark is the only string property in these BS classes that carries a DbValue attribute.
        /// It joins IsUse and IsRemove under the NullOrEmpty option with IsNew set.
        /// </summary>
        [DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true, Value = "")]
        [DisplayName("비고")]
        public string Remark { get;}

        [DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true, Value = 1)]
        [DisplayName("사용")]
        public bool? IsUse { get; }

        [DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true, Value = 0)]
        [DisplayName("삭제")]
        public bool? IsRemove { get;}
        [DisplayName("생성자")]
        public string CreateUser { get; }
        [DisplayName("수정일")]
        public DateTime UpdateDate { get; }
        [DisplayName("수정자")]
        public string UpdateUser { get; }

    }
}
