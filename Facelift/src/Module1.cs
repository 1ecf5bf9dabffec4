/*
 * Startup hook that forwards to ADAM.Functions.RunInitializers, whose body is empty.
 */
using System.Security;

internal class Module1
{
    public static void RunInitProcs()
    {
        ADAM.Functions.RunInitializers();
    }
}
