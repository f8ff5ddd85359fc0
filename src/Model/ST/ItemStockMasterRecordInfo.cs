/*
 * Maps the table ST.ItemStockMasterRecordInfo to an entity whose one mapped column is its
 * database-generated key, SmriID.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.ST
{
    /// <summary>
    /// 
    /// </summary>
    [Table("ItemStockMasterRecordInfo", Schema = "ST")]
    public class ItemStockMasterRecordInfo : BaseEntity
    {
        /// <summary>
        /// The database sets SmriID when the row is inserted, and the key then identifies that row.
        /// </summary>
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity), DisplayName("Header of a stock snapshot record; only its repository refers to it.")] public long SmriID { get; set; }
    }
}
