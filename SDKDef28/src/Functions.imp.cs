/*
 * Declares managed entry points for routines exported by the native libraries cavoadam.dll,
 * cavosupp.dll and cavocomp.dll, so the rest of the program can call them as ordinary static
 * methods. None of the methods has a managed body: every call goes straight through the P/Invoke
 * marshaller, which passes pointers and IntPtr arguments through unchanged, turns bool into a
 * four-byte Win32 BOOL, and saves the native last-error value after the call. Results come back in
 * one of four ways: as uint or int codes, as bool, as raw pointers, or through memory and ref
 * variables that the caller supplies. Most entry names carry stdcall decoration, and for a 32-bit
 * process that decoration fixes the total byte size of each argument list, so every managed
 * signature must match its export exactly.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Security;
using Vulcan;
using Vulcan.Internal;

namespace SDKDef28 {
	/// <summary>
	/// CompilerGlobalScope is an attribute from the Vulcan runtime referenced above.
	/// SuppressUnmanagedCodeSecurity tells the runtime to skip the code-access-security stack walk
	/// it would otherwise do on each unmanaged call, so any caller that can reach these public
	/// methods invokes the native routines directly.
	/// </summary>
	[CompilerGlobalScope, SuppressUnmanagedCodeSecurity]
	public static class Functions {
		[DllImport( "cavoadam.dll", EntryPoint = "_AdamIndEOF@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint AdamIndEOF(uint nIndexFile, void* pEOF);

		[DllImport( "cavoadam.dll", EntryPoint = "_VOSCCOptIsCheckedOut@16", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint VOSCCOptIsCheckedOut(ushort AID, ref bool lpfMySelf, ref bool lpfOther, bool bUseCache);

		[DllImport( "cavoadam.dll", EntryPoint = "_VOSCCModProperties@4", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint VOSCCModProperties(uint RID);

		/// <summary>
		/// The pointer passes through untouched, so the caller decides the width of the value
		/// behind pIncludeRT. If that storage is smaller than what the native routine writes, the
		/// write lands outside it and the runtime does not detect it.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AppQueryIncludeRT@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint AppQueryIncludeRT(ushort nAID, void* pIncludeRT);

		/// <summary>
		/// Both arguments are uint and are passed by value, so swapping nRIDImplicant and
		/// nRIDDependant still compiles without any warning; callers must keep this order by hand.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_EntBuildDep@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint EntBuildDep(uint nRIDImplicant, uint nRIDDependant);

		/// <summary>
		/// lpfConnected is a ref bool, marshalled as the address of a four-byte BOOL. A nonzero
		/// value stored there by the native side reads back as true, and zero reads back as false.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_VOSCCModIsConnected@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint VOSCCModIsConnected(uint RID, ref bool lpfConnected);

		[DllImport( "cavoadam.dll", EntryPoint = "_ModDelete@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint ModDelete(uint nRIDMod, bool lDelEntities);

		[DllImport( "cavoadam.dll", EntryPoint = "_AdamNotifyRegister@16", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint AdamNotifyRegister(void* hWnd, ushort nAID, uint nRIDMod, uint nEventMask);

		/// <summary>
		/// The native BOOL result becomes a managed bool: any nonzero value is true and only zero
		/// is false.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AppIsValid@4", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern bool AppIsValid(ushort aid);

		/// <summary>
		/// The return value is a raw native pointer that is handed back unchanged. The marshaller
		/// does not read or free what it points to, and the declaration says nothing about who owns
		/// it.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_SetDelFrom@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe void* SetDelFrom(uint nRIDSet, uint nRIDMember);

		[DllImport( "cavoadam.dll", EntryPoint = "_ModQueryOEM@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint ModQueryOEM(uint nRIDMod, void* pOEM);

		[DllImport( "cavoadam.dll", EntryPoint = "_VOSCCModMakeLocal@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint VOSCCModMakeLocal(uint RID, bool fReserved);

		[DllImport( "cavoadam.dll", EntryPoint = "_AppOpen@4", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint AppOpen(ushort nAID);

		/// <summary>
		/// nBufferSize goes to the native side exactly as given, and nothing here checks it against
		/// the memory at pBuffer. The caller must pass the real capacity of that buffer, or the
		/// native routine may write past its end. Argument bytes: 4 + 4 + 4 = 12.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AppQueryExpName@12", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint AppQueryExpName(ushort nAID, void* pBuffer, uint nBufferSize);

		[DllImport( "cavoadam.dll", EntryPoint = "_VOSCCExit@0", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint VOSCCExit();

		/// <summary>
		/// Same shape as AdamIndEOF: an index-file value and a raw address, 8 bytes in all. pFound
		/// must point at caller-owned memory of the size the native routine writes.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AdamIndFound@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint AdamIndFound(uint nIndexFile, void* pFound);

		[DllImport( "cavoadam.dll", EntryPoint = "_AppMake@20", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint AppMake(ushort nAID, bool lFALSE, void* hWnd, void* pNULL, uint nZERO);

		/// <summary>
		/// pBufferDateTime and nBufferLen travel as a pair. Every byte count the native side relies
		/// on comes from nBufferLen, so it must not exceed the real size of the buffer.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AdamGetVersion@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint AdamGetVersion(void* pBufferDateTime, uint nBufferLen);

		[DllImport( "cavoadam.dll", EntryPoint = "_VOSCCModConnect@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint VOSCCModConnect(uint RID, bool fReserved);

		/// <summary>
		/// Takes only the AID. AppRollback further down has the same one-ushort shape and binds a
		/// separately named export.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AppCommit@4", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint AppCommit(ushort nAID);

		/// <summary>
		/// pNumSub is a ref uint, so the variable's address is passed and its current value is
		/// visible to the native side on entry. Any count the routine stores there is what the
		/// caller reads after the call returns.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AdamNoSubClasses@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint AdamNoSubClasses(uint nRIDEntClass, ref uint pNumSub);

		/// <summary>
		/// All three names arrive as IntPtr, so CharSet.Auto converts nothing. The caller must
		/// supply pointers to text in the encoding the native side expects and keep that memory
		/// alive until the call returns.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_PrjRename@12", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint PrjRename([ActualType(typeof(__Psz))] IntPtr pszOldName, [ActualType(typeof(__Psz))] IntPtr pszNewName, [ActualType(typeof(__Psz))] IntPtr pszPrjCatPath);

		[DllImport( "cavoadam.dll", EntryPoint = "_AdamNotifyUnregister@4", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint AdamNotifyUnregister(void* hWnd);

		[DllImport( "cavoadam.dll", EntryPoint = "_PrjClose@0", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint PrjClose();

		/// <summary>
		/// The matching AppUDCGetNext takes no AID and no handle, only a buffer and a length. That
		/// means the enumeration position started here is held inside the native library between
		/// calls, not in anything the caller keeps.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AppUDCGetFirst@12", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint AppUDCGetFirst(ushort nAID, void* pBuffer, uint nBufferLen);

		/// <summary>
		/// pszDescription is an IntPtr tagged with ActualType. The tag does not change marshalling:
		/// the raw address is passed and no string conversion happens.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AppSetDescription@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint AppSetDescription(ushort nAID, [ActualType(typeof(__Psz))] IntPtr pszDescription);

		/// <summary>
		/// Two separate raw addresses, pRIDOptions and pOptionsBlockLen, are passed with the two
		/// uints, giving 16 bytes. Both must point at caller-owned memory that stays valid during
		/// the call.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_EntQueryOptions@16", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint EntQueryOptions(uint nRID, uint nEntType, void* pRIDOptions, void* pOptionsBlockLen);

		/// <summary>
		/// Three uints by value, 12 bytes. nRecSize and nType are not checked on the managed side,
		/// so any value reaches the native routine unchanged.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_RecDiscard@12", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint RecDiscard(uint nRID, uint nRecSize, uint nType);

		/// <summary>
		/// Names the export exactly. Because ExactSpelling is true, the runtime does not try A- or
		/// W-suffixed variants, and if this name is missing from the DLL the call fails with an
		/// entry-point error.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_ModSetExpName@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint ModSetExpName(uint nRIDMod, [ActualType(typeof(__Psz))] IntPtr pszName);

		/// <summary>
		/// lpDescBuffer is a void* here, while ModSetDescription further down takes an IntPtr. At
		/// the native call both are the same four-byte address, so they differ only in how C#
		/// callers build the argument.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_EntSetDescription@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint EntSetDescription(uint nRIDEnt, void* lpDescBuffer);

		/// <summary>
		/// Mixes IntPtr and void* for the three addresses; all three are passed unchanged, for 12
		/// bytes.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_PrjSetKeywords@12", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint PrjSetKeywords([ActualType(typeof(__Psz))] IntPtr pszPrjName, void* pKey, [ActualType(typeof(__Psz))] IntPtr pszPrjCatPath);

		/// <summary>
		/// lIsVisible is sent as a four-byte BOOL, 1 for true and 0 for false.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_EntSetAppearance@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint EntSetAppearance(uint nRID, bool lIsVisible);

		/// <summary>
		/// The new name travels as a bare pointer. Its termination and encoding are the caller's
		/// responsibility, because CharSet.Auto only affects parameters declared as string-like
		/// types, and none are here.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_ModSetName@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint ModSetName(uint nRIDMod, [ActualType(typeof(__Psz))] IntPtr pszNewName);

		/// <summary>
		/// The parameter is named just f; it is sent as a four-byte BOOL next to the RID, 8 bytes
		/// in all.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_VOSCCModSetUnderSCC@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint VOSCCModSetUnderSCC(uint RID, bool f);

		/// <summary>
		/// Same ushort-plus-pointer shape as AppSetDescription: 4 + 4 = 8 bytes.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AppSetExpName@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint AppSetExpName(ushort nAID, [ActualType(typeof(__Psz))] IntPtr pszName);

		/// <summary>
		/// lIsOEM is sent as a four-byte BOOL.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_ModSetOEM@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint ModSetOEM(uint nRIDMod, bool lIsOEM);

		[DllImport( "cavoadam.dll", EntryPoint = "_VOSCCAppProperties@4", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint VOSCCAppProperties(ushort AID);

		/// <summary>
		/// No arguments and a BOOL result. VOSCCIsAvailable2 further down has the same shape but
		/// binds a different export.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_VOSCCIsAvailable@0", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern bool VOSCCIsAvailable();

		/// <summary>
		/// nNewPos is a plain uint, so a negative value computed in signed arithmetic and cast
		/// would arrive as a very large number; for example -1 arrives as 4294967295.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AppMoveUDC@12", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint AppMoveUDC(ushort nAID, [ActualType(typeof(__Psz))] IntPtr pszUDC, uint nNewPos);

		/// <summary>
		/// EntSetTimeEx further down has exactly the same managed signature but binds
		/// "__EntSetTime@8" with a doubled underscore, so the two names call different exports.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_EntSetTime@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint EntSetTime(uint nRIDEnt, uint nTime);

		[DllImport( "cavoadam.dll", EntryPoint = "_AdamSubSave@4", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint AdamSubSave(void* pSubEnv);

		/// <summary>
		/// One pointer argument. Whatever the memory at pIVarEnv holds must stay unmoved and valid
		/// for the duration of the call.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AdamIVarRest@4", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint AdamIVarRest(void* pIVarEnv);

		/// <summary>
		/// Buffer pointer and buffer size are separate arguments: 4 + 4 + 4 = 12 bytes.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_ModQueryExpName@12", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint ModQueryExpName(uint nRIDMod, void* pBuffer, uint nBufferSize);

		/// <summary>
		/// Project name and catalog path come in as IntPtr while the output area pDesc is a void*
		/// with its length nDescLen, 16 bytes in all.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_PrjQueryDescription@16", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint PrjQueryDescription([ActualType(typeof(__Psz))] IntPtr pszPrjName, void* pDesc, uint nDescLen, [ActualType(typeof(__Psz))] IntPtr pszPrjCatPath);

		/// <summary>
		/// lIncludeRT is a four-byte BOOL, so true becomes 1 and false becomes 0.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AppSetIncludeRT@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint AppSetIncludeRT(ushort nAID, bool lIncludeRT);

		/// <summary>
		/// dwCount is passed separately from RIDS, so it is the only thing that tells the native
		/// routine how many entries to read at that address. It must not exceed what the block
		/// actually holds. lRefresh adds a third four-byte slot, giving 12 bytes.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_VOSCCModsUndoCheckOut@12", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint VOSCCModsUndoCheckOut(void* RIDS, uint dwCount, bool lRefresh);

		[DllImport( "cavoadam.dll", EntryPoint = "_AppGetFirstQueuedEntity@12", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint AppGetFirstQueuedEntity(ushort nAID, uint nVit, __Usual pRIDEnt);

		/// <summary>
		/// The file name goes as a raw pointer followed by the module RID, 8 bytes.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AdamExportModAsPrg@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint AdamExportModAsPrg([ActualType(typeof(__Psz))] IntPtr pszFileName, uint nRIDMod);

		/// <summary>
		/// pDescLen is an address rather than a value, so the length lives in caller memory the
		/// native side can read and change. It must point at valid storage.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_ModQueryDescription@12", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint ModQueryDescription(uint nRIDMod, void* pDescBuffer, void* pDescLen);

		/// <summary>
		/// The module value for the entity comes back through pRIDMod, not through the uint return,
		/// which is only a status code.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_EntQueryModule@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint EntQueryModule(uint nRIDEnt, void* pRIDMod);

		/// <summary>
		/// lpcb and lpuiType are both ref uint, so the caller's variables are passed by address and
		/// show whatever the native routine stores in them. 4 + 4 + 4 = 12.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_RecGetInfo@12", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint RecGetInfo(uint nRID, ref uint lpcb, ref uint lpuiType);

		[DllImport( "cavoadam.dll", EntryPoint = "_VOSCCOptUndoCheckOut@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint VOSCCOptUndoCheckOut(ushort AID, bool fReserved);

		/// <summary>
		/// Pairs an AID with a pointer to the name to remove; nothing on the managed side checks
		/// that the pointer is non-null.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AppDelUDC@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint AppDelUDC(ushort nAID, [ActualType(typeof(__Psz))] IntPtr pszUDC);

		/// <summary>
		/// pIsSysLib is a raw address; the caller picks the storage width, which must match what
		/// the native side writes.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AppQuerySysLib@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint AppQuerySysLib(ushort nAID, void* pIsSysLib);

		/// <summary>
		/// pAtomName is passed as a pointer, not a uint, so the atom value is written into caller
		/// memory rather than returned.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_EntQueryDisplayName@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint EntQueryDisplayName(uint nRID, void* pAtomName);

		/// <summary>
		/// Same shape as VOSCCModMakeLocal, but keyed by a ushort AID instead of a uint RID.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_VOSCCAppMakeLocal@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint VOSCCAppMakeLocal(ushort AID, bool fReserved);

		[DllImport( "cavoadam.dll", EntryPoint = "_AppAddSPath@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint AppAddSPath(ushort nAID, ushort nAIDSearch);

		[DllImport( "cavoadam.dll", EntryPoint = "_VOSCCModDispHistory@4", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint VOSCCModDispHistory(uint RID);

		/// <summary>
		/// pFIle keeps its mixed casing as declared. It is the output area, sized by nFileLen,
		/// between two IntPtr name arguments, 16 bytes in all.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_PrjQueryFileName@16", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint PrjQueryFileName([ActualType(typeof(__Psz))] IntPtr pszPrjName, void* pFIle, uint nFileLen, [ActualType(typeof(__Psz))] IntPtr pszPrjCatPath);

		/// <summary>
		/// Takes only the structure pointer. AdamIVarFirst further down takes the class value plus
		/// the same kind of pointer, so the position travels in that caller-owned structure.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AdamIVarNext@4", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint AdamIVarNext(void* pIVarStruc);

		/// <summary>
		/// ushort AID plus reserved BOOL, 8 bytes.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_VOSCCAllGet@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint VOSCCAllGet(ushort AID, bool fReserved);

		/// <summary>
		/// Slots: nRIDMod 4 + nAIDDest 4 + pszDestName 4 + lDestAppMake 4 + pRIDModNew 4 = 20. The
		/// new module value is delivered through pRIDModNew.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_ModCopy@20", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint ModCopy(uint nRIDMod, ushort nAIDDest, [ActualType(typeof(__Psz))] IntPtr pszDestName, bool lDestAppMake, void* pRIDModNew);

		/// <summary>
		/// pNew is a ref bool, so the native routine receives the address of a four-byte BOOL and
		/// the caller's variable reflects what it stores there.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_ModSetExtern@12", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint ModSetExtern(uint nRID, [ActualType(typeof(__Psz))] IntPtr pszFileName, ref bool pNew);

		/// <summary>
		/// Binds an undecorated export name from cavosupp.dll. A bare name carries no byte-count
		/// suffix, so nothing in the entry name checks the argument size.
		/// </summary>
		[DllImport( "cavosupp.dll", EntryPoint = "SubSysRefreshModule", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern bool SubSysRefreshModule(uint nRIDMod);

		/// <summary>
		/// Only a pointer is passed; the AID comes back through pAID. AdamGetFirstApp has the same
		/// shape, so the position between calls is held natively.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AdamGetNextApp@4", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint AdamGetNextApp(void* pAID);

		/// <summary>
		/// pConApp is caller memory. Its width is chosen by whatever the caller points it at.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AppQueryAppType@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint AppQueryAppType(ushort nAID, void* pConApp);

		/// <summary>
		/// Three raw output addresses after the entity value: 4 + 4 + 4 + 4 = 16 bytes.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_EntProt@16", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint EntProt(uint nRIDEnt, void* pPrototype, void* pChanged, void* pConflicts);

		/// <summary>
		/// nAtom, nVis and nBlockType are all plain uints, so passing them in the wrong order
		/// compiles without complaint. pSuccess is a raw address.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_EntSetFullName@20", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint EntSetFullName(uint nRIDEnt, uint nAtom, uint nVis, uint nBlockType, void* pSuccess);

		/// <summary>
		/// Returns a native pointer as is; the managed side does not track its lifetime.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_RecLoaded@12", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe void* RecLoaded(uint nRID, uint nRecLen, uint nType);

		/// <summary>
		/// lForceDown is a four-byte BOOL after two numeric slots, 12 bytes.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AppSetDebug@12", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint AppSetDebug(ushort nAID, uint nDebugState, bool lForceDown);

		/// <summary>
		/// pPos is a ref uint, so a position value can flow both in and out. The void* return is
		/// handed back untouched.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_SetIsMember@12", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe void* SetIsMember(uint nRIDSet, uint nRIDTest, ref uint pPos);

		/// <summary>
		/// Same single-pointer shape as AdamSubRest and AdamIVarRest.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AdamMethRest@4", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint AdamMethRest(void* pMethEnv);

		/// <summary>
		/// Starts a module walk for one AID. AppGetNextModule takes only the output pointer, so the
		/// walk position is held natively between the two calls.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AppGetFirstModule@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint AppGetFirstModule(ushort nAID, void* pRIDMod);

		/// <summary>
		/// nNANATOM is used as it stands; with nType and the output pointer the arguments total 16
		/// bytes.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_EntFind@16", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint EntFind(uint nRIDMod, uint nNANATOM, uint nType, void* pRIDEntFound);

		/// <summary>
		/// Count-plus-block shape like the other multi-RID calls: dwCount tells the native side how
		/// many entries to read at RIDS.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_VOSCCModsDisConnect@12", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint VOSCCModsDisConnect(void* RIDS, uint dwCount, bool lRefresh);

		/// <summary>
		/// File name pointer first, then the ushort AID widened to four bytes, giving 8.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AdamExportOpt@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint AdamExportOpt([ActualType(typeof(__Psz))] IntPtr pszFileName, ushort nAID);

		/// <summary>
		/// pAID is a ref ushort, so the AID assigned by the native side is visible in the caller's
		/// variable after return.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AppCreate@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint AppCreate([ActualType(typeof(__Psz))] IntPtr pszName, ref ushort pAID);

		[DllImport( "cavoadam.dll", EntryPoint = "_AppTrack@4", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint AppTrack(ushort nAID);

		/// <summary>
		/// pCallBack is a raw function address. If it comes from a managed delegate, that delegate
		/// must stay reachable for as long as the native side may call it, or the garbage collector
		/// can reclaim it. iUserData is a signed int passed alongside.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AdamScanSource@12", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint AdamScanSource([ActualType(typeof(__Psz))] IntPtr pszSource, void* pCallBack, int iUserData);

		/// <summary>
		/// Window pointer first, AID second: 4 + 4 = 8.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AppCopyClipboard@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint AppCopyClipboard(void* hWnd, ushort nAID);

		/// <summary>
		/// The count comes back through the ref uint pNum; the void* return is passed through
		/// unchanged.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_SetGetNumMembers@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe void* SetGetNumMembers(uint nRIDSet, ref uint pNum);

		/// <summary>
		/// Continues from AdamMethFirst through the same caller-owned structure pointer.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AdamMethNext@4", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint AdamMethNext(void* pMethodStruc);

		/// <summary>
		/// pNumMod is caller memory; its width must match what the native routine writes.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AppQueryNumModules@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint AppQueryNumModules(ushort nAID, void* pNumMod);

		/// <summary>
		/// nBufferNameLen limits how much the native routine may write into pBufferName; it is
		/// taken on trust.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_ModQueryExtern@12", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint ModQueryExtern(uint nRIDMod, void* pBufferName, uint nBufferNameLen);

		/// <summary>
		/// The time value comes back through pTime; its layout is set by the native side.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_ModQueryTime@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint ModQueryTime(uint nRIDMod, void* pTime);

		[DllImport( "cavoadam.dll", EntryPoint = "_PrjCatSelect@4", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint PrjCatSelect([ActualType(typeof(__Psz))] IntPtr pszPrjCatPath);

		/// <summary>
		/// lpchComment is a raw pointer, and two BOOLs follow, giving 4 + 4 + 4 + 4 = 16.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_VOSCCAllCheckIn@16", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint VOSCCAllCheckIn(ushort AID, [ActualType(typeof(__Psz))] IntPtr lpchComment, bool fKeepCheckedOut, bool fReserved);

		/// <summary>
		/// Save half of an AID-scoped environment pair; AppCHRest further down takes the same
		/// arguments.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AppCHSave@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint AppCHSave(ushort nAID, void* pCHEnv);

		/// <summary>
		/// nAid is declared uint here, while most AID arguments in this class are ushort. Both
		/// occupy one four-byte slot, so the total stays 12.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AppQueryGroupName@12", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint AppQueryGroupName(uint nAid, void* pBufferName, uint nBufferLen);

		/// <summary>
		/// Takes only the AID. The name it sets is derived on the native side.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AppSetExpNameFromAppName@4", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint AppSetExpNameFromAppName(ushort nAID);

		/// <summary>
		/// Single environment pointer, shared with AdamDependantRest for the same environment.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AdamDependantSave@4", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint AdamDependantSave(void* pEnv);

		/// <summary>
		/// Returns a __Psz value by value. Its text memory comes from the native side, and the
		/// managed side never frees it.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_ExpandSysVars@4", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern __Psz ExpandSysVars([ActualType(typeof(__Psz))] IntPtr pIn);

		/// <summary>
		/// Buffer pointer and length pointer, like ModQueryDescription, for an entity instead of a
		/// module.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_EntQueryDescription@12", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint EntQueryDescription(uint nRIDEnt, void* pDescBuffer, void* pDescLen);

		/// <summary>
		/// pStartLine receives the line value; its width is whatever the caller's storage provides.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_EntQueryLine@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint EntQueryLine(uint nRIDEnt, void* pStartLine);

		/// <summary>
		/// nDef is the int returned when no stored value applies, if the native routine follows
		/// that pattern. The int return is passed back as a signed value.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_PrjGetInt@16", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern int PrjGetInt([ActualType(typeof(__Psz))] IntPtr pSec, [ActualType(typeof(__Psz))] IntPtr pNam, int nDef, [ActualType(typeof(__Psz))] IntPtr pReserved);

		/// <summary>
		/// Returns a void* unchanged. A pointer return cannot be compared with the uint status
		/// codes other calls return.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_SetAddTo@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe void* SetAddTo(uint nRIDSet, uint nRIDNewMember);

		/// <summary>
		/// pType is caller-owned memory for the result.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AppQueryDLLType@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint AppQueryDLLType(ushort nAID, void* pType);

		/// <summary>
		/// ushort AID and a pointer, 8 bytes.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AppAddUDC@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint AppAddUDC(ushort nAID, [ActualType(typeof(__Psz))] IntPtr pszUDC);

		/// <summary>
		/// Starts the application walk that AdamGetNextApp continues; the AID arrives through pAID.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AdamGetFirstApp@4", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint AdamGetFirstApp(void* pAID);

		/// <summary>
		/// Continues the walk begun by AppUDCGetFirst; it has no AID argument, so it relies on
		/// state kept natively since that call.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AppUDCGetNext@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint AppUDCGetNext(void* pBuffer, uint nBufferLen);

		/// <summary>
		/// An undecorated cavosupp.dll export with two pointers and three BOOL flags. The flags are
		/// positional bools, so swapping them compiles silently.
		/// </summary>
		[DllImport( "cavosupp.dll", EntryPoint = "SubSysRefreshAllTrees", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe bool SubSysRefreshAllTrees(void* lpReserved, void* hwndExclude, bool fTypeClassOnly, bool fRefreshApps, bool fIncludeProjects);

		/// <summary>
		/// Continues from AppCHGetFirst with only a buffer and its length.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AppCHGetNext@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint AppCHGetNext(void* pBuffer, uint nBufferLen);

		/// <summary>
		/// Five slots: RIDS 4 + dwCount 4 + pComment 4 + lKeepCheckedOut 4 + lRefresh 4 = 20.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_VOSCCModsCheckIn@20", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint VOSCCModsCheckIn(void* RIDS, uint dwCount, [ActualType(typeof(__Psz))] IntPtr pComment, bool lKeepCheckedOut, bool lRefresh);

		/// <summary>
		/// lRO is a four-byte BOOL; AppQueryWriteLock reads the same setting back through a
		/// pointer.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AppSetWriteLock@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint AppSetWriteLock(ushort nAID, bool lRO);

		/// <summary>
		/// Index walk entry point; AdamIndNext, AdamIndPrev and AdamIndLast share the
		/// index-file-plus-pointer shape.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AdamIndFirst@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint AdamIndFirst(uint nIndexFile, void* pRIDFirst);

		[DllImport( "cavoadam.dll", EntryPoint = "_AdamExit@0", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint AdamExit();

		/// <summary>
		/// AppUDCSave just below has identical arguments, so the same environment memory must be
		/// passed to both.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AppUDCRest@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint AppUDCRest(ushort nAID, void* pUDCEnv);

		/// <summary>
		/// Save half of the pair with AppUDCRest above.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AppUDCSave@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint AppUDCSave(ushort nAID, void* pUDCEnv);

		[DllImport( "cavoadam.dll", EntryPoint = "_VOSCCAppConnect@4", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint VOSCCAppConnect(ushort AID, bool fReserved);

		/// <summary>
		/// nNameBufferLen is the only size information the native routine gets for pNameBuffer.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AdamQueryCurrentPrjName@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint AdamQueryCurrentPrjName(void* pNameBuffer, uint nNameBufferLen);

		/// <summary>
		/// The result lands in pIsPrototyped, not in the uint return.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_EntIsPrototyped@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint EntIsPrototyped(uint nRIDEnt, void* pIsPrototyped);

		/// <summary>
		/// Adds nSubID to EntFind's arguments, so the size grows from 16 to 20 bytes.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_EntFindEx@20", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint EntFindEx(uint nRIDMod, uint nNANATOM, uint nType, uint nSubID, void* pRIDEntFound);

		/// <summary>
		/// The managed name AppRollback differs in case from the export "_AppRollBack@4". This
		/// works because ExactSpelling governs only the EntryPoint string, not the C# method name.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AppRollBack@4", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint AppRollback(ushort nAID);

		/// <summary>
		/// Comment pointer plus reserved BOOL after the RID, 12 bytes.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_VOSCCModCheckOut@12", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint VOSCCModCheckOut(uint RID, [ActualType(typeof(__Psz))] IntPtr lpchComment, bool fReserved);

		[DllImport( "cavoadam.dll", EntryPoint = "_PrjSelect@4", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint PrjSelect([ActualType(typeof(__Psz))] IntPtr pszPrjName);

		/// <summary>
		/// Atom result goes into pAtomName, as with EntQueryDisplayName and EntQueryImpName.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_EntQueryName@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint EntQueryName(uint nRIDEnt, void* pAtomName);

		/// <summary>
		/// The new module value comes back through pRIDMod: 4 + 4 + 4 = 12.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_ModCreate@12", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint ModCreate(ushort nAID, [ActualType(typeof(__Psz))] IntPtr pszName, void* pRIDMod);

		/// <summary>
		/// Continues a queued-entity walk with only the output pointer, so the position lives
		/// natively.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AppGetNextQueuedEntity@4", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint AppGetNextQueuedEntity(void* pRIDEnt);

		[DllImport( "cavoadam.dll", EntryPoint = "_EntClearImpList@4", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint EntClearImpList(uint nRIDEnt);

		/// <summary>
		/// pDebugState is caller memory, as in EntQueryDebug further down.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_EntQueryEffectiveDebug@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint EntQueryEffectiveDebug(uint nRIDEnt, void* pDebugState);

		/// <summary>
		/// nBufferLen tells the native side how many bytes to read at pBufferOptions; it must match
		/// the real block.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AppSetOptions@16", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint AppSetOptions(ushort nAID, uint nType, void* pBufferOptions, uint nBufferLen);

		[DllImport( "cavoadam.dll", EntryPoint = "_PrjReindex@4", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint PrjReindex([ActualType(typeof(__Psz))] IntPtr pszPrjName);

		[DllImport( "cavoadam.dll", EntryPoint = "_VOSCCAppDispHistory@4", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint VOSCCAppDispHistory(ushort AID);

		/// <summary>
		/// Three name pointers, 12 bytes; like PrjCreate further down in shape.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_PrjAdd@12", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint PrjAdd([ActualType(typeof(__Psz))] IntPtr pszPrjName, [ActualType(typeof(__Psz))] IntPtr pszPrjPath, [ActualType(typeof(__Psz))] IntPtr pszPrjCatPath);

		/// <summary>
		/// Same shape as AdamIndNext, moving the other way by name.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AdamIndPrev@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint AdamIndPrev(uint nIndexFile, void* pRIDPrev);

		/// <summary>
		/// Continues from ModGetFirstEntity using only the output pointer.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_ModGetNextEntity@4", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint ModGetNextEntity(void* pRIDEnt);

		/// <summary>
		/// Takes just the AID.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AppDeleteAID@4", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint AppDeleteAID(ushort nAID);

		/// <summary>
		/// pNumMethods is a ref uint, so the count stored by the native side is read back into the
		/// caller's variable.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AdamNoMeth@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint AdamNoMeth(uint nRIDEntClass, ref uint pNumMethods);

		/// <summary>
		/// Subtype result written through pSubType; EntSetSubType sets it by value.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_EntQuerySubType@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint EntQuerySubType(uint nRIDEnt, void* pSubType);

		/// <summary>
		/// nRIDIcon is passed by value, 8 bytes in total.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AppSetIcon@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint AppSetIcon(ushort nAID, uint nRIDIcon);

		/// <summary>
		/// Takes a uint*, the same type SetGetRidList returns, so a list obtained there can be
		/// handed here directly without conversion.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_SetFreeRidList@4", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint SetFreeRidList(uint* ptrRidList);

		[DllImport( "cavoadam.dll", EntryPoint = "_EntClearDepList@4", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint EntClearDepList(uint nRIDEnt);

		[DllImport( "cavoadam.dll", EntryPoint = "_PrjGetString@24", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern int PrjGetString([ActualType(typeof(__Psz))] IntPtr pSec, [ActualType(typeof(__Psz))] IntPtr pNam, [ActualType(typeof(__Psz))] IntPtr pDef, [ActualType(typeof(__Psz))] IntPtr pVal, int size, [ActualType(typeof(__Psz))] IntPtr pReserved);

		[DllImport( "cavoadam.dll", EntryPoint = "_VOSCCCreateProjectFromSCC@0", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint VOSCCCreateProjectFromSCC();

		/// <summary>
		/// dwCount entries are read at RIDS, and lRefresh is a four-byte BOOL, 12 bytes.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_VOSCCModsRemove@12", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint VOSCCModsRemove(void* RIDS, uint dwCount, bool lRefresh);

		/// <summary>
		/// An undecorated cavosupp.dll export returning BOOL. Every string is a bare pointer, so no
		/// text conversion takes place.
		/// </summary>
		[DllImport( "cavosupp.dll", EntryPoint = "VOIniPutString", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern bool VOIniPutString([ActualType(typeof(__Psz))] IntPtr pSec, [ActualType(typeof(__Psz))] IntPtr pNam, [ActualType(typeof(__Psz))] IntPtr pVal, [ActualType(typeof(__Psz))] IntPtr pReserved);

		/// <summary>
		/// Executable name as a bare pointer after the AID.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AppSetExeName@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint AppSetExeName(ushort nAID, [ActualType(typeof(__Psz))] IntPtr pszName);

		/// <summary>
		/// Mirrors AppSetOptions and EntSetOptions, keyed by a uint instead of an AID.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_ModSetOptions@16", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint ModSetOptions(uint nRID, uint nType, void* pBufferOptions, uint nBufferLen);

		/// <summary>
		/// pModName is a raw pointer next to the window and AID, 12 bytes.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_ModPasteClipboard@12", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint ModPasteClipboard(void* hWnd, ushort nAID, void* pModName);

		/// <summary>
		/// Advances the index position; the next value arrives through pRIDNext.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AdamIndNext@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint AdamIndNext(uint nIndexFile, void* pRIDNext);

		/// <summary>
		/// Same count-plus-block convention as VOSCCModsGet and VOSCCModsRemove.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_VOSCCModsConnect@12", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint VOSCCModsConnect(void* RIDS, uint dwCount, bool lRefresh);

		/// <summary>
		/// Separate export from VOSCCIsAvailable with the same empty argument list and BOOL result.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_VOSCCIsAvailable2@0", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern bool VOSCCIsAvailable2();

		/// <summary>
		/// New name by pointer after the AID, 8 bytes.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AppSetName@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint AppSetName(ushort nAID, [ActualType(typeof(__Psz))] IntPtr pszNewName);

		/// <summary>
		/// pFunc is a raw function address. A delegate behind it has to stay reachable for as long
		/// as the native side may call it.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_SetApply@12", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe void* SetApply(uint nRidEnt, uint nRIDSet, void* pFunc);

		[DllImport( "cavoadam.dll", EntryPoint = "_VOSCCOptDispHistory@4", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint VOSCCOptDispHistory(ushort AID);

		/// <summary>
		/// No arguments; VOSCCExit is the matching zero-argument call by name.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_VOSCCInit@0", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint VOSCCInit();

		[DllImport( "cavoadam.dll", EntryPoint = "_AdamPrefix@4", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint AdamPrefix(ushort nAID);

		/// <summary>
		/// Adds a named entry for an AID; AppDelCH and AppMoveCH take the same name pointer.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AppAddCH@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint AppAddCH(ushort nAID, [ActualType(typeof(__Psz))] IntPtr pszCH);

		/// <summary>
		/// Returns a pointer straight from the native side; the second argument is named nRIDLen as
		/// declared.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_RecGet@12", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe void* RecGet(uint nRID, uint nRIDLen, uint nType);

		/// <summary>
		/// nMember selects by index; the member value is written to pRID and the void* return is
		/// passed through.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_SetGetMember@12", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe void* SetGetMember(uint nRIDSet, uint nMember, void* pRID);

		/// <summary>
		/// lpfConnected is a ref bool sent as the address of a four-byte BOOL.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_VOSCCAppIsConnected@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint VOSCCAppIsConnected(ushort AID, ref bool lpfConnected);

		/// <summary>
		/// Output pointer for the value; EntSetVit sets it with a plain uint.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_EntQueryVit@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint EntQueryVit(uint nRID, void* pVitality);

		/// <summary>
		/// Same four-slot layout as VOSCCOptIsCheckedOut but keyed by a uint RID, 16 bytes.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_VOSCCModIsCheckedOut@16", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint VOSCCModIsCheckedOut(uint RID, ref bool lpfMySelf, ref bool lpfOther, bool bUseCache);

		/// <summary>
		/// Window pointer and AID, 8 bytes.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AppCutClipboard@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint AppCutClipboard(void* hWnd, ushort nAID);

		/// <summary>
		/// Restore half of the pair with AppCHSave; both take the AID and the same environment
		/// pointer.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AppCHRest@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint AppCHRest(ushort nAID, void* pCHEnv);

		/// <summary>
		/// Two name pointers, 8 bytes.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_PrjDelete@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint PrjDelete([ActualType(typeof(__Psz))] IntPtr pszPrjName, [ActualType(typeof(__Psz))] IntPtr pszPrjCatPath);

		/// <summary>
		/// Binds the export named WEP from cavocomp.dll under the managed name DummyWEP. It takes
		/// nothing and returns nothing.
		/// </summary>
		[DllImport( "cavocomp.dll", EntryPoint = "WEP", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern void DummyWEP();

		/// <summary>
		/// Same index-file-plus-pointer layout as AdamIndEOF.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AdamIndBOF@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint AdamIndBOF(uint nIndexFile, void* pBOF);

		/// <summary>
		/// Both arguments are raw addresses; pfIni points at caller memory of whatever width the
		/// native side expects.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AdamInit@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint AdamInit(void* pRepPath, void* pfIni);

		/// <summary>
		/// ushort AID and reserved BOOL, 8 bytes.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_VOSCCAppDisConnect@4", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint VOSCCAppDisConnect(ushort AID, bool fReserved);

		/// <summary>
		/// First step of the walk continued by AdamIVarNext; pIVarStruc must remain valid and
		/// unmoved across both calls.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AdamIVarFirst@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint AdamIVarFirst(uint nRIDClassEnt, void* pIVarStruc);

		/// <summary>
		/// Window pointer plus module RID, 8 bytes.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_ModCutClipboard@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint ModCutClipboard(void* hWnd, uint nRIDMod);

		/// <summary>
		/// Count comes back through pNumEnt.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AppQueryNumEntities@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint AppQueryNumEntities(ushort nAID, void* pNumEnt);

		/// <summary>
		/// lpfOpen is a ref bool, read back after the call.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_VOSCCOpen@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint VOSCCOpen(ushort AID, ref bool lpfOpen);

		/// <summary>
		/// Returns a BOOL mapped to bool: nonzero is true.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_SetIsValid@4", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern bool SetIsValid(uint rid);

		/// <summary>
		/// Debug state written through pDebugState.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_ModQueryDebug@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint ModQueryDebug(uint nRIDMod, void* pDebugState);

		[DllImport( "cavoadam.dll", EntryPoint = "_AdamSecurePath@4", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint AdamSecurePath(ushort nAID);

		/// <summary>
		/// ushort AID and reserved BOOL, 8 bytes.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_VOSCCOptGet@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint VOSCCOptGet(ushort AID, bool fReserved);

		/// <summary>
		/// uint RID and reserved BOOL, 8 bytes.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_VOSCCModGet@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint VOSCCModGet(uint RID, bool fReserved);

		[DllImport( "cavoadam.dll", EntryPoint = "_PrjOpen@4", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint PrjOpen([ActualType(typeof(__Psz))] IntPtr pszPrjName);

		/// <summary>
		/// Three output addresses after nRID: 4 + 4 + 4 + 4 = 16.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_EntQueryBeyond@16", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint EntQueryBeyond(uint nRID, void* pAtomName, void* pAtomName2, void* pOrdinal);

		/// <summary>
		/// Same layout as ModCutClipboard.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_ModCopyClipboard@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint ModCopyClipboard(void* hWnd, uint nRIDMod);

		/// <summary>
		/// ushort AID and reserved BOOL, 8 bytes.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_VOSCCAppUndoCheckOut@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint VOSCCAppUndoCheckOut(ushort AID, bool fReserved);

		/// <summary>
		/// Returns a raw pointer; only the set value is passed in.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_SetClear@4", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe void* SetClear(uint nRIDSet);

		/// <summary>
		/// Atom value written through pAtomName.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_EntQueryImpName@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint EntQueryImpName(uint nRID, void* pAtomName);

		/// <summary>
		/// nPriority is a ref uint, so the result is stored in the caller's variable.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_EntQueryInitPriority@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint EntQueryInitPriority(uint nRIDEnt, ref uint nPriority);

		/// <summary>
		/// Two uints by value, 8 bytes.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_EntSetVit@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint EntSetVit(uint nRID, uint nVit);

		[DllImport( "cavoadam.dll", EntryPoint = "_EntSetData@24", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint EntSetData(uint nRID, uint nEntType, void* pData, uint pDataLen, void* pNull, uint nNull);

		[DllImport( "cavoadam.dll", EntryPoint = "_AppKillAll@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint AppKillAll(ushort nAID, uint nReserved);

		/// <summary>
		/// Description pointer after the module RID.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_ModSetDescription@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint ModSetDescription(uint nRIDMod, [ActualType(typeof(__Psz))] IntPtr pszDescription);

		/// <summary>
		/// Comment pointer and two BOOLs after the AID, 16 bytes.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_VOSCCCreateProject@16", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint VOSCCCreateProject(ushort AID, [ActualType(typeof(__Psz))] IntPtr lpchComment, bool fKeepCheckedOut, bool fReserved);

		[DllImport( "cavoadam.dll", EntryPoint = "_VOSCCRunScc@0", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint VOSCCRunScc();

		/// <summary>
		/// Starts the method walk continued by AdamMethNext through the same structure pointer.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AdamMethFirst@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint AdamMethFirst(uint nRIDClassEnt, void* pMethodStruc);

		/// <summary>
		/// Two ushorts and a uint, each in its own four-byte slot, 12 bytes.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AppMoveSPath@12", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint AppMoveSPath(ushort nAID, ushort nAIDSearch, uint nNewPos);

		/// <summary>
		/// Two name pointers, 8 bytes.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_PrjRemove@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint PrjRemove([ActualType(typeof(__Psz))] IntPtr pszPrjName, [ActualType(typeof(__Psz))] IntPtr pszPrjCatPath);

		[DllImport( "cavoadam.dll", EntryPoint = "_VOSCCPostInit@4", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint VOSCCPostInit(void* hwnd);

		/// <summary>
		/// Save half of the pair with AdamMethRest.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AdamMethSave@4", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint AdamMethSave(void* pMethEnv);

		/// <summary>
		/// Buffer and explicit length; the length is trusted as given.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_ModQueryName@12", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint ModQueryName(uint nRIDMod, void* pBuffer, uint nBufferLen);

		/// <summary>
		/// Count-plus-block convention, 12 bytes.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_VOSCCModsGet@12", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint VOSCCModsGet(void* RIDS, uint dwCount, bool lRefresh);

		/// <summary>
		/// fDisconnected is a ref bool read back after the call.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_VOSCCOptIsDisConnected@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint VOSCCOptIsDisConnected(ushort AID, ref bool fDisconnected);

		/// <summary>
		/// pRIDDep is a ref uint. Each call hands back the next value in the caller's variable,
		/// following AdamDependantFirst.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AdamDependantNext@4", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint AdamDependantNext(ref uint pRIDDep);

		/// <summary>
		/// Four output addresses after two uints, 24 bytes; each must point at caller-owned
		/// storage.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_EntQueryData@24", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint EntQueryData(uint nRID, uint nEntType, void* pRID, void* pLen, void* pRIDRes, void* pLenRes);

		/// <summary>
		/// Save half of the pair with AdamImplicantRest.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AdamImplicantSave@4", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint AdamImplicantSave(void* pImpEnv);

		/// <summary>
		/// nCompareLen limits how many bytes of the key structure are used; the result goes to
		/// pRIDFound.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AdamIndSeek@16", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint AdamIndSeek(uint nIndexFile, void* pKeyStructure, uint nCompareLen, void* pRIDFound);

		/// <summary>
		/// Same layout as EntQueryOptions, keyed by a module.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_ModQueryOptions@16", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint ModQueryOptions(uint nRID, uint nEntType, void* pRIDOptions, void* pOptionsBlockLen);

		/// <summary>
		/// pPrjEnum is the handle produced by PrjCatCreateEnum and later released by
		/// PrjCatDestroyEnum. PrjGetNext continues with the same value.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_PrjGetFirst@12", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint PrjGetFirst(void* pPrjEnum, void* pBuffer, uint nBufferSize);

		/// <summary>
		/// Time written through pTime.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_EntQueryTime@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint EntQueryTime(uint nRIDEnt, void* pTime);

		/// <summary>
		/// BOOL result mapped to bool.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_ModIsValid@4", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern bool ModIsValid(uint rid);

		/// <summary>
		/// uint RID and reserved BOOL, 8 bytes.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_VOSCCModRemove@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint VOSCCModRemove(uint RID, bool fReserved);

		[DllImport( "cavoadam.dll", EntryPoint = "_AppClose@4", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint AppClose(ushort nAID);

		[DllImport( "cavoadam.dll", EntryPoint = "_VOSCCClose@4", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint VOSCCClose(ushort AID);

		/// <summary>
		/// pRID is a ref uint, so the new entity value appears in the caller's variable.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_EntCreate@12", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint EntCreate(uint nRIDMod, uint nType, ref uint pRID);

		/// <summary>
		/// pLockId is a ref uint read back after the call; EntSetLockId sets it by value.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_EntQueryLockId@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint EntQueryLockId(uint nRIDEnt, ref uint pLockId);

		/// <summary>
		/// Two output addresses after the AID, 12 bytes.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AppQueryDescription@12", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint AppQueryDescription(ushort nAID, void* pRIDDesc, void* pRIDDescLen);

		[DllImport( "cavoadam.dll", EntryPoint = "_PrjQueryLockEx@28", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint PrjQueryLockEx(void* pszPrjName, void* pLocked, void* pszPrjCatPath, [ActualType(typeof(__Psz))] IntPtr lpstrUserName, uint cbUserName, [ActualType(typeof(__Psz))] IntPtr lpstrWorkStation, uint cbWorkStation);

		/// <summary>
		/// Starts the dependant walk that AdamDependantNext continues.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AdamDependantFirst@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint AdamDependantFirst(uint nRIDEnt, ref uint pRIDDep);

		/// <summary>
		/// Continues the project enumeration with the same pPrjEnum handle that PrjGetFirst used.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_PrjGetNext@12", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint PrjGetNext(void* pPrjEnum, void* pBuffer, uint nBufferSize);

		[DllImport( "cavoadam.dll", EntryPoint = "_VOSCCAppQuerySettings@28", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint VOSCCAppQuerySettings(ushort AID, ref bool lpfAppUnderSCC, ref bool lpfSelf, ref bool lpfOther, ref bool lpfDisConnected, bool fUseCache);

		/// <summary>
		/// Type value written through pType.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_EntQueryType@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint EntQueryType(uint nRIDEnt, void* pType);

		/// <summary>
		/// lDownToEntLevel is a four-byte BOOL, 12 bytes in all.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_ModSetDebug@12", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint ModSetDebug(uint nRIDMod, uint nDebugState, bool lDownToEntLevel);

		/// <summary>
		/// Pointer, ushort slot, BOOL and pointer, 16 bytes.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AdamExportApp@16", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint AdamExportApp([ActualType(typeof(__Psz))] IntPtr pszFileName, ushort nAID, bool lInclDLLs, void* pRes);

		/// <summary>
		/// Two uints by value, 8 bytes.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_EntSetDebug@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint EntSetDebug(uint nRID, uint nDebugState);

		[DllImport( "cavoadam.dll", EntryPoint = "_AppGenExe@16", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint AppGenExe(ushort nAID, uint nZERO1, uint nZERO2, bool lFALSE);

		/// <summary>
		/// Two output pointers follow the BOOL, 20 bytes.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_EntCopy@20", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint EntCopy(uint nRIDEnt, uint nRIDModDest, bool lDestAppMake, void* pRIDEntNew, void* pSuccess);

		/// <summary>
		/// Three raw addresses, 12 bytes.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_PrjQueryLock@12", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint PrjQueryLock(void* pszPrjName, void* pLocked, void* pszPrjCatPath);

		/// <summary>
		/// Returns a native pointer unchanged.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_RecInvalidate@4", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe void* RecInvalidate(uint nRID);

		/// <summary>
		/// Passes a __Symbol by value in place of EntSetFullName's uint atom; pSet is a ref bool
		/// read back afterwards.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_EntSetFullNameEx@24", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint EntSetFullNameEx(uint nRIDEnt, __Symbol symAtomName, uint nVis, uint nBlockType, uint nSubType, ref bool pSet);

		/// <summary>
		/// Restore half of the pair with AdamDependantSave.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AdamDependantRest@4", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint AdamDependantRest(void* pEnv);

		[DllImport( "cavoadam.dll", EntryPoint = "_EntDelete@4", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint EntDelete(uint nRID);

		/// <summary>
		/// State written through pState.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AppQueryStatus@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint AppQueryStatus(ushort nAID, void* pState);

		/// <summary>
		/// Reads back the setting made by AppSetWriteLock, through a pointer.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AppQueryWriteLock@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint AppQueryWriteLock(ushort nAID, void* pIsRO);

		/// <summary>
		/// Same managed signature as EntSetTime, but bound to the export "__EntSetTime@8".
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "__EntSetTime@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint EntSetTimeEx(uint nRIDEnt, uint nTime);

		/// <summary>
		/// Same layout as ModQueryOptions, keyed by an AID widened to four bytes.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AppQueryOptions@16", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint AppQueryOptions(ushort nAID, uint nEntType, void* pRIDOptions, void* pOptionsBlockLen);

		/// <summary>
		/// Comment pointer and reserved BOOL, 12 bytes.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_VOSCCAppCheckOut@12", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint VOSCCAppCheckOut(ushort AID, [ActualType(typeof(__Psz))] IntPtr lpchComment, bool fReserved);

		/// <summary>
		/// Debug state written through pDebugState.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AppQueryDebug@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint AppQueryDebug(ushort nAID, void* pDebugState);

		/// <summary>
		/// Like AdamScanSource but with a file name. Any delegate behind pCallBack must stay
		/// reachable during the call.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AdamScanSourceFile@12", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint AdamScanSourceFile([ActualType(typeof(__Psz))] IntPtr pszSourceFile, void* pCallBack, int iUserData);

		/// <summary>
		/// pAIDSearch is a ref ushort, so each call stores the next AID in the caller's variable.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AppSPathGetNext@4", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint AppSPathGetNext(ref ushort pAIDSearch);

		/// <summary>
		/// Five slots like VOSCCModsCheckIn, 20 bytes.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_VOSCCModsAdd@20", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint VOSCCModsAdd(void* RIDS, uint dwCount, [ActualType(typeof(__Psz))] IntPtr pComment, bool lKeepCheckedOut, bool lRefresh);

		/// <summary>
		/// ushort slot, BOOL and three path pointers, 20 bytes.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_VOSCCAppSetUnderSCC@20", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint VOSCCAppSetUnderSCC(ushort AID, bool f, [ActualType(typeof(__Psz))] IntPtr PrjDir, [ActualType(typeof(__Psz))] IntPtr Project, [ActualType(typeof(__Psz))] IntPtr AuxPath);

		/// <summary>
		/// Restore half of the pair with AdamImplicantSave.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AdamImplicantRest@4", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint AdamImplicantRest(void* pImpEnv);

		/// <summary>
		/// Comment pointer and reserved BOOL, 12 bytes.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_VOSCCAllCheckOut@12", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint VOSCCAllCheckOut(ushort AID, [ActualType(typeof(__Psz))] IntPtr lpchComment, bool fReserved);

		/// <summary>
		/// pType is a ref uint that receives the result.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AdamIsDeclarator@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint AdamIsDeclarator([ActualType(typeof(__Psz))] IntPtr pszSrc, ref uint pType);

		/// <summary>
		/// Window pointer and name pointer, 8 bytes.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AppPasteClipboard@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint AppPasteClipboard(void* hWnd, void* pAppName);

		/// <summary>
		/// ushort AID and reserved BOOL, 8 bytes.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_VOSCCOptDisConnect@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint VOSCCOptDisConnect(ushort AID, bool fReserved);

		/// <summary>
		/// Two ref bool results and a by-value bUseCache, 16 bytes.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_VOSCCAppIsUnderSCCEx@16", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint VOSCCAppIsUnderSCCEx(ushort AID, ref bool lpfUnderSCC, ref bool lpbIsAccessible, bool bUseCache);

		/// <summary>
		/// fConsole is a four-byte BOOL.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AppMarkAsApp@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint AppMarkAsApp(ushort nAID, bool fConsole);

		[DllImport( "cavoadam.dll", EntryPoint = "_PrjCatCreate@4", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint PrjCatCreate([ActualType(typeof(__Psz))] IntPtr pszPrjCatPath);

		/// <summary>
		/// pNumIVars is a ref uint holding the count after the call.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AdamNoIVars@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint AdamNoIVars(uint nRIDEntClass, ref uint pNumIVars);

		/// <summary>
		/// Two uints by value, 8 bytes.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_EntSetSubType@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint EntSetSubType(uint nRIDEnt, uint nSubType);

		/// <summary>
		/// uint RID and reserved BOOL, 8 bytes.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_VOSCCModUndoCheckOut@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint VOSCCModUndoCheckOut(uint RID, bool fReserved);

		/// <summary>
		/// Continues from AppGetFirstModule with only the output pointer.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AppGetNextModule@4", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint AppGetNextModule(void* pRIDMod);

		/// <summary>
		/// ushort AID and reserved BOOL, 8 bytes.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_VOSCCAppRemove@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint VOSCCAppRemove(ushort AID, bool fReserved);

		/// <summary>
		/// Starts the entity walk continued by ModGetNextEntity.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_ModGetFirstEntity@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint ModGetFirstEntity(uint nRIDMod, void* pRIDEnt);

		/// <summary>
		/// Returns a native pointer unchanged.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_RecStore@4", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe void* RecStore(uint nRID);

		/// <summary>
		/// lAsDLL is a four-byte BOOL.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AppMarkAsLib@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint AppMarkAsLib(ushort nAID, bool lAsDLL);

		/// <summary>
		/// nAid is a uint here, as in AppQueryGroupName; 12 bytes.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AppQueryExpandedExeName@12", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint AppQueryExpandedExeName(uint nAid, void* pBufferName, uint nBufferLen);

		/// <summary>
		/// Same layout as AppSetOptions, keyed by a uint.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_EntSetOptions@16", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint EntSetOptions(uint nRID, uint nType, void* pBufferOptions, uint nBufferLen);

		/// <summary>
		/// nBufferLen bounds the write into pBufferProt.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_EntQueryProt@12", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint EntQueryProt(uint nRIDEnt, void* pBufferProt, uint nBufferLen);

		/// <summary>
		/// Block type written through pType; EntSetBlockType sets it by value.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_EntQueryBlockType@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint EntQueryBlockType(uint nRIDEnt, void* pType);

		[DllImport( "cavoadam.dll", EntryPoint = "_VOSCCModCompare@4", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint VOSCCModCompare(uint RID);

		[DllImport( "cavoadam.dll", EntryPoint = "_AdamSecureSystem@0", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint AdamSecureSystem();

		[DllImport( "cavoadam.dll", EntryPoint = "_AppClear@4", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint AppClear(ushort nAID);

		/// <summary>
		/// Releases the handle from PrjCatCreateEnum, so it should come after the last PrjGetNext.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_PrjCatDestroyEnum@4", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint PrjCatDestroyEnum(void* pPrjEnum);

		/// <summary>
		/// Continues from AdamImplicantFirst.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AdamImplicantNext@4", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint AdamImplicantNext(void* pRIDImp);

		/// <summary>
		/// pIsEmpty is a ref bool read back; the void* return passes through.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_SetIsEmpty@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe void* SetIsEmpty(uint nRIDSet, ref bool pIsEmpty);

		/// <summary>
		/// Count written through pNumDead.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AppQueryNumDead@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint AppQueryNumDead(ushort nAID, void* pNumDead);

		/// <summary>
		/// Count written through pNumVisEnt.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_ModQueryNumEntities@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint ModQueryNumEntities(uint nRIDMod, void* pNumVisEnt);

		/// <summary>
		/// Three name pointers, 12 bytes.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_PrjCreate@12", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint PrjCreate([ActualType(typeof(__Psz))] IntPtr pszPrjName, [ActualType(typeof(__Psz))] IntPtr pszPrjPath, [ActualType(typeof(__Psz))] IntPtr pszPrjCatPath);

		/// <summary>
		/// Seven declared parameters: a uint, five ref bool and one bool.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_VOSCCModQuerySettings@28", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint VOSCCModQuerySettings(uint RID, ref bool lpfAppUnderSCC, ref bool lpfModUnderSCC, ref bool lpfSelf, ref bool lpfOther, ref bool lpfDisConnected, bool fUseCache);

		/// <summary>
		/// Debug state written through pDebugState.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_EntQueryDebug@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint EntQueryDebug(uint nRID, void* pDebugState);

		/// <summary>
		/// Starts the walk that AdamImplicantNext continues.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AdamImplicantFirst@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint AdamImplicantFirst(uint nRIDEnt, void* pRIDImp);

		/// <summary>
		/// Result written through pEnable.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_ModQueryWriteLock@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint ModQueryWriteLock(uint nRIDMod, void* pEnable);

		/// <summary>
		/// Returns a native pointer unchanged.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_SetDiscard@4", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe void* SetDiscard(uint nRIDSet);

		/// <summary>
		/// Comment pointer and two BOOLs, 16 bytes.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_VOSCCModCheckIn@16", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint VOSCCModCheckIn(uint RID, [ActualType(typeof(__Psz))] IntPtr lpchComment, bool fKeepCheckedOut, bool fReserved);

		/// <summary>
		/// The module value comes back through pRIDMod.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_ModFind@12", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint ModFind(ushort nAID, [ActualType(typeof(__Psz))] IntPtr pszModName, void* pRIDMod);

		[DllImport( "cavoadam.dll", EntryPoint = "_AdamImportMod@28", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint AdamImportMod([ActualType(typeof(__Psz))] IntPtr pszFileName, [ActualType(typeof(__Psz))] IntPtr pszModName, ushort nAID, void* pRID, bool lDelete, bool lBuild, void* pNewMod);

		/// <summary>
		/// Count written through pNumDead.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_ModQueryNumDead@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint ModQueryNumDead(uint nRIDMod, void* pNumDead);

		/// <summary>
		/// uint RID and reserved BOOL, 8 bytes.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_VOSCCModDisConnect@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint VOSCCModDisConnect(uint RID, bool fReserved);

		/// <summary>
		/// Returns a signed int rather than the uint most calls here use.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_SysMakeDir@4", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern int SysMakeDir([ActualType(typeof(__Psz))] IntPtr psznewDir);

		/// <summary>
		/// Comment pointer and two BOOLs, 16 bytes.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_VOSCCModAdd@16", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint VOSCCModAdd(uint RID, [ActualType(typeof(__Psz))] IntPtr lpchComment, bool fKeepCheckedOut, bool fReserved);

		/// <summary>
		/// Starts the walk continued by AdamSubNext.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AdamSubFirst@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint AdamSubFirst(uint nRIDEntClass, void* pSubClass);

		/// <summary>
		/// dwSize is a ref uint that receives the size, and the uint* return can go straight to
		/// SetFreeRidList.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_SetGetRidList@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint* SetGetRidList(uint nRIDSet, ref uint dwSize);

		/// <summary>
		/// Restore half of the pair with AdamSubSave.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AdamSubRest@4", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint AdamSubRest(void* pSubEnv);

		/// <summary>
		/// Name pointer after the AID.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AppSetGroupName@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint AppSetGroupName(ushort nAID, [ActualType(typeof(__Psz))] IntPtr pszName);

		/// <summary>
		/// Same argument layout as PrjGetString, but bound to an undecorated cavosupp.dll export.
		/// </summary>
		[DllImport( "cavosupp.dll", EntryPoint = "VOIniGetString", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern int VOIniGetString([ActualType(typeof(__Psz))] IntPtr pSec, [ActualType(typeof(__Psz))] IntPtr pNam, [ActualType(typeof(__Psz))] IntPtr pDef, [ActualType(typeof(__Psz))] IntPtr pVal, int size, [ActualType(typeof(__Psz))] IntPtr pReserved);

		/// <summary>
		/// lExecute is a ref bool read back after the call.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AdamQueryExecution@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint AdamQueryExecution(ushort nAID, ref bool lExecute);

		/// <summary>
		/// Name buffer passed as void*, not IntPtr.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AppSetDocFileName@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint AppSetDocFileName(ushort nAID, void* pBufferName);

		/// <summary>
		/// BOOL result mapped to bool.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_EntIsValid@4", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern bool EntIsValid(uint rid);

		/// <summary>
		/// lpfUnderSCC is a ref bool read back after the call.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_VOSCCAppIsUnderSCC@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint VOSCCAppIsUnderSCC(ushort AID, ref bool lpfUnderSCC);

		/// <summary>
		/// The AID comes back through pAID.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AppFind@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint AppFind([ActualType(typeof(__Psz))] IntPtr pszAppName, void* pAID);

		/// <summary>
		/// Two uints by value, 8 bytes.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_EntSetLockId@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint EntSetLockId(uint nRIDEnt, uint nLockId);

		/// <summary>
		/// lS is a four-byte BOOL.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AppSetSysLib@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint AppSetSysLib(ushort nAID, bool lS);

		/// <summary>
		/// Result written through pIsVisible.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_EntQueryAppearance@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint EntQueryAppearance(uint nRID, void* pIsVisible);

		/// <summary>
		/// nAid is declared uint; the buffer length bounds the write.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AppQueryExeName@12", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint AppQueryExeName(uint nAid, void* pBufferName, uint nBufferLen);

		/// <summary>
		/// Two uints by value, 8 bytes.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_EntSetBlockType@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint EntSetBlockType(uint nRIDEnt, uint nBlockType);

		/// <summary>
		/// pAID is a ref ushort and pNewApp a ref bool; both are read back. Six slots, 24 bytes.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AdamImportApp@24", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint AdamImportApp([ActualType(typeof(__Psz))] IntPtr pszFileName, [ActualType(typeof(__Psz))] IntPtr pszAppName, bool lDelete, bool lBuild, ref ushort pAID, ref bool pNewApp);

		/// <summary>
		/// Comment pointer and reserved BOOL, 12 bytes.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_VOSCCOptCheckOut@12", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint VOSCCOptCheckOut(ushort AID, [ActualType(typeof(__Psz))] IntPtr lpchComment, bool fReserved);

		/// <summary>
		/// Returns a __Psz whose text memory belongs to the native side.
		/// </summary>
		[DllImport( "cavosupp.dll", EntryPoint = "_SysGetAtomName@4", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern __Psz SysGetAtomNameAdam(uint nAtom);

		/// <summary>
		/// ushort AID and reserved BOOL, 8 bytes.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_VOSCCOptConnect@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint VOSCCOptConnect(ushort AID, bool fReserved);

		/// <summary>
		/// Comment pointer and two BOOLs, 16 bytes.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_VOSCCOptCheckIn@16", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint VOSCCOptCheckIn(ushort AID, [ActualType(typeof(__Psz))] IntPtr lpchComment, bool fKeepCheckedOut, bool fReserved);

		/// <summary>
		/// Count-plus-block convention, 12 bytes.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_VOSCCModsMakeLocal@12", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint VOSCCModsMakeLocal(void* RIDS, uint dwCount, bool lRefresh);

		/// <summary>
		/// Takes a name pointer and returns a uint value, the kind of value passed elsewhere as
		/// nAtom.
		/// </summary>
		[DllImport( "cavosupp.dll", EntryPoint = "_SysAddAtom@4", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint SysAddAtomAdam([ActualType(typeof(__Psz))] IntPtr PSZAtomName);

		/// <summary>
		/// Name pointer and a uint position, 12 bytes.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AppMoveCH@12", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint AppMoveCH(ushort nAID, [ActualType(typeof(__Psz))] IntPtr pszCH, uint nNewPos);

		/// <summary>
		/// The icon value comes back through pRIDIcon; AppSetIcon sets it by value.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AppQueryIcon@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint AppQueryIcon(ushort nAID, void* pRIDIcon);

		/// <summary>
		/// The entry name starts without a leading underscore. uiBufferSize bounds the write into
		/// pszResultBuffer.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "AdamCleanupProtoType@12", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint AdamCleanupProtoType([ActualType(typeof(__Psz))] IntPtr pszSource, [ActualType(typeof(__Psz))] IntPtr pszResultBuffer, uint uiBufferSize);

		/// <summary>
		/// The new enumeration handle is written through pPrjEnum and must later go to
		/// PrjCatDestroyEnum.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_PrjCatCreateEnum@12", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint PrjCatCreateEnum([ActualType(typeof(__Psz))] IntPtr pszPrjCatPath, [ActualType(typeof(__Psz))] IntPtr pszKeyword, void* pPrjEnum);

		/// <summary>
		/// Name pointer after the AID.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AppDelCH@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint AppDelCH(ushort nAID, [ActualType(typeof(__Psz))] IntPtr pszCH);

		/// <summary>
		/// All addresses are void*; nBufferLen bounds the write into pBufferDir.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_PrjQueryDir@16", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint PrjQueryDir(void* pszPrjName, void* pBufferDir, uint nBufferLen, void* pszPrjCatPath);

		/// <summary>
		/// Four slots, 16 bytes.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_VOSCCModsCheckOut@16", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint VOSCCModsCheckOut(void* RIDS, uint dwCount, [ActualType(typeof(__Psz))] IntPtr pComment, bool lRefresh);

		/// <summary>
		/// bCreateNew is a four-byte BOOL after the buffer and its length.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AppQueryDocFileName@16", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint AppQueryDocFileName(ushort nAID, void* pBufferName, uint nBufferNameLen, bool bCreateNew);

		/// <summary>
		/// Starts the walk that AppSPathGetNext continues through a ref ushort.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AppSPathGetFirst@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint AppSPathGetFirst(ushort nAID, void* pAIDSearch);

		/// <summary>
		/// Two results written through pIsLib and pAsDLL, 12 bytes.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AppQueryLib@12", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint AppQueryLib(ushort nAID, void* pIsLib, void* pAsDLL);

		/// <summary>
		/// ushort AID and reserved BOOL, 8 bytes.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_VOSCCAllUndoCheckOut@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint VOSCCAllUndoCheckOut(ushort AID, bool fReserved);

		/// <summary>
		/// lpfUnderSCC is a ref bool read back after the call.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_VOSCCModIsUnderSCC@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint VOSCCModIsUnderSCC(uint RID, ref bool lpfUnderSCC);

		/// <summary>
		/// Time written through pTime.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_EntQueryCreateTime@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint EntQueryCreateTime(uint nRIDEnt, void* pTime);

		/// <summary>
		/// Comment pointer and two BOOLs, 16 bytes.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_VOSCCAppCheckIn@16", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint VOSCCAppCheckIn(ushort AID, [ActualType(typeof(__Psz))] IntPtr lpchComment, bool fKeepCheckedOut, bool fReserved);

		/// <summary>
		/// Two ushorts, each widened to four bytes, 8 bytes.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AppDelSPath@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint AppDelSPath(ushort nAID, ushort nAIDSearch);

		/// <summary>
		/// Continues from AdamSubFirst.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AdamSubNext@4", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint AdamSubNext(void* pSubClass);

		/// <summary>
		/// Five slots, 20 bytes; the new value goes to pRIDNewEnt and the void* return passes
		/// through.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_RecInsert@20", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe void* RecInsert(ushort nAID, void* pData, uint nDataLen, void* pRIDNewEnt, uint nType);

		/// <summary>
		/// nKeyStructureLen tells the native side how many bytes to read at pKeyStructure.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AdamIndVal@12", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint AdamIndVal(uint nIndexFile, void* pKeyStructure, uint nKeyStructureLen);

		/// <summary>
		/// pDesc is a raw address between two IntPtr names.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_PrjSetDescription@12", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint PrjSetDescription([ActualType(typeof(__Psz))] IntPtr pszPrjName, void* pDesc, [ActualType(typeof(__Psz))] IntPtr pszPrjCatPath);

		/// <summary>
		/// Same argument layout as PrjGetInt, bound to an undecorated cavosupp.dll export.
		/// </summary>
		[DllImport( "cavosupp.dll", EntryPoint = "VOIniGetInt", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern int VOIniGetInt([ActualType(typeof(__Psz))] IntPtr pSec, [ActualType(typeof(__Psz))] IntPtr pNam, int nDef, [ActualType(typeof(__Psz))] IntPtr pReserved);

		/// <summary>
		/// The last index position comes back through pRIDLast.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AdamIndLast@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint AdamIndLast(uint nIndexFile, void* pRIDLast);

		/// <summary>
		/// nBufferSize bounds the write into pBuffer.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AppQueryName@12", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint AppQueryName(ushort nAID, void* pBuffer, uint nBufferSize);

		/// <summary>
		/// Starts the walk continued by AppCHGetNext.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AppCHGetFirst@12", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint AppCHGetFirst(ushort nAID, void* pBuffer, uint nBufferLen);

		/// <summary>
		/// ushort AID and reserved BOOL, 8 bytes.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_VOSCCAppGet@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint VOSCCAppGet(ushort AID, bool fReserved);

		/// <summary>
		/// Save half of the pair with AdamIVarRest.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AdamIVarSave@4", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint AdamIVarSave(void* pIVarEnv);

		/// <summary>
		/// Time written through pTime.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AppQueryTime@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint AppQueryTime(ushort nAID, void* pTime);

		/// <summary>
		/// Four pointers, and the BOOL result is mapped to bool.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_PrjPutString@16", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern bool PrjPutString([ActualType(typeof(__Psz))] IntPtr pSec, [ActualType(typeof(__Psz))] IntPtr pNam, [ActualType(typeof(__Psz))] IntPtr pVal, [ActualType(typeof(__Psz))] IntPtr pReserved);

		/// <summary>
		/// The atom goes by value here, while EntQueryDisplayName returns it through a pointer.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_EntSetDisplayName@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint EntSetDisplayName(uint nRIDEnt, uint nAtomName);

		/// <summary>
		/// lExists is a ref bool; cbValueSize bounds the write into pszValueBuffer.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_EntQueryDefineValue@20", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint EntQueryDefineValue(uint nRIDEnt, [ActualType(typeof(__Psz))] IntPtr pszDefine, ref bool lExists, [ActualType(typeof(__Psz))] IntPtr pszValueBuffer, uint cbValueSize);

		/// <summary>
		/// Result written through pVisibility.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_EntQueryVis@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint EntQueryVis(uint nRID, void* pVisibility);

		/// <summary>
		/// Time written through pTime.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AppQueryCreateTime@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint AppQueryCreateTime(ushort nAID, void* pTime);

		/// <summary>
		/// The new set value comes back through pRIDSet; the void* return passes through.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_SetNew@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe void* SetNew(ushort nAID, void* pRIDSet);

		[DllImport( "cavoadam.dll", EntryPoint = "_VOSCCAllDispHistory@4", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint VOSCCAllDispHistory(ushort AID);

		[DllImport( "cavoadam.dll", EntryPoint = "_VOSCCAppQuerySettingsEx@32", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint VOSCCAppQuerySettingsEx(ushort AID, ref bool lpfAppUnderSCC, ref bool lpfIsAccessible, ref bool lpfSelf, ref bool lpfOther, ref bool lpfDisConnected, bool fUseCache);

		/// <summary>
		/// Result written through pSuper.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AdamSuper@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint AdamSuper(uint nRIDEntClass, void* pSuper);

		/// <summary>
		/// pSet is a ref bool read back after the call.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_EntSetModule@12", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern uint EntSetModule(uint nRIDEnt, uint nRIDMod, ref bool pSet);

		/// <summary>
		/// Same layout as AdamExportApp, with a module RID in place of the AID.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_AdamExportMod@16", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint AdamExportMod([ActualType(typeof(__Psz))] IntPtr pszFileName, uint nRIDMod, bool lInclDLLs, void* pRes);

		/// <summary>
		/// Time written through pTime.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_ModQueryCreateTime@8", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint ModQueryCreateTime(uint nRIDMod, void* pTime);

		/// <summary>
		/// pszPrjCatPath is declared as a Vulcan __Usual value here, not the IntPtr used by the
		/// other project calls.
		/// </summary>
		[DllImport( "cavoadam.dll", EntryPoint = "_PrjQueryKeywords@16", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
		public static extern unsafe uint PrjQueryKeywords([ActualType(typeof(__Psz))] IntPtr pszPrjName, void* pKey, uint nKeyLen, __Usual pszPrjCatPath);

	}
}
