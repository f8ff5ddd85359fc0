/*
 * Maps the BS.V_DpCodes table or view to a code entity with get-only properties that holds only
 * the shared code columns, with no name or address fields of its own. Unlike V_ComCodes and
 * V_DivCodes, CodeName has no DisplayName, so this class supplies no caption for it.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;

using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.BS
{
    /// <summary>
    /// 부문 코드
    /// </summary>
    [Table("V_DpCodes", Schema = "BS")]
    public partial class V_DpCodes : BaseEntity
    {
        /// <summary>
        /// CodeID, GroupCodeId and GroupCode place the code within its group; CodeName and
        /// CodeValue give its name and value text.
        /// </summary>
        public long CodeID { get; }
        public long GroupCodeId { get; }
        public string GroupCode { get; }
        public string CodeName { get; }
        public string CodeValue { get; }
        public string ComCode { get; }
        public string DivCode { get; }

        /// <summary>
        /// The flag pair matches the other code entities: the same DbValue options, Value 1 for
        /// IsUse and 0 for IsRemove, and both nullable.
        /// </summary>
        [DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true, Value = 1)]
        [DisplayName("사용")]
        public bool? IsUse { get; }

        [DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true, Value = 0)]
        [DisplayName("삭제")]
        public bool? IsRemove { get; }

        /// <summary>
        /// The four audit columns are two non-nullable DateTime stamps and two user strings,
        /// captioned like those of the other code entities.
        /// </summary>
        [DisplayName("생성일")]
        public DateTime CreateDate { get; }

        [DisplayName("생성자")]
        public string CreateUser { get; }

        [DisplayName("수정일")]
        public DateTime UpdateDate { get; }

        [DisplayName("수정자")]
        public string UpdateUser { get; }
    }
}
