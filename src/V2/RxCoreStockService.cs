/*
 * Posts stock movements on lots. Each change is written as a history row whose direction comes
 * from a T0280 group code, and the lot row is then updated from that row's new quantity.
 * CreateStockHistory is where NewQty is computed. CreateStockItem, UpdateStockItem,
 * ChangeQtyStockItem and CancelStockItem call it through RxCoreService.StockService and then write
 * the lot. Methods that post take a SqlDac and begin, commit or roll back a transaction only when
 * none is open yet, so nested calls on the same dac join the caller's transaction.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using PelneZa.Core.Model.BS;
using PelneZa.Core.Model.ST;
using Wavegram.RxEntityFramework;

namespace PelneZa.Core.V2
{
    /// <summary>
    /// Holds no instance fields; the only shared state is the static code cache, and methods here
    /// reach each other through RxCoreService.StockService rather than this instance.
    /// </summary>
    public class RxCoreStockService
    {
        /// <summary>
        /// Rows of group code "T0280", loaded on the first CreateStockHistory call and kept for the
        /// process, shared by every instance. CodeValue is matched against an SbCode and CodeAttr01
        /// gives the direction. Codes added later are seen only after the property is set back to
        /// null, which the public setter allows.
        /// </summary>
        public static IEnumerable<GroupCodeItem> SbCodeItems { get; set; }

        /// <summary>
        /// 재고 개별 이력(History)을 생성하게 됩니다.
        /// </summary>
        /// <param name="opts">이력 생성 옵션 (SbCode는 그룹코드 "T0280"에서 확인해주시기 바랍니다)</param>
        /// <param name="dac">Dac</param>
        /// <returns></returns>
        public async Task<CreateStockHistoryResult> CreateStockHistory(CreateStockHistoryOptions opts = null, Wavegram.RxEntityFramework.DbDac.SqlDac dac = null)
        {

            // Builds one history row for opts.Stock and inserts it; the lot itself is not updated,
            // so callers set its Qty from HistoryItem.NewQty afterwards. Both arguments are
            // required despite their null defaults, since dac is used before the try block and
            // opts inside it.
            var stopWatch = new Stopwatch();
            stopWatch.Start();

            var res_val = new CreateStockHistoryResult()
            {
                IsSuccess = true,
            };

            // An open transaction belongs to the caller; this method then neither commits nor
            // rolls back, and a failure reaches the caller through the rethrow.
            var isBeginTrans = dac.IsBeginTran();
            try
            {
                ///Begin Transaction
                if (isBeginTrans == false) dac.BeginTran();

                // The list is queried once with the dac of the first call; later calls reuse it
                // without a query.
                if (SbCodeItems == null)
                {
                    MesCoreDB.DB_BS_GroupCodeItem.Dac = dac;
                    SbCodeItems = MesCoreDB.DB_BS_GroupCodeItem.SetFilter(x => x.GroupCode, Wavegram.RxControls.Data.Entity.FilterTypes.Equle, "T0280")
                                                                        .GetOnlyItems();
                }

                // First throws when SbCode is not among the cached codes, so every code used,
                // including the cancel codes built by CancelStockItem, must exist in T0280.
                var sb_item = SbCodeItems.Where(x => x.CodeValue == opts.SbCode).First();


                var history_item = new ItemStockHistory();
                history_item.__IsNew = true;
                history_item.SmID = opts.Stock.SmID;
                history_item.ActCode = opts.ActCode;
                history_item.ItemID = opts.Stock.ItemID;
                history_item.ItemCode = opts.Stock.ItemCode;
                history_item.SdCode = sb_item.CodeValue;
                history_item.InOutType = sb_item.CodeAttr01;
                history_item.LotNo = opts.Stock.LotNo;
                // OldQty is the quantity on the lot object the caller passed, so that object must
                // hold the current stock before this call.
                history_item.OldQty = opts.Stock.Qty;
                history_item.Qty = opts.Qty;
                history_item.QtyDeAttr01 = opts.Thickness;
                history_item.QtyDeAttr02 = opts.Width;
                history_item.QtyDeAttr03 = opts.Length;
                history_item.FrRouteMaster = opts.Stock.Attr01;
                history_item.FrRouteDetail = opts.Stock.Attr02;

                history_item.IsUse = true;
                history_item.IsRemove = false;

                history_item.Remark = string.Empty;
                history_item.ComCode = opts.Stock.ComCode;
                history_item.DivCode = opts.Stock.DivCode;
                // Create and update stamps come from the lot's UpdateDate and UpdateUser, so
                // callers stamp the lot first, as the Merge branch of CreateStockItem does.
                history_item.CreateDate = opts.Stock.UpdateDate;
                history_item.CreateUser = opts.Stock.UpdateUser;
                history_item.UpdateDate = opts.Stock.UpdateDate;
                history_item.UpdateUser = opts.Stock.UpdateUser;


                // The target route comes from the options, while the source route was taken from
                // the lot's Attr01 and Attr02.
                history_item.ToRouteMaster = opts.RouteMasterCode;
                history_item.ToRouteDetail = opts.RouteDetailCode;


                history_item.OldDeAttr01 = opts.Stock.DeAttr01;
                history_item.OldDeAttr02 = opts.Stock.DeAttr02;
                history_item.OldDeAttr03 = opts.Stock.DeAttr03;

                // Example with OldQty 10 and Qty 4: "+" gives 14, "-" gives 6, "=" gives 4, and
                // ">>" keeps 10 and records a warehouse move. Any other CodeAttr01 leaves NewQty
                // as the new row holds it.
                if (history_item.InOutType == "+")
                {
                    history_item.NewQty = history_item.OldQty + opts.Qty;

                }
                else if (history_item.InOutType == "-")
                {
                    history_item.NewQty = history_item.OldQty - opts.Qty;

                    // An outbound quantity above the stock, such as Qty 12 on OldQty 10, throws
                    // here and rolls back when this method owns the transaction.
                    if (history_item.NewQty < 0)
                    {
                        throw new Exception("[CoreV2_CreateStockHistory] 출고할 수량이 부족합니다.");
                    }
                    if (history_item.NewDeAttr03 < 0) history_item.NewDeAttr03 = 0;
                }
                else if (history_item.InOutType == "=")
                {
                    history_item.NewQty = opts.Qty;
                }
                else if (history_item.InOutType == ">>")
                {
                    // A warehouse move changes no quantity; source warehouse and location come
                    // from the lot, targets from the options.
                    history_item.NewQty = history_item.OldQty;
                    history_item.FrWhCode = opts.Stock.WhCode;
                    history_item.ToWhCode = opts.ToWhCode;
                    history_item.FrWhCodeLocation = opts.Stock.WhCodeLocation;
                    history_item.ToWhCodeLocation = opts.ToWhCodeLocation;
                }

                // The insert runs on the same dac, so the row belongs to the current transaction.
                var new_item = await MesCoreDB.DB_ST_ItemStockHistory.OnlyEntityInsertOrUpdate(history_item, dac);
                res_val.HistoryItem = new_item;

                ///Commit
                if (isBeginTrans == false) dac.Commit();
            }
            catch (Exception ex)
            {
                ///RollBack
                if (isBeginTrans == false) dac.RollBack();

                res_val.IsSuccess = false;
                // Message and stack trace are stored on the result before the exception is
                // rethrown.
                res_val.ErrorMessage = ex.Message + ", " + ex.StackTrace;

                throw;
            }
            finally
            {

                // Runs on success and on failure; the value is in milliseconds.
                stopWatch.Stop();
                res_val.ProcessElapsed = stopWatch.Elapsed.TotalMilliseconds;

            }

            return res_val;
        }


        /// <summary>
        /// Takes the next value of the database sequence [SEQ-LOT] and prefixes it with L, so 1234
        /// gives "L1234"; returns null when the scalar has no value.
        /// </summary>
        public async Task<string> GenerateLOTNO(Wavegram.RxEntityFramework.DbDac.SqlDac dac)
        {
            var cmd = "SELECT NEXT VALUE FOR [SEQ-LOT]";
            // The command text is set on the shared dac, replacing the command it held, and runs
            // inside any open transaction.
            dac.CommandText = cmd;
            int? res = (int?)await dac.ExecuteScalarAsync();
            if (res.HasValue)
            {
                return $"L{res}";
            }

            return null;
        }
        /// <summary>
        /// 기본 재고를 생성하게 됩니다.
        /// Parent는 이 함수를 호출했을때 개별 처리를 완료해야 합니다. 
        /// (해당 함수는 Item이 필요하며, 
        ///  PrLot, SoLot 에 대한 개별 처리가 필요없을때만 사용하시기 바랍니다)
        /// </summary>
        /// <param name="opts">재고 생성 옵션 (CreateType: Single, Merge, Multi)</param>
        /// <param name="dac">Dac</param>
        /// <returns></returns>
        public async Task<CreateStockResult> CreateStockItem(CreateStockItemOptions opts = null, Wavegram.RxEntityFramework.DbDac.SqlDac dac = null)
        {

            // Creates or tops up a lot and posts its opening history. Single always inserts a new
            // lot; Merge adds to a matching existing lot or inserts one when none matches.
            var stopWatch = new Stopwatch();
            stopWatch.Start();

            var res_val = new CreateStockResult()
            {
                IsSuccess = true,
            };

            var isBeginTrans = dac.IsBeginTran();
            try
            {                 

                /// 로트상태가 불량인 경우에만 체크
                if (opts.Status == LotState.Bad && string.IsNullOrEmpty(opts.BadTypeCode))
                {
                    throw new Exception("로트상태가 불량인 경우 불량코드가 필요합니다.");
                }

                ///Begin Transaction
                if (isBeginTrans == false) dac.BeginTran();

                /// New Lot 생성
                if (opts.CreateType == CreateLotTypes.Single)
                {
                    // The lot is inserted before its history so that its SmID exists and can be
                    // carried into the history options.
                    var new_item = await CreateNewItem();
                    // The check runs after the insert, so throwing here also rolls back that
                    // insert when this method owns the transaction.
                    if (new_item.ItemID == 0)
                    {
                        throw new Exception("아이템 정보가 없습니다. (ItemID)");
                    }

                    if (new_item.BsDate.HasValue == false)
                    {
                        new_item.BsDate = DateTime.Today;
                        new_item.BsFullDate = DateTime.Now;
                    }
                    // FifoIndex1 is the lot date as a yyyyMMdd integer, so earlier lots come first
                    // in the FIFO draw of UpdateStockItem.
                    if (new_item.FifoIndex1 == 0) new_item.FifoIndex1 = System.Convert.ToInt32(new_item.BsDate.Value.ToString("yyyyMMdd"));

                    // A fresh upper-case GUID as ActCode lets CancelStockItem reverse this opening
                    // movement on its own.
                    var stockOpt = new CreateStockHistoryOptions
                    {
                        Stock = new_item,
                        ActCode = Guid.NewGuid().ToString().ToUpper(),
                        Qty = opts.Qty,
                        SbCode = opts.SbCode,
                        SbCodeType = opts.SbCodeType,
                        TargetLotSmID = new_item.SmID,
                        RouteMasterCode = new_item.Attr01,
                        RouteDetailCode = new_item.Attr02,
                    };
                    var history_result = await RxCoreService.StockService.CreateStockHistory(stockOpt, dac);

                    new_item.ModelRaiseEvent();
                    // Good or bad is decided by whether BadTypeCode is set, not by opts.Status;
                    // LotStatus is "10" for good and "90" for bad.
                    new_item.IsBadStock = !string.IsNullOrEmpty(opts.BadTypeCode);
                    new_item.IsGoodStock = !new_item.IsBadStock;
                    new_item.LotStatus = new_item.IsGoodStock ? "10" : "90";
                    // The lot quantity is taken from the history row, so the SbCode direction
                    // decides it; with "+" it is the starting quantity plus opts.Qty. GoodQty and
                    // BadQty each hold the whole quantity or zero.
                    new_item.Qty = history_result.HistoryItem.NewQty;
                    new_item.GoodQty = new_item.IsGoodStock ? new_item.Qty : 0;
                    new_item.BadQty = new_item.IsBadStock ? new_item.Qty : 0;

                    // The insert in CreateNewItem stored the lot before these values were known;
                    // this update writes them.
                    await MesCoreDB.DB_ST_ItemStockMaster.OnlyEntityUpdate(new_item, dac);
                    res_val.CreatedItems.Add(new_item);


                }
                else if (opts.CreateType == CreateLotTypes.Merge)
                {
                    // The filters below query through this dac, inside the transaction.
                    MesCoreDB.DB_ST_ItemStockMaster.Dac = dac;
                    // Merge adds to the first active lot of the item that has positive quantity
                    // and is good, or bad when BadTypeCode is set, as in Single. If no such lot
                    // exists, it creates a new lot as in Single.
                    var target_item = await MesCoreDB.DB_ST_ItemStockMaster.SetFilter(x => x.ItemID, Wavegram.RxControls.Data.Entity.FilterTypes.Equle, opts.ItemID)
                                                                            .SetFilter(x => x.IsGoodStock, Wavegram.RxControls.Data.Entity.FilterTypes.Equle, string.IsNullOrEmpty(opts.BadTypeCode))
                                                                            .SetFilter(x => x.Qty, Wavegram.RxControls.Data.Entity.FilterTypes.Over, 0)
                                                                            .SetFilter(x => x.IsUse, Wavegram.RxControls.Data.Entity.FilterTypes.Equle, true)
                                                                            .SetFilter(x => x.IsRemove, Wavegram.RxControls.Data.Entity.FilterTypes.Equle, false)
                                                                            .FirstOrDefaultAsync();
                    if (target_item != null)
                    {
                        // A merged lot is stamped with the current time and user before its
                        // history row is written, which takes them from the lot.
                        target_item.UpdateDate = DateTime.Now;
                        target_item.UpdateUser = opts.User;
                        var stockOpt = new CreateStockHistoryOptions
                        {
                            Stock = target_item,
                            ActCode = Guid.NewGuid().ToString().ToUpper(),
                            Qty = opts.Qty,
                            SbCode = opts.SbCode,
                            SbCodeType = opts.SbCodeType,
                            TargetLotSmID = target_item.SmID,
                            RouteMasterCode = target_item.Attr01,
                            RouteDetailCode = target_item.Attr02,
                        };
                        var history_result = await RxCoreService.StockService.CreateStockHistory(stockOpt, dac);

                        // A merged lot keeps its existing good and bad flags, which already match
                        // the filter that found it.
                        target_item.Qty = history_result.HistoryItem.NewQty;
                        target_item.GoodQty = target_item.IsGoodStock ? target_item.Qty : 0;
                        target_item.BadQty = target_item.IsBadStock ? target_item.Qty : 0;

                        var res = await MesCoreDB.DB_ST_ItemStockMaster.OnlyEntityUpdate(target_item, dac);
                        res_val.CreatedItems.Add(res);
                    }
                    else
                    {
                        // Unlike Single, this branch does not check for ItemID 0; CreateNewItem
                        // has already set BsDate and FifoIndex1.
                        var new_item = await CreateNewItem();
                        var stockOpt = new CreateStockHistoryOptions
                        {
                            Stock = new_item,
                            ActCode = Guid.NewGuid().ToString().ToUpper(),
                            Qty = opts.Qty,
                            SbCode = opts.SbCode,
                            SbCodeType = opts.SbCodeType,
                            TargetLotSmID = new_item.SmID,
                            RouteMasterCode = new_item.Attr01,
                            RouteDetailCode = new_item.Attr02,
                        };
                        var history_result = await RxCoreService.StockService.CreateStockHistory(stockOpt, dac);

                        // Same finishing steps as Single: flags from BadTypeCode, quantity from
                        // the history row, then the lot is updated and returned in CreatedItems.
                        new_item.ModelRaiseEvent();
                        new_item.IsBadStock = !string.IsNullOrEmpty(opts.BadTypeCode);
                        new_item.IsGoodStock = !new_item.IsBadStock;
                        new_item.LotStatus = new_item.IsGoodStock ? "10" : "90";
                        new_item.Qty = history_result.HistoryItem.NewQty;
                        new_item.GoodQty = new_item.IsGoodStock ? new_item.Qty : 0;
                        new_item.BadQty = new_item.IsBadStock ? new_item.Qty : 0;
                        var res = await MesCoreDB.DB_ST_ItemStockMaster.OnlyEntityUpdate(new_item, dac);
                        res_val.CreatedItems.Add(res);
                    }
                }
                else if (opts.CreateType == CreateLotTypes.Multi)
                {

                }


                ///Commit
                if (isBeginTrans == false) dac.Commit();

            }
            catch (Exception ex)
            {
                ///RollBack
                if (isBeginTrans == false) dac.RollBack();

                res_val.IsSuccess = false;
                res_val.ErrorMessage = ex.Message + ", " + ex.StackTrace;

                throw;
            }


            // Timing is recorded only on success, since a thrown exception leaves the method
            // before these lines.
            stopWatch.Stop();
            // Get the elapsed time as a TimeSpan value.
            TimeSpan ts = stopWatch.Elapsed;

            res_val.ProcessElapsed = ts.TotalMilliseconds;

            // Format and display the TimeSpan value.
            string elapsedTime = String.Format("{0:00}:{1:00}:{2:00}.{3:00}",
                ts.Hours, ts.Minutes, ts.Seconds,
                ts.Milliseconds / 10);
            // Prints hh:mm:ss.ff; 1.234 seconds prints "00:00:01.23" because Milliseconds / 10
            // gives hundredths.
            System.Diagnostics.Trace.WriteLine("RunTime " + elapsedTime);

            return res_val;

            // Local function sharing opts and dac with the enclosing method; it inserts a new lot
            // and returns the inserted entity.
            async Task<ItemStockMasterV2> CreateNewItem()
            {
                ItemStockMasterV2 new_item = new ItemStockMasterV2();
                new_item.__IsNew = true;
                new_item.ItemID = opts.ItemID;
                new_item.BsDate = new_item.BsDate ?? DateTime.Today;
                new_item.BsFullDate = new_item.BsFullDate ?? DateTime.Now;
                // FifoIndex1 is recomputed from BsDate at day precision, so lots of one day fall
                // back to SmID order in the draw query.
                new_item.FifoIndex1 = System.Convert.ToInt32(new_item.BsDate.Value.ToString("yyyyMMdd"));
                new_item.FsDate = DateTime.Now;
                new_item.FrCustCode = opts.FrCustCode;
                new_item.WhCode = opts.WhCode;
                new_item.BadTypeCode = opts.BadTypeCode;
                new_item.ComCode = opts.ComCode;
                new_item.DivCode = opts.DivCode;
                new_item.CreateDate = DateTime.Now;
                new_item.CreateUser = opts.User;
                new_item.UpdateDate = DateTime.Now;
                new_item.UpdateUser = opts.User;

                // The lot number comes from the sequence and doubles as PrCode; when the sequence
                // yields no value both stay null.
                new_item.LotNo = await GenerateLOTNO(dac);
                new_item.PrCode = new_item.LotNo;
                return await MesCoreDB.DB_ST_ItemStockMaster.OnlyEntityInsert(new_item, dac);

            }
        }




        /// <summary>
        /// 기존 재고를 수정하게 됩니다. 
        /// </summary>
        /// <param name="opts">재고 수정 옵션 (UpdateType: Manual, Auto / State: Good 양품, Bad 불량)</param>
        /// <param name="dac">Dac</param>
        /// <returns></returns>
        public async Task<UpdateStockResult> UpdateStockItem(UpdateStockItemOptions opts = null, Wavegram.RxEntityFramework.DbDac.SqlDac dac = null)
        {

            // Draws opts.Qty out of stock, from lots chosen oldest first (Auto) or from one given
            // lot (Manual), posting one history row per lot touched. The direction of each posting
            // still comes from opts.SbCode.
            var stopWatch = new Stopwatch();
            stopWatch.Start();

            var res_val = new UpdateStockResult()
            {
                IsSuccess = true,
            };

            var isBeginTrans = dac.IsBeginTran();
            try
            {
                if (opts.UpdateType == UpdateLotTypes.Manual && opts.TargetLotSmID == 0)
                {
                    throw new Exception("대상 로트 정보가 없습니다.");
                }
                if (opts.UpdateType == UpdateLotTypes.Auto && opts.ItemID == 0)
                {
                    throw new Exception("대상 품목 정보가 없습니다.");
                }



                ///Begin Transaction
                if (isBeginTrans == false) dac.BeginTran();

                MesCoreDB.DB_ST_ItemStockMaster.Dac = dac;
                // Draw-down rows written in this call share one ActCode.
                var act_code = Guid.NewGuid().ToString().ToUpper();

                ///품목 재고정보 검색
                if (opts.UpdateType == UpdateLotTypes.Auto)
                {
                    var target_items = new List<ItemStockMasterV2>();
                    // Running total of the quantity of the lots taken so far.
                    decimal target_qty = 0;
                    // Fetches one lot per query and continues with the lots not yet taken, until
                    // the lots found cover opts.Qty. Example: Qty 15 with lots of 10 and 8 stops after
                    // the second lot, because 18 covers 15.
                    while (opts.Qty > target_qty)
                    {

                        // Each query leaves out the lots already taken, so the next lot in
                        // FifoIndex1 order comes whatever its SmID.
                        var items = await GetOnlyStockMaster(opts.ItemID, 1, opts.State, opts.WhCode, target_items.Select(x => x.SmID));
                        // No further matching lot ends the loop; any shortfall is caught by the
                        // check after it.
                        if (items.Count == 0)
                        {
                            ///재고가 없으면 무시
                            break;
                        }
                        else
                        {
                            foreach (var item in items)
                            {
                                target_items.Add(item);
                            }

                            target_qty = target_items.Sum(x => x.Qty);

                        }
                    }
                    // Example: Qty 20 with lots of 10 and 8 ends the loop at 18, so this throws
                    // and nothing is posted. A Qty of zero or less skips the loop, passes this
                    // check and posts nothing.
                    if (opts.Qty > target_items.Sum(x => x.Qty))
                    {
                        throw new Exception("수량이 부족합니다.");
                    }

                    await HistoryItemStockMaster(target_items, opts.Qty, act_code);
                }
                else if (opts.UpdateType == UpdateLotTypes.Manual)
                {
                    // Only the lot with the given SmID is read, and only while it is in use and
                    // not removed.
                    var target_items = await MesCoreDB.DB_ST_ItemStockMaster.SetFilter(x => x.SmID, Wavegram.RxControls.Data.Entity.FilterTypes.Equle, opts.TargetLotSmID)
                                                    .SetFilter(x => x.IsUse, Wavegram.RxControls.Data.Entity.FilterTypes.Equle, true)
                                                    .SetFilter(x => x.IsRemove, Wavegram.RxControls.Data.Entity.FilterTypes.Equle, false)
                                                    .SelectListAsync();
                    if (target_items == null)
                    {
                        throw new Exception("대상 로트 정보가 없습니다.");
                    }

                    // A missing or inactive lot gives a sum of 0, so any positive Qty throws here.
                    if (opts.Qty > target_items.Sum(x => x.Qty))
                    {
                        throw new Exception("수량이 너무 많습니다.");
                    }

                    // Manual uses the same per-lot posting as Auto, so a Qty below the lot's
                    // quantity draws only part of it.
                    await HistoryItemStockMaster(target_items, opts.Qty, act_code);
                }




                ///Commit
                if (isBeginTrans == false) dac.Commit();
            }
            catch (Exception ex)
            {
                ///RollBack
                if (isBeginTrans == false) dac.RollBack();

                res_val.IsSuccess = false;
                res_val.ErrorMessage = ex.Message + ", " + ex.StackTrace;

                throw ex;
            }

            stopWatch.Stop();
            // Get the elapsed time as a TimeSpan value.
            TimeSpan ts = stopWatch.Elapsed;

            res_val.ProcessElapsed = ts.TotalMilliseconds;

            // Format and display the TimeSpan value.
            string elapsedTime = String.Format("{0:00}:{1:00}:{2:00}.{3:00}",
                ts.Hours, ts.Minutes, ts.Seconds,
                ts.Milliseconds / 10);
            System.Diagnostics.Trace.WriteLine("RunTime " + elapsedTime);


            return res_val;

            // Returns up to top active lots with positive quantity for opts.ItemID, which is the
            // item the SQL uses, excluding the SmIDs in smids and ordered by FifoIndex1 then SmID,
            // the FIFO order of the Auto draw.
            async Task<List<ItemStockMasterV2>> GetOnlyStockMaster(long itemID, int top, LotState state, string whcode, IEnumerable<long> smids)
            {
                var cmd = "";
                // Without a warehouse code no warehouse filter is added; single quotes in the code
                // are doubled so it stays inside its string literal.
                var where_whcode = string.IsNullOrEmpty(whcode) ? "" : " AND WHCODE = '" + whcode.Replace("'", "''") + "'";
                // Any state other than Bad selects good lots.
                var where_lotstate = state == LotState.Bad ? "AND IsBadStock = 1 " : "AND IsGoodStock = 1 ";

                // With nothing taken yet, DefaultIfEmpty gives "0", so the clause reads NOT IN (0)
                // and stays valid SQL; after lots 5 and 9 are taken it reads NOT IN (5,9).
                cmd = string.Format(@"SELECT TOP {0} SMID, LOTNO, FifoIndex1, ITEMID, QTY, GOODQTY, BADQTY, ITEMCODE, WHCODE, WHCODELOCATION, ATTR01, ATTR02, DEATTR01, DEATTR02, DEATTR03, COMCODE, DIVCODE, UPDATEDATE, UPDATEUSER 
                                FROM [ST].[ItemStockMaster] 
                                WHERE ITEMID = {1} 
                                AND ISUSE = 1 
                                AND ISREMOVE = 0 
                                AND QTY > 0.0 
                                AND SMID NOT IN ({2})
                                {3}                                
                                {4}
                                ORDER BY FifoIndex1 ASC, SMID", top, opts.ItemID, string.Join(",", smids.DefaultIfEmpty(0)), where_whcode, where_lotstate);
                dac.CommandText = cmd;
                var target_items = await dac.ExecuteModels<ItemStockMasterV2>();
                foreach (var item in target_items) item.ModelRaiseEvent();

                return target_items;
            }

            // Walks the lots in the order given and posts one history row per lot until qty is
            // used up; returns true whenever it does not throw.
            async Task<bool> HistoryItemStockMaster(List<ItemStockMasterV2> target_items, decimal qty, string act_code)
            {
                var target_qty = qty;


                // Example: qty 15 over lots of 10 and 8. The first posts 10 and is set to 0,
                // leaving 5; the second posts 5, takes NewQty from its row (3 with a "-" code),
                // and the loop stops.
                foreach (var item in target_items)
                {
                    // Each lot reached is rewritten as good or bad according to opts.State, so a
                    // draw also sets the lot's state.
                    if (opts.State == LotState.Good)
                    {
                        item.IsGoodStock = true;
                        item.IsBadStock = false;
                    }
                    else
                    {
                        item.IsGoodStock = false;
                        item.IsBadStock = true;
                    }

                    ///이력 생성이 필요한 로직
                    if (target_qty >= item.Qty)
                    {
                        
                        // A lot the remaining quantity covers in full posts its whole quantity.
                        var stockOpt = new CreateStockHistoryOptions
                        {
                            Stock = item,
                            ActCode = act_code,
                            Qty = item.Qty,
                            SbCode = opts.SbCode,
                            SbCodeType = opts.SbCodeType,
                            TargetLotSmID = item.SmID,
                            RouteMasterCode = item.Attr01,
                            RouteDetailCode = item.Attr02,
                        };
                        await RxCoreService.StockService.CreateStockHistory(stockOpt, dac);

                        target_qty -= item.Qty;
                        // The lot is set to 0 directly, not from the history row's NewQty.
                        item.Qty = 0;
                        item.GoodQty = item.IsGoodStock ? item.Qty : 0;
                        item.BadQty = item.IsBadStock ? item.Qty : 0;

                        await MesCoreDB.DB_ST_ItemStockMaster.OnlyEntityUpdate(item, dac);
                    }
                    else if (target_qty < item.Qty)
                    {
                        var stockOpt = new CreateStockHistoryOptions
                        {
                            Stock = item,
                            ActCode = act_code,
                            Qty = target_qty,
                            SbCode = opts.SbCode,
                            SbCodeType = opts.SbCodeType,
                            TargetLotSmID = item.SmID,
                            RouteMasterCode = item.Attr01,
                            RouteDetailCode = item.Attr02,
                        };
                        var history_result = await RxCoreService.StockService.CreateStockHistory(stockOpt, dac);

                        // A partly drawn lot takes its quantity from the history row, so the
                        // SbCode direction decides what remains.
                        item.Qty = history_result.HistoryItem.NewQty;
                        item.GoodQty = item.IsGoodStock ? item.Qty : 0;
                        item.BadQty = item.IsBadStock ? item.Qty : 0;

                        await MesCoreDB.DB_ST_ItemStockMaster.OnlyEntityUpdate(item, dac);
                        target_qty = 0;
                    }


                    // Later lots stay untouched once qty is used up. A Manual call with Qty 0
                    // still posts one zero-quantity row on its lot before stopping here.
                    if (target_qty == 0) break;
                }
                return true;
            }
        }
        /// <summary>
        /// 여러 품목의 재고를 조정하게 됩니다.
        /// </summary>
        /// <param name="opts">옵션</param>
        /// <param name="dac">Dac</param>
        /// <returns></returns>
        public async Task<ChangeQtyStockResult> ChangeQtyStockItem(ChangeQtyStockItemOptions opts = null, Wavegram.RxEntityFramework.DbDac.SqlDac dac = null)
        {

            // Runs UpdateStockItem once per entry in opts.Items on the same dac; only ItemID,
            // TargetLotSmID, Qty and SbCode vary per entry, the rest come from opts.
            var stopWatch = new Stopwatch();
            stopWatch.Start();

            var res_val = new ChangeQtyStockResult()
            {
                IsSuccess = true,
            };

            // When this method opens the transaction, each UpdateStockItem call finds it open and
            // leaves commit and rollback here, so all entries are saved together or none are.
            var isBeginTrans = dac.IsBeginTran();
            try
            {
                ///Begin Transaction
                if (isBeginTrans == false) dac.BeginTran();

                foreach (var item in opts.Items)
                {
                    // WhCode and SbCodeType are not passed, so an Auto draw here searches every
                    // warehouse. Each call makes its own ActCode, so CancelStockItem reverses the
                    // entries one at a time.
                    var stockOpt = new UpdateStockItemOptions
                    {
                        ComCode = opts.ComCode,
                        DivCode = opts.DivCode,
                        ItemID = item.ItemID,
                        TargetLotSmID = item.TargetLotSmID,
                        User = opts.User,
                        UpdateType = opts.UpdateType,
                        Qty = item.Qty,
                        State = opts.State,
                        SbCode = item.SbCode
                    };
                    await RxCoreService.StockService.UpdateStockItem(stockOpt, dac);
                }

                ///Commit
                if (isBeginTrans == false) dac.Commit();
            }
            catch (Exception ex)
            {
                ///RollBack
                if (isBeginTrans == false) dac.RollBack();

                res_val.IsSuccess = false;
                res_val.ErrorMessage = ex.Message + ", " + ex.StackTrace;

                throw;
            }
            finally
            {
                stopWatch.Stop();
                // Get the elapsed time as a TimeSpan value.
                TimeSpan ts = stopWatch.Elapsed;

                res_val.ProcessElapsed = ts.TotalMilliseconds;

            }

            return res_val;
        }


        /// <summary>
        /// Reverses the stock movements posted under act_code: each history row is posted again on its
        /// lot with the cancel code ("C" + SdCode) and its own quantity, under one new ActCode.
        /// </summary>
        public async Task CancelStockItem(Wavegram.RxEntityFramework.DbDac.SqlDac dac = null, string act_code = null)
        {
            // An act_code that matches no history rows posts nothing and commits.
            var isBeginTrans = dac.IsBeginTran();
            try
            {
                if (isBeginTrans == false) dac.BeginTran();

                MesCoreDB.DB_ST_ItemStockHistory.Dac = dac;
                MesCoreDB.DB_ST_ItemStockMaster.Dac = dac;
                // One new ActCode groups every reversal row written by this call.
                var cancel_code = Guid.NewGuid().ToString().ToUpper();
                var history_items = MesCoreDB.DB_ST_ItemStockHistory.SetFilter(x => x.ActCode, Wavegram.RxControls.Data.Entity.FilterTypes.Equle, act_code).GetOnlyItems();
                foreach (var history in history_items)
                {
                    // First throws when the lot row no longer exists, which rolls back every
                    // reversal posted so far when this method owns the transaction.
                    var item = MesCoreDB.DB_ST_ItemStockMaster.SetFilter(x => x.SmID, Wavegram.RxControls.Data.Entity.FilterTypes.Equle, history.SmID).GetOnlyItems().First();
                    // The reversal direction comes from the CodeAttr01 of the "C"-prefixed code in
                    // T0280; SbCodeType is not set.
                    var stockOpt = new CreateStockHistoryOptions
                    {
                        Stock = item,
                        ActCode = cancel_code,
                        Qty = history.Qty,
                        SbCode = "C" + history.SdCode,
                        TargetLotSmID = item.SmID,
                        RouteMasterCode = item.Attr01,
                        RouteDetailCode = item.Attr02,
                    };
                    var history_result = await RxCoreService.StockService.CreateStockHistory(stockOpt, dac);

                    // If that code's attribute is "+", a draw of 5 that took a lot from 8 to 3
                    // brings it back to 8; the lot's good and bad flags are kept.
                    item.Qty = history_result.HistoryItem.NewQty;
                    item.GoodQty = item.IsGoodStock ? item.Qty : 0;
                    item.BadQty = item.IsBadStock ? item.Qty : 0;
                    await MesCoreDB.DB_ST_ItemStockMaster.OnlyEntityUpdate(item, dac);
                }

                if (isBeginTrans == false) dac.Commit();
            }
            catch (Exception)
            {
                // Rolls back only a transaction this method began, then rethrows to the caller.
                if (isBeginTrans == false) dac.RollBack();
                throw;
            }
        }
    }
}
