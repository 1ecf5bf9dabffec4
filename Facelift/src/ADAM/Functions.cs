/*
 * Static helpers over the repository's native API: they convert atoms, repository timestamps and
 * resource ids, read project and module paths through fixed-size native buffers that are freed
 * after conversion, and walk an application's library graph. VOPPGetUsedApps starts an empty array
 * that CollectReachableApps fills in place, recursing through VoRepoApplication.Libs.
 * VOPPGetEntities filters a module's entities through a caller codeblock and can sort them by name
 * via VOPPNewAsort. VOPPNewAsort fills in default arguments and hands a 1-based range to
 * VOPPShellSort. The native entry points are declared as P/Invoke methods on the same class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Vulcan;
using System.Security;

using ADAM;
using Facelift.Wizard;

namespace ADAM
{
    [CompilerGlobalScope]
    public sealed partial class Functions
    {

        /// <summary>
        /// Reports a module's visibility through pVisible; VoRepoModule.Visible keeps the uint
        /// result as its error status.
        /// </summary>
        [DllImport("cavoadam.dll", CharSet = CharSet.Auto, EntryPoint = "_ModQueryAppearance@8", ExactSpelling = true, SetLastError = true), SuppressUnmanagedCodeSecurity]
        public static extern uint ModQueryAppearance(uint nRIDMod, ref bool pVisible);

        /// <summary>
        /// The ANSI entry point is bound explicitly, so every IntPtr argument must point to a
        /// zero-terminated ANSI string that the caller allocates and frees.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto, EntryPoint = "WritePrivateProfileStringA", ExactSpelling = true, SetLastError = true), SuppressUnmanagedCodeSecurity]
        public extern static bool WritePrivateProfileString(IntPtr lpAppName, IntPtr lpKeyname, IntPtr lpString, IntPtr lpFileName);

        /// <summary>
        /// Win32 returns nDefault when the key is absent; the name arguments are ANSI string
        /// pointers, as for WritePrivateProfileString.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto, EntryPoint = "GetPrivateProfileIntA", ExactSpelling = true, SetLastError = true), SuppressUnmanagedCodeSecurity]
        public extern static uint GetPrivateProfileInt(IntPtr lpAppName, IntPtr lpKeyName, int nDefault, IntPtr lpFileNmae);

        [DllImport("cavoadam.dll", CharSet = CharSet.Auto, EntryPoint = "_AppQueryNumSick@8", ExactSpelling = true, SetLastError = true), SuppressUnmanagedCodeSecurity]
        public unsafe static extern uint AppQueryNumSick(ushort w, void* p);

        /// <summary>
        /// Writes at most nSize characters of the module path into lpFilename; the return is the
        /// length copied, or zero on failure.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto, EntryPoint = "GetModuleFileNameA", ExactSpelling = true, SetLastError = true), SuppressUnmanagedCodeSecurity]
        public unsafe static extern uint GetModuleFileName(void* hModule, IntPtr lpFilename, uint nSize);

        /// <summary>
        /// Copies the value into lpReturnedString, or lpDefault when the key is missing, limited to
        /// nSize characters including the terminator.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto, EntryPoint = "GetPrivateProfileStringA", ExactSpelling = true, SetLastError = true), SuppressUnmanagedCodeSecurity]
        public extern static uint GetPrivateProfileString(IntPtr lpAppName, IntPtr lpKeyName, IntPtr lpDefault, IntPtr lpReturnedString, uint nSize, IntPtr lpFileName);




        /// <summary>
        /// The class has only static members, so it is never instantiated.
        /// </summary>
        private Functions() { }

        // Functions
        public static string AtomName2Name(uint wName)
        {
            return VulcanRTFuncs.Functions.Psz2String(SDKDef28.Functions.SysGetAtomNameAdam(wName));
        }

        public static string RepoTime2String(uint nTime)
        {
            // nTime counts seconds and is split into whole days, added to a fixed base date, and
            // seconds within the day. For nTime 90061, nDays is 1 and nSecs is 3661, so the text
            // is the base date plus one day followed by TString of 3661 seconds.
            __VODate dLocalDate = new __VODate(621355968000000000L);
            uint nDays = checked(nTime / 86400u);
            uint nSecs = checked(nTime % 86400u);

            // Assemble a string of the form "<Date> <time>"
            return VulcanRTFuncs.Functions.DToC(dLocalDate + nDays) + " " + VulcanRTFuncs.Functions.TString(nSecs);
        }

        public static uint Name2AtomName(string cName)
        {
            List<IntPtr> pszList = null;
            uint nNameAtom;

            try
            {
                pszList = new List<IntPtr>();
                // String2Psz allocates a native copy of cName and records it in pszList; the
                // finally block releases it even when the atom call throws.
                nNameAtom = SDKDef28.Functions.SysAddAtomAdam(new __Psz(Vulcan.Internal.CompilerServices.String2Psz(cName, pszList)));
            }
            finally
            {
                Vulcan.Internal.CompilerServices.String2PszRelease(pszList);
            }

           return nNameAtom;
        }

        /// <summary>
        /// The result starts empty and CollectReachableApps appends to it in place. aidApp itself
        /// appears only if some library leads back to it.
        /// </summary>
        public static __Array VOPPGetUsedApps(ushort aidApp, [Vulcan.Internal.DefaultParameterValue(false, 0)] bool lIncludeSystem)
        {
            __Array aReturn = new __Array(new __Usual[0]);

            CollectReachableApps(aidApp, aReturn, lIncludeSystem);

            return aReturn;
        }

        public static __Array VOPPGetEntities(VoRepoModule oModule, __Usual bSelect, [Vulcan.Internal.DefaultParameterValue(true, 0)] bool lSort)
        {
            uint i;
            __Array aEntities;
            __Array aReturn = new __Array(new __Usual[0]);
            VoRepoEntity oEntity;

            aEntities = oModule.Entities;

            for (i = 1; i <= VulcanRTFuncs.Functions.ALen(aEntities); i = checked(i + 1u))
            {
                oEntity = (VoRepoEntity)__Usual.ToObject(aEntities.__GetElement(checked((int)i - 1)));
                // bSelect gets each entity as its only argument. Entities for which it returns
                // true are kept in their original order.
                if (__Usual.op_Implicit(VulcanRTFuncs.Functions.Eval(bSelect, new __Usual[] { __Usual.op_Implicit((object)oEntity) })))
                {
                    VulcanRTFuncs.Functions.AAdd(aReturn, __Usual.op_Implicit((object)oEntity));
                }
            }

            if (lSort)
            {
                // NIL start and count make VOPPNewAsort sort the whole result, in place.
                aReturn = (__Array)VOPPNewAsort((__Usual)aReturn, __Usual._NIL, __Usual._NIL, (__Usual)(Codeblock)new Codeblocks.NameSortCodeblock());
            }

            return aReturn;
        }

        public unsafe static string VOPPGetProjectDir(string cProject)
        {
            void* pProject, pDir;
            string cDir = "";

            // Both native buffers are freed afterwards, whatever PrjQueryDir returns.
            pProject = (void*)VulcanRTFuncs.Functions.StringAlloc(cProject);
            pDir = VulcanRTFuncs.Functions.MemAlloc(2048u);
            // The directory is used only when the query returns zero and yields a non-empty
            // string; otherwise the empty string is returned.
            if (SDKDef28.Functions.PrjQueryDir(pProject, pDir, 2048u, null) == 0u && !VulcanRTFuncs.Functions.Empty((__Usual)VulcanRTFuncs.Functions.Psz2String((__Psz)pDir)))
            {
                cDir = VulcanRTFuncs.Functions.Psz2String((__Psz)pDir);
            }

            VulcanRTFuncs.Functions.MemFree(pProject);
            VulcanRTFuncs.Functions.MemFree(pDir);

            return cDir;

        }

        [Vulcan.Internal.ClipperCallingConvention(new string[] { })]
        internal unsafe static string GetModuleDirectory(params __Usual[] __FuncArgs)
        {
            // Example: for C:\App\adam.dll the last separator is at position 7, so the result is
            // C:\App\.
            string cAdamPath = GetModuleFilePath((void*)0);

            // Keeps the path up to and including the last directory separator ("\\" on Windows,
            // "/" under Mono on Linux); a path with none yields an empty string.
            return VulcanRTFuncs.Functions.Left(cAdamPath,VulcanRTFuncs.Functions.RAt(System.IO.Path.DirectorySeparatorChar.ToString(), cAdamPath));
        }

        internal static string ExpandSystemVarsInPath(string cFile)
        {
            List<IntPtr> pszList = null;
            string cReturn;

            try 
            {
                pszList = new List<IntPtr>(); 
                // The expanded result is converted to a managed string before the finally block
                // frees the native copy of cFile.
                cReturn = VulcanRTFuncs.Functions.Psz2String(SDKDef28.Functions.ExpandSysVars(new __Psz(Vulcan.Internal.CompilerServices.String2Psz(cFile, pszList))));
            }
            finally
            {
                Vulcan.Internal.CompilerServices.String2PszRelease(pszList);
            }

            return cReturn;
        }

        [Vulcan.Internal.ClipperCallingConvention(new string[] { })]
        public unsafe static string VOPPPrjName(params __Usual[] __FuncArgs)
        {
            void* pBuffer;
            string cPrjName = "";

            // The 64-byte buffer is converted whatever the query returns. VOPPGetCurrentProject
            // instead uses 256 bytes and checks for zero.
            pBuffer = VulcanRTFuncs.Functions.MemAlloc(64u);
            SDKDef28.Functions.AdamQueryCurrentPrjName(pBuffer, 64u);
            cPrjName = VulcanRTFuncs.Functions.Psz2String((__Psz)pBuffer);
            VulcanRTFuncs.Functions.MemFree(pBuffer);

            return cPrjName;
        }


        /// <summary>
        /// Depth-first walk of the library graph. The direct libraries of aidApp go into aWork,
        /// with system libraries only when lIncludeSystem is set. Each of them not yet matched in
        /// aReturn is appended and then walked in turn. aReturn is shared by every level of the
        /// recursion and is also the return value.
        /// </summary>
        internal static __Array CollectReachableApps(ushort aidApp, __Array aReturn, [Vulcan.Internal.DefaultParameterValue(false, 0)] bool lIncludeSystem)
        {
            WorkState oState;
            VoRepoApplication oLib;
            __Array aLibs;

            // A new WorkState per call keeps each level's aWork and Index separate, so a nested
            // call never moves the outer loop.
            oState = new WorkState();
            oState.aWork = new __Array(new __Usual[0]);

            oLib = new VoRepoApplication(aidApp);
            aLibs = oLib.Libs;

            for (oState.Index = 1u; oState.Index <= VulcanRTFuncs.Functions.ALen(aLibs); oState.Index = checked(oState.Index + 1u))
            {
                oLib = new VoRepoApplication((ushort)aLibs.__GetElement(checked((int)oState.Index - 1)));
                if (!oLib.IsSysLib || lIncludeSystem)
                {
                    VulcanRTFuncs.Functions.AAdd(oState.aWork, aLibs.__GetElement(checked((int)oState.Index - 1)));
                }
            }

            for (oState.Index = 1u; oState.Index <= VulcanRTFuncs.Functions.ALen(oState.aWork); oState.Index = checked(oState.Index + 1u))
            {
                // The codeblock receives oState, so it can see the current aWork and Index; AScan
                // returns zero when no element of aReturn matches.
                if (VulcanRTFuncs.Functions.AScan(new __Usual[] { (__Usual)aReturn, (__Usual)(Codeblock)new Codeblocks.WorkAidMatchCodeblock(oState) }) == 0u)
                {
                    // Appending before recursing lets scans made deeper in the recursion see this
                    // id.
                    VulcanRTFuncs.Functions.AAdd(aReturn, oState.aWork.__GetElement(checked((int)oState.Index - 1)));
                    CollectReachableApps((ushort)oState.aWork.__GetElement(checked((int)oState.Index - 1)), aReturn, lIncludeSystem);
                }
            }

            return aReturn;
        }

        public static string EntityAtom2Name(uint wName)
        {
            return VulcanRTFuncs.Functions.Psz2String(SDKDef28.Functions.SysGetAtomNameAdam(wName));

        }

        public static ushort Rid2Aid(uint nRID)
        {
            // The application id is the top 8 bits of a resource id; for example, 0x05000012 gives
            // 5.
            return (ushort)(nRID >> 24);
        }

        [Vulcan.Internal.ClipperCallingConvention(new string[] { })]
        public unsafe static string VOPPGetCurrentProject(params __Usual[] __FuncArgs)
        {
            void* pBuffer;
            string cPrjName = "";

            pBuffer = VulcanRTFuncs.Functions.MemAlloc(256u);
            // The buffer is converted only when the query returns zero.
            if (SDKDef28.Functions.AdamQueryCurrentPrjName(pBuffer, 256u) == 0u)
            {
                cPrjName = VulcanRTFuncs.Functions.Psz2String((__Psz)pBuffer);
            }
            VulcanRTFuncs.Functions.MemFree(pBuffer);

            return cPrjName;
        }

        [Vulcan.Internal.ClipperCallingConvention(new string[] { "aTarget", "nStart", "nCount", "bOrder" })]
        public static __Usual VOPPNewAsort(params __Usual[] __FuncArgs)
        {
            
            // Arguments are positional; any that are not passed stay at default(__Usual) and are
            // filled by the Default calls below.
            __Usual aTarget = __FuncArgs != null && __FuncArgs.Length > 0 ? __FuncArgs[0] : default(__Usual);
            __Usual nStart = __FuncArgs != null && __FuncArgs.Length > 1 ? __FuncArgs[1] : default(__Usual);
            __Usual nCount = __FuncArgs != null && __FuncArgs.Length > 2 ? __FuncArgs[2] : default(__Usual);
            __Usual bOrder = __FuncArgs != null && __FuncArgs.Length > 3 ? __FuncArgs[3] : default(__Usual);

            __Usual nTop;

            VulcanRTFuncs.Functions.Default(ref nStart, __Usual.op_Implicit(1));
            // The count defaults to the rest of the array from nStart. With 10 elements and nStart
            // 3 it is 8, so nTop is 3 + 8 - 1 = 10.
            VulcanRTFuncs.Functions.Default(ref nCount, __Usual.op_Implicit(VulcanRTFuncs.Functions.ALen((__Array)aTarget)) - nStart + __Usual.op_Implicit(1));
            // bOrder(x, y) returning true means x belongs before y.
            VulcanRTFuncs.Functions.Default(ref bOrder, (__Usual)(Codeblock)new Codeblocks.LessThanCodeblock());

            nTop = nStart + nCount - __Usual.op_Implicit(1);
            // The array is sorted in place and returned as the same object.
            VOPPShellSort((__Array)aTarget, (int)nStart, checked((int)nTop), (Codeblock)bOrder);

            return aTarget;
        }

        /// <summary>
        /// Shell sort over the 1-based inclusive range lb..ub. The gaps come from the sequence 1,
        /// 4, 13, 40, ... (each 3p+1), and the last pass is a gap-1 insertion sort.
        /// </summary>
        public static void VOPPShellSort(__Array a, int lb, int ub, Codeblock bOrder)
        {
            checked
            {
                int nCount = ub - lb + 1;
                int p = 1;

                // Fewer than 14 elements get plain insertion sort, and more than 29524 start at
                // gap 3280. Otherwise p grows past nCount and is divided by 3 twice. For nCount
                // 100, p goes 1, 4, 13, 40, 121, then 40 and 13, giving gaps 13, 4, 1.
                if (nCount < 14)
                    p = 1;
                else
                {
                    if (nCount > 29524)
                        p = 3280;
                    else
                    {
                        while (p < nCount)
                            p = 3 * p + 1;
                        p /= 3;
                        p /= 3;
                    }
                }

                while (p > 0)
                {
                    int t = lb + p;
                    while (t <= ub)
                    {
                        int u;
                        // v is held while elements p apart are shifted right; indices are 1-based,
                        // hence the -1 on every array access.
                        __Usual v = a.__GetElement(t - 1);
                        u = t - p;
                        while (true)
                        {
                            // Stops at the start of the range, or when bOrder no longer puts v
                            // before the element at u.
                            if (!(u >= lb && (bool)VulcanRTFuncs.Functions.Eval(bOrder, new __Usual[]
                {
                 v,
                 a.__GetElement(u - 1)
                })))
                                break;
                            if (u > 0)
                                a.__SetElement(a.__GetElement(u - 1), u + p - 1);
                            u -= p;
                        }
                        // u + p is the slot left open by the last shift, or t itself if nothing
                        // moved.
                        a.__SetElement(v, u + p - 1);
                        ++t;
                    }
                    // Integer division walks the gaps down, for example 13, 4, 1, and then 0 ends
                    // the loop.
                    p /= 3;
                }
            }
        }

        /// <summary>
        /// Has an empty body; Module1.RunInitProcs calls it.
        /// </summary>
        public static void RunInitializers()
        {
        }
    }
}
