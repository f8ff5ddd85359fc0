using System;
using System.ComponentModel;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.BS
{
    /// <summary>
    /// A customer row of the non-deposit (unsold loss) price report, read from the rows of
    /// dbo.USP_GET_NON_DEPOSITPRICE and its variants by column name. The project reads none of its
    /// columns.
    /// </summary>
    public class Customer_ViewModel : BaseEntity
    {
        [DisplayName("거래처")] public string CustCode { get; set; }
        [DisplayName("거래처명")] public string CustCodeName { get; set; }
        [DisplayName("품목코드")] public string ItemCode { get; set; }
        [DisplayName("미판매손실단가")] public decimal? NonDepositPrice { get; set; }
    }
}
