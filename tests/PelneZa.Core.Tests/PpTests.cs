/*
 * Integration tests that drive the production-planning data manager (c.Pp.DataManager) against a
 * real database, seeding rows through the entity repositories and reading them back to check what
 * each call wrote. Most tests open a fresh DbContext, seed codes, items, BOM rows and stock lots
 * through the TestData helpers and the helpers at the end of the class, then assert quantities,
 * numbering and flags. MakeBench supplies a shared scenario: a product with a picked and a flushed
 * material, stock spread over warehouses, and an open order of 100. NewResult turns that scenario
 * into a result entry with input lots. Codes carry a per-test tag, so lookups by number or lot
 * match only that test's rows in the shared database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using PelneZa.Core.DB;
using PelneZa.Core.Model.BS;
using PelneZa.Core.Model.MM;
using PelneZa.Core.Model.PM;
using PelneZa.Core.Model.PP;
using PelneZa.Core.Model.ST;
using Wavegram.RxControls.Data.Entity;
using Wavegram.RxEntityFramework;
using Xunit;
using static PelneZa.Core.Tests.TestData;

namespace PelneZa.Core.Tests
{
    /// <summary>
    /// xUnit creates one DatabaseFixture for the whole class and hands it to every test instance,
    /// so all tests here share its database.
    /// </summary>
    public class PpTests : IClassFixture<DatabaseFixture>
    {
        /// <summary>
        /// Only its connection string is used; each test opens its own DbContext from it.
        /// </summary>
        readonly DatabaseFixture db;

        public PpTests(DatabaseFixture db)
        {
            this.db = db;
        }

        [Fact]
        public void CreateRelItems_BuildPlanAndOrderRowsFromTheBom()
        {
            var c = new DbContext(db.ConnectionString);
            // Code group M0020 gets values 10 and 20 with CodeAttr01 True and False. The product
            // uses order policy 10 and its components use 20.
            Code(c, "M0020", "10", set: x => x.CodeAttr01 = "True");
            Code(c, "M0020", "20", set: x => x.CodeAttr01 = "False");
            var p = Item(c, "R-P", x => { x.ItemType = "10"; x.ItemOrderPolicyType = "10"; });
            var a = Item(c, "R-A", x => { x.ItemType = "30"; x.ItemOrderPolicyType = "20"; });
            var a1 = Item(c, "R-A1", x => { x.ItemType = "40"; x.ItemOrderPolicyType = "20"; });
            var b = Item(c, "R-B", x => { x.ItemType = "20"; x.ItemOrderPolicyType = "20"; });
            // The tree is two levels deep: R-P needs 2 R-A and 1 R-B, and R-A needs 3 R-A1.
            Bom(c, p, a, 2);
            Bom(c, a, a1, 3);
            Bom(c, p, b, 1);
            var pp = c.Pp.DataManager;
            // The product is reread so the manager sees the stored row rather than the object Item
            // filled in.
            var product = Reload(c, p);

            // The first plan builder is expected to go one level deep: the root at level 0 and its
            // direct components at level 1, so R-A1 is missing. The root is the MRP registration
            // item, the children are MRP items, and R-A carries its BOM quantity 2 as
            // Requirements.
            var plan = pp.CreatePPRelItemsFromItem(product).ToList();
            Assert.Equal(new[] { "R-P", "R-A", "R-B" }, plan.Select(x => x.ItemCode));
            Assert.Equal(new[] { 0, 1, 1 }, plan.Select(x => x.DisplayLevel));
            Assert.Equal(new[] { false, true, true }, plan.Select(x => x.IsMrpItem));
            Assert.Equal(new[] { true, false, false }, plan.Select(x => x.IsMrpRegItem));
            Assert.All(plan, x => Assert.False(x.IsPlanItem));
            Assert.Equal(2m, plan[1].Requirements);

            // The second builder walks the whole tree depth first, placing R-A1 right after R-A
            // with ParentItemID pointing at R-A, and marks only the root as the plan item.
            var plan2 = pp.CreatePPRelItemsFromItem2(product).ToList();
            Assert.Equal(new[] { "R-P", "R-A", "R-A1", "R-B" }, plan2.Select(x => x.ItemCode));
            Assert.Equal(new[] { true, false, false, false }, plan2.Select(x => x.IsPlanItem));
            Assert.Equal(a.ItemID, plan2[2].ParentItemID);

            Assert.Equal(new[] { "R-P", "R-A", "R-B" }, pp.CreateOrderRelItemsFromItem(product).Select(x => x.ItemCode));
            // The second order builder is expected to leave out both the root and R-B, listing
            // only R-A and R-A1 at levels 1 and 2.
            var order2 = pp.CreateOrderRelItemsFromItem2(product).ToList();
            Assert.Equal(new[] { "R-A", "R-A1" }, order2.Select(x => x.ItemCode));
            Assert.Equal(new[] { 1, 2 }, order2.Select(x => x.DisplayLevel));
            // A null item yields null rather than an empty sequence.
            Assert.Null(pp.CreateOrderRelItemsFromItem(null));
        }

        [Fact]
        public void GetFullInfo_LoadsAPlanAndAnOrderWithTheirLiveLines()
        {
            var c = new DbContext(db.ConnectionString);
            var item = Item(c, "F-P");
            // Each header gets one live line and one removed line, and one live and one removed
            // related item, so the loaders are checked for skipping IsRemove rows. Plan rows go
            // through Insert, which fills ComCode and DivCode; order rows are built directly.
            var plan = Insert(c.Pp.ProductPlanMaster, new { PpmNo = "PPM-F", ComCode = Com, DivCode = Div });
            var planLine = Insert(c.Pp.ProductPlanDetail, new { plan.PpmID, PpdNo = "PPM-F-01", item.ItemID, item.ItemCode, PlanQty = 10m });
            Insert(c.Pp.ProductPlanDetail, new { plan.PpmID, PpdNo = "PPM-F-02", IsRemove = true });
            Insert(c.Pp.ProductPlanDetailRelItems, new { plan.PpmID, item.ItemID, DisplayLevel = 0, PlanItemID = planLine.PpdID });
            Insert(c.Pp.ProductPlanDetailRelItems, new { plan.PpmID, item.ItemID, DisplayLevel = 1, IsRemove = true });

            var order = c.Pp.ProductOrderMaster.OnlyEntityInsert(new ProductOrderMaster { ComCode = Com, DivCode = Div, PomNo = "POM-F", ItemID = item.ItemID, OrderQty = 10m }).Result;
            var line = c.Pp.ProductOrderDetail.OnlyEntityInsert(new ProductOrderDetail { ComCode = Com, DivCode = Div, PomID = order.PomID, PodNo = "POM-F", ItemID = item.ItemID, OrderQty = 10m }).Result;
            c.Pp.ProductOrderDetail.OnlyEntityInsert(new ProductOrderDetail { ComCode = Com, DivCode = Div, PomID = order.PomID, PodNo = "POM-F-X", IsRemove = true }).Wait();
            c.Pp.ProductOrderDetailRelItems.OnlyEntityInsert(new ProductOrderDetailRelItems { PomID = order.PomID, ItemID = item.ItemID, DisplayLevel = 0, OrderItemID = line.PodID }).Wait();
            // The order ends up with two live related items, at levels 0 and 1, beside the removed
            // one, so OrderRelItems should hold 2.
            c.Pp.ProductOrderDetailRelItems.OnlyEntityInsert(new ProductOrderDetailRelItems { PomID = order.PomID, ItemID = item.ItemID, DisplayLevel = 1 }).Wait();
            c.Pp.ProductOrderDetailRelItems.OnlyEntityInsert(new ProductOrderDetailRelItems { PomID = order.PomID, ItemID = item.ItemID, DisplayLevel = 1, IsRemove = true }).Wait();

            // Only PPM-F-01 should come back, and it becomes MainPlanItem. Assert.Same requires
            // its RelItems to be the very same collection instance as the header's, so a change
            // through one shows through the other.
            var planInfo = c.Pp.DataManager.GetProductPlanMasterFullInfo(plan.PpmID);
            Assert.Equal("PPM-F-01", planInfo.PlanItems.Single().PpdNo);
            Assert.Single(planInfo.RelItems);
            Assert.Equal(planLine.PpdID, planInfo.MainPlanItem.PpdID);
            Assert.Same(planInfo.RelItems, planInfo.MainPlanItem.RelItems);

            var orderInfo = c.Pp.DataManager.GetProductOrderMasterFullInfo(order.PomID);
            Assert.Equal(line.PodID, orderInfo.DetailItems.Single().PodID);
            Assert.Equal(2, orderInfo.OrderRelItems.Count());
            Assert.Equal("POM-F", orderInfo.MainDetailItem.PodNo);
            Assert.Same(orderInfo.OrderRelItems, orderInfo.MainDetailItem.RelItems);
            // An unknown ID of -1 gives null from both loaders instead of an empty header.
            Assert.Null(c.Pp.DataManager.GetProductOrderMasterFullInfo(-1));
            Assert.Null(c.Pp.DataManager.GetProductPlanMasterFullInfo(-1));
        }

        [Fact]
        public void PickLists_WorkCentresAndEquipmentOfAnItemOrARouteStep()
        {
            var c = new DbContext(db.ConnectionString);
            var item = Item(c, "E-P", x => x.ItemOpCode = "OP-E");
            // Work centres live in code group M0010 with the operation code in CodeAttr04. Only
            // WC-E1 both matches the item's OP-E and is live: WC-E2 is removed and WC-E3 belongs
            // to another operation.
            Code(c, "M0010", "WC-E1", set: x => x.CodeAttr04 = "OP-E");
            Code(c, "M0010", "WC-E2", set: x => { x.CodeAttr04 = "OP-E"; x.IsRemove = true; });
            Code(c, "M0010", "WC-E3", set: x => x.CodeAttr04 = "OP-OTHER");
            // Equip stores its last argument as EquipAttr08. Two usable machines sit at WC-E1,
            // E-Idle there is not in use, and E-Saw sits at WC-E3 with BEND-E.
            var press = Equip(c, "E-Press", "WC-E1", "CUT-E");
            var lathe = Equip(c, "E-Lathe", "WC-E1", "CUT-E2");
            Equip(c, "E-Idle", "WC-E1", "CUT-E", isUse: false);
            Equip(c, "E-Saw", "WC-E3", "BEND-E");
            var pp = c.Pp.DataManager;

            Assert.Equal(new[] { "WC-E1" }, pp.GetWcCodeFromItem(item).Select(x => x.CodeValue));

            // Lines are expected only for the in-use machines of the given centre, in insertion
            // order. Each comes pre-filled with the item, the centre, quantity 0 and IsUse true,
            // and the caller fills in the quantities, as the equipment-order test does.
            var lines = pp.CreatePOEquipItems(item, "WC-E1").ToList();
            Assert.Equal(new[] { press.EquipID, lathe.EquipID }, lines.Select(x => x.EquipID));
            Assert.All(lines, x => Assert.True(x.ItemID == item.ItemID && x.WcCode == "WC-E1" && x.OrderQty == 0 && x.IsUse == true));

            var step = new GroupCodeItem { ComCode = Com, DivCode = Div, CodeAttr15 = "CUT-E" };
            // The step's CodeAttr15 holds CUT-E. The expected list starts with an entry whose
            // EquipID is 0, then shows E-Lathe before E-Press, the reverse of insertion. E-Lathe
            // is included even though its EquipAttr08 is CUT-E2, while E-Idle and E-Saw are
            // absent.
            Assert.Equal(new[] { "설비 없음", "E-Lathe", "E-Press" }, pp.GetRouteEquipSource(step, true).Result.Select(x => x.EquipName));
            Assert.Equal(0, pp.GetRouteEquipSource(step, true).Result[0].EquipID);

            // The item's list holds the in-use machines of WC-E1 in name order.
            Assert.Equal(new[] { "E-Lathe", "E-Press" }, pp.GetBOMEquipSource(item).Result.Select(x => x.EquipName));
            // An item whose operation matches no work centre still gets a list, and that list
            // includes E-Saw from another centre.
            var noCentre = Item(c, "E-Q", x => x.ItemOpCode = "OP-NONE");
            Assert.Contains("E-Saw", pp.GetBOMEquipSource(noCentre).Result.Select(x => x.EquipName));
        }

        [Fact]
        public void ProductOrderInsertOrUpdate_NumbersAPlainOrderAndItsOneLineAndUpdatesItOnResave()
        {
            var c = new DbContext(db.ConnectionString);
            var item = Item(c, "O-P");
            // NewOrder only builds an unsaved header. The insert call numbers it and writes PomNo
            // back onto the same object, which the filters below rely on.
            var master = NewOrder(c, item, 100m, "WC-O");

            Assert.True(c.Pp.DataManager.ProductOrderInsertOrUpdate(master, "planner").Result);

            var stored = c.Pp.ProductOrderMaster.SetFilter(x => x.PomNo, FilterTypes.Equle, master.PomNo).GetOnlyItems().Single();
            // The header is expected to get a POD-prefixed number, status 20 and a left quantity
            // equal to the ordered 100. It should also get exactly one detail line that shares its
            // number and carries the work centre, EquipID 0 and the creating user.
            Assert.StartsWith("POD", stored.PomNo);
            Assert.Equal("20", stored.PomStatus);
            Assert.Equal(100m, stored.OrderLeftQty);
            var line = c.Pp.ProductOrderDetail.SetFilter(x => x.PomID, FilterTypes.Equle, stored.PomID).GetOnlyItems().Single();
            Assert.Equal(stored.PomNo, line.PodNo);
            Assert.Equal(new object[] { 100m, 100m, "WC-O", 0L, "planner" }, new object[] { line.OrderQty, line.OrderLeftQty, line.WcCode, line.EquipID, line.CreateUser });

            // Saving the same object with 70 updates instead of inserting: Single still finds one
            // header, Version reads 2, and the one line follows to 70.
            master.OrderQty = 70m;
            Assert.True(c.Pp.DataManager.ProductOrderInsertOrUpdate(master, "planner").Result);
            stored = c.Pp.ProductOrderMaster.SetFilter(x => x.PomNo, FilterTypes.Equle, master.PomNo).GetOnlyItems().Single();
            Assert.Equal((70m, 2), (stored.OrderQty, stored.Version));
            Assert.Equal(70m, c.Pp.ProductOrderDetail.SetFilter(x => x.PomID, FilterTypes.Equle, stored.PomID).GetOnlyItems().Single().OrderQty);
        }

        [Fact]
        public void ProductOrderInsertOrUpdateII_NumbersAnEquipmentOrderAndEachOfItsLines()
        {
            var c = new DbContext(db.ConnectionString);
            var item = Item(c, "O2-P");
            Equip(c, "O2-A", "WC-O2", null);
            Equip(c, "O2-B", "WC-O2", null);
            var master = NewOrder(c, item, 50m, "WC-O2");
            // With IsEquipOrder set, the II variant stores the caller's lines. PomAttr07 holds 7,
            // and every stored line is expected to carry EquipID 7 rather than its own machine
            // from CreatePOEquipItems.
            master.IsEquipOrder = true;
            master.PomAttr07 = "7";
            var lines = c.Pp.DataManager.CreatePOEquipItems(item, "WC-O2").ToList();
            lines[0].OrderQty = 20m;
            lines[1].OrderQty = 30m;

            // Lines are numbered as the header number plus -01 and -02 in list order, and each
            // left quantity starts at its ordered 20 or 30.
            Assert.True(c.Pp.DataManager.ProductOrderInsertOrUpdateII(master, lines, "planner").Result);

            var stored = c.Pp.ProductOrderDetail.SetFilter(x => x.PomID, FilterTypes.Equle, master.PomID).GetOnlyItems().ToList();
            Assert.StartsWith("POD", master.PomNo);
            Assert.Equal(new[] { master.PomNo + "-01", master.PomNo + "-02" }, stored.Select(x => x.PodNo));
            Assert.Equal(new[] { 20m, 30m }, stored.Select(x => x.OrderLeftQty));
            Assert.All(stored, x => Assert.Equal(7L, x.EquipID));
        }

        [Fact]
        public void ProductOrderScheduleOrder_ARowWithNoItemOrderOrDateYetKeepsThemEmpty()
        {
            var c = new DbContext(db.ConnectionString);
            // Only the keys and the item code are set. The nullable ItemID, PomID and OrderDate
            // must come back as null rather than as zero or a default date.
            var row = Insert(c.Pp.ProductOrderScheduleOrder, new { PosmID = 1L, DayNo = 1, ItemCode = "SC-1" });

            var stored = c.Pp.ProductOrderScheduleOrder.SetFilter(x => x.PosoID, FilterTypes.Equle, row.PosoID).GetOnlyItems().Single();
            Assert.Equal(new object[] { "SC-1", null, null, null }, new object[] { stored.ItemCode, stored.ItemID, stored.PomID, stored.OrderDate });
        }

        [Fact]
        public void CreateNewProductResultItem_PreparesTheMaterialLinesAndRecomputesThemWhenQtyChanges()
        {
            var c = new DbContext(db.ConnectionString);
            var b = MakeBench(c, "N");
            var pp = c.Pp.DataManager;
            // The flushed material gets IsUseExUnit, ItemAttr07 4 and the formula {0} * 10. Its
            // BOM row gets BomAttr01 20, BomAttr02 true and Requirements 0.5 in place of the
            // bench's 1.
            c.Mm.ItemMaster.OnlyEntityUpdate(Change(Reload(c, b.Flushed), x => { x.ItemAttr07 = "4"; x.IsUseExUnit = true; x.ItemExFunc = "{0} * 10"; })).Wait();
            var bom = c.Mm.BomMaster.SetFilter(x => x.ItemID, FilterTypes.Equle, b.Flushed.ItemID).GetOnlyItems().Single();
            c.Mm.BomMaster.OnlyEntityUpdate(Change(bom, x => { Set(x, "BomAttr01", "20"); Set(x, "BomAttr02", true); Set(x, "Requirements", 0.5m); })).Wait();

            var res = pp.CreateNewProductResultItem(Reload(c, b.Product), b.Order);
            // The result takes its warehouse P-N from the product, and its order IDs and work
            // centre from the order line.
            Assert.Equal(new object[] { "P-N", b.Order.PodID, b.Order.PomID, "WC-N" }, new object[] { res.WhCode, res.PodID, res.PomID, res.WcCode });
            var picked = res.DetailItems.Single(x => x.ItemID == b.Picked.ItemID);
            var flushed = res.DetailItems.Single(x => x.ItemID == b.Flushed.ItemID);
            // The picked material keeps PS, no minimum check and 2 per unit, with a stock of 20
            // from its two lots of 10.
            Assert.Equal(new object[] { "PS", false, 2m, 20m }, new object[] { picked.FrPushType, picked.IsMinQtyCheck, picked.Requirements, picked.ItemStockQty });
            // The flushed material is expected to show BF, a minimum check and 2 per unit,
            // although its BOM row now says 0.5.
            Assert.Equal(new object[] { "BF", true, 2m }, new object[] { flushed.FrPushType, flushed.IsMinQtyCheck, flushed.Requirements });

            // Setting Qty on the result recomputes its lines. 5 units at 2 per unit gives 10 for
            // each material, and the formula turns the flushed 10 into 100 extra units.
            res.Qty = 5;
            Assert.Equal(10m, picked.Qty);
            Assert.Equal(10m, flushed.Qty);
            Assert.Equal(100m, flushed.Item.ExUnitQtyResult);

            Assert.Equal(14m, pp.ExpressionDecimalValue("2 * (3 + 4)"));
            // A malformed expression yields 0 rather than throwing.
            Assert.Equal(0m, pp.ExpressionDecimalValue("2 * ("));
            // For 30 units from A-N and B-N, the lot with the earlier FifoIndex1 comes first
            // although it was inserted later. The X-N lot is left out, and the rows are indexed
            // from 999 in group BF.
            var bf = pp.GetBFStockItems(b.Flushed, 30m, "A-N,B-N").ToList();
            Assert.Equal(new[] { b.OlderLot.LotNo, b.NewerLot.LotNo }, bf.Select(x => x.LotNo));
            Assert.Equal(new[] { 999, 1000 }, bf.Select(x => x.DisplayIndex));
            Assert.All(bf, x => Assert.Equal("BF", x.DisplayGroup));
        }

        [Fact]
        public void BoxHelpers_CountBoxesUpAndFullLotsDown()
        {
            var pp = new DbContext(db.ConnectionString).Pp.DataManager;
            // Box counts round up: 250 at 100 per box is 3, 200 is exactly 2, and a box size of 0
            // gives 1.
            Assert.Equal(new long[] { 3, 2, 1 }, new[] { pp.GetBoxCount(250, 100), pp.GetBoxCount(200, 100), pp.GetBoxCount(5, 0) });
            // Full lots round down, so 250 at 100 is 2. With a size of 0 the quantity itself is
            // truncated, 7.9 to 7.
            Assert.Equal(new long[] { 2, 7 }, new[] { pp.GetLotQtyCount(250, 100), pp.GetLotQtyCount(7.9m, 0) });
            // The arguments are good, bad and box size: 250 good makes 3 lots and 50 bad makes 1.
            // With no good quantity, only the bad part is shown.
            Assert.Equal("양품 3 로트 / 불량 1 로트", pp.GetBoxCountMessage(250, 50, 100));
            Assert.Equal("불량 1 로트", pp.GetBoxCountMessage(0, 50, 100));
        }

        [Fact]
        public void TuipItems_PickStoreRenumberAndDropTheInputLotsOfABomOrder()
        {
            var c = new DbContext(db.ConnectionString);
            var b = MakeBench(c, "T");
            var pp = c.Pp.DataManager;
            // Two extra lots sit in the picked item's warehouse S-T: one of the picked item
            // flagged as bad stock, and one of an unrelated item.
            var bad = Lot(c, b.Picked, "S-T", 5m);
            c.St.ItemStockMaster.OnlyEntityUpdate(Change(bad, x => x.IsBadStock = true)).Wait();
            var stray = Lot(c, Item(c, "T-OTHER"), "S-T", 5m);

            // Given a good lot, the bad lot and an unknown number, only the good lot is offered as
            // input.
            var source = pp.GetTuipItemSource(new List<string> { b.PickedLots[0].LotNo, bad.LotNo, "NO-SUCH-LOT" }).Result;
            Assert.Equal(b.PickedLots[0].SmID, source.Single().SmID);

            var res = pp.CreateNewProductResultItem(Reload(c, b.Product), b.Order);
            Assert.Equal(b.PickedLots[1].SmID, pp.FindItemStockMaster(b.PickedLots[1].LotNo, res).SmID);
            // The stray lot belongs to an item the result does not consume, so it gives null
            // although it lies in the same warehouse.
            Assert.Null(pp.FindItemStockMaster(stray.LotNo, res));

            // Stored input rows are seeded directly, with the stray lot at Seq 1 and a good lot at
            // Seq 2, so loading has to both drop a row and renumber.
            c.Pp.OrderTuipItems.OnlyEntityInsert(new OrderTuipItems { ComCode = Com, DivCode = Div, OrderType = "BOM", OrderID = b.Order.PodID, Seq = 1, SmID = stray.SmID, SmLotNo = stray.LotNo, IsUse = true }).Wait();
            c.Pp.OrderTuipItems.OnlyEntityInsert(new OrderTuipItems { ComCode = Com, DivCode = Div, OrderType = "BOM", OrderID = b.Order.PodID, Seq = 2, SmID = b.PickedLots[0].SmID, SmLotNo = b.PickedLots[0].LotNo, IsUse = true }).Wait();
            // Loading drops the stray row and renumbers the good lot to 1, on the result and in
            // the stored rows alike.
            pp.GetBomOrderTuipItems(b.Order, res).Wait();
            Assert.Equal(new[] { (b.PickedLots[0].LotNo, 1) }, res.TuipItems.Select(x => (x.LotNo, x.TuipSeq)));
            Assert.Equal(new[] { (b.PickedLots[0].LotNo, 1) }, StoredTuips(c, b.Order));

            var second = pp.FindItemStockMaster(b.PickedLots[1].LotNo, res);
            // Adding the second lot appends it at sequence 2. Removing the first afterwards shifts
            // the survivor down to 1, again both in memory and in storage.
            pp.InsertBomOrderTuipItems(b.Order, res, second, "worker", true).Wait();
            Assert.Equal(new[] { (b.PickedLots[0].LotNo, 1), (b.PickedLots[1].LotNo, 2) }, res.TuipItems.Select(x => (x.LotNo, x.TuipSeq)));
            Assert.Equal(new[] { (b.PickedLots[0].LotNo, 1), (b.PickedLots[1].LotNo, 2) }, StoredTuips(c, b.Order));

            pp.DeleteBomOrderTuipItems(b.Order, res, res.TuipItems.First(), true).Wait();
            Assert.Equal(new[] { (b.PickedLots[1].LotNo, 1) }, res.TuipItems.Select(x => (x.LotNo, x.TuipSeq)));
            Assert.Equal(new[] { (b.PickedLots[1].LotNo, 1) }, StoredTuips(c, b.Order));
        }

        [Fact]
        public void CreateProductResult_Case2_BooksGoodAndBadBoxesAndConsumesPickedAndFlushedMaterials()
        {
            var c = new DbContext(db.ConnectionString);
            // The IF001 code for PP names the interface procedure in CodeAttr02. With it present,
            // each booked result is expected to leave a row in pp.productresultinterface.
            TestData.Code(c, "IF001", "PP", set: x => x.CodeAttr02 = "PP.USP_IF_PRODUCTRESULT");
            var b = MakeBench(c, "C");
            var res = NewResult(c, b);

            // Going by the stored rows, 6, 2 and 4 are good quantity, bad quantity and box size. 6
            // good at 4 per box becomes boxes of 4 and 2, and the 2 bad become one box with type
            // B01.
            var results = c.Pp.DataManager.CreateProductResult_Case2(res, res.DetailItems, 6m, 2m, 4m, "B01", false, false, "worker", null, "IF-1").Result;

            var stored = c.Pp.ProductResultMaster.SetFilter(x => x.PodID, FilterTypes.Equle, b.Order.PodID).GetOnlyItems().ToList();
            Assert.Equal(new[] { 4m, 2m, 2m }, stored.Select(x => x.Qty));
            Assert.Equal(new[] { true, true, false }, stored.Select(x => x.IsGoodQty));
            Assert.Equal(new[] { null, null, "B01" }, stored.Select(x => x.BadTypeCode));
            // All three results share the first one's number as PmSetNo, and the returned list
            // matches the stored rows in the same order.
            Assert.All(stored, x => Assert.Equal(stored[0].PmNo, x.PmSetNo));
            Assert.StartsWith("PR", stored[0].PmNo);
            Assert.Equal(results.Select(x => x.PmID), stored.Select(x => x.PmID));
            // Each result gets its own lot in the product's warehouse P-C holding the box
            // quantity, and only the bad box's lot is flagged as bad stock. The first result's
            // lines end -01 to -03.
            var lots = stored.Select(x => LotOf(c, x.LotNo)).ToList();
            Assert.Equal(new[] { 4m, 2m, 2m }, lots.Select(x => x.Qty));
            Assert.Equal(new[] { false, false, true }, lots.Select(x => x.IsBadStock));
            Assert.All(lots, x => Assert.Equal("P-C", x.WhCode));
            Assert.Equal(new[] { "-01", "-02", "-03" }, Details(c, stored[0]).Select(x => x.PdNo.Substring(x.PdNo.Length - 3)));

            // 8 produced: picked lots give 16 in picking order, the work centre's warehouses give 8 oldest-first.
            Assert.Equal(new[] { 0m, 4m }, b.PickedLots.Select(x => LotOf(c, x.LotNo).Qty));
            Assert.Equal(new[] { 0m, 17m, 100m }, new[] { b.OlderLot, b.NewerLot, b.OutsideLot }.Select(x => LotOf(c, x.LotNo).Qty));
            // 100 ordered minus the 8 produced, good and bad together, leaves 92.
            Assert.Equal(92m, Reload(c, b.Order).OrderLeftQty);
            // One interface row is expected per result, in ifid order, each with no iftype, which
            // coalesce turns into an empty string after the colon.
            Assert.Equal(string.Join(",", stored.Select(x => x.PmID + ":")), Scalar(c, $"SELECT string_agg(pmid || ':' || coalesce(iftype, ''), ',' ORDER BY ifid) FROM pp.productresultinterface WHERE pmid IN ({string.Join(",", stored.Select(x => x.PmID))})"));
        }

        [Fact]
        public void CreateProductResult_Case2_WithTuipSeqDrawsThePickedLotsInTheirSequence()
        {
            var c = new DbContext(db.ConnectionString);
            var b = MakeBench(c, "Q");
            // The input lots are registered second lot first. With IsUseTuipSeq on, 3 units need 6
            // of the picked material, all taken from the second lot (10 to 4), while the first
            // stays at 10.
            var res = NewResult(c, b, b.PickedLots[1], b.PickedLots[0]);
            res.IsUseTuipSeq = true;

            c.Pp.DataManager.CreateProductResult_Case2(res, res.DetailItems, 3m, 0m, 0m, null, false, false, "worker").Wait();

            Assert.Equal(new[] { 10m, 4m }, b.PickedLots.Select(x => LotOf(c, x.LotNo).Qty));
        }

        [Fact]
        public void CreateProductResult_RefusesShortStockAndAnOutOfOrderPick_AndWritesNothing()
        {
            var c = new DbContext(db.ConnectionString);
            var b = MakeBench(c, "S");
            var pp = c.Pp.DataManager;

            var res = NewResult(c, b);
            // 26 units would need 52 of the picked material against 20 in stock, and 26 flushed
            // against 25 in A-S and B-S. The message is read from InnerException because Wait
            // wraps the failure in an AggregateException.
            var error = Assert.ThrowsAny<Exception>(() => pp.CreateProductResult_Case2(res, res.DetailItems, 26m, 0m, 0m, null, false, false, "worker").Wait());
            Assert.Contains("[PP0071-01]", error.InnerException.Message);

            res = NewResult(c, b);
            // Dropping the first input leaves only the second lot, while the first lot gets the
            // earlier FifoIndex1. With the first flag set to true, even a 1-unit result is refused
            // with PPX0001.
            res.TuipItems.Remove(res.TuipItems.First());
            c.St.ItemStockMaster.OnlyEntityUpdate(Change(LotOf(c, b.PickedLots[0].LotNo), x => x.FifoIndex1 = 20200101)).Wait();
            error = Assert.ThrowsAny<Exception>(() => pp.CreateProductResult_Case2(res, res.DetailItems, 1m, 0m, 0m, null, true, false, "worker").Wait());
            Assert.Contains("PPX0001", error.InnerException.Message);

            // Neither failure leaves a result row or changes any lot, and no transaction is left
            // open on the connection.
            Assert.Empty(c.Pp.ProductResultMaster.SetFilter(x => x.PodID, FilterTypes.Equle, b.Order.PodID).GetOnlyItems());
            Assert.Equal(new[] { 10m, 10m, 5m, 20m }, b.PickedLots.Concat(new[] { b.OlderLot, b.NewerLot }).Select(x => LotOf(c, x.LotNo).Qty));
            Assert.False(c.Dac.IsBeginTran());
        }

        [Fact]
        public void CancelProductResult_ReversesTheLotAndTheMaterialsUnderTheRemoveActCode()
        {
            var c = new DbContext(db.ConnectionString);
            TestData.Code(c, "IF001", "PP", set: x => x.CodeAttr02 = "PP.USP_IF_PRODUCTRESULT");
            var b = MakeBench(c, "X");
            var res = NewResult(c, b);
            // 3 units consume 6 from the first picked lot and 3 from the older flushed lot, so
            // there is one picked and one flushed movement to reverse.
            var pm = c.Pp.DataManager.CreateProductResult_Case2(res, res.DetailItems, 3m, 0m, 0m, null, false, false, "worker").Result.Single();

            // Cancelling is expected to mark the result removed and unused and remove its lines.
            // It also empties the product lot, returns every material lot to its seeded quantity,
            // and restores the order's left quantity to 100.
            c.Pp.DataManager.CancelProductResult(pm.PmID, "boss").Wait();

            var master = c.Pp.ProductResultMaster.SetFilter(x => x.PmID, FilterTypes.Equle, pm.PmID).GetOnlyItems().Single();
            Assert.Equal(new bool?[] { true, false }, new[] { master.IsRemove, master.IsUse });
            Assert.All(Details(c, master), x => Assert.True(x.IsRemove));
            Assert.Equal(0m, LotOf(c, pm.LotNo).Qty);
            Assert.Equal(new[] { 10m, 10m, 5m, 20m }, b.PickedLots.Concat(new[] { b.OlderLot, b.NewerLot }).Select(x => LotOf(c, x.LotNo).Qty));
            // The reversal history rows share the result's RemoveActCode: one C10 and two C20,
            // matching the one product lot and two material lots that were touched.
            var reversals = c.St.ItemStockHistory.SetFilter(x => x.ActCode, FilterTypes.Equle, master.RemoveActCode).GetOnlyItems();
            Assert.Equal(new[] { "C10", "C20", "C20" }, reversals.Select(x => x.SdCode).OrderBy(x => x));
            Assert.Equal(100m, Reload(c, b.Order).OrderLeftQty);
            // After cancelling, the result's interface rows aggregate to a single entry with
            // iftype C.
            Assert.Equal(pm.PmID + ":C", Scalar(c, $"SELECT string_agg(pmid || ':' || coalesce(iftype, ''), ',') FROM pp.productresultinterface WHERE pmid = {pm.PmID}"));

            // A second cancel is refused with the already-removed message.
            var again = Assert.ThrowsAny<Exception>(() => c.Pp.DataManager.CancelProductResult(pm.PmID, "boss").Wait());
            Assert.Equal("이미 삭제된 문서입니다.", again.InnerException.Message);
        }

        [Fact]
        public void CancelProductResult_RefusesWhenPartOfTheProductLotIsUsed_AfterCase1BookedItOnTheStockDate()
        {
            var c = new DbContext(db.ConnectionString);
            var b = MakeBench(c, "U");
            var res = NewResult(c, b);
            res.Qty = 3m;
            // Case1 takes its quantity from res.Qty and books the product lot on the passed stock
            // date, as BsDate shows. Its 3 units draw 3 from the older flushed lot, leaving 2.
            var pm = c.Pp.DataManager.CreateProductResult_Case1(res, res.DetailItems, false, false, "worker", new DateTime(2024, 1, 2)).Result;
            Assert.Equal(new DateTime(2024, 1, 2), LotOf(c, pm.LotNo).BsDate);
            // Drawing 1 from the product lot in P-U leaves it at 2, so it is partly used. The
            // cancel is then refused and changes nothing: the result stays live, and both lots
            // stay at 2.
            c.Pp.DataManager.BFStockOutUpdateWithItemCode(b.Product, "P-U", 1m, Guid.NewGuid().ToString(), null).Wait();

            var error = Assert.ThrowsAny<Exception>(() => c.Pp.DataManager.CancelProductResult(pm.PmID, "boss").Wait());
            Assert.Equal("일부 로트가 사용되어 실적 취소 할 수 없습니다.", error.InnerException.Message);
            Assert.False(c.Pp.ProductResultMaster.SetFilter(x => x.PmID, FilterTypes.Equle, pm.PmID).GetOnlyItems().Single().IsRemove);
            Assert.Equal(2m, LotOf(c, pm.LotNo).Qty);
            Assert.Equal(2m, LotOf(c, b.OlderLot.LotNo).Qty);
        }

        [Fact]
        public void OrderProgressAndHistoryCode_StoredProceduresWriteTheOrderLineAndTheLotHistory()
        {
            var c = new DbContext(db.ConnectionString);
            var b = MakeBench(c, "H");
            // The results of 30 and 25 count toward progress; the removed one of 40 does not.
            c.Pp.ProductResultMaster.OnlyEntityInsert(new ProductResultMaster { ComCode = Com, DivCode = Div, PomID = b.Order.PomID, PodID = b.Order.PodID, Qty = 30m }).Wait();
            c.Pp.ProductResultMaster.OnlyEntityInsert(new ProductResultMaster { ComCode = Com, DivCode = Div, PomID = b.Order.PomID, PodID = b.Order.PodID, Qty = 25m }).Wait();
            c.Pp.ProductResultMaster.OnlyEntityInsert(new ProductResultMaster { ComCode = Com, DivCode = Div, PomID = b.Order.PomID, PodID = b.Order.PodID, Qty = 40m, IsRemove = true }).Wait();

            // Left quantity becomes 100 - (30 + 25) = 45, on the detail line and on the header
            // alike.
            c.Pp.DataManager.UpdateOrderDtlQty(b.Order.PodID);
            Assert.Equal(45m, Reload(c, b.Order).OrderLeftQty);
            Assert.Equal(45m, c.Pp.ProductOrderMaster.SetFilter(x => x.PomID, FilterTypes.Equle, b.Order.PomID).GetOnlyItems().Single().OrderLeftQty);

            // UpdateHistoryCode returns the code it wrote, and the DISTINCT aggregate showing only
            // H-01 means every history row of the lot carries it.
            Assert.Equal("H-01", c.Pp.DataManager.UpdateHistoryCode(b.OlderLot.LotNo, "H-01"));
            Assert.Equal("H-01", Scalar(c, $"SELECT string_agg(DISTINCT historycode, ',') FROM st.itemstockhistory WHERE lotno = '{b.OlderLot.LotNo}'"));
            // An unknown lot returns an empty string.
            Assert.Equal("", c.Pp.DataManager.UpdateHistoryCode("NO-SUCH-LOT", "H-01"));
        }

        [Fact]
        public void GetProductResultMasterFullInfo_ReadsTheResultWithItsLinesAndTheirStockHistory()
        {
            var c = new DbContext(db.ConnectionString);
            var b = MakeBench(c, "G");
            var res = NewResult(c, b);
            // 6 units consume 12 picked (10 from the first lot, 2 from the second) and 6 flushed
            // (5 from the older lot, 1 from the newer). That makes four SdCode 20 rows plus one 10
            // row for the product lot.
            var pm = c.Pp.DataManager.CreateProductResult_Case2(res, res.DetailItems, 6m, 0m, 0m, null, false, false, "worker").Result.Single();

            var info = c.Pp.DataManager.GetProductResultMasterFullInfo(pm.PmID);

            Assert.Equal(pm.PmNo, info.PmNo);
            // The product line comes first with stock type 10, followed by the two materials with
            // 20. The product line has one history row for its lot of 6, and the picked line has
            // two, one per lot drawn.
            Assert.Equal(new[] { "10", "20", "20" }, info.DetailItems.Select(x => x.StockInOutType));
            Assert.Equal(new[] { "10", "20", "20", "20", "20" }, info.StockHistoryItems.Select(x => x.SdCode).OrderBy(x => x));
            var product = info.DetailItems.First().StockHistoryItems.Single();
            Assert.Equal(new object[] { "10", pm.LotNo, 6m }, new object[] { product.SdCode, product.LotNo, product.Qty });
            Assert.Equal(2, info.DetailItems.Single(x => x.ItemID == b.Picked.ItemID).StockHistoryItems.Count());
        }

        [Fact]
        public void BFStockOutUpdateWithItemCode_ConsumesOneItemOldestFirstFromTheListedWarehouses()
        {
            var c = new DbContext(db.ConnectionString);
            var gold = Item(c, "B-AU");
            var product = Lot(c, Item(c, "B-P"), "B-W", 1m);
            // Three gold lots belong to customer LAB: the newer one in B-W1, the older one in B-W2
            // with the earlier FifoIndex1, and one in B-W3 outside the listed warehouses. The
            // fourth lot is in B-W1 but has no LAB customer.
            var newer = Lot(c, gold, "B-W1", 10m);
            var older = Lot(c, gold, "B-W2", 10m);
            var other = Lot(c, gold, "B-W3", 10m);
            var foreign = Lot(c, gold, "B-W1", 10m);
            c.St.ItemStockMaster.OnlyEntityUpdate(Change(older, x => x.FifoIndex1 = 20200101)).Wait();
            foreach (var lot in new[] { newer, older, other })
                c.St.ItemStockMaster.OnlyEntityUpdate(Change(lot, x => x.FrCustCode = "LAB")).Wait();
            var act = Guid.NewGuid().ToString();

            // 12 is drawn oldest first: 10 from the older lot, then 2 from the newer, with the
            // history rows in that order and SdCode 20. The B-W3 lot and the non-LAB lot stay at
            // 10.
            c.Pp.DataManager.BFStockOutUpdateWithItemCode(gold, "B-W1,B-W2", 12m, act, product, false, "LAB").Wait();

            Assert.Equal(new[] { 8m, 0m, 10m, 10m }, new[] { newer, older, other, foreign }.Select(x => LotOf(c, x.LotNo).Qty));
            var history = c.St.ItemStockHistory.SetFilter(x => x.ActCode, FilterTypes.Equle, act).GetOnlyItems();
            Assert.Equal(new[] { (older.LotNo, 10m), (newer.LotNo, 2m) }, history.Select(x => (x.LotNo, x.Qty)));
            Assert.All(history, x => Assert.Equal("20", x.SdCode));
            // Only the newer lot's 8 remain in reach, so a further 9 is refused with PP0071-01.
            var error = Assert.ThrowsAny<Exception>(() => c.Pp.DataManager.BFStockOutUpdateWithItemCode(gold, "B-W1,B-W2", 9m, act, product, false, "LAB").Wait());
            Assert.Contains("[PP0071-01]", error.InnerException.Message);
        }

        [Fact]
        public void CreateProductRouteResult2_FlushesAComponentWithoutARouteStepFromTheGivenWarehousesAndOneMissingFromTheItemMasterIsShort()
        {
            var c = new DbContext(db.ConnectionString);
            // Step RB-10 belongs to route RB, and the product is routed at that step. RB-S belongs
            // to route RB but has no step in ItemAttr03. RB-X is deleted right after it is
            // created, so its ID has no item master row.
            var step = Code(c, "M0081", "RB-10", set: x => { x.CodeAttr01 = "RB"; x.CodeAttr07 = "RB-G"; });
            var product = Item(c, "RB-P", x => { x.ItemAttr02 = "RB"; x.ItemAttr03 = step.CodeValue; });
            var noStep = Item(c, "RB-S", x => { x.ItemType = "30"; x.ItemAttr02 = "RB"; });
            var gone = Item(c, "RB-X");
            c.Mm.ItemMaster.OnlyEntityDelete(gone).Wait();
            var lots = new[] { Lot(c, noStep, "RB-M", 50m), Lot(c, noStep, "RB-O", 50m) };
            var order = c.Pp.ProductRouteOrderDetail.NewItem();
            order.ComCode = Com; order.DivCode = Div; order.ItemID = product.ItemID; order.RouteMasterCode = "RB"; order.RouteDetailCode = step.CodeValue;
            var prodId = c.Pp.ProductRouteOrderDetail.OnlyEntityInsert(order).Result.ProdID;
            // Each call builds a fresh route result of 10 for the stored route order and rereads
            // the route BOM, so the second call sees the row added for RB-X. RB-M is the warehouse
            // passed in.
            Func<Task> result = () =>
            {
                var m = c.Pp.ProductRouteResultMaster.NewItem();
                m.ComCode = Com; m.DivCode = Div; m.ItemID = product.ItemID; m.ItemCode = product.ItemCode; m.Item = product; m.GoodQty = m.Qty = 10m;
                m.RouteOrderItem = c.Pp.ProductRouteOrderDetail.SetFilter(x => x.ProdID, FilterTypes.Equle, prodId).GetOnlyItems().Single();
                return c.Pp.DataManager.CreateProductRouteResult2(m, null, c.Mm.BomRouteMaster.SetFilter(x => x.ParentItemID, FilterTypes.Equle, product.ItemID).GetDbSource().Result, "RB-M", "RB", step.CodeValue);
            };
            Action<ItemMaster> bom = x => c.Mm.BomRouteMaster.OnlyEntityInsert(new BomRouteMaster { ComCode = Com, DivCode = Div, ParentItemID = product.ItemID, ItemID = x.ItemID, ItemCode = x.ItemCode, Requirements = 1m }).Wait();

            // At 1 per unit, 10 units draw 10 from the RB-M lot only; the RB-O lot is outside the
            // given warehouse.
            bom(noStep);
            result().Wait();
            Assert.Equal(new[] { 40m, 50m }, lots.Select(x => LotOf(c, x.LotNo).Qty));

            // Adding the deleted item makes the call fail with PP0071-01, and the RB-S lots stay
            // at 40 and 50. The draw for RB-S is therefore not kept when a later component fails.
            bom(gone);
            var error = Assert.ThrowsAny<Exception>(() => result().Wait());
            Assert.Contains("[PP0071-01]", error.InnerException.Message);
            Assert.Equal(new[] { 40m, 50m }, lots.Select(x => LotOf(c, x.LotNo).Qty));
        }

        [Fact]
        public void RawMaterialResult_BooksTheProductLotsConsumesTheRawMaterialAndCancels()
        {
            var c = new DbContext(db.ConnectionString);
            // The resin's operation OP-M maps to work centre WC-M, whose CodeAttr02 names M-RAW,
            // where both raw lots of 10 sit.
            Code(c, "M0010", "WC-M", set: x => { x.CodeAttr04 = "OP-M"; x.CodeAttr02 = "M-RAW"; });
            var raw = Item(c, "M-RESIN", x => x.ItemOpCode = "OP-M");
            var product = Item(c, "M-CAP");
            var raw1 = Lot(c, raw, "M-RAW", 10m);
            var raw2 = Lot(c, raw, "M-RAW", 10m);
            // Both models are filled through Set by property name, including the Item reference,
            // the same way Insert fills its models.
            var master = Change(c.Pp.ProductRawMaterialMaster.NewItem(), x => { Set(x, "Item", raw); Set(x, "RawMaterialItemQty", 12m); Set(x, "ResultDate", DateTime.Today); Set(x, "ComCode", Com); Set(x, "DivCode", Div); });
            var detail = Change(c.Pp.ProductRawMaterialDetail.NewItem(), x => { Set(x, "Item", product); Set(x, "ItemQty", 50m); Set(x, "ItemGoodQty", 50m); Set(x, "WhCode", "M-CAPS"); });

            // 12 of resin is drawn from the first lot (10 to 0) and then from the second (10 to
            // 8). The product line of 50 gets its own lot in M-CAPS and the header number plus
            // -01, and RawMaterialItemID comes from the Item set on the master.
            Assert.True(c.Pp.DataManager.CreateProductRawMaterial(master, new List<ProductRawMaterialDetail> { detail }, "worker").Result);

            var stored = c.Pp.ProductRawMaterialMaster.SetFilter(x => x.PrmmNo, FilterTypes.Equle, master.PrmmNo).GetOnlyItems().Single();
            Assert.StartsWith("PR", stored.PrmmNo);
            Assert.Equal(raw.ItemID, stored.RawMaterialItemID);
            var line = c.Pp.ProductRawMaterialDetail.SetFilter(x => x.PrmmID, FilterTypes.Equle, stored.PrmmID).GetOnlyItems().Single();
            Assert.Equal(stored.PrmmNo + "-01", line.PrmdNo);
            Assert.Equal(new object[] { 50m, "M-CAPS" }, new object[] { LotOf(c, line.LotNo).Qty, LotOf(c, line.LotNo).WhCode });
            Assert.Equal(new[] { 0m, 8m }, new[] { raw1, raw2 }.Select(x => LotOf(c, x.LotNo).Qty));

            // Cancelling empties the product lot, returns both raw lots to 10, and marks the
            // header and line removed. A second cancel throws.
            c.Pp.DataManager.CancelProductRawMaterial(stored.PrmmID, "boss").Wait();

            Assert.Equal(new[] { 0m, 10m, 10m }, new[] { line.LotNo, raw1.LotNo, raw2.LotNo }.Select(x => LotOf(c, x).Qty));
            Assert.True(c.Pp.ProductRawMaterialMaster.SetFilter(x => x.PrmmID, FilterTypes.Equle, stored.PrmmID).GetOnlyItems().Single().IsRemove);
            Assert.True(c.Pp.ProductRawMaterialDetail.SetFilter(x => x.PrmmID, FilterTypes.Equle, stored.PrmmID).GetOnlyItems().Single().IsRemove);
            Assert.ThrowsAny<Exception>(() => c.Pp.DataManager.CancelProductRawMaterial(stored.PrmmID, "boss").Wait());
        }

        [Fact]
        public void FindWorkOrderWithOrderType_ResolvesABomOrRouteRow()
        {
            var c = new DbContext(db.ConnectionString);
            var bom = c.Pp.ProductOrderDetail.OnlyEntityInsert(new ProductOrderDetail { ComCode = Com, DivCode = Div, PodNo = "W-POD" }).Result;
            var route = c.Pp.ProductRouteOrderDetail.OnlyEntityInsert(new ProductRouteOrderDetail { ComCode = Com, DivCode = Div, ProdNo = "W-PROD" }).Result;
            // A literal query produces three rows: a BOM row and a ROUTE row pointing at the
            // details just inserted, and a row of an unknown type.
            c.Dac.CommandText = $"SELECT 'BOM' AS ordertype, {bom.PodID} AS detailid UNION ALL SELECT 'ROUTE', {route.ProdID} UNION ALL SELECT 'OTHER', {bom.PodID}";
            var rows = c.Dac.ExecuteModels<ProductOrderBOMWithRoute>().Result;

            // BOM resolves to a ProductOrderDetail, ROUTE to a ProductRouteOrderDetail, and any
            // other type to null.
            Assert.Equal("W-POD", ((ProductOrderDetail)c.Pp.DataManager.FindWorkOrderWithOrderType(rows[0]).Result).PodNo);
            Assert.Equal("W-PROD", ((ProductRouteOrderDetail)c.Pp.DataManager.FindWorkOrderWithOrderType(rows[1]).Result).ProdNo);
            Assert.Null(c.Pp.DataManager.FindWorkOrderWithOrderType(rows[2]).Result);
        }

        [Fact]
        public void EquipmentStatus_TakesAnOrderKeepsItsCountsAndIsCleared()
        {
            var c = new DbContext(db.ConnectionString);
            var equip = Equip(c, "S-Press", "WC-S", null);
            var pp = c.Pp.DataManager;
            // Single means each call must keep exactly one status row per machine, updating it
            // rather than adding another.
            EquipmentStatus Status() => c.Pm.EquipmentStatus.SetFilter(x => x.EquipID, FilterTypes.Equle, equip.EquipID).GetOnlyItems().Single();

            pp.SetOrderToEquipmentStatus((int)equip.EquipID, podid: 11).Wait();
            var status = Status();
            Assert.Equal(new object[] { "1", 11L, 0L, 0, "SYSTEM-POP" }, new object[] { status.RunStatus, status.PodID, status.ProdID, status.Count01, status.CreateUser });
            c.Pm.EquipmentStatus.OnlyEntityUpdate(Change(status, x => { x.Count01 = 7; x.Count02 = 3.5m; })).Wait();

            // Assigning a route order resets the BOM order line to 0 but keeps the counts set in
            // between.
            pp.SetOrderToEquipmentStatus((int)equip.EquipID, prodid: 22).Wait();
            status = Status();
            Assert.Equal(new object[] { 0L, 22L, 7, 3.5m }, new object[] { status.PodID, status.ProdID, status.Count01, status.Count02 });

            // Clearing zeroes both order IDs and both counts but leaves RunStatus at 1.
            pp.ClearEquipmentStatus((int)equip.EquipID).Wait();
            status = Status();
            Assert.Equal(new object[] { 0L, 0L, 0, 0m, "1" }, new object[] { status.PodID, status.ProdID, status.Count01, status.Count02, status.RunStatus });
        }

        #region area helpers
        /// <summary>A product with a picked (PS, 2 per unit) and a flushed (BF, 1 per unit) material, a work centre
        /// whose warehouses A-/B- hold the flushed lots (the older one in A-), and a plain order of 100.</summary>
        class Bench
        {
            /// <summary>
            /// The flushed material has no warehouse of its own; its lots are found through the
            /// work centre's list.
            /// </summary>
            public ItemMaster Product, Picked, Flushed;
            public ItemStockMaster[] PickedLots;
            /// <summary>
            /// OlderLot holds 5 in A-, NewerLot 20 in B-, and OutsideLot 100 in X-.
            /// </summary>
            public ItemStockMaster OlderLot, NewerLot, OutsideLot;
            public ProductOrderDetail Order;
        }

        static Bench MakeBench(DbContext c, string tag)
        {
            // CodeAttr02 lists A- and B- only, so OutsideLot in X- is never drawn in these tests.
            Code(c, "M0010", "WC-" + tag, set: x => x.CodeAttr02 = $"A-{tag},B-{tag}");
            var b = new Bench
            {
                Product = Item(c, "P-" + tag, x => x.WhCode = "P-" + tag),
                Picked = Item(c, "S-" + tag, x => { x.WhCode = "S-" + tag; x.ItemStockOutType = "PS"; }),
                Flushed = Item(c, "F-" + tag, x => x.ItemStockOutType = "BF"),
            };
            Bom(c, b.Product, b.Picked, 2);
            Bom(c, b.Product, b.Flushed, 1);
            b.PickedLots = new[] { Lot(c, b.Picked, "S-" + tag, 10m), Lot(c, b.Picked, "S-" + tag, 10m) };
            b.NewerLot = Lot(c, b.Flushed, "B-" + tag, 20m);
            // The older lot is inserted after the newer one and then given the earlier FifoIndex1,
            // so oldest-first selection can be told apart from insertion order.
            b.OlderLot = Lot(c, b.Flushed, "A-" + tag, 5m);
            c.St.ItemStockMaster.OnlyEntityUpdate(Change(b.OlderLot, x => x.FifoIndex1 = 20200101)).Wait();
            b.OutsideLot = Lot(c, b.Flushed, "X-" + tag, 100m);
            // The header and its single line both start with 100 left, and the line is reread so
            // its stored defaults are present.
            var order = c.Pp.ProductOrderMaster.OnlyEntityInsert(new ProductOrderMaster { ComCode = Com, DivCode = Div, PomNo = "PO-" + tag, ItemID = b.Product.ItemID, OrderQty = 100m, OrderLeftQty = 100m, WcCode = "WC-" + tag, WhCode = "P-" + tag }).Result;
            var line = c.Pp.ProductOrderDetail.OnlyEntityInsert(new ProductOrderDetail { ComCode = Com, DivCode = Div, PomID = order.PomID, PodNo = "PO-" + tag, ItemID = b.Product.ItemID, OrderQty = 100m, OrderLeftQty = 100m, WcCode = "WC-" + tag }).Result;
            b.Order = Reload(c, line);
            return b;
        }

        /// <summary>A result entry for the bench's order with the picked lots chosen as input, both in lot order unless given.</summary>
        static ProductResultMaster NewResult(DbContext c, Bench b, params ItemStockMaster[] picked)
        {
            // The material lines come from the product. Each chosen lot is then registered as an
            // input, one call per lot, so their sequence follows the order given.
            var res = c.Pp.DataManager.CreateNewProductResultItem(Reload(c, b.Product), b.Order);
            foreach (var lotNo in (picked.Length > 0 ? picked : b.PickedLots).Select(x => x.LotNo))
            foreach (var lot in c.Pp.DataManager.GetTuipItemSource(new List<string> { lotNo }).Result)
                c.Pp.DataManager.InsertBomOrderTuipItems(b.Order, res, lot, "worker").Wait();
            return res;
        }

        static ProductOrderMaster NewOrder(DbContext c, ItemMaster item, decimal qty, string wcCode)
        {
            // The header is built with NewItem and not saved; the insert calls assign its number.
            var master = c.Pp.ProductOrderMaster.NewItem();
            master.ComCode = Com;
            master.DivCode = Div;
            master.ItemID = item.ItemID;
            master.ItemCode = item.ItemCode;
            master.OrderQty = qty;
            master.WcCode = wcCode;
            master.PomFrDate = DateTime.Today;
            master.IsUse = true;
            return master;
        }

        static void Bom(DbContext c, ItemMaster parent, ItemMaster child, decimal requirements)
        {
            // Insert already fills ComCode and DivCode, so passing them here writes the same
            // values twice.
            Insert(c.Mm.BomMaster, new { ComCode = Com, DivCode = Div, ParentItemID = parent.ItemID, ParentItemCode = parent.ItemCode, child.ItemID, child.ItemCode, Requirements = requirements });
        }

        static Equipment Equip(DbContext c, string name, string wcCode, string opCode, bool isUse = true)
        {
            // The operation code goes into EquipAttr08, which the pick-list test matches against
            // route steps.
            return Insert(c.Pm.Equipment, new { ComCode = Com, DivCode = Div, EquipName = name, WcCode = wcCode, EquipAttr08 = opCode, IsUse = isUse });
        }

        static IEnumerable<(string, int)> StoredTuips(DbContext c, ProductOrderDetail order)
        {
            // Returns (lot, sequence) pairs in sequence order, the shape the tests compare with
            // the result's TuipItems.
            return c.Pp.OrderTuipItems.SetFilter(x => x.OrderID, FilterTypes.Equle, order.PodID).SetOrderby(x => x.Seq).GetOnlyItems().Select(x => (x.SmLotNo, x.Seq));
        }

        static IEnumerable<ProductResultDetail> Details(DbContext c, ProductResultMaster master)
        {
            return c.Pp.ProductResultDetail.SetFilter(x => x.PmID, FilterTypes.Equle, master.PmID).GetOnlyItems();
        }

        static ItemStockMaster LotOf(DbContext c, string lotNo)
        {
            // Single throws if the lot is missing or its number is duplicated.
            return c.St.ItemStockMaster.SetFilter(x => x.LotNo, FilterTypes.Equle, lotNo).GetOnlyItems().Single();
        }

        static ItemMaster Reload(DbContext c, ItemMaster item)
        {
            // Rereads by ID so a check sees the stored state after the manager's calls, not the
            // object that was seeded.
            return c.Mm.ItemMaster.SetFilter(x => x.ItemID, FilterTypes.Equle, item.ItemID).GetOnlyItems().Single();
        }

        static ProductOrderDetail Reload(DbContext c, ProductOrderDetail line)
        {
            return c.Pp.ProductOrderDetail.SetFilter(x => x.PodID, FilterTypes.Equle, line.PodID).GetOnlyItems().Single();
        }

        static string Scalar(DbContext c, string sql)
        {
            c.Dac.CommandText = sql;
            // The query is plain SQL, hence CommandType Text. The as cast returns null when the
            // scalar is not a string, such as a database null.
            c.Dac.Command.CommandType = System.Data.CommandType.Text;
            return c.Dac.ExecuteScalar() as string;
        }

        static T Change<T>(T item, Action<T> change)
        {
            // Applies the change and returns the same instance, so seeding and updating can be
            // written inline.
            change(item);
            return item;
        }

        /// <summary>Inserts a row of a model whose properties may be get-only (a caller's form fills them the same way).</summary>
        static T Insert<T>(EntityRepository<T> repository, object values) where T : class, new()
        {
            // ComCode and DivCode are set first so that values can override them. Every property
            // of the anonymous object is then copied across by name through Set.
            var item = new T();
            Set(item, "ComCode", Com);
            Set(item, "DivCode", Div);
            foreach (var p in values.GetType().GetProperties())
                Set(item, p.Name, p.GetValue(values));
            // .Result blocks on the insert and returns the stored entity, whose generated ID the
            // tests read.
            return repository.OnlyEntityInsert(item).Result;
        }
        #endregion
    }
}
