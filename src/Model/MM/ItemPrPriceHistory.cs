using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.MM
{
    /// <summary>
    /// 구매단가 이력: a copy of one ItemPrPrice row, with a key of its own.
    /// </summary>
    [Table("ItemPrPriceHistory", Schema = "MM")]
    public class ItemPrPriceHistory : BaseEntity
    {
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity), DisplayName("구매단가이력아이디")] public long IpphID { get; set; }
        [DisplayName("구매단가아이디")] public long IppID { get; set; }
    }
}
