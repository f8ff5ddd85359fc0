using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.MM
{
    /// <summary>
    /// 입고 상세: one line of a stock-in document (ItemStockInMaster, by SinID): the item and
    /// quantity received, the warehouse it goes to and the lot it was booked on.
    /// </summary>
    [Table("ItemStockInDetail", Schema = "MM")]
    public class ItemStockInDetail : BaseEntity
    {
        #region :: 입고 상세 컬럼 ::
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity), DisplayName("입고디테일아이디")] public long SidID { get; set; }
        [DisplayName("입고아이디")] public long SinID { get; set; }
        /// <summary>
        /// 상세문서번호: the header's SinNo followed by "-" and a two-digit row number.
        /// </summary>
        [DisplayName("상세문서번호")] public string SidNo { get; set; }
        [DisplayName("품목아이디")] public long ItemID { get; set; }
        [DisplayName("품목코드")] public string ItemCode { get; set; }
        [DisplayName("입고수량")] public decimal Qty { get; set; }
        [DisplayName("입고창고")] public string WhCode { get; set; }
        [DisplayName("창고위치")] public string WhCodeLocation { get; set; }
        /// <summary>
        /// 로트번호: the lot the line was booked on, written back once the lot exists.
        /// </summary>
        [DisplayName("로트번호")] public string LotNo { get; set; }
        [DisplayName("원로트번호")] public string OrgLotNo { get; set; }
        /// <summary>
        /// 발주상세아이디: the purchase order line this receipt belongs to, 0 when none.
        /// </summary>
        [DisplayName("발주상세아이디")] public long IodID { get; set; }
        [DisplayName("수치속성1")] public decimal? DeAttr01 { get; set; }
        [DisplayName("수치속성2")] public decimal? DeAttr02 { get; set; }
        [DisplayName("수치속성3")] public decimal? DeAttr03 { get; set; }
        [DisplayName("수치속성4")] public decimal? DeAttr04 { get; set; }
        /// <summary>
        /// 수치속성5: a total for the line; when a line is split into boxes it is divided evenly.
        /// </summary>
        [DisplayName("수치속성5")] public decimal? DeAttr05 { get; set; }
        [DisplayName("라우팅")] public string SidAttr02 { get; set; }
        [DisplayName("공정")] public string SidAttr03 { get; set; }
        /// <summary>
        /// 입고공정: route step for the new lot; when empty the item's default step is used.
        /// </summary>
        [DisplayName("입고공정")] public string SidAttr05 { get; set; }
        [DisplayName("회사")] public string ComCode { get; set; }
        [DisplayName("사업부")] public string DivCode { get; set; }
        /// <summary>
        /// On new records only, a null or empty Remark is written as an empty string.
        /// </summary>
        [DbValue(Value = "", ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true), DisplayName("비고")] public string Remark { get; set; }
        /// <summary>
        /// New records default IsUse to 1 and IsRemove to 0 when these are null.
        /// </summary>
        [DbValue(Value = 1, ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true), DisplayName("사용")] public bool? IsUse { get; set; }
        [DbValue(Value = 0, ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true), DisplayName("삭제")] public bool? IsRemove { get; set; }
        [DisplayName("생성일")] public DateTime? CreateDate { get; set; }
        [DisplayName("생성자")] public string CreateUser { get; set; }
        [DisplayName("수정일")] public DateTime? UpdateDate { get; set; }
        [DisplayName("수정자")] public string UpdateUser { get; set; }
        #endregion

        #region :: 입력/조회용 컬럼 ::
        /// <summary>
        /// 로트수량 and 박스수: entry values for a new line; a line with ItemLotQty above zero is
        /// saved as ItemBoxQty lines of at most ItemLotQty each. Not stored.
        /// </summary>
        [NotMapped, DisplayName("로트수량")] public decimal ItemLotQty { get; set; }
        [NotMapped, DisplayName("박스수")] public int ItemBoxQty { get; set; }
        /// <summary>
        /// 이동공정: the route step a production receipt moves the lot to. Not stored.
        /// </summary>
        [NotMapped, DisplayName("이동공정")] public string ToRouteDetailCode { get; set; }
        /// <summary>
        /// 입고일 of the header, copied onto the line when it is saved. Not stored.
        /// </summary>
        [NotMapped, DisplayName("입고일")] public DateTime? MasterStockDate { get; set; }
        #endregion

        #region :: 참조 조인 엔터티 ::
        /// <summary>
        /// 품목
        /// </summary>
        [EntityJoin(Mode = EntityJoinMode.Auto, Mapping = new string[]
        {
            "ItemID = ItemID"
        })]
        public virtual ItemMaster Item { get; set; }

        /// <summary>
        /// 입고 헤더, joined on every query: the header's CustCode and StockDate are read from it.
        /// </summary>
        [EntityJoin(Mode = EntityJoinMode.Auto, IsAlwaysJoin = true, Mapping = new string[]
        {
            "SinID = SinID"
        })]
        public virtual ItemStockInMaster MasterItem { get; set; }

        /// <summary>
        /// 재고 로트, by LotNo.
        /// </summary>
        [EntityJoin(Mode = EntityJoinMode.Auto, Mapping = new string[]
        {
            "LotNo = LotNo"
        })]
        public virtual PelneZa.Core.Model.ST.ItemStockMaster StockItem { get; set; }

        /// <summary>
        /// 발주 상세, by IodID.
        /// </summary>
        [EntityJoin(Mode = EntityJoinMode.Auto, Mapping = new string[]
        {
            "IodID = IodID"
        })]
        public virtual ItemOrderDetail OrderItem { get; set; }
        #endregion
    }
}
