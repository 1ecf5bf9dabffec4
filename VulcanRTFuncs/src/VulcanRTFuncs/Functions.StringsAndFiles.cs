using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;
using Vulcan;
using Vulcan.Internal;
using Vulcan.Runtime;

namespace VulcanRTFuncs
{
    public sealed partial class Functions
    {
        #region Constants
        /// <summary>Usual type code of a string.</summary>
        public const uint STRING = 7;
        /// <summary>FOpen mode: read access (neither write bit set).</summary>
        public const uint FO_READ = 0;
        /// <summary>FOpen mode: others may read and write the file.</summary>
        public const uint FO_DENYNONE = 0x40;
        /// <summary>FSeek origin: the start of the file.</summary>
        public const uint FS_SET = 0;
        /// <summary>FSeek origin: the end of the file.</summary>
        public const uint FS_END = 2;
        #endregion

        #region Static constructor
        /// <summary>
        /// Creates the guards of the static locals, each in state 0 (not created), so that they
        /// can be locked before first use.
        /// </summary>
        static Functions()
        {
            FindClassCacheInit = new StaticLocalInitFlag();
            IVarCacheInitFlag = new StaticLocalInitFlag();
            SendMethodCacheInitFlag = new StaticLocalInitFlag();
            CopyInitFlag = new StaticLocalInitFlag();
            ColorInit = new StaticLocalInitFlag();
        }
        #endregion

        #region Memory and PSZ
        /// <summary>
        /// Headers of the blocks MemAlloc handed out and MemFree has not yet released.
        /// </summary>
        internal static readonly HashSet<IntPtr> MemBlocks = new HashSet<IntPtr>();

        /// <summary>
        /// Allocates n bytes, set to zero. A MemBlockStart header holding the size sits in front of
        /// the block that is returned; MemFree finds it again, subtracts the size from
        /// AllocatedBytes and frees header and block together.
        /// </summary>
        [CLSCompliant(false)]
        public static unsafe void* MemAlloc(uint n)
        {
            MemBlockStart* pHdr = (MemBlockStart*)Marshal.AllocHGlobal((IntPtr)((long)sizeof(MemBlockStart) + n));
            pHdr->dwSize = n;
            byte* p = (byte*)(pHdr + 1);
            for (uint i = 0; i < n; i++)
            {
                p[i] = 0;
            }
            lock (MemBlocks)
            {
                MemBlocks.Add((IntPtr)pHdr);
            }
            AllocatedBytes += n;
            return p;
        }

        /// <summary>
        /// Tells whether p was returned by MemAlloc and not yet freed; if so, pHdr receives its
        /// header.
        /// </summary>
        [CLSCompliant(false)]
        internal static unsafe bool _ValidPtr(void* p, ref MemBlockStart* pHdr)
        {
            if (p == null)
            {
                return false;
            }
            MemBlockStart* pStart = (MemBlockStart*)p - 1;
            lock (MemBlocks)
            {
                if (!MemBlocks.Contains((IntPtr)pStart))
                {
                    return false;
                }
            }
            pHdr = pStart;
            return true;
        }

        /// <summary>Copies n bytes from src to dst and returns dst.</summary>
        [CLSCompliant(false)]
        public static unsafe void* MemCopy(void* dst, void* src, uint n)
        {
            System.Buffer.MemoryCopy(src, dst, n, n);
            return dst;
        }

        /// <summary>Returns a pointer to the first byte b among the n bytes at p, or null.</summary>
        [CLSCompliant(false)]
        public static unsafe byte* MemChr(void* p, byte b, uint n)
        {
            byte* pByte = (byte*)p;
            for (uint i = 0; i < n; i++)
            {
                if (pByte[i] == b)
                {
                    return pByte + i;
                }
            }
            return null;
        }

        /// <summary>Returns a pointer to the first int i among the n ints at p, or null.</summary>
        [CLSCompliant(false)]
        public static unsafe int* MemInt(void* p, int i, uint n)
        {
            int* pInt = (int*)p;
            for (uint j = 0; j < n; j++)
            {
                if (pInt[j] == i)
                {
                    return pInt + j;
                }
            }
            return null;
        }

        /// <summary>
        /// The text of the len bytes at p, decoded with code page 1252.
        /// </summary>
        [CLSCompliant(false)]
        public static unsafe string Mem2String(void* p, uint len)
        {
            if (p == null || len == 0)
            {
                return "";
            }
            byte[] aBytes = new byte[len];
            Marshal.Copy((IntPtr)p, aBytes, 0, (int)len);
            return Encoding.GetEncoding(1252).GetString(aBytes);
        }

        /// <summary>
        /// A zero-terminated copy of s in code page 1252, allocated with MemAlloc (so
        /// MemFree releases it). A null string gives the null pointer.
        /// </summary>
        [CLSCompliant(false)]
        public static unsafe void* String2Mem(string s)
        {
            if (s == null)
            {
                return null;
            }
            byte[] aBytes = Encoding.GetEncoding(1252).GetBytes(s);
            byte* p = (byte*)MemAlloc((uint)aBytes.Length + 1);
            Marshal.Copy(aBytes, 0, (IntPtr)p, aBytes.Length);
            p[aBytes.Length] = 0;
            return p;
        }

        /// <summary>A PSZ holding a copy of s allocated with MemAlloc; free it with MemFree.</summary>
        public static unsafe PszString StringAlloc(string s)
        {
            return new PszString((IntPtr)String2Mem(s));
        }

        /// <summary>
        /// A zero-terminated copy of s made of the low byte of each char, with no code page
        /// applied (the inverse of __Mem2StringNoEncoding), allocated with MemAlloc.
        /// </summary>
        public static unsafe PszString __String2MemNoEncoding(string s)
        {
            byte* p = (byte*)MemAlloc((uint)s.Length + 1);
            for (int i = 0; i < s.Length; i++)
            {
                p[i] = (byte)(s[i] & 0xFF);
            }
            p[s.Length] = 0;
            return new PszString((IntPtr)p);
        }
        #endregion

        #region Strings, numbers, dates, environment
        /// <summary>
        /// Position of cSearch in cTarget, searching from nOffset characters into cTarget. The
        /// position counts from the start of the whole target; 0 means not found.
        /// </summary>
        public static uint At3(string cSearch, string cTarget, uint nOffset)
        {
            uint nStart;
            // An offset past the end of the target means the whole target is searched, as in
            // RAt3.
            if (nOffset > cTarget.Length)
            {
                nOffset = 0;
            }
            nStart = At(cSearch, cTarget.Substring((int)nOffset));
            if (nStart != 0)
            {
                nStart += nOffset;
            }
            return nStart;
        }

        /// <summary>
        /// The 4-character string of a 32-bit integer, one byte per character in BitConverter's
        /// byte order; the inverse of Bin2L.
        /// </summary>
        public static string L2Bin(int n)
        {
            byte[] aBytes = BitConverter.GetBytes(n);
            char[] aChars = new char[4];
            for (int i = 0; i < 4; i++)
            {
                aChars[i] = (char)aBytes[i];
            }
            return new string(aChars);
        }

        /// <summary>A number as text without leading or trailing spaces.</summary>
        public static string NTrim(__Usual n)
        {
            return AllTrim(Str(n));
        }

        /// <summary>Tells whether the first character of p is a digit 0 to 9.</summary>
        public static bool IsDigit(PszString p)
        {
            if (p.Length == 0)
            {
                return false;
            }
            byte b = p[0];
            return b >= (byte)'0' && b <= (byte)'9';
        }

        /// <summary>
        /// Tells whether the character at nPos takes two bytes in a multi-byte system code page,
        /// and so two display cells. nNext receives the position of the next character.
        /// </summary>
        internal static bool IsWideChar(string s, int nPos, ref int nNext)
        {
            nNext = nPos + 1;
            Encoding enc = Encoding.GetEncoding(1252);
            return !enc.IsSingleByte && enc.GetByteCount(s.ToCharArray(nPos, 1)) > 1;
        }

        /// <summary>
        /// Tells whether a line break starts at nPos in a memo: CR LF (code 3338, 0x0D0A) or the
        /// soft break 0x8D LF (code 36106, 0x8D0A). nCode receives the code, or 0.
        /// </summary>
        internal static bool IsLineBreak(string cMemo, int nPos, ref int nCode)
        {
            nCode = 0;
            if (nPos >= 0 && nPos + 1 < cMemo.Length && cMemo[nPos + 1] == '\n')
            {
                if (cMemo[nPos] == '\r')
                {
                    nCode = 3338;
                }
                else if (cMemo[nPos] == (char)0x8D)
                {
                    nCode = 36106;
                }
            }
            return nCode != 0;
        }

        /// <summary>
        /// The SET SCIENCE form of a formatted number: scientific notation with as many significant
        /// digits as cNum shows (at most iDigits when that is positive), right-aligned to the
        /// width of cNum.
        /// </summary>
        internal static string __FixScience(string cNum, int iDigits)
        {
            double d;
            if (!double.TryParse(cNum.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out d))
            {
                return cNum;
            }
            int nSig = 0;
            bool lLeading = true;
            foreach (char c in cNum)
            {
                if (c >= '0' && c <= '9')
                {
                    if (c != '0')
                    {
                        lLeading = false;
                    }
                    if (!lLeading)
                    {
                        nSig++;
                    }
                }
            }
            if (iDigits > 0 && nSig > iDigits)
            {
                nSig = iDigits;
            }
            if (nSig < 1)
            {
                nSig = 1;
            }
            string cFormat = (nSig > 1 ? "0." + new string('0', nSig - 1) : "0") + "E+00";
            return d.ToString(cFormat, CultureInfo.InvariantCulture).PadLeft(cNum.Length);
        }

        /// <summary>
        /// Converts text shown with a logic picture back to a logic: true when the text starts
        /// with T or Y (either case).
        /// </summary>
        internal static __Usual UnformatLogic(string cValue, string cSayPicture, bool lNullable)
        {
            string c = Upper(AllTrim(cValue));
            return c.Length > 0 && (c[0] == 'T' || c[0] == 'Y');
        }

        /// <summary>A date from text in the current date format (SetDateFormat).</summary>
        public static __VODate CToD(string cDate)
        {
            return CToD(cDate, State.DateFormat);
        }

        /// <summary>
        /// A date from text in the picture cFormat, made of DD, MM and YY or YYYY with any
        /// separators. Text with separators is split into its digit groups, taken in the order
        /// the picture names day, month and year ("1/2/2020" under "MM/DD/YYYY"); text of digits
        /// only is read by position ("20200102" under "YYYYMMDD"). A two-digit year is placed by
        /// the epoch, as in ConDate. Text that does not make a valid date gives the empty date.
        /// </summary>
        public static __VODate CToD(string cDate, string cFormat)
        {
            string cFmt = cFormat.ToUpperInvariant();
            char[] aKind = new char[3];
            int[] aStart = new int[3];
            int[] aLen = new int[3];
            int nFields = 0;
            for (int i = 0; i < cFmt.Length; i++)
            {
                char k = cFmt[i];
                if (k != 'D' && k != 'M' && k != 'Y')
                {
                    continue;
                }
                if (nFields > 0 && aKind[nFields - 1] == k && aStart[nFields - 1] + aLen[nFields - 1] == i)
                {
                    aLen[nFields - 1]++;
                    continue;
                }
                if (nFields == 3)
                {
                    break;
                }
                aKind[nFields] = k;
                aStart[nFields] = i;
                aLen[nFields] = 1;
                nFields++;
            }
            string c = cDate.Trim();
            bool lSeparated = false;
            foreach (char ch in c)
            {
                if (ch < '0' || ch > '9')
                {
                    lSeparated = true;
                }
            }
            string[] aParts = new string[nFields];
            if (lSeparated)
            {
                List<string> aGroups = new List<string>();
                foreach (string cGroup in System.Text.RegularExpressions.Regex.Split(c, "[^0-9]+"))
                {
                    if (cGroup.Length > 0)
                    {
                        aGroups.Add(cGroup);
                    }
                }
                if (aGroups.Count < nFields)
                {
                    return __VODate.NullDate();
                }
                for (int i = 0; i < nFields; i++)
                {
                    aParts[i] = aGroups[i];
                }
            }
            else
            {
                for (int i = 0; i < nFields; i++)
                {
                    if (aStart[i] + aLen[i] > c.Length)
                    {
                        return __VODate.NullDate();
                    }
                    aParts[i] = c.Substring(aStart[i], aLen[i]);
                }
            }
            uint nDay = 0, nMonth = 0, nYear = 0;
            bool lDay = false, lMonth = false, lYear = false;
            for (int i = 0; i < nFields; i++)
            {
                uint n;
                if (!uint.TryParse(aParts[i], NumberStyles.None, CultureInfo.InvariantCulture, out n))
                {
                    return __VODate.NullDate();
                }
                if (aKind[i] == 'D')
                {
                    nDay = n;
                    lDay = true;
                }
                else if (aKind[i] == 'M')
                {
                    nMonth = n;
                    lMonth = true;
                }
                else
                {
                    nYear = n;
                    lYear = true;
                }
            }
            if (!lDay || !lMonth || !lYear || nYear > 9999 || nMonth > 12 || nDay > 31)
            {
                return __VODate.NullDate();
            }
            return ConDate(nYear, nMonth, nDay);
        }

        /// <summary>The value of an environment variable, or "" when it is not set.</summary>
        public static string GetEnv(string cVar)
        {
            string cValue = Environment.GetEnvironmentVariable(cVar);
            if (cValue == null)
            {
                cValue = "";
            }
            return cValue;
        }

        /// <summary>
        /// The executable's name: with its full path when lFull is true, else the file name only.
        /// </summary>
        public static string ExecName(bool lFull)
        {
            string cName = _ExecName();
            if (!lFull)
            {
                cName = System.IO.Path.GetFileName(cName);
            }
            return cName;
        }

        /// <summary>
        /// Whether OLE automation returns DateTime values as dates; read by OleAutoObject.
        /// </summary>
        public static bool OleDateTimeAsDate()
        {
            return AsDateValue;
        }

        /// <summary>The CPU setting (SetCPU).</summary>
        public static uint SetCPU()
        {
            return State.CPU;
        }
        #endregion

        #region Objects, arrays, macros
        /// <summary>Appends x to the array a and returns x.</summary>
        public static __Usual AAdd(__Array a, __Usual x)
        {
            a.Add(x);
            return x;
        }

        /// <summary>Reads the exported instance variable or property cName of o.</summary>
        public static __Usual IVarGet(object o, string cName)
        {
            return LateBoundGet(o, cName, false);
        }

        /// <summary>Tells whether u holds an object (usual type 6).</summary>
        public static bool IsObject(__Usual u)
        {
            return u.IsObject;
        }

        /// <summary>
        /// Compiles the text of an expression, such as "1 + 2", or of a codeblock, such as "{|x|
        /// x+1}", with the macro compiler and returns the block, unevaluated; MExec runs it.
        /// </summary>
        public static Codeblock MCompile(string cMacro)
        {
            bool isBlock = false;
            return new _Codeblock(State.MacroCompiler.Compile(cMacro, true, State.AppModule ?? typeof(Functions).Module, ref isBlock), cMacro);
        }
        #endregion

        #region Low-level files
        /// <summary>Reads up to n bytes from the file into buf and returns the count read.</summary>
        [CLSCompliant(false)]
        public static unsafe uint FRead3(void* pHandle, void* ptrBuffer, uint dwCount)
        {
            uint nRead = 0;
            if (ReadFile((IntPtr)pHandle, ptrBuffer, dwCount, &nRead, null))
            {
                FError(0);
            }
            else
            {
                __SetFError();
            }
            return nRead;
        }

        /// <summary>Writes n bytes from buf to the file and returns the count written.</summary>
        [CLSCompliant(false)]
        public static unsafe uint FWrite3(void* pHandle, void* ptrBuffer, uint dwCount)
        {
            uint nWritten = 0;
            if (WriteFile((IntPtr)pHandle, ptrBuffer, dwCount, &nWritten, null))
            {
                FError(0);
            }
            else
            {
                __SetFError();
            }
            return nWritten;
        }

        /// <summary>
        /// Reads up to dwCount bytes from the file into refC, decoded with code page 1252
        /// and then converted from OEM to ANSI when lOem2Ansi is set. Returns the count of
        /// bytes read.
        /// </summary>
        internal static unsafe uint RawRead(void* pHandle, ref string refC, uint dwCount, bool lOem2Ansi)
        {
            byte[] aBytes = new byte[dwCount];
            uint nRead = 0;
            fixed (byte* p = aBytes)
            {
                if (ReadFile((IntPtr)pHandle, p, dwCount, &nRead, null))
                {
                    FError(0);
                }
                else
                {
                    __SetFError();
                }
            }
            refC = Encoding.GetEncoding(1252).GetString(aBytes, 0, (int)nRead);
            if (lOem2Ansi)
            {
                refC = Oem2Ansi(refC);
            }
            return nRead;
        }

        /// <summary>
        /// Writes the first dwCount bytes of c (code page 1252, converted to OEM first
        /// when lAnsi2Oem is set). Returns the count of bytes written, 0 on failure.
        /// </summary>
        internal static unsafe uint RawWrite(void* pHandle, string c, uint dwCount, bool lAnsi2Oem)
        {
            if (lAnsi2Oem)
            {
                c = Ansi2Oem(c);
            }
            byte[] aBytes = Encoding.GetEncoding(1252).GetBytes(c);
            if (dwCount > (uint)aBytes.Length)
            {
                dwCount = (uint)aBytes.Length;
            }
            uint nWritten = 0;
            fixed (byte* p = aBytes)
            {
                if (WriteFile((IntPtr)pHandle, p, dwCount, &nWritten, null))
                {
                    FError(0);
                }
                else
                {
                    __SetFError();
                    nWritten = 0;
                }
            }
            return nWritten;
        }

        /// <summary>
        /// Reads one line of a text file, reading at most nBuffLen bytes (0 means 256). The line
        /// ends at CR LF, CR or LF, which are not returned; the file pointer is left after the
        /// line end. A line longer than the buffer comes back in pieces. At end of file the
        /// result is "".
        /// </summary>
        [CLSCompliant(false)]
        public static unsafe string FReadLine(void* pHandle, uint nBuffLen)
        {
            if (nBuffLen == 0)
            {
                nBuffLen = 256;
            }
            byte[] aBytes = new byte[nBuffLen];
            uint nRead = 0;
            fixed (byte* p = aBytes)
            {
                if (ReadFile((IntPtr)pHandle, p, nBuffLen, &nRead, null))
                {
                    FError(0);
                }
                else
                {
                    __SetFError();
                }
            }
            uint nLen = 0;
            while (nLen < nRead && aBytes[nLen] != 13 && aBytes[nLen] != 10)
            {
                nLen++;
            }
            uint nNext = nLen;
            if (nNext < nRead)
            {
                if (aBytes[nNext] == 13 && nNext + 1 < nRead && aBytes[nNext + 1] == 10)
                {
                    nNext += 2;
                }
                else
                {
                    nNext += 1;
                    // A CR that ends the buffer may be followed by the LF of the same line end.
                    byte bNext = 0;
                    if (aBytes[nLen] == 13 && nNext == nRead && FRead3(pHandle, &bNext, 1) == 1 && bNext != 10)
                    {
                        FSeek3(pHandle, -1, 1u);
                    }
                }
            }
            // The bytes read past the line end are given back by moving the file pointer.
            if (nNext < nRead)
            {
                FSeek3(pHandle, -(int)(nRead - nNext), 1u);
            }
            return Encoding.GetEncoding(1252).GetString(aBytes, 0, (int)nLen);
        }
        #endregion

        #region Bitmaps
        /// <summary>
        /// Draws the bitmap file cFileName into the window hWnd, at its own size or stretched to
        /// the window when lStretch is set, and gives a managed window the title cTitle. Returns
        /// false when the file cannot be loaded or drawn.
        /// </summary>
        [CLSCompliant(false)]
        public static unsafe bool ShowBitmap(void* hWnd, string cFileName, string cTitle, bool lStretch)
        {
            try
            {
                using (System.Drawing.Image oImage = System.Drawing.Image.FromFile(cFileName))
                using (System.Drawing.Graphics oGraphics = System.Drawing.Graphics.FromHwnd((IntPtr)hWnd))
                {
                    if (lStretch)
                    {
                        oGraphics.DrawImage(oImage, oGraphics.VisibleClipBounds);
                    }
                    else
                    {
                        oGraphics.DrawImage(oImage, 0, 0, oImage.Width, oImage.Height);
                    }
                }
                System.Windows.Forms.Control oWindow = System.Windows.Forms.Control.FromHandle((IntPtr)hWnd);
                if (oWindow != null && cTitle != null)
                {
                    oWindow.Text = cTitle;
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion
    }
}
