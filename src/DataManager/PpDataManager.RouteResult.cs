/*
 * Records a production-route result: it inserts a master row, then detail rows and paired stock
 * movements that move picked lot quantities into the route's destination warehouses. Everything
 * runs inside one transaction, which is opened here only if the caller has not already opened one.
 * In the non-mixed path, each picked lot keeps its own identity: bad quantities split off into bad
 * lots, and the good quantity either moves the whole lot or splits into a new lot. In the mixed
 * path, the good total is cut into box-sized lots and each box draws sequentially from the picked
 * lots. Bad items are then drawn from whatever lot quantity remains.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using PelneZa.Core.Model;
using PelneZa.Core.Model.BS;
using PelneZa.Core.Model.PP;
using PelneZa.Core.Model.ST;
using Wavegram.RxControls.Data.Entity;
using Wavegram.RxEntityFramework;
using Wavegram.RxEntityFramework.DbDac;
using PelneZa.Core.DB;
using System.Diagnostics;

namespace PelneZa.Core.DataManager
{
    public partial class PpDataManager
    {
        

        public async Task<ProductRouteResultMaster> CreateProductRouteResult(ProductRouteResultMaster master, IEnumerable<ProductRouteResultDetail> details, bool isMix , string toRouteMasterCode, string toRouteDetailCode, int boxQty = 0, IEnumerable<ProductRouteResultDetailBadLot> badItems = null)
        {
            // Records whether an outer transaction is already open, so that begin, commit and
            // rollback below touch only a transaction this call owns.
            bool isBeginTrans = DbContext.Dac.IsBeginTran();

            try
            {
                if (!isBeginTrans)
                    DbContext.Dac.BeginTran();

                string act_code = "";

                // One uppercase GUID is shared by every stock movement created in this call, tying
                // them to the same action.
                act_code = System.Guid.NewGuid().ToString().ToUpper();
                master.AddActCode = act_code;

                // The next master number comes from a stored procedure whose name is held in
                // configuration; the scalar it returns must be a string, or the cast fails and the
                // transaction rolls back.
                string proc = PpConfig.CodeAttr09;
                DbContext.Dac.CommandText = $"EXEC {proc}";
                DbContext.Dac.Command.CommandType = CommandType.Text;
                master.PrmNo = (string)DbContext.Dac.ExecuteScalar();

                master.ProdID = master.RouteOrderItem.ProdID;
                // DateTime.MinValue is treated as "no date given", so an unset date becomes today.
                master.PrmDate = (master.PrmDate == DateTime.MinValue) ? DateTime.Today : master.PrmDate;
                master.IsUse = true;
                master.IsRemove = false;
                master.Remark = "";

                string toWhCode = "";
                string toBadWhCode = "";
                // Good output goes to the warehouse on the route detail; bad output goes to the
                // second code, falling back to the good warehouse when that code is empty.
                toWhCode = master.RouteOrderItem.RouteDetailItem.CodeAttr07;
                toBadWhCode = master.RouteOrderItem.RouteDetailItem.CodeAttr09;

                if (string.IsNullOrEmpty(toBadWhCode))
                    toBadWhCode = toWhCode;

                // The inserted master supplies PrmID, PrmNo and the audit fields that every detail
                // below copies.
                var resMaster = await DbContext.Pp.ProductRouteResultMaster.OnlyEntityInsert(master);

                if (!isMix)
                {
                    var cnt = 0;
                    // Lines whose own ItemID or whose Item's ItemID is 0 are skipped; cnt counts
                    // only the lines that are kept and drives the detail numbering.
                    foreach (var dtl in details.Where(x => x.ItemID != 0).ToList())
                    {
                        if (dtl.Item.ItemID == 0) continue;
                        cnt++;

                        dtl.ProdID = resMaster.ProdID;
                        dtl.ShiftCode = resMaster.ShiftCode;
                        dtl.Remark = dtl.Remark ?? "";
                        dtl.CreateDate = DateTime.Now;
                        dtl.CreateUser = resMaster.CreateUser;
                        dtl.UpdateDate = DateTime.Now;
                        dtl.UpdateUser = resMaster.UpdateUser;
                        dtl.ComCode = resMaster.ComCode;
                        dtl.DivCode = resMaster.DivCode;
                        dtl.IsUse = true;
                        dtl.IsRemove = false;
                        dtl.PrmID = resMaster.PrmID;
                        // Detail numbers are the master number plus a counter padded to two
                        // digits, for example cnt 3 gives "PRM-03". PadLeft never truncates, so
                        // 123 stays "-123".
                        dtl.PrdNo = $"{resMaster.PrmNo}-{cnt.ToString().PadLeft(2, '0')}";
                        dtl.FrLotNo = dtl.StockItem.LotNo;
                        dtl.ToLotNo = dtl.StockItem.LotNo;
                        dtl.StockInOut = "10,20";
                        // Only the good quantity is stored on this line; bad quantities get their
                        // own lines below.
                        dtl.Qty = dtl.ToGoodQty;
                        dtl.LotQty = dtl.StockItem.Qty;
                        dtl.FrRouteDetailCode = dtl.StockItem.Attr02;
                        dtl.ToRouteDetailCode = toRouteDetailCode;
                        dtl.FrWhCode = dtl.StockItem.WhCode;
                        dtl.ToWhCode = toWhCode;

                        //이적으로 인한 신규로트를 생성해야하는지 판단
                        var isNewLotno = dtl.StockItem.Qty - (dtl.ToGoodQty + dtl.ToBadQty) != 0;

                        var stock = dtl.StockItem;

                        // 불량수량에 대해 입출고이력 생성
                        if (dtl.ToBadQty > 0)
                        {
                            // Each bad entry becomes its own zero-quantity bad stock item and
                            // detail copy. Because cnt keeps rising, a line numbered -01 with two
                            // bad entries produces -02 and -03, and the next picked line becomes
                            // -04.
                            foreach (var bad_item in dtl.BadLotItems)
                            {
                                // The stock item starts at Qty 0 so that the receipt below is its
                                // only quantity.
                                var badStock = DbContext.St.DataManager.CreateStockItem(stock);
                                badStock.Qty = 0;
                                badStock.BadTypeCode = bad_item.BadTypeCode;
                                badStock.IsBadStock = true;
                                
                                var targetDtl = dtl.Copy();
                                targetDtl.ModelRaiseEvent();
                                targetDtl.Qty = bad_item.BadQty;
                                targetDtl.ToLotNo = badStock.LotNo;
                                targetDtl.IsBadLot = true;
                                targetDtl.BadTypeCode = bad_item.BadTypeCode;

                                // 디테일 번호
                                cnt++;
                                targetDtl.PrdNo = $"{resMaster.PrmNo}-{cnt.ToString().PadLeft(2, '0')}";

                                // The bad line is inserted before the stock movements so that they
                                // can reference its PrdID.
                                var resBadDtl = await DbContext.Pp.ProductRouteResultDetail.OnlyEntityInsert(targetDtl);
                                targetDtl.PrdID = resBadDtl.PrdID;

                                // 양품입출고이력 생성(차감처리)
                                await DbContext.St.DataManager.StockInOutUpdate(
                                    stock, "25", bad_item.BadQty, act_code, resMaster, targetDtl, null, toRouteMasterCode, toRouteDetailCode, badStock.LotNo);

                                // 불량수량 입고
                                await DbContext.St.DataManager.StockInOutUpdate(
                                    badStock, "15", bad_item.BadQty, act_code, resMaster, targetDtl, toBadWhCode, toRouteMasterCode, toRouteDetailCode);
                            }
                        }

                        // 기존로트의 디테일의 피킹 및 생산데이터의 생성
                        var resDtl = await DbContext.Pp.ProductRouteResultDetail.OnlyEntityInsert(dtl);
                        // The good line's PrdID is needed by the movements that reference dtl
                        // below.
                        dtl.PrdID = resDtl.PrdID;

                        //이적로트가 아닐경우
                        if (!isNewLotno)
                        {
                            // 양품입출고이력 생성(차감)
                            await DbContext.St.DataManager.StockInOutUpdate(
                                stock, "25", dtl.ToGoodQty, act_code, resMaster, dtl, null, toRouteMasterCode, toRouteDetailCode, stock.LotNo);

                            // 양품입출고이력 생성(입고)
                            await DbContext.St.DataManager.StockInOutUpdate(
                                stock, "15", dtl.ToGoodQty, act_code, resMaster, dtl, toWhCode, toRouteMasterCode, toRouteDetailCode);
                        }
                        // 이적로트 인경우
                        else
                        {
                            // The split-off good quantity gets a fresh lot. Its number is only
                            // known after the line was inserted with the original lot, so the line
                            // is updated to point at the new lot.
                            var newStock = DbContext.St.DataManager.CreateStockItem(stock);
                            newStock.Qty = 0;
                            dtl.ToLotNo = newStock.LotNo;
                            await DbContext.Pp.ProductRouteResultDetail.OnlyEntityUpdate(dtl);

                            // 기존재고에 출고이력 생성
                            await DbContext.St.DataManager.StockInOutUpdate(
                                stock, "25", dtl.ToGoodQty, act_code, resMaster, dtl, null, toRouteMasterCode, toRouteDetailCode, newStock.LotNo);

                            // 신규재고의 입고이력 생성
                            await DbContext.St.DataManager.StockInOutUpdate(
                                newStock, "15", dtl.ToGoodQty, act_code, resMaster, dtl, toWhCode, toRouteMasterCode, toRouteDetailCode);
                        }
                    }
                }
                else
                {
                    // The mixed path ignores per-line good quantities and distributes the master's
                    // GoodQty instead.
                    var targetQty = master.GoodQty;
                    var boxCount = GetBoxCount(targetQty, boxQty);
                    var dtlCount = 0;
                    List<decimal> stockQtyList = new List<decimal>() ;

                    // 전체건을 박스단위의 리스트 구하기
                    if (boxCount == 1)
                    {
                        // A single box takes the whole quantity, except that zero or less adds no
                        // box at all.
                        if(targetQty > 0)
                            stockQtyList.Add(targetQty);
                    }
                    else
                    {
                        var cnt = 0;
                        // Boxes are filled to boxQty and the last box takes the remainder; for
                        // example, 100 with boxQty 40 and 3 boxes gives 40, 40 and 20. Any extra
                        // boxes get 0 and are filtered out at the loop below.
                        while(cnt < boxCount)
                        {
                            var qty = targetQty > boxQty ? boxQty : targetQty;
                            targetQty = targetQty - qty;
                            stockQtyList.Add(qty);
                            cnt++;
                        }
                    }

                    #region 피킹 이력 생성
                    // This pass only stamps shared fields on the picked lines; they are never
                    // inserted themselves, only their copies are. PrdNo and ToLotNo are set on the
                    // copies.
                    foreach (var dtl in details.Where(x => x.ItemID != 0).ToList())
                    {
                        if (dtl.Item.ItemID == 0) continue;

                        dtl.ProdID = resMaster.ProdID;
                        dtl.ShiftCode = resMaster.ShiftCode;
                        dtl.Remark = dtl.Remark ?? "";
                        dtl.CreateDate = DateTime.Now;
                        dtl.CreateUser = resMaster.CreateUser;
                        dtl.UpdateDate = DateTime.Now;
                        dtl.UpdateUser = resMaster.UpdateUser;
                        dtl.ComCode = resMaster.ComCode;
                        dtl.DivCode = resMaster.DivCode;
                        dtl.IsUse = true;
                        dtl.IsRemove = false;
                        dtl.PrmID = resMaster.PrmID;
                        dtl.FrLotNo = dtl.StockItem.LotNo;
                        dtl.StockInOut = "10,20";
                        dtl.LotQty = dtl.StockItem.Qty;
                        dtl.FrRouteDetailCode = dtl.StockItem.Attr02;
                        dtl.ToRouteDetailCode = toRouteDetailCode;
                        dtl.FrWhCode = dtl.StockItem.WhCode;
                        dtl.ToWhCode = toWhCode;
                    }
                    #endregion
                    // Each box becomes one new good lot cloned from the first picked line's stock.
                    // First requires at least one detail line.
                    foreach (var stockQty in stockQtyList.Where(x => x > 0))
                    {
                        // 양품의 경우 신규로트를 생성하기 위해 가상 StockItem
                        ItemStockMaster newStock; 
                        newStock = DbContext.St.DataManager.CreateStockItem(
                            details.First().StockItem);
                        var newStockQty = stockQty;

                        ProductRouteResultDetail firstDtl = null; // 입고에 등록될 디테일아이디

                        // The Where and ToList are re-evaluated for every box, so lots that
                        // earlier boxes emptied through the decrement below drop out.
                        foreach (var dtl in details.Where(x => x.ItemID != 0 && x.StockItem.Qty > 0).ToList())
                        {
                            if (dtl.StockItem.Qty == 0) continue;

                            Debug.WriteLine("PpDataMgr 혼합생산 로그 ***********************");
                            Debug.WriteLine($"전 LotNo :{dtl.StockItem.LotNo}, LotQty : {dtl.StockItem.Qty}");

                            // 잔량보다멀니 그 잔량을 가감하고 아니면 onlyqty만큼 가감 => 계산된 qty를 반환
                            var qty = newStockQty > dtl.StockItem.Qty ? dtl.StockItem.Qty : newStockQty;

                            // qty만큼 가감
                            newStockQty -= qty;

                            Debug.WriteLine($"가감요청  :{qty}, LotQty : {dtl.StockItem.Qty}");
                            // The second argument fills no placeholder in the message, so it is
                            // not printed.
                            Debug.WriteLine($"박스수량  :{newStockQty}", dtl.StockItem.Qty);

                            var targetDtl = dtl.Copy();

                            targetDtl.Qty = qty;
                            targetDtl.ToLotNo = newStock.LotNo;
                            // dtlCount is shared by the good boxes and the bad items, so numbering
                            // runs on without gaps across both.
                            dtlCount++;
                            targetDtl.PrmID = resMaster.PrmID;
                            targetDtl.PrdNo = $"{resMaster.PrmNo}-{dtlCount.ToString().PadLeft(2, '0')}";


                            Debug.WriteLine("PpDataMgr 혼합생산 로그 ***********************");
                            Debug.WriteLine("  ");


                            var resDtl = await DbContext.Pp.ProductRouteResultDetail.OnlyEntityInsert(targetDtl);
                            targetDtl.PrdID = resDtl.PrdID;

                            // 입고 건의 FirstBtl 에 dtl을 넣기위해서
                            if (firstDtl == null)
                            {
                                firstDtl = dtl;
                                firstDtl.PrdID = resDtl.PrdID;
                            }

                            // 이력 생성
                            await DbContext.St.DataManager.StockInOutUpdate(
                                targetDtl.StockItem, "25", qty, act_code, resMaster, targetDtl, null, toRouteMasterCode, toRouteDetailCode, newStock.LotNo);

                            // Lowering the in-memory lot quantity lets later boxes and the bad
                            // allocation see only what is left.
                            dtl.StockItem.Qty -= qty;

                            // 잔량이 0이면 다음 덩어리로 넘어감
                            if (newStockQty ==0)
                            {
                                break;
                            }
                        }
                        // If the picked lots together cannot fill the box, the exception triggers
                        // the rollback below, so no partial result is kept.
                        if (newStockQty > 0)
                            throw new Exception("[PPx1000]재고가 부족하여 양품로트를 생성하지 못하였습니다. 작업이 취소되었습니다");

                        // 입고(신규)

                        await DbContext.St.DataManager.StockInOutUpdate(
                            newStock, "15", stockQty, act_code, resMaster, firstDtl, toWhCode, toRouteMasterCode, toRouteDetailCode);
                        firstDtl = null;
                    }
                    // 불량
                    if(badItems !=null && badItems.Count() > 0)
                    {
                        foreach(var badItem in badItems)
                        {
                            // Each bad item becomes its own new bad lot, cloned from the first
                            // picked line's stock and tagged with the bad type.
                            ItemStockMaster newStock = DbContext.St.DataManager.CreateStockItem(
                                    details.First().StockItem);

                            newStock.IsBadStock = true;
                            newStock.BadTypeCode = badItem.BadTypeCode;

                            var newStockQty = badItem.BadQty;
                            
                            ProductRouteResultDetail firstDtl = null; // 입고에 등록될 디테일아이디

                            // Like the good-box loop, this lowers the in-memory StockItem.Qty after
                            // each movement and stops when newStockQty reaches 0.
                            foreach (var dtl in details.Where(x => x.ItemID != 0 && x.StockItem.Qty > 0).ToList())
                            {
                                if (dtl.StockItem.Qty == 0) continue;

                                var targetDtl = dtl.Copy();
                                targetDtl.ModelRaiseEvent();

                                // 잔량보다멀니 그 잔량을 가감하고 아니면 onlyqty만큼 가감 => 계산된 qty를 반환
                                var qty = newStockQty > dtl.StockItem.Qty ? dtl.StockItem.Qty : newStockQty;
                                targetDtl.ToLotNo = newStock.LotNo;

                                // qty만큼 가감
                                newStockQty -= qty;

                                dtlCount++;
                                targetDtl.PrmID = resMaster.PrmID;
                                targetDtl.PrdNo = $"{resMaster.PrmNo}-{dtlCount.ToString().PadLeft(2, '0')}";
                                targetDtl.Qty = qty;
                                targetDtl.IsBadLot = true;
                                targetDtl.BadTypeCode = newStock.BadTypeCode;

                                // The insert gives targetDtl its PrdID; the first line inserted
                                // carries the receipt below.
                                await DbContext.Pp.ProductRouteResultDetail.OnlyEntityInsert(targetDtl);
                                if (firstDtl == null) firstDtl = targetDtl;

                                // 피킹 출고
                                await DbContext.St.DataManager.StockInOutUpdate(
                                    targetDtl.StockItem, "25", qty, act_code, resMaster, targetDtl, null, toRouteMasterCode, toRouteDetailCode, newStock.LotNo);
                                dtl.StockItem.Qty -= qty;

                                if (newStockQty == 0) break;
                            }

                            // 입고(신규)
                            if (newStockQty > 0)
                                throw new Exception("[PPx1000]재고가 부족하여 양품로트를 생성하지 못하였습니다. 작업이 취소되었습니다");

                            // The full bad quantity is received into toBadWhCode in one movement,
                            // attached to the first line that fed it.
                            await DbContext.St.DataManager.StockInOutUpdate(
                                newStock, "15", badItem.BadQty, act_code, resMaster, firstDtl, toBadWhCode, toRouteMasterCode, toRouteDetailCode);

                            firstDtl = null;
                        }    
                    }
                }
                                
                // Commits only a transaction this call began; under an outer transaction, the
                // caller decides.
                if (!isBeginTrans)
                    DbContext.Dac.Commit();

                return resMaster;
            }
            catch (Exception)
            {
                // Rolls back only a transaction this call began, then rethrows with the original
                // stack so the caller sees the failure.
                if (!isBeginTrans)
                    DbContext.Dac.RollBack();

                throw;
            }
            finally
            {

            }
        }
    }
}
