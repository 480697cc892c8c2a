-- PostgreSQL schema that the server (001) and its persistors (007) expect, for one AIS database.
-- Run as the superuser on a fresh cluster, naming the AIS database's DBID (32 hex digits, no dashes):
--   psql -h 127.0.0.1 -p <port> -U postgres -v dbid=<dbid:N> -f 007_DbObjectsPg/sql/schema.sql
-- Users: ecommunication (cache, settings, schema ecommunication), emessage (schema emessage); the password is the
-- user's name, as 001's PostgresPassword setting has it for ecommunication.
-- Given SQL that stays T-SQL (AppConfig) does not run here.

SELECT 'CREATE ROLE ecommunication LOGIN PASSWORD ''ecommunication''' WHERE NOT EXISTS (SELECT 1 FROM pg_roles WHERE rolname = 'ecommunication') \gexec
SELECT 'CREATE ROLE emessage LOGIN PASSWORD ''emessage''' WHERE NOT EXISTS (SELECT 1 FROM pg_roles WHERE rolname = 'emessage') \gexec
ALTER ROLE ecommunication SET search_path = ecommunication, public;
ALTER ROLE emessage SET search_path = emessage, public;

SELECT format('CREATE DATABASE %I OWNER ecommunication ENCODING ''UTF8'' TEMPLATE template0', 'ais' || :'dbid')
  WHERE NOT EXISTS (SELECT 1 FROM pg_database WHERE datname = 'ais' || :'dbid') \gexec
\connect ais:dbid
SET ROLE ecommunication;

-- ECommunicationServerNpgsqlPersistor: insurers' B2B answers (dates kept as text) and the server settings
CREATE TABLE IF NOT EXISTS b2bklicdatumdata (
	rowid uuid PRIMARY KEY DEFAULT gen_random_uuid(),
	typpozadavku integer NOT NULL,
	klic text,
	datum text,
	datecreated text NOT NULL,
	data bytea,
	employee text,
	"User" text,
	computer text,
	gwuser text,
	dbid uuid
);
CREATE TABLE IF NOT EXISTS config (
	dbid uuid PRIMARY KEY,
	config text
);

-- ECommunicationServerPgPersistor (Sollaza): book of submissions and mailboxes
CREATE SCHEMA IF NOT EXISTS ecommunication AUTHORIZATION ecommunication;
-- TS: the row's version as 8 bytes, from one sequence; CDbObjectAutoPersist's UPDATE sets it to DEFAULT on each write
CREATE SEQUENCE IF NOT EXISTS ecommunication.ts;
CREATE TABLE IF NOT EXISTS ecommunication.BookOfSubmissions (
	ID serial PRIMARY KEY,
	GUID uuid NOT NULL DEFAULT gen_random_uuid(),
	TS bytea NOT NULL DEFAULT int8send(nextval('ecommunication.ts')),
	Created timestamp,
	Creator text,
	hcpcode text,
	UserName text,
	hiccode text,
	InvoiceNumber text,
	PeriodFrom timestamp,
	PeriodTo timestamp,
	RequestType integer,
	SentDate timestamp,
	State integer,
	SubmissionID text,
	TotalSum numeric,
	UserDescription text
);
CREATE TABLE IF NOT EXISTS ecommunication.Mailbox (
	ID serial PRIMARY KEY,
	GUID uuid NOT NULL DEFAULT gen_random_uuid(),
	TS bytea NOT NULL DEFAULT int8send(nextval('ecommunication.ts')),
	Created timestamp,
	Description text,
	HICCode text,
	MailboxID text,
	Name text
);
CREATE TABLE IF NOT EXISTS ecommunication.MailboxMessage (
	ID serial PRIMARY KEY,
	GUID uuid NOT NULL DEFAULT gen_random_uuid(),
	TS bytea NOT NULL DEFAULT int8send(nextval('ecommunication.ts')),
	Created timestamp,
	Creator text,
	Delivered timestamp,
	GUID_Mailbox uuid,
	HasAttachments boolean,
	IsDeleted boolean,
	IsNew boolean,
	IsRead boolean,
	MessageID text,
	Notice text,
	RawBytes bytea,
	SubmissionID text,
	Text text
);
RESET ROLE;

-- 001's eMessage server
CREATE SCHEMA IF NOT EXISTS emessage AUTHORIZATION emessage;
SET ROLE emessage;
CREATE TABLE IF NOT EXISTS emessage.archiv (
	smsid uuid PRIMARY KEY,
	datetimeserver text NOT NULL,
	statussms integer NOT NULL,
	iduser integer NOT NULL,
	replysmsid uuid,
	replysmsresult integer
);
CREATE TABLE IF NOT EXISTS emessage.dosle (
	smsid uuid PRIMARY KEY,
	receivetimekonzulta text
);
RESET ROLE;
