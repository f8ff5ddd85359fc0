/*
 * Records a production result for a routing step, meaning a result master, its numbered detail
 * lines and the stock movements they cause, and each call runs inside one database transaction.
 * Both methods first number the master through a configured procedure, insert it, and tag every
 * stock movement with one shared action code. CreateProductRouteResultWithCreateStock makes a
 * fresh lot with no source lot behind it. CreateProductRouteResult_JGT2 moves quantities out of
 * the source lots on the given details into existing, copied or new lots. In mixed mode it instead
 * pools the details' lots into box-sized good lots and per-defect bad lots.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Wavegram.RxControls.Data.Entity;
using Wavegram.RxEntityFramework;
using PelneZa.Core.DB;
using PelneZa.Core.Model.BS;
using PelneZa.Core.Model.MM;
using PelneZa.Core.Model.PP;
using PelneZa.Core.Model.QM;
using PelneZa.Core.Model.ST;

namespace PelneZa.Core.DataManager
{
    public partial class PpDataManager
    {

        /// <summary>
        /// 생산실적을 생성한다.
        /// </summary>
        public virtual async Task<ProductRouteResultMaster> CreateProductRouteResultWithCreateStock(ProductRouteResultMaster master,
            string frRouteMasterCode, string frRouteDetailCode, string toRouteMasterCode, string toRouteDetailCode,
            string user, int boxQty = 0, IEnumerable<ProductRouteResultDetailBadLot> badItems = null)
        {
            // When a caller already has a transaction open, this method neither begins, commits
            // nor rolls back. The caller's transaction then owns all of the inserts below.
            bool isBeginTrans = DbContext.Dac.IsBeginTran();
            ProductRouteResultMaster resMaster;
            try
            {
                if (!isBeginTrans) DbContext.Dac.BeginTran();
                string act_code = string.Empty;
                // One upper-case GUID per call is stored on the master and passed to every
                // StockInOutUpdate below, so the movements of one result share an action code.
                act_code = Guid.NewGuid().ToString().ToUpper();
                master.AddActCode = act_code;

                //1) 마스터 생성1
                var proc = this.PpConfig.CodeAttr09;
                // The procedure name comes from configuration and is run as plain text. Its scalar
                // result becomes the master number, and a null result leaves PrmNo null.
                DbContext.Dac.CommandText = $"EXEC {proc}";
                DbContext.Dac.Command.CommandType = System.Data.CommandType.Text;
                master.PrmNo = (string)DbContext.Dac.ExecuteScalar();

                master.ProdID = master.RouteOrderItem.ProdID; //작업장 ID
                // An unset date, DateTime.MinValue, falls back to today, and any other date is
                // kept.
                master.PrmDate = master.PrmDate == DateTime.MinValue ? DateTime.Today : master.PrmDate;
                master.IsUse = true;
                master.IsRemove = false;
                master.Remark = string.Empty;

                // The good-stock warehouse comes from the routing detail's CodeAttr07. The
                // bad-stock warehouse comes from CodeAttr09 and falls back to the good warehouse
                // when that is empty.
                string toWhCode = master.RouteOrderItem.RouteDetailItem.CodeAttr07;
                string toBadWhCode = master.RouteOrderItem.RouteDetailItem.CodeAttr09;
                if (string.IsNullOrEmpty(toBadWhCode)) toBadWhCode = toWhCode;

                //2) 실적등록
                resMaster = await DbContext.Pp.ProductRouteResultMaster.OnlyEntityInsert(master);

                // The lot is built from nothing, with Qty and GoodQty equal to the master
                // quantity, and its Attr01/Attr02 are set to the target route codes. FifoIndex1
                // packs today as an eight-digit yyyyMMdd integer, so later days sort higher.
                var newStock = DbContext.St.DataManager.CreateStockItem(new ItemStockMaster
                {
                    ItemID = master.ItemID,
                    ItemCode = master.Item.ItemCode,
                    ComCode = master.ComCode,
                    DivCode = master.DivCode,
                    BadTypeCode = "",
                    WhCode = toWhCode,
                    WhCodeLocation = "",
                    BsDate = DateTime.Today,
                    BsFullDate = DateTime.Now,
                    FifoIndex1 = Convert.ToInt32(DateTime.Today.ToString("yyyyMMdd")),
                    LotStatus = string.Empty,
                    FsDate = DateTime.Now,
                    IsBadStock = false,
                    IsGoodStock = true,
                    CreateUser = user,
                    UpdateUser = user,
                    IsQcCheck1 = master.Item.ItemQcCheck01,
                    IsQcCheck2 = master.Item.ItemQcCheck02,
                    QcCheckID1 = 0,
                    QcCheckID2 = 0,
                    QcCheckID3 = 0,
                    QcCheckID4 = 0,
                    Qty = master.Qty,
                    Weight = master.PrmDeAttr01,
                    GoodQty = master.Qty,
                    BadQty = 0,
                    Attr01 = toRouteMasterCode,
                    Attr02 = toRouteDetailCode
                });

                //저장후 보정
                newStock.Qty = master.Qty;

                // There is exactly one detail line, so its number is the master number plus "-01".
                var detailItem = DbContext.Pp.ProductRouteResultDetail.NewItem();
                int dtlCount = 1;
                detailItem.PrdNo = $"{master.PrmNo}-{dtlCount.ToString("00")}";
                detailItem.Item = master.Item;
                detailItem.ItemID = master.ItemID;
                detailItem.ItemCode = master.Item.ItemCode;
                detailItem.StockItem = newStock;
                detailItem.LotQty = master.Qty;
                detailItem.Qty = master.Qty;
                detailItem.ToGoodQty = detailItem.Qty;
                detailItem.ToBadQty = 0;
                detailItem.ProdID = master.ProdID; //작업장 ID
                detailItem.ShiftCode = master.ShiftCode;
                detailItem.Remark = string.Empty;
                detailItem.CreateDate = master.CreateDate;
                detailItem.CreateUser = master.CreateUser;
                detailItem.UpdateDate = master.UpdateDate;
                detailItem.UpdateUser = master.UpdateUser;
                detailItem.ComCode = master.ComCode;
                detailItem.DivCode = master.DivCode;
                detailItem.IsUse = true;
                detailItem.IsRemove = false;
                detailItem.PrmID = resMaster.PrmID;
                // There is no source lot or source warehouse, so both "From" fields are empty and
                // only the target lot and warehouse are filled.
                detailItem.FrLotNo = "";
                detailItem.ToLotNo = newStock.LotNo;
                detailItem.StockInOut = "10,20";
                detailItem.FrRouteDetailCode = frRouteDetailCode;
                detailItem.ToRouteDetailCode = toRouteDetailCode;
                detailItem.FrWhCode = "";
                detailItem.ToWhCode = toWhCode;
                var detail = await DbContext.Pp.ProductRouteResultDetail.OnlyEntityInsert(detailItem);

                // A single code "15" movement books the whole new lot into the target warehouse.
                // It is linked to the inserted master and this detail, and it uses the Qty that
                // was just reset to the master quantity.
                await DbContext.St.DataManager.StockInOutUpdate(newStock, "15"
                                    , newStock.Qty, actCode: act_code, master: resMaster
                                    , detail: detailItem, toWhCode: toWhCode
                                    , toRouteMasterCode: toRouteMasterCode
                                    , toRouteDetailCode: toRouteDetailCode
                );
                // The commit happens only after every insert and stock movement has succeeded.
                if (!isBeginTrans) DbContext.Dac.Commit();
            }
            catch (Exception)
            {
                // The transaction is rolled back only if this call opened it, and the exception is
                // always rethrown, so the caller sees the failure either way.
                if (!isBeginTrans) DbContext.Dac.RollBack();
                throw;
            }
            finally
            {
            }
            return resMaster;
        }

        /// <summary>
        /// 생산실적을 생성한다.
        /// </summary>
        public virtual async Task<ProductRouteResultMaster> CreateProductRouteResult_JGT2(ProductRouteResultMaster master, IEnumerable<ProductRouteResultDetail> details, bool isMix, string toRouteMasterCode, string toRouteDetailCode, EntityRepository<BomRouteMaster> bomItems, string frWhCodes, int boxQty = 0, IEnumerable<ProductRouteResultDetailBadLot> badItems = null)
        {
            // Transaction ownership, the action code, the master numbering and the warehouse
            // choice all work the same as in the method above.
            bool isBeginTrans = DbContext.Dac.IsBeginTran();
            ProductRouteResultMaster resMaster;
            try
            {
                if (!isBeginTrans) DbContext.Dac.BeginTran();
                string act_code = string.Empty;
                act_code = Guid.NewGuid().ToString().ToUpper();
                master.AddActCode = act_code;

                //1) 마스터 생성
                var proc = this.PpConfig.CodeAttr09;
                DbContext.Dac.CommandText = $"EXEC {proc}";
                DbContext.Dac.Command.CommandType = System.Data.CommandType.Text;
                master.PrmNo = (string)DbContext.Dac.ExecuteScalar();

                master.ProdID = master.RouteOrderItem.ProdID; //작업장 ID
                master.PrmDate = master.PrmDate == DateTime.MinValue ? DateTime.Today : master.PrmDate;
                master.IsUse = true;
                master.IsRemove = false;
                master.Remark = string.Empty;

                string toWhCode = master.RouteOrderItem.RouteDetailItem.CodeAttr07;
                string toBadWhCode = master.RouteOrderItem.RouteDetailItem.CodeAttr09;
                if (string.IsNullOrEmpty(toBadWhCode)) toBadWhCode = toWhCode;

                //2) 실적등록
                resMaster = await DbContext.Pp.ProductRouteResultMaster.OnlyEntityInsert(master);
                // In non-mixed mode each detail keeps its own source lot. In mixed mode the
                // details' lots are pooled and split into new box lots.
                if (!isMix)
                {
                    int cnt = 0;
                    // Details whose ItemID or Item.ItemID is 0 are skipped and do not use up a
                    // sequence number.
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
                        // The sequence is padded to two digits. For example, cnt 3 with master
                        // number "P1" gives "P1-03", and numbers past 99 simply grow longer.
                        dtl.PrdNo = $"{resMaster.PrmNo}-{cnt.ToString().PadLeft(2, '0')}";
                        dtl.FrLotNo = dtl.StockItem.LotNo;
                        dtl.ToLotNo = dtl.StockItem.LotNo;
                        dtl.StockInOut = "10,20";
                        // The line quantity is the good quantity. LotQty records the whole source
                        // lot quantity before anything is moved.
                        dtl.Qty = dtl.ToGoodQty;
                        dtl.LotQty = dtl.StockItem.Qty;
                        dtl.FrRouteDetailCode = dtl.StockItem.Attr02;
                        dtl.ToRouteDetailCode = toRouteDetailCode;
                        dtl.FrWhCode = dtl.StockItem.WhCode;
                        dtl.ToWhCode = toWhCode;

                        // This is true when part of the source lot is left over after this result.
                        // For example, a lot of 100 with 70 good and 10 bad leaves 20, so the good
                        // quantity goes to a new lot. With 90 good and 10 bad, the lot is used up
                        // and keeps its number.
                        bool isNewLotno = dtl.StockItem.Qty - (dtl.ToGoodQty + dtl.ToBadQty) != 0;
                        var stock = dtl.StockItem;
                        // Each bad-lot entry gets its own copied lot with zero quantity and its
                        // defect type, plus its own detail line. That line takes the next sequence
                        // number after the good line, so a first detail is -01, its two bad lines
                        // are -02 and -03, and the next detail is -04.
                        if (dtl.ToBadQty > 0) //불량이 존재하는경우
                        {
                            foreach (var bad_item in dtl.BadLotItems)
                            {
                                var badStock = DbContext.St.DataManager.CreateStockItem(stock);
                                badStock.Qty = 0;
                                badStock.BadTypeCode = bad_item.BadTypeCode;
                                badStock.IsBadStock = true;

                                // The copy starts from the good line's fields. Quantity, target
                                // lot and bad flags are then overwritten for this defect.
                                var targetDtl = dtl.Copy();
                                targetDtl.ModelRaiseEvent();
                                targetDtl.Qty = bad_item.BadQty;
                                targetDtl.ToLotNo = badStock.LotNo;
                                targetDtl.IsBadLot = true;
                                targetDtl.BadTypeCode = bad_item.BadTypeCode;
                                cnt++;
                                targetDtl.PrdNo = $"{resMaster.PrmNo}-{cnt.ToString().PadLeft(2, '0')}";
                                var resBadDtl = await DbContext.Pp.ProductRouteResultDetail.OnlyEntityInsert(targetDtl);
                                targetDtl.PrdID = resBadDtl.PrdID;

                                // For each bad entry, the source lot is moved out with code "25"
                                // toward the bad lot, and then the bad lot is booked into the bad
                                // warehouse with code "15".
                                await DbContext.St.DataManager.StockInOutUpdate(stock, "25", bad_item.BadQty,
                                    actCode: act_code, master: resMaster, detail: targetDtl
                                    , toRouteMasterCode: toRouteMasterCode, toRouteDetailCode: toRouteDetailCode
                                    , toLotNo: badStock.LotNo);

                                await DbContext.St.DataManager.StockInOutUpdate(badStock, "15", bad_item.BadQty,
                                    actCode: act_code, master: resMaster, detail: targetDtl, toWhCode: toBadWhCode
                                    , toRouteMasterCode: toRouteMasterCode, toRouteDetailCode: toRouteDetailCode);
                            }
                        }

                        // The good line is inserted after its bad lines, and its new PrdID is kept
                        // on the detail for the movements below.
                        var resDtl = await DbContext.Pp.ProductRouteResultDetail.OnlyEntityInsert(dtl);
                        dtl.PrdID = resDtl.PrdID;

                        // When the whole lot is used, both movements act on the same lot with its
                        // own number, so the lot keeps its number and moves to the target
                        // warehouse.
                        if (!isNewLotno)
                        {
                            await DbContext.St.DataManager.StockInOutUpdate(stock, "25", dtl.ToGoodQty,
                                actCode: act_code, master: resMaster, detail: dtl
                                , toRouteMasterCode: toRouteMasterCode, toRouteDetailCode: toRouteDetailCode
                                , toLotNo: stock.LotNo);

                            await DbContext.St.DataManager.StockInOutUpdate(stock, "15", dtl.ToGoodQty,
                                actCode: act_code, master: resMaster, detail: dtl, toWhCode: toWhCode
                                , toRouteMasterCode: toRouteMasterCode, toRouteDetailCode: toRouteDetailCode);
                        }
                        else
                        {
                            // A copy of the source lot with zero quantity receives the good
                            // quantity.
                            var newStock = DbContext.St.DataManager.CreateStockItem(stock);
                            newStock.Qty = 0;
                            dtl.ToLotNo = newStock.LotNo;
                            // The line was inserted with the source lot as its target, so it is
                            // updated here to point to the new lot before the movements refer to
                            // it.
                            await DbContext.Pp.ProductRouteResultDetail.OnlyEntityUpdate(dtl);
                            await DbContext.St.DataManager.StockInOutUpdate(stock, "25", dtl.ToGoodQty,
                                actCode: act_code, master: resMaster, detail: dtl
                                , toRouteMasterCode: toRouteMasterCode, toRouteDetailCode: toRouteDetailCode
                                , toLotNo: newStock.LotNo);

                            // The new lot, not the source, is booked into the target warehouse
                            // with the good quantity.
                            await DbContext.St.DataManager.StockInOutUpdate(newStock, "15", dtl.ToGoodQty,
                                actCode: act_code, master: resMaster, detail: dtl, toWhCode: toWhCode
                                , toRouteMasterCode: toRouteMasterCode, toRouteDetailCode: toRouteDetailCode);
                        }
                    }
                }
                else
                {
                    // Only the master's good quantity is split into boxes. Bad quantities come
                    // later from badItems.
                    decimal targetQty = master.GoodQty;
                    // With one box the whole quantity forms one lot. Otherwise each box takes
                    // boxQty until the rest is smaller. For example, 250 with boxQty 100 and a
                    // count of 3 gives 100, 100 and 50.
                    long boxCount = GetBoxCount(targetQty, boxQty);
                    int dtlCount = 0;
                    List<decimal> stockQtyList = new List<decimal>();
                    if (boxCount == 1)
                    {
                        if (targetQty > 0)
                            stockQtyList.Add(targetQty);
                    }
                    else
                    {
                        // If the count is larger than the quantity needs, the later entries become
                        // 0. Those zeros are skipped when lots are created.
                        for (int i = 0; i < boxCount; i++)
                        {
                            var qty = targetQty > boxQty ? boxQty : targetQty;
                            targetQty -= qty;
                            stockQtyList.Add(qty);
                        }
                    }

                    // Only the shared fields are stamped here. Quantity, target lot and number are
                    // set on the per-box copies below, which are the lines actually inserted.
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

                    // Each positive box quantity becomes its own new lot. A box count of 0 creates
                    // no good lot at all.
                    foreach (var stockQty in stockQtyList.Where(x => x > 0))
                    {
                        // The new lot is cloned from the first detail's stock, and First() throws
                        // if details is empty.
                        var newStock = DbContext.St.DataManager.CreateStockItem(details.First().StockItem);
                        decimal newStockQty = stockQty;
                        // This is called once per box with that box quantity, the BOM entries and
                        // the source warehouses. It runs before any detail line of the box is
                        // inserted.
                        await __BFStockOutUpdateWithRouting (bomItems, frWhCodes, newStockQty, act_code);

                        ProductRouteResultDetail firstDtl = null;
                        // The source lots are read in detail order, and lots already used up by
                        // earlier boxes drop out. For example, with lots of 60 and 80, a box of
                        // 100 takes 60 then 40, and the next box starts with the 40 left in the
                        // second lot.
                        foreach (var dtl in details.Where(x => x.ItemID != 0 && x.StockItem.Qty > 0).ToList())
                        {
                            if (dtl.StockItem.Qty == 0) continue;

                            System.Diagnostics.Debug.WriteLine("PpDataMgr 혼합생산 로그 ***********************");
                            System.Diagnostics.Debug.WriteLine($"전 LotNo :{dtl.StockItem.LotNo}, LotQty : {dtl.StockItem.Qty}");

                            // Each draw is the smaller of what the box still needs and what this
                            // lot still holds.
                            decimal qty = newStockQty > dtl.StockItem.Qty ? dtl.StockItem.Qty : newStockQty;
                            newStockQty -= qty;

                            System.Diagnostics.Debug.WriteLine($"가감요청  :{qty}, LotQty : {dtl.StockItem.Qty}");
                            System.Diagnostics.Debug.WriteLine($"박스수량  :{newStockQty}", dtl.StockItem.Qty);

                            // Each draw becomes a copied detail line targeting the box lot. The
                            // numbering continues across all boxes and then the bad lots.
                            var targetDtl = dtl.Copy();
                            targetDtl.Qty = qty;
                            targetDtl.ToLotNo = newStock.LotNo;
                            dtlCount++;
                            targetDtl.PrmID = resMaster.PrmID;
                            targetDtl.PrdNo = $"{resMaster.PrmNo}-{dtlCount.ToString().PadLeft(2, '0')}";

                            System.Diagnostics.Debug.WriteLine($"PpDataMgr 혼합생산 로그 ***********************");
                            System.Diagnostics.Debug.WriteLine($"  ");

                            var resDtl = await DbContext.Pp.ProductRouteResultDetail.OnlyEntityInsert(targetDtl);
                            targetDtl.PrdID = resDtl.PrdID;
                            // The first source detail of each box carries the PrdID of the first
                            // line inserted. It is then passed as the detail for the box's code
                            // "15" movement.
                            if (firstDtl is null)
                            {
                                firstDtl = dtl;
                                firstDtl.PrdID = resDtl.PrdID;
                            }

                            // The code "25" movement acts on this source lot for the drawn
                            // quantity, toward the box lot.
                            await DbContext.St.DataManager.StockInOutUpdate(targetDtl.StockItem, "25", qty,
                                actCode: act_code, master: resMaster, detail: targetDtl
                                , toRouteMasterCode: toRouteMasterCode, toRouteDetailCode: toRouteDetailCode
                                , toLotNo: newStock.LotNo);

                            // The lot quantity is lowered only in memory so that later draws and
                            // later boxes see what is left. The stock booking itself is done by
                            // StockInOutUpdate.
                            dtl.StockItem.Qty -= qty;

                            // Once the box is full, no further lots are touched for it.
                            if (newStockQty == 0) //현재 입력한 수량이 모두 반영되었으면 종료
                                break;
                        }

                        // If all the lots together could not fill the box, an exception aborts the
                        // call. The catch below then rolls back the transaction if this call owns
                        // it.
                        if (newStockQty > 0)
                        {
                            throw new Exception("[PPx1000]재고가 부족하여 양품로트를 생성하지 못하였습니다. 작업이 취소되었습니다");
                        }

                        // The box lot is booked into the good warehouse for its full quantity, and
                        // only after all its source draws have succeeded.
                        await DbContext.St.DataManager.StockInOutUpdate(newStock, "15", stockQty,
                            actCode: act_code, master: resMaster, detail: firstDtl, toWhCode: toWhCode
                            , toRouteMasterCode: toRouteMasterCode, toRouteDetailCode: toRouteDetailCode);
                        // This is reset so that the next box links its booking to its own first
                        // line.
                        firstDtl = null;
                    }

                    //불량수량 생성하기
                    if (badItems != null && badItems.Count() > 0)
                    {
                        // Each defect type becomes one bad lot filled from the same pool. Because
                        // the good boxes drew first, bad lots only get what the good boxes left.
                        foreach (var badItem in badItems)
                        {
                            // The bad lot is also cloned from the first detail's stock, then
                            // marked as bad with this defect type.
                            var newStock = DbContext.St.DataManager.CreateStockItem(details.First().StockItem);
                            newStock.IsBadStock = true;
                            newStock.BadTypeCode = badItem.BadTypeCode;

                            decimal newStockQty = badItem.BadQty;
                            // As with good boxes, this runs once per bad lot with its quantity
                            // before its lines are written.
                            await __BFStockOutUpdateWithRouting (bomItems, frWhCodes, newStockQty, act_code);

                            ProductRouteResultDetail firstDtl = null;
                            foreach (var dtl in details.Where(x => x.ItemID != 0 && x.StockItem.Qty > 0).ToList())
                            {
                                if (dtl.StockItem.Qty == 0) continue;

                                var targetDtl = dtl.Copy();
                                targetDtl.ModelRaiseEvent();
                                // The draw rule is the same as for good boxes. For example, a
                                // defect quantity of 30 against 20 left in the first lot and 50 in
                                // the next takes 20 and then 10.
                                decimal qty = newStockQty > dtl.StockItem.Qty ? dtl.StockItem.Qty : newStockQty;
                                targetDtl.ToLotNo = newStock.LotNo;
                                newStockQty -= qty;
                                dtlCount++;
                                targetDtl.PrmID = resMaster.PrmID;
                                // Bad lines continue the same sequence after the last good-box
                                // line, so one master's line numbers never repeat.
                                targetDtl.PrdNo = $"{resMaster.PrmNo}-{dtlCount.ToString().PadLeft(2, '0')}";
                                targetDtl.Qty = qty;
                                targetDtl.IsBadLot = true;
                                targetDtl.BadTypeCode = newStock.BadTypeCode;
                                await DbContext.Pp.ProductRouteResultDetail.OnlyEntityInsert(targetDtl);
                                // The first line inserted carries the bad lot's stock-in below.
                                if (firstDtl is null)
                                    firstDtl = targetDtl;

                                await DbContext.St.DataManager.StockInOutUpdate(targetDtl.StockItem, "25",
                                    qty, actCode: act_code, master: resMaster, detail: targetDtl
                                    , toRouteMasterCode: toRouteMasterCode, toRouteDetailCode: toRouteDetailCode
                                    , toLotNo: newStock.LotNo);
                                // As for the good boxes, later defect types draw only what is left.
                                dtl.StockItem.Qty -= qty;
                                if (newStockQty == 0)
                                    break;
                            }

                            // A shortfall aborts the whole result in the same way as a short good
                            // box, including the good boxes already written in this call.
                            if (newStockQty > 0)
                            {
                                throw new Exception("[PPx1000]재고가 부족하여 양품로트를 생성하지 못하였습니다. 작업이 취소되었습니다");
                            }

                            // The bad lot is booked into the bad warehouse for the full defect
                            // quantity, which falls back to the good warehouse when no bad
                            // warehouse is configured.
                            await DbContext.St.DataManager.StockInOutUpdate(newStock, "15", badItem.BadQty,
                                actCode: act_code, master: resMaster, detail: firstDtl, toWhCode: toBadWhCode
                                , toRouteMasterCode: toRouteMasterCode, toRouteDetailCode: toRouteDetailCode);
                            firstDtl = null;
                        }
                    }
                }
                // The commit happens only when this call opened the transaction. Otherwise the
                // caller decides whether everything written here is kept.
                if (!isBeginTrans) DbContext.Dac.Commit();
            }
            catch (Exception)
            {
                // The rollback follows the same ownership rule, so a nested call leaves the
                // rollback to its caller and just rethrows.
                if (!isBeginTrans) DbContext.Dac.RollBack();
                throw;
            }
            finally
            {
            }
            return resMaster;
        }

    }
}
