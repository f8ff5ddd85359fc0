/*
 * Describes one row of the Sample.SampleDetailModel table: an int MasterRowID, integer Width and
 * Height, a decimal Weight and fifteen generic string slots, Attr01 to Attr15. All values live in
 * debugger-hidden private fields behind getter-only properties, and nothing in this class writes
 * them. No property carries a Key attribute, and there is no navigation reference to
 * SampleMasterModel, so any link to a master row goes through MasterRowID alone.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.App.Model.Sample
{
    /// <summary>
    /// The Table attribute fixes the table name and the Sample schema.
    /// </summary>
    [Table("SampleDetailModel", Schema = "Sample")]
    public class SampleDetailModel : BaseEntity
    {
        /// <summary>
        /// Hidden so debugger views list each value once, through its property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _MasterRowID;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _Width;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _Height;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal _Weight;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Attr01;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Attr02;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Attr03;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Attr04;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Attr05;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Attr06;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Attr07;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Attr08;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Attr09;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Attr10;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Attr11;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Attr12;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Attr13;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Attr14;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Attr15;

        public int MasterRowID
        {
            // Named after SampleMasterModel's RowID key and of the same int type; it reads 0 when
            // unset.
            get { return this._MasterRowID; }
        }

        public int Width
        {
            // Width and Height are whole numbers and read 0 when unset.
            get { return this._Width; }
        }

        public int Height
        {
            get { return this._Height; }
        }

        public decimal Weight
        {
            // Decimal keeps fractional weights exact in base ten; for example, 0.1 stays 0.1
            // rather than becoming a binary approximation.
            get { return this._Weight; }
        }

        public string Attr01
        {
            // Fifteen free string slots with no meaning fixed here; each reads null until set.
            get { return this._Attr01; }
        }

        public string Attr02
        {
            get { return this._Attr02; }
        }

        public string Attr03
        {
            get { return this._Attr03; }
        }

        public string Attr04
        {
            get { return this._Attr04; }
        }

        public string Attr05
        {
            get { return this._Attr05; }
        }

        public string Attr06
        {
            get { return this._Attr06; }
        }

        public string Attr07
        {
            get { return this._Attr07; }
        }

        public string Attr08
        {
            get { return this._Attr08; }
        }

        public string Attr09
        {
            get { return this._Attr09; }
        }

        public string Attr10
        {
            get { return this._Attr10; }
        }

        public string Attr11
        {
            get { return this._Attr11; }
        }

        public string Attr12
        {
            get { return this._Attr12; }
        }

        public string Attr13
        {
            get { return this._Attr13; }
        }

        public string Attr14
        {
            get { return this._Attr14; }
        }

        public string Attr15
        {
            // Last slot; a sixteenth would need a new field and property in the same pattern.
            get { return this._Attr15; }
        }
    }
}
