using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.PM
{
	/// <summary>
	/// Maps to table PM.EquipFileUpload. The database assigns EquipUploadID as an identity value.
	/// On new records, the DbValue attributes fill Remark with "", IsUse with 1 and IsRemove with 0
	/// when they are null or empty. EquipCode is NotMapped, so it is neither read from nor written
	/// to this table.
	/// </summary>
	[Table("EquipFileUpload", Schema = "PM")]
	public class EquipFileUpload : BaseEntity
	{
		/// <summary>
		/// 업로드ID
		/// </summary>
		[Key]
		[DatabaseGenerated(DatabaseGeneratedOption.Identity)]
		[DisplayName("업로드ID")]
		public long EquipUploadID { get; }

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
		/// 파일ID
		/// </summary>
		[DisplayName("파일ID")]
		public long FileID { get; } 

		/// <summary>
		/// 검사일
		/// </summary>
		[DisplayName("검사일")]
		public DateTime? UploadFrDate { get; }

		/// <summary>
		/// 종료일
		/// </summary>
		[DisplayName("종료일")]
		public DateTime? UploadToDate { get; }

		/// <summary>
		/// 메인 작업자
		/// </summary>
		[DisplayName("메인 작업자")]
		public string MainWorker { get; }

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
		/// is joined only when both columns equal this record's DivCode.
		/// </summary>
		[EntityJoin(IsAlwaysJoin = false, Mapping = new string[] { "DivCode = CodeValue", "DivCode = DivCode" })]
		public virtual Core.Model.BS.V_DivCodes DivCodeItem { get; }

		/// <summary>
		/// Links to the equipment master by EquipID, with no extra target filter. EquipName is also
		/// stored on this row, so it can differ from the master's name.
		/// </summary>
		[EntityJoin(TargetFilter = "", Mapping = new string[] { "EquipID = EquipID" })]
		public virtual Equipment EquipmentItem { get; }


		/// <summary>
		/// The file link goes through this upload's own key, matched to TargetIdx, not through
		/// FileID. The TargetSystem filter limits matches to 'PM' rows, so file rows from other
		/// systems that share the same TargetIdx value are not picked up. The join is always
		/// applied, in auto mode.
		/// </summary>
		[EntityJoin(TargetFilter = "[AUTO].TargetSystem = 'PM'", IsAlwaysJoin = true, Mapping = new string[] { "EquipUploadID = TargetIdx" }, Mode = EntityJoinMode.Auto)]
		public virtual Core.Model.BS.FileContents FileContent { get; }

		/// <summary>
		/// 설비코드
		/// </summary>
		[DisplayName("설비코드")]
		[NotMapped]		
		public string EquipCode { get; }

	}
}
