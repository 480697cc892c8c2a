-- Schema of the eDavky store (database "edavky"): book of submissions, attachments, mailboxes, messages, manifest.
-- Column types are declared so that the SQLite client returns them typed as the records' Fill casts them:
-- GUID -> Guid, DATETIME -> DateTime, INT -> Int32 (enums, 0/1 flags), DECIMAL -> Decimal, BLOB -> byte[].
CREATE TABLE BookOfSubmissions (
	GUID GUID PRIMARY KEY, Created DATETIME NOT NULL, SubmissionID TEXT, InvoiceNumber TEXT, HCPCode TEXT, HICCode TEXT,
	RequestType INT NOT NULL, UserName TEXT, SentDate DATETIME, State INT NOT NULL, KDavkaContent TEXT, FDavkaContent TEXT,
	ServerResponse BLOB, Protocol TEXT, Request TEXT, PeriodFrom DATETIME, PeriodTo DATETIME, TotalSum DECIMAL, Creator TEXT,
	UserDescription TEXT);
CREATE TABLE BookOfSubmissionAttachment (
	GUID GUID PRIMARY KEY, GUID_BookOfSubmissions GUID NOT NULL, Name TEXT, MyOrder INT NOT NULL, HasAlreadyBeenSent INT, Content BLOB);
CREATE INDEX BookOfSubmissionAttachment_GUID_BookOfSubmissions ON BookOfSubmissionAttachment (GUID_BookOfSubmissions);
CREATE TABLE Mailbox (GUID GUID PRIMARY KEY, MailboxID TEXT, HICCode TEXT, Name TEXT, Description TEXT);
CREATE TABLE MailboxMessage (
	GUID GUID PRIMARY KEY, Created DATETIME, GUID_Mailbox GUID, MessageID TEXT, Delivered DATETIME, HasAttachments INT,
	IsNew INT, IsRead INT, IsDeleted INT, SubmissionID TEXT, Creator TEXT, Text TEXT, Notice TEXT, Rawbytes BLOB);
CREATE INDEX MailboxMessage_SubmissionID ON MailboxMessage (SubmissionID);
CREATE TABLE manifest (property TEXT PRIMARY KEY, value TEXT);
INSERT INTO manifest (property, value) VALUES ('schemaVersion', '1');
