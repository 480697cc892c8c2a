/*
 * Models one fixed-width field of a text row, with its name, position, length, type, padding and
 * allowed values all read from an HIItemParams. Typed values go in through SetValue, which formats
 * dates as DDMMYYYY and numbers in invariant culture with no group separators. Every path except
 * dates then ends in SetStringValue, which checks length and allowed values and pads the text to
 * full width. Parse instead copies the raw slice of a row. Validate runs its checks in a fixed
 * order and records the first failure as an ErrorCode. The static parsers GetDate, GetDecimal,
 * GetInteger and GetLong throw typed exceptions, which validation turns into codes and which the
 * document classes use to read header fields.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using ECommunication.HIFileObjects.Exceptions;
using ECommunication.Properties;
using System.Text.RegularExpressions;

namespace ECommunication.HIFileObjects
{
    /// <summary>
    /// HIItem
    /// </summary>
    [DebuggerDisplay("Name={Name}, Value={Value}")]
    public class HIItem
    {
        /// <summary>
        /// ctor
        /// </summary>
        private HIItem()
        {
        }

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="hiItemParams"></param>
        internal HIItem(HIItemParams hiItemParams)
        {
            this.ItemParams = hiItemParams;
        }

        /// <summary>
        /// ItemParams
        /// </summary>
        private HIItemParams ItemParams { get; set; }

        /// <summary>
        /// ItemParams
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal HIItemParams Test_ItemParams
        {
            // Lets tests swap the layout after construction. Every property and check reads
            // ItemParams on each call, so a swap takes effect at once.
            get { return this.ItemParams; }
            set { this.ItemParams = value; }
        }

        /// <summary>
        /// Name
        /// </summary>
        public string Name
        {
            get { return ItemParams.Name; }
        }

        /// <summary>
        /// Description
        /// </summary>
        public string Description
        {
            get { return ItemParams.Description; }
        }

        /// <summary>
        /// StartPosition
        /// </summary>
        public int StartPosition
        {
            get { return ItemParams.StartPosition; }
        }

        /// <summary>
        /// Length
        /// </summary>
        public int Length
        {
            get { return ItemParams.Length; }
        }

        /// <summary>
        /// Value
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// ErrorCode
        /// </summary>
        public int ErrorCode { get; private set; }

        /// <summary>
        /// WarningCode
        /// </summary>
        public int WarningCode { get; private set; }

        /// <summary>
        /// ResetItemLength
        /// </summary>
        public void ResetItemLength()
        {
            // Only ItemParams changes here. Value is not re-padded, so the next Validate compares
            // the existing text against whatever length the params now report.
            this.ItemParams.ResetLength();
        }
    
        /// <summary>
        /// The n charaters will be treminated from the start of Item Name
        /// </summary>
        /// <param name="truncateShift"></param>
        public void TruncateStartPosition(int truncateShift)
        {
            // Value keeps its current text. Only a later Parse or SetValue reflects the changed
            // layout.
            this.ItemParams.TruncateStartPosition(truncateShift);
        }

        /// <summary>
        /// Inicializuje hodnotu na zaklade typu polozky
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="value"></param>
        public void SetValue<T>(T value)
        {
            // Only a null reference or an empty nullable reaches this branch. For a non-nullable
            // value type the comparison is always false.
            if (value == null)
            {
                this.SetNullValue();
                return;
            }
            if (typeof(T) == typeof(string))
            {
                this.SetStringValue(value as string);
                return;
            }
            // A non-null int? boxes to a plain int, so the unboxing cast to int works for both int
            // and int?. The same holds for the long, decimal and DateTime branches.
            if (typeof(T) == typeof(int) || typeof(T) == typeof(int?))
            {
                this.SetIntValue((int)(object)value);
                return;
            }
            if (typeof(T) == typeof(long) || typeof(T) == typeof(long?))
            {
                this.SetLongValue((long)(object)value);
                return;
            }
            if (typeof(T) == typeof(decimal) || typeof(T) == typeof(decimal?))
            {
                this.SetDecimalValue((decimal)(object)value);
                return;
            }
            if (typeof(T) == typeof(DateTime) || typeof(T) == typeof(DateTime?))
            {
                this.SetDateValue((DateTime)(object)value);
                return;
            }
            // Any other type, such as short, double or bool, throws NotImplementedException and
            // leaves Value unchanged.
            throw new NotImplementedException(String.Format("Type of argument '{0}'",typeof(T).ToString()));
        }

        private void SetNullValue()
        {
            // An optional item becomes all fill characters, because the empty string is padded to
            // Length. For example, Length 3 with fill ' ' gives "   ". A required item takes its
            // configured NullValue, and throws SetItemValueByNULLException only when there is
            // none.
            if (!ItemParams.ValueMustBeEntered)
            {
                this.SetStringValue(string.Empty);
            }
            else if (!string.IsNullOrEmpty(ItemParams.NullValue))
            {
                this.SetStringValue(ItemParams.NullValue);
            }
            else
            {
                throw new SetItemValueByNULLException(string.Format(Properties.Resources.SET_ITEM_BY_NULL_EXCEPTION_0, this.Name));
            }
        }

        /// <summary>
        /// SetNullValue
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal void Test_SetNullValue()
        {
            SetNullValue();
        }

        /// <summary>
        /// Vlozi do obsahu zadany objekt datum
        /// </summary>
        /// <param name="value"></param>
        private void SetDateValue(DateTime value)
        {
            // Date is the only type accepted. Dates are written directly to Value and skip
            // SetStringValue, so no length, allowed-value or padding check applies.
            if (ItemParams.Type != HIItemTypeEnum.Date)
            {
                throw new ArgumentException("Only date type is allowed for this method");
            }
            // Day and month are zero-padded to two digits, for example day 5 and month 3 give
            // "0503". The year is written unpadded, so a year below 1000 yields fewer than eight
            // characters.
            this.Value = value.Day.ToString().PadLeft(2, '0')
                         + value.Month.ToString().PadLeft(2, '0')
                         + value.Year.ToString();
        }

        /// <summary>
        /// Vlozi do obsahu zadany objekt datum
        /// </summary>
        /// <param name="value"></param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal void Test_SetDateValue(DateTime value)
        {
            this.SetDateValue(value);
        }

        /// <summary>
        /// Vlozi date do datoveho typu podla konfiguracie
        /// </summary>
        /// <param name="value"></param>
        private void SetDecimalValue(decimal value)
        {
            // Decimals need a Numeric item with at least one decimal place. Integer items must use
            // SetIntValue or SetLongValue instead.
            if (ItemParams.Type != HIItemTypeEnum.Numeric || ItemParams.DecimalPlaces == 0)
            {
                throw new ArgumentException(
                    "Object is configured to have int value but this mehtod set decimal value. Use SetIngValue instead.");
            }

            //cultura ma byt invariantna, zalezi na nej formatovanie decimalne udajov
            CultureInfo informationProvider = (CultureInfo) CultureInfo.InvariantCulture.Clone();

            //decimalny oddelovac je bodka
            informationProvider.NumberFormat.CurrencyDecimalSeparator = ".";
            informationProvider.NumberFormat.NumberDecimalSeparator = ".";

            //ziadne oddelovace tisicov
            informationProvider.NumberFormat.NumberGroupSeparator = string.Empty;

            // The "N" format rounds to DecimalPlaces and, with these culture settings, writes no
            // thousands separators. For example, 1234.5 with 2 places becomes "1234.50" before
            // padding.
            this.SetStringValue(value.ToString("N" + this.ItemParams.DecimalPlaces, informationProvider));
        }

        /// <summary>
        /// Vlozi date do datoveho typu podla konfiguracie
        /// </summary>
        /// <param name="value"></param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal void Test_SetDecimalValue(decimal value)
        {
            this.SetDecimalValue(value);
        }

        /// <summary>
        /// Vlozi int do datoveho typu podla konfiguracie
        /// </summary>
        /// <param name="value"></param>
        private void SetIntValue(int value)
        {
            // The mirror of the decimal rule: whole numbers are accepted only for Numeric items
            // with zero decimal places.
            if (ItemParams.Type != HIItemTypeEnum.Numeric || ItemParams.DecimalPlaces > 0)
            {
                throw new ArgumentException(
                    "Object is configured to have decimal value but this mehtod set int value. Use SetDecimalValue instead.");
            }

            //cultura ma byt invariantna, zalezi na nej formatovanie decimalne udajov
            CultureInfo informationProvider = (CultureInfo) CultureInfo.InvariantCulture.Clone();

            //ziadne oddelovace tisicov
            informationProvider.NumberFormat.NumberGroupSeparator = string.Empty;

            // "G" writes plain digits with a leading "-" for negatives. For example, 1234 becomes
            // "1234".
            this.SetStringValue(value.ToString("G", informationProvider));
        }

        /// <summary>
        /// Vlozi int do datoveho typu podla konfiguracie
        /// </summary>
        /// <param name="value"></param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal void Test_SetIntValue(int value)
        {
            this.SetIntValue(value);
        }

        /// <summary>
        /// Vlozi long do datoveho typu podla konfiguracie
        /// </summary>
        /// <param name="value"></param>
        private void SetLongValue(long value)
        {
            if (ItemParams.Type != HIItemTypeEnum.Numeric || ItemParams.DecimalPlaces > 0)
            {
                throw new ArgumentException(
                    "Object is configured to have decimal value. Use SetDecimalValue method instead.");
            }

            //cultura ma byt invariantna, zalezi na nej formatovanie dlouhych cisel
            CultureInfo informationProvider = (CultureInfo)CultureInfo.InvariantCulture.Clone();

            //ziadne oddelovace tisicov
            informationProvider.NumberFormat.NumberGroupSeparator = string.Empty;

            this.SetStringValue(value.ToString("G", informationProvider));
        }

        /// <summary>
        /// Vlozi string do datoveho typu podla konfiguracie
        /// </summary>
        /// <param name="value"></param>
        private void SetStringValue(string value)
        {
            // Null is rejected here because SetValue routes nulls through SetNullValue before any
            // typed setter runs.
            if (value == null)
            {
                throw new ArgumentNullException(nameof(value));
            }
            // The check runs on the unpadded text. Text exactly Length long is stored as is, and
            // one character more throws SetItemByTooLongValueException.
            if (value.Length > ItemParams.Length)
            {
                throw new SetItemByTooLongValueException(String.Format(Resources.ITEM_0_IS_INITIALIZING_BY_1,this.Name,value) + "\n"+
                                                         Resources.SET_ITEM_BY_TOO_LONG_VALUE);
            }

            // Runs before padding, so the allowed list is matched against the unpadded form.
            this.CheckAllowedValues(value);

            // Right alignment pads on the left. With Length 5 and fill '0', "42" becomes "00042".
            // Left alignment with fill ' ' gives "42   ".
            if (ItemParams.TextAlign == TextAlignmentEnum.Right)
            {
                this.Value = value.PadLeft(ItemParams.Length, ItemParams.CharToFillEmptyPlace);
            }
            else if (ItemParams.TextAlign == TextAlignmentEnum.Left)
            {
                this.Value = value.PadRight(ItemParams.Length, ItemParams.CharToFillEmptyPlace);
            }
            else
            {
                // Any other alignment throws before anything is assigned, so Value keeps its
                // previous text.
                throw new NotImplementedException(string.Format("ItemParams.TextAlign='{0}'", this.ItemParams.TextAlign));
            }
        }

        /// <summary>
        /// SetStringValue
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal void Test_SetStringValue(string value)
        {
            SetStringValue(value);
        }

        /// <summary>
        /// CheckAllowedValues
        /// </summary>
        private void CheckAllowedValues(string value)
        {
            //ak mam allowed values
            if (ItemParams.AllowedValues != null && ItemParams.AllowedValues.Count > 0 && value != null && value.Trim().Length > 0 && !ItemParams.AllowedValues.Contains(value))
            {
                // Thrown only when the allowed list is non-empty, the value has non-space text and
                // the list does not contain it exactly. Blank values always pass.
                throw new SetItemByNotAllowedValueException(string.Format(Resources.ITEM_0_IS_INITIALIZING_BY_1, this.Name, value) + "\n" +
                                                            Resources.VALUE_IS_NOT_ALLOWED_FOR_THIS_ITEM);
            }
        }

        /// <summary>
        /// Naparsuje row obsah do polozky Item
        /// </summary>
        public void Parse(string row)
        {
            // A row too short to hold the whole field is ignored and Value keeps its previous
            // text. For example, start 10 with length 5 needs a row of at least 15 characters.
            if (row.Length >= StartPosition + Length)
            {
                this.Value = row.Substring(StartPosition, Length);
            }
        }

        /// <summary>
        /// Validate
        /// </summary>
        public void Validate()
        {
            // Public entry point that delegates to the overridable InnerValidate, so subclasses
            // can change the checks while callers keep one method.
            InnerValidate();
        }

        /// <summary>
        /// Validate
        /// </summary>
        protected virtual void InnerValidate()
        {
            // Both codes are reset on each run, so results describe only the current Value.
            ClearErrors();
            ClearWarnings();
            CheckValueIsEmpty(); 
            // Each stage stops validation at the first error, so at most one ErrorCode is set. An
            // optional item whose Value is null passes the empty check and then fails the length
            // check with 11, because its length 0 is below Length.
            if (ErrorCode > 0)
            {
                return;
            }
            CheckValueLength();
            if (ErrorCode > 0)
            {
                return;
            }
            CheckType();
            if(ErrorCode > 0)
            {
                return;
            }
            CheckValueIsInAllovedList();
        }

        /// <summary>
        /// Kontroluje Value polozky, ci nachadza v povolenych hodnotach
        /// </summary>
        private void CheckValueIsInAllovedList()
        {
            // Only a non-empty allowed list is enforced, and blank values are skipped.
            if (ItemParams.AllowedValues != null && ItemParams.AllowedValues.Count > 0)
            {
                // A Value passes if it matches an entry exactly or matches an entry padded the way
                // SetStringValue pads. For example, allowed "A" with Length 3, left alignment and
                // fill ' ' accepts "A  ". Otherwise the error code is 10.
                if (!this.GetValueIsEmpty() && !ItemParams.AllowedValues.Contains(this.Value) && !this.IsPaddedAllowedValue())
                {
                    this.ErrorCode = 10;
                }
            }
        }

        /// <summary>
        /// Ci Value zodpoveda niektorej povolenej hodnote doplnenej na dlzku polozky
        /// </summary>
        private bool IsPaddedAllowedValue()
        {
            foreach (string allowed in ItemParams.AllowedValues)
            {
                // Null entries are skipped so that padding them cannot throw.
                if (allowed == null)
                {
                    continue;
                }
                // Any alignment other than Right pads on the right here, while SetStringValue
                // throws for such alignments.
                string padded = ItemParams.TextAlign == TextAlignmentEnum.Right
                                    ? allowed.PadLeft(ItemParams.Length, ItemParams.CharToFillEmptyPlace)
                                    : allowed.PadRight(ItemParams.Length, ItemParams.CharToFillEmptyPlace);
                if (padded == this.Value)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// CheckValueIsInAllovedList
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal void Test_CheckValueIsInAllovedList()
        {
            CheckValueIsInAllovedList();
        }

        /// <summary>
        /// Kontroluje Value polozky, ci sedi priradenemu typu
        /// </summary>
        private void CheckType()
        {
            // Blank values skip the type check, so required blanks are caught only by the empty
            // check.
            if (!this.GetValueIsEmpty())
            {
                switch (ItemParams.Type)
            {
                case HIItemTypeEnum.Date:
                        {
                            //validacia datumu
                            ValidateDate();
                            break;
                        }
                    // ValidateChar has an empty body, so any Character value passes this stage.
                    case HIItemTypeEnum.Character:
                        {
                            //validacia char poli
                            ValidateChar();
                            break;
                        }
                    case HIItemTypeEnum.Numeric:
                        {
                            //validacit numerickych poli
                            ValidateNumeric();
                            break;
                        }
                    // An unknown type throws NotImplementedException out of Validate instead of
                    // setting a code.
                    default: throw new NotImplementedException(String.Format("Type='{0}'", ItemParams.Type.ToString()));
                }
            }
        }

        /// <summary>
        /// CheckType
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal void Test_CheckType()
        {
            this.CheckType();
        }
        
        /// <summary>
        /// Kontroluje, ci Value komponenty je ako Length parametru alebo viac
        /// </summary>
        private void CheckValueLength()
        {
            // Value must be exactly Length characters. A longer value gets code 1 and a shorter
            // one gets 11. Parse and SetStringValue produce exact lengths, but SetDateValue writes
            // unpadded text.
            if (GetValueLength() > ItemParams.Length)
            {
                ErrorCode = 1;
            }
            else if (GetValueLength() < ItemParams.Length)
            {
                ErrorCode = 11;
            }
        }

        /// <summary>
        /// CheckValueLength
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal void Test_CheckValueLength()
        {
            this.CheckValueLength();
        }

        /// <summary>
        /// Kontroluje, ci value nieje povinna a do Value je vlozena textova hodnota
        /// </summary>
        private void CheckValueIsEmpty()
        {
            // Null or whitespace-only text counts as empty. Only a required item gets code 9, and
            // an optional one moves on to the length check.
            if (GetValueIsEmpty())
            {
                if (ItemParams.ValueMustBeEntered)
                {
                    ErrorCode = 9;
                }
            }
        }

        /// <summary>
        /// CheckValueIsEmpty
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal void Test_CheckValueIsEmpty()
        {
            this.CheckValueIsEmpty();
        }

        /// <summary>
        /// Vrati dlzku value
        /// </summary>
        /// <returns></returns>
        private Int32 GetValueLength()
        {
            return this.Value != null ? this.Value.Length : 0;
        }

        /// <summary>
        /// Ci value je null alebo bez textu
        /// </summary>
        private bool GetValueIsEmpty()
        {
            return (this.Value == null || this.Value.Trim().Length == 0);
        }

        private void ClearErrors()
        {
            this.ErrorCode = 0;
        }

        /// <summary>
        /// ClearErrors
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal void Test_ClearErrors()
        {
            ClearErrors();
        }

        private void ClearWarnings()
        {
            this.WarningCode = 0;
        }

        /// <summary>
        /// ClearWarnings
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal void Test_ClearWarnings()
        {
            ClearWarnings();
        }

        /// <summary>
        /// Kontroluje ci value parnmetra je v ponad- atributebutes numeric
        /// </summary>
        private void ValidateNumeric()
        {
            // Code 7 means the value did not parse as a decimal with a dot. Code 8 means it was
            // not an integer that fits in a long.
            if (ItemParams.DecimalPlaces > 0)
            {
                //datovy typ decimal
                try
                {
                    // The parsed result is discarded, because only a thrown exception matters. The
                    // decimal form needs digits on both sides of a dot and no trailing spaces, so
                    // "12" and a left-padded "1.50  " both get code 7.
                    HIItem.GetDecimal(this.Value);
                }
                catch (InvalidDecimalValueException)
                {
                    this.ErrorCode = 7;
                }
            }
            else
            {
                //datovy typ integer
                try 
	            {	        
		            // Leading spaces and zeros are accepted, so "  42" and "0042" pass. Trailing
		            // spaces, signs and values beyond the long range get code 8.
		            HIItem.GetLong(this.Value);
	            }
	            catch (InvalidIntValueException)
	            {
                    this.ErrorCode = 8;
	            }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal void Test_ValidateNumeric()
        {
            ValidateNumeric();
        }

        /// <summary>
        /// Kontroluje ci youve parnmetra je v ponad- atributebutes char
        /// </summary>
        private void ValidateChar()
        {
        }

        /// <summary>
        /// Kontroluje ci value parnmetra je v ponad- atributebutes datum
        /// </summary>
        private void ValidateDate()
        {
            // The parsed date is discarded, and the exception type picks the code.
            try
            {
                HIItem.GetDate(this.Value);
            }
            catch (InvalidDateException dateEx)
            {
                // The specific subtypes are tested first, and everything else gets 6. That
                // includes text that is not eight digits and impossible dates such as day 31 in
                // month 4, where both parts pass their range checks but DateTime rejects the
                // combination.
                if(dateEx is InvalidYearException)
                {
                    this.ErrorCode = 4;
                }
                else if (dateEx is InvalidMonthException)
                {
                    this.ErrorCode = 5;
                }
                else if (dateEx is InvalidDayException)
                {
                    this.ErrorCode = 3;
                }
                else
                {
                    this.ErrorCode = 6;
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal void Test_ValidateDate()
        {
            this.ValidateDate();
        }

        #region static methodes

        /// <summary>
        /// GetDate
        /// </summary>
        public static DateTime? GetDate(string inputTextDDMMYYYY)
        {
            // Exactly eight digits with nothing around them are accepted, so padded or separated
            // text fails the match.
            string regexPatternDate = @"^(?<Den>\d{2})(?<Mesiac>\d{2})(?<Rok>\d{4})$";

            // A null input is matched as empty and fails, so the method either returns a date or
            // throws, never returning null despite its nullable return type.
            var match = (Regex.Match(inputTextDDMMYYYY ?? string.Empty, regexPatternDate));
            if (match.Success)
            {
                //de-je
                int day = 0;
                string dayString = match.Result("${Den}");
                // Only the range 1 to 31 is checked here, and the limits for each month are left
                // to the DateTime constructor.
                if (!int.TryParse(dayString, out day) || day < 1 || day > 31)
                {
                    throw new InvalidDayException(String.Format("Invalid day '{0}' in DDMMYYYY date '{1}'",
                                                                 dayString, inputTextDDMMYYYY));
                }

                //mesiac
                int month = 0;
                string monthString = match.Result("${Mesiac}");
                if (!int.TryParse(monthString, out month) || month < 1 || month > 12)
                {
                    throw new
                        InvalidMonthException(String.Format("Invalid month '{0}' in DDMMYYYY date '{1}'",
                                                             monthString, inputTextDDMMYYYY));
                }

                //rok
                int year = 0;
                string yearString = match.Result("${Rok}");
                if (!int.TryParse(yearString, out year))
                {
                    throw new InvalidYearException(String.Format("Invalid year '{0}' in DDMMYYYY date '{1}'",
                                                                  yearString, inputTextDDMMYYYY));
                }

                DateTime dateResult = DateTime.MinValue;
                try
                {
                    // Year 0 and day-month combinations that cannot exist make the constructor
                    // throw ArgumentOutOfRangeException, which derives from ArgumentException and
                    // is caught below.
                    dateResult = new DateTime(year, month, day);
                }
                catch (ArgumentException)
                {

                    throw new InvalidDateException(String.Format("Invalid DDMMYYYY date '{0}'", inputTextDDMMYYYY));
                }
                return dateResult;             
            }
            else
            {
                throw new InvalidDateException(String.Format("Invalid format of DDMMYYYY date '{0}'", inputTextDDMMYYYY));
            }
        }

        /// <summary>
        /// Vrati z textoveho Value decimalne cislu ak je valdny v tvare 123.45
        /// </summary>
        /// <param name="inputText"></param>
        /// <returns></returns>
        public static decimal GetDecimal(string inputText)
        {
            // Optional leading whitespace, digits, a dot, then digits. "  3.5" matches, while "3",
            // "3.", "-1.0" and "3.5 " do not.
            string regexPatternDate = @"^(\s+)?\d+\.\d+$";

            var match = (Regex.Match(inputText ?? string.Empty, regexPatternDate));
            if (match.Success)
            {
                CultureInfo informationProvider = (CultureInfo)CultureInfo.InvariantCulture.Clone();
                informationProvider.NumberFormat.CurrencyDecimalSeparator = ".";
                informationProvider.NumberFormat.NumberDecimalSeparator = ".";

                decimal decimalValue;
                // The leading whitespace is trimmed before parsing. A match can still fail here,
                // for example when the integer part is too large for decimal, and that case falls
                // through to the same exception.
                if (decimal.TryParse(inputText.Trim(), NumberStyles.AllowDecimalPoint, informationProvider,
                                        out decimalValue))
                {
                    return decimalValue;
                }
            }
            throw new InvalidDecimalValueException(string.Format("Invalid decimal value '{0}'", inputText));
        }
        #endregion

        /// <summary>
        /// Vrati z textoveho Value int cislu (len cifry)
        /// </summary>
        public static int GetInteger(string inputText)
        {
            // Optional leading whitespace followed by digits only. A match that does not fit in
            // int, such as "3000000000", still throws InvalidIntValueException.
            string regexPatternDate = @"^(\s+)?\d+$";

            var match = (Regex.Match(inputText ?? string.Empty, regexPatternDate));
            if (match.Success)
            {
                int intValue = 0;
                if (int.TryParse(inputText.Trim(), out intValue))
                {
                    return intValue;
                }
            }
            throw new InvalidIntValueException(string.Format("Invalid integer value '{0}'", inputText));
        }

        /// <summary>
        /// Vrati z textoveho Value int cislu (len cifry)
        /// </summary>
        public static long GetLong(string inputText)
        {
            // Same pattern as GetInteger but with the long range. "  42" gives 42, while "42 "
            // fails the match and "9223372036854775808" overflows, and both throw
            // InvalidIntValueException.
            string regexPatternDate = @"^(\s+)?\d+$";

            var match = (Regex.Match(inputText ?? string.Empty, regexPatternDate));
            if (match.Success)
            {
                long longValue = 0;
                if (long.TryParse(inputText.Trim(), out longValue))
                {
                    return longValue;
                }
            }
            throw new InvalidIntValueException(string.Format("Invalid long integer value '{0}'", inputText));
        }
    }
}
