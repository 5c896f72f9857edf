using System;
using Microsoft.Win32;

namespace Library
{
	public enum WorkRegType
	{
		KEY_ROOT
	}
	public enum WorkRegMode
	{
		NORMAL
	}

	/// <summary>
	/// A registry key named by type, opened in the given mode by WorkReg.
	/// </summary>
	public class WorkRegKey
	{
		public WorkRegType	Type;
		public WorkRegMode	Mode;
		public RegistryKey	Key;

		public WorkRegKey(WorkRegType type,WorkRegMode mode)
		{
			Type	= type;
			Mode	= mode;
			Key		= null;
		}
		public void Close()
		{
			if(Key != null)
				Key.Close();
			Key = null;
		}
	}

	public class WorkReg
	{
		/// <summary>
		/// Under HKEY_LOCAL_MACHINE: each installed system has "system\update build\Install".
		/// </summary>
		public const string KEY_ROOT = @"SOFTWARE\Library";

		/// <summary>
		/// Opens the root key read-only in the registry's default view; false when it does not exist.
		/// </summary>
		public static bool KeyRoot(WorkRegKey reg_key)
		{
			reg_key.Key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine,RegistryView.Default).OpenSubKey(KEY_ROOT,false);
			return(reg_key.Key != null);
		}
	}
}
