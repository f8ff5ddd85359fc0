/*
 * Maps one row of the PP.ProductScheduleMaster table to an entity whose properties all have
 * private setters, so values are set by the data layer rather than by callers. Most properties are
 * plain columns. FrDate and ToDate are excluded from the table mapping. The two virtual
 * GroupCodeItem properties are filled by EntityJoin attributes that match WorkType and WcCode
 * against CodeValue.
 */
using PelneZa.Core.Model.BS;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.PP
{
    [Table("ProductScheduleMaster", Schema = "PP")]
    public class ProductScheduleMaster : BaseEntity
    {
        /// <summary>
        /// The Identity option means the database assigns PsmID on insert, so it has no meaningful
        /// value before the row is saved.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public long PsmID { get; private set; }

        public DateTime WorkDate { get; private set; }

        [DisplayName("작업구분")]
        public String WorkType { get; private set; }

        [DisplayName("공정")]
        public String WcCode { get; private set; }

        [DisplayName("완료여부")]
        public bool IsCompleted { get; private set; }
        public Int64 ItemID { get; private set; }

        public Decimal WorkQty { get; private set; }

        public String WorkContents { get; private set; }

        public String Remark { get; private set; }

        public String PsmAttr01 { get; private set; }

        public String PsmAttr02 { get; private set; }

        public String PsmAttr03 { get; private set; }

        public Decimal PsmDeAttr01 { get; private set; }

        public Decimal PsmDeAttr02 { get; private set; }

        public Decimal PsmDeAttr03 { get; private set; }

        public Boolean PsmIsAttr01 { get; private set; }

        public Boolean PsmIsAttr02 { get; private set; }

        public Boolean PsmIsAttr03 { get; private set; }

        public String ComCode { get; private set; }

        public String DivCode { get; private set; }

        public bool IsUse { get; private set; }

        public bool IsRemove { get; private set; }

        public DateTime CreateDate { get; private set; }

        public String CreateUser { get; private set; }

        public DateTime UpdateDate { get; private set; }

        public String UpdateUser { get; private set; }

        /// <summary>
        /// NotMapped keeps FrDate and ToDate out of the table's columns, so they are never read
        /// from or written to it.
        /// </summary>
        [DisplayName("시작일")]
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public DateTime FrDate { get; private set; }

        [DisplayName("종료일")]
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public DateTime ToDate { get; private set; }



        /// <summary>
        /// Joins on WorkType = CodeValue and brings back only CodeName and CodeValue. The filter
        /// limits candidates to one group code and to rows with IsUSE = 1.
        /// </summary>
        [EntityJoin(Columns = new[] { "CodeName", "CodeValue" }, Mapping = new[] { "WorkType = CodeValue" }, Mode = EntityJoinMode.Auto, TargetFilter = "[AUTO].GroupCode = 'T0160' AND [AUTO].IsUSE = 1")]
        public virtual GroupCodeItem WorkTypeItem { get; private set; }

        /// <summary>
        /// Uses the same join pattern for WcCode, filtered to a different group code.
        /// </summary>
        [EntityJoin(Columns = new[] { "CodeName", "CodeValue" }, Mapping = new[] { "WcCode = CodeValue" }, Mode = EntityJoinMode.Auto, TargetFilter = "[AUTO].GroupCode = 'M0010' AND [AUTO].IsUSE = 1")]
        public virtual GroupCodeItem WcCodeItem { get; private set; }

    }
}
