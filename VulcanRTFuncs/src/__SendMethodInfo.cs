/*
 * Pairs a reflected method with its lClipper flag; the constructor leaves oDelegate null.
 */
using vr = Vulcan.Runtime;
using System.Reflection;

internal class __SendMethodInfo
{
    public MethodInfo oMethodInfo;
    public bool lClipper;
	public object oDelegate;

    public __SendMethodInfo(MethodInfo _oMethodInfo, bool _lClipper)
	{
		this.oMethodInfo = _oMethodInfo;
		this.lClipper = _lClipper;
    }
}
