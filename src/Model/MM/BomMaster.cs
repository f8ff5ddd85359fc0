/*
 * Describes one bill-of-materials row in the MM.BomMaster table: a child item (ItemID, ItemCode)
 * used under a parent item (ParentItemID, ParentItemCode) in a Requirements quantity, scoped by
 * company and division codes. Nearly every property is get-only over a private field, so values
 * reach the object through its fields rather than through property setters; only Item and
 * DisplayLevel can be set. Attribute-declared joins attach company, division, item, price and
 * parent-item records. ConsumePrice reads the Item and ItemPr joins together with Requirements.
 * The NotMapped properties carry display and planning values that are not columns of the table.
 */
using Wavegram.RxControls.Data.Entity;

using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

using PelneZa.Core.Model.BS;

namespace PelneZa.Core.Model.MM
{
    [Table("BomMaster", Schema = "MM")]
    public class BomMaster : BaseEntity
    {
		private long bomid;
		private string comcode;
		private string divcode;
		private long itemid;
		private long parentitemid;
		private string itemcode;
		private string parentitemcode;
		private decimal requirements;
		private string bomattr01;
		private bool bomattr02;
		private string bomattr03;
		private decimal? bomattr04;
		private string bomattr05;
		private string bomattr06;
		private string bomattr07;
		private string bomattr08;
		private string bomattr09;
		private string bomattr10;
		private string bomattr11;
		private string bomattr12;
		private string bomattr13;
		private string bomattr14;
		private string bomattr15;
		private string remark;
		private bool? isuse;
		private bool? isremove;
		private DateTime createdate;
		private string createuser;
		private DateTime updatedate;
		private string updateuser;
		private V_ComCodes comcodeitem;
		private V_DivCodes divcodeitem;
		private ItemMaster item;
		private ItemBOMPrice itempr;
		private ItemMaster parentitem;
		private decimal displayprice;
		private int displaylevel;
		private decimal planqty;
		private DateTime? pprdate;
		private bool isplanitem;
		private bool ismrpitem;
		private bool ismrpregitem;

        #region member variables

		/// <summary>
		/// Identity key, so the database assigns BomID when a row is inserted and the value stays
		/// zero on an object that has not been saved.
		/// </summary>
		[DatabaseGenerated(DatabaseGeneratedOption.Identity)]
		[Key()]
		[DisplayName("품목아이디")]
		public long BomID { get { return this.bomid; } }

		[DisplayName("회사")]
		public string ComCode { get { return this.comcode; } }

		[DisplayName("사업부")]
		public string DivCode { get { return this.divcode; } }

		[DisplayName("아이템 아이디")]
		public long ItemID { get { return this.itemid; } }

		[DisplayName("모아이템 아이디")]
		public long ParentItemID { get { return this.parentitemid; } }

		[DisplayName("품목코드")]
		public string ItemCode { get { return this.itemcode; } }

		[DisplayName("모아이템 코드")]
		public string ParentItemCode { get { return this.parentitemcode; } }

		/// <summary>
		/// Quantity of the child item per parent, used as the multiplier in ConsumePrice.
		/// </summary>
		[DisplayName("소요량")]
		public decimal Requirements { get { return this.requirements; } }

		[DisplayName("투입 최소수량 체크")]
		public string BomAttr01 { get { return this.bomattr01; } }

		[DisplayName("환산단위중량 사용여부")]
		public bool BomAttr02 { get { return this.bomattr02; } }

		[DisplayName("속성3")]
		public string BomAttr03 { get { return this.bomattr03; } }

		[DisplayName(" 소모가")]
		public decimal? BomAttr04 { get { return this.bomattr04; } }

		[DisplayName("속성5")]
		public string BomAttr05 { get { return this.bomattr05; } }

		[DisplayName("속성6")]
		public string BomAttr06 { get { return this.bomattr06; } }

		[DisplayName("속성7")]
		public string BomAttr07 { get { return this.bomattr07; } }

		[DisplayName("속성8")]
		public string BomAttr08 { get { return this.bomattr08; } }

		[DisplayName("속성9")]
		public string BomAttr09 { get { return this.bomattr09; } }

		[DisplayName("속성10")]
		public string BomAttr10 { get { return this.bomattr10; } }

		[DisplayName("속성11")]
		public string BomAttr11 { get { return this.bomattr11; } }

		[DisplayName("속성12")]
		public string BomAttr12 { get { return this.bomattr12; } }

		[DisplayName("속성13")]
		public string BomAttr13 { get { return this.bomattr13; } }

		[DisplayName("속성13")]
		public string BomAttr14 { get { return this.bomattr14; } }

		[DisplayName("속성13")]
		public string BomAttr15 { get { return this.bomattr15; } }

		[DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true, Value = "")]
		[DisplayName("비고")]
		public string Remark { get { return this.remark; } }

		[DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true, Value = 1)]
		[DisplayName("사용")]
		public bool? IsUse { get { return this.isuse; } }

		[DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true, Value = 0)]
		[DisplayName("삭제")]
		public bool? IsRemove { get { return this.isremove; } }

		[DisplayName("생성일")]
		public DateTime CreateDate { get { return this.createdate; } }

		[DisplayName("생성자")]
		public string CreateUser { get { return this.createuser; } }

		[DisplayName("수정일")]
		public DateTime UpdateDate { get { return this.updatedate; } }

		[DisplayName("수정자")]
		public string UpdateUser { get { return this.updateuser; } }

        #endregion

		#region Entity 조인

		/// <summary>
		/// Each mapping string pairs a column of this entity with a column of the joined view; this
		/// join is not forced on every query.
		/// </summary>
		[EntityJoin(Mapping = new string[] { "ComCode = CodeValue" }, IsAlwaysJoin = false)]
		public virtual V_ComCodes ComCodeItem { get { return this.comcodeitem; } }

		/// <summary>
		/// Two pairs, so a division row matches only when DivCode equals both its CodeValue and its
		/// DivCode.
		/// </summary>
		[EntityJoin(Mapping = new string[] { "DivCode = CodeValue", "DivCode = DivCode" }, IsAlwaysJoin = false)]
		public virtual V_DivCodes DivCodeItem { get { return this.divcodeitem; } }

		/// <summary>
		/// Item and ParentItem both join ItemMaster, once on ItemID and once on ParentItemID, so
		/// the child and the parent item are distinct objects. Item also has a setter, so the
		/// joined item can be replaced after loading.
		/// </summary>
		[EntityJoin(Mapping = new string[] { "ItemID = ItemID" }, Mode = EntityJoinMode.Auto)]
		public virtual ItemMaster Item { get { return this.item; } set { this.item = value; } }

		/// <summary>
		/// Joins on ItemID, the same key as Item, and supplies the Unitpr1 fallback used by
		/// ConsumePrice.
		/// </summary>
		[EntityJoin(Mapping = new string[] { "ItemID = ItemID" }, Mode = EntityJoinMode.Auto)]
		public virtual ItemBOMPrice ItemPr { get { return this.itempr; } }

		[EntityJoin(Mapping = new string[] { "ParentItemID = ItemID" }, Mode = EntityJoinMode.Auto)]
		public virtual ItemMaster ParentItem { get { return this.parentitem; } }

		#endregion

		/// <summary>
		/// 디스플레이용 원가
		/// </summary>
		[DisplayName("실원가")]
		[NotMapped]
		public decimal DisplayPrice { get { return this.displayprice; } }

		/// <summary>
		/// 디스플레이용 레벨
		/// </summary>
		[DisplayName("레벨")]
		[NotMapped]
		public int DisplayLevel { get { return this.displaylevel; } set { this.displaylevel = value; } }

		/// <summary>
		/// 생산계획수량
		/// </summary>
		[DisplayName("생산계획수량")]
		[NotMapped]
		public decimal PlanQty { get { return this.planqty; } }

		/// <summary>
		/// 생산일자
		/// </summary>
		[DisplayName("생산일자")]
		[NotMapped]
		public DateTime? PprDate { get { return this.pprdate; } }

		[DisplayName("생산계획포함")]
		[NotMapped]
		public bool IsPlanItem { get { return this.isplanitem; } }

		[DisplayName("자재소요량포함")]
		[NotMapped]
		public bool IsMrpItem { get { return this.ismrpitem; } }

		[DisplayName("발주예정")]
		[NotMapped]
		public bool IsMrpRegItem { get { return this.ismrpregitem; } }

        /// <summary>
        /// Holds only the last value computed by ConsumePrice and is overwritten on every read.
        /// </summary>
        [NotMapped]
        private decimal _consumePrice;
        [NotMapped]
        public decimal ConsumePrice
        {
            get
            {
                try
                {
                    // The item's own ItemPrPrice is used unless the item type is not "10" and that
                    // price is zero; only then is the ItemPr unit price taken. For example, type
                    // "20", ItemPrPrice 0, Unitpr1 1500 and Requirements 2 give 3000.
                    if (Item.ItemType != "10" && Item.ItemPrPrice == 0)
                    {
                        // Unitpr1 is read through .Value, so a null Unitpr1 throws here and falls
                        // into the catch.
                        this._consumePrice = ItemPr.Unitpr1.Value * Requirements;
                    }
                    else
                    {
                        // Reached for type "10" items or any item with a nonzero ItemPrPrice;
                        // ItemPrPrice 1200 with Requirements 0.5 gives 600.
                        this._consumePrice = Item.ItemPrPrice * Requirements;
                    }

                    return this._consumePrice;
                }
                catch (Exception)
                {
                    // Any exception, such as a null Item or ItemPr join, makes the price read as 0
                    // instead of propagating, so a zero result can mean either a real zero price
                    // or missing data.
                    return 0;
                }
            }
        }
    }
}
