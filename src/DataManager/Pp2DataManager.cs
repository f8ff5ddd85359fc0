/*
 * Cancels a production input result by reversing its stock movements and soft-deleting its master,
 * detail and detail-stock rows, all in one database transaction unless the caller already holds
 * one. CancelProductResult loads all three row sets by PmID and walks the stock rows. It hands
 * each quantity reversal to the stock data manager's StockInOutUpdate, then marks every row
 * removed, saving the master last. A lazily loaded process configuration is also exposed.
 * DbContext must be set before either member is used.
 */
using PelneZa.Core.DB;
using PelneZa.Core.Model.BS;
using PelneZa.Core.Model.PP2;
using PelneZa.Core.Model.ST;
using PelneZa.Core.Model.SY;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;
using Wavegram.RxControls.Data.Entity;
using Wavegram.RxEntityFramework;

namespace PelneZa.Core.DataManager
{
    /// <summary>
    /// 생산관리
    /// </summary>
    public class Pp2DataManager
    {
        /// <summary>
        /// db context
        /// </summary>
        public PelneZa.Core.DB.DbContext DbContext { get; set; }

        /// <summary>
        /// Cache behind PpConfig; null means not loaded yet, so setting null forces a reload on the
        /// next get.
        /// </summary>
        private Model.BS.V_CFG_PP_00 _PpConfig = null;
        /// <summary>
        /// 공정생산환경설정
        /// </summary>
        public Model.BS.V_CFG_PP_00 PpConfig
        {
            get
            {
                // Takes the first row of the view on first access; if the view has no rows the
                // result stays null and the query repeats on every get.
                if (_PpConfig == null)
                    _PpConfig = this.DbContext.Bs.V_CFG_PP_00.GetOnlyItems().FirstOrDefault();

                return _PpConfig;
            }
            set { _PpConfig = value; }
        }

        /// <summary>
        /// 투입실적 생산취소
        /// </summary>
        /// <param name="pmid"></param>
        /// <returns></returns>
        public async Task CancelProductResult(long pmid, string user)
        {
            // First throws when no master has this PmID, before any transaction is opened.
            var master = this.DbContext.Pp2.ProductResultMaster2.SetFilter(x => x.PmID, FilterTypes.Equle, pmid).GetOnlyItems().First();
            var details = this.DbContext.Pp2.ProductResultDetail2.SetFilter(x => x.PmID, FilterTypes.Equle, pmid).GetOnlyItems();
            var detailStocks = this.DbContext.Pp2.ProductResultDetail2Stock.SetFilter(x => x.PmID, FilterTypes.Equle, pmid).GetOnlyItems();

            // One uppercase GUID tags every stock movement of this cancellation and is also kept
            // on the master as its removal act code.
            string actCode = Guid.NewGuid().ToString().ToUpper();

            master.RemoveActCode = actCode;

            // When the caller already holds a transaction, this method neither begins, commits nor
            // rolls back, leaving that to the caller.
            bool isOutTran = this.DbContext.Dac.IsBeginTran();

            // Checked before any write, so cancelling an already removed result throws without
            // touching stock.
            if (master.IsRemove == true)
                throw new Exception("이미 삭제된 문서입니다.");


            try
            {
                if (isOutTran == false)
                    this.DbContext.Dac.BeginTran();

                foreach (var dtl_stock in detailStocks)
                {
                    dtl_stock.MasterItem = master;
                    // DetailItem is null when no detail row has the same PdID.
                    dtl_stock.DetailItem = details.Where(x => x.PdID == dtl_stock.PdID).FirstOrDefault();

                    // Type "10" rows are reversed by lot with code C16 for the recorded quantity.
                    if (dtl_stock.InOutType == "10")
                    {
                        string lotno = dtl_stock.LotNo;
                        decimal lotnoQty = dtl_stock.Qty;
                        var stockItem = DbContext.St.ItemStockMaster.SetFilter(x => x.LotNo, FilterTypes.Equle, lotno).GetOnlyItems().First();

                        // The lot must still hold exactly the recorded quantity; for example
                        // recorded 50 with 30 left means 20 were consumed, so this throws and the
                        // whole cancellation rolls back.
                        if (stockItem.Qty != lotnoQty)
                            throw new Exception("일부 로트가 사용되어 취소 되었습니다.");


                        await DbContext.St.DataManager.StockInOutUpdate(
                        stockItem,            // 재고item
                        "C16",                // 출고구분
                        lotnoQty,             // 출고할 재고수량
                        actCode,              // 조치코드,작업코드
                        dtl_stock);
                    }
                    else if(dtl_stock.InOutType == "20")
                    {
                        // Type "20" rows are reversed from the history the original posting wrote:
                        // entries under the master's AddActCode for this detail (FrDtID equals
                        // PdID) with SdCode "26", each reversed with C26 for its own quantity.
                        var stockHistoryItems = DbContext.St.ItemStockHistory
                            .SetFilter(x => x.ActCode, FilterTypes.Equle, master.AddActCode)
                            .SetFilter(x => x.FrDtID, FilterTypes.Equle, dtl_stock.PdID)
                            .SetFilter(x => x.SdCode, FilterTypes.Equle, "26")
                            .GetOnlyItems();

                        foreach(var historyItem in stockHistoryItems)
                        {
                            var stockItem = DbContext.St.ItemStockMaster.SetFilter(x => x.SmID, FilterTypes.Equle, historyItem.SmID).GetOnlyItems().First();
                            decimal qty = historyItem.Qty;

                            await DbContext.St.DataManager.StockInOutUpdate(
                            stockItem,            // 재고item
                            "C26",                // 출고구분
                            qty,
                            actCode,              // 조치코드,작업코드
                            dtl_stock,
                            qty_deAttr03: dtl_stock.Qty_DeAttr03);
                        }
                    }

                    // Rows of any other InOutType get no stock reversal but are still marked
                    // removed.
                    dtl_stock.IsRemove = true;
                    dtl_stock.IsUse = false;
                    dtl_stock.UpdateDate = DateTime.Now;
                    dtl_stock.UpdateUser = user;

                    await DbContext.Pp2.ProductResultDetail2Stock.OnlyEntityUpdate(dtl_stock);
                }

                // Details are soft-deleted only after every stock row has been reversed and saved.
                foreach (var dtl in details)
                {
                    dtl.IsRemove = true;
                    dtl.IsUse = false;
                    dtl.UpdateDate = DateTime.Now;
                    dtl.UpdateUser = user;

                    await DbContext.Pp2.ProductResultDetail2.OnlyEntityUpdate(dtl);
                }

                master.IsRemove = true;
                master.IsUse = false;
                master.UpdateDate = DateTime.Now;
                master.UpdateUser = user;

                await DbContext.Pp2.ProductResultMaster2.OnlyEntityUpdate(master);

                if (isOutTran == false)
                    this.DbContext.Dac.Commit();
            }
            catch (Exception)
            {
                // Only a transaction opened here is rolled back; the exception is rethrown with
                // its original stack.
                if (isOutTran == false)
                    this.DbContext.Dac.RollBack();
                throw;
            }
        }
    }
}
