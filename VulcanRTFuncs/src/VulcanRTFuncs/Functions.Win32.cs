/*
 * Declares the static state and Win32 entry points shared by the runtime's helper functions, and
 * implements a group of those helpers. The P/Invoke declarations bind user32, kernel32, gdi32 and
 * oleaut32 for painting, bitmaps, palettes, file handles, locking, time conversion, global memory
 * and debug output. The helpers cover string-resource lookup, reading a field through a workarea
 * alias, checking whether two RDDs can transfer records field-for-field, array cloning, sizing and
 * insertion, and small string and number routines. Workarea helpers act on the process-wide
 * RuntimeState.CurrentWorkarea: one swaps it and restores it, another locks the RDD it resolves.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Vulcan;
using Vulcan.Internal;
using Vulcan.RDD;
using Vulcan.Runtime;
using RuntimeState = Vulcan.Runtime.State;

namespace VulcanRTFuncs
{
    /// <include file="VulcanRTFuncs.xml" path="doc/Functions/*" />
	[CompilerGlobalScope]
	public sealed partial class Functions
	{
		#region Constructors

		/// <summary>
		/// Keeps the class from being instantiated; every member declared here is static.
		/// </summary>
		private Functions()
		{
        }
		#endregion

		#region Fields
        /// <summary>
        /// These raw unmanaged pointers are static, so every thread and caller sees the same handle
        /// values; nothing here frees them.
        /// </summary>
        protected internal static unsafe void* hDIBInfo;
        protected internal static unsafe void* hDDBitmap;
        protected internal static ushort offBits;
        protected internal static unsafe void* hOldBitmap;
        protected internal static unsafe void* hMemDC;
        protected internal static bool DictEnabled;
        protected internal static bool LbOptimizationsEnabled;
        protected internal static string CachedTextOne;
        protected internal static string LastFileName;
        protected internal static ushort ColorTableSize;
        protected internal static string DateFormatString;
        protected internal static ushort ExtendedFlags;
        protected internal static bool IsInitialized;
        protected internal static ushort ItemCount;
        protected internal static string ResultText;
        protected internal static ushort ColumnIndex;
        protected internal static bool IsDeleted;
        protected internal static Random RandomSource;
        protected internal static uint AllocatedBytes;
        protected internal static uint FErrorCode;
        protected internal static Codeblock CurrentErrorBlock;
        protected internal static uint ErrorLevelValue;
        protected internal static uint gDOSErrorCode;
        /// <summary>
        /// Holds a single space character, allocated once and shared by every caller.
        /// </summary>
        protected internal static char[] TrimChars = new char[] { ' ' };
        protected internal static Regex _ValRegex;
        protected internal static bool ImplicitSymbolUppercase;
        internal static bool AsDateValue;
        internal static StaticLocalInitFlag AsDateInitFlag;
        internal static System.Collections.Hashtable FindClassTypeCache;
        internal static StaticLocalInitFlag FindClassCacheInit;
        internal static System.Collections.Hashtable FindClassCache;
        internal static StaticLocalInitFlag IVarCacheInitFlag;
        internal static System.Collections.Hashtable SendMethodCache;
        internal static StaticLocalInitFlag SendMethodCacheInitFlag;
        internal static __Array LiteralArray;
        internal static StaticLocalInitFlag CopyInitFlag;
        internal static bool LiteralInitialized;
        internal static StaticLocalInitFlag ColorInit;
        internal static bool ColorExitHandlerInstalled;
        internal static NumberFormatInfo CachedNumberFormat;
        #endregion

		#region Methods
        /// <summary>
        /// SetLastError=true lets Marshal.GetLastWin32Error report the failure reason after any of
        /// these calls; SuppressUnmanagedCodeSecurity skips the per-call security stack walk.
        /// </summary>
        [DllImport("user32.dll", ExactSpelling=true, CharSet=CharSet.Auto, SetLastError=true), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe bool InvalidateRect(void* hwnd, RECT* lpRect, bool bErase);

        [DllImport("kernel32.dll", ExactSpelling=true, CharSet=CharSet.Auto, SetLastError=true), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe bool SetFileTime(void* hFile, _WINFILETIME* lpCreationTime, _WINFILETIME* lpLastAccessTime, _WINFILETIME* lpLastWriteTime);

        [DllImport("gdi32.dll", ExactSpelling=true, CharSet=CharSet.Auto, SetLastError=true), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe void* SelectObject(void* hdc, void* hgdiobj);

        /// <summary>
        /// Bound to the wide entry point; CharSet.Auto marshals the name as Unicode on Windows,
        /// matching CreateFileW. On failure Win32 returns INVALID_HANDLE_VALUE (-1), not zero.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint="CreateFileW", ExactSpelling=true, CharSet=CharSet.Auto, SetLastError=true), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe IntPtr CreateFile(string lpFileName, uint dwDesiredAccess, uint dwShareMode, void* lpSecurityAttributes, uint dwCreationDisposition, uint dwFlagsAndAttributes, IntPtr hTemplateFile);

        [DllImport("kernel32.dll", ExactSpelling=true, CharSet=CharSet.Auto, SetLastError=true), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe bool GlobalUnlock(void* hMem);

        [DllImport("kernel32.dll", ExactSpelling=true, CharSet=CharSet.Auto, SetLastError=true), SuppressUnmanagedCodeSecurity]
        internal static extern bool SetEndOfFile(IntPtr hFile);

        [DllImport("kernel32.dll", ExactSpelling=true, CharSet=CharSet.Auto, SetLastError=true), SuppressUnmanagedCodeSecurity]
        internal static extern IntPtr GetCurrentProcess();

        [DllImport("kernel32.dll", ExactSpelling=true, CharSet=CharSet.Auto, SetLastError=true), SuppressUnmanagedCodeSecurity]
        internal static extern bool FlushFileBuffers(IntPtr hFile);

        /// <summary>
        /// Converts between FILETIME and the packed 16-bit FAT date and time words; FAT time has
        /// two-second resolution, so seconds can lose precision in a round trip.
        /// </summary>
        [DllImport("kernel32.dll", ExactSpelling=true, CharSet=CharSet.Auto, SetLastError=true), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe bool FileTimeToDosDateTime(_WINFILETIME* lpFileTime, ushort* lpFatDate, ushort* lpFatTime);

        [DllImport("user32.dll", ExactSpelling=true, CharSet=CharSet.Auto, SetLastError=true), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe void* BeginPaint(void* hwnd, PAINTSTRUCT* lpPaint);

        [DllImport("kernel32.dll", ExactSpelling=true, CharSet=CharSet.Auto, SetLastError=true), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe bool DosDateTimeToFileTime(ushort wFatDate, ushort wFatTime, _WINFILETIME* lpFileTime);

        [DllImport("user32.dll", ExactSpelling = true, CharSet = CharSet.Auto, SetLastError = true), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe bool GetWindowRect(void* hwnd, RECT* lpRect);

        /// <summary>
        /// GlobalLock returns a usable pointer for a handle from GlobalAlloc; each lock needs a
        /// matching GlobalUnlock before the handle is reallocated or freed.
        /// </summary>
        [DllImport("kernel32.dll", ExactSpelling=true, CharSet=CharSet.Auto, SetLastError=true), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe void* GlobalLock(void* hMem);

        [DllImport("user32.dll", ExactSpelling=true, CharSet=CharSet.Auto, SetLastError=true), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe bool OemToCharBuffA(void* lpszSrc, void* lpszDst, uint cchDstLength);

        [DllImport("gdi32.dll", ExactSpelling=true, CharSet=CharSet.Auto, SetLastError=true), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int StretchDIBits(void* hdc, int XDest, int yDest, int nDestWidth, int nDestHeight, int XSrc, int YSrc, int nSrcWidth, int nSrcHeight, void* lpBits, BITMAPINFO* lpBitsInfo, uint iUsage, uint Rop);

        /// <summary>
        /// CharSet.Unicode is explicit here, so the managed string is always passed as UTF-16 to
        /// the W entry point.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SetWindowTextW", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe bool SetWindowText(void* hwnd, string lpString);

        [DllImport("kernel32.dll", ExactSpelling=true, CharSet=CharSet.Auto, SetLastError=true), SuppressUnmanagedCodeSecurity]
        internal static extern bool UnlockFile(IntPtr hFile, uint dwFileOffsetLow, uint dwFileOffsetHigh, uint nNumberOfBytesToUnLockLow, uint nNumberOfBytesToUnLockHigh);

        /// <summary>
        /// Takes a pointer to a null-terminated ANSI buffer that the caller allocates and keeps
        /// alive for the call.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint="OutputDebugStringA", ExactSpelling=true, CharSet=CharSet.Auto, SetLastError=true), SuppressUnmanagedCodeSecurity]
		internal static extern void OutputDebugString([ActualType(typeof(PszString))] IntPtr lpOutputString);

		/// <summary>
		/// The StringBuilder needs at least nBufferSize characters of capacity; Win32 returns the
		/// number of characters copied, or 0 when the resource is missing.
		/// </summary>
		[DllImport("user32.dll", ExactSpelling=true, CharSet=CharSet.Auto, SetLastError=true), SuppressUnmanagedCodeSecurity]
        internal static extern int LoadStringW(IntPtr hInst, uint uID, StringBuilder lpBuffer, int nBufferSize);

        [DllImport("gdi32.dll", ExactSpelling=true, CharSet=CharSet.Auto, SetLastError=true), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe void* CreateCompatibleBitmap(void* hdc, int nWidth, int nHeight);

        /// <summary>
        /// SysAllocString returns a BSTR owned by the caller, which must release it with
        /// SysFreeString.
        /// </summary>
        [DllImport("oleaut32.dll", EntryPoint = "SysAllocString", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true), SuppressUnmanagedCodeSecurity]
        public static extern unsafe void* String2W(
            string sz);

        [DllImport("gdi32.dll", ExactSpelling=true, CharSet=CharSet.Auto, SetLastError=true), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int SetDIBitsToDevice(void* hdc, int xDest, int YDest, uint dwWidth, uint deHeight, int XSrc, int YSrc, uint uStartScan, uint cScanLines, void* lpvBits, BITMAPINFO* lpbmi, uint fuColorUse);

        [DllImport("kernel32.dll", ExactSpelling = true, CharSet = CharSet.Auto, SetLastError = true), SuppressUnmanagedCodeSecurity]
        internal static extern IntPtr GetModuleHandleW(string name);

        [DllImport("gdi32.dll", ExactSpelling=true, CharSet=CharSet.Auto, SetLastError=true), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe bool DeleteDC(void* hdc);

        [DllImport("kernel32.dll", ExactSpelling = true, CharSet = CharSet.Auto, SetLastError = true), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe void* GlobalFree(void* hMem);

        [DllImport("kernel32.dll", ExactSpelling=true, CharSet=CharSet.Auto, SetLastError=true), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe void* GlobalReAlloc(void* hMem, uint dwBytes, uint uFlags);

        [DllImport("gdi32.dll", ExactSpelling=true, CharSet=CharSet.Auto, SetLastError=true), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe void* CreateHalftonePalette(void* hdc);

        [DllImport("gdi32.dll", ExactSpelling=true, CharSet=CharSet.Auto, SetLastError=true), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe int GetDeviceCaps(void* hdc, int nIndex);

        /// <summary>
        /// FileTimeToLocalFileTime and LocalFileTimeToFileTime shift between UTC and local time
        /// using the current time-zone settings.
        /// </summary>
        [DllImport("kernel32.dll", ExactSpelling=true, CharSet=CharSet.Auto, SetLastError=true), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe bool LocalFileTimeToFileTime(_WINFILETIME* lpLocalFileTime, _WINFILETIME* lpFileTime);

        [DllImport("user32.dll", ExactSpelling = true, CharSet = CharSet.Auto, SetLastError = true), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe bool GetClientRect(void* hwnd, RECT* lpRect);

        [DllImport("kernel32.dll", ExactSpelling=true, CharSet=CharSet.Auto, SetLastError=true), SuppressUnmanagedCodeSecurity]
        internal static extern void OutputDebugStringA([ActualType(typeof(PszString))] IntPtr p);

        [DllImport("kernel32.dll", ExactSpelling=true, CharSet=CharSet.Auto, SetLastError=true), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe void GetSystemInfo(_winSYSTEM_INFO* lpSystemInfo);

        [DllImport("kernel32.dll", ExactSpelling=true, CharSet=CharSet.Auto, SetLastError=true), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe bool FileTimeToLocalFileTime(_WINFILETIME* lpFileTime, _WINFILETIME* lpLocalFileTime);

        [DllImport("gdi32.dll", ExactSpelling=true, CharSet=CharSet.Auto, SetLastError=true), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe uint RealizePalette(void* hdc);

        [DllImport("user32.dll", ExactSpelling=true, CharSet=CharSet.Auto, SetLastError=true), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe void* GetFocus();

        /// <summary>
        /// Bound to the ANSI SendMessageA, so messages that carry string pointers are interpreted
        /// as ANSI text.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessageA", ExactSpelling = true, CharSet = CharSet.Auto, SetLastError = true), SuppressUnmanagedCodeSecurity]
        public static extern unsafe int VOSendMessage(void* hwnd, uint nMsg, uint dwParam, int lParam);

        [DllImport("user32.dll", ExactSpelling=true, CharSet=CharSet.Auto, SetLastError=true), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe bool EndPaint(void* hwnd, PAINTSTRUCT* lpPaint);

        [DllImport("kernel32.dll", ExactSpelling=true, CharSet=CharSet.Auto, SetLastError=true), SuppressUnmanagedCodeSecurity]
        internal static extern bool CloseHandle(IntPtr p);

        [DllImport("gdi32.dll", ExactSpelling=true, CharSet=CharSet.Auto, SetLastError=true), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe void* CreatePalette(LOGPALETTE* lplgpl);

        /// <summary>
        /// Same ReadFile entry as below, but the marshaler pins a managed byte array for the call;
        /// nNumberOfBytesToRead must not exceed the array length.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint="ReadFile", ExactSpelling=true, CharSet=CharSet.Auto, SetLastError=true), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe bool ReadFileByteArray(IntPtr hFile, byte[] aBytes, int nNumberOfBytesToRead, int* lpNumberOfBytesRead, void* lpOverlapped);

        [DllImport("kernel32.dll", ExactSpelling=true, CharSet=CharSet.Auto, SetLastError=true), SuppressUnmanagedCodeSecurity]
        internal static extern void OutputDebugStringW(string s);

        /// <summary>
        /// dwLength should be the size of MEMORY_BASIC_INFORMATION; the call returns the bytes
        /// written to the buffer, or 0 on failure.
        /// </summary>
        [DllImport("kernel32.dll", ExactSpelling=true, CharSet=CharSet.Auto, SetLastError=true), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe uint VirtualQueryEx(IntPtr hProcess, IntPtr lpAddress, MEMORY_BASIC_INFORMATION* lpBuffer, uint dwLength);

        /// <summary>
        /// With IntPtr.Zero as the high part only 32-bit offsets are addressable; failure returns
        /// INVALID_SET_FILE_POINTER (0xFFFFFFFF).
        /// </summary>
        [DllImport("kernel32.dll", ExactSpelling=true, CharSet=CharSet.Auto, SetLastError=true), SuppressUnmanagedCodeSecurity]
        internal static extern uint SetFilePointer(IntPtr fFile, int lDistanceToMove, IntPtr lpDistanceToMoveHigh, uint dwMoveMethod);

        /// <summary>
        /// A DC from CreateCompatibleDC is released with DeleteDC; objects selected into it with
        /// SelectObject should be swapped back using the returned previous object first.
        /// </summary>
        [DllImport("gdi32.dll", ExactSpelling = true, CharSet = CharSet.Auto, SetLastError = true), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe void* CreateCompatibleDC(void* hDc);

        [DllImport("gdi32.dll", ExactSpelling=true, CharSet=CharSet.Auto, SetLastError=true), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe bool DeleteObject(void* hObject);

        [DllImport("kernel32.dll", ExactSpelling=true, CharSet=CharSet.Auto, SetLastError=true), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe bool ReadFile(IntPtr hFile, void* lpBuffer, uint nNumberOfBytesToRead, uint* lpNumberOfBytesRead, void* lpOverlapped);

        [DllImport("user32.dll", ExactSpelling=true, CharSet=CharSet.Auto, SetLastError=true), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe bool SetWindowPos(void* hwnd, void* hwndInsertAfter, int x, int y, int cx, int cy, uint uFlags);

        [DllImport("kernel32.dll", ExactSpelling=true, CharSet=CharSet.Auto, SetLastError=true), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe bool WriteFile(IntPtr hFile, void* lpBuffer, uint nNumberOfBytesToWrite, uint* lpNumberOfBytesWritten, void* lpOverlapped);

        [DllImport("user32.dll", ExactSpelling=true, CharSet=CharSet.Auto, SetLastError=true), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe bool CharToOemBuffA(void* lpszSrc, void* lpszDst, uint cchDstLength);

        [DllImport("kernel32.dll", ExactSpelling=true, CharSet=CharSet.Auto, SetLastError=true), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe void* GlobalAlloc(uint uFlags, uint dwBytes);
        
        /// <summary>
        /// The offset and length are split into low and high 32-bit halves; UnlockFile must be
        /// given exactly the same range to release the lock.
        /// </summary>
        [DllImport("kernel32.dll", ExactSpelling=true, CharSet=CharSet.Auto, SetLastError=true), SuppressUnmanagedCodeSecurity]
        internal static extern bool LockFile(IntPtr hFile, uint dwFileOffsetLow, uint dwFileOffsetHigh, uint nNumberOfBytesToLockLow, uint nNumberOfBytesToLockHigh);

        [DllImport("gdi32.dll", ExactSpelling=true, CharSet=CharSet.Auto, SetLastError=true), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe void* SelectPalette(void* hdc, void* hpal, bool bForceBackground);

        [DllImport("gdi32.dll", ExactSpelling=true, CharSet=CharSet.Auto, SetLastError=true), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe void* GetStockObject(int fnObject);

        /// <summary>
        /// Byte-array variant of WriteFile, sharing the same native entry point as the
        /// pointer-based declaration above.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint="WriteFile", ExactSpelling=true, CharSet=CharSet.Auto, SetLastError=true), SuppressUnmanagedCodeSecurity]
        internal static extern unsafe bool WriteFileByteArray(IntPtr hFile, byte[] aBytes, int nNumberOfBytesToWrite, int* lpNumberOfBytesWritten, void* lpOverlapped);

        /// <summary>
        /// Maps a numeric id to a localized string, never returning null or empty: unknown ids and
        /// unloadable names yield a message text instead. For example, an id that names no
        /// VOStringResources member returns ": attempted to load unknown string resource id "
        /// followed by that id.
        /// </summary>
        public static string __CavoStr(uint resid)
        {
            string resname = "";
            string resValue = "";
            // Enum.GetName returns null when no member of the enum has this value, which sends the
            // id to the error branch below.
            resname = Enum.GetName(typeof(VOStringResources), (object)resid);
            if (string.IsNullOrEmpty(resname))
            {
                resValue = ": attempted to load unknown string resource id " + resid.ToString();
            }
            else
            {
                // The main resource table is tried first; SR_VOSDK is consulted only when that
                // lookup gives null or empty text.
                resValue = SR.GetString(resname);
                if (string.IsNullOrEmpty(resValue))
                {
                    resValue = SR_VOSDK.GetString(resname);
                }
                if (string.IsNullOrEmpty(resValue))
                {
                    resValue = ": canot load string resource '" + resname + "'";
                }
            }
            return resValue;
        }

		/// <summary>
		/// Reads a field from the workarea named by an alias without leaving that workarea
		/// selected. An alias that resolves to workarea 0 raises a database error carrying the
		/// alias instead of returning a value.
		/// </summary>
		[DebuggerStepThrough]
		public static __Usual __FieldGetWa(string @alias, string fieldName)
		{
			uint selectedWA;
			uint currentWA;
			__Usual result;

			// Select returns the workarea number for the alias; 0 is the only value treated as
			// unresolved.
			selectedWA = (uint)Select(new __Usual[] {@alias});

            // Saved so the caller's workarea can be put back after the read.
            currentWA = RuntimeState.CurrentWorkarea;
			
			// Set the current workarea to the selected workarea and get the field value
			
			if (selectedWA != 0U)
			{
				RuntimeState.CurrentWorkarea = selectedWA;
				// The finally block restores the previous workarea even when __FieldGet throws, so
				// a failed read never leaves the alias selected.
				try
				{
					result = __FieldGet(fieldName);
				}
				finally
				{
					RuntimeState.CurrentWorkarea = currentWA;
				}
			}
			else
			{
				// Throw an exception, because the workarea alias is unknown

                throw Error.VODBError(ErrorCode.Base_Argument, (uint)SubCodes.EDB_BADALIAS, new __Array(new __Usual[] {@alias}));
			}
			
			return result;
		}

        /// <summary>
        /// Uses the runtime type of o, not its declared type; a null argument throws on GetType.
        /// </summary>
        public static __Array ClassTree(object o)
        {
            return TypeHierarchy(o.GetType());
        }

        /// <summary>
        /// Returns the count of UTF-16 code units, so a surrogate pair counts as two; null throws.
        /// </summary>
        public static uint MBSLen(string c)
        {
            return (uint)c.Length;
        }

		/// <summary>
		/// Returns false when CurrentWorkareaOrFail yields null; otherwise it holds the RDD's lock
		/// while moving, so concurrent calls on the same workarea run one at a time.
		/// </summary>
		public static bool VODBGoBottom()
		{
			bool functionReturnValue = default(bool);
			RDDBase oRDD;

			if ((oRDD = CurrentWorkareaOrFail("VULCANRTFUNCS.FUNCTIONS:VODBGOBOTTOM")) != null)
			{
				lock (oRDD)
				{
					functionReturnValue = oRDD.GoBottom();
				}
			}
			return functionReturnValue;
		}

        /// <summary>
        /// Fills dbti.lpTransItems with 0-based source and destination field indexes for each name
        /// in lpfn and reports whether a straight record copy would work. lpTransItems must have
        /// room for lpfn.uiFieldCount entries. Example: both sides hold A, B, C in that order,
        /// dbti.uiItemCount is 3 and the names are A, B, C; every position matches and, if types
        /// match, the result is true with three entries. With the destination ordered C, B, A, name
        /// A maps source 1 to destination 3, so the result is false, yet all three entries are
        /// still written.
        /// </summary>
        internal static bool IsStructureCompatible(DBTRANSINFO dbti, _FIELDNAMES lpfn,
            RDDBase src, RDDBase dst)
        {
            object oResult = null;
            uint i;
            uint nItem = 1U;
            bool lCompatible;
            uint nDstField = 0U;
            uint nSrcField = 0U;
            DBFFIELD fieldSrc;
            DBFFIELD fieldDst;

            // Info writes the field count into oResult, which is reused for every later Info and
            // FieldInfo call.
            src.Info(Vulcan.RDD.DBInfo.DBI_FCOUNT, ref oResult);
            nSrcField = Convert.ToUInt32(oResult);
            dst.Info(Vulcan.RDD.DBInfo.DBI_FCOUNT, ref oResult);
            nDstField = Convert.ToUInt32(oResult);
            // Since == binds tighter than &, this requires the preset item count, the source field
            // count and the destination field count to be equal before any name is checked.
            lCompatible = dbti.uiItemCount == nSrcField & nSrcField == nDstField;
            for (i = 1U; i <= lpfn.uiFieldCount; i++)
            {
                // nSrcField and nDstField now switch from field counts to the 1-based positions of the named
                // field. FieldIndex leaves 0 when the name is missing.
                src.FieldIndex(lpfn.lpbName[(int) (i - 1U)], ref nSrcField);
                dst.FieldIndex(lpfn.lpbName[(int) (i - 1U)], ref nDstField);
                // A name missing from either side clears the flag and adds no transfer entry, so nItem
                // does not advance.
                if (nSrcField == 0U | nDstField == 0U)
                {
                    lCompatible = false;
                }
                else
                {
                    // Entries are packed at nItem, not i, so skipped names leave no gaps;
                    // FieldIndex positions are 1-based and stored here 0-based.
                    dbti.lpTransItems[(int) (nItem - 1U)].uiSource = nSrcField - 1U;
                    dbti.lpTransItems[(int) (nItem - 1U)].uiDest = nDstField - 1U;
                    nItem++;
                    // Once the flag is false the structure lookups are skipped, but mapping
                    // continues so every matched name still gets an entry.
                    if (lCompatible)
                    {
                        src.FieldInfo(nSrcField - 1U, Vulcan.RDD.DBFieldInfo.DBS_STRUCT, ref oResult);
                        fieldSrc = (DBFFIELD)oResult;
                        dst.FieldInfo(nDstField - 1U, Vulcan.RDD.DBFieldInfo.DBS_STRUCT, ref oResult);
                        fieldDst = (DBFFIELD)oResult;
                        // Compatibility also needs the field to sit at the same position on both
                        // sides, not just have the same type.
                        lCompatible = nSrcField == nDstField && fieldSrc.SameTypeAs(fieldDst);
                    }

                }

            }

            // Overwrites the item count with the number of entries actually written, which is less
            // than lpfn.uiFieldCount when names were missing.
            dbti.uiItemCount = nItem - 1U;
            return lCompatible;
        }

		public static uint DBGetSelect()
		{
			return VODBGetSelect();
		}

		/// <summary>
		/// Widens the integer to a float, formats it with the given length and decimals, and
		/// returns the text as an ANSI pointer.
		/// </summary>
		public static PszString StrInt(int nNumber, uint nLength, uint nDecimals)
		{
			return ToAnsiPointer(Str3((__VOFloat) nNumber, nLength, nDecimals));
        }

		/// <summary>
		/// Returns null when __FindClass finds no type for the name, since the default of the
		/// reference type __Array is null.
		/// </summary>
		public static __Array MethodListClass(string c)
		{
            Type ovClass;
            __Array result = default(__Array);

            ovClass = __FindClass(c);
			if (ovClass != null)
			{
                result = GetMethodNames(ovClass);
			}
			return result;
		}

		/// <summary>
		/// Ordinal, 1-based position of the last match, with 0 for no match or a null or empty
		/// search string. Example: searching "b" in "abcb" gives LastIndexOf 3, returned as 4; a
		/// miss gives -1 + 1 = 0. A null target with a non-empty search string throws.
		/// </summary>
		public static uint RAt(string cSearch, string cTarget)
		{
            uint functionReturnValue = default(uint);
            if (!string.IsNullOrEmpty(cSearch))
            {
                functionReturnValue = (uint) (cTarget.LastIndexOf(cSearch, StringComparison.Ordinal) + 1);
            }
            return functionReturnValue;
        }

        /// <summary>
        /// The cast makes any n above int.MaxValue negative, and the string constructor then throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static string Space(uint n)
        {
            string s = new string(' ', (int)n);
            
            return s;
        }

        /// <summary>
        /// Copies an array element by element; null input returns null. Non-array elements are
        /// always copied with Clone. Nested arrays are shared by reference when lShallow is true;
        /// otherwise they are cloned recursively with lShallow false, so every level below is
        /// copied too.
        /// </summary>
        internal static __Array CloneArray(__Array a, bool lShallow)
		{
			__Array result = default(__Array);
			int i;
			int cnt;
			
			if (a != null)
			{
				cnt = a.Count;
				result = __Array.__ArrayNew(cnt);
				// The loop counter is 1-based while __GetElement and __SetElement take 0-based
				// indexes, hence i - 1 throughout.
				for (i = 1; i <= cnt; i++)
				{
					if (a.__GetElement(i - 1).IsArray)
					{
						if (lShallow)
						{
							result.__SetElement(a.__GetElement(i - 1), i - 1);
						}
						else
						{
							result.__SetElement(CloneArray((__Array) a.__GetElement(i - 1), false), i - 1);
						}
					}
					else
					{
						result.__SetElement(a.__GetElement(i - 1).Clone(), i - 1);
					}
				}
			}
			
			return result;
		}

        /// <summary>
        /// Math.Abs throws OverflowException for int.MinValue, whose positive value does not fit in
        /// an int.
        /// </summary>
        public static int AbsLong(int n)
        {
            return System.Math.Abs(n);
        }

        /// <summary>
        /// A codeblock whose PCount() is -1 is evaluated with no arguments and its result wrapped;
        /// any other codeblock is returned itself, unevaluated.
        /// </summary>
        public static __Usual MExec(Codeblock macro)
        {
            __Usual functionReturnValue;
            if (macro.PCount() == -1)
            {
                functionReturnValue = new __Usual(macro.EvalBlock(new object[0]));
            }
            else
            {
                functionReturnValue = macro;
            }

            return functionReturnValue;
        }

        /// <summary>
        /// Modifies and returns the same array. Its length never changes: after the insert the
        /// array is one longer, and the resize then drops the final element. For example, a
        /// three-element array grows to four, then returns to three, losing its old last value.
        /// </summary>
        public static __Array AIns(__Array a, uint nPos)
        {
            // this function inserts an empty element into an array at the desired position.

            a.Insert((int)nPos, __Usual._NIL);

            // shrink the array back to its original length.
            ASize(a, (uint)(a.Count - 1));

            return a;
        }

		/// <summary>
		/// A null array has length 0 rather than causing an exception.
		/// </summary>
		public static uint ALen(__Array aTarget)
		{
            uint functionReturnValue = default(uint);
            if (aTarget != null)
            {
                functionReturnValue = (uint)aTarget.Count;
            }
            return functionReturnValue;
        }

		/// <summary>
		/// Returns whatever OrdCondSet reports for a fixed list of eleven values: an empty string,
		/// NILs, four zeros and false flags in the positions OrdCondSet reads.
		/// </summary>
		public static bool DBClearOrderCondition()
		{
			return OrdCondSet(new __Usual[] { "", __Usual._NIL, false, __Usual._NIL, __Usual._NIL, 0, 0, 0, 0, false, false });
		}

		#endregion
    }
}
