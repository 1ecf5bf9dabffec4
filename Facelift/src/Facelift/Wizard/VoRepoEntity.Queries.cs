#pragma warning disable 1591

namespace Facelift.Wizard
{
	using global::System;
	using global::Vulcan;

	public partial class VoRepoEntity
	{
		/// <summary>
		/// Finds data record nType of the entity (4 custom data, 6 static source, 7 source) and
		/// wraps it with its length. A status other than 0 throws, which the callers catch.
		/// </summary>
		public virtual unsafe VoRepoRecord QueryData(uint nType)
		{
			uint nRIDData = 0, nLen = 0, nRIDRes = 0, nLenRes = 0;

			nError = SDKDef28.Functions.EntQueryData(Rid, nType, &nRIDData, &nLen, &nRIDRes, &nLenRes);
			if (nError != 0u)
				throw new InvalidOperationException("EntQueryData failed with status " + nError.ToString());

			return new VoRepoRecord(nRIDData, nLen, nType);
		}

		/// <summary>
		/// The four codes below are 0 when the query fails; the status stays in nError.
		/// </summary>
		public virtual unsafe uint BlockType
		{
			get
			{
				uint nValue = 0;
				nError = SDKDef28.Functions.EntQueryBlockType(Rid, &nValue);
				return nValue;
			}
		}

		public virtual unsafe uint Type
		{
			get
			{
				uint nValue = 0;
				nError = SDKDef28.Functions.EntQueryType(Rid, &nValue);
				return nValue;
			}
		}

		public virtual unsafe uint SubType
		{
			get
			{
				uint nValue = 0;
				nError = SDKDef28.Functions.EntQuerySubType(Rid, &nValue);
				return nValue;
			}
		}

		public virtual unsafe uint Visibility
		{
			get
			{
				uint nValue = 0;
				nError = SDKDef28.Functions.EntQueryVis(Rid, &nValue);
				return nValue;
			}
		}

		/// <summary>
		/// The engine gives the name as an atom. Cached like the module name: an error status gives
		/// an empty name and a later read tries again.
		/// </summary>
		public override unsafe string Name
		{
			get
			{
				uint nAtom = 0;
				if (string.IsNullOrEmpty(cName))
				{
					nError = SDKDef28.Functions.EntQueryName(Rid, &nAtom);
					if (nError != 0u)
						cName = "";
					else
						cName = ADAM.Functions.EntityAtom2Name(nAtom);
				}
				return cName;
			}
		}
	}
}
