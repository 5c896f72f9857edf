using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Library
{
	public class AssemblyInfo
	{
		/// <summary>
		/// Folder of the library's assembly, with a trailing separator.
		/// </summary>
		public string	RPath;

		public AssemblyInfo()
		{
			RPath = Path.GetDirectoryName(typeof(AssemblyInfo).Assembly.Location) + Path.DirectorySeparatorChar;
		}
	}

	/// <summary>
	/// Saved settings, kept in a file as plain "Name=Value" lines.
	/// </summary>
	public class InitFile : Packet
	{
		public void FileLoad(string path)
		{
			if(File.Exists(path))
			{
				foreach(string line in File.ReadAllLines(path))
				{
					int split = line.IndexOf('=');
					if(split > 0)
						this[line.Substring(0,split)] = line.Substring(split+1);
				}
			}
		}
		public void FileSave(string path)
		{
			ArrayList lines = new ArrayList();
			foreach(DictionaryEntry entry in Values)
				lines.Add(entry.Key + "=" + entry.Value);
			File.WriteAllLines(path,(string[])lines.ToArray(typeof(string)));
		}
		/// <summary>
		/// Keeps the form's position and size under its Name, as "Left,Top,Width,Height".
		/// </summary>
		public void FormSave(Form form)
		{
			this[form.Name] = form.Left + "," + form.Top + "," + form.Width + "," + form.Height;
		}
		public void FormLoad(Form form)
		{
			string[] part = GetString(form.Name).Split(',');
			if(part.Length == 4)
				form.SetBounds(int.Parse(part[0]),int.Parse(part[1]),int.Parse(part[2]),int.Parse(part[3]));
		}
	}

	/// <summary>
	/// Scales a form and its controls.
	/// </summary>
	public class Sizer
	{
		private Form	TheForm;
		private Size	MinSize;	// designed minimum size

		public Sizer(Form form)
		{
			TheForm	= form;
			MinSize	= form.MinimumSize;
		}
		public void Update(float rate)
		{
			TheForm.Scale(new SizeF(rate,rate));
			TheForm.Font = new Font(TheForm.Font.FontFamily,TheForm.Font.Size * rate);
		}
		public void FormMin(float rate)
		{
			TheForm.MinimumSize = new Size((int)(MinSize.Width * rate),(int)(MinSize.Height * rate));
		}
	}
}
