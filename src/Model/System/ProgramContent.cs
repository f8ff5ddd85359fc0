using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.SY
{
    /// <summary>
    /// Content attached to a program screen (System.ProgramContent). The project reads no column of it beyond its key.
    /// </summary>
    [Table("ProgramContent", Schema = "System")]
    public class ProgramContent : BaseEntity
    {
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity), DisplayName("프로그램내용아이디")] public long ProgramContentID { get; set; }
    }
}
