/*
 * Groups the system-level repositories for entity field definitions, program content and message
 * records under one context that shares a single SqlDac. The constructor stores the SqlDac in the
 * inherited Dac property, then builds each repository with that same object through an object
 * initializer. DbContext assigns DataManager once construction finishes. The repository classes
 * below are empty EntityRepository<T> subclasses whose type argument picks the model.
 */
using PelneZa.Core.DataManager;
using PelneZa.Core.Model.SY;
using Wavegram.RxEntityFramework;
using Wavegram.RxEntityFramework.DbDac;

namespace PelneZa.Core.DB.System
{
    /// <summary>
    /// Paired with table：System
    /// </summary>
    public  class SystemContext : BaseDbContext
    {
        /// <summary>
        /// Relative set data
        /// </summary>
        public SystemDataManager DataManager { get; set; }
        /// <summary>
        /// Paired with table：EntityFieldMaster
        /// </summary>
        public EntityFieldMasterContext EntityFieldMaster { get; set; }

		/// <summary>
        /// Paired with table：EntityFieldDetail
        /// </summary>
        public EntityFieldDetailContext EntityFieldDetail { get; set; }
	
		/// <summary>
        /// Paired with table：ProgramContent
        /// </summary>
        public ProgramContentContext ProgramContent { get; set; }

        /// <summary>
        /// 通報信息 2021-01-17 13:06:29
        /// </summary>
        public CommMessageMasterContext CommMessageMaster { get; set; }

        /// <summary>
        /// 通報信息 2021-01-17 13:06:29
        /// </summary>
        public CommMessageDetailContext CommMessageDetail { get; set; }

        /// <summary>
        /// 通報信息 2021-01-17 13:06:29
        /// </summary>
        public CommMessageInfoContext CommMessageInfo { get; set; }

		/// <summary>
		/// Each call creates new repositories, so DbContext.Init replaces all of them rather than
		/// reusing them.
		/// </summary>
		public SystemContext(SqlDac dac)
		{
			// Set before the repositories, because their initializers read Dac.
			Dac = dac;
			EntityFieldMaster = new EntityFieldMasterContext() { Dac = Dac };
			EntityFieldDetail = new EntityFieldDetailContext() { Dac = Dac };
			ProgramContent = new ProgramContentContext() { Dac = Dac };

            // The three message repositories are independent of the others, so their place in this
            // sequence has no effect.
            CommMessageMaster = new CommMessageMasterContext() { Dac = Dac };
            CommMessageDetail = new CommMessageDetailContext() { Dac = Dac };
            CommMessageInfo = new CommMessageInfoContext() { Dac = Dac };
        }
    }
    /// <summary>
    /// Paired with table：EntityFieldMaster
    /// </summary>
    public class EntityFieldMasterContext : EntityRepository<EntityFieldMaster>
    {
        /// <summary>
        /// Empty; the shared SqlDac is assigned through SystemContext's initializer after this
        /// runs.
        /// </summary>
        public EntityFieldMasterContext()
        {
        }
    }
    /// <summary>
    /// Paired with table：EntityFieldDetail
    /// </summary>
    public class EntityFieldDetailContext : EntityRepository<EntityFieldDetail>
    {
        public EntityFieldDetailContext()
        {
        }
    }
    /// <summary>
    /// Paired with table：ProgramContent
    /// </summary>
    public class ProgramContentContext : EntityRepository<ProgramContent>
    {
        public ProgramContentContext()
        {
        }
    }
    /// <summary>
    /// 通報信息 2021-01-17 13:06:29
    /// </summary>
    public class CommMessageMasterContext : EntityRepository<CommMessageMaster>
    {
        /// <summary>
        /// The master, detail and info message repositories have no state of their own and differ
        /// only in their type argument.
        /// </summary>
        public CommMessageMasterContext()
        {
        }
    }
    /// <summary>
    /// 通報信息 2021-01-17 13:06:29
    /// </summary>
    public class CommMessageDetailContext : EntityRepository<CommMessageDetail>
    {
        public CommMessageDetailContext()
        {
        }
    }
    /// <summary>
    /// 通報信息 2021-01-17 13:06:29
    /// </summary>
    public class CommMessageInfoContext : EntityRepository<CommMessageInfo>
    {
        public CommMessageInfoContext()
        {
        }
    }
}
