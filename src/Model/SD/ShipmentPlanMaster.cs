using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;
using PelneZa.Core.Model.BS;

namespace PelneZa.Core.Model.SD
{
    /// <summary>
    /// 영업계획마스터
    /// </summary>
    [Table("ShipmentPlanMaster", Schema = "SD")]
    public class ShipmentPlanMaster : BaseEntity
    {
        #region 테이블 컬럼

        /// <summary>
        /// 적용 계획 Key
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [DisplayName("영업계획아이디")]
        public long SmpID { get; }

        /// <summary>
        /// 회사
        /// </summary>
        [DisplayName("회사")]
        public string ComCode { get; set; }

        /// <summary>
        /// 사업부
        /// </summary>
        [DisplayName("사업부")]
        public string DivCode { get; set; }

        /// <summary>
        /// 거래처
        /// </summary>
        [DisplayName("거래처")]
        public string CustCode { get; set; }

        /// <summary>
        /// 거래처 아이디
        /// </summary>
        [DisplayName("거래처 아이디")]
        public long? CustCodeID { get; }
        /// <summary>
        /// 영업계획버전
        /// </summary>
        [DisplayName("버전")]
        public int SmpVer { get; set; }

        /// <summary>
        /// 판매번호
        /// </summary>
        [DisplayName("판매번호")]
        public string SmpNo { get; set; }

        /// <summary>
        /// 납품구분
        /// </summary>
        [DisplayName("납품구분")]
        public string SmpType { get; set; }

        /// <summary>
        /// 납품구분 명칭
        /// </summary>
        [NotMapped]
        [DisplayName("납품구분")]
        public string SmpTypeName { get; set; }

        /// <summary>
        /// 계획 상태
        /// </summary>
        [DisplayName("계획상태")]
        public string SmpStatus { get; set; }

        /// <summary>
        /// 계획 상태 명칭
        /// </summary>
        [NotMapped]
        [DisplayName("계획상태")]
        public string SmpStatusName { get; set; }

        /// <summary>
        /// 출하 예정일
        /// </summary>
        [DisplayName("출하예정일")]
        public DateTime? ShipDate { get; set; }

        /// <summary>
        /// 납기일
        /// </summary>
        [DisplayName("납기일")]
        public DateTime? DueDate { get; set; }

        /// <summary>
        /// 부가세 유형
        /// </summary>
        [DisplayName("부가세유형")]
        public string VatType { get; }

        /// <summary>
        /// 통화 유형
        /// </summary>
        [DisplayName("통화유형")]
        public string CurrencyCode { get; }

        /// <summary>
        /// 부가세
        /// </summary>
        [DisplayName("부가세")]
        public decimal VatCurPrice { get; }

        /// <summary>
        /// 공급가액
        /// </summary>
        [DisplayName("공급가액")]
        public decimal SupplyCurPirce { get; }

        /// <summary>
        /// 총금액
        /// </summary>
        [DisplayName("총금액")]
        public decimal TotalCurPrice { get; }

        /// <summary>
        /// 공급가액(원)
        /// </summary>
        [DisplayName("공급가액(원)")]
        public decimal SupplyWonCurPrice { get; }

        /// <summary>
        /// 부가세(원)
        /// </summary>
        [DisplayName("부가세(원)")]
        public decimal VatWonPrice { get; }

        /// <summary>
        /// 총금액(원)
        /// </summary>
        [DisplayName("총금액(원)")]
        public decimal TotalWonPrice { get; }

        /// <summary>
        /// 속성1
        /// </summary>
        [DisplayName("거래처담당자")]
        public string SmpAttr01 { get; }

        /// <summary>
        /// 속성2
        /// </summary>
        [DisplayName("거래처연락처")]
        public string SmpAttr02 { get; }

        /// <summary>
        /// 속성3
        /// </summary>
        [DisplayName("속성3")]
        public string SmpAttr03 { get; }

        /// <summary>
        /// 속성4
        /// </summary>
        [DisplayName("속성4")]
        public string SmpAttr04 { get; }

        /// <summary>
        /// 속성5
        /// </summary>
        [DisplayName("속성5")]
        public string SmpAttr05 { get; }

        /// <summary>
        /// 속성6
        /// </summary>
        [DisplayName("속성6")]
        public string SmpAttr06 { get; }

        /// <summary>
        /// 속성7
        /// </summary>
        [DisplayName("속성7")]
        public string SmpAttr07 { get; }

        /// <summary>
        /// 속성8
        /// </summary>
        [DisplayName("속성8")]
        public string SmpAttr08 { get; }

        /// <summary>
        /// 속성9
        /// </summary>
        [DisplayName("속성9")]
        public string SmpAttr09 { get; }

        /// <summary>
        /// 속성10
        /// </summary>
        [DisplayName("속성10")]
        public string SmpAttr10 { get; }


        /// <summary>
        /// 비고
        /// </summary>
        [DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true, Value = "")]
        [DisplayName("비고")]
        public string Remark { get; }

        /// <summary>
        /// 사용 여부
        /// </summary>
        [DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true, Value = 1)]
        [DisplayName("사용")]
        public bool? IsUse { get; set; }

        /// <summary>
        /// 삭제 여부
        /// </summary>
        [DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true, Value = 0)]
        [DisplayName("삭제")]
        public bool? IsRemove { get; set; }

        /// <summary>
        /// 생성일
        /// </summary>
        [DisplayName("생성일")]
        public DateTime CreateDate { get; set; }

        /// <summary>
        /// 생성자
        /// </summary>
        [DisplayName("생성자")]
        public string CreateUser { get; set; }
        
        /// <summary>
        /// 수정일
        /// </summary>
        [DisplayName("수정일")]
        public DateTime UpdateDate { get; set; }
        
        /// <summary>
        /// 수정자
        /// </summary>
        [DisplayName("수정자")]
        public string UpdateUser { get; set; }
        #endregion

        #region 매핑 정보
       
        /// <summary>
        /// 시작일
        /// </summary>
        [NotMapped]
        [DisplayName("시작일")]
        public DateTime? FrDate { get; }

        /// <summary>
        /// 종료일
        /// </summary>
        [NotMapped]
        [DisplayName("종료일")]
        public DateTime? ToDate { get; }

        /// <summary>
        /// 출하예정일/납기일 구분
        /// </summary>
        [NotMapped]
        [DisplayName("검색날짜구분")]
        public string DateType { get; }
        #endregion

        #region ViewProperty

        /// <summary>
        /// 출하예정일
        /// </summary>
        [NotMapped]
        [DisplayName("출하예정일")]
        public string ShipDateString { get; set; }

        /// <summary>
        /// 납기일
        /// </summary>
        [NotMapped]
        [DisplayName("납기일")]
        public string DueDateString { get; set; }

        #endregion

        /// <summary>
        /// 계획 상세 리스트
        /// </summary>
        public virtual IEnumerable<ShipmentPlanDetail> PlanItems { get; set;  }

        /// <summary>
        /// 품목코드
        /// </summary>
        [DisplayName("품목코드")]
        [NotMapped]
        public string ItemCode { get;  }

        /// <summary>
        /// 아이템 아이디
        /// </summary>
        [DisplayName("아이템아이디")]
        [NotMapped]
        public long ItemID { get; }

        /// <summary>
        /// 제품군
        /// </summary>
        [DisplayName("제품군")]
        [NotMapped]
        public string ItemAttr04 { get; }

        /// <summary>
        /// 회사 정보
        /// </summary>
        [EntityJoin(Mapping = new[] { "ComCode = CodeValue" }, IsAlwaysJoin = false)]
        public virtual V_ComCodes ComCodeItem { get; }

        /// <summary>
        /// 사업부 정보
        /// </summary>
        [EntityJoin(Mapping = new[] { "DivCode = CodeValue", "DivCode = DivCode" }, IsAlwaysJoin = false)]
        public virtual V_DivCodes DivCodeItem { get; }

        /// <summary>
        /// 거래처 정보
        /// </summary>
        [EntityJoin(Mapping = new[] { "CustCode = CustCode" }, IsAlwaysJoin = true)]
        public virtual Customer CustomerItem { get; }

        /// <summary>
        /// 계획상태 정보
        /// </summary>
        [EntityJoin(Mapping = new[] { "SmpStatus = CodeValue" }, TargetFilter = "[AUTO].GROUPCODE = 'T0140' AND [AUTO].IsUSE = 1", IsAlwaysJoin = true)]
        public virtual GroupCodeItem SmpStatusItem { get; }
        
        /// <summary>
        /// 납품구분 정보
        /// </summary>
        [EntityJoin(Mapping = new[] { "SmpType = CodeValue" }, TargetFilter = "[AUTO].GROUPCODE = 'T0130' AND [AUTO].IsUSE = 1", IsAlwaysJoin = true)]
        public virtual GroupCodeItem SmpTypeItem { get; }

        /// <summary>
        /// 현상태
        /// </summary>
        [DisplayName("현상태")]
        [NotMapped]
        public string SmpNowStatus { get;  }
    }
}
