/*
 * Answers questions about .NET assemblies through reflection and returns each answer as an
 * XML-serialized Reply: it loads and unloads assemblies, lists the members of types and
 * namespaces, describes members, picks an overload for a given argument signature, checks
 * assignability, lists designer-browsable properties and compiles source code. Loaded assemblies
 * are kept in two dictionaries keyed by simple name, one for the Assembly and one for its file
 * path. Their namespaces and exported types are inserted into a types tree whose nodes are looked
 * up by the hash code of the full name, and unloading takes those nodes out again. Each public
 * entry point wraps a private worker, turns exceptions into a result code through SetError, and
 * logs entry and exit. Compilation references every loaded assembly by path, so assemblies must be
 * loaded before code that uses them is compiled.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.CodeDom.Compiler;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Microsoft.CSharp;
using System.GACManagedAccess;
using System.Xml.Serialization;

namespace SeldaNex
{
    /// <summary>
    /// Holds per-instance state: the types tree, the loaded assemblies, their paths and the
    /// provider flag. SupportSpecialName is static, so it is shared by every instance in the
    /// process.
    /// </summary>
    public class SeldaNex : IDotNetServices
    {
        /// <summary>
        /// Set by AllowSpecialName and not reset anywhere in this class. While false, isSupported
        /// hides special-name events, fields, methods and properties, such as property accessors
        /// and operator methods.
        /// </summary>
        static bool SupportSpecialName;
        /// <summary>
        /// Used by addAssemblyToTree to leave delegate types out of the tree.
        /// </summary>
        static readonly Type delegateType = typeof(MulticastDelegate);
        /// <summary>
        /// Lower bound that GetPropertyId lifts derived property ids to, so they stay clear of
        /// small ids.
        /// </summary>
        const int GENERIC_PROPERTY_BASE_ID = 10000;
        /// <summary>
        /// Tree of namespaces and types built from every loaded assembly. Nodes are found by the
        /// hash code of a full name, not by the name string.
        /// </summary>
        private TypesTree typesTree = new TypesTree();
        /// <summary>
        /// Keyed by the assembly's simple name, such as "System.Xml", with no version, culture or
        /// key. A second assembly with the same simple name cannot be added.
        /// </summary>
        private Dictionary<String, AssemblyProperty> assemblies = new Dictionary<String, AssemblyProperty>();
        /// <summary>
        /// Same keys as assemblies, mapped to the file path of each loaded assembly, including
        /// mscorlib. GetComplieOptions reads it to build compiler references.
        /// </summary>
        private Dictionary<String, String> assemblyPaths = new Dictionary<String, string>();

        /// <summary>
        /// Simple name of the core library. It is loaded in the constructor and left out of
        /// compiler references and reported references.
        /// </summary>
        const String MSCORLIB = "mscorlib";

        /**
         * True if CodeDom compiler is the new one.
         * This new compiler is very slow in the initial run.
         */
        bool isAdvancedProvider = typeof(CSharpCodeProvider).GetConstructors().Length > 1;

        /// <summary>
        /// Registers mscorlib so its types are in the tree from the start, and hooks assembly
        /// resolution so assemblies loaded from arbitrary paths can be found again by name.
        /// </summary>
        public SeldaNex()
        {
            try
            {
                // This throws once the process has already created a window, which is why the
                // failure is swallowed.
                Application.SetCompatibleTextRenderingDefault(false);  // This call CAN fail - this is just pre-emptive

            }
            catch (Exception) // Ignore the exception, Oh well!.
            { }
            try
            {
                // Loading by simple name gets the runtime's own core library. addAssembly must
                // succeed before the path is recorded, so the two dictionaries stay in step.
                Assembly assembly = Assembly.Load(MSCORLIB);
                addAssembly(assembly);
                assemblyPaths.Add(assembly.GetName().Name, assembly.Location);

                // The handler is attached only if mscorlib was registered. If loading fails, the
                // error is logged and the instance keeps working with an empty tree.
                AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
            }
            catch (Exception e)
            {
                Log.LogError("mscorlib load failed: " + e.Message);
            }
        }

        /// <summary>
        /// Lets the runtime find assemblies that were loaded here with LoadFile, for instance when
        /// a loaded assembly references another one loaded from the same folder. Returning null
        /// leaves resolution to the runtime's normal failure.
        /// </summary>
        Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            String name = args.Name.Substring(0);
            int index = args.Name.IndexOf(',');
            if (index > 0)
            {
                name = args.Name.Substring(0, index);
            }

            AssemblyProperty assemblyProperty;
            if (assemblies.TryGetValue(name, out assemblyProperty)) // Won't match PublicKeyToken, Version, Culture.
            {
                return assemblyProperty.Assembly;
            }
            return null;
        }

        #region IDotNetServices Members

        /// <summary>
        /// Every public service method follows this pattern: log entry, run the worker into a new
        /// Reply, map any exception into reply.result through SetError, serialize data of the given
        /// type under the given root element, log and return the XML.
        /// </summary>
        public String AssembliesList()
        {
            Log.EnterMethod("AssembliesList", new Object[0]);
            Reply reply = new Reply();
            try
            {
                reply.data = GetAssemblies();
            }
            catch (Exception e)
            {
                SetError(e, reply);
            }
            String strReply = XMLUtils.SerializeReply(reply, typeof(List<AssemblyDetails>), "AssembliesList");
            Log.LeaveMethod(strReply);
            return strReply;
        }

        /// <summary>
        /// The sync argument is only logged here. The worker returns its own Reply, so a result it
        /// sets (ALREADY_LOADED) is serialized together with its data.
        /// </summary>
        public String LoadAssembly(String path, Boolean sync)
        {
            Log.EnterMethod("LoadAssembly", new Object[] { path, sync });

            Reply reply = new Reply();
            try
            {
                // This assignment replaces the local Reply. When the worker throws, nothing is
                // assigned and the fresh Reply receives the error instead.
                reply = LoadAssembly(path);
            }
            catch (Exception e)
            {
                SetError(e, reply);
            }

            String strReply = XMLUtils.SerializeReply(reply, typeof(AssemblyBasicProperties), "AssemblyName", Encoding.UTF8);
            Log.LeaveMethod(strReply);
            return strReply.ToString();
        }

        /// <summary>
        /// Turns on special-name members for every instance from now on, because the flag is
        /// static.
        /// </summary>
        public void AllowSpecialName()
        {
            SupportSpecialName = true;
        }

        /// <summary>
        /// GetAssemblyName reads only the file's metadata and throws for missing files and for
        /// files that are not assemblies. Any such exception gives false.
        /// </summary>
        public Boolean IsValidAssembly(String path)
        {
            AssemblyName Name = null;
            try
            {
                Name = AssemblyName.GetAssemblyName(path);
            }
            catch
            {
            }
            return Name != null;
        }

        /// <summary>
        /// Fails with ASSEMBLY_NOT_FOUND when no assembly with this simple name is loaded.
        /// </summary>
        public String UnLoadAssembly(String name)
        {
            Log.EnterMethod("UnLoadAssembly", new Object[] { name });
            Reply reply = new Reply();
            try
            {
                doUnloadAssembly(name);
            }
            catch (Exception e)
            {
                SetError(e, reply);
            }
            // Nothing but the result is returned, so no data type and no root element name are
            // passed.
            String strReply = XMLUtils.SerializeReply(reply, null, "");
            Log.LeaveMethod(strReply);
            return strReply;
        }

        /// <summary>
        /// filter is a bit mask of ElementTypes values and isStatic selects static or instance
        /// members. The wait argument is only logged.
        /// </summary>
        public String GetTypesList(String typeName, int filter, Boolean isStatic, Boolean wait)
        {
            Log.EnterMethod("GetTypesList", new Object[] { typeName, filter, isStatic, wait });
            Reply reply = new Reply();
            try
            {
                reply.data = GetTypesList(typeName, filter, isStatic);
            }
            catch (Exception e)
            {
                SetError(e, reply);
            }
            String strReply = XMLUtils.SerializeReply(reply, typeof(List<ElementInfo>), "ElementInfoList");
            Log.LeaveMethod(strReply);
            return strReply;
        }

        /// <summary>
        /// Reports culture, title, runtime version, identity, version and whether the assembly is
        /// strong-named.
        /// </summary>
        public String AssemblyProperties(String name)
        {
            Log.EnterMethod("AssemblyProperties", new Object[] { name });
            Reply reply = new Reply();
            try
            {
                reply.data = getAssemblyProperties(name);
            }
            catch (Exception e)
            {
                SetError(e, reply);
            }
            String strReply = XMLUtils.SerializeReply(reply, typeof(AssemblyProperties), "AssemblyProperties");
            Log.LeaveMethod(strReply);
            return strReply;
        }

        /// <summary>
        /// signature is the XML of a ParametersSiganture. An empty string means no argument list
        /// was given, which matters for methods, constructors and indexers.
        /// </summary>
        public String GetTypeDescription(String typeName, String name, String signature)
        {
            Log.EnterMethod("GetTypeDescription", new Object[] { typeName, name, signature });
            Reply reply = new Reply();
            try
            {
                reply.data = GetDetailedInfo(typeName, name, signature);
            }
            catch (Exception e)
            {
                SetError(e, reply);
            }
            String strReply = XMLUtils.SerializeReply(reply, typeof(ElementDetailedInfo), "ElementDetailedInfo");
            Log.LeaveMethod(strReply);
            return strReply;
        }

        /// <summary>
        /// elementType arrives as an int and is cast to ElementTypes. Only constructors, events,
        /// methods and properties produce a list; other kinds give null data.
        /// </summary>
        public String GetSignature(String typeName, String name, int elementType, Boolean isStatic, Boolean wait)
        {
            ElementTypes type = (ElementTypes)elementType;
            Log.EnterMethod("GetSignature", new Object[] { typeName, name, type, isStatic });
            Reply reply = new Reply();
            try
            {
                reply.data = GetSignature(typeName, name, type, isStatic);
            }
            catch (Exception e)
            {
                SetError(e, reply);
            }
            String strReply = XMLUtils.SerializeReply(reply, typeof(List<Signature>), "Signatures", System.Text.Encoding.UTF8);
            Log.LeaveMethod(strReply);
            return strReply;
        }

        /// <summary>
        /// Needs a type that can be created with a parameterless constructor, because its property
        /// values are read from a live instance.
        /// </summary>
        public String GetBrowsableProperties(String typeName)
        {
            Log.EnterMethod("GetBrowsableProperties", new Object[] { typeName });
            Reply reply = new Reply();
            try
            {
                reply.data = BrowsableProperties(typeName);
            }
            catch (Exception e)
            {
                SetError(e, reply);
            }
            String strReply = XMLUtils.SerializeReply(reply, typeof(BrowsableData), "BrowsableData", System.Text.Encoding.UTF8);
            Log.LeaveMethod(strReply);
            return strReply;
        }

        /// <summary>
        /// The first XML describes the left-hand (target) side and the second the right-hand
        /// (source) side. isExplicit is passed to the assignability check to allow explicit
        /// conversions.
        /// </summary>
        public String IsAssignableFrom(String typeName1xml, String typeName2xml, Boolean isExplicit)
        {
            Log.EnterMethod("IsAssignableFrom", new Object[] { typeName1xml, typeName2xml });
            Reply reply = new Reply();
            try
            {
                reply.data = checkIfAssignableFrom(typeName1xml, typeName2xml, isExplicit);
            }
            catch (Exception e)
            {
                SetError(e, reply);
            }
            String strReply = XMLUtils.SerializeReply(reply, typeof(Nullable<Boolean>), "IsAssignableFrom");
            Log.LeaveMethod(strReply);
            return strReply;
        }

        /// <summary>
        /// checkOnly compiles in memory and skips reading the output file. mobile,
        /// compactFrameworkPath and clrVersion only change the provider and compiler options.
        /// </summary>
        public String CompileCode(String code, Boolean checkOnly, String language, Boolean mobile, String compactFrameworkPath, String clrVersion)
        {
            Log.EnterMethod("ComplileCode", new Object[] { checkOnly });
            Reply reply = new Reply();
            try
            {
                reply.data = doCompileCode(code, checkOnly, language, mobile, compactFrameworkPath, clrVersion, null, false);
                // A compile that finishes with errors is not an exception. The data still carries
                // the error and warning lists, and the result is set to COMPILE_ERROR.
                if (!((CompiledAssembyProperties)reply.data).success)
                {
                    reply.result = new Result(ResultCode.COMPILE_ERROR, "Compilation failed");
                }
            }
            catch (Exception e)
            {
                SetError(e, reply);
            }
            String strReply = XMLUtils.SerializeReply(reply, typeof(CompiledAssembyProperties), "CompiledCode", Encoding.UTF8);
            Log.LeaveMethod(strReply);
            return strReply;
        }

        /// <summary>
        /// The path goes in as the source and the final flag selects file compilation, so output
        /// goes to assemblyPath and referenced-assembly details are not collected.
        /// </summary>
        public String CompileFile(String codeFilePath, String language, String assemblyPath, String clrVersion)
        {
            Log.EnterMethod("ComplileFile ", new Object[] { codeFilePath });
            Reply reply = new Reply();
            try
            {
                reply.data = doCompileCode(codeFilePath, false, language, false, null, clrVersion, assemblyPath, true);
                if (!((CompiledAssembyProperties)reply.data).success)
                {
                    reply.result = new Result(ResultCode.COMPILE_ERROR, "Compilation failed");
                }
            }
            catch (Exception e)
            {
                SetError(e, reply);
            }
            String strReply = XMLUtils.SerializeReply(reply, typeof(CompiledAssembyProperties), "CompiledCode", Encoding.UTF8);
            Log.LeaveMethod(strReply);
            return strReply;
        }

        /// <summary>
        /// Checks the identifier rules shared by all CodeDom languages, not the rules of one
        /// language.
        /// </summary>
        public Boolean IsValidLanguageIndependentIdentifier(String str)
        {
            return CodeGenerator.IsValidLanguageIndependentIdentifier(str);
        }

        /// <summary>
        /// Returns the storage character for a loaded type. An unknown name throws TYPE_NOT_FOUND
        /// to the caller instead of producing an XML reply.
        /// </summary>
        public Char GetCompatibleMgType(String typeName)
        {
            return GetMgTypeForDNType(typeName);
        }

        /// <summary>
        /// Compares against the simple-name keys, with the dictionary's default case-sensitive
        /// comparison.
        /// </summary>
        public bool IsAssemblyLoaded(String assemblyName)
        {
            return assemblies.ContainsKey(assemblyName);
        }
        #endregion

        /**
         * Returs type tree as XML
         */
        public String getTreeXML()
        {
            // Serializes the whole tree, across all loaded assemblies.
            return typesTree.getTypesTreeXML();
        }

        #region Reply

        /// <summary>
        /// A DotNetException already carries a Result with a specific code and replaces
        /// reply.result. Any other exception is written into the existing result object as
        /// EXCEPTION with the exception message.
        /// </summary>
        private static void SetError(Exception e, Reply reply)
        {
            if (e is DotNetException)
            {
                Result result = ((DotNetException)e).Result;
                Log.LogError(result.code + " " + result.description);
                reply.result = result;
            }
            else
            {
                Log.LogError(e.Message);
                reply.result.code = ResultCode.EXCEPTION;
                reply.result.description = e.Message;
            }
        }

        #endregion

        #region Handle Assemblies

        /// <summary>
        /// Reads names from the cache enumerator until it returns null, converts each into details
        /// with its path, and sorts them with AssemblyDetails' own comparison.
        /// </summary>
        private List<AssemblyDetails> GetAssemblies()
        {
            List<AssemblyDetails> list = new List<AssemblyDetails>();
            AssemblyCacheEnum assemblyCacheEnum = new AssemblyCacheEnum(null);
            String assemblyName = assemblyCacheEnum.GetNextAssembly();
            while (assemblyName != null)
            {
                AssemblyDetails assemblyDetails = DisplayName2AssemblyDetails(assemblyName);
                list.Add(assemblyDetails);
                assemblyName = assemblyCacheEnum.GetNextAssembly();
            }
            list.Sort();
            return list;
        }

        private static AssemblyDetails DisplayName2AssemblyDetails(String name)
        {
            String[] fields = name.Split(new char[] { ',' });
            AssemblyDetails details = new AssemblyDetails();
            details.name = fields[0];
            String[] versionSplit = fields[1].Split(new char[] { '=' });
            // The leading space before Version is part of the comparison because the display name
            // has a space after each comma. If the second field is something else, version is left
            // unset.
            if (versionSplit.Length == 2 && versionSplit[0].Equals(" Version"))
            {
                details.version = versionSplit[1];
            }
            details.path = AssemblyCache.QueryAssemblyInfo(name);
            return details;
        }

        /// <summary>
        /// Reading the assembly name first makes a missing or non-assembly file fail before
        /// loading. Every failure in this block is reported as LOAD_FAILED with the original
        /// message.
        /// </summary>
        public Reply LoadAssembly(String assemblyPath)
        {
            Assembly assembly;
            AssemblyName assemblyName = null;
            Reply reply = new Reply();

            try
            {
                assemblyName = AssemblyName.GetAssemblyName(assemblyPath);
                Assembly runningAssemby = Assembly.GetExecutingAssembly();
                try
                {
                    assembly = Assembly.LoadFile(assemblyPath);
                }
                catch (System.NotSupportedException)
                {
                    assembly = Assembly.LoadFile(assemblyPath);
                }
            }
            catch (Exception e)
            {
                throw new DotNetException(new Result(ResultCode.LOAD_FAILED, e.Message));
            }
            Boolean isGuiThreaded = false;
            // The duplicate check uses the simple name after the file is already loaded. A second
            // copy is not registered, but its basic properties are still returned with
            // isGuiThreaded false and an ALREADY_LOADED result.
            if (assemblies.ContainsKey(assemblyName.Name))
            {
                reply.result = new Result(ResultCode.ALREADY_LOADED);
            }
            else
            {
                // Walks the assembly and its references with isGuiThreadExecution as the test, so
                // the caller learns whether the code needs a GUI thread.
                isGuiThreaded = AssemblyReferencesInfo.checkAllReferenceAssemblies(assembly, isGuiThreadExecution);
                addAssembly(assembly);
                assemblyPaths.Add(assembly.GetName().Name, assemblyPath);
            }
            reply.data = new AssemblyBasicProperties(assemblyName, isGuiThreaded);
            return reply;
        }

        /// <summary>
        /// Registers the assembly before building its tree nodes, so a failure part way through can
        /// be undone by removeAssembly. A duplicate simple name makes Dictionary.Add throw before
        /// anything else changes.
        /// </summary>
        private void addAssembly(Assembly assembly)
        {
            AssemblyName assemblyName = assembly.GetName();
            AssemblyProperty assemblyProperty = new AssemblyProperty(assembly, assemblyName);
            assemblies.Add(assemblyName.Name, assemblyProperty);

            try
            {
                addAssemblyToTree(assemblyProperty);
            }
            catch (Exception e)
            {
                // Takes out the nodes added so far and the dictionary entries, then reports
                // LOAD_FAILED. The assemblyPaths entry has not been added yet at this point, so
                // its Remove finds nothing.
                removeAssembly(assemblyProperty);
                throw new DotNetException(new Result(ResultCode.LOAD_FAILED, e.Message));
            }
        }

        // TypesTree Functions

        private void addAssemblyToTree(AssemblyProperty assemblyProperty)
        {
            // Only exported (public) types are added, nested ones included. Each type is placed
            // under a namespace entry so that browsing by namespace works.
            Type[] types = assemblyProperty.Assembly.GetExportedTypes();
            foreach (Type type in types)
            {
                // Generic type definitions are skipped. The remaining conditions accept classes,
                // interfaces, enums and structs.
                if (!type.IsGenericType && (type.IsClass || type.IsInterface || type.IsEnum || type.IsValueType || type.IsAbstract))
                {
                    if (!type.IsSubclassOf(delegateType))
                    {
                        // A type with no namespace is put under the empty-named namespace.
                        NamespaceProperties namespaceProperties = new NamespaceProperties(type.Namespace == null ? "" : type.Namespace, assemblyProperty);
                        addObjectProperties(namespaceProperties);

                        TypeProperties typeProperties = new TypeProperties(type.FullName, assemblyProperty, type, type.Name);
                        addObjectProperties(typeProperties);
                    }
                }
            }
        }

        /// <summary>
        /// Adds op under the node of its parent key. When that parent node is missing, a namespace
        /// entry for the parent name is created first, recursively, so adding "A.B.C" can create
        /// "A.B" and repeat upward until a parent node exists.
        /// </summary>
        private Node<ObjectPropertiesCollection> addObjectProperties(ObjectProperties op)
        {
            Node<ObjectPropertiesCollection> parentNode = typesTree.GetNode(op.ParentKey.GetHashCode());
            if (parentNode == null)
            {
                NamespaceProperties parentProperties = new NamespaceProperties(op.ParentFullName, op.AssemblyProperty);
                parentNode = addObjectProperties(parentProperties);
            }
            Node<ObjectPropertiesCollection> node = typesTree.Add(parentNode, op);
            // Each node is recorded on its assembly so that removeAllNodes can take exactly those
            // nodes out at unload.
            op.AssemblyProperty.addNode(node);
            return node;
        }

        /// <summary>
        /// Unloading only drops this class's records and tree nodes. The Assembly itself stays
        /// loaded in the AppDomain.
        /// </summary>
        private void doUnloadAssembly(String name)
        {
            AssemblyProperty assemblyProperty = null;
            if (!assemblies.TryGetValue(name, out assemblyProperty))
            {
                throw new DotNetException(new Result(ResultCode.ASSEMBLY_NOT_FOUND));
            }
            removeAssembly(assemblyProperty);
        }

        /// <summary>
        /// Tree nodes go first, then both dictionary entries. Other code relies on the dictionaries
        /// and the tree describing the same set of assemblies.
        /// </summary>
        private void removeAssembly(AssemblyProperty assemblyProperty)
        {
            assemblyProperty.removeAllNodes();
            assemblies.Remove(assemblyProperty.AssemblyName.Name);
            assemblyPaths.Remove(assemblyProperty.AssemblyName.Name);
        }
        #endregion

        #region get type members list

        /// <summary>
        /// Culture falls back to the empty string when the attribute is absent, while description
        /// stays unset when there is no title attribute.
        /// </summary>
        public AssemblyProperties getAssemblyProperties(String name)
        {
            AssemblyProperty assemblyProperty = null;
            if (!assemblies.TryGetValue(name, out assemblyProperty))
            {
                throw new DotNetException(new Result(ResultCode.ASSEMBLY_NOT_FOUND));
            }

            AssemblyProperties assemblyProperties = new AssemblyProperties();
            Assembly assembly = assemblyProperty.Assembly;
            Object[] attributes = assembly.GetCustomAttributes(typeof(AssemblyCultureAttribute), false);
            if (attributes.Length > 0)
            {
                assemblyProperties.culture = ((AssemblyCultureAttribute)attributes[0]).Culture;
            }
            else
            {
                assemblyProperties.culture = "";
            }
            attributes = assembly.GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
            if (attributes.Length > 0)
            {
                assemblyProperties.description = ((AssemblyTitleAttribute)attributes[0]).Title;
            }
            assemblyProperties.runtimeVersion = assembly.ImageRuntimeVersion;

            AssemblyName assemblyName = assemblyProperty.AssemblyName;
            assemblyProperties.identity = assemblyName.Name;
            assemblyProperties.version = assemblyName.Version.ToString();
            // An assembly without a key gives an empty key, not null.
            assemblyProperties.strongName = assemblyName.GetPublicKey() != null && assemblyName.GetPublicKey().Length > 0;
            return assemblyProperties;
        }

        /// <summary>
        /// True when any bit of flag is set in filter. With a combined flag, e.g. TypeInfo |
        /// NestedType | Namespace, a filter holding just one of them passes.
        /// </summary>
        private static Boolean FlagIsOn(long filter, ElementTypes flag)
        {
            return (filter & (int)flag) != 0;
        }

        /// <summary>
        /// Builds the list in two passes into one name-keyed dictionary: tree children (namespaces,
        /// types, nested types) first, then members of the type, its ancestors and interfaces. The
        /// first entry with a given name wins, so overloads collapse into one entry and a tree
        /// child hides a member of the same name.
        /// </summary>
        private List<ElementInfo> GetTypesList(String typeName, long filter, Boolean isStatic)
        {
            Node<ObjectPropertiesCollection> node = null;
            Dictionary<String, ElementInfo> dictionary = new Dictionary<String, ElementInfo>();
            ObjectProperties objectProperties = FindObjectProperties(typeName, out node);
            if (objectProperties == null)
            {
                throw new DotNetException(new Result(ResultCode.TYPE_NOT_FOUND));
            }
            if (node != null)
            {
                // node is null only when the name was not found in the tree at all, and then
                // objectProperties is null too and the method has already thrown.
                addElementsFromTree(filter, dictionary, node);
            }
            if (objectProperties is TypeProperties)
            {
                // Members are collected from every type in the returned hierarchy, so inherited
                // and interface members are listed as well.
                Type[] hierarcy = DotNetUtils.GetTypeAndInterfaceAncestors(((TypeProperties)objectProperties).Type, true);
                foreach (Type type in hierarcy)
                {
                    addElementsFromType(filter, isStatic, dictionary, type);
                }
            }
            List<ElementInfo> list = new List<ElementInfo>(dictionary.Values);
            // Case-insensitive order by name, so "add" and "Add" sort together.
            list.Sort(delegate(ElementInfo elementInfo1, ElementInfo elementInfo2)
            {
                return String.Compare(elementInfo1.name, elementInfo2.name, true);
            });
            return list;
        }

        // Search the complete type tree for type name. If found, returns the matching ObjectProperties instance else null
        ObjectProperties FindObjectProperties(string typename)
        {
            Node<ObjectPropertiesCollection> dummy = null;
            return FindObjectProperties(typename, out dummy);
        }

        /// <summary>
        /// Looks up a full name through the hash of the string. When that misses and the name
        /// contains '[', as in "N.T[]", the part before the first '[' is looked up and the array
        /// type is obtained from the element type's assembly.
        /// </summary>
        ObjectProperties FindObjectProperties(string typename, out Node<ObjectPropertiesCollection> node)
        {
            ObjectProperties objectProperties = null;
            node = typesTree.GetNode(typename.GetHashCode());

            if (node != null)
            {
                // A node's collection can hold several entries; the first one stands for the node.
                objectProperties = node.Data[0];
            }
            else // it may be an its an array type
            {
                String[] typeInfo = typename.Split(new Char[] { '[' });
                if (typeInfo.Length > 1)
                {
                    node = typesTree.GetNode(typeInfo[0].GetHashCode());
                    // The array fallback needs the element's node to be valid and to be a type,
                    // not a namespace. Otherwise null is returned.
                    if (node != null && node.Data.isValid)
                    {
                        if (node.Data[0] is TypeProperties)
                        {
                            // The array's TypeProperties is built fresh and is not added to the
                            // tree. node is left pointing at the element type's node.
                            Type t = node.Data[0].AssemblyProperty.Assembly.GetType(typename);
                            objectProperties = new TypeProperties(t.FullName, node.Data[0].AssemblyProperty, t, t.Name);
                        }
                    }
                }
            }
            return objectProperties;
        }

        /// <summary>
        /// Each kind is added only when its filter bit is set. Members come from this one type; the
        /// caller loops over the hierarchy.
        /// </summary>
        private static void addElementsFromType(long filter, Boolean isStatic, Dictionary<String, ElementInfo> dictionary, Type type)
        {
            // Convert isStatic to binding flags. When isStatic is set we also need the FlattenHierarchy binding flag
            BindingFlags bindingFlags = getBindingFlags(isStatic);
            if (FlagIsOn(filter, ElementTypes.Event))
            {
                addToList(dictionary, type.GetEvents(bindingFlags));
            }
            if (FlagIsOn(filter, ElementTypes.Field))
            {
                addToList(dictionary, type.GetFields(bindingFlags));
            }
            if (FlagIsOn(filter, ElementTypes.Method))
            {
                addToList(dictionary, type.GetMethods(bindingFlags));
            }
            if (FlagIsOn(filter, ElementTypes.Property))
            {
                addToList(dictionary, type.GetProperties(bindingFlags));
            }
        }

        /// <summary>
        /// Only public members are returned. The static set adds FlattenHierarchy so inherited
        /// public statics are included, while public inherited instance members come back without
        /// it.
        /// </summary>
        internal static BindingFlags getBindingFlags(bool isStatic)
        {
            BindingFlags bindingFlags = BindingFlags.Default;
            if (isStatic)
            {
                bindingFlags = BindingFlags.Static | BindingFlags.Public | BindingFlags.FlattenHierarchy;
            }
            else
            {
                bindingFlags = BindingFlags.Instance | BindingFlags.Public;
            }
            return bindingFlags;
        }

        /// <summary>
        /// Treats a member as static when any public static member of the reflected type has its
        /// name. An overload that is static is enough, and a null ReflectedType gives false.
        /// </summary>
        internal static Boolean isMemeberStatic(MemberInfo member)
        {
            Boolean isStatic = false;
            if (member.ReflectedType != null)
            {
                isStatic = member.ReflectedType.GetMember(member.Name, getBindingFlags(true)).Length > 0;
            }
            return isStatic;
        }

        /// <summary>
        /// The combined check skips reading children when none of the tree kinds are requested.
        /// Each child is then kept only if its own kind is in the filter.
        /// </summary>
        private static void addElementsFromTree(long filter, Dictionary<String, ElementInfo> dictionary, Node<ObjectPropertiesCollection> node)
        {
            if (FlagIsOn(filter, ElementTypes.TypeInfo | ElementTypes.NestedType | ElementTypes.Namespace))
            {
                ObjectPropertiesCollection[] data = node.GetChildrenData();
                foreach (ObjectPropertiesCollection propertiesCollection in data)
                {
                    ObjectProperties properties = propertiesCollection[0];
                    if (FlagIsOn(filter, properties.ElementType))
                    {
                        if (!dictionary.ContainsKey(properties.Name))
                        {
                            dictionary.Add(properties.Name, properties.ToElementInfo());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Tolerates a null array. Members rejected by isSupported are skipped and the first member
        /// with a given name is kept.
        /// </summary>
        private static void addToList(Dictionary<String, ElementInfo> dictionary, MemberInfo[] memberInfolist)
        {
            if (memberInfolist != null)
            {
                foreach (MemberInfo memberInfo in memberInfolist)
                {
                    if (isSupported(memberInfo, true))
                    {
                        if (!dictionary.ContainsKey(memberInfo.Name))
                        {
                            dictionary.Add(memberInfo.Name, new ElementInfo(memberInfo));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// forList is true when building a member list and false when resolving one member. Lists
        /// keep generic constructors but hide indexers; single lookups reject generic constructors
        /// and allow indexers.
        /// </summary>
        private static bool isSupported(MemberInfo memberInfo, bool forList)
        {
            MemberTypes memberType = memberInfo.MemberType;
            switch (memberType)
            {
                case MemberTypes.Constructor:
                    ConstructorInfo constructorInfo;
                    // In list mode every constructor passes. Otherwise a constructor with open
                    // generic parameters is rejected.
                    if (forList || !((constructorInfo = (ConstructorInfo)memberInfo).ContainsGenericParameters || constructorInfo.IsGenericMethod))
                    {
                        return true;
                    }
                    return false;
                case MemberTypes.Event:
                    // Special-name events and fields are hidden unless SupportSpecialName is on;
                    // all others pass.
                    if (!(SupportSpecialName || !((EventInfo)memberInfo).IsSpecialName))
                    {
                        return false;
                    }
                    return true;
                case MemberTypes.Field:
                    if (!(SupportSpecialName || !((FieldInfo)memberInfo).IsSpecialName))
                    {
                        return false;
                    }
                    return true;
                case MemberTypes.Method:
                    MethodInfo methodInfo = (MethodInfo)memberInfo;
                    // Rejects generic methods and the runtime's Get, Set and Address accessor
                    // methods on array types. Special-name methods need SupportSpecialName.
                    if ((SupportSpecialName || !methodInfo.IsSpecialName) && !((methodInfo.ContainsGenericParameters || methodInfo.IsGenericMethod) || methodInfo.ReflectedType.IsArray && (methodInfo.Name.Equals("Get") || methodInfo.Name.Equals("Set") || methodInfo.Name.Equals("Address"))))
                    {
                        return true;
                    }
                    return false;
                case MemberTypes.Property:
                    PropertyInfo propertyInfo = (PropertyInfo)memberInfo;
                    // A property with index parameters (an indexer) is dropped only in list mode.
                    // Special-name properties need SupportSpecialName.
                    if ((SupportSpecialName || !propertyInfo.IsSpecialName) && !(propertyInfo.GetIndexParameters().Length > 0 && forList))
                    {
                        return true;
                    }
                    return false;
                // Other kinds, such as nested types, are always accepted.
                default:
                    return true;
            }
        }
        #endregion

        #region Get Information about a type and its members
        /// <summary>
        /// Resolves typeName to a tree node, then resolves name in order: a child namespace or
        /// nested type in the tree, the type or namespace itself when name is empty, and finally a
        /// member of the type. A signature selects among overloads and marks constructor requests.
        /// </summary>
        private ElementDetailedInfo GetDetailedInfo(String typeName, String name, String signature)
        {
            Node<ObjectPropertiesCollection> node = null;
            ObjectProperties properties = FindObjectProperties(typeName, out node);
            if (properties == null)
            {
                throw new DotNetException(new Result(ResultCode.TYPE_NOT_FOUND));
            }
            ElementDetailedInfo elementDetailedInfo = null;
            ParametersSiganture parametersSiganture = null;
            if (!String.IsNullOrEmpty(signature))
            {
                parametersSiganture = (ParametersSiganture)XMLUtils.Deserialze(signature, typeof(ParametersSiganture));
            }
            if (node != null)
            {
                // A node whose entries make it ambiguous, for instance the same full name from two
                // assemblies, is refused rather than picking one.
                if (!typesTree.isValid(node))
                {
                    throw new DotNetException(new Result(ResultCode.AMBIGIOUS_TYPE, node.Data + " is ambiguous"));
                }
                // Tree children are tried before members, so a nested type hides a member of the
                // same name.
                ObjectProperties childProperties = lookInTree(node, name);
                if (childProperties != null)
                {
                    elementDetailedInfo = GetTypeInfoOrConstructorInfo(childProperties, parametersSiganture);
                }
                else
                {
                    // An empty name asks about the type or namespace itself, or about its
                    // constructor when a signature was given.
                    if (String.IsNullOrEmpty(name))
                    {
                        elementDetailedInfo = GetTypeInfoOrConstructorInfo(properties, parametersSiganture);
                    }
                    else
                    {
                        // Members can be looked up only on a type; a namespace with an unknown
                        // child name is INVALID_TYPE.
                        if (node.Data[0] is TypeProperties)
                        {
                            elementDetailedInfo = lookInTypeMemebers(((TypeProperties)properties).Type, name, parametersSiganture);
                            if (elementDetailedInfo == null)
                            {
                                throw new DotNetException(new Result(ResultCode.MEMBER_NOT_FOUND, typeName + " does not contain definition of " + name));
                            }
                        }
                        else
                        {
                            throw new DotNetException(new Result(ResultCode.INVALID_TYPE, typeName + " does not contain definition of " + name));
                        }
                    }
                }
            }
            else
            {
                throw new DotNetException(new Result(ResultCode.TYPE_NOT_FOUND, "Type/Namespace " + typeName + " not found"));
            }
            return elementDetailedInfo;
        }

        /// <summary>
        /// Without parameters it describes the type or namespace itself. With parameters it
        /// resolves a constructor and, when none matches, reports why through the result code.
        /// </summary>
        private ElementDetailedInfo GetTypeInfoOrConstructorInfo(ObjectProperties typeProperties, ParametersSiganture inParams)
        {
            ElementDetailedInfo elementDetailedInfo = null;
            if (inParams != null) // must be a constructor
            {
                if (typeProperties is TypeProperties)
                {
                    Type type = ((TypeProperties)typeProperties).Type;
                    elementDetailedInfo = lookInTypeMemebers(type, ".ctor", inParams);
                    if (elementDetailedInfo == null)
                    {
                        ResultCode code;
                        // Abstract plus sealed is how static classes appear in metadata, so that
                        // case is told apart from a plain abstract class.
                        if (type.IsAbstract)
                        {
                            if (type.IsSealed)
                            {
                                code = ResultCode.NO_CONSTRUCTOR_FOR_STATIC_CLASS;
                            }
                            else
                            {
                                code = ResultCode.NO_CONSTRUCTOR_FOR_ABSTRACT_CLASS;
                            }
                        }
                        else
                        {
                            code = ResultCode.NO_PUBLIC_CONSTRUCTOR;
                        }
                        throw new DotNetException(new Result(code, typeProperties + " does not have a public constructor"));
                    }
                }
                else
                {
                    throw new DotNetException(new Result(ResultCode.INVALID_TYPE, typeProperties + " is a namespace and can not have a signature"));
                }
            }
            else
            {
                elementDetailedInfo = typeProperties.ToElementDetailedInfo();
            }
            return elementDetailedInfo;
        }

        /// <summary>
        /// Tries the name as a direct child first ("Parent.X"), then as a nested type ("Parent+X",
        /// the reflection form). E.g. "N.T" with "X" tries "N.T.X", then "N.T+X". The array marker
        /// "[]" is never a child.
        /// </summary>
        private ObjectProperties lookInTree(Node<ObjectPropertiesCollection> parentNode, String name)
        {
            ObjectProperties properties = null;
            if (name != "[]") // not an array
            {
                String typeNmae = parentNode.Data.FullName + "." + name;
                properties = FindObjectProperties(typeNmae);
                if (properties == null)
                {
                    typeNmae = parentNode.Data.FullName + "+" + name;
                    properties = FindObjectProperties(typeNmae);
                }
            }
            return properties;
        }

        /// <summary>
        /// The name "[]" asks for the element type of an array type. Other names are matched
        /// against public static and instance members, using the signature to choose an overload.
        /// </summary>
        private ElementDetailedInfo lookInTypeMemebers(Type type, String name, ParametersSiganture inParams)
        {
            ElementDetailedInfo elementDetailedInfo = null;
            if (name != "[]") // not an array
            {
                MemberInfo[] members = DotNetUtils.GetPotentialMemeberInfos(type, name, BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance, true);
                // A value type, or a class with no declared constructors, can be created with no
                // arguments even though reflection lists no parameterless constructor. An empty
                // argument list is then answered with a constructed description.
                if (name == ".ctor" && hasDefaultConstructor(type) && inParams != null && inParams.list.Count == 0)
                { // Default constructor of struct
                    elementDetailedInfo = GetDefaultConstructor(name, type);
                }
                else if (members.Length > 0)
                {
                    // matchMemeber throws when nothing matches or the match is ambiguous. A match
                    // rejected by isSupported leaves the result null, which the callers report as
                    // not found.
                    MemberInfo memberInfo = matchMemeber(members, inParams);
                    if (isSupported(memberInfo, false))
                    {
                        elementDetailedInfo = new ElementDetailedInfo(memberInfo);
                    }
                }
            }
            else //array
            {
                if (type.IsArray)
                {
                    Type elementType = type.GetElementType();
                    if (elementType == null)
                    {
                        throw new DotNetException(new Result(ResultCode.INVALID_TYPE, "Type " + type + " does not have an element type"));
                    }
                    else
                    {
                        // The element type is described as a MemberInfo, so "[]" on T[] describes
                        // T.
                        elementDetailedInfo = new ElementDetailedInfo((MemberInfo)elementType);
                    }
                }
                else
                {
                    throw new DotNetException(new Result(ResultCode.INVALID_TYPE, "Type " + type + " is not an array"));
                }
            }
            return elementDetailedInfo;
        }

        /// <summary>
        /// Checks non-public constructors only. A hidden parameterless constructor means the
        /// default one cannot be used and gives null; otherwise a constructor entry for the type is
        /// synthesized.
        /// </summary>
        private ElementDetailedInfo GetDefaultConstructor(String name, Type type)
        {
            MemberInfo[] members = type.GetMember(name, BindingFlags.Static | BindingFlags.Instance | BindingFlags.NonPublic);
            foreach (ConstructorInfo ci in members)
            {
                if (ci.GetParameters().Length == 0)
                {
                    return null;
                }
            }
            return new ElementDetailedInfo(name, ElementTypes.Constructor, type.FullName);
        }

        /// <summary>
        /// "Item" is the default indexer name. Overloaded indexers make GetProperty throw
        /// AmbiguousMatchException, which still means an indexer exists; any other exception gives
        /// false.
        /// </summary>
        internal static Boolean HasIndexer(Type type)
        {
            Boolean hasIndexer = false;
            try
            {
                hasIndexer = type.GetProperty("Item") != null;
            }
            catch (AmbiguousMatchException)
            {
                hasIndexer = true;
            }
            catch
            {
            }
            return hasIndexer;
        }

        #endregion

        #region Signature calculations

        /// <summary>
        /// FindType throws for unknown names and for namespaces, so type is never null below.
        /// </summary>
        private List<Signature> GetSignature(String typeName, String name, ElementTypes elementType, Boolean isStatic)
        {
            Type type = FindType(typeName);
            BindingFlags bindingFlags = getBindingFlags(isStatic);
            switch (elementType)
            {
                case ElementTypes.Constructor:
                    return GetConstructorSignatures(type, bindingFlags);

                case ElementTypes.Event:
                    return GetEventSignatures(type, name, bindingFlags);

                case ElementTypes.Method:
                    return GetMethodsSignatures(type, name, bindingFlags);

                case ElementTypes.Property:
                    return GetPropertySignatures(type, name, bindingFlags);
            }
            // Element kinds without signatures, such as fields or types, return null.
            return null;
        }

        /// <summary>
        /// Resolves through the tree, including the array fallback. Namespaces are refused with
        /// INVALID_TYPE.
        /// </summary>
        private Type FindType(String typeName)
        {
            ObjectProperties properties = FindObjectProperties(typeName);
            if (properties == null)
            {
                throw new DotNetException(new Result(ResultCode.TYPE_NOT_FOUND, typeName + " is not found"));
            }
            if (!(properties is TypeProperties))
            {
                throw new DotNetException(new Result(ResultCode.INVALID_TYPE, properties + " is not a type"));
            }
            return ((TypeProperties)properties).Type;
        }

        /// <summary>
        /// Keeps only methods that isSupported accepts in single-lookup mode. Each overload becomes
        /// one signature carrying its parameters, return type and declaring type.
        /// </summary>
        private List<Signature> GetMethodsSignatures(Type type, String name, BindingFlags bindingFlags)
        {
            List<Signature> list = new List<Signature>();
            MemberInfo[] memberInfos = DotNetUtils.GetPotentialMemeberInfos(type, name, bindingFlags, true);
            foreach (MemberInfo memberInfo in memberInfos)
            {
                MethodInfo methodInfo = memberInfo as MethodInfo;
                if (methodInfo != null)
                {
                    if (isSupported(methodInfo, false))
                    {
                        // The requested name is used for every signature, and the declaring type
                        // shows where an inherited overload comes from.
                        Signature signature = new Signature(name, methodInfo.GetParameters(), new RetVal(methodInfo.ReturnParameter.ParameterType), methodInfo.DeclaringType.FullName);
                        list.Add(signature);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// The signature holds the index parameters, empty for a plain property, and the property
        /// type as the return value. isSupported is not applied here.
        /// </summary>
        private List<Signature> GetPropertySignatures(Type type, String name, BindingFlags bindingFlags)
        {
            List<Signature> list = new List<Signature>();
            MemberInfo[] memberInfos = DotNetUtils.GetPotentialMemeberInfos(type, name, bindingFlags, true);
            foreach (MemberInfo memberInfo in memberInfos)
            {
                PropertyInfo propertyInfo = memberInfo as PropertyInfo;
                if (propertyInfo != null)
                {
                    Signature signature = new Signature(name, propertyInfo.GetIndexParameters(), new RetVal(propertyInfo.PropertyType), propertyInfo.DeclaringType.FullName);
                    list.Add(signature);
                }
            }
            return list;
        }

        /// <summary>
        /// True for value types, which can always be zero-initialized, and for non-abstract classes
        /// with no instance constructors of any visibility. Abstract classes always give false.
        /// </summary>
        private Boolean hasDefaultConstructor(Type type)
        {
            if (type.IsValueType)
            {
                return true;
            }
            if (type.IsAbstract)
            {
                return false;
            }
            if (type.GetConstructors(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).Length == 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The synthesized parameterless constructor, if any, is listed first with null parameters.
        /// Reflected constructors follow, filtered by the binding flags.
        /// </summary>
        private List<Signature> GetConstructorSignatures(Type type, BindingFlags bindingFlags)
        {
            List<Signature> list = new List<Signature>();
            // Add constructors
            ConstructorInfo[] constructorInfos = type.GetConstructors(bindingFlags);
            if (hasDefaultConstructor(type))
            {
                Signature signature = new Signature(".ctor", null, new RetVal(type), type.FullName);
                signature.Retval = new RetVal(type);
                list.Add(signature);
            }
            if (constructorInfos != null)
            {
                foreach (ConstructorInfo constructorInfo in constructorInfos)
                {
                    Signature signature = new Signature(constructorInfo.Name, constructorInfo.GetParameters(), new RetVal(constructorInfo.ReflectedType), constructorInfo.DeclaringType.FullName);
                    list.Add(signature);
                }
            }
            return list;
        }

        /// <summary>
        /// An event yields at most one signature. Its parameters are those of the handler delegate,
        /// and there is no return value.
        /// </summary>
        private List<Signature> GetEventSignatures(Type type, String name, BindingFlags bindingFlags)
        {
            List<Signature> list = new List<Signature>();
            EventInfo eventInfo = type.GetEvent(name, bindingFlags);
            if (eventInfo != null)
            {
                Signature signature = new Signature(name, GetEventParameterTypes(eventInfo), null, eventInfo.DeclaringType.FullName);
                list.Add(signature);
                // The component-model description is attached when TypeDescriptor knows the event,
                // e.g. one marked with DescriptionAttribute.
                EventDescriptor eventDescriptor = TypeDescriptor.GetEvents(type).Find(name, false);
                if (eventDescriptor != null)
                {
                    signature.Desciption = eventDescriptor.Description;
                }
            }
            return list;
        }

        /// <summary>
        /// Returns the parameters of the handler delegate's Invoke method, e.g. (object sender,
        /// EventArgs e) for EventHandler.
        /// </summary>
        private static ParameterInfo[] GetEventParameterTypes(EventInfo eventsInfo)
        {
            /*  when registering event, you need to specify the 
             *  sender argument which migh not exist in the dispose method of the delegate
             *  Syntax: 
             *  AddHandler eventType, AddressOf eventHandler 
                eventType: Fully qualified name of the class or structure that
                contains the event declaration, followed by the event name.

                eventHandler: Delegate instance of the appropriate event delegate type, or any expression
                that evaluates to such a delegate instance.
             */
            Type delegateType = eventsInfo.EventHandlerType;
            // Delegate types derive directly from MulticastDelegate, so any other base type means
            // the handler type is not a usable delegate.
            if (delegateType.BaseType != typeof(MulticastDelegate))
            {
                throw new DotNetException(new Result(ResultCode.MEMBER_NOT_FOUND, eventsInfo.Name + "is not a delegate."));
            }
            else
            {
                MethodInfo mi = delegateType.GetMethod("Invoke");
                if (mi == null)
                {
                    throw new DotNetException(new Result(ResultCode.MEMBER_NOT_FOUND, eventsInfo.Name + "is not a delegate."));
                }
                else
                {
                    return mi.GetParameters();
                }
            }
        }
        #endregion

        /// <summary>
        /// Turns a reflection full name into a dotted name: '+' for nested types becomes '.' and
        /// any by-ref '&amp;' suffix is cut off. E.g. "N.Outer+Inner&amp;" gives "N.Outer.Inner".
        /// Null gives null.
        /// </summary>
        internal static String FullName2DisplayName(String fullName)
        {
            String name = null;
            if (fullName != null)
            {
                name = fullName.Replace('+', '.');
                // The index is taken from the original string; Replace keeps the length, so it is
                // also valid in name.
                int index = fullName.IndexOf('&');
                if (index != -1)
                {
                    name = name.Remove(index);
                }
            }
            return name;
        }

        internal static int CompareByName(BrowsableProperty elementInfo1, BrowsableProperty elementInfo2)
        {
            return String.Compare(elementInfo1.displayName, elementInfo2.displayName, true);
        }

        /// <summary>
        /// Creates an instance of the type so property values can be read. It collects displayable
        /// properties, groups them by category, sorts them by display name, disposes the instance
        /// and makes property ids unique.
        /// </summary>
        private BrowsableData BrowsableProperties(String typeName)
        {
            List<BrowsableProperty> orderlyList = new List<BrowsableProperty>();
            Dictionary<String, Category> categoryHash = new Dictionary<String, Category>();

            Type t = FindType(typeName);
            if (t != null)
            {
                // CreateInstance needs a public parameterless constructor and looks the name up
                // only in the type's own assembly.
                object instance = t.Assembly.CreateInstance(typeName);
                // An ActiveX host must create its control before its properties can be read.
                if (instance is AxHost)
                {
                    ((AxHost)instance).CreateControl();
                }
                // get the properties for the parameter
                PropertyDescriptorCollection propertyDescriptorCollection = TypeDescriptor.GetProperties(t);
                foreach (PropertyDescriptor propertyDescriptor in propertyDescriptorCollection)
                {
                    if (ShouldBeDisplayed(propertyDescriptor))
                    {
                        Category category = null;
                        BrowsableProperty browsableProperty = new BrowsableProperty(propertyDescriptor, instance);
                        orderlyList.Add(browsableProperty);
                        String strCat = propertyDescriptor.Category;
                        // A null category is grouped under the empty string.
                        if (strCat == null)
                        {
                            strCat = "";
                        }
                        if (!categoryHash.TryGetValue(propertyDescriptor.Category, out category))
                        {
                            category = new Category(strCat);
                            categoryHash.Add(strCat, category);
                        }
                        category.Add(browsableProperty);
                    }
                }
                // Sorting before fixDoubleIds means that when two ids clash, the property earlier
                // by name keeps its id.
                orderlyList.Sort(CompareByName);
                // The instance was only needed to read values, so disposable objects such as
                // controls are released here.
                if (instance is IDisposable)
                {
                    ((IDisposable)instance).Dispose();
                }
            }
            fixDoubleIds(orderlyList);
            return new BrowsableData { BrowsablePropertiesList = orderlyList, CategoriesList = GetCategories(categoryHash) };
        }

        /// <summary>
        /// Layout and state properties are always hidden; the others follow their Browsable
        /// attribute.
        /// </summary>
        private bool ShouldBeDisplayed(PropertyDescriptor prop)
        {
            String name = prop.Name;
            if (name.Equals("Location")
                || name.Equals("Size")
                || name.Equals("TabIndex")
                || name.Equals("TabStop")
                || name.Equals("Enabled")
                || name.Equals("Visible")
                || name.Equals("Dock")
                || name.Equals("Anchor")
                )
            {
                return false;
            }
            return prop.IsBrowsable;
        }

        /// <summary>
        /// Derives an id from a hash-like value: take the absolute value, divide by 4, and lift
        /// results below 10000 by 10000. E.g. 100 gives 25 + 10000 = 10025, and -40060 gives 10015.
        /// </summary>
        internal static int GetPropertyId(int id)
        {
            id = Math.Abs(id) / 4;
            if (id < GENERIC_PROPERTY_BASE_ID)
            {
                id += GENERIC_PROPERTY_BASE_ID;
            }
            return id;
        }

        /// <summary>
        /// Walks the list in order and moves each property's id forward until it is unused. This
        /// makes ids unique within one BrowsableData.
        /// </summary>
        private void fixDoubleIds(List<BrowsableProperty> propertyList)
        {
            // Generic properties does not have Ids so Factory the next available one.
            Dictionary<int, int> hash = new Dictionary<int, int>();
            foreach (BrowsableProperty property in propertyList)
            {
                int id = property.id;
                bool stepByOne = false;
                while (hash.ContainsKey(id))
                {
                    // The id is increased before it is remapped, so the probe moves on. Example: a
                    // clash at 10025 tries GetPropertyId(10026), which gives 2506 + 10000 = 12506.
                    // Once the remapped value stops changing, the probe steps by one instead.
                    // The loop repeats until a free id is found.
                    int next = GetPropertyId(id + 1);
                    if (stepByOne || next == id)
                    {
                        stepByOne = true;
                        next = id + 1;
                    }
                    id = next;
                }
                // The dictionary serves as a set of ids already taken.
                hash.Add(id, id);
                property.id = id;
            }
        }

        /// <summary>
        /// Categories are sorted by name case-insensitively. idx is each category's position in
        /// that order, and every category sorts its own properties.
        /// </summary>
        private static List<Category> GetCategories(Dictionary<String, Category> categoryHash)
        {
            List<Category> categories = new List<Category>();
            categories.AddRange(categoryHash.Values);
            categories.Sort(delegate(Category elementInfo1, Category elementInfo2)
            {
                return String.Compare(elementInfo1.name, elementInfo2.name, true);
            });
            for (int i = 0; i < categories.Count; i++)
            {
                Category category = categories[i];
                category.idx = i;
                category.SortProperties();
            }
            return categories;
        }

        /**
         * Creates a MagicType object from a MagicTypeDesciption.
         */
        private MagicType MagicTypeDesciptionToMagicType(MagicTypeDesciption mt)
        {
            // Three shapes: a vector whose cells are either .NET types or simple storage types, a
            // single .NET type, or a simple storage type. .NET type names are resolved through the
            // tree, so they must belong to a loaded assembly.
            if (mt.storageAttr == StorageAttr.BlobVector)
            {
                MagicType cellMagicType;
                if (mt.cellStorageAttr == StorageAttr.BlobDotNet)
                {
                    cellMagicType = new DotNetType(FindType(mt.DotNetTypeName), mt.byRef);
                }
                else
                {
                    cellMagicType = new SimpleMagicType(mt.cellStorageAttr, false); // byRef of the array itself, and a value in array is false
                }
                return new VectorType(mt.rank, cellMagicType, mt.byRef);
            }
            else if (mt.storageAttr == StorageAttr.BlobDotNet)
            {
                return new DotNetType(FindType(mt.DotNetTypeName), mt.byRef);
            }
            return new SimpleMagicType(mt.storageAttr, mt.byRef);
        }

        /**
         * Check if rhs(right hand side)is asignable to lhs(left hand side).
         * rhs and lhs can be dotNetTypes or mgTypes
         * XML des is: isAssignable(lhs, rhs)
         */
        private Boolean checkIfAssignableFrom(String typeName1xml, String typeName2xml, Boolean isExplicit)
        {
            // Each side is given as XML and converted to a MagicType. The rank the check reports
            // is not needed here.
            MagicTypeDesciption desc = (MagicTypeDesciption)XMLUtils.Deserialze(typeName1xml, typeof(MagicTypeDesciption));
            MagicType lhsType = MagicTypeDesciptionToMagicType(desc);
            desc = (MagicTypeDesciption)XMLUtils.Deserialze(typeName2xml, typeof(MagicTypeDesciption));
            MagicType rhsType = MagicTypeDesciptionToMagicType(desc);
            int matchRank;
            return lhsType.isAssignableFrom(rhsType, isExplicit, out matchRank);
        }

        /// <summary>
        /// One overload candidate during resolution. matchRanks holds one rank per supplied
        /// argument, where lower means closer, and valid is cleared by findBestMatch when the
        /// candidate loses at some position.
        /// </summary>
        class MemberMatch
        {
            internal MemberInfo member;
            internal int[] matchRanks;
            internal int parametersNumber;
            internal Boolean valid;

            internal MemberMatch(MemberInfo member, int[] matchRanks)
            {
                this.member = member;
                this.matchRanks = matchRanks;
                this.parametersNumber = getParameters(member).Length;
                valid = true;
            }
        }

        /// <summary>
        /// Picks one member for the argument list. An exact method match returns at once, a field,
        /// event or non-indexed property is taken as found, and otherwise all compatible candidates
        /// are collected and narrowed by findBestMatch.
        /// </summary>
        MemberInfo matchMemeber(MemberInfo[] memberInfos, ParametersSiganture inParams)
        {
            Int32[] matchRanks;
            List<MemberMatch> potentialMatches = new List<MemberMatch>();
            foreach (MemberInfo memberInfo in memberInfos)
            {
                if (memberInfo is MethodBase)
                {
                    // Methods and constructors cannot be chosen without an argument list, even an
                    // empty one.
                    if (inParams == null)
                    {
                        throw new DotNetException(new Result(ResultCode.SIGNATURE_NOT_SUPPLIED, memberInfo.Name + " is a " + memberInfo.MemberType + " and must have a signature "));
                    }
                    if (isMatch(inParams.list, getParameters(memberInfo), out matchRanks))
                    {
                        // An exact match ends the search at once, ahead of any other candidate
                        // still to be checked.
                        if (isExactMethodMatch(inParams.list, getParameters(memberInfo), matchRanks))
                        {
                            return memberInfo;
                        }
                        potentialMatches.Add(new MemberMatch(memberInfo, matchRanks));
                    }
                }
                // only indexers and assignments are OK for properties
                else if (memberInfo is PropertyInfo)
                {
                    // Properties with index parameters are indexers and take part in ranking like
                    // methods.
                    ParameterInfo[] parameterInfo = getParameters(memberInfo);
                    if (parameterInfo != null && parameterInfo.Length > 0)
                    {
                        if (inParams == null)
                        {
                            throw new DotNetException(new Result(ResultCode.SIGNATURE_NOT_SUPPLIED, memberInfo.Name + " is an indexer and must have a signature "));
                        }
                        if (isMatch(inParams.list, parameterInfo, out matchRanks))
                        {
                            potentialMatches.Add(new MemberMatch(memberInfo, matchRanks));
                        }
                    }
                    else if (inParams != null && inParams.list.Count == 1) // Is assignment OK ?
                    {
                        // A plain property given exactly one argument is treated as an assignment:
                        // it matches only if that value can be assigned to the property type. When
                        // the check fails, the loop moves on to the next member.
                        DotNetType lhsType = new DotNetType(((PropertyInfo)memberInfo).PropertyType, false);
                        MagicType rhsType = MagicTypeDesciptionToMagicType(inParams.list[0]);
                        int matchRank;
                        if (lhsType.isAssignableFrom(rhsType, false, out matchRank))
                        {
                            return memberInfo;
                        }
                    }
                    else
                    {
                        // A plain property given no signature, or a different number of arguments,
                        // is returned as is.
                        return memberInfo;
                    }
                }
                else
                {
                    // Fields, events and other member kinds need no signature, so the first one
                    // found is returned.
                    return memberInfo;
                }
            }
            if (potentialMatches.Count == 0)
            {
                throw new DotNetException(new Result(ResultCode.NO_SIGNATURE_MATCH));
            }
            else if (potentialMatches.Count == 1)
            {
                return potentialMatches[0].member;
            }
            else
            {
                // Candidates are only collected when inParams was supplied, so its list count is
                // safe to use here.
                MemberInfo match = findBestMatch(potentialMatches, inParams.list.Count);
                if (match == null)
                {
                    throw new DotNetException(new Result(ResultCode.AMBIGIOUS_SIGNATURE_MATCH));
                }
                return match;
            }
        }

        /// <summary>
        /// Narrows candidates argument by argument: at each position, any candidate whose rank is
        /// above the lowest rank among still-valid candidates drops out. E.g. ranks A=[0,2] and
        /// B=[1,0]: position 0 keeps A only, so A wins. Ties are then broken by fewest parameters.
        /// </summary>
        private MemberInfo findBestMatch(List<MemberMatch> matchedMemebers, int argsNumber)
        {
            for (int i = 0; i < argsNumber; i++)
            {
                matchedMemebers.Sort(
                    delegate(MemberMatch memberMatch1, MemberMatch memberMatch2)
                    {
                        return memberMatch1.matchRanks[i].CompareTo(memberMatch2.matchRanks[i]);
                    }
                );
                int minrank = Int32.MaxValue;
                foreach (MemberMatch member in matchedMemebers)
                {
                    // The minimum is taken only over candidates still valid, so a candidate
                    // already ruled out cannot set the bar.
                    if (member.valid && member.matchRanks[i] < minrank)
                    {
                        minrank = member.matchRanks[i];
                    }
                }
                foreach (MemberMatch member in matchedMemebers)
                {
                    if (member.matchRanks[i] > minrank)
                    {
                        member.valid = false;
                    }
                }
            }
            Int32 minParamsNumber = Int32.MaxValue;
            // The index advances only when nothing was removed, because RemoveAt shifts the next
            // item into position i.
            for (int i = 0; i < matchedMemebers.Count; )
            {
                if (matchedMemebers[i].valid == false)
                {
                    matchedMemebers.RemoveAt(i);
                }
                else
                {
                    if (matchedMemebers[i].parametersNumber < minParamsNumber)
                    {
                        minParamsNumber = matchedMemebers[i].parametersNumber;
                    }
                    i++;
                }
            }
            // Parameter count breaks ties only when more than one candidate survives the ranking.
            if (matchedMemebers.Count > 1)
            {
                for (int i = 0; i < matchedMemebers.Count; )
                {
                    if (matchedMemebers[i].parametersNumber > minParamsNumber)
                    {
                        matchedMemebers.RemoveAt(i);
                    }
                    else
                    {
                        i++;
                    }
                }
            }
            // Null when several candidates remain tied; the caller reports that as an ambiguous
            // match.
            return matchedMemebers.Count == 1 ? matchedMemebers[0].member : null;
        }

        /// <summary>
        /// Gives the parameters for methods and constructors, the index parameters for properties,
        /// and null for other members.
        /// </summary>
        private static ParameterInfo[] getParameters(MemberInfo memberInfo)
        {
            if (memberInfo is MethodBase)
            {
                return ((MethodBase)memberInfo).GetParameters();
            }
            else if (memberInfo is PropertyInfo)
            {
                return ((PropertyInfo)memberInfo).GetIndexParameters();
            }
            else
            {
                return null;
            }
        }

        private int getParamsLength(MemberInfo memberInfo)
        {
            ParameterInfo[] parameterInfo = getParameters(memberInfo);
            return parameterInfo == null ? 0 : parameterInfo.Length;
        }

        /// <summary>
        /// Exact means every parameter ranked 0 and every argument is a .NET type with the same
        /// by-ref flag and the identical Type. Missing arguments, simple storage types and vectors
        /// never match exactly.
        /// </summary>
        private Boolean isExactMethodMatch(List<MagicTypeDesciption> args, ParameterInfo[] paramInfo, Int32[] matchRanks)
        {
            for (Int32 i = 0; i < paramInfo.Length; i++)
            {
                if (i >= args.Count)
                {
                    return false;
                }
                // A rank above zero means a conversion or base-type step was needed, so the match
                // is not exact.
                if (matchRanks[i] == 0)
                {
                    Type type = paramInfo[i].ParameterType;
                    Boolean byRef = type.IsByRef;
                    if (byRef)
                    {
                        type = type.GetElementType();
                    }
                    DotNetType lhsType = new DotNetType(type, byRef);
                    MagicType rhsType = MagicTypeDesciptionToMagicType(args[i]);
                    if (rhsType is SimpleMagicType || rhsType is VectorType)
                    {
                        return false;
                    }
                    else if (rhsType.byRef != byRef)
                    {
                        return false;
                    }
                    else
                    {
                        // Both sides are turned into by-ref types when needed, so a ref int
                        // parameter compares equal only to a ref int argument.
                        Type t1 = type;
                        Type t2 = ((DotNetType)rhsType).type;
                        if (byRef)
                        {
                            t1 = t1.MakeByRefType();
                            t2 = t2.MakeByRefType();
                        }
                        if (t1 != t2)
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        /**
         * Check if args conforms to paramInfo
         * Returns false if
         * - args.count < paramInfo.count - 1
         * - args.count != paramInfo.count
         * - there's a pair (arg, param) s.r not (args[i] assignableFrom paramInfo[i])
         * if it is a match, the matchRanks[i] represents the chain length between arg i and param i types.
         * */
        private Boolean isMatch(List<MagicTypeDesciption> args, ParameterInfo[] paramInfo, out Int32[] matchRanks)
        {
            // Ranks are sized by the argument count, not the parameter count, so extra params
            // arguments get their own slots. A params method may omit the params argument, which
            // leaves one parameter more than there are arguments.
            matchRanks = new Int32[args.Count];
            Boolean hasParams = false;
            if (paramInfo.Length >= 1)
            {
                // Only the last parameter can be a params array.
                hasParams = DotNetUtils.IsParams(paramInfo[paramInfo.Length - 1]);
            }
            if (hasParams)
            {
                if (args.Count < paramInfo.Length - 1)
                {
                    return false;
                }
            }
            else if (args.Count != paramInfo.Length)
            {
                return false;
            }
            for (int i = 0; i < paramInfo.Length; i++)
            {
                Type type = paramInfo[i].ParameterType;
                Boolean byRef = type.IsByRef;
                if (byRef)
                {
                    type = type.GetElementType();
                }
                DotNetType lhsType = new DotNetType(type, byRef);
                // A missing argument can only occur at the params position, where it becomes null
                // and is handled by matchParams.
                MagicType rhsType = i < args.Count ? MagicTypeDesciptionToMagicType(args[i]) : null;
                if (rhsType == null || !lhsType.isAssignableFrom(rhsType, false, out matchRanks[i]))
                {
                    // If the last argument does not fit the params array type itself, the
                    // remaining arguments are tried against its element type. With no arguments
                    // left, matchParams succeeds straight away.
                    if (i == paramInfo.Length - 1 && hasParams && matchParams(args, paramInfo, ref matchRanks))
                    {
                        return true;
                    }
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Checks each argument from the params position onward against the array's element type.
        /// E.g. f(int a, params object[] rest) called with (1, "x", 2): arguments 1 and 2 are
        /// checked against object, and each rank is raised by one.
        /// </summary>
        private Boolean matchParams(List<MagicTypeDesciption> args, ParameterInfo[] paramInfo, ref Int32[] matchRanks)
        {
            int idx = paramInfo.Length - 1; // index of the params argument
            Type elementType = paramInfo[idx].ParameterType.GetElementType();
            DotNetType lhsType = new DotNetType(elementType, false);
            for (int i = idx; i < args.Count; i++)
            {
                MagicType rhsType = MagicTypeDesciptionToMagicType(args[i]);
                if (!lhsType.isAssignableFrom(rhsType, false, out matchRanks[i]))
                {
                    return false;
                }
                matchRanks[i]++; // We need to increment the match rank since the match is with the arrays element type and not the array type
            }
            return true;
        }

        /// <summary>
        /// Chooses a provider, builds options and references, compiles from source text or from a
        /// file, then splits diagnostics into warnings and errors. On success without checkOnly,
        /// the output assembly is returned as Base64 along with the loaded assemblies it
        /// references.
        /// </summary>
        private CompiledAssembyProperties doCompileCode(String source, Boolean checkOnly, String language, Boolean mobile, String compactFrameworkPath, String clrVersion, String assemblyPath, Boolean compileWCFGeneratedFile)
        {
            Result reply = new Result();
            CodeDomProvider provider = null;
            CompiledAssembyProperties compileRes = new CompiledAssembyProperties();
            // The language must be registered with CodeDom, e.g. "CSharp"; otherwise
            // PROVIDER_NOT_CONFIGURED is thrown.
            if (!CodeDomProvider.IsDefinedLanguage(language))
            {
                throw new DotNetException(new Result(ResultCode.PROVIDER_NOT_CONFIGURED, "There is no provider configured for input language \"" + language + "\"."));
            }
            // Only C# gets the provider built with a compiler version option; other languages use
            // the default provider.
            if (isAdvancedProvider && language.Equals("CSharp"))
            {
                provider = getAdvancedCSharpProvider(clrVersion);
            }
            else
            {
                provider = CodeDomProvider.CreateProvider(language);
            }
            CompilerParameters options = new CompilerParameters();
            // In-memory generation leaves no output file to read, which is why checkOnly skips the
            // output step below.
            if (checkOnly)
            {
                options.GenerateInMemory = true;
            }
            options.CompilerOptions = GetComplieOptions(mobile, options, language, compactFrameworkPath, compileWCFGeneratedFile);
            options.WarningLevel = 4;  // Include all possible warnings. Warning 4 is a warning for XML comment are unusable - though this feature is internal.
            CompilerResults cr;
            try
            {
                if (compileWCFGeneratedFile)
                {
                    source = source.Replace("//", @"\");
                    options.OutputAssembly = assemblyPath;
                    cr = provider.CompileAssemblyFromFile(options, source);
                }
                else
                {
                    cr = provider.CompileAssemblyFromSource(options, source);
                }
            }
            catch (Exception exp)
            {
                // If the versioned provider throws, the flag is cleared for the rest of this
                // instance's life and the compile is retried once with the default provider. A
                // failure of the retry, or any failure when the flag was already off, propagates.
                if (isAdvancedProvider)
                {
                    isAdvancedProvider = false;
                    provider = CodeDomProvider.CreateProvider(language);
                    if (compileWCFGeneratedFile)
                    {
                        cr = provider.CompileAssemblyFromFile(options, source);
                    }
                    else
                    {
                        cr = provider.CompileAssemblyFromSource(options, source);
                    }
                }
                else
                {
                    throw exp;
                }
            }
            // Warnings and errors share one collection; IsWarning decides which list each goes to.
            if (cr.Errors.Count > 0)
            {
                foreach (CompilerError ce in cr.Errors)
                {
                    if (ce.IsWarning)
                    {
                        compileRes.compileWarnings.Add(ce.ToString());
                    }
                    else
                    {
                        compileRes.compileErrors.Add(ce.ToString());
                    }
                }
            }
            // Success depends on errors only; warnings alone still count as success.
            compileRes.success = compileRes.compileErrors.Count == 0;
            if (compileRes.success && !checkOnly) //compile success, get the output
            {
                // The whole output file is read into memory and encoded, so the caller receives
                // the assembly bytes instead of a path.
                FileStream fs = new FileStream(cr.PathToAssembly, FileMode.Open);
                byte[] byt = new BinaryReader(fs).ReadBytes((int)fs.Length);
                fs.Close();
                fs.Dispose();
                compileRes.assembly = Convert.ToBase64String(byt);   //serialize the assembly
                if (!compileWCFGeneratedFile)
                {
                    // Reports only referenced assemblies that are loaded here, other than
                    // mscorlib, identified by DotNetUtils' hash of their names.
                    AssemblyName[] assemblyNames = cr.CompiledAssembly.GetReferencedAssemblies();
                    foreach (AssemblyName assemblyName in assemblyNames)
                    {
                        String name = assemblyName.Name;
                        AssemblyProperty assemblyProperty;
                        if (name != MSCORLIB && assemblies.TryGetValue(name, out assemblyProperty))
                        {
                            compileRes.referencedAssemblies.Add(DotNetUtils.GetHashCode(name));
                        }
                    }
                    // Same GUI-thread test as LoadAssembly, applied to the compiled assembly and
                    // its references.
                    compileRes.isGuiThreadExecution = AssemblyReferencesInfo.checkAllReferenceAssemblies(cr.CompiledAssembly, isGuiThreadExecution);
                }
            }
            return compileRes;
        }

        /*
        * Gets the compiler options [create exe or not]
        */

        private String GetComplieOptions(Boolean mobile, CompilerParameters param, String language, String compactFrameworkPath, Boolean compileWCFGeneratedFile)
        {
            // Returns the option string and, as a side effect, adds reference paths to param.
            // Every loaded assembly except mscorlib is referenced by full path, and for C# its
            // folder also goes into the /lib list.
            StringBuilder compilerOptions = new StringBuilder();
            StringBuilder linkedAssemblies = new StringBuilder();
            Boolean isCsharp = language.Equals("CSharp");
            // Mobile builds reference the mscorlib under the given compact framework path. For C#
            // they also drop the default response file and standard library and define the device
            // symbols.
            if (mobile)
            {
                if (isCsharp)
                {
                    compilerOptions.Append("/noconfig /nostdlib /define:PocketPC;WindowsCE ");
                }
                param.ReferencedAssemblies.Add(Path.Combine(compactFrameworkPath, @"WindowsCE\mscorlib.dll"));
            }
            // mscorlib is always in assemblyPaths once the constructor succeeds, so more than one
            // entry means user assemblies have been loaded.
            if (assemblyPaths.Count > 1)
            {
                StringBuilder libraries = new StringBuilder(isCsharp ? "/lib:" : "/libpath:");
                foreach (KeyValuePair<String, String> pair in assemblyPaths)
                {
                    // Paths containing this marker text, in any case, are passed as /link options
                    // instead of being referenced.
                    if (pair.Value.IndexOf("EXCELPIA", StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        linkedAssemblies.Append("/link:" + pair.Value);
                    }
                    else if (pair.Key != MSCORLIB)
                    {
                        String filePath = pair.Value;
                        String directory = Path.GetDirectoryName(filePath);
                        int colonInDirectoryIndex = directory.IndexOf(Path.VolumeSeparatorChar);
                        if (isCsharp)
                        {
                            // A drive root stays unquoted, e.g. "c:" (colon at 1, length 2) or
                            // "c:\" (colon at 1, length 3). A deeper folder such as "c:\lib"
                            // (colon at 1 < 4) is quoted so spaces survive. A path with no colon
                            // gives -1 and is also quoted.
                            if (colonInDirectoryIndex >= directory.Length - 2) // "c:" or "c:\"
                            {
                                libraries.Append(directory + ",");
                            }
                            else
                            {
                                libraries.Append("\"" + directory + "\",");
                            }
                        }
                        param.ReferencedAssemblies.Add(filePath);
                    }
                }
                if (isCsharp)
                {
                    // Link options and the /lib list are added only for C#. The /lib list ends
                    // with a trailing comma.
                    if (!String.IsNullOrEmpty(linkedAssemblies.ToString()))
                        compilerOptions.Append(linkedAssemblies + " ");

                    compilerOptions.Append(libraries);                }
            }
            // The standard libraries are added by file name unless an assembly with that simple
            // name was loaded, in which case it is already referenced by path.
            if (!assemblyPaths.ContainsKey("System"))
            {
                param.ReferencedAssemblies.Add("System.dll");
            }
            if (!assemblyPaths.ContainsKey("System.Xml"))
            {
                param.ReferencedAssemblies.Add("System.Xml.dll");
            }
            if (!assemblyPaths.ContainsKey("System.ServiceModel"))
            {
                param.ReferencedAssemblies.Add("System.ServiceModel.dll");
            }
            if (!assemblyPaths.ContainsKey("System.Runtime.Serialization"))
            {
                param.ReferencedAssemblies.Add("System.Runtime.Serialization.dll");
            }
            return compilerOptions.ToString();
        }

        /// <summary>
        /// The option dictionary names the compiler version the provider should use, taken directly
        /// from the caller's clrVersion.
        /// </summary>
        private static CSharpCodeProvider getAdvancedCSharpProvider(String clrVersion)
        {
            return new CSharpCodeProvider(new Dictionary<string, string>() { { "CompilerVersion", clrVersion } });
        }

        /// <summary>
        /// Substring test used as the GUI predicate, so names such as "System.Drawing.Design" also
        /// count.
        /// </summary>
        internal Boolean isGuiThreadExecution(String AssemblyName)
        {
            return AssemblyName.Contains("System.Windows.Forms") || AssemblyName.Contains("System.Drawing") || AssemblyName.Contains("System.ComponentModel");
        }

        /// <summary>
        /// Starts from the character for a .NET object and replaces it with the storage the type
        /// maps to once the name resolves to a type. A namespace keeps the .NET object character.
        /// </summary>
        private Char GetMgTypeForDNType(String typeName)
        {
            Char seldaNexType = MagicType.StorageTypeToChar(StorageAttr.BlobDotNet);
            Node<ObjectPropertiesCollection> node = null;
            ObjectProperties properties = FindObjectProperties(typeName, out node);
            if (properties == null)
            {
                throw new DotNetException(new Result(ResultCode.TYPE_NOT_FOUND));
            }
            if (node.Data[0] is TypeProperties)
            {
                seldaNexType = MagicType.getMagicStorage(((TypeProperties)properties).Type);
            }
            return seldaNexType;
        }
    }
}
