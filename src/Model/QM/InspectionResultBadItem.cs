/*
 * Maps table QM.InspectionResultBadItem to an entity that holds nothing but its identity key.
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
    [Table("InspectionResultBadItem", Schema = "QM")]
    public class InspectionResultBadItem : BaseEntity
    {
        /// <summary>
        /// The database assigns this key on insert; the DisplayName here holds a descriptive
        /// sentence.
        /// </summary>
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity), DisplayName("One defect found in an inspection result; only its repository refers to it.")] public long IrbID { get; set; }
    }
}
