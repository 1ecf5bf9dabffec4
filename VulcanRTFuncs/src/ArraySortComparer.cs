using System;
using Vulcan;
using Vulcan.Internal;
using Vulcan.Runtime;
using System.Runtime.InteropServices;
#pragma warning disable 1591

/// <summary>
/// Implements IComparer to sort array elements according to a codeblock
/// </summary>
[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
internal struct ArraySortComparer : System.Collections.IComparer
{
	private ICodeblock _cb;
	/// <summary>
	/// Build an instance that holds the codeblock.
	/// </summary>
	public ArraySortComparer(ICodeblock cb) { 
		this._cb = cb; 
	}
	/// <summary>
	/// Return 0 if x equals y, -1 if the codeblock returns true for (x, y), otherwise 1
	/// </summary>
	public Int32 Compare(Object? x, Object? y) {
		// Equal objects give 0; otherwise the block decides if x comes first. It must return a
		// logic value or the bool cast throws, and a null x throws.
		return x!.Equals(y) ? 0 : (bool)_cb.EvalBlock(new object[]{x,y})! ? -1 : 1;
	}
}
#pragma warning restore 1591
