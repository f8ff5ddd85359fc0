/*
 * Holds one row of the MM SimulBomDetail table, which ties two ItemMaster records, ParentItemID
 * and ItemID, together under an SbmID and carries three requirement columns and three price
 * columns. Every column, including the company, division and audit fields, is exposed only through
 * a getter over a private field hidden from the debugger. The class has no setters and no computed
 * values. Two virtual navigation properties resolve ItemID and ParentItemID against ItemMaster
 * through join mappings. Default-value attributes and Korean display labels sit on the trailing
 * columns.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.MM
{
    /// <summary>
    /// Maps to the SimulBomDetail table in the MM schema. It is read-only: getters only, with
    /// values entering through the private fields.
    /// </summary>
    [Table("SimulBomDetail", Schema = "MM")]
    public class SimulBomDetail : BaseEntity
    {
        /// <summary>
        /// Every field carries DebuggerBrowsable Never, so inspecting an instance shows only the
        /// getter-only properties.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private long sbdlID;
        /// <summary>
        /// SbdlID is the key that the database fills on insert; an instance whose field was never
        /// written reads 0.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public long SbdlID {
            get { return sbdlID; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private long sbmID;
        /// <summary>
        /// SbmID is a plain long with no join declared here, so this entity does not load the row
        /// it refers to.
        /// </summary>
        public long SbmID {
            get { return sbmID; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private long parentItemID;
        /// <summary>
        /// ParentItemID and ItemID both point at ItemMaster rows; the two joins at the end differ
        /// only in which of these columns feeds the mapping.
        /// </summary>
        public long ParentItemID {
            get { return parentItemID; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private long itemID;
        public long ItemID {
            get { return itemID; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal requirements;
        /// <summary>
        /// Requirements, RequirementsM2 and RequirementsM are stored values, not derived from one
        /// another; this class does no conversion between them.
        /// </summary>
        public decimal Requirements {
            get { return requirements; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal requirementsM2;
        public decimal RequirementsM2 {
            get { return requirementsM2; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal requirementsM;
        public decimal RequirementsM {
            get { return requirementsM; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal requirePriceKg;
        /// <summary>
        /// The price columns are also stored exactly as given, and no total is computed here; for
        /// example, Requirements 2.5 and RequirePriceKg 4 produce no stored 10.
        /// </summary>
        public decimal RequirePriceKg {
            get { return requirePriceKg; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal requirePriceM2;
        public decimal RequirePriceM2 {
            get { return requirePriceM2; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal requirePriceM;
        public decimal RequirePriceM {
            get { return requirePriceM; }
        }
        /// <summary>
        /// When their fields are never written, the string attribute columns read null, the decimal
        /// ones 0 and the bool ones false.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string sbdAttr01;
        public string SbdAttr01 {
            get { return sbdAttr01; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string sbdAttr02;
        public string SbdAttr02 {
            get { return sbdAttr02; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string sbdAttr03;
        public string SbdAttr03 {
            get { return sbdAttr03; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal sbdDeAttr01;
        public decimal SbdDeAttr01 {
            get { return sbdDeAttr01; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal sbdDeAttr02;
        public decimal SbdDeAttr02 {
            get { return sbdDeAttr02; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal sbdDeAttr03;
        public decimal SbdDeAttr03 {
            get { return sbdDeAttr03; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool sbdIsAttr01;
        public bool SbdIsAttr01 {
            get { return sbdIsAttr01; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool sbdIsAttr02;
        public bool SbdIsAttr02 {
            get { return sbdIsAttr02; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool sbdIsAttr03;
        public bool SbdIsAttr03 {
            get { return sbdIsAttr03; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string comCode;
        /// <summary>
        /// DisplayName from System.ComponentModel supplies a Korean label for display; it is
        /// separate from the table and column mapping.
        /// </summary>
        [DisplayName("회사")]
        public string ComCode {
            get { return comCode; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string divCode;
        [DisplayName("사업부")]
        public string DivCode {
            get { return divCode; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string remark;
        /// <summary>
        /// The DbValue attribute here pairs the NullOrEmpty option with an empty-string value and
        /// IsNew true; IsUse and IsRemove carry the same attribute with values 1 and 0.
        /// </summary>
        [DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, Value = "", IsNew = true)]
        [DisplayName("비고")]
        public string Remark {
            get { return remark; }
        }
        /// <summary>
        /// IsUse is bool? here, unlike the non-nullable flag in PalletItemMaster, so a row can hold
        /// null and readers must handle three states.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool? isUse;
        [DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, Value = 1, IsNew = true)]
        [DisplayName("사용")]
        public bool? IsUse {
            get { return isUse; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool? isRemove;
        [DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, Value = 0, IsNew = true)]
        [DisplayName("삭제")]
        public bool? IsRemove {
            get { return isRemove; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime createDate;
        /// <summary>
        /// CreateDate and UpdateDate are non-nullable, so an unfilled date reads DateTime.MinValue
        /// while the unfilled user columns read null.
        /// </summary>
        [DisplayName("생성일")]
        public DateTime CreateDate {
            get { return createDate; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string createUser;
        [DisplayName("생성자")]
        public string CreateUser {
            get { return createUser; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime updateDate;
        [DisplayName("수정일")]
        public DateTime UpdateDate {
            get { return updateDate; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string updateUser;
        [DisplayName("수정자")]
        public string UpdateUser {
            get { return updateUser; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ItemMaster item;
        /// <summary>
        /// Item maps this row's ItemID to ItemMaster's ItemID in Auto mode, whereas the joins in
        /// PalletItemMaster use Manual mode with IsAlwaysJoin false.
        /// </summary>
        [EntityJoin(Mode = EntityJoinMode.Auto, Mapping = new[] { "ItemID = ItemID" })] 
        public virtual ItemMaster Item 
        {
            get { return item; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ItemMaster parentItem;
        /// <summary>
        /// ParentItem uses ItemMaster again, mapping ParentItemID to the target's ItemID, so one
        /// row can reference two ItemMaster rows; when both IDs are equal, both properties point to
        /// the same item.
        /// </summary>
        [EntityJoin(Mode = EntityJoinMode.Auto, Mapping = new[] { "ParentItemID = ItemID" })] 
        public virtual ItemMaster ParentItem 
        {
            get { return parentItem; }
        }
      }
}
