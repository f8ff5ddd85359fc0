/*
 * Handles production operations for raw-material usage records and equipment. Cancelling a usage
 * record walks its detail lots and the matching stock history, and sends each reversal through
 * StockInOutUpdate under one shared action code. It then marks master and details removed,
 * optionally inside a caller's transaction. The lookups resolve a work order's detail row by its
 * order type, build sorted equipment lists for combo boxes with an optional placeholder in front,
 * and narrow candidate input lots down to usable stock. SetOrderToEquipmentStatus inserts or
 * updates an equipment's status row with the current order IDs, and ClearEquipmentStatus reuses it
 * with zeros.
 */
using Newtonsoft.Json;
using PelneZa.Core.Model.BS;
using PelneZa.Core.Model.MM;
using PelneZa.Core.Model.PM;
using PelneZa.Core.Model.PP;
using PelneZa.Core.Model.SD;
using PelneZa.Core.Model.ST;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace PelneZa.Core.DataManager
{
    public partial class PpDataManager
    {

        /// <summary>
        /// 원/부자재비율 실적 등록 취소
        /// </summary>
        /// <param name="prmmid"></param>
        /// <param name="user"></param>
        /// <exception cref="Exception"></exception>
        public async Task CancelProductRawMaterial(long prmmid, string user)
        {
            // Both reads happen before any transaction starts; if no master matches prmmid, First
            // throws here, and a master already flagged IsRemove is refused at once, so no stock
            // movement is attempted.
            ProductRawMaterialMaster master = DbContext.Pp.ProductRawMaterialMaster.SetFilter(x => x.PrmmID, Wavegram.RxControls.Data.Entity.FilterTypes.Equle, prmmid).GetOnlyItems().First();
            var details = DbContext.Pp.ProductRawMaterialDetail.SetFilter(x => x.PrmmID, Wavegram.RxControls.Data.Entity.FilterTypes.Equle, prmmid).GetOnlyItems();

            // Cancels a raw-material usage record: every detail lot must still hold its full
            // recorded quantity, each lot is reversed with a C10 movement, the stock history
            // written under the master's AddActCode with SdCode 20 is reversed with C20, and both
            // master and details are marked removed and not in use.
            // When a caller already holds a transaction, this method neither begins, commits nor
            // rolls back, so the caller owns the outcome.
            bool isOutTran = DbContext.Dac.IsBeginTran();

            if (master.IsRemove == true)
            {
                throw new Exception("이미 삭제된 문서입니다.");
            }

            // Every failure from here, including the lot-quantity check, reaches the catch below;
            // earlier lots may already be reversed when a later one fails, so the rollback is what
            // undoes them, and with an outer transaction that undo is left to the caller.
            try
            {
                //트랜잭션 시작

                if (!isOutTran) DbContext.Dac.BeginTran();

                // One uppercase GUID is the action code for every C10 and C20 movement this call
                // writes, so all reversals of one cancellation share a single code that differs
                // from the master's AddActCode.
                string act_code = Guid.NewGuid().ToString().ToUpper();

                foreach (var detail in details)
                {
                    string lotno = detail.LotNo;
                    decimal lotnoQty = detail.ItemQty;
                    // First assumes a stock row exists for the detail's LotNo and uses the first
                    // one that matches.
                    ItemStockMaster stockItem = DbContext.St.ItemStockMaster
                                                  .SetFilter(x => x.LotNo, Wavegram.RxControls.Data.Entity.FilterTypes.Equle, lotno)
                                                  .GetOnlyItems().First();
                    // A lot is reversible only while its stock row still holds exactly the
                    // recorded quantity: with ItemQty 50 and stock Qty 30 the cancel throws, and a
                    // stock Qty of 60 fails too because the test is plain inequality.
                    if (stockItem.Qty != lotnoQty)
                    {
                        throw new Exception("일부 로트가 사용되어 실적 취소 되었습니다.");
                    }

                    // The detail is passed along with the master so the movement is tied to this
                    // line; the history reversal below passes only the master.
                    await DbContext.St.DataManager.StockInOutUpdate(stockItem, "C10", lotnoQty, act_code, master, detail);

                    detail.IsRemove = true;
                    detail.IsUse = false;
                    detail.UpdateDate = DateTime.Now;
                    detail.UpdateUser = user;
                    await DbContext.Pp.ProductRawMaterialDetail.OnlyEntityUpdate(detail);
                }

                // If no history row matches the master's AddActCode with SdCode "20", the loop
                // below does nothing and the cancel still completes.
                var stockHistoryItems = DbContext.St.ItemStockHistory.SetFilter(x => x.ActCode, Wavegram.RxControls.Data.Entity.FilterTypes.Equle, master.AddActCode).SetFilter(x => x.SdCode, Wavegram.RxControls.Data.Entity.FilterTypes.Equle, "20").GetOnlyItems();

                foreach (ItemStockHistory historyItem in stockHistoryItems)
                {
                    // Each history row carries the SmID of the stock row it changed, so that row
                    // is found directly rather than by lot, and reversed by the history row's own
                    // quantity.
                    ItemStockMaster stockItem = DbContext.St.ItemStockMaster.SetFilter(x => x.SmID, Wavegram.RxControls.Data.Entity.FilterTypes.Equle, historyItem.SmID).GetOnlyItems().First();
                    decimal qty = historyItem.Qty;
                    await DbContext.St.DataManager.StockInOutUpdate(stockItem, "C20", qty, act_code, master);
                }

                master.IsRemove = true;
                master.IsUse = false;
                master.UpdateDate = DateTime.Now;
                master.UpdateUser = user;
                await DbContext.Pp.ProductRawMaterialMaster.OnlyEntityUpdate(master);

                // Details are saved before the master, both still inside the try, so a failing
                // save also reaches the rollback path.
                DbContext.Pp.ProductRawMaterialDetail.Save();
                DbContext.Pp.ProductRawMaterialMaster.Save();

                if (!isOutTran) DbContext.Dac.Commit();
            }
            catch (Exception)
            {
                if (!isOutTran) DbContext.Dac.RollBack();
                // The rethrow hands the original exception to the caller after any rollback.
                throw;
            }
        }


        /// <summary>
        /// 제조오더의 아이디로 부터 BOM/공정코드 주문의 정보를 가져온다.
        /// </summary>
        /// <param name="workOrder"></param>
        /// <returns></returns>
        public async Task<object> FindWorkOrderWithOrderType(ProductOrderBOMWithRoute workOrder)
        {
            var orderType = workOrder.OrderType;

            // OrderType is compared case-sensitively; "BOM" matches DetailID against
            // ProductOrderDetail.PodID and "ROUTE" against ProductRouteOrderDetail.ProdID, so the
            // caller receives object and must cast it to the type that fits OrderType.
            if (orderType == "BOM")
            {
                var order = await DbContext.Pp.ProductOrderDetail.SetFilter(x => x.PodID, Wavegram.RxControls.Data.Entity.FilterTypes.Equle, workOrder.DetailID).FirstOrDefaultAsync();
                return order;
            }
            else if (orderType == "ROUTE")
            {
                var order = await DbContext.Pp.ProductRouteOrderDetail.SetFilter(x => x.ProdID, Wavegram.RxControls.Data.Entity.FilterTypes.Equle, workOrder.DetailID).FirstOrDefaultAsync();
                return order;
            }

            // Any other OrderType, including null, yields null.
            return null;
        }

        /// <summary>
        /// 공정코드 주문에서 사용할 설비(콤보상자)에 들어갈 설비 목록을 반환한다.
        /// </summary>
        /// <param name="item">공정코드 정보</param>
        /// <param name="isUseNonEquip">설비 없음 설비도 추가해 줄것인지..</param>
        /// <returns></returns>
        public async Task<List<Equipment>> GetRouteEquipSource(GroupCodeItem item, bool isUseNonEquip = false)
        {
            var equipList = new List<Equipment>();
            // CodeAttr15 of the route code item holds the operation code used to narrow the
            // equipment list.
            var opCode = item.CodeAttr15; //공정코드

            if (string.IsNullOrEmpty(opCode) == false)
            {
                // With an operation code, only equipment whose EquipAttr08 matches it under the
                // Like filter is listed, within the item's company and division and limited to
                // rows in use and not removed.
                var res = await DbContext.Pm.Equipment
                             .SetFilter(x => x.ComCode, Wavegram.RxControls.Data.Entity.FilterTypes.Equle, item.ComCode)
                             .SetFilter(x => x.DivCode, Wavegram.RxControls.Data.Entity.FilterTypes.Equle, item.DivCode)
                             .SetFilter(x => x.EquipAttr08, Wavegram.RxControls.Data.Entity.FilterTypes.Like, opCode)
                             .SetFilter(x => x.IsUse, Wavegram.RxControls.Data.Entity.FilterTypes.Equle, true)
                             .SetFilter(x => x.IsRemove, Wavegram.RxControls.Data.Entity.FilterTypes.Equle, false)
                             .GetOnlyItemsAsync();
                equipList = res.OrderBy(x => x.EquipName).ToList();

                // The placeholder with EquipID 0 is inserted after sorting, so it stays first in
                // the combo instead of being ordered by name.
                if (isUseNonEquip) equipList.Insert(0, new Equipment { EquipID = 0, EquipName = "설비 없음" });
            }
            else
            {
                // Without an operation code, every in-use, non-removed equipment row of the
                // company and division is offered.
                var res = await DbContext.Pm.Equipment
                             .SetFilter(x => x.ComCode, Wavegram.RxControls.Data.Entity.FilterTypes.Equle, item.ComCode)
                             .SetFilter(x => x.DivCode, Wavegram.RxControls.Data.Entity.FilterTypes.Equle, item.DivCode)
                             .SetFilter(x => x.IsUse, Wavegram.RxControls.Data.Entity.FilterTypes.Equle, true)
                             .SetFilter(x => x.IsRemove, Wavegram.RxControls.Data.Entity.FilterTypes.Equle, false)
                             .GetOnlyItemsAsync();
                equipList = res.OrderBy(x => x.EquipName).ToList();

                if (isUseNonEquip) equipList.Insert(0, new Equipment { EquipID = 0, EquipName = "설비 없음" });
            }

            // ToList returns a new list built from equipList rather than equipList itself.
            return equipList.ToList();
        }


        /// <summary>
        /// BOM주문에서 사용할 설비(콤보상자)에 들어갈 설비 목록을 반환한다.
        /// </summary>
        /// <param name="item">품목 정보</param>
        /// <param name="isUseNonEquip">설비 없음 설비도 추가해 줄것인지..</param>
        /// <returns></returns>
        public async Task<List<Equipment>> GetBOMEquipSource(ItemMaster item, bool isUseNonEquip = false)
        {
            // Group code M0010 entries whose CodeAttr04 equals the item's ItemOpCode supply,
            // through CodeValue, the WcCode values that select this item's equipment.
            var wcItems = await DbContext.Bs.GroupCodeItem
              .SetFilter(x => x.ComCode, Wavegram.RxControls.Data.Entity.FilterTypes.Equle, item.ComCode)
              .SetFilter(x => x.DivCode, Wavegram.RxControls.Data.Entity.FilterTypes.Equle, item.DivCode)
              .SetFilter(x => x.GroupCode, Wavegram.RxControls.Data.Entity.FilterTypes.Equle, "M0010")
              .SetFilter(x => x.CodeAttr04, Wavegram.RxControls.Data.Entity.FilterTypes.Equle, item.ItemOpCode)
              .SetFilter(x => x.IsUse, Wavegram.RxControls.Data.Entity.FilterTypes.Equle, true)
              .SetFilter(x => x.IsRemove, Wavegram.RxControls.Data.Entity.FilterTypes.Equle, false)
              .GetOnlyItemsAsync();

            var equipList = new List<Equipment>();
            if (wcItems.Count() > 0)
            {
                var wcCodes = new List<string>();

                foreach (var wcItem in wcItems)
                {
                    wcCodes.Add(wcItem.CodeValue);

                }
                // The In filter keeps equipment whose WcCode is any of the collected codes.
                var res = await DbContext.Pm.Equipment
                                .SetFilter(x => x.ComCode, Wavegram.RxControls.Data.Entity.FilterTypes.Equle, item.ComCode)
                                .SetFilter(x => x.DivCode, Wavegram.RxControls.Data.Entity.FilterTypes.Equle, item.DivCode)
                                .SetFilter(x => x.WcCode, Wavegram.RxControls.Data.Entity.FilterTypes.In, wcCodes)
                                .SetFilter(x => x.IsUse, Wavegram.RxControls.Data.Entity.FilterTypes.Equle, true)
                                .SetFilter(x => x.IsRemove, Wavegram.RxControls.Data.Entity.FilterTypes.Equle, false)
                                .GetOnlyItemsAsync();

                equipList = res.OrderBy(x => x.EquipName).ToList();
            }

            // The full in-use list is the fallback both when no group entries matched and when
            // they matched but no equipment carries those WcCodes; for example, two codes found
            // with zero equipment still yields every active machine.
            if (equipList.Count == 0)
            {
                var res = await DbContext.Pm.Equipment
                                .SetFilter(x => x.ComCode, Wavegram.RxControls.Data.Entity.FilterTypes.Equle, item.ComCode)
                                .SetFilter(x => x.DivCode, Wavegram.RxControls.Data.Entity.FilterTypes.Equle, item.DivCode)
                                .SetFilter(x => x.IsUse, Wavegram.RxControls.Data.Entity.FilterTypes.Equle, true)
                                .SetFilter(x => x.IsRemove, Wavegram.RxControls.Data.Entity.FilterTypes.Equle, false)
                                .GetOnlyItemsAsync();

                equipList = res.OrderBy(x => x.EquipName).ToList();
            }

            // The placeholder is added after the fallback, so with isUseNonEquip it heads the list
            // on every path.
            if (isUseNonEquip) equipList.Insert(0, new Equipment { EquipID = 0, EquipName = "설비 없음" });

            return equipList;

        }

        /// <summary>
        /// 투입 로트 목록 중 사용 가능한 재고 목록을 반환한다.
        /// </summary>
        /// <param name="tuipLots"></param>
        /// <returns></returns>
        public async Task<List<ItemStockMaster>> GetTuipItemSource(List<string> tuipLots)
        {

            // Lots in tuipLots that have no stock row or fail any flag or quantity filter are
            // simply absent, so the result can be shorter than the input.
            var res = await DbContext.St.ItemStockMaster
                                        .SetFilter(x => x.LotNo, Wavegram.RxControls.Data.Entity.FilterTypes.In, tuipLots)
                                        .SetFilter(x => x.IsEmpty, Wavegram.RxControls.Data.Entity.FilterTypes.Equle, false)
                                        .SetFilter(x => x.IsBadStock, Wavegram.RxControls.Data.Entity.FilterTypes.Equle, false)
                                        .SetFilter(x => x.IsDisposal, Wavegram.RxControls.Data.Entity.FilterTypes.Equle, false)
                                        .SetFilter(x => x.IsUse, Wavegram.RxControls.Data.Entity.FilterTypes.Equle, true)
                                        .SetFilter(x => x.IsRemove, Wavegram.RxControls.Data.Entity.FilterTypes.Equle, false)
                                        .SetFilter(x => x.Qty, Wavegram.RxControls.Data.Entity.FilterTypes.Over, 0)
                                        .GetOnlyItemsAsync();

            return res.ToList();
        }

        /// <summary>
        /// 배포된 설비장치에 제조오더 정보를 넣는다.
        /// </summary>
        /// <param name="equipID"></param>
        /// <param name="podid"></param>
        /// <param name="prodid"></param>
        /// <returns></returns>
        public async Task SetOrderToEquipmentStatus(int equipID, long podid = 0, long prodid = 0, bool isCountClear = false)
        {
            // Only the first status row matching EquipID is read and updated.
            var item = await DbContext.Pm.EquipmentStatus
                .SetFilter(x => x.EquipID, Wavegram.RxControls.Data.Entity.FilterTypes.Equle, equipID)
                .FirstOrDefaultAsync();

            if (item == null)
            {
                // A missing row starts with RunStatus "1", zero counters and an empty TuipLots,
                // and is then filled in below like an existing one.
                item = DbContext.Pm.EquipmentStatus.NewItem();
                item.EquipID  = equipID;
                item.TuipLots = "";
                item.RunStatus = "1";
                item.Count01 = 0;
                item.Count02 = 0;
                item.ProdID  = item.ProdID;
                item.CreateDate = DateTime.Now;
                item.CreateUser = "SYSTEM-POP";
            }

            // Counters on an existing row are kept unless isCountClear is set.
            if(isCountClear)
            {
                item.Count01 = 0;
                item.Count02 = 0;
            }

            item.UpdateDate = DateTime.Now;
            item.UpdateUser = "SYSTEM-POP";
            // PodID and ProdID are overwritten on every call, so a parameter left at its default
            // of 0 clears that order reference; passing only podid resets ProdID to 0.
            item.PodID = podid;
            item.ProdID = prodid;

            // Insert-or-update covers both the newly created row and the one that was found.
            await DbContext.Pm.EquipmentStatus.OnlyEntityInsertOrUpdate(item);
        }

        /// <summary>
        /// 배포된 설비장치에 제조오더 정보를 제거한다.
        /// </summary>
        /// <param name="equipID"></param>
        /// <returns></returns>
        public async Task ClearEquipmentStatus(int equipID)
        {
            // Clearing sets both order IDs and both counters to zero; if the equipment has no
            // status row yet, one is created in that cleared state.
            await SetOrderToEquipmentStatus(equipID,0, 0, true);
        }
    }

}
