using System.Data.SqlClient;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.ST
{
    // timbling 전표 출력을 위한 출력 뷰 모델 
    public class TumblingSheet_ViewModel : BaseEntity
    {
        /// <summary>
        /// 품목명
        /// </summary>
        public string ItemName { get; }

        /// <summary>
        /// 설비명
        /// </summary>
        public string EquipName { get; }

        /// <summary>
        /// 원자재LOT
        /// </summary>
        public string RawLotNo { get; }

        /// <summary>
        /// 약칭
        /// </summary>
        public string TrmCode { get; }

        /// <summary>
        /// 수량
        /// </summary>
        public string Qty { get; }

        /// <summary>
        /// 원재료중량
        /// </summary>
        public string RawWeight { get; }

        /// <summary>
        /// 기준중량
        /// </summary>
        public string StdWeight { get; }

        /// <summary>
        /// 제품투입중량
        /// </summary>
        public string ReceiptWeight { get; }

        /// <summary>
        /// 총제품 중량
        /// </summary>
        public string TotalWeight { get; }

        /// <summary>
        /// 투입 칸은 수량(기종) -> Lot No
        /// </summary>
        public string FinLotNo { get; }

        /// <summary>
        /// 제품투입중량 
        /// </summary>
        public string Receipt1 { get; }

        /// <summary>
        /// Receipt2
        /// </summary>
        public string Receipt2 { get; }

        /// <summary>
        /// Receipt 3
        /// </summary>
        public string Receipt3 { get; }
        /// <summary>
        /// 기종별 W/T
        /// </summary>
        public string Receipt4 { get; }
        /// <summary>
        /// 투입 개수
        /// </summary>
        public string Receipt5 { get; }
        /// <summary>
        /// Receipt6 to Receipt8 are further input slots on the slip, shown as text like the other
        /// weights.
        /// </summary>
        public string Receipt6 { get; }
        public string Receipt7 { get; }
        public string Receipt8 { get; }
        /// <summary>
        /// 비고
        /// </summary>
        public string Remark { get; }

        /// <summary>
        /// Computed on each read from CreateDate, so it has no backing column of its own.
        /// </summary>
        public string DisplayCreateDate
        {
            get
            {
                var dayOfweek = "";
                // The date part uses the current culture only for digits; the Korean year, month
                // and day markers are literal, so 2024-03-04 gives "2024년 03월 04일".
                var yearMonthDay = CreateDate.ToString("yyyy년 MM월 dd일");
                
                // Monday returns early with the same result the shared return below would give, so
                // this branch and the others must stay in step.
                if (CreateDate.DayOfWeek == System.DayOfWeek.Monday)
                {
                    dayOfweek = " 월요일";
                    return yearMonthDay + dayOfweek;
                }
                else if (CreateDate.DayOfWeek == System.DayOfWeek.Tuesday)
                {
                    dayOfweek = " 화요일";
                }
                else if (CreateDate.DayOfWeek == System.DayOfWeek.Wednesday)
                {
                    dayOfweek = " 수요일";
                }
                else if (CreateDate.DayOfWeek == System.DayOfWeek.Thursday)
                {
                    dayOfweek = " 목요일";
                }
                else if (CreateDate.DayOfWeek == System.DayOfWeek.Friday)
                {
                    dayOfweek = " 금요일";
                }
                else if (CreateDate.DayOfWeek == System.DayOfWeek.Saturday)
                {
                    dayOfweek = " 토요일";
                }
                else if (CreateDate.DayOfWeek == System.DayOfWeek.Sunday)
                {
                    dayOfweek = " 일요일";
                }
                else return yearMonthDay;
                // Every weekday appends a leading space before the Korean day name, e.g. "2024년
                // 03월 05일 화요일" for a Tuesday.
                return yearMonthDay + dayOfweek;
            }

        }

        /// <summary>
        /// 생성일
        /// </summary>
        public System.DateTime CreateDate { get; }

    }
} 
