using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.BS
{
    /// <summary>
    /// One code of a code group (BS.GroupCodeItem): the value and name of the code within its
    /// GroupCode, plus fifteen free text attributes whose meaning depends on the group. The V_* code
    /// views and the V_CFG_* configuration views are built over these rows.
    /// </summary>
    [Table("GroupCodeItem", Schema = "BS")]
    public class GroupCodeItem : BaseEntity
    {
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity), DisplayName("코드아이디")] public long CodeID { get; set; }
        [DisplayName("그룹코드")] public string GroupCode { get; set; }
        [DisplayName("코드값")] public string CodeValue { get; set; }
        [DisplayName("코드명")] public string CodeName { get; set; }

        #region :: 코드 속성 ::
        /// <summary>
        /// The attributes are text even where a group keeps flags in them ("true"/"false"), so they
        /// are compared as strings.
        /// </summary>
        [DisplayName("속성1")] public string CodeAttr01 { get; set; }
        [DisplayName("속성2")] public string CodeAttr02 { get; set; }
        [DisplayName("속성3")] public string CodeAttr03 { get; set; }
        [DisplayName("속성4")] public string CodeAttr04 { get; set; }
        [DisplayName("속성5")] public string CodeAttr05 { get; set; }
        [DisplayName("속성6")] public string CodeAttr06 { get; set; }
        [DisplayName("속성7")] public string CodeAttr07 { get; set; }
        [DisplayName("속성8")] public string CodeAttr08 { get; set; }
        [DisplayName("속성9")] public string CodeAttr09 { get; set; }
        [DisplayName("속성10")] public string CodeAttr10 { get; set; }
        [DisplayName("속성11")] public string CodeAttr11 { get; set; }
        [DisplayName("속성12")] public string CodeAttr12 { get; set; }
        [DisplayName("속성13")] public string CodeAttr13 { get; set; }
        [DisplayName("속성14")] public string CodeAttr14 { get; set; }
        [DisplayName("속성15")] public string CodeAttr15 { get; set; }
        #endregion

        [DisplayName("회사")] public string ComCode { get; set; }
        [DisplayName("사업부")] public string DivCode { get; set; }
        /// <summary>
        /// New records default IsUse to 1 and IsRemove to 0 when these are null.
        /// </summary>
        [DbValue(Value = 1, ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true), DisplayName("사용")] public bool? IsUse { get; set; }
        [DbValue(Value = 0, ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true), DisplayName("삭제")] public bool? IsRemove { get; set; }
    }
}
