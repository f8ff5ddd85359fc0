/*
 * Deducts production stock by backflush and records raw-material production output. Each deduction
 * builds a filtered, ordered list of stock rows and walks it, taking from each row until the
 * required quantity is met. Each take goes to DbContext.St.DataManager.StockInOutUpdate with a
 * movement code and an activity code, and error PP0071-01 is thrown when stock runs short. The
 * routed variant works per BOM line, choosing rows by item type, the item's last route step and a
 * company setting. CreateProductRawMaterial saves a master and its numbered details, books each
 * detail's output into stock, then deducts the raw material from warehouses resolved through group
 * code M0010.
 */
using System;
using Wavegram.RxControls.Data.Entity;
using Wavegram.RxEntityFramework;
using PelneZa.Core.DB;
using System.Dynamic;
using PelneZa.Core.Model.BS;
using PelneZa.Core.Model.PP;
using PelneZa.Core.Model.ST;
using System.Linq;
using PelneZa.Core.Model.MM;
using PelneZa.Core.Model;
using System.Threading.Tasks;
using System.Collections.Generic;
using Wavegram.RxControls.Data;
using Wavegram.RxEntityFramework.DbDac;
using System.Security.Cryptography;
using NCalc;

namespace PelneZa.Core.DataManager
{
    public partial class PpDataManager
    {
        /// <summary>
        /// For each BOM line, takes stockQty times the line's Requirements out of stock as movement
        /// code 25. The company ID is read once before the loop because it decides both the Attr02
        /// route filter and the sort order for every line. An empty bomItems moves no stock.
        /// </summary>
        private async Task __BFStockOutUpdateWithRouting(EntityRepository<BomRouteMaster> bomItems, string frWhCodes, decimal stockQty, string actCode)
        {
            var companyID = string.Empty;
            // companyID stays empty when the setting row or its CodeAttr01 is missing, which puts
            // every line on the non-PELVIREX path.
            var settingItem = await this.DbContext.Bs.DataManager.GetCompanySettingValue("1000", "10", "COMMON", "CompanyID");
            if (settingItem != null && !string.IsNullOrEmpty(settingItem.CodeAttr01))
            {
                companyID = settingItem.CodeAttr01;
            }

            foreach (var bomItem in bomItems)
            {
                GroupCodeItem lastRouteInfo = null;

                var itemInfo = DbContext.Mm.ItemMaster.SetFilter(x => x.ItemID, FilterTypes.Equle, bomItem.ItemID).GetOnlyItems()
                    .FirstOrDefault();
                
                if (itemInfo != null)
                {
                    string routeMasterCode = itemInfo.ItemAttr02;
                    string routeDetailCode = itemInfo.ItemAttr03;

                    // With both codes, the last route step is the in-use, non-removed M0081 group
                    // code row for the route master with the highest CodeAttr02. With a route
                    // master but no detail code, lastRouteInfo stays null. A missing route master
                    // gives an empty step, so the later checks see null codes.
                    if (!string.IsNullOrEmpty(routeMasterCode) && !string.IsNullOrEmpty(routeDetailCode))
                    {
                        var routeInfos = DbContext.Bs.GroupCodeItem.SetFilter(x => x.GroupCode, FilterTypes.Equle, "M0081")
                                                                    .SetFilter(x => x.CodeAttr01, FilterTypes.Equle, routeMasterCode)
                                                                    .SetFilter(x => x.ComCode, FilterTypes.Equle, itemInfo.ComCode)
                                                                    .SetFilter(x => x.DivCode, FilterTypes.Equle, itemInfo.DivCode)
                                                                    .SetFilter(x => x.IsUse, FilterTypes.Equle, true)
                                                                    .SetFilter(x => x.IsRemove, FilterTypes.Equle, false).GetOnlyItems().OrderBy(x => x.CodeAttr02);
                        // LastOrDefault returns null when no row matches, which skips both route
                        // filters below.
                        lastRouteInfo = routeInfos.LastOrDefault();
                    }
                    else if (string.IsNullOrEmpty(routeMasterCode))
                    {
                        lastRouteInfo = new GroupCodeItem()
                        {
                            CodeAttr01 = null,
                            CodeValue = null
                        };
                    }
                }

                // Split keeps surrounding spaces and empty entries, so the warehouse list has to
                // hold bare comma-separated codes to match WhCode.
                List<string> whcode_list = frWhCodes.Split(',').ToList();

                // Candidates are positive, in-use, non-removed, non-scrap, non-bad stock rows of
                // this BOM item.
                var stocks =
                    DbContext.St.ItemStockMaster.SetFilter(x => x.ItemID, FilterTypes.Equle, bomItem.ItemID)
                        .SetFilter(x => x.IsScrapStock, FilterTypes.Equle, false)
                        .SetFilter(x => x.IsBadStock, FilterTypes.Equle, false)
                        .SetFilter(x => x.IsUse, FilterTypes.Equle, true).
                        SetFilter(x => x.IsRemove, FilterTypes.Equle, false)
                        .SetFilter(x => x.Qty, FilterTypes.Over, 0);

                // Item types 10, 20 and 40 draw only from the item's own warehouse; all other
                // types, and a line whose item is not in the item master, are narrowed by the last
                // route step (when there is one) and by the given warehouse list.
                if(itemInfo?.ItemType != "10" && itemInfo?.ItemType != "20" && itemInfo?.ItemType != "40")
                {
                    if(!string.IsNullOrEmpty(lastRouteInfo?.CodeAttr01))
                    {
                        // Restricts to stock whose Attr01 matches the last route step's
                        // CodeAttr01.
                        DbContext.St.ItemStockMaster.SetFilter(x => x.Attr01, FilterTypes.Equle, lastRouteInfo.CodeAttr01);
                    }

                    DbContext.St.ItemStockMaster.SetFilter(x => x.WhCode, FilterTypes.In, whcode_list);

                   
                    // For PELVIREX the route CodeValue is not used as a filter; other companies
                    // also match Attr02 to it.
                    if (companyID.Equals("PELVIREX"))
                    {
                        //차폐필름
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(lastRouteInfo?.CodeValue))
                        {
                            DbContext.St.ItemStockMaster.SetFilter(x => x.Attr02, FilterTypes.Equle,
                                lastRouteInfo.CodeValue);
                        }
                    }
                    
                }
                else
                {
                    // Reached only with a known item, since a null itemInfo fails all three type
                    // checks above.
                    DbContext.St.ItemStockMaster.SetFilter(x => x.WhCode, FilterTypes.Equle, itemInfo.WhCode);
                }

                IEnumerable<ItemStockMaster> stocks_filterd;
                // PELVIREX takes rows by Attr02 descending; other companies take the oldest first
                // by FifoIndex1, with ties broken by SmID.
                if (companyID.Equals("PELVIREX"))
                    //차폐필름
                    stocks_filterd = DbContext.St.ItemStockMaster.SetOrderByDescending(x => x.Attr02).GetOnlyItems();
                else
                    stocks_filterd = DbContext.St.ItemStockMaster.SetOrderby(x => x.FifoIndex1).SetOrderby(x=>x.SmID).GetOnlyItems();


                // For stockQty 10 and Requirements 2.5, the line needs 25.
                decimal reqQty = stockQty * bomItem.Requirements;

                decimal procQty = reqQty; 



                // With rows of 10 and 20 and 25 needed, the first row is emptied (10 taken, 15
                // left) and the second gives 15, ending at zero. A zero requirement still sends
                // one zero-quantity movement for the first row before the break.
                foreach (var stock in stocks_filterd)
                {
                    if (stock.Qty >= procQty)
                    {
                        var updateStock = await DbContext.St.DataManager.StockInOutUpdate(stock, "25", procQty, actCode);
                        // The in-memory row takes the quantity returned by the stock update.
                        stock.Qty = updateStock.Qty;
                        procQty = 0;
                    }
                    else
                    {
                        procQty -= (stock.Qty);
                        var updateStock = await DbContext.St.DataManager.StockInOutUpdate(stock, "25", stock.Qty, actCode);
                        stock.Qty = updateStock.Qty;
                    }

                    if (procQty == decimal.Zero) { break; }
                }

                // Rows moved before the shortfall are not reversed in this method; the exception
                // is the only signal.
                if (procQty > decimal.Zero) { throw new Exception( "[PP0071-01] " + "(BF)투입된 재고수량이 부족합니다."); }

                lastRouteInfo = null;
            }
        }

        /// <summary>
        /// Takes stockQty of a single item straight from stock as movement code 20, with no BOM
        /// multiplier, and passes stockItem to every movement. Candidates are positive, non-bad,
        /// non-empty rows in the listed warehouses, oldest first by FifoIndex1 and then SmID.
        /// </summary>
        public async Task BFStockOutUpdateWithItemCode(ItemMaster bomItem, string frWhCodes, decimal stockQty, string actCode, ItemStockMaster stockItem, Boolean isLabGold=true,string frCustCode="")
        {
            List<string> whcode_list = frWhCodes.Split(',').ToList();

            var stocks =
                DbContext.St.ItemStockMaster.SetFilter(x => x.ItemID, FilterTypes.Equle, bomItem.ItemID)
                    .SetFilter(x => x.IsBadStock, FilterTypes.Equle, false)
                    .SetFilter(x => x.Qty, FilterTypes.Over, 0)                    
                    .SetFilter(x => x.IsEmpty, FilterTypes.Equle, false)
                    .SetFilter(x => x.WhCode, FilterTypes.In, whcode_list)
                    .SetOrderby(x => x.FifoIndex1).SetOrderby(x=>x.SmID).GetOnlyItems();
            // When isLabGold is false, only rows whose FrCustCode equals the given customer code
            // are used.
            if (!isLabGold)
            {
                stocks = stocks.Where(x => x.FrCustCode == frCustCode);
            }

            decimal qty = stockQty;
            decimal procQty = qty;
            // Same fill-then-break walk as the routed method: a row that covers the remainder
            // gives just that much, otherwise it is emptied and the remainder shrinks.
            foreach (var stock in stocks)
            {
                if (stock.Qty >= procQty)
                {
                    var updateStock = await DbContext.St.DataManager.StockInOutUpdate(stock, "20", procQty, actCode,stockItem);
                    stock.Qty = updateStock.Qty;
                    procQty = 0;
                }
                else
                {
                    procQty -= (stock.Qty);
                    var updateStock = await DbContext.St.DataManager.StockInOutUpdate(stock, "20", stock.Qty, actCode,stockItem);
                    stock.Qty = updateStock.Qty;
                }

                if (procQty == decimal.Zero) { break; }
            }

            // A shortfall throws after the earlier rows have already been moved.
            if (procQty > decimal.Zero) { throw new Exception("[PP0071-01] " + "(BF)투입된 재고수량이 부족합니다."); }
        }

        /// <summary>
        /// Returns true on success; every failure surfaces as an exception. All stock movements in
        /// one call share actCode, an upper-case GUID.
        /// </summary>
        public async Task<bool> CreateProductRawMaterial(ProductRawMaterialMaster master, List<ProductRawMaterialDetail> details, string userName)
        {
            var actCode = Guid.NewGuid().ToString().ToUpper();


            // A new master gets its number from the stored procedure named in PpConfig.CodeAttr06,
            // run as EXEC text with the scalar result cast to string. An existing master keeps its
            // number and creation fields.
            if(master.__IsNew)
            {
                var proc = this.PpConfig.CodeAttr06;
                this.DbContext.Dac.CommandText = string.Format("EXEC {0}", proc);
                this.DbContext.Dac.Command.CommandType = System.Data.CommandType.Text;
                master.PrmmNo = (string)this.DbContext.Dac.ExecuteScalar();

                master.CreateDate = DateTime.Now;
                master.CreateUser = userName;
                master.AddActCode = actCode;
            }
            
            // master.Item has to be set, or this line throws.
            master.RawMaterialItemID = master.Item.ItemID;

            master.UpdateDate = DateTime.Now;
            master.UpdateUser = userName;

            // The saved entity res, not master, supplies PrmmID and ResultDate to the details and
            // is linked to every stock movement.
            var res =
            await this.DbContext.Pp.ProductRawMaterialMaster.OnlyEntityInsertOrUpdate(master);


            int idx = 1;

            foreach (var detail in details)
            {
                detail.MasterItem = res;

                detail.PrmmID = res.PrmmID;
                detail.ResultDate = res.ResultDate;
                detail.ItemID = detail.Item.ItemID;
                detail.ItemCode = detail.Item.ItemCode;

                // Details are numbered in list order from 01, so master number X gives X-01, X-02,
                // and the hundredth detail gets X-100.
                detail.PrmdNo = master.PrmmNo + "-" + idx.ToString("00");
                detail.ComCode = master.ComCode;
                detail.DivCode = master.DivCode;
                detail.IsUse = true;
                detail.IsRemove = false;
                // Audit fields are copied from master, so the details of an existing master carry
                // its original creation values.
                detail.CreateDate = master.CreateDate;
                detail.CreateUser = master.CreateUser;
                detail.UpdateDate = master.UpdateDate;
                detail.UpdateUser = master.UpdateUser;

                var stock =
                    DbContext.St.DataManager.CreateStockItem(detail);

                // The new stock row's lot number is copied before the detail is saved, so the
                // saved detail points at its lot.
                detail.LotNo = stock.LotNo;


                idx++;

                // Books the detail's ItemQty into that stock row as movement code 10, linked to
                // both the master and the detail.
                await DbContext.St.DataManager.StockInOutUpdate(stock, "10", detail.ItemQty, actCode,
                    res, detail);


            
                await
                    this.DbContext.Pp.ProductRawMaterialDetail.OnlyEntityInsertOrUpdate(detail);


            }

            // Finds the M0010 group code row whose CodeAttr04 is the raw material item's
            // ItemOpCode. If no row matches, the next query throws when it reads
            // groupItem.CodeValue.
            var groupItem = DbContext.Bs.GroupCodeItem
                            .SetFilter(x => x.ComCode, FilterTypes.Equle, master.ComCode)
                            .SetFilter(x => x.DivCode, FilterTypes.Equle, master.DivCode)
                            .SetFilter(x => x.GroupCode, FilterTypes.Equle, "M0010")
                            .SetFilter(x => x.CodeAttr04, FilterTypes.Equle, master.Item.ItemOpCode)
                            .GetOnlyItems()
                            .FirstOrDefault();

            // CodeAttr02 of the first M0010 row with that CodeValue is the comma-separated
            // warehouse list; First throws when no such row exists.
            string frWhCodes = DbContext.Bs.GroupCodeItem
                            .SetFilter(x => x.GroupCode, FilterTypes.Equle, "M0010")
                            .SetFilter(x => x.CodeValue, FilterTypes.Equle, groupItem.CodeValue)
                            .SetFilter(x => x.ComCode, FilterTypes.Equle, master.ComCode)
                            .SetFilter(x => x.DivCode, FilterTypes.Equle, master.DivCode)
                            .GetOnlyItems().First().CodeAttr02;

            List<string> whcode_list = frWhCodes.Split(',').ToList();

            // Raw material rows in those warehouses, oldest first by FifoIndex1 and then SmID.
            var stocks =
                DbContext.St.ItemStockMaster.SetFilter(x => x.ItemID, FilterTypes.Equle, master.RawMaterialItemID)
                    .SetFilter(x => x.IsBadStock, FilterTypes.Equle, false)
                    .SetFilter(x => x.Qty, FilterTypes.Over, 0)
                    .SetFilter(x => x.IsEmpty, FilterTypes.Equle, false)
                    .SetFilter(x => x.WhCode, FilterTypes.In, whcode_list)
                    .SetOrderby(x => x.FifoIndex1).SetOrderby(x=>x.SmID).GetOnlyItems();
                

            // RawMaterialItemQty is deducted as movement code 20 only after all detail stock has
            // been booked, so a shortfall throws with the detail movements already issued.
            decimal qty = master.RawMaterialItemQty;
            decimal procQty = qty;


            //사출원료 차감    
            foreach (var stock in stocks)
            {
                if (stock.Qty >= procQty)
                {
                    var updateStock = await DbContext.St.DataManager.StockInOutUpdate(stock, "20", procQty, actCode, res);
                    stock.Qty = updateStock.Qty;
                    procQty = 0;
                }
                else
                {
                    procQty -= (stock.Qty);
                    var updateStock = await DbContext.St.DataManager.StockInOutUpdate(stock, "20", stock.Qty, actCode, res);
                    stock.Qty = updateStock.Qty;
                }

                if (procQty == decimal.Zero) { break; }
            }

            if (procQty > decimal.Zero) { throw new Exception("[PP0071-01] " + "(BF)투입된 재고수량이 부족합니다."); }


            return true;
        }
    }
}
