/*
 * Builds the MM context, which owns one SqlDac and exposes a repository for each item, BOM, price,
 * stock, order, simulation and pallet entity. The constructor stores the SqlDac as this.Dac first,
 * then creates every repository with that same instance, so queries from any of them go through
 * one data-access object. Most entities come in pairs by name, either X and X-History or Master
 * and Detail, and each has its own independent repository. Nothing here links the pairs, so a
 * caller that writes both must call each repository itself. Only ItemModelContext attaches event
 * handlers, and their bodies are empty.
 */
using Wavegram.RxEntityFramework;
using Wavegram.RxEntityFramework.DbDac;
using PelneZa.Core.DataManager;
using PelneZa.Core.Model.MM;

namespace PelneZa.Core.DB.MM {
    #region Context
    /// <summary>
    /// Holds 28 repository properties, all assigned in the constructor. Each has a public setter,
    /// so a caller can replace one with a repository bound to another Dac.
    /// </summary>
    public class MmContext : BaseDbContext {

        /// <summary>
        /// Left unset by the constructor, so it keeps its default value until it is assigned
        /// elsewhere.
        /// </summary>
        public MmDataManager DataManager {
            get; set;
        }

        #region DbSet
        public ItemMasterContext ItemMaster {
            get; set;
        }
        public ItemMasterHistoryContext ItemMasterHistory {
            get; set;
        }
        public ItemMasterTagsContext ItemMasterTags {
            get; set;
        }
        public ItemModelContext ItemModel {
            get; set;
        }
        public ItemModelHistoryContext ItemModelHistory {
            get; set;
        }
        public BomMasterContext BomMaster {
            get; set;
        }
        public BomMaster2Context BomMaster2 {
            get; set;
        }
        public BomRouteMasterContext BomRouteMaster {
            get; set;
        }
        public ItemPrPriceContext ItemPrPrice {
            get; set;
        }
        public ItemBOMPriceContext ItemBOMPrice {
            get; set;
        }
        public ItemPrPriceHistoryContext ItemPrPriceHistory {
            get; set;
        }
        public ItemSePriceContext ItemSePrice {
            get; set;
        }
        public ItemSePriceHistoryContext ItemSePriceHistory {
            get; set;
        }
        public ItemStockInMasterContext ItemStockInMaster {
            get; set;
        }
        public ItemStockInDetailContext ItemStockInDetail {
            get; set;
        }
        public ItemStockOutMasterContext ItemStockOutMaster {
            get; set;
        }
        public ItemStockOutDetailContext ItemStockOutDetail {
            get; set;
        }
        public ItemOrderMasterContext ItemOrderMaster {
            get; set;
        }
        public ItemOrderDetailContext ItemOrderDetail {
            get; set;
        }
        public ItemCustomerPriceContext ItemCustomerPrice {
            get; set;
        }
        public ItemCustomerPriceHistoryContext ItemCustomerPriceHistory {
            get; set;
        }
        public ItemMasterContentsContext ItemMasterContents {
            get; set;
        }
        public ItemMasterContentsHistoryContext ItemMasterContentsHistory {
            get; set;
        }
        public SimulBomMasterContext SimulBomMaster {
            get; set;
        }
        public SimulBomDetailContext SimulBomDetail {
            get; set;
        }
        public TumblingRateMasterContext TumblingRateMaster {
            get; set;
        }
        public PalletItemMasterContext PalletItemMaster {
            get; set;
        }
        public PalletItemDetailContext PalletItemDetail {
            get; set;
        }
        #endregion

        public MmContext(SqlDac dac) {
            // Assigned before the repositories so that every initializer below reads dac through
            // this.Dac. Reversing the order would bind them to the Dac held before this line.
            this.Dac = dac;

            this.ItemMaster = new ItemMasterContext() { Dac = this.Dac };
            this.ItemMasterHistory = new ItemMasterHistoryContext() { Dac = this.Dac };
            this.ItemMasterTags = new ItemMasterTagsContext() { Dac = this.Dac };
            this.ItemModel = new ItemModelContext() { Dac = this.Dac };
            this.ItemModelHistory = new ItemModelHistoryContext() { Dac = this.Dac };
            this.BomMaster = new BomMasterContext() { Dac = this.Dac };
            this.BomMaster2 = new BomMaster2Context() { Dac = this.Dac };
            this.BomRouteMaster = new BomRouteMasterContext() { Dac = this.Dac };
            this.ItemPrPrice = new ItemPrPriceContext() { Dac = this.Dac };
            this.ItemPrPriceHistory = new ItemPrPriceHistoryContext() { Dac = this.Dac };
            this.ItemSePrice = new ItemSePriceContext() { Dac = this.Dac };
            this.ItemSePriceHistory = new ItemSePriceHistoryContext() { Dac = this.Dac };
            this.ItemStockInMaster = new ItemStockInMasterContext() { Dac = this.Dac };
            this.ItemStockInDetail = new ItemStockInDetailContext() { Dac = this.Dac };
            this.ItemStockOutMaster = new ItemStockOutMasterContext() { Dac = this.Dac };
            this.ItemStockOutDetail = new ItemStockOutDetailContext() { Dac = this.Dac };
            this.ItemOrderMaster = new ItemOrderMasterContext() { Dac = this.Dac };
            this.ItemOrderDetail = new ItemOrderDetailContext() { Dac = this.Dac };
            this.ItemCustomerPrice = new ItemCustomerPriceContext() { Dac = this.Dac };
            this.ItemCustomerPriceHistory = new ItemCustomerPriceHistoryContext() { Dac = this.Dac };
            this.ItemMasterContents = new ItemMasterContentsContext() { Dac = this.Dac };
            this.ItemMasterContentsHistory = new ItemMasterContentsHistoryContext() { Dac = this.Dac };
            // ItemBOMPrice is declared next to ItemPrPrice but is built here. Each initializer
            // reads only this.Dac, so its place in this list does not change the result. A
            // property left out of this list would stay null.
            this.ItemBOMPrice = new ItemBOMPriceContext() { Dac = this.Dac };
            this.SimulBomMaster = new SimulBomMasterContext() { Dac = this.Dac };
            this.SimulBomDetail = new SimulBomDetailContext() { Dac = this.Dac };
            this.TumblingRateMaster = new TumblingRateMasterContext() { Dac = this.Dac };
            this.PalletItemMaster = new PalletItemMasterContext() { Dac = this.Dac };
            this.PalletItemDetail = new PalletItemDetailContext() { Dac = this.Dac };

        }
    }
    #endregion


    #region ItemMasterContext
    public class ItemMasterContext : EntityRepository<ItemMaster> {
        public ItemMasterContext() : base() {

        }
    }
    #endregion
    #region ItemMasterHistoryContext
    public class ItemMasterHistoryContext : EntityRepository<ItemMasterHistory> {
        public ItemMasterHistoryContext() : base() {

        }
    }
    #endregion
    #region ItemMasterTagsContext
    /// <summary>
    /// ItemMasterTags has no history counterpart, unlike ItemMaster and ItemMasterContents.
    /// </summary>
    public class ItemMasterTagsContext : EntityRepository<ItemMasterTags> {
        public ItemMasterTagsContext() : base() {

        }
    }
    #endregion


    #region ItemModelContext
    public class ItemModelContext : EntityRepository<ItemModel> {
        public ItemModelContext() : base() {
            // Both handlers have empty bodies, so subscribing them leaves the query as
            // EntityRepository builds it.
            this.OnDBQueryExecuting += (s, e) => {
            };
            this.OnDBQueryExceuted += (s, e) => {

            };
        }
    }
    #endregion
    #region ItemModelHistoryContext
    public class ItemModelHistoryContext : EntityRepository<ItemModelHistory> {
        public ItemModelHistoryContext() : base() {

        }
    }
    #endregion
    #region BomMasterContext
    /// <summary>
    /// BomMaster and BomMaster2 are separate repositories over distinct entity types. Neither
    /// refers to the other here, and nothing relates their rows.
    /// </summary>
    public class BomMasterContext : EntityRepository<BomMaster> {
        public BomMasterContext() : base() {

        }
    }
    #endregion

    #region BomMaster2Context
    public class BomMaster2Context : EntityRepository<BomMaster2> {
        public BomMaster2Context() : base() {

        }
    }
    #endregion
    #region BomRouteMasterContext
    /// <summary>
    /// BomRouteMaster has no detail repository in this context.
    /// </summary>
    public class BomRouteMasterContext : EntityRepository<BomRouteMaster> {
        public BomRouteMasterContext() : base() {

        }
    }
    #endregion
    #region ItemPrPriceContext
    /// <summary>
    /// The price repositories (ItemPrPrice, ItemSePrice, ItemCustomerPrice and ItemBOMPrice) each
    /// stand alone. Nothing in these classes writes to the matching history repository, so a caller
    /// that keeps history must write to that repository as well.
    /// </summary>
    public class ItemPrPriceContext : EntityRepository<ItemPrPrice> {
        public ItemPrPriceContext() : base() {

        }
    }
    #endregion
    #region ItemBOMPriceContext
    public class ItemBOMPriceContext : EntityRepository<ItemBOMPrice> {
        public ItemBOMPriceContext() : base() {

        }
    }
    #endregion
    #region ItemPrPriceHistoryContext
    public class ItemPrPriceHistoryContext : EntityRepository<ItemPrPriceHistory> {
        public ItemPrPriceHistoryContext() : base() {

        }
    }
    #endregion
    #region ItemSePriceContext
    public class ItemSePriceContext : EntityRepository<ItemSePrice> {
        public ItemSePriceContext() : base() {

        }
    }
    #endregion
    #region ItemSePriceHistoryContext
    public class ItemSePriceHistoryContext : EntityRepository<ItemSePriceHistory> {
        public ItemSePriceHistoryContext() : base() {

        }
    }
    #endregion


    #region ItemStockInMasterContext
    /// <summary>
    /// Stock-in, stock-out and order data each use a master repository and a detail repository. No
    /// join or filter is declared between them here, so each is queried on its own.
    /// </summary>
    public class ItemStockInMasterContext : EntityRepository<ItemStockInMaster> {
        public ItemStockInMasterContext() : base() {

        }
    }
    #endregion
    #region ItemStockInDetailContext
    public class ItemStockInDetailContext : EntityRepository<ItemStockInDetail> {
        public ItemStockInDetailContext() : base() {

        }
    }
    #endregion
    #region ItemStockOutMasterContext
    public class ItemStockOutMasterContext : EntityRepository<ItemStockOutMaster> {
        public ItemStockOutMasterContext() : base() {

        }
    }
    #endregion
    #region ItemStockOutDetailContext
    public class ItemStockOutDetailContext : EntityRepository<ItemStockOutDetail> {
        public ItemStockOutDetailContext() : base() {

        }
    }
    #endregion


    #region ItemOrderMasterContext
    public class ItemOrderMasterContext : EntityRepository<ItemOrderMaster> {
        public ItemOrderMasterContext() : base() {

        }
    }
    #endregion
    #region ItemOrderDetailContext
    public class ItemOrderDetailContext : EntityRepository<ItemOrderDetail> {
        public ItemOrderDetailContext() : base() {

        }
    }
    #endregion
    #region ItemCustomerPriceContext
    public class ItemCustomerPriceContext : EntityRepository<ItemCustomerPrice> {
        public ItemCustomerPriceContext() : base() {

        }
    }
    #endregion
    #region ItemCustomerPriceHistoryContext
    public class ItemCustomerPriceHistoryContext : EntityRepository<ItemCustomerPriceHistory> {
        public ItemCustomerPriceHistoryContext() : base() {

        }
    }
    #endregion


    #region ItemMasterContentsContext
    /// <summary>
    /// ItemMasterContents and its history repository add nothing to EntityRepository.
    /// </summary>
    public class ItemMasterContentsContext : EntityRepository<ItemMasterContents> {
        public ItemMasterContentsContext() : base() {

        }
    }
    #endregion
    #region ItemMasterContentsHistoryContext
    public class ItemMasterContentsHistoryContext : EntityRepository<ItemMasterContentsHistory> {
        public ItemMasterContentsHistoryContext() : base() {

        }
    }
    #endregion


    #region SimulBomMasterContext
    /// <summary>
    /// SimulBomMaster and SimulBomDetail follow the same master and detail split, with no link set
    /// up here.
    /// </summary>
    public class SimulBomMasterContext : EntityRepository<SimulBomMaster> {
        public SimulBomMasterContext() : base() {

        }
    }
    #endregion
    #region SimulBomDetailContext
    public class SimulBomDetailContext : EntityRepository<SimulBomDetail> {
        public SimulBomDetailContext() : base() {

        }
    }
    #endregion

    #region TumblingRateMasterContext
    /// <summary>
    /// Stands alone, with no paired history or detail repository.
    /// </summary>
    public class TumblingRateMasterContext : EntityRepository<TumblingRateMaster> {
        public TumblingRateMasterContext() : base() {

        }
    }
    #endregion

    #region PalletItemMasterContext
    /// <summary>
    /// PalletItemMaster and PalletItemDetail are the last master and detail pair, and both are
    /// plain repositories over their entity types.
    /// </summary>
    public class PalletItemMasterContext : EntityRepository<PalletItemMaster> {
        public PalletItemMasterContext() : base() {

        }
    }
    #endregion
    #region PalletItemDetailContext
    public class PalletItemDetailContext : EntityRepository<PalletItemDetail> {
        public PalletItemDetailContext() : base() {

        }
    }
    #endregion
}
