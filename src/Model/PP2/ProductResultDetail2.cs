/*
 * Maps one output line of an assembly production result to table PP2.ProductResultDetail2. The
 * line belongs to a ProductResultMaster2 through PmID. ProductResultDetail2Stock rows point back
 * to it by PdID to record the lots it received or consumed. The master and the item are joined
 * automatically.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.PP2
{
    /// <summary>
    /// One output line of an assembly production result: the item and quantity produced, its
    /// good/bad/scrap state and the weights used to compute the lot weight.
    /// </summary>
    [Table("ProductResultDetail2", Schema = "PP2")]
    public class ProductResultDetail2 : BaseEntity
    {
        /// <summary>
        /// The database assigns this identity key on insert; ProductResultDetail2Stock joins its
        /// DetailItem on it.
        /// </summary>
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity), DisplayName("실적상세아이디")] public long PdID { get; set; }
        [DisplayName("실적상세번호")] public string PdNo { get; set; }
        /// <summary>
        /// MasterItem is joined to ProductResultMaster2 on this value.
        /// </summary>
        [DisplayName("실적아이디")] public long PmID { get; set; }
        [DisplayName("품목아이디")] public long ItemID { get; set; }
        [DisplayName("품목코드")] public string ItemCode { get; set; }
        [DisplayName("수량")] public decimal Qty { get; set; }
        /// <summary>
        /// Thickness, width and length of the output, all nullable; the stock rows record a moved
        /// length in Qty_DeAttr03 next to Qty.
        /// </summary>
        [DisplayName("두께")] public decimal? DeAttr01 { get; set; }
        [DisplayName("폭")] public decimal? DeAttr02 { get; set; }
        [DisplayName("길이")] public decimal? DeAttr03 { get; set; }
        /// <summary>
        /// Bad stock and scrap are separate flags, and BadTypeCode names the bad type as a plain
        /// string.
        /// </summary>
        [DisplayName("불량재고여부")] public bool IsBadStock { get; set; }
        [DisplayName("불량코드")] public string BadTypeCode { get; set; }
        [DisplayName("스크랩여부")] public bool IsScrap { get; set; }
        [DisplayName("출하처")] public string FrCustCode { get; set; }
        /// <summary>
        /// Weight per unit, plus the extra scrap weight per unit.
        /// </summary>
        [DisplayName("개별중량")] public decimal UnitWeight { get; set; }
        [DisplayName("추가스크랩중량")] public decimal AddScrapUnitWeight { get; set; }
        [DisplayName("회사")] public string ComCode { get; set; }
        [DisplayName("사업부")] public string DivCode { get; set; }
        [DbValue(Value = 1, ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true), DisplayName("사용")] public bool? IsUse { get; set; }
        [DbValue(Value = 0, ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true), DisplayName("삭제")] public bool? IsRemove { get; set; }
        /// <summary>
        /// Unlike ProductResultMaster, this line has no CreateDate column, and UpdateDate is
        /// nullable, so a new object starts with null there.
        /// </summary>
        [DisplayName("생성자")] public string CreateUser { get; set; }
        [DisplayName("수정일")] public DateTime? UpdateDate { get; set; }
        [DisplayName("수정자")] public string UpdateUser { get; set; }

        #region :: 참조 조인 엔터티 ::
        /// <summary>
        /// 실적 마스터
        /// </summary>
        [EntityJoin(Mode = EntityJoinMode.Auto, Mapping = new string[]
        {
            "PmID = PmID"
        })]
        public virtual ProductResultMaster2 MasterItem { get; set; }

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
