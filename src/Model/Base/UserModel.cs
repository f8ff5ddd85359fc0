/*
 * Declares four entity types. User maps the Base.Users table with login, profile, status and audit
 * columns, Manual-mode joins from its company and division codes to GroupCodeItem, and token and
 * session fields that exist only on the object. RefreshToken maps Base.RefreshToken rows that
 * point back to a user through user_id. LoginModel carries two required strings and has no table
 * mapping. UsersV2 extends Users, mapping the same table with two partner columns added.
 */
using System;
using System.Collections.Generic;

using Wavegram.RxControls.Data.Entity;
using PelneZa.Core.Model.BS;

using System.ComponentModel; 
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using PelneZa.Core.DB;

namespace PelneZa.Core.Model.Base
{
    /// <summary>
    /// Maps the same Base.Users table as Users, but with fewer columns, and with its code joins
    /// declared in Manual mode rather than Auto mode with IsAlwaysJoin.
    /// </summary>
    [Table("Users", Schema = "Base")]
    public class User : BaseEntity
    {
        /// <summary>
        /// 사용자ID
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [DisplayName("UserID")]
        public int UserID { get; private set; }

        /// <summary>
        /// 회사코드
        /// </summary>
        [DisplayName("회사")]
        public string ComCode { get; private set; }

        /// <summary>
        /// 사업부코드
        /// </summary>
        [DisplayName("사업부")]
        public string DivCode { get; private set; }


        /// <summary>
        /// 로그인 아이디 
        /// </summary>
        [DisplayName("로그인 아이디")]
        public string LoginID { get; private set; }

        /// <summary>
        /// 로그인 비밀번호 
        /// </summary>
        [DisplayName("로그인 비밀번호")]
        public string LoginPassword { get; private set; }

        /// <summary>
        /// 사용자명
        /// </summary>
        [DisplayName("사용자명")]
        public string UserName { get; private set; }

        /// <summary>
        /// 닉네임
        /// </summary>
        [DisplayName("사용자닉네임")]
        public string UserNickName { get; private set; }

        /// <summary>
        /// 사진 
        /// </summary>        
        public string UserPicture { get; private set; }

        /// <summary>
        /// 부서명
        /// </summary>        
        [DisplayName("부서명")]
        public string DeptName { get; private set; }

        /// <summary>
        /// 사용여부
        /// </summary>
        [DisplayName("사용여부")]
        public bool IsUsed { get; private set; }

        /// <summary>
        /// UserLevel
        /// </summary>
        [DisplayName("UserLevel")]
        public int UserLevel { get; private set; }

        /// <summary>
        /// 생성일   
        /// </summary>
        [DisplayName("생성일")]
        public DateTime CreateDate { get; private set; }

        /// <summary>
        /// 생성자
        /// </summary>
        [DisplayName("생성자")]
        public string CreateUser { get; private set; }

        /// <summary>
        /// 수정일
        /// </summary>
        [DisplayName("수정일")]
        public DateTime UpdateDate { get; private set; }

        /// <summary>
        /// 수정자
        /// </summary>
        [DisplayName("수정자")]
        public string UpdateUser { get; private set; }

        /// <summary>
        /// 새 비밀번호  
        /// </summary>
        [NotMapped]
        [DisplayName("새 비밀번호")]
        public string NewLoginPassword { get; private set; }

        /// <summary>
        /// 비밀번호 확인
        /// </summary>
        [NotMapped]
        [DisplayName("비밀번호 확인")]
        public string NewLoginPasswordConfirm { get; private set; }

        /// <summary>
        /// Declares a join from DivCode to GroupCodeItem.CodeValue, limited by TargetFilter to rows
        /// with GroupCode 'G200' and IsUSE = 1. The property is get-only, so this class never
        /// assigns it.
        /// </summary>
        [EntityJoin(
            Mapping = new string[] { "DivCode = CodeValue" },
            Mode = EntityJoinMode.Manual,
            TargetFilter = "[AUTO].GroupCode = 'G200' AND [AUTO].IsUSE = 1")]
        public virtual GroupCodeItem DivCodeItem { get; }

        /// <summary>
        /// Declares the same join pattern as DivCodeItem, but from ComCode and filtered on
        /// GroupCode 'G100'.
        /// </summary>
        [EntityJoin(
            Mapping = new string[] { "ComCode = CodeValue" },
            Mode = EntityJoinMode.Manual,
            TargetFilter = "[AUTO].GroupCode = 'G100' AND [AUTO].IsUSE = 1")]
        public virtual GroupCodeItem ComCodeItem { get; }

        /// <summary>
        /// Not stored in the table and starts null. Unlike Users.AccessToken, it has a public
        /// setter, so outside code can assign it after the entity is loaded.
        /// </summary>
        [NotMapped]
        public string AccessToken { get; set; } = null;

        /// <summary>
        /// Returns the one backing list each time, so items callers add stay on this entity. The
        /// join pairs UserID with RefreshToken.user_id.
        /// </summary>
        [EntityJoin(Mode = EntityJoinMode.Manual, Mapping = new string[] { "UserID = user_id" })]
        public virtual List<RefreshToken> RefreshTokens => _refreshTokens;
        /// <summary>
        /// Starts as an empty list, so RefreshTokens yields an empty list rather than null before
        /// any tokens are loaded.
        /// </summary>
        private List<RefreshToken> _refreshTokens = new List<RefreshToken>();

        /// <summary>
        /// Flag held only on the object; it defaults to false and is publicly settable.
        /// </summary>
        [NotMapped]
        public bool IsSession { get; set; } = false;


    }



    /// <summary>
    /// Each row ties one token string and its expiry to a user through user_id.
    /// </summary>
    [Table("RefreshToken", Schema = "Base")]
    public class RefreshToken : BaseEntity
    {
        /// <summary>
        /// The key is an identity column, so the database supplies token_id on insert.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int token_id { get; private set; }

        public int user_id { get; private set; }

        public string token { get; private set; }

        public DateTime expiry_date { get; private set; }

        /// <summary>
        /// The join targets the Users type rather than User, matching user_id to Users.UserID.
        /// </summary>
        [EntityJoin(Mapping = new string[] { "user_id = UserID" }, Mode = EntityJoinMode.Manual)]
        public virtual Users UserInfo { get; }
    }

    /// <summary>
    /// The user_id here is a string, while RefreshToken.user_id is an int; both properties must be
    /// present to pass Required validation.
    /// </summary>
    public class LoginModel : BaseEntity
    {
        [Required]
        public string user_id { get; private set; }

        [Required]
        public string user_password { get; private set; }
    }

    /// <summary>
    /// Users 
    /// </summary>
    [Table("Users", Schema = "Base")]
    public class UsersV2 : Users
    {
        /// <summary>
        /// 파트너스가입
        /// </summary>
        [DisplayName("파트너스 여부")]
        public bool IsPartners { get; private set; }

        /// <summary>
        /// 거래처코드
        /// </summary>
        [DisplayName("파트너스 거래처코드")]
        public string PartnerCompanyCode { get; private set; }
    }
}
