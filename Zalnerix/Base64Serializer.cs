using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Zalnerix
{
	/// <summary>
	/// Stores an object as Base64 text of its binary serialization, and back.
	/// </summary>
	public static class Base64Serializer
	{
		public static string SerializeObject(object value)
		{
			using (MemoryStream ms = new MemoryStream())
			{
				new BinaryFormatter().Serialize(ms, value);
				return Convert.ToBase64String(ms.ToArray());
			}
		}

		public static object DeserializeObject(string text)
		{
			using (MemoryStream ms = new MemoryStream(Convert.FromBase64String(text)))
			{
				return new BinaryFormatter().Deserialize(ms);
			}
		}
	}
}
