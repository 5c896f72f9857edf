using System;
using System.Collections;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Xml.Linq;

namespace Library
{
	/// <summary>
	/// Values by name, names compared ignoring case, kept in the order they were first set.
	/// </summary>
	public class Packet
	{
		protected OrderedDictionary	Values	= new OrderedDictionary(StringComparer.OrdinalIgnoreCase);

		public object this[string name]
		{
			get
			{
				return(Values[name]);
			}
			set
			{
				Values[name] = value;
			}
		}
		public object GetData(string name)
		{
			return(Values[name]);
		}
		public string GetString(string name)
		{
			object val = Values[name];
			return(val == null ? string.Empty : val.ToString());
		}
		public int GetInt32(string name)
		{
			int val;
			if(!int.TryParse(GetString(name),out val))
				val = 0;
			return(val);
		}
		public void Import(Packet packet)
		{
			foreach(DictionaryEntry entry in packet.Values)
				Values[entry.Key] = entry.Value;
		}
	}

	/// <summary>
	/// Product profile records; each value is named "record.field", a group inside a record
	/// "record.Group().field".
	/// </summary>
	public class ProdProfile : Packet
	{
		public void LoadMarkup(string path,string tag)
		{
			MarkupIn(File.ReadAllText(path),tag);
		}
		/// <summary>
		/// Reads markup whose root element is named tag; each child of the root is a record.
		/// </summary>
		public void MarkupIn(string text,string tag)
		{
			XElement root = XElement.Parse(text);
			if(root.Name.LocalName == tag)
			{
				foreach(XElement record in root.Elements())
					MarkupRead(record.Name.LocalName + ".",record);
			}
		}
		private void MarkupRead(string prefix,XElement parent)
		{
			DateTime date;

			foreach(XElement item in parent.Elements())
			{
				if(item.HasElements)
					MarkupRead(prefix + item.Name.LocalName + "().",item);
				else if(DateTime.TryParseExact(item.Value,"yyyy-MM-dd",CultureInfo.InvariantCulture,DateTimeStyles.None,out date))
					Values[prefix + item.Name.LocalName] = date;
				else
					Values[prefix + item.Name.LocalName] = item.Value;
			}
		}
		/// <summary>
		/// Distinct record names under prefix ("" is the top), in the order they were set.
		/// </summary>
		public string[] ListRecord(string prefix)
		{
			ArrayList	list	= new ArrayList();
			string		start	= prefix.Length > 0 ? prefix + "." : string.Empty;

			foreach(string name in Values.Keys)
			{
				int end = name.IndexOf('.',start.Length);
				if(end > 0 && name.StartsWith(start,StringComparison.OrdinalIgnoreCase) && !list.Contains(name.Substring(0,end)))
					list.Add(name.Substring(0,end));
			}

			return((string[])list.ToArray(typeof(string)));
		}
		public void DropRecord(string name)
		{
			ArrayList list = new ArrayList();
			foreach(string key in Values.Keys)
				if(key.StartsWith(name + ".",StringComparison.OrdinalIgnoreCase))
					list.Add(key);
			foreach(string key in list)
				Values.Remove(key);
		}
	}
}
