using System;
using Vulcan;

namespace ADAM
{
    public sealed partial class Functions
    {
        /// <summary>
        /// Full path of the given module's file; a null hModule names the executable of the
        /// process. The 260-byte buffer (MAX_PATH) is freed before returning.
        /// </summary>
        internal unsafe static string GetModuleFilePath(void* hModule)
        {
            void* __pTarget;
            string cPath = "";

            __pTarget = VulcanRTFuncs.Functions.MemAlloc(260u);
            GetModuleFileName(hModule, (IntPtr)__pTarget, 260u);
            cPath = VulcanRTFuncs.Functions.Psz2String((__Psz)__pTarget);
            VulcanRTFuncs.Functions.MemFree(__pTarget);

            return cPath;
        }
    }
}
