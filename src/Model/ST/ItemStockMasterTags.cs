using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.ST
{
    /// <summary>
    /// One named tag value attached to a stock lot (for example "TEETH" or "GOLD").
    /// </summary>
    [Table("ItemStockMasterTags", Schema = "ST")]
    public class ItemStockMasterTags : BaseEntity
    {
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity), DisplayName("태그아이디")] public long TagID { get; set; }
        [DisplayName("재고아이디")] public long SmID { get; set; }
        [DisplayName("태그")] public string Tag { get; set; }
        [DisplayName("태그값")] public string TagValue { get; set; }
    }
}
