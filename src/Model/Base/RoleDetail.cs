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
    /// Detail 설명
    /// </summary>
    [Table("RoleDetail", Schema = "Base")]
    public class RoleDetail : BaseEntity
    {
        /// <summary>
        ///RoleID
        /// </summary>
        [Key, DisplayName("RoleID")]
        public int RoleID { get; private set; }

        /// <summary>
        ///MenuID
        /// </summary>
        [Key, DisplayName("MenuID")]
        public int MenuID { get; private set; }

        /// <summary>
        ///Role01
        /// </summary>
        [DisplayName("Role01")]
        public string Role01 { get; private set; }

        /// <summary>
        ///Role02
        /// </summary>
        [DisplayName("Role02")]
        public string Role02 { get; private set; }

        /// <summary>
        ///Role03
        /// </summary>
        [DisplayName("Role03")]
        public string Role03 { get; private set; }

        /// <summary>
        ///Role04
        /// </summary>
        [DisplayName("Role04")]
        public string Role04 { get; private set; }

        /// <summary>
        ///Role05
        /// </summary>
        [DisplayName("Role05")]
        public string Role05 { get; private set; }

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
