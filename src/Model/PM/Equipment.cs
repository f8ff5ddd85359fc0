/*
 * Describes a piece of equipment as a row in the PM.Equipment table. The row holds an identity
 * key, company, division, work center, kind and group codes, ten generic attribute columns and
 * audit fields. Each code column is paired with a lookup navigation property, whose EntityJoin
 * attribute names the column pairs and filters used to fetch the matching code row. Properties
 * marked NotMapped hold order and item details that are not stored in the table.
 */
using PelneZa.Core.Model.BS;
using PelneZa.Core.Model.MM;
using PelneZa.Core.Model.PP;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.PM
{
	[Table("Equipment", Schema = "PM")]
	public class Equipment : BaseEntity
	{
		/// <summary>
		/// The database generates EquipID on insert, so a new Equipment has no meaningful ID until
		/// it is saved.
		/// </summary>
		[Key]
		[DatabaseGenerated(DatabaseGeneratedOption.Identity)]
		[DisplayName("설비아이디")]
		public long EquipID { get; set; }

		[DisplayName("회사")]
		public string ComCode { get; }

		[EntityJoin(Mapping = new[] { "ComCode = CodeValue" }, IsAlwaysJoin = false, Mode = EntityJoinMode.Auto)]
		public virtual V_ComCodes ComCodeItem { get; }

		[DisplayName("사업부")]
		public string DivCode { get; }

		/// <summary>
		/// Both mapping pairs use DivCode: one matches it against the target's CodeValue column,
		/// and the other against the target's DivCode column.
		/// </summary>
		[EntityJoin(Mapping = new[] { "DivCode = CodeValue", "DivCode = DivCode" }, IsAlwaysJoin = false, Mode = EntityJoinMode.Auto)]
		public virtual V_DivCodes DivCodeItem { get; }

		[DisplayName("설비관리코드")]
		public string EquipCode { get; }

		[DisplayName("설비명")]
		public string EquipName { get; set; }

		/// <summary>
		/// The DbValue arguments name NullOrEmpty, new records and an empty string; EquipGroupCode
		/// and Remark carry the same setting.
		/// </summary>
		[DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true, Value = "")]
		[DisplayName("설비분류")]
		public string EquipKindCode { get; }

		/// <summary>
		/// Besides matching EquipKindCode to CodeValue, this join requires the same DivCode and
		/// keeps only target rows in group T0120 whose IsUSE is 1. The other GroupCodeItem joins
		/// follow this pattern with their own group codes.
		/// </summary>
		[EntityJoin(Mapping = new[] { "EquipKindCode = CodeValue", "DivCode = DivCode" }, TargetFilter = "[AUTO].GROUPCODE = 'T0120' AND [AUTO].IsUSE = 1", Mode = EntityJoinMode.Auto)]
		public virtual GroupCodeItem EquipKindCodeItem { get; }

		[DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true, Value = "")]
		[DisplayName("설비그룹")]
		public string EquipGroupCode { get; }

		[EntityJoin(Mapping = new[] { "EquipGroupCode = CodeValue", "DivCode = DivCode" }, TargetFilter = "[AUTO].GROUPCODE = 'T0030' AND [AUTO].IsUSE = 1", Mode = EntityJoinMode.Auto)]
		public virtual GroupCodeItem EquipGroupCodeItem { get; }

		[DisplayName("작업장")]
		public string WcCode { get; }

		[EntityJoin(Mapping = new[] { "WcCode = CodeValue", "DivCode = DivCode" }, TargetFilter = "[AUTO].GROUPCODE = 'M0010' AND [AUTO].IsUSE = 1", Mode = EntityJoinMode.Auto)]
		public virtual GroupCodeItem WcCodeItem { get; }

		[DisplayName("품목코드")]
		public string ItemCode { get; }

		public long ItemID { get; }

		/// <summary>
		/// EquipAttr01 is the join column for both OrderRouteItem and OrderItem, though the two
		/// targets match it against different columns.
		/// </summary>
		[DisplayName("작업지시서 아이디")]//작업지시서 아이디
		public string EquipAttr01 { get; }

		[DisplayName("가동여부")]//가동여부
		public string EquipAttr02 { get; }

		[DisplayName("비가동 내용")]//비가동 내용
		public string EquipAttr03 { get; }

		[DisplayName("라우팅 작지문서번호")]//라우팅 작지문서번호
		public string EquipAttr04 { get; }

		[DisplayName("설비속성5")]
		public string EquipAttr05 { get; }

		[DisplayName("품목코드")]
		public string EquipAttr06 { get; }

		[DisplayName("공정 디테일 코드")]//공정 디테일 코드
		public string EquipAttr07 { get; }

		[DisplayName("세부공정")]//세부공정
		public string EquipAttr08 { get; }

		[DisplayName("설비속성9")]
		public string EquipAttr09 { get; }

		[DisplayName("설비속성10")]
		public string EquipAttr10 { get; }

		/// <summary>
		/// NotMapped keeps Entity Framework from mapping these properties to columns, so their
		/// values must be filled outside the table mapping.
		/// </summary>
		[DisplayName("작지ID")]
		[NotMapped]
		public string PodID { get; }

		[DisplayName("작업상태")]
		[NotMapped]
		public string PodAttr03 { get; }

		[DisplayName("작지번호")]
		[NotMapped]
		public string PodNo { get; }

		[DisplayName("지시수량")]
		[NotMapped]
		public decimal OrderQty { get; }

		[DisplayName("비가동내용")]
		[NotMapped]
		public string NonOpContent { get; }

		[DisplayName("지시일(시작)")]
		[NotMapped]
		public DateTime? FrDate { get; }

		[DisplayName("지시일(종료)")]
		[NotMapped]
		public DateTime? ToDate { get; }

		[DisplayName("품명")]
		[NotMapped]
		public string ItemName { get; }

		[DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true, Value = "")]
		[DisplayName("비고")]
		public string Remark { get; }

		/// <summary>
		/// Unlike the joins above, NonOpItem and NonOpContentItem match on the code column alone,
		/// without DivCode.
		/// </summary>
		[EntityJoin(Mapping = new[] { "EquipAttr02 = CodeValue" }, TargetFilter = "[AUTO].GROUPCODE = 'T0470' AND [AUTO].IsUSE = 1", Mode = EntityJoinMode.Auto)]
		public virtual GroupCodeItem NonOpItem { get; }

		[EntityJoin(Mapping = new[] { "EquipAttr03 = CodeValue" }, TargetFilter = "[AUTO].GROUPCODE = 'M0070' AND [AUTO].IsUSE = 1", Mode = EntityJoinMode.Auto)]
		public virtual GroupCodeItem NonOpContentItem { get; }

		/// <summary>
		/// These two order joins are marked Manual, while the lookup joins above are Auto.
		/// </summary>
		[EntityJoin(Mapping = new[] { "EquipAttr01 = ProdID" }, Mode = EntityJoinMode.Manual)]
		public virtual ProductRouteOrderDetail OrderRouteItem { get; }

		[EntityJoin(Mapping = new[] { "EquipAttr01 = PodID" }, Mode = EntityJoinMode.Manual)]
		public virtual ProductOrderDetail OrderItem { get; }

		/// <summary>
		/// Item has no EntityJoin attribute, unlike the other navigation properties.
		/// </summary>
		public virtual ItemMaster Item { get; }

		/// <summary>
		/// IsUse and IsRemove are nullable, and their DbValue attributes name 1 and 0 respectively.
		/// </summary>
		[DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true, Value = 1)]
		[DisplayName("사용")]
		public bool? IsUse { get; }

		[DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true, Value = 0)]
		[DisplayName("삭제")]
		public bool? IsRemove { get; }

		[DisplayName("생성일")]
		public DateTime CreateDate { get; }

		[DisplayName("생성자")]
		public string CreateUser { get; }

		[DisplayName("수정일")]
		public DateTime UpdateDate { get; }

		[DisplayName("수정자")]
		public string UpdateUser { get; }
	}
}
