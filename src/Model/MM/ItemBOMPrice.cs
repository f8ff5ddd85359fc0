using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.MM
{
    /// <summary>
    /// BOM 단가: the unit cost of an item used in BOM costing, joined to BOM lines by ItemID. A
    /// BOM line uses it when its item is not of type "10" and has no purchase price of its own.
    /// </summary>
    [Table("ItemBOMPrice", Schema = "MM")]
    public class ItemBOMPrice : BaseEntity
    {
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity), DisplayName("BOM단가아이디")] public long IbpID { get; set; }
        [DisplayName("품목아이디")] public long ItemID { get; set; }
        [DisplayName("단가1")] public decimal? Unitpr1 { get; set; }
    }
}
