using PelneZa.Core.DataManager;
using PelneZa.Core.Model.ST;
using Wavegram.RxEntityFramework;
using Wavegram.RxEntityFramework.DbDac;

namespace PelneZa.Core.DB.ST
{
    /// <summary>
    /// Paired with table：ST
    /// </summary>
    public  class StContext : BaseDbContext
    {
        /// <summary>
        /// Relative set data
        /// </summary>
        public StDataManager DataManager { get; set; }
        /// <summary>
        /// Paired with table：ItemStockMaster
        /// </summary>
        public ItemStockMasterContext ItemStockMaster { get; set; }

		/// <summary>
        /// Paired with table：ItemStockHistory
        /// </summary>
        public ItemStockHistoryContext ItemStockHistory { get; set; }
	
		/// <summary>
        /// Paired with table：ItemStockMasterRecord
        /// </summary>
        public ItemStockMasterRecordContext ItemStockMasterRecord { get; set; }
	
		/// <summary>
        /// Paired with table：ItemStockMasterRecordInfo
        /// </summary>
        public ItemStockMasterRecordInfoContext ItemStockMasterRecordInfo { get; set; }

        /// <summary>
        /// Paired with table：ItemStockMasterTags
        /// </summary>
        public ItemStockMasterTagsContext ItemStockMasterTags { get; set; }

		/// <summary>
        /// Paired with table：MaterialMaster
        /// </summary>
        public MaterialMasterContext MaterialMaster { get; set; }
	
		/// <summary>
        /// Paired with table：MaterialDetail
        /// </summary>
        public MaterialDetailContext MaterialDetail { get; set; }

        /// <summary>
        /// Paired with table：ItemStockTotal
        /// </summary>
        public ItemStockTotalContext ItemStockTotal { get; set; }

        /// <summary>
        /// Stock and material repositories. Every one reuses the SqlDac passed in, so all of them
        /// run on the same connection.
        /// </summary>
        public StContext(SqlDac dac)
		{
			// Dac is stored first so that each initializer below copies the same connection
			// reference.
			Dac = dac;
			ItemStockMaster = new ItemStockMasterContext() { Dac = Dac };
			ItemStockHistory = new ItemStockHistoryContext() { Dac = Dac };
			ItemStockMasterRecord = new ItemStockMasterRecordContext() { Dac = Dac };
			ItemStockMasterRecordInfo = new ItemStockMasterRecordInfoContext() { Dac = Dac };
            // ItemStockMasterTags follows the same pattern. Any repository added here needs its
            // Dac set in the same way, or it runs without a connection.
            ItemStockMasterTags = new ItemStockMasterTagsContext() { Dac = Dac };
			MaterialMaster = new MaterialMasterContext() { Dac = Dac };
			MaterialDetail = new MaterialDetailContext() { Dac = Dac };
            // ItemStockTotal shares the area connection like the other stock repositories.
            ItemStockTotal = new ItemStockTotalContext() { Dac = Dac };
        }
    }
    /// <summary>
    /// Paired with table：ItemStockMaster
    /// </summary>
    public class ItemStockMasterContext : EntityRepository<ItemStockMaster>
    {
        /// <summary>
        /// Empty constructor. Dac is supplied by StContext after construction.
        /// </summary>
        public ItemStockMasterContext()
        {
        }
    }
    /// <summary>
    /// Paired with table：ItemStockHistory
    /// </summary>
    public class ItemStockHistoryContext : EntityRepository<ItemStockHistory>
    {
        public ItemStockHistoryContext()
        {
        }
    }
    /// <summary>
    /// Paired with table：ItemStockMasterRecord
    /// </summary>
    public class ItemStockMasterRecordContext : EntityRepository<ItemStockMasterRecord>
    {
        public ItemStockMasterRecordContext()
        {
        }
    }
    /// <summary>
    /// Paired with table：ItemStockMasterRecordInfo
    /// </summary>
    public class ItemStockMasterRecordInfoContext : EntityRepository<ItemStockMasterRecordInfo>
    {
        public ItemStockMasterRecordInfoContext()
        {
        }
    }
    /// <summary>
    /// Paired with table：ItemStockMasterTags
    /// </summary>
    public class ItemStockMasterTagsContext : EntityRepository<ItemStockMasterTags>
    {
        public ItemStockMasterTagsContext()
        {
        }
    }
    /// <summary>
    /// Paired with table：MaterialMaster
    /// </summary>
    public class MaterialMasterContext : EntityRepository<MaterialMaster>
    {
        public MaterialMasterContext()
        {
        }
    }
    /// <summary>
    /// Paired with table：MaterialDetail
    /// </summary>
    public class MaterialDetailContext : EntityRepository<MaterialDetail>
    {
        public MaterialDetailContext()
        {
        }
    }
    /// <summary>
    /// 库存合计 2020-12-18 03:01:32
    /// </summary>
    public class ItemStockTotalContext : EntityRepository<ItemStockTotal>
    {
        /// <summary>
        /// Repository for ItemStockTotal rows. It adds nothing to EntityRepository.
        /// </summary>
        public ItemStockTotalContext()
        {
        }
    }
}
