/*
 * Tests numeric formatting and conversion: Str, StrZero and NTrim widths, Val parsing, rounding
 * and Mod signs, Transform pictures and their reversal by Unformat, and the little-endian binary
 * packing functions. The SetDigit, SetDecimal, SetFixed and SetFloatDelta settings are shared
 * state. Any test that changes them saves the old values and restores them in finally, so the
 * default widths the other tests expect hold.
 */
using System;
using System.Text;
using Vulcan;
using Xunit;
using F = VulcanRTFuncs.Functions;

[Collection("Settings")]
public class NumberTests
{
    /// <summary>
    /// Maps each byte to the char with the same code, so BitConverter output becomes the
    /// one-character-per-byte string that Bin2Real4 and Bin2Real8 read.
    /// </summary>
    static string Bytes(byte[] b)
    {
        var sb = new StringBuilder();
        foreach (byte x in b)
            sb.Append((char)x);
        return sb.ToString();
    }

    [Fact]
    public void StrPadsToWidthAndDecimals()
    {
        // The default width is 10 for the integer part plus the decimals: 7 blanks + "123.46" = 13
        // = 10 + 1 + 2.
        Assert.Equal("       123.46", F.Str(123.456));
        Assert.Equal("       123", F.Str(123));
        Assert.Equal("  123.46", F.Str(123.456, 8));
        Assert.Equal("  123.46", F.Str(123.456, 8, 2));
        Assert.Equal("   12", F.Str(12, 5));
        Assert.Equal(" 12.0", F.Str(12, 5, 1));
        // 2.5 with no decimals rounds half away from zero, to 3.
        Assert.Equal("  3", F.Str(2.5, 3, 0));
        // A number too wide for its width fills the whole width with asterisks.
        Assert.Equal("***", F.Str(123456, 3));
        Assert.Equal("***", F.Str(3.14, 3, 2));
        Assert.Equal("*****", F.Str(123456.7, 5, 2));
        // A width and decimals of -1 give the trimmed text with the default 2 decimals.
        Assert.Equal("1.50", F.Str(1.5, -1, -1));
        Assert.Equal("", F.Str());
        Assert.Throws<Error>(() => F.Str("a"));
    }

    [Fact]
    public void StrFollowsDigitDecimalAndFixedSettings()
    {
        int digits = F.SetDigit();
        uint decimals = F.SetDecimal();
        bool fix = F.SetFixed();
        try
        {
            F.SetDigit(5);
            F.SetDecimal(3);
            Assert.Equal("   12", F.Str(12));
            // With SetDigit(5) and SetDecimal(3) the width is 5 + 1 + 3 = 9: four blanks and
            // "1.500".
            Assert.Equal("    1.500", F.Str(1.5));
            Assert.Equal("  12.000", F.Str(12, 8, -1));
            Assert.Equal("*****", F.Str(123456));
            var one = new __VOFloat(1.234, 0, 1);
            // NTrim uses the float's own decimal count, 1, unless SetFixed is on; then it uses
            // SetDecimal's 3.
            Assert.Equal("1.2", F.NTrim(one));
            F.SetFixed(true);
            Assert.Equal("1.234", F.NTrim(one));
        }
        finally
        {
            F.SetDigit(digits);
            F.SetDecimal(decimals);
            F.SetFixed(fix);
        }
    }

    [Fact]
    public void StrZeroAndNTrim()
    {
        Assert.Equal("00012", F.StrZero(12, 5));
        // The minus sign takes one place of the width, so -12 in 5 places is "-0012".
        Assert.Equal("-0012", F.StrZero(-12, 5));
        Assert.Equal("001.50", F.StrZero(1.5, 6, 2));
        Assert.Equal("0000000012", F.StrZero(12));
        Assert.Equal("12", F.NTrim(12));
        Assert.Equal("-7", F.NTrim(-7));
        Assert.Equal("1.50", F.NTrim(1.5));
    }

    [Fact]
    public void ValReadsLeadingNumber()
    {
        // A number written without a point comes back as an integer.
        Assert.True(F.Val("12").IsInteger);
        Assert.Equal(12, (int)F.Val("12"));
        Assert.Equal(12.5, (double)F.Val(" 12.50"));
        // Leading blanks are skipped and reading stops at the first character that can't continue
        // the number; text with no number gives 0.
        Assert.Equal(-3.25, (double)F.Val("-3.25x"));
        Assert.Equal(0, (int)F.Val("abc"));
        Assert.Equal(0, (int)F.Val(""));
        // The 0x prefix reads hexadecimal: 1F = 31.
        Assert.Equal(31L, (long)F.Val("0x1F"));
    }

    [Fact]
    public void RoundIntegerModAbs()
    {
        Assert.Equal(3, (int)F.Round(2.5, 0));
        Assert.Equal(-3, (int)F.Round(-2.5, 0));
        Assert.Equal(1.24, (double)F.Round(1.235, 2));
        Assert.Equal(-1.3, (double)F.Round(-1.25, 1));
        // Negative decimals round to the left of the point: 1250 to hundreds gives 1300, half away
        // from zero.
        Assert.Equal(1300, (int)F.Round(1250, -2));
        Assert.Equal(2, (int)F.Integer(2.7));
        Assert.Equal(-2, (int)F.Integer(-2.7));
        Assert.Equal(1, (int)F.Mod(7, 3));
        // The result takes the divisor's sign: -7 = 3 * (-3) + 2 gives 2, and 7 = -3 * (-3) - 2
        // gives -2.
        Assert.Equal(2, (int)F.Mod(-7, 3));
        Assert.Equal(-2, (int)F.Mod(7, -3));
        Assert.Equal(-1, (int)F.Mod(-7, -3));
        Assert.Equal(0, (int)F.Mod(-6, 3));
        Assert.Equal(0.5, (double)F.Mod(-7.5, 2));
        // A zero divisor returns the dividend unchanged.
        Assert.Equal(7, (int)F.Mod(7, 0));
        Assert.Equal(3, (int)F.Abs(-3));
        Assert.Equal(3.5, (double)F.Abs(-3.5));
        Assert.Equal(Math.PI / 4, F.ACot(1.0), 12);
    }

    [Fact]
    public void FloatsCompareWithoutBinaryNoise()
    {
        // With the delta at zero the equality below cannot come from a configured tolerance.
        __VOFloat oldDelta = F.SetFloatDelta(0.0);
        try
        {
            // 0.1 + 0.2 differs from 0.3 only by binary noise: equal, and neither is less.
            Assert.True(new __VOFloat(0.3, 0, 1) == new __VOFloat(0.1 + 0.2, 0, 1));
            Assert.False(new __VOFloat(0.3, 0, 1) < new __VOFloat(0.1 + 0.2, 0, 1));
        }
        finally
        {
            F.SetFloatDelta(oldDelta);
        }
    }

    [Fact]
    public void TransformNumbers()
    {
        Assert.Equal("1,234.50", F.Transform(1234.5, "9,999.99"));
        Assert.Equal("  -12.50", F.Transform(-12.5, "9,999.99"));
        // On overflow each digit place becomes an asterisk, while the comma and point stay.
        Assert.Equal("*,***.**", F.Transform(12345.5, "9,999.99"));
        Assert.Equal(" 12", F.Transform(12, "999"));
        // Leading places written as $ are filled with $ instead of blanks.
        Assert.Equal("$$12", F.Transform(12, "$$$9"));
        Assert.Equal("   ", F.Transform(0, "@Z 999"));
        // @( puts the parentheses at the ends of the width, @) puts them next to the digits.
        Assert.Equal("( 5)", F.Transform(-5, "@( 999"));
        Assert.Equal(" (5)", F.Transform(-5, "@) 999"));
        // @C appends " CR" only to positive values and @X appends " DB" only to negative ones.
        Assert.Equal("  5 CR", F.Transform(5, "@C 999"));
        Assert.Equal(" -5", F.Transform(-5, "@C 999"));
        Assert.Equal(" -5 DB", F.Transform(-5, "@X 999"));
        Assert.Equal("5  ", F.Transform(5, "@B 999"));
        // @E swaps the roles of comma and point.
        Assert.Equal("1.234,50", F.Transform(1234.5, "@E 9,999.99"));
        Assert.Equal("        12", F.Transform(12, ""));
        // Ten digits fit the default mask, past the 32-bit range.
        Assert.Equal("9876543210.00", F.Transform(9876543210.0, ""));
    }

    [Fact]
    public void TransformTextAndLogic()
    {
        Assert.Equal("Abc", F.Transform("abc", "!XX"));
        Assert.Equal("ABC", F.Transform("abc", "@! XXX"));
        Assert.Equal("ab  ", F.Transform("ab", "XXXX"));
        Assert.Equal("12-34", F.Transform("1234", "@R 99-99"));
        // Without @R a literal in the mask takes a character's place: the third character is
        // dropped and the last place stays blank.
        Assert.Equal("12-4 ", F.Transform("1234", "99-99"));
        Assert.Equal("AB-12", F.Transform("ab12", "@R! XX-XX"));
        // A logical value with an empty picture shows T or F; @Y shows Y or N.
        Assert.Equal("T", F.Transform(true, ""));
        Assert.Equal("Y", F.Transform(true, "@Y"));
        Assert.Equal("T- ", F.Transform(true, "@R L-L"));
        Assert.Equal("", F.Transform(__Usual._NIL, "999"));
    }

    [Fact]
    public void UnformatUndoesTransform()
    {
        // Unformat strips the picture's commas, signs and literals to recover the value, and the
        // last argument names the result type.
        Assert.Equal(1234.5, (double)F.Unformat("1,234.50", "9,999.99", "N"));
        Assert.Equal(-1234.5, (double)F.Unformat("-1,234.50", "9,999.99", "N"));
        Assert.Equal(-5, (int)F.Unformat(F.Transform(-5, "@( 999"), "@( 999", "N"));
        Assert.Equal(5, (int)F.Unformat("  5 CR", "@C 999", "N"));
        Assert.Equal(-5, (int)F.Unformat(" -5 DB", "@X 999", "N"));
        Assert.Equal("1234", (string)F.Unformat("12-34", "@R 99-99", "C"));
        Assert.True((bool)F.Unformat("Y", "Y", "L"));
        Assert.False((bool)F.Unformat("N", "@Y", "L"));
    }

    [Fact]
    public void BinaryConversionsRoundTrip()
    {
        // L2Bin writes the low byte first: 0x01020304 becomes 04 03 02 01.
        Assert.Equal("\u0004\u0003\u0002\u0001", F.L2Bin(0x01020304));
        Assert.Equal(-123456, F.Bin2L(F.L2Bin(-123456)));
        // 200 is 0xC8, followed by three zero bytes.
        Assert.Equal("\u00C8\0\0\0", F.DW2Bin(200));
        Assert.Equal(4000000000u, F.Bin2DW(F.DW2Bin(4000000000u)));
        __VODate d = F.ConDate(2024, 3, 5);
        // Date2Bin stores a day number as a 4-byte long; for 2024-03-05 it is 2460375.
        Assert.Equal(2460375, F.Bin2L(F.Date2Bin(d)));
        Assert.Equal("20240305", F.DToS(F.Bin2Date(F.Date2Bin(d))));
        Assert.True(F.Bin2Logic(F.Logic2Bin(true)));
        Assert.False(F.Bin2Logic(F.Logic2Bin(false)));
        Assert.Equal((ushort)65534, F.Bin2W("\u00FE\u00FF"));
        // Bytes FE FF read low byte first are 0xFFFE: 65534 unsigned, -2 signed; 01 02 is 0x0201 =
        // 513.
        Assert.Equal((short)-2, F.Bin2I("\u00FE\u00FF"));
        Assert.Equal((short)513, F.Bin2I("\u0001\u0002"));
        Assert.Equal(-0.1f, F.Bin2Real4(Bytes(BitConverter.GetBytes(-0.1f))));
        Assert.Equal(1234.5678, F.Bin2Real8(Bytes(BitConverter.GetBytes(1234.5678))));
    }
}
