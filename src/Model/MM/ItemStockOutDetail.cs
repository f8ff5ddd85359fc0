using System;
using System.Data.Entity;

using System.Data.Entity.SqlServer;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;
using PelneZa.Core.Model.BS;

namespace PelneZa.Core.Model.MM
{
    /// <summary>
    /// 자재출고 상세 정보를 관리하는 엔티티입니다.
    /// </summary>
    [Table("ItemStockOutDetail", Schema = "MM")]
    public class ItemStockOutDetail : BaseEntity
    {

        #region :: MOLD Persistence Columns Map ::
        /// <summary>
        /// ItemStockOutDetail 엔티티의 Primary Key 입니다.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [DisplayName("출고디테일아이디")]
        public long SodID { get; set; }

        /// <summary>
        /// 출고 부모테이블의 일련번호입니다.
        /// </summary>
        [DisplayName("출고아이디")]
        public long SotID { get; set; }

        /// <summary>
        /// 공급사에서 넘겨받는 상세 문서번호입니다.
        /// </summary>
        [DisplayName("상세문서번호")]
        public string SodNo { get; set; }

        /// <summary>
        /// 자재의 아이디입니다.
        /// </summary>
        [DisplayName("품목아이디")]
        public long ItemID { get; set; }

        /// <summary>
        /// 자재의 코드입니다.
        /// </summary>
        [DisplayName("품목코드")]
        public String ItemCode { get; set; }

        /// <summary>
        /// 출고되는 수량입니다.
        /// </summary>
        [DisplayName("출고수량")]
        public decimal Qty { get; set; }
        /// <summary>
        /// 로트 번호입니다.
        /// </summary>
        [DisplayName("로트번호")]
        public string LotNo { get; set; }
        /// <summary>
        /// 출고창고 코드입니다.
        /// </summary>
        [DisplayName("출고창고")]
        public string WhCode { get; set; }

        /// <summary>
        /// 자재의 판매단가입니다.
        /// </summary>
        [DisplayName("판매단가")]
        public decimal UnitPrice { get; set; }

        /// <summary>
        /// 자재의 공급가액입니다.
        /// </summary>
        [DisplayName("공급가액")]
        public decimal QtyPrice { get; set; }

        /// <summary>
        /// 자재의 공급가액을 계산합니다.
        /// </summary>
        [NotMapped]
        public decimal Calc_QtyPrice => (this.UnitPrice * this.Qty);

        /// <summary>
        /// 자재의 부가세입니다.
        /// </summary>
        [DisplayName("부가세")]
        public decimal Vat { get; set; }
        /// <summary>
        /// Computed 10% VAT on the computed supply value, not on the stored Vat column, so it can
        /// differ from Vat. Example: UnitPrice 1,500 and Qty 3 give Calc_QtyPrice 4,500 and
        /// Calc_Vat 450.0. No rounding is applied, so fractional quantities or prices can leave
        /// fractions of the smallest currency unit; any rounding to a whole amount has to happen
        /// where the value is stored or shown.
        /// </summary>
        [NotMapped]
        public decimal Calc_Vat => (Calc_QtyPrice * 0.1m);

        /// <summary>
        /// 자재의 금액입니다.
        /// </summary>
        [DisplayName("금액")]
        public decimal TotalPrice { get; set; }

        /// <summary>
        /// 자재의 금액을 계산합니다.
        /// </summary>
        [NotMapped]
        public decimal Calc_TotalPrice => (Calc_Vat + Calc_QtyPrice);

        /// <summary>
        /// 출고되는 창고의 코드명입니다.
        /// </summary>
        [DisplayName("출고창고")]
        [NotMapped]
        public string WhCodeName { get; }
        /// <summary>
        /// 수입검사 여부를 표시합니다.
        /// </summary>
        [DisplayName("수입검사여부")]
        public bool IsQcCheck { get; set; }

        /// <summary>
        /// 테이블 스키마에 지정된 공통속성 1번 컬럼입니다.
        /// </summary>
        [DisplayName("속성1")]
        [NotMapped]
        public string SodAttr01 { get; }

        /// <summary>
        /// 테이블 스키마에 지정된 공통속성 2번 컬럼입니다.
        /// </summary>
        [DisplayName("속성2")]
        [NotMapped]
        public string SodAttr02 { get; }

        /// <summary>
        /// 테이블 스키마에 지정된 공통속성 3번 컬럼입니다.
        /// </summary>
        [DisplayName("속성3")]
        [NotMapped]
        public string SodAttr03 { get; }

        /// <summary>
        /// 테이블 스키마에 지정된 공통속성 4번 컬럼입니다.
        /// </summary>
        [DisplayName("속성4")]
        [NotMapped]
        public string SodAttr04 { get; }

        /// <summary>
        /// 테이블 스키마에 지정된 공통속성 5번 컬럼입니다.
        /// </summary>
        [DisplayName("속성5")]
        [NotMapped]
        public string SodAttr05 { get; }

        /// <summary>
        /// 테이블 스키마에 지정된 공통속성 6번 컬럼입니다.
        /// </summary>
        [DisplayName("속성6")]
        [NotMapped]
        public string SodAttr06 { get; }

        /// <summary>
        /// 테이블 스키마에 지정된 공통속성 7번 컬럼입니다.
        /// </summary>
        [DisplayName("속성7")]
        [NotMapped]
        public string SodAttr07 { get; }

        /// <summary>
        /// 테이블 스키마에 지정된 공통속성 8번 컬럼입니다.
        /// </summary>
        [DisplayName("속성8")]
        [NotMapped]
        public string SodAttr08 { get; }

        /// <summary>
        /// 테이블 스키마에 지정된 공통속성 9번 컬럼입니다.
        /// </summary>
        [DisplayName("속성9")]
        [NotMapped]
        public string SodAttr09 { get; }

        /// <summary>
        /// 테이블 스키마에 지정된 공통속성 10번 컬럼입니다.
        /// </summary>
        [DisplayName("속성10")]
        public decimal SodAttr10 { get; set; }

        /// <summary>
        /// 테이블 스키마에 지정된 공통속성 11번 컬럼입니다.
        /// </summary>
        [DisplayName("속성11")]
        [NotMapped]
        public decimal SodAttr11 { get; }
        /// <summary>
        /// 테이블 스키마에 지정된 공통속성 12번 컬럼입니다.
        /// </summary>
        [DisplayName("속성12")]
        [NotMapped]
        public decimal SodAttr12 { get; }



        #endregion



        //-============조회용 Column============-



        /// <summary>
        /// 출고구분 입니다.
        /// </summary>
        [DisplayName("출고구분")]
        [NotMapped]
        public string MasterSotType { get; }



        /// <summary>
        /// 출고일입니다.
        /// </summary>
        [DisplayName("출고일")]
        [NotMapped]
        public DateTime? MasterStockDate { get; }

        /// <summary>
        /// 매출적용일입니다.
        /// </summary>
        [DisplayName("매출적용일")]
        [NotMapped]
        public DateTime? MasterStDate { get; }

        /// <summary>
        /// Tag has no display name and is not mapped to a column, so it is carried only in memory
        /// and is never saved.
        /// </summary>
        [NotMapped]
        public string Tag { get; }
        /// <summary>
        /// 거래처 코드 입니다.
        /// </summary>
        [DisplayName("거래처")]
        [NotMapped]
        public string CustCode { get; }

        /// <summary>
        /// 조회시작일자 컬럼입니다.
        /// </summary>
        [DisplayName("시작일(출고일)")]
        [NotMapped]
        public DateTime? FrDate { get; }

        /// <summary>
        /// 조회종료일자 컬럼입니다.
        /// </summary>
        [DisplayName("종료일(출고일)")]
        [NotMapped]
        public DateTime? ToDate { get; }

        /// <summary>
        /// 출고구분 입니다.
        /// </summary>
        [DisplayName("출고구분")]
        [NotMapped]
        public string SotType { get; }

        /// <summary>
        /// 출고되는 자재의 품명입니다.
        /// </summary>
        [DisplayName("품명")]
        [NotMapped]
        public string ItemName { get; }

        /// <summary>
        /// 출고되는 자재의 제품군입니다.
        /// </summary>
        [DisplayName("제품군")]
        [NotMapped]
        public string ItemAttr04 { get; }

        /// <summary>
        /// 자재의 유효기간입니다.
        /// </summary>
        [DisplayName("유호기간")]
        public DateTime? ExpiryDate { get; set; }

        /// <summary>
        /// 중량
        /// </summary>
        [DisplayName("중량")]
        public decimal? Weight { get; set; }

        /// <summary>
        /// 개별중량
        /// </summary>
        [DisplayName("개별중량")]
        public decimal? UnitWeight { get; set; }

        /// <summary>
        /// 테이블 스키마에 지정된 회사  컬럼입니다.
        /// </summary> 
        [DisplayName("회사")]
        public string ComCode { get; set; }

        /// <summary>
        /// 테이블 스키마에 지정된 사업부분  컬럼입니다.
        /// </summary> 
        [DisplayName("사업부")]
        public string DivCode { get; set; }

        /// <summary>
        /// 테이블 스키마에 지정된 비고 컬럼입니다.
        /// </summary>
        [DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true, Value = "")]
        [DisplayName("비고")]
        public string Remark { get; set; }

        /// <summary>
        /// 테이블 스키마에 지정된 사용여부 컬럼입니다.
        /// </summary>
        [DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true, Value = 1)]
        [DisplayName("사용")]
        public bool? IsUse { get; set; }

        /// <summary>
        /// 테이블 스키마에 지정된 삭제여부 컬럼입니다.
        /// </summary>
        [DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true, Value = 0)]
        [DisplayName("삭제")]
        public bool? IsRemove { get; set; }

        /// <summary>
        /// 레코드가 생성된 날짜 시간을 나타냅니다.
        /// </summary>
        [DisplayName("생성일")]
        public DateTime CreateDate { get; set; }

        /// <summary>
        /// 레코드를 생성한 사용자의 아이디를 나타냅니다.
        /// </summary>
        [DisplayName("생성자")]
        public string CreateUser { get; set; }

        /// <summary>
        /// 레코드가 수정된 날짜 시간을 나타냅니다.
        /// </summary>
        [DisplayName("수정일")]
        public DateTime UpdateDate { get; set; }

        /// <summary>
        /// 레코드를 수정한 사용자의 아이디를 나타냅니다.
        /// </summary>
        [DisplayName("수정자")]
        public string UpdateUser { get; set; }


        /// <summary>
        /// The item master is joined on ItemID, not ItemCode; both are kept on this row, and only
        /// ItemID drives the join.
        /// </summary>
        [EntityJoin(Mode = EntityJoinMode.Auto, Mapping = new[] { "ItemID = ItemID" })]
        public virtual ItemMaster Item { get; set; }

        /// <summary>
        /// The stock record is joined by LotNo alone, with no item or warehouse condition, so a lot
        /// number shared by more than one stock row can match more than one record.
        /// </summary>
        [EntityJoin(Mode = EntityJoinMode.Auto, Mapping = new[] { "LotNo = LotNo" })]
        public virtual ST.ItemStockMaster StockItem { get; set; }

        /// <summary>
        /// IsAlwaysJoin keeps the parent stock-out header joined on SotID on every query, which is
        /// where the header fields such as stock-out type and dates can come from. Removing the
        /// flag or changing the mapping affects every detail lookup.
        /// </summary>
        [EntityJoin(Mode = EntityJoinMode.Auto, Mapping = new[] { "SotID = SotID" }, IsAlwaysJoin = true)]
        public virtual ItemStockOutMaster MasterItem { get; }

        /// <summary>
        /// The company code is joined to the shared code view through CodeValue rather than a key
        /// column, so the join only resolves when ComCode holds a value present in that view.
        /// </summary>
        [EntityJoin(Mode = EntityJoinMode.Auto, Mapping = new[] { "ComCode = CodeValue" })]
        public virtual V_ComCodes ComCodeItem { get; }

        /// <summary>
        /// The division join matches on two conditions, DivCode to CodeValue and DivCode to
        /// DivCode, so a row is linked only when both line up. Removing either condition can match
        /// divisions with the same code value in a different context.
        /// </summary>
        [EntityJoin(Mode = EntityJoinMode.Auto, Mapping = new[] { "DivCode = CodeValue", "DivCode = DivCode" })]
        public virtual V_DivCodes DivCodeItem { get; }

    }
}
