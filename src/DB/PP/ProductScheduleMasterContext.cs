/*
 * A standalone repository over ProductScheduleMaster whose constructor does nothing beyond calling
 * the EntityRepository base constructor.
 */
using Wavegram.RxEntityFramework;
using Wavegram.RxEntityFramework.DbDac;
using PelneZa.Core.Model.PP;

namespace PelneZa.Core.DB.PP {
    #region ProductScheduleMasterContext
    public class ProductScheduleMasterContext : EntityRepository<ProductScheduleMaster> {
        public ProductScheduleMasterContext() : base() {

        }
    }
    #endregion
}
