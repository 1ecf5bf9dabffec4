/*
 * Implements runtime helpers for database work areas, date settings, a file search and late-bound
 * COM automation. The database and date functions unpack Clipper-style argument arrays or read the
 * shared Vulcan.Runtime.State, then pass the work to VODB*, DBInfo, DBOrderInfo and SetDateFormat.
 * FileSearch keeps one static cursor over a directory listing: FFirst builds the list and
 * positions it, FNext advances it, and the F* accessors read the current entry, so only one search
 * can be open at a time. OleAutoObject holds a COM object and routes late-bound method calls and
 * property reads and writes through reflection, unwrapping arguments and wrapping results.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Resources;
using Vulcan;
using __Usual = global::Vulcan.__Usual;
using Date = global::Vulcan.__VODate;
[assembly: System.Reflection.AssemblyVersionAttribute ("1.1.212.0")]
[assembly: System.CLSCompliantAttribute (true)]
namespace VulcanRTFuncs {
public sealed partial class Functions {
    /// <summary>
    /// Takes the order first and an optional bag name second; an absent bag name becomes "" before
    /// VODBOrdSetFocus is called, and the order name that call writes back through cOrder is
    /// discarded, so only the success flag reaches the caller.
    /// </summary>
    [Vulcan.Internal.ClipperCallingConvention(new string[] { "uOrder", "cBagname" })]
    public static bool DBSetOrder(params __Usual[] _args) {
        __Usual uOrder = default(__Usual);
        __Usual cBagname = default(__Usual);
        if (_args != null && _args.Length > 0) {
            uOrder = _args[0];
            if (_args.Length > 1) {
                cBagname = _args[1];
            }
        }

        string cOrder = "";
        Default(ref cBagname, "");
        return VODBOrdSetFocus((string) cBagname, uOrder, ref cOrder);
    }
    /// <summary>
    /// Passes the answer of __Symbol.MaxAtom() straight through.
    /// </summary>
    public static uint MaxAtom() {
        return __Symbol.MaxAtom();
    }
    /// <summary>
    /// Because Obsolete is marked as an error, any call to either MCShort overload fails at compile
    /// time, so the bodies never run.
    /// </summary>
    [System.Obsolete("'MCShort()' is not supported", true)]
    public static bool MCShort() {
        return default(bool);
    }
    [System.Obsolete("'MCShort()' is not supported", true)]
    public static bool MCShort(bool l) {
        return default(bool);
    }
    /// <summary>
    /// Selects a work area and returns the number of the area that was current before, which
    /// VODBSelect writes back through nOld.
    /// </summary>
    [Vulcan.Internal.ClipperCallingConvention(new string[] { "nNew" })]
    public static uint DBSelect(params __Usual[] _args) {
        __Usual nNew = default(__Usual);
        if (_args != null && _args.Length > 0) {
            nNew = _args[0];
        }

        // With no argument, 0 is passed to VODBSelect; the previous area is still returned.
        Default(ref nNew, 0);
        uint nOld = 0;
        VODBSelect((uint) nNew, ref nOld);
        return nOld;
    }
    /// <summary>
    /// Only the first two arguments are read; the order and bag are forwarded to DBOrderInfo with
    /// code 37 and NIL, and the result is cast to bool.
    /// </summary>
    [Vulcan.Internal.ClipperCallingConvention(new string[] { "xOrder", "cOrdBag", "xVal" })]
    public static bool OrdKeyDel(params __Usual[] args) {
        __Usual xOrder = default(__Usual);
        __Usual cOrdBag = default(__Usual);
        if (args != null && args.Length > 0) {
            xOrder = args[0];
            if (args.Length > 1) {
                cOrdBag = args[1];
            }
        }
        return (bool) DBOrderInfo(37, cOrdBag, xOrder, __Usual._NIL);
    }
    /// <summary>
    /// Reads the current country code without changing it.
    /// </summary>
    public static uint SetDateCountry() {
        return Vulcan.Runtime.State.DateCountry;
    }
    /// <summary>
    /// Stores a new country code and sets the matching date format, returning the previous code.
    /// The year part is YYYY or YY depending on the Century setting at the time of the call.
    /// </summary>
    public static uint SetDateCountry(uint n ) {
        //declare local variables
        uint nOldCountry; //UInt32
        string cYear;
        nOldCountry = Vulcan.Runtime.State.DateCountry;
        cYear = "";
        //code
        if( !(n == nOldCountry) && (n < 9)) {
            string cFormat;
            cFormat = "";
            Vulcan.Runtime.State.DateCountry = n;
            if( Vulcan.Runtime.State.Century) {
                cYear = "YYYY";
            }
            else {
                cYear = "YY";
            }
            // Example: n = 5 with Century on gives "DD.MM.YYYY"; n = 2 with Century off gives
            // "YY.MM.DD". Codes 3 and 4 share one format.
            if( n == 1) {
                cFormat = "MM/DD/"+cYear ;
            }
            else if ( n == 2) {
                cFormat = cYear + ".MM.DD";
            }
            else if ( (n == 3) || (n == 4)) {
                cFormat = "DD/MM/"+cYear;
            }
            else if ( n == 5) {
                cFormat = "DD.MM." + cYear ;
            }
            else if ( n == 6) {
                cFormat = "DD-MM-" + cYear ;
            }
            else if ( n == 7) {
                cFormat = cYear + "/MM/DD";
            }
            else if ( n == 8) {
                cFormat = "MM-DD-"+cYear ;
            }
            SetDateFormat (cFormat);
        }
        return nOldCountry;
    }
    /// <summary>
    /// Returns n minus Integer(n); the subtraction is done on __Usual values and the result is cast
    /// back to __VOFloat.
    /// </summary>
    public static Vulcan.__VOFloat Frac(Vulcan.__VOFloat n) {
        return (Vulcan.__VOFloat) ((__Usual) n - Integer(n));
    }
    /// <summary>
    /// Sends a BLOB direct export request to the current RDD through DBInfo; arguments that are not
    /// supplied are passed as default __Usual values.
    /// </summary>
    [Vulcan.Internal.ClipperCallingConvention(new string[] { "nPointer", "cTargetFile", "nMode" })]
    public static bool BLOBDirectExport(params __Usual[] _args) {
        __Usual nPointer = default(__Usual);
        __Usual cTargetFile = default(__Usual);
        __Usual nMode = default(__Usual);
        if (_args != null && _args.Length > 0) {
            nPointer = _args[0];
            if (_args.Length > 1) {
                cTargetFile = _args[1];
                if (_args.Length > 2) {
                    nMode = _args[2];
                }
            }
        }
        bool result;
        // The three arguments are packed into one object array in the order pointer, target file,
        // mode, and that array travels to DBInfo as a single __Usual.
        object[] values = new object[] { __Usual.ToObject(nPointer), __Usual.ToObject(cTargetFile), __Usual.ToObject(nMode) };
        result = (bool) DBInfo((int) Vulcan.RDD.DBInfo.DBI_BLOB_DIRECT_EXPORT, new __Usual((object) values));
        // A false result both raises an error through DoError with this function's name and is
        // returned to the caller.
        if(!result){
            DoError("BLOBDIRECTEXPORT");
        }
        return result;
    }
    /// <summary>
    /// Reads the Century flag without changing it.
    /// </summary>
    public static bool SetCentury() {
        return Vulcan.Runtime.State.Century;
    }
    /// <summary>
    /// Switches between two- and four-digit years by rewriting the current date format, returning
    /// the previous flag. When the flag does not change the format is left alone.
    /// </summary>
    public static bool SetCentury(bool lDisplayCentury) {
        //declare local variables
        bool lOldCentury; //logic
        string format; //string
        lOldCentury = Vulcan.Runtime.State.Century;
        //code
        if(! (lDisplayCentury == lOldCentury) ) {
            format = Vulcan.Runtime.State.DateFormat;
            // Example: "MM/DD/YY" becomes "MM/DD/YYYY" when turning century on; "DD.MM.YYYY"
            // becomes "DD.MM.YY" when turning it off.
            if(lDisplayCentury) {
                format = format.Replace( "YY" , "YYYY" );
            }
            else {
                format = format.Replace( "YYYY" , "YY" );
            }
            SetDateFormat(format);
        }
        return lOldCentury;
    }
    /// <summary>
    /// Marked SpecialName and does nothing but delegate to InitSettings.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public static void InitSettingsOnLoad() {
        InitSettings();
    }
}
} // End of namespace VulcanRTFuncs
/// <summary>
/// Loads objects from the resource set named "VulcanRT.collation" in the assembly that defines the
/// instance's runtime type.
/// </summary>
internal class RES_Collation {

    protected System.Resources.ResourceManager resources;
    public RES_Collation() {
        this.resources = new ResourceManager(@"VulcanRT.collation", this.GetType().Assembly);
    }

    /// <summary>
    /// Looks up a resource by name; when the manager field is null the result is null instead of a
    /// lookup.
    /// </summary>
    public object GetObject(string name) {
        object result;
        if (resources != null)
        {
            result = resources.GetObject(name);
        }
        else {
            result = null;
        }
        return result;
    }
}
/// <summary>
/// Holds the state of a single file search in static fields shared by every caller; the instance
/// constructor has no role.
/// </summary>
internal class FileSearch {

    public FileSearch() {
    }

    // Fields
    internal static System.IO.FileSystemInfo[] aFiles;
    /// <summary>
    /// One-based position of the current entry in aFiles; 0 means there is no current entry, and
    /// every accessor checks it before indexing curFile - 1.
    /// </summary>
    internal static int curFile;
    /// <summary>
    /// Attribute filter set by FFirst and applied to each entry by __CheckAttribs.
    /// </summary>
    internal static System.IO.FileAttributes attribs;

    // Methods
    static bool __CheckAttribs() {
        // Keeps only the attribute bits below 0x80, so Normal and higher flags such as Temporary
        // or Compressed never affect the match.
        const FileAttributes relevant = (FileAttributes) 0x7F;
        bool result;
        result = false;
        // Reads the entry at curFile - 1, so curFile must already point at a valid one-based
        // position.
        FileAttributes current = aFiles[curFile - 1].Attributes & relevant;
        // An entry with none of the masked bits set always matches, whatever filter was requested.
        if (current == (FileAttributes)0) {
            result = true;
        }
        else if( (current & attribs) != (FileAttributes)0) {
            result = true;
            if( ((current & FileAttributes.Directory) != (FileAttributes)0) && ((attribs & FileAttributes.Directory) == (FileAttributes)0)) {
                result = false;
                return  result;
            }
            if( ((current & FileAttributes.Hidden) != (FileAttributes)0) && ((attribs & FileAttributes.Hidden) == (FileAttributes)0)) {
                result = false;
                return  result;
            }
            if( ((current & FileAttributes.System) != (FileAttributes)0) && ((attribs & FileAttributes.System) == (FileAttributes)0)) {
                result = false;
                return  result;
            }
        }
        return result;
    }
    /// <summary>
    /// Advances to the next entry that passes the attribute filter and reports whether a current
    /// entry exists afterwards.
    /// </summary>
    public static bool FNext() {
        // curFile is incremented before the bound check, so the loop tests entries after the
        // current one and stops at the first that passes.
        while( aFiles != null && (curFile = curFile+1) <= aFiles.Length)
        {
            if( __CheckAttribs()) {
                break;
            }
        }
        // Running past the last entry drops the list and resets curFile to 0. The return value is
        // then false, and the accessors return empty values until FFirst is called again. Without
        // a list, as after the end or a failed FFirst, the result is false as well.
        if(aFiles == null || curFile > aFiles.Length) {
            aFiles= null;
            curFile= 0;
        }
        return curFile > 0;
    }
    /// <summary>
    /// Returns the last write time of the current entry as a time string after the daylight saving
    /// adjustment, or "" when there is no current entry.
    /// </summary>
    public static string FTime() {
        string fTime;
        fTime = "";
        if( curFile > 0) {
            // Refresh discards cached file information so the time read next reflects the file as
            // it is now.
            aFiles[curFile-1].Refresh();
            fTime = VulcanRTFuncs.Functions._TimeString(AdjustFileDateTime(aFiles[curFile-1].LastWriteTime));
        }
        return fTime;
    }
    /// <summary>
    /// Starts a new search for sFile (directory plus pattern) with the given attribute filter and
    /// positions on the first matching entry.
    /// </summary>
    public static bool FFirst(string sFile, uint wAttr) {
        string path;
        string file;
        path = "";
        file = "";
        // A zero filter becomes Normal|Archive|ReadOnly; the value 8 is kept exactly; any other
        // filter gets Archive and ReadOnly added. Example: 2 (Hidden) becomes 0x23.
        if( wAttr == 0) {
            wAttr = (uint) (FileAttributes.Normal | FileAttributes.Archive | FileAttributes.ReadOnly);
        }
        else if( wAttr != 8) {
            wAttr = wAttr | (uint) (FileAttributes.Archive | FileAttributes.ReadOnly);
        }
        // The old list is dropped before anything can throw, so a failed call leaves the search
        // empty and returns false.
        aFiles= null;curFile=0;
        attribs = (FileAttributes) wAttr;
        try {
            // A bare pattern with no directory part is searched in the current working directory.
            path = System.IO.Path.GetDirectoryName(sFile);
            if( string.IsNullOrEmpty(path)) {
                path = System.IO.Directory.GetCurrentDirectory();
            }
            file = System.IO.Path.GetFileName(sFile);
            var dirInfo = new System.IO.DirectoryInfo(path);
            aFiles = dirInfo.GetFiles(file);
            // Directories are only listed when the filter includes the Directory bit; they are
            // appended after all files.
            if( ((wAttr & (uint) FileAttributes.Directory) != 0)) {
                var aDirs = dirInfo.GetDirectories(file);
                if (aDirs.Length > 0) {
                    var ar = new ArrayList();
                    ar.AddRange(aFiles);
                    ar.AddRange(aDirs);
                    aFiles = (FileSystemInfo[]) ar.ToArray(typeof(FileSystemInfo));
                }
            }
            // When the first entry does not pass the filter, Functions.FNext is called to move
            // past it.
            if ((aFiles.Length) > 0) {
                curFile= 1;
                if( ! __CheckAttribs()) {
                    VulcanRTFuncs.Functions.FNext();
                }
            }
        }
        catch( System.IO.PathTooLongException) {
            // Too-long paths and missing directories are reported through FError with their own
            // codes; other exceptions are not caught here.
            VulcanRTFuncs.Functions.FError(206);
        }
        catch( System.IO.DirectoryNotFoundException) {
            VulcanRTFuncs.Functions.FError(3);
        }
        return curFile > 0;
    }
    /// <summary>
    /// Counts the matching entries by walking the whole search, returning 0 when FFirst finds
    /// nothing.
    /// </summary>
    public static uint FFCount(string sFile, uint wAttr) {
        uint count;
        count = 0;
        if( VulcanRTFuncs.Functions.FFirst(sFile, wAttr)) {
            count ++;
            while( true)
            {
                if( ! VulcanRTFuncs.Functions.FNext()) {
                    break;
                }
                count += 1 ;
            }
            // Walking to the end leaves the search exhausted, so FFirst is called again to put the
            // cursor back on the first match.
            VulcanRTFuncs.Functions.FFirst(sFile, wAttr);
        }
        return count;
    }
    /// <summary>
    /// Returns the full, unmasked attribute bits of the current entry after a refresh, or 0 when
    /// there is no current entry.
    /// </summary>
    public static uint FAttrib() {
        uint attr;
        attr = 0;
        if( curFile>0) {
            aFiles[curFile-1].Refresh();
            attr = (uint) aFiles[curFile-1].Attributes;
        }
        return attr;
    }
    /// <summary>
    /// Returns the adjusted last write date of the current entry, or a default date when there is
    /// no current entry.
    /// </summary>
    public static Date FDate() {
        //declare local variables
        Date fDate;
        fDate = default(Date);
        if (curFile > 0)
        {
            aFiles[curFile - 1].Refresh();
            fDate = (Date) AdjustFileDateTime(aFiles[curFile - 1].LastWriteTime);
        }
        return fDate;
    }
    /// <summary>
    /// Returns the name of the current entry without its directory, or "" when there is no current
    /// entry.
    /// </summary>
    public static string FName() {
        return (curFile != 0) ? aFiles[curFile - 1].Name : "";
    }
    /// <summary>
    /// Shifts a time by one hour when its daylight saving state differs from the present one.
    /// Example: a file written in summer, read in winter, is reported one hour earlier.
    /// </summary>
    static private System.DateTime AdjustFileDateTime(System.DateTime dt) {
        bool currentDst = System.DateTime.Now.IsDaylightSavingTime();
        if (dt.IsDaylightSavingTime()) {
            if( !currentDst) {
                dt -= new TimeSpan(1,0,0);
            }
        }
        else {
            if( currentDst) {
                dt += new TimeSpan(1,0,0);
            }
        }
        return dt;
    }
    /// <summary>
    /// Returns the length in bytes of the current entry, or 0 when there is no current entry.
    /// </summary>
    public static Int64 FSize() {
        Int64 fsize;
        fsize = 0;
        // The exact type test means a directory entry, which is a DirectoryInfo, always reports 0.
        if( (curFile > 0) &&  aFiles[curFile-1].GetType() == typeof(FileInfo)) {
            aFiles[curFile-1].Refresh();
            fsize = ((FileInfo) aFiles[curFile-1]).Length;
        }
        return fsize;
    }
}
namespace Vulcan {
    /// <summary>The OleAutoObjectFromFile class.</summary>
    [System.Diagnostics.DebuggerDisplay("Type= {__ComObject}, File={cFileName}", Type="OleAutoObjectFromFile")]
    public partial class OleAutoObjectFromFile : OleAutoObject {
        /// <summary>
        /// Backing field for cFileName, which exposes it read-only.
        /// </summary>
        protected string _cFileName;
        public string cFileName {
            get {
                return _cFileName;
            }
        }
    }
    /// <summary>The OleAutoObject class.</summary>
    [System.Diagnostics.DebuggerDisplay("Type= {__ComObject}", Type="OleAutoObject")]
    public class OleAutoObject {
        /// <summary>
        /// The COM object all calls are sent to; null when construction failed.
        /// </summary>
        protected object oComObject;
        /// <summary>
        /// True only when a COM object was obtained; dwVars and dwFuncs return 0 while it is false.
        /// </summary>
        protected bool isOk;
        /// <summary>
        /// Cached counts of methods and properties; -1 means not yet counted, so the count is taken
        /// on first read.
        /// </summary>
        protected int _liFuncs;
        protected int _liVars;
        protected System.Type oType;
        /// <summary>
        /// Chooses how DateTime results are wrapped; read once in __Init, so later changes to the
        /// global setting do not affect existing instances.
        /// </summary>
        protected bool lDateTimeAsDate;

        /// <summary>
        /// Sets a named property or field on the wrapped object using the stored type; the first
        /// argument is the name and the second the value.
        /// </summary>
        [Vulcan.Internal.ClipperCallingConvention(new string[]{"cName", "uValue"})]
        public void NoIvarPut(params __Usual[] _args) {
            __Usual cName = default(__Usual);
            __Usual uValue = default(__Usual);
            if (_args != null && _args.Length > 0) {
                cName = _args[0];
                if (_args.Length > 1) {
                    uValue = _args[1];
                }
            }
            __OleIVarPut(oComObject, oType, (string)cName, uValue, null);
        }
        /// <summary>
        /// These overloads take the type from the object itself at call time; the index overload
        /// wraps its single index in a one-element array.
        /// </summary>
        public static object OleIvarGet(object oObject, string strName) {
            return __OleIvarGet(oObject, oObject.GetType(), strName, null);
        }
        public static object OleIvarGet(object oObject, string symName, __Usual[] dims) {
            return __OleIvarGet(oObject, oObject.GetType(), symName, dims);
        }
        public static object OleIvarGet(object oObject, string symName, __Usual index) {
            return __OleIvarGet(oObject, oObject.GetType(), symName, new __Usual[1]{index});
        }
        /// <summary>
        /// Counts the public properties of the wrapped object's runtime type on first read and
        /// caches the number in _liVars.
        /// </summary>
        public int dwVars {
            get {
                if (isOk) {
                    if (_liVars < 0)
                        _liVars = oComObject.GetType().GetProperties().Length;
                    return _liVars;
                }
                else {
                    return 0;
                }
            }
        }
        /// <summary>
        /// Handles a call to an unknown method: the first argument is the method name and the rest
        /// are its arguments, sent through OleSend and wrapped for the caller.
        /// </summary>
        [Vulcan.Internal.ClipperCallingConvention(new string[]{})]
        public __Usual NoMethod(params __Usual[] _args) {
            string cName = "";
            __Usual[] args;
            int count = _args != null ? _args.Length : 0;
            // Example: arguments ("Open", "a.txt", 1) give cName "Open" and args ["a.txt", 1];
            // positions 2 to count move to indexes 0 to count - 2.
            if (count >= 1) {
                cName = (string)VulcanRTFuncs.Functions.__GetFParam__(1, _args);
                args = new __Usual[count-1];
                for (int nI = 2; nI <= count; nI++) {
                    args[nI-1-1] = VulcanRTFuncs.Functions.__GetFParam__((uint) nI, _args);
                }
            }
            else  {
                // A call with no arguments has no method name and raises VO error 57.
                throw Error.VOError(57, "OleAutoObject:NoMethod", "Send", 0, (__Array)null);
            }
            return OleWrapObject(OleSend(oComObject, oType, cName, args), lDateTimeAsDate);
        }

        /// <summary>
        /// Writes an indexed collection element; the type is taken from the object at call time,
        /// not from the stored type.
        /// </summary>
        public void NoIVarPutCollection (string cName, __Usual uValue, __Usual[] dims) {
            OleIVarPut(oComObject, cName, uValue, dims);
        }
        public static void OleIVarPut(object oObject, string symName, __Usual uValue) {
            __OleIVarPut(oObject, oObject.GetType(), symName, uValue, null);
        }
        public static void OleIVarPut(object oObject, string symName, __Usual uValue, __Usual[] dims) {
            __OleIVarPut(oObject, oObject.GetType(), symName, uValue, dims);
        }
        public static void OleIVarPut(object oObject, string symName, __Usual uValue, __Usual index) {
            __OleIVarPut(oObject, oObject.GetType(), symName, uValue, new __Usual[1]{index});
        }

        /// <summary>
        /// Creates a new instance from a ProgID; on failure fInit is false and no exception is
        /// thrown.
        /// </summary>
        public OleAutoObject(string cProgId) {
            __Init();
            oComObject = OleCreateObject(cProgId);
            isOk = oComObject != null;
            if (isOk)
                oType = oComObject.GetType();
        }
        /// <summary>
        /// When fRotCheck is true a running instance is tried first, and a new one is created only
        /// if none was obtained.
        /// </summary>
        public OleAutoObject(string cProgId, bool fRotCheck) {
            __Init();
            if (fRotCheck)
                oComObject = OleGetObject(cProgId);
            if (oComObject == null)
                oComObject = OleCreateObject(cProgId);
            isOk = oComObject != null;
            if (isOk)
                oType = oComObject.GetType();
        }
        /// <summary>
        /// Wraps an existing object; an OleAutoObject passed in is replaced by the COM object it
        /// holds.
        /// </summary>
        public OleAutoObject(object oObject) {
            __Init();
            oComObject = OleUnWrapObject(oObject);
            isOk = oComObject != null;
            if (isOk)
                oType = oComObject.GetType();
        }
        /// <summary>
        /// The given type is stored even when the object is null, and in that case isOk stays
        /// false.
        /// </summary>
        public OleAutoObject(object oObject, System.Type _type) {
            __Init();
            oComObject = OleUnWrapObject(oObject, _type);
            oType = _type;
            isOk = oComObject != null;
        }
        /// <summary>
        /// Writes a value by name. A public instance field matching case-insensitively is set
        /// directly and the indexes are ignored; otherwise the member is set through InvokeMember.
        /// </summary>
        public static void __OleIVarPut(object oComObject, System.Type oType, string cName, __Usual uValue, __Usual[] dims) {
            string cFunc = "";
            cFunc = "VULCAN.OLEAUTOOBJECT:__OLEIVARPUT";
            if (oComObject == null) {
                throw Error.NullArgumentError(cFunc, "oComObject", 1);
            }
            // Both the target and the value are unwrapped, so an OleAutoObject passed as a value
            // reaches COM as the object it holds.
            oComObject = OleUnWrapObject(oComObject, oType);
            uValue = new __Usual(OleUnWrapObject(__Usual.ToObject(uValue)));
            System.Type type = oType;
            bool isIndexed = dims != null;
            System.Reflection.FieldInfo fi = type.GetField(cName, BindingFlags.IgnoreCase|BindingFlags.Instance|BindingFlags.Public);
            if (fi != null)
                fi.SetValue(oComObject, __Usual.ToObject(uValue));
            else {
                BindingFlags flags = BindingFlags.IgnoreCase|BindingFlags.Instance|BindingFlags.Public|BindingFlags.FlattenHierarchy|BindingFlags.SetProperty|BindingFlags.SetField;
                object[] args;
                // With indexes the argument array holds the value at position 0 followed by the
                // unwrapped indexes. Example: one index 3 gives [value, 3].
                if (isIndexed) {
                    args = new object[dims.Length+1];
                    for (int i = 1; i <= dims.Length; i++) {
                        args[i+1-1] = OleUnWrapObject(__Usual.ToObject(dims[i-1]));
                    }
                    args[0] = __Usual.ToObject(uValue);
                }
                else {
                    args = new object[1];
                    args[0] = __Usual.ToObject(uValue);
                }
                try {
                    oType.InvokeMember(cName, flags, null, oComObject, args);
                } catch (Exception e) {
                    throw e;
                }
            }
        }
        public object __ComObject {
            get {
                return oComObject;
            }
        }
        public bool fInit {
            get {
                return isOk;
            }
        }
        /// <summary>
        /// Reads an indexed collection element and wraps the result using this instance's date
        /// setting.
        /// </summary>
        public __Usual NoIVarGetCollection(string cName, __Usual[] dims) {
            object result = OleIvarGet(oComObject, cName, dims);
            return OleWrapObject(result, lDateTimeAsDate);
        }
        /// <summary>
        /// Returns null for null; otherwise unwraps using the object's own runtime type.
        /// </summary>
        public static object OleUnWrapObject(object oObject) {
            if (oObject == null) {
                return null;
            }
            return OleUnWrapObject(oObject, oObject.GetType());
        }
        /// <summary>
        /// When t is OleAutoObject or a subclass, the object is cast to OleAutoObject and its inner
        /// COM object is returned; any other type passes through unchanged.
        /// </summary>
        public static object OleUnWrapObject(object oObject, System.Type t) {
            if (oObject != null) {
                // contains unwrapping code
                if (typeof(OleAutoObject).IsAssignableFrom(t)) {
                    var oleObj = (OleAutoObject) oObject;
                    oObject = oleObj.__ComObject;
                }
            }
            return oObject;
        }
        /// <summary>
        /// Converts a raw result for the caller: null becomes a default __Usual, DateTime becomes a
        /// date or an OleDateTime depending on lDateTimeAsDate, and any other object is stored as
        /// is.
        /// </summary>
        public static __Usual OleWrapObject(object oObject, bool lDateTimeAsDate) {
            __Usual result = default(__Usual);
            if (oObject != null) {
                System.Type oType = oObject.GetType();
                TypeCode oCode = System.Type.GetTypeCode(oType);

                if (oCode == TypeCode.DateTime) {
                    if (lDateTimeAsDate) {
                        System.DateTime dt = (System.DateTime) oObject;
                        result = (__Usual) new __VODate(dt);
                    }
                    else {
                        OleDateTime odt = new OleDateTime();
                        odt.DateTime = (System.DateTime) oObject;
                        result = new __Usual((object) odt);
                    }
                }
                else if (oType.IsCOMObject) {
                    // COM results are wrapped in a new OleAutoObject so further calls on them are
                    // late bound as well.
                    result = new __Usual((object) new OleAutoObject(oObject, oType));
                }
                else {
                    result = new __Usual(oObject);
                }
            }
            return result;
        }
        /// <summary>
        /// Looks up a running instance by ProgID; any exception, including no running instance,
        /// yields null.
        /// </summary>
        public static object OleGetObject(string cProgId) {
            object result = null;
            try {
                result = System.Runtime.InteropServices.Marshal.GetActiveObject(cProgId);
            } catch (Exception) {
            }
            return result;
        }
        /// <summary>
        /// Counts the public methods of the wrapped object's runtime type on first read and caches
        /// it in _liFuncs.
        /// </summary>
        public int dwFuncs {
            get {
                if (isOk) {
                    if (_liFuncs < 0)
                        _liFuncs = oComObject.GetType().GetMethods().Length;
                    return _liFuncs;
                }
                else {
                    return 0;
                }
            }
            // Setting a negative value makes the next read count the methods again.
            set {
                _liFuncs = value;
            }
        }
        /// <summary>
        /// Calls a method by name on a COM or .NET object and returns the raw result. A method
        /// found by reflection is invoked directly with arguments adapted to its parameters; when
        /// none is found the call goes through InvokeMember.
        /// </summary>
        public static unsafe object OleSend(object oComObject, System.Type oType, string cName, __Usual[] args) {
            object result = null;
            string cFunc = "";
            cFunc = "VULCAN.OLEAUTOOBJECT:OLESEND";
            if (oComObject == null) {
                throw Error.NullArgumentError(cFunc, "oComObject", 1);
            }

            oComObject = OleUnWrapObject(oComObject, oType);
            BindingFlags bindingInfo = BindingFlags.IgnoreCase|BindingFlags.Instance|BindingFlags.Public|BindingFlags.FlattenHierarchy|BindingFlags.InvokeMethod;
            try {
                // The case-insensitive lookup is tried first; the second lookup uses the default
                // public binding with the exact name. Several overloads with the same name end in
                // AmbiguousMatchException, which becomes VO error 56.
                MethodInfo mi = oType.GetMethod(cName, bindingInfo);
                if (mi == null)
                    mi = oType.GetMethod(cName);

                // With no MethodInfo the call is left to InvokeMember with all arguments
                // unwrapped; a missing member becomes VO error 13 and every other failure VO error
                // 1.
                if( mi == null) {
                    try {
                        object[] oArgs = new object[args.Length];
                        for (int i = 1; i <= args.Length; i++) {
                            oArgs[i-1] = OleUnWrapObject(__Usual.ToObject(args[i-1]));
                        }
                        result = oType.InvokeMember(cName, bindingInfo, null, oComObject, oArgs);
                    }
                    catch (ArgumentException){
                        throw Error.VOError(1, cFunc, "args", 4, new __Array(args));
                    }
                    catch (TargetException){
                        throw Error.VOError(1, cFunc, "args", 4, new __Array(args));
                    }
                    catch (MissingMethodException){
                        throw Error.VOError(13, cFunc, "cName", 2, new __Array(new __Usual[] { cName }));
                    }
                    catch (Exception ){
                        throw Error.VOError(1, cFunc, "args", 4, new __Array(args));
                    }
                }
                else {
                    ParameterInfo[] pi = mi.GetParameters();
                    // A method with a single Clipper-convention parameter receives the whole
                    // argument array as that one parameter.
                    if (pi.Length == 1 && mi.IsDefined(typeof(Vulcan.Internal.ClipperCallingConventionAttribute), false) ) {
                        object[] aClipperArgs = new object[] { args };
                        result = mi.Invoke(oComObject, aClipperArgs);
                    }
                    else if (pi.Length == 0) {
                        // A method without parameters is called with no arguments, whatever was
                        // passed.
                        result = mi.Invoke(oComObject, null);
                    }
                    else {
                        int iLimit;
                        object[] oArgs = new object[pi.Length];
                        /* Copy in the arguments in the correct order, most will just match up original */
                        if (args != null) {
                            // Arguments beyond the parameter count are dropped; missing ones are
                            // filled later.
                            iLimit = args.Length;
                            iLimit = System.Math.Min(iLimit, pi.Length);
                        }
                        else  {
                            iLimit = 0;
                        }
                        int numUsed = iLimit;
                        __Usual* pU;
                        for (int i = 1; i <= iLimit; i++) {
                            object oArg = OleUnWrapObject(__Usual.ToObject(args[i-1]));
                            __Usual uArg = new __Usual(oArg);
                            // A pointer argument passes the __Usual it points at, which lets out
                            // parameters be written back after the call.
                            if (VulcanRTFuncs.Functions.IsPtr(uArg)) {
                                pU = (__Usual*) (IntPtr) uArg;
                                oArgs[i-1] = __Usual.ToObject(*pU);
                            }
                            else if (oArg is NamedArg) {
                                // A named argument goes to the parameter with that name, compared
                                // case-insensitively, and lowers numUsed so later slots get
                                // defaults. Example: parameters (a, b, c) with args [10, c:=5]
                                // give oArgs [10, default of b, 5].
                                numUsed = Math.Min(i-1, numUsed);
                                NamedArg oNamedArg = (NamedArg) oArg;
                                string cArgName = oNamedArg.ArgName;
                                bool found = false;
                                for (int ii = 1; ii <= pi.Length; ii++) {
                                    ParameterInfo p = pi[ii-1];
                                    if (String.Compare(p.Name, cArgName, StringComparison.OrdinalIgnoreCase) == 0) {
                                        oArgs[ii-1] = __Usual.ToObject(oNamedArg.Value);
                                        found = true;
                                        break;
                                    }
                                }
                                if (!found) {
                                    throw Error.VOError(1, cFunc, cArgName, (uint) i, new __Array(new __Usual[] { new __Usual((object) oNamedArg) }));
                                }
                            }
                            else {
                                oArgs[i-1] = oArg;
                            }
                        }
                        // Only empty slots after numUsed are filled; a parameter without a
                        // declared default gets DBNull.Value from DefaultValue.
                        for (int i = numUsed+1; i <= pi.Length; i++) {
                            if (oArgs[i-1] == null) {
                                /* use the parameter's default value */
                                ParameterInfo p = pi[i-1];
                                oArgs[i-1] = p.DefaultValue;
                            }
                        }
                        bool ok = true;
                        /* Begin call attempt #1 */
                        try {
                            result = mi.Invoke(oComObject, oArgs);
                            __Usual* uPtr;
                            // After a successful call each out parameter whose argument is a
                            // pointer receives the value the call left in oArgs.
                            for (int i = 1; i <= iLimit; i++) {
                                ParameterInfo p = pi[i-1];
                                if ((p.Attributes & ParameterAttributes.Out) != ParameterAttributes.None) {
                                    if (VulcanRTFuncs.Functions.IsPtr(args[i-1])) {
                                        uPtr = (__Usual*) (IntPtr) args[i-1];
                                        *uPtr = new __Usual(oArgs[i-1]);
                                    }
                                }
                            }
                        }catch(Exception e) when (!(e is TargetInvocationException)){
                            ok = false;
                        }
                        // If the direct Invoke or the out write-back throws, the same argument
                        // array is sent through InvokeMember as a second try; an exception thrown
                        // by the method itself is not retried and reaches the caller. Only
                        // MissingMethodException keeps its own error code (13); every other
                        // failure ends as VO error 1.
                        if(ok==false) {
                            /* Begin call attempt #2 */
                            try {
                                result = oType.InvokeMember(cName, bindingInfo, null, oComObject, oArgs);
                                ok = true;
                            } catch (ArgumentException ) {
                                throw Error.VOError(1, cFunc, cFunc, 1, new __Array(args));
                            }
                            catch (TargetException ) {
                                throw Error.VOError(1, cFunc, cFunc, 1, new __Array(args));
                            }
                            catch (MissingMethodException ){
                                throw Error.VOError(13, cFunc, "cName", 2, new __Array(new __Usual[] { cName }));
                            }
                            catch(Exception) {
                                ok = false;
                            }
                        }
                        if(ok==false) {
                            throw Error.VOError(1, cFunc, cFunc, 1, new __Array(args));
                        }
                    }
                }
            }
            catch (AmbiguousMatchException ){
                // Raised when more than one method matches the name during lookup.
                throw Error.VOError(56, cFunc, "cName", 2, new __Array(new __Usual[] { cName }));
            }
            return result;
        }
        /// <summary>
        /// Creates a new COM instance from a ProgID; an unknown ProgID or any exception during
        /// creation yields null.
        /// </summary>
        public static object OleCreateObject(string cProgId) {
            object result = null;
            try {
                var type = System.Type.GetTypeFromProgID(cProgId,false);
                if( type != null) {
                    result = System.Activator.CreateInstance(type);
                }

            } catch {
            }
            return result;
        }
        /// <summary>
        /// Resets every field; each constructor calls it first so the cached counts start at -1 and
        /// isOk starts false.
        /// </summary>
        private void __Init() {
            _liFuncs= _liVars= -1;
            isOk = false;
            oComObject = null;
            oType = null;
            lDateTimeAsDate = VulcanRTFuncs.Functions.OleDateTimeAsDate();
        }
        /// <summary>
        /// Reads a named property or field using the stored type and wraps the result.
        /// </summary>
        [Vulcan.Internal.ClipperCallingConvention(new string[]{"cName"})]
        public __Usual NoIVarGet(params __Usual[] _args) {
            __Usual cName = default(__Usual);
            if (_args != null && _args.Length > 0) {
                cName = _args[0];
            }
            object result = __OleIvarGet(oComObject, oType,(string)cName, null);
            return OleWrapObject(result, lDateTimeAsDate);
        }

        /// <summary>
        /// Reads a value by name: a matching field is read directly and the indexes are ignored;
        /// otherwise the member is read through InvokeMember, with the indexes as arguments when
        /// dims is not null.
        /// </summary>
        public static object __OleIvarGet(object oComObject, System.Type oType, string cName, __Usual[] dims) {
            string cFunc = "";
            cFunc = "VULCAN.OLEAUTOOBJECT:__OLEIVARGET";
            if (oComObject == null)
                throw Error.NullArgumentError(cFunc, "oComObject", 1);
            System.Type type = oType;
            oComObject = OleUnWrapObject(oComObject, oType);
            bool isIndexed = dims != null;
            BindingFlags flags = BindingFlags.IgnoreCase|BindingFlags.Instance|BindingFlags.Public|BindingFlags.FlattenHierarchy|BindingFlags.GetProperty|BindingFlags.GetField;
            FieldInfo fi = type.GetField(cName, flags);
            object result;
            if (fi != null) {
                if (!(fi.IsPublic)) {
                    throw Error.VOError(16, cFunc, "cName", 2, new __Array(new __Usual[] { cName }));
                }
                result = fi.GetValue(oComObject);
            }
            else if (isIndexed) {
                /* if the name doesn't match an ivar check for an array indexed Collection */
                object[] args = new object[dims.Length];
                for (int i = 1; i <= dims.Length; i++) {
                    args[i-1] = OleUnWrapObject(__Usual.ToObject(dims[i-1]));
                }
                // Example: dims [2] reads the member as if called with the single argument 2.
                result = oType.InvokeMember(cName, flags, null, oComObject, args);
            }
            else {
                // Without indexes the member is read with no arguments.
                result = oType.InvokeMember(cName, flags, null, oComObject, null);
            }
            return result;
        }
    }
}
