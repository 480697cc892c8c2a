// Host stand-in: does the AIS host's part and no more. It loads a module by its module name through
// raldezo's ModuleInitializer (assembly and type, InitializeDoc, version gates, token and credential
// services), then calls one method of the module's COM starter with the command-line arguments and
// prints what comes back.
//   mono AisHost.exe [--server=..] [--port=..] [--aistype=..] [--aisurl=..] [--dbid=..] [--user=..]
//                    [--manifest=aisDb.xml] <module> <method> [arg ...]
// Arguments: string as given ("@file" = the file's text); int/bool/... as given; XmlElement/XmlDocument
// from a file; IStream/Stream from a file, or "-" for an empty stream whose content is printed after
// the call; out parameters take no argument and are printed after the call, as are ref parameters.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;
using raldezo;
using HostServices;
using IStream = System.Runtime.InteropServices.ComTypes.IStream;

namespace AisHost
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var options = new Dictionary<string, string>
            {
                ["server"] = "127.0.0.1", ["port"] = "18080", ["aistype"] = "PCDOKTOR", ["aisurl"] = "cache://127.0.0.1/PCDOKTOR",
                ["dbid"] = "5a1d3c6e-0b7f-4e2a-9c41-2f6d8e0a7b13", ["user"] = "admin", ["manifest"] = null,
            };
            int i = 0;
            for (; i < args.Length && args[i].StartsWith("--"); i++)
            {
                var pair = args[i].Substring(2).Split(new[] { '=' }, 2);
                if (!options.ContainsKey(pair[0]) || pair.Length < 2) return Usage("unknown option " + args[i]);
                options[pair[0]] = pair[1];
            }
            if (args.Length - i < 2) return Usage(null);
            string module = args[i], methodName = args[i + 1];
            string[] methodArgs = args.Skip(i + 2).ToArray();

            var initializer = new ModuleInitializer(module);
            var assembly = Assembly.Load(ModuleInitializer.GetAssemblyName(module));
            object starter = Activator.CreateInstance(assembly.GetType(ModuleInitializer.GetTypeName(module), true));
            Type starterType = starter.GetType();
            Version version = starterType.Assembly.GetName().Version;
            try
            {
                if (initializer.IsInitPossible(version))
                {
                    var manifest = new XmlDocument { XmlResolver = null };
                    if (options["manifest"] != null)
                        manifest.Load(options["manifest"]);
                    else
                    {
                        manifest.AppendChild(manifest.CreateElement("aisDb"));
                        manifest.DocumentElement.AppendChild(manifest.CreateElement("aisType")).InnerText = options["aistype"];
                        manifest.DocumentElement.AppendChild(manifest.CreateElement("aisUrl")).InnerText = options["aisurl"];
                    }
                    XmlElement initializeDoc = initializer.GenerateInitializeElement(options["dbid"], manifest.DocumentElement, options["aistype"],
                        options["aisurl"], options["server"], options["port"], false, null, null, null);
                    MethodInfo init = FindOne(starterType, "Initialize", typeof(XmlElement)) ?? FindOne(starterType, "Init", typeof(string));
                    init?.Invoke(starter, new object[] { init.GetParameters()[0].ParameterType == typeof(string) ? (object)initializeDoc.OuterXml : initializeDoc });
                }
                if (initializer.IsLoginPossible(version))
                    FindOne(starterType, "Login", typeof(string))?.Invoke(starter, new object[] { options["user"] });
                initializer.InicializeModule(starter, new AlcatrazService(), new TokenService());

                MethodInfo method = starterType.GetMethods(BindingFlags.Public | BindingFlags.Instance)
                    .FirstOrDefault(m => m.Name.Equals(methodName, StringComparison.OrdinalIgnoreCase)
                                         && m.GetParameters().Count(p => !IsOut(p)) == methodArgs.Length);
                if (method == null) return Usage(string.Format("{0} has no method {1} taking {2} argument(s)", starterType, methodName, methodArgs.Length));

                ParameterInfo[] parameters = method.GetParameters();
                var values = new object[parameters.Length];
                var shown = new List<int>();
                int a = 0;
                for (int p = 0; p < parameters.Length; p++)
                {
                    Type type = parameters[p].ParameterType.IsByRef ? parameters[p].ParameterType.GetElementType() : parameters[p].ParameterType;
                    if (IsOut(parameters[p]) || parameters[p].ParameterType.IsByRef) shown.Add(p);
                    if (IsOut(parameters[p])) continue;
                    string arg = methodArgs[a++];
                    if (arg == "-" && (type == typeof(IStream) || typeof(Stream).IsAssignableFrom(type))) shown.Add(p);
                    values[p] = ToValue(arg, type);
                }

                object result;
                try
                {
                    result = method.Invoke(starter, values);
                }
                catch (TargetInvocationException ex)
                {
                    Console.Error.WriteLine(ex.InnerException);
                    return 1;
                }
                foreach (int p in shown)
                    Console.WriteLine("{0}: {1}", parameters[p].Name, Show(values[p]));
                if (method.ReturnType != typeof(void))
                    Console.WriteLine("return: {0}", Show(result));
                return 0;
            }
            finally
            {
                (starter as IDisposable)?.Dispose();
            }
        }

        private static bool IsOut(ParameterInfo p) => p.IsOut && !p.IsIn && p.ParameterType.IsByRef;

        private static MethodInfo FindOne(Type type, string name, Type parameter) =>
            type.GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType == parameter);

        private static object ToValue(string arg, Type type)
        {
            if (type == typeof(string) || type == typeof(object))
                return arg.StartsWith("@") ? File.ReadAllText(arg.Substring(1)) : arg;
            if (type == typeof(IStream))
                return new ComStream(arg == "-" ? new MemoryStream() : new MemoryStream(File.ReadAllBytes(arg)));
            if (typeof(Stream).IsAssignableFrom(type))
                return arg == "-" ? new MemoryStream() : new MemoryStream(File.ReadAllBytes(arg));
            if (type == typeof(XmlDocument) || type == typeof(XmlElement) || type == typeof(XmlNode))
            {
                var doc = new XmlDocument { XmlResolver = null };
                doc.Load(arg);
                return type == typeof(XmlDocument) ? doc : (object)doc.DocumentElement;
            }
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsEnum ? Enum.Parse(type, arg, true) : Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
        }

        private static string Show(object value)
        {
            if (value is ComStream comStream) value = comStream.Inner;
            if (value is MemoryStream memory) return Encoding.UTF8.GetString(memory.ToArray());
            if (value is Stream stream)
            {
                stream.Position = 0;
                return new StreamReader(stream, Encoding.UTF8).ReadToEnd();
            }
            if (value is IStream comIStream)
            {
                var content = new MemoryStream();
                var buffer = new byte[65536];
                var read = System.Runtime.InteropServices.Marshal.AllocHGlobal(4);
                try
                {
                    comIStream.Seek(0, 0, IntPtr.Zero);
                    do
                    {
                        comIStream.Read(buffer, buffer.Length, read);
                        content.Write(buffer, 0, System.Runtime.InteropServices.Marshal.ReadInt32(read));
                    } while (System.Runtime.InteropServices.Marshal.ReadInt32(read) > 0);
                }
                finally
                {
                    System.Runtime.InteropServices.Marshal.FreeHGlobal(read);
                }
                return Encoding.UTF8.GetString(content.ToArray());
            }
            if (value is XmlNode node) return node.OuterXml;
            return value == null ? "(null)" : Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        private static int Usage(string error)
        {
            if (error != null) Console.Error.WriteLine(error);
            Console.Error.WriteLine("usage: mono AisHost.exe [--server=127.0.0.1] [--port=18080] [--aistype=PCDOKTOR] [--aisurl=cache://127.0.0.1/PCDOKTOR]");
            Console.Error.WriteLine("         [--dbid=<guid>] [--user=admin] [--manifest=aisDb.xml] <module> <method> [arg ...]");
            Console.Error.WriteLine("  arg: value; @file = file's text for a string; file for XmlElement/XmlDocument/IStream/Stream; - = empty output stream, printed after");
            return 2;
        }
    }
}
