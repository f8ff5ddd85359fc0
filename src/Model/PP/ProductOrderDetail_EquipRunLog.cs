using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.PP
{
    /// <summary>
    /// One machine run record of a production order line; only its repository refers to it.
    /// </summary>
    [Table("ProductOrderDetail_EquipRunLog", Schema = "PP")]
    public class ProductOrderDetail_EquipRunLog : BaseEntity
    {
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity), DisplayName("설비가동기록아이디")] public long RunLogID { get; set; }
    }
}
