-- Stand-in for the web services a DB2 server holds: the runtime a database is enabled for (the
-- DB2EAS routines that deploy, redeploy and remove a DADX web service of a group and stop or start
-- the web services application) and the data web services' catalog (SYSWS: a service's project
-- and the deploy servers). stubs/db2-server.sh loads SYSWS into database SAMPLE (and template1)
-- and the runtime (variable :runtime true) into database WEBSVCS, the database web services are
-- enabled on. A deployed service is a row of db2eas.dadxservices; its test URL is
-- http://SERVER/DB2WebServices/GROUP/FILE/TEST, the group being the database's name.
\if :runtime
CREATE SCHEMA IF NOT EXISTS db2eas;

CREATE TABLE IF NOT EXISTS db2eas.dadxservices (
	groupname varchar(50) NOT NULL,
	filename varchar(100) NOT NULL,
	content text NOT NULL,
	dbname varchar(8),
	uid varchar(128),
	url varchar(512) NOT NULL,
	PRIMARY KEY (groupname, filename));
CREATE TABLE IF NOT EXISTS db2eas.apps (
	appname varchar(128) PRIMARY KEY,
	operation varchar(5) NOT NULL);
CREATE TABLE IF NOT EXISTS db2eas.groups (
	groupname varchar(50) PRIMARY KEY,
	password varchar(18));

-- Deploys (or deploys again) FILENAME with its CONTENT in the group of database DBNAME; an empty
-- content is refused (OUTRC 8). The password comes encrypted (the add-in's) or as given.
CREATE OR REPLACE PROCEDURE db2eas.createdadxwebservice(filename varchar, content text, dbname varchar, uid varchar, pwd bytea,
	server varchar, port integer, INOUT url varchar, INOUT outmsg varchar, INOUT outrc integer) LANGUAGE plpgsql AS $$
BEGIN
	IF coalesce(content, '') = '' THEN
		url := NULL; outrc := 8; outmsg := 'The DADX file ' || filename || ' has no content.';
		RETURN;
	END IF;
	url := 'http://' || server || '/DB2WebServices/' || dbname || '/' || filename || '/TEST';
	INSERT INTO db2eas.dadxservices VALUES (dbname, filename, content, dbname, uid, url)
		ON CONFLICT ON CONSTRAINT dadxservices_pkey DO UPDATE SET content = EXCLUDED.content, uid = EXCLUDED.uid, url = EXCLUDED.url;
	INSERT INTO db2eas.groups (groupname) VALUES (dbname) ON CONFLICT DO NOTHING;
	outrc := 0; outmsg := 'The web service ' || filename || ' is deployed.';
END $$;
CREATE OR REPLACE PROCEDURE db2eas.createdadxwebservice(filename varchar, content text, dbname varchar, uid varchar, pwd varchar,
	server varchar, port integer, INOUT url varchar, INOUT outmsg varchar, INOUT outrc integer) LANGUAGE plpgsql AS $$
BEGIN
	CALL db2eas.createdadxwebservice(filename, content, dbname, uid, convert_to(pwd, 'UTF8'), server, port, url, outmsg, outrc);
END $$;

-- Replaces the content of FILENAME in GROUP; a service not deployed is said so (OUTRC 4).
CREATE OR REPLACE PROCEDURE db2eas.replacedadxwebservice("group" varchar, filename varchar, content text,
	INOUT url varchar, INOUT outmsg varchar, INOUT outrc integer) LANGUAGE plpgsql AS $$
BEGIN
	UPDATE db2eas.dadxservices s SET content = replacedadxwebservice.content
		WHERE s.groupname = "group" AND s.filename = replacedadxwebservice.filename RETURNING s.url INTO url;
	IF url IS NULL THEN
		outrc := 4; outmsg := 'The web service ' || filename || ' is not deployed in group ' || "group" || '.';
	ELSE
		outrc := 0; outmsg := 'The web service ' || filename || ' is deployed again.';
	END IF;
END $$;

-- Removes FILENAME from GROUP; a service not deployed is said so (OUTRC 4).
CREATE OR REPLACE PROCEDURE db2eas.removedadxwebservice("group" varchar, filename varchar,
	INOUT outmsg varchar, INOUT outrc integer) LANGUAGE plpgsql AS $$
BEGIN
	DELETE FROM db2eas.dadxservices s WHERE s.groupname = "group" AND s.filename = removedadxwebservice.filename;
	IF FOUND THEN
		outrc := 0; outmsg := 'The web service ' || filename || ' is removed.';
	ELSE
		outrc := 4; outmsg := 'The web service ' || filename || ' is not deployed in group ' || "group" || '.';
	END IF;
END $$;

-- Stops or starts the web services application APPNAME.
CREATE OR REPLACE PROCEDURE db2eas.app(appname varchar, operation varchar, INOUT outmsg varchar, INOUT outrc integer) LANGUAGE plpgsql AS $$
BEGIN
	IF operation NOT IN ('start', 'stop') THEN
		outrc := 8; outmsg := 'The operation ' || operation || ' is none of start, stop.';
		RETURN;
	END IF;
	INSERT INTO db2eas.apps VALUES (appname, operation) ON CONFLICT ON CONSTRAINT apps_pkey DO UPDATE SET operation = EXCLUDED.operation;
	outrc := 0; outmsg := 'The application ' || appname || ' is ' || CASE operation WHEN 'start' THEN 'started.' ELSE 'stopped.' END;
END $$;

-- Sets the password the services of GROUP connect with.
CREATE OR REPLACE PROCEDURE db2eas.updatepassword("group" varchar, password varchar, INOUT outmsg varchar, INOUT outrc integer) LANGUAGE plpgsql AS $$
BEGIN
	UPDATE db2eas.groups g SET password = updatepassword.password WHERE g.groupname = "group";
	IF FOUND THEN
		outrc := 0; outmsg := 'The password of group ' || "group" || ' is set.';
	ELSE
		outrc := 4; outmsg := 'There is no group ' || "group" || '.';
	END IF;
END $$;

GRANT USAGE ON SCHEMA db2eas TO PUBLIC;
GRANT SELECT, INSERT, UPDATE, DELETE ON ALL TABLES IN SCHEMA db2eas TO PUBLIC;
GRANT EXECUTE ON ALL PROCEDURES IN SCHEMA db2eas TO PUBLIC;
\endif

-- The data web services' projects (a service's operations and options, serialized, in SVCINFO) and
-- the servers they deploy to, as the data web service designer creates and reads them.
CREATE SCHEMA IF NOT EXISTS sysws;
CREATE TABLE IF NOT EXISTS sysws.dtwsprj95 (
	id varchar(100) NOT NULL PRIMARY KEY,
	svcname varchar(250) NOT NULL,
	isdeployed char(1),
	svcinfo bytea,
	warfile bytea);
CREATE TABLE IF NOT EXISTS sysws.dtwssrv95 (
	name varchar(128) NOT NULL PRIMARY KEY,
	isdefault char(1),
	propertyinfo bytea);
GRANT USAGE ON SCHEMA sysws TO PUBLIC;
GRANT SELECT, INSERT, UPDATE, DELETE ON ALL TABLES IN SCHEMA sysws TO PUBLIC;
