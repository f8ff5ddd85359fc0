using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.MM
{
    /// <summary>
    /// 파레트 상세
    /// </summary>
    [Table("PalletItemDetail", Schema = "MM")]
    public class PalletItemDetail : BaseEntity
    {
        /// <summary>
        /// 상세일련번호
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public long PidID { get; }

        /// <summary>
        /// 파레트아이디
        /// </summary>
        public long PimID { get; set; }

        /// <summary>
        /// 파레트번호
        /// </summary>
        public string PidNo { get; set; }

        /// <summary>
        /// 로트번호
        /// </summary>
        public string LotNo { get; set; }

        /// <summary>
        /// 순서
        /// </summary>
        public int Seq { get; }

        /// <summary>
        /// 유효기간
        /// </summary>
        public DateTime ExpiryDate { get; set; }

        /// <summary>
        /// 품목아이디
        /// </summary>
        public long ItemID { get; set; }

        /// <summary>
        /// 상세수량
        /// </summary>
        public decimal DetailQty { get; set; }

        /// <summary>
        /// 상세무게
        /// </summary>
        public decimal DetailWeight { get; set; }

        /// <summary>
        /// 속성1
        /// </summary>
        public string PidAttr01 { get; }

        /// <summary>
        /// 속성2
        /// </summary>
        public string PidAttr02 { get; }

        /// <summary>
        /// 속성3
        /// </summary>
        public string PidAttr03 { get; }

        /// <summary>
        /// 숫자 속성1
        /// </summary>
        public decimal PidDeAttr01 { get; }

        /// <summary>
        /// 숫자 속성2
        /// </summary>
        public decimal PidDeAttr02 { get; }

        /// <summary>
        /// 숫자 속성3
        /// </summary>
        public decimal PidDeAttr03 { get; }

        /// <summary>
        /// 체크 속성1
        /// </summary>
        public bool PidIsAttr01 { get; }

        /// <summary>
        /// 체크 속성2
        /// </summary>
        public bool PidIsAttr02 { get; }

        /// <summary>
        /// 체크 속성3
        /// </summary>
        public bool PidIsAttr03 { get; }

        /// <summary>
        /// 회사
        /// </summary>
        public string ComCode { get; set; }

        /// <summary>
        /// 사업부
        /// </summary>
        public string DivCode { get; set; }

        /// <summary>
        /// 사용
        /// </summary>
        public bool IsUse { get; set; }

        /// <summary>
        /// 삭제
        /// </summary>
        public bool IsRemove { get; set; }

        /// <summary>
        /// 생성일
        /// </summary>
        public DateTime CreateDate { get; set; }

        /// <summary>
        /// 생성자
        /// </summary>
        public string CreateUser { get; set; }

        /// <summary>
        /// 수정일
        /// </summary>
        public DateTime UpdateDate { get; set; }

        /// <summary>
        /// 수정자
        /// </summary>
        public string UpdateUser { get; set; }
    }
}
