#pragma warning disable 1591

namespace PelneZa.Core.Model.BS
{
    // ViewModel_Customer_GoldInOut class
    public class ViewModel_Customer_GoldInOut : Wavegram.RxControls.Data.Entity.BaseEntity
    {

        /// <summary>
        /// CUSTCODENAME
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _custCodeName;

        /// <summary>
        /// SBCODENAME
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _sbCodeName;

        /// <summary>
        /// ITEMCODE
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _itemCode;

        /// <summary>
        /// INOUTTYPE
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _inOutType;

        /// <summary>
        /// QTY
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private decimal _qty;

        /// <summary>
        /// CREATEDATE
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _createDate;

        /// <summary>
        /// TARGETNAME
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _targetName;

        /// <summary>
        /// ITEMNAME
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _itemName;

        /// <summary>
        /// OPERNAME
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _operName;

        /// <summary>
        /// CUSTCODENAME
        /// </summary>
        [System.ComponentModel.DisplayName("업체명")]
        public string CUSTCODENAME
        {
            // Every property of this row type is get-only and returns its field unchanged, with no
            // trimming, null check or fallback.
            get
            {
                // A null customer name stays null here, so anything that binds this column must
                // handle null itself.
                return _custCodeName;
            }
        }

        /// <summary>
        /// SBCODENAME
        /// </summary>
        [System.ComponentModel.DisplayName("유형")]
        public string SBCODENAME
        {
            // SBCODENAME is plain text, so any category it stands for is interpreted by the
            // caller, not by this class.
            get
            {
                return _sbCodeName;
            }
        }

        /// <summary>
        /// ITEMCODE
        /// </summary>
        [System.ComponentModel.DisplayName("품목코드")]
        public string ITEMCODE
        {
            // ITEMCODE is a string. CustomerItemMaster has no item code field of its own and
            // reaches ItemCode only through its Item join, whose column list includes ItemCode.
            get
            {
                return _itemCode;
            }
        }

        /// <summary>
        /// INOUTTYPE
        /// </summary>
        [System.ComponentModel.DisplayName("구분")]
        public string INOUTTYPE
        {
            // INOUTTYPE is free text with no enum or validation here, so this class does not
            // restrict which values mark in versus out.
            get
            {
                return _inOutType;
            }
        }

        /// <summary>
        /// QTY
        /// </summary>
        [System.ComponentModel.DisplayName("수량")]
        public decimal QTY
        {
            // QTY is the only numeric member of the row. As a non-nullable decimal, an unset field
            // reads as 0, which looks the same as a real zero quantity.
            get
            {
                return _qty;
            }
        }

        /// <summary>
        /// CREATEDATE
        /// </summary>
        [System.ComponentModel.DisplayName("날짜")]
        public string CREATEDATE
        {
            // CREATEDATE is a string, unlike the nullable DateTime CreateDate of
            // CustomerItemMaster, so sorting on it follows text order: for example, "10" sorts
            // before "9".
            get
            {
                return _createDate;
            }
        }

        /// <summary>
        /// TARGETNAME
        /// </summary>
        public string TARGETNAME
        {
            // TARGETNAME, ITEMNAME and OPERNAME carry no DisplayName attribute, unlike the six
            // members above, so code that builds captions from that attribute finds none for them.
            get
            {
                return _targetName;
            }
        }

        /// <summary>
        /// ITEMNAME
        /// </summary>
        public string ITEMNAME
        {
            // Returns the item name field as stored, with no link to the item code above.
            get
            {
                return _itemName;
            }
        }

        /// <summary>
        /// OPERNAME
        /// </summary>
        public string OPERNAME
        {
            // The last member of the row; like the others, it exposes only a getter.
            get
            {
                return _operName;
            }
        }

    }
}

namespace PelneZa.Core.Model.BS
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using Wavegram.RxControls.Data.Entity;
    using PelneZa.Core.Model.MM;


    /// <summary>
	/// CustomerItemMaster(BS)
	/// </summary>
    [Table("CustomerItemMaster", Schema = "BS")]
    public class CustomerItemMaster : Wavegram.RxControls.Data.Entity.BaseEntity
	{
        /// <summary>
        /// Idx
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private long _idx;

        /// <summary>
        /// CustCodeID
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private long _custCodeID;

        /// <summary>
        /// ComCode
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _comCode;

        /// <summary>
        /// DivCode
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _divCode;

        /// <summary>
        /// ItemID
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private long _itemID;

        /// <summary>
        /// OrderUnitQty
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private decimal _orderUnitQty;

        /// <summary>
        /// UnitPrice
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private decimal _unitPrice;

        /// <summary>
        /// Attr01
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _attr01;

        /// <summary>
        /// Attr02
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _attr02;

        /// <summary>
        /// Attr03
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _attr03;

        /// <summary>
        /// Attr04
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _attr04;

        /// <summary>
        /// Attr05
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _attr05;

        /// <summary>
        /// IsUse
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool? _isUse;

        /// <summary>
        /// IsRemove
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool? _isRemove;

        /// <summary>
        /// Remark
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _remark;

        /// <summary>
        /// CreateDate
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.DateTime? _createDate;

        /// <summary>
        /// CreateUser
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _createUser;

        /// <summary>
        /// UpdateDate
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.DateTime? _updateDate;

        /// <summary>
        /// UpdateUser
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _updateUser;

        /// <summary>
        /// IsSelectedItem
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool _isSelectedItem;

        /// <summary>
        /// Item
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private ItemMaster _item;

        /// <summary>
        /// TagImage
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private ItemMasterTags _tagImage;

        /// <summary>
        /// Idx
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [System.ComponentModel.DisplayName("업체코드아이디")]
        public long Idx
        {
            // Key marks Idx as the primary key, and DatabaseGenerated Identity declares that the
            // database produces its value on insert. The long field itself starts at 0.
            get
            {
                return _idx;
            }
        }

        /// <summary>
        /// CustCodeID
        /// </summary>
        [System.ComponentModel.DisplayName("업체코드아이디")]
        public long CustCodeID
        {
            // CustCodeID is a non-nullable long, so a missing customer id reads as 0 rather than
            // null.
            get
            {
                return _custCodeID;
            }
        }

        /// <summary>
        /// ComCode
        /// </summary>
        [System.ComponentModel.DisplayName("회사")]
        public string ComCode
        {
            // ComCode and DivCode are string codes with no format check here; an empty or null
            // value passes straight through the getter.
            get
            {
                return _comCode;
            }
        }

        /// <summary>
        /// DivCode
        /// </summary>
        [System.ComponentModel.DisplayName("사업부")]
        public string DivCode
        {
            get
            {
                return _divCode;
            }
        }

        /// <summary>
        /// ItemID
        /// </summary>
        [System.ComponentModel.DisplayName("품목아이디")]
        public long ItemID
        {
            // ItemID is the column both EntityJoin mappings below pair with the joined type's
            // ItemID ("ItemID = ItemID"), so Item and TagImage both depend on this value.
            get
            {
                return _itemID;
            }
        }

        /// <summary>
        /// OrderUnitQty
        /// </summary>
        [System.ComponentModel.DisplayName("주문단위수량")]
        public decimal OrderUnitQty
        {
            // OrderUnitQty and UnitPrice are decimals, so arithmetic on them avoids the binary
            // rounding of double: 0.1m + 0.2m is exactly 0.3m.
            get
            {
                return _orderUnitQty;
            }
        }

        /// <summary>
        /// UnitPrice
        /// </summary>
        [System.ComponentModel.DisplayName("개당가격")]
        public decimal UnitPrice
        {
            // The price is non-nullable, so an unset field reads as 0 rather than null.
            get
            {
                return _unitPrice;
            }
        }

        /// <summary>
        /// Attr01
        /// </summary>
        public string Attr01
        {
            // Attr01 through Attr05 are spare string columns with no display name and no DbValue
            // attribute. Their fields default to null.
            get
            {
                return _attr01;
            }
        }

        /// <summary>
        /// Attr02
        /// </summary>
        public string Attr02
        {
            // Same shape as Attr01; the getter adds nothing to the stored text.
            get
            {
                return _attr02;
            }
        }

        /// <summary>
        /// Attr03
        /// </summary>
        public string Attr03
        {
            // Same shape as Attr01.
            get
            {
                return _attr03;
            }
        }

        /// <summary>
        /// Attr04
        /// </summary>
        public string Attr04
        {
            // Same shape as Attr01.
            get
            {
                return _attr04;
            }
        }

        /// <summary>
        /// Attr05
        /// </summary>
        public string Attr05
        {
            // Last of the five spare attribute columns.
            get
            {
                return _attr05;
            }
        }

        /// <summary>
        /// IsUse
        /// </summary>
        [DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true, Value = 1)]
        [System.ComponentModel.DisplayName("사용")]
        public bool? IsUse
        {
            // IsUse is a nullable bool, so it can be true, false or null. Its DbValue arguments
            // set ApplyOption to NullOrEmpty, IsNew to true and Value to 1.
            get
            {
                return _isUse;
            }
        }

        /// <summary>
        /// IsRemove
        /// </summary>
        [DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true, Value = 0)]
        [System.ComponentModel.DisplayName("삭제")]
        public bool? IsRemove
        {
            // IsRemove has the same DbValue arguments as IsUse, except that its Value is 0.
            get
            {
                return _isRemove;
            }
        }

        /// <summary>
        /// Remark
        /// </summary>
        [DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true, Value = "")]
        [System.ComponentModel.DisplayName("비고")]
        public string Remark
        {
            // Remark follows the same NullOrEmpty and IsNew arguments, with a string Value in
            // place of a number.
            get
            {
                return _remark;
            }
        }

        /// <summary>
        /// CreateDate
        /// </summary>
        [DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true, IsUpdate = false, Value = "sql:getdate()")]
        [System.ComponentModel.DisplayName("생성일")]
        public System.DateTime? CreateDate
        {
            // The text after the sql: prefix names the SQL Server getdate() function, which
            // returns the server's current date and time. CreateDate's attribute sets IsUpdate to
            // false.
            get
            {
                return _createDate;
            }
        }

        /// <summary>
        /// CreateUser
        /// </summary>
        [System.ComponentModel.DisplayName("생성자")]
        public string CreateUser
        {
            // CreateUser carries no DbValue attribute, unlike the dates beside it, so nothing in
            // this class supplies a value for it.
            get
            {
                return _createUser;
            }
        }

        /// <summary>
        /// UpdateDate
        /// </summary>
        [DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true, IsUpdate = true, Value = "sql:getdate()")]
        [System.ComponentModel.DisplayName("수정일")]
        public System.DateTime? UpdateDate
        {
            // UpdateDate's DbValue attribute matches CreateDate's in every argument except
            // IsUpdate, which is true here.
            get
            {
                return _updateDate;
            }
        }

        /// <summary>
        /// UpdateUser
        /// </summary>
        [System.ComponentModel.DisplayName("수정자")]
        public string UpdateUser
        {
            // Like CreateUser, UpdateUser has only a display name and no DbValue attribute.
            get
            {
                return _updateUser;
            }
        }

        /// <summary>
        /// IsSelectedItem
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public bool IsSelectedItem
        {
            // NotMapped excludes IsSelectedItem from the table mapping. As a plain bool, it
            // defaults to false.
            get
            {
                return _isSelectedItem;
            }
        }

        /// <summary>
        /// Item
        /// </summary>
        [EntityJoin(Mapping = new string[] {
                "ItemID = ItemID"}, Mode = EntityJoinMode.Manual, Columns = new string[] {
                    "ItemName",
                    "ItemCode",
                    "ItemSpec"})]
        public virtual ItemMaster Item
        {
            // Item is described by an EntityJoin on ItemID with Mode set to Manual and a Columns
            // list of ItemName, ItemCode and ItemSpec. It is virtual, so a derived type can
            // override this getter.
            get
            {
                return _item;
            }
        }

        /// <summary>
        /// TagImage
        /// </summary>
        [EntityJoin(Mapping = new string[] {
                "ItemID = ItemID"}, Mode = EntityJoinMode.Manual, IsAlwaysJoin = false)]
        public virtual ItemMasterTags TagImage
        {
            // TagImage uses the same ItemID mapping and Manual mode, but it has no Columns list
            // and sets IsAlwaysJoin to false. The getter returns whatever the field holds, which
            // may be null.
            get
            {
                return _tagImage;
            }
        }

    }
}
