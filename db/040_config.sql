-- Configuration rows every installation needs, for the default company 1000 / division 10.

-- Number generators. CFG-MM-10: CodeAttr07 stock-out, CodeAttr08 stock-in (also V_CFG_MM_10).
-- CFG-PP-00: CodeAttr05 production order, CodeAttr06 production result, CodeAttr07 lot number ({0} takes
-- the lot prefix), CodeAttr08 route work order, CodeAttr09 route result.
-- CFG-SD-00: CodeAttr03 shipment plan, CodeAttr04 shipment order, CodeAttr06 shipment result,
-- CodeAttr08 the status of a saved plan.
INSERT INTO bs.groupcodeitem (groupcode, codevalue, codename, codeattr03, codeattr04, codeattr05, codeattr06, codeattr07, codeattr08, codeattr09, comcode, divcode, isuse, isremove) VALUES
    ('CFG-MM-10', 'CFG-MM-10', 'MM', NULL, NULL, NULL, NULL, 'dbo.USP_GENERATE_DOCNO ''SOT''', 'dbo.USP_GENERATE_DOCNO ''SIN''', NULL, '1000', '10', 1, 0),
    ('CFG-PP-00', 'CFG-PP-00', 'PP', NULL, NULL, 'dbo.USP_GENERATE_DOCNO ''POD''', 'dbo.USP_GENERATE_DOCNO ''PR''', 'dbo.USP_GENERATE_DOCNO ''{0}''', 'dbo.USP_GENERATE_DOCNO ''PROM''', 'dbo.USP_GENERATE_DOCNO ''PRM''', '1000', '10', 1, 0),
    ('CFG-SD-00', 'CFG-SD-00', 'SD', 'dbo.USP_GENERATE_DOCNO ''SMP''', 'dbo.USP_GENERATE_DOCNO ''SOM''', NULL, 'dbo.USP_GENERATE_DOCNO ''SRM''', 'False', '10', NULL, '1000', '10', 1, 0);

-- Stock-movement codes: CodeAttr01 '+' adds, '-' takes out, '=' sets the quantity, '>>' moves the lot.
INSERT INTO bs.groupcodeitem (groupcode, codevalue, codename, codeattr01) VALUES
    ('T0280', '10', '10', '+'),
    ('T0280', 'C10', 'C10', '-'),
    ('T0280', '15', '15', '+'),
    ('T0280', 'C15', 'C15', '-'),
    ('T0280', 'C16', 'C16', '-'),
    ('T0280', '20', '20', '-'),
    ('T0280', 'C20', 'C20', '+'),
    ('T0280', '25', '25', '-'),
    ('T0280', 'C25', 'C25', '+'),
    ('T0280', 'C26', 'C26', '+'),
    ('T0280', '30', '30', '+'),
    ('T0280', 'C30', 'C30', '-'),
    ('T0280', '40', '40', '-'),
    ('T0280', 'C40', 'C40', '+'),
    ('T0280', '51', '51', '>>'),
    ('T0280', 'C51', 'C51', '>>'),
    ('T0280', '60', '60', '-'),
    ('T0280', 'C60', 'C60', '+'),
    ('T0280', '61', '61', '>>'),
    ('T0280', 'C61', 'C61', '>>'),
    ('T0280', '62', '62', '+'),
    ('T0280', 'C62', 'C62', '-'),
    ('T0280', '100', '100', '-'),
    ('T0280', 'C100', 'C100', '+'),
    ('T0280', '110', '110', '+'),
    ('T0280', 'C110', 'C110', '-'),
    ('T0280', '120', '120', '-'),
    ('T0280', 'C120', 'C120', '+'),
    ('T0280', '210', '210', '+'),
    ('T0280', 'C210', 'C210', '-'),
    ('T0280', '220', '220', '-'),
    ('T0280', 'C220', 'C220', '+'),
    ('T0280', '8000', '8000', '='),
    ('T0280', '8100', '8100', '+'),
    ('T0280', '8200', '8200', '-'),
    ('T0280', '9000', '9000', '='),
    ('T0280', 'M10', 'M10', '>>'),
    ('T0280', 'R100', 'R100', '+');
UPDATE bs.groupcodeitem SET comcode = '1000', divcode = '10', isuse = 1, isremove = 0 WHERE groupcode = 'T0280';
