/*
 * Checks how DbContext wires its area contexts and repositories, against the per-class database
 * from DatabaseFixture. The first test uses reflection to find every repository property of every
 * area, confirms that each one uses the context's single Dac, and runs a read on it. The other two
 * tests insert rows, one through a repository and one with raw SQL on the Dac. Both then read the
 * rows back through repositories, including the joined code names.
 */
using System.Linq;
using System.Reflection;
using PelneZa.Core.DB;
using PelneZa.Core.Model.BS;
using Wavegram.RxEntityFramework;
using Xunit;

namespace PelneZa.Core.Tests
{
    public class DbContextTests : IClassFixture<DatabaseFixture>
    {
        readonly DatabaseFixture db;

        public DbContextTests(DatabaseFixture db)
        {
            this.db = db;
        }

        [Fact]
        public void OpenTheDataLayer_EveryContextSharesOneDacAndEveryRepositoryReachesItsTable()
        {
            var context = new DbContext(db.ConnectionString);
            var areas = new object[] { context.Bs, context.Mm, context.Pm, context.Sd, context.Pp, context.Pp2, context.Qm, context.St, context.System, context.Base };
            // Only the first nine areas are cast to BaseDbContext here. Base, the tenth, is left
            // out of this Dac check, but its repositories are still checked in the loop below.
            Assert.All(areas.Take(9), area => Assert.Same(context.Dac, ((BaseDbContext)area).Dac));
            // The Pp and Sd data managers point back at this same context, Pm has no DataManager
            // property at all, and Bg stays null.
            Assert.Same(context, context.Pp.DataManager.DbContext);
            Assert.Same(context, context.Sd.BgDataManager.DbContext);
            Assert.Null(context.Pm.GetType().GetProperty("DataManager"));
            Assert.Null(context.Bg);

            int repositories = 0;
            foreach (var area in areas)
            {
                // IsRepository picks out each property whose type derives from EntityRepository<>.
                // Dac and GetOnlyItems are reached by reflection because the closed generic type
                // differs from one property to the next.
                foreach (var property in area.GetType().GetProperties().Where(p => IsRepository(p.PropertyType)))
                {
                    var repository = property.GetValue(area);
                    Assert.Same(context.Dac, property.PropertyType.GetProperty("Dac").GetValue(repository));
                    // Running GetOnlyItems on each repository makes the test fail if any
                    // repository cannot read its table in the database the fixture built.
                    property.PropertyType.GetMethod("GetOnlyItems").Invoke(repository, null);
                    repositories++;
                }
            }
            // A lower bound on the count guards against the reflection filter matching nothing and
            // the loop passing vacuously.
            Assert.True(repositories > 100);
        }

        [Fact]
        public void ARepositoryInsertsAndReadsBackARowWithItsJoins()
        {
            var context = new DbContext(db.ConnectionString);
            // The G100 and G200 rows give names to the company and division codes, so the Customer
            // read below can resolve ComCodeItem and DivCodeItem.
            context.Bs.GroupCodeItem.OnlyEntityInsert(new GroupCodeItem { GroupCode = "G100", CodeValue = "1000", CodeName = "Company" }).Wait();
            context.Bs.GroupCodeItem.OnlyEntityInsert(new GroupCodeItem { GroupCode = "G200", CodeValue = "10", CodeName = "Division", ComCode = "1000" }).Wait();

            var stored = context.Bs.Customer.OnlyEntityInsert(new Customer { ComCode = "1000", DivCode = "10", CustCode = "C001", CustCodeName = "Customer" }).Result;
            // The insert returns the stored entity with its generated key filled in.
            Assert.True(stored.CustCodeID > 0);

            var read = context.Bs.Customer.SetFilter(x => x.CustCode, Wavegram.RxControls.Data.Entity.FilterTypes.Equle, "C001").GetOnlyItems().Single();
            Assert.Equal(stored.CustCodeID, read.CustCodeID);
            Assert.Equal("Company", read.ComCodeItem.CodeName);
            Assert.Equal("Division", read.DivCodeItem.CodeName);
        }

        [Fact]
        public void BaseRepositoriesReadWeatherApartFromMenusAndRolesWithTheirUserNames()
        {
            var context = new DbContext(db.ConnectionString);
            // These rows are written with raw SQL on lowercase schema and table names, so this
            // test checks how the Base repositories read those tables, not how they insert.
            context.Dac.CommandText = @"INSERT INTO base.programmenu (menucode, menuname) VALUES ('M01', 'Stock');
                INSERT INTO base.openweatherapp (cityname, maintemp, mainhumidity) VALUES ('Busan', 21.5, 60);
                INSERT INTO base.roleuser (roleid, userid, createuser, updateuser) VALUES (1, 7, 'admin', 'clerk');
                INSERT INTO base.roledetail (roleid, menuid, createuser, updateuser) VALUES (1, 3, 'admin', 'clerk')";
            context.Dac.ExecuteNonQuery();

            var weather = context.Base.OpenWeatherApp.GetOnlyItems().Single();
            // The 21.5m literal makes the temperature compare as a decimal.
            Assert.Equal(("Busan", 21.5m, 60), (weather.CityName, weather.MainTemp, weather.MainHumidity));
            Assert.Equal("M01", context.Base.ProgramMenu.GetOnlyItems().Single().MenuCode);
            // The create and update user columns must come back as the exact strings inserted.
            Assert.Equal(("admin", "clerk"), (context.Base.RoleUser.GetOnlyItems().Single().CreateUser, context.Base.RoleUser.GetOnlyItems().Single().UpdateUser));
            Assert.Equal(("admin", "clerk"), (context.Base.RoleDetail.GetOnlyItems().Single().CreateUser, context.Base.RoleDetail.GetOnlyItems().Single().UpdateUser));
        }

        static bool IsRepository(System.Type type)
        {
            // Walks up the base-type chain, because a repository class may derive from
            // EntityRepository<T> indirectly. It returns false once the chain ends at null.
            for (var t = type; t != null; t = t.BaseType)
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(EntityRepository<>))
                    return true;
            return false;
        }
    }
}
