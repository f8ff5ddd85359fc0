-- Sales and shipping (SdDataManager): a stand-in for the outside system's interface that an installation's
-- IF003 row can name (it queues the shipment results in a table).

-- Shipment result lines pushed to the outside system: AutoCreateShipmentOrderResult hands on each result
-- line whose order line carries SodAttr01, and the outside system reads them from here.
CREATE TABLE sd.shipmentresultinterface (
    srdid bigint NOT NULL,
    createdate timestamp NOT NULL DEFAULT localtimestamp
);

CREATE FUNCTION sd.usp_if_shipment_result(p1 bigint) RETURNS void LANGUAGE plpgsql AS $$
BEGIN
    INSERT INTO sd.shipmentresultinterface (srdid) VALUES (p1);
END $$;
