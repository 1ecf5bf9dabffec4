/*
 * A codeblock taking one argument: Eval passes its first argument to
 * VulcanRTFuncs.Functions._Break and returns whatever that call returns.
 */
#pragma warning disable 1591 

namespace Codeblocks
{
    internal sealed class BreakBlock : Vulcan.Codeblock
    {
        Vulcan.__Usual CallBreak(Vulcan.__Usual o)
        {
            return VulcanRTFuncs.Functions._Break(o);
        }

        public override Vulcan.__Usual Eval(params Vulcan.__Usual[] a)
        {
            // _BlockArg reads slot 0 of the argument array; the base constructor's 1 sets the
            // block's parameter count.
            return CallBreak(_BlockArg(a, 0));
        }

        [System.Diagnostics.DebuggerNonUserCode]
        internal BreakBlock() : base(1)
        {
        }
    }
}
