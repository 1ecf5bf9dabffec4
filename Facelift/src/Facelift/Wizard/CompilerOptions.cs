/*
 * Fixed-layout structures that mirror binary records. DepEnv holds two 32-bit values.
 * CompilerOptions holds 19 16-bit option values, each followed by a 16-bit padding field, which
 * gives 38 ushorts, or 76 bytes, matching VOStruct(76, 2).
 */
#pragma warning disable 1591

namespace Facelift.Wizard
{
	using global::System.Runtime.InteropServices;
	using global::Vulcan.Internal;

	/// <summary>
	/// Pack = 1 removes alignment gaps, so the two uints take exactly the 8 bytes declared.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	[VOStruct(8, 1)]
	public struct DepEnv
	{
		public uint DepRid;
		public uint nDepPos;
	}

	[VOStruct(76, 2)]
	public struct CompilerOptions
	{
		/// <summary>
		/// Each option is followed by a Padding field, so every option starts on a 4-byte offset;
		/// removing or reordering a field shifts every later option and breaks the 76-byte size.
		/// </summary>
		public ushort unknown1;
		public ushort Padding1;
		public ushort optimizesupp1;
		public ushort Padding2;
		public ushort optimizesupp2;
		public ushort Padding3;
		public ushort inference;
		public ushort Padding4;
		public ushort speed;
		public ushort Padding5;
		public ushort oldassign;
		public ushort Padding6;
		public ushort undeclared;
		public ushort Padding7;
		public ushort intdivision;
		public ushort Padding8;
		public ushort rangecheck;
		public ushort Padding9;
		public ushort overflow;
		public ushort Padding10;
		public ushort optimize;
		public ushort Padding11;
		public ushort speedsupp1;
		public ushort Padding12;
		public ushort procnameline;
		public ushort Padding13;
		public ushort warnings;
		public ushort Padding14;
		public ushort unknown2;
		public ushort Padding15;
		public ushort classcheck;
		public ushort Padding16;
		public ushort opmethod;
		public ushort Padding17;
		public ushort runinfo;
		public ushort Padding18;
		public ushort warnerror;
		public ushort Padding19;
	}
}
