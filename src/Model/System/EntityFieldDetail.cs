using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.SY
{
    /// <summary>
    /// One field of an entity field set (System.EntityFieldDetail). The project reads no column of it beyond its key.
    /// </summary>
    [Table("EntityFieldDetail", Schema = "System")]
    public class EntityFieldDetail : BaseEntity
    {
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity), DisplayName("필드디테일아이디")] public long EntityFieldDetailID { get; set; }
    }
}
