/*
 * Integration tests against the fixture database for the V2 item-master and stock services. Each
 * test opens its own DbContext and passes its Dac to the service. It then reads the rows back
 * through that same context, so the reads see any transaction the test opened. Rows come from
 * TestData helpers under the company "1000" and division "10", and each test uses distinct item
 * codes. Lot, history and tag readers order by their ids, so assertions can rely on creation
 * order. Quantities are traced by hand: most tests start from two lots of 10 and 8.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using PelneZa.Core.DB;
using PelneZa.Core.Model.BS;
using PelneZa.Core.Model.MM;
using PelneZa.Core.Model.ST;
using PelneZa.Core.V2;
using Wavegram.RxControls.Data.Entity;
using Xunit;

namespace PelneZa.Core.Tests
{
    public class V2Tests : IClassFixture<DatabaseFixture>
    {
        readonly DatabaseFixture db;
        readonly RxCoreMMService mm = new RxCoreMMService();
        /// <summary>
        /// The stock service is the shared static instance, while the MM service is created per
        /// test class instance.
        /// </summary>
        readonly RxCoreStockService stock = RxCoreService.StockService;

        public V2Tests(DatabaseFixture db)
        {
            this.db = db;
        }

        /// <summary>
        /// Each call opens a new context, so a test keeps one context for both the service call and
        /// its checks.
        /// </summary>
        DbContext Context() => new DbContext(db.ConnectionString);

        /// <summary>
        /// Ordered by SmID, so lots[0] is the first lot created for the item.
        /// </summary>
        static List<ItemStockMaster> Lots(DbContext context, long itemId) =>
            context.St.ItemStockMaster.SetFilter(x => x.ItemID, FilterTypes.Equle, itemId).SetOrderby(x => x.SmID).GetOnlyItems().ToList();

        /// <summary>
        /// Only rows of one movement code for the item, oldest first by SdID.
        /// </summary>
        static List<ItemStockHistory> History(DbContext context, long itemId, string sdCode) =>
            context.St.ItemStockHistory.SetFilter(x => x.ItemID, FilterTypes.Equle, itemId).SetFilter(x => x.SdCode, FilterTypes.Equle, sdCode)
                .SetOrderby(x => x.SdID).GetOnlyItems().ToList();

        static List<ItemMasterTags> Tags(DbContext context, long itemId) =>
            context.Mm.ItemMasterTags.SetFilter(x => x.ItemID, FilterTypes.Equle, itemId).SetOrderby(x => x.TagID).GetOnlyItems().ToList();

        /// <summary>
        /// Builds options for a single opening lot of initQty. ComCode and DivCode are left unset,
        /// and the test at 130 expects AddItemMaster to fill them.
        /// </summary>
        static ItemMasterOpts NewItem(string code, decimal initQty, params ItemMasterTags[] tags) => new ItemMasterOpts
        {
            Item = new ItemMaster { ItemCode = code, ItemName = code, ItemUnit = "EA" },
            InitQty = initQty,
            CreateType = CreateLotTypes.Single,
            User = "TEST",
            Tags = tags.ToList(),
        };

        // Item masters

        [Fact]
        public async Task AddItemMaster_InsertsTheItemItsOpeningLotAndTags()
        {
            var context = Context();
            // The opening quantity 5 should produce one lot of 5 and one history row for code
            // "110" with NewQty 5.
            var result = await mm.AddItemMaster(NewItem("V2-ADD", 5, new ItemMasterTags { Tag = "Color", TagValue = "Red" }), context.Dac);

            Assert.Equal((true, null), (result.IsSuccess, result.ErrorMessage));
            var item = context.Mm.ItemMaster.SetFilter(x => x.ItemCode, FilterTypes.Equle, "V2-ADD").GetOnlyItems().Single();
            Assert.Equal(result.Item.ItemID, item.ItemID);
            Assert.Equal(("1000", "10", "TEST"), (item.ComCode, item.DivCode, item.CreateUser));
            var lot = Lots(context, item.ItemID).Single();
            Assert.Equal(result.Stocks.Single().SmID, lot.SmID);
            Assert.Equal((5m, 5m, "10", true), (lot.Qty, lot.GoodQty, lot.LotStatus, lot.IsGoodStock));
            Assert.Equal(5m, History(context, item.ItemID, "110").Single().NewQty);
            Assert.Equal(("Color", "Red"), Tags(context, item.ItemID).Select(t => (t.Tag, t.TagValue)).Single());
        }

        [Fact]
        public async Task SetItemMaster_UpdatesTheItemAndOnlyTheValueOfAnExistingTag()
        {
            var context = Context();
            var saved = TestData.Item(context, "V2-SET");
            // The existing tag is given as TagID plus a new value. The "Ignored" tag name shows
            // that only TagValue is updated for a known TagID, while a tag without an id is added.
            var tag = await context.Mm.ItemMasterTags.OnlyEntityInsert(new ItemMasterTags { ItemID = saved.ItemID, Tag = "Color", TagValue = "Red" });
            var item = context.Mm.ItemMaster.SetFilter(x => x.ItemID, FilterTypes.Equle, saved.ItemID).GetOnlyItems().Single();
            item.ItemName = "Renamed";

            var result = await mm.SetItemMaster(new ItemMasterOpts
            {
                Item = item,
                Tags = { new ItemMasterTags { TagID = tag.TagID, Tag = "Ignored", TagValue = "Blue" }, new ItemMasterTags { Tag = "Size", TagValue = "L" } },
            }, context.Dac);

            Assert.Equal((true, null), (result.IsSuccess, result.ErrorMessage));
            Assert.Equal(2, result.Tags.Count);
            var stored = context.Mm.ItemMaster.SetFilter(x => x.ItemID, FilterTypes.Equle, saved.ItemID).GetOnlyItems().Single();
            Assert.Equal(("Renamed", "V2-SET", "EA"), (stored.ItemName, stored.ItemCode, stored.ItemUnit));
            // Tags are read ordered by TagID, so the updated "Color" tag precedes the newly added
            // "Size".
            Assert.Equal(new[] { ("Color", "Blue"), ("Size", "L") }, Tags(context, saved.ItemID).Select(t => (t.Tag, t.TagValue)));
        }

        [Fact]
        public async Task AddItemImage_ReplacesTheImageTag()
        {
            var context = Context();
            var item = TestData.Item(context, "V2-IMG");

            Assert.True((await mm.AddItemImage((int)item.ItemID, "first", context.Dac)).IsSuccess);
            // A second call must leave one tag with the latest contents. The apostrophe checks
            // that the text is stored as given.
            Assert.True((await mm.AddItemImage((int)item.ItemID, "it's second", context.Dac)).IsSuccess);

            Assert.Equal("it's second", Tags(context, item.ItemID).Single().TagContents);
        }

        [Fact]
        public async Task GetItemMaster_ListsTheItemMasters()
        {
            var context = Context();
            TestData.Item(context, "V2-LIST-1");
            TestData.Item(context, "V2-LIST-2");

            var items = await mm.GetItemMaster(context.Dac);

            Assert.Contains(items, x => x.ItemCode == "V2-LIST-1");
            Assert.Contains(items, x => x.ItemCode == "V2-LIST-2");
        }

        [Fact]
        public async Task AddItemMaster_ReturnsTheErrorAndRollsBackItsOwnTransaction()
        {
            var context = Context();
            // The cast makes the params array hold one null tag rather than being null itself.
            // AddItemMaster then fails partway, after the item insert has been attempted.
            var result = await mm.AddItemMaster(NewItem("V2-FAIL", 5, (ItemMasterTags)null), context.Dac);

            Assert.False(result.IsSuccess);
            Assert.NotNull(result.ErrorMessage);
            // The service opened and rolled back its own transaction, so none is left open on the
            // Dac.
            Assert.False(context.Dac.IsBeginTran());
            Assert.Empty(context.Mm.ItemMaster.SetFilter(x => x.ItemCode, FilterTypes.Equle, "V2-FAIL").GetOnlyItems());
            // result.Item is still returned on failure, and no lot may remain for its id.
            Assert.Empty(Lots(context, result.Item.ItemID));
        }

        [Fact]
        public async Task ANestedCallInsideTheCallersTransactionRollsBackWithIt()
        {
            var context = Context();
            // With the caller's transaction open, AddItemMaster must neither commit nor end it.
            // The caller's rollback then removes the item, its lot and its history together.
            context.Dac.BeginTran();
            var result = await mm.AddItemMaster(NewItem("V2-NESTED", 5), context.Dac);
            Assert.True(context.Dac.IsBeginTran());
            context.Dac.RollBack();

            Assert.Null(result.ErrorMessage);
            Assert.Empty(context.Mm.ItemMaster.SetFilter(x => x.ItemCode, FilterTypes.Equle, "V2-NESTED").GetOnlyItems());
            Assert.Empty(Lots(context, result.Item.ItemID));
            Assert.Empty(History(context, result.Item.ItemID, "110"));
        }

        // Stock

        [Fact]
        public async Task CreateStockHistory_WritesOneRowAndRefusesToGoBelowZero()
        {
            var context = Context();
            var item = TestData.Item(context, "V2-HIST");
            var lot = TestData.Lot(context, item, "1000", 10);

            // Lot holds 10. Drawing 4 leaves 6, and the later draw of 11 exceeds the 6 left and
            // must throw without writing a row.
            var result = await stock.CreateStockHistory(new CreateStockHistoryOptions { Stock = lot, ActCode = "ACT-1", Qty = 4, SbCode = "120" }, context.Dac);
            await Assert.ThrowsAnyAsync<Exception>(() => stock.CreateStockHistory(new CreateStockHistoryOptions { Stock = lot, ActCode = "ACT-2", Qty = 11, SbCode = "120" }, context.Dac));

            var row = History(context, item.ItemID, "120").Single();
            Assert.Equal(result.HistoryItem.SdID, row.SdID);
            Assert.Equal(("ACT-1", "-", lot.SmID, lot.LotNo, "1000"), (row.ActCode, row.InOutType, row.SmID, row.LotNo, row.ComCode));
            // OldQty 10, Qty 4, NewQty 6. Qty stays positive, and the direction is in InOutType
            // "-".
            Assert.Equal((10m, 4m, 6m), (row.OldQty, row.Qty, row.NewQty));
        }

        [Fact]
        public async Task TheT0280CacheIsReadThroughTheDacItWasGiven()
        {
            var context = Context();
            var lot = TestData.Lot(context, TestData.Item(context, "V2-CACHE"), "1000", 1);
            // SbCodeItems is a static cache. Clearing it forces a reload after the new "V2X" code
            // is inserted inside the open transaction, which only that Dac can see.
            RxCoreStockService.SbCodeItems = null;
            context.Dac.BeginTran();
            // CodeAttr01 "+" on the new code should make the movement add to the lot.
            TestData.Code(context, "T0280", "V2X", set: x => { x.CodeAttr01 = "+"; x.IsUse = true; x.IsRemove = false; });

            var result = await stock.CreateStockHistory(new CreateStockHistoryOptions { Stock = lot, ActCode = "ACT", Qty = 2, SbCode = "V2X" }, context.Dac);
            context.Dac.RollBack();
            // Resets the cache so later tests do not keep the rolled-back "V2X" code.
            RxCoreStockService.SbCodeItems = null;

            // The lot of 1 plus the movement of 2 gives 3, which is only possible if the
            // uncommitted code row was read.
            Assert.Equal(3m, result.HistoryItem.NewQty);
        }

        [Fact]
        public async Task GenerateLOTNO_DrawsTheNextNumberOfSeqLot()
        {
            var context = Context();
            var first = await stock.GenerateLOTNO(context.Dac);
            var second = await stock.GenerateLOTNO(context.Dac);

            Assert.Matches("^L[0-9]+$", first);
            // Two consecutive calls must yield consecutive numbers, for example L41 then L42.
            Assert.Equal(int.Parse(first.Substring(1)) + 1, int.Parse(second.Substring(1)));
        }

        [Fact]
        public async Task CreateStockItem_SingleMakesALotInItsWarehouseMergeAddsToItAndABadLotKeepsItsCode()
        {
            var context = Context();
            var item = TestData.Item(context, "V2-CREATE");
            CreateStockItemOptions Opts(CreateLotTypes type, decimal qty) =>
                new CreateStockItemOptions { ItemID = item.ItemID, CreateType = type, Qty = qty, SbCode = "110", User = "TEST", WhCode = "W6" };

            var single = await stock.CreateStockItem(Opts(CreateLotTypes.Single, 5), context.Dac);
            var merge = Opts(CreateLotTypes.Merge, 3);
            merge.User = "MERGER";
            // Merge adds to the existing lot in W6 instead of creating a lot: 5 + 3 = 8, recorded
            // by the "MERGER" user.
            var merged = await stock.CreateStockItem(merge, context.Dac);
            // Draws 2 with code "120", leaving the good lot at 6.
            await stock.UpdateStockItem(new UpdateStockItemOptions { ItemID = item.ItemID, UpdateType = UpdateLotTypes.Auto, Qty = 2, SbCode = "120", WhCode = "W6" }, context.Dac);
            var bad = Opts(CreateLotTypes.Single, 1);
            bad.Status = LotState.Bad;
            // A bad-status lot without BadTypeCode must be refused.
            await Assert.ThrowsAnyAsync<Exception>(() => stock.CreateStockItem(bad, context.Dac));
            bad.BadTypeCode = "B02";
            await stock.CreateStockItem(bad, context.Dac);
            bad.CreateType = CreateLotTypes.Merge;
            // Merging a bad lot adds to the existing bad lot, 1 then 2, and leaves the good lot
            // alone.
            await stock.CreateStockItem(bad, context.Dac);

            var lots = Lots(context, item.ItemID);
            var lot = lots[0];
            Assert.Equal(lot.SmID, single.CreatedItems.Single().SmID);
            Assert.Equal(lot.SmID, merged.CreatedItems.Single().SmID);
            Assert.Matches("^L[0-9]+$", lot.LotNo);
            Assert.Equal((6m, 6m, 0m, "10", true, "W6"), (lot.Qty, lot.GoodQty, lot.BadQty, lot.LotStatus, lot.IsGoodStock, lot.WhCode));
            // The "110" rows in order: single 0→5, merge 5→8, bad single 0→1, bad merge 1→2.
            Assert.Equal(new[] { (0m, 5m), (5m, 8m), (0m, 1m), (1m, 2m) }, History(context, item.ItemID, "110").Select(h => (h.OldQty, h.NewQty)));
            Assert.Equal("MERGER", History(context, item.ItemID, "110")[1].CreateUser);
            // The bad lot keeps its own status "90" and code "B02", and its quantity is counted as
            // BadQty.
            Assert.Equal((2, 2m, "90", "B02", "W6"), (lots.Count, lots[1].BadQty, lots[1].LotStatus, lots[1].BadTypeCode, lots[1].WhCode));
        }

        /// <summary>An item with two lots of 10 and 8, in that order.</summary>
        static (ItemMaster Item, ItemStockMaster First, ItemStockMaster Second) TwoLots(DbContext context, string code)
        {
            var item = TestData.Item(context, code);
            // The first lot has the lower SmID, which the Lots reader relies on for order.
            return (item, TestData.Lot(context, item, "1000", 10), TestData.Lot(context, item, "1000", 8));
        }

        [Fact]
        public async Task UpdateStockItem_AutoDrawsTheOldestLotsFirstUnderOneActCode()
        {
            var context = Context();
            var (item, first, second) = TwoLots(context, "V2-AUTO");
            var opts = new UpdateStockItemOptions { ItemID = item.ItemID, UpdateType = UpdateLotTypes.Auto, Qty = 15, SbCode = "120", User = "TEST" };

            // Drawing 15 from lots 10 and 8 empties the first lot (10 drawn) and takes 5 from the
            // second, leaving 3.
            await stock.UpdateStockItem(opts, context.Dac);
            opts.Qty = 4;
            // Only 3 remain, so a draw of 4 must throw and change nothing.
            await Assert.ThrowsAnyAsync<Exception>(() => stock.UpdateStockItem(opts, context.Dac));

            Assert.Equal(new[] { 0m, 3m }, Lots(context, item.ItemID).Select(x => x.Qty));
            var rows = History(context, item.ItemID, "120");
            Assert.Equal(new[] { (first.SmID, 10m, 0m), (second.SmID, 5m, 3m) }, rows.Select(h => (h.SmID, h.Qty, h.NewQty)));
            // Both rows of the first draw share one ActCode, which CancelStockItem later uses to
            // reverse them.
            Assert.Single(rows.Select(h => h.ActCode).Distinct());
            Assert.All(rows, h => Assert.Equal(("1000", "V2-AUTO", "TEST"), (h.ComCode, h.ItemCode, h.CreateUser)));

            // The older lot comes first also when it was made later.
            var (late, newer, older) = TwoLots(context, "V2-FIFO");
            // The second-made lot gets the lower FifoIndex1, so it must be drawn first.
            newer.FifoIndex1 = 20240102;
            older.FifoIndex1 = 20240101;
            await context.St.ItemStockMaster.OnlyEntityUpdate(newer);
            await context.St.ItemStockMaster.OnlyEntityUpdate(older);
            await stock.UpdateStockItem(new UpdateStockItemOptions { ItemID = late.ItemID, UpdateType = UpdateLotTypes.Auto, Qty = 12, SbCode = "120", User = "TEST" }, context.Dac);
            // Drawing 12: the "older" lot of 8 goes to 0, then 4 comes from the "newer" lot,
            // leaving 6. The results are listed in SmID order, newer lot first.
            Assert.Equal(new[] { 6m, 0m }, Lots(context, late.ItemID).Select(x => x.Qty));
        }

        [Fact]
        public async Task UpdateStockItem_ManualDrawsTheGivenLotAndRefusesMoreThanItHolds()
        {
            var context = Context();
            var (item, first, second) = TwoLots(context, "V2-MANUAL");
            // Manual ignores ItemID and draws only the lot with TargetLotSmID, here the lot of 8.
            var opts = new UpdateStockItemOptions { TargetLotSmID = second.SmID, UpdateType = UpdateLotTypes.Manual, Qty = 6, SbCode = "120" };

            await stock.UpdateStockItem(opts, context.Dac);
            // After 8 - 6 = 2, a second draw of 6 exceeds the lot and must throw.
            await Assert.ThrowsAnyAsync<Exception>(() => stock.UpdateStockItem(opts, context.Dac));

            Assert.Equal(new[] { 10m, 2m }, Lots(context, item.ItemID).Select(x => x.Qty));
            Assert.Equal((8m, 6m, 2m), History(context, item.ItemID, "120").Select(h => (h.OldQty, h.Qty, h.NewQty)).Single());
        }

        [Fact]
        public async Task ChangeQtyStockItem_DrawsTheGivenLotOfEachItem()
        {
            var context = Context();
            var (a, _, aSecond) = TwoLots(context, "V2-CHANGE-A");
            var (b, bFirst, _) = TwoLots(context, "V2-CHANGE-B");

            // One call applies each item's own target lot and quantity: A's second lot goes from 8
            // to 7, and B's first lot goes from 10 to 0.
            await stock.ChangeQtyStockItem(new ChangeQtyStockItemOptions
            {
                UpdateType = UpdateLotTypes.Manual,
                Items =
                {
                    new UpdateStockItemOptions { ItemID = a.ItemID, TargetLotSmID = aSecond.SmID, Qty = 1, SbCode = "120" },
                    new UpdateStockItemOptions { ItemID = b.ItemID, TargetLotSmID = bFirst.SmID, Qty = 10, SbCode = "120" },
                },
            }, context.Dac);

            Assert.Equal(new[] { 10m, 7m }, Lots(context, a.ItemID).Select(x => x.Qty));
            Assert.Equal(new[] { 0m, 8m }, Lots(context, b.ItemID).Select(x => x.Qty));
        }

        [Fact]
        public async Task CancelStockItem_ReversesTheMovementsOfTheActCode()
        {
            var context = Context();
            var (item, first, second) = TwoLots(context, "V2-CANCEL");
            await stock.UpdateStockItem(new UpdateStockItemOptions { ItemID = item.ItemID, UpdateType = UpdateLotTypes.Auto, Qty = 15, SbCode = "120" }, context.Dac);
            var actCode = History(context, item.ItemID, "120").First().ActCode;

            // Reverses the draw of 10 and 5. The reversal rows carry code "C120", and the lots
            // return to 10 and 8.
            await stock.CancelStockItem(context.Dac, actCode);

            Assert.Equal(new[] { 10m, 8m }, Lots(context, item.ItemID).Select(x => x.Qty));
            Assert.Equal(new[] { (first.SmID, 10m, 10m), (second.SmID, 5m, 8m) },
                History(context, item.ItemID, "C120").Select(h => (h.SmID, h.Qty, h.NewQty)));
        }
    }
}
