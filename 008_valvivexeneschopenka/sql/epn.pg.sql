-- Databáze knihy eNeschopenek epn.pg, schéma verze 4 (EpnSqlClient.DBVERSION); tabulky a sloupce podle
-- Persistor/DataModel/DataTables.cs. Číselné stavy jsou hodnoty enumů DataTableNeschopenky*. Sloupce mimo klíč
-- připouštějí NULL: klient zapisuje řádek po částech (Set s klíčem a měněnými sloupci).
CREATE TABLE manifest (
    property varchar(64) NOT NULL PRIMARY KEY,
    value varchar(256)
);
INSERT INTO manifest (property, value) VALUES ('schemaVersion', '4');

CREATE TABLE neschopenky (
    id uniqueidentifier NOT NULL PRIMARY KEY,
    pacientjmeno varchar(64),
    pacientprijmeni varchar(64),
    pacientrc varchar(16),
    pacientid int,
    typ int,
    stavcssz int,
    aktivni int,
    druhyodeslani int,
    vznik datetime,
    opravna boolean,
    prijeticssz int,
    vystavilcpn varchar(32),
    vystavilicpe int,
    vystavilporcislo1 int,
    vystavilporcislo2 int,
    vystavilporcislo3 int,
    odesilaicpe int,
    userjmeno varchar(64),
    userid int,
    xml text,
    correlationid varchar(64),
    odeslani datetime,
    pollkdy datetime,
    pollinterval int,
    chybycssz text DEFAULT '<Root />'
);
CREATE UNIQUE INDEX cislovanipn ON neschopenky (vystavilicpe, vystavilporcislo1, vystavilporcislo2, vystavilporcislo3);

CREATE TABLE historie (
    uniqueid uniqueidentifier NOT NULL PRIMARY KEY,
    neschopenka_id uniqueidentifier,
    kdy datetime,
    popis varchar(256)
);

CREATE TABLE icpe (
    icpe int NOT NULL PRIMARY KEY,
    pobockacssz varchar(3),
    noticemail varchar(128),
    serverid int DEFAULT 0,
    cislovatpnod int DEFAULT 0,
    texttiskdil2b varchar(100)
);

CREATE TABLE certifikaty (
    userid int NOT NULL PRIMARY KEY,
    issuer varchar(256),
    serialnumber varchar(64)
);
