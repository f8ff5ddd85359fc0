using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.MM
{
    /// <summary>
    /// 판매단가: one sales price row of an item.
    /// </summary>
    [Table("ItemSePrice", Schema = "MM")]
    public class ItemSePrice : BaseEntity
    {
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity), DisplayName("판매단가아이디")] public long IspID { get; set; }
    }
}
