/// <summary>
/// How StringDecryptor's static constructor found its caller; one flag is set.
/// </summary>
[System.Flags]
internal enum CallerFlags
{
    Invoke = 1,
    Frame = 2,
    Thread = 4,
    Valid = 8
}
/// <summary>
/// StringDecryptor calls this only after reading its string table, which is absent. The body is
/// the smallest that compiles: it computes nothing and returns 0.
/// </summary>
internal static class AssemblyIntegrity
{
    internal static long ComputeAssemblyChecksum()
    {
        return 0;
    }
}
