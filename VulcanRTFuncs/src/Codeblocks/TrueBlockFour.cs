#pragma warning disable 1591 

namespace Codeblocks
{
    /// <summary>
    /// The default FOR or WHILE condition: a block that always returns true. Any arguments given
    /// to Eval are ignored.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    internal sealed class TrueBlockFour : Vulcan.Codeblock
    {
        public override Vulcan.__Usual Eval(params Vulcan.__Usual[] a)
        {
            return (Vulcan.__Usual)true;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        internal TrueBlockFour() : base(0)
        {
        }
    }
}
