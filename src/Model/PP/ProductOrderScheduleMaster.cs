using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;
using PelneZa.Core.Model.BS;
using PelneZa.Core.Model.MM;

namespace PelneZa.Core.Model.PP
{
    /// <summary>
    /// 품목별생산계획마스터
    /// </summary>
    [Table(name: "ProductOrderScheduleMaster", Schema = "PP")]
    public class ProductOrderScheduleMaster : Wavegram.RxControls.Data.Entity.BaseEntity
    {
        /// <summary>마스터순번</summary>
        /// <remarks>
        /// 키 : PosmID
        /// 타입 : Long
        /// 자동생성 : 자동생성(Identity)
        /// 널허용 : 아니오
        /// </remarks>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public Int64 PosmID { get; }

        /// <summary>생산계획순번</summary>
        /// <remarks>
        /// 타입 : Long
        /// 자동생성 : 생성안함
        /// 널허용 : 예
        /// </remarks>
        [System.ComponentModel.DisplayName("생산계획")]
        public Int64 PpdID { get; }

        /// <summary>품목순번</summary>
        /// <remarks>
        /// 타입 : Long
        /// 자동생성 : 생성안함
        /// 널허용 : 예
        /// </remarks>
        public Int64 ItemID { get; }

        /// <summary>품목코드</summary>
        /// <remarks>
        /// 타입 : NVarChar
        /// 길이 : 40
        /// 자동생성 : 생성안함
        /// 널허용 : 예
        /// </remarks>
        [System.ComponentModel.DisplayName("품목코드")]
        public String ItemCode { get; }

        /// <summary>회사코드</summary>
        /// <remarks>
        /// 타입 : NVarChar
        /// 길이 : 10
        /// 자동생성 : 생성안함
        /// 널허용 : 아니오
        /// </remarks>
        [System.ComponentModel.DisplayName("회사")]
        public String ComCode { get; }

        /// <summary>사업부코드</summary>
        /// <remarks>
        /// 타입 : NVarChar
        /// 길이 : 10
        /// 자동생성 : 생성안함
        /// 널허용 : 아니오
        /// </remarks>
        [System.ComponentModel.DisplayName("사업부")]
        public String DivCode { get; }

        /// <summary>작업장</summary>
        /// <remarks>
        /// 타입 : NVarChar
        /// 길이 : 10
        /// 자동생성 : 생성안함
        /// 널허용 : 예
        /// </remarks>
        [System.ComponentModel.DisplayName("작업장")]
        public String WcCode { get; }

        /// <summary>시작일</summary>
        /// <remarks>
        /// 타입 : DateTime
        /// 자동생성 : 생성안함
        /// 널허용 : 아니오
        /// </remarks>
        [System.ComponentModel.DisplayName("시작일")]
        public DateTime FrDate { get; }

        /// <summary>종료일</summary>
        /// <remarks>
        /// 타입 : DateTime
        /// 자동생성 : 생성안함
        /// 널허용 : 아니오
        /// </remarks>
        [System.ComponentModel.DisplayName("종료일")]
        public DateTime ToDate { get; }

        /// <summary>비고</summary>
        /// <remarks>
        /// 타입 : NVarChar
        /// 길이 : 500
        /// 자동생성 : 생성안함
        /// 널허용 : 예
        /// </remarks>
        [System.ComponentModel.DisplayName("비고")]
        [DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true, Value = "")]
        public String Remark { get; }

        /// <summary>사용여부</summary>
        /// <remarks>
        /// 타입 : Boolean
        /// 자동생성 : 생성안함
        /// 널허용 : 예
        /// </remarks>
        [System.ComponentModel.DisplayName("사용")]
        [DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true, Value = 1)]
        public Boolean? IsUse { get; }

        /// <summary>삭제여부</summary>
        /// <remarks>
        /// 타입 : Boolean
        /// 자동생성 : 생성안함
        /// 널허용 : 예
        /// </remarks>
        [System.ComponentModel.DisplayName("삭제")]
        [DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true, Value = 0)]
        public Boolean? IsRemove { get; }

        /// <summary>생성일시</summary>
        /// <remarks>
        /// 타입 : DateTime
        /// 자동생성 : 생성안함
        /// 널허용 : 아니오
        /// </remarks>
        [System.ComponentModel.DisplayName("생성일")]
        public DateTime CreateDate { get; }

        /// <summary>생성자</summary>
        /// <remarks>
        /// 타입 : NVarChar
        /// 길이 : 20
        /// 자동생성 : 생성안함
        /// 널허용 : 예
        /// </remarks>
        [System.ComponentModel.DisplayName("생성자")]
        public String CreateUser { get; }

        /// <summary>수정일시</summary>
        /// <remarks>
        /// 타입 : DateTime
        /// 자동생성 : 생성안함
        /// 널허용 : 아니오
        /// </remarks>
        [System.ComponentModel.DisplayName("수정일")]
        public DateTime UpdateDate { get; }

        /// <summary>수정자</summary>
        /// <remarks>
        /// 타입 : NVarChar
        /// 길이 : 20
        /// 자동생성 : 생성안함
        /// 널허용 : 예
        /// </remarks>
        [System.ComponentModel.DisplayName("수정자")]
        public String UpdateUser { get; }

        /// <summary>품목</summary>
        /// <remarks>
        /// 타입 : ItemMaster
        /// 자동생성 : 생성안함
        /// 널허용 : 예
        /// </remarks>
        [EntityJoin(Mode = EntityJoinMode.Auto, Mapping = new string[] { "ItemID = ItemID" }, IsAlwaysJoin = true)]
        public virtual ItemMaster Item { get; }

        /// <summary>작업장품목</summary>
        /// <remarks>
        /// 타입 : GroupCodeItem
        /// 자동생성 : 생성안함
        /// 널허용 : 예
        /// </remarks>
        [EntityJoin(Mode = EntityJoinMode.Auto, Mapping = new string[] { "WcCode = CodeValue" }, IsAlwaysJoin = true,
            TargetFilter = "[AUTO].GroupCode = 'M0010' AND [AUTO].IsUSE = 1")]
        public virtual GroupCodeItem WcCodeItem { get; }

        /// <summary>생산계획상세</summary>
        /// <remarks>
        /// 타입 : ProductPlanDetail
        /// 자동생성 : 생성안함
        /// 널허용 : 예
        /// </remarks>

        [EntityJoin(Mode = EntityJoinMode.Auto, Mapping = new string[] { "PpdID = PpdID" }, IsAlwaysJoin = true)]
        public virtual ProductPlanDetail PpdItem { get; }
    }
}
