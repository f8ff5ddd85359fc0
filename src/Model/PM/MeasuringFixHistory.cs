/*
 * Maps the PM.MeasuringFixHistory table with only its key MeasuringFixHisID; no other column of
 * the repair or calibration entry is mapped here.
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
    [Table("MeasuringFixHistory", Schema = "PM")]
    public class MeasuringFixHistory : BaseEntity
    {
        /// <summary>
        /// Identity value assigned by the database on insert.
        /// </summary>
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity), DisplayName("One repair or calibration entry of a measuring instrument; only its repository refers to it.")] public long MeasuringFixHisID { get; set; }
    }
}
