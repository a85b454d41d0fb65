-- Stand-in for the DB2 server's catalog: SYSCAT, SYSIBM and SYSPROC views over PostgreSQL's catalog.
CREATE SCHEMA IF NOT EXISTS sysibm;
CREATE OR REPLACE VIEW sysibm.sysdummy1 AS SELECT CAST('Y' AS char(1)) AS ibmreqd;
