-- Stand-in for what the DB2 servers keep of routines made through the stand-in provider from DB2's
-- SQL routine statements (StandIn/SqlRoutine.cs), and the lookups its other DB2 statements map to
-- (DROP/GRANT/REVOKE/COMMENT ON SPECIFIC, COMMENT ON PROCEDURE/FUNCTION name(types), COMMENT ON TABLE
-- for a view, DROP and COMMENT ON TRIGGER; a trigger's function is made in SYSIBM, whose routines the
-- catalog does not list). stubs/db2-server.sh loads it into each DB2 database before that database's
-- catalog (db2catalog.sql, zoscatalog.sql, ...).
CREATE SCHEMA IF NOT EXISTS sysibm;

-- Each keeps its specific name (the SPECIFIC clause's, else SQL and the server's id), its statement as
-- written and where the body starts in it; a procedure's result sets are its refcursor parameters,
-- which the catalog shows as RESULT_SETS and not as parameters.
CREATE TABLE IF NOT EXISTS sysibm.sysroutinesource (
	routineid oid PRIMARY KEY,
	specificname varchar(128),
	text text,
	text_body_offset int);
-- An external routine (LANGUAGE CLR) also keeps its language and external name.
ALTER TABLE sysibm.sysroutinesource ADD COLUMN IF NOT EXISTS language varchar(8), ADD COLUMN IF NOT EXISTS implementation varchar(254);

CREATE OR REPLACE FUNCTION sysibm.db2specificname(r oid) RETURNS varchar LANGUAGE sql STABLE AS $$
SELECT coalesce((SELECT s.specificname FROM sysibm.sysroutinesource s WHERE s.routineid = r), 'SQL' || r) $$;

CREATE OR REPLACE FUNCTION sysibm.db2resultsets(p pg_proc) RETURNS smallint LANGUAGE sql STABLE AS $$
SELECT CAST(count(*) AS smallint) FROM unnest(coalesce(p.proallargtypes, CAST(p.proargtypes AS oid[]))) a WHERE a = 'refcursor'::regtype $$;

-- A routine's parameters as DB2 counts them: in, out and in and out, less its result sets.
CREATE OR REPLACE FUNCTION sysibm.db2parmcount(p pg_proc) RETURNS smallint LANGUAGE sql STABLE AS $$
SELECT CAST(count(*) AS smallint) FROM unnest(coalesce(p.proallargtypes, CAST(p.proargtypes AS oid[])), coalesce(p.proargmodes, array_fill(CAST('i' AS "char"), ARRAY[p.pronargs]))) a(t, m)
WHERE a.t <> 'refcursor'::regtype AND (a.m IN ('i', 'b') OR a.m = 'o' AND p.prokind = 'p') $$;

-- The length a routine's statement gives a CHAR or VARCHAR parameter or column (name CHAR(n)), or a
-- DECIMAL's precision, and a DECIMAL's scale (name DECIMAL(p, s)), which the server does not keep for
-- a routine's parameters; null when it gives none.
CREATE OR REPLACE FUNCTION sysibm.db2parmlength(text text, parm text) RETURNS int LANGUAGE sql IMMUTABLE AS $$
SELECT CAST(substring(text FROM '(?i)[(,]\s*(?:IN\s+|OUT\s+|INOUT\s+)?"?' || regexp_replace(parm, '(\W)', '\\\1', 'g')
	|| '"?\s+(?:CHAR(?:ACTER)?(?:\s+VARYING)?|VARCHAR|DEC(?:IMAL)?|NUMERIC)\s*\(\s*(\d+)') AS int) $$;
CREATE OR REPLACE FUNCTION sysibm.db2parmscale(text text, parm text) RETURNS smallint LANGUAGE sql IMMUTABLE AS $$
SELECT CAST(substring(text FROM '(?i)[(,]\s*(?:IN\s+|OUT\s+|INOUT\s+)?"?' || regexp_replace(parm, '(\W)', '\\\1', 'g')
	|| '"?\s+(?:DEC(?:IMAL)?|NUMERIC)\s*\(\s*\d+\s*,\s*(\d+)') AS smallint) $$;
-- The same of a function's result (RETURNS type(n) or RETURNS DECIMAL(p, s)).
CREATE OR REPLACE FUNCTION sysibm.db2returnslength(text text) RETURNS int LANGUAGE sql IMMUTABLE AS $$
SELECT CAST(substring(text FROM '(?i)\mRETURNS\s+(?:CHAR(?:ACTER)?(?:\s+VARYING)?|VARCHAR|DEC(?:IMAL)?|NUMERIC)\s*\(\s*(\d+)') AS int) $$;
CREATE OR REPLACE FUNCTION sysibm.db2returnsscale(text text) RETURNS smallint LANGUAGE sql IMMUTABLE AS $$
SELECT CAST(substring(text FROM '(?i)\mRETURNS\s+(?:DEC(?:IMAL)?|NUMERIC)\s*\(\s*\d+\s*,\s*(\d+)') AS smallint) $$;

-- The routine of a specific name in a schema (null: the current schema), as the server names it.
CREATE OR REPLACE FUNCTION sysibm.db2specific(rschema text, specific text) RETURNS text LANGUAGE plpgsql STABLE AS $$
DECLARE r text;
BEGIN
	SELECT CAST(CAST(p.oid AS regprocedure) AS text) INTO r FROM pg_proc p JOIN pg_namespace n ON n.oid = p.pronamespace
	WHERE n.nspname = sysibm.db2servername(coalesce(rschema, sysibm.db2name(current_schema()))) AND sysibm.db2specificname(p.oid) = specific;
	IF r IS NULL THEN
		RAISE EXCEPTION '"%.%" is an undefined name', rschema, specific USING ERRCODE = '42704';
	END IF;
	RETURN r;
END $$;

-- The routine of a name in a schema (null: the current schema), as the server names it: a procedure
-- (kind P) or function (F) whose parameter types are those given (null: any), less its result sets.
CREATE OR REPLACE FUNCTION sysibm.db2routine(rschema text, name text, kind char, types regtype[]) RETURNS text LANGUAGE plpgsql STABLE AS $$
DECLARE r text;
BEGIN
	SELECT CAST(CAST(p.oid AS regprocedure) AS text) INTO r FROM pg_proc p JOIN pg_namespace n ON n.oid = p.pronamespace
	WHERE n.nspname = sysibm.db2servername(coalesce(rschema, sysibm.db2name(current_schema()))) AND p.proname = sysibm.db2servername(name)
		AND (p.prokind = 'p') = (kind = 'P') AND (types IS NULL OR CAST(types AS oid[]) = ARRAY(SELECT a.t
			FROM unnest(coalesce(p.proallargtypes, CAST(p.proargtypes AS oid[])), coalesce(p.proargmodes, array_fill(CAST('i' AS "char"), ARRAY[p.pronargs]))) WITH ORDINALITY a(t, m, i)
			WHERE a.t <> 'refcursor'::regtype AND (a.m IN ('i', 'b') OR a.m = 'o' AND p.prokind = 'p') ORDER BY a.i));
	IF r IS NULL THEN
		RAISE EXCEPTION 'No authorized routine named "%" of type "%" having compatible arguments was found', name,
			CASE WHEN kind = 'P' THEN 'PROCEDURE' ELSE 'FUNCTION' END USING ERRCODE = '42883';
	END IF;
	RETURN r;
END $$;

-- A table, view or materialized view as COMMENT ON names it (its kind and name).
CREATE OR REPLACE FUNCTION sysibm.db2relation(relation text) RETURNS text LANGUAGE sql STABLE AS $$
SELECT CASE c.relkind WHEN 'v' THEN 'VIEW ' WHEN 'm' THEN 'MATERIALIZED VIEW ' WHEN 'f' THEN 'FOREIGN TABLE ' ELSE 'TABLE ' END
	|| CAST(CAST(c.oid AS regclass) AS text)
FROM pg_class c WHERE c.oid = CAST(relation AS regclass) $$;

-- A trigger as DB2 names it (the schema of its table, null: the current schema; its name), as the
-- server names it: name ON table.
CREATE OR REPLACE FUNCTION sysibm.db2trigger(tschema text, name text) RETURNS text LANGUAGE plpgsql STABLE AS $$
DECLARE r text;
BEGIN
	SELECT quote_ident(g.tgname) || ' ON ' || CAST(CAST(g.tgrelid AS regclass) AS text) INTO r
	FROM pg_trigger g JOIN pg_class c ON c.oid = g.tgrelid JOIN pg_namespace n ON n.oid = c.relnamespace
	WHERE NOT g.tgisinternal AND g.tgname = sysibm.db2servername(name)
		AND n.nspname = sysibm.db2servername(coalesce(tschema, sysibm.db2name(current_schema())));
	IF r IS NULL THEN
		RAISE EXCEPTION '"%.%" is an undefined name', tschema, name USING ERRCODE = '42704';
	END IF;
	RETURN r;
END $$;

-- DROP TRIGGER: drops the trigger and the function the stand-in made for it.
CREATE OR REPLACE PROCEDURE sysibm.db2droptrigger(tschema text, name text)
LANGUAGE plpgsql AS $$
DECLARE
	target text := sysibm.db2trigger(tschema, name);
	f regprocedure;
BEGIN
	SELECT CAST(g.tgfoid AS regprocedure) INTO f FROM pg_trigger g JOIN pg_proc p ON p.oid = g.tgfoid
	WHERE quote_ident(g.tgname) || ' ON ' || CAST(CAST(g.tgrelid AS regclass) AS text) = target AND p.pronamespace = CAST('sysibm' AS regnamespace);
	EXECUTE 'DROP TRIGGER ' || target;
	IF f IS NOT NULL THEN
		EXECUTE 'DROP FUNCTION ' || f;
		DELETE FROM sysibm.sysroutinesource WHERE routineid = f;
	END IF;
END $$;

-- CREATE OR REPLACE: drops the routine the statement replaces (of its specific name, else of its
-- name and number of parameters), whose parameters may change.
CREATE OR REPLACE PROCEDURE sysibm.db2replaceroutine(rschema text, name text, specific text, parms int, kind char)
LANGUAGE plpgsql AS $$
DECLARE r regprocedure;
BEGIN
	FOR r IN SELECT p.oid FROM pg_proc p JOIN pg_namespace n ON n.oid = p.pronamespace
		WHERE n.nspname = sysibm.db2servername(coalesce(rschema, sysibm.db2name(current_schema())))
			AND CASE WHEN specific IS NULL THEN p.proname = sysibm.db2servername(name) AND sysibm.db2parmcount(p) = parms
				ELSE sysibm.db2specificname(p.oid) = specific END LOOP
		EXECUTE CASE WHEN kind = 'P' THEN 'DROP PROCEDURE ' ELSE 'DROP FUNCTION ' END || r;
		DELETE FROM sysibm.sysroutinesource WHERE routineid = r;
	END LOOP;
END $$;

-- Records a routine just made: its signature as the server names it, specific name, statement,
-- where its body starts.
CREATE OR REPLACE PROCEDURE sysibm.db2routinesource(signature text, specific text, text text, body int, version text)
LANGUAGE plpgsql AS $$
BEGIN
	INSERT INTO sysibm.sysroutinesource (routineid, specificname, text, text_body_offset)
	VALUES (CAST(signature AS regprocedure), specific, text, body)
	ON CONFLICT (routineid) DO UPDATE SET specificname = EXCLUDED.specificname, text = EXCLUDED.text, text_body_offset = EXCLUDED.text_body_offset;
END $$;
-- The call of an external routine whose code the server cannot load (LANGUAGE CLR: it runs no .NET
-- code) fails as DB2's does (SQL0444N), naming the library (the external name's assembly) and the
-- function (class!method).
CREATE OR REPLACE FUNCTION sysibm.db2external(routine regprocedure) RETURNS void LANGUAGE plpgsql AS $$
DECLARE implementation text := (SELECT s.implementation FROM sysibm.sysroutinesource s WHERE s.routineid = routine);
BEGIN
	RAISE EXCEPTION 'Routine "%" (specific name "%") is implemented with code in library or path "%", function "%" which cannot be accessed.',
		(SELECT sysibm.db2name(p.proname) FROM pg_proc p WHERE p.oid = routine), sysibm.db2specificname(routine),
		substring(implementation FROM '^(.*):[^:]*$'), substring(implementation FROM '([^:]*)$') USING ERRCODE = '42724';
END $$;
GRANT INSERT, UPDATE, DELETE ON sysibm.sysroutinesource TO PUBLIC;
GRANT CREATE ON SCHEMA sysibm TO PUBLIC;
GRANT EXECUTE ON ALL PROCEDURES IN SCHEMA sysibm TO PUBLIC;
