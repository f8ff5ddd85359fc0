/*
 * Holds options for one item: a target lot ID, a quantity, and two code strings, extending
 * BaseOpts.
 */
using System;

namespace PelneZa.Core.V2
{
	public class ChangeQtyStockItemOptItems : BaseOpts
	{
		public Int64 TargetLotSmID { get; set; }
		public decimal Qty { get; set; }

		public string SbCode { get; set; }
		public string SbCodeType { get; set; }

	}

}
