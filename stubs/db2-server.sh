#!/usr/bin/env bash
# Stand-in for the DB2 server: starts a private PostgreSQL cluster on 127.0.0.1:50000 with database
# SAMPLE, a user, DB2's catalog views (stubs/IBM.Data.DB2/db2catalog.sql), the data web services'
# catalog (SYSWS) and database WEBSVCS, enabled for web services (DB2EAS's routines;
# db2webservices.sql). The stand-in provider (stubs/IBM.Data.DB2) hands the add-in's SQL on to it;
# each DB2 database also holds what the stand-in keeps of the routines made through it
# (db2routines.sql). Databases SAMPLE_ZOS, SAMPLE_I and SAMPLE_U2
# hold the catalogs of DB2 for z/OS, DB2 for IBM i and U2 (zoscatalog.sql, ibmicatalog.sql,
# u2catalog.sql), for connections whose ServerType setting names those servers. The same server
# stands in for Informix with a database of its own and Informix's catalog
# (stubs/IBM.Data.Informix/ifxcatalog.sql), for the Informix stand-in provider (stubs/IBM.Data.Informix).
#   bash stubs/db2-server.sh [start|stop|status]
# Settings (environment): DB2_STANDIN_DIR (cluster folder, default /tmp/db2-standin),
# DB2_STANDIN_USER / DB2_STANDIN_PASSWORD (default db2inst1 / db2inst1), IFX_STANDIN_DATABASE (the
# Informix database, default STORES).
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
dir="${DB2_STANDIN_DIR:-/tmp/db2-standin}"
user="${DB2_STANDIN_USER:-db2inst1}"
password="${DB2_STANDIN_PASSWORD:-db2inst1}"
port=50000
ifxdb="${IFX_STANDIN_DATABASE:-STORES}"
action="${1:-start}"

if ! ls /usr/lib/postgresql/*/bin/pg_ctl >/dev/null 2>&1; then
	export DEBIAN_FRONTEND=noninteractive
	apt-get update -qq
	apt-get install -y -qq postgresql >/dev/null
fi
bin="$(ls -d /usr/lib/postgresql/*/bin | sort -V | tail -1)"
# The server's debugger routines (SYSPROC.DBG_*) are written in PL/Python and debug the routines
# through the PL/pgSQL debugger: both come as packages of the server's version.
version="$(basename "$(dirname "$bin")")"
if [ ! -f "$bin/../lib/plugin_debugger.so" ] || [ ! -f "$bin/../lib/plpython3.so" ]; then
	export DEBIAN_FRONTEND=noninteractive
	apt-get update -qq
	apt-get install -y -qq "postgresql-plpython3-$version" "postgresql-$version-pldebugger" >/dev/null
fi
# PostgreSQL refuses to run as root: the cluster runs as the postgres user.
as_pg() { if [ "$(id -u)" = 0 ]; then runuser -u postgres -- "$@"; else "$@"; fi; }
psql_pg() { PGOPTIONS="-c client_min_messages=warning" as_pg "$bin/psql" -X -q -v ON_ERROR_STOP=1 -h "$dir" -p "$port" -U postgres "$@"; }

case "$action" in
stop)
	as_pg "$bin/pg_ctl" -D "$dir/data" stop -m fast || true
	exit 0 ;;
status)
	as_pg "$bin/pg_ctl" -D "$dir/data" status
	exit $? ;;
esac

mkdir -p "$dir"
if [ "$(id -u)" = 0 ]; then chown postgres: "$dir"; fi
if [ ! -f "$dir/data/PG_VERSION" ]; then
	as_pg "$bin/initdb" -D "$dir/data" -U postgres -A trust --auth-host=scram-sha-256 -E UTF8 --locale=C.UTF-8 >/dev/null
fi
# DB2 takes the connections its clients open (the tests leave theirs open to the collector), where
# PostgreSQL stops at 100 by default.
if ! as_pg "$bin/pg_ctl" -D "$dir/data" status >/dev/null 2>&1; then
	as_pg "$bin/pg_ctl" -D "$dir/data" -l "$dir/server.log" -w \
		-o "-p $port -k $dir -c listen_addresses=127.0.0.1 -c max_connections=200 -c shared_preload_libraries=plugin_debugger" start >/dev/null
fi

# The user, its schema (DB2's default schema is the user's name) and database SAMPLE, owned by it.
psql_pg -d postgres -v u="$user" -v p="$password" <<'SQL'
SELECT format('CREATE ROLE %I LOGIN CREATEDB', :'u') WHERE NOT EXISTS (SELECT 1 FROM pg_roles WHERE rolname = :'u') \gexec
SELECT format('ALTER ROLE %I PASSWORD %L', :'u', :'p') \gexec
SELECT format('CREATE DATABASE %I OWNER %I', 'SAMPLE', :'u') WHERE NOT EXISTS (SELECT 1 FROM pg_database WHERE datname = 'SAMPLE') \gexec
SQL
psql_pg -d SAMPLE -v u="$user" -c "SELECT 1" >/dev/null
psql_pg -d SAMPLE -v u="$user" <<'SQL'
SELECT format('CREATE SCHEMA IF NOT EXISTS %I AUTHORIZATION %I', :'u', :'u') \gexec
SQL
# The database web services are enabled on (the web services runtime's routines, DB2EAS), beside SAMPLE.
psql_pg -d postgres -v u="$user" <<'SQL'
SELECT format('CREATE DATABASE %I OWNER %I', 'WEBSVCS', :'u') WHERE NOT EXISTS (SELECT 1 FROM pg_database WHERE datname = 'WEBSVCS') \gexec
SQL
# DB2's catalog (SYSCAT, SYSIBM, SYSPROC) and the data web services' catalog (SYSWS), loaded into
# template1 too so that databases created through the stand-in have them; WEBSVCS holds the runtime.
for db in SAMPLE template1 WEBSVCS; do
	psql_pg -d "$db" -f "$here/IBM.Data.DB2/db2routines.sql" >/dev/null
	psql_pg -d "$db" -f "$here/IBM.Data.DB2/db2catalog.sql" >/dev/null
	psql_pg -d "$db" -v runtime="$([ "$db" = WEBSVCS ] && echo true || echo false)" -f "$here/IBM.Data.DB2/db2webservices.sql" >/dev/null
done
# The session manager that SYSPROC.DBG_RunSessionManager starts (stubs/db2dbgm, built with the
# solution), and the port SYSPROC.PSMD_INIT_SESSION starts it on for DB2 v8's debugger.
psql_pg -d postgres -v p="$here/db2dbgm/bin/Debug/net48/db2dbgm.exe" -v q="$((port + 1))" <<'SQL'
ALTER DATABASE "SAMPLE" SET db2.session_manager = :'p';
ALTER DATABASE "SAMPLE" SET db2.psmd_port = :'q';
SQL
# The other DB2 servers, each in a database of its own beside SAMPLE (from the empty template, with
# the user's schema), with its catalog and the level it answers as (IBM.Data.DB2/StandIn/Platform.cs:
# a connection whose ServerType setting names the platform works on that database).
for platform in ZOS:zoscatalog.sql:11010005 I:ibmicatalog.sql:07020000 U2:u2catalog.sql:11030000; do
	IFS=: read -r suffix catalog level <<<"$platform"
	psql_pg -d postgres -v u="$user" -v d="SAMPLE_$suffix" <<'SQL'
SELECT format('CREATE DATABASE %I OWNER %I TEMPLATE template0 ENCODING %L LC_COLLATE %L LC_CTYPE %L', :'d', :'u', 'UTF8', 'C.UTF-8', 'C.UTF-8')
	WHERE NOT EXISTS (SELECT 1 FROM pg_database WHERE datname = :'d') \gexec
SQL
	psql_pg -d "SAMPLE_$suffix" -v u="$user" <<'SQL'
SELECT format('CREATE SCHEMA IF NOT EXISTS %I AUTHORIZATION %I', :'u', :'u') \gexec
SQL
	psql_pg -d "SAMPLE_$suffix" -v version="$((10#$level))" -f "$here/IBM.Data.DB2/db2platforms.sql" >/dev/null
	psql_pg -d "SAMPLE_$suffix" -f "$here/IBM.Data.DB2/db2routines.sql" >/dev/null
	psql_pg -d "SAMPLE_$suffix" -f "$here/IBM.Data.DB2/$catalog" >/dev/null
done
# The Informix database, from the empty template (no DB2 catalog), with the user's schema (Informix's
# owner) and Informix's catalog.
psql_pg -d postgres -v u="$user" -v d="$ifxdb" <<'SQL'
SELECT format('CREATE DATABASE %I OWNER %I TEMPLATE template0 ENCODING %L LC_COLLATE %L LC_CTYPE %L', :'d', :'u', 'UTF8', 'C.UTF-8', 'C.UTF-8')
	WHERE NOT EXISTS (SELECT 1 FROM pg_database WHERE datname = :'d') \gexec
SQL
psql_pg -d "$ifxdb" -v u="$user" <<'SQL'
SELECT format('CREATE SCHEMA IF NOT EXISTS %I AUTHORIZATION %I', :'u', :'u') \gexec
SQL
psql_pg -d "$ifxdb" -f "$here/IBM.Data.Informix/ifxcatalog.sql" >/dev/null
echo "DB2 stand-in server: 127.0.0.1:$port database SAMPLE user $user; web services: WEBSVCS; z/OS, IBM i, U2: SAMPLE_ZOS, SAMPLE_I, SAMPLE_U2; Informix: $ifxdb"
