using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.MM
{
    /// <summary>
    /// 판매단가 이력: a copy of one ItemSePrice row, with a key of its own.
    /// </summary>
    [Table("ItemSePriceHistory", Schema = "MM")]
    public class ItemSePriceHistory : BaseEntity
    {
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity), DisplayName("판매단가이력아이디")] public long IsphID { get; set; }
        [DisplayName("판매단가아이디")] public long IspID { get; set; }
    }
}
