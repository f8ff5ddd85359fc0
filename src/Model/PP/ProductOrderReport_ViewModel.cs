using System;
using System.ComponentModel;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.PP
{
    /// <summary>
    /// A row of the route work-order report, read from the rows of
    /// dbo.USP_GET_WORKORDER_REPORTSOURCE by column name. The project reads none of its columns.
    /// </summary>
    public class ProductOrderReport_ViewModel : BaseEntity
    {
        [DisplayName("작업지시번호")] public string PromNo { get; set; }
        [DisplayName("작업지시일")] public DateTime? PromFrDate { get; set; }
        [DisplayName("품목코드")] public string ItemCode { get; set; }
        [DisplayName("품목명")] public string ItemName { get; set; }
        [DisplayName("공정지시번호")] public string ProdNo { get; set; }
        [DisplayName("공정")] public string RouteDetailCode { get; set; }
        [DisplayName("공정명")] public string RouteDetailName { get; set; }
        [DisplayName("지시수량")] public decimal ProdOrderQty { get; set; }
        [DisplayName("잔량")] public decimal ProdOrderLeftQty { get; set; }
    }
}
