using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.SD
{
    /// <summary>
    /// 매출상세: one line of a sales document. Only its key is used by the project's code.
    /// </summary>
    [Table("SalesDetail", Schema = "SD")]
    public class SalesDetail : BaseEntity
    {
        #region 테이블 컬럼
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity), DisplayName("매출상세아이디")] public long SdID { get; set; }
        #endregion
    }
}
