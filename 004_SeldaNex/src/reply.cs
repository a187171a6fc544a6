/*
 * Serializable reply types: a Result with code and optional text, a Reply pairing any data object
 * with that Result, and assembly descriptions that list, identify and detail loaded assemblies.
 */
using System.Xml.Serialization;

namespace SeldaNex
{
[XmlInclude(typeof(Result))]
public class Result
{
	[XmlAttribute] public ResultCode code;
	[XmlAttribute] public string description;

	public Result()
	{

	}

	public Result(ResultCode code)
	{
		this.code = code;
	}

	public Result(ResultCode code, string description)
	{
		this.code = code;
		this.description = description;
	}
}

[XmlInclude(typeof(Reply))]
public class Reply
{
	public object data;
	/// <summary>
	/// Starts with a default Result, so a reply always has one even when no code is set.
	/// </summary>
	public Result result = new Result();
}

[XmlInclude(typeof(AssemblyDetails))]
public class AssemblyDetails : System.IComparable<AssemblyDetails>
{
	[XmlAttribute] public string name;
	[XmlAttribute] public string version;
	[XmlAttribute] public string path;
	public AssemblyDetails()
	{

	}

	/// <summary>
	/// Orders by name only, so sorting a list of these gives alphabetical order; equal names
	/// compare as equal.
	/// </summary>
	public int CompareTo(AssemblyDetails other)
	{
		return this.name.CompareTo(other.name);
	}
}

[XmlInclude(typeof(AssemblyBasicProperties))]
public class AssemblyBasicProperties
{
	public string name;
	public string fullName;
	public int hashCode;
	public bool isGuiThreadExecution;
	
	public AssemblyBasicProperties()
	{

	}

	public AssemblyBasicProperties(System.Reflection.AssemblyName assemblyName, bool isGuiThreadExecution)
	{
		this.name = assemblyName.Name;
		this.fullName = assemblyName.FullName;
		// Hashes the simple name, the same input ElementDetailedInfo uses for assemblyHashCode, so
		// the two values can be matched.
		this.hashCode = DotNetUtils.GetHashCode(this.name);
		this.isGuiThreadExecution = isGuiThreadExecution;
	}
}

[XmlInclude(typeof(AssemblyProperties))]
public class AssemblyProperties
{
	public string culture; 
	public string description;
	public string identity;
	public string path;
	public string runtimeVersion;
	public bool strongName;
	public string version;

	public AssemblyProperties()
	{

	}
}

}
