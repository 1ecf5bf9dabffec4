// Functions.cs
//

using System;
using System.Text;
using Microsoft.Win32;
using Vulcan;
using Vulcan.Internal;
using Vulcan.RDD;
using Vulcan.Runtime;

namespace VulcanRTFuncs
{
	public sealed partial class Functions 
	{
        #region Functions
		/// <summary>
		/// Reads up to five positional arguments and leaves any missing ones as NIL. It then fills
		/// in defaults and runs the locate on the current work area. It returns whether a record
		/// was found, or whatever DoError returns if the locate call itself fails.
		/// </summary>
		[Vulcan.Internal.ClipperCallingConvention(new string[] { "uCobFor", "uCobWhile", "nNext", "uRecId", "lRest" })]
		public static System.Boolean DBLocate(params Vulcan.__Usual[] a){
			System.Boolean lOk;
			Vulcan.__Usual uCobFor = default(Vulcan.__Usual);
			Vulcan.__Usual uCobWhile = default(Vulcan.__Usual);
			Vulcan.__Usual nNext = default(Vulcan.__Usual);
			Vulcan.__Usual uRecId = default(Vulcan.__Usual);
			Vulcan.__Usual lRest = default(Vulcan.__Usual);
			if (((a!=null) && (((System.Int32)(a.Length))>(0)))) 
				uCobFor=a[(System.Int32)(0)];	
			if (((a!=null) && (((System.Int32)(a.Length))>(1)))) 
				uCobWhile=a[(System.Int32)(1)];	
			if (((a!=null) && (((System.Int32)(a.Length))>(2)))) 
				nNext=a[(System.Int32)(2)];	
			if (((a!=null) && (((System.Int32)(a.Length))>(3)))) 
				uRecId=a[(System.Int32)(3)];	
			if (((a!=null) && (((System.Int32)(a.Length))>(4)))) 
				lRest=a[(System.Int32)(4)];	
			// Without a scope flag the locate only continues from the current record when a WHILE
			// block forces it below.
			if (IsNil(lRest)) 
				lRest=(__Usual)false;
			// A missing WHILE condition becomes a block that always yields true. A supplied WHILE
			// condition turns on the rest-of-file scope whatever lRest was passed as.
			if (IsNil(uCobWhile)) 
				uCobWhile=(__Usual)(Vulcan.Codeblock)(new Codeblocks.TrueBlock());
			else
				lRest=(__Usual)true;
			// A NEXT count of 0 is passed through when no count was given.
			if (IsNil(nNext)) 
				nNext=(__Usual)0;
			lOk=VODBLocate(uCobFor, uCobWhile, (System.Int32)(nNext), uRecId, (System.Boolean)(lRest));
			// A failed locate is reported through DoError, and its result is cast to the return
			// value. VODBFound is only consulted when the locate call succeeded.
			if (!lOk) 
				lOk=(System.Boolean)(DoError("DBLOCATE"));
			else
				lOk=VODBFound();
			return lOk;
		}
		public static System.UInt32 PszLen(PszString p)
		{
			return p.Length ;
		}

		// Vulcan Function to Play a tone
		public static __Usual Tone(System.UInt32  dwFreq, System.UInt32  dwDur)
		{
			// The duration is multiplied by 1000 and divided by 18, so it is read as eighteenths
			// of a second: dwDur 9 gives 9000/18 = 500 ms. Console.Beep throws
			// ArgumentOutOfRangeException for frequencies outside 37 to 32767.
			System.Console.Beep((System.Int32) dwFreq, (System.Int32)(dwDur*1000)/18);
			return __Usual._NIL;
		}

		public static System.Double ATan(System.Double  n )
		{
			return global::System.Math.Atan( n) ;
		}

		public static System.UInt32 Year(__VODate d)
		{
            return (System.UInt32) d.Year;
		}
		
		/// <summary>
		/// A null string throws a null-argument error, and an empty string returns 0. Only the
		/// first character is examined.
		/// </summary>
		public static System.UInt32 AscA(System.String  cString)
		{
			if (cString == null) 
				throw Error.NullArgumentError("VULCANRTFUNCS.FUNCTIONS:ASCA", "cString", 1);
			System.UInt32 retVal = 0;
			if (cString.Length > 0)
			{
				char c = cString[0];
				retVal = (System.UInt32) Convert.ToInt32(c);
				// Characters above 127 are returned as their byte value in code page 1252, not
				// as their Unicode value.
				if (retVal > 127) // Non ASCII => convert to LocalCodePage first
				{
                    // Code page 1252 maps, for example, U+20AC to the single byte 0x80, so that
                    // character returns 128 rather than 8364.
                    var encoding = Encoding.GetEncoding(1252);
					char[] chars = { c };
					if (encoding.IsSingleByte)
					{
						byte[] bytes = new byte[1];
						encoding.GetBytes(chars, 0, 1, bytes, 0);
						retVal = (System.UInt32) bytes[0];
					}
					else // Possibly Double byte CodePage
					{
						byte[] bytes = new byte[2];
						if (encoding.GetBytes(chars, 0, 1, bytes, 0) == 1)
							retVal = (System.UInt32) bytes[0];
						else
						{
							// A two-byte result is put in lead-byte-first order before ToUInt16:
							// bytes {0x81, 0x40} on a little-endian machine are swapped to {0x40,
							// 0x81}, giving 0x8140.
							if (BitConverter.IsLittleEndian)
							{ // Turn Around Byte Order
								byte b = bytes[0];
								bytes[0] = bytes[1];
								bytes[1] = b;
							}
							retVal = (System.UInt32) BitConverter.ToUInt16(bytes, 0);
						}
					}
				}
			}
			return retVal;
		}
		public static System.Boolean VODBCloseAll()
		{
			// After all areas are closed, work area 1 is made current again, so later calls that
			// rely on the current area see a fresh start.
			var ok = Vulcan.RDD.RDDBase.CloseAll();
			State.CurrentWorkarea = 1;
            return ok;
		}
		/// <summary>
		/// Every driver named in the list is found and loaded in turn. The table is then created
		/// with the type of the last one, so the last name decides the driver. An empty list leaves
		/// oDriver null and returns false.
		/// </summary>
		public static System.Boolean VODBCreate(System.String cName,__Array aStru,_RDDLIST rddList,Boolean lNew,System.String cAlias,System.String cDelim,System.Boolean lKeep,System.Boolean lJustOpen)
		{
			RegisteredRDD oDriver=null;
			for (var i=1; i<=rddList.atomRddName.Length;i++)
			{
				oDriver = RegisteredRDD.Find(rddList.atomRddName[i-1]);
				oDriver.Load();
			}
			if (oDriver != null)
				return VODBCreate(cName, aStru, oDriver.RddType, lNew, cAlias, cDelim, lKeep, lJustOpen);
			return false;
		}
		public static System.Boolean VODBCreate(System.String cName,__Array aStru,System.String rddName,Boolean lNew,System.String cAlias,System.String cDelim,System.Boolean lKeep,System.Boolean lJustOpen)
		{
			// An unknown driver name records an RDD-not-found error and returns false instead of
			// throwing.
			System.Type oRddType = FindRddType(rddName);
			if (oRddType == null) 
				SetErrorInfo("VULCANRTFUNCS.FUNCTIONS:VODBCREATE", (System.UInt32)SubCodes.EDB_RDDNOTFOUND, "rddName", 3, new __Array(new __Usual[] { (__Usual)rddName }));
			else
				return VODBCreate(cName, aStru, oRddType, lNew, cAlias, cDelim, lKeep, lJustOpen);
			return false;
		}

		/// <summary>
		/// Creates a table, or opens it when lJustOpen is set, in the current area. It records each
		/// failure in the shared error info rather than throwing. When lKeep is false, the new area
		/// is closed again and the previously selected area is restored.
		/// </summary>
		public static System.Boolean VODBCreate(System.String cName,__Array aStru,Type rddType ,Boolean lNew,System.String cAlias,System.String cDelim,System.Boolean lKeep,System.Boolean lJustOpen)
		{
			UInt32 nOldWA = 0;
			Boolean lOk = false;
			if (String.IsNullOrEmpty(cName))
				SetErrorInfo("VULCANRTFUNCS.FUNCTIONS:VODBCREATE", 1005, "cName", 1, new __Array(new __Usual[] { (__Usual)cName }));
			else if (aStru == null)
				SetErrorInfo("VULCANRTFUNCS.FUNCTIONS:VODBCREATE", 1005, "aStru", 2);
			else if (lNew && !VODBSelect(0, ref nOldWA))
				SetErrorInfo("VULCANRTFUNCS.FUNCTIONS:VODBCREATE", 20, (System.UInt32)SubCodes.EDB_NOAREAS);
			else			
				lOk = true;

			// When lNew is false, the current area is closed before the alias checks. This happens
			// even if the name or structure check above already failed.
			var oldWA = State.CurrentWorkarea;
			if (!lNew)
				RDDBase.CloseArea(oldWA);

            // Determine Default Alias 
			if (lOk && String.IsNullOrEmpty(cAlias))
			{
				// With no alias given, IsValidAliasName derives one from cName into cAlias. A name
				// that yields no valid alias fails with a bad-alias error.
				lOk = IsValidAliasName(cName, ref cAlias);
				if (!lOk)
					SetErrorInfo("VULCANRTFUNCS.FUNCTIONS:VODBCREATE", (System.UInt32)SubCodes.EDB_BADALIAS, "cAlias", 5, new __Array(new __Usual[] { (__Usual)cAlias }));
			}
			if (lOk)
			{
				// An alias already in use in another area fails with a duplicate-alias error. This
				// check also applies to an alias supplied by the caller.
				lOk = AliasIsFree(cAlias);
				if (!lOk)
					SetErrorInfo("VULCANRTFUNCS.FUNCTIONS:VODBCREATE", (System.UInt32)SubCodes.EDB_DUPALIAS, "cAlias", 5, new __Array(new __Usual[] { (__Usual)cAlias }));
			}

			if (lOk)
			{
				var oRdd = CreateRddInstance(rddType);
				if ((object)oRdd == null)
				{
					SetErrorInfo("VULCANRTFUNCS.FUNCTIONS:VODBCREATE", (System.UInt32)SubCodes.EDB_DRIVERLOAD, "rddType", 3, new __Array(new __Usual[] { new __Usual((object)rddType) }));
					lOk = false;
				}
				else
				{
					// Make alias upper case too for the user
					cAlias = cAlias.ToUpperInvariant();
	                // The driver instance is bound to the current area under the upper-cased
	                // alias. The delimiter below is passed to the driver before the result of this
	                // bind is checked.
	                lOk = RDDBase.SetArea(State.CurrentWorkarea, cAlias, oRdd);
					if (!String.IsNullOrEmpty(cDelim))
					{
						object info = cDelim;
						oRdd.Info(Vulcan.RDD.DBInfo.DBI_SETDELIMITER, ref info);
					}
					if (lOk)
					{
						lOk = oRdd.CreateFields(ToDbfFields(aStru));
	                    var info = new DBOPENINFO();
	                    // For "cust.dbf", sName becomes "cust" and sExt ".dbf". For "cust.",
	                    // GetExtension returns an empty string, so the trailing-dot test sets sExt
	                    // to "." to keep the explicit empty extension.
	                    info.sName = System.IO.Path.ChangeExtension(cName, (string)null);
	                    info.sExt  = System.IO.Path.GetExtension(cName);
	                    if (__StringEquals(Right(cName, 1), "."))
	                        info.sExt  = ".";
	                    info.fShared = false;
	                    info.fReadOnly = false;
	                    info.sAlias = cAlias;
	                    info.uiArea = State.CurrentWorkarea;
						// The result of CreateFields is replaced by the result of Open or Create,
						// so only the final step decides lOk.
						if (lJustOpen)
		                    lOk = oRdd.Open(info);
						else
		                    lOk = oRdd.Create(info);
					}	
					// A driver that failed to create the table leaves the area empty.
					if (!lOk)
					{
						oRdd.Dispose();
						RDDBase.SetArea(State.CurrentWorkarea, null, null);
					}
				}
				// The table is closed right after creation unless the caller asked to keep it. A
				// zero nOldWA, as in the non-lNew path, leaves the current area number unchanged.
				if (lOk && !lKeep)
				{
					lOk = RDDBase.CloseArea(State.CurrentWorkarea);
					if (nOldWA != 0)
						State.CurrentWorkarea = nOldWA;
				}
			}

			return lOk;
		}
		internal static void SetErrorInfo(System.String funcName,System.UInt32 subcode)
		{
            // The shared error info is cleared first, so no field from an earlier error survives.
            // It is then stamped with the BASE subsystem, severity 2 and general code 7.
            ErrorInfo err = State.ErrInfo;
			err.Clear();
			err.SubSystem = "BASE";
			err.Severity  = 2;
			err.GenCode   = 7;
			err.SubCode   = subcode;
			err.FuncSym   = funcName;
		}
		public static __Usual ArrayPut(__Array a,System.UInt32  nIndex,__Usual uValue)
		{
			// The index is 1-based: nIndex 1 stores into element 0. The stored value is returned,
			// not the array.
			a.__SetElement(uValue, (Int32) nIndex -1);
            return  uValue;
		}
		/// <summary>
		/// Passing true to Obsolete makes any call to this a compile error, so the body only has to
		/// satisfy the signature.
		/// </summary>
		[Obsolete("'CreateVOThread()' is not supported. Use System.Threading.Thread to create threads", true)]
		public static unsafe  void* CreateVOThread( void* pSecAttr,  System.UInt32  nStackSize,  void* pFunc,  void* pParam,  System.UInt32  dwFlags,  System.UInt32 * pdwID )
		{
            return null;
		}
		[Obsolete("'DynInfoUsed()' is not supported", true)]
		public static System.UInt32 DynInfoUsed()
		{
			return 0;
		}
		[Obsolete("'ExitVOThread()' is not supported. Use System.Threading.Thread to manipulate threads", true)]
		public static void ExitVOThread(System.Int32  nExitCode)
		{

		}
		public static __Array MethodList(object o)
		{
			// The method names are taken from the object's runtime type, not from its declared
			// type.
			return GetMethodNames(o.GetType());
		}
		public static System.Boolean VODBGetScope(DBSCOPEINFO dbsci)
		{
			RDDBase oArea;
			// CurrentWorkareaOrFail returns null when no table is open in the current area, and
			// then false is returned without touching dbsci.
			oArea = CurrentWorkareaOrFail("VULCANRTFUNCS.FUNCTIONS:VODBGETSCOPE");
			if ((object)oArea != null)
				return oArea.GetScope(dbsci);
			return false;
		}
		public static __Usual DoError(System.String nSymFunc)
		{
			return DoError(nSymFunc, __Usual._NIL);
		}
		public static __Usual DoError(System.String nSymFunc,__Usual nTries)
		{
			Error err;
			// The Error object is built from the current database error info, so this must run
			// after the failing call has filled that info in.
			err = ErrorBuild(_VODBErrInfoPtr());
			err.FuncSym = (__Symbol)nSymFunc.ToUpperInvariant();
			// The retry count is only copied when the caller passed one. Otherwise the built error
			// keeps its own Tries value.
			if (!IsNil(nTries))
				err.Tries = (uint)nTries;
			return DefError(err);
		}
		public static void SetPos(int nRow, int nCol)
		{
			// Console.SetCursorPosition takes the column first, hence the swapped order. Positions
			// outside the buffer throw ArgumentOutOfRangeException.
			Console.SetCursorPosition(nCol, nRow);
		}

		public static void cls()
		{
			Console.Clear();
		}
		public static unsafe System.Int32 FSeek3(void * pHandle,System.Int32  lOffset,System.UInt32  dwOrigin)
		{
			return FSeek( pHandle, lOffset, dwOrigin );
		}

		public static System.UInt32 QueryRTRegInt(System.String cSubKey,System.String cKeyName)
		{
			String strKey;
			Object oValue;
			// The per-user key is read first, and the per-machine key is read only when that value
			// is missing. A subkey, if given, is appended below each root.
			strKey = "HKEY_CURRENT_USER\\Software\\ComputerAssociates\\CA-Visual Objects Applications";
			
			if (!String.IsNullOrEmpty(cSubKey))
				strKey += "\\" + cSubKey;
			// Registry.GetValue returns null when the key does not exist and returns the supplied
			// default, here null, when the value name is missing. Both cases fall through to the
			// machine-wide lookup.
			oValue = Registry.GetValue(strKey, cKeyName, null);
			if (oValue == null)
			{
				strKey = "HKEY_LOCAL_MACHINE\\Software\\ComputerAssociates\\CA-Visual Objects Applications";
				
				if (!String.IsNullOrEmpty(cSubKey))
					strKey += "\\" + cSubKey;
				try
				{
					oValue = Registry.GetValue(strKey, cKeyName, null);
				}
				catch
				{
					// some error happened. ignore
				}
				
				// A value missing from both roots yields 0. Convert.ToUInt32 accepts both DWORD
				// and numeric string values.
				if (oValue == null)
					oValue = 0;
			}

			return Convert.ToUInt32(oValue);
		}
		public static __Symbol SysAddAtom(System.String s)
		{
            return new __Symbol( s);
		}
		public static __Symbol SysAddAtom(PszString p)
		{
            return new __Symbol ( Psz2String(p) );
		}

		public static System.Boolean DBGoTo(__Usual uRecId)
		{
			Boolean lOk;
			lOk = VODBGoTo(uRecId);
			if (!lOk)
				lOk = (Boolean)DoError("DBGOTO");
			return lOk;
		}
		public static System.UInt32 SwapDWord(System.UInt32  d)
		{
			// The two 16-bit halves swap places: 0x12345678 becomes 0x56781234.
			return((((d & 0x0000FFFF) << 16) | ((d & 0xFFFF0000) >> 16)));
		}
		
		internal static bool IsFieldAccessible(System.Reflection.FieldInfo fi, bool isSelf)
		{
			bool bRet = false;

			// Public fields are always accessible. Non-public ones count only when accessed from
			// the instance itself, are protected or protected internal, and carry
			// IsVOInstanceAttribute. Private and internal fields always return false.
			if (fi.IsPublic) 
			{ 
				bRet = true; 
			} 
			else if (isSelf) 
			{
				if (fi.IsFamily || fi.IsFamilyOrAssembly) 
				{ 
					bRet = (fi.IsDefined(typeof(IsVOInstanceAttribute),false));
				}
			} 

			return bRet;
		}		

		public static System.String Stuff(System.String cTarget,System.UInt32  nStart,System.UInt32  nDelete,System.String cInsert)
		{
			// nStart is 1-based, and 0 is treated like 1. Stuff("abcdef", 2, 3, "XY") removes
			// "bcd" to give "aef", then inserts at index 1 to give "aXYef".
			if (nStart != 0)
				nStart--;
			// Deletion is clipped to the end of the string, and a start past the end deletes
			// nothing. The insert position is clamped, so the text is appended in that case.
			if (nDelete > 0 && (Int32) nStart < cTarget.Length)
				cTarget = cTarget.Remove((Int32) nStart, Math.Min((Int32) nDelete, cTarget.Length - (Int32) nStart));
			if (!String.IsNullOrEmpty(cInsert))
				cTarget = cTarget.Insert(Math.Min((Int32) nStart, cTarget.Length), cInsert);
			return cTarget;
		}
		public static System.String SetPMExt(System.String c)
		{
			var cOld = State.PMExt;
			// A null extension is stored as an empty string. The previous extension is returned so
			// the caller can restore it.
			if (c == null)
				c = "";
			State.PMExt = c;
            return cOld;
		}
		public static System.UInt32 Secs(System.String c)
		{
			System.UInt32 dwSecs = 0;
			System.String cTimeSep = "";
			cTimeSep = Chr(GetTimeSep());
			// The expected form is two digits, separator, two digits, separator, two digits. With
			// a one-character separator that is 8 characters. Longer input is cut to that length,
			// and shorter input returns 0.
			var nLen  = (System.UInt32)(6+2*cTimeSep.Length);
			if (c.Length > (Int32) nLen)
				c = Left(c, nLen);
			if (c.Length == (Int32) nLen)
			{
                System.UInt32 dwHour = (UInt32) Val(Left(c, 2u));
                // The positions are 1-based. With ":" the minutes start at 2+1+1 = 4 and the
                // seconds at 2+1+2+1+1 = 7, so "12:30:45" gives 12*3600 + 30*60 + 45 = 45045.
                System.UInt32 dwMin = (UInt32) Val(SubStr(new __Usual[] { (__Usual)c, (__Usual)(2 + cTimeSep.Length + 1), (__Usual)2u }));
                System.UInt32 dwSec = (UInt32) Val(SubStr(new __Usual[] { (__Usual)c, (__Usual)(2 + cTimeSep.Length + 2 + cTimeSep.Length + 1), (__Usual)2u }));
                dwSecs = 60 * 60 * dwHour + 60 * dwMin + dwSec;
            }
            return dwSecs;
		}
		public static System.Boolean Used()
		{
			RDDBase oWA = RDDBase.CurrentWorkarea;
			return (object)oWA != null;
		}

		/// <summary>
		/// Returns line nLineNum, counted from 1, of the memo, starting from character offset
		/// dOffset. On return, dOffset has advanced to the start of that line. The result is padded
		/// with spaces to nLineLen. With lJustCheck, only dOffset is advanced and null is returned.
		/// </summary>
		internal static System.String GetMemoLine(System.String cMemo,System.UInt32  nLineNum,System.Int32  nLineLen,System.Int32  nTabSize,System.Boolean lWrap,System.Boolean lJustCheck,ref System.UInt32 dOffset)
		{
			System.String retVal = "";
			StringBuilder cLine = null;
			System.Int32 nCurLine;
			System.Int32 nRealPos;
			System.Int32 i;
			Int32	  nLineBreak = 0;
										
            if (! lJustCheck)
                cLine = new StringBuilder(nLineLen);
			// A line number of 0 or a width outside 1 to 254 builds nothing. The result is then
			// nLineLen spaces, or an empty string when nLineLen is not positive.
			if ((nLineNum > 0) && (nLineLen > 0) && (nLineLen <= 254))
			{
				// Ensure tab size isn't larger than line length	
				if (nTabSize > nLineLen)
                    nTabSize = nLineLen;
				var nPos = (Int32) dOffset;
				--nLineNum;
				nCurLine = 1;
				// The preceding lines are skipped one wrapped line at a time. A line length of 0
				// means the memo ran out, which stops the skip and leaves the result blank.
				while (nLineNum > 0 && nCurLine != 0)
				{
					nCurLine = MemoLineLength(cMemo, nPos, nLineLen, nTabSize, lWrap);
					nPos += nCurLine;
					dOffset = dOffset + (System.UInt32) nCurLine;
					--nLineNum;
				}
				// To retrieve the line
				if (nLineNum == 0 && nCurLine != 0)
				{
					nCurLine = MemoLineLength(cMemo, nPos, nLineLen, nTabSize, lWrap);
                    i    = 0;
                    nRealPos = 0;
                    while (i < nCurLine && nRealPos < nLineLen)
                    {
                        int chr = cMemo[i + nPos];
                        // A line break is consumed as two characters and adds nothing to the
                        // output.
                        if (IsLineBreak(cMemo, i + nPos, ref nLineBreak))
                            i = i + 2;
                        else if (chr == '\t')
                        {
                            // A tab is expanded with spaces up to the column returned by
                            // NextTabStop, and the display column jumps there. The loop therefore
                            // stops on display width, not on character count.
                            var nTabStop = NextTabStop( nRealPos,  nTabSize );
							if (! lJustCheck)
                            	cLine.Append(' ',(nTabStop - nRealPos));
                            nRealPos = nTabStop;
                            i = i + 1;
                        }
                        else
                        {
							if (!lJustCheck)
                            	cLine.Append((Char) chr);
                            i = i + 1;
                            nRealPos = nRealPos + 1;
                        }
                    }
				}
			}
			if (lJustCheck)
				retVal	= null;
			else
			{
				if (cLine.Length < nLineLen)
					cLine.Append(' ', nLineLen - cLine.Length);
		        retVal = cLine.ToString();
			}
			return retVal;
		}
		[Obsolete("'IsOldSpaceObject()' is not supported and always returns FALSE")]
		public static System.Boolean IsOldSpaceObject(object o)
		{
			return false;
		}
		[Vulcan.Internal.ClipperCallingConvention(new string[] { "nCount" })]
		public static System.Boolean OrdSkipUnique(params __Usual[] a)
		{
			Vulcan.__Usual nCount = default(Vulcan.__Usual);
			if (a!=null && a.Length>0)
				nCount = a[0];
			// The count, or NIL when none was passed, goes by reference to the order-info call
			// with the skip-unique request and an empty order name.
			return VODBOrderInfo((System.UInt32)Vulcan.RDD.DBOrderInfo.SKIPUNIQUE, String.Empty, __Usual._NIL, ref nCount);
		}

		public static __Array __RddList(__Usual xDriver)
		{
			return __RddList(xDriver, (__Usual)false);
		}					  	    
		/// <summary>
		/// Builds the list of driver names to load for xDriver. A missing or empty driver name is
		/// replaced by the current default driver. The codes 5 and 7 are the array and string type
		/// codes that UsualType returns, and EmptyUsual uses the same codes.
		/// </summary>
		public static __Array __RddList(__Usual xDriver, __Usual aHidden)
		{
			const System.UInt32 Array_ = 5;
			const System.UInt32 String_ = 7;
			__Array aDriver = null;
			System.UInt32 nType;
			bool lAddDbfCdx = false;
            if (IsArray(xDriver))
                nType = Array_;
            else if (IsString(xDriver))
            {
                if (((string)xDriver).Length == 0)
                    xDriver = (__Usual)RDDSetDefault(new __Usual[0]);
                nType = String_;
            }
            else
            {
                xDriver = (__Usual)RDDSetDefault(new __Usual[0]);
                nType = String_;
            }
			if (nType == Array_)
                aDriver = (__Array) xDriver;
            else if (nType == String_)
            {
                aDriver = new __Array(new __Usual[0]);
				bool lAddDbf;
                // Names are compared with __InexactEquals. DBFNTX, _DBFCDX and DBFMDX are preceded
                // by "DBF". DBFCDX becomes the list {"DBF", "_DBFCDX", "DBFCDX"}. Any other name
                // is listed alone.
                if (__Usual.__InexactEquals(xDriver, "DBFNTX"))
					lAddDbf = true;
				else if (__Usual.__InexactEquals(xDriver, "_DBFCDX"))
					lAddDbf = true;
				else if (__Usual.__InexactEquals(xDriver, "DBFCDX"))
				{
					lAddDbfCdx = true;
					lAddDbf = true;
					xDriver = (__Usual)"_DBFCDX";
				}
				else if (__Usual.__InexactEquals(xDriver, "DBFMDX"))
					lAddDbf = true;
				else
				{
					lAddDbf = false;
					lAddDbfCdx = false;
				}
				if (lAddDbf)
					AAdd(aDriver, (__Usual)"DBF");

				AAdd(aDriver, xDriver);
				if (lAddDbfCdx)
					AAdd(aDriver, (__Usual)"DBFCDX");
            }
            // Names in an aHidden array are appended after the main list in their original order.
            // Any other aHidden value adds nothing.
            if (UsualType(aHidden) == Array_)
            {
                System.UInt32 nHidden = ALen((__Array) aHidden);
                for (System.UInt32 i = 1; i <= nHidden; i++)
                    AAdd(aDriver, ((__Array) aHidden).__GetElement((int)i - 1));
            }
            return aDriver;
		}
		[Obsolete("'SetMaxRegisteredKids()' is not supported and has no effect", false)]
		public static System.UInt32 SetMaxRegisteredKids(System.UInt32  dwCount)
		{
			return 0;
		}
		public static void EnableLBOptimizations(System.Boolean lEnable)
		{
			LbOptimizationsEnabled = lEnable;
		}

		public static System.String LTrim(System.String s)
		{
			return s.TrimStart(TrimChars);
		}
		public static System.Double Rand()
		{
		    // Without a seed, a fixed seed of 100001 is used on the first call. The sequence
		    // therefore repeats from run to run until a seed is given.
		    if (RandomSource == null)
    			RandomSource = new System.Random(100001);
			return RandomSource.NextDouble();
		}
		public static System.Double Rand(System.Int32  nSeed)
		{
			// Each call with a seed creates a new generator. The same positive seed always returns
			// the same first value, while a seed of 0 or less uses the current clock ticks
			// truncated to int.
			RandomSource = new System.Random(nSeed > 0 ? nSeed : (int)DateTime.Now.Ticks);
			return RandomSource.NextDouble();
		}
		public static System.Double Rand(__Usual nSeed)
		{
			// Non-numeric seeds, NIL included, continue the existing sequence instead of
			// reseeding.
			if (nSeed.IsNumeric)
				return Rand( (int) nSeed);
			else
				return Rand();
        }
        public static __Usual EmptyUsual(System.UInt32 type)
        {
			__Usual u;
			// Maps a type code to an empty value of that type. For example, code 7 gives "", codes
			// 1 and 11 to 14 give integer 0, and codes 3, 15 and 16 give a float of 0 with width
			// and decimals 0. Codes not listed here throw an argument error.
			switch (type)
			{
				case 5:
					u = (__Usual)(__Array)null;
					break;
				case 1:
				case 11:
				case 12:
				case 13:
				case 14:
					u = new __Usual((object)0);
					break;
				case 3:
				case 15:
				case 16:
					u = new __Usual((object)new __VOFloat(0d, 0, 0));
					break;
				case 7:
					u = new __Usual((object)"");
					break;
				case 2:
					u = new __Usual((object)new __VODate(0L));
					break;
				case 8:
					u = new __Usual((object)false);
					break;
				case 6:
					u = new __Usual(new __Usual((object)null), true);
					break;
				case 17:
					u = __Usual.Psz2Usual(new PszString((string)null));
					break;
				case 18:
					u = new __Usual((object)new IntPtr(0));
					break;
				case 10:
					u = new __Usual((object)new __Symbol((string)null));
					break;
				case 19:
				case 0:
					u = new __Usual(__Usual._NIL);
					break;
				case 9:
					u = new __Usual((object)null);
					break;
				default:
					throw Error.ArgumentError("VULCANRTFUNCS.FUNCTIONS:EMPTYUSUAL", "type", 1, SR.GetString("InvalidArgValue"), new __Array(new __Usual[] { (__Usual)type }));
			}
			return u;
        }

        public static System.String SubStr2(System.String c,System.UInt32  nStart)
        {
            // Returns the rest of the string from a 1-based start: "abcdef" with 3 asks for 6-3+1
            // = 4 characters, giving "cdef".
            return __SubStr(c, (Int32) nStart, c.Length - (System.Int32) nStart + 1);
        }

        internal static System.UInt32 ScanArray(__Array a, __Usual x, System.UInt32 nStart, System.UInt32 nCount, bool lExact, System.UInt32 nSize)
        {
            System.UInt32 retVal;
            // A codeblock search is checked first, so lExact has no effect when x is a codeblock.
            if (IsCodeBlock( x ))
                retVal = FindElement(a, x, nStart, nCount, nSize);
            else if (lExact)
                retVal = FindInArrayRange(a, x, nStart, nCount, nSize);
            else
                retVal = ScanArrayForValue2(a, x, nStart, nCount, nSize);
            return retVal;
        }
        public static unsafe void _NPut(PszString p, System.UInt32 dwOffset, byte b)
        {
            // The offset is not compared with the buffer length, so the caller must keep it inside
            // the buffer. A null psz is left untouched.
            if (p != new PszString((string)null))
                ((byte*)p)[(int)dwOffset] = b;
        }
		public static __Array ASize(__Array a,System.UInt32  nSize)
		{
			// The array is resized in place, and the same instance is returned.
			a.Resize((Int32) nSize);
            return a;
		}
		public static System.UInt32 FieldPosSym(__Symbol cFieldName)
		{
			return FieldPos((string)cFieldName);
		}

        /// <summary>
        ///  Multi-Byte Chars
        ///  A lead byte and the byte that follows it are counted as one character.
        /// </summary>
        /// <param name="pszC"></param>
        /// <returns></returns>
		public static System.UInt32 MBPszLen(PszString pszC)
		{
			System.UInt32 nLen = 0;
            System.UInt32 dwLen;
            System.UInt32 dwPos = 0;
            if (pszC != new PszString((string)null))
            {
                dwLen = PszLen(pszC);
                while (dwPos < dwLen)
                {
                    byte b = pszC[dwPos];
                    // Bytes 129 to 159 and 224 to 252 are lead bytes that use up the next byte as
                    // well. For bytes {0x41, 0x82, 0xA0, 0x42} the count is 3, while PszLen gives
                    // 4.
                    if ((b >= 129 && b <= 159) || (b >= 224 && b <= 252))
                        dwPos += 2;
                    else
                        dwPos++;
    			    nLen++;
                }
            }
			return nLen;
		}		

		public static System.Int32 RecSize()
		{
			return (Int32) DBInfo(new __Usual [] { (__Usual)(int)Vulcan.RDD.DBInfo.DBI_GETRECSIZE });
		}
		public static System.String WorkDir()
		{
			String cDir = "";
			// This is the folder of the module of the assembly that called WorkDir, and a
			// separator is added when one is missing.
			cDir = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetCallingAssembly().ManifestModule.FullyQualifiedName);
			if (cDir[cDir.Length-1] != System.IO.Path.DirectorySeparatorChar)
				cDir += (System.IO.Path.DirectorySeparatorChar.ToString());
			return cDir;
		}
		[CLSCompliant(false)]
		public static unsafe System.UInt32 MemLen(void * pBuffer)
		{
			MemBlockStart* mem = null;
			try
			{
				// A valid pointer returns the size recorded in its block header. Both a rejected
				// pointer and an exception while checking it return 0.
				return _ValidPtr(pBuffer, ref mem) ? mem->dwSize : 0;
			}
			catch
			{ // invalid pointer
				return 0;
			}
		}
		public static __Symbol SysFindAtom(System.String s)
		{
			return __Symbol.Find(s);
		}
		public static __Symbol SysFindAtom(PszString p)
		{
			return __Symbol.Find( Psz2String(p) );
		}
		public static System.UInt32 At2(System.String cSearch,System.String cTarget)
		{
			return At(cSearch, cTarget);
		}
		[System.Security.SuppressUnmanagedCodeSecurity]
		internal static unsafe void* OpenFileHandle(System.String cFile,VulcanFileMode oFileMode)
		{
            // A result of -1 is the Win32 invalid-handle value. In that case FError is set from
            // the failure, while on success it is reset to 0. The handle is returned either way,
            // so callers must test it.
            IntPtr handle = CreateFile(cFile, oFileMode.dwAccess, oFileMode.dwShare, null, oFileMode.dwCreate, oFileMode.dwAttributes, IntPtr.Zero);
            if (handle.ToInt32() == -1)
                __SetFError();
            else
                FError(0);
			return (void*)handle;
		}
		/// <summary>
		/// Formats a float into a field of uiLen characters with uiDec decimals. The result is all
		/// asterisks when the number does not fit.
		/// </summary>
		internal static System.String FormatFloat(__VOFloat  voflSource,System.UInt32  uiLen,System.UInt32  uiDec,System.Int32  iStateDigits)
		{
			System.String cNum 		= "", cNumDec = "";
			System.UInt32 uiDec_user 	= 0;
			System.UInt32 uiMinLen 	= 0;			// We should not return strings less than this length	
			System.UInt32 uiLenDec 	= 0;
			System.UInt32 ui			= 0;
			uiDec_user= uiDec;
			// At most 15 decimals are used for the raw formatting, but the caller's uiDec_user
			// count is passed on to FormatFixedNumber.
			uiDec = Math.Min(15u, uiDec);

			// Calculate the minimum length of the string that should be returned
			if (uiLen > (UInt32) iStateDigits)
				uiMinLen	= uiLen;
			else
			{
				uiMinLen	= (uiLen + uiDec);
				if (uiDec > 0)
					uiMinLen++;	// Decimal
			}

			// Get the mantissa and characteristic of the floating point in cNum
			cNum = (string)FormatNumber((double) voflSource, uiMinLen, uiDec);
			// uiLenDec is the 1-based position of the point, or 0 when there is none. In that case
			// ui stays as the full length of cNum.
			uiLenDec = (UInt32) (cNum.IndexOf('.')+1);
			ui = (System.UInt32) cNum.Length;
			if (uiLenDec > 0)
			{
				// With decimals, the string is padded with zeros, and ui becomes the point index
				// plus uiDec plus one, the width the number needs. Without decimals, ui is the
				// point index, the width of the integer part: "123.45" gives 3.
				if (uiDec > 0)
				{
                    uiLenDec--;
                    var sb = new StringBuilder(cNum);
                    sb[(int)uiLenDec] = '.';
					uiLenDec = uiLenDec + uiDec;
					while (uiLenDec > ui)
					{
						if (ui < sb.Length)
							sb[(int)ui] = '0';
						else
							sb.Append('0');
						++ui;
					}
                    cNum = sb.ToString();
					uiLenDec = uiLenDec+1;     // Include the decimal
				}
				else
				{
					// Push back by one
					uiLenDec = uiLenDec - 1;       // Integer value
				}
				ui = uiLenDec;
			}

			// Format left part
			if (ui > uiLen)
				cNumDec = new String('*',(System.Int32)uiLen);
			else
			{			
				uiLenDec	= (UInt32) (cNum.IndexOf('.')+1);
				cNum = FormatFixedNumber(cNum,uiLen, uiDec_user);

				// If FormatFixedNumber moved the point further left than it was in the raw string,
				// digits were lost, so asterisks are returned instead.
				if ((UInt32) (cNum.IndexOf('.')+1) < uiLenDec)
					cNumDec = new String('*',(System.Int32)uiLen);
				else
				{
					// Take care of SET SCIENCE
					if (State.Science)
						cNum = __FixScience(cNum, iStateDigits);
					else if ((State.DecimalSep != (System.UInt32) '.') && (cNum.IndexOf('.') > -1))
						cNum = cNum.Replace('.',(Char)State.DecimalSep);
					cNumDec = cNum;
				}
			}
			return cNumDec;
		}
		/// <summary>
		/// The default error block is created on first use and kept in CurrentErrorBlock for later
		/// calls.
		/// </summary>
		[Obsolete("'ErrorBlock()' is not supported")]
		public static Codeblock ErrorBlock()
		{
			if (CurrentErrorBlock == null) 
				CurrentErrorBlock = new Codeblocks.DefErrorBlock(); 
			return CurrentErrorBlock; 
		}
		[Obsolete("'ErrorBlock()' is not supported")]
		public static Codeblock ErrorBlock(Codeblock cbNew)
		{
			Codeblock cbOld;
			// The old block is fetched through the getter, so a default is created before it is
			// replaced and returned.
			cbOld = ErrorBlock();
			CurrentErrorBlock = cbNew;
			return cbOld;
		}
		public static System.String GetNatDll()
		{
            return State.NationDLL;
		}
		public static __VOFloat SetFloatDelta()
		{
			return (__VOFloat)State.FloatDelta;
		}
		public static __VOFloat SetFloatDelta(__VOFloat n)
		{
			// The previous delta is returned so the caller can restore it later.
			var ret = (__VOFloat)State.FloatDelta;
			State.FloatDelta = (double)n; 
			return ret;
		}
		[Obsolete("'SetMaxDynSpace()' is not supported and has no effect", false)]
		public static System.UInt32 SetMaxDynSpace(System.UInt32  dwBytes)
		{
			return 0;
		}
		#endregion
	}
}
