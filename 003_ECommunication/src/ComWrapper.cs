using System;
using System.Reflection;
using System.Runtime.InteropServices;
using VALVIVEX.Tools.Exceptions;
using ECommunication.Properties;
using ECommunication.UI;

namespace ECommunication
{
    /// <summary>
    /// This class serves as a wrapper for classes, which do not support
    /// early binding (must implement IDispatch). This wrapper implements
    /// InvokeMethod and property getTer/setter methods. Paramaters are
    /// supplied as array of objects. Return values are objects or
    /// can be ignored.
    /// Execution flow can be overriden not to throw any exceptions, but
    /// the caller then can check a ExceptionRaised property.
    /// This wrapper can also deal with interfaces marked with
    /// dispInterface attribute.
    /// This class is COM visible.
    /// </summary>
    [Guid("ECDC4BF8-6D40-43d5-B178-C147A7AF9D7F")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class ComWrapper : IComWrapper
    {
        /// <summary>
        /// Initializes a new empty wrapper instance.
        /// </summary>
        public ComWrapper()
        {
        }
        
        /// <summary>
        /// Clears all state first, so a failed call leaves the wrapper empty with ResumeOnError
        /// false and only the caught exception kept. On error the exception is stored; it is
        /// rethrown only when resumeOnError is false.
        /// </summary>
        public void Initialize(object objToWrap, bool resumeOnError)
        {
            //initialize result
            Clear();

            try
            {
                //check input
                if(objToWrap==null)
                    throw new ArgumentNullException("objToWrap");

                //check that we can wrap the specified object
                Type t=objToWrap.GetType();
                // Only objects whose type is defined in this same assembly can be wrapped; objects
                // of any other assembly are refused with an ArgumentException.
                Assembly a=Assembly.GetExecutingAssembly();
                if(!a.Equals(t.Assembly))
                    throw new ArgumentException(string.Format(
                        "Type of the object to wrap is '{0}', but this wrapper can wrap only types of the assembly '{1}'",
                        t, a, "objToWrap"));
                
                //assign a wrapped object and flag
                WrappedObject=objToWrap;
                // ResumeOnError is assigned only after the checks pass. On failure it stays false
                // from Clear, so later calls on this wrapper will throw until it is initialized
                // again.
                ResumeOnError=resumeOnError;
            }
            catch(Exception ex)
            {
                // Uses the parameter, not the property, to decide about rethrowing, because Clear
                // has already reset the property to false.
                ProcessException(ex);
                if(!resumeOnError)
                    throw;
            }
        }

        /// <summary>
        /// Creates an instance of a public, COM visible class of this assembly that has the given
        /// CLSID and a public parameterless constructor. A malformed GUID string makes the Guid
        /// constructor throw, and that goes through the same resume-on-error handling.
        /// </summary>
        public void InitializeByCLSID(string clsid, bool resumeOnError)
        {
            //initialize result
            Clear();

            try
            {
                //check input
                if(string.IsNullOrEmpty(clsid))
                    throw new ArgumentNullException("clsid");

                //parse GUID
                Guid gClsid=new Guid(clsid);

                //find class with specified CLSID
                Type t=Array.Find<Type>(Assembly.GetExecutingAssembly().GetExportedTypes(),
                    delegate(Type type){
                        // Type.GUID is the value given by GuidAttribute when one is present, so it
                        // matches the CLSID that COM clients see.
                        return type.IsClass && type.GUID==gClsid && IsTypeVisibleFromCom(type);
                    });

                //check that we have found the specified class
                if(t==null)
                    throw new ArgumentException(string.Format(
                        "This assembly does not contain public COM visible class with classs ID '{0}'.",
                        clsid));
                
                //get constructor
                ConstructorInfo ci=t.GetConstructor(
                    BindingFlags.Instance | BindingFlags.Public,
                    null, Type.EmptyTypes, null);
                // Classes with no public parameterless constructor cannot be created this way.
                if (ci == null)
                    throw new ArgumentException(string.Format(
                        "The type '{0}' is not creatable.",
                        t));
                object o = ci.Invoke(null);

                //assign a wrapped object              
                WrappedObject=o;
                ResumeOnError=resumeOnError;
            }
            catch(Exception ex)
            {
                ProcessException(ex);
                if(!resumeOnError)
                    throw;
            }
        }

        /// <summary>
        /// ComVisible of the type, else of its assembly (visible when neither says); Mono has no
        /// Marshal.IsTypeVisibleFromCom.
        /// </summary>
        private static Type[] GetComInterfaces(Type type)
        {
            return Array.FindAll(type.GetInterfaces(), i => i.Assembly == type.Assembly && IsTypeVisibleFromCom(i));
        }

        private static bool IsTypeVisibleFromCom(Type type)
        {
            var attr = (ComVisibleAttribute)Attribute.GetCustomAttribute(type, typeof(ComVisibleAttribute), false)
                ?? (ComVisibleAttribute)Attribute.GetCustomAttribute(type.Assembly, typeof(ComVisibleAttribute));
            return type.IsPublic && !type.IsGenericType && (attr == null || attr.Value);
        }

        /// <summary>
        /// Same as InitializeByCLSID, but the class is looked up by ProgID, and the comparison is
        /// case sensitive.
        /// </summary>
        public void InitializeByProgID(string progid, bool resumeOnError)
        {
            //initialize result
            Clear();

            try
            {
                //check input
                if(string.IsNullOrEmpty(progid))
                    throw new ArgumentNullException("progid");

                //find class with specified ProgID
                Type t=Array.Find<Type>(Assembly.GetExecutingAssembly().GetExportedTypes(),
                    delegate(Type type){
                        // Where a class has no ProgIdAttribute, its ProgID is taken to be its full
                        // type name, so "ECommunication.ComWrapper" would match this class.
                        return type.IsClass && IsTypeVisibleFromCom(type) &&
                            GetProgId(type)==progid;
                    });

                //check that we have found the specified class
                if(t==null)
                    throw new ArgumentException(string.Format(
                        "This assembly does not contain public COM visible class with ProgID '{0}'.",
                        progid));
                
                //get constructor
                ConstructorInfo ci=t.GetConstructor(
                    BindingFlags.Instance | BindingFlags.Public,
                    null, Type.EmptyTypes, null);
                if (ci == null)
                    throw new ArgumentException(string.Format(
                        "The type '{0}' is not creatable.",
                        t));
                object o = ci.Invoke(null);

                //assign a wrapped object              
                WrappedObject=o;
                ResumeOnError=resumeOnError;
            }
            catch(Exception ex)
            {
                ProcessException(ex);
                if(!resumeOnError)
                    throw;
            }
        }
        
        /// <summary>
        /// Gets a reference to the wrappend object or null if there is no initialized object.
        /// </summary>
        public object WrappedObject
        {get; private set;}

        /// <summary>
        /// Gets or sets boolean value indicating behavior of the wrapper in the event of an error.
        /// If true, then the wrapper catches everything and information about the error (exception)
        /// is stored to the Exception property. If false, then the error causes throwing a new exception.
        /// </summary>
        public bool ResumeOnError
        {get; set;}
        
        /// <summary>
        /// Gets an exception (error) raised by the last operation or null if there was no error.
        /// This property is set only if the wrapper is in the resume on error state.
        /// </summary>
        public Exception Exception {get; private set;}

        /// <summary>
        /// Gets a 32 bit signed integer that uniquely identifies the specified exception.
        /// An exception could have several 32 bit signed integers so the programmer must determine
        /// the integer value that the specified exception generates.
        /// </summary>
        public int Error
        {
            // Returns the HRESULT that Marshal derives for the stored exception, for example
            // 0x80070057 for ArgumentException, or 0 when the last operation succeeded. It returns
            // the same value as ErrorNumber; both names are kept for callers that expect either
            // one.
            get{
                return Exception==null ? 0 : Marshal.GetHRForException(Exception);
            }
        }

        /// <summary>
        /// Gets a 32 bit signed integer that uniquely identifies the specified exception.
        /// An exception could have several 32 bit signed integers so the programmer must determine
        /// the integer value that the specified exception generates.
        /// </summary>
        public int ErrorNumber
        {
            get{
                return Exception==null ? 0 : Marshal.GetHRForException(Exception);
            }
        }

        /// <summary>
        /// Gets the default message for an exception represented by a string expression.
        /// </summary>
        public string ErrorDescription
        {
            get{
                // Includes the messages of the inner exceptions; see GetExceptionMessage.
                return Exception==null ? null : GetExceptionMessage(Exception);
            }
        }

        /// <summary>
        /// Gets the Help file context ID for an error represented by a string expression.
        /// </summary>
        public int ErrorHelpContext
        {
            get{
                // Always 0, because no help context is ever tracked.
                return 0;
            }
        }

        /// <summary>
        /// Gets the fully qualified drive, path, and file name for the Help file that provides information about a particular error strings value.
        /// </summary>
        public string ErrorHelpFile
        {
            get{
                // Returns an empty string rather than null when there is no error, unlike the
                // other Error* properties.
                return Exception==null ? string.Empty : Exception.HelpLink;
            }
        }

        /// <summary>
        /// Gets the name of the database or application that generates an error represented by a string expression.
        /// </summary>
        public string ErrorSource
        {
            get{
                return Exception==null ? null : Exception.Source;
            }
        }

        /// <summary>
        /// Gets the stack trace of the last exception.
        /// </summary>
        public string ErrorStackTrace
        {
            get{
                return Exception==null ? null : Exception.StackTrace;
            }
        }
        
        /// <summary>
        /// Gets calls ToString method of the underlying exception object.
        /// </summary>
        public string ErrorToString
        {
            get{
                return Exception==null ? null : Exception.ToString();
            }
        }
        
        /// <summary>
        /// Invokes the specified method with the specified arguments on the wrapped object
        /// and returns a return value.
        /// </summary>
        /// <param name="methodName">Name of the method to invoke.</param>
        /// <exception cref="ArgumentNullException">The <paramref name="methodName"/> is null.</exception>
        /// <exception cref="InvalidOperationException">The wrapper is not initialized (there is no wrapped object).</exception>
        public object InvokeMethod(string methodName, object[] arguments)
        {
            return InvokeMethodInternal(methodName, arguments, false, IntPtr.Zero);
        }

        /// <summary>
        /// Gets a value of a property of the wrapped object.
        /// </summary>
        /// <param name="propertyName">Name of the property to get. This must be a public property on the wrapped class.</param>
        /// <returns>Value of the specified property.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="propertyName"/> is a null value.</exception>
        /// <exception cref="InvalidOperationException">The wrapper is not initialized (there is no wrapped object).</exception>
        /// <exception cref="ArgumentException">Cannot find a public property with the specified name in the wrapped class.</exception>
        public object GetPropertyValue(string propertyName)
        {
            return GetPropertyValueInternal(propertyName, false, IntPtr.Zero);
        }

        /// <summary>
        /// Sets a value of a property of the wrapped object.
        /// </summary>
        /// <param name="propertyName">Name of the property to set. This must be a public property on the wrapped class.</param>
        /// <param name="value">Value to set to the property.</param>
        /// <exception cref="ArgumentNullException"><paramref name="propertyName"/> is a null value.</exception>
        /// <exception cref="InvalidOperationException">The wrapper is not initialized (there is no wrapped object).</exception>
        /// <exception cref="ArgumentException">Cannot find a public property with the specified name in the wrapped class.</exception>
        public void SetPropertyValue(string propertyName, object value)
        {
            SetPropertyValueInternal(propertyName, value, false, IntPtr.Zero);
        }
        
        /// <summary>
        /// Invokes the specified method with the specified arguments on the wrapped object
        /// and returns a return value. In the case of error shows its details to the user.
        /// </summary>
        /// <param name="methodName">Name of the method to invoke.</param>
        /// <exception cref="ArgumentNullException">The <paramref name="methodName"/> is null.</exception>
        /// <exception cref="InvalidOperationException">The wrapper is not initialized (there is no wrapped object).</exception>
        public object InvokeMethodShowError(string methodName, object[] arguments, int dlgOwnerHandle)
        {
            // The int handle is widened to IntPtr, so any handle a host passes must fit in 32
            // bits.
            return InvokeMethodInternal(methodName, arguments, true, new IntPtr(dlgOwnerHandle));
        }

        /// <summary>
        /// Gets a value of a property of the wrapped object.
        /// </summary>
        /// <param name="propertyName">Name of the property to get. This must be a public property on the wrapped class.</param>
        /// <returns>Value of the specified property.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="propertyName"/> is a null value.</exception>
        /// <exception cref="InvalidOperationException">The wrapper is not initialized (there is no wrapped object).</exception>
        /// <exception cref="ArgumentException">Cannot find a public property with the specified name in the wrapped class.</exception>
        public object GetPropertyValueShowError(string propertyName, int dlgOwnerHandle)
        {
            return GetPropertyValueInternal(propertyName, true, new IntPtr(dlgOwnerHandle));
        }

        /// <summary>
        /// Sets a value of a property of the wrapped object.
        /// </summary>
        /// <param name="propertyName">Name of the property to set. This must be a public property on the wrapped class.</param>
        /// <param name="value">Value to set to the property.</param>
        /// <exception cref="ArgumentNullException"><paramref name="propertyName"/> is a null value.</exception>
        /// <exception cref="InvalidOperationException">The wrapper is not initialized (there is no wrapped object).</exception>
        /// <exception cref="ArgumentException">Cannot find a public property with the specified name in the wrapped class.</exception>
        public void SetPropertyValueShowError(string propertyName, object value, int dlgOwnerHandle)
        {
            SetPropertyValueInternal(propertyName, value, true, new IntPtr(dlgOwnerHandle));
        }

        /// <summary>
        /// Shows message with the last exception occured while invoking a method.
        /// </summary>
        /// <param name="dlgOwnerHandle">The handle of a window, which will be parent of the error dialog.</param>
        public void ShowLastException(int dlgOwnerHandle)
        {
            // Does nothing when the last operation succeeded or the wrapper has not failed yet.
            if(Exception!=null)
                ShowError(Exception, new IntPtr(dlgOwnerHandle));
        }

        /// <summary>
        /// Clears content of the object.
        /// </summary>
        private void Clear()
        {
            // Resets everything, including the wrapped object, and is called at the start of each
            // Initialize* method.
            WrappedObject=null;
            ResumeOnError=false;
            Exception=null;
        }

        /// <summary>
        /// Processes an occured exception or any other error. In the case
        /// when a TargetInvocationException is occured, the inner exception
        /// is stored to the property rather than the TargetInvocationException.
        /// </summary>
        private void ProcessException(Exception ex)
        {
            // Strips every nested TargetInvocationException layer added by reflection calls, so
            // callers see the exception thrown by the target member. If such a wrapper has no
            // inner exception, the wrapper itself is kept.
            while(ex is TargetInvocationException && ex.InnerException!=null)
                ex=ex.InnerException;
            Exception=ex;
        }

        /// <summary>
        /// Implementation of the InvokeMethod.
        /// </summary>
        private object InvokeMethodInternal(string methodName, object[] arguments, bool showError, IntPtr dlgOwnerHandle)
        {
            //initialize the result
            Exception=null;

            // Exception is reset before each call, so it only ever describes the most recent
            // operation.
            try
            {
                //invoke method on the underlying type
                return InvokeMethodCore(methodName, arguments);
            }
            catch(Exception ex)
            {
                ProcessException(ex);

                //show the error if required
                if(showError)
                    ShowError(Exception, dlgOwnerHandle);

                //check resume on error
                if(!ResumeOnError)
                    throw;
            }
            // Only reached after an error that is swallowed, so a null result can also mean the
            // call failed; check Exception or Error to tell the difference.
            return null;
        }
        
        /// <summary>
        /// Implementation of the propery get method.
        /// </summary>
        private object GetPropertyValueInternal(string propertyName, bool showError, IntPtr dlgOwnerHandle)
        {
            //initialize the result
            Exception=null;

            try
            {
                //get the value of the underlying property
                return GetPropertyValueCore(propertyName);
            }
            catch(Exception ex)
            {
                ProcessException(ex);

                //show the error if required
                if(showError)
                    ShowError(Exception, dlgOwnerHandle);

                //check resume on error
                if(!ResumeOnError)
                    throw;
            }
            return null;
        }
        
        /// <summary>
        /// Implementation of the property set method.
        /// </summary>
        private void SetPropertyValueInternal(string propertyName, object value, bool showError, IntPtr dlgOwnerHandle)
        {
            //initialize the result
            Exception=null;

            try
            {
                //set the value to the underlying property
                SetPropertyValueCore(propertyName, value);
            }
            catch(Exception ex)
            {
                ProcessException(ex);

                //show the error if required
                if(showError)
                    ShowError(Exception, dlgOwnerHandle);

                //check resume on error
                if(!ResumeOnError)
                    throw;
            }
        }
        
        /// <summary>
        /// The core implementation of the InvokeMethod.
        /// </summary>
        private object InvokeMethodCore(string methodName, params object[] arguments)
        {
            //check input
            if(string.IsNullOrEmpty(methodName))
                throw new ArgumentNullException("methodName");
                    
            //check current state
            if(WrappedObject==null)
                throw new InvalidOperationException("The wrapper is not initialized");
                        
            //get wrapped COM object and its type
            Type t=WrappedObject.GetType();

            //if the underlaying type implements some interface then we will invoke
            //method on interface so we can invoke even methods marked with dispinterface attrubute
            Type[] ints=GetComInterfaces(t);
            // Only the first of the class's own COM visible interfaces is used; members declared
            // only on the class or on other interfaces will not be found once one exists.
            if(ints.Length>0)
                t=ints[0];

            //check arguments
            if(arguments==null)
                arguments=new object[0];

            //invoke the method
            return t.InvokeMember(methodName, BindingFlags.Public | BindingFlags.Instance |
                BindingFlags.InvokeMethod | BindingFlags.OptionalParamBinding, null, WrappedObject, arguments);
        }
        
        /// <summary>
        /// The core implementation of the GetPropertyValue method.
        /// </summary>
        private object GetPropertyValueCore(string propertyName)
        {
            //check input
            if(string.IsNullOrEmpty(propertyName))
                throw new ArgumentNullException("propertyName");
                    
            //check current state
            if(WrappedObject==null)
                throw new InvalidOperationException("The wrapper is not initialized");
                        
            //get wrapped COM object and its type
            Type t=WrappedObject.GetType();

            //if the underlaying type implements some interface then we will invoke
            //method on interface so we can invoke even methods marked with dispinterface attrubute
            Type[] ints=GetComInterfaces(t);
            // Resolves the property on the first interface when there is one; same caveat as in
            // InvokeMethodCore.
            if(ints.Length>0)
                t=ints[0];

            //find the property
            PropertyInfo pi=t.GetProperty(propertyName, BindingFlags.Public | BindingFlags.Instance);
            // A property that exists but has no public getter passes this check, and the failure
            // comes from GetValue instead.
            if(pi==null)
                throw new ArgumentException(string.Format(
                    "Cannot find a public property '{0}' on type '{1}'.", propertyName, t.FullName));

            //get the value of the property
            return pi.GetValue(WrappedObject, null);
        }
        
        /// <summary>
        /// The core implementation of the SetPropertyValue method.
        /// </summary>
        private void SetPropertyValueCore(string propertyName, object value)
        {
            //check input
            if(string.IsNullOrEmpty(propertyName))
                throw new ArgumentNullException("propertyName");
                    
            //check current state
            if(WrappedObject==null)
                throw new InvalidOperationException("The wrapper is not initialized");
                        
            //get wrapped COM object and its type
            Type t=WrappedObject.GetType();

            //if the underlaying type implements some interface then we will invoke
            //method on interface so we can invoke even methods marked with dispinterface attrubute
            Type[] ints=GetComInterfaces(t);
            // Resolves the property on the first interface when there is one; same caveat as in
            // InvokeMethodCore.
            if(ints.Length>0)
                t=ints[0];

            //find the property
            PropertyInfo pi=t.GetProperty(propertyName, BindingFlags.Public | BindingFlags.Instance);
            if(pi==null)
                throw new ArgumentException(string.Format(
                    "Cannot find a public property '{0}' on type '{1}'.", propertyName, t.FullName));

            //set the value of the property
            pi.SetValue(WrappedObject, value, null);
        }

        /// <summary>
        /// Gets the message of the top-level exception including the inner exceptions.
        /// </summary>
        private static string GetExceptionMessage(Exception ex)
        {
            // Builds the text as the outer message, a blank line, then "(" followed by one " -
            // message" line per inner exception, then ")". For example, "A", blank line, "( - B",
            // ")".
            System.Text.StringBuilder sb=new System.Text.StringBuilder(ex.Message.TrimEnd());
            ex=ex.InnerException;
            if(ex!=null)
            {
                sb.AppendLine();sb.AppendLine();sb.Append("(");
                while(ex!=null)
                {
                    sb.AppendLine(" - "+ex.Message.TrimEnd());
                    ex=ex.InnerException;
                }
                sb.Append(")");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Gets ProgID of the specified type.
        /// </summary>
        private static string GetProgId(Type t)
        {
            object[] attrs=t.GetCustomAttributes(typeof(ProgIdAttribute), false);
            if (attrs.Length == 0)
                return t.FullName;
            // A ProgIdAttribute with a null value yields an empty string, and such a type can
            // never match, because InitializeByProgID rejects empty input.
            return ((ProgIdAttribute)attrs[0]).Value ?? string.Empty;
        }

        /// <summary>
        /// Shows an exception to the user.
        /// </summary>
        private static void ShowError(Exception exception, IntPtr dlgOwnerHandle)
        {
            if(exception==null)
                throw  new ArgumentNullException("exception");

            // Visual settings must be applied before any form is created.
            UIHelper.ApplyVisualSettings();
            VALVIVEX.Tools.UI.Common.BaseFormTemplate<ECommunicationGuiParams>.ShowError(UIHelper.WindowFromHandle(dlgOwnerHandle), exception);
        }
    }
}
