using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.PP
{
    /// <summary>
    /// One line of a production schedule (ProductOrderScheduleMaster); only its repository refers to it.
    /// </summary>
    [Table("ProductOrderScheduleDetail", Schema = "PP")]
    public class ProductOrderScheduleDetail : BaseEntity
    {
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity), DisplayName("생산일정상세아이디")] public long PosdID { get; set; }
    }
}
