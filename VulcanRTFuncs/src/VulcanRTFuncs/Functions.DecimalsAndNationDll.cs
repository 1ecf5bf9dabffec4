/*
 * Collects runtime library functions that share one pattern: many read or replace a setting in
 * Vulcan.Runtime.State and return the value it held before. Others work on the currently selected
 * RDD workarea or save and restore the selection around their work. Functions marked with the
 * Clipper calling convention take a params array and copy it into named locals, and any missing
 * trailing argument stays a default (NIL) usual. The rest are small helpers for strings, numbers,
 * arrays, nation collation tables and codeblock evaluation. Several of them call each other:
 * SubStr backs Subs, AScan backs the field lookup in __DBFLEDIT, and the Eval overloads pass work
 * to one another.
 */
using System;
using Vulcan;
using Vulcan.Internal;
using Vulcan.RDD;
using System.Text;
using System.Windows.Forms;
namespace VulcanRTFuncs
{
	public sealed partial class Functions
	{
	// Methods
		/// <include file="Vulcan.Runtime.Xml" path="doc/SetMath/*" />
		public static uint SetMath()
		{
			// Math is set lazily; 0 means unset, so the first call fills it in from SetCPU. For
			// example, a CPU value of 486 becomes 487, and a value other than 386, 486 or 586 is
			// stored as is.
			if (Vulcan.Runtime.State.Math == 0)
			{
				uint nCPU = SetCPU();

				if (nCPU == 386)
					Vulcan.Runtime.State.Math = 387;
				else if (nCPU == 486)
					Vulcan.Runtime.State.Math = 487;
				else if (nCPU == 586)
					Vulcan.Runtime.State.Math = 587;
				else
					Vulcan.Runtime.State.Math = nCPU;
			}

			return Vulcan.Runtime.State.Math;
		}

		/// <include file="Vulcan.Runtime.Xml" path="doc/SetMath/*" />
		public static uint SetMath(uint nNewSetting)
		{
			// The getter is called first so that on first use the old value returned is the value
			// derived from SetCPU, not the unset 0.
			uint nOldSetting = SetMath();
			Vulcan.Runtime.State.Math = nNewSetting;
			return nOldSetting;
		}

		/// <include file="RTComTasks.Xml" path="doc/AScan/*" />
		[ClipperCallingConvention(new string[] { "a", "x", "nStart", "nCount" })]
		public static uint AScan(params __Usual[] args)
		{
			// Missing trailing arguments stay NIL, and the later IsNumeric checks treat them as
			// "not given".
			__Usual a = default(__Usual), x = default(__Usual), nStart = default(__Usual), nCount = default(__Usual);
			if (args != null && args.Length > 0)
			{
				a = args[0];
				if (args.Length > 1)
				{
					x = args[1];
					if (args.Length > 2)
					{
						nStart = args[2];
						if (args.Length > 3)
							nCount = args[3];
					}
				}
			}

			uint nElements;

			// A non-array or an empty array returns 0, which means "not found" because positions
			// are 1-based.
			if (IsArray(a))
			{
				nElements = ALen((__Array)a);

				if (nElements == 0)
					return 0;
			}
			else
			{
				return 0;
			}

			// With no count given, the count covers the whole array.
			if (!IsNumeric(nCount))
				nCount = (__Usual)nElements;

			// With no start given, a negative count makes the last element the start and any other
			// count makes 1 the start. A start past the end returns 0 at once.
			if (!IsNumeric(nStart))
			{
				if (nCount < (__Usual)0)
					nStart = (__Usual)nElements;
				else
					nStart = (__Usual)1;
			}
			else if (nStart > (__Usual)nElements)
			{
				return 0;
			}

			// A negative count is made positive and nElements is reset to 1 before both go to
			// ScanArray. Example: 10 elements, no start and nCount -3 give nStart 10, nCount 3 and
			// nElements 1.
			if (nCount < (__Usual)0)
			{
				nElements = 1;
				nCount *= (__Usual)(-1);
			}

			// The current exact-compare setting is passed so that ScanArray's matching follows
			// SetExact.
			return ScanArray((__Array)a, x, (uint)nStart, (uint)nCount, SetExact(), nElements);
		}

		/// <include file="Vulcan.Runtime.Xml" path="doc/DbCopyXStruct/*" />
		public static bool DBCopyXStruct(string cFile)
		{
			uint nSelect = 0;
			bool lSuccess = false;
			// A break block is installed as the error block, and the old block is kept so it can
			// be restored and given any error raised here.
			__Usual cbOldErr = (__Usual)__ErrorBlockNoWarning((Codeblock)new Codeblocks.BreakBlock());

			try
			{
				// EnterBeginSequence is paired with ExitBeginSequence in the finally block, so the
				// sequence state is unwound even when the body throws.
				Vulcan.Internal.CompilerServices.EnterBeginSequence();
				try
				{
					// When no table is open in the current area, a database command error is built
					// and thrown. A non-exception error value is wrapped first so that it can be
					// thrown.
					if (!Used())
					{
						object oError = __Usual.ToObject(BuildDbCommandError());
						if (!(oError is Exception))
							oError = new VulcanWrappedException(oError);
						throw (Exception)oError;
					}

					// The structure is read and the current area number is saved before _DBCreate.
					// The check after the loop compares the selection with this saved number.
					__Array aStruct = DBStruct();
					uint nFields = Len(aStruct);
					VODBSelect(0, ref nSelect);
					_DBCreate(new __Usual[] { (__Usual)cFile });
					for (uint i = 1; i <= nFields; i++)
					{
						// Rows of aStruct are 0-based while i counts from 1. Columns 0 to 3 hold
						// name, type, length and decimals.
						int row = (int)i - 1;
						// Split a character field length above 255 into length and decimals
						if (aStruct.__GetElement(new int[] { row, 1 }) == (__Usual)"C" && aStruct.__GetElement(new int[] { row, 2 }) > (__Usual)255)
						{
							// A character length above 255 is split into a high part, stored in
							// decimals, and a low byte, stored in length. Example: 300 gives
							// decimals 1 (300/256) and length 44 (300%256). Decimals must be
							// computed before length is overwritten.
							aStruct.__SetElement((__Usual)(short)(aStruct.__GetElement(new int[] { row, 2 }) / (__Usual)256), new int[] { row, 3 });
							aStruct.__SetElement(aStruct.__GetElement(new int[] { row, 2 }) % (__Usual)256, new int[] { row, 2 });
						}
						// Each field appends one record and writes its four columns through
						// __FieldSet. lSuccess keeps only the last DBAppend result, so a structure
						// with no fields returns false.
						lSuccess = DBAppend();
						__FieldSet("field_name", aStruct.__GetElement(new int[] { row, 0 }));
						__FieldSet("field_type", aStruct.__GetElement(new int[] { row, 1 }));
						__FieldSet("field_len", aStruct.__GetElement(new int[] { row, 2 }));
						__FieldSet("field_dec", aStruct.__GetElement(new int[] { row, 3 }));
					}
					// Restore the original workarea selection
					if (VODBGetSelect() != nSelect)
					{
						// The area opened by _DBCreate is closed, and the saved area is selected
						// again.
						DBCloseArea();
						VODBSetSelect((int)nSelect);
					}
				}
				finally
				{
					Vulcan.Internal.CompilerServices.ExitBeginSequence();
				}
			}
			catch (Exception ex)
			{
				// The thrown object is unwrapped from non-CLS and Vulcan wrappers, and any other
				// raw exception becomes an Error. The error is tagged DBCOPYXSTRUCT and given to
				// the saved error block, and the call then returns false.
				object oError = ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)ex).WrappedException : ex;
				if (oError is VulcanWrappedException)
					oError = ((VulcanWrappedException)oError).value;
				else if (!(oError is Error) && oError is Exception)
					oError = Error._WrapRawException((Exception)oError);
				__Usual e = new __Usual(oError);
				((Error)__Usual.ToObject(e)).FuncSym = new __Symbol("DBCOPYXSTRUCT");
				Eval(cbOldErr, new __Usual[] { e });
				lSuccess = false;
			}
			// This runs after both the normal path and the handled-error path, so the caller's
			// error block is back in place before returning.
			__ErrorBlockNoWarning((Codeblock)cbOldErr);
			return lSuccess;
		}

		/// <include file="RTComTasks.Xml" path="doc/RTrim/*" />
		public static string RTrim(string s)
		{
			return s.TrimEnd(TrimChars);
		}

		/// <include file="RTComTasks.Xml" path="doc/_Subs/*" />
		[ClipperCallingConvention(new string[] { "c", "nStart", "nLength" })]
		public static string Subs(params __Usual[] args)
		{
			__Usual c = default(__Usual), nStart = default(__Usual), nLength = default(__Usual);
			if (args != null && args.Length > 0)
			{
				c = args[0];
				if (args.Length > 1)
				{
					nStart = args[1];
					if (args.Length > 2)
						nLength = args[2];
				}
			}
			// Subs forwards its three arguments unchanged to SubStr, so it has SubStr's defaults
			// and type errors.
			return SubStr(new __Usual[] { c, nStart, nLength });
		}

		/// <summary>
		/// Rounds xd to nDec decimals through its text form. The number is formatted, cut after
		/// nDec decimals, and one unit of the last kept place is added when the first dropped digit
		/// is 5 to 9.
		/// </summary>
		internal static double TruncateToDecimals(__VOFloat xd, uint nDec)
		{
			bool ldNeg;
			string cFormat = "";
			int nFracStart, nCutPos;
			char cFirstDropped;
			bool rounding = false;

			// The sign is kept so that the rounding step moves the value away from zero for
			// negative numbers.
			ldNeg = xd < new __VOFloat(0d, 0, 0);

			// Worked example: 12.3456 with nDec 2 formats as "12.3456" (if the text carries more
			// digits), the point is at index 2, so nCutPos is 5. That position holds '5', so
			// the text is cut to "12.34" and 0.01 is added, giving 12.35 as a double.
			cFormat = (string)FormatNumber((double)xd, 30, nDec);

			if (!string.IsNullOrEmpty(cFormat))
			{
				// IndexOf returns -1 when there is no point, which makes nFracStart 0. The text is
				// then parsed whole and no rounding is applied.
				nFracStart = cFormat.IndexOf('.') + 1;
				if (nFracStart > 0)
				{
					nCutPos = nFracStart + (int)nDec;
					// The text is cut only when digits follow the kept decimals; otherwise it is
					// parsed as formatted.
					if (nCutPos < 30 && nCutPos < cFormat.Length)
					{
						cFirstDropped = cFormat[nCutPos];
						rounding = cFirstDropped >= '5' && cFirstDropped <= '9';
						cFormat = cFormat.Substring(0, nCutPos);
					}
				}
			}
			else
			{
				cFormat = "0";
			}

			// Parsing with en-US number rules makes '.' the decimal separator whatever the current
			// culture is.
			double dResult = Convert.ToDouble(cFormat, System.Globalization.CultureInfo.GetCultureInfo("en-us").NumberFormat);
			double roundingAdjust = 0;
			if (rounding)
			{
				// The adjustment is one unit in the last kept place. For nDec above 15 no case
				// matches, so the adjustment stays 0 and no rounding happens.
				switch (nDec)
				{
					case 0:
						roundingAdjust = 1.0;
						break;
					case 1:
						roundingAdjust = 0.1;
						break;
					case 2:
						roundingAdjust = 0.01;
						break;
					case 3:
						roundingAdjust = 0.001;
						break;
					case 4:
						roundingAdjust = 0.0001;
						break;
					case 5:
						roundingAdjust = 0.00001;
						break;
					case 6:
						roundingAdjust = 0.000001;
						break;
					case 7:
						roundingAdjust = 0.0000001;
						break;
					case 8:
						roundingAdjust = 0.00000001;
						break;
					case 9:
						roundingAdjust = 0.000000001;
						break;
					case 10:
						roundingAdjust = 0.0000000001;
						break;
					case 11:
						roundingAdjust = 0.00000000001;
						break;
					case 12:
						roundingAdjust = 0.000000000001;
						break;
					case 13:
						roundingAdjust = 0.0000000000001;
						break;
					case 14:
						roundingAdjust = 0.00000000000001;
						break;
					case 15:
						roundingAdjust = 0.000000000000001;
						break;
				}
				if (ldNeg)
					dResult -= roundingAdjust;
				else
					dResult += roundingAdjust;
			}

			return dResult;
		}

		/// <include file="Vulcan.Runtime.Xml" path="doc/IsBiDi/*" />
		[CFUnavailable]
		public static bool IsBiDi()
		{
			// Reports the Windows Forms SystemInformation.MidEastEnabled flag.
			return SystemInformation.MidEastEnabled;
		}

		/// <include file="Vulcan.Runtime.Xml" path="doc/SetNatDLL/*" />
		public static bool SetNatDll(string cNewDLL)
		{
			bool lRetCode = true;
			string cNatDLLName = "";
			string cResourceName = "";
			byte[] natBytes;

			// A null name returns false and leaves the current collation unchanged.
			if (cNewDLL == null)
				return false;

			// Only the base file name is matched, upper-cased, so a path and extension are
			// ignored. Example: "c:\nat\german.dll" becomes "GERMAN".
			cNatDLLName = System.IO.Path.GetFileNameWithoutExtension(cNewDLL).ToUpper();
			// VO28NAT installs an empty collation table under the fixed name "VO28NAT" and needs
			// no resource.
			if (cNatDLLName == "VO28NAT")
			{
				Vulcan.Runtime.State.SetNatDLL("VO28NAT", new byte[0]);
				return true;
			}
			// Each listed name is also its resource name. Any other name fails without touching
			// the runtime state.
			switch (cNatDLLName)
			{
				case "BRAZIL":
				case "CROATIA":
				case "CZECH852":
				case "CZECH895":
				case "DANISH":
				case "DUTCH":
				case "FINNISH":
				case "FRENCH":
				case "GERMAN":
				case "GERMAN2":
				case "HUNG852":
				case "HUNGCWI":
				case "ITALIAN":
				case "NORWEGN":
				case "POL-ISO":
				case "POL-MAZ":
				case "POL852":
				case "PORT850":
				case "PORT860":
				case "ROMANIA":
				case "RUSSIAN":
				case "SERBIA":
				case "SL-W-95":
				case "SL-W-AS7":
				case "SL-W-EE":
				case "SLOV852":
				case "SLOV895":
				case "SPANISH":
				case "SWEDISH":
				case "UK":
					cResourceName = cNatDLLName;
					break;
				default:
					lRetCode = false;
					break;
			}
			if (lRetCode)
			{
				try
				{
					// The collation bytes come from the RES_Collation resources and are stored
					// under the caller's original path string. Any exception while loading or
					// storing makes the call return false.
					RES_Collation collation = new RES_Collation();
					natBytes = (byte[])collation.GetObject(cResourceName);
					lRetCode = Vulcan.Runtime.State.SetNatDLL(cNewDLL, natBytes);
				}
				catch
				{
					lRetCode = false;
				}
			}
			return lRetCode;
		}

		/// <summary>
		/// <para>
		/// Evaluate a code block.</para>
		/// </summary>
		/// <param name="cbCodeBlock">A code block or any object that exposes an Eval method. This code block will be evaluated.</param>
		/// <param name="args">Optional parameters that are passed to a code block or Eval method when <i>cbCodeBlock</i> is evaluated.</param>
		/// <returns>
		/// <para>The return value of the code block.</para>
		/// </returns>
		/// <exception cref="T:Vulcan.Error">when cbCodeblock is NIL or when it is not a code block or when it does not think it's a codeblock</exception>
		/// <remarks>
		/// <para>This function shall evaluate a code block. The code block can be evaluated with, or without parameters.</para>
		/// <para>A code block is a piece of code that can be evaluated with an arbitrary list of parameters. A code block results from the run-time evaluation of a code block expression and has no name.</para>
		/// </remarks>
		public static __Usual Eval(Codeblock cbCodeBlock, params __Usual[] args)
		{
			// A null codeblock throws a null-argument error naming this function.
			if (cbCodeBlock == null)
				throw Error.NullArgumentError("VULCANRTFUNCS.FUNCTIONS:EVAL", "uCodeBlock", 1);

			return cbCodeBlock.Eval(args);
		}

		/// <inheritdoc cref="M:VulcanRTFuncs.Functions.Eval(Vulcan.Codeblock,Vulcan.__Usual[])"/>
		public static __Usual Eval(__Usual uCodeBlock, params __Usual[] args)
		{
			// NIL throws. A usual that is not a codeblock is passed to the object overload, which
			// can still handle a Codeblock or an object that has an Eval method.
			if (uCodeBlock == new __Usual((object)null))
				throw Error.NullArgumentError("VULCANRTFUNCS.FUNCTIONS:EVAL", "uCodeBlock", 1);

			if (!uCodeBlock.IsCodeBlock)
				return Eval(__Usual.ToObject(uCodeBlock), args);
			else
				return Eval((Codeblock)uCodeBlock, args);
		}

		/// <inheritdoc cref="M:VulcanRTFuncs.Functions.Eval(Vulcan.Codeblock,Vulcan.__Usual[])"/>
		public static __Usual Eval(object obj, params __Usual[] args)
		{
			if (obj == null)
				throw Error.NullArgumentError("VULCANRTFUNCS.FUNCTIONS:EVAL", "obj", 1);

			if (obj is Codeblock)
				return Eval((Codeblock)obj, args);

			// The lookup is case-insensitive and only finds a public instance method named Eval
			// that takes one __Usual[]. Its return value is wrapped in a __Usual.
			System.Reflection.MethodInfo methEvalBlock = obj.GetType().GetMethod("Eval", System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public, null, new Type[] { typeof(__Usual[]) }, null);

			if (methEvalBlock != null)
				return new __Usual(methEvalBlock.Invoke(methEvalBlock.IsStatic ? null : obj, new object[] { args }));
			else
				throw Error.ArgumentError("VULCANRTFUNCS.FUNCTIONS:EVAL", "obj", 1, SR.GetString("ArgNotCodeBlock"), new __Array(new __Usual[] { new __Usual(obj) }));
		}

		/// <include file="RTComTasks.Xml" path="doc/MBAtC/*" />
		public static uint MBAtC(string cSearch, string cTarget)
		{
			// Gives the same result as AtC.
			return AtC(cSearch, cTarget);
		}

		/// <include file="Vulcan.Runtime.Xml" path="doc/_VOLoadLibrary/*" />
		[Obsolete("'_VOLoadLibrary()' is not supported, use VulcanLoadLibrary() instead.", true)]
		public static unsafe void* _VOLoadLibrary(string libPath)
		{
			return null;
		}

		/// <include file="Vulcan.Runtime.Xml" path="doc/DbRUnlock/*" />
		[ClipperCallingConvention(new string[] { "uRecID" })]
		public static bool DBRUnlock(params __Usual[] args)
		{
			__Usual uRecID = default(__Usual);
			if (args != null && args.Length > 0)
				uRecID = args[0];

			// When the unlock fails, DoError is called and its result, cast to bool, becomes the
			// return value.
			bool lRetCode = VODBUnlock(uRecID);
			if (!lRetCode)
				lRetCode = (bool)DoError("DBRUNLOCK");
			return lRetCode;
		}

		/// <include file="VulcanRTFuncs.Chm" path="F_Files_File_Functions_FReadText/*"/>
		public static unsafe uint FReadText(void* pHandle, ref string refC, uint dwCount)
		{
			// Passes the inverse of the Ansi setting as RawRead's last argument.
			return RawRead(pHandle, ref refC, dwCount, !SetAnsi());
		}

		/// <include file="VulcanRTFuncs.Chm" path="F_Misc_Misc_Functions_IsMethodClass/*"/>
		public static bool IsMethodClass(string c, string cName)
		{
			bool lRetCode = false;
			// An unknown class name gives false without calling the method check.
			Type oClass = __FindClass(c);
			if (oClass != null)
				lRetCode = __IsMethodHelper(oClass, cName);

			return lRetCode;
		}

		/// <include file="VulcanRTFuncs.Chm" path="F_Misc_Win32_Functions_StretchBitmap/*"/>
		public static unsafe bool StretchBitmap(void* hWnd, string cFileName, string cTitle)
		{
			// Calls ShowBitmap with true as its last argument.
			return ShowBitmap(hWnd, cFileName, cTitle, true);
		}

		/// <include file="VulcanRTFuncs.Chm" path="F_Misc_DosError/*"/>
		public static uint GetDOSError()
		{
			return gDOSErrorCode;
		}

		[Obsolete("'SetMaxRegisteredAxitMethods()' is not supported and has no effect", false)]
		public static uint SetMaxRegisteredAxitMethods(uint dwCount)
		{
			return 0;
		}

		public static byte SwapByte(byte b)
		{
			// The nibbles are swapped. The shift works on an int, and the byte cast drops the high
			// bits. Example: 0xA5 << 4 is 0xA50, OR 0x0A gives 0xA5A, and the cast leaves 0x5A.
			return (byte)((b << 4) | (b >> 4));
		}

		/// <exclude/>
		public static __Array __DBFLEDIT(__Array aStruct, __Array aNames, __Array aMatch)
		{
			__Array aReturn;
			// The field-name codeblock is built over this shared scope. Setting cName before each
			// AScan call changes the name the block looks for.
			FieldNameScope fieldName = new FieldNameScope();
			fieldName.cName = "";
			// An empty name list returns the input structure itself, not a copy.
			if (Empty((__Usual)aNames))
			{
				aReturn = aStruct;
				return aReturn;
			}
			uint nCount = 0;
			bool lMatchFieldType = Empty((__Usual)aMatch) ? false : true;
			aReturn = new __Array(new __Usual[0]);
			nCount = Len(aNames);
			// Each name is trimmed and passed through ExtractMemberName before it is looked up.
			for (uint i = 1; i <= nCount; i++)
				AAdd(aReturn, (__Usual)ExtractMemberName(AllTrim((string)aNames.__GetElement((int)i - 1))));
			aNames = aReturn;
			aReturn = new __Array(new __Usual[0]);
			Codeblock cbFieldName = new Codeblocks.FieldNameBlock(fieldName);

			// The result follows the order of aNames, and names that are not found are left out.
			// When aMatch is given, it is indexed by name position, and a structure row is kept
			// only if its type column (index 1) equals aMatch's type for that name.
			for (uint i = 1; i <= nCount; i++)
			{
				fieldName.cName = (string)aNames.__GetElement((int)i - 1);
				uint nPos = AScan(new __Usual[] { (__Usual)aStruct, (__Usual)cbFieldName });

				if (nPos != 0)
				{
					if (lMatchFieldType)
					{
						if (aMatch.__GetElement(new int[] { (int)i - 1, 1 }) == aStruct.__GetElement(new int[] { (int)nPos - 1, 1 }))
							AAdd(aReturn, aStruct.__GetElement((int)nPos - 1));
					}
					else
					{
						AAdd(aReturn, aStruct.__GetElement((int)nPos - 1));
					}
				}
			}

			return aReturn;
		}

		/// <include file="VulcanRTFuncs.Chm" path="F_Math_Functions_AbsFloat/*"/>
		public static __VOFloat AbsFloat(__VOFloat f)
		{
			// Only the numeric value is changed. The other fields of the float are returned as
			// they were.
			f.Value = Math.Abs(f.Value);
			return f;
		}

		[Obsolete("'IsOldSpaceArray()' is not supported and always returns FALSE")]
		public static bool IsOldSpaceArray(__Array a)
		{
			return false;
		}

		/// <include file="VulcanRTFuncs.Chm" path="F_Misc_Functions_SetUnique/*"/>
		public static bool SetUnique()
		{
			return Vulcan.Runtime.State.Unique;
		}

		/// <inheritdoc cref="M:VulcanRTFuncs.Functions.SetUnique" />
		public static bool SetUnique(bool value)
		{
			bool olSetting = Vulcan.Runtime.State.Unique;
			Vulcan.Runtime.State.Unique = value;
			return olSetting;
		}

		/// <include file="VulcanRTFuncs.Chm" path="F_DateTime_DateTime_Functions_Today/*"/>
		public static __VODate Today()
		{
			// Gives the current date with the time of day dropped.
			return (__VODate)DateTime.Today;
		}

		/// <summary>
		/// Decimals come from the runtime state when Fixed is on, otherwise from the value. Digits
		/// come from the value when DigitFixed is on and the value has digits. Otherwise they come
		/// from iStateDigits (-1 means 30), with room added for the point and decimals, capped at
		/// 30. Example: 10 digits and 2 decimals give 13.
		/// </summary>
		internal static string FormatWithDigits(__VOFloat voflTemp, int iStateDigits)
		{
			uint nDigits;
			uint nDecimal;

			if (Vulcan.Runtime.State.Fixed)
				nDecimal = Vulcan.Runtime.State.Decimals;
			else
				nDecimal = (uint)voflTemp.Decimals;

			if (Vulcan.Runtime.State.DigitFixed && voflTemp.Digits != 0)
			{
				nDigits = (uint)voflTemp.Digits;
			}
			else
			{
				nDigits = (uint)(iStateDigits != -1 ? iStateDigits : 30);
				if (nDecimal != 0)
				{
					// Add room for the decimal point and the decimals
					nDigits += nDecimal + 1;
					nDigits = Math.Min(nDigits, 30u);
				}
			}

			return FormatFloat(voflTemp, nDigits, nDecimal, iStateDigits);
		}

		/// <include file="VulcanRTFuncs.Chm" path="F_Strings_Functions_Chr/*"/>
		public static string Chr(uint c)
		{
			string ret = "";
			// Only the low byte is used, so Chr(321) returns the same as Chr(65).
			byte byChar = (byte)(c & 0xFF);
			// Bytes above 127 are decoded with code page 1252 or the DOS code page,
			// depending on the Ansi setting.
			if (byChar <= 127)
			{
				ret = Convert.ToChar(byChar).ToString();
			}
			else
			{
				Encoding enc;
				if (Vulcan.Runtime.State.Ansi)
					enc = Encoding.GetEncoding(1252);
				else
					enc = Encoding.GetEncoding((int)Vulcan.Runtime.State.DosCodePage);
				// A decoder turns the single byte into a single char using the chosen code page.
				char[] achar = new char[1];
				byte[] barr = new byte[1];
				Decoder dec = enc.GetDecoder();
				barr[0] = byChar;
				dec.GetChars(barr, 0, 1, achar, 0);
				ret = achar[0].ToString();
			}

			return ret;
		}

		/// <include file="VulcanRTFuncs.Chm" path="F_Misc_Misc_Functions_DiskSpace/*" />
		public static long DiskSpace()
		{
			return DiskSpace(System.IO.Directory.GetCurrentDirectory());
		}

		public static long DiskSpace(uint nDrive)
		{
			// Drive numbers are 1-based letters: 1 gives "a" and 3 gives "c".
			return DiskSpace(((char)('a' + nDrive - 1u)).ToString());
		}

		public static long DiskSpace(string cDrive)
		{
			// DriveInfo's AvailableFreeSpace gives the free bytes available to the current user.
			return new System.IO.DriveInfo(cDrive).AvailableFreeSpace;
		}

		/// <include file="VulcanRTFuncs.Chm" path="F_Files_File_Functions_FSize64/*"/>
		public static long FSize64()
		{
			return FileSearch.FSize();
		}

		/// <include file="RTComTasks.Xml" path="doc/AClone/*" />
		public static __Array ACloneShallow(__Array a)
		{
			// Passes true as CloneArray's second argument.
			return CloneArray(a, true);
		}

		/// <include file="RTComTasks.Xml" path="doc/DBRLock/*" />
		[ClipperCallingConvention(new string[] { "uRecord" })]
		public static bool DBRLock(params __Usual[] args)
		{
			__Usual uRecord = default(__Usual);
			if (args != null && args.Length > 0)
				uRecord = args[0];
			return VODBRLock(uRecord);
		}

		/// <include file="VulcanRTFuncs.Chm" path="F_Database_File_Functions_FCount/*"/>
		public static uint FCount()
		{
			uint nCount = 0;
			object oCount = null;
			// Returns 0 when there is no current workarea or when the DBI_FCOUNT query fails.
			if (RDDBase.CurrentWorkarea != null && RDDBase.CurrentWorkarea.Info(Vulcan.RDD.DBInfo.DBI_FCOUNT, ref oCount))
				nCount = Convert.ToUInt32(oCount);
			return nCount;
		}

		/// <include file="VulcanRTFuncs.Chm" path="F_Misc_Util_Functions_SetHPLock/*"/>
		public static bool SetHPLock()
		{
			return Vulcan.Runtime.State.HPLocking;
		}

		/// <include file="VulcanRTFuncs.Chm" path="F_Misc_Util_Functions_SetHPLock/*"/>
		public static bool SetHPLock(bool value)
		{
			bool lOld = Vulcan.Runtime.State.HPLocking;
			Vulcan.Runtime.State.HPLocking = value;
			return lOld;
		}

		/// <include file="VulcanRTFuncs.Chm" path="F_Misc_Misc_Functions_SetInternational/*"/>
		public static string SetInternational()
		{
			return Vulcan.Runtime.State.International;
		}

		/// <include file="VulcanRTFuncs.Chm" path="F_Misc_Misc_Functions_SetInternational/*"/>
		public static string SetInternational(string c)
		{
			string cOldInternational = Vulcan.Runtime.State.International;
			Vulcan.Runtime.State.International = c;
			return cOldInternational;
		}

		/// <include file="RTComTasks.Xml" path="doc/SubStr/*" />
		[ClipperCallingConvention(new string[] { "c", "nStart", "nLength" })]
		public static string SubStr(params __Usual[] args)
		{
			__Usual c = default(__Usual), nStart = default(__Usual), nLength = default(__Usual);
			if (args != null && args.Length > 0)
			{
				c = args[0];
				if (args.Length > 1)
				{
					nStart = args[1];
					if (args.Length > 2)
						nLength = args[2];
				}
			}

			if (!c.IsString)
				throw Error.DataTypeError("Substr", "c", 1, new __Array(new __Usual[] { c }));

			if (nStart.IsNil)
				nStart = (__Usual)1;
			else if (!nStart.IsNumeric)
				throw Error.DataTypeError("Substr", "nStart", 2, new __Array(new __Usual[] { nStart }));

			// The start is converted to int before the length is worked out.
			int nStartReal = (int)nStart;

			// With no length, the length runs from the start to the end of the string. Example:
			// "Hello" with start 2 passes length 5-2+1=4 to __SubStr. With a negative start, nLen
			// becomes its absolute value, so start -3 passes length 7.
			if (nLength == __Usual._NIL)
			{
				int nLen = ((string)c).Length;
				if (nStartReal < 0)
					nLen = (int)Abs((__Usual)nStartReal);
				return __SubStr((string)c, nStartReal, nLen - nStartReal + 1);
			}
			else if (nLength.IsNumeric)
			{
				return __SubStr((string)c, nStartReal, (int)nLength);
			}
			else
			{
				throw Error.DataTypeError("Substr", "nLength", 3, new __Array(new __Usual[] { nLength }));
			}
		}

		/// <include file="VulcanRTFuncs.Chm" path="F_Database_File_Functions_VODBRSelect/*"/>
		public static uint VODBRSelect(uint nPos)
		{
			// Returns work area number
			uint nArea = 0;
			RDDBase oRdd = CurrentWorkareaOrFail("VULCANRTFUNCS.FUNCTIONS:VODBRSELECT");
			// The 1-based relation position is made 0-based for RelArea, and 0 is left as 0.
			if (nPos != 0)
				nPos -= 1;

			if (oRdd != null)
				oRdd.RelArea(nPos, ref nArea);

			return nArea;
		}

		/// <include file="VulcanRTFuncs.Chm" path="F_Strings_Bin_Functions_Bin2I/*"/>
		public static short Bin2I(string c)
		{
			short nResult = 0;
			// Strings shorter than two chars give 0. Otherwise the low bytes of the first two
			// chars are read with BitConverter in machine byte order, so "\x01\x02" gives 513 on a
			// little-endian machine.
			if (c.Length >= 2)
			{
				byte[] bBytes = new byte[2];
				bBytes[0] = (byte)(c[0] & 0xFF);
				bBytes[1] = (byte)(c[1] & 0xFF);
				nResult = BitConverter.ToInt16(bBytes, 0);
			}
			return nResult;
		}

		/// <include file="VulcanRTFuncs.Chm" path="F_Files_File_Functions_FReadLine2/*"/>
		public static unsafe string FReadLine2(void* pHandle, uint dwCount)
		{
			return FReadLine(pHandle, dwCount);
		}

		/// <inheritdoc cref="M:VulcanRTFuncs.Functions.VODBEval(Vulcan.__Usual,Vulcan.__Usual,Vulcan.__Usual,Vulcan.__Usual,Vulcan.__Usual,System.Boolean)" />
		public static bool VODBEval(__Usual uBlock, __Usual uCobFor, __Usual uCobWhile, __Usual nNext, __Usual nRecNo, bool lRest)
		{
			// When uBlock is not a codeblock
			if (!uBlock.IsCodeBlock)
				throw Error.ArgumentError("VULCANRTFUNCS.FUNCTIONS:VODBEVAL", "uBlock", 1, new __Array(new __Usual[] { uBlock }));
			// When uCobFor is not nil and not a codeblock
			if (!uCobFor.IsCodeBlock && !uCobFor.IsNil)
				throw Error.ArgumentError("VULCANRTFUNCS.FUNCTIONS:VODBEVAL", "uCobFor", 2, new __Array(new __Usual[] { uCobFor }));
			// When uCobWhile is not nil and not a codeblock
			if (!uCobWhile.IsCodeBlock && !uCobWhile.IsNil)
				throw Error.ArgumentError("VULCANRTFUNCS.FUNCTIONS:VODBEVAL", "uCobWhile", 3, new __Array(new __Usual[] { uCobWhile }));
			// When uCobWhile is not nil and not a codeblock
			if (!uCobWhile.IsCodeBlock && !uCobWhile.IsNil)
				throw Error.ArgumentError("VULCANRTFUNCS.FUNCTIONS:VODBEVAL", "uCobWhile", 3, new __Array(new __Usual[] { uCobWhile }));
			// When nNext is not nil and not a numeric value
			if (!nNext.IsNumeric && !nNext.IsNil)
				throw Error.ArgumentError("VULCANRTFUNCS.FUNCTIONS:VODBEVAL", "nNext", 4, new __Array(new __Usual[] { nNext }));
			// Returns false when no workarea is available.
			bool lRetCode = false;
			RDDBase oWorkarea = CurrentWorkareaOrFail("VULCANRTFUNCS.FUNCTIONS:VODBEVAL");
			if (oWorkarea != null)
			{
				DBEVALINFO diVODBEval = new DBEVALINFO();
				diVODBEval.itmBlock = AsCodeblock(uBlock);
				diVODBEval.dbsci.itmCobFor = AsCodeblock(uCobFor);
				diVODBEval.dbsci.itmCobWhile = AsCodeblock(uCobWhile);
				// A NIL next-count becomes 0, and the record id is passed as a plain object.
				diVODBEval.dbsci.lNext = !nNext.IsNil ? (int)nNext : 0;
				diVODBEval.dbsci.itmRecID = __Usual.ToObject(nRecNo);
				diVODBEval.dbsci.fRest = lRest;
				lRetCode = oWorkarea.DbEval(diVODBEval);
			}
			return lRetCode;
		}

		/// <inheritdoc cref="M:VulcanRTFuncs.Functions.VODBRecall" />
		public static bool VODBRecall()
		{
			bool lRetCode = false;
			RDDBase oWorkarea = CurrentWorkareaOrFail("VULCANRTFUNCS.FUNCTIONS:VODBRECALL");
			if (oWorkarea != null)
			{
				// Recall runs while holding a lock on the workarea object.
				lock (oWorkarea)
				{
					lRetCode = oWorkarea.Recall();
				}
			}
			return lRetCode;
		}

		/// <include file="VulcanRTFuncs.Chm" path="F_Database_File_Functions_DbUnlock/*" />
		public static bool DBUnlock()
		{
			// Passes NIL as the record. A failure is routed to DoError, whose result becomes the
			// return value.
			bool lRetCode = VODBUnlock(__Usual._NIL);
			if (!lRetCode)
				lRetCode = (bool)DoError("DBUNLOCK");
			return lRetCode;
		}

		/// <include file="VulcanRTFuncs.Chm" path="F_Files_FxOpen_Functions_FxOpen/*"/>
		[Obsolete("'FxOpen()' is not currently supported", true)]
		public static unsafe void* FxOpen(string cFile, uint dwMode, string cPath)
		{
			return (void*)(-1);
		}

		/// <include file="VulcanRTFuncs.Chm" path="F_Strings_Left_Functions_Left/*" />
		public static string Left(string c, uint nLength)
		{
			// A length equal to or beyond the string's length returns the whole string.
			return nLength < (uint)c.Length ? c.Substring(0, (int)nLength) : c;
		}

		/// <include file="VulcanRTFuncs.Chm" path="F_Misc_Win32_Functions_StrFloat/*" />
		public static PszString StrFloat(__VOFloat nNumber, uint nLength, uint nDecimals)
		{
			// The text from Str3 is converted to an ANSI string pointer.
			return ToAnsiPointer(Str3(nNumber, nLength, nDecimals));
		}

		/// <include file="VulcanRTFuncs.Chm" path="F_Database_Db_Functions_FieldGetArea/*" />
		public static __Usual FieldGetArea(uint wa, __Symbol symField)
		{
			__Usual retValue;
			// The current selection is saved and restored in finally, so every exit leaves the
			// caller's area selected.
			uint wa_old = VODBGetSelect();
			try
			{
				VODBSetSelect((int)wa);
				// A field not found in the chosen area raises error 1009 with the field symbol,
				// after the selection is restored.
				uint fieldNr = FieldPosSym(symField);
				if (fieldNr == 0)
				{
					VODBSetSelect((int)wa_old);
					throw Error.VODBError(1, 1009, new __Array(new __Usual[] { (__Usual)symField }));
				}
				retValue = FieldGet(fieldNr);
			}
			finally
			{
				VODBSetSelect((int)wa_old);
			}
			return retValue;
		}

		[Obsolete("'IsOldSpace()' is not supported and always returns FALSE")]
		public static bool IsOldSpace(__Usual u)
		{
			return false;
		}

		/// <include file="VulcanRTFuncs.Chm" path="F_Misc_Functions_ShowArray/*"/>
		[ClipperCallingConvention(new string[] { "aTest", "cName" })]
		public static uint ShowArray(params __Usual[] args)
		{
			__Usual aTest = default(__Usual), cName = default(__Usual);
			if (args != null && args.Length > 0)
			{
				aTest = args[0];
				if (args.Length > 1)
					cName = args[1];
			}
			uint nElements;
			__Usual uElement;
			string cNameRef = "";
			string cDotStr = "";

			// A missing name defaults to "a". Each element prints as name[i] = value (type), and a
			// nested array is printed again under its own path, such as a[2][1].
			if (cName == __Usual._NIL)
				cName = (__Usual)"a";

			nElements = ALen((__Array)aTest);

			for (uint i = 1; i <= nElements; i++)
			{
				// NTrim builds the index text, so element 3 of "a" gives "a[3]".
				cDotStr = (string)(cName + (__Usual)"[" + (__Usual)NTrim((__Usual)i) + (__Usual)"]");
				uElement = ((__Array)aTest).__GetElement((int)i - 1);
				uint nType = UsualType(uElement);

				// 5 = array
				if (nType == 5)
					cNameRef = cDotStr;

				cDotStr += " = ";
				cDotStr += AsString(uElement);
				cDotStr += " (";
				cDotStr += ValType(uElement);
				cDotStr += ")";

				QOut((__Usual)cDotStr);

				if (nType == 5)
					ShowArray(new __Usual[] { uElement, (__Usual)cNameRef });
			}

			return nElements;
		}

		/// <include file="VulcanRTFuncs.Chm" path="F_Misc_Convert_Functions_ToWord/*"/>
		public static uint ToWord(__Usual u)
		{
			return (uint)u;
		}

		/// <include file="VulcanRTFuncs.Chm" path="F_Misc_Convert_Functions_DynToOldSpaceString/*"/>
		/// <param name="s">The string to convert</param>
		[Obsolete("DynToOldSpaceString() is not supported (System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi() may be a possible alternative)", true)]
		public static string DynToOldSpaceString(string s)
		{
			return null;
		}

		/// <include file="VulcanRTFuncs.Chm" path="F_Misc_Functions_GetPMExt/*"/>
		public static string GetPMExt()
		{
			return Vulcan.Runtime.State.PMExt;
		}

		/// <exclude />
		public static uint AtLine(string cSearch, string cTarget)
		{
			// At returns a 1-based position or 0. When there is a match, the text before it is
			// passed to MemLines, so the result depends on how many lines come before the match.
			uint nPos = At(cSearch, cTarget);
			if (nPos == 0)
				return 0;
			cTarget = Left(cTarget, nPos - 1);
			return MemLines(cTarget);
		}
	}
}
