using System;
using System.ComponentModel;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.ST
{
    /// <summary>
    /// A gold stock row of a customer, read from the rows of dbo.USP_GETGOLDSTOCKITEMSBYCUSTCODE
    /// by column name. The project reads none of its columns.
    /// </summary>
    public class GoldStockViewModel : BaseEntity
    {
    }
}
