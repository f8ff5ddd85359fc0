/*
 * Describes one row of the PP.ProductRouteResultDetailBadLot table: a bad quantity recorded
 * against a route result detail, with source and destination lots, a destination warehouse and the
 * usual audit columns. Links to an item master and a result detail are declared through EntityJoin
 * attributes keyed on ItemID and PrdID.
 */
using Wavegram.RxControls.Data.Entity;

using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;

namespace PelneZa.Core.Model.PP
{
    [Table("ProductRouteResultDetailBadLot", Schema = "PP")]
    public class ProductRouteResultDetailBadLot : BaseEntity
    {
        /// <summary>
        /// With DatabaseGeneratedOption.Identity, the database assigns this key on insert, so a new
        /// instance holds 0 until it is saved.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [DisplayName("라우터불량 디테일아이디")]
        public long PrdbID { get; }

        [DisplayName("라우터실적 마스터아이디")]
        public long PrmID { get; }

        [DisplayName("라우터실적 디테일아이디")]
        public long PrdID { get; }

        [DisplayName("재고수불")]
        public string StockInOut { get; }

        [DisplayName("쉬프트")]
        public string ShiftCode { get; }

        /// <summary>
        /// Only BadTypeCode and BadQty have setters; every other column here is get-only through
        /// this class.
        /// </summary>
        [DisplayName("불량코드")]
        public string BadTypeCode { get; set; }

        [DisplayName("이동창고")]
        public string ToWhCode { get; }

        [DisplayName("대상로트")]
        public string FrLotNo { get; }

        [DisplayName("이동로트")]
        public string ToLotNo { get; }

        [DisplayName("수량")]
        public decimal BadQty { get; set; }

        [DisplayName("품번")]
        public long ItemID { get; }

        [DisplayName("품목코드")]
        public string ItemCode { get; }

        [DisplayName("로트번호")]
        public string LotNo { get; }


        [DisplayName("회사")]
        public string ComCode { get; }

        [DisplayName("사업부")]
        public string DivCode { get; }

        [DisplayName("비고")]
        public string Remark { get; }

        [DisplayName("사용")]
        public bool IsUse { get; }

        [DisplayName("삭제")]
        public bool IsRemove { get; }

        [DisplayName("생성일")]
        public DateTime CreateDate { get; }

        [DisplayName("생성자")]
        public string CreateUser { get; }

        [DisplayName("수정일")]
        public DateTime UpdateDate { get; }

        [DisplayName("수정자")]
        public string UpdateUser { get; }

        
        /// <summary>
        /// IsAlwaysJoin is set only on this join; the ResultDetail join below leaves it unset.
        /// </summary>
        [EntityJoin(Mapping = new string[] { "ItemID = ItemID" }, IsAlwaysJoin = true)]
        public virtual Model.MM.ItemMaster Item { get; }

        /// <summary>
        /// The join uses only PrdID; PrmID is not part of the mapping.
        /// </summary>
        [EntityJoin(Mapping = new string[] { "PrdID = PrdID" })]
        public virtual ProductRouteResultDetail ResultDetail { get; }
    }
}
