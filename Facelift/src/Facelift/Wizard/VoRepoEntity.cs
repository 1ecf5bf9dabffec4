/*
 * Wraps a repository entity identified by Rid. It turns the entity's numeric codes into display
 * text and its stored records into strings or byte arrays. Record-based properties follow one
 * pattern: QueryData with a record number (4, 6 or 7), Get for a pointer, Size for the length, a
 * copy, then Invalidate. Any exception yields an empty string, an empty array or null. Only Source
 * caches its result; the other properties fetch on every read.
 */
#pragma warning disable 1591

namespace Facelift.Wizard
{
	using global::System;
	using global::Vulcan;

	public partial class VoRepoEntity : VoRepoObject
	{
		/// <summary>
		/// The id passed to EntQueryProt and Rid2Aid and returned by ID.
		/// </summary>
		protected uint Rid;
		private string cName = "";
		private string cDisplayName = "";
		/// <summary>
		/// Cache for Source. An empty value means not loaded, so a source that really is empty is
		/// read again on each access.
		/// </summary>
		private string cSource = "";

		public VoRepoEntity(uint nId)
		{
			Rid = nId;
		}

		/// <summary>
		/// Code 0 gives an empty string, and unknown codes show the number, so 50 gives "? (50)".
		/// Some codes mean different things here and in TypeTxt: 17 is "Function" here but "Report"
		/// there.
		/// </summary>
		public virtual string BlockTypeTxt
		{
			get
			{
				uint nId;
				string cRet;
				nId = BlockType;
				if (nId == 0)
					cRet = "";
				else if (nId == 25)
					cRet = "Access";
				else if (nId == 26)
					cRet = "Assign";
				else if (nId == 23)
					cRet = "Class";
				else if (nId == 27)
					cRet = "Const";
				else if (nId == 17)
					cRet = "Function";
				else if (nId == 22)
					cRet = "Global";
				else if (nId == 21)
					cRet = "Method";
				else if (nId == 18)
					cRet = "Proc";
				else if (nId == 24)
					cRet = "Struct";
				else if (nId == 29)
					cRet = "Union";
				else if (nId == 28)
					cRet = "Primitive";
				else if (nId == 19)
					cRet = "Command";
				else if (nId == 20)
					cRet = "Operator";
				else if (nId == 99)
					cRet = "ClassWizard";
				else if (nId == 41)
					cRet = "Cursor";
				else if (nId == 11)
					cRet = "DbServer";
				else if (nId == 12)
					cRet = "Field";
				else if (nId == 14)
					cRet = "FieldSpec";
				else if (nId == 10)
					cRet = "Form";
				else if (nId == 40)
					cRet = "Icon";
				else if (nId == 13)
					cRet = "Index";
				else if (nId == 16)
					cRet = "Menu";
				else if (nId == 30)
					cRet = "Order";
				else if (nId == 4)
					cRet = "Resource";
				else if (nId == 43)
					cRet = "Ribbon";
				else if (nId == 15)
					cRet = "SqlServer";
				else if (nId == 33)
					cRet = "String table";
				else if (nId == 8)
					cRet = "Abel";
				else if (nId == 34)
					cRet = "VerInfo";
				else if (nId == 218)
					cRet = "JetServer";
				else if (nId == 173)
					cRet = "AdoServer";
				else if (nId == 172)
					cRet = "AdoConnection";
				else
					cRet = "? (" + VulcanRTFuncs.Functions.NTrim((__Usual)nId) + ")";
				return cRet;
			}
		}

		/// <summary>
		/// Reads record 4 at its full size, trailing zero bytes included, unlike Source and
		/// SourceStatic.
		/// </summary>
		public virtual unsafe string Custom
		{
			get
			{
				string cRet = "";
				byte* pB;
				uint nBlen;
				VoRepoRecord oRec;
				try
				{
					oRec = QueryData(4u);
					pB = (byte*)oRec.Get();
					nBlen = oRec.Size;
					cRet = VulcanRTFuncs.Functions.Mem2String(pB, nBlen);
					// Invalidate comes after Mem2String has copied the bytes; the pointer from Get
					// is not read afterwards.
					oRec.Invalidate();
				}
				catch
				{
					cRet = "";
				}
				return cRet;
			}
		}

		public virtual unsafe string Prototype
		{
			get
			{
				string cRet;
				void* pBuff;

				// The call's status goes to nError, and the text is copied to a managed string
				// before the 4096-byte buffer is freed.
				pBuff = VulcanRTFuncs.Functions.MemAlloc(4096u);
				nError = SDKDef28.Functions.EntQueryProt(Rid, pBuff, 4096u);
				cRet = VulcanRTFuncs.Functions.Psz2String((__Psz)pBuff);
				VulcanRTFuncs.Functions.MemFree(pBuff);

				return cRet;
			}
		}

		public virtual string SubTypeTxt
		{
			get
			{
				// Shows the numeric subtype as trimmed text, so 3 gives "3".
				return VulcanRTFuncs.Functions.NTrim((__Usual)SubType);
			}
		}

		public virtual unsafe byte[] CustomBinary
		{
			get
			{
				byte[] aDecl;
				byte* pB;
				VoRepoRecord oRec;
				int nBlen;
				try
				{
					oRec = QueryData(4u);
					pB = (byte*)oRec.Get();
					// A Size above int.MaxValue throws OverflowException, which the catch turns
					// into a null result.
					nBlen = checked((int)oRec.Size);
					aDecl = new byte[nBlen];
					for (int i = 0; i < aDecl.Length; i++)
					{
						aDecl[i] = pB[i];
					}
					oRec.Invalidate();
				}
				catch
				{
					// Failure returns null here, while SourceBinary returns an empty array.
					aDecl = null;
				}
				return aDecl;
			}
		}

		public virtual unsafe byte[] SourceBinary
		{
			get
			{
				byte[] aSource;
				byte* pB;
				VoRepoRecord oRec;
				int nBlen;
				try
				{
					oRec = QueryData(7u);
					pB = (byte*)oRec.Get();
					nBlen = checked((int)oRec.Size);
					// Trims trailing NUL padding but keeps at least one byte. For example, bytes
					// 41 42 00 00 give length 2. The length check runs before the zero check, so a
					// zero-size record reads nothing.
					while (nBlen > 1 && pB[nBlen - 1] == 0)
					{
						nBlen--;
					}
					aSource = new byte[nBlen];
					for (int i = 0; i < aSource.Length; i++)
					{
						aSource[i] = pB[i];
					}
					oRec.Invalidate();
				}
				catch
				{
					// Failure returns an empty array, not null.
					aSource = new byte[0];
				}
				return aSource;
			}
		}

		public virtual VoRepoApplication Application
		{
			get
			{
				// Builds a new application wrapper on every read from the aid that Rid2Aid maps
				// this Rid to.
				return new VoRepoApplication(ADAM.Functions.Rid2Aid(Rid));
			}
		}

		public virtual string VisibilityTxt
		{
			get
			{
				uint nVisibility;
				string cRet;
				nVisibility = Visibility;
				// 2 means Exported and 1 means Module; any other value, 0 included, gives
				// "Undefined".
				if (nVisibility == 2)
					cRet = "Exported";
				else if (nVisibility == 1)
					cRet = "Module";
				else
					cRet = "Undefined";
				return cRet;
			}
		}

		public virtual uint ID
		{
			get { return Rid; }
		}

		public virtual unsafe string Source
		{
			get
			{
				VoRepoRecord oRec;
				byte* pB;
				uint nBLen;
				if (string.IsNullOrEmpty(cSource))
				{
					try
					{
						oRec = QueryData(7u);
						pB = (byte*)oRec.Get();
						nBLen = oRec.Size;
						// Trailing NULs are dropped but one byte is always kept, as in
						// SourceBinary.
						while (nBLen > 1 && pB[(int)nBLen - 1] == 0)
						{
							nBLen--;
						}
						cSource = VulcanRTFuncs.Functions.Mem2String(pB, nBLen);
						oRec.Invalidate();
					}
					catch
					{
						cSource = "";
					}
				}
				return cSource;
			}
		}

		public virtual unsafe string SourceStatic
		{
			get
			{
				string cRet;
				byte* pB;
				VoRepoRecord oRec;
				uint nBLen;
				cRet = "";
				try
				{
					// Reads record 6 on every access, without caching, and trims it the same way
					// as Source.
					oRec = QueryData(6u);
					pB = (byte*)oRec.Get();
					nBLen = oRec.Size;
					while (nBLen > 1 && pB[(int)nBLen - 1] == 0)
					{
						nBLen--;
					}
					cRet = VulcanRTFuncs.Functions.Mem2String(pB, nBLen);
					oRec.Invalidate();
				}
				catch
				{
					cRet = "";
				}
				return cRet;
			}
		}

		public virtual string TypeTxt
		{
			get
			{
				uint nId;
				string cRet;
				// Unknown codes show only the last two hex digits, so 336 (0x150) and 80 (0x50)
				// both give "? 50". Code 0 gives "? 00" here, while BlockTypeTxt returns "".
				nId = Type;
				if (nId == 2)
					cRet = "Reserved";
				else if (nId == 1)
					cRet = "DLL decl";
				else if (nId == 42)
					cRet = "BitMap";
				else if (nId == 3)
					cRet = "Source";
				else if (nId == 99)
					cRet = "ClassWizard";
				else if (nId == 41)
					cRet = "Cursor";
				else if (nId == 11)
					cRet = "DbServer";
				else if (nId == 12)
					cRet = "Field";
				else if (nId == 14)
					cRet = "FieldSpec";
				else if (nId == 10)
					cRet = "Form";
				else if (nId == 40)
					cRet = "Icon";
				else if (nId == 13)
					cRet = "Index";
				else if (nId == 16)
					cRet = "Menu";
				else if (nId == 30)
					cRet = "Order";
				else if (nId == 17)
					cRet = "Report";
				else if (nId == 4)
					cRet = "Resource";
				else if (nId == 43)
					cRet = "Ribbon";
				else if (nId == 15)
					cRet = "SqlServer";
				else if (nId == 33)
					cRet = "String table";
				else if (nId == 8)
					cRet = "Abel";
				else if (nId == 34)
					cRet = "VerInfo";
				else if (nId == 218)
					cRet = "JetServer";
				else if (nId == 173)
					cRet = "AdoServer";
				else if (nId == 172)
					cRet = "AdoConnection";
				else
					cRet = "? " + VulcanRTFuncs.Functions.Right(VulcanRTFuncs.Functions.AsHexString((__Usual)nId), 2u);
				return cRet;
			}
		}
	}
}
