/*
 * Maps the table ST.MaterialMaster to an entity that holds nothing but its key, MtmID.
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
    [Table("MaterialMaster", Schema = "ST")]
    public class MaterialMaster : BaseEntity
    {
        /// <summary>
        /// MtmID is an identity key: the database fills it on insert, and it identifies the row
        /// afterwards.
        /// </summary>
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity), DisplayName("Header of a material document; only its repository refers to it.")] public long MtmID { get; set; }
    }
}
