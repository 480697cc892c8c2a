using System;
using System.Collections.Generic;
using System.Text;

namespace ECommunication.Mailboxes.Sample
{
	/// <summary>
	/// Implements Sample MailboxMessage persistor.
	/// </summary>
	public class SampleMailboxMessagePersistor : IMailboxMessagePersistor, IMailboxMessagePersistor2
	{
		private DateTime? _lastMessagtesDownloadTime = null;

		private List<MailboxMessageRecordObj> _records = new List<MailboxMessageRecordObj>();
		private List<MailboxRecordObj> _mailboxes = new List<MailboxRecordObj>();

		/// <summary>
		/// Creates new instance of SampleMailboxMessagePersistor.
		/// Populates persistor with sample data.
		/// </summary>
		public SampleMailboxMessagePersistor()
		{
			GenerateData();
		}

		/// <summary>
		/// Populates persistor with sample data.
		/// </summary>
		private void GenerateData()
		{
			// The messages below link to mailboxes by their position in this list, so reordering
			// or inserting entries here moves messages to other mailboxes.
			_mailboxes = new List<MailboxRecordObj>
			{
				new MailboxRecordObj { MailboxID = "1", HICCode = "205", Name = "Mailbox 1" },
				new MailboxRecordObj { MailboxID = "2", HICCode = "222", Name = "Mailbox 2" },
				new MailboxRecordObj { MailboxID = "3", HICCode = "111", Name = "Schránka" },

				// mailboxes defined by VZP
				new MailboxRecordObj {HICCode = "999", MailboxID = "VYU_PROTOKOL", Name = "Protokoly" },
				new MailboxRecordObj {HICCode = "999", MailboxID = "VypisPojKap", Name = "Výpis pojištěnců v kapitaci" },
				new MailboxRecordObj {HICCode = "999", MailboxID = "SchrankaZZ", Name = "Schránka poskytovatele zdravotních služeb" },
				new MailboxRecordObj {HICCode = "999", MailboxID = "SEZNAM_KAP", Name = "VÝPIS REGISTROVANÝCH PACIENTŮ" },
				new MailboxRecordObj {HICCode = "999", MailboxID = "_KL2KL_ZZ", Name = "Schránka poskytovatelů zdravotních služeb" },
				new MailboxRecordObj {HICCode = "999", MailboxID = "SchrankaSvr", Name = "Schránka klienta" },
				new MailboxRecordObj {HICCode = "999", MailboxID = "_KL2KL_KLIENT", Name = "Schránka klientů portálu" },
			};
			
			MailboxMessageRecordObj record = new MailboxMessageRecordObj
			{
				UniqueID = "1",
				Created = new DateTime(2010, 10, 1),
				Creator = "Creator1",
				MessageID = "1",
				SubmissionID = "30391",
				Delivered = new DateTime(2010, 11, 1),
				Text = "Text 1",
				HasAttachments = false,
				IsNew = true,
				IsRead = false,
				IsDeleted = false,
			};
			record.SetMailbox(_mailboxes[0]);

			byte[] bytes = null;
			// The resource name is resolved relative to this type's namespace. If the resource is
			// missing, stream is null and reading its Length throws.
			using (System.IO.Stream stream = System.Reflection.Assembly.GetExecutingAssembly()
				.GetManifestResourceStream(this.GetType(), "ZPRAVA.XML"))
			{
				// The same byte array is later given to both record2 and record4, so changing its
				// contents affects both messages.
				bytes = new byte[stream.Length];
				stream.Read(bytes, 0, bytes.Length);
			}

			MailboxMessageRecordObj record2 = new MailboxMessageRecordObj
			{
				UniqueID = "MessageID100",
				Created = new DateTime(2010, 10, 2),
				Creator = "Creator2",
				MessageID = "2",
				SubmissionID = "SubmissionID100",
				Delivered = new DateTime(2010, 11, 2),
				Text = "Text 1,Text 2, Text 3, Text 4, Text 5, Text 6, Text 7, Text 8, Text 9, Text 10, Text 11, Text 12, Text 13, Text 14, Text 15, Text 1,Text 2, Text 3, Text 4, Text 5, Text 6, Text 7, Text 8, Text 9, Text 10, Text 11, Text 12, Text 13, Text 14, Text 15",
				Notice = @"NoticeRow 1
NoteRow2Text 1,Text 2, Text 3, Text 4, Text 5, Text 6, Text 7, Text 8, Text 9, Text 10, Text 11, Text 12, Text 13, Text 14, Text 15, Text 1,Text 2, Text 3, Text 4, Text 5, Text 6, Text 7, Text 8, Text 9, Text 10, Text 11, Text 12, Text 13, Text 14, Text 15",
				HasAttachments = true,
				IsNew = false,
				IsRead = true,
				IsDeleted = true,
				RawBytes = bytes,
			};
			record2.SetMailbox(_mailboxes[1]);

			MailboxMessageRecordObj record3 = new MailboxMessageRecordObj
			{
				UniqueID = "3",
				Created = new DateTime(2010, 10, 3),
				Creator = "Creator3",
				MessageID = "3",
				SubmissionID = "33",
				Delivered = new DateTime(2010, 11, 3),
				Notice = "Notice 3",
				HasAttachments = false,
				IsNew = false,
				IsRead = true,
				IsDeleted = false,
			};
			record3.SetMailbox(_mailboxes[0]);

			MailboxMessageRecordObj record4 = new MailboxMessageRecordObj
			{
				UniqueID = "4",
				Created = new DateTime(2010, 10, 31),
				Creator = "Creator4",
				MessageID = "4",
				Delivered = new DateTime(2010, 11, 30),
				HasAttachments = true,
				IsNew = true,
				IsRead = false,
				IsDeleted = false,
				RawBytes = bytes,
			};
			record4.SetMailbox(_mailboxes[1]);

			_records = new List<MailboxMessageRecordObj>
				{
				record,
				record2,
				record3,
				record4,

				};

			MailboxMessageRecordObj record5 = new MailboxMessageRecordObj
			{
				UniqueID = "5",
				Created = new DateTime(2010, 10, 04),
				Creator = "Creator5",
				MessageID = "5",
				Delivered = new DateTime(2010, 11, 04),
				Text = "VZP message",
				Notice = "VZP message notice",
				HasAttachments = false,
				IsNew = true,
				IsRead = false,
				IsDeleted = false,
			};
			record5.SetMailbox(_mailboxes[2]);

			_records.Add(record5);

			MailboxMessageRecordObj record6 = new MailboxMessageRecordObj
{
				UniqueID = "0acded26c4be4bcb9803b9327a85a856",
				Created = new DateTime(2014, 3, 4, 10, 50, 06),
				Creator = "MUDr. Karel Novák",
				MessageID = "154077",
				Delivered = new DateTime(2013, 11, 17, 06, 56, 37),
				Text = @"PredaniZpravyCSCB2B",
				Notice = null,
				HasAttachments = false,
				IsNew = false,
				IsRead = false,
				IsDeleted = false,
				HICCode="111",
			};

			record6.RawBytes = Encoding.ASCII.GetBytes(
			@"<?xml version='1.0' encoding='utf-8'?><soapenv:Envelope xmlns:soapenv=""http://schemas.xmlsoap.org/soap/envelope/""><soapenv:Header xmlns:wsa=""http://schemas.xmlsoap.org/ws/2004/08/addressing""><wsse:Security xmlns:wsse=""http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd"" soapenv:mustUnderstand=""1""><wsu:Timestamp xmlns:wsu=""http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd"" wsu:Id=""Timestamp-3883""><wsu:Created>2014-03-04T09:49:52.308Z</wsu:Created><wsu:Expires>2014-03-04T09:54:52.308Z</wsu:Expires></wsu:Timestamp><wsse:BinarySecurityToken xmlns:wsu=""http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd"" EncodingType=""http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-soap-message-security-1.0#Base64Binary"" ValueType=""http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-x509-token-profile-1.0#X509v3"" wsu:Id=""CertId-6D69A5426C7286C19F13939265923613856"">MIIFtTCCBJ2gAwIBAgIEAKW+wzANBgkqhkiG9w0BAQsFADCBtzELMAkGA1UEBhMCQ1oxOjA4BgNVBAMMMUkuQ0EgLSBRdWFsaWZpZWQgQ2VydGlmaWNhdGlvbiBBdXRob3JpdHksIDA5LzIwMDkxLTArBgNVBAoMJFBydm7DrSBjZXJ0aWZpa2HEjW7DrSBhdXRvcml0YSwgYS5zLjE9MDsGA1UECww0SS5DQSAtIEFjY3JlZGl0ZWQgUHJvdmlkZXIgb2YgQ2VydGlmaWNhdGlvbiBTZXJ2aWNlczAeFw0xMzEwMDcwNDU3MTJaFw0xNDEwMDcwNDU3MTJaMIGqMQswCQYDVQQGEwJDWjEYMBYGA1UEAwwPUG9kcGlzIEIyQiBTSU1VMSkwJwYDVQQHDCBQcmFoYSAzLCBPcmxpY2vDoSAyMDIwLzQsIDEzMCAwMDE9MDsGA1UECgw0VsWgRU9CRUNOw4EgWkRSQVZPVE7DjSBQT0rFoMWkT1ZOQSDEjEVTS8OJIFJFUFVCTElLWTEXMBUGA1UEBRMOSUNBIC0gMTAyNTc1OTYwggEiMA0GCSqGSIb3DQEBAQUAA4IBDwAwggEKAoIBAQCZWqfZkB0n6rXOlp/GvBE/oD2vP95DT2aLhlsDX9gtljzs15TRh1G1RaCa4zlH1lObpKl/1M/h5vpfLBv/KcPBB8dGvPI6pC52mYLPWJgczTaH7PCDhAqzfuXSgWhib4z6jANYjRJNuGZQgFsI81ZyOtzBZZ6O1h/nA0PWRyETiZDlpi/f7ZbxT3b+LAnZJNQWgBkZICvlTE96aw3vmgUGWLB2kBEcWdAgebSoBg5pB5dJUVrKoLzgswMCNcdCGBuIAngwFQMqzXSEuzBy9MrhhIiFeCZwZ7IKVOIIWdxGc1Rs5o2kyUv8iGLEy6gmVJWzI9vYgQXyvDKGRQsmcFEDAgMBAAGjggHSMIIBzjAVBgNVHREEDjAMgQpla2tAdnpwLmN6MA4GA1UdDwEB/wQEAwIE8DAfBgNVHSMEGDAWgBR5y9Aj6TpncJF0T9NR4uAg/eEo+zAdBgNVHQ4EFgQUw9b0XNIqkWEaTWFgJlqEujDhklowgeAGA1UdIASB2DCB1TCB0gYNKwYBBAGBuEgBASgDATCBwDCBvQYIKwYBBQUHAgIwgbAaga1UZW50byBrdmFsaWZpa292YW55IHN5c3RlbW92eSBjZXJ0aWZpa2F0IGplIHZ5ZGFuIHBvZGxlIHpha29uYSBjLiAyMjcvMjAwMCBTYi4gdiBwbGF0bmVtIHpuZW5pL1RoaXMgaXMgcXVhbGlmaWVkIHN5c3RlbSBjZXJ0aWZpY2F0ZSBhY2NvcmRpbmcgdG8gQ3plY2ggQWN0IE5vLiAyMjcvMjAwMCBDb2xsLjCBgQYDVR0fBHoweDAmoCSgIoYgaHR0cDovL3FjcmxkcDEuaWNhLmN6L3FpY2EwOS5jcmwwJqAkoCKGIGh0dHA6Ly9xY3JsZHAyLmljYS5jei9xaWNhMDkuY3JsMCagJKAihiBodHRwOi8vcWNybGRwMy5pY2EuY3ovcWljYTA5LmNybDANBgkqhkiG9w0BAQsFAAOCAQEAf/uI63O2iIKn4c6iJbdU0g4ij+w+d4xhvvmOJTr8bGxevXhEFAgq5/rEgDLoe8sBDSN2t0JKFpBvlSw2SKr8aw/J3jqcXYkWvKLkRT6yqL9CRvXR0nmRJVTxYQHj7w4pZA6EnS08qMVt9zF4yaJDId1L6CiVloO5I9+zeGQ6tv1RX3p9j6QMs4YQo9l/hNVe4KCa+0qq/cyg+6fPHLF8PMXfsbwozLRIeqomXMvkdok67e62vUovSauM6dZZ6a0q8mQw5J/1YOna8/usQbIgRUndiHo4Z/EhCU/3vQjrO9ytZ+8LD8d3LjmqhZ4YEi64ul33mUOO9ID3FRhJ5Yn/sw==</wsse:BinarySecurityToken><ds:Signature xmlns:ds=""http://www.w3.org/2000/09/xmldsig#"" Id=""Signature-3884"">
<ds:SignedInfo>
<ds:CanonicalizationMethod Algorithm=""http://www.w3.org/2001/10/xml-exc-c14n#""></ds:CanonicalizationMethod>
<ds:SignatureMethod Algorithm=""http://www.w3.org/2000/09/xmldsig#rsa-sha1""></ds:SignatureMethod>
<ds:Reference URI=""#Id-81905733"">
<ds:Transforms>
<ds:Transform Algorithm=""http://www.w3.org/2001/10/xml-exc-c14n#""></ds:Transform>
</ds:Transforms>
<ds:DigestMethod Algorithm=""http://www.w3.org/2000/09/xmldsig#sha1""></ds:DigestMethod>
<ds:DigestValue>uCoctoFuoOy6L69uokKHFB5odN8=</ds:DigestValue>
</ds:Reference>
<ds:Reference URI=""#Timestamp-3883"">
<ds:Transforms>
<ds:Transform Algorithm=""http://www.w3.org/2001/10/xml-exc-c14n#""></ds:Transform>
</ds:Transforms>
<ds:DigestMethod Algorithm=""http://www.w3.org/2000/09/xmldsig#sha1""></ds:DigestMethod>
<ds:DigestValue>urDblXmAY1wseKJKPZYk992t3Pc=</ds:DigestValue>
</ds:Reference>
</ds:SignedInfo>
<ds:SignatureValue>
BtoyC7RH0+uijLlzncX9Z/bKszSYOHxx4A93v9OL4exHXPSvdCGa6Ps4ptK8qAUZeQvnXOxJrDYx
kMRaHZS4rPClQfn3Q9cHzLLY3wiOVNdiSDPPgyvwVemsxOUSVeBsVifrGutnp2Lo+0IxnuaUocdB
U8zkhfNQugyDKvK41EuL3TrqyoNXwChZJzI9i1csRmlMnDjdkO1EXTklI2DnMwTPbJvw0ceAD9YE
tPiX5t7TDC+6OcszEeLzP/xP356j08ZHzjMIWD37X5zuewDpUEbu+FCgIEohaQh/DOHiNV7dHlE3
7OSfo6vCPp1vHYS/HPe9yae06DFnf6EPiI3oPg==
</ds:SignatureValue>
<ds:KeyInfo Id=""KeyId-6D69A5426C7286C19F13939265923623857"">
<wsse:SecurityTokenReference xmlns:wsu=""http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd"" wsu:Id=""STRId-6D69A5426C7286C19F13939265923623858""><wsse:Reference URI=""#CertId-6D69A5426C7286C19F13939265923613856"" ValueType=""http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-x509-token-profile-1.0#X509v3""></wsse:Reference></wsse:SecurityTokenReference>
</ds:KeyInfo>
</ds:Signature></wsse:Security><wsa:To>http://schemas.xmlsoap.org/ws/2004/08/addressing/role/anonymous</wsa:To><wsa:MessageID>urn:uuid:8785731561624351E11393926592835</wsa:MessageID><wsa:Action>http://www.gem.com/b2b/ziskejZpravu/ZiskejZpravuPortType/processResponse</wsa:Action><wsa:RelatesTo>urn:uuid:f8444bfe-3985-48e8-a59c-af8c4bca5227</wsa:RelatesTo></soapenv:Header><soapenv:Body xmlns:wsu=""http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd"" wsu:Id=""Id-81905733""><ns1:message xmlns:ns1=""http://www.gem.com/b2b""><ns1:subject>PredaniZpravyCSCB2B</ns1:subject><ns1:from>VZP</ns1:from><ns1:to>4t36Y3f9pZ6jx0xCf5s2</ns1:to><ns1:requestId>1615056</ns1:requestId><ns1:messageId>154077</ns1:messageId><ns1:created>2013-11-17T06:56:37.000+01:00</ns1:created><ns1:payload>PFByZWRhbmlacHJhdnlDU0NCMkIgeG1sbnM6bnMxPSJodHRwOi8veG1sbnMuZ2Vtc3lzdGVtLmN6L1ByZWRhbmlacHJhdnlDU0NCMkIiIHhtbG5zPSJodHRwOi8veG1sbnMuZ2Vtc3lzdGVtLmN6L1ByZWRhbmlacHJhdnlDU0NCMkIiPgogICA8bnMxOmNpc2VsbmlrPgogICAgICA8bnMxOm96bmFjZW5pQ2lzZWxuaWt1PlBFS1VSWjwvbnMxOm96bmFjZW5pQ2lzZWxuaWt1PgogICAgICA8bnMxOnZlcnplU3RydWt0dXJ5PjEuMDA8L25zMTp2ZXJ6ZVN0cnVrdHVyeT4KICAgICAgPG5zMTp2ZXJ6ZU9ic2FodS8+CiAgICAgIDxuczE6cGxhdG5vc3RPZD4yMDA5LTAxLTAxPC9uczE6cGxhdG5vc3RPZD4KICAgICAgPG5zMTpleHBpcmFjZT4yMDA5LTAxLTAxPC9uczE6ZXhwaXJhY2U+CiAgICAgIDxuczE6cG9waXNTdHJ1a3R1cnkvPgogICAgICA8bnMxOmZvcm1hdENpc2VsbmlrdT5DU1Y8L25zMTpmb3JtYXRDaXNlbG5pa3U+CiAgICAgIDxuczE6a29kb3ZhU3RyYW5rYT5FRThQQzg1MjwvbnMxOmtvZG92YVN0cmFua2E+CiAgICAgIDxuczE6ZGF0YT5VRXNEQkJRQUNBQUlBT3VRYkRzQUFBQUFBQUFBQUFBQUFBQU5BQUFBUzNWeWVubEVaWFpwZWtJeVFtV1V6WExhTUJTRjk1M3BPekJlCiAgICAgICAgICAgIGV6VDZzYkc5aEpDRWhKOHlCdElrT3hHYzRLQllqTEJwazJXZUJGYmQ5SEg2RE8wbUQ5RjdiZE1tOG9KaHhycEhWK2QrUjNJNjg1N2oKICAgICAgICAgICAgT293VHhnaW5OSEpjNWpxZFlwdWJ2VW9UV0ZwcUpRMStaVDRKZy9Eeko2Y2JEeTBKZDUydWtTK0hTbUVTcVZBUWtZZ3lyRDhmVy9VQwogICAgICAgICAgICA2Z3Uxa21hNzFyQ2trbDNaUUJBcUloQ2NqRzhzZ2VjNlB3K1pMRGZQbnRKc2thS0FFNTk2VU44YkRLeDYzM1Y2KzZ6YWZhMU5nVkxtCiAgICAgICAgICAgIEN1SnhOSEE2ajYzNnR1dWNqdWJ3TVNtTUxyZjJpYzhvMXA3YWV3ZFF1ODExWTNkRzJnSVZrLzdFVW9TdWM1YXFkSFBJbm1GbGsyeXgKICAgICAgICAgICAgQmFXdWFJTUJBWkwrd0lZUXVVNWZadzlyK0wxbndHSFpSMEZzbjRwUjF6bFphYk9UZVgydy82WWpOSDB4dGsweklIMlJMU3RteFFiLwogICAgICAgICAgICA2MU1GUGphNTZEVVV2RlRvTE5sYUtncjJROVlHMWVYRWhzY0E5NlhjSENmMm1HUlZJeGFTS01TajNYWWFqUUQ0WmJyUzh0NmtkK3Q5CiAgICAgICAgICAgIHl5UWJndjFrdHF6SEVPR29CL0ZYVytpajhFZDJhQTAwNUJCV3YrbGpPK0lGbUphVFRpUHhnSDhnTTdtVUgvTGVKdHhET3NPWm5YY0cKICAgICAgICAgICAgR1JpbStRN3JWWnJMTGRZSFJKUnVobGVOY2dqQVVPZlBmK3E0eTd3RTB5YTB2Qi85K1prdEFQd2orZXQ0UCs2MVNiTzhjaEVSajJLWAogICAgICAgICAgICAwWTA5TTA1UnBPUmp6U2JOSGg3U3NwTlBxSS9PUjlmMlJlUVFnVkh5UFMzYjFNR0VRZkVJU1Y0MytIUGdQeHJoYWFlNEJpREF0QWlnCiAgICAgICAgICAgIGR2ekZEaVFINm1OdG1uZVFlbWg2Zkd0VDRCNEtkbSt0MjFkVmNuNkhBbTU2Z0NnbXc0WURBRDdScW1yem9uVCtob0kyWVcwTVNQeWwKICAgICAgICAgICAgVVErczQrS3BxTU9ZNmQxclN5VkZOYVpJWUpONDNyVkZBWW9xaFNrV3FrTGhSMFJ3RG9McGVjTUxFSjhDQUxrcGpHVkVzRkxTZUZZNAogICAgICAgICAgICBNUCs5ZTEzYUErUEVDOHRIc1crblJGQlV2TjM5aXdsY2ozV2QzREJFZ3JPKzdVUUE4TmtLTWxJcUZuSlZ4OHBuUk5CU0V0dlhWd0QwCiAgICAgICAgICAgIFdXR1N1K1BBOWkyVm11ckpZOFQza2VaOGFrOUFBUDc1dFBQQmZFQm9oQU0rNzlvdnBBRDJWNG1DbTk0MWFiN1B5Z1NyZEZHMTRTSGgKICAgICAgICAgICAgQVJ6dUwxQkxCd2dBUW5qVDl3SUFBSzBHQUFCUVN3RUNGQUFVQUFnQUNBRHJrR3c3QUVKNDAvY0NBQUN0QmdBQURRQUFBQUFBQUFBQQogICAgICAgICAgICBBQUFBQUFBQUFBQUFTM1Z5ZW5sRVpYWnBla0l5UWxCTEJRWUFBQUFBQVFBQkFEc0FBQUF5QXdBQUFBQT08L25zMTpkYXRhPgogICAgICA8bnMxOnNsb3VwZWM+CiAgICAgICAgIDxuczE6cG9yYWRpPjE8L25zMTpwb3JhZGk+CiAgICAgICAgIDxuczE6bmF6ZXZTbG91cGNlLz4KICAgICAgICAgPG5zMTpkYXRvdnlUeXAvPgogICAgICAgICA8bnMxOmRlbGthLz4KICAgICAgICAgPG5zMTpleHRlcm5pPkE8L25zMTpleHRlcm5pPgogICAgICAgICA8bnMxOnBvcGlzU2xvdXBjZS8+CiAgICAgIDwvbnMxOnNsb3VwZWM+CiAgIDwvbnMxOmNpc2VsbmlrPgo8L1ByZWRhbmlacHJhdnlDU0NCMkI+Cg==</ns1:payload></ns1:message></soapenv:Body></soapenv:Envelope>");

			record6.SetMailbox(_mailboxes[2]);

			_records.Add(record6);

			MailboxMessageRecordObj record7 = new MailboxMessageRecordObj
{
				UniqueID = "59B6280CEA694B1080E545598A3F4478",
				Created = new DateTime(2012, 09, 20, 12, 50, 07),
				Creator = "MUDr. Karel Novák",
				MessageID = "99",
				SubmissionID="76SKCVRPAO",
				Delivered = new DateTime(2012, 09, 18, 13, 21, 51),
				Text = @"PrevzetiSouboruDavekZPB2B",
				Notice = null,
				HasAttachments = false,
				IsNew = false,
				IsRead = false,
				IsDeleted = false,
				HICCode="111",
			};
			record7.RawBytes = Encoding.ASCII.GetBytes(
			@"<zprava xmlns=""http://www.gem.com/b2b/wss/2"">
  <typZpravy>PrevzetiSouboruDavekZPB2B</typZpravy>
  <idPozadavku>23</idPozadavku>
  <idOdpovedi>99</idOdpovedi>
  <casVytvoreni>2012-09-18T13:21:51+02:00</casVytvoreni>
  <obsahZpravy>PHByZXZ6ZXRpU291Ym9ydURhdmVrWmRyYXZQZWNlQjJCT2Rwb3ZlZCB4bWxuczpzb2FwPSJodHRwOi8vc2NoZW1hcy54bWxzb2FwLm9yZy93c2RsL3NvYXAvIiB4bWxuczp3c2E9Imh0dHA6Ly9zY2hlbWFzLnhtbHNvYXAub3JnL3dzLzIwMDMvMDMvYWRkcmVzc2luZyIgeG1sbnM6cGxuaz0iaHR0cDovL3NjaGVtYXMueG1sc29hcC5vcmcvd3MvMjAwMy8wNS9wYXJ0bmVyLWxpbmsvIiB4bWxuczp0bnM9Imh0dHA6Ly94bWxucy5nZW1zeXN0ZW0uY3ovUHJldnpldGlTb3Vib3J1RGF2ZWtaZHJhdlBlY2VCMkIiIHhtbG5zPSJodHRwOi8veG1sbnMuZ2Vtc3lzdGVtLmN6L1ByZXZ6ZXRpU291Ym9ydURhdmVrWmRyYXZQZWNlQjJCIj4KICAgPGtvcmVsYWNlWnByYXZ5Pks3NlNLQ1ZSUEFPPC9rb3JlbGFjZVpwcmF2eT4KICAgPHRuczp0ZXh0T2Rwb3ZlZGk+WnByYWNvdsOhbsOtIHByb2LEm2hsbyDDunNwxJvFoW7Emy48L3Ruczp0ZXh0T2Rwb3ZlZGk+CiAgIDx0bnM6ZG9rdW1lbnQ+CiAgICAgIDx0bnM6bmF6ZXY+cHJvdG9rb2wubG9nPC90bnM6bmF6ZXY+CiAgICAgIDx0bnM6bWltZT50ZXh0L3BsYWluPC90bnM6bWltZT4KICAgICAgPHRuczpvYnNhaD5VRzkyYVdSaGJTQndiM1pwWkdGdElIQnZhR0ZrYTNVc0lIcGxJSEJsY3lCd2NtVnphMjlqYVd3Z2FISnZiV0ZrYTNVc0NuQnZkbWxrIFlXMGdjRzkyYVdSaGJTQmtjblZvYjNVc0lIcGxJSFp2WkdFZ2RHVmpaU0J6ZEhKMWFHOTFMQXB3YjNacFpHRnRJSEJ2ZG1sa1lXMGcgZEhKbGRHa3NJSHBsSUhOd1lXeDVJRzVoSUhCbFkya2daR1YwYVM0SzwvdG5zOm9ic2FoPgogICA8L3Ruczpkb2t1bWVudD4KICAgPHRuczpzdGF2VnlyaXplbmlQb3phZGF2a3U+MTwvdG5zOnN0YXZWeXJpemVuaVBvemFkYXZrdT4KPC9wcmV2emV0aVNvdWJvcnVEYXZla1pkcmF2UGVjZUIyQk9kcG92ZWQ+Cg==</obsahZpravy>
  <stavVyrizeniZpravy>1</stavVyrizeniZpravy>
</zprava>");

			record7.SetMailbox(_mailboxes[2]);

			_records.Add(record7);

			MailboxMessageRecordObj record8 = new MailboxMessageRecordObj
{
				UniqueID = "43DDCA28E9A44EB5A65AF95184E2CBEF",
				Created = new DateTime(2016, 03, 25, 18, 56, 24),
				Creator = "MUDr. Karel Novák",
				MessageID = "238816",
				SubmissionID="1696325",
				Delivered = new DateTime(2016, 03, 25, 18, 46, 20),
				Text = "nastaveniB2BUctu",
				HICCode = "111",
				HasAttachments = false,
				IsDeleted = false,
				IsNew = true,
				IsRead = false,
			};
			record8.RawBytes = Encoding.ASCII.GetBytes(
			@"<zprava xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema"" xmlns=""http://www.gem.com/b2b/wss/2"">
  <typZpravy>nastaveniB2BUctu</typZpravy>
  <idPozadavku>1696325</idPozadavku>
  <idOdpovedi>238816</idOdpovedi>
  <casVytvoreni>2016-03-25T18:46:20+01:00</casVytvoreni>
  <obsahZpravy>PD94bWwgdmVyc2lvbj0iMS4wIiBlbmNvZGluZz0iVVRGLTgiPz4KPGIyYjpuYXN0YXZlbmlCMkJVY3R1T2Rwb3ZlZCB4bWxuczpiMmI9Imh0dHA6Ly93d3cuZ2Vtc3lzdGVtLmN6L0IyQlVwZGF0ZSI+CiAgIDxiMmI6c3RhdlZ5cml6ZW5pUG96YWRhdmt1PgogICAgICA8YjJiOmtvZD4xPC9iMmI6a29kPgogICA8L2IyYjpzdGF2VnlyaXplbmlQb3phZGF2a3U+CjwvYjJiOm5hc3RhdmVuaUIyQlVjdHVPZHBvdmVkPg==</obsahZpravy>
  <stavVyrizeniZpravy>1</stavVyrizeniZpravy>
</zprava>");
			record8.SetMailbox(_mailboxes[2]);
			_records.Add(record8);

			MailboxMessageRecordObj record9 = new MailboxMessageRecordObj
{
				UniqueID = "2056B73339C1495F948CE161DA4D698E",
				Created = new DateTime(2016, 05, 12, 13, 35, 11),
				Creator = "MUDr. Karel Novák",
				MessageID = "99",
				SubmissionID="23",
				Delivered = new DateTime(2016, 05, 12, 14, 44, 59),
				Text = "nastaveniB2BUctu2",
				HICCode = "111",
				HasAttachments = false,
				IsDeleted = false,
				IsNew = true,
				IsRead = false,
			};
			record9.RawBytes = Encoding.ASCII.GetBytes(
@"<zprava xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema"" xmlns=""http://www.gem.com/b2b/wss/2"">
  <typZpravy>nastaveniB2BUctu2</typZpravy>
  <idPozadavku>23</idPozadavku>
  <idOdpovedi>99</idOdpovedi>
  <casVytvoreni>2012-09-18T13:21:51+02:00</casVytvoreni>
  <obsahZpravy>PD94bWwgdmVyc2lvbj0iMS4wIiBlbmNvZGluZz0iVVRGLTgiPz4NCjxuczpuYXN0YXZlbmlCMkJVY3R1Mk9kcG92ZWQgeG1sbnM6bnM9Imh0dHA6Ly93d3cuZ2Vtc3lzdGVtLmN6L0IyQlVwZGF0ZS8yLjAiPg0KICAgPG5zOnNlem5hbVByaWppbWFueWNoWnByYXY+DQogICAgICA8bnM6cHJpamltYW5hWnByYXZhPg0KICAgICAgICAgPG5zOnR5cFpwcmF2eT5Ob3RpZmlrYWNlT2JzYWh1Q2lzZWxuaWt1QjJCPC9uczp0eXBacHJhdnk+DQogICAgICAgICA8bnM6c3Rhdj5QcmlobGFzZW5pPC9uczpzdGF2Pg0KICAgICAgPC9uczpwcmlqaW1hbmFacHJhdmE+DQogICAgICA8bnM6cHJpamltYW5hWnByYXZhPg0KICAgICAgICAgPG5zOnR5cFpwcmF2eT5KUkY8L25zOnR5cFpwcmF2eT4NCiAgICAgICAgIDxuczpzdGF2PlByaWhsYXNlbmk8L25zOnN0YXY+DQogICAgICA8L25zOnByaWppbWFuYVpwcmF2YT4NCiAgIDwvbnM6c2V6bmFtUHJpamltYW55Y2hacHJhdj4NCiAgIDxuczpzdGF2VnlyaXplbmlQb3phZGF2a3U+DQogICAgICA8bnM6a29kPjE8L25zOmtvZD4NCiAgIDwvbnM6c3RhdlZ5cml6ZW5pUG96YWRhdmt1Pg0KPC9uczpuYXN0YXZlbmlCMkJVY3R1Mk9kcG92ZWQ+</obsahZpravy>
  <stavVyrizeniZpravy>1</stavVyrizeniZpravy>
</zprava>");
			record9.SetMailbox(_mailboxes[2]);
			_records.Add(record9);

			// Adds 24 records (ids "76" to "99") delivered in 2008 to the first mailbox. This
			// gives the store enough rows to exercise paging and an extra delivery year.
			for (int i = 76; i < 100; i++)
			{
				MailboxMessageRecordObj rec = new MailboxMessageRecordObj
				{
					UniqueID = i.ToString(),
					Created = new DateTime(2008, 1, 17),
					Creator = "CreatorMax",
					MessageID = i.ToString(),
					Delivered = new DateTime(2008, 1, 15),
					Text = "Text " + i.ToString(),
					Notice = "Notice " + i.ToString(),
					HasAttachments = false,
					IsNew = true,
					IsRead = false,
					IsDeleted = false
				};
				rec.SetMailbox(_mailboxes[0]);
				_records.Add(rec);
			}
		}
		#region IMailboxMessagePersistor Members

		/// <summary>
		/// Loads messages that satisfy given filter. Returns all messages if 'filter' is null.
		/// </summary>
		/// <param name="filter">Filter to appply during loading. Pass null to return all messages.</param>
		/// <param name="dbTransactionContext">Database transaction context. Has to be null.</param>
		/// <returns>Array of loaded messages. Never returns null.</returns>
		public IMailboxMessageRecord[] LoadMessages(IMailboxMessageFilter filter, object dbTransactionContext)
		{
			// The array holds the stored record objects themselves, not copies, so edits to them
			// change the store directly.
			IMailboxMessageRecord[] result =
				_records.FindAll(delegate(MailboxMessageRecordObj m) { return m.ConditionIsSatisfied(filter); }).ToArray();
			return result;
		}

		/// <summary>
		/// Loads IMailboxMessageInfoRecord instances that satisfy given filter.
		/// Returns all info records if 'filter' is null.
		/// </summary>
		/// <param name="filter">Filter to appply during loading. Pass null to return all info records.</param>
		/// <param name="dbTransactionContext">Database transaction context. Has to be null.</param>
		/// <returns>Array of loaded info records. Never returns null.</returns>
		public IMailboxMessageInfoRecord[] LoadMessageInfos(IMailboxMessageFilter filter, object dbTransactionContext)
		{
			// Each call builds new info objects from the stored records, so changing them does not
			// affect the store until SaveMessageInfos is called.
			return _records.FindAll(delegate(MailboxMessageRecordObj m) { return m.ConditionIsSatisfied(filter); }).ConvertAll(delegate(MailboxMessageRecordObj r)
					{
						MailboxMessageInfoRecordObj info;
						info = new MailboxMessageInfoRecordObj();
						info.Fill(r);
						return info as IMailboxMessageInfoRecord;
					}
			).ToArray();
		}

		/// <summary>
		/// Loads year keys (i.e. string representation of year which message were delivered)
		/// </summary>
		/// <returns></returns>
		public string[] LoadYears()
		{
			// Keying the dictionary by the year string removes duplicate years. Four-digit years
			// sort as strings in the same order as numbers, so the result is ascending, for
			// example "2008", "2010", "2012".
			SortedDictionary<string, string> result = new SortedDictionary<string, string>();
			foreach (IMailboxMessageRecord ms in _records)
			{
				// Deliveries at the OLE automation zero date or at DateTime.MinValue count as
				// unset and add no year.
				if (ms.Delivered == DateTime.FromOADate(0.0) || ms.Delivered == default(DateTime)) continue;
				result[ms.Delivered.Year.ToString()] = ms.Delivered.Year.ToString();
			}

			string[] years = new string[result.Count];
			result.Keys.CopyTo(years, 0);
			return years;
		}

		/// <summary>
		/// Saves all given records. Inserts new, updates existing records.
		/// 'records' parameter cannot be null and cannot contain null items.
		/// </summary>
		/// <param name="records">Array of records to save. It cannot be null and cannot contain null items.
		/// Each record must have unique UniqueID - otherwise the method throws ArgumentException.
		/// </param>
		/// <param name="dbTransactionContext">Database transaction context. Has to be null.</param>
		public void SaveMessages(IMailboxMessageRecord[] records, object dbTransactionContext)
		{
			foreach (IMailboxMessageRecord record in records)
			{
				// A record without an id gets a fresh 32-character hex GUID before the lookup
				// below, so it is always inserted and never matches an existing record.
				if (record.UniqueID == null)
				{
					((MailboxMessageRecordObj)record).UniqueID = Guid.NewGuid().ToString("N");
				}
				// The record is re-linked to the stored mailbox with the same MailboxID and
				// HICCode pair. If no such mailbox exists, the record keeps whatever mailbox it
				// already had.
				MailboxRecordObj mailbox = _mailboxes.Find(delegate(MailboxRecordObj X) { return X.MailboxID == record.MailboxID && X.HICCode == record.HICCode; });
				if (mailbox != null)
				{
					((MailboxMessageRecordObj)record).SetMailbox(mailbox);
				}

				int index;
				// Records match on UniqueID alone. If the same UniqueID appears twice in one call,
				// the later record replaces the earlier one.
				index = _records.FindIndex(delegate(MailboxMessageRecordObj m) { return m.UniqueID == record.UniqueID; });
				if (index < 0)
				{
					// The creation time is filled in only on insert, so an update keeps whatever
					// Created value the caller passed.
					if (record.Created == default(DateTime))
					{
						((MailboxMessageRecordObj)record).Created = DateTime.Now;
					}
					_records.Add((MailboxMessageRecordObj)record);
				}
				else
				{
					// The caller's object itself replaces the stored one. Later changes to it show
					// up in the store without another save.
					_records[index] = (MailboxMessageRecordObj)record;
				}
			}
		}

		/// <summary>
		/// Updates information stored in given message information records.
		/// 'records' parameter cannot be null and cannot contain null items.
		/// </summary>
		/// <param name="records">Array of records to save. It cannot be null and cannot contain null items.
		/// Each record must have unique UniqueID - otherwise the method throws ArgumentException.
		/// </param>
		/// <param name="dbTransactionContext">Database transaction context. Has to be null.</param>
		public void SaveMessageInfos(IMailboxMessageInfoRecord[] records, object dbTransactionContext)
		{
			foreach (IMailboxMessageInfoRecord record in records)
			{
				// Records are applied one at a time. An unknown UniqueID throws only after the
				// earlier records in the array have already been updated.
				int index = _records.FindIndex(delegate(MailboxMessageRecordObj m) { return m.UniqueID == record.UniqueID; });
				if (index < 0)
				{
					throw new ArgumentException(String.Format("The record with UniqueID '{0}' does not exist in the database", record.UniqueID));
				}
				// Only these three flags are copied; any other field of the info record is ignored
				// here.
				_records[index].IsNew = record.IsNew;
				_records[index].IsRead = record.IsRead;
				_records[index].IsDeleted = record.IsDeleted;
			}
		}

		/// <summary>
		/// Creates message record instance. The newly created instance is enriched with any
		/// necessary data by the persistor which created it.
		/// </summary>
		/// <returns></returns>
		public IMailboxMessageRecord CreateMailboxMessageRecord()
		{
			return new MailboxMessageRecordObj();
		}

		/// <summary>
		/// Loads mailboxes, that satisfy given filter. Returns all mailboxes if 'filter' is null.
		/// </summary>
		/// <param name="filter">Filter to appply during loading. Pass null to return all mailboxes.</param>
		/// <param name="dbTransactionContext">Database transaction context. Has to be null.</param>
		/// <returns>Array of loaded mailboxes. Never returns null.</returns>
		public IMailboxRecord[] LoadMailboxes(IMailboxFilter filter, object dbTransactionContext)
		{
			IMailboxRecord[] result = _mailboxes.FindAll(delegate(MailboxRecordObj m) { return ConditionIsSatisfied(m, filter); }).ToArray();
			return result;
		}

		/// <summary>
		/// Saves all given records. Inserts new, updates existing records.
		/// 'records' parameter cannot be null and cannot contain null items.
		/// </summary>
		/// <param name="records">Array of records to save. It cannot be null and cannot contain null items.
		/// Each record must have unique HICCode/MailboxID pair - otherwise the method throws ArgumentException.
		/// </param>
		/// <param name="dbTransactionContext">Database transaction context. Has to be null.</param>
		public void SaveMailboxes(IMailboxRecord[] records, object dbTransactionContext)
		{
			foreach (IMailboxRecord record in records)
			{
				int index;
				index = _mailboxes.FindIndex(
					delegate(MailboxRecordObj m) { return m.HICCode == record.HICCode && m.MailboxID == record.MailboxID; });
				if (index < 0)
				{
					_mailboxes.Add((MailboxRecordObj)record);
				}
				else
				{
					_mailboxes[index] = (MailboxRecordObj)record;
				}
			}
		}

		/// <summary>
		/// Creates message record instance. The newly created instance is enriched with any
		/// necessary data by the persistor which created it.
		/// </summary>
		/// <returns></returns>
		public IMailboxRecord CreateMailboxRecord()
		{
			return new MailboxRecordObj();
		}


		/// <summary>
		/// Applies the mailbox filter. A null filter matches every mailbox.
		/// </summary>
		private bool ConditionIsSatisfied(MailboxRecordObj record, IMailboxFilter filter)
		{
			if (filter != null)
			{
				// An empty or null MailboxID or HICCode in the filter matches every mailbox.
				if (!String.IsNullOrEmpty(filter.MailboxID) && filter.MailboxID != record.MailboxID)
				{
					return false;
				}
				if (!String.IsNullOrEmpty(filter.HICCode) && filter.HICCode != record.HICCode)
				{
					return false;
				}
				// When empty mailboxes are excluded, a mailbox is kept only if some message
				// carries the same HICCode and MailboxID.
				if (!filter.IncludeEmptyMailboxes && !_records.Exists(delegate(MailboxMessageRecordObj R) { return R.HICCode == record.HICCode && R.MailboxID == record.MailboxID; }))
				{
					return false;
				}
			}
			return true;
		}

		#endregion

		#region IMailboxMessagePersistor2 Members

		/// <summary>
		/// Loads time of last messages downloading.
		/// </summary>
		/// <param name="dbTransactionContext">Database transaction context. Has to be null.</param>
		/// <returns>Time of last messages downloading or zero value if LastMessagesDownloadTime does not exist.</returns>
		public DateTime LoadLastMessageDownloadTime(object dbTransactionContext)
		{
			// With no time saved, or after a delete, this returns DateTime.MinValue.
			return this._lastMessagtesDownloadTime.GetValueOrDefault();
		}


		/// <summary>
		/// Save time of last messages downloading.
		/// </summary>
		/// <param name="lastMessagesDownloadTime">Time of last messages downloading.</param>
		/// <param name="dbTransactionContext">Database transaction context. Has to be null.</param>
		public void SaveLastMessagesDownloadTime(DateTime lastMessagesDownloadTime, object dbTransactionContext)
		{
			this._lastMessagtesDownloadTime = lastMessagesDownloadTime;
		}


		/// <summary>
		/// Delete time of last messages downloading. 
		/// </summary>
		/// <param name="dbTransactionContext">Database transaction context. Has to be null.</param>
		/// <remarks>Needed for Poll function by command ManualMess</remarks>
		public void DeleteLastMessagesDownloadTime(object dbTransactionContext)
		{
			this._lastMessagtesDownloadTime = null;
		}
		#endregion

		#region IMailboxMessagePersistor3 Members

		/// <summary>
		/// This is the result holder returned by paged loading: the requested page, plus the
		/// neighbouring records used to fill it up to the extended length.
		/// </summary>
		private class MmInfoList : IMmInfoList
		{
			public IMailboxMessageInfoRecord[] Items { get; set; }
			public IMailboxMessageInfoRecord[] AdditionalItems { get; set; }
		}

		/// <summary>
		/// Loads messages that satisfies given parameters.
		/// Returns all records if 'filter' is null.
		/// </summary>
		/// <param name="filter">Filter to apply during loading. Pass null to return all messages.</param>
		/// <param name="dbTransactionContext">Database transaction context. Has to be null.</param>
		/// <returns>Object containing array of loaded records. Never returns null.</returns>
		public ECommunication.Mailboxes.IMmInfoList LoadMessageInfos(ECommunication.Mailboxes.MmListStatus status, ECommunication.BookOfSubmissions.ListSelector selector, object dbTransactionContext)
		{
			#region parameter validation

			// Every check runs before any loading or sorting. The order keys and any reference
			// values must correspond one-to-one, because they are compared by index in the Match
			// predicate below.
			if (status == null)
			{
				throw new ArgumentNullException("status");
			}
			if (status.Order == null)
			{
				throw new ArgumentException("status.Order is null");
			}
			if (status.Order.Length < 1)
			{
				throw new ArgumentException("status.Order must be non-empty array");
			}
			if (Array.Exists(status.Order, delegate (ECommunication.BookOfSubmissions.ListSortDescriptor D) { return D == null; }))
			{
				throw new ArgumentException("status.Order contains null item");
			}
			if (selector == null)
			{
				throw new ArgumentNullException("selector");
			}
			if (selector.RequestedLength < 0)
			{
				throw new ArgumentException(string.Format("Wrong value '{0}' of selector.RequestedLength", selector.RequestedLength));
			}
			if (selector.ExtendToLength < 0)
			{
				throw new ArgumentException(string.Format("Wrong value '{0}' of selector.ExtendToLength", selector.ExtendToLength));
			}
			// A zero ExtendToLength is allowed with any RequestedLength, since it means no
			// extension.
			if (selector.ExtendToLength > 0 && selector.ExtendToLength < selector.RequestedLength)
			{
				throw new ArgumentException(string.Format("selector.ExtendToLength ({0}) must be >= selector.RequestedLength ({1})", selector.ExtendToLength, selector.RequestedLength));
			}
			if (selector.ReferenceItemValues != null && selector.ReferenceItemValues.Length != status.Order.Length)
			{
				throw new ArgumentException(string.Format("Length of array 'selector.ReferenceItemValues' is {0}. It has to be the same length as status.Order, which is {1}.", selector.ReferenceItemValues.Length, status.Order.Length));
			}

			#endregion


			// get PropertyInfo for each member of 'orderDescriptors'
			System.Reflection.PropertyInfo[] props = new System.Reflection.PropertyInfo[status.Order.Length];
			for (int i = 0; i < props.Length; i++)
			{
				System.Reflection.PropertyInfo pInf = typeof(IMailboxMessageInfoRecord).GetProperty(status.Order[i].PropertyName);
				// check if property was not found
				if (pInf == null)
				{
					throw new ArgumentException(string.Format("Unknown property '{0}' used in order descriptor.", status.Order[i].PropertyName));
				}
				props[i] = pInf;
			}

			#region retrieve all message records

			// load all records which satisfies status.Filter
			IMailboxMessageInfoRecord[] records = this.LoadMessageInfos(status.Filter, null);

			// perform sorting
			Array.Sort(records,
				delegate (IMailboxMessageInfoRecord x, IMailboxMessageInfoRecord y)
				{
					for (int i = 0; i < props.Length; i++)
					{
						System.Reflection.PropertyInfo pi = props[i];
						// retrieve the value of property of sorting compare
						int result = Compare(pi.GetValue(x, null), pi.GetValue(y, null), status.Order[i].SortDirection);
						if (result != 0)
							return result;
					}
					return 0;
				}
			);

			#endregion

			#region find index of first requested item

			int refIndex = -1;

			// find index 'refIndex' of first requested item
			if (selector.ReferenceItemValues != null)
			{
				// if the requested recordset direction is forward then reference record is the first one after 'foundIndex'
				bool findBigger = (selector.Direction == BookOfSubmissions.RecordsetDirection.Forward);

				// Finds where paging starts relative to selector.ReferenceItemValues, honouring
				// each key's sort direction. Forward matches only records strictly after the
				// reference values, and Backward only records strictly before them. A record equal
				// to the reference on every key never matches, so the reference item itself is
				// left out of the page.
				Predicate<IMailboxMessageInfoRecord> Match = delegate (IMailboxMessageInfoRecord R)
				{
					for (int i = 0; i < props.Length; i++)
					{
						// retrieve the value of property of sorting compare
						int result = Compare(props[i].GetValue(R, null), selector.ReferenceItemValues[i], status.Order[i].SortDirection);
						if (result > 0) return findBigger;
						if (result < 0) return !findBigger;
					}
					return false;
				};

				if (selector.Direction == BookOfSubmissions.RecordsetDirection.Forward)
				{
					// The first record after the reference. If none exists, refIndex becomes
					// records.Length, which gives an empty Items array in the Forward branch
					// below.
					refIndex = Array.FindIndex(records, Match);
					if (refIndex < 0)
					{
						refIndex = records.Length;
					}
				}
				else
				{
					// The last record before the reference. If none exists, refIndex stays -1, and
					// the Backward branch below then yields an empty Items array.
					refIndex = Array.FindLastIndex(records, Match);
				}
			}
			else
			{
				if (selector.Direction == BookOfSubmissions.RecordsetDirection.Forward)
				{
					// With no reference values, Forward paging starts at the first sorted record
					// and Backward paging at the last one. For an empty result refIndex is -1
					// here, and both branches below still produce empty arrays.
					refIndex = 0;
				}
				else
				{
					refIndex = records.Length - 1;
				}
			}

			#endregion

			#region make list of records and list of additional records

			// A zero ExtendToLength means no extension. Validation has already ensured that a
			// non-zero value is at least RequestedLength.
			int surroundingLength = Math.Max(selector.ExtendToLength, 0);

			// make list of records and list of additional records

			IMailboxMessageInfoRecord[] ret;
			IMailboxMessageInfoRecord[] additionalInfo;
			if (selector.Direction == BookOfSubmissions.RecordsetDirection.Forward)
			{
				// Items are taken from refIndex toward the end, and AdditionalItems are the
				// records just before refIndex, used to fill up to ExtendToLength. For example,
				// with 10 records, refIndex 7, RequestedLength 5 and ExtendToLength 6: Items is
				// records 7..9 (3 items), and AdditionalItems is min(6-3, 7) = 3 records, 4..6.
				ret = new IMailboxMessageInfoRecord[Math.Min(selector.RequestedLength, records.Length - refIndex)];
				Array.Copy(records, refIndex, ret, 0, ret.Length);

				// make list of 'additionalInfo' records. These records are some of those which are before 'refIndex'
				additionalInfo = new IMailboxMessageInfoRecord[Math.Min(Math.Max(surroundingLength - ret.Length, 0), refIndex)];
				Array.Copy(records, refIndex - additionalInfo.Length, additionalInfo, 0, additionalInfo.Length);

			}
			else
			{
				// Items end at refIndex inclusive, and AdditionalItems are the records just after
				// it. For example, with 10 records, refIndex 2, RequestedLength 5 and
				// ExtendToLength 6: Items is records 0..2 (3 items), and AdditionalItems is
				// min(6-3, 10-2-1) = 3 records, 3..5. When refIndex is -1, Items is empty, and
				// AdditionalItems is taken from the start of the array.
				ret = new IMailboxMessageInfoRecord[Math.Min(selector.RequestedLength, refIndex + 1)];
				Array.Copy(records, refIndex + 1 - ret.Length, ret, 0, ret.Length);

				// make list of 'additionalInfo' records. These records are some of those which are after 'refIndex'
				additionalInfo = new IMailboxMessageInfoRecord[Math.Min(Math.Max(surroundingLength - ret.Length, 0), records.Length - refIndex - 1)];
				Array.Copy(records, refIndex + 1, additionalInfo, 0, additionalInfo.Length);
			}

			#endregion

			return new MmInfoList { Items = ret, AdditionalItems = additionalInfo };
		}


		/// <summary>
		/// Compares two values when only System.IComparable is known.
		/// Handles difficulties with comparing values when one of the values is null or DBNull.Value.
		/// Null and DBNull.Value are considered lesser that any value otherwise (these values are ignored by direction).
		/// </summary>
		/// <param name="a">Value A to compare.</param>
		/// <param name="b">Value B to compare.</param>
		/// <param name="direction">direction of comparison, if direction is Descending then the result of comparison is negated.</param>
		/// <returns> 0 - equal; 1 - A &gt; B; -1 - A &lt; B</returns>
		private static int Compare(object a, object b, System.ComponentModel.ListSortDirection direction)
		{		
			// Null and DBNull rank below any value when the direction is Ascending. Because the
			// direction is applied to them as well, they come first in Ascending order and last in
			// Descending order. Two nulls are equal.
			if (a == null || a is DBNull)
			{
				if (b == null || b is DBNull)
				{
					return 0; // a is null and b is null
				}
				return (direction == System.ComponentModel.ListSortDirection.Ascending) ? -1 : 1; // a is null, b is not null
			}

			if (b == null || b is DBNull)
			{
				return (direction == System.ComponentModel.ListSortDirection.Ascending) ? 1 : -1; // a is not null, b is null
			}

			// Only a is required to be IComparable. Mixed types, such as an int key compared with
			// a reference value of another type, fail inside CompareTo.
			System.IComparable comparable = a as System.IComparable;
			if (comparable == null)
			{
				throw new ArgumentException(string.Format("Attempt to compare type '{0}', which is not comparable.", a.GetType().FullName));
			}
			int result = comparable.CompareTo(b);

			return (direction == System.ComponentModel.ListSortDirection.Ascending) ? result : -result;
		}
		#endregion
	}
}
