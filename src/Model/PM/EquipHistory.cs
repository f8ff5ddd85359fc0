/*
 * Maps one equipment history record to the PM.EquipHistory table: an identity key, the equipment
 * it belongs to, company and division codes, an optional start and end date, the handling text,
 * ten free attribute slots and audit fields. Every setter is private, so values can only be
 * assigned from inside the class. Remark, IsUse and IsRemove carry DbValue settings that pair the
 * null-or-empty option with new rows and the values "", 1 and 0. EntityJoin attributes describe
 * links to the company code view, the division code view (matched on two column pairs) and
 * Equipment, and only the first two set IsAlwaysJoin to false.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;
using PelneZa.Core.Model.BS;

namespace PelneZa.Core.Model.PM
{
    /// <summary>
    /// 설비이력 엔티티
    /// </summary>
    [Table("EquipHistory", Schema = "PM")]
    public class EquipHistory: BaseEntity
    {
        /// <summary>
        /// 설비이력
        /// </summary>
        [Key, DatabaseGenerated(databaseGeneratedOption: DatabaseGeneratedOption.Identity), DisplayName("설비이력")]
        public long EquipHisID { get; private set; }
        
        /// <summary>
        /// 설비관리코드
        /// </summary>
        [DisplayName("설비관리코드")]
        public long EquipID { get; private set; }
        
        /// <summary>
        /// 회사
        /// </summary>
        [DisplayName("회사")]
        public string ComCode { get; private set; }
        
        /// <summary>
        /// 사업부
        /// </summary>
        [DisplayName("사업부")]
        public string DivCode { get; private set; }
        
        /// <summary>
        /// 시작일자
        /// </summary>
        [DisplayName("시작일자")]
        public DateTime? EqFrDate { get; private set; }

        /// <summary>
        /// 종료일자
        /// </summary>
        [DisplayName("종료일자")]
        public DateTime? EqToDate { get; private set; }
        
        /// <summary>
        /// 처리내용
        /// </summary>
        [DisplayName("처리내용")]
        public string Contents { get; private set; }

        /// <summary>
        /// 설비속성1
        /// </summary>
        [DisplayName("설비속성1")]
        public string EquipAttr01 { get; private set; }
        /// <summary>
        /// 설비속성2
        /// </summary>
        [DisplayName("설비속성1")]
        public string EquipAttr02 { get; private set; }
        /// <summary>
        /// 설비속성3
        /// </summary>
        [DisplayName("설비속성3")]
        public string EquipAttr03 { get; private set; }
        /// <summary>
        /// 설비속성4
        /// </summary>
        [DisplayName("설비속성4")]
        public string EquipAttr04 { get; private set; }
        /// <summary>
        /// 설비속성5
        /// </summary>
        [DisplayName("설비속성5")]
        public string EquipAttr05 { get; private set; }
        /// <summary>
        /// 설비속성6
        /// </summary>
        [DisplayName("설비속성6")]
        public string EquipAttr06 { get; private set; }
        /// <summary>
        /// 설비속성7
        /// </summary>
        [DisplayName("설비속성7")]
        public string EquipAttr07 { get; private set; }
        /// <summary>
        /// 설비속성8
        /// </summary>
        [DisplayName("설비속성8")]
        public string EquipAttr08 { get; private set; }
        /// <summary>
        /// 설비속성9
        /// </summary>
        [DisplayName("설비속성9")]
        public string EquipAttr09 { get; private set; }
       /// <summary>
       /// 설비속성10
       /// </summary>
        [DisplayName("설비속성10")]
        public string EquipAttr10 { get; private set; }

        /// <summary>
        /// 비고
        /// </summary>
        [DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true, Value = "")]
        [DisplayName("비고")]
        public string Remark { get; private set; }

        /// <summary>
        /// 사용
        /// </summary>
        [DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true, Value = 1)]
        [DisplayName("사용")]
        public bool? IsUse { get; private set; }

        /// <summary>
        /// 삭제
        /// </summary>
        [DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true, Value = 0)]
        [DisplayName("삭제")]
        public bool? IsRemove { get; private set; }

        /// <summary>
        /// 생성일
        /// </summary>
        [DisplayName("생성일")]
        public DateTime CreateDate { get; private set; }

        /// <summary>
        /// 생성자
        /// </summary>
        [DisplayName("생성자")]
        public string CreateUser { get; private set; }

        /// <summary>
        /// 수정일
        /// </summary>
        [DisplayName("수정일")]
        public DateTime UpdateDate { get; private set; }

        /// <summary>
        /// 수정자
        /// </summary>
        [DisplayName("수정자")]
        public string UpdateUser { get; private set; }

        /// <summary>
        /// 회사
        /// </summary>
        [EntityJoin(Mapping = new string[] { "ComCode = CodeValue" }, IsAlwaysJoin = false)]
        public virtual V_ComCodes ComCodeItem { get; private set; }

        /// <summary>
        /// 사업부
        /// </summary>
        [EntityJoin(Mapping = new string[] { "DivCode = CodeValue", "DivCode = DivCode" }, IsAlwaysJoin = false)]
        public virtual V_DivCodes DivCodeItem { get; private set; }

        /// <summary>
        /// 설비기준정보
        /// </summary>
        [EntityJoin(Mapping = new string[] { "EquipID = EquipID" }, TargetFilter = "")]
        public virtual Equipment EquipmentItem { get; private set; }

        /// <summary>
        /// 설비명
        /// </summary>
        [NotMapped()]
        [DisplayName("설비명")]
        public string EquipName { get; private set; }

        /// <summary>
        /// EquipCode is a string, while the mapped EquipID is a long. NotMapped keeps EquipCode out
        /// of the table columns, so it is never read from or written to an EquipHistory column. It
        /// has the same display label as EquipID. Like EquipName, it holds a value only if
        /// something sets it outside the column mapping.
        /// </summary>
        [NotMapped()]
        [DisplayName("설비관리코드")]
        public string EquipCode { get; private set; }
    }
}
