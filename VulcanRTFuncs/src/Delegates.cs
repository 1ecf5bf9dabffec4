using System;
using Vulcan;

/// <summary>Reads a field or property of o late bound; the result is wrapped by retType.</summary>
public delegate __Usual __IVarGetDelegate(object o, Type retType);

/// <summary>Calls a method of o late bound with the arguments as one array.</summary>
public delegate __Usual __SendClipConvDelegate(object o, __Usual[] args, Type retType);

/// <summary>Calls a parameterless method of o late bound.</summary>
public delegate __Usual __SendAsUsualDelegate(object o);

/// <summary>Scope of the name-matching codeblocks: the name they compare with.</summary>
internal sealed class NameMatchScope
{
    public string cName;
}

/// <summary>Scope of the field-name codeblock: the field name it compares with.</summary>
internal sealed class FieldNameScope
{
    public string cName;
}

/// <summary>
/// Header in front of every MemAlloc block; the allocation starts with it and the caller's
/// pointer follows it. dwSize is the size the caller asked for.
/// </summary>
internal struct MemBlockStart
{
    public uint dwSize;
}
