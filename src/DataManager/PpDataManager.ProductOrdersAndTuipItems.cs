/*
 * Saves production order masters with their details inside a transaction, and keeps a production
 * result's TuipItems list in step with the stored BOM OrderTuipItems rows of an order. Both save
 * methods follow one flow: stamp audit fields, draw an order number for new masters, build or
 * update details, save the master to get its PomID, then number and save the details and refresh
 * each detail's quantities. The tuip methods find usable stock by lot number through
 * FindItemStockMaster. As items are loaded, added and removed, they keep the in-memory TuipSeq
 * values and the stored Seq values running consecutively from 1.
 */
using PelneZa.Core.DB;
using PelneZa.Core.Model.ST;
using NCalc;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using Wavegram.RxControls.Data;
using Wavegram.RxControls.Data.Entity;
using Wavegram.RxEntityFramework;
using Wavegram.RxEntityFramework.DbDac;

using Model = PelneZa.Core.Model;
using PelneZa.Core.Model.MM;
using PelneZa.Core.Model.PP;
using PelneZa.Core.Model.BS;

namespace PelneZa.Core.DataManager
{
    public partial class PpDataManager
    {        

        public async Task<bool> ProductOrderInsertOrUpdate(ProductOrderMaster master, string userName)
        {
            // When the caller already holds an open transaction, this method neither begins,
            // commits nor rolls it back, and leaves that to the caller. It only manages a
            // transaction it starts itself.
            bool isOutTran = DbContext.Dac.IsBeginTran();
            try
            {
                if (!isOutTran) DbContext.Dac.BeginTran();
                // A new master gets audit fields and version 1. Its left quantity is the full
                // ordered quantity, and its end date equals its start date.
                if (master.__IsNew)
                {
                    master.CreateUser = userName;
                    master.CreateDate = DateTime.Now;
                    master.Version = 1;
                    master.OrderLeftQty = master.OrderQty;
                    master.PomToDate = master.PomFrDate;

                    // The order number is the scalar result of the configured procedure. With no
                    // PpConfig, PomNo keeps whatever value the caller set.
                    if (PpConfig != null)
                    {
                        string proc = PpConfig.GeneratorPodDocNo;
                        DbContext.Dac.CommandText = String.Format("EXEC {0}", proc);
                        DbContext.Dac.Command.CommandType = CommandType.Text;
                        master.PomNo = (string)DbContext.Dac.ExecuteScalar();
                    }

                    // A null IsEquipOrder counts as a plain order. A plain order discards whatever
                    // details the context set holds and gets exactly one detail mirroring the
                    // master. An equipment order keeps the details already in the set and only
                    // stamps them.
                    if (master.IsEquipOrder != true)
                    {
                        DbContext.Pp.ProductOrderDetail.Clear();
                        ProductOrderDetail detail = DbContext.Pp.ProductOrderDetail.NewItem();
                        detail.ComCode = master.ComCode;
                        detail.DivCode = master.DivCode;
                        detail.PogID = master.PogID;
                        detail.EquipID = 0;
                        detail.WcCode = master.WcCode;
                        detail.ItemID = master.ItemID;
                        detail.ItemCode = master.ItemCode;
                        detail.PodNo = master.PomNo;
                        detail.Remark = string.Empty;
                        detail.IsUse = true;
                        detail.IsRemove = false;
                        detail.CreateDate = (DateTime)master.CreateDate;
                        detail.CreateUser = master.CreateUser;
                        detail.OrderQty = master.OrderQty;
                        detail.UpdateUser = userName;
                        detail.UpdateDate = DateTime.Now;
                        // PomAttr07 holds the equipment id as text. Null or empty gives 0, and a
                        // non-numeric value makes Convert.ToInt64 throw, which the catch below
                        // turns into a false result.
                        detail.EquipID = string.IsNullOrEmpty(master.PomAttr07) ? 0 : Convert.ToInt64(master.PomAttr07);
                        DbContext.Pp.ProductOrderDetail.Add(detail);
                    }
                    else
                    {
                        foreach (ProductOrderDetail detail in DbContext.Pp.ProductOrderDetail)
                        {
                            detail.Remark = detail.Remark ?? string.Empty;
                            detail.IsUse = true;
                            detail.IsRemove = false;
                            detail.CreateDate = (DateTime)master.CreateDate;
                            detail.CreateUser = master.CreateUser;
                            detail.UpdateUser = userName;
                            detail.UpdateDate = DateTime.Now;
                            detail.EquipID = string.IsNullOrEmpty(master.PomAttr07) ? 0 : Convert.ToInt64(master.PomAttr07);
                        }
                    }
                }
                else
                {
                    // An update bumps the versions and pushes the master's OrderQty onto every
                    // detail in the set.
                    master.Version++;
                    foreach (ProductOrderDetail detail in DbContext.Pp.ProductOrderDetail)
                    {
                        detail.Version++;
                        detail.OrderQty = master.OrderQty;
                        detail.UpdateUser = userName;
                        detail.UpdateDate = DateTime.Now;
                        detail.EquipID = string.IsNullOrEmpty(master.PomAttr07) ? 0 : Convert.ToInt64(master.PomAttr07);
                    }
                }

                // An active master clears its own removal flag and that of every detail. An
                // inactive master leaves those flags as they are.
                if (master.IsUse == true)
                {
                    master.IsRemove = false;
                    foreach (ProductOrderDetail detail in DbContext.Pp.ProductOrderDetail)
                    {
                        detail.IsRemove = false;
                    }
                }

                // Every save, new or updated, ends with status "20" and fresh update stamps on the
                // master.
                master.PomStatus = "20";
                master.UpdateUser = userName;
                master.UpdateDate = DateTime.Now;
                // The master is saved before its details so that its PomID is available to link
                // them.
                ProductOrderMaster res = await DbContext.Pp.ProductOrderMaster.OnlyEntityInsertOrUpdate(master);

                long PomID = res.PomID;
                int cnt = 1;
                // Example: PomNo "A100" with three equipment details gives A100-01, A100-02 and
                // A100-03. A plain order ends with PodNo equal to PomNo. Each detail's left
                // quantity is reset to its full OrderQty.
                foreach (ProductOrderDetail orderDetail in DbContext.Pp.ProductOrderDetail)
                {
                    orderDetail.PomID = PomID;
                    orderDetail.PodNo = master.PomNo + "-" + cnt.ToString("00");
                    orderDetail.Version = 1;
                    orderDetail.OrderLeftQty = orderDetail.OrderQty;

                    if (master.IsEquipOrder != true)
                    {
                        orderDetail.PodNo = master.PomNo;
                    }
                    cnt++;
                }
                DbContext.Pp.ProductOrderDetail.Save();

                // The quantity refresh runs after Save, so it works on the detail rows as stored,
                // by their PodID.
                foreach (ProductOrderDetail detail in DbContext.Pp.ProductOrderDetail)
                {
                    DbContext.Pp.DataManager.UpdateOrderDtlQty(detail.PodID);
                }

                if (!isOutTran) DbContext.Dac.Commit();

                return true;
            }
            catch
            {
                // Any exception, including one from the awaited master save, is swallowed here.
                // The caller learns of the failure only through the false result.
                if (!isOutTran) DbContext.Dac.RollBack();

                return false;
            }
        }

        /// <summary>
        /// Same flow as ProductOrderInsertOrUpdate, but works on the caller's detail list instead
        /// of the context set. For a plain new order one detail is appended to the list, which is
        /// not cleared first.
        /// </summary>
        public async Task<bool> ProductOrderInsertOrUpdateII(ProductOrderMaster master, List<ProductOrderDetail> details, string userName)
        {
            bool isOutTran = DbContext.Dac.IsBeginTran();
            try
            {
                if (!isOutTran) DbContext.Dac.BeginTran();
                if (master.__IsNew)
                {
                    master.CreateUser = userName;
                    master.CreateDate = DateTime.Now;
                    master.Version = 1;
                    master.OrderLeftQty = master.OrderQty;
                    master.PomToDate = master.PomFrDate;

                    if (PpConfig != null)
                    {
                        string proc = PpConfig.GeneratorPodDocNo;
                        DbContext.Dac.CommandText = String.Format("EXEC {0}", proc);
                        DbContext.Dac.Command.CommandType = CommandType.Text;
                        master.PomNo = (string)DbContext.Dac.ExecuteScalar();
                    }

                    if (master.IsEquipOrder != true)
                    {
                        // The detail is created through the context set's NewItem, but it is
                        // tracked only in the caller's list. The caller therefore sees the added
                        // detail after the call returns.
                        ProductOrderDetail detail = DbContext.Pp.ProductOrderDetail.NewItem();
                        detail.ComCode = master.ComCode;
                        detail.DivCode = master.DivCode;
                        detail.PogID = master.PogID;
                        detail.EquipID = 0;
                        detail.WcCode = master.WcCode;
                        detail.ItemID = master.ItemID;
                        detail.ItemCode = master.ItemCode;
                        detail.PodNo = master.PomNo;
                        detail.Remark = string.Empty;
                        detail.IsUse = true;
                        detail.IsRemove = false;
                        detail.CreateDate = (DateTime)master.CreateDate;
                        detail.CreateUser = master.CreateUser;
                        detail.OrderQty = master.OrderQty;
                        detail.UpdateUser = userName;
                        detail.UpdateDate = DateTime.Now;
                        detail.EquipID = string.IsNullOrEmpty(master.PomAttr07) ? 0 : Convert.ToInt64(master.PomAttr07);
                        details.Add(detail);
                    }
                    else
                    {
                        // For an equipment order the caller's list must already hold the details.
                        // An empty list saves the master with no details.
                        foreach (ProductOrderDetail detail in details)
                        {
                            detail.Remark = detail.Remark ?? string.Empty;
                            detail.IsUse = true;
                            detail.IsRemove = false;
                            detail.CreateDate = (DateTime)master.CreateDate;
                            detail.CreateUser = master.CreateUser;
                            detail.UpdateUser = userName;
                            detail.UpdateDate = DateTime.Now;
                            detail.EquipID = string.IsNullOrEmpty(master.PomAttr07) ? 0 : Convert.ToInt64(master.PomAttr07);
                        }
                    }
                }
                else
                {
                    master.Version++;
                    foreach (ProductOrderDetail detail in details)
                    {
                        detail.Version++;
                        detail.OrderQty = master.OrderQty;
                        detail.UpdateUser = userName;
                        detail.UpdateDate = DateTime.Now;
                        detail.EquipID = string.IsNullOrEmpty(master.PomAttr07) ? 0 : Convert.ToInt64(master.PomAttr07);
                    }
                }

                if (master.IsUse == true)
                {
                    master.IsRemove = false;
                    foreach (ProductOrderDetail detail in details)
                    {
                        detail.IsRemove = false;
                    }
                }

                master.PomStatus = "20";
                master.UpdateUser = userName;
                master.UpdateDate = DateTime.Now;
                ProductOrderMaster res = await DbContext.Pp.ProductOrderMaster.OnlyEntityInsertOrUpdate(master);
                
                long PomID = res.PomID;
                int cnt = 1;
                foreach (ProductOrderDetail orderDetail in details)
                {
                    orderDetail.PomID = PomID;
                    orderDetail.PodNo = master.PomNo + "-" + cnt.ToString("00");
                    orderDetail.Version = 1;
                    orderDetail.OrderLeftQty = orderDetail.OrderQty;

                    if (master.IsEquipOrder != true)
                    {
                        orderDetail.PodNo = master.PomNo;
                    }
                    cnt++;
                }

                // Details are saved one at a time, and each save is followed by its quantity
                // refresh, instead of a single Save of the context set.
                foreach (ProductOrderDetail detail in details)
                {
                    await DbContext.Pp.ProductOrderDetail.OnlyEntityInsertOrUpdate(detail);
                    DbContext.Pp.DataManager.UpdateOrderDtlQty(detail.PodID);
                }

                if (!isOutTran) DbContext.Dac.Commit();

                return true;
            }
            catch
            {
                // As in the set-based version, failure shows only as false. With an outer
                // transaction, undoing the earlier writes is left to the owner of that
                // transaction.
                if (!isOutTran) DbContext.Dac.RollBack();

                return false;
            }
        }

        /// <summary>
        /// Returns the first good-stock record with a positive quantity whose lot matches and whose
        /// item code appears among the result's detail items. Returns null when there is no such
        /// record.
        /// </summary>
        public ItemStockMaster FindItemStockMaster(string lotno, ProductResultMaster master)
        {
            List<string> itemcodes = new List<string>();

            // Repeated item codes among the details do no harm, since they only feed an In filter.
            foreach (ProductResultDetail item in master.DetailItems)
            {
                itemcodes.Add(item.ItemCode);
            }

            ItemStockMaster tuipItem = DbContext.St.ItemStockMaster.SetFilter(x => x.IsGoodStock, FilterTypes.Equle, true)
                .SetFilter(x => x.ItemCode, FilterTypes.In, itemcodes)
                .SetFilter(x => x.LotNo, FilterTypes.Equle, lotno)
                .SetFilter(x => x.Qty, FilterTypes.Over, 0).GetOnlyItems().FirstOrDefault();

            return tuipItem;
        }

        public async Task<ProductResultMaster> GetBomOrderTuipItems(ProductOrderDetail order, ProductResultMaster master)
        {
            // 데이터베이스의 로트순서를 살펴보고 dialog tuip와 비교

            List<OrderTuipItems> orderTuipItems = DbContext.Pp.OrderTuipItems.SetFilter(x => x.OrderID, FilterTypes.Equle, order.PodID)
                .SetFilter(x => x.OrderType, FilterTypes.Equle, "BOM")
                .SetFilter(x => x.IsUse, FilterTypes.Equle, true)
                .SetFilter(x => x.IsRemove, FilterTypes.Equle, false)
                .SetOrderby(x => x.Seq).GetOnlyItems().ToList();

            // Rows with no matching stock are collected first and removed after the loop, because
            // removing them from orderTuipItems while enumerating it would throw.
            ObservableCollection<OrderTuipItems> deleteList = new ObservableCollection<OrderTuipItems>();
            foreach (OrderTuipItems tuip in orderTuipItems)
            {
                ItemStockMaster item = FindItemStockMaster(tuip.SmLotNo, master);

                if (item != null)
                {
                    // Stock already in TuipItems, matched by SmID, is not added twice. New stock
                    // takes the next position; for example, it becomes the fourth item when three
                    // are present.
                    if (!master.TuipItems.Any(x => x.SmID == item.SmID))
                    {
                        int seq = master.TuipItems.Count + 1;
                        item.TuipSeq = seq;
                        master.TuipItems.Add(item);
                    }
                }
                else
                {
                    // 없으면 delete list에 넣어서 지워줌
                    deleteList.Add(tuip);
                }
            }

            // An unmatched row leaves both the local list and the stored table.
            foreach (OrderTuipItems del in deleteList)
            {
                orderTuipItems.Remove(del);
                DbContext.Pp.OrderTuipItems.OnlyEntityDelete(del);
            }

            // The remaining rows are renumbered from 1 in their stored Seq order, so Seq 1, 2, 3
            // with row 2 deleted becomes 1, 2. Every remaining row is written back, even when its
            // Seq did not change.
            int cnt = 1;
            foreach (OrderTuipItems tuip in orderTuipItems)
            {
                tuip.Seq = cnt;
                cnt++;
                await DbContext.Pp.OrderTuipItems.OnlyEntityUpdate(tuip);
            }


            // The same master instance is returned, with TuipItems extended in place.
            return master;
        }
        public async Task InsertBomOrderTuipItems(ProductOrderDetail order, ProductResultMaster master, ItemStockMaster tuipItem, 
            string userName, bool isUseDB = false)
        {
            // Stock already in TuipItems makes the whole call do nothing, including the database
            // write.
            if (!master.TuipItems.Any(x => x.SmID == tuipItem.SmID))
            {
                int seq = master.TuipItems.Count + 1;
                tuipItem.TuipSeq = seq;

                master.TuipItems.Add(tuipItem);

                // 만일 기존 자재가 있는 상태에서 추가한 것이면 자동으로 DB에 tuip 내용을 반영한다.
                if (isUseDB == true)
                {
                    var tuipItems = DbContext.Pp.OrderTuipItems.SetFilter(x => x.OrderID, FilterTypes.Equle, order.PodID)
                        .SetFilter(x => x.OrderType, FilterTypes.Equle, "BOM")
                        .SetFilter(x => x.IsUse, FilterTypes.Equle, true)
                        .SetFilter(x => x.IsRemove, FilterTypes.Equle, false).GetOnlyItems();

                    // The stored Seq is based on the order's active BOM rows, not on the in-memory
                    // list; for example, two stored rows give Seq 3.
                    int tuipSeq = tuipItems.Count() + 1;
                    OrderTuipItems newTuipItem = DbContext.Pp.OrderTuipItems.NewItem();
                    newTuipItem.OrderID = order.PodID;
                    newTuipItem.OrderType = "BOM";
                    newTuipItem.OrderNo = order.PodNo;
                    newTuipItem.Seq = tuipSeq;

                    newTuipItem.SmID = tuipItem.SmID;
                    newTuipItem.SmLotNo = tuipItem.LotNo;
                    newTuipItem.ComCode = tuipItem.ComCode;
                    newTuipItem.DivCode = tuipItem.DivCode;
                    newTuipItem.IsUse = true;
                    newTuipItem.IsRemove = false;
                    newTuipItem.CreateDate = DateTime.Now;
                    newTuipItem.CreateUser = userName;
                    newTuipItem.UpdateDate = DateTime.Now;
                    newTuipItem.UpdateUser = userName;

                    await DbContext.Pp.OrderTuipItems.OnlyEntityInsert(newTuipItem);
                }
            }
        }

        public async Task DeleteBomOrderTuipItems(ProductOrderDetail order, ProductResultMaster master,
            ItemStockMaster tuipItem, bool isUseDB = false)
        {
            // Without isUseDB, neither the in-memory sequence nor the stored rows change, and the
            // item is only removed from the list at the end.
            if (isUseDB == true)
            {
                // 지우려는 아이템을 지워주고 다음 seq들은 앞으로 밀어준다.
                if (tuipItem.TuipSeq > 0)
                {
                    // Later items close the gap, so removing TuipSeq 2 from 1, 2, 3, 4 turns 3 and
                    // 4 into 2 and 3. A TuipSeq of 0 or less skips this shift.
                    foreach (ItemStockMaster tuip in master.TuipItems)
                    {
                        if (tuip.TuipSeq > tuipItem.TuipSeq)
                        {
                            tuip.TuipSeq = tuip.TuipSeq - 1;
                        }
                    }
                }
                var tuipItems = DbContext.Pp.OrderTuipItems.SetFilter(x => x.OrderID, FilterTypes.Equle, order.PodID)
                        .SetFilter(x => x.OrderType, FilterTypes.Equle, "BOM")
                        .SetFilter(x => x.IsUse, FilterTypes.Equle, true)
                        .SetFilter(x => x.IsRemove, FilterTypes.Equle, false).GetOnlyItems();

                // The stored row is matched by SmID. When none exists, no stored row is renumbered
                // or deleted.
                OrderTuipItems targetItem = tuipItems.Where(x => x.SmID == tuipItem.SmID).FirstOrDefault();

                if (targetItem != null)
                {
                    foreach (OrderTuipItems tuip in tuipItems)
                    {
                        // Stored rows are shifted using the removed item's in-memory TuipSeq as
                        // the threshold, and each shifted row is written at once.
                        if (tuip.Seq > tuipItem.TuipSeq)
                        {
                            tuip.Seq = tuip.Seq - 1;
                            tuip.UpdateDate = DateTime.Now;
                            await DbContext.Pp.OrderTuipItems.OnlyEntityUpdate(tuip);
                        }
                    }
                    DbContext.Pp.OrderTuipItems.OnlyEntityDelete(targetItem);
                }

            }
            // Removal from TuipItems happens in every case, whether or not the database was
            // touched.
            master.TuipItems.Remove(tuipItem);
        }
    }
}
