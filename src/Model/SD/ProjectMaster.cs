using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.SD
{
    /// <summary>
    /// 프로젝트마스터: a project, to which ProjectTodo rows belong through PJID. Only its key is used by the project's code.
    /// </summary>
    [Table("ProjectMaster", Schema = "SD")]
    public class ProjectMaster : BaseEntity
    {
        #region 테이블 컬럼
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity), DisplayName("프로젝트아이디")] public long PJID { get; set; }
        #endregion
    }
}
