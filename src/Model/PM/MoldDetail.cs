/*
 * Maps the PM.MoldDetail table with only its key MoldDtlID; no other column of the mold line is
 * mapped here.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.PM
{
    /// <summary>
    /// 
    /// </summary>
    [Table("MoldDetail", Schema = "PM")]
    public class MoldDetail : BaseEntity
    {
        /// <summary>
        /// Identity value assigned by the database on insert.
        /// </summary>
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity), DisplayName("One line of a mold (its parts or uses); only its repository refers to it.")] public long MoldDtlID { get; set; }
    }
}
