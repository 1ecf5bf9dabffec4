using System;
using System.Text;
using System.Windows.Forms;
using Vulcan;
using Vulcan.Internal;
using Vulcan.Runtime;
using Vulcan.RDD;

namespace VulcanRTFuncs
{
	public sealed partial class Functions
	{
		/// <summary>
		/// Make a binary string printable
		/// </summary>
		/// <param name="aBytes">The unsigned string</param>
		/// <param name="aChars">The output signed buffer</param>
		/// <param name="nLength">The number of character to process</param>
		internal static int UuEncode(System.Byte[] aBytes, System.Char[] aChars, System.Int32 nLength)
		{
			System.Byte byte1;
			System.Byte byte2;
			System.Byte byte3;
			System.UInt32 uiResult;

			System.Int32 nOutPos;
			System.Int32 nInPos;

			// The first character holds nLength modulo 64, plus 32. Each group of three input
			// bytes then becomes four characters, each holding six bits plus 32. aChars must hold
			// 1 + 4 * ceil(nLength / 3) characters. For 4 bytes that is 9; for 0 bytes only the
			// header is written.
			nOutPos = 1;
			uiResult = (uint)(((nLength & 0x3F) + 32));
			aChars[nOutPos - 1] = (System.Char) uiResult;

			for (nInPos = 1;  nInPos <= nLength; nInPos += 3)
			{
				if (nInPos > nLength)
					byte1 =  0;
				else
					byte1 =  (System.Byte) aBytes[nInPos - 1];

				if (nInPos + 1 > nLength)
					byte2 =  0;
				else
					byte2 =  (System.Byte)aBytes[nInPos + 1 - 1];

				if (nInPos + 2 > nLength)
					byte3 =  0;
				else
					byte3 = (System.Byte) aBytes[nInPos + 2 - 1];

				// Bytes past nLength count as zero. For example, 0x4D 0x61 0x6E split into 19, 22,
				// 5 and 46, which are written as characters 51, 54, 37 and 78.
				uiResult = (uint)(byte1 >> 2);

				nOutPos ++;
				aChars[nOutPos - 1] = (System.Char) ( unchecked( (uiResult & 0x3F) + 32));
				uiResult =     (uint)(((byte1 << 4) & 0x30) );
				uiResult |=    (uint)((byte2 >> 4) & 0xf);

				nOutPos ++;
				aChars[nOutPos - 1] = (System.Char) ( unchecked( (uiResult & 0x3F) + 32));
				uiResult =     (uint)(((byte2 << 2) & 0x3c) );
				uiResult |=    (uint)((byte3 >> 6) & 0x3);

				nOutPos ++;
				aChars[nOutPos - 1] = (System.Char) unchecked( ( uiResult & 0x3F) + 32);

				uiResult = (uint)(byte3 & 0x3F);
				nOutPos ++;
				aChars[nOutPos - 1] = (System.Char) (unchecked( (uiResult & 0x3F) + 32));
			}

			// nOutPos is 1-based and points at the last character written, so it equals the number
			// of characters written.
			return nOutPos;
		}


		[ClipperCallingConvention(new string[] { "aArray", "startIndex", "nCount", "cbOrder" })]
		public static __Array ASort( params __Usual[] args )
		{
			__Array a;
			__Usual aArray = default(__Usual);
			__Usual startIndex = default(__Usual);
			__Usual nCount = default(__Usual);
			__Usual cbOrder = default(__Usual);
			if (args != null && args.Length > 0)
				aArray = args[0];
			if (args != null && args.Length > 1)
				startIndex = args[1];
			if (args != null && args.Length > 2)
				nCount = args[2];
			if (args != null && args.Length > 3)
				cbOrder = args[3];
			// Make sure start and count are set
			Default(ref startIndex, (__Usual)1);
			// The default count runs from startIndex to the last element. For ALen 10 and start 3,
			// that is 8 elements.
			Default(ref nCount, (__Usual)ALen((__Array)aArray) - startIndex + (__Usual)1);
			if (! aArray.IsArray)
			{
				throw Error.ArgumentError("VULCANRTFUNCS.FUNCTIONS:ASORT", nameof(aArray), 1, new __Array(new __Usual[] { aArray }));
			}
			// If not NIL, check that the code block takes two arguments
			if (__Usual.__InexactNotEquals(cbOrder, __Usual._NIL)  &&  (! cbOrder.IsCodeBlock  ||  ((Codeblock)cbOrder).PCount() != 2))
			{
				throw Error.ArgumentError("VULCANRTFUNCS.FUNCTIONS:ASORT", nameof(cbOrder), 4, new __Array(new __Usual[] { cbOrder }));
			}
			// Make sure start and count are numeric
			EnforceNumeric(ref startIndex);
			EnforceNumeric(ref nCount);
			// Do the sorting using default comparer
			if (cbOrder == __Usual._NIL)
			{
				((__Array)aArray).Sort((int)startIndex, (int)nCount, null);
			}
			else
			{
				((__Array)aArray).Sort((int)startIndex, (int)nCount, (System.Collections.IComparer)new ArraySortComparer((Vulcan.Runtime.ICodeblock)__Usual.ToObject(cbOrder)));
			}
			// The array is sorted in place, and the same array is returned.
			a =   ((__Array)(aArray));
			return a;
		}

		public static string MBTrim( string s )
		{
			string a;
			// Only the end is trimmed, by the characters in TrimChars.
			a =   s.TrimEnd(TrimChars);
			return a;
		}

		public static string VODBOrdBagExt()
		{
			RDDBase oRDD;
			string cResult;
			// Get an RDD object and get the default bag extension
			cResult = "";
			oRDD = CurrentWorkareaOrFail("VULCANRTFUNCS.FUNCTIONS:VODBORDBAGEXT");
			// ".NTX" is returned only when no RDD object comes back.
			if (oRDD != null)
			{
				DBORDERINFO oOrderInfo;
				oOrderInfo = new DBORDERINFO();
				oRDD.OrderInfo(Vulcan.RDD.DBOrderInfo.BAGEXT, oOrderInfo);
				cResult = (string)oOrderInfo.itmResult;
			}
			else
				cResult = ".NTX";
			return cResult;
		}

		// <summary>
		// Converts a militaty time to AM/PM format.
		// </summary>
		// <param name="c">A string in the HH:MM:SS format to convert.</param>
		// <returns>An AM or PM string representing the time.</returns>
		public static string AmPm( string c )
		{
			System.Int32 nHour;
			System.Int32 nMinute;
			System.Int32 nSecond;
			string cTime;
			cTime = "";
			if (c.Length == 8)
			{
				// First check if the string is parsable
				nHour =  (System.Int32) GetNumber(c, 0, 2);
				nMinute =  (System.Int32) GetNumber(c, 3, 2);
				nSecond =  (System.Int32) GetNumber(c, 6, 2);
				// The separators at positions 3 and 6 are not checked. Minutes and seconds up to
				// 60 pass. Any other input gives "".
				if ((nHour >= 0 && nHour <= 23) && (nMinute >= 0 && nMinute <= 60 && nSecond >= 0 && nSecond <= 60))
				{
					cTime = _TimeString(nHour, nMinute, nSecond, true, GetAMExt(), GetPMExt());
				}
			}
			return cTime;
		}

		[ClipperCallingConvention(new string[] { "cFile", "acFields", "cbForCondition", "cbWhileCondition", "nNext", "nRecord", "lRest", "cDriver", "acRDDs" })]
		public static System.Boolean DBCopy( params __Usual[] args )
		{
			unchecked
			{
				__Usual cFile = default(__Usual);
				__Usual acFields = default(__Usual);
				__Usual cbForCondition = default(__Usual);
				__Usual cbWhileCondition = default(__Usual);
				__Usual nNext = default(__Usual);
				__Usual nRecord = default(__Usual);
				__Usual lRest = default(__Usual);
				__Usual cDriver = default(__Usual);
				__Usual acRDDs = default(__Usual);
				if (args != null && args.Length > 0)
					cFile = args[0];
				if (args != null && args.Length > 1)
					acFields = args[1];
				if (args != null && args.Length > 2)
					cbForCondition = args[2];
				if (args != null && args.Length > 3)
					cbWhileCondition = args[3];
				if (args != null && args.Length > 4)
					nNext = args[4];
				if (args != null && args.Length > 5)
					nRecord = args[5];
				if (args != null && args.Length > 6)
					lRest = args[6];
				if (args != null && args.Length > 7)
					cDriver = args[7];
				if (args != null && args.Length > 8)
					acRDDs = args[8];
				// Save Ansi setting
				bool lAnsi;
				bool lTableAnsi;
				uint nArea;
				uint nDestArea;
				__Usual consOnFailure;
				__Array lsArray;
				System.Boolean lCopyOK;
				// Get Ansi setting
				lAnsi = SetAnsi();
				// Get current work area
				nArea = VODBGetSelect();
				nDestArea = 0;
				lCopyOK = false;
				// The previous error block comes back and is kept in consOnFailure. The break
				// block installed here sends any error raised below to the catch. The previous
				// block is put back after the sequence and also receives the error.
				consOnFailure = (__Usual) __ErrorBlockNoWarning((Codeblock)new Codeblocks.BreakBlock());
				try
				{
					Vulcan.Internal.CompilerServices.EnterBeginSequence();
					try
					{
						if (! Used())
						{
							object oBreak = __Usual.ToObject(BuildDbCommandError());
							if (!(oBreak is System.Exception))
								oBreak = new VulcanWrappedException(oBreak);
							throw (System.Exception) oBreak;
						}
						lTableAnsi = (bool) DBInfo((__Usual)(int)Vulcan.RDD.DBInfo.DBI_ISANSI);
						// A plain file copy is used only when no fields, conditions, scope, driver
						// or RDD list are given. DBI_ISANSI must also equal the saved ANSI
						// setting, DBI_MEMOHANDLE must be NIL and ORDERCOUNT must be 0. Any of
						// these forces the create, open and transfer path.
						if (Empty( acFields )  &&   IsNil( cbForCondition )   &&   IsNil( cbWhileCondition )   &&
								 IsNil( nNext )   &&   IsNil( nRecord )   &&   Empty( lRest )   &&
								 IsNil( cDriver )   &&   IsNil( acRDDs )   &&   lTableAnsi == lAnsi   &&
								 DBInfo((__Usual)(int)Vulcan.RDD.DBInfo.DBI_MEMOHANDLE) == new __Usual((object) null)   &&   DBOrderInfo((__Usual)(int)Vulcan.RDD.DBOrderInfo.ORDERCOUNT) == (__Usual) 0)
						{
							// Use file copy for files that do not use codeblocks as conditions
							lCopyOK =   DBFileCopy(DBInfo((__Usual)(int)Vulcan.RDD.DBInfo.DBI_FILEHANDLE), cFile, DBInfo((__Usual)(int)Vulcan.RDD.DBInfo.DBI_FULLPATH));
						}
						else
						{
							// Create the destination file
							lsArray =   __DBFLEDIT(DBStruct(), (__Array) acFields, null);
							if (Empty( (__Usual) lsArray ))
							{
								object oBreak = __Usual.ToObject(BuildArgError(5, 2));
								if (!(oBreak is System.Exception))
									oBreak = new VulcanWrappedException(oBreak);
								throw (System.Exception) oBreak;
							}
							DBCreate( cFile, (__Usual) lsArray, cDriver, __Usual._NIL, (__Usual) __UniqueAlias((string) cFile), __Usual._NIL, __Usual._NIL, acRDDs);
							// Set Ansi setting hard when needed
							if (! lAnsi   &&   (bool) DBInfo((__Usual)(int)Vulcan.RDD.DBInfo.DBI_ISANSI))
							{
								SetAnsi( true );
							}
							// Open destination file
							DBUseArea( (__Usual) true, cDriver, cFile, (__Usual) __UniqueAlias((string) cFile), __Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, acRDDs);
							// Return to the source work area
							VODBSelect(nArea, ref nDestArea);
							// Exceute the DBCOPY
							lCopyOK =   DBTrans((__Usual) nDestArea, (__Usual) lsArray, cbForCondition, cbWhileCondition, nNext, nRecord, lRest);
							// Close destination file if it is opened in a workarea
							if (nDestArea != 0)
							{
								// The destination area is closed only when one was recorded. The
								// source area is selected again afterwards either way.
								VODBSetSelect((int) nDestArea);
								VODBCloseArea();
							}
							// Need to return to workarea!
							VODBSetSelect((int) nArea);
						}
					}
					finally
					{
						// This pairs with EnterBeginSequence and runs even when an error leaves
						// the try block.
						Vulcan.Internal.CompilerServices.ExitBeginSequence();
					}
				}
				catch (System.Exception exception)
				{
					object oError = exception;
					// A thrown value can arrive in three forms: wrapped by the runtime as a
					// non-exception throw, wrapped as a BREAK value, or as a plain .NET exception.
					// Each is reduced to a single value here, and plain exceptions are wrapped
					// into Error.
					if (oError is System.Runtime.CompilerServices.RuntimeWrappedException)
						oError = ((System.Runtime.CompilerServices.RuntimeWrappedException) oError).WrappedException;
					if (oError is VulcanWrappedException)
						oError = ((VulcanWrappedException) oError).value;
					else if (!(oError is Error) && oError is System.Exception)
						oError = Error._WrapRawException((System.Exception) oError);
					__Usual e = new __Usual(oError);
					// As on the normal path, the destination is closed and the source selected again.
					if (nDestArea != 0)
					{
						VODBSetSelect((int) nDestArea);
						VODBCloseArea();
					}
					VODBSetSelect((int) nArea);
					// ANSI is restored before the caller's error block runs, so that block sees
					// the setting as it was before DBCOPY.
					SetAnsi( lAnsi );
					((Error) __Usual.ToObject(e)).FuncSym = new __Symbol("DBCOPY");
					Eval(consOnFailure, new __Usual[] { e });
				}
				// Restore error handler
				__ErrorBlockNoWarning((Codeblock) consOnFailure);
				// This runs on both the success and the error path. It undoes the forced
				// SetAnsi(true) made for the destination.
				SetAnsi( lAnsi );
				return lCopyOK;
			}
		}

		public static System.Boolean VODBCommitAll()
		{
			unchecked
			{
				System.UInt32 nArea;
				// Assume success
				System.Boolean lCommitOK;
				// The result stays true unless a Flush call returns false.
				lCommitOK =   true;
				for (nArea =  1; nArea <= RDDBase.MaxWorkareas; nArea ++)
				{
					if ((RDDBase.GetArea(nArea) != (Object)null))
					{
						if (! RDDBase.GetArea(nArea).Flush())
							lCommitOK =   false;
					}
				}
				return lCommitOK;
			}
		}

		/// <summary>
		/// Native [...] != [...] 
		/// When Exactness ON (SET EXACT ON) this returns FALSE ONLY when the two strings ARE EXACTLY equal, even the length must be the same
		/// When EXACTness OFF (SET EXACT OFF) this returns FALSE when the right string is part of the left string
		/// In all other instances this returns TRUE
		/// </summary>
		public static System.Boolean __StringNotEquals(string l, string r)
		{
			bool lIsNotEqual;
			// With EXACT on, the full lengths must match, and two nulls count as equal.
			if (State.Exact)
			{
				lIsNotEqual = l != r;
			}
			else if ((l != null) && (r != null))
			{
				int lenR;
				// With EXACT off, an empty right string matches any non-null left string. A right
				// string longer than the left never matches. Otherwise only the first Len(r)
				// characters of l are compared, ordinally. For example, "ABCD" != "AB" is false,
				// but "AB" != "ABCD" is true.
				switch (lenR = r.Length)
				{
				case 0:
					lIsNotEqual = false;
					break;
				default:
					if (lenR > l.Length)
						lIsNotEqual = true;
					else
					{
						lIsNotEqual = (String.Compare(l, 0, r, 0, lenR, StringComparison.Ordinal) == 0) ? false : true;
					}
					break;
				}
			}
			else if (l == null && r == null)
			{
				lIsNotEqual = false;
			}
			else
			{
				// Exactly one side is null here, so null compared with "" gives true.
				lIsNotEqual = true;
			}
			return lIsNotEqual;
		}

		[ClipperCallingConvention(new string[] { "uOrder" })]
		public static __Usual IndexKey( params __Usual[] args )
		{
			__Usual vIndexKey;
			__Usual uOrder = default(__Usual);
			if (args != null && args.Length > 0)
				uOrder = args[0];
			// Get order from current index if order is not specified
			if (IsNil( uOrder ))
				uOrder =   (__Usual) 0;
			vIndexKey =   DBOrderInfo( (__Usual)(int)Vulcan.RDD.DBOrderInfo.EXPRESSION, (__Usual) "", uOrder);
			// Order 0 means the current order. A NIL expression becomes "", so callers always get
			// a string.
			if (IsNil( vIndexKey ))
				vIndexKey =   (__Usual) "";
			return vIndexKey;
		}

		public static System.UInt32 MBAtLine2( string cSearch, string cTarget )
		{
			System.UInt32 a;
			a =   AtLine(cSearch, cTarget);
			return a;
		}

		public static string Upper( string s )
		{
			string a;
			a =   s.ToUpper();
			return a;
		}

		[Obsolete( "'Collect()' is not supported and has no effect")]
		public static void Collect()
		{
		}

		[ClipperCallingConvention(new string[] { "o", "symMethod", "symClassName" })]
		[Obsolete( "'SendClass()' is not supported", true )]
		public static __Usual SendClass( params __Usual[] args )
		{
			__Usual a;
			a =   __Usual._NIL;
			return a;
		}

		[Obsolete( "'MemVarBlockSym()' is not supported", true )]
		public static System.Object MemVarBlockSym( __Symbol cVar )
		{
			System.Object a;
			a =   ((Object) null);
			return a;
		}

		// Applies a say picture with the R function to a value.
		// When lNullable is set, an empty result is returned as an empty string.
		internal static string ApplyPicture(string cValue, string cSayPicture, bool lNullable)
		{
			bool lChopIfRequired;
			string cTemplateChars;
			string cFunctions;
			int nLenMod;
			uint nLen;
			uint nPLen;
			uint nPos;
			uint nPPos;
			uint nValPos;
			string cResult;
			nLen =   Len(cValue);
			nPLen =   Len(cSayPicture);

			// Template characters that take a character from the value
			cTemplateChars = "ANX9#YL!";
			nPPos =   1;
			cResult = "";
			cFunctions = "";
			lChopIfRequired = false;
			// Look ahead for Transform functions
			if (SubStr((__Usual) cSayPicture, (__Usual) 1, (__Usual) 1) == "@")
			{
				// With an "@" picture, nLenMod is the length of the function letters between "@"
				// and the first space. For "@R 999-999" the space is at 3, so nLenMod is 1 and the
				// template starts at position 4. With no space, At() gives 0, the letters run to
				// the end of the picture, and the scan starts at position 1.
				nLenMod = (int)At(" ", cSayPicture) - 2;
				nPPos =   (uint)(nLenMod + 3 );
				if (nLenMod < 0)
					nLenMod =   (int)Len(cSayPicture) - 1;

				cFunctions = Upper(SubStr((__Usual) cSayPicture, (__Usual) 2, (__Usual) nLenMod));
				if (InStr("R", cFunctions))
					lChopIfRequired =   true;
			}

			if (lChopIfRequired )
			{
				// Analyse SayPic and create new, aligned String
				nValPos = 0;
				// Each template position uses up one value position, even when it is a literal. A
				// literal's value character is dropped, so the literals the R function inserted
				// are taken out again. For example, "123-456" under "@R 999-999" gives "123456".
				for (nPos = nPPos; nPos <= nPLen; nPos ++)
				{
					nValPos ++;
					// End of cValue reached
					if (nValPos > nLen)
						break;
					// Only template characters take the value's character
					if (!InStr(SubStr((__Usual) cSayPicture, (__Usual) nPos, (__Usual) 1), cTemplateChars))
						continue;
					cResult =   String.Concat(cResult, SubStr((__Usual) cValue, (__Usual) nValPos, (__Usual) 1));
				}
				// Add all remaining characters from cValue
				if (nValPos < nLen )
				{
					// This step runs only when the template ends before the value does. "123-4567"
					// under "@R 999-999" keeps "123456" from the loop, then appends "7".
					cResult =   String.Concat(cResult, SubStr((__Usual) cValue, (__Usual) (nValPos + 1), (__Usual) (nLen - nValPos)));
				}
			}
			// else only pic, unchanged text
			else
			{
				cResult =   cValue;
			}
			// Empty() is also true for an all-blank string, so with lNullable a blank result comes
			// back as "".
			if ((Empty( (__Usual) cResult )   &&   lNullable))
				return "";
			else
				return cResult;
		}

		[ClipperCallingConvention(new string[] { "cMemo", "nLineLen", "nLineNum", "nColumn", "nTabSize", "lWrap" })]
		public static System.UInt32 MLcToPos( params __Usual[] args )
		{
			System.UInt32 a;
			__Usual cMemo = default(__Usual);
			__Usual nLineLen = default(__Usual);
			__Usual nLineNum = default(__Usual);
			__Usual nColumn = default(__Usual);
			__Usual nTabSize = default(__Usual);
			__Usual lWrap = default(__Usual);
			if (args != null && args.Length > 0)
				cMemo = args[0];
			if (args != null && args.Length > 1)
				nLineLen = args[1];
			if (args != null && args.Length > 2)
				nLineNum = args[2];
			if (args != null && args.Length > 3)
				nColumn = args[3];
			if (args != null && args.Length > 4)
				nTabSize = args[4];
			if (args != null && args.Length > 5)
				lWrap = args[5];
			string cMemoStr;
			System.Int32 nLineLenVal;
			System.UInt32 nLineNumVal;
			System.Int32 nColumnVal;
			System.Int32 nTabSizeVal;
			System.Boolean lWrapVal;
			System.Boolean lInvalid;
			// defaults
			cMemoStr =   "";
			nColumnVal =   0;
			lInvalid =   false;
			// convert arguments
			if (cMemo.IsString )
			{
				// check cMemo
				cMemoStr =   (string) cMemo;
			}
			else
			{
				lInvalid =   true;
			}
			if (nLineLen ==  __Usual._NIL)
			{
				nLineLenVal =   79;
			}
			else if (nLineLen.IsNumeric )
			{
				// check nLineLen
				nLineLenVal =   (int) nLineLen;
			}
			else
			{
				throw Error.DataTypeError("MLcToPos", nameof(nLineLen), 2, new __Array(new __Usual[] { nLineLen }));
			}
			if (nLineNum ==  __Usual._NIL)
			{
				nLineNumVal =   1;
			}
			else if (nLineNum.IsNumeric )
			{
				// check nLineNum
				nLineNumVal =   (uint) nLineNum;
			}
			else
			{
				throw Error.DataTypeError("MLcToPos", nameof(nLineNum), 3, new __Array(new __Usual[] { nLineNum }));
			}
			if (nColumn ==  __Usual._NIL)
			{
				lInvalid =   true;
			}
			else if (nColumn.IsNumeric )
			{
				// check nColumn
				nColumnVal =   (int) nColumn;
			}
			else
			{
				throw Error.DataTypeError("MLcToPos", nameof(nColumn), 4, new __Array(new __Usual[] { nColumn }));
			}
			if (nTabSize ==  __Usual._NIL)
			{
				nTabSizeVal =   4;
			}
			else if (nTabSize.IsNumeric )
			{
				// check nTabSize
				nTabSizeVal =   (int) nTabSize;
			}
			else
			{
				throw Error.DataTypeError("MLcToPos", nameof(nTabSize), 5, new __Array(new __Usual[] { nTabSize }));
			}
			if (lWrap ==  __Usual._NIL)
			{
				lWrapVal =   true;
			}
			else if (lWrap.IsLogic )
			{
				// check lWrap
				lWrapVal =   (bool) lWrap;
			}
			else
			{
				throw Error.DataTypeError("MLcToPos", nameof(lWrap), 6, new __Array(new __Usual[] { lWrap }));
			}
			// validate values
			System.Int32 nCurLineLen;
			System.Int32 dwPos = 0;
			System.Int32 dwCharNr = 0;
			System.Int32 nCharVal;
			System.Int32 nLineBreak = 0;
			if (! lInvalid && nLineNumVal != 0 && nLineLenVal > 4 && ! (nLineLenVal > 254))
			{
				// validate tab size
				if (! (nTabSizeVal < nLineLenVal))
					nTabSizeVal =   nLineLenVal - 1;
				// walk lines
				nCurLineLen =   1;
				nLineNumVal --;
				while (nLineNumVal != 0 && nCurLineLen != 0)
				{
					nCurLineLen =   MemoLineLength(cMemoStr, dwPos, nLineLenVal, nTabSizeVal, lWrapVal);
					dwPos +=   nCurLineLen;
					nLineNumVal --;
				}
				// When the position is at a 36106 break, both of its characters are stepped over,
				// so the column count starts on the next line.
				if (IsLineBreak(cMemoStr, dwPos, ref nLineBreak) && nLineBreak == 36106)
				{
					dwPos +=   2;
				}
				// skip leading spaces
				while (dwCharNr < nColumnVal )
				{
					// get next character
					if (dwPos < cMemoStr.Length )
					{
						nCharVal =   cMemoStr[dwPos];
					}
					else
					{
						// Past the end of the memo, the character is taken as 26, which ends the
						// column walk below.
						nCharVal =   26;
					}
					// found the end of the line? => stop here
					if (nLineBreak == 36106 || nLineBreak == 3338 || nCharVal == 26 )
					{
						dwCharNr =   nColumnVal;
					}
					else if (nCharVal == 9 )
					{
						// tab: we move to the next tab positions
						dwCharNr =   NextTabStop(dwCharNr, nTabSizeVal);
						// A tab whose next stop would pass the wanted column leaves dwPos on the
						// tab itself.
						if (! (dwCharNr > nColumnVal))
							dwPos ++;
					}
					else
					{
						// leading space: we just move along to the next character
						dwPos ++;
						dwCharNr ++;
					}
				}
			} // end if validation OK
			// dwPos is 0-based, and the result is 1-based.
			a =   (System.UInt32) (dwPos + 1);
			return a;
		}

		[ClipperCallingConvention(new string[] { "cMemo", "nLineLen", "nLineNum", "nTabSize", "lWrap" })]
		public static System.UInt32 MLPos( params __Usual[] args )
		{
			System.UInt32 a;
			__Usual cMemo = default(__Usual);
			__Usual nLineLen = default(__Usual);
			__Usual nLineNum = default(__Usual);
			__Usual nTabSize = default(__Usual);
			__Usual lWrap = default(__Usual);
			if (args != null && args.Length > 0)
				cMemo = args[0];
			if (args != null && args.Length > 1)
				nLineLen = args[1];
			if (args != null && args.Length > 2)
				nLineNum = args[2];
			if (args != null && args.Length > 3)
				nTabSize = args[3];
			if (args != null && args.Length > 4)
				lWrap = args[4];
			string cMemoStr;
			System.Int32 nLineLenVal;
			System.UInt32 nLineNumVal;
			System.Int32 nTabSizeVal;
			System.Boolean lWrapVal;
			System.Boolean lInvalid;
			// defaults
			cMemoStr =   "";
			lInvalid =   false;
			// convert arguments
			if (cMemo.IsString )
			{
				// check cMemo
				cMemoStr =   (string) cMemo;
			}
			else
			{
				lInvalid =   true;
			}
			if (nLineLen ==  __Usual._NIL)
			{
				nLineLenVal =   79;
			}
			else if (nLineLen.IsNumeric )
			{
				// check nLineLen
				nLineLenVal =   (int) nLineLen;
			}
			else
			{
				throw Error.DataTypeError("MLPos", nameof(nLineLen), 2, new __Array(new __Usual[] { nLineLen }));
			}
			if (nLineNum ==  __Usual._NIL)
			{
				nLineNumVal =   1;
			}
			else if (nLineNum.IsNumeric )
			{
				// check nLineNum
				nLineNumVal =   (uint) nLineNum;
			}
			else
			{
				throw Error.DataTypeError("MLPos", nameof(nLineNum), 3, new __Array(new __Usual[] { nLineNum }));
			}
			if (nTabSize ==  __Usual._NIL)
			{
				nTabSizeVal =   4;
			}
			else if (nTabSize.IsNumeric )
			{
				// check nTabSize
				nTabSizeVal =   (int) nTabSize;
			}
			else
			{
				throw Error.DataTypeError("MLPos", nameof(nTabSize), 4, new __Array(new __Usual[] { nTabSize }));
			}
			if (lWrap ==  __Usual._NIL)
			{
				lWrapVal =   true;
			}
			else if (lWrap.IsLogic )
			{
				// check lWrap
				lWrapVal =   (bool) lWrap;
			}
			else
			{
				throw Error.DataTypeError("MLPos", nameof(lWrap), 5, new __Array(new __Usual[] { lWrap }));
			}
			// validate values
			System.UInt32 dwPos = 0;
			// MLPos accepts line lengths 1..254, while MLcToPos requires at least 5. Invalid input
			// here gives 0, not 1.
			if (! lInvalid && nLineNumVal != 0 && nLineLenVal > 0 && ! (nLineLenVal > 254))
			{
				GetMemoLine(cMemoStr, nLineNumVal, nLineLenVal, nTabSizeVal, lWrapVal, true, ref dwPos);
			} // end if validation OK
			a =   dwPos;
			return a;
		}

		public static System.Boolean VODBFieldGet( System.UInt32 dwFieldPos, ref __Usual uRetVal )
		{
			unchecked
			{
				RDDBase oRDD;
				// Assume failure
				System.Boolean lFieldGetOK = false;
				Object field = null;
				// Get an RDD object
				oRDD =   CurrentWorkareaOrFail("VULCANRTFUNCS.FUNCTIONS:VODBFIELDGET");
				if (oRDD != null)
				{
					// dwFieldPos is 1-based and the RDD index is 0-based. The subtraction is
					// unchecked, so 0 wraps to UInt32.MaxValue.
					lFieldGetOK =   oRDD.GetValue((System.UInt32)(dwFieldPos - 1), ref field);
					if (field == null)
					{
						uRetVal =   __Usual._NIL;
					}
					else
					{
						System.Type typeField;
						typeField =   field.GetType();
						// RDD float and DateTime values are converted to their VO types before
						// boxing in a usual. A null field gives NIL. uRetVal is untouched when
						// there is no work area.
						if (typeField == typeof(DBFloat))
						{
							field =   (Object) new __VOFloat((DBFloat) field);
						}
						else if (typeField == typeof(System.DateTime))
						{
							field =   (Object) new __VODate((System.DateTime) field);
						}
						uRetVal =   new __Usual(field);
					}
				}
				return lFieldGetOK;
			}
		}

		/// <summary>
		/// Search an array
		/// </summary>
		/// <param name="a">The array</param>
		/// <param name="seekVal">The expression to search for</param>
		/// <param name="nStart">The element to begin the search at (1-based)</param>
		/// <param name="nCount">The number of element to search (0 for all the elements)</param>
		/// <param name="nEnd">The element to end the search at (1-based)</param>
		/// <returns>The index of the first (up to nCount) elements containing an element equal to seekVal (1-based)</returns>
		public static System.UInt32 AFind( __Array a, __Usual seekVal, System.UInt32 nStart, System.UInt32 nCount, System.UInt32 nEnd )
		{
			System.UInt32 nFind;
			System.UInt32 i;
			__Usual o;
			nFind =   0;
			// search in ascending direction
			if (nStart < nEnd)
			{
				// The element at nStart is checked first. A zero nCount stops before any element,
				// so the result is 0. When nStart equals nEnd, the descending branch checks that
				// single element.
				for (i =  nStart; i <= nEnd; i ++)
				{
					// no more elements to search
					if (nCount == 0 )
						break;
					o =   a.__GetElement((int)i - 1);
					// found it !!
					if (o ==  seekVal)
					{
						nFind =   i;
						break;
					}
					nCount --;
				} // for i
			}
			// search in descending direction
			else
			{
				for (i =  nStart; i >= nEnd; i --)
				{
					// no more elements to search
					if (nCount == 0 )
						break;
					o =   a.__GetElement((int)i - 1);
					// found it !!
					if (o ==  seekVal)
					{
						nFind =   i;
						break;
					}
					nCount --;
				} // for i
			}
			return nFind;
		}

		public static __Array ArrayDeprotect( __Array a )
		{
			// The lock is removed in place, and the same array is returned.
			a.Lock(false);
			return a;
		}

		public static __Usual BLOBRootGet()
		{
			return DBInfo( (__Usual)(int)Vulcan.RDD.DBInfo.DBI_BLOB_ROOT_GET );
		}

		public static string CryptA( ref string cSource, string cKey )
		{
			// The encrypted text replaces cSource through ref and is also returned.
			cSource =   Crypt( cSource,  cKey);
			return cSource;
		}

		public static unsafe System.UInt32 FWriteLine( void* pHandle, string c )
		{
			System.UInt32 a;
			// The count includes the two bytes of the CR LF.
			a =   FWrite(pHandle, String.Concat(c, "\r", "\n"), (uint) (c.Length + 2));
			return a;
		}

		public static unsafe System.UInt32 FWriteLine( void* pHandle, string c, System.UInt32 dwCount )
		{
			System.UInt32 a;
			a =   FWrite(pHandle, String.Concat(Left(c, dwCount), "\r", "\n"), dwCount + 2);
			return a;
		}

		public static unsafe System.Int32 FTell( void* pHandle )
		{
			// A move of 0 from origin 1, the current position, returns the position without
			// changing it.
			System.Int32 a;
			// FTELL() actually calls FSEEK() !!! This means one thing; it's a time consuming process. So
			// even when the code looks shorter, the time consumption is the same !
			a =   FSeek( pHandle, 0, 1u );
			return a;
		}

		public static string HardCR( string c )
		{
			string a;
			a =   c.Replace('\u008D', '\r');
			return a;
		}

		public static System.Boolean IsMethodUsual( __Usual u, string cName )
		{
			System.Boolean a;
			// IsMethod is called only for a usual of type 6; any other type gives false.
			a =   UsualType(u) == 6 && IsMethod(__Usual.ToObject(u), cName);
			return a;
		}

		[Obsolete( "'SetMaxThreadDynSize()' is not supported and has no effect", false )]
		public static System.UInt32 SetMaxThreadDynSize( System.UInt32 dwBytes )
		{
			System.UInt32 a;
			// zero means: 'it is not set'
			a =   0;
			return a;
		}

		public static System.UInt32 DoW( __VODate d )
		{
			System.DateTime dt;
			System.UInt32 dw;
			// os dayofweek starts at sunday 0
			// Clipper dayofweek starts at sundat 1
			dt =   d.ToDateTime();
			// DayOfWeek is 0 for Sunday, so the result runs from 1 for Sunday to 7 for Saturday.
			// The empty date gives 0.
			dw =   d.IsEmpty ? 0u : System.Convert.ToUInt32((int) dt.DayOfWeek + 1);
			return dw;
		}

		[System.Security.SuppressUnmanagedCodeSecurity]
		public static unsafe System.UInt32 FChSize( void* pHandle, System.UInt32 uiOffset )
		{
			System.UInt32 dwResult;
			// SetFilePointer cannot accept an unsigned 32-bit value, so we cast to signed 32-bit
			dwResult =   SetFilePointer((System.IntPtr) pHandle, (int) uiOffset, unchecked((System.IntPtr) 0), 0u);
			// UInt32.MaxValue from SetFilePointer means failure, and it is also what this function
			// returns on any failure. On success the error is cleared and the new offset is
			// returned.
			if (dwResult == System.UInt32.MaxValue)
			{
				__SetFError();
			}
			// chop the file !!
			else if (SetEndOfFile( (IntPtr) pHandle ))
			{
				FError(0u);
			}
			// error
			else
			{
				__SetFError();
				dwResult =   System.UInt32.MaxValue;
			}
			return dwResult;
		}

		// Default error handler
		internal static __Usual DefError(Error oError)
		{
			__Usual a;
			// Only errors that can default, with GenCode 21 and OsCode 32 or 33 or with GenCode 40,
			// set NetErr and return false, so no retry is requested. Every other error is thrown.
			if ((oError.CanDefault   &&   ((oError.GenCode == 21   &&   (oError.OsCode == 32   ||   oError.OsCode == 33))   ||   oError.GenCode == 40)))
			{
				// Set net error and do not request an attempt to try again
				NetErr(true);
				a =  (__Usual) false;
			}
			else
			{
				oError.Throw();
				a =  __Usual._NIL;
			}
			return a;
		}

		[Obsolete( "'SetKidStackSize()' is not supported and has no effect", false )]
		public static System.UInt32 SetKidStackSize( System.UInt32 dwBytes )
		{
			System.UInt32 a;
			// Zero means 'it is not set'
			a =   0;
			return a;
		}

		[ClipperCallingConvention(new string[] { "number", "digits", "decimals" })]
		public static string Str( params __Usual[] args )
		{
			string cResult;
			__Usual number = default(__Usual);
			__Usual digits = default(__Usual);
			__Usual decimals = default(__Usual);
			if (args != null && args.Length > 0)
				number = args[0];
			if (args != null && args.Length > 1)
				digits = args[1];
			if (args != null && args.Length > 2)
				decimals = args[2];
			cResult = "";
			// Zero arguments or more than three give "".
			if (((args != null ? args.Length : 0) >= 1   &&   (args != null ? args.Length : 0) <= 3))
			{
				// Check the number parameter
				if (! number.IsNumeric)
					throw Error.ArgumentError("Str", nameof(number), 1, SR.GetString("InvalidArgType"), new __Array(new __Usual[] { number }));
				int nDigits;
				int nDecimals;
				System.Int32 nDefaultDigits;
				nDefaultDigits =   (int) (State.Digits);
				// Single parameter is number
				if ((args != null ? args.Length : 0) == 1)
				{
					// VFP: get type of numeric argument
					if (number.IsFloat)
					{
						// Use double calculation
						cResult =   Str1((__VOFloat) number);
					}
					else
					{
						// Use integer caclulation
						cResult =   FormatDigits((int) number, nDefaultDigits);
					}
				}
				// Validate second parameter
				else
				{
					if (digits ==  __Usual._NIL)
					{
						nDigits =   0;
					}
					else if (digits.IsNumeric )
					{
						nDigits =   (int) digits;
						// A negative width becomes -1 and reaches the formatters as
						// UInt32.MaxValue through the uint cast.
						if (nDigits < 0)
							nDigits =   -1;
					}
					else
					{
						throw Error.ArgumentError("Str", nameof(digits), 2, SR.GetString("InvalidArgType"), new __Array(new __Usual[] { digits }));
					}
					// Digits parameter is specified, but no decimals
					if ((args != null ? args.Length : 0) == 2)
					{
						// VFP: get type of numeric argument
						if (number.IsFloat)
						{
							// Use double calculation
							cResult =   Str2((__VOFloat) number, (uint) nDigits);
						}
						else
						{
							// Use integer caclulation
							cResult =   Str3((int) number, (uint) nDigits, 0);
						}
					}
					// Validate third parameter
					else
					{
						if (decimals ==  __Usual._NIL)
						{
							nDecimals =   0;
						}
						else if (decimals.IsNumeric )
						{
							nDecimals =   (int) decimals;
						}
						else
						{
							throw Error.ArgumentError("Str", nameof(decimals), 3, SR.GetString("InvalidArgType"), new __Array(new __Usual[] { decimals }));
						}
						// Size check for the number of digits
						if (((nDecimals > 0   &&   nDigits > 0)   &&   nDigits < (nDecimals + 2)))
						{
							// When both counts are positive and the width cannot fit the decimals
							// plus point and a digit, the result is nDigits asterisks. For
							// example, Str(3.14, 3, 2) gives "***".
							cResult =   new string('*', nDigits);
						}
						// VFP: determine type of numeric argument
						else if (number.IsFloat)
						{
							if (nDecimals < 0)
								nDecimals =   -1;
							if (nDigits < 0)
								nDigits =   -1;
							// Use Double calculation
							cResult =   Str3((__VOFloat) number, (uint) nDigits, (uint) nDecimals);
						}
						else
						{
							if (nDecimals < 0)
								nDecimals =   (int) State.Decimals;
							if (nDigits < 0)
							{
								// For an integer with no usable width, the width is the default
								// digits plus the decimals and the point. With 10 digits and 2
								// decimals that is 13.
								nDigits =   nDefaultDigits;
								if (nDecimals > 0)
									nDigits +=   nDecimals + 1;
							}
							// Use Int32 calculation
							cResult =   Str3((int) number, (uint) nDigits, (uint) nDecimals);
						}
					}
				}
			}
			return cResult;
		}

		public static void __pause(string entity, int line)
		{
			// Choosing Cancel ends the application through _Quit.
			if( MessageBox.Show(string.Format("{0}, Line {1}", entity, line), "pause()", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel )
				_Quit();
		}
	}
}
