/*
 * Holds one row tying a production order to the item it makes, its shift, equipment, route and
 * operation step, plus display names for those codes. Every public member is a get-only property
 * that returns a private field. No member of the class writes any field, so values must be set by
 * code outside these members; an unset property returns its type's default.
 */
using System;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.PP
{
    #region 生产订单与Bom和工艺对应

    /// <summary>
    /// Adds no constructor, setters or logic to BaseEntity, so callers can only read these values.
    /// </summary>
    public class ProductOrder_Bom_Route_ViewModel : BaseEntity
    {
        /// <summary>
        /// 单据类型
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _Order_Type;
        public string Order_Type => _Order_Type;

        /// <summary>
        /// Each backing field is hidden from debugger windows, so every value shows once, under its
        /// property.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int _Order_ID;
        /// <summary>
        /// An int defaults to 0, so 0 here can mean the id was never filled.
        /// </summary>
        public int Order_ID => _Order_ID;

        /// <summary>
        /// 单号
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _Order_No;
        public string Order_No => _Order_No;

        /// <summary>
        /// 日期
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private DateTime _Order_Date;
        /// <summary>
        /// Unset, this reads as DateTime.MinValue rather than null.
        /// </summary>
        public DateTime Order_Date => _Order_Date;

        /// <summary>
        /// ID
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int _ItemID;
        public int ItemID => _ItemID;

        /// <summary>
        /// Code
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _ItemCode;
        public string ItemCode => _ItemCode;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private decimal _Order_Qty;
        /// <summary>
        /// Stored separately from Order_LeftQty; nothing in this class relates the two.
        /// </summary>
        public decimal Order_Qty => _Order_Qty;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private decimal _Order_LeftQty;
        /// <summary>
        /// No check here keeps this between 0 and Order_Qty, so callers must not assume that range.
        /// </summary>
        public decimal Order_LeftQty => _Order_LeftQty;

        /// <summary>
        /// 班次
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _ShiftCode;
        public string ShiftCode => _ShiftCode;

        /// <summary>
        /// 完成
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool _IsCompleted;
        /// <summary>
        /// Defaults to false, so an unfilled row reads as not completed.
        /// </summary>
        public bool IsCompleted => _IsCompleted;

        /// <summary>
        /// 设备
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int _Equip_ID;
        /// <summary>
        /// Pairs with EquipName below; the class does not keep the id and name in step.
        /// </summary>
        public int Equip_ID => _Equip_ID;

        /// <summary>
        /// 工艺
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _RouteMasterCode;
        public string RouteMasterCode => _RouteMasterCode;

        /// <summary>
        /// 工艺
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _RouteDetailCode;
        /// <summary>
        /// The operation step, named by RouteDetailName, within the route named by
        /// RouteMasterCode.
        /// </summary>
        public string RouteDetailCode => _RouteDetailCode;

        #region 扩展字段

        /// <summary>
        /// 班次名称
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _ShiftCodeName;
        /// <summary>
        /// Each name in this group pairs with a code above: ShiftCode, Equip_ID, ItemID or
        /// ItemCode, RouteMasterCode and RouteDetailCode. A name can be null while its code is set.
        /// </summary>
        public string ShiftCodeName => _ShiftCodeName;

        /// <summary>
        /// 设备名称
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _EquipName;
        public string EquipName => _EquipName;

        /// <summary>
        /// 货品名称
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _ItemName;
        public string ItemName => _ItemName;

        /// <summary>
        /// 工艺名称
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _RouteMasterName;
        public string RouteMasterName => _RouteMasterName;

        /// <summary>
        /// 工序名称
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _RouteDetailName;
        /// <summary>
        /// Together with RouteMasterName, gives readable text for the route and step codes.
        /// </summary>
        public string RouteDetailName => _RouteDetailName;

        #endregion
    }

    #endregion
}
