/*
 * Read-only record for one equipment entry with a decimal order quantity, built on BaseEntity.
 * Each public property only returns a private field, and no code here writes those fields.
 */
using System;
using System.Dynamic;
using System.ComponentModel.DataAnnotations;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.PP
{
    public class ViewModel_PP_Order_Cell : BaseEntity
    {
        [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Int64 equipID;
        /// <summary>
        /// 설비 ID
        /// </summary>
        [System.ComponentModel.DisplayName("설비")]
        public System.Int64 EquipID { get { return equipID; } }
        [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.String equipName;
        [System.ComponentModel.DisplayName("설비명")]
        public System.String EquipName { get { return equipName; } }
        /// <summary>
        /// OrderQty has no DisplayName attribute, so descriptor-based views fall back to the
        /// property name itself as its label.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Decimal orderQty;
        /// <summary>
        /// OrderQty
        /// </summary>
        public System.Decimal OrderQty { get { return orderQty; } }
    }
}
