/*
 * Keeps a process-wide table of RDD entries, keyed by upper-cased RDD name, each holding an
 * assembly name, a type name and, once resolved, the Assembly and Type. The static constructor
 * fills the table with built-in entries that carry only names. Load resolves such entries lazily
 * on first use, and Find looks names up without regard to case. Entries built from a Type start
 * out already resolved.
 */
using System;
using System.Collections;
using Vulcan;
using System.Runtime.CompilerServices;
using System.Reflection;

namespace Vulcan.Runtime
{
    class RegisteredRDD
    {
        public string AssemblyName = "";
        public Assembly Assembly;
        public string RddName = "";
        public string TypeName = "";
        public Type RddType;
        /// <summary>
        /// Shared by all instances; filled by the static constructor and by Add, which are its only
        /// writers here.
        /// </summary>
        public static Hashtable RDDs;
        public RegisteredRDD(string cRddName, System.Type oType)
        {
            RddName = cRddName;
            RddType = oType;
            TypeName = oType.Name;
            Assembly = oType.Assembly;
            AssemblyName = oType.Assembly.GetName().Name;
        }
        public RegisteredRDD(string cAssemblyName, __Usual uRddName, string cTypeName)
        {
            AssemblyName = cAssemblyName;
            RddName = (string)uRddName;
            TypeName = cTypeName;
        }
        /// <summary>
        /// The first registration of a name wins: a second Add with the same name in any case
        /// returns false and leaves the existing entry untouched.
        /// </summary>
        public static bool Add(RegisteredRDD oRDD)
        {
            string cKey = oRDD.RddName.ToUpperInvariant();
            if (RDDs.ContainsKey(cKey))
                return false;
            else{
                RDDs.Add(cKey, oRDD);
                return true;
            }
        }
        static RegisteredRDD()
        {
            RDDs = new Hashtable();

            // These entries hold names only, so Assembly and RddType stay null until Load is
            // called. DBF and CAVODBF share one type name but are stored as separate entries.
            Add(new RegisteredRDD("VulcanRDD", "DBF", "Vulcan.RDD.DBF"));
            Add(new RegisteredRDD("VulcanRDD", "CAVODBF", "Vulcan.RDD.DBF"));
            Add(new RegisteredRDD("VulcanRDD", "DBFNTX", "Vulcan.RDD.DBFNTX"));
            Add(new RegisteredRDD("VulcanRDD", "DBFBLOB", "Vulcan.RDD.DBFBLOB"));
            Add(new RegisteredRDD("VulcanRDD", "DBFMEMO", "Vulcan.RDD.DBFMEMO"));
            Add(new RegisteredRDD("VulcanRDD", "SDF", "Vulcan.RDD.SDF"));
            Add(new RegisteredRDD("VulcanRDD", "DELIM", "Vulcan.RDD.DELIM"));
            Add(new RegisteredRDD("VulcanDBFCDX", "_DBFCDX", "Vulcan.RDD._DBFCDX"));
            Add(new RegisteredRDD("VulcanDBFFPT", "DBFCDX", "Vulcan.RDD.DBFCDX"));
        }
        public void Load()
        {
            // Does nothing once RddType is set, so repeated calls are cheap. An entry whose type
            // lookup failed retries the lookup on each call.
            if (RddType == null)
            {
                if (Assembly == null)
                {
                    try
                    {
                        var cFullName = this.GetType().Assembly.FullName;
                        
                        // Reuses this assembly's version, culture and key token for the RDD
                        // assembly. For example, "VulcanRDD" followed by everything from the first
                        // comma of this assembly's full name.
                        cFullName = AssemblyName + cFullName.Substring(cFullName.IndexOf(','));
                        Assembly = System.Reflection.Assembly.Load(cFullName);
                    }
                    catch (Exception)
                    {
                        // A failed load leaves Assembly null, so the lookup below is skipped and
                        // RddType stays null for the caller to test.
                        RddType = null;
                    }
                }
                if (Assembly != null)
                {
                    // Assembly.GetType returns null when the name is not found, which leaves the
                    // entry unresolved.
                    RddType = Assembly.GetType(TypeName);
                }
            }
        }

        public static RegisteredRDD Find(string cRddName)
        {
            cRddName = cRddName.ToUpperInvariant();
            // Returns null for an unknown name. The key is upper-cased, so "dbfntx" finds the
            // DBFNTX entry.
            return RDDs.ContainsKey(cRddName) ? (RegisteredRDD)RDDs[cRddName] : null;
        }
    }
}
