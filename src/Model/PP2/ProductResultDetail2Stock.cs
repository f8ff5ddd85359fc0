/*
 * Maps one lot movement of an assembly production result to table PP2.ProductResultDetail2Stock.
 * Each row carries both PmID and PdID, so it joins straight to its ProductResultMaster2 and also
 * to the ProductResultDetail2 line that booked it.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.PP2
{
    /// <summary>
    /// One stock lot booked by an assembly production result line: the lot received ("10") or
    /// consumed ("20") and its quantity.
    /// </summary>
    [Table("ProductResultDetail2Stock", Schema = "PP2")]
    public class ProductResultDetail2Stock : BaseEntity
    {
        /// <summary>
        /// The database assigns this identity key on insert.
        /// </summary>
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity), DisplayName("실적재고아이디")] public long PdsID { get; set; }
        [DisplayName("실적아이디")] public long PmID { get; set; }
        [DisplayName("실적상세아이디")] public long PdID { get; set; }
        /// <summary>
        /// A string code, so the in/out values are compared as text.
        /// </summary>
        [DisplayName("입출구분")] public string InOutType { get; set; }
        [DisplayName("로트번호")] public string LotNo { get; set; }
        /// <summary>
        /// Qty is the lot quantity moved; Qty_DeAttr03 is the length moved and is nullable, like
        /// the detail's DeAttr03.
        /// </summary>
        [DisplayName("수량")] public decimal Qty { get; set; }
        [DisplayName("수불길이")] public decimal? Qty_DeAttr03 { get; set; }
        /// <summary>
        /// For new rows, IsUse defaults to 1 and IsRemove to 0 when null or empty; the row keeps no
        /// create audit fields, and UpdateDate is nullable.
        /// </summary>
        [DbValue(Value = 1, ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true), DisplayName("사용")] public bool? IsUse { get; set; }
        [DbValue(Value = 0, ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true), DisplayName("삭제")] public bool? IsRemove { get; set; }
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
        /// 실적 상세
        /// </summary>
        [EntityJoin(Mode = EntityJoinMode.Auto, Mapping = new string[]
        {
            "PdID = PdID"
        })]
        public virtual ProductResultDetail2 DetailItem { get; set; }
        #endregion
    }
}
