internal static class Program
{
    private static int Main()
    {
        Module1.Initialize();
        return 0;
    }
}
