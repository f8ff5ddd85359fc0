/*
 * Defines the ProgramMenu entity for the Base.ProgramMenu table, a tree of menu entries linked
 * through MenuParentID, with Parent and MenuItems as navigation to the parent and child rows.
 * Every property has a private setter, so outside callers cannot assign values. Members marked
 * NotMapped exist only on the object and are not stored in the table. ProgramMenuV2 extends the
 * class against the same table with two more properties.
 */
using System;
using System.Data.Common;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;
using Wavegram.RxEntityFramework;
using NCalc;

namespace PelneZa.Core.Model.Base
{
    /// <summary>
    ///프로그램 메뉴
    /// </summary>
    [Table("ProgramMenu", Schema = "Base")]
    public class ProgramMenu : BaseEntity
    {
        /// <summary>
        ///메뉴 아이디
        /// </summary>
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity), DisplayName("메뉴 아이디")]
        public int MenuID { get; private set; }

        /// <summary>
        ///상위 메뉴아이디
        /// </summary>
        [DisplayName("상위 메뉴아이디")]
        public int MenuParentID { get; private set; }

        /// <summary>
        ///관리코드
        /// </summary>
        [DisplayName("관리코드")]
        public string MenuCode { get; private set; }

        /// <summary>
        ///메뉴명
        /// </summary>
        [DisplayName("메뉴명")]
        public string MenuName { get; private set; }

        /// <summary>
        ///순서
        /// </summary>
        [DisplayName("순서")]
        public int DisplayIndex { get; private set; }

        /// <summary>
        ///아이콘
        /// </summary>
        [DisplayName("아이콘")]
        public string MenuIcon { get; private set; }

        /// <summary>
        ///아이콘타입
        /// </summary>
        [DisplayName("아이콘타입")]
        public string MenuIconType { get; private set; }

        /// <summary>
        ///모듈(DLL)
        /// </summary>
        [DisplayName("모듈(DLL)")]
        public string ContentModule { get; private set; }

        /// <summary>
        ///컨텐츠주소(URI)
        /// </summary>
        [DisplayName("컨텐츠주소(URI)")]
        public string ContentURI { get; private set; }

        /// <summary>
        ///위키페이지(WIKI)
        /// </summary>
        [DisplayName("위키페이지(WIKI)")]
        public string Attribute01 { get; private set; }
        /// <summary>
        /// Attribute02 to Attribute05 and the audit fields carry no DisplayName, unlike
        /// Attribute01, whose label names it as the wiki page.
        /// </summary>
        public string Attribute02 { get; private set; }
        public string Attribute03 { get; private set; }
        public string Attribute04 { get; private set; }
        public string Attribute05 { get; private set; }
        public DateTime CreateDate { get; private set; }
        public string CreateUser { get; private set; }
        public DateTime UpdateDate { get; private set; }
        public string UpdateUser { get; private set; }

        /// <summary>
        /// These are declared virtual so a subclass can override them; because MenuParentID is a
        /// non-nullable int, a top-level row cannot mark its missing parent with null.
        /// </summary>
        public virtual List<ProgramMenu> MenuItems { get; private set; }
        public virtual ProgramMenu Parent { get; private set; }

        [NotMapped]
        public bool IsMenuGroup { get; private set; }

        [NotMapped]
        public bool IsFixed { get; private set; }

        [NotMapped]
        public int MenuLevel { get; private set; }

        [NotMapped]
        public string DisplayName { get; private set; }

        /// <summary>
        /// An unmapped enumerable of child menus kept separate from the mapped MenuItems list, so
        /// the two properties can hold different sets.
        /// </summary>
        [NotMapped]
        public IEnumerable<ProgramMenu> ChiledItems { get; private set; }

        [NotMapped]
        public bool IsSelected { get; private set; }

        [NotMapped]
        public string Breadcrumb { get; private set; }
    }

    /// <summary>
    /// Names the same Base.ProgramMenu table as its base class and inherits all of its members,
    /// adding MenuGroup and MenuParentCode, which give a group and the parent's code as strings
    /// beside the numeric MenuParentID.
    /// </summary>
    [Table("ProgramMenu", Schema = "Base")]
    public class ProgramMenuV2 : ProgramMenu
    {
        /// <summary>
        ///메뉴그룹
        /// </summary>
        [DisplayName("메뉴그룹")]
        public string MenuGroup { get; private set; }

        /// <summary>
        ///상위메뉴코드
        /// </summary>
        [DisplayName("상위메뉴코드")]
        public string MenuParentCode { get; private set; }
    }
}
