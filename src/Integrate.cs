/*
 * Builds a list of SysItem entries from the registry by walking each subkey of the root key opened
 * through WorkReg, then each build subkey beneath it, and reading its Install subkey. An entry is
 * kept only when Install's Runtime is 3.5 and its default value names an existing executable; its
 * other values fill the item, and the caller's type filter decides whether it is added.
 */
using System;
using System.IO;
using System.Collections;
using Microsoft.Win32;

namespace Library
{
	public class Integrate
	{
		public static ArrayList GetSystems()
		{
			return GetSystems(string.Empty);
		}
		/// <summary>
		/// filter_type is split on commas with spaces kept, so "A, B" yields "A" and " B"; an empty
		/// string gives an empty array, which IsType treats as matching every form type.
		/// </summary>
		public static ArrayList GetSystems(string filter_type)
		{
			ArrayList	list	= new ArrayList();
			string[]	typeList= new string[0];

			if(filter_type.Length > 0)
				typeList = filter_type.Split(',');

			WorkRegKey	regInfo = new WorkRegKey(WorkRegType.KEY_ROOT,WorkRegMode.NORMAL);
	
			if(WorkReg.KeyRoot(regInfo))
			{
				RegistryKey		key,skey,ekey;
				string[]		names,buildNames;

				key = regInfo.Key;

				names = key.GetSubKeyNames();
				foreach(string name in names)
				{
					skey = key.OpenSubKey(name);
					if(skey != null)
					{
						buildNames = skey.GetSubKeyNames();
						foreach(string buildInfo in buildNames)
						{
							ekey = skey.OpenSubKey(buildInfo,false);
							if(ekey != null)
							{
								RegistryKey install = ekey.OpenSubKey("Install",false);
								if(install != null)
								{
									// A missing Runtime value defaults to 1.1, so such entries are
									// skipped; the comparison ignores case.
									string runTime = install.GetValue("Runtime","1.1").ToString();
									if(string.Compare(runTime,"3.5",true) == 0)
									{
										string exeName = install.GetValue(string.Empty,string.Empty).ToString();
										if(exeName.Length > 0 && File.Exists(exeName))
										{
											SysItem	sysItem = new SysItem();

											sysItem.EName = exeName;
											// Keeps the directory with its trailing backslash,
											// e.g. C:\App\run.exe gives C:\App\; with no
											// backslash, LastIndexOf returns -1 and RPath becomes
											// empty.
											sysItem.RPath = exeName.Substring(0,exeName.LastIndexOf('\\')+1);

											string[] valNames = install.GetValueNames();
											foreach(string valName in valNames)
											{
												if(valName.Length > 0)
												{
													object valData = install.GetValue(valName);
													// Names are trimmed and upper-cased only for the
													// switch, so "formname" still sets FormName; every
													// other value goes into Info under its original
													// name.
													switch(valName.Trim().ToUpper())
													{
													case "FORMNAME":
														sysItem.FormName = valData.ToString();
														break;
													case "FORMTYPE":
														sysItem.FormType = valData.ToString();
														break;
													default:
														sysItem.Info[valName] = valData;
														break;
													}
												}
											}

											sysItem.UpdateBuild = buildInfo;

											if(sysItem.IsType(typeList))
												list.Add(sysItem);
										}
									}
									install.Close();
								}
								ekey.Close();
							}
						}
						skey.Close();
					}
				}
				regInfo.Close();
			}

			return(list);
		}
	}
}
