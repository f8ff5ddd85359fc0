using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.BS
{
    /// <summary>
    /// A code group header (BS.GroupCodeMaster); the codes of the group are GroupCodeItem rows.
    /// The project reads no column of it beyond its key.
    /// </summary>
    [Table("GroupCodeMaster", Schema = "BS")]
    public class GroupCodeMaster : BaseEntity
    {
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity), DisplayName("그룹코드아이디")] public long GroupCodeID { get; set; }
    }
}
