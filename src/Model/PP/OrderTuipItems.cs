/*
 * Maps a row of the PP.OrderTuipItems table onto a BaseEntity subclass. Each column is held in a
 * private field and exposed through a property of the same name. The class has no methods and no
 * logic, so any order ID, lot number or sequence stored here is written and read exactly as given.
 */
namespace PelneZa.Core.Model.PP
{
    //투입이력 테이블					
    
    using System;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
	using System.ComponentModel.DataAnnotations.Schema;
    using Wavegram.RxControls.Data.Entity;
    
    /// <summary>
    /// One row per material lot fed into an order. The key, EquipID and attribute columns are
    /// get-only, so values reach those fields only through whatever populates them outside this
    /// class; nothing here validates any of the values.
    /// </summary>
    [Table("OrderTuipItems", Schema = "PP")]
    public class OrderTuipItems : BaseEntity
    {
		/// <summary>
		/// Backing fields start at their type defaults: 0 for the Int64, Int32 and Decimal fields,
		/// null for strings, false for booleans and DateTime.MinValue for the two dates.
		/// </summary>
		private System.Int64 otiID;
		private System.String orderType;
		private System.Int64 orderID;
		private System.String orderNo;
		private System.Int32 seq;
		private System.Int64 smID;
		private System.String smLotNo;
		private System.Int64 equipID;
		private System.String otiAttr01;
		private System.String otiAttr02;
		private System.String otiAttr03;
		private System.Decimal otiDeAttr01;
		private System.Decimal otiDeAttr02;
		private System.Decimal otiDeAttr03;
		private System.Boolean otiIsAttr01;
		private System.Boolean otiIsAttr02;
		private System.Boolean otiIsAttr03;
		private System.String comCode;
		private System.String divCode;
		private System.Boolean isUse;
		private System.Boolean isRemove;
		private System.DateTime createDate;
		private System.String createUser;
		private System.DateTime updateDate;
		private System.String updateUser;
    
    	/// <summary>
    	/// The identity option leaves this key to the database on insert. With no setter, code
    	/// outside the class cannot assign it, and a new instance reports 0 until it is populated.
    	/// </summary>
    	[Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
		[DisplayName("투입아이디")]
		public System.Int64 OtiID
		{
		    get { return otiID; }
		}
    
		public System.String OrderType
		{
		    get { return orderType; } set { orderType = value; }
		}
    
		/// <summary>
		/// OrderID and OrderNo are stored separately, and nothing here keeps them consistent; the
		/// same holds for SmID and SmLotNo.
		/// </summary>
		public System.Int64 OrderID
		{
		    get { return orderID; } set { orderID = value; }
		}
    
		public System.String OrderNo
		{
		    get { return orderNo; } set { orderNo = value; }
		}
    
		public System.Int32 Seq
		{
		    get { return seq; } set { seq = value; }
		}
    
		public System.Int64 SmID
		{
		    get { return smID; } set { smID = value; }
		}
    
		public System.String SmLotNo
		{
		    get { return smLotNo; } set { smLotNo = value; }
		}
    
		public System.Int64 EquipID
		{
		    get { return equipID; }
		}
    
		public System.String OtiAttr01
		{
		    get { return otiAttr01; }
		}
    
		public System.String OtiAttr02
		{
		    get { return otiAttr02; }
		}
    
		public System.String OtiAttr03
		{
		    get { return otiAttr03; }
		}
    
		/// <summary>
		/// These decimals default to 0, so reading a zero does not show whether the column held 0
		/// or was never set.
		/// </summary>
		public System.Decimal OtiDeAttr01
		{
		    get { return otiDeAttr01; }
		}
    
		public System.Decimal OtiDeAttr02
		{
		    get { return otiDeAttr02; }
		}
    
		public System.Decimal OtiDeAttr03
		{
		    get { return otiDeAttr03; }
		}
    
		public System.Boolean OtiIsAttr01
		{
		    get { return otiIsAttr01; }
		}
    
		public System.Boolean OtiIsAttr02
		{
		    get { return otiIsAttr02; }
		}
    
		public System.Boolean OtiIsAttr03
		{
		    get { return otiIsAttr03; }
		}
    
		public System.String ComCode
		{
		    get { return comCode; } set { comCode = value; }
		}
    
		public System.String DivCode
		{
		    get { return divCode; } set { divCode = value; }
		}
    
		/// <summary>
		/// IsUse and IsRemove are independent flags, and no code here stops both from being true at
		/// once.
		/// </summary>
		public System.Boolean IsUse
		{
		    get { return isUse; } set { isUse = value; }
		}
    
		public System.Boolean IsRemove
		{
		    get { return isRemove; } set { isRemove = value; }
		}
    
		/// <summary>
		/// CreateDate and UpdateDate are plain settable DateTime values that nothing in this class
		/// stamps, so they stay DateTime.MinValue unless a caller sets them.
		/// </summary>
		public System.DateTime CreateDate
		{
		    get { return createDate; } set { createDate = value; }
		}
    
		public System.String CreateUser
		{
		    get { return createUser; } set { createUser = value; }
		}
    
		public System.DateTime UpdateDate
		{
		    get { return updateDate; } set { updateDate = value; }
		}
    
		public System.String UpdateUser
		{
		    get { return updateUser; } set { updateUser = value; }
		}
    
    }

}
