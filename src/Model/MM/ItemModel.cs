using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.MM
{
    /// <summary>
    /// 품목 모델: a model of an item (by ItemID) with its own price; a shipment line whose item
    /// has one is priced from ItemPrice instead of the item's ItemSePrice.
    /// </summary>
    [Table("ItemModel", Schema = "MM")]
    public class ItemModel : BaseEntity
    {
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity), DisplayName("모델아이디")] public long ImdID { get; set; }
        [DisplayName("품목아이디")] public long ItemID { get; set; }
        [DisplayName("모델단가")] public decimal ItemPrice { get; set; }
    }
}
