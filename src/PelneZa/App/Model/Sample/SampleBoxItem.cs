/*
 * Holds one named member with its value in three forms: text, int and decimal. Each sits in a
 * debugger-hidden field behind a getter-only property, and unlike the table-mapped sample entities
 * this class has no Table attribute.
 */
using System.Diagnostics;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.App.Model.Sample
{
    public class SampleBoxItem : BaseEntity
    {
        #region 필드 선언

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _MemberName;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _MemberValue;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _MemberIntValue; //멤버 숫자 값

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal _DecimalCode; //숫자값

        #endregion 필드 선언

        public string MemberName
        {
            get { return this._MemberName; }
        }

        public string MemberValue
        {
            get { return this._MemberValue; }
        }

        /// <summary>
        /// Unset numbers read 0 and unset strings read null.
        /// </summary>
        public int MemberIntValue
        {
            get { return this._MemberIntValue; }
        }

        public decimal DecimalCode
        {
            get { return this._DecimalCode; }
        }
    }
}
