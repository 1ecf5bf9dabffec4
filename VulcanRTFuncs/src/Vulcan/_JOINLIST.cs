/*
 * Pairs a uiDestSel value with an array of join fields sized at construction; uiCount reports that
 * array's length.
 */
namespace Vulcan;
using System;
using System.Runtime.InteropServices;
using Vulcan.Runtime;

#pragma warning disable 1591
public class _JOINLIST
{
	public uint uiDestSel;
	public _JOINFIELD[] jfldInfo;

	public _JOINLIST(Int32 nFields)
	{
		jfldInfo = new _JOINFIELD[nFields];
	}

	public uint uiCount => (uint) jfldInfo.Length;
}
#pragma warning restore 1591
