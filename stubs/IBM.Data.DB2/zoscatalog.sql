-- Stand-in for the catalog of DB2 for z/OS: the SYSIBM tables and the SYSPROC routines the add-in's
-- z/OS classes (IBM.Data.Tools/Provider/DB2/zSeries) read and call, as views over PostgreSQL's
-- catalog, with the columns those classes name. stubs/db2-server.sh loads it, after db2platforms.sql,
-- into the z/OS database (SAMPLE_ZOS), which a connection whose ServerType setting is DB2 works on.
-- Catalog tables of things the server does not have (Java and build options, plans, privileges on
-- packages) are empty tables of their own.
CREATE SCHEMA IF NOT EXISTS sysproc;

-- z/OS's name of a type (SYSCOLUMNS.COLTYPE, TYPENAME).
CREATE OR REPLACE FUNCTION sysibm.zostypename(t oid) RETURNS varchar LANGUAGE sql STABLE AS $$
SELECT CAST(CASE y.typname
	WHEN 'int2' THEN 'SMALLINT' WHEN 'int4' THEN 'INTEGER' WHEN 'int8' THEN 'BIGINT'
	WHEN 'float4' THEN 'REAL' WHEN 'float8' THEN 'DOUBLE' WHEN 'numeric' THEN 'DECIMAL'
	WHEN 'varchar' THEN 'VARCHAR' WHEN 'bpchar' THEN 'CHAR' WHEN 'text' THEN 'CLOB'
	WHEN 'bytea' THEN 'BLOB' WHEN 'date' THEN 'DATE' WHEN 'time' THEN 'TIME'
	WHEN 'timestamp' THEN 'TIMESTMP' WHEN 'timestamptz' THEN 'TIMESTZ' WHEN 'bool' THEN 'BOOLEAN'
	WHEN 'xml' THEN 'XML'
	ELSE sysibm.db2name(y.typname) END AS varchar(128))
FROM pg_type y WHERE y.oid = t $$;
CREATE OR REPLACE FUNCTION sysibm.zostypeschema(t oid) RETURNS varchar LANGUAGE sql STABLE AS $$
SELECT CAST(CASE WHEN n.nspname = 'pg_catalog' THEN 'SYSIBM' ELSE sysibm.db2name(n.nspname) END AS varchar(128))
FROM pg_type y JOIN pg_namespace n ON n.oid = y.typnamespace WHERE y.oid = t $$;

-- Tables, views, columns ---------------------------------------------------------------------------
-- TYPE: T table, V view, M materialized query table; every table is in database DSNDB04.
CREATE OR REPLACE VIEW sysibm.systables AS
SELECT sysibm.db2name(c.relname) AS name, sysibm.db2name(n.nspname) AS creator,
	CAST(CASE c.relkind WHEN 'v' THEN 'V' WHEN 'm' THEN 'M' ELSE 'T' END AS char(1)) AS type,
	CAST('DSNDB04' AS varchar(24)) AS dbname,
	CAST(CASE WHEN c.relkind IN ('r', 'p', 'm') THEN sysibm.db2name(coalesce(t.spcname, left(c.relname, 8))) END AS varchar(24)) AS tsname,
	CAST(c.relnatts AS smallint) AS colcount, sysibm.db2name(pg_get_userbyid(c.relowner)) AS owner,
	CAST(obj_description(c.oid, 'pg_class') AS varchar(762)) AS remarks
FROM pg_class c JOIN pg_namespace n ON n.oid = c.relnamespace LEFT JOIN pg_tablespace t ON t.oid = c.reltablespace
WHERE c.relkind IN ('r', 'p', 'v', 'm')
	AND n.nspname NOT IN ('pg_catalog', 'information_schema', 'pg_toast') AND n.nspname NOT LIKE 'pg_temp%';

-- COLNO from 1; DEFAULT: I identity always, J identity by default, Y other default, N none;
-- FOREIGNKEY B for bit data.
CREATE OR REPLACE VIEW sysibm.syscolumns AS
SELECT sysibm.db2name(a.attname) AS name, sysibm.db2name(c.relname) AS tbname, sysibm.db2name(n.nspname) AS tbcreator,
	CAST(a.attnum AS smallint) AS colno, sysibm.zostypename(a.atttypid) AS coltype,
	sysibm.zostypeschema(a.atttypid) AS typeschema, sysibm.zostypename(a.atttypid) AS typename,
	sysibm.db2length(a.atttypid, a.atttypmod) AS length,
	CASE WHEN a.atttypid IN (25, 17) THEN sysibm.db2length(a.atttypid, a.atttypmod) ELSE 0 END AS length2,
	sysibm.db2scale(a.atttypid, a.atttypmod) AS scale,
	CAST(CASE WHEN y.typtype = 'd' THEN y.oid ELSE a.atttypid END AS int) AS datatypeid,
	CAST(CASE WHEN y.typtype = 'd' THEN y.typbasetype ELSE 0 END AS int) AS sourcetypeid,
	CAST(CASE WHEN a.attnotnull THEN 'N' ELSE 'Y' END AS char(1)) AS nulls,
	CAST(coalesce((SELECT array_position(k.conkey, a.attnum) FROM pg_constraint k WHERE k.conrelid = c.oid AND k.contype = 'p'), 0) AS smallint) AS keyseq,
	CAST(CASE WHEN a.attidentity = 'a' THEN 'I' WHEN a.attidentity = 'd' THEN 'J' WHEN d.adbin IS NOT NULL THEN 'Y' ELSE 'N' END AS char(1)) AS "default",
	CAST(CASE WHEN a.attidentity = '' THEN pg_get_expr(d.adbin, d.adrelid) END AS varchar(1536)) AS defaultvalue,
	CAST(CASE WHEN a.atttypid = 17 THEN 'B' ELSE ' ' END AS char(1)) AS foreignkey,
	CAST('N' AS char(1)) AS hidden,
	CAST(col_description(c.oid, a.attnum) AS varchar(762)) AS remarks
FROM pg_attribute a JOIN pg_class c ON c.oid = a.attrelid JOIN pg_namespace n ON n.oid = c.relnamespace
	JOIN pg_type y ON y.oid = a.atttypid LEFT JOIN pg_attrdef d ON d.adrelid = a.attrelid AND d.adnum = a.attnum
WHERE a.attnum > 0 AND NOT a.attisdropped AND c.relkind IN ('r', 'p', 'v', 'm')
	AND n.nspname NOT IN ('pg_catalog', 'information_schema', 'pg_toast') AND n.nspname NOT LIKE 'pg_temp%';

-- A view's text (TEXT before version 10, STATEMENT from version 10); TYPE V view, M materialized.
CREATE OR REPLACE VIEW sysibm.sysviews AS
SELECT sysibm.db2name(c.relname) AS name, sysibm.db2name(n.nspname) AS creator, CAST(1 AS smallint) AS seqno,
	CAST(CASE c.relkind WHEN 'm' THEN 'M' ELSE 'V' END AS char(1)) AS type, CAST('N' AS char(1)) AS "check",
	CAST('CREATE VIEW ' || sysibm.db2name(n.nspname) || '.' || sysibm.db2name(c.relname) || ' AS ' || pg_get_viewdef(c.oid) AS text) AS text,
	CAST('CREATE VIEW ' || sysibm.db2name(n.nspname) || '.' || sysibm.db2name(c.relname) || ' AS ' || pg_get_viewdef(c.oid) AS text) AS statement
FROM pg_class c JOIN pg_namespace n ON n.oid = c.relnamespace
WHERE c.relkind IN ('v', 'm') AND n.nspname NOT IN ('pg_catalog', 'information_schema');

-- Identity columns: their sequences (SYSSEQUENCES) and the columns they belong to (SYSSEQUENCESDEP).
CREATE OR REPLACE VIEW sysibm.syssequences AS
SELECT sysibm.db2name(q.relname) AS name, sysibm.db2name(n.nspname) AS schema, CAST(q.oid AS int) AS sequenceid,
	CAST(s.seqstart AS numeric(31)) AS start, CAST(s.seqincrement AS numeric(31)) AS increment,
	CAST(s.seqcache AS int) AS cache
FROM pg_class q JOIN pg_namespace n ON n.oid = q.relnamespace JOIN pg_sequence s ON s.seqrelid = q.oid
WHERE q.relkind = 'S';
CREATE OR REPLACE VIEW sysibm.syssequencesdep AS
SELECT CAST(q.oid AS int) AS bsequenceid, sysibm.db2name(n.nspname) AS dcreator, sysibm.db2name(c.relname) AS dname,
	sysibm.db2name(a.attname) AS dcolname
FROM pg_depend p JOIN pg_class q ON q.oid = p.objid AND q.relkind = 'S'
	JOIN pg_class c ON c.oid = p.refobjid JOIN pg_namespace n ON n.oid = c.relnamespace
	JOIN pg_attribute a ON a.attrelid = c.oid AND a.attnum = p.refobjsubid
WHERE p.classid = 'pg_class'::regclass AND p.refclassid = 'pg_class'::regclass AND p.deptype IN ('a', 'i');

-- User-defined (distinct) types.
CREATE OR REPLACE VIEW sysibm.sysdatatypes AS
SELECT sysibm.db2name(y.typname) AS name, sysibm.db2name(n.nspname) AS schema, CAST(y.oid AS int) AS datatypeid,
	sysibm.zostypename(y.typbasetype) AS sourcetype, sysibm.zostypeschema(y.typbasetype) AS sourceschema,
	CAST(y.typbasetype AS int) AS sourcetypeid,
	sysibm.db2length(y.typbasetype, y.typtypmod) AS length, sysibm.db2scale(y.typbasetype, y.typtypmod) AS scale,
	CAST(0 AS int) AS arraylength, sysibm.db2name(pg_get_userbyid(y.typowner)) AS owner,
	CAST(obj_description(y.oid, 'pg_type') AS varchar(762)) AS remarks
FROM pg_type y JOIN pg_namespace n ON n.oid = y.typnamespace
WHERE y.typtype = 'd' AND n.nspname NOT IN ('pg_catalog', 'information_schema');

-- Indexes -----------------------------------------------------------------------------------------
-- UNIQUERULE: P primary key, U unique, D duplicates allowed.
CREATE OR REPLACE VIEW sysibm.sysindexes AS
SELECT sysibm.db2name(ic.relname) AS name, sysibm.db2name(ni.nspname) AS creator,
	sysibm.db2name(tc.relname) AS tbname, sysibm.db2name(nt.nspname) AS tbcreator,
	CAST(CASE WHEN x.indisprimary THEN 'P' WHEN x.indisunique THEN 'U' ELSE 'D' END AS char(1)) AS uniquerule,
	CAST(x.indnkeyatts AS smallint) AS colcount,
	CAST(CASE WHEN x.indisclustered THEN 'Y' ELSE 'N' END AS char(1)) AS clustering,
	CAST('DSNDB04' AS varchar(24)) AS dbname,
	CAST(obj_description(ic.oid, 'pg_class') AS varchar(762)) AS remarks
FROM pg_index x JOIN pg_class ic ON ic.oid = x.indexrelid JOIN pg_namespace ni ON ni.oid = ic.relnamespace
	JOIN pg_class tc ON tc.oid = x.indrelid JOIN pg_namespace nt ON nt.oid = tc.relnamespace
WHERE nt.nspname NOT IN ('pg_catalog', 'information_schema', 'pg_toast') AND nt.nspname NOT LIKE 'pg_temp%';
CREATE OR REPLACE VIEW sysibm.sysindexpart AS
SELECT sysibm.db2name(ic.relname) AS ixname, sysibm.db2name(ni.nspname) AS ixcreator, CAST(1 AS smallint) AS partition,
	CAST(100 - coalesce((SELECT CAST(substring(o FROM 'fillfactor=([0-9]+)') AS int) FROM unnest(ic.reloptions) o
		WHERE o LIKE 'fillfactor=%'), 90) AS smallint) AS pctfree
FROM pg_index x JOIN pg_class ic ON ic.oid = x.indexrelid JOIN pg_namespace ni ON ni.oid = ic.relnamespace
WHERE ni.nspname NOT IN ('pg_catalog', 'information_schema', 'pg_toast');
-- The columns of an index; ORDERING A ascending, D descending.
CREATE OR REPLACE VIEW sysibm.syskeys AS
SELECT sysibm.db2name(ic.relname) AS ixname, sysibm.db2name(ni.nspname) AS ixcreator, sysibm.db2name(a.attname) AS colname,
	CAST(a.attnum AS smallint) AS colno, CAST(k.j + 1 AS smallint) AS colseq,
	CAST(CASE WHEN (x.indoption[k.j] & 1) = 1 THEN 'D' ELSE 'A' END AS char(1)) AS ordering
FROM pg_index x JOIN pg_class ic ON ic.oid = x.indexrelid JOIN pg_namespace ni ON ni.oid = ic.relnamespace
	CROSS JOIN LATERAL generate_subscripts(x.indkey, 1) AS k(j)
	JOIN pg_attribute a ON a.attrelid = x.indrelid AND a.attnum = x.indkey[k.j]
WHERE k.j < x.indnkeyatts AND ni.nspname NOT IN ('pg_catalog', 'information_schema', 'pg_toast');
-- The keys of an index on expressions: the expression each key is derived from.
CREATE OR REPLACE VIEW sysibm.syskeytargets AS
SELECT sysibm.db2name(ic.relname) AS ixname, sysibm.db2name(ni.nspname) AS ixschema, CAST(k.j + 1 AS smallint) AS keyseq,
	CAST(pg_get_indexdef(x.indexrelid, k.j + 1, true) AS varchar(4000)) AS derived_from,
	sysibm.zostypename(coalesce((SELECT a.atttypid FROM pg_attribute a WHERE a.attrelid = x.indexrelid AND a.attnum = k.j + 1), 0)) AS typename
FROM pg_index x JOIN pg_class ic ON ic.oid = x.indexrelid JOIN pg_namespace ni ON ni.oid = ic.relnamespace
	CROSS JOIN LATERAL generate_subscripts(x.indkey, 1) AS k(j)
WHERE x.indkey[k.j] = 0 AND ni.nspname NOT IN ('pg_catalog', 'information_schema', 'pg_toast');

-- Constraints ---------------------------------------------------------------------------------------
-- Primary keys (P) and unique constraints (U), and their columns.
CREATE OR REPLACE VIEW sysibm.systabconst AS
SELECT sysibm.db2name(k.conname) AS constname, sysibm.db2name(n.nspname) AS tbcreator, sysibm.db2name(c.relname) AS tbname,
	sysibm.db2name(pg_get_userbyid(c.relowner)) AS creator,
	CAST(CASE k.contype WHEN 'p' THEN 'P' ELSE 'U' END AS char(1)) AS type, CAST(array_length(k.conkey, 1) AS smallint) AS colcount
FROM pg_constraint k JOIN pg_class c ON c.oid = k.conrelid JOIN pg_namespace n ON n.oid = c.relnamespace
WHERE k.contype IN ('p', 'u') AND n.nspname NOT IN ('pg_catalog', 'information_schema');
CREATE OR REPLACE VIEW sysibm.syskeycoluse AS
SELECT sysibm.db2name(k.conname) AS constname, sysibm.db2name(n.nspname) AS tbcreator, sysibm.db2name(c.relname) AS tbname,
	sysibm.db2name(a.attname) AS colname, CAST(p.i AS smallint) AS colseq, CAST(a.attnum AS smallint) AS colno
FROM pg_constraint k JOIN pg_class c ON c.oid = k.conrelid JOIN pg_namespace n ON n.oid = c.relnamespace
	CROSS JOIN LATERAL unnest(k.conkey) WITH ORDINALITY AS p(attnum, i)
	JOIN pg_attribute a ON a.attrelid = k.conrelid AND a.attnum = p.attnum
WHERE k.contype IN ('p', 'u') AND n.nspname NOT IN ('pg_catalog', 'information_schema');
-- Referential constraints (DELETERULE C cascade, N set null, R restrict, A no action) and their columns.
CREATE OR REPLACE VIEW sysibm.sysrels AS
SELECT sysibm.db2name(k.conname) AS relname, sysibm.db2name(n.nspname) AS creator, sysibm.db2name(c.relname) AS tbname,
	sysibm.db2name(rn.nspname) AS reftbcreator, sysibm.db2name(rc.relname) AS reftbname,
	CAST(CASE k.confdeltype WHEN 'c' THEN 'C' WHEN 'n' THEN 'N' WHEN 'r' THEN 'R' ELSE 'A' END AS char(1)) AS deleterule,
	CAST(array_length(k.conkey, 1) AS smallint) AS colcount
FROM pg_constraint k JOIN pg_class c ON c.oid = k.conrelid JOIN pg_namespace n ON n.oid = c.relnamespace
	JOIN pg_class rc ON rc.oid = k.confrelid JOIN pg_namespace rn ON rn.oid = rc.relnamespace
WHERE k.contype = 'f';
CREATE OR REPLACE VIEW sysibm.sysforeignkeys AS
SELECT sysibm.db2name(k.conname) AS relname, sysibm.db2name(n.nspname) AS creator, sysibm.db2name(c.relname) AS tbname,
	sysibm.db2name(a.attname) AS colname, CAST(a.attnum AS smallint) AS colno, CAST(p.i AS smallint) AS colseq
FROM pg_constraint k JOIN pg_class c ON c.oid = k.conrelid JOIN pg_namespace n ON n.oid = c.relnamespace
	CROSS JOIN LATERAL unnest(k.conkey) WITH ORDINALITY AS p(attnum, i)
	JOIN pg_attribute a ON a.attrelid = k.conrelid AND a.attnum = p.attnum
WHERE k.contype = 'f';
CREATE OR REPLACE VIEW sysibm.syschecks AS
SELECT sysibm.db2name(k.conname) AS checkname, sysibm.db2name(n.nspname) AS tbowner, sysibm.db2name(c.relname) AS tbname,
	sysibm.db2name(pg_get_userbyid(c.relowner)) AS creator,
	CAST(regexp_replace(pg_get_constraintdef(k.oid), '^CHECK \((.*)\)$', '\1') AS varchar(3800)) AS checkcondition
FROM pg_constraint k JOIN pg_class c ON c.oid = k.conrelid JOIN pg_namespace n ON n.oid = c.relnamespace
WHERE k.contype = 'c' AND n.nspname NOT IN ('pg_catalog', 'information_schema');

-- Triggers: TRIGTIME B before, A after, I instead of; TRIGEVENT I, U, D; GRANULARITY R row, S statement.
-- TEXT before version 10, STATEMENT from version 10.
CREATE OR REPLACE VIEW sysibm.systriggers AS
SELECT sysibm.db2name(g.tgname) AS name, sysibm.db2name(n.nspname) AS schema,
	sysibm.db2name(pg_get_userbyid(c.relowner)) AS owner, sysibm.db2name(pg_get_userbyid(c.relowner)) AS createdby,
	sysibm.db2name(n.nspname) AS tbowner, sysibm.db2name(c.relname) AS tbname,
	CAST(CASE WHEN (g.tgtype & 2) <> 0 THEN 'B' WHEN (g.tgtype & 64) <> 0 THEN 'I' ELSE 'A' END AS char(1)) AS trigtime,
	CAST(CASE WHEN (g.tgtype & 4) <> 0 THEN 'I' WHEN (g.tgtype & 8) <> 0 THEN 'D' ELSE 'U' END AS char(1)) AS trigevent,
	CAST(CASE WHEN (g.tgtype & 1) <> 0 THEN 'R' ELSE 'S' END AS char(1)) AS granularity,
	CAST(pg_get_triggerdef(g.oid) AS text) AS text, CAST(pg_get_triggerdef(g.oid) AS text) AS statement,
	CAST(NULL AS timestamp) AS createdts, CAST(obj_description(g.oid, 'pg_trigger') AS varchar(762)) AS remarks
FROM pg_trigger g JOIN pg_class c ON c.oid = g.tgrelid JOIN pg_namespace n ON n.oid = c.relnamespace
WHERE NOT g.tgisinternal;

-- A routine's versions (ALTER PROCEDURE ... ACTIVATE VERSION, DROP VERSION, ALTER [ACTIVE] VERSION ...
-- DEBUG MODE, StandIn/SqlRoutine.cs): a routine with no row here has the one version V1, active. The
-- server runs the active version's body. DEBUG_MODE 1 allow, 0 disallow, N disable. A version added
-- (ADD VERSION) keeps its statement (TEXT) and its body (SOURCE, the routine's PL/pgSQL source), a
-- version no longer active its body. An SQL procedure built by SYSPROC.DSNTPSMP is external: its one
-- version is '' (none).
CREATE TABLE IF NOT EXISTS sysibm.sysroutineversions (
	routineid oid NOT NULL,
	version varchar(122) NOT NULL,
	active char(1) NOT NULL DEFAULT 'N',
	debug_mode char(1) NOT NULL DEFAULT '0',
	createdts timestamp NOT NULL DEFAULT LOCALTIMESTAMP,
	PRIMARY KEY (routineid, version));
ALTER TABLE sysibm.sysroutineversions ADD COLUMN IF NOT EXISTS text text, ADD COLUMN IF NOT EXISTS source text;
CREATE OR REPLACE FUNCTION sysibm.zosversions(r oid) RETURNS TABLE (version varchar(122), active char(1), debug_mode char(1), createdts timestamp)
LANGUAGE sql STABLE AS $$
SELECT v.version, v.active, v.debug_mode, v.createdts FROM sysibm.sysroutineversions v WHERE v.routineid = r
UNION ALL
SELECT CAST('V1' AS varchar(122)), CAST('Y' AS char(1)), CAST('0' AS char(1)), CAST(NULL AS timestamp)
WHERE NOT EXISTS (SELECT 1 FROM sysibm.sysroutineversions v WHERE v.routineid = r) $$;
-- The statement of a routine's version: the version's own, else the routine's.
CREATE OR REPLACE FUNCTION sysibm.zostext(r oid, version text) RETURNS text LANGUAGE sql STABLE AS $$
SELECT coalesce((SELECT v.text FROM sysibm.sysroutineversions v WHERE v.routineid = r AND v.version = zostext.version),
	(SELECT s.text FROM sysibm.sysroutinesource s WHERE s.routineid = r)) $$;

-- A routine made through the stand-in: as on the other servers, and its version (the CREATE
-- statement's VERSION, else V1) active.
CREATE OR REPLACE PROCEDURE sysibm.db2routinesource(signature text, specific text, text text, body int, version text)
LANGUAGE plpgsql AS $$
DECLARE r oid := CAST(signature AS regprocedure);
BEGIN
	INSERT INTO sysibm.sysroutinesource (routineid, specificname, text, text_body_offset) VALUES (r, specific, text, body)
	ON CONFLICT (routineid) DO UPDATE SET specificname = EXCLUDED.specificname, text = EXCLUDED.text, text_body_offset = EXCLUDED.text_body_offset;
	DELETE FROM sysibm.sysroutineversions WHERE routineid = r;
	INSERT INTO sysibm.sysroutineversions (routineid, version, active) VALUES (r, coalesce(version, 'V1'), 'Y');
END $$;

-- ALTER PROCEDURE name ACTIVATE VERSION v (action ACTIVATE: the routine runs the version's body), DROP
-- VERSION v (DROP: not the active one), ALTER VERSION v or ALTER ACTIVE VERSION (v null) ALLOW,
-- DISALLOW or DISABLE DEBUG MODE, ADD VERSION v (action ADD: a version not active, with its statement
-- and body), REPLACE VERSION v or REPLACE ACTIVE VERSION (REPLACE: the version's statement and body,
-- which must compile, the routine's body when the version is active), an external procedure's
-- options (OPTIONS: the server keeps none of them, the catalog lists their defaults), and
-- SYSPROC.DSNTPSMP's ALTER_REBUILD of an external procedure (REBUILD: its body, in its statement too).
DROP PROCEDURE IF EXISTS sysibm.zosalterversion(text, text, text, text);
CREATE OR REPLACE PROCEDURE sysibm.zosalterversion(rschema text, name text, version text, action text, statement text, body text)
LANGUAGE plpgsql AS $$
DECLARE r oid; routine text;
BEGIN
	SELECT p.oid INTO r FROM pg_proc p JOIN pg_namespace n ON n.oid = p.pronamespace
	WHERE n.nspname = sysibm.db2servername(coalesce(rschema, sysibm.db2name(current_schema()))) AND p.proname = sysibm.db2servername(name) AND p.prokind = 'p';
	IF r IS NULL THEN
		RAISE EXCEPTION '"%.%" is an undefined name', rschema, name USING ERRCODE = '42704';
	END IF;
	IF action = 'OPTIONS' THEN
		RETURN;
	END IF;
	INSERT INTO sysibm.sysroutineversions (routineid, version, active)
		SELECT r, 'V1', 'Y' WHERE NOT EXISTS (SELECT 1 FROM sysibm.sysroutineversions WHERE routineid = r);
	IF action = 'ADD' THEN
		IF EXISTS (SELECT 1 FROM sysibm.sysroutineversions WHERE routineid = r AND sysroutineversions.version = zosalterversion.version) THEN
			RAISE EXCEPTION 'Version % of "%.%" already exists', version, rschema, name USING ERRCODE = '42710';
		END IF;
		INSERT INTO sysibm.sysroutineversions (routineid, version, text, source) VALUES (r, version, statement, body);
		RETURN;
	END IF;
	IF NOT EXISTS (SELECT 1 FROM sysibm.sysroutineversions WHERE routineid = r AND (sysroutineversions.version = zosalterversion.version OR zosalterversion.version IS NULL AND active = 'Y')) THEN
		RAISE EXCEPTION 'Version % of "%.%" is not found', version, rschema, name USING ERRCODE = '42704';
	END IF;
	IF action = 'ACTIVATE' THEN
		UPDATE sysibm.sysroutineversions SET source = (SELECT p.prosrc FROM pg_proc p WHERE p.oid = r) WHERE routineid = r AND active = 'Y';
		SELECT format('CREATE OR REPLACE PROCEDURE %s.%I(%s) LANGUAGE plpgsql AS %L', p.pronamespace::regnamespace, p.proname, pg_get_function_arguments(r), v.source)
		INTO routine FROM pg_proc p JOIN sysibm.sysroutineversions v ON v.routineid = p.oid
		WHERE p.oid = r AND v.version = zosalterversion.version AND v.source IS NOT NULL;
		IF routine IS NOT NULL THEN
			EXECUTE routine;
		END IF;
		UPDATE sysibm.sysroutineversions SET active = CASE WHEN sysroutineversions.version = zosalterversion.version THEN 'Y' ELSE 'N' END WHERE routineid = r;
	ELSIF action IN ('REPLACE', 'REBUILD') THEN
		-- The body must compile, as a CREATE's must, active or not; else the ALTER fails and the version stays.
		EXECUTE format('CREATE PROCEDURE pg_temp."db2$check"(%s) LANGUAGE plpgsql AS %L', pg_get_function_arguments(r), body);
		EXECUTE format('DROP PROCEDURE pg_temp."db2$check"(%s)', pg_get_function_identity_arguments(r));
		IF action = 'REPLACE' THEN
			UPDATE sysibm.sysroutineversions SET text = statement, source = body
			WHERE routineid = r AND (sysroutineversions.version = zosalterversion.version OR zosalterversion.version IS NULL AND active = 'Y');
		ELSE
			UPDATE sysibm.sysroutinesource SET text = left(text, text_body_offset) || statement WHERE routineid = r;
		END IF;
		IF EXISTS (SELECT 1 FROM sysibm.sysroutineversions WHERE routineid = r AND active = 'Y' AND (sysroutineversions.version = zosalterversion.version OR zosalterversion.version IS NULL)) THEN
			SELECT format('CREATE OR REPLACE PROCEDURE %s.%I(%s) LANGUAGE plpgsql AS %L', p.pronamespace::regnamespace, p.proname, pg_get_function_arguments(r), body)
			INTO routine FROM pg_proc p WHERE p.oid = r;
			EXECUTE routine;
		END IF;
	ELSIF action = 'DROP' THEN
		DELETE FROM sysibm.sysroutineversions WHERE routineid = r AND sysroutineversions.version = zosalterversion.version AND active = 'N';
		IF NOT FOUND THEN
			RAISE EXCEPTION 'Version % of "%.%" is the active version', version, rschema, name;
		END IF;
	ELSE
		UPDATE sysibm.sysroutineversions SET debug_mode = CASE action WHEN 'ALLOW' THEN '1' WHEN 'DISALLOW' THEN '0' ELSE 'N' END
		WHERE routineid = r AND (sysroutineversions.version = zosalterversion.version OR zosalterversion.version IS NULL AND active = 'Y');
	END IF;
END $$;
GRANT INSERT, UPDATE, DELETE ON sysibm.sysroutineversions TO PUBLIC;

-- Routines ------------------------------------------------------------------------------------------
-- ROUTINETYPE P procedure, F function; ORIGIN N native SQL procedure, Q SQL function, E external (an
-- SQL procedure built by SYSPROC.DSNTPSMP too, FENCED Y);
-- FUNCTION_TYPE S scalar, T table; SQL_DATA_ACCESS M modifies, R reads; a row per version
-- (SYSROUTINEVERSIONS), ACTIVE Y for the active one. A procedure's SPECIFICNAME is its NAME; TEXT
-- the version's statement as written (an added version's, else SYSROUTINESOURCE's).
CREATE OR REPLACE VIEW sysibm.sysroutines AS
SELECT sysibm.db2name(n.nspname) AS schema, sysibm.db2name(p.proname) AS name,
	CAST(CASE WHEN p.prokind = 'p' THEN 'P' ELSE 'F' END AS char(1)) AS routinetype,
	sysibm.db2name(pg_get_userbyid(p.proowner)) AS owner, sysibm.db2name(pg_get_userbyid(p.proowner)) AS createdby,
	CAST(CASE WHEN p.prokind = 'p' THEN sysibm.db2name(p.proname) COLLATE "default" ELSE sysibm.db2specificname(p.oid) END AS varchar(128)) AS specificname, CAST(p.oid AS int) AS routineid,
	CAST(CASE WHEN l.lanname IN ('sql', 'plpgsql') AND v.version <> '' THEN CASE WHEN p.prokind = 'p' THEN 'N' ELSE 'Q' END ELSE 'E' END AS char(1)) AS origin,
	CAST(CASE WHEN p.prokind = 'p' THEN ' ' WHEN p.proretset THEN 'T' ELSE 'S' END AS char(1)) AS function_type,
	sysibm.db2parmcount(p) AS parm_count,
	CAST(CASE WHEN p.proretset THEN 1 ELSE 0 END AS smallint) AS result_cols,
	CAST(CASE WHEN p.prokind = 'p' THEN sysibm.db2resultsets(p) ELSE 0 END AS smallint) AS result_sets,
	CAST(CASE WHEN l.lanname IN ('sql', 'plpgsql') THEN 'SQL' ELSE upper(l.lanname) END AS varchar(8)) AS language,
	CAST(CASE WHEN p.provolatile = 'i' THEN 'Y' ELSE 'N' END AS char(1)) AS deterministic,
	CAST(CASE WHEN p.proisstrict THEN 'N' ELSE 'Y' END AS char(1)) AS null_call,
	CAST(CASE WHEN v.version = '' THEN 'Y' ELSE 'N' END AS char(1)) AS fenced,
	CAST(CASE WHEN l.lanname IN ('sql', 'plpgsql') THEN ' ' ELSE 'D' END AS char(1)) AS parameter_style,
	CAST(CASE p.provolatile WHEN 'v' THEN 'M' ELSE 'R' END AS char(1)) AS sql_data_access,
	CAST(CASE WHEN l.lanname NOT IN ('sql', 'plpgsql') THEN p.prosrc END AS varchar(762)) AS external_name,
	CAST(' ' AS char(1)) AS program_type, CAST(NULL AS varchar(128)) AS class,
	CAST(NULL AS varchar(128)) AS jarschema, CAST(NULL AS varchar(128)) AS jar_id,
	CAST(sysibm.db2name(n.nspname) AS varchar(128)) AS collid, CAST(NULL AS varchar(18)) AS wlm_environment,
	CAST(0 AS int) AS asutime, CAST('N' AS char(1)) AS stayresident, CAST('D' AS char(1)) AS external_security,
	CAST(NULL AS varchar(762)) AS runopts, CAST(v.debug_mode AS char(1)) AS debug_mode,
	CAST(v.version AS varchar(122)) AS version, CAST(v.active AS char(1)) AS active,
	CAST(CASE WHEN l.lanname IN ('sql', 'plpgsql') THEN coalesce(sysibm.zostext(p.oid, v.version), pg_get_functiondef(p.oid)) END AS text) AS text,
	v.createdts,
	CAST(obj_description(p.oid, 'pg_proc') AS varchar(762)) AS remarks
FROM pg_proc p JOIN pg_namespace n ON n.oid = p.pronamespace JOIN pg_language l ON l.oid = p.prolang
	CROSS JOIN LATERAL sysibm.zosversions(p.oid) v
WHERE n.nspname NOT IN ('pg_catalog', 'information_schema', 'sysibm') AND p.prokind IN ('f', 'p');

-- ROWTYPE P in, O out, B in and out, C a function's result, S a table function's column.
CREATE OR REPLACE VIEW sysibm.sysparms AS
SELECT sysibm.db2name(n.nspname) AS schema, sysibm.db2name(p.proname) AS name,
	CAST(CASE WHEN p.prokind = 'p' THEN sysibm.db2name(p.proname) COLLATE "default" ELSE sysibm.db2specificname(p.oid) END AS varchar(128)) AS specificname,
	CAST(CASE WHEN p.prokind = 'p' THEN 'P' ELSE 'F' END AS char(1)) AS routinetype,
	CAST(sysibm.db2name(coalesce(p.proargnames[a.i], '')) AS varchar(128)) AS parmname,
	CAST(CASE WHEN p.proargmodes IS NULL OR p.proargmodes[a.i] = 'i' THEN 'P' WHEN p.proargmodes[a.i] = 'b' THEN 'B'
		WHEN p.proargmodes[a.i] = 't' THEN 'S' ELSE 'O' END AS char(1)) AS rowtype,
	CAST(a.i AS smallint) AS ordinal, sysibm.zostypeschema(a.t) AS typeschema, sysibm.zostypename(a.t) AS typename,
	CAST(a.t AS int) AS datatypeid, CAST(coalesce((SELECT y.typbasetype FROM pg_type y WHERE y.oid = a.t AND y.typtype = 'd'), 0) AS int) AS sourcetypeid,
	coalesce(CASE WHEN a.t IN (1042, 1043, 1700) THEN sysibm.db2parmlength(sysibm.zostext(p.oid, v.version), p.proargnames[a.i]) END, sysibm.db2length(a.t, -1)) AS length,
	coalesce(CASE WHEN a.t = 1700 THEN sysibm.db2parmscale(sysibm.zostext(p.oid, v.version), p.proargnames[a.i]) END, sysibm.db2scale(a.t, -1)) AS scale,
	CAST('N' AS char(1)) AS locator, CAST('U' AS char(1)) AS encoding_scheme,
	CAST(CASE WHEN a.t = 17 THEN 'B' ELSE ' ' END AS char(1)) AS subtype, CAST(v.version AS varchar(122)) AS version
FROM pg_proc p JOIN pg_namespace n ON n.oid = p.pronamespace
	CROSS JOIN LATERAL unnest(coalesce(p.proallargtypes, CAST(p.proargtypes AS oid[]))) WITH ORDINALITY AS a(t, i)
	CROSS JOIN LATERAL sysibm.zosversions(p.oid) v
WHERE n.nspname NOT IN ('pg_catalog', 'information_schema', 'sysibm') AND p.prokind IN ('f', 'p') AND a.t <> 'refcursor'::regtype
UNION ALL
SELECT sysibm.db2name(n.nspname), sysibm.db2name(p.proname), CAST(sysibm.db2specificname(p.oid) AS varchar(128)), CAST('F' AS char(1)),
	CAST('' AS varchar(128)), CAST('C' AS char(1)), CAST(0 AS smallint),
	sysibm.zostypeschema(p.prorettype), sysibm.zostypename(p.prorettype), CAST(p.prorettype AS int), 0,
	coalesce(CASE WHEN p.prorettype IN (1042, 1043, 1700) THEN sysibm.db2returnslength(sysibm.zostext(p.oid, 'V1')) END, sysibm.db2length(p.prorettype, -1)),
	coalesce(CASE WHEN p.prorettype = 1700 THEN sysibm.db2returnsscale(sysibm.zostext(p.oid, 'V1')) END, sysibm.db2scale(p.prorettype, -1)), CAST('N' AS char(1)), CAST('U' AS char(1)),
	CAST(' ' AS char(1)), CAST('V1' AS varchar(122))
FROM pg_proc p JOIN pg_namespace n ON n.oid = p.pronamespace
WHERE n.nspname NOT IN ('pg_catalog', 'information_schema', 'sysibm') AND p.prokind = 'f' AND NOT p.proretset;

-- Build options of routines built by the SQL procedure processor, Java routines' options, the
-- source of version 6 SQL procedures: the server has none of these, so the tables are empty. The
-- source of routines built from source is the statement of each SQL procedure SYSPROC.DSNTPSMP
-- built (SYSROUTINES_SRC, a view since it lists them).
CREATE TABLE IF NOT EXISTS sysibm.sysroutines_opts (
	schema varchar(128), routinename varchar(128), buildschema varchar(128), buildname varchar(128),
	buildowner varchar(128), precompile_opts varchar(4096), compile_opts varchar(4096), prelink_opts varchar(4096),
	link_opts varchar(4096), bind_opts varchar(4096), debug_mode char(1));
CREATE TABLE IF NOT EXISTS sysibm.sysjavaopts (
	jarschema varchar(128), jar_id varchar(128), buildschema varchar(128), buildname varchar(128),
	buildowner varchar(128), bind_opts varchar(4096));
DO $$ BEGIN
	IF (SELECT c.relkind FROM pg_class c WHERE c.oid = to_regclass('sysibm.sysroutines_src')) = 'r' THEN
		DROP TABLE sysibm.sysroutines_src;
	END IF;
END $$;
CREATE OR REPLACE VIEW sysibm.sysroutines_src AS
SELECT sysibm.db2name(n.nspname) AS schema, sysibm.db2name(p.proname) AS routinename, CAST(1 AS int) AS seqno, s.text AS createstmt
FROM sysibm.sysroutinesource s JOIN pg_proc p ON p.oid = s.routineid JOIN pg_namespace n ON n.oid = p.pronamespace
WHERE EXISTS (SELECT 1 FROM sysibm.sysroutineversions v WHERE v.routineid = p.oid AND v.version = '');
CREATE TABLE IF NOT EXISTS sysibm.syspsm (
	schema varchar(128), procedurename varchar(128), seqno int, proccreatestmt varchar(4096));
CREATE TABLE IF NOT EXISTS sysibm.syspsmopts (
	schema varchar(128), procedurename varchar(128), buildschema varchar(128), buildname varchar(128),
	buildowner varchar(128), precompile_opts varchar(4096), compile_opts varchar(4096), prelink_opts varchar(4096),
	link_opts varchar(4096), bind_opts varchar(4096));

-- Packages: a native SQL procedure's own package, one per version (collection the procedure's
-- schema, TYPE N), and the copies SYSPROC.DSNTBIND binds (TYPE blank, their ISOLATION the BIND's),
-- bound with the procedure's default options: ISOLATION S (CS), RELEASE C (COMMIT),
-- VALIDATE R (RUN), DEFERPREP B (CURRENTDATA NO), DYNAMICRULES R (RUN), REOPTVAR N (NONE), DBPROTOCOL
-- D (DRDA), N for the other options, and the server's encoding, Unicode (CCSID 1208).
CREATE TABLE IF NOT EXISTS sysibm.syspackcopies (
	collid varchar(128) NOT NULL, name varchar(128) NOT NULL, version varchar(122) NOT NULL,
	owner varchar(128), creator varchar(128), bindtime timestamp NOT NULL DEFAULT LOCALTIMESTAMP,
	qualifier varchar(128), isolation char(1), PRIMARY KEY (collid, name, version));
GRANT INSERT, UPDATE ON sysibm.syspackcopies TO PUBLIC;
CREATE OR REPLACE VIEW sysibm.syspackage AS
SELECT r.collid, r.name, r.owner, r.createdby AS creator, r.createdts AS bindtime, r.schema AS qualifier,
	CAST('R' AS char(1)) AS validate, CAST('S' AS char(1)) AS isolation, CAST('C' AS char(1)) AS release,
	CAST('N' AS char(1)) AS explain, CAST('B' AS char(1)) AS deferprep, CAST('N' AS char(1)) AS sqlerror,
	r.version, CAST('1' AS char(3)) AS degree, CAST('R' AS char(1)) AS dynamicrules, CAST('N' AS char(1)) AS reoptvar,
	CAST('N' AS char(1)) AS deferprepare, CAST('N' AS char(1)) AS keepdynamic, CAST('N' AS char(1)) AS type,
	CAST('D' AS char(1)) AS dbprotocol, CAST('' AS varchar(128)) AS opthint, CAST(1208 AS int) AS encoding_ccsid,
	CAST('N' AS char(1)) AS immedwrite
FROM sysibm.sysroutines r WHERE r.routinetype = 'P' AND r.origin = 'N'
UNION ALL
SELECT c.collid, c.name, c.owner, c.creator, c.bindtime, c.qualifier, 'R', c.isolation, 'C', 'N', 'B', 'N', c.version, '1', 'R', 'N',
	'N', 'N', ' ', 'D', '', 1208, 'N'
FROM sysibm.syspackcopies c;

-- The encoding scheme of a CCSID (ASCII, EBCDIC, UNICODE or UNKNOWN). As on DB2 for z/OS, where
-- SYSIBM is on the SQL path, the function is found when named without its schema.
CREATE OR REPLACE FUNCTION sysibm.ccsid_encoding(ccsid int) RETURNS varchar(8) LANGUAGE sql IMMUTABLE AS $$
SELECT CAST(CASE WHEN ccsid IN (367, 1200, 1208, 13488, 17584) THEN 'UNICODE'
	WHEN ccsid IN (37, 273, 277, 278, 280, 284, 285, 290, 297, 500, 871, 930, 939, 1047) OR ccsid BETWEEN 1140 AND 1149 THEN 'EBCDIC'
	WHEN ccsid IN (437, 819, 850, 932, 943, 1250, 1251, 1252, 5348) THEN 'ASCII'
	ELSE 'UNKNOWN' END AS varchar(8)) $$;
DO $$ BEGIN
	EXECUTE format('ALTER DATABASE %I SET search_path TO "$user", public, sysibm', current_database());
END $$;

-- Privileges: GRANTEETYPE blank for an authorization ID; an AUTH column G (with grant option), Y or blank.
CREATE OR REPLACE VIEW sysibm.systabauth AS
SELECT sysibm.db2name(pg_get_userbyid(c.relowner)) AS grantor, sysibm.db2name(r.rolname) AS grantee,
	CAST(' ' AS char(1)) AS granteetype, sysibm.db2name(n.nspname) AS tcreator, sysibm.db2name(c.relname) AS ttname,
	sysibm.db2grant(c.relacl, 'r', c.relowner, r.oid, 'UPDATE') AS alterauth,
	sysibm.db2grant(c.relacl, 'r', c.relowner, r.oid, 'DELETE') AS deleteauth,
	sysibm.db2grant(c.relacl, 'r', c.relowner, r.oid, 'SELECT') AS indexauth,
	sysibm.db2grant(c.relacl, 'r', c.relowner, r.oid, 'INSERT') AS insertauth,
	sysibm.db2grant(c.relacl, 'r', c.relowner, r.oid, 'SELECT') AS selectauth,
	sysibm.db2grant(c.relacl, 'r', c.relowner, r.oid, 'UPDATE') AS updateauth,
	sysibm.db2grant(c.relacl, 'r', c.relowner, r.oid, 'REFERENCES') AS referencesauth,
	sysibm.db2grant(c.relacl, 'r', c.relowner, r.oid, 'TRIGGER') AS triggerauth
FROM pg_class c JOIN pg_namespace n ON n.oid = c.relnamespace CROSS JOIN pg_roles r
WHERE c.relkind IN ('r', 'p', 'v', 'm') AND n.nspname NOT IN ('pg_catalog', 'information_schema', 'pg_toast')
	AND r.rolname NOT LIKE 'pg\_%'
	AND (r.oid = c.relowner OR EXISTS (SELECT 1 FROM aclexplode(c.relacl) e WHERE e.grantee = r.oid));
CREATE OR REPLACE VIEW sysibm.sysroutineauth AS
SELECT sysibm.db2name(pg_get_userbyid(p.proowner)) AS grantor, sysibm.db2name(r.rolname) AS grantee,
	CAST(' ' AS char(1)) AS granteetype, sysibm.db2name(n.nspname) AS schema,
	CAST(CASE WHEN p.prokind = 'p' THEN sysibm.db2name(p.proname) COLLATE "default" ELSE sysibm.db2specificname(p.oid) END AS varchar(128)) AS specificname,
	CAST(CASE WHEN p.prokind = 'p' THEN 'P' ELSE 'F' END AS char(1)) AS routinetype,
	sysibm.db2grant(p.proacl, 'f', p.proowner, r.oid, 'EXECUTE') AS executeauth
FROM pg_proc p JOIN pg_namespace n ON n.oid = p.pronamespace CROSS JOIN pg_roles r
WHERE n.nspname NOT IN ('pg_catalog', 'information_schema', 'sysibm') AND p.prokind IN ('f', 'p')
	AND r.rolname NOT LIKE 'pg\_%'
	AND (r.oid = p.proowner OR EXISTS (SELECT 1 FROM aclexplode(p.proacl) e WHERE e.grantee = r.oid));
CREATE OR REPLACE VIEW sysibm.sysschemaauth AS
SELECT sysibm.db2name(pg_get_userbyid(s.nspowner)) AS grantor, sysibm.db2name(r.rolname) AS grantee,
	CAST(' ' AS char(1)) AS granteetype, sysibm.db2name(s.nspname) AS schemaname,
	sysibm.db2grant(s.nspacl, 'n', s.nspowner, r.oid, 'CREATE') AS createinauth
FROM pg_namespace s CROSS JOIN pg_roles r
WHERE s.nspname NOT IN ('pg_catalog', 'information_schema', 'pg_toast') AND s.nspname NOT LIKE 'pg_temp%'
	AND r.rolname NOT LIKE 'pg\_%'
	AND (r.oid = s.nspowner OR EXISTS (SELECT 1 FROM aclexplode(s.nspacl) e WHERE e.grantee = r.oid));
CREATE OR REPLACE VIEW sysibm.sysdbauth AS
SELECT sysibm.db2name(pg_get_userbyid(d.datdba)) AS grantor, sysibm.db2name(r.rolname) AS grantee,
	CAST(' ' AS char(1)) AS granteetype, CAST('DSNDB04' AS varchar(24)) AS name,
	sysibm.db2grant(d.datacl, 'd', d.datdba, r.oid, 'CREATE') AS createtabauth
FROM pg_database d CROSS JOIN pg_roles r
WHERE d.datname = current_database() AND r.rolname NOT LIKE 'pg\_%'
	AND (r.oid = d.datdba OR EXISTS (SELECT 1 FROM aclexplode(d.datacl) e WHERE e.grantee = r.oid));
CREATE OR REPLACE VIEW sysibm.syscolauth AS
SELECT sysibm.db2name(pg_get_userbyid(c.relowner)) AS grantor, sysibm.db2name(r.rolname) AS grantee,
	CAST(' ' AS char(1)) AS granteetype, sysibm.db2name(n.nspname) AS creator, sysibm.db2name(c.relname) AS tname,
	sysibm.db2name(a.attname) AS colname, CAST(upper(e.privilege_type) AS varchar(8)) AS privilege
FROM pg_attribute a JOIN pg_class c ON c.oid = a.attrelid JOIN pg_namespace n ON n.oid = c.relnamespace
	CROSS JOIN LATERAL aclexplode(a.attacl) e JOIN pg_roles r ON r.oid = e.grantee
WHERE a.attacl IS NOT NULL;
-- Plans, packages, resources and system authorities: the server grants none of these.
CREATE TABLE IF NOT EXISTS sysibm.sysplanauth (grantor varchar(128), grantee varchar(128), granteetype char(1), name varchar(24));
CREATE TABLE IF NOT EXISTS sysibm.syspackauth (grantor varchar(128), grantee varchar(128), granteetype char(1), collid varchar(128), name varchar(128));
CREATE TABLE IF NOT EXISTS sysibm.sysresauth (grantor varchar(128), grantee varchar(128), granteetype char(1), qualifier varchar(128), name varchar(128), obtype char(1));
CREATE TABLE IF NOT EXISTS sysibm.sysuserauth (grantor varchar(128), grantee varchar(128), granteetype char(1));

-- The SQL procedure processor: ACTION BUILD or REBUILD runs the CREATE PROCEDURE statement in the
-- source, which the stand-in provider hands on as it does the statement sent alone
-- (StandIn/SqlRoutine.cs), REBUILD dropping the procedure first, and the procedure built is external
-- (its one version ''); ALTER_REBUILD replaces its body (the source, as the provider hands it on);
-- DESTROY drops the procedure, QUERYLEVEL only answers. RETURN_CODE 0 means done, 8 that the statement failed (its message is in
-- the return text).
DROP PROCEDURE IF EXISTS sysproc.dsntpsmp(varchar, varchar, text, varchar, varchar, varchar, varchar, varchar, varchar, varchar, varchar, varchar, int);
CREATE OR REPLACE PROCEDURE sysproc.dsntpsmp(action varchar, sqlprocedurename varchar, sqlproceduresource text,
	bind_options varchar, compiler_options varchar, precompiler_options varchar, prelink_options varchar,
	link_options varchar, alter_statement varchar, source_dataset varchar, build_owner varchar,
	build_utility varchar, INOUT return_code varchar)
LANGUAGE plpgsql AS $$
BEGIN
	return_code := '0';
	IF upper(action) IN ('REBUILD', 'REBUILD_DEBUG', 'DESTROY') THEN
		EXECUTE 'DROP PROCEDURE IF EXISTS ' || sysibm.db2servername(sqlprocedurename);
	END IF;
	IF upper(action) IN ('BUILD', 'BUILD_DEBUG', 'REBUILD', 'REBUILD_DEBUG') THEN
		EXECUTE sqlproceduresource;
		UPDATE sysibm.sysroutineversions SET version = '' WHERE routineid = to_regproc(sysibm.db2servername(sqlprocedurename));
	ELSIF upper(action) IN ('ALTER_REBUILD', 'ALTER_REBUILD_DEBUG') THEN
		EXECUTE sqlproceduresource;
	END IF;
EXCEPTION WHEN OTHERS THEN
	return_code := '8';
	RAISE WARNING '%', SQLERRM;
END $$;

-- Binds a package: BIND PACKAGE(location.collection) COPY(schema.procedure) [COPYVER(version)]
-- [ISOLATION(RR|CS|RS|UR)] ... copies the package of a procedure into the collection, kept in
-- SYSIBM.SYSPACKAGE (a copy bound again is replaced): reason code 0 when the procedure to copy is
-- there, 8 when it is not or the command names none or no collection.
CREATE OR REPLACE PROCEDURE sysproc.dsntbind(bind_command varchar, flag varchar, INOUT reason_code varchar)
LANGUAGE plpgsql AS $$
DECLARE
	source text[] := regexp_match(bind_command, 'COPY\s*\(\s*([^.)\s]+)\s*\.\s*([^)\s]+)\s*\)', 'i');
	collection text := (regexp_match(bind_command, 'PACKAGE\s*\(\s*(?:[^.)]*\.)?\s*([^.)\s]+)\s*\)', 'i'))[1];
BEGIN
	reason_code := CASE WHEN source IS NOT NULL AND collection IS NOT NULL AND EXISTS (SELECT 1 FROM pg_proc p JOIN pg_namespace n ON n.oid = p.pronamespace
		WHERE n.nspname = sysibm.db2servername(source[1]) AND p.proname = sysibm.db2servername(source[2])) THEN '0' ELSE '8' END;
	IF reason_code = '0' THEN
		INSERT INTO sysibm.syspackcopies (collid, name, version, owner, creator, qualifier, isolation)
		VALUES (collection, source[2], coalesce((regexp_match(bind_command, 'COPYVER\s*\(\s*([^)\s]+)\s*\)', 'i'))[1], ''),
			sysibm.db2name(current_user), sysibm.db2name(current_user), source[1],
			CASE upper((regexp_match(bind_command, 'ISOLATION\s*\(\s*(\w+)\s*\)', 'i'))[1]) WHEN 'RR' THEN 'R' WHEN 'RS' THEN 'T' WHEN 'UR' THEN 'U' ELSE 'S' END)
		ON CONFLICT (collid, name, version) DO UPDATE SET owner = EXCLUDED.owner, creator = EXCLUDED.creator,
			bindtime = EXCLUDED.bindtime, qualifier = EXCLUDED.qualifier, isolation = EXCLUDED.isolation;
	END IF;
END $$;

-- Refreshes a WLM application environment: the server has none to refresh, so it answers that the
-- environment was refreshed.
CREATE OR REPLACE PROCEDURE sysproc.wlm_refresh(wlm_env varchar, ssid varchar, INOUT message varchar, INOUT return_code int)
LANGUAGE plpgsql AS $$
BEGIN
	message := 'WLM ENVIRONMENT ' || coalesce(wlm_env, '') || ' REFRESHED';
	return_code := 0;
END $$;

GRANT USAGE ON SCHEMA sysibm, sysproc TO PUBLIC;
GRANT SELECT ON ALL TABLES IN SCHEMA sysibm TO PUBLIC;
GRANT EXECUTE ON ALL FUNCTIONS IN SCHEMA sysibm TO PUBLIC;
GRANT EXECUTE ON ALL PROCEDURES IN SCHEMA sysproc TO PUBLIC;
