/*
 * Codeblock subclasses that evaluate two kinds of predicate: two-argument comparisons used for
 * ordering, and a one-argument match against an element of an array held in shared state. Each
 * Eval reads its arguments by position through _BlockArg and passes them to a private method.
 * WorkAidMatchCodeblock keeps a reference to a WorkState and reads its array and Index on every
 * evaluation, so the caller must set Index before each call.
 */
namespace Codeblocks
{
	using global::Vulcan;

	internal sealed class LessThanCodeblock : Codeblock
	{
		// (x, y) => x < y
		private __Usual Compare(__Usual x, __Usual y)
		{
			return (__Usual)(x < y);
		}

		public override __Usual Eval(params __Usual[] args)
		{
			return Compare(_BlockArg(args, 0), _BlockArg(args, 1));
		}

		/// <summary>
		/// Passes 2, matching the two arguments Eval reads by position.
		/// </summary>
		internal LessThanCodeblock() : base(2)
		{
		}
	}

	internal sealed class NameLessThanCodeblock : Codeblock
	{
		private __Usual Compare(__Usual x, __Usual y)
		{
			// Reads the Name variable of both objects, uppercases it and pads it to 64 characters.
			// Compare < 1 means x sorts before or equal to y, so "abc" against "ABC" gives 0 and
			// the result is true; NameSortCodeblock has the same body.
			return (__Usual)(string.Compare(
				VulcanRTFuncs.Functions.Pad(VulcanRTFuncs.Functions.Upper((string)VulcanRTFuncs.Functions.IVarGet(__Usual.ToObject(x), "Name")), 64),
				VulcanRTFuncs.Functions.Pad(VulcanRTFuncs.Functions.Upper((string)VulcanRTFuncs.Functions.IVarGet(__Usual.ToObject(y), "Name")), 64)) < 1);
		}

		public override __Usual Eval(params __Usual[] args)
		{
			return Compare(_BlockArg(args, 0), _BlockArg(args, 1));
		}

		internal NameLessThanCodeblock() : base(2)
		{
		}
	}

	internal sealed class NameSortCodeblock : Codeblock
	{
		private __Usual Compare(__Usual x, __Usual y)
		{
			return (__Usual)(string.Compare(
				VulcanRTFuncs.Functions.Pad(VulcanRTFuncs.Functions.Upper((string)VulcanRTFuncs.Functions.IVarGet(__Usual.ToObject(x), "Name")), 64),
				VulcanRTFuncs.Functions.Pad(VulcanRTFuncs.Functions.Upper((string)VulcanRTFuncs.Functions.IVarGet(__Usual.ToObject(y), "Name")), 64)) < 1);
		}

		public override __Usual Eval(params __Usual[] args)
		{
			return Compare(_BlockArg(args, 0), _BlockArg(args, 1));
		}

		internal NameSortCodeblock() : base(2)
		{
		}
	}

	internal sealed class WorkAidMatchCodeblock : Codeblock
	{
		private global::ADAM.WorkState state;

		// (aid) => aid == aWork[i]
		private __Usual Match(__Usual aid)
		{
			// Index is 1-based, so Index 1 selects the first element; the match is re-evaluated
			// against whatever aWork and Index hold at call time.
			return (__Usual)(aid == state.aWork.__GetElement((int)state.Index - 1));
		}

		public override __Usual Eval(params __Usual[] args)
		{
			return Match(_BlockArg(args, 0));
		}

		internal WorkAidMatchCodeblock(global::ADAM.WorkState workState) : base(1)
		{
			state = workState;
		}
	}
}

namespace ADAM
{
	using global::Vulcan;

	/// <summary>
	/// Mutable holder that a caller shares with WorkAidMatchCodeblock; changing Index moves the
	/// element the codeblock compares against.
	/// </summary>
	internal sealed class WorkState
	{
		public __Array aWork;
		public uint Index;
	}
}
