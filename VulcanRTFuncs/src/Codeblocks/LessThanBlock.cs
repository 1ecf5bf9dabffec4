/*
 * Codeblock over two arrays: Eval passes arguments 0 and 1 to IsLess, which compares their
 * zero-based first elements with the __Usual less-than operator.
 */
using System.Runtime.InteropServices;
namespace Codeblocks
{
    using Vulcan;

    internal sealed class LessThanBlock : Codeblock
    {
        private __Usual IsLess(__Usual x, __Usual y)
        {
            return ((__Array)x).__GetElement(0) < ((__Array)y).__GetElement(0);
        }

        public override __Usual Eval(params __Usual[] a)
        {
            return this.IsLess(_BlockArg(a, 0), _BlockArg(a, 1));
        }

        internal LessThanBlock() : base(2)
        {
        }
    }

}
