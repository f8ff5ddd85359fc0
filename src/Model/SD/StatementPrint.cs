/*
 * Declares two entity types derived from BaseEntity. The first holds a customer's details and four
 * monetary amounts for a statement printout, each exposed through a getter-only property with a
 * DisplayName label. The second is empty and carries only a table-mapping attribute.
 */
using Wavegram.RxControls.Data.Entity;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;

namespace PelneZa.Core.Model.SD
{
    public class StatementPrintCustomer : BaseEntity
    {
        /// <summary>
        /// No member of this class assigns these fields, so each property returns the stored value,
        /// which is null or zero by default.
        /// </summary>
        private string custCode;
        private string custName;
        private string custNo;
        private string ceoName;
        private string compAddr;
        private string compType1;
        private string compType2;
        private string telNo;
        private string emailAddr;
        /// <summary>
        /// The four amounts are decimal, so currency values stay exact in base 10, and this class
        /// derives none of them from the others.
        /// </summary>
        private decimal preNonPrice;
        private decimal totalPrice;
        private decimal disPrice;
        private decimal finalPrice;
        private string remark;

        [DisplayName("거래처코드")]
        public string CustCode { get { return this.custCode; } }
        [DisplayName("상호")]
        public string CustName { get { return this.custName; } }
        [DisplayName("등록번호")]
        public string CustNo { get { return this.custNo; } }
        [DisplayName("대표자")]
        public string CeoName { get { return this.ceoName; } }
        [DisplayName("사업장주소")]
        public string CompAddr { get { return this.compAddr; } }
        [DisplayName("업태")]
        public string CompType1 { get { return this.compType1; } }
        [DisplayName("종목")]
        public string CompType2 { get { return this.compType2; } }
        [DisplayName("전화번호")]
        public string TelNo { get { return this.telNo; } }
        [DisplayName("Email")]
        public string EmailAddr { get { return this.emailAddr; } }
        [DisplayName("전월미수금")]
        public decimal PreNonPrice { get { return this.preNonPrice; } }
        [DisplayName("금월기공료")]
        public decimal TotalPrice { get { return this.totalPrice; } }
        [DisplayName("할인금액")]
        public decimal DisPrice { get { return this.disPrice; } }
        [DisplayName("최종합계")]
        public decimal FinalPrice { get { return this.finalPrice; } }
        [DisplayName("비고")]
        public string Remark { get { return this.remark; } }
    }

    /// <summary>
    /// The class adds no members to BaseEntity and sets only the Schema name on its mapping.
    /// </summary>
    [Table("", Schema = "System")]
    public class ModelFieldSet : BaseEntity { }
}
