-- Stand-in for the Informix server's system catalog: the informix.sys* tables the tools read, as
-- views over PostgreSQL's catalog, and the built-in routines they call. stubs/db2-server.sh loads it
-- into the Informix database (its own database on the DB2 stand-in's server). The owner of an
-- object is its schema; a table created through the stand-in shows up in these views.
CREATE SCHEMA IF NOT EXISTS informix;

-- Server level ------------------------------------------------------------------------------------
-- The Informix version this catalog answers as, and DBINFO, which reports it.
CREATE TABLE IF NOT EXISTS informix.sysstandin (
	major int NOT NULL,
	minor int NOT NULL,
	level varchar(10) NOT NULL);
INSERT INTO informix.sysstandin (major, minor, level)
	SELECT 11, 70, 'FC8' WHERE NOT EXISTS (SELECT 1 FROM informix.sysstandin);

CREATE OR REPLACE FUNCTION informix.dbinfo(keyword text, part text) RETURNS text LANGUAGE sql STABLE AS $$
SELECT CASE lower(keyword) || '.' || lower(part)
	WHEN 'version.major' THEN (SELECT CAST(major AS text) FROM informix.sysstandin LIMIT 1)
	WHEN 'version.minor' THEN (SELECT lpad(CAST(minor AS text), 2, '0') FROM informix.sysstandin LIMIT 1)
	WHEN 'version.level' THEN (SELECT level FROM informix.sysstandin LIMIT 1)
	END $$;

-- Type codes ----------------------------------------------------------------------------------------
-- Informix's type code (syscolumns.coltype without the NOT NULL flag) of a server type.
CREATE OR REPLACE FUNCTION informix.ifxtypecode(t oid, m int, serial boolean) RETURNS int LANGUAGE sql STABLE AS $$
SELECT CASE y.typname
	WHEN 'bpchar' THEN 0 WHEN 'int2' THEN 1
	WHEN 'int4' THEN CASE WHEN serial THEN 6 ELSE 2 END
	WHEN 'float8' THEN 3 WHEN 'float4' THEN 4 WHEN 'numeric' THEN 5 WHEN 'date' THEN 7 WHEN 'money' THEN 8
	WHEN 'timestamp' THEN 10 WHEN 'timestamptz' THEN 10 WHEN 'time' THEN 10 WHEN 'bytea' THEN 11 WHEN 'text' THEN 12
	WHEN 'varchar' THEN CASE WHEN m - 4 BETWEEN 1 AND 255 THEN 13 ELSE 43 END
	WHEN 'interval' THEN 14
	WHEN 'int8' THEN CASE WHEN serial THEN 53 ELSE 52 END
	WHEN 'bool' THEN 45
	ELSE CASE WHEN y.typtype IN ('c', 'e') THEN 40 WHEN y.typtype = 'd' THEN informix.ifxtypecode(y.typbasetype, y.typtypmod, false) ELSE 43 END END
FROM pg_type y WHERE y.oid = t $$;

-- Informix's length of a value of a type (syscolumns.collength): precision * 256 + scale for
-- DECIMAL and MONEY, digits * 256 + first * 16 + last unit for DATETIME.
CREATE OR REPLACE FUNCTION informix.ifxtypelength(t oid, m int) RETURNS int LANGUAGE sql STABLE AS $$
SELECT CASE y.typname
	WHEN 'int2' THEN 2 WHEN 'int4' THEN 4 WHEN 'int8' THEN 8 WHEN 'float4' THEN 4 WHEN 'float8' THEN 8
	WHEN 'numeric' THEN CASE WHEN m >= 4 THEN (((m - 4) >> 16) & 65535) * 256 + ((m - 4) & 65535) ELSE 16 * 256 + 255 END
	WHEN 'money' THEN 16 * 256 + 2
	WHEN 'varchar' THEN CASE WHEN m >= 4 THEN m - 4 ELSE 2048 END
	WHEN 'bpchar' THEN CASE WHEN m >= 4 THEN m - 4 ELSE 1 END
	WHEN 'date' THEN 4 WHEN 'bool' THEN 1 WHEN 'text' THEN 56 WHEN 'bytea' THEN 56
	WHEN 'timestamp' THEN 19 * 256 + 0 * 16 + 15 WHEN 'timestamptz' THEN 19 * 256 + 0 * 16 + 15
	WHEN 'time' THEN 6 * 256 + 6 * 16 + 10
	WHEN 'interval' THEN 19 * 256 + 4 * 16 + 15
	ELSE CASE WHEN y.typtype = 'd' THEN informix.ifxtypelength(y.typbasetype, y.typtypmod) ELSE greatest(y.typlen, 0) END END
FROM pg_type y WHERE y.oid = t $$;

-- Informix's name of a type, as a routine's text writes it.
CREATE OR REPLACE FUNCTION informix.ifxtypename(t oid, m int) RETURNS text LANGUAGE sql STABLE AS $$
SELECT CASE y.typname
	WHEN 'bpchar' THEN 'char' || CASE WHEN m >= 4 THEN '(' || (m - 4) || ')' ELSE '' END
	WHEN 'varchar' THEN CASE WHEN m - 4 BETWEEN 1 AND 255 THEN 'varchar(' || (m - 4) || ')' WHEN m >= 4 THEN 'lvarchar(' || (m - 4) || ')' ELSE 'lvarchar' END
	WHEN 'int2' THEN 'smallint' WHEN 'int4' THEN 'integer' WHEN 'int8' THEN 'int8'
	WHEN 'float8' THEN 'float' WHEN 'float4' THEN 'smallfloat'
	WHEN 'numeric' THEN 'decimal' || CASE WHEN m >= 4 THEN '(' || (((m - 4) >> 16) & 65535) || ',' || ((m - 4) & 65535) || ')' ELSE '' END
	WHEN 'money' THEN 'money' WHEN 'date' THEN 'date' WHEN 'bool' THEN 'boolean'
	WHEN 'timestamp' THEN 'datetime year to fraction(5)' WHEN 'timestamptz' THEN 'datetime year to fraction(5)'
	WHEN 'time' THEN 'datetime hour to second' WHEN 'interval' THEN 'interval day to fraction(5)'
	WHEN 'text' THEN 'lvarchar' WHEN 'bytea' THEN 'blob'
	ELSE y.typname END
FROM pg_type y WHERE y.oid = t $$;

-- Tables, views, columns ----------------------------------------------------------------------------
-- The relations of the database: its own schemas (an owner each) and this catalog.
CREATE OR REPLACE VIEW informix.systables AS
SELECT CAST(c.relname AS varchar(128)) AS tabname, CAST(n.nspname AS varchar(32)) AS owner,
	CAST(c.oid AS int) AS partnum, CAST(c.oid AS int) AS tabid,
	CAST(0 AS smallint) AS rowsize,
	CAST((SELECT count(*) FROM pg_attribute a WHERE a.attrelid = c.oid AND a.attnum > 0 AND NOT a.attisdropped) AS smallint) AS ncols,
	CAST((SELECT count(*) FROM pg_index i WHERE i.indrelid = c.oid) AS smallint) AS nindexes,
	CAST(greatest(c.reltuples, 0) AS float8) AS nrows, CAST(NULL AS date) AS created, 0 AS version,
	CAST(CASE WHEN c.relkind IN ('v', 'm') THEN 'V' WHEN c.relkind = 'S' THEN 'Q' ELSE 'T' END AS char(1)) AS tabtype,
	CAST('P' AS char(1)) AS locklevel, CAST(c.relpages AS float8) AS npused, 16 AS fextsize, 16 AS nextsize,
	CAST(0 AS smallint) AS flags, CAST(NULL AS varchar(128)) AS site, CAST(NULL AS varchar(128)) AS dbname
FROM pg_class c JOIN pg_namespace n ON n.oid = c.relnamespace
WHERE c.relkind IN ('r', 'p', 'v', 'm', 'S', 'f')
	AND n.nspname NOT IN ('pg_catalog', 'information_schema', 'pg_toast') AND n.nspname NOT LIKE 'pg_temp%' AND n.nspname NOT LIKE 'pg_toast_temp%';

CREATE OR REPLACE VIEW informix.syscolumns AS
SELECT CAST(a.attname AS varchar(128)) AS colname, CAST(a.attrelid AS int) AS tabid, a.attnum AS colno,
	CAST(informix.ifxtypecode(a.atttypid, a.atttypmod, coalesce(pg_get_expr(d.adbin, d.adrelid), '') LIKE 'nextval(%')
		+ CASE WHEN a.attnotnull THEN 256 ELSE 0 END AS smallint) AS coltype,
	CAST(informix.ifxtypelength(a.atttypid, a.atttypmod) AS int) AS collength,
	CAST(NULL AS int) AS colmin, CAST(NULL AS int) AS colmax,
	CAST(CASE WHEN y.typtype IN ('c', 'e') THEN y.oid ELSE 0 END AS int) AS extended_id,
	0 AS seclabelid, 0 AS colattr
FROM pg_attribute a JOIN informix.systables t ON t.tabid = CAST(a.attrelid AS int)
	JOIN pg_type y ON y.oid = a.atttypid
	LEFT JOIN pg_attrdef d ON d.adrelid = a.attrelid AND d.adnum = a.attnum
WHERE a.attnum > 0 AND NOT a.attisdropped;

-- A view's text, as CREATE VIEW gave it (one piece).
CREATE OR REPLACE VIEW informix.sysviews AS
SELECT CAST(c.oid AS int) AS tabid, CAST(0 AS smallint) AS seqno,
	CAST('create view "' || n.nspname || '".' || c.relname || ' as ' || rtrim(pg_get_viewdef(c.oid), ';') AS varchar) AS viewtext
FROM pg_class c JOIN pg_namespace n ON n.oid = c.relnamespace
WHERE c.relkind IN ('v', 'm') AND n.nspname NOT IN ('pg_catalog', 'information_schema');

-- Indexes and constraints ---------------------------------------------------------------------------
-- An index's columns as part1..part16 (negative when descending); a foreign key shows as the
-- index Informix keeps for it, named as the constraint.
CREATE OR REPLACE VIEW informix.sysindexes AS
WITH k AS (
	SELECT CAST(ic.relname AS varchar(128)) AS idxname, CAST(n.nspname AS varchar(32)) AS owner, CAST(i.indrelid AS int) AS tabid,
		CAST(CASE WHEN i.indisunique THEN 'U' ELSE 'D' END AS char(1)) AS idxtype,
		CAST(CASE WHEN i.indisclustered THEN 'C' ELSE '' END AS char(1)) AS clustered,
		ARRAY(SELECT CAST(CASE WHEN (i.indoption[s] & 1) = 1 THEN -i.indkey[s] ELSE i.indkey[s] END AS smallint)
			FROM generate_series(0, i.indnkeyatts - 1) s ORDER BY s) AS parts
	FROM pg_index i JOIN pg_class ic ON ic.oid = i.indexrelid JOIN pg_namespace n ON n.oid = ic.relnamespace
	JOIN informix.systables t ON t.tabid = CAST(i.indrelid AS int)
	UNION ALL
	SELECT CAST(' ' || r.conname AS varchar(128)), CAST(n.nspname AS varchar(32)), CAST(r.conrelid AS int),
		CAST('D' AS char(1)), CAST('' AS char(1)), CAST(r.conkey AS smallint[])
	FROM pg_constraint r JOIN pg_namespace n ON n.oid = r.connamespace
	JOIN informix.systables t ON t.tabid = CAST(r.conrelid AS int)
	WHERE r.contype = 'f')
SELECT idxname, owner, tabid, idxtype, clustered,
	coalesce(parts[1], 0) AS part1, coalesce(parts[2], 0) AS part2, coalesce(parts[3], 0) AS part3, coalesce(parts[4], 0) AS part4,
	coalesce(parts[5], 0) AS part5, coalesce(parts[6], 0) AS part6, coalesce(parts[7], 0) AS part7, coalesce(parts[8], 0) AS part8,
	coalesce(parts[9], 0) AS part9, coalesce(parts[10], 0) AS part10, coalesce(parts[11], 0) AS part11, coalesce(parts[12], 0) AS part12,
	coalesce(parts[13], 0) AS part13, coalesce(parts[14], 0) AS part14, coalesce(parts[15], 0) AS part15, coalesce(parts[16], 0) AS part16,
	CAST(1 AS smallint) AS levels, 1 AS leaves, 1 AS nunique, 1 AS clust, CAST(NULL AS varchar(128)) AS idxflags
FROM k;

-- Primary key P, unique U, referential R and check C constraints; P, U and R name their index.
CREATE OR REPLACE VIEW informix.sysconstraints AS
SELECT CAST(r.oid AS int) AS constrid, CAST(r.conname AS varchar(128)) AS constrname, CAST(n.nspname AS varchar(32)) AS owner,
	CAST(r.conrelid AS int) AS tabid,
	CAST(CASE r.contype WHEN 'p' THEN 'P' WHEN 'u' THEN 'U' WHEN 'f' THEN 'R' ELSE 'C' END AS char(1)) AS constrtype,
	CAST(CASE r.contype WHEN 'f' THEN ' ' || r.conname WHEN 'c' THEN NULL ELSE (SELECT ic.relname FROM pg_class ic WHERE ic.oid = r.conindid) END AS varchar(128)) AS idxname,
	CAST(NULL AS char(1)) AS collation
FROM pg_constraint r JOIN pg_namespace n ON n.oid = r.connamespace
	JOIN informix.systables t ON t.tabid = CAST(r.conrelid AS int)
WHERE r.contype IN ('p', 'u', 'f', 'c');

CREATE OR REPLACE VIEW informix.syschecks AS
SELECT CAST(r.oid AS int) AS constrid, CAST('T' AS char(1)) AS type, CAST(0 AS smallint) AS seqno,
	CAST(regexp_replace(pg_get_constraintdef(r.oid), '^CHECK ', '') AS varchar) AS checktext
FROM pg_constraint r JOIN informix.systables t ON t.tabid = CAST(r.conrelid AS int)
WHERE r.contype = 'c';

-- A foreign key: the key it refers to and its rules (C cascade, N set null, R restrict).
CREATE OR REPLACE VIEW informix.sysreferences AS
SELECT CAST(r.oid AS int) AS constrid,
	CAST((SELECT min(p.oid) FROM pg_constraint p WHERE p.conrelid = r.confrelid AND p.contype IN ('p', 'u') AND p.conindid = r.conindid) AS int) AS primary,
	CAST(r.confrelid AS int) AS ptabid,
	CAST(CASE r.confupdtype WHEN 'c' THEN 'C' WHEN 'n' THEN 'N' ELSE 'R' END AS char(1)) AS updrule,
	CAST(CASE r.confdeltype WHEN 'c' THEN 'C' WHEN 'n' THEN 'N' ELSE 'R' END AS char(1)) AS delrule,
	CAST('N' AS char(1)) AS matchtype, CAST(NULL AS char(1)) AS pendant
FROM pg_constraint r JOIN informix.systables t ON t.tabid = CAST(r.conrelid AS int)
WHERE r.contype = 'f';

-- Triggers ----------------------------------------------------------------------------------------
-- Event I insert, U update, D delete; the body holds the header (D) and the action (A).
CREATE OR REPLACE VIEW informix.systriggers AS
SELECT CAST(g.oid AS int) AS trigid, CAST(g.tgname AS varchar(128)) AS trigname, CAST(t.owner AS varchar(32)) AS owner,
	CAST(g.tgrelid AS int) AS tabid,
	CAST(CASE WHEN (g.tgtype & 4) <> 0 THEN 'I' WHEN (g.tgtype & 8) <> 0 THEN 'D' ELSE 'U' END AS char(1)) AS event,
	CAST(NULL AS varchar(128)) AS old, CAST(NULL AS varchar(128)) AS new,
	CAST(CASE WHEN (g.tgtype & 64) <> 0 THEN 'I' ELSE 'B' END AS char(1)) AS mode, CAST(NULL AS char(1)) AS collation
FROM pg_trigger g JOIN informix.systables t ON t.tabid = CAST(g.tgrelid AS int)
WHERE NOT g.tgisinternal;

CREATE OR REPLACE VIEW informix.systrigbody AS
SELECT CAST(g.oid AS int) AS trigid, CAST('D' AS char(1)) AS datakey, 0 AS seqno,
	CAST(substring(pg_get_triggerdef(g.oid) FROM '^(.*) FOR EACH') AS varchar) AS data
FROM pg_trigger g WHERE NOT g.tgisinternal
UNION ALL
SELECT CAST(g.oid AS int), CAST('A' AS char(1)), 0,
	CAST(substring(pg_get_triggerdef(g.oid) FROM '(FOR EACH .*)$') AS varchar)
FROM pg_trigger g WHERE NOT g.tgisinternal;

-- Routines --------------------------------------------------------------------------------------
CREATE OR REPLACE VIEW informix.sysroutinelangs AS
SELECT langid, CAST(langname AS char(30)) AS langname, CAST(NULL AS varchar(128)) AS langinitfunc,
	CAST(NULL AS varchar(255)) AS langpath, CAST(NULL AS varchar(128)) AS langclass
FROM (VALUES (0, 'builtin'), (1, 'c'), (2, 'spl'), (3, 'java'), (4, 'client')) AS l (langid, langname);

-- The routines of the database's own schemas (mode O) and of this catalog (mode d: built in).
-- A routine that gives back no value is a procedure (isproc t).
CREATE OR REPLACE VIEW informix.sysprocedures AS
SELECT CAST(p.proname AS varchar(128)) AS procname, CAST(n.nspname AS varchar(32)) AS owner, CAST(p.oid AS int) AS procid,
	CAST(CASE WHEN n.nspname = 'informix' THEN 'd' ELSE 'O' END AS char(1)) AS mode,
	0 AS retsize, 0 AS symsize, 0 AS datasize, 0 AS codesize, CAST(p.pronargs AS int) AS numargs,
	CAST(CASE WHEN p.prokind = 'p' OR p.prorettype = 'void'::regtype THEN 't' ELSE 'f' END AS char(1)) AS isproc,
	CAST(p.proname AS varchar(128)) AS specificname,
	CAST(CASE WHEN l.lanname = 'c' THEN p.probin END AS varchar(255)) AS externalname,
	CAST(CASE WHEN l.lanname = 'c' THEN 'I' END AS char(1)) AS paramstyle,
	CASE l.lanname WHEN 'c' THEN 1 WHEN 'internal' THEN 0 ELSE 2 END AS langid,
	CAST(NULL AS varchar) AS paramtypes,
	CAST(CASE WHEN p.provolatile = 'v' THEN 't' ELSE 'f' END AS char(1)) AS variant,
	CAST('f' AS char(1)) AS client, CAST(CASE WHEN p.proisstrict THEN 'f' ELSE 't' END AS char(1)) AS handlesnulls,
	CAST(CASE WHEN p.proretset THEN 't' ELSE 'f' END AS char(1)) AS iterator,
	CAST(p.procost AS int) AS percallcost, CAST(NULL AS varchar(128)) AS commutator, CAST(NULL AS varchar(128)) AS negator,
	CAST(NULL AS varchar(128)) AS selfunc, CAST('f' AS char(1)) AS internal, CAST(NULL AS varchar(18)) AS class,
	CAST(NULL AS varchar(16)) AS stack, CAST(CASE WHEN p.proparallel = 's' THEN 't' ELSE 'f' END AS char(1)) AS parallelizable,
	CAST(NULL AS varchar(128)) AS costfunc, 0 AS selconst, CAST(NULL AS char(1)) AS collation, 0 AS procflags
FROM pg_proc p JOIN pg_namespace n ON n.oid = p.pronamespace JOIN pg_language l ON l.oid = p.prolang
WHERE n.nspname NOT IN ('pg_catalog', 'information_schema') AND n.nspname NOT LIKE 'pg_%';

-- The same routines under the name the tools also query them by.
CREATE OR REPLACE VIEW informix.sysroutines AS SELECT * FROM informix.sysprocedures;

-- A routine's parameters (paramattr 1 in, 2 inout, 4 out) and the values it gives back (3 columns
-- of a routine that gives back rows, 5 its one value).
CREATE OR REPLACE VIEW informix.sysproccolumns AS
WITH a AS (
	SELECT p.oid AS procid, s AS paramid,
		coalesce(p.proargnames[s], '') AS paramname,
		coalesce(p.proallargtypes[s], p.proargtypes[s - 1]) AS paramtype,
		coalesce(p.proargmodes[s], 'i') AS mode
	FROM pg_proc p JOIN informix.sysprocedures x ON x.procid = CAST(p.oid AS int),
		generate_series(1, coalesce(array_length(p.proallargtypes, 1), p.pronargs)) s
	UNION ALL
	SELECT p.oid, 0, '', p.prorettype, 'r'
	FROM pg_proc p JOIN informix.sysprocedures x ON x.procid = CAST(p.oid AS int)
	WHERE p.prorettype NOT IN ('void'::regtype, 'record'::regtype, 'trigger'::regtype) AND p.prokind = 'f'
		AND NOT coalesce('o' = ANY (p.proargmodes) OR 'b' = ANY (p.proargmodes) OR 't' = ANY (p.proargmodes), false))
SELECT CAST(procid AS int) AS procid, CAST(paramid AS int) AS paramid, CAST(paramname AS varchar(128)) AS paramname,
	CAST(informix.ifxtypecode(paramtype, -1, false) AS smallint) AS paramtype,
	CAST(informix.ifxtypelength(paramtype, -1) AS smallint) AS paramlen, 0 AS paramxid,
	CAST(CASE mode WHEN 'i' THEN 1 WHEN 'v' THEN 1 WHEN 'b' THEN 2 WHEN 'o' THEN 4 WHEN 't' THEN 3 ELSE 5 END AS smallint) AS paramattr
FROM a;

-- The types of a routine's parameters, or of the values it gives back, as its text writes them.
CREATE OR REPLACE FUNCTION informix.ifx_param_types(id int) RETURNS varchar LANGUAGE sql STABLE AS $$
SELECT coalesce(string_agg(informix.ifxtypename(coalesce(p.proallargtypes[s], p.proargtypes[s - 1]), -1), ',' ORDER BY s), '')
FROM pg_proc p, generate_series(1, coalesce(array_length(p.proallargtypes, 1), p.pronargs)) s
WHERE p.oid = CAST(id AS oid) AND coalesce(p.proargmodes[s], 'i') IN ('i', 'b', 'v') $$;

CREATE OR REPLACE FUNCTION informix.ifx_param_ids(id int) RETURNS varchar LANGUAGE sql STABLE AS $$
SELECT coalesce(string_agg(CAST(informix.ifxtypecode(coalesce(p.proallargtypes[s], p.proargtypes[s - 1]), -1, false) AS text), ',' ORDER BY s), '')
FROM pg_proc p, generate_series(1, coalesce(array_length(p.proallargtypes, 1), p.pronargs)) s
WHERE p.oid = CAST(id AS oid) AND coalesce(p.proargmodes[s], 'i') IN ('i', 'b', 'v') $$;

CREATE OR REPLACE FUNCTION informix.ifx_ret_types(id int) RETURNS varchar LANGUAGE sql STABLE AS $$
SELECT coalesce(string_agg(informix.ifxtypename(c.paramtype_oid, -1), ',' ORDER BY c.paramid), '')
FROM (SELECT s AS paramid, p.proallargtypes[s] AS paramtype_oid FROM pg_proc p, generate_series(1, coalesce(array_length(p.proallargtypes, 1), 0)) s
		WHERE p.oid = CAST(id AS oid) AND p.proargmodes[s] IN ('o', 't')
	UNION ALL
	SELECT 0, p.prorettype FROM pg_proc p
		WHERE p.oid = CAST(id AS oid) AND p.prokind = 'f' AND p.prorettype NOT IN ('void'::regtype, 'record'::regtype, 'trigger'::regtype)) c $$;

CREATE OR REPLACE FUNCTION informix.ifx_ret_ids(id int) RETURNS varchar LANGUAGE sql STABLE AS $$
SELECT coalesce(string_agg(CAST(informix.ifxtypecode(c.paramtype_oid, -1, false) AS text), ',' ORDER BY c.paramid), '')
FROM (SELECT s AS paramid, p.proallargtypes[s] AS paramtype_oid FROM pg_proc p, generate_series(1, coalesce(array_length(p.proallargtypes, 1), 0)) s
		WHERE p.oid = CAST(id AS oid) AND p.proargmodes[s] IN ('o', 't')
	UNION ALL
	SELECT 0, p.prorettype FROM pg_proc p
		WHERE p.oid = CAST(id AS oid) AND p.prokind = 'f' AND p.prorettype NOT IN ('void'::regtype, 'record'::regtype, 'trigger'::regtype)) c $$;

-- A routine's pieces: its text in Informix's form (T: CREATE PROCEDURE|FUNCTION owner.name(params)
-- [RETURNING types] ... END PROCEDURE|FUNCTION) and its documentation (D).
CREATE OR REPLACE VIEW informix.sysprocbody AS
SELECT x.procid, CAST('T' AS char(1)) AS datakey, 0 AS seqno,
	CAST('create ' || CASE x.isproc WHEN 't' THEN 'procedure' ELSE 'function' END || ' "' || x.owner || '".' || x.procname || '('
		|| coalesce((SELECT string_agg(CASE coalesce(p.proargmodes[s], 'i') WHEN 'o' THEN 'out ' WHEN 'b' THEN 'inout ' ELSE '' END
				|| coalesce(nullif(p.proargnames[s], ''), 'p' || s) || ' ' || informix.ifxtypename(coalesce(p.proallargtypes[s], p.proargtypes[s - 1]), -1), ', ' ORDER BY s)
			FROM generate_series(1, coalesce(array_length(p.proallargtypes, 1), p.pronargs)) s
			WHERE coalesce(p.proargmodes[s], 'i') <> 't'), '') || ')'
		|| CASE WHEN informix.ifx_ret_types(x.procid) <> '' AND NOT coalesce('o' = ANY (p.proargmodes) OR 'b' = ANY (p.proargmodes), false)
			THEN E'\n returning ' || replace(informix.ifx_ret_types(x.procid), ',', ', ') ELSE '' END || E';\n'
		|| trim(both E'\n' FROM p.prosrc) || E'\nend ' || CASE x.isproc WHEN 't' THEN 'procedure' ELSE 'function' END AS varchar) AS data
FROM informix.sysprocedures x JOIN pg_proc p ON p.oid = CAST(x.procid AS oid)
UNION ALL
SELECT x.procid, CAST('D' AS char(1)), 0, CAST(obj_description(CAST(x.procid AS oid), 'pg_proc') AS varchar)
FROM informix.sysprocedures x WHERE obj_description(CAST(x.procid AS oid), 'pg_proc') IS NOT NULL;

-- Users and privileges ----------------------------------------------------------------------------
-- Users (D the database's owner, C others) and roles (G).
CREATE OR REPLACE VIEW informix.sysusers AS
SELECT CAST(r.rolname AS varchar(32)) AS username,
	CAST(CASE WHEN NOT r.rolcanlogin THEN 'G' WHEN r.oid = (SELECT d.datdba FROM pg_database d WHERE d.datname = current_database()) THEN 'D' ELSE 'C' END AS char(1)) AS usertype,
	CAST(5 AS smallint) AS priority, CAST(NULL AS char(16)) AS password, CAST(NULL AS varchar(32)) AS defrole
FROM pg_roles r WHERE r.rolname NOT LIKE 'pg\_%';

-- A grantee's privileges on a table as Informix writes them: s u * i d x a r n, upper case when it
-- may grant them, - when not held.
CREATE OR REPLACE VIEW informix.systabauth AS
WITH g AS (
	SELECT c.oid, c.relowner, a.grantor, a.grantee, a.privilege_type, a.is_grantable
	FROM pg_class c JOIN informix.systables t ON t.tabid = CAST(c.oid AS int),
		aclexplode(coalesce(c.relacl, acldefault('r', c.relowner))) a)
SELECT CAST(CASE WHEN g.grantor = 0 THEN 'public' ELSE pg_get_userbyid(g.grantor) END AS varchar(32)) AS grantor,
	CAST(CASE WHEN g.grantee = 0 THEN 'public' ELSE pg_get_userbyid(g.grantee) END AS varchar(32)) AS grantee,
	CAST(g.oid AS int) AS tabid,
	CAST(max(CASE WHEN privilege_type = 'SELECT' THEN CASE WHEN is_grantable THEN 'S' ELSE 's' END ELSE '-' END)
		|| max(CASE WHEN privilege_type = 'UPDATE' THEN CASE WHEN is_grantable THEN 'U' ELSE 'u' END ELSE '-' END)
		|| '-'
		|| max(CASE WHEN privilege_type = 'INSERT' THEN CASE WHEN is_grantable THEN 'I' ELSE 'i' END ELSE '-' END)
		|| max(CASE WHEN privilege_type = 'DELETE' THEN CASE WHEN is_grantable THEN 'D' ELSE 'd' END ELSE '-' END)
		|| CASE WHEN g.grantee = g.relowner THEN 'X' ELSE '-' END
		|| CASE WHEN g.grantee = g.relowner THEN 'A' ELSE '-' END
		|| max(CASE WHEN privilege_type = 'REFERENCES' THEN CASE WHEN is_grantable THEN 'R' ELSE 'r' END ELSE '-' END)
		|| '-' AS char(9)) AS tabauth
FROM g GROUP BY g.oid, g.relowner, g.grantor, g.grantee;

-- Execute (e, E when it may grant it) on a routine.
CREATE OR REPLACE VIEW informix.sysprocauth AS
SELECT CAST(CASE WHEN a.grantor = 0 THEN 'public' ELSE pg_get_userbyid(a.grantor) END AS varchar(32)) AS grantor,
	CAST(CASE WHEN a.grantee = 0 THEN 'public' ELSE pg_get_userbyid(a.grantee) END AS varchar(32)) AS grantee,
	CAST(p.oid AS int) AS procid, CAST(CASE WHEN a.is_grantable THEN 'E' ELSE 'e' END AS char(1)) AS procauth
FROM pg_proc p JOIN informix.sysprocedures x ON x.procid = CAST(p.oid AS int),
	aclexplode(coalesce(p.proacl, acldefault('f', p.proowner))) a
WHERE a.privilege_type = 'EXECUTE' AND a.grantee <> p.proowner; -- the owner's own right is no grant

-- Roles granted to users.
CREATE OR REPLACE VIEW informix.sysroleauth AS
SELECT CAST(r.rolname AS varchar(32)) AS rolename, CAST(u.rolname AS varchar(32)) AS grantee,
	CAST(CASE WHEN m.admin_option THEN 'y' ELSE 'n' END AS char(1)) AS is_grantable
FROM pg_auth_members m JOIN pg_roles r ON r.oid = m.roleid JOIN pg_roles u ON u.oid = m.member
WHERE r.rolname NOT LIKE 'pg\_%' AND u.rolname NOT LIKE 'pg\_%';

CREATE OR REPLACE VIEW informix.sysfragauth AS
SELECT CAST(NULL AS varchar(32)) AS grantor, CAST(NULL AS varchar(32)) AS grantee, 0 AS tabid,
	CAST(NULL AS varchar(128)) AS fragment, CAST(NULL AS char(6)) AS fragauth WHERE false;

CREATE OR REPLACE VIEW informix.syslangauth AS
SELECT CAST(NULL AS varchar(32)) AS grantor, CAST(NULL AS varchar(32)) AS grantee, 0 AS langid, CAST(NULL AS char(1)) AS langauth WHERE false;

-- User-defined types (enumerations and row types), and the privileges on them.
CREATE OR REPLACE VIEW informix.sysxtdtypes AS
SELECT CAST(y.oid AS int) AS extended_id, CAST(0 AS smallint) AS domain, CAST(CASE y.typtype WHEN 'c' THEN 'R' ELSE 'D' END AS char(1)) AS mode,
	CAST(n.nspname AS varchar(32)) AS owner, CAST(y.typname AS varchar(128)) AS name,
	CAST(CASE y.typtype WHEN 'c' THEN 22 ELSE 40 END AS smallint) AS type, 0 AS source, 0 AS maxlen, 0 AS length,
	CAST('f' AS char(1)) AS byvalue, CAST('f' AS char(1)) AS cannothash, CAST(4 AS smallint) AS align, 0 AS locator
FROM pg_type y JOIN pg_namespace n ON n.oid = y.typnamespace
WHERE y.typtype IN ('e', 'c') AND n.nspname NOT IN ('pg_catalog', 'information_schema') AND n.nspname NOT LIKE 'pg_%'
	AND (y.typtype = 'e' OR (SELECT c.relkind FROM pg_class c WHERE c.oid = y.typrelid) = 'c');

CREATE OR REPLACE VIEW informix.sysxtdtypeauth AS
SELECT CAST(NULL AS varchar(32)) AS grantor, CAST(NULL AS varchar(32)) AS grantee, 0 AS type, CAST(NULL AS char(2)) AS auth WHERE false;

-- The text pieces of a view or routine add up to its whole text (SUM over character values), and
-- the built-in routine that joins two of them, which a function may be created over.
CREATE OR REPLACE AGGREGATE informix.sum(text) (SFUNC = textcat, STYPE = text);
CREATE OR REPLACE FUNCTION informix.lvarchar_concat(a text, b text) RETURNS text LANGUAGE sql IMMUTABLE AS
$$ SELECT a || b $$;

-- The server's dbspaces (its tablespaces).
CREATE OR REPLACE VIEW informix.sysdbspaces AS
SELECT CAST(s.oid AS int) AS dbsnum, CAST(s.spcname AS varchar(128)) AS name, CAST(pg_get_userbyid(s.spcowner) AS varchar(32)) AS owner,
	CAST(current_setting('block_size') AS int) AS pagesize, 1 AS fchunk, 1 AS nchunks,
	0 AS is_mirrored, 0 AS is_blobspace, 0 AS is_sbspace, 0 AS is_temp, 0 AS flags
FROM pg_tablespace s;

-- The catalog is readable by every user, and unqualified names find it after the user's own.
GRANT USAGE ON SCHEMA informix TO PUBLIC;
GRANT SELECT ON ALL TABLES IN SCHEMA informix TO PUBLIC;
DO $$ BEGIN EXECUTE format('ALTER DATABASE %I SET search_path = "$user", public, informix', current_database()); END $$;
