using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;

namespace Vulcan.Runtime
{
    /// <summary>
    /// The runtime's settings. Most are kept per thread: each thread starts with the defaults
    /// below the first time it reads or writes one. AppModule, CompilerOptionVO11 and the macro
    /// compiler belong to the whole application.
    /// </summary>
    public static class State
    {
        /// <summary>One thread's settings.</summary>
        private sealed class Settings
        {
            internal string AMExt = " AM";
            internal string PMExt = " PM";
            internal bool AmPm = false;
            internal bool Ansi = true;
            internal bool Bell = false;
            internal bool Century = false;
            internal bool Deleted = false;
            internal bool DigitFixed = false;
            internal bool Exact = false;
            internal bool Exclusive = true;
            internal bool Fixed = false;
            internal bool HPLocking = false;
            internal bool NetErr = false;
            internal bool Science = false;
            internal bool SoftSeek = false;
            internal bool Unique = false;
            internal bool NewIndexLock = false;
            internal uint CPU = 586;
            internal uint Math = 0;
            internal uint CurrentWorkarea = 1;
            internal Stack<uint> WorkareaStack = new Stack<uint>();
            internal string DateFormat;
            internal string DateFormat_Internal;
            internal string DateFormat_Empty;
            internal uint DateCountry = 1;
            internal uint DecimalSep = '.';
            internal uint ThousandSep = ',';
            internal uint TimeSep = ':';
            internal uint Decimals = 2;
            internal int Digits = 10;
            internal string Default = "";
            internal string Path = "";
            internal string[] PathArray = new string[0];
            internal string FPathName = "";
            internal uint DosCodePage = 437;
            internal uint RddCodePage = 1252;
            internal uint Epoch = 1900;
            internal uint EpochYear = 0;
            internal uint EpochCent = 2000;
            internal ErrorInfo ErrInfo = new ErrorInfo();
            internal double FloatDelta = 0.0000000000001;
            internal string International = "CLIPPER";
            internal uint LockRetries = 1;
            internal string NationDLL = "";
            internal byte[] CollationTable = null;
            internal string Collation = "CLIPPER";
            internal string NoMethod = "";
            internal string DefaultRDD = "DBFNTX";
            internal IntPtr ScratchData = IntPtr.Zero;
            internal int ScratchDataCapacity = 0;

            internal Settings()
            {
                SetDateFormat(this, "MM/DD/YY");
            }
        }

        [ThreadStatic]
        private static Settings _settings;

        private static Module _appModule;
        private static bool _compilerOptionVO11;
        private static IMacroCompiler _macroCompiler;
        private static bool _macroCompilerLoaded;
        private static readonly object _macroCompilerLock = new object();

        private static Settings Current
        {
            get
            {
                if (_settings == null)
                {
                    _settings = new Settings();
                }
                return _settings;
            }
        }

        public static string AMExt { get { return Current.AMExt; } set { Current.AMExt = value; } }

        public static string PMExt { get { return Current.PMExt; } set { Current.PMExt = value; } }

        public static bool AmPm { get { return Current.AmPm; } set { Current.AmPm = value; } }

        /// <summary>True: strings are converted through the ANSI code page, false: through DosCodePage.</summary>
        public static bool Ansi { get { return Current.Ansi; } set { Current.Ansi = value; } }

        /// <summary>Module the macro compiler resolves names in; null means the runtime's own.</summary>
        public static Module AppModule { get { return _appModule; } set { _appModule = value; } }

        public static bool Bell { get { return Current.Bell; } set { Current.Bell = value; } }

        public static bool Century { get { return Current.Century; } set { Current.Century = value; } }

        public static bool Deleted { get { return Current.Deleted; } set { Current.Deleted = value; } }

        public static bool DigitFixed { get { return Current.DigitFixed; } set { Current.DigitFixed = value; } }

        public static bool Exact { get { return Current.Exact; } set { Current.Exact = value; } }

        public static bool Exclusive { get { return Current.Exclusive; } set { Current.Exclusive = value; } }

        public static bool Fixed { get { return Current.Fixed; } set { Current.Fixed = value; } }

        public static bool HPLocking { get { return Current.HPLocking; } set { Current.HPLocking = value; } }

        public static bool NetErr { get { return Current.NetErr; } set { Current.NetErr = value; } }

        public static bool Science { get { return Current.Science; } set { Current.Science = value; } }

        public static bool SoftSeek { get { return Current.SoftSeek; } set { Current.SoftSeek = value; } }

        public static bool Unique { get { return Current.Unique; } set { Current.Unique = value; } }

        /// <summary>True inside a BEGIN SEQUENCE, where a BREAK is caught.</summary>
        public static bool CanBreak { get { return Vulcan.Internal.CompilerServices.SequenceDepth > 0; } }

        public static uint CPU { get { return Current.CPU; } set { Current.CPU = value; } }

        /// <summary>Math coprocessor setting; 0 until set or derived from CPU.</summary>
        public static uint Math { get { return Current.Math; } set { Current.Math = value; } }

        /// <summary>Float to integer conversions round instead of truncating.</summary>
        public static bool CompilerOptionVO11 { get { return _compilerOptionVO11; } set { _compilerOptionVO11 = value; } }

        /// <summary>Number of the selected work area; 0 when none is selected.</summary>
        public static uint CurrentWorkarea { get { return Current.CurrentWorkarea; } set { Current.CurrentWorkarea = value; } }

        /// <summary>Selects nArea and remembers the area selected before, for alias->(expr).</summary>
        public static void PushCurrentWorkarea(uint nArea)
        {
            Settings s = Current;
            s.WorkareaStack.Push(s.CurrentWorkarea);
            s.CurrentWorkarea = nArea;
        }

        /// <summary>Selects again the area remembered by the matching PushCurrentWorkarea.</summary>
        public static void PopCurrentWorkarea()
        {
            Settings s = Current;
            s.CurrentWorkarea = s.WorkareaStack.Pop();
        }

        /// <summary>Date picture such as "MM/DD/YY"; setting it also sets Century and the derived formats.</summary>
        public static string DateFormat
        {
            get { return Current.DateFormat; }
            set { SetDateFormat(Current, value); }
        }

        /// <summary>The date picture as a .NET DateTime format.</summary>
        public static string DateFormat_Internal { get { return Current.DateFormat_Internal; } }

        /// <summary>Text of the empty date: the date picture with blanks for its digits.</summary>
        public static string DateFormat_Empty { get { return Current.DateFormat_Empty; } }

        private static void SetDateFormat(Settings s, string format)
        {
            StringBuilder internalFormat = new StringBuilder();
            StringBuilder emptyFormat = new StringBuilder();
            foreach (char c in format)
            {
                switch (c)
                {
                    case 'D':
                        internalFormat.Append('d');
                        emptyFormat.Append(' ');
                        break;
                    case 'M':
                        internalFormat.Append('M');
                        emptyFormat.Append(' ');
                        break;
                    case 'Y':
                        internalFormat.Append('y');
                        emptyFormat.Append(' ');
                        break;
                    default:
                        internalFormat.Append('\\');
                        internalFormat.Append(c);
                        emptyFormat.Append(c);
                        break;
                }
            }
            s.DateFormat = format;
            s.Century = format.IndexOf("YYYY", StringComparison.Ordinal) > -1;
            s.DateFormat_Internal = internalFormat.ToString();
            s.DateFormat_Empty = emptyFormat.ToString();
        }

        public static uint DateCountry { get { return Current.DateCountry; } set { Current.DateCountry = value; } }

        public static uint DecimalSep { get { return Current.DecimalSep; } set { Current.DecimalSep = value; } }

        public static uint ThousandSep { get { return Current.ThousandSep; } set { Current.ThousandSep = value; } }

        public static uint TimeSep { get { return Current.TimeSep; } set { Current.TimeSep = value; } }

        public static uint Decimals { get { return Current.Decimals; } set { Current.Decimals = value; } }

        /// <summary>Number of digits shown for numbers; -1 means no setting.</summary>
        public static int Digits { get { return Current.Digits; } set { Current.Digits = value; } }

        /// <summary>Default directory for files, ending in a separator when set.</summary>
        public static string Default { get { return Current.Default; } set { Current.Default = value; } }

        /// <summary>Search path; setting it also sets PathArray, its entries split at ';'.</summary>
        public static string Path
        {
            get { return Current.Path; }
            set
            {
                Settings s = Current;
                s.Path = value;
                s.PathArray = (value == null) ? new string[0] : value.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            }
        }

        public static string[] PathArray { get { return Current.PathArray; } }

        /// <summary>Path of the file found or searched by the last File() call.</summary>
        public static string FPathName { get { return Current.FPathName; } set { Current.FPathName = value; } }

        public static uint DosCodePage { get { return Current.DosCodePage; } set { Current.DosCodePage = value; } }

        public static uint RddCodePage { get { return Current.RddCodePage; } set { Current.RddCodePage = value; } }

        public static uint Epoch { get { return Current.Epoch; } set { Current.Epoch = value; } }

        public static uint EpochYear { get { return Current.EpochYear; } set { Current.EpochYear = value; } }

        public static uint EpochCent { get { return Current.EpochCent; } set { Current.EpochCent = value; } }

        /// <summary>The thread's error record, filled before an error is raised.</summary>
        public static ErrorInfo ErrInfo { get { return Current.ErrInfo; } }

        /// <summary>Tolerance of float comparisons.</summary>
        public static double FloatDelta { get { return Current.FloatDelta; } set { Current.FloatDelta = value; } }

        public static string International { get { return Current.International; } set { Current.International = value; } }

        public static uint LockRetries { get { return Current.LockRetries; } set { Current.LockRetries = value; } }

        /// <summary>
        /// The macro compiler: the first public type implementing IMacroCompiler in the assembly
        /// "VulcanMacroCompiler", loaded on first use. Null when it cannot be loaded.
        /// </summary>
        public static IMacroCompiler MacroCompiler
        {
            get
            {
                lock (_macroCompilerLock)
                {
                    if (!_macroCompilerLoaded)
                    {
                        _macroCompilerLoaded = true;
                        _macroCompiler = LoadMacroCompiler();
                    }
                    return _macroCompiler;
                }
            }
        }

        private static IMacroCompiler LoadMacroCompiler()
        {
            try
            {
                Assembly asm;
                string file = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(typeof(State).Assembly.Location), "VulcanMacroCompiler.dll");
                if (File.Exists(file))
                {
                    asm = Assembly.LoadFrom(file);
                }
                else
                {
                    asm = Assembly.Load("VulcanMacroCompiler");
                }
                foreach (Type t in asm.GetExportedTypes())
                {
                    if (!t.IsAbstract && typeof(IMacroCompiler).IsAssignableFrom(t))
                    {
                        return (IMacroCompiler)Activator.CreateInstance(t);
                    }
                }
            }
            catch
            {
            }
            return null;
        }

        /// <summary>Name of the installed nation module.</summary>
        public static string NationDLL { get { return Current.NationDLL; } }

        /// <summary>
        /// Installs a collation table (byte[256] giving each character's place) under the given
        /// name. A shorter table, such as the empty one of VO28NAT, means the plain byte order.
        /// </summary>
        public static bool SetNatDLL(string name, byte[] table)
        {
            Settings s = Current;
            s.NationDLL = name;
            s.CollationTable = table;
            return true;
        }

        public static string Collation { get { return Current.Collation; } set { Current.Collation = value; } }

        /// <summary>Compares the first len bytes of a and b through the collation table: &lt;0, 0 or &gt;0.</summary>
        public static int StringCompare(byte[] a, byte[] b, uint len)
        {
            byte[] table = Current.CollationTable;
            bool useTable = table != null && table.Length >= 256;
            for (int i = 0; i < len; i++)
            {
                int ca = useTable ? table[a[i]] : a[i];
                int cb = useTable ? table[b[i]] : b[i];
                if (ca != cb)
                {
                    return ca < cb ? -1 : 1;
                }
            }
            return 0;
        }

        /// <summary>Name of the last method that was not found on an object.</summary>
        public static string NoMethod { get { return Current.NoMethod; } set { Current.NoMethod = value; } }

        /// <summary>Makes the thread's scratch buffer at least this many bytes long.</summary>
        public static int ScratchDataSize
        {
            set
            {
                Settings s = Current;
                if (value > s.ScratchDataCapacity)
                {
                    if (s.ScratchData != IntPtr.Zero)
                    {
                        Marshal.FreeHGlobal(s.ScratchData);
                    }
                    s.ScratchData = Marshal.AllocHGlobal(value);
                    s.ScratchDataCapacity = value;
                }
            }
        }

        /// <summary>The thread's scratch buffer; valid until its next use.</summary>
        public static unsafe byte* ScratchData { get { return (byte*)Current.ScratchData; } }

        /// <summary>
        /// Reads or writes a driver-wide setting: 102 default driver name, 106 HP locking,
        /// 107 new index lock. A null value only reads the setting into value; any other value
        /// is stored. False for an unknown ordinal.
        /// </summary>
        public static bool SetRddInfo(int nOrdinal, ref object value)
        {
            Settings s = Current;
            switch (nOrdinal)
            {
                case 102:
                    if (value == null)
                        value = s.DefaultRDD;
                    else
                        s.DefaultRDD = (string)value;
                    return true;
                case 106:
                    if (value == null)
                        value = s.HPLocking;
                    else
                        s.HPLocking = (bool)value;
                    return true;
                case 107:
                    if (value == null)
                        value = s.NewIndexLock;
                    else
                        s.NewIndexLock = (bool)value;
                    return true;
            }
            return false;
        }
    }
}
