using System;
using PelneZa.Core.DB;
using PelneZa.Core.Model.BS;
using PelneZa.Core.Model.MM;
using PelneZa.Core.Model.ST;

namespace PelneZa.Core.Tests
{
    /// <summary>Rows a user keeps in an installation: a company and division, items, lots.</summary>
    public static class TestData
    {
        public const string Com = "1000";
        public const string Div = "10";

        public static GroupCodeItem Code(DbContext context, string groupCode, string value, string name = null, Action<GroupCodeItem> set = null)
        {
            var item = new GroupCodeItem { GroupCode = groupCode, CodeValue = value, CodeName = name ?? value, ComCode = Com, DivCode = Div };
            set?.Invoke(item);
            return context.Bs.GroupCodeItem.OnlyEntityInsert(item).Result;
        }

        public static ItemMaster Item(DbContext context, string code, Action<ItemMaster> set = null)
        {
            var item = new ItemMaster { ComCode = Com, DivCode = Div, ItemCode = code, ItemName = code, ItemUnit = "EA", IsUse = true, IsRemove = false };
            set?.Invoke(item);
            return context.Mm.ItemMaster.OnlyEntityInsert(item).Result;
        }

        /// <summary>A lot received into a warehouse through the stock engine (movement 110).</summary>
        public static ItemStockMaster Lot(DbContext context, ItemMaster item, string whCode, decimal qty, string lotNo = null)
        {
            var lot = context.St.ItemStockMaster.NewItem();
            lot.ComCode = Com;
            lot.DivCode = Div;
            lot.ItemID = item.ItemID;
            lot.ItemCode = item.ItemCode;
            lot.LotNo = lotNo ?? "LOT-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            lot.WhCode = whCode;
            lot.IsGoodStock = true;
            lot.UpdateUser = "TEST";
            lot.UpdateDate = DateTime.Now;
            return context.St.DataManager.StockInOutUpdate(lot, "110", qty, Guid.NewGuid().ToString()).Result;
        }
    }
}
