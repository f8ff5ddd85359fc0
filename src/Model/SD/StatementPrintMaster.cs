using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using PelneZa.Core.Model.BS;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.SD
{
    /// <summary>
    /// 거래명세서마스터
    /// </summary>
    public class StatementPrintMaster : BaseEntity
    {
        /// <summary>
        /// 순번
        /// </summary>
        [DisplayName("순번")]
        public int RowNum { get;  }

        /// <summary>
        /// 완성일자
        /// </summary>
        [DisplayName("완성일자")]
        public string CompleteDate { get;  }

        /// <summary>
        /// 환자명
        /// </summary>
        [DisplayName("환자명")]
        public string TargetName { get;  }

        /// <summary>
        /// 기공품명
        /// </summary>
        [DisplayName("기공품명")]
        public string ItemName { get;  }

        /// <summary>
        /// 치식
        /// </summary>
        [DisplayName("치식")]
        public string TargetItemValue { get;  }

        /// <summary>
        /// 수량
        /// </summary>
        [DisplayName("수량")]
        public decimal? Qty { get;  }

        /// <summary>
        /// 기공 단가
        /// </summary>
        [DisplayName("기공단가")]
        public decimal ProdPrice { get;  }

        /// <summary>
        /// 골드금액
        /// </summary>
        [DisplayName("골드금액")]
        public decimal GoldPrice { get;  }

        /// <summary>
        /// 골드사용여부
        /// </summary>
        [DisplayName("골드사용여부")]
        public bool IsUseGold { get;  }

        /// <summary>
        /// 치과골드
        /// </summary>
        [DisplayName("치과골드")]
        public bool? IsFneGold { get;  }

        /// <summary>
        /// 합계
        /// </summary>
        [DisplayName("합계")]
        public decimal TotalPrice { get;  }

        /// <summary>
        /// 비고
        /// </summary>
        [DisplayName("비고")]
        public string Remark { get;  }
    }
}
