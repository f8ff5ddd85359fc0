using System;
using System.ComponentModel;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.ST
{
    /// <summary>
    /// A gold stock row of a customer, read from the rows of dbo.USP_GETGOLDSTOCKITEMSBYCUSTCODE
    /// by column name. The project reads none of its columns.
    /// </summary>
    public class GoldStockViewModel : BaseEntity
    {
        [DisplayName("품목아이디")] public long ItemID { get; set; }
        [DisplayName("품목코드")] public string ItemCode { get; set; }
        [DisplayName("품목명")] public string ItemName { get; set; }
        [DisplayName("수량")] public decimal Qty { get; set; }
    }
}
