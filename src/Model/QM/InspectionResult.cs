/*
 * Maps table QM.InspectionResult to an entity that holds nothing but its identity key.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.QM
{
    /// <summary>
    /// 
    /// </summary>
    [Table("InspectionResult", Schema = "QM")]
    public class InspectionResult : BaseEntity
    {
        /// <summary>
        /// The database assigns this key on insert; the DisplayName here holds a descriptive
        /// sentence.
        /// </summary>
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity), DisplayName("Header of an inspection result; only its repository refers to it.")] public long IrID { get; set; }
    }
}
