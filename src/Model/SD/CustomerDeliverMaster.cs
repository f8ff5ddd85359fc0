using System;
using Wavegram.RxControls.Data.Entity;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using PelneZa.Core.Model.BS;

namespace PelneZa.Core.Model.SD  {

    /// <summary>
    /// 레이블 [CustomerDeliverMaster]
    /// </summary>
    /// <remarks>
    /// 개체명:[SD].[CustomerDeliverMaster]
    /// </remarks>
    [Table("CustomerDeliverMaster", Schema = "SD")]
    public class CustomerDeliverMaster : BaseEntity {

        #region [Properties]
        /// <summary>
        /// 식별번호
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public long CdmID { get; set; }

        /// <summary>
        /// 고객명세서번호 [고객명세서]
        /// </summary>
        public string CdmNo { get; set; }

        /// <summary>
        /// 납품일자 [납품일자]
        /// </summary>
        public DateTime? DeliverDate { get; set; }

        /// <summary>
        /// 거래처 [거래처]
        /// </summary>
        public string CustCode { get; set; }

        /// <summary>
        /// 진행상태 [진행상태]
        /// </summary>
        public string Status { get; set; }

        /// <summary>
        /// 완료여부 [완료여부]
        /// </summary>
        public bool IsCompleted { get; set; }

        /// <summary>
        /// 합계금액 [합계금액]
        /// </summary>
        public decimal TotalPrice { get; set; }

        /// <summary>
        /// 비고 [비고]
        /// </summary>
        public string CdmAttr01 { get; set; }

        /// <summary>
        /// 사업장 [CdmAttr02]
        /// </summary>
        public string CdmAttr02 { get; set; }

        /// <summary>
        /// 매출형태 [CdmAttr03]
        /// </summary>
        public string CdmAttr03 { get; set; }

        /// <summary>
        /// 공급가액 [CdmDeAttr01]
        /// </summary>
        public decimal CdmDeAttr01 { get; set; }

        /// <summary>
        /// 세액 [CdmDeAttr02]
        /// </summary>
        public decimal CdmDeAttr02 { get; set; }

        /// <summary>
        /// 총합계 [CdmDeAttr03]
        /// </summary>
        public decimal CdmDeAttr03 { get; set; }

        /// <summary>
        /// 입금완료여부 [CdmIsAttr01]
        /// </summary>
        public bool CdmIsAttr01 { get; set; }

        /// <summary>
        /// 계산서발행여부 [CdmIsAttr02]
        /// </summary>
        public bool CdmIsAttr02 { get; set; }

        /// <summary>
        /// 입력방식설정여부 [CdmIsAttr03]
        /// </summary>
        public bool CdmIsAttr03 { get; set; }

        /// <summary>
        /// 회사
        /// </summary>
        [DisplayName("회사")]
        public string ComCode { get; set; }

        /// <summary>
        /// 사업장
        /// </summary>
        [DisplayName("사업장")]
        public string DivCode { get; set; }

        /// <summary>
        /// 사용
        /// </summary>
        [DbValue( Value =1, IsNew=true, ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty)]
        [DisplayName("사용")]
        public bool? IsUse { get; set; }

        /// <summary>
        /// 삭제
        /// </summary>
        [DbValue( Value =0, IsNew=true, ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty)]
        [DisplayName("삭제")]
        public bool? IsRemove { get; set; }

        /// <summary>
        /// 생성일
        /// </summary>
        [DbValue(Value = "sql:getdate()", IsNew=true, IsUpdate=false, ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty)]
        [DisplayName("생성일")]
        public DateTime? CreateDate { get; set; }

        /// <summary>
        /// 생성자
        /// </summary>
        [DisplayName("생성자")]
        public string CreateUser { get; set; }

        /// <summary>
        /// 수정일
        /// </summary>
        [DbValue(Value = "sql:getdate()", IsNew=true, IsUpdate=true, ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty)]
        [DisplayName("수정일")]
        public DateTime? UpdateDate { get; set; }

        /// <summary>
        /// 수정자
        /// </summary>
        [DisplayName("수정자")]
        public string UpdateUser { get; set; }

        #endregion

        #region [EntityJoins]
        /// <summary>
        /// Detail lines are joined manually on CdmID, so they are not filled when the header is
        /// read; the caller has to load them into this list.
        /// </summary>
        [EntityJoin(Mode = EntityJoinMode.Manual, Mapping = new string[] { "CdmID = CdmID" })]
        public virtual List<CustomerDeliverDetail> DetailItems { get{ return detailItems; } }
        /// <summary>
        /// The list starts empty, never null, so a header without loaded details shows zero lines
        /// and code can iterate it without a null check.
        /// </summary>
        private List<CustomerDeliverDetail> detailItems = new List<CustomerDeliverDetail>();

        /// <summary>
        /// Only CustCode and CustCodeName are read from the customer, so the other members of
        /// CustCodeItem stay at their defaults after this join.
        /// </summary>
        [EntityJoin(Mode = EntityJoinMode.Manual, Mapping = new string[] { "CustCode = CustCode" }, Columns = new string[]{ "CustCode","CustCodeName" })]
        public virtual Customer CustCodeItem { get; }

        /// <summary>
        /// Status is matched to a code value in group C0100 of the same DivCode, and only codes
        /// with IsUSE = 1 count. If the status code is missing or no longer in use, the join finds
        /// nothing and CodeName stays empty. IsAlwaysJoin is false, so this join does not run on
        /// every query.
        /// </summary>
        [EntityJoin(Mode = EntityJoinMode.Auto, IsAlwaysJoin = false, Mapping = new string[] { "Status = CodeValue", "DivCode = DivCode" }, TargetFilter = "[AUTO].GROUPCODE = 'C0100' AND [AUTO].IsUSE = 1", Columns = new string[]{ "CodeName" })]
        public virtual GroupCodeItem StatusCodeItem { get; }

        #endregion

    }
    
}
