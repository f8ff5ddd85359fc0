/*
 * Maps one row of table PP.ProductPlanDetailRelItems, an item related to a production plan detail.
 * PpmID and PpdID tie the row to its plan master and plan detail. The row also carries the item,
 * its level and required quantity, and flags for whether it goes into plan items, material
 * requirement calculation or automatic purchase scheduling. Navigation properties reach the
 * master, the detail, the item, a parent item and the plan detail created from this row. Many
 * columns have only a getter, and DisplayName supplies each column's Korean label.
 */
using Wavegram.RxControls.Data.Entity;
using PelneZa.Core.Model.MM;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics;

namespace PelneZa.Core.Model.PP
{
    /// <summary>
    /// 생산계획 연관품목
    /// </summary>
    [Table(nameof(ProductPlanDetailRelItems), Schema = "PP")]
    public class ProductPlanDetailRelItems : BaseEntity
    {


        /// <summary>
        /// The database assigns this key as an identity value, so it is only known once a new row
        /// has been stored.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DisplayName("생산계획 연관품목아이디")]
        public long PprID { get; }

        /// <summary>
        /// Together with PpdID, this links the row to its plan master and plan detail, which are
        /// reached through PpmItem and PpdItem below.
        /// </summary>
        [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DisplayName("생산계획 마스터아이디")]
        public long PpmID { get; }

        [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DisplayName("생산계획 상세아이디")]
        public long PpdID { get; }

        /// <summary>
        /// Getter only, like the key columns here. Values are set through the data framework, not
        /// by a setter on this class.
        /// </summary>
        [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DisplayName("계획 상세번호")]
        public string PprNo { get; }


        /// <summary>
        /// Each field: DebuggerBrowsable target hides the auto-property's backing field from the
        /// debugger view, so each value shows once, under its property name.
        /// </summary>
        [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DisplayName("품번")]
        public long ItemID { get; set; }

        [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DisplayName("품번코드")]
        public string ItemCode { get; set; }

        /// <summary>
        /// The level is a plain int, and nothing in this class checks its range.
        /// </summary>
        [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DisplayName("레벨")]
        public int DisplayLevel { get; set; }


        /// <summary>
        /// Requirements can be set, while PlanQty below has only a getter.
        /// </summary>
        [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DisplayName("소요량")]
        public decimal Requirements { get; set; }

        [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DisplayName("수량")]
        public decimal PlanQty { get; }

        [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DisplayName("생산일자")]
        public DateTime PprDate { get; }

        /// <summary>
        /// 제품(월,주,일)계획아이템 포함 여부(조건 : 품목유형 = 제품)
        /// </summary>
        [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DisplayName("생산계획포함")]
        public bool IsPlanItem { get; set; }



        /// <summary>
        /// 제품계획아이템에 추가하는 경우 생성된 제품계획 아이템 아이디
        /// </summary>
        [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DisplayName("생산계획 아이템 아이디 (PPD)")]
        public long? PlanItemID { get; }


        /// <summary>
        /// 자재소요량 계산 아이템 포함여부
        /// </summary>
        [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DisplayName("자재소요량포함")]
        public bool IsMrpItem { get; set; }


        /// <summary>
        /// 발주예정 자동 생성 여부
        /// </summary>
        [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DisplayName("발주예정")]
        public bool IsMrpRegItem { get; set; }

        /// <summary>
        /// These ten free attribute columns have only getters and carry no DbValue default.
        /// </summary>
        [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DisplayName("속성1")]
        public string PprAttr01 { get; }

        [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DisplayName("속성2")]
        public string PprAttr02 { get; }

        [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DisplayName("속성3")]
        public string PprAttr03 { get; }

        [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DisplayName("속성4")]
        public string PprAttr04 { get; }

        [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DisplayName("속성5")]
        public string PprAttr05 { get; }

        [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DisplayName("속성6")]
        public string PprAttr06 { get; }

        [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DisplayName("속성7")]
        public string PprAttr07 { get; }

        [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DisplayName("속성8")]
        public string PprAttr08 { get; }

        [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DisplayName("속성9")]
        public string PprAttr09 { get; }

        [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DisplayName("속성10")]
        public string PprAttr10 { get; }

        /// <summary>
        /// The DbValue arguments declare an empty-string value, tagged for null or empty input on
        /// new rows; IsUse and IsRemove declare true and false the same way.
        /// </summary>
        [DbValue(Value = "", ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true)]
        [DisplayName("비고")]
        public string Remark { get; }

        /// <summary>
        /// 사용
        /// </summary>
        [DbValue(Value = true, ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true)]
        [DisplayName("사용")]
        public bool? IsUse { get; set; }

        /// <summary>
        /// 삭제
        /// </summary>
        [DbValue(Value = false, ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true)]
        [DisplayName("삭제")]
        public bool? IsRemove { get; set; }


        /// <summary>
        /// Unlike the columns above, these audit columns have no DebuggerBrowsable attribute on
        /// their backing fields.
        /// </summary>
        [DisplayName("생성일")]
        public DateTime CreateDate { get; }

        [DisplayName("생성자")]
        public string CreateUser { get; }

        [DisplayName("수정일")]
        public DateTime UpdateDate { get; }

        [DisplayName("수정자")]
        public string UpdateUser { get; }

        /// <summary>
        /// PpmItem and PpdItem carry no EntityJoin attribute, unlike Item and PlanItem.
        /// </summary>
        public virtual ProductPlanMaster PpmItem { get; }


        public virtual ProductPlanDetail PpdItem { get; }

        /// <summary>
        /// This join always pairs this row's ItemID with the ItemMaster's ItemID.
        /// </summary>
        [EntityJoin(IsAlwaysJoin = true, Mapping = new string[] { "ItemID = ItemID" }, Mode = EntityJoinMode.Auto)]
        public virtual ItemMaster Item { get; set; }


        /// <summary>
        /// ParentItemID has neither a DisplayName nor a DebuggerBrowsable attribute, and ParentItem
        /// below has no join attribute.
        /// </summary>
        public long ParentItemID { get; set; }

        public virtual ItemMaster ParentItem { get; set; }

        /// <summary>
        /// This join pairs the nullable PlanItemID with a plan detail's PpdID. It points at the
        /// plan detail created when this row was added to the product plan items.
        /// </summary>
        [EntityJoin(IsAlwaysJoin = true, Mapping = new string[] { "PlanItemID = PpdID" },Mode=EntityJoinMode.Auto)]
        public virtual ProductPlanDetail PlanItem { get; }
    }
}
