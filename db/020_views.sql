-- Code views and configuration views over bs.groupcodeitem. A V_CFG_* view is the pivot of its CFG-* row.

CREATE VIEW bs.v_comcodes AS
SELECT codename AS comname, codeattr01 AS bizno, codeid, NULL::bigint AS groupcodeid, groupcode, codename, codevalue,
       comcode, divcode, isuse, isremove, NULL::timestamp AS createdate, NULL::text AS createuser,
       NULL::timestamp AS updatedate, NULL::text AS updateuser
FROM bs.groupcodeitem WHERE groupcode = 'G100';

CREATE VIEW bs.v_divcodes AS
SELECT codename AS divname, codeattr01 AS address, codeid, NULL::bigint AS groupcodeid, groupcode, codename, codevalue,
       comcode, codevalue AS divcode, isuse, isremove, NULL::timestamp AS createdate, NULL::text AS createuser,
       NULL::timestamp AS updatedate, NULL::text AS updateuser
FROM bs.groupcodeitem WHERE groupcode = 'G200';

CREATE VIEW bs.v_cfg_sd_00 AS
SELECT comcode, divcode, codeattr01 AS planformat, codeattr02 AS priceformat, codeattr03 AS generatorsddocno,
       codeattr04 AS generatorsoddocno, codeattr06 AS generatorsrmdocno, CAST(NULLIF(codeattr05, '') AS integer) AS adddays,
       CAST(CASE WHEN lower(codeattr07) IN ('true', '1') THEN 1 ELSE 0 END AS smallint) AS codeattr07,
       codeattr08, codeattr09, codeattr10, codeattr11, codeattr15, NULL::text AS codeattr16, NULL::text AS codeattr17
FROM bs.groupcodeitem WHERE groupcode = 'CFG-SD-00' AND isuse = 1 AND isremove = 0;

CREATE VIEW bs.v_cfg_mm_10 AS
SELECT codeattr08 AS generatorsidocno, codeattr07 AS generatorsodocno
FROM bs.groupcodeitem WHERE groupcode = 'CFG-MM-10' AND isuse = 1 AND isremove = 0;

CREATE VIEW bs.v_cfg_pp_00 AS
SELECT codeattr05 AS generatorpoddocno, codeattr06, codeattr07, codeattr08, codeattr09
FROM bs.groupcodeitem WHERE groupcode = 'CFG-PP-00' AND isuse = 1 AND isremove = 0;
