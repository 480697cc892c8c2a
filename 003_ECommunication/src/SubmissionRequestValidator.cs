/*
 * Validates a submission request in three layers on one shared ValidationResult: generic
 * property-rule validation first, then a rewrite of those messages to show localized property
 * names, then required-field checks that depend on the submission type. For health care billing
 * with an invoice type other than None, the invoice number, issue date, maturity date and a
 * non-negative total sum are required, and the bank account parts are checked for completeness.
 * Type-specific errors are built with already localized names, so they bypass the message rewrite.
 */
using System;
using VALVIVEX.Tools.ValidationSupport;
using ECommunication.Properties;
using System.Text.RegularExpressions;
using VALVIVEX.Tools.ValidationSupport.PropertyValueChecking;
using ECommunication.Helpers;

namespace ECommunication
{
    /// <summary>
    /// Validates submission requests
    /// </summary>
    internal class SubmissionRequestValidator
    {
        /// <summary>
        /// Validates given submission request
        /// </summary>
        /// <param name="request">The submission rrequest</param>
        /// <returns>Validation info</returns>
        public static ValidationResult Validate(SubmissionRequest request)
        {
            // Generic results are gathered first so the loops below can rewrite their messages
            // before any type-specific errors join the same result.
            var vResult = PropertyValueValidator.Validate(request);
        
            for(int i = 0; i < vResult.ErrorCount; i++)
            {
                var err = vResult.GetError(i);
                // Errors and warnings get the same treatment: a quoted raw property name in the
                // message is replaced by its localized form plus the raw name.
                err.Message = TranslatePropNameInMessage(err);
            }

            for (int i = 0; i < vResult.WarningCount; i++)
            {
                var err = vResult.GetWarning(i);
                err.Message = TranslatePropNameInMessage(err);
            }

            if (request.SubmissionType == SubmissionTypeEnum.KDavkaFile)
            {
                if (string.IsNullOrEmpty(request.Kdavka))
                {
                    // The property name doubles as the resource key for its localized label and
                    // falls back to "KDAVKA" itself when no resource exists.
                    string propertyName = "KDAVKA";
                    vResult.AddError(new ErrorInfo { PropertyName = propertyName, Code = "NullableError", Message = string.Format(Resources.FOR_SUBMISSION_TYPE_0_IS_FIELD_1_REQUIRED, LocalizationHelper.FormatSubmissionType(request.SubmissionType), GetTranslatedPropertyName(propertyName)) });
                }
            }
            else if (request.SubmissionType == SubmissionTypeEnum.HealthCareBilling)
            {
                //Invoice type required checks

                if (request.InvoiceType != InvoiceType.None)
                {
                    // Each missing invoice field adds its own error; checking does not stop at the
                    // first failure, so the caller sees every gap at once.
                    if (string.IsNullOrEmpty(request.InvoiceNumber))
                    {
                        string propertyName = "InvoiceNumber";
                        vResult.AddError(new ErrorInfo { PropertyName = propertyName, Code = "NullableError", Message = string.Format(Resources.FOR_INVOICE_TYPE_0_IS_FIELD_1_REQUIRED, LocalizationHelper.FormatInvoiceType(request.InvoiceType), GetTranslatedPropertyName(propertyName)) });
                    }

                    if (!request.DateOfIssue.HasValue)
                    {
                        string propertyName = "DateOfIssue";
                        vResult.AddError(new ErrorInfo { PropertyName = propertyName, Code = "NullableError", Message = string.Format(Resources.FOR_INVOICE_TYPE_0_IS_FIELD_1_REQUIRED, LocalizationHelper.FormatInvoiceType(request.InvoiceType), GetTranslatedPropertyName(propertyName)) });
                    }
                    if (!request.DateOfMaturity.HasValue)
                    {
                        string propertyName = "DateOfMaturity";
                        vResult.AddError(new ErrorInfo { PropertyName = propertyName, Code = "NullableError", Message = string.Format(Resources.FOR_INVOICE_TYPE_0_IS_FIELD_1_REQUIRED, LocalizationHelper.FormatInvoiceType(request.InvoiceType), GetTranslatedPropertyName(propertyName)) });
                    }
                    // A missing sum and a negative sum are exclusive cases, so at most one
                    // TotalSum error is added; zero passes.
                    if (!request.TotalSum.HasValue)
                    {
                        string propertyName = "TotalSum";
                        vResult.AddError(new ErrorInfo { PropertyName = propertyName, Code = "NullableError", Message = string.Format(Resources.FOR_INVOICE_TYPE_0_IS_FIELD_1_REQUIRED, LocalizationHelper.FormatInvoiceType(request.InvoiceType), GetTranslatedPropertyName(propertyName)) });
                    }
                    else if (request.TotalSum.Value < 0)
                    {
                        string propertyName = "TotalSum";
                        vResult.AddError(new ErrorInfo { PropertyName = propertyName, Code = "AllowedValuesError", Message = Resources.INVOICE_TOTAL_SUM_CANNOT_BE_NEGATIVE });
                    }

                    // Account completeness is checked only for billing with an invoice type other
                    // than None.
                    BankAccountValidate(request.HcpAccountPrefix, request.HcpAccountNumber, request.HcpAccountBankCode, vResult);
                }
            }
            else if (request.SubmissionType == SubmissionTypeEnum.KDavkaFile)
            {
                if (string.IsNullOrEmpty(request.Kdavka))
                {
                    string propertyName = "KDAVKA";
                    vResult.AddError(new ErrorInfo { PropertyName = propertyName, Code = "NullableError", Message = string.Format(Resources.FOR_SUBMISSION_TYPE_0_IS_FIELD_1_REQUIRED, LocalizationHelper.FormatSubmissionType(request.SubmissionType), GetTranslatedPropertyName(propertyName)) });
                }
            }

            return vResult;
        }

        /// <summary>
        /// Alters error message to show localized property name
        /// </summary>
        /// <param name="item">error item</param>
        /// <returns>Message trasnformed for localization</returns>
        private static string TranslatePropNameInMessage(IValidationResultInfo item)
        {
            string source = item.PropertyName;
            string target = GetTranslatedPropertyName(source);
            // When no resource is found, the translated name equals the source, so the message
            // comes back unchanged.
            if (target != source)
            {
                // Regex.Escape makes the name match literally, and the quotes limit matches to
                // quoted occurrences; e.g. "'TotalSum' is required" has 'TotalSum' replaced by
                // LOCALIZED_AND_RAW_PROP_NAME formatted with the localized label and "TotalSum".
                string pattern = string.Format("'{0}'", Regex.Escape(source));
                string replacement = string.Format(Resources.LOCALIZED_AND_RAW_PROP_NAME, target, source);

                var newMsg = Regex.Replace(item.Message, pattern, replacement);

                return newMsg;
            }

            return item.Message;
        }

        /// <summary>
        /// Gets translated resource value by its name fallback to <c>orgPropertyName</c> if res manager cannot find it.
        /// </summary>
        /// <param name="orgPropertyName">original property name</param>
        /// <returns>The translated resource value by its name fallback to <c>orgPropertyName</c> if res manager cannot find it</returns>
        private static string GetTranslatedPropertyName(string orgPropertyName)
        {
            // GetString yields null for an unknown key, which triggers the fallback to the raw
            // name.
            return Resources.ResourceManager.GetString(orgPropertyName, Resources.Culture) ?? orgPropertyName;
        }

        /// <summary>
        /// utility method for bank account number valid/compete verification
        /// </summary>
        internal static void BankAccountValidate(string prefix, string account, string bankCode, ValidationResult result)
        {
            var hcpAccountNumberIsIncomplete = Resources.INCOMPLETE_ACCOUNT_NUMBER_PREFIX_0_ACCOUNT_1_BANKCODE_2;
            // One message with all three raw values serves both possible errors.
            string hcpAccountIncompleteDetails = string.Format(hcpAccountNumberIsIncomplete, prefix, account, bankCode);

            // Rule: all three parts empty or zero is accepted, but any given part requires both
            // account and bank code. Example: prefix "19", account "0", bank code "0100" gives an
            // error on HcpAccountNumber.
            if (IsEmptyOrNULLOrZero(account))
            {
                if (!IsEmptyOrNULLOrZero(bankCode) || !IsEmptyOrNULLOrZero(prefix))
                {
                    result.AddError(new ErrorInfo { PropertyName = "HcpAccountNumber", Code = "NullableError", Message = hcpAccountIncompleteDetails });
                    // Returning here limits the result to one account error, even when the bank
                    // code is also missing.
                    return;

                }
            }
            if (IsEmptyOrNULLOrZero(bankCode))
            {
                // Example: prefix "000", account "123", bank code "" skips the first block, then
                // fails here and adds an error on HcpAccountBankCode.
                if (!IsEmptyOrNULLOrZero(account) || !IsEmptyOrNULLOrZero(prefix))
                {
                    result.AddError(new ErrorInfo { PropertyName = "HcpAccountBankCode", Code = "NullableError", Message = hcpAccountIncompleteDetails });
                    return;
                }
            }
        }

        /// <summary>
        /// utility method for bank account number valid verification
        /// </summary>
        internal static Boolean IsEmptyOrNULLOrZero(String value)
        {
            // Only spaces and zeros at either end are trimmed: " 000 " becomes empty and counts as
            // zero, while "0100" becomes "1" and does not.
            return string.IsNullOrEmpty(value) || value.Trim(' ', '0') == string.Empty;
        }

    }
}
