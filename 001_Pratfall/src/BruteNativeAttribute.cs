/*
 * Declares attributes that attach native-interop metadata, such as library names, include and lib
 * directories, header paths and function names, to classes, structs, fields, parameters and
 * methods. Each one only stores the values given where it is applied and runs no logic of its own.
 */
using System;

[AttributeUsage(AttributeTargets.Class)]
public sealed class BruteNativeModuleAttribute : Attribute
{
	public string Library;
	public string IncludeDir;
	public string LibDir;
	public string RuntimeDll;
	public string PrereqHeader;
	public string Ps5RuntimeModule;
}

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
public sealed class BruteNativeTypeAttribute : Attribute
{
	public string Name;
	public string Header;
	/// <summary>
	/// Name is the one required argument; Header stays null unless it is set as a named argument.
	/// </summary>
	public BruteNativeTypeAttribute(string name) { Name = name; }
}

[AttributeUsage(AttributeTargets.Field | AttributeTargets.Parameter)]
public sealed class BruteNativeEnumAttribute : Attribute { }

[AttributeUsage(AttributeTargets.Field | AttributeTargets.Parameter)]
public sealed class BruteNativeCStringAttribute : Attribute { }

[AttributeUsage(AttributeTargets.Method)]
public sealed class BruteNativeDataPtrAttribute : Attribute { }

[AttributeUsage(AttributeTargets.Method)]
public sealed class BruteAddressOfAttribute : Attribute { }

[AttributeUsage(AttributeTargets.Method)]
public sealed class BruteNativeDerefAttribute : Attribute { }

/// <summary>
/// With no AttributeUsage, this and the next two attributes take the defaults: any target, once per
/// target, inherited.
/// </summary>
public sealed class BruteNativeAttribute : Attribute { }

public sealed class BruteValueCollectionsAttribute : Attribute
{
}

public sealed class BruteNativeCallAttribute : Attribute
{
	public string Library;
	public string Header;
	public string Function;
	/// <summary>
	/// Function is required; Library and Header stay null unless named.
	/// </summary>
	public BruteNativeCallAttribute(string function) { Function = function; }
}
