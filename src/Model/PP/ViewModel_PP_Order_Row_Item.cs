/*
 * Holds one row of a per-equipment grid: the equipment ID and name, a decimal total, and
 * thirty-one decimal day slots named Day1 through Day31. Every value sits in a private field
 * behind a getter-only property, so outside code cannot change a row through this type. The fields
 * are hidden from the debugger, so only the properties show. DisplayName attributes label only the
 * first three properties.
 */
using System;
using System.Dynamic;
using System.ComponentModel.DataAnnotations;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.PP
{
    /// <summary>
    /// Extends BaseEntity, but no member here overrides or calls into it, so any shared entity
    /// behaviour comes from that base type.
    /// </summary>
    public class ViewModel_PP_Order_Row_Item : BaseEntity
    {
        /// <summary>
        /// Backing fields carry DebuggerBrowsableState.Never, so watch windows list each value
        /// once, under its property, instead of twice.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Int64 equipID;
        /// <summary>
        /// 설비 ID
        /// </summary>
        [System.ComponentModel.DisplayName("설비")]
        public System.Int64 EquipID { get { return equipID; } }
        /// <summary>
        /// Uses the same EquipID and EquipName labels as ViewModel_PP_Order_Cell, so both types
        /// show equipment columns under identical headers.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.String equipName;
        /// <summary>
        /// EquipName is a reference type, so it reads null until set, while the numeric fields read
        /// 0.
        /// </summary>
        [System.ComponentModel.DisplayName("설비명")]
        public System.String EquipName { get { return equipName; } }
        /// <summary>
        /// SubSum has its own label, but no code here computes it from Day1 to Day31. It returns
        /// whatever the field holds, so it need not equal their sum.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Decimal subSum;
        /// <summary>
        /// SubSum
        /// </summary>
        [System.ComponentModel.DisplayName("합계")]
        public System.Decimal SubSum { get { return subSum; } }
        /// <summary>
        /// The day fields are plain decimals with no nullable wrapper, so an empty slot and a zero
        /// quantity both read as 0 and cannot be told apart from this type alone.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Decimal day1;
        /// <summary>
        /// Day properties have no DisplayName, so descriptor-based grids label them with the
        /// property names Day1, Day2 and so on.
        /// </summary>
        public System.Decimal Day1 { get { return day1; } }
        /// <summary>
        /// Each DayN pair repeats the same pattern, so adding or removing a slot means editing both
        /// the field and its getter.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Decimal day2;
        public System.Decimal Day2 { get { return day2; } }
        [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Decimal day3;
        public System.Decimal Day3 { get { return day3; } }
        [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Decimal day4;
        public System.Decimal Day4 { get { return day4; } }
        [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Decimal day5;
        public System.Decimal Day5 { get { return day5; } }
        [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Decimal day6;
        public System.Decimal Day6 { get { return day6; } }
        [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Decimal day7;
        public System.Decimal Day7 { get { return day7; } }
        [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Decimal day8;
        public System.Decimal Day8 { get { return day8; } }
        [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Decimal day9;
        public System.Decimal Day9 { get { return day9; } }
        [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Decimal day10;
        public System.Decimal Day10 { get { return day10; } }
        [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Decimal day11;
        public System.Decimal Day11 { get { return day11; } }
        /// <summary>
        /// Numbering is by name only: Day12 is the twelfth day property declared, and no index or
        /// array links the slots.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Decimal day12;
        public System.Decimal Day12 { get { return day12; } }
        [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Decimal day13;
        public System.Decimal Day13 { get { return day13; } }
        [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Decimal day14;
        public System.Decimal Day14 { get { return day14; } }
        [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Decimal day15;
        public System.Decimal Day15 { get { return day15; } }
        [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Decimal day16;
        public System.Decimal Day16 { get { return day16; } }
        [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Decimal day17;
        public System.Decimal Day17 { get { return day17; } }
        [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Decimal day18;
        public System.Decimal Day18 { get { return day18; } }
        [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Decimal day19;
        public System.Decimal Day19 { get { return day19; } }
        [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Decimal day20;
        public System.Decimal Day20 { get { return day20; } }
        [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Decimal day21;
        public System.Decimal Day21 { get { return day21; } }
        [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Decimal day22;
        public System.Decimal Day22 { get { return day22; } }
        [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Decimal day23;
        public System.Decimal Day23 { get { return day23; } }
        [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Decimal day24;
        public System.Decimal Day24 { get { return day24; } }
        /// <summary>
        /// Reading a day by number means building the name, for example 25 gives "Day25", and
        /// looking it up by reflection or descriptor, since the class has no indexer.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Decimal day25;
        public System.Decimal Day25 { get { return day25; } }
        [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Decimal day26;
        public System.Decimal Day26 { get { return day26; } }
        [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Decimal day27;
        public System.Decimal Day27 { get { return day27; } }
        [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Decimal day28;
        public System.Decimal Day28 { get { return day28; } }
        [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Decimal day29;
        public System.Decimal Day29 { get { return day29; } }
        /// <summary>
        /// Day29 to Day31 exist on every row, so those slots are always present and hold 0 unless
        /// their fields are assigned.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Decimal day30;
        public System.Decimal Day30 { get { return day30; } }
        /// <summary>
        /// Day31 is the last of the thirty-one slots, and nothing here checks a day number against
        /// a real month length.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Decimal day31;
        /// <summary>
        /// Like the other getters, it is a bare field read with no rounding or conversion of the
        /// stored decimal.
        /// </summary>
        public System.Decimal Day31 { get { return day31; } }
    }
}
