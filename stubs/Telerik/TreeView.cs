// Stands in for Telerik UI for WinForms (Telerik.WinControls.UI): the tree view and its nodes, on the
// Windows Forms TreeView. Each RadTreeNode is shown by a TreeNode; selection, mouse, context menu and
// formatting events are raised from the TreeView's own.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    public enum CheckType { None, CheckBox }

    /// <summary>A scroll bar of a control; its value is kept, and read from and written to the control where it can.</summary>
    public class RadScrollBarElement : RadElement
    {
        private readonly Func<int> getValue;
        private readonly Action<int> setValue;
        private int value;

        internal RadScrollBarElement(Func<int> getValue, Action<int> setValue)
        {
            this.getValue = getValue;
            this.setValue = setValue;
        }

        public int Value
        {
            get { return getValue != null ? getValue() : value; }
            set
            {
                this.value = value;
                setValue?.Invoke(value);
            }
        }
    }

    /// <summary>A node: text, name, tag, value, child nodes, image and check state; shown by a TreeNode once in a tree.</summary>
    public class RadTreeNode
    {
        private string text = string.Empty;
        private string name = string.Empty;
        private string toolTipText = string.Empty;
        private bool isChecked;
        private bool expanded;
        private Image image;
        private int imageIndex = -1;
        private Color foreColor = Color.Empty;
        private Color backColor = Color.Empty;
        private Font font;
        private RadTreeView treeView;

        public RadTreeNode()
        {
            Nodes = new RadTreeNodeCollection(this, null);
        }

        public RadTreeNode(string text)
            : this()
        {
            this.text = text ?? string.Empty;
        }

        internal TreeNode Peer { get; private set; }

        public RadTreeNodeCollection Nodes { get; }

        public RadTreeNode Parent { get; internal set; }

        public RadTreeView TreeView
        {
            get { return Parent != null ? Parent.TreeView : treeView; }
            internal set { treeView = value; }
        }

        internal RadTreeNodeCollection OwnerCollection => Parent != null ? Parent.Nodes : treeView?.Nodes;

        public string Text
        {
            get { return text; }
            set
            {
                text = value ?? string.Empty;
                TreeView?.FormatNode(this);
            }
        }

        public string Name
        {
            get { return name; }
            set
            {
                name = value ?? string.Empty;
                if (Peer != null)
                {
                    Peer.Name = name;
                }
            }
        }

        public object Tag { get; set; }

        /// <summary>The node's value; the node shows it as its text when it has no text.</summary>
        public object Value { get; set; }

        public bool AllowDrop { get; set; } = true;

        public CheckType CheckType { get; set; } = CheckType.CheckBox;

        public string ToolTipText
        {
            get { return toolTipText; }
            set
            {
                toolTipText = value ?? string.Empty;
                if (Peer != null)
                {
                    Peer.ToolTipText = toolTipText;
                }
            }
        }

        public bool Checked
        {
            get { return isChecked; }
            set
            {
                isChecked = value;
                if (Peer != null && Peer.Checked != value)
                {
                    Peer.Checked = value;
                }
            }
        }

        public Telerik.WinControls.Enumerations.ToggleState CheckState
        {
            get { return Checked ? Telerik.WinControls.Enumerations.ToggleState.On : Telerik.WinControls.Enumerations.ToggleState.Off; }
            set { Checked = value == Telerik.WinControls.Enumerations.ToggleState.On; }
        }

        internal bool Expanded
        {
            get { return expanded; }
            set
            {
                expanded = value;
                if (Peer != null)
                {
                    if (value)
                    {
                        Peer.Expand();
                    }
                    else
                    {
                        Peer.Collapse();
                    }
                }
            }
        }

        public bool Selected
        {
            get { return TreeView != null && TreeView.SelectedNodes.Contains(this); }
            set
            {
                RadTreeView tree = TreeView;
                if (tree == null)
                {
                    return;
                }
                if (value)
                {
                    tree.SelectedNode = this;
                }
                else
                {
                    tree.SelectedNodes.Remove(this);
                }
            }
        }

        public Image Image
        {
            get { return image; }
            set
            {
                image = value;
                TreeView?.ApplyImage(this);
            }
        }

        public int ImageIndex
        {
            get { return imageIndex; }
            set
            {
                imageIndex = value;
                TreeView?.ApplyImage(this);
            }
        }

        public Color ForeColor
        {
            get { return foreColor; }
            set
            {
                foreColor = value;
                if (Peer != null)
                {
                    Peer.ForeColor = value;
                }
            }
        }

        public Color BackColor
        {
            get { return backColor; }
            set
            {
                backColor = value;
                if (Peer != null)
                {
                    Peer.BackColor = value;
                }
            }
        }

        public Font Font
        {
            get { return font; }
            set
            {
                font = value;
                if (Peer != null)
                {
                    Peer.NodeFont = value;
                }
            }
        }

        public int Level => Parent == null ? 0 : Parent.Level + 1;

        public int Index
        {
            get
            {
                RadTreeNodeCollection owner = OwnerCollection;
                return owner == null ? -1 : owner.IndexOf(this);
            }
        }

        public RadTreeNode NextNode
        {
            get
            {
                RadTreeNodeCollection owner = OwnerCollection;
                int index = Index;
                return owner != null && index >= 0 && index + 1 < owner.Count ? owner[index + 1] : null;
            }
        }

        public RadTreeNode RootNode
        {
            get
            {
                RadTreeNode node = this;
                while (node.Parent != null)
                {
                    node = node.Parent;
                }
                return node;
            }
        }

        public void Expand()
        {
            Expanded = true;
        }

        public void EnsureVisible()
        {
            for (RadTreeNode p = Parent; p != null; p = p.Parent)
            {
                p.Expanded = true;
            }
            Peer?.EnsureVisible();
        }

        public void Remove()
        {
            OwnerCollection?.Remove(this);
        }

        internal string ShownText => text.Length > 0 || Value == null ? text : Convert.ToString(Value);

        /// <summary>Creates the TreeNode that shows this node and its children, and puts it into the given list.</summary>
        internal void Attach(TreeNodeCollection peers, int index, RadTreeView tree)
        {
            Peer = new TreeNode(ShownText);
            Peer.Tag = this;
            Peer.Name = name;
            Peer.ToolTipText = toolTipText;
            Peer.Checked = isChecked;
            if (!foreColor.IsEmpty)
            {
                Peer.ForeColor = foreColor;
            }
            if (!backColor.IsEmpty)
            {
                Peer.BackColor = backColor;
            }
            if (font != null)
            {
                Peer.NodeFont = font;
            }
            peers.Insert(Math.Min(index, peers.Count), Peer);
            for (int i = 0; i < Nodes.Count; i++)
            {
                Nodes[i].Attach(Peer.Nodes, i, tree);
            }
            tree.ApplyImage(this);
            tree.FormatNode(this);
            if (expanded)
            {
                Peer.Expand();
            }
        }

        internal void Detach()
        {
            if (Peer != null)
            {
                Peer.Remove();
                Peer = null;
            }
            foreach (RadTreeNode child in Nodes)
            {
                child.ForgetPeer();
            }
        }

        private void ForgetPeer()
        {
            Peer = null;
            foreach (RadTreeNode child in Nodes)
            {
                child.ForgetPeer();
            }
        }

        internal void SetCheckedFromPeer(bool value)
        {
            isChecked = value;
        }

        internal void SetExpandedFromPeer(bool value)
        {
            expanded = value;
        }

        internal IEnumerable<RadTreeNode> SelfAndDescendants()
        {
            yield return this;
            foreach (RadTreeNode child in Nodes)
            {
                foreach (RadTreeNode node in child.SelfAndDescendants())
                {
                    yield return node;
                }
            }
        }

        public override string ToString()
        {
            return ShownText;
        }
    }

    /// <summary>The child nodes of a node, or the root nodes of a tree.</summary>
    public class RadTreeNodeCollection : Collection<RadTreeNode>
    {
        private readonly RadTreeNode owner;
        private readonly RadTreeView tree;

        internal RadTreeNodeCollection(RadTreeNode owner, RadTreeView tree)
        {
            this.owner = owner;
            this.tree = tree;
        }

        private RadTreeView Tree => tree ?? owner?.TreeView;

        private TreeNodeCollection Peers => tree != null ? tree.TreeViewControl.Nodes : owner?.Peer?.Nodes;

        public RadTreeNode this[string name]
        {
            get
            {
                foreach (RadTreeNode node in this)
                {
                    if (node.Name == name)
                    {
                        return node;
                    }
                }
                return null;
            }
        }

        public RadTreeNode Add(string text)
        {
            RadTreeNode node = new RadTreeNode(text);
            Add(node);
            return node;
        }

        public void AddRange(params RadTreeNode[] nodes)
        {
            foreach (RadTreeNode node in nodes)
            {
                Add(node);
            }
        }

        protected override void InsertItem(int index, RadTreeNode item)
        {
            item.OwnerCollection?.Remove(item);
            base.InsertItem(index, item);
            item.Parent = owner;
            item.TreeView = tree;
            RadTreeView view = Tree;
            TreeNodeCollection peers = Peers;
            if (view != null && peers != null)
            {
                item.Attach(peers, index, view);
            }
        }

        protected override void RemoveItem(int index)
        {
            RadTreeNode item = this[index];
            Tree?.OnNodeRemoving(item);
            base.RemoveItem(index);
            item.Detach();
            item.Parent = null;
            item.TreeView = null;
        }

        protected override void ClearItems()
        {
            RadTreeView view = Tree;
            foreach (RadTreeNode item in this)
            {
                view?.OnNodeRemoving(item);
                item.Detach();
                item.Parent = null;
                item.TreeView = null;
            }
            base.ClearItems();
            if (tree != null)
            {
                tree.TreeViewControl.Nodes.Clear();
            }
        }

        protected override void SetItem(int index, RadTreeNode item)
        {
            RemoveItem(index);
            InsertItem(index, item);
        }
    }

    /// <summary>The selected nodes of a tree; clearing it clears the selection.</summary>
    public class SelectedTreeNodeCollection : Collection<RadTreeNode>
    {
        private readonly RadTreeView tree;

        internal SelectedTreeNodeCollection(RadTreeView tree)
        {
            this.tree = tree;
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            tree.OnSelectionCleared();
        }

        protected override void RemoveItem(int index)
        {
            RadTreeNode node = this[index];
            base.RemoveItem(index);
            if (tree.SelectedNode == node)
            {
                tree.OnSelectionCleared();
            }
        }

        internal void Set(RadTreeNode node)
        {
            Items.Clear();
            if (node != null)
            {
                Items.Add(node);
            }
        }
    }

    /// <summary>The checked nodes of a tree, read when asked.</summary>
    public class CheckedTreeNodeCollection : ReadOnlyCollection<RadTreeNode>
    {
        internal CheckedTreeNodeCollection(IList<RadTreeNode> nodes)
            : base(nodes)
        {
        }
    }

    public class RadTreeViewEventArgs : EventArgs
    {
        public RadTreeViewEventArgs(RadTreeNode node)
        {
            Node = node;
        }

        public RadTreeNode Node { get; }

        public RadTreeView TreeView => Node?.TreeView;
    }

    public class RadTreeViewCancelEventArgs : CancelEventArgs
    {
        public RadTreeViewCancelEventArgs(RadTreeNode node)
        {
            Node = node;
        }

        public RadTreeNode Node { get; }

        public RadTreeView TreeView => Node?.TreeView;
    }

    public delegate void RadTreeViewCancelEventHandler(object sender, RadTreeViewCancelEventArgs e);

    public class RadTreeViewMouseEventArgs : MouseEventArgs
    {
        public RadTreeViewMouseEventArgs(RadTreeNode node, RadTreeView treeView, MouseEventArgs e)
            : base(e.Button, e.Clicks, e.X, e.Y, e.Delta)
        {
            Node = node;
            TreeView = treeView;
        }

        public RadTreeNode Node { get; }

        public RadTreeView TreeView { get; }
    }

    public delegate void RadTreeViewMouseEventHandler(object sender, RadTreeViewMouseEventArgs e);

    /// <summary>The look of one node while it is formatted: its content element holds the text it shows.</summary>
    public class TreeNodeElement : LightVisualElement
    {
        internal TreeNodeElement(RadTreeNode node)
        {
            ContentElement = new TreeNodeContentElement();
            ContentElement.Text = node.ShownText;
            Children.Add(ContentElement);
        }

        public TreeNodeContentElement ContentElement { get; }
    }

    public class TreeNodeContentElement : LightVisualElement
    {
    }

    public class TreeNodeFormattingEventArgs : EventArgs
    {
        public TreeNodeFormattingEventArgs(TreeNodeElement nodeElement, RadTreeNode node)
        {
            NodeElement = nodeElement;
            Node = node;
        }

        public TreeNodeElement NodeElement { get; }

        public RadTreeNode Node { get; }
    }

    public delegate void TreeNodeFormattingEventHandler(object sender, TreeNodeFormattingEventArgs e);

    public class TreeViewContextMenuOpeningEventArgs : CancelEventArgs
    {
        public TreeViewContextMenuOpeningEventArgs(RadTreeNode node, RadDropDownMenu menu)
        {
            Node = node;
            Menu = menu;
        }

        public RadTreeNode Node { get; }

        internal RadDropDownMenu Menu { get; }
    }

    public delegate void TreeViewContextMenuOpeningEventHandler(object sender, TreeViewContextMenuOpeningEventArgs e);

    /// <summary>A tree view on a Windows Forms TreeView.</summary>
    public class RadTreeView : RadControl
    {
        public delegate void RadTreeViewEventHandler(object sender, RadTreeViewEventArgs e);

        private readonly ImageList images = new ImageList();
        private readonly Dictionary<Image, int> imageIndexes = new Dictionary<Image, int>();
        private ImageList imageList;
        private bool clearingSelection;
        private RadTreeNode selectedWithoutWindow;
        private TreeNodeFormattingEventHandler nodeFormatting;

        public RadTreeView()
        {
            TreeViewControl = new FocusTreeView();
            TreeViewControl.Dock = DockStyle.Fill;
            TreeViewControl.HideSelection = false;
            TreeViewControl.ShowNodeToolTips = true;
            Nodes = new RadTreeNodeCollection(null, this);
            SelectedNodes = new SelectedTreeNodeCollection(this);
            HScrollBar = new RadScrollBarElement(null, null);
            images.ColorDepth = ColorDepth.Depth32Bit;
            TreeViewControl.BeforeSelect += OnBeforeSelect;
            TreeViewControl.AfterSelect += OnAfterSelect;
            TreeViewControl.AfterCheck += (s, e) => (e.Node.Tag as RadTreeNode)?.SetCheckedFromPeer(e.Node.Checked);
            TreeViewControl.AfterExpand += (s, e) => (e.Node.Tag as RadTreeNode)?.SetExpandedFromPeer(true);
            TreeViewControl.AfterCollapse += (s, e) => (e.Node.Tag as RadTreeNode)?.SetExpandedFromPeer(false);
            TreeViewControl.MouseDown += OnTreeMouseDown;
            TreeViewControl.MouseUp += OnTreeMouseUp;
            TreeViewControl.MouseClick += (s, e) => OnMouseClick(e);
            TreeViewControl.MouseDoubleClick += (s, e) => OnMouseDoubleClick(e);
            TreeViewControl.MouseMove += (s, e) => OnMouseMove(e);
            TreeViewControl.KeyDown += (s, e) => OnKeyDown(e);
            TreeViewControl.DragEnter += (s, e) => OnDragEnter(e);
            TreeViewControl.DragOver += (s, e) => OnDragOver(e);
            TreeViewControl.DragDrop += (s, e) => OnDragDrop(e);
            TreeViewControl.DragLeave += (s, e) => OnDragLeave(e);
            Controls.Add(TreeViewControl);
        }

        internal TreeView TreeViewControl { get; }

        public RadTreeNodeCollection Nodes { get; }

        public SelectedTreeNodeCollection SelectedNodes { get; }

        public CheckedTreeNodeCollection CheckedNodes
        {
            get
            {
                List<RadTreeNode> list = new List<RadTreeNode>();
                foreach (RadTreeNode root in Nodes)
                {
                    foreach (RadTreeNode node in root.SelfAndDescendants())
                    {
                        if (node.Checked)
                        {
                            list.Add(node);
                        }
                    }
                }
                return new CheckedTreeNodeCollection(list);
            }
        }

        public RadScrollBarElement HScrollBar { get; }

        public RadTreeNode SelectedNode
        {
            get { return SelectedNodes.Count > 0 ? SelectedNodes[SelectedNodes.Count - 1] : null; }
            set
            {
                if (value == null)
                {
                    SelectedNodes.Clear();
                    return;
                }
                if (value.Peer != null && !TreeViewControl.IsHandleCreated)
                {
                    // A tree without its window raises no selection events (they come when the window is made): raise them here, once.
                    if (value == SelectedNode)
                    {
                        return;
                    }
                    RadTreeViewCancelEventArgs args = new RadTreeViewCancelEventArgs(value);
                    SelectedNodeChanging?.Invoke(this, args);
                    if (args.Cancel)
                    {
                        return;
                    }
                    selectedWithoutWindow = value;
                    TreeViewControl.SelectedNode = value.Peer;
                    SelectedNodes.Set(value);
                    SelectedNodeChanged?.Invoke(this, new RadTreeViewEventArgs(value));
                }
                else if (value.Peer != null)
                {
                    TreeViewControl.SelectedNode = value.Peer;
                }
            }
        }

        public bool CheckBoxes
        {
            get { return TreeViewControl.CheckBoxes; }
            set { TreeViewControl.CheckBoxes = value; }
        }

        public bool FullRowSelect
        {
            get { return TreeViewControl.FullRowSelect; }
            set { TreeViewControl.FullRowSelect = value; }
        }

        public bool ShowRootLines
        {
            get { return TreeViewControl.ShowRootLines; }
            set { TreeViewControl.ShowRootLines = value; }
        }

        public bool ShowExpandCollapse
        {
            get { return TreeViewControl.ShowPlusMinus; }
            set { TreeViewControl.ShowPlusMinus = value; }
        }

        public int SpacingBetweenNodes
        {
            get { return TreeViewControl.ItemHeight - TreeViewControl.Font.Height - 3; }
            set { TreeViewControl.ItemHeight = Math.Max(1, TreeViewControl.Font.Height + 3 + value); }
        }

        public ImageList ImageList
        {
            get { return imageList; }
            set
            {
                imageList = value;
                imageIndexes.Clear();
                images.Images.Clear();
                foreach (RadTreeNode root in Nodes)
                {
                    foreach (RadTreeNode node in root.SelfAndDescendants())
                    {
                        ApplyImage(node);
                    }
                }
            }
        }

        public bool AllowDefaultContextMenu { get; set; } = true;

        public bool AllowAddNewInContextMenu { get; set; }

        public bool AllowAdd { get; set; }

        public bool AllowEdit { get; set; }

        public bool AllowRemove { get; set; }

        public RadContextMenu RadContextMenu { get; set; }

        public override bool AllowDrop
        {
            get { return TreeViewControl.AllowDrop; }
            set
            {
                base.AllowDrop = value;
                TreeViewControl.AllowDrop = value;
            }
        }

        public override Color BackColor
        {
            get { return base.BackColor; }
            set
            {
                base.BackColor = value;
                TreeViewControl.BackColor = value;
            }
        }

        public event RadTreeViewCancelEventHandler SelectedNodeChanging;

        public event RadTreeViewEventHandler SelectedNodeChanged;

        public event RadTreeViewMouseEventHandler NodeMouseDown;

        public event TreeViewContextMenuOpeningEventHandler ContextMenuOpening;

        /// <summary>Raised for each node as it is shown; what the handler puts into NodeElement.ContentElement is shown.</summary>
        public event TreeNodeFormattingEventHandler NodeFormatting
        {
            add
            {
                nodeFormatting += value;
                FormatAll();
            }
            remove
            {
                nodeFormatting -= value;
                FormatAll();
            }
        }

        public RadTreeNode Find(string text)
        {
            foreach (RadTreeNode root in Nodes)
            {
                foreach (RadTreeNode node in root.SelfAndDescendants())
                {
                    if (node.Text == text)
                    {
                        return node;
                    }
                }
            }
            return null;
        }

        public void ExpandAll()
        {
            foreach (RadTreeNode root in Nodes)
            {
                foreach (RadTreeNode node in root.SelfAndDescendants())
                {
                    node.Expanded = true;
                }
            }
        }

        public void ClearSelection()
        {
            SelectedNodes.Clear();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            if (!TreeViewControl.Focused)
            {
                TreeViewControl.Focus();
            }
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            TreeViewControl.Font = Font;
        }

        /// <summary>Controls put into the tree view show over the tree.</summary>
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control != TreeViewControl)
            {
                e.Control.BringToFront();
            }
        }

        protected override void OnForeColorChanged(EventArgs e)
        {
            base.OnForeColorChanged(e);
            TreeViewControl.ForeColor = ForeColor;
        }

        internal void FormatNode(RadTreeNode node)
        {
            if (node.Peer == null)
            {
                return;
            }
            TreeNodeElement element = new TreeNodeElement(node);
            element.tree = ElementTree;
            nodeFormatting?.Invoke(this, new TreeNodeFormattingEventArgs(element, node));
            string shown = element.ContentElement.DisplayText;
            if (node.Peer.Text != shown)
            {
                node.Peer.Text = shown;
            }
            if (element.ContentElement.HasLocalValue(RadElement.ForeColorProperty))
            {
                node.Peer.ForeColor = element.ContentElement.ForeColor;
            }
            else if (element.HasLocalValue(RadElement.ForeColorProperty))
            {
                node.Peer.ForeColor = element.ForeColor;
            }
            else
            {
                node.Peer.ForeColor = node.ForeColor;
            }
        }

        private void FormatAll()
        {
            foreach (RadTreeNode root in Nodes)
            {
                foreach (RadTreeNode node in root.SelfAndDescendants())
                {
                    FormatNode(node);
                }
            }
        }

        /// <summary>Shows the node's image: its own Image, or ImageIndex in the tree's ImageList.</summary>
        internal void ApplyImage(RadTreeNode node)
        {
            if (node.Peer == null)
            {
                return;
            }
            Image image = node.Image;
            if (image == null && imageList != null && node.ImageIndex >= 0 && node.ImageIndex < imageList.Images.Count)
            {
                image = imageList.Images[node.ImageIndex];
            }
            if (image == null)
            {
                if (TreeViewControl.ImageList != null)
                {
                    node.Peer.ImageIndex = node.Peer.SelectedImageIndex = BlankImageIndex();
                }
                return;
            }
            if (TreeViewControl.ImageList == null)
            {
                images.ImageSize = new Size(Math.Min(256, image.Width), Math.Min(256, image.Height));
                TreeViewControl.ImageList = images;
                TreeViewControl.ImageIndex = TreeViewControl.SelectedImageIndex = BlankImageIndex();
            }
            int index;
            if (!imageIndexes.TryGetValue(image, out index))
            {
                index = images.Images.Count;
                images.Images.Add(image);
                imageIndexes[image] = index;
            }
            node.Peer.ImageIndex = node.Peer.SelectedImageIndex = index;
        }

        private int BlankImageIndex()
        {
            Image blank = null;
            foreach (KeyValuePair<Image, int> pair in imageIndexes)
            {
                if (pair.Key.Tag as string == "blank")
                {
                    blank = pair.Key;
                }
            }
            if (blank == null)
            {
                blank = new Bitmap(Math.Max(1, images.ImageSize.Width), Math.Max(1, images.ImageSize.Height));
                blank.Tag = "blank";
                imageIndexes[blank] = images.Images.Count;
                images.Images.Add(blank);
            }
            return imageIndexes[blank];
        }

        internal void OnNodeRemoving(RadTreeNode node)
        {
            foreach (RadTreeNode removed in node.SelfAndDescendants())
            {
                if (SelectedNodes.Contains(removed))
                {
                    SelectedNodes.Remove(removed);
                }
            }
        }

        internal void OnSelectionCleared()
        {
            if (clearingSelection)
            {
                return;
            }
            clearingSelection = true;
            TreeViewControl.SelectedNode = null;
            SelectedNodes.Set(null);
            clearingSelection = false;
        }

        /// <summary>The Windows Forms tree selects its first node when it gets the focus with none selected; Telerik's does not.</summary>
        private sealed class FocusTreeView : TreeView
        {
            internal bool Focusing;

            protected override void OnGotFocus(EventArgs e)
            {
                Focusing = true;
                try
                {
                    base.OnGotFocus(e);
                }
                finally
                {
                    Focusing = false;
                }
            }
        }

        private void OnBeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            // No node is chosen as the tree takes the focus, nor again as the mouse button comes up: it was chosen as the button
            // went down on it (OnTreeMouseDown).
            if (((FocusTreeView)TreeViewControl).Focusing || e.Action == TreeViewAction.ByMouse)
            {
                e.Cancel = true;
                return;
            }
            RadTreeNode node = e.Node?.Tag as RadTreeNode;
            if (node != null && node == selectedWithoutWindow)
            {
                return;
            }
            RadTreeViewCancelEventArgs args = new RadTreeViewCancelEventArgs(node);
            SelectedNodeChanging?.Invoke(this, args);
            e.Cancel = args.Cancel;
        }

        private void OnAfterSelect(object sender, TreeViewEventArgs e)
        {
            RadTreeNode node = e.Node?.Tag as RadTreeNode;
            if (node != null && node == selectedWithoutWindow)
            {
                selectedWithoutWindow = null;
                return;
            }
            SelectedNodes.Set(node);
            SelectedNodeChanged?.Invoke(this, new RadTreeViewEventArgs(node));
        }

        private RadTreeNode NodeAt(Point location)
        {
            TreeNode peer = TreeViewControl.GetNodeAt(location);
            return peer?.Tag as RadTreeNode;
        }

        private void OnTreeMouseDown(object sender, MouseEventArgs e)
        {
            RadTreeNode node = NodeAt(e.Location);
            // A node is chosen as the button goes down on it, so that a drag that starts there carries it; its expander only expands it.
            if (node != null && (e.Button == MouseButtons.Right || e.Button == MouseButtons.Left)
                && TreeViewControl.HitTest(e.Location).Location != TreeViewHitTestLocations.PlusMinus)
            {
                SelectedNode = node;
            }
            OnMouseDown(e);
            if (node != null)
            {
                NodeMouseDown?.Invoke(this, new RadTreeViewMouseEventArgs(node, this, e));
            }
        }

        private void OnTreeMouseUp(object sender, MouseEventArgs e)
        {
            OnMouseUp(e);
            RadTreeNode node = NodeAt(e.Location);
            if (e.Button != MouseButtons.Right)
            {
                return;
            }
            TreeViewContextMenuOpeningEventArgs args = new TreeViewContextMenuOpeningEventArgs(node, RadContextMenu?.DropDown);
            ContextMenuOpening?.Invoke(this, args);
            if (!args.Cancel && args.Menu != null)
            {
                args.Menu.Show(TreeViewControl, e.Location);
            }
        }
    }
}
