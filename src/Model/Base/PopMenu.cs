/*
 * Defines the PopMenu entity for the Base.PopMenu table, built on BaseEntity, which holds a menu's
 * type, code, name, titles, icon, page, order, master page, flags and audit fields. MenuID is
 * generated by the database as an identity and has a private setter. Every other property has a
 * public setter, so any caller can write it.
 */
using System;
using System.Data.Common;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;
using Wavegram.RxEntityFramework;
using NCalc;

namespace PelneZa.Core.Model.Base
{
    /// <summary>
    ///POP메뉴
    /// </summary>
    [Table("PopMenu", Schema = "Base")]
    public class PopMenu : BaseEntity
    {
        /// <summary>
        ///메뉴 아이디
        /// </summary>
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity), DisplayName("메뉴 아이디")]
        public int MenuID { get; private set; }

        /// <summary>
        ///메뉴 타입
        /// </summary>        
        [DisplayName("메뉴 타입")]
        public string MenuType { get; set; }

        /// <summary>
        ///관리코드
        /// </summary>        
        [DisplayName("관리코드")]
        public string MenuCode { get; set; }

        /// <summary>
        ///메뉴명
        /// </summary>        
        [DisplayName("메뉴명")]
        public string MenuName { get; set; }

        /// <summary>
        ///타이틀
        /// </summary>        
        [DisplayName("타이틀")]
        public string MenuTitle { get; set; }

        /// <summary>
        ///서브타이틀
        /// </summary>        
        [DisplayName("서브타이틀")]
        public string MenuSubTilte { get; set; }

        /// <summary>
        ///아이콘
        /// </summary>        
        [DisplayName("아이콘")]
        public string MenuIcon { get; set; }

        /// <summary>
        ///페이지
        /// </summary>        
        [DisplayName("페이지")]
        public string MenuPage { get; set; }

        /// <summary>
        ///순서
        /// </summary>        
        [DisplayName("순서")]
        public int DisplayIndex { get; set; }

        /// <summary>
        ///마스터페이지
        /// </summary>        
        [DisplayName("마스터페이지")]
        public string MasterPage { get; set; }               
        /// <summary>
        /// These three flags and the members below them, down to DivCode, carry no DisplayName
        /// attribute, unlike the members above, so no display label is declared for them here.
        /// </summary>
        public bool IsSystemApp { get; set; }
        public bool IsShowTitle { get; set; }
        public bool IsInnerPage { get; set; }
        public string Attribute01 { get; set; }
        public string Attribute02 { get; set; }
        public string Attribute03 { get; set; }
        public string Attribute04 { get; set; }
        public string Attribute05 { get; set; }
        public string ComCode { get; set; }
        public string DivCode { get; set; }

        /// <summary>
        /// IsUse and IsRemove are separate booleans, so a row can be in use and marked removed at
        /// the same time; nothing in this class ties them together, and DisplayIndex above is a
        /// plain int with no declared range.
        /// </summary>
        public bool IsUse { get; set; }
        public bool IsRemove { get; set; }
        public DateTime CreateDate { get; set; }
        public string CreateUser { get; set; }
        public DateTime UpdateDate { get; set; }
        public string UpdateUser { get; set; }
    }
}
