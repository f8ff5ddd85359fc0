/*
 * Declares one settable DbContext property and no methods or constructor, so the class reaches
 * data only through whatever context a caller assigns to that property.
 */
using System.Linq.Expressions;

using Wavegram.RxEntityFramework;
using Wavegram.RxControls.Data;
using Wavegram.RxControls.Data.Entity;
using Wavegram.RxEntityFramework.DbDac;

using PelneZa.Core;
using PelneZa.Core.DB;

using Model = PelneZa.Core.Model;
using PelneZa.Core.Model.BS;
using PelneZa.Core.Model.PP;
using System.Data.SqlClient;
using NCalc;

namespace PelneZa.Core.DataManager
{
    public class QmDataManager
    {
        /// <summary>
        /// DataBase에 연결하고 DB에서 필요한 관련 데이터를 전달하는 역할
        /// </summary>
        public DbContext DbContext { get; set; }
    }
}
