using System;
using System.Drawing;
using System.Windows.Forms;

namespace Library
{
	public delegate void EventTreeNodeSelect(CtrlTreeNode n);

	/// <summary>
	/// Tree control whose nodes are CtrlTreeNode; raises TreeNodeSelect whenever the selection
	/// changes, to none included.
	/// </summary>
	public class CtrlTree : TreeView
	{
		public event EventTreeNodeSelect TreeNodeSelect;

		public CtrlTreeBase	Root;

		// The selection as TreeNodeSelect last reported it; kept here since Mono's TreeView
		// forgets its SelectedNode once the closed dialog's handle is destroyed.
		private CtrlTreeNode	Selected;

		public Image		ImageBackStretch		{ get; set; }
		public Image		ImageBackTile			{ get; set; }
		public Image		ImageForeStretch		{ get; set; }
		public Image		ImageForeTile			{ get; set; }
		public CtrlTreeNode	NodeTracked				{ get; set; }
		public bool			UseVisualStyleBackColor	{ get; set; }

		public CtrlTree()
		{
			Root = new CtrlTreeBase(Nodes);
		}

		public Color ColorOfBack
		{
			get { return(BackColor); }
			set { BackColor = value; }
		}
		public Color ColorOfLine
		{
			get { return(LineColor); }
			set { LineColor = value; }
		}
		public bool HideSelect
		{
			get { return(HideSelection); }
			set { HideSelection = value; }
		}
		public bool TipActive
		{
			get { return(ShowNodeToolTips); }
			set { ShowNodeToolTips = value; }
		}
		public CtrlTreeNode NodeSelected
		{
			get
			{
				return(Selected);
			}
			set
			{
				SelectedNode = (value == null ? null : value.Node);
				SelectChanged();
			}
		}

		protected override void OnBeforeSelect(TreeViewCancelEventArgs e)
		{
			// A disabled node cannot be selected.
			if(e.Node != null && !((CtrlTreeNode)e.Node.Tag).IsEnabled)
				e.Cancel = true;
			base.OnBeforeSelect(e);
		}
		protected override void OnAfterSelect(TreeViewEventArgs e)
		{
			base.OnAfterSelect(e);
			SelectChanged();
		}
		private void SelectChanged()
		{
			CtrlTreeNode node = (SelectedNode == null ? null : (CtrlTreeNode)SelectedNode.Tag);
			if(node != Selected)
			{
				Selected = node;
				if(TreeNodeSelect != null)
					TreeNodeSelect(Selected);
			}
		}
	}

	/// <summary>
	/// The child nodes of the tree's top level or of one node.
	/// </summary>
	public class CtrlTreeBase
	{
		protected TreeNodeCollection	Nodes;

		internal CtrlTreeBase(TreeNodeCollection nodes)
		{
			Nodes = nodes;
		}

		public int NodeCount
		{
			get { return(Nodes.Count); }
		}
		public CtrlTreeNode this[int index]
		{
			get { return((CtrlTreeNode)Nodes[index].Tag); }
		}
		public int NodeIndex(string text)
		{
			for(int i=0; i<Nodes.Count; i++)
			{
				if(Nodes[i].Text == text)
					return(i);
			}
			return(-1);
		}
		public void NodeAdd(CtrlTreeNode node)
		{
			Nodes.Add(node.Node);
		}
		public void NodeClear()
		{
			Nodes.Clear();
		}
	}

	/// <summary>
	/// One node of a CtrlTree, shown by the TreeNode Node, whose Tag points back to it.
	/// </summary>
	public class CtrlTreeNode : CtrlTreeBase
	{
		internal TreeNode	Node;
		public object	Tag;

		private bool	Enabled = true;

		public CtrlTreeNode(string text) : this(text,null)
		{
		}
		public CtrlTreeNode(string text,object tag) : this(new TreeNode(text),tag)
		{
		}
		private CtrlTreeNode(TreeNode node,object tag) : base(node.Nodes)
		{
			Node		= node;
			Node.Tag	= this;
			Tag			= tag;
		}

		public float FontSize
		{
			get { return(Node.NodeFont == null ? 0 : Node.NodeFont.Size); }
			set { Node.NodeFont = new Font(Control.DefaultFont.FontFamily,value); }
		}
		/// <summary>
		/// A disabled node is shown greyed and cannot be selected.
		/// </summary>
		public bool IsEnabled
		{
			get { return(Enabled); }
			set
			{
				Enabled			= value;
				Node.ForeColor	= (value ? Color.Empty : SystemColors.GrayText);
			}
		}
		public bool IsExpanded
		{
			get { return(Node.IsExpanded); }
			set
			{
				if(value)
					Node.Expand();
				else
					Node.Collapse();
			}
		}
		/// <summary>
		/// Expands the node's parents and scrolls it into view.
		/// </summary>
		public void View()
		{
			Node.EnsureVisible();
		}
		public void Select()
		{
			((CtrlTree)Node.TreeView).NodeSelected = this;
		}
	}
}
