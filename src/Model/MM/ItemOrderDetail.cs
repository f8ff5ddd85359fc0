using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.MM
{
    /// <summary>
    /// 발주 상세: one line of a purchase order. Stock-in lines point at it by IodID, and the
    /// procedure MM.USP_ORDER_DTL_UPDATE_I recomputes its received quantity from them.
    /// </summary>
    [Table("ItemOrderDetail", Schema = "MM")]
    public class ItemOrderDetail : BaseEntity
    {
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity), DisplayName("발주상세아이디")] public long IodID { get; set; }
        [DisplayName("입고수량")] public decimal StockInQty { get; set; }
    }
}
