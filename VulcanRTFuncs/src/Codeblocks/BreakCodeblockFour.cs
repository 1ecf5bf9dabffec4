#pragma warning disable 1591 

namespace Codeblocks
{
    /// <summary>
    /// Eval forwards its first argument to Functions._Break and returns that call's result. Any
    /// arguments after the first are ignored.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    internal sealed class BreakCodeblockFour : Vulcan.Codeblock
    {
        Vulcan.__Usual CallBreak(Vulcan.__Usual o)
        {
            return VulcanRTFuncs.Functions._Break(o);
        }

        public override Vulcan.__Usual Eval(params Vulcan.__Usual[] a)
        {
            BreakCodeblockFour self = this;
            Vulcan.__Usual result = self.CallBreak((Vulcan.__Usual)Vulcan.Codeblock._BlockArg(a, 0)); return (Vulcan.__Usual)result;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        internal BreakCodeblockFour() : base(1)
        {
        }
    }
}
