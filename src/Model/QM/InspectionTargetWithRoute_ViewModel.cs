/*
 * Holds one work-order row: company and division codes, master and detail IDs and numbers, work
 * centre, item, equipment, quantities, status, order date and a completion flag. Each value sits
 * in a private field and is exposed through a get-only property tagged with a DisplayName label,
 * so code outside the class can read each value but cannot assign it. Binding tools that honour
 * System.ComponentModel.DisplayNameAttribute use those labels as captions.
 */
namespace PelneZa.Core.Model.QM
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using Wavegram.RxControls.Data.Entity;
    
    
    /// <summary>
    /// Derives from BaseEntity, and every property this class adds is read-only.
    /// </summary>
    public class InspectionTargetWithRoute_ViewModel : BaseEntity
    {
        /// <summary>
        /// Backing fields start at their type defaults: null for strings, 0 for the long IDs, false
        /// for the flags and null for the nullable quantities. A reader sees these defaults until
        /// the fields are filled.
        /// </summary>
        private string _ComCode;
        private string _DivCode;
        private long _MasterID;
        private long _DetailID;
        private string _DocMasterNo;
        private string _DocDetailNo;
        private string _WcCode;
        private string _WcCodeName;
        private string _OrderType;
        private string _ItemGroupName;
        private long _ItemID;
        private string _ItemCode;
        private string _ItemName;
        private bool _isEquipOrder;
        private long _EquipID;
        private string _EquipName;
        /// <summary>
        /// Nullable, so a missing quantity reads as null rather than 0, and arithmetic such as
        /// OrderQty minus OrderLeftQty yields null if either side is null.
        /// </summary>
        private decimal? _OrderQty;
        private decimal? _OrderLeftQty;
        private string _OrderStatus;
        private string _OrderStatusName;
        /// <summary>
        /// A non-nullable DateTime, so an unset order date reads as DateTime.MinValue rather than
        /// null.
        /// </summary>
        private System.DateTime _OrderDate;
        private bool _IsQcFmlCheckCompleted;


        /// <summary>
        /// 회사
        /// </summary>
        [DisplayName("회사")]
        public string ComCode
	    {
		    // Each getter returns its field directly with no conversion, so string values come
		    // back exactly as the field holds them, possibly null.
		    get { return _ComCode;}
	    }

        /// <summary>
        /// 사업부
        /// </summary>
        [DisplayName("사업부")]
        public string DivCode
	    {
		    get { return _DivCode;}
	    }

        /// <summary>
        /// Master ID
        /// </summary>
        [DisplayName("Master ID")]
        public long MasterID
	    {
		    get { return _MasterID;}
	    }

        /// <summary>
        /// Detail ID
        /// </summary>
        [DisplayName("Detail ID")]
        public long DetailID
	    {
		    get { return _DetailID;}
	    }

        /// <summary>
        /// 작업지시번호
        /// </summary>
        [DisplayName("작업지시번호")]
        public string DocMasterNo
	    {
		    get { return _DocMasterNo;}
	    }

        /// <summary>
        /// 작업지시 상세번호
        /// </summary>
        [DisplayName("작업지시 상세번호")]
        public string DocDetailNo
	    {
		    get { return _DocDetailNo;}
	    }

        /// <summary>
        /// 작업장코드
        /// </summary>
        [DisplayName("작업장코드")]
        public string WcCode
	    {
		    get { return _WcCode;}
	    }

        /// <summary>
        /// 작업장
        /// </summary>
        [DisplayName("작업장")]
        public string WcCodeName
	    {
		    get { return _WcCodeName;}
	    }

        /// <summary>
        /// 지시 타입
        /// </summary>
        [DisplayName("지시 타입")]
        public string OrderType
	    {
		    get { return _OrderType;}
	    }

        /// <summary>
        /// 차종
        /// </summary>
        [DisplayName("차종")]
        public string ItemGroupName
	    {
		    get { return _ItemGroupName;}
	    }

        /// <summary>
        /// ItemID
        /// </summary>
        [DisplayName("ItemID")]
        public long ItemID
	    {
		    get { return _ItemID;}
	    }

        /// <summary>
        /// 품번
        /// </summary>
        [DisplayName("품번")]
        public string ItemCode
	    {
		    get { return _ItemCode;}
	    }

        /// <summary>
        /// 품명
        /// </summary>
        [DisplayName("품명")]
        public string ItemName
	    {
		    get { return _ItemName;}
	    }

        /// <summary>
        /// 실비지정유무
        /// </summary>
        [DisplayName("실비지정유무")]
        public bool isEquipOrder
	    {
		    get { return _isEquipOrder;}
	    }

        /// <summary>
        /// EquipID
        /// </summary>
        [DisplayName("EquipID")]
        public long EquipID
	    {
		    get { return _EquipID;}
	    }

        /// <summary>
        /// 설비
        /// </summary>
        [DisplayName("설비")]
        public string EquipName
	    {
		    get { return _EquipName;}
	    }

        /// <summary>
        /// 지시수량
        /// </summary>
        [DisplayName("지시수량")]
        public decimal? OrderQty
	    {
		    get { return _OrderQty;}
	    }

        /// <summary>
        /// 남은수량
        /// </summary>
        [DisplayName("남은수량")]
        public decimal? OrderLeftQty
	    {
		    get { return _OrderLeftQty;}
	    }

        /// <summary>
        /// 작업지시서 상태
        /// </summary>
        [DisplayName("작업지시서 상태")]
        public string OrderStatus
	    {
		    get { return _OrderStatus;}
	    }

        /// <summary>
        /// 작업지시서 상태
        /// </summary>
        [DisplayName("작업지시서 상태")]
        public string OrderStatusName
	    {
		    // Uses the same DisplayName text as OrderStatus, so a grid that takes its captions
		    // from the attribute shows two columns with identical headers, which can then be told
		    // apart only by property name.
		    get { return _OrderStatusName;}
	    }

        /// <summary>
        /// 지시일자
        /// </summary>
        [DisplayName("지시일자")]
        public System.DateTime OrderDate
	    {
		    // Returns the stored value as is, with no time-zone or Kind conversion here.
		    get { return _OrderDate;}
	    }

        /// <summary>
        /// 초중종검사 완료여부
        /// </summary>
        [DisplayName("초중종검사 완료여부")]
        public bool IsQcFmlCheckCompleted
	    {
		    // False by default, so an instance whose field was never set reports the check as not
		    // completed.
		    get { return _IsQcFmlCheckCompleted;}
	    }
    }
}
