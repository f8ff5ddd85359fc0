using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.BS
{
    /// <summary>
    /// A customer or supplier (BS.Customer), the join target of every document's CustCode.
    /// </summary>
    [Table("Customer", Schema = "BS")]
    public class Customer : BaseEntity
    {
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity), DisplayName("거래처아이디")] public long CustCodeID { get; set; }
        [DisplayName("거래처코드")] public string CustCode { get; set; }
        [DisplayName("거래처명")] public string CustCodeName { get; set; }
        [DisplayName("사업정보9")] public string CustBiz09 { get; set; }
        [DisplayName("사업정보10")] public string CustBiz10 { get; set; }
        [DisplayName("회사")] public string ComCode { get; set; }
        [DisplayName("사업부")] public string DivCode { get; set; }

        #region :: 참조 조인 엔터티 ::
        /// <summary>
        /// 회사: the customer repository joins it on every query (alias COM, group G100).
        /// </summary>
        [EntityJoin(Mode = EntityJoinMode.Manual, IsAlwaysJoin = false, Mapping = new string[]
        {
            "ComCode = CodeValue"
        }, TargetFilter = "[AUTO].GroupCode = 'G100'")]
        public virtual GroupCodeItem ComCodeItem { get; set; }

        /// <summary>
        /// 사업부: the customer repository joins it on every query (alias DIV, group G200).
        /// </summary>
        [EntityJoin(Mode = EntityJoinMode.Manual, IsAlwaysJoin = false, Mapping = new string[]
        {
            "DivCode = CodeValue"
        }, TargetFilter = "[AUTO].GroupCode = 'G200'")]
        public virtual GroupCodeItem DivCodeItem { get; set; }
        #endregion
    }
}
