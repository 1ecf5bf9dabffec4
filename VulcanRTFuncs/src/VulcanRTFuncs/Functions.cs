/*
 * Runtime helper functions for an xBase-style runtime. They cover directory listings returned as
 * nested arrays, number-to-string formatting with a forced period separator, padding and
 * fixed-width numbers, and array evaluation and search driven by codeblocks. The rest are workarea
 * wrappers that send failures to DoError or SetErrorInfo, plus thin wrappers over file, memory and
 * Win32 calls. Most public params __Usual[] functions first copy positional arguments into
 * NIL-initialised locals and then delegate. Shared runtime State (decimal separator, digits,
 * current workarea) is read throughout, and __Str changes the separator temporarily and restores
 * it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Security;
using Vulcan;
using Vulcan.Internal;
using Vulcan.Runtime;
using Codeblocks;

namespace VulcanRTFuncs
{
	#pragma warning disable 1591

	sealed public partial class Functions
	{

		#region methods

		#region VONET Macros

		/// <summary>
		/// Builds an array of {name, size, date, time, attributes} rows for cFileSpec and returns
		/// it sorted with ASort over all rows. dwAttributes works as bit flags: 2 admits hidden
		/// files, 4 admits system files and 16 adds directory rows. The exact value 8 returns only
		/// a volume-label row. Errors from the file system are swallowed, so a bad spec yields an
		/// empty or partial array rather than an exception.
		/// </summary>
		public static Vulcan.__Array Directory(string cFileSpec, uint dwAttributes)
		{
			string[] aDirSpec= null ; ;
			var aRet= new __Array( new  __Usual[] {} );
			FileInfo oFileInfo; ;
			var cFileName= "" ; ;
			var cDate= "" ; ;
			__VODate dFileDate; ;
			var cAttr= "" ; ;
			bool lSkip;
			var cDriveSpec= "" ; ;
			var cFilename= "" ; ;
		    // This is an equality test, not a bit test, so a value such as 8 | 16 takes the normal
		    // file path below.
		    if (dwAttributes == 8u)
		    {
		        // A one-character spec is skipped. If DriveInfo rejects the spec, the catch leaves
		        // aRet as the empty array.
		        if (cFileSpec.Length > 1)
		        {
		            try
		            {
		                DriveInfo dInfo = new DriveInfo(cFileSpec);
		                aRet = new __Array(new __Usual[] { new __Array(new __Usual[] { dInfo.VolumeLabel, 0, CToD(""), "00:00:00", "V" }) });
		            }
		            catch
		            {
		            }
		        }
		    }
		    else
		    {
                // A trailing separator becomes a wildcard over that folder, e.g. "C:\data\"
                // becomes "C:\data\*.*".
                if (cFileSpec.EndsWith("\\"))
                {
                    cFileSpec += "*.*";
                }
                else if (cFileSpec.Length == 2 && cFileSpec[1] == ':' && Char.IsLetter(cFileSpec, 0))
                {
                    string cCurDir = Environment.CurrentDirectory;
                    // ignore case
                    if (Char.ToUpper(cFileSpec[0]) == Char.ToUpper(cCurDir[0]))
                    {
                        cFileSpec = cCurDir + "\\*.*";
                    }
                    else
                    {
                        // use root of drive
                        cFileSpec += "\\*.*";
                    }
                }
                // GetDirectoryName can throw on malformed paths. cDriveSpec then stays empty and
                // the current directory is used instead.
                try
		        {
		            cDriveSpec = Path.GetDirectoryName(cFileSpec);
		        }
		        catch
		        {
		        }

		        // Also covers a spec with no folder part, such as "*.txt", for which
		        // GetDirectoryName returns an empty string.
		        if (string.IsNullOrEmpty(cDriveSpec))
		        {
		            cDriveSpec = System.IO.Directory.GetCurrentDirectory();
		        }

		        cFilename = Path.GetFileName(cFileSpec);
		        // With the directory flag, the spec itself is passed to FillDirectoryEntries
		        // before files are collected. Row order does not matter here, because the final
		        // sort reorders everything.
		        if ((dwAttributes & 16u) == 16u)
		        {
		            FillDirectoryEntries(aRet, cFileSpec, dwAttributes, null);
		        }

		        try
		        {
		            aDirSpec = System.IO.Directory.GetFiles(cDriveSpec, cFilename);
		        }
		        catch
		        {
		        }

		        if (aDirSpec != null)
		        {
		            // The index runs 1-based, so each access subtracts one.
		            for (int i = 1; i <= aDirSpec.Length; i++)
		            {
		                cAttr = "";
		                cFileName = aDirSpec[i - 1];
		                oFileInfo = new FileInfo(cFileName);
		                // The date and the time of day are stored separately. ConTime turns the
		                // hour, minute and second into the time string.
		                dFileDate = (__VODate) oFileInfo.LastWriteTime;
		                cDate = Functions.ConTime((uint) oFileInfo.LastWriteTime.Hour, (uint) oFileInfo.LastWriteTime.Minute, (uint) oFileInfo.LastWriteTime.Second);
		                // lSkip true means the row is kept. A hidden file needs bit 2. A
		                // hidden-and-system file needs both bits, because the system test only
		                // runs while lSkip is still true. With dwAttributes 2, such a file passes
		                // the hidden test and is then dropped by the system test.
		                lSkip = true;
		                if ((oFileInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
		                {
		                    cAttr += "R";
		                }

		                if ((oFileInfo.Attributes & FileAttributes.Hidden) == FileAttributes.Hidden)
		                {
		                    cAttr += "H";
		                    if (lSkip)
		                    {
		                        lSkip = ((dwAttributes & 2u) == 2u);
		                    }
		                }

		                if ((oFileInfo.Attributes & FileAttributes.System) == FileAttributes.System)
		                {
		                    cAttr += "S";
		                    if (lSkip)
		                    {
		                        lSkip = ((dwAttributes & 4u) == 4u);
		                    }
		                }

		                if ((oFileInfo.Attributes & FileAttributes.Archive) == FileAttributes.Archive)
		                {
		                    cAttr += "A";
		                }

		                if (lSkip)
		                {
		                    AAdd(aRet, new __Array(new __Usual[] { oFileInfo.Name, oFileInfo.Length, dFileDate, cDate, cAttr }));
		                }
		            }
		        }

		        // Directory rows are added only for wildcard specs.
		        if ((dwAttributes & 16u) == 16u && (cFileSpec.Contains("*") || cFileSpec.Contains("?")))
		        {
		            // "." and ".." rows are added only below a drive root and only for an
		            // all-matching pattern. For "C:\data\*.*", the folder "C:\data" differs from
		            // the root "C:\", so both rows are added.
		            if (Path.GetDirectoryName(cFileSpec) != Path.GetPathRoot(cFileSpec))
		            {
		                if (Path.GetFileName(cFileSpec) == "*.*" || Path.GetFileName(cFileSpec) == "*")
		                {
		                    FillDirectoryEntries(aRet, Path.GetDirectoryName(cFileSpec), dwAttributes, ".");
		                    FillDirectoryEntries(aRet, Path.GetDirectoryName(cFileSpec), dwAttributes, "..");
		                }
		            }

		            // If GetDirectories fails, aDirSpec is cleared, so the file list from above is not
		            // passed to FillDirectoryEntries.
		            try
		            {
		                aDirSpec = System.IO.Directory.GetDirectories(Path.GetDirectoryName(cFileSpec), Path.GetFileName(cFileSpec));
		            }
		            catch
		            {
		                aDirSpec = null;
		            }

		            if (aDirSpec != null)
		            {
		                // Each subdirectory that matches the pattern becomes its own row.
		                for (int i = 1; i <= aDirSpec.Length; i++)
		                {
		                    FillDirectoryEntries(aRet, aDirSpec[i - 1], dwAttributes, null);
		                }
		            }
		        }
            }
			// The sort runs from element 1 over aRet.Length rows, and its order comes from the
			// LessThanBlock codeblock.
			__Array result = ASort(new  __Usual[] {aRet, 1, aRet.Length, (__Usual)((Codeblock)(new LessThanBlock()))  } ) ;
			return result;
		}
		/// <summary>
		/// Formats through Str with the decimal separator forced to '.', so the text stays the same
		/// whatever separator the application has set. The value returned when setting '.' is
		/// stored and passed back afterwards, which puts the caller's setting back.
		/// </summary>
		public static string __Str(__Usual nNumber)
		{
			bool lReset= false ; ;
			uint dwDec= 0 ; ;
			var cRet= "" ; ;
			if (SetDecimalSep() != '.')
			{
				lReset = true;
				dwDec = SetDecimalSep('.');
			}

			cRet = Str(new  __Usual[] {nNumber } ) ;
			if (lReset)
			{
				SetDecimalSep(dwDec);
			}

			return cRet;
		}
		/// <summary>
		/// Same as the one-argument form, with the length also passed to Str.
		/// </summary>
		public static string __Str(__Usual nNumber, __Usual nLength)
		{
			bool lReset= false ; ;
			uint dwDec= 0 ; ;
			var cRet= "" ; ;
			if (SetDecimalSep() != '.')
			{
				lReset = true;
				dwDec = SetDecimalSep('.');
			}

			cRet = Str(new  __Usual[] {nNumber, nLength } ) ;
			if (lReset)
			{
				SetDecimalSep(dwDec);
			}

			return cRet;
		}
		/// <summary>
		/// Same again, with length and decimals passed to Str.
		/// </summary>
		public static string __Str(__Usual nNumber, __Usual nLength, __Usual nDecimals)
		{
			bool lReset= false ; ;
			uint dwDec= 0 ; ;
			var cRet= "" ; ;
			if (SetDecimalSep() != '.')
			{
				lReset = true;
				dwDec = SetDecimalSep('.');
			}

			cRet = Str(new  __Usual[] {nNumber, nLength, nDecimals } ) ;
			if (lReset)
			{
				SetDecimalSep(dwDec);
			}

			return cRet;
		}
		/// <summary>
		/// Resolves the start and count for evaluation functions. With both NIL, the whole range
		/// runs from 1. With only a count, a negative count starts at the last element: for 5
		/// elements and a count of -2, start is 5 and count is -2. With only a start, count is set
		/// to the full element count, so callers must clamp it.
		/// </summary>
		internal static void _xEvalCheckArgs(int elementCount, __Usual nStart, __Usual nCount, ref int start, ref int count)
		{
			if (nStart == __Usual._NIL || nCount == __Usual._NIL)
			{
				if (nStart == __Usual._NIL && (nCount == __Usual._NIL))
				{
					start = 1;
					count = elementCount;
				}
				else
				if (nStart == __Usual._NIL)
				{
					count = (int)nCount;
					if (count >= 0)
						start = 1;
					else
					    start = elementCount;
				}
				else
				{
					start = (int)nStart;
					count = elementCount;
				}

			}
			else
			{
				// Type checks apply only when both arguments are given. The NIL branches above
				// cast directly.
				if (!nStart.IsNumeric)
				{
					throw Error.ArgumentError( "VULCANRTFUNCS.FUNCTIONS:_XEVALCHECKARGS", "nStart", 3, SR.GetString("ArgNotNumeric"),new __Array( new __Usual[]{nStart}));
				}

				if (!nCount.IsNumeric)
				{
					throw Error.ArgumentError( "VULCANRTFUNCS.FUNCTIONS:_XEVALCHECKARGS", "nCount", 4, SR.GetString("ArgNotNumeric"),new __Array( new __Usual[]{nCount}));
				}

				start = (int)nStart;
				count = (int)nCount;
			}

		}
		/// <summary>
		/// Reinterprets the signed Bin2L result as unsigned, e.g. -1 becomes 4294967295.
		/// </summary>
		public static uint Bin2DW(string c)
		{
			uint result = (uint) Bin2L(c);
			return result;
		}
		/// <summary>
		/// Reads a whole file into a string through the runtime's low-level file functions. It
		/// seeks to the end to learn the size, returns to the start, then reads into a temporary
		/// buffer. An open failure returns "".
		/// </summary>
		public static unsafe string MemoRead(string cFile)
		{
			IntPtr pFile= (IntPtr) 0 ; ;
			var cRet= "" ; ;
			uint dwSize= 0 ; ;
			void* pMem= default(void*);
			try
			{
				pFile = (IntPtr) FOpen(cFile, FO_DENYNONE | FO_READ);
				// FOpen signals failure with -1, and the size steps are skipped in that case.
				if (pFile.ToInt32() != -1)
				{
					FSeek((void*) pFile, 0, FS_END);
					dwSize = (uint) FTell((void*) pFile);
					FSeek((void*) pFile, 0, FS_SET);
					pMem = MemAlloc(dwSize);
					FRead3((void*) pFile, pMem, dwSize);
					cRet = Mem2String(pMem, dwSize);
				}
			}
			finally
			{
				// Open failure returns -1, which is not closed.
				if (pFile != (IntPtr) 0 && pFile != (IntPtr) (-1))
				{
					FClose((void*) pFile);
				}

				// The buffer is freed only if it was allocated, and this runs even when a read
				// throws.
				if (pMem != null)
				{
					MemFree(pMem);
				}
			}

			return cRet;
		}
		/// <summary>
		/// Delegates with a space as the fill character.
		/// </summary>
		public static string PadL(object uValue, int nLength)
		{
			string result = PadL(uValue, nLength, " ");
			return result;
		}
		/// <summary>
		/// Casts the length to int and delegates with a space fill.
		/// </summary>
		public static string PadL(object uValue, uint nLength)
		{
			string result = PadL(uValue, (int) nLength, " ");
			return result;
		}
		/// <summary>
		/// Converts the usual length to int and delegates with a space fill.
		/// </summary>
		public static string PadL(object uValue, __Usual nLength)
		{
			string result = PadL(uValue, (int) nLength, " ");
			return result;
		}
		/// <summary>
		/// Right-aligns the text of uValue in nLength characters. Only the first character of
		/// cFillStr is used, and an empty or null fill becomes a space. Floats are formatted with
		/// State.Digits and have leading TrimChars removed first. Longer text keeps its leftmost
		/// nLength characters: "12345" with length 3 gives "123", and "7" with fill "0" gives
		/// "007".
		/// </summary>
		public static string PadL(object uValue, int nLength, string cFillStr)
		{
			if (string.IsNullOrEmpty(cFillStr))
			{
				cFillStr = " ";
			}

			string result= default(string);
			var cRes= "" ; ;
			if (uValue.GetType() == typeof (__VOFloat))
			{
				cRes = FormatWithDigits((__VOFloat) uValue, State.Digits).TrimStart(TrimChars);
			}
			else
			{
				cRes = uValue.ToString();
			}

			if (cRes.Length <= nLength)
			{
				result = cRes.PadLeft(nLength, cFillStr[0]);
			}
			else
			{
				result = cRes.Remove(nLength);
			}

			return result;
		}
		/// <summary>
		/// Casts the length to int and delegates with the given fill.
		/// </summary>
		public static string PadL(object uValue, uint nLength, string cFillStr)
		{
			string result = PadL(uValue, (int) nLength, cFillStr);
			return result;
		}
		/// <summary>
		/// Converts the usual length to int and delegates with the given fill.
		/// </summary>
		public static string PadL(object uValue, __Usual nLength, string cFillStr)
		{
			string result = PadL(uValue, (int) nLength, cFillStr);
			return result;
		}
		/// <summary>
		/// Right-aligns lpbNum in uiLen characters (at most 256) and pads the fraction to uiDec
		/// digits. For "12.5" with length 6 and 2 decimals, the point is found at index 2, one '0'
		/// is appended, and the digits are copied backward to give " 12.50". For "7" with length 4
		/// and 1 decimal, no point is found, so State.DecimalSep and '0' are appended, giving " 7",
		/// the separator, then "0".
		/// </summary>
		internal static string FormatFixedNumber(string lpbNum, uint uiLen, uint uiDec)
		{
			string result= default(string);
			var lpbRet= new System.Text.StringBuilder(256) ; ;
			lpbRet.Append(' ', 256);
			uint dwDec = 0 ; ;
			int i;
			int j;
			uint dwDecInc;
			if (uiDec != 0)
			{
				// This is the output index where the separator belongs when the number fills the
				// width.
				dwDecInc = uiLen - uiDec - 1;
			}
			else
			{
				dwDecInc = 0;
			}

			if (!string.IsNullOrEmpty(lpbNum))
			{
				uint dwMax = (uint) lpbNum.Length;
				// dwLoop is the last source index considered, and j marks where copying from the
				// source starts.
				uint dwLoop = (uint) Math.Min(uiLen, dwMax) - 1;
				j = (int) dwLoop;
				i = (int) uiLen;
				if (dwDecInc != 0)
				{
					// Trailing spaces are excluded so that the point search and padding start from
					// the last real character.
					uint k =dwLoop + 1;
					while (k != 0)
					{
						if (lpbNum[(int) k - 1] == ' ')
						{
							dwLoop--;
							--k;
							continue;
						}

						break;
					}

					k = dwLoop + 1;
					while (k != 0)
					{
						if (lpbNum[(int) k - 1] == '.')
						{
							dwDec = k - 1;
							break;
						}

						--k;
					}

					// dwLoop becomes the source index of the last wanted decimal digit. It may lie
					// past the end of the source, and those missing digits are padded below.
					if (dwDec != 0)
					{
						dwLoop = dwDec + uiDec;
						dwDecInc = dwLoop - uiDec;
					}
					else
					{
						// Without a point, the separator position is set just past the last digit,
						// followed by uiDec digit positions.
						dwLoop++;
						dwDecInc = dwLoop;
						dwLoop = dwLoop + uiDec;
					}
				}
				else if (dwLoop != 0)
				{
					uint k =dwLoop + 1;
					while (k != 0)
					{
						if (lpbNum[(int) k - 1] == ' ')
						{
							j = (int) k - 1;
							dwLoop = (uint) j;
							break;
						}

						--k;
					}
				}

				// A terminator is placed at index uiLen. The final ToString stops before it.
				lpbRet[i] = '\0';
				i--;
				// Fills positions beyond the source's end with '0', or with the separator at
				// dwDecInc. Output is written right to left.
				while (dwLoop > (uint) j)
				{
					if (dwLoop == dwDecInc)
					{
						lpbRet[i] = (char) State.DecimalSep;
					}
					else
					{
						lpbRet[i] = '0';
					}

					i--;
					dwLoop--;
				}

				bool lFirst= dwDecInc != 0 ; ;
				j = (int) dwLoop;
				// Copies source characters backward into the remaining positions. Until a sign is
				// met, spaces become '0' or the separator, and positions left over keep their
				// initial spaces.
				while (j >= 0 && i >= 0)
				{
					if (lFirst)
					{
						if (lpbNum [ j ] == '-' || lpbNum [ j ] == '+')
						{
							lpbRet[i] = lpbNum[ j ];
							lFirst = false;
						}
						else if (lpbNum[ j ] == ' ')
						{
							if (j == (int) dwDecInc)
							{
								lpbRet[i] = (char) State.DecimalSep;
							}
							else
							{
								lpbRet[i] = '0';
							}
						}
						else if (lpbNum[ j ] == '.')
						{
							lpbRet[i] = lpbNum[ j ];
						}
						else
						{
							lpbRet[i] = lpbNum[ j ];
						}
					}
					else
					{
						lpbRet[i] = lpbNum[ j ];
					}

					// Once the source separator position is copied, dwDecInc is moved to the
					// matching output index.
					if (j == (int) dwDecInc)
					{
						dwDecInc = (uint) i;
					}

					j--;
					i--;
				}
			}

			result = lpbRet.ToString(0, Math.Min((int) uiLen, 256));
			return result;
		}
		/// <summary>
		/// Writes xValue into the field at 1-based position nPos of the current workarea. On
		/// success it returns the value. On failure it calls DoError, ignores its result and
		/// returns NIL.
		/// </summary>
		[ClipperCallingConvention(new string[]{"nPos", "xValue"})]
		public static __Usual FieldPut(params __Usual[] a)
		{
			__Usual nPos = __Usual._NIL;
			__Usual xValue = __Usual._NIL;
			if (a != null && a.Length > 0)
			{
				nPos = a[0];
				if (a.Length > 1)
				{
					xValue = a[1];
				}
			}

			__Usual ret = __Usual._NIL;
			if (VODBFieldPut((uint) nPos, xValue))
			{
				ret = xValue;
			}
			else
			{
				DoError("FIELDPUT");
			}

			return ret;
		}
		[Obsolete("'OldSpaceFreeArray()' is not supported and has no effect")]
		public static void OldSpaceFreeArray(Vulcan.__Array a)
		{
		}
		
		/// <summary>
		/// Returns 0 when no workarea is selected. Otherwise the workarea's RDD writes the record
		/// number into oRecno.
		/// </summary>
		public static __Usual VODBRecno()
		{
			__Usual result;
			object oRecno= default(object);
			var oRDD = Vulcan.RDD.RDDBase.CurrentWorkarea ;
			if (oRDD == null)
				oRecno = 0;
			else
			    oRDD.Recno(ref oRecno);
			result = new __Usual(oRecno);
			return result;
		}
		/// <summary>
		/// Evaluates cbBlock on a 1-based run of elements, optionally passing the index and writing
		/// results back, and returns the same array. A negative start counts from the end. With 10
		/// elements, start -3 becomes 8. A count of 5 then visits 8 to 10, clamped by nSize, and a
		/// count of -3 visits 8, 7 and 6, never going below 1. A count of zero does nothing.
		/// </summary>
		internal static __Array _AEvalHelper(__Array aArray, Codeblock cbBlock, int nStart, int nCount, bool bUpdateArray, bool bPassIndex)
		{
			int nSize = aArray.Length;
			if (nStart == 0)
			{
				throw Vulcan.Error.ArgumentError("VULCANRTFUNCS.FUNCTIONS:_AEVALHELPER", "nStart", 3, SR.GetString("ArgCannotBeZero"), new __Array( new __Usual[]{nStart}));
			}

			if (nCount != 0)
			{
				if (nStart < 0)
				{
					nStart = nSize + 1 + nStart;
				}

				int i;
				__Usual ret;
				int nStop;
				if (nCount > 0)
				{
					nStop = Math.Min(nStart + (nCount - 1), nSize);
					for (i = nStart; i <= nStop; i++)
					{
						if (bPassIndex)
						{
							ret = Eval(cbBlock, aArray.__GetElement(i - 1),  i);
							if (bUpdateArray)
							{
								aArray.__SetElement(ret, i - 1);
							}
						}
						else
						{
							ret = Eval(cbBlock, aArray.__GetElement(i - 1) );
							if (bUpdateArray)
							{
								aArray.__SetElement(ret, i - 1);
							}
						}

					}
				}
				else
				{
					nStop = Math.Max(1, nStart + nCount + 1);
					for (i = nStart; i >= nStop; i--)
					{
						if (bPassIndex)
						{
							ret = Eval(cbBlock, aArray.__GetElement(i - 1),  i);
							if (bUpdateArray)
							{
								aArray.__SetElement(ret, i - 1);
							}
						}
						else
						{
							ret = Eval(cbBlock, aArray.__GetElement(i - 1) );
							if (bUpdateArray)
							{
								aArray.__SetElement(ret, i - 1);
							}
						}

					}
				}

			}

			return aArray;
		}
		/// <summary>
		/// Gives the result the sign of nBase. When the remainder and nBase differ in sign, their
		/// product is negative and nBase is added; for example, a remainder of -1 with base 3 gives
		/// 2. A zero base returns n unchanged instead of dividing.
		/// </summary>
		public static __Usual Mod(__Usual n, __Usual nBase)
		{
			__Usual result = default(__Usual);
			if (nBase == 0)
			{
				result = n;
			}
			else
			{
				__Usual r = n % nBase;
				result = r * nBase >= 0 ? r : r + nBase;
			}

			return result;
		}
		/// <summary>
		/// nIndex is reset to 0 and then updated by GetMemoLine, which gets fixed arguments 79, 4,
		/// true and false.
		/// </summary>
		public static string MLine3(string cMemo, uint nLineNum, ref uint nIndex)
		{
			nIndex = 0;
			string result = GetMemoLine(cMemo, nLineNum, 79, 4, true, false, ref nIndex);
			return result;
		}
		
		/// <summary>
		/// When the delete fails, the value DoError returns, converted to bool, becomes the result.
		/// </summary>
		public static bool DBDelete()
		{
			bool ret = VODBDelete();
			if (!ret)
			{
				ret = (bool) DoError("DBDELETE");
			}

			return ret;
		}
		[Obsolete("'SetMaxThreadDynSpace()' is not supported and has no effect", false)]
		public static uint SetMaxThreadDynSpace(uint dwBytes)
		{
			uint result = 0 ; ;
			return result;
		}
		/// <summary>
		/// -1 and 0 both pick an empty area through FindEmptyArea, with false and true
		/// respectively. An out-of-range area records error 1018 and leaves the current area
		/// unchanged, but the attempted number is still returned.
		/// </summary>
		public static uint VODBSetSelect(int siNewArea)
		{
			if (siNewArea == -1)
			{
				siNewArea = (int)Vulcan.RDD.RDDBase.FindEmptyArea(false);
			}
			else if (siNewArea == 0)
			{
				siNewArea = (int) Vulcan.RDD.RDDBase.FindEmptyArea(true );
			}

			if (siNewArea == 0 || siNewArea > Vulcan.RDD.RDDBase.MaxWorkareas)
			{
				SetErrorInfo("VULCANRTFUNCS.FUNCTIONS:VODBSETSELECT", 1018, "siNewArea", 1);
			}
			else
			{
				State.CurrentWorkarea = (uint) siNewArea;
			}

			uint result = (uint) siNewArea;
			return result;
		}
		/// <summary>
		/// True for a codeblock, or for any object that has an EVAL method.
		/// </summary>
		public static bool __CanEval(__Usual oBlock)
		{
			bool result;
			if (IsCodeBlock(oBlock))
			{
				result = true;
			}
			else
			{
				if (IsObject(oBlock))
				{
					if (IsMethod(__Usual.ToObject(oBlock), "EVAL"))
					{
						result = true;
					}
					else
						result = false;
				}
				else
				    result = false;
			}

			return result;
		}
		/// <summary>
		/// Replaces uVar only when it is NIL, so an explicit value such as 0 or "" is kept.
		/// </summary>
		public static void Default(ref __Usual uVar, __Usual uValue)
		{
			if (uVar.IsNil)
			{
				uVar = uValue;
			}

		}
		/// <summary>
		/// Locks a byte range through the Win32 LockFile call, using lOffset as the low 32 bits of
		/// the offset with a high part of 0. A negative offset therefore wraps to a large unsigned
		/// value. Both outcomes update NetErr and the file error state.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		public static unsafe bool FFLock(void* pHandle, int lOffset, uint dwLength)
		{
			bool ret = LockFile((IntPtr) pHandle, (uint) lOffset, 0, dwLength, 0);
			if (!ret)
			{
				NetErr(true);
				__SetFError();
			}
			else
			{
				NetErr(false);
				FError(0);
			}

			return ret;
		}
		public static string Version()
		{
			return "Vulcan.NET 1.1.212.0";
		}
		/// <summary>
		/// Locks the array in place and returns the same instance.
		/// </summary>
		public static Vulcan.__Array ArrayProtect(Vulcan.__Array a)
		{
			a.Lock(true);
			Vulcan.__Array result = a;
			return result;
		}


		/// <summary>
		/// Sets a relation to cAlias and then sets both order scopes, 0 and 1, inside that alias's
		/// workarea to bKey. Each push is paired with a pop so that the caller's selected workarea
		/// is restored.
		/// </summary>
		[ClipperCallingConvention(new string[]{ "cAlias", "bKey", "cKey"})]
		public static __Usual OrdSetRelation(params __Usual[] a )
		{
			__Usual result;
			__Usual cAlias = __Usual._NIL;
			__Usual bKey = __Usual._NIL;
			__Usual cKey = __Usual._NIL;
			if (a != null && a.Length > 0)
			{
				cAlias = a[0];
				if (a.Length > 1)
				{
					bKey = a[1];
					if (a.Length > 2)
					{
						cKey = a[2];
					}
				}
			}

			DBSetRelation(new  __Usual[] {cAlias, bKey, cKey} ) ;
			__pushWorkarea(cAlias);
			OrdScope(new  __Usual[] {0, bKey } ) ;
			__popWorkarea();
			__pushWorkarea(cAlias);
			OrdScope(new  __Usual[] {1, bKey } ) ;
			__popWorkarea();
			result = __Usual._NIL;
			return result;
		}
		/// <summary>
		/// Updates the caller's variable and also returns the new value.
		/// </summary>
		public static string ProperA(ref string c)
		{
			c = Proper(c);
			string result = c;
			return result;
		}
		/// <summary>
		/// Linear search that evaluates x on each element and returns the first matching 1-based
		/// index, or 0. It moves upward when nStart is below the end index nSize and downward
		/// otherwise, checking at most nCount elements. Start 5 with end 2 and count 2 checks
		/// elements 5 and 4.
		/// </summary>
		internal static uint FindElement(__Array a, __Usual x, uint nStart, uint nCount, uint nSize)
		{
			uint result= default(uint);
			uint i;
			__Usual item;
			if (nStart < nSize)
			{
				for (i = nStart; i <= nSize; i++)
				{
					if (nCount != 0)
					{
						item = a.__GetElement((int) i - 1);
						if ((bool) Eval(x, new  __Usual[] {item } ) )
						{
							result = i;
							break;
						}

						--nCount;
					}
					else
					{
					    break;
					}

				}

			}
			else
			{
				for (i = nStart; i >= nSize; i--)
				{
					if (nCount != 0)
					{
						item = a.__GetElement((int) i - 1);
						if ((bool) Eval(x, new  __Usual[] {item } ) )
						{
							result = i;
							break;
						}

						--nCount;
					}
					else
					{
					    break;
					}

				}
			}

			return result;
		}
		/// <summary>
		/// Same search as FindElement, but with a typed Codeblock as the test.
		/// </summary>
		internal static uint FindElementByBlock(__Array a, Codeblock seekVal, uint nStart, uint nCount, uint nSize)
		{
			uint result= default(uint);
			uint i;
			__Usual item;
			if (nStart < nSize)
			{
				for (i = nStart; i <= nSize; i++)
				{
					if (nCount != 0)
					{
						item = a.__GetElement((int) i - 1);
						if ((bool) Eval(seekVal, new __Usual[] {item } ) )
						{
							result = i;
							break;
						}

						--nCount;
					}
					else
					{
					    break;
					}

				}

			}
			else
			{
				for (i = nStart; i >= nSize; i--)
				{
					if (nCount != 0)
					{
						item = a.__GetElement((int) i - 1);
						if ((bool) Eval(seekVal, new __Usual[] {item } ) )
						{
							result = i;
							break;
						}

						--nCount;
					}
					else
					{
					    break;
					}

				}
			}

			return result;
		}
		/// <summary>
		/// Lists type names from t up through each base type, as symbols. The last entry is the
		/// root object type.
		/// </summary>
		internal static __Array TypeHierarchy(Type t)
		{
			__Array a = new  __Array(new  __Usual[] {} );
			while (t != null)
			{
				AAdd(a, (__Usual) (__Symbol)t.Name );
				t = t.BaseType;
			}

			return a;
		}
		/// <summary>
		/// CharToOemBuffA takes the source first, so dwCount characters from pszSource are
		/// converted into pszDest, which is then returned.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		public static unsafe PszString Ansi2OemBuff(PszString pszDest, PszString pszSource, uint dwCount)
		{
			CharToOemBuffA((void*) pszSource, (void*) pszDest, dwCount);
			PszString result = pszDest;
			return result;
		}
        public static unsafe uint FPuts3(void* pHandle, string c, uint dwCount)
        {
            uint result = FPuts(pHandle, c, dwCount);
            return result;
        }
        /// <summary>
        /// Converts the pointer string to a managed string and counts matches through FileSearch.
        /// </summary>
        public static uint FFCount(PszString pszFile, uint wAttr)
		{
			uint result = FileSearch.FFCount(Psz2String(pszFile), wAttr);
			return result;
		}
		public static uint FFCount(string sFile, uint wAttr)
		{
			return FileSearch.FFCount(sFile, wAttr);
		}
		public static PszString Cast2Psz(string s)
		{
			PszString cString = new  PszString(s);
			return cString;
		}
		/// <summary>
		/// A NIL order bag becomes "". The returned string is whatever VODBOrdSetFocus writes back
		/// into cRetBag.
		/// </summary>
		[ClipperCallingConvention(new string[]{ "uOrder", "cOrdBag"})]
		public static string OrdSetFocus(params __Usual[] a)
		{
			__Usual uOrder = __Usual._NIL;
			__Usual cOrdBag = __Usual._NIL;
			if (a != null && a.Length > 0)
			{
				uOrder = a[0];
				if (a.Length > 1)
				{
					cOrdBag = a[1];
				}
			}

			string cRetBag= "" ; ;
			Default(ref cOrdBag, "");
			VODBOrdSetFocus((string) cOrdBag, uOrder, ref cRetBag);
			return cRetBag;
		}
		/// <summary>
		/// Resolves xAlias to an alias name. A string that parses as a nonzero number is treated as
		/// an area number, so "3" becomes Alias(3). A string such as "Customer" parses to 0 and is
		/// used as given, and any other type goes through Alias. A failed relation returns the
		/// DoError result.
		/// </summary>
		[ClipperCallingConvention(new string[] {"xAlias", "uCobKey", "cKey"})]
		public static bool DBSetRelation(params __Usual[] a)
		{
			__Usual xAlias = __Usual._NIL;
			__Usual uCobKey = __Usual._NIL ; ;
			__Usual cKey = __Usual._NIL ; ;
			if (a != null && a.Length > 0 )
			{
				xAlias = a[0];
				if (a.Length > 1)
				{
					uCobKey = a[1];
					if (a.Length > 2)
					{
						cKey = a[2];
					}
				}
			}

			uint dwSelect = 0 ; ;
			string cLink= "" ; ;
			if (IsNil(cKey))
			{
				cKey = "";
			}

			// If name , resolve
			uint wType = UsualType(xAlias);
			if (wType == STRING)
			{
				dwSelect = (uint) Val((string) xAlias);
				if (dwSelect == 0)
				{
					cLink = (string) xAlias;
				}
				else
				{
					cLink = Alias(dwSelect );
				}

			}
			else
			{
				cLink = Alias(xAlias );
			}

			bool lOk = VODBSetRelation(cLink, uCobKey, (string) cKey);
			if (!lOk)
			{
				lOk = (bool) DoError("DBSETRELATION");
			}

			return lOk;
		}
		public static uint FAttrib()
		{
			uint result = FileSearch.FAttrib();
			return result;
		}
		[Obsolete("'Oem2OAnsiA()' is not supported, use Oem2Ansi() or Oem2AnsiBuff() instead", true)]
		public static string Oem2OAnsiA(string c)
		{
			string result = c;
			return result;
		}
		/// <summary>
		/// Reads the byte at dwOffset, or returns 0 when p equals a null PszString. The offset is
		/// not checked against the string's length.
		/// </summary>
		public static unsafe uint _NGet(PszString p, uint dwOffset)
		{
			uint nByte = 0 ; ;
			if (p != new  PszString((string) null ) )
			{
				nByte = ((byte*) p)[(int) dwOffset];
			}

			return nByte;
		}
		/// <summary>
		/// Case-insensitive, because both strings are upper-cased before AtLine.
		/// </summary>
		public static uint AtCLine(string cSearch, string cTarget)
		{
			uint result = AtLine(cSearch.ToUpper(), cTarget.ToUpper());
			return result;
		}

        public static uint MBRat2(string cSearch, string cTarget)
        {
            uint result = RAt(cSearch , cTarget);
            return result;
        }
		public static Vulcan.__Usual UsualVal(Vulcan.__Usual u)
		{
			Vulcan.__Usual result = u;
			return result;
		}
		public static uint MemTotal()
		{
			return AllocatedBytes;
		}
		/// <summary>
		/// Creates cFile with the current table structure, filtered through __DBFLEDIT with
		/// aFields.
		/// </summary>
		public static bool DBCopyStruct(string cFile, Vulcan.__Array aFields)
		{
			return DBCreate(new  __Usual[] {cFile, __DBFLEDIT(DBStruct(), aFields, null)});
		}
		public static unsafe string FGets2(void* pHandle, uint dwCount)
		{
			string result = FGets(pHandle, dwCount);
			return result;
		}
		public static Vulcan.__Usual _GetCmdLine()
		{
			Vulcan.__Usual result = Environment.CommandLine;
			return result;
		}
		[Obsolete("'_VOFreeLibrary()' is not supported. Assemblies cannot be unloaded.", true)]
		public static unsafe bool _VOFreeLibrary(void* hModule)
		{
			bool result = false;
			return result;
		}
		/// <summary>
		/// Returns 0 on success and -1 on any exception. Directory.Delete without recursion throws
		/// for a directory that is not empty. The finally keeps the begin-sequence enter and exit
		/// calls balanced even when the delete throws.
		/// </summary>
		public static int DirRemove(string c)
		{
			int ret= default(int);
			
			try
			{
			    Vulcan.Internal.CompilerServices.EnterBeginSequence();
			    try
			    {
					System.IO.Directory.Delete(c);
			    }
			    finally
			    { Vulcan.Internal.CompilerServices.ExitBeginSequence();}
			}
			catch 
			{
				ret = - 1;
			}

			return ret;
		}
		/// <summary>
		/// An empty date gives eight spaces, the same width as the yyyyMMdd text of any other date.
		/// </summary>
		public static string DToS(__VODate d)
		{
			var cRet= "" ; ;
			if (d == new __VODate(0L) )
			{
				cRet = "        ";
			}
			else
			{
				cRet = d.ToDateTime().ToString("yyyyMMdd");
			}

			return cRet;
		}
		/// <summary>
		/// Returns the current area number, or records error info for sFuncName and returns 0 when
		/// no workarea object exists there.
		/// </summary>
		internal static uint EnsureWorkarea(string sFuncName)
		{
			uint nArea = State.CurrentWorkarea;
			if (Vulcan.RDD.RDDBase.GetArea(nArea) == null)
			{
				SetErrorInfo(sFuncName);
				nArea = 0;
			}

			return nArea;
		}
		public static string CharEven(string c)
		{
			string result = AlternateChars(c, true);
			return result;
		}
		[ClipperCallingConvention(new string[]{ })]
		[Obsolete("'GetDefaultDir()' is not supported", true)]
		public static string GetDefaultDir(params __Usual[] a)
		{
			string result = "";
			return result;
		}
		/// <summary>
		/// The result stays NIL unless VODBFieldGet writes a value into it.
		/// </summary>
		[DebuggerStepThrough]
		public static __Usual __FieldGetNum(uint fieldpos)
		{
			__Usual uValue = __Usual._NIL ; ;
			VODBFieldGet(fieldpos, ref uValue);
			return uValue;
		}
        /// <summary>
        /// Joins the text of every argument with ", " and sends it to OutputDebugStringW. With no
        /// arguments, an empty string is sent.
        /// </summary>
        [SuppressUnmanagedCodeSecurity, ClipperCallingConvention(new string[] { })]
		public static void DebOut(params __Usual[] a)
		{
			var oBuilder= new System.Text.StringBuilder() ; ;
			for (int i = 1; i <= (a != null ? a.Length : 0) ; i++)
			{
				{
					if (i != 1)
					{
						oBuilder.Append(", ");
					}

					oBuilder.Append(AsString(__GetFParam__((uint) i, a)));
				}

			}

			OutputDebugStringW(oBuilder.ToString());
		}
		/// <summary>
		/// Missing arguments reach SubStr as NIL.
		/// </summary>
		[ClipperCallingConvention(new string[]{ "c", "nStart", "nLength"})]
		public static string MBSubStr(params __Usual[] a)
		{
			string result;
			__Usual c = __Usual._NIL;
			__Usual nStart = __Usual._NIL;
			__Usual nLength = __Usual._NIL;
			if (a != null && a.Length > 0)
			{
				c = a[0];
				if (a.Length > 1)
				{
					nStart = a[1];
					if (a.Length > 2)
					{
						nLength = a[2];
					}
				}
			}

			result = SubStr(new __Usual[] {c, nStart, nLength } ) ;
			return result;
		}
		public static bool IsNil(__Usual u)
		{
			bool result = u.IsNil;
			return result;
		}
		public static __Array OOPTree(object o)
		{
			__Array result = DescribeType(o.GetType());
			return result;
		}
		public static __Symbol ConcatAtom(__Symbol s1, __Symbol s2)
		{
			__Symbol result = new  __Symbol(s1, s2);
			return result;
		}
		/// <summary>
		/// The resource key is built from the number, e.g. 5 gives "RT_MSG_DOSERR_5". A missing or
		/// empty entry falls back to the generic unknown-error message.
		/// </summary>
		public static string DosErrString(uint strid)
		{
			var cResult= "" ; ;
			cResult = SR.GetString("RT_MSG_DOSERR_" + strid.ToString());
			if (string.IsNullOrEmpty(cResult))
			{
				cResult = SR.GetString("RT_MSG_ERR_UNKNOWN");
			}

			return cResult;
		}
		#endregion

		#endregion

	}
}
