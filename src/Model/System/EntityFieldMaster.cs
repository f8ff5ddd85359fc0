using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.SY
{
    /// <summary>
    /// A field-set header of an entity (System.EntityFieldMaster). The project reads no column of it beyond its key.
    /// </summary>
    [Table("EntityFieldMaster", Schema = "System")]
    public class EntityFieldMaster : BaseEntity
    {
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity), DisplayName("필드마스터아이디")] public long EntityFieldMasterID { get; set; }
    }
}
