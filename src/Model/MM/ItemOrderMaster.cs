/*
 * Maps the MM.ItemOrderMaster table with only its key; no other column of the purchase order
 * header is mapped here.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.MM
{
    /// <summary>
    /// 발주 헤더: one purchase order document.
    /// </summary>
    [Table("ItemOrderMaster", Schema = "MM")]
    public class ItemOrderMaster : BaseEntity
    {
        /// <summary>
        /// Identity value assigned by the database on insert.
        /// </summary>
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity), DisplayName("발주아이디")] public long IomID { get; set; }
    }
}
