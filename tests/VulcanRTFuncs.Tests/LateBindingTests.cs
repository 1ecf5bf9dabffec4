using Vulcan;
using Vulcan.Internal;
using Xunit;
using F = VulcanRTFuncs.Functions;

// CreateInstance and IsInstanceOf find classes by name in assemblies marked as class libraries.
[assembly: VulcanClassLibrary("LateBindingTests")]

public class Animal
{
    public string Name = "rex";
    public int Legs { get; set; } = 4;
    public string Speak(string s) { return Name + " says " + s; }
}

public class Dog : Animal
{
    [ClipperCallingConvention(new string[] { })]
    public __Usual NoMethod(params __Usual[] a) { return "handled " + a[0].ToString() + " " + a[1].ToString(); }
}

// Two classes of one short name in two namespaces.
namespace NsA { public class Twin { } }
namespace NsB { public class Twin { } }

// Late binding: the runtime calls methods and reads members of a class it knows only by name.
public class LateBindingTests
{
    [Fact]
    public void SendIVarGetAndIsMethod()
    {
        Animal a = new Animal();
        Assert.Equal("rex says hi", (string)F.Send(new __Usual((object)a), "SPEAK", "hi"));
        Assert.Equal("rex", (string)F.IVarGet(a, "name"));
        Assert.Equal(4, (int)F.IVarGet(a, "Legs"));
        Assert.True(F.IsMethod(a, "speak"));
        Assert.False(F.IsMethod(a, "Name"));
    }

    [Fact]
    public void CreateInstanceClassNameAndIsInstanceOf()
    {
        object d = F.CreateInstance("dog");
        Assert.IsType<Dog>(d);
        Assert.Equal("DOG", F.ClassName(d));
        Assert.True(F.IsInstanceOf(d, "Animal"));
        Assert.False(F.IsInstanceOf(new Animal(), "Dog"));
        Assert.IsType<NsA.Twin>(F.CreateInstance("NsA.Twin"));
        Assert.IsType<NsB.Twin>(F.CreateInstance("NsB.Twin"));
    }

    [Fact]
    public void SendOfAMissingMethodCallsNoMethod()
    {
        Assert.Equal("handled BARK 7", (string)F.Send(new __Usual((object)new Dog()), "Bark", 7));
        Assert.Equal("BARK", F.NoMethod());
    }
}
