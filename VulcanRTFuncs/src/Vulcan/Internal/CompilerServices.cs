using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

namespace Vulcan.Internal
{
    /// <summary>Helpers the compiled code calls.</summary>
    public static class CompilerServices
    {
        [ThreadStatic]
        private static int _sequenceDepth;

        /// <summary>
        /// Copies s into unmanaged memory as a zero-terminated ANSI string and adds the pointer to
        /// allocated, which owns it until String2PszRelease. A null string gives a null pointer.
        /// </summary>
        public static IntPtr String2Psz(string s, List<IntPtr> allocated)
        {
            if (s == null)
            {
                return IntPtr.Zero;
            }
            byte[] bytes = Encoding.GetEncoding(1252).GetBytes(s);
            IntPtr p = Marshal.AllocHGlobal(bytes.Length + 1);
            Marshal.Copy(bytes, 0, p, bytes.Length);
            Marshal.WriteByte(p, bytes.Length, 0);
            if (allocated != null)
            {
                allocated.Add(p);
            }
            return p;
        }

        /// <summary>Frees every pointer String2Psz added to the list.</summary>
        public static void String2PszRelease(List<IntPtr> allocated)
        {
            if (allocated == null)
            {
                return;
            }
            foreach (IntPtr p in allocated)
            {
                Marshal.FreeHGlobal(p);
            }
            allocated.Clear();
        }

        /// <summary>Entered at the start of a BEGIN SEQUENCE body.</summary>
        public static void EnterBeginSequence()
        {
            _sequenceDepth++;
        }

        /// <summary>Left at the end of a BEGIN SEQUENCE body.</summary>
        public static void ExitBeginSequence()
        {
            _sequenceDepth--;
        }

        /// <summary>Nesting depth of BEGIN SEQUENCE on this thread.</summary>
        internal static int SequenceDepth { get { return _sequenceDepth; } }
    }

    /// <summary>Carries a BREAK value that is not an exception.</summary>
    [Serializable]
    public class VulcanWrappedException : Exception
    {
        public object value;

        public VulcanWrappedException(object value)
        {
            this.value = value;
        }
    }

    /// <summary>Guard of a static local's initialisation: State 0 not created, 2 creating, 1 done.</summary>
    public sealed class StaticLocalInitFlag
    {
        public int State;
    }

    /// <summary>Thrown when a static local is met while it is being created.</summary>
    [Serializable]
    public class StaticLocalInitException : Exception
    {
        public StaticLocalInitException()
        {
        }
    }
}
