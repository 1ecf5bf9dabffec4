using Vulcan;
using Xunit;

// The OLE wrapper around a plain .NET object (Mono has no COM).
public class OleTests
{
    public class Counter
    {
        public int Count { get; set; }
        public string Greet(string who, int n) { return "hi " + who + " x" + n; }
    }

    [Fact]
    public void PropertyReadWriteAndMethodCall()
    {
        Counter c = new Counter { Count = 2 };
        OleAutoObject o = new OleAutoObject(c);
        Assert.Equal(2, (int)o.NoIVarGet("count"));
        o.NoIvarPut("COUNT", 5);
        Assert.Equal(5, c.Count);
        Assert.Equal("hi bob x3", (string)o.NoMethod("Greet", "bob", 3));
    }
}
