/*
 * Serializable base exception for the library's own errors; it adds no state and only forwards the
 * message, inner-exception and serialization constructors to Exception.
 */
using System;
using System.Runtime.Serialization;

namespace VALVIVEX.Tools.Exceptions
{
	/// <summary>
	/// Spolecny predek vyjimek modulu.
	/// </summary>
	[Serializable]
	public class VALVIVEXException : Exception
	{
		public VALVIVEXException(string message) : base(message)
		{
		}

		public VALVIVEXException(string message, Exception innerException) : base(message, innerException)
		{
		}

		protected VALVIVEXException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
