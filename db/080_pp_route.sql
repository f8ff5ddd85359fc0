-- Route (process-step) work orders and results.

-- EXEC PP.USP_ROUTEORDER_DTL_UPDATE_I {ProdID}: the route work-order line's remaining quantity is its order
-- quantity less the good quantity of its results that are not removed.
CREATE FUNCTION pp.usp_routeorder_dtl_update_i(p_prodid bigint) RETURNS void LANGUAGE plpgsql AS $$
BEGIN
    UPDATE pp.productrouteorderdetail d
    SET prodorderleftqty = coalesce(d.prodorderqty, 0) - coalesce((
            SELECT sum(r.goodqty) FROM pp.productrouteresultmaster r
            WHERE r.prodid = d.prodid AND coalesce(r.isremove, 0) = 0), 0)
    WHERE d.prodid = p_prodid;
END $$;

-- Stock-movement codes of the assembly (PP2) results: 16 puts the assembled lot in, 26 takes a component out.
INSERT INTO bs.groupcodeitem (groupcode, codevalue, codename, codeattr01, comcode, divcode, isuse, isremove) VALUES
    ('T0280', '16', '16', '+', '1000', '10', 1, 0),
    ('T0280', '26', '26', '-', '1000', '10', 1, 0);
