using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.MM
{
    /// <summary>
    /// 품목 마스터: one item (material, semi-finished or finished product) with its unit, default
    /// warehouse, route, prices, inspection flags and free attributes. Every BOM line, stock lot and
    /// document line points at a row of this table by ItemID.
    /// </summary>
    [Table("ItemMaster", Schema = "MM")]
    public class ItemMaster : BaseEntity
    {
        #region :: 품목 컬럼 ::
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity), DisplayName("품목아이디")] public long ItemID { get; set; }
        [DisplayName("회사")] public string ComCode { get; set; }
        [DisplayName("사업부")] public string DivCode { get; set; }
        [DisplayName("버전")] public int Version { get; set; }
        [DisplayName("품목코드")] public string ItemCode { get; set; }
        [DisplayName("품명")] public string ItemName { get; set; }
        /// <summary>
        /// 품목구분 code. Back-flushing takes items of type "10", "20" and "40" from their own
        /// warehouse and every other type by route step.
        /// </summary>
        [DisplayName("품목구분")] public string ItemType { get; set; }
        [DisplayName("규격")] public string ItemSpec { get; set; }
        [DisplayName("단위")] public string ItemUnit { get; set; }
        [DisplayName("기본창고")] public string WhCode { get; set; }
        /// <summary>
        /// 작업공정: matched against CodeAttr04 of the work centre codes (M0010).
        /// </summary>
        [DisplayName("작업공정")] public string ItemOpCode { get; set; }
        [DisplayName("입고유형")] public string ItemStockInType { get; set; }
        /// <summary>
        /// 출고유형: "PS" or "BF" (back-flushed when a production result is posted).
        /// </summary>
        [DisplayName("출고유형")] public string ItemStockOutType { get; set; }
        [DisplayName("조달정책")] public string ItemOrderPolicyType { get; set; }
        [DisplayName("구매단가")] public decimal ItemPrPrice { get; set; }
        [DisplayName("판매단가")] public decimal ItemSePrice { get; set; }
        [DisplayName("권장로트크기")] public string ItemRmdLotSize { get; set; }
        /// <summary>
        /// A lot holding this quantity or less is flagged as scrap stock; 0 never marks scrap.
        /// </summary>
        [DisplayName("스크랩수량")] public decimal ItemScrapQty { get; set; }
        [DisplayName("보조단위사용")] public bool IsUseExUnit { get; set; }
        [DisplayName("보조단위")] public string ItemExUnit { get; set; }
        /// <summary>
        /// 보조단위 환산식: a format string whose {0} is replaced by the quantity and then evaluated.
        /// </summary>
        [DisplayName("보조단위환산식")] public string ItemExFunc { get; set; }
        [DisplayName("품질검사1")] public bool ItemQcCheck01 { get; set; }
        [DisplayName("품질검사2")] public bool ItemQcCheck02 { get; set; }
        [DisplayName("초중종검사")] public bool ItemQcCheck03 { get; set; }
        [DisplayName("품질검사4")] public bool ItemQcCheck04 { get; set; }
        [DisplayName("품질검사5")] public bool ItemQcCheck05 { get; set; }
        [DisplayName("C/T")] public string ItemCT { get; set; }
        [DisplayName("속성1")] public string ItemAttr01 { get; set; }
        /// <summary>
        /// 라우팅: the route master code (CodeAttr01 of the M0081 route steps).
        /// </summary>
        [DisplayName("라우팅")] public string ItemAttr02 { get; set; }
        /// <summary>
        /// 기본공정: the default route step code (CodeValue of an M0081 row).
        /// </summary>
        [DisplayName("기본공정")] public string ItemAttr03 { get; set; }
        [DisplayName("제품군")] public string ItemAttr04 { get; set; }
        [DisplayName("속성5")] public string ItemAttr05 { get; set; }
        [DisplayName("속성6")] public string ItemAttr06 { get; set; }
        /// <summary>
        /// 환산단위중량: numeric text; BOM lines with BomAttr02 set multiply their requirement by it.
        /// </summary>
        [DisplayName("환산단위중량")] public string ItemAttr07 { get; set; }
        [DisplayName("속성8")] public string ItemAttr08 { get; set; }
        [DisplayName("속성9")] public string ItemAttr09 { get; set; }
        [DisplayName("속성10")] public string ItemAttr10 { get; set; }
        [DisplayName("속성11")] public string ItemAttr11 { get; set; }
        [DisplayName("속성12")] public string ItemAttr12 { get; set; }
        [DisplayName("속성13")] public string ItemAttr13 { get; set; }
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
        [DisplayName("연결품목아이디")] public long LinkItemID { get; set; }
        [DisplayName("연결품목코드")] public string LinkItemCode { get; set; }
        [DisplayName("안전재고")] public decimal SafetyStockQty { get; set; }
        /// <summary>
        /// On new records only, a null or empty Remark is written as an empty string.
        /// </summary>
        [DbValue(Value = "", ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true), DisplayName("비고")] public string Remark { get; set; }
        /// <summary>
        /// New records default IsUse to 1 and IsRemove to 0 when these are null.
        /// </summary>
        [DbValue(Value = 1, ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true), DisplayName("사용")] public bool? IsUse { get; set; }
        [DbValue(Value = 0, ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true), DisplayName("삭제")] public bool? IsRemove { get; set; }
        /// <summary>
        /// CreateDate and UpdateDate are nullable; the history copy reads them with .Value, so a
        /// row saved without them cannot be copied to ItemMasterHistory.
        /// </summary>
        [DisplayName("생성일")] public DateTime? CreateDate { get; set; }
        [DisplayName("생성자")] public string CreateUser { get; set; }
        [DisplayName("수정일")] public DateTime? UpdateDate { get; set; }
        [DisplayName("수정자")] public string UpdateUser { get; set; }
        #endregion

        #region :: 조회용 컬럼 ::
        /// <summary>
        /// 보조단위 환산수량: the result of ItemExFunc for the last quantity it was evaluated on.
        /// Computed in memory, never stored.
        /// </summary>
        [NotMapped, DisplayName("보조단위수량")] public decimal ExUnitQtyResult { get; set; }
        #endregion

        #region :: 참조 조인 엔터티 ::
        /// <summary>
        /// 조달정책 코드 (group M0020): CodeValue "10" marks a planned (produced) item and
        /// CodeAttr01 "True" an item registered for MRP ordering. Joined on every load, so it is
        /// also filled on the items of BOM lines.
        /// </summary>
        [EntityJoin(Mode = EntityJoinMode.Auto, TargetFilter = "[AUTO].GroupCode = 'M0020' AND [AUTO].IsUSE = 1", Mapping = new string[]
        {
            "ItemOrderPolicyType = CodeValue"
        })]
        public virtual PelneZa.Core.Model.BS.GroupCodeItem ItemOrderPolicyTypeCodeItem { get; set; }
        #endregion
    }
}
