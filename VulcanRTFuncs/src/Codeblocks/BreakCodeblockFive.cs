#pragma warning disable 1591 

namespace Codeblocks
{
    /// <summary>
    /// The first argument reaches Functions._Break unchanged, and its result is returned from Eval.
    /// All arguments beyond the first are ignored.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    internal sealed class BreakCodeblockFive : Vulcan.Codeblock
    {
        Vulcan.__Usual CallBreak(Vulcan.__Usual o)
        {
            return VulcanRTFuncs.Functions._Break(o);
        }

        public override Vulcan.__Usual Eval(params Vulcan.__Usual[] a)
        {
            BreakCodeblockFive self = this;
            Vulcan.__Usual result = self.CallBreak((Vulcan.__Usual)Vulcan.Codeblock._BlockArg(a, 0)); return (Vulcan.__Usual)result;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        internal BreakCodeblockFive() : base(1)
        {
        }
    }
}
