/*
 * Groups the quality-inspection repositories under one context that shares a single SqlDac. The
 * constructor saves the SqlDac in the inherited Dac property first, then creates each repository
 * with that same object through an object initializer. The repository classes below are empty
 * EntityRepository<T> subclasses whose type argument picks the model. DbContext sets DataManager
 * after construction.
 */
using PelneZa.Core.DataManager;
using PelneZa.Core.Model.QM;
using Wavegram.RxEntityFramework;
using Wavegram.RxEntityFramework.DbDac;

namespace PelneZa.Core.DB.QM
{
    /// <summary>
    /// Paired with table：QM
    /// </summary>
    public  class QmContext : BaseDbContext
    {
        /// <summary>
        /// Relative set data
        /// </summary>
        public QmDataManager DataManager { get; set; }
        /// <summary>
        /// Paired with table：QualityInspectionMaster
        /// </summary>
        public QualityInspectionMasterContext QualityInspectionMaster { get; set; }

        /// <summary>
        /// 导入检验单
        /// </summary>
        public InspectionImportContext InspectionImport { get; set; }

        /// <summary>
        /// 检验结果
        /// </summary>
        public InspectionResultItemContext InspectionResultItem { get; set; }

        /// <summary>
        /// 检验结果
        /// </summary>
        public InspectionResultContext InspectionResult { get; set; }

        /// <summary>
        /// 不良明细
        /// </summary>
        public InspectionResultBadItemContext InspectionResultBadItem { get; set; }

        /// <summary>
        /// Each call builds new repositories, so DbContext.Init replaces all of them rather than
        /// reusing them.
        /// </summary>
        public QmContext(SqlDac dac)
		{
			// Assigned before the repositories, because each initializer below reads Dac;
			// reordering would give them the earlier value.
			Dac = dac;
			QualityInspectionMaster = new QualityInspectionMasterContext() { Dac = Dac };

            //导入检验单
            InspectionImport = new InspectionImportContext() { Dac = Dac };

            // The result, result item and bad item repositories are independent of one another, so
            // their order here has no effect.
            InspectionResultItem = new InspectionResultItemContext() { Dac = Dac };
            InspectionResult = new InspectionResultContext() { Dac = Dac };
            InspectionResultBadItem = new InspectionResultBadItemContext() { Dac = Dac };
        }
    }
    /// <summary>
    /// Paired with table：QualityInspectionMaster
    /// </summary>
    public class QualityInspectionMasterContext : EntityRepository<QualityInspectionMaster>
    {
        /// <summary>
        /// Empty; Dac arrives from QmContext's object initializer after this runs.
        /// </summary>
        public QualityInspectionMasterContext()
        {
        }
    }

    /// <summary>
    /// 导入检验单 2021-03-15 17:26:15
    /// </summary>
    public class InspectionImportContext : EntityRepository<InspectionImport>
    {
        public InspectionImportContext()
        {
        }
    }

    /// <summary>
    /// 检验结果 2021-03-15 17:26:15
    /// </summary>
    public class InspectionResultItemContext : EntityRepository<InspectionResultItem>
    {
        public InspectionResultItemContext()
        {
        }
    }


    /// <summary>
    /// 检验结果 2021-03-15 17:26:15
    /// </summary>
    public class InspectionResultContext : EntityRepository<InspectionResult>
    {
        /// <summary>
        /// Behaviour comes entirely from EntityRepository&lt;InspectionResult&gt;.
        /// </summary>
        public InspectionResultContext()
        {
        }
    }
    /// <summary>
    /// 不良明细 2021-03-15 17:26:15
    /// </summary>
    public class InspectionResultBadItemContext : EntityRepository<InspectionResultBadItem>
    {
        public InspectionResultBadItemContext()
        {
        }
    }
}
