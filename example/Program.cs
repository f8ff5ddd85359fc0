using System;
using System.Linq;
using PelneZa.Core.DB;

namespace PelneZa.Core.Example
{
    /// <summary>
    /// Opens the data layer on a database built from db/ and draws the next stock-in document number.
    /// Usage: dotnet run --project example -- "Host=localhost;Database=mes;Username=postgres;Password=..."
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: PelneZa.Core.Example <connection string>");
                return 2;
            }
            var db = new DbContext(args[0]);
            var config = db.Bs.V_CFG_MM_10.GetOnlyItems().First();
            db.Dac.CommandText = $"EXEC {config.GeneratorSiDocNo}";
            Console.WriteLine($"next stock-in number: {(string)db.Dac.ExecuteScalar()}");
            return 0;
        }
    }
}
