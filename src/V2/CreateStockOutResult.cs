/*
 * Holds the result of creating a stock-out: the header and its detail lines, plus the ApiResult
 * fields.
 */
using PelneZa.Core.Model.MM;
using PelneZa.Core.V2;
using System.Collections.Generic;

namespace PelneZa.Core.V2
{
    /// <summary>
    /// Items starts as an empty list, not null.
    /// </summary>
    public class CreateStockOutResult : ApiResult
    {
        /// <summary>
        /// 출고헤더
        /// </summary>
        public ItemStockOutMaster Head { get; set; }
        /// <summary>
        /// 출고상세
        /// </summary>
        public List<ItemStockOutDetail> Items { get; set; } = new List<ItemStockOutDetail>();

    }
}
