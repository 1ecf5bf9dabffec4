using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.CompilerServices;
using System.Security;
using Vulcan;
using Vulcan.Internal;
using Vulcan.Runtime;
using Vulcan.RDD;

namespace VulcanRTFuncs
{
public sealed partial class Functions
{
	#region DBUseArea()
	[ClipperCallingConvention(new string[] { "lNew", "xDriver", "cName", "cAlias", "lShare", "lReadOnly", "aStru", "cDelim", "aHidden" })]
    public static Boolean
     DBUseArea(params __Usual[] __VaArgs__)
    {
        // Missing arguments take the defaults below. lShare defaults to the opposite of
        // SetExclusive(), and xDriver to the current default RDD.
        Boolean lOk;
        __Usual lNew = default(__Usual);
        __Usual xDriver = default(__Usual);
        __Usual cName = default(__Usual);
        __Usual cAlias = default(__Usual);
        __Usual lShare = default(__Usual);
        __Usual lReadOnly = default(__Usual);
        __Usual aStru = default(__Usual);
        __Usual cDelim = default(__Usual);
        __Usual uHidden = default(__Usual);
        Int32 nArgs = (__VaArgs__ == null) ? 0 : __VaArgs__.Length;
        if (nArgs > 0) lNew = __VaArgs__[0];
        if (nArgs > 1) xDriver = __VaArgs__[1];
        if (nArgs > 2) cName = __VaArgs__[2];
        if (nArgs > 3) cAlias = __VaArgs__[3];
        if (nArgs > 4) lShare = __VaArgs__[4];
        if (nArgs > 5) lReadOnly = __VaArgs__[5];
        if (nArgs > 6) aStru = __VaArgs__[6];
        if (nArgs > 7) cDelim = __VaArgs__[7];
        if (nArgs > 8) uHidden = __VaArgs__[8];

        Default(ref lNew, false);
        Default(ref cAlias, "");
        Default(ref lShare, !SetExclusive());
        Default(ref lReadOnly, false);
        Default(ref cDelim, "");
        Default(ref xDriver, RDDSetDefault());

        // The RDD list is built once and reused on every retry.
        __Array aHidden = __RddList(xDriver, uHidden);
        _RDDLIST aCl = __AllocRddList(aHidden);
        UInt32 nTry = 1;
        while (true)
        {
            // A non-empty structure array creates the file through DBCreate instead of opening an
            // existing one.
            if (!Empty(aStru))
            {
                lOk = DBCreate(cName, aStru, ATail(aHidden), lNew, cAlias, cDelim, true);
            }
            else
            {
                lOk = VODBUseArea((Boolean)lNew, aCl, (String)cName, (String)cAlias, (Boolean)lShare, (Boolean)lReadOnly);
            }
        
            if (lOk)  
                break ;
            // The error handler receives the attempt number. A return of 1 asks for another try;
            // anything else ends the loop and returns false.
            if (DoError("DBUSEAREA", nTry) != (__Usual)1)
                break;
            nTry++;
        }
        return lOk;
    }
    #endregion 
	#region FOpen()

	/// <summary>
	/// Open a File.
	/// This function opens a file using the default open mode.
	/// </summary>
	/// <param name="cFile">This indicates the name and location of the file to be opened.</param>
	/// <returns>This function returns a void pointer, which while it is not NULL indicates that the file has been opened.</returns>
	/// <reference cat="File Functions"/>
    /// <seealso cref="VulcanFileMode"/>
    public unsafe static void* 
    FOpen(String cFile) 
    {
        // Attributes 0 select the default open mode.
        return FOpen(cFile, 0);
    }
    
	/// <summary>
	/// Open a File.
	/// This function opens a file with the specified attributes.
	/// </summary>
	/// <param name="cFile">This indicates the name and location of the file to be opened.</param>
	/// <param name="dwAttributes">An unsigned long, these are the file's attributes.</param>
	/// <returns>This function returns a void pointer, which while it is not NULL indicates that the file has been opened.</returns>
	/// <reference cat="File Functions"/>
    /// <seealso cref="VulcanFileMode"/>
    public unsafe static void* 
    FOpen(String cFile, UInt32 dwAttributes) 
    {
        VulcanFileMode oOpenMode ;
        void* retVal ;
        oOpenMode = new VulcanFileMode(dwAttributes,0) ;
        retVal = OpenFileHandle(cFile, oOpenMode );
        return retVal;

    }
	#endregion
    #region RAtLine()
    /// <summary>
    /// The number of the line of text that contains the last occurrence of a specified character.
    /// This function determines the number of the line of text that contains the last occurrence of
    /// a specified character by scanning a string backwards.
    /// </summary>
    /// <param name="cSearch">The string to be located.</param>
    /// <param name="cTarget">The character string to be searched.</param>
    /// <returns>The function returns an unsigned long indicating the target line number.</returns>
    public static UInt32 RAtLine(String cSearch, String cTarget)
    {
        UInt32 Ret;
        UInt32 nArg = RAt(cSearch, cTarget);
        cTarget = Left(cTarget, nArg - 1);
        Ret = MemLines(cTarget);
        return Ret;
    }
    #endregion

	#region MemCAlloc()
	/// <summary>
	/// Allocates memory for an array of elements.
	/// This function allocates enough memory to contain a specified number of elements of a given size.
	/// </summary>
	/// <param name="wCount">The number of objects to allocate.</param>
	/// <param name="wElSize">The size of the objects to allocate.
	/// Generally you should use SIZEOF() for this value.</param>
	/// <returns>A pointer to the allocated memory.</returns>
	/// <reference cat="Memory Functions"/>
    [CLSCompliant(false)]
    public unsafe static void*
    MemCAlloc(UInt32 wCount, UInt32 wElSize) 
    {
        return MemAlloc( wCount * wElSize );
    }
	#endregion

    #region SwapInt()
    /// <summary>
    /// Swaps the high and low words of an int. Obsolete function.
    /// </summary>
    /// <param name="i">The int to swap</param>
    /// <returns>The swapped int</returns>
    public static int SwapInt(int i)
    {
        // The unsigned shift keeps the sign bit from spreading into the low word. 0x12345678 gives
        // 0x56781234, and 0x80000001 gives 0x00018000.
        return (i << 16) | (int)((uint)i >> 16);
    }
    #endregion

    #region File()
    /// <summary>
    /// Does the file exist?
    /// This function determines if a disk file exists.
    /// </summary>
    /// <param name="cFileSpec">The disk file to be found.</param>
    /// <returns>Returns a logic value. If the file exists the function returns true (.t.), otherwise it will return false (.f.).
    /// A second return value is stored in <see cref="State.FPathName"/> indicating the path that was found or searched.
    /// </returns>
    /// <category>Disk</category>
    public static Boolean File(String cFileSpec)
    {
        // Lookup order for a plain name: as given (relative to the current directory), then
        // State.Default, then each entry of State.PathArray, or of PATH when that array is empty.
        // The first hit wins. cFileSpec must not be null, or IndexOfAny throws.
        Boolean bResult;
        String sCurrentPath = "";
        // The reset comes first because the later checks for "" use it to tell whether a
        // State.Default candidate was already recorded.
        State.FPathName = "";
        if (cFileSpec.IndexOfAny(new char[] { '*', '?' }) == -1)
        {
            bResult = System.IO.File.Exists(cFileSpec);
            // A rooted name is never looked for elsewhere; only relative names fall back to the
            // search list.
            if (!bResult && !System.IO.Path.IsPathRooted(cFileSpec))
            {
                if (!String.IsNullOrEmpty(State.Default))
                {
                    sCurrentPath = System.IO.Path.Combine(State.Default, cFileSpec);
                    State.FPathName = sCurrentPath;
                    bResult = System.IO.File.Exists(sCurrentPath);
                    if (bResult)
                    {
                        State.FPathName = System.IO.Path.GetFullPath(sCurrentPath);
                    }
                }



                if (!bResult)
                {
                    Int32 nPath;
                    String[] aPath = State.PathArray;
                    Int32 nPathCount = aPath.Length;
                    if (nPathCount == 0)
                    {
                        sCurrentPath = Environment.GetEnvironmentVariable("PATH");
                        if (sCurrentPath != null)
                        {
                            // Quotes are stripped so that quoted entries combine into usable
                            // paths. Empty entries from doubled ';' are dropped.
                            sCurrentPath = sCurrentPath.Replace("\"","") ;
                            aPath = sCurrentPath.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                            nPathCount = aPath.Length;
                        }
                    }
                    // On a miss with no State.Default candidate, FPathName reports the first
                    // search directory combined with the name.
                    if (nPathCount > 0 && State.FPathName == "")
                    {
                        State.FPathName = System.IO.Path.Combine(aPath[0], cFileSpec);
                    }

                    for (nPath = 1; nPath <= nPathCount; nPath++)
                    {
                        sCurrentPath = System.IO.Path.Combine(aPath[nPath - 1], cFileSpec);
                        bResult = System.IO.File.Exists(sCurrentPath);
                        if (bResult)
                        {
                            State.FPathName = System.IO.Path.GetFullPath(sCurrentPath);
                            break;
                        }
                    }
                }
            }
            else
            {
                // This branch runs when the file was found directly or when the name is rooted.
                // Either way FPathName is the full path of cFileSpec.
                State.FPathName = System.IO.Path.GetFullPath(cFileSpec);
            }

        }
        else
        {
            // With '*' or '?' the name is a pattern. Directory.GetFiles lists the matches in its
            // directory part, and the first entry returned is reported.
            String[] sResult;
            if (System.IO.Path.IsPathRooted(cFileSpec))
            {
                sResult = System.IO.Directory.GetFiles(System.IO.Path.GetDirectoryName(cFileSpec), System.IO.Path.GetFileName(cFileSpec));
                bResult = sResult.Length > 0;
                if (bResult)
                {
                    State.FPathName = sResult[0];
                }
                else
                {
                    State.FPathName = cFileSpec;
                }
            }
            else
            {
                // A relative pattern is first resolved against the current directory. The same
                // State.Default and search-path fallbacks follow as for a plain name.
                sCurrentPath = System.IO.Path.Combine(Environment.CurrentDirectory, cFileSpec);
                sResult = System.IO.Directory.GetFiles(System.IO.Path.GetDirectoryName(sCurrentPath), System.IO.Path.GetFileName(sCurrentPath));
                bResult = sResult.Length > 0;
                if (bResult)
                {
                    State.FPathName = sResult[0];
                }
                else
                {
                    State.FPathName = sCurrentPath;
                }

                if (!bResult && !String.IsNullOrEmpty(State.Default))
                {
                    sCurrentPath = System.IO.Path.Combine(State.Default, cFileSpec);
                    sResult = System.IO.Directory.GetFiles(System.IO.Path.GetDirectoryName(sCurrentPath), System.IO.Path.GetFileName(sCurrentPath));
                    bResult = sResult.Length > 0;
                    if (bResult)
                    {
                        State.FPathName = sResult[0];
                    }
                }
                if (!bResult)
                {
                    Int32 nPath;
                    String[] aPath = State.PathArray;
                    Int32 nPathCount = aPath.Length;

                    if (nPathCount == 0)
                    {
                        sCurrentPath = Environment.GetEnvironmentVariable("PATH");
                        if (sCurrentPath != null)
                        {
                            sCurrentPath = sCurrentPath.Replace("\"", "");
                            aPath = sCurrentPath.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                            nPathCount = aPath.Length;
                        }
                    }

                    if (nPathCount > 0 && State.FPathName == "")
                    {
                        State.FPathName = System.IO.Path.Combine(aPath[0], cFileSpec);
                    }

                    for (nPath = 1; nPath <= nPathCount; nPath++)
                    {
                        sCurrentPath = System.IO.Path.Combine(aPath[nPath - 1], cFileSpec);
                        sResult = System.IO.Directory.GetFiles(System.IO.Path.GetDirectoryName(sCurrentPath), System.IO.Path.GetFileName(sCurrentPath));
                        bResult = sResult.Length > 0;
                        if (bResult)
                        {
                            State.FPathName = sResult[0];
                            break;
                        }
                    }
                }
            }
        }
        return bResult;
    }

    #endregion
    #region Occurs()
    /// <summary>
    /// The number of times a specific character or character string appears in another string.
    /// </summary>
    /// <param name="cSearch">The character string to be counted.</param>
    /// <param name="cTarget">The character string to be searched.</param>
    /// <returns>An UInt32 indicating the number of times the specified character string appears in another string.</returns>
    public static UInt32 Occurs(String cSearch, String cTarget)
    {
        return Occurs3(cSearch, cTarget, 0);
    }
    #endregion
    #region SEval()
    /// <summary>
    /// Evaluate a string.
    /// </summary>
    /// <param name="cString">The string to evaluate.</param>
    /// <param name="cbBlock">A codeblock that describes how to evaluate the string.</param>
    /// <returns>
    /// Returns a string containing the result of evaluating the specified string with the specified codeblock.
    /// </returns>
    /// <seealso cref="SEval(String,Codeblock, Int32)"/>
    /// <seealso cref="SEval(String,Codeblock, Int32, Int32)"/>
    /// <seealso cref="SEval(String,Codeblock, __Usual, __Usual)"/>
    public static String SEval(String cString, Codeblock cbBlock)
    {
        // The argument numbers 1 and 2 in these errors match the parameter positions.
        if (cString == null)
            throw Error.NullArgumentError("VULCANRTFUNCS.FUNCTIONS:SEVAL", nameof(cString), 1);
        if (cbBlock == null)
            throw Error.NullArgumentError("VULCANRTFUNCS.FUNCTIONS:SEVAL", nameof(cbBlock), 2);

        return _SEvalHelper(cString, cbBlock, 1, cString.Length);
    }

    /// <summary>
    /// Evaluate a string.
    /// </summary>
    /// <param name="cString">The string to evaluate.</param>
    /// <param name="cbBlock">A codeblock that describes how to evaluate the string.</param>
    /// <param name="nStart">The index of the starting character in the string at which parsing should start.</param>
    /// <returns>
    /// Returns a string containing the result of evaluating the specified string with the specified codeblock.
    /// </returns>
    /// <seealso cref="SEval(String,Codeblock)"/>
    /// <seealso cref="SEval(String,Codeblock, Int32, Int32)"/>
    /// <seealso cref="SEval(String,Codeblock, __Usual, __Usual)"/>
    public static String SEval(String cString, Codeblock cbBlock, Int32 nStart)
    {
        if (cString == null)
            throw Error.NullArgumentError("VULCANRTFUNCS.FUNCTIONS:SEVAL", nameof(cString), 1);
        if (cbBlock == null)
            throw Error.NullArgumentError("VULCANRTFUNCS.FUNCTIONS:SEVAL", nameof(cbBlock), 2);

        // The count is the full string length, whatever nStart is.
        return _SEvalHelper(cString, cbBlock, nStart, cString.Length);
    }

    /// <summary>
    /// Evaluate a string.
    /// </summary>
    /// <param name="cString">The string to evaluate.</param>
    /// <param name="cbBlock">A codeblock that describes how to evaluate the string.</param>
    /// <param name="nStart">The index of the starting character in the string at which parsing should start.</param>
    /// <param name="nCount">The number of characters to evaluate.</param>
    /// <returns>
    /// Returns a string containing the result of evaluating the specified string with the specified codeblock.
    /// </returns>
    /// <seealso cref="SEval(String,Codeblock)"/>
    /// <seealso cref="SEval(String,Codeblock, Int32)"/>
    /// <seealso cref="SEval(String,Codeblock, Int32, Int32)"/>
    public static String SEval(String cString, Codeblock cbBlock, __Usual nStart, __Usual nCount)
    {
        if (cString == null)
            throw Error.NullArgumentError("VULCANRTFUNCS.FUNCTIONS:SEVAL", nameof(cString), 1);
        if (cbBlock == null)
            throw Error.NullArgumentError("VULCANRTFUNCS.FUNCTIONS:SEVAL", nameof(cbBlock), 2);

        Int32 nActualStart = 0; Int32 nActualCount = 0;
        // Start and count passed as usuals are turned into concrete values against the string
        // length before the evaluation.
        _xEvalCheckArgs(cString.Length, nStart, nCount, ref nActualStart, ref nActualCount);

        return _SEvalHelper(cString, cbBlock, nActualStart, nActualCount);
    }

    /// <summary>
    /// Evaluate a string.
    /// </summary>
    /// <param name="cString">The string to evaluate.</param>
    /// <param name="cbBlock">A codeblock that describes how to evaluate the string.</param>
    /// <param name="nStart">The index of the starting character in the string at which parsing should start.</param>
    /// <param name="nCount">The number of characters to evaluate.</param>
    /// <returns>
    /// Returns a string containing the result of evaluating the specified string with the specified codeblock.
    /// </returns>
    /// <seealso cref="SEval(String,Codeblock)"/>
    /// <seealso cref="SEval(String,Codeblock, Int32)"/>
    /// <seealso cref="SEval(String,Codeblock, __Usual, __Usual)"/>
    public static String SEval(String cString, Codeblock cbBlock, Int32 nStart, Int32 nCount)
    {
        return _SEvalHelper(cString, cbBlock, nStart, nCount);
    }

    #endregion 
    #region  MBStuff()
    /// <summary>
    /// Insert a character string into a character string after deleting an indicated number of characters.
    /// This function deletes a specified number of characters from a target character string, and then inserts
    /// a specified character string into the target string at the position where the deletion began.
    /// </summary>
    /// <param name="cTarget">The character string containing the receptacle for the Stuffing.</param>
    /// <param name="nStart">The position in cTarget where Stuffing will take place.</param>
    /// <param name="nDelete">The number of characters in cTarget to be deleted before Stuffing begins.</param>
    /// <param name="cInsert">The character string to be inserted into cTarget.</param>
    /// <returns>The function returns a character string equal to cTarget with cInsert Stuffed into it.</returns>
    public static String MBStuff(String cTarget, UInt32 nStart, UInt32 nDelete, String cInsert)
    {
        return Stuff(cTarget, nStart, nDelete, cInsert);
    }
    #endregion
    #region SqRt()
    /// <summary>
    /// Determine the square root of a value.
    /// </summary>
    /// <param name="n">A real number.</param>
    /// <returns>The function returns a number indicating the square root of n.</returns>
    public static double SqRt(double n)
    {
        return Math.Sqrt(n);
    }
    #endregion
    #region DynToOldSpaceFloat()
    /// <summary>
    /// [obsolete] Not supported in Vulcan.NET.
    /// </summary>
    /// <param name="f">reserved.</param>
    /// <returns>A zero __VOFloat.</returns>
    [Obsolete("DynToOldSpaceFloat() is not supported (FLOAT is not a reference type in Vulcan.NET)",true)]
    public static __VOFloat DynToOldSpaceFloat(__VOFloat f)
    {
        return new __VOFloat(0d, 0, 0);
    }
    #endregion

	#region FRead()

	/// <summary>
	/// Read a series of bytes from the specified file.
	/// This function reads a specified number of bytes, starting at the file's internal read/write pointer, into a character string.
	/// </summary>
	/// <param name="pHandle">Specifies the file handle.</param>
	/// <param name="refC">Specifies the character buffer into which the specified bytes should be read.</param>
	/// <param name="dwCount">The number of bytes to be read from the file.</param>
    /// <returns>The number of bytes read. To verify that dwCount of bytes were actually read, compare this return with dwCount.</returns>
	/// <reference cat="File Functions"/>
    /// <seealso cref="FReadStr"/>
    public unsafe static UInt32 
    FRead(void* pHandle, ref String refC, UInt32 dwCount) 
    {
        return RawRead(pHandle, ref refC, dwCount, false);
    }
	#endregion
    #region SetDecimal()
    /// <summary>
    /// Set the numeric decimal precision.
    /// This function sets the decimal precision used when converting Float values to strings.
    /// </summary>
    /// <param name="n">A numeric value.</param>
    /// <returns>The function returns the previous setting of this function.</returns> 
    public static UInt32 SetDecimal(UInt32 n)
    {//SET_DECIMALS
        // The setting in force before the call is returned.
        UInt32 Ret = State.Decimals;
        State.Decimals = (uint)n;
        return Ret;
    }
    /// <summary>
    /// Get the numeric decimal precision.
    /// </summary>
    /// <returns>The function returns the current setting.</returns> 
    public static UInt32 SetDecimal()
    {//SET_DECIMALS
        return State.Decimals;
    }

    #endregion

    #region CDoW()
    /// <summary>
    /// The name of the day of the week from a date value.
    /// </summary>
    /// <param name="d">A valid date.</param>
    /// <returns>The function returns a string indicating the day of the week for d.</returns>
    public static string
    CDoW(__VODate d)
    {
        // The day name follows the current culture, e.g. "Monday" under en-US. The empty date
        // gives "".
        return d.IsEmpty ? "" : d.ToDateTime().ToString("dddd");
    }
    #endregion
    #region  FFUnLock()
    /// <summary>
    /// Unlock sections of files.
    /// This function unlocks a section of a file.
    /// </summary>
    /// <param name="pHandle">A file handle retrieved by FOpen().</param>
	/// <param name="lOffset">
    /// Specifies the number of bytes from the start of the file where the unlocked section begins.</param>
    /// <param name="dwLength">
    /// The number of bytes to unlock.</param>
    ///	<returns>
    /// TRUE if successful, otherwise FALSE.  Call FError() to retrieve the operating
    /// system error.</returns>
    [SuppressUnmanagedCodeSecurity]
    public static unsafe Boolean FFUnlock(void* pHandle, Int32 lOffset, UInt32 dwLength)
    {
        Boolean bResult;
        // Only the low 32 bits of offset and length are passed and the high parts are zero, so the
        // range lies within the first 4 GB. lOffset is reinterpreted as unsigned.
        bResult = UnlockFile((IntPtr)pHandle, (UInt32)lOffset, 0,
                             dwLength, 0);

        // A failure sets NetErr() and stores the OS error for FError(); a success clears both.
        if (!bResult)
        {
            NetErr(true);
            Functions.__SetFError();
        }
        else
        {
            NetErr(false);
            FError(0);
        }
        return bResult;
    }
    #endregion
    #region OrdlisTadd()
    ///<summary>
    /// Adds order bags or orders to list of active orders
    /// </summary>
    /// <param name="__VaArgs__">The order bag name and the order to add.</param>
    /// <returns>true if successful, otherwise the result of the error handler</returns>
    [ClipperCallingConvention(new string[] { "cOrdBag", "uOrder" })]
    public static Boolean OrdListAdd(params __Usual[] __VaArgs__)
    {
        Boolean lOk;
        __Usual cOrdBag = default(__Usual);
        __Usual uOrder = default(__Usual);
        if (__VaArgs__ != null && __VaArgs__.Length > 0)
            cOrdBag = __VaArgs__[0];
        if (__VaArgs__ != null && __VaArgs__.Length > 1)
            uOrder = __VaArgs__[1];


        // Arguments that were not passed stay NIL.
        lOk = VODBOrdListAdd((String)cOrdBag, uOrder);
        if (!lOk)
        {
            // On failure, the error handler's return value converted to Boolean becomes the
            // result.
            lOk = (Boolean)DoError("ORDLISTADD");
        }

        return lOk;

    }

    #endregion

    #region Start internal helper functions

    // internal function to convert String to PszString
    internal unsafe static PszString ToScratchPsz(String s)
    {
        // Convert the String into an array of bytes, null-terminate
        System.Text.Encoding Enc = System.Text.Encoding.GetEncoding(1252);
        // Code page 1252 is the runtime's one-byte character set. Characters it lacks are substituted, and
        // the byte count can differ from s.Length.
        byte[] pArrayChar = Enc.GetBytes(s);
        Int32 nLength = pArrayChar.Length;

        // The extra byte holds the terminating zero written below.
        State.ScratchDataSize = nLength + 1;
        byte* pData = State.ScratchData;
        // Copy the characters
        System.Runtime.InteropServices.Marshal.Copy(pArrayChar, 0, (IntPtr)pData, nLength);
        pData[nLength + 1 - 1] = (byte)0;

        return new PszString((IntPtr)pData);
    }

    #endregion
    #region FFlush()
    /// <summary>
    /// Flush file data.
    /// This function flushes any cached data for a file to disk.
    /// </summary>
    /// <param name="pHandle">A file handle as returned by an open type function (e.g. FOpen).</param>
    /// <reference cat="File Functions"/>
    /// <seealso cref="FOpen" />
    public unsafe static void FFlush(void* pHandle)
    {
        FCommit(pHandle);
    }
    #endregion
    #region FWrite()
    /// <summary>
    /// Writes a string to a file.
    /// This function writes a character string to the current position in a file handle.
    /// </summary>
    /// <param name="pHandle">A valid file handle as returned by an open type function (for example FOpen).</param>
    /// <param name="c">The character string to write.</param>
    /// <returns>If the function succeeds, the return value is the number of bytes actually written. If the function fails, the return value is 0 (zero).
    ///</returns>
    /// <reference cat="File Functions"/>
    public unsafe static UInt32 FWrite(void* pHandle, string c)
    {
        return FWrite(pHandle, c, (uint)c.Length);
    }

    /// <summary>
    /// Write a string.
    /// Writes a specified string as a sequence of bytes.
    /// </summary>
    /// <param name="pHandle">Specifies the file handle.</param>
    /// <param name="c">Specifies the character buffer which is to be written to the file.</param>
    /// <param name="dwCount">Specifies the number of bytes to be written.</param>
    /// <returns>The return value is the number of bytes actually written. If the function fails the return value is 0 (zero).</returns>
    /// <reference cat="File functions" />
    public unsafe static UInt32 FWrite(void* pHandle, String c, UInt32 dwCount)
    {
        return RawWrite(pHandle, c, dwCount, false);
    }
    #endregion

    #region VODBBuffRefresh()
    /// <summary>
    /// Refresh the record buffer for a work area.
    /// </summary>
    /// <returns>This function returns TRUE if the refresh succeeded.</returns>
    public static Boolean
    VODBBuffRefresh()
    {
        Boolean bResult = false; 
        RDDBase pWA;
        Object result;
        pWA = CurrentWorkareaOrFail("VULCANRTFUNCS.FUNCTIONS:VODBBUFFREFRESH");

        // When there is no current work area, false is returned.
        if (pWA != null)
        {
            // Locking the work area keeps the refresh from interleaving with other threads that
            // lock the same object.
            lock(pWA)
            {
                result = false;
                bResult = pWA.RecInfo(0,Vulcan.RDD.DBRecordInfo.Refresh, ref result);
                return bResult;
            }
        }
        return bResult;
    }
	#endregion
    #region MEMORY()
    /// <summary>
    /// [obsolete] Not supported in Vulcan.NET.
    /// </summary>
    /// <returns>Always 0</returns>
    [Obsolete("'Memory()' is not supported",true)]
    public static UInt32 Memory(Int32 iFunc) { return 0; }
    #endregion
    #region ADel()
    /// <summary>
    /// Deletes an element from an array.
    /// This function routine deletes an element from an array.
    /// </summary>
    /// <param name="a">An array variable</param>
    /// <param name="nPos">The element number to delete.</param>
    /// <returns>The array after the deletion has taken place</returns>
    public static __Array ADel(__Array a, UInt32 nPos)
    {
        // The array keeps its length because the NIL added below fills the freed slot at the end;
        // e.g. three elements stay three, with NIL last.
        a.RemoveAt((int)nPos);
        // re-add the nil value so the dimension will be correct.
        AAdd(a,__Usual._NIL);
        return a;
    }
    #endregion 
    #region Stringformatting of floats

    /// <summary>
    /// Format a floating-point number to a string.
    /// </summary>
    /// <param name="voflSource">The value to format.</param>
    /// <param name="uiLen">The maximum length of the output string, or UInt32.MaxValue for automatic length.</param>
    /// <param name="uiDec">The number of digits to the right of the decimal point.</param>
    /// <returns>The formatted string.</returns>
    internal static String FormatFloatField(__VOFloat voflSource, uint uiLen, uint uiDec)
	{
		// The field is laid out in two passes: FormatFloat first gets a wider width, then the
		// surplus leading characters are removed until the text fits uiLen, and a minus sign that
		// was in that surplus is put back.
		String sRet;
		Boolean bAutoLen = false;
		Boolean bNegative = false; // flag to tell whether a number is negative
		Boolean bPositive = true; // flag to indicate if leading spaces need to be trimmed

		// UInt32.MaxValue asks for automatic length. The integer part gets what is left of a
		// 30-character field after the decimals and the separator; e.g. uiDec = 2 gives uiLen =
		// 27.
		if (uiLen == UInt32.MaxValue)
		{   // uiLen is how much total space is available.
			//  the -1 is to account for the decimal place.
			bAutoLen = true;
			uiLen = 30u - uiDec - 1u;
		}
		uint uiWholeLen = uiLen;
		if (uiDec != 0)
		{
			// FormatFloat is asked for uiDec + 1 more characters than uiLen; e.g. uiLen = 10 and
			// uiDec = 2 request 13. The loop below shaves those extra characters off the front
			// again.
			uiWholeLen = uiLen + uiDec + 1; // space for the decimal separator
		}

        // A value that carries more decimals than the field shows is first cut down to uiDec, so
        // FormatFloat never receives more decimals than requested.
        if ((uint)voflSource.Decimals > uiDec)
        {
            voflSource = (__VOFloat)TruncateToDecimals(voflSource, uiDec);
        }

		sRet = FormatFloat(voflSource,uiWholeLen, uiDec, State.Digits);

		// A leading '*' means FormatFloat could not fit the number. The asterisks are only cut to
		// uiLen, never padded.
		if (sRet[0]==(char)42)  // '*'
		{
			if (sRet.Length > uiLen)
			{
				sRet = sRet.Substring(0,(int)uiLen);
			}
		}
		else
		{
			StringBuilder sbField = new StringBuilder(sRet);
			if (bAutoLen)
			{
				// In automatic mode every leading space goes, so the result has no fixed width.
				while (sbField[0] == ' ')
				{
					sbField.Remove(0,1);
				}
			}
			else
			{
				// At most uiWholeLen - uiLen leading spaces or signs are removed, stopping at the
				// first other character. A removed '-' is remembered so it can be put back.
				while (bPositive && uiWholeLen > uiLen)
				{
					if (sbField[0] == ' ')
					{
						sbField.Remove(0,1);
						uiWholeLen--;
					}
					else if (sbField[0] == '-')
					{
						bNegative = true;
						sbField.Remove(0,1);
						uiWholeLen--;
					}
					else if (sbField[0] == '+')
					{
						sbField.Remove(0,1);
						uiWholeLen--;
					}
					else
					{
						bPositive = false;
					}
				}
			}
			if (bNegative)
			{
				// bPositive still true means the budget ran out before a digit was reached, so
				// there is no room left to put the '-' back.
				if (!bPositive)
				{
					sbField.Insert(0,'-');
				}
				else
				{
					// Retrying with one decimal fewer frees one character for the integer part.
					// The recursion ends at uiDec = 0.
					if (uiDec != 0)
					{
						return FormatFloatField(voflSource, uiLen, uiDec-1);	// push out length
					}
					// we couldn't push it out, so we need to have a bunch of asterisks.
					StringBuilder sbStars = new StringBuilder();
					return sbStars.Insert(0,"*",(int)uiLen).ToString();
				}
			}

			// The result is at most uiLen characters; a shorter text is returned as is, without
			// padding.
			sRet = sbField.ToString(0, Math.Min((int)uiLen , sbField.Length));
		}
		return sRet;
	}
	#endregion
    #region   EnforceNumeric()
    public static void EnforceNumeric(ref __Usual refu)
    {
        // NIL becomes 0 and numeric values are left unchanged. Any other type throws a data type
        // error for argument 1.
        if (refu == __Usual._NIL)
            refu = 0;
        else if (!refu.IsNumeric)
        {//It's an error
            throw Error.DataTypeError("EnforceNumeric", "refu", 1, new __Array(new __Usual[] { refu }));
        }
    }
	#endregion

	#region IVarListClass

	/// <summary>
	/// List all variables in a class.
	/// This function returns an array of the variables contained in a class.
	/// </summary>
	/// <param name="sClassName">A string containing the name of the class to analyze.</param>
	/// <returns>A reference to a newly created array containing the variable names, or NULL when the class is not found.</returns>
    /// <seealso cref="IvarGet" />
    /// <seealso cref="IvarPut" />
    /// <reference cat="Info Functions"/>
	public static __Array
	IVarListClass(String sClassName)
	{
        __Array r = null;

        System.Type type = __FindClass(sClassName);

        // When the class is not found, null is returned, not an empty array.
        if (type != null)
            r = GetMemberNames(type);

        return r;
    }
	#endregion

	#region MemGrpCAlloc()

	/// <summary>
    /// [obsolete] Allocates a group of memory; the function will return the same as MemCAlloc(nCount, nElSize)
    /// Not supported in Vulcan.NET.
	/// </summary>
	/// <param name="nGroup">A number
	/// </param>
	/// <param name="wCount">The number of objects to allocate.</param>
	/// <param name="wElSize">The size of the objects to allocate.
	/// Generally you should use SIZEOF() for this value.</param>
	/// <returns>A pointer to the allocated memory.</returns>
	/// <reference cat="Memory Functions"/>
    [Obsolete("'MemGrpCAlloc()' is not supported, returning MemCAlloc in stead", true)]
    public unsafe static void*
    MemGrpCAlloc(UInt32 nGroup, UInt32 wCount, UInt32 wElSize) 
    {
        // nGroup is ignored. Since the member is marked obsolete as an error, calls to it do not
        // compile.
        return MemCAlloc(wCount, wElSize);
    }
	#endregion 

    #region ConcatAtom3()
    /// <summary>
    /// Concatenate three symbols.
    /// This function concatenates three symbols to create a single symbol.
    /// </summary>
    /// <param name="s1">An atom.</param>
    /// <param name="s2">An atom.</param>
    /// <param name="s3">An atom.</param>
    /// <returns>This function returns a symbol composed of the three symbols.</returns>
    /// <seealso cref="ConCatAtom" />
    /// <seealso cref="ConCatAtom4" />
    public static __Symbol ConcatAtom3(__Symbol s1, __Symbol s2, __Symbol s3)
    {
        return new __Symbol(s1, s2, s3);
    }
    #endregion
    #region UpperA()
	/// <summary>
	/// Convert a string to uppercase.
	/// This function converts a string to uppercase.
	/// </summary>
	/// <param name="c">The string to be converted to uppercase.</param>
	/// <returns>This function returns the converted string.</returns>
	/// <reference cat="Character String Functions"/>
    public static string UpperA(ref string c)
    {
        // Both the caller's variable and the return value get the upper-case text. ToUpper follows
        // the current culture.
        c = c.ToUpper();
        string t = c;
        return t;
    }
    #endregion
    #region FReadLine()
    /// <summary>
    /// Read a line from a text file.
    /// </summary>
    /// <param name="pHandle">Specifies the file handle.</param>
	/// <returns>The line that was read.</returns>
	/// <reference cat="File Functions"/>
    /// <seealso cref="FReadStr" />
    /// <seealso cref="FWrite" />
    public unsafe static String 
    FReadLine(void* pHandle)
    {
        return FReadLine(pHandle, 0);
    }
	#endregion

	#region OS()

	/// <summary>
	/// Get the version of the operating system.
	/// This function returns a string describing the operating system version currently in use.
	/// </summary>
	/// <returns>A string describing the operating system.</returns>
	/// <reference cat="System Functions"/>
	/// <seealso cref="Version" />
	public static string OS(params object[] args)
	{
		string sRet;
		OperatingSystem os;
		string os_version = "";

		os = Environment.OSVersion;
		if (os.Platform == PlatformID.Win32S)
		{
			os_version = "Win32s on Windows 3.1";
		}
		else if(os.Platform == PlatformID.Win32Windows)
		{
            // A Windows 9x version not listed here leaves the name empty.
            if (os.Version.Major == 4)
            {  /* Windows 95, 98 */
                if (os.Version.Minor == 0)
                {
                    os_version = "Windows 95";
                }
                else if (os.Version.Minor == 10)
                {
                    os_version = "Windows 98";
                    if (os.Version.Build == 2222)
                    {
                        os_version = "Windows 98 SE";
                    }
                }
                else if (os.Version.Minor == 90)
                {
                    os_version = "Windows ME";
                }
            }
        }
		else if (os.Platform == PlatformID.Win32NT)
		{
            // http://www.msdn.microsoft.com/en-us/library/ms724429(VS.85).aspx
            // Caption 	    Version 	ProductType
            //Windows 2000 	5.0         1 (VER_NT_WORKSTATION) *default
            //Windows XP 	5.1         1 (VER_NT_WORKSTATION) *default
            //Windows Server 2003 	5.2 	3 (VER_NT_SERVER)
            //Windows Vista 	6.0 	1 (VER_NT_WORKSTATION)
            //Windows Server 2008 	6.0 	3 (VER_NT_SERVER)
            // Differentiate winnt from win2000/xp

            os_version = "Windows NT";
            // Without arguments, only major version 5 is named, always as Windows 2000. With any
            // argument, 5.0, 5.1 and 5.2 are told apart. Other NT versions stay "Windows NT" in
            // both cases.
            if (args.Length == 0)
            {
                if (os.Version.Major == 5)
                {
                    os_version = "Windows 2000";
                }
            }
            else
            {
                if (os.Version.Major == 5)
                {
                    if (os.Version.Minor == 0)
                    {
                        os_version = "Windows 2000";
                    }
                    else if (os.Version.Minor == 1)
                    {
                        os_version = "Windows XP";
                    }
                    else if (os.Version.Minor == 2)
                    {
                        os_version = "Windows 2003 Server";
                    }
                    else
                        os_version = os.ToString();
                }
            }
        }
        else
        {
            os_version = os.ToString();
        }

        // The OSVersion resource string receives the name and the four version parts as {0} to
        // {4}.
        sRet = string.Format(SR.GetString("OSVersion"), os_version, os.Version.Major, os.Version.Minor, os.Version.Build, os.Version.Revision);

		return sRet;
	}
	#endregion
    #region  OLDSPACEFree()
    /// <summary>
    /// [obsolete] Free memory allocated by OldSpaceAlloc().
    /// </summary>
    /// <param name="p">A pointer to block of memory previously allocated with OldSpaceAlloc.</param>
    public static unsafe void OldSpaceFree(PszString p)
    {
        MemFree((void*)p);
    }
    #endregion
    #region AScanBinExact()
    /// <summary>
    /// Scan a sorted array for an exact match using binary search.
    /// </summary>
    /// <param name="a">An array which has been sorted in ascending order.</param>
    /// <param name="seekVal">The value to search for.</param>
    /// <returns>The function returns the element number where seekVal was found.</returns>
    public static UInt32 AScanBinExact(__Array a, __Usual seekVal)
    {
        return BinarySearchArray(a, seekVal, true);
    }
    #endregion 
    #region  SetRTRegInt()
    /// <summary>
    /// Store an integer value in the specified key of the registry.
    /// The value is stored as a DWORD under Software\ComputerAssociates\CA-Visual Objects Applications in the HKEY_CURRENT_USER tree,
    /// and also replaced under HKEY_LOCAL_MACHINE when it already exists there.
    /// </summary>
    /// <param name="cSubKey">Specifies the name of the subkey that the value needs to be stored in.</param>
    /// <param name="cKeyName">Specifies the name of the key the value will be written to</param>
    /// <param name="nKeyVal">Specifies the value of the key</param>
    /// <returns>TRUE if the key exists after writing.</returns>
    public static Boolean SetRTRegInt(String cSubKey, String cKeyName, UInt32 nKeyVal)
    {
        bool bllRegChanged;
        string cRegPath = "";
#pragma warning disable 618
        // The machine-wide value is only replaced when it already exists, because
        // Registry.GetValue returns null for a missing key or value. Any failure, such as lacking
        // write access, is ignored.
        cRegPath = @"HKEY_LOCAL_MACHINE\Software\ComputerAssociates\CA-Visual Objects Applications";
#pragma warning restore 618
        if (!String.IsNullOrEmpty(cSubKey))
        {
            cRegPath += @"\" + cSubKey;
        }

        try
        {
            if (Microsoft.Win32.Registry.GetValue(cRegPath, cKeyName, null) != null)
            {
                Microsoft.Win32.Registry.SetValue(cRegPath, cKeyName, nKeyVal);
            }
        }
        catch { }

#pragma warning disable 618
        cRegPath = @"HKEY_CURRENT_USER\Software\ComputerAssociates\CA-Visual Objects Applications";
#pragma warning restore 618
        if (!String.IsNullOrEmpty(cSubKey))
        {
            cRegPath += @"\" + cSubKey;
        }

        try
        {
            // SetValue creates the per-user key when it is missing; failures are ignored here too.
            Microsoft.Win32.Registry.SetValue(cRegPath, cKeyName, nKeyVal);
        }
        catch { }
        // The result only checks that a value exists afterwards, so a value left from earlier also
        // yields true.
        bllRegChanged = (Microsoft.Win32.Registry.GetValue(cRegPath, cKeyName, null) != null);
        return bllRegChanged;
    }
    #endregion
    #region SoundEx()
    /// <summary>
    /// Maps one upper-case letter to its Soundex class: vowels and Y to 'A', H and W to 'S',
    /// consonant groups to '1' to '6'. Anything else, lower-case letters included, gives '\0'.
    /// </summary>
    internal static char _SoundExChar(char c)
    {
        char retValue = '\0';
        if ("AEIOUY".IndexOf(c) != -1)
            retValue = 'A';
        else if ("HW".IndexOf(c) != -1)
            retValue = 'S';
        else if ("BFPV".IndexOf(c) != -1)
            retValue = '1';
        else if ("CGJKQSXZ".IndexOf(c) != -1)
            retValue = '2';
        else if ("DT".IndexOf(c) != -1)
            retValue = '3';
        else if (c == 'L')
            retValue = '4';
        else if ("MN".IndexOf(c) != -1)
            retValue = '5';
        else if (c == 'R')
            retValue = '6';
        return retValue;
    }
    #endregion
    #region DBLock

	/// <summary>
	/// Locks the BLOB root.
	/// </summary>
	/// <returns>A Logic.
	/// </returns>
	/// <reference cat="Database Functions"/>
	public static __Usual
	BLOBRootLock()
	{
		return DBInfo((int)Vulcan.RDD.DBInfo.DBI_BLOB_ROOT_LOCK);
	}
	#endregion DBLock

    #region FNext()
    /// <summary>
    /// Find next file or directory matching the search criteria.
    /// </summary>
    /// <returns>TRUE if a new match was found, otherwise FALSE.</returns>
    /// <reference cat="Directory/File Functions"/>
    public static Boolean
    FNext()
    {
        return FileSearch.FNext();
    }
    #endregion
    #region IsArray()
    /// <summary>
    /// A true or false value based on whether a specified value is an array.
    /// </summary>
    /// <param name="u">The value being tested.</param>
    /// <returns>The function returns TRUE if the type of u is Array, otherwise it returns FALSE.</returns>
    /// <seealso cref="IsChar" />
    /// <seealso cref="IsCodeblock" />
    /// <seealso cref="IsDate" />
    /// <seealso cref="IsFloat" />
    /// <seealso cref="IsInteger" />
    /// <seealso cref="IsLogic" />
    /// <seealso cref="IsNil" />
    /// <seealso cref="IsNumeric" />
    /// <seealso cref="IsObject" />
    /// <seealso cref="IsPSZ" />
    /// <seealso cref="IsString" />
    /// <seealso cref="IsSymbol" />
    /// <seealso cref="ValType" />
    public static Boolean IsArray(__Usual u) { return u.IsArray; }
    #endregion 
    #region  Col()
    /// <summary>
    /// Returns the current console cursor column position.
    /// </summary>
    /// <returns>The current cursor column position.</returns>
    public static Int16 Col()
    {
        // Console.CursorLeft throws when the process has no console.
        return (Int16)Console.CursorLeft;
    }
    #endregion 
    #region  AbsReal8()
/// <summary>
/// Absolute value of real8 parameter
/// </summary>
/// <param name="n">A number to evaluate</param>
/// <returns>The absolute value of n</returns>
    public static double AbsReal8(double n) 
    { 
        return Math.Abs(n); 
    }
    #endregion
    #region DYNINFOMAX ()
    /// <summary>
    /// [obsolete] Not supported in Vulcan.NET.
    /// </summary>
    /// <returns>Always 0</returns>
    [Obsolete("'DynInfoMax()' is not supported",true)]
    public static UInt32 DynInfoMax() { return 0; }
    #endregion 
    #region Min()

	/// <summary>
	/// Return the lesser of two values.
	/// </summary>
	/// <param name="u1">A Date, Float, Integer, or String.</param>
	/// <param name="u2">A Date, Float, Integer, or String.</param>
	/// <returns>The function returns the lowest value of the two given.</returns>
	/// <reference cat="Data Type Functions"/>
    public static __Usual
    Min(__Usual u1, __Usual u2)
    {
        __Usual Ret = default(__Usual);
        Boolean bError = false;

        if (u1.IsNumeric)
        {
            if (u2.IsNumeric)
            {
                // Mixed numbers widen: any float compares and returns as double, otherwise any
                // Int64 as Int64, otherwise int. e.g. Min(3, 2.5) returns 2.5 as a double.
                if (u1.IsFloat || u2.IsFloat)
                {
                    Ret = Math.Min((double)(__VOFloat)u1, (double)(__VOFloat)u2);
                }
                else if (u1.IsInt64 || u2.IsInt64)
                {
                    Ret = Math.Min((Int64)u1, (Int64)u2);
                }
                else
                {
                    Ret = Math.Min((int)u1, (int)u2);
                }
            }
            else
            {
                bError = true;
            }
        }
        else if (u1.IsDate)
        {
            if (u2.IsDate)
            {
                // For equal dates u1 is returned.
                Ret = ((__VODate)u1 <= (__VODate)u2) ? (__Usual)u1 : (__Usual)u2;
            }
            else
            {
                bError = true;
            }
        }
        else if (u1.IsString)
        {
            if (u2.IsString)
            {
                // For strings that compare equal, u2 is returned.
                Ret = __StringCompare((string)u1, (string)u2) >= 0 ? (__Usual)u2 : (__Usual)u1;
            }
            else
            {
                bError = true;
            }
        }
        else
        {
            bError = true;
        }


        // Mismatched or unsupported types raise an argument error that carries both values.
        if (bError)
        {
            throw Error.ArgumentError("VULCANRTFUNCS.FUNCTIONS:MIN", nameof(u2), 1, SR.GetString("InvalidArgType"), new __Array(new __Usual[] { u1, u2 }));
        }

        return Ret;
    }
    #endregion
    #region MemByte()
    /// <summary>
    /// Search for a byte in a memory block.
    /// This function searches a block of memory for the first occurrence of a specific byte.
    /// </summary>
    /// <param name="ptrBuff">A pointer to the memory block to search.</param>
    /// <param name="b">The byte for which to search.</param>
    /// <param name="dwCount">The number of bytes to be examined.</param>
    /// <returns>A pointer to the byte found, or NULL if it was not found.</returns>
    [CLSCompliant(false)]
    public static unsafe Byte*
    MemByte(void* ptrBuff, Byte b, UInt32 dwCount) {
        return MemChr(ptrBuff, b, dwCount);
    }
    #endregion

    #region Oem2Ansi()

	/// <summary>
	/// Translate a string from OEM character set to ANSI character set.
	/// </summary>
	/// <param name="s">The character string that is to be converted from the OEM character set.</param>
	/// <returns>This function returns the converted string.</returns>
	/// <category>Char String Functions</category>
    /// <seealso cref="Ansi2Oem" />
    /// <seealso cref="AnsiToOem" />
    /// <seealso cref="OemToAnsi" />
    [SuppressUnmanagedCodeSecurity]
    public unsafe static String Oem2Ansi(String s) {
        UInt32 nLength = (UInt32)s.Length;
        PszString ptrSource = StringAlloc(s);
        // The conversion runs in place in the unmanaged copy, over nLength characters. The copy is
        // read back before it is freed.
        OemToCharBuffA((void*)ptrSource, (void*)ptrSource, nLength);
        s = Psz2String(ptrSource);
        MemFree((void*)ptrSource);
        return s;
    }
	#endregion
    #region TRim
    /// <summary>
    /// Remove all spaces from the end of a String.
    /// This is basically the same function as RTrim().
    /// </summary>
    /// <param name="s">The string from which to trim the spaces.</param>
    /// <returns>The string without trailing spaces.</returns>
    public static string Trim(String s) { return s.TrimEnd(TrimChars); }
    #endregion
    #region VarPut ()
    /// <summary>
    /// [obsolete] Not supported; this function does not do anything.
    /// </summary>
    /// <param name="cVar">The variable name.</param>
    /// <param name="uValue">The value.</param>
    /// <returns>NIL</returns>
    [Obsolete("'VarPut()' is not supported",true)]
    public static __Usual  VarPut(String cVar, __Usual uValue)
    { return __Usual._NIL; }

    #endregion
    #region DBJoin()
    /// <summary>
    /// Create a new database file by joining the records of two work areas.
    /// </summary>
    /// <param name="__VaArgs__">The alias, the target file, the field list and the join condition.</param>
    /// <returns>The result of the last move to the top of a work area.</returns>
    [ClipperCallingConvention(new string[] { "cAlias", "cFile", "aFields", "uCobFor" })]
	public static Boolean
    DBJoin(params __Usual[] __VaArgs__)
	{
        // Every record of the current area is paired with every record of cAlias, so uCobFor runs
        // n × m times. Each pair it accepts is appended to the new file cFile. The starting area
        // is current again on return.
        __Usual cAlias = default(__Usual);
        __Usual cFile = default(__Usual);
        __Usual aFields = default(__Usual);
        __Usual uCobFor = default(__Usual);
        Int32 nArgs = (__VaArgs__ == null) ? 0 : __VaArgs__.Length;
        if (nArgs > 0) cAlias = __VaArgs__[0];
        if (nArgs > 1) cFile = __VaArgs__[1];
        if (nArgs > 2) aFields = __VaArgs__[2];
        if (nArgs > 3) uCobFor = __VaArgs__[3];

        Boolean lMore = false;
        uint Area1 = 0, Area2, Dest=0;
        __Array jField;
        __Usual oldError;
        _JOINLIST aJoinList = default(_JOINLIST);

        // With no condition, every pair is joined.
        if (IsNil(uCobFor))
            uCobFor = (Codeblock)new Codeblocks.TrueBlock();
        
        // The break block turns errors raised during the join into exceptions for the catch below.
        // The caller's error block is kept in oldError and restored afterwards.
        oldError = __ErrorBlockNoWarning(new Codeblocks.BreakBlock());

        try
        {
            Area1 = VODBGetSelect();
            Area2 = Select(cAlias);

            // Select returns 0 when cAlias is not an open area. The argument error is thrown, and
            // is wrapped first when it is not already an exception.
            if (Area2 == 0)
            {
                Object oError = __Usual.ToObject(BuildArgError(1, 7));
                if (!(oError is Exception))
                    oError = new VulcanWrappedException(oError);
                throw (Exception)oError;
            }
            // Select(cAlias) changed the current area, so the first area has to be current again
            // before the field list and the target file are built.
            VODBSetSelect((int)Area1);
            jField = __TargetFields((String)cAlias, (__Array)aFields, ref aJoinList);
            // When there are no fields to write, the target cannot be created. A DBCMD error with
            // subcode 1035 is thrown that allows no default, retry or substitution.
            if (Empty(jField))
            {
                Error oDbCreateError = new Error();
                oDbCreateError.SubSystem = "DBCMD";
                oDbCreateError.GenCode = ErrorCode.Base_Argument;
                oDbCreateError.SubCode = (uint)SubCodes.EDB_NOFIELDS;
                oDbCreateError.Severity = ErrorSeverityLevel.Severe;
                oDbCreateError.CanDefault = false;
                oDbCreateError.CanRetry = false;
                oDbCreateError.CanSubstitute = false;
                throw oDbCreateError;
            }
            DBCreate(cFile, (__Usual)jField, __Usual._NIL, true, "");
            // Area1 is current again for the outer loop. Dest is the area the records are appended
            // to and the one closed at the end.
            VODBSelect(Area1, ref Dest);
            aJoinList.uiDestSel = Dest;

            // lMore ends as the result of the last DBGoTop, which is the inner one whenever the
            // first area has records.
            lMore = DBGoTop();
            while (!EOF())
            {
                VODBSetSelect((int)Area2);
                lMore = DBGoTop();
                while (!EOF())
                {
                    // uCobFor is evaluated with the first area current.
                    VODBSetSelect((int)Area1);
                    if ((Boolean)Eval(uCobFor))
                        VODBJoinAppend(Dest, aJoinList);
                    VODBSetSelect((int)Area2);
                    DBSkip(1);
                }
                VODBSetSelect((int)Area1);
                DBSkip(1);
            }
        }
        catch (Exception e)
        {
            // Non-Exception throws and VulcanWrappedException values are unwrapped, and other raw
            // exceptions are wrapped in Error, so the handler receives an object tagged with
            // DBJOIN.
            Object oError = (e is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)e).WrappedException : e;
            if (oError is VulcanWrappedException) oError = ((VulcanWrappedException)oError).value; else if (!(oError is Error) && oError is Exception) oError = Error._WrapRawException((Exception)oError);

            __Usual uError = new __Usual(oError);
            ((Error)Vulcan.__Usual.ToObject(uError)).FuncSym = new Vulcan.__Symbol("DBJOIN");
            // The caller's error block handles the error; its result is not used, and execution
            // continues with the cleanup below.
            Eval(oldError, uError);
        }

        __ErrorBlockNoWarning((Codeblock)oldError);

        // Dest stays 0 when the failure came before the target was opened, and then nothing is
        // closed.
        if (Dest != 0)
        {
            VODBSetSelect((int)Dest);
            DBCloseArea();
        }
        VODBSetSelect((int)Area1);

		return lMore;
	}
    #endregion
    #region MBAllTrim()
    /// <summary>
    /// Trim characters from both ends of a string.
    /// </summary>
    /// <param name="cString">A string expression to be trimmed.</param>
    /// <returns>The string with no leading and trailing spaces.</returns>
    public static string MBAllTrim(string cString) { return cString.Trim(TrimChars); }
    #endregion

    #region DBSETDRIVER()

	///<summary>Set the default RDD driver.</summary>
	///<param name="__VaArgs__">The RDD driver to use</param>
    /// <returns>The name of the driver that was in use before this function call.</returns>
    /// <seealso cref="RDDSetDefault" />
    [ClipperCallingConvention(new string[] { "cDriver" })]
    public static string DBSetDriver(params __Usual[] __VaArgs__)
	{
		String cReturn;
        __Usual cDriver = default(__Usual);
        if (__VaArgs__ != null && __VaArgs__.Length > 0)
            cDriver = __VaArgs__[0];


		// The driver that was the default before the call is returned.
		cReturn = RDDSetDefault(cDriver);

		return cReturn;
	}
	#endregion
    #region Pad()


	/// <summary>
	/// Pad a string or number with blanks or a specified character.
	/// This function returns a string padded to a specified size.
	/// </summary>
	/// <param name="uValue">The value to be padded</param>
    /// <param name="nLength">The size of the character string returned.</param>
	/// <returns>The padded string.</returns>
	/// <remarks>If the specified result string is longer than the original, the extra characters are filled with spaces.</remarks>
	/// <seealso cref="PadL" />
	/// <seealso cref="PadC" />
	/// <seealso cref="PadR" />
    public static String
    Pad(Object uValue, Int32 nLength)
    {
        // All Pad overloads pad on the right; unsigned and usual lengths are converted to int
        // first.
        return PadR(uValue, nLength, " ");
    }

    public static String
    Pad(Object uValue, UInt32 nLength)
    {
        return PadR(uValue, (int)nLength, " ");
    }

    public static String
    Pad(object uValue, __Usual nLength)
    {
        return PadR(uValue, (int)nLength, " ");
    }

    public static String
    Pad(Object uValue, int nLength, String cFillStr)
    {
        return PadR(uValue, nLength, cFillStr);
    }

    public static String
    Pad(Object uValue, UInt32 nLength, String cFillStr)
    {
        return PadR(uValue, (int)nLength, cFillStr);
    }

    public static String
    Pad(object uValue, __Usual nLength, String cFillStr)
    {
        return PadR(uValue, (int)nLength, cFillStr);
    }
    #endregion
    #region DbBlobInfo()
    /// <summary>
    /// Get information about a BLOB field from the RDD of the current workarea.
    /// </summary>
    public static bool
	 VODBBlobInfo(UInt32 nOrdinal, UInt32 nPos, ref __Usual ptrRet)
    {
		Boolean lOk=false;
        RDDBase pWA;
        object result = null;

		pWA = CurrentWorkareaOrFail("VULCANRTFUNCS.FUNCTIONS:VODBBLOBINFO");
		if (pWA != null)
		{
			// nPos is 1-based. A value of 0 records error 1017 and returns false without touching
			// ptrRet.
			if (nPos < 1)
			{
				SetErrorInfo("VULCANRTFUNCS.FUNCTIONS:VODBBLOBINFO", (uint)SubCodes.EDB_FIELDINDEX, "nPos", 2, new __Array(new __Usual[] { nPos }));
			}
			else
			{
				lOk = pWA.BlobInfo(nOrdinal, nPos, ref result);
                // ptrRet is set whenever BlobInfo was called, even when it returned false.
                ptrRet = new __Usual(result);
			}
		}
		return lOk;
	}
    #endregion 
    #region ASendClass()
    /// <summary>
    /// [obsolete] Not supported; returns the passed array.
    /// </summary>
    /// <param name="__VaArgs__">The array, the method and the class name.</param>
    /// <returns>The first argument as an array.</returns>
    /// <seealso cref="ASend" />
    [ClipperCallingConvention(new string[] { "a", "symMethod", "symClassName" })]
    [Obsolete("'ASendClass()' is not supported",true)]
    public static __Array ASendClass(params __Usual[] __VaArgs__)
    {
        __Array ret;
        __Usual a = default(__Usual);
        if (__VaArgs__ != null && __VaArgs__.Length > 0)
            a = __VaArgs__[0];

        ret = (__Array)a;
        return ret;
    }
    #endregion 
}
}
