#pragma warning disable 1591 

namespace Codeblocks
{
    /// <summary>
    /// The default FOR or WHILE condition: a block that always returns true. Any arguments given
    /// to Eval are ignored.
    /// </summary>
    internal sealed class TrueBlock : Vulcan.Codeblock
    {
        public override Vulcan.__Usual Eval(params Vulcan.__Usual[] a)
        {
            return true;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        internal TrueBlock() : base(0)
        {
        }
    }
}
