/*
 * Holds one read-only result row: company, division, route, item, requirement, stock and order
 * figures, plus forty numbered Day values. Each value sits in a private backing field and is
 * exposed only through a getter. The class derives from BaseEntity and has no constructor, setter
 * or method, so nothing in it writes the fields. Any values must reach the private fields from
 * outside the public surface, and a field left unset keeps its default. Every backing field is
 * hidden from the debugger, so only the properties show up while debugging.
 */
using System;
using System.Diagnostics;
using Wavegram.RxEntityFramework;
using Wavegram.RxControls.Data.Entity;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;
using Wavegram.RxControls.Data;

namespace PelneZa.Core.Model.PP
{
    /// <summary>
    /// Instances are effectively immutable through their public surface, because every property is
    /// get-only. Unset members read as null for strings and decimal?, 0 for ItemID, and
    /// DateTime.MinValue for FR_DATE and To_DATE. Code that reads a row should handle those
    /// defaults rather than assume every column was filled.
    /// </summary>
    public class ProductRouteResultDetail_ViewModel
        : BaseEntity
    {
        #region 속성
        /// <summary>
        /// 회사
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _ComCode;
        /// <summary>
        /// ComCode and ComCodeName carry the same DisplayName, so a grid or property view that
        /// titles columns from DisplayName shows two identical headers. Only the property name
        /// separates the two.
        /// </summary>
        [DisplayName("회사")]
        public string ComCode { get { return _ComCode; } }

        /// <summary>
        /// 사업부
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _DivCode;
        /// <summary>
        /// DivCode and DivCodeName also share one DisplayName. Any consumer that keys on the label
        /// instead of the property name cannot tell them apart.
        /// </summary>
        [DisplayName("사업부")]
        public string DivCode { get { return _DivCode; } }

        /// <summary>
        /// 회사
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _ComCodeName;
        /// <summary>
        /// The DisplayName here matches the one on ComCode, as described above. Renaming one label
        /// without the other changes which headers collide.
        /// </summary>
        [DisplayName("회사")]
        public string ComCodeName { get { return _ComCodeName; } }

        /// <summary>
        /// 사업부
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _DivCodeName;
        /// <summary>
        /// Same label as DivCode, so the two division columns appear under one heading wherever
        /// DisplayName drives the caption.
        /// </summary>
        [DisplayName("사업부")]
        public string DivCodeName { get { return _DivCodeName; } }

        /// <summary>
        /// 공정흐름
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _ProductRoute;
        /// <summary>
        /// The DisplayName text differs from the summary text above the backing field. Consumers
        /// reading the attribute see the DisplayName value, not the summary.
        /// </summary>
        [DisplayName("공정이동")]
        public string ProductRoute { get { return _ProductRoute; } }

        /// <summary>
        /// 공정흐름
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _ProductRouteName;
        /// <summary>
        /// Shares its DisplayName with ProductRoute, in the same way the company and division pairs
        /// share theirs.
        /// </summary>
        [DisplayName("공정이동")]
        public string ProductRouteName { get { return _ProductRouteName; } }


        /// <summary>
        /// 품번아이디
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private long _ItemID;
        /// <summary>
        /// ItemID is a non-nullable long, so an unset row reads 0 rather than null. A 0 therefore
        /// cannot be told apart from a real ID of 0 by this class alone.
        /// </summary>
        [DisplayName("품번아이디")]
        public long ItemID { get { return _ItemID; } }

        /// <summary>
        /// 품번
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _ItemCode;
        /// <summary>
        /// A plain string with no validation attribute. Null, empty or duplicate codes all pass
        /// through unchanged.
        /// </summary>
        [DisplayName("품번")]
        public string ItemCode { get { return _ItemCode; } }

        /// <summary>
        /// 품명
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _ItemName;
        [DisplayName("품명")]
        public string ItemName { get { return _ItemName; } }

        /// <summary>
        /// 규격
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _ItemSpec;
        /// <summary>
        /// No length or format rule is applied here, so the text is whatever was stored in the
        /// backing field.
        /// </summary>
        [DisplayName("규격")]
        public string ItemSpec { get { return _ItemSpec; } }

        /// <summary>
        /// 단위
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _ItemUnit;
        /// <summary>
        /// ItemUnit and ItemUnitName share one DisplayName, following the same pattern as the other
        /// code and name pairs.
        /// </summary>
        [DisplayName("단위")]
        public string ItemUnit { get { return _ItemUnit; } }

        /// <summary>
        /// 단위
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _ItemUnitName;
        [DisplayName("단위")]
        public string ItemUnitName { get { return _ItemUnitName; } }

        /// <summary>
        /// 품목유형
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _ItemTypeName;
        /// <summary>
        /// Only a name form is exposed for the item type; this class has no matching code property.
        /// </summary>
        [DisplayName("품목유형")]
        public string ItemTypeName { get { return _ItemTypeName; } }

        /// <summary>
        /// 소요량(수량)
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal? _Requirements;
        /// <summary>
        /// Requirements is nullable, so null (no value set) stays distinct from an explicit 0. Sums
        /// or comparisons over it must decide how to treat null.
        /// </summary>
        [DisplayName("자재소요량")]
        public decimal? Requirements { get { return _Requirements; } }


        /// <summary>
        /// 부적합항목
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _BadTypeCodeName;
        /// <summary>
        /// Only the name form is exposed here as well; no matching code property appears in this
        /// class.
        /// </summary>
        [DisplayName("부적합항목")]
        public string BadTypeCodeName { get { return _BadTypeCodeName; } }

        /// <summary>
        /// FR_DATE
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime _FR_DATE;
        /// <summary>
        /// FR_DATE has no DisplayName, so a System.ComponentModel property descriptor reports the
        /// property name itself as its display name. Being a non-nullable DateTime, an unset value
        /// reads as DateTime.MinValue, not null.
        /// </summary>
        public DateTime FR_DATE { get { return _FR_DATE; } }

        /// <summary>
        /// To_DATE
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime _To_DATE;
        /// <summary>
        /// To_DATE follows the same rules as FR_DATE: no DisplayName and a DateTime.MinValue
        /// default. Nothing in this class checks how the two dates relate to each other.
        /// </summary>
        public DateTime To_DATE { get { return _To_DATE; } }


        /// <summary>
        /// 현재고수량
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal? _StockQty;
        /// <summary>
        /// StockQty, StockReqQty and OrderLeftQty are all nullable decimals. Each can be absent
        /// independently of the others.
        /// </summary>
        [DisplayName("현재고수량")]
        public decimal? StockQty { get { return _StockQty; } }

        /// <summary>
        /// 과부족수량
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal? _StockReqQty;
        /// <summary>
        /// StockReqQty is stored, not derived. This class computes nothing from StockQty or
        /// Requirements, so any relation between those values depends on whoever fills the fields.
        /// </summary>
        [DisplayName("과부족수량")]
        public decimal? StockReqQty { get { return _StockReqQty; } }

        /// <summary>
        /// 발주수량
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal? _OrderLeftQty;
        /// <summary>
        /// Stored independently like the other quantities. A null here means no value was set, not
        /// zero.
        /// </summary>
        [DisplayName("발주수량")]
        public decimal? OrderLeftQty { get { return _OrderLeftQty; } }

        /// <summary>
        /// SubTotal
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal? _SubTotal;
        /// <summary>
        /// SubTotal is a stored field, not a sum computed from Day1 through Day40. If the Day
        /// values are filled without it, or the other way round, the two will disagree. No code
        /// here keeps them consistent.
        /// </summary>
        [DisplayName("소계")]
        public decimal? SubTotal { get { return _SubTotal; } }

        /// <summary>
        /// Day1
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal? _Day1;
        /// <summary>
        /// Day1 through Day40 form a fixed series of forty nullable decimals with no DisplayName.
        /// Consumers see the plain property names, and any column beyond forty would need a new
        /// field and property added in the same pattern.
        /// </summary>
        public decimal? Day1 { get { return _Day1; } }

        /// <summary>
        /// Day2
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal? _Day2;
        public decimal? Day2 { get { return _Day2; } }

        /// <summary>
        /// Day3
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal? _Day3;
        public decimal? Day3 { get { return _Day3; } }

        /// <summary>
        /// Day4
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal? _Day4;
        public decimal? Day4 { get { return _Day4; } }

        /// <summary>
        /// Day5
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal? _Day5;
        public decimal? Day5 { get { return _Day5; } }

        /// <summary>
        /// Day6
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal? _Day6;
        public decimal? Day6 { get { return _Day6; } }

        /// <summary>
        /// Day7
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal? _Day7;
        public decimal? Day7 { get { return _Day7; } }

        /// <summary>
        /// Day8
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal? _Day8;
        public decimal? Day8 { get { return _Day8; } }

        /// <summary>
        /// Day9
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal? _Day9;
        public decimal? Day9 { get { return _Day9; } }

        /// <summary>
        /// Day10
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal? _Day10;
        /// <summary>
        /// Each Day property is independent. Nothing groups them into a collection, so code that
        /// walks them must name each property or reach them by reflection.
        /// </summary>
        public decimal? Day10 { get { return _Day10; } }

        /// <summary>
        /// Day11
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal? _Day11;
        public decimal? Day11 { get { return _Day11; } }

        /// <summary>
        /// Day12
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal? _Day12;
        public decimal? Day12 { get { return _Day12; } }

        /// <summary>
        /// Day13
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal? _Day13;
        public decimal? Day13 { get { return _Day13; } }

        /// <summary>
        /// Day14
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal? _Day14;
        public decimal? Day14 { get { return _Day14; } }

        /// <summary>
        /// Day15
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal? _Day15;
        public decimal? Day15 { get { return _Day15; } }

        /// <summary>
        /// Day16
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal? _Day16;
        public decimal? Day16 { get { return _Day16; } }

        /// <summary>
        /// Day17
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal? _Day17;
        public decimal? Day17 { get { return _Day17; } }

        /// <summary>
        /// Day18
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal? _Day18;
        public decimal? Day18 { get { return _Day18; } }

        /// <summary>
        /// Day19
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal? _Day19;
        public decimal? Day19 { get { return _Day19; } }

        /// <summary>
        /// Day20
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal? _Day20;
        /// <summary>
        /// Like the other Day values, this one defaults to null when its backing field is never
        /// set.
        /// </summary>
        public decimal? Day20 { get { return _Day20; } }

        /// <summary>
        /// Day21
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal? _Day21;
        public decimal? Day21 { get { return _Day21; } }

        /// <summary>
        /// Day22
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal? _Day22;
        public decimal? Day22 { get { return _Day22; } }

        /// <summary>
        /// Day23
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal? _Day23;
        public decimal? Day23 { get { return _Day23; } }

        /// <summary>
        /// Day24
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal? _Day24;
        public decimal? Day24 { get { return _Day24; } }

        /// <summary>
        /// Day25
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal? _Day25;
        public decimal? Day25 { get { return _Day25; } }

        /// <summary>
        /// Day26
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal? _Day26;
        public decimal? Day26 { get { return _Day26; } }

        /// <summary>
        /// Day27
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal? _Day27;
        public decimal? Day27 { get { return _Day27; } }

        /// <summary>
        /// Day28
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal? _Day28;
        public decimal? Day28 { get { return _Day28; } }

        /// <summary>
        /// Day29
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal? _Day29;
        public decimal? Day29 { get { return _Day29; } }

        /// <summary>
        /// Day30
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal? _Day30;
        public decimal? Day30 { get { return _Day30; } }

        /// <summary>
        /// Day31
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal? _Day31;
        /// <summary>
        /// Day31 onward continues the same pattern; the series does not stop at thirty-one entries.
        /// </summary>
        public decimal? Day31 { get { return _Day31; } }

        /// <summary>
        /// Day32
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal? _Day32;
        public decimal? Day32 { get { return _Day32; } }

        /// <summary>
        /// Day33
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal? _Day33;
        public decimal? Day33 { get { return _Day33; } }

        /// <summary>
        /// Day34
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal? _Day34;
        public decimal? Day34 { get { return _Day34; } }

        /// <summary>
        /// Day35
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal? _Day35;
        public decimal? Day35 { get { return _Day35; } }

        /// <summary>
        /// Day36
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal? _Day36;
        public decimal? Day36 { get { return _Day36; } }

        /// <summary>
        /// Day37
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal? _Day37;
        public decimal? Day37 { get { return _Day37; } }

        /// <summary>
        /// Day38
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal? _Day38;
        public decimal? Day38 { get { return _Day38; } }

        /// <summary>
        /// Day39
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal? _Day39;
        public decimal? Day39 { get { return _Day39; } }

        /// <summary>
        /// Day40
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal? _Day40;
        /// <summary>
        /// Day40 is the last Day property. Loops or mappings over the series should stop at forty.
        /// </summary>
        public decimal? Day40 { get { return _Day40; } }
        #endregion
    }

}
