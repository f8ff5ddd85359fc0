/*
 * Builds production plan and production order records from an item's bill of materials, and loads
 * saved plans and orders together with their detail and related-item rows. Every method reads
 * through the shared DbContext, which must be assigned before any call. The Create methods walk
 * the rows returned by the Mm data manager's BOM lookup and copy item, parent and requirement data
 * into new rel-item or detail entities. The two GetFullInfo methods load a master and its rows
 * that are not removed, then link the level-0 row's item as the main item and raise model events.
 * Other methods look up work-center codes and create one order detail per piece of equipment in a
 * work center.
 */
using PelneZa.Core.DB;
using PelneZa.Core.Model.BS;
using PelneZa.Core.Model.MM;
using PelneZa.Core.Model.PP;
using System;
using System.Collections.Generic;
using System.Linq;
using Wavegram.RxControls.Data.Entity;
using Wavegram.RxEntityFramework;


namespace PelneZa.Core.DataManager
{
    public partial class PpDataManager
    {
        /// <summary>
        /// Entry point for every query and NewItem call in this class; the constructor does not set
        /// it, so callers assign it first.
        /// </summary>
        public DbContext DbContext { get; set; }
        /// <summary>
        /// Cache for PpConfig; null means not loaded yet.
        /// </summary>
        private V_CFG_PP_00 _PpConfig = null;

        public PpDataManager()
        {

        }

        /// <summary>
        /// Loads lazily: the first get reads the first row of V_CFG_PP_00 and keeps it. If that
        /// view has no rows the cache stays null and the next get queries again. Assigning null
        /// through the setter forces a reload on the next read.
        /// </summary>
        public V_CFG_PP_00 PpConfig
        {
            get
            {
                if (_PpConfig == null)
                    _PpConfig = DbContext.Bs.V_CFG_PP_00.GetOnlyItems().FirstOrDefault();

                return _PpConfig;
            }
            set
            {
                _PpConfig = value;
            }

        }

        /// <summary>
        /// Turns the item's BOM into plan rel items but keeps only the root (DisplayLevel 0) and
        /// its direct children (DisplayLevel 1). For example, BOM rows at levels 0, 1, 1, 2 give
        /// three rel items. A null item returns null, not an empty list.
        /// </summary>
        public IEnumerable<ProductPlanDetailRelItems> CreatePPRelItemsFromItem(ItemMaster item)
        {
            if (item == null)
                return null;

            List<ProductPlanDetailRelItems> ppRelItemList = new List<ProductPlanDetailRelItems>();

            IEnumerable<BomMaster> bomItemList = DbContext.Mm.DataManager.GetItemMasterWithBomMaster(item
                                                                                                   , 0
                                                                                                   );
            foreach (BomMaster bom in bomItemList.Where(x => x.DisplayLevel == 1 || x.DisplayLevel == 0))
            {
                // Entities come from the Pp set's NewItem, so each one is created through that set
                // rather than constructed directly.
                ProductPlanDetailRelItems ppRelItem = DbContext.Pp.ProductPlanDetailRelItems.NewItem();
                ppRelItem.DisplayLevel = bom.DisplayLevel;
                ppRelItem.Item = bom.Item;
                ppRelItem.ItemCode = bom.Item.ItemCode;
                ppRelItem.ItemID = bom.Item.ItemID;
                ppRelItem.IsUse = true;
                ppRelItem.IsRemove = false;
                // Only non-root rows get IsMrpItem set to true; the root keeps whatever value
                // NewItem gives it.
                if (ppRelItem.DisplayLevel != 0)
                    ppRelItem.IsMrpItem = true;

                //제품인 경우 PLAN 대상
                ppRelItem.IsPlanItem = bom.Item.ItemOrderPolicyTypeCodeItem.CodeValue == "10";
                ppRelItem.IsPlanItem = false;
                // Exact, case-sensitive string compare: CodeAttr01 of "True" gives true, while
                // "true" or null gives false.
                ppRelItem.IsMrpRegItem = bom.Item.ItemOrderPolicyTypeCodeItem.CodeAttr01 == "True";
                // Parent ID and parent object are copied from the BOM row, so the flat list still
                // records the tree structure.
                ppRelItem.ParentItemID = bom.ParentItemID;
                ppRelItem.ParentItem = bom.ParentItem;
                // Requirements is taken from the BOM row as is, with no scaling by a planned
                // quantity here.
                ppRelItem.Requirements = bom.Requirements;

                ppRelItemList.Add(ppRelItem);
            }

            return ppRelItemList;
        }

        /// <summary>
        /// Same mapping as CreatePPRelItemsFromItem but with no level filter, so every BOM row is
        /// included, however deep. IsPlanItem here stays as computed from the order-policy code
        /// value.
        /// </summary>
        public IEnumerable<ProductPlanDetailRelItems> CreatePPRelItemsFromItem2(ItemMaster item)
        {
            if (item == null)
                return null;

            List<ProductPlanDetailRelItems> ppRelItemList = new List<ProductPlanDetailRelItems>();

            IEnumerable<BomMaster> bomItemList = DbContext.Mm.DataManager.GetItemMasterWithBomMaster(item, 0);
            foreach (BomMaster bom in bomItemList)
            {
                ProductPlanDetailRelItems ppRelItem = DbContext.Pp.ProductPlanDetailRelItems.NewItem();
                ppRelItem.DisplayLevel = bom.DisplayLevel;
                ppRelItem.Item = bom.Item;
                ppRelItem.ItemCode = bom.Item.ItemCode;
                ppRelItem.ItemID = bom.Item.ItemID;
                ppRelItem.IsUse = true;
                ppRelItem.IsRemove = false;
                if (ppRelItem.DisplayLevel != 0)
                    ppRelItem.IsMrpItem = true;

                //제품인 경우 PLAN 대상
                ppRelItem.IsPlanItem = bom.Item.ItemOrderPolicyTypeCodeItem.CodeValue == "10";
                ppRelItem.IsMrpRegItem = bom.Item.ItemOrderPolicyTypeCodeItem.CodeAttr01 == "True";
                ppRelItem.ParentItemID = bom.ParentItemID;
                ppRelItem.ParentItem = bom.ParentItem;
                ppRelItem.Requirements = bom.Requirements;

                ppRelItemList.Add(ppRelItem);
            }

            return ppRelItemList;
        }

        /// <summary>
        /// Order-side version of the level-0-and-1 mapping: it builds ProductOrderDetailRelItems
        /// and sets no plan or MRP-registration flags. A null item returns null.
        /// </summary>
        public IEnumerable<ProductOrderDetailRelItems> CreateOrderRelItemsFromItem(ItemMaster item)
        {
            if (item == null)
                return null;

            List<ProductOrderDetailRelItems> ppRelItemList = new List<ProductOrderDetailRelItems>();

            IEnumerable<BomMaster> bomItemList = DbContext.Mm.DataManager.GetItemMasterWithBomMaster(item
                                                                                                   , 0
                                                                                                   );
            foreach (BomMaster bom in bomItemList.Where(x => x.DisplayLevel == 1 || x.DisplayLevel == 0))
            {
                ProductOrderDetailRelItems ppRelItem = DbContext.Pp.ProductOrderDetailRelItems.NewItem();
                ppRelItem.DisplayLevel = bom.DisplayLevel;
                ppRelItem.Item = bom.Item;
                ppRelItem.ItemCode = bom.Item.ItemCode;
                ppRelItem.ItemID = bom.Item.ItemID;
                ppRelItem.IsUse = true;
                ppRelItem.IsRemove = false;
                if (ppRelItem.DisplayLevel != 0)
                    ppRelItem.IsMrpItem = true;
                ppRelItem.ParentItemID = bom.ParentItemID;
                ppRelItem.ParentItem = bom.ParentItem;
                ppRelItem.Requirements = bom.Requirements;

                ppRelItemList.Add(ppRelItem);
            }

            return ppRelItemList;
        }

        /// <summary>
        /// Includes BOM rows at every level but drops any row whose item's ItemType is "10" or
        /// "20". For example, rows with types "10", "30", "20" and "40" leave two rel items.
        /// </summary>
        public IEnumerable<ProductOrderDetailRelItems> CreateOrderRelItemsFromItem2(ItemMaster item)
        {
            if (item == null)
                return null;

            List<ProductOrderDetailRelItems> ppRelItemList = new List<ProductOrderDetailRelItems>();

            IEnumerable<BomMaster> bomItemList = DbContext.Mm.DataManager.GetItemMasterWithBomMaster(item, 0);
            // Where is deferred, so the type filter runs during the foreach below. It reads x.Item
            // on every row.
            bomItemList = bomItemList.Where(x => x.Item.ItemType != "10" && x.Item.ItemType != "20");

            foreach (BomMaster bom in bomItemList)
            {
                ProductOrderDetailRelItems ppRelItem = DbContext.Pp.ProductOrderDetailRelItems.NewItem();
                ppRelItem.DisplayLevel = bom.DisplayLevel;
                ppRelItem.Item = bom.Item;
                ppRelItem.ItemCode = bom.Item.ItemCode;
                ppRelItem.ItemID = bom.Item.ItemID;
                ppRelItem.IsUse = true;
                ppRelItem.IsRemove = false;
                if (ppRelItem.DisplayLevel != 0)
                    ppRelItem.IsMrpItem = true;
                ppRelItem.ParentItemID = bom.ParentItemID;
                ppRelItem.ParentItem = bom.ParentItem;
                ppRelItem.Requirements = bom.Requirements;

                ppRelItemList.Add(ppRelItem);
            }

            return ppRelItemList;
        }

        /// <summary>
        /// Returns null when no master has this ppmID. Otherwise it attaches the plan details and
        /// rel items that are not removed, then links the main plan item.
        /// </summary>
        public ProductPlanMaster GetProductPlanMasterFullInfo(long ppmID)
        {
            //품목계획 정보
            ProductPlanMaster ppMaster = DbContext.Pp.ProductPlanMaster.SetFilter(x => x.PpmID, Wavegram.RxControls.Data.Entity.FilterTypes.Equle, ppmID).GetOnlyItems().FirstOrDefault();
            if (ppMaster != null)
            {
                // Both child queries filter on PpmID and IsRemove false, so removed rows never
                // reach the master's collections.
                ppMaster.PlanItems = DbContext.Pp.ProductPlanDetail.SetFilter(x => x.PpmID, Wavegram.RxControls.Data.Entity.FilterTypes.Equle, ppmID).SetFilter(x => x.IsRemove, Wavegram.RxControls.Data.Entity.FilterTypes.Equle, false).GetOnlyItems();
                ppMaster.RelItems = DbContext.Pp.ProductPlanDetailRelItems.SetFilter(x => x.PpmID, Wavegram.RxControls.Data.Entity.FilterTypes.Equle, ppmID).SetFilter(x => x.IsRemove, Wavegram.RxControls.Data.Entity.FilterTypes.Equle, false).GetOnlyItems();

                // The level-0 rel row marks the main product. If several rows have level 0, the
                // first one returned wins. If none exists, MainPlanItem is left unset.
                ProductPlanDetailRelItems mainRel = ppMaster.RelItems.Where(x => x.DisplayLevel.Equals(0)).FirstOrDefault();
                if (mainRel != null)
                {
                    ppMaster.MainPlanItem = mainRel.PlanItem;
                    // The main plan item is given the same RelItems collection object as the
                    // master rather than a filtered copy.
                    ppMaster.MainPlanItem.RelItems = ppMaster.RelItems;
                    ppMaster.MainPlanItem.ModelRaiseEvent();
                }

                // Events are raised only after every collection and link is assigned, so anything
                // listening sees the fully loaded master, details and rel items.
                ppMaster.ModelRaiseEvent();
                foreach (ProductPlanDetail item in ppMaster.PlanItems)
                {
                    item.ModelRaiseEvent();
                }
                foreach (ProductPlanDetailRelItems item in ppMaster.RelItems)
                {
                    item.ModelRaiseEvent();
                }
            }
            return ppMaster;
        }

        /// <summary>
        /// Mirror of GetProductPlanMasterFullInfo for production orders. It is keyed by pomID and
        /// returns null when no order master matches.
        /// </summary>
        public ProductOrderMaster GetProductOrderMasterFullInfo(long pomID)
        {
            //생산지시 정보
            ProductOrderMaster orderMaster = DbContext.Pp.ProductOrderMaster.SetFilter(x => x.PomID, Wavegram.RxControls.Data.Entity.FilterTypes.Equle, pomID).GetOnlyItems().FirstOrDefault();
            if (orderMaster != null)
            {
                orderMaster.DetailItems = DbContext.Pp.ProductOrderDetail.SetFilter(x => x.PomID, Wavegram.RxControls.Data.Entity.FilterTypes.Equle, pomID).SetFilter(x => x.IsRemove, Wavegram.RxControls.Data.Entity.FilterTypes.Equle, false).GetOnlyItems();
                orderMaster.OrderRelItems = DbContext.Pp.ProductOrderDetailRelItems.SetFilter(x => x.PomID, Wavegram.RxControls.Data.Entity.FilterTypes.Equle, pomID).SetFilter(x => x.IsRemove, Wavegram.RxControls.Data.Entity.FilterTypes.Equle, false).GetOnlyItems();

                // The level-0 order rel row identifies the main detail. Its OrderItem becomes
                // MainDetailItem and receives the full OrderRelItems collection.
                ProductOrderDetailRelItems mainRel = orderMaster.OrderRelItems.Where(x => x.DisplayLevel.Equals(0)).FirstOrDefault();
                if (mainRel != null)
                {
                    orderMaster.MainDetailItem = mainRel.OrderItem;
                    orderMaster.MainDetailItem.RelItems = orderMaster.OrderRelItems;
                    orderMaster.MainDetailItem.ModelRaiseEvent();
                }

                // Raised after all assignments, in the order master, then details, then rel items.
                orderMaster.ModelRaiseEvent();
                foreach (ProductOrderDetail item in orderMaster.DetailItems)
                {
                    item.ModelRaiseEvent();
                }
                foreach (ProductOrderDetailRelItems item in orderMaster.OrderRelItems)
                {
                    item.ModelRaiseEvent();
                }
            }
            return orderMaster;
        }

        /// <summary>
        /// Returns the group code rows of group "M0010" that are in use, not removed, and whose
        /// CodeAttr04 equals the item's ItemOpCode. The match is on CodeAttr04, so an item with no
        /// ItemOpCode matches only rows whose CodeAttr04 equals that same value. A null item
        /// returns null.
        /// </summary>
        public IEnumerable<GroupCodeItem> GetWcCodeFromItem(ItemMaster item)
        {
            if (item == null)
                return null;

            IEnumerable<GroupCodeItem> wcItemList = DbContext.Bs.GroupCodeItem.SetFilter(x => x.GroupCode, Wavegram.RxControls.Data.Entity.FilterTypes.Equle, "M0010")
                                                                             .SetFilter(x => x.IsUse, Wavegram.RxControls.Data.Entity.FilterTypes.Equle, true)
                                                                             .SetFilter(x => x.IsRemove, Wavegram.RxControls.Data.Entity.FilterTypes.Equle, false)
                                                                             .SetFilter(x => x.CodeAttr04, Wavegram.RxControls.Data.Entity.FilterTypes.Equle, item.ItemOpCode)
                                                                             .GetOnlyItems();

            return wcItemList;
        }

        /// <summary>
        /// Creates one unsaved order detail for each piece of equipment in use and not removed in
        /// the given work center, all for the same item. A work center with no equipment gives an
        /// empty list, and a null item returns null.
        /// </summary>
        public IEnumerable<ProductOrderDetail> CreatePOEquipItems(ItemMaster item, string wcCode)
        {
            if (item == null)
                return null;

            List<ProductOrderDetail> equipItemList = new List<ProductOrderDetail>();

            IEnumerable<Model.PM.Equipment> wcEquipList = DbContext.Pm.Equipment.SetFilter(x => x.WcCode, Wavegram.RxControls.Data.Entity.FilterTypes.Equle, wcCode)
                                                    .SetFilter(x => x.IsUse, Wavegram.RxControls.Data.Entity.FilterTypes.Equle, true)
                                                    .SetFilter(x => x.IsRemove, Wavegram.RxControls.Data.Entity.FilterTypes.Equle, false).GetOnlyItems();
            foreach (Model.PM.Equipment equip in wcEquipList)
            {
                ProductOrderDetail orderItem = DbContext.Pp.ProductOrderDetail.NewItem();
                orderItem.Item = item;
                orderItem.ItemCode = item.ItemCode;
                orderItem.ItemID = item.ItemID;
                // WcCode is copied from the equipment row, which equals the wcCode filter value.
                orderItem.WcCode = equip.WcCode;
                // Both quantities start at zero and are filled in later by the caller.
                orderItem.OrderLeftQty = 0;
                orderItem.OrderQty = 0;
                // Company and division codes come from the item, not from the equipment.
                orderItem.ComCode = item.ComCode;
                orderItem.DivCode = item.DivCode;
                orderItem.EquipItem = equip;
                orderItem.EquipID = equip.EquipID;
                orderItem.IsRemove = false;
                orderItem.IsUse = true;
                orderItem.Remark = string.Empty;
                orderItem.IsCompleted = false;

                equipItemList.Add(orderItem);
            }

            return equipItemList;
        }
    }
}
