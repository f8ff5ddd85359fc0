/*
 * Integration tests that run the BgDataManager of a DbContext against the database of the shared
 * DatabaseFixture and check the rows it writes and reads for work receipts. Each test builds its
 * own Lab: a new DbContext, an item and four M0081 route steps under a random route code, so its
 * rows do not mix with those of other tests. Receipts are created through CreateItemReceipt,
 * usually by Register. Tests then edit, remove, post, ship or report on them and read the receipt,
 * line, lot, tag and work order rows back through the context's repositories. A few checks send
 * raw SQL through the context's shared data access object.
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
using Xunit;

namespace PelneZa.Core.Tests
{
    /// <summary>
    /// xUnit creates one DatabaseFixture for the whole class and passes that same instance to the
    /// constructor of every test.
    /// </summary>
    public class BgTests : IClassFixture<DatabaseFixture>
    {
        readonly DatabaseFixture db;

        public BgTests(DatabaseFixture db)
        {
            this.db = db;
        }

        /// <summary>
        /// A dental lab's item on a route of four M0081 steps (Cast, Trim, Polish, Pack; registered out of
        /// order), and the receipts of a customer's work.
        /// </summary>
        sealed class Lab
        {
            public readonly DbContext Ctx;
            public readonly ItemMaster Item;
            /// <summary>
            /// "R" plus the first six hex digits of a new Guid, seven characters in all, e.g.
            /// "R1a2b3c". Every step code is this value plus "-" and a step number.
            /// </summary>
            public readonly string Route = "R" + Guid.NewGuid().ToString("N").Substring(0, 6);

            public Lab(string connectionString)
            {
                Ctx = new DbContext(connectionString);
                // ItemAttr02 names the item's route and ItemAttr03 its first step, Route-10.
                Item = TestData.Item(Ctx, Route, i => { i.ItemAttr02 = Route; i.ItemAttr03 = Route + "-10"; i.WhCode = "WH-IN"; });
                // Steps are registered in the order 30, 10, 40, 20, so a test only passes if the
                // code sorts steps by their number rather than by insertion order. Each step
                // stores the route in CodeAttr01, its number in CodeAttr02, the WH-IN warehouse in
                // CodeAttr07 and its own code in CodeAttr08.
                foreach (var (no, name) in new[] { ("30", "Polish"), ("10", "Cast"), ("40", "Pack"), ("20", "Trim") })
                    TestData.Code(Ctx, "M0081", Route + "-" + no, name, c => { c.CodeAttr01 = Route; c.CodeAttr02 = no; c.CodeAttr07 = "WH-IN"; c.CodeAttr08 = Route + "-" + no; c.CodeAttr12 = "true"; });
            }

            /// <summary>
            /// Single throws unless exactly one M0081 row has the code Route-no.
            /// </summary>
            public GroupCodeItem Step(string no) => Ctx.Bs.GroupCodeItem.SetFilter(x => x.GroupCode, FilterTypes.Equle, "M0081").SetFilter(x => x.CodeValue, FilterTypes.Equle, Route + "-" + no).GetOnlyItems().Single();

            /// <summary>
            /// Builds an unsaved receipt for customer C001 with one new line per tooth. The dates
            /// run from 2024-06-03 to 2024-06-07, and the shipment test expects the end date on the
            /// shipment order and in IrmAttr05.
            /// </summary>
            public ItemReceiptMaster NewReceipt(decimal qty, params string[] teeth)
            {
                var m = Ctx.Sd.ItemReceiptMaster.NewItem();
                m.ComCode = TestData.Com; m.DivCode = TestData.Div; m.CustCode = "C001";
                m.Item = Item; m.ItemID = Item.ItemID; m.ItemCode = Item.ItemCode; m.ReceiptQty = qty;
                m.ReceiptStartDate = new DateTime(2024, 6, 3); m.ReceiptEndDate = new DateTime(2024, 6, 7);
                m.CreateUser = m.UpdateUser = "clerk";
                m.DetailItems = teeth.Select(t => new ItemReceiptDetail { TargetItemValue = t, ItemID = Item.ItemID, ItemCode = Item.ItemCode, __IsNew = true }).ToList();
                return m;
            }

            /// <summary>
            /// Returns the same object it passed in, and later tests read IrmID and PromID from it,
            /// so they rely on CreateItemReceipt filling those in on the given master.
            /// </summary>
            public ItemReceiptMaster Register(decimal qty, params string[] teeth)
            {
                var m = NewReceipt(qty, teeth);
                Ctx.Sd.BgDataManager.CreateItemReceipt(m, "clerk").Wait();
                return m;
            }

            public ItemReceiptMaster Receipt(long irmId) => Ctx.Sd.ItemReceiptMaster.SetFilter(x => x.IrmID, FilterTypes.Equle, irmId).GetOnlyItems().Single();
            public List<ItemReceiptDetail> Details(long irmId) => Ctx.Sd.ItemReceiptDetail.SetFilter(x => x.IrmID, FilterTypes.Equle, irmId).GetOnlyItems().ToList();
            public ItemStockMaster Lot(string lotNo) => Ctx.St.ItemStockMaster.SetFilter(x => x.LotNo, FilterTypes.Equle, lotNo).GetOnlyItems().Single();
            /// <summary>
            /// SingleOrDefault rather than Single, so a tag that has been deleted reads as null.
            /// The remove test depends on this.
            /// </summary>
            public ItemStockMasterTags Tag(long tagId) => Ctx.St.ItemStockMasterTags.SetFilter(x => x.TagID, FilterTypes.Equle, tagId).GetOnlyItems().SingleOrDefault();
            public ProductRouteOrderMaster Order(long promId) => Ctx.Pp.ProductRouteOrderMaster.SetFilter(x => x.PromID, FilterTypes.Equle, promId).GetOnlyItems().Single();
            /// <summary>
            /// Ordered by ProdNo, so index 0 is the Cast step and index 3 the Pack step.
            /// </summary>
            public List<ProductRouteOrderDetail> Steps(long promId) => Ctx.Pp.ProductRouteOrderDetail.SetFilter(x => x.PromID, FilterTypes.Equle, promId).SetOrderby(x => x.ProdNo).GetOnlyItems().ToList();

            /// <summary>
            /// The Dac's command is shared by the whole context and keeps its parameters and
            /// CommandType between calls. Clearing the parameters and setting Text first keeps an
            /// earlier stored procedure call or its parameters from leaking into this SQL.
            /// </summary>
            public object Scalar(string sql)
            {
                Ctx.Dac.ClearParameter();
                Ctx.Dac.Command.CommandType = System.Data.CommandType.Text;
                Ctx.Dac.CommandText = sql;
                return Ctx.Dac.ExecuteScalar();
            }
        }

        Lab NewLab() => new Lab(db.ConnectionString);

        [Fact]
        public void CreateItemReceipt_MakesTheLotsTheRouteWorkOrderAndTheToothTags()
        {
            var lab = NewLab();
            // One piece and two teeth, so two lines.
            var master = lab.NewReceipt(1, "11", "21");

            var res = lab.Ctx.Sd.BgDataManager.CreateItemReceipt(master, "clerk").Result;

            var stored = lab.Receipt(res.IrmID);
            // IrmAttr02 to IrmAttr04 hold the names of the first three steps in step order, Cast,
            // Trim and Polish, even though Polish was registered first.
            Assert.Equal(("Cast", "Trim", "Polish"), (stored.IrmAttr02, stored.IrmAttr03, stored.IrmAttr04));
            var details = lab.Details(res.IrmID);
            Assert.Equal(new[] { "11", "21" }, details.Select(x => x.TargetItemValue));
            foreach (var detail in details)
            {
                // Each line gets its own TEETH tag whose value is the line's tooth.
                Assert.Equal(("TEETH", detail.TargetItemValue), (lab.Tag(detail.TagID).Tag, lab.Tag(detail.TagID).TagValue));
                var lot = lab.Lot(detail.LotNo);
                // Each line gets its own lot holding the receipt quantity of 1. The lot sits on
                // the item's route at its first step, belongs to customer C001 and is the stock
                // row its tag points to.
                Assert.Equal((1m, lab.Route, lab.Route + "-10", "C001", lab.Tag(detail.TagID).SmID), (lot.Qty, lot.Attr01, lot.Attr02, lot.FrCustCode, lot.SmID));
            }
            // The work order's PromAttr01 lists the lot numbers, comma-separated, in the order of
            // the lines.
            Assert.Equal(string.Join(",", details.Select(x => x.LotNo)), lab.Order(stored.PromID).PromAttr01);
            // Substring removes the seven-character route prefix, so "R1a2b3c-10" becomes "-10"
            // and the check does not depend on the random route.
            Assert.Equal(new[] { "-10", "-20", "-30", "-40" }, lab.Steps(stored.PromID).Select(x => x.RouteDetailCode.Substring(lab.Route.Length)));
        }

        [Fact]
        public void CreateItemReceipt2AndTheEdits_SaveTheReceiptAsGiven()
        {
            var lab = NewLab();
            var master = lab.NewReceipt(2, "11", "12");
            // CreateItemReceipt2 stores the lines as given. Later steps show that these lines have
            // no tag.
            var res = lab.Ctx.Sd.BgDataManager.CreateItemReceipt2(master, "upload").Result;
            Assert.Equal(new[] { "11", "12" }, lab.Details(res.IrmID).Select(x => x.TargetItemValue));

            master.IrmAttr02 = "Cast";
            master.DetailItems[0].Remark = "chipped";
            // The overload with a user name saves changed master fields and line fields alike.
            lab.Ctx.Sd.BgDataManager.EditItemReceipt2(master, "clerk").Wait();
            Assert.Equal(("Cast", "chipped"), (lab.Receipt(res.IrmID).IrmAttr02, lab.Details(res.IrmID)[0].Remark));

            // From the web: the same quantity takes the new tooth notation by position; a new quantity keeps the lines.
            var web = lab.Receipt(res.IrmID);
            // The quantity stays at 2 and two lines are passed, so the lines are replaced by
            // position. The first line takes "21" and the second "22", and both are stamped
            // "Web-User" no matter what user the receipt carries.
            Assert.True(lab.Ctx.Sd.BgDataManager.EditItemReceipt2(web, new List<ItemReceiptDetail> { new ItemReceiptDetail { TargetItemValue = "21" }, new ItemReceiptDetail { TargetItemValue = "22", Remark = "web" } }).Result);
            Assert.Equal(new[] { ("21", "Web-User"), ("22", "Web-User") }, lab.Details(res.IrmID).Select(x => (x.TargetItemValue, x.UpdateUser)));
            web.ReceiptQty = 3;
            // An empty line list with a new quantity only changes the master's ReceiptQty. The
            // IrmID of -1 matches no receipt, so that call returns false.
            Assert.True(lab.Ctx.Sd.BgDataManager.EditItemReceipt2(web, new List<ItemReceiptDetail>()).Result);
            Assert.Equal(3m, lab.Receipt(res.IrmID).ReceiptQty);
            Assert.False(lab.Ctx.Sd.BgDataManager.EditItemReceipt2(new ItemReceiptMaster { IrmID = -1 }, new List<ItemReceiptDetail>()).Result);

            // UpdateItemReceipt writes the line only together with its tag.
            var tag = lab.Ctx.St.ItemStockMasterTags.OnlyEntityInsert(new ItemStockMasterTags { Tag = "TEETH", TagValue = "21" }).Result;
            var line = lab.Details(res.IrmID)[0];
            line.TagID = tag.TagID;
            line.TargetItemValue = "31";
            // The line has a TagID, so the new tooth "31" is written both to the tag's value and
            // to the line.
            Assert.True(lab.Ctx.Sd.BgDataManager.UpdateItemReceipt(line).Result);
            Assert.Equal(("31", "31"), (lab.Tag(tag.TagID).TagValue, lab.Details(res.IrmID)[0].TargetItemValue));
            var untagged = lab.Details(res.IrmID)[1];
            untagged.TargetItemValue = "41";
            // This line has no tag. The call still returns true, but the line keeps "22".
            Assert.True(lab.Ctx.Sd.BgDataManager.UpdateItemReceipt(untagged).Result);
            Assert.Equal("22", lab.Details(res.IrmID)[1].TargetItemValue);

            web.IrmAttr05 = "2024-06-07 00:00:00";
            // IrmAttr05 is a string column and is stored exactly as given.
            Assert.True(lab.Ctx.Sd.BgDataManager.UpdateItemReceiptMaster(web).Result);
            Assert.Equal("2024-06-07 00:00:00", lab.Receipt(res.IrmID).IrmAttr05);
        }

        [Fact]
        public void EditItemReceipt_CarriesTheNewToothAndQuantityToTheTagTheLotAndTheWorkOrder()
        {
            var lab = NewLab();
            // Registers one piece with tooth 11, then changes both the tooth and the quantity
            // before saving.
            var master = lab.Register(1, "11");
            master.SelectedTargetValue = "12";
            master.ReceiptQty = 3;

            Assert.True(lab.Ctx.Sd.BgDataManager.EditItemReceipt(master).Result);

            var detail = lab.Details(master.IrmID).Single();
            Assert.Equal(("12", "12"), (detail.TargetItemValue, lab.Tag(detail.TagID).TagValue));
            // The new quantity of 3 goes to the lot as both Qty and GoodQty.
            Assert.Equal((3m, 3m), (lab.Lot(detail.LotNo).Qty, lab.Lot(detail.LotNo).GoodQty));
            Assert.All(lab.Steps(master.PromID), s => Assert.Equal((3m, 3m), (s.ProdOrderQty, s.ProdOrderLeftQty)));
            // The work order's OrderQty is expected to be 12 while the receipt holds 3.
            Assert.Equal((12m, 3m), (lab.Order(master.PromID).OrderQty, lab.Receipt(master.IrmID).ReceiptQty));
        }

        [Fact]
        public void RemoveAndDeleteItemReceipt_CancelTheStockAndFlagTheRows()
        {
            var lab = NewLab();
            // Two pieces, so each of the two lots holds 2.
            var master = lab.Register(2, "11", "12");
            var details = lab.Details(master.IrmID);

            Assert.True(lab.Ctx.Sd.BgDataManager.RemoveItemReceipt(master, "clerk").Result);

            // Removing a receipt cancels its stock. Every lot drops to 0 and every tooth tag is
            // deleted, as the null returned by Tag shows.
            Assert.All(details, d => Assert.Equal(0m, lab.Lot(d.LotNo).Qty));
            Assert.All(details, d => Assert.Null(lab.Tag(d.TagID)));
            // The rows themselves stay. The work order, its steps, the lines and the receipt are
            // only flagged IsRemove and cleared of IsUse, and the lines are stamped with the
            // removing user.
            Assert.Equal((true, false), (lab.Order(master.PromID).IsRemove, lab.Order(master.PromID).IsUse));
            Assert.All(lab.Steps(master.PromID), s => Assert.Equal((true, false), (s.IsRemove, s.IsUse)));
            Assert.All(lab.Details(master.IrmID), d => Assert.Equal((true, false, "clerk"), (d.IsRemove, d.IsUse, d.UpdateUser)));
            Assert.Equal((true, false), (lab.Receipt(master.IrmID).IsRemove, lab.Receipt(master.IrmID).IsUse));

            // One line of a receipt of two pieces.
            var two = lab.Register(2, "21", "22");
            var line = lab.Details(two.IrmID)[1];
            // Deleting one line of a two-piece receipt lowers ReceiptQty from 2 to 1. It zeroes
            // only that line's lot, and the other lot keeps its 2.
            Assert.True(lab.Ctx.Sd.BgDataManager.DeleteItemReceipt(line).Result);
            Assert.Equal(1m, lab.Receipt(two.IrmID).ReceiptQty);
            Assert.Equal((true, false), (lab.Details(two.IrmID)[1].IsRemove, lab.Details(two.IrmID)[1].IsUse));
            Assert.Equal((0m, 2m), (lab.Lot(line.LotNo).Qty, lab.Lot(lab.Details(two.IrmID)[0].LotNo).Qty));
        }

        [Fact]
        public void CreateProductReceiptResult_PostsTheStepUsesTheCustomersGoldAndMovesTheReceiptOn()
        {
            var lab = NewLab();
            var receipt = lab.Register(1, "11");
            var detail = lab.Details(receipt.IrmID).Single();
            var gold = TestData.Item(lab.Ctx, "AU" + lab.Route, i => { i.ItemType = "GOLD"; i.WhCode = "WH-GOLD"; });
            // Ten units of the customer's gold. FrCustCode is set afterwards because TestData.Lot
            // is not given a customer.
            var goldLot = TestData.Lot(lab.Ctx, gold, "WH-GOLD", 10);
            goldLot.FrCustCode = "C001";
            lab.Ctx.St.ItemStockMaster.OnlyEntityUpdate(goldLot).Wait();
            var lot = lab.Lot(detail.LotNo);
            // These values are set only on the object in memory and are never saved; they reach
            // the method through the lot list. DeAttr04 of 1.5 is the gold the step uses.
            lot.DeAttr04 = 1.5m; lot.GoldType = gold.ItemCode; lot.Qty_DeAttr02 = 0.3m;
            var step = lab.Steps(receipt.PromID)[0];

            // Posts the Cast step, index 0 in ProdNo order, for the single lot.
            Assert.True(lab.Ctx.Sd.BgDataManager.CreateProductReceiptResult(step, new List<ItemStockMaster> { lot }, true, "C001", receipt).Result);

            var result = lab.Ctx.Pp.ProductRouteResultMaster.SetFilter(x => x.ProdID, FilterTypes.Equle, step.ProdID).GetOnlyItems().Single();
            // The good quantity of 1 uses up the step's whole order, leaving 0 to make.
            Assert.Equal((1m, 0m), (result.GoodQty, lab.Steps(receipt.PromID)[0].ProdOrderLeftQty));
            // The gold lot drops from 10 to 8.5, which is the 1.5 given in DeAttr04.
            Assert.Equal(8.5m, lab.Lot(goldLot.LotNo).Qty);
            var tag = lab.Ctx.St.ItemStockMasterTags.SetFilter(x => x.SmID, FilterTypes.Equle, lot.SmID).SetFilter(x => x.Tag, FilterTypes.Equle, "GOLD").GetOnlyItems().Single();
            // The GOLD tag holds five ';'-separated fields: the step code, the gold item, the
            // step's UseGold and ConsumeGold, and the lot's Qty_DeAttr02 of 0.3.
            Assert.Equal($"{lab.Route}-10;{gold.ItemCode};{step.UseGold};{step.ConsumeGold};0.3", tag.TagValue);
            var stored = lab.Receipt(receipt.IrmID);
            // The three step names shift on by one to Trim, Polish and Pack, and the receipt is
            // not yet complete.
            Assert.Equal(("Trim", "Polish", "Pack", 0m), (stored.IrmAttr02, stored.IrmAttr03, stored.IrmAttr04, stored.CompleteQty));

            // A step with no lot at it posts nothing; the last step completes the receipt.
            Assert.False(lab.Ctx.Sd.BgDataManager.CreateProductReceiptResult(lab.Steps(receipt.PromID)[3], new List<ItemStockMaster>(), false, "C001", stored).Result);
            lot = lab.Lot(detail.LotNo);
            // Moves the lot straight to the last step so that the Pack step has a lot to post.
            lot.Attr02 = lab.Route + "-40";
            lab.Ctx.St.ItemStockMaster.OnlyEntityUpdate(lot).Wait();
            Assert.True(lab.Ctx.Sd.BgDataManager.CreateProductReceiptResult(lab.Steps(receipt.PromID)[3], new List<ItemStockMaster>(), false, "C001", stored).Result);
            stored = lab.Receipt(receipt.IrmID);
            // Once the last step is posted, the step names become empty strings rather than null,
            // and CompleteQty takes the receipt quantity of 1.
            Assert.Equal(("", "", "", 1m), (stored.IrmAttr02, stored.IrmAttr03, stored.IrmAttr04, stored.CompleteQty));
        }

        [Fact]
        public void CreateShipmentReceiptResult_ShipsTheReceiptsLotsAndCompletesIt()
        {
            var lab = NewLab();
            // One piece with two teeth, giving two lots of 1 each.
            var master = lab.Register(1, "11", "21");

            Assert.True(lab.Ctx.Sd.BgDataManager.CreateShipmentReceiptResult(master, false).Result);

            var details = lab.Details(master.IrmID);
            Assert.All(details, d => Assert.Equal((true, 0m), (d.IsComplete, lab.Lot(d.LotNo).Qty)));
            var shipped = lab.Ctx.Sd.ShipmentOrderResultDetail.SetFilter(x => x.LotNo, FilterTypes.In, details.Select(d => d.LotNo).ToList()).GetOnlyItems().ToList();
            // One shipment line per lot, with the lots' quantities of 1 and 1 adding up to 2.
            Assert.Equal((2, 2m), (shipped.Count, shipped.Sum(x => x.Qty)));
            var order = lab.Ctx.Sd.ShipmentOrderMaster.SetFilter(x => x.SomID, FilterTypes.Equle, shipped[0].SomID).GetOnlyItems().Single();
            // The shipment order gets status "30", the receipt's customer and the receipt's end
            // date.
            Assert.Equal(("30", "C001", new DateTime(2024, 6, 7)), (order.SomStatus, order.CustCode, order.SomDate));
            var stored = lab.Receipt(master.IrmID);
            // CompleteQty is the receipt quantity of 1, not the count of lots, and IrmAttr05 takes
            // the end date as the text "2024-06-07 00:00:00".
            Assert.Equal((true, "2024-06-07 00:00:00", 1m), (stored.IsCompleted, stored.IrmAttr05, stored.CompleteQty));
        }

        [Fact]
        public void GetNonDepositPriceGroupByCustCode_ListsTheCustomersWithAnUnsoldLossPrice()
        {
            var lab = NewLab();
            var other = TestData.Item(lab.Ctx, lab.Route + "B");
            // IcpAttr01 holds the price as text. C001 has two priced items, C002 has one and C003
            // has a row without a price.
            foreach (var (cust, item, price) in new[] { ("C001", lab.Item, "12.5"), ("C001", other, "3"), ("C002", lab.Item, "7"), ("C003", lab.Item, null) })
                lab.Ctx.Mm.ItemCustomerPrice.OnlyEntityInsert(new ItemCustomerPrice { ComCode = TestData.Com, DivCode = TestData.Div, CustCode = cust, CustCodeName = "Lab " + cust, ItemID = item.ItemID, ItemCode = item.ItemCode, IcpAttr01 = price }).Wait();
            // Only C002 is given a stock lot of this item.
            var lot = TestData.Lot(lab.Ctx, lab.Item, "WH-IN", 4);
            lot.FrCustCode = "C002";
            lab.Ctx.St.ItemStockMaster.OnlyEntityUpdate(lot).Wait();

            // The first method lists each customer once and leaves out C003, whose price is null.
            Assert.Equal(new[] { ("C001", "Lab C001"), ("C002", "Lab C002") }, lab.Ctx.Sd.BgDataManager.GetNonDepositPriceGroupByCustCode().Result.Select(x => (x.CustCode, x.CustCodeName)));
            // The second method returns one row per priced item, with the text parsed to a
            // decimal. C001's 12.5 and 3 are not added together.
            Assert.Equal(new[] { ("C001", 12.5m), ("C001", 3m), ("C002", 7m) }, lab.Ctx.Sd.BgDataManager.GetNonDepositPriceGroupByCustCode2().Result.Select(x => (x.CustCode, x.NonDepositPrice.Value)).OrderBy(x => x.CustCode));
            // Of the priced customers, only C002, the one given a lot, is returned.
            Assert.Equal("C002", lab.Ctx.Sd.BgDataManager.GetNonDepositPriceGroupByCustCode3().Result.Single().CustCode);
        }

        [Fact]
        public void GetGoldStockItemsAndGoldItems_ReadTheCustomersGold()
        {
            var lab = NewLab();
            var gold = TestData.Item(lab.Ctx, "AU" + lab.Route, i => i.ItemType = "GOLD");
            // C007 holds two gold lots of 3 and 2, and C008 one of 9.
            foreach (var (qty, cust) in new[] { (3m, "C007"), (2m, "C007"), (9m, "C008") })
            {
                var lot = TestData.Lot(lab.Ctx, gold, "WH-GOLD", qty);
                lot.FrCustCode = cust;
                lab.Ctx.St.ItemStockMaster.OnlyEntityUpdate(lot).Wait();
            }
            var work = TestData.Lot(lab.Ctx, lab.Item, "WH-IN", 1);
            work.FrCustCode = "C007";
            lab.Ctx.St.ItemStockMaster.OnlyEntityUpdate(work).Wait();
            // A work lot of C007 is tagged with the same five-field GOLD layout that
            // CreateProductReceiptResult writes, here with an empty last field.
            lab.Ctx.St.ItemStockMasterTags.OnlyEntityInsert(new ItemStockMasterTags { SmID = work.SmID, Tag = "GOLD", TagValue = $"{lab.Route}-10;{gold.ItemCode};1.5;0.2;" }).Wait();

            var stock = lab.Ctx.Sd.BgDataManager.GetGoldStockItemsByCustCode(TestData.Com, TestData.Div, "C007", "GOLD").Result.Single();
            // C007's two gold lots come back as a single row with 3 + 2 = 5.
            Assert.Equal((gold.ItemID, gold.ItemCode, 5m), (stock.ItemID, stock.ItemCode, stock.Qty));
            // The last argument filters by item type, so "SILVER" finds nothing.
            Assert.Empty(lab.Ctx.Sd.BgDataManager.GetGoldStockItemsByCustCode(TestData.Com, TestData.Div, "C007", "SILVER").Result);
            Assert.Equal((gold.ItemID, "GOLD"), lab.Ctx.Sd.BgDataManager.GetGoldItemAsync(TestData.Com, TestData.Div, "C007").Result.Select(x => (x.ItemID, x.ItemType)).Single());
            // C008 holds 9 units of gold but has no work lot with a GOLD tag, and the expected
            // result for it is empty.
            Assert.Empty(lab.Ctx.Sd.BgDataManager.GetGoldItemAsync(TestData.Com, TestData.Div, "C008").Result);
        }

        [Fact]
        public void UpdateEslInfomation_StoresTheLabelsRow()
        {
            var lab = NewLab();
            var label = new ESLInfomation_ViewModel { EslID = "ESL-" + lab.Route, TargetName = "11", Customer = "Dental Lab", Op1 = "Cast", Progress = "10%" };

            Assert.True(lab.Ctx.Sd.BgDataManager.UpdateEslInfomation(label).Result);
            label.Progress = "50%";
            // The second call has the same EslID and updates the existing row, so Progress reads
            // 50%.
            Assert.True(lab.Ctx.Sd.BgDataManager.UpdateEslInfomation(label).Result);

            // In PostgreSQL, || with a NULL gives NULL. The expected text ending in "|" therefore
            // means that op2, never set, was stored as an empty string.
            Assert.Equal("Dental Lab|Cast|50%|", lab.Scalar($"SELECT customer || '|' || op1 || '|' || progress || '|' || op2 FROM dbo.eslinfo WHERE eslid = 'ESL-{lab.Route}'"));
            Assert.False(lab.Ctx.Sd.BgDataManager.UpdateEslInfomation(null).Result);
        }

        [Fact]
        public void FindDetailStock_SumsTheItemsLotsAtTheRouteStep()
        {
            var lab = NewLab();
            // Two lots, each holding the receipt quantity of 2, both at step 10.
            lab.Register(2, "11", "12");

            // 2 + 2 = 4 at the first step, while nothing has reached step 20 yet.
            Assert.Equal(4m, lab.Ctx.Sd.BgDataManager.FindDetailStock(lab.Item, lab.Step("10")).Result);
            Assert.Equal(0m, lab.Ctx.Sd.BgDataManager.FindDetailStock(lab.Item, lab.Step("20")).Result);
        }

        [Fact]
        public void GetItemMasterFlow_ListsTheBomAndTheRouteComponentsByLevel()
        {
            var lab = NewLab();
            var part = TestData.Item(lab.Ctx, "P" + lab.Route);
            var screw = TestData.Item(lab.Ctx, "S" + lab.Route);
            // Raw SQL with the flags written as 1 and 0. Scalar is used only to run the INSERT,
            // and its result is ignored.
            void Bom(ItemMaster parent, ItemMaster child) => lab.Scalar($"INSERT INTO mm.bommaster (comcode, divcode, parentitemid, itemid, itemcode, requirements, isuse, isremove) VALUES ('{TestData.Com}', '{TestData.Div}', {parent.ItemID}, {child.ItemID}, '{child.ItemCode}', 1, 1, 0)");
            Bom(lab.Item, part);
            lab.Ctx.Mm.BomRouteMaster.OnlyEntityInsert(new BomRouteMaster { ComCode = TestData.Com, DivCode = TestData.Div, ParentItemID = lab.Item.ItemID, ItemID = screw.ItemID, ItemCode = screw.ItemCode, RouteMasterCode = lab.Route, RouteDetailCode = lab.Route + "-20", Requirements = 2, IsUse = true, IsRemove = false }).Wait();

            var flow = lab.Ctx.Sd.BgDataManager.GetItemMasterFlow(lab.Item).Result;

            // The root item is listed at level 0 with no type. The BOM child is listed at level 1
            // with type "BOM", and the route component at level 1 with "ROUTE-" plus the name of
            // step -20, Trim.
            Assert.Equal(new[] { (lab.Item.ItemCode, 0, (string)null), (part.ItemCode, 1, "BOM"), (screw.ItemCode, 1, "ROUTE-Trim") }, flow.Select(x => (x.Item.ItemCode, x.DisplayLevel, x.DisplayType)));

            // Putting the item under its own child makes the cycle item → part → item.
            Bom(part, lab.Item);
            // Wait wraps the failure in an AggregateException, so the message is read from
            // InnerException.
            var error = Assert.ThrowsAny<Exception>(() => lab.Ctx.Sd.BgDataManager.GetItemMasterFlow(lab.Item).Wait());
            Assert.Contains("순환루프", error.InnerException.Message);
        }

        [Fact]
        public void GetRouteWorkOrderReportSource_ListsTheWorkOrdersStepsInOrder()
        {
            var lab = NewLab();
            var master = lab.Register(1, "11");

            var rows = lab.Ctx.Sd.BgDataManager.GetRouteWorkOrderReportSource(master.PromID).Result;

            // Rows come back in step order even though the steps were registered out of order.
            Assert.Equal(new[] { "Cast", "Trim", "Polish", "Pack" }, rows.Select(x => x.RouteDetailName));
            Assert.All(rows, r => Assert.Equal((lab.Order(master.PromID).PromNo, lab.Item.ItemCode, 1m), (r.PromNo, r.ItemCode, r.ProdOrderQty)));
        }

        [Fact]
        public void GetPrettyDate_TellsHowLongAgo()
        {
            var bg = NewLab().Ctx.Sd.BgDataManager;
            // now is taken once, so every age is measured in whole seconds from the same moment.
            var now = DateTime.Now;
            // The ages are 30 s, 1.5 min, 2.5 min, 1.5 h, 5 h, 1.5 days, 5 days, 31 days, 366 days
            // and a date two days ahead. So 90 and 150 seconds expect 1 and 2 minutes, 31 days
            // expects 2 months, and a future time gives null.
            Assert.Equal(new[] { "방금 전", "1분 전", "2분 전", "1 시간 전", "5시간 전", "하루 전", "5일 전", "2개월 전", "2년 전", null },
                new[] { 30, 90, 150, 5400, 18000, 129600, 432000, 31 * 86400, 366 * 86400, -2 * 86400 }.Select(s => bg.GetPrettyDate(now.AddSeconds(-s))));
        }
    }
}
