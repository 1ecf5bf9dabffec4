using System;
using System.Reflection;

namespace Vulcan.Runtime
{
    /// <summary>A block that can be evaluated with plain object arguments.</summary>
    public interface ICodeblock
    {
        object EvalBlock(params object[] args);

        int PCount();
    }

    /// <summary>
    /// The macro compiler, loaded at run time by State.MacroCompiler from the assembly named
    /// "VulcanMacroCompiler". isCodeblock tells whether the text was a codeblock literal.
    /// </summary>
    public interface IMacroCompiler
    {
        ICodeblock Compile(string macro, bool voCompatibleSyntax, Module module, ref bool isCodeblock);
    }

    /// <summary>A compile error of the macro compiler; numbers above 2799 are unknown references.</summary>
    [Serializable]
    public class MacroCompilerException : Exception
    {
        public int ErrorNumber;

        public MacroCompilerException(int errorNumber, string message) : base(message)
        {
            this.ErrorNumber = errorNumber;
        }
    }
}
