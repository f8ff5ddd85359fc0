/*
 * Maps one row of the PP.ProductResultDetail table, tied to its ProductResultMaster through PmID.
 * Each row records a quantity of an item moving from a source warehouse and lot to a target
 * warehouse and lot, along with its requirement and stock movement type. EntityJoin attributes
 * link the row to item, master and company or division code records by matching key columns.
 * DbValue attributes declare defaults for Remark, IsUse and IsRemove on new rows when they are
 * null or empty.
 */
using Wavegram.RxControls.Data.Entity;
using PelneZa.Core.Model.BS;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System;
using PelneZa.Core.Model.MM;
using PelneZa.Core.Model.ST;

namespace PelneZa.Core.Model.PP;

[Table("ProductResultDetail", Schema = "PP")]
public class ProductResultDetail : BaseEntity
{
    /// <summary>
    /// Identity key that the database generates; it has no setter, so code never assigns it.
    /// </summary>
    [DisplayName("")]
    [Key,DatabaseGenerated(DatabaseGeneratedOption.Identity)]    
    public long PdID { get; }
    public string PdNo { get; set; }
    /// <summary>
    /// Links this row to its master; the MasterItem join matches it against
    /// ProductResultMaster.PmID.
    /// </summary>
    public long PmID { get; set; }

    public long BomID { get; set; }

    /// <summary>
    /// Source side of the movement, paired with ToWhCode and ToLotNo below.
    /// </summary>
    public string FrWhCode { get; set; }

    public string FrLotNo { get; set; }

    /// <summary>
    /// 출고방법
    /// </summary>
    [DisplayName("출고방법")]
    public string FrPushType { get; set; }

    /// <summary>
    /// 소요량
    /// </summary>
    [DisplayName("소요량")]
    public decimal Requirements { get; set; }

    /// <summary>
    /// 최소 소요량 체크여부
    /// </summary>
    [DisplayName("최소 소요량 체크여부")]
    public bool IsMinQtyCheck { get; set; }

    public decimal Qty { get; set; }

    public string ToWhCode { get; set; }

    public string ToLotNo { get; set; }

    public string StockInOutType { get; set; }

    public long ItemID { get; set; }

    public string ItemCode { get; set; }

    /// <summary>
    /// NotMapped, so this value is neither read from nor written to the table.
    /// </summary>
    [NotMapped]
    [DisplayName("품목 재고")]
    public decimal ItemStockQty { get; set; }

    /// <summary>
    /// Joins ItemID to ItemMaster.ItemID, so the item shown follows ItemID, not ItemCode.
    /// </summary>
    [EntityJoin(Mapping = [nameof(ItemID) + " = " + nameof(ItemMaster.ItemID)])]
    public virtual ItemMaster Item { get; set;}

    [EntityJoin(Mapping = [nameof(PmID) + " = " + nameof(ProductResultMaster.PmID)])]
    public virtual ProductResultMaster MasterItem { get;}

    public virtual IEnumerable<ItemStockMaster> StockItems { get;}

    public virtual IEnumerable<ItemStockHistory> StockHistoryItems { get; set;}

    /// <summary>
    /// 회사
    /// </summary>
    [DisplayName("회사")]
    public string ComCode { get; set; }

    /// <summary>
    /// 사업부
    /// </summary>
    [DisplayName("사업부")]
    public string DivCode { get; set; }

    /// <summary>
    /// 비고
    /// </summary>
    [DisplayName("비고")]
    [DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true, Value = "")]
    public string Remark { get; set; }

    /// <summary>
    /// 사용
    /// </summary>
    [DisplayName("사용")]
    [DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true, Value = 1)]
    public bool? IsUse { get; set; }

    /// <summary>
    /// 삭제
    /// </summary>
    [DisplayName("삭제")]
    [DbValue(ApplyOption = DbValueAttribute.ApplyOptions.NullOrEmpty, IsNew = true, Value = 0)]
    public bool? IsRemove { get; set; }

    /// <summary>
    /// 생성일
    /// </summary>
    [DisplayName("생성일")]
    public DateTime CreateDate { get; set; }

    /// <summary>
    /// 생성자
    /// </summary>
    [DisplayName("생성자")]
    public string CreateUser { get; set; }

    /// <summary>
    /// 수정일
    /// </summary>
    [DisplayName("수정일")]
    public DateTime UpdateDate { get; set; }

    /// <summary>
    /// 수정자
    /// </summary>
    [DisplayName("수정자")]
    public string UpdateUser { get; set; }

    [EntityJoin(Mapping = [nameof(ComCode) + " = " + nameof(V_ComCodes.CodeValue)], IsAlwaysJoin = false)]
    public virtual V_ComCodes ComCodeItem { get;}

    /// <summary>
    /// Both mapping conditions compare DivCode, once against CodeValue and once against the view's
    /// DivCode column.
    /// </summary>
    [EntityJoin(Mapping = [nameof(DivCode) + " = " + nameof(V_DivCodes.CodeValue), $"{nameof(DivCode)} = {nameof(V_DivCodes.DivCode)}"], IsAlwaysJoin = false)]
    public virtual V_DivCodes DivCodeItem { get;}   
}
