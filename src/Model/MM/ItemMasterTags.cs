using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.MM
{
    /// <summary>
    /// 품목 태그: one named value attached to an item (for example its image, stored as text in
    /// TagContents under the tag "image").
    /// </summary>
    [Table("ItemMasterTags", Schema = "MM")]
    public class ItemMasterTags : BaseEntity
    {
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity), DisplayName("태그아이디")] public long TagID { get; set; }
        [DisplayName("품목아이디")] public long ItemID { get; set; }
        [DisplayName("태그")] public string Tag { get; set; }
        [DisplayName("태그값")] public string TagValue { get; set; }
        [DisplayName("태그내용")] public string TagContents { get; set; }
    }
}
