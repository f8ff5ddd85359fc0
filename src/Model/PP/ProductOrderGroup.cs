using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.PP
{
    /// <summary>
    /// One group of production orders. Orders and their lines carry its PogID, but apart from that
    /// only its repository refers to it.
    /// </summary>
    [Table("ProductOrderGroup", Schema = "PP")]
    public class ProductOrderGroup : BaseEntity
    {
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity), DisplayName("지시그룹아이디")] public long PogID { get; set; }
    }
}
