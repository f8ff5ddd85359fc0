namespace PelneZa.Core.Model.BS
{
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    using Wavegram.RxControls.Data;
    using Wavegram.RxControls.Data.Entity;


    /// <summary>
    /// Maps this entity to the table or view named V_CFG_QM_00 in schema BS, inheriting its shared
    /// entity behaviour from BaseEntity.
    /// </summary>
    [Table("V_CFG_QM_00", Schema="BS")]
    public class V_CFG_QM_00 : BaseEntity
    {
        /// <summary>
        /// Backing fields are hidden from the debugger, so only the public properties appear when
        /// inspecting an instance.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string comCode;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string divCode;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string planFormat;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string generatorLotDocNo;
        /// <summary>
        /// DisplayName supplies the label that property-descriptor-based UI and grid components
        /// show; the class has no setters, so callers can only read these values.
        /// </summary>
        [DisplayName("회사")]
        public string ComCode
        {
            get
            {
                return this.comCode;
            }
        }
        [DisplayName("사업부")]
        public string DivCode
        {
            get
            {
                return this.divCode;
            }
        }
        /// <summary>
        /// Without a DisplayName attribute, components reading property descriptors fall back to
        /// the property name itself.
        /// </summary>
        public string PlanFormat
        {
            get
            {
                return this.planFormat;
            }
        }
        public string GeneratorLotDocNo
        {
            get
            {
                return this.generatorLotDocNo;
            }
        }
    }

    

}
