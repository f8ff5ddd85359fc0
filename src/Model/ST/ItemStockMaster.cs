/*
 * Maps one stock lot to ST.ItemStockMaster. Lots refer to each other through the stored RootSmID
 * and ParentSmID. The NotMapped members hold parent and child lot objects, history rows, input
 * ordering and gold choices in memory. Item and RouteDetailItem are joined automatically but not
 * forced, so either can be null. The route-step join matches Attr02 to a code value and keeps only
 * in-use codes of one group, so a lot whose Attr02 has no such code gets no RouteDetailItem.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.ST
{
    /// <summary>
    /// One stock lot: the quantity of one item under one lot number in one warehouse, with its
    /// good/bad state and route position. Every movement of the lot is written to ItemStockHistory.
    /// </summary>
    [Table("ItemStockMaster", Schema = "ST")]
    public class ItemStockMaster : BaseEntity
    {
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity), DisplayName("재고아이디")] public long SmID { get; set; }
        /// <summary>
        /// RootSmID and ParentSmID, labelled first and parent stock id, are the only stored links
        /// between lots.
        /// </summary>
        [DisplayName("최초재고아이디")] public long RootSmID { get; set; }
        [DisplayName("상위재고아이디")] public long ParentSmID { get; set; }
        /// <summary>
        /// ShipmentOrderResultDetail joins to this row on LotNo, not on SmID.
        /// </summary>
        [DisplayName("로트번호")] public string LotNo { get; set; }
        [DisplayName("생산로트")] public string PrCode { get; set; }
        [DisplayName("원로트번호")] public string OrgLotNo { get; set; }
        [DisplayName("품목아이디")] public long ItemID { get; set; }
        [DisplayName("품목코드")] public string ItemCode { get; set; }
        [DisplayName("창고")] public string WhCode { get; set; }
        [DisplayName("창고위치")] public string WhCodeLocation { get; set; }
        /// <summary>
        /// Qty, GoodQty, BadQty and TrueQty (total, good, bad and counted) are stored separately;
        /// this class does not keep them in step.
        /// </summary>
        [DisplayName("수량")] public decimal Qty { get; set; }
        [DisplayName("양품수량")] public decimal GoodQty { get; set; }
        [DisplayName("불량수량")] public decimal BadQty { get; set; }
        [DisplayName("실사수량")] public decimal TrueQty { get; set; }
        [DisplayName("중량")] public decimal Weight { get; set; }
        [DisplayName("로트상태")] public string LotStatus { get; set; }
        [DisplayName("불량코드")] public string BadTypeCode { get; set; }
        /// <summary>
        /// The state flags are separate booleans stored beside LotStatus; this class ties none of
        /// them to the quantities.
        /// </summary>
        [DisplayName("양품재고여부")] public bool IsGoodStock { get; set; }
        [DisplayName("불량재고여부")] public bool IsBadStock { get; set; }
        [DisplayName("재고없음")] public bool IsEmpty { get; set; }
        [DisplayName("스크랩여부")] public bool IsScrapStock { get; set; }
        [DisplayName("폐기여부")] public bool IsDisposal { get; set; }
        [DisplayName("포장여부")] public bool IsPacking { get; set; }
        [DisplayName("품질검사1")] public bool IsQcCheck1 { get; set; }
        [DisplayName("품질검사2")] public bool IsQcCheck2 { get; set; }
        /// <summary>
        /// Longs, so an unset check id reads as 0, not null.
        /// </summary>
        [DisplayName("검사아이디1")] public long QcCheckID1 { get; set; }
        [DisplayName("검사아이디2")] public long QcCheckID2 { get; set; }
        [DisplayName("검사아이디3")] public long QcCheckID3 { get; set; }
        [DisplayName("검사아이디4")] public long QcCheckID4 { get; set; }
        [DisplayName("입고기준일")] public DateTime? BsDate { get; set; }
        [DisplayName("입고기준일시")] public DateTime? BsFullDate { get; set; }
        [DisplayName("최초입고일시")] public DateTime? FsDate { get; set; }
        [DisplayName("최종수불일시")] public DateTime? LsDate { get; set; }
        /// <summary>
        /// Stored ints labelled first-in-first-out order; nothing in this class assigns them.
        /// </summary>
        [DisplayName("선입선출순번1")] public int FifoIndex1 { get; set; }
        [DisplayName("선입선출순번2")] public int FifoIndex2 { get; set; }
        [DisplayName("입고처")] public string FrCustCode { get; set; }
        [DisplayName("출하처")] public string ToCustCode { get; set; }
        /// <summary>
        /// Attr01 to Attr03 hold routing, route-step and subcontractor codes; the RouteDetailItem
        /// join matches Attr02 against CodeValue.
        /// </summary>
        [DisplayName("라우팅")] public string Attr01 { get; set; }
        [DisplayName("공정")] public string Attr02 { get; set; }
        [DisplayName("외주처")] public string Attr03 { get; set; }
        [DisplayName("속성4")] public string Attr04 { get; set; }
        [DisplayName("속성5")] public string Attr05 { get; set; }
        /// <summary>
        /// ItemStockHistory keeps these same three as moved and prior values.
        /// </summary>
        [DisplayName("두께")] public decimal? DeAttr01 { get; set; }
        [DisplayName("폭")] public decimal? DeAttr02 { get; set; }
        [DisplayName("길이")] public decimal? DeAttr03 { get; set; }
        [DisplayName("수치속성4")] public decimal? DeAttr04 { get; set; }
        [DisplayName("회사")] public string ComCode { get; set; }
        [DisplayName("사업부")] public string DivCode { get; set; }
        /// <summary>
        /// These DbValue defaults have no IsUpdate, so they apply only to new rows; the audit dates
        /// below have none.
        /// </summary>
        [DbValue(Value = "", ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true), DisplayName("비고")] public string Remark { get; set; }
        [DbValue(Value = 1, ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true), DisplayName("사용")] public bool? IsUse { get; set; }
        [DbValue(Value = 0, ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true), DisplayName("삭제")] public bool? IsRemove { get; set; }
        [DisplayName("생성일")] public DateTime? CreateDate { get; set; }
        [DisplayName("생성자")] public string CreateUser { get; set; }
        [DisplayName("수정일")] public DateTime? UpdateDate { get; set; }
        [DisplayName("수정자")] public string UpdateUser { get; set; }

        #region :: 조회용 속성 ::
        /// <summary>
        /// Split links and the history of the last movement; filled by the stock jobs, never stored.
        /// </summary>
        [NotMapped, DisplayName("상위로트")] public ItemStockMaster ParentItemStockMaster { get; set; }
        /// <summary>
        /// Neither this nor the parent has an EntityJoin, so both stay null unless code sets them.
        /// </summary>
        [NotMapped, DisplayName("분할로트")] public ItemStockMaster ChildItemStockMaster { get; set; }
        /// <summary>
        /// No initializer, so it is null until set.
        /// </summary>
        [NotMapped, DisplayName("수불이력")] public List<ItemStockHistory> HistoryItems { get; set; }
        /// <summary>
        /// Input order, display order and group of a lot picked for a production result.
        /// </summary>
        [NotMapped, DisplayName("투입순번")] public int TuipSeq { get; set; }
        /// <summary>
        /// DisplayIndex and TuipSeq are ints and start at 0; DisplayGroup starts null.
        /// </summary>
        [NotMapped, DisplayName("표시순번")] public int DisplayIndex { get; set; }
        [NotMapped, DisplayName("표시그룹")] public string DisplayGroup { get; set; }
        /// <summary>
        /// Gold item code and quantity chosen by the caller for a gold consumption.
        /// </summary>
        [NotMapped, DisplayName("금종류")] public string GoldType { get; set; }
        /// <summary>
        /// Nullable, so an amount that was never chosen reads as null.
        /// </summary>
        [NotMapped, DisplayName("수불폭")] public decimal? Qty_DeAttr02 { get; set; }
        #endregion

        #region :: 참조 조인 엔터티 ::
        /// <summary>
        /// 품목
        /// </summary>
        [EntityJoin(Mode = EntityJoinMode.Auto, Mapping = new string[]
        {
            "ItemID = ItemID"
        })]
        public virtual PelneZa.Core.Model.MM.ItemMaster Item { get; set; }

        /// <summary>
        /// 공정 (route step code M0081 named by Attr02)
        /// </summary>
        [EntityJoin(Mode = EntityJoinMode.Auto, TargetFilter = "[AUTO].GroupCode = 'M0081' AND [AUTO].IsUSE = 1", Mapping = new string[]
        {
            "Attr02 = CodeValue"
        })]
        public virtual PelneZa.Core.Model.BS.GroupCodeItem RouteDetailItem { get; set; }
        #endregion
    }
}
