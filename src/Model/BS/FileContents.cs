using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.BS
{
    /// <summary>
    /// A stored file (BS.FileContents), attached to a row of another area: TargetSystem names the
    /// area (e.g. 'PM') and TargetIdx the key of the row it belongs to.
    /// </summary>
    [Table("FileContents", Schema = "BS")]
    public class FileContents : BaseEntity
    {
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity), DisplayName("파일아이디")] public long FileID { get; set; }
        [DisplayName("대상시스템")] public string TargetSystem { get; set; }
        [DisplayName("대상아이디")] public long TargetIdx { get; set; }
    }
}
