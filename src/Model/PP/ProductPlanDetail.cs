using System;
using System.Collections.Generic;

using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

using Wavegram.RxControls.Data.Entity;
using PelneZa.Core.Model.MM;
using PelneZa.Core.Model.BS;
using PelneZa.Core.Model.SD;

namespace PelneZa.Core.Model.PP
{
    /// <summary>
    /// 설           명 : 생산계획상세 Model 클래스
    /// </summary>
    [Table("ProductPlanDetail", Schema = "PP")]
    public class ProductPlanDetail : BaseEntity
    {
        /// <summary>
        /// 생산계획상세아이디 : long
        /// </summary>
        [DisplayName("생산계획상세아이디")]
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public long PpdID { get; private set; }

        /// <summary>
        /// 생산계획아이디 : long
        /// </summary>
        [DisplayName("생산계획아이디")]        
        public long PpmID { get; private set; }

        /// <summary>
        /// 영업계획아이디 : Nullable<long>
        /// </summary>
        [DisplayName("영업계획아이디")]        
        public Nullable<long> SpdID { get; private set; }

        /// <summary>
        /// 생산계획상세번호 : string
        /// </summary>
        [DisplayName("생산계획상세번호")]        
        public string PpdNo { get; private set; }

        /// <summary>
        /// 생산계획일 : Nullable<DateTime>
        /// </summary>
        [DisplayName("생산계획일")]        
        public Nullable<DateTime> PpdFrDate { get; private set; }

        /// <summary>
        /// 상세계획항목 : bool
        /// </summary>        
        public bool IsPlanItem { get; private set; }
        


        /// <summary>
        /// 회사 : string<br />
        /// 설           명 : Join 시 MDM.V_FullComCode VIEW 참조
        /// </summary>
        [DisplayName("회사")]        
        public string ComCode { get; private set; }

        /// <summary>
        /// 사업부 : string<br />
        /// 설           명 : Join 시 MDM.V_FullDivCode VIEW 참조
        /// </summary>
        [DisplayName("사업부")]        
        public string DivCode { get; private set; }

        /// <summary>
        /// 품목아이디 : long
        /// </summary>
        [DisplayName("품목아이디")]        
        public long ItemID { get; private set; }

        /// <summary>
        /// 품목코드 : string<br />
        /// 설           명 : Join 시 MDM.V_ItemCode VIEW 참조
        /// </summary>
        [DisplayName("품목코드")]        
        public string ItemCode { get; private set; }

        /// <summary>
        /// 생산계획수량 : decimal
        /// </summary>
        [DisplayName("생산계획수량")]        
        public decimal PlanQty { get; private set; }
        
        /// <summary>
        /// 남은 계획수량 : decimal
        /// </summary>
        [DisplayName("남은 계획수량")]        
        public decimal PlanLeftQty { get; private set; }

        /// <summary>
        /// 작지수량 : decimal
        /// </summary>
        [DisplayName("작지수량")]        
        public decimal OrderQty { get; private set; }

        /// <summary>
        /// 작지 완료수량 : decimal
        /// </summary>
        [DisplayName("작지 완료수량")]        
        public decimal OrderProcQty { get; private set; }

        /// <summary>
        /// 진행중인 작지수량 : decimal
        /// </summary>
        [DisplayName("진행중인 작지수량")]        
        public decimal OrderLeftQty { get; private set; }

        /// <summary>
        /// 속성1 : string
        /// </summary>
        [DisplayName("속성1")]        
        public string PpdAttr01 { get; private set; }

        /// <summary>
        /// 속성2 : string
        /// </summary>
        [DisplayName("속성2")]        
        public string PpdAttr02 { get; private set; }

        /// <summary>
        /// 속성3 : string
        /// </summary>
        [DisplayName("속성3")]        
        public string PpdAttr03 { get; private set; }

        /// <summary>
        /// 속성4 : string
        /// </summary>
        [DisplayName("속성4")]        
        public string PpdAttr04 { get; private set; }

        /// <summary>
        /// 속성5 : string
        /// </summary>
        [DisplayName("속성5")]        
        public string PpdAttr05 { get; private set; }

        /// <summary>
        /// 속성6 : string
        /// </summary>
        [DisplayName("속성6")]        
        public string PpdAttr06 { get; private set; }

        /// <summary>
        /// 속성7 : string
        /// </summary>
        [DisplayName("속성7")]        
        public string PpdAttr07 { get; private set; }

        /// <summary>
        /// 속성8 : string
        /// </summary>
        [DisplayName("속성8")]        
        public string PpdAttr08 { get; private set; }

        /// <summary>
        /// 속성9 : string
        /// </summary>
        [DisplayName("속성9")]        
        public string PpdAttr09 { get; private set; }

        /// <summary>
        /// 속성10 : string
        /// </summary>
        [DisplayName("속성10")]        
        public string PpdAttr10 { get; private set; }

        /// <summary>
        /// 비고 : string
        /// </summary>
        [DisplayName("비고")]
        [DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true, Value = "")]
        public string Remark { get; private set; }

        /// <summary>
        /// 사용 : Nullable<bool>
        /// </summary>
        [DisplayName("사용")]
        [DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true, Value = 1)]
        public Nullable<bool> IsUse { get; private set; }

        /// <summary>
        /// 삭제 : Nullable<bool>
        /// </summary>
        [DisplayName("삭제")]
        [DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true, Value = 0)]
        public Nullable<bool> IsRemove { get; private set; }

        /// <summary>
        /// 생성일 : DateTime
        /// </summary>
        [DisplayName("생성일")]        
        public DateTime CreateDate { get; private set; }

        /// <summary>
        /// 생성자 : string
        /// </summary>
        [DisplayName("생성자")]        
        public string CreateUser { get; private set; }

        /// <summary>
        /// 수정일 : DateTime
        /// </summary>
        [DisplayName("수정일")]        
        public DateTime UpdateDate { get; private set; }

        /// <summary>
        /// 수정자 : string
        /// </summary>
        [DisplayName("수정자")]        
        public string UpdateUser { get; private set; }

        /// <summary>
        /// 거래처 : string<br />
        /// 설           명 : Join 시 MDM.V_CustCode VIEW 참조
        /// </summary>
        [DisplayName("거래처")]
        [NotMapped]
        public string CustCode { get; private set; }
        
        /// <summary>
        /// 현재고 : Nullable<decimal>
        /// </summary>
        [DisplayName("현재고")]
        [NotMapped]
        public Nullable<decimal> StockQty { get; private set; }

        /// <summary>
        /// 생산계획번호 : string<br />
        /// 설           명 : Join 시 MDM.V_ItemCode VIEW 참조
        /// </summary>
        [DisplayName("생산계획번호")]
        [NotMapped]
        public string MasterPpmNo { get; private set; }

        /// <summary>
        /// 생산구분 : string<br />
        /// 설           명 : Join 시 MDM.V_ItemCode VIEW 참조
        /// </summary>
        [DisplayName("생산구분")]
        [NotMapped]
        public string MasterPpmType { get; private set; }

        /// <summary>
        /// 계획상태 : string<br />
        /// 설           명 : Join 시 MDM.V_ItemCode VIEW 참조
        /// </summary>
        [DisplayName("계획상태")]
        [NotMapped]
        public string MasterPpmStatus { get; private set; }

        /// <summary>
        /// 시작일(생산계획일) : Nullable<DateTime>
        /// </summary>
        [NotMapped]
        [DisplayName("시작일(생산계획일)")]
        public Nullable<DateTime> FrDate { get; private set; }

        /// <summary>
        /// 종료일(생산계획일) : Nullable<DateTime>
        /// </summary>
        [NotMapped]
        [DisplayName("종료일(생산계획일)")]
        public Nullable<DateTime> ToDate { get; private set; }

        /// <summary>
        /// 제품군 : string<br />
        /// 설           명 : Join 시 MDM.V_ItemCode VIEW 참조
        /// </summary>
        [DisplayName("제품군")]
        [NotMapped]
        public string ItemAttr04 { get; private set; }


        /// <summary>
        /// 품목마스터 연결 객체
        /// </summary>
        [EntityJoin(IsAlwaysJoin = true, Mode = EntityJoinMode.Auto, Mapping = new[] { "ItemID = ItemID" })]
        public virtual ItemMaster Item { get; private set; }
         
        /// <summary>
        /// 생산계획마스터 연결 객체
        /// </summary>
        [EntityJoin(IsAlwaysJoin = true, Mode = EntityJoinMode.Auto, Mapping = new[] { "PpmID = PpmID" })]
        public virtual ProductPlanMaster PpmItem { get; private set; }

        /// <summary>
        /// 영업계획 연결 객체
        /// </summary>
        [EntityJoin(IsAlwaysJoin = true, Mapping = new[] { "SpdID = SpdID" })]
        public virtual ShipmentPlanDetail SpdItem { get; private set; }

        /// <summary>
        /// 회사코드 연결 객체
        /// </summary>
        [EntityJoin(IsAlwaysJoin = false, Mapping = new[] { "ComCode = CodeValue" })]
        public virtual V_ComCodes ComCodeItem { get; private set; }

        /// <summary>
        /// 사업부 연결 객체
        /// </summary>
        [EntityJoin(IsAlwaysJoin = false, Mapping = new[] { "DivCode = CodeValue", "DivCode = DivCode" })]
        public virtual V_DivCodes DivCodeItem { get; private set; }

        /// <summary>
        /// 등록상세품목 연결 객체
        /// </summary>
        public virtual IEnumerable<ProductPlanDetailRelItems> RelItems { get; set; }

        /// <summary>
        /// 생산계획마스터 + 상세계획수량 합친 값 (ModelView)
        /// </summary>
        public virtual ProductPlanDetial_ViewModel PlanDetail_ViewModel { get; private set; }
    }
}
