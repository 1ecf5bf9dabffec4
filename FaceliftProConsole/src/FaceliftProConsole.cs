/// <summary>
/// Sets up runtime state when the module loads, creates a per-user data folder, declares Windows
/// profile-file calls, and holds plain window and layout records. SymmetricCipher wraps one
/// System.Security.Cryptography algorithm and keeps its key and IV as KeyMaterial objects sized to
/// that algorithm's legal ranges. It encrypts or decrypts whole byte arrays or streams through a
/// CryptoStream. Many literal strings are fetched at run time by integer id from
/// StringDecryptor.DecodeString, which reads entries from an embedded resource under a lock,
/// unscrambles and optionally decompresses them, and keeps results in its own hash table. LayoutBox
/// stores rectangles and can reparent overlapping children into containers, making their
/// coordinates relative.
/// </summary>
internal class Module1
{
    /// <summary>
    /// Records the module holding NativeMethods as the runtime's application module and turns
    /// option VO11 off before the runtime loads its settings.
    /// </summary>
    internal static void Initialize()
    {
        try
        {
            Vulcan.Runtime.State.AppModule = typeof(NativeMethods).Module;
            Vulcan.Runtime.State.CompilerOptionVO11 = false;
            VulcanRTFuncs.Functions.InitSettingsOnLoad();
        }
        catch (System.Exception ex)
        {
            // The original exception is kept as InnerException, so the real cause is still
            // reachable behind the single message.
            throw new System.Exception("Error when executing code in INIT procedure", ex);
        }
    }
}
public class DataPathBase
{
    public static string DataDirectory;
    public static string DefaultFileName;
    public DataPathBase()
    {
    }
    /// <summary>
    /// Runs once, before first use of any static member of DataPathBase or DataPath. CompanyName
    /// and ProductName come from the entry assembly through Windows Forms, so a roaming folder R,
    /// company C and product P give R\C\P.
    /// </summary>
    static DataPathBase()
    {
        DataDirectory =
            System.IO.Path.Combine(
                System.IO.Path.Combine(
                    System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData),
                    System.Windows.Forms.Application.CompanyName), System.Windows.Forms.Application.ProductName);
        DefaultFileName = StringDecryptor.DecodeString(-1004421482);
        // CreateDirectory does nothing when the folder exists and creates missing parents
        // otherwise, so later writes under DataDirectory need no existence check.
        System.IO.Directory.CreateDirectory(DataDirectory);
    }
}
/// <summary>
/// Adds no state of its own; DataDirectory and DefaultFileName live on DataPathBase and are shared
/// by every instance.
/// </summary>
public sealed class DataPath : DataPathBase
{
    public DataPath()
    {
    }
}
[System.Runtime.CompilerServices.CompilerGlobalScope]
internal sealed class NativeMethods
{
    /// <summary>
    /// Writes key=value under the named section of an INI-style file. It returns false on failure,
    /// and because SetLastError is true, Marshal.GetLastWin32Error then gives the Win32 error code.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("kernel32.dll", EntryPoint = "WritePrivateProfileStringW",
        ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern bool WritePrivateProfileStringW(string section, string key, string value, string fileName);
    /// <summary>
    /// Copies the value of key into returnedString, falling back to defaultValue when the key is
    /// absent, and returns the number of characters copied. The StringBuilder needs a capacity of
    /// at least size characters.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("kernel32.dll", EntryPoint = "GetPrivateProfileStringW",
        ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern uint GetPrivateProfileStringW(string section, string key, string defaultValue, System.Text.StringBuilder returnedString, uint size, string fileName);
    /// <summary>
    /// The private constructor means the class is only a holder for the static extern declarations.
    /// </summary>
    private NativeMethods()
    {
    }
}
public sealed partial class KeyMaterial
{
    /// <summary>
    /// The byte-array constructor stores the caller's array reference without copying it, so later
    /// changes the caller makes to that array show through here.
    /// </summary>
    private byte[] data;
    /// <summary>
    /// These three byte limits are zero after every constructor. SymmetricCipher.SetKey and SetIV
    /// fill them in from the algorithm's legal sizes.
    /// </summary>
    private int maxBytes;
    private int minBytes;
    private int stepBytes;
    /// <summary>
    /// Shared by all instances and set once by the static constructor. Each instance copies it when
    /// constructed, so reassigning it later affects only instances created afterwards.
    /// </summary>
    public static System.Text.Encoding DefaultEncoding;
    public System.Text.Encoding Encoding;
    public KeyMaterial()
    {
        maxBytes = 0;
        minBytes = 0;
        stepBytes = 0;
        Encoding = DefaultEncoding;
    }
    public KeyMaterial(byte[] bytes)
    {
        maxBytes = 0;
        minBytes = 0;
        stepBytes = 0;
        Encoding = DefaultEncoding;
        data = bytes;
    }
    public KeyMaterial(string text)
    {
        maxBytes = 0;
        minBytes = 0;
        stepBytes = 0;
        Encoding = DefaultEncoding;
        SetText(text);
    }
    public KeyMaterial(string text, System.Text.Encoding encoding)
    {
        maxBytes = 0;
        minBytes = 0;
        stepBytes = 0;
        Encoding = DefaultEncoding;
        // The given encoding replaces the default before SetText runs.
        Encoding = encoding;
        SetText(text);
    }
    /// <summary>
    /// Encoding.GetEncoding throws for an unknown name. Because that would happen inside a static
    /// constructor, it would surface as TypeInitializationException on first use of KeyMaterial.
    /// </summary>
    static KeyMaterial()
    {
        DefaultEncoding = System.Text.Encoding.GetEncoding(StringDecryptor.DecodeString(-1004421544));
    }
}
public sealed class WindowLayout
{
    public string Name;
    public string Path;
    public string Caption;
    public string Category;
    public System.Drawing.Point Location;
    public System.Drawing.Size Size;
    public string Tag;
    public string Description;
    public WindowLayout()
    {
    }
}
public sealed class SavedWindow
{
    public string Name;
    public System.Drawing.Point Location;
    public System.Drawing.Size Size;
    public string Title;
    public string Caption;
    /// <summary>
    /// Items is a runtime array whose element types are not fixed by this class.
    /// </summary>
    public Vulcan.__Array Items;
    public SavedWindow()
    {
    }
}
/// <summary>
/// Keeps one algorithm instance plus the current key and IV. Every encrypt or decrypt first copies
/// key and IV into the algorithm through PrepareAlgorithm, so SetKey or SetIV called between
/// operations takes effect on the next one.
/// </summary>
public sealed class SymmetricCipher
{
    private System.Security.Cryptography.SymmetricAlgorithm algorithm;
    private KeyMaterial iv;
    private KeyMaterial key;
    private int bufferSize = 2048;
    private string defaultIV = StringDecryptor.DecodeString(-1004426057);
    /// <summary>
    /// Being private, this constructor forces callers to name an algorithm.
    /// </summary>
    private SymmetricCipher()
    {
    }
    /// <summary>
    /// Any enum value other than the four handled ones leaves algorithm null, so the CreateKey call
    /// below then throws NullReferenceException.
    /// </summary>
    public SymmetricCipher(CipherAlgorithm algorithmType, bool useDefaultIV)
    {
        if (algorithmType == CipherAlgorithm.DES)
        {
            algorithm = new System.Security.Cryptography.DESCryptoServiceProvider();
        }
        else if (algorithmType == CipherAlgorithm.RC2)
        {
            algorithm = new System.Security.Cryptography.RC2CryptoServiceProvider();
        }
        else if (algorithmType == CipherAlgorithm.Rijndael)
        {
            algorithm = new System.Security.Cryptography.RijndaelManaged();
        }
        else if (algorithmType == CipherAlgorithm.TripleDES)
        {
            algorithm = new System.Security.Cryptography.TripleDESCryptoServiceProvider();
        }
        // Starts with a random key so the instance works at once. SetKey then attaches byte-size
        // limits taken from LegalKeySizes.
        SetKey(CreateKey());
        // With the default IV, two instances given the same key produce the same ciphertext for
        // the same input. A random IV must instead be read back with GetIV and supplied again for
        // decryption.
        if (useDefaultIV)
        {
            SetIV(new KeyMaterial(StringDecryptor.DecodeString(-1004426057)));
        }
        else
        {
            SetIV(CreateIV());
        }
    }
    /// <summary>
    /// IV length must equal the block size, so max and min are both BlockSize/8: 8 bytes for DES,
    /// RC2 and TripleDES, and 16 for RijndaelManaged's default 128-bit block. The passed object is
    /// kept by reference and its limits are changed in place.
    /// </summary>
    public void SetIV(KeyMaterial value)
    {
        iv = value;
        iv.SetMaxBytes(algorithm.BlockSize/8);
        iv.SetMinBytes(algorithm.BlockSize/8);
    }
    /// <summary>
    /// allowGenerate is true only for encryption, where a missing key or IV can be replaced with a
    /// fresh random one. Decryption passes false and throws instead, because a newly generated key
    /// could never match data already encrypted.
    /// </summary>
    private void PrepareAlgorithm(bool allowGenerate)
    {
        if (key.IsEmpty())
        {
            if (!allowGenerate)
            {
                throw new System.Security.Cryptography.CryptographicException(StringDecryptor.DecodeString(-1004426073));
            }
            key = CreateKey();
        }
        if (iv == null)
        {
            if (!allowGenerate)
            {
                throw new System.Security.Cryptography.CryptographicException(StringDecryptor.DecodeString(-1004425985));
            }
            iv = CreateIV();
        }
        // The SymmetricAlgorithm Key and IV setters reject lengths the algorithm does not accept
        // by throwing CryptographicException.
        algorithm.Key = key.GetBytes();
        algorithm.IV = iv.GetBytes();
    }
    public KeyMaterial GetKey()
    {
        return key;
    }
    /// <summary>
    /// Every failure yields null rather than an exception: a missing key, a wrong key or IV, and
    /// bad padding all do. Callers therefore have to test the result for null.
    /// </summary>
    public KeyMaterial DecryptBytes(KeyMaterial cipherText)
    {
        KeyMaterial result;
        try
        {
            System.IO.MemoryStream input = new System.IO.MemoryStream(cipherText.GetBytes(), 0, cipherText.GetBytes().Length);
            // The buffer is as long as the ciphertext. Padding makes the plaintext shorter, so the
            // buffer is cut to the bytes read before it becomes the returned KeyMaterial.
            byte[] buffer = new byte[cipherText.GetBytes().Length];
            int total = 0, read;
            // This sits inside the outer try, so a missing key also ends as a null result rather
            // than an exception.
            PrepareAlgorithm(false);
            System.Security.Cryptography.CryptoStream decryptor = new System.Security.Cryptography.CryptoStream(input,
                algorithm.CreateDecryptor(), System.Security.Cryptography.CryptoStreamMode.Read);
            try
            {
                try
                {
                    // CryptoStream.Read may return fewer bytes than requested, so reading
                    // continues until it returns 0. For example, 32 ciphertext bytes with 8-byte
                    // blocks and 3 padding bytes end with total = 29.
                    while ((read = decryptor.Read(buffer, total, buffer.Length - total)) > 0)
                        total += read;
                }
                catch (System.Security.Cryptography.CryptographicException ex)
                {
                    throw new System.Security.Cryptography.CryptographicException(StringDecryptor.DecodeString(-1004426203), ex);
                }
            }
            finally
            {
                // Closing the CryptoStream also closes the MemoryStream it wraps, and it runs even
                // when decryption fails.
                decryptor.Close();
            }
            System.Array.Resize(ref buffer, total);
            result = new KeyMaterial(buffer);
        }
        catch (System.Exception)
        {
            result = null;
        }
        return result;
    }
    /// <summary>
    /// Unlike DecryptBytes, errors propagate as exceptions here. Reads go at most 2048 bytes at a
    /// time, and closing the CryptoStream also closes the caller's input stream.
    /// </summary>
    public KeyMaterial DecryptStream(System.IO.Stream input)
    {
        System.IO.MemoryStream output = new System.IO.MemoryStream();
        byte[] buffer = new byte[2049];
        PrepareAlgorithm(false);
        System.Security.Cryptography.CryptoStream decryptor = new System.Security.Cryptography.CryptoStream(input,
            algorithm.CreateDecryptor(), System.Security.Cryptography.CryptoStreamMode.Read);
        int read = decryptor.Read(buffer, 0, 2048);
        while (read > 0)
        {
            output.Write(buffer, 0, read);
            read = decryptor.Read(buffer, 0, 2048);
        }
        decryptor.Close();
        output.Close();
        // MemoryStream.ToArray still works after Close, which is why output can be closed first.
        return new KeyMaterial(output.ToArray());
    }
    /// <summary>
    /// The new key stays installed for later calls. The IV is left unchanged.
    /// </summary>
    public KeyMaterial DecryptWithKey(KeyMaterial cipherText, KeyMaterial newKey)
    {
        SetKey(newKey);
        return DecryptBytes(cipherText);
    }
    public KeyMaterial DecryptStreamWithKey(System.IO.Stream input, KeyMaterial newKey)
    {
        SetKey(newKey);
        return DecryptStream(input);
    }
    public KeyMaterial GetIV()
    {
        return iv;
    }
    /// <summary>
    /// Generates a random IV inside the algorithm and wraps a copy of it. It does not install the
    /// value as this cipher's iv; pass it to SetIV for that.
    /// </summary>
    public KeyMaterial CreateIV()
    {
        algorithm.GenerateIV();
        return new KeyMaterial(algorithm.IV);
    }
    /// <summary>
    /// Generates a random key in the algorithm and wraps it without installing it; only the
    /// constructor and PrepareAlgorithm install what it returns.
    /// </summary>
    public KeyMaterial CreateKey()
    {
        algorithm.GenerateKey();
        return new KeyMaterial(algorithm.Key);
    }
    /// <summary>
    /// Only the first LegalKeySizes range is used. That gives 8/8/0 bytes (max, min, step) for DES,
    /// 16/32/8 for Rijndael, 16/24/8 for TripleDES and 5/128/1 for RC2.
    /// </summary>
    public void SetKey(KeyMaterial value)
    {
        key = value;
        key.SetMaxBytes(algorithm.LegalKeySizes[0].MaxSize/8);
        key.SetMinBytes(algorithm.LegalKeySizes[0].MinSize/8);
        key.SetStepBytes(algorithm.LegalKeySizes[0].SkipSize/8);
    }
    /// <summary>
    /// Closing the CryptoStream writes the final padded block, so the output is read only after
    /// Close. With 8-byte blocks, 29 input bytes give 32 output bytes and 32 input bytes give 40.
    /// </summary>
    public KeyMaterial EncryptBytes(KeyMaterial plainText)
    {
        System.IO.MemoryStream output = new System.IO.MemoryStream();
        PrepareAlgorithm(true);
        System.Security.Cryptography.CryptoStream encryptor = new System.Security.Cryptography.CryptoStream(output,
            algorithm.CreateEncryptor(), System.Security.Cryptography.CryptoStreamMode.Write);
        encryptor.Write(plainText.GetBytes(), 0, plainText.GetBytes().Length);
        encryptor.Close();
        output.Close();
        return new KeyMaterial(output.ToArray());
    }
    /// <summary>
    /// Reads the input until Read returns 0. The CryptoStream wraps output rather than input, so
    /// the caller's stream is left open.
    /// </summary>
    public KeyMaterial EncryptStream(System.IO.Stream input)
    {
        System.IO.MemoryStream output = new System.IO.MemoryStream();
        byte[] buffer = new byte[2049];
        PrepareAlgorithm(true);
        System.Security.Cryptography.CryptoStream encryptor = new System.Security.Cryptography.CryptoStream(output,
            algorithm.CreateEncryptor(), System.Security.Cryptography.CryptoStreamMode.Write);
        int read = input.Read(buffer, 0, 2048);
        while (read > 0)
        {
            encryptor.Write(buffer, 0, read);
            read = input.Read(buffer, 0, 2048);
        }
        encryptor.Close();
        output.Close();
        return new KeyMaterial(output.ToArray());
    }
    public KeyMaterial EncryptWithKey(KeyMaterial plainText, KeyMaterial newKey)
    {
        SetKey(newKey);
        return EncryptBytes(plainText);
    }
    public KeyMaterial EncryptStreamWithKey(System.IO.Stream input, KeyMaterial newKey)
    {
        SetKey(newKey);
        return EncryptStream(input);
    }
    /// <summary>
    /// The IV is set before the key, and both stay installed for later calls.
    /// </summary>
    public KeyMaterial DecryptStreamWithKeyAndIV(System.IO.Stream input, KeyMaterial newKey, KeyMaterial newIV)
    {
        SetIV(newIV);
        SetKey(newKey);
        return DecryptStream(input);
    }
}
internal sealed class HexConverter
{
    public HexConverter()
    {
    }
    /// <summary>
    /// Null or empty input gives null, not an empty array. Each pair of characters becomes one
    /// byte, so an odd final character is dropped ("ABC" gives {0xAB}). A non-hex pair makes
    /// Convert.ToByte throw, and that is rethrown as FormatException carrying the input text.
    /// </summary>
    internal static byte[] HexStringToBytes(string hex)
    {
        byte[] result;
        if (hex == null || hex.Length == 0)
        {
            result = null;
        }
        else
        {
            try
            {
                int count = hex.Length/2;
                byte[] buffer = new byte[count];
                for (int index = 0; index <= count - 1; index++)
                {
                    buffer[index] = System.Convert.ToByte(hex.Substring(index*2, 2), 16);
                }
                result = buffer;
            }
            catch (System.Exception ex)
            {
                throw new System.FormatException(
                    StringDecryptor.DecodeString(-1004426140) + System.Environment.NewLine + hex + System.Environment.NewLine, ex);
            }
        }
        return result;
    }
    /// <summary>
    /// Null or empty input gives an empty string. Otherwise each byte is formatted with a format
    /// string from the string table and the results are concatenated in order.
    /// </summary>
    internal static string BytesToHexString(byte[] bytes)
    {
        string result;
        if (bytes == null || bytes.Length == 0)
        {
            result = string.Empty;
        }
        else
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            foreach (byte value in bytes)
            {
                builder.Append(string.Format(StringDecryptor.DecodeString(-1004425823), value));
            }
            result = builder.ToString();
        }
        return result;
    }
}
/// <summary>
/// A rectangle given by Left, Top, Right and Bottom, with Children as an array of LayoutBox.
/// NestChildren may rewrite child coordinates to be relative to their Parent.
/// </summary>
public sealed class LayoutBox
{
    public string Label;
    public int Index;
    public string Category;
    public string Tag;
    public int Left;
    public int Top;
    public int Right;
    public int Bottom;
    public int Depth;
    public int Order;
    public int Flags;
    public bool IsVisible;
    public bool IsExpanded;
    public uint Handle;
    public uint Style;
    public Vulcan.__Array Columns;
    public Vulcan.__Array Rows;
    public Vulcan.__Array Children;
    public LayoutBox Parent;
    public string Text;
    public string Description;
    public LayoutBox()
    {
    }
    /// <summary>
    /// Becomes negative if Bottom is above Top, because no ordering is enforced.
    /// </summary>
    public int GetHeight()
    {
        return Bottom - Top;
    }
    /// <summary>
    /// The upper-cased Category plus a fixed suffix is tested against two table strings with InStr,
    /// so the test ignores the case of Category. Either match returns true.
    /// </summary>
    public bool HasSpecialCategory()
    {
        return VulcanRTFuncs.Functions.InStr(StringDecryptor.DecodeString(-1004425774), VulcanRTFuncs.Functions.Upper(Category) + StringDecryptor.DecodeString(-1004423436)) ||
               VulcanRTFuncs.Functions.InStr(StringDecryptor.DecodeString(-1004425789), VulcanRTFuncs.Functions.Upper(Category) + StringDecryptor.DecodeString(-1004423436));
    }
    public int GetTop()
    {
        return Top;
    }
    public int GetLeft()
    {
        return Left;
    }
    /// <summary>
    /// Only tests whether other's top-left corner lies inside this box, with inclusive bounds. For
    /// this box at (0,0)-(100,50), another with Left 100 and Top 50 gives true, while one starting
    /// at Left -10 gives false even when the two areas cross.
    /// </summary>
    public bool Overlaps(LayoutBox other)
    {
        bool result = false;
        // A box is never counted as overlapping itself.
        if (!ReferenceEquals(this, other))
        {
            if (other.Left >= Left && other.Left <= Right && other.Top >= Top && other.Top <= Bottom)
            {
                result = true;
            }
        }
        return result;
    }
    public int GetWidth()
    {
        return Right - Left;
    }
    /// <summary>
    /// Both loops are 1-based over Children, and ALen is re-read on each pass. A parentless child
    /// in the special category claims every other parentless child whose corner lies inside it, so
    /// the earliest container in array order wins. A container that is already parented is skipped
    /// as a container.
    /// </summary>
    public void NestChildren()
    {
        for (uint outer = 1u; outer <= VulcanRTFuncs.Functions.ALen(Children); outer++)
        {
            LayoutBox container = (LayoutBox)Vulcan.__Usual.ToObject(Children.__GetElement((int)outer - 1));
            if (container.Parent == null && container.HasSpecialCategory())
            {
                for (uint inner = 1u; inner <= VulcanRTFuncs.Functions.ALen(Children); inner++)
                {
                    if (outer != inner)
                    {
                        LayoutBox child = (LayoutBox)Vulcan.__Usual.ToObject(Children.__GetElement((int)inner - 1));
                        if (child.Parent == null && container.Overlaps(child))
                        {
                            child.Parent = container;
                            // For a container at (10,20) and a child at (30,40)-(50,60), the child
                            // becomes (20,20)-(40,40), measured from the container's top-left
                            // corner.
                            child.Left = child.Left - container.Left;
                            child.Right = child.Right - container.Left;
                            child.Top = child.Top - container.Top;
                            child.Bottom = child.Bottom - container.Top;
                        }
                    }
                }
            }
        }
    }
}
internal static partial class StringDecryptor
{
    /// <summary>
    /// The public key token of this assembly, or null when it has none. While present, it can be
    /// XORed into each payload; it is released together with the reader.
    /// </summary>
    private static byte[] publicKeyToken;
    /// <summary>
    /// Derived once when the resource is first opened, then reused for every lookup until the
    /// reader is closed.
    /// </summary>
    private static int streamKey;
    private static StringCache cache;
    /// <summary>
    /// Accumulated by the static constructor from the caller check. DecodeString folds it into the
    /// key once and then resets it to zero.
    /// </summary>
    private static int callerCheck = 0;
    private static int state = 0;
    private static CallerFlags callerFlags = 0;
    /// <summary>
    /// Set when the resource header gives a nonzero shared length; every entry then uses the same
    /// key bytes.
    /// </summary>
    private static byte[] sharedKey;
    private static BinaryStreamReader reader;
    /// <summary>
    /// A value of -1 means each entry stores its own key length; any other value is a fixed length
    /// for all entries.
    /// </summary>
    private static short keyLength = -1;
    /// <summary>
    /// NoInlining keeps this method as its own stack frame. The trace then shows which method
    /// triggered type initialization, and the declaring type of that method sets callerFlags and
    /// changes callerCheck, both of which later affect decoding.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static StringDecryptor()
    {
        System.Type callerType;
        int salt, frameIndex;
        System.Diagnostics.StackTrace trace;
        System.Diagnostics.StackFrame frame;
        System.Reflection.MethodBase method;
        int seed = 873435355;
        salt = seed ^ -2107486930;
        cache = new StringCache(seed + 360878620 + salt);
        frameIndex = 1;
        trace = new System.Diagnostics.StackTrace(frameIndex, false);
        frameIndex--;
        frame = trace.GetFrame(frameIndex);
        int check = ~-~-(-~~-~(325913848 - seed ^ salt)) ^ ~-(-~-~~-~-~(46674762 + seed + salt));
        method = frame == null ? null : frame.GetMethod();
        if (frame != null)
        {
            check ^= -~~-~-~-~((-1749267159 ^ seed) - salt);
        }
        callerType = method == null ? null : method.DeclaringType;
        if (callerType == typeof(System.RuntimeMethodHandle))
        {
            callerFlags |= CallerFlags.Invoke;
            check ^= 2107749901 - seed + salt + frameIndex;
        }
        else if (callerType == null)
        {
            callerFlags = CallerFlags.Frame | callerFlags;
            check ^= -~~-~-~-~((seed ^ -2107449881) - salt);
        }
        else if (callerType.Assembly != typeof(StringDecryptor).Assembly)
        {
            check ^= 1085080601 + seed + salt;
            callerFlags |= CallerFlags.Thread;
        }
        else
        {
            check ^= -~-~~-(-~~(-360902419 - seed - salt)) - frameIndex;
            callerFlags |= CallerFlags.Valid;
        }
        callerCheck = check + callerCheck;
    }
    /// <summary>
    /// A back-reference decoder. Each flag byte governs the next eight items, lowest bit first. A
    /// clear bit copies one literal byte. A set bit reads two bytes: count is the top six bits of
    /// the first plus 3 (3–66), and distance is the low ten bits of both (0–1023). For example,
    /// 0x14 0x05 copies 8 bytes from 5 back.
    /// </summary>
    private static void Decompress(byte[] source, int offset, byte[] target)
    {
        int written = 0;
        int flags = 0;
        int bit = 128;
        int total = target.Length;
        while (written < total)
        {
            // bit starts at 128, so the first shift reaches 256 and loads a flag byte before the
            // first item is read.
            if ((bit = bit << 1) == 256)
            {
                bit = 1;
                flags = source[offset++];
            }
            if ((flags & bit) != 0)
            {
                int count = (source[offset] >> 2) + 3;
                int distance = ((source[offset] << 8) | source[offset + 1]) & 1023;
                offset += 2;
                int from = written - distance;
                // A distance that reaches back before the start of the target stops decoding,
                // leaving the remaining target bytes zero.
                if (from < 0)
                {
                    return;
                }
                // Copying one byte at a time lets source and target overlap, so a short distance
                // with a long count repeats a pattern.
                while (--count >= 0 && written < total)
                {
                    target[written++] = target[from++];
                }
            }
            else
            {
                target[written++] = source[offset++];
            }
        }
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static string DecodeString(int id)
    {
        bool callerMismatch;
        byte[] key;
        System.Type callerType;
        int header;
        System.IO.Stream resource;
        System.Reflection.Assembly executing;
        int frameIndex;
        byte[] payload;
        System.Reflection.MethodBase callerMethod;
        System.Diagnostics.StackTrace trace;
        System.Reflection.Assembly calling;
        string text;
        char[] chars, fallback;
        System.Text.StringBuilder builder;
        int mode;
        byte tokenByte;
        int seed = 990048702;
        bool compressed;
        int index, formatted, charIndex;
        bool noCache;
        byte[] redirect;
        int chunk, position;
        StringCache lockObject;
        short sharedKeyLength;
        long checksum;
        int keyIndex, length;
        string result;
        System.Diagnostics.StackFrame frame;
        bool ascii;
        int currentKey;
        short entryKeyLength;
        int mask = seed ^ 1664793663;
        // Every call is serialized on the cache object because the reader, its stream position and
        // the key fields are all shared; the finally block releases the lock even on exceptions.
        System.Threading.Monitor.Enter(lockObject = cache);
        try
        {
            byte[] plain;
            while (true)
            {
                // The lookup repeats after each redirect, because id is replaced by the redirect
                // target below.
                text = cache.Lookup(id);
                if (text != null)
                {
                    return text;
                }
                // The resource is opened on first use, and again after the reader has been closed
                // at the end of this method.
                if (reader == null)
                {
                    executing = System.Reflection.Assembly.GetExecutingAssembly();
                    calling = System.Reflection.Assembly.GetCallingAssembly();
                    state |= seed + 1826444099 + mask;
                    System.Reflection.Assembly source = executing;
                    builder = new System.Text.StringBuilder();
                    chunk = -1287954621 - seed - mask;
                    builder.Append((char)(chunk >> 16)).Append((char)chunk);
                    chunk = seed + 1027308491 ^ mask;
                    builder.Append((char)(chunk >> 16)).Append((char)chunk);
                    chunk = -1287430326 - seed - mask;
                    builder.Append((char)chunk).Append((char)(chunk >> 16));
                    chunk = seed ^ 1127455801 ^ mask;
                    builder.Append((char)(chunk >> 16)).Append((char)chunk);
                    chunk = seed + 1027374027 - mask;
                    builder.Append((char)chunk).Append((char)(chunk >> 16));
                    // The resource name is built from computed integers, each giving two UTF-16
                    // characters.
                    resource = source.GetManifestResourceStream(builder.ToString());
                    frameIndex = 1;
                    trace = new System.Diagnostics.StackTrace(frameIndex, false);
                    state ^= -1824831867 - seed ^ mask | frameIndex;
                    frameIndex--;
                    frame = trace.GetFrame(frameIndex);
                    callerMethod = frame == null ? null : frame.GetMethod();
                    state ^= frameIndex + ((seed ^ -1664793791) + mask);
                    callerType = callerMethod == null ? null : callerMethod.DeclaringType;
                    if (frame == null)
                    {
                        state ^= 490218356 + seed ^ mask;
                    }
                    callerMismatch = callerType == typeof(System.RuntimeMethodHandle);
                    state ^= (1664794527 ^ seed) - mask;
                    if (!callerMismatch)
                    {
                        callerMismatch = callerType == null;
                        if (callerMismatch)
                        {
                            state ^= 490218324 + seed ^ mask;
                        }
                    }
                    if (callerMismatch == (trace != null))
                    {
                        state = 32 ^ state;
                    }
                    state ^= (1664784217 ^ seed) - mask | frameIndex + 1;
                    reader = new BinaryStreamReader(resource);
                    // A nonzero first value is the length of a shared key that follows. Zero means
                    // the next value is the per-entry key length, with -1 meaning each entry
                    // stores its own.
                    sharedKeyLength = (short)(reader.ReadInt16() ^ (short)(-~~-~-~-~(-490022874 - seed ^ mask)));
                    if (sharedKeyLength == 0)
                    {
                        keyLength = (short)(reader.ReadInt16() ^ (short)(-~~-(-~-~~((-1664809186 ^ seed) + mask))));
                    }
                    else
                    {
                        sharedKey = reader.ReadBytes(sharedKeyLength);
                    }
                    // calling is replaced by executing, so the token below always comes from this
                    // assembly.
                    calling = executing;
                    System.Reflection.AssemblyName assemblyName;
                    try
                    {
                        assemblyName = calling.GetName();
                    }
                    catch
                    {
                        // When GetName throws, the name is rebuilt by parsing FullName instead.
                        assemblyName = new System.Reflection.AssemblyName(calling.FullName);
                    }
                    publicKeyToken = assemblyName.GetPublicKeyToken();
                    // An empty token is treated the same as no token.
                    if (publicKeyToken != null && publicKeyToken.Length == 0)
                    {
                        publicKeyToken = null;
                    }
                    currentKey = callerCheck;
                    currentKey ^= seed + 1809893786 - mask;
                    // The stream key combines callerCheck, constants and the low 32 bits of the
                    // assembly checksum. callerCheck is cleared so that it is consumed only once.
                    callerCheck = 0;
                    checksum = AssemblyIntegrity.ComputeAssemblyChecksum();
                    currentKey ^= (int)(uint)checksum;
                    currentKey ^= 214668146 ^ seed ^ mask;
                    currentKey ^= -~~-~-~-~(-1252912909 - seed - mask);
                    streamKey = currentKey;
                    state = state & (1824867149 ^ seed ^ mask) ^ -1824826941 - seed - mask;
                    if (((int)callerFlags & -~~-~-~-(-~~(1824833713 + seed ^ mask))) == 0)
                    {
                        state = (1664747653 ^ seed) - mask;
                    }
                }
                else
                {
                    currentKey = streamKey;
                }
                // In this state a fixed three-character text is returned without reading the
                // resource or caching it.
                if (state == -489992201 - seed + mask)
                {
                    fallback = new char[3];
                    fallback[0] = (char)(seed + 490036251 ^ mask);
                    fallback[1] = '0';
                    fallback[2] = (char)(-490036075 - seed + mask);
                    text = new string(fallback);
                    return text;
                }
                // Positions are derived from id mixed with the stream key, so ids are not
                // themselves resource offsets.
                position = id ^ (seed ^ 1741942827 ^ mask) ^ currentKey;
                position ^= -289379030 - seed - mask;
                reader.GetStream().Position = position;
                if (sharedKey != null)
                {
                    key = sharedKey;
                }
                else
                {
                    if (keyLength == -1)
                    {
                        entryKeyLength = (short)(reader.ReadInt16() ^ seed + 1824801558 + mask ^ position);
                    }
                    else
                    {
                        entryKeyLength = keyLength;
                    }
                    if (entryKeyLength == 0)
                    {
                        key = null;
                    }
                    else
                    {
                        key = reader.ReadBytes(entryKeyLength);
                        for (keyIndex = 0; keyIndex != key.Length; keyIndex++)
                        {
                            // Key byte i is XORed with byte (i mod 4) of streamKey, taken
                            // little-endian, so i = 5 uses bits 8–15.
                            key[keyIndex] ^= (byte)(streamKey >> ((keyIndex & 3) << 3));
                        }
                    }
                }
                header = reader.ReadInt32() ^ position ^ -~-~~-(-~~((seed ^ 2014974113) - mask)) ^ currentKey;
                // Any header value other than the redirect marker ends the loop and is decoded as
                // flags plus a length.
                if (header != (-490036163 - seed ^ mask))
                {
                    break;
                }
                redirect = reader.ReadBytes(4);
                id = seed + -2115752668 + mask ^ currentKey;
                // The four bytes are placed as [2] in bits 0–7, [0] in 8–15, [3] in 16–23 and [1]
                // in 24–31, then XORed with the negated mask to give the next id.
                id = (redirect[2] | redirect[3] << 16 | redirect[0] << 8 | redirect[1] << 24) ^ -id;
            }
            ascii = (header & (591051839 ^ seed ^ mask)) != 0;
            compressed = (header & (-1287962817 - seed - mask)) != 0;
            noCache = (header & (seed + -1657447485 ^ mask)) != 0;
            // Three bits serve as the ascii, compressed and no-cache flags, and the remaining bits
            // give the payload byte count.
            header &= -1556398274 - seed - mask;
            payload = ByteScrambler.Scramble(key, reader.ReadBytes(header));
            // The token XOR runs only when the presence of a token and the state test disagree.
            if ((publicKeyToken != null) != (state != (seed + 488493897 ^ mask)))
            {
                for (index = 0; index < header; index++)
                {
                    tokenByte = publicKeyToken[7 & index];
                    // Each token byte is rotated left by three bits, for example 0xA1 to 0x0D.
                    // Index & 7 cycles through the eight token bytes.
                    tokenByte = (byte)((tokenByte << 3) | (tokenByte >> 5));
                    payload[index] = (byte)(payload[index] ^ tokenByte);
                }
            }
            mode = state - 12;
            if (!compressed)
            {
                plain = payload;
                length = header;
            }
            else
            {
                // The first four payload bytes hold the unpacked length: [2] in bits 0–7, [3] in
                // 8–15, [0] in 16–23 and [1] in 24–31. Compressed data starts at offset 4.
                length = payload[2] | payload[0] << 16 | payload[3] << 8 | payload[1] << 24;
                plain = new byte[length];
                Decompress(payload, 4, plain);
            }
            // The ascii form widens each byte to a char; otherwise the bytes are read as UTF-16
            // little-endian.
            if (ascii && mode == (seed ^ -1662858425) + mask)
            {
                chars = new char[length];
                for (charIndex = 0; charIndex < length; charIndex++)
                {
                    chars[charIndex] = (char)plain[charIndex];
                }
                text = new string(chars);
            }
            else
            {
                text = System.Text.Encoding.Unicode.GetString(plain, 0, plain.Length);
            }
            mode += (-1824833602 - seed - mask + (3 & mode)) << 5;
            // When mode does not match, the decoded text is replaced by a number built from
            // header, id and mode, formatted with a one-character format string.
            if (mode != (seed + 488498013 ^ mask))
            {
                formatted = header + id ^ -489099595 - seed + mask ^ mode & (490034894 + seed ^ mask);
                builder = new System.Text.StringBuilder();
                chunk = -490036075 - seed + mask;
                builder.Append((char)(byte)chunk);
                text = formatted.ToString(builder.ToString());
            }
            // Interning makes equal texts share one instance. Once the count reaches a set value,
            // the reader and the key material are released, and any later miss reopens the
            // resource.
            if (!noCache)
            {
                text = string.Intern(text);
                cache.Store(id, text);
                if (cache.Count() == (seed ^ 1664793811 ^ mask))
                {
                    reader.Close();
                    reader = null;
                    publicKeyToken = null;
                    sharedKey = null;
                }
            }
            result = text;
        }
        finally
        {
            System.Threading.Monitor.Exit(lockObject);
        }
        return result;
    }
    /// <summary>
    /// An open-addressing table keyed by int with linear probing. Its size is always a power of
    /// two, so key &amp; (size - 1) gives the home slot, and it grows when more than half full.
    /// </summary>
    [System.Reflection.DefaultMember("Item")]
    internal sealed class StringCache
    {
        private CacheEntry[] entries;

        private int count;

        public StringCache()
        {
            entries = new CacheEntry[16];
        }
        public StringCache(int capacity)
        {
            int size = 16;
            // The requested capacity is doubled and rounded up to a power of two of at least 16:
            // 20 becomes 40, which becomes 64. Overflow to a negative value falls back to 16.
            capacity <<= 1;
            while (size < capacity && size > 0)
            {
                size <<= 1;
            }
            if (size < 0)
            {
                size = 16;
            }
            entries = new CacheEntry[size];
        }
        public int Count()
        {
            return count;
        }
        /// <summary>
        /// Doubles the table and reinserts every entry whose Value is non-null, then recounts them.
        /// If doubling overflows, it returns without growing.
        /// </summary>
        private void Grow()
        {
            CacheEntry[] oldEntries = entries;
            int oldSize = oldEntries.Length;
            int newSize = oldSize*2;
            if (newSize <= 0)
            {
                return;
            }
            CacheEntry[] newEntries = new CacheEntry[newSize];
            int used = 0;
            for (int index = 0; index < oldSize; index++)
            {
                string value = oldEntries[index].Value;
                if (value != null)
                {
                    int key = oldEntries[index].Key;
                    int slot = key & newSize - 1;
                    while (true)
                    {
                        if (newEntries[slot].Value == null)
                        {
                            newEntries[slot].Value = value;
                            newEntries[slot].Key = key;
                            used++;
                            break;
                        }
                        slot++;
                        if (slot >= newSize)
                        {
                            slot = 0;
                        }
                    }
                }
            }
            entries = newEntries;
            count = used;
        }
        /// <summary>
        /// Probes from the home slot until the key matches or an empty slot appears. With 16 slots,
        /// key 35 starts at slot 3 and wraps from 15 back to 0.
        /// </summary>
        public string Lookup(int key)
        {
            CacheEntry[] table = entries;
            int size = table.Length;
            int slot = key & size - 1;
            string value = null;
            while (true)
            {
                // An empty slot holds key 0, so Lookup(0) can stop there, still returning the null
                // value.
                if (table[slot].Key == key)
                {
                    value = table[slot].Value;
                    break;
                }
                if (table[slot].Value == null)
                {
                    break;
                }
                slot++;
                if (slot >= size)
                {
                    slot = 0;
                }
            }
            return value;
        }
        /// <summary>
        /// An existing key has its value overwritten without changing count. A new key raises
        /// count, and exceeding half the size triggers Grow, so the ninth insert into 16 slots
        /// grows the table to 32.
        /// </summary>
        public void Store(int key, string value)
        {
            CacheEntry[] table = entries;
            int size = table.Length;
            int limit = size >> 1;
            int slot = key & size - 1;
            while (true)
            {
                int existingKey = table[slot].Key;
                bool isEmpty = table[slot].Value == null;
                if (existingKey == key || isEmpty)
                {
                    table[slot].Value = value;
                    if (isEmpty)
                    {
                        table[slot].Key = key;
                        count++;
                        if (count > limit)
                        {
                            Grow();
                        }
                    }
                    return;
                }
                slot++;
                if (slot >= size)
                {
                    slot = 0;
                }
            }
        }

        internal struct CacheEntry
        {
            public int Key;

            public string Value;
        }
    }
    /// <summary>
    /// Reads little-endian integers and byte blocks from the stream through a four-byte scratch
    /// buffer.
    /// </summary>
    private sealed class BinaryStreamReader
    {
        private System.IO.Stream stream;

        private byte[] buffer;

        public BinaryStreamReader(System.IO.Stream input)
        {
            stream = input;
            buffer = new byte[4];
        }
        public System.IO.Stream GetStream()
        {
            return stream;
        }
        public short ReadInt16()
        {
            Fill(2);
            // Bytes 0x34 then 0x12 give 0x1234.
            return (short)(buffer[0] | (buffer[1] << 8));
        }
        public int ReadInt32()
        {
            Fill(4);
            return buffer[0] | (buffer[1] << 8) | (buffer[2] << 16) | (buffer[3] << 24);
        }
        private void ThrowEndOfStream()
        {
            throw new System.IO.EndOfStreamException();
        }
        /// <summary>
        /// Stream.Read may return fewer bytes than asked, so this loops until count bytes arrive.
        /// It throws EndOfStreamException if the stream ends first, and count must not exceed 4.
        /// </summary>
        private void Fill(int count)
        {
            int offset = 0;
            int read = 0;
            if (count == 1)
            {
                read = stream.ReadByte();
                if (read == -1)
                {
                    ThrowEndOfStream();
                }
                buffer[0] = (byte)read;
                return;
            }
            do
            {
                read = stream.Read(buffer, offset, count - offset);
                if (read == 0)
                {
                    ThrowEndOfStream();
                }
                offset += read;
            } while (offset < count);
        }
        /// <summary>
        /// Both fields are cleared, so the instance cannot be read from again after Close.
        /// </summary>
        public void Close()
        {
            System.IO.Stream current = stream;
            stream = null;
            if (current != null)
            {
                current.Close();
            }
            buffer = null;
        }
        /// <summary>
        /// A negative count throws ArgumentOutOfRangeException. A stream that ends early yields a
        /// shorter array rather than an exception, so callers may receive fewer bytes than
        /// requested.
        /// </summary>
        public byte[] ReadBytes(int count)
        {
            if (count < 0)
            {
                throw new System.ArgumentOutOfRangeException();
            }
            byte[] bytes = new byte[count];
            int total = 0;
            do
            {
                int read = stream.Read(bytes, total, count);
                if (read == 0)
                {
                    break;
                }
                total += read;
                count -= read;
            } while (count > 0);
            if (total != bytes.Length)
            {
                byte[] trimmed = new byte[total];
                System.Buffer.BlockCopy(bytes, 0, trimmed, 0, total);
                bytes = trimmed;
            }
            return bytes;
        }
    }
}
internal static class ByteScrambler
{
    /// <summary>
    /// Transforms data in place and returns the same array; key must have at least three bytes. Its
    /// seeds are previous = (length + 11) ^ (key[1] + 7), which is 16 ^ 9 = 25 for length 5 and
    /// key[1] = 2, and state = key[0] | key[2] &lt;&lt; 8, plus previous &lt;&lt; 3.
    /// </summary>
    public static byte[] Scramble(byte[] key, byte[] data)
    {
        byte keyByte = key[1];
        int length = data.Length;
        byte previous = (byte)(length + 11 ^ keyByte + 7);
        uint state = (key[0] | ((uint)key[2] << 8)) + ((uint)previous << 3);
        ushort random = 0;
        for (int index = 0; index < length; index++)
        {
            // Each generator step yields 16 bits: the low byte serves the even index and the high
            // byte the following odd index.
            if ((index & 1) == 0)
            {
                state = (state*214013u) + 2531011u;
                random = (ushort)(state >> 16);
            }
            byte randomByte = (byte)random;
            random >>= 8;
            byte current = data[index];
            data[index] = (byte)(current ^ (keyByte ^ (previous + 3)) ^ randomByte);
            // previous takes the input byte, not the output byte, so each step depends on the
            // untransformed data before it.
            previous = current;
        }
        return data;
    }
}
