using System;
using System.Diagnostics;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.PP
{
	/// <summary>
	/// Read-only row: every property has only a getter and the class has no setter or constructor, so
	/// the backing fields must be filled from outside this class, such as by BaseEntity's data
	/// mapping.
	/// </summary>
	public class ProductResultGroupBy_ViewModel : BaseEntity
	{
		/// <summary>
		/// Hides the backing fields in the debugger so each value appears once, through its
		/// property.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private DateTime pmDate;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string itemCode;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string itemName;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string unitName;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private decimal qty;

		public DateTime PmDate
		{
			get
			{
				return this.pmDate;
			}
		}

		public string ItemCode
		{
			get
			{
				return this.itemCode;
			}
		}

		public string ItemName
		{
			get
			{
				return this.itemName;
			}
		}

		public string UnitName
		{
			get
			{
				return this.unitName;
			}
		}

		public decimal Qty
		{
			get
			{
				return this.qty;
			}
		}
	}
}
