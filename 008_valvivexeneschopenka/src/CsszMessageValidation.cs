/*
 * Runs static checks on one electronic sick-note form held as an XmlElement, covering dates of
 * incapacity, outings, addresses, diagnoses, provider numbers, branch codes, hospitalisation and
 * change notices. Each public method is independent and takes the form's root element. It builds a
 * namespace manager that binds the prefix h, reads nodes by relative XPath, and returns null when
 * the check passes or a ValidationResult carrying a Czech message and an element name. Several
 * checks branch on the typFormulare attribute (HPNDil1, HPNDil2, HPNHOL). Some checks share
 * private helpers for diagnosis codes, provider numbers and boolean flags. No state is kept
 * between calls, so the checks can run in any order.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Xml;

namespace valvivex.eneschopenka
{
    /// <summary>
    /// Kontrolní logika pro elektronickou neschopenku.
    /// </summary>
    public class CsszMessageValidation
    {

        /// <summary>
        /// Kontrola datumu vystavení.
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public static ValidationResult Validate3(XmlElement element)
        {
            // Every checker starts from a null result, which means the check passed. Each failing
            // branch stores a ValidationResult; its second argument names the element the message
            // points at, so a caller can mark that field.
            ValidationResult validationResult = null;
            // The manager is rebuilt on every call because the XPath below uses the h prefix.
            // Without a manager that defines h, SelectSingleNode cannot resolve the prefixed
            // names.
            XmlNamespaceManager nsmgr = buildNsMgr(element);

            // Selecting text() rather than the element makes an element that is present but empty
            // come back as null. So an empty VystaveniDatum is reported as not passed, the same as
            // a missing one.
            XmlNode node = element.SelectSingleNode("h:NeschopnostPrace/h:VystaveniDatum/text()", nsmgr);

            if (node == null)
                validationResult = new ValidationResult("Není předáno datum vystavení.", "VystaveniDatum");
            else
            {
                DateTime dt = DateTime.MinValue;
                // The value is trimmed and parsed with the invariant culture, so the outcome does
                // not depend on the server's regional settings. A value that does not parse is
                // reported before any range test runs.
                if (!DateTime.TryParse(node.Value.Trim(), CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
                    validationResult = new ValidationResult("Hodnota datum vystavení není datum.", "VystaveniDatum");
                else
                {
                    // Musí být větší než 1.1.2010 (31.12.2009)
                    if (dt.CompareTo(new DateTime(2009, 12, 31)) <= 0)
                        validationResult = new ValidationResult("Vystaveno dne musí být vyšší než 31.12.2009.", "VystaveniDatum");
                }
            }

            // Only one problem is ever reported here: a missing date, an unparsable date, or a
            // date on or before the cutoff, in that order of precedence.
            return validationResult;
        }

        /// <summary>
        /// Kontrola datumu rozhodnutí ukončení.
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public static ValidationResult Validate4(XmlElement element)
        {
            // Same shape as the issue-date check but applied to RozhodnutiDatum. The decision date
            // is therefore mandatory for any form this check is run on.
            ValidationResult validationResult = null;
            XmlNamespaceManager nsmgr = buildNsMgr(element);

            // As with the issue date, an empty RozhodnutiDatum element yields a null text node and
            // produces the "not passed" message rather than the "not a date" one.
            XmlNode node = element.SelectSingleNode("h:NeschopnostPrace/h:RozhodnutiDatum/text()", nsmgr);

            if (node == null)
                validationResult = new ValidationResult("Není předáno datum rozhodnutí o ukončení.", "RozhodnutiDatum");
            else
            {
                DateTime dt = DateTime.MinValue;
                // The cutoff test that follows uses CompareTo <= 0, so the cutoff day itself fails
                // and the first day after it is the earliest accepted decision date.
                if (!DateTime.TryParse(node.Value.Trim(), CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
                    validationResult = new ValidationResult("Hodnota datum rozhodnutí o ukončení není datum.", "RozhodnutiDatum");
                else
                {
                    // Musí být větší než 1.1.2010 (31.12.2009)
                    if (dt.CompareTo(new DateTime(2009, 12, 31)) <= 0)
                        validationResult = new ValidationResult("Datum rozhodnutí o ukončení musí být vyšší než 31.12.2009.", "RozhodnutiDatum");
                }
            }

            return validationResult;
        }

        /// <summary>
        /// Datum vystavení vs datum neschopen od.
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public static ValidationResult Validate5(XmlElement element)
        {
            // Compares the issue date with the start of incapacity. Both must be present before
            // either is parsed, so a missing start date is reported even when the issue date is
            // malformed.
            ValidationResult validationResult = null;
            XmlNamespaceManager nsmgr = buildNsMgr(element);

            XmlNode node = element.SelectSingleNode("h:NeschopnostPrace/h:VystaveniDatum/text()", nsmgr);

            if (node == null)
                validationResult = new ValidationResult("Není předáno datum vystavení.", "VystaveniDatum");
            else
            {
                // The start date is looked up only after the issue date exists. If both are
                // missing, only the issue-date message is returned.
                XmlNode node1 = element.SelectSingleNode("h:NeschopnostPrace/h:NeschopnostPraceZacatekDatum/text()", nsmgr);

                if (node1 == null)
                    validationResult = new ValidationResult("Není předáno datum neschopen od.", "NeschopnostPraceZacatekDatum");
                else
                {
                    DateTime dt = DateTime.MinValue;
                    // The issue date is parsed before the start date. When both are malformed, the
                    // message names VystaveniDatum.
                    if (!DateTime.TryParse(node.Value.Trim(), CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
                        validationResult = new ValidationResult("Hodnota datum vystavení není datum.", "VystaveniDatum");
                    else
                    {
                        DateTime dt1 = DateTime.MinValue;
                        // The allowed window is one-sided: the start may be any number of days
                        // before the issue date but at most one day after it. Issued on day D, a
                        // start of D or D+1 passes and D+2 fails, because D.AddDays(1) is then
                        // earlier than the start.
                        if (!DateTime.TryParse(node1.Value.Trim(), CultureInfo.InvariantCulture, DateTimeStyles.None, out dt1))
                            validationResult = new ValidationResult("Hodnota datum neschopen od není datum.", "NeschopnostPraceZacatekDatum");
                        else
                        {
                            // Neschopen práce od může být stejný
                            if (dt.AddDays(1).CompareTo(dt1) < 0)
                                validationResult = new ValidationResult("Neschopen práce od může být stejný nebo o jeden den vyšší než datum vystavení.", "NeschopnostPraceZacatekDatum");
                        }
                    }
                }
            }

            // An earlier start than the issue date is never flagged here. Only a start more than
            // one day later produces a result.
            return validationResult;
        }


        
        /// <summary>
        /// Datum neschopen od vs datum neschopen do.
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public static ValidationResult Validate7(XmlElement element)
        {
            // Checks that the end of incapacity is not before its start. The end date is required
            // whenever this check runs.
            ValidationResult validationResult = null;
            XmlNamespaceManager nsmgr = buildNsMgr(element);

            XmlNode node = element.SelectSingleNode("h:NeschopnostPrace/h:NeschopnostPraceZacatekDatum/text()", nsmgr);

            if (node == null)
                validationResult = new ValidationResult("Není předáno datum neschopen od.", "NeschopnostPraceZacatekDatum");
            else
            {
                // NeschopnostPraceKonecDatum is fetched only after the start date is known to
                // exist. Both are needed for the comparison, and each missing one has its own
                // message.
                XmlNode node1 = element.SelectSingleNode("h:NeschopnostPrace/h:NeschopnostPraceKonecDatum/text()", nsmgr);

                if (node1 == null)
                    validationResult = new ValidationResult("Není předáno datum neschopen do.", "NeschopnostPraceKonecDatum");
                else
                {
                    DateTime dt = DateTime.MinValue;
                    // The start is parsed first, so with two bad values the start field is named.
                    if (!DateTime.TryParse(node.Value.Trim(), CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
                        validationResult = new ValidationResult("Hodnota datum neschopnost od není datum.", "NeschopnostPraceZacatekDatum");
                    else
                    {
                        DateTime dt1 = DateTime.MinValue;
                        // The comparison that follows fails only when start is strictly later than
                        // end. A one-day incapacity with equal dates passes; start D with end D-1
                        // fails.
                        if (!DateTime.TryParse(node1.Value.Trim(), CultureInfo.InvariantCulture, DateTimeStyles.None, out dt1))
                            validationResult = new ValidationResult("Hodnota datum neschopen do není datum.", "NeschopnostPraceKonecDatum");
                        else
                        {
                            // Neschopen do musí být větší a nebo stejně jako od.
                            if (dt.CompareTo(dt1) > 0)
                                validationResult = new ValidationResult("Neschopen práce do musí být vyšší nebo stejný jako datum neschopen od.", "NeschopnostPraceKonecDatum");
                        }
                    }
                }
            }

            return validationResult;
        }


        /// <summary>
        /// Datum rozhodnutí vs datum do.
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public static ValidationResult Validate8(XmlElement element)
        {
            // Limits how far the end of incapacity may lie after the decision to end it. Both
            // dates are required for this check.
            ValidationResult validationResult = null;
            XmlNamespaceManager nsmgr = buildNsMgr(element);

            XmlNode node = element.SelectSingleNode("h:NeschopnostPrace/h:RozhodnutiDatum/text()", nsmgr);

            if (node == null)
                validationResult = new ValidationResult("Není předáno datum rozhodnutí o ukončení.", "RozhodnutiDatum");
            else
            {
                XmlNode node1 = element.SelectSingleNode("h:NeschopnostPrace/h:NeschopnostPraceKonecDatum/text()", nsmgr);

                if (node1 == null)
                    validationResult = new ValidationResult("Není předáno datum neschopen do.", "NeschopnostPraceKonecDatum");
                else
                {
                    // dtrozh holds the decision date and dtdo the end date. The names matter for
                    // the comparison below, where only dtrozh is shifted.
                    DateTime dtrozh = DateTime.MinValue;
                    if (!DateTime.TryParse(node.Value.Trim(), CultureInfo.InvariantCulture, DateTimeStyles.None, out dtrozh))
                        validationResult = new ValidationResult("Hodnota datum rozhonutí o ukončení není datum.", "RozhodnutiDatum");
                    else
                    {
                        DateTime dtdo = DateTime.MinValue;
                        // With decision day D, an end date up to D+3 passes and D+4 fails, because
                        // D.AddDays(3) is then earlier. An end date before the decision is never
                        // flagged by this method.
                        if (!DateTime.TryParse(node1.Value.Trim(), CultureInfo.InvariantCulture, DateTimeStyles.None, out dtdo))
                            validationResult = new ValidationResult("Hodnota datum neschopen do není datum.", "NeschopnostPraceKonecDatum");
                        else
                        {
                            // Neschopen práce do může být větší, jen o 3 dny od data rozhodnutí.
                            if (dtrozh.AddDays(3).CompareTo(dtdo) < 0)
                                validationResult = new ValidationResult("Neschopen práce do může být větší než datum rozhodnutí max. o 3 dny.", "NeschopnostPraceKonecDatum");
                        }
                    }
                }
            }

            return validationResult;
        }

        /// <summary>
        /// Datum rozhodnutí vs dnešní datum.
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public static ValidationResult Validate9(XmlElement element)
        {
            // Rejects a decision date in the future relative to the machine clock at the moment of
            // the call.
            ValidationResult validationResult = null;
            XmlNamespaceManager nsmgr = buildNsMgr(element);

            XmlNode node = element.SelectSingleNode("h:NeschopnostPrace/h:RozhodnutiDatum/text()", nsmgr);

            if (node == null)
                validationResult = new ValidationResult("Není předáno datum rozhodnutí o ukončení.", "RozhodnutiDatum");
            else
            {
                DateTime dt = DateTime.MinValue;
                // A date without a time part parses as midnight, which is never later than
                // DateTime.Now on the same day. So today's date passes and tomorrow's fails. If
                // the value carries a time later than now, it fails even on the current day.
                if (!DateTime.TryParse(node.Value.Trim(), CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
                    validationResult = new ValidationResult("Hodnota datum rozhodnutí o ukončení není datum.", "RozhodnutiDatum");
                else
                {
                    // Datum rozhodnutí musí být menší nebo stejný než dnešní datum.
                    if (dt.CompareTo(DateTime.Now) > 0)
                        validationResult = new ValidationResult("Datum rozhodnutí o ukončení nesmí být vyšší než dnešní datum.", "RozhodnutiDatum");
                }
            }

            return validationResult;
        }

        /// <summary>
        /// Kontrola vycházek. Datum od.
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public static ValidationResult Validate10(XmlElement element)
        {
            // Checks the start date of the permitted outings against the start of incapacity. The
            // whole check is skipped when the form has no VychazkyZacatekDatum element.
            ValidationResult validationResult = null;
            XmlNamespaceManager nsmgr = buildNsMgr(element);


            // The element is first selected without text() only to test whether it exists. Its
            // absence is allowed and leaves the result null.
            XmlNode node = element.SelectSingleNode("h:Vychazky/h:VychazkyZacatekDatum", nsmgr);

            if (node != null)
            {
                // Re-selecting with text() separates an element that is present but empty, which
                // is an error, from one that is absent, which is allowed.
                node = element.SelectSingleNode("h:Vychazky/h:VychazkyZacatekDatum/text()", nsmgr);

                if (node == null)
                    validationResult = new ValidationResult("Není naplněna hodnota datum vycházky od.", "VychazkyZacatekDatum");
                else
                {
                    // Once outings are declared, the incapacity start becomes mandatory, because
                    // the outing date is compared against it.
                    XmlNode node1 = element.SelectSingleNode("h:NeschopnostPrace/h:NeschopnostPraceZacatekDatum/text()", nsmgr);

                    if (node1 == null)
                        validationResult = new ValidationResult("Není předáno datum neschopen od.", "NeschopnostPraceZacatekDatum");
                    else
                    {
                        DateTime dt = DateTime.MinValue;
                        if (!DateTime.TryParse(node.Value.Trim(), CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
                            validationResult = new ValidationResult("Hodnota datum vycházky od není datum.", "VychazkyZacatekDatum");
                        else
                        {
                            DateTime dt1 = DateTime.MinValue;
                            // The check below accepts an outing start equal to or later than the
                            // incapacity start. The outing start is parsed first, so its message
                            // wins when both values are malformed.
                            if (!DateTime.TryParse(node1.Value.Trim(), CultureInfo.InvariantCulture, DateTimeStyles.None, out dt1))
                                validationResult = new ValidationResult("Hodnota datum neschopen od není datum.", "NeschopnostPraceZacatekDatum");
                            else
                            {
                                // Datum vycházky od musí být vyšší nebo stejné jako datum neschopen od.
                                if (dt.CompareTo(dt1) < 0)
                                    validationResult = new ValidationResult("Datum vycházky od musí být vyšší nebo stejné jako datum vystavení.", "VychazkyZacatekDatum");
                            }
                        }
                    }
                }
            }

            return validationResult;
        }

        /// <summary>
        /// Kontrola vycházek.
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public static ValidationResult Validate11(XmlElement element)
        {
            // Validates the first (morning) outing window. Two separate sources are checked
            // depending on the form type: the Vychazky block on HPNDil1 and HPNDil2 forms, and the
            // ZmenaVychazek block on other forms.
            ValidationResult validationResult = null;
            XmlNamespaceManager nsmgr = buildNsMgr(element);

            // GetAttribute returns an empty string when the attribute is absent, so forms without
            // a type skip straight to the ZmenaVychazek checks below.
            string attr = element.GetAttribute("typFormulare");
            if (!String.IsNullOrWhiteSpace(attr))
            {
                // For the two form types named here, the method always returns from inside this
                // block. The change-of-outings checks further down are never reached for them.
                if ((attr.CompareTo("HPNDil1") == 0) || (attr.CompareTo("HPNDil2") == 0))
                {
                    // The outing date acts as the switch. Without it no times may be present; with
                    // it both morning times are required.
                    XmlNode node = element.SelectSingleNode("h:Vychazky/h:VychazkyZacatekDatum", nsmgr);

                    XmlNode node1 = element.SelectSingleNode("h:Vychazky/h:VychazkaDopoledneZacatekCas", nsmgr);
                    XmlNode node2 = element.SelectSingleNode("h:Vychazky/h:VychazkaDopoledneKonecCas", nsmgr);

                    // No outing date and no morning times is a valid combination and leaves the
                    // result null.
                    if (node == null)
                    {
                        if ((node1 != null) || (node2 != null))
                            validationResult = new ValidationResult("Není vyplněno datum vycházky od.", "VychazkyZacatekDatum");
                    }
                    else
                    {
                        // The chain of "if null" guards stops at the first problem. The order is:
                        // start element missing, end element missing, start blank, end blank.
                        if (validationResult == null)
                            if (node1 == null)
                                validationResult = new ValidationResult("Není vyplněn začátek 1. vycházky.", "VychazkaDopoledneZacatekCas");

                        if (validationResult == null)
                            if (node2 == null)
                                validationResult = new ValidationResult("Není vyplněn konec 1. vycházky.", "VychazkaDopoledneKonecCas");

                        if (validationResult == null)
                            if (node1 != null)
                                if (string.IsNullOrWhiteSpace(node1.InnerText))
                                    validationResult = new ValidationResult("Není vyplněn začátek 1. vycházky.", "VychazkaDopoledneZacatekCas");

                        if (validationResult == null)
                            if (node2 != null)
                                if (string.IsNullOrWhiteSpace(node2.InnerText))
                                    validationResult = new ValidationResult("Není vyplněn konec 1. vycházky.", "VychazkaDopoledneKonecCas");

                        // Returning here guarantees that node1 and node2 are non-null and
                        // non-blank before their text is measured and cut below.
                        if (validationResult != null)
                            return validationResult;

                        // The time is read from fixed positions as HH:MM. Hours are characters 0-1
                        // and minutes are characters 3-4. Text shorter than 5 characters is
                        // reported as a wrong time. A part that does not parse stays 0, so "xx:30" is read
                        // as 00:30.
                        if (node1.InnerText.Length < 5)
                            return new ValidationResult("Začátek 1. vycházky musí být ve tvaru HH:MM.", "VychazkaDopoledneZacatekCas");
                        // The start-time length is tested first, so a short start time is reported
                        // even when the end time is also short.
                        if (node2.InnerText.Length < 5)
                            return new ValidationResult("Konec 1. vycházky musí být ve tvaru HH:MM.", "VychazkaDopoledneKonecCas");
                        // one and two hold the start hour and minute, and ten and thir hold the
                        // end hour and minute. The values are compared as numbers, with no range
                        // check on hours or minutes.
                        int one = 0;
                        int.TryParse(node1.InnerText.Substring(0, 2), out one);
                        int two = 0;
                        int.TryParse(node1.InnerText.Substring(3, 2), out two);
                        int ten = 0;
                        int.TryParse(node2.InnerText.Substring(0, 2), out ten);
                        int thir = 0;
                        int.TryParse(node2.InnerText.Substring(3, 2), out thir);
                        // The window passes only when the end is strictly later than the start: a
                        // later hour, or the same hour with a later minute. For example,
                        // 07:45–08:10 passes (8 > 7), 10:15–10:40 passes (same hour, 40 > 15), and
                        // 10:15–10:15 fails.
                        if ((ten >= one) && ((ten != one) || (thir > two)))
                            return validationResult;
                        validationResult = new ValidationResult("Vycházka (první) končí dříve než začíná.", "VychazkaDopoledneZacatekCas");
                    }
                    // When the outing date is absent and no times were given, this returns null
                    // without reaching the change-of-outings checks.
                    return validationResult;
                }
            }


            // This part runs for forms of any other type, including those with no typFormulare. It
            // applies only when outings are being newly permitted.
            XmlNode node4 = element.SelectSingleNode("h:ZmenaVychazek/h:PovoleniVychazek", nsmgr);

            if ((node4 != null) && (!string.IsNullOrWhiteSpace(node4.InnerText)))
            {
                // Only the literal values "true" and "1" switch on the time checks. Any other
                // text, such as "false" or "0", skips them.
                if ((node4.InnerText == "true") || (node4.InnerText == "1"))
                {
                    // Here the times are read from ZmenaVychazek, not from Vychazky, and the
                    // outing date is not required by this method.
                    XmlNode node1 = element.SelectSingleNode("h:ZmenaVychazek/h:VychazkaDopoledneZacatekCas", nsmgr);
                    XmlNode node2 = element.SelectSingleNode("h:ZmenaVychazek/h:VychazkaDopoledneKonecCas", nsmgr);

                    if (validationResult == null)
                        if (node1 == null)
                            validationResult = new ValidationResult("Není vyplněn začátek 1. vycházky.", "VychazkaDopoledneZacatekCas");


                    if (validationResult == null)
                        if (node2 == null)
                            validationResult = new ValidationResult("Není vyplněn konec 1. vycházky.", "VychazkaDopoledneKonecCas");

                    if (validationResult == null)
                        if (node1 != null)
                            if (string.IsNullOrWhiteSpace(node1.InnerText))
                                validationResult = new ValidationResult("Není vyplněn začátek 1. vycházky.", "VychazkaDopoledneZacatekCas");

                    if (validationResult == null)
                        if (node2 != null)
                            if (string.IsNullOrWhiteSpace(node2.InnerText))
                                validationResult = new ValidationResult("Není vyplněn konec 1. vycházky.", "VychazkaDopoledneKonecCas");

                    // The HH:MM length checks stay inside the guard chain instead of returning
                    // early. A blank or missing time is therefore reported without its text ever
                    // being measured.
                    if (validationResult == null)
                        if (node1.InnerText.Length < 5)
                            validationResult = new ValidationResult("Začátek 1. vycházky musí být ve tvaru HH:MM.", "VychazkaDopoledneZacatekCas");

                    if (validationResult == null)
                        if (node2.InnerText.Length < 5)
                            validationResult = new ValidationResult("Konec 1. vycházky musí být ve tvaru HH:MM.", "VychazkaDopoledneKonecCas");

                    // The times are parsed only if every earlier check in this block passed, so
                    // Substring never runs on text shorter than five characters.
                    if (validationResult == null)
                    {
                        int one = 0;
                        int.TryParse(node1.InnerText.Substring(0, 2), out one);
                        int two = 0;
                        int.TryParse(node1.InnerText.Substring(3, 2), out two);
                        int ten = 0;
                        int.TryParse(node2.InnerText.Substring(0, 2), out ten);
                        int elev = 0;
                        int.TryParse(node2.InnerText.Substring(3, 2), out elev);

                        // This is the negated form of the test used for the HPNDil forms and
                        // accepts exactly the same windows. It fails when the end hour is earlier,
                        // or when the hour is equal and the end minute is not later. For example,
                        // 09:30–09:30 fails and 09:30–09:31 passes.
                        if ((ten < one) || ((ten == one) && ((elev <= two))))
                            validationResult = new ValidationResult("Vycházka (první) končí dříve než začíná.", "VychazkaDopoledneZacatekCas");
                    }
                }
            }



            // Cancelling outings forbids any morning times. This block runs after the permission
            // block and overwrites its result, so when both flags are true the cancellation
            // message is the one returned.
            XmlNode node3 = element.SelectSingleNode("h:ZmenaVychazek/h:ZruseniVychazek", nsmgr);

            if ((node3 != null) && (!string.IsNullOrWhiteSpace(node3.InnerText)))
            {
                if ((node3.InnerText == "true") || (node3.InnerText == "1"))
                {
                    XmlNode node1 = element.SelectSingleNode("h:ZmenaVychazek/h:VychazkaDopoledneZacatekCas", nsmgr);
                    XmlNode node2 = element.SelectSingleNode("h:ZmenaVychazek/h:VychazkaDopoledneKonecCas", nsmgr);

                    // Presence alone is enough to fail: an empty start or end element still counts
                    // as times being set. The start field is named in preference to the end.
                    if (node1 != null)
                        validationResult = new ValidationResult("Je hlášeno zrušení vycházek, přesto jsou nastaveny časy první vycházky.", "VychazkaDopoledneZacatekCas");
                    else if (node2 != null)
                        validationResult = new ValidationResult("Je hlášeno zrušení vycházek, přesto jsou nastaveny časy první vycházky.", "VychazkaDopoledneKonecCas");
                }
            }


            // For non-HPNDil forms, the result is whatever the last block that assigned it
            // produced, or null if no block did.
            return validationResult;
        }

        /// <summary>
        /// Kontrola vycházek.
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public static ValidationResult Validate12(XmlElement element)
        {
            // Mirrors the morning-outing check but for the second (afternoon) outing. Here the
            // times are optional and must only come as a pair.
            ValidationResult validationResult = null;
            XmlNamespaceManager nsmgr = buildNsMgr(element);


            // As for the first outing, only HPNDil1 and HPNDil2 use the Vychazky block, and they
            // return before the change-of-outings checks.
            string attr = element.GetAttribute("typFormulare");
            if (!String.IsNullOrWhiteSpace(attr))
            {
                if ((attr.CompareTo("HPNDil1") == 0) || (attr.CompareTo("HPNDil2") == 0))
                {
                    // The outing date again decides whether afternoon times may appear. Without
                    // it, any afternoon time is an error.
                    XmlNode node = element.SelectSingleNode("h:Vychazky/h:VychazkyZacatekDatum", nsmgr);

                    XmlNode node3 = element.SelectSingleNode("h:Vychazky/h:VychazkaOdpoledneZacatekCas", nsmgr);
                    XmlNode node4 = element.SelectSingleNode("h:Vychazky/h:VychazkaOdpoledneKonecCas", nsmgr);

                    if (node == null)
                    {
                        if ((node3 != null) || (node4 != null))
                            validationResult = new ValidationResult("Není vyplněno datum vycházky od.", "VychazkyZacatekDatum");
                    }
                    else
                    {
                        // This is an exclusive-or on presence: exactly one of the two bounds
                        // fails, while none or both pass this step. The message always names the
                        // start field, even when only the end is present.
                        if (validationResult == null)
                            if (((node3 != null) && (node4 == null)) || ((node3 == null) && (node4 != null)))
                                validationResult = new ValidationResult("Nejsou zadány obě hranice 2. vycházek.", "VychazkaOdpoledneZacatekCas");

                        if (validationResult == null)
                            if (node3 != null)
                                if (string.IsNullOrWhiteSpace(node3.InnerText))
                                    validationResult = new ValidationResult("Není vyplněn začátek 2. vycházky.", "VychazkaOdpoledneZacatekCas");

                        if (validationResult == null)
                            if (node4 != null)
                                if (string.IsNullOrWhiteSpace(node4.InnerText))
                                    validationResult = new ValidationResult("Není vyplněn konec 2. vycházky.", "VychazkaOdpoledneKonecCas");

                        if (validationResult != null)
                            return validationResult;

                        // When neither afternoon time is present, nothing more is checked and null
                        // is returned, because the second outing is optional.
                        if (node3 != null && node4 != null)
                        {
                            if (node3.InnerText.Length < 5)
                                return new ValidationResult("Začátek 2. vycházky musí být ve tvaru HH:MM.", "VychazkaOdpoledneZacatekCas");
                            if (node4.InnerText.Length < 5)
                                return new ValidationResult("Konec 2. vycházky musí být ve tvaru HH:MM.", "VychazkaOdpoledneKonecCas");
                            // This uses the same fixed HH:MM positions and the same strictly-later
                            // rule as the first outing. For example, 13:00–15:00 passes and
                            // 15:00–13:00 fails.
                            int one = 0;
                            int.TryParse(node3.InnerText.Substring(0, 2), out one);
                            int two = 0;
                            int.TryParse(node3.InnerText.Substring(3, 2), out two);
                            int ten = 0;
                            int.TryParse(node4.InnerText.Substring(0, 2), out ten);
                            int thir = 0;
                            int.TryParse(node4.InnerText.Substring(3, 2), out thir);
                            if ((ten >= one) && ((ten != one) || (thir > two)))
                                return validationResult;
                            else
                                validationResult = new ValidationResult("Vycházka (druhá) končí dříve než začíná.", "VychazkaOdpoledneZacatekCas");
                        }
                    }
                    // This is reached with null when there is no outing date and no afternoon
                    // times, or when the date exists and both afternoon times are absent.
                    return validationResult;
                }
            }


            // For other form types, when outings are being newly permitted, afternoon times in
            // ZmenaVychazek are optional but must be paired and well formed.
            XmlNode node5 = element.SelectSingleNode("h:ZmenaVychazek/h:PovoleniVychazek", nsmgr);

            if ((node5 != null) && (!string.IsNullOrWhiteSpace(node5.InnerText)))
            {
                if ((node5.InnerText == "true") || (node5.InnerText == "1"))
                {
                    XmlNode node1 = element.SelectSingleNode("h:ZmenaVychazek/h:VychazkaOdpoledneZacatekCas", nsmgr);
                    XmlNode node2 = element.SelectSingleNode("h:ZmenaVychazek/h:VychazkaOdpoledneKonecCas", nsmgr);

                    // Unlike the first outing, missing afternoon times are not an error here. Only
                    // a lone start or a lone end is rejected.
                    if (validationResult == null)
                        if (((node1 != null) && (node2 == null)) || ((node1 == null) && (node2 != null)))
                            validationResult = new ValidationResult("Nejsou zadány obě hranice 2. vycházek.", "VychazkaOdpoledneZacatekCas");

                    if (validationResult == null)
                        if (node1 != null)
                            if (string.IsNullOrWhiteSpace(node1.InnerText))
                                validationResult = new ValidationResult("Není vyplněn začátek 2. vycházky.", "VychazkaOdpoledneZacatekCas");

                    if (validationResult == null)
                        if (node2 != null)
                            if (string.IsNullOrWhiteSpace(node2.InnerText))
                                validationResult = new ValidationResult("Není vyplněn konec 2. vycházky.", "VychazkaOdpoledneKonecCas");

                    // The null tests inside these length checks keep the method from reading text
                    // on absent nodes, since both may be missing at this point.
                    if (validationResult == null)
                        if (node1 != null && node1.InnerText.Length < 5)
                            validationResult = new ValidationResult("Začátek 2. vycházky musí být ve tvaru HH:MM.", "VychazkaOdpoledneZacatekCas");

                    if (validationResult == null)
                        if (node2 != null && node2.InnerText.Length < 5)
                            validationResult = new ValidationResult("Konec 2. vycházky musí být ve tvaru HH:MM.", "VychazkaOdpoledneKonecCas");

                    if (validationResult == null)
                        if (node1 != null && node2 != null)
                        {
                            // The comparison runs only when both times exist and all format checks
                            // passed. It is the negated strictly-later rule, so equal times fail.
                            int one = 0;
                            int.TryParse(node1.InnerText.Substring(0, 2), out one);
                            int two = 0;
                            int.TryParse(node1.InnerText.Substring(3, 2), out two);
                            int ten = 0;
                            int.TryParse(node2.InnerText.Substring(0, 2), out ten);
                            int elev = 0;
                            int.TryParse(node2.InnerText.Substring(3, 2), out elev);

                            if ((ten < one) || ((ten == one) && ((elev <= two))))
                                validationResult = new ValidationResult("Vycházka (druhá) končí dříve než začíná.", "VychazkaOdpoledneZacatekCas");
                        }
                }
            }



            // With cancellation reported, any afternoon time element in ZmenaVychazek is an error.
            // This overwrites a result from the permission block above.
            XmlNode node6 = element.SelectSingleNode("h:ZmenaVychazek/h:ZruseniVychazek", nsmgr);

            if ((node6 != null) && (!string.IsNullOrWhiteSpace(node6.InnerText)))
            {
                if ((node6.InnerText == "true") || (node6.InnerText == "1"))
                {
                    XmlNode node1 = element.SelectSingleNode("h:ZmenaVychazek/h:VychazkaOdpoledneZacatekCas", nsmgr);
                    XmlNode node2 = element.SelectSingleNode("h:ZmenaVychazek/h:VychazkaOdpoledneKonecCas", nsmgr);

                    if (node1 != null)
                        validationResult = new ValidationResult("Je hlášeno zrušení vycházek, přesto jsou nastaveny časy druhé vycházky.", "VychazkaOdpoledneZacatekCas");
                    else if (node2 != null)
                        validationResult = new ValidationResult("Je hlášeno zrušení vycházek, přesto jsou nastaveny časy druhé vycházky.", "VychazkaOdpoledneKonecCas");
                }
            }

            return validationResult;
        }


        /// <summary>
        /// Kontrola adresy.
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public static ValidationResult Validate13(XmlElement element)
        {
            // Checks the residence address during incapacity. The address must have a country and
            // a postcode, and a Czech postcode must be exactly five digits.
            ValidationResult validationResult = null;
            XmlNamespaceManager nsmgr = buildNsMgr(element);
            XmlNode node = null;

            // On HPNHOL forms, the address comes from ZmenaMistaPobytu and may be absent
            // altogether. On every other form type, PobytVDobeNeschopnostiAdresa is mandatory.
            string attr = element.GetAttribute("typFormulare");
            if (!String.IsNullOrWhiteSpace(attr) && (attr.CompareTo("HPNHOL") == 0))
            {
                node = element.SelectSingleNode("h:ZmenaMistaPobytu", nsmgr);
            }
            else
            {
                // A missing address on a non-HPNHOL form is reported with an empty element name,
                // since no single field is at fault.
                node = element.SelectSingleNode("h:PobytVDobeNeschopnostiAdresa", nsmgr);
                if (node == null)
                    validationResult = new ValidationResult("Chybí adresa.", "");
            }


            if (node != null)
            {
                // Stat and PSC are read from inside the chosen address node, so the same checks
                // serve both the change notice and the regular address.
                XmlNode stat = node.SelectSingleNode("h:Stat", nsmgr);

                XmlNode psc = node.SelectSingleNode("h:PSC", nsmgr);
                // The country is tested before the postcode. A missing country therefore hides a
                // missing postcode, and the digit rule applies only when the country is exactly
                // "CZ", matched case-sensitively.
                if (stat == null || string.IsNullOrWhiteSpace(stat.InnerText))
                    validationResult = new ValidationResult("Není vyplněn stát.", "Stat");
                else if (psc == null || string.IsNullOrWhiteSpace(psc.InnerText))
                    validationResult = new ValidationResult("Není vyplněno PSČ.", "PSC");
                else if (stat.InnerText.Equals("CZ", StringComparison.Ordinal))
                {
                    //Ověřit že má 5 číslic.
                    if (psc.InnerText.Length != 5)
                        validationResult = new ValidationResult("PSČ musí mít 5 číslic.", "PSC");
                    else
                    {
                        // Each character must be a digit. The loop stops at the first other
                        // character, so "110 00" fails on its length of 6 before this loop runs,
                        // and "1100A" fails on the fifth character.
                        foreach (char item in psc.InnerText)
                        {
                            if (!Char.IsDigit(item))
                            {
                                validationResult = new ValidationResult("PSČ musí mít 5 číslic.", "PSC");
                                break;
                            }
                        }
                    }
                }
            }

            return validationResult;
        }

        /// <summary>
        /// Kontrola diagnózy
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public static ValidationResult Validate15(XmlElement element)
        {
            // Checks diagnosis codes according to the form type. HPNDil1 and HPNDil2 need an
            // initial diagnosis, HPNDil2 also needs a final one, and HPNHOL checks a changed
            // diagnosis only when one is reported.
            ValidationResult validationResult = null;
            XmlNamespaceManager nsmgr = buildNsMgr(element);

            string attr = element.GetAttribute("typFormulare");
            // The three blocks run in sequence, and each starts only if nothing failed before it,
            // so at most the first failing diagnosis is reported.
            if (validationResult == null && !String.IsNullOrWhiteSpace(attr))
            {
                if ((attr.CompareTo("HPNDil1") == 0) || (attr.CompareTo("HPNDil2") == 0))
                {
                    XmlNode node = element.SelectSingleNode("h:NeschopnostPrace/h:DiagnozaKod", nsmgr);

                    if (node == null || string.IsNullOrWhiteSpace(node.InnerText))
                        validationResult = new ValidationResult("Není vyplněna počáteční diagnóza.", "DiagnozaKod");
                    else
                    {
                        string s = ValidateDg(node.InnerText);
                        if (s != null)
                            validationResult = new ValidationResult(s, "DiagnozaKod");
                    }
                }
            }

            // On an HPNDil2 form, the final diagnosis is checked only after the initial diagnosis
            // passed.
            if (validationResult == null && !String.IsNullOrWhiteSpace(attr))
            {
                if (attr.CompareTo("HPNDil2") == 0)
                {
                    XmlNode node = element.SelectSingleNode("h:NeschopnostPrace/h:DiagnozaKonecKod", nsmgr);

                    if (node == null || string.IsNullOrWhiteSpace(node.InnerText))
                        validationResult = new ValidationResult("Není vyplněna konečná diagnóza.", "DiagnozaKonecKod");
                    else
                    {
                        string s = ValidateDg(node.InnerText);
                        if (s != null)
                            validationResult = new ValidationResult(s, "DiagnozaKonecKod");
                    }
                }
            }

            if (validationResult == null && !String.IsNullOrWhiteSpace(attr))
            {
                if (attr.CompareTo("HPNHOL") == 0)
                {
                    // A missing ZmenaDiagnozy block is allowed on HPNHOL. Once the block exists,
                    // its DiagnozaKod becomes mandatory.
                    XmlNode node = element.SelectSingleNode("h:ZmenaDiagnozy", nsmgr);
                    if (node != null)
                    {
                        XmlNode node1 = node.SelectSingleNode("h:DiagnozaKod", nsmgr);

                        // The changed diagnosis is reported under the field name DiagnozaKod, the
                        // same name the initial diagnosis uses.
                        if (node1 == null || string.IsNullOrWhiteSpace(node1.InnerText))
                            validationResult = new ValidationResult("Není vyplněna změněná diagnóza.", "DiagnozaKod");
                        else
                        {
                            string s = ValidateDg(node1.InnerText);
                            if (s != null)
                                validationResult = new ValidationResult(s, "DiagnozaKod");
                        }
                    }
                }
            }

            return validationResult;
        }

        /// <summary>
        /// Returns null for an acceptable diagnosis code, or a Czech message describing the first
        /// rule it breaks. A code needs at least three characters, an upper-case letter first, and
        /// only digits after that. For example, "J069" passes, "J0" is too short, "j069" fails on
        /// the letter, and "J06.9" fails on the dot. Callers pass the raw inner text, so
        /// surrounding spaces make a code fail.
        /// </summary>
        private static string ValidateDg(string dg)
        {
            string ret = null;
            // Pokud je délka dg menší jak 2, nelze zjistit ani to zda cis nebo sis
            if (dg.Length <= 2)
                ret = "Nedostatečně zadaná dg.";
            else
            {
                // První písmeno diagnózy musí být vždy uvedeno v UPPERCASE.
                if (Char.IsLetter(dg[0]) && Char.IsUpper(dg[0]))
                {
                    // Ostatní znaky musí být číslice
                    for (int i = 1; i < dg.Length; i++)
                    {
                        // The scan stops at the first character that is not a digit. The length
                        // and first-letter checks have already passed by this point.
                        if (!Char.IsDigit(dg[i]))
                        {
                            ret = "V dg je jiný znak než číslice.";
                            break;
                        }
                    }
                }
                else
                    ret = "Dg musí začínat velkým písmenen.";
            }

            return ret;
        }

        /// <summary>
        /// ICPE
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public static ValidationResult Validate17(XmlElement element)
        {
            // Checks every provider number (ICPE) found on the form. The first invalid one is
            // reported, and an element that is absent is simply skipped.
            ValidationResult validationResult = null;
            XmlNamespaceManager nsmgr = buildNsMgr(element);


            // When the ECN element exists, it goes to ValidateIcpe even if empty, which then
            // reports the number as not entered.
            XmlNode node = element.SelectSingleNode("h:CisloHPN/h:ECN/h:ICPE", nsmgr);

            if (validationResult == null && node != null)
            {
                string s = ValidateIcpe(node.InnerText);
                if (s != null)
                    validationResult = new ValidationResult(s, "ICPE");
            }

            // The sender's provider number is checked only if the first number passed. Because of
            // the result guard, a failure from the first number is never overwritten.
            node = element.SelectSingleNode("h:ZaslaniLekarId/h:ICPE", nsmgr);

            if (validationResult == null && node != null)
            {
                string s = ValidateIcpe(node.InnerText);
                if (s != null)
                    validationResult = new ValidationResult(s, "ICPE");
            }

            // The attr != null test always succeeds, because GetAttribute yields an empty string
            // for a missing attribute. So only the HPNHOL comparison decides whether this part
            // runs.
            string attr = element.GetAttribute("typFormulare");
            if (validationResult == null && attr != null)
            {
                if (attr == "HPNHOL")
                {
                    // On HPNHOL forms, the handover doctor's number matters only when PecePrevzeti
                    // is "true" or "1". Other values leave it unchecked.
                    XmlNode pecePrev = element.SelectSingleNode("h:ZmenaPece/h:PecePrevzeti", nsmgr);

                    if (pecePrev != null)
                    {
                        if (!string.IsNullOrWhiteSpace(pecePrev.InnerText))
                        {
                            if (pecePrev.InnerText == "true" || pecePrev.InnerText == "1")
                            {
                                node = element.SelectSingleNode("h:ZmenaPece/h:PredaniLekarId/h:ICPE", nsmgr);

                                // Unlike the two numbers above, an empty PredaniLekarId/ICPE is
                                // skipped here instead of being reported as missing.
                                if (node != null && !string.IsNullOrWhiteSpace(node.InnerText))
                                {
                                    string s = ValidateIcpe(node.InnerText);
                                    if (s != null)
                                        validationResult = new ValidationResult(s, "ICPE");
                                }
                            }
                        }
                    }
                }
            }

            return validationResult;
        }

        /// <summary>
        /// Returns null for a valid 8-digit provider number, otherwise a message. It checks for
        /// empty input, then length, then that every character is numeric, and finally a Luhn-style
        /// checksum. Each stage runs only if the previous one passed.
        /// </summary>
        private static string ValidateIcpe(string icpe)
        {
            string ret = null;

            if (string.IsNullOrWhiteSpace(icpe))
                ret = "Není zadáno IČPE.";
            else
            {
                // The length is checked before the content, so a 7-character value gets the length
                // message even if it contains letters.
                if (icpe.Length != 8)
                    ret = "IČPE není dlouhé 8 číslic.";
                else
                {
                    // Jsou tam jenom čísla.
                    foreach (char c in icpe)
                    {
                        // The scan stops at the first non-numeric character, and ret stays null
                        // only if all eight characters passed.
                        if (!Char.IsNumber(c))
                        {
                            ret = "V IČPE musí být 8 číslic.";
                            break;
                        }
                    }

                    if (ret == null)
                    {
                        // Kontrola už na konkrétním číslu.
                        // https://cs.wikipedia.org/wiki/Kontroln%C3%AD_sou%C4%8Det

                        int sum = 0;
                        // The checksum walks from the last digit to the first. The orientation
                        // matters: the digits at indices 0, 2, 4 and 6 are doubled, and the
                        // rightmost digit (index 7) is added as it is.
                        for (int i = icpe.Length - 1; i >= 0; i--)
                        {
                            // A doubled digit above 9 has 9 subtracted, which equals the sum of
                            // its two decimal digits (7 → 14 → 5). Worked example for "12345674":
                            // the doubled digits give 2 + 6 + 1 + 5 = 14 and the others give 2 + 4
                            // + 6 + 4 = 16. The total of 30 is a multiple of 10, so the number
                            // passes.
                            if (i % 2 == 0)
                            {
                                //suduj násobíme vždy dvojkou
                                int nas = int.Parse(icpe[i].ToString()) * 2;
                                // Pokud je váha pozice znaku větší jak 9 ubvývám z ní 9 a tu pak používám pro kontrolu.
                                if (nas > 9)
                                    nas = nas - 9;

                                sum = sum + nas;
                            }
                            else
                                sum = sum + int.Parse(icpe[i].ToString());
                        }

                        // Any total that is not a multiple of 10 fails. This catches a single
                        // wrong digit and most swaps of neighbouring digits.
                        if (sum % 10 != 0)
                            ret = "IČPE neodpovídá kontrole, pravděpodobně v něm je překlep.";
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Adresa v ce.
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public static ValidationResult Validate18(XmlElement element)
        {
            // Checks the Czech parts of the residence address: town and house numbering. Foreign
            // addresses pass once a country is present.
            ValidationResult validationResult = null;
            XmlNamespaceManager nsmgr = buildNsMgr(element);
            XmlNode node = null;
            // The address source follows the same rule as the address check above:
            // ZmenaMistaPobytu on HPNHOL, where it is optional, and otherwise the mandatory
            // PobytVDobeNeschopnostiAdresa.
            string attr = element.GetAttribute("typFormulare");
            if (!String.IsNullOrWhiteSpace(attr) && (attr.CompareTo("HPNHOL") == 0))
            {
                node = element.SelectSingleNode("h:ZmenaMistaPobytu", nsmgr);
            }
            else
            {
                node = element.SelectSingleNode("h:PobytVDobeNeschopnostiAdresa", nsmgr);
                if (node == null)
                    validationResult = new ValidationResult("Chybí adresa.", "Obec");
            }

            if (node != null)
            {
                XmlNode node1 = node.SelectSingleNode("h:Stat", nsmgr);
                // When Stat is missing, the result set here stops the next step. That step's guard
                // is what keeps node1.InnerText from being read on a null node.
                if (node1 == null || (node1 != null && string.IsNullOrWhiteSpace(node1.InnerText)))
                    validationResult = new ValidationResult("Není vyplněn stát pobytu.", "Stat");

                // Only the exact text "CZ" triggers the town and number rules. Other countries, or
                // "cz" in lower case, pass this check.
                if (validationResult == null)
                    if (node1.InnerText == "CZ")
                    {
                        XmlNode node2 = node.SelectSingleNode("h:Obec", nsmgr);
                        if (node2 == null || string.IsNullOrWhiteSpace(node2.InnerText))
                            validationResult = new ValidationResult("Není vyplněna obec pobytu.", "Obec");
                        else
                        {
                            // A named street needs at least one of the two house numbers,
                            // CisloPopisne or CisloOrientacni. Without a street, CisloPopisne
                            // alone is required and CisloOrientacni does not count.
                            XmlNode node3 = node.SelectSingleNode("h:Ulice", nsmgr);
                            if (node3 != null && !string.IsNullOrWhiteSpace(node3.InnerText))
                            {
                                XmlNode node4 = node.SelectSingleNode("h:CisloPopisne", nsmgr);
                                XmlNode node5 = node.SelectSingleNode("h:CisloOrientacni", nsmgr);
                                if ((node4 == null || string.IsNullOrWhiteSpace(node4.InnerText)) && (node5 == null || string.IsNullOrWhiteSpace(node5.InnerText)))
                                    validationResult = new ValidationResult("Není vyplěno číslo popisné ani číslo orientační.", "CisloPopisne");
                            }
                            else
                            {
                                XmlNode node4 = node.SelectSingleNode("h:CisloPopisne", nsmgr);
                                if (node4 == null || string.IsNullOrWhiteSpace(node4.InnerText))
                                    validationResult = new ValidationResult("Chybí číslo popisné.", "CisloPopisne");
                            }
                        }
                    }
            }

            return validationResult;
        }

        /// <summary>
        /// Změna vychazek.
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public static ValidationResult Validate21(XmlElement element)
        {
            // Checks the change-of-outings block. When the block exists, it must carry both flags,
            // and exactly one of them must be set.
            ValidationResult validationResult = null;
            XmlNamespaceManager nsmgr = buildNsMgr(element);

            XmlNode zmenaVychazek = element.SelectSingleNode("h:ZmenaVychazek", nsmgr);

            if (zmenaVychazek != null)
            {
                XmlNode n1 = zmenaVychazek.SelectSingleNode("h:PovoleniVychazek", nsmgr);
                XmlNode n2 = zmenaVychazek.SelectSingleNode("h:ZruseniVychazek", nsmgr);

                // Each guard depends on the one before it. The presence checks must come first,
                // because the blank checks below read InnerText and would fail on a missing node.
                if (validationResult == null && n1 == null)
                    validationResult = new ValidationResult("Chybí element PovoleniVychazek.", "VychazkyZacatekDatum");
                if (validationResult == null && n2 == null)
                    validationResult = new ValidationResult("Chybí element ZruseniVychazek.", "VychazkyZacatekDatum");
                if (validationResult == null && string.IsNullOrWhiteSpace(n1.InnerText))
                    validationResult = new ValidationResult("Chybí hodnota elementu PovoleniVychazek.", "VychazkyZacatekDatum");
                if (validationResult == null && string.IsNullOrWhiteSpace(n2.InnerText))
                    validationResult = new ValidationResult("Chybí hodnota elementu ZruseniVychazek.", "VychazkyZacatekDatum");

                // This passes only for the pairs (true or 1, false or 0) and (false or 0, true or
                // 1). For example, "1"/"0" passes, "true"/"true" fails, "0"/"0" fails, and any
                // other spelling such as "yes" fails.
                if (validationResult == null)
                    if ((n1.InnerText != "1" && n1.InnerText != "true" || n2.InnerText != "0" && n2.InnerText != "false") &&
                        (n1.InnerText != "0" && n1.InnerText != "false" || n2.InnerText != "1" && n2.InnerText != "true"))
                        validationResult = new ValidationResult("Musí být nastaveno buď povolení nebo zrušení vycházek.", "VychazkyZacatekDatum");
            }

            return validationResult;
        }

        /// <summary>
        /// Změna vychazek.
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public static ValidationResult Validate22(XmlElement element)
        {
            // When a change-of-outings block exists, it must contain the outing start-date
            // element. Its content is not examined here.
            ValidationResult validationResult = null;
            XmlNamespaceManager nsmgr = buildNsMgr(element);

            XmlNode zmenaVychazek = element.SelectSingleNode("h:ZmenaVychazek", nsmgr);

            if (zmenaVychazek != null)
            {
                XmlNode n1 = zmenaVychazek.SelectSingleNode("h:VychazkyZacatekDatum", nsmgr);
                if (validationResult == null && n1 == null)
                    validationResult = new ValidationResult("Chybí element VychazkyZacatekDatum.", "VychazkyZacatekDatum");
            }

            return validationResult;
        }


        /// <summary>
        /// Změna péče.
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public static ValidationResult Validate23(XmlElement element)
        {
            // Checks the change-of-care block. Both flags must exist and be filled, and they may
            // not be both true or both false.
            ValidationResult validationResult = null;
            XmlNamespaceManager nsmgr = buildNsMgr(element);

            XmlNode zmenaPece = element.SelectSingleNode("h:ZmenaPece", nsmgr);

            if (zmenaPece != null)
            {
                XmlNode n1 = zmenaPece.SelectSingleNode("h:PecePredani", nsmgr);
                XmlNode n2 = zmenaPece.SelectSingleNode("h:PecePrevzeti", nsmgr);

                // PecePrevzeti is tested before PecePredani at each stage, so its message comes
                // first when both are missing or blank.
                if (validationResult == null && n2 == null)
                    validationResult = new ValidationResult("Chybí element PecePrevzeti.", "PeceZmenaDatum");
                if (validationResult == null && n1 == null)
                    validationResult = new ValidationResult("Chybí element PecePredani.", "PeceZmenaDatum");
                if (validationResult == null && string.IsNullOrWhiteSpace(n2.InnerText))
                    validationResult = new ValidationResult("Není vyplněna hodnota PecePrevzeti.", "PeceZmenaDatum");
                if (validationResult == null && string.IsNullOrWhiteSpace(n1.InnerText))
                    validationResult = new ValidationResult("Není vyplněna hodnota PecePredani.", "PeceZmenaDatum");

                if (validationResult == null)
                {
                    // Both flags true is rejected as a simultaneous handover and takeover.
                    if (n1.InnerText == "true" || n1.InnerText == "1")
                    {
                        // Předal péči.
                        if (n2.InnerText == "true" || n2.InnerText == "1")
                            validationResult = new ValidationResult("Může být vyplněno buď jen předání nebo jen převzetí.", "PeceZmenaDatum");
                    }
                }
                if (validationResult == null)
                {
                    // Both false is rejected as no change at all. Mixed spellings count too, so
                    // "0" with "false" also fails. Values outside true/false/1/0 pass here and are
                    // left to the boolean-format check.
                    if (n1.InnerText == "false" || n1.InnerText == "0")
                    {
                        // Převzal péči.
                        if (n2.InnerText == "false" || n2.InnerText == "0")
                            validationResult = new ValidationResult("Musí být vyplněno předání nebo převzetí.", "PeceZmenaDatum");
                    }
                }
            }

            return validationResult;
        }


        /// <summary>
        /// Změna stát pobytu do ČR.
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public static ValidationResult Validate1000(XmlElement element)
        {
            // Checks the country code of the residence address. It must be present, and unless it
            // is "CZ" it must be a two-letter upper-case code from the built-in list.
            ValidationResult validationResult = null;
            XmlNamespaceManager nsmgr = buildNsMgr(element);
            XmlNode node = null;

            // On HPNHOL forms, the country is required only inside an existing ZmenaMistaPobytu.
            // On other forms, PobytVDobeNeschopnostiAdresa/Stat is always required.
            string attr = element.GetAttribute("typFormulare");
            if (!String.IsNullOrWhiteSpace(attr) && (attr.CompareTo("HPNHOL") == 0))
            {
                XmlNode node1 = element.SelectSingleNode("h:ZmenaMistaPobytu", nsmgr);
                if (node1 != null)
                {
                    node = node1.SelectSingleNode("h:Stat", nsmgr);
                    if (node == null || (node != null && string.IsNullOrWhiteSpace(node.InnerText)))
                        validationResult = new ValidationResult("Není vyplněn stát pobytu.", "Stat");
                }
            }
            else
            {
                // The path reaches Stat directly. A missing address block and a missing Stat
                // therefore produce the same "not filled" message.
                node = element.SelectSingleNode("h:PobytVDobeNeschopnostiAdresa/h:Stat", nsmgr);
                if (node == null || (node != null && string.IsNullOrWhiteSpace(node.InnerText)))
                    validationResult = new ValidationResult("Není vyplněn stát pobytu.", "Stat");
            }

            // The three nested guards make the code checks run only for a present, non-blank value
            // other than "CZ".
            if (node != null)
                if (validationResult == null)
                    if (node.InnerText != "CZ")
                    {
                        // The order matters for the list lookup. The list is one comma-separated
                        // string of two-letter codes, and Contains is a substring search.
                        // Requiring exactly two upper-case characters and no comma means the only
                        // two-character substrings that can match are whole codes, so "DE" matches
                        // and "E," cannot.
                        if (node.InnerText.Length != 2)
                            validationResult = new ValidationResult("Stát musí být dvoupísmenná zkratka.", "Stat");
                        else if (!Char.IsUpper(node.InnerText[0]) || !Char.IsUpper(node.InnerText[1]))
                            validationResult = new ValidationResult("Stát musí mít dvě velká písmena.", "Stat");
                        else if (node.InnerText.Contains(","))
                            validationResult = new ValidationResult("Stát obsahuje nepovolený znak.", "Stat");
                        else if (!"AF,AX,AL,DZ,AS,VI,AD,AO,AI,AQ,AG,AR,AM,AW,AU,AZ,BS,BH,BD,BB,BE,BZ,BY,BJ,BM,BT,BO,BQ,BA,BW,BV,BR,IO,VG,BN,BG,BF,BI,CK,CW,TD,ME,CZ,CN,DK,CD,DM,DO,DJ,EG,EC,ER,EE,ET,FO,FK,FJ,PH,FI,FR,GF,TF,PF,GA,GM,GH,GI,GD,GL,GE,GP,GU,GT,GG,GN,GW,GY,HT,HM,HN,HK,CL,HR,IN,ID,IQ,IR,IE,IS,IT,IL,JM,JP,YE,JE,ZA,GS,SS,JO,KY,KH,CM,CA,CV,QA,KZ,KE,KI,CC,CO,KM,CG,KP,KR,XK,CR,CU,KW,CY,KG,LA,LS,LB,LR,LY,LI,LT,LV,LU,MO,MG,HU,MK,MY,MW,MV,ML,MT,IM,MA,MH,MQ,MU,MR,YT,UM,MX,FM,MD,MC,MN,MS,MZ,MM,NA,NR,DE,NP,NE,NG,NI,NU,NL,NF,NO,NC,NZ,OM,PK,PW,PS,PA,PG,PY,PE,PN,CI,PL,PR,PT,AT,RE,GQ,RO,RU,RW,GR,PM,SV,WS,SM,SA,SN,MP,SC,SL,SG,SK,SI,SO,AE,US,RS,CF,SD,SR,SH,LC,BL,KN,MF,SX,ST,VC,SZ,SY,SB,ES,SJ,LK,SE,CH,TJ,TZ,TH,TW,TG,TK,TO,TT,TN,TR,TM,TC,TV,UG,UA,UY,UZ,CX,VU,VA,GB,VE,VN,TL,WF,ZM,EH,ZW,UK".Contains(node.InnerText))
                            validationResult = new ValidationResult("Stát nebyl nalezen v číselníku států.", "Stat");
                    }

            return validationResult;
        }



        /// <summary>
        /// Kontrola poboček.
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public static ValidationResult Validate1001(XmlElement element)
        {
            // Each call parses the embedded Pobocky resource into a new document. The lookups
            // below need the root C_OKR, with Okr children that each hold a Kod text.
            XmlDocument xdoc = new XmlDocument();
            xdoc.LoadXml(valvivex.eneschopenka.Properties.Resources.Pobocky);

            // The resource is queried with an unprefixed absolute path and no namespace manager,
            // so its elements must be in no namespace for anything to be found.
            XmlNodeList nl = xdoc.SelectNodes("/C_OKR/Okr");

            ValidationResult validationResult = null;
            XmlNamespaceManager nsmgr = buildNsMgr(element);
            // SSZKod is mandatory, while the other two branch codes below are checked only when
            // they are filled.
            XmlNode node = element.SelectSingleNode("h:SSZKod", nsmgr);

            if (node == null || string.IsNullOrWhiteSpace(node.InnerText))
                validationResult = new ValidationResult("Není vyplněna pobočka ČSSZ.", "SSZKod");

            if (validationResult == null)
            {
                bool found = false;
                // Codes are matched by exact, case-sensitive string equality with no trimming, and
                // the search stops at the first match. For example, " 123" would not match "123".
                foreach (XmlNode n in nl)
                {
                    XmlNode n1 = n.SelectSingleNode("Kod/text()");
                    if (n1 != null)
                    {
                        if (n1.InnerText == node.InnerText)
                        {
                            found = true;
                            break;
                        }
                    }
                }

                if (!found)
                    validationResult = new ValidationResult("Kód pobočky ČSSZ nebyl nalezen v šíselníku.", "SSZKod");
            }

            // This check runs even if SSZKod already failed, and its failure replaces the earlier
            // result. The last failing branch code is the one reported.
            node = element.SelectSingleNode("h:ZpetnySouhlas/h:ZpetnySouhlasVystaveniSSZKod", nsmgr);

            if (node != null && !string.IsNullOrWhiteSpace(node.InnerText))
            {
                bool found = false;
                foreach (XmlNode n in nl)
                {
                    XmlNode n1 = n.SelectSingleNode("Kod/text()");
                    if (n1 != null)
                    {
                        if (n1.InnerText == node.InnerText)
                        {
                            found = true;
                            break;
                        }
                    }
                }

                if (!found)
                    validationResult = new ValidationResult("Kód pobočky ČSSZ (pro zpětný souhlas) nebyl nalezen v šíselníku.", "ZpetnySouhlasVystaveniSSZKod");
            }

            // The code for ending by branch decision is searched in the same list, and a failure
            // here overrides both earlier results.
            XmlNode node1 = element.SelectSingleNode("h:NeschopnostPrace/h:UkonceniRozhodnutimSSZ/h:UkonceniSSZKod", nsmgr);

            if (node1 != null && !string.IsNullOrWhiteSpace(node1.InnerText))
            {
                bool found = false;
                foreach (XmlNode n in nl)
                {
                    XmlNode n1 = n.SelectSingleNode("Kod/text()");
                    if (n1 != null)
                    {
                        if (n1.InnerText == node1.InnerText)
                        {
                            found = true;
                            break;
                        }
                    }
                }

                if (!found)
                    validationResult = new ValidationResult("Kód pobočky ČSSZ (ukončení rozhodnutím ČSSZ) nebyl nalezen v šíselníku.", "UkonceniSSZKod");
            }

            return validationResult;
        }

        /// <summary>
        /// Kontrola hospitalizace.
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public static ValidationResult Validate1002(XmlElement element)
        {
            // Checks the hospitalisation dates. The start is required whenever an end is given,
            // and the start may not be later than the end.
            ValidationResult validationResult = null;
            XmlNamespaceManager nsmgr = buildNsMgr(element);
            XmlNode hospDatZacatek = null;
            XmlNode hospDatKonec = null;
            // HPNHOL forms read the dates from ZmenaHospitalizace and other forms from
            // Hospitalizace. Either block may be absent, which passes.
            string attr = element.GetAttribute("typFormulare");
            if (!String.IsNullOrWhiteSpace(attr) && (attr.CompareTo("HPNHOL") == 0))
            {
                hospDatZacatek = element.SelectSingleNode("h:ZmenaHospitalizace/h:HospitalizaceZacatekDatum", nsmgr);
                hospDatKonec = element.SelectSingleNode("h:ZmenaHospitalizace/h:HospitalizaceKonecDatum", nsmgr);
            }
            else
            {
                hospDatZacatek = element.SelectSingleNode("h:Hospitalizace/h:HospitalizaceZacatekDatum", nsmgr);
                hospDatKonec = element.SelectSingleNode("h:Hospitalizace/h:HospitalizaceKonecDatum", nsmgr);
            }


            // Only element presence is tested in the first branch. A start element without an end
            // passes, and so does an empty start element with a filled end, because the comparison
            // branch needs both texts to be non-blank.
            if (hospDatZacatek == null && hospDatKonec != null)
                validationResult = new ValidationResult("Není uveden začátek hospitalizace.", "HospitalizaceZacatekDatum");
            else
                if (hospDatZacatek != null && !string.IsNullOrWhiteSpace(hospDatZacatek.InnerText) && hospDatKonec != null && !string.IsNullOrWhiteSpace(hospDatKonec.InnerText))
            {
                DateTime start = DateTime.MinValue;
                DateTime end = DateTime.MinValue;

                // The start is parsed before the end. On equal dates the CompareTo test below
                // yields 0 and passes, so a single-day stay is accepted.
                if (!DateTime.TryParse(hospDatZacatek.InnerText.Trim(), CultureInfo.InvariantCulture, DateTimeStyles.None, out start))
                    validationResult = new ValidationResult("Hodnota datum začátek hospitalizace není datum.", "HospitalizaceZacatekDatum");
                else if (!DateTime.TryParse(hospDatKonec.InnerText.Trim(), CultureInfo.InvariantCulture, DateTimeStyles.None, out end))
                    validationResult = new ValidationResult("Hodnota datum konec hospitalizace není datum.", "HospitalizaceKonecDatum");
                else
                    if (start.CompareTo(end) > 0)
                        validationResult = new ValidationResult("Začátek hospitalizace je vyšší než její konec.", "HospitalizaceZacatekDatum");
            }

            return validationResult;
        }

        /// <summary>
        /// Kontrola druhu nemoci.
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public static ValidationResult Validate1003(XmlElement element)
        {
            // Checks that the injury flags agree with the illness type code. The code is compared
            // after ToUpper, so "urz" and "URZ" are treated alike.
            ValidationResult validationResult = null;
            XmlNamespaceManager nsmgr = buildNsMgr(element);

            XmlNode n1 = element.SelectSingleNode("h:NeschopnostPrace/h:NemocDruhKod", nsmgr);
            XmlNode n2 = element.SelectSingleNode("h:NeschopnostPrace/h:PracovniUraz", nsmgr);
            XmlNode n3 = element.SelectSingleNode("h:NeschopnostPrace/h:UrazJinaOsoba", nsmgr);
            XmlNode n4 = element.SelectSingleNode("h:NeschopnostPrace/h:AlkoholOmamneLatky", nsmgr);

            // For an injury (URZ), all three flag elements must exist. Their values are not
            // examined here, so even empty elements satisfy this rule.
            if (n1 != null && !string.IsNullOrWhiteSpace(n1.InnerText))
                if (n1.InnerText.ToUpper() == "URZ")
                    if (n2 == null || n3 == null || n4 == null)
                        validationResult = new ValidationResult("Musí být vyplněné položky PracovniUraz, UrazJinaOsoba a AlkoholOmamneLatky.", "NemocDruhKod");

            // For an ordinary illness (NEM), none of the three flags may be "true" or "1".
            // Missing, empty, "false" or "0" flags pass.
            if (validationResult == null)
                if (n1 != null && !string.IsNullOrWhiteSpace(n1.InnerText))
                    if (n1.InnerText.ToUpper() == "NEM")
                        if ((n2 != null && !string.IsNullOrWhiteSpace(n2.InnerText) && (n2.InnerText == "true" || n2.InnerText == "1")) ||
                            (n3 != null && !string.IsNullOrWhiteSpace(n3.InnerText) && (n3.InnerText == "true" || n3.InnerText == "1")) ||
                            (n4 != null && !string.IsNullOrWhiteSpace(n4.InnerText) && (n4.InnerText == "true" || n4.InnerText == "1")))
                            validationResult = new ValidationResult("Je vyplněná položka PracovniUraz, UrazJinaOsoba nebo AlkoholOmamneLatky a přitom je předáno NEM.", "NemocDruhKod");

            return validationResult;
        }

        /// <summary>
        /// Kontrola ukončení rozhodnutím ČSSZ.
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public static ValidationResult Validate1004(XmlElement element)
        {
            // When the form reports ending by a branch decision, both the branch code and the end
            // date must be present as elements. Their content is not checked here.
            ValidationResult validationResult = null;
            XmlNamespaceManager nsmgr = buildNsMgr(element);

            XmlNode n1 = element.SelectSingleNode("h:NeschopnostPrace/h:UkonceniRozhodnutimSSZ", nsmgr);

            if (n1 != null)
            {
                XmlNode n2 = n1.SelectSingleNode("h:UkonceniSSZKod", nsmgr);
                XmlNode n3 = n1.SelectSingleNode("h:UkonceniDatum", nsmgr);

                // The branch code is tested first. The two cases share one message but name
                // different fields, so the caller can see which one is missing.
                if (n2 == null)
                    validationResult = new ValidationResult("Při ukončení rozhodnutím ČSSZ musí být vyplněna pobočka a datum.", "UkonceniSSZKod");
                else if (n3 == null)
                    validationResult = new ValidationResult("Při ukončení rozhodnutím ČSSZ musí být vyplněna pobočka a datum.", "UkonceniDatum");
            }

            return validationResult;
        }

        /// <summary>
        /// Kontrola HOL.
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public static ValidationResult Validate1005(XmlElement element)
        {
            // Requires at least one change block on the form. The blocks are tried in a fixed
            // order and the first one found ends the search. The form type is not consulted, so
            // this is meant to be run only on HPNHOL forms.
            ValidationResult validationResult = null;
            XmlNamespaceManager nsmgr = buildNsMgr(element);

            XmlNode node = element.SelectSingleNode("h:ZmenaMistaPobytu", nsmgr);

            if (node == null)
                node = element.SelectSingleNode("h:ZmenaHospitalizace", nsmgr);

            if (node == null)
                node = element.SelectSingleNode("h:ZmenaDiagnozy", nsmgr);

            if (node == null)
                node = element.SelectSingleNode("h:PoruseniLecebnehoRezimu", nsmgr);

            if (node == null)
                node = element.SelectSingleNode("h:ZmenaVychazek", nsmgr);

            if (node == null)
                node = element.SelectSingleNode("h:ZmenaPece", nsmgr);

            // The empty field name marks a problem with the form as a whole, not with one element.
            if (node == null)
                validationResult = new ValidationResult("Pro HOL není vyplněna žádná změna.", "");

            return validationResult;
        }

        /// <summary>
        /// Kontrola změny místa pobytu.
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public static ValidationResult Validate1006(XmlElement element)
        {
            // Checks the change-of-residence block. The change flag must be set, a valid start
            // date is required, and an optional end date must not precede the start.
            ValidationResult validationResult = null;
            XmlNamespaceManager nsmgr = buildNsMgr(element);
            XmlNode node = element.SelectSingleNode("h:ZmenaMistaPobytu", nsmgr);

            if (node != null)
            {
                // Only "true" or "1" is accepted as the flag. "false", "0" or blank all produce
                // the "must be true" message.
                XmlNode n1 = node.SelectSingleNode("h:MistoPobytuZmena", nsmgr);
                if (n1 == null)
                    validationResult = new ValidationResult("Chybí element MistoPobytuZmena.", "MistoPobytuZmena");
                else if (string.IsNullOrWhiteSpace(n1.InnerText) || n1.InnerText.CompareTo("true") != 0 && n1.InnerText.CompareTo("1") != 0)
                    validationResult = new ValidationResult("Hodnota elementu MistoPobytuZmena musí být true.", "MistoPobytuZmena");

                // dtstart keeps DateTime.MinValue unless parsing succeeds, but the comparison
                // below runs only when every earlier step passed, so it always sees a parsed
                // start.
                DateTime dtstart = DateTime.MinValue;
                XmlNode n2 = node.SelectSingleNode("h:AdresaZacatekPlatnostiDatum", nsmgr);
                if (validationResult == null)
                {
                    if (n2 == null)
                        validationResult = new ValidationResult("Chybí element AdresaZacatekPlatnostiDatum.", "AdresaZacatekPlatnostiDatum");
                    else if (string.IsNullOrWhiteSpace(n2.InnerText))
                        validationResult = new ValidationResult("Chybí hodnota elementu AdresaZacatekPlatnostiDatum.", "AdresaZacatekPlatnostiDatum");
                    else
                        if (!DateTime.TryParse(n2.InnerText.Trim(), CultureInfo.InvariantCulture, DateTimeStyles.None, out dtstart))
                        validationResult = new ValidationResult("Hodnota elementu AdresaZacatekPlatnostiDatum není datum.", "AdresaZacatekPlatnostiDatum");
                }

                // A missing AdresaKonecPlatnostiDatum is allowed. A present but blank one is an
                // error.
                DateTime dtend = DateTime.MinValue;
                if (validationResult == null)
                {
                    XmlNode n3 = node.SelectSingleNode("h:AdresaKonecPlatnostiDatum", nsmgr);
                    if (n3 != null)
                    {
                        if (string.IsNullOrWhiteSpace(n3.InnerText))
                            validationResult = new ValidationResult("Chybí hodnota elementu AdresaKonecPlatnostiDatum.", "AdresaKonecPlatnostiDatum");
                        else if (!DateTime.TryParse(n3.InnerText.Trim(), CultureInfo.InvariantCulture, DateTimeStyles.None, out dtend))
                            validationResult = new ValidationResult("Hodnota elementu AdresaKonecPlatnostiDatum není datum.", "AdresaKonecPlatnostiDatum");
                    }
                }

                // An end date still equal to DateTime.MinValue is treated as "no end given". The
                // start may equal the end; start D with end D-1 fails.
                if (validationResult == null)
                    if (dtend > DateTime.MinValue)
                        if (DateTime.Compare(dtstart, dtend) > 0)
                            validationResult = new ValidationResult("Datum změny adresy do je nižší než datum od.", "AdresaZacatekPlatnostiDatum");
            }

            return validationResult;
        }

        /// <summary>
        /// Kontrola ZmenaHospitalizace.
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public static ValidationResult Validate1007(XmlElement element)
        {
            // When a hospitalisation-change block exists, its HospitalizaceZmena flag must be
            // present, filled and set to "1" or "true".
            ValidationResult validationResult = null;
            XmlNamespaceManager nsmgr = buildNsMgr(element);
            XmlNode node = element.SelectSingleNode("h:ZmenaHospitalizace", nsmgr);

            if (node != null)
            {
                XmlNode n1 = node.SelectSingleNode("h:HospitalizaceZmena", nsmgr);
                if (n1 == null)
                    validationResult = new ValidationResult("Chybí element HospitalizaceZmena.", "HospitalizaceZmena");
                else if (string.IsNullOrWhiteSpace(n1.InnerText))
                    validationResult = new ValidationResult("Chybí hodnota elementu HospitalizaceZmena.", "HospitalizaceZmena");
                else if (n1.InnerText != "1" && n1.InnerText != "true")
                    validationResult = new ValidationResult("Hodnota elementu HospitalizaceZmena musí být true.", "HospitalizaceZmena");
            }

            return validationResult;
        }

        /// <summary>
        /// Kontrola ZmenaDiagnozy.
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public static ValidationResult Validate1008(XmlElement element)
        {
            // When a diagnosis-change block exists, its DiagnozaZmena flag must be present, filled
            // and set to "1" or "true".
            ValidationResult validationResult = null;
            XmlNamespaceManager nsmgr = buildNsMgr(element);
            XmlNode node = element.SelectSingleNode("h:ZmenaDiagnozy", nsmgr);

            if (node != null)
            {
                XmlNode n1 = node.SelectSingleNode("h:DiagnozaZmena", nsmgr);
                if (n1 == null)
                    validationResult = new ValidationResult("Chybí element DiagnozaZmena.", "DiagnozaZmena");
                else if (string.IsNullOrWhiteSpace(n1.InnerText))
                    validationResult = new ValidationResult("Chybí hodnota elementu DiagnozaZmena.", "DiagnozaZmena");
                else if (n1.InnerText != "1" && n1.InnerText != "true")
                    validationResult = new ValidationResult("Hodnota elementu DiagnozaZmena musí být true.", "DiagnozaZmena");
            }

            return validationResult;
        }

        /// <summary>
        /// Kontrola PoruseniLecebnehoRezimu.
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public static ValidationResult Validate1009(XmlElement element)
        {
            // When a breach-of-regime block exists, the breach flag must be "1" or "true" and a
            // non-empty note must accompany it.
            ValidationResult validationResult = null;
            XmlNamespaceManager nsmgr = buildNsMgr(element);
            XmlNode node = element.SelectSingleNode("h:PoruseniLecebnehoRezimu", nsmgr);

            if (node != null)
            {
                XmlNode n1 = node.SelectSingleNode("h:LecebnyRezimPoruseni", nsmgr);
                if (n1 == null)
                    validationResult = new ValidationResult("Chybí element LecebnyRezimPoruseni.", "LecebnyRezimPoruseni");
                else if (string.IsNullOrWhiteSpace(n1.InnerText))
                    validationResult = new ValidationResult("Chybí hodnota elementu LecebnyRezimPoruseni.", "LecebnyRezimPoruseni");
                else if (n1.InnerText != "1" && n1.InnerText != "true")
                    validationResult = new ValidationResult("Hodnota elementu LecebnyRezimPoruseni musí být true.", "LecebnyRezimPoruseni");

                // The note is looked up even after a flag failure, but each note check runs only
                // while the result is still null, so the flag message takes precedence.
                XmlNode n2 = node.SelectSingleNode("h:LecebnyRezimPoruseniPoznamka", nsmgr);
                if (validationResult == null && n2 == null)
                    validationResult = new ValidationResult("Chybí poznámka k porušení léčebného režimu.", "LecebnyRezimPoruseniPoznamka");
                if (validationResult == null && string.IsNullOrWhiteSpace(n2.InnerText))
                    validationResult = new ValidationResult("Chybí poznámka k porušení léčebného režimu.", "LecebnyRezimPoruseniPoznamka");
                if (validationResult == null && n1.InnerText.Trim().Length < 1)
                    validationResult = new ValidationResult("Chybí poznámka k porušení léčebného režimu.", "LecebnyRezimPoruseniPoznamka");
            }

            return validationResult;
        }


        /// <summary>
        /// Kontrola změny péče.
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public static ValidationResult Validate1010(XmlElement element)
        {
            // Checks the change-of-care block in the same way as the earlier care check, but names
            // the exact field at fault. It also forbids the handover-doctor element when care is
            // being handed over.
            ValidationResult validationResult = null;
            XmlNamespaceManager nsmgr = buildNsMgr(element);

            XmlNode zmenaPece = element.SelectSingleNode("h:ZmenaPece", nsmgr);

            if (zmenaPece != null)
            {
                // Presence is checked before blankness, and PecePrevzeti before PecePredani, so
                // the InnerText reads below never run on a missing node.
                XmlNode n1 = zmenaPece.SelectSingleNode("h:PecePredani", nsmgr);
                XmlNode n2 = zmenaPece.SelectSingleNode("h:PecePrevzeti", nsmgr);

                if (validationResult == null && n2 == null)
                    validationResult = new ValidationResult("Chybí element PecePrevzeti.", "PecePrevzeti");
                if (validationResult == null && n1 == null)
                    validationResult = new ValidationResult("Chybí element PecePredani.", "PecePredani");
                if (validationResult == null && string.IsNullOrWhiteSpace(n2.InnerText))
                    validationResult = new ValidationResult("Není vyplněna hodnota PecePrevzeti.", "PecePrevzeti");
                if (validationResult == null && string.IsNullOrWhiteSpace(n1.InnerText))
                    validationResult = new ValidationResult("Není vyplněna hodnota PecePredani.", "PecePredani");

                if (validationResult == null)
                {
                    // When PecePredani is "true" or "1", any PredaniLekarId element is rejected,
                    // even an empty one.
                    if (n1.InnerText == "true" || n1.InnerText == "1")
                    {
                        // Předal péči.
                        XmlNode n3 = zmenaPece.SelectSingleNode("h:PredaniLekarId", nsmgr);

                        if (validationResult == null && n3 != null)
                            validationResult = new ValidationResult("Při předání péče element PredaniLekarId nesmí být.", "PredaniLekarId");
                    }
                }
            }

            return validationResult;
        }

        /// <summary>
        /// Kontrola bool elementů.
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public static ValidationResult Validate1011(XmlElement element)
        {
            // Runs the strict boolean format check over every flag element the form may carry.
            // Absent elements are skipped, and the first malformed one stops the scan.
            ValidationResult validationResult = null;
            XmlNamespaceManager nsmgr = buildNsMgr(element);

            XmlNode node = null;
            // The order of these lookups decides which field is reported when several flags are
            // malformed: FormularOprava first, the treatment-regime flag last.
            node = element.SelectSingleNode("h:FormularOprava", nsmgr);
            if (validationResult == null && node != null)
                validationResult = kontrolaBoolean(node.InnerText, "FormularOprava");

            node = element.SelectSingleNode("h:NeschopnostPrace/h:PracovniUraz", nsmgr);
            if (validationResult == null && node != null)
                validationResult = kontrolaBoolean(node.InnerText, "PracovniUraz");

            node = element.SelectSingleNode("h:NeschopnostPrace/h:UrazJinaOsoba", nsmgr);
            if (validationResult == null && node != null)
                validationResult = kontrolaBoolean(node.InnerText, "UrazJinaOsoba");

            node = element.SelectSingleNode("h:NeschopnostPrace/h:AlkoholOmamneLatky", nsmgr);
            if (validationResult == null && node != null)
                validationResult = kontrolaBoolean(node.InnerText, "AlkoholOmamneLatky");

            node = element.SelectSingleNode("h:ZmenaVychazek/h:PovoleniVychazek", nsmgr);
            if (validationResult == null && node != null)
                validationResult = kontrolaBoolean(node.InnerText, "PovoleniVychazek");

            node = element.SelectSingleNode("h:ZmenaVychazek/h:ZruseniVychazek", nsmgr);
            if (validationResult == null && node != null)
                validationResult = kontrolaBoolean(node.InnerText, "ZruseniVychazek");

            node = element.SelectSingleNode("h:ZmenaMistaPobytu/h:MistoPobytuZmena", nsmgr);
            if (validationResult == null && node != null)
                validationResult = kontrolaBoolean(node.InnerText, "MistoPobytuZmena");

            node = element.SelectSingleNode("h:ZmenaHospitalizace/h:HospitalizaceZmena", nsmgr);
            if (validationResult == null && node != null)
                validationResult = kontrolaBoolean(node.InnerText, "HospitalizaceZmena");

            node = element.SelectSingleNode("h:ZmenaPece/h:PecePrevzeti", nsmgr);
            if (validationResult == null && node != null)
                validationResult = kontrolaBoolean(node.InnerText, "PecePrevzeti");

            node = element.SelectSingleNode("h:ZmenaPece/h:PecePredani", nsmgr);
            if (validationResult == null && node != null)
                validationResult = kontrolaBoolean(node.InnerText, "PecePredani");

            node = element.SelectSingleNode("h:ZmenaDiagnozy/h:DiagnozaZmena", nsmgr);
            if (validationResult == null && node != null)
                validationResult = kontrolaBoolean(node.InnerText, "DiagnozaZmena");

            node = element.SelectSingleNode("h:PoruseniLecebnehoRezimu/h:LecebnyRezimPoruseni", nsmgr);
            if (validationResult == null && node != null)
                validationResult = kontrolaBoolean(node.InnerText, "LecebnyRezimPoruseni");

            return validationResult;
        }

        /// <summary>
        /// Returns null when the text is exactly "true" or "false", otherwise a message that
        /// includes the element name. The comparison is case-sensitive and does not trim, so "1",
        /// "0", "True" and " true" are all rejected here, even where other checks accept "1".
        /// </summary>
        private static ValidationResult kontrolaBoolean(string innerText, string elName)
        {
            ValidationResult ret = null;

            if (string.IsNullOrWhiteSpace(innerText))
                ret = new ValidationResult("Není naplněna hodnota " + elName, elName);

            // The blank test comes first so that empty input gets the "not filled" message instead
            // of the "only true or false" one.
            if (ret == null)
                if (innerText != "true" && innerText != "false")
                    ret = new ValidationResult("Hodnota " + elName + " může být jen true nebo false.", elName);

            return ret;
        }

        /// <summary>
        /// Creates a namespace manager over the element's own document name table and binds the
        /// prefix h to the form's schema namespace. Every XPath in the checkers depends on this
        /// prefix.
        /// </summary>
        private static XmlNamespaceManager buildNsMgr(XmlElement element)
        {
            // Using the owning document's NameTable lets the manager share the names already
            // interned while that document was loaded.
            XmlNamespaceManager ns = new XmlNamespaceManager(element.OwnerDocument.NameTable);
            ns.AddNamespace("h", "http://schemas.cssz.cz/nem/hpn/1.0.0");
            return ns;
        }

        /// <summary>
        /// Kontrola hodnoty druhu zaměstnání
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public static ValidationResult Validate1012(XmlElement element)
        {
            // Rejects employment type code 0. The code is trimmed first, so " 0 " is also
            // rejected, while a missing or blank code passes.
            ValidationResult validationResult = null;
            XmlNamespaceManager nsmgr = buildNsMgr(element);

            XmlNode n1 = element.SelectSingleNode("h:Zamestnani/h:ZamestnaniDruhKod", nsmgr);
            if (validationResult == null && n1 != null && !string.IsNullOrWhiteSpace(n1.InnerText) && n1.InnerText.Trim() == "0")
                validationResult = new ValidationResult("Druh zaměstnání nesmí být 0 - nepracující, dítě, studující.", "ZamestnaniDruhKod");

            return validationResult;

        }
    }
}
