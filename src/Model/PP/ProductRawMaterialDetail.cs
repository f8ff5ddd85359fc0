/*
 * Maps one row of the PP.ProductRawMaterialDetail table: a raw or sub material lot consumed by a
 * production result, with its consumed, good and bad quantities, weight and warehouse. Key values
 * such as PrmmID, ItemID, WhCode, LotNo, ComCode and DivCode feed EntityJoin declarations. Each
 * declaration pairs a local property name with a column on the related entity. Three NotMapped
 * properties hold search bounds rather than stored data. The closing region carries company,
 * division, use and delete flags and the audit columns.
 */
using PelneZa.Core.Model.BS;
using PelneZa.Core.Model.MM;
using PelneZa.Core.Model.ST;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data;
using Wavegram.RxControls.Data.Entity;
using Wavegram.RxEntityFramework;

namespace PelneZa.Core.Model.PP
{
    /// <summary>
    /// Bound to table ProductRawMaterialDetail in schema PP; members marked NotMapped below stay
    /// out of that mapping.
    /// </summary>
    [Table("ProductRawMaterialDetail", Schema = "PP")]
    public class ProductRawMaterialDetail : BaseEntity
    {
        /// <summary>
        /// Primary key whose value comes from the database identity column rather than from code.
        /// </summary>
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [DisplayName("")]
        public long PrmdID { get; }

        /// <summary>
        /// Parent key, matched to ProductRawMaterialMaster.PrmmID through the MasterItem join
        /// below.
        /// </summary>
        public long PrmmID { get; set; }

        /// <summary>
        /// 생산실적일자
        /// </summary>
        [DisplayName("생산기준일")]
        public DateTime? ResultDate { get; set; }

        /// <summary>
        /// 원천 실적 번호
        /// </summary>
        public string PrmdNo { get; set; }

        /// <summary>
        /// Key of the produced item, matched by the Auto join on Item; ItemCode is stored beside it
        /// but takes no part in that join.
        /// </summary>
        public long ItemID { get; set; }

        /// <summary>
        /// 생산품 품목코드
        /// </summary>
        [DisplayName("생산품 품목")]
        public string ItemCode { get; set; }

        /// <summary>
        /// 원부자재 LOT 번호
        /// </summary>
        public string LotNo { get; set; }

        /// <summary>
        /// 원부자재 소비량
        /// </summary>
        public decimal ItemQty { get; set; }

        /// <summary>
        /// 원자재 양품
        /// </summary>
        public decimal ItemGoodQty { get; set; }

        /// <summary>
        /// 원자재 불량
        /// </summary>
        public decimal ItemBadQty { get; }

        /// <summary>
        /// 원자재 무게
        /// </summary>
        public decimal ItemWeight { get; }

        /// <summary>
        /// 창고
        /// </summary>
        [DisplayName("창고")]
        public string WhCode { get; set; }

        /// <summary>
        /// 실적 속성1
        /// </summary>
        public string PrmdAttr01 { get; }

        /// <summary>
        /// 실적 속성2
        /// </summary>
        public string PrmdAttr02 { get; }

        /// <summary>
        /// 실적 속성3
        /// </summary>
        public string PrmdAttr03 { get; }

        /// <summary>
        /// 실적 속성4
        /// </summary>
        public string PrmdAttr04 { get; }

        /// <summary>
        /// 실적 속성5
        /// </summary>
        public string PrmdAttr05 { get; }

        /// <summary>
        /// 검색-시작일
        /// </summary>
        [NotMapped]
        [DisplayName("시작일")]
        public DateTime? FrDate { get; }

        /// <summary>
        /// 검색-종료일
        /// </summary>
        [NotMapped]
        [DisplayName("종료일")]
        public DateTime? ToDate { get; }

        /// <summary>
        /// 검색-ItemCode
        /// </summary>
        [NotMapped]
        [DisplayName("원자재품목")]
        public string RawItemCode { get; }

        /// <summary>
        /// Each Mapping entry reads "local = target", here ItemID on both sides, and Mode is Auto.
        /// </summary>
        [EntityJoin(
            Mapping = new[] { nameof(ItemID) + " = " + nameof(ItemID) },
            Mode = EntityJoinMode.Auto)]
        public virtual ItemMaster Item { get; set; }

        /// <summary>
        /// Unlike Item and WhCodeItem, this join sets no Mode.
        /// </summary>
        [EntityJoin(Mapping = new[] { nameof(PrmmID) + " = " + nameof(PrmmID) })]
        public virtual ProductRawMaterialMaster MasterItem { get; set; }

        /// <summary>
        /// Matches WhCode to CodeValue and DivCode to DivCode, so one warehouse code in two
        /// divisions resolves to separate rows. The filter keeps only rows of group 'M0030' with
        /// IsUSE = 1, and only CodeName and CodeValue are pulled.
        /// </summary>
        [EntityJoin(Mapping = new[] { nameof(WhCode) + " = " + nameof(GroupCodeItem.CodeValue), nameof(DivCode) + " = " + nameof(DivCode) },
            TargetFilter = "[AUTO].GroupCode = 'M0030' AND [AUTO].IsUSE = 1",
            Columns = new[] { nameof(GroupCodeItem.CodeName), nameof(GroupCodeItem.CodeValue) },
            Mode = EntityJoinMode.Auto)]
        public virtual GroupCodeItem WhCodeItem { get; } // 창고


        /// <summary>
        /// Matched on LotNo alone; the mapping adds no item or warehouse condition.
        /// </summary>
        [EntityJoin(Mapping = new[] { nameof(LotNo) + " = " + nameof(ItemStockMaster.LotNo)})]
        public virtual ItemStockMaster StockItem { get; }
        public virtual IEnumerable<ItemStockMaster> StockItems { get; }
        public virtual IEnumerable<ItemStockHistory> StockHistoryItems { get; }

        #region BaseEntity

        /// <summary>
        /// Matched to V_ComCodes.CodeValue by ComCodeItem.
        /// </summary>
        [DisplayName("회사")]
        public string ComCode { get; set; }

        /// <summary>
        /// Takes part in two joins, the warehouse lookup in WhCodeItem and the division lookup in
        /// DivCodeItem.
        /// </summary>
        [DisplayName("사업부")]
        public string DivCode { get; set; }

        // 사용(Y-1, N-0)
        [DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true, Value = 1)]
        [DisplayName("사용")]
        public bool? IsUse { get; set; }

        // 삭제(Y-1, N-0)
        [DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true, Value = 0)]
        [DisplayName("삭제")]
        public bool? IsRemove { get; set; }

        // 생성일
        [DisplayName("생성일")]
        public DateTime CreateDate { get; set; }

        // 생성자
        [DisplayName("생성자")]
        public string CreateUser { get; set; }

        // 수정일
        [DisplayName("수정일")]
        public DateTime UpdateDate { get; set; }

        // 수정자
        [DisplayName("수정자")]
        public string UpdateUser { get; set; }

        /// <summary>
        /// Looks up the company by matching ComCode to V_ComCodes.CodeValue; IsAlwaysJoin is false
        /// here and on DivCodeItem.
        /// </summary>
        [EntityJoin(Mapping = new[] { nameof(ComCode) + " = " + nameof(V_ComCodes.CodeValue) }, IsAlwaysJoin = false)]
        public virtual V_ComCodes ComCodeItem { get; }

        /// <summary>
        /// 사업부
        /// </summary>
        [EntityJoin(Mapping = new[] { nameof(DivCode) + " = " + nameof(V_DivCodes.CodeValue), "DivCode = DivCode" }, IsAlwaysJoin = false)]
        public virtual V_DivCodes DivCodeItem { get; }

        #endregion
    }
}
