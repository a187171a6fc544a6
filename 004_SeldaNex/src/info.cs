/*
 * Reflection-backed data classes that describe types, members, signatures, designer-visible
 * properties and compiled assemblies, shaped for XmlSerializer. Constructors take a MemberInfo,
 * ParameterInfo, PropertyDescriptor or MagicType and copy the needed facts into public fields.
 * Most flags pair with an XSpecified property whose getter derives from the value and whose setter
 * is empty, so XmlSerializer writes a flag only when it is set and ignores it on reading. Category
 * holds unserialized BrowsableProperty lists and numbers them after sorting.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Linq;
using System.Text;
using System.Xml.Serialization;


namespace SeldaNex
{

[XmlInclude(typeof(ElementInfo))]
public class ElementInfo
{
	[XmlAttribute] public string name;
	/// <summary>
	/// Filled by casting MemberTypes, so it carries the same numeric values.
	/// </summary>
	[XmlAttribute] public ElementTypes elementType;
	[XmlAttribute] public bool isEnum;
	[XmlAttribute] public bool isEnumItem;
	[XmlAttribute] public bool isInterface;
	[XmlAttribute] public bool isValueType;

	/// <summary>
	/// Each XSpecified getter tells XmlSerializer whether to write field X; with false the
	/// attribute is left out, so false flags never appear in the XML.
	/// </summary>
	[XmlIgnore] public bool isEnumSpecified { get { return this.isEnum; } set {} }
	[XmlIgnore] public bool isEnumItemSpecified { get { return this.isEnumItem; } set {} }
	[XmlIgnore] public bool isInterfaceSpecified { get { return this.isInterface; } set {} }
	[XmlIgnore] public bool isValueTypeSpecified { get { return this.isValueType; } set {} }

	public ElementInfo()
	{
	}

	public ElementInfo(string name, ElementTypes elementType)
	{
		this.name = name;
		this.elementType = elementType;
	}

	public ElementInfo(MemberInfo m)
	{
		this.name = m.Name;
		// The cast keeps the MemberTypes number unchanged, which is what the ElementTypes.Property
		// comparisons in ElementDetailedInfo rely on.
		this.elementType = (ElementTypes)m.MemberType;
		
		if (m.MemberType == MemberTypes.TypeInfo || m.MemberType == MemberTypes.NestedType)
		{
			Type t = (Type)m;
			this.isValueType = t.IsValueType;
			this.isEnum = t.IsEnum;
			this.isInterface = t.IsInterface;
		}
		else
		{
			if (m.MemberType == MemberTypes.Field)
			{
				// A field reached through an enum type is recorded as one of that enum's items.
				if (m.ReflectedType.IsEnum)
					this.isEnumItem = true;
			}
		}
	}
}

[XmlInclude(typeof(ElementDetailedInfo))]
public class ElementDetailedInfo:ElementInfo
{
	/// <summary>
	/// int.MaxValue means "not computed": types and events never set it, and hashCodeSpecified then
	/// keeps it out of the XML.
	/// </summary>
	[XmlAttribute] public int hashCode = int.MaxValue;
	[XmlAttribute] public int assemblyHashCode = int.MaxValue;
	[XmlAttribute] public string fullTypeName;
	[XmlAttribute] public bool isStatic;
	[XmlAttribute] public bool isArray;
	[XmlAttribute] public int rank;
	[XmlAttribute] public bool hasIndexer;
	[XmlAttribute] public bool canRead;
	[XmlAttribute] public bool canWrite;
	[XmlAttribute] public bool isReadOnly;
	[XmlAttribute] public bool isAbstract;
	[XmlAttribute] public bool byRef;

	[XmlIgnore] public bool isStaticSpecified { get { return this.isStatic; } set { } }
	[XmlIgnore] public bool isArraySpecified { get { return this.isArray; } set { } }
	/// <summary>
	/// Rank is only set for arrays, so a zero rank is omitted.
	/// </summary>
	[XmlIgnore] public bool rankSpecified { get { return this.rank != 0; } set { } }
	[XmlIgnore] public bool hasIndexerSpecified { get { return this.hasIndexer; } set { } }
	/// <summary>
	/// canRead and canWrite are written for properties only, even when false.
	/// </summary>
	[XmlIgnore] public bool canReadSpecified { get { return this.elementType == ElementTypes.Property; } set { } }
	[XmlIgnore] public bool canWriteSpecified { get { return this.elementType == ElementTypes.Property; } set { } }
	[XmlIgnore] public bool isReadOnlySpecified { get { return this.isReadOnly; } set { } }
	[XmlIgnore] public bool isAbstractSpecified { get { return this.isAbstract; } set { } }
	[XmlIgnore] public bool byRefSpecified { get { return this.byRef; } set { } }
	[XmlIgnore] public bool hashCodeSpecified { get { return this.hashCode != int.MaxValue; } set { } }
	[XmlIgnore] public bool assemblyHashCodeSpecified { get { return this.assemblyHashCode != int.MaxValue; } set { } }

	public ElementDetailedInfo():base()
	{
	}

	public ElementDetailedInfo(string name, ElementTypes elementType, string fullTypeName)
		:base(name, elementType)
	{
		this.fullTypeName = fullTypeName;
	}

	public ElementDetailedInfo(MemberInfo m)
		:base(m)
	{
		switch (m.MemberType)
		{
			case MemberTypes.TypeInfo:
			case MemberTypes.NestedType:
				Type type = (Type)m;
				this.fullTypeName = type.FullName;
				this.byRef = type.IsByRef;

				this.isArray = type.IsArray;
				if(isArray)
					this.rank = type.GetArrayRank();

				this.isAbstract = type.IsAbstract;
				// A type that is both abstract and sealed is how a C# static class appears in
				// metadata.
				if (this.isAbstract && type.IsSealed)
					this.isStatic = true;
				
				this.hasIndexer = SeldaNex.HasIndexer(type);
				
				// Types carry the hash of their assembly's simple name instead of a member hash,
				// matching AssemblyBasicProperties.hashCode for that assembly.
				AssemblyName assemblyName = type.Module.Assembly.GetName();
				this.assemblyHashCode = DotNetUtils.GetHashCode(assemblyName.Name);
				
			break;

			case MemberTypes.Event:
				EventInfo evetInfo = (EventInfo)m;
				this.isStatic = SeldaNex.isMemeberStatic(m);
			break;

			case MemberTypes.Field:
				FieldInfo f = (FieldInfo)m;
				this.fullTypeName = f.FieldType.FullName;
				this.isReadOnly = f.IsInitOnly | f.IsLiteral;
				this.isStatic = f.IsStatic;
				this.hashCode = DotNetUtils.GetHashCode(f);
				break;

			case MemberTypes.Constructor:
				ConstructorInfo c = (ConstructorInfo)m;
				// For constructors the type name is that of the reflected type, since a
				// constructor has no return type.
				this.fullTypeName = c.ReflectedType.FullName;
				this.isStatic = c.IsStatic;
				this.isAbstract = c.IsAbstract;
				this.hashCode = DotNetUtils.GetHashCode(c);
				break;

			case MemberTypes.Method:
				MethodInfo method = (MethodInfo)m;
				// For methods the type name is the return type, taken from ReturnParameter.
				this.fullTypeName = method.ReturnParameter.ParameterType.FullName;
				this.isStatic = method.IsStatic;
				this.isAbstract = method.IsAbstract;
				this.hashCode = DotNetUtils.GetHashCode(method);
				break;

			case MemberTypes.Property:
				PropertyInfo prop = (PropertyInfo)m;
				this.fullTypeName = prop.PropertyType.FullName;
				// GetGetMethod(false) returns only a public accessor, so a property with a
				// non-public getter reads as not readable; the setter check works the same way.
				this.canRead = prop.CanRead && prop.GetGetMethod(false) != null;
				this.canWrite = prop.CanWrite && prop.GetSetMethod(false) != null;
				this.isStatic = SeldaNex.isMemeberStatic(m);
				this.hashCode = DotNetUtils.GetHashCode(prop);
				break;
		}
	}
}

[XmlInclude(typeof(RetVal))]
public class RetVal
{
	[XmlAttribute] public string displayTypeName;

	public RetVal()
	{

	}

	public RetVal(System.Type retType)
	{
		this.displayTypeName = SeldaNex.FullName2DisplayName(retType.FullName);
	}
}

[XmlInclude(typeof(Parameter))]
public class Parameter
{
	[XmlAttribute] public string name;
	[XmlAttribute] public string displayTypeName;
	[XmlAttribute] public bool isOut;
	[XmlAttribute] public bool isByRef;
	[XmlAttribute] public bool isParams;

	[XmlIgnore] public bool isOutSpecified { get { return this.isOut; } set { } }
	[XmlIgnore] public bool isByRefSpecified { get { return this.isByRef; } set { } }
	[XmlIgnore] public bool isParamsSpecified { get { return this.isParams; } set { } }

	public Parameter()
	{

	}

	public Parameter(	ParameterInfo param, bool isLast)
	{
		this.name = param.Name;
		this.displayTypeName = SeldaNex.FullName2DisplayName(param.ParameterType.FullName);
		// Out parameters also have a by-ref type, so isByRef is set only for non-out by-ref
		// parameters and the two flags never both hold.
		this.isOut = (param.Attributes & ParameterAttributes.Out) != 0;
		if(!this.isOut)
			this.isByRef = param.ParameterType.IsByRef;
		// Only the last parameter is checked because a params array can only be the final
		// parameter.
		if(isLast)
			this.isParams = DotNetUtils.IsParams(param);
	}
}

[XmlInclude(typeof(Signature))]
public class Signature
{
	[XmlAttribute] public string name;
	public List<Parameter> Parameters;
	public RetVal Retval;
	public string DeclaringType;
	public string Desciption;


	public Signature()
	{

	}


	public Signature(string name, ParameterInfo[] parameters, RetVal retval, string declaringType)
	{
		this.name = name;
		this.Parameters = new List<Parameter>();
		
		// A null parameter array leaves an empty list rather than a null one.
		if (parameters != null)
		{
			addParameters(parameters);
		}
		this.Retval = retval;
		this.DeclaringType = declaringType;
	}

	/// <summary>
	/// Requires Parameters to be non-null, which the default constructor does not ensure. Example:
	/// three parameters give n=3, and only j=2 is passed isLast=true.
	/// </summary>
	internal void addParameters(ParameterInfo[] parameters)
	{
		for (int n=parameters.Length, j=0; j<n; j++)
		{
			this.Parameters.Add(new Parameter(parameters[j], j == n-1));
		}
	}

}


[XmlInclude(typeof(BrowsableData))]
public class BrowsableData
{
	public List<Category> CategoriesList;
	public List<BrowsableProperty> BrowsablePropertiesList;

	public BrowsableData()
	{

	}
}


[XmlInclude(typeof(Category))]
public class Category
{
	[XmlAttribute] public string name;
	/// <summary>
	/// Internal members are skipped by XmlSerializer, so idx, the property list and Count never
	/// reach the XML.
	/// </summary>
	internal int idx;
	private List<BrowsableProperty> propertyList = new List<BrowsableProperty>();
	internal int Count {
		get { return this.propertyList.Count; }
		set { }
	}

	public Category()
	{

	}

	public Category(string categoryName)
	{
		this.name = categoryName;
	}

	internal void Add(BrowsableProperty p)
	{
		this.propertyList.Add(p);
	}

	/// <summary>
	/// idx must be set before calling, because each property copies it as categoryIdx. Example:
	/// three properties end up with indexInCategory 0, 1 and 2 in name order.
	/// </summary>
	internal void SortProperties()
	{
		this.propertyList.Sort(SeldaNex.CompareByName);
		for (int i=0; i<this.propertyList.Count; i++)
		{
			this.propertyList[i].categoryIdx = this.idx;
			this.propertyList[i].indexInCategory = i;
		}
	}
}



[XmlInclude(typeof(BrowsableProperty))]
public class BrowsableProperty
{

	[XmlAttribute] public string displayName;
	[XmlAttribute] public int id;
	[XmlAttribute] public string description;
	[XmlAttribute] public string category;
	[XmlAttribute] public int categoryIdx;
	[XmlAttribute] public int indexInCategory;

	[XmlAttribute] public string name;
	[XmlAttribute] public string typeName;
	[XmlAttribute] public char storageAttr;
	[XmlAttribute] public string picture;
	[XmlAttribute] public string defaultValue;
	[XmlAttribute] public bool isReadOnly;
	[XmlAttribute] public bool isEnum;
	[XmlAttribute] public int optionsCount;
	[XmlAttribute] public string enumNames;
	[XmlAttribute] public string enumValues;
	[XmlAttribute] public int hashCode;

	[XmlIgnore] public bool isReadOnlySpecified {
		get { return this.isReadOnly; }
		set { }
	}

	[XmlIgnore] public bool isEnumSpecified {
		get { return this.isEnum; }
		set { }
	}

	[XmlIgnore] public bool optionsCountSpecified {
		get { return this.isEnum; }
		set { }
	}

	[XmlIgnore] public bool enumNamesSpecified {
		get { return this.isEnum; }
		set { }
	}

	[XmlIgnore] public bool enumValuesSpecified {
		get { return this.isEnum; }
		set { }
	}

	public BrowsableProperty()
	{

	}

	public BrowsableProperty(System.ComponentModel.PropertyDescriptor prop, object instance)
	{
		PropertyInfo pi = null;
		try
		{
			// GetProperty throws AmbiguousMatchException when several public properties share the
			// name; the fallback then takes the first candidate found.
			pi = prop.ComponentType.GetProperty(prop.Name);
		}catch(System.Reflection.AmbiguousMatchException ){
			pi = (PropertyInfo)DotNetUtils.GetPotentialMemeberInfos(prop.ComponentType, prop.Name, BindingFlags.Public | BindingFlags.Instance, true)[0];
		}

		if (!pi.CanWrite)
			this.isReadOnly = true;
		this.displayName = prop.DisplayName;
		this.description = prop.Description;
		// The description gains a new line with the property's type in parentheses; '+' in nested
		// type names becomes '.', so "Outer+Inner" shows as "(Outer.Inner) ".
		this.description += System.Environment.NewLine + "(" + pi.PropertyType.FullName.Replace('+', '.') + ") ";
		this.category = prop.Category;
		this.name = prop.Name;
		// The id is derived from the hash of the property name through SeldaNex.GetPropertyId.
		this.id = SeldaNex.GetPropertyId(DotNetUtils.GetHashCode(this.name));
		Type t = prop.PropertyType;

		this.typeName = t.FullName;
		this.storageAttr = MagicType.getMagicStorage(t);
		this.picture = MagicType.getPicture(t);
		this.isEnum = t.IsEnum;

		object value = null;
		// The default value is the instance's current value as text; for enums setEnumsData
		// overwrites it with the numeric value.
		value = prop.GetValue(instance);
		if (value != null)
			this.defaultValue = value.ToString();
			
		if (this.isEnum)
			setEnumsData(t, value);
		
		this.hashCode = DotNetUtils.GetHashCode(pi);
	}

	/// <summary>
	/// Builds parallel comma-separated lists of distinct values and their names. The (int) unboxing
	/// expects an enum whose underlying type is int. When several names share a value, the first
	/// one in GetValues order is kept.
	/// </summary>
	void setEnumsData(Type type, object val)
	{
		Dictionary<int, string> md = new Dictionary<int, string>();
		Array ar = Enum.GetNames(type);
		Array av = Enum.GetValues(type);
		
		for (int i=0; i<av.Length; i++)
		{
			int v = (int)av.GetValue(i);
			if (!md.ContainsKey(v))
			{
				md.Add(v, (string)ar.GetValue(i));
			}
		}

		List<int> sortedKeys = new List<int>(md.Keys);
		// Enum.GetValues orders by unsigned magnitude, so negatives come last; sorting as signed
		// ints puts them first. Example: values 0, 1, -1 become "-1,0,1".
		sortedKeys.Sort();

		StringBuilder valuesSb = new StringBuilder();
		StringBuilder namesSb = new StringBuilder();	

		string name;
		for(int i=0; i<sortedKeys.Count; i++)
		{	
			valuesSb.Append(sortedKeys[i]);
			md.TryGetValue(sortedKeys[i], out name);
			namesSb.Append(name);
			// No trailing comma: an enum Low=0, High=5 gives enumValues "0,5", enumNames
			// "Low,High" and optionsCount 2.
			if (i < sortedKeys.Count - 1)
			{
				valuesSb.Append(',');
				namesSb.Append(',');
			}
		}

		this.optionsCount = sortedKeys.Count;
		this.enumNames = namesSb.ToString();
		this.enumValues = valuesSb.ToString();
		this.defaultValue = ((int)val).ToString();
	}
}

[XmlInclude(typeof(BrowsableProperty))]
public class CompiledAssembyProperties
{
	public bool isGuiThreadExecution;
	public string assembly;
	/// <summary>
	/// Internal, so the success flag is not serialized.
	/// </summary>
	internal bool success = true;
	public List<int> referencedAssemblies = new List<int>();
	public List<string> compileErrors = new List<string>();
	public List<string> compileWarnings = new List<string>();


	public CompiledAssembyProperties()
	{

	}
}

public class MagicTypeDesciption
{
	public StorageAttr storageAttr;
	public bool byRef;	
	public StorageAttr cellStorageAttr;
	public int rank;
	public string DotNetTypeName;

	[XmlIgnore] public bool byRefSpecified { get { return this.byRef; } set { } }
	/// <summary>
	/// Cell storage and rank are only written for vector types, whose rank is above zero.
	/// </summary>
	[XmlIgnore] public bool cellStorageAttrSpecified { get { return this.rank > 0; } set { } }
	[XmlIgnore] public bool rankSpecified { get { return this.rank > 0; } set { } }
	[XmlIgnore] public bool DotNetTypeNameSpecified { get { return !string.IsNullOrEmpty(this.DotNetTypeName); } set { } }

	public MagicTypeDesciption()
	{

	}

	internal MagicTypeDesciption(MagicType mt)
	{
		this.storageAttr = mt.StorageAttr;
		this.byRef = mt.byRef;
		// A vector describes its cell type; the .NET type name is kept only when that cell, or a
		// non-vector type itself, is a DotNetType.
		if (mt is VectorType)
		{
			VectorType vt = (VectorType)mt;
			this.rank = vt.rank;
			this.cellStorageAttr = vt.cellType.StorageAttr;

			if (vt.cellType is DotNetType)
			{
				this.DotNetTypeName = ((DotNetType)vt.cellType).type.FullName;
			}
		}
		else
			if (mt is DotNetType)
			{
				this.DotNetTypeName = ((DotNetType)mt).type.FullName;
			}


	}
}



public class ParametersSiganture
{
	public List<MagicTypeDesciption> list;

	public ParametersSiganture()
	{

	}
}


}
