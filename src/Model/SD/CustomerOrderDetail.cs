using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.SD
{
    /// <summary>
    /// 고객주문상세: one line of a customer order. Only its key is used by the project's code.
    /// </summary>
    [Table("CustomerOrderDetail", Schema = "SD")]
    public class CustomerOrderDetail : BaseEntity
    {
        #region 테이블 컬럼
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity), DisplayName("고객주문상세아이디")] public long CodID { get; set; }
        #endregion
    }
}
