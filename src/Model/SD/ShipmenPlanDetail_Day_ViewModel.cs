/*
 * Holds one day's shipment plan totals with the detail rows they summarize; nothing here keeps the
 * totals in step with the rows.
 */
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations.Schema;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.SD
{
    public class ShipmenPlanDetail_Day_ViewModel
    {
        public decimal PlanQty { get; set; }
        public decimal PlanQty2 { get; set; }
        public int PlanItemCount { get; set; }
        /// <summary>
        /// Starts as an empty collection, so it is non-null unless a caller assigns null.
        /// </summary>
        public ObservableCollection<ShipmentPlanDetail> PlanDetailItems { get; set; } = new ObservableCollection<ShipmentPlanDetail>();
    }
}
