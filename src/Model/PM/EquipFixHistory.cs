using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.PM
{
	/// <summary>
	/// Maps to table PM.EquipFixHistory, one row per repair entry for a piece of equipment. The
	/// database assigns EquipFixHisID as an identity value. On new records, the DbValue attributes
	/// fill Remark with "", IsUse with 1 and IsRemove with 0 when they are null or empty. FxFrDate
	/// and FxToDate are nullable, so a repair period may be open or unset.
	/// </summary>
	[Table("EquipFixHistory", Schema = "PM")]
	public class EquipFixHistory : BaseEntity
	{
		/// <summary>
		/// 설비정비이력
		/// </summary>
		[Key]
		[DatabaseGenerated(DatabaseGeneratedOption.Identity)]
		[DisplayName("설비정비이력")]
		public long EquipFixHisID { get; }

		/// <summary>
		/// 설비관리코드
		/// </summary>
		[DisplayName("설비관리코드")]
		public long EquipID { get; } 

		/// <summary>
		/// 회사
		/// </summary>
		[DisplayName("회사")]
		public string ComCode { get; }

		/// <summary>
		/// 사업부
		/// </summary>
		[DisplayName("사업부")]
		public string DivCode { get; }

		/// <summary>
		/// 설비명
		/// </summary>
		[DisplayName("설비명")]
		public string EquipName { get; }

		/// <summary>
		/// 작업장
		/// </summary>
		[DisplayName("작업장")]
		public string WcCode { get; }

		/// <summary>
		/// 거래처
		/// </summary>
		[DisplayName("거래처")]
		public string CustCode { get; }

		/// <summary>
		/// 정비구분
		/// </summary>
		[DisplayName("정비구분")]
		public string FixType { get; }

		/// <summary>
		/// 장비이력명
		/// </summary>
		[DisplayName("장비이력명")]
		public string EquipHisName { get; }

		/// <summary>
		/// 고장계통
		/// </summary>
		[DisplayName("고장계통")]
		public string ErrorCause { get; }

		/// <summary>
		/// 고장현상
		/// </summary>
		[DisplayName("고장현상")]
		public string Error { get; }

		/// <summary>
		/// 조치구분
		/// </summary>
		[DisplayName("조치구분")]
		public string RepairType { get; }

		/// <summary>
		/// 수리내역
		/// </summary>
		[DisplayName("수리내역")]
		public string Fix { get; }

		/// <summary>
		/// 시작일
		/// </summary>
		[DisplayName("시작일")]
		public DateTime? FxFrDate { get; }

		/// <summary>
		/// 종료일
		/// </summary>
		[DisplayName("종료일")]
		public DateTime? FxToDate { get; }

		/// <summary>
		/// 메인 작업자
		/// </summary>
		[DisplayName("메인 작업자")]
		public string MainWorker { get; }

		/// <summary>
		/// 서브 작업자
		/// </summary>
		[DisplayName("서브 작업자")]
		public string SubWorker { get; }

		/// <summary>
		/// 설비속성1
		/// </summary>
		[DisplayName("설비속성1")]
		public string EquipAttr01 { get; }

		/// <summary>
		/// 설비속성1
		/// </summary>
		[DisplayName("설비속성1")]
		public string EquipAttr02 { get; }

		/// <summary>
		/// 설비속성3
		/// </summary>
		[DisplayName("설비속성3")]
		public string EquipAttr03 { get; }

		/// <summary>
		/// 설비속성4
		/// </summary>
		[DisplayName("설비속성4")]
		public string EquipAttr04 { get; }

		/// <summary>
		/// 설비속성5
		/// </summary>
		[DisplayName("설비속성5")]
		public string EquipAttr05 { get; }

		/// <summary>
		/// 설비속성6
		/// </summary>
		[DisplayName("설비속성6")]
		public string EquipAttr06 { get; }

		/// <summary>
		/// 설비속성7
		/// </summary>
		[DisplayName("설비속성7")]
		public string EquipAttr07 { get; }

		/// <summary>
		/// 설비속성8
		/// </summary>
		[DisplayName("설비속성8")]
		public string EquipAttr08 { get; }

		/// <summary>
		/// 설비속성9
		/// </summary>
		[DisplayName("설비속성9")]
		public string EquipAttr09 { get; }

		/// <summary>
		/// 설비속성10
		/// </summary>
		[DisplayName("설비속성10")]
		public string EquipAttr10 { get; }

		/// <summary>
		/// 비고
		/// </summary>
		[DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, Value = "", IsNew = true)]
		[DisplayName("비고")]
		public string Remark { get; }

		/// <summary>
		/// 사용
		/// </summary>
		[DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, Value = 1, IsNew = true)]
		[DisplayName("사용")]
		public bool? IsUse { get; }

		/// <summary>
		/// 삭제
		/// </summary>
		[DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, Value = 0, IsNew = true)]
		[DisplayName("삭제")]
		public bool? IsRemove { get; }

		/// <summary>
		/// 생성일
		/// </summary>
		[DisplayName("생성일")]
		public DateTime CreateDate { get; }

		/// <summary>
		/// 생성자
		/// </summary>
		[DisplayName("생성자")]
		public string CreateUser { get; }

		/// <summary>
		/// 수정일
		/// </summary>
		[DisplayName("수정일")]
		public DateTime UpdateDate { get; }

		/// <summary>
		/// 수정자
		/// </summary>
		[DisplayName("수정자")]
		public string UpdateUser { get; }


		/// <summary>
		/// This is an optional join. ComCode is matched to CodeValue in the company code view and
		/// is only joined when requested.
		/// </summary>
		[EntityJoin(IsAlwaysJoin = false, Mapping = new string[] { "ComCode = CodeValue" })]
		public virtual Core.Model.BS.V_ComCodes ComCodeItem { get; }

		/// <summary>
		/// DivCode is matched against both CodeValue and DivCode in the division view. A view row
		/// is joined only when both equal this record's DivCode. The join runs only on request.
		/// </summary>
		[EntityJoin(IsAlwaysJoin = false, Mapping = new string[] { "DivCode = CodeValue", "DivCode = DivCode" })]
		public virtual Core.Model.BS.V_DivCodes DivCodeItem { get; }

		/// <summary>
		/// Links to the equipment master by EquipID, with no extra target filter. The copied
		/// EquipName on this row is kept separately from the master record.
		/// </summary>
		[EntityJoin(TargetFilter = "", Mapping = new string[] { "EquipID = EquipID" })]
		public virtual Equipment EquipmentItem { get; }


		/// <summary>
		/// The customer is always joined, by matching CustCode to CustCode, so every query on this
		/// entity brings in customer data. A CustCode with no matching customer still depends on
		/// how the join mode treats missing rows.
		/// </summary>
		[EntityJoin(IsAlwaysJoin = true, Mapping = new string[] { "CustCode = CustCode" })]
		public virtual Core.Model.BS.Customer CustomerItem { get; }

	}
}
