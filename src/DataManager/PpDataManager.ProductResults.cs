/*
 * Records production results against stock and reverses them. CreateProductResult_Case1 numbers
 * one result master through a configured procedure, creates its stock lot and inserts the master
 * with a "-01" product detail. It books that product into stock, then inserts each material detail
 * and consumes stock for it through the PS or BF helpers. CreateProductResult_Case2 splits good
 * and bad quantities into boxes and runs Case1 once per box inside one transaction, linking the
 * results under the first PmNo. CancelProductResult reverses those stock postings by detail type
 * and marks every row removed, while CreateNewProductResultItem and ProductResultMaster_Proc
 * prepare an unsaved master whose detail quantities follow its Qty.
 */
using PelneZa.Core.Model.PP;
using PelneZa.Core.Model.ST;
using PelneZa.Core.Model;
using PelneZa.Core.DB;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Wavegram.RxEntityFramework;
using Wavegram.RxEntityFramework.DbDac;
using Wavegram.RxControls.Data;
using Wavegram.RxControls.Data.Entity;
using System.Data;
using PelneZa.Core.Model.BS;
using PelneZa.Core.Model.MM;
using System.ComponentModel;

namespace PelneZa.Core.DataManager
{
    public partial class PpDataManager
    {

        //CASE 1. 생산계획, 생산지시(제품) - 실적등록
        public async Task<ProductResultMaster> CreateProductResult_Case1(ProductResultMaster item, IEnumerable<ProductResultDetail> details, bool isFifoCheck, bool isFifoPass, string userid, DateTime? stock_date, bool isAllConsume = false)
        {

            // Case1 opens no transaction of its own and the catch only rethrows, so a failure part
            // way through is undone only by a caller's rollback, as Case2 provides.
            try
            {
                string act_code = string.Empty;
                // The uppercase GUID becomes AddActCode and is passed to every stock posting of
                // this run; CancelProductResult later finds the material consumption history by
                // this same AddActCode.
                act_code = Guid.NewGuid().ToString().ToUpper();
                item.AddActCode = act_code;
                string proc = PpConfig.CodeAttr06;

                // The procedure name comes from PpConfig.CodeAttr06 and is run as plain text with
                // no parameters; its scalar result becomes PmNo, which prefixes every detail PdNo
                // below.
                DbContext.Dac.CommandText = string.Format("EXEC {0}", proc);
                DbContext.Dac.Command.CommandType = CommandType.Text;
                item.PmNo = (string)DbContext.Dac.ExecuteScalar();

                //지시/계획에는 Qty만 있음. 그중에 불량량구분.
                item.BadQty = 0;
                item.GoodQty = 0;
                item.IsGoodQty = false;
                item.IsBadQty = false;
                // The whole Qty is booked to one side only: an empty BadTypeCode makes it good,
                // anything else makes it bad. For example Qty 50 with no BadTypeCode gives GoodQty
                // 50 and BadQty 0.
                if (string.IsNullOrEmpty(item.BadTypeCode))
                {
                    item.IsGoodQty = true;
                    item.GoodQty = item.Qty;
                }
                else
                {
                    item.IsBadQty = true;
                    item.BadQty = item.Qty;
                }

                // The stock lot is created from the master before the insert, and its LotNo is
                // copied onto the master so the result and the product stock share one lot.
                ItemStockMaster stock = DbContext.St.DataManager.CreateStockItem(item);
                // stock_date 가 있다면 날짜 셋팅
                if(stock_date != null)
                {
                    // A given stock_date replaces the lot's BsDate and clears BsFullDate; without
                    // it the lot keeps the dates CreateStockItem set.
                    stock.BsDate = stock_date;
                    stock.BsFullDate = null;
                }

                item.LotNo = stock.LotNo;
                item.IsUse = true;
                item.IsRemove = false;
                item.Remark = item.Remark ?? string.Empty;
                item.ComCode = item.ComCode;
                item.DivCode = item.DivCode;
                item.CreateDate = DateTime.Now;
                item.UpdateDate = DateTime.Now;
                item.CreateUser = userid;
                item.UpdateUser = userid;

                // The inserted master supplies the PmID that every detail row below is tied to.
                ProductResultMaster resMaster = await DbContext.Pp.ProductResultMaster.OnlyEntityInsert(item, null);

                //주생산품 넣어줌.
                ProductResultDetail resDetail = DbContext.Pp.ProductResultDetail.NewItem();
                // The finished-product detail uses BomID 0 and empty source fields, and its
                // StockInOutType "10" is what CancelProductResult checks to reverse it as the
                // product's own stock entry.
                resDetail.BomID = 0;
                resDetail.ComCode = resMaster.ComCode;
                resDetail.DivCode = resMaster.DivCode;
                resDetail.ItemCode = resMaster.ItemCode;
                resDetail.ItemID = resMaster.ItemID;
                resDetail.PmID = resMaster.PmID;
                resDetail.PdNo = resMaster.PmNo + "-01";
                resDetail.ToLotNo = resMaster.LotNo;
                resDetail.ToWhCode = resMaster.WhCode;
                resDetail.Qty = resMaster.Qty;
                resDetail.StockInOutType = "10";
                resDetail.FrPushType = string.Empty;
                resDetail.FrLotNo = string.Empty;
                resDetail.FrWhCode = string.Empty;
                resDetail.IsUse = true;
                resDetail.IsRemove = false;
                resDetail.Remark = resDetail.Remark ?? string.Empty;
                resDetail.CreateDate = resMaster.CreateDate;
                resDetail.CreateUser = resMaster.CreateUser;
                resDetail.UpdateDate = resMaster.UpdateDate;
                resDetail.UpdateUser = resMaster.UpdateUser;

                // The inserted detail is the one handed to StockInOutUpdate, so the stock history
                // can refer to its PdID.
                resDetail = await DbContext.Pp.ProductResultDetail.OnlyEntityInsert(resDetail, null);


                //제품에 대한 재고 수불
                await DbContext.St.DataManager.StockInOutUpdate(stock, "10", resMaster.Qty, act_code, resMaster, resDetail);

                if (details != null)
                {
                    // Material details are numbered from 02 upward after the product's 01; with
                    // format "00", PmNo X gives X-02, X-03 and so on, and a hundredth detail would
                    // get three digits.
                    int detail_count = 2;
                    if (resMaster.WcCodeItem == null)
                    {
                        // The work-centre code row is loaded only when missing, from group "M0010"
                        // matching the master's WcCode, company and division; First throws when no
                        // row matches. Its CodeAttr02 is used as the source warehouse list for BF
                        // consumption.
                        resMaster.WcCodeItem = DbContext.Bs.GroupCodeItem.SetFilter(t => t.GroupCode, FilterTypes.Equle, "M0010")
                     .SetFilter(t => t.CodeValue, FilterTypes.Equle, resMaster.WcCode)
                     .SetFilter(t => t.ComCode, FilterTypes.Equle, resMaster.ComCode)
                     .SetFilter(t => t.DivCode, FilterTypes.Equle, resMaster.DivCode).GetOnlyItems().First();
                    }
                    foreach (ProductResultDetail detail in details)
                    {
                        detail.PmID = resMaster.PmID;
                        detail.PdNo = resMaster.PmNo + "-" + detail_count.ToString("00");
                        detail.ToWhCode = resMaster.WhCode;
                        detail.ToLotNo = resMaster.LotNo;
                        // Each detail's Qty is set to the master's Qty, replacing whatever value
                        // the detail carried in.
                        detail.Qty = resMaster.Qty;
                        detail.CreateDate = resMaster.CreateDate;
                        detail.CreateUser = resMaster.CreateUser;
                        detail.UpdateDate = resMaster.UpdateDate;
                        detail.UpdateUser = resMaster.UpdateUser;

                        // Only "PS" and "BF" details are inserted and consumed; a detail with any
                        // other FrPushType is not saved, yet still advances detail_count.
                        if (detail.FrPushType == "PS")
                        {
                            // PS candidates are the master's TuipItems ordered by TuipSeq and
                            // copied; the source warehouse is taken from the first one matching
                            // the detail's ItemCode, and First throws when none matches.
                            List<ItemStockMaster> tuipTargetItems = item.TuipItems.OrderBy(x => x.TuipSeq).ToList().Copy<List<ItemStockMaster>>();
                            string whcode = tuipTargetItems.Where(x => x.ItemCode == detail.ItemCode).First().Item.WhCode;
                            IEnumerable<ItemStockMaster> tuipItems = tuipTargetItems.Where(x => x.ItemCode == detail.ItemCode);

                            resDetail = await DbContext.Pp.ProductResultDetail.OnlyEntityInsert(detail, null);
                            // Wait blocks until this detail's stock has been consumed, so the next
                            // detail starts only after the previous one's postings are done.
                            __PSStockOutUpdate(resMaster, resDetail, whcode, act_code, tuipItems, isFifoCheck, false).Wait();
                        }
                        else if (detail.FrPushType == "BF")
                        {
                            resDetail = await DbContext.Pp.ProductResultDetail.OnlyEntityInsert(detail, null);

                            // BF consumption draws from the warehouses listed in the work-centre
                            // row's CodeAttr02, with isAllConsume passed through.
                            __BFStockOutUpdate(resMaster, resDetail, resMaster.WcCodeItem.CodeAttr02, act_code, isAllConsume).Wait();
                        }

                        detail_count++;
                    }

                }

                // The order detail's produced quantity is refreshed only after all postings for
                // this result are done.
                UpdateOrderDtlQty(item.PodID);


                return resMaster;
            }
            catch (System.Exception)
            {

                throw;
            }

        }

        //CASE 2. 디렉토 실적등록
        public async Task<List<ProductResultMaster>> CreateProductResult_Case2(ProductResultMaster item, IEnumerable<ProductResultDetail> details, decimal goodQty, decimal badQty, decimal boxQty, string badCode, bool isFifoCheck, bool isFifoPass, string userid, DateTime? stock_date = null, string ifOrderNo = null)
        {
            List<ProductResultMaster> reslist = new List<ProductResultMaster>();
            // isBeginTrans records whether a caller already holds a transaction; this method
            // begins, commits and rolls back only when it did not.
            bool isBeginTrans = DbContext.Dac.IsBeginTran();

            try
            {

                if (!isBeginTrans)
                    DbContext.Dac.BeginTran();

                Decimal[] goodBoxs = new decimal[GetBoxCount(goodQty, boxQty)];
                Decimal[] badBoxs = new decimal[GetBoxCount(badQty, boxQty)];
                string master_doc = string.Empty;

                // With boxQty 0 each side gets a single box holding its whole quantity, and a side
                // whose quantity is zero is dropped by nulling its array.
                if (boxQty == 0)
                {
                    goodBoxs[0] = goodQty;
                    badBoxs[0] = badQty;
                    if (goodQty == 0)
                        goodBoxs = null;
                    if (badQty == 0)
                        badBoxs = null;
                }
                else
                {
                    // Otherwise each slot takes a full box until the remainder is smaller; for
                    // goodQty 25 and boxQty 10 over three slots this gives 10, 10 and 5.
                    for (int cnt = 0; cnt < goodBoxs.Length; cnt++)
                    {
                        goodBoxs[cnt] = goodQty > boxQty ? boxQty : goodQty;
                        goodQty -= goodBoxs[cnt];
                    }
                    for (int cnt = 0; cnt < badBoxs.Length; cnt++)
                    {
                        badBoxs[cnt] = badQty > boxQty ? boxQty : badQty;
                        badQty -= badBoxs[cnt];
                    }
                }

                if (goodBoxs != null)
                {
                    //양품
                    foreach (decimal goodBox in goodBoxs)
                    {
                        // The same item instance is reused for every box: flags are reset, Qty
                        // becomes the box amount and a null BadTypeCode makes Case1 book it as
                        // good.
                        item.BadQty = 0;
                        item.GoodQty = 0;
                        item.IsGoodQty = false;
                        item.IsBadQty = false;
                        item.Qty = goodBox;
                        item.BadTypeCode = null;

                        ProductResultMaster res = await CreateProductResult_Case1(item, details, isFifoCheck, isFifoPass, userid, stock_date);
                        reslist.Add(res);
                        res.ModelRaiseEvent();

                        // master_doc takes the PmNo of the first result created, which is the
                        // first good box when there is one and otherwise the first bad box; every
                        // result's PmSetNo is set to it.
                        if (master_doc == "")
                            master_doc = res.PmNo;

                        res.PmSetNo = master_doc;

                    }
                }

                if (badBoxs != null)
                {
                    //불량품
                    foreach (decimal badBox in badBoxs)
                    {
                        item.BadQty = 0;
                        item.GoodQty = 0;
                        item.IsGoodQty = false;
                        item.IsBadQty = false;
                        item.Qty = badBox;
                        // Bad boxes carry badCode, so Case1 books their whole Qty as BadQty.
                        item.BadTypeCode = badCode;
                        ProductResultMaster res = await CreateProductResult_Case1(item, details, isFifoCheck, isFifoPass, userid, stock_date);
                        reslist.Add(res);
                        res.ModelRaiseEvent();

                        if (master_doc == "")
                            master_doc = res.PmNo;

                        res.PmSetNo = master_doc;
                    }
                }

                foreach (ProductResultMaster res in reslist)
                {
                    // PmSetNo is assigned after Case1 has inserted each master, so every master is
                    // updated again here to store it.
                    await DbContext.Pp.ProductResultMaster.OnlyEntityUpdate(res, null);
                }

                //그룹코드아이템에서 프로시저 수행.
                if (ifOrderNo != null)
                {
                    string procCommandText = string.Empty;

                    // When ifOrderNo is not null, the first "IF001" group code row's CodeAttr02
                    // names a stored procedure that is called once per result with PmID as @P1; a
                    // missing row or empty name skips the call.
                    GroupCodeItem groupCodeItem = DbContext.Bs.GroupCodeItem
                        .SetFilter(x => x.GroupCode, FilterTypes.Equle, "IF001")
                        .GetOnlyItems().FirstOrDefault();

                    if (groupCodeItem != null)
                    {

                        procCommandText = groupCodeItem.CodeAttr02;

                    }
                    if (!string.IsNullOrEmpty(procCommandText))
                    {
                        foreach (ProductResultMaster res in reslist)
                        {
                            DbContext.Dac.ClearParameter();
                            DbContext.Dac.CommandText = procCommandText;
                            DbContext.Dac.Command.CommandType = CommandType.StoredProcedure;
                            DbContext.Dac.AddParameter("@P1", res.PmID);
                            DbContext.Dac.ExecuteNonQuery();
                        }
                    }
                }




                // The commit comes only after all boxes, the PmSetNo updates and the procedure
                // calls have succeeded.
                if (!isBeginTrans)
                    DbContext.Dac.Commit();
            }
            catch (System.Exception)
            {
                // With a caller's transaction open nothing is rolled back here, and the rethrow
                // leaves that decision to the caller.
                if (!isBeginTrans)
                    DbContext.Dac.RollBack();

                throw;
            }

            return reslist;
        }


        //실적등록 -> 실적확인 에서 실적삭제시 지시목록의 생산수량(PROD_QTY)을 감소시키기 위한 처리
        //1. 지시목록의 PROD_QTY = 실적마스터에서 SUM(QTY) 
        public void UpdateOrderDtlQty(long podId)
        {

            // The procedure takes only the order detail ID, and CommandType is switched back to
            // Text afterwards because later commands such as Case1's EXEC are sent as plain text.
            DbContext.Dac.CommandText = "PP.USP_ORDER_DTL_UPDATE_I";
            DbContext.Dac.Command.CommandType = System.Data.CommandType.StoredProcedure;
            DbContext.Dac.ClearParameter();
            DbContext.Dac.AddParameter("@p1", podId);
            DbContext.Dac.ExecuteNonQuery();
            DbContext.Dac.Command.CommandType = System.Data.CommandType.Text;

        }

        public string UpdateHistoryCode(string lotno, string historyCode)
        {

            // The lot number and history code go to a stored procedure whose scalar result is
            // returned cast to string.
            DbContext.Dac.CommandText = "dbo.USP_UPDATE_RAW_HISTORYCODE";
            DbContext.Dac.Command.CommandType = CommandType.StoredProcedure;
            DbContext.Dac.ClearParameter();
            DbContext.Dac.AddParameter("@V_LOT_NO", lotno);
            DbContext.Dac.AddParameter("@V_HISTORY_CODE", historyCode);

            return (string)DbContext.Dac.ExecuteScalar();
        }

        public async Task CancelProductResult(long pmid, string user)
        {
            // First throws when no master has this pmid.
            ProductResultMaster master = DbContext.Pp.ProductResultMaster
                .SetFilter(x => x.PmID, FilterTypes.Equle, pmid)
                .GetOnlyItems().First();

            IEnumerable<ProductResultDetail> details = DbContext.Pp.ProductResultDetail
                .SetFilter(x => x.PmID, FilterTypes.Equle, pmid)
                .GetOnlyItems();


            // A new act code marks the reversal postings as RemoveActCode, while the original
            // AddActCode is still needed to find what the result consumed.
            string actCode = Guid.NewGuid().ToString().ToUpper();
            master.RemoveActCode = actCode;


            bool isOutTran = DbContext.Dac.IsBeginTran();

            // A master already removed is refused before any transaction starts, so nothing needs
            // rolling back.
            if (master.IsRemove == true)
                throw new Exception("이미 삭제된 문서입니다.");

            try
            {
                if (!isOutTran)
                    DbContext.Dac.BeginTran();


                //환원 시킨다.
                foreach (ProductResultDetail detail in details)
                {
                    // The product lot must still hold exactly the produced quantity; any
                    // difference throws, the transaction is rolled back and the result stays in
                    // place. Otherwise the full quantity is reversed with type "C10".
                    if (detail.StockInOutType == "10")
                    {
                        string lotno = detail.ToLotNo;
                        decimal lotnoQty = detail.Qty;
                        ItemStockMaster stockItem = DbContext.St.ItemStockMaster.SetFilter(x => x.LotNo, FilterTypes.Equle, lotno).GetOnlyItems().First();

                        if (stockItem.Qty != lotnoQty)
                            throw new Exception("일부 로트가 사용되어 실적 취소 할 수 없습니다.");

                        //제품에 대한 재고 수불
                        await DbContext.St.DataManager.StockInOutUpdate(stockItem, "C10", lotnoQty, actCode, master, detail);

                    }
                    else if (detail.StockInOutType == "20")
                    {
                        // Material consumption is found from stock history rows with the original
                        // AddActCode, this detail's PdID as FrDtID and SdCode "20". Each row is
                        // reversed with "C20" for its own quantity on its lot, so a draw of 3 from
                        // one lot and 2 from another becomes two reversals of 3 and 2.
                        var stockHistoryItems =
                            DbContext.St.ItemStockHistory
                            .SetFilter(x => x.ActCode, FilterTypes.Equle, master.AddActCode)
                            .SetFilter(x => x.FrDtID, FilterTypes.Equle, detail.PdID)
                            .SetFilter(x => x.SdCode, FilterTypes.Equle, "20")
                            .GetOnlyItems();

                        foreach (ItemStockHistory historyItem in stockHistoryItems)
                        {
                            ItemStockMaster stockItem =
                                DbContext.St.ItemStockMaster.SetFilter(x => x.SmID, FilterTypes.Equle, historyItem.SmID)
                                .GetOnlyItems().First();

                            decimal qty = historyItem.Qty;

                            await DbContext.St.DataManager.StockInOutUpdate(stockItem, "C20", qty, actCode, master, detail);

                        }
                    }

                    // Every detail is marked removed, whatever its StockInOutType.
                    detail.IsRemove = true;
                    detail.IsUse = false;
                    detail.UpdateDate = DateTime.Now;
                    detail.UpdateUser = user;

                    await DbContext.Pp.ProductResultDetail.OnlyEntityUpdate(detail,null);
                    

                }

                //마스터도 삭제
                master.IsRemove = true;
                master.IsUse = false;
                master.UpdateDate = DateTime.Now;
                master.UpdateUser = user;

                await DbContext.Pp.ProductResultMaster.OnlyEntityUpdate(master,null);
                DbContext.Pp.ProductResultDetail.Save();
                DbContext.Pp.ProductResultMaster.Save();


                //그룹코드아이템에서 프로시저 수행.

                string procCommandText = string.Empty;

                // The same "IF001" procedure as in Case2 is called, here with "C" as @P2 alongside
                // the PmID.
                GroupCodeItem groupCodeItem = DbContext.Bs.GroupCodeItem
                    .SetFilter(x => x.GroupCode, FilterTypes.Equle, "IF001")
                    .GetOnlyItems().FirstOrDefault();

                if (groupCodeItem != null)
                {

                    procCommandText = groupCodeItem.CodeAttr02;

                }
                if (!string.IsNullOrEmpty(procCommandText))
                {
                    DbContext.Dac.ClearParameter();
                    DbContext.Dac.CommandText = procCommandText;
                    DbContext.Dac.Command.CommandType = CommandType.StoredProcedure;
                    DbContext.Dac.AddParameter("@P1", master.PmID);
                    DbContext.Dac.AddParameter("@P2", "C");
                    DbContext.Dac.ExecuteNonQuery();

                }

                // The order detail quantity is recomputed after this master has been marked
                // removed.
                UpdateOrderDtlQty(master.PodID);

                if (!isOutTran)
                    DbContext.Dac.Commit();

            }
            catch (System.Exception)
            {
                if (!isOutTran)
                    DbContext.Dac.RollBack();

                throw;
            }
        }

        /// <summary>
        /// Builds an unsaved master for an item and order detail, dated today, with its warehouse
        /// taken from the order's master and one material detail per level-one BOM row.
        /// </summary>
        public ProductResultMaster CreateNewProductResultItem(ItemMaster item, ProductOrderDetail ord)
        {
            ProductResultMaster res = DbContext.Pp.ProductResultMaster.NewItem();

            res.ItemID = item.ItemID;
            res.ItemCode = item.ItemCode;
            res.PmDate = DateTime.Today;
            res.IsUse = true;
            res.IsRemove = false;
            res.Remark = string.Empty;
            res.ComCode = item.ComCode;
            res.DivCode = item.DivCode;
            res.WcCode = ord.WcCode;
            res.WhCode = ord.OrderMaster.WhCode;

            //자재 리스트
            IEnumerable<BomMaster> boms = DbContext.Mm.DataManager.Get_Lv1_BomMaster(item);
            List<ProductResultDetail> details = new List<ProductResultDetail>();

            // Each BOM row becomes a type "20" detail whose FrPushType is the component's
            // ItemStockOutType, and a BomAttr01 of "20" turns on IsMinQtyCheck.
            foreach (BomMaster bom in boms)
            {
                ProductResultDetail detail = DbContext.Pp.ProductResultDetail.NewItem();
                detail.BomID = bom.BomID;
                detail.FrWhCode = string.Empty;
                detail.FrLotNo = string.Empty;
                detail.FrPushType = bom.Item.ItemStockOutType;
                detail.IsMinQtyCheck = bom.BomAttr01 == "20";
                detail.ItemCode = bom.ItemCode;
                detail.ItemID = bom.ItemID;
                detail.Item = bom.Item;
                detail.StockInOutType = "20";


                // When BomAttr02 is set and ItemAttr07 parses as a decimal, the requirement is
                // scaled by it, so a requirement of 0.5 with ItemAttr07 "4" gives 2; otherwise the
                // BOM requirement is used unchanged.
                if (bom.BomAttr02 && !string.IsNullOrEmpty(bom.Item.ItemAttr07))
                {
                    decimal attr07;
                    if (decimal.TryParse(bom.Item.ItemAttr07, out attr07))
                    {
                        detail.Requirements = bom.Requirements * attr07;
                    }
                    else
                    {
                        detail.Requirements = bom.Requirements;
                    }
                }
                else
                {
                    detail.Requirements = bom.Requirements;
                }

                detail.IsUse = true;
                detail.IsRemove = false;
                detail.Remark = string.Empty;

                detail.ComCode = res.ComCode;
                detail.DivCode = res.DivCode;

                detail.ItemStockQty = 0;

                // ItemStockQty is the sum of the returned stock rows' Qty, and it stays 0 when
                // none are returned.
                IEnumerable<ItemStockMaster> stock_items = DbContext.Mm.DataManager.Get_ItemStock_Qty(detail);

                decimal qty = 0.0m;

                foreach (ItemStockMaster i in stock_items)
                {
                    qty += i.Qty;
                }
                detail.ItemStockQty = qty;

                details.Add(detail);

            }

            res.DetailItems = details;

            // Hooking Qty changes here means that later setting the master's Qty recomputes every
            // detail built above.
            ProductResultMaster_Proc(res);
            res.PodID = ord.PodID;
            res.PomID = ord.PomID;

            return res;
        }

        public void ProductResultMaster_Proc(ProductResultMaster resMaster)
        {
            string key = "ProductResultMaster_Proc";
            // The key in __EntityStates keeps the handler from being attached twice, so calling
            // this again on the same master does nothing.
            if (resMaster.__EntityStates.Contains(key))
                return;

            resMaster.PropertyChanged += delegate (object s, PropertyChangedEventArgs e) {

                if (e.PropertyName == "Qty")
                {
                    Decimal val = resMaster.Qty;
                    if (resMaster.DetailItems != null)
                    {
                        foreach (ProductResultDetail detail in resMaster.DetailItems)
                        {
                            // Each detail's Qty is the master Qty times its requirement, so Qty 10
                            // with requirement 2 gives 20.
                            detail.Qty = val * detail.Requirements;

                            if (!detail.Item.IsUseExUnit || string.IsNullOrEmpty(detail.Item.ItemExFunc))
                            {
                                continue;
                            }
                            else
                            {
                                // ItemExFunc is used as a format string with the detail Qty as
                                // {0}, and the evaluated result is stored on the detail's Item.
                                string expr = string.Format(detail.Item.ItemExFunc, detail.Qty);

                                detail.Item.ExUnitQtyResult = ExpressionDecimalValue(expr);

                            }
                        }
                    }
                }
            };

            resMaster.__EntityStates.Add("ProductResultMaster_Proc");

        }


        public decimal ExpressionDecimalValue(string express)
        {
            // The string is evaluated with NCalc; an expression with errors gives 0, and so does a
            // result whose text does not parse as a decimal, because TryParse leaves 0 on failure.
            var e = new NCalc.Expression(express);
            if (!e.HasErrors())
            {
                var r = e.Evaluate();
                Decimal val;
                Decimal.TryParse(r.ToString(), out val);
                return val;
            }
            else
                return 0.0m;
        }

        public IEnumerable<ItemStockMaster> GetBFStockItems(ItemMaster item, decimal reqQty, string frWhCodes)
        {
            // Only stock in the given warehouses that is not marked bad is used, in FifoIndex1
            // order and then by SmID, so the oldest lots are taken first.
            IEnumerable<ItemStockMaster> bfStockMateriaList = DbContext.St.ItemStockMaster
                .SetFilter(x => x.ItemID, FilterTypes.Equle, item.ItemID)
                .SetFilter(x => x.IsBadStock, FilterTypes.Equle, false)
                .SetFilter(x => x.WhCode, FilterTypes.In, frWhCodes.Split(',').ToList())
                .SetOrderby(x => x.FifoIndex1)
                .SetOrderby(x => x.SmID)
                .GetOnlyItems();


            // Lots are taken until their total reaches reqQty, and the lot that crosses it is
            // included whole. For reqQty 15 and lots of 10, 8 and 7, the first two are returned
            // with 18 in total. When stock falls short every lot is returned, and the first lot is
            // always included because the check follows the add.
            decimal selectedQty = 0;
            List<ItemStockMaster> bfStockItems = new List<ItemStockMaster>();

            int displayIndex = 999;
            foreach (ItemStockMaster smItem in bfStockMateriaList)
            {
                // Selected lots are numbered upward from 999 and grouped as "BF".
                smItem.DisplayIndex = displayIndex++;
                smItem.DisplayGroup = "BF";
                selectedQty += smItem.Qty;
                bfStockItems.Add(smItem);
                if (selectedQty >= reqQty)
                {
                    break;
                }
            }
            return bfStockItems;
        }
    }
}
