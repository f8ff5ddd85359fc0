using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.PP
{
    /// <summary>
    /// One BOM production result (생산실적): the product lot put into stock for an order line, with
    /// ProductResultDetail rows for the product and for each consumed material.
    /// </summary>
    [Table("ProductResultMaster", Schema = "PP")]
    public class ProductResultMaster : BaseEntity
    {
        private decimal qty;

        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity), DisplayName("생산실적아이디")] public long PmID { get; set; }
        [DisplayName("생산실적번호")] public string PmNo { get; set; }
        /// <summary>
        /// PmNo of the first box of one registration; all boxes registered together share it.
        /// </summary>
        [DisplayName("실적묶음번호")] public string PmSetNo { get; set; }
        [DisplayName("실적일")] public DateTime? PmDate { get; set; }
        [DisplayName("생산지시아이디")] public long PomID { get; set; }
        [DisplayName("생산지시상세아이디")] public long PodID { get; set; }
        [DisplayName("품목아이디")] public long ItemID { get; set; }
        [DisplayName("품목코드")] public string ItemCode { get; set; }

        /// <summary>
        /// Raises PropertyChanged when it changes, so a result being edited can recalculate its
        /// material quantities (Qty times each detail's Requirements).
        /// </summary>
        [DisplayName("수량")]
        public decimal Qty
        {
            get { return this.qty; }
            set
            {
                if (this.qty == value) return;
                this.qty = value;
                OnPropertyChanged();
            }
        }

        [DisplayName("양품수량")] public decimal GoodQty { get; set; }
        [DisplayName("불량수량")] public decimal BadQty { get; set; }
        [DisplayName("양품여부")] public bool IsGoodQty { get; set; }
        [DisplayName("불량여부")] public bool IsBadQty { get; set; }
        [DisplayName("불량항목")] public string BadTypeCode { get; set; }
        [DisplayName("로트번호")] public string LotNo { get; set; }
        [DisplayName("창고")] public string WhCode { get; set; }
        [DisplayName("작업장")] public string WcCode { get; set; }
        [DisplayName("수치속성1")] public decimal? ItemDeAttr01 { get; set; }
        [DisplayName("수치속성2")] public decimal? ItemDeAttr02 { get; set; }
        [DisplayName("수치속성3")] public decimal? ItemDeAttr03 { get; set; }
        /// <summary>
        /// ActCode of the stock movements written when the result was created, and of its cancel.
        /// </summary>
        [DisplayName("등록작업코드")] public string AddActCode { get; set; }
        [DisplayName("취소작업코드")] public string RemoveActCode { get; set; }
        [DisplayName("회사")] public string ComCode { get; set; }
        [DisplayName("사업부")] public string DivCode { get; set; }
        [DbValue(Value = "", ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true), DisplayName("비고")] public string Remark { get; set; }
        [DbValue(Value = 1, ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true), DisplayName("사용")] public bool? IsUse { get; set; }
        [DbValue(Value = 0, ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true), DisplayName("삭제")] public bool? IsRemove { get; set; }
        [DisplayName("생성일")] public DateTime CreateDate { get; set; }
        [DisplayName("생성자")] public string CreateUser { get; set; }
        [DisplayName("수정일")] public DateTime UpdateDate { get; set; }
        [DisplayName("수정자")] public string UpdateUser { get; set; }

        #region :: 조회용 속성 ::
        /// <summary>
        /// Lots picked for input (투입) and whether they are consumed in their picking order
        /// (TuipSeq) rather than by stock date; set while the result is entered, never stored.
        /// </summary>
        [NotMapped, DisplayName("투입로트")] public ICollection<PelneZa.Core.Model.ST.ItemStockMaster> TuipItems { get; set; } = new ObservableCollection<PelneZa.Core.Model.ST.ItemStockMaster>();
        [NotMapped, DisplayName("투입순서사용")] public bool IsUseTuipSeq { get; set; }
        #endregion

        #region :: 참조 조인 엔터티 ::
        /// <summary>
        /// 품목
        /// </summary>
        [EntityJoin(Mode = EntityJoinMode.Auto, Mapping = new string[] { "ItemID = ItemID" })]
        public virtual PelneZa.Core.Model.MM.ItemMaster Item { get; set; }

        /// <summary>
        /// 작업장 (M0010; its CodeAttr02 lists the back-flush source warehouses)
        /// </summary>
        [EntityJoin(Mode = EntityJoinMode.Auto, TargetFilter = "[AUTO].GroupCode = 'M0010' AND [AUTO].IsUSE = 1", Mapping = new string[] { "WcCode = CodeValue", "ComCode = ComCode", "DivCode = DivCode" })]
        public virtual PelneZa.Core.Model.BS.GroupCodeItem WcCodeItem { get; set; }

        /// <summary>
        /// 생산지시상세
        /// </summary>
        [EntityJoin(Mode = EntityJoinMode.Auto, Mapping = new string[] { "PodID = PodID" })]
        public virtual ProductOrderDetail OrderItem { get; set; }

        /// <summary>
        /// Result lines and their stock history, filled by the code that loads or builds the result.
        /// </summary>
        [EntityJoin(Mode = EntityJoinMode.Manual, Mapping = new string[] { "PmID = PmID" })]
        public virtual IEnumerable<ProductResultDetail> DetailItems { get; set; }

        [EntityJoin(Mode = EntityJoinMode.Manual, Mapping = new string[] { "PmID = FrMsID", "PmNo = FrMsNo" })]
        public virtual IEnumerable<PelneZa.Core.Model.ST.ItemStockHistory> StockHistoryItems { get; set; }
        #endregion
    }
}
