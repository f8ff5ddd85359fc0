using PelneZa.Core.Model.MM;
using PelneZa.Core.V2;
using System;
using System.Collections.Generic;

namespace PelneZa.Core.V2
{
    /// <summary>
    /// 입고 Master/Detail 생성
    /// </summary>
    public class CreateStockInOpts : BaseOpts
    {
        /// <summary>
        ///  거래처코드
        /// </summary>
        public string CustCode { get; set; }
        /// <summary>
        ///  프로젝트ID
        /// </summary>
        public string AttrProjectID { get; set; }
        /// <summary>
        ///  프로젝트To도ID
        /// </summary>
        public string AttrProjectTodoID { get; set; }
        /// <summary>
        /// 문서날짜
        /// </summary>
        public DateTime DocDate { get; set; }
        /// <summary>
        /// 입고형태
        /// </summary>
        public string SinType { get; set; }
        /// <summary>
        /// 비고
        /// </summary>
        public string Remark { get; set; }
        /// <summary>
        /// 임시저장여부
        /// </summary>
        public bool TempSave { get; set; }
        /// <summary>
        /// Defaults to an empty list, so a request that sends no lines still gives a non-null
        /// Items; whether an empty list is rejected is up to the code that handles this request.
        /// </summary>
        public List<CreateStockInOptItems>  Items { get; set; } = new List<CreateStockInOptItems>();        
    }

    /// <summary>
    /// 입고 Master 단위 삭제
    /// </summary>
    public class RemoveStockInMasterOpts : BaseOpts
    {
        /// <summary>
        /// 문서id
        /// </summary>
        public long DocID { get; set; }
    }

    /// <summary>
    /// 입고 Detail 단위 삭제
    /// </summary>
    public class RemoveStockInDetailOpts : BaseOpts
    {
        /// <summary>
        /// 로트리스트
        /// </summary>
        public List<string> LotList { get; set; } = new List<string>();
    }


    /// <summary>
    /// 출고 Master/Detail 생성
    /// </summary>
    public class CreateStockOutOpts : BaseOpts
    {
        /// <summary>
        ///  거래처코드
        /// </summary>
        public string CustCode { get; set; }
        /// <summary>
        ///  프로젝트ID
        /// </summary>
        public string AttrProjectID { get; set; }
        /// <summary>
        ///  프로젝트To도ID
        /// </summary>
        public string AttrProjectTodoID { get; set; }
        /// <summary>
        /// 문서날짜
        /// </summary>
        public DateTime DocDate { get; set; }
        /// <summary>
        /// 출고형태
        /// </summary>
        public string SotType { get; set; }
        /// <summary>
        /// 비고
        /// </summary>
        public string Remark { get; set; }
        /// <summary>
        /// 임시저장여부
        /// </summary>
        public bool TempSave { get; set; }
        /// <summary>
        /// Starts empty, like the goods-receipt Items list, so readers need no null check; each
        /// entry describes one goods-issue line, chosen by UpdateType rather than by a create type.
        /// </summary>
        public List<CreateStockOutOptItems> Items { get; set; } = new List<CreateStockOutOptItems>();
    }

    /// <summary>
    /// 입고 아이템 변수
    /// </summary>
    public class CreateStockInOptItems
    {
        /// <summary>
        /// 생성
        /// </summary>
        public CreateLotTypes CreateType { get; set; }
        /// <summary>
        /// 아이템ID
        /// </summary>
        public long ItemID { get; set; }
        /// <summary>
        /// 입고 총 수량 Field:XQTY
        /// </summary>
        public decimal Qty { get; set; }
        /// <summary>
        /// 히팅수량
        /// </summary>
        public decimal BoxQty { get; set; }
        /// <summary>
        /// 입고 총 중량 Field:XWT
        /// </summary>
        public decimal Weight { get; set; }
        /// <summary>
        /// 단위중량
        /// </summary>
        public decimal UnitWeight { get; set; }
        /// <summary>
        /// 입고창고코드
        /// </summary>
        public string WhCode { get; set; }
        /// <summary> 
        /// 유효기간
        /// </summary>
        public DateTime? ExpiryDate { get; set; }
    }

    /// <summary>
    /// 출고 아이템 변수
    /// </summary>
    public class CreateStockOutOptItems
    {
        /// <summary>
        /// 출고포멧
        /// </summary>
        public UpdateLotTypes UpdateType { get; set; }
        /// <summary>
        /// 아이템ID
        /// </summary>
        public long ItemID { get; set; }
        /// <summary>
        /// 출고 총 수량 Field:XQTY
        /// </summary>
        public decimal Qty { get; set; }
        /// <summary>
        /// 히팅수량
        /// </summary>
        public decimal BoxQty { get; set; }
        /// <summary>
        /// 출고 총 중량 Field:XWT
        /// </summary>
        public decimal Weight { get; set; }
        /// <summary>
        /// 단위중량
        /// </summary>
        public decimal UnitWeight { get; set; }
        /// <summary>
        /// 출고창고코드
        /// </summary>
        public string WhCode { get; set; }
        /// <summary> 
        /// 유효기간
        /// </summary>
        public DateTime? ExpiryDate { get; set; }
    }


    /// <summary>
    /// 출고 Master 단위 삭제
    /// </summary>
    public class RemoveStockOutMasterOpts : BaseOpts
    {
        /// <summary>
        /// 문서id
        /// </summary>        
        public long DocID { get; set; }
    }

    /// <summary>
    /// 출고 Detail 단위 삭제
    /// </summary>
    public class RemoveStockOutDetailOpts : BaseOpts
    {
        /// <summary>
        /// 로트리스트
        /// </summary>
        public List<string> LotList { get; set; } = new List<string>();
    }
}
