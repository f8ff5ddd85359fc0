using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.BS
{
    /// <summary>
    /// An attribute definition of a code group (BS.GroupCodeAttr), naming what the CodeAttr columns
    /// of its GroupCodeItem rows hold. The project reads no column of it beyond its key.
    /// </summary>
    [Table("GroupCodeAttr", Schema = "BS")]
    public class GroupCodeAttr : BaseEntity
    {
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity), DisplayName("그룹속성아이디")] public long GroupCodeAttrID { get; set; }
    }
}
