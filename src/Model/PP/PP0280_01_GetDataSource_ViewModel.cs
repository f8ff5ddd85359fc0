/*
 * Holds one row of a production result report as typed, getter-only values that a grid or property
 * view can show under each DisplayName label. The backing fields are hidden from the debugger, so
 * inspection shows only the public properties.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using Wavegram.RxControls.Data;
using System.ComponentModel;
using Wavegram.RxControls.Data.Entity;
namespace PelneZa.Core.Model.PP
{ 
    /// <summary>
    /// Read-only report row: every property has only a getter and no member here assigns the
    /// backing fields, so values reach this object through whatever populates BaseEntity rows, not
    /// through the public surface.
    /// </summary>
    public class PP0280_01_GetDataSource_ViewModel : BaseEntity
    {
		/// <summary>
		/// Every backing field uses DebuggerBrowsable Never, so a debugger window lists each value
		/// once, under its property name, instead of twice.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private long equipID;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string equipCode;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string equipName;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string itemCode;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private long itemID;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string shiftCode;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private DateTime offsetDate;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private decimal ppCount;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private decimal tuipCount;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private decimal prePPCount;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private decimal diffCount;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private decimal ppRate;

        [DisplayName("설비아이디")]
        public long EquipID
        {
			get
			{
				return this.equipID;
			}
        }

        [DisplayName("설비코드")]
        public string EquipCode
        {
			get
			{
				return this.equipCode;
			}
        }

        [DisplayName("설비명")]
        public string EquipName
        {
			get
			{
				return this.equipName;
			}
        }

        [DisplayName("품목코드")]
        public string ItemCode
        {
			get
			{
				return this.itemCode;
			}
        }

        [DisplayName("품번")]
        public long ItemID
        {
			get
			{
				return this.itemID;
			}
        }

        [DisplayName("쉬프트")]
        public string Shift_Code
        {
			get
			{
				return this.shiftCode;
			}
        }

        [DisplayName("생산일")]
        public DateTime PM_Offset_Date
        {
			get
			{
				return this.offsetDate;
			}
        }

        [DisplayName("생산실적")]
        public decimal PP_Count
        {
			get
			{
				return this.ppCount;
			}
        }

        [DisplayName("사용본수량")]
        public decimal Tuip_Count
        {
			get
			{
				return this.tuipCount;
			}
        }

        [DisplayName("예측생산수량")]
        public decimal PrePP_Count
        {
			get
			{
				return this.prePPCount;
			}
        }

        [DisplayName("차이")]
        public decimal Diff_Count
        {
			get
			{
				return this.diffCount;
			}
        }

        [DisplayName("달성율")]
        public decimal PP_Rate
        {
			get
			{
				return this.ppRate;
			}
        }
    }
}
