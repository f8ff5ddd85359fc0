/*
 * Maps a received item to SD.ItemReceiptMaster: its customer, item, quantities, dates and the
 * route work order it feeds. The Item join is forced on every read. DetailItems is joined
 * automatically on IrmID. The route-step names and the ship-out date sit in the generic IrmAttr
 * columns, and only their labels give them meaning. SelectedTargetValue exists only in memory.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;
using PelneZa.Core.Model.MM;

namespace PelneZa.Core.Model.SD
{
    /// <summary>
    /// 수입입고마스터: a received (imported) item for a customer, with its quantity, route work order and
    /// the names of the next route steps; its pieces are the ItemReceiptDetail lines.
    /// </summary>
    [Table("ItemReceiptMaster", Schema = "SD")]
    public class ItemReceiptMaster : BaseEntity
    {
        #region 테이블 컬럼
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity), DisplayName("입고아이디")] public long IrmID { get; set; }
        [DisplayName("회사")] public string ComCode { get; set; }
        [DisplayName("사업부")] public string DivCode { get; set; }
        [DisplayName("거래처")] public string CustCode { get; set; }
        [DisplayName("품목아이디")] public long ItemID { get; set; }
        [DisplayName("품목코드")] public string ItemCode { get; set; }
        /// <summary>
        /// ReceiptQty and CompleteQty are stored separately, and IsCompleted is a separate flag;
        /// nothing in this class derives one from the others.
        /// </summary>
        [DisplayName("입고수량")] public decimal ReceiptQty { get; set; }
        [DisplayName("완료수량")] public decimal CompleteQty { get; set; }
        [DisplayName("완료")] public bool IsCompleted { get; set; }
        [DisplayName("접수일")] public DateTime ReceiptStartDate { get; set; }
        [DisplayName("출고예정일")] public DateTime? ReceiptEndDate { get; set; }
        /// <summary>
        /// Key of the route work order this receipt belongs to.
        /// </summary>
        [DisplayName("작업지시아이디")] public long PromID { get; set; }
        /// <summary>
        /// IrmAttr01 is a flag labelled as a non-quantity unit; IrmAttr02 to IrmAttr04 hold the
        /// names of route steps 1 to 3 as text.
        /// </summary>
        [DisplayName("비수량단위")] public bool IrmAttr01 { get; set; }
        [DisplayName("공정1")] public string IrmAttr02 { get; set; }
        [DisplayName("공정2")] public string IrmAttr03 { get; set; }
        [DisplayName("공정3")] public string IrmAttr04 { get; set; }
        /// <summary>
        /// The ship-out date is a string, unlike the DateTime ReceiptStartDate and ReceiptEndDate,
        /// so its type does not check or order it as a date.
        /// </summary>
        [DisplayName("출고일")] public string IrmAttr05 { get; set; }
        [DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true, Value = 1), DisplayName("사용")] public bool? IsUse { get; set; }
        [DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true, Value = 0), DisplayName("삭제")] public bool? IsRemove { get; set; }
        [DisplayName("생성자")] public string CreateUser { get; set; }
        [DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true, IsUpdate = true, Value = "sql:getdate()"), DisplayName("수정일")] public DateTime? UpdateDate { get; set; }
        [DisplayName("수정자")] public string UpdateUser { get; set; }
        #endregion

        #region 연결 객체
        /// <summary>
        /// 품목
        /// </summary>
        [EntityJoin(Mode = EntityJoinMode.Auto, IsAlwaysJoin = true, Mapping = new string[] { "ItemID = ItemID" })]
        public virtual ItemMaster Item { get; set; }

        /// <summary>
        /// 입고상세 목록, read with the header by IrmID. Starts empty, never null.
        /// </summary>
        [EntityJoin(Mode = EntityJoinMode.Auto, Mapping = new string[] { "IrmID = IrmID" })]
        public virtual List<ItemReceiptDetail> DetailItems { get; set; } = new List<ItemReceiptDetail>();
        #endregion

        #region ViewProperty
        /// <summary>
        /// NotMapped, so it is never read from or written to the table.
        /// </summary>
        [NotMapped, DisplayName("치식")] public string SelectedTargetValue { get; set; }
        #endregion
    }
}
