/*
 * Defines an abstract code block evaluated with __Usual arguments, and an adapter that runs any
 * ICodeblock through that interface. EvalBlock wraps plain objects into __Usual values before
 * calling Eval. _Codeblock.Eval does the reverse: it unwraps __Usual values into objects, calls
 * the inner block's EvalBlock, and wraps the result back.
 */
using System;
using System.Diagnostics;

using VulcanRt = Vulcan.Runtime;

namespace Vulcan
{
    #region METHODS
    ///<include file="RTComments.xml" path="Comments/SD/Method[@name='__CODEBLOCK']/*" />
    [DebuggerDisplay("{ToString(),nq}", Type = "CODEBLOCK")]
    public abstract class Codeblock :  VulcanRt.ICodeblock
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly int paramCount;

        [DebuggerStepThrough]
        protected Codeblock(int pCount)
        {
            this.paramCount = pCount;
            return;
        }

        [DebuggerStepThrough]
        protected static __Usual _BlockArg(__Usual[] args, int index)
        {
            // Lets a block read parameters it was not given: an index at or past args.Length
            // yields NIL instead of throwing.
            return (index >= args.Length) ? __Usual._NIL : args[index];
        }

        public abstract __Usual Eval(params __Usual[] args);

        public override string ToString()
        {
            // A block with two parameters prints as "{|2| ... }".
            return "{|" + this.paramCount.ToString() + "| ... }";
        }

        internal int NParamCount { get { return this.paramCount; } }

        public virtual int PCount()
        {
            return this.paramCount;
        }

        public virtual object EvalBlock(params object[] args)
        {
            int nArgs = args.Length;
            __Usual[] uArgs = new __Usual[nArgs];
            for (int i = 1; i <= nArgs; i++)
            {
                uArgs[i - 1] = new __Usual(args[i - 1]);
            }
            return __Usual.ToObject(this.Eval(uArgs));
        }
    }

    [DebuggerDisplay("{cMacro}", Type = "_CODEBLOCK")]
    public partial class _Codeblock : Codeblock
    {
        protected VulcanRt.ICodeblock iInnerBlock;
        protected string cMacro;

        /// <summary>
        /// The parameter count is read from the inner block once for the base field, while PCount
        /// below asks the inner block on every call.
        /// </summary>
        public _Codeblock(VulcanRt.ICodeblock innerBlock, string cMacro) : base(innerBlock.PCount())
        {
            this.iInnerBlock = innerBlock;
            this.cMacro = cMacro;
        }

        public override __Usual Eval(params __Usual[] args)
        {
            int nArgs = args.Length;
            object[] oArgs = new object[nArgs];
            for (int i = 1; i <= nArgs; i++)
            {
                oArgs[i - 1] = __Usual.ToObject(args[i - 1]);
            }
            return new __Usual(this.iInnerBlock.EvalBlock(oArgs));
        }

        public override string ToString()
        {
            // Shows the macro source text instead of the generic {|n| ... } form.
            return this.cMacro;
        }

        public override int PCount()
        {
            return this.iInnerBlock.PCount();
        }
    }
    #endregion
}
