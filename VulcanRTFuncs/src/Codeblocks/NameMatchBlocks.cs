/*
 * Three codeblocks, each taking one argument, that test that argument against the cName held by a
 * NameMatchScope. NameMatchBlock compares the argument itself. ArrayFirstNameBlock and
 * ArrayFirstNameCheckBlock treat the argument as an array and compare its first element. Each Eval
 * reads argument 0 through _BlockArg and returns the comparison as a logical __Usual.
 */
namespace Codeblocks
{
using System;
using System.Diagnostics;
using Vulcan;
using Vulcan.Internal;
using Vulcan.Runtime;
	using VulcanRTFuncs;
using System.Runtime.InteropServices;
#pragma warning disable 1591

internal sealed class NameMatchBlock : Codeblock
{
	private NameMatchScope _scope;
	private __Usual Matches(__Usual value)
	{
		return (__Usual)(value == (__Usual)_scope.cName); 
	}

	public override __Usual Eval(params  __Usual[]? args)
	{
		return Matches(_BlockArg(args, 0));
	}

	[DebuggerNonUserCode]
	internal NameMatchBlock(NameMatchScope scope) : base(1)
	{
		_scope = scope;
	}
}

internal sealed class ArrayFirstNameBlock : Codeblock
{
	private NameMatchScope _scope;
	private __Usual Matches(__Usual element)
	{
		// The argument must be an __Array. Element 0 is read by zero-based index and compared with
		// the __Usual == operator against cName, also wrapped as a __Usual.
		return (__Usual)(((__Array)element).__GetElement(0) == (__Usual)_scope.cName); 
	}

	public override __Usual Eval(params  __Usual[]? args)
	{
		return Matches(_BlockArg(args, 0));
	}

	[DebuggerNonUserCode]
	internal ArrayFirstNameBlock(NameMatchScope scope) : base(1)
	{
		_scope = scope;
	}
}

internal sealed class ArrayFirstNameCheckBlock : Codeblock
{
	private NameMatchScope _scope;

	private __Usual Matches(__Usual element)
	{
		return (__Usual)(((__Array)element).__GetElement(0) == (__Usual)_scope.cName); 
	}

	public override __Usual Eval(params  __Usual[]? args)
	{
		return Matches(_BlockArg(args, 0));
	}

	[DebuggerNonUserCode]
	internal ArrayFirstNameCheckBlock(NameMatchScope scope) : base(1)
	{
		_scope = scope;
	}
}
#pragma warning restore 1591
}// namespace Codeblocks
