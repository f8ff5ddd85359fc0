/*
 * Saves and reads shipment plans, shipment orders and shipment results, keeping their quantities
 * consistent across the three levels. Save methods take a header with its line repository. Each
 * one stamps users, dates and version numbers, and draws document numbers from generator
 * procedures named in configuration. It saves the header first so its ID can be copied onto every
 * line, then saves each line. After a plan or order line is saved,
 * UpdateShipmentDetailOrderQtyInfo recalculates the order totals on the linked plan line. All
 * database work goes through the shared DbContext.Dac command object, so its CommandText,
 * CommandType and parameters carry over from one call to the next. The save methods wrap their
 * work in a Dac transaction that is rolled back on failure, or also when isTest is true.
 */
namespace PelneZa.Core.DataManager
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Threading.Tasks;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using Wavegram.RxControls.Data.Entity;
    using Wavegram.RxEntityFramework;
    using PelneZa.Core;
    using PelneZa.Core.DB;
    using PelneZa.Core.Model;
    using PelneZa.Core.Model.BS;
    using PelneZa.Core.Model.MM;
    using PelneZa.Core.Model.PP;
    using PelneZa.Core.Model.SD;
    using PelneZa.Core.Model.ST;
    using System.Globalization;

    /// <summary>
    /// 출하 모듈 데이터 매니저
    /// </summary>
    public class SdDataManager
    {
        #region Public Properties

        /// <summary>
        /// 데이터베이스 컨텍스트
        /// </summary>
        public DbContext DbContext { get; set; }
        #endregion

        #region Constructor

        #endregion

        #region Public Methods
        /// <summary>
        /// 출하계획 ID로 출하계획 마스터-디테일 Item을 조회한다.
        /// </summary>
        /// <param name="smpId">출하계획 마스터 ID</param>
        public ShipmentPlanMaster GetShipmenetPlanMasterWithDetail(long smpId)
        {
            ShipmentPlanMaster planMaster = null;

            // Detail lines are loaded first because the master can be taken from the first line's
            // PlanMasterItem navigation, which avoids a second query when the plan has at least
            // one line.
            var planItems = this.DbContext.Sd.ShipmentPlanDetail
                .SetFilter(x => x.SmpID, FilterTypes.Equle, smpId)
                .GetOnlyItems();

            // Both checks are needed: with no lines FirstOrDefault returns null, and a line may
            // come back without its master attached.
            if (planItems.FirstOrDefault() != null &&
                    planItems.First().PlanMasterItem != null)
            {
                planMaster = planItems.First().PlanMasterItem;
                planMaster.ModelRaiseEvent();
            }

            // ModelRaiseEvent is called on every loaded line before the lines are handed to the
            // master.
            foreach (var item in planItems)
            {
                item.ModelRaiseEvent();
            }

            // Fallback for a plan with no lines, or whose first line has no attached master: the
            // master is queried directly by SmpID, and in this path ModelRaiseEvent is not called
            // on it.
            if (planMaster == null)
            {
                planMaster = this.DbContext.Sd.ShipmentPlanMaster
                                           .SetFilter(x => x.SmpID,
                                                      FilterTypes.Equle,
                                                      smpId)
                                           .GetOnlyItems()
                                           .FirstOrDefault();
            }

            // PlanItems is always replaced by the queried lines, so a plan without lines comes
            // back with an empty collection.
            planMaster.PlanItems = planItems;
            return planMaster;
        }

        /// <summary>
        /// 출하계획 디테일을 마스터에 반영한다
        /// </summary>
        /// <param name="items">출하계획 디테일 Collection</param>
        public void SetDbSource_PlanDetailToMaster(IEnumerable<ShipmentPlanDetail> items)
        {
            // Clearing first leaves the master repository holding only masters referenced by the
            // given lines; an empty sequence leaves it empty.
            this.DbContext.Sd.ShipmentPlanMaster.Clear();

            foreach (var item in items)
            {
                // Masters are de-duplicated by SmpID. For example, lines whose masters have SmpIDs
                // 5, 5 and 7 add two masters, because the second line with 5 finds its master
                // already in the repository.
                if (!this.DbContext.Sd.ShipmentPlanMaster.Any(x => x.SmpID.Equals(item.PlanMasterItem.SmpID)))
                {
                    item.PlanMasterItem.ModelRaiseEvent();
                    this.DbContext.Sd.ShipmentPlanMaster.Add(item.PlanMasterItem);
                }
            }
        }

        /// <summary>
        /// Returns a new document number by running the procedure named in GeneratorSdDocNo of the
        /// first V_CFG_SD_00 row as a text EXEC statement.
        /// </summary>
        public string GeneratorShipmentNo(ShipmentPlanMaster master = null)
        {
            string generatedCode = string.Empty;

            // The plan number comes from the generator that CreateShipmentPlanSave draws it from.
            var sdConfig = this.DbContext.Bs.V_CFG_SD_00.GetOnlyItems().FirstOrDefault();
            // Without a configuration row no command runs and the empty string set above is
            // returned.
            if (sdConfig != null)
            {
                this.DbContext.Dac.CommandText = string.Format("EXEC {0}", sdConfig.GeneratorSdDocNo);
                this.DbContext.Dac.Command.CommandType = CommandType.Text;
                // ExecuteScalar returns the first column of the first row, which is cast to
                // string; the text command stays set on the shared Dac afterwards.
                generatedCode = (string)this.DbContext.Dac.ExecuteScalar();
            }

            return generatedCode;
        }

        /// <summary>
        /// 출하지시의 주문수량 및 잔량 정보를 업데이트한다
        /// </summary>
        public async Task UpdateShipmentDetailOrderQtyInfo(long spdID)
        {
            // 해당 품목 출하지시 수량 계산
            var orderItems = this.DbContext.Sd.ShipmentOrderDetail
                                              .SetFilter(x => x.SpdID, FilterTypes.Equle, spdID)
                                              .SetFilter(x => x.IsUse, FilterTypes.Equle, true)
                                              .GetOnlyItems();

            // Totals start at zero, and a null OrderQty or OrderProcQty on any order line counts
            // as zero.
            decimal orderQty = 0;
            decimal orderCompletedQty = 0;
            foreach (var order in orderItems)
            {
                orderQty += order.OrderQty ?? 0;
                orderCompletedQty += order.OrderProcQty ?? 0;
            }

            // The plan line is re-read, and only when it is still in use, so removed lines keep
            // the totals they last had.
            var planItem = this.DbContext.Sd.ShipmentPlanDetail
                                            .SetFilter(x => x.SpdID, FilterTypes.Equle, spdID)
                                            .SetFilter(x => x.IsUse, FilterTypes.Equle, true)
                                            .GetOnlyItems().FirstOrDefault();
            // A plan line just removed is no longer in use and has no totals to update.
            if (planItem == null) return;
            // ModelRaiseEvent is called before the quantity fields are assigned below.
            planItem.ModelRaiseEvent();

            planItem.OrderQty = orderQty;
            planItem.OrderCompletedQty = orderCompletedQty;
            // The left quantity is plan minus completed, floored at zero. Example: PlanQty 100
            // with completed order lines of 30 and 80 gives 100 - 110 = -10, which the next line
            // raises to 0.
            planItem.OrderLeftQty = planItem.PlanQty - orderCompletedQty;
            planItem.OrderLeftQty = planItem.OrderLeftQty < 0 ? 0 : planItem.OrderLeftQty;

            // Only the plan line entity is written; the order lines read above are not changed.
            await this.DbContext.Sd.ShipmentPlanDetail.OnlyEntityInsertOrUpdate(planItem);
        }

        /// <summary>
        /// 출하 실적에 연동되어 있는 출하지시, 출하실적 정보를 전부 조회한다.
        /// </summary>
        public ShipmentOrderResultMaster GetShipmentOrderResultFullInfo(long srmID)
        {
            // First throws when no result master has this SrmID, so the caller must pass an
            // existing ID.
            var res = this.DbContext.Sd.ShipmentOrderResultMaster
                                       .SetFilter(x => x.SrmID, FilterTypes.Equle, srmID)
                                       .GetOnlyItems().First();
            // Only in-use order lines of the linked order are placed on the OrderMaster already
            // attached to the loaded result.
            res.OrderMaster.OrderItems = this.DbContext.Sd.ShipmentOrderDetail
                                                          .SetFilter(x => x.SomID, FilterTypes.Equle, res.SomID)
                                                          .SetFilter(x => x.IsUse, FilterTypes.Equle, true)
                                                          .GetOnlyItems();
            // Result lines are likewise limited to those still in use and keyed by the loaded
            // SrmID.
            res.ResultDetails = this.DbContext.Sd.ShipmentOrderResultDetail
                                                 .SetFilter(x => x.SrmID, FilterTypes.Equle, res.SrmID)
                                                 .SetFilter(x => x.IsUse, FilterTypes.Equle, true)
                                                 .GetOnlyItems();
            return res;
        }

        /// <summary>
        /// Attaches production orders to each plan line and sums their quantities onto it.
        /// Production orders are linked to a plan through PomAttr03, which holds the plan's SmpID
        /// as text.
        /// </summary>
        public void RefillPpResultInfo(IEnumerable<ShipmentPlanDetail> source)
        {
            // SmpIDs are gathered as strings so that a single In query can match them against the
            // text column PomAttr03.
            List<String> smpIds = new List<string>();
            foreach (var item in source)
            {
                smpIds.Add(item.SmpID.ToString());
            }

            // One query covers every line in source, so the database is hit once rather than once
            // per line.
            var ppOrders = this.DbContext.Pp.ProductOrderMaster
                .SetFilter(x => x.PomAttr03, FilterTypes.In, smpIds)
                .GetOnlyItems();

            foreach (var item in source)
            {
                // Each line keeps only the orders whose PomAttr03 equals its own SmpID text; lines
                // of the same plan therefore get the same orders.
                item.ProductOrderMasterItems = ppOrders.Where(x => x.PomAttr03 == item.SmpID.ToString()).ToList();
                item.ProductOrderQty = item.ProductOrderMasterItems.Sum(x => x.OrderQty);
                item.ProductOrderLeftQty = item.ProductOrderMasterItems.Sum(x => x.OrderLeftQty);
                // The run quantity is ordered minus left. Example: orders of 50 and 30 with 10 and
                // 0 left give ProductOrderQty 80, ProductOrderLeftQty 10 and ProductOrderRunQty
                // 70.
                item.ProductOrderRunQty = item.ProductOrderQty - item.ProductOrderLeftQty;
            }
        }

        /// <summary>
        /// Saves a plan header and all of its lines in one transaction. A new header gets version
        /// 1, a generated SmpNo and creation stamps, and an existing one has its version raised by
        /// one. Every line then receives the header's ID, dates and codes, and its plan-line order
        /// totals are recalculated after it is saved.
        /// </summary>
        public async Task CreateShipmentPlanSave(ShipmentPlanMaster master, EntityRepository<ShipmentPlanDetail> itemsSource, string loginId, bool isTest = false)
        {
            try
            {
                // The transaction is started unconditionally, so this method must not be called
                // while a Dac transaction is already open.
                this.DbContext.Dac.BeginTran();

                bool isNewMode = false;

                // The configuration row supplies both the number generator and the status code
                // written below; when it is missing, SmpNo is not generated and SmpStatus becomes
                // null.
                var sdConfig = this.DbContext.Bs.V_CFG_SD_00.GetOnlyItems().FirstOrDefault();


                // __IsNew is read once here and kept in isNewMode, because the header's state can
                // change once it has been saved.
                if (master.__IsNew)
                {
                    isNewMode = true;
                    master.CreateUser = loginId;
                    master.CreateDate = DateTime.Now;
                    master.SmpVer = 1;

                    if (sdConfig != null)
                    {
                        string proc = sdConfig.GeneratorSdDocNo;
                        this.DbContext.Dac.CommandText = string.Format("EXEC {0}", proc);
                        DbContext.Dac.Command.CommandType = CommandType.Text;
                        // The generated number is read inside the open transaction, before the
                        // header is inserted.
                        master.SmpNo = (string)DbContext.Dac.ExecuteScalar();
                    }
                }
                else
                {
                    // An existing header's version is raised by one on every save, for example
                    // from 3 to 4.
                    master.SmpVer += 1;
                }

                // An in-use header is always stored as not removed.
                if (master.IsUse == true)
                {
                    master.IsRemove = false;
                }


                master.SmpStatus = sdConfig?.CodeAttr08;
                master.UpdateUser = loginId;
                master.UpdateDate = DateTime.Now;

                // The returned entity is kept because, for a new header, its SmpID is the value
                // copied onto the lines.
                var res = await this.DbContext.Sd.ShipmentPlanMaster.OnlyEntityInsertOrUpdate(master);

                // LoginID에 맞게 각 아이템별 정보를 변경해준다
                foreach (var dtlItem in itemsSource.ToList<ShipmentPlanDetail>())
                {
                    // 신규 Master일 경우 Control에서 넘어온 정보는 공백
                    // 해당 내역을 Id정보가 잡힌 Master에 갱신해준다.
                    if (isNewMode)
                    {
                        // On a new plan the lines arrive without an SmpID or creation data, so
                        // they inherit them from the saved header.
                        dtlItem.SmpID = res.SmpID;
                        dtlItem.CreateUser = master.CreateUser;
                        dtlItem.CreateDate = master.CreateDate;
                        dtlItem.ComCode = master.ComCode;
                        dtlItem.DivCode = master.DivCode;
                        dtlItem.CustCode = master.CustCode;
                        dtlItem.SpdVer = 1;
                    }
                    else
                    {
                        // On an existing plan every line's version is raised by one, even when the
                        // line was not edited.
                        dtlItem.SpdVer += 1;
                    }

                    dtlItem.ShipDate = master.ShipDate;
                    // ItemID and ItemCode are copied from the bound Item object, which must
                    // therefore be set on every line.
                    dtlItem.ItemID = dtlItem.Item.ItemID;
                    dtlItem.ItemCode = dtlItem.Item.ItemCode;
                    dtlItem.UpdateUser = master.UpdateUser;
                    dtlItem.UpdateDate = master.UpdateDate;

                    // Each line is saved before its totals are recalculated, so the recalculation
                    // can use the line's SpdID.
                    var res2 = await this.DbContext.Sd.ShipmentPlanDetail.OnlyEntityInsertOrUpdate(dtlItem);

                    // Recalculates the order totals for the line just saved.
                    await this.DbContext.Sd.DataManager.UpdateShipmentDetailOrderQtyInfo(res2.SpdID);
                }

                // In test mode every write is rolled back, so the whole save path runs without
                // leaving data behind.
                if (isTest) this.DbContext.Dac.RollBack();
                else this.DbContext.Dac.Commit();
            }
            catch (Exception)
            {
                // A failed save rolls back the header and lines written so far.
                this.DbContext.Dac.RollBack();
                // The exception is rethrown after the rollback, so callers see the original
                // failure.
                throw;
            }
        }

        /// <summary>
        /// A per-line variant of the plan save. Lines with no item are dropped from the repository,
        /// creation stamps are set per line according to the line's own __IsNew flag, and a line
        /// without a ship date takes the header's date. Line versions are left unchanged, and a
        /// line that ends up with SmpID 0 aborts the whole save.
        /// </summary>
        public async Task CreateShipmentPlanSaveII(ShipmentPlanMaster masterItem, EntityRepository<ShipmentPlanDetail> itemsSource, string loginId, bool isTest = false)
        {
            try
            {
                // The transaction is begun unconditionally, as in CreateShipmentPlanSave.
                this.DbContext.Dac.BeginTran();

                bool isNewMode = false;

                var sdConfig = this.DbContext.Bs.V_CFG_SD_00.GetOnlyItems().FirstOrDefault();


                // A new header gets version 1, creation stamps and a generated SmpNo; an existing
                // header has its version raised by one.
                if (masterItem.__IsNew)
                {
                    isNewMode = true;
                    masterItem.CreateUser = loginId;
                    masterItem.CreateDate = DateTime.Now;
                    masterItem.SmpVer = 1;

                    if (sdConfig != null)
                    {
                        string proc = sdConfig.GeneratorSdDocNo;
                        this.DbContext.Dac.CommandText = string.Format("EXEC {0}", proc);
                        this.DbContext.Dac.Command.CommandType = CommandType.Text;
                        masterItem.SmpNo = (string)DbContext.Dac.ExecuteScalar();
                    }

                    masterItem.SmpStatus = sdConfig?.CodeAttr08;
                }
                else
                {
                    masterItem.SmpVer += 1;
                }

                if (masterItem.IsUse == true)
                {
                    masterItem.IsRemove = false;
                }

                masterItem.SmpStatus = sdConfig?.CodeAttr08;
                masterItem.UpdateUser = loginId;
                masterItem.UpdateDate = DateTime.Now;

                // The header is saved before any line, so that a new header's generated ID exists
                // before the lines need it.
                var res = await this.DbContext.Sd.ShipmentPlanMaster.OnlyEntityInsertOrUpdate(masterItem);

                // For an existing header its own SmpID is used; for a new one both the ID and the
                // ship-date source switch to the saved entity returned above.
                long smpId = masterItem.SmpID;
                ShipmentPlanMaster resItem = null;

                if (isNewMode)
                {
                    resItem = res;
                    smpId = res.SmpID;
                }


                // The loop runs over a ToList copy, because lines without an item are removed from
                // itemsSource while it is iterated.
                foreach (var item in itemsSource.ToList())
                {
                    bool isNewDetail = false;

                    // A line whose item has ID 0 is removed from the repository and is not saved.
                    if (item.Item.ItemID == 0)
                    {
                        itemsSource.Remove(item);
                        continue;
                    }

                    // Creation stamps are set per line, so new lines added to an existing plan are
                    // stamped too.
                    if (item.__IsNew)
                    {
                        isNewDetail = true;
                        item.CreateUser = loginId;
                        item.CreateDate = DateTime.Now;

                    }

                    if (item.ShipDate.HasValue)
                    {
                        // Formatting to yyyy-MM-dd and parsing back with the invariant culture
                        // drops the time part, keeping only the calendar day.
                        item.ShipDate = DateTime.ParseExact(item.ShipDate.Value.ToString("yyyy-MM-dd"), "yyyy-MM-dd", CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        // A line without its own ship date takes the date of the saved header when
                        // the header is new, or of the given header otherwise.
                        item.ShipDate = (resItem ?? masterItem).ShipDate;
                    }

                    // Company, division, customer, header ID, item and update stamps are always
                    // overwritten from the header and the bound item.
                    item.ComCode = masterItem.ComCode;
                    item.DivCode = masterItem.DivCode;
                    item.CustCode = masterItem.CustCode;
                    item.SmpID = smpId;
                    item.ItemCode = item.Item.ItemCode;
                    item.ItemID = item.Item.ItemID;
                    item.UpdateUser = masterItem.UpdateUser;
                    item.UpdateDate = masterItem.UpdateDate;

                    // 뷰모델단에 적용한 Remove여부는 __IsRemove에 바인딩이 되며, db에 적용될 File정보가 아님. 꼭 변경해줘야 함.
                    // UpdateFlag 처리는 Repository에서 자동적용된다.
                    // 그러므로 굳이 IsRemove를 설정해줄 필요가 없음.
                    if (item.__IsRemove)
                    {
                        item.__IsUpdate = false;
                    }

                    // A zero SmpID means the header ID was not obtained; the exception is caught
                    // below, which rolls back the header and the lines saved so far.
                    if (item.SmpID == 0)
                    {
                        throw new Exception("ERR_SD0021_01");
                    }

                    // Removed lines are passed to the repository too, so it can apply their
                    // removal according to the flags set above.
                    var res2 = await this.DbContext.Sd.ShipmentPlanDetail.OnlyEntityInsertOrUpdate(item);

                    if (isNewDetail)
                    {
                        await this.DbContext.Sd.DataManager.UpdateShipmentDetailOrderQtyInfo(res2.SpdID);
                    }
                    else
                    {
                        await this.DbContext.Sd.DataManager.UpdateShipmentDetailOrderQtyInfo(res2.SpdID);
                    }
                }

                // Test mode rolls back instead of committing.
                if (isTest)
                {
                    this.DbContext.Dac.RollBack();
                }
                else
                {
                    this.DbContext.Dac.Commit();
                }
            }
            catch (Exception)
            {
                // Rolls back and rethrows, so nothing from this save is kept.
                this.DbContext.Dac.RollBack();
                throw;
            }
        }

        /// <summary>
        /// Saves a shipment order header and its lines, then refreshes the linked plan-line totals.
        /// It can join a transaction the caller already opened. It returns the saved header, or
        /// null when anything fails.
        /// </summary>
        public async Task<ShipmentOrderMaster> CreateShipmentOrderSave(ShipmentOrderMaster masterItem, EntityRepository<ShipmentOrderDetail> itemsSource, string loginId, bool isTest = false)
        {
            // Records whether a transaction was already open; in that case this method neither
            // begins, commits nor rolls back, and leaves those steps to the caller.
            var isBeginTrans = this.DbContext.Dac.IsBeginTran();

            try
            {
                if (!isBeginTrans) this.DbContext.Dac.BeginTran();

                bool isNewMode = false;

                // A new order gets version 1, creation stamps and a SomNo from the
                // GeneratorSodDocNo procedure; an existing one has its version raised by one.
                if (masterItem.__IsNew)
                {
                    isNewMode = true;
                    masterItem.CreateUser = loginId;
                    masterItem.CreateDate = DateTime.Now;
                    masterItem.Version = 1;

                    // The configuration is read only for new orders, because only they need a
                    // generated number.
                    var sdConfig = this.DbContext.Bs.V_CFG_SD_00.GetOnlyItems().FirstOrDefault();
                    if (sdConfig != null)
                    {
                        string proc = sdConfig.GeneratorSodDocNo;
                        this.DbContext.Dac.CommandText = string.Format("EXEC {0}", proc);
                        this.DbContext.Dac.Command.CommandType = CommandType.Text;
                        masterItem.SomNo = (string)DbContext.Dac.ExecuteScalar();
                    }
                }
                else
                {
                    masterItem.Version += 1;
                }

                if (masterItem.IsUse == true)
                {
                    masterItem.IsRemove = false;
                }

                // The status is always written as "20" on save, whatever value it had before.
                masterItem.SomStatus = "20";
                masterItem.UpdateUser = loginId;
                masterItem.UpdateDate = DateTime.Now;

                var res = await this.DbContext.Sd.ShipmentOrderMaster.OnlyEntityInsertOrUpdate(masterItem);

                // For a new header the ID is taken from the saved entity returned by
                // OnlyEntityInsertOrUpdate.
                long somId = masterItem.SomID;
                if (isNewMode)
                {
                    somId = res.SomID;
                }

                // Iterates a copy because lines whose item has ID 0 are removed from itemsSource
                // during the loop.
                foreach (var detailItem in itemsSource.ToList())
                {
                    if (detailItem.Item.ItemID == 0)
                    {
                        itemsSource.Remove(detailItem);
                        continue;
                    }


                    // A new line starts in use with nothing processed yet, so its full OrderQty is
                    // still open. Example: OrderQty 40 gives OrderProcQty 0 and OrderProcLeftQty
                    // 40.
                    if (detailItem.__IsNew)
                    {
                        detailItem.IsUse = true;
                        detailItem.IsRemove = false;
                        detailItem.Remark = string.Empty;
                        detailItem.Version = 1;
                        detailItem.CreateUser = loginId;
                        detailItem.CreateDate = DateTime.Now;
                        detailItem.OrderProcQty = 0;
                        detailItem.OrderProcLeftQty = detailItem.OrderQty;
                    }
                    else
                    {
                        detailItem.Version += 1;
                    }

                    // Any line marked in use is stored as not removed, whether new or existing.
                    if (detailItem.IsUse == true)
                    {
                        detailItem.IsRemove = false;
                    }

                    // Customer, header ID, item and update stamps always come from the header and
                    // the bound item.
                    detailItem.CustCode = masterItem.CustCode;
                    detailItem.SomID = somId;
                    detailItem.ItemCode = detailItem.Item.ItemCode;
                    detailItem.ItemID = detailItem.Item.ItemID;
                    detailItem.UpdateUser = masterItem.UpdateUser;
                    detailItem.UpdateDate = masterItem.UpdateDate;

                    // 뷰모델단에 적용한 Remove여부는 __IsRemove에 바인딩이 되며, db에 적용될 File정보가 아님. 꼭 변경해줘야 함.
                    // UpdateFlag 처리는 Repository에서 자동적용된다.
                    // 그러므로 굳이 IsRemove를 설정해줄 필요가 없음.
                    if (detailItem.__IsRemove)
                    {
                        detailItem.__IsUpdate = false;
                    }

                    var res2 = await this.DbContext.Sd.ShipmentOrderDetail.OnlyEntityInsertOrUpdate(detailItem);
                    // Only lines linked to a plan line (SpdID above zero) trigger the plan-line
                    // total recalculation; order lines created without a plan are skipped.
                    if (res2.SpdID > 0)
                        await this.DbContext.Sd.DataManager.UpdateShipmentDetailOrderQtyInfo(res2.SpdID);
                }

                // Test mode rolls back only when this method opened the transaction.
                if (isTest)
                {
                    if (!isBeginTrans) this.DbContext.Dac.RollBack();
                }
                else
                {
                    if (!isBeginTrans) this.DbContext.Dac.Commit();
                }

                // Returns the saved header, whose SomID is the one written onto the lines.
                return res;
            }
            catch (Exception)
            {
                // Failures are not rethrown: the transaction is rolled back only if it was opened
                // here, and null is returned, so callers must check for null.
                if (!isBeginTrans) this.DbContext.Dac.RollBack();
                return null;
            }
        }

        /// <summary>
        /// Records shipment results against an order in one transaction. It saves the order header
        /// and its result header, then walks the result lines. For each line it makes sure a
        /// matching order line exists, and it writes the result line with a stock movement. It then
        /// runs the order-line update procedure and rejects the line if the remaining wait quantity
        /// goes negative. Any exception rolls back all of it and is rethrown.
        /// </summary>
        public async Task AutoCreateShipmentOrderResult(ShipmentOrderMaster orderMaster, ShipmentOrderResultMaster resultMaster, EntityRepository<ShipmentOrderResultDetail> resultDetails = null)
        {
            try
            {
                // Begins its own transaction unconditionally; it does not check for one already
                // open.
                this.DbContext.Dac.BeginTran();

                var orderMasterItem = orderMaster;
                var resultMasterItem = resultMaster;

                // Configuration comes from group code CFG-SD-00. CodeAttr04 names the order number
                // generator, CodeAttr06 the result number generator, and CodeAttr09 controls how
                // lot quantities are checked below.
                var sdConfig = this.DbContext.Bs.GroupCodeItem
                   .SetFilter(x => x.GroupCode, FilterTypes.Equle, "CFG-SD-00")
                   .GetOnlyItems().FirstOrDefault();
                // A new order is stamped as created by "SYSTEM-POP" and gets version 1; an
                // existing order has its version raised by one.
                if (orderMasterItem.__IsNew)
                {
                    orderMasterItem.CreateUser = "SYSTEM-POP";
                    orderMasterItem.CreateDate = DateTime.Now;
                    orderMasterItem.Version = 1;

                    // The new order is added to the repository before its number is generated and
                    // before it is saved further below.
                    this.DbContext.Sd.ShipmentOrderMaster.Add(orderMasterItem);

                    if (sdConfig != null)
                    {
                        // The order number comes from the procedure named in CodeAttr04 and runs
                        // inside the open transaction.
                        string proc = sdConfig.CodeAttr04;
                        this.DbContext.Dac.CommandText = string.Format("EXEC {0}", proc);
                        this.DbContext.Dac.Command.CommandType = CommandType.Text;
                        orderMasterItem.SomNo = (string)DbContext.Dac.ExecuteScalar();
                    }
                }
                else
                {
                    orderMasterItem.Version += 1;
                    // An existing order reuses the result master already attached to its SomID, or
                    // takes the one given when it has none yet.
                    resultMasterItem = this.DbContext.Sd.ShipmentOrderResultMaster
                                                    .SetFilter(x => x.SomID, FilterTypes.Equle, orderMasterItem.SomID).GetOnlyItems().FirstOrDefault() ?? resultMasterItem;

                }

                // Only a result header that is still new gets creation stamps, copied codes and a
                // generated SrmNo; one reused from the database keeps its own.
                if (resultMasterItem.__IsNew)
                {
                    resultMasterItem.CreateUser = "SYSTEM";
                    resultMasterItem.CreateDate = DateTime.Now;
                    resultMasterItem.ComCode = orderMaster.ComCode;
                    resultMasterItem.DivCode = orderMaster.DivCode;
                    resultMasterItem.SrmDate = orderMaster.SomDate.Value; // 출하지시 생성 시, 출하실적 문서도 전부 생성시키고, 실적일자는 지시일과 동일함
                    resultMasterItem.CustCode = orderMaster.CustCode;

                    if (sdConfig != null)
                    {
                        // The result number comes from the procedure named in CodeAttr06.
                        string proc = sdConfig.CodeAttr06;
                        this.DbContext.Dac.CommandText = string.Format("EXEC {0}", proc);
                        this.DbContext.Dac.Command.CommandType = CommandType.Text;
                        resultMasterItem.SrmNo = (string)DbContext.Dac.ExecuteScalar();
                    }
                }

                if (orderMasterItem.IsUse == true)
                {
                    orderMasterItem.IsRemove = false;
                }

                orderMasterItem.SomStatus = "30";
                orderMasterItem.UpdateUser = "SYSTEM";
                orderMasterItem.UpdateDate = DateTime.Now;

                // SrmDate is overwritten on every call, falling back to the current time when the
                // order has no SomDate.
                resultMasterItem.SrmDate = orderMasterItem.SomDate ?? DateTime.Now;
                resultMasterItem.SrmStatus = "30";
                resultMasterItem.UpdateUser = "SYSTEM";
                resultMasterItem.UpdateDate = DateTime.Now;
                resultMasterItem.CustCode = orderMasterItem.CustCode;
                resultMasterItem.OrderMaster = orderMasterItem;

                long somId = 0;

                // The order must be saved first, because its SomID is needed on the result header
                // and on the lines.
                var res = await this.DbContext.Sd.ShipmentOrderMaster.OnlyEntityInsertOrUpdate(orderMasterItem);
                orderMasterItem = res;
                somId = res.SomID;

                // The result header is saved next, so its SrmID and SrmNo can be copied onto new
                // result lines.
                resultMasterItem.SomID = somId;
                var resResult = await this.DbContext.Sd.ShipmentOrderResultMaster.OnlyEntityInsertOrUpdate(resultMasterItem);
                resultMasterItem = resResult;

                // Collects lot stock rows produced by the lot splits below.
                List<ItemStockMaster> stockList = new List<ItemStockMaster>();
                bool isLotPrint = false;

                // 출하실적디테일 반복
                int cnt = 0;
                long sodId = 0;
                // One uppercase GUID is generated per call and passed to every StockInOutUpdate in
                // the loop, so all stock movements of this call share the same value.
                string actCode = Guid.NewGuid().ToString().ToUpper();
                // When no result lines are given, an empty repository is used and the loop does
                // not run.
                foreach (var detail in resultDetails ?? new EntityRepository<ShipmentOrderResultDetail>())
                {
                    if (detail.__IsNew && detail.StockItem == null)  // 신규등록인데 재고가 없는 경우는 제외
                    {
                        this.DbContext.Sd.ShipmentOrderResultDetail.Remove2(detail);
                        continue;
                    }
                    // The order line is matched on both SodID and ItemID, so a result line whose
                    // item differs from its order line's item gets a new order line.
                    var orderDetail = this.DbContext.Sd.ShipmentOrderDetail
                                                       .SetFilter(x => x.SodID, FilterTypes.Equle, detail.SodID)
                                                       .SetFilter(x => x.ItemID, FilterTypes.Equle, detail.ItemID)
                                                       .GetOnlyItems().FirstOrDefault();

                    // A line without an order ID takes the SomID of the saved order.
                    if (detail.SomID == 0) detail.SomID = orderMasterItem.SomID;

                    //출하실적이 출하지시 수량을 넘어가서 등록될 경우 해당 지시에 자동으로 줄하실적건을 생성하도록 하는 로직
                    if (!detail.__IsRemove)
                    {
                        // Removed result lines neither update nor create an order line.
                        if (orderDetail != null)
                        {
                            //내역이 있으면 업데이트
                            orderDetail.UpdateUser = "SYSTEM";
                            orderDetail.UpdateDate = DateTime.Now;
                            await this.DbContext.Sd.ShipmentOrderDetail.OnlyEntityUpdate(orderDetail);
                        }
                        else
                        {
                            //내역이 없으면 신규 생성
                            orderDetail = this.DbContext.Sd.ShipmentOrderDetail.NewItem();
                            orderDetail.ModelRaiseEvent();
                            // A created order line starts with its whole quantity processed.
                            // Example: a result of 12 gives OrderQty 12, OrderProcQty 12 and zero
                            // for the left and wait quantities.
                            orderDetail.Version = 1;
                            orderDetail.OrderProcLeftQty = 0;
                            orderDetail.OrderProcWaitQty = 0;
                            orderDetail.OrderProcWaitLeftQty = 0;
                            orderDetail.IsUse = true;
                            orderDetail.IsRemove = false;
                            orderDetail.CreateUser = "SYSTEM";
                            orderDetail.CreateDate = DateTime.Now;
                            orderDetail.SomID = somId;
                            orderDetail.SpdID = 0;
                            orderDetail.ItemCode = detail.ItemCode;
                            orderDetail.ItemID = detail.ItemID;
                            orderDetail.OrderQty = detail.Qty;
                            orderDetail.OrderProcQty = detail.Qty;
                            orderDetail.UpdateUser = "SYSTEM";
                            orderDetail.UpdateDate = DateTime.Now;

                            var res2 = await this.DbContext.Sd.ShipmentOrderDetail.OnlyEntityInsert(orderDetail);
                            sodId = res2.SodID;
                        }
                    }

                    // Only new result lines are linked to the result header, the order and the
                    // order line, and take its creation stamps.
                    if (detail.__IsNew)
                    {
                        cnt += 1;
                        detail.SrdNo = resultMasterItem.SrmNo;
                        detail.SrmID = resultMasterItem.SrmID;
                        detail.SomID = somId;
                        detail.SodID = orderDetail.SodID;
                        detail.CreateUser = resultMasterItem.CreateUser;
                        detail.CreateDate = resultMasterItem.CreateDate;
                    }

                    detail.CustCode = resultMasterItem.CustCode;
                    detail.UpdateUser = resultMasterItem.UpdateUser;
                    detail.UpdateDate = resultMasterItem.UpdateDate;
                    detail.IsSalesCompleted = true;
                    // The released quantity always equals the result quantity here; the lot
                    // branches below may lower both.
                    detail.RlsQty = detail.Qty;

                    // srdId stays 0 for a line that is neither new nor removed, and is passed as
                    // such to the interface procedure further down.
                    long srdId = 0;

                    if (detail.__IsNew)
                    {
                        // A new line must carry a lot with a nonzero quantity; otherwise the whole
                        // call is rolled back.
                        if (detail.StockItem.Qty == 0)
                        {
                            throw new Exception("[MM0030] 로트 수량 정보가 없습니다. 진행할 수 없습니다.");
                        }

                        // The lot's stock row is looked up by LotNo among rows not removed; First
                        // throws if none exists.
                        var stock = this.DbContext.St.ItemStockMaster
                                               .SetFilter(x => x.IsRemove, FilterTypes.Equle, false)
                                               .SetFilter(x => x.LotNo, FilterTypes.Equle, detail.LotNo)
                                               .GetOnlyItems().First();
                        // When CodeAttr09 is null, no quantity check is made and the full line
                        // quantity is posted from the lot as it is.
                        if (sdConfig?.CodeAttr09 != null)
                        {
                            // When line and lot quantities match, the line is saved and the full
                            // quantity is posted. When the line quantity is lower than the lot,
                            // the call is aborted. When it is higher, the lot is split.
                            if (detail.Qty != detail.StockItem.Qty)
                            {
                                if (detail.Qty < detail.StockItem.Qty)
                                {
                                    throw new Exception("[MM0030] 출하 수량이 너무 많습니다. 진행할 수 없습니다.");
                                }
                                else
                                {
                                    isLotPrint = true;

                                    // The case-insensitive setting "TRUE" selects which split path
                                    // runs. Example: a line of 30 against a lot of 20 lowers the
                                    // line to 20 and splits 20 off the lot. The line then takes
                                    // the LotNo of the stock row returned by the split, and 20 is
                                    // posted from that returned row.
                                    if (sdConfig.CodeAttr09.ToUpper() == "TRUE")
                                    {
                                        detail.Qty = detail.StockItem.Qty;
                                        detail.RlsQty = detail.Qty;
                                        stock = await this.DbContext.St.DataManager.SplitStockItem(stock, detail.StockItem.Qty, "SYSTEM", null);
                                        detail.LotNo = stock.LotNo;
                                        // The saved result line is needed here so that its SrdID
                                        // and entity can be passed to the stock movement.
                                        var resDetail = this.DbContext.Sd.ShipmentOrderResultDetail.OnlyEntityInsertOrUpdate(detail).Result;
                                        srdId = resDetail.SrdID;
                                        await this.DbContext.St.DataManager.StockInOutUpdate(stock, "100", detail.StockItem.Qty, actCode, resultMasterItem, resDetail);
                                        // The stock row is re-read by the line's new LotNo after
                                        // the posting, and that fresh row is what goes into
                                        // stockList.
                                        var resStock = this.DbContext.St.ItemStockMaster
                                                                      .SetFilter(x => x.IsRemove, FilterTypes.Equle, false)
                                                                      .SetFilter(x => x.LotNo, FilterTypes.Equle, resDetail.LotNo)
                                                                      .GetOnlyItems().First();
                                        stockList.Add(resStock);  // 분할된 LOT을 바코드 출력대상에 추가

                                    }
                                    else
                                    {
                                        // In this path the excess is split instead. Example: a
                                        // line of 30 against a lot of 20 gives newQty 10, lowers
                                        // the line to 20, and splits 10 off the lot.
                                        decimal newQty = detail.Qty - detail.StockItem.Qty;
                                        detail.Qty = detail.StockItem.Qty;
                                        detail.RlsQty = detail.Qty;
                                        stock = await this.DbContext.St.DataManager.SplitStockItem(stock, newQty, "SYSTEM", null);
                                        var resDetail = this.DbContext.Sd.ShipmentOrderResultDetail.OnlyEntityInsertOrUpdate(detail).Result;
                                        srdId = resDetail.SrdID;
                                        // The 20 is posted against the line's original StockItem,
                                        // and the row returned by the split is added to stockList.
                                        await this.DbContext.St.DataManager.StockInOutUpdate(detail.StockItem, "100", detail.StockItem.Qty, actCode, resultMasterItem, resDetail);
                                        stockList.Add(stock);  // 분할되지는 않으나, 전체를 사용하는 LOT을 바코드 출력대상에 추가
                                    }
                                }
                            }
                            else
                            {
                                // Equal quantities post the line's quantity against its own lot
                                // with movement code "100".
                                var resDetail = this.DbContext.Sd.ShipmentOrderResultDetail.OnlyEntityInsertOrUpdate(detail).Result;
                                srdId = resDetail.SrdID;
                                await this.DbContext.St.DataManager.StockInOutUpdate(detail.StockItem, "100", detail.Qty, actCode, resultMasterItem, resDetail);
                            }
                        }
                        else
                        {
                            var resDetail = this.DbContext.Sd.ShipmentOrderResultDetail.OnlyEntityInsertOrUpdate(detail).Result;
                            srdId = resDetail.SrdID;
                            await this.DbContext.St.DataManager.StockInOutUpdate(detail.StockItem, "100", detail.Qty, actCode, resultMasterItem, resDetail);
                        }
                    }
                    else if (detail.__IsRemove)
                    {
                        // A removed line is flagged as removed and not in use, updated, and its
                        // quantity is posted with movement code "C100".
                        detail.IsRemove = true;
                        detail.IsUse = false;
                        var resDetail = this.DbContext.Sd.ShipmentOrderResultDetail.OnlyEntityUpdate(detail).Result;
                        srdId = resDetail.SrdID;
                        await this.DbContext.St.DataManager.StockInOutUpdate(detail.StockItem, "C100", detail.Qty, actCode, resultMasterItem, resDetail);
                    }

                    // SD.USP_ORDER_DTL_UPDATE_I runs for every line, with the line's SodID as its
                    // only parameter; parameters are cleared first because the Dac is shared.
                    this.DbContext.Dac.CommandText = "SD.USP_ORDER_DTL_UPDATE_I";
                    this.DbContext.Dac.Command.CommandType = CommandType.StoredProcedure;
                    this.DbContext.Dac.ClearParameter();
                    this.DbContext.Dac.AddParameter("@p1", detail.SodID);
                    this.DbContext.Dac.ExecuteNonQuery();
                    // CommandType is put back to Text, so later EXEC statements on the shared Dac
                    // are not run as stored procedures.
                    this.DbContext.Dac.Command.CommandType = CommandType.Text;

                    // The order line is re-read after the procedure, so the check below sees the
                    // values it wrote.
                    var newOrderDetail = this.DbContext.Sd.ShipmentOrderDetail.SetFilter(x => x.SodID, FilterTypes.Equle, detail.SodID).GetOnlyItems().First();

                    // A negative wait-left quantity stops the call, and the catch rolls back every
                    // line processed so far.
                    if (newOrderDetail.OrderProcWaitLeftQty < 0)
                    {
                        throw new Exception("[MM0030] 출하수량이 너무 많습니다. 진행할 수 없습니다.");
                    }

                    // Lines whose order line has SodAttr01 set also run an extra procedure, named
                    // in CodeAttr01 of group code IF003, with the result line ID.
                    if (!string.IsNullOrEmpty(newOrderDetail.SodAttr01))
                    {
                        string procCommandText = string.Empty;
                        var groupCodeItem = this.DbContext.Bs.GroupCodeItem
                                                            .SetFilter(x => x.GroupCode, FilterTypes.Equle, "IF003")
                                                            .GetOnlyItems().FirstOrDefault();
                        if (groupCodeItem != null)
                        {
                            procCommandText = groupCodeItem.CodeAttr01;
                        }


                        // When group IF003 is missing or its CodeAttr01 is empty, the extra
                        // procedure is skipped.
                        if (!string.IsNullOrEmpty(procCommandText))
                        {
                            this.DbContext.Dac.CommandText = procCommandText;
                            this.DbContext.Dac.Command.CommandType = CommandType.StoredProcedure;
                            this.DbContext.Dac.ClearParameter();
                            this.DbContext.Dac.AddParameter("@p1", srdId);
                            this.DbContext.Dac.ExecuteNonQuery();
                            this.DbContext.Dac.Command.CommandType = CommandType.Text;
                        }
                    }
                }

                // Commits only after every line has passed its checks; nothing is kept from a
                // partial run.
                this.DbContext.Dac.Commit();
            }
            catch (Exception ex)
            {
                // Rolls back the whole transaction and rethrows the caught exception.
                this.DbContext.Dac.RollBack();
                throw ex;
            }
        }
        #endregion
    }
}
