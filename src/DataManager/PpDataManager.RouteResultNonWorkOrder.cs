/*
 * Records a production route result that has no work order. It takes a result number from a
 * configured procedure and inserts the master. It then writes detail lines and paired stock
 * movements that move input lot quantities into good and bad lots at the route's target
 * warehouses. Every insert and movement shares one act code and runs in one transaction, which
 * this method begins, commits and rolls back only when the caller has not already opened one.
 * Without mix, each input line moves its own good and bad quantities. With mix, the master's good
 * quantity is split into boxes, and each box and each bad item is filled by drawing on the input
 * lots in order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Wavegram.RxEntityFramework;
using Wavegram.RxEntityFramework.DbDac;
using PelneZa.Core.DB;
using PelneZa.Core.DB.BS;
using PelneZa.Core.Model.BS;
using PelneZa.Core.Model.PP;
using PelneZa.Core.Model.ST;
using Wavegram.RxControls.Data.Entity;
using NCalc;

namespace PelneZa.Core.DataManager
{
    public partial class PpDataManager
    {


        /// <summary>
        /// Returns the inserted master as handed back by OnlyEntityInsert, and its keys are copied
        /// onto every detail line. isMix picks the mode: per-line moves (isMix false) or box-based
        /// mixing. boxQty and badItems are read only in mix mode. routeItem supplies the good and
        /// bad warehouses, and with a null routeItem both stay null. toRouteMasterCode and
        /// toRouteDetailCode are passed to every stock movement. Details whose ItemID or
        /// Item.ItemID is zero are ignored in both modes.
        /// </summary>
        public async Task<ProductRouteResultMaster> CreateProductRouteResultNonWorkOrder(
            ProductRouteResultMaster master
            , IEnumerable<ProductRouteResultDetail> details
            , bool isMix
            , string toRouteMasterCode
            , string toRouteDetailCode
            , int boxQty = 0
            , IEnumerable<ProductRouteResultDetailBadLot> badItems = null
            , GroupCodeItem routeItem = null)
        {

            // True when the caller already holds an open transaction. In that case this method
            // neither begins, commits nor rolls back, and the caller's transaction decides the
            // outcome.
            bool isBeginTrans = DbContext.Dac.IsBeginTran();
            // Stays null until the master insert succeeds, and it is the value returned on
            // success.
            ProductRouteResultMaster resMaster = null;


            // Any exception from here on, including the stock shortfall errors thrown in mix mode,
            // reaches the catch below.
            try
            {
                // The result number, master, details and stock movements below all run inside this
                // one transaction.
                if (!isBeginTrans) DbContext.Dac.BeginTran();


                string act_code = string.Empty;
                // A fresh upper-case GUID shared by the master and every StockInOutUpdate call in
                // this run, so all movements of one call carry the same act code.
                act_code = System.Guid.NewGuid().ToString().ToUpper();

                master.AddActCode = act_code;

                //생산실적번호 생성 
                string proc = PpConfig.CodeAttr09;

                // Runs the stored procedure named in PpConfig.CodeAttr09 as plain text with no
                // arguments. The first column of the first row, cast to string, becomes the result
                // number that every PrdNo below is built from.
                DbContext.Dac.CommandText = string.Format("EXEC {0}", proc);
                DbContext.Dac.Command.CommandType = CommandType.Text;
                // The cast to string assumes the procedure returns a string. A different scalar
                // type would make the cast throw and roll the work back.
                master.PrmNo = (string)DbContext.Dac.ExecuteScalar();

                //생산실적 HEADER
                master.ProdID = 0;
                // An unset date, DateTime.MinValue, is replaced with today's date. Any other date
                // is kept.
                master.PrmDate = (master.PrmDate == DateTime.MinValue) ? DateTime.Today : master.PrmDate;
                // The flags and remark are reset whatever the caller passed, and ProdID is zeroed
                // just above before the insert.
                master.IsUse = true;
                master.IsRemove = false;
                // The good warehouse comes from routeItem.CodeAttr07 and the bad warehouse from
                // CodeAttr09. An empty bad warehouse falls back to the good one, so bad stock goes
                // where good stock goes when only one is set.
                master.Remark = string.Empty;

                //생산실적 DETAIL 처리
                //양품창고
                string toWhCode = routeItem?.CodeAttr07;

                //불량창고
                string toBadWhCode = routeItem?.CodeAttr09;
                //불량창고 설정 없을 시 양품창고로 대체
                if (string.IsNullOrEmpty(toBadWhCode)) toBadWhCode = toWhCode;

                //마스터 정보 입력 
                resMaster = await DbContext.Pp.ProductRouteResultMaster.OnlyEntityInsert(master);

                //mix사용안함 
                if (!isMix)
                {
                    // Running sequence for PrdNo suffixes across all lines. Bad rows also take
                    // numbers, so a line with two bad lots uses three numbers.
                    int cnt = 0;

                    // ToList takes a snapshot of the filtered details. Lines whose Item.ItemID is
                    // zero are skipped without consuming a number.
                    foreach (ProductRouteResultDetail dtl in details.Where(x => x.ItemID !=0).ToList())
                    {
                        //제품 검증 
                        if (dtl.Item.ItemID == 0) continue;

                        // Each line's own result and movements run in this order: line fields,
                        // then bad lots, then the good movement pair, then the insert of the line
                        // itself.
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
                        // PrmID, ProdID and ShiftCode come from the inserted master, so the master
                        // insert above must come first.
                        dtl.PrmID = resMaster.PrmID;

                        // Example: result number X with cnt 3 gives "X-03". Numbers from 10 up are
                        // not padded, and 100 gives "X-100".
                        dtl.PrdNo = string.Format("{0}-{1}", resMaster.PrmNo, cnt.ToString().PadLeft(2, '0'));
                        dtl.FrLotNo = dtl.StockItem.LotNo;
                        dtl.ToLotNo = dtl.StockItem.LotNo;
                        dtl.StockInOut = "10,20";
                        // The line's Qty is only the good quantity. Bad quantities are recorded on
                        // separate copied rows.
                        dtl.Qty = dtl.ToGoodQty;
                        dtl.LotQty = dtl.StockItem.Qty;
                        dtl.FrRouteDetailCode = dtl.StockItem.Attr02;
                        dtl.ToRouteDetailCode = toRouteDetailCode;
                        dtl.FrWhCode = dtl.StockItem.WhCode;


                        // An empty route good warehouse keeps the stock in its current warehouse.
                        dtl.ToWhCode = (string.IsNullOrEmpty(toWhCode)) ? dtl.StockItem.WhCode : toWhCode;
                        // A new lot is needed unless good plus bad uses the whole input lot.
                        // Example: lot 100, good 90, bad 10 gives 0, so the good quantity stays on
                        // the same lot. Lot 100, good 60, bad 10 leaves 30, so the good 60 moves
                        // to a new lot.
                        bool isNewLotno = dtl.StockItem.Qty - (dtl.ToGoodQty + dtl.ToBadQty) != 0;
                        ItemStockMaster stock = dtl.StockItem;

                        //불량수량이 있으면 불량재고를 생성한다.
                        if (dtl.ToBadQty > 0)
                        {
                            // Entered only when ToBadQty is above zero. Each entry in BadLotItems
                            // then moves its own BadQty, so the amounts moved come from those
                            // entries and not from ToBadQty.
                            foreach(var bad_item in dtl.BadLotItems)
                            {
                                // Each bad entry gets its own new lot, created from the input
                                // stock with its quantity cleared, marked as bad stock and tagged
                                // with the entry's bad type.
                                ItemStockMaster badStock = DbContext.St.DataManager.CreateStockItem(stock);
                                badStock.Qty = 0;
                                badStock.BadTypeCode = bad_item.BadTypeCode;
                                badStock.IsBadStock = true;


                                // The outgoing "25" movement takes the bad quantity from the input
                                // lot and passes the new bad lot number alongside it.
                                await DbContext.St.DataManager.StockInOutUpdate(
                                            stock
                                            , "25"
                                            , bad_item.BadQty
                                            , act_code
                                            , resMaster
                                            , dtl
                                            , null
                                            , toRouteMasterCode
                                            , toRouteDetailCode
                                            , badStock.LotNo
                                            , null
                                            );

                                // The incoming "15" movement puts the same quantity on the bad lot
                                // in the bad warehouse. Since the bad warehouse already falls back
                                // to the good one, the input's own warehouse is used only when
                                // both are empty.
                                await DbContext.St.DataManager.StockInOutUpdate(
                                            badStock
                                            , "15"
                                            , bad_item.BadQty
                                            , act_code
                                            , resMaster
                                            , dtl
                                            , (string.IsNullOrEmpty(toBadWhCode)) ? dtl.StockItem.WhCode : toBadWhCode
                                            , toRouteMasterCode
                                            , toRouteDetailCode);


                                // The bad row copies the line after its fields are set, so it
                                // inherits the master keys, from-lot and warehouses. Only
                                // quantity, target lot, bad flag and type are overridden.
                                ProductRouteResultDetail targetDtl = dtl.Copy<ProductRouteResultDetail>();
                                targetDtl.ModelRaiseEvent();
                                targetDtl.Qty = bad_item.BadQty;
                                targetDtl.ToLotNo = badStock.LotNo;
                                targetDtl.IsBadLot = true;
                                targetDtl.BadTypeCode = bad_item.BadTypeCode;

                                // The bad row takes the next number after the line's own, so the
                                // line keeps the lower suffix even though it is inserted after its
                                // bad rows.
                                cnt++;
                                targetDtl.PrdNo = string.Format("{0}-{1}", resMaster.PrmNo, cnt.ToString().PadLeft(2, '0'));
                                await DbContext.Pp.ProductRouteResultDetail.OnlyEntityInsert(targetDtl);


                            }


                        }


                        //양품처리 
                        if (!isNewLotno)
                        {
                            //FROM 재고감소
                            await DbContext.St.DataManager.StockInOutUpdate(
                                          stock
                                          , "25"
                                          , dtl.ToGoodQty
                                          , act_code
                                          , resMaster
                                          , dtl
                                          , null
                                          , toRouteMasterCode
                                          , toRouteDetailCode
                                          , stock.LotNo
                                          , null
                                          );

                            //TO 재고증가
                            await DbContext.St.DataManager.StockInOutUpdate(
                                        stock
                                        , "15"
                                        , dtl.ToGoodQty
                                        , act_code
                                        , resMaster
                                        , dtl
                                        , (string.IsNullOrEmpty(toWhCode)) ? dtl.StockItem.WhCode : toWhCode
                                        , toRouteMasterCode
                                        , toRouteDetailCode);
                        }
                        else
                        {

                            // With a partial consumption, the good quantity goes to a fresh lot,
                            // and the line's ToLotNo is pointed at it before the movements and the
                            // insert read it.
                            ItemStockMaster newStock = DbContext.St.DataManager.CreateStockItem(stock);
                            newStock.Qty = 0;
                            dtl.ToLotNo = newStock.LotNo;

                            // Taken from the input lot under the new lot number and then added to
                            // the new lot in the target warehouse. Whatever remains on the input
                            // lot stays under the old lot number.
                            await DbContext.St.DataManager.StockInOutUpdate(
                                          stock
                                          , "25"
                                          , dtl.ToGoodQty
                                          , act_code
                                          , resMaster
                                          , dtl
                                          , null
                                          , toRouteMasterCode
                                          , toRouteDetailCode
                                          , newStock.LotNo
                                          , null);


                            //TO 재고증가
                            await DbContext.St.DataManager.StockInOutUpdate(
                                        newStock
                                        , "15"
                                        , dtl.ToGoodQty
                                        , act_code
                                        , resMaster
                                        , dtl
                                        , (string.IsNullOrEmpty(toWhCode)) ? dtl.StockItem.WhCode : toWhCode
                                        , toRouteMasterCode
                                        , toRouteDetailCode);

                        }




                        //상세실적 입력 
                        await DbContext.Pp.ProductRouteResultDetail.OnlyEntityInsert(dtl);

                    }
                    //foreach 
                }
                //Mix 사용함 
                else
                {
                    //생산하고자 하는 양 
                    decimal targetQty = master.GoodQty;

                    //생산하고자 하는 박스 카운트 반환 
                    long boxCount = GetBoxCount(targetQty, boxQty);

                    // Shared by the good-box rows and the bad rows in mix mode, so bad rows
                    // continue the numbering where the boxes stopped. The original details are
                    // never inserted in this mode, only copies of them.
                    int dtlCount = 0;
                    //재고 INSERT 반환 리스트 
                    List<decimal> stockQtyList = new List<decimal>();

                    //보간생산 
                    if (boxCount == 1)
                    {
                        //수량이 있으면 생성한다. 
                        if (targetQty > 0) stockQtyList.Add(targetQty);
                    }
                    //배분 
                    else
                    {
                        int cnt = 0;
                        // Each box takes boxQty or whatever remains. Example: 250 with boxQty 100
                        // and three boxes gives 100, 100 and 50. Extra boxes get 0 and are skipped
                        // later by the x > 0 filter. With one box the whole quantity is a single
                        // entry, and zero or a negative count gives none.
                        while (cnt < boxCount)
                        {
                            // A target at or below zero yields zero-sized boxes, which are ignored
                            // later.
                            decimal qty = targetQty > boxQty ? boxQty : targetQty;
                            targetQty -= qty;
                            stockQtyList.Add(qty);
                            cnt++;
                        }
                    }


                    //재고 첫번째 LOT만 재고 사용 처리 
                    foreach (ProductRouteResultDetail dtl in details.Where(x => x.ItemID != 0).ToList())
                    {
                        //제품 검증 
                        if (dtl.Item.ItemID == 0) continue;

                        // Only the shared fields are set on the originals. Quantity, ToLotNo and
                        // PrdNo are set on the copies made for each box.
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
                        // Unlike the non-mix path, there is no fallback to the input warehouse
                        // here, so a null or empty route warehouse is passed as it stands.
                        dtl.ToWhCode = toWhCode;
                    }

                    #region 양품처리 

                    //임시 재고가 생성된 LOTNO 
                    foreach (decimal stockQty in stockQtyList.Where(x => x > 0))
                    {
                        //재고 생성 
                        ItemStockMaster newStock = DbContext.St.DataManager.CreateStockItem(details.First().StockItem);
                        // Each box builds a new lot from the first element of details, with no
                        // filter applied. It then fills it by drawing the box quantity from the
                        // input lots in order.
                        decimal newStockQty = stockQty;
                        // Set to the first row inserted for this box and cleared after the box's
                        // incoming movement, so each box links its movement to its own first row.
                        ProductRouteResultDetail firstDtl = null;

                        //제품투입 뷰의 전 재고량 만큼 대체 추가 
                        foreach (ProductRouteResultDetail dtl in details.Where(x => x.ItemID != 0 && x.StockItem.Qty > 0).ToList())
                        {
                            // The Where above is evaluated again for each box, so lots emptied by
                            // earlier boxes drop out.
                            if (dtl.StockItem.Qty == 0) continue;
                            
                            System.Diagnostics.Debug.WriteLine("PpDataMgr 혼합생산 로그 ***********************");
                            System.Diagnostics.Debug.WriteLine(string.Format("전 LotNo :{0}, LotQty : {1}",dtl.StockItem.LotNo , dtl.StockItem.Qty));

                            //차감할 재고 
                            decimal qty = newStockQty > dtl.StockItem.Qty ? dtl.StockItem.Qty : newStockQty;
                            //임시 대체 재고 차감 (우리가 원하는 대체재고 수량에서 빠짐)
                            newStockQty -= qty;

                            System.Diagnostics.Debug.WriteLine(string.Format("가감요청  :{0}, LotQty : {1}", qty, dtl.StockItem.Qty));
                            System.Diagnostics.Debug.WriteLine(string.Format("박스수량  :{0}", newStockQty, dtl.StockItem.Qty));


                            //상세실적 INSERT
                            ProductRouteResultDetail targetDtl = dtl.Copy<ProductRouteResultDetail>();
                            // A box that spans lots gets one row per lot. Example: box 100 over
                            // lots of 60 and 70 gives rows of 60 and 40, and the second lot keeps
                            // 30 for the next box.
                            targetDtl.Qty = qty;
                            targetDtl.ToLotNo = newStock.LotNo;

                            // Numbered from the shared counter, so suffixes run on across boxes
                            // and into the bad rows.
                            dtlCount++;
                            targetDtl.PrmID = resMaster.PrmID;
                            targetDtl.PrdNo = string.Format("{0}-{1}", resMaster.PrmNo, dtlCount.ToString().PadLeft(2, '0'));

                            System.Diagnostics.Debug.WriteLine("PpDataMgr 혼합생산 로그 ***********************");
                            System.Diagnostics.Debug.WriteLine("  ");

                            await DbContext.Pp.ProductRouteResultDetail.OnlyEntityInsert(
                                targetDtl);

                            // firstDtl is the first line inserted for this box (the insert gives
                            // it its PrdID). It is passed with the box's "15" movement.
                            if (firstDtl==null) firstDtl = targetDtl;

                            //기간 재고를 감소시킨다. 
                            await DbContext.St.DataManager.StockInOutUpdate(
                                targetDtl.StockItem,
                                "25",
                                qty,
                                act_code,
                                resMaster,
                                targetDtl,
                                null,
                                toRouteMasterCode,
                                toRouteDetailCode,
                                newStock.LotNo
                                );
                            // Lowered after the movement (which reads the copy's quantity), so later boxes see what is left.
                            dtl.StockItem.Qty -= qty;

                            //처리완료 
                            if (newStockQty==0)
                            {
                                // The box is complete once its remaining quantity reaches zero.
                                // Later lots are left untouched for the next box.
                                break;
                            }

                        }

                        ////차감된 재고가 모자른경우 오류 
                        if (newStockQty > 0)
                        {
                            // Reached when all lots together cannot fill the box. Example: a
                            // second box of 50 with only 30 left ends with 20 unfilled. The
                            // exception goes to the catch, and the whole result is rolled back
                            // when this method began the transaction.
                            throw new Exception("[PPx1000]재고가 부족하여 양품로트를 생성하지 못하였습니다. 작업이 취소되었습니다");
                        }

                        //신규LOTNO 재고 생성처리 
                        //박스단위 대체 품 재고 생성
                        //SE 창고의 재고를 변경한다.
                        await DbContext.St.DataManager.StockInOutUpdate(
                            newStock
                            , "15"
                            , stockQty
                            , act_code
                            , resMaster
                            , firstDtl
                            , toWhCode
                            , toRouteMasterCode
                            , toRouteDetailCode
                            );

                        //첫번째 DTL 초기화 
                        firstDtl = null;
                    }
                    #endregion


                    #region 불량처리

                    // Bad quantities come from the badItems argument, not from the lines'
                    // BadLotItems. They draw on what the good boxes left on the lots.
                    if (badItems != null && badItems.Count() > 0)
                    {
                        //양품에 투입된 LOT 재고프로시져의 본사창고 사용으로 인해 
                        //적당한 창고 스탠다드 코드 
                        foreach (ProductRouteResultDetailBadLot badItem in badItems)
                        {
                            //재고 생성 
                            ItemStockMaster newStock = DbContext.St.DataManager.CreateStockItem(details.First().StockItem);
                            // Each bad item gets its own new lot, built from the first element of
                            // details and tagged as bad stock with that item's bad type.
                            newStock.IsBadStock = true;
                            newStock.BadTypeCode = badItem.BadTypeCode;

                            // The amount still to draw for this bad item. It falls lot by lot as
                            // in the box loop.
                            decimal newStockQty = badItem.BadQty;
                            ProductRouteResultDetail firstDtl = null;

                            //제품투입 뷰의 전 재고량 만큼 대체 추가 
                            foreach (ProductRouteResultDetail dtl in details.Where(x => x.ItemID != 0 && x.StockItem.Qty > 0).ToList())
                            {
                                //기 생성된 재고는 제외 
                                if (dtl.StockItem.Qty == 0) continue;

                                // Copies the original line, which carries the mix fields set
                                // above, and then overrides quantity, lot, number and bad flags
                                // for this bad row.
                                ProductRouteResultDetail targetDtl = dtl.Copy<ProductRouteResultDetail>();
                                targetDtl.ModelRaiseEvent();

                                //차감할 재고 
                                decimal qty = newStockQty > dtl.StockItem.Qty ? dtl.StockItem.Qty : newStockQty;

                                targetDtl.ToLotNo = newStock.LotNo;
                                ////임시 대체 재고 차감 
                                newStockQty -= qty;

                                // Continues the shared counter, so the first bad row follows the
                                // last good-box row.
                                dtlCount++;
                                targetDtl.PrmID = resMaster.PrmID;
                                targetDtl.PrdNo = string.Format("{0}-{1}", resMaster.PrmNo, dtlCount.ToString().PadLeft(2, '0'));


                                //상세실적 INSERT
                                targetDtl.Qty = qty;
                                // The row's bad type comes from the new lot, which was set from
                                // the bad item just above.
                                targetDtl.IsBadLot = true;
                                targetDtl.BadTypeCode = newStock.BadTypeCode;

                                await DbContext.Pp.ProductRouteResultDetail.OnlyEntityInsert(
                                    targetDtl);
                                // The first bad row inserted for this item is the one linked to
                                // the incoming movement of its bad lot.
                                if (firstDtl == null) firstDtl = targetDtl;

                                //기간 재고를 감소시킨다. 
                                await DbContext.St.DataManager.StockInOutUpdate(
                                    targetDtl.StockItem,
                                    "25",
                                    qty,
                                    act_code,
                                    resMaster,
                                    targetDtl,
                                    null,
                                    toRouteMasterCode,
                                    toRouteDetailCode,
                                    newStock.LotNo
                                    );
                                // Lowered after the movement, as for the good boxes; the loop ends once the bad quantity is drawn.
                                dtl.StockItem.Qty -= qty;
                                // Once this bad item is fully drawn, the remaining lots are kept
                                // for the next bad item.
                                if (newStockQty == 0) break;
                            }

                            ////차감된 재고가 모자른경우 오류 
                            if (newStockQty > 0)
                            {
                                // The same shortfall handling as for good boxes applies when the
                                // leftover lot quantities cannot cover the bad item.
                                throw new Exception("[PPx1000]재고가 부족하여 양품로트를 생성하지 못하였습니다. 작업이 취소되었습니다");
                            }

                            //신규LOTNO 재고 생성처리 
                            //박스단위 대체 품 재고 생성
                            //SE 창고의 재고를 변경한다.
                            await DbContext.St.DataManager.StockInOutUpdate(
                                newStock
                                , "15"
                                , badItem.BadQty
                                , act_code
                                , resMaster
                                , firstDtl
                                , toBadWhCode
                                , toRouteMasterCode
                                , toRouteDetailCode
                                );

                            //첫번째 Dtl 초기화 
                            firstDtl = null;
                        }
                    }
                    #endregion
                    //mix 
                }



                // Committed only when this method opened the transaction. Otherwise everything
                // written above stays pending in the caller's transaction.
                if (!isBeginTrans) DbContext.Dac.Commit();


                // The master as returned by its insert. The details and stock movements are not
                // reflected on it.
                return resMaster;
            }
            catch (Exception)
            {
                // Rolled back only if this method began the transaction, so a caller's outer
                // transaction is left for the caller to end.
                if (!isBeginTrans) DbContext.Dac.RollBack();

                // Rethrows with the original stack trace, so shortfall messages and database
                // errors reach the caller unchanged.
                throw;
            }
            finally
            {

            }

        }



    }
}
