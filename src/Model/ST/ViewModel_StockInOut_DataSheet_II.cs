/*
 * Describes a row of a nested stock in/out sheet: item identity and grouping, tag text, image
 * bytes, summed and stock quantities, per-warehouse columns, and bad and previous quantities. A
 * row can hold two child lists of its own type, which gives the nested levels, and it carries two
 * expand flags. Unlike the item-only sheet, it has no WHCODE_9000 column.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.ST;

public class ViewModel_StockInOut_DataSheet_II : BaseEntity
{
    public long RelationID { get; }

    public string ItemGroupName { get; }

    public string TagContents { get; }

    /// <summary>
    /// The image is kept as raw bytes with its own display label.
    /// </summary>
    [DisplayName("이미지")]
    public byte[] ImageData { get; }

    public long ItemID { get; }

    public string ItemCode { get; }

    public string ItemName { get; }

    public string ItemType { get; }

    public string ItemTypeName { get; }

    public decimal IN_QTY_SUM { get; }

    public decimal OUT_QTY_SUM { get; }

    public decimal STOCK_QTY { get; }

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

    public decimal WHCODE_9990 { get; }

    public decimal WHCODE_990 { get; }

    public decimal BADQTY { get; }

    public decimal PREV_QTY { get; }

    /// <summary>
    /// Neither child list has an initializer, so each reads null until it is set, and code that
    /// walks the children must allow for that.
    /// </summary>
    public List<ViewModel_StockInOut_DataSheet_II> Stocks { get; }

    public List<ViewModel_StockInOut_DataSheet_II> Stocks_lvl2 { get; }

    /// <summary>
    /// Both flags start false, and no constructor here changes them.
    /// </summary>
    public bool IsExpandable { get; } = false;

    public bool IsExpanded { get; } = false;
}
