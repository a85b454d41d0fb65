-- Stand-in for the DB2 server's catalog (DB2 for Linux/Unix/Windows): the SYSCAT and SYSIBM views and
-- the SYSPROC routines the add-in uses, over PostgreSQL's catalog. stubs/db2-server.sh loads it into
-- database SAMPLE (and template1). Names the server holds in lower case show in upper case, as DB2
-- folds ordinary identifiers; a table created through the stand-in shows up in these views.
CREATE SCHEMA IF NOT EXISTS sysibm;
CREATE SCHEMA IF NOT EXISTS syscat;
CREATE SCHEMA IF NOT EXISTS sysproc;

-- Name and type mapping -------------------------------------------------------------------------
CREATE OR REPLACE FUNCTION sysibm.db2name(n text) RETURNS varchar LANGUAGE sql IMMUTABLE AS
$$ SELECT CASE WHEN n = lower(n) THEN upper(n) ELSE n END $$;
CREATE OR REPLACE FUNCTION sysibm.db2servername(n text) RETURNS text LANGUAGE sql IMMUTABLE AS
$$ SELECT CASE WHEN n = upper(n) THEN lower(n) ELSE n END $$;

CREATE OR REPLACE FUNCTION sysibm.db2typename(t oid) RETURNS varchar LANGUAGE sql STABLE AS $$
SELECT CASE y.typname
	WHEN 'int2' THEN 'SMALLINT' WHEN 'int4' THEN 'INTEGER' WHEN 'int8' THEN 'BIGINT'
	WHEN 'float4' THEN 'REAL' WHEN 'float8' THEN 'DOUBLE' WHEN 'numeric' THEN 'DECIMAL'
	WHEN 'varchar' THEN 'VARCHAR' WHEN 'bpchar' THEN 'CHARACTER' WHEN 'text' THEN 'CLOB'
	WHEN 'bytea' THEN 'BLOB' WHEN 'date' THEN 'DATE' WHEN 'time' THEN 'TIME'
	WHEN 'timestamp' THEN 'TIMESTAMP' WHEN 'timestamptz' THEN 'TIMESTAMP WITH TIME ZONE'
	WHEN 'bool' THEN 'BOOLEAN' WHEN 'xml' THEN 'XML'
	ELSE sysibm.db2name(y.typname) END
FROM pg_type y WHERE y.oid = t $$;

CREATE OR REPLACE FUNCTION sysibm.db2typeschema(t oid) RETURNS varchar LANGUAGE sql STABLE AS $$
SELECT CASE WHEN n.nspname = 'pg_catalog' THEN 'SYSIBM' ELSE sysibm.db2name(n.nspname) END
FROM pg_type y JOIN pg_namespace n ON n.oid = y.typnamespace WHERE y.oid = t $$;

-- Length of a value of type t with modifier m, as DB2 gives it (precision for DECIMAL; a DECIMAL
-- declared without one is DECIMAL(5,0)).
CREATE OR REPLACE FUNCTION sysibm.db2length(t oid, m int) RETURNS int LANGUAGE sql STABLE AS $$
SELECT CASE y.typname
	WHEN 'int2' THEN 2 WHEN 'int4' THEN 4 WHEN 'int8' THEN 8 WHEN 'float4' THEN 4 WHEN 'float8' THEN 8
	WHEN 'numeric' THEN CASE WHEN m >= 4 THEN ((m - 4) >> 16) & 65535 ELSE 5 END
	WHEN 'varchar' THEN CASE WHEN m >= 4 THEN m - 4 ELSE 32672 END
	WHEN 'bpchar' THEN CASE WHEN m >= 4 THEN m - 4 ELSE 1 END
	WHEN 'text' THEN 1048576 WHEN 'bytea' THEN 1048576 WHEN 'xml' THEN 0
	WHEN 'date' THEN 4 WHEN 'time' THEN 3 WHEN 'timestamp' THEN 10 WHEN 'timestamptz' THEN 12 WHEN 'bool' THEN 1
	ELSE greatest(y.typlen, 0) END
FROM pg_type y WHERE y.oid = t $$;

CREATE OR REPLACE FUNCTION sysibm.db2scale(t oid, m int) RETURNS smallint LANGUAGE sql STABLE AS $$
SELECT CAST(CASE WHEN y.typname = 'numeric' AND m >= 4 THEN (m - 4) & 65535
	WHEN y.typname = 'timestamp' THEN 6 ELSE 0 END AS smallint)
FROM pg_type y WHERE y.oid = t $$;

-- 'Y' when the current user holds privilege p on a table, 'G' when it may grant it, else 'N'.
CREATE OR REPLACE FUNCTION sysibm.db2auth(acl aclitem[], owner oid, grantee oid, p char) RETURNS char(1) LANGUAGE sql STABLE AS $$
SELECT CASE WHEN grantee = owner THEN 'G'
	WHEN EXISTS (SELECT 1 FROM aclexplode(coalesce(acl, acldefault('r', owner))) a
		WHERE a.grantee IN (grantee, 0) AND a.privilege_type = p AND a.is_grantable) THEN 'G'
	WHEN EXISTS (SELECT 1 FROM aclexplode(coalesce(acl, acldefault('r', owner))) a
		WHERE a.grantee IN (grantee, 0) AND a.privilege_type = p) THEN 'Y'
	ELSE 'N' END $$;

-- Server level and single-row table -------------------------------------------------------------
CREATE OR REPLACE VIEW sysibm.sysdummy1 AS SELECT CAST('Y' AS char(1)) AS ibmreqd;

-- The DB2 level this catalog answers as (vvrrmmmm) and the time it was loaded.
CREATE TABLE IF NOT EXISTS sysibm.sysversions (
	versionnumber int NOT NULL,
	versionbuildlevel varchar(30),
	version_timestamp timestamp NOT NULL DEFAULT LOCALTIMESTAMP);
INSERT INTO sysibm.sysversions (versionnumber, versionbuildlevel)
	SELECT 10050000, 'stand-in' WHERE NOT EXISTS (SELECT 1 FROM sysibm.sysversions);

-- Schemas, tables, columns ----------------------------------------------------------------------
CREATE OR REPLACE VIEW syscat.schemata AS
SELECT sysibm.db2name(n.nspname) AS schemaname, sysibm.db2name(pg_get_userbyid(n.nspowner)) AS owner,
	CAST('U' AS char(1)) AS ownertype, sysibm.db2name(pg_get_userbyid(n.nspowner)) AS definer,
	CAST('U' AS char(1)) AS definertype, CAST(NULL AS timestamp) AS create_time,
	CAST(NULL AS int) AS auditpolicyid, CAST(NULL AS varchar) AS auditpolicyname,
	CAST('N' AS char(1)) AS datacapture, CAST(obj_description(n.oid, 'pg_namespace') AS varchar(254)) AS remarks
FROM pg_namespace n
WHERE n.nspname NOT IN ('pg_catalog', 'information_schema', 'pg_toast') AND n.nspname NOT LIKE 'pg_temp%' AND n.nspname NOT LIKE 'pg_toast_temp%';

CREATE OR REPLACE VIEW syscat.tables AS
SELECT sysibm.db2name(n.nspname) AS tabschema, sysibm.db2name(c.relname) AS tabname,
	sysibm.db2name(pg_get_userbyid(c.relowner)) AS owner, CAST('U' AS char(1)) AS ownertype,
	CAST(CASE c.relkind WHEN 'v' THEN 'V' WHEN 'm' THEN 'S' WHEN 'f' THEN 'N' ELSE 'T' END AS char(1)) AS type,
	CAST('N' AS char(1)) AS status, CAST(NULL AS varchar) AS base_tabschema, CAST(NULL AS varchar) AS base_tabname,
	CAST(NULL AS timestamp) AS create_time, CAST(NULL AS timestamp) AS alter_time,
	CAST(NULL AS timestamp) AS stats_time, CAST(c.relnatts AS smallint) AS colcount,
	CAST(c.oid AS int) AS tableid, CAST(c.reltablespace AS int) AS tbspaceid,
	CAST(CASE WHEN c.relkind IN ('r', 'p', 'm') THEN coalesce(t.spcname, 'USERSPACE1') END AS varchar) AS tbspace,
	CAST(NULL AS varchar) AS index_tbspace, CAST(NULL AS varchar) AS long_tbspace,
	CAST(c.reltuples AS bigint) AS card, CAST(c.relpages AS bigint) AS npages, CAST(c.relpages AS bigint) AS fpages,
	CAST((SELECT count(*) FROM pg_constraint k WHERE k.conrelid = c.oid AND k.contype = 'f') AS int) AS parents,
	CAST((SELECT count(*) FROM pg_constraint k WHERE k.confrelid = c.oid AND k.contype = 'f') AS int) AS children,
	CAST((SELECT count(*) FROM pg_constraint k WHERE k.conrelid = c.oid AND k.contype = 'c') AS smallint) AS checkcount,
	CAST((SELECT count(*) FROM pg_constraint k WHERE k.conrelid = c.oid AND k.confrelid = c.oid) AS smallint) AS selfrefs,
	CAST((SELECT array_length(k.conkey, 1) FROM pg_constraint k WHERE k.conrelid = c.oid AND k.contype = 'p') AS smallint) AS keycolumns,
	CAST(' ' AS varchar(32)) AS property, CAST('N' AS char(1)) AS datacapture, CAST('N' AS char(1)) AS compression,
	CAST('N' AS char(1)) AS temporaltype, CAST('N' AS char(1)) AS append_mode, CAST('N' AS char(1)) AS volatile,
	sysibm.db2name(pg_get_userbyid(c.relowner)) AS definer,
	CAST(obj_description(c.oid, 'pg_class') AS varchar(254)) AS remarks
FROM pg_class c JOIN pg_namespace n ON n.oid = c.relnamespace LEFT JOIN pg_tablespace t ON t.oid = c.reltablespace
WHERE c.relkind IN ('r', 'p', 'v', 'm', 'f')
	AND n.nspname NOT IN ('pg_catalog', 'information_schema', 'pg_toast') AND n.nspname NOT LIKE 'pg_temp%';
CREATE OR REPLACE VIEW sysibm.systables AS
SELECT tabname AS name, tabschema AS creator, type, colcount, tbspace AS tsname, card, npages, remarks, definer
FROM syscat.tables;

CREATE OR REPLACE VIEW syscat.columns AS
SELECT sysibm.db2name(n.nspname) AS tabschema, sysibm.db2name(c.relname) AS tabname, sysibm.db2name(a.attname) AS colname,
	CAST(a.attnum - 1 AS smallint) AS colno,
	sysibm.db2typeschema(a.atttypid) AS typeschema, sysibm.db2typename(a.atttypid) AS typename,
	sysibm.db2length(a.atttypid, a.atttypmod) AS length, sysibm.db2scale(a.atttypid, a.atttypmod) AS scale,
	CAST(CASE WHEN a.atttypid IN (1042, 1043, 25) THEN 'OCTETS' END AS varchar(11)) AS typestringunits,
	CASE WHEN a.atttypid IN (1042, 1043, 25) THEN sysibm.db2length(a.atttypid, a.atttypmod) END AS stringunitslength,
	CAST(CASE WHEN a.attidentity = '' AND a.attgenerated = '' THEN pg_get_expr(d.adbin, d.adrelid) END AS varchar(254)) AS "default",
	CAST(CASE WHEN a.attnotnull THEN 'N' ELSE 'Y' END AS char(1)) AS nulls,
	CAST(CASE WHEN a.atttypid IN (1042, 1043, 25, 142) THEN 1208 ELSE 0 END AS smallint) AS codepage,
	CAST('Y' AS char(1)) AS logged, CAST('N' AS char(1)) AS compact,
	CAST(-1 AS bigint) AS colcard, CAST(NULL AS varchar(254)) AS high2key, CAST(NULL AS varchar(254)) AS low2key,
	CAST(-1 AS int) AS avgcollen,
	CAST((SELECT array_position(k.conkey, a.attnum) FROM pg_constraint k WHERE k.conrelid = c.oid AND k.contype = 'p') AS smallint) AS keyseq,
	CAST(NULL AS smallint) AS partkeyseq, CAST(-1 AS bigint) AS numnulls,
	CAST(NULL AS varchar) AS target_typeschema, CAST(NULL AS varchar) AS target_typename,
	CAST(NULL AS varchar) AS scope_tabschema, CAST(NULL AS varchar) AS scope_tabname,
	CAST(NULL AS varchar) AS source_tabschema, CAST(NULL AS varchar) AS source_tabname,
	CAST(' ' AS char(1)) AS hidden, CAST(0 AS smallint) AS inline_length,
	CAST(CASE WHEN a.attidentity <> '' OR pg_get_serial_sequence(quote_ident(n.nspname) || '.' || quote_ident(c.relname), a.attname) IS NOT NULL THEN 'Y' ELSE 'N' END AS char(1)) AS identity,
	CAST('N' AS char(1)) AS rowchangetimestamp,
	CAST(CASE WHEN a.attidentity = 'a' OR a.attgenerated = 's' THEN 'A' WHEN a.attidentity = 'd' THEN 'D' ELSE ' ' END AS char(1)) AS generated,
	CAST(CASE WHEN a.attgenerated = 's' THEN 'AS (' || pg_get_expr(d.adbin, d.adrelid) || ')' END AS text) AS text,
	CAST('N' AS char(1)) AS compress, CAST(NULL AS varchar) AS qualifier,
	CAST(col_description(c.oid, a.attnum) AS varchar(254)) AS remarks
FROM pg_attribute a JOIN pg_class c ON c.oid = a.attrelid JOIN pg_namespace n ON n.oid = c.relnamespace
	LEFT JOIN pg_attrdef d ON d.adrelid = a.attrelid AND d.adnum = a.attnum
WHERE a.attnum > 0 AND NOT a.attisdropped AND c.relkind IN ('r', 'p', 'v', 'm', 'f')
	AND n.nspname NOT IN ('pg_catalog', 'information_schema', 'pg_toast') AND n.nspname NOT LIKE 'pg_temp%';
CREATE OR REPLACE VIEW sysibm.syscolumns AS
SELECT colname AS name, tabname AS tbname, tabschema AS tbcreator, colno, typename AS coltype, typeschema,
	length, scale, nulls, "default", keyseq, generated, identity, remarks
FROM syscat.columns;

CREATE OR REPLACE VIEW syscat.colidentattributes AS
SELECT sysibm.db2name(n.nspname) AS tabschema, sysibm.db2name(c.relname) AS tabname, sysibm.db2name(a.attname) AS colname,
	CAST(s.seqstart AS numeric(31)) AS start, CAST(s.seqincrement AS numeric(31)) AS increment,
	CAST(s.seqmin AS numeric(31)) AS minvalue, CAST(s.seqmax AS numeric(31)) AS maxvalue,
	CAST(CASE WHEN s.seqcycle THEN 'Y' ELSE 'N' END AS char(1)) AS cycle, CAST(s.seqcache AS int) AS cache,
	CAST('N' AS char(1)) AS "order", CAST(NULL AS numeric(31)) AS nextcachefirstvalue, CAST(q.oid AS int) AS seqid
FROM pg_attribute a JOIN pg_class c ON c.oid = a.attrelid JOIN pg_namespace n ON n.oid = c.relnamespace
	JOIN pg_depend p ON p.refobjid = c.oid AND p.refobjsubid = a.attnum AND p.classid = 'pg_class'::regclass AND p.deptype IN ('a', 'i')
	JOIN pg_class q ON q.oid = p.objid AND q.relkind = 'S' JOIN pg_sequence s ON s.seqrelid = q.oid;

-- Data types: the server's built-in types under DB2's names, and user-defined (domain) types.
CREATE OR REPLACE VIEW syscat.datatypes AS
SELECT sysibm.db2typeschema(y.oid) AS typeschema, CAST(NULL AS varchar) AS typemodulename,
	sysibm.db2typename(y.oid) AS typename, sysibm.db2name(pg_get_userbyid(y.typowner)) AS owner,
	CAST(CASE WHEN y.typtype = 'd' THEN 'U' ELSE 'S' END AS char(1)) AS ownertype,
	CASE WHEN y.typtype = 'd' THEN sysibm.db2typeschema(y.typbasetype) END AS sourceschema,
	CAST(NULL AS varchar) AS sourcemodulename,
	CASE WHEN y.typtype = 'd' THEN sysibm.db2typename(y.typbasetype) END AS sourcename,
	CAST(CASE WHEN y.typtype = 'd' THEN 'T' ELSE 'S' END AS char(1)) AS metatype,
	CAST(y.oid AS int) AS typeid, CAST(NULL AS int) AS typemoduleid,
	CAST(CASE WHEN y.typtype = 'd' THEN y.typbasetype END AS int) AS sourcetypeid,
	CASE WHEN y.typtype = 'd' THEN sysibm.db2length(y.typbasetype, y.typtypmod) ELSE 0 END AS length,
	CASE WHEN y.typtype = 'd' THEN sysibm.db2scale(y.typbasetype, y.typtypmod) ELSE CAST(0 AS smallint) END AS scale,
	CAST(NULL AS varchar(11)) AS typestringunits, CAST(0 AS smallint) AS codepage,
	CAST(NULL AS int) AS array_length, CAST(NULL AS timestamp) AS create_time,
	CAST('Y' AS char(1)) AS valid, CAST(0 AS smallint) AS attrcount, CAST('Y' AS char(1)) AS instantiable,
	CAST('N' AS char(1)) AS with_func_access, CAST('Y' AS char(1)) AS final, CAST(0 AS smallint) AS inline_length,
	CAST(NULL AS varchar) AS jarschema, CAST(NULL AS varchar) AS jar_id, CAST(NULL AS varchar) AS class,
	sysibm.db2name(pg_get_userbyid(y.typowner)) AS definer,
	CAST(obj_description(y.oid, 'pg_type') AS varchar(254)) AS remarks
FROM pg_type y JOIN pg_namespace n ON n.oid = y.typnamespace
WHERE (n.nspname = 'pg_catalog' AND y.typname IN ('int2', 'int4', 'int8', 'float4', 'float8', 'numeric', 'varchar',
		'bpchar', 'text', 'bytea', 'date', 'time', 'timestamp', 'timestamptz', 'bool', 'xml'))
	OR (y.typtype = 'd' AND n.nspname NOT IN ('pg_catalog', 'information_schema'));
CREATE OR REPLACE VIEW sysibm.sysdatatypes AS
SELECT typename AS name, typeschema AS schema, sourcename AS sourcetype, sourceschema, length, scale,
	ownertype AS definertype, array_length, metatype, typeid, remarks
FROM syscat.datatypes;

-- Indexes and constraints -------------------------------------------------------------------------
CREATE OR REPLACE VIEW syscat.indexes AS
SELECT sysibm.db2name(ni.nspname) AS indschema, sysibm.db2name(ic.relname) AS indname,
	sysibm.db2name(pg_get_userbyid(ic.relowner)) AS owner, CAST('U' AS char(1)) AS ownertype,
	sysibm.db2name(nt.nspname) AS tabschema, sysibm.db2name(tc.relname) AS tabname,
	CAST((SELECT string_agg(CASE WHEN (x.indoption[k.j] & 1) = 1 THEN '-' ELSE '+' END || sysibm.db2name(a.attname), '' ORDER BY k.j)
		FROM generate_subscripts(x.indkey, 1) AS k(j)
		JOIN pg_attribute a ON a.attrelid = x.indrelid AND a.attnum = x.indkey[k.j]) AS varchar(640)) AS colnames,
	CAST(CASE WHEN x.indisprimary THEN 'P' WHEN x.indisunique THEN 'U' ELSE 'D' END AS char(1)) AS uniquerule,
	CAST('N' AS char(1)) AS made_unique, CAST(x.indnatts AS smallint) AS colcount,
	CAST(CASE WHEN x.indisunique THEN x.indnkeyatts ELSE -1 END AS smallint) AS unique_colcount,
	CAST('REG' AS varchar(4)) AS indextype, CAST('L' AS char(1)) AS entrytype, CAST(-1 AS smallint) AS pctfree,
	CAST(ic.oid AS int) AS iid, CAST(ic.relpages AS bigint) AS nleaf, CAST(-1 AS smallint) AS nlevels,
	CAST(-1 AS bigint) AS fullkeycard, CAST(-1 AS bigint) AS firstkeycard,
	CAST(CASE WHEN x.indisclustered THEN 'Y' ELSE 'N' END AS char(1)) AS clustering,
	CAST(NULL AS timestamp) AS create_time, CAST(NULL AS timestamp) AS stats_time,
	CAST('Y' AS char(1)) AS reverse_scans, CAST(-1 AS smallint) AS minpctused,
	CAST(ic.reltablespace AS int) AS tbspaceid, CAST(CASE WHEN x.indisprimary THEN 1 ELSE 0 END AS smallint) AS system_required,
	CAST('N' AS char(1)) AS compression, sysibm.db2name(pg_get_userbyid(ic.relowner)) AS definer,
	CAST(obj_description(ic.oid, 'pg_class') AS varchar(254)) AS remarks,
	-- No index extensions; an index a primary key or unique constraint made is the system's.
	CAST(NULL AS varchar(128)) AS iename,
	CAST(CASE WHEN EXISTS (SELECT 1 FROM pg_constraint k WHERE k.conindid = ic.oid AND k.conrelid = tc.oid AND k.contype IN ('p', 'u'))
		THEN 0 ELSE 1 END AS smallint) AS user_defined
FROM pg_index x JOIN pg_class ic ON ic.oid = x.indexrelid JOIN pg_namespace ni ON ni.oid = ic.relnamespace
	JOIN pg_class tc ON tc.oid = x.indrelid JOIN pg_namespace nt ON nt.oid = tc.relnamespace
WHERE nt.nspname NOT IN ('pg_catalog', 'information_schema', 'pg_toast') AND nt.nspname NOT LIKE 'pg_temp%';

CREATE OR REPLACE VIEW syscat.indexcoluse AS
SELECT sysibm.db2name(ni.nspname) AS indschema, sysibm.db2name(ic.relname) AS indname,
	sysibm.db2name(a.attname) AS colname, CAST(k.j + 1 AS smallint) AS colseq,
	CAST(CASE WHEN k.j >= x.indnkeyatts THEN 'I' WHEN (x.indoption[k.j] & 1) = 1 THEN 'D' ELSE 'A' END AS char(1)) AS colorder,
	CAST(NULL AS varchar) AS collationschema, CAST(NULL AS varchar) AS collationname,
	CAST('N' AS char(1)) AS virtual, CAST(NULL AS text) AS text
FROM pg_index x JOIN pg_class ic ON ic.oid = x.indexrelid JOIN pg_namespace ni ON ni.oid = ic.relnamespace
	CROSS JOIN LATERAL generate_subscripts(x.indkey, 1) AS k(j)
	JOIN pg_attribute a ON a.attrelid = x.indrelid AND a.attnum = x.indkey[k.j]
WHERE ni.nspname NOT IN ('pg_catalog', 'information_schema', 'pg_toast');

CREATE OR REPLACE VIEW syscat.tabconst AS
SELECT sysibm.db2name(k.conname) AS constname, sysibm.db2name(n.nspname) AS tabschema, sysibm.db2name(c.relname) AS tabname,
	sysibm.db2name(pg_get_userbyid(c.relowner)) AS owner, CAST('U' AS char(1)) AS ownertype,
	CAST(CASE k.contype WHEN 'p' THEN 'P' WHEN 'u' THEN 'U' WHEN 'f' THEN 'F' ELSE 'K' END AS char(1)) AS type,
	CAST('Y' AS char(1)) AS enforced, CAST('Y' AS char(1)) AS trusted, CAST('Y' AS char(1)) AS checkexistingdata,
	CAST('Y' AS char(1)) AS enablequeryopt, sysibm.db2name(pg_get_userbyid(c.relowner)) AS definer,
	CAST(obj_description(k.oid, 'pg_constraint') AS varchar(254)) AS remarks
FROM pg_constraint k JOIN pg_class c ON c.oid = k.conrelid JOIN pg_namespace n ON n.oid = c.relnamespace
WHERE k.contype IN ('p', 'u', 'f', 'c') AND n.nspname NOT IN ('pg_catalog', 'information_schema');
CREATE OR REPLACE VIEW sysibm.systabconst AS
SELECT constname, tabschema AS tbcreator, tabname AS tbname, type, definer AS creator, remarks FROM syscat.tabconst;

CREATE OR REPLACE VIEW syscat.keycoluse AS
SELECT sysibm.db2name(k.conname) AS constname, sysibm.db2name(n.nspname) AS tabschema, sysibm.db2name(c.relname) AS tabname,
	sysibm.db2name(a.attname) AS colname, CAST(p.i AS smallint) AS colseq
FROM pg_constraint k JOIN pg_class c ON c.oid = k.conrelid JOIN pg_namespace n ON n.oid = c.relnamespace
	CROSS JOIN LATERAL unnest(k.conkey) WITH ORDINALITY AS p(attnum, i)
	JOIN pg_attribute a ON a.attrelid = k.conrelid AND a.attnum = p.attnum
WHERE k.contype IN ('p', 'u', 'f') AND n.nspname NOT IN ('pg_catalog', 'information_schema');
CREATE OR REPLACE VIEW sysibm.syskeycoluse AS
SELECT constname, tabschema AS tbcreator, tabname AS tbname, colname, colseq FROM syscat.keycoluse;

CREATE OR REPLACE VIEW syscat."references" AS
SELECT sysibm.db2name(k.conname) AS constname, sysibm.db2name(n.nspname) AS tabschema, sysibm.db2name(c.relname) AS tabname,
	sysibm.db2name(pg_get_userbyid(c.relowner)) AS owner, CAST('U' AS char(1)) AS ownertype,
	(SELECT sysibm.db2name(pk.conname) FROM pg_constraint pk WHERE pk.conindid = k.conindid AND pk.contype IN ('p', 'u') LIMIT 1) AS refkeyname,
	sysibm.db2name(rn.nspname) AS reftabschema, sysibm.db2name(rc.relname) AS reftabname,
	CAST(array_length(k.conkey, 1) AS smallint) AS colcount,
	CAST(CASE k.confdeltype WHEN 'c' THEN 'C' WHEN 'n' THEN 'N' WHEN 'r' THEN 'R' ELSE 'A' END AS char(1)) AS deleterule,
	CAST(CASE k.confupdtype WHEN 'r' THEN 'R' ELSE 'A' END AS char(1)) AS updaterule,
	CAST(NULL AS timestamp) AS create_time,
	CAST((SELECT string_agg(rpad(sysibm.db2name(a.attname), 20), '' ORDER BY p.i) FROM unnest(k.conkey) WITH ORDINALITY p(attnum, i)
		JOIN pg_attribute a ON a.attrelid = k.conrelid AND a.attnum = p.attnum) AS varchar(640)) AS fk_colnames,
	CAST((SELECT string_agg(rpad(sysibm.db2name(a.attname), 20), '' ORDER BY p.i) FROM unnest(k.confkey) WITH ORDINALITY p(attnum, i)
		JOIN pg_attribute a ON a.attrelid = k.confrelid AND a.attnum = p.attnum) AS varchar(640)) AS pk_colnames,
	sysibm.db2name(pg_get_userbyid(c.relowner)) AS definer
FROM pg_constraint k JOIN pg_class c ON c.oid = k.conrelid JOIN pg_namespace n ON n.oid = c.relnamespace
	JOIN pg_class rc ON rc.oid = k.confrelid JOIN pg_namespace rn ON rn.oid = rc.relnamespace
WHERE k.contype = 'f';

CREATE OR REPLACE VIEW syscat.checks AS
SELECT sysibm.db2name(k.conname) AS constname, sysibm.db2name(pg_get_userbyid(c.relowner)) AS owner,
	CAST('U' AS char(1)) AS ownertype, sysibm.db2name(n.nspname) AS tabschema, sysibm.db2name(c.relname) AS tabname,
	CAST(NULL AS timestamp) AS create_time, sysibm.db2name(n.nspname) AS qualifier, CAST('C' AS char(1)) AS type,
	CAST(current_setting('search_path') AS varchar) AS func_path,
	CAST(regexp_replace(pg_get_constraintdef(k.oid), '^CHECK \((.*)\)$', '\1') AS text) AS text,
	CAST(NULL AS smallint) AS percentvalid, sysibm.db2name(pg_get_userbyid(c.relowner)) AS definer
FROM pg_constraint k JOIN pg_class c ON c.oid = k.conrelid JOIN pg_namespace n ON n.oid = c.relnamespace
WHERE k.contype = 'c' AND n.nspname NOT IN ('pg_catalog', 'information_schema');

-- Views and triggers ------------------------------------------------------------------------------
CREATE OR REPLACE VIEW syscat.views AS
SELECT sysibm.db2name(n.nspname) AS viewschema, sysibm.db2name(c.relname) AS viewname,
	sysibm.db2name(pg_get_userbyid(c.relowner)) AS owner, CAST('U' AS char(1)) AS ownertype,
	CAST(1 AS smallint) AS seqno, CAST('N' AS char(1)) AS viewcheck, CAST('N' AS char(1)) AS readonly,
	CAST('Y' AS char(1)) AS valid, sysibm.db2name(n.nspname) AS qualifier,
	CAST(current_setting('search_path') AS varchar) AS func_path,
	CAST('CREATE VIEW ' || sysibm.db2name(n.nspname) || '.' || sysibm.db2name(c.relname) || ' AS ' || pg_get_viewdef(c.oid) AS text) AS text,
	sysibm.db2name(pg_get_userbyid(c.relowner)) AS definer
FROM pg_class c JOIN pg_namespace n ON n.oid = c.relnamespace
WHERE c.relkind IN ('v', 'm') AND n.nspname NOT IN ('pg_catalog', 'information_schema');
CREATE OR REPLACE VIEW sysibm.sysviews AS
SELECT viewname AS name, viewschema AS creator, seqno, viewcheck AS "check", text, definer FROM syscat.views;

CREATE OR REPLACE VIEW syscat.triggers AS
SELECT sysibm.db2name(n.nspname) AS trigschema, sysibm.db2name(g.tgname) AS trigname,
	sysibm.db2name(pg_get_userbyid(c.relowner)) AS owner, CAST('U' AS char(1)) AS ownertype,
	sysibm.db2name(n.nspname) AS tabschema, sysibm.db2name(c.relname) AS tabname,
	CAST(CASE WHEN (g.tgtype & 2) <> 0 THEN 'B' WHEN (g.tgtype & 64) <> 0 THEN 'I' ELSE 'A' END AS char(1)) AS trigtime,
	CAST(CASE WHEN (g.tgtype & 4) <> 0 THEN 'I' WHEN (g.tgtype & 8) <> 0 THEN 'D' ELSE 'U' END AS char(1)) AS trigevent,
	CAST(CASE WHEN (g.tgtype & 16) <> 0 THEN 'Y' ELSE 'N' END AS char(1)) AS eventupdate,
	CAST(CASE WHEN (g.tgtype & 8) <> 0 THEN 'Y' ELSE 'N' END AS char(1)) AS eventdelete,
	CAST(CASE WHEN (g.tgtype & 4) <> 0 THEN 'Y' ELSE 'N' END AS char(1)) AS eventinsert,
	CAST(CASE WHEN (g.tgtype & 1) <> 0 THEN 'R' ELSE 'S' END AS char(1)) AS granularity,
	CAST('Y' AS char(1)) AS valid, CAST(NULL AS timestamp) AS create_time, sysibm.db2name(n.nspname) AS qualifier,
	CAST(current_setting('search_path') AS varchar) AS func_path, CAST(coalesce(s.text, pg_get_triggerdef(g.oid)) AS text) AS text,
	CAST(NULL AS timestamp) AS last_regen_time, CAST(NULL AS timestamp) AS alter_time,
	CAST(CASE WHEN g.tgenabled = 'D' THEN 'N' ELSE 'Y' END AS char(1)) AS enabled,
	sysibm.db2name(pg_get_userbyid(c.relowner)) AS definer,
	CAST(obj_description(g.oid, 'pg_trigger') AS varchar(254)) AS remarks
FROM pg_trigger g JOIN pg_class c ON c.oid = g.tgrelid JOIN pg_namespace n ON n.oid = c.relnamespace
	LEFT JOIN sysibm.sysroutinesource s ON s.routineid = g.tgfoid
WHERE NOT g.tgisinternal;

-- Routines: the server's procedures and functions ------------------------------------------------
CREATE OR REPLACE VIEW syscat.routines AS
SELECT sysibm.db2name(n.nspname) AS routineschema, CAST(NULL AS varchar) AS routinemodulename,
	sysibm.db2name(p.proname) AS routinename,
	CAST(CASE WHEN p.prokind = 'p' THEN 'P' ELSE 'F' END AS char(1)) AS routinetype,
	sysibm.db2name(pg_get_userbyid(p.proowner)) AS owner, CAST('U' AS char(1)) AS ownertype,
	sysibm.db2specificname(p.oid) AS specificname, CAST(p.oid AS int) AS routineid, CAST(NULL AS int) AS routinemoduleid,
	CASE WHEN p.prokind <> 'p' THEN sysibm.db2typeschema(p.prorettype) END AS return_typeschema,
	CAST(NULL AS varchar) AS return_typemodule,
	CASE WHEN p.prokind <> 'p' THEN sysibm.db2typename(p.prorettype) END AS return_typename,
	CAST(CASE WHEN s.language IS NULL AND l.lanname IN ('sql', 'plpgsql') THEN 'Q' WHEN l.lanname = 'internal' THEN 'B' ELSE 'E' END AS char(1)) AS origin,
	CAST(CASE WHEN p.prokind = 'p' THEN ' ' WHEN p.proretset THEN 'T' WHEN p.prokind = 'a' THEN 'C' ELSE 'S' END AS char(1)) AS functiontype,
	sysibm.db2parmcount(p) AS parm_count,
	CAST(coalesce(s.language, CASE WHEN l.lanname IN ('sql', 'plpgsql') THEN 'SQL' ELSE upper(l.lanname) END) AS varchar(8)) AS language,
	CAST('DB2SQL' AS varchar(10)) AS dialect,
	CAST(CASE WHEN p.provolatile = 'i' THEN 'Y' ELSE 'N' END AS char(1)) AS deterministic,
	CAST(CASE WHEN p.provolatile = 'v' THEN 'E' ELSE 'N' END AS char(1)) AS external_action,
	CAST(CASE WHEN p.proisstrict THEN 'N' ELSE 'Y' END AS char(1)) AS nullcall,
	CAST('N' AS char(1)) AS cast_function, CAST('N' AS char(1)) AS assign_function,
	CAST('N' AS char(1)) AS scratchpad, CAST('N' AS char(1)) AS finalcall,
	CAST(CASE WHEN p.proparallel = 's' THEN 'Y' ELSE 'N' END AS char(1)) AS parallel,
	CAST(CASE WHEN l.lanname IN ('sql', 'plpgsql') THEN ' ' ELSE 'S' END AS char(1)) AS parameter_style,
	CAST('N' AS char(1)) AS fenced,
	CAST(CASE p.provolatile WHEN 'v' THEN 'M' ELSE 'R' END AS char(1)) AS sql_data_access,
	CAST('N' AS char(1)) AS dbinfo, CAST('S' AS char(1)) AS programtype, CAST('N' AS char(1)) AS commit_on_return,
	CAST(CASE WHEN p.prokind = 'p' THEN sysibm.db2resultsets(p) END AS smallint) AS result_sets,
	CAST('N' AS char(1)) AS threadsafe, CAST('Y' AS char(1)) AS valid,
	CAST(NULL AS varchar) AS class, CAST(NULL AS varchar) AS jar_id, CAST(NULL AS varchar) AS jarschema,
	CAST(NULL AS timestamp) AS create_time, CAST(NULL AS timestamp) AS alter_time,
	CAST(current_setting('search_path') AS varchar) AS func_path, sysibm.db2name(n.nspname) AS qualifier,
	CAST(CASE WHEN p.proretset THEN 1 ELSE 0 END AS smallint) AS result_cols,
	CAST(coalesce(s.implementation, CASE WHEN l.lanname NOT IN ('sql', 'plpgsql') THEN p.prosrc END) AS varchar(254)) AS implementation,
	coalesce(s.text_body_offset, 0) AS text_body_offset, coalesce(s.text, CAST(pg_get_functiondef(p.oid) AS text)) AS text,
	CAST(CASE WHEN l.lanname = 'plpgsql' AND s.language IS NULL THEN 'ALLOW' ELSE 'DISALLOW' END AS varchar(8)) AS debug_mode, CAST(NULL AS timestamp) AS last_regen_time,
	CAST(NULL AS varchar) AS precompile_options, CAST(NULL AS varchar) AS compile_options,
	CAST(1208 AS smallint) AS codepage, CAST('U' AS char(1)) AS encoding_scheme,
	sysibm.db2name(pg_get_userbyid(p.proowner)) AS definer, CAST('N' AS char(1)) AS secure,
	CAST(obj_description(p.oid, 'pg_proc') AS varchar(254)) AS remarks
FROM pg_proc p JOIN pg_namespace n ON n.oid = p.pronamespace JOIN pg_language l ON l.oid = p.prolang
	LEFT JOIN sysibm.sysroutinesource s ON s.routineid = p.oid
WHERE n.nspname NOT IN ('pg_catalog', 'information_schema') AND p.prokind IN ('f', 'p')
	AND n.nspname <> 'sysibm';

-- One row a parameter: 'P' in, 'O' out, 'B' in and out; a function's result is 'C' (ordinal 0),
-- a table function's columns 'R'.
CREATE OR REPLACE VIEW syscat.routineparms AS
SELECT sysibm.db2name(n.nspname) AS routineschema, CAST(NULL AS varchar) AS routinemodulename,
	sysibm.db2name(p.proname) AS routinename, CAST(NULL AS int) AS routinemoduleid,
	sysibm.db2specificname(p.oid) AS specificname,
	CAST(CASE WHEN p.prokind = 'p' THEN 'P' ELSE 'F' END AS char(1)) AS routinetype,
	CAST(sysibm.db2name(coalesce(p.proargnames[a.i], '')) AS varchar) AS parmname,
	CAST(CASE WHEN p.proargmodes IS NULL OR p.proargmodes[a.i] = 'i' THEN 'P' WHEN p.proargmodes[a.i] = 'o' AND p.prokind = 'p' THEN 'O'
		WHEN p.proargmodes[a.i] = 'b' THEN 'B' WHEN p.proargmodes[a.i] = 't' THEN 'R' ELSE 'O' END AS char(1)) AS rowtype,
	CAST(a.i AS smallint) AS ordinal,
	sysibm.db2typeschema(a.t) AS typeschema, CAST(NULL AS varchar) AS typemodulename, sysibm.db2typename(a.t) AS typename,
	CAST('N' AS char(1)) AS locator,
	coalesce(CASE WHEN a.t IN (1042, 1043, 1700) THEN sysibm.db2parmlength(s.text, p.proargnames[a.i]) END, sysibm.db2length(a.t, -1)) AS length,
	coalesce(CASE WHEN a.t = 1700 THEN sysibm.db2parmscale(s.text, p.proargnames[a.i]) END, sysibm.db2scale(a.t, -1)) AS scale,
	CAST(NULL AS varchar(11)) AS typestringunits, CAST(NULL AS int) AS stringunitslength,
	CAST(CASE WHEN a.t IN (1042, 1043, 25) THEN 1208 ELSE 0 END AS smallint) AS codepage,
	CAST(NULL AS varchar) AS target_typeschema, CAST(NULL AS varchar) AS target_typename,
	CAST(NULL AS varchar) AS scope_tabschema, CAST(NULL AS varchar) AS scope_tabname,
	CAST(NULL AS varchar) AS "default", CAST(NULL AS varchar(254)) AS remarks
FROM pg_proc p JOIN pg_namespace n ON n.oid = p.pronamespace LEFT JOIN sysibm.sysroutinesource s ON s.routineid = p.oid
	CROSS JOIN LATERAL unnest(coalesce(p.proallargtypes, CAST(p.proargtypes AS oid[]))) WITH ORDINALITY AS a(t, i)
WHERE n.nspname NOT IN ('pg_catalog', 'information_schema', 'sysibm') AND p.prokind IN ('f', 'p') AND a.t <> 'refcursor'::regtype
UNION ALL
SELECT sysibm.db2name(n.nspname), NULL, sysibm.db2name(p.proname), NULL, sysibm.db2specificname(p.oid), CAST('F' AS char(1)),
	CAST('' AS varchar), CAST('C' AS char(1)), CAST(0 AS smallint),
	sysibm.db2typeschema(p.prorettype), NULL, sysibm.db2typename(p.prorettype), CAST('N' AS char(1)),
	coalesce(CASE WHEN p.prorettype IN (1042, 1043, 1700) THEN sysibm.db2returnslength(s.text) END, sysibm.db2length(p.prorettype, -1)),
	coalesce(CASE WHEN p.prorettype = 1700 THEN sysibm.db2returnsscale(s.text) END, sysibm.db2scale(p.prorettype, -1)), NULL, NULL, CAST(0 AS smallint),
	NULL, NULL, NULL, NULL, NULL, NULL
FROM pg_proc p JOIN pg_namespace n ON n.oid = p.pronamespace LEFT JOIN sysibm.sysroutinesource s ON s.routineid = p.oid
WHERE n.nspname NOT IN ('pg_catalog', 'information_schema', 'sysibm') AND p.prokind = 'f' AND NOT p.proretset;

CREATE OR REPLACE VIEW syscat.procedures AS
SELECT routineschema AS procschema, routinename AS procname, specificname, routineid AS procedure_id, definer,
	parm_count, CAST(NULL AS varchar) AS parm_signature, origin, create_time, deterministic, fenced, nullcall,
	language, implementation, class, jar_id, parameter_style AS parm_style,
	sql_data_access AS contains_sql, dbinfo, programtype AS program_type, result_sets, valid,
	text_body_offset, text, debug_mode, remarks
FROM syscat.routines WHERE routinetype = 'P';

CREATE OR REPLACE VIEW syscat.procparms AS
SELECT routineschema AS procschema, routinename AS procname, specificname, CAST(NULL AS varchar) AS servername,
	ordinal, parmname, typeschema, typename, length, scale, codepage,
	CAST(CASE rowtype WHEN 'O' THEN 'OUT' WHEN 'B' THEN 'INOUT' ELSE 'IN' END AS varchar(5)) AS parm_mode,
	locator AS as_locator, target_typeschema, target_typename, scope_tabschema, scope_tabname, remarks,
	CAST('Y' AS char(1)) AS nulls, CAST(0 AS smallint) AS dbcs_codepage
FROM syscat.routineparms WHERE routinetype = 'P';

CREATE OR REPLACE VIEW syscat.functions AS
SELECT routineschema AS funcschema, routinename AS funcname, specificname, definer, routineid AS funcid,
	return_typename AS return_type, origin, functiontype AS type, CAST('N' AS char(1)) AS method,
	CAST(NULL AS char(2)) AS effect, parm_count, CAST(NULL AS varchar) AS parm_signature, create_time, qualifier,
	CAST('N' AS char(1)) AS with_func_access, CAST('N' AS char(1)) AS type_preserving,
	CAST(CASE WHEN deterministic = 'Y' THEN 'N' ELSE 'Y' END AS char(1)) AS variant,
	external_action AS side_effects, fenced, nullcall, cast_function, assign_function, scratchpad,
	finalcall AS final_call, parallel AS parallelizable, sql_data_access AS contains_sql, dbinfo, result_cols,
	language, implementation, class, jar_id, parameter_style AS parm_style,
	CAST(NULL AS varchar) AS source_schema, CAST(NULL AS varchar) AS source_specific, func_path, text, remarks
FROM syscat.routines WHERE routinetype = 'F';

CREATE OR REPLACE VIEW syscat.funcparms AS
SELECT routineschema AS funcschema, routinename AS funcname, specificname, rowtype, ordinal, parmname,
	typeschema, typename, length, scale, codepage, CAST(NULL AS int) AS cast_funcid, locator AS as_locator,
	target_typeschema, target_typename, scope_tabschema, scope_tabname, CAST(NULL AS varchar) AS transform_grpname
FROM syscat.routineparms WHERE routinetype = 'F';

CREATE OR REPLACE VIEW syscat.modules AS
SELECT sysibm.db2name(n.nspname) AS moduleschema, CAST(NULL AS varchar) AS modulename, CAST(NULL AS int) AS moduleid,
	CAST(NULL AS varchar) AS dialect, sysibm.db2name(pg_get_userbyid(n.nspowner)) AS owner, CAST('U' AS char(1)) AS ownertype,
	CAST(NULL AS char(1)) AS moduletype, CAST(NULL AS varchar) AS base_moduleschema, CAST(NULL AS varchar) AS base_modulename,
	CAST(NULL AS timestamp) AS create_time, CAST(NULL AS varchar(254)) AS remarks
FROM pg_namespace n WHERE false; -- the server has no modules
CREATE OR REPLACE VIEW sysibm.sysroutines AS
SELECT routinename AS name, routineschema AS schema, specificname, routinetype, origin, functiontype,
	parm_count, language, fenced, result_sets, text, definer, remarks, routinename, routineschema
FROM syscat.routines;
CREATE OR REPLACE VIEW sysibm.sysroutineparms AS
SELECT routinename, routineschema, specificname, parmname, rowtype, ordinal, typename, typeschema, length, scale,
	routinemodulename, routinemoduleid, routinetype, typemodulename, locator, typestringunits, stringunitslength, codepage,
	target_typeschema, target_typename, scope_tabschema, scope_tabname, "default", remarks
FROM syscat.routineparms;
-- What a routine depends on (BTYPE 'K': the package of an SQL routine): the server keeps no packages.
CREATE OR REPLACE VIEW sysibm.sysdependencies AS
SELECT CAST(NULL AS varchar) AS dschema, CAST(NULL AS varchar) AS dname, CAST(NULL AS char(1)) AS dtype,
	CAST(NULL AS varchar) AS bschema, CAST(NULL AS varchar) AS bname, CAST(NULL AS char(1)) AS btype
WHERE false;

-- Privileges ---------------------------------------------------------------------------------------
CREATE OR REPLACE VIEW syscat.tabauth AS
SELECT sysibm.db2name(pg_get_userbyid(c.relowner)) AS grantor, CAST('U' AS char(1)) AS grantortype,
	sysibm.db2name(r.rolname) AS grantee, CAST(CASE WHEN r.rolcanlogin THEN 'U' ELSE 'R' END AS char(1)) AS granteetype,
	sysibm.db2name(n.nspname) AS tabschema, sysibm.db2name(c.relname) AS tabname,
	CAST(CASE WHEN r.oid = c.relowner THEN 'Y' ELSE 'N' END AS char(1)) AS controlauth,
	sysibm.db2auth(c.relacl, c.relowner, r.oid, 'UPDATE') AS alterauth,
	sysibm.db2auth(c.relacl, c.relowner, r.oid, 'DELETE') AS deleteauth,
	CAST(CASE WHEN r.oid = c.relowner THEN 'G' ELSE 'N' END AS char(1)) AS indexauth,
	sysibm.db2auth(c.relacl, c.relowner, r.oid, 'INSERT') AS insertauth,
	sysibm.db2auth(c.relacl, c.relowner, r.oid, 'REFERENCES') AS refauth,
	sysibm.db2auth(c.relacl, c.relowner, r.oid, 'SELECT') AS selectauth,
	sysibm.db2auth(c.relacl, c.relowner, r.oid, 'UPDATE') AS updateauth
FROM pg_class c JOIN pg_namespace n ON n.oid = c.relnamespace CROSS JOIN pg_roles r
WHERE c.relkind IN ('r', 'p', 'v', 'm', 'f') AND n.nspname NOT IN ('pg_catalog', 'information_schema', 'pg_toast')
	AND (r.oid = c.relowner OR EXISTS (SELECT 1 FROM aclexplode(c.relacl) a WHERE a.grantee = r.oid));

CREATE OR REPLACE VIEW syscat.routineauth AS
SELECT sysibm.db2name(pg_get_userbyid(p.proowner)) AS grantor, CAST('U' AS char(1)) AS grantortype,
	CAST(CASE WHEN a.grantee = 0 THEN 'PUBLIC' ELSE sysibm.db2name(pg_get_userbyid(a.grantee)) END AS varchar) AS grantee,
	CAST(CASE WHEN a.grantee = 0 THEN 'G' ELSE 'U' END AS char(1)) AS granteetype,
	sysibm.db2name(n.nspname) AS schema, sysibm.db2specificname(p.oid) AS specificname,
	CAST(CASE WHEN p.prokind = 'p' THEN 'P' ELSE 'F' END AS char(1)) AS routinetype,
	CAST(CASE WHEN a.is_grantable OR a.grantee = p.proowner THEN 'G' ELSE 'Y' END AS char(1)) AS executeauth,
	CAST(NULL AS timestamp) AS grant_time
FROM pg_proc p JOIN pg_namespace n ON n.oid = p.pronamespace
	CROSS JOIN LATERAL aclexplode(coalesce(p.proacl, acldefault('f', p.proowner))) a
WHERE a.privilege_type = 'EXECUTE' AND n.nspname NOT IN ('pg_catalog', 'information_schema', 'sysibm');

CREATE OR REPLACE VIEW syscat.schemaauth AS
SELECT sysibm.db2name(pg_get_userbyid(n.nspowner)) AS grantor, CAST('U' AS char(1)) AS grantortype,
	CAST(CASE WHEN a.grantee = 0 THEN 'PUBLIC' ELSE sysibm.db2name(pg_get_userbyid(a.grantee)) END AS varchar) AS grantee,
	CAST(CASE WHEN a.grantee = 0 THEN 'G' ELSE 'U' END AS char(1)) AS granteetype,
	sysibm.db2name(n.nspname) AS schemaname,
	CAST(CASE WHEN a.grantee = n.nspowner THEN 'G' ELSE 'N' END AS char(1)) AS alterinauth,
	CAST(CASE WHEN a.privilege_type = 'CREATE' THEN CASE WHEN a.is_grantable OR a.grantee = n.nspowner THEN 'G' ELSE 'Y' END ELSE 'N' END AS char(1)) AS createinauth,
	CAST(CASE WHEN a.grantee = n.nspowner THEN 'G' ELSE 'N' END AS char(1)) AS dropinauth
FROM pg_namespace n CROSS JOIN LATERAL aclexplode(coalesce(n.nspacl, acldefault('n', n.nspowner))) a
WHERE a.privilege_type = 'CREATE' AND n.nspname NOT IN ('pg_catalog', 'information_schema', 'pg_toast');

CREATE OR REPLACE VIEW syscat.dbauth AS
SELECT CAST('SYSIBM' AS varchar) AS grantor, CAST('U' AS char(1)) AS grantortype,
	sysibm.db2name(r.rolname) AS grantee, CAST('U' AS char(1)) AS granteetype,
	CAST(CASE WHEN r.rolsuper OR r.oid = d.datdba THEN 'Y' ELSE 'N' END AS char(1)) AS bindaddauth,
	CAST(CASE WHEN r.rolcanlogin THEN 'Y' ELSE 'N' END AS char(1)) AS connectauth,
	CAST(CASE WHEN r.rolsuper OR r.oid = d.datdba OR has_database_privilege(r.oid, d.oid, 'CREATE') THEN 'Y' ELSE 'N' END AS char(1)) AS createtabauth,
	CAST(CASE WHEN r.rolsuper OR r.oid = d.datdba THEN 'Y' ELSE 'N' END AS char(1)) AS dbadmauth,
	CAST(CASE WHEN r.rolsuper THEN 'Y' ELSE 'N' END AS char(1)) AS externalroutineauth,
	CAST(CASE WHEN r.rolsuper OR r.oid = d.datdba OR has_database_privilege(r.oid, d.oid, 'CREATE') THEN 'Y' ELSE 'N' END AS char(1)) AS implschemaauth,
	CAST('N' AS char(1)) AS loadauth,
	CAST(CASE WHEN r.rolsuper THEN 'Y' ELSE 'N' END AS char(1)) AS nofenceauth,
	CAST('N' AS char(1)) AS quiesceconnectauth, CAST('N' AS char(1)) AS libraryadmauth,
	CAST(CASE WHEN r.rolsuper THEN 'Y' ELSE 'N' END AS char(1)) AS securityadmauth,
	CAST('N' AS char(1)) AS sqladmauth, CAST('N' AS char(1)) AS wlmadmauth, CAST('N' AS char(1)) AS explainauth,
	CAST(CASE WHEN r.rolsuper OR r.oid = d.datdba THEN 'Y' ELSE 'N' END AS char(1)) AS dataaccessauth,
	CAST(CASE WHEN r.rolsuper THEN 'Y' ELSE 'N' END AS char(1)) AS accessctrlauth
FROM pg_database d CROSS JOIN pg_roles r
WHERE d.datname = current_database() AND r.rolname NOT LIKE 'pg\_%';

CREATE OR REPLACE VIEW syscat.indexauth AS
SELECT sysibm.db2name(pg_get_userbyid(ic.relowner)) AS grantor, CAST('U' AS char(1)) AS grantortype,
	sysibm.db2name(pg_get_userbyid(ic.relowner)) AS grantee, CAST('U' AS char(1)) AS granteetype,
	sysibm.db2name(n.nspname) AS indschema, sysibm.db2name(ic.relname) AS indname, CAST('Y' AS char(1)) AS controlauth
FROM pg_index x JOIN pg_class ic ON ic.oid = x.indexrelid JOIN pg_namespace n ON n.oid = ic.relnamespace
WHERE n.nspname NOT IN ('pg_catalog', 'information_schema', 'pg_toast');

CREATE OR REPLACE VIEW syscat.packageauth AS
SELECT CAST(NULL AS varchar) AS grantor, CAST(NULL AS char(1)) AS grantortype, CAST(NULL AS varchar) AS grantee,
	CAST(NULL AS char(1)) AS granteetype, CAST(NULL AS varchar) AS pkgschema, CAST(NULL AS varchar) AS pkgname,
	CAST(NULL AS char(1)) AS controlauth, CAST(NULL AS char(1)) AS bindauth, CAST(NULL AS char(1)) AS executeauth
FROM pg_namespace WHERE false; -- the server has no packages

-- Table spaces and buffer pools ----------------------------------------------------------------------
CREATE OR REPLACE VIEW syscat.tablespaces AS
SELECT CAST(CASE t.spcname WHEN 'pg_default' THEN 'USERSPACE1' WHEN 'pg_global' THEN 'SYSCATSPACE' ELSE sysibm.db2name(t.spcname) END AS varchar) AS tbspace,
	sysibm.db2name(pg_get_userbyid(t.spcowner)) AS owner, CAST('U' AS char(1)) AS ownertype,
	CAST(NULL AS timestamp) AS create_time, sysibm.db2name(pg_get_userbyid(t.spcowner)) AS definer,
	CAST(t.oid AS int) AS tbspaceid, CAST('S' AS char(1)) AS tbspacetype, CAST('A' AS char(1)) AS datatype,
	CAST(32 AS int) AS extentsize, CAST(-1 AS int) AS prefetchsize,
	CAST(current_setting('block_size') AS int) AS pagesize, CAST('IBMDEFAULTGROUP' AS varchar) AS dbpgname,
	CAST(1 AS int) AS bufferpoolid, CAST('N' AS char(1)) AS drop_recovery,
	CAST(obj_description(t.oid, 'pg_tablespace') AS varchar(254)) AS remarks,
	CAST(current_setting('seq_page_cost') AS double precision) AS overhead,
	CAST(current_setting('random_page_cost') AS double precision) AS transferrate,
	CAST('IBMDEFAULTGROUP' AS varchar) AS ngname
FROM pg_tablespace t;

CREATE OR REPLACE VIEW syscat.tbspaceauth AS
SELECT sysibm.db2name(pg_get_userbyid(t.spcowner)) AS grantor, CAST('U' AS char(1)) AS grantortype,
	CAST(CASE WHEN a.grantee = 0 THEN 'PUBLIC' ELSE sysibm.db2name(pg_get_userbyid(a.grantee)) END AS varchar) AS grantee,
	CAST(CASE WHEN a.grantee = 0 THEN 'G' ELSE 'U' END AS char(1)) AS granteetype,
	CAST(CASE t.spcname WHEN 'pg_default' THEN 'USERSPACE1' WHEN 'pg_global' THEN 'SYSCATSPACE' ELSE sysibm.db2name(t.spcname) END AS varchar) AS tbspace,
	CAST(CASE WHEN a.is_grantable OR a.grantee = t.spcowner THEN 'G' ELSE 'Y' END AS char(1)) AS useauth
FROM pg_tablespace t CROSS JOIN LATERAL aclexplode(coalesce(t.spcacl, acldefault('t', t.spcowner))) a;

CREATE OR REPLACE VIEW syscat.bufferpools AS
SELECT CAST('IBMDEFAULTBP' AS varchar) AS bpname, CAST(1 AS int) AS bufferpoolid, CAST(NULL AS varchar) AS dbpgname,
	CAST(s.setting AS int) AS npages, CAST(current_setting('block_size') AS int) AS pagesize,
	CAST('N' AS char(1)) AS estore, CAST(0 AS int) AS numblockpages, CAST(0 AS int) AS blocksize,
	CAST(NULL AS varchar) AS ngname
FROM pg_settings s WHERE s.name = 'shared_buffers';

-- XML schema repository: the documents XSR_REGISTER, XSR_ADDSCHEMADOC and XSR_COMPLETE store ------
CREATE TABLE IF NOT EXISTS sysibm.sysxsrobjects (
	xsrobjectid bigserial PRIMARY KEY,
	xsrobjectschema varchar(128) NOT NULL,
	xsrobjectname varchar(128) NOT NULL,
	targetnamespace varchar(1001),
	schemalocation varchar(1001),
	objectinfo bytea,
	xsrobjecttype char(1) NOT NULL DEFAULT 'S',
	objecttype char(1) NOT NULL DEFAULT 'S',
	owner varchar(128) NOT NULL DEFAULT sysibm.db2name(CAST(current_user AS text)),
	ownertype char(1) NOT NULL DEFAULT 'U',
	create_time timestamp NOT NULL DEFAULT LOCALTIMESTAMP,
	alter_time timestamp NOT NULL DEFAULT LOCALTIMESTAMP,
	status char(1) NOT NULL DEFAULT 'I',
	decomposition char(1) NOT NULL DEFAULT 'N',
	remarks varchar(254),
	UNIQUE (xsrobjectschema, xsrobjectname));
CREATE TABLE IF NOT EXISTS sysibm.sysxsrobjectcomponents (
	xsrcomponentid bigserial PRIMARY KEY,
	targetnamespace varchar(1001),
	schemalocation varchar(1001),
	component bytea,
	create_time timestamp NOT NULL DEFAULT LOCALTIMESTAMP,
	status char(1) NOT NULL DEFAULT 'C');
CREATE TABLE IF NOT EXISTS sysibm.sysxsrobjecthierarchies (
	xsrobjectid bigint NOT NULL REFERENCES sysibm.sysxsrobjects ON DELETE CASCADE,
	xsrcomponentid bigint NOT NULL REFERENCES sysibm.sysxsrobjectcomponents ON DELETE CASCADE,
	htype char(1) NOT NULL,
	targetnamespace varchar(1001),
	schemalocation varchar(1001));

CREATE OR REPLACE VIEW syscat.xsrobjects AS
SELECT xsrobjectid AS objectid, xsrobjectschema AS objectschema, xsrobjectname AS objectname, targetnamespace,
	schemalocation, objectinfo, objecttype, owner, ownertype, create_time, alter_time, status, decomposition, remarks
FROM sysibm.sysxsrobjects;
CREATE OR REPLACE VIEW syscat.xsrobjectcomponents AS
SELECT h.xsrobjectid AS objectid, o.xsrobjectschema AS objectschema, o.xsrobjectname AS objectname,
	c.xsrcomponentid AS componentid, c.targetnamespace, c.schemalocation, c.component, c.create_time, c.status
FROM sysibm.sysxsrobjectcomponents c JOIN sysibm.sysxsrobjecthierarchies h ON h.xsrcomponentid = c.xsrcomponentid
	JOIN sysibm.sysxsrobjects o ON o.xsrobjectid = h.xsrobjectid;
CREATE OR REPLACE VIEW syscat.xsrobjecthierarchies AS
SELECT xsrobjectid AS objectid, xsrcomponentid AS componentid, htype, targetnamespace, schemalocation
FROM sysibm.sysxsrobjecthierarchies;

-- Registers an XML schema with its primary document (rschema null: the current schema).
CREATE OR REPLACE PROCEDURE sysproc.xsr_register(rschema varchar, name varchar, schemalocation varchar, content bytea, docproperty bytea)
LANGUAGE plpgsql AS $$
DECLARE oid bigint; cid bigint;
BEGIN
	INSERT INTO sysibm.sysxsrobjects (xsrobjectschema, xsrobjectname, schemalocation, objectinfo, targetnamespace)
	VALUES (coalesce(rschema, sysibm.db2name(current_schema())), name, schemalocation, docproperty,
		substring(convert_from(content, 'UTF8') from 'targetNamespace\s*=\s*"([^"]*)"'))
	RETURNING xsrobjectid INTO oid;
	INSERT INTO sysibm.sysxsrobjectcomponents (targetnamespace, schemalocation, component)
	VALUES (substring(convert_from(content, 'UTF8') from 'targetNamespace\s*=\s*"([^"]*)"'), schemalocation, content)
	RETURNING xsrcomponentid INTO cid;
	INSERT INTO sysibm.sysxsrobjecthierarchies (xsrobjectid, xsrcomponentid, htype, schemalocation)
	VALUES (oid, cid, 'P', schemalocation);
END $$;

-- Adds another document to an XML schema not yet completed.
CREATE OR REPLACE PROCEDURE sysproc.xsr_addschemadoc(rschema varchar, name varchar, schemalocation varchar, content bytea, docproperty bytea)
LANGUAGE plpgsql AS $$
DECLARE oid bigint; cid bigint;
BEGIN
	SELECT xsrobjectid INTO oid FROM sysibm.sysxsrobjects
	WHERE xsrobjectschema = coalesce(rschema, sysibm.db2name(current_schema())) AND xsrobjectname = name AND status = 'I';
	IF oid IS NULL THEN
		RAISE EXCEPTION 'XML schema %.% is not registered or already complete', rschema, name USING ERRCODE = '42704';
	END IF;
	INSERT INTO sysibm.sysxsrobjectcomponents (targetnamespace, schemalocation, component)
	VALUES (substring(convert_from(content, 'UTF8') from 'targetNamespace\s*=\s*"([^"]*)"'), schemalocation, content)
	RETURNING xsrcomponentid INTO cid;
	INSERT INTO sysibm.sysxsrobjecthierarchies (xsrobjectid, xsrcomponentid, htype, schemalocation)
	VALUES (oid, cid, 'N', schemalocation);
END $$;

-- Completes the registration of an XML schema.
CREATE OR REPLACE PROCEDURE sysproc.xsr_complete(rschema varchar, name varchar, schemaproperties bytea, isusedfordecomposition int)
LANGUAGE plpgsql AS $$
BEGIN
	UPDATE sysibm.sysxsrobjects SET status = 'C', alter_time = LOCALTIMESTAMP,
		decomposition = CASE WHEN isusedfordecomposition = 1 THEN 'Y' ELSE 'N' END
	WHERE xsrobjectschema = coalesce(rschema, sysibm.db2name(current_schema())) AND xsrobjectname = name;
	IF NOT FOUND THEN
		RAISE EXCEPTION 'XML schema %.% is not registered', rschema, name USING ERRCODE = '42704';
	END IF;
END $$;

-- Removes an XML schema.
CREATE OR REPLACE PROCEDURE sysproc.xsr_remove(rschema varchar, name varchar)
LANGUAGE plpgsql AS $$
BEGIN
	DELETE FROM sysibm.sysxsrobjectcomponents c USING sysibm.sysxsrobjecthierarchies h, sysibm.sysxsrobjects o
	WHERE h.xsrcomponentid = c.xsrcomponentid AND h.xsrobjectid = o.xsrobjectid
		AND o.xsrobjectschema = coalesce(rschema, sysibm.db2name(current_schema())) AND o.xsrobjectname = name;
	DELETE FROM sysibm.sysxsrobjects WHERE xsrobjectschema = coalesce(rschema, sysibm.db2name(current_schema())) AND xsrobjectname = name;
END $$;

-- Decomposes an XML document into the tables an XML schema registered for decomposition maps it to:
-- the declarations annotated db2-xdb:rowSet and db2-xdb:column (the table and column; the schema's
-- db2-xdb:defaultSQLSchema, else the current schema, holds the table). A row set gets one row per
-- occurrence of its elements and attributes in the document, the n-th value of each in the n-th
-- row. The server has no XML schema validator: VALIDATION is not done.
CREATE OR REPLACE PROCEDURE sysproc.xdbdecompxml(rschema varchar, xmlschemaname varchar, xmldoc bytea, documentid varchar,
	validation int, actionfile bytea, docstore bytea, "continue" int)
LANGUAGE plpgsql AS $$
DECLARE
	ns text[] := ARRAY[ARRAY['xs', 'http://www.w3.org/2001/XMLSchema'], ARRAY['db2-xdb', 'http://www.ibm.com/xmlns/prod/db2/xdb1']];
	mapped text := '(//xs:element[@db2-xdb:rowSet] | //xs:attribute[@db2-xdb:rowSet])';
	xsd xml;
	doc xml := CAST(convert_from(xmldoc, 'UTF8') AS xml);
	sqlschema text;
	r record;
BEGIN
	SELECT CAST(convert_from(c.component, 'UTF8') AS xml) INTO xsd
	FROM sysibm.sysxsrobjects o JOIN sysibm.sysxsrobjecthierarchies h ON h.xsrobjectid = o.xsrobjectid AND h.htype = 'P'
		JOIN sysibm.sysxsrobjectcomponents c ON c.xsrcomponentid = h.xsrcomponentid
	WHERE o.xsrobjectschema = coalesce(rschema, sysibm.db2name(current_schema())) AND o.xsrobjectname = xmlschemaname
		AND o.status = 'C' AND o.decomposition = 'Y';
	IF xsd IS NULL THEN
		RAISE EXCEPTION 'XML schema %.% is not registered for decomposition', rschema, xmlschemaname USING ERRCODE = '42704';
	END IF;
	sqlschema := coalesce(CAST((xpath('//db2-xdb:defaultSQLSchema/text()', xsd, ns))[1] AS text), sysibm.db2name(current_schema()));
	FOR r IN
		WITH items AS (
			SELECT CAST((xpath(mapped || '[' || i || ']/@db2-xdb:rowSet', xsd, ns))[1] AS text) AS rowset,
				CAST((xpath(mapped || '[' || i || ']/@db2-xdb:column', xsd, ns))[1] AS text) AS col,
				CAST((xpath(mapped || '[' || i || ']/@name', xsd, ns))[1] AS text) AS name,
				CAST((xpath('local-name(' || mapped || '[' || i || '])', xsd, ns))[1] AS text) AS kind
			FROM generate_series(1, CAST(CAST(CAST((xpath('count(' || mapped || ')', xsd, ns))[1] AS text) AS numeric) AS int)) i),
		vals AS (
			SELECT items.rowset, items.col, v.value, v.n
			FROM items CROSS JOIN LATERAL unnest(xpath(CASE WHEN items.kind = 'attribute'
				THEN '//@*[local-name()=''' || items.name || ''']' ELSE '//*[local-name()=''' || items.name || ''']/text()' END, doc))
				WITH ORDINALITY AS v(value, n))
		SELECT rowset, n, string_agg(format('%I', sysibm.db2servername(col)), ', ') AS cols,
			string_agg(quote_nullable(CAST(value AS text)), ', ') AS vals
		FROM vals GROUP BY rowset, n ORDER BY rowset, n
	LOOP
		EXECUTE format('INSERT INTO %I.%I (%s) VALUES (%s)', sysibm.db2servername(sqlschema), sysibm.db2servername(r.rowset), r.cols, r.vals);
	END LOOP;
END $$;

-- The unified debugger's server routines (SYSPROC.DBG_*). Each hands the debug client's request to
-- the session manager at HOST:PORT (stubs/db2dbgm: one TCP connection per request, lines of
-- base64: the operation, the XML request, the XML data, the binary data) and gives back its answer
-- (XML reply, XML data, binary data). DBG_RunSessionManager starts a session manager on this
-- server (with the server's rights, as the server's own process); the program is the setting
-- db2.session_manager (stubs/db2-server.sh sets it), and it debugs the routines through
-- PostgreSQL's PL/pgSQL debugger (pldbgapi).
CREATE EXTENSION IF NOT EXISTS plpython3u;
CREATE EXTENSION IF NOT EXISTS pldbgapi;

CREATE OR REPLACE FUNCTION sysproc.dbg_relay(operation text, host varchar, port int, request bytea, xmldata bytea, bindata bytea,
	OUT reply bytea, OUT data bytea, OUT bin bytea)
LANGUAGE plpython3u AS $$
import base64, html, socket
def line(value):
	return base64.b64encode(bytes(value) if value is not None else b'').decode('ascii') + '\n'
try:
	connection = socket.create_connection((host, port), 30)
except OSError as e:
	# As a failed call would end the client's transaction, a session manager that is not there
	# is told in the reply: no reply to a ping, else the communication error (rc 7).
	if operation == 'PingSessionManager':
		return [b'', b'', b'']
	failure = '<?xml version="1.0" encoding="UTF-8"?><PSMDReply version="1.0"><Reply rc="7" message="The session manager at %s:%s cannot be reached: %s"/></PSMDReply>'
	return [(failure % (html.escape(host), port, html.escape(str(e)))).encode('utf-8'), b'', b'']
with connection:
	connection.sendall((operation + '\n' + line(request) + line(xmldata) + line(bindata)).encode('ascii'))
	received = b''
	while True:
		chunk = connection.recv(65536)
		if not chunk:
			break
		received += chunk
parts = received.decode('ascii').split('\n')
if len(parts) < 3:
	plpy.error('The session manager at %s:%s gave no answer' % (host, port), sqlstate='08006')
return [base64.b64decode(part) for part in parts[:3]]
$$;

CREATE OR REPLACE PROCEDURE sysproc.dbg_pingsessionmanager(host varchar, port int, OUT xmlreply bytea)
LANGUAGE plpgsql AS $$
BEGIN
	SELECT r.reply INTO xmlreply FROM sysproc.dbg_relay('PingSessionManager', host, port, NULL, NULL, NULL) r;
END $$;

CREATE OR REPLACE PROCEDURE sysproc.dbg_runsessionmanager(port int, idletimeout int, OUT xmlreply bytea)
LANGUAGE plpython3u SECURITY DEFINER AS $$
import subprocess
program = plpy.execute("SELECT current_setting('db2.session_manager', true) AS p")[0]['p']
if not program:
	plpy.error('No session manager program is set (db2.session_manager)', sqlstate='58031')
server = plpy.execute("SELECT split_part(current_setting('unix_socket_directories'), ',', 1) AS d, current_setting('port') AS p, current_database() AS db")[0]
subprocess.Popen(['mono', program, str(port), str(idletimeout), server['d'], server['p'], server['db']],
	stdin=subprocess.DEVNULL, stdout=subprocess.DEVNULL, stderr=subprocess.DEVNULL, close_fds=True, start_new_session=True)
return [b'<?xml version="1.0" encoding="UTF-8"?><PSMDReply version="1.0"><Reply rc="0"/></PSMDReply>']
$$;

CREATE OR REPLACE PROCEDURE sysproc.dbg_initializeclient(host varchar, port int, xmlrequest bytea, OUT xmlreply bytea)
LANGUAGE plpgsql AS $$
BEGIN
	SELECT r.reply INTO xmlreply FROM sysproc.dbg_relay('InitializeClient', host, port, xmlrequest, NULL, NULL) r;
END $$;

CREATE OR REPLACE PROCEDURE sysproc.dbg_terminateclient(host varchar, port int, xmlrequest bytea, OUT xmlreply bytea)
LANGUAGE plpgsql AS $$
BEGIN
	SELECT r.reply INTO xmlreply FROM sysproc.dbg_relay('TerminateClient', host, port, xmlrequest, NULL, NULL) r;
END $$;

CREATE OR REPLACE PROCEDURE sysproc.dbg_sendclientrequests(host varchar, port int, xmlrequest bytea, OUT xmlreply bytea)
LANGUAGE plpgsql AS $$
BEGIN
	SELECT r.reply INTO xmlreply FROM sysproc.dbg_relay('SendClientRequests', host, port, xmlrequest, NULL, NULL) r;
END $$;

CREATE OR REPLACE PROCEDURE sysproc.dbg_sendclientcommands(host varchar, port int, xmlrequest bytea, xmldata bytea, bindata bytea, OUT xmlreply bytea)
LANGUAGE plpgsql AS $$
BEGIN
	SELECT r.reply INTO xmlreply FROM sysproc.dbg_relay('SendClientCommands', host, port, xmlrequest, xmldata, bindata) r;
END $$;

CREATE OR REPLACE PROCEDURE sysproc.dbg_recvclientreports(host varchar, port int, xmlrequest bytea, OUT xmlreply bytea, OUT xmldata bytea, OUT bindata bytea)
LANGUAGE plpgsql AS $$
BEGIN
	SELECT r.reply, r.data, r.bin INTO xmlreply, xmldata, bindata FROM sysproc.dbg_relay('RecvClientReports', host, port, xmlrequest, NULL, NULL) r;
END $$;

-- DB2 v8's debugger routines (SYSPROC.PSMD_*). Their sessions are held by the session manager
-- (stubs/db2dbgm, its PSMD front end) on this server's port db2.psmd_port (stubs/db2-server.sh sets
-- it), which PSMD_INIT_SESSION starts when it is not there; a session is named by the SESSIONID
-- its client picks, and the connection that calls PSMD_SET_SESSION with it is debugged. Each
-- routine hands its operation, the SESSIONID, the calling connection (its server process) and the
-- WAITTIME, with the command or report data, on as DBG_relay does, and gives back the RESULT
-- (db2psmd.ResultCodes: 0 OK, 3 NOTFOUND, 4 DUPLICATE, 6 TIMEOUT) and MOREDATA.
CREATE OR REPLACE FUNCTION sysproc.psmd_relay(operation text, sessionid double precision, waittime int, xmldata text, bindata bytea,
	OUT result int, OUT moredata int, OUT xmlreport text, OUT binreport bytea)
LANGUAGE plpython3u SECURITY DEFINER AS $$
import base64, socket, subprocess, time
port = int(plpy.execute("SELECT current_setting('db2.psmd_port', true) AS p")[0]['p'] or 0)
def line(value):
	return base64.b64encode(value).decode('ascii') + '\n'
def connect():
	try:
		return socket.create_connection(('localhost', port), 30)
	except OSError:
		return None
connection = connect()
if connection is None and operation == 'InitSession':
	# As DBG_RunSessionManager does, until it listens.
	program = plpy.execute("SELECT current_setting('db2.session_manager', true) AS p")[0]['p']
	if not program or not port:
		plpy.error('No session manager program or port is set (db2.session_manager, db2.psmd_port)', sqlstate='58031')
	server = plpy.execute("SELECT split_part(current_setting('unix_socket_directories'), ',', 1) AS d, current_setting('port') AS p, current_database() AS db")[0]
	subprocess.Popen(['mono', program, str(port), '60', server['d'], server['p'], server['db']],
		stdin=subprocess.DEVNULL, stdout=subprocess.DEVNULL, stderr=subprocess.DEVNULL, close_fds=True, start_new_session=True)
	for attempt in range(150):
		time.sleep(0.2)
		connection = connect()
		if connection is not None:
			break
if connection is None:
	return [3, 0, None, b'']
request = '%d %d %d' % (sessionid, plpy.execute("SELECT pg_backend_pid() AS p")[0]['p'], waittime or 0)
with connection:
	connection.sendall(('Psmd' + operation + '\n' + line(request.encode('ascii')) + line((xmldata or '').encode('utf-8')) + line(bytes(bindata or b''))).encode('ascii'))
	received = b''
	while True:
		chunk = connection.recv(65536)
		if not chunk:
			break
		received += chunk
parts = received.decode('ascii').split('\n')
if len(parts) < 3:
	plpy.error('The session manager on port %s gave no answer' % port, sqlstate='08006')
reply = base64.b64decode(parts[0]).decode('ascii').split()
return [int(reply[0]), int(reply[1]), base64.b64decode(parts[1]).decode('utf-8'), base64.b64decode(parts[2])]
$$;
GRANT EXECUTE ON FUNCTION sysproc.psmd_relay TO PUBLIC;

CREATE OR REPLACE PROCEDURE sysproc.psmd_init_session(sessionid double precision, OUT result int)
LANGUAGE plpgsql AS $$
BEGIN
	SELECT r.result INTO result FROM sysproc.psmd_relay('InitSession', sessionid, NULL, NULL, NULL) r;
END $$;

CREATE OR REPLACE PROCEDURE sysproc.psmd_set_session(sessionid double precision, OUT result int)
LANGUAGE plpgsql AS $$
BEGIN
	SELECT r.result INTO result FROM sysproc.psmd_relay('SetSession', sessionid, NULL, NULL, NULL) r;
END $$;

CREATE OR REPLACE PROCEDURE sysproc.psmd_put_command(sessionid double precision, xmldata varchar, bindata bytea, OUT result int)
LANGUAGE plpgsql AS $$
BEGIN
	SELECT r.result INTO result FROM sysproc.psmd_relay('PutCommand', sessionid, NULL, xmldata, bindata) r;
END $$;

CREATE OR REPLACE PROCEDURE sysproc.psmd_get_report(sessionid double precision, OUT xmldata varchar, OUT bindata bytea, waittime int, OUT moredata int, OUT result int)
LANGUAGE plpgsql AS $$
BEGIN
	SELECT r.xmlreport, r.binreport, r.moredata, r.result INTO xmldata, bindata, moredata, result
	FROM sysproc.psmd_relay('GetReport', sessionid, waittime, NULL, NULL) r;
END $$;

CREATE OR REPLACE PROCEDURE sysproc.psmd_clear_session(sessionid double precision, OUT result int)
LANGUAGE plpgsql AS $$
BEGIN
	SELECT r.result INTO result FROM sysproc.psmd_relay('ClearSession', sessionid, NULL, NULL, NULL) r;
END $$;

CREATE OR REPLACE PROCEDURE sysproc.psmd_term_session(sessionid double precision, OUT result int)
LANGUAGE plpgsql AS $$
BEGIN
	SELECT r.result INTO result FROM sysproc.psmd_relay('TermSession', sessionid, NULL, NULL, NULL) r;
END $$;

-- The compile mode a connection's next CREATE PROCEDURE takes (1 for debugging, 0 not): every
-- PL/pgSQL routine can be debugged here, so it changes nothing.
CREATE OR REPLACE PROCEDURE sysproc.psmd_set_compilemode(compilemode int)
LANGUAGE plpgsql AS $$
BEGIN
END $$;

-- DB2's procedure that installs a .NET assembly on the server (SYSPROC.DNET_INSTALLASSEMBLY, which
-- the add-in's Install CLR Assembly calls): the assembly's bytes are written under its name in a
-- folder of the install's GUID, below the folder given (if any), in the server's function folder
-- (function/ in its data directory); that path is the external name routines name the assembly by.
CREATE OR REPLACE PROCEDURE sysproc.dnet_installassembly(indirname varchar, inassemblyname varchar, inassemblyguid varchar,
	inassemblybin bytea, OUT outassemblyexternal varchar, OUT outresultcode int, OUT outresulttoken varchar)
LANGUAGE plpython3u SECURITY DEFINER AS $$
import os
external = os.path.join(indirname or '', inassemblyguid, inassemblyname)
path = os.path.join(plpy.execute("SELECT current_setting('data_directory') AS d")[0]['d'], 'function', external)
os.makedirs(os.path.dirname(path), exist_ok=True)
with open(path, 'wb') as assembly:
	assembly.write(inassemblybin)
return [external, 0, '']
$$;

-- The web service consumer's routine (DB2XML.SOAPHTTPC, which the web service functions the
-- function designer makes call): posts the SOAP request (a whole envelope as given, else the body in
-- a SOAP 1.1 envelope) to the endpoint with its SOAP action and gives back what the response's Body
-- holds.
CREATE SCHEMA IF NOT EXISTS db2xml;
CREATE OR REPLACE FUNCTION db2xml.soaphttpc(endpoint_url varchar, soap_action varchar, soap_body text) RETURNS text
LANGUAGE plpython3u AS $$
import re, urllib.request
envelope = soap_body.strip()
if not re.match(r'(<\?xml[^>]*>\s*)?<([\w.-]+:)?Envelope\b', envelope):
	envelope = '<soapenv:Envelope xmlns:soapenv="http://schemas.xmlsoap.org/soap/envelope/"><soapenv:Body>' + envelope + '</soapenv:Body></soapenv:Envelope>'
if 'http://www.w3.org/2003/05/soap-envelope' in envelope:
	headers = {'Content-Type': 'application/soap+xml; charset=utf-8; action="%s"' % soap_action}
else:
	headers = {'Content-Type': 'text/xml; charset=utf-8', 'SOAPAction': '"%s"' % soap_action}
request = urllib.request.Request(endpoint_url, data=envelope.encode('utf-8'), headers=headers)
with urllib.request.urlopen(request, timeout=60) as response:
	reply = response.read().decode('utf-8')
body = re.search(r'<(?:[\w.-]+:)?Body\b[^>]*>(.*)</(?:[\w.-]+:)?Body\s*>', reply, re.S)
return body.group(1).strip() if body else reply
$$;

-- Every user reads the catalog and registers XML schemas.
GRANT USAGE ON SCHEMA sysibm, syscat, sysproc, db2xml TO PUBLIC;
GRANT SELECT ON ALL TABLES IN SCHEMA sysibm, syscat TO PUBLIC;
GRANT INSERT, UPDATE, DELETE ON sysibm.sysxsrobjects, sysibm.sysxsrobjectcomponents, sysibm.sysxsrobjecthierarchies TO PUBLIC;
GRANT USAGE ON ALL SEQUENCES IN SCHEMA sysibm TO PUBLIC;
GRANT EXECUTE ON ALL FUNCTIONS IN SCHEMA sysibm TO PUBLIC;
GRANT EXECUTE ON ALL PROCEDURES IN SCHEMA sysproc TO PUBLIC;
GRANT EXECUTE ON FUNCTION sysproc.dbg_relay TO PUBLIC;
