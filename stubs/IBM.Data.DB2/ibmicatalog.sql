-- Stand-in for the catalog of DB2 for IBM i: the QSYS2 views and the SYSIBM ODBC-style views the
-- add-in's IBM i classes (IBM.Data.Tools/Provider/DB2/iSeries) read, over PostgreSQL's catalog,
-- with the columns those classes name. stubs/db2-server.sh loads it, after db2platforms.sql, into the
-- IBM i database (SAMPLE_I), which a connection whose ServerType setting is AS or DB2AS400 works on.
-- As on IBM i, where QSYS2 is in the library list, a catalog view named without its schema is found.
CREATE SCHEMA IF NOT EXISTS qsys2;
DO $$ BEGIN
	EXECUTE format('ALTER DATABASE %I SET search_path TO "$user", public, qsys2', current_database());
END $$;

-- IBM i's name of a type (DATA_TYPE).
CREATE OR REPLACE FUNCTION qsys2.ibmitypename(t oid) RETURNS varchar LANGUAGE sql STABLE AS $$
SELECT CAST(CASE y.typname
	WHEN 'int2' THEN 'SMALLINT' WHEN 'int4' THEN 'INTEGER' WHEN 'int8' THEN 'BIGINT'
	WHEN 'float4' THEN 'REAL' WHEN 'float8' THEN 'DOUBLE' WHEN 'numeric' THEN 'DECIMAL'
	WHEN 'varchar' THEN 'VARCHAR' WHEN 'bpchar' THEN 'CHAR' WHEN 'text' THEN 'CLOB'
	WHEN 'bytea' THEN 'BLOB' WHEN 'date' THEN 'DATE' WHEN 'time' THEN 'TIME'
	WHEN 'timestamp' THEN 'TIMESTMP' WHEN 'bool' THEN 'BOOLEAN' WHEN 'xml' THEN 'XML'
	ELSE sysibm.db2name(y.typname) END AS varchar(128))
FROM pg_type y WHERE y.oid = t $$;
-- The ODBC type number of a type (SQLCOLUMNS.DATA_TYPE): -2 binary, -4 long binary for BLOB.
CREATE OR REPLACE FUNCTION qsys2.odbctype(t oid) RETURNS smallint LANGUAGE sql STABLE AS $$
SELECT CAST(CASE y.typname
	WHEN 'int2' THEN 5 WHEN 'int4' THEN 4 WHEN 'int8' THEN -5 WHEN 'float4' THEN 7 WHEN 'float8' THEN 8
	WHEN 'numeric' THEN 3 WHEN 'varchar' THEN 12 WHEN 'bpchar' THEN 1 WHEN 'text' THEN -99
	WHEN 'bytea' THEN -98 WHEN 'date' THEN 91 WHEN 'time' THEN 92 WHEN 'timestamp' THEN 93 WHEN 'bool' THEN 16
	ELSE 1111 END AS smallint)
FROM pg_type y WHERE y.oid = t $$;

-- A routine's specific name: its SPECIFIC clause's, else its name, unless the schema has more routines
-- of that name. DROP/COMMENT/GRANT SPECIFIC (db2routines.sql's db2specific) take it here.
CREATE OR REPLACE FUNCTION qsys2.specificname(r oid) RETURNS varchar LANGUAGE sql STABLE AS $$
SELECT CAST(coalesce((SELECT s.specificname FROM sysibm.sysroutinesource s WHERE s.routineid = p.oid),
	CASE WHEN (SELECT count(*) FROM pg_proc q WHERE q.proname = p.proname AND q.pronamespace = p.pronamespace) > 1
	THEN sysibm.db2name(p.proname) || p.oid ELSE sysibm.db2name(p.proname) END) AS varchar(128))
FROM pg_proc p WHERE p.oid = r $$;
CREATE OR REPLACE FUNCTION sysibm.db2specificname(r oid) RETURNS varchar LANGUAGE sql STABLE AS $$
SELECT qsys2.specificname(r) $$;

-- Schemas, tables, views, columns ------------------------------------------------------------------
CREATE OR REPLACE VIEW sysibm.schemata AS
SELECT sysibm.db2name(n.nspname) AS schema_name, sysibm.db2name(pg_get_userbyid(n.nspowner)) AS schema_owner
FROM pg_namespace n
WHERE n.nspname NOT IN ('pg_catalog', 'information_schema', 'pg_toast') AND n.nspname NOT LIKE 'pg_temp%' AND n.nspname NOT LIKE 'pg_toast_temp%';

-- TABLE_TYPE (and TYPE): T table, V view, M materialized query table.
CREATE OR REPLACE VIEW qsys2.systables AS
SELECT sysibm.db2name(n.nspname) AS table_schema, sysibm.db2name(c.relname) AS table_name,
	sysibm.db2name(pg_get_userbyid(c.relowner)) AS table_owner,
	CAST(CASE c.relkind WHEN 'v' THEN 'V' WHEN 'm' THEN 'M' ELSE 'T' END AS char(1)) AS table_type,
	CAST(CASE c.relkind WHEN 'v' THEN 'V' WHEN 'm' THEN 'M' ELSE 'T' END AS char(1)) AS type,
	CAST(c.relnatts AS int) AS column_count,
	CAST(obj_description(c.oid, 'pg_class') AS varchar(50)) AS table_text,
	CAST(obj_description(c.oid, 'pg_class') AS varchar(2000)) AS long_comment
FROM pg_class c JOIN pg_namespace n ON n.oid = c.relnamespace
WHERE c.relkind IN ('r', 'p', 'v', 'm')
	AND n.nspname NOT IN ('pg_catalog', 'information_schema', 'pg_toast') AND n.nspname NOT LIKE 'pg_temp%';

CREATE OR REPLACE VIEW qsys2.sysviews AS
SELECT sysibm.db2name(n.nspname) AS table_schema, sysibm.db2name(c.relname) AS table_name,
	CAST('N' AS char(1)) AS check_option,
	CAST('CREATE VIEW ' || sysibm.db2name(n.nspname) || '.' || sysibm.db2name(c.relname) || ' AS ' || pg_get_viewdef(c.oid) AS text) AS view_definition
FROM pg_class c JOIN pg_namespace n ON n.oid = c.relnamespace
WHERE c.relkind IN ('v', 'm') AND n.nspname NOT IN ('pg_catalog', 'information_schema');

-- HAS_DEFAULT: Y a default, I identity, N none; IS_IDENTITY YES or NO; IDENTITY_GENERATION ALWAYS or BY DEFAULT.
CREATE OR REPLACE VIEW qsys2.syscolumns AS
SELECT sysibm.db2name(n.nspname) AS table_schema, sysibm.db2name(c.relname) AS table_name,
	sysibm.db2name(pg_get_userbyid(c.relowner)) AS table_owner, sysibm.db2name(a.attname) AS column_name,
	CAST(a.attnum AS int) AS ordinal_position, qsys2.ibmitypename(a.atttypid) AS data_type,
	sysibm.db2length(a.atttypid, a.atttypmod) AS length, CAST(sysibm.db2scale(a.atttypid, a.atttypmod) AS int) AS numeric_scale,
	CAST(CASE WHEN y.typtype = 'd' THEN sysibm.db2name(yn.nspname) END AS varchar(128)) AS user_defined_type_schema,
	CAST(CASE WHEN y.typtype = 'd' THEN sysibm.db2name(y.typname) END AS varchar(128)) AS user_defined_type_name,
	CAST(CASE WHEN a.attnotnull THEN 'N' ELSE 'Y' END AS char(1)) AS is_nullable,
	CAST(CASE WHEN a.attidentity <> '' THEN 'I' WHEN d.adbin IS NOT NULL THEN 'Y' ELSE 'N' END AS char(1)) AS has_default,
	CAST(CASE WHEN a.attidentity = '' THEN pg_get_expr(d.adbin, d.adrelid) END AS varchar(2000)) AS column_default,
	CAST(CASE WHEN a.attidentity <> '' THEN 'YES' ELSE 'NO' END AS varchar(3)) AS is_identity,
	CAST(CASE a.attidentity WHEN 'a' THEN 'ALWAYS' WHEN 'd' THEN 'BY DEFAULT' END AS varchar(10)) AS identity_generation,
	CAST(s.seqstart AS numeric(31)) AS identity_start, CAST(s.seqincrement AS numeric(31)) AS identity_increment,
	CAST(s.seqcache AS numeric(31)) AS identity_cache,
	CAST(col_description(c.oid, a.attnum) AS varchar(2000)) AS long_comment
FROM pg_attribute a JOIN pg_class c ON c.oid = a.attrelid JOIN pg_namespace n ON n.oid = c.relnamespace
	JOIN pg_type y ON y.oid = a.atttypid JOIN pg_namespace yn ON yn.oid = y.typnamespace
	LEFT JOIN pg_attrdef d ON d.adrelid = a.attrelid AND d.adnum = a.attnum
	LEFT JOIN pg_sequence s ON s.seqrelid = pg_get_serial_sequence(quote_ident(n.nspname) || '.' || quote_ident(c.relname), a.attname)::regclass
WHERE a.attnum > 0 AND NOT a.attisdropped AND c.relkind IN ('r', 'p', 'v', 'm')
	AND n.nspname NOT IN ('pg_catalog', 'information_schema', 'pg_toast') AND n.nspname NOT LIKE 'pg_temp%';

-- User-defined (distinct) types; MAXIMUM_CARDINALITY is for array types, which the server has none of.
CREATE OR REPLACE VIEW qsys2.systypes AS
SELECT sysibm.db2name(n.nspname) AS user_defined_type_schema, sysibm.db2name(y.typname) AS user_defined_type_name,
	qsys2.ibmitypename(y.typbasetype) AS source_type, sysibm.db2length(y.typbasetype, y.typtypmod) AS length,
	CAST(sysibm.db2scale(y.typbasetype, y.typtypmod) AS int) AS numeric_scale, CAST(NULL AS bigint) AS maximum_cardinality
FROM pg_type y JOIN pg_namespace n ON n.oid = y.typnamespace
WHERE y.typtype = 'd' AND n.nspname NOT IN ('pg_catalog', 'information_schema');

CREATE OR REPLACE VIEW sysibm.sqlcolumns AS
SELECT sysibm.db2name(n.nspname) AS table_schem, sysibm.db2name(c.relname) AS table_name, sysibm.db2name(a.attname) AS column_name,
	qsys2.odbctype(a.atttypid) AS data_type, qsys2.ibmitypename(a.atttypid) AS type_name, CAST(a.attnum AS int) AS ordinal_position
FROM pg_attribute a JOIN pg_class c ON c.oid = a.attrelid JOIN pg_namespace n ON n.oid = c.relnamespace
WHERE a.attnum > 0 AND NOT a.attisdropped AND c.relkind IN ('r', 'p', 'v', 'm')
	AND n.nspname NOT IN ('pg_catalog', 'information_schema', 'pg_toast') AND n.nspname NOT LIKE 'pg_temp%';

-- Indexes: IS_UNIQUE U unique, D duplicates allowed; ORDERING A ascending, D descending.
CREATE OR REPLACE VIEW qsys2.sysindexes AS
SELECT sysibm.db2name(ni.nspname) AS index_schema, sysibm.db2name(ic.relname) AS index_name,
	sysibm.db2name(nt.nspname) AS table_schema, sysibm.db2name(tc.relname) AS table_name,
	CAST(CASE WHEN x.indisunique THEN 'U' ELSE 'D' END AS char(1)) AS is_unique,
	CAST(obj_description(ic.oid, 'pg_class') AS varchar(2000)) AS long_comment
FROM pg_index x JOIN pg_class ic ON ic.oid = x.indexrelid JOIN pg_namespace ni ON ni.oid = ic.relnamespace
	JOIN pg_class tc ON tc.oid = x.indrelid JOIN pg_namespace nt ON nt.oid = tc.relnamespace
WHERE nt.nspname NOT IN ('pg_catalog', 'information_schema', 'pg_toast') AND nt.nspname NOT LIKE 'pg_temp%';
CREATE OR REPLACE VIEW qsys2.syskeys AS
SELECT sysibm.db2name(ni.nspname) AS index_schema, sysibm.db2name(ic.relname) AS index_name, sysibm.db2name(a.attname) AS column_name,
	CAST(k.j + 1 AS int) AS ordinal_position,
	CAST(CASE WHEN (x.indoption[k.j] & 1) = 1 THEN 'D' ELSE 'A' END AS char(1)) AS ordering
FROM pg_index x JOIN pg_class ic ON ic.oid = x.indexrelid JOIN pg_namespace ni ON ni.oid = ic.relnamespace
	CROSS JOIN LATERAL generate_subscripts(x.indkey, 1) AS k(j)
	JOIN pg_attribute a ON a.attrelid = x.indrelid AND a.attnum = x.indkey[k.j]
WHERE k.j < x.indnkeyatts AND ni.nspname NOT IN ('pg_catalog', 'information_schema', 'pg_toast');

-- Constraints: CONSTRAINT_TYPE PRIMARY KEY, UNIQUE, FOREIGN KEY, CHECK; the columns of each (SYSCSTCOL)
-- and of the keys (SYSKEYCST), the conditions of checks (SYSCHKCST).
CREATE OR REPLACE VIEW qsys2.syscst AS
SELECT sysibm.db2name(n.nspname) AS constraint_schema, sysibm.db2name(k.conname) AS constraint_name,
	CAST(CASE k.contype WHEN 'p' THEN 'PRIMARY KEY' WHEN 'u' THEN 'UNIQUE' WHEN 'f' THEN 'FOREIGN KEY' ELSE 'CHECK' END AS varchar(11)) AS constraint_type,
	sysibm.db2name(n.nspname) AS table_schema, sysibm.db2name(c.relname) AS table_name
FROM pg_constraint k JOIN pg_class c ON c.oid = k.conrelid JOIN pg_namespace n ON n.oid = c.relnamespace
WHERE k.contype IN ('p', 'u', 'f', 'c') AND n.nspname NOT IN ('pg_catalog', 'information_schema');
CREATE OR REPLACE VIEW qsys2.syscstcol AS
SELECT sysibm.db2name(n.nspname) AS constraint_schema, sysibm.db2name(k.conname) AS constraint_name,
	sysibm.db2name(n.nspname) AS table_schema, sysibm.db2name(c.relname) AS table_name, sysibm.db2name(a.attname) AS column_name
FROM pg_constraint k JOIN pg_class c ON c.oid = k.conrelid JOIN pg_namespace n ON n.oid = c.relnamespace
	CROSS JOIN LATERAL unnest(k.conkey) AS p(attnum)
	JOIN pg_attribute a ON a.attrelid = k.conrelid AND a.attnum = p.attnum
WHERE k.contype IN ('p', 'u', 'f', 'c') AND n.nspname NOT IN ('pg_catalog', 'information_schema');
CREATE OR REPLACE VIEW qsys2.syskeycst AS
SELECT sysibm.db2name(n.nspname) AS constraint_schema, sysibm.db2name(k.conname) AS constraint_name,
	sysibm.db2name(n.nspname) AS table_schema, sysibm.db2name(c.relname) AS table_name, sysibm.db2name(a.attname) AS column_name,
	CAST(p.i AS int) AS ordinal_position
FROM pg_constraint k JOIN pg_class c ON c.oid = k.conrelid JOIN pg_namespace n ON n.oid = c.relnamespace
	CROSS JOIN LATERAL unnest(k.conkey) WITH ORDINALITY AS p(attnum, i)
	JOIN pg_attribute a ON a.attrelid = k.conrelid AND a.attnum = p.attnum
WHERE k.contype IN ('p', 'u', 'f') AND n.nspname NOT IN ('pg_catalog', 'information_schema');
CREATE OR REPLACE VIEW qsys2.syschkcst AS
SELECT sysibm.db2name(n.nspname) AS constraint_schema, sysibm.db2name(k.conname) AS constraint_name,
	CAST(regexp_replace(pg_get_constraintdef(k.oid), '^CHECK \((.*)\)$', '\1') AS varchar(2000)) AS check_clause
FROM pg_constraint k JOIN pg_class c ON c.oid = k.conrelid JOIN pg_namespace n ON n.oid = c.relnamespace
WHERE k.contype = 'c' AND n.nspname NOT IN ('pg_catalog', 'information_schema');

-- Keys as ODBC lists them; DELETE_RULE and UPDATE_RULE 0 cascade, 1 restrict, 2 set null, 3 no action.
CREATE OR REPLACE VIEW sysibm.sqlprimarykeys AS
SELECT sysibm.db2name(n.nspname) AS table_schem, sysibm.db2name(c.relname) AS table_name, sysibm.db2name(a.attname) AS column_name,
	CAST(p.i AS smallint) AS key_seq, sysibm.db2name(k.conname) AS pk_name
FROM pg_constraint k JOIN pg_class c ON c.oid = k.conrelid JOIN pg_namespace n ON n.oid = c.relnamespace
	CROSS JOIN LATERAL unnest(k.conkey) WITH ORDINALITY AS p(attnum, i)
	JOIN pg_attribute a ON a.attrelid = k.conrelid AND a.attnum = p.attnum
WHERE k.contype = 'p' AND n.nspname NOT IN ('pg_catalog', 'information_schema');
CREATE OR REPLACE VIEW sysibm.sqlforeignkeys AS
SELECT sysibm.db2name(rn.nspname) AS pktable_schem, sysibm.db2name(rc.relname) AS pktable_name, sysibm.db2name(ra.attname) AS pkcolumn_name,
	sysibm.db2name(n.nspname) AS fktable_schem, sysibm.db2name(c.relname) AS fktable_name, sysibm.db2name(a.attname) AS fkcolumn_name,
	CAST(p.i AS smallint) AS key_seq,
	CAST(CASE k.confupdtype WHEN 'c' THEN 0 WHEN 'r' THEN 1 WHEN 'n' THEN 2 ELSE 3 END AS smallint) AS update_rule,
	CAST(CASE k.confdeltype WHEN 'c' THEN 0 WHEN 'r' THEN 1 WHEN 'n' THEN 2 ELSE 3 END AS smallint) AS delete_rule,
	sysibm.db2name(k.conname) AS fk_name
FROM pg_constraint k JOIN pg_class c ON c.oid = k.conrelid JOIN pg_namespace n ON n.oid = c.relnamespace
	JOIN pg_class rc ON rc.oid = k.confrelid JOIN pg_namespace rn ON rn.oid = rc.relnamespace
	CROSS JOIN LATERAL unnest(k.conkey, k.confkey) WITH ORDINALITY AS p(attnum, refattnum, i)
	JOIN pg_attribute a ON a.attrelid = k.conrelid AND a.attnum = p.attnum
	JOIN pg_attribute ra ON ra.attrelid = k.confrelid AND ra.attnum = p.refattnum
WHERE k.contype = 'f';

-- Triggers.
CREATE OR REPLACE VIEW qsys2.systriggers AS
SELECT sysibm.db2name(n.nspname) AS trigger_schema, sysibm.db2name(g.tgname) AS trigger_name,
	sysibm.db2name(n.nspname) AS event_object_schema, sysibm.db2name(c.relname) AS event_object_table,
	CAST(CASE WHEN (g.tgtype & 2) <> 0 THEN 'BEFORE' WHEN (g.tgtype & 64) <> 0 THEN 'INSTEAD OF' ELSE 'AFTER' END AS varchar(10)) AS action_timing,
	CAST(CASE WHEN (g.tgtype & 4) <> 0 THEN 'INSERT' WHEN (g.tgtype & 8) <> 0 THEN 'DELETE' ELSE 'UPDATE' END AS varchar(6)) AS event_manipulation,
	CAST(CASE WHEN (g.tgtype & 1) <> 0 THEN 'ROW' ELSE 'STATEMENT' END AS varchar(9)) AS action_orientation,
	CAST(NULL AS varchar(2000)) AS action_condition, CAST(pg_get_triggerdef(g.oid) AS text) AS action_statement,
	CAST(CASE WHEN (g.tgtype & 1) <> 0 THEN 'DB2ROW' ELSE 'DB2SQL' END AS varchar(6)) AS trigger_mode,
	CAST(NULL AS varchar(128)) AS action_reference_old_row, CAST(NULL AS varchar(128)) AS action_reference_new_row,
	CAST(g.tgoldtable AS varchar(128)) AS action_reference_old_table, CAST(g.tgnewtable AS varchar(128)) AS action_reference_new_table,
	CAST(NULL AS timestamp) AS created, CAST(obj_description(g.oid, 'pg_trigger') AS varchar(2000)) AS long_comment
FROM pg_trigger g JOIN pg_class c ON c.oid = g.tgrelid JOIN pg_namespace n ON n.oid = c.relnamespace
WHERE NOT g.tgisinternal;

-- Routines --------------------------------------------------------------------------------------------
-- The routines with their source (SYSROUTINES: ROUTINE_DEFINITION the body of the DB2 statement that
-- made the routine, db2routines.sql's SYSROUTINESOURCE), procedures (SYSPROCS; RESULT_SETS their
-- result sets, which are not parameters) and functions (SYSFUNCS), and the older layout of both
-- (SYSROUTINE). SQL_DATA_ACCESS MODIFIES or READS.
CREATE OR REPLACE VIEW qsys2.sysroutines AS
SELECT sysibm.db2name(n.nspname) AS routine_schema, sysibm.db2name(p.proname) AS routine_name,
	sysibm.db2name(n.nspname) AS specific_schema, qsys2.specificname(p.oid) AS specific_name,
	CAST(CASE WHEN p.prokind = 'p' THEN 'PROCEDURE' ELSE 'FUNCTION' END AS varchar(9)) AS routine_type,
	CAST(CASE WHEN l.lanname IN ('sql', 'plpgsql') THEN coalesce(substr(s.text, s.text_body_offset + 1), pg_get_functiondef(p.oid)) END AS text) AS routine_definition
FROM pg_proc p JOIN pg_namespace n ON n.oid = p.pronamespace JOIN pg_language l ON l.oid = p.prolang
	LEFT JOIN sysibm.sysroutinesource s ON s.routineid = p.oid
WHERE n.nspname NOT IN ('pg_catalog', 'information_schema', 'sysibm', 'qsys2') AND p.prokind IN ('f', 'p');

CREATE OR REPLACE VIEW qsys2.sysprocs AS
SELECT sysibm.db2name(n.nspname) AS routine_schema, sysibm.db2name(p.proname) AS routine_name,
	sysibm.db2name(n.nspname) AS specific_schema, qsys2.specificname(p.oid) AS specific_name,
	sysibm.db2name(pg_get_userbyid(p.proowner)) AS routine_definer,
	CAST((SELECT count(*) FROM unnest(coalesce(p.proargmodes, array_fill(CAST('i' AS "char"), ARRAY[p.pronargs]))) m WHERE m = 'i') AS int) AS in_parms,
	CAST((SELECT count(*) FROM unnest(p.proargmodes) m WHERE m = 'o') AS int) AS out_parms,
	CAST((SELECT count(*) FROM unnest(p.proargmodes, p.proallargtypes) a(m, t) WHERE a.m = 'b' AND a.t <> 'refcursor'::regtype) AS int) AS inout_parms,
	CAST(CASE WHEN p.provolatile = 'i' THEN 'YES' ELSE 'NO' END AS varchar(3)) AS is_deterministic,
	CAST(CASE WHEN l.lanname NOT IN ('sql', 'plpgsql') THEN upper(l.lanname) END AS varchar(8)) AS external_language,
	CAST(CASE WHEN l.lanname NOT IN ('sql', 'plpgsql') THEN p.prosrc END AS varchar(279)) AS external_name,
	CAST(CASE WHEN l.lanname IN ('sql', 'plpgsql') THEN NULL ELSE 'GENERAL' END AS varchar(7)) AS parameter_style,
	CAST(CASE p.provolatile WHEN 'v' THEN 'MODIFIES' ELSE 'READS' END AS varchar(8)) AS sql_data_access,
	CAST(sysibm.db2resultsets(p) AS int) AS result_sets, CAST(obj_description(p.oid, 'pg_proc') AS varchar(2000)) AS long_comment
FROM pg_proc p JOIN pg_namespace n ON n.oid = p.pronamespace JOIN pg_language l ON l.oid = p.prolang
WHERE n.nspname NOT IN ('pg_catalog', 'information_schema', 'sysibm', 'qsys2') AND p.prokind = 'p';

-- FUNCTION_ORIGIN E external, U user-defined SQL; FUNCTION_TYPE S scalar, T table.
CREATE OR REPLACE VIEW qsys2.sysfuncs AS
SELECT sysibm.db2name(n.nspname) AS routine_schema, sysibm.db2name(p.proname) AS routine_name,
	sysibm.db2name(n.nspname) AS specific_schema, qsys2.specificname(p.oid) AS specific_name,
	sysibm.db2name(pg_get_userbyid(p.proowner)) AS routine_definer,
	CAST(CASE WHEN l.lanname IN ('sql', 'plpgsql') THEN 'U' ELSE 'E' END AS char(1)) AS function_origin,
	CAST(CASE WHEN p.proretset THEN 'T' ELSE 'S' END AS char(1)) AS function_type,
	CAST(p.pronargs AS int) AS in_parms, CAST(1 AS int) AS number_of_results,
	CAST(CASE p.provolatile WHEN 'v' THEN 'MODIFIES' ELSE 'READS' END AS varchar(8)) AS sql_data_access,
	CAST(CASE WHEN l.lanname NOT IN ('sql', 'plpgsql') THEN upper(l.lanname) END AS varchar(8)) AS external_language,
	CAST(CASE WHEN l.lanname NOT IN ('sql', 'plpgsql') THEN p.prosrc END AS varchar(279)) AS external_name,
	CAST(CASE WHEN p.provolatile = 'i' THEN 'YES' ELSE 'NO' END AS varchar(3)) AS is_deterministic,
	CAST(CASE WHEN l.lanname IN ('sql', 'plpgsql') THEN NULL ELSE 'GENERAL' END AS varchar(7)) AS parameter_style,
	CAST(CASE WHEN p.proisstrict THEN 'NO' ELSE 'YES' END AS varchar(3)) AS is_null_call,
	CAST('NO' AS varchar(3)) AS final_call, CAST(0 AS int) AS scratch_pad, CAST('NO' AS varchar(3)) AS dbinfo,
	CAST(CASE WHEN p.provolatile = 'v' THEN 'YES' ELSE 'NO' END AS varchar(3)) AS external_action,
	CAST(CASE WHEN p.proparallel = 's' THEN 'YES' ELSE 'NO' END AS varchar(3)) AS parallelizable,
	CAST(obj_description(p.oid, 'pg_proc') AS varchar(2000)) AS long_comment
FROM pg_proc p JOIN pg_namespace n ON n.oid = p.pronamespace JOIN pg_language l ON l.oid = p.prolang
WHERE n.nspname NOT IN ('pg_catalog', 'information_schema', 'sysibm', 'qsys2') AND p.prokind = 'f';

CREATE OR REPLACE VIEW qsys2.sysroutine AS
SELECT routine_schema AS rtnschema, routine_name AS rtnname, specific_schema AS specschema, specific_name AS specname,
	routine_definer AS definer, CAST('PROCEDURE' AS varchar(9)) AS routine_type, in_parms, out_parms, inout_parms,
	is_deterministic AS determine, external_language, external_name, parameter_style AS parm_style,
	sql_data_access AS dataaccess, result_sets AS results, CAST('DISALLOW' AS varchar(8)) AS debug_mode,
	long_comment AS remarks
FROM qsys2.sysprocs
UNION ALL
SELECT routine_schema, routine_name, specific_schema, specific_name, routine_definer, CAST('FUNCTION' AS varchar(9)),
	in_parms, 0, 0, is_deterministic, external_language, external_name, parameter_style, sql_data_access, 0,
	CAST('DISALLOW' AS varchar(8)), long_comment
FROM qsys2.sysfuncs;

-- PARAMETER_MODE IN, OUT, INOUT; a function's result has ROW_TYPE R (ORDINAL_POSITION 0), a
-- parameter P; a CHAR, VARCHAR or DECIMAL parameter has the length, precision and scale its statement
-- declares. A procedure's result sets are none of its parameters.
CREATE OR REPLACE VIEW qsys2.sysparms AS
SELECT sysibm.db2name(n.nspname) AS specific_schema, qsys2.specificname(p.oid) AS specific_name,
	CAST(sysibm.db2name(coalesce(p.proargnames[a.i], '')) AS varchar(128)) AS parameter_name,
	CAST(a.i AS int) AS ordinal_position,
	CAST(CASE WHEN p.proargmodes IS NULL OR p.proargmodes[a.i] = 'i' THEN 'IN' WHEN p.proargmodes[a.i] = 'b' THEN 'INOUT' ELSE 'OUT' END AS varchar(5)) AS parameter_mode,
	CAST('P' AS char(1)) AS row_type,
	qsys2.ibmitypename(a.t) AS data_type,
	CAST(CASE WHEN y.typtype = 'd' THEN sysibm.db2name(yn.nspname) END AS varchar(128)) AS data_type_schema,
	CAST(CASE WHEN y.typtype = 'd' THEN sysibm.db2name(y.typname) END AS varchar(128)) AS data_type_name,
	CAST(CASE WHEN a.t IN (1042, 1043, 25, 17) THEN coalesce(CASE WHEN a.t IN (1042, 1043) THEN sysibm.db2parmlength(s.text, p.proargnames[a.i]) END, sysibm.db2length(a.t, -1)) END AS int) AS character_maximum_length,
	CAST(CASE WHEN a.t IN (21, 23, 20, 700, 701, 1700) THEN coalesce(CASE WHEN a.t = 1700 THEN sysibm.db2parmlength(s.text, p.proargnames[a.i]) END, sysibm.db2length(a.t, -1)) END AS int) AS numeric_precision,
	CAST(CASE WHEN a.t = 1700 THEN coalesce(sysibm.db2parmscale(s.text, p.proargnames[a.i]), sysibm.db2scale(a.t, -1)) END AS int) AS numeric_scale,
	CAST('Y' AS char(1)) AS is_nullable, CAST('NO' AS varchar(3)) AS as_locator,
	CAST(CASE WHEN a.t IN (1042, 1043, 25) THEN 1208 END AS int) AS ccsid
FROM pg_proc p JOIN pg_namespace n ON n.oid = p.pronamespace
	CROSS JOIN LATERAL unnest(coalesce(p.proallargtypes, CAST(p.proargtypes AS oid[]))) WITH ORDINALITY AS a(t, i)
	JOIN pg_type y ON y.oid = a.t JOIN pg_namespace yn ON yn.oid = y.typnamespace
	LEFT JOIN sysibm.sysroutinesource s ON s.routineid = p.oid
WHERE n.nspname NOT IN ('pg_catalog', 'information_schema', 'sysibm', 'qsys2') AND p.prokind IN ('f', 'p') AND a.t <> 'refcursor'::regtype;

CREATE OR REPLACE VIEW sysibm.sqlprocedurecols AS
SELECT sysibm.db2name(n.nspname) AS procedure_schem, sysibm.db2name(p.proname) AS procedure_name,
	CAST(sysibm.db2name(coalesce(p.proargnames[a.i], '')) AS varchar(128)) AS column_name,
	qsys2.odbctype(a.t) AS data_type, CAST(a.i AS int) AS ordinal_position
FROM pg_proc p JOIN pg_namespace n ON n.oid = p.pronamespace
	CROSS JOIN LATERAL unnest(coalesce(p.proallargtypes, CAST(p.proargtypes AS oid[]))) WITH ORDINALITY AS a(t, i)
WHERE n.nspname NOT IN ('pg_catalog', 'information_schema', 'sysibm', 'qsys2') AND p.prokind = 'p' AND a.t <> 'refcursor'::regtype;

-- ALTER PROCEDURE (StandIn/SqlRoutine.cs): the procedure of a name (and parameter types, null: its
-- only one), with its options alone, RESULT SETS n (null: the options have none, nothing changes), has
-- n result sets (at least its cursors WITH RETURN, as CREATE gives it) and its statement says so; with
-- REPLACE, the statement (the server's text of CREATE PROCEDURE of its new parameters, options and
-- body) makes it again. It keeps its specific name and comment.
CREATE OR REPLACE PROCEDURE qsys2.alterprocedure(rschema text, name text, types regtype[], resultsets int, statement text)
LANGUAGE plpgsql AS $$
DECLARE
	r regprocedure := CAST(sysibm.db2routine(rschema, name, 'P', types) AS regprocedure);
	p pg_proc := (SELECT x FROM pg_proc x WHERE x.oid = r);
	s sysibm.sysroutinesource := (SELECT x FROM sysibm.sysroutinesource x WHERE x.routineid = r);
	remarks text := obj_description(r, 'pg_proc');
	arguments text := regexp_replace(pg_get_function_arguments(r), '(, )?INOUT "db2\$\d+" refcursor DEFAULT NULL::refcursor', '', 'g');
	head text := left(s.text, s.text_body_offset);
	others oid[];
BEGIN
	IF statement IS NULL AND resultsets IS NULL THEN
		RETURN;
	ELSIF statement IS NULL THEN
		-- The refcursors of its cursors WITH RETURN (db2$name), then as many more (db2$n) as make n.
		FOR k IN (SELECT count(*) FROM unnest(p.proargnames) a WHERE a ~ '^db2\$\D') + 1 .. resultsets LOOP
			arguments := arguments || CASE WHEN arguments = '' THEN '' ELSE ', ' END || format('INOUT %I refcursor DEFAULT NULL', 'db2$' || k);
		END LOOP;
		statement := format('CREATE PROCEDURE %s.%I(%s) LANGUAGE plpgsql AS %L', p.pronamespace::regnamespace, p.proname, arguments, p.prosrc);
		head := CASE WHEN head ~* '\mRESULT\s+SETS\s+\d' THEN regexp_replace(head, '(\mRESULT\s+SETS\s+)\d+', '\1' || resultsets, 'i')
			ELSE regexp_replace(head, '(\s*)$', ' RESULT SETS ' || resultsets || '\1') END;
		s.text := head || substr(s.text, s.text_body_offset + 1);
		s.text_body_offset := length(head);
	END IF;
	others := ARRAY(SELECT x.oid FROM pg_proc x WHERE x.pronamespace = p.pronamespace AND x.proname = p.proname AND x.oid <> r);
	EXECUTE 'DROP PROCEDURE ' || r;
	DELETE FROM sysibm.sysroutinesource WHERE routineid = r;
	EXECUTE statement;
	SELECT x.oid INTO r FROM pg_proc x WHERE x.pronamespace = p.pronamespace AND x.proname = p.proname AND x.oid <> ALL (others);
	INSERT INTO sysibm.sysroutinesource (routineid, specificname, text, text_body_offset) VALUES (r, s.specificname, s.text, s.text_body_offset)
		ON CONFLICT (routineid) DO UPDATE SET specificname = EXCLUDED.specificname;
	EXECUTE format('COMMENT ON PROCEDURE %s IS %L', r, remarks);
END $$;

GRANT USAGE ON SCHEMA sysibm, qsys2 TO PUBLIC;
GRANT SELECT ON ALL TABLES IN SCHEMA sysibm, qsys2 TO PUBLIC;
GRANT EXECUTE ON ALL FUNCTIONS IN SCHEMA sysibm, qsys2 TO PUBLIC;
