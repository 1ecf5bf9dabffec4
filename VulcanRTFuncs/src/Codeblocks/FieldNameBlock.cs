/*
 * A one-parameter codeblock that tests a field row against the name held by the FieldNameScope it
 * was built with. Eval reads only the first argument and passes it to Matches.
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

internal sealed class FieldNameBlock : Codeblock
{
	/// <summary>
	/// cName is read from this scope on every evaluation, not copied at construction.
	/// </summary>
	private FieldNameScope _scope;
	private __Usual Matches(__Usual aField)
	{
		// Matches when the first element of a field row equals the scope's cName.
		return (__Usual)(((__Array)aField).__GetElement(0) == (__Usual)(_scope.cName)); 
	}

	public override __Usual Eval(params  __Usual[]? args)
	{
		return Matches(_BlockArg(args, 0));
	}

	[DebuggerNonUserCode]
	internal FieldNameBlock(FieldNameScope scope) : base(1)
	{
		_scope = scope;
	}
}
#pragma warning restore 1591
}// namespace Codeblocks
