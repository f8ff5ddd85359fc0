/*
 * Models one claim row of the SD.ClaimMaster table as an entity derived from BaseEntity. It holds
 * the claim data (receipt and item ids, item code, customer code, claim and ship dates, patient
 * name, remark, dental-fault flag and five attribute slots), the shared company, site, use, remove
 * and audit columns, and two joined objects. Every property is get-only; the only values set in
 * this class are the initializers on IsDentalFault and ClmAttr01 (false) and on CustomerItem (a
 * new Customer). FrDate and ToDate carry NotMapped, so they belong to the object but are not
 * columns of the table.
 */
namespace PelneZa.Core.Model.SD
{
    using Newtonsoft.Json;
    using System;
    using System.ComponentModel;
    using System.Data.Common;
    using Wavegram.RxControls.Data;
    using Wavegram.RxControls.Data.Entity;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using PelneZa.Core.Model.MM;
    using PelneZa.Core.Model.BS;
    using PelneZa.Core.Model.PP;
    /// <summary>
    /// Maps the class to table ClaimMaster in schema SD; ClmID is the key and is generated by the
    /// database as an identity, so a new row's id comes from the database and not from the entity.
    /// The DbValue attributes declare values for null-or-empty cases: on a new row CustCode gets an
    /// empty string, IsUse 1, IsRemove 0, and CreateDate and UpdateDate the "sql:getdate()" value,
    /// with IsUpdate true only on UpdateDate and false on CreateDate; ClmAttr01 declares 0 with
    /// IsNew false. Item joins on ItemID and CustomerItem on CustCode, both always joined in auto
    /// mode; Item starts null while CustomerItem starts as an empty Customer.
    /// </summary>
    [Table("ClaimMaster", Schema="SD")]
    public class ClaimMaster : BaseEntity
    {
        #region 클래임 (ClaimMaster)	
        /// <summary>
        /// 클레임 아이디 
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [DisplayName("클레임 마스터 아이디")]
        public long ClmID { get; }

        /// <summary>
        /// 접수번호 아이디
        /// </summary>
        [DisplayName("접수증마스터아이디")]
        public long IrmID { get; }

        /// <summary>
        /// 품목 아이디
        /// </summary>
        [DisplayName("품목아이디")]
        public long ItemID { get; }
        
        /// <summary>
        /// 기공품목 
        /// </summary>
        [DisplayName("기공품목")]
        public string ItemCode { get; }


        /// <summary>
        /// 거래처 
        /// </summary>
        [DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true, Value = "")]
        [DisplayName("거래처")]
        public string? CustCode { get; }

        /// <summary>
        /// 클레임 접수일 
        /// </summary>
        [DisplayName("클레임 접수일")]
        public DateTime? ClaimDate { get; } 

        /// <summary>
        /// 납품일 
        /// </summary>
        [DisplayName("납품일")]
        public DateTime? ShipDate { get; }

        /// <summary>
        /// 환자이름 
        /// </summary>
        [DisplayName("환자이름")]
        public string? TargetName { get; }

        /// <summary>
        /// 클레임 내용 
        /// </summary>
        [DisplayName("클레임 내용")]
        public string? Remark { get; }

        /// <summary>
        /// 치과 과실여부 
        /// </summary>
        [DisplayName("치과 과실 여부")]
        public bool IsDentalFault { get; } = false;

        /// <summary>
        /// 재작업여부 
        /// </summary>
        [DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = false, Value = 0)]
        [DisplayName("재작업여부")]
        public bool ClmAttr01 { get; }  = false;

        /// <summary>
        /// 속성2 
        /// </summary>
        [DisplayName("속성2")]
        public string? ClmAttr02 { get; }

        /// <summary>
        /// 속성3 
        /// </summary>
        [DisplayName("속성3")]
        public string? ClmAttr03 { get; }

        /// <summary>
        /// 속성4 
        /// </summary>
        [DisplayName("속성4")]
        public string? ClmAttr04 { get; }

        /// <summary>
        /// 속성5 
        /// </summary>
        [DisplayName("속성5")]
        public string? ClmAttr05 { get; }
        #endregion 클레임

        #region 공통필드
        /// <summary>
        /// 회사코드
        /// </summary>
        [DisplayName("회사")]
        public string? ComCode { get; }

        /// <summary>
        /// 사업장
        /// </summary>
        [DisplayName("사업장")]
        public string? DivCode { get; }

        /// <summary>
        /// 사용여부
        /// </summary>
        [DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true, Value = 1)]
        [DisplayName("사용")]
        public bool? IsUse { get; }

        /// <summary>
        ///  삭제여부
        /// </summary>
        [DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true, Value = 0)]
        [DisplayName("삭제")]
        public bool? IsRemove { get; }

        /// <summary>
        /// 생성일
        /// </summary>
        [DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true, IsUpdate = false, Value = "sql:getdate()")]
        [DisplayName("생성일")]
        public DateTime? CreateDate { get; }

        /// <summary>
        /// 생성자
        /// </summary>
        [DisplayName("생성자")]
        public string? CreateUser { get; }

        /// <summary>
        /// 수정일
        /// </summary>
        [DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true, IsUpdate = true, Value = "sql:getdate()")]
        [DisplayName("수정일")]
        public DateTime? UpdateDate { get; }

        /// <summary>
        /// 수정자
        /// </summary>
        [DisplayName("수정자")]
        public string? UpdateUser { get; }

        /// <summary>
        /// 시작일
        /// </summary>
        [DisplayName("시작일")]
        [NotMapped]
        public DateTime? FrDate { get; }

        /// <summary>
        /// 종료일
        /// </summary>
        [DisplayName("종료일")]
        [NotMapped]
        public DateTime? ToDate { get; }
        #endregion 공통필드

        #region FK Object
        /// <summary>
        /// Item 품목
        /// </summary>
        [EntityJoin(Mapping = new[] { "ItemID = ItemID" }, IsAlwaysJoin = true, Mode = EntityJoinMode.Auto)]
        public virtual ItemMaster? Item { get; }

        /// <summary>
        /// Customer 거래처
        /// </summary>
        [EntityJoin(Mapping = new[] { "CustCode = CustCode" }, IsAlwaysJoin = true, Mode = EntityJoinMode.Auto)]
        public virtual Customer? CustomerItem { get; } = new Customer();
        #endregion FK Object
    }
}
