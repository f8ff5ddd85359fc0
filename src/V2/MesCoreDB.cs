/*
 * Holds one shared EntityRepository instance per model entity type, so every caller reading a
 * property works against the same repository object. Each instance is created by its property
 * initializer when the static class is first used. Every property has a public setter, so any code
 * can replace an instance, and all later readers then see the replacement.
 */
using Wavegram.RxEntityFramework;

using PelneZa.Core.Model.MM;
using PelneZa.Core.Model.ST;
using PelneZa.Core.Model.SD;
using PelneZa.Core.Model.BS;

using PelneZa.Core.Model.Base;

namespace PelneZa.Core.V2
{
    /// <summary>
    /// Property names follow DB_ plus a group tag plus an entity name; the tag is only a naming
    /// convention, and the code binds nothing to it.
    /// </summary>
    public static class MesCoreDB {
        public static EntityRepository<Customer> DB_BS_Customer { get; set; } = new EntityRepository<Customer>();
        public static EntityRepository<CustomerItemMaster> DB_BS_CustomerItemMaster { get; set; } = new EntityRepository<CustomerItemMaster>();
        public static EntityRepository<GroupCodeItem> DB_BS_GroupCodeItem { get; set; } = new EntityRepository<GroupCodeItem>();
        /// <summary>
        /// The property name drops the V2 suffix of its entity type, so callers reach
        /// ItemStockMasterV2 records through DB_ST_ItemStockMaster.
        /// </summary>
        public static EntityRepository<ItemStockMasterV2> DB_ST_ItemStockMaster { get; set; } = new EntityRepository<ItemStockMasterV2>();
        public static EntityRepository<ItemStockHistory> DB_ST_ItemStockHistory { get; set; } = new EntityRepository<ItemStockHistory>();
        public static EntityRepository<ItemStockInMaster> DB_MM_ItemStockInMaster { get; set; } = new EntityRepository<ItemStockInMaster>();
        public static EntityRepository<ItemStockInDetail> DB_MM_ItemStockInDetail { get; set; } = new EntityRepository<ItemStockInDetail>();
        public static EntityRepository<ItemStockOutMaster> DB_MM_ItemStockOutMaster { get; set; } = new EntityRepository<ItemStockOutMaster>();
        public static EntityRepository<ItemStockOutDetail> DB_MM_ItemStockOutDetail { get; set; } = new EntityRepository<ItemStockOutDetail>();
        public static EntityRepository<ItemMaster> DB_MM_ItemMaster { get; set; } = new EntityRepository<ItemMaster>();
        public static EntityRepository<ItemMasterTags> DB_MM_ItemMasterTags { get; set; } = new EntityRepository<ItemMasterTags>();

        /// <summary>
        /// Master and detail records have separate repositories, and nothing in this class links a
        /// master to its details.
        /// </summary>
        public static EntityRepository<CustomerOrderMaster> DB_SD_CustomerOrderMaster { get; set; } = new EntityRepository<CustomerOrderMaster>();
        public static EntityRepository<CustomerOrderDetail> DB_SD_CustomerOrderDetail { get; set; } = new EntityRepository<CustomerOrderDetail>();
        public static EntityRepository<CustomerDeliverMaster> DB_SD_CustomerDeliverMaster { get; set; } = new EntityRepository<CustomerDeliverMaster>();
        public static EntityRepository<CustomerDeliverDetail> DB_SD_CustomerDeliverDetail { get; set; } = new EntityRepository<CustomerDeliverDetail>();
        public static EntityRepository<ProjectMaster> DB_SD_ProjectMaster { get; set; } = new EntityRepository<ProjectMaster>();
        public static EntityRepository<ProjectTodo> DB_SD_ProjectTodo { get; set; } = new EntityRepository<ProjectTodo>();

        /// <summary>
        /// As with stock, these names drop the V2 suffix of UsersV2 and ProgramMenuV2.
        /// </summary>
        public static EntityRepository<UsersV2> DB_BASE_USERS { get; set; } = new EntityRepository<UsersV2>();
        public static EntityRepository<ProgramMenuV2> DB_BASE_ProgramMenu { get; set; } = new EntityRepository<ProgramMenuV2>();
    }
}
