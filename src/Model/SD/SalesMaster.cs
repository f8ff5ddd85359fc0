using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.SD
{
    /// <summary>
    /// 매출마스터: the header of a sales document. Only its key is used by the project's code.
    /// </summary>
    [Table("SalesMaster", Schema = "SD")]
    public class SalesMaster : BaseEntity
    {
        #region 테이블 컬럼
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity), DisplayName("매출아이디")] public long SmID { get; set; }
        #endregion
    }
}
