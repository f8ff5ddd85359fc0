using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.PP
{
    /// <summary>
    /// One route step of a routing work order (공정작업지시상세): the quantity to run through the
    /// step. Route results (ProductRouteResultMaster) point to it through ProdID.
    /// </summary>
    [Table("ProductRouteOrderDetail", Schema = "PP")]
    public class ProductRouteOrderDetail : BaseEntity
    {
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity), DisplayName("공정작업지시상세아이디")] public long ProdID { get; set; }
        [DisplayName("공정작업지시아이디")] public long PromID { get; set; }
        [DisplayName("공정작업지시상세번호")] public string ProdNo { get; set; }
        [DisplayName("지시일")] public DateTime? ProdFrDate { get; set; }
        [DisplayName("라우팅")] public string RouteMasterCode { get; set; }
        /// <summary>
        /// Route step: the CodeValue of an M0081 group code.
        /// </summary>
        [DisplayName("공정")] public string RouteDetailCode { get; set; }
        [DisplayName("쉬프트")] public string ShiftCode { get; set; }
        [DisplayName("품목아이디")] public long ItemID { get; set; }
        [DisplayName("품목코드")] public string ItemCode { get; set; }
        [DisplayName("지시수량")] public decimal ProdOrderQty { get; set; }
        [DisplayName("잔여수량")] public decimal ProdOrderLeftQty { get; set; }
        /// <summary>
        /// Gold handling of the step: whether lab gold is used (any customer's gold may then be
        /// consumed), and the gold used and consumed.
        /// </summary>
        [DisplayName("랩골드")] public bool IsLabGold { get; set; }
        [DisplayName("사용금")] public decimal? UseGold { get; set; }
        [DisplayName("소모금")] public decimal? ConsumeGold { get; set; }
        [DisplayName("회사")] public string ComCode { get; set; }
        [DisplayName("사업부")] public string DivCode { get; set; }
        [DbValue(Value = "", ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true), DisplayName("비고")] public string Remark { get; set; }
        [DbValue(Value = 1, ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true), DisplayName("사용")] public bool? IsUse { get; set; }
        [DbValue(Value = 0, ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true), DisplayName("삭제")] public bool? IsRemove { get; set; }
        [DisplayName("생성일")] public DateTime CreateDate { get; set; }
        [DisplayName("생성자")] public string CreateUser { get; set; }
        [DisplayName("수정일")] public DateTime UpdateDate { get; set; }
        [DisplayName("수정자")] public string UpdateUser { get; set; }

        #region :: 참조 조인 엔터티 ::
        /// <summary>
        /// 품목
        /// </summary>
        [EntityJoin(Mode = EntityJoinMode.Auto, Mapping = new string[] { "ItemID = ItemID" })]
        public virtual PelneZa.Core.Model.MM.ItemMaster Item { get; set; }

        /// <summary>
        /// 공정 (M0081 route step: CodeAttr07 is the warehouse for good output, CodeAttr09 the one
        /// for bad output, CodeAttr08 the step the input lots are taken from)
        /// </summary>
        [EntityJoin(Mode = EntityJoinMode.Auto, IsAlwaysJoin = true, TargetFilter = "[AUTO].GroupCode = 'M0081' AND [AUTO].IsUSE = 1", Mapping = new string[] { "RouteDetailCode = CodeValue" })]
        public virtual PelneZa.Core.Model.BS.GroupCodeItem RouteDetailItem { get; set; }

        /// <summary>
        /// 공정작업지시
        /// </summary>
        [EntityJoin(Mode = EntityJoinMode.Auto, IsAlwaysJoin = true, Mapping = new string[] { "PromID = PromID" })]
        public virtual ProductRouteOrderMaster RouteMaster { get; set; }
        #endregion
    }
}
