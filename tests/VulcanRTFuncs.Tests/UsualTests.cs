/*
 * Tests the __Usual variant type with xUnit: its default is NIL, arithmetic picks a result kind
 * from its operands, dates shift by whole days, and comparisons between different kinds are false.
 * The second test changes the global SetExact mode and restores it in finally.
 */
using Vulcan;
using Vulcan.Runtime;
using Xunit;
using F = VulcanRTFuncs.Functions;

public class UsualTests
{
    [Fact]
    public void UsualValuesConvertCalculateAndCompare()
    {
        __Usual nil = default(__Usual);
        Assert.True(nil.IsNil);
        Assert.True(nil == __Usual._NIL);
        Assert.False(nil == (__Usual)0);

        __Usual sum = (__Usual)3 + (__Usual)4;
        Assert.True(sum.IsLong);
        Assert.Equal(7, (int)sum);
        // An integer plus a fraction gives a float, so 1 + 0.5 yields 1.5.
        __Usual mixed = (__Usual)1 + (__Usual)0.5;
        Assert.True(mixed.IsFloat);
        Assert.Equal(1.5, (double)mixed);
        Assert.Equal("ab", (string)((__Usual)"a" + (__Usual)"b"));

        __VODate d = F.SToD("20240228");
        // 2024 is a leap year, so two days after 28 February lands on 1 March.
        __Usual next = (__Usual)d + (__Usual)2;
        Assert.True(next.IsDate);
        Assert.Equal("20240301", F.DToS((__VODate)next));
        Assert.Equal(2, (int)(next - (__Usual)d));

        Assert.True((__Usual)2 < (__Usual)3);
        Assert.True((__Usual)"B" > (__Usual)"A");
        Assert.False((__Usual)"abc" == (__Usual)"ab");
        Assert.False((__Usual)1 == (__Usual)"1");
    }

    [Fact]
    public void InexactEqualsFollowsSetExact()
    {
        // SetExact returns the prior mode, which is kept for the restore.
        bool old = F.SetExact(false);
        try {
            // With exact off, a right operand that is a prefix of the left matches, even an empty
            // one, but not the reverse.
            Assert.True(__Usual.__InexactEquals("abc", "ab"));
            Assert.True(__Usual.__InexactEquals("abc", ""));
            Assert.False(__Usual.__InexactEquals("ab", "abc"));
            F.SetExact(true);
            Assert.False(__Usual.__InexactEquals("abc", "ab"));
            // Even with exact on, trailing blanks on the left still compare equal.
            Assert.True(__Usual.__InexactEquals("ab  ", "ab"));
            Assert.False(__Usual.__InexactEquals(__Usual._NIL, new __Array()));
        }
        finally {
            F.SetExact(old);
        }
    }
}
