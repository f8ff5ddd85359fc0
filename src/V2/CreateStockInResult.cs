using PelneZa.Core.Model.MM;
using PelneZa.Core.Model.ST;
using PelneZa.Core.V2;
using System.Collections.Generic;

namespace PelneZa.Core.V2
{
    /// <summary>
    /// Returns the created receipt header, its detail lines and the stock records it touched. Items
    /// and Stocks begin as empty lists, so a caller can enumerate them even when nothing was
    /// written.
    /// </summary>
    public class CreateStockInResult : ApiResult
    {
        /// <summary>
        /// 입고 문서
        /// </summary>
        public ItemStockInMaster Head { get; set; }
        /// <summary>
        /// 입고 상세문서
        /// </summary>
        public List<ItemStockInDetail> Items { get; set; } = new List<ItemStockInDetail>();
        /// <summary>
        /// 재고 리스트
        /// </summary>
        public List<ItemStockMaster> Stocks { get; set; } = new List<ItemStockMaster>();
    }
}
