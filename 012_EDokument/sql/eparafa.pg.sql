-- eparafa.pg, schema version 1: the register of signed PDFs, their certificates and CRLs (EDokumentSQL).
CREATE TABLE manifest (
	property VARCHAR(64) PRIMARY KEY,
	value VARCHAR(255)
);
INSERT INTO manifest (property, value) VALUES ('schemaVersion', '1');

CREATE TABLE booksignedpdf (
	guid GUID PRIMARY KEY,
	iddatabase VARCHAR(64),
	idproduct VARCHAR(16),
	idambulance VARCHAR(64),
	iduser VARCHAR(64),
	nameuser VARCHAR(128),
	idpac INT,
	insurancepac VARCHAR(10),
	forenamepac VARCHAR(64),
	surnamepac VARCHAR(64),
	doctype VARCHAR(2),
	createdoc DATETIME,
	folderfile VARCHAR(255),
	namefile VARCHAR(255),
	dateofsignature DATETIME,
	guidsig VARCHAR(40),
	subcnsig VARCHAR(255),
	subesig VARCHAR(255),
	notbeforesig DATETIME,
	notaftersig DATETIME,
	istimestamp INT,
	timestamp DATETIME,
	guidts VARCHAR(40),
	subcnts VARCHAR(255),
	subets VARCHAR(255),
	notbeforets DATETIME,
	notafterts DATETIME,
	certification VARCHAR(255)
);

CREATE TABLE certificate (
	guid GUID PRIMARY KEY,
	iddatabase VARCHAR(64),
	idproduct VARCHAR(16),
	idambulance VARCHAR(64),
	thumbprint VARCHAR(40),
	issuercn VARCHAR(255),
	subcn VARCHAR(255),
	sube VARCHAR(255),
	crlfilename VARCHAR(255),
	notbefore DATETIME,
	notafter DATETIME,
	certificate BLOB
);

CREATE TABLE crl (
	guid GUID PRIMARY KEY,
	iddatabase VARCHAR(64),
	idproduct VARCHAR(16),
	idambulance VARCHAR(64),
	issuercn VARCHAR(255),
	filename VARCHAR(255),
	thisupdateutc DATETIME,
	nextupdateutc DATETIME,
	crl BLOB
);
