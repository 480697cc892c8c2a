/*
 * Serves an in-memory book of submission records through the persistor interface. The constructor
 * fills one list with fixed records, for 509 in all: a few carry text and XML content and optional
 * binary server responses read from disk, and 500 are generated. Every load method reads that one
 * list. The filter methods narrow a new array step by step, and the paged overload runs
 * LoadInfoRecords2, sorts by reflected properties through Compare, then copies a page around a
 * start index. The other load methods return sorted distinct values, and Save only adds records
 * whose UniqueID is not yet present.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace ECommunication.BookOfSubmissions.Sample
{
	/// <summary>
	/// All state lives in _records and nothing is written anywhere, so records added by Save last
	/// only as long as this instance; no method here reads its dbTransactionContext argument.
	/// </summary>
	internal class SampleBookOfSubmissionsPersistor :
		IBookOfSubmissionsPersistor3
	{
		#region Inner Classes

		/// <summary>
		/// Ordered list of message entries that the constructor attaches to one record. Add appends
		/// without checking for duplicate IDs, and the indexer passes the index straight to List,
		/// so an index outside 0..Count-1 throws ArgumentOutOfRangeException.
		/// </summary>
		class BookOfSubmissionMessages : IBookOfSubmissionMessages
		{
			public int Count
			{
				get { return _list.Count; }
			}

			public IMessageInfo this[int index]
			{
				get { return _list[index]; }
			}

			public void Add(string messageID, bool isRead)
			{
				_list.Add(new MessageInfo { MessageID = messageID, IsRead = isRead });
			}

			private List<MessageInfo> _list = new List<MessageInfo>();
		}

		/// <summary>
		/// Plain holder for one entry created by BookOfSubmissionMessages.Add.
		/// </summary>
		class MessageInfo : IMessageInfo
		{
			public string MessageID { get; set; }
			
			public bool IsRead { get; set; }
		}

		/// <summary>
		/// Result of the paged LoadInfoRecords: Items is the requested page, and AdditionalItems
		/// holds the extension rows taken on the opposite side of the start index from the page.
		/// </summary>
		class BosInfoList : IBosInfoList
		{
			public IBookOfSubmissionsRecordInfo[] Items { get; set; }
			public IBookOfSubmissionsRecordInfo[] AdditionalItems { get; set; }
		}

		#endregion Inner Classes
		
		#region Public Properties

		/// <summary>
		/// Always true, matching the paged LoadInfoRecords overload that this class implements.
		/// </summary>
		public bool PagedGridSupport
		{
			get
			{
				// supported too
				return true;
			}
		}

		#endregion Public Properties

		#region Sample Data

		/// <summary>
		/// The single backing store for every method; it is filled by the constructor and only
		/// grown by Save, so its order is insertion order, which the unsorted loads return as is.
		/// </summary>
		private List<IBookOfSubmissionsRecord> _records;
		
		/// <summary>
		/// Builds the list in a fixed order: five short records, then four detailed ones, then 500
		/// generated ones. A response file that FindResourceFile cannot locate only leaves that
		/// record's ServerResponse unset.
		/// </summary>
		public SampleBookOfSubmissionsPersistor()
		{
			// create some fake submission request object
			SubmissionRequest requestAllEmpty = new SubmissionRequest();
			// Set before ToXml below, because the Request string is produced once from the
			// object's state at that moment.
			requestAllEmpty.FDavkaSendingSuppressedByUser = true;
						
			// Second record of the initial list; the object initializer sets Request and both
			// content strings after the constructor arguments, and the content keeps its CRLF line
			// ends verbatim.
			SampleBookOfSubmissionsRecord currentRecord = new SampleBookOfSubmissionsRecord("2", "211", "98765000", "12345678", "MUDR. Jajbolí", new DateTime(2008, 5, 23), SubmissionStateEnum.SentOK, "SubmissionID2")
				{
					Request = requestAllEmpty.GetPersistor().ToXml(),
					KDavkaContent = "DP81987650001000201201     5002          0            691.001 \r\nA     1700  1111110605001      0141111111111Z012                0              323.00      0 \r\nV04012012009021   Z012     0     \r\nA     1900  2111110605001      0141111111111Z012                0              368.00      0 \r\nV04012012009011   Z012     0     \r\n",
					FDavkaContent = "F1.009876500065424867101111000 1 00400          4444444444444444     \r\nV         20501201225012012012012            691.00               0            691.00     1 129                                                                         \r\nD     50120121               0            691.00\r\n"
				};

			// The fourth record is created with DateTime.FromOADate(0) and the fifth with default
			// DateTime; LoadYears skips both values, while the Year filter sees them as years 1899
			// and 1.
			_records = new List<IBookOfSubmissionsRecord>
			           	{
							new SampleBookOfSubmissionsRecord("1", "111", "98765000", "12345678", "Dr. Payne", new DateTime(2007, 11, 27), SubmissionStateEnum.SentOK, "SubmissionID100"),
							currentRecord,
							new SampleBookOfSubmissionsRecord("3", "999", "98765000", "12345678", "Dr. Payne", new DateTime(2009, 7, 7), SubmissionStateEnum.ServerReturnedError, "SubmissionID3"),
			           		new SampleBookOfSubmissionsRecord("4", "111", "12345000", "12345678", "MUDR. Jajbolí", DateTime.FromOADate(0), SubmissionStateEnum.ServerReturnedError, "SubmissionID4"),
			           		new SampleBookOfSubmissionsRecord("5", "211", "12345000", "12345678", "Dr. Akula", new DateTime(), SubmissionStateEnum.ReadyToSend, "SubmissionID5"),
			           	};

			// Runs before the later records are appended, so only these five get a
			// UserDescription, each ending with its UniqueID "1" through "5".
			foreach (var item in _records)
			{
				item.UserDescription = "Poznámka pre " + item.UniqueID;
			}

			// v2015-03-17 real data
			SampleBookOfSubmissionsRecord recordReal = new SampleBookOfSubmissionsRecord()
			{
				UniqueID = "2149B246-5D60-4B52-9F77-8F5146BA83E6",
				HICCode = "111",
				HCPCode = "97789000",
				HcpOrgNum = "12345678",
				HCPPersonName = "MUDr. Karel Novák",
				Created = DateTime.Parse("2015-03-17 10:59:22.907", CultureInfo.InvariantCulture),
				State = SubmissionStateEnum.SentOK,
				SubmissionID = "779AE0AAI0",
				RequestType = SubmissionTypeEnum.HealthCareBilling,

				InvoiceNumber = "201431",
				PeriodFrom = DateTime.Parse("2014-10-01", CultureInfo.InvariantCulture),
				PeriodTo = DateTime.Parse("2014-10-31", CultureInfo.InvariantCulture),
				TotalSum = 1049.00m,
				Creator = @"CLINIC\tester",
				SentDate = DateTime.Parse("2015-09-03 20:10:57.477", CultureInfo.InvariantCulture)
			};

			// The escaped CRLF sequences and padding spaces are part of the stored text, not
			// formatting.
			recordReal.KDavkaContent = "DP90977890009700201410    33003          0           1049.00106:6.2.28    03:6.2.28     \r\nE     9900  11111977890008888880142222222222Z012  97789832      029092014    580.00      0001777777 \r\nV01102014009491 \r\nV01102014009741 \r\nV01102014009001 \r\nV01102014009061 \r\nN3 \r\nN4 \r\nGA011  \r\nGA012  \r\nGA013  \r\nGA014  \r\nZ    10000  2977890008888880142222222222                    277.00 \r\nL011020144 0060300      1.000    277.00      \r\nE    10100  3111197789000      0142222222222Z012  97789832      006102014    192.00      0015       \r\nV07102014009061 \r\nV07102014009491 \r\nV07102014009451 \r\n";
			recordReal.FDavkaContent = "F1.009778900012345678971119700 1 09999            9999 123456789     \r\nV    2014310910201429102014102014           1049.00               0           1049.00     1 129                                                                         \r\nD    331020141               0           1049.00\r\n";
			// Protocol is stored as raw XML text and is not parsed here; the doubled quotes are
			// the verbatim-literal escape for one quote character.
			recordReal.Protocol = @"<Protocol>
  <Record Time=""2015-03-17T10:59:12.2047134+01:00"" User=""CLINIC\tester"" Action=""Created"" State=""ReadyToSend"" Description=""Podání bylo vytvořeno"" />
  <Record Time=""2015-03-17T10:59:13.6918621+01:00"" User=""CLINIC\tester"" Action=""SendingStarted"" State=""ReadyToSend"" Description=""Odeslání podání bylo zahájeno"" />
  <Record Time=""2015-03-17T10:59:22.9007829+01:00"" User=""CLINIC\tester"" Action=""SendingCancelledByUser"" State=""ReadyToSend"" Description=""Odeslání stornováno uživatelem"" />
  <Record Time=""2015-09-03T20:08:31.8929929+02:00"" User=""CLINIC\tester"" Action=""ResendStarted"" State=""ReadyToSend"" Description=""Uživatel zahájil opakované podání"" />
  <Record Time=""2015-09-03T20:08:38.7159929+02:00"" User=""CLINIC\tester"" Action=""SendingCancelledByUser"" State=""ReadyToSend"" Description=""Podání bylo stornováno uživatelem"" />
  <Record Time=""2015-09-03T20:08:42.0389929+02:00"" User=""CLINIC\tester"" Action=""ResendStarted"" State=""ReadyToSend"" Description=""Uživatel zahájil opakované podání"" />
  <Record Time=""2015-09-03T20:08:49.1749929+02:00"" User=""CLINIC\tester"" Action=""SendingCancelledByUser"" State=""ReadyToSend"" Description=""Podání bylo stornováno uživatelem"" />
  <Record Time=""2015-09-03T20:09:54.8759929+02:00"" User=""CLINIC\tester"" Action=""ResendStarted"" State=""ReadyToSend"" Description=""Uživatel zahájil opakované podání"" />
  <Record Time=""2015-09-03T20:10:44.8209929+02:00"" User=""CLINIC\tester"" Action=""SendingFinished"" State=""ServerReturnedError"" Description=""Podání odmítnuto s kódem chyby 'KDAVKA: Server vrátil chybu. Kód chyby: 'soapenv:Server', Text chyby: 'com.gem.b2b.wssadapter.ValidationException: Nesouhlasi odesilatel 'aaa' a UID v hlavicce pozadavku 'UID_PLACEHOLDER'', Detail: ''.'"" />
  <Record Time=""2015-09-03T20:10:46.9899929+02:00"" User=""CLINIC\tester"" Action=""ResendStarted"" State=""ServerReturnedError"" Description=""Uživatel zahájil opakované podání"" />
  <Record Time=""2015-09-03T20:10:57.4759929+02:00"" User=""CLINIC\tester"" Action=""SendingFinished"" State=""SentOK"" Description=""Podání bylo úspěšně odesláno"" />
</Protocol>";
			// The XML is kept as written, including the &amp; entity, since Request is a string.
			recordReal.Request = @"<?xml version=""1.0"" encoding=""utf-16""?>
<SubmissionRequest>
  <SubmissionType>HealthCareBilling</SubmissionType>
  <InvoiceNumber>201431</InvoiceNumber>
  <InvoiceType>HealthCareInvoice</InvoiceType>
  <DateOfIssue>2014-10-09T00:00:00.000</DateOfIssue>
  <DateOfDispatch>2015-03-17T00:00:00.000</DateOfDispatch>
  <DateOfMaturity>2014-10-29T00:00:00.000</DateOfMaturity>
  <PeriodFrom>2014-10-01T00:00:00.000</PeriodFrom>
  <PeriodTo>2014-10-31T00:00:00.000</PeriodTo>
  <TotalSum>1049.00</TotalSum>
  <HcpCode>97789000</HcpCode>
  <HcpOrgNum>12345678</HcpOrgNum>
  <FICOX>97</FICOX>
  <HcpAccountNumber>123456789</HcpAccountNumber>
  <HcpAccountPrefix>9999</HcpAccountPrefix>
  <HcpAccountBankCode>9999</HcpAccountBankCode>
  <HcpName>Soukromá zubní praxe Novák &amp; company</HcpName>
  <HicCode>111</HicCode>
  <HicName>Všeobecná zdravotní pojišťovna</HicName>
  <FPOB>9700</FPOB>
  <VDPOJ>1</VDPOJ>
  <VDPECE>29</VDPECE>
  <ZUHR>1</ZUHR>
  <InvoiceItems>
    <InvoiceItem>
      <BatchNumber>33</BatchNumber>
      <Type>DP90</Type>
      <Price>1049.00</Price>
      <Year>2014</Year>
      <Month>10</Month>
      <DBODY>0</DBODY>
      <DUHR>1</DUHR>
      <TotalPrice p4:nil=""true"" xmlns:p4=""http://www.w3.org/2001/XMLSchema-instance"" />
    </InvoiceItem>
  </InvoiceItems>
</SubmissionRequest>";

			// server response is in binary file
			string fn1_2 = FindResourceFile(@"ECommunication\BookOfSubmissions\Sample\ServerResponse.bin");
			// FindResourceFile returns null when nothing is found, and this check then skips
			// File.ReadAllBytes, which would throw on a null path.
			if (!string.IsNullOrWhiteSpace(fn1_2))
			{
				recordReal.ServerResponse = File.ReadAllBytes(fn1_2);
			}

			// Appended after the UserDescription loop, so this record carries none.
			_records.Add(recordReal);

			// B2B Certificate request
			// v2016-03-25 real data
			SampleBookOfSubmissionsRecord recordReal2 = new SampleBookOfSubmissionsRecord()
			{
				UniqueID = "01668994-1204-4034-B5DD-6739DBD00595",
				RequestType = SubmissionTypeEnum.B2BCertificateRegistration,
				HICCode = "111",
				HCPCode = "11111000",
				HcpOrgNum = "12345678",
				HCPPersonName = "MUDr. Karel Novák",
				Created = new DateTime(2016, 3, 25, 18, 46, 28),
				Creator = @"MUDr. Karel Novák",
				SentDate = new DateTime(2016, 3, 25, 18, 46, 28),
				State = SubmissionStateEnum.SentOK,
				SubmissionID = "1696325",

				Protocol = @"<Protocol>
  <Record Time=""2016-03-25T18:46:27.3862436+01:00"" User=""MUDr. Karel Novák"" Action=""Created"" State=""ReadyToSend"" Description=""Podání bylo vytvořeno"" />
  <Record Time=""2016-03-25T18:46:27.3862436+01:00"" User=""MUDr. Karel Novák"" Action=""SendingStarted"" State=""ReadyToSend"" Description=""Odeslání podání bylo zahájeno"" />
  <Record Time=""2016-03-25T18:46:28.0101836+01:00"" User=""MUDr. Karel Novák"" Action=""SendingFinished"" State=""SentOK"" Description=""Podání bylo úspěšně odesláno"" />
</Protocol>",
				Request = @"<?xml version=""1.0"" encoding=""utf-16""?>
<SubmissionRequest>
  <SubmissionType>B2BCertificateRegistration</SubmissionType>
  <NewAuthenticationCertificate>
    <Issuer>OU=I.CA - Accredited Provider of Certification Services, O=""První certifikační autorita, a.s."", CN=""I.CA – Test Qualified Certification Authority, 01/2010"", C=CZ</Issuer>
    <SerialNumber>00994329</SerialNumber>
  </NewAuthenticationCertificate>
  <NewSigningCertificate>
    <Issuer>OU=I.CA - Accredited Provider of Certification Services, O=""První certifikační autorita, a.s."", CN=""I.CA – Test Qualified Certification Authority, 01/2010"", C=CZ</Issuer>
    <SerialNumber>00994329</SerialNumber>
  </NewSigningCertificate>
</SubmissionRequest>"
			};

			// server response is in binary file
			fn1_2 = FindResourceFile(@"ECommunication\BookOfSubmissions\Sample\ServerResponse2.bin");
			// Same lookup as for the first response file; if ServerResponse2.bin is not found, the
			// property stays unset.
			if (!string.IsNullOrWhiteSpace(fn1_2))
			{
				recordReal2.ServerResponse = File.ReadAllBytes(fn1_2);
			}

			_records.Add(recordReal2);

			// B2B Certificate request with messages
			// v2016-03-25 real data
			SampleBookOfSubmissionsRecord recordReal3 = new SampleBookOfSubmissionsRecord()
			{
				UniqueID = "BA988BE3-ED14-4419-B636-8F8034BA4368",
				RequestType = SubmissionTypeEnum.B2BCertificateRegistration,
				HICCode = "111",
				HCPCode = "11111000",
				HcpOrgNum = "12345678",
				HCPPersonName = "MUDr. Karel Novák",
				Created = new DateTime(2016, 5, 12, 11, 42, 58),
				Creator = @"MUDr. Karel Novák",
				SentDate = new DateTime(2016, 5, 12, 11, 42, 58),
				State = SubmissionStateEnum.SentOK,
				SubmissionID = "23",

				Protocol = @"<Protocol>
  <Record Time=""2016-05-12T11:42:57.3862436+01:00"" User=""MUDr. Karel Novák"" Action=""Created"" State=""ReadyToSend"" Description=""Podání bylo vytvořeno"" />
  <Record Time=""2016-05-12T11:42:57.3862436+01:00"" User=""MUDr. Karel Novák"" Action=""SendingStarted"" State=""ReadyToSend"" Description=""Odeslání podání bylo zahájeno"" />
  <Record Time=""2016-05-12T11:42:58.0101836+01:00"" User=""MUDr. Karel Novák"" Action=""SendingFinished"" State=""SentOK"" Description=""Podání bylo úspěšně odesláno"" />
</Protocol>",
				Request = @"<?xml version=""1.0"" encoding=""utf-16""?>
<SubmissionRequest>
  <SubmissionType>B2BCertificateRegistration</SubmissionType>
  <NewAuthenticationCertificate>
    <Issuer>OU=I.CA - Accredited Provider of Certification Services, O=""První certifikační autorita, a.s."", CN=""I.CA – Test Qualified Certification Authority, 01/2010"", C=CZ</Issuer>
    <SerialNumber>00994329</SerialNumber>
  </NewAuthenticationCertificate>
  <NewSigningCertificate>
    <Issuer>OU=I.CA - Accredited Provider of Certification Services, O=""První certifikační autorita, a.s."", CN=""I.CA – Test Qualified Certification Authority, 01/2010"", C=CZ</Issuer>
    <SerialNumber>00994329</SerialNumber>
  </NewSigningCertificate>
</SubmissionRequest>"
			};

			// server response is in binary file
			fn1_2 = FindResourceFile(@"ECommunication\BookOfSubmissions\Sample\ServerResponse3.bin");
			if (!string.IsNullOrWhiteSpace(fn1_2))
			{
				recordReal3.ServerResponse = File.ReadAllBytes(fn1_2);
			}

			// add messages
			recordReal3.Messages = new BookOfSubmissionMessages();
			((BookOfSubmissionMessages)recordReal3.Messages).Add("99", false);
			((BookOfSubmissionMessages)recordReal3.Messages).Add("1234321", true);
			
			// This is the only record that the constructor gives a Messages collection, with one
			// unread and one read entry in that order.
			_records.Add(recordReal3);

			// PZP Certificate request with messages
			// v2016-05-18 real data
			SampleBookOfSubmissionsRecord recordReal4 = new SampleBookOfSubmissionsRecord()
			{
				UniqueID = "4F9FB0E8-8409-44A9-8DCB-F3E2F8DEF6E7",
				RequestType = SubmissionTypeEnum.PZPCertificateRegistration,
				HICCode = "201",
				HCPCode = "11111000",
				HCPPersonName = "MUDr. Karel Novák",
				Created = new DateTime(2016, 5, 18, 12, 52, 58),
				Creator = @"MUDr. Karel Novák",
				SentDate = new DateTime(2016, 5, 18, 12, 52, 58),
				State = SubmissionStateEnum.SentOK,
				SubmissionID = "23456",

				Protocol = @"<Protocol>
  <Record Time=""2016-05-18T12:52:57.3862436+01:00"" User=""MUDr. Karel Novák"" Action=""Created"" State=""ReadyToSend"" Description=""Podání bylo vytvořeno"" />
  <Record Time=""2016-05-18T12:52:57.3862436+01:00"" User=""MUDr. Karel Novák"" Action=""SendingStarted"" State=""ReadyToSend"" Description=""Odeslání podání bylo zahájeno"" />
  <Record Time=""2016-05-18T12:52:58.0101836+01:00"" User=""MUDr. Karel Novák"" Action=""SendingFinished"" State=""SentOK"" Description=""Podání bylo úspěšně odesláno"" />
</Protocol>",
				Request = @"<?xml version=""1.0"" encoding=""utf-16""?>
<SubmissionRequest>
  <SubmissionType>PZPCertificateRegistration</SubmissionType>
  <NewSigningCertificate>
    <Issuer>OU=I.CA - Accredited Provider of Certification Services, O=""První certifikační autorita, a.s."", CN=""I.CA – Test Qualified Certification Authority, 01/2010"", C=CZ</Issuer>
    <SerialNumber>00994329</SerialNumber>
  </NewSigningCertificate>
</SubmissionRequest>"
			};

			// server response is in binary file
			fn1_2 = FindResourceFile(@"ECommunication\BookOfSubmissions\Sample\ServerResponse4.bin");
			if (!string.IsNullOrWhiteSpace(fn1_2))
			{
				recordReal4.ServerResponse = File.ReadAllBytes(fn1_2);
			}

			_records.Add(recordReal4);


			// add tons of rows to test paging in data grid
			for (int i = 0; i < 500; ++i)
			{
				// i runs from 0 to 499, so SubmissionID goes from "0" to "499" in invariant
				// digits. Created and SentDate step one hour per row, reaching 20 days and 19
				// hours after the first and staying in the same year. Each UniqueID is a fresh
				// hyphenated GUID, so these rows differ between instances.
				SampleBookOfSubmissionsRecord record = new SampleBookOfSubmissionsRecord()
				{
					UniqueID = Guid.NewGuid().ToString("D"),
					RequestType = SubmissionTypeEnum.PZPCertificateRegistration,
					HICCode = "201",
					HCPCode = "11111000",
					HcpOrgNum = "12345678",
					HCPPersonName = "MUDr. Karel Novák",
					Created = new DateTime(2016, 5, 18, 13, 52, 00).AddHours(i),
					Creator = @"MUDr. Karel Novák",
					SentDate = (new DateTime(2016, 5, 18, 13, 52, 00).AddHours(i)),
					State = SubmissionStateEnum.SentOK,
					SubmissionID = i.ToString(NumberFormatInfo.InvariantInfo),
				};

				_records.Add(record);
			}
		}

		/// <summary>
		/// Tries the bare file name next to the executing assembly first, then the full relative
		/// path under that directory and its ancestors; it returns the first existing path, or
		/// null.
		/// </summary>
		private string FindResourceFile(string relFilePath)
		{
			// our file name
			string fileName = Path.GetFileName(relFilePath);

			// get executing assembly location (dll)
			string dirPath = Assembly.GetExecutingAssembly().Location;
			dirPath = Path.GetDirectoryName(dirPath);

			// look for file in this dir and in parent directories
			string fn = Path.Combine(dirPath, fileName);
			if (File.Exists(fn))
			{
				return fn;
			}

			// Ten directories are tried at most, the assembly's own included; the whitespace check
			// ends the loop early once GetDirectoryName passes the root and returns null.
			for (int level = 0; level < 10 && !string.IsNullOrWhiteSpace(dirPath); ++level, dirPath = Path.GetDirectoryName(dirPath))
			{
				fn = Path.Combine(dirPath, relFilePath);
				if (File.Exists(fn))
				{
					return fn;
				}
			}

			return null;
		}
		#endregion

		#region IBookOfSubmissionPersistor Members

		/// <summary>
		/// Linear search by exact, case-sensitive UniqueID; returns the first match, or null when
		/// none matches.
		/// </summary>
		public IBookOfSubmissionsRecord Load(string uniqueId, object dbTransactionContext)
		{
			// An empty string is rejected too, with ArgumentNullException rather than
			// ArgumentException.
			if (string.IsNullOrEmpty(uniqueId))
				throw new ArgumentNullException("uniqueId");

			return _records.Find(delegate(IBookOfSubmissionsRecord X)
			{
				return X.UniqueID == uniqueId;
			});
		}

		/// <summary>
		/// Narrows the array once for each active criterion, so criteria combine with AND. The
		/// result keeps list order, and a null filter returns every record in every state.
		/// </summary>
		public IBookOfSubmissionsRecordInfo[] LoadInfoRecords(IBookOfSubmissionsFilter filter, object dbTransactionContext)
		{
			// ToArray and ConvertAll produce a new array, so the FindAll calls below never change
			// _records.
			IBookOfSubmissionsRecordInfo[] returned =
				Array.ConvertAll<IBookOfSubmissionsRecord, IBookOfSubmissionsRecordInfo>(
					_records.ToArray(), delegate(IBookOfSubmissionsRecord C) { return C; });

			if (null == filter)
				return returned;

			// String criteria apply only when non-empty and use exact ordinal equality, so a
			// difference in case or spacing makes a value miss.
			if (!string.IsNullOrEmpty(filter.UniqueID))
				returned = Array.FindAll<IBookOfSubmissionsRecordInfo>(returned, delegate(IBookOfSubmissionsRecordInfo X)
					{
						return X.UniqueID == filter.UniqueID;
					}
				);

			if (!string.IsNullOrEmpty(filter.SubmissionID))
				returned = Array.FindAll<IBookOfSubmissionsRecordInfo>(returned, delegate(IBookOfSubmissionsRecordInfo X)
						{
							return X.SubmissionID == filter.SubmissionID;
						}
					);

			if (!string.IsNullOrEmpty(filter.HICCode))
				returned = Array.FindAll<IBookOfSubmissionsRecordInfo>(returned, delegate(IBookOfSubmissionsRecordInfo X)
						{
							return X.HICCode == filter.HICCode;
						}
					);

			if (!string.IsNullOrEmpty(filter.HCPCode))
				returned = Array.FindAll<IBookOfSubmissionsRecordInfo>(returned, delegate(IBookOfSubmissionsRecordInfo X)
						{
							return X.HCPCode == filter.HCPCode;
						}
					);

			if (!string.IsNullOrEmpty(filter.HCPPersonName))
				returned = Array.FindAll<IBookOfSubmissionsRecordInfo>(returned, delegate(IBookOfSubmissionsRecordInfo X)
						{
							return X.HCPPersonName == filter.HCPPersonName;
						}
					);

			// The year is compared as text: "2016" matches records created in 2016, but "16"
			// matches none.
			if (!string.IsNullOrEmpty(filter.Year))
				returned = Array.FindAll<IBookOfSubmissionsRecordInfo>(returned, delegate(IBookOfSubmissionsRecordInfo X)
						{
							return X.Created.Year.ToString() == filter.Year;
						}
					);

			// Each State flag is an inclusion switch: false removes records in that state. With
			// only StateSentOK true, the result is the SentOK records plus any whose state none of
			// these eight flags names.
			if (!filter.StateCancelledByUser)
				returned = Array.FindAll<IBookOfSubmissionsRecordInfo>(returned, delegate(IBookOfSubmissionsRecordInfo X)
						{
							return X.State != SubmissionStateEnum.CancelledByUser;
						}
					);

			if (!filter.StateDeleted)
				returned = Array.FindAll<IBookOfSubmissionsRecordInfo>(returned, delegate(IBookOfSubmissionsRecordInfo X)
						{
							return X.State != SubmissionStateEnum.Deleted;
						}
					);

			if (!filter.StateReadyToSend)
				returned = Array.FindAll<IBookOfSubmissionsRecordInfo>(returned, delegate(IBookOfSubmissionsRecordInfo X)
						{
							return X.State != SubmissionStateEnum.ReadyToSend;
						}
					);

			if (!filter.StateSendingFailed)
				returned = Array.FindAll<IBookOfSubmissionsRecordInfo>(returned, delegate(IBookOfSubmissionsRecordInfo X)
						{
							return X.State != SubmissionStateEnum.SendingFailed;
						}
					);

			if (!filter.StateSentOK)
				returned = Array.FindAll<IBookOfSubmissionsRecordInfo>(returned, delegate(IBookOfSubmissionsRecordInfo X)
						{
							return X.State != SubmissionStateEnum.SentOK;
						}
					);

			if (!filter.StateServerReturnedError)
				returned = Array.FindAll<IBookOfSubmissionsRecordInfo>(returned, delegate(IBookOfSubmissionsRecordInfo X)
						{
							return X.State != SubmissionStateEnum.ServerReturnedError;
						}
					);

			if (!filter.StateSavedToDisk)
				returned = Array.FindAll<IBookOfSubmissionsRecordInfo>(returned, delegate(IBookOfSubmissionsRecordInfo X)
						{
							return X.State != SubmissionStateEnum.SavedToDisk;
						}
					);

			if (!filter.StateManuallyMarkedAsSent)
				returned = Array.FindAll<IBookOfSubmissionsRecordInfo>(returned, delegate(IBookOfSubmissionsRecordInfo X)
				{
					return X.State != SubmissionStateEnum.ManuallyMarkedAsSent;
				});


			return returned;
		}

		/// <summary>
		/// Applies the same criteria in the same order as LoadInfoRecords, then adds a
		/// submission-type step at the end. The code is a separate copy, so a change to one
		/// method's filtering does not reach the other.
		/// </summary>
		public IBookOfSubmissionsRecordInfo[] LoadInfoRecords2(IBookOfSubmissionsFilter2 filter, object dbTransactionContext)
		{
			IBookOfSubmissionsRecordInfo[] returned =
				Array.ConvertAll<IBookOfSubmissionsRecord, IBookOfSubmissionsRecordInfo>(
					_records.ToArray(), delegate(IBookOfSubmissionsRecord C) { return C; });

			if (null == filter)
				return returned;

			if (!string.IsNullOrEmpty(filter.UniqueID))
				returned = Array.FindAll<IBookOfSubmissionsRecordInfo>(returned, delegate(IBookOfSubmissionsRecordInfo X)
				{
					return X.UniqueID == filter.UniqueID;
				}
					);

			if (!string.IsNullOrEmpty(filter.SubmissionID))
				returned = Array.FindAll<IBookOfSubmissionsRecordInfo>(returned, delegate(IBookOfSubmissionsRecordInfo X)
				{
					return X.SubmissionID == filter.SubmissionID;
				}
					);

			if (!string.IsNullOrEmpty(filter.HICCode))
				returned = Array.FindAll<IBookOfSubmissionsRecordInfo>(returned, delegate(IBookOfSubmissionsRecordInfo X)
				{
					return X.HICCode == filter.HICCode;
				}
					);

			if (!string.IsNullOrEmpty(filter.HCPCode))
				returned = Array.FindAll<IBookOfSubmissionsRecordInfo>(returned, delegate(IBookOfSubmissionsRecordInfo X)
				{
					return X.HCPCode == filter.HCPCode;
				}
					);

			if (!string.IsNullOrEmpty(filter.HCPPersonName))
				returned = Array.FindAll<IBookOfSubmissionsRecordInfo>(returned, delegate(IBookOfSubmissionsRecordInfo X)
				{
					return X.HCPPersonName == filter.HCPPersonName;
				}
					);

			if (!string.IsNullOrEmpty(filter.Year))
				returned = Array.FindAll<IBookOfSubmissionsRecordInfo>(returned, delegate(IBookOfSubmissionsRecordInfo X)
				{
					return X.Created.Year.ToString() == filter.Year;
				}
					);

			if (!filter.StateCancelledByUser)
				returned = Array.FindAll<IBookOfSubmissionsRecordInfo>(returned, delegate(IBookOfSubmissionsRecordInfo X)
				{
					return X.State != SubmissionStateEnum.CancelledByUser;
				}
					);

			if (!filter.StateDeleted)
				returned = Array.FindAll<IBookOfSubmissionsRecordInfo>(returned, delegate(IBookOfSubmissionsRecordInfo X)
				{
					return X.State != SubmissionStateEnum.Deleted;
				}
					);

			if (!filter.StateReadyToSend)
				returned = Array.FindAll<IBookOfSubmissionsRecordInfo>(returned, delegate(IBookOfSubmissionsRecordInfo X)
				{
					return X.State != SubmissionStateEnum.ReadyToSend;
				}
					);

			if (!filter.StateSendingFailed)
				returned = Array.FindAll<IBookOfSubmissionsRecordInfo>(returned, delegate(IBookOfSubmissionsRecordInfo X)
				{
					return X.State != SubmissionStateEnum.SendingFailed;
				}
					);

			if (!filter.StateSentOK)
				returned = Array.FindAll<IBookOfSubmissionsRecordInfo>(returned, delegate(IBookOfSubmissionsRecordInfo X)
				{
					return X.State != SubmissionStateEnum.SentOK;
				}
					);

			if (!filter.StateServerReturnedError)
				returned = Array.FindAll<IBookOfSubmissionsRecordInfo>(returned, delegate(IBookOfSubmissionsRecordInfo X)
				{
					return X.State != SubmissionStateEnum.ServerReturnedError;
				}
					);

			if (!filter.StateSavedToDisk)
				returned = Array.FindAll<IBookOfSubmissionsRecordInfo>(returned, delegate(IBookOfSubmissionsRecordInfo X)
				{
					return X.State != SubmissionStateEnum.SavedToDisk;
				}
					);

			if (!filter.StateManuallyMarkedAsSent)
				returned = Array.FindAll<IBookOfSubmissionsRecordInfo>(returned, delegate(IBookOfSubmissionsRecordInfo X)
				{
					return X.State != SubmissionStateEnum.ManuallyMarkedAsSent;
				});

			// NONE turns the type filter off. Otherwise the two different enums are compared by
			// integer value, so each SubmissionTypeFilterEnum member must share its number with
			// the SubmissionTypeEnum member it selects.
			if (filter.SubmissionType != SubmissionTypeFilterEnum.NONE)
				returned = Array.FindAll<IBookOfSubmissionsRecordInfo>(returned, delegate(IBookOfSubmissionsRecordInfo X)
				{
					return (int)X.RequestType == (int)filter.SubmissionType;
				});

			return returned;
		}

		/// <summary>
		/// Collects distinct creation years as strings, skipping the OLE zero date and default
		/// DateTime. For the constructor's records this gives 2007, 2008, 2009, 2015 and 2016,
		/// without the fourth and fifth records.
		/// </summary>
		public string[] LoadYears()
		{
			// SortedDictionary keeps the keys unique and ordered; for four-digit years, text order
			// equals numeric order.
			SortedDictionary<string, string> dict = new SortedDictionary<string, string>();
			foreach (IBookOfSubmissionsRecord item in _records)
			{
				if (item.Created != DateTime.FromOADate(0) && item.Created != default(DateTime))
					dict[item.Created.Year.ToString()] = item.Created.Year.ToString();
			}

			// Keys are copied in sorted order into an array sized to the distinct count.
			string[] returned = new string[dict.Count];
			dict.Keys.CopyTo(returned, 0);
			return returned;
		}

		/// <summary>
		/// Distinct non-empty HCP codes in sorted order; for the constructor's records these are
		/// 11111000, 12345000, 97789000 and 98765000.
		/// </summary>
		public string[] LoadHCPCodes()
		{
			SortedDictionary<string, string> dict = new SortedDictionary<string, string>();
			foreach (IBookOfSubmissionsRecord item in _records)
			{
				string str = item.HCPCode;
				if (!string.IsNullOrEmpty(str))
					dict[str] = str;
			}

			string[] returned = new string[dict.Count];
			dict.Keys.CopyTo(returned, 0);
			return returned;
		}

		/// <summary>
		/// Same pattern for HIC codes, giving 111, 201, 211 and 999 for the constructor's records.
		/// </summary>
		public string[] LoadHICCodes()
		{
			SortedDictionary<string, string> dict = new SortedDictionary<string, string>();
			foreach (IBookOfSubmissionsRecord item in _records)
			{
				string str = item.HICCode;
				if (!string.IsNullOrEmpty(str))
					dict[str] = str;
			}

			string[] returned = new string[dict.Count];
			dict.Keys.CopyTo(returned, 0);
			return returned;
		}

		/// <summary>
		/// Same pattern for person names; null or empty names are left out.
		/// </summary>
		public string[] LoadHCPPeople()
		{
			SortedDictionary<string, string> dict = new SortedDictionary<string, string>();
			foreach (IBookOfSubmissionsRecord item in _records)
			{
				string str = item.HCPPersonName;
				if (!string.IsNullOrEmpty(str))
					dict[str] = str;
			}

			string[] returned = new string[dict.Count];
			dict.Keys.CopyTo(returned, 0);
			return returned;
		}

		/// <summary>
		/// A record is added only when no stored record has the same UniqueID. A record already
		/// present under that ID is left as it is, because nothing here copies fields or replaces
		/// the entry.
		/// </summary>
		public void Save(IBookOfSubmissionsRecord record, object dbTransactionContext)
		{
			// When no match exists, the record is cast to SampleBookOfSubmissionsRecord, so any
			// other implementation throws InvalidCastException. Its UniqueID is then replaced by a
			// new 32-digit "N" GUID, whatever the caller set, before it is appended.
			if (!_records.Exists(delegate(IBookOfSubmissionsRecord X)
			{
				return X.UniqueID == record.UniqueID;
			}))
			{
				((SampleBookOfSubmissionsRecord)record).UniqueID = System.Guid.NewGuid().ToString("N");
				_records.Add(record);
			}
		}
		#endregion IBookOfSubmissionPersistor Members

		/// <summary>
		/// Returns a new record that is not in _records; it becomes loadable only after Save, which
		/// also gives it a fresh UniqueID.
		/// </summary>
		public IBookOfSubmissionsRecord CreateBookOfSubmissionsRecord()
		{
			return new SampleBookOfSubmissionsRecord();
		}

        public IBosInfoList LoadInfoRecords(BosListStatus2 status, ListSelector selector, object dbTransactionContext)
		{
			if (null == status)
				throw new ArgumentNullException("status");

			if (null == status.Order)
				throw new ArgumentException("status.Order is null");

			if (status.Order.Length < 1)
				throw new ArgumentException("status.Order must be non-empty array");

			if (Array.Exists(status.Order, delegate(ListSortDescriptor D)
				{
					return null == D;
				}))
				throw new ArgumentException("status.Order contains null item");

			if (null == selector)
				throw new ArgumentNullException("selector");

			if (selector.RequestedLength < 0)
				throw new ArgumentException(string.Format("Wrong value '{0}' of selector.RequestedLength", selector.RequestedLength));

			if (selector.ExtendToLength < 0)
				throw new ArgumentException(string.Format("Wrong value '{0}' of selector.ExtendToLength", selector.ExtendToLength));

			// Zero is allowed for both lengths. ExtendToLength 0 means no extension, so the
			// comparison with RequestedLength applies only when ExtendToLength is positive.
			if ((selector.ExtendToLength > 0) && (selector.ExtendToLength < selector.RequestedLength))
				throw new ArgumentException(string.Format("selector.ExtendToLength ({0}) must be >= selector.RequestedLength ({1})", selector.ExtendToLength, selector.RequestedLength));

			// ReferenceItemValues holds one value per sort key, in the order of status.Order, so
			// the matcher can index both arrays with the same i.
			if ((null != selector.ReferenceItemValues) && (selector.ReferenceItemValues.Length != status.Order.Length))
				throw new ArgumentException(string.Format("Length of array 'selector.ReferenceItemValues' is {0}. It has to be the same length as status.Order, which is {1}.", selector.ReferenceItemValues.Length, status.Order.Length));

			// Properties are resolved once, so an unknown name fails before any loading, and the
			// sort and the matcher reuse the same PropertyInfo objects.
			PropertyInfo[] props = new PropertyInfo[status.Order.Length];

			for (int i = 0; i < props.Length; i++)
			{
				// The lookup is a case-sensitive public-instance search on the
				// IBookOfSubmissionsRecordInfo type.
				PropertyInfo prop = typeof(IBookOfSubmissionsRecordInfo).GetProperty(status.Order[i].PropertyName);
				if (null == prop)
					throw new ArgumentException(string.Format("Unknown property '{0}' used in order descriptor.", status.Order[i].PropertyName));

				props[i] = prop;
			}

			// load all filtered data
			IBookOfSubmissionsRecordInfo[] all = this.LoadInfoRecords2(status.Filter, null) as IBookOfSubmissionsRecordInfo[];

			// sort it 
			Array.Sort<IBookOfSubmissionsRecordInfo>(all, delegate(IBookOfSubmissionsRecordInfo x, IBookOfSubmissionsRecordInfo y)
			{
				// Keys are compared in Order sequence and the first non-zero result decides.
				// Array.Sort is not stable, so records equal on every key may come back in any
				// order.
				for (int i = 0; i < props.Length; i++)
				{
					PropertyInfo prop = props[i];

					// Compare already applies each key's direction, so descending keys need no
					// extra handling here.
					int res = Compare(prop.GetValue(x, null), prop.GetValue(y, null), status.Order[i].SortDirection);
					if (0 != res)
						return res;
				}

				return 0;
			});

			// precompute start position
			int I = -1;

			// With reference values, the page starts just past the reference row in the chosen
			// direction. Without them, Forward starts at 0 and Backward at the last row.
			if (null != selector.ReferenceItemValues)
			{
				// findBigger flips the matcher's answer: Forward looks for rows after the
				// reference in sort order, and Backward looks for rows before it.
				bool findBigger = (selector.Direction == RecordsetDirection.Forward);

				Predicate<IBookOfSubmissionsRecordInfo> matcher = delegate(IBookOfSubmissionsRecordInfo R)
				{
					for (int i = 0; i < props.Length; i++)
					{
						// The first key that differs decides; because Compare handles direction,
						// "bigger" here always means later in the sorted array.
						int res = Compare(props[i].GetValue(R, null), selector.ReferenceItemValues[i], status.Order[i].SortDirection);
						if (res > 0)
							return findBigger;

						if (res < 0)
							return !findBigger;
					}

					// A row equal to the reference on every key is no match, so neither direction
					// starts on it.
					return false;
				};

				switch (selector.Direction)
				{
					// FindIndex gives the first row after the reference; if there is none, I =
					// all.Length, and the Forward copy then yields an empty page and an extension
					// taken from the end.
					case RecordsetDirection.Forward:
						I = Array.FindIndex<IBookOfSubmissionsRecordInfo>(all, matcher);
						if (I < 0)
							I = all.Length;
						break;
					// FindLastIndex gives the last row before the reference, or -1 if none; the
					// Backward copy then yields an empty page and an extension from the start.
					default:
						I = Array.FindLastIndex<IBookOfSubmissionsRecordInfo>(all, matcher);
						break;
				}

			}
			else if (I < 0)
				I = selector.Direction == RecordsetDirection.Backward ? all.Length - 1 : 0;

			// compute extend length
			int ExtendToLength = Math.Max(selector.ExtendToLength, 0);

			// copy things
			IBookOfSubmissionsRecordInfo[] items;
			IBookOfSubmissionsRecordInfo[] additionalItems;

			switch (selector.Direction)
			{
				case RecordsetDirection.Forward:
					// Forward takes up to RequestedLength records starting at I, then the
					// extension records just before I. For example, with 509 records, I = 0 and 50
					// requested, Items is all[0..49] and AdditionalItems is empty.
					items = new IBookOfSubmissionsRecordInfo[Math.Min(selector.RequestedLength, (all.Length - I))];
					Array.Copy(all, I, items, 0, items.Length);

					additionalItems = new IBookOfSubmissionsRecordInfo[Math.Min(Math.Max(ExtendToLength - items.Length, 0), I)];
					Array.Copy(all, I - additionalItems.Length, additionalItems, 0, additionalItems.Length);
					break;
				default:
					// Backward takes up to RequestedLength rows ending at I, inclusive. Example:
					// 509 rows with no reference gives I = 508, and RequestedLength 50 gives Items
					// all[459..508]; with ExtendToLength 60, AdditionalItems is empty, since no
					// rows follow I.
					items = new IBookOfSubmissionsRecordInfo[Math.Min(selector.RequestedLength, I + 1)];
					Array.Copy(all, (I + 1 - items.Length), items, 0, items.Length);

					// The extension comes from the rows after I, capped at all.Length - I - 1.
					// Example: I = 9, RequestedLength 50, ExtendToLength 60 gives Items all[0..9]
					// and AdditionalItems all[10..59].
					additionalItems = new IBookOfSubmissionsRecordInfo[Math.Min(Math.Max(ExtendToLength - items.Length, 0), all.Length - I - 1)];
					Array.Copy(all, I + 1, additionalItems, 0, additionalItems.Length);
					break;
			}

			// Both arrays are new and sized exactly to their content; either may be empty, but
			// neither is null.
			return new BosInfoList()
				{
					Items = items,
					AdditionalItems = additionalItems,
				};
		}

		/// <summary>
		/// Orders two property values for one key. Null and DBNull equal each other and come before
		/// any other value in ascending order; otherwise IComparable is used, with a comparison of
		/// the ToString texts as the fallback.
		/// </summary>
		private static int Compare(object a, object b, ListSortDirection direction)
		{
			int res;
			if ((null == a) || (a is DBNull))
			{
				res = ((null == b) || (b is DBNull)) ? 0 : -1;
			}
			else
			{
				if ((null == b) || (b is DBNull))
				{
					res = 1;
				}
				else
				{
					// a's own CompareTo receives b as an object, so b must be a type a accepts;
					// DateTime, for one, throws ArgumentException for any other type, which
					// matters for reference values supplied by callers.
					IComparable comparable = a as IComparable;
					if (null != comparable)
						res = comparable.CompareTo(b);
					else
						res = a.ToString().CompareTo(b.ToString());
				}
			}

			// Descending negates the ascending result, so null values then sort last.
			return ((ListSortDirection.Ascending == direction)) ? res : -res;
		}
	}
}
