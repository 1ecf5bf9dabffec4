/*
 * Wraps DefError as a one-argument codeblock: Eval takes argument 0, converts it to an Error and
 * returns what DefError returns.
 */
using System.Runtime.InteropServices;
namespace Codeblocks
{
    using Vulcan;

    internal sealed class DefErrorBlock : Codeblock
    {
        private __Usual CallDefError(__Usual e)
        {
            return VulcanRTFuncs.Functions.DefError((Error)__Usual.ToObject(e));
        }

        public override __Usual Eval(params __Usual[] a)
        {
            return this.CallDefError(_BlockArg(a, 0));
        }

        internal DefErrorBlock() : base(1)
        {
        }
    }

}
