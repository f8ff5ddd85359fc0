using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.PP
{
    /// <summary>
    /// One holding furnace (보온로); only its repository refers to it.
    /// </summary>
    [Table("HeaterMaster", Schema = "PP")]
    public class HeaterMaster : BaseEntity
    {
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity), DisplayName("보온로아이디")] public long HeaterID { get; set; }
    }
}
