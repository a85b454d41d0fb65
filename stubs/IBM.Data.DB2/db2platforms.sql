-- Stand-in for what the DB2 servers other than DB2 for Linux/Unix/Windows (z/OS, IBM i, U2) have in
-- common on the stand-in server: the name mapping the stand-in provider's SQL mapping calls
-- (StandIn/SqlText.cs), the single-row table and the server level the connection reads its version
-- from. stubs/db2-server.sh loads it into each platform's database before that platform's catalog
-- (zoscatalog.sql, ibmicatalog.sql, u2catalog.sql), with the level as variable :version (vvrrmmmm).
-- Names the server holds in lower case show in upper case, as DB2 folds ordinary identifiers.
CREATE SCHEMA IF NOT EXISTS sysibm;

CREATE OR REPLACE FUNCTION sysibm.db2name(n text) RETURNS varchar LANGUAGE sql IMMUTABLE AS
$$ SELECT CASE WHEN n = lower(n) THEN upper(n) ELSE n END $$;
CREATE OR REPLACE FUNCTION sysibm.db2servername(n text) RETURNS text LANGUAGE sql IMMUTABLE AS
$$ SELECT CASE WHEN n = upper(n) THEN lower(n) ELSE n END $$;

-- Length of a value of type t with modifier m (precision for DECIMAL; a DECIMAL declared without
-- one is DECIMAL(5,0)), and its scale.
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

-- 'G' when grantee holds privilege p on an object and may grant it (the owner always may), 'Y'
-- when it holds it, else ' '.
CREATE OR REPLACE FUNCTION sysibm.db2grant(acl aclitem[], kind "char", owner oid, grantee oid, p text) RETURNS char(1) LANGUAGE sql STABLE AS $$
SELECT CAST(CASE WHEN grantee = owner THEN 'G'
	WHEN EXISTS (SELECT 1 FROM aclexplode(coalesce(acl, acldefault(kind, owner))) a
		WHERE a.grantee IN (grantee, 0) AND a.privilege_type = p AND a.is_grantable) THEN 'G'
	WHEN EXISTS (SELECT 1 FROM aclexplode(coalesce(acl, acldefault(kind, owner))) a
		WHERE a.grantee IN (grantee, 0) AND a.privilege_type = p) THEN 'Y'
	ELSE ' ' END AS char(1)) $$;

CREATE OR REPLACE VIEW sysibm.sysdummy1 AS SELECT CAST('Y' AS char(1)) AS ibmreqd;

-- The level the server answers as (vvrrmmmm); UPDATE it to stand for another level.
CREATE TABLE IF NOT EXISTS sysibm.sysversions (
	versionnumber int NOT NULL,
	versionbuildlevel varchar(30),
	version_timestamp timestamp NOT NULL DEFAULT LOCALTIMESTAMP);
INSERT INTO sysibm.sysversions (versionnumber, versionbuildlevel)
	SELECT :version, 'stand-in' WHERE NOT EXISTS (SELECT 1 FROM sysibm.sysversions);
