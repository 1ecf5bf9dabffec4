using System;

namespace Vulcan.Internal
{
    /// <summary>
    /// Marks a method or constructor that takes its arguments as one params __Usual[] array.
    /// Late binding tests for it with IsDefined.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor, AllowMultiple = false)]
    public sealed class ClipperCallingConventionAttribute : Attribute
    {
        public ClipperCallingConventionAttribute(string[] parameterNames)
        {
        }
    }

    /// <summary>Documents the language type of a parameter passed as a plain .NET type.</summary>
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue, AllowMultiple = false)]
    public sealed class ActualTypeAttribute : Attribute
    {
        public ActualTypeAttribute(Type value)
        {
        }
    }

    /// <summary>Declared native size and alignment of a structure.</summary>
    [AttributeUsage(AttributeTargets.Struct, AllowMultiple = false)]
    public sealed class VOStructAttribute : Attribute
    {
        public VOStructAttribute(int size, int align)
        {
        }
    }

    /// <summary>
    /// Default of an omitted argument: Flag 0 literal Value, 1 NIL, 2 date (Value = ticks),
    /// 3 symbol (Value = name), 4 psz (Value = text).
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter, AllowMultiple = false)]
    public sealed class DefaultParameterValueAttribute : Attribute
    {
        private readonly object _value;
        private readonly int _flag;

        public DefaultParameterValueAttribute(object value, int flag)
        {
            this._value = value;
            this._flag = flag;
        }

        public object Value { get { return this._value; } }

        public int Flag { get { return this._flag; } }
    }

    /// <summary>Marks an assembly built by the language compiler (tested by VulcanLoadLibrary).</summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
    public sealed class VulcanCompilerVersionAttribute : Attribute
    {
        public VulcanCompilerVersionAttribute(string version)
        {
        }
    }

    /// <summary>Marks a class library; globalClassName names the type holding its global functions.</summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
    public sealed class VulcanClassLibraryAttribute : Attribute
    {
        public readonly string globalClassName;

        public VulcanClassLibraryAttribute(string globalClassName)
        {
            this.globalClassName = globalClassName;
        }
    }

    /// <summary>A protected field marked with this counts as an instance variable for late-bound access.</summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public sealed class IsVOInstanceAttribute : Attribute
    {
    }

    /// <summary>Marks a function that is not available in the compact framework.</summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public sealed class CFUnavailableAttribute : Attribute
    {
    }
}

namespace Vulcan
{
    /// <summary>Namespace tried in front of a bare class name when a class is looked up by name.</summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
    public sealed class VulcanImplicitNamespaceAttribute : Attribute
    {
        private readonly string _namespace;

        public VulcanImplicitNamespaceAttribute(string ns)
        {
            this._namespace = ns;
        }

        public string Namespace { get { return this._namespace; } }
    }
}
