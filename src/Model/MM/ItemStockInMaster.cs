/*
 * Describes one stock-in header row of the MM.ItemStockInMaster table as an entity deriving from
 * BaseEntity, pairing stored columns with unmapped display and filter properties. The class holds
 * only auto-properties, so its behavior lives in attributes. DataAnnotations decide the key and
 * what is persisted, DisplayName supplies captions, and DbValue names defaults. EntityJoin
 * declares which customer, company and division rows link by which columns and which of their
 * columns to take.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.MM
{
    [Table("ItemStockInMaster", Schema = "MM")]
    public class ItemStockInMaster : BaseEntity
    {
        /// <summary>
        /// Identity key assigned by the database, so a new instance holds the long default of 0
        /// until a value is set.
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
        /// FrDate and ToDate are NotMapped and never reach the table; their captions name them as
        /// start and end of the stock-in date, next to the stored StockDate.
        /// </summary>
        [NotMapped, DisplayName("시작일(입고일)")] public DateTime? FrDate { get; set; }
        [NotMapped, DisplayName("종료일(입고일)")] public DateTime? ToDate { get; set; }
        [DisplayName("출고일 / 업체"), NotMapped] public string DisplayTitle { get; set; }
        /// <summary>
        /// WhCode, WhCodeName and CustCodeName are also unmapped; CustCodeName matches a column
        /// name listed on the customer join below.
        /// </summary>
        [DisplayName("입고창고"), NotMapped] public string WhCode { get; set; }
        [DisplayName("입고창고명"), NotMapped] public string WhCodeName { get; set; }
        [DisplayName("거래처"), NotMapped] public string CustCodeName { get; set; }
        [DisplayName("회사")] public string ComCode { get; set; }
        [DisplayName("사업부")] public string DivCode { get; set; }
        /// <summary>
        /// DbValue on Remark, IsUse and IsRemove names an empty string, 1 and 0 respectively, with
        /// ApplyOption NullOrEmpty and IsNew true, tying those values to new rows whose property is
        /// null or empty.
        /// </summary>
        [DbValue(Value = "", ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true), DisplayName("비고")] public string Remark { get; set; }
        [DbValue(Value = 1, ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true), DisplayName("사용")] public bool? IsUse { get; set; }
        [DbValue(Value = 0, ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true), DisplayName("삭제")] public bool? IsRemove { get; set; }
        /// <summary>
        /// CreateDate and UpdateDate are non-nullable, so an instance whose dates are not filled in
        /// carries DateTime.MinValue instead of null.
        /// </summary>
        [DisplayName("생성일")] public DateTime CreateDate { get; set; }
        [DisplayName("생성자")] public string CreateUser { get; set; }
        [DisplayName("수정일")] public DateTime UpdateDate { get; set; }
        [DisplayName("수정자")] public string UpdateUser { get; set; }

        #region :: 참조 조인 엔터티 ::
        /// <summary>
        /// Always-joined customer link matching CustCode on both sides; of the four columns it
        /// lists, only CustCode and CustCodeName have properties on this class, while CustBiz09 and
        /// CustBiz10 have none.
        /// </summary>
        [EntityJoin(Mode = EntityJoinMode.Auto, IsAlwaysJoin = true, Columns = new string[]
        {
            "CustCode",
            "CustCodeName",
            "CustBiz09",
            "CustBiz10"
        }, Mapping = new string[]
        {
            "CustCode = CustCode"
        })]
        public virtual PelneZa.Core.Model.BS.Customer CustomerItem { get; set; }

        /// <summary>
        /// 회사
        /// </summary>
        [EntityJoin(Mode = EntityJoinMode.Auto, IsAlwaysJoin = false, Columns = new string[]
        {
            "CodeName",
            "CodeValue"
        }, Mapping = new string[]
        {
            "ComCode = CodeValue"
        })]
        public virtual Core.Model.BS.V_ComCodes ComCodeItem { get; set; }

        /// <summary>
        /// 사업부
        /// </summary>
        [EntityJoin(Mode = EntityJoinMode.Auto, IsAlwaysJoin = false, Columns = new string[]
        {
            "CodeName",
            "CodeValue"
        }, Mapping = new string[]
        {
            "DivCode = CodeValue",
            "DivCode = DivCode"
        })]
        public virtual Core.Model.BS.V_DivCodes DivCodeItem { get; set; }
        #endregion
    }
}
