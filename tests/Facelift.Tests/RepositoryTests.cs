/*
 * Checks the repository wrapper classes and the ADAM functions against records that Repository.Use
 * loads, one pipe-separated string per record of kind app, module, entity, data or project. Each
 * test loads its own records first, and Dispose calls Repository.Remove so no test sees another's
 * data. Applications are looked up by number. Modules and entities are looked up by rids whose top
 * byte is the number of their application. Ids and Names flatten a result __Array into a comma
 * list so a whole result compares as one string.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Facelift.Wizard;
using Vulcan;
using Xunit;
using A = ADAM.Functions;

public class RepositoryTests : IDisposable
{
    /// <summary>
    /// xUnit makes a new instance for every Fact and disposes it afterwards, so this runs after
    /// each test and clears the records that test loaded.
    /// </summary>
    public void Dispose()
    {
        Repository.Remove();
    }

    /// <summary>
    /// Joins the elements as integers in array order, so the assertions also check order; an empty
    /// array gives "".
    /// </summary>
    private static string Ids(__Array a)
    {
        return string.Join(",", Enumerable.Range(0, a.Count).Select(i => ((int)a.__GetElement(i)).ToString()));
    }

    private static string Names(__Array a)
    {
        // Unwraps each element to a VoRepoEntity and joins the Name values in array order.
        return string.Join(",", Enumerable.Range(0, a.Count).Select(i => ((VoRepoEntity)__Usual.ToObject(a.__GetElement(i))).Name));
    }

    [Fact]
    public void ApplicationsGiveTheirNamesAndOpenOnlyWhenKnown()
    {
        // As the assertions read it, an app record holds id, name, exported name, exe name,
        // expanded exe path and group, then a flag, then a comma list of the ids it uses (empty
        // here).
        Repository.Use("app|7|Demo App|DemoApp|demo.exe|/tmp/demo/demo.exe|Programs|0|");

        var app = new VoRepoApplication(7);
        Assert.Equal("Demo App", app.Name);
        Assert.Equal("DemoApp", app.ExpName);
        Assert.Equal("demo.exe", app.ExeName);
        Assert.Equal("/tmp/demo/demo.exe", app.ExpandedExeName);
        Assert.Equal("Programs", app.GroupName);
        Assert.True(app.Open());
        Assert.True(app.Close());

        // Application 8 has no record: Open returns false and sets a nonzero Error, and Name falls
        // back to "" instead of failing.
        var unknown = new VoRepoApplication(8);
        Assert.False(unknown.Open());
        Assert.NotEqual(0u, unknown.Error);
        Assert.Equal("", unknown.Name);
    }

    [Fact]
    public void VOPPGetUsedAppsWalksLibrariesOnceWithOrWithoutSystemLibraries()
    {
        // The uses lists form a cycle: Main uses Middle, Middle uses System and Base, and Base
        // uses Middle again; only System has the flag set, and it alone uses Deep.
        Repository.Use(
            "app|1|Base|Base|base.dll|base.dll|Libraries|0|3",
            "app|2|System|System|sys.dll|sys.dll|Libraries|1|5",
            "app|3|Middle|Middle|mid.dll|mid.dll|Libraries|0|2,1",
            "app|4|Main|Main|main.exe|main.exe|Programs|0|3",
            "app|5|Deep|Deep|deep.dll|deep.dll|Libraries|0|");

        // Base uses Middle again: each application is listed once and the walk ends.
        Assert.Equal("3,1", Ids(A.VOPPGetUsedApps(4, false)));
        // With system libraries, the walk from 4 lists 3, then Middle's first entry 2, then
        // System's own entry 5, and only then Middle's second entry 1, giving depth-first order
        // 3,2,5,1; without them 2 is skipped, and so is 5, which is reached only through 2.
        Assert.Equal("3,2,5,1", Ids(A.VOPPGetUsedApps(4, true)));
        // Deep uses nothing, so the result is an empty array.
        Assert.Equal("", Ids(A.VOPPGetUsedApps(5, true)));
    }

    [Fact]
    public void ModulesGiveTheirNamesExternFileVisibilityAndApplication()
    {
        // A module record holds rid, name, exported name, extern file name and a visibility flag;
        // no field names the application, which comes from the rid.
        Repository.Use(
            "app|3|Middle|Middle|mid.dll|mid.dll|Libraries|0|",
            "module|0x03000001|Start|StartExp|start.prg|1",
            "module|0x03000002|Hidden|HiddenExp|hidden.prg|0",
            "app|128|High|High|high.dll|high.dll|Libraries|0|",
            "module|0x80000001|Top|Top|top.prg|1");

        var start = new VoRepoModule(0x03000001);
        Assert.Equal("Start", start.Name);
        Assert.Equal("StartExp", start.ExpName);
        Assert.Equal("start.prg", start.ExternName);
        Assert.True(start.Visible);
        // The top byte 0x03 of the rid gives application 3, whose own record then supplies the
        // name.
        Assert.Equal(3, start.Application.ID);
        Assert.Equal("Middle", start.Application.Name);
        Assert.False(new VoRepoModule(0x03000002).Visible);
        // Application 128 sets the top bit of the rid.
        Assert.Equal(128, new VoRepoModule(0x80000001).Application.ID);

        // The rid's application is known but no module record matches, so Name is "", Visible is
        // false and Error is nonzero.
        var unknown = new VoRepoModule(0x03000009);
        Assert.Equal("", unknown.Name);
        Assert.False(unknown.Visible);
        Assert.NotEqual(0u, unknown.Error);
    }

    [Fact]
    public void VOPPGetEntitiesFiltersSortsByNameAndDescribesEntities()
    {
        // An entity record holds its rid, its module's rid, name, type, block type, a further
        // field, visibility and prototype; beta belongs to the other module.
        Repository.Use(
            "module|0x03000001|Start|Start|start.prg|1",
            "module|0x03000002|Other|Other|other.prg|1",
            "entity|0x03000010|0x03000001|zeta|3|17|0|2|FUNCTION zeta() AS VOID",
            "entity|0x03000011|0x03000001|alpha|17|23|0|1|CLASS alpha",
            "entity|0x03000012|0x03000001|hidden|3|21|0|1|METHOD hidden",
            "entity|0x03000013|0x03000001|Mid|0x1FF|77|0|0|",
            "entity|0x03000020|0x03000002|beta|3|17|0|2|FUNCTION beta()");

        var module = new VoRepoModule(0x03000001);
        // VOPPGetEntities calls this one-parameter block with each entity and keeps those for
        // which it returns true, so hidden is dropped.
        __Usual notHidden = (__Usual)(Codeblock)new FuncBlock(1, a => (__Usual)(((VoRepoEntity)__Usual.ToObject(a[0])).Name != "hidden"));

        // beta passes the filter but is left out because its module rid differs.
        __Array sorted = A.VOPPGetEntities(module, notHidden, true);
        // By name without regard to case.
        Assert.Equal("alpha,Mid,zeta", Names(sorted));
        // Unsorted, the entities keep record order.
        Assert.Equal("zeta,alpha,Mid", Names(A.VOPPGetEntities(module, notHidden, false)));
        // A module with no entities yields a zero-length array.
        Assert.Equal(0, A.VOPPGetEntities(new VoRepoModule(0x03000009), notHidden, true).Count);

        var alpha = (VoRepoEntity)__Usual.ToObject(sorted.__GetElement(0));
        var mid = (VoRepoEntity)__Usual.ToObject(sorted.__GetElement(1));
        var zeta = (VoRepoEntity)__Usual.ToObject(sorted.__GetElement(2));
        // A block type without a name prints as "? (n)", so 77 gives "? (77)".
        Assert.Equal(new[] { "Class", "? (77)", "Function" }, new[] { alpha.BlockTypeTxt, mid.BlockTypeTxt, zeta.BlockTypeTxt });
        // A type without a name prints as "? " plus two hex digits: 0x1FF shows as FF.
        Assert.Equal(new[] { "Report", "? FF", "Source" }, new[] { alpha.TypeTxt, mid.TypeTxt, zeta.TypeTxt });
        // Visibility 0 reads Undefined, 1 Module and 2 Exported.
        Assert.Equal(new[] { "Module", "Undefined", "Exported" }, new[] { alpha.VisibilityTxt, mid.VisibilityTxt, zeta.VisibilityTxt });
        Assert.Equal("FUNCTION zeta() AS VOID", zeta.Prototype);
        // An empty prototype field gives "".
        Assert.Equal("", mid.Prototype);
        // The application comes from the entity's own rid, top byte 3, even though no app record
        // is loaded here.
        Assert.Equal(3, zeta.Application.ID);
    }

    [Fact]
    public void EntityDataComesFromItsRecords()
    {
        // A data record holds the owning entity rid, a kind and text whose \n and \t escapes
        // become real newline and tab characters. Kind 7 feeds Source, 6 SourceStatic and 4
        // Custom.
        Repository.Use(
            "entity|0x01000010|0x01000001|Start|3|17|0|2|FUNCTION Start()",
            "entity|0x01000011|0x01000001|Empty|3|17|0|2|FUNCTION Empty()",
            "data|0x01000010|7|FUNCTION Start()\\n? \"Hi\"\\nRETURN",
            "data|0x01000010|6|STATIC FUNCTION Helper()",
            "data|0x01000010|4|key=value\\tx");

        var ent = new VoRepoEntity(0x01000010);
        Assert.Equal("FUNCTION Start()\n? \"Hi\"\nRETURN", ent.Source);
        Assert.Equal("STATIC FUNCTION Helper()", ent.SourceStatic);
        // SourceBinary holds the same text as ASCII bytes.
        Assert.Equal(Encoding.ASCII.GetBytes("FUNCTION Start()\n? \"Hi\"\nRETURN"), ent.SourceBinary);
        Assert.Equal("key=value\tx", ent.Custom);
        Assert.Equal(Encoding.ASCII.GetBytes("key=value\tx"), ent.CustomBinary);

        // An entity without data records gives empty strings and an empty SourceBinary, but
        // CustomBinary is null, so callers must check it for null.
        var empty = new VoRepoEntity(0x01000011);
        Assert.Equal("", empty.Source);
        Assert.Equal("", empty.SourceStatic);
        Assert.Empty(empty.SourceBinary);
        Assert.Equal("", empty.Custom);
        Assert.Null(empty.CustomBinary);
    }

    [Fact]
    public void ProjectNameAndDirectoryComeFromTheEngine()
    {
        // A project record holds the project name, then its directory.
        Repository.Use("project|Demo|/tmp/demo");

        Assert.Equal("Demo", A.VOPPGetCurrentProject());
        Assert.Equal("Demo", A.VOPPPrjName());
        // The name is matched without regard to case, so "demo" finds Demo; any other name gives
        // "".
        Assert.Equal("/tmp/demo", A.VOPPGetProjectDir("demo"));
        Assert.Equal("", A.VOPPGetProjectDir("Other"));

        // A record set with only a comment has no project, and both name functions fall back to
        // "".
        Repository.Use("# no project");
        Assert.Equal("", A.VOPPGetCurrentProject());
        Assert.Equal("", A.VOPPPrjName());
    }

    [Fact]
    public void AtomNamesRoundTrip()
    {
        // Name2AtomName gives a nonzero atom and the same atom each time for the same name;
        // AtomName2Name and EntityAtom2Name both map it back to the text.
        uint atom = A.Name2AtomName("FaceliftTestAtom");
        Assert.NotEqual(0u, atom);
        Assert.Equal(atom, A.Name2AtomName("FaceliftTestAtom"));
        Assert.Equal("FaceliftTestAtom", A.AtomName2Name(atom));
        Assert.Equal("FaceliftTestAtom", A.EntityAtom2Name(atom));
    }
}
