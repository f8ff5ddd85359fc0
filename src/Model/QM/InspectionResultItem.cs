/*
 * Maps table QM.InspectionResultItem to an entity that holds nothing but its identity key.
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
    [Table("InspectionResultItem", Schema = "QM")]
    public class InspectionResultItem : BaseEntity
    {
        /// <summary>
        /// The database assigns this key on insert; the DisplayName here holds a descriptive
        /// sentence.
        /// </summary>
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity), DisplayName("One checked item of an inspection result; only its repository refers to it.")] public long IriID { get; set; }
    }
}
