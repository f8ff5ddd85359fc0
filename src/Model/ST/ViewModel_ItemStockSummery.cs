/*
 * Read-only row model for an item's stock under one lot status and one warehouse. It pairs each
 * code (item, lot status, warehouse, item type) with its display name and carries a decimal
 * quantity. Each backing field keeps its type's default and is reachable only through a
 * getter-only property, hidden from the debugger so that only the property appears. No member
 * computes anything; every value is returned exactly as stored.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics;
using System.Web;
using Wavegram.RxEntityFramework;
using Wavegram.RxControls.Data.Entity;
using Wavegram.RxControls.Data;


namespace PelneZa.Core.Model.ST
{
    /// <summary>
    /// [Stock] 품목(Item) 재고 요약
    /// </summary>
    public class ViewModel_ItemStockSummery : BaseEntity
    {
        #region 품목(Item) 재고 요약 속성 정의

        /// <summary>
        /// ItemID is int here while RawItemSheet_ViewModel uses long, so an ID moved from that
        /// class into this one needs an explicit cast and cannot hold values above int.MaxValue.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        int _ItemID = default(int);
        /// <summary>
        /// 품목ID
        /// </summary>
        public int ItemID { get { return _ItemID; } }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _ItemCode = default(string);
        /// <summary>
        /// 품목Code
        /// </summary>
        public string ItemCode { get { return _ItemCode; } }


        /// <summary>
        /// Code and name are separate strings and nothing here links them, so a row can carry a
        /// status code whose name is still null; the warehouse and item-type pairs behave the same
        /// way.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _LotStatus = default(string);
        /// <summary>
        /// 재고상태
        /// </summary>
        public string LotStatus { get { return _LotStatus; } }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _LotStatusName = default(string);
        /// <summary>
        /// 재고상태명
        /// </summary>
        public string LotStatusName { get { return _LotStatusName; } }


        /// <summary>
        /// Defaults to 0 rather than null, so a row whose quantity was never filled looks the same
        /// as one holding zero stock.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        decimal _Qty = default(decimal);
        /// <summary>
        /// 재고수량
        /// </summary>
        public decimal Qty { get { return _Qty; } }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _WhCode = default(string);
        /// <summary>
        /// 창고코드
        /// </summary>
        public string WhCode { get { return _WhCode; } }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _WhCodeName = default(string);
        /// <summary>
        /// 창고코드명
        /// </summary>
        public string WhCodeName { get { return _WhCodeName; } }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _ItemName = default(string);
        /// <summary>
        /// 품명
        /// </summary>
        public string ItemName { get { return _ItemName; } }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _ItemUnit = default(string);
        /// <summary>
        /// 입수
        /// </summary>
        public string ItemUnit { get { return _ItemUnit; } }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _ItemType = default(string);
        /// <summary>
        /// 품목 구분
        /// </summary>
        public string ItemType { get { return _ItemType; } }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _ItemTypeName = default(string);
        /// <summary>
        /// 품목 구분명
        /// </summary>
        public string ItemTypeName { get { return _ItemTypeName; } }

        #endregion
    }

}
