using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.MM
{
    /// <summary>
    /// 공정별 BOM: one component (ItemID) that a parent item consumes at one step of its route
    /// (RouteMasterCode / RouteDetailCode, an M0081 route step), with the quantity needed per
    /// parent unit.
    /// </summary>
    [Table("BomRouteMaster", Schema = "MM")]
    public class BomRouteMaster : BaseEntity
    {
        #region :: 공정 BOM 컬럼 ::
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity), DisplayName("공정BOM아이디")] public long BrmID { get; set; }
        [DisplayName("회사")] public string ComCode { get; set; }
        [DisplayName("사업부")] public string DivCode { get; set; }
        [DisplayName("모품목아이디")] public long ParentItemID { get; set; }
        [DisplayName("모품목코드")] public string ParentItemCode { get; set; }
        [DisplayName("품목아이디")] public long ItemID { get; set; }
        [DisplayName("품목코드")] public string ItemCode { get; set; }
        [DisplayName("라우팅")] public string RouteMasterCode { get; set; }
        [DisplayName("공정")] public string RouteDetailCode { get; set; }
        [DisplayName("소요량")] public decimal Requirements { get; set; }
        /// <summary>
        /// New records default IsUse to 1 and IsRemove to 0 when these are null.
        /// </summary>
        [DbValue(Value = 1, ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true), DisplayName("사용")] public bool? IsUse { get; set; }
        [DbValue(Value = 0, ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true), DisplayName("삭제")] public bool? IsRemove { get; set; }
        #endregion

        #region :: 조회용 컬럼 ::
        /// <summary>
        /// 레벨 and 구분 ("BOM" or "ROUTE-" and the step name) are filled when the BOM and route
        /// tree of an item is listed. Not stored.
        /// </summary>
        [NotMapped, DisplayName("레벨")] public int DisplayLevel { get; set; }
        [NotMapped, DisplayName("구분")] public string DisplayType { get; set; }
        #endregion

        #region :: 참조 조인 엔터티 ::
        /// <summary>
        /// 품목 (the component).
        /// </summary>
        [EntityJoin(Mode = EntityJoinMode.Auto, Mapping = new string[]
        {
            "ItemID = ItemID"
        })]
        public virtual ItemMaster Item { get; set; }

        /// <summary>
        /// 모품목 (the parent that consumes the component).
        /// </summary>
        [EntityJoin(Mode = EntityJoinMode.Auto, Mapping = new string[]
        {
            "ParentItemID = ItemID"
        })]
        public virtual ItemMaster ParentItem { get; set; }

        /// <summary>
        /// 공정: the M0081 route step row of RouteMasterCode / RouteDetailCode.
        /// </summary>
        [EntityJoin(Mode = EntityJoinMode.Auto, TargetFilter = "[AUTO].GroupCode = 'M0081' AND [AUTO].IsUSE = 1", Mapping = new string[]
        {
            "RouteDetailCode = CodeValue",
            "RouteMasterCode = CodeAttr01"
        })]
        public virtual PelneZa.Core.Model.BS.GroupCodeItem RouteCodeItem { get; set; }
        #endregion
    }
}
