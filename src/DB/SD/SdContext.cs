/*
 * Groups the shipment, receipt, sales, project and customer-order repositories under one context
 * that shares a single SqlDac. It also fills display fields for shipment plans. The constructor
 * stores the SqlDac in the inherited Dac property and builds each repository with that object. For
 * the two shipment-plan repositories it subscribes to OnDBQueryExceuted, so that after each query
 * the code-name and date-string fields on the returned plan masters are filled from their code
 * items and dates. DbContext assigns both data managers after construction. The repository classes
 * below are empty EntityRepository<T> subclasses.
 */
using PelneZa.Core.DataManager;
using PelneZa.Core.Model.SD;
using Wavegram.RxEntityFramework;
using Wavegram.RxEntityFramework.DbDac;

namespace PelneZa.Core.DB.SD
{
    /// <summary>
    /// Paired with table：SD
    /// </summary>
    public  class SdContext : BaseDbContext
    {
        /// <summary>
        /// Relative set data
        /// </summary>
        public SdDataManager DataManager { get; set; }
        /// <summary>
        /// This is a second manager next to DataManager. DbContext sets both in one object
        /// initializer, so both are null inside the constructor below.
        /// </summary>
        public BgDataManager BgDataManager { get; set; }

        /// <summary>
        /// Paired with table：ShipmentPlanDetail
        /// </summary>
        public ShipmentPlanDetailContext ShipmentPlanDetail { get; set; }

		/// <summary>
        /// Paired with table：ShipmentPlanMaster
        /// </summary>
        public ShipmentPlanMasterContext ShipmentPlanMaster { get; set; }

        /// <summary>
        /// Paired with table：ShipmentOrderDetail
        /// </summary>
        public ShipmentOrderDetailContext ShipmentOrderDetail { get; set; }

        /// <summary>
        /// Paired with table：ShipmentOrderMaster
        /// </summary>
        public ShipmentOrderMasterContext ShipmentOrderMaster { get; set; }

        /// <summary>
        /// Paired with table：ShipmentOrderResultMaster
        /// </summary>
        public ShipmentOrderResultMasterContext ShipmentOrderResultMaster { get; set; }

        /// <summary>
        /// Paired with table：ShipmentOrderResultDetail
        /// </summary>
        public ShipmentOrderResultDetailContext ShipmentOrderResultDetail { get; set; }
	
		/// <summary>
        /// Paired with table：ItemReceiptDetail
        /// </summary>
        public ItemReceiptDetailContext ItemReceiptDetail { get; set; }
	
		/// <summary>
        /// Paired with table：ItemReceiptMaster
        /// </summary>
        public ItemReceiptMasterContext ItemReceiptMaster { get; set; }

        /// <summary>
        /// Paired with table：ItemReceiptPrice
        /// </summary>
        public ItemReceiptPriceContext ItemReceiptPrice { get; set; }

        /// <summary>
        /// Paired with table：ItemReceiptTags
        /// </summary>
        public ItemReceiptTagsContext ItemReceiptTags { get; set; }

        /// <summary>
        /// Paired with table：ClaimMaster
        /// </summary>
        public ClaimMasterContext ClaimMaster { get; set; }
 
        /// <summary>
        /// Paired with table：SalesMaster
        /// </summary>
        public SalesMasterContext SalesMaster { get; set; }

        /// <summary>
        /// Paired with table：SalesDetail
        /// </summary>
        public SalesDetailContext SalesDetail { get; set; }

        /// <summary>
        /// Paired with table：ProjectMaster
        /// </summary>
        public ProjectMasterContext ProjectMaster { get; set; }
        
        /// <summary>
        /// Paired with table：CustomerOrderMaster
        /// </summary>
        public CustomerOrderMasterContext CustomerOrderMaster { get; set; }

        /// <summary>
        /// Paired with table：CustomerOrderDetail
        /// </summary>
        public CustomerOrderDetailContext CustomerOrderDetail { get; set; }
        
        /// <summary>
        /// Paired with table：CustomerDeliverMaster
        /// </summary>
        public CustomerDeliverMasterContext CustomerDeliverMaster { get; set; }

        /// <summary>
        /// Paired with table：CustomerDeliverDetail
        /// </summary>
        public CustomerDeliverDetailContext CustomerDeliverDetail { get; set; }





        /// <summary>
        /// Each call builds fresh repositories and attaches fresh handlers to them, so when
        /// DbContext rebuilds this context the older instances keep only their own handlers.
        /// </summary>
        public SdContext(SqlDac dac)
		{
			// Set first, because every repository initializer below reads the Dac property.
			Dac = dac;
			ShipmentPlanDetail = new ShipmentPlanDetailContext() { Dac = Dac };
            // Runs after every query through this repository and works on the plan master attached
            // to each returned detail, not on the detail itself. PlanMasterItem and that master's
            // SmpTypeItem and SmpStatusItem must be non-null for every item, because they are
            // dereferenced without checks and a null one throws NullReferenceException inside the
            // handler.
            ShipmentPlanDetail.OnDBQueryExceuted += (s, e) =>
            {
                foreach (var item in e.Items)
                {
                    // Copies the code names, so callers can read type and status as plain strings
                    // on the master. A master shared by several details is written once per
                    // detail, each time with the same values.
                    item.PlanMasterItem.SmpTypeName = item.PlanMasterItem.SmpTypeItem.CodeName;
                    item.PlanMasterItem.SmpStatusName = item.PlanMasterItem.SmpStatusItem.CodeName;
                    // The date strings use the fixed yyyy-MM-dd pattern: a four-digit year and
                    // two-digit month and day joined by hyphens, with the time of day dropped.
                    // When a date is null, its string field is left as it was rather than cleared.
                    if (item.PlanMasterItem.DueDate.HasValue) item.PlanMasterItem.DueDateString = item.PlanMasterItem.DueDate.Value.ToString("yyyy-MM-dd");
                    if (item.PlanMasterItem.ShipDate.HasValue) item.PlanMasterItem.ShipDateString = item.PlanMasterItem.ShipDate.Value.ToString("yyyy-MM-dd");
                }
            };
			ShipmentPlanMaster = new ShipmentPlanMasterContext() { Dac = Dac };
            // Applies the same mapping directly to each master returned by a master query, so a
            // plan master ends up with identical display fields whichever of the two repositories
            // loaded it.
            ShipmentPlanMaster.OnDBQueryExceuted += (s, e) =>
            {
                foreach (var item in e.Items)
                {
                    // The same null rule applies here: SmpTypeItem and SmpStatusItem must be
                    // loaded on every master row, or this line throws.
                    item.SmpTypeName = item.SmpTypeItem.CodeName;
                    item.SmpStatusName = item.SmpStatusItem.CodeName;
                    if (item.DueDate.HasValue) item.DueDateString = item.DueDate.Value.ToString("yyyy-MM-dd");
                    if (item.ShipDate.HasValue) item.ShipDateString = item.ShipDate.Value.ToString("yyyy-MM-dd");
                }
            };
			// The remaining repositories get no handlers, so their rows are returned without any
			// fields filled by this context.
			ShipmentOrderDetail = new ShipmentOrderDetailContext() { Dac = Dac };
			ShipmentOrderMaster = new ShipmentOrderMasterContext() { Dac = Dac };
			ShipmentOrderResultMaster = new ShipmentOrderResultMasterContext() { Dac = Dac };
			ShipmentOrderResultDetail = new ShipmentOrderResultDetailContext() { Dac = Dac };
			ItemReceiptDetail = new ItemReceiptDetailContext() { Dac = Dac };
			ItemReceiptMaster = new ItemReceiptMasterContext() { Dac = Dac };
			ItemReceiptPrice = new ItemReceiptPriceContext() { Dac = Dac };
			ItemReceiptTags = new ItemReceiptTagsContext() { Dac = Dac };
			ClaimMaster = new ClaimMasterContext() { Dac = Dac };
			SalesMaster = new SalesMasterContext() { Dac = Dac };
			SalesDetail = new SalesDetailContext() { Dac = Dac };
            ProjectMaster = new ProjectMasterContext() { Dac = Dac };
            CustomerOrderMaster = new CustomerOrderMasterContext() { Dac = Dac };
            CustomerOrderDetail = new CustomerOrderDetailContext() { Dac = Dac };
            CustomerDeliverMaster = new CustomerDeliverMasterContext() { Dac = Dac };
            CustomerDeliverDetail = new CustomerDeliverDetailContext() { Dac = Dac };
        }
    }
    /// <summary>
    /// 出货计划单 2020-08-25 15:22:11
    /// </summary>
    public class ShipmentPlanDetailContext : EntityRepository<ShipmentPlanDetail>
    {
        /// <summary>
        /// Empty. The query handler for this type is attached by SdContext, not here, so an
        /// instance created elsewhere fills no display fields.
        /// </summary>
        public ShipmentPlanDetailContext()
        {
        }
    }
    /// <summary>
    /// 出货计划单 2020-08-25 15:22:11
    /// </summary>
    public class ShipmentPlanMasterContext : EntityRepository<ShipmentPlanMaster>
    {
        /// <summary>
        /// As with the detail repository, the display-field handler lives in SdContext's
        /// constructor; this class itself adds no behaviour.
        /// </summary>
        public ShipmentPlanMasterContext()
        {
        }
    }


    /// <summary>
    /// 出货指示单明细 2020-08-25 15:29:39
    /// </summary>
    public class ShipmentOrderDetailContext : EntityRepository<ShipmentOrderDetail>
    {
        /// <summary>
        /// Gets its SqlDac only through SdContext's object initializer.
        /// </summary>
        public ShipmentOrderDetailContext()
        {
        }
    }
    /// <summary>
    /// 出货指示单 2020-08-25 15:29:39
    /// </summary>
    public class ShipmentOrderMasterContext : EntityRepository<ShipmentOrderMaster>
    {
        public ShipmentOrderMasterContext()
        {
        }
    }
    /// <summary>
    /// 出货实绩 2020-08-25 16:33:52
    /// </summary>
    public class ShipmentOrderResultMasterContext : EntityRepository<ShipmentOrderResultMaster>
    {
        public ShipmentOrderResultMasterContext()
        {
        }
    }
    /// <summary>
    /// 出货实绩 2020-08-25 16:33:52
    /// </summary>
    public class ShipmentOrderResultDetailContext : EntityRepository<ShipmentOrderResultDetail>
    {
        public ShipmentOrderResultDetailContext()
        {
        }
    }
    /// <summary>
    /// 入庫明细 2020-01-01 00:45:03
    /// </summary>
    public class ItemReceiptDetailContext : EntityRepository<ItemReceiptDetail>
    {
        public ItemReceiptDetailContext()
        {
        }
    }
    /// <summary>
    /// 入庫 2020-01-01 00:45:03
    /// </summary>
    public class ItemReceiptMasterContext : EntityRepository<ItemReceiptMaster>
    {
        /// <summary>
        /// Behaviour comes entirely from EntityRepository&lt;ItemReceiptMaster&gt;.
        /// </summary>
        public ItemReceiptMasterContext()
        {
        }
    }
    /// <summary>
    /// 采购价格 2020-01-18 09:08:29
    /// </summary>
    public class ItemReceiptPriceContext : EntityRepository<ItemReceiptPrice>
    {
        public ItemReceiptPriceContext()
        {
        }
    }
    /// <summary>
    /// 入庫关联 2020-01-01 00:45:03
    /// </summary>
    public class ItemReceiptTagsContext : EntityRepository<ItemReceiptTags>
    {
        public ItemReceiptTagsContext()
        {
        }
    }
    /// <summary>
    /// 受注 2019-12-27 16:12:52
    /// </summary>
    public class ClaimMasterContext : EntityRepository<ClaimMaster>
    {
        /// <summary>
        /// Empty, and nothing in SdContext hooks events on this repository.
        /// </summary>
        public ClaimMasterContext()
        {
        }
    }


    /// <summary>
    /// 销售 2020-07-17 11:09:35
    /// </summary>
    public class SalesMasterContext : EntityRepository<SalesMaster>
    {
        public SalesMasterContext()
        {
        }
    }
    /// <summary>
    /// 销售 2020-07-17 11:10:13
    /// </summary>
    public class SalesDetailContext : EntityRepository<SalesDetail>
    {
        public SalesDetailContext()
        {
        }
    }

    /// <summary>
    /// 项目 2020-10-12 14:42:34
    /// </summary>
    public class ProjectMasterContext : EntityRepository<ProjectMaster>
    {
        /// <summary>
        /// Dac is assigned by SdContext after this runs.
        /// </summary>
        public ProjectMasterContext()
        {
        }
    }


    /// <summary>
    /// 客户出货通知单 2020-12-24 13:55:49
    /// </summary>
    public class CustomerOrderMasterContext : EntityRepository<CustomerOrderMaster>
    {
        /// <summary>
        /// The customer order repositories are plain repositories with no handlers attached.
        /// </summary>
        public CustomerOrderMasterContext()
        {
        }
    }
    /// <summary>
    /// 客户出货通知单 2020-12-24 13:55:49
    /// </summary>
    public class CustomerOrderDetailContext : EntityRepository<CustomerOrderDetail>
    {
        public CustomerOrderDetailContext()
        {
        }
    }
    /// <summary>
    /// 交付 2020-12-24 13:55:49
    /// </summary>
    public class CustomerDeliverMasterContext : EntityRepository<CustomerDeliverMaster>
    {
        public CustomerDeliverMasterContext()
        {
        }
    }
    /// <summary>
    /// 交付明细 2020-12-24 13:55:49
    /// </summary>
    public class CustomerDeliverDetailContext : EntityRepository<CustomerDeliverDetail>
    {
        public CustomerDeliverDetailContext()
        {
        }
    }
}
