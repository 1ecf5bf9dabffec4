/*
 * Holds runtime helpers for workareas and the tables open in them, numeric rounding, arrays, time
 * strings, stack-frame names and debug output. DBTotal and DBSort share a pattern: they build a
 * structure array from the current area's fields, create a destination table, fill it from the
 * source, close it and reselect the source area. Both swap in a break block as error handler and
 * run inside a begin-sequence. On any exception they unwrap it to a Vulcan error, free their
 * field-name buffers, close the destination, tag the error with the function name and pass it to
 * the previous handler, which they restore before returning.
 */
namespace VulcanRTFuncs
{
	public sealed partial class Functions
	{
		/// <summary>
		/// Returns 0 when no table is open in the current area, so the driver is asked for its
		/// order count only when one is.
		/// </summary>
		static public uint IndexCount() {
			uint Result = 0;
			if ( Used() ) {
				Result = (uint) DBOrderInfo((int)Vulcan.RDD.DBOrderInfo.ORDERCOUNT);
			}
			return Result;
		}

		/// <summary>
		/// Positive iDecimals rounds to that many places, with midpoints away from zero and the
		/// count capped at 15; zero or negative rounds to tens, hundreds and so on. For example,
		/// Round(1250, -2) divides by 100 to 12.5, rounds to 13 and multiplies back to 1300, which
		/// fits Int32 and is returned as an integer.
		/// </summary>
		static public Vulcan.__Usual Round(Vulcan.__Usual nNumber, int iDecimals) {
			if ( !(nNumber.IsNumeric) ) {
				throw Vulcan.Error.ArgumentError("VULCANRTFUNCS.FUNCTIONS:ROUND", nameof(nNumber), 1u, SR.GetString("ArgNotNumeric"), new Vulcan.__Array(new Vulcan.__Usual[] { nNumber }));
			}
			Vulcan.__Usual Result;
			// An integer input with positive decimals can't change, so it stays an integer; the
			// zero or negative branch replaces this with a range check on the result.
			bool lConvToUsual = nNumber.IsInteger;
			var rNumber = (double) nNumber;
			if ( iDecimals > 0 ) {
				if ( iDecimals > 15 ) {
					iDecimals = 15;
				}
				rNumber = System.Math.Round(rNumber, iDecimals, System.MidpointRounding.AwayFromZero);
			} else {
				// The count is made positive so that 10^n scales the value down before rounding
				// and back up after.
				iDecimals = -iDecimals;
				if ( iDecimals > 15 ) {
					iDecimals = 15;
				}
				rNumber = rNumber / System.Math.Pow(10, iDecimals);
				rNumber = System.Math.Round(rNumber, 0, System.MidpointRounding.AwayFromZero);
				rNumber = rNumber * System.Math.Pow(10, iDecimals);
				// The value is now integral, but it is returned as an integer only inside the
				// Int32 range; outside it stays a float with 0 decimals.
				if ( rNumber < 0 ) {
					lConvToUsual = rNumber >= System.Int32.MinValue;
				} else {
					lConvToUsual = rNumber <= System.Int32.MaxValue;
				}
				iDecimals = 0;
			}
			if ( lConvToUsual ) {
				iDecimals = 0;
			}
			// Otherwise a float input such as 1.2345 with 2 decimals returns 1.23 as a float that
			// carries 2 decimals.
			if ( (iDecimals == 0) && lConvToUsual ) {
				Result = (int)rNumber;
			} else {
				Vulcan.__VOFloat vofResult = (Vulcan.__VOFloat) rNumber;
				vofResult.Decimals = iDecimals;
				Result = vofResult;
			}
			return Result;
		}

		/// <summary>
		/// Selects a workarea from the one optional argument and returns the number from the select
		/// call. NIL only reports the current area. A symbol selects by alias. A one-character
		/// string is a digit, or a letter A to J that maps to areas 1 to 10 (for example, "c" is
		/// upper-cased to code 67, and 67 - 64 gives 3). Any other string is used as an alias
		/// symbol. Other types are cast to an area number.
		/// </summary>
		[Vulcan.Internal.ClipperCallingConvention(new string[] { "xValue" })]
		static internal uint SelectArea(params Vulcan.__Usual[] args) {
			Vulcan.__Usual nWorkArea = default;
			if ( (args != null) && (args.Length > 0) ) {
				nWorkArea = args[0];
			}
			uint Result;
			if ( IsNil(nWorkArea) ) {
				Result = VODBGetSelect();
			} else {
				uint rddID;
				uint uiType = UsualType(nWorkArea);

				if ( uiType == (uint) Vulcan.__UsualType.Symbol ) {
					rddID = VODBSymSelect((Vulcan.__Symbol) nWorkArea);
				} else if ( uiType == (uint) Vulcan.__UsualType.String ) {
					rddID = 0;
					if ( ((string) nWorkArea).Length == 1 ) {
						rddID = (uint) Val((string) nWorkArea);
						uint ch = (uint) AscA(Upper((string) nWorkArea));
						if ( (ch > 64) && (ch < 75) ) {
							rddID = ch - 64;
						}
					}
					// "0" parses to 0 as well, so it is selected by number here instead of being
					// looked up as an alias named "0".
					if ((rddID != 0) || ( (Vulcan.__Usual) "0" == nWorkArea)) {
						rddID = VODBSetSelect((int) rddID);
					} else {
						rddID = VODBSymSelect((Vulcan.__Symbol) (string) nWorkArea);
					}
				} else {
					rddID = VODBSetSelect((int) nWorkArea);
				}
				Result = rddID;
			}
			return Result;
		}

		/// <summary>
		/// The obsolete attribute with true makes any call a compile error; the body only returns
		/// NIL.
		/// </summary>
		[System.Obsolete("'VarGet()' is not supported", true)]
		static public Vulcan.__Usual VarGet(string cVar) {
			Vulcan.__Usual Result = Vulcan.__Usual._NIL;
			return Result;
		}

		/// <summary>
		/// Adds u once for each count from 1 to nSize, so nSize of 0 gives an array with nothing
		/// added.
		/// </summary>
		static public Vulcan.__Array AReplicate(Vulcan.__Usual u, uint nSize) {
			Vulcan.__Array aRet = new Vulcan.__Array((int)nSize);
			for ( uint i = 1 ; i <= nSize ; i++ ) {
				aRet.Add(u);
			}
			return aRet;
		}

		static public string Time() {
			string Result;
			var dateTime = System.DateTime.Now;
			Result = _TimeString(dateTime.Hour, dateTime.Minute, dateTime.Second, (bool) SetAMPM(), GetAMExt(), GetPMExt());
			return Result;
		}

		/// <summary>
		/// The pack runs under a lock on the area object, so other code that locks the same object
		/// can't run alongside it; with no area returned, the result stays false.
		/// </summary>
		static public bool VODBPack() {
			bool lRet = default;
			Vulcan.RDD.RDDBase rddArea = CurrentWorkareaOrFail("VULCANRTFUNCS.FUNCTIONS:VODBPACK");
			if ( (rddArea != null) ) {
				lock ( rddArea ) {
					lRet = rddArea.Pack();
				}
			}
			return lRet;
		}
		static public string DBF() {
			string Result = Alias0();
			return Result;
		}
		/// <summary>
		/// Writes one record to the new table cFile for each run of consecutive source records
		/// whose bKey values are equal, with the listed aFields summed over the records that pass
		/// the For block. Arguments are positional and missing trailing ones stay NIL. Returns the
		/// result of the last record transfer, or false after an error.
		/// </summary>
		[Vulcan.Internal.ClipperCallingConvention(new string[] { "cFile", "bKey", "aFields", "uCobFor", "uCobWhile", "nNext", "nRec", "lRest", "xDriver" })]
		static public bool DBTotal(params Vulcan.__Usual[] __clipargs) {
			Vulcan.__Usual cFile = default;
			Vulcan.__Usual bKey = default;
			Vulcan.__Usual aFields = default;
			Vulcan.__Usual uCobFor = default;
			Vulcan.__Usual uCobWhile = default;
			Vulcan.__Usual nNext = default;
			Vulcan.__Usual nRec = default;
			Vulcan.__Usual lRest = default;
			Vulcan.__Usual xDriver = default;
			if ( (__clipargs != null) ) {
				if ( (__clipargs.Length > 0) ) {
					cFile = __clipargs[0];
					if ( (__clipargs.Length > 1) ) {
						bKey = __clipargs[1];
						if ( (__clipargs.Length > 2) ) {
							aFields = __clipargs[2];
							if ( (__clipargs.Length > 3) ) {
								uCobFor = __clipargs[3];
								if ( (__clipargs.Length > 4) ) {
									uCobWhile = __clipargs[4];
									if ( (__clipargs.Length > 5) ) {
										nNext = __clipargs[5];
										if ( (__clipargs.Length > 6) ) {
											nRec = __clipargs[6];
											if ( (__clipargs.Length > 7) ) {
												lRest = __clipargs[7];
												if ( (__clipargs.Length > 8) ) {
													xDriver = __clipargs[8];
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
			// A given While block forces REST, so the scan starts at the current record instead of
			// going to the top.
			if ( IsNil(uCobWhile) ) {
				uCobWhile = (Vulcan.Codeblock) new Codeblocks.TrueBlock();
			} else {
				lRest = true;
			}
			if ( IsNil(uCobFor) ) {
				uCobFor = (Vulcan.Codeblock) new Codeblocks.TrueBlock();
			}
			if ( IsNil(lRest) ) {
				lRest = false;
			}
			// A record number means only that one record is totalled. A Next count also implies
			// REST. With neither, nNext is -1, and since the decrement never reaches 0 from
			// there, it acts as no limit.
			if ( !(IsNil(nRec)) ) {
				DBGoTo(nRec);
				nNext = 1;
			} else {
				if ( IsNil(nNext) ) {
					nNext = -1;
				} else {
					lRest = true;
				}
				// Without REST, Next or a record number, the whole table is scanned from the first
				// record.
				if ( !(lRest) ) {
					DBGoTop();
				}
			}

			Vulcan.__Array aColValues;
			uint i, iLen;
			//---------------------------------------------------
			//  Phase 1 -- Set up
			Vulcan._FIELDNAMES allocFieldNames = default;
			bool lRetVal = default;
			uint savWorkArea = 0;
			uint destWorkArea = 0;
			Vulcan.__Usual oErr;
			var aFieldPos = new Vulcan.__Array(new Vulcan.__Usual[] { } );
			// Source positions of the fields to sum are found by trimmed name before any workarea
			// changes.
			iLen = Len(aFields);
			for(i = 1 ; i <= iLen ; i++) {
				AAdd(aFieldPos, FieldPos(AllTrim((string)((Vulcan.__Array)aFields).__GetElement((int) i - 1))));
			}
			// One running sum per field to sum, in the same order as aFieldPos.
			var aColSaved = ArrayNew((int) iLen);
			// The previous error block is kept so it can receive any caught error and be restored
			// before returning.
			var cbOldErrorBlock = __ErrorBlockNoWarning(new Codeblocks.BreakBlock());
			try {
				Vulcan.Internal.CompilerServices.EnterBeginSequence();
				try {
					// Check if Used() = FALSE and raise flag if true
					if ( !Used() ) {
						object oBreak = Vulcan.__Usual.ToObject(BuildDbCommandError());
						if ( !(oBreak is System.Exception) ) {
							oBreak = new Vulcan.Internal.VulcanWrappedException(oBreak);
						}
						throw (System.Exception) oBreak;
					}

					aColValues = DBStruct();
					// remember the current workarea
					savWorkArea = VODBGetSelect();

					// Each field whose DBFieldInfo(2, i) isn't "M" contributes a row of its name
					// and three DBFieldInfo values; fields that fail that test are left out of the
					// new table.
					aColValues = new Vulcan.__Array(new Vulcan.__Usual[] { } );
					iLen = FCount();
					for(i = 1 ; i <= iLen ; i++) {
						if ( Vulcan.__Usual.__InexactNotEquals(DBFieldInfo(2, i), "M") ) {
							AAdd(aColValues, new Vulcan.__Array(new Vulcan.__Usual[] {
								FieldName(i),
								DBFieldInfo(2, i),
								DBFieldInfo(3, i),
								DBFieldInfo(4, i)}));
						}
					}
					// If every field was left out there is no structure to create, so an argument
					// error is raised.
					if ( Empty(aColValues) ) {
						object oBreak = Vulcan.__Usual.ToObject(BuildArgError(5, 3));
						if ( !(oBreak is System.Exception) ) {
							oBreak = new Vulcan.Internal.VulcanWrappedException(oBreak);
						}
						throw (System.Exception) oBreak;
					}

					// This buffer is freed on the normal path and in the catch block.
					allocFieldNames = _allocFieldNames(aColValues);

					if ( IsNil(xDriver) ) {
						xDriver = RDDSetDefault();
					}
					// After these calls, destWorkArea is used as the new table's area and
					// savWorkArea as the source area for the loop.
					DBCreate(cFile, aColValues, xDriver, true);
					VODBSelect(savWorkArea, ref destWorkArea);
					iLen = Len(aFieldPos);

					// One output record is written per run of equal key values. The inner loop
					// advances the source until the end of file, the key changes, the While fails
					// or Next is used up.
					while ( !(EOF()) && (nNext != 0) && (bool) Eval(uCobWhile) ) {
						// changed records whether any record of the group passed the For block; a
						// group with none writes no output record.
						bool changed = false;
						// Sums restart at 0 for each group.
						AFill(aColSaved, 0);
						Vulcan.__Usual uKeyValue = Eval(bKey);
						while ( !(EOF()) && (nNext != 0) && (bool) Eval(uCobWhile) && Vulcan.__Usual.__InexactEquals(uKeyValue, Eval(bKey)) ) {
							if ( (bool) Eval(uCobFor) ) {
								if ( !(changed) ) {
									// Only the first qualifying record of a group is transferred,
									// so the other fields of the output come from that record;
									// later ones only add to the sums.
									lRetVal = VODBTransRec(destWorkArea, allocFieldNames);
									changed = true;
								}
								for(i = 1 ; i <= iLen ; ++i) {
									// For example, two records of a group with amounts 10 and 5
									// leave 15 in that field's slot.
									aColSaved.__SetElement(aColSaved.__GetElement((int) i - 1) + FieldGet((uint) aFieldPos.__GetElement((int) i - 1)), (int) i - 1);
								}
							}
							// Only a record of the group uses up the Next count.
							nNext--;
							DBSkip(1, false);
						}
					// we are on a record with new key value
						if ( changed ) { // some fields added
							// The sums go into the destination's current record, and then the
							// source is selected again so the outer loop keeps reading from it.
							VODBSetSelect((int) destWorkArea);
							for(i = 1 ; i <= iLen ; ++i) {
								FieldPut(aFieldPos.__GetElement((int) i - 1), aColSaved.__GetElement((int) i - 1));
							}
							VODBSetSelect((int) savWorkArea);
						}
					}
					_freeFieldNames(allocFieldNames);

					// close the destination alias
					if ( destWorkArea != 0 ) {
						VODBSetSelect((int) destWorkArea);
						VODBCloseArea();
					}
					VODBSetSelect((int) savWorkArea);
					//===========  End Total  =============================
				} finally {
					Vulcan.Internal.CompilerServices.ExitBeginSequence();
				}
			} catch ( System.Exception oException ) {
				// Unwraps a non-exception throw, or a wrapped Vulcan value, and turns a plain .NET
				// exception into a Vulcan error so the handler always gets an error object.
				object oRaised = oException is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException) oException).WrappedException : oException;
				if ( oRaised is Vulcan.Internal.VulcanWrappedException ) {
					oRaised = ((Vulcan.Internal.VulcanWrappedException)oRaised).value;
				} else if ( !(oRaised is Vulcan.Error) && oRaised is System.Exception ) {
					oRaised = Vulcan.Error._WrapRawException((System.Exception)oRaised);
				}
				oErr = new Vulcan.__Usual(oRaised);
				_freeFieldNames(allocFieldNames);
				// As on the normal path, the destination is closed and the source selected again.
				if ( destWorkArea != 0 ) {
					VODBSetSelect((int) destWorkArea);
					VODBCloseArea();
					VODBSetSelect((int) savWorkArea);
				}
				((Vulcan.Error) Vulcan.__Usual.ToObject(oErr)).FuncSym = new Vulcan.__Symbol("DBTOTAL");
				Eval(cbOldErrorBlock, oErr);
				lRetVal = false;
			}
			__ErrorBlockNoWarning(cbOldErrorBlock); // restore original error handler
			return lRetVal;
		} // DBTOTAL()
		static public Vulcan.PszString SysGetAtomName(Vulcan.__Symbol s) {
			Vulcan.PszString Result = s.SysGetAtomName();
			return Result;
		}
		static public string ModuleName(bool lFull) {
			string Result = ExecName(lFull);
			return Result;
		}	//ModuleName
		/// <summary>
		/// Flushes the current area; the result stays false when no area is returned.
		/// </summary>
		static public bool VODBCommit() {
			bool lRet = default;
			Vulcan.RDD.RDDBase rddArea = CurrentWorkareaOrFail("VULCANRTFUNCS.FUNCTIONS:VODBCOMMIT");
			if ( (rddArea != null) ) {
				lRet = rddArea.Flush();
			}
			return lRet;
		} // VODBCommit()
		/// <summary>
		/// When the rebuild fails, the value from DoError becomes the result.
		/// </summary>
		static public bool OrdListRebuild() {
			bool lRet = VODBOrdListRebuild();
			if ( !(lRet) ) {
				lRet = (bool) DoError("ORDLISTREBUILD");
			}
			return lRet;
		}	// OrdListRebuild()

		/// <summary>
		/// n is 1-based; 0 or a position past the end gives "". For example, CharPos("abc", 2)
		/// returns "b".
		/// </summary>
		static public string CharPos(string c, uint n) {
			string cRet = "";
			if ( (n != 0) && (n <= c.Length) ) {
				cRet = c.Substring((int) n - 1, 1);
			}
			return cRet;
		}

		static public string LToC(bool value) {
			string Result = !(value) ? "F" : "T";
			return Result;
		}
		/// <summary>
		/// A null array is returned as is, without checking the block; for any other array the
		/// block is required and every element from 1 is evaluated.
		/// </summary>
		static public Vulcan.__Array AEvalA(Vulcan.__Array aArray, Vulcan.Codeblock cbBlock) {
			Vulcan.__Array Result;
			if ( aArray == null ) {
				Result = aArray;
			} else {
				if ( cbBlock == null ) {
					throw Vulcan.Error.NullArgumentError("VULCANRTFUNCS.FUNCTIONS:AEVALA", nameof(cbBlock), 2u);
				}
				Result = _AEvalHelper(aArray, cbBlock, 1, aArray.Length, true, false);
			}
			return Result;
		}

		/// <summary>
		/// Starts at nStart and passes the array length as the count.
		/// </summary>
		static public Vulcan.__Array AEvalA(Vulcan.__Array aArray, Vulcan.Codeblock cbBlock, int nStart) {
			Vulcan.__Array Result;
			if ( aArray == null ) {
				Result = aArray;
			} else {
				if ( cbBlock == null ) {
					throw Vulcan.Error.NullArgumentError("VULCANRTFUNCS.FUNCTIONS:AEVALA", nameof(cbBlock), 2u);
				}
				Result = _AEvalHelper(aArray, cbBlock, nStart, aArray.Length, true, false);
			}
			return Result;
		}

		/// <summary>
		/// Start and count arrive as usuals, so _xEvalCheckArgs first turns them into ints for the
		/// helper.
		/// </summary>
		static public Vulcan.__Array AEvalA(Vulcan.__Array aArray, Vulcan.Codeblock cbBlock, Vulcan.__Usual nStart, Vulcan.__Usual nCount) {
			Vulcan.__Array Result;
			int nStartInt = default;
			int nCountInt = default;
			if ( aArray == null ) {
				Result = aArray;
			} else {
				if ( cbBlock == null ) {
					throw Vulcan.Error.NullArgumentError("VULCANRTFUNCS.FUNCTIONS:AEVALA", nameof(cbBlock), 2u);
				}
				_xEvalCheckArgs(aArray.Length, nStart, nCount, ref nStartInt, ref nCountInt);
				Result = _AEvalHelper(aArray, cbBlock, nStartInt, nCountInt, true, false);
			}
			return Result;
		}

		static public Vulcan.__Array AEvalA(Vulcan.__Array aArray, Vulcan.Codeblock cbBlock, int nStart, int nCount) {
			Vulcan.__Array Result;
			if ( aArray == null ) {
				Result = aArray;
			} else {
				if ( cbBlock == null ) {
					throw Vulcan.Error.NullArgumentError("VULCANRTFUNCS.FUNCTIONS:AEVALA", nameof(cbBlock), 2u);
				}
				Result = _AEvalHelper(aArray, cbBlock, nStart, nCount, true, false);
			}
			return Result;
		}

		/// <summary>
		/// When clearing fails, the value from DoError becomes the result.
		/// </summary>
		static public bool DBClearFilter() {
			bool lRet = VODBClearFilter();
			if ( !(lRet) ) {
				lRet = (bool) DoError("DBCLEARFILTER");
			}
			return lRet;
		}
		static public Vulcan.Codeblock FieldWBlockSym(Vulcan.__Symbol sFieldName, uint dwArea) {
			Vulcan.Codeblock Result = FieldWBlock((string) sFieldName, dwArea);
			return Result;
		}
		static public Vulcan.__Usual CharOdd(string c) {
			Vulcan.__Usual Result = AlternateChars(c, false);
			return Result;
		}

		/// <summary>
		/// 0 means the current area. A number above MaxWorkareas records error info but still goes
		/// on to the lookup; an area with nothing open records error info and returns "".
		/// </summary>
		static public string VODBAlias(uint nArea) {
			string cRet = "";
			if ( nArea == 0 ) {
				nArea = Vulcan.Runtime.State.CurrentWorkarea;
			} else if ( nArea > Vulcan.RDD.RDDBase.MaxWorkareas ) {
				SetErrorInfo("VULCANRTFUNCS.FUNCTIONS:VODBALIAS", 1031u, nameof(nArea), 1u, new Vulcan.__Array(new Vulcan.__Usual[] { nArea }));
			}
			if ( Vulcan.RDD.RDDBase.GetArea(nArea) == null ) {
				SetErrorInfo("VULCANRTFUNCS.FUNCTIONS:VODBALIAS");
			} else {
				cRet = Vulcan.RDD.RDDBase.GetAlias(nArea);
			}
			return cRet;
		}	// VODBAlias()

		static public bool VODBClearScope() {
			bool lRet = default;
			Vulcan.RDD.RDDBase rddArea = CurrentWorkareaOrFail("VULCANRTFUNCS.FUNCTIONS:VODBCLEARSCOPE");
			if ( (rddArea != null) ) {
				lRet = rddArea.ClearScope(System.IntPtr.Zero);
			}
			return lRet;
		} // VODBClearScope()
		// Returns the current index key image
		static public Vulcan.__Usual OrdKeyVal() {
			Vulcan.__Usual Result = DBOrderInfo(38, Vulcan.__Usual._NIL, Vulcan.__Usual._NIL, Vulcan.__Usual._NIL);
			return Result;
		}	// OrdKeyVal()
		[System.Obsolete("'Ansi2OemA()' is not supported, use Ansi2Oem() or Ansi2OemBuff() instead", true)]
		static public string Ansi2OemA(string c) {
			string Result = c;
			return Result;
		}

		/// <summary>
		/// Tries the dates 0001-01-01 to 0001-01-07 and matches DayOfWeek + 1, so 1 is Sunday and 7
		/// is Saturday. The full day name comes from the current culture, and any n outside 1 to 7
		/// gives "".
		/// </summary>
		static public string NToCDoW(uint n) {
			int i = default;
			string cRet = "";
			for(i = 1 ; i <= 7 ; i++) {
				var dateValue = new System.DateTime(1, 1, i);
				if ( ((int) dateValue.DayOfWeek + 1) == n ) {
					cRet = dateValue.ToString("dddd");
					break;
				}
			}
			return cRet;
		}
		/// <summary>
		/// An empty array gives the default usual value instead of an error.
		/// </summary>
		static public Vulcan.__Usual ATail(Vulcan.__Array a) {
			int nLen = a.Count;
			Vulcan.__Usual uLast = default;
			if ( nLen > 0 ) {
				uLast = a.__GetElement(nLen - 1);
			}
			return uLast;
		}

		/// <summary>
		/// Integers pass through unchanged. A float is floored, for example -2.5 to -3, and is
		/// returned as an integer when it fits Int32, otherwise as a double. Non-numeric input
		/// raises an argument error.
		/// </summary>
		static public Vulcan.__Usual Floor(Vulcan.__Usual nValue) {
			Vulcan.__Usual Result;
			if ( nValue.IsInteger ) {
				Result = nValue;
			} else if ( nValue.IsFloat ) {
				double rFloor = (double) nValue;
				rFloor = System.Math.Floor(rFloor);
				if ( rFloor <= System.Int32.MaxValue && rFloor >= System.Int32.MinValue ) {
					Result = System.Convert.ToInt32(rFloor);
				} else {
					Result = rFloor;
				}
			} else {
				throw Vulcan.Error.ArgumentError("VULCANRTFUNCS.FUNCTIONS:FLOOR", nameof(nValue), 1u, SR.GetString("ArgNotNumeric"), new Vulcan.__Array(new Vulcan.__Usual[] { nValue }));
			}
			return Result;
		}
		[System.Obsolete("'DynCheckError()' is not supported and always returns 0")]
		static public uint DynCheckError() {
			uint Result = 0;
			return Result;
		}

		/// <summary>
		/// The literal 1 binds to the int overload, which skips the frame of this method and
		/// reports its caller.
		/// </summary>
		static public string ProcName() {
			string Result = ProcName(1);
			return Result;
		}

		/// <summary>
		/// The extra 1 covers the frame of this overload, so 0 still names the caller.
		/// </summary>
		static public string ProcName(uint activation) {
			string Result = ProcName((int) activation+1);
			return Result;
		}

		static public string ProcName(Vulcan.__Usual activation) {
			string Result = ProcName((int) activation+1);
			return Result;
		}

		/// <summary>
		/// Frame 0 is this method, so activation + 1 skips it; 0 names the direct caller. Methods
		/// of global-scope types are named by method name alone, others as TYPE:METHOD, all
		/// upper-cased; a frame past the stack's end gives "".
		/// </summary>
		static public string ProcName(int activation) {
			string cName = "";
			var st = new System.Diagnostics.StackTrace();
			if ( ((activation+1) < st.FrameCount ) ) {
				var oMethod = st.GetFrame(activation + 1).GetMethod();
				var type = oMethod.DeclaringType;
				if ( (type == null) || type.IsDefined(typeof(System.Runtime.CompilerServices.CompilerGlobalScopeAttribute), false) ) {
					cName = oMethod.Name.ToUpperInvariant();
				} else {
					cName = (oMethod.DeclaringType.Name + ":" + oMethod.Name).ToUpperInvariant();
				}
			}
			return cName;
		}
		[System.Diagnostics.DebuggerStepThrough]
		static public Vulcan.__Usual __FieldSet(string fieldName, Vulcan.__Usual value) {
			uint index = FieldPos(fieldName);
			if ( index == 0 ) {
				throw Vulcan.Error.VODBError(1u, 1009u, new Vulcan.__Array(new Vulcan.__Usual[] { fieldName }));
			}
			if ( !(VODBFieldPut(index, value)) ) {
				DoError("__FIELDSET");
			}
			return value;
		}
		[System.Security.SuppressUnmanagedCodeSecurity]
		static public void _DebOut32(string s) {
			OutputDebugStringW(s);
		}

		[System.Security.SuppressUnmanagedCodeSecurity]
		static public void _DebOut32(Vulcan.PszString p) {
			OutputDebugStringA(p);
		}

		[System.Security.SuppressUnmanagedCodeSecurity]
		static public void _DebOut32(Vulcan.__Usual u) {
			OutputDebugStringW(AsString(u));
		}

		/// <summary>
		/// The date's numeric value is cast to int and packed with L2Bin.
		/// </summary>
		static public string Date2Bin(Vulcan.__VODate d) {
			string Result = L2Bin((int) (uint) d);
			return Result;
		}

		/// <summary>
		/// Writes into the runtime state's shared scratch buffer, sized to length + 1, and returns
		/// a pointer into that buffer instead of one it owns. Only the low byte of each char is
		/// kept, so 0x0141 becomes 0x41; a 0 byte ends the string.
		/// </summary>
		static internal Vulcan.PszString ToAnsiPointer(string s) {
			Vulcan.PszString Result;
			unsafe
			{
				int length = s.Length;
				Vulcan.Runtime.State.ScratchDataSize = length + 1;
				byte* pArray = Vulcan.Runtime.State.ScratchData;
				for ( int i = 0 ; i <= length - 1 ; i++ ) {
					pArray[i] = (byte) (s[i] & 0xFF);
				}
				pArray[length] = 0;
				Result = new Vulcan.PszString((System.IntPtr)pArray);
			}
			return Result;
		}
		static internal void __SetFError() {
			// The last Win32 error code is stored through FError.
			FError(unchecked((uint) System.Runtime.InteropServices.Marshal.GetLastWin32Error()));
		}
		static public uint RecCount() {
			uint Result = VODBLastRec();
			return Result;
		}
		static public bool IsPtr(Vulcan.__Usual u) {
			bool Result = u.IsPtr;
			return Result;
		}

		/// <summary>
		/// Creates cFile with the current area's structure and driver, then lets VODBSort fill it
		/// in the order of the names in aFields, passing the For, While, Next, record and REST
		/// scope through. lRest defaults to false, and an empty aFields raises an argument error.
		/// </summary>
		[Vulcan.Internal.ClipperCallingConvention(new string[] { "cFile", "aFields", "uCobFor", "uCobWhile", "nNext", "nRec", "lRest" })]
		static public bool DBSort(params Vulcan.__Usual[] __clipargs) {
			Vulcan.__Usual cFile = default;
			Vulcan.__Usual aFields = default;
			Vulcan.__Usual uCobFor = default;
			Vulcan.__Usual uCobWhile = default;
			Vulcan.__Usual nNext = default;
			Vulcan.__Usual nRec = default;
			Vulcan.__Usual lRest = default;
			if ( (__clipargs != null) ) {
				if ( (__clipargs.Length > 0) ) {
					cFile = __clipargs[0];
					if ( (__clipargs.Length > 1) ) {
						aFields = __clipargs[1];
						if ( (__clipargs.Length > 2) ) {
							uCobFor = __clipargs[2];
							if ( (__clipargs.Length > 3) ) {
								uCobWhile = __clipargs[3];
								if ( (__clipargs.Length > 4) ) {
									nNext = __clipargs[4];
									if ( (__clipargs.Length > 5) ) {
										nRec = __clipargs[5];
										if ( (__clipargs.Length > 6) ) {
											lRest = __clipargs[6];
										}
									}
								}
							}
						}
					}
				}
			}
			uint savWorkArea = default;
			uint destWorkArea = default;
			Vulcan.__Usual oErr;
			bool lRetVal = default;
			Vulcan._FIELDNAMES allocFieldNames = default, allocNames = default;
			string cRDDName = "";
			// The source area is taken before the try, so the catch block can always select it
			// again.
			savWorkArea = VODBGetSelect();
			Default(ref lRest, false);
			var cbOldErrorBlock = __ErrorBlockNoWarning(new Codeblocks.BreakBlock());
			try {
				Vulcan.Internal.CompilerServices.EnterBeginSequence();
				try {
					// Check if Used() = FALSE and raise flag if true
					if ( !Used() ) {
						object oBreak = Vulcan.__Usual.ToObject(BuildDbCommandError());
						if ( !(oBreak is System.Exception) ) {
							oBreak = new Vulcan.Internal.VulcanWrappedException(oBreak);
						}
						throw (System.Exception) oBreak;
					}
					var aColValues = DBStruct();
					cRDDName = RDDName();

					allocFieldNames = _allocFieldNames(aColValues);

					if ( Empty(aFields) ) {
						object oBreak = Vulcan.__Usual.ToObject(BuildArgError(5, 2));
						if ( !(oBreak is System.Exception) ) {
							oBreak = new Vulcan.Internal.VulcanWrappedException(oBreak);
						}
						throw (System.Exception) oBreak;
					}
					// The sort names get a buffer of their own, which is freed alongside the field
					// names.
					allocNames = __allocNames((Vulcan.__Array) aFields);

					DBCreate(cFile, aColValues, cRDDName, true);
					VODBSelect(savWorkArea, ref destWorkArea);
					lRetVal = VODBSort(destWorkArea, allocFieldNames, uCobFor, uCobWhile, nNext, nRec, (bool) lRest, allocNames);
					// A failed sort throws an error built from the driver's last error
					// information, so it goes through the catch block.
					if ( !(lRetVal) ) {
						throw new Vulcan.Error(_VODBErrInfoPtr());
					} // raise unspecified error

					_freeFieldNames(allocFieldNames);
					_freeFieldNames(allocNames);

					// close the destination alias
					if ( destWorkArea != 0 ) {
						VODBSetSelect((int) destWorkArea);
						VODBCloseArea();
					}
					VODBSetSelect((int) savWorkArea);
					//===========  End Sort  ===============================
				} finally {
					Vulcan.Internal.CompilerServices.ExitBeginSequence();
				}
			} catch ( System.Exception oException ) {
				object oRaised = oException is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException) oException).WrappedException : oException;
				if ( oRaised is Vulcan.Internal.VulcanWrappedException ) {
					oRaised = ((Vulcan.Internal.VulcanWrappedException)oRaised).value;
				} else if ( !(oRaised is Vulcan.Error) && oRaised is System.Exception ) {
					oRaised = Vulcan.Error._WrapRawException((System.Exception)oRaised);
				}
				oErr = new Vulcan.__Usual(oRaised);
				_freeFieldNames(allocFieldNames);
				_freeFieldNames(allocNames);
				// As on the normal path, the destination is closed and the source selected again.
				if ( destWorkArea != 0 ) {
					VODBSetSelect((int) destWorkArea);
					VODBCloseArea();
				}
				// Unlike in DBTotal, the source is reselected even when no destination was opened.
				VODBSetSelect((int) savWorkArea);
				((Vulcan.Error) Vulcan.__Usual.ToObject(oErr)).FuncSym = new Vulcan.__Symbol("DBSORT");
				Eval(cbOldErrorBlock, oErr);
			}
			__ErrorBlockNoWarning(cbOldErrorBlock);
			return lRetVal;
		}

		/// <summary>
		/// Orders values for sorting. Values of the same type compare directly: strings without
		/// case, and false before true. Numbers and dates compare with each other by value, with a
		/// date taken as its numeric value, and come before every other type. Strings come after
		/// them but before logicals, and a logical is never less than another type. For example,
		/// (5, "a") gives true and ("a", 5) gives false; other type pairs give false.
		/// </summary>
		static internal bool IsLessForSort(Vulcan.__Usual x, Vulcan.__Usual y) {
			string tx = "";
			string ty = "";
			tx = ValType(x);
			ty = ValType(y);
			bool lLess = default;
			if ( tx == ty ) {
				if ( tx == "C" ) {
					lLess = __StringCompare(Upper((string) x), Upper((string) y)) < 0;
				} else if ( tx == "L" ) {
					lLess = !(x) && (bool) y;
				} else {
					lLess = x < y;
				}
			} else if ( (tx == "N") || (tx == "D") ) {
				if ( !((ty == "N") || (ty == "D")) ) {
					lLess = true;
				} else {
					if ( tx == "D" ) {
						x = (uint) (Vulcan.__VODate) x;
					}
					if (ty == "D" ) {
						y = (uint)(Vulcan.__VODate)y;
					}
					lLess = x < y;
				}
			} else if ( tx == "C" ) {
				if ( (ty == "N") || (ty == "D") ) {
					lLess = false;
				} else if ( ty == "L" ) {
					lLess = true;
				}
			} else if ( tx == "L" ) {
				lLess = false;
			}
			return lLess;
		}

		static internal string _TimeString(System.DateTime d) {
			string Result = _TimeString(d.Hour, d.Minute, d.Second, (bool) SetAMPM(), GetAMExt(), GetPMExt());
			return Result;
		}

		/// <summary>
		/// Each part must be in range or an argument error is raised. The separator comes from the
		/// character code that GetTimeSep returns. With AM/PM on, the hours 0 and 13 to 23 become
		/// 12 and 1 to 11, and the suffix follows the original hour; for example, 13:05:09 gives
		/// "01:05:09" plus the PM suffix.
		/// </summary>
		static internal string _TimeString(int h, int m, int s, bool lAMPM, string cAM, string cPM) {
			string cRet = "";
			if ( (h < 0) || (h > 23) ) {
				throw Vulcan.Error.ArgumentError("VULCANRTFUNCS.FUNCTIONS:_TIMESTRING", nameof(h), 1u, SR.GetString("InvalidArgValue"), new Vulcan.__Array(new Vulcan.__Usual[] { h }));
			}
			if ( (m < 0) || (m > 59) ) {
				throw Vulcan.Error.ArgumentError("VULCANRTFUNCS.FUNCTIONS:_TIMESTRING", nameof(m), 1u, SR.GetString("InvalidArgValue"), new Vulcan.__Array(new Vulcan.__Usual[] { m }));
			}
			if ( (s < 0) || (s > 59) ) {
				throw Vulcan.Error.ArgumentError("VULCANRTFUNCS.FUNCTIONS:_TIMESTRING", nameof(s), 1u, SR.GetString("InvalidArgValue"), new Vulcan.__Array(new Vulcan.__Usual[] { s }));
			}

			string cSep = Chr(GetTimeSep());
			// lPM is taken before the hour changes, so 12 stays 12 and is still PM.
			bool lPM = h >= 12;

			if ( lAMPM ) {
				if ( h > 12 ) {
					h -= 12;
				} else if ( h == 0 ) {
					h = 12;
				}
			}
			cRet = $"{h:00}{cSep}{m:00}{cSep}{s:00}{(lAMPM ? (lPM ? cPM : cAM) : "")}";
			return cRet;
		} // TimeString
		static public bool IsSymbol(Vulcan.__Usual u) {
			bool Result = u.IsSymbol;
			return Result;
		}
	}
}
