/*
 * Maps a row of the PP.PackageDetail table onto a BaseEntity subclass. Every property is get-only,
 * including the audit columns, so instances are read-only through their public surface and their
 * values come only from the private fields.
 */
namespace PelneZa.Core.Model.PP
{
    //포장지 상세					
    
    using System;
    using System.ComponentModel.DataAnnotations;
	using System.ComponentModel.DataAnnotations.Schema;
    using Wavegram.RxControls.Data.Entity;
    
    [Table("PackageDetail", Schema = "PP")]
    public class PackageDetail : BaseEntity
    {
		private System.Int64 pkdID;
		/// <summary>
		/// PkmID shares its name with PackageMaster's identity key. This class holds single
		/// TuipLot, TuipItemID and TuipItemQty values where PackageMaster holds plural-named
		/// strings, and it declares no join attribute of its own.
		/// </summary>
		private System.Int64 pkmID;
		private System.Int64 pmID;
		private System.String tuipLot;
		private System.Int64 tuipItemID;
		private System.Decimal tuipItemQty;
		private System.String pkdAttr01;
		private System.String pkdAttr02;
		private System.String pkdAttr03;
		private System.String pkdAttr04;
		private System.String pkdAttr05;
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
    	/// The database assigns this identity key on insert; a PackageDetail built in code has no
    	/// setter to call, so it keeps 0 here.
    	/// </summary>
    	[Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
		public System.Int64 PkdID
		{
		    get { return pkdID; }
		}
    
		public System.Int64 PkmID
		{
		    get { return pkmID; }
		}
    
		public System.Int64 PmID
		{
		    get { return pmID; }
		}
    
		public System.String TuipLot
		{
		    get { return tuipLot; }
		}
    
		public System.Int64 TuipItemID
		{
		    get { return tuipItemID; }
		}
    
		/// <summary>
		/// The decimal quantity defaults to 0m, so an unpopulated instance reads as a zero quantity
		/// rather than as a missing one.
		/// </summary>
		public System.Decimal TuipItemQty
		{
		    get { return tuipItemQty; }
		}
    
		public System.String PkdAttr01
		{
		    get { return pkdAttr01; }
		}
    
		public System.String PkdAttr02
		{
		    get { return pkdAttr02; }
		}
    
		public System.String PkdAttr03
		{
		    get { return pkdAttr03; }
		}
    
		public System.String PkdAttr04
		{
		    get { return pkdAttr04; }
		}
    
		public System.String PkdAttr05
		{
		    get { return pkdAttr05; }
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
    
		/// <summary>
		/// IsUse and IsRemove have no setter either, so these flags cannot be changed through the
		/// class's properties.
		/// </summary>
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
    
    }

}
