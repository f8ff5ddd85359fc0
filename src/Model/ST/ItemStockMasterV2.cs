using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.ST
{
    /// <summary>
    /// The stock lot row (ST.ItemStockMaster) as the V2 stock service uses it; it maps to the same
    /// table as ItemStockMaster and can be passed wherever an ItemStockMaster is expected.
    /// </summary>
    [Table("ItemStockMaster", Schema = "ST")]
    public class ItemStockMasterV2 : ItemStockMaster
    {
    }
}
