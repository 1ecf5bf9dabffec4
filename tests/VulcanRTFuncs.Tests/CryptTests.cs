/*
 * Checks that Crypt and CryptA undo themselves under the same key, keep the length and depend on
 * the key's case. CryptA also writes its result back through its ref argument. Input of 70000
 * characters round-trips too. Crypt4 works in place on raw bytes and leaves one-byte input
 * unchanged.
 */
using Xunit;
using F = VulcanRTFuncs.Functions;

public unsafe class CryptTests
{
    [Fact]
    public void CryptRoundTripsWithTheSameKey()
    {
        string plain = "Hello World";
        string cipher = F.Crypt(plain, "secret");
        Assert.NotEqual(plain, cipher);
        Assert.Equal(plain.Length, cipher.Length);
        Assert.Equal(plain, F.Crypt(cipher, "secret"));
        // Keys that differ only in case give different results.
        Assert.NotEqual(plain, F.Crypt(cipher, "secreT"));
        Assert.Equal("", F.Crypt("", "secret"));

        string s = "Hello";
        string r = F.CryptA(ref s, "key12");
        Assert.Equal(r, s);
        Assert.NotEqual("Hello", s);
        Assert.Equal("Hello", F.CryptA(ref s, "key12"));
    }

    [Fact]
    public void CryptOf64KOrMore()
    {
        string big = new string('x', 70000);
        string cipher = F.Crypt(big, "secret");
        Assert.Equal(big.Length, cipher.Length);
        Assert.Equal(big, F.Crypt(cipher, "secret"));
    }

    [Fact]
    public void Crypt4WorksInPlaceAndSkipsShortInput()
    {
        byte[] data = { 1, 2, 3, 4, 5 };
        byte[] key = { 9, 8, 7, 6 };
        byte[] one = { 42 };
        // The arrays are pinned so Crypt4 can work on them through pointers; their lengths are
        // passed separately.
        fixed (byte* pData = data)
        fixed (byte* pKey = key)
        fixed (byte* pOne = one)
        {
            F.Crypt4(pData, pKey, 5, 4);
            Assert.NotEqual(new byte[] { 1, 2, 3, 4, 5 }, data);
            F.Crypt4(pData, pKey, 5, 4);
            Assert.Equal(new byte[] { 1, 2, 3, 4, 5 }, data);
            F.Crypt4(pOne, pKey, 1, 4);
            Assert.Equal(42, one[0]);
        }
    }
}
