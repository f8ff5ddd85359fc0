using Wavegram.RxControls.Data.Entity;
using PelneZa.Core.Model.BS;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System;
using PelneZa.Core.Model.MM;

namespace PelneZa.Core.Model.PP;

/// <summary>
/// Maps to PP.ProductRawMaterialMaster. Properties marked NotMapped have no column and are only
/// filled in memory for display or filtering.
/// </summary>
[Table("ProductRawMaterialMaster", Schema = "PP")]
public class ProductRawMaterialMaster : BaseEntity
{
    /// <summary>
    /// 생산실적 아이디
    /// </summary>
    [DisplayName("생산실적 아이디")]
    [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)]
    public long PrmmID { get; }

    /// <summary>
    /// 생산실적 문서번호
    /// </summary>
    [DisplayName("생산실적 문서번호")]
    public string PrmmNo { get; set; }

    /// <summary>
    /// 생산기준일
    /// </summary>
    [DisplayName("생산기준일")]
    public DateTime? ResultDate { get; set; }

    /// <summary>
    /// Key of the raw material item. The Item join matches it against ItemMaster.ItemID.
    /// </summary>
    public long RawMaterialItemID { get; set; }

    /// <summary>
    /// 품목코드
    /// </summary>
    [DisplayName("품목코드")]
    public string RawMaterialItemCode { get; }

    /// <summary>
    /// 수량
    /// </summary>
    [DisplayName("수량")]
    public decimal RawMaterialItemQty { get; set; }

    /// <summary>
    /// 중량
    /// </summary>
    [DisplayName("중량")]
    public decimal RawMaterialItemWeight { get; }

    /// <summary>
    /// 로스 중량
    /// </summary>
    [DisplayName("로스 중량")]
    public decimal LossWeight { get; }

    /// <summary>
    /// 로스율
    /// </summary>
    [DisplayName("로스율")]
    public decimal LossRate { get; }

    /// <summary>
    /// 돈목뼈20Kg
    /// </summary>
    [DisplayName("돈목뼈20Kg")]
    [NotMapped]
    public decimal Neck2000 { get; }

    /// <summary>
    /// 돈목뼈15Kg
    /// </summary>
    [DisplayName("돈목뼈15Kg")]
    [NotMapped]
    public decimal Neck1500 { get; }

    /// <summary>
    /// 돈목뼈16.72Kg
    /// </summary>
    [DisplayName("돈목뼈16.72Kg")]
    [NotMapped]
    public decimal Neck1672 { get; }

    /// <summary>
    /// 돈목뼈16.52Kg
    /// </summary>
    [DisplayName("돈목뼈16.52Kg")]
    [NotMapped]
    public decimal Neck1652 { get; }

    /// <summary>
    /// 돈목뼈20.44Kg
    /// </summary>
    [DisplayName("돈목뼈20.44Kg")]
    [NotMapped]
    public decimal Neck2044 { get; }

    /// <summary>
    /// 돈목뼈21.46Kg
    /// </summary>
    [DisplayName("돈목뼈21.46Kg")]
    [NotMapped]
    public decimal Neck2146 { get; }

    /// <summary>
    /// 작업자
    /// </summary>
    [DisplayName("작업자")]
    public string Worker { get; }

    /// <summary>
    /// Stored as plain text. No rule for its values is set here.
    /// </summary>
    public string AddActCode { get; set; }

    /// <summary>
    /// PrmmAttr01 to PrmmAttr05 are free-form text attribute columns that no code here interprets.
    /// </summary>
    public string PrmmAttr01 { get; }

    public string PrmmAttr02 { get; }

    public string PrmmAttr03 { get; }

    public string PrmmAttr04 { get; }

    public string PrmmAttr05 { get; }

    /// <summary>
    /// FrDate and ToDate are not stored. They only carry a date range alongside the record.
    /// </summary>
    [NotMapped]
    [DisplayName("시작일")]
    public DateTime? FrDate { get; }

    [NotMapped]
    [DisplayName("종료일")]
    public DateTime? ToDate { get; }

    /// <summary>
    /// Auto join mode, so Item is brought in from RawMaterialItemID without being requested.
    /// </summary>
    [EntityJoin(Mapping = [nameof(RawMaterialItemID) + " = " + nameof(ItemMaster.ItemID)], Mode = EntityJoinMode.Auto)]
    public virtual ItemMaster Item { get; set; }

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
    /// 사용
    /// </summary>
    [DisplayName("사용")]
    [DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true, Value = 1)]
    public bool? IsUse { get; set; }

    /// <summary>
    /// 삭제
    /// </summary>
    [DisplayName("삭제")]
    [DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true, Value = 0)]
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

    /// <summary>
    /// Optional join, loaded only when asked for, that resolves ComCode against the company code
    /// view.
    /// </summary>
    [EntityJoin(Mapping = [nameof(ComCode) + " = " + nameof(V_ComCodes.CodeValue)], IsAlwaysJoin = false)]
    public virtual V_ComCodes ComCodeItem { get;}

    /// <summary>
    /// Matches both CodeValue and DivCode, so a division resolves only when both equal this
    /// DivCode.
    /// </summary>
    [EntityJoin(Mapping = [nameof(DivCode) + " = " + nameof(V_DivCodes.CodeValue), $"{nameof(DivCode)} = {nameof(V_DivCodes.DivCode)}"], IsAlwaysJoin = false)]
    public virtual V_DivCodes DivCodeItem { get;}   
}
