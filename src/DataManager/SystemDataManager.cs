using PelneZa.Core.DB;

namespace PelneZa.Core.DataManager
{
    /// <summary>
    /// Holds only the shared DbContext; no system data methods are defined here.
    /// </summary>
    public class SystemDataManager
    {
        public DbContext DbContext { get; set; }
    }
}
