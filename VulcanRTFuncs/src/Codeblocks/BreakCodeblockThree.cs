#pragma warning disable 1591 

namespace Codeblocks
{
    /// <summary>
    /// Evaluating this block calls Functions._Break with the first argument alone and returns its
    /// result. Later arguments have no effect.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    internal sealed class BreakCodeblockThree : Vulcan.Codeblock
    {
        Vulcan.__Usual CallBreak(Vulcan.__Usual o)
        {
            return VulcanRTFuncs.Functions._Break(o);
        }

        public override Vulcan.__Usual Eval(params Vulcan.__Usual[] a)
        {
            BreakCodeblockThree self = this;
            Vulcan.__Usual result = self.CallBreak((Vulcan.__Usual)Vulcan.Codeblock._BlockArg(a, 0)); return (Vulcan.__Usual)result;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        internal BreakCodeblockThree() : base(1)
        {
        }
    }
}
