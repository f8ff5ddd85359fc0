using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.PP
{
    /// <summary>
    /// One line of a production order (생산지시상세): the quantity ordered on one machine, or the
    /// whole order for a plain order. Production results point to it through PodID.
    /// </summary>
    [Table("ProductOrderDetail", Schema = "PP")]
    public class ProductOrderDetail : BaseEntity
    {
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity), DisplayName("생산지시상세아이디")] public long PodID { get; set; }
        [DisplayName("생산지시아이디")] public long PomID { get; set; }
        [DisplayName("지시그룹아이디")] public long? PogID { get; set; }
        [DisplayName("생산지시상세번호")] public string PodNo { get; set; }
        /// <summary>
        /// 0 when the line is not bound to a machine.
        /// </summary>
        [DisplayName("설비아이디")] public long EquipID { get; set; }
        [DisplayName("작업장")] public string WcCode { get; set; }
        [DisplayName("품목아이디")] public long ItemID { get; set; }
        [DisplayName("품목코드")] public string ItemCode { get; set; }
        [DisplayName("지시수량")] public decimal OrderQty { get; set; }
        [DisplayName("잔여수량")] public decimal OrderLeftQty { get; set; }
        [DisplayName("완료")] public bool IsCompleted { get; set; }
        [DisplayName("버전")] public int Version { get; set; }
        [DisplayName("회사")] public string ComCode { get; set; }
        [DisplayName("사업부")] public string DivCode { get; set; }
        [DbValue(Value = "", ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true), DisplayName("비고")] public string Remark { get; set; }
        [DbValue(Value = 1, ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true), DisplayName("사용")] public bool? IsUse { get; set; }
        [DbValue(Value = 0, ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true), DisplayName("삭제")] public bool? IsRemove { get; set; }
        [DisplayName("생성일")] public DateTime CreateDate { get; set; }
        [DisplayName("생성자")] public string CreateUser { get; set; }
        [DisplayName("수정일")] public DateTime UpdateDate { get; set; }
        [DisplayName("수정자")] public string UpdateUser { get; set; }

        #region :: 참조 조인 엔터티 ::
        /// <summary>
        /// 품목
        /// </summary>
        [EntityJoin(Mode = EntityJoinMode.Auto, Mapping = new string[] { "ItemID = ItemID" })]
        public virtual PelneZa.Core.Model.MM.ItemMaster Item { get; set; }

        /// <summary>
        /// 설비
        /// </summary>
        [EntityJoin(Mode = EntityJoinMode.Auto, Mapping = new string[] { "EquipID = EquipID" })]
        public virtual PelneZa.Core.Model.PM.Equipment EquipItem { get; set; }

        /// <summary>
        /// 생산지시 (always joined: a new result takes its warehouse from OrderMaster.WhCode)
        /// </summary>
        [EntityJoin(Mode = EntityJoinMode.Auto, IsAlwaysJoin = true, Mapping = new string[] { "PomID = PomID" })]
        public virtual ProductOrderMaster OrderMaster { get; set; }

        /// <summary>
        /// BOM related items of the order, handed over by the loader for the main line.
        /// </summary>
        [EntityJoin(Mode = EntityJoinMode.Manual, Mapping = new string[] { "PomID = PomID" })]
        public virtual IEnumerable<ProductOrderDetailRelItems> RelItems { get; set; }
        #endregion
    }
}
