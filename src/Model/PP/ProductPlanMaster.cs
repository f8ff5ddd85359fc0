/*
 * Describes a production plan header row in the PP.ProductPlanMaster table. It holds the customer,
 * plan number, date range, type, status, ten free attribute columns, company and division codes,
 * and audit fields. Every property except PlanItems, MainPlanItem and RelItems is get-only.
 * NotMapped properties carry values with no column in the table. EntityJoin attributes link the
 * row to code views and to the customer by matching key columns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;
using PelneZa.Core.Model.BS;

namespace PelneZa.Core.Model.PP
{
    [Table("ProductPlanMaster", Schema = "PP")]
    public class ProductPlanMaster : BaseEntity
    {
        /// <summary>
        /// Key with identity generation, so the database produces PpmID when a row is inserted.
        /// </summary>
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity), DisplayName("생산계획아이디")]
        public Int64 PpmID { get; }

        [DisplayName("거래처")]
        public String CustCode { get; }

        [DisplayName("생산계획번호")]
        public String PpmNo { get; }

        [DisplayName("생산계획일")]
        public DateTime? PpmFrDate { get; }

        [DisplayName("생산종료일")]
        public DateTime? PpmToDate { get; }

        [DisplayName("생산구분")]
        public String PpmType { get; }

        /// <summary>
        /// Unlike PpmID, which is Int64, this plan ID is typed as a string.
        /// </summary>
        [DisplayName("영업계획아이디")]
        public String SpmID { get; }

        [DisplayName("계획상태")]
        public String PpmStatus { get; }

        [DisplayName("BOM 생산계획 처리")]
        public String BomPlanTypeCode { get; }

        [DisplayName("속성1")]
        public String PpmAttr01 { get; }

        [DisplayName("속성2")]
        public String PpmAttr02 { get; }

        [DisplayName("속성3")]
        public String PpmAttr03 { get; }

        [DisplayName("속성4")]
        public String PpmAttr04 { get; }

        [DisplayName("속성5")]
        public String PpmAttr05 { get; }

        [DisplayName("속성6")]
        public String PpmAttr06 { get; }

        [DisplayName("속성7")]
        public String PpmAttr07 { get; }

        [DisplayName("속성8")]
        public String PpmAttr08 { get; }

        [DisplayName("속성9")]
        public String PpmAttr09 { get; }

        [DisplayName("속성10")]
        public String PpmAttr10 { get; }

        [DisplayName("회사")]
        public String ComCode { get; }

        [DisplayName("사업부")]
        public String DivCode { get; }

        /// <summary>
        /// DbValue pairs Remark with an empty string under ApplyOption NullOrEmpty and IsNew; IsUse
        /// and IsRemove follow the same pattern with true and false.
        /// </summary>
        [DbValue(Value = "", ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true), DisplayName("비고")]
        public String Remark { get; }

        [DbValue(Value = true, ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true), DisplayName("사용")]
        public Boolean? IsUse { get; }

        [DbValue(Value = false, ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true), DisplayName("삭제")]
        public Boolean? IsRemove { get; }

        [DisplayName("생성일")]
        public DateTime CreateDate { get; }

        [DisplayName("생성자")]
        public String CreateUser { get; }

        [DisplayName("수정일")]
        public DateTime UpdateDate { get; }

        [DisplayName("수정자")]
        public String UpdateUser { get; }

        /// <summary>
        /// FrDate and ToDate have no table column because of NotMapped; they are separate from the
        /// stored PpmFrDate and PpmToDate.
        /// </summary>
        [NotMapped, DisplayName("시작일")]
        public DateTime? FrDate { get; }

        [NotMapped, DisplayName("종료일")]
        public DateTime? ToDate { get; }

        /// <summary>
        /// ItemCode, PpmNowStatus and ItemAttr04 are also NotMapped, so they are not read from or
        /// written to this table.
        /// </summary>
        [DisplayName("품목코드"), NotMapped]
        public String ItemCode { get; }

        [DisplayName("현상태"), NotMapped]
        public String PpmNowStatus { get; }

        [DisplayName("제품군"), NotMapped]
        public String ItemAttr04 { get; }



        /// <summary>
        /// Matches ComCode to CodeValue in V_ComCodes; IsAlwaysJoin is false here.
        /// </summary>
        [EntityJoin(Mapping = new[] { "ComCode = CodeValue" }, IsAlwaysJoin = false)]
        public virtual V_ComCodes ComCodeItem { get; }

        /// <summary>
        /// Matches on two pairs, DivCode to CodeValue and DivCode to DivCode, so both must agree
        /// for a division row.
        /// </summary>
        [EntityJoin(Mapping = new[] { "DivCode = CodeValue", "DivCode = DivCode" }, IsAlwaysJoin = false)]
        public virtual V_DivCodes DivCodeItem { get; }
        
        /// <summary>
        /// The only join here with IsAlwaysJoin true and Mode Auto, pairing CustCode on both sides.
        /// </summary>
        [EntityJoin(Mapping = new[] { "CustCode = CustCode" }, IsAlwaysJoin = true, Mode = EntityJoinMode.Auto)]
        public virtual Customer CustomerItem { get; }

        /// <summary>
        /// Detail lines of the plan; unlike the join properties it has a setter and no EntityJoin
        /// attribute.
        /// </summary>
        public virtual IEnumerable<ProductPlanDetail> PlanItems { get; set; }

        /// <summary>
        /// A single detail item held apart from PlanItems and settable like the collections.
        /// </summary>
        public virtual ProductPlanDetail MainPlanItem { get; set; }

        
        /// <summary>
        /// Related detail items, settable and without an EntityJoin attribute.
        /// </summary>
        public virtual IEnumerable<ProductPlanDetailRelItems> RelItems { get; set; }        
    }
}
