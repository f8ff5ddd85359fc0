/*
 * Maps the table ST.MaterialDetail to an entity whose only mapped column is its key, MtdID.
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
    [Table("MaterialDetail", Schema = "ST")]
    public class MaterialDetail : BaseEntity
    {
        /// <summary>
        /// The database assigns MtdID when the row is inserted, and the key then identifies that
        /// row.
        /// </summary>
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity), DisplayName("One line of a material document; only its repository refers to it.")] public long MtdID { get; set; }
    }
}
