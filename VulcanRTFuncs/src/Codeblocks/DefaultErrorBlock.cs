#pragma warning disable 1591 

namespace Codeblocks
{
    /// <summary>
    /// Code block that hands its first argument to Functions.DefError as an Error and returns the
    /// result. Any further arguments are ignored.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    internal sealed class DefaultErrorBlock : Vulcan.Codeblock
    {
        Vulcan.__Usual CallDefError(Vulcan.__Usual e)
        {
            // The usual must hold an Error object, because any other object fails this cast.
            return (Vulcan.__Usual)VulcanRTFuncs.Functions.DefError((Vulcan.Error)Vulcan.__Usual.ToObject(e));
        }

        public override Vulcan.__Usual Eval(params Vulcan.__Usual[] a)
        {
            DefaultErrorBlock self = this;
            Vulcan.__Usual result = self.CallDefError((Vulcan.__Usual)Vulcan.Codeblock._BlockArg(a, 0)); return (Vulcan.__Usual)result;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        internal DefaultErrorBlock() : base(1)
        {
        }
    }
}
