/*
 * Thin wrappers over repository objects addressed by native ids: applications by a 16-bit id, and
 * modules and records by a 32-bit resource id. Each query property allocates a native buffer,
 * calls the matching SDKDef28 function, converts the text and frees the buffer. The call's status
 * is stored in nError and exposed by Error, so Error describes only the latest native call on that
 * object. Application and module names are cached once a query yields a non-empty value.
 * VoRepoModule.Application derives the owning application's id from the resource id through
 * Rid2Aid.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Vulcan;
using System.Security;
using ADAM;

namespace Facelift.Wizard
{
    // CLASS VoRepoObject
    public class VoRepoObject
    {
        /// <summary>
        /// Status of the most recent native call on this object; Open and Close treat zero as
        /// success.
        /// </summary>
        protected uint nError;

        #region ACCESS/ASSIGN METHODS
        /// <summary>
        /// The base values are empty strings; the subclasses override Name.
        /// </summary>
        public virtual string Description
        {
            get
            {
                return "";
            }
        }

        public virtual uint Error
        {
            get
            {
                return nError;
            }
        }

        public virtual string Name
        {
            get
            {
                return "";
            }
        }
        #endregion

    }
    // CLASS VoRepoApplication
     public partial class VoRepoApplication : VoRepoObject
    {
        #region INSTANCE VARIABLES
        // Instance Variables
        public ushort nAid;
        /// <summary>
        /// Cache for Name; it stays empty until a query returns a non-empty name.
        /// </summary>
        private string cName = "";
        #endregion

        public VoRepoApplication(ushort nId)
        {
            nAid = nId;
        }

        #region ACCESS/ASSIGN METHODS
        public virtual unsafe string ExpandedExeName
        {
            get
            {
                __Psz pcName;
                string cValue = "";

                // The 512-byte buffer is converted regardless of the status, which is left in
                // nError for the caller to read via Error.
                pcName = (__Psz)VulcanRTFuncs.Functions.MemAlloc(512u);
                nError = SDKDef28.Functions.AppQueryExpandedExeName(nAid, (void*) pcName, 512u);
                cValue = VulcanRTFuncs.Functions.Psz2String(pcName);
                VulcanRTFuncs.Functions.MemFree((void*)pcName);
                return cValue;
            }
        }

        public virtual ushort ID
        {
            get
            {
                return nAid;
            }
        }

        public virtual unsafe string ExpName
        {
            get
            {
                __Psz pcName;
                string cValue = "";

                pcName = (__Psz)VulcanRTFuncs.Functions.MemAlloc(512u);
                nError = SDKDef28.Functions.AppQueryExpName(nAid, (void*) pcName, 512u);
                cValue = VulcanRTFuncs.Functions.Psz2String(pcName);
                VulcanRTFuncs.Functions.MemFree((void*)pcName);
                return cValue;
            }
        }

        #endregion

        #region METHODS
        public virtual bool Open()
        {
            // Open and Close report success as a zero status and keep that status in nError.
            nError = SDKDef28.Functions.AppOpen(nAid);
            return nError == 0u;
        }

        public virtual unsafe string ExeName
        {
            get
            {
                __Psz pcName;
                string cValue = "";

                pcName = (__Psz)VulcanRTFuncs.Functions.MemAlloc(512u);
                nError = SDKDef28.Functions.AppQueryExeName(nAid, (void*) pcName, 512u);
                cValue = VulcanRTFuncs.Functions.Psz2String(pcName);
                VulcanRTFuncs.Functions.MemFree((void*)pcName);
                return cValue;
            }
        }

        public override unsafe string Name
        {
            get
            {
                __Psz pcName;

                // Once cName is filled it is returned without further native calls, so nError then
                // keeps the status of whatever call ran last.
                if (cName == "")
                {
                    pcName = (__Psz)VulcanRTFuncs.Functions.MemAlloc(512u);
                    nError = SDKDef28.Functions.AppQueryName(nAid, (void*) pcName, 512u);
                    cName = VulcanRTFuncs.Functions.Psz2String(pcName);
                    VulcanRTFuncs.Functions.MemFree((void*)pcName);
                }

                return cName;
            }
        }

        public virtual unsafe string GroupName
        {
            get
            {
                __Psz pcName;
                string cValue = "";

                pcName = (__Psz)VulcanRTFuncs.Functions.MemAlloc(512u);
                nError = SDKDef28.Functions.AppQueryGroupName(nAid, (void*)pcName, 512u);
                cValue = VulcanRTFuncs.Functions.Psz2String(pcName);
                VulcanRTFuncs.Functions.MemFree((void*)pcName);
                return cValue;
            }
        }

        public virtual bool Close()
        {
            nError = SDKDef28.Functions.AppClose(nAid);
            return nError == 0u;
        }

        #endregion
    }

    // CLASS VoRepoModule
     public partial class VoRepoModule : VoRepoObject
    {
        #region INSTANCE VARIABLES
        // Instance Variables
        public uint nRid;
        /// <summary>
        /// Name cache; a failed lookup leaves it empty, so the next read queries again.
        /// </summary>
        private string cName = "";
        #endregion

        public VoRepoModule(uint nId)
        {
            nRid = nId;
        }

        #region ACCESS/ASSIGN METHODS
        public virtual VoRepoApplication Application
        {
            get
            {
                // A new wrapper is made on each read; its id is the top byte of nRid.
                return new VoRepoApplication(ADAM.Functions.Rid2Aid(nRid));
            }
        }

        public virtual uint ID
        {
            get
            {
                return nRid;
            }
        }

        public virtual unsafe string ExpName
        {
            get
            {
                __Psz pcName;
                string cValue = "";

                pcName = (__Psz)VulcanRTFuncs.Functions.MemAlloc(512u);
                nError = SDKDef28.Functions.ModQueryExpName(nRid, (void*) pcName, 512u);
                cValue = VulcanRTFuncs.Functions.Psz2String(pcName);
                VulcanRTFuncs.Functions.MemFree((void*)pcName);
                return cValue;
            }
        }

        public virtual unsafe string ExternName
        {
            get
            {
                __Psz pcName;
                string cValue = "";

                pcName = (__Psz)VulcanRTFuncs.Functions.MemAlloc(512u);
                nError = SDKDef28.Functions.ModQueryExtern(nRid, (void*) pcName, 512u);
                cValue = VulcanRTFuncs.Functions.Psz2String(pcName);
                VulcanRTFuncs.Functions.MemFree((void*)pcName);
                return cValue;
            }
        }

        public override unsafe string Name
        {
            get
            {
                __Psz pcName;

                if (string.IsNullOrEmpty(cName))
                {
                    // Uses a 256-byte buffer; a non-zero status yields an empty name that is not
                    // cached.
                    pcName = (__Psz)VulcanRTFuncs.Functions.MemAlloc(256u);
                    nError = SDKDef28.Functions.ModQueryName(nRid, (void*)pcName, 256u);
                    if (nError != 0u)
                    {
                        cName = "";
                    }
                    else
                    {
                        cName = VulcanRTFuncs.Functions.Psz2String(pcName);
                    }

                    VulcanRTFuncs.Functions.MemFree((void*)pcName);
                }
                return cName;
            }
        }

        public virtual bool Visible
        {
            get
            {
                // lValue starts false, so false is returned unless the native call writes true;
                // the call's status goes to nError.
                bool lValue = false;

                nError = ADAM.Functions.ModQueryAppearance(nRid, ref lValue);

                return lValue;
            }
        }

        #endregion
    }

    // CLASS VoRepoRecord
     public partial class VoRepoRecord : VoRepoObject
    {
         #region INSTANCE VARIABLES
         // Instance Variables
         protected uint nRID;
         /// <summary>
         /// The RID, size and type are fixed at construction and passed to the record calls;
         /// Invalidate and Discard clear pData.
         /// </summary>
         protected uint nSize;
         protected uint nType;
         protected unsafe void* pData;

         #endregion

        public VoRepoRecord(uint ridRecord, uint uiSize, uint uiType)
        {
            nRID = ridRecord;
            nSize = uiSize;
            nType = uiType;
        }

        #region ACCESS/ASSIGN METHODS
        public virtual unsafe void* Invalidate()
        {
            pData = null;
            // pData is cleared first, and then the native result pointer is returned.
            return SDKDef28.Functions.RecInvalidate(nRID);
        }

        public virtual unsafe void* Loaded()
        {

            // Loaded needs the size and type along with the id, while Store and Invalidate take
            // only the id.
            return SDKDef28.Functions.RecLoaded(nRID, nSize, nType);
        }

        public virtual uint ID
        {
            get
            {
                return nRID;
            }
        }

        public virtual uint Size
        {
            get
            {
                return nSize;
            }
        }

        public virtual unsafe void* Store()
        {
            return SDKDef28.Functions.RecStore(nRID);
        }

        public virtual uint Type
        {
            get
            {
                return nType;
            }
        }
        #endregion

        #region METHODS
        public virtual unsafe uint Discard()
        {

            pData = null;
            return SDKDef28.Functions.RecDiscard(nRID, nSize, nType);
        }
        #endregion

    }
}
