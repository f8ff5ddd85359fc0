/*
 * Maps a row of the PP.PackageMaster table onto a BaseEntity subclass and adds three navigation
 * properties. Their EntityJoin attributes pair its columns with ItemMaster, ProductResultMaster
 * and ProductRouteResultMaster. Every property is get-only, so values come only from the private
 * fields. Two properties are marked NotMapped and carry values that do not come from the table
 * columns. The target item join is tagged as automatic and always joined, while the two result
 * links are tagged as manual and optional.
 */
namespace PelneZa.Core.Model.PP
{
    //포장지 마스터					
    
    using System;
    using System.ComponentModel.DataAnnotations;
	using System.ComponentModel.DataAnnotations.Schema;
    using Wavegram.RxControls.Data.Entity;
    
    [Table("PackageMaster", Schema = "PP")]
    public class PackageMaster : BaseEntity
    {
		private System.Int64 pkmID;
		private System.Int64 pmID;
		private System.Int64 targetItemID;
		private System.String targetItemCode;
		private System.String targetItemName;
		/// <summary>
		/// TuipLots, TuipItemIDs and TuipItemQtys are each a single string despite their plural
		/// names, and no code here parses them or checks that they line up with one another.
		/// </summary>
		private System.String tuipLots;
		private System.String tuipItemIDs;
		private System.String tuipItemQtys;
		private System.Int64 equipID;
		private System.String equipCode;
		private System.String equipName;
		private System.Decimal productQty;
		private System.Decimal productWeight;
		private System.Decimal equipQty;
		private System.Decimal equipWeight;
		private System.DateTime productDate;
		private System.DateTime prodStartDate;
		/// <summary>
		/// Only the end date is nullable, so an unset end reads as null, while ProdStartDate and
		/// ProductDate fall back to DateTime.MinValue.
		/// </summary>
		private System.Nullable<System.DateTime> prodEndDate;
		private System.Boolean isComplete;
		private System.Boolean isUseRawItem;
		private System.String pkmAttr01;
		private System.String pkmAttr02;
		private System.String pkmAttr03;
		private System.String pkmAttr04;
		private System.String pkmAttr05;
		private System.String remark;
		private System.String comCode;
		private System.String divCode;
		private System.Boolean isUse;
		private System.Boolean isRemove;
		private System.DateTime createDate;
		private System.String createUser;
		private System.DateTime updateDate;
		private System.String updateUser;
		/// <summary>
		/// These start as null and back the NotMapped properties below, so their values never come
		/// from the PackageMaster table.
		/// </summary>
		private System.String selectEquipCode = null;
		private System.String selectWorkerCode = null;
		/// <summary>
		/// Backing fields for the three navigation properties; they hold the joined entities and
		/// stay null until something assigns them.
		/// </summary>
		private PelneZa.Core.Model.MM.ItemMaster item;
		private ProductResultMaster resultMaster;
		private ProductRouteResultMaster resultRouteMaster;
    
    	[Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
		public System.Int64 PkmID
		{
		    get { return pkmID; }
		}
    
		public System.Int64 PmID
		{
		    get { return pmID; }
		}
    
		public System.Int64 TargetItemID
		{
		    get { return targetItemID; }
		}
    
		public System.String TargetItemCode
		{
		    get { return targetItemCode; }
		}
    
		public System.String TargetItemName
		{
		    get { return targetItemName; }
		}
    
		public System.String TuipLots
		{
		    get { return tuipLots; }
		}
    
		public System.String TuipItemIDs
		{
		    get { return tuipItemIDs; }
		}
    
		public System.String TuipItemQtys
		{
		    get { return tuipItemQtys; }
		}
    
		public System.Int64 EquipID
		{
		    get { return equipID; }
		}
    
		public System.String EquipCode
		{
		    get { return equipCode; }
		}
    
		public System.String EquipName
		{
		    get { return equipName; }
		}
    
		public System.Decimal ProductQty
		{
		    get { return productQty; }
		}
    
		public System.Decimal ProductWeight
		{
		    get { return productWeight; }
		}
    
		public System.Decimal EquipQty
		{
		    get { return equipQty; }
		}
    
		public System.Decimal EquipWeight
		{
		    get { return equipWeight; }
		}
    
		public System.DateTime ProductDate
		{
		    get { return productDate; }
		}
    
		public System.DateTime ProdStartDate
		{
		    get { return prodStartDate; }
		}
    
		public System.Nullable<System.DateTime> ProdEndDate
		{
		    get { return prodEndDate; }
		}
    
		/// <summary>
		/// IsComplete is stored independently of ProdEndDate, and nothing here requires an end date
		/// when the flag is true.
		/// </summary>
		public System.Boolean IsComplete
		{
		    get { return isComplete; }
		}
    
		public System.Boolean IsUseRawItem
		{
		    get { return isUseRawItem; }
		}
    
		public System.String PkmAttr01
		{
		    get { return pkmAttr01; }
		}
    
		public System.String PkmAttr02
		{
		    get { return pkmAttr02; }
		}
    
		public System.String PkmAttr03
		{
		    get { return pkmAttr03; }
		}
    
		public System.String PkmAttr04
		{
		    get { return pkmAttr04; }
		}
    
		public System.String PkmAttr05
		{
		    get { return pkmAttr05; }
		}
    
		public System.String Remark
		{
		    get { return remark; }
		}
    
		public System.String ComCode
		{
		    get { return comCode; }
		}
    
		public System.String DivCode
		{
		    get { return divCode; }
		}
    
		public System.Boolean IsUse
		{
		    get { return isUse; }
		}
    
		public System.Boolean IsRemove
		{
		    get { return isRemove; }
		}
    
		public System.DateTime CreateDate
		{
		    get { return createDate; }
		}
    
		public System.String CreateUser
		{
		    get { return createUser; }
		}
    
		public System.DateTime UpdateDate
		{
		    get { return updateDate; }
		}
    
		public System.String UpdateUser
		{
		    get { return updateUser; }
		}
    
		/// <summary>
		/// NotMapped keeps this property out of the table mapping, so it is neither read from nor
		/// written to a PackageMaster column.
		/// </summary>
		[NotMapped]
		public System.String SelectEquipCode
		{
		    get { return selectEquipCode; }
		}
    
		[NotMapped]
		public System.String SelectWorkerCode
		{
		    get { return selectWorkerCode; }
		}
    
    	/// <summary>
    	/// The mapping pairs this entity's TargetItemID with ItemMaster's ItemID. The attribute
    	/// sets Auto mode and IsAlwaysJoin to true, unlike the two result joins below.
    	/// </summary>
    	[EntityJoin(Mode=EntityJoinMode.Auto, IsAlwaysJoin = true, Mapping = new string[]{ "TargetItemID = ItemID"})]
		public virtual PelneZa.Core.Model.MM.ItemMaster Item
		{
		    get { return item; }
	    }
    
    	/// <summary>
    	/// This join is set to Manual mode with IsAlwaysJoin false, and it pairs PmID on both
    	/// sides. ResultMaster therefore stays at its null default unless it is populated.
    	/// </summary>
    	[EntityJoin(Mode=EntityJoinMode.Manual, IsAlwaysJoin = false, Mapping = new string[]{ "PmID = PmID"})]
		public virtual ProductResultMaster ResultMaster
		{
		    get { return resultMaster; }
	    }
    
    	/// <summary>
    	/// This mapping pairs PackageMaster's PmID with the PrmID column of
    	/// ProductRouteResultMaster, not with a PmID column there.
    	/// </summary>
    	[EntityJoin(Mode=EntityJoinMode.Manual, IsAlwaysJoin = false, Mapping = new string[]{ "PmID = PrmID"})]
		public virtual ProductRouteResultMaster ResultRouteMaster
		{
		    get { return resultRouteMaster; }
	    }
    
    }

}
