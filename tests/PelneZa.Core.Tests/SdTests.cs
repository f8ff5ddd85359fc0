/*
 * Checks the shipment data manager (`context.Sd.DataManager`) against the shared fixture database:
 * shipment plans, shipment orders, order results, plan numbering and rollback on failure. Each
 * test opens its own `DbContext` and makes a new item with a random code. It saves plans or orders
 * through the helpers below, then rereads rows through filtered repositories to check numbering,
 * versions, quantities rolled up from child rows, and lot stock. The save calls write generated
 * ids and numbers back onto the header and line objects passed in, and later assertions read them
 * from there. The constructor seeds the code groups and customer that every test relies on.
 */
using System;
using System.Linq;
using PelneZa.Core.DB;
using PelneZa.Core.Model.BS;
using PelneZa.Core.Model.MM;
using PelneZa.Core.Model.PP;
using PelneZa.Core.Model.SD;
using PelneZa.Core.Model.ST;
using Wavegram.RxControls.Data.Entity;
using Wavegram.RxEntityFramework;
using Xunit;

namespace PelneZa.Core.Tests
{
    /// <summary>
    /// One `DatabaseFixture` instance is shared by every test in the class, so rows written by one
    /// test stay visible to the others. Assertions therefore filter by ids or items the test
    /// created, or compare counts taken before and after.
    /// </summary>
    public class SdTests : IClassFixture<DatabaseFixture>
    {
        /// <summary>
        /// Supplies the connection string; `Open` builds a fresh context from it for each test.
        /// </summary>
        readonly DatabaseFixture db;

        public SdTests(DatabaseFixture db)
        {
            this.db = db;
            var context = new DbContext(db.ConnectionString);
            // xUnit builds the class once per test, so this lookup on group code T0130 keeps the
            // codes and customer C001 from being inserted again after the first run against a
            // database.
            if (!context.Bs.GroupCodeItem.SetFilter(x => x.GroupCode, FilterTypes.Equle, "T0130").GetOnlyItems().Any())
            {
                // The code names seeded for plan type N and status 10 are the names the load test
                // expects on a plan header.
                TestData.Code(context, "G100", TestData.Com, "PelneZa");
                TestData.Code(context, "G200", TestData.Div, "Plant");
                TestData.Code(context, "T0130", "N", "Normal");
                TestData.Code(context, "T0140", "10", "Planned");
                // `Wait` is needed because a constructor cannot await; `NewPlan` and `NewOrder`
                // both refer to customer C001.
                context.Bs.Customer.OnlyEntityInsert(new Customer { CustCode = "C001", CustCodeName = "Dental Lab", ComCode = TestData.Com, DivCode = TestData.Div }).Wait();
            }
        }

        /// <summary>
        /// A new context per call, so repository filters and loaded items are not shared between
        /// tests.
        /// </summary>
        DbContext Open() => new DbContext(db.ConnectionString);

        /// <summary>
        /// Takes the first eight hex digits of a GUID, giving each test its own item so filters by
        /// item or item code see only that test's rows.
        /// </summary>
        static string Code() => Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>The plan header fields a user fills in on the plan screen.</summary>
        static ShipmentPlanMaster NewPlan(DbContext context)
        {
            var plan = context.Sd.ShipmentPlanMaster.NewItem();
            // The ship date set here is copied onto each saved line, as the create test asserts
            // for `ShipDate` of the stored line.
            plan.ComCode = TestData.Com; plan.DivCode = TestData.Div; plan.CustCode = "C001"; plan.SmpType = "N"; plan.ShipDate = new DateTime(2024, 5, 10); plan.IsUse = true;
            return plan;
        }

        /// <summary>
        /// Builds an in-memory repository not bound to the database; each line carries only an item
        /// and a plan quantity, and the save fills in `SpdID`, `SmpID`, `ItemCode`, `SpdVer` and
        /// `ShipDate`.
        /// </summary>
        static EntityRepository<ShipmentPlanDetail> PlanLines(params (ItemMaster Item, decimal Qty)[] lines)
        {
            var source = new EntityRepository<ShipmentPlanDetail>();
            foreach (var (item, qty) in lines)
            {
                var line = source.NewItem();
                line.Item = item;
                line.PlanQty = qty;
                source.Add(line);
            }
            return source;
        }

        /// <summary>
        /// Returns the header after the save has filled in `SmpID` and `SmpNo`; called with no
        /// lines it stores a header alone, which the load test uses as its empty plan.
        /// </summary>
        static ShipmentPlanMaster SavePlan(DbContext context, params (ItemMaster Item, decimal Qty)[] lines)
        {
            var master = NewPlan(context);
            context.Sd.DataManager.CreateShipmentPlanSave(master, PlanLines(lines), "planner").Wait();
            return master;
        }

        /// <summary>
        /// `SpdID` ties an order line to a plan line; 0 leaves it unlinked.
        /// </summary>
        static EntityRepository<ShipmentOrderDetail> OrderLines(params (ItemMaster Item, long SpdID, decimal Qty)[] lines)
        {
            var source = new EntityRepository<ShipmentOrderDetail>();
            foreach (var (item, spdId, qty) in lines)
            {
                var line = source.NewItem();
                line.Item = item;
                line.SpdID = spdId;
                line.OrderQty = qty;
                source.Add(line);
            }
            return source;
        }

        /// <summary>
        /// The customer set here is copied onto the saved order lines, as the order test checks
        /// with `CustCode`.
        /// </summary>
        static ShipmentOrderMaster NewOrder(DbContext context)
        {
            var order = context.Sd.ShipmentOrderMaster.NewItem();
            order.ComCode = TestData.Com;
            order.DivCode = TestData.Div;
            order.CustCode = "C001";
            order.SomDate = new DateTime(2024, 5, 12);
            order.IsUse = true;
            return order;
        }

        /// <summary>
        /// `Single` throws unless exactly one plan line has the id, so a duplicated or missing row
        /// fails the test at once.
        /// </summary>
        static ShipmentPlanDetail PlanLine(DbContext context, long spdId)
        {
            return context.Sd.ShipmentPlanDetail.SetFilter(x => x.SpdID, FilterTypes.Equle, spdId).GetOnlyItems().Single();
        }

        [Fact]
        public void GetShipmenetPlanMasterWithDetail_LoadsThePlanWithItsLinesAndCodeNames()
        {
            var context = Open();
            var item = TestData.Item(context, Code());
            // Two lines of 100 and 50 on one plan, a second plan of 10, and a header with no
            // lines.
            var plan = SavePlan(context, (item, 100), (item, 50));
            var other = SavePlan(context, (item, 10));
            var empty = SavePlan(context);

            var loaded = context.Sd.DataManager.GetShipmenetPlanMasterWithDetail(plan.SmpID);

            Assert.Equal(plan.SmpNo, loaded.SmpNo);
            // Lines come back in the order they were saved.
            Assert.Equal(new[] { 100m, 50m }, loaded.PlanItems.Select(x => x.PlanQty));
            // Type and status names are resolved from the seeded code groups; the ship date is
            // given as text in year-month-day form with dashes.
            Assert.Equal(("Normal", "Planned", "2024-05-10"), (loaded.SmpTypeName, loaded.SmpStatusName, loaded.ShipDateString));
            // A plan without lines still loads, with an empty but non-null `PlanItems`.
            var direct = context.Sd.DataManager.GetShipmenetPlanMasterWithDetail(empty.SmpID);
            Assert.Equal((empty.SmpNo, "Normal"), (direct.SmpNo, direct.SmpTypeName));
            Assert.Empty(direct.PlanItems);

            // Three lines: two from `plan`, one from `other`.
            var lines = loaded.PlanItems.Concat(context.Sd.DataManager.GetShipmenetPlanMasterWithDetail(other.SmpID).PlanItems).ToList();
            context.Sd.DataManager.SetDbSource_PlanDetailToMaster(lines);
            // The master repository ends up with one entry per distinct plan in first-seen order,
            // so the two lines of `plan` collapse into a single header.
            Assert.Equal(new[] { plan.SmpID, other.SmpID }, context.Sd.ShipmentPlanMaster.Select(x => x.SmpID));
        }

        [Fact]
        public void CreateShipmentPlanSave_NumbersThePlanVersionsItAndTotalsItsLinesFromTheirOrders()
        {
            var context = Open();
            var item = TestData.Item(context, Code());
            var master = NewPlan(context);
            var lines = PlanLines((item, 100));

            // The save fills in `master.SmpID` and the `SpdID` of each line in `lines`.
            context.Sd.DataManager.CreateShipmentPlanSave(master, lines, "planner").Wait();

            var line = lines.Single();
            var stored = context.Sd.ShipmentPlanMaster.SetFilter(x => x.SmpID, FilterTypes.Equle, master.SmpID).GetOnlyItems().Single();
            Assert.StartsWith("SMP", stored.SmpNo);
            // A new plan starts at version 1 with status 10, and `CreateUser` comes from the last
            // argument.
            Assert.Equal((1, "10", "planner"), (stored.SmpVer, stored.SmpStatus, stored.CreateUser));
            var storedLine = PlanLine(context, line.SpdID);
            // A new line has nothing ordered yet, so `OrderQty` is 0 and `OrderLeftQty` equals its
            // `PlanQty` of 100.
            Assert.Equal((master.SmpID, item.ItemCode, 1, new DateTime(2024, 5, 10), 0m, 100m), (storedLine.SmpID, storedLine.ItemCode, storedLine.SpdVer, storedLine.ShipDate, storedLine.OrderQty, storedLine.OrderLeftQty));

            // Orders against the line: only the lines in use count.
            context.Sd.ShipmentOrderDetail.OnlyEntityInsert(new ShipmentOrderDetail { SpdID = line.SpdID, ItemID = item.ItemID, OrderQty = 40, OrderProcQty = 30 }).Wait();
            // Three order lines against the plan line: 40 with 30 processed, 25 with none
            // processed, and 99 that is not in use.
            context.Sd.ShipmentOrderDetail.OnlyEntityInsert(new ShipmentOrderDetail { SpdID = line.SpdID, ItemID = item.ItemID, OrderQty = 25, OrderProcQty = 0 }).Wait();
            context.Sd.ShipmentOrderDetail.OnlyEntityInsert(new ShipmentOrderDetail { SpdID = line.SpdID, ItemID = item.ItemID, OrderQty = 99, OrderProcQty = 99, IsUse = false }).Wait();
            // A new line whose item is empty; the following save removes it from `lines` and does
            // not store it.
            lines.Add(new ShipmentPlanDetail { Item = new ItemMaster(), PlanQty = 5, __IsNew = true });
            // The second save raises the version and recounts each line from its orders.
            context.Sd.DataManager.CreateShipmentPlanSaveII(master, lines, "editor").Wait();

            Assert.Single(lines);
            stored = context.Sd.ShipmentPlanMaster.SetFilter(x => x.SmpID, FilterTypes.Equle, master.SmpID).GetOnlyItems().Single();
            Assert.Equal((2, "editor"), (stored.SmpVer, stored.UpdateUser));
            storedLine = PlanLine(context, line.SpdID);
            // Only in-use orders count: `OrderQty` = 40 + 25 = 65, `OrderCompletedQty` = 30 + 0 =
            // 30, and `OrderLeftQty` = plan 100 − completed 30 = 70, not 100 − 65.
            Assert.Equal((65m, 30m, 70m), (storedLine.OrderQty, storedLine.OrderCompletedQty, storedLine.OrderLeftQty));
            Assert.Single(context.Sd.ShipmentPlanDetail.SetFilter(x => x.SmpID, FilterTypes.Equle, master.SmpID).GetOnlyItems());

            // Removing the line saves the plan without it.
            line.__IsRemove = true;
            // A removed line stays in the table with `IsUse` false, and the header version goes to
            // 3.
            context.Sd.DataManager.CreateShipmentPlanSaveII(master, lines, "editor").Wait();
            Assert.Equal((false, 3), (PlanLine(context, line.SpdID).IsUse, context.Sd.ShipmentPlanMaster.SetFilter(x => x.SmpID, FilterTypes.Equle, master.SmpID).GetOnlyItems().Single().SmpVer));
        }

        [Fact]
        public void RefillPpResultInfo_SumsTheProductionOrdersThatNameThePlan()
        {
            var context = Open();
            var item = TestData.Item(context, Code());
            var plan = SavePlan(context, (item, 100));
            var other = SavePlan(context, (item, 10));
            // Production orders name a plan by carrying its `SmpID` as text in `PomAttr03`; two
            // name `plan` and one names `other`.
            foreach (var (smpId, qty, left) in new[] { (plan.SmpID, 50m, 20m), (plan.SmpID, 30m, 30m), (other.SmpID, 7m, 7m) })
                context.Pp.ProductOrderMaster.OnlyEntityInsert(new ProductOrderMaster { ComCode = TestData.Com, DivCode = TestData.Div, PomAttr03 = smpId.ToString(), OrderQty = qty, OrderLeftQty = left }).Wait();
            // `lines[0]` is the single line of `plan` and `lines[1]` that of `other`, following
            // the order of the array.
            var lines = new[] { plan, other }.SelectMany(p => context.Sd.DataManager.GetShipmenetPlanMasterWithDetail(p.SmpID).PlanItems).ToList();

            context.Sd.DataManager.RefillPpResultInfo(lines);

            Assert.Equal(2, lines[0].ProductOrderMasterItems.Count);
            // Sums per plan: quantity 50 + 30 = 80, left 20 + 30 = 50, and run = quantity − left =
            // 30; for `other`, 7 − 7 = 0.
            Assert.Equal((80m, 50m, 30m), (lines[0].ProductOrderQty, lines[0].ProductOrderLeftQty, lines[0].ProductOrderRunQty));
            Assert.Equal((7m, 7m, 0m), (lines[1].ProductOrderQty, lines[1].ProductOrderLeftQty, lines[1].ProductOrderRunQty));
        }

        [Fact]
        public void CreateShipmentOrderSave_NumbersTheOrderAndCarriesItsLinesToThePlan()
        {
            var context = Open();
            var item = TestData.Item(context, Code());
            var plan = SavePlan(context, (item, 100));
            var spdId = context.Sd.DataManager.GetShipmenetPlanMasterWithDetail(plan.SmpID).PlanItems.Single().SpdID;
            // The second line has an empty item and no plan link; only the first is stored, as the
            // single-row read below requires.
            var lines = OrderLines((item, spdId, 40), (new ItemMaster(), 0, 9));

            // `Result` blocks on the task; on success it is the saved order, and on failure it is
            // null, as the last test shows.
            var order = context.Sd.DataManager.CreateShipmentOrderSave(NewOrder(context), lines, "clerk").Result;

            Assert.StartsWith("SOM", order.SomNo);
            // A new order starts at version 1 with status 20.
            Assert.Equal((1, "20", "clerk"), (order.Version, order.SomStatus, order.CreateUser));
            var stored = context.Sd.ShipmentOrderDetail.SetFilter(x => x.SomID, FilterTypes.Equle, order.SomID).GetOnlyItems().Single();
            // A stored line starts with nothing processed, so `OrderProcLeftQty` equals `OrderQty`
            // 40; the customer is copied from the header.
            Assert.Equal((item.ItemCode, "C001", 1, 40m, 0m, 40m), (stored.ItemCode, stored.CustCode, stored.Version, stored.OrderQty, stored.OrderProcQty, stored.OrderProcLeftQty));
            // The plan line's `OrderQty` takes the 40, but `OrderLeftQty` stays 100 because
            // nothing is completed yet.
            Assert.Equal((40m, 100m), (PlanLine(context, spdId).OrderQty, PlanLine(context, spdId).OrderLeftQty));

            // A second save raises the versions.
            var again = context.Sd.DataManager.CreateShipmentOrderSave(order, lines, "clerk").Result;
            Assert.Equal((2, 2), (again.Version, context.Sd.ShipmentOrderDetail.SetFilter(x => x.SomID, FilterTypes.Equle, order.SomID).GetOnlyItems().Single().Version));

            // The first shipment against the saved order makes its result document.
            var lot = TestData.Lot(context, item, "W01", 40);
            var result = context.Sd.ShipmentOrderResultMaster.NewItem();
            var saved = context.Sd.ShipmentOrderMaster.SetFilter(x => x.SomID, FilterTypes.Equle, order.SomID).GetOnlyItems().Single();
            // The order is reread so the call sees the stored header; the result line ships the
            // whole lot against the stored order line.
            context.Sd.DataManager.AutoCreateShipmentOrderResult(saved, result, ResultLines((lot, 40, stored.SodID))).Wait();
            // The result is tied to the order, and the lot drops from 40 to 0.
            Assert.Equal((order.SomID, 0m), (result.SomID, LotQty(context, lot)));
        }

        [Fact]
        public void GetShipmentOrderResultFullInfo_LoadsTheResultWithItsOrderAndTheLinesInUse()
        {
            var context = Open();
            var item = TestData.Item(context, Code());
            // For both orders and results, one row is inserted without setting `IsUse` and one
            // with `IsUse` false; only the first kind is expected back.
            var order = context.Sd.ShipmentOrderMaster.OnlyEntityInsert(new ShipmentOrderMaster { SomNo = "SOM-1", ComCode = TestData.Com }).Result;
            context.Sd.ShipmentOrderDetail.OnlyEntityInsert(new ShipmentOrderDetail { SomID = order.SomID, ItemID = item.ItemID, OrderQty = 5 }).Wait();
            context.Sd.ShipmentOrderDetail.OnlyEntityInsert(new ShipmentOrderDetail { SomID = order.SomID, ItemID = item.ItemID, OrderQty = 6, IsUse = false }).Wait();
            var result = context.Sd.ShipmentOrderResultMaster.OnlyEntityInsert(new ShipmentOrderResultMaster { SrmNo = "SRM-1", SomID = order.SomID, SrmDate = DateTime.Today }).Result;
            context.Sd.ShipmentOrderResultDetail.OnlyEntityInsert(new ShipmentOrderResultDetail { SrmID = result.SrmID, ItemID = item.ItemID, Qty = 5 }).Wait();
            context.Sd.ShipmentOrderResultDetail.OnlyEntityInsert(new ShipmentOrderResultDetail { SrmID = result.SrmID, ItemID = item.ItemID, Qty = 6, IsUse = false }).Wait();

            // Loads the result header, its order with the order's lines, and the result lines,
            // each list holding only lines in use.
            var full = context.Sd.DataManager.GetShipmentOrderResultFullInfo(result.SrmID);

            Assert.Equal(("SRM-1", "SOM-1"), (full.SrmNo, full.OrderMaster.SomNo));
            Assert.Equal(5m, full.OrderMaster.OrderItems.Single().OrderQty);
            Assert.Equal(5m, full.ResultDetails.Single().Qty);
        }

        /// <summary>
        /// Each line carries the lot object in `StockItem` as well as its number, item id and code;
        /// `SodID` 0 leaves the line without an order line.
        /// </summary>
        static EntityRepository<ShipmentOrderResultDetail> ResultLines(params (ItemStockMaster Lot, decimal Qty, long SodID)[] lines)
        {
            var source = new EntityRepository<ShipmentOrderResultDetail>();
            foreach (var (lot, qty, sodId) in lines)
            {
                var line = source.NewItem();
                line.StockItem = lot;
                line.LotNo = lot.LotNo;
                line.ItemID = lot.ItemID;
                line.ItemCode = lot.ItemCode;
                line.Qty = qty;
                line.SodID = sodId;
                source.Add(line);
            }
            return source;
        }

        /// <summary>
        /// Rereads the lot from the database, because the shipping calls update the stored row and
        /// not necessarily the in-memory lot.
        /// </summary>
        static decimal LotQty(DbContext context, ItemStockMaster lot)
        {
            return context.St.ItemStockMaster.SetFilter(x => x.SmID, FilterTypes.Equle, lot.SmID).GetOnlyItems().Single().Qty;
        }

        [Fact]
        public void AutoCreateShipmentOrderResult_ShipsTheLotsAgainstTheOrderAndRefusesToShipOverIt()
        {
            var context = Open();
            var item = TestData.Item(context, Code());
            // Lots of 10, 5 and 1 in W01; each is shipped by a later step.
            var lots = new[] { 10m, 5m, 1m }.Select(q => TestData.Lot(context, item, "W01", q)).ToArray();
            // The order is not saved yet; the call saves and numbers it.
            var order = NewOrder(context);
            var result = context.Sd.ShipmentOrderResultMaster.NewItem();

            // The result line has no order line, so the call makes one for it, as the single order
            // line read below shows.
            context.Sd.DataManager.AutoCreateShipmentOrderResult(order, result, ResultLines((lots[0], 10, 0))).Wait();

            Assert.StartsWith("SOM", order.SomNo);
            Assert.StartsWith("SRM", result.SrmNo);
            // Both the order and the result get status 30.
            Assert.Equal(("30", "30", order.SomID), (order.SomStatus, result.SrmStatus, result.SomID));
            var orderLine = context.Sd.ShipmentOrderDetail.SetFilter(x => x.SomID, FilterTypes.Equle, order.SomID).GetOnlyItems().Single();
            // The new order line takes its quantity from the shipment: ordered 10, processed 10,
            // nothing left waiting, updated as SYSTEM.
            Assert.Equal((10m, 10m, 0m, "SYSTEM"), (orderLine.OrderQty, orderLine.OrderProcQty, orderLine.OrderProcWaitLeftQty, orderLine.UpdateUser));
            // The result date is taken from the order's `SomDate`.
            Assert.Equal(order.SomDate, context.Sd.ShipmentOrderResultMaster.SetFilter(x => x.SrmID, FilterTypes.Equle, result.SrmID).GetOnlyItems().Single().SrmDate);
            var line = context.Sd.ShipmentOrderResultDetail.SetFilter(x => x.SrmID, FilterTypes.Equle, result.SrmID).GetOnlyItems().Single();
            // The line number repeats the result number, the release quantity equals the shipped
            // 10, and the line is marked sales-completed.
            Assert.Equal((result.SrmNo, orderLine.SodID, 10m, true), (line.SrdNo, line.SodID, line.RlsQty, line.IsSalesCompleted));
            Assert.Equal(0m, LotQty(context, lots[0]));

            // The order is raised to 15 and marked for the interface; a second lot ships against the same line.
            orderLine.OrderQty = 15;
            orderLine.SodAttr01 = "Y";
            TestData.Code(context, "IF003", "IF003", set: x => x.CodeAttr01 = "SD.USP_IF_SHIPMENT_RESULT");
            context.Sd.ShipmentOrderDetail.OnlyEntityUpdate(orderLine).Wait();
            var stored = context.Sd.ShipmentOrderMaster.SetFilter(x => x.SomID, FilterTypes.Equle, order.SomID).GetOnlyItems().Single();
            // Passing a null result reuses the result document the order already has, so both
            // lines end up under `result.SrmID`.
            context.Sd.DataManager.AutoCreateShipmentOrderResult(stored, null, ResultLines((lots[1], 5, orderLine.SodID))).Wait();

            var lines = context.Sd.ShipmentOrderResultDetail.SetFilter(x => x.SrmID, FilterTypes.Equle, result.SrmID).GetOnlyItems().ToList();
            Assert.Equal(new[] { orderLine.SodID, orderLine.SodID }, lines.Select(x => x.SodID));
            // Processed 10 + 5 = 15, and the second lot is emptied.
            Assert.Equal((15m, 0m), (context.Sd.ShipmentOrderDetail.SetFilter(x => x.SodID, FilterTypes.Equle, orderLine.SodID).GetOnlyItems().Single().OrderProcQty, LotQty(context, lots[1])));
            // Counts interface rows for the second result line with plain SQL through the
            // context's `Dac`.
            context.Dac.CommandText = "SELECT count(*) FROM sd.shipmentresultinterface WHERE srdid = " + lines[1].SrdID;
            // `count(*)` comes back as a 64-bit integer, hence `1L` rather than 1.
            Assert.Equal(1L, context.Dac.ExecuteScalar());

            // One more piece would ship over the order: refused, and nothing of the call stays.
            stored = context.Sd.ShipmentOrderMaster.SetFilter(x => x.SomID, FilterTypes.Equle, order.SomID).GetOnlyItems().Single();
            // Shipping 1 more would give 16 on an order line of 15. `Wait` wraps the failure in an
            // `AggregateException`, so the message is read from `InnerException`.
            var error = Assert.ThrowsAny<Exception>(() => context.Sd.DataManager.AutoCreateShipmentOrderResult(stored, null, ResultLines((lots[2], 1, orderLine.SodID))).Wait());
            Assert.Contains("MM0030", error.InnerException.Message);
            // The third lot keeps its 1 piece and there are still two result lines, so nothing of
            // the refused call was kept.
            Assert.Equal((1m, 2), (LotQty(context, lots[2]), context.Sd.ShipmentOrderResultDetail.SetFilter(x => x.SrmID, FilterTypes.Equle, result.SrmID).GetOnlyItems().Count()));

            // Removing a shipped line cancels its shipment (C100) and recounts the order line.
            var shipped = lines[1];
            shipped.__IsRemove = true;
            stored = context.Sd.ShipmentOrderMaster.SetFilter(x => x.SomID, FilterTypes.Equle, order.SomID).GetOnlyItems().Single();
            // The repository holds only the line to remove; no other lines need to be resent.
            var removal = new EntityRepository<ShipmentOrderResultDetail> { shipped };
            context.Sd.DataManager.AutoCreateShipmentOrderResult(stored, null, removal).Wait();
            // The 5 pieces return to the second lot and the order line's processed quantity falls
            // from 15 to 10.
            Assert.Equal((5m, 10m), (LotQty(context, lots[1]), context.Sd.ShipmentOrderDetail.SetFilter(x => x.SodID, FilterTypes.Equle, orderLine.SodID).GetOnlyItems().Single().OrderProcQty));
            // The removed line stays in the table with `IsUse` false; only the first shipment is
            // still in use.
            Assert.Single(context.Sd.ShipmentOrderResultDetail.SetFilter(x => x.SrmID, FilterTypes.Equle, result.SrmID).SetFilter(x => x.IsUse, FilterTypes.Equle, true).GetOnlyItems());

            // Without result lines the order and its result document are still made.
            var bare = context.Sd.ShipmentOrderResultMaster.NewItem();
            // The result lines argument is left out; a new order is still saved and the result
            // document is still numbered.
            context.Sd.DataManager.AutoCreateShipmentOrderResult(NewOrder(context), bare).Wait();
            Assert.StartsWith("SRM", context.Sd.ShipmentOrderResultMaster.SetFilter(x => x.SrmID, FilterTypes.Equle, bare.SrmID).GetOnlyItems().Single().SrmNo);
        }

        [Fact]
        public void AutoCreateShipmentOrderResult_InTrueSplitModeShipsTheLotSplitOffAndNamesIt()
        {
            var context = Open();
            // `CodeAttr09` of the CFG-SD-00 row switches the split mode for the whole database, so
            // the `finally` block must reset it for the other tests.
            var config = context.Bs.GroupCodeItem.SetFilter(x => x.GroupCode, FilterTypes.Equle, "CFG-SD-00").GetOnlyItems().Single();
            config.CodeAttr09 = "TRUE";
            context.Bs.GroupCodeItem.OnlyEntityUpdate(config).Wait();
            try
            {
                var item = TestData.Item(context, Code());
                var lot = TestData.Lot(context, item, "W01", 4);
                var result = context.Sd.ShipmentOrderResultMaster.NewItem();

                // The line asks for 6 from a lot of only 4.
                context.Sd.DataManager.AutoCreateShipmentOrderResult(NewOrder(context), result, ResultLines((lot, 6, 0))).Wait();

                var line = context.Sd.ShipmentOrderResultDetail.SetFilter(x => x.SrmID, FilterTypes.Equle, result.SrmID).GetOnlyItems().Single();
                // The shipped line holds the 4 the lot had, not the 6 asked for, and it names a
                // new lot split off the original.
                Assert.Equal(4m, line.Qty);
                Assert.NotEqual(lot.LotNo, line.LotNo);
                // Both the original lot and the split-off lot end at 0.
                Assert.Equal((0m, 0m), (LotQty(context, lot), line.StockItem.Qty));
            }
            finally
            {
                // Puts back null so later tests run in the default mode even when an assertion
                // above fails.
                config.CodeAttr09 = null;
                context.Bs.GroupCodeItem.OnlyEntityUpdate(config).Wait();
            }
        }

        [Fact]
        public void GeneratorShipmentNo_DrawsThePlanNumber()
        {
            var context = Open();
            // Works both with no argument and with an unsaved plan.
            var first = context.Sd.DataManager.GeneratorShipmentNo();
            var second = context.Sd.DataManager.GeneratorShipmentNo(NewPlan(context));
            // The number is SMP followed by today's date as two-digit year, month and day; two
            // calls in a row give different numbers.
            Assert.StartsWith("SMP" + DateTime.Now.ToString("yyMMdd"), first);
            Assert.NotEqual(first, second);
        }

        [Fact]
        public void APlanSaveThatFailsOrIsATestLeavesNothingBehind()
        {
            var context = Open();
            var item = TestData.Item(context, Code());
            // Counts every plan in the table; the test compares it only with the count taken
            // before.
            int Plans() => context.Sd.ShipmentPlanMaster.GetOnlyItems().Count();
            var before = Plans();

            // With `isTest` true the save runs but leaves neither a header nor a line.
            context.Sd.DataManager.CreateShipmentPlanSave(NewPlan(context), PlanLines((item, 5)), "planner", isTest: true).Wait();
            Assert.Equal(before, Plans());
            // The item is new to this test, so any line with its id would have come from the save
            // above.
            Assert.Empty(context.Sd.ShipmentPlanDetail.SetFilter(x => x.ItemID, FilterTypes.Equle, item.ItemID).GetOnlyItems());

            // A line without an item fails after the header is written.
            Assert.ThrowsAny<Exception>(() => context.Sd.DataManager.CreateShipmentPlanSave(NewPlan(context), PlanLines((null, 5)), "planner").Wait());
            Assert.False(context.Dac.IsBeginTran());
            Assert.ThrowsAny<Exception>(() => context.Sd.DataManager.CreateShipmentPlanSaveII(NewPlan(context), PlanLines((null, 5)), "planner").Wait());
            Assert.False(context.Dac.IsBeginTran());
            Assert.Equal(before, Plans());

            // A failed order save answers null and leaves no order.
            var orders = context.Sd.ShipmentOrderMaster.GetOnlyItems().Count();
            // An order save that fails returns null instead of throwing, and the order count is
            // unchanged.
            Assert.Null(context.Sd.DataManager.CreateShipmentOrderSave(NewOrder(context), OrderLines((null, 0, 5)), "clerk").Result);
            Assert.Equal(orders, context.Sd.ShipmentOrderMaster.GetOnlyItems().Count());
        }
    }
}
