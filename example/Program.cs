using System;
using PelneZa.Core.DB;
using PelneZa.Core.Model.MM;
using PelneZa.Core.Model.ST;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Example
{
    /// <summary>
    /// Opens the data layer on a database built from db/, creates an item and a lot, receives stock into the lot
    /// (movement 110) and prints the lot and its history.
    /// Usage: dotnet run --project example -- "Host=localhost;Database=mes;Username=postgres;Password=..."
    /// (or set PELNEZA_DB to the connection string).
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            var connectionString = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("PELNEZA_DB");
            if (string.IsNullOrEmpty(connectionString))
            {
                Console.Error.WriteLine("usage: PelneZa.Core.Example <connection string>   (or set PELNEZA_DB)");
                return 2;
            }
            var db = new DbContext(connectionString);

            var item = db.Mm.ItemMaster.OnlyEntityInsert(new ItemMaster
            {
                ComCode = "1000", DivCode = "10", ItemCode = "EX-" + DateTime.Now.ToString("HHmmss"), ItemName = "Example item",
                ItemUnit = "EA", WhCode = "1000", IsUse = true, IsRemove = false,
            }).Result;
            var lot = db.St.DataManager.CreateStockItem(new ItemStockMaster
            {
                ComCode = item.ComCode, DivCode = item.DivCode, ItemID = item.ItemID, ItemCode = item.ItemCode,
                WhCode = item.WhCode, IsGoodStock = true, UpdateUser = "example",
            });
            lot = db.St.DataManager.StockInOutUpdate(lot, "110", 25, Guid.NewGuid().ToString().ToUpper()).Result;

            Console.WriteLine($"lot {lot.LotNo}: item {item.ItemCode}, warehouse {lot.WhCode}, qty {lot.Qty}");
            foreach (var h in db.St.ItemStockHistory.SetFilter(x => x.SmID, FilterTypes.Equle, lot.SmID).GetOnlyItems())
                Console.WriteLine($"  {h.SdCode} {h.InOutType} {h.OldQty} -> {h.NewQty} (qty {h.Qty}, to {h.ToWhCode})");
            return 0;
        }
    }
}
