/*
 * Holds one row of data as a plain property bag deriving from BaseEntity, with DisplayName
 * attributes giving Korean captions for UI code that reads them.
 */
using System;
using System.ComponentModel;

using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.PP
{
    public class PP0048_01_GetDataSource_ViewModel : BaseEntity
    {
        /// <summary>
        /// IF_ID is the only property with no DisplayName, so it has no caption.
        /// </summary>
        public long IF_ID { get; set; }

        [DisplayName("상태")]
        public string IF_Status { get; set; }

        [DisplayName("업체코드")]
        public string CustCode { get; set; }

        [DisplayName("업체명")]
        public string CustName { get; set; }

        [DisplayName("품목코드")]
        public string ItemCode { get; set; }

        [DisplayName("품명")]
        public string ItemName { get; set; }

        [DisplayName("규격")]
        public string ItemSpec { get; set; }

        [DisplayName("단위")]
        public string ItemUnit { get; set; }

        /// <summary>
        /// OrderDate is a non-nullable DateTime, so if never set it stays DateTime.MinValue rather
        /// than null.
        /// </summary>
        [DisplayName("지시일")]
        public DateTime OrderDate { get; set; }

        [DisplayName("지시번호")]
        public string OrderNo { get; set; }

        /// <summary>
        /// Decimal keeps order quantities exact, without binary floating-point rounding.
        /// </summary>
        [DisplayName("지시수량")]
        public decimal OrderQty { get; set; }

        [DisplayName("회사")]
        public string ComCode { get; set; }

        [DisplayName("사업부")]
        public string DivCode { get; set; }

        [DisplayName("비고")]
        public string Remark { get; set; }
    }
}
