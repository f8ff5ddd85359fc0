/*
 * Holds one row of the MM PalletItemMaster table as a plain data entity, with no logic beyond
 * reading and writing fields. Each public property reads or writes its own private field, and
 * every field is hidden from debugger views. Quantities, status flags, company and division codes
 * and audit columns can be set freely. The identity key, the nine attribute columns and the
 * customer link are read-only from outside. Two virtual navigation properties attach the related
 * item and customer records through join mappings keyed on ItemID and CustCode.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.MM
{
    /// <summary>
    /// Maps to the PalletItemMaster table in the MM schema. Every property is backed by a private
    /// field; the key, the attribute columns and CustomerItem have only a getter, so their values
    /// can only enter through the private fields.
    /// Renaming a field therefore changes what any code that fills those fields has to write to.
    /// </summary>
    [Table("PalletItemMaster", Schema = "MM")]
    public class PalletItemMaster : BaseEntity
    {
        /// <summary>
        /// DebuggerBrowsable Never is repeated on every field below, so watch windows list only the
        /// properties and not both copies of each value.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private long pimID;
        /// <summary>
        /// Key and DatabaseGenerated Identity mark PimID as a key that the database assigns on
        /// insert; with no setter, a new instance reads 0 until a value is written into pimID.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public long PimID {
            get { return pimID; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string pimNo;
        /// <summary>
        /// PimNo is a string kept separately from the numeric PimID; nothing here checks it for
        /// null, empty or duplicate values.
        /// </summary>
        public string PimNo {
            get { return pimNo; } set { pimNo = value; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string custCode;
        public string CustCode {
            get { return custCode; } set { custCode = value; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime palletDate;
        /// <summary>
        /// PalletDate is a non-nullable DateTime, so a pallet that was never given a date reads
        /// DateTime.MinValue rather than null.
        /// </summary>
        public DateTime PalletDate {
            get { return palletDate; } set { palletDate = value; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private long itemID;
        /// <summary>
        /// ItemID is the local side of the Item join below; changing it does not clear or reload
        /// the item field.
        /// </summary>
        public long ItemID {
            get { return itemID; } set { itemID = value; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal totalQty;
        /// <summary>
        /// TotalQty, LeftQty and CompQty are independent decimals: setting one does not update the
        /// others, and no check here rejects negative values or a LeftQty plus CompQty that differs
        /// from TotalQty.
        /// </summary>
        public decimal TotalQty {
            get { return totalQty; } set { totalQty = value; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal leftQty;
        public decimal LeftQty {
            get { return leftQty; } set { leftQty = value; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal compQty;
        public decimal CompQty {
            get { return compQty; } set { compQty = value; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool isCompleted;
        /// <summary>
        /// IsCompleted is stored on its own and is not derived from the quantities; for example,
        /// setting LeftQty to 0 leaves it false until it is set directly.
        /// </summary>
        public bool IsCompleted {
            get { return isCompleted; } set { isCompleted = value; }
        }
        /// <summary>
        /// The string, decimal and bool attribute columns all follow one pattern; the decimal and
        /// bool ones read 0 and false when nothing has been written into their fields.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string pimAttr01;
        public string PimAttr01 {
            get { return pimAttr01; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string pimAttr02;
        public string PimAttr02 {
            get { return pimAttr02; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string pimAttr03;
        public string PimAttr03 {
            get { return pimAttr03; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal pimDeAttr01;
        public decimal PimDeAttr01 {
            get { return pimDeAttr01; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal pimDeAttr02;
        public decimal PimDeAttr02 {
            get { return pimDeAttr02; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal pimDeAttr03;
        public decimal PimDeAttr03 {
            get { return pimDeAttr03; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool pimIsAttr01;
        public bool PimIsAttr01 {
            get { return pimIsAttr01; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool pimIsAttr02;
        public bool PimIsAttr02 {
            get { return pimIsAttr02; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool pimIsAttr03;
        public bool PimIsAttr03 {
            get { return pimIsAttr03; }
        }
        /// <summary>
        /// ComCode and DivCode have setters here, unlike the getter-only pair in SimulBomDetail.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string comCode;
        public string ComCode {
            get { return comCode; } set { comCode = value; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string divCode;
        public string DivCode {
            get { return divCode; } set { divCode = value; }
        }
        /// <summary>
        /// IsUse and IsRemove are non-nullable bools, so a fresh instance starts with both false.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool isUse;
        public bool IsUse {
            get { return isUse; } set { isUse = value; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool isRemove;
        public bool IsRemove {
            get { return isRemove; } set { isRemove = value; }
        }
        /// <summary>
        /// Nothing in this class stamps the four audit properties; each holds whatever was last
        /// assigned, or DateTime.MinValue and null if nothing was.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime createDate;
        public DateTime CreateDate {
            get { return createDate; } set { createDate = value; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string createUser;
        public string CreateUser {
            get { return createUser; } set { createUser = value; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime updateDate;
        public DateTime UpdateDate {
            get { return updateDate; } set { updateDate = value; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string updateUser;
        public string UpdateUser {
            get { return updateUser; } set { updateUser = value; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ItemMaster item;
        /// <summary>
        /// The mapping pairs this entity's ItemID with ItemMaster's ItemID; the property is virtual
        /// and has a setter, so an item can be attached by hand, and nothing keeps it in step with
        /// ItemID.
        /// </summary>
        [EntityJoin(Mode = EntityJoinMode.Manual, Mapping = new[] { "ItemID = ItemID" }, IsAlwaysJoin = false)] 
        public virtual ItemMaster Item 
        {
            get { return item; } set { item = value; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private PelneZa.Core.Model.BS.Customer customerItem;
        /// <summary>
        /// CustomerItem joins on CustCode but has no setter, so unlike Item it cannot be assigned
        /// from outside, and changing CustCode leaves any held customer unchanged.
        /// </summary>
        [EntityJoin(Mode = EntityJoinMode.Manual, Mapping = new[] { "CustCode = CustCode" }, IsAlwaysJoin = false)] 
        public virtual PelneZa.Core.Model.BS.Customer CustomerItem 
        {
            get { return customerItem; }
        }
    }
}
