#pragma warning disable 1591 

namespace Codeblocks
{
    /// <summary>
    /// Calls Functions._Break with the first argument passed to Eval and returns the result. Extra
    /// arguments are not used.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    internal sealed class BreakCodeblockSix : Vulcan.Codeblock
    {
        Vulcan.__Usual CallBreak(Vulcan.__Usual o)
        {
            return VulcanRTFuncs.Functions._Break(o);
        }

        public override Vulcan.__Usual Eval(params Vulcan.__Usual[] a)
        {
            BreakCodeblockSix self = this;
            Vulcan.__Usual result = self.CallBreak((Vulcan.__Usual)Vulcan.Codeblock._BlockArg(a, 0)); return (Vulcan.__Usual)result;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        internal BreakCodeblockSix() : base(1)
        {
        }
    }
}
