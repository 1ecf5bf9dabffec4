/*
 * Presents a registry-style key API but stores values in an INI file through the Windows
 * private-profile functions. The constructor picks the file, and OpenKey sets the section from the
 * last segment of a subkey path. QueryInt, QueryString, SetValue and DeleteValue all read or write
 * within that section, so OpenKey must come first; before it, cSection is "". CreateKey and
 * CloseKey only return the object.
 */
#pragma warning disable 1591

namespace Facelift.Wizard
{
	using global::System;
	using global::System.Collections.Generic;
	using global::Vulcan;
	using global::Vulcan.Internal;

	public class VOPPINIRegistry
	{
		public string cFile;
		public string cSection;

		[ClipperCallingConvention(new string[] { "cFile" })]
		public VOPPINIRegistry(params __Usual[] args)
		{
			__Usual uFile = default(__Usual);
			// Arguments arrive positionally under the Clipper calling convention; any that are
			// missing stay NIL.
			if (args != null && args.Length > 0)
				uFile = args[0];
			cFile = "";
			cSection = "";
			// Default replaces only a NIL uFile, so a file name passed by the caller is kept and
			// otherwise cavo28.cfg in the module directory is used.
			VulcanRTFuncs.Functions.Default(ref uFile, (__Usual)string.Concat(ADAM.Functions.GetModuleDirectory(), "cavo28.cfg"));
			cFile = (string)uFile;
		}

		[ClipperCallingConvention(new string[] { "cSubKey", "kSecurityAccess" })]
		public virtual __Usual OpenKey(params __Usual[] args)
		{
			__Usual cSubKey = default(__Usual);
			if (args != null && args.Length > 0)
				cSubKey = args[0];
			// RAt gives the 1-based position of the last backslash, or 0 if there is none. For
			// "Software\X\Editor" it returns 11, so SubStr starts at 12 and the section is
			// "Editor"; a path with no backslash is used whole.
			cSection = VulcanRTFuncs.Functions.SubStr(cSubKey, (__Usual)(VulcanRTFuncs.Functions.RAt("\\", (string)cSubKey) + 1u));
			return new __Usual(this);
		}

		[ClipperCallingConvention(new string[] { "cValueName", "dwDefault" })]
		public virtual __Usual QueryInt(params __Usual[] args)
		{
			__Usual cValueName = default(__Usual);
			__Usual dwDefault = default(__Usual);
			if (args != null && args.Length > 0)
			{
				cValueName = args[0];
				if (args.Length > 1)
					dwDefault = args[1];
			}
			// Collects the native strings made by String2Psz; the finally block releases them even
			// if the call throws.
			List<IntPtr> pszList = new List<IntPtr>();
			try
			{
				// GetPrivateProfileInt returns dwDefault when the key or section is absent.
				return (__Usual)ADAM.Functions.GetPrivateProfileInt(
					new __Psz(CompilerServices.String2Psz(cSection, pszList)),
					(__Psz)cValueName,
					(int)dwDefault,
					new __Psz(CompilerServices.String2Psz(cFile, pszList)));
			}
			finally
			{
				CompilerServices.String2PszRelease(pszList);
			}
		}

		[ClipperCallingConvention(new string[] { "cValueName", "cDefault" })]
		public virtual unsafe __Usual QueryString(params __Usual[] args)
		{
			__Usual cValueName = default(__Usual);
			__Usual cDefault = default(__Usual);
			if (args != null && args.Length > 0)
			{
				cValueName = args[0];
				if (args.Length > 1)
					cDefault = args[1];
			}
			List<IntPtr> pszList = new List<IntPtr>();
			try
			{
				string cRet;
				void* pBuffer;
				// A NIL default becomes "" so the API always gets a string to fall back on.
				if (VulcanRTFuncs.Functions.IsNil(cDefault))
					cDefault = (__Usual)"";
				// The API truncates values longer than the 1024-byte buffer.
				pBuffer = VulcanRTFuncs.Functions.MemAlloc(1024u);
				ADAM.Functions.GetPrivateProfileString(
					new __Psz(CompilerServices.String2Psz(cSection, pszList)),
					(__Psz)cValueName,
					(__Psz)cDefault,
					(__Psz)pBuffer,
					1024u,
					new __Psz(CompilerServices.String2Psz(cFile, pszList)));
				// The text is copied into a managed string before the buffer is freed.
				cRet = VulcanRTFuncs.Functions.Psz2String((__Psz)pBuffer);
				VulcanRTFuncs.Functions.MemFree(pBuffer);
				return (__Usual)cRet;
			}
			finally
			{
				CompilerServices.String2PszRelease(pszList);
			}
		}

		[ClipperCallingConvention(new string[] { "cValueName", "xData", "dwType", "dwSize" })]
		public virtual __Usual SetValue(params __Usual[] args)
		{
			__Usual cValueName = default(__Usual);
			__Usual xData = default(__Usual);
			__Usual dwType = default(__Usual);
			__Usual dwSize = default(__Usual);
			if (args != null && args.Length > 0)
			{
				cValueName = args[0];
				if (args.Length > 1)
				{
					xData = args[1];
					if (args.Length > 2)
					{
						dwType = args[2];
						if (args.Length > 3)
							dwSize = args[3];
					}
				}
			}
			List<IntPtr> pszList = new List<IntPtr>();
			bool lOk = false;
			try
			{
				// Numbers are written as text, with AllTrim removing the padding Str adds, so 42
				// is stored as "42". Strings are written as given, and any other type writes
				// nothing and returns false. dwType and dwSize are given defaults of 4, 1 or 3 and
				// the length, but the write does not use them.
				if (VulcanRTFuncs.Functions.IsNumeric(xData))
				{
					VulcanRTFuncs.Functions.Default(ref dwType, (__Usual)4);
					VulcanRTFuncs.Functions.Default(ref dwSize, (__Usual)4u);
					ADAM.Functions.WritePrivateProfileString(
						new __Psz(CompilerServices.String2Psz(cSection, pszList)),
						(__Psz)cValueName,
						new __Psz(CompilerServices.String2Psz(VulcanRTFuncs.Functions.AllTrim(VulcanRTFuncs.Functions.Str(xData)), pszList)),
						new __Psz(CompilerServices.String2Psz(cFile, pszList)));
					lOk = true;
				}
				else if (VulcanRTFuncs.Functions.IsString(xData))
				{
					VulcanRTFuncs.Functions.Default(ref dwType, (__Usual)1);
					VulcanRTFuncs.Functions.Default(ref dwSize, (__Usual)(uint)((string)xData).Length);
					ADAM.Functions.WritePrivateProfileString(
						new __Psz(CompilerServices.String2Psz(cSection, pszList)),
						(__Psz)cValueName,
						(__Psz)xData,
						new __Psz(CompilerServices.String2Psz(cFile, pszList)));
					lOk = true;
				}
				else
				{
					VulcanRTFuncs.Functions.Default(ref dwType, (__Usual)3);
				}
				// lOk reflects only which branch ran, not the outcome of
				// WritePrivateProfileString.
				return (__Usual)lOk;
			}
			finally
			{
				CompilerServices.String2PszRelease(pszList);
			}
		}

		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual CreateKey(params __Usual[] args)
		{
			// No file handle is held, so there is nothing to create; the object is returned.
			return new __Usual(this);
		}

		[ClipperCallingConvention(new string[] { "cValueName" })]
		public virtual __Usual DeleteValue(params __Usual[] args)
		{
			__Usual cValueName = default(__Usual);
			if (args != null && args.Length > 0)
				cValueName = args[0];
			// The entry stays in the file with an empty value instead of being removed.
			SetValue(cValueName, (__Usual)"");
			return new __Usual(this);
		}

		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual CloseKey(params __Usual[] args)
		{
			// Nothing is held open, so closing only returns the object.
			return new __Usual(this);
		}
	}
}
