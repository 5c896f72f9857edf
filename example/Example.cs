using System;
using System.Collections;
using System.Globalization;
using System.Windows.Forms;
using Library;

namespace Example
{
	/// <summary>
	/// A caller of the library: lists the installed systems and the product records each keeps
	/// for one person, then lets the user pick one of them in FormIntProd.
	/// Arguments: STATE AGE_LAST AGE_NEAREST [GROW_RATE [FORM_TYPES]]
	/// </summary>
	public class Example
	{
		[STAThread]
		public static int Main(string[] args)
		{
			if(args.Length < 3)
			{
				Console.WriteLine("Usage: Example STATE AGE_LAST AGE_NEAREST [GROW_RATE [FORM_TYPES]]");
				return(1);
			}

			float		rate	= (args.Length > 3 ? float.Parse(args[3],CultureInfo.InvariantCulture) : 1);
			ArrayList	list	= new ArrayList();

			foreach(SysItem sysItem in Integrate.GetSystems(args.Length > 4 ? args[4] : string.Empty))
			{
				Console.WriteLine("System: " + sysItem.FormName + ", type " + sysItem.FormType + ", build " + sysItem.UpdateBuild + ", " + sysItem.EName);

				ProdProfile prof = sysItem.Profiles(args[0],int.Parse(args[1]),int.Parse(args[2]));
				foreach(string record in prof.ListRecord(""))
				{
					string company	= prof.GetString(record + ".Company");
					string index	= prof.GetString(record + ".Index");

					Console.WriteLine("  Product: " + record + ", company " + company + ", index " + index);
					list.Add(new IntProdItem(sysItem.RPath,string.Empty,string.Empty,sysItem.UpdateBuild,string.Empty
											,string.Empty,company,sysItem.FormName,record,index));
				}
			}

			FormIntProd form = new FormIntProd(rate,list);
			if(form.ShowDialog() == DialogResult.OK)
			{
				IntProdItem item = (IntProdItem)list[form.SelectIndex];
				Console.WriteLine("Chosen: " + item.name_company + ", " + item.name_system + ", " + item.name_product + ", index " + item.product_index);
			}
			else
			{
				Console.WriteLine("No product was chosen.");
			}
			return(0);
		}
	}
}
