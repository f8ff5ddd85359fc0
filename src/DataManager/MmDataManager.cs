/*
 * Carries out the material side of the program against one shared DbContext. It copies item
 * masters into history rows, walks BOM trees downward and upward, and posts stock receipts,
 * issues, production moves and their cancellations through
 * DbContext.St.DataManager.StockInOutUpdate, each posting tagged with a posting code and an action
 * code made from a fresh upper-case GUID. The save methods open a transaction on DbContext.Dac,
 * write master and detail rows, and then call the posting methods, some through
 * DbContext.Mm.DataManager, so an exception anywhere rolls the save back. The posting methods open
 * no transaction of their own and rely on their caller's. Document and lot numbers come from
 * stored procedures whose names are read from configuration rows and run with EXEC.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using PelneZa.Core.DB;
using PelneZa.Core.Model.MM;
using PelneZa.Core.Model.PP;
using PelneZa.Core.Model.ST;
using PelneZa.Core.Model.QM;
using Wavegram.RxControls;
using Wavegram.RxControls.Data;
using Wavegram.RxControls.Data.Entity;
using Wavegram.RxEntityFramework;
using PelneZa.Core.Model.BS;
using PelneZa.Core.Model.SD;

namespace PelneZa.Core.DataManager
{
    public class MmDataManager
    {
        #region # fields & properties...

        /// <summary>
        /// Every method reads and writes through this context, and the constructor leaves it unset,
        /// so it has to be assigned before use. DbContext.Dac carries the transaction that the save
        /// methods begin, commit and roll back.
        /// </summary>
        public DbContext DbContext { get; set; }
        #endregion

        #region # constructor...
        /// <summary>
        /// Does no work; all state comes from the DbContext property.
        /// </summary>
        public MmDataManager()
        {

        }
        #endregion

        #region # methods...

        #region DB방식

        /// <summary>
        /// Builds a history row that mirrors the given item master field by field, adds it to the
        /// history repository and saves at once. It returns the Item of the first entry that Save
        /// reports. CreateDate and UpdateDate are read with .Value, so an item whose dates are
        /// still null makes this throw InvalidOperationException before anything is added.
        /// </summary>
        public ItemMasterHistory AddItemMasterHistory(ItemMaster item)
        {
            // NewItem only creates the row; the row is not part of the repository until the Add
            // call below.
            var history_item = DbContext.Mm.ItemMasterHistory.NewItem();

            history_item.ComCode = item.ComCode;
            history_item.DivCode = item.DivCode;
            history_item.ItemID = item.ItemID;
            history_item.Version = item.Version;
            history_item.ItemCode = item.ItemCode;
            history_item.ItemName = item.ItemName;
            history_item.ItemType = item.ItemType;
            history_item.ItemSpec = item.ItemSpec;
            history_item.ItemUnit = item.ItemUnit;
            history_item.WhCode = item.WhCode;
            history_item.ItemOpCode = item.ItemOpCode;
            history_item.ItemStockInType = item.ItemStockInType;
            history_item.ItemStockOutType = item.ItemStockOutType;
            history_item.ItemOrderPolicyType = item.ItemOrderPolicyType;
            history_item.ItemPrPrice = item.ItemPrPrice;
            history_item.ItemSePrice = item.ItemSePrice;
            history_item.ItemRmdLotSize = item.ItemRmdLotSize;
            history_item.ItemScrapQty = item.ItemScrapQty;
            history_item.IsUseExUnit = item.IsUseExUnit;
            history_item.ItemExUnit = item.ItemExUnit;
            history_item.ItemExFunc = item.ItemExFunc;
            history_item.ItemQcCheck01 = item.ItemQcCheck01;
            history_item.ItemQcCheck02 = item.ItemQcCheck02;
            history_item.ItemQcCheck03 = item.ItemQcCheck03;
            history_item.ItemQcCheck04 = item.ItemQcCheck04;
            history_item.ItemQcCheck05 = item.ItemQcCheck05;
            history_item.ItemCT = item.ItemCT;
            history_item.ItemAttr01 = item.ItemAttr01;
            history_item.ItemAttr02 = item.ItemAttr02;
            history_item.ItemAttr03 = item.ItemAttr03;
            history_item.ItemAttr04 = item.ItemAttr04;
            history_item.ItemAttr05 = item.ItemAttr05;
            history_item.ItemAttr06 = item.ItemAttr06;
            history_item.ItemAttr07 = item.ItemAttr07;
            history_item.ItemAttr08 = item.ItemAttr08;
            history_item.ItemAttr09 = item.ItemAttr09;
            history_item.ItemAttr10 = item.ItemAttr10;
            history_item.ItemAttr11 = item.ItemAttr11;
            history_item.ItemAttr12 = item.ItemAttr12;
            history_item.ItemAttr13 = item.ItemAttr13;
            history_item.Remark = item.Remark;
            history_item.IsUse = item.IsUse;
            history_item.IsRemove = item.IsRemove;
            history_item.CreateDate = item.CreateDate.Value;
            history_item.CreateUser = item.CreateUser;
            history_item.UpdateDate = item.UpdateDate.Value;
            history_item.UpdateUser = item.UpdateUser;
            history_item.SafetyStockQty = item.SafetyStockQty;
            
            // 검사항목
            history_item.ItemDeAttr01 = item.ItemDeAttr01;
            history_item.ItemDeAttr02 = item.ItemDeAttr02;
            history_item.ItemDeAttr03 = item.ItemDeAttr03;
            history_item.ItemDeAttr04 = item.ItemDeAttr04;
            history_item.ItemDeAttr05 = item.ItemDeAttr05;

            history_item.LinkItemID = item.LinkItemID;
            history_item.LinkItemCode = item.LinkItemCode;

            history_item.ItemDeUnit01 = item.ItemDeUnit01;
            history_item.ItemDeUnit02 = item.ItemDeUnit02;
            history_item.ItemDeUnit03 = item.ItemDeUnit03;
            history_item.ItemDeUnit04 = item.ItemDeUnit04;
            history_item.ItemDeUnit05 = item.ItemDeUnit05;

            // The row is queued here and written by the Save on the next line. No transaction is
            // begun in this method.
            DbContext.Mm.ItemMasterHistory.Add(history_item);
            return DbContext.Mm.ItemMasterHistory.Save().First().Item;
        }
        #endregion

        #region BOM CALCULATE

        /// <summary>
        /// Returns the whole tree below parentItem as a flat, depth-first list. The first call
        /// (bomItems null) seeds the list with a level-0 entry for the root, and each recursive
        /// call appends a BOM row and then that row's own children. For a root A whose single BOM
        /// row points to B, and B's row to C, the result is [A at 0, A→B row at 1, B→C row at 2].
        /// Returns null only when parentItem is null.
        /// </summary>
        public IEnumerable<BomMaster> GetItemMasterWithBomMaster(ItemMaster parentItem, int level = 0, List<BomMaster> bomItems = null)
        {
            if (parentItem == null)
                return null;
            if (bomItems == null)
            {
                bomItems = new List<BomMaster>();
                BomMaster firstItem = new BomMaster()
                {
                    Item = parentItem,
                    DisplayLevel = 0
                };
                bomItems.Add(firstItem);
            }
            // level counts nesting. The root call raises 0 to 1 for its direct children, and every
            // recursive call passes its own level down and raises it again.
            level++;

            // Guards against cycles. With A→B and B→A in the BOM the recursion would never end, so
            // the call that would reach level 65 throws with the offending item code instead.
            // Trees deeper than 64 levels are rejected the same way.
            if (level > 64)
                throw new Exception(string.Format("BOM 데이터에서 순환루프가 발생되었거나, 단계가 지나치게 많습니다. ({0})", parentItem.ItemCode));
            var lv1List = Get_Lv1_BomMaster(parentItem);
            foreach (var item in lv1List)
            {
                // DisplayLevel is written onto the fetched BOM row object itself, so callers see
                // the depth on the same instances that were loaded.
                item.DisplayLevel = level;
                bomItems.Add(item);
                // The recursive result is ignored because the nested call appends to the same list
                // instance that this frame returns.
                GetItemMasterWithBomMaster(item.Item, level, bomItems);
            }
            return bomItems;
        }

        /// <summary>
        /// Mirror of GetItemMasterWithBomMaster that climbs instead of descending. The seed entry
        /// is the child item, and each step loads the BOM rows that use this item as a component
        /// and recurses into each row's ParentItem. For C used in B and B used in A, the list is [C
        /// at 0, B→C row at 1, A→B row at 2].
        /// </summary>
        public IEnumerable<BomMaster> GetItemMasterWithBomMasterReverse(ItemMaster childItem, int level = 0, List<BomMaster> bomItems = null)
        {
            if (childItem == null)
                return null;
            if (bomItems == null)
            {
                bomItems = new List<BomMaster>();
                BomMaster firstItem = new BomMaster()
                {
                    Item = childItem,
                    DisplayLevel = 0
                };
                bomItems.Add(firstItem);
            }
            level++;

            // Same 64-level cutoff as the downward walk, raised when a where-used chain loops back
            // on itself.
            if (level > 64)
                throw new Exception(string.Format("BOM 데이터에서 순환루프가 발생되었거나, 단계가 지나치게 많습니다. ({0})", childItem.ItemCode));
            var lv1List = Get_Lv1_BomMasterReverse(childItem);
            foreach (var item in lv1List)
            {
                item.DisplayLevel = level;
                bomItems.Add(item);
                // Walks upward through ParentItem. If a row's ParentItem is null, the nested call
                // returns null at once and this row stays a leaf.
                GetItemMasterWithBomMasterReverse(item.ParentItem, level, bomItems);
            }
            return bomItems;
        }

        /// <summary>
        /// Loads the direct children of one item: active, not-removed BOM rows whose ParentItemID
        /// equals the item's ID. parentItem must not be null here, since its ItemID is read to
        /// build the filter.
        /// </summary>
        public IEnumerable<BomMaster> Get_Lv1_BomMaster(ItemMaster parentItem)
        {
            return DbContext.Mm.BomMaster.SetFilter(x => x.ParentItemID, FilterTypes.Equle, parentItem.ItemID).SetFilter(x => x.IsUse, FilterTypes.Equle, true).SetFilter(x => x.IsRemove, FilterTypes.Equle, false).GetOnlyItems();
        }

        /// <summary>
        /// Loads direct where-used rows: active, not-removed BOM rows whose ItemID, the component
        /// side, equals the child's ID.
        /// </summary>
        public IEnumerable<BomMaster> Get_Lv1_BomMasterReverse(ItemMaster childItem)
        {
            return DbContext.Mm.BomMaster.SetFilter(x => x.ItemID, FilterTypes.Equle, childItem.ItemID).SetFilter(x => x.IsUse, FilterTypes.Equle, true).SetFilter(x => x.IsRemove, FilterTypes.Equle, false).GetOnlyItems();
        }

        /// <summary>
        /// Same depth-first flattening as GetItemMasterWithBomMaster, but over the SimulBomMaster
        /// table. No DisplayLevel is stamped, so level serves only the 64-level cycle guard and
        /// callers cannot read a row's nesting from the result.
        /// </summary>
        public IEnumerable<SimulBomMaster> GetItemMasterWithBomMaster2(ItemMaster parentItem, int level = 0, List<SimulBomMaster> bomItems = null)
        {
            if (parentItem == null)
                return null;
            if (bomItems == null)
            {
                bomItems = new List<SimulBomMaster>();
                SimulBomMaster firstItem = new SimulBomMaster()
                {
                    Item = parentItem
                };
                bomItems.Add(firstItem);
            }
            level++;
    
            if (level > 64)
                throw new Exception(string.Format("BOM 데이터에서 순환루프가 발생되었거나, 단계가 지나치게 많습니다. ({0})", parentItem.ItemCode));
            var lv1List = Get_Lv1_BomMaster2(parentItem);
            foreach (var item in lv1List)
            {
                bomItems.Add(item);
                GetItemMasterWithBomMaster2(item.Item, level, bomItems);
            }
            return bomItems;
        }

        /// <summary>
        /// Upward walk over SimulBomMaster that follows ParentItem like
        /// GetItemMasterWithBomMasterReverse, again without stamping levels.
        /// </summary>
        public IEnumerable<SimulBomMaster> GetItemMasterWithBomMasterReverse2(ItemMaster childItem, int level = 0, List<SimulBomMaster> bomItems = null)
        {
            if (childItem == null)
                return null;
            if (bomItems == null)
            {
                bomItems = new List<SimulBomMaster>();
                SimulBomMaster firstItem = new SimulBomMaster()
                {
                    Item = childItem
                };
                bomItems.Add(firstItem);
            }
            level++;
            
            if (level > 64)
                throw new Exception(string.Format("BOM 데이터에서 순환루프가 발생되었거나, 단계가 지나치게 많습니다. ({0})", childItem.ItemCode));
            var lv1List = Get_Lv1_BomMasterReverse2(childItem);
            foreach (var item in lv1List)
            {
                bomItems.Add(item);
                GetItemMasterWithBomMasterReverse2(item.ParentItem, level, bomItems);
            }
            return bomItems;
        }

        /// <summary>
        /// Direct children from SimulBomMaster, filtered the same way as Get_Lv1_BomMaster.
        /// </summary>
        public IEnumerable<SimulBomMaster> Get_Lv1_BomMaster2(ItemMaster parentItem)
        {
            return DbContext.Mm.SimulBomMaster.SetFilter(x => x.ParentItemID, FilterTypes.Equle, parentItem.ItemID).SetFilter(x => x.IsUse, FilterTypes.Equle, true).SetFilter(x => x.IsRemove, FilterTypes.Equle, false).GetOnlyItems();
        }

        /// <summary>
        /// Direct where-used rows from SimulBomMaster, matched on the component ItemID.
        /// </summary>
        public IEnumerable<SimulBomMaster> Get_Lv1_BomMasterReverse2(ItemMaster childItem)
        {
            return DbContext.Mm.SimulBomMaster.SetFilter(x => x.ItemID, FilterTypes.Equle, childItem.ItemID).SetFilter(x => x.IsUse, FilterTypes.Equle, true).SetFilter(x => x.IsRemove, FilterTypes.Equle, false).GetOnlyItems();
        }

        #endregion

        #region Stock

        /// <summary>
        /// detailItem.Item must be loaded, because the warehouse comes from the item master's home
        /// WhCode rather than from the detail.
        /// </summary>
        public IEnumerable<ItemStockMaster> Get_ItemStock_Qty(ProductResultDetail detailItem)
        {
            // This returns the lots of the item in the item's home warehouse whose quantity is
            // zero or more.
            return DbContext.St.ItemStockMaster.SetFilter(x => x.ItemID, FilterTypes.Equle, detailItem.ItemID)
                                                .SetFilter(x => x.WhCode, FilterTypes.Equle, detailItem.Item.WhCode)
                                                .SetFilter(x => x.Qty, FilterTypes.ndOver, 0).GetOnlyItems();
        }

        /// <summary>
        /// Same lot query as Get_ItemStock_Qty, except that the warehouse is the detail's FrWhCode.
        /// It therefore looks where the detail says the material comes from, not in the item's home
        /// warehouse.
        /// </summary>
        public IEnumerable<ItemStockMaster> GetItemStockQty(ProductResultDetail detailItem)
        {
            return DbContext.St.ItemStockMaster.SetFilter(x => x.ItemID, FilterTypes.Equle, detailItem.ItemID)
                                                .SetFilter(x => x.WhCode, FilterTypes.Equle, detailItem.FrWhCode)
                                                .SetFilter(x => x.Qty, FilterTypes.ndOver, 0).GetOnlyItems();
        }
        #endregion

        #region StockIn Master

        /// <summary>
        /// Posts a receipt for each detail. A new stock lot is created from the detail, dated with
        /// the master's StockDate, and posted under code "110" with the detail's Qty. The resulting
        /// LotNo and stock object are written back onto the detail and the detail row is updated,
        /// so afterwards each detail points at the lot made for it. No transaction is begun here;
        /// CreateStockInSave calls this inside its own.
        /// </summary>
        public async Task CreateItemStockMasterFromStockInAsync(ItemStockInMaster master, IEnumerable<ItemStockInDetail> details, string userid, Action<int, string> eventHanddler = null)
        {
            try
            {
                // One GUID per call, not per detail, so all postings made by this call share an
                // action code and can be found together in the stock history.
                var act_code = Guid.NewGuid().ToString().ToUpper();
                int cnt = 0;
                foreach (var item in details)
                {
                    item.MasterItem = master;
                    var stock = DbContext.St.DataManager.CreateStockItem(item);
                    // Progress is reported before and after each detail. With three details the
                    // handler sees 0/3, 1/3, 1/3, 2/3, 2/3, 3/3. details.Count() enumerates the
                    // sequence again on each report.
                    eventHanddler?.Invoke(cnt, $"StockInOutUpdate {cnt} / {details.Count()}");
                    stock.BsDate = master.StockDate;
                    stock.BsFullDate = master.StockDate;
                    // The task's result is not used; the LotNo read next comes from the same stock
                    // object that was passed in.
                    await DbContext.St.DataManager.StockInOutUpdate(stock, "110", item.Qty, act_code, master, item);
                    item.LotNo = stock.LotNo;
                    item.StockItem = stock;
                    // Persists the LotNo and StockItem link on the detail, so
                    // RemoveItemStockMasterFromStockIn can later find the lot by the detail's
                    // LotNo.
                    await DbContext.Mm.ItemStockInDetail.OnlyEntityUpdate(item);
                    await Task.Delay(5);
                    cnt++;
                    eventHanddler?.Invoke(cnt, $"StockInOutUpdate {cnt} / {details.Count()}");
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// 입고품 입고 처리 (1로트에 1품목 - 현재만 가능)
        /// </summary>
        /// <param name="master"></param>
        /// <param name="details"></param>
        public async Task<List<ItemStockMaster>> CreateItemStockMasterFromItemReceipt(ItemReceiptMaster master, IEnumerable<ItemReceiptDetail> details)
        {
            try
            {
                // Every detail produces its own lot, but each lot is built from the receipt master
                // and posted under "110" with master.ReceiptQty, so two details give two lots that
                // each hold ReceiptQty. The returned list holds the stock objects that
                // StockInOutUpdate hands back, in detail order.
                var act_code = Guid.NewGuid().ToString().ToUpper();
                List<ItemStockMaster> stockItems = new List<ItemStockMaster>();
                foreach (var item in details)
                {
                    // Copies the master's item onto the detail before posting, replacing whatever
                    // item the detail held.
                    item.Item = master.Item;
                    var stock = DbContext.St.DataManager.CreateStockItem(master);
                    stock.BsDate = master.ReceiptStartDate;
                    stock.BsFullDate = master.ReceiptStartDate;

                    // Unlike CreateItemStockMasterFromStockInAsync, this method keeps the stock
                    // returned by StockInOutUpdate, and that object is what goes into the result
                    // list.
                    stock = await DbContext.St.DataManager.StockInOutUpdate(stock, "110", master.ReceiptQty, act_code, master, item);

                    await Task.Delay(5);

                    stockItems.Add(stock);
                }

                return stockItems;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Reverses stock-in postings. For each detail, the lot named by its LotNo is loaded (First
        /// throws if none matches), checked to still hold at least the detail's Qty, and posted
        /// under "C110" for that Qty. A lot received with 20 and since cut to 15 throws; if it
        /// still holds 20, 20 is posted back.
        /// </summary>
        public async Task RemoveItemStockMasterFromStockIn(ItemStockInMaster master, IEnumerable<ItemStockInDetail> details, string userid)
        {
            try
            {
                var act_code = Guid.NewGuid().ToString().ToUpper();
                foreach (var item in details)
                {
                    var stock = DbContext.St.ItemStockMaster.SetFilter(x => x.LotNo, FilterTypes.Equle, item.LotNo).GetOnlyItems().First();
                    // A lot that has already been partly consumed cannot be un-received. The
                    // exception ends the loop, and the reversals already made for earlier details
                    // go only when the caller rolls back.
                    if (stock.Qty < item.Qty)
                    {
                        throw new Exception("입고수량이 부족합니다. 입고취소가 실패하였습니다.");
                    }

                    await DbContext.St.DataManager.StockInOutUpdate(stock, "C110", item.Qty, act_code, master, item);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// # 입고품 입고 취소 처리 (1로트에 1품목 - 현재만 가능)
        /// </summary>
        /// <param name="master"></param>
        /// <param name="details"></param>
        public async Task RemoveItemStockMasterFromStockItemReceipt(ItemReceiptMaster master, IEnumerable<ItemReceiptDetail> details, string userid)
        {
            try
            {
                // Receipt-side cancel. The check compares the lot with the master's ReceiptQty,
                // while the "C110" posting uses the lot's current Qty, so the whole remaining lot
                // is reversed. A lot of 40 against a ReceiptQty of 40 is posted for 40; a lot of
                // 30 throws.
                var act_code = Guid.NewGuid().ToString().ToUpper();
                foreach (var item in details)
                {
                    var stock = DbContext.St.ItemStockMaster.SetFilter(x => x.LotNo, FilterTypes.Equle, item.LotNo).GetOnlyItems().First();
                    if (stock.Qty < master.ReceiptQty)
                    {
                        throw new Exception("입고수량이 부족합니다. 입고취소가 실패하였습니다.");
                    }

                    await DbContext.St.DataManager.StockInOutUpdate(stock, "C110", stock.Qty, act_code, master, item);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion

        #region StockOut Master

        /// <summary>
        /// Issues stock for each detail. The detail's lot must exist, hold at least the detail's
        /// Qty and not be flagged IsEmpty; it is then posted under "120" for the detail's Qty. The
        /// checks run per detail in order, so a failure on the third detail leaves the first two
        /// posted until the caller rolls back. The optional handler is called once after each
        /// detail, e.g. 1/2 then 2/2.
        /// </summary>
        public async Task CreateItemStockMasterFromStockOut(ItemStockOutMaster master, IEnumerable<ItemStockOutDetail> details, string userid, Action<int,string> eventHanddler = null)
        {
            try
            {
                var act_code = Guid.NewGuid().ToString().ToUpper();
                int cnt = 0;
                foreach (var item in details)
                {
                    var stock = DbContext.St.ItemStockMaster.SetFilter(x => x.LotNo, FilterTypes.Equle, item.LotNo).GetOnlyItems().First();
                    if (stock.Qty < item.Qty)
                    {
                        throw new Exception("수량이 부족합니다. 출고가 실패하였습니다.");
                    }

                    // IsEmpty is checked even when Qty is enough, so a lot that has quantity but
                    // carries the empty flag is still refused.
                    if (stock.IsEmpty)
                    {
                        throw new Exception("빈로트는 출고할 수 없습니다.(IsEmpty:True)");
                    }

                    await DbContext.St.DataManager.StockInOutUpdate(stock, "120", item.Qty, act_code, master, item);
                    item.LotNo = stock.LotNo;

                    await Task.Delay(5);
                    cnt++;


                    eventHanddler?.Invoke(cnt, $"StockInOutUpdate {cnt} / {details.Count()}");
                }
            }
            catch (Exception)
            {
                throw;
            }
        }


        /// <summary>
        /// 생산출고 재고업데이트
        /// </summary>
        /// <param name="master"></param>
        /// <param name="details"></param>
        public async Task CreateItemStockMasterFromStockOut_for_PP(ItemStockOutMaster master, IEnumerable<ItemStockOutDetail> details, string toWhCode, string userid)
        {
            try
            {
                // Production issue. It applies the same quantity and IsEmpty checks as
                // CreateItemStockMasterFromStockOut, but posts each lot under "51" with toWhCode
                // passed as the destination warehouse. CancelItemStockMasterFromStockOut_for_PP
                // later reads that "51" history row to undo it. There is no progress callback and
                // no transaction of its own.
                var act_code = Guid.NewGuid().ToString().ToUpper();
                foreach (var item in details)
                {
                    var stock = DbContext.St.ItemStockMaster.SetFilter(x => x.LotNo, FilterTypes.Equle, item.LotNo).GetOnlyItems().First();
                    if (stock.Qty < item.Qty)
                    {
                        throw new Exception("수량이 부족합니다. 출고가 실패하였습니다.");
                    }

                    if (stock.IsEmpty)
                    {
                        throw new Exception("빈로트는 출고할 수 없습니다.(IsEmpty:True)");
                    }

                    await DbContext.St.DataManager.StockInOutUpdate(stock, "51", item.Qty, act_code, master, item, toWhCode);
                    item.LotNo = stock.LotNo;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// 생산출고 재고취소
        /// </summary>
        /// <param name="master"></param>
        /// <param name="details"></param>
        public async Task CancelItemStockMasterFromStockOut_for_PP(ItemStockOutMaster master, IEnumerable<ItemStockOutDetail> details, string userid)
        {
            try
            {
                // Undoes a production issue per detail. The newest "51" history row of the lot
                // (highest SdID) is the one reversed, so only the latest issue of a lot is undone.
                // The "C51" posting sends the detail's Qty back to that row's FrWhCode.
                var act_code = Guid.NewGuid().ToString().ToUpper();
                foreach (var item in details)
                {
                    var stock = DbContext.St.ItemStockMaster.SetFilter(x => x.LotNo, FilterTypes.Equle, item.LotNo).GetOnlyItems().First();

                    var history = DbContext.St.ItemStockHistory.SetFilter(x => x.LotNo, FilterTypes.Equle, item.LotNo).SetFilter(x => x.SdCode, FilterTypes.Equle, "51").SetOrderByDescending(x => x.SdID).GetOnlyItems().FirstOrDefault();

                    if (history == null)
                    {
                        throw new Exception("출고 수불이력을 가져올 수 없습니다.(51 Code Not Found)");
                    }

                    // Both checks compare the lot with the history row, not with the detail. A lot
                    // issued with 25 that has since dropped to 20, or that now sits outside the
                    // row's ToWhCode, throws.
                    if (stock.WhCode != history.ToWhCode)
                    {
                        throw new Exception("해당로트가 창고에 존재하지 않습니다.");
                    }
                    if (stock.Qty != history.Qty)
                    {
                        throw new Exception("취소할려는 수량이 부족합니다. 작업이 실패하였습니다.");
                    }
                    await DbContext.St.DataManager.StockInOutUpdate(stock, "C51", item.Qty, act_code, master, item, history.FrWhCode);
                    item.LotNo = stock.LotNo;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// 생산입고 재고업데이트
        /// </summary>
        /// <param name="master"></param>
        /// <param name="details"></param>
        public async Task CreateItemStockMasterFromStockIn_for_PP(ItemStockInMaster master, IEnumerable<ItemStockInDetail> details, string toWhCode, string userid)
        {
            try
            {
                // Production receipt. Each detail's lot must hold at least the detail's Qty and
                // not be IsEmpty. It is then posted under "61" to toWhCode together with a route
                // master and route detail code, which CancelItemStockMasterFromStockIn_for_PP
                // reads back from the "61" history row.
                var act_code = Guid.NewGuid().ToString().ToUpper();
                foreach (var item in details)
                {
                    var stock = DbContext.St.ItemStockMaster.SetFilter(x => x.LotNo, FilterTypes.Equle, item.LotNo).GetOnlyItems().First();
                    if (stock.Qty < item.Qty)
                    {
                        throw new Exception("수량이 부족합니다. 출고가 실패하였습니다.");
                    }

                    if (stock.IsEmpty)
                    {
                        throw new Exception("빈로트는 입고할 수 없습니다.(IsEmpty:True)");
                    }

                    // Equal quantities post the lot as it is; otherwise a lot of item.Qty is split
                    // off and the split lot is posted. With a lot of 100 and a detail of 30, a 30
                    // lot is split off and posted, and 70 stay behind. The split starts from
                    // item.StockItem, not from the stock looked up above, so the detail's
                    // StockItem must be loaded.
                    if (stock.Qty != item.Qty)
                    {
                        stock = await DbContext.St.DataManager.SplitStockItem(item.StockItem, item.Qty, userid);
                    }
                    // The route master comes from the lot's own Attr01 and the route detail from
                    // the detail's ToRouteDetailCode.
                    string toRouteMaster = stock.Attr01;
                    string toRouteDetail = item.ToRouteDetailCode;
                    await DbContext.St.DataManager.StockInOutUpdate(stock, "61", item.Qty, act_code, master, item, toWhCode, toRouteMaster, toRouteDetail, null);
                    item.LotNo = stock.LotNo;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// 생산입고 재고업데이트 - 로트 합치기
        /// </summary>
        /// <param name="master"></param>
        /// <param name="details"></param>
        public async Task CreateItemStockMasterFromStockIn_for_PP_MergeLot(ItemStockInMaster master, IEnumerable<ItemStockInDetail> details, string outProcessCode, string toWhCode, string userid)
        {
            try
            {
                // Production receipt that merges stock. For each detail it finds the detail's
                // route step and draws the needed quantity from the customer's lots at the step
                // named by that route row's CodeAttr08, oldest first, with "60" postings that each
                // name the new lot. It then posts the new lot itself under "62". All postings of
                // one call share act_code, which CancelItemStockMasterFromStockIn_for_PP_MergeLot
                // uses to find the "60" rows of a merge.
                var act_code = Guid.NewGuid().ToString().ToUpper();
                var custCode = master.CustCode;
                // Candidate route steps are group "M0081" rows that are active, have CodeAttr10
                // true and carry outProcessCode in CodeAttr11. The query runs once, before the
                // loop, and each detail picks its row from this list.
                var routeDetails = DbContext.Bs.GroupCodeItem.SetFilter(x => x.GroupCode, FilterTypes.Equle, "M0081").SetFilter(x => x.IsRemove, FilterTypes.Equle, false).SetFilter(x => x.IsUse, FilterTypes.Equle, true).SetFilter(x => x.CodeAttr10, FilterTypes.Equle, true).SetFilter(x => x.CodeAttr11, FilterTypes.Equle, outProcessCode).GetOnlyItems();
                foreach (var item in details)
                {
                    decimal reqQty = item.Qty;
                    // A detail is matched by its SidAttr02, which InsertOrUpdateItemStockIn fills
                    // from the item's route master code, against CodeAttr01. With several matches
                    // the first is used; with none, the whole call stops.
                    var routeItem = routeDetails.Where(x => x.CodeAttr01 == item.SidAttr02).FirstOrDefault();
                    if (routeItem == null)
                    {
                        throw new Exception($"해당 품목의 라우팅정보를 찾을 수 없습니다. 작업이 중지되었습니다. (품목:{item.Item.ItemCode})");
                    }
                    // Source lots are positive, good-stock lots whose route detail CodeValue
                    // equals the step's CodeAttr08 and whose Attr03 equals the master's CustCode,
                    // ordered by FifoIndex1 ascending so the oldest are drawn first.
                    var customers_stocks = DbContext.St.ItemStockMaster.SetFilter(x => x.RouteDetailItem.CodeValue, FilterTypes.Equle, routeItem.CodeAttr08).SetFilter(x => x.Qty, FilterTypes.Over, 0m).SetFilter(x => x.IsGoodStock, FilterTypes.Equle, true).SetFilter(x => x.Attr03, FilterTypes.Equle, custCode).SetOrderby(x => x.FifoIndex1).GetOnlyItems();
                    if (customers_stocks.Count() == 0)
                    {
                        throw new Exception($"해당 품목의 재고정보를 찾을 수 없습니다. 작업이 취소되었습니다. (품목:{item.Item.ItemCode})");
                    }

                    // The new lot is created before any quantity is drawn, so its LotNo can be
                    // saved on the detail and passed to every "60" posting as the target lot.
                    var new_stock_item = DbContext.St.DataManager.CreateStockItem(item);
                    new_stock_item.Attr01 = routeItem.CodeAttr01;
                    new_stock_item.Attr02 = routeItem.CodeValue;
                    item.LotNo = new_stock_item.LotNo;
                    await DbContext.Mm.ItemStockInDetail.OnlyEntityUpdate(item);
                    //New그룹에 필요수량만큼 부족할때까지 Merge
                    foreach (var customers_stock in customers_stocks)
                    {
                        decimal proc_qty;
                        // FIFO draw: take all of reqQty from a lot that is big enough, otherwise
                        // empty the lot and carry on. To fill 50 from lots of 30 and 40, 30 comes
                        // from the first (20 still needed), 20 from the second, and then the loop
                        // stops. In the else branch the lot is always smaller than reqQty, so
                        // proc_qty is the lot's whole Qty.
                        if (customers_stock.Qty >= reqQty)
                        {
                            proc_qty = reqQty;
                            reqQty = 0;
                        }
                        else
                        {
                            proc_qty = reqQty > customers_stock.Qty ? customers_stock.Qty : reqQty;
                            reqQty -= proc_qty;
                        }
                        // Each "60" posting draws proc_qty from the source lot toward toWhCode and
                        // carries the new lot's route codes and LotNo. The cancel path later looks
                        // up "60" rows by this call's act_code and by ToLotNo.
                        await DbContext.St.DataManager.StockInOutUpdate(customers_stock, "60", proc_qty, act_code, master, item, toWhCode, new_stock_item.Attr01, new_stock_item.Attr02, new_stock_item.LotNo);
                        if (reqQty == 0)
                        {
                            break;
                        }
                    }

                    // Reached when the source lots together hold less than the detail's Qty. The
                    // "60" postings already made are not undone here; the caller's rollback has to
                    // discard them.
                    if (reqQty != 0)
                    {
                        throw new Exception($"해당 품목의 재고 수량이 부족합니다. 작업이 취소되었습니다. (품목:{item.Item.ItemCode})");
                    }

                    // The new lot is posted under "62" for new_stock_item.Qty as it stands after
                    // the draws. The cancel path finds this "62" row by the lot's SmID and the
                    // detail's SidID.
                    await DbContext.St.DataManager.StockInOutUpdate(new_stock_item, "62", new_stock_item.Qty, act_code, master, item, toWhCode, new_stock_item.Attr01, new_stock_item.Attr02, new_stock_item.LotNo);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// 생산입고 재고업데이트 - 로트 합치기 취소
        /// </summary>
        public async Task CancelItemStockMasterFromStockIn_for_PP_MergeLot(ItemStockInMaster master, IEnumerable<ItemStockInDetail> details, string outProcessCode, string userid)
        {
            try
            {
                // Undoes a merge per detail in two stages. The merged lot is posted back under
                // "C62", and then every "60" row that fed it is reversed under "C60" on its source
                // lot. The merged lot must still hold exactly the detail's Qty. Each source lot
                // must still be in the warehouse its "60" row came from and carry the same route
                // master and route detail (Attr01, Attr02) as then; any mismatch throws.
                var act_code = Guid.NewGuid().ToString().ToUpper();
                var routeDetails = DbContext.Bs.GroupCodeItem.SetFilter(x => x.GroupCode, FilterTypes.Equle, "M0081").SetFilter(x => x.IsRemove, FilterTypes.Equle, false).SetFilter(x => x.IsUse, FilterTypes.Equle, true).SetFilter(x => x.CodeAttr10, FilterTypes.Equle, true).SetFilter(x => x.CodeAttr11, FilterTypes.Equle, outProcessCode).GetOnlyItems();
                foreach (var item in details)
                {
                    var remove_stock_item = DbContext.St.ItemStockMaster.SetFilter(x => x.LotNo, FilterTypes.Equle, item.LotNo).GetOnlyItems().FirstOrDefault();
                    if (item.Qty != remove_stock_item.Qty)
                    {
                        throw new Exception("취소 재고가 이미 사용되었거나 수량이 부족합니다. 작업이 취소되었습니다.");
                    }
                    // The "62" row for this merged lot and this detail supplies the merge's
                    // ActCode and the merged lot's LotNo, which are used to find the source
                    // postings.
                    var remove_stock_history = DbContext.St.ItemStockHistory.SetFilter(x => x.SmID, FilterTypes.Equle, remove_stock_item.SmID).SetFilter(x => x.SdCode, FilterTypes.Equle, "62").SetFilter(x => x.FrDtID, FilterTypes.Equle, item.SidID).GetOnlyItems().FirstOrDefault();
                    await DbContext.St.DataManager.StockInOutUpdate(remove_stock_item, "C62", item.Qty, act_code, master, item);

                    // The source postings are the "60" rows of the same action whose ToLotNo is
                    // the merged lot. Their LotNo values name the source lots, which are then
                    // loaded with one In query.
                    var target_cancel_stock_historys = DbContext.St.ItemStockHistory.SetFilter(x => x.ActCode, FilterTypes.Equle, remove_stock_history.ActCode).SetFilter(x => x.SdCode, FilterTypes.Equle, "60").SetFilter(x => x.ToLotNo, FilterTypes.Equle, remove_stock_history.LotNo).GetOnlyItems();
                    var target_lot_nos = target_cancel_stock_historys.Select(target => target.LotNo);
                    var target_cancel_stock_items = DbContext.St.ItemStockMaster.SetFilter(x => x.LotNo, FilterTypes.In, target_lot_nos).GetOnlyItems();
                    foreach (var target_cancel_stock_history in target_cancel_stock_historys)
                    {
                        // History rows and lots are paired by SmID; First throws if a history
                        // row's lot is missing from the loaded set.
                        var cancel_stock_item = target_cancel_stock_items.Where(x => x.SmID == target_cancel_stock_history.SmID).First();
                        // Each source lot gets back exactly the quantity its "60" row recorded. A
                        // merge of 50 drawn from lots of 30 and 40 returns 30 and 20.
                        var qty = target_cancel_stock_history.Qty;
                        var history_whcode = target_cancel_stock_history.FrWhCode;
                        var history_route_detail = target_cancel_stock_history.FrRouteDetail;
                        var history_route_master = target_cancel_stock_history.FrRouteMaster;

                        if (history_whcode != cancel_stock_item.WhCode)
                        {
                            throw new Exception("취소 재고가 해당 창고에 존재하지 않습니다.");
                        }
                        if (history_route_master != cancel_stock_item.Attr01 || history_route_detail != cancel_stock_item.Attr02)
                        {
                            throw new Exception("취소 재고의 라우팅 상태가 변경되었습니다. 작업을 진행할 수 없습니다.");
                        }

                        await DbContext.St.DataManager.StockInOutUpdate(cancel_stock_item, "C60", qty, act_code, master, item);
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// 생산입고 재고취소
        /// </summary>
        /// <param name="master"></param>
        /// <param name="details"></param>
        public async Task CancelItemStockMasterFromStockIn_for_PP(ItemStockInMaster master, IEnumerable<ItemStockInDetail> details, string userid)
        {
            try
            {
                // Undoes a production receipt. The newest "61" history row of each detail's lot
                // must exist, and its Qty must equal the lot's current Qty. The lot is then posted
                // under "C61" back to the row's FrWhCode and its earlier route codes
                // (FrRouteMaster, FrRouteDetail). A lot received as 30 and already cut to 25
                // throws.
                var act_code = Guid.NewGuid().ToString().ToUpper();
                foreach (var item in details)
                {
                    var stock = DbContext.St.ItemStockMaster.SetFilter(x => x.LotNo, FilterTypes.Equle, item.LotNo).GetOnlyItems().First();

                    var history = DbContext.St.ItemStockHistory.SetFilter(x => x.LotNo, FilterTypes.Equle, item.LotNo).SetFilter(x => x.SdCode, FilterTypes.Equle, "61").SetOrderByDescending(x => x.SdID).GetOnlyItems().FirstOrDefault();

                    if (history == null)
                    {
                        throw new Exception("입고 수불이력을 가져올 수 없습니다.(61 Code Not Found)");
                    }

                    if (stock.Qty != history.Qty)
                    {
                        throw new Exception("취소할려는 수량이 부족합니다. 작업이 실패하였습니다.");
                    }
                    string toRouteMaster = history.FrRouteMaster;
                    string toRouteDetail = history.FrRouteDetail;
                    await DbContext.St.DataManager.StockInOutUpdate(stock, "C61", item.Qty, act_code, master, item, history.FrWhCode, toRouteMaster, toRouteDetail, null);
                    item.LotNo = stock.LotNo;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Reverses stock-out postings under "C120" for each detail's Qty, without the quantity or
        /// IsEmpty checks that the issue path applies. The lot must still exist, since First throws
        /// otherwise.
        /// </summary>
        public async Task RemoveItemStockMasterFromStockOut(ItemStockOutMaster master, IEnumerable<ItemStockOutDetail> details, string userid)
        {
            try
            {
                var act_code = Guid.NewGuid().ToString().ToUpper();
                foreach (var item in details)
                {
                    var stock = DbContext.St.ItemStockMaster.SetFilter(x => x.LotNo, FilterTypes.Equle, item.LotNo).GetOnlyItems().First();

                    await DbContext.St.DataManager.StockInOutUpdate(stock, "C120", item.Qty, act_code, master, item);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion

        #region StockIn Save

        /// <summary>     
        /// 입고 데이터 세이브
        /// </summary>                                                                                                                   
        /// <param name="masterItem">마스터 항목</param>                                  
        /// <param name="itemsSource">디테일 리스트</param>
        /// <param name="loginId">로그인 유저 아이디</param>       
        /// <param name="isTest">테스트 모드</param> 
        /// <returns></returns>
        public async Task<List<ItemStockMaster>> CreateStockInSave(ItemStockInMaster masterItem, EntityRepository<ItemStockInDetail> itemsSource, string loginId, bool isUseRouteOrder = false, bool isTest = false, bool isUseReceipt = false, ItemReceiptMaster itemReceiptMaster = null)
        {
            // Saves a stock-in document and its details in one DbContext.Dac transaction, posts
            // stock for them, and returns the stock lots named by the saved details with their
            // route detail rows attached. isNewMode remembers whether the master was new, so the
            // catch block can restore the master's state flags and the same master can be saved
            // again as an insert.
            var isNewMode = false;
            try
            {
                DbContext.Dac.BeginTran();
                var isNewMaster = false;
                masterItem.UpdateUser = loginId;
                masterItem.UpdateDate = DateTime.Now;
                if (masterItem.__IsNew)
                {
                    isNewMode = true;
                    isNewMaster = true;
                    masterItem.CreateUser = loginId;
                    masterItem.CreateDate = DateTime.Now;

                    // The document number comes from the stored procedure named in the MM config
                    // row's GeneratorSiDocNo, run as EXEC text. With no config row, SinNo stays as
                    // it was.
                    var mmConfig = DbContext.Bs.V_CFG_MM_10.GetOnlyItems().FirstOrDefault();
                    if (mmConfig != null)
                    {
                        var proc = mmConfig.GeneratorSiDocNo;
                        DbContext.Dac.CommandText = $"EXEC {proc}";
                        DbContext.Dac.Command.CommandType = System.Data.CommandType.Text;
                        masterItem.SinNo = (string)DbContext.Dac.ExecuteScalar();
                    }
                    masterItem.__IsUpdate = false; 
                }
                // An active master is never saved as removed: IsUse true overrides a stale
                // IsRemove.
                if (masterItem.IsUse == true) masterItem.IsRemove = false;

                var saveMaster = await DbContext.Mm.ItemStockInMaster.OnlyEntityInsertOrUpdate(masterItem);

                // row_cnt numbers the detail rows in the order they are saved and feeds the
                // two-digit suffix of SidNo.
                int row_cnt = 1;

                List<ItemStockInDetail> createBoxItems = new List<ItemStockInDetail>();

                #region Qty가 0인 항목 제거 및 품목박스수량별 - createBoxItems 생성
                // Pre-pass over a copy of the source list, so that rows can be removed from
                // itemsSource while iterating. Rows with no item (ItemID 0) or zero Qty are
                // dropped, new rows with a lot size are split into box rows, and every other row
                // goes through unchanged. The box rows take the place of the original row, which
                // is not saved.
                foreach (var item in itemsSource.ToList())
                {
                    if(item.Item.ItemID == 0)
                    {
                        itemsSource.Remove(item);
                    }
                    else if(item.Qty == 0)
                    {
                        itemsSource.Remove(item);
                    }
                    else if (item.__IsNew && item.ItemLotQty > 0)
                    {
                        // Splits Qty into ItemBoxQty rows of at most ItemLotQty each, with the
                        // last row taking the rest: Qty 25, ItemLotQty 10 and ItemBoxQty 3 give
                        // 10, 10, 5. DeAttr05 is shared evenly, so 30 over three boxes gives 10
                        // each. With 25 in 4 boxes the extra box gets 0, and the save loop below
                        // then throws NO_QTY.
                        decimal toQty = item.Qty;
                        for (int cnt = 0; cnt < item.ItemBoxQty; cnt++)
                        {
                            var newItem = DbContext.Mm.ItemStockInDetail.NewItem();
                            newItem.Item = item.Item;
                            newItem.ItemCode = item.ItemCode;
                            newItem.ItemID = item.ItemID;
                            newItem.OrderItem = item.OrderItem;
                            newItem.IodID = item.IodID;
                            newItem.ComCode = item.ComCode;
                            newItem.DivCode = item.DivCode;
                            newItem.WhCode = item.WhCode;
                            newItem.Remark = item.Remark;
                            newItem.DeAttr05 = item.DeAttr05 / item.ItemBoxQty;
                            newItem.DeAttr04 = item.DeAttr04;
                            newItem.Qty = toQty < item.ItemLotQty ? toQty : item.ItemLotQty;
                            toQty -= newItem.Qty;
                            createBoxItems.Add(newItem);
                        }
                    }
                    else
                    {
                        createBoxItems.Add(item);
                    }
                }
                #endregion

                // 디테일 정보 세이브
                var savedList = new List<ItemStockInDetail>();
                foreach (var item in createBoxItems.ToList())
                {
                    // A zero-quantity row can only come from the box split above, because zero
                    // rows were already removed from the source. It aborts the whole save.
                    if(item.Qty == 0)
                    {
                        throw new Exception("NO_QTY");
                    }

                    if (item.__IsNew)
                    {
                        item.CreateUser = loginId;
                        item.CreateDate = DateTime.Now;
                        // SidNo is the master's SinNo plus the row position, e.g. "-03" for the
                        // third row; positions above 99 get three digits.
                        item.SidNo = saveMaster.SinNo + "-" + row_cnt.ToString("00");
                    }
                    else if (item.__IsUpdate)
                    {
                        // For an edited row the stored version is reloaded. A changed Qty is
                        // applied by reversing the old lot under "C110" and receiving the new Qty
                        // as a fresh lot, which also rewrites the row's LotNo. An unchanged
                        // quantity leaves stock alone. Both calls run inside the transaction
                        // opened above.
                        var oldItem = await DbContext.Mm.ItemStockInDetail.SetFilter(x => x.SidID, FilterTypes.Equle, item.SidID).GetOnlyItemsAsync();

                        var oldList = new List<ItemStockInDetail>() { oldItem.First() };
                        var updateList = new List<ItemStockInDetail>() { item };
                        if(oldItem.First().Qty != item.Qty)
                        {
                            await DbContext.Mm.DataManager.RemoveItemStockMasterFromStockIn(masterItem, oldList, "");
                            await DbContext.Mm.DataManager.CreateItemStockMasterFromStockInAsync(masterItem, updateList, loginId);
                        }
                    }
                    else if (item.__IsRemove)
                    {
                        // A removed row has its lot reversed under "C110" before the row is saved
                        // as inactive.
                        item.IsUse = false;
                        item.IsRemove = true;

                        var deleteList = new List<ItemStockInDetail>() { item };
                        await DbContext.Mm.DataManager.RemoveItemStockMasterFromStockIn(masterItem, deleteList, "");
                    }

                    // Company, division, master link, item keys and update audit fields are taken
                    // from the master and from the row's item, replacing whatever the row held
                    // before.
                    item.ComCode = masterItem.ComCode;
                    item.DivCode = masterItem.DivCode;
                    item.SinID = saveMaster.SinID;
                    item.ItemCode = item.Item.ItemCode;
                    item.ItemID = item.Item.ItemID;
                    item.MasterStockDate = masterItem.StockDate;

                    item.UpdateUser = masterItem.UpdateUser;
                    item.UpdateDate = masterItem.UpdateDate;

                    if(item.__IsRemove)
                    {
                        item.ModelRaiseEvent();
                        item.IsUse = false;
                        item.IsRemove = true;
                    }

                    // The saved copy, not the input row, goes into savedList. The Item reference
                    // is put back on it because CreateRouteWorkorder reads item.Item from these
                    // rows.
                    var res = await DbContext.Mm.ItemStockInDetail.OnlyEntityInsertOrUpdate(item);
                    res.ModelRaiseEvent();
                    res.Item = item.Item;

                    savedList.Add(res);
                    row_cnt++;
                }

                // Each saved row that is linked to an order detail (IodID above 0) runs
                // MM.USP_ORDER_DTL_UPDATE_I with that ID, after all rows are saved and inside the
                // same transaction.
                foreach (var dtl in savedList.Where(x => x.IodID > 0))
                {
                    DbContext.Dac.ClearParameter();
                    DbContext.Dac.CommandText = "MM.USP_ORDER_DTL_UPDATE_I";
                    DbContext.Dac.Command.CommandType = System.Data.CommandType.StoredProcedure;
                    DbContext.Dac.AddParameter("@p1", dtl.IodID);
                    await DbContext.Dac.ExecuteNonQueryAsync();
                    await Task.Delay(1);
                }

                // 재고 마스트에 항목 생성(신규 일때만)
                if (isNewMaster)
                {
                    // Stock is posted for all saved rows only when the master was new in this
                    // save; on an existing master, edited and removed rows were posted in the loop
                    // above. The progress handler passed here does nothing.
                    await DbContext.Mm.DataManager.CreateItemStockMasterFromStockInAsync(saveMaster, savedList, loginId, (cnt, log) =>
                    {
                    });

                    // Work orders are created from the saved rows only in route-order mode without
                    // receipts, and only after the lots exist, since each order records its row's
                    // LotNo.
                    if (isUseRouteOrder && !isUseReceipt)
                    {
                        await CreateRouteWorkorder(savedList, masterItem, loginId);
                    }
                    else if(isUseRouteOrder && isUseReceipt)
                    {
                    }
                }

                // 등록된 재고 정보 LOT 리스트 작성
                var lotList = new List<string>();
                foreach (var item in savedList)
                    lotList.Add(item.LotNo);

                // 재고 Stock LOT 정보 로드
                var stockItems = (await DbContext.St.ItemStockMaster.SetFilter(x => x.LotNo, FilterTypes.In, lotList).SelectAsync()).ToList();

                foreach (var stock in stockItems)
                {
                    // Lots with a route detail code in Attr02 get the matching "M0081" row
                    // attached as RouteDetailItem; lots without one are returned as loaded.
                    if (!string.IsNullOrEmpty(stock.Attr02))
                    {
                        stock.RouteDetailItem = (await DbContext.Bs.GroupCodeItem.SetFilter(x => x.GroupCode, FilterTypes.Equle, "M0081").SetFilter(x => x.CodeValue, FilterTypes.Equle, stock.Attr02).GetOnlyItemsAsync()).FirstOrDefault();
                    }
                }

                // isTest runs the whole save and then rolls back, so the caller sees the result
                // while nothing is kept.
                if (isTest) DbContext.Dac.RollBack();
                else DbContext.Dac.Commit();

                return stockItems;
            }
            catch (Exception ex)
            {
                // The transaction is rolled back before the master's flags are reset, and the
                // exception is rethrown to the caller.
                DbContext.Dac.RollBack();

                if (isNewMode)
                {
                    // Marks the master as new again and clears its change list, so a retried save
                    // inserts it afresh.
                    masterItem.__IsNew = true;
                    masterItem.__IsRemove = false;
                    masterItem.__IsUpdate = false;
                    masterItem.__UpdateFields.Clear();
                }
                throw ex;
            }
        }


        /// <summary>     
        /// 입고 데이터 세이브
        /// </summary>                                                                                                                   
        /// <param name="masterItem">마스터 항목</param>                                  
        /// <param name="itemsSource">디테일 리스트</param>
        /// <param name="loginId">로그인 유저 아이디</param>       
        /// <param name="isTest">테스트 모드</param> 
        /// <returns></returns>
        public async Task<ItemStockInMaster> Simple_CreateStockInXSave(ItemStockInMaster masterItem, EntityRepository<ItemStockInDetail> itemsSource, string loginId, bool isUseRouteOrder = false, bool isTest = false, bool isUseReceipt = false, ItemReceiptMaster itemReceiptMaster = null)
        {
            // Performs the same master and detail save as CreateStockInSave, including the
            // zero-row removal and the box split, but posts no stock, runs no order-detail
            // procedure and creates no work orders. It returns the saved master.
            var isNewMode = false;
            try
            {
                DbContext.Dac.BeginTran();
                masterItem.UpdateUser = loginId;
                masterItem.UpdateDate = DateTime.Now;
                if (masterItem.__IsNew)
                {
                    isNewMode = true;
                    masterItem.CreateUser = loginId;
                    masterItem.CreateDate = DateTime.Now;

                    var mmConfig = DbContext.Bs.V_CFG_MM_10.GetOnlyItems().FirstOrDefault();
                    if (mmConfig != null)
                    {
                        var proc = mmConfig.GeneratorSiDocNo;
                        DbContext.Dac.CommandText = $"EXEC {proc}";
                        DbContext.Dac.Command.CommandType = System.Data.CommandType.Text;
                        masterItem.SinNo = (string)DbContext.Dac.ExecuteScalar();
                    }
                    masterItem.__IsUpdate = false;
                }
                if (masterItem.IsUse == true) masterItem.IsRemove = false;

                var saveMaster = await DbContext.Mm.ItemStockInMaster.OnlyEntityInsertOrUpdate(masterItem);

                int row_cnt = 1;

                List<ItemStockInDetail> createBoxItems = new List<ItemStockInDetail>();

                #region Qty가 0인 항목 제거 및 품목박스수량별 - createBoxItems 생성
                foreach (var item in itemsSource.ToList())
                {
                    if (item.Item.ItemID == 0)
                    {
                        itemsSource.Remove(item);
                    }
                    else if (item.Qty == 0)
                    {
                        itemsSource.Remove(item);
                    }
                    else if (item.__IsNew && item.ItemLotQty > 0)
                    {
                        decimal toQty = item.Qty;
                        for (int cnt = 0; cnt < item.ItemBoxQty; cnt++)
                        {
                            var newItem = DbContext.Mm.ItemStockInDetail.NewItem();
                            newItem.Item = item.Item;
                            newItem.ItemCode = item.ItemCode;
                            newItem.ItemID = item.ItemID;
                            newItem.OrderItem = item.OrderItem;
                            newItem.IodID = item.IodID;
                            newItem.ComCode = item.ComCode;
                            newItem.DivCode = item.DivCode;
                            newItem.WhCode = item.WhCode;
                            newItem.Remark = item.Remark;
                            newItem.DeAttr05 = item.DeAttr05 / item.ItemBoxQty;
                            newItem.DeAttr04 = item.DeAttr04;
                            newItem.Qty = toQty < item.ItemLotQty ? toQty : item.ItemLotQty;
                            toQty -= newItem.Qty;
                            createBoxItems.Add(newItem);
                        }
                    }
                    else
                    {
                        createBoxItems.Add(item);
                    }
                }
                #endregion

                // 디테일 정보 세이브
                foreach (var item in createBoxItems.ToList())
                {
                    if (item.Qty == 0)
                    {
                        throw new Exception("NO_QTY");
                    }

                    if (item.__IsNew)
                    {
                        item.CreateUser = loginId;
                        item.CreateDate = DateTime.Now;
                        item.SidNo = saveMaster.SinNo + "-" + row_cnt.ToString("00");
                    }
                    else if (item.__IsUpdate)
                    {
                        var oldItem = await DbContext.Mm.ItemStockInDetail.SetFilter(x => x.SidID, FilterTypes.Equle, item.SidID).GetOnlyItemsAsync();

                        var oldList = new List<ItemStockInDetail>() { oldItem.First() };
                    }
                    else if (item.__IsRemove)
                    {
                        item.IsUse = false;
                        item.IsRemove = true;
                    }

                    item.ComCode = masterItem.ComCode;
                    item.DivCode = masterItem.DivCode;
                    item.SinID = saveMaster.SinID;
                    item.ItemCode = item.Item.ItemCode;
                    item.ItemID = item.Item.ItemID;
                    item.MasterStockDate = masterItem.StockDate;

                    item.UpdateUser = masterItem.UpdateUser;
                    item.UpdateDate = masterItem.UpdateDate;

                    if (item.__IsRemove)
                    {
                        item.ModelRaiseEvent();
                        item.IsUse = false;
                        item.IsRemove = true;
                    }

                    var res = await DbContext.Mm.ItemStockInDetail.OnlyEntityInsertOrUpdate(item);
                    res.ModelRaiseEvent();
                    res.Item = item.Item;

                    row_cnt++;
                }

                if (isTest) DbContext.Dac.RollBack();
                else DbContext.Dac.Commit();

                return saveMaster;
            }
            catch (Exception ex)
            {
                DbContext.Dac.RollBack();

                if (isNewMode)
                {
                    masterItem.__IsNew = true;
                    masterItem.__IsRemove = false;
                    masterItem.__IsUpdate = false;
                    masterItem.__UpdateFields.Clear();
                }
                throw ex;
            }
        }

        /// <summary>
        /// Creates one production route order for each saved stock-in row whose item has a route
        /// master code in ItemAttr02; rows without one are skipped. The order records the row's
        /// LotNo in PromAttr01 and gets one detail line per active route step of that route.
        /// </summary>
        async private Task CreateRouteWorkorder(List<ItemStockInDetail> itemStockInDetails, ItemStockInMaster masterItem, string loginId)
        {
            try
            {
                foreach (var item in itemStockInDetails)
                {
                    if (string.IsNullOrEmpty(item.Item.ItemAttr02))
                        continue;

                    var master = DbContext.Pp.ProductRouteOrderMaster.NewItem();
                    master.Item = item.Item;
                    master.ItemID = item.Item.ItemID;
                    master.ItemCode = item.Item.ItemCode;
                    master.RouteMasterCode = item.Item.ItemAttr02;
                    master.PromAttr01 = item.LotNo;
                    master.IsQcFmlCheck = item.Item.ItemQcCheck03;

                    // Route steps are "M0081" rows for this route master with CodeAttr02 not "0"
                    // and CodeAttr12 "true", ordered by CodeAttr02. Each step becomes one order
                    // line, in this order.
                    var groupCodeRouteDetails = DbContext.Bs.GroupCodeItem
                                        .SetFilter(x => x.GroupCode, FilterTypes.Equle, "M0081")
                                        .SetFilter(x => x.IsRemove, FilterTypes.Equle, false)
                                        .SetFilter(x => x.IsUse, FilterTypes.Equle, true)
                                        .SetFilter(x => x.CodeAttr01, FilterTypes.Equle, master.RouteMasterCode)
                                        .SetFilter(x => x.CodeAttr02, FilterTypes.nEqule, "0")
                                        .SetFilter(x => x.CodeAttr12, FilterTypes.Equle, "true")
                                        .SetOrderby(x => x.CodeAttr02)
                                        .GetOnlyItems();

                    
                    master.ShiftCode = "90";
                    master.PromFrDate = masterItem.StockDate;
                    master.Remark = string.Empty;

                    master.ComCode = masterItem.ComCode;
                    master.DivCode = masterItem.DivCode;
                    // Sets the new-record audit fields and version 1 when the order is new;
                    // otherwise Version is raised by one.
                    if (master.__IsNew)
                    {
                        master.Version = 1;
                        master.CreateUser = loginId;
                        master.CreateDate = DateTime.Now;
                    }
                    else
                    {
                        master.Version++;
                    }
                    master.IsUse = true;
                    master.IsRemove = false;
                    master.UpdateUser = loginId;
                    master.UpdateDate = DateTime.Now;

                    // The PP config row's CodeAttr08 names the procedure that issues the order
                    // number. It is read and run again for each order.
                    var ppConfig = DbContext.Bs.V_CFG_PP_00.GetOnlyItems().FirstOrDefault();

                    // 생산지시번호 Generate
                    if (ppConfig != null)
                    {
                        var proc = ppConfig.CodeAttr08;
                        DbContext.Dac.CommandText = $"EXEC {proc}";
                        DbContext.Dac.Command.CommandType = System.Data.CommandType.Text;
                        master.PromNo = (string)DbContext.Dac.ExecuteScalar();
                    }

                    // 상세 품목 작업 데이터 생성
                    ObservableCollection<ProductRouteOrderDetail> routeOrderDetails = new ObservableCollection<ProductRouteOrderDetail>();
                    foreach (var codeItem in groupCodeRouteDetails)
                    {
                        var dtlItem = DbContext.Pp.ProductRouteOrderDetail.NewItem();
                        dtlItem.ModelRaiseEvent();
                        dtlItem.RouteMasterCode = master.RouteMasterCode;
                        dtlItem.RouteDetailCode = codeItem.CodeValue;
                        // Every step is ordered for the full quantity of the row.
                        dtlItem.ProdOrderQty = item.Qty;
                        routeOrderDetails.Add(dtlItem);
                    }
                    // 합계 수정
                    foreach (var dtl in routeOrderDetails)
                    {
                        // OrderQty is increased by each line's quantity, so a row of 20 on a
                        // three-step route adds 60 to it, not 20.
                        master.OrderQty += dtl.ProdOrderQty;
                    }

                    // The order master is inserted first so that its PromID can be set on each
                    // line below.
                    var dbMaster = await DbContext.Pp.ProductRouteOrderMaster.OnlyEntityInsert(master);

                    int cnt = 0;
                    // 상세 item 저장
                    foreach (var dtl in routeOrderDetails)
                    {
                        cnt++;
                        dtl.ComCode = master.ComCode;
                        dtl.DivCode = master.DivCode;
                        dtl.ItemCode = master.ItemCode;
                        dtl.ItemID = master.ItemID;
                        dtl.ShiftCode = master.ShiftCode;
                        dtl.ProdFrDate = master.PromFrDate;
                        // Line numbers are the order number plus a two-digit step count, e.g.
                        // "-01", "-02"; the remaining quantity starts at the ordered quantity.
                        dtl.ProdNo = master.PromNo + "-" + cnt.ToString("00");
                        dtl.ProdOrderLeftQty = dtl.ProdOrderQty;
                        dtl.PromID = dbMaster.PromID;
                        dtl.CreateDate = master.CreateDate;
                        dtl.UpdateDate = master.UpdateDate;
                        dtl.CreateUser = master.CreateUser;
                        dtl.UpdateUser = master.UpdateUser;
                        dtl.IsUse = true;
                        dtl.IsRemove = false;
                        dtl.Remark = string.Empty;

                        await DbContext.Pp.ProductRouteOrderDetail.OnlyEntityInsert(dtl);
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Builds a single route order for a receipt. The lot numbers from itemStockMasters are
        /// joined into PromAttr01, each active route step gets a line for the master's ReceiptQty,
        /// and the new order's PromID is written back onto the receipt master. Unlike
        /// CreateRouteWorkorder, it does not skip an item without a route code, and it begins no
        /// transaction.
        /// </summary>
        async public Task CreateRouteWorkorderWithReceiptItem(List<ItemStockMaster> itemStockMasters, ItemReceiptMaster masterItem, string loginId)
        {
            try
            {

                string lotList = "";
                foreach(var item in itemStockMasters)
                {
                    // The first lot is taken as it is and later ones are appended after a comma,
                    // so lots A and B give "A,B"; an empty list leaves PromAttr01 as an empty
                    // string.
                    if (lotList == "")
                        lotList = item.LotNo;
                    else
                        lotList = lotList + "," + item.LotNo;
                }

                var master = DbContext.Pp.ProductRouteOrderMaster.NewItem();
                master.Item = masterItem.Item;
                master.ItemID = masterItem.Item.ItemID;
                master.ItemCode = masterItem.Item.ItemCode;
                master.RouteMasterCode = masterItem.Item.ItemAttr02;
                master.PromAttr01 = lotList;

                var groupCodeRouteDetails = DbContext.Bs.GroupCodeItem
                                    .SetFilter(x => x.GroupCode, FilterTypes.Equle, "M0081")
                                    .SetFilter(x => x.IsRemove, FilterTypes.Equle, false)
                                    .SetFilter(x => x.IsUse, FilterTypes.Equle, true)
                                    .SetFilter(x => x.CodeAttr01, FilterTypes.Equle, master.RouteMasterCode)
                                    .SetFilter(x => x.CodeAttr02, FilterTypes.nEqule, "0")
                                    .SetFilter(x => x.CodeAttr12, FilterTypes.Equle, "true")
                                    .SetOrderby(x => x.CodeAttr02)
                                    .GetOnlyItems();


                master.ShiftCode = "90";
                master.PromFrDate = masterItem.ReceiptStartDate;
                master.Remark = string.Empty;

                master.ComCode = masterItem.ComCode;
                master.DivCode = masterItem.DivCode;
                if (master.__IsNew)
                {
                    master.Version = 1;
                    master.CreateUser = loginId;
                    master.CreateDate = DateTime.Now;
                }
                else
                {
                    master.Version++;
                }
                master.IsUse = true;
                master.IsRemove = false;
                master.UpdateUser = loginId;
                master.UpdateDate = DateTime.Now;

                var ppConfig = DbContext.Bs.V_CFG_PP_00.GetOnlyItems().FirstOrDefault();

                // 생산지시번호 Generate
                if (ppConfig != null)
                {
                    var proc = ppConfig.CodeAttr08;
                    DbContext.Dac.CommandText = $"EXEC {proc}";
                    DbContext.Dac.Command.CommandType = System.Data.CommandType.Text;
                    master.PromNo = (string)DbContext.Dac.ExecuteScalar();
                }

                // 상세 품목 작업 데이터 생성
                ObservableCollection<ProductRouteOrderDetail> routeOrderDetails = new ObservableCollection<ProductRouteOrderDetail>();
                foreach (var codeItem in groupCodeRouteDetails)
                {
                    var dtlItem = DbContext.Pp.ProductRouteOrderDetail.NewItem();
                    dtlItem.ModelRaiseEvent();
                    dtlItem.RouteMasterCode = master.RouteMasterCode;
                    dtlItem.RouteDetailCode = codeItem.CodeValue;
                    dtlItem.ProdOrderQty = masterItem.ReceiptQty;
                    routeOrderDetails.Add(dtlItem);
                }
                // 합계 수정
                foreach (var dtl in routeOrderDetails)
                {
                    master.OrderQty += dtl.ProdOrderQty;
                }

                var dbMaster = await DbContext.Pp.ProductRouteOrderMaster.OnlyEntityInsert(master);
                // Set on the receipt master in memory only; this method does not save the receipt
                // master.
                masterItem.PromID = dbMaster.PromID;

                int cnt = 0;
                // 상세 item 저장
                foreach (var dtl in routeOrderDetails)
                {
                    cnt++;
                    dtl.ComCode = master.ComCode;
                    dtl.DivCode = master.DivCode;
                    dtl.ItemCode = master.ItemCode;
                    dtl.ItemID = master.ItemID;
                    dtl.ShiftCode = master.ShiftCode;
                    dtl.ProdFrDate = master.PromFrDate;
                    dtl.ProdNo = master.PromNo + "-" + cnt.ToString("00");
                    dtl.ProdOrderLeftQty = dtl.ProdOrderQty;
                    dtl.PromID = dbMaster.PromID;
                    dtl.CreateDate = master.CreateDate;
                    dtl.UpdateDate = master.UpdateDate;
                    dtl.CreateUser = master.CreateUser;
                    dtl.UpdateUser = master.UpdateUser;
                    dtl.IsUse = true;
                    dtl.IsRemove = false;
                    dtl.Remark = string.Empty;

                    await DbContext.Pp.ProductRouteOrderDetail.OnlyEntityInsert(dtl);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion

        #region StockOut Save

        /// <summary>     
        /// 출고 데이터 세이브
        /// </summary>                                                                                                                   
        /// <param name="masterItem">마스터 항목</param>                                  
        /// <param name="itemsSource">디테일 리스트</param>
        /// <param name="loginId">로그인 유저 아이디</param>       
        /// <param name="isTest">테스트 모드</param> 
        /// <returns></returns>
        public async Task CreateStockOutSave(ItemStockOutMaster masterItem, EntityRepository<ItemStockOutDetail> itemsSource, string loginId, bool isTest = false)
        {
            // Saves a stock-out document and its details in one transaction, then issues stock for
            // the details that are new in this save. Rows without an item are removed from
            // itemsSource and not saved.
            try
            {
                DbContext.Dac.BeginTran();

                var isNewMode = false;
                if (masterItem.__IsNew)
                {
                    isNewMode = true;
                    masterItem.CreateUser = loginId;
                    masterItem.CreateDate = DateTime.Now;

                    var mmConfig = DbContext.Bs.V_CFG_MM_10.GetOnlyItems().FirstOrDefault();
                    if (mmConfig != null)
                    {
                        // The stock-out number comes from the procedure named in GeneratorSoDocNo;
                        // with no config row, SotNo stays as it was.
                        var proc = mmConfig.GeneratorSoDocNo;
                        DbContext.Dac.CommandText = $"EXEC {proc}";
                        DbContext.Dac.Command.CommandType = System.Data.CommandType.Text;
                        masterItem.SotNo = (string)DbContext.Dac.ExecuteScalar();
                    }
                }
                if (masterItem.IsUse == true) masterItem.IsRemove = false;
                masterItem.UpdateUser = loginId;
                masterItem.UpdateDate = DateTime.Now;

                var res = await DbContext.Mm.ItemStockOutMaster.OnlyEntityInsertOrUpdate(masterItem);
                // sotId starts as the master's own SotID. For a new master it is replaced by the
                // SotID on the row returned from the save.
                long sotId = masterItem.SotID;
                ItemStockOutMaster saveMaster = res;
                if (isNewMode)
                {
                    saveMaster = res;
                    sotId = res.SotID;
                }

                int row_cnt = 1;
                var newItems = new List<ItemStockOutDetail>();

                // 디테일 정보 세이브
                foreach (var item in itemsSource.ToList())
                {
                    if(item.Item.ItemID == 0)
                    {
                        itemsSource.Remove(item);
                    }
                    else 
                    { 
                        if (item.__IsNew)
                        {
                            item.CreateUser = loginId;
                            item.CreateDate = DateTime.Now;
                            // New rows get SodNo from the master's SotNo plus their position in
                            // the list, e.g. "-02" for the second saved row. Every saved row
                            // advances row_cnt, new or not.
                            item.SodNo = saveMaster.SotNo + "-" + row_cnt.ToString("00");
                            newItems.Add(item);
                        }

                        item.ComCode = masterItem.ComCode;
                        item.DivCode = masterItem.DivCode;
                        item.SotID = sotId;
                        item.ItemCode = item.Item.ItemCode;
                        item.ItemID = item.Item.ItemID;

                        item.UpdateUser = masterItem.UpdateUser;
                        item.UpdateDate = masterItem.UpdateDate;

                        // For a row marked removed, __IsUpdate is cleared before
                        // OnlyEntityInsertOrUpdate receives it.
                        if (item.__IsRemove)
                        {
                            item.__IsUpdate = false;
                        }

                        await DbContext.Mm.ItemStockOutDetail.OnlyEntityInsertOrUpdate(item);
                        row_cnt++;
                    }

                }
                
                // Stock is issued for the rows new in this save only; rows issued by an earlier save
                // are not issued again. This runs inside the same transaction, so a shortage rolls
                // back the whole save.
                await DbContext.Mm.DataManager.CreateItemStockMasterFromStockOut(res, newItems, loginId);

                // isTest rolls back a completed save, stock issue included.
                if (isTest) DbContext.Dac.RollBack();
                else DbContext.Dac.Commit();
            }
            catch (Exception)
            {
                DbContext.Dac.RollBack();
                throw;
            }
        }

        /// <summary>     
        /// 출고 데이터 세이브
        /// </summary>                                                                                                                   
        /// <param name="masterItem">마스터 항목</param>                                  
        /// <param name="itemsSource">디테일 리스트</param>
        /// <param name="loginId">로그인 유저 아이디</param>       
        /// <param name="isTest">테스트 모드</param> 
        /// <returns></returns>
        public async Task<ItemStockOutMaster> Simple_CreateStockOutXSave(ItemStockOutMaster masterItem, EntityRepository<ItemStockOutDetail> itemsSource, string loginId, bool isTest = false)
        {
            // Saves the stock-out master and details like CreateStockOutSave but posts no stock.
            // Removed rows are saved as inactive (IsUse false, IsRemove true), and the saved
            // master is returned.
            try
            {
                DbContext.Dac.BeginTran();

                var isNewMode = false;
                if (masterItem.__IsNew)
                {
                    isNewMode = true;
                    masterItem.CreateUser = loginId;
                    masterItem.CreateDate = DateTime.Now;

                    var mmConfig = DbContext.Bs.V_CFG_MM_10.GetOnlyItems().FirstOrDefault();
                    if (mmConfig != null)
                    {
                        var proc = mmConfig.GeneratorSoDocNo;
                        DbContext.Dac.CommandText = $"EXEC {proc}";
                        DbContext.Dac.Command.CommandType = System.Data.CommandType.Text;
                        masterItem.SotNo = (string)DbContext.Dac.ExecuteScalar();
                    }
                }
                if (masterItem.IsUse == true) masterItem.IsRemove = false;
                masterItem.UpdateUser = loginId;
                masterItem.UpdateDate = DateTime.Now;

                var res = await DbContext.Mm.ItemStockOutMaster.OnlyEntityInsertOrUpdate(masterItem);
                long sotId = res.SotID;
                ItemStockOutMaster saveMaster = res;

                int row_cnt = 1;

                // 디테일 정보 세이브
                foreach (var item in itemsSource.ToList())
                {
                    if (item.Item.ItemID == 0)
                    {
                        itemsSource.Remove(item);
                    }
                    else
                    {
                        if (item.__IsNew)
                        {
                            item.CreateUser = loginId;
                            item.CreateDate = DateTime.Now;
                            item.SodNo = saveMaster.SotNo + "-" + row_cnt.ToString("00");
                        }

                        item.ComCode = masterItem.ComCode;
                        item.DivCode = masterItem.DivCode;
                        item.SotID = sotId;
                        item.ItemCode = item.Item.ItemCode;
                        item.ItemID = item.Item.ItemID;

                        item.UpdateUser = masterItem.UpdateUser;
                        item.UpdateDate = masterItem.UpdateDate;

                        if (item.__IsRemove)
                        {
                            item.ModelRaiseEvent();
                            item.IsUse = false;
                            item.IsRemove = true;
                        }

                        await DbContext.Mm.ItemStockOutDetail.OnlyEntityInsertOrUpdate(item);
                        row_cnt++;
                    }
                }

                if (isTest) DbContext.Dac.RollBack();
                else DbContext.Dac.Commit();

                return res;
            }
            catch (Exception)
            {
                DbContext.Dac.RollBack();
                throw;
            }
        }

        #endregion
        /// <summary>
        /// 품목마스터 생성
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public async Task<bool> InsertOrUpdateItemMaster(ItemMaster item)
        {
            // Saves one item master in its own transaction. Any failure is rolled back and
            // reported only as false; the exception is discarded.
            DbContext.Dac.BeginTran();
            try
            {
                await DbContext.Mm.ItemMaster.OnlyEntityInsertOrUpdate(item);
                DbContext.Dac.Commit();
                return true;
            }
            catch
            {
                DbContext.Dac.RollBack();
                return false;
            }
        }

        /// <summary>
        /// 거래처단가 생성
        /// </summary>
        public async Task<bool> InsertOrUpdateCustomerPrice(ItemCustomerPrice item)
        {
            // Saves a customer price with a version number and writes a matching history row in
            // the same transaction. A new price starts at version 1, an existing one goes, say,
            // from 3 to 4, and the history row copies that version from the saved row. Unlike
            // InsertOrUpdateItemMaster, a failure is rolled back and rethrown.
            DbContext.Dac.BeginTran();
            try
            {
                if (item.__IsNew)
                {
                    item.Version = 1;
                    item.CreateDate = DateTime.Now;
                    item.UpdateDate = DateTime.Now;
                }
                else
                {
                    item.Version++;
                    item.UpdateDate = DateTime.Now;
                }


                var resItem = await DbContext.Mm.ItemCustomerPrice.OnlyEntityInsertOrUpdate(item);

                // The history row is built from resItem, the row as saved, so it carries the saved
                // ID and values.
                var historyItem = DbContext.Mm.ItemCustomerPriceHistory.NewItem();
                historyItem.IcpID = resItem.IcpID;
                historyItem.ComCode = resItem.ComCode;
                historyItem.DivCode = resItem.DivCode;
                historyItem.CustCodeID = resItem.CustCodeID;
                historyItem.CustCode = resItem.CustCode;
                historyItem.CustCodeName = resItem.CustCodeName;
                historyItem.ItemID = resItem.ItemID;
                historyItem.ItemCode = resItem.ItemCode;
                historyItem.Version = resItem.Version;
                historyItem.BuyPrice = resItem.BuyPrice;
                historyItem.SellPrice = resItem.SellPrice;
                historyItem.IcpAttr01 = resItem.IcpAttr01;
                historyItem.IcpAttr02 = resItem.IcpAttr02;
                historyItem.IcpAttr03 = resItem.IcpAttr03;
                historyItem.IcpAttr04 = resItem.IcpAttr04;
                historyItem.IcpAttr05 = resItem.IcpAttr05;
                historyItem.Remark = resItem.Remark;
                historyItem.IsUse = resItem.IsUse;
                historyItem.IsRemove = resItem.IsRemove;
                historyItem.CreateDate = DateTime.Now;
                historyItem.CreateUser = resItem.CreateUser;
                historyItem.UpdateDate = DateTime.Now;
                historyItem.UpdateUser = resItem.UpdateUser;

                await DbContext.Mm.ItemCustomerPriceHistory.OnlyEntityInsert(historyItem);

                DbContext.Dac.Commit();
                return true;
            }
            catch (Exception ex)
            {
                DbContext.Dac.RollBack();
                throw ex;
            }
        }

        /// <summary>
        /// 품목마스터-도면 정보 생성
        /// </summary>
        public async Task<bool> InsertOrUpdateItemMasterContents(ItemMasterContents item, byte[] contents)
        {
            // Saves a drawing record, its bytes and a history row in one transaction. The binary
            // contents are not set on the entity; separate UPDATE statements write them after the
            // rows are saved, once into the record and once into the new history row, each
            // selected by its ID.
            DbContext.Dac.BeginTran();
            try
            {
                if (item.__IsNew)
                {
                    item.Version = 1;
                    item.CreateDate = DateTime.Now;
                    item.UpdateDate = DateTime.Now;
                }
                else
                {
                    item.Version++;
                    item.UpdateDate = DateTime.Now;
                }


                // The insert or update runs first because the UPDATE below needs the ImcID of the
                // saved row.
                var resItem = await DbContext.Mm.ItemMasterContents.OnlyEntityInsertOrUpdate(item);

                {
                    var dac = DbContext.Dac;
                    // Parameters left from an earlier command are cleared before the two
                    // parameters of this UPDATE are added.
                    dac.ClearParameter();
                    dac.Command.CommandType = System.Data.CommandType.Text;
                    dac.ConnectionString = DbContext.Dac.ConnectionString;
                    dac.CommandText = "UPDATE [MM].[ITEMMASTERCONTENTS] SET CONTENTS = @CONTENTS WHERE IMCID = @IMCID";

                    dac.AddParameter("@CONTENTS", contents);
                    dac.AddParameter("@IMCID", resItem.ImcID);
                    // ExecuteScalar runs the UPDATE; its return value is not used.
                    dac.ExecuteScalar();
                }

                var historyItem = DbContext.Mm.ItemMasterContentsHistory.NewItem();
                historyItem.ImcID = resItem.ImcID;
                historyItem.ComCode = resItem.ComCode;
                historyItem.DivCode = resItem.DivCode;
                historyItem.ItemID = resItem.ItemID;
                historyItem.ItemCode = resItem.ItemCode;
                historyItem.Version = resItem.Version;
                historyItem.FileName = resItem.FileName;
                historyItem.FileExtName = resItem.FileExtName;
                historyItem.FileFullName = resItem.FileFullName;
                historyItem.ImcAttr01 = resItem.ImcAttr01;
                historyItem.ImcAttr02 = resItem.ImcAttr02;
                historyItem.ImcAttr03 = resItem.ImcAttr03;
                historyItem.ImcAttr04 = resItem.ImcAttr04;
                historyItem.ImcAttr05 = resItem.ImcAttr05;
                historyItem.Remark = resItem.Remark;
                historyItem.IsUse = resItem.IsUse;
                historyItem.IsRemove = resItem.IsRemove;
                historyItem.CreateDate = DateTime.Now;
                historyItem.CreateUser = resItem.CreateUser;
                historyItem.UpdateDate = DateTime.Now;
                historyItem.UpdateUser = resItem.UpdateUser;

                // The history insert returns the row with its ImchID, which the second UPDATE
                // targets.
                var resHisItem = await DbContext.Mm.ItemMasterContentsHistory.OnlyEntityInsert(historyItem);


                {
                    var dac = DbContext.Dac;
                    dac.ClearParameter();
                    dac.Command.CommandType = System.Data.CommandType.Text;
                    dac.ConnectionString = DbContext.Dac.ConnectionString;
                    dac.CommandText = "UPDATE [MM].[ITEMMASTERCONTENTSHISTORY] SET CONTENTS = @CONTENTS WHERE IMCHID = @IMCHID";

                    dac.AddParameter("@CONTENTS", contents);
                    dac.AddParameter("@IMCHID", resHisItem.ImchID);
                    dac.ExecuteScalar();
                }

                DbContext.Dac.Commit();
                return true;
            }
            catch (Exception ex)
            {
                DbContext.Dac.RollBack();
                throw ex;
            }
        }

        /// <summary>
        /// PRODUCT ROUTE INFO - MASTER ITEM
        /// </summary>
        /// <param name="parentItem"></param>
        /// <returns></returns>
        public async Task<IEnumerable<GroupCodeItem>> GetRouteInfoWithItemMaster(ItemMaster parentItem)
        {
            // Returns the route steps for the item's route master code (ItemAttr02): "M0081" rows
            // with that code in CodeAttr01 and CodeAttr02 not "0". No IsUse or IsRemove filter is
            // applied. Returns null for a null item or a null route code; an empty route code is
            // still queried.
            if (parentItem == null || parentItem.ItemAttr02 == null)
                return null;

            string parentRouteMasterCode = parentItem.ItemAttr02;
            var res = await this.DbContext.Bs.GroupCodeItem.SetFilter(x => x.GroupCode, FilterTypes.Equle, "M0081")
                                                           .SetFilter(x => x.CodeAttr01, FilterTypes.Equle, parentRouteMasterCode)
                                                           .SetFilter(x => x.CodeAttr02, FilterTypes.nEqule, "0")
                                                           .GetOnlyItemsAsync();

            return res;
        }

        /// <summary>
        /// BOM ROUTE MASTER
        /// </summary>
        /// <param name="parentItem"></param>
        /// <returns></returns>
        public async Task<EntityRepository<BomRouteMaster>> GetRouteBomMaster(ItemMaster parentItem, string routeMasterCode, string routeDetailCode)
        {
            // Returns the active route BOM rows of the parent item for one route master and route
            // detail, as a repository from GetDbSource. Returns null when the item is null or
            // either code is null or empty.
            if (parentItem == null || string.IsNullOrEmpty(routeMasterCode) || string.IsNullOrEmpty(routeDetailCode))
                return null;

            var res = await this.DbContext.Mm.BomRouteMaster.SetFilter(x => x.ParentItemID, FilterTypes.Equle, parentItem.ItemID)
                                                            .SetFilter(x => x.RouteMasterCode, FilterTypes.Equle, routeMasterCode)
                                                            .SetFilter(x => x.RouteDetailCode, FilterTypes.Equle, routeDetailCode)
                                                            .SetFilter(x => x.IsUse, FilterTypes.Equle, true)
                                                            .SetFilter(x => x.IsRemove, FilterTypes.Equle, false)
                                                            .GetDbSource();

            return res;
        }

        /// <summary>
        /// Returns the active "M0081" steps of one route master that have CodeAttr03 "true" and
        /// CodeAttr10 "false", as a repository; the rows themselves are returned, not a number.
        /// Returns null for an empty route code.
        /// </summary>
        public async Task<EntityRepository<GroupCodeItem>> GetRouteBomCount(string routeMasterCode)
        {
            if (string.IsNullOrEmpty(routeMasterCode))
                return null;

            var res = await this.DbContext.Bs.GroupCodeItem.SetFilter(x => x.GroupCode, FilterTypes.Equle, "M0081")
                                                            .SetFilter(x => x.CodeAttr01, FilterTypes.Equle, routeMasterCode)
                                                            .SetFilter(x => x.CodeAttr03, FilterTypes.Equle, "true")
                                                            .SetFilter(x => x.CodeAttr10, FilterTypes.Equle, "false")
                                                            .SetFilter(x => x.IsUse, FilterTypes.Equle, true)
                                                            .SetFilter(x => x.IsRemove, FilterTypes.Equle, false)
                                                            .GetDbSource();

            return res;
        }

        #region RUNCARD OUT

        /// <summary>
        /// Saves a route-card stock-out and issues its new details in one transaction, returning
        /// the lots it created or split. The mode comes from the "CFG-SD-00" config row: when its
        /// flag is set, each new detail splits its StockItem quantity off the lot and posts it
        /// under "51" at once; otherwise quantities are adjusted by splitting and all new details
        /// are posted together afterwards.
        /// </summary>
        public async Task<List<ItemStockMaster>> InsertOrUpdateItemStockOut(ItemStockOutMaster master, List<ItemStockOutDetail> details, GroupCodeItem routeItem, string user)
        {
            try
            {
                DbContext.Dac.BeginTran();
                List<ItemStockMaster> stockList = new List<ItemStockMaster>();

                var sdConfig = await DbContext.Bs.GroupCodeItem.SetFilter(x => x.GroupCode, FilterTypes.Equle, "CFG-SD-00").FirstOrDefaultAsync();

                // A missing config row selects the older mode; otherwise CodeAttr09 is read with
                // Convert.ToBoolean.
                bool isNewStockOut = sdConfig != null && Convert.ToBoolean(sdConfig.CodeAttr09);


                if (master.__IsNew)
                {
                    master.CreateDate = DateTime.Now;
                    master.CreateUser = user;

                    // The number procedure here comes from CodeAttr07 of the "CFG-MM-10" group
                    // row, not from the V_CFG_MM_10 view that CreateStockOutSave reads.
                    var mmConfig = await DbContext.Bs.GroupCodeItem.SetFilter(x => x.GroupCode, FilterTypes.Equle, "CFG-MM-10").FirstOrDefaultAsync();
                    var proc = mmConfig.CodeAttr07;
                    DbContext.Dac.CommandText = $"EXEC {proc}";
                    DbContext.Dac.Command.CommandType = System.Data.CommandType.Text;
                    master.SotNo = (string)DbContext.Dac.ExecuteScalar();
                }
                master.IsUse = true;
                master.IsRemove = false;
                master.UpdateDate = DateTime.Now;
                master.UpdateUser = user;


                var masterItem = await DbContext.Mm.ItemStockOutMaster.OnlyEntityInsertOrUpdate(master);
                var detailItems = details.Where(x => x.Item.ItemID > 0).ToList();
                var newDetailItems = detailItems.Where(x => x.__IsNew).ToList();

                int cnt = 1;
                foreach (var detail in detailItems)
                {
                    if (detail.Item.ItemID == 0)
                        continue;
                    if (detail.__IsNew)
                    {
                        // A new detail must point at a lot with a non-zero quantity. The check
                        // uses the StockItem attached to the detail, not the stored lot.
                        if (detail.StockItem.Qty == 0.0M)
                        {
                            throw new Exception("로트 수량 정보가 없습니다. 진행할 수 없습니다.");
                        }
                        var stock = DbContext.St.ItemStockMaster.SetFilter(x => x.LotNo, FilterTypes.Equle, detail.LotNo).GetOnlyItems().First();
                        if (isNewStockOut)
                        {
                            var actCode = Guid.NewGuid().ToString().ToUpper();

                            // Splits the detail's StockItem quantity off the stored lot and works
                            // on the split lot from here on: the detail takes that quantity and
                            // the split lot's LotNo, and the "51" posting sends it to the route's
                            // CodeAttr06 warehouse. The lot is then reloaded by LotNo, so the
                            // returned list shows it as it stands after the posting.
                            stock = await DbContext.St.DataManager.SplitStockItem(stock, detail.StockItem.Qty, user);
                            detail.Qty = detail.StockItem.Qty;
                            detail.LotNo = stock.LotNo;

                            await DbContext.St.DataManager.StockInOutUpdate(stock, "51", detail.StockItem.Qty, actCode, masterItem, detail, toWhCode: routeItem.CodeAttr06);

                            ItemStockMaster resStock = DbContext.St.ItemStockMaster.SetFilter(x => x.LotNo, FilterTypes.Equle, detail.LotNo).GetOnlyItems().First();
                            stockList.Add(resStock);
                        }
                        else
                        {
                            // Older mode: when the detail asks for more than its StockItem holds,
                            // the surplus is split off and the detail is cut back. With Qty 100
                            // against a StockItem of 70, newQty 30 is split into a new lot and the
                            // detail keeps 70. When Qty is not above the StockItem quantity,
                            // nothing is split and Qty is kept.
                            decimal newQty = detail.Qty - detail.StockItem.Qty;
                            
                            if (newQty > 0)
                            {
                                detail.Qty = detail.StockItem.Qty;
                                stock = await DbContext.St.DataManager.SplitStockItem(stock, newQty, user);
                                stockList.Add(stock);
                            }
                        }

                        detail.CreateUser = user;
                        detail.CreateDate = DateTime.Now;
                        // Only new rows consume a number, so the suffix counts the new rows of
                        // this save; the first new row gets "-01" even when older rows exist.
                        detail.SodNo = masterItem.SotNo + "-" + cnt.ToString("00");
                        cnt++;
                    }
                    detail.ComCode = masterItem.ComCode;
                    detail.DivCode = masterItem.DivCode;
                    detail.SotID = masterItem.SotID;
                    detail.ItemCode = detail.Item.ItemCode;
                    detail.ItemID = detail.Item.ItemID;
                    // Every saved row is placed in the route's CodeAttr06 warehouse, the same code
                    // used as the destination of the "51" postings.
                    detail.WhCode = routeItem.CodeAttr06;
                    detail.UpdateUser = masterItem.UpdateUser;
                    detail.UpdateDate = masterItem.UpdateDate;

                    if (detail.__IsRemove)
                    {
                        detail.__IsUpdate = false;
                    }

                    await DbContext.Mm.ItemStockOutDetail.OnlyEntityInsertOrUpdate(detail);
                }


                // Only the older mode posts the issues here, in one batch after all the details
                // are saved, and only for the details new in this save. Either way the whole
                // routine runs inside the transaction begun above, so a failed posting rolls back
                // the detail rows too.
                if (!isNewStockOut)
                {
                    var toWhCode = routeItem.CodeAttr06;
                    await DbContext.Mm.DataManager.CreateItemStockMasterFromStockOut_for_PP(masterItem, newDetailItems, toWhCode, user);
                    DbContext.Mm.ItemStockInDetail.Save();
                }
                DbContext.Dac.Commit();
                return stockList;
            }
            catch (Exception ex)
            {
                DbContext.Dac.RollBack();
                throw ex;
            }
        }

        /// <summary>
        /// Saves a route-card stock-in and merges stock for its new details in one transaction.
        /// Each saved row takes its quantity from its StockItem, its warehouse from the route's
        /// CodeAttr02, the item's route master code into SidAttr02 and the route step's CodeValue
        /// into SidAttr03. The merge then runs with that CodeValue as the process code.
        /// </summary>
        public async Task InsertOrUpdateItemStockIn(ItemStockInMaster master, List<ItemStockInDetail> details, GroupCodeItem routeItem, string user)
        {
            try
            {
                DbContext.Dac.BeginTran();

                if (master.__IsNew)
                {
                    master.CreateDate = DateTime.Now;
                    master.CreateUser = user;

                    var mmConfig = await DbContext.Bs.GroupCodeItem.SetFilter(x => x.GroupCode, FilterTypes.Equle, "CFG-MM-10").FirstOrDefaultAsync();
                    // The number procedure comes from CodeAttr08 of the "CFG-MM-10" group row.
                    var proc = mmConfig.CodeAttr08;
                    DbContext.Dac.CommandText = $"EXEC {proc}";
                    DbContext.Dac.Command.CommandType = System.Data.CommandType.Text;
                    master.SinNo = (string)DbContext.Dac.ExecuteScalar();
                }
                master.IsUse = true;
                master.IsRemove = false;
                master.UpdateDate = DateTime.Now;
                master.UpdateUser = user;


                var masterItem = await DbContext.Mm.ItemStockInMaster.OnlyEntityInsertOrUpdate(master);
                var detailItems = details.Where(x => x.Item.ItemID > 0).ToList();
                var newDetailItems = detailItems.Where(x => x.__IsNew).ToList();

                int row_cnt = 1;
                foreach (var detail in detailItems)
                {
                    if (detail.Item.ItemID == 0)
                        continue;
                    if (detail.__IsNew)
                    {
                        detail.CreateUser = user;
                        detail.CreateDate = DateTime.Now;
                        detail.SidNo = masterItem.SinNo + "-" + row_cnt.ToString("00");
                    }
                    detail.ComCode = masterItem.ComCode;
                    detail.DivCode = masterItem.DivCode;
                    detail.SinID = masterItem.SinID;
                    detail.ItemCode = detail.Item.ItemCode;
                    detail.ItemID = detail.Item.ItemID;
                    detail.WhCode = routeItem.CodeAttr02;
                    detail.UpdateUser = masterItem.UpdateUser;
                    detail.UpdateDate = masterItem.UpdateDate;
                    detail.SidAttr02 = detail.Item.ItemAttr02;
                    detail.SidAttr03 = routeItem.CodeValue;

                    detail.MasterItem = masterItem;
                    // Qty is overwritten from the attached StockItem, so StockItem must be set on
                    // every saved row, new or old.
                    detail.Qty = detail.StockItem.Qty;

                    if (detail.__IsRemove)
                    {
                        detail.__IsUpdate = false;
                    }

                    await DbContext.Mm.ItemStockInDetail.OnlyEntityInsertOrUpdate(detail);
                    row_cnt++;
                }

                var toWhCode = routeItem.CodeAttr02;
                // The merge runs after every detail is saved, because it reads SidAttr02 to find
                // each detail's route and writes the new LotNo back onto the detail. Only the
                // details new in this save are merged; those merged by an earlier save keep their lot.
                await DbContext.Mm.DataManager.CreateItemStockMasterFromStockIn_for_PP_MergeLot(masterItem, newDetailItems, routeItem.CodeValue, toWhCode, user);
                DbContext.Dac.Commit();
            }
            catch (Exception ex)
            {
                DbContext.Dac.RollBack();
                throw ex;
            }
        }

        /// <summary>
        /// Cancels one route-card stock-out row. When it is the last active row of its document,
        /// the master and all of its active rows are marked removed and their issues are cancelled;
        /// otherwise only this row is removed and cancelled. Either way the "C51" reversal runs
        /// through CancelItemStockMasterFromStockOut_for_PP inside this method's transaction.
        /// </summary>
        public async Task DeleteItemStockOut(ItemStockOutDetail item, string user)
        {
            try
            {
                DbContext.Dac.BeginTran();

                var detailItems = DbContext.Mm.ItemStockOutDetail.SetFilter(x => x.SotID, FilterTypes.Equle, item.SotID)
                    .SetFilter(x => x.IsRemove, FilterTypes.Equle, false)
                    .SetFilter(x => x.IsUse, FilterTypes.Equle, true)
                    .GetOnlyItems();

                item.BeginTran();

                // detailItems comes from the database, so this branch updates and cancels the
                // stored rows rather than the item that was passed in.
                if (detailItems.Count() == 1)
                {
                    var master = detailItems.First().MasterItem;
                    master.ModelRaiseEvent();
                    master.IsRemove = true;
                    master.IsUse = false;
                    await DbContext.Mm.ItemStockOutMaster.OnlyEntityUpdate(master);

                    foreach (var dtl in detailItems)
                    {
                        dtl.ModelRaiseEvent();
                        dtl.IsRemove = true;
                        dtl.IsUse = false;
                        await DbContext.Mm.ItemStockOutDetail.OnlyEntityUpdate(dtl);
                    }

                    await DbContext.Mm.DataManager.CancelItemStockMasterFromStockOut_for_PP(master, detailItems, user);
                }
                else
                {
                    List<ItemStockOutDetail> stockOutItems = new List<ItemStockOutDetail>();
                    stockOutItems.Add(item);
                    item.IsUse = false;
                    item.IsRemove = true;
                    await DbContext.Mm.ItemStockOutDetail.OnlyEntityUpdate(item);
                    await DbContext.Mm.DataManager.CancelItemStockMasterFromStockOut_for_PP(item.MasterItem, stockOutItems, user);
                }

                DbContext.Dac.Commit();
            }
            catch (Exception ex)
            {
                DbContext.Dac.RollBack();
                throw ex;
            }
        }

        /// <summary>
        /// Cancels one route-card stock-in row in the same way as DeleteItemStockOut, but reverses
        /// through CancelItemStockMasterFromStockIn_for_PP_MergeLot with routeCode as the process
        /// code. The active rows are counted before the transaction begins.
        /// </summary>
        public async Task DeleteItemStockIn(ItemStockInDetail item, string routeCode, string user)
        {
            try
            {
                var detailItems = DbContext.Mm.ItemStockInDetail.SetFilter(x => x.SinID, FilterTypes.Equle, item.SinID)
                    .SetFilter(x => x.IsRemove, FilterTypes.Equle, false)
                    .SetFilter(x => x.IsUse, FilterTypes.Equle, true)
                    .GetOnlyItems();

                DbContext.Dac.BeginTran();

                if (detailItems.Count() == 1)
                {
                    var master = detailItems.First().MasterItem;
                    master.ModelRaiseEvent();
                    master.IsRemove = true;
                    master.IsUse = false;
                    await DbContext.Mm.ItemStockInMaster.OnlyEntityUpdate(master);

                    foreach (var dtl in detailItems)
                    {
                        dtl.ModelRaiseEvent();
                        dtl.IsRemove = true;
                        dtl.IsUse = false;
                        await DbContext.Mm.ItemStockInDetail.OnlyEntityUpdate(dtl);
                    }

                    await DbContext.Mm.DataManager.CancelItemStockMasterFromStockIn_for_PP_MergeLot(master, detailItems, routeCode, user);
                }
                else
                {
                    List<ItemStockInDetail> stockInItems = new List<ItemStockInDetail>();
                    stockInItems.Add(item);
                    item.IsUse = false;
                    item.IsRemove = true;
                    await DbContext.Mm.ItemStockInDetail.OnlyEntityUpdate(item);
                    await DbContext.Mm.DataManager.CancelItemStockMasterFromStockIn_for_PP_MergeLot(item.MasterItem, stockInItems, routeCode, user);
                }

                DbContext.Dac.Commit();
            }
            catch (Exception)
            {
                DbContext.Dac.RollBack();
                throw;
            }
        }

        /// <summary>
        /// 생산가능수량 계산
        /// </summary>
        /// <param name="item"></param>
        /// <param name="stockQty"></param>
        /// <param name="parentItem"></param>
        /// <returns></returns>
        public async Task<int> GetProductionQty(ItemMaster item, decimal stockQty, ItemMaster parentItem = null)
        {

            // Finds the BOM rows in which this item is a component, matched on company, division
            // and ItemCode. No row gives 0. With one row, the result is stockQty divided by its
            // Requirements and cut down to a whole number: 25 in stock at 4 per unit gives 6. With
            // several rows, a parentItem is needed to pick the row under that parent; without it,
            // or without a match, the result is 0.
            var bomItems = await this.DbContext.Mm.BomMaster.SetFilter(x => x.ComCode, FilterTypes.Equle, item.ComCode)
                                                             .SetFilter(x => x.DivCode, FilterTypes.Equle, item.DivCode)
                                                             .SetFilter(x => x.ItemCode, FilterTypes.Equle, item.ItemCode)
                                                             .SetFilter(x => x.IsUse, FilterTypes.Equle, true)
                                                             .SetFilter(x => x.IsRemove, FilterTypes.Equle, false)
                                                             .GetOnlyItemsAsync();
            if (bomItems.Count() == 0)
            {
                // BOM이 없다면?
                return 0;
            }
            else if (bomItems.Count() > 1)
            {

                if (parentItem != null)
                {
                    var target = bomItems.Where(x => x.ParentItemID == parentItem.ItemID).FirstOrDefault();
                    if (target != null)
                    {
                        return Convert.ToInt32(Math.Truncate(stockQty / target.Requirements));
                    }
                }

                // 다수의 품목을 재료로 사용하는 경우에는?
                return 0;
            }
            else
            {
                var bomItem = bomItems.FirstOrDefault();
                if (bomItem != null)
                {
                    return Convert.ToInt32(Math.Truncate(stockQty / bomItem.Requirements));
                }
            }

            // 값 없음
            return 0;
        }

        /// <summary>
        /// 라우팅 정보를 이용한 생산가능 수량 계산
        /// </summary>
        /// <param name="item"></param>
        /// <param name="routeCode"></param>
        /// <returns></returns>
        public async Task<int> GetProductionQtyWithRouting(ItemMaster item, string routeCode)
        {
            // Collects the item's usable lots at one route step: good, non-empty, not bad, not
            // scrap, active lots with Qty above 0 whose Attr02 equals routeCode. No lot gives 0.
            var stockItems = await this.DbContext.St.ItemStockMaster.SetFilter(x => x.ComCode, FilterTypes.Equle, item.ComCode)
                                                                    .SetFilter(x => x.DivCode, FilterTypes.Equle, item.DivCode)
                                                                    .SetFilter(x => x.ItemCode, FilterTypes.Equle, item.ItemCode)
                                                                    .SetFilter(x => x.Attr02, FilterTypes.Equle, routeCode)
                                                                    .SetFilter(x => x.IsGoodStock, FilterTypes.Equle, true)
                                                                    .SetFilter(x => x.IsEmpty, FilterTypes.Equle, false)
                                                                    .SetFilter(x => x.IsBadStock, FilterTypes.Equle, false)
                                                                    .SetFilter(x => x.IsScrapStock, FilterTypes.Equle, false)
                                                                    .SetFilter(x => x.Qty, FilterTypes.Over, 0)
                                                                    .SetFilter(x => x.IsUse, FilterTypes.Equle, true)
                                                                    .SetFilter(x => x.IsRemove, FilterTypes.Equle, false)
                                                                    .GetOnlyItemsAsync();
            if (stockItems.Count() == 0)
            {
                return 0;
            }

            // The total is not divided by any requirement, and Convert.ToInt32 rounds a fractional
            // decimal to the nearest whole number with halves going to the even side, so 12.5
            // gives 12 and 13.5 gives 14.
            return Convert.ToInt32(stockItems.Sum(x => x.Qty));
        }

        /// <summary>
        /// 라우팅 정보를 이용한 생산가능 수량 계산
        /// </summary>
        /// <param name="item"></param>
        /// <param name="tuipWcCode"></param>
        /// <returns></returns>
        public async Task<int> GetProductionQtyWithRouting2(ItemMaster item, string tuipWcCode)
        {
            var WhList = new List<string>();
            // tuipWcCode is a comma-separated warehouse list, so "W1,W2" becomes two codes;
            // entries are neither trimmed nor dropped when blank.
            var whCodes = tuipWcCode.Split(',');
            foreach (var whCode in whCodes)
            {
                WhList.Add(whCode);
            }

            // Takes the first active route BOM row whose parent is this item; its component
            // ItemCode and its Requirements drive the rest. No row gives 0.
            var routeBomItem = await this.DbContext.Mm.BomRouteMaster.SetFilter(x => x.ComCode, FilterTypes.Equle, item.ComCode)
                                                                      .SetFilter(x => x.DivCode, FilterTypes.Equle, item.DivCode)
                                                                      .SetFilter(x => x.ParentItemCode, FilterTypes.Equle, item.ItemCode)
                                                                      .SetFilter(x => x.IsUse, FilterTypes.Equle, true)
                                                                      .SetFilter(x => x.IsRemove, FilterTypes.Equle, false)
                                                                      .FirstOrDefaultAsync();

            if (routeBomItem == null)
            {
                return 0;
            }

            var stockItems = await this.DbContext.St.ItemStockMaster.SetFilter(x => x.ComCode, FilterTypes.Equle, item.ComCode)
                                                                    .SetFilter(x => x.DivCode, FilterTypes.Equle, item.DivCode)
                                                                    .SetFilter(x => x.ItemCode, FilterTypes.Equle, routeBomItem.ItemCode)
                                                                    .SetFilter(x => x.WhCode, FilterTypes.In, WhList)
                                                                    .SetFilter(x => x.IsGoodStock, FilterTypes.Equle, true)
                                                                    .SetFilter(x => x.IsEmpty, FilterTypes.Equle, false)
                                                                    .SetFilter(x => x.IsBadStock, FilterTypes.Equle, false)
                                                                    .SetFilter(x => x.IsScrapStock, FilterTypes.Equle, false)
                                                                    .SetFilter(x => x.Qty, FilterTypes.Over, 0)
                                                                    .SetFilter(x => x.IsUse, FilterTypes.Equle, true)
                                                                    .SetFilter(x => x.IsRemove, FilterTypes.Equle, false)
                                                                    .GetOnlyItemsAsync();
            if (stockItems.Count() == 0)
            {
                return 0;
            }

            // The component's usable stock in the listed warehouses is divided by the requirement
            // and truncated: 47 at 5 per unit gives 9.
            return Convert.ToInt32(Math.Truncate(stockItems.Sum(x => x.Qty) / routeBomItem.Requirements));
        }
        #endregion

        /// <summary>
        /// 품목마스터 복사용
        /// </summary>
        /// <returns></returns>
        public ItemMaster CreateItemMasterToCopy(ItemMaster targetItem)
        {
            // Returns a new, unsaved item master that copies the unit, type, stock, pricing,
            // warehouse, QC and most attribute fields of targetItem. ItemCode, ItemName,
            // SafetyStockQty, LinkItemID and ItemAttr05, 07, 12 and 13 are not copied, and the
            // copy is always active.
            var org = targetItem;
            var item = DbContext.Mm.ItemMaster.NewItem();

            item.ComCode = org.ComCode;
            item.DivCode = org.DivCode;
            item.ItemUnit = org.ItemUnit;
            item.ItemAttr04 = org.ItemAttr04;
            item.ItemSpec = org.ItemSpec;
            item.ItemType = org.ItemType;
            item.ItemOpCode = org.ItemOpCode;
            item.ItemRmdLotSize = org.ItemRmdLotSize;
            item.ItemStockInType = org.ItemStockInType;
            item.ItemStockOutType = org.ItemStockOutType;
            item.ItemOrderPolicyType = org.ItemOrderPolicyType;
            item.WhCode = org.WhCode;
            item.ItemDeAttr01 = org.ItemDeAttr01;
            item.ItemDeAttr02 = org.ItemDeAttr02;
            item.ItemDeAttr03 = org.ItemDeAttr03;
            item.ItemDeAttr04 = org.ItemDeAttr04;
            item.ItemDeUnit01 = org.ItemDeUnit01;
            item.ItemDeUnit02 = org.ItemDeUnit02;
            item.ItemDeUnit03 = org.ItemDeUnit03;
            item.ItemDeUnit04 = org.ItemDeUnit04;
            item.ItemAttr11 = org.ItemAttr11;
            item.ItemAttr08 = org.ItemAttr08;
            item.ItemAttr09 = org.ItemAttr09;
            item.ItemAttr10 = org.ItemAttr10;
            item.ItemScrapQty = org.ItemScrapQty;
            item.ItemCT = org.ItemCT;
            item.ItemPrPrice = org.ItemPrPrice;
            item.ItemSePrice = org.ItemSePrice;
            item.ItemQcCheck01 = org.ItemQcCheck01;
            item.ItemQcCheck02 = org.ItemQcCheck02;
            item.ItemQcCheck03 = org.ItemQcCheck03;
            item.IsUseExUnit = org.IsUseExUnit;
            item.ItemExUnit = org.ItemExUnit;
            item.ItemExFunc = org.ItemExFunc;
            item.ItemAttr02 = org.ItemAttr02;
            item.ItemAttr03 = org.ItemAttr03;
            item.LinkItemCode = org.LinkItemCode;
            item.Remark = org.Remark;
            item.ItemAttr01 = org.ItemAttr01;
            item.ItemAttr06 = org.ItemAttr06;
            item.IsUse = true;
            item.IsRemove = false;

            return item;
        }

        #region "팔레트"

        /// <summary>
        /// 팔레트 생성
        /// </summary>
        public async Task<EntityRepository<PalletItemMaster>> InsertPalletItemMasters(EntityRepository<PalletItemMaster> masters, DateTime PalletDate, string CustCode, string User)
        {
            // Joins a transaction that is already open: the method begins, commits or rolls back
            // only when none was open on entry, and otherwise leaves that to the caller.
            bool isBeginTran = DbContext.Dac.IsBeginTran();
            var result = new EntityRepository<PalletItemMaster>();
            try
            {
                if (!isBeginTran) DbContext.Dac.BeginTran();

                // Each pallet gets its number from the GeneratorSiDocNo procedure, the same one
                // used for stock-in documents; with no config row, PimNo stays as given.
                var mmConfig = DbContext.Bs.V_CFG_MM_10.GetOnlyItems().FirstOrDefault();

                foreach (var master in masters)
                {
                    if (mmConfig != null)
                    {
                        var proc = mmConfig.GeneratorSiDocNo;
                        DbContext.Dac.CommandText = $"EXEC {proc}";
                        DbContext.Dac.Command.CommandType = System.Data.CommandType.Text;
                        master.PimNo = (string)DbContext.Dac.ExecuteScalar();
                    }

                    master.CustCode = CustCode;
                    master.PalletDate = PalletDate;
                    // A new pallet starts with nothing done: LeftQty equals TotalQty and CompQty
                    // is 0.
                    master.LeftQty = master.TotalQty;
                    master.CompQty = 0m;
                    master.IsCompleted = false;
                    master.CreateDate = DateTime.Now;
                    master.CreateUser = User;
                    master.UpdateDate = DateTime.Now;
                    master.UpdateUser = User;

                    var res = await DbContext.Mm.PalletItemMaster.OnlyEntityInsert(master);

                    result.Add(res);
                }

                if (!isBeginTran) DbContext.Dac.Commit();

                return result;
            }
            catch
            {
                // A failure yields null instead of an exception; inside an outer transaction
                // nothing is rolled back here.
                if (!isBeginTran) DbContext.Dac.RollBack();
                return null;
            }
        }

        /// <summary>
        /// 팔레트 삭제
        /// </summary>
        public async Task<bool> RemovePalletItemMaster(PalletItemMaster master, string User)
        {
            // Soft-deletes a pallet (IsUse false, IsRemove true) and reports success as true or
            // false. The open-transaction rule of InsertPalletItemMasters applies here too.
            bool isBeginTran = DbContext.Dac.IsBeginTran();
            try
            {
                if (!isBeginTran) DbContext.Dac.BeginTran();

                master.IsUse = false;
                master.IsRemove = true;
                master.UpdateDate = DateTime.Now;
                master.UpdateUser = User;

                await DbContext.Mm.PalletItemMaster.OnlyEntityUpdate(master);
                if (!isBeginTran) DbContext.Dac.Commit();
                return true;
            }
            catch
            {
                if (!isBeginTran) DbContext.Dac.RollBack();
                return false;
            }
        }

        /// <summary>
        /// 팔레트 디테일 생성
        /// </summary>
        public async Task<bool> InsertPalletItemDetails(PalletItemMaster master, List<PalletItemDetail> details, DateTime ExpiryDate, string User)
        {
            // Saves pallet detail rows, keeps the stock lots behind them in step, and updates the
            // pallet's progress. New rows share one freshly generated lot, and their total
            // quantity is received into a new stock lot under "110". Edited rows whose quantity or
            // weight changed make every lot on the pallet be reconciled. Returns false on any
            // failure and joins an outer transaction when one is open.
            bool isBeginTran = DbContext.Dac.IsBeginTran();
            try
            {
                if (!isBeginTran) DbContext.Dac.BeginTran();
                var proc = DbContext.Pp.DataManager.PpConfig.CodeAttr07; //lotGenerator
                // The lot procedure text from PpConfig.CodeAttr07 is used as a format string whose
                // {0} receives "L" plus the ItemID and a dot; ItemID 42 gives "L42.".
                proc = string.Format(proc, $"L{master.ItemID}.");

                DbContext.Dac.CommandText = $"EXEC {proc}";
                DbContext.Dac.Command.CommandType = System.Data.CommandType.Text;
                // One lot number is generated per call, even when no new detail follows, and every
                // new detail in this call takes it.
                var newLotNo = (string)DbContext.Dac.ExecuteScalar();

                // The lambda is only defined here. It runs once, below, and only when the new rows
                // brought both quantity and weight.
                Func<Task<ItemStockMaster>> insertNewStockItem = async () =>
                {
                    var NewStockItem = DbContext.St.ItemStockMaster.NewItem();
                    NewStockItem.ItemID = master.ItemID;
                    NewStockItem.BsDate = NewStockItem.BsDate ?? DateTime.Today;
                    NewStockItem.BsFullDate = NewStockItem.BsFullDate ?? DateTime.Now;
                    // FifoIndex1 is BsDate written as yyyyMMdd and parsed as an integer, so later
                    // dates give higher values.
                    NewStockItem.FifoIndex1 = Convert.ToInt32(NewStockItem.BsDate.Value.ToString("yyyyMMdd"));
                    NewStockItem.FsDate = DateTime.Now;
                    NewStockItem.FrCustCode = master.CustCode;
                    NewStockItem.ComCode = master.ComCode;
                    NewStockItem.DivCode = master.DivCode;
                    NewStockItem.CreateDate = DateTime.Now;
                    NewStockItem.CreateUser = User;
                    NewStockItem.UpdateDate = DateTime.Now;
                    NewStockItem.UpdateUser = User;
                    NewStockItem.LotNo = newLotNo;
                    NewStockItem.PrCode = NewStockItem.LotNo;
                    NewStockItem.Attr01 = master.Item.ItemAttr02;
                    NewStockItem.Attr02 = master.Item.ItemAttr03;
                    NewStockItem.WhCode = master.Item.WhCode;

                    return await DbContext.St.ItemStockMaster.OnlyEntityInsert(NewStockItem);
                };

                decimal sumNewDetailQty = 0;
                decimal sumNewDetailWeight = 0;
                List<PalletItemDetail> updateDetailList = new List<PalletItemDetail>();
                foreach (var detail in details)
                {

                    // PidID 0 marks an unsaved row, which is inserted and counted toward the new
                    // lot; a positive PidID marks an existing row, which is updated.
                    if (detail.PidID == 0)
                    {
                        detail.LotNo = newLotNo;
                        detail.PimID = master.PimID;
                        detail.PidNo = master.PimNo;
                        detail.ItemID = master.ItemID;
                        detail.ExpiryDate = ExpiryDate;
                        detail.ComCode = master.ComCode;
                        detail.DivCode = master.DivCode;
                        detail.IsUse = true;
                        detail.IsRemove = false;
                        detail.CreateDate = DateTime.Now;
                        detail.CreateUser = User;
                        detail.UpdateDate = DateTime.Now;
                        detail.UpdateUser = User;

                        sumNewDetailQty += detail.DetailQty;
                        sumNewDetailWeight += detail.DetailWeight;
                        await DbContext.Mm.PalletItemDetail.OnlyEntityInsert(detail);
                    }
                    else if (detail.PidID > 0)
                    {
                        detail.UpdateDate = DateTime.Now;
                        detail.UpdateUser = User;
                        await DbContext.Mm.PalletItemDetail.OnlyEntityUpdate(detail);
                        // Only edited rows whose DetailQty or DetailWeight appear among the
                        // changed fields trigger the reconciliation below.
                        if (detail.__UpdateFields.Contains(nameof(PalletItemDetail.DetailQty)) || detail.__UpdateFields.Contains(nameof(PalletItemDetail.DetailWeight)))
                            updateDetailList.Add(detail);

                    }
                }
                #region New Insert StockItem
                // Both sums must be positive; new rows with quantity but no weight create no stock
                // lot.
                if (sumNewDetailQty > 0 && sumNewDetailWeight > 0)
                {
                    var actCode = Guid.NewGuid().ToString().ToUpper();
                    var new_item = await insertNewStockItem();
                    if (new_item.ItemID == 0)
                    {
                        throw new Exception("아이템 정보가 없습니다. (ItemID)");
                    }
                    if (!new_item.BsDate.HasValue)
                    {
                        new_item.BsDate = DateTime.Today;
                        new_item.BsFullDate = DateTime.Now;
                    }
                    if (new_item.FifoIndex1 == 0)
                    {
                        new_item.FifoIndex1 = Convert.ToInt32(new_item.BsDate.Value.ToString("yyyyMMdd"));
                    }
                    new_item.Weight = sumNewDetailWeight;
                    // The weight is set on the lot object before posting; the "110" posting passes
                    // the summed quantity and no master or detail.
                    await DbContext.St.DataManager.StockInOutUpdate(new_item, "110", sumNewDetailQty, actCode);
                }
                #endregion
                #region Update StockItem Qty & Weight
                if (updateDetailList.Count > 0)
                {
                    var actCode = Guid.NewGuid().ToString().ToUpper();
                    // Reconciliation groups all the details passed in, new and old, by LotNo and
                    // compares each group's totals with the stored lot. A lot at 50 whose rows now
                    // sum to 55 is posted under "8100" for 5, rows summing to 46 post "8200" for
                    // 4, and equal sums post nothing. A changed weight total is written to the lot
                    // directly.
                    var lotGroups = details.GroupBy(x => x.LotNo);
                    foreach (var group in lotGroups)
                    {
                        var qty = group.Sum(x => x.DetailQty);
                        var weight = group.Sum(x => x.DetailWeight);
                        var target = DbContext.St.ItemStockMaster.SetFilter(x => x.LotNo, FilterTypes.Equle, group.Select(x => x.LotNo).FirstOrDefault()).GetOnlyItems().FirstOrDefault();

                        if (target != null)
                        {
                            if (qty > target.Qty)
                            {
                                await DbContext.St.DataManager.StockInOutUpdate(target, "8100", qty - target.Qty, actCode);
                            }
                            else if (qty < target.Qty)
                            {
                                await DbContext.St.DataManager.StockInOutUpdate(target, "8200", target.Qty - qty, actCode);
                            }

                            if (weight != target.Weight)
                            {
                                target.Weight = weight;
                                await DbContext.St.ItemStockMaster.OnlyEntityUpdate(target);
                            }
                        }
                    }
                }
                #endregion

                // Progress counts rows, not quantity. With TotalQty 10 and 4 details passed,
                // LeftQty becomes 6 and CompQty 4, and the pallet is marked complete only when
                // that count reaches TotalQty.
                master.LeftQty = master.TotalQty - details.Count;
                master.CompQty = details.Count;
                master.UpdateDate = DateTime.Now;
                master.UpdateUser = User;
                if (master.CompQty == master.TotalQty)
                {
                    master.IsCompleted = true;
                }

                await DbContext.Mm.PalletItemMaster.OnlyEntityUpdate(master);
                if (!isBeginTran) DbContext.Dac.Commit();
                return true;
            }
            catch
            {
                if (!isBeginTran) DbContext.Dac.RollBack();
                return false;
            }
        }
        #endregion

        #endregion
    }
}
