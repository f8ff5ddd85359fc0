using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.PP
{
    /// <summary>
    /// One item of the BOM tree under a production order (생산지시 연관품목): level 0 is the ordered
    /// product itself, deeper levels are its components. The order counterpart of
    /// ProductPlanDetailRelItems.
    /// </summary>
    [Table("ProductOrderDetailRelItems", Schema = "PP")]
    public class ProductOrderDetailRelItems : BaseEntity
    {
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity), DisplayName("생산지시 연관품목아이디")] public long PorID { get; set; }
        [DisplayName("생산지시아이디")] public long PomID { get; set; }
        [DisplayName("품목아이디")] public long ItemID { get; set; }
        [DisplayName("품목코드")] public string ItemCode { get; set; }
        /// <summary>
        /// Level in the BOM tree; 0 is the ordered product, whose OrderItem is the main order line.
        /// </summary>
        [DisplayName("레벨")] public int DisplayLevel { get; set; }
        [DisplayName("상위품목아이디")] public long ParentItemID { get; set; }
        [DisplayName("소요량")] public decimal Requirements { get; set; }
        [DisplayName("자재소요량포함")] public bool IsMrpItem { get; set; }
        /// <summary>
        /// The order line (PodID) this item stands for; null while no line is linked.
        /// </summary>
        [DisplayName("생산지시상세아이디")] public long? OrderItemID { get; set; }
        [DbValue(Value = "", ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true), DisplayName("비고")] public string Remark { get; set; }
        [DbValue(Value = 1, ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true), DisplayName("사용")] public bool? IsUse { get; set; }
        [DbValue(Value = 0, ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true), DisplayName("삭제")] public bool? IsRemove { get; set; }

        #region :: 참조 조인 엔터티 ::
        /// <summary>
        /// 품목
        /// </summary>
        [EntityJoin(Mode = EntityJoinMode.Auto, IsAlwaysJoin = true, Mapping = new string[] { "ItemID = ItemID" })]
        public virtual PelneZa.Core.Model.MM.ItemMaster Item { get; set; }

        /// <summary>
        /// 상위품목
        /// </summary>
        [EntityJoin(Mode = EntityJoinMode.Manual, Mapping = new string[] { "ParentItemID = ItemID" })]
        public virtual PelneZa.Core.Model.MM.ItemMaster ParentItem { get; set; }

        /// <summary>
        /// 생산지시상세 (always joined: the loader takes the level 0 row's order line as the main line)
        /// </summary>
        [EntityJoin(Mode = EntityJoinMode.Auto, IsAlwaysJoin = true, Mapping = new string[] { "OrderItemID = PodID" })]
        public virtual ProductOrderDetail OrderItem { get; set; }
        #endregion
    }
}
