/*
 * Keeps lot stock rows (ItemStockMaster) and their movement history (ItemStockHistory) in step
 * through StockInOutUpdate. That method inserts a new lot when needed, builds the history row with
 * __CreateStockHistoryItem, applies movement-code rules to the lot and writes both rows.
 * CreateStockItem prepares unsaved lots from several source documents and draws their lot number
 * from a configured procedure. The split, cancel, disposal, move, return, count, packing and
 * shipment operations load lots by SmID or LotNo and call StockInOutUpdate under one GUID action
 * code. They begin, commit or roll back a transaction only when none was open on entry, and
 * movement codes come from the static SbCodeItems cache.
 */
namespace PelneZa.Core.DataManager
{
    using PelneZa.Core.DB;
    using PelneZa.Core.Model.MM;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Threading.Tasks;
    using PelneZa.Core.Model.PP;
    using Wavegram.RxEntityFramework;
    using PelneZa.Core.Model.PP2;
    using PelneZa.Core.Model.SD;
    using PelneZa.Core.Model.BS;
    using PelneZa.Core.Model.ST;
    using Wavegram.RxControls.Data.Entity;
    using System.Globalization;

    /// <summary>
    /// Every method uses DbContext, which must be assigned first. Its Dac object is shared for
    /// commands, parameters and transaction state, so each method sets CommandText, CommandType and
    /// parameters itself rather than relying on values left by an earlier call.
    /// </summary>
    public class StDataManager
    {
        public PelneZa.Core.DB.DbContext DbContext { get; set; }
        /// <summary>
        /// Shared by all instances because it is static. The first StockInOutUpdate fills it with
        /// the group T0280 code items, and it is only refilled if something sets it back to null.
        /// Each item's CodeValue is a movement code and its CodeAttr01 is read as that code's
        /// in/out type.
        /// </summary>
        public static IEnumerable<PelneZa.Core.Model.BS.GroupCodeItem> SbCodeItems { get; set; }

        /// <summary>
        /// 매개가 되는 item 정보
        /// </summary>
        public async Task<PelneZa.Core.Model.ST.ItemStockMaster> StockInOutUpdate(PelneZa.Core.Model.ST.ItemStockMaster item, string sb_code, decimal qty,
           string actCode, object master = null, object detail = null, string toWhCode = null, string toRouteMasterCode = null, string toRouteDetailCode = null, string toLotNo = null, string toWhCodeLocation = null,
           decimal? qty_deAttr01 = null,
           decimal? qty_deAttr02 = null,
           decimal? qty_deAttr03 = null)
        {
            // Posts one movement of qty under movement code sb_code against a lot and returns the
            // lot as written. ret ends as the inserted entity for a new lot, or as a fresh
            // database copy when an existing lot carries a BadTypeCode. Otherwise it is the
            // caller's own item, which is then modified in place.
            PelneZa.Core.Model.ST.ItemStockMaster ret = null;
            try
            {
                // A new lot is inserted first with every quantity at zero, so its final quantity
                // comes only from this movement. Its history row sees OldQty 0, and for a "+" code
                // with qty 7 the lot is written back with Qty 7.
                if (item.__IsNew)
                {
                    // 아이템이 마스터에 등록되어 있지 않은 경우 재고 마스터 추가
                    item.BsDate = item.BsDate ?? DateTime.Today;
                    item.BsFullDate = item.BsFullDate ?? DateTime.Now;
                    // BsDate formatted as yyyyMMdd and parsed back gives a sortable integer; a
                    // date in year Y, month 3, day 4 becomes Y0304.
                    item.FifoIndex1 = System.Convert.ToInt32(item.BsDate.Value.ToString("yyyyMMdd")); // int형 날짜 변환
                    item.FifoIndex2 = 0;
                    item.FsDate = DateTime.Now;
                    item.Qty = 0.0M;
                    item.GoodQty = 0.0M;
                    item.BadQty = 0.0M;

                    // The inserted entity replaces the caller's object as ret. If the insert
                    // returns null, ret falls back to item further down, and no RootSmID or
                    // attribute handling happens.
                    ret = await DbContext.St.ItemStockMaster.OnlyEntityInsert(item);

                    if (ret != null)
                    {
                        // The caller's FrCustCode is copied onto the returned entity whenever one
                        // was given, so it is kept on the object that is updated and returned.
                        if (!string.IsNullOrEmpty(item.FrCustCode))
                        {
                            ret.FrCustCode = item.FrCustCode;
                        }

                        // 선/후공정의 원류를 찾기 위함
                        if (ret.RootSmID == 0) ret.RootSmID = ret.SmID;

                        // Only the first non-null attribute quantity of the new lot, checked in
                        // the order DeAttr01, DeAttr02, DeAttr03, replaces the matching qty_deAttr
                        // argument. The other two arguments keep what the caller passed.
                        if (ret.DeAttr01 != null)
                            qty_deAttr01 = ret.DeAttr01;
                        else if (ret.DeAttr02 != null)
                            qty_deAttr02 = ret.DeAttr02;
                        else if (ret.DeAttr03 != null)
                            qty_deAttr03 = ret.DeAttr03;

                    }
                }
                else
                {
                    //배드코드가 있는경우에는 기존 배드코드와 사이즈를 맞춰서 업데이트 처리
                    if (!string.IsNullOrEmpty(item.BadTypeCode))
                    {
                        // With a bad-type code, the lot is reloaded by SmID and that database copy
                        // becomes ret, taking the code, update user and time from item. The three
                        // attribute quantities for the history row are then taken from item,
                        // replacing any passed values. SmID must match a stored lot, or ret is
                        // null when its fields are set.
                        ret = await DbContext.St.ItemStockMaster.SetFilter(x => x.SmID, FilterTypes.Equle, item.SmID).FirstOrDefaultAsync();
                        ret.BadTypeCode = item.BadTypeCode;
                        ret.UpdateUser = item.UpdateUser;
                        ret.UpdateDate = DateTime.Now;
                        qty_deAttr01 = item.DeAttr01;
                        qty_deAttr02 = item.DeAttr02;
                        qty_deAttr03 = item.DeAttr03;
                    }
                }

                // An existing lot without a bad-type code is updated through the caller's own
                // object, so the caller sees every change made below.
                if (ret == null) ret = item;
                // The parent and child references are copied over because ret may be a different
                // object from item. The history builder reads these references for the split codes
                // "30" and "40".
                ret.ParentItemStockMaster = item.ParentItemStockMaster;
                ret.ChildItemStockMaster = item.ChildItemStockMaster;

                ret.ModelRaiseEvent();

                if (SbCodeItems == null)
                {
                    // 트랜젝션을 사용하는 경우 계속하여 시간이 소비되므로 초기에 한번만 읽기로 변경
                    SbCodeItems = DbContext.Bs.GroupCodeItem
                        .SetFilter(x => x.GroupCode, FilterTypes.Equle, "T0280")
                        .GetOnlyItems();
                }

                // The movement code must be one of the values of group code T0280. First() throws
                // for an unknown code, before this movement is written (a new lot is already inserted).
                var sb_item = SbCodeItems.Where(x => x.CodeValue == sb_code).First();

                // The history row is built before ret.Qty is overwritten, so OldQty is the stored
                // quantity before the movement, and its NewQty is then copied into the lot.
                // Swapping these steps would make OldQty equal the new value.
                var history = __CreateStockHistoryItem(ret, sb_item, qty, actCode, master, detail, toWhCode, toLotNo, toRouteMasterCode, toRouteDetailCode, toWhCodeLocation,
                    qty_deAttr01,
                    qty_deAttr02,
                    qty_deAttr03);

                ret.LsDate = DateTime.Now;

                // Good or bad is decided by the caller's item.BadTypeCode, not by ret's, and all
                // of Qty goes into one bucket. Qty 5 with a bad code gives BadQty 5, GoodQty 0 and
                // LotStatus "90"; without one it gives GoodQty 5, BadQty 0 and LotStatus "10".
                ret.IsBadStock = !string.IsNullOrEmpty(item.BadTypeCode);
                ret.IsGoodStock = !ret.IsBadStock;
                ret.LotStatus = ret.IsGoodStock ? "10" : "90";
                ret.Qty = history.NewQty;
                ret.GoodQty = ret.IsGoodStock ? ret.Qty : 0.0000M;
                ret.BadQty = ret.IsBadStock ? ret.Qty : 0.0000M;

                // Only DeAttr03 is written back here, and it takes the passed attribute-3 value as
                // it stands; DeAttr01 and DeAttr02 are not changed by this method.
                if (qty_deAttr03.HasValue)
                {
                    ret.DeAttr03 = qty_deAttr03;
                }

                // 수량이 0인경우 IsEmpty 속성을 true로 만든다.
                if (ret.Qty <= 0.0M)
                {
                    // Zero or negative Qty marks the lot empty. The scrap check below can also set
                    // IsEmpty, but it never clears it.
                    ret.IsEmpty = true;
                }
                else
                {
                    ret.IsEmpty = false;
                }

                // The item master is loaded only when it is not already attached, because the
                // scrap threshold below needs it.
                if (ret.Item == null)
                {
                    ret.Item = await DbContext.Mm.ItemMaster.SetFilter(x => x.ItemID, FilterTypes.Equle, ret.ItemID).FirstOrDefaultAsync();
                }

                // A positive ItemScrapQty acts as a threshold. With ItemScrapQty 2, a lot left
                // with Qty 1.5 or 2 becomes scrap and empty, while Qty 3 is not scrap and keeps
                // the IsEmpty set above. ItemScrapQty 0 turns the check off.
                if (ret.Item.ItemScrapQty > 0.0M && ret.Item.ItemScrapQty >= ret.Qty)
                {
                    ret.IsScrapStock = true;
                    ret.IsEmpty = true;
                }
                else
                {
                    ret.IsScrapStock = false;
                }

                // "9000" is the disposal movement. The lot is flagged as disposed, and
                // SplitCancelSotckItem refuses to cancel the split of a disposed lot.
                if (sb_code == "9000") ret.IsDisposal = true;

                // Code "8000" is the one ActualStockItemAsync posts; for it TrueQty is reset to
                // zero.
                if (sb_code == "8000")
                {
                    ret.TrueQty = 0.0000M;
                }

                // Code "M10" is the move issued by MoveStockItem. A lot whose Attr03 holds a
                // customer code, as set by codes "51" and "C61" below, cannot be moved. Otherwise
                // the warehouse and location are replaced, the location even with null. This chain
                // and the one starting with "15" are separate ifs, but no code appears in both, so
                // at most one branch changes the lot.
                if (sb_code == "M10")
                {
                    // 외주 재고인 경우 다른 매출처로 이동할 수 없음.
                    if (!string.IsNullOrEmpty(ret.Attr03))
                    {
                        throw new Exception("외주 재고 창고에 있는 재고는 이동할 수 없습니다.");
                    }

                    ret.WhCode = toWhCode;
                    ret.WhCodeLocation = toWhCodeLocation;
                }
                else if (sb_code == "210")
                {
                    ret.IsPacking = true;
                    // Code "210" marks a packing box, and the packing methods pass toWhCode
                    // "4010". Without a toWhCode the warehouse comes from item.Item, which must
                    // then be loaded on the caller's object.
                    ret.WhCode = toWhCode != null ? toWhCode : item.Item.WhCode;
                }
                else if (sb_code == "C25")
                {
                    // Code "C25" keeps the stored route and warehouse where no new value is given,
                    // but always replaces the location, even with null.
                    ret.Attr01 = toRouteMasterCode ?? ret.Attr01;
                    ret.Attr02 = toRouteDetailCode ?? ret.Attr02;
                    ret.WhCode = toWhCode ?? ret.WhCode;
                    ret.WhCodeLocation = toWhCodeLocation;
                }

                // Code "15" moves the lot to the given route step and replaces warehouse and
                // location without fallback. A null toWhCode empties WhCode, so the warehouse
                // check below throws.
                if (sb_code == "15")
                {
                    // 후공정 입고
                    ret.Attr01 = toRouteMasterCode ?? ret.Attr01;
                    ret.Attr02 = toRouteDetailCode ?? ret.Attr02;
                    ret.WhCode = toWhCode;
                    ret.WhCodeLocation = toWhCodeLocation;
                }
                else if (sb_code == "51" || sb_code == "C51")
                {
                    // 타공정/외주 출고
                    ret.Attr01 = toRouteMasterCode ?? ret.Attr01;
                    ret.Attr02 = toRouteDetailCode ?? ret.Attr02;
                    ret.WhCode = toWhCode ?? ret.WhCode;
                    ret.WhCodeLocation = toWhCodeLocation ?? ret.WhCodeLocation;

                    // Attr03 tracks which customer holds the lot. "51" sets it from an
                    // ItemStockOutMaster passed as master and leaves it unchanged for any other
                    // master type; "C51" clears it; "61" clears it; "C61" sets it from an
                    // ItemStockInMaster. A non-empty Attr03 is what blocks "M10".
                    if (sb_code == "51")
                    {
                        var stockOutMaster = master as ItemStockOutMaster;
                        if (stockOutMaster != null)
                        {
                            ret.Attr03 = stockOutMaster.CustCode;
                        }
                    }
                    else if (sb_code == "C51")
                    {
                        ret.Attr03 = string.Empty;
                    }
                }
                else if (sb_code == "61" || sb_code == "C61")
                {
                    // 타공정/외주 입고
                    ret.Attr01 = toRouteMasterCode ?? ret.Attr01;
                    ret.Attr02 = toRouteDetailCode ?? ret.Attr02;
                    ret.WhCode = toWhCode ?? ret.WhCode;
                    ret.WhCodeLocation = toWhCodeLocation ?? ret.WhCodeLocation;

                    if (sb_code == "61")
                    {
                        ret.Attr03 = string.Empty;
                    }
                    else if (sb_code == "C61")
                    {
                        var stockInMaster = master as ItemStockInMaster;
                        if (stockInMaster != null)
                        {
                            ret.Attr03 = stockInMaster.CustCode;
                        }
                    }
                }
                else if (sb_code == "100")
                {
                    // 실사
                    ret.__UpdateFields.Add("TrueQty");
                    ret.__UpdateFields.Add("Qty");
                    ret.__UpdateFields.Add("GoodQty");
                    ret.__UpdateFields.Add("BadQty");
                }

                // Every movement requires a warehouse on the lot. For a new lot this check runs
                // after the insert, so that insert is undone only through the rollback of
                // whichever caller opened the transaction.
                if (string.IsNullOrEmpty(ret.WhCode)) throw new Exception("수불 처리 도중 창고정보가 없습니다. 작업이 중단되었습니다.");

                // These field names are added to the entity's __UpdateFields list on every call,
                // before OnlyEntityUpdate writes ret.
                ret.__UpdateFields.Add("TrueQty");
                ret.__UpdateFields.Add("IsEmpty");
                ret.__UpdateFields.Add("Qty");
                ret.__UpdateFields.Add("GoodQty");
                ret.__UpdateFields.Add("BadQty");

                // The lot is written before its history row. If the history write fails, the lot
                // change stays unless an enclosing transaction is rolled back, which each public
                // operation here does when it began the transaction.
                await DbContext.St.ItemStockMaster.OnlyEntityUpdate(ret);

                // 트랜젝션을 사용하는 경우 계속하여 시간이 소비됨.
                await DbContext.St.ItemStockHistory.OnlyEntityInsertOrUpdate(history);

                // HistoryItems is replaced with a list holding only this movement's row, so
                // callers see the latest history entry and not earlier ones.
                ret.HistoryItems = new List<ItemStockHistory>() { history };
            }
            catch (Exception e)
            {
                // Exceptions go back to the caller, whose catch block decides on rollback. These
                // include the checks above and the shortage check in __CreateStockHistoryItem.
                throw e;
            }
            return ret;
        }

        /// <summary>
        /// 입출고 이력 생성
        /// </summary>
        public PelneZa.Core.Model.ST.ItemStockHistory __CreateStockHistoryItem(PelneZa.Core.Model.ST.ItemStockMaster stock, PelneZa.Core.Model.BS.GroupCodeItem sb_item, decimal qty,
            string actCode, object master, object detail, string toWhCode = null, string toLotNo = null, string toRouteMastercode = null, string toRouteDetailCode = null, string toWhCodeLocation = null,  decimal? qty_deAttr01 = null,
           decimal? qty_deAttr02 = null,
           decimal? qty_deAttr03 = null)
        {
            // Builds the unsaved history row for one movement from the lot as it was before the
            // change; StockInOutUpdate saves it. The row copies identity, lot, route and attribute
            // values from stock, then fills source document IDs from master and detail. It then
            // computes NewQty from the code's in/out type and finally sets lot, warehouse and
            // route links for specific codes.
            PelneZa.Core.Model.ST.ItemStockHistory item = DbContext.St.ItemStockHistory.NewItem();
            item.SmID = stock.SmID;
            item.ActCode = actCode;
            item.ItemID = stock.ItemID;
            item.ItemCode = stock.ItemCode;
            item.SdCode = sb_item.CodeValue;
            // CodeAttr01 of the T0280 code item is the in/out type ("+", "-", "=" or ">>") that
            // chooses the quantity arithmetic below. For any other value, this method does not
            // assign NewQty.
            item.InOutType = sb_item.CodeAttr01;
            item.LotNo = stock.LotNo;
            // OldQty reads stock.Qty, so stock must not already carry the new quantity when this
            // is called.
            item.OldQty = stock.Qty;
            item.Qty = qty;
            item.QtyDeAttr01 = qty_deAttr01;
            item.QtyDeAttr02 = qty_deAttr02;
            item.QtyDeAttr03 = qty_deAttr03;
            item.FrRouteMaster = stock.Attr01;
            item.FrRouteDetail = stock.Attr02;
            item.IsUse = true;
            item.IsRemove = false;
            item.Remark = string.Empty;
            item.ComCode = stock.ComCode;
            item.DivCode = stock.DivCode;
            // Create and update stamps come from the lot's UpdateDate and UpdateUser, so the
            // history row is dated as the lot's last update, not as the moment this row is built.
            item.CreateDate = stock.UpdateDate;
            item.CreateUser = stock.UpdateUser;
            item.UpdateDate = stock.UpdateDate;
            item.UpdateUser = stock.UpdateUser;
            item.ToRouteMaster = toRouteMastercode;
            item.ToRouteDetail = toRouteDetailCode;
            item.OldDeAttr01 = stock.DeAttr01;
            item.OldDeAttr02 = stock.DeAttr02;
            item.OldDeAttr03 = stock.DeAttr03;

            // 입고 출고 이력, 이력 마스터, 디테일 ID/NO 생성
            if (master != null && master.GetType() == typeof(ProductResultMaster))
            {
                ProductResultMaster m = (ProductResultMaster)master;
                ProductResultDetail d = (ProductResultDetail)detail;
                if (m != null)
                {
                    item.FrMsID = m.PmID;
                    item.FrMsNo = m.PmNo;
                    // FrMsPG and FrDtPg record, as text, which document type the FrMsID and FrDtID
                    // values belong to.
                    item.FrMsPG = "PP.ProductResultMaster";
                    item.ToItemID = m.ItemID;
                    item.ToItemCode = m.ItemCode;
                }
                if (d != null)
                {
                    item.FrDtID = d.PdID;
                    item.FrDtNo = d.PdNo;
                    item.FrDtPg = "PP.ProductResultDetail";
                    item.ToLotNo = d.ToLotNo;
                    item.FrLotNo = item.LotNo;
                }
            }
            else if (master != null && master.GetType() == typeof(ItemStockInMaster))
            {
                ItemStockInMaster m = (ItemStockInMaster)master;
                ItemStockInDetail d = (ItemStockInDetail)detail;
                if (m != null)
                {
                    item.FrMsID = m.SinID;
                    item.FrMsNo = m.SinNo;
                    item.FrMsPG = "MM.ItemStockInMaster";
                }
                if (d != null)
                {
                    item.FrDtID = d.SidID;
                    item.FrDtNo = d.SidNo;
                    item.FrDtPg = "MM.ItemStockInDetail";
                }
            }
            else if (master != null && master.GetType() == typeof(ItemStockOutMaster))
            {
                ItemStockOutMaster m = (ItemStockOutMaster)master;
                ItemStockOutDetail d = (ItemStockOutDetail)detail;
                if (m != null)
                {
                    item.FrMsID = m.SotID;
                    item.FrMsNo = m.SotNo;
                    item.FrMsPG = "MM.ItemStockOutMaster";
                }
                if (d != null)
                {
                    item.FrDtID = d.SodID;
                    item.FrDtNo = d.SodNo;
                    item.FrDtPg = "MM.ItemStockOutDetail";
                }
            }
            else if (master != null && master.GetType() == typeof(Model.SD.ShipmentOrderResultMaster))
            {
                Model.SD.ShipmentOrderResultMaster m = (Model.SD.ShipmentOrderResultMaster)master;
                Model.SD.ShipmentOrderResultDetail d = (Model.SD.ShipmentOrderResultDetail)detail;
                if (m != null)
                {
                    item.FrMsID = m.SrmID;
                    item.FrMsNo = m.SrmNo;
                    item.FrMsPG = "ST.ShipmentOrderResultMaster";
                }
                if (d != null)
                {
                    item.FrDtID = d.SrdID;
                    item.FrDtNo = d.SrdNo;
                    item.FrDtPg = "ST.ShipmentOrderResultDetail";
                }
            }
            else if (master != null && master.GetType() == typeof(ProductRouteResultMaster))
            {
                ProductRouteResultMaster m = (ProductRouteResultMaster)master;
                ProductRouteResultDetail d = (ProductRouteResultDetail)detail;

                if (m != null)
                {
                    item.FrMsID = m.PrmID;
                    item.FrMsNo = m.PrmNo;
                    item.FrMsPG = "PP.ProductRouteResultMaster";
                }

                if (d != null)
                {
                    item.FrDtID = d.PrdID;
                    item.FrDtNo = d.PrdNo;
                    item.FrDtPg = "PP.ProductRouteResultDetail";
                    // For route results only codes "15" and "25" set lot links. "15" takes the
                    // source lot from the detail's StockItem (empty if there is none) and this lot
                    // as target. "25" takes the detail's StockItem lot as source and toLotNo as
                    // target.
                    if (sb_item.CodeValue == "15")
                    {

                        item.FrLotNo = (d.StockItem == null) ? "" : d.StockItem.LotNo;
                        item.ToLotNo = stock.LotNo;
                    }
                    else if (sb_item.CodeValue == "25")
                    {
                        item.FrLotNo = d.StockItem.LotNo;
                        item.ToLotNo = toLotNo;
                    }
                }
            }
            else if (master != null && master.GetType() == typeof(ProductResultDetail2Stock))
            {
                // 선행공정(조립)
                ProductResultDetail2Stock s = (ProductResultDetail2Stock)master;

                // A ProductResultDetail2Stock carries both header and detail, so the detail
                // argument is not read in this case; the target lot is the object's own LotNo.
                if (s.MasterItem != null)
                {
                    item.FrMsID = s.MasterItem.PmID;
                    item.FrMsNo = s.MasterItem.PmNo;
                    item.FrMsPG = "PP2.ProductResultMaster";
                    item.ToItemID = s.MasterItem.ItemID;
                    item.ToItemCode = s.MasterItem.ItemCode;
                }

                if (s.DetailItem != null)
                {
                    item.FrDtID = s.DetailItem.PdID;
                    item.FrDtNo = s.DetailItem.PdNo;
                    item.FrDtPg = "PP2.ProductResultDetail";
                    item.ToLotNo = s.LotNo;
                    item.FrLotNo = item.LotNo;
                }
            }

            // This second chain is a separate if, but its types (ProductRawMaterialMaster and
            // ItemStockMaster) differ from the first chain's, so only one of the two chains can
            // match a given master.
            if (master != null && master.GetType() == typeof(ProductRawMaterialMaster))
            {
                ProductRawMaterialMaster m = (ProductRawMaterialMaster)master;
                ProductRawMaterialDetail d = (ProductRawMaterialDetail)detail;
                if (m != null)
                {
                    item.FrMsID = m.PrmmID;
                    item.FrMsNo = m.PrmmNo;
                    item.FrMsPG = "PP.ProductRawMaterialMaster";
                }
                if (d != null)
                {
                    item.FrDtID = d.PrmdID;
                    item.FrDtNo = d.PrmdNo;
                    item.FrDtPg = "PP.ProductRawMaterialDetail";
                    item.FrLotNo = item.LotNo;
                }
            }
            else if (master != null && master.GetType() == typeof(ItemStockMaster) && sb_item.CodeValue == "220")
            {
                // With an ItemStockMaster as master, the code gives the direction. "220" (source
                // lot into packing box, as CreateStockPackage posts it) and "20" record this lot
                // as source and master as target. "C220" (as CancelStockPackage posts it) and
                // "C20" reverse them.
                ItemStockMaster packingBox = (ItemStockMaster)master;
                item.FrLotNo = stock.LotNo;
                item.ToLotNo = packingBox.LotNo;
            }
            else if (master != null && master.GetType() == typeof(ItemStockMaster) && sb_item.CodeValue == "C220")
            {
                ItemStockMaster packingBox = (ItemStockMaster)master;
                item.FrLotNo = packingBox.LotNo;
                item.ToLotNo = stock.LotNo;
            }
            else if (master != null && master.GetType() == typeof(ItemStockMaster) && sb_item.CodeValue == "20")
            {
                ItemStockMaster consumingStock = (ItemStockMaster)master;
                item.FrLotNo = stock.LotNo;
                item.ToLotNo = consumingStock.LotNo;
            }
            else if (master != null && master.GetType() == typeof(ItemStockMaster) && sb_item.CodeValue == "C20")
            {
                ItemStockMaster consumingStock = (ItemStockMaster)master;
                item.FrLotNo = consumingStock.LotNo;
                item.ToLotNo = stock.LotNo;
            }

            // Example with OldQty 10 and qty 3: "+" gives 13, "-" gives 7, "=" gives 3 whatever
            // was stored, and ">>" keeps 10 while recording the source and target warehouse and
            // location. A "-" with qty 12 would give -2 and throws [SH100].
            if (item.InOutType == "+")
            {
                item.NewQty = item.OldQty + qty;
                // The attribute-3 totals use nullable arithmetic: if the stored DeAttr03 or
                // qty_deAttr03 is null, NewDeAttr03 is null.
                item.NewDeAttr03 = item.OldDeAttr03 + qty_deAttr03;
            }
            else if (item.InOutType == "-")
            {
                item.NewQty = item.OldQty - qty;
                item.NewDeAttr03 = item.OldDeAttr03 - qty_deAttr03;
                if (item.NewQty < 0M)
                {
                    throw new Exception("[SH100] 출고할 수량이 부족합니다.");
                }
                // Unlike Qty, a negative attribute-3 total is not an error: it is clamped to 0. A
                // null total fails the comparison and stays null.
                if (item.NewDeAttr03 < 0M)
                {

                    item.NewDeAttr03 = 0M;
                }


            }
            else if (item.InOutType == "=")
            {
                item.NewQty = qty;
            }
            else if (item.InOutType == ">>")
            {
                item.NewQty = item.OldQty;
                item.FrWhCode = stock.WhCode;
                item.ToWhCode = toWhCode;
                item.FrWhCodeLocation = stock.WhCodeLocation;
                item.ToWhCodeLocation = toWhCodeLocation;

            }

            // [MM0060] 로트 정보 기준 이력정보 처리.
            if (sb_item.CodeValue == "30" && stock.ParentItemStockMaster != null)
            {
                // The split codes link the two lots. For "30" the new lot records its parent as
                // source, and for "40" the parent records the new child as target; SplitStockItem
                // sets these references before each call. These code checks run after the ones
                // above and overwrite any lot, warehouse or route fields those set.
                item.FrLotNo = stock.ParentItemStockMaster.LotNo;
                item.ToLotNo = item.LotNo;
            }
            else if (sb_item.CodeValue == "40" && stock.ChildItemStockMaster != null)
            {
                item.FrLotNo = item.LotNo;
                item.ToLotNo = stock.ChildItemStockMaster.LotNo;

            }
            else if (sb_item.CodeValue == "10" || sb_item.CodeValue == "110") // 입고의 경우
            {
                // Codes "10" and "110" record the lot's current warehouse and location as the
                // destination.
                item.ToWhCode = stock.WhCode;
                item.ToWhCodeLocation = stock.WhCodeLocation;
            }
            else if (sb_item.CodeValue == "15") // 후공정입고의 경우
            {
                // The route source is the lot's stored route before StockInOutUpdate changes it,
                // and the target is the passed route, which may be null.
                item.FrRouteMaster = stock.Attr01;
                item.FrRouteDetail = stock.Attr02;
                item.ToRouteMaster = toRouteMastercode;
                item.ToRouteDetail = toRouteDetailCode;
            }
            else if (sb_item.CodeValue == "25") // 포장취소/타공정입고의 경우
            {
                item.FrRouteMaster = stock.Attr01;
                item.FrRouteDetail = stock.Attr02;
                item.ToRouteMaster = toRouteMastercode;
                item.ToRouteDetail = toRouteDetailCode;
            }
            else if (sb_item.CodeValue == "60") // 선/후공정 이동의 경우
            {
                // Code "60" records both ends of a move: lot, warehouse, location and route, with
                // the source taken from stock and the target from the arguments.
                item.ToLotNo = toLotNo;
                item.FrWhCode = stock.WhCode;
                item.ToWhCode = toWhCode;
                item.FrWhCodeLocation = stock.WhCodeLocation;
                item.ToWhCodeLocation = toWhCodeLocation;
                item.FrRouteMaster = stock.Attr01;
                item.FrRouteDetail = stock.Attr02;
                item.ToRouteMaster = toRouteMastercode;
                item.ToRouteDetail = toRouteDetailCode;
            }
            else if (sb_item.CodeValue == "62") // 외주/타공정 이동의 경우
            {
                // Code "62" keeps the same lot on both sides and records only the target warehouse
                // and location; this branch does not set the source warehouse.
                item.ToLotNo = stock.LotNo;
                item.FrLotNo = stock.LotNo;
                item.ToWhCode = toWhCode;
                item.ToWhCodeLocation = toWhCodeLocation;
            }
            else if (sb_item.CodeValue == "C60" && detail as ItemStockInDetail != null)
            {
                // "C60" applies only when detail is an ItemStockInDetail; the source lot is that
                // detail's LotNo and the target is this lot.
                var inDetail = (detail as ItemStockInDetail);
                item.FrLotNo = inDetail.LotNo;
                item.ToLotNo = stock.LotNo;
            }


            return item;
        }

        /// <summary>
        /// Item 객체를 활용하여 Stock 정보를 생성
        /// </summary>
        public PelneZa.Core.Model.ST.ItemStockMaster CreateStockItem(object master)
        {
            // Creates an unsaved lot from a source object and gives it a lot number; the caller
            // inserts it through StockInOutUpdate. Each branch copies fields from one source type,
            // matched by exact runtime type. master must not be null, since GetType is called on
            // it.
            PelneZa.Core.Model.ST.ItemStockMaster stock = DbContext.St.ItemStockMaster.NewItem();

            stock.IsUse = true;
            stock.IsRemove = false;
            stock.Remark = string.Empty;
            stock.CreateDate = DateTime.Now;
            stock.UpdateDate = DateTime.Now;



            // A ProductResultMaster lot starts empty, with all quantities 0, and takes route
            // attributes from the item only when ItemAttr02 is set.
            if (master.GetType() == typeof(ProductResultMaster))
            {
                // 입출고 정보를 생성
                ProductResultMaster master_item = (master as ProductResultMaster);

                if (master_item.Item != null)
                {
                    if (!string.IsNullOrEmpty(master_item.Item.ItemAttr02))
                    {
                        stock.Attr01 = master_item.Item.ItemAttr02;
                        stock.Attr02 = master_item.Item.ItemAttr03;
                    }
                }

                stock.ItemID = master_item.ItemID;
                stock.ItemCode = master_item.ItemCode;
                stock.ComCode = master_item.ComCode;
                stock.DivCode = master_item.DivCode;
                stock.Qty = 0.0000M;
                stock.GoodQty = 0.0000M;
                stock.BadQty = 0.0000M;
                stock.BadTypeCode = master_item.BadTypeCode;
                stock.WhCode = master_item.WhCode;
                stock.LotStatus = string.Empty;
                stock.FsDate = DateTime.Now;
                stock.BsDate = master_item.PmDate;
                stock.BsFullDate = DateTime.Now;
                // IsBadStock compares with "", so a null BadTypeCode counts as bad here.
                // IsGoodStock is not assigned in this branch, so the consistency check after the
                // branches compares against the value NewItem gave.
                stock.IsBadStock = master_item.BadTypeCode != "";

                stock.CreateUser = master_item.CreateUser;
                stock.UpdateUser = master_item.UpdateUser;

                stock.DeAttr01 = master_item.ItemDeAttr01;
                stock.DeAttr02 = master_item.ItemDeAttr02;
                stock.DeAttr03 = master_item.ItemDeAttr03;

                try
                {
                    // Any exception while walking OrderItem.OrderMaster is caught and ignored,
                    // leaving ToCustCode unset; a null OrderItem skips the lookup directly.
                    if (master_item.OrderItem != null)
                        stock.ToCustCode = master_item.OrderItem.OrderMaster.CustCode;
                }
                catch (Exception)
                {
                }

            }
            else if (master.GetType() == typeof(ItemStockMaster))
            {
                // 입출고 정보를 생성
                ItemStockMaster master_item = (master as ItemStockMaster);
                // SplitStockItem and the packing methods use this branch to start a lot that
                // mirrors an existing one, keeping its warehouse, FIFO indices, QC flags, quality
                // state and attributes. Qty is copied too, but the packing methods overwrite it,
                // and StockInOutUpdate zeroes Qty again for a lot marked __IsNew.
                stock.ItemID = master_item.ItemID;
                stock.ItemCode = master_item.ItemCode;
                stock.ComCode = master_item.ComCode;
                stock.DivCode = master_item.DivCode;
                stock.BadTypeCode = master_item.BadTypeCode;
                stock.WhCode = master_item.WhCode;
                stock.WhCodeLocation = master_item.WhCodeLocation;
                // BsDate is copied along with the FIFO indices, so StockInOutUpdate's
                // recalculation from BsDate for a new lot yields the same day value as the source.
                stock.FifoIndex1 = master_item.FifoIndex1;
                stock.FifoIndex2 = master_item.FifoIndex2;
                stock.LotStatus = string.Empty;
                stock.FsDate = master_item.FsDate;
                stock.BsDate = master_item.BsDate;
                stock.BsFullDate = master_item.BsFullDate;
                stock.IsBadStock = master_item.IsBadStock;
                stock.IsGoodStock = master_item.IsGoodStock;

                stock.CreateUser = master_item.CreateUser;
                stock.UpdateUser = master_item.UpdateUser;

                stock.IsQcCheck1 = master_item.IsQcCheck1;
                stock.IsQcCheck2 = master_item.IsQcCheck2;
                stock.QcCheckID1 = master_item.QcCheckID1;
                stock.QcCheckID2 = master_item.QcCheckID2;
                stock.QcCheckID3 = master_item.QcCheckID3;
                stock.QcCheckID4 = master_item.QcCheckID4;

                stock.Qty = master_item.Qty;
                stock.Weight = master_item.Weight;
                stock.GoodQty = master_item.IsGoodStock ? master_item.Qty : 0.0000M;
                stock.BadQty = master_item.IsBadStock ? master_item.Qty : 0.0000M;

                stock.FrCustCode = master_item.FrCustCode;
                stock.ToCustCode = master_item.ToCustCode;

                stock.Attr01 = master_item.Attr01;
                stock.Attr02 = master_item.Attr02;
                stock.Attr03 = master_item.Attr03;
                stock.Attr04 = master_item.Attr04;
                stock.Attr05 = master_item.Attr05;
                stock.DeAttr01 = master_item.DeAttr01;
                stock.DeAttr02 = master_item.DeAttr02;
                stock.DeAttr03 = master_item.DeAttr03;
            }
            else if (master.GetType() == typeof(ItemStockInDetail))
            {
                // 입출고 정보를 생성
                ItemStockInDetail master_item = (master as ItemStockInDetail);
                // A receipt detail always gives a good lot dated today, holding the receipt
                // quantity. master_item.Item must be loaded, since the route attributes are read
                // from it; Attr02 prefers SidAttr05 when it is set.
                stock.ItemID = master_item.ItemID;
                stock.ItemCode = master_item.ItemCode;
                stock.ComCode = master_item.ComCode;
                stock.DivCode = master_item.DivCode;
                stock.BadTypeCode = null;
                stock.WhCode = master_item.WhCode;
                stock.LotStatus = string.Empty;
                stock.FsDate = DateTime.Now;
                stock.BsDate = DateTime.Today;
                stock.BsFullDate = DateTime.Now;
                stock.IsBadStock = false;
                stock.IsGoodStock = true;

                stock.CreateUser = master_item.CreateUser;
                stock.UpdateUser = master_item.UpdateUser;

                stock.OrgLotNo = master_item.OrgLotNo;
                stock.WhCodeLocation = master_item.WhCodeLocation;

                stock.Qty = master_item.Qty;

                stock.DeAttr01 = master_item.DeAttr01;
                stock.DeAttr02 = master_item.DeAttr02;
                stock.DeAttr03 = master_item.DeAttr03;

                stock.Attr01 = master_item.Item.ItemAttr02;
                stock.Attr02 = master_item.SidAttr05 ?? master_item.Item.ItemAttr03;

                try
                {
                    // FrCustCode comes from the receipt header. If MasterItem is null, the
                    // exception is swallowed and the field stays unset.
                    stock.FrCustCode = master_item.MasterItem.CustCode;
                }
                catch (Exception)
                {
                }
            }
            else if (master.GetType() == typeof(ProductResultDetail2))
            {
                // 입출고 정보를 생성
                ProductResultDetail2 master_item = (master as ProductResultDetail2);

                // Header 정보
                ProductResultMaster2 m = master_item.MasterItem;

                // A result detail with header m gives a lot whose quantity goes to good or bad by
                // the detail's IsBadStock and whose warehouse comes from the item master. Both
                // BsDate and BsFullDate come from the header's PmDate.
                if (master_item.Item != null)
                {
                    if (!string.IsNullOrEmpty(master_item.Item.ItemAttr02))
                    {
                        stock.Attr01 = master_item.Item.ItemAttr02;
                        stock.Attr02 = master_item.Item.ItemAttr03;
                    }
                }

                stock.ItemID = master_item.ItemID;
                stock.ItemCode = master_item.ItemCode;
                stock.ComCode = master_item.ComCode;
                stock.DivCode = master_item.DivCode;

                stock.DeAttr01 = master_item.DeAttr01;
                stock.DeAttr02 = master_item.DeAttr02;
                stock.DeAttr03 = master_item.DeAttr03;

                stock.Qty = master_item.Qty;
                stock.GoodQty = master_item.IsBadStock ? 0.0000M : master_item.Qty;
                stock.BadQty = master_item.IsBadStock ? master_item.Qty : 0.0000M;
                stock.BadTypeCode = master_item.BadTypeCode;
                stock.WhCode = master_item.Item.WhCode;
                stock.LotStatus = string.Empty;
                stock.FsDate = DateTime.Now;
                stock.BsDate = m.PmDate;
                stock.BsFullDate = m.PmDate; // 입고기준일시
                stock.IsScrapStock = master_item.IsScrap; // 스크랩 입고 여부
                stock.FrCustCode = master_item.FrCustCode; // 출하처

                // EA인 경우 수량으로 Weight 계산
                if (master_item.Item.ItemUnit == "EA")
                {
                    // Weight for items counted in "EA" is (UnitWeight + AddScrapUnitWeight) × Qty,
                    // for example (0.5 + 0.1) × 10 = 6; other units get weight 0.
                    stock.Weight = (master_item.UnitWeight + master_item.AddScrapUnitWeight) * master_item.Qty;

                }
                else
                    stock.Weight = 0;


                // IsBadStock is recomputed from BadTypeCode after GoodQty and BadQty were set from
                // the detail's own IsBadStock. The flag therefore follows BadTypeCode while the
                // buckets follow the detail, and a null BadTypeCode counts as bad.
                stock.IsBadStock = master_item.BadTypeCode != "";


                //스크랩 입고여부가 TRUE이면 양품재고 0으로, 불량재고는 Qty으로 수정
                if (master_item.IsScrap)
                {
                    // A scrap result overrides both: Qty 8 becomes GoodQty 0 and BadQty 8, and the
                    // lot is marked bad, not good.
                    stock.GoodQty = 0.0000M;
                    stock.BadQty = stock.Qty;
                    stock.IsGoodStock = false;       //양품재고여부
                    stock.IsBadStock = true;     //불량재고여부

                }

                stock.CreateUser = master_item.CreateUser;
                stock.UpdateUser = master_item.UpdateUser;
            }
            else if (master.GetType() == typeof(ProductRouteResultMaster))
            {
                // 입출고 정보를 생성
                ProductRouteResultMaster master_item = (master as ProductRouteResultMaster);

                if (master_item.Item != null)
                {
                    if (!string.IsNullOrEmpty(master_item.Item.ItemAttr02))
                    {
                        stock.Attr01 = master_item.Item.ItemAttr02;
                        stock.Attr02 = master_item.Item.ItemAttr03;
                    }
                }

                // A route result starts empty like a ProductResultMaster lot. Its warehouse comes
                // from the item master, which must be loaded, and BsDate comes from PrmDate.
                stock.ItemID = master_item.ItemID;
                stock.ItemCode = master_item.ItemCode;
                stock.ComCode = master_item.ComCode;
                stock.DivCode = master_item.DivCode;
                stock.Qty = 0.0000M;
                stock.GoodQty = 0.0000M;
                stock.BadQty = 0.0000M;
                stock.BadTypeCode = master_item.BadTypeCode;
                stock.WhCode = master_item.Item.WhCode;
                stock.LotStatus = string.Empty;
                stock.FsDate = DateTime.Now;
                stock.BsDate = master_item.PrmDate;
                stock.BsFullDate = DateTime.Now;
                stock.IsBadStock = master_item.BadTypeCode != "";

                stock.CreateUser = master_item.CreateUser;
                stock.UpdateUser = master_item.UpdateUser;
            }
            else if (master.GetType() == typeof(ProductRawMaterialDetail))
            {
                // 입출고 정보를 생성
                ProductRawMaterialDetail master_item = (master as ProductRawMaterialDetail);

                // For raw material, Qty and GoodQty come from separate fields, ItemQty and
                // ItemGoodQty, and BadQty is 0. BsDate comes from the header's ResultDate, so
                // MasterItem must be loaded.
                stock.ItemID = master_item.ItemID;
                stock.ItemCode = master_item.ItemCode;
                stock.ComCode = master_item.ComCode;
                stock.DivCode = master_item.DivCode;
                stock.Qty = master_item.ItemQty;
                stock.GoodQty = master_item.ItemGoodQty;
                stock.BadQty = 0.0000M;
                stock.WhCode = master_item.WhCode;
                stock.LotStatus = string.Empty;
                stock.FsDate = DateTime.Now;
                stock.BsDate = master_item.MasterItem.ResultDate;
                stock.BsFullDate = DateTime.Now;
                stock.IsGoodStock = true;
                stock.IsBadStock = false;
                stock.CreateUser = master_item.CreateUser;
                stock.UpdateUser = master_item.UpdateUser;
            }
            //ItemReceiptMaster
            else if (master.GetType() == typeof(ItemReceiptMaster))
            {
                // 입출고 정보를 생성
                ItemReceiptMaster master_item = (master as ItemReceiptMaster);
                // A receipt gives a good lot dated today holding ReceiptQty, with its warehouse
                // from the item master.
                stock.ItemID = master_item.ItemID;
                stock.ItemCode = master_item.ItemCode;
                stock.ComCode = master_item.ComCode;
                stock.DivCode = master_item.DivCode;
                stock.BadTypeCode = null;
                stock.WhCode = master_item.Item.WhCode;
                stock.LotStatus = string.Empty;
                stock.FsDate = DateTime.Now;
                stock.BsDate = DateTime.Today;
                stock.BsFullDate = DateTime.Now;
                stock.IsBadStock = false;
                stock.IsGoodStock = true;

                stock.CreateUser = master_item.CreateUser;
                stock.UpdateUser = master_item.UpdateUser;

                stock.Qty = master_item.ReceiptQty;
                try
                {
                    stock.FrCustCode = master_item.CustCode;
                }
                catch (Exception)
                {
                }
            }

            // A zero ItemID stops the lot before a lot number is drawn.
            if (stock.ItemID == 0) { throw new Exception("아이템 정보가 없습니다. (ItemID)"); }
            // Exactly one of IsGoodStock and IsBadStock must be set.
            if (stock.IsGoodStock == stock.IsBadStock) { throw new Exception("양품재고로트와 불량로트여부를 확인하세요. (IsGoodStock, IsBadStock)"); }
            // A null business date falls back to today, and BsFullDate is reset to now with it.
            if (stock.BsDate == null)
            {
                stock.BsDate = DateTime.Today;
                stock.BsFullDate = DateTime.Now;
            }
            // FifoIndex1 is computed only when no branch copied one, using the same yyyyMMdd
            // integer as StockInOutUpdate.
            if (stock.FifoIndex1 == 0)
            {
                stock.FifoIndex1 = System.Convert.ToInt32(stock.BsDate.Value.ToString("yyyyMMdd")); // int형 날짜 변환
            }

            // The lot number comes from a procedure named by PpConfig.CodeAttr07, used as a format
            // string whose {0} receives "L", the ItemID and a dot; for ItemID 42 the placeholder
            // becomes "L42.". The result runs as an EXEC text command, and its scalar result
            // becomes both LotNo and PrCode.
            var prConfig = DbContext.Pp.DataManager.PpConfig;
            string procName = prConfig.CodeAttr07;

            procName = string.Format(procName, "L" + stock.ItemID.ToString() + ".");

            DbContext.Dac.CommandText = string.Format("EXEC {0}", procName);

            // CommandType is set back to Text because the shared Dac command may still be set to
            // StoredProcedure, as FindDetailStock leaves it.
            DbContext.Dac.Command.CommandType = CommandType.Text;
            stock.LotNo = (string)DbContext.Dac.ExecuteScalar();
            stock.PrCode = stock.LotNo;
            return stock;
        }

        /// <summary>
        /// 로트 분할 (입출고 마스터는 처리 X)
        /// </summary>
        public async Task<PelneZa.Core.Model.ST.ItemStockMaster> SplitStockItem(PelneZa.Core.Model.ST.ItemStockMaster stock, decimal splitQty, string userid, string badTypeCode = null, PelneZa.Core.Model.MM.ItemMaster splitItem = null)
        {
            // Each operation from here on follows the same pattern: it checks whether a
            // transaction is already open, begins one only if not, and commits or rolls back only
            // the one it began. It can therefore run alone or nested inside another operation's
            // transaction. The GUID action code is shared by both history rows of the split.
            bool isBeginTrans = DbContext.Dac.IsBeginTran();

            string actCode = System.Guid.NewGuid().ToString().ToUpper();
            try
            {
                if (!isBeginTrans) DbContext.Dac.BeginTran();

                // The lot is reloaded by SmID so the checks use stored quantities; First throws
                // InvalidOperationException when no row matches.
                var source_item = DbContext.St.ItemStockMaster
                    .SetFilter(x => x.SmID, FilterTypes.Equle, stock.SmID)
                    .GetOnlyItems().First();

                if (source_item == null)
                    throw new Exception("StockItem(로트정보)가 없습니다.");

                // splitQty must be greater than 0 and no more than the stored Qty: splitting 4
                // from a lot of 10 passes, while 12 or 0 is refused.
                if (source_item.Qty < splitQty)
                    throw new Exception("분할할려는 수량이 너무 많습니다.");

                if (splitQty <= 0.0M)
                    throw new Exception("0으로 분할할 수 없습니다.");

                // The new lot mirrors the source through CreateStockItem and gets its own lot
                // number. RootSmID is carried over, so a split of a split still points at the root
                // lot, which SplitCancelSotckItem restores into.
                var target_item = CreateStockItem(source_item);

                target_item.CreateDate = DateTime.Now;
                target_item.CreateUser = userid;
                target_item.UpdateDate = DateTime.Now;
                target_item.UpdateUser = userid;
                target_item.RootSmID = source_item.RootSmID;
                target_item.ParentSmID = source_item.SmID;
                target_item.ParentItemStockMaster = source_item;
                // A bad-type code given here marks only the new lot as bad, because
                // StockInOutUpdate derives IsBadStock from the BadTypeCode of the object passed
                // in.
                target_item.BadTypeCode = badTypeCode;

                // The new lot is posted first with code "30", so it exists and can be attached as
                // the source's ChildItemStockMaster. The source is then posted with code "40",
                // whose history row uses that child's lot number as its target.
                var newStock = await this.StockInOutUpdate(target_item, "30", splitQty, actCode);

                source_item.ChildItemStockMaster = newStock;

                await this.StockInOutUpdate(source_item, "40", splitQty, actCode);

                if (!isBeginTrans) DbContext.Dac.Commit();

                return newStock;
            }
            catch (Exception)
            {
                if (!isBeginTrans) DbContext.Dac.RollBack();
                throw;
            }
        }

        /// <summary>
        /// 분할된 로트 취소 (입출고 마스터는 처리 X)
        /// </summary>
        public async Task<PelneZa.Core.Model.ST.ItemStockMaster> SplitCancelSotckItem(PelneZa.Core.Model.ST.ItemStockMaster stock, decimal restoreQty, string userid)
        {
            // Moves restoreQty from a split lot back to its root lot. Code "C40" is posted on the
            // root and "C30" on the split lot under one action code, and the updated root is
            // returned.
            bool isBeginTrans = DbContext.Dac.IsBeginTran();

            string actCode = System.Guid.NewGuid().ToString().ToUpper();
            try
            {
                if (!isBeginTrans) DbContext.Dac.BeginTran();

                var target_item = DbContext.St.ItemStockMaster
                    .SetFilter(x => x.SmID, FilterTypes.Equle, stock.SmID)
                    .GetOnlyItems().First();

                if (target_item == null)
                    throw new Exception("StockItem(로트정보)가 없습니다.");

                // restoreQty must be positive and no more than the split lot's stored Qty, and a
                // lot flagged IsDisposal by the "9000" movement cannot be cancelled.
                if (target_item.Qty < restoreQty)
                    throw new Exception("취소할려는 수량이 너무 많습니다.");

                if (restoreQty <= 0.0M)
                    throw new Exception("수량 0으로 취소할 수 없습니다.");

                if (target_item.IsDisposal)
                    throw new Exception("해당 로트는 폐기되었습니다.");

                // The quantity returns to the lot named by RootSmID, not ParentSmID, so a lot
                // split off another split goes back to the first lot of the chain.
                var source_item = DbContext.St.ItemStockMaster
                    .SetFilter(x => x.SmID, FilterTypes.Equle, target_item.RootSmID)
                    .GetOnlyItems().First();

                var update_source_item = await this.StockInOutUpdate(source_item, "C40", restoreQty, actCode);

                var new_target_item = await this.StockInOutUpdate(target_item, "C30", restoreQty, actCode);

                if (!isBeginTrans) DbContext.Dac.Commit();

                return update_source_item;
            }
            catch (Exception)
            {
                if (!isBeginTrans) DbContext.Dac.RollBack();
                throw;
            }
        }

        /// <summary>
        /// 폐기 처리(재고 수량이 0 상태로) 
        /// </summary>
        public async Task<PelneZa.Core.Model.ST.ItemStockMaster> DisposalStockItem(PelneZa.Core.Model.ST.ItemStockMaster item)
        {
            // Disposes a lot through code "9000" with qty 0. A Remark given on item replaces the
            // stored one, and a lot whose stored Qty is already 0 is refused. How Qty changes
            // follows the in/out type configured for "9000".
            bool isBeginTrans = DbContext.Dac.IsBeginTran();

            string actCode = System.Guid.NewGuid().ToString().ToUpper();
            try
            {
                if (!isBeginTrans) DbContext.Dac.BeginTran();

                var source_item = DbContext.St.ItemStockMaster
                    .SetFilter(x => x.SmID, FilterTypes.Equle, item.SmID)
                    .GetOnlyItems().First();

                if (!string.IsNullOrEmpty(item.Remark))
                {
                    source_item.Remark = item.Remark;
                }

                if (source_item.Qty == 0.0M)
                    throw new Exception("폐기할 수량이 없습니다.");

                var update_source_item = await this.StockInOutUpdate(source_item, "9000", 0, actCode);

                if (!isBeginTrans) DbContext.Dac.Commit();

                return update_source_item;
            }
            catch (Exception)
            {
                if (!isBeginTrans) DbContext.Dac.RollBack();
                throw;
            }
        }

        /// <summary>
        /// 폐기 처리(재고 수량이 0 상태로) 
        /// </summary>
        public async Task<PelneZa.Core.Model.ST.ItemStockMaster> DisposalStockItemII(PelneZa.Core.Model.ST.ItemStockMaster item)
        {
            // Same steps as DisposalStockItem.
            bool isBeginTrans = DbContext.Dac.IsBeginTran();

            string actCode = System.Guid.NewGuid().ToString().ToUpper();
            try
            {
                if (!isBeginTrans) DbContext.Dac.BeginTran();

                var source_item = DbContext.St.ItemStockMaster
                    .SetFilter(x => x.SmID, FilterTypes.Equle, item.SmID)
                    .GetOnlyItems().First();

                if (!string.IsNullOrEmpty(item.Remark))
                {
                    source_item.Remark = item.Remark;
                }

                if (source_item.Qty == 0.0M)
                    throw new Exception("폐기할 수량이 없습니다.");

                var update_source_item = await this.StockInOutUpdate(source_item, "9000", 0, actCode);

                if (!isBeginTrans) DbContext.Dac.Commit();

                return update_source_item;
            }
            catch (Exception)
            {
                if (!isBeginTrans) DbContext.Dac.RollBack();
                throw;
            }
        }

        /// <summary>
        /// 동일창고 이동 처리(같은 로트, 같은 큐티) 
        /// </summary>
        public async Task<PelneZa.Core.Model.ST.ItemStockMaster> MoveStockItem(PelneZa.Core.Model.ST.ItemStockMaster item, string toWhCode, string userid, string BadTypeCode = null, string toWhCodelocation = null)
        {
            // Moves a lot to another warehouse and location with code "M10" and qty 0, keeping its
            // lot number and quantity. A non-empty BadTypeCode is stored on the lot, which sends
            // StockInOutUpdate through its reload path and makes the lot bad; otherwise the lot's
            // stored code decides good or bad.
            bool isBeginTrans = DbContext.Dac.IsBeginTran();

            string actCode = System.Guid.NewGuid().ToString().ToUpper();
            try
            {
                if (!isBeginTrans) DbContext.Dac.BeginTran();

                var source_item = DbContext.St.ItemStockMaster
                    .SetFilter(x => x.SmID, FilterTypes.Equle, item.SmID)
                    .GetOnlyItems().First();

                if (!string.IsNullOrEmpty(BadTypeCode))
                {
                    source_item.BadTypeCode = BadTypeCode;
                }
                // UpdateUser stamps the lot and, through __CreateStockHistoryItem, the history row
                // as well.
                source_item.UpdateUser = userid;
                var update_source_item = await this.StockInOutUpdate(source_item, "M10", 0, actCode, toWhCode: toWhCode, toWhCodeLocation: toWhCodelocation);

                if (!isBeginTrans) DbContext.Dac.Commit();

                return update_source_item;
            }
            catch (Exception)
            {
                if (!isBeginTrans) DbContext.Dac.RollBack();
                throw;
            }
        }

        /// <summary>
        /// 로트 정보를 활용, StockItem을 읽어오는 함수
        /// </summary>
        /// <param name="lotno"></param>
        /// <returns></returns>
        public PelneZa.Core.Model.ST.ItemStockMaster GetStockItem(string lotno)
        {
            // Returns null when no lot has this LotNo, unlike the operations above whose First
            // throws; if several rows share the number, the first one returned is used.
            var result = DbContext.St.ItemStockMaster
                .SetFilter(x => x.LotNo, FilterTypes.Equle, lotno)
                .GetOnlyItems().FirstOrDefault();

            return result;
        }

        /// <summary>
        /// 반품 처리(같은 로트, 입고큐티가 증가하여 입고처리) 
        /// </summary>
        public async Task<PelneZa.Core.Model.ST.ItemStockMaster> ReturnStockItemAsync(PelneZa.Core.Model.ST.ItemStockMaster stock, decimal qty, bool isBadLot, string userid)
        {
            // Posts a return into the same lot under code "R100" with qty, which must be positive.
            bool isBeginTrans = DbContext.Dac.IsBeginTran();

            string actCode = System.Guid.NewGuid().ToString().ToUpper();

            try
            {
                if (!isBeginTrans) DbContext.Dac.BeginTran();

                var source_item = DbContext.St.ItemStockMaster
                    .SetFilter(x => x.SmID, FilterTypes.Equle, stock.SmID)
                    .GetOnlyItems().First();

                if (source_item == null)
                    throw new Exception("StockItem(로트정보)가 없습니다.");

                if (qty <= 0.0M)
                    throw new Exception("0으로 처리할 수 없습니다.");

                // A bad return sets BadTypeCode "9000", which makes StockInOutUpdate mark the
                // whole lot bad. A good return clears the code; since StockInOutUpdate recomputes
                // IsBadStock from BadTypeCode, clearing it is what turns the lot good.
                if (isBadLot)
                {
                    source_item.IsBadStock = true;
                    source_item.IsGoodStock = false;
                    source_item.BadTypeCode = "9000";
                }
                else
                {
                    source_item.IsGoodStock = true;
                    source_item.BadTypeCode = null;
                }

                var newStock = await this.StockInOutUpdate(source_item, "R100", qty, actCode);

                if (!isBeginTrans) DbContext.Dac.Commit();

                return newStock;
            }
            catch (Exception)
            {
                if (!isBeginTrans) DbContext.Dac.RollBack();
                throw;
            }
        }

        /// <summary>
        /// 실사 처리(재고 정보는 실제 수량 <=> 설정 수량으로 치완)
        /// </summary>
        /// <param name="stock"></param>
        /// <param name="qty"></param>
        /// <param name="userid"></param>
        /// <returns></returns>
        public async Task<PelneZa.Core.Model.ST.ItemStockMaster> ActualStockItemAsync(PelneZa.Core.Model.ST.ItemStockMaster stock, decimal qty, bool isGoodQty, string userid, string badTypeCode = "9000")
        {
            // Posts a stock count under code "8000" with the counted qty; StockInOutUpdate also
            // resets TrueQty for this code.
            bool isBeginTrans = DbContext.Dac.IsBeginTran();

            string actCode = System.Guid.NewGuid().ToString().ToUpper();

            try
            {
                if (!isBeginTrans) DbContext.Dac.BeginTran();

                var source_item = DbContext.St.ItemStockMaster
                    .SetFilter(x => x.SmID, FilterTypes.Equle, stock.SmID)
                    .GetOnlyItems().First();

                if (source_item == null)
                    throw new Exception("StockItem(로트정보)가 없습니다.");

                // A good count stores an empty BadTypeCode, so the lot becomes good; otherwise
                // badTypeCode, "9000" by default, makes it bad.
                source_item.BadTypeCode = isGoodQty ? "" : badTypeCode;

                var newStock = await this.StockInOutUpdate(source_item, "8000", qty, actCode);

                if (!isBeginTrans) DbContext.Dac.Commit();

                return newStock;
            }
            catch (Exception)
            {
                if (!isBeginTrans) DbContext.Dac.RollBack();
                throw;
            }
        }

        /// <summary>
        /// 포장창고 입고(포장완료)
        /// </summary>
        // 다른 곳에서 호출 하고 있기 때문에 이 함수는 건드리지 않는다.
        public async Task<List<PelneZa.Core.Model.ST.ItemStockMaster>> CreateStockPackage(IEnumerable<PelneZa.Core.Model.ST.ItemStockMaster> stocks, decimal packQty, decimal boxQty, string userid)
        {
            // Packs packQty taken from the given lots into new box lots of at most boxQty each,
            // all copied from the first lot, and returns the stored boxes. Each box is received
            // with code "210" and then filled by "220" movements out of the source lots in their
            // given order.
            bool isBeginTrans = DbContext.Dac.IsBeginTran();

            string actCode = System.Guid.NewGuid().ToString().ToUpper();
            try
            {
                if (!isBeginTrans) DbContext.Dac.BeginTran();

                List<PelneZa.Core.Model.ST.ItemStockMaster> packStocks = new List<PelneZa.Core.Model.ST.ItemStockMaster>();
                // Adding 0.4999999 before rounding rounds the box count up: 25/10 = 2.5 gives
                // 2.9999999 and 3 boxes, while 20/10 = 2 gives 2.4999999 and 2 boxes. A boxQty of
                // 0 throws DivideByZeroException here, whereas GetBoxCount returns 0.
                var boxCount = (int)Math.Round((packQty / boxQty) + 0.4999999M, 0);

                // stocks must not be empty; First throws otherwise.
                var firstStock = stocks.First();

                decimal packLeftQty = packQty;

                // 재고 박스 모델 생성
                for (int cnt = 0; cnt < boxCount; cnt++)
                {

                    // 신 박스 모델에 대한 정보를 설정함.
                    var stock = CreateStockItem(firstStock);

                    // Each box takes boxQty until the remainder is smaller: 25 in boxes of 10
                    // gives 10, 10 and 5. stock.Qty is passed to StockInOutUpdate as the movement
                    // quantity when the call is made, so zeroing the new lot's Qty there does not
                    // lose it.
                    stock.Qty = packLeftQty > boxQty ? boxQty : packLeftQty;

                    packLeftQty -= stock.Qty;

                    // 입고처리 여기서 
                    var newStock = await StockInOutUpdate(stock, "210", stock.Qty, actCode, toWhCode: "4010");

                    // The box is reloaded by SmID, so the returned list holds stored copies rather
                    // than the objects StockInOutUpdate changed in memory.
                    var dbNewStock = DbContext.St.ItemStockMaster.SetFilter(x => x.SmID, FilterTypes.Equle, newStock.SmID).GetOnlyItems().First();

                    packStocks.Add(dbNewStock);

                    // outQty is what this box still needs, and each source lot gives min(its Qty,
                    // outQty). With sources of 6 and 7 and a box of 10, the first gives 6 and the
                    // second 4, leaving the second with 3.
                    decimal outQty = newStock.Qty;

                    foreach (var oldStock in stocks.ToList())
                    {
                        if (oldStock.Qty <= 0.0000M) continue;

                        decimal moveQty = oldStock.Qty > outQty ? outQty : oldStock.Qty;
                        outQty -= moveQty;

                        // Passing the box as master makes the "220" history row record the source
                        // lot as FrLotNo and the box as ToLotNo, which CancelStockPackage later
                        // queries.
                        var updateStock = await StockInOutUpdate(oldStock, "220", moveQty, actCode, newStock, null);

                        // The source's in-memory Qty is updated from the result, so the next box
                        // starts from what is left rather than from the quantity at the start.
                        oldStock.Qty = updateStock.Qty;
                    }

                    // Any amount not yet filled after all sources throws; the boxes and movements
                    // posted so far are undone only if this call began the transaction.
                    if (outQty > 0.0000M)
                    {
                        // 박스 만큼의 재고가 없이 진행됨.
                        throw new Exception("재고수량이 부족합니다.");
                    }
                }

                if (!isBeginTrans) DbContext.Dac.Commit();
                return packStocks;
            }
            catch (Exception)
            {
                if (!isBeginTrans) DbContext.Dac.RollBack();
                throw;
            }
        }

        //포장 테스트
        public async Task<List<PelneZa.Core.Model.ST.ItemStockMaster>> CreateStockPackageOnlyOneBox(IEnumerable<PelneZa.Core.Model.ST.ItemStockMaster> stocks, decimal packQty, decimal boxQty, string userid)
        {
            // Same flow as CreateStockPackage, but always with one box holding the whole packQty.
            bool isBeginTrans = DbContext.Dac.IsBeginTran();

            string actCode = System.Guid.NewGuid().ToString().ToUpper();
            try
            {
                if (!isBeginTrans) DbContext.Dac.BeginTran();

                List<PelneZa.Core.Model.ST.ItemStockMaster> packStocks = new List<PelneZa.Core.Model.ST.ItemStockMaster>();
                var boxCount = 1;
                var firstStock = stocks.First();

                decimal packLeftQty = packQty;

                // 재고 박스 모델 생성
                for (int cnt = 0; cnt < boxCount; cnt++)
                {

                    // 신 박스 모델에 대한 정보를 설정함.
                    var stock = CreateStockItem(firstStock);

                    stock.Qty = packLeftQty;

                    packLeftQty -= stock.Qty;

                    // 입고처리 여기서 
                    var newStock = await StockInOutUpdate(stock, "210", stock.Qty, actCode, toWhCode: "4010");

                    var dbNewStock = DbContext.St.ItemStockMaster.SetFilter(x => x.SmID, FilterTypes.Equle, newStock.SmID).GetOnlyItems().First();

                    packStocks.Add(dbNewStock);

                    decimal outQty = newStock.Qty;

                    foreach (var oldStock in stocks.ToList())
                    {
                        if (oldStock.Qty <= 0.0000M) continue;

                        decimal moveQty = oldStock.Qty > outQty ? outQty : oldStock.Qty;
                        outQty -= moveQty;

                        var updateStock = await StockInOutUpdate(oldStock, "220", moveQty, actCode, newStock, null);

                        oldStock.Qty = updateStock.Qty;
                    }

                    if (outQty > 0.0000M)
                    {
                        // 박스 만큼의 재고가 없이 진행됨.
                        throw new Exception("재고수량이 부족합니다.");
                    }
                }

                if (!isBeginTrans) DbContext.Dac.Commit();
                return packStocks;
            }
            catch (Exception)
            {
                if (!isBeginTrans) DbContext.Dac.RollBack();
                throw;
            }
        }

        /// <summary>
        /// 패키징 취소
        /// ST-212 <= ST-213
        /// </summary>
        /// <param name="stock"></param>
        /// <param name="userid"></param>
        /// <returns></returns>
        public async Task CancelStockPackage(PelneZa.Core.Model.ST.ItemStockMaster stock, string userid)
        {
            // Unpacks a box lot, using the "220" history rows whose ToLotNo is this box to find
            // the source lots and quantities. The box is posted out with "C210" for its full Qty.
            // Each source lot then gets its quantity back with "C220", with the box passed as
            // master so the history links run from the box to the lot.
            bool isBeginTrans = DbContext.Dac.IsBeginTran();

            string actCode = System.Guid.NewGuid().ToString().ToUpper();
            try
            {
                if (!isBeginTrans) DbContext.Dac.BeginTran();

                var packingItems = DbContext.St.ItemStockHistory.SetFilter(x => x.SdCode, FilterTypes.Equle, "220")
                    .SetFilter(x => x.ToLotNo, FilterTypes.Equle, stock.LotNo)
                    .GetOnlyItems();

                // The box must still hold exactly what was packed into it: rows of 6 and 4 into a
                // box of 10 pass, while a box reduced to 8 throws [ST-ERR001]. stock's own Qty is
                // used as passed, without reloading.
                decimal lotTotalQty = 0;

                foreach (var lot in packingItems)
                {
                    lotTotalQty += lot.Qty;
                }

                if (stock.Qty != lotTotalQty)
                {
                    throw new Exception("[ST-ERR001] 포장입고 수량이 변경되어, 포장취소 작업을 진행할 수 없습니다.");
                }

                await StockInOutUpdate(stock, "C210", stock.Qty, actCode);

                foreach (var lot in packingItems)
                {
                    // lot.StockItem must be loaded on each history row; it is the source lot that
                    // receives the quantity back.
                    await StockInOutUpdate(lot.StockItem, "C220", lot.Qty, actCode, stock);
                }

                if (!isBeginTrans) DbContext.Dac.Commit();
            }
            catch (Exception)
            {
                if (!isBeginTrans) DbContext.Dac.RollBack();
                throw;
            }
        }

        /// <summary>
        /// 포장수량을 계산하여 발생할 수 있는 카고 수량을 계산
        /// </summary>
        /// <param name="packQty"></param>
        /// <param name="boxQty"></param>
        /// <returns></returns>
        public int GetBoxCount(decimal packQty, decimal boxQty)
        {
            // Uses the same rounding as CreateStockPackage: 25 packed in boxes of 10 gives 3, and
            // 30 also gives 3. A boxQty of 0 returns 0 instead of dividing.
            if (boxQty == 0)
                return 0;
            else
                return (int)Math.Round((packQty / boxQty) + 0.4999999M, 0);

        }


        /// <summary>
        /// 제품 재고를 확인
        /// </summary>
        /// <param name="item"></param>
        /// <param name="routeItem"></param>
        /// <returns></returns>
        public async Task<decimal> FindDetailStock(PelneZa.Core.Model.MM.ItemMaster item, PelneZa.Core.Model.BS.GroupCodeItem routeItem)
        {
            // Asks dbo.USP_GET_STOCKQTY_WITH_ROUTEINFO for an item's stock at a route step, with
            // routeItem.CodeAttr01 as route master and routeItem.CodeValue as route detail.
            // Parameters are cleared first because Dac is shared. CommandType stays
            // StoredProcedure afterwards, which is why other methods set Text before their own
            // commands.
            DbContext.Dac.ClearParameter();
            DbContext.Dac.CommandText = "dbo.USP_GET_STOCKQTY_WITH_ROUTEINFO";
            DbContext.Dac.Command.CommandType = CommandType.StoredProcedure;
            DbContext.Dac.AddParameter("@V_COMCODE", item.ComCode);
            DbContext.Dac.AddParameter("@V_DIVCODE", item.DivCode);
            DbContext.Dac.AddParameter("@V_ITEMCODE", item.ItemCode);
            DbContext.Dac.AddParameter("@V_ROUTEMASTER", routeItem.CodeAttr01);
            DbContext.Dac.AddParameter("@V_ROUTEDETAIL", routeItem.CodeValue);
            var res = await DbContext.Dac.ExecuteScalarAsync();
            // Convert.ToDecimal turns a null scalar into 0.
            return Convert.ToDecimal(res);
        }

        /// <summary>
        /// 출하지시 기준 출하실적 생성
        /// </summary>
        public async Task<bool> CreateShimentResultWithOrder(Model.SD.ShipmentOrderMaster orderMaster, Model.SD.ShipmentOrderResultMaster resultMaster, EntityRepository<Model.SD.ShipmentOrderResultDetail> resultDetailSource, string custCode, string shipDate, string priceDate, string userName)
        {
            // Posts a shipment result for a shipment order. It creates or updates the order and
            // its result header and makes sure each result detail has an order detail. It then
            // saves each detail and ships or returns its lot through StockInOutUpdate. All of this
            // runs inside one transaction when none was open; it returns true on success, and
            // every failure is rethrown after rollback.
            bool isBeginTrans = DbContext.Dac.IsBeginTran();

            try
            {
                if (!isBeginTrans) DbContext.Dac.BeginTran();

                string actCode = System.Guid.NewGuid().ToString().ToUpper();

                // The first item of group CFG-SD-00 holds settings read below: CodeAttr04 and
                // CodeAttr06 name the numbering procedures for orders and results, and CodeAttr09
                // chooses how a quantity mismatch is split. With no such item, no numbers are
                // drawn and no split is done.
                var sdConfig = DbContext.Bs.GroupCodeItem
                    .SetFilter(x => x.GroupCode, FilterTypes.Equle, "CFG-SD-00")
                    .GetOnlyItems().FirstOrDefault();

                if (orderMaster.__IsNew)
                {
                    orderMaster.CreateUser = userName;
                    orderMaster.CreateDate = DateTime.Now;
                    orderMaster.Version = 1;
                    // shipDate and priceDate must be in yyyy-MM-dd form; any other form throws
                    // FormatException.
                    orderMaster.SomDate = DateTime.ParseExact(shipDate, "yyyy-MM-dd", CultureInfo.InvariantCulture);
                    orderMaster.SomPriceDate = DateTime.ParseExact(priceDate, "yyyy-MM-dd", CultureInfo.InvariantCulture);
                    orderMaster.CustCode = custCode;
                    DbContext.Sd.ShipmentOrderMaster.Add(orderMaster);

                    if (sdConfig != null)
                    {
                        DbContext.Dac.CommandText = string.Format("EXEC {0}", sdConfig.CodeAttr04);
                        DbContext.Dac.Command.CommandType = CommandType.Text;
                        orderMaster.SomNo = (string)DbContext.Dac.ExecuteScalar();
                    }
                }
                else
                {
                    // For an existing order the version is raised, and its stored result header
                    // replaces whatever resultMaster was passed in; when none exists, a new header
                    // is created below.
                    orderMaster.Version++;
                    resultMaster = DbContext.Sd.ShipmentOrderResultMaster
                        .SetFilter(x => x.SomID, FilterTypes.Equle, orderMaster.SomID)
                        .GetOnlyItems().FirstOrDefault();
                }

                if (resultMaster == null)
                {
                    var resultItem = DbContext.Sd.ShipmentOrderResultMaster.NewItem();
                    resultItem.CreateUser = userName;
                    resultItem.CreateDate = DateTime.Now;
                    resultItem.ComCode = orderMaster.ComCode;
                    resultItem.DivCode = orderMaster.DivCode;
                    // The new header's date comes from the order's SomDate, which must already
                    // have a value; shipDate overwrites it shortly after.
                    resultItem.SrmDate = orderMaster.SomDate.Value;
                    resultItem.CustCode = custCode;
                    DbContext.Sd.ShipmentOrderResultMaster.Add(resultItem);

                    if (sdConfig != null)
                    {
                        DbContext.Dac.CommandText = string.Format("EXEC {0}", sdConfig.CodeAttr06);
                        DbContext.Dac.Command.CommandType = CommandType.Text;
                        resultItem.SrmNo = (string)DbContext.Dac.ExecuteScalar();
                    }

                    resultMaster = resultItem;
                }

                if (orderMaster.IsUse == true)
                {
                    orderMaster.IsRemove = false;
                }

                orderMaster.SomStatus = "30";
                orderMaster.UpdateUser = userName;
                orderMaster.UpdateDate = DateTime.Now;
                orderMaster.SomDate = DateTime.ParseExact(shipDate, "yyyy-MM-dd", CultureInfo.InvariantCulture);
                orderMaster.SomPriceDate = DateTime.ParseExact(priceDate, "yyyy-MM-dd", CultureInfo.InvariantCulture);

                resultMaster.SrmDate = DateTime.ParseExact(shipDate, "yyyy-MM-dd", CultureInfo.InvariantCulture);
                resultMaster.SrmStatus = "30";
                resultMaster.UpdateUser = userName;
                resultMaster.UpdateDate = DateTime.Now;
                resultMaster.CustCode = orderMaster.CustCode;
                resultMaster.OrderMaster = orderMaster;

                // Saving the order repository assigns a new order's key. When the first save entry
                // is an insert, its SomID is used; otherwise the order's existing SomID is kept.
                var res = DbContext.Sd.ShipmentOrderMaster.Save();

                long somId = orderMaster.SomID;

                if (res.Count > 0 && res.First().SaveType == RxEntityChangeType.Insert)
                {
                    somId = res.First().Item.SomID;
                }

                resultMaster.SomID = somId;

                var resMaster = resultMaster;

                // 출하 대상 로트 확인
                int itemCount = 0;
                // New details without a lot or with zero quantity are dropped and the rest are
                // counted; if nothing remains, the shipment is refused with [MM0030]. Existing
                // details count even with zero quantity.
                foreach (var detail in resultDetailSource)
                {
                    if (detail.__IsNew && detail.StockItem == null)
                    {
                        resultDetailSource.Remove2(detail);
                    }
                    else if (detail.__IsNew && detail.Qty == 0M)
                    {
                        resultDetailSource.Remove2(detail);
                    }
                    else
                    {
                        itemCount++;
                    }
                }

                if (itemCount == 0)
                {
                    throw new Exception("[MM0030] 로트 수량 정보가 없습니다. 진행할 수 없습니다.");
                }

                // OrderProcQty is reset to 0 in memory for every order detail currently in the
                // context's repository with a positive OrderQty.
                foreach (var ordDetailReset in DbContext.Sd.ShipmentOrderDetail)
                {
                    if (ordDetailReset.OrderQty > 0M)
                    {
                        ordDetailReset.OrderProcQty = 0M;
                    }
                }

                // 출하지시 상세 정보 갱신
                foreach (var rsDetailItem in resultDetailSource.OrderByDescending(x => x.ItemID))
                {
                    if (rsDetailItem.__IsNew && rsDetailItem.StockItem == null)
                    {
                        resultDetailSource.Remove2(rsDetailItem);
                        continue;
                    }

                    // Each result detail is matched to an order detail by SodID and ItemID. A
                    // match only gets new update stamps. Without one, a new order detail is
                    // inserted with OrderQty and OrderProcQty equal to the result quantity, and
                    // the result detail is updated with its SodID. Details flagged __IsRemove get
                    // their SomID filled but are otherwise skipped here.
                    var ordDetail = DbContext.Sd.ShipmentOrderDetail
                        .SetFilter(x => x.SodID, FilterTypes.Equle, rsDetailItem.SodID)
                        .SetFilter(x => x.ItemID, FilterTypes.Equle, rsDetailItem.ItemID)
                        .GetOnlyItems().FirstOrDefault();

                    if (rsDetailItem.SomID == 0) rsDetailItem.SomID = somId;

                    if (rsDetailItem.__IsRemove) continue;

                    if (ordDetail != null)
                    {
                        ordDetail.UpdateUser = userName;
                        ordDetail.UpdateDate = DateTime.Now;
                        await DbContext.Sd.ShipmentOrderDetail.OnlyEntityUpdate(ordDetail);
                    }
                    else
                    {
                        var addOrdDetail = DbContext.Sd.ShipmentOrderDetail.NewItem();
                        addOrdDetail.ModelRaiseEvent();
                        addOrdDetail.Version = 1;
                        addOrdDetail.OrderProcLeftQty = 0M;
                        addOrdDetail.OrderProcWaitQty = 0M;
                        addOrdDetail.OrderProcWaitLeftQty = 0M;
                        addOrdDetail.IsUse = true;
                        addOrdDetail.IsRemove = false;
                        addOrdDetail.CreateUser = userName;
                        addOrdDetail.CreateDate = DateTime.Now;
                        addOrdDetail.SomID = somId;
                        addOrdDetail.SpdID = 0;
                        addOrdDetail.ItemCode = rsDetailItem.ItemCode;
                        addOrdDetail.ItemID = rsDetailItem.ItemID;
                        addOrdDetail.OrderQty = rsDetailItem.Qty;
                        addOrdDetail.OrderProcQty = rsDetailItem.Qty;
                        addOrdDetail.UpdateUser = userName;
                        addOrdDetail.UpdateDate = DateTime.Now;

                        var insertedDetail = await DbContext.Sd.ShipmentOrderDetail.OnlyEntityInsert(addOrdDetail);
                        rsDetailItem.SodID = insertedDetail.SodID;
                        await DbContext.Sd.ShipmentOrderResultDetail.OnlyEntityUpdate(rsDetailItem);
                    }
                }

                // A result header still marked new gets its creation stamps and, when settings are
                // present, a number before it is inserted or updated.
                if (resultMaster.__IsNew)
                {
                    resultMaster.CreateDate = DateTime.Now;
                    resultMaster.CreateUser = userName;

                    if (sdConfig != null)
                    {
                        DbContext.Dac.CommandText = string.Format("EXEC {0}", sdConfig.CodeAttr06);
                        DbContext.Dac.Command.CommandType = CommandType.Text;
                        resultMaster.SrmNo = (string)DbContext.Dac.ExecuteScalar();
                    }
                }

                resMaster = resultMaster;
                resMaster.CustCode = resultMaster.OrderMaster.CustCode;
                resMaster.UpdateDate = DateTime.Now;
                resMaster.UpdateUser = userName;
                resMaster.SrmStatus = "30";

                // The returned header supplies SrmID and SrmNo to the new details below.
                resMaster = await DbContext.Sd.ShipmentOrderResultMaster.OnlyEntityInsertOrUpdate(resMaster);

                List<PelneZa.Core.Model.ST.ItemStockMaster> stockList = new List<PelneZa.Core.Model.ST.ItemStockMaster>();

                // 출하실적 상세 저장 및 재고 출고
                foreach (var detail in resultDetailSource)
                {
                    if (detail.__IsNew && detail.StockItem == null)
                    {
                        resultDetailSource.Remove2(detail);
                        continue;
                    }

                    if (detail.__IsNew)
                    {
                        detail.SrdNo = resMaster.SrmNo;
                        detail.SrmID = resMaster.SrmID;
                        detail.SomID = somId;

                        // A detail without a SodID takes the order detail of the same item in this
                        // order.
                        if (detail.SodID == 0)
                        {
                            detail.SodID = DbContext.Sd.ShipmentOrderDetail
                                .SetFilter(x => x.ItemID, FilterTypes.Equle, detail.ItemID)
                                .SetFilter(x => x.SomID, FilterTypes.Equle, somId)
                                .GetOnlyItems().FirstOrDefault().SodID;
                        }

                        detail.CreateUser = resMaster.CreateUser;
                        detail.CreateDate = resMaster.CreateDate;
                    }

                    detail.CustCode = resMaster.CustCode;
                    detail.UpdateUser = resMaster.UpdateUser;
                    detail.UpdateDate = resMaster.UpdateDate;
                    detail.IsSalesCompleted = true;
                    detail.RlsQty = detail.Qty;
                    // Sales price is the released quantity times the model price when a model is
                    // set, otherwise times the item's selling price; 5 units at 1200 give 6000.
                    detail.SalesPrice = detail.ItemModelItem != null ? detail.RlsQty * detail.ItemModelItem.ItemPrice : detail.RlsQty * detail.Item.ItemSePrice;

                    if (detail.__IsNew)
                    {
                        // A new detail's lot must still hold stock; the lot is then reloaded by
                        // LotNo among rows not removed.
                        if (detail.StockItem.Qty == 0.0M)
                        {
                            throw new Exception("[MM0030] 로트 수량 정보가 없습니다. 진행할 수 없습니다.");
                        }

                        var stock = DbContext.St.ItemStockMaster
                            .SetFilter(x => x.IsRemove, FilterTypes.Equle, false)
                            .SetFilter(x => x.LotNo, FilterTypes.Equle, detail.LotNo)
                            .GetOnlyItems().First();

                        // When CodeAttr09 is set and the detail quantity differs from the lot's, a
                        // detail quantity below the lot's throws, so only a larger one continues.
                        // Example with lot 8 and detail 10: under "TRUE" (any case) the detail is
                        // cut to 8, 8 is split into a new lot, and that lot is shipped with "100"
                        // and recorded on the detail. Otherwise the surplus 2 is split off, the
                        // detail is cut to 8, and the detail's StockItem is shipped with 8.
                        if (sdConfig != null && sdConfig.CodeAttr09 != null && detail.Qty != detail.StockItem.Qty)
                        {
                            if (detail.Qty < detail.StockItem.Qty)
                            {
                                throw new Exception("[MM0030] 출하 수량이 너무 많습니다. 진행할 수 없습니다.");
                            }

                            if (sdConfig.CodeAttr09.ToUpper() == "TRUE")
                            {
                                detail.Qty = detail.StockItem.Qty;
                                detail.RlsQty = detail.Qty;

                                stock = await DbContext.St.DataManager.SplitStockItem(stock, detail.StockItem.Qty, userName);
                                detail.LotNo = stock.LotNo;
                                detail.SalesPrice = detail.ItemModelItem != null ? detail.RlsQty * detail.ItemModelItem.ItemPrice : detail.RlsQty * detail.Item.ItemSePrice;

                                var resDetail = DbContext.Sd.ShipmentOrderResultDetail.OnlyEntityInsertOrUpdate(detail).Result;

                                await DbContext.St.DataManager.StockInOutUpdate(stock, "100", detail.StockItem.Qty, actCode, resMaster, resDetail);

                                var resStock = DbContext.St.ItemStockMaster
                                    .SetFilter(x => x.IsRemove, FilterTypes.Equle, false)
                                    .SetFilter(x => x.LotNo, FilterTypes.Equle, resDetail.LotNo)
                                    .GetOnlyItems().First();

                                stockList.Add(resStock);
                            }
                            else
                            {
                                decimal newQty = detail.Qty - detail.StockItem.Qty;
                                detail.Qty = detail.StockItem.Qty;
                                detail.RlsQty = detail.Qty;

                                stock = await DbContext.St.DataManager.SplitStockItem(stock, newQty, userName);
                                detail.SalesPrice = detail.ItemModelItem != null ? detail.RlsQty * detail.ItemModelItem.ItemPrice : detail.RlsQty * detail.Item.ItemSePrice;

                                var resDetail = DbContext.Sd.ShipmentOrderResultDetail.OnlyEntityInsertOrUpdate(detail).Result;

                                await DbContext.St.DataManager.StockInOutUpdate(detail.StockItem, "100", detail.StockItem.Qty, actCode, resMaster, resDetail);

                                stockList.Add(stock);
                            }
                        }
                        else
                        {
                            // Without a mismatch the detail is saved and its lot shipped with code
                            // "100" for the detail quantity, with the result header and detail
                            // passed as the history source.
                            detail.SalesPrice = detail.ItemModelItem != null ? detail.RlsQty * detail.ItemModelItem.ItemPrice : detail.RlsQty * detail.Item.ItemSePrice;

                            var resDetail = DbContext.Sd.ShipmentOrderResultDetail.OnlyEntityInsertOrUpdate(detail).Result;

                            await DbContext.St.DataManager.StockInOutUpdate(detail.StockItem, "100", detail.Qty, actCode, resMaster, resDetail);
                        }
                    }
                    else if (detail.__IsRemove)
                    {
                        // A removed detail is flagged removed and unused and then saved, and its
                        // lot gets the quantity back through code "C100".
                        detail.IsRemove = true;
                        detail.IsUse = false;

                        var resDetail = DbContext.Sd.ShipmentOrderResultDetail.OnlyEntityUpdate(detail).Result;

                        await DbContext.St.DataManager.StockInOutUpdate(detail.StockItem, "C100", detail.Qty, actCode, resMaster, resDetail);
                    }

                    // After each detail, SD.USP_ORDER_DTL_UPDATE_I runs with the detail's SodID.
                    // CommandType is then set back to Text because later commands on the shared
                    // Dac are text.
                    DbContext.Dac.CommandText = "SD.USP_ORDER_DTL_UPDATE_I";
                    DbContext.Dac.Command.CommandType = CommandType.StoredProcedure;
                    DbContext.Dac.ClearParameter();
                    DbContext.Dac.AddParameter("@p1", detail.SodID);
                    DbContext.Dac.ExecuteNonQuery();
                    DbContext.Dac.Command.CommandType = CommandType.Text;
                }

                if (!isBeginTrans) DbContext.Dac.Commit();
                return true;
            }
            catch (Exception)
            {
                if (!isBeginTrans) DbContext.Dac.RollBack();
                throw;
            }
        }

        /// <summary>
        /// 정보에 따른 포장처리
        /// </summary>
        public async Task<PelneZa.Core.Model.ST.ItemStockMaster> CreateStockPackageII(IEnumerable<PelneZa.Core.Model.ST.ItemStockMaster> stocks, decimal packQty, decimal boxQty, string userid)
        {
            // Packs all of packQty into one box lot copied from the first source. The box is
            // received under "210" and filled by "220" movements in source order, and the stored
            // box is returned.
            bool isBeginTrans = DbContext.Dac.IsBeginTran();

            string actCode = System.Guid.NewGuid().ToString().ToUpper();
            try
            {
                if (!isBeginTrans) DbContext.Dac.BeginTran();

                var firstStock = stocks.First();

                // 신 박스 모델에 대한 정보를 설정함.
                var stock = CreateStockItem(firstStock);

                // 포장에 사용된 생산로트를 모두 나열되도록 처리
                stock.Qty = packQty;
                // Attr05 of the box lists the sources' Attr05 values joined with commas, oldest
                // BsFullDate first; sources "A" then "B" by date give "A,B".
                stock.Attr05 = string.Join(",", stocks.OrderBy(x => x.BsFullDate).Select(x => x.Attr05));

                // 입고처리 여기서 
                var newStock = await StockInOutUpdate(stock, "210", stock.Qty, actCode, toWhCode: "4010");

                var packStock = DbContext.St.ItemStockMaster.SetFilter(x => x.SmID, FilterTypes.Equle, newStock.SmID).GetOnlyItems().First();

                decimal outQty = newStock.Qty;

                foreach (var oldStock in stocks.ToList())
                {
                    if (oldStock.Qty <= 0.0000M) continue;

                    decimal moveQty = oldStock.Qty > outQty ? outQty : oldStock.Qty;
                    outQty -= moveQty;

                    var updateStock = await StockInOutUpdate(oldStock, "220", moveQty, actCode, newStock, null);

                    oldStock.Qty = updateStock.Qty;
                }

                // 박스 만큼의 재고가 없이 진행됨.
                if (outQty > 0.0000M)
                {
                    // A shortfall after all sources throws and, if this call began the
                    // transaction, undoes the box and the movements posted so far.
                    throw new Exception("재고수량이 부족합니다.");
                }

                if (!isBeginTrans) DbContext.Dac.Commit();
                return packStock;
            }
            catch (Exception)
            {
                if (!isBeginTrans) DbContext.Dac.RollBack();
                throw;
            }
        }
    }
}
