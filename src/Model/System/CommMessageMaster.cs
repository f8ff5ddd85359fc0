using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.SY
{
    /// <summary>
    /// A message room (System.CommMessageMaster); its messages are CommMessageDetail rows joined by MessageRoomID.
    /// </summary>
    [Table("CommMessageMaster", Schema = "System")]
    public class CommMessageMaster : BaseEntity
    {
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity), DisplayName("메세지마스터아이디")] public long MessageRoomID { get; set; }
    }
}
