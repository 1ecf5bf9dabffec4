/*
 * Turns a mode word and an attribute word into five fields, all set in the constructor by bit
 * tests on the mode; the wildcard bit is stripped first.
 */
using Vulcan;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
#pragma warning disable 1591
#pragma warning disable 649

internal class VulcanFileMode
{
    public bool lWild;
    public uint dwAttributes;
    public uint dwAccess;
    public uint dwCreate;
    public uint dwShare;
    public VulcanFileMode(uint dwInMode, uint dwInAttributes)
    {
        if ((dwInMode & 0x10000) == 0x10000)
        {
            lWild = true;
            // Removing the bit keeps it out of later tests: mode 0x10042 continues as 0x0042.
            dwInMode -= 0x10000;
        }
        else
        {
            lWild = false;
        }

        if (dwInAttributes != 0)
        {
            dwAttributes = dwInAttributes;
        }
        else
        {
            dwAttributes = 0x10000000 | 0x80;
        }

        dwAccess = 0x80000000;
        // Bit 0x0002 adds to the base, giving 0xC0000000; bit 0x0001 alone replaces it with
        // 0x40000000.
        if ((dwInMode & 0x0002) == 0x0002)
        {
            dwAccess += 0x40000000;
        }
        else if ((dwInMode & 0x0001) == 0x0001)
        {
            dwAccess = 0x40000000;
        }

        dwCreate = 3;
        // Bit 0x1000 overrides access whatever the earlier bits gave.
        if ((dwInMode & 0x1000) == 0x1000)
        {
            dwCreate = 2;
            dwAccess = 0xC0000000;
        }

        dwShare = 0;
        // Share uses bits 0x0070 only; 0x0050, 0x0060 and 0x0070 match no branch and leave 0.
        uint dwShareMode = dwInMode & 0x0070;
        if (dwShareMode == 0x0040)
        {
            dwShare = 3;
        }
        else if (dwShareMode == 0x0020)
        {
            dwShare = 1;
        }
        else if (dwShareMode == 0x0030)
        {
            dwShare = 2;
        }
        else if (dwShareMode == 0x0010)
        {
            dwShare = 0;
        }
        else if (dwShareMode == 0x0000)
        {
            dwShare = 0;
        }
    }
}
