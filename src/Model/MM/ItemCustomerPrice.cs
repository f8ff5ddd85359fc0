/*
 * Maps one row of MM.ItemCustomerPrice: the buying and selling price one customer gets for one
 * item, with five free text attributes, a remark, use and remove flags and audit columns. The rows
 * are linked by CustCodeID and ItemID, while CustCode, CustCodeName and ItemCode hold copies of
 * the codes and name next to those IDs. Defaults for new rows come from DbValue attributes and are
 * applied only when the value is null or empty.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.MM
{
    /// <summary>
    /// 거래처 단가: the buying and selling price of one item for one customer. Every save raises
    /// Version and writes a copy to ItemCustomerPriceHistory.
    /// </summary>
    [Table("ItemCustomerPrice", Schema = "MM")]
    public class ItemCustomerPrice : BaseEntity
    {
        /// <summary>
        /// The database assigns IcpID (identity), and ItemCustomerPriceHistory stores it in its own
        /// IcpID column to point back at this row.
        /// </summary>
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity), DisplayName("거래처단가아이디")] public long IcpID { get; set; }
        [DisplayName("회사")] public string ComCode { get; set; }
        [DisplayName("사업부")] public string DivCode { get; set; }
        /// <summary>
        /// CustCodeID is the key of BS.Customer and ItemID the key of MM.ItemMaster; no join is
        /// declared here, so the code and name columns hold whatever was saved with the row.
        /// </summary>
        [DisplayName("거래처아이디")] public long CustCodeID { get; set; }
        [DisplayName("거래처")] public string CustCode { get; set; }
        [DisplayName("거래처명")] public string CustCodeName { get; set; }
        [DisplayName("품목아이디")] public long ItemID { get; set; }
        [DisplayName("품목코드")] public string ItemCode { get; set; }
        [DisplayName("버전")] public int Version { get; set; }
        [DisplayName("매입단가")] public decimal BuyPrice { get; set; }
        [DisplayName("매출단가")] public decimal SellPrice { get; set; }
        [DisplayName("속성1")] public string IcpAttr01 { get; set; }
        [DisplayName("속성2")] public string IcpAttr02 { get; set; }
        [DisplayName("속성3")] public string IcpAttr03 { get; set; }
        [DisplayName("속성4")] public string IcpAttr04 { get; set; }
        [DisplayName("속성5")] public string IcpAttr05 { get; set; }
        /// <summary>
        /// A new row saved with a null or empty Remark is stored with the empty string instead.
        /// </summary>
        [DbValue(Value = "", ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true), DisplayName("비고")] public string Remark { get; set; }
        /// <summary>
        /// New records default IsUse to 1 and IsRemove to 0 when these are null.
        /// </summary>
        [DbValue(Value = 1, ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true), DisplayName("사용")] public bool? IsUse { get; set; }
        [DbValue(Value = 0, ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true), DisplayName("삭제")] public bool? IsRemove { get; set; }
        /// <summary>
        /// The audit dates are nullable, so a row without them reads back as null rather than
        /// DateTime.MinValue.
        /// </summary>
        [DisplayName("생성일")] public DateTime? CreateDate { get; set; }
        [DisplayName("생성자")] public string CreateUser { get; set; }
        [DisplayName("수정일")] public DateTime? UpdateDate { get; set; }
        [DisplayName("수정자")] public string UpdateUser { get; set; }
    }
}
