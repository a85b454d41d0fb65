-- Stand-in for the catalog of U2 (UniVerse, UniData) as the add-in's U2 classes
-- (IBM.Data.Tools/Provider/DB2/U2) read it: the ODBC-style tables SQLTables, SQLColumns and
-- SQLSpecialColumns, and the OLEDBINFO catalog program UniVerse lists accounts, tables, columns and
-- keys with (CALL *HS.OLEDBINFO(...), which the stand-in provider runs as a query of the function
-- hs.oledbinfo). stubs/db2-server.sh loads it, after db2platforms.sql, into the U2 database
-- (SAMPLE_U2), which a connection whose ServerType setting is UNIVERSE or UNIDATA works on. The
-- catalog is found without its schema name, as on U2.
CREATE SCHEMA IF NOT EXISTS hs;
DO $$ BEGIN
	EXECUTE format('ALTER DATABASE %I SET search_path TO "$user", public, hs', current_database());
END $$;

-- U2's name of a type and its ODBC type number.
CREATE OR REPLACE FUNCTION hs.u2typename(t oid) RETURNS varchar LANGUAGE sql STABLE AS $$
SELECT CAST(CASE y.typname
	WHEN 'int2' THEN 'SMALLINT' WHEN 'int4' THEN 'INTEGER' WHEN 'int8' THEN 'INTEGER'
	WHEN 'float4' THEN 'REAL' WHEN 'float8' THEN 'DOUBLE PRECISION' WHEN 'numeric' THEN 'DECIMAL'
	WHEN 'varchar' THEN 'VARCHAR' WHEN 'bpchar' THEN 'CHAR' WHEN 'text' THEN 'VARCHAR'
	WHEN 'date' THEN 'DATE' WHEN 'time' THEN 'TIME' WHEN 'timestamp' THEN 'TIMESTAMP'
	ELSE sysibm.db2name(y.typname) END AS varchar(128))
FROM pg_type y WHERE y.oid = t $$;
CREATE OR REPLACE FUNCTION hs.odbctype(t oid) RETURNS smallint LANGUAGE sql STABLE AS $$
SELECT CAST(CASE y.typname
	WHEN 'int2' THEN 5 WHEN 'int4' THEN 4 WHEN 'int8' THEN 4 WHEN 'float4' THEN 7 WHEN 'float8' THEN 8
	WHEN 'numeric' THEN 3 WHEN 'varchar' THEN 12 WHEN 'bpchar' THEN 1 WHEN 'text' THEN 12
	WHEN 'date' THEN 91 WHEN 'time' THEN 92 WHEN 'timestamp' THEN 93 ELSE 12 END AS smallint)
FROM pg_type y WHERE y.oid = t $$;

-- TABLE_TYPE TABLE or VIEW.
CREATE OR REPLACE VIEW hs.sqltables AS
SELECT sysibm.db2name(n.nspname) AS table_owner, sysibm.db2name(c.relname) AS table_name,
	CAST(CASE WHEN c.relkind IN ('v', 'm') THEN 'VIEW' ELSE 'TABLE' END AS varchar(10)) AS table_type,
	CAST(obj_description(c.oid, 'pg_class') AS varchar(254)) AS remarks
FROM pg_class c JOIN pg_namespace n ON n.oid = c.relnamespace
WHERE c.relkind IN ('r', 'p', 'v', 'm')
	AND n.nspname NOT IN ('pg_catalog', 'information_schema', 'pg_toast', 'hs', 'sysibm') AND n.nspname NOT LIKE 'pg_temp%';

-- NULLABLE 0 not null, 1 nullable; COLUMN_POSITION from 1.
CREATE OR REPLACE VIEW hs.sqlcolumns AS
SELECT sysibm.db2name(n.nspname) AS table_owner, sysibm.db2name(c.relname) AS table_name, sysibm.db2name(a.attname) AS column_name,
	hs.odbctype(a.atttypid) AS data_type, hs.u2typename(a.atttypid) AS type_name,
	sysibm.db2length(a.atttypid, a.atttypmod) AS length, sysibm.db2scale(a.atttypid, a.atttypmod) AS scale,
	CAST(CASE WHEN a.atttypid IN (21, 23, 20, 700, 701, 1700) THEN 10 END AS smallint) AS radix,
	CAST(CASE WHEN a.attnotnull THEN 0 ELSE 1 END AS smallint) AS nullable,
	CAST(col_description(c.oid, a.attnum) AS varchar(254)) AS remarks,
	CAST(pg_get_expr(d.adbin, d.adrelid) AS varchar(254)) AS column_default,
	CASE WHEN a.atttypid IN (1042, 1043, 25) THEN sysibm.db2length(a.atttypid, a.atttypmod) END AS char_octet_length,
	CAST(a.attnum AS int) AS column_position
FROM pg_attribute a JOIN pg_class c ON c.oid = a.attrelid JOIN pg_namespace n ON n.oid = c.relnamespace
	LEFT JOIN pg_attrdef d ON d.adrelid = a.attrelid AND d.adnum = a.attnum
WHERE a.attnum > 0 AND NOT a.attisdropped AND c.relkind IN ('r', 'p', 'v', 'm')
	AND n.nspname NOT IN ('pg_catalog', 'information_schema', 'pg_toast', 'hs', 'sysibm') AND n.nspname NOT LIKE 'pg_temp%';

-- The columns that identify a row: the primary key's.
CREATE OR REPLACE VIEW hs.sqlspecialcolumns AS
SELECT sysibm.db2name(n.nspname) AS table_owner, sysibm.db2name(c.relname) AS table_name, sysibm.db2name(a.attname) AS column_name,
	CAST(p.i AS smallint) AS key_seq
FROM pg_constraint k JOIN pg_class c ON c.oid = k.conrelid JOIN pg_namespace n ON n.oid = c.relnamespace
	CROSS JOIN LATERAL unnest(k.conkey) WITH ORDINALITY AS p(attnum, i)
	JOIN pg_attribute a ON a.attrelid = k.conrelid AND a.attnum = p.attnum
WHERE k.contype = 'p' AND n.nspname NOT IN ('pg_catalog', 'information_schema', 'hs', 'sysibm');

-- UniVerse's catalog program: what ACCTS (the accounts), TABS (tables or views, by type), COLS (a
-- table's columns) or KEYS (a table's key columns) lists, in the columns of the ODBC catalog. A blank
-- or "." account and a blank name list all.
CREATE OR REPLACE FUNCTION hs.oledbinfo(what varchar, account varchar, name varchar, colname varchar, tabletype varchar,
	flag varchar, options varchar, first int, last int)
RETURNS TABLE (table_cat varchar, table_schem varchar, table_name varchar, table_type varchar, remarks varchar,
	column_name varchar, data_type smallint, type_name varchar, column_size int, decimal_digits smallint,
	nullable smallint, column_def varchar, ordinal_position int, is_nullable varchar, key_seq smallint)
LANGUAGE sql STABLE AS $$
SELECT CAST(NULL AS varchar), s.schemaname, CAST(NULL AS varchar), CAST(NULL AS varchar), CAST(NULL AS varchar),
	CAST(NULL AS varchar), CAST(NULL AS smallint), CAST(NULL AS varchar), CAST(NULL AS int), CAST(NULL AS smallint),
	CAST(NULL AS smallint), CAST(NULL AS varchar), CAST(NULL AS int), CAST(NULL AS varchar), CAST(NULL AS smallint)
FROM (SELECT DISTINCT table_owner AS schemaname FROM hs.sqltables) s WHERE upper(what) = 'ACCTS'
UNION ALL
SELECT NULL, t.table_owner, t.table_name, t.table_type, t.remarks, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL
FROM hs.sqltables t
WHERE upper(what) = 'TABS' AND (coalesce(account, '') IN ('', '.') OR t.table_owner = account)
	AND (coalesce(name, '') = '' OR t.table_name = name) AND (coalesce(tabletype, '') = '' OR t.table_type = upper(tabletype))
UNION ALL
SELECT NULL, c.table_owner, c.table_name, NULL, c.remarks, c.column_name, c.data_type, c.type_name, c.length, c.scale,
	c.nullable, c.column_default, c.column_position, CAST(CASE c.nullable WHEN 0 THEN 'NO' ELSE 'YES' END AS varchar), NULL
FROM hs.sqlcolumns c
WHERE upper(what) = 'COLS' AND (coalesce(account, '') IN ('', '.') OR c.table_owner = account) AND c.table_name = name
UNION ALL
SELECT NULL, k.table_owner, k.table_name, NULL, NULL, k.column_name, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, k.key_seq
FROM hs.sqlspecialcolumns k
WHERE upper(what) = 'KEYS' AND (coalesce(account, '') IN ('', '.') OR k.table_owner = account) AND k.table_name = name
$$;

-- UniVerse's map of the globally cataloged programs (the server's procedures), which the verb
-- MAKE.MAP.FILE makes: as a view it is always made, so the verb has nothing left to do.
CREATE OR REPLACE VIEW hs."&map&" AS
SELECT sysibm.db2name(p.proname) AS name, sysibm.db2name(n.nspname) AS who, CAST(0 AS int) AS var,
	CAST(p.pronargs AS int) AS args, CAST(0 AS int) AS constants
FROM pg_proc p JOIN pg_namespace n ON n.oid = p.pronamespace
WHERE p.prokind = 'p' AND n.nspname NOT IN ('pg_catalog', 'information_schema', 'hs', 'sysibm');
CREATE OR REPLACE PROCEDURE hs."make.map.file"() LANGUAGE sql AS 'SELECT 1';

-- The account's VOC file: a file (F) entry for each table; its programs are all in the map
-- (globally cataloged), so it has no cataloged-program (V, B, BN) entries.
CREATE OR REPLACE VIEW hs.voc AS
SELECT table_name AS name, CAST('F' AS varchar(4)) AS type, CAST(table_name AS varchar) AS f3,
	CAST(NULL AS varchar) AS f4, table_name AS "cat.name"
FROM hs.sqltables WHERE table_type = 'TABLE';

GRANT USAGE ON SCHEMA sysibm, hs TO PUBLIC;
GRANT SELECT ON ALL TABLES IN SCHEMA sysibm, hs TO PUBLIC;
GRANT EXECUTE ON ALL FUNCTIONS IN SCHEMA sysibm, hs TO PUBLIC;
