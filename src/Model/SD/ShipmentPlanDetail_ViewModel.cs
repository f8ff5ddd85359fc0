/*
 * Holds one row of a shipment plan detail as a read-only object that inherits BaseEntity. The
 * company, division, customer and item codes and names, a date range, a subtotal and forty
 * nullable day quantities sit in private fields. Each one is exposed only through an
 * expression-bodied getter. Every row also eagerly creates forty ShipmenPlanDetail_Day_ViewModel
 * objects, reached through Day_Item1 to Day_Item40, so code that reads those properties never gets
 * null. Nothing in the class computes or checks any value: each getter returns exactly what its
 * field holds.
 */
using System;

using Wavegram.RxControls.Data.Entity;

using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using PelneZa.Core.Model.ST;

namespace PelneZa.Core.Model.SD
{
    /// <summary>
    /// No property has a setter, so outside code cannot change a value through these members.
    /// Whatever fills the fields has to reach them by some other route than the public surface
    /// shown here. Any edits must therefore happen before the object is handed to readers such as a
    /// grid or report.
    /// </summary>
    public class ShipmentPlanDetail_ViewModel : BaseEntity
    {
        /// <summary>
        /// Every backing field carries DebuggerBrowsable(Never), so a debugger shows only the
        /// public properties. This avoids each value appearing twice, once as a field and once as a
        /// property. A new field added without the attribute would show up alongside its property
        /// in watch windows.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string comCode;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string divCode;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string comCodeName;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string divCodeName;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string custCode;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string custCodeName;
        /// <summary>
        /// As a long value type, itemId holds 0 rather than null until it is set, so a row with no
        /// item cannot be told apart from one whose id really is 0.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private long itemId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string itemCode;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string itemName;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string itemSpec;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string itemUnit;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string itemUnitName;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string itemTypeName;
        /// <summary>
        /// Both dates are non-nullable DateTime, so an unset one reads as DateTime.MinValue instead
        /// of null. A range check against an unfilled row compares against that minimum value.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private DateTime frDate;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private DateTime toDate;
        /// <summary>
        /// The subtotal and each day quantity are decimal? so that "no figure" (null) stays
        /// distinct from a recorded quantity of zero.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private decimal? subTotal;
        /// <summary>
        /// The forty day fields are numbered from 1 upward, with one field per column, not an
        /// array. To change the count, you must add or remove a field, its matching DayN getter, a
        /// dayItem field and its Day_ItemN getter together, or the four parallel sets fall out of
        /// step.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private decimal? day1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private decimal? day2;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private decimal? day3;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private decimal? day4;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private decimal? day5;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private decimal? day6;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private decimal? day7;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private decimal? day8;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private decimal? day9;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private decimal? day10;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private decimal? day11;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private decimal? day12;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private decimal? day13;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private decimal? day14;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private decimal? day15;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private decimal? day16;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private decimal? day17;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private decimal? day18;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private decimal? day19;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private decimal? day20;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private decimal? day21;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private decimal? day22;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private decimal? day23;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private decimal? day24;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private decimal? day25;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private decimal? day26;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private decimal? day27;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private decimal? day28;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private decimal? day29;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private decimal? day30;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private decimal? day31;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private decimal? day32;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private decimal? day33;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private decimal? day34;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private decimal? day35;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private decimal? day36;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private decimal? day37;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private decimal? day38;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private decimal? day39;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private decimal? day40;

        /// <summary>
        /// ComCode and ComCodeName carry the same DisplayName text, and so do DivCode and
        /// DivCodeName. A consumer that keys columns by display name instead of property name would
        /// see two columns with one caption.
        /// </summary>
        [DisplayName("회사")]
        public string ComCode => comCode;

        [DisplayName("사업부")]
        public string DivCode => divCode;

        /// <summary>
        /// The Name getters use this. while the Code getters do not, but both forms read the same
        /// instance field and behave the same.
        /// </summary>
        [DisplayName("회사")]
        public string ComCodeName => this.comCodeName;

        [DisplayName("사업부")]
        public string DivCodeName => this.divCodeName;

        /// <summary>
        /// CustCode and CustCodeName also share one DisplayName, following the same code-and-name
        /// pairing as company and division.
        /// </summary>
        [DisplayName("거래처")]
        public string CustCode => custCode;

        [DisplayName("거래처")]
        public string CustCodeName => custCodeName;


        /// <summary>
        /// ItemID is spelled with a capital D, unlike the itemId field. Binding or reflection by
        /// property name must use the exact casing ItemID.
        /// </summary>
        [DisplayName("품번아이디")]
        public long ItemID => itemId;

        [DisplayName("품번")]
        public string ItemCode => itemCode;

        [DisplayName("품명")]
        public string ItemName => itemName;

        [DisplayName("규격")]
        public string ItemSpec => itemSpec;

        /// <summary>
        /// ItemUnit and ItemUnitName share a DisplayName label, just like the other code-and-name
        /// pairs above.
        /// </summary>
        [DisplayName("단위")]
        public string ItemUnit => itemUnit;

        [DisplayName("단위")]
        public string ItemUnitName => itemUnitName;

        [DisplayName("품목유형")]
        public string ItemTypeName => itemTypeName;


        /// <summary>
        /// FR_DATE and To_DATE have no DisplayName attribute, and their casing differs from each
        /// other. Anything that looks them up by name has to match FR_DATE and To_DATE exactly.
        /// </summary>
        public DateTime FR_DATE => frDate;
        public DateTime To_DATE => toDate;

        /// <summary>
        /// SubTotal returns the stored subtotal as is. No code here adds up Day1 to Day40, so the
        /// two can disagree if they are filled separately. For example, days of 3 and 4 with a
        /// stored subtotal of 10 still report 10.
        /// </summary>
        [DisplayName("소계")]
        public decimal? SubTotal => this.subTotal;
        /// <summary>
        /// Day1 to Day40 have no DisplayName, so any caption for these columns has to come from
        /// outside this class. Each getter returns its matching field unchanged, null included.
        /// </summary>
        public decimal? Day1 => this.day1;
        public decimal? Day2 => this.day2;
        public decimal? Day3 => this.day3;
        public decimal? Day4 => this.day4;
        public decimal? Day5 => this.day5;
        public decimal? Day6 => this.day6;
        public decimal? Day7 => this.day7;
        public decimal? Day8 => this.day8;
        public decimal? Day9 => this.day9;
        public decimal? Day10 => this.day10;
        public decimal? Day11 => this.day11;
        public decimal? Day12 => this.day12;
        public decimal? Day13 => this.day13;
        public decimal? Day14 => this.day14;
        public decimal? Day15 => this.day15;
        public decimal? Day16 => this.day16;
        public decimal? Day17 => this.day17;
        public decimal? Day18 => this.day18;
        public decimal? Day19 => this.day19;
        public decimal? Day20 => this.day20;
        public decimal? Day21 => this.day21;
        public decimal? Day22 => this.day22;
        public decimal? Day23 => this.day23;
        public decimal? Day24 => this.day24;
        public decimal? Day25 => this.day25;
        public decimal? Day26 => this.day26;
        public decimal? Day27 => this.day27;
        public decimal? Day28 => this.day28;
        public decimal? Day29 => this.day29;
        public decimal? Day30 => this.day30;
        public decimal? Day31 => this.day31;
        public decimal? Day32 => this.day32;
        public decimal? Day33 => this.day33;
        public decimal? Day34 => this.day34;
        public decimal? Day35 => this.day35;
        public decimal? Day36 => this.day36;
        public decimal? Day37 => this.day37;
        public decimal? Day38 => this.day38;
        public decimal? Day39 => this.day39;
        /// <summary>
        /// Day40 is the last numbered day. Index 40 maps to day40 and to dayItem40, keeping the
        /// same numbering across all three sets.
        /// </summary>
        public decimal? Day40 => this.day40;


        /// <summary>
        /// Each dayItem field is built by its field initializer. In C#, that runs before any base
        /// constructor, so all forty objects exist as soon as a row is created, even while
        /// BaseEntity is still being constructed. This costs forty allocations for every row,
        /// including rows whose day columns stay empty.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private ShipmenPlanDetail_Day_ViewModel dayItem1 = new ShipmenPlanDetail_Day_ViewModel();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private ShipmenPlanDetail_Day_ViewModel dayItem2 = new ShipmenPlanDetail_Day_ViewModel();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private ShipmenPlanDetail_Day_ViewModel dayItem3 = new ShipmenPlanDetail_Day_ViewModel();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private ShipmenPlanDetail_Day_ViewModel dayItem4 = new ShipmenPlanDetail_Day_ViewModel();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private ShipmenPlanDetail_Day_ViewModel dayItem5 = new ShipmenPlanDetail_Day_ViewModel();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private ShipmenPlanDetail_Day_ViewModel dayItem6 = new ShipmenPlanDetail_Day_ViewModel();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private ShipmenPlanDetail_Day_ViewModel dayItem7 = new ShipmenPlanDetail_Day_ViewModel();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private ShipmenPlanDetail_Day_ViewModel dayItem8 = new ShipmenPlanDetail_Day_ViewModel();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private ShipmenPlanDetail_Day_ViewModel dayItem9 = new ShipmenPlanDetail_Day_ViewModel();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private ShipmenPlanDetail_Day_ViewModel dayItem10 = new ShipmenPlanDetail_Day_ViewModel();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private ShipmenPlanDetail_Day_ViewModel dayItem11 = new ShipmenPlanDetail_Day_ViewModel();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private ShipmenPlanDetail_Day_ViewModel dayItem12 = new ShipmenPlanDetail_Day_ViewModel();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private ShipmenPlanDetail_Day_ViewModel dayItem13 = new ShipmenPlanDetail_Day_ViewModel();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private ShipmenPlanDetail_Day_ViewModel dayItem14 = new ShipmenPlanDetail_Day_ViewModel();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private ShipmenPlanDetail_Day_ViewModel dayItem15 = new ShipmenPlanDetail_Day_ViewModel();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private ShipmenPlanDetail_Day_ViewModel dayItem16 = new ShipmenPlanDetail_Day_ViewModel();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private ShipmenPlanDetail_Day_ViewModel dayItem17 = new ShipmenPlanDetail_Day_ViewModel();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private ShipmenPlanDetail_Day_ViewModel dayItem18 = new ShipmenPlanDetail_Day_ViewModel();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private ShipmenPlanDetail_Day_ViewModel dayItem19 = new ShipmenPlanDetail_Day_ViewModel();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private ShipmenPlanDetail_Day_ViewModel dayItem20 = new ShipmenPlanDetail_Day_ViewModel();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private ShipmenPlanDetail_Day_ViewModel dayItem21 = new ShipmenPlanDetail_Day_ViewModel();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private ShipmenPlanDetail_Day_ViewModel dayItem22 = new ShipmenPlanDetail_Day_ViewModel();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private ShipmenPlanDetail_Day_ViewModel dayItem23 = new ShipmenPlanDetail_Day_ViewModel();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private ShipmenPlanDetail_Day_ViewModel dayItem24 = new ShipmenPlanDetail_Day_ViewModel();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private ShipmenPlanDetail_Day_ViewModel dayItem25 = new ShipmenPlanDetail_Day_ViewModel();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private ShipmenPlanDetail_Day_ViewModel dayItem26 = new ShipmenPlanDetail_Day_ViewModel();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private ShipmenPlanDetail_Day_ViewModel dayItem27 = new ShipmenPlanDetail_Day_ViewModel();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private ShipmenPlanDetail_Day_ViewModel dayItem28 = new ShipmenPlanDetail_Day_ViewModel();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private ShipmenPlanDetail_Day_ViewModel dayItem29 = new ShipmenPlanDetail_Day_ViewModel();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private ShipmenPlanDetail_Day_ViewModel dayItem30 = new ShipmenPlanDetail_Day_ViewModel();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private ShipmenPlanDetail_Day_ViewModel dayItem31 = new ShipmenPlanDetail_Day_ViewModel();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private ShipmenPlanDetail_Day_ViewModel dayItem32 = new ShipmenPlanDetail_Day_ViewModel();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private ShipmenPlanDetail_Day_ViewModel dayItem33 = new ShipmenPlanDetail_Day_ViewModel();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private ShipmenPlanDetail_Day_ViewModel dayItem34 = new ShipmenPlanDetail_Day_ViewModel();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private ShipmenPlanDetail_Day_ViewModel dayItem35 = new ShipmenPlanDetail_Day_ViewModel();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private ShipmenPlanDetail_Day_ViewModel dayItem36 = new ShipmenPlanDetail_Day_ViewModel();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private ShipmenPlanDetail_Day_ViewModel dayItem37 = new ShipmenPlanDetail_Day_ViewModel();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private ShipmenPlanDetail_Day_ViewModel dayItem38 = new ShipmenPlanDetail_Day_ViewModel();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private ShipmenPlanDetail_Day_ViewModel dayItem39 = new ShipmenPlanDetail_Day_ViewModel();
        /// <summary>
        /// dayItem40 closes the set of forty initializers. A field declared without "= new ..."
        /// would leave its Day_ItemN getter returning null, breaking the no-null rule the other
        /// getters keep.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private ShipmenPlanDetail_Day_ViewModel dayItem40 = new ShipmenPlanDetail_Day_ViewModel();




        /// <summary>
        /// Day_Item1 hands out the same instance on every call, not a copy. Changes made through
        /// the returned object are seen by every later reader of this row's Day_Item1.
        /// </summary>
        public ShipmenPlanDetail_Day_ViewModel Day_Item1 => dayItem1;

        public ShipmenPlanDetail_Day_ViewModel Day_Item2 => dayItem2;

        public ShipmenPlanDetail_Day_ViewModel Day_Item3 => dayItem3;

        public ShipmenPlanDetail_Day_ViewModel Day_Item4 => dayItem4;

        public ShipmenPlanDetail_Day_ViewModel Day_Item5 => dayItem5;

        public ShipmenPlanDetail_Day_ViewModel Day_Item6 => dayItem6;

        public ShipmenPlanDetail_Day_ViewModel Day_Item7 => dayItem7;

        public ShipmenPlanDetail_Day_ViewModel Day_Item8 => dayItem8;

        public ShipmenPlanDetail_Day_ViewModel Day_Item9 => dayItem9;

        public ShipmenPlanDetail_Day_ViewModel Day_Item10 => dayItem10;

        public ShipmenPlanDetail_Day_ViewModel Day_Item11 => dayItem11;

        public ShipmenPlanDetail_Day_ViewModel Day_Item12 => dayItem12;

        public ShipmenPlanDetail_Day_ViewModel Day_Item13 => dayItem13;

        public ShipmenPlanDetail_Day_ViewModel Day_Item14 => dayItem14;

        public ShipmenPlanDetail_Day_ViewModel Day_Item15 => dayItem15;

        public ShipmenPlanDetail_Day_ViewModel Day_Item16 => dayItem16;

        public ShipmenPlanDetail_Day_ViewModel Day_Item17 => dayItem17;

        public ShipmenPlanDetail_Day_ViewModel Day_Item18 => dayItem18;

        public ShipmenPlanDetail_Day_ViewModel Day_Item19 => dayItem19;

        public ShipmenPlanDetail_Day_ViewModel Day_Item20 => dayItem20;

        public ShipmenPlanDetail_Day_ViewModel Day_Item21 => dayItem21;

        public ShipmenPlanDetail_Day_ViewModel Day_Item22 => dayItem22;

        public ShipmenPlanDetail_Day_ViewModel Day_Item23 => dayItem23;

        public ShipmenPlanDetail_Day_ViewModel Day_Item24 => dayItem24;

        public ShipmenPlanDetail_Day_ViewModel Day_Item25 => dayItem25;

        public ShipmenPlanDetail_Day_ViewModel Day_Item26 => dayItem26;

        public ShipmenPlanDetail_Day_ViewModel Day_Item27 => dayItem27;

        public ShipmenPlanDetail_Day_ViewModel Day_Item28 => dayItem28;

        public ShipmenPlanDetail_Day_ViewModel Day_Item29 => dayItem29;

        public ShipmenPlanDetail_Day_ViewModel Day_Item30 => dayItem30;

        public ShipmenPlanDetail_Day_ViewModel Day_Item31 => dayItem31;

        public ShipmenPlanDetail_Day_ViewModel Day_Item32 => dayItem32;

        public ShipmenPlanDetail_Day_ViewModel Day_Item33 => dayItem33;

        public ShipmenPlanDetail_Day_ViewModel Day_Item34 => dayItem34;

        public ShipmenPlanDetail_Day_ViewModel Day_Item35 => dayItem35;

        public ShipmenPlanDetail_Day_ViewModel Day_Item36 => dayItem36;

        public ShipmenPlanDetail_Day_ViewModel Day_Item37 => dayItem37;

        public ShipmenPlanDetail_Day_ViewModel Day_Item38 => dayItem38;

        public ShipmenPlanDetail_Day_ViewModel Day_Item39 => dayItem39;

        /// <summary>
        /// Day_Item40 is the last of the forty day-object getters. Like the rest, it returns a
        /// reference that is fixed for the life of the row, since the field has no setter and the
        /// class never reassigns it.
        /// </summary>
        public ShipmenPlanDetail_Day_ViewModel Day_Item40 => dayItem40;
    }
}
