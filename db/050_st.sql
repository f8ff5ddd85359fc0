-- Stored procedures of the stock engine (StDataManager), as functions in the schema the code names.

-- The usable quantity of an item at one route step: the good lots in use that still hold stock.
CREATE FUNCTION dbo.usp_get_stockqty_with_routeinfo(v_comcode text, v_divcode text, v_itemcode text, v_routemaster text, v_routedetail text)
RETURNS numeric LANGUAGE plpgsql AS $$
BEGIN
    RETURN (SELECT coalesce(sum(qty), 0) FROM st.itemstockmaster
            WHERE comcode = v_comcode AND divcode = v_divcode AND itemcode = v_itemcode
              AND attr01 = v_routemaster AND attr02 = v_routedetail
              AND isgoodstock = 1 AND isempty = 0 AND isuse = 1 AND isremove = 0 AND qty > 0);
END $$;

-- Recomputes one shipment-order line from its result lines in use: processed = their quantity,
-- remaining = ordered - processed, and the waiting pair the same way (below zero: shipped over the order).
CREATE FUNCTION sd.usp_order_dtl_update_i(p1 bigint) RETURNS void LANGUAGE plpgsql AS $$
DECLARE
    v_qty numeric := (SELECT coalesce(sum(qty), 0) FROM sd.shipmentorderresultdetail
                      WHERE sodid = p1 AND isuse = 1 AND isremove = 0);
BEGIN
    UPDATE sd.shipmentorderdetail
    SET orderprocqty = v_qty, orderprocleftqty = coalesce(orderqty, 0) - v_qty,
        orderprocwaitqty = v_qty, orderprocwaitleftqty = coalesce(orderqty, 0) - v_qty
    WHERE sodid = p1;
END $$;
