/*
 * Declares two read-only entity shapes, both derived from BaseEntity: a per-equipment summary of
 * quantities and rates, and a timestamped per-equipment record of integer readings. Every property
 * is get-only, and neither class has a constructor or any logic, so nothing here computes the
 * rates or fills in the readings.
 */
using System;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.PM
{
    /// <summary>
    /// 设备产能开动率统计
    /// </summary>
    public class EquipRunRate : BaseEntity
    {
        public string EquipID { get; }
        public string EquipName { get; }
        /// <summary>
        /// The three quantities are independent decimals; no check here ties GoodQty plus BadQty to
        /// OrderQty.
        /// </summary>
        public decimal OrderQty { get; }
        public decimal GoodQty { get; }
        public decimal BadQty { get; }
        /// <summary>
        /// Both rates are plain decimals with no range enforced, and this class does not derive
        /// them from the quantities above.
        /// </summary>
        public decimal G_RunRate { get; }
        public decimal RunRate { get; }
    }

    /// <summary>
    /// Identifies equipment by EquipName and EquipCode, not by the EquipID that EquipRunRate uses,
    /// and stamps each record with CreateDate.
    /// </summary>
    public class EquipRunRawData : BaseEntity
    {
        public string EquipName { get; }
        public DateTime CreateDate { get; }
        public string EquipCode { get; }
        /// <summary>
        /// From here on, every reading is an int in an S_/V_ pair sharing one suffix: Speed, Temp,
        /// Temp1 to Temp15, Neck, Head, CyTemp1 to CyTemp7 and PreTemp, which makes 27 pairs.
        /// </summary>
        public int S_Speed { get; }
        public int V_Speed { get; }
        public int S_Temp { get; }
        public int V_Temp { get; }
        public int S_Temp1 { get; }
        public int V_Temp1 { get; }
        public int S_Temp2 { get; }
        public int V_Temp2 { get; }
        public int S_Temp3 { get; }
        public int V_Temp3 { get; }
        public int S_Temp4 { get; }
        public int V_Temp4 { get; }
        public int S_Temp5 { get; }
        public int V_Temp5 { get; }
        public int S_Temp6 { get; }
        public int V_Temp6 { get; }
        public int S_Temp7 { get; }
        public int V_Temp7 { get; }
        public int S_Temp8 { get; }
        public int V_Temp8 { get; }
        public int S_Temp9 { get; }
        public int V_Temp9 { get; }
        public int S_Temp10 { get; }
        public int V_Temp10 { get; }
        public int S_Temp11 { get; }
        public int V_Temp11 { get; }
        public int S_Temp12 { get; }
        public int V_Temp12 { get; }
        public int S_Temp13 { get; }
        public int V_Temp13 { get; }
        public int S_Temp14 { get; }
        public int V_Temp14 { get; }
        public int S_Temp15 { get; }
        public int V_Temp15 { get; }
        public int S_Neck { get; }
        public int V_Neck { get; }
        public int S_Head { get; }
        public int V_Head { get; }
        public int S_CyTemp1 { get; }
        public int V_CyTemp1 { get; }
        public int S_CyTemp2 { get; }
        public int V_CyTemp2 { get; }
        public int S_CyTemp3 { get; }
        public int V_CyTemp3 { get; }
        public int S_CyTemp4 { get; }
        public int V_CyTemp4 { get; }
        public int S_CyTemp5 { get; }
        public int V_CyTemp5 { get; }
        public int S_CyTemp6 { get; }
        public int V_CyTemp6 { get; }
        public int S_CyTemp7 { get; }
        public int V_CyTemp7 { get; }
        /// <summary>
        /// PreTemp is the last pair, so a new reading should add both an S_ and a V_ property to
        /// keep the pairing.
        /// </summary>
        public int S_PreTemp { get; }
        public int V_PreTemp { get; }
    }
}
