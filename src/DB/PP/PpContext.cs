/*
 * Groups the production-side repositories under one context that shares a single SqlDac. The
 * constructor stores the SqlDac in the inherited Dac property first. It then creates one
 * repository per model type, handing each the same SqlDac object through an object initializer.
 * The repository classes declared below add nothing of their own: each is an EntityRepository<T>
 * with an empty constructor, and its type argument selects the model. DataManager is not set here;
 * DbContext assigns it in the object initializer that follows construction.
 */
using PelneZa.Core.DataManager;
using PelneZa.Core.Model.PP;
using Wavegram.RxEntityFramework;
using Wavegram.RxEntityFramework.DbDac;

namespace PelneZa.Core.DB.PP
{
    /// <summary>
    /// Paired with table：PP
    /// </summary>
    public  class PpContext : BaseDbContext
    {
        /// <summary>
        /// Relative set data
        /// </summary>
        public PpDataManager DataManager { get; set; }
        /// <summary>
        /// 生产计划单 2020-09-14 09:32:51
        /// </summary>
        public ProductPlanMasterContext ProductPlanMaster { get; set; }

        /// <summary>
        /// 生产计划单 2020-09-14 09:32:51
        /// </summary>
        public ProductPlanDetailContext ProductPlanDetail { get; set; }

        /// <summary>
        /// 生产计划单 2020-09-14 09:32:51
        /// </summary>
        public ProductPlanDetailRelItemsContext ProductPlanDetailRelItems { get; set; }

        /// <summary>
        /// 生产指示单 2020-07-01 11:35:35
        /// </summary>
        public ProductOrderMasterContext ProductOrderMaster { get; set; }

        /// <summary>
        /// 生产指示单 2020-07-01 11:35:35
        /// </summary>
        public ProductOrderDetailContext ProductOrderDetail { get; set; }

        /// <summary>
        /// 生产指示单 2020-07-01 11:35:35
        /// </summary>
        public ProductOrderDetailRelItemsContext ProductOrderDetailRelItems { get; set; }

        /// <summary>
        /// 生产实绩 2020-07-07 18:44:35
        /// </summary>
        public ProductResultMasterContext ProductResultMaster { get; set; }

        /// <summary>
        /// 生产实绩 2020-07-07 18:44:35
        /// </summary>
        public ProductResultDetailContext ProductResultDetail { get; set; }

        /// <summary>
        /// 生产计划 2020-07-14 14:31:03
        /// </summary>
        public ProductOrderScheduleMasterContext ProductOrderScheduleMaster { get; set; }

        /// <summary>
        /// 生产计划 2020-07-14 14:31:03
        /// </summary>
        public ProductOrderScheduleDetailContext ProductOrderScheduleDetail { get; set; }

        /// <summary>
        /// 生产计划 2020-07-14 14:31:03
        /// </summary>
        public ProductOrderScheduleOrderContext ProductOrderScheduleOrder { get; set; }

        /// <summary>
        /// 生产过程指示单 2020-09-24 17:14:20
        /// </summary>
        public ProductRouteOrderMasterContext ProductRouteOrderMaster { get; set; }

        /// <summary>
        /// 生产过程指示单 2020-09-24 17:14:20
        /// </summary>
        public ProductRouteOrderDetailContext ProductRouteOrderDetail { get; set; }

        /// <summary>
        /// 生产过程实绩(投入完工) 2020-11-05 14:29:59
        /// </summary>
        public ProductRouteResultMasterContext ProductRouteResultMaster { get; set; }

        /// <summary>
        /// 生产过程实绩(投入完工) 2020-11-05 14:29:59
        /// </summary>
        public ProductRouteResultDetailContext ProductRouteResultDetail { get; set; }

        /// <summary>
        /// 生产过程实绩(不良Lot) 2021-02-05 15:42:46
        /// </summary>
        public ProductRouteResultDetailBadLotContext ProductRouteResultDetailBadLot { get; set; }

        /// <summary>
        /// 生产指示单-明细-设备运行记录 2021-03-31 11:04:17
        /// </summary>
        public ProductOrderDetail_EquipRunLogContext ProductOrderDetail_EquipRunLog { get; set; }

        /// <summary>
        /// 生产原料单头 2020-09-14 09:32:51
        /// </summary>
        public ProductRawMaterialMasterContext ProductRawMaterialMaster { get; set; }

        /// <summary>
        /// 生产原料单身 2020-09-14 09:32:51
        /// </summary>
        public ProductRawMaterialDetailContext ProductRawMaterialDetail { get; set; }

        /// <summary>
        /// 生产指示组 2021-01-15 09:07:18
        /// </summary>
        public ProductOrderGroupContext ProductOrderGroup { get; set; }

        /// <summary>
        /// 滚筒  2020-09-14 09:32:50
        /// </summary>
        public TumblingMasterContext TumblingMaster { get; set; }

        /// <summary>
        /// 包装 2020-09-14 09:32:50
        /// </summary>
        public PackageMasterContext PackageMaster { get; set; }

        /// <summary>
        /// 包装 2020-09-14 09:32:50
        /// </summary>
        public PackageDetailContext PackageDetail { get; set; }

        /// <summary>
        /// 生产实绩关联 2021-09-26 14:17:45
        /// </summary>
        public ProductResultMasterTagContext ProductResultMasterTag { get; set; }

        /// <summary>
        /// 保温炉 2021-02-15 18:21:39
        /// </summary>
        public HeaterMasterContext HeaterMaster { get; set; }

        /// <summary>
        /// 生产指示单关联 2021-12-24 10:46:00
        /// </summary>
        public OrderTuipItemsContext OrderTuipItems { get; set; }

        /// <summary>
        /// 生产排程单 2020-09-14 09:32:50
        /// </summary>
        public ProductScheduleMasterContext ProductScheduleMaster { get; set; }
        /// <summary>
        /// Each call creates a complete new set of repositories, which is how DbContext.SetDac and
        /// Init replace them all at once. DataManager is still null while this body runs, because
        /// DbContext sets it only afterwards.
        /// </summary>
        public PpContext(SqlDac dac)
		{
			// Must come first: every line below reads the Dac property, so moving this later would
			// hand the earlier repositories whatever Dac held before.
			Dac = dac;
			// The master, detail and related-items plan repositories are separate instances, but
			// all three hold a reference to the same SqlDac object, since SqlDac is a class.
			ProductPlanMaster = new ProductPlanMasterContext() { Dac = Dac };
			// No repository reads another one, so the order of these assignments does not matter;
			// only the Dac line has to precede them.
			ProductPlanDetail = new ProductPlanDetailContext() { Dac = Dac };
			ProductPlanDetailRelItems = new ProductPlanDetailRelItemsContext() { Dac = Dac };
			// The order repositories follow the same master, detail and related-items split as the
			// plan set above.
			ProductOrderMaster = new ProductOrderMasterContext() { Dac = Dac };
			ProductOrderDetail = new ProductOrderDetailContext() { Dac = Dac };
			ProductOrderDetailRelItems = new ProductOrderDetailRelItemsContext() { Dac = Dac };
			// No query handler is attached to the result repositories here, so rows come back
			// without any fields filled by this context.
			ProductResultMaster = new ProductResultMasterContext() { Dac = Dac };
			ProductResultDetail = new ProductResultDetailContext() { Dac = Dac };
			// The three schedule repositories are wired the same way and carry no extra state.
			ProductOrderScheduleMaster = new ProductOrderScheduleMasterContext() { Dac = Dac };
			ProductOrderScheduleDetail = new ProductOrderScheduleDetailContext() { Dac = Dac };
			ProductOrderScheduleOrder = new ProductOrderScheduleOrderContext() { Dac = Dac };
			// The route order master and detail repositories are plain repositories on the shared
			// SqlDac.
			ProductRouteOrderMaster = new ProductRouteOrderMasterContext() { Dac = Dac };
			ProductRouteOrderDetail = new ProductRouteOrderDetailContext() { Dac = Dac };
			// The route result repositories, including the bad-lot one two lines below, are built
			// exactly like the rest and get no handlers.
			ProductRouteResultMaster = new ProductRouteResultMasterContext() { Dac = Dac };
			ProductRouteResultDetail = new ProductRouteResultDetailContext() { Dac = Dac };
            ProductRouteResultDetailBadLot = new ProductRouteResultDetailBadLotContext() { Dac = Dac };
            ProductOrderDetail_EquipRunLog = new ProductOrderDetail_EquipRunLogContext() { Dac = Dac };
			// The raw material master and detail repositories follow the same pattern.
			ProductRawMaterialMaster = new ProductRawMaterialMasterContext() { Dac = Dac };
			ProductRawMaterialDetail = new ProductRawMaterialDetailContext() { Dac = Dac };
            ProductOrderGroup = new ProductOrderGroupContext() { Dac = Dac };
            // Each of these repositories is built from the same Dac reference as the lines above
            // it.
            TumblingMaster = new TumblingMasterContext() { Dac = Dac };
			PackageMaster = new PackageMasterContext() { Dac = Dac };
			PackageDetail = new PackageDetailContext() { Dac = Dac };
            ProductResultMasterTag = new ProductResultMasterTagContext() { Dac = Dac };
            HeaterMaster = new HeaterMasterContext() { Dac = Dac };
            OrderTuipItems = new OrderTuipItemsContext() { Dac = Dac };
            // This is the last repository built; the constructor ends here with every property
            // non-null apart from DataManager.
            ProductScheduleMaster = new ProductScheduleMasterContext() { Dac = Dac };
        }
    }
    /// <summary>
    /// 生产计划单 2020-09-14 09:32:51 
    /// </summary>
    public class ProductPlanMasterContext : EntityRepository<ProductPlanMaster>
    {
        /// <summary>
        /// Does no work. The repository receives its SqlDac from PpContext's object initializer,
        /// which runs after this body, so code placed here would see Dac before it is assigned.
        /// </summary>
        public ProductPlanMasterContext()
        {
        }
    }
    /// <summary>
    /// 生产计划单 2020-09-14 09:32:51 
    /// </summary>
    public class ProductPlanDetailContext : EntityRepository<ProductPlanDetail>
    {
        /// <summary>
        /// This code does not assign Dac. An instance created outside PpContext has to have Dac set
        /// by its creator to share the root connection.
        /// </summary>
        public ProductPlanDetailContext()
        {
        }
    }

    /// <summary>
    /// 生产计划单 2020-09-14 09:32:51 
    /// </summary>
    public class ProductPlanDetailRelItemsContext : EntityRepository<ProductPlanDetailRelItems>
    {
        /// <summary>
        /// All behaviour comes from EntityRepository with ProductPlanDetailRelItems as its type
        /// argument. This class only names that closed generic so PpContext can expose it.
        /// </summary>
        public ProductPlanDetailRelItemsContext()
        {
        }
    }

    /// <summary>
    /// 生产指示单 2020-07-01 11:35:35 
    /// </summary>
    public class ProductOrderMasterContext : EntityRepository<ProductOrderMaster>
    {
        /// <summary>
        /// The constructor takes no arguments, which lets PpContext create the repository and
        /// assign Dac in a single object initializer.
        /// </summary>
        public ProductOrderMasterContext()
        {
        }
    }
    /// <summary>
    /// 生产指示单 2020-07-01 11:35:36 
    /// </summary>
    public class ProductOrderDetailContext : EntityRepository<ProductOrderDetail>
    {
        public ProductOrderDetailContext()
        {
        }
    }

    /// <summary>
    /// 生产指示单 2020-07-01 11:35:36 
    /// </summary>
    public class ProductOrderDetailRelItemsContext : EntityRepository<ProductOrderDetailRelItems>
    {
        public ProductOrderDetailRelItemsContext()
        {
        }
    }

    /// <summary>
    /// 生产实绩 2020-07-07 18:44:35 
    /// </summary>
    public class ProductResultMasterContext : EntityRepository<ProductResultMaster>
    {
        /// <summary>
        /// The result repositories differ from each other only through their model type.
        /// </summary>
        public ProductResultMasterContext()
        {
        }
    }


    /// <summary>
    /// 生产实绩 2020-07-07 18:44:35 
    /// </summary>
    public class ProductResultDetailContext : EntityRepository<ProductResultDetail>
    {
        public ProductResultDetailContext()
        {
        }
    }
    /// <summary>
    /// 生产计划 2020-07-14 14:31:03 
    /// </summary>
    public class ProductOrderScheduleMasterContext : EntityRepository<ProductOrderScheduleMaster>
    {
        /// <summary>
        /// This constructor is empty, like every other one in this file.
        /// </summary>
        public ProductOrderScheduleMasterContext()
        {
        }
    }
    /// <summary>
    /// 生产计划 2020-07-14 14:31:03 
    /// </summary>
    public class ProductOrderScheduleDetailContext : EntityRepository<ProductOrderScheduleDetail>
    {
        public ProductOrderScheduleDetailContext()
        {
        }
    }
    /// <summary>
    /// 生产计划 2020-07-14 14:31:03 
    /// </summary>
    public class ProductOrderScheduleOrderContext : EntityRepository<ProductOrderScheduleOrder>
    {
        public ProductOrderScheduleOrderContext()
        {
        }
    }

    /// <summary>
    /// 生产过程指示单 2020-09-24 17:14:19 
    /// </summary>
    public class ProductRouteOrderMasterContext : EntityRepository<ProductRouteOrderMaster>
    {
        /// <summary>
        /// Dac is supplied by PpContext's initializer after this runs.
        /// </summary>
        public ProductRouteOrderMasterContext()
        {
        }
    }
    /// <summary>
    /// 生产过程指示单 2020-09-24 17:14:19 
    /// </summary>
    public class ProductRouteOrderDetailContext : EntityRepository<ProductRouteOrderDetail>
    {
        public ProductRouteOrderDetailContext()
        {
        }
    }
    /// <summary>
    /// 生产过程实绩(投入完工) 2020-11-05 14:29:59 
    /// </summary>
    public class ProductRouteResultMasterContext : EntityRepository<ProductRouteResultMaster>
    {
        public ProductRouteResultMasterContext()
        {
        }
    }
    /// <summary>
    /// 生产过程实绩(投入完工) 2020-11-05 14:29:59 
    /// </summary>
    public class ProductRouteResultDetailContext : EntityRepository<ProductRouteResultDetail>
    {
        public ProductRouteResultDetailContext()
        {
        }
    }

    /// <summary>
    /// 生产过程实绩(不良Lot) 2021-02-05 15:42:46 
    /// </summary>
    public class ProductRouteResultDetailBadLotContext : EntityRepository<ProductRouteResultDetailBadLot>
    {
        /// <summary>
        /// Behaviour comes entirely from EntityRepository&lt;ProductRouteResultDetailBadLot&gt;.
        /// </summary>
        public ProductRouteResultDetailBadLotContext()
        {
        }
    }

    /// <summary>
    /// 生产指示单-明细-设备运行记录 2021-03-31 11:04:17 
    /// </summary>
    public class ProductOrderDetail_EquipRunLogContext : EntityRepository<ProductOrderDetail_EquipRunLog>
    {
        public ProductOrderDetail_EquipRunLogContext()
        {
        }
    }


    /// <summary>
    /// 生产原料单头 2020-09-14 09:32:51 
    /// </summary>
    public class ProductRawMaterialMasterContext : EntityRepository<ProductRawMaterialMaster>
    {
        /// <summary>
        /// Empty; the raw material repositories get their SqlDac only from PpContext.
        /// </summary>
        public ProductRawMaterialMasterContext()
        {
        }
    }
    /// <summary>
    /// 生产原料单身 2020-09-14 09:32:51 
    /// </summary>
    public class ProductRawMaterialDetailContext : EntityRepository<ProductRawMaterialDetail>
    {
        public ProductRawMaterialDetailContext()
        {
        }
    }
    /// <summary>
    /// 生产指示组 2021-01-15 09:07:18 
    /// </summary>
    public class ProductOrderGroupContext : EntityRepository<ProductOrderGroup>
    {
        /// <summary>
        /// Nothing here reads Dac, so construction order relative to other repositories is
        /// irrelevant.
        /// </summary>
        public ProductOrderGroupContext()
        {
        }
    }
    /// <summary>
    /// 滚筒  2020-09-14 09:32:51 
    /// </summary>
    public class TumblingMasterContext : EntityRepository<TumblingMaster>
    {
        public TumblingMasterContext()
        {
        }
    }
    /// <summary>
    /// 包装 2020-09-14 09:32:50 
    /// </summary>
    public class PackageMasterContext : EntityRepository<PackageMaster>
    {
        public PackageMasterContext()
        {
        }
    }
    /// <summary>
    /// 包装 2020-09-14 09:32:50 
    /// </summary>
    public class PackageDetailContext : EntityRepository<PackageDetail>
    {
        public PackageDetailContext()
        {
        }
    }

    /// <summary>
    /// 生产实绩关联 2021-09-26 14:17:45 
    /// </summary>
    public class ProductResultMasterTagContext : EntityRepository<ProductResultMasterTag>
    {
        /// <summary>
        /// Behaviour comes entirely from EntityRepository&lt;ProductResultMasterTag&gt;.
        /// </summary>
        public ProductResultMasterTagContext()
        {
        }
    }
}
