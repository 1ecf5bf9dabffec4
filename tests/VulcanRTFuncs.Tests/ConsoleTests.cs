/*
 * Checks that QOut starts a new line before writing its values and QQOut writes on the current
 * line. Values are separated by blanks, and logicals print as .T. and .F. _accept writes its
 * prompt and then reads one line from Console.In.
 */
using System;
using System.IO;
using Vulcan;
using Xunit;
using F = VulcanRTFuncs.Functions;

// Console output and input, with Console's streams redirected.
[Collection("Settings")]
public class ConsoleTests
{
    [Fact]
    public void QOutQQOutWriteAndAcceptReadsALine()
    {
        TextWriter oldOut = Console.Out;
        TextReader oldIn = Console.In;
        StringWriter output = new StringWriter();
        string line;
        Console.SetOut(output);
        Console.SetIn(new StringReader("hello\nnext\n"));
        try
        {
            F.QOut(new __Usual[] { "a", true, 1 });
            F.QQOut(new __Usual[] { "b", false });
            line = F._accept("Name? ");
        }
        finally
        {
            Console.SetOut(oldOut);
            Console.SetIn(oldIn);
        }
        string nl = Environment.NewLine;
        // The prompt is written without a following newline, and only the first input line comes
        // back, without its terminator.
        Assert.Equal(nl + "a .T. 1b .F." + nl + "Name? ", output.ToString());
        Assert.Equal("hello", line);
    }
}
