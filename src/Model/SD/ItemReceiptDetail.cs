/*
 * Maps one received piece to SD.ItemReceiptDetail, tied to its header through IrmID and to its
 * item through ItemID. The item join is automatic but IsAlwaysJoin is false, so Item can be null
 * when a read does not ask for it. Remark, IsUse, IsRemove and UpdateDate take DbValue defaults
 * when left null or empty on a new row. Only UpdateDate also has IsUpdate set.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;
using PelneZa.Core.Model.MM;

namespace PelneZa.Core.Model.SD
{
    /// <summary>
    /// 수입입고상세: one received piece of an ItemReceiptMaster, with its stock lot, its TEETH tag and the
    /// tooth notation it carries.
    /// </summary>
    [Table("ItemReceiptDetail", Schema = "SD")]
    public class ItemReceiptDetail : BaseEntity
    {
        #region 테이블 컬럼
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity), DisplayName("입고상세아이디")] public long IrdID { get; set; }
        /// <summary>
        /// Holds the same value as ItemReceiptMaster.IrmID, which is the key the header's
        /// DetailItems join maps on.
        /// </summary>
        [DisplayName("입고아이디")] public long IrmID { get; set; }
        [DisplayName("태그아이디")] public long TagID { get; set; }
        [DisplayName("로트번호")] public string LotNo { get; set; }
        /// <summary>
        /// Tooth notation stored as text; ItemReceiptMaster.SelectedTargetValue carries the same
        /// label for the value picked on screen.
        /// </summary>
        [DisplayName("치식")] public string TargetItemValue { get; set; }
        [DisplayName("품목아이디")] public long ItemID { get; set; }
        [DisplayName("품목코드")] public string ItemCode { get; set; }
        [DisplayName("완료")] public bool IsComplete { get; set; }
        [DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true, Value = ""), DisplayName("비고")] public string Remark { get; set; }
        [DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true, Value = 1), DisplayName("사용")] public bool? IsUse { get; set; }
        [DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true, Value = 0), DisplayName("삭제")] public bool? IsRemove { get; set; }
        [DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true, IsUpdate = true, Value = "sql:getdate()"), DisplayName("수정일")] public DateTime? UpdateDate { get; set; }
        [DisplayName("수정자")] public string UpdateUser { get; set; }
        #endregion

        #region 연결 객체
        /// <summary>
        /// 품목
        /// </summary>
        [EntityJoin(Mode = EntityJoinMode.Auto, IsAlwaysJoin = false, Mapping = new string[] { "ItemID = ItemID" })]
        public virtual ItemMaster Item { get; set; }
        #endregion
    }
}
