-- Stored procedures of the code, as functions in the schema the code names.

-- Document and lot numbers: prefix, day (YYMMDD) and a four-digit number that counts per prefix and day.
-- The configuration rows name it with their prefix, e.g. dbo.USP_GENERATE_DOCNO 'SIN'.
CREATE TABLE dbo.docnumber (
    prefix text NOT NULL,
    day text NOT NULL,
    lastno integer NOT NULL,
    PRIMARY KEY (prefix, day)
);

CREATE FUNCTION dbo.usp_generate_docno(p_prefix text) RETURNS text LANGUAGE plpgsql AS $$
DECLARE
    v_day text := to_char(localtimestamp, 'YYMMDD');
    v_no integer;
BEGIN
    INSERT INTO dbo.docnumber AS d (prefix, day, lastno) VALUES (p_prefix, v_day, 1)
    ON CONFLICT (prefix, day) DO UPDATE SET lastno = d.lastno + 1
    RETURNING d.lastno INTO v_no;
    RETURN p_prefix || v_day || lpad(v_no::text, 4, '0');
END $$;

-- The lot numbers that V2 draws with SELECT NEXT VALUE FOR [SEQ-LOT].
CREATE SEQUENCE "seq-lot" AS integer;
