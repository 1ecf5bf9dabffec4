/// <summary>
/// Declares packed, sequential value types whose field order and byte sizes fix a memory layout
/// shared with unmanaged code, with no padding between fields. ShortRect is embedded in
/// ResourceRecord, which also holds three fixed-size byte buffers and a raw pointer. Each nested
/// buffer struct takes its size from its StructLayout Size, not from its single byte field.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1), Vulcan.Internal.VOStructAttribute(2, 2)]
public struct AmountRecord
{
    [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I2)]
    public short Amount;
}

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1), Vulcan.Internal.VOStructAttribute(8, 1)]
public struct ShortRect
{
    [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I2)]
    public short Left;
    [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I2)]
    public short Top;
    [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I2)]
    public short Right;
    [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I2)]
    public short Bottom;
}

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1), Vulcan.Internal.VOStructAttribute(225, 1)]
public unsafe struct ResourceRecord
{
    /// <summary>
    /// Starts at offset 0 and spans 63 bytes, so Count follows at offset 63.
    /// </summary>
    public ResourceRecord.PrefixBuffer Prefix;
    [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I2)]
    public short Count;
    public ResourceRecord.SuffixBuffer Suffix;
    public ResourceRecord.TrailerBuffer Trailer;
    /// <summary>
    /// Sits at offset 195, after 63 + 2 + 65 + 65 bytes of earlier fields.
    /// </summary>
    public ShortRect Bounds;
    [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I2)]
    public short Width;
    [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I2)]
    public short Height;
    [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I2)]
    public short Depth;
    public byte ModeByte;
    public byte FlagByte;
    [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U4)]
    public uint Size;
    [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U4)]
    public uint Offset;
    public ushort Kind;
    /// <summary>
    /// Its width follows the process bitness: with a 4-byte pointer the fields total 225 bytes, and
    /// with an 8-byte pointer the struct grows to 229.
    /// </summary>
    public void* Data;
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 65, Pack = 1), System.Runtime.CompilerServices.UnsafeValueType()]
    public unsafe struct TrailerBuffer
    {
        /// <summary>
        /// Only the first of the 65 bytes is named; the remaining bytes are reachable only by
        /// pointer arithmetic from this field's address.
        /// </summary>
        public byte Value;
    }
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 63, Pack = 1), System.Runtime.CompilerServices.UnsafeValueType()]
    public unsafe struct PrefixBuffer
    {
        public byte Value;
    }
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 65, Pack = 1), System.Runtime.CompilerServices.UnsafeValueType()]
    public unsafe struct SuffixBuffer
    {
        public byte Value;
    }
}
