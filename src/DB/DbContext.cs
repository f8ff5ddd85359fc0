/*
 * Builds one root object that hands a single SqlDac to a set of module contexts and gives most of
 * them a data manager. Both constructors that take an argument store the SqlDac in the inherited
 * Dac property and then call SetDac. SetDac creates every module context from that property. It
 * also gives each data manager a back-reference to this root, through which a manager can reach
 * the other modules. Init reruns the same build, replacing each module context with a fresh
 * instance.
 */
using PelneZa.Core.DataManager;
using PelneZa.Core.DB.BS;
using PelneZa.Core.DB.MM;
using PelneZa.Core.DB.PM;
using PelneZa.Core.DB.PP;
using PelneZa.Core.DB.PP2;
using PelneZa.Core.DB.QM;
using PelneZa.Core.DB.SD;
using PelneZa.Core.DB.Sample;
using PelneZa.Core.DB.ST;
using PelneZa.Core.DB.System;
using PelneZa.Core.DB.Base;
using System;
using Wavegram.RxEntityFramework;
using Wavegram.RxEntityFramework.DbDac;

namespace PelneZa.Core.DB
{
    public class DbContext : BaseDbContext
    {
        public BsContext Bs { get; set; }
        public MmContext Mm { get; set; }
        public PmContext Pm { get; set; }
        public SdContext Sd { get; set; }
        public PpContext Pp { get; set; }
        public Pp2Context Pp2 { get; set; }
        public QmContext Qm { get; set; }
        public StContext St { get; set; }
        public SystemContext System { get; set; }
        public DbBaseContext Base { get; set; }
        public SdContext Bg { get; set; }
        /// <summary>
        /// Sample is built once by this field initializer, before any constructor body runs, and
        /// SetDac never replaces it.
        /// </summary>
        public DbSampleContext Sample { get; set; } = new DbSampleContext();

        public DbContext(): base()
        {

        }
        public DbContext(string conn) : this()
        {
            // Dac has to be assigned before SetDac runs, because SetDac builds every module
            // context from the Dac property.
            Dac = new SqlDac() { ConnectionString = conn };
            SetDac(Dac);

            Dac.OnExecuteDataset += (s, e) =>
            {
            };
        }

        public DbContext(SqlDac dac) : this()
        {
            Dac = dac;
            SetDac(Dac);
        }


        /// <summary>
        /// Creates new module context instances on every call, so references taken earlier still
        /// point at the old ones. Pm and Base get no data manager, while Sd gets two.
        /// </summary>
        public void SetDac(SqlDac dac)
        {
            Bs = new BsContext(Dac)
            {
                DataManager = new BsDataManager() { DbContext = this }
            };
            Mm = new MmContext(Dac) 
            { 
                DataManager = new MmDataManager() { DbContext = this } 
            };
            Sd = new SdContext(Dac)
            {
                DataManager = new SdDataManager() { DbContext = this },
                BgDataManager = new BgDataManager() { DbContext = this }
            };
            Pp = new PpContext(Dac)
            {
                DataManager = new PpDataManager() { DbContext = this }
            };
            Pp2 = new Pp2Context(Dac)
            {
                DataManager = new Pp2DataManager() { DbContext = this }
            };
            Qm = new QmContext(Dac)
            {
                DataManager = new QmDataManager() { DbContext = this }
            };
            St = new StContext(Dac)
            {
                DataManager = new StDataManager() { DbContext = this }
            };
            System = new SystemContext(Dac)
            {
                DataManager = new SystemDataManager() { DbContext = this }
            };

            Pm = new PmContext(Dac);
            Base = new DbBaseContext(Dac);
        }
        public void Init()
        {
            SetDac(Dac);
        }
        static DateTime SF_CALL_DATE = DateTime.Now.AddDays(-1);

    }
}
