/*
 * Implements a set of Visual Objects style runtime functions as static members of the shared
 * Functions class: memo line extraction and position mapping, a positional sprintf formatter,
 * database order, seek, append and BLOB wrappers, and getters/setters for runtime settings.
 * Functions marked with ClipperCallingConvention receive a loose params array, copy up to the
 * declared number of arguments into named locals and leave missing ones as NIL. Most order
 * functions forward to DBOrderInfo with an info code, then the bag, then the order, while the VODB
 * functions work on the current workarea and lock it around the RDD call. Setting functions share
 * Vulcan.Runtime.State and return the previous value before storing a new one.
 */
using System;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Security;
using System.Windows.Forms;
using System.Resources;
using Vulcan;
using Vulcan.Internal;
using Vulcan.RDD;
namespace VulcanRTFuncs
{
#pragma warning disable 1570, 1591

	public sealed partial class Functions
	{
		public static __Symbol SysAddAtomUpperA(PszString p)
		{
			// Converts the zero-terminated string to a managed string before creating the symbol.
			__Symbol symbol = new __Symbol(Functions.Psz2String(p), true);
			return symbol;
		}

		/// <summary>
		/// Integers pass through unchanged; a float is rounded up and returned as an integer when
		/// it fits in Int32, otherwise it stays a double, e.g. 2.1 gives 3 but 3e10 stays 3e10.
		/// </summary>
		public static __Usual Ceil(__Usual nValue)
		{
			__Usual result;
			if (nValue.IsInteger)
			{
				result = nValue;
			}
			else
			{
				if (!nValue.IsFloat)
				{
					throw Error.ArgumentError("VULCANRTFUNCS.FUNCTIONS:CEIL", "nValue", 1u, SR.GetString("ArgNotNumeric"), new __Array(new __Usual[]
					{
						nValue
					}));
				}
				double ceiling = (double)nValue;
				ceiling = Math.Ceiling(ceiling);
				// The range check keeps Convert.ToInt32 from throwing on values outside Int32.
				if (ceiling <= 2147483647.0 && ceiling >= -2147483648.0)
				{
					result = (__Usual)Convert.ToInt32(ceiling);
				}
				else
				{
					result = (__Usual)ceiling;
				}
			}
			return result;
		}

		[SuppressUnmanagedCodeSecurity]
		public unsafe static bool FClose(void* p)
		{
			// On success the file error is reset to 0; on failure __SetFError records the error,
			// so FError reflects this call either way.
			bool lClosed = Functions.CloseHandle((IntPtr)p);
			if (lClosed)
				FError(0);
			else
				__SetFError();
			return lClosed;
		}

		/// <summary>
		/// Only the first character is tested: digits, 'A'-'F' and 'a'-'f' give true, so "1Z" is
		/// true and "Z1" is false; null or "" gives false.
		/// </summary>
		public static bool IsXDigit(string c)
		{
			bool isXDigit = default(bool);
			if (!String.IsNullOrEmpty(c))
			{
				char ch = c[0];
				isXDigit = (char.IsDigit(ch) || ((ch >= '\u0041' && ch <= '\u0046') || (ch >= '\u0061' && ch <= '\u0066')));
			}
			return isXDigit;
		}

		public static bool IsXDigit(PszString c)
		{
			bool isXDigit = default(bool);
			// A null pointer gives false without reading the buffer.
			if (c != new PszString((string)null))
			{
				char ch = (char)c[0u];
				isXDigit = (char.IsDigit(ch) || ((ch >= '\u0041' && ch <= '\u0046') || (ch >= '\u0061' && ch <= '\u0066')));
			}
			return isXDigit;
		}

		/// <summary>
		/// Fills the shared runtime error record in place; Clear runs first so fields left from an
		/// earlier error do not mix with the new codes.
		/// </summary>
		internal static void SetErrorInfo(string funcName, uint gencode, uint subcode)
		{
			Vulcan.Runtime.ErrorInfo errInfo = Vulcan.Runtime.State.ErrInfo;
			errInfo.Clear();
			errInfo.SubSystem = "DBCMD";
			errInfo.Severity = 2u;
			errInfo.GenCode = gencode;
			errInfo.SubCode = subcode;
			errInfo.FuncSym = funcName;
		}

		public static bool Empty(__Usual x)
		{
			bool isEmpty = x.IsEmpty;
			return isEmpty;
		}

		public static bool VODBAppend(bool lReleaseLocks)
		{
			bool rc = default(bool);
			// If no workarea is selected, false is returned.
			RDDBase cwa = Functions.CurrentWorkareaOrFail("VULCANRTFUNCS.FUNCTIONS:VODBAPPEND");
			if (cwa != null)
			{
				// Locking the workarea serializes this append with other VODB calls that lock the
				// same workarea.
				lock (cwa)
				{
					rc = cwa.Append(lReleaseLocks);
				}
			}
			return rc;
		}

		[ClipperCallingConvention(new string[] { "xOrder", "cOrderBag" })]
		public static bool OrdIsUnique(params __Usual[] a)
		{
			bool result;
			__Usual xOrder = default(__Usual);
			__Usual cOrderBag = default(__Usual);
			if (a != null && a.Length > 0)
			{
				xOrder = a[0];
				if (a.Length > 1)
				{
					cOrderBag = a[1];
				}
			}
			// DBOrderInfo takes the bag before the order, the reverse of this function's parameter
			// order.
			result = (bool)Functions.DBOrderInfo(new __Usual[]
			{
				(int)Vulcan.RDD.DBOrderInfo.UNIQUE,
				cOrderBag,
				xOrder
			});
			return result;
		}

		public static bool Found()
		{
			bool result = Functions.VODBFound();
			return result;
		}

		/// <summary>
		/// Takes the alias from the file name without extension and accepts it only if it starts
		/// with a letter, a digit or one of the listed punctuation characters, e.g.
		/// "C:\data\_cust.dbf" gives "_cust" and true.
		/// </summary>
		internal static bool IsValidAliasName(string cFilename, ref string cAlias)
		{
			bool lGood = default(bool);
			try
			{
				cAlias = Path.GetFileNameWithoutExtension(cFilename);
				lGood = !String.IsNullOrEmpty(cAlias);
			}
			catch (ArgumentException)
			{
			}
			if (lGood && !char.IsLetterOrDigit(cAlias, 0) && "_`~!@#$%^&()-+={}[]';".IndexOf(cAlias[0]) == -1)
			{
				lGood = false;
			}
			return lGood;
		}

		public static bool _SetIntl()
		{
			bool result = true;
			return result;
		}

		public static bool _SetIntl(bool lNewSetting)
		{
			bool result = true;
			return result;
		}

		public static double Cot(double n)
		{
			double result = Math.Cos(n) / Math.Sin(n);
			return result;
		}

		/// <summary>
		/// Returns the previous setting and stores the new one.
		/// </summary>
		public static bool SetDeleted(bool d)
		{
			bool deleted = Vulcan.Runtime.State.Deleted;
			Vulcan.Runtime.State.Deleted = d;
			bool result = deleted;
			return result;
		}

		public static bool SetDeleted()
		{
			bool deleted = Vulcan.Runtime.State.Deleted;
			return deleted;
		}

		/// <summary>
		/// Obsolete with error true, so any call fails at compile time.
		/// </summary>
		[Obsolete("F2Bin() is not supported, use Real82Bin() instead", true)]
		public static string F2Bin(__VOFloat n)
		{
			string result = "";
			return result;
		}

		/// <summary>
		/// Scans dwCount characters and returns the 1-based position of the first one with a code
		/// at or below carriage return (13), or 0 if none; e.g. "ab\r" with count 3 gives 3.
		/// </summary>
		[CLSCompliant(false)]
		public static uint MemAtSpecial(PszString ptrBuff, uint dwCount)
		{
			if (ptrBuff == new PszString((string)null))
			{
				throw Error.NullArgumentError("MemAtSpecial", "ptrBuff", 1u);
			}
			uint result;
			for (uint i = 0u; i < dwCount; i += 1u)
			{
				if (ptrBuff[i] <= '\r')
				{
					result = i + 1u;
					return result;
				}
			}
			result = 0u;
			return result;
		}

		[ClipperCallingConvention(new string[] { "cMemo", "nLineLen", "nLineNum", "nTabSize", "lWrap" })]
		public static string MemoLine(params __Usual[] a)
		{
			__Usual cMemo = default(__Usual);
			__Usual nLineLen = default(__Usual);
			__Usual nLineNum = default(__Usual);
			__Usual nTabSize = default(__Usual);
			__Usual lWrap = default(__Usual);
			if (a != null && a.Length > 0)
			{
				cMemo = a[0];
				if (a.Length > 1)
				{
					nLineLen = a[1];
					if (a.Length > 2)
					{
						nLineNum = a[2];
						if (a.Length > 3)
						{
							nTabSize = a[3];
							if (a.Length > 4)
							{
								lWrap = a[4];
							}
						}
					}
				}
			}
			string memo = "";
			bool isMemoNull = default(bool);
			if (cMemo.IsString)
			{
				memo = (string)cMemo;
			}
			else
			{
				// A non-string memo is not an error here; it only forces the empty result below.
				isMemoNull = true;
			}
			int lineLen;
			if (nLineLen == Vulcan.__Usual._NIL)
			{
				lineLen = 79;
			}
			else
			{
				if (!nLineLen.IsNumeric)
				{
					throw Error.DataTypeError("MemoLine", "nLineLen", 2u, new __Array(new __Usual[]
					{
						nLineLen
					}));
				}
				lineLen = (int)nLineLen;
			}
			uint lineNum;
			if (nLineNum == Vulcan.__Usual._NIL)
			{
				lineNum = 1u;
			}
			else
			{
				if (!nLineNum.IsNumeric)
				{
					throw Error.DataTypeError("MemoLine", "nLineNum", 3u, new __Array(new __Usual[]
					{
						nLineNum
					}));
				}
				lineNum = (uint)nLineNum;
			}
			int tabSize;
			if (nTabSize == Vulcan.__Usual._NIL)
			{
				tabSize = 4;
			}
			else
			{
				if (!nTabSize.IsNumeric)
				{
					throw Error.DataTypeError("MemoLine", "nTabSize", 4u, new __Array(new __Usual[]
					{
						nTabSize
					}));
				}
				tabSize = (int)nTabSize;
			}
			bool lineWrap;
			if (lWrap == Vulcan.__Usual._NIL)
			{
				lineWrap = true;
			}
			else
			{
				if (!lWrap.IsLogic)
				{
					throw Error.DataTypeError("MemoLine", "lWrap", 5u, new __Array(new __Usual[]
					{
						lWrap
					}));
				}
				lineWrap = (bool)lWrap;
			}
			string result;
			if (!isMemoNull && lineNum != 0u && lineLen > 0 && lineLen <= 254)
			{
				// Starting the index at 0 makes GetMemoLine count lines from the beginning of the
				// memo.
				uint nIndex = default(uint);
				result = Functions.GetMemoLine(memo, lineNum, lineLen, tabSize, lineWrap, false, ref nIndex);
			}
			else
			{
				result = "";
			}
			return result;
		}

		public static byte[] VODBRecordGet()
		{
			byte[] record = default(byte[]);
			RDDBase cwa = Functions.CurrentWorkareaOrFail("VULCANRTFUNCS.FUNCTIONS:VODBRECORDGET");
			if (cwa != null)
			{
				cwa.GetRec(ref record);
			}
			return record;
		}

		public static uint Day(__VODate d)
		{
			uint result = (uint)d.Day;
			return result;
		}

		[ClipperCallingConvention(new string[] { "xOrder", "cOrdBag", "xVal" })]
		public static bool OrdKeyAdd(params __Usual[] a)
		{
			bool result;
			__Usual xOrder = default(__Usual);
			__Usual cOrdBag = default(__Usual);
			__Usual xVal = default(__Usual);
			if (a != null && a.Length > 0)
			{
				xOrder = a[0];
				if (a.Length > 1)
				{
					cOrdBag = a[1];
					if (a.Length > 2)
					{
						xVal = a[2];
					}
				}
			}
			result = (bool)Functions.DBOrderInfo(new __Usual[]
			{
				(int)Vulcan.RDD.DBOrderInfo.KEYADD,
				cOrdBag,
				xOrder,
				xVal
			});
			return result;
		}

		[Obsolete("'ToKata()' is not supported", true)]
		public static string ToKata(string s)
		{
			string result = s;
			return result;
		}

		internal static __Usual BuildArgError(uint dwArgType, uint dwArgNum)
		{
			__Usual result;
			Error errObj = Functions.ErrorBuild(Functions._VODBErrInfoPtr());
			errObj.SubSystem = "DBCMD";
			errObj.GenCode = 1u;
			errObj.Severity = 2u;
			errObj.CanDefault = false;
			errObj.CanRetry = false;
			errObj.CanSubstitute = false;
			errObj.ArgType = dwArgType;
			errObj.ArgNum = dwArgNum;
			result = (__Usual)errObj;
			return result;
		}

		public static bool Bin2Logic(string c)
		{
			bool result = (!String.IsNullOrEmpty(c) && c[0] != '\0');
			return result;
		}

		[ClipperCallingConvention(new string[] { "nFieldNo", "nStart", "nLen" })]
		public static __Usual BLOBGet(params __Usual[] a)
		{
			__Usual nFieldNo = default(__Usual);
			__Usual nStart = default(__Usual);
			__Usual nLen = default(__Usual);
			if (a != null && a.Length > 0)
			{
				nFieldNo = a[0];
				if (a.Length > 1)
				{
					nStart = a[1];
					if (a.Length > 2)
					{
						nLen = a[2];
					}
				}
			}
			return Functions.DBInfo(new __Usual[]
			{
				(int)Vulcan.RDD.DBInfo.DBI_BLOB_GET,
				(__Usual)new object[]
				{
					__Usual.ToObject(nFieldNo),
					__Usual.ToObject(nStart),
					__Usual.ToObject(nLen)
				}
			});
		}

		public static Codeblock FieldBlock(string cFieldName)
		{
			Codeblock cbField = default(Codeblock);
			uint fieldPos = default(uint);
			if (!String.IsNullOrEmpty(cFieldName))
			{
				fieldPos = FieldPos(cFieldName);
			}
			if (fieldPos != 0u)
			{
				string cCodeBlock = "{|SetVal| IIF( SetVal == NIL, __FieldGetNum(0), __FieldSetNum(0,SetVal) ) }";
				cCodeBlock = cCodeBlock.Replace("0", fieldPos.ToString());
				cbField = MCompile(cCodeBlock);
			}
			return cbField;
		}

		public static string MLine(__Usual cMemo, __Usual nLineNum)
		{
			string result = Functions.MLine(cMemo, nLineNum, 0u);
			return result;
		}

		/// <summary>
		/// Unlike MemoLine, a non-string memo raises an error. The line is read with fixed width
		/// 79, tab size 4 and wrapping, and is trimmed.
		/// </summary>
		public static string MLine(__Usual cMemo, __Usual nLineNum, uint nIndex)
		{
			string memo = "";
			if (cMemo.IsString)
			{
				memo = (string)cMemo;
			}
			else
			{
				throw Error.DataTypeError("MLine", "cMemo", 1u, new __Array(new __Usual[]
				{
					cMemo
				}));
			}
			uint lineNum;
			if (nLineNum == Vulcan.__Usual._NIL)
			{
				lineNum = 1u;
			}
			else
			{
				if (!nLineNum.IsNumeric)
				{
					throw Error.DataTypeError("MLine", "nLineNum", 2u, new __Array(new __Usual[]
					{
						nLineNum
					}));
				}
				lineNum = (uint)nLineNum;
			}
			string line;
			// An index at or past the end of the memo returns "" instead of reading.
			if (nIndex < memo.Length)
			{
				// nIndex is a by-value parameter here, so the caller's index is not advanced.
				line = Trim(Functions.GetMemoLine(memo, lineNum, 79, 4, true, false, ref nIndex));
			}
			else
			{
				line = "";
			}
			return line;
		}

		/// <summary>
		/// Same as the overload above, but the caller's index is updated so repeated calls can walk
		/// through the memo.
		/// </summary>
		public static string MLine(__Usual cMemo, __Usual nLineNum, ref uint nIndex)
		{
			string memo = "";
			if (cMemo.IsString)
			{
				memo = (string)cMemo;
			}
			else
			{
				throw Error.DataTypeError("MLine", "cMemo", 1u, new __Array(new __Usual[]
				{
					cMemo
				}));
			}
			uint lineNum;
			if (nLineNum == Vulcan.__Usual._NIL)
			{
				lineNum = 1u;
			}
			else
			{
				if (!nLineNum.IsNumeric)
				{
					throw Error.DataTypeError("MLine", "nLineNum", 2u, new __Array(new __Usual[]
					{
						nLineNum
					}));
				}
				lineNum = (uint)nLineNum;
			}
			string line;
			if (nIndex < memo.Length)
			{
				line = Trim(Functions.GetMemoLine(memo, lineNum, 79, 4, true, false, ref nIndex));
			}
			else
			{
				line = "";
			}
			// On return nIndex holds the position in the memo where the next line starts.
			nIndex += (uint)MemoLineLength(memo, (int)nIndex, 79, 4, true);
			return line;
		}

		/// <summary>
		/// Maps a character position in the memo to a {line, column} pair, where lines come from
		/// MemoLineLength with the given width, tab size and wrap, and the column counts display
		/// cells before the position.
		/// </summary>
		[ClipperCallingConvention(new string[] { "cMemo", "nLineLen", "nPos", "nTabSize", "lWrap" })]
		public static __Array MPosToLc(params __Usual[] a)
		{
			__Usual cMemo = default(__Usual);
			__Usual nLineLen = default(__Usual);
			__Usual nPos = default(__Usual);
			__Usual nTabSize = default(__Usual);
			__Usual lWrap = default(__Usual);
			if (a != null && a.Length > 0)
			{
				cMemo = a[0];
				if (a.Length > 1)
				{
					nLineLen = a[1];
					if (a.Length > 2)
					{
						nPos = a[2];
						if (a.Length > 3)
						{
							nTabSize = a[3];
							if (a.Length > 4)
							{
								lWrap = a[4];
							}
						}
					}
				}
			}
			string memo = "";
			bool useDefaultWhenNotSet = default(bool);
			if (cMemo.IsString)
			{
				memo = (string)cMemo;
			}
			else
			{
				// The flag starts the result at {0, 0} when the memo is not a string or no
				// position is given.
				useDefaultWhenNotSet = true;
			}
			int lineLen;
			if (nLineLen == Vulcan.__Usual._NIL)
			{
				lineLen = 79;
			}
			else
			{
				if (!nLineLen.IsNumeric)
				{
					throw Error.DataTypeError("MPosToLc", "nLineLen", 2u, new __Array(new __Usual[]
					{
						nLineLen
					}));
				}
				lineLen = (int)nLineLen;
			}
			int searchpos = default(int);
			if (nPos == Vulcan.__Usual._NIL)
			{
				useDefaultWhenNotSet = true;
			}
			else
			{
				if (!nPos.IsNumeric)
				{
					throw Error.DataTypeError("MPosToLc", "nPos", 3u, new __Array(new __Usual[]
					{
						nPos
					}));
				}
				searchpos = (int)nPos;
			}
			int tabSize;
			if (nTabSize == Vulcan.__Usual._NIL)
			{
				tabSize = 4;
			}
			else
			{
				if (!nTabSize.IsNumeric)
				{
					throw Error.DataTypeError("MPosToLc", "nTabSize", 4u, new __Array(new __Usual[]
					{
						nTabSize
					}));
				}
				tabSize = (int)nTabSize;
			}
			bool wordwrap;
			if (lWrap == Vulcan.__Usual._NIL)
			{
				wordwrap = true;
			}
			else
			{
				if (!lWrap.IsLogic)
				{
					throw Error.DataTypeError("MPosToLc", "lWrap", 5u, new __Array(new __Usual[]
					{
						lWrap
					}));
				}
				wordwrap = (bool)lWrap;
			}
			int line = 0;
			int column = 0;
			int nLineIdx = 0;
			int lineStart = 0;
			int nNext = default(int);
			// A position past the end of the memo or a line length outside 1..254 also yields {0,
			// 0}.
			if (!useDefaultWhenNotSet && searchpos <= memo.Length && lineLen > 0 && lineLen <= 254)
			{
				// Tab stops wider than the line are capped at the line length.
				if (tabSize > lineLen)
				{
					tabSize = lineLen;
				}
				int lLen = 1;
				line = 1;
				// Walks line by line; lineStart and the line count move on only while the next
				// line begins at or before the position, and a zero length stops the walk so it
				// cannot loop forever.
				while (nLineIdx < searchpos && lLen != 0)
				{
					lLen = Functions.MemoLineLength(memo, nLineIdx, lineLen, tabSize, wordwrap);
					nLineIdx += lLen;
					if (nLineIdx <= searchpos)
					{
						lineStart = nLineIdx;
						++line;
					}
				}
				int nI = lineStart;
				while (nI < searchpos)
				{
					int ch = (int)memo[nI];
					// A tab jumps to the next tab stop and a wide character takes two cells.
					if (ch == 9)
					{
						column = Functions.NextTabStop(column, tabSize);
					}
					else
					{
						if (Functions.IsWideChar(memo, nI, ref nNext))
						{
							column += 2;
						}
						else
						{
							++column;
						}
					}
					++nI;
				}
			}
			__Array result = new __Array(new __Usual[]
			{
				line,
				column
			});
			return result;
		}

		public static bool NewIndexLock()
		{
			__Usual nIndexMethod = default(__Usual);
			// Reads the current setting through RDD info 107 into the usual.
			Functions.VODBRDDInfo(107, ref nIndexMethod);
			bool result = (bool)nIndexMethod;
			return result;
		}

		/// <summary>
		/// Returns the previous setting from the overload above, then writes the new flag through
		/// the same info code.
		/// </summary>
		public static bool NewIndexLock(bool lFlag)
		{
			bool result = Functions.NewIndexLock();
			__Usual nLockMethod = lFlag;
			Functions.VODBRDDInfo(107, ref nLockMethod);
			return result;
		}

		/// <summary>
		/// Swaps the two bytes, e.g. 0x1234 becomes 0x3412; the ushort cast keeps the sign bit from
		/// leaking into the shifted high byte.
		/// </summary>
		public static short SwapShort(short s)
		{
			short result = (short)((int)s << 8 | (int)((ushort)s >> 8));
			return result;
		}

		/// <summary>
		/// Collects the public instance method names of the type as symbols, adding a name only
		/// when AScanExact finds no match in the array built so far, so overloads are meant to
		/// appear once.
		/// </summary>
		internal static __Array GetMethodNames(Type t)
		{
			__Array aNames = new __Array(new __Usual[0]);
			MethodInfo[] MI = t.GetMethods(BindingFlags.Instance | BindingFlags.Public);
			int nLen = MI.Length;
			for (int nI = 1; nI <= nLen; nI = nI + 1)
			{
				if (Functions.AScanExact(new __Usual[]
				{
					aNames,
					MI[nI - 1].Name
				}) == 0u)
				{
					Functions.AAdd(aNames, (__Usual)(__Symbol)MI[nI - 1].Name);
				}
			}
			return aNames;
		}

		public static bool FLock()
		{
			bool result = Functions.VODBFLock();
			return result;
		}

		/// <summary>
		/// Non-numeric input becomes 0, and numbers are clamped to 0..1, e.g. 5 gives 1 and -3
		/// gives 0.
		/// </summary>
		internal static short ClampScope(__Usual nScope)
		{
			if (!IsNumeric(nScope))
			{
				nScope = (__Usual)0;
			}
			nScope = (int)nScope;
			if (nScope < (__Usual)0)
			{
				nScope = (__Usual)0;
			}
			if (nScope > (__Usual)1)
			{
				nScope = (__Usual)1;
			}
			short result = (short)nScope;
			return result;
		}

		public static bool SetSoftSeek()
		{
			bool softSeek = Vulcan.Runtime.State.SoftSeek;
			return softSeek;
		}

		/// <summary>
		/// Returns the old soft-seek setting and stores the new one; DBSeek uses this setting when
		/// lSoft is not passed.
		/// </summary>
		public static bool SetSoftSeek(bool value)
		{
			bool result = Vulcan.Runtime.State.SoftSeek;
			Vulcan.Runtime.State.SoftSeek = value;
			return result;
		}

		public static bool _SetDict()
		{
			bool result = Functions.DictEnabled;
			return result;
		}

		/// <summary>
		/// Returns the previous dictionary flag and stores the new value.
		/// </summary>
		public static bool _SetDict(bool lNewValue)
		{
			bool result = Functions.DictEnabled;
			Functions.DictEnabled = lNewValue;
			return result;
		}

		public static string Symbol2String(__Symbol s)
		{
			string result = s.ToString();
			return result;
		}

		/// <summary>
		/// Finds the global class through the assembly's VulcanClassLibraryAttribute and invokes
		/// its public static method named funcname (case-insensitive) that takes one __Usual[].
		/// </summary>
		internal static bool InvokeGlobalFunction(Assembly a, string funcname, __Array args, ref __Usual funcret)
		{
			bool found = default(bool);
			string globalClassName = "";
			object[] cc = a.GetCustomAttributes(typeof(VulcanClassLibraryAttribute), false);
			// Without exactly one such attribute, nothing is searched and false is returned.
			if (cc.Length == 1)
			{
				globalClassName = ((VulcanClassLibraryAttribute)cc[0]).globalClassName;
				Type t = a.GetType(globalClassName);
				MethodInfo fi = t.GetMethod(funcname, BindingFlags.IgnoreCase | BindingFlags.Static | BindingFlags.Public, null, CallingConventions.Standard, new Type[]
				{
					typeof(__Usual[])
				}, null);
				if (fi != null)
				{
					// found means the method exists; funcret is set from whatever the invoked
					// method returns.
					found = true;
					__Usual[] callargs = new __Usual[args.Count];
					// Copies the 1-based loop over the __Array into a 0-based __Usual[] to match
					// the method signature.
					for (int e = 1; e <= args.Count; e = e + 1)
					{
						callargs[e - 1] = args.__GetElement(e - 1);
					}
					funcret = new __Usual(fi.Invoke(null, new object[]
					{
						callargs
					}));
				}
			}
			return found;
		}

		public static string OrdBagExt()
		{
			string result = (string)Functions.DBOrderInfo(new __Usual[]
			{
				(int)Vulcan.RDD.DBOrderInfo.BAGEXT
			});
			return result;
		}

		[Obsolete("'CreateGCDump()' is not supported", true)]
		public unsafe static uint CreateGCDump(void* pDump, uint nValType)
		{
			uint result = 0u;
			return result;
		}

		public static string FPathName()
		{
			string fPathName = Vulcan.Runtime.State.FPathName;
			return fPathName;
		}

		[ClipperCallingConvention(new string[] { "uOrder", "cOrdBag" })]
		public static __Usual OrdNumber(params __Usual[] a)
		{
			__Usual uOrder = default(__Usual);
			__Usual cOrdBag = default(__Usual);
			if (a != null && a.Length > 0)
			{
				uOrder = a[0];
				if (a.Length > 1)
				{
					cOrdBag = a[1];
				}
			}
			// A NIL bag is passed as "" to DBOrderInfo.
			if (IsNil(cOrdBag))
			{
				cOrdBag = (__Usual)"";
			}
			return Functions.DBOrderInfo(new __Usual[]
			{
				(int)Vulcan.RDD.DBOrderInfo.NUMBER,
				cOrdBag,
				uOrder
			});
		}

		/// <summary>
		/// With no current workarea this returns "" quietly, rather than going through
		/// CurrentWorkareaOrFail like the other VODB functions.
		/// </summary>
		public static string VODBRDDName()
		{
			string szName = "";
			RDDBase cwa = RDDBase.CurrentWorkarea;
			if (cwa != null)
			{
				cwa.SysName(ref szName);
			}
			else
			{
				szName = "";
			}
			return szName;
		}

		[ClipperCallingConvention(new string[] { "xValue", "lSoft", "lLast" })]
		public static bool DBSeek(params __Usual[] a)
		{
			__Usual xValue = default(__Usual);
			__Usual lSoft = default(__Usual);
			__Usual lLast = default(__Usual);
			if (a != null && a.Length > 0)
			{
				xValue = a[0];
				if (a.Length > 1)
				{
					lSoft = a[1];
					if (a.Length > 2)
					{
						lLast = a[2];
					}
				}
			}
			// lSoft defaults to the global soft-seek setting, lLast to false and the key to "".
			Default(ref lSoft, SetSoftSeek());
			Default(ref lLast, false);
			Default(ref xValue, "");
			bool success;
			// A false return from VODBSeek means the seek itself failed, so the error handler's
			// result is returned; otherwise the result is whether the key was found.
			if (!Functions.VODBSeek(xValue, (bool)lSoft, (bool)lLast))
			{
				success = (bool)Functions.DoError("DBSEEK");
			}
			else
			{
				success = Functions.VODBFound();
			}
			return success;
		}

		[ClipperCallingConvention(new string[] { "uOrder", "cOrdBag", "cFor" })]
		public static __Usual OrdFor(params __Usual[] a)
		{
			__Usual uOrder = default(__Usual);
			__Usual cOrdBag = default(__Usual);
			__Usual cFor = default(__Usual);
			if (a != null && a.Length > 0)
			{
				uOrder = a[0];
				if (a.Length > 1)
				{
					cOrdBag = a[1];
					if (a.Length > 2)
					{
						cFor = a[2];
					}
				}
			}
			if (IsNil(cOrdBag))
			{
				cOrdBag = (__Usual)"";
			}
			// Only a string condition is passed on; anything else is sent as NIL.
			if (!IsString(cFor))
			{
				cFor = Vulcan.__Usual._NIL;
			}
			return Functions.DBOrderInfo(new __Usual[]
			{
				(int)Vulcan.RDD.DBOrderInfo.CONDITION,
				cOrdBag,
				uOrder,
				cFor
			});
		}

		public static bool VODBSeek(__Usual xValue, bool lSoft)
		{
			bool result = Functions.VODBSeek(xValue, lSoft, false);
			return result;
		}

		public static bool VODBSeek(__Usual xValue, bool lSoft, bool lLast)
		{
			bool rc = default(bool);
			RDDBase cwa = Functions.CurrentWorkareaOrFail("VULCANRTFUNCS.FUNCTIONS:VODBSEEK");
			DBSCOPEINFO si = new DBSCOPEINFO();
			si.fLast = lLast;
			if (cwa != null)
			{
				// A NIL key or a string longer than 256 characters is rejected through the error
				// record and the seek returns false.
				if (IsNil(xValue) || (IsString(xValue) && ((string)xValue).Length > 256))
				{
					Functions.SetErrorInfo("VULCANRTFUNCS.FUNCTIONS:VODBSEEK", 1001u, "xValue", 1u, new __Array(new __Usual[]
					{
						xValue
					}));
				}
				else
				{
					DBSEEKINFO di = new DBSEEKINFO();
					di.lpval = __Usual.ToObject(xValue);
					di.fSoft = lSoft;
					di.fLast = lLast;
					// Scope set, seek and scope clear all run under the workarea lock, so the
					// fLast scope applies only to this seek.
					lock (cwa)
					{
						IntPtr pexpr = default(IntPtr);
						cwa.SetScope(si, ref pexpr);
						rc = cwa.Seek(di);
						cwa.ClearScope(IntPtr.Zero);
					}
				}
			}
			return rc;
		}

		/// <summary>
		/// A numeric format is read as a string resource id through __CavoStr; a string is used
		/// directly; any other type raises an argument error.
		/// </summary>
		public static string VO_Sprintf(__Usual format, params object[] args)
		{
			string result;
			if (IsNumeric(format))
			{
				result = Functions.VO_Sprintf((uint)format, args);
			}
			else
			{
				if (!IsString(format))
				{
					throw Error.ArgumentError("VULCANRTFUNCS.FUNCTIONS:VO_SPRINTF", "format", 1u, new __Array(new __Usual[]
					{
						format
					}));
				}
				result = Functions.VO_Sprintf((string)format, args);
			}
			return result;
		}

		public static string VO_Sprintf(uint format, params object[] args)
		{
			string result = Functions.VO_Sprintf(Functions.__CavoStr(format), args);
			return result;
		}

		/// <summary>
		/// Without a leading "%V" the format is returned unchanged and the arguments are ignored;
		/// an empty format yields "&lt;missing format string&gt;" followed by each argument after "
		/// | ".
		/// </summary>
		public static string VO_Sprintf(string format, params object[] args)
		{
			string msg = "";
			int nMaxArgs = args.Length;
			int i;
			if (String.IsNullOrEmpty(format))
			{
				msg = "<missing format string>";
				for (i = 1; i <= nMaxArgs; i = i + 1)
				{
					msg = msg + " | " + args[i - 1];
				}
			}
			else
			{
			    bool sprintfError = default(bool);
				// A prefix of "%V<digit><type>" specs gives the argument order; each spec takes
				// argument number digit for the next "%<type>" and turns that placeholder into
				// {i-1}.
				if (format.StartsWith("%V"))
				{
					// args is reordered in place, so the clone keeps the original order for
					// lookups and for the error message.
					object[] oldargs = (object[])args.Clone();
					msg = format;
					i = 1;
					while (msg.StartsWith("%V") && i <= nMaxArgs)
					{
						char arg = msg[2];
						char c = arg;
						if (Char.IsDigit(c))
						{
							// The digit is 1-based, so '2' selects oldargs[1].
							args[i - 1] = oldargs[c - '0' - '\u0001'];
						}
						else
						{
						    sprintfError = true;
							break;
						}
						// The placeholder searched for is '%' followed by the fourth character of
						// the original format, the type letter of the first spec.
						int idx = msg.IndexOf("%" + format[3].ToString());
						if (idx == -1)
						{
						    sprintfError = true;
							break;
						}
						msg = msg.Remove(idx, 2);
						msg = msg.Insert(idx, "{" + (i - 1).ToString() + "}");
						// Drops the four-character spec just used, so the next one moves to the
						// start of msg.
						msg = msg.Remove(0, 4);
						++i;
					}
					if (sprintfError)
					{
						msg = "<error in format string: '" + format + "'>";
						for (i = 1; i <= nMaxArgs; i = i + 1)
						{
							msg = msg + " | " + oldargs[i - 1];
						}
					}
					else
					{
						// Removes the separator character after the spec prefix; e.g. "%V2s%V1s
						// Hello %s and %s" with ("A","B") becomes "Hello {0} and {1}" with args
						// ("B","A"), giving "Hello B and A".
						msg = msg.Remove(0, 1);
						msg = string.Format(msg, args);
					}
				}
				else
				{
					msg = format;
				}
			}
			return msg;
		}

		/// <summary>
		/// Returns the input unchanged.
		/// </summary>
		public static string Wide2Multi(string cStr)
		{
			string result = cStr;
			return result;
		}

		public static uint AtLine2(string cSearch, string cTarget)
		{
			uint result = AtLine(cSearch, cTarget);
			return result;
		}

		public static __Array ArrayCreate(uint nSize)
		{
			__Array result = __Array.__ArrayNew((int)nSize);
			return result;
		}

		[Obsolete("'SBToDB()' is not supported", true)]
		public static string SBToDB(string s)
		{
			string result = s;
			return result;
		}

		public static __Array DBRLockList()
		{
			__Array result = default(__Array);
			uint[] oLocks;
			int l;
			__Usual nLocks = 0;
			// If the lock count cannot be read, the error handler runs and null is returned.
			if (!Functions.VODBInfo((uint)Vulcan.RDD.DBInfo.DBI_LOCKCOUNT, ref nLocks))
			{
				Functions.DoError("DBRLOCKLIST");
			}
			else
			{
				oLocks = (uint[])__Usual.ToObject(Functions.DBInfo(new __Usual[]
				{
					(int)Vulcan.RDD.DBInfo.DBI_GETLOCKARRAY
				}));
				// The result array has one element per locked record.
				result = ArrayNew(new __Usual[]
				{
					nLocks
				});
				// Copies exactly nLocks entries from the locked-record list, so the list from
				// DBInfo(DBI_GETLOCKARRAY) must hold at least that many elements.
				for (l = 1; (__Usual)l <= nLocks; l = l + 1)
				{
					result.__SetElement(oLocks[l - 1], (int)l - 1);
				}
			}
			return result;
		}

		[ClipperCallingConvention(new string[] { "uOrder", "cOrdBag" })]
		public static string OrdKey(params __Usual[] a)
		{
			__Usual uOrder = default(__Usual);
			__Usual cOrdBag = default(__Usual);
			if (a != null && a.Length > 0)
			{
				uOrder = a[0];
				if (a.Length > 1)
				{
					cOrdBag = a[1];
				}
			}
			if (IsNil(cOrdBag))
			{
				cOrdBag = (__Usual)"";
			}
			__Usual Key = default(__Usual);
			// Returns "" when the order expression cannot be read.
			if (!Functions.VODBOrderInfo((uint)Vulcan.RDD.DBOrderInfo.EXPRESSION, (string)cOrdBag, uOrder, ref Key))
			{
				Key = (__Usual)"";
			}
			return (string)Key;
		}

		public static _RDDLIST __AllocRddList(__Array aRdds)
		{
			_RDDLIST result = new _RDDLIST(aRdds);
			return result;
		}

		public static __Symbol AsSymbol(string s)
		{
			__Symbol result = new __Symbol(s, true);
			return result;
		}

		public static __Symbol AsSymbol(__Symbol s)
		{
			__Symbol result = s;
			return result;
		}

		public static __Symbol AsSymbol(PszString p)
		{
			__Symbol result = new __Symbol(Functions.Psz2String(p), true);
			return result;
		}

		/// <summary>
		/// Accepts a string, a zero-terminated string or a symbol; any other type raises a data
		/// type error.
		/// </summary>
		public static __Symbol AsSymbol(__Usual uValue)
		{
			__Symbol result;
			switch (uValue.UsualType)
			{
			case Vulcan.UsualType.STRING:
			    {
			            result = new __Symbol((string)uValue, true);
				        break;
			    }
			case Vulcan.UsualType.PSZ:
			    {
		            result = new __Symbol(Functions.Psz2String((
                            PszString)uValue), true);
		            break;
			    }
			case Vulcan.UsualType.SYMBOL:
			    {
			            result = (__Symbol)uValue;
			            break;
			    }
			default:
			    {
			            throw Error.DataTypeError("VULCANRTFUNCS.FUNCTIONS:ASSYMBOL", "uValue", 1u, new __Array(new __Usual[]
					    {
						    uValue
					    }));
			    }
			}
			return result;
		}

		/// <summary>
		/// Obsolete with error true, so callers cannot compile against it; the body only forwards
		/// the size to MemAlloc and ignores the group.
		/// </summary>
		[Obsolete("'MemGrpAlloc()' is not supported, returning MemAlloc in stead", true)]
		public unsafe static void* MemGrpAlloc(uint nGroup, uint nSize)
		{
			void* result = Functions.MemAlloc(nSize);
			return result;
		}
	}

#pragma warning restore 1570, 1591
}
