/*
 * Maps one stock movement to ST.ItemStockHistory. Each row points to its lot through SmID, which
 * the StockItem join maps to ItemStockMaster.SmID. It records the quantity and dimensions before
 * and after the move, the source document and line, and the warehouse, location, route and lot it
 * moved from and to. Both joins are automatic but not forced, so StockItem and Item can be null
 * after a read. The DbValue attributes have no IsUpdate, and the audit dates have no default in
 * this class.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.ST
{
    /// <summary>
    /// One movement of a stock lot: the movement code, the quantity before and after, the source
    /// document and the warehouses and route steps it went from and to.
    /// </summary>
    [Table("ItemStockHistory", Schema = "ST")]
    public class ItemStockHistory : BaseEntity
    {
        /// <summary>
        /// This row's own key; it shares its name with SalesDetail.SdID but belongs to a different
        /// table.
        /// </summary>
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity), DisplayName("수불이력아이디")] public long SdID { get; set; }
        [DisplayName("재고아이디")] public long SmID { get; set; }
        [DisplayName("작업코드")] public string ActCode { get; set; }
        [DisplayName("품목아이디")] public long ItemID { get; set; }
        [DisplayName("품목코드")] public string ItemCode { get; set; }
        /// <summary>
        /// SdCode and InOutType are free-text codes for the kind and direction of the movement;
        /// this class checks no values.
        /// </summary>
        [DisplayName("수불구분")] public string SdCode { get; set; }
        [DisplayName("입출구분")] public string InOutType { get; set; }
        [DisplayName("로트번호")] public string LotNo { get; set; }
        /// <summary>
        /// FrLotNo and ToLotNo, labelled previous and target lot, are stored beside LotNo.
        /// </summary>
        [DisplayName("이전로트")] public string FrLotNo { get; set; }
        [DisplayName("대상로트")] public string ToLotNo { get; set; }
        /// <summary>
        /// OldQty, Qty and NewQty are all stored. This class does not derive NewQty from the other
        /// two, or set whether Qty adds or subtracts.
        /// </summary>
        [DisplayName("이전수량")] public decimal OldQty { get; set; }
        [DisplayName("수불수량")] public decimal Qty { get; set; }
        [DisplayName("변경수량")] public decimal NewQty { get; set; }
        /// <summary>
        /// These mirror ItemStockMaster's thickness, width and length: the Qty columns hold the
        /// moved amount and the Old columns the prior value. Only length has a New column.
        /// </summary>
        [DisplayName("수불두께")] public decimal? QtyDeAttr01 { get; set; }
        [DisplayName("수불폭")] public decimal? QtyDeAttr02 { get; set; }
        [DisplayName("수불길이")] public decimal? QtyDeAttr03 { get; set; }
        [DisplayName("이전두께")] public decimal? OldDeAttr01 { get; set; }
        [DisplayName("이전폭")] public decimal? OldDeAttr02 { get; set; }
        [DisplayName("이전길이")] public decimal? OldDeAttr03 { get; set; }
        [DisplayName("변경길이")] public decimal? NewDeAttr03 { get; set; }
        [DisplayName("출발창고")] public string FrWhCode { get; set; }
        [DisplayName("도착창고")] public string ToWhCode { get; set; }
        [DisplayName("출발창고위치")] public string FrWhCodeLocation { get; set; }
        [DisplayName("도착창고위치")] public string ToWhCodeLocation { get; set; }
        [DisplayName("이전라우팅")] public string FrRouteMaster { get; set; }
        [DisplayName("이전공정")] public string FrRouteDetail { get; set; }
        [DisplayName("이후라우팅")] public string ToRouteMaster { get; set; }
        [DisplayName("이후공정")] public string ToRouteDetail { get; set; }
        /// <summary>
        /// FrMsID, FrMsNo and FrMsPG name the source document; the FrDt columns name its line.
        /// </summary>
        [DisplayName("문서아이디")] public long FrMsID { get; set; }
        [DisplayName("문서번호")] public string FrMsNo { get; set; }
        [DisplayName("문서구분")] public string FrMsPG { get; set; }
        [DisplayName("상세아이디")] public long FrDtID { get; set; }
        [DisplayName("상세번호")] public string FrDtNo { get; set; }
        [DisplayName("상세구분")] public string FrDtPg { get; set; }
        [DisplayName("대상품목아이디")] public long ToItemID { get; set; }
        [DisplayName("대상품목코드")] public string ToItemCode { get; set; }
        [DisplayName("회사")] public string ComCode { get; set; }
        [DisplayName("사업부")] public string DivCode { get; set; }
        [DbValue(Value = "", ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true), DisplayName("비고")] public string Remark { get; set; }
        [DbValue(Value = 1, ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true), DisplayName("사용")] public bool? IsUse { get; set; }
        [DbValue(Value = 0, ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true), DisplayName("삭제")] public bool? IsRemove { get; set; }
        [DisplayName("생성일")] public DateTime? CreateDate { get; set; }
        [DisplayName("생성자")] public string CreateUser { get; set; }
        [DisplayName("수정일")] public DateTime? UpdateDate { get; set; }
        [DisplayName("수정자")] public string UpdateUser { get; set; }

        #region :: 참조 조인 엔터티 ::
        /// <summary>
        /// 재고로트
        /// </summary>
        [EntityJoin(Mode = EntityJoinMode.Auto, Mapping = new string[]
        {
            "SmID = SmID"
        })]
        public virtual ItemStockMaster StockItem { get; set; }

        /// <summary>
        /// 품목
        /// </summary>
        [EntityJoin(Mode = EntityJoinMode.Auto, Mapping = new string[]
        {
            "ItemID = ItemID"
        })]
        public virtual PelneZa.Core.Model.MM.ItemMaster Item { get; set; }
        #endregion
    }
}
