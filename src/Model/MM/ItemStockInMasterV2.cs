/*
 * Maps the same MM.ItemStockInMaster table as ItemStockInMaster, with the same stored columns and
 * defaults but a lighter attribute set. Its joins give only IsAlwaysJoin and Mapping and leave
 * Mode and Columns unset. It drops the unmapped warehouse and customer-name properties, so FrDate,
 * ToDate and DisplayTitle are its only NotMapped properties.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.MM
{
    /// <summary>
    /// Table name and schema equal those of ItemStockInMaster, so a column change here must agree
    /// with that class and with the table.
    /// </summary>
    [Table("ItemStockInMaster", Schema = "MM")]
    public class ItemStockInMasterV2 : BaseEntity
    {
        /// <summary>
        /// Identity key assigned by the database; until then the property holds the long default of
        /// 0.
        /// </summary>
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity), DisplayName("입고아이디")] public long SinID { get; set; }
        [DisplayName("입고구분")] public string SinType { get; set; }
        [DisplayName("거래처")] public string CustCode { get; set; }
        [DisplayName("입고문서번호")] public string SinNo { get; set; }
        [DisplayName("입고일")] public DateTime? StockDate { get; set; }
        [DisplayName("매입적용일")] public DateTime? StDate { get; set; }
        [DisplayName("속성1")] public string SinAttr01 { get; set; }
        [DisplayName("속성2")] public string SinAttr02 { get; set; }
        [DisplayName("속성3")] public string SinAttr03 { get; set; }
        [DisplayName("속성4")] public string SinAttr04 { get; set; }
        [DisplayName("속성5")] public string SinAttr05 { get; set; }
        [DisplayName("속성6")] public string SinAttr06 { get; set; }
        [DisplayName("속성7")] public string SinAttr07 { get; set; }
        [DisplayName("속성8")] public string SinAttr08 { get; set; }
        [DisplayName("속성9")] public string SinAttr09 { get; set; }
        [DisplayName("속성10")] public string SinAttr10 { get; set; }
        /// <summary>
        /// FrDate, ToDate and DisplayTitle are unmapped, so they exist only on the object and are
        /// never written to the table.
        /// </summary>
        [NotMapped, DisplayName("시작일(입고일)")] public DateTime? FrDate { get; set; }
        [NotMapped, DisplayName("종료일(입고일)")] public DateTime? ToDate { get; set; }
        [DisplayName("출고일 / 업체"), NotMapped] public string DisplayTitle { get; set; }
        [DisplayName("회사")] public string ComCode { get; set; }
        [DisplayName("사업부")] public string DivCode { get; set; }
        /// <summary>
        /// Defaults for new rows whose value is null or empty: an empty string for Remark, 1 for
        /// IsUse and 0 for IsRemove.
        /// </summary>
        [DbValue(Value = "", ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true), DisplayName("비고")] public string Remark { get; set; }
        [DbValue(Value = 1, ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true), DisplayName("사용")] public bool? IsUse { get; set; }
        [DbValue(Value = 0, ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true), DisplayName("삭제")] public bool? IsRemove { get; set; }
        /// <summary>
        /// CreateDate and UpdateDate are non-nullable, unlike the date fields above, so an unset
        /// value is DateTime.MinValue rather than null.
        /// </summary>
        [DisplayName("생성일")] public DateTime CreateDate { get; set; }
        [DisplayName("생성자")] public string CreateUser { get; set; }
        [DisplayName("수정일")] public DateTime UpdateDate { get; set; }
        [DisplayName("수정자")] public string UpdateUser { get; set; }

        #region :: 조인 적용 관련...

        /// <summary>
        /// 거래처
        /// </summary>
        [EntityJoin(IsAlwaysJoin = true, Mapping = new string[]
        {
            "CustCode = CustCode"
        })]
        public virtual PelneZa.Core.Model.BS.Customer CustomerItem { get; set; }

        /// <summary>
        /// 회사
        /// </summary>
        [EntityJoin(IsAlwaysJoin = false, Mapping = new string[]
        {"ComCode = CodeValue"})]
        public virtual Core.Model.BS.V_ComCodes ComCodeItem { get; set; }

        /// <summary>
        /// 사업부
        /// </summary>
        [EntityJoin(IsAlwaysJoin = false, Mapping = new string[]
        {
            "DivCode = CodeValue",
            "DivCode = DivCode"
        })]
        public virtual Core.Model.BS.V_DivCodes DivCodeItem { get; set; }
        #endregion
    }
}
