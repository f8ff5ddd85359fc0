using System;
using System.ComponentModel;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.BS
{
    /// <summary>
    /// A customer row of the non-deposit (unsold loss) price report, read from the rows of
    /// dbo.USP_GET_NON_DEPOSITPRICE and its variants by column name. The project reads none of its
    /// columns.
    /// </summary>
    public class Customer_ViewModel : BaseEntity
    {
    }
}
