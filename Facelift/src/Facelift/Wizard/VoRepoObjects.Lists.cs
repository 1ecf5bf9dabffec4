using Vulcan;

namespace Facelift.Wizard
{
    public partial class VoRepoApplication
    {
        #region ACCESS/ASSIGN METHODS
        /// <summary>
        /// Ids of the applications on this application's search path, in the engine's order. The
        /// walk ends at the first call that returns a status other than 0; that status stays in
        /// nError.
        /// </summary>
        public virtual unsafe __Array Libs
        {
            get
            {
                __Array aLibs = new __Array(new __Usual[0]);
                ushort nAidLib = 0;

                nError = SDKDef28.Functions.AppSPathGetFirst(nAid, &nAidLib);
                while (nError == 0u)
                {
                    VulcanRTFuncs.Functions.AAdd(aLibs, (__Usual)nAidLib);
                    nError = SDKDef28.Functions.AppSPathGetNext(ref nAidLib);
                }

                return aLibs;
            }
        }

        /// <summary>
        /// The engine answers with a 4-byte BOOL; on failure the false initial value is returned
        /// and the status stays in nError.
        /// </summary>
        public virtual unsafe bool IsSysLib
        {
            get
            {
                int lSysLib = 0;

                nError = SDKDef28.Functions.AppQuerySysLib(nAid, &lSysLib);

                return lSysLib != 0;
            }
        }
        #endregion
    }

    public partial class VoRepoModule
    {
        #region ACCESS/ASSIGN METHODS
        /// <summary>
        /// One VoRepoEntity per entity of the module, in the engine's order. The walk ends at the
        /// first call that returns a status other than 0; that status stays in nError.
        /// </summary>
        public virtual unsafe __Array Entities
        {
            get
            {
                __Array aEntities = new __Array(new __Usual[0]);
                uint nRidEnt = 0;

                nError = SDKDef28.Functions.ModGetFirstEntity(nRid, &nRidEnt);
                while (nError == 0u)
                {
                    VulcanRTFuncs.Functions.AAdd(aEntities, new __Usual(new VoRepoEntity(nRidEnt)));
                    nError = SDKDef28.Functions.ModGetNextEntity(&nRidEnt);
                }

                return aEntities;
            }
        }
        #endregion
    }

    public partial class VoRepoRecord
    {
        #region METHODS
        /// <summary>
        /// Loads the record and keeps the engine's pointer to its Size bytes in pData until
        /// Invalidate or Discard.
        /// </summary>
        public virtual unsafe void* Get()
        {
            pData = SDKDef28.Functions.RecGet(nRID, nSize, nType);
            return pData;
        }
        #endregion
    }
}
