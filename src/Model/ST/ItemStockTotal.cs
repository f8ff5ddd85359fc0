/*
 * Maps the table ST.ItemStockTotal to an entity that carries only its database-generated key,
 * IstID.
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
    [Table("ItemStockTotal", Schema = "ST")]
    public class ItemStockTotal : BaseEntity
    {
        /// <summary>
        /// Being an identity key, IstID gets its value from the database when the row is inserted.
        /// </summary>
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity), DisplayName("One stock total row; only its repository refers to it.")] public long IstID { get; set; }
    }
}
