/*
 * Tests Integrate.GetSystems, the SysItem filters and SysItem.Profiles against real keys under
 * HKEY_LOCAL_MACHINE, so running them needs rights to write there. Each test gets a temporary
 * folder named by a fresh GUID, which is also its system's key under WorkReg.KEY_ROOT, so installs
 * from other tests or the machine do not mix; Dispose removes both.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Resources;
using Library;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Library.Tests
{
	public class SystemTests : IDisposable
	{
		private string Folder = Path.Combine(Path.GetTempPath(),Guid.NewGuid().ToString("N"));
		/// <summary>
		/// Builds and the lookup of item a compare EName against this form.
		/// </summary>
		private string Exe;		// the executable's path, written with backslashes as on Windows

		public SystemTests()
		{
			Directory.CreateDirectory(Folder);
			File.WriteAllText(Path.Combine(Folder,"Run.exe"),string.Empty);
			Exe = Path.Combine(Folder,"Run.exe").Replace('/','\\');
		}
		public void Dispose()
		{
			Directory.Delete(Folder,true);
			// With false, a missing key is not an error, as when a test installed nothing.
			Registry.LocalMachine.DeleteSubKeyTree(WorkReg.KEY_ROOT + "\\" + Path.GetFileName(Folder),false);
		}

		/// <summary>
		/// Registers one update build of this test's system, named by the folder.
		/// </summary>
		private void Install(string build,string runtime,string exe,string form_type)
		{
			using(RegistryKey key = Registry.LocalMachine.CreateSubKey(WorkReg.KEY_ROOT + "\\" + Path.GetFileName(Folder) + "\\" + build + "\\Install"))
			{
				key.SetValue(string.Empty,exe);
				key.SetValue("Runtime",runtime);
				key.SetValue("FormName","Test");
				key.SetValue("FormType",form_type);
				key.SetValue("Profiles","Prof");
			}
		}

		private string[] Builds(ArrayList list)
		{
			// Only this test's installs are kept, sorted so the order GetSystems returns does not
			// matter.
			return(list.Cast<SysItem>().Where(s => s.EName.StartsWith(Folder.Replace('/','\\'))).Select(s => s.UpdateBuild).OrderBy(s => s).ToArray());
		}

		[Fact]
		public void GetSystemsListsInstallsOfRuntime35WithAnExecutable()
		{
			Install("7.1","3.5",Exe,"T1");
			Install("7.2","1.1",Exe,"T1");
			Install("7.3","3.5",Exe.Replace("Run.exe","Gone.exe"),"T1");
			Install("8.0","3.5",Exe,"T2");

			// 7.2 is dropped for its runtime, 7.3 because Gone.exe does not exist.
			Assert.Equal(new[]{"7.1","8.0"},Builds(Integrate.GetSystems()));
			// The type filter is a comma list matched ignoring case, so 8.0 of type T2 drops out.
			Assert.Equal(new[]{"7.1"},Builds(Integrate.GetSystems("X,t1")));

			SysItem a = Integrate.GetSystems().Cast<SysItem>().Single(s => s.EName == Exe && s.FormType == "T1");
			// Removing the seven characters of Run.exe leaves the folder with its trailing
			// backslash.
			Assert.Equal(Exe.Substring(0,Exe.Length-7),a.RPath);
			Assert.Equal("Test",a.FormName);
			Assert.Equal("7.1",a.UpdateBuild);
			Assert.Equal("Prof",a.Info.GetString("profiles"));
		}

		[Fact]
		public void IsTypeAndIsBuildMatchIgnoringCaseWithoutTrimming()
		{
			SysItem item = new SysItem(Exe,"Test","T1","7.1",new Packet());

			Assert.True(item.IsType(new[]{"X","t1"}));
			// An empty list accepts any type; the padded name below fails since no trimming is
			// done.
			Assert.True(item.IsType(new string[0]));
			Assert.False(item.IsType(new[]{"X"," T1"}));
			Assert.True(item.IsBuild(new[]{"7.1"}));
			Assert.False(item.IsBuild(new[]{"7.2"}));
		}

		/// <summary>
		/// Builds one record element; read by ProdProfile its values get names such as
		/// Last.Age().IssueMin, and yyyy-MM-dd text becomes a DateTime.
		/// </summary>
		private static string Record(string name,string index,string state,int mode,int min,int max,string on,string off)
		{
			return("<" + name + "><Company>ACME</Company><Index>" + index + "</Index><DateOn>" + on + "</DateOn><DateOff>" + off + "</DateOff>"
				+ "<State><" + state + ">1</" + state + "></State><Age><Mode>" + mode + "</Mode><IssueMin>" + min + "</IssueMin><IssueMax>" + max + "</IssueMax></Age></" + name + ">");
		}
		private string[] Kept(string profiles)
		{
			Packet info = new Packet();
			info["Profiles"] = profiles;
			// Only records with Index 1 or 2 pass, so OtherIndex is dropped.
			info["ProductIndex"] = "1,2";
			// Age last birthday 40, age nearest 41.
			return(new SysItem(Exe,"Test","T1","7.1",info).Profiles("CA",40,41).ListRecord(""));
		}

		[Fact]
		public void ProfilesKeepOnlyRecordsPassingEveryFilter()
		{
			File.WriteAllText(Path.Combine(Folder,"Prof.XML"),"<Profile>"
				+ Record("Last","1","CA",1,18,40,"2000-01-01","")
				+ Record("Nearest","2","CA",2,41,60,"2000-01-01","2999-01-01")
				+ Record("OtherState","1","NY",1,18,60,"2000-01-01","")
				+ Record("LastTooOld","1","CA",1,18,39,"2000-01-01","")
				+ Record("NearestTooYoung","1","CA",2,42,60,"2000-01-01","")
				+ Record("NotYet","1","CA",1,18,60,"2999-01-01","")
				+ Record("NoDateOn","1","CA",1,18,60,"","")
				+ Record("Ended","1","CA",1,18,60,"2000-01-01","2001-01-01")
				+ Record("OtherIndex","3","CA",1,18,60,"2000-01-01","")
				+ "</Profile>");
			// Mode 1 tests age last, 40: IssueMax 40 passes, 39 fails; mode 2 tests age nearest,
			// 41: IssueMin 41 passes, 42 fails. The rest fail on state, DateOn or DateOff.
			Assert.Equal(new[]{"Last","Nearest"},Kept("Prof"));

			// A .NETRes file is read where no .XML file stands, its "_*.XML" entries only.
			using(ResourceWriter writer = new ResourceWriter(Path.Combine(Folder,"Res.NETRes")))
			{
				writer.AddResource("_A.XML","<Profile>" + Record("Str","1","CA",1,18,60,"2000-01-01","") + "</Profile>");
				writer.AddResource("_b.xml",System.Text.Encoding.UTF8.GetBytes("<Profile>" + Record("Bytes","2","CA",1,18,60,"2000-01-01","") + "</Profile>"));
				writer.AddResource("C.XML","<Profile>" + Record("Skipped","1","CA",1,18,60,"2000-01-01","") + "</Profile>");
			}
			// Both underscore entries match despite case, and the byte entry is read as UTF-8
			// text.
			Assert.Equal(new[]{"Bytes","Str"},Kept("Res").OrderBy(n => n));
		}
	}
}
