/*
 * Builds the base-schema context by creating one repository per entity and giving each the SqlDac
 * passed to the constructor. This constructor hands dac straight to each repository instead of
 * reading it back from this.Dac, and it does not assign this.Dac itself. All repositories here
 * leave EntityRepository's behavior as it is, with no joins or event handlers.
 */
using Wavegram.RxEntityFramework;
using Wavegram.RxEntityFramework.DbDac;
using PelneZa.Core.Model.Base;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.DB.Base {
    #region DbBaseContext
    public class DbBaseContext : BaseDbContext {
        #region DbSet
        public ProgramMenuContext ProgramMenu {
            get; set;
        }

        public UsersContext Users {
            get; set;
        }

        /// <summary>
        /// Typed as the generic EntityRepository&lt;User&gt; rather than a dedicated subclass, so
        /// it has no constructor where per-entity hooks could be attached. It is separate from the
        /// Users repository, which works over the Users type.
        /// </summary>
        public EntityRepository<User> User {

            get; set;
        }

        public RoleMasterContext RoleMaster {
            get; set;
        }

        public RoleDetailContext RoleDetail {
            get; set;
        }

        public RoleUserContext RoleUser {
            get; set;
        }

        public PopMenuContext PopMenu {
            get; set;
        }

        public OpenWeatherAppContext OpenWeatherApp {
            get; set;
        }

        public RefreshTokenContext RefreshToken {
            get; set;
        }





        #endregion

        /// <summary>
        /// Each repository receives the parameter directly, so the order of these lines does not
        /// matter. User, built last, gets the same dac as the rest.
        /// </summary>
        public DbBaseContext(SqlDac dac) {
            this.ProgramMenu = new ProgramMenuContext() { Dac = dac };
            this.Users = new UsersContext() { Dac = dac };
            this.RoleMaster = new RoleMasterContext() { Dac = dac };
            this.RoleDetail = new RoleDetailContext() { Dac = dac };
            this.RoleUser = new RoleUserContext() { Dac = dac };
            this.PopMenu = new PopMenuContext() { Dac = dac };
            this.OpenWeatherApp = new OpenWeatherAppContext() { Dac = dac };
            this.RefreshToken = new RefreshTokenContext() { Dac = dac };
            this.User = new EntityRepository<User>() { Dac = dac };
        }
        
    }
    #endregion

    #region ProgramMenuContext
    public class ProgramMenuContext : EntityRepository<ProgramMenu> {
        public ProgramMenuContext() : base() {

        }
    }
    #endregion
    #region UsersContext
    public class UsersContext : EntityRepository<Users> {
        public UsersContext() : base() {

        }
    }
    #endregion
    #region RoleMasterContext
    public class RoleMasterContext : EntityRepository<RoleMaster> {
        public RoleMasterContext() : base() {

        }
    }
    #endregion
    #region RoleDetailContext
    public class RoleDetailContext : EntityRepository<RoleDetail> {
        public RoleDetailContext() : base() {

        }
    }
    #endregion
    #region RoleUserContext
    public class RoleUserContext : EntityRepository<RoleUser> {
        public RoleUserContext() : base() {

        }
    }
    #endregion


    #region PopMenuContext
    public class PopMenuContext : EntityRepository<PopMenu> {
        public PopMenuContext() : base() {

        }
    }
    #endregion

    #region OpenWeatherAppContext
    public class OpenWeatherAppContext : EntityRepository<OpenWeatherApp> {
        public OpenWeatherAppContext() : base() {

        }
    }
    #endregion


    #region RefreshTokenContext
    /// <summary>
    /// Keeps the default EntityRepository behavior, with no join or filter added.
    /// </summary>
    public class RefreshTokenContext : EntityRepository<RefreshToken> {
        public RefreshTokenContext() : base() {

        }
    }
    #endregion
}
