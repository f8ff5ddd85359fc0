using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.PP
{
    /// <summary>
    /// One line of a route-step result (공정실적상세): a quantity moved from a source lot (FrLotNo)
    /// into a target lot (ToLotNo) at the next route step, as good or as bad output.
    /// </summary>
    [Table("ProductRouteResultDetail", Schema = "PP")]
    public class ProductRouteResultDetail : BaseEntity
    {
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity), DisplayName("공정실적상세아이디")] public long PrdID { get; set; }
        [DisplayName("공정실적아이디")] public long PrmID { get; set; }
        [DisplayName("공정실적상세번호")] public string PrdNo { get; set; }
        [DisplayName("공정작업지시상세아이디")] public long ProdID { get; set; }
        [DisplayName("쉬프트")] public string ShiftCode { get; set; }
        [DisplayName("품목아이디")] public long ItemID { get; set; }
        [DisplayName("품목코드")] public string ItemCode { get; set; }
        [DisplayName("투입로트")] public string FrLotNo { get; set; }
        [DisplayName("생산로트")] public string ToLotNo { get; set; }
        [DisplayName("입출고구분")] public string StockInOut { get; set; }
        /// <summary>
        /// Qty is the quantity moved by this line; LotQty the quantity of the
        /// source lot (or of the new lot) when the line was recorded.
        /// </summary>
        [DisplayName("수량")] public decimal Qty { get; set; }
        [DisplayName("로트수량")] public decimal LotQty { get; set; }
        [DisplayName("양품수량")] public decimal ToGoodQty { get; set; }
        [DisplayName("불량수량")] public decimal ToBadQty { get; set; }
        [DisplayName("이전공정")] public string FrRouteDetailCode { get; set; }
        [DisplayName("이동공정")] public string ToRouteDetailCode { get; set; }
        [DisplayName("출고창고")] public string FrWhCode { get; set; }
        [DisplayName("입고창고")] public string ToWhCode { get; set; }
        [DisplayName("불량로트")] public bool IsBadLot { get; set; }
        [DisplayName("불량항목")] public string BadTypeCode { get; set; }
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
        [EntityJoin(Mode = EntityJoinMode.Auto, IsAlwaysJoin = true, Mapping = new string[] { "ItemID = ItemID" })]
        public virtual PelneZa.Core.Model.MM.ItemMaster Item { get; set; }

        /// <summary>
        /// 투입로트 재고 (the source lot; the caller sets it on a new line before the result is saved)
        /// </summary>
        [EntityJoin(Mode = EntityJoinMode.Auto, Mapping = new string[] { "FrLotNo = LotNo" })]
        public virtual PelneZa.Core.Model.ST.ItemStockMaster StockItem { get; set; }

        /// <summary>
        /// Bad quantities of the line by bad type, given by the caller, and the stock history of the
        /// line, filled by the loader.
        /// </summary>
        [EntityJoin(Mode = EntityJoinMode.Manual, Mapping = new string[] { "PrdID = PrdID" })]
        public virtual IEnumerable<ProductRouteResultDetailBadLot> BadLotItems { get; set; }

        [EntityJoin(Mode = EntityJoinMode.Manual, Mapping = new string[] { "PrdID = FrDtID" })]
        public virtual IEnumerable<PelneZa.Core.Model.ST.ItemStockHistory> StockHistoryItems { get; set; }
        #endregion
    }
}
