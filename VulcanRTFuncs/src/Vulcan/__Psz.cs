using System;

namespace Vulcan
{
    /// <summary>
    /// A PSZ as native code sees it: one pointer to a zero-terminated ANSI string. It owns no
    /// memory; whoever allocated the buffer frees it.
    /// </summary>
    public struct __Psz
    {
        private IntPtr _value;

        public __Psz(IntPtr p)
        {
            _value = p;
        }

        public static unsafe explicit operator __Psz(void* p)
        {
            return new __Psz((IntPtr)p);
        }

        /// <summary>
        /// A PSZ or PTR usual gives its pointer; a STRING usual is copied into a new buffer
        /// (MemAlloc memory, owned by the caller); NIL gives the null pointer.
        /// </summary>
        public static explicit operator __Psz(__Usual u)
        {
            return new __Psz(((PszString)u).Address);
        }

        public static implicit operator IntPtr(__Psz p)
        {
            return p._value;
        }

        public static implicit operator PszString(__Psz p)
        {
            return new PszString(p._value);
        }

        public static unsafe explicit operator void*(__Psz p)
        {
            return (void*)p._value;
        }
    }
}
