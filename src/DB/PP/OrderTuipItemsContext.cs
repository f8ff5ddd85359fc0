/*
 * A standalone repository over OrderTuipItems that inherits all behavior from EntityRepository and
 * adds no joins or handlers.
 */
using Wavegram.RxEntityFramework;
using Wavegram.RxEntityFramework.DbDac;
using PelneZa.Core.Model.PP;

namespace PelneZa.Core.DB.PP {
    #region OrderTuipItemsContext
    public class OrderTuipItemsContext : EntityRepository<OrderTuipItems> {
        public OrderTuipItemsContext() : base() {

        }
    }
    #endregion
}
