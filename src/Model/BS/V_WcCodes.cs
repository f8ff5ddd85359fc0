/*
 * Maps BS.V_WcCodes to a read-only Entity Framework class. Its rows add WcCodeName, FrWcCode,
 * ToWcCode, OpCode, TyCode10 and TyCode20 to the code, company, division, flag and audit columns
 * it shares with V_OpCodes. The DisplayName captions give UI grids and property views their column
 * headers.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.BS
{
     [System.ComponentModel.DataAnnotations.Schema.Table("V_WcCodes", Schema = "BS")]
    public class V_WcCodes : BaseEntity
     {
        [DisplayName("작업장명")]
        public string WcCodeName { get;  }

        [DisplayName("생산투입창고")]
        public string FrWcCode { get;  }

        [DisplayName("생산입고창고")]
        public string ToWcCode { get;  }

        [DisplayName("공정")]
        public string OpCode { get;  }

        [DisplayName("작업장위치")]
        public string TyCode10 { get;  }

        [DisplayName("자원유형")]
        public string TyCode20 { get;  }
        public long CodeID { get; }
        public long GroupCodeId { get; }
        public string GroupCode { get; }
        public string CodeName { get; }
        public string CodeValue { get; }
        public string ComCode { get; }
        public string DivCode { get; }

        /// <summary>
        /// IsUse and IsRemove are nullable, so a row may hold neither true nor false. Their DbValue
        /// attributes pair the NullOrEmpty option with Value 1 here and Value 0 on IsRemove, and
        /// both set IsNew.
        /// </summary>
        [DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true, Value = 1)]
        [DisplayName("사용")]
        public bool? IsUse { get; }

        [DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true, Value = 0)]
        [DisplayName("삭제")]
        public bool? IsRemove { get;}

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
