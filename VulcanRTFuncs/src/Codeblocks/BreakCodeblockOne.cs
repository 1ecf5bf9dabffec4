#pragma warning disable 1591 

namespace Codeblocks
{
    /// <summary>
    /// Hands the first argument given to Eval to Functions._Break and returns its result. Any
    /// further arguments are ignored.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    internal sealed class BreakCodeblockOne : Vulcan.Codeblock
    {
        Vulcan.__Usual CallBreak(Vulcan.__Usual o)
        {
            return VulcanRTFuncs.Functions._Break(o);
        }

        public override Vulcan.__Usual Eval(params Vulcan.__Usual[] a)
        {
            BreakCodeblockOne self = this;
            Vulcan.__Usual result = self.CallBreak((Vulcan.__Usual)Vulcan.Codeblock._BlockArg(a, 0)); return (Vulcan.__Usual)result;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        internal BreakCodeblockOne() : base(1)
        {
        }
    }
}
