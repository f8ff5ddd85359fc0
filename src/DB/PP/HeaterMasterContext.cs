/*
 * A standalone repository over HeaterMaster that adds no joins, filters or event handlers to
 * EntityRepository.
 */
using Wavegram.RxEntityFramework;
using Wavegram.RxEntityFramework.DbDac;
using PelneZa.Core.Model.PP;

namespace PelneZa.Core.DB.PP {
    #region HeaterMasterContext
    public class HeaterMasterContext : EntityRepository<HeaterMaster> {
        public HeaterMasterContext() : base() {

        }
    }
    #endregion
}
