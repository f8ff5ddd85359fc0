/*
 * Tests the route production result workflow end to end against a real database: recording
 * results, moving and splitting stock lots, packing mixed output into boxes, consuming BOM
 * components and cancelling. Each test builds its own Route, which creates a fresh item with a
 * random route code, a two-step route and a work order at the second step. The test then calls one
 * of the Pp data manager's create methods with a result master and detail input lines. It checks
 * the result by reading lots, details and stock history back from the database through the Route
 * helpers. Cancel tests first make sure a G100 company row exists, because a cancel reads that
 * row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using PelneZa.Core.DB;
using PelneZa.Core.Model.BS;
using PelneZa.Core.Model.MM;
using PelneZa.Core.Model.PP;
using PelneZa.Core.Model.PP2;
using PelneZa.Core.Model.ST;
using Wavegram.RxControls.Data.Entity;
using Wavegram.RxEntityFramework;
using Xunit;

namespace PelneZa.Core.Tests
{
    /// <summary>
    /// Every test shares one DatabaseFixture connection string, so each test makes its own uniquely
    /// coded item, lots and order rather than relying on a clean database.
    /// </summary>
    public class PpRouteTests : IClassFixture<DatabaseFixture>
    {
        readonly DatabaseFixture db;

        public PpRouteTests(DatabaseFixture db)
        {
            this.db = db;
        }

        /// <summary>
        /// An item on a route of two M0081 steps (the second sends good output to WH-GOOD and bad output to
        /// WH-BAD), a route work order at the second step, and the rows a route result is made of.
        /// </summary>
        sealed class Route
        {
            public readonly DbContext Ctx;
            public readonly ItemMaster Item;
            public readonly GroupCodeItem Step;
            public readonly ProductRouteOrderDetail Order;

            /// <summary>
            /// Builds the route in order. First the item, whose ItemAttr02 is the route code and
            /// ItemAttr03 is the first step code. Then the two M0081 step codes, both with
            /// CodeAttr01 set to the route code and CodeAttr02 set to the step number. Last, a work
            /// order at the second step, with its ordered and remaining quantities both set to
            /// orderQty.
            /// </summary>
            public Route(string connectionString, decimal orderQty = 100)
            {
                Ctx = new DbContext(connectionString);
                // A six-character slice of a new GUID gives each Route a route code that no other
                // test uses.
                var r = "R" + Guid.NewGuid().ToString("N").Substring(0, 6);
                Item = TestData.Item(Ctx, r, i => { i.ItemAttr02 = r; i.ItemAttr03 = r + "-10"; i.WhCode = "WH-IN"; });
                TestData.Code(Ctx, "M0081", r + "-10", set: c => { c.CodeAttr01 = r; c.CodeAttr02 = "10"; });
                Step = TestData.Code(Ctx, "M0081", r + "-20", set: c => { c.CodeAttr01 = r; c.CodeAttr02 = "20"; c.CodeAttr07 = "WH-GOOD"; c.CodeAttr09 = "WH-BAD"; });
                var order = Ctx.Pp.ProductRouteOrderDetail.NewItem();
                order.ComCode = TestData.Com; order.DivCode = TestData.Div; order.ItemID = Item.ItemID; order.ItemCode = Item.ItemCode;
                order.RouteMasterCode = r; order.RouteDetailCode = Step.CodeValue;
                order.ProdOrderQty = orderQty; order.ProdOrderLeftQty = orderQty;
                order.CreateDate = order.UpdateDate = DateTime.Now;
                // The insert is awaited by blocking on Result because constructors cannot await;
                // the ProdID it returns is then used to reload the order.
                var prodId = Ctx.Pp.ProductRouteOrderDetail.OnlyEntityInsert(order).Result.ProdID;
                // Order is the row read back by ProdID, not the object that was inserted, so it
                // carries the stored values the create methods read.
                Order = Ctx.Pp.ProductRouteOrderDetail.SetFilter(x => x.ProdID, FilterTypes.Equle, prodId).GetOnlyItems().First();
            }

            /// <summary>
            /// Lots default to WH-IN and to the route's own item; passing another item and
            /// warehouse makes BOM component stock.
            /// </summary>
            public ItemStockMaster NewLot(decimal qty, string wh = "WH-IN", ItemMaster item = null) => TestData.Lot(Ctx, item ?? Item, wh, qty);

            /// <summary>
            /// Reads the lot afresh by lot number, so assertions see the stored quantity and
            /// warehouse, not a stale in-memory ItemStockMaster.
            /// </summary>
            public ItemStockMaster Lot(string lotNo) => Ctx.St.ItemStockMaster.SetFilter(x => x.LotNo, FilterTypes.Equle, lotNo).GetOnlyItems().First();

            /// <summary>
            /// The master's Qty is the sum of good and bad, so Master(50, 10) records 60. It is
            /// linked to this route's order, and the tests expect the stored result to take its
            /// ProdID from that order.
            /// </summary>
            public ProductRouteResultMaster Master(decimal good, decimal bad = 0)
            {
                var m = Ctx.Pp.ProductRouteResultMaster.NewItem();
                m.ComCode = TestData.Com; m.DivCode = TestData.Div; m.ItemID = Item.ItemID; m.ItemCode = Item.ItemCode; m.Item = Item;
                m.RouteOrderItem = Order; m.GoodQty = good; m.BadQty = bad; m.Qty = good + bad;
                m.CreateUser = m.UpdateUser = "TEST"; m.CreateDate = m.UpdateDate = DateTime.Now;
                return m;
            }

            /// <summary>
            /// ToBadQty is the sum of the bad lines. For example, Input(a, 30, Bad("B1", 10)) asks
            /// for 30 good and 10 bad from lot a. Mix tests pass 0 good, and the quantities then
            /// come from the master and box size.
            /// </summary>
            public ProductRouteResultDetail Input(ItemStockMaster lot, decimal good, params ProductRouteResultDetailBadLot[] bad)
            {
                var d = Ctx.Pp.ProductRouteResultDetail.NewItem();
                d.ItemID = Item.ItemID; d.ItemCode = Item.ItemCode; d.Item = Item; d.StockItem = lot;
                d.ToGoodQty = good; d.ToBadQty = bad.Sum(b => b.BadQty); d.BadLotItems = bad;
                return d;
            }

            /// <summary>A bad quantity of one bad type, as the result screen keeps it.</summary>
            public ProductRouteResultDetailBadLot Bad(string badType, decimal qty) => new ProductRouteResultDetailBadLot { BadTypeCode = badType, BadQty = qty };

            /// <summary>
            /// Details are read back by the master's PrmID after the create call has stored them.
            /// </summary>
            public List<ProductRouteResultDetail> Details(ProductRouteResultMaster m) =>
                Ctx.Pp.ProductRouteResultDetail.SetFilter(x => x.PrmID, FilterTypes.Equle, m.PrmID).GetOnlyItems().ToList();

            /// <summary>
            /// Returns every stock history row written under one act code. A result's AddActCode
            /// groups all the movements that result made.
            /// </summary>
            public List<ItemStockHistory> History(string actCode) =>
                Ctx.St.ItemStockHistory.SetFilter(x => x.ActCode, FilterTypes.Equle, actCode).GetOnlyItems().ToList();

            /// <summary>A BOM component kept in WH-MAT (item type 10: taken from its own warehouse) and the route BOM line.</summary>
            public EntityRepository<BomRouteMaster> Bom(ItemMaster component, decimal requirements)
            {
                Ctx.Mm.BomRouteMaster.OnlyEntityInsert(new BomRouteMaster { ComCode = TestData.Com, DivCode = TestData.Div, ParentItemID = Item.ItemID, ItemID = component.ItemID, ItemCode = component.ItemCode, Requirements = requirements }).Wait();
                // The repository is filtered on this route's item as parent, and that item is new
                // for each Route. So the BOM passed to a create method holds only lines inserted
                // for this test.
                return Ctx.Mm.BomRouteMaster.SetFilter(x => x.ParentItemID, FilterTypes.Equle, Item.ItemID).GetDbSource().Result;
            }

            /// <summary>The company row (G100) a cancel reads.</summary>
            public GroupCodeItem Company() =>
                Ctx.Bs.GroupCodeItem.SetFilter(x => x.GroupCode, FilterTypes.Equle, "G100").GetOnlyItems().FirstOrDefault() ?? TestData.Code(Ctx, "G100", TestData.Com);

            public ItemMaster Component() => TestData.Item(Ctx, "C" + Guid.NewGuid().ToString("N").Substring(0, 6), i => { i.ItemType = "10"; i.WhCode = "WH-MAT"; });
        }

        /// <summary>
        /// Checks only quantity and warehouse, the two things each movement is expected to change.
        /// </summary>
        static void AssertLot(ItemStockMaster lot, decimal qty, string wh)
        {
            Assert.Equal(qty, lot.Qty);
            Assert.Equal(wh, lot.WhCode);
        }

        [Fact]
        public async Task CreateProductRouteResult_MovesWholeLotsOnSplitsPartOnesAndSeparatesBadOutput()
        {
            // Lot a (40) is fully used: 30 good plus 10 bad. Lot b (50) is only partly used, for
            // 20 good.
            var r = new Route(db.ConnectionString);
            var a = r.NewLot(40);
            var b = r.NewLot(50);
            var master = r.Master(50, 10);

            // Not a mix (false), so each input line moves its own lot and no box size applies.
            var res = await r.Ctx.Pp.DataManager.CreateProductRouteResult(master, new[] { r.Input(a, 30, r.Bad("B1", 10)), r.Input(b, 20) }, false, r.Order.RouteMasterCode, r.Step.CodeValue);

            Assert.StartsWith("PRM", res.PrmNo);
            Assert.Equal(r.Order.ProdID, res.ProdID);
            var details = r.Details(res);
            // Three detail lines are expected, numbered with suffixes -01 to -03 after the
            // master's PrmNo: the good and bad parts of a, and the good part of b.
            Assert.Equal(new[] { "-01", "-02", "-03" }, details.Select(d => d.PrdNo.Substring(res.PrmNo.Length)).OrderBy(x => x));
            // Lot a gave up its whole 40, so its own lot number is expected to carry the 30 good
            // into WH-GOOD, stamped with the step code in Attr02.
            AssertLot(r.Lot(a.LotNo), 30, "WH-GOOD");
            Assert.Equal(r.Step.CodeValue, r.Lot(a.LotNo).Attr02);
            // Lot b keeps its remaining 30 in WH-IN, and the 20 that moved on get a new lot in
            // WH-GOOD.
            AssertLot(r.Lot(b.LotNo), 30, "WH-IN");
            var bad = r.Lot(details.Single(d => d.IsBadLot).ToLotNo);
            AssertLot(bad, 10, "WH-BAD");
            Assert.True(bad.IsBadStock);
            AssertLot(r.Lot(details.Single(d => d.FrLotNo == b.LotNo).ToLotNo), 20, "WH-GOOD");
            var history = r.History(res.AddActCode);
            // SdCode 25 rows total 60 (30 + 10 + 20), and SdCode 15 rows total 60 as well. Each
            // row points back to the master through FrMsID.
            Assert.Equal(60, history.Where(h => h.SdCode == "25").Sum(h => h.Qty));
            Assert.Equal(60, history.Where(h => h.SdCode == "15").Sum(h => h.Qty));
            Assert.All(history, h => Assert.Equal(res.PrmID, h.FrMsID));
        }

        [Fact]
        public async Task CreateProductRouteResult_MixRepacksTheGoodQuantityIntoBoxesDrawnFromTheInputsInOrderAndItsCancelPutsThemBack()
        {
            var r = new Route(db.ConnectionString);
            var a = r.NewLot(60);
            var b = r.NewLot(80);
            var c = r.NewLot(30);
            r.Company();

            // Mix with box size 50 and 120 good, then 10 bad of type B1. Inputs are drawn in
            // order: box 1 takes 50 from a; box 2 takes a's last 10 and 40 from b; box 3 takes 20
            // from b; the bad 10 takes b's next 10. That gives five detail lines, leaves a at 0, b
            // at 10 and c untouched at 30.
            var res = await r.Ctx.Pp.DataManager.CreateProductRouteResult(r.Master(120, 10), new[] { r.Input(a, 0), r.Input(b, 0), r.Input(c, 0) }, true, r.Order.RouteMasterCode, r.Step.CodeValue, 50, new[] { r.Bad("B1", 10) });

            var details = r.Details(res);
            Assert.Equal(5, details.Select(d => d.PrdNo).Distinct().Count());
            var boxes = details.Where(d => !d.IsBadLot).GroupBy(d => d.ToLotNo).Select(g => r.Lot(g.Key)).ToList();
            Assert.Equal(new decimal[] { 50, 50, 20 }, boxes.Select(x => x.Qty));
            Assert.All(boxes, x => Assert.Equal("WH-GOOD", x.WhCode));
            AssertLot(r.Lot(details.Single(d => d.IsBadLot).ToLotNo), 10, "WH-BAD");
            Assert.Equal(new decimal[] { 0, 10, 30 }, new[] { a, b, c }.Select(x => r.Lot(x.LotNo).Qty));

            // The cancel is expected to restore every input lot to its starting quantity.
            await r.Ctx.Pp.DataManager.CancelProductRouteResult(res, "TEST");

            Assert.Equal(new decimal[] { 60, 80, 30 }, new[] { a, b, c }.Select(x => r.Lot(x.LotNo).Qty));
        }

        [Fact]
        public async Task CreateProductRouteResult_RefusesABoxTheInputsCannotFillAndKeepsNothing()
        {
            var r = new Route(db.ConnectionString);
            var a = r.NewLot(30);

            // 40 good in mix mode with no box size given cannot be filled from a 30 lot. The call
            // must throw an error whose message starts with [PPx1000], leave the lot at 30 and
            // store no result master for the order.
            var ex = await Assert.ThrowsAsync<Exception>(() => r.Ctx.Pp.DataManager.CreateProductRouteResult(r.Master(40), new[] { r.Input(a, 0) }, true, r.Order.RouteMasterCode, r.Step.CodeValue));

            Assert.StartsWith("[PPx1000]", ex.Message);
            Assert.Equal(30, r.Lot(a.LotNo).Qty);
            Assert.Empty(r.Ctx.Pp.ProductRouteResultMaster.SetFilter(x => x.ProdID, FilterTypes.Equle, r.Order.ProdID).GetOnlyItems());
        }

        [Fact]
        public async Task CreateProductRouteResult_JGT_SplitsThePartOfALotThatMovesOnIntoANewLotItsDetailNames()
        {
            var r = new Route(db.ConnectionString);
            var a = r.NewLot(60);

            // The _JGT variant, not a mix: 20 of lot a's 60 move on.
            var res = await r.Ctx.Pp.DataManager.CreateProductRouteResult_JGT(r.Master(20), new[] { r.Input(a, 20) }, false, r.Order.RouteMasterCode, r.Step.CodeValue);

            var detail = r.Details(res).Single();
            // The one detail names the source lot, the moved 20 as Qty and the source lot's 60 as
            // LotQty.
            Assert.Equal((a.LotNo, 20m, 60m), (detail.FrLotNo, detail.Qty, detail.LotQty));
            AssertLot(r.Lot(detail.ToLotNo), 20, "WH-GOOD");
            AssertLot(r.Lot(a.LotNo), 40, "WH-IN");
        }

        [Fact]
        public async Task CreateProductRouteResult_JGT_MixMakesItsLotsFromTheMastersLotTemplate()
        {
            var r = new Route(db.ConnectionString);
            var a = r.NewLot(60);
            var master = r.Master(40, 5);
            // The master carries a template lot, a 1-unit lot in WH-TPL with FrCustCode TPL. Each
            // lot the mix creates is expected to copy its FrCustCode.
            master.StockItem = r.NewLot(1, "WH-TPL");
            master.StockItem.FrCustCode = "TPL";

            // Box 40 with 40 good and 5 bad gives two lots, 40 good and 5 bad. They draw 45 from
            // lot a and leave it at 15.
            var res = await r.Ctx.Pp.DataManager.CreateProductRouteResult_JGT(master, new[] { r.Input(a, 0) }, true, r.Order.RouteMasterCode, r.Step.CodeValue, 40, new[] { r.Bad("B1", 5) });

            var lots = r.Details(res).Select(d => r.Lot(d.ToLotNo)).ToList();
            Assert.Equal(new decimal[] { 40, 5 }, lots.Select(x => x.Qty));
            Assert.All(lots, x => Assert.Equal("TPL", x.FrCustCode));
            Assert.Equal(new[] { false, true }, lots.Select(x => x.IsBadStock));
            Assert.Equal(15, r.Lot(a.LotNo).Qty);
        }

        [Fact]
        public async Task CreateProductRouteResult_JGT2_BackFlushesTheBomForEachBox()
        {
            var r = new Route(db.ConnectionString);
            var a = r.NewLot(60);
            var component = r.Component();
            var m1 = r.NewLot(70, "WH-MAT", component);
            var m2 = r.NewLot(50, "WH-MAT", component);

            // Requirements 2 means two units of the component per unit made. The component stock
            // is m1 (70) and m2 (50), both in WH-MAT.
            var bom = r.Bom(component, 2);
            // A non-mix _JGT2 call for 10 good from its own 30 lot. The only assertion on it is
            // that its moved lot holds 10 in WH-GOOD.
            var part = await r.Ctx.Pp.DataManager.CreateProductRouteResult_JGT2(r.Master(10), new[] { r.Input(r.NewLot(30), 10) }, false, r.Order.RouteMasterCode, r.Step.CodeValue, bom, "WH-MAT");
            AssertLot(r.Lot(r.Details(part).Single().ToLotNo), 10, "WH-GOOD");

            // Mix of 50 good in boxes of 30 gives boxes of 30 and 20, drawn from lot a (60), which
            // leaves it at 10.
            var res = await r.Ctx.Pp.DataManager.CreateProductRouteResult_JGT2(r.Master(50), new[] { r.Input(a, 0) }, true, r.Order.RouteMasterCode, r.Step.CodeValue, bom, "WH-MAT", 30);

            Assert.Equal(new decimal[] { 30, 20 }, r.Details(res).Select(d => r.Lot(d.ToLotNo).Qty));
            Assert.Equal(10, r.Lot(a.LotNo).Qty);
            // The component assertions account for 100 of the 120 units: m1 is emptied to 0 before
            // m2 drops to 20. That matches the SdCode 25 total for the component under this
            // result's act code, 50 made × 2 required.
            Assert.Equal(0, r.Lot(m1.LotNo).Qty);
            Assert.Equal(20, r.Lot(m2.LotNo).Qty);
            Assert.Equal(100, r.History(res.AddActCode).Where(h => h.ItemID == component.ItemID && h.SdCode == "25").Sum(h => h.Qty));
        }

        [Fact]
        public async Task CreateProductRouteResultNonWorkOrder_MixTakesEachInputOnceUsesTheRouteItemsWarehousesAndCancelsAndWorksWithoutARouteItem()
        {
            var r = new Route(db.ConnectionString);
            var a = r.NewLot(60);
            var b = r.NewLot(80);

            // Box size 0 in this mix yields a single good lot holding all 100, plus a bad lot of
            // 10. The route item (the step code row) supplies the WH-GOOD and WH-BAD warehouses.
            var res = await r.Ctx.Pp.DataManager.CreateProductRouteResultNonWorkOrder(r.Master(100, 10), new[] { r.Input(a, 0), r.Input(b, 0) }, true, r.Order.RouteMasterCode, r.Step.CodeValue, 0, new[] { r.Bad("B1", 10) }, r.Step);

            // Results without a work order are stored with ProdID 0.
            Assert.Equal(0, res.ProdID);
            var details = r.Details(res);
            AssertLot(r.Lot(details.First(d => !d.IsBadLot).ToLotNo), 100, "WH-GOOD");
            AssertLot(r.Lot(details.First(d => d.IsBadLot).ToLotNo), 10, "WH-BAD");
            // Lot a's 60 are used whole, then 50 of lot b's 80 (40 good, 10 bad), which leaves b
            // at 30.
            Assert.Equal(0, r.Lot(a.LotNo).Qty);
            Assert.Equal(30, r.Lot(b.LotNo).Qty);

            r.Company();
            await r.Ctx.Pp.DataManager.CancelProductRouteResult(res, "TEST");
            Assert.Equal(new decimal[] { 60, 80 }, new[] { a, b }.Select(x => r.Lot(x.LotNo).Qty));

            // Without a route item the moved lot stays in its warehouse.
            var c = r.NewLot(20);
            // No route item is passed here, so the moved lot c keeps WH-IN and only its Attr02
            // takes the step code.
            await r.Ctx.Pp.DataManager.CreateProductRouteResultNonWorkOrder(r.Master(20), new[] { r.Input(c, 20) }, false, r.Order.RouteMasterCode, r.Step.CodeValue);
            AssertLot(r.Lot(c.LotNo), 20, "WH-IN");
            Assert.Equal(r.Step.CodeValue, r.Lot(c.LotNo).Attr02);
        }

        [Theory]
        [InlineData("CreateProductRouteResult")]
        [InlineData("CreateProductRouteResult_JGT")]
        [InlineData("CreateProductRouteResultNonWorkOrder")]
        [InlineData("CreateProductRouteResult_JGT2")]
        public async Task MixResults_DrawEachDefectTypeFromWhatTheBoxesAndEarlierTypesLeftLinkEachMovementToItsLineAndCancel(string method)
        {
            // Inputs: a 40, b 40 and c 30, for 50 good in a box of 50 plus 20 of B1 and 20 of B2,
            // which needs 90. a and b are emptied and c gives 10, leaving 20. Each of the four
            // create methods must give the same outcome.
            var r = new Route(db.ConnectionString);
            var a = r.NewLot(40);
            var b = r.NewLot(40);
            var c = r.NewLot(30);
            b.BadTypeCode = "B0"; // a lot with a defect code is read afresh by each movement
            await r.Ctx.St.ItemStockMaster.OnlyEntityUpdate(b);
            r.Company();
            var component = r.Component();
            // 500 units of the component cover the _JGT2 branch, whose BOM needs 1 unit per unit
            // made.
            r.NewLot(500, "WH-MAT", component);
            var inputs = new[] { r.Input(a, 0), r.Input(b, 0), r.Input(c, 0) };
            var bad = new[] { r.Bad("B1", 20), r.Bad("B2", 20) };
            var dm = r.Ctx.Pp.DataManager;

            var res = method switch
            {
                "CreateProductRouteResult" => await dm.CreateProductRouteResult(r.Master(50, 40), inputs, true, r.Order.RouteMasterCode, r.Step.CodeValue, 50, bad),
                "CreateProductRouteResult_JGT" => await dm.CreateProductRouteResult_JGT(r.Master(50, 40), inputs, true, r.Order.RouteMasterCode, r.Step.CodeValue, 50, bad),
                "CreateProductRouteResultNonWorkOrder" => await dm.CreateProductRouteResultNonWorkOrder(r.Master(50, 40), inputs, true, r.Order.RouteMasterCode, r.Step.CodeValue, 50, bad, r.Step),
                _ => await dm.CreateProductRouteResult_JGT2(r.Master(50, 40), inputs, true, r.Order.RouteMasterCode, r.Step.CodeValue, r.Bom(component, 1), "WH-MAT", 50, bad),
            };

            var details = r.Details(res);
            // No detail line may carry a zero quantity, even where a defect type's draw crosses
            // from one input lot to the next.
            Assert.DoesNotContain(details, d => d.Qty == 0);
            // The target lots, grouped by ToLotNo, must hold 50 (the box), 20 (B1) and 20 (B2).
            Assert.Equal(new decimal[] { 50, 20, 20 }, details.GroupBy(d => d.ToLotNo).Select(g => r.Lot(g.Key).Qty));
            Assert.Equal(new decimal[] { 0, 0, 20 }, new[] { a, b, c }.Select(x => r.Lot(x.LotNo).Qty));
            var full = dm.GetProductRouteResultMasterFullInfo(res.PrmID);
            // Each detail's Qty must equal the SdCode 25 history linked to that detail. Across all
            // details exactly three SdCode 15 rows are expected, one for each new lot.
            Assert.All(full.DetailItems, d => Assert.Equal(d.Qty, d.StockHistoryItems.Where(h => h.SdCode == "25").Sum(h => h.Qty)));
            Assert.Equal(3, full.DetailItems.Sum(d => d.StockHistoryItems.Count(h => h.SdCode == "15")));

            await dm.CancelProductRouteResult(res, "TEST");

            // After the cancel, all three inputs are back at 40, 40 and 30.
            Assert.Equal(new decimal[] { 40, 40, 30 }, new[] { a, b, c }.Select(x => r.Lot(x.LotNo).Qty));
        }

        [Fact]
        public async Task CreateProductRouteSimpleResult_NumbersAndStoresTheMasterOnly()
        {
            var r = new Route(db.ConnectionString);

            // Takes no input lines, so only the numbered master is stored, with no details.
            var res = await r.Ctx.Pp.DataManager.CreateProductRouteSimpleResult(r.Master(10), null, false, r.Step);

            var stored = r.Ctx.Pp.ProductRouteResultMaster.SetFilter(x => x.PrmID, FilterTypes.Equle, res.PrmID).GetOnlyItems().Single();
            Assert.StartsWith("PRM", stored.PrmNo);
            Assert.Equal(r.Order.ProdID, stored.ProdID);
            Assert.Empty(r.Details(res));
        }

        [Fact]
        public async Task CreateProductRouteResult2_MakesALotPerBoxAndPerBadTypeFromTheBomOldestFirst()
        {
            var r = new Route(db.ConnectionString);
            var component = r.Component();
            var m1 = r.NewLot(70, "WH-MAT", component);
            var m2 = r.NewLot(50, "WH-MAT", component);

            // No input lots. The 55 made (50 good in boxes of 30, plus 5 B1) use 110 of the
            // component at 2 each. That empties m1 (70), the lot created first, then takes 40 from
            // m2, leaving 10.
            var res = await r.Ctx.Pp.DataManager.CreateProductRouteResult2(r.Master(50, 5), null, r.Bom(component, 2), "WH-MAT", r.Order.RouteMasterCode, r.Step.CodeValue, 30, new[] { r.Bad("B1", 5) });

            var details = r.Details(res);
            // Three detail numbers are expected: boxes of 30 and 20, and the bad lot of 5.
            Assert.Equal(3, details.Select(d => d.PrdNo).Distinct().Count());
            Assert.Equal(new decimal[] { 30, 20 }, details.Where(d => !d.IsBadLot).Select(d => r.Lot(d.ToLotNo).Qty));
            AssertLot(r.Lot(details.Single(d => d.IsBadLot).ToLotNo), 5, "WH-BAD");
            Assert.Equal(0, r.Lot(m1.LotNo).Qty);
            Assert.Equal(10, r.Lot(m2.LotNo).Qty);
        }

        [Fact]
        public async Task CreateProductRouteResult2_CompanyIdPelvirexTakesTheBomLotsByRouteStepDescending()
        {
            var r = new Route(db.ConnectionString);
            var component = r.Component();
            var m1 = r.NewLot(70, "WH-MAT", component);
            var m2 = r.NewLot(70, "WH-MAT", component);
            // Gives the two component lots step codes A and B in Attr02.
            foreach (var (lot, step) in new[] { (m1, "A"), (m2, "B") })
            {
                var row = r.Lot(lot.LotNo);
                row.Attr02 = step;
                await r.Ctx.St.ItemStockMaster.OnlyEntityUpdate(row);
            }
            // The T1000 CompanyID setting is deleted in the finally block, so other tests sharing
            // the database do not read PELVIREX.
            var setting = TestData.Code(r.Ctx, "T1000", "COMMON", "CompanyID", c => c.CodeAttr01 = "PELVIREX");
            try
            {
                await r.Ctx.Pp.DataManager.CreateProductRouteResult2(r.Master(30), null, r.Bom(component, 1), "WH-MAT", r.Order.RouteMasterCode, r.Step.CodeValue);
            }
            finally
            {
                await r.Ctx.Bs.GroupCodeItem.OnlyEntityDelete(setting);
            }

            // With that setting, the 30 units are taken from m2 (step B), which drops from 70 to
            // 40, while m1 (step A) stays at 70.
            Assert.Equal(70, r.Lot(m1.LotNo).Qty);
            Assert.Equal(40, r.Lot(m2.LotNo).Qty);
        }

        [Fact]
        public async Task CreateProductRouteResultWithCreateStock_ReceivesTheWholeQuantityIntoOneNewLot()
        {
            var r = new Route(db.ConnectionString);

            // Receives the master's 25 into one new lot, numbered with the master's PrmNo and
            // suffix -01, with no input lots taken.
            var res = await r.Ctx.Pp.DataManager.CreateProductRouteResultWithCreateStock(r.Master(25), r.Order.RouteMasterCode, r.Item.ItemAttr03, r.Order.RouteMasterCode, r.Step.CodeValue, "TEST");

            var detail = r.Details(res).Single();
            Assert.Equal($"{res.PrmNo}-01", detail.PrdNo);
            var lot = r.Lot(detail.ToLotNo);
            AssertLot(lot, 25, "WH-GOOD");
            Assert.Equal(r.Step.CodeValue, lot.Attr02);
            // A single SdCode 15 history row of 25 records the receipt.
            Assert.Equal(25, r.History(res.AddActCode).Single(h => h.SdCode == "15").Qty);
        }

        [Fact]
        public async Task CreateProductRoute_NestedInTheCallersTransactionLeavesTheCommitToTheCaller()
        {
            var r = new Route(db.ConnectionString);
            var a = r.NewLot(40);
            var component = r.Component();
            r.NewLot(50, "WH-MAT", component);
            var bom = r.Bom(component, 1);

            // The caller opens the transaction before both create calls. Afterwards it must still
            // be open, so the calls did not commit it, and the rollback undoes both.
            r.Ctx.Dac.BeginTran();
            await r.Ctx.Pp.DataManager.CreateProductRouteResult(r.Master(40), new[] { r.Input(a, 40) }, false, r.Order.RouteMasterCode, r.Step.CodeValue);
            await r.Ctx.Pp.DataManager.CreateProductRouteResult2(r.Master(10), null, bom, "WH-MAT", r.Order.RouteMasterCode, r.Step.CodeValue);
            Assert.True(r.Ctx.Dac.IsBeginTran());
            r.Ctx.Dac.RollBack();

            // After the rollback lot a is back to 40 in WH-IN, and no result master remains for
            // the order.
            AssertLot(r.Lot(a.LotNo), 40, "WH-IN");
            Assert.Empty(r.Ctx.Pp.ProductRouteResultMaster.SetFilter(x => x.ProdID, FilterTypes.Equle, r.Order.ProdID).GetOnlyItems());
        }

        [Fact]
        public async Task CancelProductRouteResult_PutsTheInputsBackReversesTheGoldAndRecountsTheOrder()
        {
            var r = new Route(db.ConnectionString);
            var company = r.Company();
            // Company CodeAttr15 is set to Y before the results are made.
            company.CodeAttr15 = "Y";
            await r.Ctx.Bs.GroupCodeItem.OnlyEntityUpdate(company);
            var a = r.NewLot(40);
            var b = r.NewLot(50);
            var gold = TestData.Item(r.Ctx, "G" + Guid.NewGuid().ToString("N").Substring(0, 6), i => i.ItemAttr04 = "1000");
            var goldLot = r.NewLot(8, "WH-GOLD", gold);
            // A first result of 30 is kept and not cancelled. With the 100 ordered, the order's
            // remaining quantity after the cancel must be 100 − 30 = 70.
            var kept = await r.Ctx.Pp.DataManager.CreateProductRouteResult(r.Master(30), new[] { r.Input(r.NewLot(30), 30) }, false, r.Order.RouteMasterCode, r.Step.CodeValue);
            var res = await r.Ctx.Pp.DataManager.CreateProductRouteResult(r.Master(50, 10), new[] { r.Input(a, 30, r.Bad("B1", 10)), r.Input(b, 20) }, false, r.Order.RouteMasterCode, r.Step.CodeValue);
            // Takes 5 of the 8 gold units under the same act code as the result, so the cancel is
            // expected to return them and bring the gold lot back to 8.
            await r.Ctx.Pp.DataManager.BFStockOutUpdateWithItemCode(gold, "WH-GOLD", 5, res.AddActCode, r.Lot(a.LotNo));
            var toLots = r.Details(res).Select(d => d.ToLotNo).ToList();

            await r.Ctx.Pp.DataManager.CancelProductRouteResult(r.Ctx.Pp.DataManager.GetProductRouteResultMasterFullInfo(res.PrmID), "TEST");

            AssertLot(r.Lot(a.LotNo), 40, "WH-IN");
            AssertLot(r.Lot(b.LotNo), 50, "WH-IN");
            // Lot a was moved whole, so its own lot number is among the targets and is skipped.
            // Every other target lot must be emptied to 0.
            Assert.All(toLots.Where(l => l != a.LotNo), l => Assert.Equal(0, r.Lot(l).Qty));
            Assert.Equal(8, r.Lot(goldLot.LotNo).Qty);
            Assert.True(r.Ctx.Pp.ProductRouteResultMaster.SetFilter(x => x.PrmID, FilterTypes.Equle, res.PrmID).GetOnlyItems().Single().IsRemove);
            // The cancelled master and details stay stored, flagged IsRemove true and IsUse false.
            Assert.All(r.Details(res), d => Assert.Equal((true, false), (d.IsRemove, d.IsUse)));
            Assert.Equal(100 - kept.GoodQty, r.Ctx.Pp.ProductRouteOrderDetail.SetFilter(x => x.ProdID, FilterTypes.Equle, r.Order.ProdID).GetOnlyItems().Single().ProdOrderLeftQty);
            // Cancelling the same result a second time must throw InvalidOperationException.
            await Assert.ThrowsAsync<InvalidOperationException>(() => r.Ctx.Pp.DataManager.CancelProductRouteResult(res, "TEST"));
        }

        [Fact]
        public async Task CancelProductRouteResult_OfBoxesMadeFromTheBomReturnsTheComponentsOnce()
        {
            var r = new Route(db.ConnectionString);
            var component = r.Component();
            var m1 = r.NewLot(30, "WH-MAT", component);
            var m2 = r.NewLot(20, "WH-MAT", component);
            // 20 made at 2 each needs 40: all 30 of m1 and 10 of m2, split into two boxes of 10.
            var res = await r.Ctx.Pp.DataManager.CreateProductRouteResult2(r.Master(20), null, r.Bom(component, 2), "WH-MAT", r.Order.RouteMasterCode, r.Step.CodeValue, 10);
            var lots = r.Details(res).Select(d => d.ToLotNo).ToList();
            r.Company();

            await r.Ctx.Pp.DataManager.CancelProductRouteResult(res, "TEST");

            // Both component lots come back to exactly 30 and 20 after the cancel, not more, and
            // both boxes are emptied.
            Assert.Equal(new decimal[] { 30, 20 }, new[] { m1, m2 }.Select(x => r.Lot(x.LotNo).Qty));
            Assert.Equal(new decimal[] { 0, 0 }, lots.Select(x => r.Lot(x).Qty));
        }

        [Fact]
        public async Task GetRouteResults_ReadTheMasterWithItsHistoryAndMergeTheDetailsByTargetLot()
        {
            var r = new Route(db.ConnectionString);
            // A mix of 60 + 80 for 100 good with no box size. Both inputs feed one target lot.
            var res = await r.Ctx.Pp.DataManager.CreateProductRouteResult(r.Master(100), new[] { r.Input(r.NewLot(60), 0), r.Input(r.NewLot(80), 0) }, true, r.Order.RouteMasterCode, r.Step.CodeValue);

            var full = r.Ctx.Pp.DataManager.GetProductRouteResultMasterFullInfo(res.PrmID);
            var merged = r.Ctx.Pp.DataManager.GetRouteResultDetailItems(full).ToList();

            Assert.Equal(res.PrmNo, full.PrmNo);
            Assert.Equal(2, full.DetailItems.Count());
            // The master's history has one SdCode 15 row for the new lot and two SdCode 25 rows,
            // one per input.
            Assert.Equal(new[] { "15", "25", "25" }, full.StockHistoryItems.Select(h => h.SdCode).OrderBy(x => x));
            Assert.Equal(new[] { "15", "25" }, full.DetailItems.First().StockHistoryItems.Select(h => h.SdCode).OrderBy(x => x));
            var line = Assert.Single(merged);
            // GetRouteResultDetailItems merges the two details by target lot into one line: Qty
            // 100, and LotQty 140 (60 + 80).
            Assert.Equal((100m, 140m), (line.Qty, line.LotQty));
        }

        [Fact]
        public async Task Pp2CancelProductResult_TakesTheAssembledLotOutReturnsTheComponentsAndRefusesASecondCancel()
        {
            var ctx = new DbContext(db.ConnectionString);
            var product = TestData.Item(ctx, "A" + Guid.NewGuid().ToString("N").Substring(0, 6), i => i.WhCode = "WH-GOOD");
            var component = TestData.Item(ctx, "C" + Guid.NewGuid().ToString("N").Substring(0, 6));
            var compLot = TestData.Lot(ctx, component, "WH-MAT", 30);
            var act = Guid.NewGuid().ToString().ToUpper();
            // Builds a ProductResultMaster2 result by hand: a master, one detail of 4, and a new
            // product lot made from that detail.
            var master = await ctx.Pp2.ProductResultMaster2.OnlyEntityInsert(new ProductResultMaster2 { PmNo = "PM2-1", PmDate = DateTime.Today, ItemID = product.ItemID, ItemCode = product.ItemCode, AddActCode = act });
            var detail = await ctx.Pp2.ProductResultDetail2.OnlyEntityInsert(new ProductResultDetail2 { PmID = master.PmID, PdNo = "PM2-1-01", ItemID = product.ItemID, ItemCode = product.ItemCode, Qty = 4, ComCode = TestData.Com, DivCode = TestData.Div });
            detail.MasterItem = master; detail.Item = product;
            var newLot = ctx.St.DataManager.CreateStockItem(detail);
            // Line type 10 brings the 4 into the new lot with SdCode 16. Line type 20 takes 12
            // from the 30 component lot with SdCode 26, under the master's act code.
            var lines = new[] { ("10", newLot.LotNo, 4m), ("20", compLot.LotNo, 12m) };
            foreach (var (type, lotNo, qty) in lines)
            {
                var line = await ctx.Pp2.ProductResultDetail2Stock.OnlyEntityInsert(new ProductResultDetail2Stock { PmID = master.PmID, PdID = detail.PdID, InOutType = type, LotNo = lotNo, Qty = qty });
                line.MasterItem = master; line.DetailItem = detail;
                await ctx.St.DataManager.StockInOutUpdate(type == "10" ? newLot : compLot, type == "10" ? "16" : "26", qty, act, line);
            }

            // The cancel must empty the product lot, return the component lot to 30, and flag the
            // stock lines, the detail and the master as removed and unused.
            await ctx.Pp2.DataManager.CancelProductResult(master.PmID, "TEST");

            Assert.Equal(0, ctx.St.ItemStockMaster.SetFilter(x => x.LotNo, FilterTypes.Equle, newLot.LotNo).GetOnlyItems().Single().Qty);
            Assert.Equal(30, ctx.St.ItemStockMaster.SetFilter(x => x.LotNo, FilterTypes.Equle, compLot.LotNo).GetOnlyItems().Single().Qty);
            Assert.All(ctx.Pp2.ProductResultDetail2Stock.SetFilter(x => x.PmID, FilterTypes.Equle, master.PmID).GetOnlyItems(), s => Assert.Equal((true, false), (s.IsRemove, s.IsUse)));
            Assert.Equal((true, false), ctx.Pp2.ProductResultDetail2.SetFilter(x => x.PmID, FilterTypes.Equle, master.PmID).GetOnlyItems().Select(d => (d.IsRemove, d.IsUse)).Single());
            var stored = ctx.Pp2.ProductResultMaster2.SetFilter(x => x.PmID, FilterTypes.Equle, master.PmID).GetOnlyItems().Single();
            Assert.Equal((true, false), (stored.IsRemove, stored.IsUse));
            // The cancel's own history, under RemoveActCode, must hold one C16 and one C26 row.
            Assert.Equal(new[] { "C16", "C26" }, ctx.St.ItemStockHistory.SetFilter(x => x.ActCode, FilterTypes.Equle, stored.RemoveActCode).GetOnlyItems().Select(h => h.SdCode).OrderBy(x => x));
            // A second cancel of the same master must throw.
            await Assert.ThrowsAsync<Exception>(() => ctx.Pp2.DataManager.CancelProductResult(master.PmID, "TEST"));
        }
    }
}
