/*
 * Maps the PM.MeasuringHistory table with only its key MeasuringHisID; no other column of the
 * history entry is mapped here.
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
    [Table("MeasuringHistory", Schema = "PM")]
    public class MeasuringHistory : BaseEntity
    {
        /// <summary>
        /// Identity value assigned by the database on insert.
        /// </summary>
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity), DisplayName("One history entry of a measuring instrument; only its repository refers to it.")] public long MeasuringHisID { get; set; }
    }
}
