using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;
using PelneZa.Core.Model.MM;

namespace PelneZa.Core.Model.PP
{
    /// <summary>
    /// 품목별생산계획작업지시
    /// </summary>
    [Table(name: "ProductOrderScheduleOrder", Schema = "PP")]
    public class ProductOrderScheduleOrder : Wavegram.RxControls.Data.Entity.BaseEntity
    {
        /// <summary>작업지시순번</summary>
        /// <remarks>
        /// 키 : PosoID
        /// 타입 : Long
        /// 자동생성 : 자동생성(Identity)
        /// 널허용 : 아니오
        /// </remarks>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public Int64 PosoID { get; }

        /// <summary>마스터순번</summary>
        /// <remarks>
        /// 타입 : Long
        /// 자동생성 : 생성안함
        /// 널허용 : 아니오
        /// </remarks>
        public Int64 PosmID { get; }

        /// <summary>품목순번</summary>
        /// <remarks>
        /// 타입 : Long
        /// 자동생성 : 생성안함
        /// 널허용 : 예
        /// </remarks>
        public Int64? ItemID { get; }

        /// <summary>품목코드</summary>
        /// <remarks>
        /// 타입 : NVarChar
        /// 길이 : 40
        /// 자동생성 : 생성안함
        /// 널허용 : 예
        /// </remarks>
        public String ItemCode { get; }

        /// <summary>작업지시순번</summary>
        /// <remarks>
        /// 타입 : Long
        /// 자동생성 : 생성안함
        /// 널허용 : 예
        /// </remarks>
        public Int64? PomID { get; }

        /// <summary>작업지시번호</summary>
        /// <remarks>
        /// 타입 : NVarChar
        /// 길이 : 30
        /// 자동생성 : 생성안함
        /// 널허용 : 예
        /// </remarks>
        public String PomNo { get; }

        /// <summary>Day번호</summary>
        /// <remarks>
        /// 타입 : Int
        /// 자동생성 : 생성안함
        /// 널허용 : 아니오
        /// </remarks>
        public Int32 DayNo { get; }

        /// <summary>쉬프트코드</summary>
        /// <remarks>
        /// 타입 : NVarChar
        /// 길이 : 10
        /// 자동생성 : 생성안함
        /// 널허용 : 예
        /// </remarks>
        [System.ComponentModel.DisplayName("쉬프트")]
        public String ShiftCode { get; }

        /// <summary>공정코드</summary>
        /// <remarks>
        /// 타입 : NVarChar
        /// 길이 : 10
        /// 자동생성 : 생성안함
        /// 널허용 : 예
        /// </remarks>
        [System.ComponentModel.DisplayName("공정")]
        public String WcCode { get; }

        /// <summary>작업지시일</summary>
        /// <remarks>
        /// 타입 : DateTime
        /// 자동생성 : 생성안함
        /// 널허용 : 예
        /// </remarks>
        [System.ComponentModel.DisplayName("작업지시일")]
        public DateTime? OrderDate { get; }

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

        /// <summary>품목별생산계획마스터</summary>
        /// <remarks>
        /// 타입 : ProductOrderScheduleMaster
        /// 자동생성 : 생성안함
        /// 널허용 : 예
        /// </remarks>
        [EntityJoin(Mapping = new string[] { "PosmID = PosmID" })]
        public virtual ProductOrderScheduleMaster PosmItem { get; }

        /// <summary>품목</summary>
        /// <remarks>
        /// 타입 : ItemMaster
        /// 자동생성 : 생성안함
        /// 널허용 : 예
        /// </remarks>
        [EntityJoin(Mapping = new string[] { "ItemID = ItemID" })]
        public virtual ItemMaster Item { get; }

        /// <summary>작업지시</summary>
        /// <remarks>
        /// 타입 : ProductOrderMaster
        /// 자동생성 : 생성안함
        /// 널허용 : 예
        /// </remarks>
        [EntityJoin(Mapping = new string[] { "PomID = PomID" })]
        public virtual ProductOrderMaster PomItem { get; }
    }
}
