/*
 * Describes one registered executable and filters the product profile records that belong to it.
 * IsType and IsBuild match the form type or build name against a list. Profiles loads the profile
 * file named by Info's Profiles value and drops records that fail company, index, class, type,
 * date, state or age tests. ListTest is the matching rule all of these share.
 */
using System;
using System.IO;
using Microsoft.Win32;

namespace Library
{
	public class SysItem
	{
		public string	EName;
		public string	RPath;
		public string	FormName;
		public string	FormType;
		public string	UpdateBuild;
		public Packet	Info;
		public Object	Tag;

		public SysItem()
		{
			EName		= string.Empty;
			RPath		= string.Empty;
			FormName	= string.Empty;
			FormType	= string.Empty;
			UpdateBuild	= string.Empty;
			Info		= new Packet();
			Tag			= null;
		}
		public SysItem(string e_name,string form_name,string form_type,string update_build,Packet info)
		{
			EName		= e_name;
			RPath		= e_name.Substring(0,e_name.LastIndexOf('\\')+1);
			FormName	= form_name;
			FormType	= form_type;
			UpdateBuild	= update_build;
			Info		= new Packet();
			// Info is a fresh Packet filled by Import, so the Packet passed in is not itself
			// stored.
			Info.Import(info);
			Tag			= null;
		}

		public bool IsType(string[] list)
		{
			return(ListTest(list,this.FormType));
		}
		public bool IsBuild(string[] list)
		{
			return(ListTest(list,this.UpdateBuild));
		}
		public ProdProfile Profiles(string state_code,int age_last,int age_nearest)
		{
			string[]	company_list;
			DateTime	dtNow;
			object		dtOn,dtOff;
			ProdProfile	prof	= new ProdProfile();
			string		path	= Info.GetString("Profiles");

			// An empty Profiles value skips loading and filtering, and the new profile is returned
			// as constructed.
			if(path.Length > 0)
			{
				// The XML file takes precedence; the .NETRes file is read only when it is absent,
				// and each entry named _*.XML (any case) is merged in.
				if(File.Exists(RPath + path + ".XML"))
				{
					prof.LoadMarkup(RPath + path + ".XML","Profile");
				}
				else if(File.Exists(RPath + path + ".NETRes"))
				{
					ResFile			resTable;
					ResFileDir		resDir;
					ResLoad			resLoad;
					string			name;

					resTable	= new ResFile();

					resDir = resTable.GetDir(RPath + path + ".NETRes");
					foreach(ResFileDirEntry resEntry in resDir.Directory)
					{
						name = resEntry.Name.ToUpper();
						if(name.StartsWith("_") && name.EndsWith(".XML"))
						{
							resLoad = new ResLoad();
							prof.MarkupIn
							(
								 resLoad.LoadString(RPath + path + ".NETRes|" + name)
								,"Profile"
							);
						}
					}
				}

				company_list = new string[0];
				if(Info.GetString("CompanyIndex").Length > 0)
					company_list = Info.GetString("CompanyIndex").Split(',');

				string[] index_list = new string[0];
				string	 index_item  = Info.GetString("ProductIndex");
				
				if(index_item.Length > 0)
					index_list = index_item.Split(',');
 
				string[] class_list = new string[0];
				string	 class_item  = Info.GetString("ProductClass");
				
				if(class_item.Length > 0)
					class_list = class_item.Split(',');
				
				string[] type_list  = new string[0];
				string	 type_item  = Info.GetString("ProductType");
				
				if(type_item.Length > 0)
					type_list = type_item.Split(',');

				dtNow = DateTime.Today;

				// Record names are fetched once, so dropping records inside the loop leaves the
				// array being walked unchanged.
				string[] records = prof.ListRecord("");
				for(int count=records.Length,j=0; j<count; j++)
				{
					bool test = false;
					if(ListTest(company_list,prof.GetString(records[j] + ".Company")))
						if(ListTest(index_list,prof.GetString(records[j] + ".Index")))
							if(ListTest(class_list,prof.GetString(records[j] + ".Class")))
								if(ListTest(type_list,prof.GetString(records[j] + ".Type")))
								{
									test = true;
									dtOn  = prof.GetData(records[j] + ".DateOn");
									dtOff = prof.GetData(records[j] + ".DateOff");
									// DateOn must be a DateTime on or before today; a DateOff that
									// is not a DateTime sets no end, otherwise the record lapses
									// on that day.
									if(dtOn is DateTime && dtNow >= (DateTime)dtOn)
									{
										if(dtOff is DateTime && dtNow >= (DateTime)dtOff)
											test = false;
									}
									else
									{
										test = false;
									}

									if(prof.GetInt32(records[j] + ".State()." + state_code) == 0)
										test = false;

									int age_compare;
									// Mode 1 selects age_last, any other value age_nearest; the
									// age must lie within IssueMin..IssueMax inclusive, e.g. 45
									// with 18..60 passes, 61 fails.
									if(prof.GetInt32(records[j] + ".Age().Mode") == 1)
										age_compare = age_last;
									else
										age_compare = age_nearest;

									if(age_compare < prof.GetInt32(records[j] + ".Age().IssueMin")
									|| age_compare > prof.GetInt32(records[j] + ".Age().IssueMax")
									)
										test = false;
								}

					if(!test)
						prof.DropRecord(records[j]);
				}
			}

			return(prof);
		}
		/// <summary>
		/// Case-insensitive exact match against any item; an empty list applies no filter and
		/// returns true, e.g. {"A","B"} matches "b" but not "C".
		/// </summary>
		private bool ListTest(string[] list,string test)
		{
			bool val = false;
			int count = list.Length;

			if(count > 0)
			{
				for(int i=0; i<count; i++)
				{
					if(String.Compare(test,list[i],true) == 0)
					{
						val = true;
						break;
					}
				}
			}
			else
				val = true;

			return(val);
		}
	}
}
