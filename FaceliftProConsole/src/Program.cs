/*
 * Lets the test assembly see internals; Main calls Module1.Initialize, then always returns 0.
 */
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("FaceliftProConsole.Tests")]
internal static class Program
{
    private static int Main()
    {
        Module1.Initialize();
        return 0;
    }
}
