/*
 * Consumes material stock for production results, loads result masters together with their details
 * and stock history, and computes lot and box counts. The two private helpers draw one detail's
 * required quantity from stock rows that are not bad, not empty, have positive Qty and sit in the
 * given warehouses, ordered by FifoIndex1 then SmID. Each deduction goes through StockInOutUpdate
 * with code "20" and the caller's action code, and the returned Qty replaces the local one. The
 * read methods fetch a master by ID, its details, and the history rows whose FrMsNo and FrMsID
 * match the master, then hand each detail its own rows. CreateProductRouteSimpleResult numbers and
 * inserts a route result master inside a transaction that it opens only when none is active.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Wavegram.RxEntityFramework;
using Wavegram.RxEntityFramework.DbDac;

using Wavegram.RxControls.Data.Entity;

using PelneZa.Core;
using PelneZa.Core.DB;
using PelneZa.Core.DataManager;
using PelneZa.Core.Model.BS;
using PelneZa.Core.Model.PP;
using PelneZa.Core.Model.QM;
using PelneZa.Core.Model.ST;

namespace PelneZa.Core.DataManager
{
    public partial class PpDataManager
    {

        #region [  PRIVATE FUNCTION  ]

        /// <summary>
        /// Backflush-style consumption: the helper picks the lots itself, walking every matching
        /// warehouse lot in FifoIndex1 then SmID order until the quantity is covered.
        /// </summary>
        private async Task __BFStockOutUpdate(ProductResultMaster resMaster, ProductResultDetail resDetail, string frWhCodes, string actCode, bool isAllConsume = false)
        {
            // The codes are used exactly as split, so the string must not contain spaces around
            // the commas.
            List<string> whcode_list = frWhCodes.Split(',').ToList();
            var stocks = DbContext.St.ItemStockMaster.SetFilter(x => x.ItemID, FilterTypes.Equle, resDetail.ItemID)
                                                      .SetFilter(x => x.IsBadStock, FilterTypes.Equle, false)
                                                      .SetFilter(x => x.Qty, FilterTypes.Over, 0)
                                                      .SetFilter(x => x.IsEmpty, FilterTypes.Equle, false)
                                                      .SetFilter(x => x.WhCode, FilterTypes.In, whcode_list)
                                                      .SetOrderby(x => x.FifoIndex1)
                                                      .SetOrderby(x => x.SmID)
                                                      .GetOnlyItems();

            decimal reqQty = resDetail.Requirements;    // 요청수량(소요량) - 들어가야할 수량
            // The normal amount to consume is the result quantity times the per-unit requirement,
            // e.g. Qty 10 and Requirements 2.5 give 25.
            decimal qty = resDetail.Qty * resDetail.Requirements; //소요량에 투입수량을 곱함
            // With isAllConsume only the per-unit requirement is drawn, e.g. 2.5 instead of 25.
            decimal procQty = isAllConsume ? reqQty : qty; //소요량 양품

            foreach (var stock in stocks)
            {
                // With IsMinQtyCheck, a lot holding less than one unit's requirement (reqQty) is
                // skipped entirely, e.g. a lot of 2 when reqQty is 2.5.
                if (resDetail.IsMinQtyCheck && stock.Qty < reqQty) continue;

                // The remaining amount fits in this lot, so only that amount is deducted and
                // nothing is left to draw.
                if (stock.Qty >= procQty)
                {
                    var updateStock = await DbContext.St.DataManager.StockInOutUpdate(stock, "20", procQty, actCode, resMaster, resDetail);
                    stock.Qty = updateStock.Qty;
                    procQty = 0.0m;
                }
                else
                {
                    // The remainder is reduced before the call so procQty keeps what is still
                    // needed after this lot is drained completely.
                    procQty -= stock.Qty;
                    var updateStock = await DbContext.St.DataManager.StockInOutUpdate(stock, "20", stock.Qty, actCode, resMaster, resDetail);
                    stock.Qty = updateStock.Qty;
                }

                if (procQty == decimal.Zero) break;
            }

            // Stock updates already issued for earlier lots are not reversed by this method when
            // the shortage is thrown.
            if (procQty > decimal.Zero) throw new Exception("[PP0071-01] (BF)투입된 재고수량이 부족합니다.");
        }

        /// <summary>
        /// Process-selected consumption: the caller passes the chosen lots with their input
        /// sequence (TuipSeq), and only those also returned by the warehouse query are consumed.
        /// </summary>
        private async Task __PSStockOutUpdate(ProductResultMaster resMaster, ProductResultDetail resDetail, string frWhCodes, string actCode, IEnumerable<ItemStockMaster> stocks, bool isFifoCheck, bool isSkipStockQtyCheck = false)
        {
            List<string> whcode_list = frWhCodes.Split(',').ToList();
            var whStocks = DbContext.St.ItemStockMaster.SetFilter(x => x.ItemID, FilterTypes.Equle, resDetail.ItemID)
                                                            .SetFilter(x => x.IsBadStock, FilterTypes.Equle, false)
                                                            .SetFilter(x => x.Qty, FilterTypes.Over, 0)
                                                            .SetFilter(x => x.IsEmpty, FilterTypes.Equle, false)
                                                            .SetFilter(x => x.WhCode, FilterTypes.In, whcode_list)
                                                            .SetOrderby(x => x.FifoIndex1)
                                                            .SetOrderby(x => x.SmID)
                                                            .GetOnlyItems().ToList();

            //FIFO 검증
            if (isFifoCheck)
            {
                // For each chosen lot in BsDate then SmID order, the lot is removed from whStocks
                // and any remaining warehouse lot with a lower FifoIndex1 raises the error naming
                // both lot numbers.
                foreach (var stock in stocks.OrderBy(x => x.BsDate).ThenBy(x => x.SmID))
                {
                    var target = whStocks.FirstOrDefault(x => x.SmID.Equals(stock.SmID));
                    if (target != null) whStocks.Remove(target);

                    var fifoLot = whStocks.Where(x => x.FifoIndex1 < stock.FifoIndex1).FirstOrDefault();
                    if (fifoLot != null)
                    {
                        string msg = string.Format("PPX0001 :: {0}로트는 선입로트 {1}로트가 존재합니다.", stock.LotNo, fifoLot.LotNo);
                        throw new Exception(msg);
                    }
                }
            }

            List<ItemStockMaster> targetStocks = new List<ItemStockMaster>();
            foreach (var stock in stocks) // 목록만큼 돌리는데
            {
                // Chosen lots missing from whStocks, such as those in another warehouse, flagged
                // bad or empty, are dropped without error.
                var target = whStocks.FirstOrDefault(x => x.SmID == stock.SmID); // 창고에 있는 재고를 찾고
                if (target != null)
                {
                    // TuipSeq is copied onto the warehouse row because the ordering below sorts by
                    // it when the master uses input sequence.
                    target.TuipSeq = stock.TuipSeq; // 투입순번을 입력해준다
                    targetStocks.Add(target);
                }
            }

            List<ItemStockMaster> stockItems = targetStocks.ToList();

            decimal reqQty = resDetail.Requirements;    // 요청수량(소요량) - 들어가야할 수량
            decimal qty = resDetail.Qty;    // 양품수량
            // Unlike the BF helper there is no all-consume option; the amount is always Qty times
            // Requirements.
            decimal procQty = qty * reqQty;    // 소요량 양품

            //연속
            if (resMaster.IsUseTuipSeq) stockItems = stockItems.OrderBy(x => x.TuipSeq).ToList();
            else stockItems = stockItems.OrderBy(x => x.BsDate).ThenBy(x => x.SmID).ToList();

            // Same consumption loop as the BF helper, applied to the chosen lots in input-sequence
            // or BsDate order.
            foreach (var stock in stockItems)
            {
                // The same minimum-quantity skip rule as the BF helper applies here.
                if (resDetail.IsMinQtyCheck && stock.Qty < reqQty) continue;

                if (stock.Qty >= procQty)
                {
                    var updateStock = await DbContext.St.DataManager.StockInOutUpdate(stock, "20", procQty, actCode, resMaster, resDetail);
                    stock.Qty = updateStock.Qty;
                    procQty = 0.0m;
                }
                else
                {
                    procQty -= stock.Qty;
                    var updateStock = await DbContext.St.DataManager.StockInOutUpdate(stock, "20", stock.Qty, actCode, resMaster, resDetail);
                    stock.Qty = updateStock.Qty;
                }

                if (procQty == decimal.Zero) break;
            }

            if (procQty > decimal.Zero)
            {
                // With isSkipStockQtyCheck a shortage is tolerated and the unmet remainder is
                // simply not consumed.
                if (!isSkipStockQtyCheck) throw new Exception("[PP0071-01] (PS)투입된 재고수량이 부족합니다.");
            }
        }

        #endregion

        /// <summary>
        /// 생산실적정보 마스터디테일을 가져옴
        /// </summary>
        /// <param name="pmID">생산실적마스터ID(PmID)</param>
        /// <returns></returns>
        public ProductResultMaster GetProductResultMasterFullInfo(long pmID)
        {
            // First fails when no master has this PmID.
            var masterInfo = DbContext.Pp.ProductResultMaster.SetFilter(x => x.PmID, FilterTypes.Equle, pmID)
                                                             .GetOnlyItems().First();

            masterInfo.DetailItems = DbContext.Pp.ProductResultDetail.SetFilter(x => x.PmID, FilterTypes.Equle, pmID)
                                                                     .GetOnlyItems();

            // History rows are matched on both the master number and the master ID.
            masterInfo.StockHistoryItems = DbContext.St.ItemStockHistory.SetFilter(x => x.FrMsNo, FilterTypes.Equle, masterInfo.PmNo)
                                                                             .SetFilter(x => x.FrMsID, FilterTypes.Equle, masterInfo.PmID)
                                                                             .GetOnlyItems();
            foreach (var detail in masterInfo.DetailItems)
            {
                // Each detail receives the rows whose FrDtID equals its PdID; rows matching no
                // detail remain only on the master.
                detail.StockHistoryItems = masterInfo.StockHistoryItems.Where(x => x.FrDtID == detail.PdID).ToList();
            }

            return masterInfo;
        }

        /// <summary>
        /// 생산실적라우드 정보 마스터디테일을 가져옴
        /// </summary>
        /// <param name="prmID">생산실적라우드마스터ID(PrmID)</param>
        /// <returns></returns>
        public ProductRouteResultMaster GetProductRouteResultMasterFullInfo(long prmID)
        {
            var masterInfo = DbContext.Pp.ProductRouteResultMaster.SetFilter(x => x.PrmID, FilterTypes.Equle, prmID)
                                                                  .GetOnlyItems().First();

            masterInfo.DetailItems = DbContext.Pp.ProductRouteResultDetail.SetFilter(x => x.PrmID, FilterTypes.Equle, prmID)
                                                                          .GetOnlyItems();

            masterInfo.StockHistoryItems = DbContext.St.ItemStockHistory.SetFilter(x => x.FrMsNo, FilterTypes.Equle, masterInfo.PrmNo)
                                                                        .SetFilter(x => x.FrMsID, FilterTypes.Equle, masterInfo.PrmID)
                                                                        .GetOnlyItems();
            foreach (var detail in masterInfo.DetailItems)
            {
                // Route details are matched on PrdID instead of PdID.
                detail.StockHistoryItems = masterInfo.StockHistoryItems.Where(x => x.FrDtID == detail.PrdID).ToList();
            }

            return masterInfo;
        }

        public string GetBoxCountMessage(decimal goodQty, decimal badQty, decimal boxQty)
        {
            // With no box size there is no message at all.
            if (boxQty == decimal.Zero) return "";

            string result = "";
            string goodResult = "";
            string badResult = "";

            // Adding 0.4999999 before rounding acts as a ceiling: 25 / 10 gives 2.9999999, rounded
            // to 3, while 20 / 10 stays 2; a fraction under 0.0000001 of a box rounds down.
            long goodLots = (long)Math.Round(goodQty / boxQty + 0.4999999m, 0);
            long badLots = (long)Math.Round(badQty / boxQty + 0.4999999m, 0);

            if (goodLots > 0) goodResult = string.Format("양품 {0} 로트", goodLots);
            if (badLots > 0) badResult = string.Format("불량 {0} 로트", badLots);
            if (!string.IsNullOrEmpty(goodResult)) result = goodResult;
            // Parts are joined with " / ", e.g. "양품 3 로트 / 불량 1 로트"; when both counts are zero the
            // result is empty.
            if (!string.IsNullOrEmpty(badResult)) result = result + (result.Length > 0 ? " / " : "") + badResult;
            return result;
        }

        /// <summary>
        /// 로트갯수 구하기 ceiling
        /// </summary>
        /// <param name="qty">실적수량</param>
        /// <param name="boxQty">박스수</param>
        /// <returns></returns>
        public long GetBoxCount(decimal qty, decimal boxQty)
        {
            if (boxQty == decimal.Zero)
            {
                // A zero box size counts as one lot.
                return 1;
            }

            // Same ceiling rounding as GetBoxCountMessage, e.g. qty 25 with boxQty 10 gives 3; qty
            // 0 gives 0.
            return (long)Math.Round(qty / boxQty + 0.4999999m, 0);
        }

        /// <summary>
        /// 로트수량 구하기 FLOOR
        /// </summary>
        /// <param name="qty">실적수량</param>
        /// <param name="boxQty">박스수</param>
        /// <returns></returns>
        public long GetLotQtyCount(decimal qty, decimal boxQty)
        {
            if (boxQty == decimal.Zero || boxQty == decimal.One)
            {
                // The cast drops any fraction, so 7.8 gives 7.
                return (long)qty;
            }

            // Floor of qty per box for positive values, e.g. 25 / 10 gives 2.
            return (long)Math.Truncate(qty / boxQty);
        }

        public async Task<ProductRouteResultMaster> CreateProductRouteSimpleResult(ProductRouteResultMaster master, ProductRouteResultDetail detail, bool isMix,
                                                                            GroupCodeItem routeItem, int boxQty = 0,
                                                                            IEnumerable<ProductRouteResultDetailBadLot> badItems = null)
        {
            // When a caller already holds a transaction, this method joins it and leaves commit
            // and rollback to that caller.
            bool isBeginTrans = DbContext.Dac.IsBeginTran();

            ProductRouteResultMaster resMaster = null;

            try
            {
                if (!isBeginTrans) DbContext.Dac.BeginTran();

                string act_code = string.Empty;
                // A new upper-case GUID tags this insert as its action code.
                act_code = System.Guid.NewGuid().ToString().ToUpper();

                master.AddActCode = act_code;

                string proc = PpConfig.CodeAttr09;

                // The stored procedure name comes from configuration (CodeAttr09) and is run as
                // plain text; its scalar result becomes the new result number.
                DbContext.Dac.CommandText = string.Format("EXEC {0}", proc);
                DbContext.Dac.Command.CommandType = System.Data.CommandType.Text;

                master.PrmNo = (string)DbContext.Dac.ExecuteScalar();
                // RouteOrderItem must be set on the incoming master, since its ProdID is copied.
                master.ProdID = master.RouteOrderItem.ProdID;
                // An unset date (DateTime.MinValue) defaults to today.
                master.PrmDate = master.PrmDate == DateTime.MinValue ? DateTime.Today : master.PrmDate;
                master.IsUse = true;
                master.IsRemove = false;
                master.Remark = string.Empty;

                string toWhCode = routeItem.CodeAttr07;
                string toBadWhCode = routeItem.CodeAttr09;
                if (String.IsNullOrEmpty(toBadWhCode)) toBadWhCode = toWhCode;

                resMaster = await DbContext.Pp.ProductRouteResultMaster.OnlyEntityInsert(master);

                if (!isBeginTrans) DbContext.Dac.Commit();
            }
            catch (Exception)
            {
                // Rollback happens only for a transaction this method opened, and the original
                // exception is rethrown.
                if (!isBeginTrans) DbContext.Dac.RollBack();
                throw;
            }

            return resMaster;
        }
    }
}
