/*
 * Checks the console program and its helper types. Main must set up the runtime state and return
 * zero. ControlMapping translates control names without regard to case, and LayoutBox reports an
 * overlap when the other box's top-left corner falls inside it. HexConverter turns hex text into
 * bytes.
 */
using System.Collections;
using FaceliftProConsole;
using Vulcan.Runtime;
using Xunit;
using F = VulcanRTFuncs.Functions;

public class ConsoleTests
{
    [Fact]
    public void MainInitialisesTheRuntimeAndReturnsZero()
    {
        // International is global runtime state, so it is saved here and restored in finally;
        // setting CLIPPER first shows that Main is what changes it.
        string old = F.SetInternational("CLIPPER");
        try
        {
            // Main is invoked through reflection with no arguments, and its return value comes
            // back boxed.
            object rc = typeof(Module1).Assembly.EntryPoint.Invoke(null, null);
            Assert.Equal(0, rc);
            Assert.Same(typeof(Module1).Module, State.AppModule);
            Assert.False(State.CompilerOptionVO11);
            // The runtime's INIT procedure.
            Assert.Equal("WINDOWS", State.International);
        }
        finally
        {
            F.SetInternational(old);
        }
    }

    [Fact]
    public void ControlMappingMatchesIgnoringCaseElseGivesDefaults()
    {
        var map = new ControlMapping();
        map.Mappings.Add(new ArrayList { "Edit", "SingleLineEdit", "sle" });
        // The first row that matches wins, so this EDIT row is never used.
        map.Mappings.Add(new ArrayList { "EDIT", "Shadowed", "x" });

        Assert.Equal("sle", map.TranslatePrefix("eDIT"));
        Assert.Equal("SingleLineEdit", map.TranslateClass("edit", "Win"));
        // With no matching row, the prefix defaults to "_".
        Assert.Equal("_", map.TranslatePrefix("Button"));
        // Only the exact gui name "VO" gets "TextBox".
        Assert.Equal("TextBox", map.TranslateClass("Button", "VO"));
        // The class defaults to "Control" unless the gui name is exactly VO.
        Assert.Equal("Control", map.TranslateClass("Button", "vo"));
    }

    [Fact]
    public void LayoutBoxOverlapsWhenTheOtherTopLeftIsInside()
    {
        var box = new LayoutBox { Left = 10, Top = 20, Right = 110, Bottom = 70 };
        Assert.Equal(100, box.GetWidth());
        Assert.Equal(50, box.GetHeight());

        Assert.True(box.Overlaps(new LayoutBox { Left = 30, Top = 40, Right = 60, Bottom = 50 }));
        // Touching at a single corner counts, because the other box's top-left equals this box's
        // bottom-right.
        Assert.True(box.Overlaps(new LayoutBox { Left = 110, Top = 70, Right = 200, Bottom = 90 }));
        Assert.False(box.Overlaps(new LayoutBox { Left = 111, Top = 40, Right = 130, Bottom = 50 }));
        Assert.False(box.Overlaps(new LayoutBox { Left = 30, Top = 71, Right = 60, Bottom = 90 }));
        Assert.False(box.Overlaps(box));
    }

    [Fact]
    public void HexStringToBytesReadsPairsAndDropsAnOddLastCharacter()
    {
        Assert.Equal(new byte[] { 0x00, 0x1F, 0xAB, 0xFF }, HexConverter.HexStringToBytes("001Fabff"));
        // Pairs are read from the left, and the lone trailing c of "abc" is dropped.
        Assert.Equal(new byte[] { 0xAB }, HexConverter.HexStringToBytes("abc"));
        // Both empty and null input give null rather than an empty array.
        Assert.Null(HexConverter.HexStringToBytes(""));
        Assert.Null(HexConverter.HexStringToBytes(null));
    }
}
