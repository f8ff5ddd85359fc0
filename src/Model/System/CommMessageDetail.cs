/*
 * Maps one message row of a message room to the System.CommMessageDetail table, holding sender and
 * recipient codes and types plus company and division codes. The database assigns the key, and
 * server time from getdate() fills the date columns, as marked on each property. Properties marked
 * NotMapped are not table columns. The reference properties are optional joins: to the room
 * master, to per-message info, and to sender and recipient lookups that depend on FrClientType.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.SY
{

    [Table("CommMessageDetail", Schema = "System")]
    public class CommMessageDetail : BaseEntity
    {

        /// <summary>
        /// Identity column, so the value is assigned by the database on insert.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [DisplayName("메세지디테일아이디")]
        public long MessageContentID { get; }

        [DisplayName("메세지마스터아이디")]
        public long MessageRoomID { get; }

        [DisplayName("메세지내용")]
        public string MessageContent { get; }
        
        [DisplayName("발신대상코드")]
        public string FrClientCodes { get; }

        [DisplayName("수신대상코드")]
        public string ToClientCodes { get; }

        [DisplayName("발신대상타입")]
        public string FrClientType { get; }

        [DisplayName("수신대상타입")]
        public string ToClientType { get; }

        /// <summary>
        /// Set to the server's getdate() on insert when null or empty, and left unchanged on
        /// update.
        /// </summary>
        [DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true, IsUpdate = false, Value = "sql:getdate()")]
        [DisplayName("메세지날짜및시간")]
        public DateTime? MessageDate { get; }

        /// <summary>
        /// Held as object rather than a date type, and never stored.
        /// </summary>
        [DisplayName("경과시간")]
        [NotMapped]
        public object MessageExDate { get; }

        [DisplayName("최근대화내용")]
        [NotMapped]
        public string MessageNew { get; }

        [DisplayName("FR최근대화")]
        [NotMapped]
        public string FrMessageNew { get; }

        [DisplayName("To최근대화")]
        [NotMapped]
        public string ToMessageNew { get; }

        [DisplayName("회사")]
        public string ComCode { get; }

        [DisplayName("사업부")]
        public string DivCode { get; }

        [DisplayName("사용여부")]
        public bool IsUse { get; }

        [DisplayName("삭제여부")]
        public bool IsRemove { get; }

        [DisplayName("생성자")]
        public string CreateUser { get; }

        /// <summary>
        /// Filled the same way as MessageDate: on insert only.
        /// </summary>
        [DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true, IsUpdate = false, Value = "sql:getdate()")]
        [DisplayName("생성일")]
        public DateTime? CreateDate { get; }

        [DisplayName("수정자")]
        public string UpdateUser { get; }

        /// <summary>
        /// Unlike CreateDate, this is also filled with getdate() on update.
        /// </summary>
        [DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true, IsUpdate = true, Value = "sql:getdate()")]
        [DisplayName("수정일")]
        public DateTime? UpdateDate { get; }

        #region 참조관계

        /// <summary>
        /// Joined only when requested, because IsAlwaysJoin is false.
        /// </summary>
        [EntityJoin(Mapping = new string[] { "MessageRoomID = MessageRoomID" }, IsAlwaysJoin = false)]
        public virtual CommMessageMaster MasterItem { get; }

        /// <summary>
        /// Matches on both room and content ID, so info belongs to exactly this message.
        /// </summary>
        [EntityJoin(Mapping = new string[] { "MessageRoomID = MessageRoomID", "MessageContentID = MessageContentID" }, IsAlwaysJoin = false)]
        public virtual CommMessageInfo MessageInfo { get; }

        /// <summary>
        /// Looks up the recipient code among active items of group T0480.
        /// </summary>
        [EntityJoin(Mapping = new string[] { "ToClientCodes = CodeValue" }, IsAlwaysJoin = false , TargetFilter =  "[AUTO].GroupCode = 'T0480' AND [AUTO].IsUSE = 1")]
        public virtual BS.GroupCodeItem ClientItem { get; }

        /// <summary>
        /// The MES filter here and the DAS filter below are exclusive, so at most one sender lookup
        /// can match a row.
        /// </summary>
        [EntityJoin(Mapping = new string[] { "FrClientCodes = LoginID" }, IsAlwaysJoin = false, TargetFilter = "[AUTO].IsUSED = 1 AND [PARENT].FrClientType = 'MES'" )]
        public virtual Base.Users FrClientUserItem { get; }

        [EntityJoin(Mapping = new string[] { "FrClientCodes = CodeValue" }, IsAlwaysJoin = false, TargetFilter = "[AUTO].GroupCode = 'T0480' AND [AUTO].IsUSE = 1 AND [PARENT].FrClientType = 'DAS'")]
        public virtual BS.GroupCodeItem FrClientDasItem { get; }

        [NotMapped]
        public int UnReadCount { get; }
        #endregion

    }
}
