/*
 * Maps one row of the SD.ProjectTodo table to an entity derived from BaseEntity. Each row holds a
 * to-do's text, tags, a date range, completion, hold, use and removal flags, five generic
 * attribute columns and audit fields. The creator's and updater's user records are linked through
 * join attributes that match their login IDs.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq.Expressions;
using Wavegram.RxControls.Data.Entity;
using Wavegram.RxControls.Data;
using PelneZa.Core.Model.Base;

namespace PelneZa.Core.Model.SD
{
    [Table("ProjectTodo", Schema = "SD")]
    public class ProjectTodo : BaseEntity
    {
        /// <summary>
        /// The database generates this identity value on insert, so code creating a record should
        /// not supply it.
        /// </summary>
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public long ID { get; set; }
        public long PJID { get; set; }
        public string ComCode { get; set; }
        public string DivCode { get; set; }
        public bool IsCompleted { get; set; }
        public bool IsHold { get; set; }
        public string Title { get; set; }
        public string Contents { get; set; }
        public string Tags { get; set; }
        public DateTime FrDate { get; set; }
        public DateTime ToDate { get; set; }
        public bool IsUse { get; set; }
        public bool IsRemove { get; set; }
        /// <summary>
        /// Of the five generic attribute columns, only Attr01 is given a display name.
        /// </summary>
        [DisplayName("작업유형")]
        public string Attr01 { get; set; }
        public string Attr02 { get; set; }
        public string Attr03 { get; set; }
        public string Attr04 { get; set; }
        public string Attr05 { get; set; }
        public DateTime CreateDate { get; set; }
        public string CreateUser { get; set; }
        public DateTime UpdateDate { get; set; }
        public string UpdateUser { get; set; }
        /// <summary>
        /// Links to the Users row whose LoginID equals CreateUser and reads only its LoginID and
        /// UserName columns; the join is manual and not always made.
        /// </summary>
        [EntityJoin(Mapping = new[] { "CreateUser = LoginID" }, Columns = new[] { "LoginID", "UserName" }, IsAlwaysJoin = false, Mode = EntityJoinMode.Manual)]
        public virtual Users CreateUserItem { get; set; }
        /// <summary>
        /// Same join as CreateUserItem, matched on UpdateUser instead.
        /// </summary>
        [EntityJoin(Mapping = new[] { "UpdateUser = LoginID" }, Columns = new[] { "LoginID", "UserName" }, IsAlwaysJoin = false, Mode = EntityJoinMode.Manual)]
        public virtual Users UpdateUserItem { get; set; }

        public string ImageContents { get; set; }
        public string Status { get; set; }
    }
}
