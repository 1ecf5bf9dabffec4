// FaceliftHost: the shortest host of Facelift.dll, doing the IDE's part and no more. It loads
// Facelift.dll through VulcanRTFuncs.Functions.VulcanLoadLibrary (which runs its RunInitProcs) and
// calls it only late-bound: reflection for its functions and constructors, the runtime's IVarGet
// and Send for its objects. The repository is served by the native stand-in (stubs/native/vostubs.c)
// from the file named by FACELIFT_REPOSITORY, e.g. sample.repo beside this file. Facelift cannot
// list applications or modules (the IDE knows them), so this host reads their ids from that file.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Vulcan;
using static VulcanRTFuncs.Functions;

internal static class Program
{
    private static Assembly facelift;

    private static object Call(string function, params object[] args) => facelift.GetType("ADAM.Functions").GetMethod(function).Invoke(null, args);
    private static object New(string cls, params object[] args) => Activator.CreateInstance(facelift.GetType("Facelift.Wizard." + cls), args);
    private static string Text(object o, string name) => (string)IVarGet(o, name);
    private static uint Num(string s) => Convert.ToUInt32(s, s.StartsWith("0x") ? 16 : 10);

    // The filter of VOPPGetEntities: every entity.
    private sealed class AllEntities : Codeblock
    {
        public AllEntities() : base(1) { }
        public override __Usual Eval(params __Usual[] args) => true;
    }

    private static void Main()
    {
        facelift = VulcanLoadLibrary(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Facelift.dll"));
        string[][] repo = System.IO.File.ReadAllLines(Environment.GetEnvironmentVariable("FACELIFT_REPOSITORY")).Select(l => l.Split('|')).ToArray();

        string project = (string)Call("VOPPGetCurrentProject", (object)new __Usual[0]);
        Console.WriteLine("Project {0} in {1}", project, Call("VOPPGetProjectDir", project));

        foreach (string[] app in repo.Where(l => l[0] == "app"))
        {
            object oApp = New("VoRepoApplication", (ushort)Num(app[1]));
            __Array used = (__Array)Call("VOPPGetUsedApps", (ushort)Num(app[1]), false);
            string libs = string.Join(", ", Enumerable.Range(0, (int)ALen(used)).Select(i => Text(New("VoRepoApplication", (ushort)used.__GetElement(i)), "Name")));
            Console.WriteLine("Application {0} ({1}, {2}) uses: {3}", Text(oApp, "Name"), Text(oApp, "ExeName"), Text(oApp, "GroupName"), libs == "" ? "-" : libs);
        }

        object withSource = null;
        foreach (string[] mod in repo.Where(l => l[0] == "module"))
        {
            object oModule = New("VoRepoModule", Num(mod[1]));
            Console.WriteLine("Module {0} ({1}):", Text(oModule, "Name"), Text(oModule, "ExternName"));
            __Array entities = (__Array)Call("VOPPGetEntities", oModule, (__Usual)new AllEntities(), true);
            for (int i = 0; i < ALen(entities); i++)
            {
                object e = __Usual.ToObject(entities.__GetElement(i));
                Console.WriteLine("  {0,-17} {1,-9} {2,-7} {3,-9} {4}", Text(e, "Name"), Text(e, "BlockTypeTxt"), Text(e, "TypeTxt"), Text(e, "VisibilityTxt"), Text(e, "Prototype"));
                if (withSource == null && Text(e, "Source") != "")
                    withSource = e;
            }
        }
        Console.WriteLine("Source of {0}:\n{1}", Text(withSource, "Name"), Text(withSource, "Source"));

        object registry = New("VOPPINIRegistry", (object)new __Usual[0]);
        Send(new __Usual(registry), "OpenKey", @"Software\FaceliftHost");
        Send(new __Usual(registry), "SetValue", "LastProject", project);
        Console.WriteLine("{0} [FaceliftHost] LastProject = {1}", Text(registry, "cFile"), (string)Send(new __Usual(registry), "QueryString", "LastProject"));
    }
}
