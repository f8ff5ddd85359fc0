/*
 * Exposes a flat set of identifier, item, quantity, date, shift, route, tag and image values as
 * get-only properties. Each property returns its own private backing field, and the class adds no
 * behaviour beyond what BaseEntity provides.
 */
using System;
using PelneZa.Core;
using Wavegram.RxControls.Data.Entity;
using System.ComponentModel.DataAnnotations;

namespace PelneZa.Core.Model.PP
{
    /// <summary>
    /// There are no public setters, so consumers can read these values but cannot change them
    /// through this type's API.
    /// </summary>
    public class ProductOrderBOMWithRoute : BaseEntity
    {
        /// <summary>
        /// The master and detail identifiers are 64-bit longs, while the item identifier below is a
        /// 32-bit int.
        /// </summary>
        long masterid;
        public long MasterID { get { return masterid; } }
        long detailid;
        public long DetailID { get { return detailid; } }
        int itemID;
        public int ItemID { get { return itemID; } }
        string itemCode;
        public string ItemCode { get { return itemCode; } }
        string itemName;
        public string ItemName { get { return itemName; } }
        string itemGroup;
        public string ItemGroup { get { return itemGroup; } }
        /// <summary>
        /// Quantities are decimal, so fractional amounts are held exactly instead of being rounded
        /// as binary floating point would.
        /// </summary>
        decimal orderQty;
        public decimal OrderQty { get { return orderQty; } }
        decimal orderLeftQty;
        public decimal OrderLeftQty { get { return orderLeftQty; } }
        decimal goodQty;
        public decimal GoodQty { get { return goodQty; } }
        decimal badQty;
        public decimal BadQty { get { return badQty; } }
        /// <summary>
        /// An unassigned DateTime reads as DateTime.MinValue, and unassigned string fields read as
        /// null.
        /// </summary>
        DateTime orderDate;
        public DateTime OrderDate { get { return orderDate; } }
        string shiftCode;
        public string ShiftCode { get { return shiftCode; } }
        string routeMasterCode;
        public string RouteMasterCode { get { return routeMasterCode; } }
        string routeDetailCode;
        public string RouteDetailCode { get { return routeDetailCode; } }
        string shiftCodeName;
        public string ShiftCodeName { get { return shiftCodeName; } }
        string routeMasterName;
        public string RouteMasterName { get { return routeMasterName; } }
        string routeDetailName;
        public string RouteDetailName { get { return routeDetailName; } }
        string itemGroupName;
        public string ItemGroupName { get { return itemGroupName; } }
        string orderType;
        public string OrderType { get { return orderType; } }
        string tagContents;
        public string TagContents { get { return tagContents; } }
        string badName;
        public string BadName { get { return badName; } }
        /// <summary>
        /// The getter returns the array reference itself, so a caller who writes into the returned
        /// array changes the bytes this entity holds.
        /// </summary>
        byte[] imageData;
        public byte[] ImageData { get { return imageData; } }
    }
}
