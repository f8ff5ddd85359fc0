/*
 * Maps rows of the Base.Users table to a user entity holding company and division codes, login
 * credentials, profile, contact and employment-date fields, status, level and audit columns, with
 * the date fields kept as strings. Both code columns are tied to GroupCodeItem rows through join
 * declarations in Auto mode, marked always-joined and given a fixed column list. Password-change
 * inputs, the session flag and the access token are NotMapped, so they exist only on the object.
 * RefreshTokens links to RefreshToken rows by user_id, and UsersV2 derives from this class.
 */
using System;
using System.Collections.Generic;
 
using System.ComponentModel; 
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;
using PelneZa.Core.Model.BS; 
using PelneZa.Core.DB;

namespace PelneZa.Core.Model.Base
{
    /// <summary>
    /// Users 
    /// </summary>
    [Table("Users", Schema = "Base")]
    public class Users : BaseEntity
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
        /// 사용자유형
        /// </summary>
        [DisplayName("사용자유형")]
        public string UserType { get; private set; }


        /// <summary>
        /// 전화번호
        /// </summary>
        [DisplayName("전화번호")]
        public string Tel { get; private set; }
         

        /// <summary>
        /// 이메일
        /// </summary>
        [DisplayName("이메일")]
        public string Email { get; private set; }


        /// <summary>
        /// 입사일
        /// </summary>
        [DisplayName("입사일")]
        public string JOIN_DATE { get; private set; }

        /// <summary>
        /// 퇴사일
        /// </summary>
        [DisplayName("퇴사일")]
        public string RETIRE_DATE { get; private set; }

        /// <summary>
        /// 휴대폰번호
        /// </summary>
        [DisplayName("휴대폰번호")]
        public string PHONE_NUMBER { get; private set; }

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
        /// Starts false and, unlike User.IsSession, has a private setter, so code outside this
        /// class cannot set it directly.
        /// </summary>
        [NotMapped]
        public bool IsSession { get; private set; } = false;

        /// <summary>
        /// Declares an Auto-mode, always-joined link from DivCode to GroupCodeItem.CodeValue,
        /// limited to GroupCode 'G200' rows with IsUSE = 1. It reads only the six listed columns,
        /// so any other GroupCodeItem column is left out of this join. The property is get-only and
        /// this class never assigns it.
        /// </summary>
        [EntityJoin(
            Mapping = new string[] { "DivCode = CodeValue" },
            Mode = EntityJoinMode.Auto,
            IsAlwaysJoin = true,
            TargetFilter = "[AUTO].GroupCode = 'G200' AND [AUTO].IsUSE = 1",
            Columns = new string[] { "CodeName", "CodeValue", "CodeAttr01", "CodeAttr02", "CodeAttr03", "CodeAttr04" })]
        public virtual GroupCodeItem DivCodeItem { get; }

        /// <summary>
        /// Mirrors the DivCodeItem join but from ComCode and filtered on GroupCode 'G100'. It keeps
        /// its own Columns list, so editing one join's columns leaves the other unchanged.
        /// </summary>
        [EntityJoin(
            Mapping = new string[] { "ComCode = CodeValue" },
            Mode = EntityJoinMode.Auto,
            IsAlwaysJoin = true,
            TargetFilter = "[AUTO].GroupCode = 'G100' AND [AUTO].IsUSE = 1",
            Columns = new string[] { "CodeName", "CodeValue", "CodeAttr01", "CodeAttr02", "CodeAttr03", "CodeAttr04" })]
        public virtual GroupCodeItem ComCodeItem { get; }


        /// <summary>
        /// Not stored in the table, starts null, and has a private setter. Unlike User.AccessToken,
        /// it cannot be assigned from outside this class.
        /// </summary>
        [NotMapped]
        public string AccessToken { get; private set; } = null;

        /// <summary>
        /// Returns the same backing list on every read, so additions made through this property
        /// persist on the entity. The join pairs UserID with RefreshToken.user_id.
        /// </summary>
        [EntityJoin(Mode = EntityJoinMode.Manual, Mapping = new string[] { "UserID = user_id" })]
        public virtual List<RefreshToken> RefreshTokens => _refreshTokens;
        /// <summary>
        /// Initialized to an empty list, so RefreshTokens yields an empty list rather than null
        /// before any tokens are attached.
        /// </summary>
        private List<RefreshToken> _refreshTokens = new List<RefreshToken>();
    }
}
