/*
 * Holds one read-only record made of the string Gubun and twelve decimals numbered M1 through M12,
 * each public property simply returning its private backing field. With no setters, constructor or
 * methods, callers cannot change the values through this type, and since nothing in the class
 * assigns the fields, they read as null and 0 unless written by other means. It derives from
 * BaseEntity, like the item record beside it, but shares none of that type's members.
 */
using System.ComponentModel.DataAnnotations;
using System.Dynamic;
using Wavegram.RxControls.Data.Entity;
namespace PelneZa.Core.Model.KPI
{
    public class ViewModel_KPI0001 : BaseEntity
    {
        /// <summary>
        /// Backing field for Gubun, the only text value in this record; it reads as null until
        /// filled.
        /// </summary>
        private string gubun;
        public string Gubun
        {
            get
            {
                return this.gubun;
            }
        }
        /// <summary>
        /// First of twelve decimal fields, m1 through m12, each returned unchanged by the getter of
        /// the same number; a slot that was never filled reads as 0, the same as a real zero.
        /// </summary>
        private decimal m1;
        public decimal M1
        {
            get
            {
                return this.m1;
            }
        }
        private decimal m2;
        public decimal M2
        {
            get
            {
                return this.m2;
            }
        }
        private decimal m3;
        public decimal M3
        {
            get
            {
                return this.m3;
            }
        }
        private decimal m4;
        public decimal M4
        {
            get
            {
                return this.m4;
            }
        }
        private decimal m5;
        public decimal M5
        {
            get
            {
                return this.m5;
            }
        }
        private decimal m6;
        public decimal M6
        {
            get
            {
                return this.m6;
            }
        }
        private decimal m7;
        public decimal M7
        {
            get
            {
                return this.m7;
            }
        }
        private decimal m8;
        public decimal M8
        {
            get
            {
                return this.m8;
            }
        }
        private decimal m9;
        public decimal M9
        {
            get
            {
                return this.m9;
            }
        }
        private decimal m10;
        public decimal M10
        {
            get
            {
                return this.m10;
            }
        }
        private decimal m11;
        public decimal M11
        {
            get
            {
                return this.m11;
            }
        }
        private decimal m12;
        public decimal M12
        {
            get
            {
                return this.m12;
            }
        }
    }
}
