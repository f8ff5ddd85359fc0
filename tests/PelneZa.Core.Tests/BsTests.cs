/*
 * Checks the group-code lookups of the Bs data manager and the numbering procedures named by
 * configuration rows, against the fresh database that DatabaseFixture gives this class. The first
 * two tests insert GroupCodeItem rows and query them back by code, company and division, showing
 * which rows a lookup skips. The third reads configuration views and rows, runs each named
 * procedure twice through the context's Dac, and checks every result against an expected prefix.
 * CodeRow and Draw are its helpers.
 */
using System.Collections.Generic;
using System.Linq;
using PelneZa.Core.DataManager;
using PelneZa.Core.DB;
using PelneZa.Core.Model.BS;
using Wavegram.RxControls.Data.Entity;
using Xunit;

namespace PelneZa.Core.Tests
{
    public class BsTests : IClassFixture<DatabaseFixture>
    {
        readonly DatabaseFixture db;

        public BsTests(DatabaseFixture db)
        {
            this.db = db;
        }

        [Fact]
        public void GetControlTitleGcCode_FindsTheActiveT0990RowOfTheCompanyAndDivision()
        {
            var context = new DbContext(db.ConnectionString);
            context.Bs.GroupCodeItem.OnlyEntityInsert(new GroupCodeItem { GroupCode = "T0990", CodeValue = "PP0100", CodeName = "Orders", ComCode = "1000", DivCode = "10" }).Wait();
            // The second row is flagged IsRemove, so the lookup of PP0200 below must return null
            // even though its company and division match.
            context.Bs.GroupCodeItem.OnlyEntityInsert(new GroupCodeItem { GroupCode = "T0990", CodeValue = "PP0200", CodeName = "Removed", ComCode = "1000", DivCode = "10", IsRemove = true }).Wait();

            Assert.Equal("Orders", context.Bs.DataManager.GetControlTitleGcCode("PP0100", "1000", "10").Result.CodeName);
            // Same code and company but division 20 finds nothing, so the division is part of the
            // match.
            Assert.Null(context.Bs.DataManager.GetControlTitleGcCode("PP0100", "1000", "20").Result);
            Assert.Null(context.Bs.DataManager.GetControlTitleGcCode("PP0200", "1000", "10").Result);
        }

        [Fact]
        public void GetCompanySettingValue_ReadsTheT1000RowOfThePageAndKey()
        {
            var manager = new BsDataManager(db.ConnectionString);
            manager.DbContext.Bs.GroupCodeItem.OnlyEntityInsert(new GroupCodeItem { GroupCode = "T1000", CodeValue = "COMMON", CodeName = "CompanyID", CodeAttr01 = "PELNEZA", ComCode = "1000", DivCode = "10" }).Wait();
            // IsUse false on this row makes its lookup return null. The third assert shows that
            // the page value in CodeValue must match as well.
            manager.DbContext.Bs.GroupCodeItem.OnlyEntityInsert(new GroupCodeItem { GroupCode = "T1000", CodeValue = "COMMON", CodeName = "Other", CodeAttr01 = "X", ComCode = "1000", DivCode = "10", IsUse = false }).Wait();

            Assert.Equal("PELNEZA", manager.GetCompanySettingValue("1000", "10", "COMMON", "CompanyID").Result.CodeAttr01);
            Assert.Null(manager.GetCompanySettingValue("1000", "10", "COMMON", "Other").Result);
            Assert.Null(manager.GetCompanySettingValue("1000", "10", "PP", "CompanyID").Result);
        }

        [Fact]
        public void TheConfiguredGeneratorsDrawDistinctNumbersWithTheirPrefix()
        {
            var context = new DbContext(db.ConnectionString);
            var mm = context.Bs.V_CFG_MM_10.GetOnlyItems().First();
            var pp = context.Pp.DataManager.PpConfig;
            var sd = context.Bs.V_CFG_SD_00.GetOnlyItems().First();
            var mmRow = CodeRow(context, "CFG-MM-10");
            var sdRow = CodeRow(context, "CFG-SD-00");
            // Maps each expected number prefix to the procedure name held in a config field. Keys
            // with a trailing space let two procedures share one prefix in a single dictionary,
            // and the loop trims them. For L42. the prefix is itself formatted into the pattern
            // from pp.CodeAttr07.
            var generators = new Dictionary<string, string>
            {
                ["SIN"] = mm.GeneratorSiDocNo, ["SOT"] = mm.GeneratorSoDocNo, ["SOT "] = mmRow.CodeAttr07, ["SIN "] = mmRow.CodeAttr08,
                ["POD"] = pp.GeneratorPodDocNo, ["PR"] = pp.CodeAttr06, ["L42."] = string.Format(pp.CodeAttr07, "L42."),
                ["PROM"] = pp.CodeAttr08, ["PRM"] = pp.CodeAttr09,
                ["SMP"] = sd.GeneratorSdDocNo, ["SOM"] = sd.GeneratorSodDocNo, ["SOM "] = sdRow.CodeAttr04,
                ["SRM"] = sd.GeneratorSrmDocNo, ["SRM "] = sdRow.CodeAttr06,
            };
            foreach (var (prefix, proc) in generators)
            {
                var first = Draw(context, proc);
                var second = Draw(context, proc);
                // Both draws must start with the trimmed prefix and must differ, so a procedure
                // that returned the same number twice fails the test.
                Assert.StartsWith(prefix.Trim(), first);
                Assert.StartsWith(prefix.Trim(), second);
                Assert.NotEqual(first, second);
            }
            Assert.Equal("10", sd.CodeAttr08);

            // The lot sequence is read directly, and two successive NEXT VALUE calls must give
            // increasing values.
            context.Dac.CommandText = "SELECT NEXT VALUE FOR [SEQ-LOT]";
            var lot = (int?)context.Dac.ExecuteScalarAsync().Result;
            Assert.True(lot < (int?)context.Dac.ExecuteScalarAsync().Result);
        }

        static GroupCodeItem CodeRow(DbContext context, string groupCode)
        {
            // Returns the first GroupCodeItem of the group code. First throws if the seeded
            // database has no such row.
            return context.Bs.GroupCodeItem.SetFilter(x => x.GroupCode, FilterTypes.Equle, groupCode).GetOnlyItems().First();
        }

        static string Draw(DbContext context, string proc)
        {
            // The procedure name goes into an EXEC text command. The command type is set to Text
            // explicitly, so whatever type an earlier use of the shared Dac command left behind is
            // replaced.
            context.Dac.CommandText = string.Format("EXEC {0}", proc);
            context.Dac.Command.CommandType = System.Data.CommandType.Text;
            return (string)context.Dac.ExecuteScalar();
        }
    }
}
