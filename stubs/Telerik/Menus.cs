// Stands in for Telerik UI for WinForms (Telerik.WinControls.UI): menu items, combo menu items,
// separators, context menus and drop-down / split buttons, on Windows Forms ToolStrip items.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.Layouts;
using Telerik.WinControls.Primitives;

namespace Telerik.WinControls.UI
{
    /// <summary>An element that shows as a ToolStrip item in a menu.</summary>
    internal interface IToolStripItemElement
    {
        ToolStripItem ToolStripItem { get; }
    }

    /// <summary>The items of a menu or a drop-down button; each shows in the ToolStrip item list it is tied to.</summary>
    public class RadItemOwnerCollection : Collection<RadItem>
    {
        private readonly ToolStripItemCollection target;

        internal RadItemOwnerCollection(ToolStripItemCollection target)
        {
            this.target = target;
        }

        public void AddRange(params RadItem[] items)
        {
            foreach (RadItem item in items)
            {
                Add(item);
            }
        }

        protected override void InsertItem(int index, RadItem item)
        {
            base.InsertItem(index, item);
            IToolStripItemElement element = item as IToolStripItemElement;
            if (element != null)
            {
                target.Insert(Math.Min(index, target.Count), element.ToolStripItem);
            }
        }

        protected override void RemoveItem(int index)
        {
            IToolStripItemElement element = this[index] as IToolStripItemElement;
            base.RemoveItem(index);
            if (element != null)
            {
                target.Remove(element.ToolStripItem);
            }
        }

        protected override void SetItem(int index, RadItem item)
        {
            RemoveItem(index);
            InsertItem(index, item);
        }

        protected override void ClearItems()
        {
            foreach (RadItem item in this)
            {
                IToolStripItemElement element = item as IToolStripItemElement;
                if (element != null)
                {
                    target.Remove(element.ToolStripItem);
                }
            }
            base.ClearItems();
        }
    }

    /// <summary>A menu item on a ToolStripMenuItem: text, image, state and sub-items pass on to it; its click is raised here.</summary>
    public class RadMenuItem : RadItem, IToolStripItemElement
    {
        private readonly ToolStripMenuItem menuItem = new ToolStripMenuItem();
        private Image image;
        private int imageIndex = -1;

        public RadMenuItem()
        {
            Children.Add(new FillPrimitive());
            Children.Add(new BorderPrimitive());
            Children.Add(CreateLayout());
            Items = new RadItemOwnerCollection(menuItem.DropDownItems);
            menuItem.Click += (s, e) =>
            {
                if (menuItem.DropDownItems.Count == 0)
                {
                    PerformClick();
                }
            };
        }

        public RadMenuItem(string text)
            : this()
        {
            Text = text;
        }

        public RadMenuItem(string text, object tag)
            : this(text)
        {
            Tag = tag;
        }

        ToolStripItem IToolStripItemElement.ToolStripItem => menuItem;

        public RadItemOwnerCollection Items { get; }

        /// <summary>The item's layout: a panel of its check mark, image, text and description, and a panel of its shortcut and arrow.</summary>
        private static RadElement CreateLayout()
        {
            LightVisualElement layout = new LightVisualElement();
            LayoutPanel main = new LayoutPanel();
            LayoutPanel imageAndText = new LayoutPanel();
            LayoutPanel side = new LayoutPanel();
            for (int i = 0; i < 4; i++)
            {
                imageAndText.Children.Add(new LightVisualElement());
            }
            side.Children.Add(new LightVisualElement());
            main.Children.Add(imageAndText);
            main.Children.Add(side);
            layout.Children.Add(main);
            return layout;
        }

        public Image Image
        {
            get { return image; }
            set
            {
                image = value;
                menuItem.Image = value;
            }
        }

        public int ImageIndex
        {
            get { return imageIndex; }
            set
            {
                imageIndex = value;
                menuItem.ImageIndex = value;
            }
        }

        protected internal override void OnElementPropertyChanged(string propertyName)
        {
            switch (propertyName)
            {
                case "Text":
                    menuItem.Text = MenuText();
                    menuItem.Name = Name;
                    break;
                case "Enabled":
                    menuItem.Enabled = Enabled;
                    break;
                case "Visibility":
                    menuItem.Available = Visibility == ElementVisibility.Visible;
                    break;
                case "Font":
                    menuItem.Font = Font;
                    break;
                case "ForeColor":
                    menuItem.ForeColor = ForeColor;
                    break;
            }
            base.OnElementPropertyChanged(propertyName);
        }

        internal override void OnChildrenChanged()
        {
            base.OnChildrenChanged();
            menuItem.Text = MenuText();
        }

        /// <summary>The text shown: labels put into the item's layout come first, then the item's own text.</summary>
        private string MenuText()
        {
            string prefix = string.Empty;
            if (Children.Count > 2)
            {
                foreach (RadElement child in Children[2].Children)
                {
                    RadItem label = child as RadItem;
                    if (label != null && label.IsShown && label.Text.Length > 0)
                    {
                        prefix += TextMarkup.ToPlain(label.Text) + "  ";
                    }
                }
            }
            return prefix + TextMarkup.ToPlain(Text);
        }
    }

    /// <summary>A separator line in a menu.</summary>
    public class RadMenuSeparatorItem : RadItem, IToolStripItemElement
    {
        private readonly ToolStripSeparator separator = new ToolStripSeparator();

        ToolStripItem IToolStripItemElement.ToolStripItem => separator;

        protected internal override void OnElementPropertyChanged(string propertyName)
        {
            if (propertyName == "Visibility")
            {
                separator.Available = Visibility == ElementVisibility.Visible;
            }
            base.OnElementPropertyChanged(propertyName);
        }
    }

    /// <summary>A menu item that holds a combo box (ComboBoxElement).</summary>
    public class RadMenuComboItem : RadItem, IToolStripItemElement
    {
        private readonly ToolStripComboBox comboItem = new ToolStripComboBox();
        private Image image;
        private int imageIndex = -1;

        public RadMenuComboItem()
        {
            ComboBoxElement = new RadComboBoxElement(comboItem.ComboBox);
            Children.Add(ComboBoxElement);
        }

        ToolStripItem IToolStripItemElement.ToolStripItem => comboItem;

        public RadComboBoxElement ComboBoxElement { get; }

        public BindingContext BindingContext
        {
            get { return comboItem.ComboBox.BindingContext; }
            set { comboItem.ComboBox.BindingContext = value; }
        }

        public Image Image
        {
            get { return image; }
            set
            {
                image = value;
                comboItem.Image = value;
            }
        }

        public int ImageIndex
        {
            get { return imageIndex; }
            set
            {
                imageIndex = value;
                comboItem.ImageIndex = value;
            }
        }

        protected internal override void OnElementPropertyChanged(string propertyName)
        {
            switch (propertyName)
            {
                case "Enabled":
                    comboItem.Enabled = Enabled;
                    break;
                case "Visibility":
                    comboItem.Available = Visibility == ElementVisibility.Visible;
                    break;
                case "Text":
                    comboItem.ToolTipText = Text;
                    break;
            }
            base.OnElementPropertyChanged(propertyName);
        }
    }

    /// <summary>The drop-down of a menu: a ContextMenuStrip that shows the menu's items.</summary>
    public class RadDropDownMenu : ContextMenuStrip
    {
        internal RadDropDownMenu()
        {
        }

        internal RadDropDownMenu(IContainer container)
            : base(container)
        {
        }
    }

    /// <summary>A context menu: its items show in DropDown, which a control opens where the user right-clicks.</summary>
    public class RadContextMenu : Component
    {
        public RadContextMenu()
        {
            DropDown = new RadDropDownMenu();
            Items = new RadItemOwnerCollection(DropDown.Items);
        }

        public RadContextMenu(IContainer container)
            : this()
        {
            container.Add(this);
        }

        public RadDropDownMenu DropDown { get; }

        public RadItemOwnerCollection Items { get; }

        public ImageList ImageList
        {
            get { return DropDown.ImageList; }
            set { DropDown.ImageList = value; }
        }

        public void Show(Point screenLocation)
        {
            DropDown.Show(screenLocation);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                DropDown.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>A button that opens a menu of Items under itself when clicked (after its Click event).</summary>
    public class RadDropDownButton : Button, ISupportInitialize
    {
        private readonly RadDropDownMenu menu = new RadDropDownMenu();

        public RadDropDownButton()
        {
            ElementTree = new RadElementTree(this);
            DropDownButtonElement = new RadDropDownButtonElement();
            DropDownButtonElement.BoundControl = this;
            RootElement.Children.Add(DropDownButtonElement);
            Items = new RadItemOwnerCollection(menu.Items);
        }

        public RadElementTree ElementTree { get; }

        public RootRadElement RootElement => ElementTree.RootElement;

        public RadDropDownButtonElement DropDownButtonElement { get; }

        public RadItemOwnerCollection Items { get; }

        public string ThemeName { get; set; }

        public RadElement GetChildAt(int index)
        {
            return RootElement.GetChildAt(index);
        }

        internal bool ArrowShown => DropDownButtonElement.ArrowButton.IsShown;

        protected override void OnClick(EventArgs e)
        {
            if (ClickedOnArrow())
            {
                ShowDropDown();
                return;
            }
            base.OnClick(e);
            AfterClick();
        }

        internal virtual bool ClickedOnArrow()
        {
            return false;
        }

        internal virtual void AfterClick()
        {
            ShowDropDown();
        }

        internal void ShowDropDown()
        {
            if (ArrowShown && Items.Count > 0)
            {
                menu.ImageList = ImageList;
                menu.Show(this, new Point(0, Height));
            }
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);
            if (ArrowShown)
            {
                Rectangle arrow = new Rectangle(Width - 14, (Height - 4) / 2, 8, 4);
                using (SolidBrush brush = new SolidBrush(Enabled ? ForeColor : SystemColors.GrayText))
                {
                    pevent.Graphics.FillPolygon(brush, new[] { new Point(arrow.Left, arrow.Top), new Point(arrow.Right, arrow.Top), new Point(arrow.Left + 4, arrow.Bottom) });
                }
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    /// <summary>A split button: the arrow part opens the menu; the rest clicks and runs DefaultItem.</summary>
    public class RadSplitButton : RadDropDownButton
    {
        public RadItem DefaultItem { get; set; }

        internal override bool ClickedOnArrow()
        {
            return ArrowShown && PointToClient(Cursor.Position).X >= Width - 18;
        }

        internal override void AfterClick()
        {
            DefaultItem?.PerformClick();
        }
    }
}
