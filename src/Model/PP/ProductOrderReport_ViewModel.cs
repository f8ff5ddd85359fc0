using System;
using System.ComponentModel;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.PP
{
    /// <summary>
    /// A row of the route work-order report, read from the rows of
    /// dbo.USP_GET_WORKORDER_REPORTSOURCE by column name. The project reads none of its columns.
    /// </summary>
    public class ProductOrderReport_ViewModel : BaseEntity
    {
    }
}
