/*
 * Maps a row of the PM.EquipmentStatus table as a BaseEntity subclass holding equipment reference,
 * lot list, attribute and status strings, counts and audit fields, plus an always-joined Equipment
 * master row matched on EquipID.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.PM
{
    /// <summary>
    /// 설비상태
    /// </summary>
    [Table("EquipmentStatus", Schema = "PM")]
    public class EquipmentStatus : BaseEntity
    {
        /// <summary>
        /// The database fills this identity column, and with no setter, code cannot assign it.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [DisplayName("설비아이디")]
        public long StatusID { get; }

        /// <summary>
        /// This is matched against Equipment.EquipID to load EquipItem, so changing it changes
        /// which master row is joined.
        /// </summary>
        [DisplayName("설비아이디")]
        public long EquipID { get; set; }

        /// <summary>
        /// Like the other setter-less properties here, code using the entity can read this but not
        /// assign it.
        /// </summary>
        [DisplayName("설비코드")]
        public string EquipCode { get; }

        [DisplayName("설비명")]
        public string EquipName { get; }
        [DisplayName("투입 로트 목록")]
        public string TuipLots { get; set; }

        public string Attr01 { get; }
        public string Attr02 { get; }
        public string Attr03 { get; }
        public string Attr04 { get; }
        public string Attr05 { get; }

        public string Status01 { get; }
        public string Status02 { get; }
        public string Status03 { get; }
        public string RunStatus { get; set; }

        public long PodID { get; set; }
        public long ProdID { get; set; }

        /// <summary>
        /// Count01 is an int and Count02 a decimal, yet both carry the same display name.
        /// </summary>
        [DisplayName("설비 생산 카운트")]
        public int Count01 { get; set; }
        [DisplayName("설비 생산 카운트")]
        public decimal Count02 { get; set; }

        public DateTime CreateDate { get; set; }
        public string CreateUser { get; set; }

        public DateTime UpdateDate { get; set; }
        public string UpdateUser { get; set; }

        /// <summary>
        /// 설비마스터
        /// </summary>
        [EntityJoin(IsAlwaysJoin = true, Mode = EntityJoinMode.Auto, Mapping = new string[] { "EquipID = EquipID" })]
        public virtual Equipment EquipItem { get; }

    }

}
