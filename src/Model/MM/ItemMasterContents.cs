using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.MM
{
    /// <summary>
    /// 품목 도면/첨부파일: one file (drawing, document) attached to an item. The file bytes sit in
    /// the table's CONTENTS column, which is written and read by separate SQL and is not mapped
    /// here, so listing these rows does not load the files. Every save raises Version and writes
    /// a copy to ItemMasterContentsHistory.
    /// </summary>
    [Table("ItemMasterContents", Schema = "MM")]
    public class ItemMasterContents : BaseEntity
    {
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity), DisplayName("도면아이디")] public long ImcID { get; set; }
        [DisplayName("회사")] public string ComCode { get; set; }
        [DisplayName("사업부")] public string DivCode { get; set; }
        [DisplayName("품목아이디")] public long ItemID { get; set; }
        [DisplayName("품목코드")] public string ItemCode { get; set; }
        [DisplayName("버전")] public int Version { get; set; }
        [DisplayName("파일명")] public string FileName { get; set; }
        [DisplayName("확장자")] public string FileExtName { get; set; }
        [DisplayName("전체파일명")] public string FileFullName { get; set; }
        [DisplayName("속성1")] public string ImcAttr01 { get; set; }
        [DisplayName("속성2")] public string ImcAttr02 { get; set; }
        [DisplayName("속성3")] public string ImcAttr03 { get; set; }
        [DisplayName("속성4")] public string ImcAttr04 { get; set; }
        [DisplayName("속성5")] public string ImcAttr05 { get; set; }
        /// <summary>
        /// On new records only, a null or empty Remark is written as an empty string.
        /// </summary>
        [DbValue(Value = "", ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true), DisplayName("비고")] public string Remark { get; set; }
        /// <summary>
        /// New records default IsUse to 1 and IsRemove to 0 when these are null.
        /// </summary>
        [DbValue(Value = 1, ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true), DisplayName("사용")] public bool? IsUse { get; set; }
        [DbValue(Value = 0, ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true), DisplayName("삭제")] public bool? IsRemove { get; set; }
        [DisplayName("생성일")] public DateTime? CreateDate { get; set; }
        [DisplayName("생성자")] public string CreateUser { get; set; }
        [DisplayName("수정일")] public DateTime? UpdateDate { get; set; }
        [DisplayName("수정자")] public string UpdateUser { get; set; }
    }
}
