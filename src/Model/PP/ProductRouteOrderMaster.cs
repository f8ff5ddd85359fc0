/*
 * Maps a routing work order header to table PP.ProductRouteOrderMaster. Its
 * ProductRouteOrderDetail steps reach it only through PromID, and the item is joined automatically
 * by ItemID.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.PP
{
    /// <summary>
    /// One routing work order (공정작업지시): an item sent through the steps of its route, with one
    /// ProductRouteOrderDetail per route step.
    /// </summary>
    [Table("ProductRouteOrderMaster", Schema = "PP")]
    public class ProductRouteOrderMaster : BaseEntity
    {
        /// <summary>
        /// The database assigns this identity key on insert. ProductRouteOrderDetail stores it as
        /// PromID and joins its RouteMaster on it, so the steps of a new order can only point to it
        /// once it is set.
        /// </summary>
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity), DisplayName("공정작업지시아이디")] public long PromID { get; set; }
        /// <summary>
        /// The route work-order report rows carry a column with the same name, PromNo.
        /// </summary>
        [DisplayName("공정작업지시번호")] public string PromNo { get; set; }
        [DisplayName("지시일")] public DateTime? PromFrDate { get; set; }
        /// <summary>
        /// Each step detail also stores its own RouteMasterCode.
        /// </summary>
        [DisplayName("라우팅")] public string RouteMasterCode { get; set; }
        [DisplayName("쉬프트")] public string ShiftCode { get; set; }
        /// <summary>
        /// The Item join maps on ItemID only, so ItemCode is not checked against the joined item.
        /// </summary>
        [DisplayName("품목아이디")] public long ItemID { get; set; }
        [DisplayName("품목코드")] public string ItemCode { get; set; }
        /// <summary>
        /// Sum of the step quantities of the details.
        /// </summary>
        [DisplayName("지시수량")] public decimal OrderQty { get; set; }
        /// <summary>
        /// Comma-separated lot numbers the order was created for, e.g. "A,B,C".
        /// </summary>
        [DisplayName("관련로트")] public string PromAttr01 { get; set; }
        [DisplayName("품질검사")] public bool IsQcFmlCheck { get; set; }
        [DisplayName("버전")] public int Version { get; set; }
        [DisplayName("회사")] public string ComCode { get; set; }
        [DisplayName("사업부")] public string DivCode { get; set; }
        /// <summary>
        /// For a new row, these DbValue attributes declare an empty Remark, IsUse 1 and IsRemove 0
        /// when the property is null or empty.
        /// </summary>
        [DbValue(Value = "", ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true), DisplayName("비고")] public string Remark { get; set; }
        [DbValue(Value = 1, ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true), DisplayName("사용")] public bool? IsUse { get; set; }
        [DbValue(Value = 0, ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true), DisplayName("삭제")] public bool? IsRemove { get; set; }
        /// <summary>
        /// CreateDate and UpdateDate are non-nullable, so on a new object that does not set them
        /// they hold DateTime.MinValue.
        /// </summary>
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
        #endregion
    }
}
