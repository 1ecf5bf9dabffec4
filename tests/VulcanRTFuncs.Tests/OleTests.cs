using Vulcan;
using Xunit;

// The OLE wrapper around a plain .NET object (Mono has no COM).
public class OleTests
{
    public class Counter
    {
        public int Count { get; set; }
        public string Greet(string who, int n) { return "hi " + who + " x" + n; }
        public int Calls;
        public string Fail(string why) { Calls++; throw new System.InvalidOperationException(why); }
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
        // A method that throws is called once.
        Assert.ThrowsAny<System.Exception>(() => o.NoMethod("Fail", "x"));
        Assert.Equal(1, c.Calls);
    }
}
