using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.SD
{
    /// <summary>
    /// 고객주문마스터: the header of a customer order. Only its key is used by the project's code.
    /// </summary>
    [Table("CustomerOrderMaster", Schema = "SD")]
    public class CustomerOrderMaster : BaseEntity
    {
        #region 테이블 컬럼
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity), DisplayName("고객주문아이디")] public long ComID { get; set; }
        #endregion
    }
}
