/*
 * Checks symbol and atom conversions, and raw memory blocks handled through unsafe pointers.
 * Symbols are upper-cased while atoms keep their case. Memory from MemAlloc, String2Mem and
 * StringAlloc is released with MemFree, which reports an error code when a block is freed twice.
 * PszString values from String2Psz and Cast2Psz are released with Free.
 */
using Vulcan;
using Xunit;
using F = VulcanRTFuncs.Functions;

public unsafe class SymbolMemoryTests
{
    [Fact]
    public void SymbolsAndAtomsConvertBothWays()
    {
        __Symbol sym = F.String2Symbol("abc");
        // String2Symbol upper-cases its text, so AsSymbol of any casing gives the same symbol.
        Assert.Equal("ABC", F.Symbol2String(sym));
        Assert.True(F.AsSymbol((__Usual)"Abc") == sym);
        Assert.True(F.AsSymbol("abc") == sym);
        Assert.Equal("ABCDE", F.Symbol2String(F.ConcatAtom(sym, F.String2Symbol("de"))));
        // A symbol Find misses is no text.
        Assert.False(__Symbol.Find("NO SUCH SYMBOL") == "abc");

        // Unlike String2Symbol, SysAddAtom keeps the case of its text.
        __Symbol atom = F.SysAddAtom("Hello");
        Assert.Equal("Hello", F.Symbol2String(atom));
        Assert.Equal("Hello", F.Psz2String(F.SysGetAtomName(atom)));
    }

    [Fact]
    public void MemoryBlocksAreZeroedCopiedAndFreedOnce()
    {
        byte* p = (byte*)F.MemAlloc(4);
        // MemAlloc returns a zeroed block.
        Assert.Equal(0, p[0] | p[1] | p[2] | p[3]);
        void* q = F.String2Mem("hey");
        // MemCopy returns the destination pointer.
        Assert.True(F.MemCopy(p, q, 3) == p);
        Assert.Equal("hey", F.Mem2String(p, 3));
        Assert.Equal("he", F.Mem2String(p, 2));
        Assert.Equal((ushort)0, F.MemFree(p));
        // A second free of the same block returns 0xFFFF instead of 0.
        Assert.Equal((ushort)0xFFFF, F.MemFree(p));
        Assert.Equal((ushort)0, F.MemFree(q));
    }

    [Fact]
    public void PszValuesHoldTheirText()
    {
        PszString a = F.StringAlloc("abc");
        Assert.Equal("abc", F.Psz2String(a));
        Assert.Equal(3u, F.PszLen(a));
        Assert.Equal((ushort)0, F.MemFree((void*)a));

        PszString b = F.String2Psz("hello");
        PszString c = F.Cast2Psz("xy");
        Assert.Equal("hello", F.Psz2String(b));
        Assert.Equal(5u, F.PszLen(b));
        Assert.Equal("xy", F.Psz2String(c));
        b.Free();
        c.Free();

        // One byte a character (code page 1252).
        PszString e = F.String2Psz("caf\u00e9");
        // é takes one byte, so the length is 4.
        Assert.Equal(4u, F.PszLen(e));
        Assert.Equal("caf\u00e9", F.Psz2String(e));
        e.Free();
    }
}
