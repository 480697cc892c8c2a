using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace ECommunication
{
    /// <summary>
    /// Contains custom routines to serialize and deserialize user objects
    /// </summary>
    internal static class SerializationHelper
    {
        /// <summary>
        /// Deserializes user object from byte array
        /// </summary>
        /// <param name="data">Serialized object data</param>
        /// <typeparam name="T">Type of resturned object</typeparam>
        /// <returns>Returns deseriialized object</returns>
        public static T DeserializeObject<T>(Byte[] data)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }

            // The type checks run before any bytes are read, so an unsuitable T fails fast.
            if (!typeof(T).IsSerializable)
            {
                throw new ArgumentException("The object must be serializable.", "template");
            }
            // A T implementing ISerializable must have the (SerializationInfo, StreamingContext)
            // constructor, public or not. Only T itself is checked here, not the types of its
            // members.
            if (typeof(ISerializable).IsAssignableFrom(typeof(T)) && (typeof(T).GetConstructor(((BindingFlags.Instance | BindingFlags.Public) | BindingFlags.NonPublic), null, new Type[] { typeof(SerializationInfo), typeof(StreamingContext) }, null) == null))
            {
                throw new ArgumentException(string.Format("Type '{0}' implements ISerializable, so that it must implement constructor with the signature constructor(SerializationInfo information, StreamingContext context) in order to Clone it.", typeof(T).FullName));
            }

            T obj;

            var bf = new BinaryFormatter();
            // The binder ignores the assembly name, so the type is resolved from the bare type
            // name through Type.GetType.
            bf.Binder = new MyBinder();

            using (var stream = new MemoryStream(data))
            {
                try
                {
                    //Needed to load assemblies on 2 app level (non primary domain)
                    //eg. when app is embedded in dll
                    AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;

                    obj = (T)bf.Deserialize(stream);
                }
                finally
                {
                    // The handler is removed in finally, so it does not stay attached after a
                    // failed deserialization.
                    AppDomain.CurrentDomain.AssemblyResolve -= CurrentDomain_AssemblyResolve;
                }
            }
            return obj;
        }

        private static Assembly CurrentDomain_AssemblyResolve(Object sender, ResolveEventArgs args)
        {
            // Only an exact full-name match among already loaded assemblies is returned. Otherwise
            // null is returned and resolution continues as normal.
            return AppDomain.CurrentDomain.GetAssemblies().ToList().Find(X => X.FullName == args.Name);
        }

        /// <summary>
        /// Binder class for serialized objects
        /// </summary>
        private class MyBinder : SerializationBinder
        {
            /// <summary>
            /// Gets type of serialized object
            /// </summary>
            /// <param name="assemblyName"> Identifies the assembly name of the serialized object. (not to use)</param>
            /// <param name="typeName">Identifies the type name of the serialized object.</param>
            /// <returns>Returns type derived from typeName</returns>
            public override Type BindToType(string assemblyName, string typeName)
            {
                return Type.GetType(typeName);
            }
        }
    }
}
