/*
 * Holds one read-only record of values: two strings for an item's code and name, forty decimals
 * numbered D1 through D40, three more decimals and a rate kept as text. Each public property only
 * returns its private backing field. The class declares no setters, constructor or methods, so
 * callers can read these values but never change them through this type. Nothing inside the class
 * assigns the fields, so each reads as its default (null for the strings, 0 for the decimals)
 * unless it is written by means other than this class's own members. Any further members come from
 * BaseEntity, which the class derives from.
 */
using System.ComponentModel.DataAnnotations;
using System.Dynamic;
using Wavegram.RxControls.Data.Entity;
namespace PelneZa.Core.Model.KPI
{
    public class ViewModelToDay_KPI0001 : BaseEntity
    {
        /// <summary>
        /// Backing field for ItemCode; being a string, it reads as null rather than empty until
        /// filled, so code that compares, groups or displays it must allow for null.
        /// </summary>
        private string itemCode;
        public string ItemCode
        {
            get
            {
                return this.itemCode;
            }
        }
        /// <summary>
        /// Backing field for ItemName, with the same null default as itemCode; the two are
        /// independent, so a record can carry one without the other.
        /// </summary>
        private string itemName;
        public string ItemName
        {
            get
            {
                return this.itemName;
            }
        }
        /// <summary>
        /// First of forty decimal fields, d1 through d40, each paired with a getter of the same
        /// number, so D1 returns d1 and D40 returns d40. A decimal defaults to 0, so an unfilled
        /// slot reads exactly like a real zero and the two cannot be told apart from these values
        /// alone. A new slot would need both a field and a getter in this same pattern.
        /// </summary>
        private decimal d1;
        /// <summary>
        /// Returns d1 unchanged; like every getter here it does no rounding, checking or
        /// conversion, so the value is exactly what the field holds.
        /// </summary>
        public decimal D1
        {
            get
            {
                return this.d1;
            }
        }
        private decimal d2;
        public decimal D2
        {
            get
            {
                return this.d2;
            }
        }
        private decimal d3;
        public decimal D3
        {
            get
            {
                return this.d3;
            }
        }
        private decimal d4;
        public decimal D4
        {
            get
            {
                return this.d4;
            }
        }
        private decimal d5;
        public decimal D5
        {
            get
            {
                return this.d5;
            }
        }
        private decimal d6;
        public decimal D6
        {
            get
            {
                return this.d6;
            }
        }
        private decimal d7;
        public decimal D7
        {
            get
            {
                return this.d7;
            }
        }
        private decimal d8;
        public decimal D8
        {
            get
            {
                return this.d8;
            }
        }
        private decimal d9;
        public decimal D9
        {
            get
            {
                return this.d9;
            }
        }
        private decimal d10;
        public decimal D10
        {
            get
            {
                return this.d10;
            }
        }
        private decimal d11;
        public decimal D11
        {
            get
            {
                return this.d11;
            }
        }
        private decimal d12;
        public decimal D12
        {
            get
            {
                return this.d12;
            }
        }
        private decimal d13;
        public decimal D13
        {
            get
            {
                return this.d13;
            }
        }
        private decimal d14;
        public decimal D14
        {
            get
            {
                return this.d14;
            }
        }
        private decimal d15;
        public decimal D15
        {
            get
            {
                return this.d15;
            }
        }
        private decimal d16;
        public decimal D16
        {
            get
            {
                return this.d16;
            }
        }
        private decimal d17;
        public decimal D17
        {
            get
            {
                return this.d17;
            }
        }
        private decimal d18;
        public decimal D18
        {
            get
            {
                return this.d18;
            }
        }
        private decimal d19;
        public decimal D19
        {
            get
            {
                return this.d19;
            }
        }
        private decimal d20;
        public decimal D20
        {
            get
            {
                return this.d20;
            }
        }
        private decimal d21;
        public decimal D21
        {
            get
            {
                return this.d21;
            }
        }
        private decimal d22;
        public decimal D22
        {
            get
            {
                return this.d22;
            }
        }
        private decimal d23;
        public decimal D23
        {
            get
            {
                return this.d23;
            }
        }
        private decimal d24;
        public decimal D24
        {
            get
            {
                return this.d24;
            }
        }
        private decimal d25;
        public decimal D25
        {
            get
            {
                return this.d25;
            }
        }
        private decimal d26;
        public decimal D26
        {
            get
            {
                return this.d26;
            }
        }
        private decimal d27;
        public decimal D27
        {
            get
            {
                return this.d27;
            }
        }
        private decimal d28;
        public decimal D28
        {
            get
            {
                return this.d28;
            }
        }
        private decimal d29;
        public decimal D29
        {
            get
            {
                return this.d29;
            }
        }
        private decimal d30;
        public decimal D30
        {
            get
            {
                return this.d30;
            }
        }
        private decimal d31;
        public decimal D31
        {
            get
            {
                return this.d31;
            }
        }
        private decimal d32;
        public decimal D32
        {
            get
            {
                return this.d32;
            }
        }
        private decimal d33;
        public decimal D33
        {
            get
            {
                return this.d33;
            }
        }
        private decimal d34;
        public decimal D34
        {
            get
            {
                return this.d34;
            }
        }
        private decimal d35;
        public decimal D35
        {
            get
            {
                return this.d35;
            }
        }
        private decimal d36;
        public decimal D36
        {
            get
            {
                return this.d36;
            }
        }
        private decimal d37;
        public decimal D37
        {
            get
            {
                return this.d37;
            }
        }
        private decimal d38;
        public decimal D38
        {
            get
            {
                return this.d38;
            }
        }
        private decimal d39;
        public decimal D39
        {
            get
            {
                return this.d39;
            }
        }
        /// <summary>
        /// Last numbered field; there is no d41, so anything that walks these values by number must
        /// stop at 40.
        /// </summary>
        private decimal d40;
        public decimal D40
        {
            get
            {
                return this.d40;
            }
        }
        /// <summary>
        /// A decimal like the numbered fields, but its property is spelled AVGQTY in upper case
        /// while the field is avgQty, so anything that binds or looks up by property name must use
        /// AVGQTY exactly.
        /// </summary>
        private decimal avgQty;
        public decimal AVGQTY
        {
            get
            {
                return this.avgQty;
            }
        }
        /// <summary>
        /// Backing field for TIMEQTY; it follows the same upper-case property naming as AVGQTY and
        /// likewise reads 0 until filled.
        /// </summary>
        private decimal timeQty;
        public decimal TIMEQTY
        {
            get
            {
                return this.timeQty;
            }
        }
        /// <summary>
        /// Backing field for TARGETQTY; like the other decimals it defaults to 0, so any ratio that
        /// divides by this value would meet a zero divisor on an unfilled record.
        /// </summary>
        private decimal targetQty;
        public decimal TARGETQTY
        {
            get
            {
                return this.targetQty;
            }
        }
        /// <summary>
        /// Unlike the other values apart from the item code and name, this is a string rather than
        /// a decimal, so it holds text as given and reads as null by default; summing, sorting or
        /// comparing it numerically would first need parsing.
        /// </summary>
        private string achieveRate;
        public string ACHIEVERATE
        {
            get
            {
                return this.achieveRate;
            }
        }
    }
}
