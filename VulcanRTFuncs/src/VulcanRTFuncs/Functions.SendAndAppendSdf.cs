using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Reflection;
using System.Reflection.Emit;
using System.Windows.Forms;
using Vulcan;
using Vulcan.RDD;
using Error = Vulcan.Error;
using Vulcan.Internal;
using DefaultParameterValueAttribute = Vulcan.Internal.DefaultParameterValueAttribute;

namespace VulcanRTFuncs
{
	public sealed partial class Functions
	{
		internal static string ParsePicture(string cPicture, ref TransformFunc nPicFunc)
		{
			char RetChar;
			int nLen, i;
			string cRemainder = "";

			cRemainder = "";
			nLen = cPicture.Length;
			nPicFunc = TransformFunc.None;
			if (nLen > 1 && cPicture[0] == '@')   // '@'
			{
				for (i = 1; i <= (nLen - 1); i += 1)
				{
					RetChar = cPicture[i];
					// following alphabetic char is set syntax
					if (Char.IsWhiteSpace(RetChar))
					{
						//found blank
						if (i + 1 < nLen)   // i + 1 <= nLen - 1
						{
							cRemainder = cPicture.Substring(i + 1);
						}
						break;
					}
					else
					{
						if (RetChar == 'B' || RetChar == 'b')
						{
							nPicFunc |= TransformFunc.Left;  //'B'  'b'
						}
						else if (RetChar == 'C' || RetChar == 'c')
						{
							nPicFunc |= TransformFunc.Credit;  //'C'   'c'
						}
						else if (RetChar == 'D' || RetChar == 'd')
						{
							nPicFunc |= TransformFunc.Date;  //'D'   'd'
						}
						else if (RetChar == 'E' || RetChar == 'e')
						{
							nPicFunc |= TransformFunc.British;  //'E'   'e'
						}
						else if (RetChar == 'R' || RetChar == 'r')
						{
							nPicFunc |= TransformFunc.NonTemplate;  //'R'   'r'
						}
						else if (RetChar == 'X' || RetChar == 'x')
						{
							nPicFunc |= TransformFunc.Debit;  //'X'    'x'
						}
						else if (RetChar == 'Z' || RetChar == 'z')
						{
							nPicFunc |= TransformFunc.ZeroBlank;  //'Z'    'z'
						}
						else if (RetChar == '(')
						{
							nPicFunc |= TransformFunc.ParenLeft;   //'('
						}
						else if (RetChar == ')')
						{
							nPicFunc |= TransformFunc.ParenRight;     //')'
						}
						else if (RetChar == '!')
						{
							nPicFunc |= TransformFunc.Upper;     //'!'
						}
						else if (RetChar == 'Y' || RetChar == 'y')
						{
							nPicFunc |= TransformFunc.YesNo;       //'Y'        'y'
						}
					}
				}
			}
			else
			{
				cRemainder = cPicture;
			}
			return cRemainder;
		}
		//***************************************************
		//* this is the simple version of AT
		public static uint At(string cSearch, string cTarget)
		{
			uint nRetVal = 0;
			if (!(string.IsNullOrEmpty(cSearch)))
			{
				nRetVal = (uint)(cTarget.IndexOf(cSearch, StringComparison.Ordinal) + 1);
			}
			return nRetVal;
		}

		/// <summary>
		/// Returns the setting in force before the change.
		/// </summary>
		public static uint SetCPU(uint nNewSetting)
		{
			uint nCurrent;
			nCurrent = SetCPU();

			Vulcan.Runtime.State.CPU = nNewSetting;
			return nCurrent;
		}

		public static __Usual IndexOrd()
		{
			__Usual xResult;

			// A NIL result is replaced by 0.
			xResult = DBOrderInfo(6, "", __Usual._NIL);
			Default(ref xResult, 0);
			return xResult;
		}

		/// <summary>
		/// The selected work area is restored in the finally block on every path, including errors.
		/// 1010 is raised when the alias selects no area, and 1009 when the field is not in that
		/// area.
		/// </summary>
		public static __Usual FieldPutAlias(__Symbol symAlias, __Symbol symField, __Usual uValue)
		{
			__Usual RetVal;

			var oldarea = VODBGetSelect();
			try
			{
				var newarea = Select((string)symAlias);
				if (newarea == 0)
				{
					throw Error.VODBError(1, 1010, new __Array(new __Usual[] { symField }));
				}
				VODBSetSelect((int)newarea);
				var nPos = FieldPosSym(symField);
				if (nPos == 0)
				{
					VODBSetSelect((int)oldarea);
					throw Error.VODBError(1, 1009, new __Array(new __Usual[] { symField }));
				}
				RetVal = FieldPut(nPos, uValue);
			}
			finally
			{
				VODBSetSelect((int)oldarea);
			}
			return RetVal;
		}

		public static __Usual IVarPutSelf(object oObject, string sInstanceVar, __Usual uValue)
		{
			if (oObject == null)
			{
				throw Error.NullArgumentError("VULCANRTFUNCS.FUNCTIONS:IVARPUTSELF", nameof(oObject), 1);
			}
			if (string.IsNullOrEmpty(sInstanceVar))
			{
				throw Error.NullArgumentError("VULCANRTFUNCS.FUNCTIONS:IVARPUTSELF", nameof(sInstanceVar), 2);
			}
			return SetInstanceVariable(oObject, sInstanceVar, uValue, true);
		}

		public static __Array AEvalOld(__Array aArray, Codeblock cbBlock)
		{
			__Array RetVal;

			// A null array is returned as null without checking the codeblock.
			if (aArray == null)
			{
				RetVal = aArray;
			}
			else
			{
				if (cbBlock == null)
				{
					throw Error.NullArgumentError("VULCANRTFUNCS.FUNCTIONS:AEVALOLD", nameof(cbBlock), 2);
				}
				RetVal = _AEvalHelper(aArray, cbBlock, 1, aArray.Length, false, true);
			}
			return RetVal;
		}

		/// <summary>
		/// nStart is 1-based, and the count passed is the full array length.
		/// </summary>
		public static __Array AEvalOld(__Array aArray, Codeblock cbBlock, int nStart)
		{
			__Array RetVal;

			if (aArray == null)
			{
				RetVal = aArray;
			}
			else
			{
				if (cbBlock == null)
				{
					throw Error.NullArgumentError("VULCANRTFUNCS.FUNCTIONS:AEVALOLD", nameof(cbBlock), 2);
				}
				RetVal = _AEvalHelper(aArray, cbBlock, nStart, aArray.Length, false, true);
			}
			return RetVal;
		}

		public static __Array AEvalOld(__Array aArray, Codeblock cbBlock, __Usual nStart, __Usual nCount)
		{
			__Array RetVal;

			int nRealStart = 0;
			int nRealCount = 0;
			if (aArray == null)
			{
				RetVal = aArray;
			}
			else
			{
				if (cbBlock == null)
				{
					throw Error.NullArgumentError("VULCANRTFUNCS.FUNCTIONS:AEVALOLD", nameof(cbBlock), 2);
				}
				// NIL or out-of-range start and count values are resolved here before evaluation.
				_xEvalCheckArgs(aArray.Length, nStart, nCount, ref nRealStart, ref nRealCount);
				RetVal = _AEvalHelper(aArray, cbBlock, nRealStart, nRealCount, false, true);
			}
			return RetVal;
		}

		public static __Array AEvalOld(__Array aArray, Codeblock cbBlock, int nStart, int nCount)
		{
			__Array RetVal;

			if (aArray == null)
			{
				RetVal = aArray;
			}
			else
			{
				if (cbBlock == null)
				{
					throw Error.NullArgumentError("VULCANRTFUNCS.FUNCTIONS:AEVALOLD", nameof(cbBlock), 2);
				}
				RetVal = _AEvalHelper(aArray, cbBlock, nStart, nCount, false, true);
			}
			return RetVal;
		}

		// this provides a simple formatting...
		public static string AsString(__Usual u)
		{
			string RetVal;

			string ret_value = "";
			if (u.IsString)
			{
				ret_value = (string)u;
			}
			else if (u.IsNumeric)
			{
				ret_value = NTrim(u);
			}
			else if (u.IsSymbol)
			{
				ret_value = Symbol2String((__Symbol)u);
			}
			else
			{
				ret_value = u.ToString();
			}
			RetVal = ret_value;
			return RetVal;
		}

		[ClipperCallingConvention(new string[] { "cFile", "acFields", "cbForCondition", "cbWhileCondition", "nNext", "nRecord", "lRest" })]
		public static bool DBAppSDF(params __Usual[] a)
		{
			bool RetVal;

			__Usual cFile = a != null && a.Length > 0 ? a[0] : default;
			__Usual acFields = a != null && a.Length > 1 ? a[1] : default;
			__Usual cbForCondition = a != null && a.Length > 2 ? a[2] : default;
			__Usual cbWhileCondition = a != null && a.Length > 3 ? a[3] : default;
			__Usual nNext = a != null && a.Length > 4 ? a[4] : default;
			__Usual nRecord = a != null && a.Length > 5 ? a[5] : default;
			__Usual lRest = a != null && a.Length > 6 ? a[6] : default;
			uint nOldSel;
			uint nExtSel;
			uint nPos;
			__Array oStructure;
			bool result = false;
			__Usual errorBlock;
			bool ansi = SetAnsi();
			// The previous error block is saved and restored after the catch. Errors raised during
			// the export are passed to it once, tagged with DBAPPSDF.
			errorBlock = (__Usual)__ErrorBlockNoWarning(new Codeblocks.BreakBlock());
			try
			{
				Vulcan.Internal.CompilerServices.EnterBeginSequence();
				try
				{
					// The source area is read before DBCreate so it can be passed to DBTrans and
					// selected again afterwards.
					nOldSel = VODBGetSelect();
					// Get DBF structure for use with DBTrans()
					oStructure = __DBFLEDIT(DBStruct(), (__Array)acFields, null);
					if (Empty(oStructure))
					{
						object oBreak = __Usual.ToObject(BuildArgError(5, 2));
						if (!(oBreak is Exception))
						{
							oBreak = new VulcanWrappedException(oBreak);
						}
						throw (Exception)oBreak;
					}
					// Verify file name
					if (Empty(cFile))
					{
						object oBreak = __Usual.ToObject(BuildArgError(7, 1));
						if (!(oBreak is Exception))
						{
							oBreak = new VulcanWrappedException(oBreak);
						}
						throw (Exception)oBreak;
					}
					// add the default extension when none is given
					nPos = At(".", (string)cFile);
					if (Empty(nPos))
					{
						cFile += ".TXT";
					}
					// Create Export Database
					bool lTableAnsi = (bool)DBInfo((int)Vulcan.RDD.DBInfo.DBI_ISANSI);
					DBCreate(cFile, oStructure, "SDF", true, __UniqueAlias((string)cFile), __Usual._NIL, true);
					nExtSel = VODBGetSelect();
					// ANSI mode is switched on only when it was off and DBInfo(25) returns true.
					// The setting read at entry is restored after the catch.
					if (!ansi && lTableAnsi)
					{
						SetAnsi(true);
					}
					// now transfer
					result = DBTrans(nOldSel, oStructure, cbForCondition, cbWhileCondition, nNext, nRecord, lRest);
					// cleanup
					DBCloseArea();
					// done
					VODBSetSelect((int)nOldSel);
				}
				finally
				{
					Vulcan.Internal.CompilerServices.ExitBeginSequence();
				}
			}
			catch (Exception oException)
			{
				// Non-Exception throws arrive wrapped. A VulcanWrappedException carries the value
				// thrown, and any other non-Error exception is wrapped as an Error so FuncSym can
				// be set.
				object oError = oException is RuntimeWrappedException ? ((RuntimeWrappedException)oException).WrappedException : oException;
				if (oError is VulcanWrappedException)
				{
					oError = ((VulcanWrappedException)oError).value;
				}
				else if (!(oError is Error) && oError is Exception)
				{
					oError = Error._WrapRawException((Exception)oError);
				}
				__Usual uError = new __Usual(oError);
				((Error)__Usual.ToObject(uError)).FuncSym = new __Symbol("DBAPPSDF");
				Functions.Eval(errorBlock, uError);
			}
			__ErrorBlockNoWarning((Codeblock)errorBlock);
			SetAnsi(ansi);
			RetVal = result;
			return RetVal;
		}

		/// <summary>
		/// Returns the previous code. NetErr becomes true only for 32 or 33 and is reset to false
		/// for any other code, including 0.
		/// </summary>
		public static uint FError(uint n)
		{
			uint RetVal;

			uint oldstatus = FErrorCode;
			FErrorCode = n;
			// sharing or lock violation
			NetErr(n == 32 || n == 33);
			RetVal = oldstatus;
			return RetVal;
		}

		public static uint FError()
		{
			uint RetVal = FErrorCode;
			return RetVal;
		}

		/// <summary>
		/// Same area handling and error codes as FieldPutAlias, reading instead of writing.
		/// </summary>
		public static __Usual FieldGetAlias(__Symbol symAlias, __Symbol symField)
		{
			__Usual RetVal;

			var oldarea = VODBGetSelect();
			try
			{
				var newarea = Select((string)symAlias);
				if (newarea == 0)
				{
					throw Error.VODBError(1, 1010, new __Array(new __Usual[] { symField }));
				}
				VODBSetSelect((int)newarea);
				var nPos = FieldPosSym(symField);
				if (nPos == 0)
				{
					VODBSetSelect((int)oldarea);
					throw Error.VODBError(1, 1009, new __Array(new __Usual[] { symField }));
				}
				RetVal = FieldGet(nPos);
			}
			finally
			{
				VODBSetSelect((int)oldarea);
			}
			return RetVal;
		}

		public static uint FieldPos(string cFieldName)
		{
			uint nPos = 0;
			// Returns 0 when no work area is selected.
			if (RDDBase.CurrentWorkarea != null)
			{
				RDDBase.CurrentWorkarea.FieldIndex(cFieldName, ref nPos);
			}
			return nPos;
		}

		public static uint FieldPos(string cFieldName, uint workarea)
		{
			uint nPos = 0;
			// Returns 0 when the given area number has no open area.
			var o = RDDBase.GetArea(workarea);
			if (o != null)
			{
				o.FieldIndex(cFieldName, ref nPos);
			}
			return nPos;
		}

#region InList (NIL variation)
		public static bool InList(__Usual u, params __Usual[] args)
		{
			return MatchesAny(u, args, false);
		}
#endregion

		[Obsolete("'IsOldSpaceFloat()' is not supported and always returns FALSE")]
		public static bool IsOldSpaceFloat(__VOFloat f)
		{
			bool RetVal;

			bool lResult = false;
			RetVal = lResult;
			return RetVal;
		}

		public static bool BOF()
		{
			bool RetVal = VODBBof();
			return RetVal;
		}

		public static bool DBCommit()
		{
			bool RetVal = VODBCommit();
			return RetVal;
		}

		[ClipperCallingConvention(new string[] { "sAlias" })]
		public static uint DBSymSelect(params __Usual[] a)
		{
			uint RetVal;

			__Usual sAlias = a != null && a.Length > 0 ? a[0] : default;
			// A missing alias defaults to Alias0Sym().
			Default(ref sAlias, Alias0Sym());
			RetVal = VODBSymSelect((__Symbol)sAlias);
			return RetVal;
		}

		public static __Array DBStruct()
		{
			__Array RetVal;

			__Usual uInfo = default;
			if (!(Used()))
			{
				throw Error.VODBError(35, 1050, "DBSTRUCT");
			}
			__Array aRetVal;

			var nFields = FCount();
			aRetVal = ArrayNew((int)nFields);
			// The count returned here sets the size of every per-field array below.
			if (!VODBFieldInfo((uint)Vulcan.RDD.DBFieldInfo.DBS_PROPERTIES, 1, ref uInfo))
			{
				DoError("DBFIELDINFO");
			}
			uint nColumns = (uint)uInfo;
			// GetStru
			for (uint nField = 1; nField <= nFields; nField += 1)
			{
				var aFieldInfo = ArrayNew((int)nColumns);
				// Info
				for (uint nColumn = 1; nColumn <= nColumns; nColumn += 1)
				{
					if (!VODBFieldInfo(nColumn, nField, ref uInfo))
					{
						DoError("DBFIELDINFO");
					}
					// store in field array
					aFieldInfo.__SetElement(uInfo, (int)(nColumn - 1));
				}
				aRetVal.__SetElement(aFieldInfo, (int)(nField - 1));
			}
			RetVal = aRetVal;
			return RetVal;
		}
#region Functions introduced in later VO versions
		public static uint MBAt3(string cSearch, string cTarget, uint nOffset)
		{
			uint RetVal = At3(cSearch, cTarget, nOffset);
			return RetVal;
		}

		public static ushort HiWord(uint dwValue)
		{
			ushort RetVal;

			// Keeps the upper 16 bits, so 0x12345678 gives 0x1234.
			ushort wHi = (ushort)(dwValue >> 16);
			RetVal = wHi;
			return RetVal;
		}
#endregion

#region SEND helper functions
		internal static bool SendHelper(object oObject, string cName, __Usual[] args, ref __Usual retval)
		{
			List<IntPtr> aPszMemory = new List<IntPtr>();
			__SendMethodInfo xCachedMethodInfo = default;
			MethodInfo oMethodInfo = null;
			ParameterInfo[] oParameters = null;
			int nParameterCount;
			object[] oArguments = null;
			//
			bool lClipper = false;
			//
			try // access to aPszMemory
			{
				// The cache is created once under this lock. State 2 means creation is still
				// running on this thread (the monitor is re-entrant), so re-entry throws instead
				// of using a half-built cache. The finally block always leaves State at 1, even
				// when creation failed.
				System.Threading.Monitor.Enter(SendMethodCacheInitFlag);
				try
				{
					if (SendMethodCacheInitFlag.State == 0)
					{
						SendMethodCacheInitFlag.State = 2;
						SendMethodCache = new Hashtable();
					}
					else if (SendMethodCacheInitFlag.State == 2)
					{
						throw new StaticLocalInitException();
					}
				}
				finally
				{
					StaticLocalInitFlag temp = SendMethodCacheInitFlag;
					temp.State = 1;
					System.Threading.Monitor.Exit(temp);
				}
				if (oObject == null)
				{
					throw Error.NullArgumentError("VULCANRTFUNCS.FUNCTIONS:$LATEBINDING$__SENDHELPER", nameof(oObject), 1);
				}
				Type xType = oObject.GetType();
				var lEXSendCompatible = LbOptimizationsEnabled;
				try
				{
					// Lookup Method in cache first
					Hashtable oClassSendCache = (Hashtable)SendMethodCache[xType];
					// The method lookup ignores case, but the cache key is cName exactly as given.
					// "Foo" and "FOO" therefore get separate entries that point to the same
					// method.
					if (oClassSendCache != null && oClassSendCache.ContainsKey(cName))
					{
						xCachedMethodInfo = (__SendMethodInfo)oClassSendCache[cName];
						oMethodInfo = xCachedMethodInfo.oMethodInfo;
						lClipper = xCachedMethodInfo.lClipper;
					}
					if (oMethodInfo == null)
					{
						// If not cached, find it and cache it
						oMethodInfo = xType.GetMethod(cName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
						if (oMethodInfo != null)
						{
							oParameters = oMethodInfo.GetParameters();
							nParameterCount = oParameters.Length;
							// A method counts as Clipper style when its single parameter carries
							// ClipperCallingConvention, or when it is exactly "Eval" taking params
							// __Usual[]. Clipper methods later get the whole argument array as one
							// value.
							if (nParameterCount == 1 && (oMethodInfo.IsDefined(typeof(
								Vulcan.Internal.ClipperCallingConventionAttribute)
								, false) || (oParameters[0].ParameterType == typeof(__Usual[])
								&& oParameters[0].GetCustomAttributes(typeof(ParamArrayAttribute),
								false).Length > 0 && oMethodInfo.Name == "Eval")))
							{
								lClipper = true;
							}
							else
							{
								lClipper = false;
							}
							if (oClassSendCache == null)
							{
								oClassSendCache = new Hashtable();
								try
								{
									// Add throws when another caller stored the same type first.
									// The entry already stored is kept and this one is dropped.
									lock (SendMethodCache) SendMethodCache.Add(xType, oClassSendCache);
								}
								catch
								{
								}
							}
							xCachedMethodInfo = new __SendMethodInfo(oMethodInfo, lClipper);
							if (lEXSendCompatible)
							{
								// Delegate supported for method calls returning a __Usual
								// and taking max 1 parameter of __Usual. Otherwise dynamic
								// method call via MethodInfo
								// Has the Method the ClipperCallingConvention or no parameters

								if ((lClipper && !oMethodInfo.ReturnType.IsPointer) ||
									(oMethodInfo.GetParameters().Length == 0 && oMethodInfo.ReturnType == typeof(__Usual)))
								{
									Type typeUsual = typeof(__Usual);
									ConstructorInfo xConvConstructor = typeUsual.GetConstructor(new Type[] { typeof(object), typeof(Type) });
									DynamicMethod xSendHelperDelegate;
									if (lClipper)
									{
										xSendHelperDelegate = new DynamicMethod("__LateBoundCall_" + xType.Name + ":" + cName + "()", typeof(__Usual),
											new Type[] { typeof(object), typeof(__Usual[]), typeof(Type) }, xType.IsNotPublic ? xType.Module : typeof(__Usual).Module);
									}
									else
									{
										// The non-Clipper delegate takes only the target. That
										// works because it is built only for methods returning
										// __Usual, so the Ldarg_2 conversion path below is never
										// emitted for it.
										xSendHelperDelegate = new DynamicMethod("__LateBoundCall_" + xType.Name + ":" + cName + "()", typeof(__Usual),
											new Type[] { typeof(object) }, xType.IsNotPublic ? xType.Module : typeof(__Usual).Module);
									}
									ILGenerator xIL = xSendHelperDelegate.GetILGenerator();
									// Load the target object (first argument) on stack:
									// ldarg.0 1st parameter: target object
									xIL.Emit(OpCodes.Ldarg_0);
									if (lClipper)
									{
										// ldarg.1 2nd parameter:	array of parameters
										xIL.Emit(OpCodes.Ldarg_1);
									}
									// Call target Method
									xIL.Emit(OpCodes.Call, oMethodInfo);
									// Method Return Type
									// void, package as NIL
									if (oMethodInfo.ReturnType == typeof(void)) // Convert to NIL
									{
										// A void method gives NIL to its caller, so the delegate
										// always returns a __Usual.
										xIL.Emit(OpCodes.Ldsfld, typeof(__Usual).GetField("_NIL", BindingFlags.Static | BindingFlags.Public));
									}
									else if (oMethodInfo.ReturnType != typeof(__Usual))
									{
										// Box parameter if necessary into an object
										if (oMethodInfo.ReturnType.IsValueType)
										{
											xIL.Emit(OpCodes.Box, oMethodInfo.ReturnType);
										}
										// Load the type of the parameter on stack
										// ldarg.2 3rd parameter: type of the returned value
										xIL.Emit(OpCodes.Ldarg_2);
										// now generate the call to the constructor
										xIL.Emit(OpCodes.Newobj, xConvConstructor);
									}
									xIL.Emit(OpCodes.Ret);
									if (lClipper)
									{
										xCachedMethodInfo.oDelegate = xSendHelperDelegate.CreateDelegate(typeof(__SendClipConvDelegate));
									}
									else
									{
										xCachedMethodInfo.oDelegate = xSendHelperDelegate.CreateDelegate(typeof(__SendAsUsualDelegate));
									}
								}
							}
							try
							{
								// As above, a duplicate name from a concurrent caller is ignored; the
								// lock keeps two callers from writing the table at once.
								lock (oClassSendCache) oClassSendCache.Add(cName, xCachedMethodInfo);
							}
							catch
							{
							}
						}
					} // not in cache
					else
					{
						// Already got method; the parameters are only needed when no cached delegate is called
						if (!(xCachedMethodInfo.oDelegate != null && lEXSendCompatible))
						{
							// On a cache hit the parameters are needed only for the Invoke path
							// below.
							oParameters = oMethodInfo.GetParameters();
						}
					}
				}
				catch (System.Reflection.AmbiguousMatchException)
				{
					// Several public instance methods share this name regardless of case.
					throw Error.VOError(56, "Send", nameof(cName), 2, new __Array(new __Usual[] { cName }));
				}
				// DynamicMethod for known method found... speed optimized, no code dup below
				if (oMethodInfo != null)
				{
					if (xCachedMethodInfo.oDelegate != null && lEXSendCompatible)
					{
						// Delegate Call
						if (lClipper)
						{
							retval = ((__SendClipConvDelegate)xCachedMethodInfo.oDelegate)(oObject, args, oMethodInfo.ReturnType);
						}
						else
						{
							retval = ((__SendAsUsualDelegate)xCachedMethodInfo.oDelegate)(oObject);
						}
						return true; // don't fall through to code dup below
					}
					else
					{
						var parameters = oParameters.Length;
						var arguments = args.Length;
						// i walks the declared parameters and j walks the supplied arguments, both
						// 1-based. j can move ahead of i when a params array takes up the rest.
						// Arguments beyond the parameter count are ignored.
						int i = 1, j = 1;
						if (lClipper)
						{
							// Clipper methods receive the caller's array unchanged as their only
							// argument.
							object[] aClipperArgs = new object[1];
							aClipperArgs[0] = args;
							oArguments = aClipperArgs;
						}
						else if (parameters > 0)
						{
							oArguments = new object[parameters];
							while (i <= parameters)
							{
								ParameterInfo oParams = oParameters[i - 1];
								if (i <= arguments)
								{
									if (oParams.ParameterType == typeof(__Usual))
									{
										// Type is __Usual. Pass it as is without conversion
										oArguments[i - 1] = args[j++ - 1];
									}
									else if (oParams.ParameterType.IsAssignableFrom(args[j - 1].SystemType) || args[j - 1] == new __Usual((object)null))
									{
										// Object is assignable to the parameter type. Unwrap it from a __Usual and pass directly
										oArguments[i - 1] = __Usual.ToObject(args[j++ - 1]);
									}
									else
									{
										// Not __Usual and not __Object... so unwrap __Usual and convert it to the required .NET type
										// handle .NET params[] syntax for Variadic args
										// If ParameterType is an Array Type and last parameters, allow multiple arguments, which will
										// be stored in an instance of the array. If the real parameters are missing, pass an empty
										// array
										var paramArray = oParams.GetCustomAttributes(typeof(ParamArrayAttribute), false);
										// A params parameter is reached here only when the current
										// argument does not match directly. It then takes every
										// remaining argument. With 5 arguments and j = 3, the
										// array holds 3 elements.
										if (paramArray.Length > 0)
										{
											// Type doesn't match argument type, but last parameter in method

											// This also handles the __Usual[] attribute::params type.
											// The current version of the Compiler does not support the
											// formal parameter list of:
											// METHOD foo( p PARAMS __Usual[])
											// that has to be declared as
											// METHOD foo( p PARAMS OBJECT[])

											// Store value(s) in asArgs
											//
											var arrayTypeForParams = oParams.ParameterType.GetElementType();
											//
											var paramsArray = System.Array.CreateInstance(arrayTypeForParams, arguments - j + 1);
											var nFirst = j;
											// now add the items to it
											while (j <= arguments)
											{
												if (arrayTypeForParams.IsAssignableFrom(args[j - 1].SystemType))
												{
													// wrapped in a usual, but can be used directly in the call
													paramsArray.SetValue(__Usual.ToObject(args[j - 1]), j - nFirst);
												}
												else
												{
													// conversion needed
													try
													{
														// some additional special handling for VO weirdness
														if (arrayTypeForParams == typeof(__VOFloat))
                                                        {
                                                            paramsArray.SetValue((__VOFloat)args[j - 1], j - nFirst);
                                                        }
                                                        else
                                                            paramsArray.SetValue(Convert.ChangeType(args[j - 1], arrayTypeForParams), j - nFirst);
													}
													catch (InvalidCastException)
													{
														// When no conversion exists, the raw unwrapped value
														// is stored and the call decides.
														paramsArray.SetValue(__Usual.ToObject(args[j - 1]), j - nFirst);
													}
												}
												j++;
											}
											oArguments[i - 1] = paramsArray;
									   }
										else
										{
											// Arg types don't match
											// VO allowed various types to be passed for arguments
											// of types XSN (e.g. PUBLIC METHOD GetTop( lPrintable := FALSE AS LOGIC), e.g.
											// 'O:GetTop(#blabla') - VO allowed implicit conversion of Syms into Logic values.

											// __Usual to target type #
											try
											{
                                                if (oParams.ParameterType == typeof(__VOFloat))
                                                {
                                                    oArguments[i - 1] = (__VOFloat)args[j - 1];
                                                }
                                                else
                                                    oArguments[i - 1] = Convert.ChangeType(args[j - 1], oParams.ParameterType);
											}
											catch (InvalidCastException)
											{
												// When no conversion exists, the raw unwrapped value
												// is passed. Invoke then raises any type mismatch.
												oArguments[i - 1] = __Usual.ToObject(args[j - 1]);
											}
											j += 1;
										}
									}
								}
								else
								{
									// Parameters with no matching argument are filled in this
									// order: the .NET default, then the DefaultParameterValue
									// attribute, then an empty params array, then NIL for __Usual.
									// If none applies, error 57 is raised with the parameter
									// position.
									if (oParams.DefaultValue != System.DBNull.Value)
									{
										// .NET conventions handling of optional Parameters
										// With VO Dialect, VO didn't allow to create optional parameters of Object type
										oArguments[i - 1] = oParams.DefaultValue;
									}
									else
									{
										// VO and Vulcan.NET Dialect delcare optional
										// parameters with the DefaultParameterValueAttribute of the Compiler
										var defaultValues = oParams.GetCustomAttributes(typeof(DefaultParameterValueAttribute), false);
										if (defaultValues.Length > 0)
										{
											switch (((DefaultParameterValueAttribute)defaultValues[0]).Flag)
											{
												case 0:
													// literal value
													oArguments[i - 1] = ((DefaultParameterValueAttribute)defaultValues[0]).Value;
													break;
												case 1:
													// NIL
													oArguments[i - 1] = __Usual._NIL;
													break;
												case 2:
													// date stored as ticks
													oArguments[i - 1] = (__VODate)new DateTime((long)((DefaultParameterValueAttribute)defaultValues[0]).Value);
													break;
												case 3:
													// symbol
													oArguments[i - 1] = String2Symbol((string)((DefaultParameterValueAttribute)defaultValues[0]).Value);
													break;
												case 4:
													// psz
													oArguments[i - 1] = new PszString(Vulcan.Internal.CompilerServices.String2Psz((string)((DefaultParameterValueAttribute)defaultValues[0]).Value, aPszMemory));
													break;
												default:
													break;
											}
										}
										else
										{
											// Must be an empty __ARRAY or __USUAL..
											var paramArray = oParams.GetCustomAttributes(typeof(ParamArrayAttribute), false);
											if (paramArray.Length > 0)
											{
												// Type doesn't match argument type, but last parameter in method
												// This also handles the __Usual[] attribute::params type.
												// The current version of the Compiler does not support the
												// formal parameter list of:
												// METHOD foo( p PARAMS __Usual[])
												// that has to be declared as
												// METHOD foo( p PARAMS OBJECT[])
												// Store value(s) in asArgs
												oArguments[i - 1] = System.Array.CreateInstance(oParams.ParameterType.GetElementType(), 0);
											}
											else if (oParams.ParameterType == typeof(__Usual))
											{
												// Type is __Usual. So pass NIL. This can only happen when passing UOBJECTs
												oArguments[i - 1] = __Usual._NIL;
											}
											else
											{
												throw Error.VOError(57, "Send", oParams.Name, (uint)i, new __Array(new __Usual[0]));
											}
										}
									}
								}
								i += 1;
							}
						}
						//
						// oMethodInfo is still valid (not null) and we also can call with
						// respect to the mehhod signature (NOT EX compatible compile)
						retval = new __Usual(oMethodInfo.Invoke(oObject, oArguments), oMethodInfo.ReturnType);
					}
				}
				// False means no public instance method by this name exists. retval is left
				// untouched in that case.
				return oMethodInfo != null;
			}
			finally
			{
				// release allocated Psz memory
				Vulcan.Internal.CompilerServices.String2PszRelease(aPszMemory);
			}
		}

		#endregion

		internal static string __StrZero(string sNumber)
		{
			string RetVal;

			// We need to transform a string like "  +000.12" into "00000.12"
			// The standard FormatMask cannot do that. When used when evaluating STRZERO(), results in "+00000.12"

			if (!string.IsNullOrEmpty(sNumber) && sNumber[0] == ' ')
			{
				var sb = new System.Text.StringBuilder(sNumber);
				var len = sNumber.Length;
				for (int i = 0; i < len; i++)
				{
					if (sb[i] == '+')
					{
						sb[0] = '+';
						sb[i] = '0';
					}
					else if (sb[i] == '-')
					{
						sb[0] = '-';
						sb[i] = '0';
					}
					else if (sb[i] == ' ')
					{
						sb[i] = '0';
					}
					else
					{
						break;
					}
				}
				sNumber = sb.ToString();
			}
			RetVal = sNumber;
			return RetVal;
		}

		public static string ElapTime(string cStart, string cEnd)
		{
			string RetVal;

			// A negative difference is taken as crossing midnight. A difference of -3600 becomes
			// 82800 seconds, which formats as "23:00:00".
			var seconds = (int)(Secs(cEnd) - Secs(cStart));
			if (seconds < 0)
			{
				seconds += 24 * 60 * 60; // add one day
			}
			// calculate an elapsed time
			TimeSpan t = new TimeSpan(0, 0, seconds);
			RetVal = t.ToString();
			return RetVal;
		}

		public static __Array ASend(__Array a, string cName, params __Usual[] args)
		{
			__Array RetVal;

			// Each element is sent the message in order and the same array is returned. A null
			// array or empty name does nothing.
			if (a != null && !string.IsNullOrEmpty(cName))
			{
				var nCount = a.Count;
				for (int i = 1; i <= nCount; i += 1)
				{
					__Send(__Usual.ToObject(a.__GetElement(i - 1)), cName, args);
				}
			}
			RetVal = a;
			return RetVal;
		}

		/// <summary>
		/// Reads nLen decimal digits starting at the 0-based index nStart. ("12345", 1, 3) gives
		/// 234. An empty string or any non-digit gives -1, and nLen 0 gives 0.
		/// </summary>
		internal static int GetNumber(string cDate, int nStart, int nLen)
		{
			int RetVal;

			var nVal = 0;
			if (cDate.Length == 0)
			{
				RetVal = -1;
			}
			else
			{
				while (nLen > 0)
				{
					var nDigit = cDate[nStart];
					if (nDigit >= '0' && nDigit <= '9')
					{
						nVal = nVal * 10 + ((int)nDigit - '0');
					}
					else
					{
						nVal = -1;
						break;
					}
					nLen -= 1;
					nStart += 1;
				}
				RetVal = nVal;
			}
			return RetVal;
		}

		public static __Array OOPTreeClass(string c)
		{
			__Array RetVal;

			__Array aRetVal = default;
			// Returns null when no class of that name is found.
			Type tClass = __FindClass(c);
			if (tClass != null)
			{
				aRetVal = DescribeType(tClass);
			}
			RetVal = aRetVal;
			return RetVal;
		}

		// OOPHelpers
		public static string ClassName(object o)
		{
			string RetVal;

			string sRetVal;
			// A null object gives "". Otherwise the result is the short type name in upper case,
			// without the namespace.
			if (o == null)
			{
				sRetVal = "";
			}
			else
			{
				sRetVal = o.GetType().Name.ToUpperInvariant();
			}
			RetVal = sRetVal;
			return RetVal;
		}

#region xBaseToNet
		public static PszString String2Psz(string s)
		{
			PszString RetVal = new PszString(s);
			return RetVal;
		}
#endregion
	}
}
