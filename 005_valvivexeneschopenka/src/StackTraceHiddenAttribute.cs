using System;

namespace valvivex.eNeschopenka
{
    /// <summary>
    /// Indicates that the methods or classes marked with this attribute should be hidden from the stack trace.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    public sealed class StackTraceHiddenAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StackTraceHiddenAttribute"/> class.
        /// </summary>
        public StackTraceHiddenAttribute() { }
    }
}
