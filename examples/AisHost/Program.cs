// Host stand-in: does the AIS host's part and no more. It loads a module by its module name through
// raldezo's ModuleInitializer (assembly and type, InitializeDoc, version gates, token and credential
// services), or creates one COM class by its type (--com), then calls methods of that object with the
// command-line arguments and prints what comes back.
//   mono AisHost.exe [--server=..] [--port=..] [--aistype=..] [--aisurl=..] [--dbid=..] [--user=..]
//                    [--manifest=aisDb.xml] <module> <method> [arg ...] [+ <method> [arg ...]] [then <method> [arg ...]]
//   mono AisHost.exe --com=<assembly> <type> <method> [arg ...] ...
// "+" calls another method of the same object, "then" one of the object the previous call returned;
// "+ sleep <ms>" waits, as the host does between polls; "+ back" turns again to the first object, and an argument "^"
// then hands it the object it turned away from (a request made and filled with "then", say).
// Arguments: string as given ("@file" = the file's text); int/bool/IntPtr/... as given; XmlElement/XmlDocument
// from a file; IStream (an MSXML document, as the host passes it) or Stream from a file, or "-" for an empty
// one whose content is printed after the call (also for an MSXML document or object parameter); "-" gives
// a delegate the host's callback, which prints its calls, and null for a window or other object; "%alcatraz" the
// host's credential store; out parameters take no argument and are printed after the call, as are ref parameters;
// a byte array is written to a temporary file.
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
using NETMSXML2;
using System.Runtime.InteropServices;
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
                ["dbid"] = "5a1d3c6e-0b7f-4e2a-9c41-2f6d8e0a7b13", ["user"] = "admin", ["manifest"] = null, ["com"] = null,
            };
            int i = 0;
            for (; i < args.Length && args[i].StartsWith("--"); i++)
            {
                var pair = args[i].Substring(2).Split(new[] { '=' }, 2);
                if (!options.ContainsKey(pair[0]) || pair.Length < 2) return Usage("unknown option " + args[i]);
                options[pair[0]] = pair[1];
            }
            if (args.Length - i < 2) return Usage(null);
            string module = args[i];
            List<Call> calls = Call.Parse(args.Skip(i + 1).ToList());

            if (options["com"] != null)
            {
                // the host creates the suite's other COM classes directly, by ProgID (= type name)
                object comObject = Activator.CreateInstance(Assembly.Load(options["com"]).GetType(module, true));
                try
                {
                    return Run(comObject, calls);
                }
                finally
                {
                    (comObject as IDisposable)?.Dispose();
                }
            }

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
                initializer.InicializeModule(starter, alcatraz, new TokenService());

                return Run(starter, calls);
            }
            finally
            {
                (starter as IDisposable)?.Dispose();
            }
        }

        /// <summary>One call of the command line: "+" calls the same object again, "then" the object the previous call returned.</summary>
        private class Call
        {
            public bool OnResult;
            public string Method;
            public string[] Args;

            public static List<Call> Parse(List<string> words)
            {
                var calls = new List<Call>();
                var call = new Call { Method = words[0] };
                var rest = new List<string>();
                for (int w = 1; w <= words.Count; w++)
                {
                    if (w < words.Count && words[w] != "+" && words[w] != "then")
                    {
                        rest.Add(words[w]);
                        continue;
                    }
                    call.Args = rest.ToArray();
                    calls.Add(call);
                    if (w + 1 >= words.Count) break;
                    call = new Call { OnResult = words[w] == "then", Method = words[++w] };
                    rest = new List<string>();
                }
                return calls;
            }
        }

        /// <summary>The host's credential store: handed to the module, and the argument "%alcatraz" (e.g. set_AlcatrazService %alcatraz).</summary>
        private static readonly AlcatrazService alcatraz = new AlcatrazService();

        /// <summary>The object "+ back" turned away from: the argument "^".</summary>
        private static object held;

        private static int Run(object target, List<Call> calls)
        {
            object last = null, first = target;
            int failed = 0;
            foreach (Call call in calls)
            {
                if (call.Method == "back" && call.Args.Length == 0)
                {
                    // the host keeps the object it created: "+ back" calls it again after a "then"
                    held = target;
                    target = first;
                    continue;
                }
                if (call.Method == "sleep" && call.Args.Length == 1)
                {
                    // the host polls on a timer: "+ sleep <ms>" waits before the next call
                    System.Threading.Thread.Sleep(int.Parse(call.Args[0]));
                    continue;
                }
                if (call.OnResult) target = last;
                if (target == null) return Usage(call.Method + ": the previous call returned nothing");
                int rc = Invoke(target, call.Method, call.Args, out last);
                if (rc == 2) return rc;
                // a call that throws gives the host its error and the host goes on (e.g. to GetLastError); the run ends with 1
                failed |= rc;
                // the host hands its notification bubbles to an object it gets (e.g. eKontrol's starter)
                PropertyInfo display = last?.GetType().GetProperty("NotificationDisplay");
                if (display != null && display.CanWrite && display.PropertyType.IsAssignableFrom(typeof(NotificationDisplay)) && display.GetValue(last) == null)
                    display.SetValue(last, new NotificationDisplay());
            }
            return failed;
        }

        /// <summary>The object's public methods; for a class with ClassInterfaceType.None those of its interfaces (if any), as COM calls it.</summary>
        private static IEnumerable<MethodInfo> ComMethods(Type type)
        {
            var classInterface = type.GetCustomAttribute<ClassInterfaceAttribute>();
            if (classInterface == null || classInterface.Value != ClassInterfaceType.None)
                return type.GetMethods(BindingFlags.Public | BindingFlags.Instance);
            // a class with no interface at all is reached late-bound (IDispatch) on its public members
            Type[] interfaces = type.GetInterfaces();
            return interfaces.Length == 0 ? type.GetMethods(BindingFlags.Public | BindingFlags.Instance) : interfaces.SelectMany(t => t.GetMethods());
        }

        private static int Invoke(object target, string methodName, string[] methodArgs, out object result)
        {
            result = null;
            Type targetType = target.GetType();
            MethodInfo method = ComMethods(targetType)
                .FirstOrDefault(m => m.Name.Equals(methodName, StringComparison.OrdinalIgnoreCase)
                                     && m.GetParameters().Count(p => !IsOut(p)) == methodArgs.Length);
            if (method == null) return Usage(string.Format("{0} has no method {1} taking {2} argument(s)", targetType, methodName, methodArgs.Length));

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
                if (arg == "-" && IsOutputDocument(type)) shown.Add(p);
                values[p] = arg == "^" && type.IsInstanceOfType(held) ? held : ToValue(arg, type);
            }

            try
            {
                result = method.Invoke(target, values);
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

        /// <summary>A parameter that "-" fills with an empty stream or MSXML document, printed after the call.</summary>
        private static bool IsOutputDocument(Type type) =>
            type == typeof(IStream) || typeof(Stream).IsAssignableFrom(type) || type == typeof(object) || type.Namespace == "NETMSXML2";

        private static bool IsOut(ParameterInfo p) => p.IsOut && !p.IsIn && p.ParameterType.IsByRef;

        private static MethodInfo FindOne(Type type, string name, Type parameter) =>
            type.GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType == parameter);

        private static object ToValue(string arg, Type type)
        {
            if (arg == "%alcatraz" && type.IsInstanceOfType(alcatraz))
                return alcatraz;
            if (arg == "-" && (type == typeof(object) || type == typeof(IStream) || type.Namespace == "NETMSXML2"))
                return new DOMDocument60Class();
            if (type == typeof(string) || type == typeof(object))
                return arg.StartsWith("@") ? File.ReadAllText(arg.Substring(1)) : arg;
            if (type == typeof(IStream) || type.Namespace == "NETMSXML2")
            {
                // the host passes MSXML documents; a file that is no XML goes as a plain stream
                var document = new DOMDocument60Class();
                return document.load(Path.GetFullPath(arg)) ? document : (object)new ComStream(new MemoryStream(File.ReadAllBytes(arg)));
            }
            if (type == typeof(IntPtr))
                return new IntPtr(long.Parse(arg, CultureInfo.InvariantCulture));
            if (typeof(Stream).IsAssignableFrom(type))
                return arg == "-" ? new MemoryStream() : new MemoryStream(File.ReadAllBytes(arg));
            if (arg == "-" && typeof(Delegate).IsAssignableFrom(type))
                return Callback(type);
            if (arg == "-" && (type.IsInterface || (type.IsClass && type != typeof(string))))
                return null;
            if (type == typeof(XmlDocument) || type == typeof(XmlElement) || type == typeof(XmlNode))
            {
                var doc = new XmlDocument { XmlResolver = null };
                doc.Load(arg);
                return type == typeof(XmlDocument) ? doc : (object)doc.DocumentElement;
            }
            if (type.IsClass && type != typeof(string) && File.Exists(arg))
            {
                // one of the module's own classes (InitData, ClientSettings, operaceType, CacheFilter) from its XML
                using (var reader = XmlReader.Create(arg))
                    return new System.Xml.Serialization.XmlSerializer(type).Deserialize(reader);
            }
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsEnum ? Enum.Parse(type, arg, true) : Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
        }

        /// <summary>The host's callback for a delegate parameter (e.g. eKontrol's TaskAsyncCallback): prints its call, returns the default.</summary>
        private static Delegate Callback(Type type)
        {
            MethodInfo invoke = type.GetMethod("Invoke");
            var ps = invoke.GetParameters().Select(p => System.Linq.Expressions.Expression.Parameter(p.ParameterType, p.Name)).ToArray();
            var print = System.Linq.Expressions.Expression.Call(typeof(Program).GetMethod(nameof(Called), BindingFlags.NonPublic | BindingFlags.Static),
                System.Linq.Expressions.Expression.Constant(type.Name), System.Linq.Expressions.Expression.Constant(ps.Select(p => p.Name).ToArray()),
                System.Linq.Expressions.Expression.NewArrayInit(typeof(object), ps.Select(p => System.Linq.Expressions.Expression.Convert(p, typeof(object)))));
            return System.Linq.Expressions.Expression.Lambda(type, System.Linq.Expressions.Expression.Block(invoke.ReturnType, print,
                System.Linq.Expressions.Expression.Default(invoke.ReturnType)), ps).Compile();
        }

        private static void Called(string name, string[] names, object[] values) =>
            Console.WriteLine("{0}({1})", name, string.Join(", ", names.Select((n, i) => n + ": " + Show(values[i]))));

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
            if (value is DOMDocument60Class document) return document.xml;
            if (value is XmlNode node) return node.OuterXml;
            if (value != null && (value.GetType().IsDefined(typeof(System.Xml.Serialization.XmlTypeAttribute), false)
                                  || value.GetType().IsDefined(typeof(System.Xml.Serialization.XmlRootAttribute), false)
                                  || value is System.Xml.Serialization.IXmlSerializable))
            {
                // an answer of the module's own classes, shown as XML
                var text = new StringWriter();
                new System.Xml.Serialization.XmlSerializer(value.GetType()).Serialize(text, value);
                return text.ToString();
            }
            if (value is byte[] bytes)
            {
                // the host saves bytes (a PDF, an HTML page) to a file
                string file = Path.GetTempFileName();
                File.WriteAllBytes(file, bytes);
                return string.Format("{0} ({1} bytes)", file, bytes.Length);
            }
            if (value is Array array)
                return string.Join(Environment.NewLine, array.Cast<object>().Select(Show));
            return value == null ? "(null)" : Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        private static int Usage(string error)
        {
            if (error != null) Console.Error.WriteLine(error);
            Console.Error.WriteLine("usage: mono AisHost.exe [--server=127.0.0.1] [--port=18080] [--aistype=PCDOKTOR] [--aisurl=cache://127.0.0.1/PCDOKTOR]");
            Console.Error.WriteLine("         [--dbid=<guid>] [--user=admin] [--manifest=aisDb.xml] <module> <method> [arg ...] [+ <method> [arg ...]] [then <method> [arg ...]]");
            Console.Error.WriteLine("   or: mono AisHost.exe --com=<assembly> <type> <method> [arg ...] [+ ...] [then ...]");
            Console.Error.WriteLine("  arg: value; @file = file's text for a string; file for XmlElement/XmlDocument/IStream (an MSXML document)/Stream;");
            Console.Error.WriteLine("       - = empty output stream or MSXML document, printed after; - = a printing callback for a delegate, null for a window or other object; 0 = no window handle; %alcatraz = the host's credential store");
            return 2;
        }
    }
}
