/*
 * Describes one row of the Sample.SampleMasterModel table, keyed by RowID, whose public properties
 * carry Korean DisplayName labels for presentation. Several values come in more than one form:
 * RunDateTime as a nullable date and as a string, IsChecked as a bool and as an int, and list
 * values as an int and as a string. Each value sits in a debugger-hidden private field behind a
 * getter-only property, and nothing in this class keeps the paired forms in step.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.App.Model.Sample
{
    [Table("SampleMasterModel", Schema = "Sample")]
    public class SampleMasterModel : BaseEntity
    {
        #region 필드 선언

        /// <summary>
        /// Debugger windows skip these fields and show the properties instead.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _RowID;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _ProductName;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _ProductFullName;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _Cost;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime? _RunDateTime;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _RunDateTimeString;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal _Rate;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _IsChecked;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _IsCheckedInt;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _ListIntValue;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _ListStringValue;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _CheckedStringValue;

        #endregion 필드 선언


        #region 식별키

        /// <summary>
        /// RowID
        /// 
        /// </summary>
        [Key]
        public int RowID
        {
            // Key marks the primary key; unlike Product, there is no DatabaseGenerated attribute
            // here.
            get { return this._RowID; }
        }

        #endregion 식별키


        #region 일반 필드

        /// <summary>
        /// ProductName
        /// 
        /// </summary>
        [DisplayName("제품 이름")]
        public string ProductName
        {
            // DisplayName is the label System.ComponentModel hands out through
            // PropertyDescriptor.DisplayName, for example as a grid column header.
            get { return this._ProductName; }
        }

        /// <summary>
        /// ProductFullName
        /// 
        /// </summary>
        [DisplayName("제품 전체 이름")]
        public string ProductFullName
        {
            get { return this._ProductFullName; }
        }

        /// <summary>
        /// Cost
        /// 
        /// </summary>
        [DisplayName("비용(원)")]
        public int Cost
        {
            // Int holds whole amounts only: 1500 stays 1500, and no fraction can be stored.
            get { return this._Cost; }
        }

        /// <summary>
        /// RunDateTime
        /// 
        /// </summary>
        [DisplayName("판매시작일")]
        public DateTime? RunDateTime
        {
            // Nullable, so a missing date reads null rather than DateTime.MinValue as in Product.
            get { return this._RunDateTime; }
        }

        /// <summary>
        /// RunDateTimeString
        /// 
        /// </summary>
        [DisplayName("판매시작일")]
        public string RunDateTimeString
        {
            // Shares its label with RunDateTime, so both show the same heading.
            get { return this._RunDateTimeString; }
        }

        /// <summary>
        /// Rate
        /// 
        /// </summary>
        [DisplayName("율")]
        public decimal Rate
        {
            get { return this._Rate; }
        }

        /// <summary>
        /// IsChecked
        /// 
        /// </summary>
        [DisplayName("체크여부")]
        public bool IsChecked
        {
            // IsChecked and IsCheckedInt share one label; when unset, the int form reads 0 and the
            // bool form reads false.
            get { return this._IsChecked; }
        }

        /// <summary>
        /// IsCheckedInt
        /// 
        /// </summary>
        [DisplayName("체크여부")]
        public int IsCheckedInt
        {
            get { return this._IsCheckedInt; }
        }

        /// <summary>
        /// ListIntValue
        /// 
        /// </summary>
        [DisplayName("리스트 숫자형식")]
        public int ListIntValue
        {
            // Unset reads 0, while ListStringValue reads null.
            get { return this._ListIntValue; }
        }

        /// <summary>
        /// ListStringValue
        /// 
        /// </summary>
        [DisplayName("리스트 문자열형식")]
        public string ListStringValue
        {
            get { return this._ListStringValue; }
        }

        /// <summary>
        /// CheckedStringValue
        /// 
        /// </summary>
        [DisplayName("선택 문자열형식")]
        public string CheckedStringValue
        {
            // Reads null until the field is set.
            get { return this._CheckedStringValue; }
        }

        #endregion 일반 필드
    }
}
