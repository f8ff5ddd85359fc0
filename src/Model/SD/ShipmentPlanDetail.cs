/*
 * Maps one shipment-plan line to SD.ShipmentPlanDetail, tied to its plan by SmpID and to its item
 * by ItemID; both are joined on every read. Shipment-order lines point back to it through
 * ShipmentOrderDetail.SpdID. The stored quantities are non-nullable decimals. The production-order
 * figures are NotMapped and nullable, so they live only in memory and are never written to the
 * table. ProductOrderMasterItems has no initializer and stays null until filled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;
using PelneZa.Core.Model.MM;
using PelneZa.Core.Model.PP;

namespace PelneZa.Core.Model.SD
{
    /// <summary>
    /// 영업계획상세: one item line of a shipment plan (ShipmentPlanMaster), with its planned quantity and
    /// the ordered / completed / remaining quantities summed from the shipment-order lines.
    /// </summary>
    [Table("ShipmentPlanDetail", Schema = "SD")]
    public class ShipmentPlanDetail : BaseEntity
    {
        #region 테이블 컬럼
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity), DisplayName("영업계획상세아이디")] public long SpdID { get; set; }
        [DisplayName("영업계획아이디")] public long SmpID { get; set; }
        /// <summary>
        /// An int, so a new line starts at version 0 unless set.
        /// </summary>
        [DisplayName("버전")] public int SpdVer { get; set; }
        [DisplayName("회사")] public string ComCode { get; set; }
        [DisplayName("사업부")] public string DivCode { get; set; }
        [DisplayName("거래처")] public string CustCode { get; set; }
        [DisplayName("품목아이디")] public long ItemID { get; set; }
        [DisplayName("품목코드")] public string ItemCode { get; set; }
        [DisplayName("출하예정일")] public DateTime? ShipDate { get; set; }
        /// <summary>
        /// PlanQty and the three order quantities are stored separately; nothing in this class
        /// computes one from another.
        /// </summary>
        [DisplayName("계획수량")] public decimal PlanQty { get; set; }
        [DisplayName("지시수량")] public decimal OrderQty { get; set; }
        [DisplayName("출하수량")] public decimal OrderCompletedQty { get; set; }
        [DisplayName("잔량")] public decimal OrderLeftQty { get; set; }
        /// <summary>
        /// IsUse and IsRemove get DbValue defaults of 1 and 0 on a new row when left null.
        /// </summary>
        [DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true, Value = 1), DisplayName("사용")] public bool? IsUse { get; set; }
        [DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true, Value = 0), DisplayName("삭제")] public bool? IsRemove { get; set; }
        [DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true, IsUpdate = false, Value = "sql:getdate()"), DisplayName("생성일")] public DateTime? CreateDate { get; set; }
        [DisplayName("생성자")] public string CreateUser { get; set; }
        [DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true, IsUpdate = true, Value = "sql:getdate()"), DisplayName("수정일")] public DateTime? UpdateDate { get; set; }
        [DisplayName("수정자")] public string UpdateUser { get; set; }
        #endregion

        #region 연결 객체
        /// <summary>
        /// 영업계획마스터 (always read: the SdContext handler reads its code names on every row)
        /// </summary>
        [EntityJoin(Mode = EntityJoinMode.Auto, IsAlwaysJoin = true, Mapping = new string[] { "SmpID = SmpID" })]
        public virtual ShipmentPlanMaster PlanMasterItem { get; set; }

        /// <summary>
        /// 품목
        /// </summary>
        [EntityJoin(Mode = EntityJoinMode.Auto, IsAlwaysJoin = true, Mapping = new string[] { "ItemID = ItemID" })]
        public virtual ItemMaster Item { get; set; }
        #endregion

        #region ViewProperty
        /// <summary>
        /// 생산지시 목록 (production orders whose PomAttr03 holds this plan's SmpID; filled by the data manager)
        /// </summary>
        [NotMapped] public List<ProductOrderMaster> ProductOrderMasterItems { get; set; }
        /// <summary>
        /// These three figures are nullable, so a line can hold null rather than 0 when no
        /// production figure was set.
        /// </summary>
        [NotMapped, DisplayName("생산지시수량")] public decimal? ProductOrderQty { get; set; }
        [NotMapped, DisplayName("생산잔량")] public decimal? ProductOrderLeftQty { get; set; }
        [NotMapped, DisplayName("생산진행수량")] public decimal? ProductOrderRunQty { get; set; }
        #endregion
    }
}
