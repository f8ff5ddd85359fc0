using System;
using System.Data.Common;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;
using Wavegram.RxEntityFramework;
using NCalc;

namespace PelneZa.Core.Model.Base
{
    /// <summary>
    /// 권한 Master
    /// </summary>
    [Table("RoleMaster", Schema = "Base")]
    public class RoleMaster : BaseEntity
    {
        /// <summary>
        ///RoleID
        /// </summary>
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity), DisplayName("RoleID")]
        public int RoleID { get; private set; }

        /// <summary>
        ///권한명
        /// </summary>
        [DisplayName("권한명")]
        public string RoleName { get; private set; }

        /// <summary>
        ///비고
        /// </summary>
        [DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true, Value = "")]
        [DisplayName("비고")]
        public string Remark { get; private set; }

        /// <summary>
        ///사용
        /// </summary>
        [DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true, Value = true)]
        [DisplayName("사용")]
        public bool IsUse { get; private set; }

        /// <summary>
        ///삭제
        /// </summary>
        [DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true, Value = false)]
        [DisplayName("삭제")]
        public bool IsRemove { get; private set; }

        /// <summary>
        ///생성일
        /// </summary>
        [DisplayName("생성일")]
        public DateTime CreateDate { get; private set; }

        /// <summary>
        ///생성자
        /// </summary>
        [DisplayName("생성자")]
        public string CreateUser { get; private set; }

        /// <summary>
        ///수정일
        /// </summary>
        [DisplayName("수정일")]
        public DateTime UpdateDate { get; private set; }

        /// <summary>
        ///수정자
        /// </summary>
        [DisplayName("수정자")]
        public string UpdateUser { get; private set; }
    }
}
