/*
 * Exercises the Mm data manager of DbContext against the per-class database from DatabaseFixture.
 * The areas covered are item masters and their histories, BOM and route walks, producible
 * quantities, stock-in and stock-out documents, process issue and receipt through a subcontractor,
 * and pallets. Each test builds its own items, route steps and lots through TestData and the
 * helpers in the first region, then calls a manager method. It then reads rows back through
 * repositories to check quantities, warehouses, route attributes and the codes written to
 * ItemStockHistory. Item codes carry a per-test prefix, which keeps each test's rows apart in the
 * shared database.
 */
using System;
using System.Collections.Generic;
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
    public class MmTests : IClassFixture<DatabaseFixture>
    {
        readonly DatabaseFixture db;

        public MmTests(DatabaseFixture db)
        {
            this.db = db;
        }

        /// <summary>
        /// Each call gives a new context on the class's shared database.
        /// </summary>
        DbContext Open() => new DbContext(db.ConnectionString);

        #region area helpers
        /// <summary>
        /// Inserts a BOM line from parent to child that needs requirements units of the child per
        /// parent. The removed flag sets IsRemove, so tests can show that walks skip the line.
        /// Values are assigned by property name through TestData.Set.
        /// </summary>
        static BomMaster Bom(DbContext c, ItemMaster parent, ItemMaster child, decimal requirements, bool removed = false)
        {
            var bom = TestData.Set(new BomMaster(), ("ComCode", TestData.Com), ("DivCode", TestData.Div), ("ParentItemID", parent.ItemID),
                ("ParentItemCode", parent.ItemCode), ("ItemID", child.ItemID), ("ItemCode", child.ItemCode),
                ("Requirements", requirements), ("IsUse", (bool?)true), ("IsRemove", (bool?)removed));
            return c.Mm.BomMaster.OnlyEntityInsert(bom).Result;
        }

        /// <summary>
        /// Adds an M0081 group code row for one route step. CodeAttr01 holds the route, CodeAttr02
        /// its sequence, and CodeAttr12 starts as "true". The set callback runs last, so a caller
        /// can override any of these, as RW-90 does with CodeAttr12.
        /// </summary>
        static GroupCodeItem Step(DbContext c, string route, string step, string seq, Action<GroupCodeItem> set = null)
        {
            return TestData.Code(c, "M0081", step, set: x => { x.CodeAttr01 = route; x.CodeAttr02 = seq; x.CodeAttr12 = "true"; set?.Invoke(x); });
        }

        /// <summary>A received lot, then placed on a route step and at a subcontractor as a process issue leaves it.</summary>
        static ItemStockMaster Lot(DbContext c, ItemMaster item, string wh, decimal qty, string route = null, string step = null, string cust = null, int fifo = 0)
        {
            // The lot is first received through TestData.Lot, and only then given its route step
            // and subcontractor fields and saved again with OnlyEntityUpdate.
            var lot = TestData.Lot(c, item, wh, qty);
            lot.Attr01 = route;
            lot.Attr02 = step;
            lot.Attr03 = cust;
            // FifoIndex1 is written only for a positive fifo, so the default of 0 keeps whatever
            // value the receipt gave.
            if (fifo > 0) lot.FifoIndex1 = fifo;
            return c.St.ItemStockMaster.OnlyEntityUpdate(lot).Result;
        }

        /// <summary>
        /// Single throws when the lot number matches no row or several rows, so each read of a lot
        /// also checks that the lot number is unique.
        /// </summary>
        static ItemStockMaster Stock(DbContext c, string lotNo)
        {
            return c.St.ItemStockMaster.SetFilter(x => x.LotNo, FilterTypes.Equle, lotNo).GetOnlyItems().Single();
        }

        /// <summary>
        /// Returns a lot's history rows in the order the repository gives them; tests compare their
        /// SdCode sequences.
        /// </summary>
        static List<ItemStockHistory> History(DbContext c, string lotNo)
        {
            return c.St.ItemStockHistory.SetFilter(x => x.LotNo, FilterTypes.Equle, lotNo).GetOnlyItems().ToList();
        }

        static ItemStockInDetail InLine(ItemMaster item, decimal qty, string wh = "W1")
        {
            // Lines come from a standalone repository's NewItem and are never stored here; the
            // manager under test saves them. The warehouse defaults to W1.
            var line = new EntityRepository<ItemStockInDetail>().NewItem();
            line.Item = item;
            line.ItemID = item.ItemID;
            line.ItemCode = item.ItemCode;
            line.ComCode = TestData.Com;
            line.DivCode = TestData.Div;
            line.Qty = qty;
            line.WhCode = wh;
            return line;
        }

        /// <summary>
        /// Builds an unsaved stock-in header for the test company and division, dated today and in
        /// use.
        /// </summary>
        static ItemStockInMaster InMaster(DbContext c, string cust = "C1")
        {
            var master = c.Mm.ItemStockInMaster.NewItem();
            master.ComCode = TestData.Com;
            master.DivCode = TestData.Div;
            master.CustCode = cust;
            master.StockDate = DateTime.Today;
            master.IsUse = true;
            return master;
        }

        /// <summary>
        /// Builds an unsaved stock-out header for the test company and division; unlike the
        /// stock-in header it sets no date.
        /// </summary>
        static ItemStockOutMaster OutMaster(DbContext c, string cust = "C1")
        {
            var master = c.Mm.ItemStockOutMaster.NewItem();
            master.ComCode = TestData.Com; master.DivCode = TestData.Div; master.CustCode = cust;
            master.IsUse = true;
            return master;
        }

        /// <summary>
        /// Builds an issue line that takes qty from the given lot. Item and StockItem are set as
        /// objects, not only as ids.
        /// </summary>
        static ItemStockOutDetail OutLine(ItemMaster item, ItemStockMaster lot, decimal qty)
        {
            var line = new EntityRepository<ItemStockOutDetail>().NewItem();
            line.Item = item; line.StockItem = lot;
            line.LotNo = lot.LotNo;
            line.Qty = qty;
            return line;
        }

        /// <summary>
        /// Wraps rows in a new in-memory EntityRepository, the collection type that the document
        /// save methods take.
        /// </summary>
        static EntityRepository<T> Rows<T>(params T[] rows) where T : class, new()
        {
            var repository = new EntityRepository<T>();
            foreach (var row in rows) repository.Add(row);
            return repository;
        }
        #endregion

        #region item masters, prices, drawings
        [Fact]
        public void AddItemMasterHistory_WritesASnapshotOfTheItemAtItsVersion()
        {
            var c = Open();
            var item = TestData.Item(c, "H-1", x => { x.Version = 3; x.ItemSpec = "10x20"; x.CreateDate = DateTime.Today; x.UpdateDate = DateTime.Now; });

            // The history row copies the item as it stands, including Version 3 and its spec.
            var history = c.Mm.DataManager.AddItemMasterHistory(item);

            var stored = c.Mm.ItemMasterHistory.SetFilter(x => x.ItemID, FilterTypes.Equle, item.ItemID).GetOnlyItems().Single();
            Assert.Equal(stored.ItemID, history.ItemID);
            Assert.Equal((3, "H-1", "10x20"), (stored.Version, stored.ItemCode, stored.ItemSpec));
        }

        [Fact]
        public void InsertOrUpdateItemMaster_SavesAndCreateItemMasterToCopy_GivesAnUnsavedCopyOfTheSetup()
        {
            var c = Open();
            var item = c.Mm.ItemMaster.NewItem();
            item.ComCode = TestData.Com; item.DivCode = TestData.Div; item.ItemCode = "IM-1"; item.ItemName = "Plate";
            item.ItemUnit = "KG"; item.WhCode = "W1"; item.ItemAttr02 = "R1"; item.ItemSePrice = 12.5m;
            // The first call inserts the new item and the second updates it, because the item is
            // stored by then.
            Assert.True(c.Mm.DataManager.InsertOrUpdateItemMaster(item).Result);
            item.ItemName = "Plate 2";
            Assert.True(c.Mm.DataManager.InsertOrUpdateItemMaster(item).Result);

            // The copy is a new unsaved item that keeps unit, warehouse, route, selling price and
            // IsUse true, but has no ItemCode. The stored copy below also has a null ItemName.
            var copy = c.Mm.DataManager.CreateItemMasterToCopy(item);
            Assert.True(copy.__IsNew);
            Assert.Equal(("KG", "W1", "R1", 12.5m, true), (copy.ItemUnit, copy.WhCode, copy.ItemAttr02, copy.ItemSePrice, copy.IsUse.Value));
            Assert.Null(copy.ItemCode);
            copy.ItemCode = "IM-2";
            Assert.True(c.Mm.DataManager.InsertOrUpdateItemMaster(copy).Result);

            var stored = c.Mm.ItemMaster.SetFilter(x => x.ItemCode, FilterTypes.In, new[] { "IM-1", "IM-2" }).GetOnlyItems().ToList();
            // The expected order assumes that IM-1, inserted first, comes back first.
            Assert.Equal(new[] { "Plate 2", null }, stored.Select(x => x.ItemName));
            Assert.Equal("W1", stored[1].WhCode);
            // A null item returns false instead of throwing, and no transaction is left open
            // afterwards.
            Assert.False(c.Mm.DataManager.InsertOrUpdateItemMaster(null).Result);
            Assert.False(c.Dac.IsBeginTran());
        }

        [Fact]
        public void InsertOrUpdateCustomerPrice_KeepsOneHistoryRowPerVersion()
        {
            var c = Open();
            var price = c.Mm.ItemCustomerPrice.NewItem();
            price.ComCode = TestData.Com; price.DivCode = TestData.Div; price.CustCode = "CP-1"; price.ItemCode = "CP-ITEM";
            price.SellPrice = 100m;
            // Each save bumps Version and writes one history row. Two saves therefore give version
            // 2, with history rows (1, 100) and (2, 120).
            Assert.True(c.Mm.DataManager.InsertOrUpdateCustomerPrice(price).Result);
            price.SellPrice = 120m;
            Assert.True(c.Mm.DataManager.InsertOrUpdateCustomerPrice(price).Result);

            var stored = c.Mm.ItemCustomerPrice.SetFilter(x => x.CustCode, FilterTypes.Equle, "CP-1").GetOnlyItems().Single();
            Assert.Equal((2, 120m), (stored.Version, stored.SellPrice));
            var history = c.Mm.ItemCustomerPriceHistory.SetFilter(x => x.IcpID, FilterTypes.Equle, stored.IcpID).GetOnlyItems();
            Assert.Equal(new[] { (1, 100m), (2, 120m) }, history.Select(x => (x.Version, x.SellPrice)));
        }

        [Fact]
        public void InsertOrUpdateItemMasterContents_StoresTheFileBytesWithTheRowAndItsHistory()
        {
            var c = Open();
            var file = c.Mm.ItemMasterContents.NewItem();
            file.ComCode = TestData.Com; file.DivCode = TestData.Div; file.ItemCode = "DRW-1"; file.FileName = "plate.pdf";
            var bytes = new byte[] { 1, 2, 3, 250 };

            // The file bytes are passed with the call, not on the entity. The raw SELECTs below
            // confirm that both tables hold the same four bytes.
            Assert.True(c.Mm.DataManager.InsertOrUpdateItemMasterContents(file, bytes).Result);

            var history = c.Mm.ItemMasterContentsHistory.SetFilter(x => x.ImcID, FilterTypes.Equle, file.ImcID).GetOnlyItems().Single();
            Assert.Equal((1, "plate.pdf"), (history.Version, history.FileName));
            // ClearParameter drops any parameters that an earlier command left on the shared Dac
            // before @ID is added.
            c.Dac.ClearParameter();
            c.Dac.CommandText = "SELECT CONTENTS FROM [MM].[ITEMMASTERCONTENTS] WHERE IMCID = @ID";
            c.Dac.AddParameter("@ID", file.ImcID);
            Assert.Equal(bytes, (byte[])c.Dac.ExecuteScalar());
            c.Dac.CommandText = "SELECT CONTENTS FROM [MM].[ITEMMASTERCONTENTSHISTORY] WHERE IMCHID = @ID";
            c.Dac.AddParameter("@ID", history.ImchID);
            Assert.Equal(bytes, (byte[])c.Dac.ExecuteScalar());
        }
        #endregion

        #region BOM, routes, producible quantities
        [Fact]
        public void BomWalks_ListPartsAndWhereUsedLevelByLevel()
        {
            var c = Open();
            var a = TestData.Item(c, "B-A");
            var b = TestData.Item(c, "B-B");
            var d = TestData.Item(c, "B-D");
            var e = TestData.Item(c, "B-E");
            // The tree is: A needs 2 of B and 1 of E, B needs 3 of D, and there is a removed line
            // from A to X.
            Bom(c, a, b, 2);
            Bom(c, b, d, 3);
            Bom(c, a, e, 1);
            Bom(c, a, TestData.Item(c, "B-X"), 1, removed: true);

            // The walk is depth-first with levels, so B's child D at level 2 comes before A's
            // second child E, and X is skipped. Get_Lv1_BomMaster returns A's two direct lines.
            var parts = c.Mm.DataManager.GetItemMasterWithBomMaster(a).ToList();
            Assert.Equal(new[] { ("B-A", 0), ("B-B", 1), ("B-D", 2), ("B-E", 1) }, parts.Select(x => (x.Item.ItemCode, x.DisplayLevel)));
            Assert.Equal(2, c.Mm.DataManager.Get_Lv1_BomMaster(a).Count());

            // The reverse walk starts at D and climbs: level 0 is D itself, then its parents B and
            // A. Only level 0 is read from Item; the other levels are read from ParentItem.
            var usedIn = c.Mm.DataManager.GetItemMasterWithBomMasterReverse(d).ToList();
            Assert.Equal(new[] { (0, "B-D"), (1, "B-B"), (2, "B-A") }, usedIn.Select(x => (x.DisplayLevel, x.DisplayLevel == 0 ? x.Item.ItemCode : x.ParentItem.ItemCode)));
            Assert.Single(c.Mm.DataManager.Get_Lv1_BomMasterReverse(d));
        }

        [Fact]
        public void BomWalk_RefusesABomThatLoopsBack()
        {
            var c = Open();
            var a = TestData.Item(c, "L-A");
            var b = TestData.Item(c, "L-B");
            Bom(c, a, b, 1);
            // A and B each list the other as a part, so the downward walk must throw instead of
            // recursing forever.
            Bom(c, b, a, 1);

            Assert.Throws<Exception>(() => c.Mm.DataManager.GetItemMasterWithBomMaster(a));
        }

        [Fact]
        public void SimulationBomWalks_ListPartsAndWhereUsed()
        {
            var c = Open();
            var a = TestData.Item(c, "SB-A");
            var b = TestData.Item(c, "SB-B");
            var d = TestData.Item(c, "SB-D");
            // Builds the same kind of chain through SimulBomMaster, checked with the methods whose
            // names end in 2.
            SimulBom(c, a, b);
            SimulBom(c, b, d);

            Assert.Equal(new[] { "SB-A", "SB-B", "SB-D" }, c.Mm.DataManager.GetItemMasterWithBomMaster2(a).Select(x => x.Item.ItemCode));
            Assert.Single(c.Mm.DataManager.Get_Lv1_BomMaster2(a));
            Assert.Equal(new[] { "SB-D", "SB-B", "SB-A" }, c.Mm.DataManager.GetItemMasterWithBomMasterReverse2(d)
                .Select((x, i) => i == 0 ? x.Item.ItemCode : x.ParentItem.ItemCode));
            Assert.Single(c.Mm.DataManager.Get_Lv1_BomMasterReverse2(d));
        }

        static SimulBomMaster SimulBom(DbContext c, ItemMaster parent, ItemMaster child)
        {
            // Simulation BOM lines are set with ids only, without item codes or requirements.
            var bom = TestData.Set(new SimulBomMaster(), ("ComCode", TestData.Com), ("DivCode", TestData.Div), ("ParentItemID", parent.ItemID),
                ("ItemID", child.ItemID), ("IsUse", (bool?)true), ("IsRemove", (bool?)false));
            return c.Mm.SimulBomMaster.OnlyEntityInsert(bom).Result;
        }

        [Fact]
        public void RouteLookUps_ReadTheStepsAndTheRouteBomOfAnItem()
        {
            var c = Open();
            // RL-H has sequence 0 and no CodeAttr03, and it does not appear in the steps listed
            // for route RL below.
            Step(c, "RL", "RL-H", "0");
            Step(c, "RL", "RL-10", "1", x => { x.CodeAttr03 = "true"; x.CodeAttr10 = "false"; });
            Step(c, "RL", "RL-20", "2", x => { x.CodeAttr03 = "true"; x.CodeAttr10 = "true"; });
            var parent = TestData.Item(c, "RL-P", x => x.ItemAttr02 = "RL");
            var child = TestData.Item(c, "RL-C");
            // Only step RL-10 has a route BOM line, 2 of the child per parent.
            c.Mm.BomRouteMaster.OnlyEntityInsert(new BomRouteMaster { ParentItemID = parent.ItemID, ItemID = child.ItemID, RouteMasterCode = "RL", RouteDetailCode = "RL-10", Requirements = 2 }).Wait();

            Assert.Equal(new[] { "RL-10", "RL-20" }, c.Mm.DataManager.GetRouteInfoWithItemMaster(parent).Result.Select(x => x.CodeValue));
            // The child has no route in ItemAttr02, so its route info is null rather than an empty
            // list.
            Assert.Null(c.Mm.DataManager.GetRouteInfoWithItemMaster(child).Result);
            Assert.Equal(child.ItemID, c.Mm.DataManager.GetRouteBomMaster(parent, "RL", "RL-10").Result.Single().ItemID);
            Assert.Empty(c.Mm.DataManager.GetRouteBomMaster(parent, "RL", "RL-20").Result);
            // An empty step code gives null, while a step that has no lines gives an empty list.
            Assert.Null(c.Mm.DataManager.GetRouteBomMaster(parent, "RL", "").Result);
            // GetRouteBomCount lists the steps of route RL that have route BOM lines, here only
            // RL-10.
            Assert.Equal("RL-10", c.Mm.DataManager.GetRouteBomCount("RL").Result.Single().CodeValue);
        }

        [Fact]
        public void GetProductionQty_DividesStockByTheBomRequirement()
        {
            var c = Open();
            var p1 = TestData.Item(c, "PQ-P1");
            var p2 = TestData.Item(c, "PQ-P2");
            var part = TestData.Item(c, "PQ-C");
            var single = TestData.Item(c, "PQ-S");
            // The part goes into P1 at 4 each and into P2 at 3 each; single goes only into P1, at
            // 4 each.
            Bom(c, p1, part, 4);
            Bom(c, p2, part, 3);
            Bom(c, p1, single, 4);

            // Trace: single has one parent, so 10.5 / 4 = 2.625 gives 2 whole parents. The part
            // with P2 given gives 10.5 / 3 = 3.5, so 3. The part without a parent has two BOM
            // parents and gives 0. P1, which is no item's part, also gives 0.
            Assert.Equal(2, c.Mm.DataManager.GetProductionQty(single, 10.5m).Result);
            Assert.Equal(3, c.Mm.DataManager.GetProductionQty(part, 10.5m, p2).Result);
            Assert.Equal(0, c.Mm.DataManager.GetProductionQty(part, 10.5m).Result);
            Assert.Equal(0, c.Mm.DataManager.GetProductionQty(p1, 10.5m).Result);
        }

        [Fact]
        public void GetProductionQtyWithRouting_CountsGoodStockAtTheStepOrInTheWarehouses()
        {
            var c = Open();
            var item = TestData.Item(c, "PR-A");
            // Two lots on step PR-10 hold 2.6 + 3 = 5.6, and the expected result is 6. The 50 on
            // step PR-20 are not counted.
            Lot(c, item, "W1", 2.6m, "R1", "PR-10");
            Lot(c, item, "W1", 3m, "R1", "PR-10");
            Lot(c, item, "W1", 50m, "R1", "PR-20");
            Assert.Equal(6, c.Mm.DataManager.GetProductionQtyWithRouting(item, "PR-10").Result);

            var parent = TestData.Item(c, "PR-P");
            // This route BOM line is keyed by item codes: 4 of PR-A per PR-P.
            c.Mm.BomRouteMaster.OnlyEntityInsert(new BomRouteMaster { ComCode = TestData.Com, DivCode = TestData.Div, ParentItemCode = "PR-P", ItemCode = "PR-A", Requirements = 4, IsUse = true, IsRemove = false }).Wait();
            Lot(c, item, "W2", 21m);
            // Trace: W2,W3 holds only the 21 in W2, and 21 / 4 = 5.25 gives 5. W1,W2 adds W1's 2.6
            // + 3 + 50, so 76.6 / 4 = 19.15 gives 19. Lots standing on route steps in W1 count
            // here.
            Assert.Equal(5, c.Mm.DataManager.GetProductionQtyWithRouting2(parent, "W2,W3").Result);
            Assert.Equal(19, c.Mm.DataManager.GetProductionQtyWithRouting2(parent, "W1,W2").Result);
        }

        [Fact]
        public void ItemStockQtyForAResultLine_ListsTheLotsInTheItemsOrTheSourceWarehouse()
        {
            var c = Open();
            var item = TestData.Item(c, "IS-A", x => x.WhCode = "W1");
            var home = Lot(c, item, "W1", 5m);
            var source = Lot(c, item, "W2", 7m);
            // The line names W2 as its source warehouse, while the item's own warehouse is W1.
            var line = new ProductResultDetail { ItemID = item.ItemID, Item = item, FrWhCode = "W2" };

            // Get_ItemStock_Qty reads lots in the item's warehouse, and GetItemStockQty reads
            // those in the line's FrWhCode.
            Assert.Equal(new[] { home.LotNo }, c.Mm.DataManager.Get_ItemStock_Qty(line).Select(x => x.LotNo));
            Assert.Equal(new[] { source.LotNo }, c.Mm.DataManager.GetItemStockQty(line).Select(x => x.LotNo));
        }
        #endregion

        #region stock-in documents
        [Fact]
        public void CreateStockInSave_NumbersTheDocumentSplitsBoxesAndCreatesOneLotPerLine()
        {
            var c = Open();
            var item = TestData.Item(c, "SI-A");
            // An empty order detail row gives both lines an IodID, whose StockInQty the save adds
            // to.
            var order = c.Mm.ItemOrderDetail.OnlyEntityInsert(new ItemOrderDetail()).Result;
            // 25 in lots of 10 across 3 boxes splits into lines of 10, 10 and 5. The unboxed 7
            // stays one line, which makes four lines and four lots.
            var boxed = InLine(item, 25m);
            boxed.ItemLotQty = 10m;
            boxed.ItemBoxQty = 3;
            boxed.IodID = order.IodID;
            var ordered = InLine(item, 7m);
            ordered.IodID = order.IodID;
            var master = InMaster(c);

            var lots = c.Mm.DataManager.CreateStockInSave(master, Rows(boxed, ordered), "U1").Result;

            Assert.StartsWith("SIN", master.SinNo);
            var lines = c.Mm.ItemStockInDetail.SetFilter(x => x.SinID, FilterTypes.Equle, master.SinID).GetOnlyItems().ToList();
            Assert.Equal(new[] { 10m, 10m, 5m, 7m }, lines.Select(x => x.Qty));
            // Line numbers are the document number followed by -01 to -04.
            Assert.Equal(Enumerable.Range(1, 4).Select(n => $"{master.SinNo}-0{n}"), lines.Select(x => x.SidNo));
            Assert.Equal(lines.Select(x => (x.LotNo, x.Qty)).OrderBy(x => x.LotNo), lots.Select(x => (x.LotNo, x.Qty)).OrderBy(x => x.LotNo));
            // Every lot lands in W1 with a single history row of code 110.
            Assert.All(lots, lot => Assert.Equal(("W1", "110"), (lot.WhCode, History(c, lot.LotNo).Single().SdCode)));
            // The order's received quantity is 25 + 7 = 32.
            Assert.Equal(32m, c.Mm.ItemOrderDetail.SetFilter(x => x.IodID, FilterTypes.Equle, order.IodID).GetOnlyItems().Single().StockInQty);
        }

        [Fact]
        public void CreateStockInSave_WithRouteOrders_OrdersEveryWorkOrderStepForTheLot()
        {
            var c = Open();
            Step(c, "RW", "RW-10", "1");
            Step(c, "RW", "RW-20", "2");
            // RW-90 overrides CodeAttr12 to "false", and the work order gets no step for it.
            Step(c, "RW", "RW-90", "3", x => x.CodeAttr12 = "false");
            var item = TestData.Item(c, "RW-A", x => x.ItemAttr02 = "RW");

            var lot = c.Mm.DataManager.CreateStockInSave(InMaster(c), Rows(InLine(item, 40m)), "U1", isUseRouteOrder: true).Result.Single();

            var order = c.Pp.ProductRouteOrderMaster.SetFilter(x => x.PromAttr01, FilterTypes.Equle, lot.LotNo).GetOnlyItems().Single();
            Assert.StartsWith("PROM", order.PromNo);
            // OrderQty 80 equals the lot's 40 times the two ordered steps. Each step orders 40
            // under the order number followed by -01 and -02.
            Assert.Equal(("RW", 80m, "90"), (order.RouteMasterCode, order.OrderQty, order.ShiftCode));
            var steps = c.Pp.ProductRouteOrderDetail.SetFilter(x => x.PromID, FilterTypes.Equle, order.PromID).GetOnlyItems();
            Assert.Equal(new[] { ("RW-10", 40m, order.PromNo + "-01"), ("RW-20", 40m, order.PromNo + "-02") }, steps.Select(x => (x.RouteDetailCode, x.ProdOrderQty, x.ProdNo)));
        }

        [Fact]
        public void CreateStockInSave_ResavedDocument_RebooksAChangedLineAndUnbooksARemovedOne()
        {
            var c = Open();
            var item = TestData.Item(c, "SR-A");
            var master = InMaster(c);
            var first = c.Mm.DataManager.CreateStockInSave(master, Rows(InLine(item, 10m), InLine(item, 5m)), "U1").Result;
            var rows = c.Mm.ItemStockInDetail.SetFilter(x => x.SinID, FilterTypes.Equle, master.SinID).GetDbSource().Result;
            // ModelRaiseEvent is called on the stored row before its Qty is edited, the same order
            // the pallet test uses before changing a detail row.
            rows[0].ModelRaiseEvent();
            rows[0].Qty = 8m;
            // The second line is flagged for removal rather than taken out of the list.
            rows[1].__IsRemove = true;

            c.Mm.DataManager.CreateStockInSave(master, rows, "U1").Wait();

            // Both original lots end at 0, and each one's history reads 110 then C110. The changed
            // line's lot is unbooked and a new lot of 8 is booked for it, and the removed line's
            // lot is unbooked.
            Assert.Equal(new[] { 0m, 0m }, first.Select(x => Stock(c, x.LotNo).Qty));
            Assert.Equal(new[] { "110", "C110" }, History(c, first[1].LotNo).Select(x => x.SdCode));
            var lines = c.Mm.ItemStockInDetail.SetFilter(x => x.SinID, FilterTypes.Equle, master.SinID).GetOnlyItems().ToList();
            Assert.Equal((8m, 8m), (lines[0].Qty, Stock(c, lines[0].LotNo).Qty));
            Assert.Equal(new[] { "110", "C110" }, History(c, first[0].LotNo).Select(x => x.SdCode));
            // The removed line stays stored, with IsRemove true.
            Assert.Equal(new bool?[] { false, true }, lines.Select(x => x.IsRemove));
        }

        [Fact]
        public void CreateStockInSave_RefusesAnEmptyBoxAndATestRunLeavesNoRows()
        {
            var c = Open();
            var item = TestData.Item(c, "SN-A");
            var boxed = InLine(item, 25m);
            // 25 in lots of 10 across 4 boxes leaves the fourth box with 0, and the save refuses
            // that with NO_QTY.
            boxed.ItemLotQty = 10m;
            boxed.ItemBoxQty = 4;
            var master = InMaster(c);

            var refused = Assert.Throws<AggregateException>(() => c.Mm.DataManager.CreateStockInSave(master, Rows(boxed), "U1").Wait());
            Assert.Equal("NO_QTY", refused.InnerException.Message);
            // The header is still new after the failure, so nothing was kept.
            Assert.True(master.__IsNew);

            // With isTest, the save returns the lot it would create, yet afterwards neither the
            // header nor any stock row is found.
            var lots = c.Mm.DataManager.CreateStockInSave(master, Rows(InLine(item, 3m)), "U1", isTest: true).Result;
            Assert.Single(lots);
            Assert.Empty(c.Mm.ItemStockInMaster.SetFilter(x => x.SinNo, FilterTypes.Equle, master.SinNo).GetOnlyItems());
            Assert.Empty(c.St.ItemStockMaster.SetFilter(x => x.ItemID, FilterTypes.Equle, item.ItemID).GetOnlyItems());
        }

        [Fact]
        public void Simple_CreateStockInXSave_SavesTheDocumentWithoutStock()
        {
            var c = Open();
            var item = TestData.Item(c, "SX-A");
            var boxed = InLine(item, 4m);
            boxed.ItemLotQty = 2m;
            // 4 in lots of 2 across 2 boxes gives two lines of 2. Each line keeps IodID 5 and has
            // no lot number.
            boxed.ItemBoxQty = 2;
            boxed.IodID = 5;

            var saved = c.Mm.DataManager.Simple_CreateStockInXSave(InMaster(c), Rows(boxed), "U1").Result;

            var lines = c.Mm.ItemStockInDetail.SetFilter(x => x.SinID, FilterTypes.Equle, saved.SinID).GetOnlyItems().ToList();
            Assert.Equal(new[] { (saved.SinNo + "-01", 2m, 5L, (string)null), (saved.SinNo + "-02", 2m, 5L, null) }, lines.Select(x => (x.SidNo, x.Qty, x.IodID, x.LotNo)));
            Assert.Empty(c.St.ItemStockMaster.SetFilter(x => x.ItemID, FilterTypes.Equle, item.ItemID).GetOnlyItems());
        }

        [Fact]
        public void ItemReceipt_BooksItsLotCreatesItsRouteWorkOrderAndUnbooks()
        {
            var c = Open();
            Step(c, "RR", "RR-10", "1");
            var item = TestData.Item(c, "RR-A", x => { x.WhCode = "W1"; x.ItemAttr02 = "RR"; });
            var receipt = new ItemReceiptMaster { ComCode = TestData.Com, DivCode = TestData.Div, CustCode = "RC-1", ItemID = item.ItemID, ItemCode = item.ItemCode, Item = item, ReceiptQty = 12m, ReceiptStartDate = DateTime.Today };
            var line = new ItemReceiptDetail();

            // The receipt books one lot per detail line, here a single lot of 12 in the item's
            // warehouse W1 with the receipt's customer as FrCustCode. A route work order is then
            // made for those lots, and the receipt's PromID finds it afterwards.
            var lots = c.Mm.DataManager.CreateItemStockMasterFromItemReceipt(receipt, new[] { line }).Result;
            c.Mm.DataManager.CreateRouteWorkorderWithReceiptItem(lots, receipt, "U1").Wait();

            var lot = Stock(c, lots.Single().LotNo);
            Assert.Equal((12m, "W1", "RC-1"), (lot.Qty, lot.WhCode, lot.FrCustCode));
            var order = c.Pp.ProductRouteOrderMaster.SetFilter(x => x.PromID, FilterTypes.Equle, receipt.PromID).GetOnlyItems().Single();
            Assert.Equal((lot.LotNo, 12m), (order.PromAttr01, order.OrderQty));
            // The removal finds the lot through the line's LotNo, so that field is set first.
            line.LotNo = lot.LotNo;
            c.Mm.DataManager.RemoveItemStockMasterFromStockItemReceipt(receipt, new[] { line }, "U1").Wait();
            Assert.Equal(0m, Stock(c, lot.LotNo).Qty);
            Assert.Equal(new[] { "110", "C110" }, History(c, lot.LotNo).Select(x => x.SdCode));
        }
        #endregion

        #region stock-out documents
        [Fact]
        public void CreateStockOutSave_NumbersTheDocumentAndIssuesItsLotsOnce()
        {
            var c = Open();
            var item = TestData.Item(c, "SO-A");
            // The lot holds 10, and the first save issues 4 and leaves 6.
            var lot = Lot(c, item, "W1", 10m);
            var master = OutMaster(c);
            var line = OutLine(item, lot, 4m);

            c.Mm.DataManager.CreateStockOutSave(master, Rows(line), "U1").Wait();

            Assert.StartsWith("SOT", master.SotNo);
            var stored = c.Mm.ItemStockOutDetail.SetFilter(x => x.SotID, FilterTypes.Equle, master.SotID).GetOnlyItems().Single();
            Assert.Equal((master.SotNo + "-01", 4m), (stored.SodNo, stored.Qty));
            Assert.Equal(6m, Stock(c, lot.LotNo).Qty);
            // Resaving with the same line plus a new line of 1 issues only the new line: 6 - 1 =
            // 5.
            c.Mm.DataManager.CreateStockOutSave(master, Rows(line, OutLine(item, lot, 1m)), "U1").Wait();
            Assert.Equal(5m, Stock(c, lot.LotNo).Qty);
            // Removing the stored line of 4 puts those units back: 5 + 4 = 9. The history then
            // reads 110, 120, 120, C120.
            c.Mm.DataManager.RemoveItemStockMasterFromStockOut(master, new[] { stored }, "U1").Wait();
            Assert.Equal(9m, Stock(c, lot.LotNo).Qty);
            Assert.Equal(new[] { "110", "120", "120", "C120" }, History(c, lot.LotNo).Select(x => x.SdCode));
        }

        [Fact]
        public void CreateStockOutSave_RefusesALotWithoutEnoughStockAndKeepsNothing()
        {
            var c = Open();
            var item = TestData.Item(c, "SF-A");
            var lot = Lot(c, item, "W1", 10m);
            var master = OutMaster(c);

            // Issuing 11 from a lot of 10 throws. The next save of 1 leaves 9, which shows the
            // failed attempt issued nothing and stored no header.
            Assert.Throws<AggregateException>(() => c.Mm.DataManager.CreateStockOutSave(master, Rows(OutLine(item, lot, 11m)), "U1").Wait());
            c.Mm.DataManager.CreateStockOutSave(OutMaster(c), Rows(OutLine(item, lot, 1m)), "U1").Wait();

            Assert.Empty(c.Mm.ItemStockOutMaster.SetFilter(x => x.SotID, FilterTypes.Equle, master.SotID).GetOnlyItems());
            Assert.Equal(9m, Stock(c, lot.LotNo).Qty);
        }

        [Fact]
        public void Simple_CreateStockOutXSave_SavesTheDocumentWithoutIssuing()
        {
            var c = Open();
            var item = TestData.Item(c, "SY-A");
            var lot = Lot(c, item, "W1", 10m);

            // The document and its numbered line are stored, but the lot keeps all 10.
            var saved = c.Mm.DataManager.Simple_CreateStockOutXSave(OutMaster(c), Rows(OutLine(item, lot, 4m)), "U1").Result;

            Assert.Equal(saved.SotNo + "-01", c.Mm.ItemStockOutDetail.SetFilter(x => x.SotID, FilterTypes.Equle, saved.SotID).GetOnlyItems().Single().SodNo);
            Assert.Equal(10m, Stock(c, lot.LotNo).Qty);
        }
        #endregion

        #region process issue and receipt
        [Fact]
        public void ItemStockOut_IssuesALotToTheSubcontractorAndDeleteReturnsIt()
        {
            var c = Open();
            var item = TestData.Item(c, "PO-A");
            var lot = Lot(c, item, "W1", 10m);
            var master = OutMaster(c, "PO-SUB");
            // The route row supplies the subcontractor warehouse in CodeAttr06.
            var route = new GroupCodeItem { CodeValue = "PO-OUT", CodeAttr06 = "W-SUB" };

            // Issuing the whole lot, 10 of 10, moves the lot itself, so the returned list is
            // empty.
            var first = OutLine(item, lot, 10m);
            var split = c.Mm.DataManager.InsertOrUpdateItemStockOut(master, new List<ItemStockOutDetail> { first }, route, "U1").Result;
            // The second call with the same line must not issue the lot again.
            c.Mm.DataManager.InsertOrUpdateItemStockOut(master, new List<ItemStockOutDetail> { first }, route, "U1").Wait();

            Assert.Empty(split);
            Assert.StartsWith("SOT", master.SotNo);
            var issued = Stock(c, lot.LotNo);
            Assert.Equal(("W-SUB", "PO-SUB", 10m), (issued.WhCode, issued.Attr03, issued.Qty));
            var line = c.Mm.ItemStockOutDetail.SetFilter(x => x.SotID, FilterTypes.Equle, master.SotID).GetOnlyItems().Single();
            Assert.Equal(("W-SUB", master.SotNo + "-01"), (line.WhCode, line.SodNo));

            // Deleting the line returns the lot to W1 with Attr03 cleared and writes 51 then C51
            // to its history. The header, whose only line this was, ends up removed.
            c.Mm.DataManager.DeleteItemStockOut(line, "U1").Wait();

            var back = Stock(c, lot.LotNo);
            Assert.Equal(("W1", "", 10m), (back.WhCode, back.Attr03, back.Qty));
            Assert.Equal(new[] { "110", "51", "C51" }, History(c, lot.LotNo).Select(x => x.SdCode));
            Assert.True(c.Mm.ItemStockOutMaster.SetFilter(x => x.SotID, FilterTypes.Equle, master.SotID).GetOnlyItems().Single().IsRemove);
        }

        [Fact]
        public void ItemStockOut_InSplitMode_IssuesOnlyTheChosenQuantityAsANewLot()
        {
            var c = Open();
            // CodeAttr09 "True" on the CFG-SD-00 row turns split mode on. The finally block
            // restores "False", because every test in this class shares the same database.
            var config = c.Bs.GroupCodeItem.SetFilter(x => x.GroupCode, FilterTypes.Equle, "CFG-SD-00").GetOnlyItems().Single();
            config.CodeAttr09 = "True";
            c.Bs.GroupCodeItem.OnlyEntityUpdate(config).Wait();
            try
            {
                var item = TestData.Item(c, "PS-A");
                var lot = Lot(c, item, "W1", 10m);
                // Only the in-memory lot is set to 4, the quantity to split off; the stored lot
                // still holds 10.
                lot.Qty = 4m;
                var line = OutLine(item, lot, 10m);

                var issued = c.Mm.DataManager.InsertOrUpdateItemStockOut(OutMaster(c, "PS-SUB"), new List<ItemStockOutDetail> { line }, new GroupCodeItem { CodeAttr06 = "W-SUB" }, "U1").Result.Single();

                // A new lot of 4 goes to W-SUB for the subcontractor, and the line is repointed to
                // it with Qty 4. The original lot stays in W1 with 10 - 4 = 6.
                Assert.Equal((4m, "W-SUB", "PS-SUB", line.LotNo, 4m), (issued.Qty, issued.WhCode, issued.Attr03, issued.LotNo, line.Qty));
                Assert.Equal(("W1", 6m), (Stock(c, lot.LotNo).WhCode, Stock(c, lot.LotNo).Qty));
            }
            finally
            {
                config.CodeAttr09 = "False";
                c.Bs.GroupCodeItem.OnlyEntityUpdate(config).Wait();
            }
        }

        [Fact]
        public void ItemStockIn_MergesTheSubcontractorsLotsFifoIntoOneNewLotAndDeleteRestoresThem()
        {
            var c = Open();
            Step(c, "RM", "RM-10", "1");
            Step(c, "RM", "RM-20", "2", x => { x.CodeAttr08 = "RM-10"; x.CodeAttr10 = "true"; x.CodeAttr11 = "RM-OUT"; });
            var item = TestData.Item(c, "RM-A", x => x.ItemAttr02 = "RM");
            // Three lots of one item sit at the subcontractor on step RM-10, with ascending
            // FifoIndex1. The line names the newest lot, holding 30, and carries no quantity of
            // its own.
            var older = Lot(c, item, "W-SUB", 20m, "RM", "RM-10", "RM-SUB", 20240101);
            var newer = Lot(c, item, "W-SUB", 15m, "RM", "RM-10", "RM-SUB", 20240102);
            var chosen = Lot(c, item, "W-SUB", 30m, "RM", "RM-10", "RM-SUB", 20240103);
            var line = InLine(item, 0m);
            line.StockItem = chosen;
            var master = InMaster(c, "RM-SUB");
            // CodeAttr02 of the route row gives the receiving warehouse, W2.
            var route = new GroupCodeItem { CodeValue = "RM-OUT", CodeAttr02 = "W2" };
            // A second route and item, with its own lot at the same subcontractor, puts lines of
            // two routes on one document.
            Step(c, "RN", "RN-10", "1");
            Step(c, "RN", "RN-20", "2", x => { x.CodeAttr08 = "RN-10"; x.CodeAttr10 = "true"; x.CodeAttr11 = "RM-OUT"; });
            var other = TestData.Item(c, "RN-A", x => x.ItemAttr02 = "RN");
            var line2 = InLine(other, 0m);
            line2.StockItem = Lot(c, other, "W-SUB", 4m, "RN", "RN-10", "RM-SUB", 20240101);

            c.Mm.DataManager.InsertOrUpdateItemStockIn(master, new List<ItemStockInDetail> { line, line2 }, route, "U1").Wait();
            // The repeated call must not merge the lots again.
            c.Mm.DataManager.InsertOrUpdateItemStockIn(master, new List<ItemStockInDetail> { line, line2 }, route, "U1").Wait();

            Assert.StartsWith("SIN", master.SinNo);
            var merged = Stock(c, line.LotNo);
            // Trace: the merged lot takes 30, the chosen lot's quantity, drawn FIFO from the
            // oldest lots. That is 20 from the first lot and 10 of 15 from the second, leaving 0
            // and 5, while the chosen lot keeps its 30. The new lot sits in W2 on the next step,
            // RM-20, and the partly drawn lot's history gets code 60.
            Assert.Equal((30m, "W2", "RM", "RM-20"), (merged.Qty, merged.WhCode, merged.Attr01, merged.Attr02));
            Assert.Equal(new[] { 0m, 5m, 30m }, new[] { older, newer, chosen }.Select(x => Stock(c, x.LotNo).Qty));
            Assert.Equal(new[] { "110", "60" }, History(c, newer.LotNo).Select(x => x.SdCode));

            var saved = c.Mm.ItemStockInDetail.SetFilter(x => x.SinID, FilterTypes.Equle, master.SinID).SetOrderby(x => x.SidID).GetOnlyItems().ToList();
            Assert.Equal(new[] { master.SinNo + "-01", master.SinNo + "-02" }, saved.Select(x => x.SidNo));
            // Deleting the first line returns 20 and 15 to the drawn lots and empties the merged
            // lot, whose history reads 62 then C62. The header is kept until its second line is
            // deleted too.
            c.Mm.DataManager.DeleteItemStockIn(saved[0], "RM-OUT", "U1").Wait();

            Assert.Equal(new[] { 20m, 15m, 0m }, new[] { older, newer, merged }.Select(x => Stock(c, x.LotNo).Qty));
            Assert.Equal(new[] { "62", "C62" }, History(c, merged.LotNo).Select(x => x.SdCode));
            Assert.False(c.Mm.ItemStockInMaster.SetFilter(x => x.SinID, FilterTypes.Equle, master.SinID).GetOnlyItems().Single().IsRemove);
            c.Mm.DataManager.DeleteItemStockIn(saved[1], "RM-OUT", "U1").Wait();
            Assert.True(c.Mm.ItemStockInMaster.SetFilter(x => x.SinID, FilterTypes.Equle, master.SinID).GetOnlyItems().Single().IsRemove);
        }

        [Fact]
        public void StockInForPP_MovesThePartReceivedToTheNextStepAndCancelSendsItBack()
        {
            var c = Open();
            var item = TestData.Item(c, "RP-A");
            var lot = Lot(c, item, "W-SUB", 10m, "RP", "RP-10", "RP-SUB");
            var line = InLine(item, 4m);
            line.LotNo = lot.LotNo;
            line.StockItem = lot;
            // 4 of the lot's 10 move on to step RP-20.
            line.ToRouteDetailCode = "RP-20";
            var master = InMaster(c, "RP-SUB");

            // W2 is the receiving warehouse. The moved part gets a new lot, written into
            // line.LotNo, with Attr03 cleared, and the source lot keeps 10 - 4 = 6.
            c.Mm.DataManager.CreateItemStockMasterFromStockIn_for_PP(master, new[] { line }, "W2", "U1").Wait();

            var moved = Stock(c, line.LotNo);
            Assert.Equal((4m, "W2", "RP-20", ""), (moved.Qty, moved.WhCode, moved.Attr02, moved.Attr03));
            Assert.Equal(6m, Stock(c, lot.LotNo).Qty);

            // Cancelling returns the line's lot to the subcontractor warehouse, step and customer
            // it came from.
            c.Mm.DataManager.CancelItemStockMasterFromStockIn_for_PP(master, new[] { line }, "U1").Wait();

            var back = Stock(c, line.LotNo);
            Assert.Equal(("W-SUB", "RP-10", "RP-SUB"), (back.WhCode, back.Attr02, back.Attr03));
        }
        #endregion

        #region pallets
        [Fact]
        public void Pallets_AreNumberedFilledIntoOneNewLotAndAdjustedWhenARowChanges()
        {
            var c = Open();
            var item = TestData.Item(c, "PL-A", x => x.WhCode = "W1");
            // Builds a pallet master with TotalQty 3 for an item whose warehouse is W1.
            var pallet = new PalletItemMaster { ItemID = item.ItemID, Item = item, TotalQty = 3m, ComCode = TestData.Com, DivCode = TestData.Div };
            pallet.IsUse = true;

            // The pallet is numbered with the SIN prefix and starts with LeftQty 3.
            var created = c.Mm.DataManager.InsertPalletItemMasters(Rows(pallet), DateTime.Today, "PL-C", "U1").Result;
            Assert.StartsWith("SIN", created.Single().PimNo);
            Assert.Equal(3m, pallet.LeftQty);

            // Two detail rows, 4 and 3, weighing 2.5 and 1.5, fill one new lot with qty 7 and
            // weight 4 in W1. LeftQty becomes 3 - 2 = 1 and CompQty 2, counting rows, not
            // quantity.
            var rows = new List<PalletItemDetail> { Row(4m, 2.5m), Row(3m, 1.5m) };
            Assert.True(c.Mm.DataManager.InsertPalletItemDetails(pallet, rows, DateTime.Today.AddDays(30), "U1").Result);
            var lot = Stock(c, rows[0].LotNo);
            Assert.Equal((7m, 4m, "W1"), (lot.Qty, lot.Weight, lot.WhCode));
            Assert.Equal((1m, 2m), (pallet.LeftQty, pallet.CompQty));

            var stored = c.Mm.PalletItemDetail.SetFilter(x => x.PimID, FilterTypes.Equle, pallet.PimID).GetOnlyItems().ToList();
            stored[0].ModelRaiseEvent();
            // Changing the first row from 4 to 1 adjusts the lot to 1 + 3 = 4 and adds history
            // code 8200 after 110.
            stored[0].DetailQty = 1m;
            Assert.True(c.Mm.DataManager.InsertPalletItemDetails(pallet, stored, DateTime.Today.AddDays(30), "U1").Result);
            Assert.Equal(4m, Stock(c, lot.LotNo).Qty);
            Assert.Equal(new[] { "110", "8200" }, History(c, lot.LotNo).Select(x => x.SdCode));

            // Removing the pallet flags its master row IsRemove.
            Assert.True(c.Mm.DataManager.RemovePalletItemMaster(pallet, "U1").Result);
            Assert.True(c.Mm.PalletItemMaster.SetFilter(x => x.PimID, FilterTypes.Equle, pallet.PimID).GetOnlyItems().Single().IsRemove);
        }

        /// <summary>
        /// Builds a pallet detail row with the given quantity and weight.
        /// </summary>
        static PalletItemDetail Row(decimal qty, decimal weight) => new PalletItemDetail { DetailQty = qty, DetailWeight = weight };
        #endregion
    }
}
