/*
 * Groups the BS repositories under one context that owns a single SqlDac. The constructor stores
 * the SqlDac as the context's Dac and then gives that same instance to every repository, so all of
 * them run through one data-access object. Customer, ExRateCode and ExRateCodeHistory each
 * register a handler that adds two left joins into code items whenever their OnDBQueryExecuting
 * event fires. The other repositories make no change to the query.
 */
using Wavegram.RxControls.Data.Entity;
using Wavegram.RxEntityFramework;
using Wavegram.RxEntityFramework.DbDac;
using PelneZa.Core.DataManager;
using PelneZa.Core.Model;
using PelneZa.Core.Model.BS;
using System;
using System.Data.SqlClient;
using System.Linq.Expressions;
using System.Threading.Tasks;



namespace PelneZa.Core.DB.BS {
    #region Context
    /// <summary>
    /// Holds one repository property per BS entity. The constructor creates each one, so none is
    /// null right after construction unless a caller replaces it through its public setter.
    /// </summary>
    public class BsContext : BaseDbContext {
        /// <summary>
        /// Not set by the constructor, so it keeps its default value until a caller assigns it.
        /// </summary>
        public BsDataManager DataManager {
            get; set;
        }

        #region DbSet
        public GroupCodeMasterContext GroupCodeMaster {
            get; set;
        }
        public GroupCodeAttrContext GroupCodeAttr {
            get; set;
        }
        public GroupCodeItemContext GroupCodeItem {
            get; set;
        }
        public CustomerContext Customer {
            get; set;
        }

        public ExRateCodeContext ExRateCode {
            get; set;
        }
        public ExRateCodeHistoryContext ExRateCodeHistory {
            get; set;
        }

        public V_CFG_SD_00Context V_CFG_SD_00 {
            get; set;
        }

        public V_CFG_MM_10Context V_CFG_MM_10 {
            get; set;
        }

        public V_CFG_PP_00Context V_CFG_PP_00 {
            get; set;
        }

        public FileContentsContext FileContents {
            get; set;
        }

        #endregion

        /// <summary>
        /// The Dac must be assigned before the repositories are built, because each initializer
        /// below copies this.Dac at that moment. Moving this line below them would give every
        /// repository the earlier value instead of dac.
        /// </summary>
        public BsContext(SqlDac dac) {
            this.Dac = dac;

            this.GroupCodeMaster = new GroupCodeMasterContext() { Dac = this.Dac };
            this.GroupCodeAttr = new GroupCodeAttrContext() { Dac = this.Dac };
            this.GroupCodeItem = new GroupCodeItemContext() { Dac = this.Dac };
            this.Customer = new CustomerContext() { Dac = this.Dac };
            this.ExRateCode = new ExRateCodeContext() { Dac = this.Dac };
            this.ExRateCodeHistory = new ExRateCodeHistoryContext() { Dac = this.Dac };
            this.V_CFG_SD_00 = new V_CFG_SD_00Context() { Dac = this.Dac };
            this.V_CFG_MM_10 = new V_CFG_MM_10Context() { Dac = this.Dac };
            this.V_CFG_PP_00 = new V_CFG_PP_00Context() { Dac = this.Dac };
            this.FileContents = new FileContentsContext() { Dac = this.Dac };

        }
    }
    #endregion

    #region GroupCodeMasterContext
    public class GroupCodeMasterContext : EntityRepository<GroupCodeMaster> {
        public GroupCodeMasterContext() : base() {

        }
    }
    #endregion


    #region GroupCodeAttrContext
    public class GroupCodeAttrContext : EntityRepository<GroupCodeAttr> {
        public GroupCodeAttrContext() : base() {

        }
    }
    #endregion

    #region GroupCodeItemContext
    public class GroupCodeItemContext : EntityRepository<GroupCodeItem> {
        public GroupCodeItemContext() : base() {
            this.OnDBQueryExecuting += (s, e) => {
            };

            this.OnDBQueryExceuted += (s, e) => {
            };
        }

        /// <summary>
        /// Awaits the base SetDbSource and returns its repository unchanged, so calling this
        /// override gives the same result as the base call.
        /// </summary>
        public override async Task<EntityRepository<GroupCodeItem>> SetDbSource() {
            return await base.SetDbSource();
        }
    }
    #endregion

    #region CustomerContext
    public class CustomerContext : EntityRepository<Customer> {
        public CustomerContext() : base() {
            // Each time OnDBQueryExecuting fires, the handler asks for two left joins. The first
            // matches ComCode to CodeValue under alias COM, limited to GroupCode 'G100'. The
            // second matches DivCode to CodeValue under alias DIV, limited to GroupCode 'G200'.
            this.OnDBQueryExecuting += (s, e) => {
                // The alias passed here must match the prefix in the condition string. Renaming
                // COM without also changing 'COM.GroupCode' would leave the condition pointing at
                // an alias that is not in the join.
                this.SetLeftJoin(x => x.ComCodeItem, new EntityMap[] { new EntityMap() { SourceColumn = "ComCode", TargetColumn = "CodeValue", FilterType = FilterTypes.Equle } }
                                 , "COM", "COM.GroupCode = 'G100'");
                // A separate alias keeps this second join on CodeValue apart from the COM join,
                // and its own GroupCode filter selects a different set of rows for DivCodeItem.
                this.SetLeftJoin(x => x.DivCodeItem, new EntityMap[] { new EntityMap() { SourceColumn = "DivCode", TargetColumn = "CodeValue", FilterType = FilterTypes.Equle } }
                                 , "DIV", "DIV.GroupCode = 'G200'");
            };

            this.OnDBQueryExceuted += (s, e) => {
            };
        }
    }
    #endregion

    #region ExRateCodeContext
    /// <summary>
    /// Uses the same two joins as CustomerContext, with the same aliases and GroupCode filters, to
    /// fill ComCodeItem and DivCodeItem. Each class holds its own copy, so a change to one copy
    /// does not reach the others.
    /// </summary>
    public class ExRateCodeContext : EntityRepository<ExRateCode> {
        public ExRateCodeContext() : base() {
            this.OnDBQueryExecuting += (s, e) => {
                this.SetLeftJoin(x => x.ComCodeItem, new EntityMap[] { new EntityMap() { SourceColumn = "ComCode", TargetColumn = "CodeValue", FilterType = FilterTypes.Equle } }
                                 , "COM", "COM.GroupCode = 'G100'");
                this.SetLeftJoin(x => x.DivCodeItem, new EntityMap[] { new EntityMap() { SourceColumn = "DivCode", TargetColumn = "CodeValue", FilterType = FilterTypes.Equle } }
                                 , "DIV", "DIV.GroupCode = 'G200'");
            };

            this.OnDBQueryExceuted += (s, e) => {
            };
        }
    }
    #endregion

    #region ExRateCodeHistoryContext
    public class ExRateCodeHistoryContext : EntityRepository<ExRateCodeHistory> {
        public ExRateCodeHistoryContext() : base() {
            // Repeats the COM and DIV joins of ExRateCodeContext, so these rows get ComCodeItem
            // and DivCodeItem the same way ExRateCode rows do.
            this.OnDBQueryExecuting += (s, e) => {
                this.SetLeftJoin(x => x.ComCodeItem, new EntityMap[] { new EntityMap() { SourceColumn = "ComCode", TargetColumn = "CodeValue", FilterType = FilterTypes.Equle } }
                                 , "COM", "COM.GroupCode = 'G100'");
                this.SetLeftJoin(x => x.DivCodeItem, new EntityMap[] { new EntityMap() { SourceColumn = "DivCode", TargetColumn = "CodeValue", FilterType = FilterTypes.Equle } }
                                 , "DIV", "DIV.GroupCode = 'G200'");
            };

            this.OnDBQueryExceuted += (s, e) => {
            };
        }
    }
    #endregion


    #region V_CFG_SD_00Context
    /// <summary>
    /// The three V_CFG repositories and FileContentsContext add nothing to EntityRepository and
    /// keep its default query behavior.
    /// </summary>
    public class V_CFG_SD_00Context : EntityRepository<V_CFG_SD_00> {
        public V_CFG_SD_00Context() : base() {

        }
    }
    #endregion
    #region V_CFG_MM_10Context
    public class V_CFG_MM_10Context : EntityRepository<V_CFG_MM_10> {
        public V_CFG_MM_10Context() : base() {

        }
    }
    #endregion
    #region V_CFG_PP_00Context
    public class V_CFG_PP_00Context : EntityRepository<V_CFG_PP_00> {
        public V_CFG_PP_00Context() : base() {

        }
    }
    #endregion

    #region FileContentsContext
    public class FileContentsContext : EntityRepository<FileContents> {
        public FileContentsContext() : base() {

        }
    }
    #endregion
}
