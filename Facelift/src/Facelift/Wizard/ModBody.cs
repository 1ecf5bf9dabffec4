/*
 * Fixed-layout module record with a debug value, three flags, creation and last-build times, and a
 * 32-byte reserved block.
 */
#pragma warning disable 1591

namespace Facelift.Wizard
{
	using global::System.Runtime.InteropServices;
	using global::Vulcan;
	using global::Vulcan.Internal;

	[VOStruct(56, 4)]
	public struct ModBody
	{
		public uint dwDebug;
		public __WinBool IsOem;
		public __WinBool fSuckDLLs;
		public __WinBool fIsVisible;
		public uint timeCreated;
		public uint timeLastBuild;
		public ReservedBlock adwReserved;

		/// <summary>
		/// Size = 32 makes the block 32 bytes, although only its first uint is reachable by name.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Size = 32)]
		public struct ReservedBlock
		{
			public uint FixedElementField;
		}
	}
}
