/*
 * Describes one item row of a stock in/out sheet: item identity and names, summed incoming and
 * outgoing quantities, a stock quantity, one quantity column per warehouse code, and a bad
 * quantity. Every member is a get-only property with no logic, so no relation between the totals
 * and the warehouse columns is enforced here.
 */
using System.ComponentModel;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.ST;

public class ViewModel_StockInOut_DataSheet_I : BaseEntity
{
    public long ItemID { get; }

    /// <summary>
    /// The display name gives this column its label wherever System.ComponentModel metadata is
    /// read.
    /// </summary>
    [DisplayName("품번")]
    public string ItemCode { get; }

    public string ItemName { get; }

    public string ItemTypeName { get; }

    public string ItemGroupName { get; }

    public decimal IN_QTY_SUM { get; }

    public decimal OUT_QTY_SUM { get; }

    public decimal STOCK_QTY { get; }

    /// <summary>
    /// The set of warehouse columns is fixed, so each warehouse code is its own property.
    /// </summary>
    public decimal WHCODE_1000 { get; }

    public decimal WHCODE_1010 { get; }

    public decimal WHCODE_1500 { get; }

    public decimal WHCODE_2000 { get; }

    public decimal WHCODE_2010 { get; }

    public decimal WHCODE_2020 { get; }

    public decimal WHCODE_2030 { get; }

    public decimal WHCODE_2040 { get; }

    public decimal WHCODE_3000 { get; }

    public decimal WHCODE_4000 { get; }

    public decimal WHCODE_4010 { get; }

    public decimal WHCODE_7000 { get; }

    public decimal WHCODE_8000 { get; }

    public decimal WHCODE_9000 { get; }

    public decimal WHCODE_9990 { get; }

    public decimal WHCODE_990 { get; }

    public decimal BADQTY { get; }
}
