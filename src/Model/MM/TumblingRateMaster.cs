/*
 * Declares the TumblingRateMaster entity, mapped to table TumblingRateMaster in schema MM. A row
 * holds a rate code tied to an item, fifteen decimal rate columns (RcpRate1 to RcpRate15),
 * numbered spare attribute slots and the shared company, division, usage and audit columns. Every
 * property is get-only, so values come through the entity layer rather than assignment in code.
 */
namespace PelneZa.Core.Model.MM
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    using Wavegram.RxControls.Data.Entity;
    
    #region TumblingRateMaster

    [Table("TumblingRateMaster", Schema = "MM")]
    public class TumblingRateMaster : BaseEntity
    {
        #region 배합비율마스터

        #region Primitive

        /// <summary>
        /// Identity key generated by the database; TrmCode is a separate code column with no key
        /// attribute.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [DisplayName("배합비율아이디")]
        public long TrmID { get; }

        [DisplayName("배합비코드")]
        public string TrmCode { get; }

        #endregion

        #region Datum

        #region Primitive

        /// <summary>
        /// ItemID is a plain column here with no EntityJoin to ItemMaster, so ItemCode and ItemName
        /// are held as this table's own columns.
        /// </summary>
        public long ItemID { get; }

        [DisplayName("품명")]
        public string ItemCode { get; }

        [DisplayName("품명")]
        public string ItemName { get; }

        /// <summary>
        /// RcpRate1 through RcpRate8 each carry their own percentage-labelled DisplayName; they are
        /// decimal columns, and the code sets no range or sum on them.
        /// </summary>
        [DisplayName("정제수 (%)")]
        public decimal RcpRate1 { get; }

        [DisplayName("시즈닝분말 (%)")]
        public decimal RcpRate2 { get; }

        [DisplayName("숯불갈비소스 (%)")]
        public decimal RcpRate3 { get; }

        [DisplayName("락색소 (%)")]
        public decimal RcpRate4 { get; }

        [DisplayName("에르소르빈산 (%)")]
        public decimal RcpRate5 { get; }

        [DisplayName("아질산 (%)")]
        public decimal RcpRate6 { get; }

        [DisplayName("셀러리분말 (%)")]
        public decimal RcpRate7 { get; }

        [DisplayName("첨가물 (%)")]
        public decimal RcpRate8 { get; }

        /// <summary>
        /// RcpRate9 through RcpRate15 all carry the same DisplayName text as TrmID.
        /// </summary>
        [DisplayName("배합비율아이디")]
        public decimal RcpRate9 { get; }

        [DisplayName("배합비율아이디")]
        public decimal RcpRate10 { get; }

        [DisplayName("배합비율아이디")]
        public decimal RcpRate11 { get; }

        [DisplayName("배합비율아이디")]
        public decimal RcpRate12 { get; }

        [DisplayName("배합비율아이디")]
        public decimal RcpRate13 { get; }

        [DisplayName("배합비율아이디")]
        public decimal RcpRate14 { get; }

        [DisplayName("배합비율아이디")]
        public decimal RcpRate15 { get; }

        /// <summary>
        /// Five numbered spare slots each for string and decimal values, compared with three per
        /// type in SimulBomMaster.
        /// </summary>
        public string TrmAttr01 { get; }

        public string TrmAttr02 { get; }

        public string TrmAttr03 { get; }

        public string TrmAttr04 { get; }

        public string TrmAttr05 { get; }

        public decimal TrmDeAttr01 { get; }

        public decimal TrmDeAttr02 { get; }

        public decimal TrmDeAttr03 { get; }

        public decimal TrmDeAttr04 { get; }

        public decimal TrmDeAttr05 { get; }

        public string Remark { get; }

        #endregion

        #endregion

        #region Common

        #region Primitive

        /// <summary>
        /// In this table IsUse and IsRemove are non-nullable bool with no DbValue attributes,
        /// unlike the nullable pair in SimulBomMaster.
        /// </summary>
        public string ComCode { get; }

        public string DivCode { get; }

        public bool IsUse { get; }

        public bool IsRemove { get; }

        public DateTime CreateDate { get; }

        public string CreateUser { get; }

        public DateTime UpdateDate { get; }

        public string UpdateUser { get; }

        #endregion

        #endregion

        #endregion
    }

    #endregion
}
