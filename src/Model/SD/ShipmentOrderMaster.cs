/*
 * Maps a shipment-order header to SD.ShipmentOrderMaster. Its lines are joined manually on SomID.
 * OrderItems has no initializer, so it stays null until loaded, and loops over it need a null
 * check. ShipmentOrderResultMaster joins back to this header by the same SomID. CreateDate takes
 * its DbValue default on insert only, and UpdateDate on insert and update.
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
    /// 출하지시마스터: the header of a shipment order (number, status, dates, customer).
    /// </summary>
    [Table("ShipmentOrderMaster", Schema = "SD")]
    public class ShipmentOrderMaster : BaseEntity
    {
        #region 테이블 컬럼
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity), DisplayName("출하지시아이디")] public long SomID { get; set; }
        [DisplayName("출하지시번호")] public string SomNo { get; set; }
        /// <summary>
        /// Status as free text; this class sets no limit on its values.
        /// </summary>
        [DisplayName("지시상태")] public string SomStatus { get; set; }
        /// <summary>
        /// SomDate is the ship date. SomPriceDate is a separate date, labelled as the date whose
        /// unit prices apply.
        /// </summary>
        [DisplayName("출하일")] public DateTime? SomDate { get; set; }
        [DisplayName("단가적용일")] public DateTime? SomPriceDate { get; set; }
        /// <summary>
        /// An int, so it is 0 on a new object unless set.
        /// </summary>
        [DisplayName("버전")] public int Version { get; set; }
        [DisplayName("회사")] public string ComCode { get; set; }
        [DisplayName("사업부")] public string DivCode { get; set; }
        [DisplayName("거래처")] public string CustCode { get; set; }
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
        /// 출하지시상세 목록 (not read with the header; the caller loads it)
        /// </summary>
        [EntityJoin(Mode = EntityJoinMode.Manual, Mapping = new string[] { "SomID = SomID" })]
        public virtual IEnumerable<ShipmentOrderDetail> OrderItems { get; set; }
        #endregion
    }
}
