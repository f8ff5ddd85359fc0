/*
 * Declares the SimulBomMaster entity. Each row links an item to a parent item and carries
 * dimension, weight, price and spare attribute columns, plus the shared company, division, usage
 * and audit columns. ItemID and ParentItemID are the columns that the two DataJoin navigation
 * properties resolve against ItemMaster.ItemID, so these columns and the join mappings must change
 * together.
 */
namespace PelneZa.Core.Model.MM
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    using Wavegram.RxControls.Data.Entity;
    
    #region SimulBomMaster

    /// <summary>
    /// Maps to table SimulBomMaster in schema MM. Every column property is get-only, so rows are read
    /// through the entity layer rather than assigned in code.
    /// </summary>
    [Table("SimulBomMaster", Schema = "MM")]
    public class SimulBomMaster : BaseEntity
    {
        #region Common

        #region Primitive

        /// <summary>
        /// Identity key: the database assigns SbmID on insert, so code never supplies a value for
        /// it.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public long SbmID { get; }

        #endregion

        #region Foreign Key

        /// <summary>
        /// Both foreign-key columns point at ItemMaster.ItemID; the EntityJoin mapping strings
        /// below name these columns textually, so renaming either column breaks its join.
        /// </summary>
        public long ItemID { get; }
        public long ParentItemID { get; }

        #endregion

        #region Datum

        /// <summary>
        /// The numeric measurement, weight and price columns in this region are all decimal, except
        /// CutCount, which is an int count.
        /// </summary>
        public decimal Weft { get; }

        public decimal Slope { get; }

        public decimal Thickness { get; }

        public decimal Width { get; }

        public decimal Width_Work { get; }

        public decimal Length { get; }

        public decimal Height { get; }

        public decimal Weight { get; }

        public decimal Importance { get; }

        public int CutCount { get; }

        public decimal M_ExFunc { get; }

        public decimal Kg_ExFunc { get; }

        public decimal WeightM2 { get; }

        public decimal WeightM { get; }

        public decimal WeightUnit { get; }

        public decimal PriceIn { get; }

        public decimal PriceKg { get; }

        public decimal PriceM2 { get; }

        public decimal PriceM2_Rel { get; }

        public decimal PriceM { get; }

        public decimal PriceEA { get; }

        public decimal PriceRoll { get; }

        public string Remark { get; }

        public string SubRemark { get; }

        /// <summary>
        /// SbmAttr, SbmDeAttr and SbmIsAttr are three numbered spare slots each for string, decimal
        /// and bool values.
        /// </summary>
        public string SbmAttr01 { get; }

        public string SbmAttr02 { get; }

        public string SbmAttr03 { get; }

        public decimal SbmDeAttr01 { get; }

        public decimal SbmDeAttr02 { get; }

        public decimal SbmDeAttr03 { get; }

        public bool SbmIsAttr01 { get; }

        public bool SbmIsAttr02 { get; }

        public bool SbmIsAttr03 { get; }
        #endregion

        #region Primitive

        [DisplayName("회사")]
        public string ComCode { get; }

        [DisplayName("사업부")]
        public string DivCode { get; }

        /// <summary>
        /// IsUse and IsRemove are nullable; their DbValue attributes carry Value 1 and 0 with IsNew
        /// and the NullOrEmpty option, for a row whose value is null or empty.
        /// </summary>
        [DbValue(IsNew = true, Value = 1, ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty)]
        [DisplayName("사용")]
        public bool? IsUse { get; }

        [DbValue(IsNew = true, Value = 0, ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty)]
        [DisplayName("삭제")]
        public bool? IsRemove { get; }

        [DisplayName("생성일")]
        public DateTime CreateDate { get; }

        [DisplayName("생성자")]
        public string CreateUser { get; }

        [DisplayName("수정일")]
        public DateTime UpdateDate { get; }

        [DisplayName("수정자")]
        public string UpdateUser { get; }

        #endregion

        #region DataJoin

        /// <summary>
        /// Auto join that matches this row's ItemID to ItemMaster.ItemID; ParentItem below joins
        /// ParentItemID to the same ItemMaster key, so both navigations can resolve to ItemMaster
        /// rows.
        /// </summary>
        [EntityJoin(Mapping = new string[] { "ItemID = ItemID" }, Mode = EntityJoinMode.Auto)]
        public virtual ItemMaster Item { get; set; }

        [EntityJoin(Mapping = new string[] { "ParentItemID = ItemID" }, Mode = EntityJoinMode.Auto)]
        public virtual ItemMaster ParentItem { get; }

        #endregion

        #endregion
    }

    #endregion
}
