using System;

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
internal class __IVarGetInfo
{
	public __IVarGetDelegate oDelegate;
	public Type oRetType;
}
