/*
 * Maps the PM.Measuring table with only its key MeasuringID; no other column of the instrument is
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
    [Table("Measuring", Schema = "PM")]
    public class Measuring : BaseEntity
    {
        /// <summary>
        /// Identity value assigned by the database on insert.
        /// </summary>
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity), DisplayName("One measuring instrument; only its repository refers to it.")] public long MeasuringID { get; set; }
    }
}
