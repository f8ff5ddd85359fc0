using System.Collections.ObjectModel;

namespace PelneZa.Core.Model.PP
{
    /// <summary>
    /// 일별생산계획 각 컬럼별 요약정보 바인딩용 ViewModel
    /// </summary>
    public class ProductPlanDetail_Day_ViewModel
    {
        /// <summary>
        /// Planned quantity total for the day. PpdQty2 is a second total whose basis this class
        /// does not fix.
        /// </summary>
        public decimal PpdQty { get; set; }
        public decimal PpdQty2 { get; set; }

        public decimal SpdQty { get; set; }


        public decimal PodQty { get; set; }

        public int PpdCount { get; set; }

        public int SpdCount { get; set; }

        public int PodCount { get; set; }

        /// <summary>
        /// Initialized so bindings and adds work without a null check, but a setter can still
        /// replace or null the collection.
        /// </summary>
        public ObservableCollection<ProductPlanDetail> PpdItems { get; set; } = new ObservableCollection<ProductPlanDetail>();
        public ObservableCollection<PelneZa.Core.Model.SD.ShipmentPlanDetail> SpdItems { get; set; } = new ObservableCollection<PelneZa.Core.Model.SD.ShipmentPlanDetail>();
        public ObservableCollection<ProductOrderDetail> PodItems { get; set; } = new ObservableCollection<ProductOrderDetail>();
    }
}
