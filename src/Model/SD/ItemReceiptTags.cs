using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.SD
{
    /// <summary>
    /// 입고태그: a tag row attached to a received item. Only its key is used by the project's code.
    /// </summary>
    [Table("ItemReceiptTags", Schema = "SD")]
    public class ItemReceiptTags : BaseEntity
    {
        #region 테이블 컬럼
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity), DisplayName("입고태그아이디")] public long IrtID { get; set; }
        #endregion
    }
}
