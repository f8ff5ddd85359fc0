using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.ST
{
    /// <summary>
    /// One recorded snapshot of stock lots; only its repository refers to it.
    /// </summary>
    [Table("ItemStockMasterRecord", Schema = "ST")]
    public class ItemStockMasterRecord : BaseEntity
    {
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity), DisplayName("재고기록아이디")] public long SmrID { get; set; }
    }
}
