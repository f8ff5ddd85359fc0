/*
 * Records item receipts and keeps the stock lots, lot tags, production route orders and shipment
 * orders tied to them in step, and runs stored-procedure queries for prices, gold stock, labels
 * and work-order reports. Table work goes through the DbContext property: rows are picked with
 * chained SetFilter calls and written one at a time with OnlyEntityInsert, OnlyEntityUpdate or
 * OnlyEntityDelete. Receipt detail rows reach their stock lots through ItemStockMasterTags rows,
 * so creating, editing and deleting a receipt each touch the detail, the tag and the lot in turn.
 * Removal is mostly soft: rows get IsRemove true and IsUse false rather than being deleted. The
 * raw SQL methods share the single DbContext.Dac object, so each one clears its parameters before
 * setting its command text. GetPrettyDate stands apart and only formats elapsed time.
 */
namespace PelneZa.Core.DataManager {

    using PelneZa.Core.DB;
    using PelneZa.Core.Model.BS;
    using PelneZa.Core.Model.MM;
    using PelneZa.Core.Model.PP;
    using PelneZa.Core.Model.SD;
    using PelneZa.Core.Model.ST;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Threading.Tasks;
    using Wavegram.RxControls.Data.Entity;
    using Wavegram.RxEntityFramework;
    using Wavegram.RxEntityFramework.DbDac;

    public class BgDataManager {
        /// <summary>
        /// Must be assigned before any data method runs, because the constructor leaves it unset
        /// and every method except GetPrettyDate dereferences it.
        /// </summary>
        public DbContext DbContext { get; set; }


        public BgDataManager() {
        }

        /// <summary>
        /// Stock lots and a route work order are created from the receipt first, because the detail
        /// rows written at the end need each lot's SmID and LotNo. The returned lot list is matched
        /// to DetailItems by position, so it must hold one lot per detail in the same order.
        /// Returns the master given back by OnlyEntityInsert, whose IrmID is then stamped on every
        /// detail.
        /// </summary>
        public async Task<ItemReceiptMaster> CreateItemReceipt(ItemReceiptMaster master, string userName) {
            try {
                var masterItem = master;
                var stockItems = await DbContext.Mm.DataManager.CreateItemStockMasterFromItemReceipt(masterItem, masterItem.DetailItems);
                await DbContext.Mm.DataManager.CreateRouteWorkorderWithReceiptItem(stockItems, masterItem, userName);

                var cnt = 0;

                // Attr01 and Attr02 on a lot are the route master and route step codes that
                // CreateProductReceiptResult later filters lots on, here copied from the item's
                // ItemAttr02 and ItemAttr03.
                foreach(ItemStockMaster stock in stockItems) {
                    // 수입공정에 대해 첫번째 공정정보를 입력
                    stock.Attr01 = stock.Item.ItemAttr02;
                    stock.Attr02 = stock.Item.ItemAttr03;

                    if(string.IsNullOrEmpty(stock.Attr02) == false) {
                        // Takes the first M0081 row whose CodeValue equals the step code; when
                        // none matches, RouteDetailItem becomes null.
                        stock.RouteDetailItem = (await DbContext.Bs.GroupCodeItem.SetFilter(x => x.GroupCode, FilterTypes.Equle, "M0081")
                            .SetFilter(x => x.CodeValue, FilterTypes.Equle, stock.Attr02).GetOnlyItemsAsync()).FirstOrDefault();
                    }

                    // Each lot is written inside the loop, so lots already updated keep their
                    // route fields even if a later step throws.
                    await DbContext.St.ItemStockMaster.OnlyEntityUpdate(stock);
                    cnt++;
                }

                // Reads the receipt item's active, non-removed route steps whose CodeAttr12 is
                // "true", ordered by CodeAttr02. CreateProductReceiptResult runs the same query to
                // find the steps that follow the current one.
                var routeInfoItems = await DbContext.Bs.GroupCodeItem
                    .SetFilter(x => x.ComCode, FilterTypes.Equle, masterItem.ComCode)
                    .SetFilter(x => x.DivCode, FilterTypes.Equle, masterItem.DivCode)
                    .SetFilter(x => x.GroupCode, FilterTypes.Equle, "M0081")
                    .SetFilter(x => x.CodeAttr01, FilterTypes.Equle, masterItem.Item.ItemAttr02)
                    .SetFilter(x => x.CodeAttr12, FilterTypes.Equle, "true")
                    .SetFilter(x => x.IsUse, FilterTypes.Equle, true)
                    .SetFilter(x => x.IsRemove, FilterTypes.Equle, false)
                    .SetOrderby(x => x.CodeAttr02)
                    .GetDbSource();

                // The first three step names fill IrmAttr02, IrmAttr03 and IrmAttr04, and missing
                // positions become empty strings; with two steps found, IrmAttr02 and IrmAttr03
                // get their names and IrmAttr04 is "".
                masterItem.IrmAttr02 = routeInfoItems.Count > 0 ? routeInfoItems[0].CodeName : "";
                masterItem.IrmAttr03 = routeInfoItems.Count > 1 ? routeInfoItems[1].CodeName : "";
                masterItem.IrmAttr04 = routeInfoItems.Count > 2 ? routeInfoItems[2].CodeName : "";

                var stockDetailItems = new List<ItemStockMasterTags>();

                // 수량이 PIECE가 아닌 경우(중량 등)는 IsUpdate 플래그를 꺼놓음.
                if(masterItem.IrmAttr01) {
                    masterItem.__IsUpdate = false;
                }
                // 수기 입력시에는 __IsUpdate를 거짓으로 저장
                if(master.__IsNew) {
                    masterItem.__IsUpdate = false;
                }
                // Inserted only after both flag checks above, so the stored row carries the final
                // __IsUpdate; the returned object supplies the new IrmID.
                var res = await DbContext.Sd.ItemReceiptMaster.OnlyEntityInsert(masterItem);

                // PRESERVE INTO TAG
                long irmID = res.IrmID;
                var idx = 0;
                // For each detail, a "TEETH" tag holding its TargetItemValue is inserted on the
                // lot at the same position. The new TagID, the lot's LotNo and the master's IrmID
                // are copied onto the detail before it is inserted; that TagID is how
                // EditItemReceipt, UpdateItemReceipt, DeleteItemReceipt and RemoveItemReceipt
                // later reach the tag and lot from a detail.
                foreach(ItemReceiptDetail detailItem in masterItem.DetailItems) {
                    var sdItem = DbContext.St.ItemStockMasterTags.NewItem();
                    sdItem.SmID = stockItems[idx].SmID;
                    sdItem.Tag = "TEETH";
                    sdItem.TagValue = detailItem.TargetItemValue;
                    var dtlRes = await DbContext.St.ItemStockMasterTags.OnlyEntityInsert(sdItem);

                    detailItem.IrmID = irmID;
                    detailItem.TagID = dtlRes.TagID;
                    detailItem.LotNo = stockItems[idx].LotNo;

                    // 수량이 PIECE가 아닌 경우(중량 등)는 IsUpdate 플래그를 꺼놓음.
                    if(masterItem.IrmAttr01) {
                        detailItem.__IsNew = true;
                        detailItem.__IsUpdate = false;
                    }

                    await DbContext.Sd.ItemReceiptDetail.OnlyEntityInsert(detailItem);
                    idx++;
                }

                return res;
            } catch(Exception ex) {
                throw ex;
            }
        }

        /// <summary>
        /// 수입입고 업로드
        /// </summary>
        /// <param name="master"></param>
        /// <param name="userName"></param>
        /// <returns></returns>
        public async Task<ItemReceiptMaster> CreateItemReceipt2(ItemReceiptMaster master, string userName) {
            // Inserts the master and then each detail with the new IrmID. No stock lots, tags or
            // route orders are created, and TagID is not set here.
            try {
                var res = await DbContext.Sd.ItemReceiptMaster.OnlyEntityInsert(master);
                long irmID = res.IrmID;
                var idx = 0;
                foreach(ItemReceiptDetail detailItem in master.DetailItems) {
                    detailItem.IrmID = irmID;
                    await DbContext.Sd.ItemReceiptDetail.OnlyEntityInsert(detailItem);
                    idx++;
                }

                return res;
            } catch(Exception ex) {
                throw ex;
            }
        }

        /// <summary>
        /// 수입입고 수정저장(희석량변경시만)
        /// </summary>
        /// <param name="master"></param>
        /// <param name="userName"></param>
        /// <returns></returns>
        public async Task<ItemReceiptMaster> EditItemReceipt2(ItemReceiptMaster master, string userName) {
            // Both flags are forced to the update state on the master and on every detail,
            // whatever they held on arrival. Each detail is re-stamped with the IrmID returned
            // from the master update; no rows are added or removed.
            try {
                var masterItem = master;
                master.__IsNew = false;
                master.__IsUpdate = true;
                var res = await DbContext.Sd.ItemReceiptMaster.OnlyEntityUpdate(master);
                long irmID = res.IrmID;

                foreach(ItemReceiptDetail item in masterItem.DetailItems) {
                    item.__IsNew = false;
                    item.__IsUpdate = true;
                    item.IrmID = irmID;
                    await DbContext.Sd.ItemReceiptDetail.OnlyEntityUpdate(item);
                }

                return res;
            } catch(Exception ex) {
                throw ex;
            }
        }

        /// <summary>
        /// Edit Item Receipt(Master)
        /// </summary>
        /// <param name="master"></param>
        /// <returns></returns>
        public async Task<bool> EditItemReceipt(ItemReceiptMaster master) {
            // Only the first stored detail row for IrmID is edited, so the method suits receipts
            // with a single detail, and it requires that at least one such row exist.
            try {
                var masterItem = master;
                // Copies the selected item's keys onto the master so that the detail below and the
                // stored master agree on ItemID and ItemCode.
                masterItem.ItemID = masterItem.Item.ItemID;
                masterItem.ItemCode = masterItem.Item.ItemCode;
                var detailItem = DbContext.Sd.ItemReceiptDetail.SetFilter(x => x.IrmID, FilterTypes.Equle, master.IrmID).GetOnlyItems().FirstOrDefault();
                detailItem.TargetItemValue = masterItem.SelectedTargetValue;
                detailItem.ItemID = masterItem.ItemID;
                detailItem.ItemCode = masterItem.ItemCode;

                // Through the detail's TagID the tag is rewritten with the new target value.
                // Through the tag's SmID the lot's Qty and GoodQty are both set to ReceiptQty.
                // When no tag is found, the lot is left unchanged.
                var tagItem = DbContext.St.ItemStockMasterTags.SetFilter(x => x.TagID, FilterTypes.Equle, detailItem.TagID).GetOnlyItems().FirstOrDefault();

                if(tagItem != null) {
                    tagItem.Tag = "TEETH";
                    tagItem.TagValue = detailItem.TargetItemValue;
                    await DbContext.St.ItemStockMasterTags.OnlyEntityUpdate(tagItem);

                    var stockItem = DbContext.St.ItemStockMaster.SetFilter(x => x.SmID, FilterTypes.Equle, tagItem.SmID).GetOnlyItems().FirstOrDefault();

                    if(stockItem != null) {
                        stockItem.Qty = master.ReceiptQty;
                        stockItem.GoodQty = master.ReceiptQty;
                        await DbContext.St.ItemStockMaster.OnlyEntityUpdate(stockItem);
                    }
                }

                // OrderQty is rebuilt as ReceiptQty times the number of order detail rows, and
                // each row gets ReceiptQty as its ordered and remaining quantity; with three rows
                // and ReceiptQty 5, each row gets 5 and OrderQty becomes 15.
                var orderMasterItem = DbContext.Pp.ProductRouteOrderMaster.SetFilter(x => x.PromID, FilterTypes.Equle, master.PromID).GetOnlyItems().FirstOrDefault();
                if(orderMasterItem != null) {
                    orderMasterItem.OrderQty = 0;
                    var dtlItems = DbContext.Pp.ProductRouteOrderDetail.SetFilter(x => x.PromID, FilterTypes.Equle, master.PromID).GetOnlyItems();
                    foreach(var dtl in dtlItems) {
                        dtl.ProdOrderQty = master.ReceiptQty;
                        dtl.ProdOrderLeftQty = master.ReceiptQty;
                        orderMasterItem.OrderQty += master.ReceiptQty;
                        await DbContext.Pp.ProductRouteOrderDetail.OnlyEntityUpdate(dtl);
                    }
                    await DbContext.Pp.ProductRouteOrderMaster.OnlyEntityUpdate(orderMasterItem);
                }

                // The receipt detail and master are written last, after the tag, lot and
                // route-order rows.
                await DbContext.Sd.ItemReceiptDetail.OnlyEntityUpdate(detailItem);
                await DbContext.Sd.ItemReceiptMaster.OnlyEntityUpdate(masterItem);
                return true;
            } catch(Exception ex) {
                throw ex;
            }
        }

        /// <summary>
        /// Removes a receipt in this order: stock is removed through the Mm data manager, each
        /// stored detail loses its tag and is soft-deleted, the production route order and its
        /// details are soft-deleted, and finally the master. Every soft-deleted row is stamped with
        /// userName and the current time.
        /// </summary>
        public async Task<bool> RemoveItemReceipt(ItemReceiptMaster master, string userName) {
            try {
                var masterItem = master;


                await DbContext.Mm.DataManager.RemoveItemStockMasterFromStockItemReceipt(master, master.DetailItems, userName);
                // Every line of the receipt loses its tag and is flagged removed.
                foreach(var detailItem in DbContext.Sd.ItemReceiptDetail.SetFilter(x => x.IrmID, FilterTypes.Equle, master.IrmID).GetOnlyItems().ToList()) {
                    var tagItem = DbContext.St.ItemStockMasterTags.SetFilter(x => x.TagID, FilterTypes.Equle, detailItem.TagID).GetOnlyItems().FirstOrDefault();

                    if(tagItem != null) {
                        DbContext.St.ItemStockMasterTags.OnlyEntityDelete(tagItem);
                    }

                    detailItem.IsRemove = true;
                    detailItem.IsUse = false;
                    detailItem.UpdateDate = DateTime.Now;
                    detailItem.UpdateUser = userName;
                    await DbContext.Sd.ItemReceiptDetail.OnlyEntityUpdate(detailItem);
                }

                // The route order is matched on ComCode, DivCode and the receipt's PromID; when
                // none exists, only the receipt rows change.
                var ppMasterItem = await DbContext.Pp.ProductRouteOrderMaster.SetFilter(x => x.ComCode, FilterTypes.Equle, master.ComCode)
                    .SetFilter(x => x.DivCode, FilterTypes.Equle, master.DivCode)
                    .SetFilter(x => x.PromID, FilterTypes.Equle, master.PromID)
                    .FirstOrDefaultAsync();

                if(ppMasterItem != null) {
                    var ppDetailItems = await DbContext.Pp.ProductRouteOrderDetail.SetFilter(x => x.ComCode, FilterTypes.Equle, ppMasterItem.ComCode)
                        .SetFilter(x => x.DivCode, FilterTypes.Equle, ppMasterItem.DivCode)
                        .SetFilter(x => x.PromID, FilterTypes.Equle, ppMasterItem.PromID)
                        .SelectAsync();

                    foreach(var ppDetailItem in ppDetailItems) {
                        ppDetailItem.IsRemove = true;
                        ppDetailItem.IsUse = false;
                        ppDetailItem.UpdateDate = DateTime.Now;
                        ppDetailItem.UpdateUser = userName;
                        await DbContext.Pp.ProductRouteOrderDetail.OnlyEntityUpdate(ppDetailItem);
                    }

                    ppMasterItem.IsRemove = true;
                    ppMasterItem.IsUse = false;
                    ppMasterItem.UpdateDate = DateTime.Now;
                    ppMasterItem.UpdateUser = userName;
                    await DbContext.Pp.ProductRouteOrderMaster.OnlyEntityUpdate(ppMasterItem);

                }

                masterItem.IsRemove = true;
                masterItem.IsUse = false;
                masterItem.UpdateDate = DateTime.Now;
                masterItem.UpdateUser = userName;
                await DbContext.Sd.ItemReceiptMaster.OnlyEntityUpdate(masterItem);
                return true;
            } catch(Exception ex) {
                throw ex;
            }
        }

        /// <summary>
        /// The stored master is read before the new one is written, so the ReceiptQty comparison
        /// below sees the old value. Returns false, with nothing written, when IrmID is not found.
        /// </summary>
        public async Task<bool> EditItemReceipt2(ItemReceiptMaster master, List<ItemReceiptDetail> details) {
            var oldMasterItem = await DbContext.Sd.ItemReceiptMaster.SetFilter(x => x.IrmID, FilterTypes.Equle, master.IrmID).FirstOrDefaultAsync();
            if(oldMasterItem == null)
                return false;
            var idx = 0;

            await DbContext.Sd.ItemReceiptMaster.OnlyEntityUpdate(master);

            // When ReceiptQty changed, only the master is saved and the details are left as they
            // were.
            if(oldMasterItem.ReceiptQty != master.ReceiptQty) {
                // nothing
            } else {
                // Stored details take TargetItemValue and Remark from details by position, so
                // details must hold at least as many entries as the stored DetailItems. UpdateUser
                // is fixed to "Web-User" rather than taken from a caller.
                foreach(var dtl in oldMasterItem.DetailItems) {
                    var newDtl = details[idx];
                    dtl.TargetItemValue = newDtl.TargetItemValue;
                    dtl.Remark = newDtl.Remark;

                    dtl.UpdateDate = DateTime.Now;
                    dtl.UpdateUser = "Web-User";

                    await DbContext.Sd.ItemReceiptDetail.OnlyEntityUpdate(dtl);
                    idx++;
                }
            }

            return true;
        }

        /// <summary>
        /// The detail is saved only when its tag exists, after the tag's TagValue is synced to
        /// TargetItemValue. Returns true either way, so the result does not show whether anything
        /// was written.
        /// </summary>
        public async Task<bool> UpdateItemReceipt(ItemReceiptDetail detail) {
            var stockDetail = await DbContext.St.ItemStockMasterTags.SetFilter(x => x.TagID, FilterTypes.Equle, detail.TagID).FirstOrDefaultAsync();
            if(stockDetail != null) {
                stockDetail.TagValue = detail.TargetItemValue;
                await DbContext.St.ItemStockMasterTags.OnlyEntityUpdate(stockDetail);
                await DbContext.Sd.ItemReceiptDetail.OnlyEntityUpdate(detail);
            }

            return true;
        }

        /// <summary>
        /// Each detail counts as one unit of ReceiptQty: the master's quantity drops by one, the
        /// detail is soft-deleted, and the lot reached through the detail's tag is moved out in
        /// full. Returns true even when the master, tag or lot is missing; the later steps are then
        /// skipped.
        /// </summary>
        public async Task<bool> DeleteItemReceipt(ItemReceiptDetail detail) {
            var masterItem = await DbContext.Sd.ItemReceiptMaster.SetFilter(x => x.IrmID, FilterTypes.Equle, detail.IrmID).FirstOrDefaultAsync();
            if(masterItem != null) {
                masterItem.ReceiptQty = masterItem.ReceiptQty - 1;
                await DbContext.Sd.ItemReceiptMaster.OnlyEntityUpdate(masterItem);

                detail.IsUse = false;
                detail.IsRemove = true;
                await DbContext.Sd.ItemReceiptDetail.OnlyEntityUpdate(detail);

                var stockDetail = await DbContext.St.ItemStockMasterTags.SetFilter(x => x.TagID, FilterTypes.Equle, detail.TagID).FirstOrDefaultAsync();
                if(stockDetail != null) {
                    var stockMaster = await DbContext.St.ItemStockMaster.SetFilter(x => x.SmID, FilterTypes.Equle, stockDetail.SmID).FirstOrDefaultAsync();
                    if(stockMaster != null) {
                        // A fresh upper-case GUID is the action code for the "C110" movement, so
                        // each deletion carries its own code, and the moved amount is the lot's
                        // whole Qty.
                        var act_code = Guid.NewGuid().ToString().ToUpper();
                        await DbContext.St.DataManager.StockInOutUpdate(stockMaster, "C110", stockMaster.Qty, act_code);
                    }
                }
            }

            return true;
        }
        /// <summary>
        /// Books a production route result for one order detail from the lots listed in the route
        /// master's PromAttr01. When isUseGold is set, it then issues gold for each stock item and
        /// moves the receipt's next-step names forward. Returns false before any of the calls below
        /// when none of the listed lots qualifies.
        /// </summary>
        public async Task<bool> CreateProductReceiptResult(ProductRouteOrderDetail orderDetail, List<ItemStockMaster> stockItems, bool isUseGold, string frCustCode, ItemReceiptMaster receiptMaster) {
            int boxCount = 1;
            try {
                var orderDetailItem = orderDetail;
                var relLots = orderDetail.RouteMaster.PromAttr01;

                var resultMaster = DbContext.Pp.ProductRouteResultMaster.NewItem();

                resultMaster.Qty = 0;
                resultMaster.BadQty = 0;
                resultMaster.ComCode = orderDetail.ComCode;
                resultMaster.DivCode = orderDetail.DivCode;
                resultMaster.CreateDate = DateTime.Now;
                resultMaster.CreateUser = "SYSTEM";
                resultMaster.UpdateDate = DateTime.Now;
                resultMaster.UpdateUser = "SYSTEM";
                resultMaster.Item = orderDetail.Item;
                resultMaster.ItemID = orderDetail.ItemID;
                resultMaster.ItemCode = orderDetail.ItemCode;
                resultMaster.RouteOrderItem = orderDetailItem;

                // The result is booked as entirely good: GoodQty is the order's remaining quantity
                // and BadQty is 0, so Qty equals GoodQty.
                resultMaster.GoodQty = orderDetail.ProdOrderLeftQty;
                resultMaster.BoxQty = 0;
                resultMaster.BoxCount = boxCount;
                resultMaster.MainWorkerCode = "";
                resultMaster.ShiftCode = "";

                resultMaster.Qty = resultMaster.GoodQty + resultMaster.BadQty;

                var routeResultDetailSource = new EntityRepository<ProductRouteResultDetail>();

                if(string.IsNullOrEmpty(relLots) == false) {
                    // Lot numbers are split on commas exactly as stored, with no trimming. Each
                    // must match a good-stock lot with Qty above 0 whose Attr01 is this order's
                    // route master code and whose Attr02 is the step's CodeAttr08. Unmatched lots
                    // are skipped, so "L1,L2,L3" with only L1 and L3 matching yields two result
                    // details.
                    var relLotNos = relLots.Split(',');
                    var relationLotList = new List<ItemStockMaster>();
                    foreach(string lotno in relLotNos) {

                        var stockItem = DbContext.St.ItemStockMaster
                            .SetFilter(x => x.IsGoodStock, FilterTypes.Equle, true)
                            .SetFilter(x => x.LotNo, FilterTypes.Equle, lotno)
                            .SetFilter(x => x.Attr01, FilterTypes.Equle, orderDetailItem.RouteMasterCode)
                            .SetFilter(x => x.Attr02, FilterTypes.Equle, orderDetailItem.RouteDetailItem.CodeAttr08)
                            .SetFilter(x => x.Qty, FilterTypes.Over, 0)
                            .GetOnlyItems().FirstOrDefault();

                        if(stockItem != null) {
                            relationLotList.Add(stockItem);
                        }
                    }

                    if(relationLotList.Count > 0) {
                        foreach(var stockItem in relationLotList) {
                            var resultDetail = DbContext.Pp.ProductRouteResultDetail.NewItem();

                            resultDetail.StockItem = stockItem;
                            resultDetail.FrLotNo = stockItem.LotNo;
                            resultDetail.Item = stockItem.Item;
                            resultDetail.ItemCode = stockItem.ItemCode;
                            resultDetail.ItemID = stockItem.Item.ItemID;
                            resultDetail.ComCode = stockItem.ComCode;
                            resultDetail.DivCode = stockItem.DivCode;
                            // Each lot's whole current Qty is carried into the result as
                            // ToGoodQty.
                            resultDetail.ToGoodQty = stockItem.Qty;

                            resultDetail.BadLotItems = new System.Collections.ObjectModel.ObservableCollection<ProductRouteResultDetailBadLot>();

                            routeResultDetailSource.Add(resultDetail);
                        }
                    }
                }

                if(routeResultDetailSource.Count == 0)
                    return false;

                // The AddActCode returned here is reused below as the action code of each gold
                // issue, so the result must be created first.
                var resItems = await DbContext.Pp.DataManager.CreateProductRouteResult(resultMaster, routeResultDetailSource, false, orderDetailItem.RouteMasterCode, orderDetailItem.RouteDetailCode, 0);

                // update sequence #
                DbContext.Dac.ClearParameter();
                // Both procedures run right after the result is recorded, keyed by the order
                // detail's ProdID formatted into the command text. ClearParameter comes first
                // because Dac is shared with the other methods.
                DbContext.Dac.CommandText = string.Format("EXEC PP.USP_ROUTEORDER_DTL_UPDATE_I {0}", orderDetailItem.ProdID);
                DbContext.Dac.Command.CommandType = System.Data.CommandType.Text;
                DbContext.Dac.ExecuteNonQuery();

                DbContext.Dac.ClearParameter();
                DbContext.Dac.CommandText = string.Format("EXEC PP.USP_ITEMRECEIPT_UPDATE {0}", orderDetailItem.ProdID);
                DbContext.Dac.Command.CommandType = System.Data.CommandType.Text;
                DbContext.Dac.ExecuteNonQuery();

                // Gold out: each lot's gold is issued from stock and noted on the lot as a GOLD tag.
                if(isUseGold) {
                    foreach(var stock in stockItems) {
                        var procGold = stock.DeAttr04.Value;

                        // The gold item is found by ItemCode equal to the lot's GoldType, and the
                        // amount issued is the lot's DeAttr04. The GOLD tag then records the route
                        // step, gold type, UseGold, ConsumeGold and Qty_DeAttr02, joined by
                        // semicolons.
                        var bomItem = await DbContext.Mm.ItemMaster.SetFilter(x => x.ItemCode, FilterTypes.Equle, stock.GoldType).FirstOrDefaultAsync();
                        await DbContext.Pp.DataManager.BFStockOutUpdateWithItemCode(bomItem, bomItem.WhCode, procGold, resItems.AddActCode, stock, orderDetail.IsLabGold, frCustCode);

                        var newTagItem = DbContext.St.ItemStockMasterTags.NewItem();
                        newTagItem.SmID = stock.SmID;
                        newTagItem.Tag = "GOLD";
                        newTagItem.TagValue = $"{orderDetail.RouteDetailCode};{stock.GoldType};{orderDetail.UseGold};{orderDetail.ConsumeGold};{stock.Qty_DeAttr02}";
                        await DbContext.St.ItemStockMasterTags.OnlyEntityInsert(newTagItem);
                    }
                }

                var routeInfoItems = await DbContext.Bs.GroupCodeItem
                    .SetFilter(x => x.ComCode, FilterTypes.Equle, receiptMaster.ComCode)
                    .SetFilter(x => x.DivCode, FilterTypes.Equle, receiptMaster.DivCode)
                    .SetFilter(x => x.GroupCode, FilterTypes.Equle, "M0081")
                    .SetFilter(x => x.CodeAttr01, FilterTypes.Equle, receiptMaster.Item.ItemAttr02)
                    .SetFilter(x => x.CodeAttr12, FilterTypes.Equle, "true")
                    .SetFilter(x => x.IsUse, FilterTypes.Equle, true)
                    .SetFilter(x => x.IsRemove, FilterTypes.Equle, false)
                    .SetOrderby(x => x.CodeAttr02)
                    .GetDbSource();

                // The scan leaves idx at the position of the order's current route step, or at the
                // step count when that step is absent.
                var idx = 0;

                foreach(var routeInfo in routeInfoItems) {
                    if(routeInfo.CodeValue == orderDetailItem.RouteDetailCode) {
                        break;
                    }
                    idx++;
                }

                // The three names after idx are stored; with steps A to E and the current step B
                // at index 1, IrmAttr02 to IrmAttr04 become C, D and E, and a missing step makes
                // all three empty.
                receiptMaster.IrmAttr02 = (routeInfoItems.Count > idx + 1) ? routeInfoItems[idx + 1].CodeName : "";
                receiptMaster.IrmAttr03 = (routeInfoItems.Count > idx + 2) ? routeInfoItems[idx + 2].CodeName : "";
                receiptMaster.IrmAttr04 = (routeInfoItems.Count > idx + 3) ? routeInfoItems[idx + 3].CodeName : "";
                await DbContext.Sd.ItemReceiptMaster.OnlyEntityUpdate(receiptMaster);

                return true;
            } catch(Exception ex) {
                throw ex;
            }
        }

        /// <summary>
        /// Create Shipment ORder
        /// </summary>
        /// <param name="receiptMaster"></param>
        /// <returns></returns>
        public async Task<bool> CreateShipmentReceiptResult(ItemReceiptMaster receiptMaster, bool isAllComplete) {
            // Turns the receipt's lots into an automatically created shipment. An order master
            // dated on ReceiptEndDate and a result master are built, one result detail is added
            // per receipt detail whose lot is still usable stock, and
            // AutoCreateShipmentOrderResult saves them together.
            try {
                var receiptMasterItem = receiptMaster;

                var orderMaster = DbContext.Sd.ShipmentOrderMaster.NewItem();
                orderMaster.SomNo = "자동생성";
                orderMaster.IsUse = true;
                orderMaster.IsRemove = false;
                orderMaster.SomStatus = "10";
                orderMaster.SomDate = receiptMaster.ReceiptEndDate;
                orderMaster.SomPriceDate = receiptMaster.ReceiptEndDate;
                orderMaster.Remark = string.Empty;
                orderMaster.ComCode = receiptMasterItem.ComCode;
                orderMaster.DivCode = receiptMasterItem.DivCode;
                orderMaster.CustCode = receiptMasterItem.CustCode;

                var resultMaster = DbContext.Sd.ShipmentOrderResultMaster.NewItem();
                resultMaster.ComCode = receiptMasterItem.ComCode;
                resultMaster.DivCode = receiptMasterItem.DivCode;
                resultMaster.SrmStatus = "30";
                resultMaster.OrderMaster = orderMaster;
                resultMaster.SomID = 0;
                resultMaster.ResultDetails = DbContext.Sd.ShipmentOrderResultDetail;

                var shipmentOrderResultDetialSource = new EntityRepository<ShipmentOrderResultDetail>();

                foreach(var receiptDetail in receiptMasterItem.DetailItems) {
                    // A lot qualifies only with IsGoodStock, IsUse and Qty above 0, and its entire
                    // Qty goes on the result detail. A receipt detail with no such lot is skipped
                    // and keeps its IsComplete value.
                    var stockItem = DbContext.St.ItemStockMaster
                        .SetFilter(x => x.LotNo, FilterTypes.Equle, receiptDetail.LotNo)
                        .SetFilter(x => x.IsGoodStock, FilterTypes.Equle, true)
                        .SetFilter(x => x.Qty, FilterTypes.Over, 0)
                        .SetFilter(x => x.IsUse, FilterTypes.Equle, true)
                        .GetOnlyItems().FirstOrDefault();

                    if(stockItem != null) {
                        var resultDetail = DbContext.Sd.ShipmentOrderResultDetail.NewItem();
                        resultDetail.StockItem = stockItem;
                        resultDetail.LotNo = stockItem.LotNo;
                        resultDetail.Qty = stockItem.Qty;
                        resultDetail.Item = stockItem.Item;
                        resultDetail.ItemCode = stockItem.ItemCode;
                        resultDetail.ItemID = stockItem.Item.ItemID;
                        resultDetail.Item.ItemUnit = stockItem.Item.ItemUnit;
                        resultDetail.Item.ItemType = stockItem.Item.ItemType;
                        resultDetail.ComCode = resultMaster.ComCode;
                        resultDetail.DivCode = resultMaster.DivCode;
                        shipmentOrderResultDetialSource.Add(resultDetail);

                        receiptDetail.ModelRaiseEvent();
                        receiptDetail.IsComplete = true;
                        await DbContext.Sd.ItemReceiptDetail.OnlyEntityUpdate(receiptDetail);

                    }
                }

                await DbContext.Sd.DataManager.AutoCreateShipmentOrderResult(orderMaster, resultMaster, shipmentOrderResultDetialSource);

                // With isAllComplete false, the stored details are reread and the master is
                // completed only when none has IsComplete false, so a receipt with no stored
                // details also counts as complete.
                if(isAllComplete) {
                    receiptMasterItem.IsCompleted = true;
                } else {

                    var dtlItems = DbContext.Sd.ItemReceiptDetail.SetFilter(x => x.IrmID, FilterTypes.Equle, receiptMasterItem.IrmID).GetOnlyItems();

                    // 입고가 부분 완료일경우, Detail중에 모두 체크되어있을경우 완료처리
                    if(dtlItems.Any(x => x.IsComplete == false) == false)
                        receiptMasterItem.IsCompleted = true;
                }

                // 출고전표 일자..
                receiptMasterItem.IrmAttr05 = orderMaster.SomDate?.ToString("yyyy-MM-dd 00:00:00");
                // The date line above leaves IrmAttr05 null when SomDate has no value. CompleteQty
                // takes the full ReceiptQty whether or not every detail was shipped in this call.
                receiptMasterItem.CompleteQty = receiptMasterItem.ReceiptQty;
                await DbContext.Sd.ItemReceiptMaster.OnlyEntityUpdate(receiptMasterItem);
                return true;
            } catch(Exception ex) {
                throw ex;
            }
        }

        /// <summary>
        /// Writes the master as passed, leaving all related rows untouched.
        /// </summary>
        public async Task<bool> UpdateItemReceiptMaster(ItemReceiptMaster receiptMaster) {
            try {
                await DbContext.Sd.ItemReceiptMaster.OnlyEntityUpdate(receiptMaster);
                return true;
            } catch(Exception ex) {
                throw ex;
            }
        }



        /// <summary>
        /// 미판매손실단가 거래처 조회
        /// </summary>
        /// <returns></returns>
        public async Task<List<Customer_ViewModel>> GetNonDepositPriceGroupByCustCode() { 
            // ClearParameter removes parameters left on the shared Dac by an earlier call before
            // this parameterless procedure runs. GetNonDepositPriceGroupByCustCode2 and 3 repeat
            // the same sequence and differ only in the procedure name.
            var dac = DbContext.Dac;
            dac.ClearParameter();
            dac.ConnectionString = DbContext.Dac.ConnectionString;
            dac.Command.CommandType = CommandType.Text;
            dac.CommandText = "EXEC dbo.USP_GET_NON_DEPOSITPRICE";
            var res = await dac.ExecuteModels<Customer_ViewModel>();
            return res;
        }

        /// <summary>
        /// 미판매손실단가 거래처 조회
        /// </summary>
        /// <returns></returns>
        public async Task<List<Customer_ViewModel>> GetNonDepositPriceGroupByCustCode2() {
            var dac = DbContext.Dac;
            dac.ClearParameter();
            dac.ConnectionString = DbContext.Dac.ConnectionString;
            dac.Command.CommandType = CommandType.Text;
            dac.CommandText = "EXEC dbo.USP_GET_NON_DEPOSITPRICE_02";
            var res = await dac.ExecuteModels<Customer_ViewModel>();
            return res;
        }
        /// <summary>
        /// 미판매손실단가 거래처 조회
        /// </summary>
        /// <returns></returns>
        public async Task<List<Customer_ViewModel>> GetNonDepositPriceGroupByCustCode3() {
            var dac = DbContext.Dac;
            dac.ClearParameter();
            dac.ConnectionString = DbContext.Dac.ConnectionString;
            dac.Command.CommandType = CommandType.Text;
            dac.CommandText = "EXEC dbo.USP_GET_NON_DEPOSITPRICE_FOR_INSTOCK";
            var res = await dac.ExecuteModels<Customer_ViewModel>();
            return res;
        }

        /// <summary>
        /// The four values are bound as named parameters in the order the EXEC text lists them, and
        /// each result row is mapped to a GoldStockViewModel.
        /// </summary>
        public async Task<List<GoldStockViewModel>> GetGoldStockItemsByCustCode(string comCode, string divCode, string custCode, string itemGroup) {
            var dac = DbContext.Dac;
            dac.ClearParameter();
            dac.ConnectionString = DbContext.Dac.ConnectionString;
            dac.Command.CommandType = CommandType.Text;
            dac.CommandText = "EXEC dbo.USP_GETGOLDSTOCKITEMSBYCUSTCODE @V_COMCODE, @V_DIVCODE, @V_CUSTCODE, @V_ITEMGROUP";
            dac.AddParameter("@V_COMCODE", comCode);
            dac.AddParameter("@V_DIVCODE", divCode);
            dac.AddParameter("@V_CUSTCODE", custCode);
            dac.AddParameter("@V_ITEMGROUP", itemGroup);
            var res = await dac.ExecuteModels<GoldStockViewModel>();
            return res;
        }

        /// <summary>
        /// ESL 사용(Customer 별 희석등급 50% 일경우 제외)
        /// </summary>
        /// <param name="eslItem"></param>
        /// <returns></returns>
        public async Task<bool> UpdateEslInfomation(ESLInfomation_ViewModel eslItem) {
            // Unlike the other writers here, this method catches every exception and returns false
            // instead of rethrowing.
            try {
                var dac = DbContext.Dac;
                dac.ClearParameter();
                dac.ConnectionString = DbContext.Dac.ConnectionString;
                dac.Command.CommandType = CommandType.Text;
                dac.CommandText = "EXEC dbo.USP_UPDATE_ESLINFO @P01, @P02, @P03, @P04, @P05, @P06, @P07, @P08, @P09, @P10, @P11, @P12, @P13";
                // Every value, ids and dates included, is sent as the text that string
                // interpolation produces, so a null property becomes an empty string and dates
                // follow the current culture's format.
                dac.AddParameter("@P01", $"{eslItem.EslID}");
                dac.AddParameter("@P02", $"{eslItem.TargetName}");
                dac.AddParameter("@P03", $"{eslItem.Customer}");
                dac.AddParameter("@P04", $"{eslItem.RcvDate}");
                dac.AddParameter("@P05", $"{eslItem.ReqDate}");
                dac.AddParameter("@P06", $"{eslItem.Op1}");
                dac.AddParameter("@P07", $"{eslItem.Op2}");
                dac.AddParameter("@P08", $"{eslItem.Op3}");
                dac.AddParameter("@P09", $"{eslItem.Op4}");
                dac.AddParameter("@P10", $"{eslItem.ItemName}");
                dac.AddParameter("@P11", $"{eslItem.OrderRemark}");
                dac.AddParameter("@P12", $"{eslItem.OrderQrCode}");
                dac.AddParameter("@P13", $"{eslItem.Progress}");
                await DbContext.Dac.ExecuteNonQueryAsync();

                return true;
            } catch(Exception) {
                return false;
            }
        }

        /// <summary>
        /// 구성품 재고수량 조회
        /// </summary>
        /// <param name="item"></param>
        /// <param name="routeItem"></param>
        /// <returns></returns>
        public async Task<decimal> FindDetailStock(ItemMaster item, GroupCodeItem routeItem) {
            // Runs the procedure by name as a StoredProcedure rather than through an EXEC text,
            // passing routeItem's CodeAttr01 as the route master and its CodeValue as the route
            // step.
            var dac = DbContext.Dac;
            dac.ClearParameter();
            dac.CommandText = "dbo.USP_GET_STOCKQTY_WITH_ROUTEINFO";
            dac.Command.CommandType = CommandType.StoredProcedure;
            dac.AddParameter("@V_COMCODE", item.ComCode);
            dac.AddParameter("@V_DIVCODE", item.DivCode);
            dac.AddParameter("@V_ITEMCODE", item.ItemCode);
            dac.AddParameter("@V_ROUTEMASTER", routeItem.CodeAttr01);
            dac.AddParameter("@V_ROUTEDETAIL", routeItem.CodeValue);
            var res = await dac.ExecuteScalarAsync();
            // Convert.ToDecimal turns a null scalar into 0, so an empty result reads as zero
            // stock, while a DBNull value throws InvalidCastException.
            return Convert.ToDecimal(res);
        }

        /// <summary>
        /// Binds the company, division and customer codes and returns the mapped ItemMaster rows as
        /// a list.
        /// </summary>
        public async Task<List<ItemMaster>> GetGoldItemAsync(string comCode, string divCode, string custCode) {
            var dac = DbContext.Dac;
            dac.ClearParameter();
            dac.Command.CommandType = CommandType.Text;
            dac.CommandText = "EXEC dbo.USP_GetGoldItemCodesAsync @V_COMCODE, @V_DIVCODE, @V_CUSTCODE";
            dac.AddParameter("@V_COMCODE", comCode);
            dac.AddParameter("@V_DIVCODE", divCode);
            dac.AddParameter("@V_CUSTCODE", custCode);
            var res = await dac.ExecuteModels<ItemMaster>();
            return res.ToList();
        }

        /// <summary>
        /// 미사용
        /// </summary>
        /// <param name="parentItem"></param>
        /// <param name="level"></param>
        /// <param name="bomFlowItems"></param>
        /// <returns></returns>
        public async Task<List<BomRouteMaster>> GetItemMasterFlow(ItemMaster parentItem, int level = 0, List<BomRouteMaster> bomFlowItems = null) {
            // Builds a flat, depth-first list of an item's component tree. The first call seeds
            // the list with the item itself at level 0. Each BOM child is appended and expanded
            // before its next sibling, and route-bound components follow the plain BOM children in
            // the same way. Returns null for a null item.
            if(parentItem == null)
                return null;

            if(bomFlowItems == null) {
                bomFlowItems = new List<BomRouteMaster>();
                var root = new BomRouteMaster() {
                    Item = parentItem,
                    DisplayLevel = 0,
                };
                bomFlowItems.Add(root);
            }

            level++;

            // level rises by one per nesting, and going past 64 throws, which stops a BOM that
            // refers back to itself from recursing without end. Because level is passed by value,
            // siblings share a level and only depth counts.
            if(level > 64) {
                string msg = $"BOM 데이터에서 순환루프가 발생되었거나, 단계가 지나치게 많습니다. ({parentItem.ItemCode})";
                throw new Exception(msg);
            }

            var bomItems = await DbContext.Mm.BomMaster
                .SetFilter(x => x.ParentItemID, FilterTypes.Equle, parentItem.ItemID)
                .SetFilter(x => x.ComCode, FilterTypes.Equle, parentItem.ComCode)
                .SetFilter(x => x.DivCode, FilterTypes.Equle, parentItem.DivCode)
                .SetFilter(x => x.IsUse, FilterTypes.Equle, true)
                .SetFilter(x => x.IsRemove, FilterTypes.Equle, false)
                .GetOnlyItemsAsync();

            foreach(BomMaster bomItem in bomItems) {
                var newItem = new BomRouteMaster() {
                    ParentItem = parentItem,
                    ParentItemID = parentItem.ItemID,
                    ParentItemCode = parentItem.ItemCode,

                    Item = bomItem.Item,
                    ItemID = bomItem.ItemID,
                    ItemCode = bomItem.ItemCode,
                    Requirements = bomItem.Requirements,

                    ComCode = bomItem.ComCode,
                    DivCode = bomItem.DivCode,

                    IsUse = bomItem.IsUse,
                    IsRemove = bomItem.IsRemove,
                    DisplayLevel = level,
                    DisplayType = "BOM"
                };
                bomFlowItems.Add(newItem);

                await GetItemMasterFlow(newItem.Item, level, bomFlowItems);
            }

            // BOMROUTE
            if(string.IsNullOrEmpty(parentItem.ItemAttr02) == false && string.IsNullOrEmpty(parentItem.ItemAttr03) == false) {
                // Route components are read only when the item has both a route master in
                // ItemAttr02 and a step in ItemAttr03. Every other step of that route is visited,
                // with the item's own step excluded by nEqule. Each BomRouteMaster row found is
                // labelled "ROUTE-" plus the step name and expanded like a BOM child.
                var routeInfoItems = await DbContext.Bs.GroupCodeItem
                    .SetFilter(x => x.GroupCode, FilterTypes.Equle, "M0081")
                    .SetFilter(x => x.CodeAttr01, FilterTypes.Equle, parentItem.ItemAttr02)
                    .SetFilter(x => x.CodeValue, FilterTypes.nEqule, parentItem.ItemAttr03)
                    .SetFilter(x => x.ComCode, FilterTypes.Equle, parentItem.ComCode)
                    .SetFilter(x => x.DivCode, FilterTypes.Equle, parentItem.DivCode)
                    .SetFilter(x => x.IsUse, FilterTypes.Equle, true)
                    .SetFilter(x => x.IsRemove, FilterTypes.Equle, false)
                    .GetOnlyItemsAsync();

                foreach(var routeItem in routeInfoItems) {
                    var routeBomItems = await DbContext.Mm.BomRouteMaster
                        .SetFilter(x => x.ParentItemID, FilterTypes.Equle, parentItem.ItemID)
                        .SetFilter(x => x.RouteMasterCode, FilterTypes.Equle, parentItem.ItemAttr02)
                        .SetFilter(x => x.RouteDetailCode, FilterTypes.Equle, routeItem.CodeValue)
                        .SetFilter(x => x.ComCode, FilterTypes.Equle, parentItem.ComCode)
                        .SetFilter(x => x.DivCode, FilterTypes.Equle, parentItem.DivCode)
                        .SetFilter(x => x.IsUse, FilterTypes.Equle, true)
                        .SetFilter(x => x.IsRemove, FilterTypes.Equle, false)
                        .GetOnlyItemsAsync();

                    foreach(BomRouteMaster bomItem in routeBomItems) {
                        bomItem.DisplayLevel = level;
                        bomItem.DisplayType = "ROUTE-" + bomItem.RouteCodeItem.CodeName;
                        bomFlowItems.Add(bomItem);
                        await GetItemMasterFlow(bomItem.Item, level, bomFlowItems);
                    }
                }
            }

            return bomFlowItems;
        }

        /// <summary>
        /// 작업지시 보고서 마스터 조회
        /// </summary>
        /// <param name="orderId"></param>
        /// <returns></returns>
        public async Task<List<ProductOrderReport_ViewModel>> GetRouteWorkOrderReportSource(long orderId) {
            // orderId is formatted into the EXEC text rather than bound as a parameter; as a long,
            // it always renders as a plain number.
            var dac = DbContext.Dac;
            dac.ClearParameter();
            dac.ConnectionString = DbContext.Dac.ConnectionString;
            dac.Command.CommandType = CommandType.Text;
            dac.CommandText = $"EXEC dbo.USP_GET_WORKORDER_REPORTSOURCE {orderId}";
            var res = await dac.ExecuteModels<ProductOrderReport_ViewModel>();
            return res;
        }


        /// <summary>
        /// Describes how long ago d was as short Korean text, in bands of seconds, minutes, hours,
        /// one day, days, months and years.
        /// </summary>
        public string GetPrettyDate(DateTime d) {
            // 1.
            // Get time span elapsed since the date.
            TimeSpan s = DateTime.Now.Subtract(d);

            // 2.
            // Get total number of days elapsed.
            int dayDiff = (int) s.TotalDays;

            // 3.
            // Get total number of seconds elapsed.
            int secDiff = (int) s.TotalSeconds;

            // Both differences are truncated toward zero, so a d up to one day ahead still gives
            // dayDiff 0 and a negative secDiff, which lands in the first band; only a d at least a
            // full day ahead returns null.
            if(dayDiff < 0) {
                return null;
            }

            // 4.
            // Handle same-day times.
            if(dayDiff == 0) {
                // A.
                // Less than one minute ago.
                if(secDiff < 60) {
                    return "방금 전";
                }
                // B.
                // Less than 2 minutes ago.
                if(secDiff < 120) {
                    return "1분 전";
                }
                // C.
                // Less than one hour ago.
                if(secDiff < 3600) {
                    // 150 seconds gives 150 / 60 = 2.5, floored to "2분 전".
                    return string.Format("{0}분 전", Math.Floor((double) secDiff / 60));
                }

                // D.
                // Less than 2 hours ago.
                if(secDiff < 7200) {
                    return "1 시간 전";
                }
                // E.
                // Less than one day ago.
                if(secDiff < 86400) {
                    // 10000 seconds gives 2.78, floored to "2시간 전". Because dayDiff 0 means under
                    // 86400 seconds here, the same-day block always returns before the day bands.
                    return string.Format("{0}시간 전", Math.Floor((double) secDiff / 3600));
                }
            }
            // 5.
            // Handle previous days.
            if(dayDiff == 1) {
                return "하루 전";
            }
            if(dayDiff < 31) {
                // Spans of 2 to 30 whole days show the day count directly.
                return string.Format("{0}일 전", dayDiff);
            }
            if(dayDiff < 365) {
                // Months round up on 30-day blocks: 45 days gives 1.5 and shows as "2개월 전", and
                // 364 days shows as 13 months.
                return string.Format("{0}개월 전", Math.Ceiling((double) dayDiff / 30));
            }
            // Years round up as well, so 400 days gives about 1.1 and shows as "2년 전".
            return string.Format("{0}년 전", Math.Ceiling((double) dayDiff / 365));
        }
    }
}
