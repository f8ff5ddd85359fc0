using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.BS
{
    /// <summary>
    /// An exchange-rate code (BS.ExRateCode) of a company and division.
    /// </summary>
    [Table("ExRateCode", Schema = "BS")]
    public class ExRateCode : BaseEntity
    {
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity), DisplayName("환율코드아이디")] public long ExRateCodeID { get; set; }
        [DisplayName("회사")] public string ComCode { get; set; }
        [DisplayName("사업부")] public string DivCode { get; set; }

        #region :: 참조 조인 엔터티 ::
        /// <summary>
        /// 회사: the exchange-rate repository joins it on every query (alias COM, group G100).
        /// </summary>
        [EntityJoin(Mode = EntityJoinMode.Manual, IsAlwaysJoin = false, Mapping = new string[]
        {
            "ComCode = CodeValue"
        }, TargetFilter = "[AUTO].GroupCode = 'G100'")]
        public virtual GroupCodeItem ComCodeItem { get; set; }

        /// <summary>
        /// 사업부: the exchange-rate repository joins it on every query (alias DIV, group G200).
        /// </summary>
        [EntityJoin(Mode = EntityJoinMode.Manual, IsAlwaysJoin = false, Mapping = new string[]
        {
            "DivCode = CodeValue"
        }, TargetFilter = "[AUTO].GroupCode = 'G200'")]
        public virtual GroupCodeItem DivCodeItem { get; set; }
        #endregion
    }
}
