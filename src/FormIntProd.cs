/*
 * Shows a dialog that builds a three-level tree from a list of IntProdItem entries: company nodes,
 * system nodes under them, and product leaves tagged with their index in the list. Company and
 * system nodes are created disabled and collapsed. The OK button is enabled only while a tree node
 * is selected. SelectIndex reads or sets the selection by list index, searching the tree
 * recursively. The init file is read when the form loads and written when it closes.
 */
using System;
using System.Collections; // ArrayList
using System.ComponentModel; // IContainer
using System.Drawing; // Point, Size, SystemColors
using System.Windows.Forms;

namespace Library
{
	/// <summary>
	/// Lets the user select a product, grouped by company and system.
	/// </summary>
	public class FormIntProd : Form
	{
		private string IName;

		// object to retain size and position
		public InitFile Init;

		private Sizer TheSizer; // object to resize form

		private float GrowRate; // growth rate

		private System.ComponentModel.IContainer components;

		// controls
		private CtrlTree TreeProduct;
		private System.Windows.Forms.Panel PanelPush;
		private System.Windows.Forms.Button PushCancel;
		private System.Windows.Forms.Button PushOK;

		// constructors
		public FormIntProd(float grow_rate, ArrayList int_list)
		{
			InitializeComponent();

			//	additional constructor code	
			AssemblyInfo TheAssemblyInfo = new AssemblyInfo();
			// The init file path is RPath plus a fixed name, so every instance of this dialog
			// shares one saved file.
			IName = TheAssemblyInfo.RPath + "FormIntProd.Init";
			Init = new InitFile();

			TheSizer = new Sizer(this);
			GrowRate = grow_rate;

			//	load list
			TreeProduct.Root.NodeClear();
			int int_count = int_list.Count;
			for (int int_index = 0; int_index < int_count; ++int_index)
			{
				IntProdItem TheIntProd = (IntProdItem)int_list[int_index];

				//	get company
				int find_company = TreeProduct.Root.NodeIndex(TheIntProd.name_company);
				CtrlTreeNode TheCompanyNode;
				if (find_company == -1)
				{
					TheCompanyNode = new CtrlTreeNode(TheIntProd.name_company);
					TheCompanyNode.FontSize = 16;
					TheCompanyNode.IsEnabled = false;
					TheCompanyNode.IsExpanded = false;
					TreeProduct.Root.NodeAdd(TheCompanyNode);
				}
				else
				{
					TheCompanyNode = TreeProduct.Root[find_company];
				}

				//	get system
				int find_system = TheCompanyNode.NodeIndex(TheIntProd.name_system);
				CtrlTreeNode TheSystemNode;
				if (find_system == -1)
				{
					TheSystemNode = new CtrlTreeNode(TheIntProd.name_system);
					TheSystemNode.FontSize = 14;
					TheSystemNode.IsEnabled = false;
					TheSystemNode.IsExpanded = false;
					TheCompanyNode.NodeAdd(TheSystemNode);
				}
				else
				{
					TheSystemNode = TheCompanyNode[find_system];
				}
					
				//	add product
				CtrlTreeNode TheProductNode = new CtrlTreeNode(TheIntProd.name_product, int_index);
				TheSystemNode.NodeAdd(TheProductNode);
			}

			// No node is selected after loading, so OK starts disabled.
			ResolveSelect();
		}

		//	public property (index into the product list or -1 for no selection)
		public int SelectIndex
		{
			get
			{
				int result = -1;
				CtrlTreeNode TheNode = TreeProduct.NodeSelected;
				// Only product nodes are given an int tag here, so selecting any other node reads
				// as -1.
				if (TheNode != null && TheNode.Tag != null && TheNode.Tag is int)
				{
					result = (int)TheNode.Tag;
				}
				return result;
			}
			set
			{
				// -1 clears the selection. Any other value with no matching product tag throws.
				if (value == -1)
				{
					TreeProduct.NodeSelected = null;
				}
				else if (!SelectItem(TreeProduct.Root, value))
				{
					throw new Exception("Node not found.");
				}
			}
		}

		//	events
		private void FormIntProd_Load(object sender, System.EventArgs e)
		{
			// Sizer scales the layout by the growth rate first. The saved state is then applied by
			// Init.FormLoad.
			TheSizer.Update(GrowRate);
			TheSizer.FormMin(GrowRate);
			Init.FileLoad(IName);
			Init.FormLoad(this);
		}

		private void FormIntProd_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// Form state is stored in Init before the file is written, so FileSave writes the
			// current values.
			Init.FormSave(this);
			Init.FileSave(IName);
		}

		//	events from CtrlTree
		private void TreeProduct_TreeNodeSelect(CtrlTreeNode n)
		{
			ResolveSelect();
		}

		//	private methods
		private void ResolveSelect()
		{
			if (TreeProduct.NodeSelected == null)
			{
				PushOK.Enabled = false;
			}
			else
			{
				PushOK.Enabled = true;
			}
		}

		/// <summary>
		/// Depth-first search: each node's own tag is checked before its children. The first match
		/// is viewed and selected, and true is returned so every enclosing loop stops. Each index
		/// is tagged once, so at most one node matches.
		/// </summary>
		private bool SelectItem(CtrlTreeBase b, int i)
		{
			bool result = false;
			int node_count = b.NodeCount;
			for (int node_index = 0; node_index < node_count; ++node_index)
			{
				CtrlTreeNode TheNode = b[node_index];

				//	select this node
				if ((TheNode.Tag != null) && (TheNode.Tag is int) &&
					((int)TheNode.Tag == i))
				{
					TheNode.View();
					TheNode.Select();
					result = true;
					break;
				}

				//	recurse
				if (SelectItem(TheNode, i))
				{
					result = true;
					break;
				}
			}
			return result;
		}

		//	Dispose
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.TreeProduct = new Library.CtrlTree();
			this.PanelPush = new System.Windows.Forms.Panel();
			this.PushCancel = new System.Windows.Forms.Button();
			this.PushOK = new System.Windows.Forms.Button();
			this.PanelPush.SuspendLayout();
			this.SuspendLayout();
			// 
			// TreeProduct
			// 
			this.TreeProduct.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.TreeProduct.ColorOfBack = System.Drawing.SystemColors.Window;
			this.TreeProduct.ColorOfLine = System.Drawing.SystemColors.GrayText;
			this.TreeProduct.HideSelect = false;
			this.TreeProduct.HotTracking = false;
			this.TreeProduct.ImageBackStretch = null;
			this.TreeProduct.ImageBackTile = null;
			this.TreeProduct.ImageForeStretch = null;
			this.TreeProduct.ImageForeTile = null;
			this.TreeProduct.Location = new System.Drawing.Point(4, 4);
			this.TreeProduct.Name = "TreeProduct";
			this.TreeProduct.NodeSelected = null;
			this.TreeProduct.NodeTracked = null;
			this.TreeProduct.ShowLines = false;
			this.TreeProduct.Size = new System.Drawing.Size(304, 208);
			this.TreeProduct.TabIndex = 0;
			this.TreeProduct.TabStop = false;
			this.TreeProduct.TipActive = false;
			this.TreeProduct.UseVisualStyleBackColor = false;
			this.TreeProduct.TreeNodeSelect += new Library.EventTreeNodeSelect(this.TreeProduct_TreeNodeSelect);
			// 
			// PanelPush
			// 
			this.PanelPush.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.PanelPush.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.PushCancel,
            this.PushOK});
			this.PanelPush.Location = new System.Drawing.Point(80, 220);
			this.PanelPush.Name = "PanelPush";
			this.PanelPush.Size = new System.Drawing.Size(156, 24);
			this.PanelPush.TabIndex = 1;
			// 
			// PushCancel
			// 
			this.PushCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.PushCancel.Location = new System.Drawing.Point(80, 0);
			this.PushCancel.Name = "PushCancel";
			this.PushCancel.Size = new System.Drawing.Size(75, 23);
			this.PushCancel.TabIndex = 1;
			this.PushCancel.Text = "Cancel";
			this.PushCancel.UseVisualStyleBackColor = true;
			// 
			// PushOK
			// 
			this.PushOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.PushOK.Location = new System.Drawing.Point(0, 0);
			this.PushOK.Name = "PushOK";
			this.PushOK.Size = new System.Drawing.Size(75, 23);
			this.PushOK.TabIndex = 0;
			this.PushOK.Text = "OK";
			this.PushOK.UseVisualStyleBackColor = true;
			// 
			// FormIntProd
			// 
			this.AcceptButton = this.PushOK;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.CancelButton = this.PushCancel;
			this.ClientSize = new System.Drawing.Size(312, 246);
			this.ControlBox = false;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.PanelPush,
            this.TreeProduct});
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(320, 240);
			this.Name = "FormIntProd";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Select a Product";
			this.Load += new System.EventHandler(this.FormIntProd_Load);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormIntProd_FormClosing);
			this.PanelPush.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

	}
}
