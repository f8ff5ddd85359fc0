/*
 * Maps rows of the Base.RoleUser table to an entity with creation and update audit columns.
 */
using System;

using Wavegram.RxControls.Data.Entity;

using System.ComponentModel; 
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace PelneZa.Core.Model.Base
{    
    [Table("RoleUser", Schema = "Base")]
    public class RoleUser : BaseEntity
    {
        /// <summary>
        /// RoleID and UserID both carry Key, so together they form a composite key, and a row is
        /// identified only by the pair.
        /// </summary>
        [Key]
        [DisplayName("RoleID")]
        public int RoleID { get; private set; }
        [Key]
        [DisplayName("UserID")]
        public int UserID { get; private set; }                 
        [DisplayName("생성일")]        
        public DateTime CreateDate { get; private set; }
        [DisplayName("생성자")]        
        public string CreateUser { get; private set; }
        [DisplayName("수정일")]        
        public DateTime UpdateDate { get; private set; }
        [DisplayName("수정자")]        
        public string UpdateUser { get; private set; }
    }
}
