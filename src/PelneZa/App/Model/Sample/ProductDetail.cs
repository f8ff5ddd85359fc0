/*
 * Describes one row of the Sample.ProductDetail table as a BaseEntity with its own identity key, a
 * ProductID number, spec and attribute text, create and update stamps, and a reference to one
 * Product. As in Product, each value sits in a private field exposed only through a getter, so
 * this class never assigns them itself. ProductItem is the counterpart of
 * Product.ProdutDetailItem.
 */
using System;
using System.Diagnostics;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.App.Model.Sample
{
    /// <summary>
    /// Maps the class to the ProductDetail table in the Sample schema.
    /// </summary>
    [Table("ProductDetail", Schema = "Sample")]
    public class ProductDetail : BaseEntity
    {
        #region 필드 선언

        /// <summary>
        /// Hidden from debugger windows, so inspected values appear only under their properties.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _ProductDetailID;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _ProductID;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Spec;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Attribute01;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Attribute02;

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
        /// ProductDetailID
        /// 
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ProductDetailID
        {
            // The database generates this key on insert; an unsaved instance reads 0.
            get { return this._ProductDetailID; }
        }

        #endregion 식별키


        #region 일반 필드

        /// <summary>
        /// ProductID
        /// 
        /// </summary>
        public int ProductID
        {
            // Same name and int type as Product's key; nothing in this class compares it with
            // ProductItem.
            get { return this._ProductID; }
        }

        /// <summary>
        /// Spec
        /// 
        /// </summary>
        public string Spec
        {
            get { return this._Spec; }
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
        /// CreateDate
        /// 
        /// </summary>
        public DateTime CreateDate
        {
            // Reads DateTime.MinValue until set, as does UpdateDate.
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
		/// Null until filled; the getter hands back whatever the field holds.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Product _productItem;
		
		/// <summary>
		/// Detail 입장에서 1:N 또는 N:M 또는 1:0ne에서의 N의 위치에 있는 Entity를 Content하는 속성입니다. 
		/// EF의 Include 메소드를 이용해서 Entity를 채울 수 있습니다. 
		/// </summary>
		public virtual Product ProductItem
		{
			// Virtual, so a derived type can override the getter.
			get
			{
				return this._productItem;
			}
		}

		#endregion
    }
}
