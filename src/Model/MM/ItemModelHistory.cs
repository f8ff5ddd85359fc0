using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.MM
{
    /// <summary>
    /// 품목 모델 이력: a copy of one ItemModel row, with a key of its own.
    /// </summary>
    [Table("ItemModelHistory", Schema = "MM")]
    public class ItemModelHistory : BaseEntity
    {
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity), DisplayName("모델이력아이디")] public long ImdhID { get; set; }
        [DisplayName("모델아이디")] public long ImdID { get; set; }
        [DisplayName("품목아이디")] public long ItemID { get; set; }
        [DisplayName("모델단가")] public decimal ItemPrice { get; set; }
    }
}
