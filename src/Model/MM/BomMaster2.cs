/*
 * Defines one MM-schema bill-of-materials row: a parent item with its requirement quantity and up
 * to six input items, each given as an ID in one numbered slot and a quantity in the matching
 * slot. The entity also holds free attribute columns, use and remove flags and audit fields.
 * EntityJoin attributes link the parent ItemID and each input ID to ItemMaster rows.
 */
using Wavegram.RxControls.Data;
using Wavegram.RxControls.Data.Entity;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using PelneZa.Core.Model.MM;
using NCalc;

namespace PelneZa.Core.Model.MM
{
    /// <summary>
    /// Maps the class to table BomMaster2 in schema MM; the properties below are the row's columns.
    /// </summary>
    [Table("BomMaster2", Schema = "MM")]
    public class BomMaster2 : BaseEntity
    {
        /// <summary>
        /// Identity key, so the database assigns BomID on insert and a new row's value is not
        /// chosen in code.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [DisplayName("품목아이디")]
        public long BomID { get; set; }

        [DisplayName("회사")]
        public string ComCode { get; set; }

        [DisplayName("사업부")]
        public string DivCode { get; set; }

        /// <summary>
        /// Links this row to its parent item; the automatic join on Item uses this column.
        /// </summary>
        [DisplayName("아이템 아이디")]
        public long ItemID { get; set; }

        [DisplayName("품목코드")]
        public string ItemCode { get; set; }

        [DisplayName("소요량")]
        public decimal Requirements { get; set; }

        /// <summary>
        /// Six optional input-item slots; slot N pairs TuipItemIDN with TuipItemQtyN and with the
        /// TuipItemN join below, so a change to one slot must touch all three.
        /// </summary>
        public long? TuipItemID1 { get; set; }
        public long? TuipItemID2 { get; set; }
        public long? TuipItemID3 { get; set; }
        public long? TuipItemID4 { get; set; }
        public long? TuipItemID5 { get; set; }
        public long? TuipItemID6 { get; set; }

        /// <summary>
        /// Quantities for the input slots; nullable like the IDs, so an unused slot can leave both
        /// null.
        /// </summary>
        public decimal? TuipItemQty1 { get; set; }
        public decimal? TuipItemQty2 { get; set; }
        public decimal? TuipItemQty3 { get; set; }
        public decimal? TuipItemQty4 { get; set; }
        public decimal? TuipItemQty5 { get; set; }
        public decimal? TuipItemQty6 { get; set; }


        [DisplayName("투입 최소수량 체크")]
        public string BomAttr01 { get; set; }

        /// <summary>
        /// Unlike the string attribute columns, this flag is a non-nullable bool and is false
        /// unless set.
        /// </summary>
        [DisplayName("환산단위중량 사용여부")]
        public bool BomAttr02 { get; set; }

        [DisplayName("속성3")]
        public string BomAttr03 { get; set; }

        /// <summary>
        /// The only nullable decimal among the attribute columns.
        /// </summary>
        [DisplayName(" 소모가")]
        public decimal? BomAttr04 { get; set; }

        [DisplayName("속성5")]
        public string BomAttr05 { get; set; }

        [DisplayName("속성6")]
        public string BomAttr06 { get; set; }

        [DisplayName("속성7")]
        public string BomAttr07 { get; set; }

        [DisplayName("속성8")]
        public string BomAttr08 { get; set; }

        [DisplayName("속성9")]
        public string BomAttr09 { get; set; }

        [DisplayName("속성10")]
        public string BomAttr10 { get; set; }

        [DisplayName("속성11")]
        public string BomAttr11 { get; set; }

        [DisplayName("속성12")]
        public string BomAttr12 { get; set; }

        [DisplayName("속성13")]
        public string BomAttr13 { get; set; }

        [DisplayName("속성13")]
        public string BomAttr14 { get; set; }

        [DisplayName("속성13")]
        public string BomAttr15 { get; set; }

        /// <summary>
        /// The DbValue attributes on Remark, IsUse and IsRemove carry the NullOrEmpty option with
        /// IsNew set, naming "", 1 and 0 as their values.
        /// </summary>
        [DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true, Value = "")]
        [DisplayName("비고")]
        public string Remark { get; set; }

        [DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true, Value = 1)]
        [DisplayName("사용")]
        public bool? IsUse { get; set; }

        [DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true, Value = 0)]
        [DisplayName("삭제")]
        public bool? IsRemove { get; set; }

        /// <summary>
        /// Non-nullable DateTime, so an unset audit date holds DateTime.MinValue rather than null.
        /// </summary>
        [DisplayName("생성일")]
        public DateTime CreateDate { get; set; }

        [DisplayName("생성자")]
        public string CreateUser { get; set; }

        [DisplayName("수정일")]
        public DateTime UpdateDate { get; set; }

        [DisplayName("수정자")]
        public string UpdateUser { get; set; }

        /// <summary>
        /// The parent ItemMaster is joined automatically on ItemID; the get-only property has no
        /// initializer and is null unless assigned.
        /// </summary>
        [EntityJoin(Mode = EntityJoinMode.Auto, Mapping = new[] { "ItemID = ItemID", })]
        public virtual ItemMaster Item { get; }
        /// <summary>
        /// Each input join property reads a private field that starts as an empty ItemMaster, so it
        /// is never null before a join runs.
        /// </summary>
        ItemMaster tuipItem1 = new ItemMaster();
        /// <summary>
        /// Manual join maps TuipItemID1 to ItemMaster.ItemID with an empty target filter; slots 2
        /// to 6 repeat this pattern with their own IDs.
        /// </summary>
        [EntityJoin(Mode = EntityJoinMode.Manual, Mapping = new[] { "TuipItemID1 = ItemID" }, TargetFilter = @"")]
        public virtual ItemMaster TuipItem1 => tuipItem1;
        ItemMaster tuipItem2 = new ItemMaster();
        [EntityJoin(Mode = EntityJoinMode.Manual, Mapping = new[] { "TuipItemID2 = ItemID" }, TargetFilter = @"")]
        public virtual ItemMaster TuipItem2 => tuipItem2;
        ItemMaster tuipItem3 = new ItemMaster();
        [EntityJoin(Mode = EntityJoinMode.Manual, Mapping = new[] { "TuipItemID3 = ItemID" }, TargetFilter = @"")]
        public virtual ItemMaster TuipItem3 => tuipItem3;
        ItemMaster tuipItem4 = new ItemMaster();
        [EntityJoin(Mode = EntityJoinMode.Manual, Mapping = new[] { "TuipItemID4 = ItemID" }, TargetFilter = @"")]
        public virtual ItemMaster TuipItem4 => tuipItem4;
        ItemMaster tuipItem5 = new ItemMaster();
        [EntityJoin(Mode = EntityJoinMode.Manual, Mapping = new[] { "TuipItemID5 = ItemID" }, TargetFilter = @"")]
        public virtual ItemMaster TuipItem5 => tuipItem5;
        ItemMaster tuipItem6 = new ItemMaster();
        [EntityJoin(Mode = EntityJoinMode.Manual, Mapping = new[] { "TuipItemID6 = ItemID" }, TargetFilter = @"")]
        public virtual ItemMaster TuipItem6 => tuipItem6;

    }
}
