/*
 * Records a production route result as one master row plus detail rows, and moves stock between
 * lots inside a single database transaction. A caller that already holds an open transaction keeps
 * control of commit and rollback. In the non-mixed path, each input line becomes a detail, with
 * any defective quantity split into new defective lots. In the mixed path, the master's good
 * quantity is cut into box quantities, and each box is filled by drawing from the input lots in
 * order. The in-memory lot quantities are lowered as boxes and defect lots draw from them.
 */
using PelneZa.Core.DB;
using PelneZa.Core.Model.BS;
using PelneZa.Core.Model.PP;
using PelneZa.Core.Model.SD;
using PelneZa.Core.Model.ST;

using NCalc;

using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;

using Wavegram.RxControls.Data;
using Wavegram.RxControls.Data.Entity;
using Wavegram.RxEntityFramework;
using Wavegram.RxEntityFramework.DbDac;

namespace PelneZa.Core.DataManager
{
    /// <summary>
    /// 생산 Class Manger
    /// </summary>
    public partial class PpDataManager
    {
        /// <summary>
        /// 공정 생산 실적 생성 처리
        /// </summary>
        /// <param name="master">생산정보</param>
        /// <param name="details">생산투입정보</param>
        /// <param name="isMix">혼합여부</param>
        /// <param name="toRouteMasterCode">현재라우트</param>
        /// <param name="toRouteDetailCode">현재라우트세부</param>
        /// <param name="boxQty">박스단위</param>
        /// <param name="badItems">불량 투입</param>
        /// <returns></returns>
        public async Task<ProductRouteResultMaster> CreateProductRouteResult_JGT(ProductRouteResultMaster master, IEnumerable<ProductRouteResultDetail> details, bool isMix, string toRouteMasterCode, string toRouteDetailCode, int boxQty = 0, IEnumerable<ProductRouteResultDetailBadLot> badItems = null)
        {
            // Records whether a transaction was already open, so that this method commits or rolls
            // back only one it started itself.
            bool isBeginTrans = DbContext.Dac.IsBeginTran();
            ProductRouteResultMaster resMaster;
            try
            {
                // Every insert and stock movement below shares this transaction, so any thrown
                // exception undoes the master, all details and all movements together.
                if (!isBeginTrans) DbContext.Dac.BeginTran();

                string act_code = string.Empty;
                // The same uppercase GUID is stamped on the master and passed to every
                // StockInOutUpdate call, grouping all movements of this result.
                act_code = Guid.NewGuid().ToString().ToUpper();
                master.AddActCode = act_code;

                // 채번
                string proc = PpConfig.CodeAttr09;
                // The result number comes from the stored procedure whose name is configured in
                // PpConfig.CodeAttr09, executed as plain text; its scalar result is cast to
                // string.
                DbContext.Dac.CommandText = string.Format(@"EXEC {0}", proc);
                DbContext.Dac.Command.CommandType = CommandType.Text;
                master.PrmNo = (string)DbContext.Dac.ExecuteScalar();
                
                // 생산정보 추가 정보 셋팅
                master.ProdID = master.RouteOrderItem.ProdID;   //ProdID
                // An unset date (DateTime.MinValue) falls back to today; any explicitly given date
                // is kept.
                master.PrmDate = master.PrmDate == DateTime.MinValue ? DateTime.Today : master.PrmDate;
                master.IsUse = true;
                master.IsRemove = false;
                master.Remark = string.Empty;

                string toWhCode = master.RouteOrderItem.RouteDetailItem.CodeAttr07;                         // 재고창고
                string toBadWhCode = master.RouteOrderItem.RouteDetailItem.CodeAttr09;
                // When the route detail has no separate defect warehouse, defective lots go to the
                // same warehouse as good stock.
                if (string.IsNullOrEmpty(toBadWhCode)) toBadWhCode = toWhCode;
                // The master is inserted first, because the detail rows below take PrmID, ProdID,
                // ShiftCode and audit users from the inserted row.
                resMaster = await DbContext.Pp.ProductRouteResultMaster.OnlyEntityInsert(master);
                // Non-mixed mode treats each input line on its own: its good quantity and each
                // defect quantity move out of that line's own stock lot.
                if (!isMix)
                {
                    // 양품
                    int cnt = 0;
                    // Lines with ItemID 0 are dropped here, and the check below also skips lines
                    // whose loaded Item has ID 0; neither kind uses up a sequence number.
                    foreach (var dtl in details.Where(x => x.ItemID != 0).ToList())
                    {
                        if (dtl.Item.ItemID == 0) continue;
                        cnt++;
                        dtl.ProdID = resMaster.ProdID;
                        dtl.ShiftCode = resMaster.ShiftCode;
                        dtl.Remark = dtl.Remark ?? string.Empty;
                        dtl.CreateDate = DateTime.Now;
                        dtl.CreateUser = resMaster.CreateUser;
                        dtl.UpdateDate = DateTime.Now;
                        dtl.UpdateUser = resMaster.UpdateUser;
                        dtl.ComCode = resMaster.ComCode;
                        dtl.DivCode = resMaster.DivCode;
                        dtl.IsUse = true;
                        dtl.IsRemove = false;
                        dtl.PrmID = resMaster.PrmID;
                        // Line numbers are the result number plus a two-digit counter, e.g. PRM
                        // "X" gives "X-01", "X-02"; past 99 the counter simply grows to three
                        // digits.
                        dtl.PrdNo = string.Format("{0}-{1}", resMaster.PrmNo, cnt.ToString().PadLeft(2, '0'));
                        dtl.FrLotNo = dtl.StockItem.LotNo;
                        dtl.ToLotNo = dtl.StockItem.LotNo;
                        dtl.StockInOut = "10,20";
                        dtl.Qty = dtl.ToGoodQty;
                        dtl.LotQty = dtl.StockItem.Qty;
                        dtl.FrRouteDetailCode = dtl.StockItem.Attr02;
                        dtl.ToRouteDetailCode = toRouteDetailCode;
                        dtl.FrWhCode = dtl.StockItem.WhCode;
                        dtl.ToWhCode = toWhCode;
                        // 혼합이 아닌경우에만(단일)
                        bool isNewLotno = dtl.StockItem.Qty - (dtl.ToGoodQty + dtl.ToBadQty) != 0;
                        // Whether the source lot is fully used is decided before any movement:
                        // stock 100 with good 80 and bad 20 leaves 0, so the good quantity stays
                        // in the same lot; good 70 and bad 20 leaves 10, so a new lot is created
                        // for the good quantity.
                        var stock = dtl.StockItem;
                        // 불안정LOT 생성 처리
                        if (dtl.ToBadQty > 0)
                        {
                            // Each defect entry of the line gets its own new zero-quantity
                            // defective lot and its own copied detail row carrying that defect
                            // quantity and type.
                            foreach (var bad_item in dtl.BadLotItems)
                            {
                                ItemStockMaster badStock = DbContext.St.DataManager.CreateStockItem(stock);
                                badStock.Qty = 0;
                                badStock.BadTypeCode = bad_item.BadTypeCode;
                                badStock.IsBadStock = true;
                                ProductRouteResultDetail targetDtl = dtl.Copy<ProductRouteResultDetail>();
                                targetDtl.ModelRaiseEvent();
                                targetDtl.Qty = bad_item.BadQty;
                                targetDtl.ToLotNo = badStock.LotNo;
                                targetDtl.IsBadLot = true;
                                targetDtl.BadTypeCode = bad_item.BadTypeCode;
                                // Defect rows take the next counter values after the good line:
                                // with one defect entry, the first input line is "-01" and its
                                // defect row "-02", so the next input line becomes "-03".
                                cnt++;
                                targetDtl.PrdNo = string.Format("{0}-{1}", resMaster.PrmNo, cnt.ToString().PadLeft(2, '0'));
                                // The copy is inserted before the movements so its generated PrdID
                                // can be passed along with them.
                                var resBadDtl = await DbContext.Pp.ProductRouteResultDetail.OnlyEntityInsert(targetDtl);
                                targetDtl.PrdID = resBadDtl.PrdID;
                                // 투입
                                // 전 로트 감량 처리
                                await DbContext.St.DataManager.StockInOutUpdate(stock, "25", bad_item.BadQty, act_code, resMaster, targetDtl, 
                                    null, 
                                    toRouteMasterCode, toRouteDetailCode, badStock.LotNo);

                                // 생산실적 생성 및 가증감
                                await DbContext.St.DataManager.StockInOutUpdate(badStock, "15", bad_item.BadQty, act_code, resMaster, targetDtl, 
                                    toBadWhCode, 
                                    toRouteMasterCode, toRouteDetailCode);
                            }
                        }
                        // The good line is inserted after its defect rows but keeps the number
                        // assigned before them.
                        var resDtl = await DbContext.Pp.ProductRouteResultDetail.OnlyEntityInsert(dtl);
                        dtl.PrdID = resDtl.PrdID;

                        // When the lot is fully used, the good quantity is drawn from and posted
                        // back into the same lot under the target warehouse, so the lot number
                        // carries through.
                        if (!isNewLotno)
                        {
                            // 전 로트 감량 처리
                            await DbContext.St.DataManager.StockInOutUpdate(stock, "25", dtl.ToGoodQty, act_code, resMaster, dtl,
                                null,
                                toRouteMasterCode, toRouteDetailCode, stock.LotNo);
                            // 생산실적 생성 및 가증감
                            await DbContext.St.DataManager.StockInOutUpdate(stock, "15", dtl.ToGoodQty, act_code, resMaster, dtl, 
                                toWhCode, 
                                toRouteMasterCode, toRouteDetailCode);
                        }
                        else
                        {
                            // 수량 0 로트 생성
                            ItemStockMaster newStock = DbContext.St.DataManager.CreateStockItem(stock);
                            // The new lot starts at zero, so the "15" movement below is what gives
                            // it the good quantity.
                            newStock.Qty = 0;
                            dtl.ToLotNo = newStock.LotNo;
                            // The detail was already inserted with the old lot number, so it is
                            // updated to point at the new lot.
                            await DbContext.Pp.ProductRouteResultDetail.OnlyEntityUpdate(dtl);
                            // 투입
                            // 전 로트 감량 처리
                            await DbContext.St.DataManager.StockInOutUpdate(stock, "25", dtl.ToGoodQty, act_code, resMaster, dtl, 
                                null,
                                toRouteMasterCode, toRouteDetailCode, newStock.LotNo);

                            // 생산실적 생성 및 가증감
                            await DbContext.St.DataManager.StockInOutUpdate(newStock, "15", dtl.ToGoodQty, act_code, resMaster, dtl, 
                                toWhCode, 
                                toRouteMasterCode, toRouteDetailCode);
                        }

                    }
                }
                else
                {
                    // 혼합
                    decimal targetQty = master.GoodQty;
                    // Mixed mode pools all input lots; first the master's good quantity is split
                    // into per-box quantities.
                    long boxCount = GetBoxCount(targetQty, boxQty);
                    int dtlCount = 0;
                    List<decimal> stockQtyList = new List<decimal>();
                    // One box takes the whole good quantity, and nothing is added when it is zero
                    // or less.
                    if (boxCount == 1)
                    {
                        if (targetQty > 0) stockQtyList.Add(targetQty);
                    }
                    else
                    {
                        int cnt = 0;
                        while (cnt < boxCount)
                        {
                            // Each box takes boxQty until the remainder is smaller: GoodQty 250
                            // with boxQty 100 over 3 boxes gives 100, 100, 50. Any extra boxes get
                            // 0 and are filtered out below; a box count of 0 yields no boxes.
                            decimal qty = targetQty > boxQty ? boxQty : targetQty;
                            targetQty -= qty;
                            stockQtyList.Add(qty);
                            cnt++;
                        }
                    }

                    // Shared fields are set on the original lines here; quantity, target lot and
                    // line number are set on per-box copies below.
                    foreach (var dtl in details.Where(x => x.ItemID != 0).ToList())
                    {
                        if (dtl.Item.ItemID == 0) continue;
                        dtl.ProdID = resMaster.ProdID;
                        dtl.ShiftCode = resMaster.ShiftCode;
                        dtl.Remark = dtl.Remark ?? string.Empty;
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

                    // Each positive box quantity becomes one new lot created from the master's
                    // stock item, or from the first line's stock item when the master has none.
                    foreach (var stockQty in stockQtyList.Where(x => x > 0))
                    {
                        var targetStock = master.StockItem == null ? details.First().StockItem : master.StockItem;
                        if (master.StockItem != null)
                        {
                            master.StockItem.IsGoodStock = true;
                            master.StockItem.IsBadStock = false;
                        }
                        ItemStockMaster newStock = DbContext.St.DataManager.CreateStockItem(targetStock);
                        decimal newStockQty = stockQty;
                        ProductRouteResultDetail firstDtl = null;
                        // 잔량만큼 처리
                        foreach (var dtl in details.Where(x => x.ItemID != 0 && x.StockItem.Qty > 0).ToList())
                        {
                            // Lots are drawn in input order: boxes 100 and 50 against lots A=80
                            // and B=90 give A 80 and B 20 for the first box, then B 50 for the
                            // second, leaving B at 20.
                            if (dtl.StockItem.Qty == 0) continue;
                            Debug.WriteLine(@"PpDataMgr 혼합생산 로그 ***********************");
                            Debug.WriteLine(string.Format("전 LotNo :{0}, LotQty : {1}", dtl.StockItem.LotNo, dtl.StockItem.Qty));
                            // The draw is the smaller of what the box still needs and what the lot
                            // still holds.
                            decimal qty = newStockQty > dtl.StockItem.Qty ? dtl.StockItem.Qty : newStockQty;
                            newStockQty -= qty;
                            Debug.WriteLine(string.Format("가감요청  :{0}, LotQty : {1}", qty, dtl.StockItem.Qty));
                            Debug.WriteLine(string.Format("박스수량  :{0}", newStockQty, dtl.StockItem.Qty ));
                            ProductRouteResultDetail targetDtl = dtl.Copy<ProductRouteResultDetail>();
                            targetDtl.Qty = qty;
                            targetDtl.ToLotNo = newStock.LotNo;
                            dtlCount++;
                            targetDtl.PrmID = resMaster.PrmID;
                            targetDtl.PrdNo = string.Format("{0}-{1}", resMaster.PrmNo, dtlCount.ToString().PadLeft(2, '0'));
                            Debug.WriteLine(@"PpDataMgr 혼합생산 로그 ***********************");
                            Debug.WriteLine("  ");
                            var resDtl = await DbContext.Pp.ProductRouteResultDetail.OnlyEntityInsert(targetDtl);
                            targetDtl.PrdID = resDtl.PrdID;
                            // The first original line filled into this box is kept, with its
                            // inserted row's PrdID, so that the box's "15" movement can be tied to
                            // it.
                            if (firstDtl == null)
                            {
                                firstDtl = dtl;
                                firstDtl.PrdID = resDtl.PrdID;
                            }
                            // 투입
                            await DbContext.St.DataManager.StockInOutUpdate(targetDtl.StockItem, "25", qty, act_code, resMaster, targetDtl, 
                                null,
                                toRouteMasterCode, toRouteDetailCode, newStock.LotNo);
                            // Lowering the in-memory lot quantity makes later boxes and later
                            // defect lots see only the remainder; lots at zero are filtered out of
                            // the next pass.
                            dtl.StockItem.Qty -= qty;
                            if (newStockQty == 0)
                            {
                                break;
                            }
                        }
                        // If all lots together cannot fill the box, the whole result is aborted
                        // and the transaction is rolled back.
                        if (newStockQty > 0) throw new Exception("[PPx1000]재고가 부족하여 양품로트를 생성하지 못하였습니다. 작업이 취소되었습니다");
                        // 생산
                        await DbContext.St.DataManager.StockInOutUpdate(newStock, "15", stockQty, act_code, resMaster, firstDtl, toWhCode, toRouteMasterCode, toRouteDetailCode);
                        // After all draws for the box are recorded, the full box quantity is
                        // posted into the new lot in the good-stock warehouse.
                        firstDtl = null;
                    }
                    // 불량
                    if (badItems != null && badItems.Count() > 0)
                    {
                        // Each defect entry is handled like a box: it gets one new defective lot
                        // with that entry's defect type, and the input lots are drawn to fill it.
                        foreach (var badItem in badItems)
                        {
                            // The master's stock item is flagged as bad before it is used as the
                            // template for the defective lot; the good-box loop above flags it as
                            // good.
                            var targetStock = master.StockItem == null ? details.First().StockItem : master.StockItem;
                            if (master.StockItem != null)
                            {
                                master.StockItem.IsGoodStock = false;
                                master.StockItem.IsBadStock = true;
                            }
                            ItemStockMaster newStock = DbContext.St.DataManager.CreateStockItem(targetStock);
                            newStock.IsBadStock = true;
                            newStock.BadTypeCode = badItem.BadTypeCode;
                            decimal newStockQty = badItem.BadQty;
                            ProductRouteResultDetail firstDtl = null;
                            // 잔량만큼 처리

                            foreach (var dtl in details.Where(x => x.ItemID != 0 && x.StockItem.Qty > 0).ToList())
                            {
                                // Line numbers continue from the last good-box row, so defect rows
                                // follow them in sequence.
                                if (dtl.StockItem.Qty == 0) continue;
                                // 불량 로그 기록건은 새롭게 생성
                                ProductRouteResultDetail targetDtl = dtl.Copy<ProductRouteResultDetail>();
                                targetDtl.ModelRaiseEvent();
                                // The draw is the smaller of the defect quantity still needed and
                                // what the lot still holds, after the good boxes have taken their
                                // share.
                                decimal qty = newStockQty > dtl.StockItem.Qty ? dtl.StockItem.Qty : newStockQty;
                                targetDtl.ToLotNo = newStock.LotNo;
                                newStockQty -= qty;
                                dtlCount++;
                                targetDtl.PrmID = resMaster.PrmID;
                                targetDtl.PrdNo = string.Format("{0}-{1}", resMaster.PrmNo, dtlCount.ToString().PadLeft(2, '0'));
                                targetDtl.Qty = qty;
                                targetDtl.IsBadLot = true;
                                targetDtl.BadTypeCode = newStock.BadTypeCode;
                                var resDtl = await DbContext.Pp.ProductRouteResultDetail.OnlyEntityInsert(targetDtl);
                                // The first line inserted carries the defective lot's "15" movement.
                                if (firstDtl == null) firstDtl = targetDtl;
                                // 투입
                                await DbContext.St.DataManager.StockInOutUpdate(targetDtl.StockItem, "25", qty, act_code, resMaster, targetDtl, 
                                    null,
                                    toRouteMasterCode, toRouteDetailCode,newStock.LotNo);
                                // As for the good boxes, later defect types draw only what is left.
                                dtl.StockItem.Qty -= qty;
                                // Stops once this defect quantity is fully drawn, leaving any
                                // later lots untouched for the next defect entry.
                                if (newStockQty == 0) break;
                            }
                            // 잔량이 발생 할 경우 처리
                            if (newStockQty > 0) throw new Exception("[PPx1000]재고가 부족하여 양품로트를 생성하지 못하였습니다. 작업이 취소되었습니다");
                            // The full defect quantity is posted into the defective lot in the
                            // defect warehouse, tied to the first row inserted for it.
                            await DbContext.St.DataManager.StockInOutUpdate(newStock, "15", badItem.BadQty, act_code, resMaster, firstDtl, toBadWhCode, toRouteMasterCode, toRouteDetailCode);
                            firstDtl = null;
                        }
                    }
                }
                // Commits only when this call opened the transaction; otherwise the caller's
                // transaction stays open.
                if (!isBeginTrans) DbContext.Dac.Commit();
            }
            catch (Exception)
            {
                // Rolls back only its own transaction, then rethrows so the caller sees the
                // original exception.
                if (!isBeginTrans) DbContext.Dac.RollBack();
                throw;
            }
            finally
            {
            }
            // Returns the inserted master row, which carries the generated result number and
            // PrmID.
            return resMaster;
        }
    }
}
