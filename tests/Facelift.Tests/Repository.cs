using System;
using System.IO;
using Vulcan;

/// <summary>Writes a small repository file for the native stand-in and points FACELIFT_REPOSITORY at it.</summary>
internal static class Repository
{
    private static string path;

    public static void Use(params string[] lines)
    {
        Remove();
        path = Path.Combine(Path.GetTempPath(), "facelift-" + Guid.NewGuid().ToString("N") + ".txt");
        File.WriteAllLines(path, lines);
        Environment.SetEnvironmentVariable("FACELIFT_REPOSITORY", path);
    }

    /// <summary>Deletes the file and clears the variable: the repository is empty again.</summary>
    public static void Remove()
    {
        Environment.SetEnvironmentVariable("FACELIFT_REPOSITORY", null);
        if (path != null)
            File.Delete(path);
        path = null;
    }
}

internal sealed class FuncBlock : Codeblock
{
    private readonly Func<__Usual[], __Usual> body;
    public FuncBlock(int pCount, Func<__Usual[], __Usual> body) : base(pCount) { this.body = body; }
    public override __Usual Eval(params __Usual[] args) { return body(args); }
}
