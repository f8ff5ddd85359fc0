/*
 * Holds one row of production plan detail as read-only data. The row carries company, division,
 * customer and item codes with their display names, item attributes, a date pair, two subtotals,
 * an equipment name, forty nullable per-day values and forty per-day child objects. Every property
 * is get-only, so code outside the class cannot assign any of them through the property. The
 * DisplayName attributes supply Korean captions, which grids and binding code can read through
 * System.ComponentModel's type descriptors.
 */
using System;
using System.ComponentModel;
using Wavegram.RxControls.Data.Entity;

#nullable disable
namespace PelneZa.Core.Model.PP
{
    /// <summary>
    /// Each instance is one plan row built on BaseEntity. Because #nullable disable is in effect,
    /// the string properties are unannotated reference types whose default is null, so readers
    /// should be ready for null text in any of them.
    /// </summary>
    public class ProductPlanDetial_ViewModel : BaseEntity
    {
        /// <summary>
        /// ComCode and ComCodeName share the caption 회사 (company). DivCode and DivCodeName share
        /// 사업부 (division), CustCode and CustCodeName share 거래처, and ItemUnit and ItemUnitName share
        /// 단위 (unit). A view that builds column headers from DisplayName will show two columns with
        /// the same header for each pair, so identify a column by its property name, not its
        /// caption.
        /// </summary>
        [DisplayName("회사")]
        public string ComCode { get; }

        [DisplayName("사업부")]
        public string DivCode { get; }

        [DisplayName("회사")]
        public string ComCodeName { get; }

        [DisplayName("사업부")]
        public string DivCodeName { get; }

        [DisplayName("거래처")]
        public string CustCode { get; }

        [DisplayName("거래처")]
        public string CustCodeName { get; }

        /// <summary>
        /// ItemID is a non-nullable 64-bit number, so an unassigned row reads 0 rather than null.
        /// It is kept apart from ItemCode (품번), which is a string.
        /// </summary>
        [DisplayName("품번아이디")]
        public long ItemID { get; }

        [DisplayName("품번")]
        public string ItemCode { get; }

        [DisplayName("품명")]
        public string ItemName { get; }

        [DisplayName("규격")]
        public string ItemSpec { get; }

        [DisplayName("단위")]
        public string ItemUnit { get; }

        [DisplayName("단위")]
        public string ItemUnitName { get; }

        /// <summary>
        /// ExUnitQtyResult carries the caption 소계(g), a subtotal in grams. As a non-nullable
        /// decimal it reads 0 when never assigned. SubTotal below is nullable, so only SubTotal can
        /// tell "no value" apart from a real zero.
        /// </summary>
        [DisplayName("소계(g)")]
        public decimal ExUnitQtyResult { get; }

        [DisplayName("품목유형")]
        public string ItemTypeName { get; }

        /// <summary>
        /// FR_DATE and To_DATE carry no DisplayName, so a caption-driven view falls back to the
        /// property name as the header. As DateTime structs they default to DateTime.MinValue,
        /// never null.
        /// </summary>
        public DateTime FR_DATE { get; }
        public DateTime To_DATE { get; }

        [DisplayName("소계")]
        public decimal? SubTotal { get; }

        [DisplayName("설비명")]
        public string EquipName { get; }

        /// <summary>
        /// Day1 through Day40 are forty separate nullable decimals, with no array or indexer over
        /// them. Code that works with slot n must name DayN directly or go through reflection. For
        /// any slot, null means no value, which is distinct from 0.
        /// </summary>
        public decimal? Day1 { get; }

        public decimal? Day2 { get; }

        public decimal? Day3 { get; }

        public decimal? Day4 { get; }

        public decimal? Day5 { get; }

        public decimal? Day6 { get; }

        public decimal? Day7 { get; }

        public decimal? Day8 { get; }

        public decimal? Day9 { get; }

        public decimal? Day10 { get; }

        public decimal? Day11 { get; }

        public decimal? Day12 { get; }

        public decimal? Day13 { get; }

        public decimal? Day14 { get; }

        public decimal? Day15 { get; }

        public decimal? Day16 { get; }

        public decimal? Day17 { get; }

        public decimal? Day18 { get; }

        public decimal? Day19 { get; }

        public decimal? Day20 { get; }

        public decimal? Day21 { get; }

        public decimal? Day22 { get; }

        public decimal? Day23 { get; }

        public decimal? Day24 { get; }

        public decimal? Day25 { get; }

        public decimal? Day26 { get; }

        public decimal? Day27 { get; }

        public decimal? Day28 { get; }

        public decimal? Day29 { get; }

        public decimal? Day30 { get; }

        public decimal? Day31 { get; }

        public decimal? Day32 { get; }

        public decimal? Day33 { get; }

        public decimal? Day34 { get; }

        public decimal? Day35 { get; }

        public decimal? Day36 { get; }

        public decimal? Day37 { get; }

        public decimal? Day38 { get; }

        public decimal? Day39 { get; }

        public decimal? Day40 { get; }

        /// <summary>
        /// Each Day_ItemN is created by its initializer when the row is constructed, so every row
        /// owns forty distinct ProductPlanDetail_Day_ViewModel instances and none of these
        /// properties starts out null. For example, a list of 250 rows allocates 10,000 such
        /// objects. Because there is no setter, the reference held by each property cannot be
        /// swapped out after construction.
        /// </summary>
        public ProductPlanDetail_Day_ViewModel
                Day_Item1 { get; } = new ProductPlanDetail_Day_ViewModel();

        public ProductPlanDetail_Day_ViewModel
                Day_Item2 { get; } = new ProductPlanDetail_Day_ViewModel();

        public ProductPlanDetail_Day_ViewModel
                Day_Item3 { get; } = new ProductPlanDetail_Day_ViewModel();

        public ProductPlanDetail_Day_ViewModel
                Day_Item4 { get; } = new ProductPlanDetail_Day_ViewModel();

        public ProductPlanDetail_Day_ViewModel
                Day_Item5 { get; } = new ProductPlanDetail_Day_ViewModel();

        public ProductPlanDetail_Day_ViewModel
                Day_Item6 { get; } = new ProductPlanDetail_Day_ViewModel();

        public ProductPlanDetail_Day_ViewModel
                Day_Item7 { get; } = new ProductPlanDetail_Day_ViewModel();

        public ProductPlanDetail_Day_ViewModel
                Day_Item8 { get; } = new ProductPlanDetail_Day_ViewModel();

        public ProductPlanDetail_Day_ViewModel
                Day_Item9 { get; } = new ProductPlanDetail_Day_ViewModel();

        public ProductPlanDetail_Day_ViewModel
                Day_Item10 { get; } = new ProductPlanDetail_Day_ViewModel();

        public ProductPlanDetail_Day_ViewModel
                Day_Item11 { get; } = new ProductPlanDetail_Day_ViewModel();

        public ProductPlanDetail_Day_ViewModel
                Day_Item12 { get; } = new ProductPlanDetail_Day_ViewModel();

        public ProductPlanDetail_Day_ViewModel
                Day_Item13 { get; } = new ProductPlanDetail_Day_ViewModel();

        public ProductPlanDetail_Day_ViewModel
                Day_Item14 { get; } = new ProductPlanDetail_Day_ViewModel();

        public ProductPlanDetail_Day_ViewModel
                Day_Item15 { get; } = new ProductPlanDetail_Day_ViewModel();

        public ProductPlanDetail_Day_ViewModel
                Day_Item16 { get; } = new ProductPlanDetail_Day_ViewModel();

        public ProductPlanDetail_Day_ViewModel
                Day_Item17 { get; } = new ProductPlanDetail_Day_ViewModel();

        public ProductPlanDetail_Day_ViewModel
                Day_Item18 { get; } = new ProductPlanDetail_Day_ViewModel();

        public ProductPlanDetail_Day_ViewModel
                Day_Item19 { get; } = new ProductPlanDetail_Day_ViewModel();

        public ProductPlanDetail_Day_ViewModel
                Day_Item20 { get; } = new ProductPlanDetail_Day_ViewModel();

        public ProductPlanDetail_Day_ViewModel
                Day_Item21 { get; } = new ProductPlanDetail_Day_ViewModel();

        public ProductPlanDetail_Day_ViewModel
                Day_Item22 { get; } = new ProductPlanDetail_Day_ViewModel();

        public ProductPlanDetail_Day_ViewModel
                Day_Item23 { get; } = new ProductPlanDetail_Day_ViewModel();

        public ProductPlanDetail_Day_ViewModel
                Day_Item24 { get; } = new ProductPlanDetail_Day_ViewModel();

        public ProductPlanDetail_Day_ViewModel
                Day_Item25 { get; } = new ProductPlanDetail_Day_ViewModel();

        public ProductPlanDetail_Day_ViewModel
                Day_Item26 { get; } = new ProductPlanDetail_Day_ViewModel();

        public ProductPlanDetail_Day_ViewModel
                Day_Item27 { get; } = new ProductPlanDetail_Day_ViewModel();

        public ProductPlanDetail_Day_ViewModel
                Day_Item28 { get; } = new ProductPlanDetail_Day_ViewModel();

        public ProductPlanDetail_Day_ViewModel
                Day_Item29 { get; } = new ProductPlanDetail_Day_ViewModel();

        public ProductPlanDetail_Day_ViewModel
                Day_Item30 { get; } = new ProductPlanDetail_Day_ViewModel();

        public ProductPlanDetail_Day_ViewModel
                Day_Item31 { get; } = new ProductPlanDetail_Day_ViewModel();

        public ProductPlanDetail_Day_ViewModel
                Day_Item32 { get; } = new ProductPlanDetail_Day_ViewModel();

        public ProductPlanDetail_Day_ViewModel
                Day_Item33 { get; } = new ProductPlanDetail_Day_ViewModel();

        public ProductPlanDetail_Day_ViewModel
                Day_Item34 { get; } = new ProductPlanDetail_Day_ViewModel();

        public ProductPlanDetail_Day_ViewModel
                Day_Item35 { get; } = new ProductPlanDetail_Day_ViewModel();

        public ProductPlanDetail_Day_ViewModel
                Day_Item36 { get; } = new ProductPlanDetail_Day_ViewModel();

        public ProductPlanDetail_Day_ViewModel
                Day_Item37 { get; } = new ProductPlanDetail_Day_ViewModel();

        public ProductPlanDetail_Day_ViewModel
                Day_Item38 { get; } = new ProductPlanDetail_Day_ViewModel();

        public ProductPlanDetail_Day_ViewModel
                Day_Item39 { get; } = new ProductPlanDetail_Day_ViewModel();

        /// <summary>
        /// The Day_Item series ends at 40, the same count as the Day1 to Day40 values. Code that
        /// pairs DayN with Day_ItemN therefore finds a partner for every index from 1 to 40.
        /// </summary>
        public ProductPlanDetail_Day_ViewModel
                Day_Item40 { get; } =
            new ProductPlanDetail_Day_ViewModel();
    }
}
