using System.Data.SqlTypes;
using Wavegram.RxControls.Data.DbAccess;
using Wavegram.RxControls.Data.Entity;
using Wavegram.RxControls.Common;

namespace PelneZa.Core.DB
{
    /// <summary>
    /// Holds no state or members; constructing it has no effect.
    /// </summary>
    public class Common
    {
        public Common()
        {
        }
    }
}
