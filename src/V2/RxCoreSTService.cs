using PelneZa.Core.Model.ST;
using PelneZa.Core.Model.MM;
using System;
using System.Collections.Generic;
using Wavegram.RxControls.Data;
using Wavegram.RxEntityFramework.DbDac;
using System.Data.SqlClient;

namespace PelneZa.Core.V2
{
    /// <summary>
    /// Input for creating a stock lot; AddItemMaster fills ItemID, CreateType, Qty, Status, BsDate
    /// and SbCode, leaving the other fields at their defaults.
    /// </summary>
    public class CreateStockItemOptions : BaseOpts
    {
        /// <summary>
        /// 바뀐(바꿀) SMFlowID
        /// </summary>
        public long TargetLotSmID { get; set; }

        /// <summary>
        /// 재고품목
        /// </summary>
        public long ItemID { get; set; }

        /// <summary>
        /// 위치
        /// </summary>
        public string SbCode { get; set; }

        /// <summary>
        /// 위치Type
        /// </summary>
        public string SbCodeType { get; set; }

        /// <summary>
        /// 재고분류
        /// </summary>
        public CreateLotTypes CreateType { get; set; }

        /// <summary>
        /// 수량
        /// </summary>
        public decimal Qty { get; set; }

        /// <summary>
        /// 수량
        /// </summary>
        public decimal BoxQty { get; set; }

        /// <summary>
        /// 최초위치Date
        /// </summary>
        public DateTime BsDate { get; set; }

        /// <summary>
        /// 처음공정Date
        /// </summary>
        public DateTime FsDate { get; set; }

        /// <summary>
        /// 최초제조사
        /// </summary>
        public string FrCustCode { get; set; }

        /// <summary>
        /// 재고상태
        /// </summary>
        public LotState Status { get; set; }

        /// <summary>
        /// BadTypeCode
        /// </summary>
        public string BadTypeCode { get; set; }

        /// <summary>
        /// WhCode
        /// </summary>
        public string WhCode { get; set; }

        /// <summary>
        /// 추가Attribute01
        /// </summary>
        public decimal DeAttr01 { get; set; }

        /// <summary>
        /// 추가Attribute02
        /// </summary>
        public decimal DeAttr02 { get; set; }

        /// <summary>
        /// 추가Attribute03
        /// </summary>   
        public decimal DeAttr03 { get; set; }

    }

    /// <summary>
    /// Input for changing the stock of the lot named by TargetLotSmID (Manual) or of the lots
    /// of ItemID (Auto); SbCode is the movement code written to the history. Also used as a single
    /// entry in ChangeQtyStockItemOptions.Items.
    /// </summary>
    public class UpdateStockItemOptions : BaseOpts
    {
        /// <summary>
        /// 바뀐(바꿀) SM FlowID
        /// </summary>
        public long TargetLotSmID { get; set; }

        /// <summary>
        /// 재고품목
        /// </summary>
        public long ItemID { get; set; }

        /// <summary>
        /// 위치
        /// </summary>
        public string SbCode { get; set; }

        /// <summary>
        /// 위치Type
        /// </summary>
        public string SbCodeType { get; set; }

        /// <summary>
        /// 재고분류
        /// </summary>
        public UpdateLotTypes UpdateType { get; set; }

        /// <summary>
        /// 재고Date
        /// </summary>
        public DateTime LsDate { get; set; }

        /// <summary>
        /// 수량
        /// </summary>
        public decimal Qty { get; set; }

        /// <summary>
        /// 재고상태
        /// </summary>
        public LotState State { get; set; }

        /// <summary>
        /// BadTypeCode
        /// </summary>
        public string BadTypeCode { get; set; }

        /// <summary>
        /// WhCode
        /// </summary>
        public string WhCode { get; set; }

        /// <summary>
        /// 추가Attribute01
        /// </summary>
        public decimal DeAttr01 { get; set; }

        /// <summary>
        /// 추가Attribute02
        /// </summary>
        public decimal DeAttr02 { get; set; }

        /// <summary>
        /// 추가Attribute03
        /// </summary>   
        public decimal DeAttr03 { get; set; }

    }

    /// <summary>
    /// Re-counts several lots in one call; the batch UpdateType and State apply to every entry in
    /// Items, whose own UpdateType and State are not read.
    /// </summary>
    public class ChangeQtyStockItemOptions : BaseOpts
    {
        /// <summary>
        /// 재고분류
        /// </summary>
        public UpdateLotTypes UpdateType { get; set; }

        /// <summary>
        /// 재고상태
        /// </summary>
        public LotState State { get; set; }

        /// <summary>
        /// 대상실적
        /// </summary>
        public List<UpdateStockItemOptions> Items { get; set; } = new List<UpdateStockItemOptions>();
    }


    /// <summary>
    /// Input for writing one stock history row about Stock; TargetLotSmID is one part of the lot's
    /// composite key.
    /// </summary>
    public class CreateStockHistoryOptions : BaseOpts
    {
        /// <summary>
        /// StockObject
        /// </summary>
        public ItemStockMaster Stock { get; set; }

        /// <summary>
        /// ItemStockMaster CompositeKey 중 하나
        /// </summary>
        public long TargetLotSmID { get; set; }

        /// <summary>
        /// ActCode
        /// </summary>
        public string ActCode { get; set; }

        /// <summary>
        /// 대상SbCode
        /// </summary>
        public string SbCode { get; set; }

        /// <summary>
        /// 대상SbCodeType
        /// </summary>
        public string SbCodeType { get; set; }

        /// <summary>
        /// Qty
        /// </summary>
        public decimal Qty { get; set; }

        /// <summary>
        /// ToWhCode
        /// </summary>
        public string ToWhCode { get; set; }

        /// <summary>
        /// ToWHCodeLocation
        /// </summary>
        public string ToWhCodeLocation { get; set; }

        /// <summary>
        /// RouteMasterCode
        /// </summary>
        public string RouteMasterCode { get; set; }

        /// <summary>
        /// RouteDetailCode
        /// </summary>
        public string RouteDetailCode { get; set; }

        /// <summary>
        /// Thickness
        /// </summary>
        public decimal Thickness { get; set; }

        /// <summary>
        /// Width
        /// </summary>
        public decimal Width { get; set; }

        /// <summary>
        /// Length
        /// </summary>
        public decimal Length { get; set; }


    }

    /// <summary>
    /// Returned after writing a history row; HistoryItem holds the row as written.
    /// </summary>
    public class CreateStockHistoryResult : ApiResult
    {
        /// <summary>
        /// 생성된 History Item
        /// </summary>
        public ItemStockHistory HistoryItem { get; set; }

        public CreateStockHistoryResult() : base()
        {
            // Each result type stamps its own version string after the base constructor runs.
            this.Ver = "1.0";
        }
    }

    /// <summary>
    /// Result of creating stock; the three lists start empty, never null, so callers can read Count
    /// directly.
    /// </summary>
    public class CreateStockResult : ApiResult
    {
        /// <summary>
        /// 생성된 재고 Items
        /// </summary>
        public List<ItemStockMaster> CreatedItems { get; set; } = new List<ItemStockMaster>();

        /// <summary>
        /// Update 된 재고 Items
        /// </summary>
        public List<ItemStockMaster> UpdatedItems { get; set; } = new List<ItemStockMaster>();

        /// <summary>
        /// Removed 된 재고 Items
        /// </summary>
        public List<ItemStockMaster> RemovedItems { get; set; } = new List<ItemStockMaster>();

        public CreateStockResult() : base()
        {
            this.Ver = "1.0";
        }
    }

    /// <summary>
    /// Result of updating stock, with the same three empty-by-default lists as CreateStockResult.
    /// </summary>
    public class UpdateStockResult : ApiResult
    {
        /// <summary>
        /// 생성된 재고 Items
        /// </summary>
        public List<ItemStockMaster> CreatedItems { get; set; } = new List<ItemStockMaster>();

        /// <summary>
        /// Update 된 재고 Items
        /// </summary>
        public List<ItemStockMaster> UpdatedItems { get; set; } = new List<ItemStockMaster>();

        /// <summary>
        /// Removed 된 재고 Items
        /// </summary>
        public List<ItemStockMaster> RemovedItems { get; set; } = new List<ItemStockMaster>();


        public UpdateStockResult() : base()
        {
            this.Ver = "1.0";
        }
    }

    /// <summary>
    /// Result of a batch quantity change, with the same three empty-by-default lists.
    /// </summary>
    public class ChangeQtyStockResult : ApiResult
    {
        /// <summary>
        /// 생성된 재고 Items
        /// </summary>
        public List<ItemStockMaster> CreatedItems { get; set; } = new List<ItemStockMaster>();

        /// <summary>
        /// Update 된 재고 Items
        /// </summary>
        public List<ItemStockMaster> UpdatedItems { get; set; } = new List<ItemStockMaster>();

        /// <summary>
        /// Removed 된 재고 Items
        /// </summary>
        public List<ItemStockMaster> RemovedItems { get; set; } = new List<ItemStockMaster>();


        public ChangeQtyStockResult() : base()
        {
            this.Ver = "1.0";
        }
    }

    /// <summary>
    /// Holds no data of its own; it only sets the version on top of ApiResult.
    /// </summary>
    public class StockHistory : ApiResult
    {
        public StockHistory() : base()
        {
            this.Ver = "1.0";
        }
    }

}
