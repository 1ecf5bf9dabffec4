/*
 * Every struct is sequential, so the marshaller lays out the fields in declaration order with
 * default alignment, as the native definitions do. The structs hold data only and have no logic.
 */
using System;
using System.Runtime.InteropServices;

// Win32 structures named by the runtime's DllImport declarations, in their Windows layouts.

[StructLayout(LayoutKind.Sequential)]
internal struct RECT
{
    public int left;
    public int top;
    public int right;
    public int bottom;
}

[StructLayout(LayoutKind.Sequential)]
internal unsafe struct PAINTSTRUCT
{
    public IntPtr hdc;
    /// <summary>
    /// Native BOOL fields are declared as 4-byte int, not bool, to keep the native size.
    /// </summary>
    public int fErase;
    public RECT rcPaint;
    public int fRestore;
    public int fIncUpdate;
    public fixed byte rgbReserved[32];
}

[StructLayout(LayoutKind.Sequential)]
internal struct BITMAPINFOHEADER
{
    /// <summary>
    /// The fields add up to 40 bytes (4+4+4+2+2, then six 4-byte fields), the size the native API
    /// expects to find in biSize.
    /// </summary>
    public uint biSize;
    public int biWidth;
    /// <summary>
    /// A positive height describes a bottom-up bitmap and a negative one a top-down bitmap.
    /// </summary>
    public int biHeight;
    public ushort biPlanes;
    public ushort biBitCount;
    public uint biCompression;
    public uint biSizeImage;
    public int biXPelsPerMeter;
    public int biYPelsPerMeter;
    public uint biClrUsed;
    public uint biClrImportant;
}

[StructLayout(LayoutKind.Sequential)]
internal struct RGBQUAD
{
    public byte rgbBlue;
    public byte rgbGreen;
    public byte rgbRed;
    public byte rgbReserved;
}

/// <summary>Header followed by a color table; one entry declared, more may follow in memory.</summary>
[StructLayout(LayoutKind.Sequential)]
internal struct BITMAPINFO
{
    public BITMAPINFOHEADER bmiHeader;
    public RGBQUAD bmiColors;
}

[StructLayout(LayoutKind.Sequential)]
internal struct PALETTEENTRY
{
    public byte peRed;
    public byte peGreen;
    public byte peBlue;
    public byte peFlags;
}

/// <summary>Palette header; one entry declared, more may follow in memory.</summary>
[StructLayout(LayoutKind.Sequential)]
internal struct LOGPALETTE
{
    public ushort palVersion;
    public ushort palNumEntries;
    public PALETTEENTRY palPalEntry;
}

[StructLayout(LayoutKind.Sequential)]
internal struct MEMORY_BASIC_INFORMATION
{
    public IntPtr BaseAddress;
    public IntPtr AllocationBase;
    public uint AllocationProtect;
    /// <summary>
    /// SIZE_T in native code, so IntPtr keeps the struct right in both 32-bit and 64-bit processes.
    /// </summary>
    public IntPtr RegionSize;
    public uint State;
    public uint Protect;
    public uint Type;
}

[StructLayout(LayoutKind.Sequential)]
internal struct _winSYSTEM_INFO
{
    /// <summary>
    /// These two ushorts overlay the native union whose other member is the DWORD dwOemId.
    /// </summary>
    public ushort wProcessorArchitecture;
    public ushort wReserved;
    public uint dwPageSize;
    public IntPtr lpMinimumApplicationAddress;
    public IntPtr lpMaximumApplicationAddress;
    /// <summary>
    /// DWORD_PTR in native code: unsigned and pointer-sized.
    /// </summary>
    public UIntPtr dwActiveProcessorMask;
    public uint dwNumberOfProcessors;
    public uint dwProcessorType;
    public uint dwAllocationGranularity;
    public ushort wProcessorLevel;
    public ushort wProcessorRevision;
}

[StructLayout(LayoutKind.Sequential)]
internal struct _WINFILETIME
{
    /// <summary>
    /// Both halves form one 64-bit value, (ulong)dwHighDateTime &lt;&lt; 32 | dwLowDateTime; high 1
    /// and low 0 give 4294967296.
    /// </summary>
    public uint dwLowDateTime;
    public uint dwHighDateTime;
}
