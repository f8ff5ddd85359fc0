using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.PP
{
    /// <summary>
    /// One tag value attached to a production result (ProductResultMaster); only its repository refers to it.
    /// </summary>
    [Table("ProductResultMasterTag", Schema = "PP")]
    public class ProductResultMasterTag : BaseEntity
    {
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity), DisplayName("태그아이디")] public long TagID { get; set; }
    }
}
