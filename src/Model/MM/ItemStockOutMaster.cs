/*
 * Represents one stock-out master row in table MM.ItemStockOutMaster. It holds a
 * database-generated key, the document number, the customer, dates, ten free attribute columns,
 * company and division codes, and create/update audit fields. Properties marked NotMapped hold
 * values that have no table column. Four navigation properties declare manual joins to the
 * customer, the detail rows, company codes and division codes, each written as column pairs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.MM
{
    /// <summary>
    /// 출고등록 마스터
    /// </summary>
    [Table("ItemStockOutMaster", Schema = "MM")]
    public class ItemStockOutMaster : BaseEntity
    {
        /// <summary>
        /// Primary key assigned by the database as an identity value on insert; detail rows link
        /// back through it, as the DetailItems mapping shows.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [DisplayName("출고아이디")]
        public long SotID { get; }
        [DisplayName("출고구분")]
        public string SotType { get; }
        [DisplayName("출고문서번호")]
        public string SotNo { get; set; }
        [DisplayName("거래처")]
        public string CustCode { get; set; }
        [DisplayName("출고일")]
        public DateTime? StockDate { get; set; }
        [DisplayName("매출적용일")]
        public DateTime? StDate { get; }
        [DisplayName("출고일 / 업체")]
        [NotMapped]
        public string DisplayTitle { get; }
        [DisplayName("속성1")]
        public string SotAttr01 { get; }
        [DisplayName("속성2")]
        public string SotAttr02 { get; }
        [DisplayName("속성3")]
        public string SotAttr03 { get; }
        /// <summary>
        /// Unlike the other attribute columns, SotAttr04 and SotAttr05 are labelled as project
        /// master and project detail.
        /// </summary>
        [DisplayName("프로젝트마스터")]
        public string SotAttr04 { get; }
        [DisplayName("프로젝트디테일")]
        public string SotAttr05 { get; }
        [DisplayName("속성6")]
        public string SotAttr06 { get; }
        [DisplayName("속성7")]
        public string SotAttr07 { get; }
        [DisplayName("속성8")]
        public string SotAttr08 { get; }
        [DisplayName("속성9")]
        public string SotAttr09 { get; }
        [DisplayName("속성10")]
        public string SotAttr10 { get; }
        /// <summary>
        /// FrDate through ItemAttr04 are NotMapped, so Entity Framework neither reads nor writes a
        /// column for them.
        /// </summary>
        [DisplayName("시작일")]
        [NotMapped]
        public DateTime? FrDate { get; }
        [DisplayName("종료일")]
        [NotMapped]
        public DateTime? ToDate { get; }
        [DisplayName("로트번호")]
        [NotMapped]
        public string LotNo { get; }
        [DisplayName("품목코드")]
        [NotMapped]
        public string ItemCode { get; }
        [DisplayName("제품군")]
        [NotMapped]
        public string ItemAttr04 { get; }
 
        [DisplayName("회사")]
        public string ComCode { get; set; }
        [DisplayName("사업부")]
        public string DivCode { get; set; }
        /// <summary>
        /// The DbValue attributes give new-row values under the NullOrEmpty option: empty text
        /// here, 1 for IsUse and 0 for IsRemove.
        /// </summary>
        [DbValue(IsNew = true, Value = "", ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty)]
        [DisplayName("비고")]
        public string Remark { get; }
        [DbValue(IsNew = true, Value = 1, ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty)]
        [DisplayName("사용")]
        public bool? IsUse { get; set; }
        [DbValue(IsNew = true, Value = 0, ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty)]
        [DisplayName("삭제")]
        public bool? IsRemove { get; set; }
        [DisplayName("생성일")]
        public DateTime CreateDate { get; set; }
        [DisplayName("생성자")]
        public string CreateUser { get; set; }
        [DisplayName("수정일")]
        public DateTime UpdateDate { get; set; }
        [DisplayName("수정자")]
        public string UpdateUser { get; set; }

        /// <summary>
        /// Each Mapping entry pairs a column of this entity with one on the joined entity, so here
        /// CustCode matches Customer.CustCode.
        /// </summary>
        [EntityJoin(Mode = EntityJoinMode.Manual, IsAlwaysJoin = false, Mapping = new string[] { "CustCode = CustCode" })]
        public virtual PelneZa.Core.Model.BS.Customer CustomerItem { get; }
        /// <summary>
        /// DetailItems starts as an empty list rather than null.
        /// </summary>
        [EntityJoin(Mode = EntityJoinMode.Manual, IsAlwaysJoin = false, Mapping = new string[] { "SotID = SotID" })]
        public virtual List<ItemStockOutDetail> DetailItems { get; } = new List<ItemStockOutDetail>();
        [EntityJoin(Mode = EntityJoinMode.Manual, IsAlwaysJoin = false, Mapping = new string[] { "ComCode = CodeValue" })]
        public virtual PelneZa.Core.Model.BS.V_ComCodes ComCodeItem { get; }
        /// <summary>
        /// This join lists two pairs, matching this entity's DivCode against both CodeValue and
        /// DivCode on V_DivCodes.
        /// </summary>
        [EntityJoin(Mode = EntityJoinMode.Manual, IsAlwaysJoin = false, Mapping = new string[] { "DivCode = CodeValue", "DivCode = DivCode" })]
        public virtual PelneZa.Core.Model.BS.V_DivCodes DivCodeItem { get; }
    }
}
