/*
 * Assorted runtime functions for the Functions class: string, date, bit and file-attribute
 * helpers; getters and setters over the shared Vulcan.Runtime.State settings; and wrappers over
 * the current work area's RDD. The setters return the previous value, so callers can restore it
 * later. The work-area wrappers get the current RDD through CurrentWorkareaOrFail and return false
 * when it is null. Several of them hold a Monitor lock on that RDD while calling into it. The
 * functions marked ClipperCallingConvention unpack their params array by position, and any
 * argument not passed stays NIL.
 */
#pragma warning disable 1591

using System;
using System.Runtime.CompilerServices;
using System.Text;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using System.Security;
using System.Windows.Forms;
using System.Threading;
using Microsoft.Win32;

using __RecordID = System.UInt32;
using __Logic = System.Boolean;
using __Float = Vulcan.__VOFloat;
using __Length = System.UInt32;
using __Int= System.Int32;
using __SByte = System.SByte;

using Vulcan.Internal;
using Vulcan;
using Vulcan.Runtime;

using Vulcan.RDD;
using System.Data;

namespace VulcanRTFuncs
{
    public sealed partial class Functions
    {
        /// <summary>
        /// Because the Obsolete attribute has its error flag set, any call to this fails at compile
        /// time; the body just returns the input unchanged.
        /// </summary>
        [Obsolete("'DBToSB()' is not supported", true)]
        public static string DBToSB(string s)
        {
            string Result = s;
            return Result;
        }
        
        /// <summary>
        /// Checks u against the list through MatchesAny, passing true as the third argument where
        /// other list checks may differ.
        /// </summary>
        public static bool InListExact(__Usual u, params __Usual[] args)
        {
            bool Result = MatchesAny(u, args, true);
            return Result;
        }
        /// <summary>
        /// A null object gives false without a lookup; otherwise the object's runtime type, not a
        /// declared type, is searched.
        /// </summary>
        public static bool IsMethod(object o, string cName)
        {
            bool Result = false;
            if (o != null)
            {
                Result = __IsMethodHelper(o.GetType(), cName);
            }
            return Result;
        }
        /// <summary>
        /// This is the getter form; the overload below sets the flag and returns the old one.
        /// </summary>
        public static bool SetExclusive()
        {
            bool Result = Vulcan.Runtime.State.Exclusive;
            return Result;
        }
        /// <summary>
        /// Returns the value the flag had before the call, so a caller can restore it with a second
        /// call.
        /// </summary>
        public static bool SetExclusive(bool value)
        {
            bool lOld;
            lOld = (bool)Vulcan.Runtime.State.Exclusive;
            Vulcan.Runtime.State.Exclusive = value;
            return lOld;
        }
        
        /// <summary>
        /// Renders a value as literal source text: null gives NULL, a string "abc" gives "abc" in
        /// double quotes, a char x gives 'x' in single quotes, and a symbol gets a leading #. Any
        /// other value uses its ToString.
        /// </summary>
        internal static __Usual FormatLiteral(object o)
        {
            Type T = null;
            string xResult = "";
            if (o == null)
            {
                xResult = "NULL";
            }
            else if ((T = o.GetType()) == typeof(string))
            {
                xResult = "\"" + o.ToString() + "\"";
            }
            else if (T == typeof(char))
            {
                xResult = "'" + o.ToString() + "'";
            }
            else if (T == typeof(__Symbol))
            {
                xResult = "#" + o.ToString();
            }
            else
            {
                xResult = o.ToString();
            }
            return xResult;
        }
        
        /// <summary>
        /// Lowercases the caller's variable in place through ref and also returns it; a null string
        /// throws NullReferenceException.
        /// </summary>
        public static string LowerA(ref string c)
        {
            c = c.ToLower();
            string Result = c;
            return Result;
        }
        
        /// <summary>
        /// Converts memo line breaks: each CR LF pair becomes cReplaceHardCR, and each Chr(141)
        /// followed by LF becomes cReplaceSoftCR. The defaults are ";" and " ". A missing or
        /// non-string target, or a non-string replacement, raises an argument error.
        /// </summary>
        [ClipperCallingConvention(new string[] { "cTarget", "cReplaceHardCR", "cReplaceSoftCR" })]
        public static string MemoTran(params __Usual[] a)
        {
            string Result;
            __Usual uTarget = __Usual._NIL;   // target string
            __Usual uHardCR = __Usual._NIL;   // replacement for hard CR
            __Usual uSoftCR = __Usual._NIL;   // replacement for soft CR
            if (a != null && a.Length > 0)
            {
                uTarget = a[0];
                if (a.Length > 1)
                {
                    uHardCR = a[1];
                    if (a.Length > 2)
                    {
                        uSoftCR = a[2];
                    }
                }
            }
            // NIL replacements are defaulted before the type checks, so only explicitly passed
            // non-string replacements fail those checks.
            if (uHardCR == __Usual._NIL)
            {
                uHardCR = (__Usual)";";
            }
            if (uSoftCR == __Usual._NIL)
            {
                uSoftCR = (__Usual)" ";
            }
            if ((uTarget == __Usual._NIL ? 1 : uTarget.IsString ? 0 : 1) != 0)
            {
                throw Error.ArgumentError("MemoTran","cTarget", 1U, new __Array(uTarget));
            }
            if ((uHardCR.IsString ? 0 : 1) != 0)
            {
                throw Error.ArgumentError("MemoTran","cReplaceHardCR", 1U, new __Array(uHardCR));
            }
            if ((uSoftCR.IsString ? 0 : 1) != 0)
            {
                throw Error.ArgumentError("MemoTran","cReplaceSoftCR", 1U, new __Array(uSoftCR));
            }
            string w = (string)uTarget;
            // Hard breaks are replaced first; the soft-break pair ends in LF alone, so it is not
            // affected by this step.
            w = w.Replace("\u000D\u000A",(string)uHardCR);
            w = w.Replace(Chr(141) + "\n", (string)uSoftCR);
            Result = w;
            return Result;
        }
        
        /// <summary>
        /// Plain alias that forwards to Replicate.
        /// </summary>
        public static string Repli(string c, uint n)
        {
            string Result = Replicate(c,n);
            return Result;
        }
        
        /// <summary>
        /// Sets the order condition on the current work area while holding that RDD's monitor, so
        /// other threads using the same RDD object cannot interleave; with no work area it returns
        /// false.
        /// </summary>
        public static bool VODBOrdCondSet(DBORDERCONDINFO ptrCondInfo)
        {
            bool br = false;
            RDDBase rdd = CurrentWorkareaOrFail("VULCANRTFUNCS.FUNCTIONS:VODBORDCONDSET");
            if ((rdd == null ? 0 : 1) != 0)
            {
                RDDBase oLocked;
                Monitor.Enter(oLocked = rdd);
                try
                {
                    br = rdd.OrderCondition(ptrCondInfo);
                }
                finally
                {
                    Monitor.Exit(oLocked);
                    oLocked = null;
                }
            }
            return br;
        }
        
        
        /// <summary>
        /// Orders two strings. A null sorts before any non-null string, and two nulls are equal.
        /// The result depends on three runtime settings: Exact, Collation and the collation table
        /// used by State.StringCompare.
        /// </summary>
        public static int __StringCompare(String l, String r)
        {
            int Result;
            Byte[] aL, aR;
            if (l == null)
            {
                if (r == null)
                {
                    Result = 0;
                }
                else
                    Result = -1;
            }
            else if (r == null)
                Result = 1;
            else
            {
                // With Exact off, r matches when it is empty or is a prefix of l. So "ABC" against
                // "AB" gives 0, but "AB" against "ABC" falls through to the full comparison.
                if ((Vulcan.Runtime.State.Exact ? 0 : 1) != 0)
                {
                    int e = r.Length;
                    if ((e == 0 ? true : ! (e > l.Length) && string.Compare(l, 0, r, 0, e, StringComparison.Ordinal) == 0))
                    {
                        Result = 0;
                        return Result;
                    }
                }

                // With SetCollation("WINDOWS") strings compare by the culture's string comparison.
                if (Vulcan.Runtime.State.Collation == "WINDOWS")
                {
                    Result = string.Compare(l, r, StringComparison.CurrentCulture);
                    return Result;
                }

                // Byte comparison uses code page 1252 and the runtime's collation.
                // Characters with no mapping in that code page become the same substitute byte and
                // can compare equal.
                aL = Encoding.GetEncoding(1252).GetBytes(l);
                aR = Encoding.GetEncoding(1252).GetBytes(r);
                Result = Vulcan.Runtime.State.StringCompare(aL, aR, (uint)Math.Min(aL.Length, aR.Length));
                // When the shared bytes are equal but the lengths differ, the longer string sorts
                // after. Example: "AB" against "ABC" compares 2 equal bytes and then returns -1.
                if ((Result != 0 ? 0 : (aL.Length == aR.Length ? 1 : 0) ^ 1) != 0)
                {
                    if (aL.Length > aR.Length)
                        Result = 1;
                    else
                        Result = -1;
                }
            }

            return Result;
        }
        
        /// <summary>
        /// Encrypts uiSourceLen bytes in place by XORing each byte with the matching key byte and
        /// then with a keystream byte. The keystream comes only from the key, the key length and
        /// the position, never from the data. So a second call with the same key and length
        /// restores the original bytes. A source or key shorter than 2 bytes leaves the buffer
        /// untouched.
        /// </summary>
        public static unsafe void Crypt4(byte* cSource, byte* cKey, uint uiSourceLen, uint uiKeyLen)
        {
            byte* pSource, pKey = null;
            byte cCipherVal;
            ushort uiKeyCRC, uiRand1, uiShift;
            uint cnt, i;
            ushort uiMagic = 0xAAAA;
            byte bMagic = 0;
            if ((uiSourceLen < 2 ? 1 : uiKeyLen < 2 ? 1 : 0) != 0)
            {
                // Wenigstens zweistellige Zeichenketten!
            }
            else
            {
                // The running 16-bit state is seeded from the first four key bytes read as one
                // uint, XORed with the key length and then truncated to its low 16 bits.
                uiKeyCRC = (ushort)((uint)(*(uint*)cKey^(uint) uiKeyLen));

                pSource = cSource;            // Ursprung des Quellstrings
                // cnt starts at 0, so the first pass loads the key pointer. After that the key
                // restarts every uiKeyLen bytes, cycling over the key for sources longer than it.
                for (i = 0, cnt = 0; i < uiSourceLen; i++, cnt--)
                {
                    if (cnt == 0)
                    {
                        pKey = cKey;
                        cnt = uiKeyLen;  // Die Länge des Keys
                    }

                    // Ber. Testverschlüsselung:
                    cCipherVal  = (byte)((byte)(pSource[0] ^ pKey[0]));

                    // Generiere die Bitmuster für Drehung und
                    // Critical-Bits im Encodierungswort.
                    // Ausserdem wird das Lösungswort erzeugt...
                    uiKeyCRC = (ushort)(uiKeyCRC ^ uiKeyCRC>>8);
                    // The low 4 bits pick a 16-bit right rotation. A rotation by 0 leaves the
                    // value unchanged, because the left shift by 16 is cut off by the ushort cast.
                    uiRand1 = (ushort)(uiKeyCRC & 0xF);
                    uiKeyCRC = (ushort)(uiKeyCRC >> uiRand1 | uiKeyCRC<< 0x10-uiRand1);
                    uiKeyCRC = (ushort)(uiKeyCRC ^ uiMagic);        // Magic anwenden
                    uiKeyCRC = (ushort)(uiKeyCRC + 0x10U);
                    // uiRand1 is even here, from (state & 0x1E) + 2, and the loop body subtracts 2
                    // per pass. So the loop ends exactly at zero after (state & 0x1E)/2 + 1
                    // passes. Example: state & 0x1E = 6 gives 8, which means 4 passes.
                    uiRand1 = (ushort)(uiKeyCRC & 0x1E);
                    uiRand1 = (ushort)(uiRand1 + 1);
                    uiRand1 = (ushort)(uiRand1 + 1);

                    // uiMagic carries over between bytes, so each byte's keystream value also
                    // depends on every earlier position. bMagic is always set here, because the
                    // loop runs at least once.
                    while (uiRand1 > 0)         // Zauberschleife...
                    {
                        uiRand1 = (ushort)(uiRand1 - 1);
                        uiShift = (ushort)(uiRand1 & 0xF);
                        uiMagic = (ushort)(uiMagic >> uiShift | uiMagic<< 0x10-uiShift);
                        // Shift binds tighter than ^ and ^ binds tighter than |, so this swaps the
                        // two bytes and inverts the new low byte.
                        uiMagic = (ushort)(uiMagic << 8 | uiMagic >> 8 ^ 0xFF);
                        uiMagic = (ushort)(uiMagic << 1 | uiMagic>>15);
                        uiMagic = (ushort)(uiMagic ^ 0xAAAA);
                        bMagic = (byte)(uiMagic & 0xFF);
                        // Rotates only the low byte left by one bit and writes it back under the
                        // unchanged high byte.
                        bMagic = (byte)(bMagic << 1 | bMagic>>7);
                        uiMagic = (ushort)(uiMagic & 0xFF00 | bMagic);
                        uiRand1 = (ushort)(uiRand1 - 1);
                    }
                    *pSource = (byte)(cCipherVal ^ bMagic); // Die verschlüsselt
                    // Zeichen an den Ursprung kopieren...
                    pSource++;
                    pKey++;        // Eins weiter im Schlüssel
                }
            }
        }
        
        /// <summary>
        /// Returns the same name as RDDName.
        /// </summary>
        public static string DBDriver()
        {
            string Result = RDDName();
            return Result;
        }
        
        /// <summary>
        /// Produces a one-character string: char 1 for true and char 0 for false.
        /// </summary>
        public static string Logic2Bin(bool l)
        {
            string Result = (!l ? "\0" : "\u0001");
            return Result;
        }
        
        /// <summary>
        /// Marked obsolete as a warning only, so calls still compile and do nothing.
        /// </summary>
        [Obsolete("'CollectForced()' is not supported and has no effect")]
        public static void CollectForced()
        {
            return;
        }
        
        
        /// <summary>
        /// Example: 0x1234 gives 0x12.
        /// </summary>
        public static byte HiByte(ushort wValue)
        {
            byte Result = (byte)(wValue>>8);
            return Result;
        }
        
        /// <summary>
        /// Stores the path exactly as given; unlike SetDefault, no trailing separator is added.
        /// </summary>
        public static void SetPath(string cPath)
        {
            Vulcan.Runtime.State.Path = cPath;
        }
        
        /// <summary>
        /// The first letter of cType, in any case, picks the parser: N, C, L or D. A two-character
        /// cType ending in "0" marks the result as nullable, as in "N0". Any other letter returns a
        /// default __Usual. A null cType throws.
        /// </summary>
        public static __Usual Unformat(string cValue, string cSayPicture, string cType)
        {
            __Usual Result, xRes = default(__Usual);
            bool lNullable=false;
            if (cType.Length == 2)
            {
                lNullable = Right(cType, 1U) == "0";
            }
            cType = Upper(Left(cType, 1U));
            cSayPicture = Upper(cSayPicture);
            if (cType == "N")
            {
                xRes = ParseByPicture(cValue, cSayPicture, lNullable);
            }
            else if (cType == "C")
            {
                xRes = ApplyPicture(cValue, cSayPicture, lNullable);
            }
            else if (cType == "L")
            {
                xRes = UnformatLogic(cValue, cSayPicture, lNullable);
            }
            else if (cType == "D")
            {
                xRes = ParseDateValue(cValue, cSayPicture, lNullable);
            }
            Result = xRes;
            return Result;
        }
        
        /// <summary>
        /// Gives the full month name in the current culture, for example 3 gives "March" under an
        /// English culture. Values outside 1 to 12, including 0, give an empty string.
        /// </summary>
        public static string NToCMonth(uint n)
        {
            string Result;
            string cMonth = "";
            if ((n < 1 ? false : n <= 12))
            {
                cMonth = new DateTime(1, (int)n, 1).ToString("MMMM");
            }
            Result = cMonth;
            return Result;
        }
        
        /// <summary>
        /// Copies the current record into area nDest through the current RDD's TransRec. The
        /// transfer info is sized by the field-name count, and nDest is resolved to its work area
        /// object before the flag checks.
        /// </summary>
        public static bool VODBTransRec(uint nDest, _FIELDNAMES fldNames)
        {
            bool br=false;
            RDDBase rdd = CurrentWorkareaOrFail("VULCANRTFUNCS.FUNCTIONS:VODBTRANSREC");
            if ((rdd == null ? 0 : 1) != 0)
            {
                DBTRANSINFO TransInfo;
                TransInfo = new DBTRANSINFO(fldNames.uiFieldCount);
                TransInfo.lpaDest = RDDBase.GetArea((uint)nDest);
                TransInfo.uiItemCount = fldNames.uiFieldCount;
                // Flag bit 1 is set only when the fields map one to one, same position and type. Bit 2
                // additionally needs both areas to report DBI_CANPUTREC as true. TransRec runs
                // even when the fields do not map, just without these flags.
                if (IsStructureCompatible(TransInfo, fldNames, rdd, TransInfo.lpaDest))
                {
                    TransInfo.uiFlags = TransInfo.uiFlags | 1;
                    object oRDDVal = null;
                    // Info returns whether the query succeeded and writes its answer into oRDDVal.
                    // Both calls must succeed and both answers must be true before bit 2 is set.
                    if (rdd.Info(Vulcan.RDD.DBInfo.DBI_CANPUTREC, ref oRDDVal))
                    {
                        if ((bool) oRDDVal)
                        {
                            if (RDDBase.GetArea((uint)nDest).Info(Vulcan.RDD.DBInfo.DBI_CANPUTREC, ref oRDDVal))
                            {
                                if ((bool) oRDDVal)
                                {
                                    TransInfo.uiFlags = TransInfo.uiFlags | 2;
                                }
                            }
                        }
                    }
                }
                br = rdd.TransRec(TransInfo);
            }
            return br;
        }
        /// <summary>
        /// Deletes an order by name from an order bag, with NIL for the bag treated as "". A
        /// non-string order is not passed on; it fills the pending error info with subsystem DBCMD,
        /// gen code 1 and severity 2, retryable.
        /// </summary>
        [ClipperCallingConvention(new string[] { "uOrder", "cOrdBag" })]
        public static bool OrdDestroy(params __Usual[] a)
        {
            __Usual uOrder = __Usual._NIL; // order Name
            __Usual uOrdBag = __Usual._NIL; // order Bag Name
            if (a != null && a.Length > 0)
            {
                uOrder = a[0];
                if (a.Length > 1)
                {
                    uOrdBag = a[1];
                }
            }
            if ((IsNil(uOrdBag) ? 1 : 0) != 0)
            {
                uOrdBag = (__Usual)"";
            }
            bool br;
            if ((IsString(uOrder) ? 1 : 0) != 0)
            {
                br = VODBOrdDestroy((string) uOrdBag, uOrder);
            }
            else
            {
                ErrorInfo errInfoPtr = _VODBErrInfoPtr();
                errInfoPtr.SubSystem = "DBCMD";
                errInfoPtr.GenCode = 1U;
                errInfoPtr.Severity = 2U;
                errInfoPtr.CanDefault = false;
                errInfoPtr.CanRetry = true;
                errInfoPtr.CanSubstitute = false;
                errInfoPtr.Arg = uOrder.ToString();
                errInfoPtr.ArgType = UsualType(uOrder);
                br = false;
            }
            // Any failure, whether from VODBOrdDestroy or from a bad argument, is routed through
            // DoError, and its result cast to bool becomes the return value.
            if ((br ? 0 : 1) != 0)
            {
                br = (bool)DoError("ORDDESTROY");
            }
            return br;
        }
        
        /// <summary>
        /// Under HKLM the value is only overwritten when it already exists; under HKCU it is always
        /// written. Registry exceptions in both steps are swallowed. The result only reports
        /// whether the HKCU value can be read back afterwards.
        /// </summary>
        public static bool SetRTRegString(string cSubKey, string cKeyName, string cKeyVal)
        {
            String Key;
            bool Result;

            Key = "HKEY_LOCAL_MACHINE\\Software\\ComputerAssociates\\CA-Visual Objects Applications";
            if ((!String.IsNullOrEmpty(cSubKey) ? 1U : 0U) != 0)
                Key += "\\" + cSubKey;
            try
            {
                if ((Registry.GetValue(Key, cKeyName, null) != null ? 1U : 0U) != 0)
                    Registry.SetValue(Key, cKeyName, cKeyVal);
            }
            catch
            {
            }
            Key = "HKEY_CURRENT_USER\\Software\\ComputerAssociates\\CA-Visual Objects Applications";
            if ((!String.IsNullOrEmpty(cSubKey) ? 1U : 0U) != 0)
                Key += "\\" + cSubKey;
            try
            {
                Registry.SetValue(Key, cKeyName, cKeyVal);
            }
            catch
            {
            }
            Result = (Registry.GetValue(Key, cKeyName, null) != null ? 1U : 0U) != 0;
            return Result;

        }
        /// <summary>
        /// Math.Cos takes the angle in radians.
        /// </summary>
        public static double Cos(double n)
        {
            double Result = Math.Cos(n);
            return Result;
        }
        
        /// <summary>
        /// The literal 1 is an int, so this binds directly to the int overload rather than the uint
        /// one.
        /// </summary>
        public static uint ProcLine()
        {
            uint Result = ProcLine(1);
            return Result;
        }
        
        /// <summary>
        /// Adds one so that the frame of this forwarding overload is skipped.
        /// </summary>
        public static uint ProcLine(uint activation)
        {
            uint Result = ProcLine((int)activation+1);
            return Result;
        }
        
        public static uint ProcLine(__Usual activation)
        {
            uint Result = ProcLine((int)activation+1);
            return Result;
        }
        
        /// <summary>
        /// Frame 0 is this method, so activation + 1 is counted from here. The result is 0 when the
        /// stack is not that deep or when the frame has no file line information, such as when no
        /// debug symbols are available.
        /// </summary>
        public static uint ProcLine(int activation)
        {
            uint Result;

            StackTrace currentStackTrace = new StackTrace(true);
            uint dwResult = 0U;
            if (activation + 1 < currentStackTrace.FrameCount)
            {
                dwResult = (uint)currentStackTrace.GetFrame((int)activation+1).GetFileLineNumber();
            }
            Result = dwResult;
            return Result;
        }
        
        
        /// <summary>
        /// Removes orders from the order list of the current work area under its monitor. A NIL
        /// uOrder sets fAllTags, so every order from the bag is cleared; otherwise only the given
        /// order is removed.
        /// </summary>
        public static bool VODBOrdListClear(string cOrdBag, __Usual uOrder)
        {
            bool Result;
            RDDBase rdd;
            rdd = CurrentWorkareaOrFail("VULCANRTFUNCS.FUNCTIONS:VODBORDLISTCLEAR");
            // No current work area fails; CurrentWorkareaOrFail has already recorded the error.
            if (rdd == null)
            {
                Result = false;
            }
            else
            {
                DBORDERINFO OrderInfo = new DBORDERINFO();
                OrderInfo.sBagName = cOrdBag;
                if (IsNil(uOrder))
                {
                    OrderInfo.fAllTags = true;
                }
                else
                    OrderInfo.itmOrder = __Usual.ToObject(uOrder);
                bool br;
                Monitor.Enter(rdd);
                try
                {
                    br = rdd.OrderListDelete(OrderInfo);
                }
                finally
                {
                    Monitor.Exit(rdd);
                }
                Result = br;
            }
            return Result;
        }
        public static string GetDateFormat()
        {
            string Result = Vulcan.Runtime.State.DateFormat;
            return Result;
        }
        /// <summary>
        /// Looks only at the first character; a null or empty string gives false.
        /// </summary>
        public static bool IsLower(string c)
        {
             bool Result, br = false;
            if ((!String.IsNullOrEmpty(c) ? 1 : 0) != 0)
            {
                br = Char.IsLower(c, 0);
            }
            Result = br;
            return Result;
        }
        /// <summary>
        /// A PszString equal to one built from a null string gives false; otherwise only the first
        /// character is checked.
        /// </summary>
        public static bool IsLower(PszString c)
        {
            bool Result;
            bool br = false;
            if (c != new PszString((string)null))
            {
                br = Char.IsLower((char)c[0U]);
            }
            Result = br;
            return Result;
        }
        
        public static void SetDefault(string cPathSpec)
        {
            // Guarantees a trailing separator, so the default path can be joined directly with
            // file names; an empty cPathSpec clears the default. A null cPathSpec throws here.
            if (cPathSpec != "" && !(cPathSpec.EndsWith(Path.DirectorySeparatorChar.ToString()) || cPathSpec.EndsWith(Path.AltDirectorySeparatorChar.ToString())))
            {
                // no \ or / character at end of string: add one
                cPathSpec = cPathSpec + Path.DirectorySeparatorChar;
            }
            Vulcan.Runtime.State.Default = cPathSpec;
        }
        
        /// <summary>
        /// Temporarily makes workarea current to write the field. The finally block restores the
        /// previous work area even when DoError throws. The value passed in is returned whether or
        /// not the write succeeded.
        /// </summary>
        [DebuggerStepThrough]
        public static __Usual __FieldSetWaNum(uint workarea, uint fieldpos, __Usual value)
        {
            __Usual Result;
            uint actualWA = Vulcan.Runtime.State.CurrentWorkarea;
            Vulcan.Runtime.State.CurrentWorkarea = (uint)workarea;
            try
            {
                if ((VODBFieldPut(fieldpos, value) ? 0 : 1) != 0)
                {
                    DoError("__FIELDSET");
                }
            }
            finally
            {
                Vulcan.Runtime.State.CurrentWorkarea = actualWA;
            }
            Result = value;
            return Result;
        }
        
        /// <summary>
        /// Packs the pointer, start and count, each converted with __Usual.ToObject, into a
        /// three-element array. That array goes to DBInfo under DBI_BLOB_DIRECT_LIST, and DBInfo's
        /// result is returned.
        /// </summary>
        [ClipperCallingConvention(new string[] { "nPointer", "nStart", "nCount" })]
        public static __Usual BLOBDirectGet(params __Usual[] a)
        {
            __Usual Result;
            __Usual uPointer = __Usual._NIL; // blobPointer
            __Usual uStart = __Usual._NIL; // start
            __Usual uCount = __Usual._NIL; // count
            if (a != null && a.Length > 0)
            {
                uPointer = a[0];
                if (a.Length > 1)
                {
                    uStart = a[1];
                    if (a.Length > 2)
                    {
                        uCount = a[2];
                    }
                }
            }
            object[] aInfo = new object[3];
            aInfo[0] = __Usual.ToObject(uPointer);
            aInfo[1] = __Usual.ToObject(uStart);
            aInfo[2] = __Usual.ToObject(uCount);
            Result = DBInfo((__Usual)(int)Vulcan.RDD.DBInfo.DBI_BLOB_DIRECT_LIST, aInfo);
            return Result;
        }
        
        public static string MBSubStr2(string c, uint nStart)
        {
            string Result = SubStr2(c,nStart);
            return Result;
        }
        
        /// <summary>
        /// Appends one entry for the directory itself when it exists and passes the attribute
        /// filter. The entry holds the name, size 0, last-write date and time, and an attribute
        /// string. cName replaces the directory's own name when it is not null. Any exception is
        /// swallowed, leaving aReturn unchanged.
        /// </summary>
        internal static void FillDirectoryEntries(__Array aReturn, string cDirectory, uint dwAttributes, string cName)
        {
            try
            {
                System.IO.DirectoryInfo dirI = new System.IO.DirectoryInfo(cDirectory);
                if ((dirI.Exists ? 1 : 0) != 0)
                {
                    string attrib = "";
                    __VODate d;
                    string t = "";
                    bool filter = true;
                    // Letters are added in the order R, H, S, D, so a read-only hidden directory
                    // that passes the filter gets "RHD".
                    if ((dirI.Attributes & System.IO.FileAttributes.ReadOnly) == System.IO.FileAttributes.ReadOnly)
                    {
                        attrib += "R";
                    }
                    if ((dirI.Attributes & System.IO.FileAttributes.Hidden) == System.IO.FileAttributes.Hidden)
                    {
                        attrib += "H";
                        // A hidden or system directory is listed only when dwAttributes includes
                        // FA_HIDDEN or FA_SYSTEM respectively. Once one check fails, the later one
                        // does not undo it.
                        if ((filter ? 1 : 0) != 0)
                            filter = ((dwAttributes & (uint)FAttribute.FA_HIDDEN) == (uint)FAttribute.FA_HIDDEN);
                    }
                    if ((dirI.Attributes & System.IO.FileAttributes.System) == System.IO.FileAttributes.System)
                    {
                        attrib += "S";
                        if ((filter ? 1 : 0) != 0)
                            filter = ((dwAttributes & (uint)FAttribute.FA_SYSTEM) == (uint)FAttribute.FA_SYSTEM);
                    }
                    if ((filter ? 1 : 0) != 0)
                    {
                        attrib += "D";
                        d = (__VODate)dirI.LastWriteTime;
                        t = ConTime((uint)dirI.LastWriteTime.Hour, (uint)dirI.LastWriteTime.Minute, (uint)dirI.LastWriteTime.Second);
                        AAdd(aReturn, new __Array(((cName == null ? 1 : 0) ^ 1) == 0 ? dirI.Name : cName, 0, d, t, attrib));
                    }
                }
            }
            catch
            {
            }
        }
        
        /// <summary>
        /// Calls fail at compile time because of the error flag; the body only returns null.
        /// </summary>
        [Obsolete("'MemVarBlock()' is not supported", true)]
        public static object MemVarBlock(string cVar)
        {
            object Result = null;
            return Result;
        }
        /// <summary>
        /// A warning-only obsolete member; it always returns 0 and changes nothing.
        /// </summary>
        [Obsolete("'SetMaxDynSize()' is not supported and has no effect", false)]
        public static uint SetMaxDynSize(uint dwBytes)
        {
            uint Result = 0U;
            return Result;
        }
        
        /// <summary>
        /// Area 0 means the current work area. An area above MaxWorkareas records argument error
        /// 1031, and an area with nothing open records a general error. In both error cases an
        /// empty symbol is returned.
        /// </summary>
        public static __Symbol VODBAliasSym(uint nArea)
        {
            __Symbol Result;
            string xResult = "";
            if (nArea == 0)
            {
                nArea = Vulcan.Runtime.State.CurrentWorkarea;
            }
            if (nArea > RDDBase.MaxWorkareas)
            {
                SetErrorInfo("VULCANRTFUNCS.FUNCTIONS:VODBALIASSYM", 1031U, "nArea", 1U, new __Array(nArea));
            }
            else if (RDDBase.GetArea((uint)nArea) == null)
            {
                SetErrorInfo("VULCANRTFUNCS.FUNCTIONS:VODBALIASSYM");
            }
            else
            {
                xResult = RDDBase.GetAlias(nArea);
            }
            Result = (__Symbol)xResult;
            return Result;
        }
        
        /// <summary>
        /// Turns attribute bits into letters in the fixed order D(16), V(8), A(32), H(2), R(1),
        /// S(4). Example: 35 = 32+2+1 gives "AHR".
        /// </summary>
        public static string FAttr2String(uint dwAttributes)
        {
            string Result;
            string xResult = "";
            if ((dwAttributes & 16U) == 16U)
            {
                xResult += "D";
            }
            if ((dwAttributes & 8U) == 8U)
            {
                xResult += "V";
            }
            if ((dwAttributes & 32U) == 32U)
            {
                xResult += "A";
            }
            if ((dwAttributes & 2U) == 2U)
            {
                xResult += "H";
            }
            if ((dwAttributes & 1U) == 1U)
            {
                xResult += "R";
            }
            if ((dwAttributes & 4U) == 4U)
            {
                xResult += "S";
            }
            Result = xResult;
            return Result;
        }
        
        public static uint LastRec()
        {
            uint Result = VODBLastRec();
            return Result;
        }
        
        /// <summary>
        /// A non-numeric key number returns false without moving. Otherwise it goes to the top and
        /// skips n-1 records, so 5 means top plus 4 skips. It then returns true without checking
        /// where the skip ended.
        /// </summary>
        [ClipperCallingConvention(new string[] { "nKeyNo" })]
        public static bool OrdKeyGoTo(params __Usual[] a)
        {
            __Usual uKeyNo = __Usual._NIL; // keyno
            if (a != null && a.Length > 0)
            {
                uKeyNo = a[0];
            }
            bool br=false;
            if ((IsNumeric(uKeyNo) ? 1 : 0) != 0)
            {
                DBGoTop();
                DBSkip(uKeyNo - (__Usual)1);
                br = true;
            }
            return br;
        }

        
        public static Error ErrorNew()
        {
            Error Result = new Error();
            return Result;
        }

        
        /// <summary>
        /// Calls fail at compile time; the body returns 0.
        /// </summary>
        [Obsolete("'MemGrpClose()' is not supported", true)]
        public static uint MemGrpClose(uint dwGroup)
        {
            uint Result = 0U;
            return Result;
        }
        
        /// <summary>
        /// The true argument is passed through to the _FIELDNAMES constructor together with the
        /// structure array.
        /// </summary>
        public static _FIELDNAMES _allocFieldNames(__Array aStru)
        {
            _FIELDNAMES Result = new _FIELDNAMES(aStru, true);
            return Result;
        }
        
        /// <summary>
        /// The empty date, built from 0, gives the runtime's empty-date text instead of being
        /// formatted. Other dates use the internal format string held in the runtime state.
        /// </summary>
        public static string DToC(__VODate d)
        {
            string Result;
            string cDate = "";
            if (d == new __VODate(0))
            {
                cDate = Vulcan.Runtime.State.DateFormat_Empty;
            }
            else
            {
                string format = Vulcan.Runtime.State.DateFormat_Internal;
                cDate = d.ToDateTime().ToString(format);
            }
            Result = cDate;
            return Result;
        }
        
        /// <summary>
        /// Trims only at the end, using the TrimChars set; a null string throws.
        /// </summary>
        public static string MBRTrim(string s)
        {
            string Result = s.TrimEnd(TrimChars);
            return Result;
        }
        
        /// <summary>
        /// A missing field, meaning a null or empty name, gives a symbol built from null rather
        /// than a symbol for an empty string.
        /// </summary>
        public static __Symbol FieldSym(uint dwPos)
        {
            __Symbol Result;
            string fName = FieldName(dwPos);
            Result = (String.IsNullOrEmpty(fName) ? new __Symbol((string)null) : (__Symbol)fName);
            return Result;
        }
        
        
        /// <summary>
        /// Reads the work area's last-update date through DBInfo and casts the result to a date.
        /// </summary>
        public static __VODate LUpdate()
        {
            __VODate Result = (__VODate)DBInfo((__Usual)(int)Vulcan.RDD.DBInfo.DBI_LASTUPDATE);
            return Result;
        }
        
        /// <summary>
        /// Returns the previous setting so it can be restored.
        /// </summary>
        public static bool SetAnsi(bool d)
        {
            bool lOld;
            lOld = Vulcan.Runtime.State.Ansi;
            Vulcan.Runtime.State.Ansi = d;
            return lOld;
        }
        
        public static bool SetAnsi()
        {
            bool Result = Vulcan.Runtime.State.Ansi;
            return Result;
        }
        
        /// <summary>
        /// Formats with FormatDigits and a width of -1. Any exception gives an empty string instead
        /// of propagating.
        /// </summary>
        internal static string IntToString(int lVal)
        {
            string Result;
            string szResult = "";
            try
            {
                szResult = FormatDigits(lVal, -1);
            }
            catch
            {
            }
            Result = szResult;
            return Result;
        }

        ///<summary>
        /// Searches for a public FIELD and sets it when found.
        /// When not found a public PROPERTY will be used
        /// If there is no field or prop and a function "NoIVarPut" then that
        /// is called with the name and value as required.
        /// </summary>
        internal static __Usual SetInstanceVariable(object oObject, string cName, __Usual uValue, bool isSelf)
        {
            // A null oObject throws NullReferenceException at GetType. The field lookup ignores
            // case, and also finds non-public fields when isSelf is set.
            Type T = null;
            FieldInfo fi = null;
            object xValue;
            PropertyInfo pi = null;
            __Usual noIVarResult = default(__Usual);
            T = oObject.GetType();
            fi = T.GetField(cName, BindingFlags.Instance | BindingFlags.Public |
                BindingFlags.IgnoreCase
                | (isSelf ? BindingFlags.NonPublic : 0));
            if (fi != null)
            {
                // Finding a field is not enough: IsFieldAccessible must allow it for this caller
                // kind, or error 16 is raised.
                if (!IsFieldAccessible(fi, isSelf))
                {
                    throw Error.VOError(16U, (!(isSelf) ? "IVarPut" : "IVarPutSelf"), "cName", 2, new __Array(cName));
                }
                if (fi.FieldType == typeof(__Usual))
                {
                    fi.SetValue(oObject, (__Usual)(uValue));
                }
                else
                {
                    // Other field types get the unwrapped value. A null may only go into a
                    // reference type. A non-assignable value is converted, with __Float handled
                    // specially and Convert.ChangeType for the rest. If that conversion throws
                    // InvalidCastException, the unconverted value is passed to SetValue.
                    xValue = __Usual.ToObject(uValue);
                    if (xValue == null)
                    {
                        if (!fi.FieldType.IsClass)
                        {
                            throw Error.LateBoundConversionError((!(isSelf) ? "IVarPut" : "IVarPutSelf"), new System.InvalidCastException(), typeof(object), fi.FieldType);
                        }
                    }
                    else if (!fi.FieldType.IsAssignableFrom(xValue.GetType()))
                    {
                        try
                        {
                            if (fi.FieldType == typeof(__Float))
                                xValue = (__Float)uValue;
                            else
                                xValue = Convert.ChangeType(xValue, fi.FieldType);
                        }
                        catch (InvalidCastException)
                        {
                        }
                    }
                    fi.SetValue(oObject, xValue);
                }
            }
            else
            {
                // Walks up the type chain one level at a time because DeclaredOnly is used.
                // EmptyTypes excludes indexers. A read-only property does not stop the search, so
                // a writable one with the same name in a base type can still be found.
                while (T != null)
                {
                    pi = T.GetProperty(cName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly |
                        BindingFlags.IgnoreCase | (isSelf ? BindingFlags.NonPublic : 0), null, null, System.Type.EmptyTypes, null);
                    if ((pi == null ? 1 : pi.CanWrite ? 0 : 1) != 0)
                    {
                        T = T.BaseType;
                        pi = null;
                    }
                    else
                    {
                        break;
                    }
                }
                if ((pi == null ? 1 : pi.CanWrite ? 0 : 1) != 0)
                {
                    // With no writable field or property, the object's NoIVarPut is tried with the
                    // upper-cased name as a symbol and the value. If SendHelper reports that it
                    // could not be sent, error 16 is raised.
                    if ((SendHelper(oObject, "NoIVarPut", new __Usual[] { (__Usual)(__Symbol)cName.ToUpperInvariant(), uValue }, ref noIVarResult) ? 0 : 1) != 0)
                    {
                        throw Error.VOError(16U, (!(isSelf) ? "IVarPut" : "IVarPutSelf"), "cName", 2, new __Array(new __Usual[] { cName }));
                    }
                }
                else
                {
                    // CanWrite guarantees a setter exists here. A non-public setter is only
                    // allowed when isSelf is set.
                    if ((pi.GetSetMethod(true).IsPublic || isSelf ? 0 : 1) != 0)
                    {
                        throw Error.VOError(16U, (!(isSelf) ? "IVarPut" : "IVarPutSelf"), "cName", 2, new __Array(cName));
                    }
                    if (pi.PropertyType == typeof(__Usual))
                    {
                        pi.SetValue(oObject, (__Usual)(uValue), (object[])null);
                    }
                    else
                    {
                        xValue = __Usual.ToObject(uValue);
                        if (xValue == null)
                        {
                            if (!pi.PropertyType.IsClass)
                            {
                                throw Error.LateBoundConversionError((!(isSelf) ? "IVarPut" : "IVarPutSelf"), new System.InvalidCastException(), typeof(object), pi.PropertyType);
                            }
                        }
                        else if (!pi.PropertyType.IsAssignableFrom(xValue.GetType()))
                        {
                            try
                            {
                                if (pi.PropertyType == typeof(__Float))
                                    xValue = (__Float)uValue;
                                else
                                    xValue = Convert.ChangeType(xValue, pi.PropertyType);
                            }
                            catch (InvalidCastException)
                            {
                            }
                        }
                        pi.SetValue(oObject, xValue, (object[])null);
                    }
                }
            }
            // The original value is returned, not the converted one that was stored.
            return uValue;
        }
        
        /// <summary>
        /// Calls fail at compile time; the body returns a zero float.
        /// </summary>
        [Obsolete("Bin2F() is not supported, use Bin2Real8() instead", true)]
        public static __Float Bin2F(string c)
        {
            __Float Result = new __Float(0, 0, 0);
            return Result;
        }
        
        /// <summary>
        /// Passes 0 to VODBSetSelect and returns its result.
        /// </summary>
        public static uint DBSetSelect()
        {
            uint Result = VODBSetSelect(0);
            return Result;
        }
        
        public static uint DBSetSelect(int nSelect)
        {
            uint Result = VODBSetSelect(nSelect);
            return Result;
        }
        
        /// <summary>
        /// Example: 0x1234 gives 0x34.
        /// </summary>
        public static byte LoByte(ushort wValue)
        {
            byte Result = (byte)(wValue & 0xFF);
            return Result;
        }
        
        /// <summary>
        /// Converts dwCount characters from the OEM code page to ANSI through the Win32
        /// OemToCharBuffA call, writing into pszDest, and returns pszDest. The destination must
        /// have room for dwCount characters.
        /// </summary>
        [SuppressUnmanagedCodeSecurity]
        public static unsafe PszString Oem2AnsiBuff(PszString pszDest, PszString pszSource, uint dwCount)
        {
            OemToCharBuffA((void*)(pszSource), (void*)(pszDest), (uint)dwCount);
            PszString Result = pszDest;
            return Result;
        }
        
        /// <summary>
        /// Returns the first UTF-16 code unit, for example "A" gives 65. An empty string gives 0,
        /// and null raises a null-argument error.
        /// </summary>
        public static uint AscW(string c)
        {
            if (c == null)
            {
                throw Error.NullArgumentError("VULCANRTFUNCS.FUNCTIONS:ASCW","dwChar", 1);
            }

            uint Result, xReturn = 0U;
            if (c.Length > 0)
            {
                xReturn = (uint)c[0];
            }
            Result = xReturn;
            return Result;
        }
        
        /// <summary>
        /// When RAt reports 0 for the last backslash, the whole string is returned. Otherwise
        /// SubStr takes nPos characters starting at position 1. Only backslash is searched for, so
        /// a path using forward slashes is returned unchanged.
        /// </summary>
        public static string TruePath(string cFile)
        {
            string Result;
            string cPath = "";
            uint nPos;
            nPos = RAt("\\", cFile);
            if (nPos == 0)
            {
                cPath = cFile;
            }
            else
            {
                cPath = SubStr(cFile, 1, nPos);
            }
            Result = cPath;
            return Result;
        }
    }
}
#pragma warning restore 1591
