/*
 * Read-only row model for a per-item stock summary. It holds the item's identity and six
 * quantity/lot pairs, each decimal quantity stored beside a string lot value. Every backing field
 * starts at its type's default and is exposed only through a getter, so consumers can read values
 * through these properties but not change them. The one computed member, DisplayCreateDate, turns
 * CreateDate into Korean long-date text with the weekday name appended. CreateDate only returns
 * its backing field, so the display text always follows whatever that field holds.
 */
using System;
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
    public class RawItemSheet_ViewModel : BaseEntity
    {
        #region 품목(Item) 재고 요약 속성 정의

        /// <summary>
        /// Hidden from the debugger's variable view so that only the ItemID property shows; the
        /// same attribute on each backing field below keeps debugger output to one entry per value.
        /// ItemID is long here but int in ViewModel_ItemStockSummery, so copying between the two
        /// needs an explicit narrowing cast.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        long _ItemID = default(long);
        /// <summary>
        /// 품목ID
        /// </summary>
        public long ItemID { get { return _ItemID; } }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _ItemCode = default(string);
        /// <summary>
        /// 품목Code
        /// </summary>
        public string ItemCode { get { return _ItemCode; } }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _ItemName = default(string);
        /// <summary>
        /// 품목 명
        /// </summary>
        public string ItemName { get { return _ItemName; } }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _ItemGroup = default(string);
        /// <summary>
        /// 품목 그룹
        /// </summary>
        public string ItemGroup { get { return _ItemGroup; } }

        /// <summary>
        /// Quantities are decimal and default to 0, so an unfilled row reads as zero stock rather
        /// than as missing; the matching lot strings default to null instead.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        decimal _Old_Qty = default(decimal);
        /// <summary>
        /// 잔량
        /// </summary>
        public decimal Old_Qty { get { return _Old_Qty; } }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _Old_Lot = default(string);
        /// <summary>
        /// 잔량Lot
        /// </summary>
        public string Old_Lot { get { return _Old_Lot; } }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        decimal _In_Qty = default(decimal);
        /// <summary>
        /// 입고
        /// </summary>
        public decimal In_Qty { get { return _In_Qty; } }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _In_Lot = default(string);
        /// <summary>
        /// 입고Lot
        /// </summary>
        public string In_Lot { get { return _In_Lot; } }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        decimal _Cur_Qty = default(decimal);
        /// <summary>
        /// 현재
        /// </summary>
        public decimal Cur_Qty { get { return _Cur_Qty; } }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _Cur_Lot = default(string);
        /// <summary>
        /// 현재Lot
        /// </summary>
        public string Cur_Lot { get { return _Cur_Lot; } }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        decimal _Tum_Qty = default(decimal);
        /// <summary>
        /// 텀블
        /// </summary>
        public decimal Tum_Qty { get { return _Tum_Qty; } }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _Tum_Lot = default(string);
        /// <summary>
        /// 텀블Lot
        /// </summary>
        public string Tum_Lot { get { return _Tum_Lot; } }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        decimal _Res_Qty = default(decimal);
        /// <summary>
        /// 자체생산
        /// </summary>
        public decimal Res_Qty { get { return _Res_Qty; } }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _Res_Lot = default(string);
        /// <summary>
        /// 자체생산Lot
        /// </summary>
        public string Res_Lot { get { return _Res_Lot; } }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        decimal _Shp_Qty = default(decimal);
        /// <summary>
        /// 선출하
        /// </summary>
        public decimal Shp_Qty { get { return _Shp_Qty; } }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _Shp_Lot = default(string);
        /// <summary>
        /// 선출하Lot
        /// </summary>
        public string Shp_Lot { get { return _Shp_Lot; } }

        /// <summary>
        /// Backing field for CreateDate; its default is DateTime.MinValue, which DisplayCreateDate
        /// formats like any other date rather than treating as empty.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        DateTime _CreateDate = default(DateTime);
        /// <summary>
        /// 생성일
        /// </summary>
        public string DisplayCreateDate
        {
            get
            {
                // The custom format keeps the Korean year, month and day characters as literal
                // text between the zero-padded numbers, so the date text takes the same shape
                // under any current culture.
                string result = CreateDate.ToString("yyyy년 MM월 dd일");

                // The weekday suffix is chosen by testing DayOfWeek against each day in turn,
                // always with one space before the name. For example, a CreateDate that falls on a
                // Friday yields the formatted date followed by " 금요일".
                if (CreateDate.DayOfWeek == DayOfWeek.Monday)
                    return result + " 월요일";
                else if (CreateDate.DayOfWeek == DayOfWeek.Tuesday)
                    return result + " 화요일";
                else if (CreateDate.DayOfWeek == DayOfWeek.Wednesday)
                    return result + " 수요일";
                else if (CreateDate.DayOfWeek == DayOfWeek.Thursday)
                    return result + " 목요일";
                else if (CreateDate.DayOfWeek == DayOfWeek.Friday)
                    return result + " 금요일";
                else if (CreateDate.DayOfWeek == DayOfWeek.Saturday)
                    return result + " 토요일";
                else if (CreateDate.DayOfWeek == DayOfWeek.Sunday)
                    return result + " 일요일";
                else
                    return result ?? "";
            }
        }

        /// <summary>
        /// Expression-bodied getter over _CreateDate; DateTime is a value type, so this never
        /// returns null and DisplayCreateDate always has a date to format.
        /// </summary>
        public DateTime CreateDate => _CreateDate;
        #endregion
    }

}
