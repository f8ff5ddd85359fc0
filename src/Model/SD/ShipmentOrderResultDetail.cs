/*
 * Maps one shipped lot to SD.ShipmentOrderResultDetail, tied to its result header by SrmID and to
 * the order header and line by SomID and SodID. StockItem is joined on the lot-number text rather
 * than on a stock key, and Item on ItemID; IsAlwaysJoin is set on both. ItemModelItem is joined
 * manually, so it stays null unless a caller loads it. Customer, company and division are stored
 * on the line itself.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;
using PelneZa.Core.Model.MM;
using PelneZa.Core.Model.ST;

namespace PelneZa.Core.Model.SD
{
    /// <summary>
    /// 출하실적상세: one shipped lot of a shipment result, linked to its shipment-order line.
    /// </summary>
    [Table("ShipmentOrderResultDetail", Schema = "SD")]
    public class ShipmentOrderResultDetail : BaseEntity
    {
        #region 테이블 컬럼
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity), DisplayName("출하실적상세아이디")] public long SrdID { get; set; }
        [DisplayName("출하실적번호")] public string SrdNo { get; set; }
        /// <summary>
        /// Links the line upward: SrmID to ShipmentOrderResultMaster, SomID to ShipmentOrderMaster
        /// and SodID to ShipmentOrderDetail.
        /// </summary>
        [DisplayName("출하실적아이디")] public long SrmID { get; set; }
        [DisplayName("출하지시아이디")] public long SomID { get; set; }
        [DisplayName("출하지시상세아이디")] public long SodID { get; set; }
        [DisplayName("품목아이디")] public long ItemID { get; set; }
        [DisplayName("품목코드")] public string ItemCode { get; set; }
        [DisplayName("로트번호")] public string LotNo { get; set; }
        /// <summary>
        /// Qty and RlsQty, labelled quantity and released quantity, are stored separately; this
        /// class does not relate them.
        /// </summary>
        [DisplayName("수량")] public decimal Qty { get; set; }
        [DisplayName("출고수량")] public decimal RlsQty { get; set; }
        /// <summary>
        /// Nullable, so a line can carry no amount; IsSalesCompleted marks the line as done for
        /// sales.
        /// </summary>
        [DisplayName("판매금액")] public decimal? SalesPrice { get; set; }
        [DisplayName("매출완료")] public bool IsSalesCompleted { get; set; }
        [DisplayName("회사")] public string ComCode { get; set; }
        [DisplayName("사업부")] public string DivCode { get; set; }
        [DisplayName("거래처")] public string CustCode { get; set; }
        [DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true, Value = 1), DisplayName("사용")] public bool? IsUse { get; set; }
        [DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true, Value = 0), DisplayName("삭제")] public bool? IsRemove { get; set; }
        /// <summary>
        /// DbValue default on insert only; UpdateDate below also has IsUpdate set.
        /// </summary>
        [DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true, IsUpdate = false, Value = "sql:getdate()"), DisplayName("생성일")] public DateTime? CreateDate { get; set; }
        [DisplayName("생성자")] public string CreateUser { get; set; }
        [DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true, IsUpdate = true, Value = "sql:getdate()"), DisplayName("수정일")] public DateTime? UpdateDate { get; set; }
        [DisplayName("수정자")] public string UpdateUser { get; set; }
        #endregion

        #region 연결 객체
        /// <summary>
        /// 재고 (the lot this line ships)
        /// </summary>
        [EntityJoin(Mode = EntityJoinMode.Auto, IsAlwaysJoin = true, Mapping = new string[] { "LotNo = LotNo" })]
        public virtual ItemStockMaster StockItem { get; set; }

        /// <summary>
        /// 품목
        /// </summary>
        [EntityJoin(Mode = EntityJoinMode.Auto, IsAlwaysJoin = true, Mapping = new string[] { "ItemID = ItemID" })]
        public virtual ItemMaster Item { get; set; }

        /// <summary>
        /// 품목모델 (optional price source; callers check it for null and fall back to the item price)
        /// </summary>
        [EntityJoin(Mode = EntityJoinMode.Manual, Mapping = new string[] { "ItemID = ItemID" })]
        public virtual ItemModel ItemModelItem { get; set; }
        #endregion
    }
}
