// Stands in for Telerik UI for WinForms (Telerik.WinControls.UI): drop-down lists, their items and
// elements, and the multi-column combo box, on the Windows Forms ComboBox.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI.Data;

namespace Telerik.WinControls.UI.Data
{
    public class PositionChangedEventArgs : EventArgs
    {
        public PositionChangedEventArgs(int position)
        {
            Position = position;
        }

        public int Position { get; }
    }

    public delegate void PositionChangedEventHandler(object sender, PositionChangedEventArgs e);
}

namespace Telerik.WinControls.UI
{
    /// <summary>An item of a drop-down list: a text and a value, and the data row it came from when bound.</summary>
    public class RadListDataItem
    {
        private string text = string.Empty;

        public RadListDataItem()
        {
        }

        public RadListDataItem(string text, object value)
        {
            this.text = text ?? string.Empty;
            Value = value;
        }

        internal ListItemsBinder Owner { get; set; }

        public string Text
        {
            get { return text; }
            set
            {
                text = value ?? string.Empty;
                Owner?.RefreshItem(this);
            }
        }

        public object Value { get; set; }

        public object DataBoundItem { get; internal set; }

        public bool TextWrap { get; set; }

        public bool Selected
        {
            get { return Owner != null && Owner.SelectedItem == this; }
            set
            {
                if (Owner == null)
                {
                    return;
                }
                if (value)
                {
                    Owner.SelectedItem = this;
                }
                else if (Owner.SelectedItem == this)
                {
                    Owner.SelectedIndex = -1;
                }
            }
        }

        public override string ToString()
        {
            return TextMarkup.ToPlain(text);
        }
    }

    public class RadListDataItemCollection : Collection<RadListDataItem>
    {
        private readonly ListItemsBinder owner;

        internal RadListDataItemCollection(ListItemsBinder owner)
        {
            this.owner = owner;
        }

        public RadListDataItem Add(string text)
        {
            RadListDataItem item = new RadListDataItem(text, text);
            Add(item);
            return item;
        }

        protected override void InsertItem(int index, RadListDataItem item)
        {
            base.InsertItem(index, item);
            item.Owner = owner;
            owner.Combo.Items.Insert(index, item);
        }

        protected override void RemoveItem(int index)
        {
            this[index].Owner = null;
            base.RemoveItem(index);
            owner.Combo.Items.RemoveAt(index);
        }

        protected override void SetItem(int index, RadListDataItem item)
        {
            this[index].Owner = null;
            base.SetItem(index, item);
            item.Owner = owner;
            owner.Combo.Items[index] = item;
        }

        protected override void ClearItems()
        {
            foreach (RadListDataItem item in this)
            {
                item.Owner = null;
            }
            base.ClearItems();
            owner.Combo.Items.Clear();
        }
    }

    /// <summary>The item as the list shows it; Data is the data item behind it.</summary>
    public class RadListVisualItem : LightVisualElement
    {
        internal RadListVisualItem(RadListDataItem data)
        {
            Data = data;
            Text = data.Text;
        }

        public RadListDataItem Data { get; }
    }

    /// <summary>The items of a combo box, filled by hand or from DataSource with DisplayMember and ValueMember.</summary>
    internal sealed class ListItemsBinder
    {
        private object dataSource;
        private string displayMember = string.Empty;
        private string valueMember = string.Empty;

        internal ListItemsBinder(ComboBox combo, Action selectionChanged)
        {
            Combo = combo;
            Items = new RadListDataItemCollection(this);
            combo.SelectedIndexChanged += (s, e) => selectionChanged();
        }

        internal ComboBox Combo { get; }

        internal RadListDataItemCollection Items { get; }

        internal object DataSource
        {
            get { return dataSource; }
            set
            {
                dataSource = value;
                Rebind();
            }
        }

        internal string DisplayMember
        {
            get { return displayMember; }
            set
            {
                displayMember = value ?? string.Empty;
                if (dataSource != null)
                {
                    Rebind();
                }
            }
        }

        internal string ValueMember
        {
            get { return valueMember; }
            set
            {
                valueMember = value ?? string.Empty;
                if (dataSource != null)
                {
                    Rebind();
                }
            }
        }

        internal int SelectedIndex
        {
            get { return Combo.SelectedIndex; }
            set { Combo.SelectedIndex = value < Items.Count ? value : -1; }
        }

        internal RadListDataItem SelectedItem
        {
            get { return Combo.SelectedIndex >= 0 && Combo.SelectedIndex < Items.Count ? Items[Combo.SelectedIndex] : null; }
            set { Combo.SelectedIndex = value == null ? -1 : Items.IndexOf(value); }
        }

        internal object SelectedValue
        {
            get { return SelectedItem?.Value; }
            set { SelectedIndex = IndexOfValue(value); }
        }

        internal int IndexOfValue(object value)
        {
            for (int i = 0; i < Items.Count; i++)
            {
                if (Equals(Items[i].Value, value))
                {
                    return i;
                }
            }
            string text = Convert.ToString(value);
            for (int i = 0; i < Items.Count; i++)
            {
                if (Convert.ToString(Items[i].Value) == text)
                {
                    return i;
                }
            }
            return -1;
        }

        internal void RefreshItem(RadListDataItem item)
        {
            int index = Items.IndexOf(item);
            if (index >= 0)
            {
                Combo.Items[index] = item;
            }
        }

        /// <summary>Fills the items from the data source: a DataTable or DataView, any list, or a dictionary.</summary>
        private void Rebind()
        {
            Combo.BeginUpdate();
            try
            {
                Items.Clear();
                if (dataSource == null)
                {
                    return;
                }
                IEnumerable list = dataSource is IListSource ? ((IListSource)dataSource).GetList() : dataSource as IEnumerable;
                if (list == null)
                {
                    return;
                }
                foreach (object row in list)
                {
                    object display = Member(row, displayMember);
                    object value = valueMember.Length > 0 ? Member(row, valueMember) : display;
                    RadListDataItem item = new RadListDataItem(Convert.ToString(display), value);
                    item.DataBoundItem = row;
                    Items.Add(item);
                }
            }
            finally
            {
                Combo.EndUpdate();
            }
            if (Items.Count > 0 && Combo.DropDownStyle == ComboBoxStyle.DropDownList)
            {
                Combo.SelectedIndex = 0;
            }
        }

        private static object Member(object row, string member)
        {
            if (string.IsNullOrEmpty(member))
            {
                return row is DictionaryEntry ? ((DictionaryEntry)row).Value : row;
            }
            PropertyDescriptor property = TypeDescriptor.GetProperties(row).Find(member, true);
            return property != null ? property.GetValue(row) : null;
        }
    }

    /// <summary>The popup of a drop-down list: hiding it closes the list.</summary>
    public class DropDownPopupForm
    {
        private readonly ComboBox combo;

        internal DropDownPopupForm(ComboBox combo)
        {
            this.combo = combo;
        }

        public bool Visible
        {
            get { return combo.DroppedDown; }
            set { combo.DroppedDown = value; }
        }
    }

    /// <summary>The element of a drop-down list: the combo box, its items and its binding.</summary>
    public class RadDropDownListElement : LightVisualElement
    {
        private readonly ComboBox combo;

        internal RadDropDownListElement(ComboBox combo)
        {
            this.combo = combo;
            Binder = new ListItemsBinder(combo, OnSelectionChanged);
            Popup = new DropDownPopupForm(combo);
            combo.DropDown += (s, e) => PopupOpened?.Invoke(this, EventArgs.Empty);
            combo.DropDownStyle = ComboBoxStyle.DropDown;
        }

        internal ListItemsBinder Binder { get; }

        internal ComboBox Combo => combo;

        internal event EventHandler SelectionChanged;

        public DropDownPopupForm Popup { get; }

        public event EventHandler PopupOpened;

        public RadDropDownStyle DropDownStyle
        {
            get { return combo.DropDownStyle == ComboBoxStyle.DropDownList ? RadDropDownStyle.DropDownList : RadDropDownStyle.DropDown; }
            set { combo.DropDownStyle = value == RadDropDownStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown; }
        }

        public object DataSource
        {
            get { return Binder.DataSource; }
            set { Binder.DataSource = value; }
        }

        public string DisplayMember
        {
            get { return Binder.DisplayMember; }
            set { Binder.DisplayMember = value; }
        }

        public string ValueMember
        {
            get { return Binder.ValueMember; }
            set { Binder.ValueMember = value; }
        }

        public object SelectedValue
        {
            get { return Binder.SelectedValue; }
            set { Binder.SelectedValue = value; }
        }

        internal override Control GetHostedControl()
        {
            return combo;
        }

        private void OnSelectionChanged()
        {
            SelectionChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>The combo box of a combo menu item; the other editor settings are kept.</summary>
    public class RadComboBoxElement : RadDropDownListElement, ISupportInitialize
    {
        internal RadComboBoxElement(ComboBox combo)
            : base(combo)
        {
            SelectionChanged += (s, e) => SelectedIndexChanged?.Invoke(this, e);
        }

        public event EventHandler SelectedIndexChanged;

        public int ArrowButtonMinWidth { get; set; }

        public object DefaultValue { get; set; }

        public RadElement EditorElement { get; set; }

        public object EditorManager { get; set; }

        public bool Focusable { get; set; }

        public object MaxValue { get; set; }

        public object MinValue { get; set; }

        public Color NullTextColor { get; set; }

        public object NullValue { get; set; }

        public int OwnerOffset { get; set; }

        public object Value
        {
            get { return SelectedValue; }
            set { SelectedValue = value; }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    /// <summary>The element of the drop-down editor of a grid cell.</summary>
    public class RadDropDownListEditorElement : RadDropDownListElement
    {
        internal RadDropDownListEditorElement()
            : base(new ComboBox())
        {
        }
    }

    /// <summary>A drop-down list on a ComboBox: items by hand or bound, the selection and its change.</summary>
    public class RadDropDownList : RadControl
    {
        private readonly ComboBox combo = new ComboBox();
        private readonly ToolTip toolTip = new ToolTip();
        private string listText;

        public RadDropDownList()
        {
            combo.Dock = DockStyle.Fill;
            DropDownListElement = new RadDropDownListElement(combo);
            RootElement.Children.Add(DropDownListElement);
            DropDownListElement.SelectionChanged += (s, e) =>
            {
                ShowListText(null);
                OnSelectedIndexChanged();
            };
            combo.DrawItem += DrawComboItem;
            combo.DropDown += (s, e) => OnPopupOpening();
            combo.TextChanged += (s, e) => OnTextChanged(e);
            combo.KeyDown += (s, e) => OnKeyDown(e);
            combo.MouseHover += (s, e) => ShowItemToolTip();
            Controls.Add(combo);
            Height = combo.PreferredHeight;
        }

        public RadDropDownListElement DropDownListElement { get; }

        public RadListDataItemCollection Items => DropDownListElement.Binder.Items;

        public bool DropDownAnimationEnabled { get; set; }

        public bool ShowImageInEditorArea { get; set; }

        public RadDropDownStyle DropDownStyle
        {
            get { return DropDownListElement.DropDownStyle; }
            set { DropDownListElement.DropDownStyle = value; }
        }

        public object DataSource
        {
            get { return DropDownListElement.DataSource; }
            set { DropDownListElement.DataSource = value; }
        }

        public string DisplayMember
        {
            get { return DropDownListElement.DisplayMember; }
            set { DropDownListElement.DisplayMember = value; }
        }

        public string ValueMember
        {
            get { return DropDownListElement.ValueMember; }
            set { DropDownListElement.ValueMember = value; }
        }

        public int SelectedIndex
        {
            get { return DropDownListElement.Binder.SelectedIndex; }
            set { DropDownListElement.Binder.SelectedIndex = value; }
        }

        public RadListDataItem SelectedItem
        {
            get { return DropDownListElement.Binder.SelectedItem; }
            set { DropDownListElement.Binder.SelectedItem = value; }
        }

        public object SelectedValue
        {
            get { return DropDownListElement.SelectedValue; }
            set { DropDownListElement.SelectedValue = value; }
        }

        public override string Text
        {
            get { return listText ?? combo.Text; }
            set
            {
                combo.Text = value;
                if (combo.DropDownStyle == ComboBoxStyle.DropDownList)
                {
                    // Telerik's box shows the text set even when no item has it; the combo box would drop it, so it is drawn here.
                    ShowListText(combo.SelectedIndex >= 0 && combo.Text == value ? null : value ?? string.Empty);
                }
            }
        }

        private void ShowListText(string text)
        {
            if (text == listText)
            {
                return;
            }
            listText = text;
            combo.DrawMode = text == null ? DrawMode.Normal : DrawMode.OwnerDrawFixed;
            combo.Invalidate();
            OnTextChanged(EventArgs.Empty);
        }

        private void DrawComboItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            string text = listText != null && (e.State & DrawItemState.ComboBoxEdit) != 0 || e.Index < 0 ? listText : combo.GetItemText(combo.Items[e.Index]);
            TextRenderer.DrawText(e.Graphics, text, e.Font, e.Bounds, e.ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            e.DrawFocusRectangle();
        }

        public event PositionChangedEventHandler SelectedIndexChanged;

        public event CancelEventHandler PopupOpening;

        public event ToolTipTextNeededEventHandler ToolTipTextNeeded;

        public RadListDataItem FindItemExact(string text, bool caseSensitive)
        {
            foreach (RadListDataItem item in Items)
            {
                if (string.Equals(item.Text, text, caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase))
                {
                    return item;
                }
            }
            return null;
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            combo.Focus();
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            combo.Enabled = Enabled;
        }

        private void OnSelectedIndexChanged()
        {
            SelectedIndexChanged?.Invoke(this, new PositionChangedEventArgs(SelectedIndex));
        }

        private void OnPopupOpening()
        {
            CancelEventArgs args = new CancelEventArgs();
            PopupOpening?.Invoke(this, args);
            if (args.Cancel)
            {
                combo.DroppedDown = false;
            }
        }

        private void ShowItemToolTip()
        {
            RadListDataItem item = SelectedItem;
            if (item == null)
            {
                return;
            }
            ToolTipTextNeededEventArgs args = new ToolTipTextNeededEventArgs(item.Text);
            ToolTipTextNeeded?.Invoke(new RadListVisualItem(item), args);
            if (!string.IsNullOrEmpty(args.ToolTipText))
            {
                toolTip.Show(args.ToolTipText, combo, 0, combo.Height + 2, 5000);
            }
        }
    }

    /// <summary>A combo box whose list is a grid (EditorControl), shown as its drop-down.</summary>
    public class RadMultiColumnComboBox : RadControl
    {
        private readonly TextBox textBox = new TextBox();
        private readonly Button arrow = new Button();
        private readonly ToolStripDropDown popup = new ToolStripDropDown();

        public RadMultiColumnComboBox()
        {
            EditorControl = new RadGridView();
            arrow.Text = "\u25BE";
            arrow.Dock = DockStyle.Right;
            arrow.Width = 18;
            arrow.Click += (s, e) => ShowPopup();
            textBox.Dock = DockStyle.Fill;
            textBox.ReadOnly = true;
            Controls.Add(textBox);
            Controls.Add(arrow);
            ToolStripControlHost host = new ToolStripControlHost(EditorControl);
            host.Margin = Padding.Empty;
            host.AutoSize = false;
            popup.Padding = Padding.Empty;
            popup.Items.Add(host);
            EditorControl.CellDoubleClick += (s, e) => Pick(e.Row);
            Height = textBox.PreferredHeight;
        }

        public RadGridView EditorControl { get; }

        private void ShowPopup()
        {
            ToolStripControlHost host = (ToolStripControlHost)popup.Items[0];
            host.Size = new Size(Math.Max(Width, EditorControl.Width), EditorControl.Height);
            popup.Show(this, new Point(0, Height));
        }

        private void Pick(GridViewRowInfo row)
        {
            if (row != null && EditorControl.Columns.Count > 0)
            {
                textBox.Text = Convert.ToString(row.Cells[0].Value);
            }
            popup.Close();
        }
    }
}
