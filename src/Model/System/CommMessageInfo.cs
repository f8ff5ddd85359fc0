using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.SY
{
    /// <summary>
    /// Delivery information of one message (System.CommMessageInfo), joined to its CommMessageDetail
    /// by MessageRoomID and MessageContentID.
    /// </summary>
    [Table("CommMessageInfo", Schema = "System")]
    public class CommMessageInfo : BaseEntity
    {
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity), DisplayName("메세지정보아이디")] public long MessageInfoID { get; set; }
        [DisplayName("메세지마스터아이디")] public long MessageRoomID { get; set; }
        [DisplayName("메세지디테일아이디")] public long MessageContentID { get; set; }
    }
}
