using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Collections;
using Vulcan;
using Vulcan.Internal;
using Vulcan.Runtime;
using Vulcan.RDD;

namespace VulcanRTFuncs
{
	public sealed partial class Functions
	{
		/// <summary>Zap (delete all records) of the current workarea.</summary>
		/// <returns>
		/// TRUE on success, otherwise FALSE.
		/// </returns>
		public static bool VODBZap()
		{
			var rdd = CurrentWorkareaOrFail("VULCANRTFUNCS.FUNCTIONS:VODBZAP");
			if (rdd != null)
			{
				// Locking the workarea object keeps other threads using the same area from running
				// during the zap.
				lock (rdd)
				{
					return rdd.Zap();
				}
			}
			// Reached when there is no current workarea.
			return false;
		}

		/// <summary>
		/// Find the last occurrence of a string in a target string, skipping the first characters of the target.
		/// </summary>
		/// <param name="cSearch">Search string.</param>
		/// <param name="cTarget">Target string.</param>
		/// <param name="nOffset">Number of characters at the start of the target string to skip.</param>
		/// <returns>
		/// Returns the position of the first character of cSearch in the target string 
		/// (counting from 1), or 0 if the search string is absent.
		/// </returns>
		public static uint MBRAt3(string cSearch, string cTarget, ushort nOffset)
		{
			return RAt3(cSearch, cTarget, (uint)nOffset);
		}

		//
		// Database Functions
		//

		public static bool DBRecall()
		{
			bool ok;

			ok = VODBRecall();
			if (!ok)
				ok = (bool)DoError("DBRECALL");
			return ok;
		}

		/// <summary>Apply a picture template to the value of an expression.</summary>
		/// <param name="dValue">The expression to format, of type __VODate.</param>
		/// <param name="cPicture">A string containing one or more @ codes.</param>
		/// <returns>
		/// The formatted value.
		/// </returns>
		public static string Transform(__VODate dValue, string cPicture)
		{
			string cResult;
			TransformFunc picturecode = default;

			cResult = "";
			ParsePicture(cPicture, ref picturecode);
			// Flags are compared with ==, so only a lone @D or @E is matched. Any other
			// combination uses DToC().
			if (picturecode == TransformFunc.Date)
			{
				cResult = DToC(dValue);
			}
			else if (picturecode == TransformFunc.British)
			{
				DateTime date = dValue.ToDateTime();
				// @E always shows day first. SetCentury() decides between a two-digit and a
				// four-digit year.
				string format = SetCentury() ? "dd/MM/yyyy" : "dd/MM/yy";
				cResult = date.ToString(format);
			}
			else
			{
				cResult = DToC(dValue);
			}
			return cResult;
		}

		/// <summary>Apply a picture template to the value of an expression.</summary>
		/// <param name="lValue">The expression to format, of type bool.</param>
		/// <param name="cPicture">A string containing one or more @ codes.</param>
		/// <returns>
		///  The formatted value.
		/// </returns>
		public static string Transform(bool lValue, string cPicture)
		{
			string cResult;
			string cDefault;
			TransformFunc picturecode = default;
			bool used = false;

			cDefault = "";
			cResult = ParsePicture(cPicture, ref picturecode);
			cPicture = cResult;
			// An empty template falls back to a one-letter template, so the index 0 read below
			// always has a character.
			if (cPicture == "")
			{
				if (picturecode == TransformFunc.YesNo)
				{
					cPicture = "Y";
				}
				else
				{
					cPicture = "L";
				}
			}

			// In this mode only the first L or Y in the template takes the value, later ones
			// become blanks, and all other characters are copied. Example: "L-L" with TRUE gives
			// "T- ".
			if (picturecode == TransformFunc.NonTemplate)
			{
				int iLength;
				StringBuilder sb;
				iLength = cPicture.Length;
				sb = new StringBuilder(iLength);
				iLength--;
				for (int i = 0; i <= iLength; i++)
				{
					char c = cPicture[i];
					if (c == 'L' || c == 'l')
					{
						if (!used)
						{
							sb.Append(lValue ? 'T' : 'F');
							used = true;
						}
						else
						{
							sb.Append(' ');
						}
					}
					else if (c == 'y' || c == 'Y')
					{
						if (!used)
						{
							sb.Append(lValue ? 'Y' : 'N');
							used = true;
						}
						else
						{
							sb.Append(' ');
						}
					}
					else
					{
						sb.Append(c);
					}
				}
				cDefault = sb.ToString();
			}
			else
			{
				// Otherwise the result is a single character decided by the template's first
				// character. Under @Y an "L" also yields Y/N, and any other character is returned
				// as it is.
				char c = cPicture[0];
				if (c == 'y' || c == 'Y' || (picturecode == TransformFunc.YesNo && (c == 'l' || c == 'L')))
				{
					cDefault = !lValue ? "N" : "Y";
				}
				else if (c == 'l' || c == 'L')
				{
					cDefault = !lValue ? "F" : "T";
				}
				else
				{
					cDefault = c.ToString();
				}
			}
			return cDefault;
		}

		/// <summary>Apply a picture template to the value of an expression.</summary>
		/// <param name="nValue">The expression to format, of type __VOFloat.</param>
		/// <param name="cPicture">A string containing one or more @ codes.</param>
		/// <returns>
		/// The formatted value as a string.
		/// </returns>
		public static string Transform(__VOFloat nValue, string cPicture)
		{
			string cResult;
			int lpos = 0, rpos = 0;
			string cDefault;
			string cPictureCopy;
			StringBuilder sPicTemplate;
			bool lDecimalPoint;
			TransformFunc picturecode = default;
			char sDecimalSep;
			char sThousandSep;
			bool lBrStyle;
			char sPic;
			int position;

			// detect regional stuff
			sDecimalSep = Convert.ToChar(State.DecimalSep);
			sThousandSep = Convert.ToChar(State.ThousandSep);
			// make sure that it always has a value
			cPictureCopy = "";
			cResult = ParsePicture(cPicture, ref picturecode);
			lBrStyle = (picturecode & TransformFunc.British) == TransformFunc.British;

			if ((picturecode & TransformFunc.Date) == TransformFunc.Date)
			{
				// @D builds a digit template from the date format. Example: "DD/MM/YYYY" becomes
				// "##/##/####".
				cResult = GetDateFormat().ToUpper().Replace('D', '#').Replace('M', '#').Replace('Y', '#');
			}
			if (cResult.Length == 0)
			{
				// default mask is a series of '#'-signs, followed by the decimals
				cResult = new string('#', nValue < new __VOFloat(1e10, 0, 0) ? 10 : 20);
				if (nValue.Decimals != 0)
				{
					cResult += "." + new string('9', nValue.Decimals);
				}
				cDefault = cResult;
			}

			cDefault = cResult;

			lDecimalPoint = true;
			// determine the size of the mask
			for (position = 0; position <= cDefault.Length - 1; position++)
			{
				sPic = cDefault[position];
				switch (sPic)
				{
					case '9':
					case '#':
					case '*':
					case '$':
						if (lDecimalPoint)
						{
							lpos++;
						}
						else
						{
							rpos++;
						}
						break;
					case '.':
						if (lDecimalPoint)
						{
							lDecimalPoint = false;
						}
						else
						{
							rpos++;
						}
						break;
				}
			}

			// Turn the counts into a .NET custom format with one forced integer digit. Example:
			// lpos 6 and rpos 2 give "#####0.00", so 0.5 prints as "0.50".
			sPicTemplate = new StringBuilder(lpos + rpos + 1);
			if (lpos != 0)
			{
				sPicTemplate.Append('#', lpos - 1);
				sPicTemplate.Append('0');
			}
			if (!lDecimalPoint)
			{
				sPicTemplate.Append('.');
			}
			if (rpos != 0)
			{
				sPicTemplate.Append('0', rpos);
			}

			cDefault = sPicTemplate.ToString();
			string valueString = "";
			bool overflow;
			__VOFloat rvalue;
			// The fit test uses the value rounded to the shown decimals. Only its integer part is
			// then checked against lpos, because Str() fills the result with '*' when the value is
			// too wide.
			rvalue = (__VOFloat)Round((__Usual)nValue, rpos);
			if (rvalue == new __VOFloat(0d, 0, 1))
			{
				valueString = Str((__Usual)rvalue, (__Usual)lpos, (__Usual)0);
				overflow = valueString.IndexOf('*') > -1;
			}
			else if (rvalue < new __VOFloat(0d, 0, 1))
			{
				// keep the - sign out of the overflow check
				if (lpos <= 1)
				{
					overflow = true;
				}
				else
				{
					rvalue = (__VOFloat)(Int64)(-rvalue);
					valueString = Str((__Usual)rvalue, (__Usual)(lpos - 1), (__Usual)0);
					overflow = valueString.IndexOf('*') > -1;
				}
			}
			else
			{
				rvalue = (__VOFloat)(Int64)rvalue;
				valueString = Str((__Usual)rvalue, (__Usual)lpos, (__Usual)0);
				overflow = valueString.IndexOf('*') > -1;
			}

			if (overflow)
			{
				// On overflow every digit position becomes '*' and the decimal point stays where
				// it is, so the width is kept.
				cPictureCopy = cDefault.Replace('#', '*').Replace('0', '*');
			}
			else
			{
				cPictureCopy = nValue.Value.ToString(cDefault);
			}

			// @Z: a zero value is blanked completely. For values between -1 and 1 only the integer
			// part is blanked, and a minus sign is moved next to the separator. Example: "-0.50"
			// becomes "- .50".
			if (!overflow && (picturecode & TransformFunc.ZeroBlank) == TransformFunc.ZeroBlank)
			{
				if (nValue == new __VOFloat(0d, 0, 0))
				{
					cPictureCopy = new string(' ', cPictureCopy.Length);
				}
				else if ((__VOFloat)Math.Abs(nValue.Value) < new __VOFloat(1d, 0, 1))
				{
					position = cPictureCopy.IndexOf(sDecimalSep);
					if (position == -1)
					{
						cPictureCopy = new string(' ', cPictureCopy.Length);
					}
					else if (cPictureCopy.IndexOf("-") != -1 && position >= 2)
					{
						cPictureCopy = new string(' ', position - 2) + "- " + cPictureCopy.Substring(position);
					}
					else
					{
						cPictureCopy = new string(' ', position) + cPictureCopy.Substring(position);
					}
				}
			}

			// Rebuild the output right to left over the original template. Each digit position and
			// '.' takes the next formatted character from the right. When the formatted text runs
			// out, '*' and '$' repeat themselves and other positions become blanks. Example:
			// "$$$,$$9.99" with 1234.5 gives "$$1,234.50".
			position = cResult.Length - 1;
			sPicTemplate = new StringBuilder(position + 1);
			int iLpos = cPictureCopy.Length - 1;
			while (position >= 0)
			{
				sPic = cResult[position];
				switch (sPic)
				{
					case '9':
					case '#':
					case '*':
					case '.':
					case '$':
						if (iLpos >= 0)
						{
							// British style swaps the separators: the template's '.' is written as
							// ',' and its ',' as '.'.
							if (lBrStyle && sPic == '.')
							{
								sPicTemplate.Insert(0, ',');
							}
							else
							{
								sPicTemplate.Insert(0, cPictureCopy[iLpos]);
							}
						}
						else if (sPic == '*' || sPic == '$')
						{
							sPicTemplate.Insert(0, sPic);
						}
						else
						{
							sPicTemplate.Insert(0, ' ');
						}
						iLpos--;
						break;
					case ',':
						if (iLpos >= 0)
						{
							// - comes _after_ the comma in STR()
							if (iLpos == 0 && cPictureCopy[iLpos] == '-')
							{
								sPicTemplate.Insert(0, cPictureCopy[iLpos]);
								iLpos--;
							}
							else if (lBrStyle)
							{
								sPicTemplate.Insert(0, '.');
							}
							else
							{
								sPicTemplate.Insert(0, sThousandSep);
							}
						}
						else
						{
							sPicTemplate.Insert(0, ' ');
						}
						break;
					default:
						sPicTemplate.Insert(0, sPic);
						break;
				}
				position--;
			}

			string sTest;
			cPictureCopy = sPicTemplate.ToString();
			if (nValue < new __VOFloat(0d, 0, 0))
			{
				// The minus sign is blanked.
				// @( puts the parenthesis over the first character. @) puts it just before the
				// first non-blank character, taking one leading blank, or dropping the first
				// character when there is none. Either way the result grows by one for ")".
				if ((picturecode & TransformFunc.ParenLeft) == TransformFunc.ParenLeft)
				{
					cPictureCopy = "(" + SubStr((__Usual)cPictureCopy.Replace('-', ' '), (__Usual)2) + ")";
				}
				else if ((picturecode & TransformFunc.ParenRight) == TransformFunc.ParenRight)
				{
					sTest = cPictureCopy.Replace('-', ' ').Trim();
					iLpos = cPictureCopy.Length - sTest.Length;
					if (iLpos == 0)
					{
						sTest = SubStr((__Usual)sTest, (__Usual)2);
					}
					else
					{
						iLpos--;
					}
					cPictureCopy = new string(' ', iLpos) + "(" + sTest + ")";
				}
			}

			// CR is added only for positive values and DB only for negative ones. Zero gets
			// neither.
			if (nValue > new __VOFloat(0d, 0, 0) && (picturecode & TransformFunc.Credit) == TransformFunc.Credit)
			{
				cPictureCopy += " CR";
			}
			else if (nValue < new __VOFloat(0d, 0, 0) && (picturecode & TransformFunc.Debit) == TransformFunc.Debit)
			{
				cPictureCopy += " DB";
			}

			if ((picturecode & TransformFunc.Left) == TransformFunc.Left)
			{
				// @B moves the text to the left but keeps the full width by padding on the right.
				cPictureCopy = cPictureCopy.TrimStart().PadRight(cPictureCopy.Length);
			}
			return cPictureCopy;
		}

		/// <summary>Apply a picture template to the value of an expression.</summary>
		/// <param name="c">The expression to format, of type string.</param>
		/// <param name="cPicture">A string containing one or more @ codes.</param>
		/// <returns>
		/// The formatted value.
		/// </returns>
		public static string Transform(string c, string cPicture)
		{
			string cResult;
			string m_sPic;
			int lLpos;
			TransformFunc nFuncChar = default;

			cResult = ParsePicture(cPicture, ref nFuncChar);

			// @! uppercases the whole value before the template is applied. A '!' position only
			// uppercases its own character.
			if ((nFuncChar & TransformFunc.Upper) == TransformFunc.Upper)
			{
				c = c.ToUpper();
			}

			lLpos = cResult.Length;
			if (lLpos == 0)
			{
				m_sPic = c;
			}
			else
			{
				c = Pad(c, lLpos);
				m_sPic = "";
				// lByteLen is the 1-based position in the value. '!' and the letters A, N, X, 9
				// and # each take the next value character. Other template characters are
				// literals. In NonTemplate mode a literal is inserted, so "99-99" with "1234"
				// gives "12-34". In other modes the literal replaces the value character under it.
				int lByteLen = 1;
				for (int lChar = 1; lChar <= lLpos; lChar++)
				{
					string cChar = SubStr((__Usual)cResult, (__Usual)lChar, (__Usual)1u);
					if (cChar == "!")					// uppercase single byte
					{
						m_sPic += SubStr((__Usual)c, (__Usual)lByteLen, (__Usual)1u).ToUpper();
						lByteLen++;
					}
					else if (InStr(cChar, "ANX9#"))	// alpha or number single byte
					{
						m_sPic += SubStr((__Usual)c, (__Usual)lByteLen, (__Usual)1u);
						lByteLen++;
					}
					else
					{
						m_sPic += cChar;
						if ((nFuncChar & TransformFunc.NonTemplate) != TransformFunc.NonTemplate)
						{
							lByteLen++;
						}
					}
				}
			}
			return m_sPic;
		}

		/// <summary>Apply an output picture to a value and return it as a formatted string.</summary>
		/// <param name="expr">Any expression.</param>
		/// <param name="picture">A string containing one or more @ codes.</param>
		/// <returns>
		/// The formatted value in a string.
		/// </returns>
		public static string Transform(__Usual expr, string picture)
		{
			string sReturn;
			__Usual oValue;
			if (expr.IsNumeric)
			{
				oValue = (__Usual)Transform((__VOFloat)expr, picture);
			}
			else if (expr.IsDate)
			{
				oValue = (__Usual)Transform((__VODate)expr, picture);
			}
			else if (expr.IsLogic)
			{
				oValue = (__Usual)Transform((bool)expr, picture);
			}
			else if (expr.IsString)
			{
				oValue = (__Usual)Transform((string)expr, picture);
			}
			else if (expr.IsNil)
			{
				// NIL formats as an empty string whatever the picture.
				oValue = (__Usual)"";
			}
			else if (expr.IsObject && IsMethod(__Usual.ToObject(expr), "TRANSFORM"))
			{
				oValue = Send(expr, (__Usual)new __Symbol("TRANSFORM"), (__Usual)picture);
			}
			else
			{
				throw Vulcan.Error.ArgumentError("VULCANRTFUNCS.FUNCTIONS:TRANSFORM", "expr", 1u, SR.GetString("InvalidArgType"), new __Array(new __Usual[] { expr }));
			}
			sReturn = (string)oValue;

			return sReturn;
		}

		/// <summary>
		/// The (object, EventArgs) signature lets this be attached directly to an event.
		/// </summary>
		internal static void ResetConsoleColor(object o, EventArgs args)
		{
			System.Console.ResetColor();
		}

		/// <summary>Return the alias of the current or specified work area.</summary>
		/// <param name="a">
		/// An array with up to 1 arguments, of which <br />
		/// 1: The work area, of type __Usual.		 
		/// </param>
		/// <returns>
		/// The alias of the work area.
		/// </returns>
		[ClipperCallingConvention(new string[] { "nSelect" })]
		public static string Alias(params __Usual[] a)
		{
			string cRet;
			__Usual nSel = default;

			if (a != null && a.Length > 0)
			{
				nSel = a[0];
			}
			// A missing or NIL argument means the current workarea.
			if (IsNil(nSel))
			{
				cRet = Alias0();
			}
			else
			{
				cRet = VODBAlias((uint)nSel);
			}
			return cRet;
		}

		/// <summary>Retrieve the value of a database field.</summary>
		/// <param name="workarea">The database workarea, of type System.UInt32.</param>
		/// <param name="fieldpos">The field number, from 1.</param>
		/// <returns>
		/// The value, returned as type __Usual.
		/// </returns>
		/// <remarks>
		/// Retrieve the value of the numbered field in the specified workarea; 
		/// the current workarea is restored afterwards.
		/// </remarks>
		[System.Diagnostics.DebuggerStepThrough]
		public static __Usual __FieldGetWaNum(uint workarea, uint fieldpos)
		{
			__Usual oRet = default;
			// The area is switched only for the read. The finally block restores it even when the
			// read throws.
			uint nWorkArea = State.CurrentWorkarea;

			State.CurrentWorkarea = workarea;
			try
			{
				VODBFieldGet(fieldpos, ref oRet);
			}
			finally
			{
				State.CurrentWorkarea = nWorkArea;
			}

			return oRet;
		}

		/// <summary>Check whether a value is of floating-point type.</summary>
		/// <param name="u">The value to test, of type __Usual.</param>
		/// <returns>
		/// TRUE if the value is a float, otherwise FALSE.
		/// </returns>
		public static bool IsFloat(__Usual u)
		{
			return u.IsFloat;
		}

		/// <summary>Search for a value in an ascending array, by binary search.</summary>
		/// <param name="a">The array, of type __Array.</param>
		/// <param name="seekVal">The value to search for, of type __Usual.</param>
		/// <returns>
		/// The result of the binary search.
		/// </returns>
		/// <remarks>
		/// The array must be in ascending order.
		/// </remarks>
		public static uint AScanBin(__Array a, __Usual seekVal)
		{
			return BinarySearchArray(a, seekVal, false);
		}

		/// <summary>Output a single newline to the console.</summary>
		public static void QOut()
		{
			Console.WriteLine();
		}

		/// <summary>Output a newline and a value to the console.</summary>
		/// <param name="o"> The value to be output, of type __Usual.</param>
		public static void QOut(__Usual o)
		{
			// QOut writes the newline before the values, not after them.
			Console.WriteLine();
			QQOut(o);
		}

		/// <summary>Output a newline and any number of values to the console.</summary>
		/// <param name="o"> An array of any number of values, separated by commas.</param>
		public static void QOut(params __Usual[] o)
		{
			Console.WriteLine();
			QQOut(o);
		}

		/// <summary>Get the current directory without the drive as a string.</summary>
		/// <param name="cDisk">The disk, ignored.</param>
		/// <returns>
		/// The current directory without the drive as a string.
		/// </returns>
		public static string CurDir(string cDisk)
		{
			return CurDir();
		}

		/// <summary>Retrieve the current directory without the drive as a string.</summary>
		/// <returns>
		/// The current directory without the drive as a string.
		/// </returns>
		public static string CurDir()
		{
			string pszRetVal;

			pszRetVal = System.IO.Directory.GetCurrentDirectory();
			int chPos = (pszRetVal.Length > 1 && char.IsLetter(pszRetVal[0]) && pszRetVal[1] == ':') ? 1 : -1;
			// A drive is a letter and a colon. The drive and the leading separator are left out:
			// "C:\Data" gives "Data", "C:\" gives "" and "/tmp/x" gives "tmp/x".
			if (chPos >= 0 || pszRetVal.StartsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
			{
				pszRetVal = pszRetVal.Substring(chPos + 2);				// skip drive letter, colon, and (backslash or slash)
			}

			return pszRetVal;
		}

		/// <summary>Convert a double-word unsigned integer to a byte string.</summary>
		/// <param name="n">The double word value, of type System.UInt32.</param>
		/// <returns>
		/// The double word value represented in a 4-character byte string.
		/// </returns>
		public static string DW2Bin(uint n)
		{
			// In an unchecked context the cast keeps all 32 bits, so values above int.MaxValue
			// still give the same four bytes.
			return L2Bin((int)n);
		}

		// Memo files

		/// <summary>Write a memo string to a file.</summary>
		/// <param name="cFile">The file name, of type string.</param>
		/// <param name="cContent">The memo string, of type string.</param>
		/// <returns>
		/// TRUE on success; FALSE on failure.
		/// </returns>
		public static unsafe bool MemoWrit(string cFile, string cContent)
		{
			bool bOk = false;
			IntPtr pInfo;				// handle from FCreate()

			pInfo = (IntPtr)FCreate(cFile);
			// -1 means the file could not be created, and then nothing is written or closed.
			if (pInfo.ToInt32() != -1)
			{
				// Success requires every character to be written. The handle is closed either way.
				if ((int)FWrite((void*)pInfo, cContent) == cContent.Length)
				{
					bOk = true;
				}
				FClose((void*)pInfo);
			}
			return bOk;
		}

		/// <summary>Not supported.</summary>
		/// <param name="cVar">The variable's name.</param>
		/// <param name="uValue">The value.</param>
		/// <returns>
		/// Always NIL.
		/// </returns>
		[Obsolete("'MemVarPut()' is not supported", true)]
		public static __Usual MemVarPut(string cVar, __Usual uValue)
		{
			return __Usual._NIL;
		}

		/// <summary>Retrieve the name of the source file of the calling procedure.</summary>
		/// <returns>
		/// The file name without extension.
		/// </returns>
		public static string ProcFile()
		{
			return ProcFile(1);
		}

		/// <summary>Retrieve the name of the source file of a procedure in the activation stack.</summary>
		/// <param name="activation">Stack activation level of this or an outer function/method.</param>
		/// <returns>
		/// The file name without extension.
		/// </returns>
		public static string ProcFile(uint activation)
		{
			// Add one for the frame of this forwarding overload, so the level still counts from
			// the caller.
			return ProcFile(((int)activation) + 1);
		}

		/// <summary>Retrieve the name of the source file of a procedure in the activation stack.</summary>
		/// <param name="activation">Stack activation level of this or an outer function/method.</param>
		/// <returns>
		/// The file name without extension.
		/// </returns>
		public static string ProcFile(__Usual activation)
		{
			return ProcFile(((int)activation) + 1);
		}

		/// <summary>Retrieve the name of the source file of a procedure in the activation stack.</summary>
		/// <param name="activation">Stack activation level of this or an outer function/method.</param>
		/// <returns>
		/// The file name without extension, or an empty string.
		/// </returns>
		public static string ProcFile(int activation)
		{
			string procFileName;
			System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace(true);

			procFileName = "";
			// Frame 0 is this method. With the forwarding overloads, ProcFile() reaches here with
			// 2 and reads frame 3, which is its caller.
			if (activation + 1 < stackTrace.FrameCount)
			{
				// use 0-based. 1 is the calling function
				procFileName = stackTrace.GetFrame(activation + 1).GetFileName();
				// GetFileName() returns null when no debug symbols are available, and that case
				// yields "".
				if (procFileName == null)
				{
					procFileName = "";
				}
				else
				{
					procFileName = System.IO.Path.GetFileNameWithoutExtension(procFileName);
				}
			}

			return procFileName;
		}

		// miscellaneous

		/// <summary>Retrieve the current collation name in effect.</summary>
		/// <returns>
		/// The current collation name.
		/// </returns>
		public static string SetCollation()
		{
			return State.Collation.ToString();
		}

		/// <summary>Retrieve the current collation name in effect and set a new one.</summary>
		/// <param name="newCollation">The new collation name.</param>
		/// <returns>
		/// The previous collation name.
		/// </returns>
		public static string SetCollation(string newCollation)
		{
			string previousCollation;
			previousCollation = State.Collation;
			// Returns the previous name so callers can restore it later.
			State.Collation = newCollation;
			return previousCollation;
		}

		/// <summary>Accept a string from the console and return it.</summary>
		/// <returns>
		/// The input string.
		/// </returns>
		/// <remarks>
		/// If the console is not associated with an input stream, an 
		/// input dialog will open and return a string response.
		/// </remarks>
		public static string _accept()
		{
			return _accept("");
		}

		/// <summary>Accept a string from the console and return it.</summary>
		/// <param name="prompt">Prompt string.</param>
		/// <returns>
		/// The input string.
		/// </returns>
		/// <remarks>
		/// If the console is not associated with an input stream, an 
		/// input dialog will open and return a string response.
		/// </remarks>
		public static string _accept(string prompt)
		{
			string result;

			result = "";
			// The prompt always starts on a new line.
			Console.WriteLine();
			Console.Write(prompt);

			try
			{
				// ReadLine() throws InvalidOperationException when there is no usable console
				// input, and it returns null at end of input. null is turned into "" below.
				result = Console.ReadLine();
			}
			catch (InvalidOperationException)
			{
				// No console is attached to stdin
				AcceptDialog dialog = new AcceptDialog(prompt);
				result = dialog.Accept();
			}

			return result ?? "";
		}

		/// <summary>Retrieve a list of available RDD's.</summary>
		/// <returns>
		/// An array with the names of the RDDs in the current environment.
		/// </returns>
		public static __Array RDDList()
		{
			__Array a;
			string[] aList;

			a = new __Array(new __Usual[0]);
			aList = VODBRDDList();
			for (int i = 1; i <= aList.Length; i++)
			{
				AAdd(a, (__Usual)aList[i - 1]);
			}

			return a;
		}

		/// <summary>Not supported, use RDDList() instead.</summary>
		/// <param name="nType">The type of information.</param>
		/// <returns>
		/// An empty array.
		/// </returns>
		[Obsolete("'RDDList( nType )' is not supported, use RDDList() instead", true)]
		public static __Array RDDList(int nType)
		{
			return new __Array(new __Usual[0]);
		}

		/// <summary>Specify the range of records to be processed in the current workarea.</summary>
		/// <param name="dbsci">A DBSCOPEINFO structure defining the scope limit(s).</param>
		/// <returns>
		/// TRUE on success, otherwise FALSE.
		/// </returns>
		public static bool VODBSetScope(DBSCOPEINFO dbsci)
		{
			RDDBase oRdd;
			bool ret = false;
			IntPtr result = IntPtr.Zero;
			oRdd = CurrentWorkareaOrFail("VULCANRTFUNCS.FUNCTIONS:VODBSETSCOPE");
			if (oRdd != null)
			{
				ret = oRdd.SetScope(dbsci, ref result);
			}
			return ret;
		}

		/// <summary>Convert a four-character binary string to a date value.</summary>
		/// <param name="c">The string value, of type System.String.</param>
		/// <returns>
		/// The string as a date value.
		/// </returns>
		public static __VODate Bin2Date(string c)
		{
			// The four bytes are read as an integer and reused unchanged as the date's day number.
			return (__VODate)(uint)Bin2L(c);
		}

		/// <summary>Retrieve the userdefined error level.</summary>
		/// <returns>
		/// The current errorlevel setting
		/// </returns>
		public static uint ErrorLevel()
		{
			return ErrorLevelValue;
		}

		/// <summary>Set the userdefined error level and return the previous setting.</summary>
		/// <param name="dwNewSetting">The new value to set, of type System.UInt32.</param>
		/// <returns>
		/// The previous value of the userdefined error level.
		/// </returns>
		public static uint ErrorLevel(uint dwNewSetting)
		{
			uint dwReturn;
			dwReturn = ErrorLevelValue;
			// Returns the previous setting so callers can restore it.
			ErrorLevelValue = dwNewSetting;
			return dwReturn;
		}

		/// <summary>Return the count of the number of lines in a memo string.</summary>
		/// <param name="a">
		/// An array with up to 4 arguments, of which <br />
		/// 1: The memo string, of type __Usual.
		/// 2: The maximum width of a line, of type __Usual.
		/// 3: The tab size to use, of type __Usual.
		/// 4: TRUE to wrap at a space within the maximum line width, FALSE to wrap after the maximum width.
		/// </param>
		/// <returns>
		/// The number of lines in the memo, of type System.UInt32.
		/// </returns>
		[ClipperCallingConvention(new string[] { "cMemo", "nLineLen", "nTabSize", "lWrap" })]
		public static uint MLCount(params __Usual[] a)
		{
			uint dwRet;
			__Usual uMemo = default;
			__Usual uLineLen = default;
			__Usual uTabSize = default;
			__Usual uWrap = default;
			string cMemo = "";
			int nLineLen;
			int nTabSize;
			bool lWrap;
			int nPos = 0;
			uint nCount = 0;
			bool lMemoInvalid = false;

			if (a != null && a.Length > 0)
			{
				uMemo = a[0];
				if (a.Length > 1)
				{
					uLineLen = a[1];
					if (a.Length > 2)
					{
						uTabSize = a[2];
						if (a.Length > 3)
						{
							uWrap = a[3];
						}
					}
				}
			}

			if (uMemo.IsString)
			{
				cMemo = (string)uMemo;
			}
			else
			{
				lMemoInvalid = true;
			}

			if (uLineLen == __Usual._NIL)
			{
				nLineLen = 79;
			}
			else if (uLineLen.IsNumeric)
			{
				nLineLen = (int)uLineLen;
			}
			else
			{
				throw Vulcan.Error.DataTypeError("MLCount", "nLineLen", 2u, new __Array(new __Usual[] { uLineLen }));
			}
			if (uTabSize == __Usual._NIL)
			{
				nTabSize = 4;
			}
			else if (uTabSize.IsNumeric)
			{
				nTabSize = (int)uTabSize;
			}
			else
			{
				throw Vulcan.Error.DataTypeError("MLCount", "nTabSize", 3u, new __Array(new __Usual[] { uTabSize }));
			}
			if (uWrap == __Usual._NIL)
			{
				lWrap = true;
			}
			else if (uWrap.IsLogic)
			{
				lWrap = (bool)uWrap;
			}
			else
			{
				throw Vulcan.Error.DataTypeError("MLCount", "lWrap", 4u, new __Array(new __Usual[] { uWrap }));
			}
			// A memo that is not a string, or a width outside 1..254, gives a count of 0 instead
			// of an error. Wrong types for the other arguments do raise errors.
			if (lMemoInvalid == false)
			{
				if (nLineLen > 0)
				{
					if (nLineLen <= 254)
					{
						// Tabs never expand wider than a line. Each non-zero length from
						// MemoLineLength() is one line, and the loop ends at the first 0.
						if (nTabSize > nLineLen)
						{
							nTabSize = nLineLen;
						}
						int n = 1;
						while (n != 0)
						{
							n = MemoLineLength(cMemo, nPos, nLineLen, nTabSize, lWrap);
							if (n != 0)
							{
								nPos += n;
								nCount += 1;
							}
						}
					}
				}
			}
			dwRet = nCount;
			return dwRet;
		}

		/// <summary>Return the number of keys in the current or specified order.</summary>
		/// <param name="a">
		/// An array with up to 2 arguments, of which <br />
		/// 1: The order name or number, of type __Usual.		
		/// 2: The bag name, of type __Usual.		 
		/// </param>
		/// <returns>
		/// The number of keys in the order.
		/// </returns>
		[ClipperCallingConvention(new string[] { "xOrder", "cOrdBag" })]
		public static int OrdKeyCount(params __Usual[] a)
		{
			__Usual xOrder = default, cOrdBag = default;
			if (a != null && a.Length > 0)
			{
				xOrder = a[0];
				if (a.Length > 1)
				{
					cOrdBag = a[1];
				}
			}

			// The arguments are passed as bag then order, the reverse of this function's own
			// order, matching DBOrderInfo(info, bag, order, new value).
			return (int)DBOrderInfo((__Usual)(int)Vulcan.RDD.DBOrderInfo.KEYCOUNT, cOrdBag, xOrder, __Usual._NIL);
		}

		/// <summary>Retrieve a repeated character string of a specified length.</summary>
		/// <param name="c">The string to repeat.</param>
		/// <param name="n">The number of times to repeat, of type System.UInt32.</param>
		/// <returns>
		/// A string consisting of c, repeated n times.
		/// </returns>
		public static string Replicate(string c, uint n)
		{
			string pszRetVal = "";
			// n = 0 returns "". Example: "ab" with 3 gives "ababab".
			if (n != 0)
			{
				StringBuilder oSB = new StringBuilder();
				pszRetVal = oSB.Insert(0, c, (int)n).ToString();
			}

			return pszRetVal;
		}

		/// <summary>Apply the new locking scheme.</summary>
		/// <returns>
		/// The result of NewIndexLock().
		/// </returns>
		public static bool NewLocks()
		{
			return NewIndexLock();
		}

		/// <summary>Convert from a string to a symbol value.</summary>
		/// <param name="s">The value to convert.</param>
		/// <returns>
		/// The symbol value.
		/// </returns>
		public static __Symbol String2Symbol(string s)
		{
			return new __Symbol(s, true);
		}

		// Memo Files

		/// <summary>Put data directly into a BLOB.</summary>
		/// <param name="a">
		/// An array with up to 2 arguments, of which <br />
		/// 1: The old BLOB pointer, of type __Usual.		
		/// 2: The new BLOB value, of type __Usual.		 
		/// </param>
		/// <returns>
		/// The result of the database information request.
		/// </returns>
		[ClipperCallingConvention(new string[] { "nOldPointer", "uBLOB" })]
		public static __Usual BLOBDirectPut(params __Usual[] a)
		{
			__Usual nOldPointer = default, uBLOB = default;
			if (a != null && a.Length > 0)
			{
				nOldPointer = a[0];
				if (a.Length > 1)
				{
					uBLOB = a[1];
				}
			}

			// Both values travel to the driver as one two-element object array.
			object[] aValues = new object[2];
			aValues[0] = __Usual.ToObject(nOldPointer);
			aValues[1] = __Usual.ToObject(uBLOB);
			__Usual uValues = new __Usual((object)aValues);
			return DBInfo((__Usual)(int)Vulcan.RDD.DBInfo.DBI_BLOB_DIRECT_PUT, uValues);
		}

		/// <summary>Get or set information about an index order.</summary>
		/// <param name="a">
		/// An array with up to 4 arguments, of which <br />
		/// 1: The information type constant, of type __Usual.		
		/// 2: The bag name, of type __Usual.		
		/// 3: The key number or order name, of type __Usual.		
		/// 4: Optional new setting, of type __Usual.		 
		/// </param>
		/// <returns>
		/// The information requested as type __Usual.
		/// </returns>
		[ClipperCallingConvention(new string[] { "nOrdinal", "cBagName", "uOrder", "xNewVal" })]
		public static __Usual DBOrderInfo(params __Usual[] a)
		{
			__Usual nOrdinal = default, cBagName = default, uOrder = default, xNewVal = default;
			bool lEval = false;
			if (a != null && a.Length > 0)
			{
				nOrdinal = a[0];
				if (a.Length > 1)
				{
					cBagName = a[1];
					if (a.Length > 2)
					{
						uOrder = a[2];
						if (a.Length > 3)
						{
							xNewVal = a[3];
						}
					}
				}
			}

			// A bag name that is not a string becomes "". An empty order name becomes NIL, so it
			// is not looked up as a name.
			if (!IsString(cBagName))
			{
				cBagName = (__Usual)"";
			}
			if (IsString(uOrder))
			{
				if (Len(uOrder) == 0)
				{
					uOrder = __Usual._NIL;
				}
			}
			// Code 38 is served as code 2, and the string that comes back is then compiled and
			// evaluated. An empty string comes back as NIL instead.
			if (nOrdinal == (__Usual)38)
			{
				lEval = true;
				nOrdinal = (__Usual)(int)Vulcan.RDD.DBOrderInfo.EXPRESSION;
			}
			VODBOrderInfo((uint)nOrdinal, (string)cBagName, uOrder, ref xNewVal);

			if (lEval)
			{
				if (IsString(xNewVal))
				{
					if (Len(xNewVal) == 0)
					{
						xNewVal = __Usual._NIL;
					}
					else
					{
						xNewVal = Evaluate((string)xNewVal);
					}
				}
			}

			return xNewVal;
		}

		/// <summary>Find the numeric position of the first byte of a line in a memo string.</summary>
		/// <param name="cMemo">The memo string.</param>
		/// <param name="nLineNum">The line number, of type System.UInt32.</param>
		/// <returns>
		/// The numeric position of the first byte of a line in a memo string, of type System.UInt32.
		/// </returns>
		public static uint MLPos2(string cMemo, uint nLineNum)
		{
			uint nPos = 0;
			// Line width 79, tab size 4 and wrapping are fixed here, matching MLCount()'s
			// defaults.
			GetMemoLine(cMemo, nLineNum, 79, 4, true, true, ref nPos);
			return nPos;
		}

		/// <summary>Retrieve the current drive letter.</summary>
		/// <returns>
		/// The current drive letter.
		/// </returns>
		public static string CurDrive()
		{
			string cFull;
			string cPath;
			cPath = "";

			cFull = System.IO.Directory.GetCurrentDirectory();
			int nSep = (cFull.Length > 1 && char.IsLetter(cFull[0]) && cFull[1] == ':') ? 1 : -1;
			// "C:\Data" gives "C". A drive is a letter and a colon; without one the result is "".
			if (nSep >= 0)
			{
				cPath = cFull.Substring(0, nSep); 				// get drive
			}

			return cPath;
		}

		/// <summary>Select a database workarea.</summary>
		/// <param name="a">
		/// An array with 1 arguments, of which <br />
		/// 1: The target workarea or alias, of type __Usual.
		/// </param>
		/// <returns>
		/// TRUE on success, otherwise FALSE.
		/// </returns>
		/// <remarks>
		/// If the workarea cannot be selected, an error is raised for DBSelectArea.
		/// </remarks>
		[ClipperCallingConvention(new string[] { "xValue" })]
		public static bool DBSelectArea(params __Usual[] a)
		{
			__Usual xValue = default;
			uint nWA;
			Vulcan.Runtime.ErrorInfo oInfo;

			if (a != null && a.Length > 0)
			{
				xValue = a[0];
			}

			nWA = SelectArea(new __Usual[] { xValue });

			if (nWA == 0)		// error
			{
				// The error info is filled in before DoError() so the handler sees the failing
				// argument. The result is FALSE whatever the handler returns.
				oInfo = _VODBErrInfoPtr();
				oInfo.Arg = xValue.ToString();
				oInfo.ArgType = UsualType(xValue);
				DoError("DBSelectArea");
			}
			return nWA != 0;
		}

		/// <summary>Get database information for the current workarea and info type.</summary>
		/// <param name="kInfoType">The information type requested, of type System.UInt32.</param>
		/// <param name="retVal">The returned information as type __Usual.</param>
		/// <returns>
		/// TRUE if the information was retrieved, otherwise FALSE.
		/// </returns>
		public static bool VODBInfo(uint kInfoType, ref __Usual retVal)
		{
			RDDBase oRDD;
			bool lOk = false;
			oRDD = RDDBase.CurrentWorkarea;
			if (oRDD == null)
			{
				// With no open workarea, codes 3 and 7 give 0 and code 4 gives an empty date, and
				// these count as success. Every other code records an error and returns FALSE.
				if (kInfoType == (uint)Vulcan.RDD.DBInfo.DBI_GETHEADERSIZE || kInfoType == (uint)Vulcan.RDD.DBInfo.DBI_GETRECSIZE)
				{
					retVal = (__Usual)0;
					lOk = true;
				}
				else if (kInfoType == (uint)Vulcan.RDD.DBInfo.DBI_LASTUPDATE)
				{
					retVal = (__Usual)new __VODate(0L);
					lOk = true;
				}
				else
				{
					SetErrorInfo("VULCANRTFUNCS.FUNCTIONS:VODBINFO");
				}
			}
			else
			{
				object oValue = null;
				lock (oRDD)
				{
					// An array or non-NIL retVal is passed in as input to the driver. NIL is
					// passed as null.
					if (IsArray(retVal))
					{
						oValue = ToObjectArray((__Array)retVal);
					}
					else if (!IsNil(retVal))
					{
						oValue = __Usual.ToObject(retVal);
					}
					// Code 103 is answered here with a list object built over the workarea,
					// without calling Info().
					if (kInfoType == 103)
					{
						lOk = true;
						object oList = new Vulcan._RDDLIST(oRDD);
						retVal = new __Usual(oList);
					}
					else
					{
						lOk = oRDD.Info((Vulcan.RDD.DBInfo)kInfoType, ref oValue);
						retVal = new __Usual(oValue);
					}
				}
			}
			return lOk;
		}

		/// <summary>Fill array elements of an array with a given value, optionally starting and ending at a specific position.</summary>
		/// <param name="a">
		/// An array with up to 4 arguments, of which <br />
		/// 1: Array to fill, of type __Usual.		
		/// 2: Value to fill, of type __Usual.		
		/// 3: Starting element number, of type __Usual.		
		/// 4: Number of elements to fill, of type __Usual.		 
		/// </param>
		/// <returns>
		/// The filled array.
		/// </returns>
		[ClipperCallingConvention(new string[] { "a", "fill", "start", "stop" })]
		public static __Array AFill(params __Usual[] a)
		{
			__Usual u = default;
			__Usual uFill = default;
			__Usual uStart = default;
			__Usual uCount = default;

			__Array result;

			if (a != null && a.Length > 0)
			{
				u = a[0];
				if (a.Length > 1)
				{
					uFill = a[1];
					if (a.Length > 2)
					{
						uStart = a[2];
						if (a.Length > 3)
						{
							uCount = a[3];
						}
					}
				}
			}

			// NIL is returned unchanged rather than raising an error. Any other value that is not
			// an array raises one.
			if (u == __Usual._NIL)
			{
				result = (__Array)u;
			}
			else
			{
				if (!IsArray(u))
				{
					throw Vulcan.Error.ArgumentError("AFill", "array", 1u, new __Array(new __Usual[] { u }));
				}
				uint nLen, nStart;
				nLen = ALen((__Array)u);
				nStart = 1;
				nLen = (uint)((__Array)u).Length;
				if (nLen != 0)
				{
					if (IsNumeric(uStart))
					{
						nStart = (uint)uStart;
						// start must lie within the array. It is 1-based, like every index used
						// here.
						if (nStart > nLen)
						{
							throw Vulcan.Error.BoundError("AFill", "start", 3u, new __Array(new __Usual[] { uStart }));
						}
					}
					if (IsNumeric(uCount))
					{
						uint nStop = (uint)uCount;
						if (nStop != 0)
						{
							// A non-zero count stops at start+count-1 and is capped at the array
							// length. Example: length 10, start 3, count 4 fills elements 3 to 6.
							nLen = Math.Min(nLen, nStart + nStop - 1);
						}
						else
						{
							nLen = Math.Max(1u, nStart + nStop - 1);
						}
					}
					// When start equals the stop, the second loop runs and fills that single
					// element.
					if (nStart < nLen)
					{
						for (uint nCount = nStart; nCount <= nLen; nCount++)
						{
							((__Array)u).__SetElement(uFill, (int)nCount - 1);
						}
					}
					else
					{
						for (uint nCount = nLen; nCount >= nStart; nCount--)
						{
							((__Array)u).__SetElement(uFill, (int)nCount - 1);
						}
					}
				}
				result = (__Array)u;
			}

			return result;
		}

		/// <summary>Check whether a value is of date type.</summary>
		/// <param name="u">The value to test, of type __Usual.</param>
		/// <returns>
		/// TRUE if the value is a date, otherwise FALSE.
		/// </returns>
		public static bool IsDate(__Usual u)
		{
			return u.IsDate;
		}

		// Custom RDD registration

		/// <summary>Add a database driver to the list of available drivers.</summary>
		/// <param name="cRddName">The database driver's name.</param>
		/// <param name="oType">The type of the RDD, of type System.Type.</param>
		/// <returns>
		/// TRUE if the driver was registered; FALSE if the name is already registered
		/// or the type does not derive from RDDBase.
		/// </returns>
		public static bool VODBRegisterRDD(string cRddName, Type oType)
		{
			RegisteredRDD oDriver = RegisteredRDD.Find(cRddName);

			// A name can be registered only once. The type must derive from RDDBase.
			if (oDriver != null)           // RDD already registered
			{
				return false;
			}
			else if (typeof(RDDBase).IsAssignableFrom(oType))
			{
				oDriver = new RegisteredRDD(cRddName, oType);
				RegisteredRDD.Add(oDriver);
				return true;
			}
			return false;
		}

		/// <summary>Find the numeric position of the last occurrence of a string in another string.</summary>
		/// <param name="cSearch">The expression to search for.</param>
		/// <param name="cTarget">The expression to be searched.</param>
		/// <param name="nOffset">The number of characters at the start of cTarget to skip, of type System.UInt32.</param>
		/// <returns>
		/// The position of the last occurrence of cSearch within cTarget,
		/// or zero if nothing is found, of type System.UInt32.
		/// </returns>
		public static uint RAt3(string cSearch, string cTarget, uint nOffset)
		{
			uint nStart;
			string cSubStr = "";

			// An offset past the end of the target, or an empty search string, means the whole
			// target is searched.
			if (nOffset > cTarget.Length || string.IsNullOrEmpty(cSearch))
			{
				nOffset = 0;
			}
			cSubStr = cTarget.Substring((int)nOffset);
			nStart = RAt(cSearch, cSubStr);
			// Shift the match back to a position in the full target. Example: "a" in "banana" with
			// offset 2 finds 4 in "nana" and returns 6.
			if (nStart != 0)
			{
				nStart += nOffset;
			}
			return nStart;
		}

		/// <summary>Retrieve information about a field in the current workarea.</summary>
		/// <param name="kInfoType">The information type parameter, of type System.UInt32.</param>
		/// <param name="wFieldPos">The field number, from 1.</param>
		/// <param name="uRetVal">The information, of type __Usual.</param>
		/// <returns>
		/// TRUE if the information was retrieved, otherwise FALSE.
		/// </returns>
		public static bool VODBFieldInfo(uint kInfoType, uint wFieldPos, ref __Usual uRetVal)
		{
			RDDBase oRDD;
			bool ret = false;
			oRDD = CurrentWorkareaOrFail("VULCANRTFUNCS.FUNCTIONS:VODBFIELDINFO");
			if (oRDD != null)
			{
				object oValue = __Usual.ToObject(uRetVal);
				// The field number is 1-based here and 0-based for the driver, so field 1 is index
				// 0. A null result comes back as NIL.
				ret = oRDD.FieldInfo(wFieldPos - 1, (Vulcan.RDD.DBFieldInfo)kInfoType, ref oValue);
				if (oValue == null)
				{
					uRetVal = __Usual._NIL;
				}
				else
				{
					uRetVal = new __Usual(oValue);
				}
			}
			return ret;
		}

		/// <summary>Send a message to an object, optionally passing parameters.</summary>
		/// <param name="oObject">The object, of type __Usual.</param>
		/// <param name="cName">The method name.</param>
		/// <param name="args">Zero or more arguments, of type __Usual.</param>
		/// <returns>
		/// The result of sending the message, of type __Usual.
		/// </returns>
		/// <remarks>
		/// If the method is not found, NoMethod is called with the uppercased method name
		/// as first parameter, followed by the originally specified parameters.
		/// If that fails too, a runtime error is raised.
		/// </remarks>
		public static __Usual __InternalSend(__Usual oObject, string cName, params __Usual[] args)
		{
			__Usual uRet = default;
			__Usual[] aArgs;

			if (!SendHelper(__Usual.ToObject(oObject), cName, args, ref uRet))
			{
				//Method was not found.
				//Try for NoMethod.
				aArgs = new __Usual[args.Length + 1];
				// The name is stored in State.NoMethod before the second call so that NoMethod can
				// read it. It is also passed as the first argument, ahead of the caller's
				// arguments.
				cName = cName.ToUpperInvariant();
				State.NoMethod = cName;
				aArgs[0] = (__Usual)cName;

				System.Array.Copy(args, 0, aArgs, 1, args.Length);

				if (!SendHelper(__Usual.ToObject(oObject), "NoMethod", aArgs, ref uRet))
				{
					//By this point, the call to NoMethod has failed.
					throw Vulcan.Error.VOError(13u, "Send", "cName", 2u, new __Array(new __Usual[] { (__Usual)cName }));
				}
			}
			return uRet;
		}

		/// <summary>Return a float value.</summary>
		/// <param name="f">A float value.</param>
		/// <returns>
		/// The value in f.
		/// </returns>
		public static __VOFloat FClone(__VOFloat f)
		{
			return f;
		}

		/// <summary>Create a symbol from a string.</summary>
		/// <param name="s">The string for which a symbol is required.</param>
		/// <returns>
		/// The symbol value, of type __Symbol.
		/// </returns>
		public static __Symbol SysAddAtomUpperA(string s)
		{
			return new __Symbol(s, true);
		}
	}
}
