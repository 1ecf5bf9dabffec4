namespace Vulcan
{
    public partial struct PszString
    {
        /// <summary>
        /// Two PSZ are equal when they hold the same address, as GetHashCode assumes; so
        /// p != new PszString((string)null) tests for the null pointer.
        /// </summary>
        public unsafe bool Equals(PszString p)
        {
            return m_value == p.m_value;
        }

        /// <summary>Text order through the runtime's string comparison (SET EXACT and collation apply).</summary>
        public bool GreaterThan(PszString p)
        {
            return VulcanRTFuncs.Functions.__StringCompare(ToString(), p.ToString()) > 0;
        }

        public bool LessThan(PszString p)
        {
            return VulcanRTFuncs.Functions.__StringCompare(ToString(), p.ToString()) < 0;
        }

        internal string DebuggerString()
        {
            return IsNull ? "NULL_PSZ" : "\"" + ToString() + "\"";
        }
    }
}
