/*
 * Declares a COM-visible wrapper around another object. The object is given directly or created
 * from a CLSID or a ProgID, and its methods and properties are reached by name, with arguments as
 * an object array. Details of an error are exposed as separate read-only properties. The ShowError
 * variants and ShowLastException take a window handle to own a dialog.
 */
using System;
using System.Runtime.InteropServices;

namespace ECommunication
{
    [ComVisible(true)]
    [Guid("0D7E2B94-5A1F-4C3E-8B6D-9A2C4E6F8B17")]
    public interface IComWrapper
    {
        void Initialize(object objToWrap, bool resumeOnError);
        void InitializeByCLSID(string clsid, bool resumeOnError);
        void InitializeByProgID(string progid, bool resumeOnError);
        object WrappedObject { get; }
        bool ResumeOnError { get; set; }
        int Error { get; }
        int ErrorNumber { get; }
        string ErrorDescription { get; }
        int ErrorHelpContext { get; }
        string ErrorHelpFile { get; }
        string ErrorSource { get; }
        string ErrorStackTrace { get; }
        string ErrorToString { get; }
        object InvokeMethod(string methodName, object[] arguments);
        object GetPropertyValue(string propertyName);
        void SetPropertyValue(string propertyName, object value);
        object InvokeMethodShowError(string methodName, object[] arguments, int dlgOwnerHandle);
        object GetPropertyValueShowError(string propertyName, int dlgOwnerHandle);
        void SetPropertyValueShowError(string propertyName, object value, int dlgOwnerHandle);
        void ShowLastException(int dlgOwnerHandle);
    }
}
