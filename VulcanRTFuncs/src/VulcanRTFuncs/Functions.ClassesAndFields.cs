using System;
using System.Collections;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using Vulcan;

namespace VulcanRTFuncs
{
    public sealed partial class Functions
    {
        internal static Type __FindClass(string cName)
        {
            Type aType = null;
            lock (FindClassCacheInit)
            {
                try
                {
                    if (FindClassCacheInit.State == 0)
                    {
                        FindClassCacheInit.State = 2;
                        // Runs only on the first call: State 0 means the cache has never been
                        // created, and the lock stops two threads from both creating it.
                        FindClassTypeCache = new Hashtable();
                    }
                    else if (FindClassCacheInit.State == 2)
                    {
                        // State 2 is set only while the cache is being created. Seeing it here
                        // means the creation failed or was entered again on the same thread,
                        // because the lock cannot be re-entered by another thread.
                        throw new Vulcan.Internal.StaticLocalInitException();
                    }
                }
                finally
                {
                    // Set even when creation throws, so the state never stays at 2 and later calls
                    // use whatever cache was assigned.
                    FindClassCacheInit.State = 1;
                }
            }

            Hashtable typeCache = FindClassTypeCache;
            string cTryName = "";

            if (string.IsNullOrEmpty(cName))
            {
                return null;
            }
            // Cache keys are upper-case, so a lookup by "customer" and one by "Customer" share one
            // entry.
            cName = cName.ToUpperInvariant();
            if (typeCache.ContainsKey(cName))
            {
                aType = (Type)typeCache[cName];
            }
            else
            {
                Assembly[] aAssemblies = AppDomain.CurrentDomain.GetAssemblies();
                for (int i = 0; i < aAssemblies.Length; i++)
                {
                    Assembly oAssembly = aAssemblies[i];
                    // Only assemblies marked as Vulcan class libraries are searched. Types in
                    // other loaded assemblies are never found by this lookup.
                    if (oAssembly.IsDefined(typeof(Vulcan.Internal.VulcanClassLibraryAttribute), false))
                    {
                        // The last argument asks for a case-insensitive match, so the upper-cased
                        // name still finds mixed-case types.
                        aType = oAssembly.GetType(cName, false, true);
                        if (aType != null)
                        {
                            break;
                        }
                        // Tries again with the assembly's implicit namespace in front. This lets a
                        // bare class name find a type that was compiled into a namespace.
                        if (oAssembly.IsDefined(typeof(VulcanImplicitNamespaceAttribute), false))
                        {
                            VulcanImplicitNamespaceAttribute attr = (VulcanImplicitNamespaceAttribute)oAssembly.GetCustomAttributes(typeof(VulcanImplicitNamespaceAttribute), false)[0];
                            cTryName = attr.Namespace + "." + cName;
                            aType = oAssembly.GetType(cTryName, false, true);
                            if (aType != null)
                            {
                                break;
                            }
                        }
                    }
                }
                if (aType != null)
                {
                    // The type is stored under its short name and, when that differs, also under
                    // its full name. A later lookup by either form hits the cache. Two types of
                    // one short name in different namespaces share the short-name entry, so it
                    // is set rather than added; the lock keeps concurrent lookups from writing
                    // the table at once.
                    lock (typeCache)
                    {
                        typeCache[aType.Name.ToUpperInvariant()] = aType;
                        if (string.Compare(aType.Name, aType.FullName, StringComparison.OrdinalIgnoreCase) != 0)
                        {
                            typeCache[aType.FullName.ToUpperInvariant()] = aType;
                        }
                    }
                }
            }
            return aType;
        }

        /// <summary>
        /// <para>Select a work area based on an alias and push the previously selected work area on the work area stack.</para>
        /// <para>An exception is thrown if the selection fails.</para></summary>
        /// <param name="alias">Alias that needs to be selected.</param>
        [System.Diagnostics.DebuggerStepThrough]
        public static void __pushWorkarea(__Usual alias)
        {
            // Select returns 0 when the alias is not found. Only a non-zero area is pushed, so the
            // stack never holds area 0.
            uint nWA = Select(new __Usual[] { alias });
            if (nWA != 0u)
            {
                Vulcan.Runtime.State.PushCurrentWorkarea(nWA);
            }
            else
            {
                // Throw exception
                throw Vulcan.Error.VODBError(1u, 1010u, new __Array(new __Usual[] { alias }));
            }
        }

        /// <summary>
        /// <para>Create DWORD value from two 16 bit parts (WORDs)</para>
        /// <para>In MAKELCID function, Language ID and Sort ID values are expected.</para></summary>
        public static uint MAKELCID(ushort lgid, ushort srtid)
        {
            // The sort ID goes in the high word. For example, lgid 0x0409 with srtid 0 gives
            // 0x00000409.
            uint dwRet = ((uint)srtid << 16) + lgid;
            return dwRet;
        }

        /// <summary>Load a Visual Objects component (DLL) and calls its entry point.</summary>
        /// <returns>Returns the Assembly.</returns>
        public static Assembly VulcanLoadLibrary(string libPath)
        {
            Exception oException;
            Assembly loadedAssembly = Assembly.LoadFrom(libPath);
            // Only assemblies built by the Vulcan compiler are accepted, because the next step
            // calls their RunInitProcs.
            if (loadedAssembly.GetCustomAttributes(typeof(Vulcan.Internal.VulcanCompilerVersionAttribute), false).Length == 0)
            {
                // Target needs full Vulcan.net DLLs to enable default initialisation
                oException = new ArgumentException(SR.GetString("NotAVulcanLib", new object[] { libPath }));
                throw oException;
            }
            // The library's INIT procedures run through its Module1.RunInitProcs.
            loadedAssembly.GetType("Module1").GetMethod("RunInitProcs").Invoke(null, null);
            return loadedAssembly;
        }

        /// <summary>Return the type of a value.</summary>
        public static uint UsualType(__Usual u)
        {
            return (uint)(int)u.UsualType;
        }

        /// <summary>Return the current workarea.</summary>
        /// <returns>Returns the current open workarea or reports an error if no workarea is open.</returns>
        internal static Vulcan.RDD.RDDBase CurrentWorkareaOrFail(string sFuncName)
        {
            Vulcan.RDD.RDDBase oRDD = Vulcan.RDD.RDDBase.CurrentWorkarea;
            if (oRDD == null)
            {
                // When there is no work area, SetErrorInfo records the error and the null is still returned,
                // so callers check for null.
                SetErrorInfo(sFuncName);
            }
            return oRDD;
        }

        [Obsolete("'DynLock()' is not supported and has no effect")]
        public static void DynLock()
        {
        }

        /// <summary>Delete application specific information from the system registry.</summary>
        public static bool DeleteRTRegKey(string cSubKey)
        {
            RegistryKey oReg = null;
            try
            {
                // Deleting under the machine key needs write access. A failure there is ignored,
                // so the user key is still tried.
                oReg = Registry.LocalMachine.OpenSubKey("Software\\ComputerAssociates\\CA-Visual Objects Applications", true);
                if (oReg != null)
                {
                    oReg.DeleteSubKey(cSubKey);
                }
            }
            catch
            {
                // No Local Machine key!
            }
            try
            {
                oReg = Registry.CurrentUser.OpenSubKey("Software\\ComputerAssociates\\CA-Visual Objects Applications", true);
                if (oReg != null)
                {
                    oReg.DeleteSubKey(cSubKey);
                }
            }
            catch
            {
                // No local store or access denied!
            }
            // The result reflects only the current-user attempt: true whenever that key could be
            // opened, even if the subkey was not there.
            return oReg != null;
        }

        /// <summary>Create and open a new file for read/write operations.</summary>
        public static unsafe void* FCreate(string cFile)
        {
            return FCreate(cFile, 0u);
        }

        public static unsafe void* FCreate(string cFile, uint dwAttributes)
        {
            // The 4096 passed with the attributes selects create mode. The other overloads differ
            // only in how the attributes are given.
            VulcanFileMode fmode = new VulcanFileMode(4096u, dwAttributes);
            return OpenFileHandle(cFile, fmode);
        }

        public static unsafe void* FCreate(string cFile, int dwAttributes)
        {
            VulcanFileMode fmode = new VulcanFileMode(4096u, (uint)dwAttributes);
            return OpenFileHandle(cFile, fmode);
        }

        public static unsafe void* FCreate(string cFile, __Usual uAttributes)
        {
            VulcanFileMode fmode = new VulcanFileMode(4096u, GetFAttr(uAttributes));
            return OpenFileHandle(cFile, fmode);
        }

        /// <summary>Convert a string to a date value based on a specific format.</summary>
        /// <returns>Date equivalent of the cValue parameter based on the value of the cSayPicture parameter.</returns>
        internal static __VODate ParseDateValue(string cValue, string cSayPicture, bool lNullable)
        {
            string cForm;
            string cPict = "";
            string cCenturyForm = "";
            string cCenturyDate = "";
            int nPos;
            __VODate dResult;

            cForm = AllTrim(cValue);

            if (SubStr(new __Usual[] { cSayPicture, 1, 1 }) == "@")
            {
                // The picture function letters sit between "@" and the first space, so the length
                // is the space position minus 2. For "@E 99/99" the space is at 3, which gives 1
                // character: "E".
                nPos = (int)At(" ", cSayPicture) - 2;
                if (nPos < 0)
                {
                    // When there is no space, At returns 0 and nPos becomes negative. In that case
                    // all characters after "@" are used.
                    nPos = (int)Len(cSayPicture) - 1;
                }
                cPict = Upper(SubStr(new __Usual[] { cSayPicture, 2, nPos }));
            }

            if (InStr("E", cPict))
            {
                // "E" means day-first input. The current format is saved, the string is parsed
                // with a day/month/year format that keeps the century setting, and then the saved
                // format is restored.
                cCenturyForm = GetDateFormat();
                if (SetCentury())
                {
                    SetDateFormat("dd/mm/yyyy");
                }
                else
                {
                    SetDateFormat("dd/mm/yy");
                }
                // The parsed date is turned into the "YYYYMMDD" form so that SToD can rebuild it
                // after the format has been restored.
                cCenturyDate = DToS(CToD(cForm));
                SetDateFormat(cCenturyForm);
                dResult = SToD(cCenturyDate);
            }
            else
            {
                dResult = CToD(cForm);
            }

            // An empty date is replaced by the value built from 0 only when the caller asks for a
            // nullable result.
            if (Empty((__Usual)dResult) && lNullable)
            {
                dResult = new __VODate(0L);
            }
            return dResult;
        }

        public static double ACot(double n)
        {
            // 2*ATan(1) is pi/2. The result is pi/2 - ATan(n), for example ACot(0) = pi/2.
            return 2.0 * ATan(1.0) - ATan(n);
        }

        public static bool __StringEquals(string l, string r)
        {
            if (Vulcan.Runtime.State.Exact)
            {
                // The == operator compares by value and treats two nulls as equal.
                return l == r;	// System.String.Equals() does not work because it does not work for ""
            }
            else
            {
                if (l != null && r != null)
                {
                    int nLenR = r.Length;
                    // With Exact off, the right operand is compared as a prefix. An empty right
                    // string therefore matches any non-null left string: "ABC" = "" is true.
                    if (nLenR == 0)				// like VO3.3- EQ() logic since the len of right hand right (the comparator)
                    {
                        return true;			// equals zero it will always return true
                    }
                    else if (nLenR <= l.Length)
                    {
                        // Only the first r.Length characters are compared, and the comparison is
                        // ordinal, so it is case-sensitive. For example, "ABCD" = "AB" is true and
                        // "AB" = "ABCD" is false.
                        return string.Compare(l, 0, r, 0, nLenR, StringComparison.Ordinal) == 0;
                    }
                }
                else if (l == null && r == null)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>Get an array of all class names in an inheritance tree.</summary>
        /// <param name="cClassName">The name of the class.</param>
        /// <returns>A array of all classes in the inheritance tree.</returns>
        /// <exception cref="Vulcan.Error"> </exception>
        /// <seealso cref="IsInstanceOf" />
        public static __Array ClassTreeClass(string cClassName)
        {
            Type pClass = __FindClass(cClassName);
            if (pClass == null)
            {
                throw Vulcan.Error.VOError(27u, "ClassTreeClass", "cClassName", 1u, new __Array(new __Usual[] { cClassName }));
            }
            return TypeHierarchy(pClass);
        }

        /// <summary>Append a wildcard file mask to a file specification that ends with a drive or directory separator.</summary>
        /// <param name="cFileSpec">The file specification.</param>
        /// <returns>The file specification, with "*.*" appended when it ends with a separator.</returns>
        public static string GetFMask(string cFileSpec)
        {
            // The last character is checked against both the volume separator and the directory
            // separator. For "C:" or "dir\" the result is "C:*.*" or "dir\*.*".
            if (InStr(Right(cFileSpec, 1u), System.IO.Path.VolumeSeparatorChar.ToString() + System.IO.Path.DirectorySeparatorChar.ToString()))
            {
                cFileSpec += "*.*";
            }
            return cFileSpec;
        }

        /// <summary>Return the position of the current record within the specified order.</summary>
        /// <param name="a">The order and the index file (order bag) that contains the order.</param>
        [Vulcan.Internal.ClipperCallingConvention(new string[] { "xOrder", "cOrdBag" })]
        public static uint OrdKeyNo(params __Usual[] a)
        {
            __Usual xOrder = default(__Usual);
            __Usual cOrdBag = default(__Usual);
            if (a != null && a.Length > 0)
            {
                xOrder = a[0];
                if (a.Length > 1)
                {
                    cOrdBag = a[1];
                }
            }
            // The first argument is the info code passed to DBOrderInfo. The order bag comes
            // before the order, which is the reverse of this function's own parameter order.
            return (uint)DBOrderInfo(new __Usual[] { (int)Vulcan.RDD.DBOrderInfo.POSITION, cOrdBag, xOrder, __Usual._NIL });
        }

        /// <summary>Clear the active relations in the current work area.</summary>
        public static bool DBClearRelation()
        {
            return VODBClearRelation();
        }

        /// <summary>Deallocate a previously allocated block of dynamic memory.</summary>
        /// <param name="p">The pointer that identifies the dynamic memory block.</param>
        /// <returns>0 for no error, 0xFFFF in case of invalid pointer.</returns>
        [CLSCompliant(false)]
        public static unsafe ushort MemFree(void* p)
        {
            ushort wRet;
            MemBlockStart* pHdr = null;
            try
            {
                // 16-Bit Vulcan returns ushort.maxvalue as indicator for an error
                wRet = 0xffff;

                // Check if the passed pointer is a pointer which has been allocated with MemAlloc
                if (_ValidPtr(p, ref pHdr))
                {
                    // Subtract size of allocated block from counter
                    AllocatedBytes -= pHdr->dwSize;

                    // Free Memory and return 0
                    lock (MemBlocks)
                    {
                        MemBlocks.Remove((IntPtr)pHdr);
                    }
                    Marshal.FreeHGlobal((IntPtr)pHdr);
                    wRet = 0;
                }
            }
            catch
            {
                wRet = 0xffff;
            }
            return wRet;
        }

        /// <summary>Set the date display format.</summary>
        public static bool SetDateFormat(string newFormat)
        {
            bool lFormatted = false;
            if (!string.IsNullOrEmpty(newFormat))
            {
                newFormat = newFormat.ToUpperInvariant();
                // The format is accepted only if it contains MM, DD and YY after upper-casing.
                // Otherwise the current format is kept and false is returned.
                if (newFormat.IndexOf("MM", StringComparison.Ordinal) > -1 && newFormat.IndexOf("DD", StringComparison.Ordinal) > -1 && newFormat.IndexOf("YY", StringComparison.Ordinal) > -1)
                {
                    lFormatted = true;
                    Vulcan.Runtime.State.DateFormat = newFormat;
                }
            }
            return lFormatted;
        }

        /// <summary>Determine whether a name refers to an instance variable or a property of an object.</summary>
        /// <returns>1 or 2 for an instance variable, 3 for a property, 0 if the name does not refer to either.</returns>
        internal static uint ClassifyMember(object o, string cName, bool lGet)
        {
            if (o == null)
            {
                return 0;
            }
            FieldInfo oField;
            Type pType = o.GetType();
            // Try Field Access
            oField = pType.GetField(cName, BindingFlags.Public |
                                          BindingFlags.Instance |
                                          BindingFlags.NonPublic |
                                          BindingFlags.IgnoreCase);
            if (oField != null)
            {
                // Public fields return 2. Protected fields return 1 only when they carry the VO
                // instance marker. Any other field falls through to the property search.
                if (oField.IsPublic)
                {
                    return 2;
                }
                else if (oField.IsFamily)
                {
                    if (oField.IsDefined(typeof(Vulcan.Internal.IsVOInstanceAttribute), false))
                    {
                        return 1;
                    }
                }
            }
            // Each base type is checked in turn, so a property that is declared higher in the
            // chain and has the accessor needed still counts.
            while (pType != null)
            {
                // Try Property Access
                PropertyInfo propInfo;
                propInfo = pType.GetProperty(cName, BindingFlags.Public |
                                                    BindingFlags.Instance |
                                                    BindingFlags.IgnoreCase);
                // lGet chooses which accessor must exist: a getter for reads, a setter for writes.
                if (propInfo != null && ((lGet && propInfo.CanRead) || (!lGet && propInfo.CanWrite)))
                {
                    return 3;
                }
                pType = pType.BaseType;
            }
            return 0;
        }

        /// <summary>Convert file attributes to their numeric form.</summary>
        /// <returns> If uxFileAttr is a string, the sum of all attributes specified in the string. If uxFileAttr is numeric, it is returned unchanged.</returns>
        public static uint GetFAttr(__Usual uxFileAttr)
        {
            uint nRet = 0;
            string cAttributes = "";
            if (uxFileAttr.IsString)
            {
                cAttributes = ((string)uxFileAttr).ToUpperInvariant();
                if (InStr("A", cAttributes))
                {
                    // Each letter adds one file attribute bit. For example, "RH" gives 1 | 2 = 3.
                    // Letters that are not listed here are ignored.
                    nRet |= 32u;
                }
                if (InStr("C", cAttributes))
                {
                    nRet |= 2048u;
                }
                if (InStr("D", cAttributes))
                {
                    nRet |= 16u;
                }
                if (InStr("H", cAttributes))
                {
                    nRet |= 2u;
                }
                if (InStr("R", cAttributes))
                {
                    nRet |= 1u;
                }
                if (InStr("S", cAttributes))
                {
                    nRet |= 4u;
                }
                if (InStr("V", cAttributes))
                {
                    nRet |= 8u;
                }
            }
            else
            {
                if (uxFileAttr.IsNumeric)
                {
                    nRet = (uint)uxFileAttr;
                }
                else
                {
                    // NIL gives 0. Any other value that is neither a string nor a number raises an
                    // argument error.
                    if (__Usual.__InexactNotEquals(uxFileAttr, __Usual._NIL))
                    {
                        throw Vulcan.Error.ArgumentError("GetFAttr", "uxFileAttr", 1u, new __Array(new __Usual[] { uxFileAttr }));
                    }
                }
            }
            return nRet;
        }

        /// <summary>Assign a value to a database field based on a name stored in a symbol.</summary>
        /// <param name="symField">A symbol that contains the name of a field that should be written to.</param>
        /// <param name="uValue">The data value that should be written to the specified field.</param>
        /// <returns>The data value that was written to the field.</returns>
        public static __Usual FieldPutSym(__Symbol symField, __Usual uValue)
        {
            __Usual uRet;
            uint pos;
            // Get the position of the field
            pos = FieldPosSym(symField);
            // If the field doesn't exist, throw an exception
            if (pos == 0u)
            {
                throw Vulcan.Error.VODBError(1u, 1009u, new __Array(new __Usual[] { symField }));
            }
            // Use the standard function to set the actual value of the specified field
            uRet = FieldPut(new __Usual[] { pos, uValue });
            return uRet;
        }

        /// <summary>Get the maximum number of calls that the VODBRLock() and VODBFLock() functions will make to attempt to acquire a lock before failing.</summary>
        /// <returns>The current number of retries.</returns>
        public static uint LockTries()
        {
            return Vulcan.Runtime.State.LockRetries;
        }

        /// <summary>Set the maximun number of calls that the VODBRLock() and VODBFLock() functions will make to attempt to acquire a lock before failing.</summary>
        /// <param name="value">The new number of retries.</param>
        /// <returns>The previous current number of retries.</returns>
        public static uint LockTries(uint value)
        {
            uint dwRet;
            // Get Value of current tries
            dwRet = Vulcan.Runtime.State.LockRetries;
            // Store new Value in thread specific Variable
            Vulcan.Runtime.State.LockRetries = value;
            return dwRet;
        }

        /// <summary>Find the position of a string in another string by searching from right to left.</summary>
        /// <returns>The position of cSearch in cTarget. If cSearch is not found in cTarget, MBRat() returns 0.</returns>
        public static uint MBRat(string cSearch, string cTarget)
        {
            return RAt(cSearch, cTarget);
        }

        /// <summary>Prevent the Finalizer of an object from running.</summary>
        /// <returns>Always true.</returns>
        public static bool UnregisterAxit(object o)
        {
            GC.SuppressFinalize(o);
            return true;
        }

        /// <summary>Return the current filter condition for the database in the current work area.</summary>
        /// <returns>A character expression that represents the current filter condition, or an empty string (“”) if no filter condition in effect. </returns>
        /// <remarks>For syntax details, see the DBSetFilter() function.</remarks>
        public static string DBFilter()
        {
            return VODBFilter();
        }

        /// <summary>Get the character that separates the hours from the minutes in a time value.</summary>
        /// <returns>The current character that separates the hours from the minutes in a time value.</returns>
        public static uint GetTimeSep()
        {
            return Vulcan.Runtime.State.TimeSep;
        }

        public static bool VODBDeleted()
        {
            Vulcan.RDD.RDDBase oRDD = CurrentWorkareaOrFail("VULCANRTFUNCS.FUNCTIONS:VODBDELETED");
            bool lDeleted = false;
            if (oRDD != null)
            {
                oRDD.Deleted(ref lDeleted);
            }
            return lDeleted;
        }

        /// <summary>Convert a numeric value to a string using the specified length and decimal places.</summary>
        /// <param name="nNumber">The numeric value that is converted to a string.</param>
        /// <param name="nLength">The total length of the returned string.</param>
        /// <param name="nDecimals">The number of decimal places in the returned string.</param>
        /// <returns>A string containing the number as ASCII characters, always with a period as decimal separator.</returns>
        public static string __Str3(__VOFloat nNumber, uint nLength, uint nDecimals)
        {
            bool lReset = false;
            uint dwDec = 0;
            string cRet;

            // 46 is the '.' character. The separator is changed only when it differs, and the old
            // value is restored afterwards, so the output always uses a period.
            if (SetDecimalSep() != 46u)
            {
                lReset = true;
                dwDec = SetDecimalSep(46u);
            }

            cRet = Str3(nNumber, nLength, nDecimals);
            if (lReset)
            {
                SetDecimalSep(dwDec);
            }
            return cRet;
        }

        /// <summary>Load the structure of the current work area into arrays.</summary>
        /// <returns>Number of fields copied if the function call was successful, otherwise, 0.</returns>
        [Vulcan.Internal.ClipperCallingConvention(new string[] { "aNames", "aTypes", "aLens", "aDecs" })]
        public static uint AFields(params __Usual[] a)
        {
            __Usual aNames = default(__Usual);
            __Usual aTypes = default(__Usual);
            __Usual aLens = default(__Usual);
            __Usual aDecs = default(__Usual);
            if (a != null && a.Length > 0)
            {
                aNames = a[0];
                if (a.Length > 1)
                {
                    aTypes = a[1];
                    if (a.Length > 2)
                    {
                        aLens = a[2];
                        if (a.Length > 3)
                        {
                            aDecs = a[3];
                        }
                    }
                }
            }

            __Array aStruct;
            uint i, uFields;
            bool lCopyNames = false, lCopyTypes = false, lCopyLens = false, lCopyDecs = false;
            // Get Database Structure
            aStruct = DBStruct();
            // if Array is empty or NIL return
            if (Empty((__Usual)aStruct))
            {
                return 0;
            }
            // Get Length of aStruct
            uFields = ALen(aStruct);
            // Type 5 is the array type. The count is cut to the shortest array given, so no array
            // is written past its end.
            if (UsualType(aNames) == 5u)
            {
                uFields = (uint)Min((__Usual)uFields, (__Usual)Len(aNames));
                lCopyNames = true;
            }
            if (UsualType(aTypes) == 5u)
            {
                uFields = (uint)Min((__Usual)uFields, (__Usual)Len(aTypes));
                lCopyTypes = true;
            }
            if (UsualType(aLens) == 5u)
            {
                uFields = (uint)Min((__Usual)uFields, (__Usual)Len(aLens));
                lCopyLens = true;
            }
            if (UsualType(aDecs) == 5u)
            {
                uFields = (uint)Min((__Usual)uFields, (__Usual)Len(aDecs));
                lCopyDecs = true;
            }

            // Copy Field data to arrays
            for (i = 1; i <= uFields; i++)
            {
                if (lCopyNames)
                {
                    ((__Array)aNames).__SetElement(aStruct.__GetElement(new int[] { (int)i - 1, 0 }), (int)i - 1);	// field name
                }
                if (lCopyTypes)
                {
                    ((__Array)aTypes).__SetElement(aStruct.__GetElement(new int[] { (int)i - 1, 1 }), (int)i - 1);	// field type
                }
                if (lCopyLens)
                {
                    ((__Array)aLens).__SetElement(aStruct.__GetElement(new int[] { (int)i - 1, 2 }), (int)i - 1);	// field length
                }
                if (lCopyDecs)
                {
                    ((__Array)aDecs).__SetElement(aStruct.__GetElement(new int[] { (int)i - 1, 3 }), (int)i - 1);	// decimals
                }
            }

            // returns field count
            return uFields;
        }

        /// <summary>Create an index (order) for the current work area.</summary>
        /// <returns>True if an index (order) is created for this workarea, otherwise false.</returns>
        [Vulcan.Internal.ClipperCallingConvention(new string[] { "cName", "cExpr", "cobExpr", "lUnique" })]
        public static bool DBCreateIndex(params __Usual[] a)
        {
            __Usual cName = default(__Usual);
            __Usual cExpr = default(__Usual);
            __Usual cobExpr = default(__Usual);
            __Usual lUnique = default(__Usual);
            if (a != null && a.Length > 0)
            {
                cName = a[0];
                if (a.Length > 1)
                {
                    cExpr = a[1];
                    if (a.Length > 2)
                    {
                        cobExpr = a[2];
                        if (a.Length > 3)
                        {
                            lUnique = a[3];
                        }
                    }
                }
            }

            // NIL is passed as the order name, so only the file name and the key expression define
            // the index.
            return OrdCreate(new __Usual[] { cName, __Usual._NIL, cExpr, cobExpr, lUnique });
        }

        /// <summary>Extract a portion of a string, starting with the right-most character.</summary>
        /// <param name="c">The string from which characters are to be extracted from the right of the string.</param>
        /// <param name="n">The number of characters to be extracted.</param>
        /// <returns>The portion of the string as a string. </returns>
        public static string MBRight(string c, uint n)
        {
            return Right(c, n);
        }

        /// <summary>Find the position of a string in another string by searching from left to right.</summary>
        /// <param name="c1">The string to search for.</param>
        /// <param name="c2">The string to search in.</param>
        /// <param name="uiLen">The number of start positions to try.</param>
        /// <param name="c2offset">The starting position of the search in the target string.</param>
        /// <returns>The 1-based position of c1 relative to c2offset, or 0 if not found.</returns>
        internal static int FindMatchOffset(string c1, string c2, int uiLen, int c2offset)
        {
            int liInx = 0;
            bool bFound = false;
            int iMatchCnt;

            if (c1 == "" || c2 == "")
            {
                liInx = 0;
            }
            else
            {
                // uiLen limits how many start positions are tried. The caller must make sure c2
                // has c1.Length characters after each of those positions, because indexing past
                // the end throws.
                while (uiLen != 0)
                {
                    if (c1[0] == c2[liInx + c2offset])
                    {
                        bFound = true;
                        for (iMatchCnt = 1; iMatchCnt < c1.Length; iMatchCnt++)
                        {
                            if (c1[iMatchCnt] != c2[liInx + iMatchCnt + c2offset])
                            {
                                bFound = false;
                                break;
                            }
                        }
                        if (bFound)
                        {
                            break;
                        }
                    }
                    liInx++;
                    uiLen--;
                }
                if (!bFound)
                {
                    liInx = 0;
                }
                else
                {
                    // The index is turned into a 1-based position, so 0 can stand for not found.
                    // For example, a match at offset 0 returns 1.
                    liInx++;
                }
            }
            return liInx;
        }

        /// <summary>Check if the runtime type of the object or any of its base classes match the passed string.</summary>
        public static bool IsInstanceOf(object oObject, string cName)
        {
            if (string.IsNullOrEmpty(cName))
            {
                throw Vulcan.Error.NullArgumentError("IsInstanceOf", "cName", 2u);
            }
            bool lRet = false;
            Type pClass;
            if (oObject != null)
            {
                pClass = oObject.GetType();
                // The walk stops before object, so "Object" never matches. Only the short name is
                // compared, and the case is ignored.
                while (pClass != typeof(object))
                {
                    if (string.Compare(pClass.Name, cName, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        lRet = true;
                        break;
                    }
                    pClass = pClass.BaseType;
                }
            }
            return lRet;
        }

        /// <summary>Move the file pointer to the beginning of the file.</summary>
        /// <param name="pHandle">The handle of an open file.</param>
        public static unsafe uint FRewind(void* pHandle)
        {
            // Offset 0 from origin 0 means the start of the file.
            return (uint)FSeek(pHandle, 0, 0u);
        }

        /// <summary>Rebuild all open indices (orders).</summary>
        /// <returns>True if the rebuild was succesfull, otherwise false.</returns>
        public static bool VODBOrdListRebuild()
        {
            Vulcan.RDD.RDDBase oRDD = CurrentWorkareaOrFail("VULCANRTFUNCS.FUNCTIONS:VODBORDLISTREBUILD");
            bool lSuccess = false;
            if (oRDD != null)
            {
                // The lock keeps other threads that lock the same work area out while the orders
                // are rebuilt.
                lock (oRDD)
                {
                    // Call method
                    lSuccess = oRDD.OrderListRebuild();
                }
            }
            return lSuccess;
        }

        /// <summary>Create a new array with no elements.</summary>
        /// <returns>An array with no elements.</returns>
        public static __Array ArrayBuild()
        {
            return new __Array(new __Usual[0]);
        }

        /// <summary>Write a line of data to a file.</summary>
        public static unsafe uint FWriteLine3(void* pHandle, string c, uint dwCount)
        {
            return FWriteLine(pHandle, c, dwCount);
        }

        public static string __UniqueAlias(string cDbfName)
        {
            string cUniqueAlias;
            uint nSel;
            uint iExt;
            cUniqueAlias = Upper(System.IO.Path.GetFileNameWithoutExtension(cDbfName));
            iExt = 1;
            nSel = Select(new __Usual[] { cUniqueAlias });
            // While the alias is in use, a counter is appended to the base name. Names of 9
            // characters or more are first cut to 8.
            while (nSel != 0u)
            {
                if (Len(cUniqueAlias) < 9u)
                {
                    // The suffix is added to the previous candidate, not to the base name. So
                    // "ORD" becomes "ORD1", then "ORD12".
                    cUniqueAlias = cUniqueAlias + AllTrim(Str(new __Usual[] { (int)iExt }));
                }
                else
                {
                    cUniqueAlias = SubStr(new __Usual[] { cUniqueAlias, 1, 8 }) + AllTrim(Str(new __Usual[] { (int)iExt }));
                }
                iExt++;
                nSel = Select(new __Usual[] { cUniqueAlias });
            }
            return cUniqueAlias;
        }

        public static string _wait()
        {
            return _wait(SR.GetString("WaitPrompt"));
        }

        public static string _wait(string prompt)
        {
            string cChar;
            Console.WriteLine();
            Console.Write(prompt);
            try
            {
                cChar = Console.ReadKey().KeyChar.ToString();
            }
            catch (InvalidOperationException)
            {
                // 0x40000 is the MB_TOPMOST flag, which keeps the box above other windows.
                MessageBox.Show(prompt + "\n" + "\n" + SR.GetString("WaitDialogText"), SR.GetString("WaitDialogTitle"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1, (MessageBoxOptions)0x00040000);
                cChar = "";
            }
            return cChar;
        }

        /// <summary>Check if a Psz is Empty.</summary>
        public static bool EmptyPSZ(PszString p)
        {
            return p.IsEmpty;
        }

        public static unsafe uint FPuts(void* pHandle, string c)
        {
            return FWriteLine(pHandle, c);
        }

        public static unsafe uint FPuts(void* pHandle, string c, uint dwCount)
        {
            return FWriteLine(pHandle, c, dwCount);
        }

        /// <summary>Translate Japanese characters to different language scripts.</summary>
        [Obsolete("'ToHira()' is not supported", true)]
        public static string ToHira(string s)
        {
            return s;
        }

        /// <summary>Convert a Psz value to a String value.</summary>
        /// <returns>String containing the text.</returns>
        public static string Psz2String(PszString p)
        {
            return (string)p;
        }

        /// <summary>Read a specified number of characters (bytes) from a file.</summary>
        /// <remarks>The FreadStr() function reads a string from a file and returns that string. The length of the read data is dependent on the dwCount parameter and the physical length of the requested data. </remarks>
        public static unsafe string FreadStr(void* pHandle, uint dwCount)
        {
            string pBuffer = "";
            RawRead(pHandle, ref pBuffer, dwCount, false);
            return pBuffer;
        }

        public static void InitSettings()
        {
            SetInternational("WINDOWS");
        }

        /// <summary>Return the tangent of an angle.</summary>
        public static double Tan(double n)
        {
            return Math.Tan(n);
        }

        /// <summary>Allocate a block of free (unused) memory, returning the address and indicating the status of the request.</summary>
        [Obsolete("'Buffer()' is not supported, use MemAlloc() and MemFree() instead", true)]
        public static string Buffer(uint n)
        {
            return null;
        }

        /// <summary>Return the Month value for a date back as a number indicating the position of the month in the calendar year.</summary>
        /// <param name="d">The date for which the position of the month is to be returned.</param>
        public static uint Month(__VODate d)
        {
            return (uint)d.Month;
        }

        /// <summary>Set the Exact setting and return its previous value.</summary>
        /// <param name="l">The new value for the setting.</param>
        /// <returns>The previous setting.</returns>
        public static bool SetExact(bool l)
        {
            bool lOld;
            lOld = Vulcan.Runtime.State.Exact;
            Vulcan.Runtime.State.Exact = l;
            return lOld;
        }

        /// <summary>Get the current Exact setting.</summary>
        public static bool SetExact()
        {
            return Vulcan.Runtime.State.Exact;
        }

        /// <summary>Set the codepage to use when reading strings.</summary>
        public static uint SetRddCodePage(uint d)
        {
            uint dwRet;
            dwRet = Vulcan.Runtime.State.RddCodePage;
            Vulcan.Runtime.State.RddCodePage = d;
            return dwRet;
        }

        /// <summary>Get the codepage to use when reading strings.</summary>
        public static uint SetRddCodePage()
        {
            return Vulcan.Runtime.State.RddCodePage;
        }

        /// <summary>Find the System.Type class for a RDD defined in this application.</summary>
        /// <param name="cRDDName">The name to look for.</param>
        /// <returns>The Type for the RDD or NULL if the RDD could not be found.</returns>
        internal static Type FindRddType(string cRDDName)
        {
            Type oType;
            Assembly[] aAssemblies;
            int nI;

            oType = null;
            Vulcan.Runtime.RegisteredRDD oRdd = Vulcan.Runtime.RegisteredRDD.Find(cRDDName);
            if (oRdd != null)
            {
                oRdd.Load();
                oType = oRdd.RddType;
            }
            if (oType == null)
            {
                aAssemblies = AppDomain.CurrentDomain.GetAssemblies();
                for (nI = 0; nI < aAssemblies.Length; nI++)
                {
                    oType = aAssemblies[nI].GetType(cRDDName, false, true);
                    if (oType != null)
                    {
                        break;
                    }
                }
            }

            return oType;
        }

        /// <summary>Create a new, possibly multi-dimensional, array.</summary>
        /// <param name="a">The number of elements in each dimension.</param>
        /// <returns>An empty array with the specified dimensions.</returns>
        [Vulcan.Internal.ClipperCallingConvention(new string[] { })]
        public static __Array ArrayNew(params __Usual[] a)
        {
            int uiCounter;
            int nElements;
            int[] aDimensions;

            nElements = a == null ? 0 : a.Length;
            if (nElements == 0)
            {
                return new __Array(new __Usual[0]);
            }
            else
            {
                aDimensions = new int[nElements];
                for (uiCounter = 1; uiCounter <= nElements; uiCounter++)
                {
                    // __GetFParam__ is 1-based, which is why the loop counts from 1 and stores at
                    // index uiCounter - 1.
                    __Usual oParam = __GetFParam__((uint)uiCounter, a);
                    if (!IsNumeric(oParam))
                    {
                        throw Vulcan.Error.ArgumentError("VULCANRTFUNCS.FUNCTIONS:ARRAYNEW", "wElementList", (uint)uiCounter, new __Array(new __Usual[] { oParam }));
                    }
                    aDimensions[uiCounter - 1] = (int)oParam;
                }
                return __Array.__ArrayNew(aDimensions);
            }
        }

        /// <summary>Create a Hex string from a Usual string or numeric.</summary>
        public static string AsHexString(__Usual u)
        {
            string cResult = "";
            StringBuilder oSB;
            if (IsString(u))
            {
                uint dwCount, dwSLen;
                dwSLen = (uint)((string)u).Length;
                oSB = new StringBuilder();
                for (dwCount = 1; dwCount <= dwSLen; dwCount++)
                {
                    // Each character becomes two hex digits followed by a space. For example, "AB"
                    // gives "41 42 ".
                    oSB.Append(string.Format("{0:X2}", (object)AscA(SubStr(new __Usual[] { (string)u, dwCount, 1 }))) + " ");
                }
                cResult = oSB.ToString();
            }
            else if (IsNumeric(u))
            {
                if (IsFloat(u))
                {
                    // A float is truncated to a long before it is formatted. For example, 255.9
                    // gives "000000FF".
                    cResult = string.Format("{0:X8}", (object)(long)u);
                }
                else
                {
                    cResult = string.Format("{0:X8}", __Usual.ToObject(u));
                }
            }
            return cResult;
        }

        /// <summary>Determines if the Debugger is allowed to break</summary>
        /// <returns>True means break is allowed, False means break is not allowed.</returns>
        public static bool CanBreak()
        {
            return Vulcan.Runtime.State.CanBreak;
        }

        /// <summary>Convert a string in the format "YYYYMMDD" to a date value.</summary>
        /// <param name="c">A string that contains a date value.</param>
        /// <returns>A date value.</returns>
        public static __VODate SToD(string c)
        {
            return CToD(c, "YYYYMMDD");
        }

        // Construct a valid date from 3 integers
        public static __VODate ConDate(uint nYear, uint nMonth, uint nDay)
        {
            // A two-digit year is placed in a century using the epoch. Years at or above EpochYear
            // are moved back 100 first. With EpochYear 30 and EpochCent 2000, the year 45 becomes
            // 1945 and the year 10 becomes 2010.
            if (nYear < 100u)
            {
                if (nYear >= Vulcan.Runtime.State.EpochYear)
                {
                    nYear -= 100u;
                }
                nYear += Vulcan.Runtime.State.EpochCent;
            }
            return new __VODate((int)nYear, (int)nMonth, (int)nDay);
        }

        /// <summary>Remove all records from the database in the current work area.</summary>
        /// <returns>True for success, false for failure.</returns>
        public static bool DBZap()
        {
            bool lRet = VODBZap();

            if (!lRet)
            {
                // On failure, the error handler's result becomes the return value, so a handler
                // can turn the failure into success.
                lRet = (bool)DoError("DBZAP");
            }
            return lRet;
        }

        /// <summary>Determine whether a name refers to an instance variable or a readable property of an object.</summary>
        /// <returns>1 or 2 for an instance variable, 3 for a property, 0 otherwise.</returns>
        public static uint IVarGetInfo(object o, string cName)
        {
            return ClassifyMember(o, cName, true);
        }

        /// <summary>Check if a value is a logic.</summary>
        /// <returns>True if type of the value is Logic, otherwise False.</returns>
        /// <seealso cref="UsualType" />
        public static bool IsLogic(__Usual u)
        {
            return u.IsLogic;
        }
    }
}
