/*
 * Compiles and runs text expressions through the runtime's macro functions. Evaluate runs an
 * expression at once, MCompile turns text into a Codeblock, MExec runs that block, and Type
 * reports a result type letter without raising an error. A syntax error passed to Evaluate must
 * surface as an Error with the argument code.
 */
using Vulcan;
using Xunit;
using F = VulcanRTFuncs.Functions;

// The runtime's macro functions through the macro compiler stand-in (stubs/MacroCompiler).
public class MacroCompilerTests
{
    [Fact]
    public void EvaluateCallsFunctionsAndOperators()
    {
        Assert.Equal("ABc", (string)F.Evaluate("Upper('ab') + \"c\""));
        // Len("hello") * 3 + 2 = 5 * 3 + 2 = 17.
        Assert.Equal(17, (int)F.Evaluate("Len(\"hello\") * 3 + 2"));
        Assert.True((bool)F.Evaluate("'bc' $ 'abcd' .AND. IIF(1 > 2, .F., .T.)"));
    }

    [Fact]
    public void MCompileBlockEvaluatedWithTwoArguments()
    {
        Codeblock cb = F.MCompile("{|a, b| a * 10 + b}");
        // PCount counts the declared parameters a and b; Eval(4, 2) gives 4 * 10 + 2 = 42.
        Assert.Equal(2, cb.PCount());
        Assert.Equal(42, (int)cb.Eval(4, 2));
    }

    [Fact]
    public void TypeOfValidAndFailingExpression()
    {
        Assert.Equal("N", F.Type("1 + 2"));
        Assert.Equal("C", F.Type("SubStr('hello', 2, 3)"));
        // A parse failure gives "UE", while a call to an unknown function parses and gives only
        // "U".
        Assert.Equal("UE", F.Type("1 +"));
        Assert.Equal("U", F.Type("NoSuchFunction()"));
    }

    [Fact]
    public void MExecEvaluatesAnExpressionAndReturnsABlock()
    {
        Assert.Equal(3, (int)F.MExec(F.MCompile("1 + 2")));
        // MExec of a compiled block literal returns the block itself rather than running it.
        Assert.True(F.MExec(F.MCompile("{|| 1 + 2}")).IsCodeBlock);
    }

    [Fact]
    public void EvaluateOfABadExpressionRaisesAnArgumentError()
    {
        Error e = Assert.Throws<Error>(() => F.Evaluate("(1 + "));
        Assert.Equal(ErrorCode.Base_Argument, e.GenCode);
        Assert.Contains("syntax error", e.Description);
    }
}
