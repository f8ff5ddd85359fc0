/*
 * Builds the PM context, which stores one SqlDac and creates ten repositories over equipment,
 * measuring, mold and equipment-upload entities, each given that same SqlDac. None of the
 * repositories adds joins or event handlers, so related rows, such as a mold master and its
 * details, are linked only by the queries callers write. Unlike BsContext, MmContext and
 * Pp2Context, this context has no DataManager property.
 */
using Wavegram.RxEntityFramework;
using Wavegram.RxEntityFramework.DbDac;
using PelneZa.Core.Model.PM;

namespace PelneZa.Core.DB.PM {
    #region Context
    public class PmContext : BaseDbContext {

        #region DbSet
        public EquipmentContext Equipment {
            get; set;
        }
        public EquipmentStatusContext EquipmentStatus {
            get; set;
        }
        public EquipHistoryContext EquipHistory {
            get; set;
        }
        public EquipFixHistoryContext EquipFixHistory {
            get; set;
        }
        public MeasuringContext Measuring {
            get; set;
        }
        public MeasuringHistoryContext MeasuringHistory {
            get; set;
        }
        public MeasuringFixHistoryContext MeasuringFixHistory {
            get; set;
        }
        public MoldMasterContext MoldMaster {
            get; set;
        }
        public MoldDetailContext MoldDetail {
            get; set;
        }
        public EquipFileUploadContext EquipFileUpload {
            get; set;
        }
        #endregion

        public PmContext(SqlDac dac) {
            // Set before the initializers because each one copies this.Dac when it runs. The order
            // of the repositories among themselves does not matter.
            this.Dac = dac;

            // Equipment and measuring each have a history and a fix-history repository, and all of
            // them share this Dac.
            this.Equipment = new EquipmentContext() { Dac = this.Dac };
            this.EquipmentStatus = new EquipmentStatusContext() { Dac = this.Dac };
            this.EquipHistory = new EquipHistoryContext() { Dac = this.Dac };
            this.EquipFixHistory = new EquipFixHistoryContext() { Dac = this.Dac };
            this.Measuring = new MeasuringContext() { Dac = this.Dac };
            this.MeasuringHistory = new MeasuringHistoryContext() { Dac = this.Dac };
            this.MeasuringFixHistory = new MeasuringFixHistoryContext() { Dac = this.Dac };
            this.MoldMaster = new MoldMasterContext() { Dac = this.Dac };
            this.MoldDetail = new MoldDetailContext() { Dac = this.Dac };
            this.EquipFileUpload = new EquipFileUploadContext() { Dac = this.Dac };

        }
    }
    #endregion

    #region EquipmentContext
    public class EquipmentContext : EntityRepository<Equipment> {
        public EquipmentContext() : base() {

        }
    }
    #endregion
    #region EquipmentStatusContext
    /// <summary>
    /// EquipmentStatus has no history repository of its own, unlike Equipment.
    /// </summary>
    public class EquipmentStatusContext : EntityRepository<EquipmentStatus> {
        public EquipmentStatusContext() : base() {

        }
    }
    #endregion
    #region EquipHistoryContext
    public class EquipHistoryContext : EntityRepository<EquipHistory> {
        public EquipHistoryContext() : base() {

        }
    }
    #endregion
    #region EquipFixHistoryContext
    public class EquipFixHistoryContext : EntityRepository<EquipFixHistory> {
        public EquipFixHistoryContext() : base() {

        }
    }
    #endregion


    #region MeasuringContext
    public class MeasuringContext : EntityRepository<Measuring> {
        public MeasuringContext() : base() {

        }
    }
    #endregion
    #region MeasuringHistoryContext
    public class MeasuringHistoryContext : EntityRepository<MeasuringHistory> {
        public MeasuringHistoryContext() : base() {

        }
    }
    #endregion
    #region MeasuringFixHistoryContext
    public class MeasuringFixHistoryContext : EntityRepository<MeasuringFixHistory> {
        public MeasuringFixHistoryContext() : base() {

        }
    }
    #endregion


    #region MoldMasterContext
    /// <summary>
    /// MoldMaster and MoldDetail are separate repositories with no join set up between them here.
    /// </summary>
    public class MoldMasterContext : EntityRepository<MoldMaster> {
        public MoldMasterContext() : base() {

        }
    }
    #endregion
    #region MoldDetailContext
    public class MoldDetailContext : EntityRepository<MoldDetail> {
        public MoldDetailContext() : base() {

        }
    }
    #endregion


    #region EquipFileUploadContext
    /// <summary>
    /// EquipFileUpload is queried on its own, and nothing here ties its rows to Equipment.
    /// </summary>
    public class EquipFileUploadContext : EntityRepository<EquipFileUpload> {
        public EquipFileUploadContext() : base() {

        }
    }
    #endregion
}
