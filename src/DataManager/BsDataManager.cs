/*
 * Looks up single group code item rows through a shared DbContext, filtering each query to active,
 * non-removed rows of one company and division. The context is either built from a connection
 * string or assigned afterwards, and both lookups read through it, returning the first match or
 * null when none fits.
 */
using System;
using System.Linq;
using System.Threading.Tasks;

using PelneZa.Core.DB;
using PelneZa.Core.Model.BS;

using Wavegram.RxControls.Data.Entity;
using Wavegram.RxEntityFramework;
using Wavegram.RxEntityFramework.DbDac;

namespace PelneZa.Core.DataManager
{
    public class BsDataManager 
    {
        public DbContext DbContext { get; set; }

        /// <summary>
        /// Leaves DbContext unset, so it must be assigned before either lookup runs or the query
        /// fails with a null reference.
        /// </summary>
        public BsDataManager()
        {
        }

        public BsDataManager(string conn)
            : this()
        {
            // Builds the context at once, making the instance ready for queries.
            this.DbContext = new DbContext(conn);
        }

        public void BindGroupCodeItem()
        { 
        }

        public async Task<GroupCodeItem> GetControlTitleGcCode(string groupCode, string comCode, string divCode)
        {
            // The groupCode argument is matched against CodeValue, not GroupCode, which is pinned
            // to a fixed value.
            var gcItem = await this.DbContext.Bs.GroupCodeItem
                .SetFilter(x => x.GroupCode, FilterTypes.Equle, "T0990")
                .SetFilter(x => x.CodeValue, FilterTypes.Equle, groupCode)
                .SetFilter(x => x.ComCode, FilterTypes.Equle, comCode)
                .SetFilter(x => x.DivCode, FilterTypes.Equle, divCode)
                .SetFilter(x => x.IsUse, FilterTypes.Equle, true)
                .SetFilter(x => x.IsRemove, FilterTypes.Equle, false)
                .FirstOrDefaultAsync();

            return gcItem;
        }

        public async Task<GroupCodeItem> GetCompanySettingValue(string comCode, string divCode, string pageNumber, string targetType)
        {
            // Here pageNumber is compared with CodeValue and targetType with CodeName, inside a
            // different fixed group.
            var configValue = await this.DbContext.Bs.GroupCodeItem
                .SetFilter(x => x.GroupCode, FilterTypes.Equle, "T1000")
                .SetFilter(x => x.ComCode, FilterTypes.Equle, comCode)
                .SetFilter(x => x.DivCode, FilterTypes.Equle, divCode)
                .SetFilter(x => x.IsUse, FilterTypes.Equle, true)
                .SetFilter(x => x.IsRemove, FilterTypes.Equle, false)
                .SetFilter(x => x.CodeValue, FilterTypes.Equle, pageNumber)
                .SetFilter(x => x.CodeName, FilterTypes.Equle, targetType)
                .FirstOrDefaultAsync();

            return configValue;
        }
    }
}
