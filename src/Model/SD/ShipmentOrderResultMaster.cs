/*
 * Maps a shipment-result header to SD.ShipmentOrderResultMaster, tied to its shipment order by
 * SomID. OrderMaster is joined on every read, so each result comes with its order header. The
 * detail lines are joined manually on SrmID, and ResultDetails stays null until loaded. Unlike the
 * order header, it has no IsUse, IsRemove or Remark column.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.SD
{
    /// <summary>
    /// 출하실적마스터: the header of a shipment result (what was actually shipped) for a shipment order.
    /// </summary>
    [Table("ShipmentOrderResultMaster", Schema = "SD")]
    public class ShipmentOrderResultMaster : BaseEntity
    {
        #region 테이블 컬럼
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity), DisplayName("출하실적아이디")] public long SrmID { get; set; }
        [DisplayName("출하실적번호")] public string SrmNo { get; set; }
        [DisplayName("출하지시아이디")] public long SomID { get; set; }
        /// <summary>
        /// A non-nullable DateTime, so an unset value is DateTime.MinValue rather than null.
        /// </summary>
        [DisplayName("실적일")] public DateTime SrmDate { get; set; }
        /// <summary>
        /// Result status as free text, kept apart from the order's SomStatus.
        /// </summary>
        [DisplayName("실적상태")] public string SrmStatus { get; set; }
        [DisplayName("회사")] public string ComCode { get; set; }
        [DisplayName("사업부")] public string DivCode { get; set; }
        [DisplayName("거래처")] public string CustCode { get; set; }
        /// <summary>
        /// DbValue default on insert only; UpdateDate has IsUpdate set as well.
        /// </summary>
        [DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true, IsUpdate = false, Value = "sql:getdate()"), DisplayName("생성일")] public DateTime? CreateDate { get; set; }
        [DisplayName("생성자")] public string CreateUser { get; set; }
        [DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true, IsUpdate = true, Value = "sql:getdate()"), DisplayName("수정일")] public DateTime? UpdateDate { get; set; }
        [DisplayName("수정자")] public string UpdateUser { get; set; }
        #endregion

        #region 연결 객체
        /// <summary>
        /// 출하지시마스터
        /// </summary>
        [EntityJoin(Mode = EntityJoinMode.Auto, IsAlwaysJoin = true, Mapping = new string[] { "SomID = SomID" })]
        public virtual ShipmentOrderMaster OrderMaster { get; set; }

        /// <summary>
        /// 출하실적상세 목록 (not read with the header; the caller loads it)
        /// </summary>
        [EntityJoin(Mode = EntityJoinMode.Manual, Mapping = new string[] { "SrmID = SrmID" })]
        public virtual IEnumerable<ShipmentOrderResultDetail> ResultDetails { get; set; }
        #endregion
    }
}
