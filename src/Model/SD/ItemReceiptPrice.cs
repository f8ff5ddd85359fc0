using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.SD
{
    /// <summary>
    /// 입고단가: a purchase price row of received items. Only its key is used by the project's code.
    /// </summary>
    [Table("ItemReceiptPrice", Schema = "SD")]
    public class ItemReceiptPrice : BaseEntity
    {
        #region 테이블 컬럼
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity), DisplayName("입고단가아이디")] public long IrpID { get; set; }
        #endregion
    }
}
