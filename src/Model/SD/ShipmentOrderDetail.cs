/*
 * Maps one shipment-order line to SD.ShipmentOrderDetail. It is tied to its header by SomID and to
 * a shipment-plan line by SpdID. Every quantity column is nullable, so code that adds or compares
 * them must handle null. The item is joined on every read. CreateDate takes its DbValue default on
 * insert only, while UpdateDate has IsUpdate set as well.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;
using PelneZa.Core.Model.MM;

namespace PelneZa.Core.Model.SD
{
    /// <summary>
    /// 출하지시상세: one item line of a shipment order, with its ordered quantity and the processed /
    /// waiting quantities that SD.USP_ORDER_DTL_UPDATE_I recomputes from the result lines.
    /// </summary>
    [Table("ShipmentOrderDetail", Schema = "SD")]
    public class ShipmentOrderDetail : BaseEntity
    {
        #region 테이블 컬럼
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity), DisplayName("출하지시상세아이디")] public long SodID { get; set; }
        /// <summary>
        /// Holds the same value as ShipmentOrderMaster.SomID, the key that header's OrderItems maps
        /// on.
        /// </summary>
        [DisplayName("출하지시아이디")] public long SomID { get; set; }
        /// <summary>
        /// Same label and key as ShipmentPlanDetail.SpdID, linking this line to a plan line.
        /// </summary>
        [DisplayName("영업계획상세아이디")] public long SpdID { get; set; }
        [DisplayName("거래처")] public string CustCode { get; set; }
        [DisplayName("품목아이디")] public long ItemID { get; set; }
        [DisplayName("품목코드")] public string ItemCode { get; set; }
        /// <summary>
        /// These five quantities are stored columns; this class computes none of them from the
        /// others.
        /// </summary>
        [DisplayName("지시수량")] public decimal? OrderQty { get; set; }
        [DisplayName("처리수량")] public decimal? OrderProcQty { get; set; }
        [DisplayName("처리잔량")] public decimal? OrderProcLeftQty { get; set; }
        [DisplayName("대기수량")] public decimal? OrderProcWaitQty { get; set; }
        [DisplayName("대기잔량")] public decimal? OrderProcWaitLeftQty { get; set; }
        /// <summary>
        /// An int, so a new line starts at version 0 unless set.
        /// </summary>
        [DisplayName("버전")] public int Version { get; set; }
        /// <summary>
        /// Free-text column labelled as the link type.
        /// </summary>
        [DisplayName("연동구분")] public string SodAttr01 { get; set; }
        [DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true, Value = ""), DisplayName("비고")] public string Remark { get; set; }
        [DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true, Value = 1), DisplayName("사용")] public bool? IsUse { get; set; }
        [DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true, Value = 0), DisplayName("삭제")] public bool? IsRemove { get; set; }
        [DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true, IsUpdate = false, Value = "sql:getdate()"), DisplayName("생성일")] public DateTime? CreateDate { get; set; }
        [DisplayName("생성자")] public string CreateUser { get; set; }
        [DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true, IsUpdate = true, Value = "sql:getdate()"), DisplayName("수정일")] public DateTime? UpdateDate { get; set; }
        [DisplayName("수정자")] public string UpdateUser { get; set; }
        #endregion

        #region 연결 객체
        /// <summary>
        /// 품목
        /// </summary>
        [EntityJoin(Mode = EntityJoinMode.Auto, IsAlwaysJoin = true, Mapping = new string[] { "ItemID = ItemID" })]
        public virtual ItemMaster Item { get; set; }
        #endregion
    }
}
