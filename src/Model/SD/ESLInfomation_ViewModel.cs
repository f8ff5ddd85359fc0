/*
 * Carries the content of one electronic shelf label. It has no Table attribute, so it maps to no
 * table of its own. Every field is a string, including the dates, route steps and progress, so any
 * formatting the label shows must be done before these properties are set.
 */
using System;
using System.ComponentModel;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.SD
{
    /// <summary>
    /// The display content of one electronic shelf label, sent as text parameters to
    /// dbo.USP_UPDATE_ESLINFO.
    /// </summary>
    public class ESLInfomation_ViewModel : BaseEntity
    {
        /// <summary>
        /// EslID picks the label that receives this content; all the other properties are display
        /// text.
        /// </summary>
        [DisplayName("ESL아이디")] public string EslID { get; set; }
        [DisplayName("대상명")] public string TargetName { get; set; }
        [DisplayName("거래처")] public string Customer { get; set; }
        [DisplayName("접수일")] public string RcvDate { get; set; }
        [DisplayName("요청일")] public string ReqDate { get; set; }
        [DisplayName("공정1")] public string Op1 { get; set; }
        [DisplayName("공정2")] public string Op2 { get; set; }
        [DisplayName("공정3")] public string Op3 { get; set; }
        [DisplayName("공정4")] public string Op4 { get; set; }
        [DisplayName("품목명")] public string ItemName { get; set; }
        [DisplayName("주문비고")] public string OrderRemark { get; set; }
        [DisplayName("주문QR코드")] public string OrderQrCode { get; set; }
        [DisplayName("진행상태")] public string Progress { get; set; }
    }
}
