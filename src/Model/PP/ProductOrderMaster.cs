using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.PP
{
    /// <summary>
    /// One production order (생산지시): the item, quantity and work centre to produce, with one
    /// ProductOrderDetail line per machine (or a single line for a plain order).
    /// </summary>
    [Table("ProductOrderMaster", Schema = "PP")]
    public class ProductOrderMaster : BaseEntity
    {
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity), DisplayName("생산지시아이디")] public long PomID { get; set; }
        [DisplayName("생산지시번호")] public string PomNo { get; set; }
        [DisplayName("지시일")] public DateTime? PomFrDate { get; set; }
        [DisplayName("종료일")] public DateTime? PomToDate { get; set; }
        /// <summary>
        /// Every save of an order sets the status to "20".
        /// </summary>
        [DisplayName("지시상태")] public string PomStatus { get; set; }
        [DisplayName("지시그룹아이디")] public long? PogID { get; set; }
        [DisplayName("거래처")] public string CustCode { get; set; }
        [DisplayName("작업장")] public string WcCode { get; set; }
        [DisplayName("창고")] public string WhCode { get; set; }
        [DisplayName("품목아이디")] public long ItemID { get; set; }
        [DisplayName("품목코드")] public string ItemCode { get; set; }
        [DisplayName("지시수량")] public decimal OrderQty { get; set; }
        [DisplayName("잔여수량")] public decimal OrderLeftQty { get; set; }
        /// <summary>
        /// True when the order is split into one detail line per machine; otherwise the order gets
        /// exactly one detail that mirrors the master.
        /// </summary>
        [DisplayName("설비지시")] public bool? IsEquipOrder { get; set; }
        /// <summary>
        /// PomAttr03 holds the shipment plan master ID (SmpID) as text; PomAttr07 holds the
        /// equipment ID as text, copied to every detail's EquipID.
        /// </summary>
        [DisplayName("영업계획아이디")] public string PomAttr03 { get; set; }
        [DisplayName("설비아이디")] public string PomAttr07 { get; set; }
        [DisplayName("버전")] public int Version { get; set; }
        [DisplayName("회사")] public string ComCode { get; set; }
        [DisplayName("사업부")] public string DivCode { get; set; }
        [DbValue(Value = "", ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true), DisplayName("비고")] public string Remark { get; set; }
        [DbValue(Value = 1, ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true), DisplayName("사용")] public bool? IsUse { get; set; }
        [DbValue(Value = 0, ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true), DisplayName("삭제")] public bool? IsRemove { get; set; }
        [DisplayName("생성일")] public DateTime? CreateDate { get; set; }
        [DisplayName("생성자")] public string CreateUser { get; set; }
        [DisplayName("수정일")] public DateTime UpdateDate { get; set; }
        [DisplayName("수정자")] public string UpdateUser { get; set; }

        #region :: 참조 조인 엔터티 ::
        /// <summary>
        /// Order lines and BOM related items, filled by the loader (GetProductOrderMasterFullInfo).
        /// </summary>
        [EntityJoin(Mode = EntityJoinMode.Manual, Mapping = new string[] { "PomID = PomID" })]
        public virtual IEnumerable<ProductOrderDetail> DetailItems { get; set; }

        [EntityJoin(Mode = EntityJoinMode.Manual, Mapping = new string[] { "PomID = PomID" })]
        public virtual IEnumerable<ProductOrderDetailRelItems> OrderRelItems { get; set; }

        /// <summary>
        /// The order line of the level 0 related item; set by the loader, never stored.
        /// </summary>
        [NotMapped, DisplayName("주지시상세")] public virtual ProductOrderDetail MainDetailItem { get; set; }
        #endregion
    }
}
