using System;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.PP
{
    /// <summary>
    /// Read-only summary row per production result, comparing material input with product output to
    /// show loss weight and loss rate.
    /// </summary>
    public class ProductRawMaterialDetail_ViewModel : BaseEntity
    {
        /// <summary>
        /// Key of the ProductRawMaterialMaster this summary row belongs to.
        /// </summary>
        public long PrmmID { get; }

        /// <summary>
        /// 원부자재
        /// </summary>
        public string RawMaterialItemCode { get; }

        /// <summary>
        /// 원부자재명
        /// </summary>
        public string RawMaterialItemName { get; }

        /// <summary>
        /// 원부자재 투입수량
        /// </summary>
        public decimal RawMaterialItemQty { get; }

        /// <summary>
        /// 원부자재 단위
        /// </summary>
        public string RawMaterialUnit { get; }

        /// <summary>
        /// 원부자재 무게
        /// </summary>
        public decimal RawMaterialItemWeight { get; }

        /// <summary>
        /// 원부자재 무게 단위
        /// </summary>
        public string RawMaterialWeightUnit { get; }

        /// <summary>
        /// 로스량
        /// </summary>
        public decimal LossWeight { get; }

        /// <summary>
        /// 로스율
        /// </summary>
        public decimal LossRate { get; }

        /// <summary>
        /// 생산실적일자
        /// </summary>
        public DateTime ResultDate { get; }

        /// <summary>
        /// 생산품 품목코드
        /// </summary>
        public string ItemCode { get; }

        /// <summary>
        /// 생산품명
        /// </summary>
        public string ItemName { get; }

        /// <summary>
        /// 생산수량
        /// </summary>
        public decimal ItemQty { get; }

        /// <summary>
        /// 생산단위
        /// </summary>
        public string ItemUnit { get; }

        /// <summary>
        /// 생산품 무게
        /// </summary>
        public decimal ItemWeight { get; }

        /// <summary>
        /// 생산품 무게단위
        /// </summary>
        public string ItemWeightUnit { get; }

        /// <summary>
        /// 창고
        /// </summary>
        public string WhCodeName { get; }
    }
}
