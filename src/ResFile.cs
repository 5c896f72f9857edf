using System;
using System.Collections;
using System.IO;
using System.Resources;

namespace Library
{
	public class ResFileDirEntry
	{
		public string	Name;
	}

	public class ResFileDir
	{
		public ArrayList	Directory	= new ArrayList();
	}

	/// <summary>
	/// Lists the entries of a .NET resources file.
	/// </summary>
	public class ResFile
	{
		public ResFileDir GetDir(string path)
		{
			ResFileDir dir = new ResFileDir();
			using(ResourceReader reader = new ResourceReader(path))
			{
				foreach(DictionaryEntry entry in reader)
				{
					ResFileDirEntry dirEntry = new ResFileDirEntry();
					dirEntry.Name = (string)entry.Key;
					dir.Directory.Add(dirEntry);
				}
			}
			return(dir);
		}
	}

	/// <summary>
	/// Loads one entry of a .NET resources file, named "file|entry" (entry ignoring case).
	/// </summary>
	public class ResLoad
	{
		public string LoadString(string name)
		{
			int split = name.LastIndexOf('|');
			using(ResourceReader reader = new ResourceReader(name.Substring(0,split)))
			{
				foreach(DictionaryEntry entry in reader)
				{
					if(string.Compare((string)entry.Key,name.Substring(split+1),true) == 0)
					{
						// Bytes are UTF-8 text, with or without a byte order mark.
						if(entry.Value is byte[])
							return(new StreamReader(new MemoryStream((byte[])entry.Value)).ReadToEnd());
						return(entry.Value.ToString());
					}
				}
			}
			return(string.Empty);
		}
	}
}
