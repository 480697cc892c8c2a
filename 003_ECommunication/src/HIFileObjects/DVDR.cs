/*
 * Parses text such as "12:6.2.1" into DokladNumber "12" and DrVersion 6.2.1, and Create returns
 * null for null, empty or non-matching input.
 */
using System;
using System.Text.RegularExpressions;

namespace ECommunication.HIFileObjects
{
    class DVDR
    {
        private DVDR() { }

        public static DVDR Create(string DVDR)
        {
            if (!string.IsNullOrEmpty(DVDR))
            {
                // Input is trimmed before matching. The version parts allow 1–2, 1–2 and 1–3
                // digits, so "05:10.1.1000" fails and yields null.
                Match match = Regex.Match(DVDR.Trim(), @"^(?<DOKLAD>\d{2}):(?<VERZIA>\d{1,2}\.\d{1,2}\.\d{1,3})\s*$");

                if (match.Success)
                    return new DVDR()
                    {
                        DokladNumber = match.Result("${DOKLAD}"),
                        DrVersion = new Version(match.Result("${VERZIA}"))
                    };
            }
            return null;
        }

        public string DokladNumber { get; private set; }
        public Version DrVersion { get; private set; }
    }
}
