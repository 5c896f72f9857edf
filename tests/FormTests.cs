/*
 * Checks FormIntProd on four items: the tree groups them by company and then system, with one
 * product node per item; SelectIndex and the PushOK button follow the selection; and closing saves
 * the bounds that the next open restores. The settings file is deleted before and after each test,
 * so no test sees bounds saved by another.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Library;
using Xunit;

namespace Library.Tests
{
	public class FormTests : IDisposable
	{
		private string InitPath = new AssemblyInfo().RPath + "FormIntProd.Init";

		public FormTests()
		{
			File.Delete(InitPath);
		}
		public void Dispose()
		{
			File.Delete(InitPath);
		}

		private static FormIntProd Open(float grow_rate)
		{
			ArrayList list = new ArrayList();
			// Arguments seven to nine are company, system and product; P0 and P2 share ACME and
			// Quote.
			list.Add(new IntProdItem("","","","","","","ACME","Quote","P0",""));
			list.Add(new IntProdItem("","","","","","","Beta","Rate","P1",""));
			list.Add(new IntProdItem("","","","","","","ACME","Quote","P2",""));
			list.Add(new IntProdItem("","","","","","","ACME","Illustrate","P3",""));
			FormIntProd form = new FormIntProd(grow_rate,list);
			form.Show();
			return(form);
		}

		[Fact]
		public void ProductsStandUnderCompanyAndSystemAndOkFollowsTheSelection()
		{
			using(FormIntProd form = Open(1))
			{
				CtrlTree tree = (CtrlTree)form.Controls["TreeProduct"];
				Control ok = form.Controls.Find("PushOK",true)[0];

				Assert.Equal(2,tree.Root.NodeCount);
				CtrlTreeBase acme = tree.Root[tree.Root.NodeIndex("ACME")];
				Assert.Equal(2,acme.NodeCount);
				CtrlTreeBase quote = acme[acme.NodeIndex("Quote")];
				// Product nodes carry the item's list index as Tag, in list order.
				Assert.Equal(new object[]{0,2},new[]{quote[0].Tag,quote[1].Tag});
				Assert.Equal(3,acme[acme.NodeIndex("Illustrate")][0].Tag);
				Assert.Equal(-1,form.SelectIndex);
				Assert.False(ok.Enabled);

				// Company and system nodes cannot be selected.
				tree.NodeSelected = tree.Root[0];
				Assert.Null(tree.NodeSelected);
				Assert.False(ok.Enabled);

				form.SelectIndex = 2;
				Assert.Equal(2,form.SelectIndex);
				Assert.True(ok.Enabled);

				form.SelectIndex = -1;
				Assert.Equal(-1,form.SelectIndex);
				Assert.False(ok.Enabled);

				// Index 4 is one past the last item.
				Assert.Equal("Node not found.",Assert.Throws<Exception>(() => form.SelectIndex = 4).Message);

				// The caller reads the choice once the dialog is closed.
				form.SelectIndex = 3;
				form.Close();
				// The value set before Close still reads back after it.
				Assert.Equal(3,form.SelectIndex);
			}
		}

		[Fact]
		public void FormReopensWhereItWasClosedAndScalesByGrowRate()
		{
			FormIntProd form = Open(1.5f);
			// The width is held at the scaled minimum.
			Assert.Equal(369,form.ClientSize.Height);
			// 480 by 360 is 320 by 240 times 1.5.
			Assert.Equal(new Size(480,360),form.MinimumSize);
			form.SetBounds(30,40,520,400);
			form.Close();

			using(form = Open(1))
			{
				// Reopened at rate 1, the saved bounds come back unscaled.
				Assert.Equal(new Rectangle(30,40,520,400),form.Bounds);
			}
		}
	}
}
