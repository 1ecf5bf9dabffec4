/*
 * Pairs an argument name with a __Usual value so a value can be passed by name, and renders the
 * pair as text.
 */
using System.Runtime.InteropServices;

namespace Vulcan
{
    /// <include file="RTComments.xml" path="Comments/SD/Class[@name='NamedArg']/*" />
    public class NamedArg
    {
        /// <include file="RTComments.xml" path="Comments/SD/Field[@name='NamedArg_ArgName']/*" />
        public string ArgName;
        /// <include file="RTComments.xml" path="Comments/SD/Field[@name='NamedArg_Value']/*" />
        public __Usual Value;

        public NamedArg(string symArgName, __Usual uValue)
        {
            this.ArgName = "";
            this.ArgName = symArgName;
            this.Value = uValue;
        }

        /// <include file="RTComments.xml" path="Comments/SD/Method_Inherited[@name='NamedArg_ToString']/*" />
        public override string ToString()
        {
            string cRet = "";
            try
            {
                // The concatenation runs through __Usual's + operator, which turns Value into
                // text; if that throws, the exception is swallowed and an empty string is
                // returned.
                cRet = (string)((__Usual)("NamedArg{ " + this.ArgName + ": ") + this.Value + (__Usual)" }");
            }
            catch
            {
            }

            return cRet;
        }
    }
}
