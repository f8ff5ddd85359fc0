/*
 * Describes one row of the Sample.Product table as a BaseEntity with an identity key, name and
 * attribute text, a use flag, create and update stamps, and one related ProductDetail. Every value
 * sits in a private field behind a property that has only a getter, so nothing in this class
 * assigns the fields, and whatever fills an instance must write them by other means. ProductDetail
 * holds a ProductItem reference back to Product, the other end of the ProdutDetailItem reference
 * kept here.
 */
using System;
using System.Diagnostics;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.App.Model.Sample
{
    /// <summary>
    /// Maps the class to the Product table in the Sample schema instead of a table name taken from
    /// the class.
    /// </summary>
    [Table("Product", Schema = "Sample")]
    public class Product : BaseEntity
    {
        #region 필드 선언

        /// <summary>
        /// Backing fields are hidden from debugger windows, so each value shows once, under its
        /// property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _ProductID;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Name;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _DisplayName;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Attribute01;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Attribute02;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _IsUse;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime _CreateDate;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _CreateUser;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime _UpdateDate;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _UpdateUser;

        #endregion 필드 선언


        #region 식별키

        /// <summary>
        /// ProductID
        /// 
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ProductID
        {
            // Key with Identity means the database assigns this value on insert; before that the
            // field holds the int default of 0.
            get { return this._ProductID; }
        }

        #endregion 식별키


        #region 일반 필드

        /// <summary>
        /// Name
        /// 
        /// </summary>
        public string Name
        {
            get { return this._Name; }
        }

        /// <summary>
        /// DisplayName
        /// 
        /// </summary>
        public string DisplayName
        {
            get { return this._DisplayName; }
        }

        /// <summary>
        /// Attribute01
        /// 
        /// </summary>
        public string Attribute01
        {
            get { return this._Attribute01; }
        }

        /// <summary>
        /// Attribute02
        /// 
        /// </summary>
        public string Attribute02
        {
            get { return this._Attribute02; }
        }

        /// <summary>
        /// IsUse
        /// 
        /// </summary>
        public bool IsUse
        {
            // Reads false until the field is set, because that is the bool default.
            get { return this._IsUse; }
        }

        /// <summary>
        /// CreateDate
        /// 
        /// </summary>
        public DateTime CreateDate
        {
            // An unset date reads as DateTime.MinValue because the field is not nullable; the same
            // holds for UpdateDate.
            get { return this._CreateDate; }
        }

        /// <summary>
        /// CreateUser
        /// 
        /// </summary>
        public string CreateUser
        {
            get { return this._CreateUser; }
        }

        /// <summary>
        /// UpdateDate
        /// 
        /// </summary>
        public DateTime UpdateDate
        {
            get { return this._UpdateDate; }
        }

        /// <summary>
        /// UpdateUser
        /// 
        /// </summary>
        public string UpdateUser
        {
            get { return this._UpdateUser; }
        }

        #endregion 일반 필드


        #region MASTER<->DETAIL 매핑 참조

		/// <summary>
		/// Holds one ProductDetail, not a collection; the getter returns null until the field is
		/// filled.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private ProductDetail _produtDetailItem;
		
		/// <summary>
		/// Master 입장에서 1:N 또는 1:0ne에서의 N의 위치에 있는 Entity 또는 1:0ne에서의 one의 위치에 있는 Entity를 Content하는 속성입니다. 
		/// EF의 Include 메소드를 이용해서 Entity를 채울 수 있습니다. 
		/// </summary>
		public virtual ProductDetail ProdutDetailItem
		{
			// Virtual lets a derived type override this getter; as written it only returns the
			// field.
			get
			{
				return this._produtDetailItem;
			}
		}

		#endregion
    }
}
