-- Materials (MM): what the stock-in save and the simulation BOM need beyond the generated tables.

-- The received quantity of a purchase-order line, kept by MM.USP_ORDER_DTL_UPDATE_I.
ALTER TABLE mm.itemorderdetail ADD COLUMN stockinqty numeric NOT NULL DEFAULT 0;

-- The parent of a simulation BOM line, as ParentItemID is on MM.BomMaster.
ALTER TABLE mm.simulbommaster ADD COLUMN parentitemid bigint;

-- MM.USP_ORDER_DTL_UPDATE_I @p1 = IodID: the order line's received quantity is the sum of its live stock-in lines.
CREATE FUNCTION mm.usp_order_dtl_update_i(p1 bigint) RETURNS void LANGUAGE plpgsql AS $$
BEGIN
    UPDATE mm.itemorderdetail o
    SET stockinqty = (SELECT coalesce(sum(d.qty), 0) FROM mm.itemstockindetail d
                      WHERE d.iodid = p1 AND d.isuse = 1 AND d.isremove = 0)
    WHERE o.iodid = p1;
END $$;
