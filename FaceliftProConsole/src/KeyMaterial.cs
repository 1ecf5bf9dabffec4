public sealed partial class KeyMaterial
{
    public void SetText(string text)
    {
        data = Encoding.GetBytes(text);
    }
    /// <summary>
    /// Returns the bytes fitted to the limits SymmetricCipher sets for a key or IV: cut to
    /// maxBytes, padded with zero bytes to minBytes, then padded up to the next stepBytes size
    /// above minBytes. A limit of 0 does nothing, so material without limits comes back as is.
    /// </summary>
    public byte[] GetBytes()
    {
        int length = data.Length;
        if (maxBytes > 0 && length > maxBytes)
        {
            length = maxBytes;
        }
        if (length < minBytes)
        {
            length = minBytes;
        }
        if (stepBytes > 0 && (length - minBytes) % stepBytes != 0)
        {
            length += stepBytes - (length - minBytes) % stepBytes;
        }
        if (length == data.Length)
        {
            return data;
        }
        byte[] bytes = new byte[length];
        System.Array.Copy(data, bytes, System.Math.Min(length, data.Length));
        return bytes;
    }
    public bool IsEmpty()
    {
        return data == null || data.Length == 0;
    }
    public void SetMaxBytes(int value)
    {
        maxBytes = value;
    }
    public void SetMinBytes(int value)
    {
        minBytes = value;
    }
    public void SetStepBytes(int value)
    {
        stepBytes = value;
    }
}
