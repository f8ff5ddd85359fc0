/*
 * Builds the PP2 context by storing one SqlDac as this.Dac and handing it to three repositories
 * over product-result master, detail and detail-stock entities. None of the repositories adds
 * anything to EntityRepository, so nothing here links detail rows to their master.
 */
using Wavegram.RxEntityFramework;
using Wavegram.RxEntityFramework.DbDac;
using PelneZa.Core.DataManager;
using PelneZa.Core.Model.PP2;

namespace PelneZa.Core.DB.PP2 {
    #region Context
    public class Pp2Context : BaseDbContext {
        /// <summary>
        /// Not assigned by the constructor, so it keeps its default value until a caller sets it.
        /// </summary>
        public Pp2DataManager DataManager {
            get; set;
        }

        #region DbSet
        public ProductResultDetail2Context ProductResultDetail2 {
            get; set;
        }
        public ProductResultDetail2StockContext ProductResultDetail2Stock {
            get; set;
        }
        public ProductResultMaster2Context ProductResultMaster2 {
            get; set;
        }
        #endregion

        public Pp2Context(SqlDac dac) {
            // Assigned first because the three initializers below read this.Dac; moving this line
            // after them would bind them to the earlier value.
            this.Dac = dac;

            this.ProductResultDetail2 = new ProductResultDetail2Context() { Dac = this.Dac };
            this.ProductResultDetail2Stock = new ProductResultDetail2StockContext() { Dac = this.Dac };
            this.ProductResultMaster2 = new ProductResultMaster2Context() { Dac = this.Dac };
        }
    }
    #endregion

    #region ProductResultDetail2Context
    public class ProductResultDetail2Context : EntityRepository<ProductResultDetail2> {
        public ProductResultDetail2Context() : base() {

        }
    }
    #endregion

    #region ProductResultDetail2StockContext
    public class ProductResultDetail2StockContext : EntityRepository<ProductResultDetail2Stock> {
        public ProductResultDetail2StockContext() : base() {

        }
    }
    #endregion

    #region ProductResultMaster2Context
    public class ProductResultMaster2Context : EntityRepository<ProductResultMaster2> {
        public ProductResultMaster2Context() : base() {

        }
    }
    #endregion
}
