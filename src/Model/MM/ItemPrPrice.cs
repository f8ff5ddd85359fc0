using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.MM
{
    /// <summary>
    /// 구매단가: one purchase price row of an item.
    /// </summary>
    [Table("ItemPrPrice", Schema = "MM")]
    public class ItemPrPrice : BaseEntity
    {
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity), DisplayName("구매단가아이디")] public long IppID { get; set; }
    }
}
