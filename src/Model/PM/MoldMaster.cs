/*
 * Maps the PM.MoldMaster table with only its key MoldID; no other column of the mold is mapped
 * here.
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
    [Table("MoldMaster", Schema = "PM")]
    public class MoldMaster : BaseEntity
    {
        /// <summary>
        /// Identity value assigned by the database on insert.
        /// </summary>
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity), DisplayName("One mold; only its repository refers to it.")] public long MoldID { get; set; }
    }
}
