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
            void* pBuffer;
            string cPath = "";

            pBuffer = VulcanRTFuncs.Functions.MemAlloc(260u);
            GetModuleFileName(hModule, (IntPtr)pBuffer, 260u);
            cPath = VulcanRTFuncs.Functions.Psz2String((__Psz)pBuffer);
            VulcanRTFuncs.Functions.MemFree(pBuffer);

            return cPath;
        }
    }
}
