/*
 * Models one FDAVKA invoice as an F header record followed by BillRequest parts. Parse cuts the
 * text into CRLF lines, reads the first as the header and groups the rest so that every line not
 * starting with D opens a new request while D lines stay with the request before them. Validate
 * checks the header and then each request in order, handing each the record type that precedes it,
 * and ToString writes the structure back as text.
 */
using System;
using System.Collections.Generic;

namespace ECommunication.HIFileObjects
{
    /// <summary>
    /// Faktura FDAVKA: veta F a za ni pozadavky (V, Z, K) s jejich vetami.
    /// </summary>
    public class Bill : IHIPart<BillRequest>
    {
        public Bill()
        {
            Clear();
        }

        public Version DrVersion { get; private set; }
        public int ErrorCode { get; private set; }
        public int WarningCode { get; private set; }

        public HIRecord Header { get; private set; }
        public List<BillRequest> Rows { get; private set; }

        public void Clear()
        {
            ErrorCode = 0;
            WarningCode = 0;
            Header = HIRecord.Create_FDavka_F();
            Rows = new List<BillRequest>();
        }

        public decimal GetBillRequestPrice()
        {
            decimal price = decimal.Zero;
            foreach (BillRequest request in Rows)
                price += request.Price;
            return price;
        }

        /// <summary>
        /// Veta F a radky pozadavku oddelene CRLF (konci CRLF); pozadavek zacina vetou V, Z nebo K.
        /// </summary>
        public void Parse(string content)
        {
            if (string.IsNullOrEmpty(content))
                throw new ArgumentNullException("content");
            // Clearing first makes a second Parse replace earlier rows instead of adding to them.
            Clear();
            string[] lines = content.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            Header.Parse(lines[0]);
            int start = 1;
            // The loop runs one step past the last index so the final request is flushed; for
            // lines F, V, D, D, Z, D it emits indices 1 to 3 at i = 4 and indices 4 to 5 at i = 6,
            // while a text holding only the F line yields no requests.
            for (int i = 2; i <= lines.Length; i++)
            {
                if (i < lines.Length && lines[i].StartsWith("D", StringComparison.Ordinal))
                    continue;
                if (start < lines.Length)
                {
                    BillRequest request = BillRequest.Create(lines[start].Substring(0, 1));
                    request.Parse(string.Join("\r\n", lines, start, i - start) + "\r\n");
                    Rows.Add(request);
                }
                start = i;
            }
        }

        public void Validate(HIRecordTypeEnum? previousRecordType)
        {
            ErrorCode = 0;
            WarningCode = 0;
            Header.Validate(previousRecordType);
            // A header error stops validation before any request is checked and gives ErrorCode 1;
            // a request error gives 2, and warnings set bit 1 for the header and bit 2 for
            // requests, so both together give 3.
            if (Header.ErrorCode > 0)
            {
                ErrorCode = 1;
                return;
            }
            if (Header.WarningCode > 0)
                WarningCode |= 1;
            // The first request follows the F header; each later one follows the type named by the
            // previous request's header TYP.
            HIRecordTypeEnum? prev = HIRecordTypeEnum.FDavka_F;
            foreach (BillRequest request in Rows)
            {
                request.Validate(prev);
                if (request.ErrorCode > 0)
                {
                    ErrorCode = 2;
                    return;
                }
                if (request.WarningCode > 0)
                    WarningCode |= 2;
                prev = HIRecord.GetRecordType(HIFileTypeEnum.FDavka, request.Header["TYP"].Value);
            }
        }

        public override string ToString()
        {
            string result = Header.ToString() + "\r\n";
            foreach (BillRequest request in Rows)
                result += request.ToString();
            return result;
        }
    }
}
