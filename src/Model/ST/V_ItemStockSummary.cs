using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.ST
{
    /// <summary>
    /// Maps to a database view in the ST schema, so the properties are get-only and the type is
    /// read, never written.
    /// </summary>
    [Table("V_ItemStockSummary", Schema = "ST")]
    public class V_ItemStockSummary : BaseEntity
    {
        /// <summary>
        /// 법인코드
        /// </summary>
        public string ComCode { get; }

        /// <summary>
        /// 사용자(사업장)코드
        /// </summary>
        public string DivCode { get; }

        /// <summary>
        /// 재공품ID
        /// </summary>
        public long ItemID { get; }

        /// <summary>
        /// 현재수량
        /// </summary>
        public decimal Qty { get; }

        /// <summary>
        /// 현재수량 - 양품
        /// </summary>
        public decimal GoodQty { get; }

        /// <summary>
        /// 현재수량 - 불량품
        /// </summary>
        public decimal BadQty { get; }
    }
}
