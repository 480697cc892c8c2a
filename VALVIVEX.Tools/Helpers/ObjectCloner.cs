/*
 * Makes a deep copy by binary-serializing the object into memory and deserializing it back; null
 * yields default(T), and the whole object graph must be serializable.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace VALVIVEX.Tools.Helpers
{
	/// <summary>
	/// Hluboka kopie serializovatelneho objektu.
	/// </summary>
	public static class ObjectCloner
	{
		public static T Clone<T>(T obj)
		{
			if (obj == null)
				return default(T);
			var formatter = new BinaryFormatter();
			using (var ms = new MemoryStream())
			{
				formatter.Serialize(ms, obj);
				ms.Position = 0;
				return (T)formatter.Deserialize(ms);
			}
		}
	}
}
