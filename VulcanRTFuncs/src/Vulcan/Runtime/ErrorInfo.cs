/*
 * A mutable record of error details: texts, unsigned codes, retry, default and substitute flags,
 * an inner exception, a function pointer and arguments. All are public fields with no checks, so
 * any part of the runtime may fill or read them.
 */
using System;

namespace Vulcan.Runtime
{
    /// <summary>
    /// The details of the last runtime error, filled before an Error is built from it.
    /// </summary>
    public class ErrorInfo
    {
        public string SubSystem;
        public string Operation;
        public string Description;
        public string FileName;
        public string SubCodeText;
        public string Arg;
        public string FuncSym;
        public uint SubCode;
        public uint GenCode;
        public uint OsCode;
        public uint Severity;
        public uint Tries;
        public uint FileHandle;
        public uint ArgNum;
        public uint ArgType;
        public uint ArgTypeReq;
        public uint MaxSize;
        public uint SubstituteType;
        public uint Choice;
        public bool CanDefault;
        public bool CanRetry;
        public bool CanSubstitute;
        public Exception InnerExcept;
        public IntPtr FuncPtr;
        /// <summary>
        /// Args is typed object, so any argument list shape can be stored here.
        /// </summary>
        public object Args;

        /// <summary>Resets every field.</summary>
        public void Clear()
        {
            // Strings and references become null, codes and counters 0, flags false and FuncPtr
            // IntPtr.Zero, so a reused instance keeps nothing from an earlier fill.
            SubSystem = null;
            Operation = null;
            Description = null;
            FileName = null;
            SubCodeText = null;
            Arg = null;
            FuncSym = null;
            SubCode = 0;
            GenCode = 0;
            OsCode = 0;
            Severity = 0;
            Tries = 0;
            FileHandle = 0;
            ArgNum = 0;
            ArgType = 0;
            ArgTypeReq = 0;
            MaxSize = 0;
            SubstituteType = 0;
            Choice = 0;
            CanDefault = false;
            CanRetry = false;
            CanSubstitute = false;
            InnerExcept = null;
            FuncPtr = IntPtr.Zero;
            Args = null;
        }
    }
}
