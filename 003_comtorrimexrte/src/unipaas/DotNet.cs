// Part of the runtime's managed GUI framework (com.torrimex.unipaas), written here because only
// 003 uses it: the .NET objects the application's tasks hold, and the reflection over the
// assemblies they come from.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq.Expressions;
using System.Reflection;
using com.torrimex.unipaas.util;
using com.torrimex.util;

namespace com.torrimex.unipaas.dotnet
{
	/// <summary>
	/// A failure of a .NET call, kept for the DNException() function of expressions.
	/// </summary>
	public class DNException : Exception
	{
		private Exception _inner;

		public void set(Exception exception)
		{
			_inner = exception;
		}

		public Exception get()
		{
			return _inner;
		}

		public override string Message
		{
			get { return _inner != null ? _inner.Message : base.Message; }
		}
	}

	/// <summary>
	/// A value handed across to the core, with the member it came from and that member's object.
	/// </summary>
	public class DNMemberInfo
	{
		public object value;
		public MemberInfo memberInfo;
		public object parent;

		public DNMemberInfo(object value)
		{
			this.value = value;
		}
	}

	/// <summary>
	/// .NET objects of the tasks by key; each entry has the type it was created for.
	/// </summary>
	public class DNObjectsCollection
	{
		private class Entry
		{
			internal Type Type;
			internal object Value;
			internal string[] EventsNames;
		}

		private readonly Dictionary<int, Entry> _entries = new Dictionary<int, Entry>();
		private int _lastKey;

		public int CreateEntry(Type type)
		{
			return CreateEntry(type, null);
		}

		/// <summary>
		/// An entry whose objects raise the named events (comma separated) to the runtime.
		/// </summary>
		public int CreateEntry(Type type, string eventsNames)
		{
			lock (_entries)
			{
				int key = ++_lastKey;
				_entries[key] = new Entry { Type = type, EventsNames = string.IsNullOrEmpty(eventsNames) ? null : eventsNames.Split(',') };
				return key;
			}
		}

		/// <summary>
		/// Keeps the object of the key; a new object's events the entry names are handled by
		/// raising them to the runtime.
		/// </summary>
		public void Update(int key, object value)
		{
			lock (_entries)
			{
				Entry entry;
				if (!_entries.TryGetValue(key, out entry))
					return;
				if (entry.EventsNames != null && value != null && value != entry.Value)
					foreach (string name in entry.EventsNames)
					{
						EventInfo dnEvent = value.GetType().GetEvent(name.Trim());
						if (dnEvent != null)
							dnEvent.AddEventHandler(value, RaiserOf(dnEvent, value));
					}
				entry.Value = value;
			}
		}

		/// <summary>
		/// A handler of the event that raises it, with its sender and arguments, to the runtime.
		/// </summary>
		private static Delegate RaiserOf(EventInfo dnEvent, object sender)
		{
			ParameterExpression[] parameters = Array.ConvertAll(dnEvent.EventHandlerType.GetMethod("Invoke").GetParameters(), p => Expression.Parameter(p.ParameterType, p.Name));
			Expression raise = Expression.Call(typeof(Events).GetMethod("OnDotNet", BindingFlags.NonPublic | BindingFlags.Static), Expression.Constant(sender),
				Expression.Constant(null, typeof(com.torrimex.unipaas.gui.GuiMgControl)), Expression.Constant(dnEvent.Name),
				Expression.NewArrayInit(typeof(object), Array.ConvertAll(parameters, p => (Expression)Expression.Convert(p, typeof(object)))));
			return Expression.Lambda(dnEvent.EventHandlerType, raise, parameters).Compile();
		}

		public object GetDNObj(int key)
		{
			lock (_entries)
			{
				Entry entry;
				return _entries.TryGetValue(key, out entry) ? entry.Value : null;
			}
		}

		public Type GetDNType(int key)
		{
			lock (_entries)
			{
				Entry entry;
				return _entries.TryGetValue(key, out entry) ? entry.Type : null;
			}
		}

		public bool IsDNObjectKeyValid(int key)
		{
			lock (_entries)
				return _entries.ContainsKey(key);
		}

		public void Remove(int key)
		{
			lock (_entries)
				_entries.Remove(key);
		}
	}

	/// <summary>
	/// The .NET objects of the runtime.
	/// </summary>
	public class DNManager
	{
		private static readonly DNManager _instance = new DNManager();

		public DNObjectsCollection DNObjectsCollection { get; private set; }

		private DNManager()
		{
			DNObjectsCollection = new DNObjectsCollection();
		}

		public static DNManager getInstance()
		{
			return _instance;
		}

		/// <summary>
		/// A new entry for an object of the type in the assembly (no type when typeName is empty).
		/// </summary>
		public int CreateDNObjectsCollectionEntry(int assemblyHashCode, string typeName, string dnEventsNames)
		{
			Type type = string.IsNullOrEmpty(typeName) ? null : ReflectionServices.GetType(assemblyHashCode, typeName);
			return DNObjectsCollection.CreateEntry(type, dnEventsNames);
		}

		public int DuplicateDNObjectsCollectionEntry(int key)
		{
			int newKey = DNObjectsCollection.CreateEntry(DNObjectsCollection.GetDNType(key));
			DNObjectsCollection.Update(newKey, DNObjectsCollection.GetDNObj(key));
			return newKey;
		}

		public void UpdateDNObject(int key, object value)
		{
			DNObjectsCollection.Update(key, value);
		}

		public DNMemberInfo CreateDNMemberInfo(int key)
		{
			return new DNMemberInfo(DNObjectsCollection.GetDNObj(key));
		}

		public void ClearDNObjectsCollectionEntries(int[] keys, bool removeEvents)
		{
			foreach (int key in keys)
				DNObjectsCollection.Update(key, null);
		}

		public void RemoveDNObjectsCollectionEntry(int key, bool removeEvents)
		{
			DNObjectsCollection.Remove(key);
		}

		public void RemoveDNObjectsCollectionEntries(int[] keys, bool removeEvents)
		{
			foreach (int key in keys)
				DNObjectsCollection.Remove(key);
		}

		public void RemoveDNObjectsCollectionEntries(int[] keys, bool[] removeEvents)
		{
			foreach (int key in keys)
				DNObjectsCollection.Remove(key);
		}
	}

	/// <summary>
	/// Conversions between stored values and .NET objects.
	/// </summary>
	public static class DNConvert
	{
		public static object convertMagicToDotNet(string mgVal, StorageAttribute attr, Type type)
		{
			if (mgVal == null || type == null)
				return mgVal;
			if (type == typeof(bool))
				return mgVal == "1";
			return Convert.ChangeType(mgVal, Nullable.GetUnderlyingType(type) ?? type, CultureInfo.InvariantCulture);
		}

		public static string convertDotNetToMagic(object value, StorageAttribute attr)
		{
			if (value == null)
				return null;
			if (value is bool)
				return (bool)value ? "1" : "0";
			return Convert.ToString(value, CultureInfo.InvariantCulture);
		}

		public static StorageAttribute getDefaultMagicTypeForDotNetType(Type type)
		{
			if (type == typeof(bool))
				return StorageAttribute.BOOLEAN;
			if (type == typeof(string) || type == typeof(char))
				return StorageAttribute.UNICODE;
			if (type.IsPrimitive || type == typeof(decimal))
				return StorageAttribute.NUMERIC;
			return StorageAttribute.DOTNET;
		}
	}
}

namespace com.torrimex.unipaas.util
{
	/// <summary>
	/// Reflection over the assemblies the application uses; an assembly is known by the hash code
	/// of its name.
	/// </summary>
	public static class ReflectionServices
	{
		private static readonly Dictionary<int, Assembly> _assemblies = new Dictionary<int, Assembly>();
		private const BindingFlags AllMembers = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.IgnoreCase;

		public static int GetHashCode(string assemblyName)
		{
			return assemblyName.ToLowerInvariant().GetHashCode();
		}

		/// <summary>
		/// Loads the assembly from its bytes, or by its name or path when there are none; returns
		/// its hash code.
		/// </summary>
		public static int AddAssembly(string assemblyName, byte[] assemblyContents, bool isGuiThreadExecution)
		{
			Assembly assembly;
			if (assemblyContents != null && assemblyContents.Length > 0)
				assembly = Assembly.Load(assemblyContents);
			else if (File.Exists(assemblyName))
				assembly = Assembly.LoadFrom(assemblyName);
			else
				assembly = Assembly.Load(assemblyName);
			return AddAssembly(assemblyName, assembly);
		}

		public static int AddAssembly(string assemblyName, Assembly assembly)
		{
			int hashCode = GetHashCode(assemblyName);
			lock (_assemblies)
				_assemblies[hashCode] = assembly;
			return hashCode;
		}

		public static bool ContainsAssembly(string assemblyName)
		{
			lock (_assemblies)
				return _assemblies.ContainsKey(GetHashCode(assemblyName));
		}

		public static void RemoveAssembly(int hashCode)
		{
			lock (_assemblies)
				_assemblies.Remove(hashCode);
		}

		/// <summary>
		/// The type in the assembly with the hash code, else in any loaded assembly; null when
		/// there is none.
		/// </summary>
		public static Type GetType(int assemblyHashCode, string typeName)
		{
			Assembly assembly;
			lock (_assemblies)
				_assemblies.TryGetValue(assemblyHashCode, out assembly);
			Type type = assembly != null ? assembly.GetType(typeName, false, true) : null;
			if (type == null)
				type = Type.GetType(typeName, false, true);
			if (type == null)
			{
				foreach (Assembly loaded in AppDomain.CurrentDomain.GetAssemblies())
				{
					type = loaded.GetType(typeName, false, true);
					if (type != null)
						break;
				}
			}
			return type;
		}

		public static Type GetType(object obj)
		{
			return obj == null ? null : obj.GetType();
		}

		public static Type GetType(ParameterInfo parameterInfo)
		{
			return parameterInfo.ParameterType;
		}

		/// <summary>
		/// The type of a field or property, the return type of a method, or the type itself.
		/// </summary>
		public static Type GetType(MemberInfo memberInfo)
		{
			if (memberInfo is FieldInfo)
				return ((FieldInfo)memberInfo).FieldType;
			if (memberInfo is PropertyInfo)
				return ((PropertyInfo)memberInfo).PropertyType;
			if (memberInfo is MethodInfo)
				return ((MethodInfo)memberInfo).ReturnType;
			return memberInfo as Type;
		}

		public static MemberInfo GetMemeberInfo(Type type, string memberName)
		{
			return GetMemeberInfo(type, memberName, false);
		}

		/// <summary>
		/// The first member of the name (case ignored); null when there is none.
		/// </summary>
		public static MemberInfo GetMemeberInfo(Type type, string memberName, bool isStatic)
		{
			if (type == null)
				return null;
			MemberInfo[] members = type.GetMember(memberName, AllMembers);
			return members.Length > 0 ? members[0] : null;
		}

		/// <summary>
		/// The method (or ".ctor") of the name taking the parameter types.
		/// </summary>
		public static MethodBase GetMethodInfo(Type type, string methodName, Type[] parameterTypes, bool isStatic)
		{
			if (methodName == ".ctor")
				return type.GetConstructor(parameterTypes);
			return type.GetMethod(methodName, AllMembers, null, parameterTypes, null);
		}

		public static ParameterInfo[] GetParameters(MethodBase methodBase)
		{
			return methodBase.GetParameters();
		}

		public static object CreateInstance(Type type)
		{
			return type == null ? null : Activator.CreateInstance(type);
		}

		public static object CreateInstance(Type type, ConstructorInfo constructor, object[] args)
		{
			if (constructor != null)
				return constructor.Invoke(args != null && args.Length == 0 && constructor.GetParameters().Length == 0 ? null : args);
			return Activator.CreateInstance(type);
		}

		public static object InvokeMethod(MethodInfo methodInfo, object obj, object[] parameters, bool isStatic)
		{
			try
			{
				return methodInfo.Invoke(isStatic ? null : obj, parameters);
			}
			catch (TargetInvocationException ex)
			{
				throw ex.InnerException ?? ex;
			}
		}

		public static object InvokeSnippetMethod(int assemblyHashCode, MethodInfo methodInfo, object[] parameters)
		{
			return InvokeMethod(methodInfo, null, parameters, true);
		}

		public static void SetPropertyValue(PropertyInfo propertyInfo, object obj, object[] index, object value)
		{
			propertyInfo.SetValue(obj, ConvertTo(value, propertyInfo.PropertyType), index);
		}

		public static void SetFieldValue(FieldInfo fieldInfo, object obj, object value)
		{
			fieldInfo.SetValue(obj, ConvertTo(value, fieldInfo.FieldType));
		}

		public static bool IsAssignableFrom(Type type1, Type type2)
		{
			return type1 != null && type2 != null && type1.IsAssignableFrom(type2);
		}

		/// <summary>
		/// A string for a member of another simple type is converted to it.
		/// </summary>
		private static object ConvertTo(object value, Type type)
		{
			if (value is string && type != typeof(string) && type != typeof(object) && (type.IsPrimitive || type == typeof(decimal) || type == typeof(DateTime)))
				return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
			return value;
		}
	}
}

namespace com.torrimex.unipaas.dotnet
{
	/// <summary>
	/// Loads the assemblies listed by the core: each "assembly" element names one (name, and
	/// path when it is not in the probing path); one already loaded is skipped.
	/// </summary>
	public class AssembliesSaxHandler : com.torrimex.util.Xml.MgSAXHandlerInterface
	{
		public void startElement(string elementName, System.Collections.Specialized.NameValueCollection attributes)
		{
			if (elementName != "assembly")
				return;
			string name = attributes["name"];
			string path = attributes["path"];
			if (string.IsNullOrEmpty(name) || ReflectionServices.ContainsAssembly(name))
				return;
			Assembly assembly = !string.IsNullOrEmpty(path) && File.Exists(path) ? Assembly.LoadFrom(path) : Assembly.Load(name);
			ReflectionServices.AddAssembly(name, assembly);
		}

		public void endElement(string elementName, string elementValue)
		{
		}
	}
}
