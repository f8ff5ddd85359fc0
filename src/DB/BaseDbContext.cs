/*
 * Holds the SqlDac instance that database access code sets and reads.
 */
using System.Data.SqlClient;
using Wavegram.RxEntityFramework.DbDac;
 

namespace PelneZa.Core.DB
{
    public class BaseDbContext     
    {        
        // 24.08.09 (v1.02.40) Cmd -> Dac 변경
        public SqlDac Dac { get; set; }
    }
}
