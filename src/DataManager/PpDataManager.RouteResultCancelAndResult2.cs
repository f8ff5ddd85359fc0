/*
 * Records and reverses production route results and keeps lot stock in step with them.
 * CreateProductRouteResult2 inserts a result master and splits its good quantity into box-sized
 * lots. For each good lot and each defective lot it writes one detail line and a code "15"
 * stock-in, and it books every stock call under one action code that it generates.
 * CancelProductRouteResult walks the same master's live detail lines and reverses the stock with
 * C15 and C25 movements, using that action code where a line has no source lot. It then
 * soft-deletes the lines and the master and runs a follow-up procedure. GetRouteResultDetailItems
 * reads the live lines and merges those that share a target lot, and both writing methods join a
 * caller's open transaction or run their own.
 */
using NCalc;
using PelneZa.Core.Model;
using PelneZa.Core.Model.MM;
using PelneZa.Core.Model.PP;
using PelneZa.Core.Model.ST;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Wavegram.RxControls.Data.Entity;
using Wavegram.RxEntityFramework;

namespace PelneZa.Core.DataManager
{
    public partial class PpDataManager
    {
        /// <summary>
        /// Reverses one result. The master is re-read by PrmID, so the caller's object only
        /// supplies the key. isMixWeight switches weight handling from a proportional share to
        /// moving a lot's whole weight.
        /// </summary>
        public async Task CancelProductRouteResult(ProductRouteResultMaster master, string user_id, bool isMixWeight = false)
        {
            // When a transaction is already open, this method joins it and leaves commit and
            // rollback to the caller; it only ends a transaction it began itself.
            bool isBeginTran = DbContext.Dac.IsBeginTran();

            try
            {
                if (!isBeginTran) DbContext.Dac.BeginTran();

                // First throws when the master is missing or already removed, which aborts the
                // cancel and rolls back.
                var res_master = DbContext.Pp.ProductRouteResultMaster
                    .SetFilter(x => x.PrmID, FilterTypes.Equle, master.PrmID)
                    .SetFilter(x => x.IsRemove, FilterTypes.Equle, false)
.GetOnlyItems().First();

                var res_details = DbContext.Pp.ProductRouteResultDetail
                    .SetFilter(x => x.PrmID, FilterTypes.Equle, master.PrmID)
                    .SetFilter(x => x.IsRemove, FilterTypes.Equle, false)
.GetOnlyItems();

                // The creating method books its stock calls under this code, so it is the key for
                // finding input consumption and for the C20 pass below; route_master_code is null
                // when the master has no route order item.
                var act_code = res_master.AddActCode;
                var route_master_code = res_master.RouteOrderItem?.RouteMasterCode;
                // Guards the history-based reversal so it runs once per cancel, not once for each
                // detail line that lacks a source lot.
                bool isInputReturned = false;
                foreach (var dtl in res_details)
                {
                    var toStock = DbContext.St.ItemStockMaster.SetFilter(x => x.LotNo, FilterTypes.Equle, dtl.ToLotNo).GetOnlyItems().FirstOrDefault();

                    // Quantity and weight are captured before any change, so the target and source
                    // adjustments both use the lot's original values.
                    var targetQty = toStock.Qty;
                    var targetWeight = toStock.Weight;

                    // With mixed weight, a multi-line result clears the target lot's weight only
                    // for a line that moved part of its lot (LotQty differs from Qty), and a
                    // single-line result always clears it; any other line leaves the weight alone.
                    if (isMixWeight)
                    {
                        if (res_details.Count() > 1)
                        {
                            if(dtl.LotQty != dtl.Qty)
                            {
                                toStock.Weight = 0;
                            }
                        }
                        else if(res_details.Count()==1)
                            toStock.Weight = 0;
                    }
                    else
                    {
                        // Proportional share: a lot of 10 units weighing 50 loses 50 / 10 * 4 = 20
                        // when a 4-unit line is cancelled.
                        toStock.Weight -= (targetWeight / targetQty) * dtl.Qty;
                    }

                    // C15 takes the line's quantity back out of the target lot, passing the result
                    // and detail so the movement is linked to them.
                    await DbContext.St.DataManager.StockInOutUpdate(toStock, "C15", dtl.Qty, act_code, res_master, dtl);
                    // Read after C15, so a line that moved its whole lot (FrLotNo == ToLotNo) sees what C15 left.
                    var frStock = DbContext.St.ItemStockMaster.SetFilter(x => x.LotNo, FilterTypes.Equle, dtl.FrLotNo).GetOnlyItems().FirstOrDefault();

                    // A line with a source lot gets its weight back as the mirror of what the
                    // target lost: 20 in the example above, or the whole captured weight in the
                    // mixed case.
                    if(frStock != null)
                    {
                        if (isMixWeight)
                        {
                            if (res_details.Count() > 1)
                            {
                                if (dtl.LotQty != dtl.Qty)
                                {
                                    frStock.Weight += targetWeight;
                                }
                            }
                            else if (res_details.Count() == 1)
                            {
                                frStock.Weight += targetWeight;
                            }
                        }
                        else
                        {
                            frStock.Weight += (targetWeight / targetQty) * dtl.Qty;
                        }

                        // The C25 movement carries the line's source warehouse and route detail
                        // codes together with the order's route master code.
                        await DbContext.St.DataManager.StockInOutUpdate(
                            frStock, "C25", 
                            dtl.Qty, act_code, res_master, dtl,
                            dtl.FrWhCode, route_master_code, dtl.FrRouteDetailCode);
                    }
                    else if (!isInputReturned)
                    {
                        // With no source lot, the input consumption is reversed from the stock
                        // history rows written under the result's action code with SdCode "25",
                        // one C25 movement per row, once for the whole result.
                        isInputReturned = true;
                        var stockHistoryItems = DbContext.St.ItemStockHistory
                            .SetFilter(x => x.ActCode, FilterTypes.Equle, res_master.AddActCode)
                            .SetFilter(x => x.SdCode, FilterTypes.Equle, "25")
                            .GetOnlyItems();
                        
                        foreach(var historyItem in stockHistoryItems)
                        {
                            // First throws if a history row points at a stock record that no
                            // longer exists, which aborts the whole cancel.
                            var stockItem = DbContext.St.ItemStockMaster.SetFilter(x => x.SmID, FilterTypes.Equle, historyItem.SmID).GetOnlyItems().First();
                            var qty = historyItem.Qty;

                            // Each row is reversed with its own recorded quantity and is linked to
                            // the detail line that triggered this pass.
                            await DbContext.St.DataManager.StockInOutUpdate(stockItem, "C25", qty, act_code,res_master,dtl);
                        }
                    }

                    // Lines are soft-deleted, not removed, so they drop out of every IsRemove
                    // filter used here while staying in the table.
                    dtl.IsRemove = true;
                    dtl.IsUse = false;
                    dtl.UpdateDate = DateTime.Now;
                    dtl.UpdateUser = user_id;
                    await DbContext.Pp.ProductRouteResultDetail.OnlyEntityUpdate(dtl);
                }

                res_master.IsRemove = true;
                res_master.IsUse = false;
                res_master.UpdateDate = DateTime.Now;
                res_master.UpdateUser = user_id;
                await DbContext.Pp.ProductRouteResultMaster.OnlyEntityUpdate(res_master);

                // Parameters are cleared because the same data access object runs every command
                // here; the production order ID is interpolated straight into the command text.
                DbContext.Dac.ClearParameter();
                DbContext.Dac.CommandText = $"EXEC PP.USP_ROUTEORDER_DTL_UPDATE_I {res_master.ProdID}";
                DbContext.Dac.Command.CommandType = CommandType.Text;
                DbContext.Dac.ExecuteNonQuery();

                // 기존자재 사용처리
                var systemInfo = DbContext.Bs.GroupCodeItem.SetFilter(x => x.GroupCode, FilterTypes.Equle, "G100").GetOnlyItems().FirstOrDefault();
                // The C20 pass runs only when the first G100 group code item has CodeAttr15 set.
                if(!string.IsNullOrEmpty(systemInfo.CodeAttr15))
                {
                    // Selects history rows under the result's action code whose item has
                    // ItemAttr04 "1000"; each one books a C20 movement of the row's quantity.
                    var stockHis = await DbContext.St.ItemStockHistory
                        .SetFilter(x => x.ActCode, FilterTypes.Equle, res_master.AddActCode)
                        .SetFilter(x => x.Item.ItemAttr04, FilterTypes.Equle, "1000")
                        .GetOnlyItemsAsync();

                    foreach(var his in stockHis)
                    {
                        var goldStock = DbContext.St.ItemStockMaster.SetFilter(x => x.SmID, FilterTypes.Equle, his.SmID).GetOnlyItems().FirstOrDefault();

                        // Rows whose stock record is gone are skipped instead of failing the
                        // cancel.
                        if(goldStock is object)
                        {
                            await DbContext.St.DataManager.StockInOutUpdate(goldStock, "C20", his.Qty, act_code,res_master);
                        }
                    }
                }

                if (!isBeginTran) DbContext.Dac.Commit();
            }
            catch(Exception ex)
            {
                // Rolls back only a transaction begun here; the exception is rethrown either way,
                // so callers see the failure.
                if (!isBeginTran) DbContext.Dac.RollBack();
                throw ex;
            }
        }

        /// <summary>
        /// Returns the master's live detail lines, with lines that share a ToLotNo merged into one.
        /// The merged list keeps first-seen order and the first line's other fields.
        /// </summary>
        public IEnumerable<ProductRouteResultDetail> GetRouteResultDetailItems(ProductRouteResultMaster master)
        {
            var query = DbContext
                .Pp
                .ProductRouteResultDetail
                .SetFilter(x => x.PrmID, FilterTypes.Equle, master.PrmID)
                .SetFilter(x => x.IsRemove, FilterTypes.Equle, false);

            // The filters above collect on the same repository, so this read returns only the
            // master's lines that are not removed.
            var origin = DbContext.Pp.ProductRouteResultDetail.GetOnlyItems();
            var resultItems = new ObservableCollection<ProductRouteResultDetail>();

            foreach(var item in origin)
            {
                // A repeat lot adds its Qty, LotQty, ToBadQty and ToGoodQty into the first line
                // for that lot: lines for L1 with Qty 3 and Qty 5 become one L1 line with Qty 8.
                // The first line's entity object itself is changed.
                if (resultItems.Any(x => x.ToLotNo == item.ToLotNo) == false)
                {
                    resultItems.Add(item);
                }
                else
                {
                    var targetItem = resultItems.Where(x => x.ToLotNo == item.ToLotNo).First();
                    targetItem.Qty += item.Qty;
                    targetItem.LotQty += item.LotQty;
                    targetItem.ToBadQty += item.ToBadQty;
                    targetItem.ToGoodQty += item.ToGoodQty;
                }
            }

            return resultItems;
        }

        /// <summary>
        /// Creates a result master and its lots in one transaction and returns the inserted master.
        /// boxQty sets the lot size, and badItems adds one defective lot per entry.
        /// </summary>
        public async Task<ProductRouteResultMaster> CreateProductRouteResult2(
            ProductRouteResultMaster master, 
            IEnumerable<ProductRouteResultDetail> details,
            EntityRepository<BomRouteMaster> bomItems,
            string frWhCodes, 
            string toRouteMasterCode, 
            string toRouteDetailCode,
            int boxQty = 0,
            IEnumerable<ProductRouteResultDetailBadLot> badItems = null)
        {
            var isBeginTrans = DbContext.Dac.IsBeginTran();
            ProductRouteResultMaster resMaster=null;

            try
            {
                if (!isBeginTrans)
                    DbContext.Dac.BeginTran();

                var act_code = string.Empty;

                // A fresh uppercase GUID per call ties the master and every stock call below
                // together; cancelling later finds movements by it.
                act_code = Guid.NewGuid().ToString().ToUpper();
                master.AddActCode = act_code;

                // The numbering procedure's name comes from configuration and is run as text; its
                // scalar result becomes the result number that prefixes each detail's PrdNo.
                var proc = PpConfig.CodeAttr09;

                DbContext.Dac.CommandText = $"EXEC {proc}";
                DbContext.Dac.Command.CommandType = CommandType.Text;
                master.PrmNo = (string)DbContext.Dac.ExecuteScalar();
                master.ProdID = master.RouteOrderItem.ProdID;
                // An unset date (DateTime.MinValue) defaults to today.
                master.PrmDate = master.PrmDate == DateTime.MinValue ? DateTime.Today : master.PrmDate;
                master.IsUse = true;
                master.IsRemove = false;
                master.Remark = string.Empty;

                string toWhCode = string.Empty;
                string toBadWhCode = string.Empty;

                // Target warehouses come from the order's route detail; defective lots fall back
                // to the good warehouse when no separate one is set.
                toWhCode = master.RouteOrderItem.RouteDetailItem.CodeAttr07;
                toBadWhCode = master.RouteOrderItem.RouteDetailItem.CodeAttr09;

                if (string.IsNullOrEmpty(toBadWhCode)) toBadWhCode = toWhCode;

                // The master is inserted first, so the returned copy supplies PrmID and the other
                // fields copied onto each detail line.
                resMaster = await DbContext.Pp.ProductRouteResultMaster.OnlyEntityInsert(master);

                decimal targetQty = master.GoodQty;

                var boxCount = GetBoxCount(targetQty, boxQty);
                int dtlCount = 0;
                List<decimal> stockQtyList = new List<decimal>();

                // One box keeps GoodQty whole and is skipped when it is zero. Otherwise each box
                // takes boxQty until only the remainder is left: GoodQty 25 with boxQty 10 and a
                // box count of 3 gives 10, 10, 5.
                if(boxCount == 1)
                {
                    if (targetQty > 0) stockQtyList.Add(targetQty);
                }
                else
                {
                    for(int cnt = 0; cnt < boxCount; cnt++)
                    {
                        var qty = targetQty > boxQty ? boxQty : targetQty;
                        targetQty = targetQty - qty;
                        stockQtyList.Add(qty);
                    }
                }

                // Zero entries, such as boxes left after the quantity runs out, are skipped and
                // create no lot.
                foreach (var stockQty in stockQtyList.Where(x => x > 0))
                {
                    var newStock = DbContext.St.DataManager.CreateStockItem(master);
                    var newStockQty = stockQty;

                    // Called once per lot with that lot's quantity and the shared action code,
                    // before its detail line is written.
                    await __BFStockOutUpdateWithRouting(bomItems, frWhCodes, newStockQty, act_code);

                    var dtlItem = DbContext.Pp.ProductRouteResultDetail.NewItem();
                    dtlCount++;
                    dtlItem.ProdID = resMaster.ProdID;
                    dtlItem.ShiftCode = resMaster.ShiftCode;
                    dtlItem.CreateDate = DateTime.Now;
                    dtlItem.CreateUser = resMaster.CreateUser;
                    dtlItem.UpdateDate = DateTime.Now;
                    dtlItem.UpdateUser = resMaster.UpdateUser;
                    dtlItem.ComCode = resMaster.ComCode;
                    dtlItem.DivCode = resMaster.DivCode;
                    dtlItem.IsUse = true;
                    dtlItem.IsRemove = false;
                    dtlItem.PrmID = resMaster.PrmID;
                    dtlItem.FrLotNo = "";
                    dtlItem.ToLotNo = newStock.LotNo;
                    dtlItem.StockInOut = "10,20";
                    dtlItem.LotQty = newStockQty;
                    dtlItem.Qty = newStockQty;
                    dtlItem.ItemID = resMaster.ItemID;
                    dtlItem.ItemCode = resMaster.ItemCode;
                    dtlItem.Item = resMaster.Item;
                    dtlItem.FrRouteDetailCode = newStock.Attr02;
                    dtlItem.ToRouteDetailCode = toRouteDetailCode;
                    dtlItem.FrWhCode = "";
                    dtlItem.ToWhCode = toWhCode;
                    dtlItem.PrmID = resMaster.PrmID;
                    // dtlCount runs across good and defective lots, so numbers continue: result
                    // number R gives R-01, R-02, and a first defective lot after two good ones
                    // gets R-03; past 99 the suffix simply grows to three digits.
                    dtlItem.PrdNo = $"{resMaster.PrmNo}-{dtlCount.ToString().PadLeft(2, '0')}";

                    await DbContext.Pp.ProductRouteResultDetail.OnlyEntityInsert(dtlItem);

                    // The good-lot stock-in is linked to its detail, as the defective lots' are.
                    await DbContext.St.DataManager.StockInOutUpdate(
                        newStock, 
                        "15", 
                        stockQty,
                        act_code,
                        resMaster,
                        dtlItem,
                        toWhCode, toRouteMasterCode,toRouteDetailCode);
                }

                // Each defective entry becomes its own lot, flagged IsBadStock with its
                // BadTypeCode and stocked into the defective warehouse; box splitting does not
                // apply to it.
                if(badItems is object && badItems.Count() > 0)
                {
                    foreach(var badItem in badItems)
                    {
                        var newStock = DbContext.St.DataManager.CreateStockItem(master);
                        newStock.IsBadStock = true;
                        newStock.BadTypeCode = badItem.BadTypeCode;
                        var newStockQty = badItem.BadQty;

                        await __BFStockOutUpdateWithRouting(bomItems, frWhCodes, newStockQty, act_code);

                        var dtlItem = DbContext.Pp.ProductRouteResultDetail.NewItem();
                        dtlCount++;
                        dtlItem.ProdID = resMaster.ProdID;
                        dtlItem.ShiftCode = resMaster.ShiftCode;
                        dtlItem.CreateDate = DateTime.Now;
                        dtlItem.CreateUser = resMaster.CreateUser;
                        dtlItem.UpdateDate = DateTime.Now;
                        dtlItem.UpdateUser = resMaster.UpdateUser;
                        dtlItem.ComCode = resMaster.ComCode;
                        dtlItem.DivCode = resMaster.DivCode;
                        dtlItem.IsUse = true;
                        dtlItem.IsRemove = false;
                        dtlItem.PrmID = resMaster.PrmID;
                        dtlItem.FrLotNo = "";
                        dtlItem.ToLotNo = newStock.LotNo;
                        dtlItem.StockInOut = "10,20";
                        dtlItem.LotQty = newStockQty;
                        dtlItem.Qty = newStockQty;
                        dtlItem.ItemID = resMaster.ItemID;
                        dtlItem.ItemCode = resMaster.ItemCode;
                        dtlItem.Item = resMaster.Item;
                        dtlItem.FrRouteDetailCode = newStock.Attr02;
                        dtlItem.ToRouteDetailCode = toRouteDetailCode;
                        dtlItem.FrWhCode = "";
                        dtlItem.ToWhCode = toBadWhCode;
                        dtlItem.IsBadLot = true;
                        dtlItem.BadTypeCode = newStock.BadTypeCode;
                        dtlItem.PrmID = resMaster.PrmID;
                        dtlItem.PrdNo = $"{resMaster.PrmNo}-{dtlCount.ToString().PadLeft(2, '0')}";

                        await DbContext.Pp.ProductRouteResultDetail.OnlyEntityInsert(dtlItem);
                        await DbContext.St.DataManager.StockInOutUpdate(
                            newStock, 
                            "15", 
                            badItem.BadQty, 
                            act_code,
                            resMaster,
                            dtlItem,
                            toBadWhCode, toRouteMasterCode, toRouteDetailCode);
                    }
                }

                // Commits only a transaction begun here; a joined transaction is left for the
                // caller to finish.
                if (!isBeginTrans) DbContext.Dac.Commit();
            }
            catch (Exception ex)
            {
                if (!isBeginTrans) DbContext.Dac.RollBack();
                throw ex;
            }

            

            // resMaster is the inserted master, since any failure rethrows before this line is
            // reached.
            return resMaster;
        }
    }
}
