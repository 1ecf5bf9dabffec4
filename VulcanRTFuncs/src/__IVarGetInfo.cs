/*
 * Pairs an __IVarGetDelegate with a Type; two public fields and no logic.
 */
using System;

internal class __IVarGetInfo
{
	public __IVarGetDelegate oDelegate;
	public Type oRetType;
}
