-- Background work (BgDataManager): the receipt update after a route result, and the report procedures.

-- EXEC PP.USP_ITEMRECEIPT_UPDATE {ProdID}: the receipt of the step's route work order is complete by the
-- good quantity the order's last step has reported in results that are not removed.
CREATE FUNCTION pp.usp_itemreceipt_update(p_prodid bigint) RETURNS void LANGUAGE plpgsql AS $$
DECLARE
    v_promid bigint := (SELECT promid FROM pp.productrouteorderdetail WHERE prodid = p_prodid);
BEGIN
    UPDATE sd.itemreceiptmaster
    SET completeqty = coalesce((
            SELECT sum(r.goodqty) FROM pp.productrouteresultmaster r
            WHERE coalesce(r.isremove, 0) = 0 AND r.prodid = (
                SELECT d.prodid FROM pp.productrouteorderdetail d
                WHERE d.promid = v_promid AND coalesce(d.isremove, 0) = 0
                ORDER BY d.prodno DESC LIMIT 1)), 0)
    WHERE promid = v_promid;
END $$;

-- Customers with a non-deposit (unsold-loss) price: an item customer price in use whose IcpAttr01 holds it.
CREATE FUNCTION dbo.usp_get_non_depositprice() RETURNS TABLE (custcode text, custcodename text) LANGUAGE sql AS $$
    SELECT p.custcode, max(p.custcodename) FROM mm.itemcustomerprice p
    WHERE coalesce(p.icpattr01, '') <> '' AND p.isuse = 1 AND p.isremove = 0
    GROUP BY p.custcode ORDER BY p.custcode;
$$;

-- The same, one row per customer and item with the price.
CREATE FUNCTION dbo.usp_get_non_depositprice_02() RETURNS TABLE (custcode text, custcodename text, itemcode text, nondepositprice numeric) LANGUAGE sql AS $$
    SELECT p.custcode, p.custcodename, p.itemcode, CAST(p.icpattr01 AS numeric) FROM mm.itemcustomerprice p
    WHERE coalesce(p.icpattr01, '') <> '' AND p.isuse = 1 AND p.isremove = 0
    ORDER BY p.custcode, p.itemcode;
$$;

-- The customers of the first list that have stock received from them in hand.
CREATE FUNCTION dbo.usp_get_non_depositprice_for_instock() RETURNS TABLE (custcode text, custcodename text) LANGUAGE sql AS $$
    SELECT c.custcode, c.custcodename FROM dbo.usp_get_non_depositprice() c
    WHERE EXISTS (SELECT 1 FROM st.itemstockmaster s
                  WHERE s.frcustcode = c.custcode AND s.qty > 0 AND s.isuse = 1 AND s.isremove = 0);
$$;

-- A customer's gold stock: the quantity per item of the item group (ItemType) in lots received from the customer.
CREATE FUNCTION dbo.usp_getgoldstockitemsbycustcode(v_comcode text, v_divcode text, v_custcode text, v_itemgroup text)
RETURNS TABLE (itemid bigint, itemcode text, itemname text, qty numeric) LANGUAGE sql AS $$
    SELECT i.itemid, i.itemcode, i.itemname, sum(s.qty) FROM st.itemstockmaster s
    JOIN mm.itemmaster i ON i.itemid = s.itemid
    WHERE s.comcode = v_comcode AND s.divcode = v_divcode AND s.frcustcode = v_custcode AND i.itemtype = v_itemgroup
      AND s.isgoodstock = 1 AND s.isuse = 1 AND s.isremove = 0 AND s.qty > 0
    GROUP BY i.itemid, i.itemcode, i.itemname ORDER BY i.itemcode;
$$;

-- The gold items a customer's work uses: those the GOLD tags of the customer's lots name (field 2 of the tag).
CREATE FUNCTION dbo.usp_getgolditemcodesasync(v_comcode text, v_divcode text, v_custcode text)
RETURNS SETOF mm.itemmaster LANGUAGE sql AS $$
    SELECT i.* FROM mm.itemmaster i
    WHERE i.comcode = v_comcode AND i.divcode = v_divcode AND i.itemcode IN (
        SELECT split_part(t.tagvalue, ';', 2) FROM st.itemstockmastertags t
        JOIN st.itemstockmaster s ON s.smid = t.smid
        WHERE t.tag = 'GOLD' AND s.frcustcode = v_custcode)
    ORDER BY i.itemcode;
$$;

-- What each electronic shelf label shows, one row per label.
CREATE TABLE dbo.eslinfo (
    eslid text PRIMARY KEY,
    targetname text, customer text, rcvdate text, reqdate text, op1 text, op2 text, op3 text, op4 text,
    itemname text, orderremark text, orderqrcode text, progress text,
    updatedate timestamp NOT NULL DEFAULT localtimestamp
);

CREATE FUNCTION dbo.usp_update_eslinfo(p01 text, p02 text, p03 text, p04 text, p05 text, p06 text, p07 text,
    p08 text, p09 text, p10 text, p11 text, p12 text, p13 text) RETURNS void LANGUAGE sql AS $$
    INSERT INTO dbo.eslinfo (eslid, targetname, customer, rcvdate, reqdate, op1, op2, op3, op4, itemname, orderremark, orderqrcode, progress)
    VALUES (p01, p02, p03, p04, p05, p06, p07, p08, p09, p10, p11, p12, p13)
    ON CONFLICT (eslid) DO UPDATE SET targetname = EXCLUDED.targetname, customer = EXCLUDED.customer, rcvdate = EXCLUDED.rcvdate,
        reqdate = EXCLUDED.reqdate, op1 = EXCLUDED.op1, op2 = EXCLUDED.op2, op3 = EXCLUDED.op3, op4 = EXCLUDED.op4,
        itemname = EXCLUDED.itemname, orderremark = EXCLUDED.orderremark, orderqrcode = EXCLUDED.orderqrcode,
        progress = EXCLUDED.progress, updatedate = localtimestamp;
$$;

-- The work-order report: one row per step of the route work order, in step order.
CREATE FUNCTION dbo.usp_get_workorder_reportsource(p_promid bigint)
RETURNS TABLE (promno text, promfrdate timestamp, itemcode text, itemname text, prodno text, routedetailcode text,
               routedetailname text, prodorderqty numeric, prodorderleftqty numeric) LANGUAGE sql AS $$
    SELECT m.promno, m.promfrdate, m.itemcode, i.itemname, d.prodno, d.routedetailcode, g.codename, d.prodorderqty, d.prodorderleftqty
    FROM pp.productrouteordermaster m
    JOIN pp.productrouteorderdetail d ON d.promid = m.promid AND coalesce(d.isremove, 0) = 0
    LEFT JOIN mm.itemmaster i ON i.itemid = m.itemid
    LEFT JOIN LATERAL (SELECT c.codename FROM bs.groupcodeitem c WHERE c.groupcode = 'M0081' AND c.codevalue = d.routedetailcode
                       AND c.codeattr01 = d.routemastercode LIMIT 1) g ON true
    WHERE m.promid = p_promid
    ORDER BY d.prodno;
$$;
