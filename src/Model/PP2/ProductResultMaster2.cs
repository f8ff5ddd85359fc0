using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.PP2
{
    /// <summary>
    /// Header of an assembly (preceding process) production result: the produced item, the result
    /// date and the action codes of the stock movements it added and removed.
    /// </summary>
    [Table("ProductResultMaster2", Schema = "PP2")]
    public class ProductResultMaster2 : BaseEntity
    {
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity), DisplayName("실적아이디")] public long PmID { get; set; }
        [DisplayName("실적번호")] public string PmNo { get; set; }
        [DisplayName("실적일")] public DateTime? PmDate { get; set; }
        [DisplayName("품목아이디")] public long ItemID { get; set; }
        [DisplayName("품목코드")] public string ItemCode { get; set; }
        [DisplayName("등록작업코드")] public string AddActCode { get; set; }
        [DisplayName("취소작업코드")] public string RemoveActCode { get; set; }
        [DbValue(Value = 1, ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true), DisplayName("사용")] public bool? IsUse { get; set; }
        [DbValue(Value = 0, ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true), DisplayName("삭제")] public bool? IsRemove { get; set; }
        [DisplayName("수정일")] public DateTime? UpdateDate { get; set; }
        [DisplayName("수정자")] public string UpdateUser { get; set; }
    }
}
