/*
 * Checks the stock data manager (`context.St.DataManager`) against the shared fixture database:
 * posting movements on lots, building lots from source documents, splitting, disposal, moving,
 * returns, stock counts, lookups, packing into boxes, shipping with an order, and behaviour inside
 * a caller's transaction. Each test makes an item with `TestData.Item` and lots with
 * `TestData.Lot`, calls the data manager, then rereads the lot and its `ItemStockHistory` rows.
 * The checks cover quantities and, for each movement, the posting code, direction sign and old and
 * new quantity. The helpers treat history rows in the order the repository returns them as posting
 * order, so `Last` stands for the latest movement.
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
using PelneZa.Core.Model.SD;
using PelneZa.Core.Model.ST;
using Wavegram.RxControls.Data.Entity;
using Wavegram.RxEntityFramework;
using Xunit;
using static PelneZa.Core.Tests.TestData;

namespace PelneZa.Core.Tests
{
    /// <summary>
    /// Shares one `DatabaseFixture` with the other test classes that use it, so each test works
    /// only on lots it created and reads them back by `SmID`.
    /// </summary>
    public class StTests : IClassFixture<DatabaseFixture>
    {
        readonly DatabaseFixture db;

        public StTests(DatabaseFixture db)
        {
            this.db = db;
        }

        #region helpers
        /// <summary>
        /// A fresh read, so assertions see what was stored rather than what the call left on the
        /// object passed in.
        /// </summary>
        static ItemStockMaster Reload(DbContext context, long smId)
        {
            return context.St.ItemStockMaster.SetFilter(x => x.SmID, FilterTypes.Equle, smId).GetOnlyItems().Single();
        }

        static List<ItemStockHistory> History(DbContext context, long smId)
        {
            return context.St.ItemStockHistory.SetFilter(x => x.SmID, FilterTypes.Equle, smId).GetOnlyItems().ToList();
        }

        /// <summary>Code, direction, old and new quantity of the lot's last movement.</summary>
        static (string, string, decimal, decimal) LastMove(DbContext context, long smId)
        {
            // `Last` throws if the lot has no history, which would itself fail the test.
            var h = History(context, smId).Last();
            return (h.SdCode, h.InOutType, h.OldQty, h.NewQty);
        }

        /// <summary>
        /// Builds an unsaved lot (`SmID` 0) with a random lot number; passing a null warehouse
        /// gives the lot that the refusal test expects to be turned down.
        /// </summary>
        static ItemStockMaster NewLot(DbContext context, ItemMaster item, string whCode)
        {
            var lot = context.St.ItemStockMaster.NewItem();
            lot.ComCode = Com;
            lot.DivCode = Div;
            lot.ItemID = item.ItemID;
            lot.ItemCode = item.ItemCode;
            lot.LotNo = "LOT-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            lot.WhCode = whCode;
            lot.IsGoodStock = true;
            return lot;
        }
        #endregion

        #region stock operations
        [Fact]
        public async Task StockInOutUpdate_InsertsANewLotAndPostsEachMovementWithItsHistory()
        {
            var context = new DbContext(db.ConnectionString);
            var st = context.St.DataManager;
            var item = Item(context, "ST-MOVE");
            // Source documents for an incoming and an outgoing movement; their ids, numbers and
            // table names must be copied into the `From` fields of the history.
            var sin = await context.Mm.ItemStockInMaster.OnlyEntityInsert(new ItemStockInMaster { SinNo = "SIN-1", ComCode = Com, DivCode = Div });
            var sid = await context.Mm.ItemStockInDetail.OnlyEntityInsert(new ItemStockInDetail { SinID = sin.SinID, SidNo = "SIN-1-01", ItemID = item.ItemID });
            var sot = await context.Mm.ItemStockOutMaster.OnlyEntityInsert(new ItemStockOutMaster { SotNo = "SOT-1" });
            var sod = await context.Mm.ItemStockOutDetail.OnlyEntityInsert(new ItemStockOutDetail { SotID = sot.SotID, SodNo = "SOT-1-01" });

            // Posting code 110 with 10 on an unsaved lot inserts it and returns the saved lot.
            var lot = await st.StockInOutUpdate(NewLot(context, item, "1000"), "110", 10, "ACT-IN", sin, sid);
            await st.StockInOutUpdate(lot, "120", 4, "ACT-OUT", sot, sod);
            // Code 120 with 7 would take more than the 6 left, so it is refused with a message
            // starting `[SH100]`.
            var refused = await Assert.ThrowsAsync<Exception>(() => st.StockInOutUpdate(lot, "120", 7, "ACT-NO"));

            Assert.StartsWith("[SH100]", refused.Message);
            var stored = Reload(context, lot.SmID);
            // 10 − 4 = 6. For good stock `GoodQty` follows `Qty`, and a lot with no parent has its
            // own id as `RootSmID`.
            Assert.Equal((6m, 6m, 0m, false, "10", lot.SmID, "1000"), (stored.Qty, stored.GoodQty, stored.BadQty, stored.IsEmpty, stored.LotStatus, stored.RootSmID, stored.WhCode));
            var history = History(context, lot.SmID);
            // The refused call wrote no history, so only the in and out rows exist.
            Assert.Equal(2, history.Count);
            // The first row goes from 0 by +10 to 10 and records the lot's warehouse as the
            // destination.
            Assert.Equal(("110", "+", "ACT-IN", 0m, 10m, 10m, "1000"), (history[0].SdCode, history[0].InOutType, history[0].ActCode, history[0].OldQty, history[0].Qty, history[0].NewQty, history[0].ToWhCode));
            Assert.Equal((sin.SinID, "SIN-1", "MM.ItemStockInMaster", sid.SidID, "SIN-1-01", "MM.ItemStockInDetail"), (history[0].FrMsID, history[0].FrMsNo, history[0].FrMsPG, history[0].FrDtID, history[0].FrDtNo, history[0].FrDtPg));
            // The second row goes from 10 by −4 to 6.
            Assert.Equal(("120", "-", 10m, 4m, 6m), (history[1].SdCode, history[1].InOutType, history[1].OldQty, history[1].Qty, history[1].NewQty));
            Assert.Equal((sot.SotID, "SOT-1", "MM.ItemStockOutMaster", sod.SodID, "SOT-1-01", "MM.ItemStockOutDetail"), (history[1].FrMsID, history[1].FrMsNo, history[1].FrMsPG, history[1].FrDtID, history[1].FrDtNo, history[1].FrDtPg));
        }

        [Fact]
        public void CreateStockItem_BuildsAnUnsavedLotFromEachSourceWithANumberFromTheLotGenerator()
        {
            var context = new DbContext(db.ConnectionString);
            var st = context.St.DataManager;
            // The item's default warehouse and attributes feed lots whose source gives no
            // warehouse or route.
            var item = Item(context, "ST-NEW", i => { i.WhCode = "1000"; i.ItemAttr02 = "R1"; i.ItemAttr03 = "S1"; });
            var stockIn = new ItemStockInDetail { ItemID = item.ItemID, ItemCode = item.ItemCode, Qty = 5, WhCode = "1100", Item = item, MasterItem = new ItemStockInMaster { CustCode = "C01" } };
            // Seven unrelated source types; `CreateStockItem` takes an `object` and builds the lot
            // from whichever type it gets.
            var sources = new object[]
            {
                stockIn,
                new ProductResultMaster { ItemID = item.ItemID, ItemCode = item.ItemCode, WhCode = "1000" },
                TestData.Lot(context, item, "1000", 3),
                new ProductRouteResultMaster { ItemID = item.ItemID, ItemCode = item.ItemCode, Item = item },
                new ProductRawMaterialDetail { ItemID = item.ItemID, ItemCode = item.ItemCode, MasterItem = new ProductRawMaterialMaster() },
                new ProductResultDetail2 { ItemID = item.ItemID, ItemCode = item.ItemCode, Qty = 2, Item = item, MasterItem = new ProductResultMaster2() },
                new ItemReceiptMaster { ItemID = item.ItemID, ItemCode = item.ItemCode, ReceiptQty = 7, CustCode = "C02", Item = item },
            };

            // None of these lots is saved, so each keeps `SmID` 0 and `__IsNew` true.
            var lots = sources.Select(s => st.CreateStockItem(s)).ToList();

            Assert.All(lots, l => Assert.Equal((true, item.ItemID, 0L), (l.__IsNew, l.ItemID, l.SmID)));
            // Lot numbers start with L, then the item id and a dot, and differ from call to call.
            Assert.All(lots, l => Assert.StartsWith($"L{item.ItemID}.", l.LotNo));
            Assert.Equal(lots.Count, lots.Select(l => l.LotNo).Distinct().Count());
            // From stock-in: quantity 5 and warehouse 1100 from the source rather than the item's
            // 1000, route attributes R1 and S1 from the item, customer from the master, and
            // `PrCode` equal to the lot's own number.
            Assert.Equal((5m, "1100", "R1", "S1", "C01", true, lots[0].LotNo), (lots[0].Qty, lots[0].WhCode, lots[0].Attr01, lots[0].Attr02, lots[0].FrCustCode, lots[0].IsGoodStock, lots[0].PrCode));
            // From a receipt: quantity from `ReceiptQty`, warehouse from the item default,
            // customer from the receipt.
            Assert.Equal((7m, "1000", "C02"), (lots[6].Qty, lots[6].WhCode, lots[6].FrCustCode));
            // These two incomplete sources are refused with a plain `Exception`.
            Assert.Throws<Exception>(() => st.CreateStockItem(new ItemReceiptMaster { Item = item }));
            Assert.Throws<Exception>(() => st.CreateStockItem(new ProductResultMaster { ItemID = item.ItemID, BadTypeCode = "" }));
        }

        [Fact]
        public async Task SplitStockItem_MovesPartOfALotIntoANewChildLotAndSplitCancelPutsItBack()
        {
            var context = new DbContext(db.ConnectionString);
            var st = context.St.DataManager;
            var item = Item(context, "ST-SPLIT");
            var lot = TestData.Lot(context, item, "1000", 10);

            // Splits 4 off a lot of 10 as user U1.
            var child = await st.SplitStockItem(lot, 4, "U1");

            var parent = Reload(context, lot.SmID);
            var stored = Reload(context, child.SmID);
            // The parent keeps 6. The child holds 4, names the original as both parent and root,
            // and keeps its warehouse.
            Assert.Equal((6m, 4m, lot.SmID, lot.SmID, "1000", "U1"), (parent.Qty, stored.Qty, stored.ParentSmID, stored.RootSmID, stored.WhCode, stored.CreateUser));
            Assert.NotEqual(lot.LotNo, stored.LotNo);
            var made = History(context, child.SmID).Single();
            var taken = History(context, lot.SmID).Last();
            // The child's row (code 30) goes 0 → 4 and the parent's row (code 40) goes 10 → 6.
            // Both name the same source and target lot numbers and share one `ActCode`, which
            // pairs them.
            Assert.Equal(("30", 0m, 4m, lot.LotNo, stored.LotNo), (made.SdCode, made.OldQty, made.NewQty, made.FrLotNo, made.ToLotNo));
            Assert.Equal(("40", 10m, 6m, lot.LotNo, stored.LotNo, made.ActCode), (taken.SdCode, taken.OldQty, taken.NewQty, taken.FrLotNo, taken.ToLotNo, taken.ActCode));
            // Asking for 7 when only 6 are left is refused.
            await Assert.ThrowsAsync<Exception>(() => st.SplitStockItem(lot, 7, "U1"));

            // Cancelling puts the 4 back on the root and returns it.
            var root = await st.SplitCancelSotckItem(stored, 4, "U2");

            Assert.Equal((10m, 10m, 0m, true), (root.Qty, Reload(context, lot.SmID).Qty, Reload(context, child.SmID).Qty, Reload(context, child.SmID).IsEmpty));
            // The cancel posts C40 +4 on the parent (6 → 10) and C30 −4 on the child (4 → 0).
            Assert.Equal((("C40", "+", 6m, 10m), ("C30", "-", 4m, 0m)), (LastMove(context, lot.SmID), LastMove(context, child.SmID)));
        }

        [Fact]
        public async Task DisposeMoveReturnAndCountALot_EachPostItsMovementOnTheLot()
        {
            var context = new DbContext(db.ConnectionString);
            var st = context.St.DataManager;
            var item = Item(context, "ST-LOT");
            var first = TestData.Lot(context, item, "1000", 10);
            var second = TestData.Lot(context, item, "1000", 5);

            // This lot object carries only the id and a remark; the call still empties the stored
            // lot and saves the remark.
            await st.DisposalStockItem(new ItemStockMaster { SmID = first.SmID, Remark = "broken" });
            await st.DisposalStockItemII(second);
            var disposed = Reload(context, first.SmID);
            Assert.Equal((0m, true, true, "broken"), (disposed.Qty, disposed.IsDisposal, disposed.IsEmpty, disposed.Remark));
            // Disposal is posted as code 9000 setting 10 to 0.
            Assert.Equal(("9000", "=", 10m, 0m), LastMove(context, first.SmID));
            Assert.Equal((0m, true), (Reload(context, second.SmID).Qty, Reload(context, second.SmID).IsDisposal));
            // A lot already disposed cannot be disposed again.
            await Assert.ThrowsAsync<Exception>(() => st.DisposalStockItem(first));

            var lot = TestData.Lot(context, item, "1000", 8);
            // With these arguments the moved lot is expected to become bad stock: status 90, all 8
            // in `BadQty`, `GoodQty` 0, at location A-1.
            await st.MoveStockItem(lot, "2000", "U1", "B01", "A-1");
            var moved = Reload(context, lot.SmID);
            Assert.Equal(("2000", "A-1", 8m, true, "90", 8m, 0m), (moved.WhCode, moved.WhCodeLocation, moved.Qty, moved.IsBadStock, moved.LotStatus, moved.BadQty, moved.GoodQty));
            var move = History(context, lot.SmID).Last();
            // The move is posted as M10 with `>>` and records both warehouses; the quantity stays
            // 8.
            Assert.Equal(("M10", ">>", 8m, "1000", "2000", "A-1"), (move.SdCode, move.InOutType, move.NewQty, move.FrWhCode, move.ToWhCode, move.ToWhCodeLocation));

            // Returning 3 as good stock: 8 + 3 = 11, posted as R100 +.
            var returned = await st.ReturnStockItemAsync(lot, 3, false, "U1");
            Assert.Equal((11m, true, 11m), (returned.Qty, Reload(context, lot.SmID).IsGoodStock, Reload(context, lot.SmID).GoodQty));
            Assert.Equal(("R100", "+", 8m, 11m), LastMove(context, lot.SmID));
            // Returning 1 with `true`: 12 pieces, status 90 and bad type 9000.
            returned = await st.ReturnStockItemAsync(lot, 1, true, "U1");
            Assert.Equal((12m, "90"), (returned.Qty, returned.LotStatus));
            Assert.Equal((12m, "9000", true), (Reload(context, lot.SmID).Qty, Reload(context, lot.SmID).BadTypeCode, Reload(context, lot.SmID).IsBadStock));

            // A count sets the quantity to 7 whatever it was, here 12; it is posted as 8000 `=`
            // and `TrueQty` ends at 0.
            var counted = await st.ActualStockItemAsync(lot, 7, true, "U1");
            var count = Reload(context, lot.SmID);
            Assert.Equal((7m, 7m, true, 0m), (counted.Qty, count.Qty, count.IsGoodStock, count.TrueQty));
            Assert.Equal(("8000", "=", 12m, 7m), LastMove(context, lot.SmID));
            // Counting with `false` gives status 90.
            counted = await st.ActualStockItemAsync(lot, 5, false, "U1");
            Assert.Equal((5m, "90"), (counted.Qty, counted.LotStatus));
        }

        [Fact]
        public async Task StockLookUps_FindALotByNumberCountBoxesAndSumTheStockAtARouteStep()
        {
            var context = new DbContext(db.ConnectionString);
            var st = context.St.DataManager;
            var item = Item(context, "ST-FIND");
            var other = Item(context, "ST-OTHER");
            var lots = new[] { TestData.Lot(context, item, "1000", 6), TestData.Lot(context, item, "1000", 4), TestData.Lot(context, item, "1000", 9), TestData.Lot(context, other, "1000", 8) };
            // Route R1 on every lot; steps S1, S1, S2 for the item's lots and S1 for the other
            // item's lot.
            foreach (var (lot, step) in lots.Zip(new[] { "S1", "S1", "S2", "S1" }))
            {
                lot.Attr01 = "R1";
                lot.Attr02 = step;
                await context.St.ItemStockMaster.OnlyEntityUpdate(lot);
            }
            // The disposed lot of 4 no longer counts toward stock.
            await st.DisposalStockItem(lots[1]);
            // A further lot of 5 with no route attributes, which the step lookup must not count.
            TestData.Lot(context, item, "1000", 5);

            Assert.Equal(lots[0].SmID, st.GetStockItem(lots[0].LotNo).SmID);
            // An unknown lot number gives null rather than an exception.
            Assert.Null(st.GetStockItem("NO-SUCH-LOT"));
            // Rounds up to whole boxes: 250/100 → 3, 200/100 → 2, 0.5/100 → 1; a box size of 0
            // gives 0.
            Assert.Equal((3, 2, 1, 0), (st.GetBoxCount(250, 100), st.GetBoxCount(200, 100), st.GetBoxCount(0.5m, 100), st.GetBoxCount(5, 0)));
            // At step S1 of route R1 only `lots[0]` qualifies: `lots[1]` is disposed, `lots[2]` is
            // at S2, `lots[3]` is another item and the new lot has no route, so the sum is 6.
            Assert.Equal(6m, await st.FindDetailStock(item, new GroupCodeItem { GroupCode = "M0081", CodeValue = "S1", CodeAttr01 = "R1" }));
            Assert.Equal(0m, await st.FindDetailStock(item, new GroupCodeItem { GroupCode = "M0081", CodeValue = "S3", CodeAttr01 = "R1" }));
        }

        [Fact]
        public async Task CreateStockPackage_PacksLotsIntoBoxesInThePackingWarehouseAndCancelUnpacksABox()
        {
            var context = new DbContext(db.ConnectionString);
            var st = context.St.DataManager;
            var item = Item(context, "ST-PACK");
            var a = TestData.Lot(context, item, "1000", 60);
            var b = TestData.Lot(context, item, "1000", 70);

            // Packs 130 from lots of 60 and 70 into boxes of 100, giving one full box and one of
            // 30.
            var boxes = await st.CreateStockPackage(new[] { a, b }, 130, 100, "U1");

            Assert.Equal(new[] { 100m, 30m }, boxes.Select(x => x.Qty));
            // Boxes are kept in warehouse 4010 and flagged as packing.
            Assert.All(boxes, x => Assert.Equal(("4010", true), (x.WhCode, x.IsPacking)));
            Assert.Equal((0m, 0m), (Reload(context, a.SmID).Qty, Reload(context, b.SmID).Qty));
            var packed = History(context, b.SmID).Where(h => h.SdCode == "220").Select(h => (h.Qty, h.FrLotNo, h.ToLotNo));
            // Lot `a` fills the first box with 60, lot `b` adds 40 to it, and `b`'s remaining 30
            // make the second box; each part is posted as code 220.
            Assert.Equal(new[] { (40m, b.LotNo, boxes[0].LotNo), (30m, b.LotNo, boxes[1].LotNo) }, packed);

            // Unpacking the first box returns to each source lot the share it gave that box.
            await st.CancelStockPackage(boxes[0], "U1");

            // `a` gets back 60 and `b` gets back 40; `b`'s 30 stay in the second box.
            Assert.Equal((0m, 60m, 40m), (Reload(context, boxes[0].SmID).Qty, Reload(context, a.SmID).Qty, Reload(context, b.SmID).Qty));
            var back = History(context, a.SmID).Last();
            // The return to `a` is posted as C220, from the box's number to `a`'s.
            Assert.Equal(("C220", 60m, boxes[0].LotNo, a.LotNo), (back.SdCode, back.Qty, back.FrLotNo, back.ToLotNo));
        }

        [Fact]
        public async Task CreateStockPackageOnlyOneBoxAndII_PackTheWholeQuantityIntoOneBox()
        {
            var context = new DbContext(db.ConnectionString);
            var st = context.St.DataManager;
            var item = Item(context, "ST-BOX");
            var a = TestData.Lot(context, item, "1000", 60);
            var b = TestData.Lot(context, item, "1000", 70);
            // The single-box variant joins the `Attr05` values of its source lots with a comma.
            a.Attr05 = "P1";
            b.Attr05 = "P2";

            // Packs 90 into one box although the box size is 50.
            var one = (await st.CreateStockPackageOnlyOneBox(new[] { a, b }, 90, 50, "U1")).Single();
            var two = await st.CreateStockPackageII(new[] { a, b }, 40, 50, "U1");

            // Both boxes land in 4010 and the second one carries P1,P2.
            Assert.Equal((90m, "4010", 40m, "4010", "P1,P2"), (one.Qty, one.WhCode, two.Qty, two.WhCode, two.Attr05));
            // The two calls take 90 + 40 = 130, the full 60 + 70 of both lots.
            Assert.Equal((0m, 0m), (Reload(context, a.SmID).Qty, Reload(context, b.SmID).Qty));
        }

        [Fact]
        public async Task CreateShimentResultWithOrder_NumbersTheOrderAndResultShipsTheLotsAndCancelsRemovedLines()
        {
            var context = new DbContext(db.ConnectionString);
            var st = context.St.DataManager;
            // A sell price of 2.5 makes `SalesPrice` 4 × 2.5 = 10 on the shipped line.
            var item = Item(context, "ST-SHIP", i => i.ItemSePrice = 2.5m);
            var lot = TestData.Lot(context, item, "1000", 10);
            var order = context.Sd.ShipmentOrderMaster.NewItem();
            order.ComCode = Com;
            order.DivCode = Div;
            order.IsUse = true;
            // Bound to the context's `Dac` so the line repository works through the same
            // connection and transaction as the call.
            var lines = new EntityRepository<ShipmentOrderResultDetail> { Dac = context.Dac };
            var line = lines.NewItem();
            line.ItemID = item.ItemID;
            line.ItemCode = item.ItemCode;
            line.LotNo = lot.LotNo;
            line.Qty = 4;
            line.StockItem = lot;
            line.Item = item;
            lines.Add(line);

            // Arguments after the lines are the customer, then two date strings, the first of
            // which becomes the order's `SomDate`; the call returns true on success.
            Assert.True(await st.CreateShimentResultWithOrder(order, null, lines, "C01", "2024-05-02", "2024-05-01", "U1"));

            var result = context.Sd.ShipmentOrderResultMaster.SetFilter(x => x.SomID, FilterTypes.Equle, order.SomID).GetOnlyItems().Single();
            var shipped = context.Sd.ShipmentOrderResultDetail.SetFilter(x => x.SrmID, FilterTypes.Equle, result.SrmID).GetOnlyItems().Single();
            var orderLine = context.Sd.ShipmentOrderDetail.SetFilter(x => x.SodID, FilterTypes.Equle, shipped.SodID).GetOnlyItems().Single();
            Assert.StartsWith("SOM", order.SomNo);
            // The order is numbered SOM, starts at version 1 with status 30, and takes the
            // customer from the argument.
            Assert.Equal(("30", 1, "C01", new DateTime(2024, 5, 2)), (order.SomStatus, order.Version, order.CustCode, order.SomDate.Value));
            Assert.StartsWith("SRM", result.SrmNo);
            Assert.Equal(("30", "C01", result.SrmNo, 4m, 10m, true), (result.SrmStatus, shipped.CustCode, shipped.SrdNo, shipped.RlsQty, shipped.SalesPrice.Value, shipped.IsSalesCompleted));
            // The order line is made from the shipped line: ordered 4, processed 4, nothing left.
            Assert.Equal((order.SomID, 4m, 4m, 0m), (orderLine.SomID, orderLine.OrderQty.Value, orderLine.OrderProcQty.Value, orderLine.OrderProcLeftQty.Value));
            Assert.Equal(6m, Reload(context, lot.SmID).Qty);
            var out100 = History(context, lot.SmID).Last();
            // The lot's out row (code 100) points back to the result header and line.
            Assert.Equal(("100", 4m, result.SrmID, shipped.SrdID, "ST.ShipmentOrderResultMaster"), (out100.SdCode, out100.Qty, out100.FrMsID, out100.FrDtID, out100.FrMsPG));

            // Rereads the stored result lines and marks the only one for removal.
            var again = await context.Sd.ShipmentOrderResultDetail.SetFilter(x => x.SrmID, FilterTypes.Equle, result.SrmID).GetDbSource();
            again.Single().__IsRemove = true;
            await st.CreateShimentResultWithOrder(order, null, again, "C01", "2024-05-02", "2024-05-01", "U1");

            Assert.Equal(10m, Reload(context, lot.SmID).Qty);
            // The removal posts C100 +4 on the lot, 6 → 10.
            Assert.Equal(("C100", "+", 6m, 10m), LastMove(context, lot.SmID));
            // The order goes to version 2, and the result line is kept with `IsUse` false.
            Assert.Equal((2, false), (order.Version, context.Sd.ShipmentOrderResultDetail.SetFilter(x => x.SrdID, FilterTypes.Equle, shipped.SrdID).GetOnlyItems().Single().IsUse.Value));
            Assert.Equal(0m, context.Sd.ShipmentOrderDetail.SetFilter(x => x.SodID, FilterTypes.Equle, shipped.SodID).GetOnlyItems().Single().OrderProcQty.Value);

            // Without a CFG-SD-00 row the order and result go unnumbered, and the line still ships.
            context.Dac.BeginTran();
            context.Dac.CommandText = "DELETE FROM bs.groupcodeitem WHERE groupcode = 'CFG-SD-00'";
            context.Dac.ExecuteNonQuery();
            var bare = context.Sd.ShipmentOrderMaster.NewItem();
            bare.ComCode = Com;
            bare.DivCode = Div;
            bare.IsUse = true;
            var bareLines = new EntityRepository<ShipmentOrderResultDetail> { Dac = context.Dac };
            var bareLine = bareLines.NewItem();
            (bareLine.ItemID, bareLine.ItemCode, bareLine.LotNo, bareLine.Qty, bareLine.Item) = (item.ItemID, item.ItemCode, lot.LotNo, 4, item);
            // Reread because the lot's stored quantity changed while the in-memory `lot` did not.
            bareLine.StockItem = Reload(context, lot.SmID);
            bareLines.Add(bareLine);
            Assert.True(await st.CreateShimentResultWithOrder(bare, null, bareLines, "C01", "2024-05-03", "2024-05-03", "U1"));
            // Without the config row the order gets no number, but the lot still drops from 10 to
            // 6.
            Assert.Equal((null, 6m), (bare.SomNo, Reload(context, lot.SmID).Qty));
            context.Dac.RollBack();
        }
        #endregion

        #region movement rules and transactions
        [Fact]
        public async Task T0280Directions_AddTakeSetOrMoveTheQuantity()
        {
            var context = new DbContext(db.ConnectionString);
            var st = context.St.DataManager;
            var lot = TestData.Lot(context, Item(context, "ST-DIR"), "1000", 10);

            // Code 8100 adds: 10 + 5 = 15.
            await st.StockInOutUpdate(lot, "8100", 5, "A1");
            lot.DeAttr03 = 100;
            // Code 8200 takes 3 (15 → 12) and, through `qty_deAttr03`, 30 from `DeAttr03` (100 →
            // 70).
            await st.StockInOutUpdate(lot, "8200", 3, "A2", qty_deAttr03: 30);
            // Code 61 moves the lot to 3000 and to route R2, step S5, leaving the quantity at 12.
            await st.StockInOutUpdate(lot, "61", 0, "A3", toWhCode: "3000", toRouteMasterCode: "R2", toRouteDetailCode: "S5");
            // Code 8000 sets the quantity to 4.
            await st.StockInOutUpdate(lot, "8000", 4, "A4");

            var stored = Reload(context, lot.SmID);
            Assert.Equal((4m, "3000", "R2", "S5"), (stored.Qty, stored.WhCode, stored.Attr01, stored.Attr02));
            // `Skip(1)` drops the row written when the lot was made.
            var rows = History(context, lot.SmID).Skip(1).Select(h => (h.InOutType, h.OldQty, h.NewQty, h.FrWhCode, h.ToWhCode));
            Assert.Equal(new[] { ("+", 10m, 15m, (string)null, (string)null), ("-", 15m, 12m, null, null), (">>", 12m, 12m, "1000", "3000"), ("=", 12m, 4m, null, null) }, rows);
            Assert.Equal((100m, 70m), History(context, lot.SmID).Where(h => h.SdCode == "8200").Select(h => (h.OldDeAttr03, h.NewDeAttr03)).Single());
        }

        [Fact]
        public async Task ARefusedMovementChangesNoQuantityAndWritesNoHistory()
        {
            var context = new DbContext(db.ConnectionString);
            var st = context.St.DataManager;
            var item = Item(context, "ST-REFUSE");
            var lot = TestData.Lot(context, item, "1000", 10);
            var few = TestData.Lot(context, item, "1000", 30);
            var noWarehouse = NewLot(context, item, null);

            // An unknown posting code fails with `InvalidOperationException`, unlike the plain
            // `Exception` of other refusals.
            await Assert.ThrowsAsync<InvalidOperationException>(() => st.StockInOutUpdate(lot, "NO-CODE", 1, "A1"));
            // An unsaved lot with no warehouse is refused before anything is written.
            await Assert.ThrowsAsync<Exception>(() => st.StockInOutUpdate(noWarehouse, "110", 1, "A2"));
            // Packing 150 from a lot of only 30 is refused.
            await Assert.ThrowsAsync<Exception>(() => st.CreateStockPackage(new[] { few }, 150, 100, "U1"));

            Assert.Equal((10m, 30m), (Reload(context, lot.SmID).Qty, Reload(context, few.SmID).Qty));
            // Each saved lot still has only the row from its creation, and the unsaved lot has
            // none.
            Assert.Equal((1, 1, 0), (History(context, lot.SmID).Count, History(context, few.SmID).Count, History(context, noWarehouse.SmID).Count));
            // No box was left in warehouse 4010 for this item by the refused packing.
            Assert.Empty(context.St.ItemStockMaster.SetFilter(x => x.ItemID, FilterTypes.Equle, item.ItemID).SetFilter(x => x.WhCode, FilterTypes.Equle, "4010").GetOnlyItems());
        }

        [Fact]
        public async Task ANestedSplitAndMoveInsideTheCallersTransactionRollBackWithIt()
        {
            var context = new DbContext(db.ConnectionString);
            var st = context.St.DataManager;
            var item = Item(context, "ST-TRAN");
            var lot = TestData.Lot(context, item, "1000", 10);

            // The caller's transaction on the shared `Dac` is opened first, so the split and the
            // move run inside it.
            context.Dac.BeginTran();
            var child = await st.SplitStockItem(lot, 4, "U1");
            await st.MoveStockItem(child, "2000", "U1");
            // The nested calls leave the caller's transaction open instead of committing it.
            Assert.True(context.Dac.IsBeginTran());
            // Rolling back undoes both the split and the move.
            context.Dac.RollBack();

            Assert.Equal(10m, Reload(context, lot.SmID).Qty);
            Assert.Single(History(context, lot.SmID));
            // The child row is gone even though the split had given `child` an `SmID`.
            Assert.Empty(context.St.ItemStockMaster.SetFilter(x => x.SmID, FilterTypes.Equle, child.SmID).GetOnlyItems());
        }
        #endregion
    }
}
