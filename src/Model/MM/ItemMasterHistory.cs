/*
 * Maps the MM.ItemMasterHistory table, where each row keeps one item's column values as they stood
 * at one Version. ImhID is generated by the database and is the only key, so one ItemID can appear
 * on many rows. The class has no joins and no unmapped members: every property is a stored column.
 * The DbValue attributes fill Remark, IsUse and IsRemove on new rows when they are null or empty.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.MM
{
    /// <summary>
    /// 품목 이력: a snapshot of one ItemMaster row at one Version, with the item's columns copied
    /// one by one and a key of its own.
    /// </summary>
    [Table("ItemMasterHistory", Schema = "MM")]
    public class ItemMasterHistory : BaseEntity
    {
        #region :: 품목 이력 컬럼 ::
        /// <summary>
        /// Identity value assigned by the database on insert; it identifies the snapshot, not the
        /// item.
        /// </summary>
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity), DisplayName("품목이력아이디")] public long ImhID { get; set; }
        /// <summary>
        /// Key of the ItemMaster row the snapshot was taken from; it repeats here once for each
        /// saved Version of that item.
        /// </summary>
        [DisplayName("품목아이디")] public long ItemID { get; set; }
        [DisplayName("회사")] public string ComCode { get; set; }
        [DisplayName("사업부")] public string DivCode { get; set; }
        /// <summary>
        /// Together with ItemID, this is what tells one snapshot of an item from another.
        /// </summary>
        [DisplayName("버전")] public int Version { get; set; }
        [DisplayName("품목코드")] public string ItemCode { get; set; }
        [DisplayName("품명")] public string ItemName { get; set; }
        [DisplayName("품목구분")] public string ItemType { get; set; }
        [DisplayName("규격")] public string ItemSpec { get; set; }
        [DisplayName("단위")] public string ItemUnit { get; set; }
        [DisplayName("기본창고")] public string WhCode { get; set; }
        [DisplayName("작업공정")] public string ItemOpCode { get; set; }
        [DisplayName("입고유형")] public string ItemStockInType { get; set; }
        [DisplayName("출고유형")] public string ItemStockOutType { get; set; }
        [DisplayName("조달정책")] public string ItemOrderPolicyType { get; set; }
        /// <summary>
        /// Both prices are non-nullable decimals, so an unset price reads as 0 rather than null.
        /// </summary>
        [DisplayName("구매단가")] public decimal ItemPrPrice { get; set; }
        [DisplayName("판매단가")] public decimal ItemSePrice { get; set; }
        [DisplayName("권장로트크기")] public string ItemRmdLotSize { get; set; }
        [DisplayName("스크랩수량")] public decimal ItemScrapQty { get; set; }
        /// <summary>
        /// A plain bool, so it is false rather than null when unset; ItemExUnit and ItemExFunc hold
        /// the auxiliary unit and its conversion formula as text.
        /// </summary>
        [DisplayName("보조단위사용")] public bool IsUseExUnit { get; set; }
        [DisplayName("보조단위")] public string ItemExUnit { get; set; }
        [DisplayName("보조단위환산식")] public string ItemExFunc { get; set; }
        [DisplayName("품질검사1")] public bool ItemQcCheck01 { get; set; }
        [DisplayName("품질검사2")] public bool ItemQcCheck02 { get; set; }
        /// <summary>
        /// All five QC flags are plain bools; only this one carries a specific label instead of a
        /// numbered one.
        /// </summary>
        [DisplayName("초중종검사")] public bool ItemQcCheck03 { get; set; }
        [DisplayName("품질검사4")] public bool ItemQcCheck04 { get; set; }
        [DisplayName("품질검사5")] public bool ItemQcCheck05 { get; set; }
        [DisplayName("C/T")] public string ItemCT { get; set; }
        [DisplayName("속성1")] public string ItemAttr01 { get; set; }
        /// <summary>
        /// ItemAttr02, 03, 04 and 07 carry specific display labels (routing, default step, product
        /// group, converted unit weight); the other ItemAttr slots keep generic labels, and all are
        /// text.
        /// </summary>
        [DisplayName("라우팅")] public string ItemAttr02 { get; set; }
        [DisplayName("기본공정")] public string ItemAttr03 { get; set; }
        [DisplayName("제품군")] public string ItemAttr04 { get; set; }
        [DisplayName("속성5")] public string ItemAttr05 { get; set; }
        [DisplayName("속성6")] public string ItemAttr06 { get; set; }
        [DisplayName("환산단위중량")] public string ItemAttr07 { get; set; }
        [DisplayName("속성8")] public string ItemAttr08 { get; set; }
        [DisplayName("속성9")] public string ItemAttr09 { get; set; }
        [DisplayName("속성10")] public string ItemAttr10 { get; set; }
        [DisplayName("속성11")] public string ItemAttr11 { get; set; }
        [DisplayName("속성12")] public string ItemAttr12 { get; set; }
        [DisplayName("속성13")] public string ItemAttr13 { get; set; }
        /// <summary>
        /// Unlike the prices, the numeric attributes are nullable, so an unset value stays null;
        /// ItemDeUnit01 to 05 sit beside them with matching numbers.
        /// </summary>
        [DisplayName("수치속성1")] public decimal? ItemDeAttr01 { get; set; }
        [DisplayName("수치속성2")] public decimal? ItemDeAttr02 { get; set; }
        [DisplayName("수치속성3")] public decimal? ItemDeAttr03 { get; set; }
        [DisplayName("수치속성4")] public decimal? ItemDeAttr04 { get; set; }
        [DisplayName("수치속성5")] public decimal? ItemDeAttr05 { get; set; }
        [DisplayName("수치단위1")] public string ItemDeUnit01 { get; set; }
        [DisplayName("수치단위2")] public string ItemDeUnit02 { get; set; }
        [DisplayName("수치단위3")] public string ItemDeUnit03 { get; set; }
        [DisplayName("수치단위4")] public string ItemDeUnit04 { get; set; }
        [DisplayName("수치단위5")] public string ItemDeUnit05 { get; set; }
        /// <summary>
        /// A non-nullable long, so it holds 0 on a new entity until a value is set.
        /// </summary>
        [DisplayName("연결품목아이디")] public long LinkItemID { get; set; }
        [DisplayName("연결품목코드")] public string LinkItemCode { get; set; }
        [DisplayName("안전재고")] public decimal SafetyStockQty { get; set; }
        /// <summary>
        /// For a new row, DbValue turns a null or empty Remark into an empty string, IsUse into 1
        /// and IsRemove into 0.
        /// </summary>
        [DbValue(Value = "", ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true), DisplayName("비고")] public string Remark { get; set; }
        [DbValue(Value = 1, ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true), DisplayName("사용")] public bool? IsUse { get; set; }
        [DbValue(Value = 0, ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true), DisplayName("삭제")] public bool? IsRemove { get; set; }
        /// <summary>
        /// Nothing in this class sets the audit columns.
        /// </summary>
        [DisplayName("생성일")] public DateTime? CreateDate { get; set; }
        [DisplayName("생성자")] public string CreateUser { get; set; }
        [DisplayName("수정일")] public DateTime? UpdateDate { get; set; }
        [DisplayName("수정자")] public string UpdateUser { get; set; }
        #endregion
    }
}
