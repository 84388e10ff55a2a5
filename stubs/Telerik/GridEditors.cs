// Stands in for Telerik UI for WinForms (Telerik.WinControls.UI): the cell editors of RadGridView. An editor's
// EditorElement is an element tree whose hosted controls the grid places over the cell being edited.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    public class ValueChangingEventArgs : CancelEventArgs
    {
        public ValueChangingEventArgs(object newValue)
        {
            NewValue = newValue;
        }

        public object NewValue { get; }

        public object OldValue { get; set; }
    }

    /// <summary>The base of the grid's cell editors.</summary>
    public abstract class BaseGridEditor
    {
        private RadElement editorElement;

        /// <summary>The element tree of the editor, made once by CreateEditorElement.</summary>
        public RadElement EditorElement => editorElement ?? (editorElement = CreateEditorElement());

        public virtual object Value { get; set; }

        public virtual Type DataType => typeof(string);

        public virtual bool EndEditOnLostFocus => true;

        /// <summary>The cell element the editor edits.</summary>
        internal object OwnerElement { get; private set; }

        /// <summary>True once the user has changed the value.</summary>
        internal bool IsModified { get; set; }

        /// <summary>Whether the grid passes Enter, Escape and the arrow keys of the editor's control on to its behavior.</summary>
        internal virtual bool RoutesKeysToGrid => false;

        public virtual void Initialize(object owner, object value)
        {
            OwnerElement = owner;
            Value = value;
            IsModified = false;
        }

        public virtual void BeginEdit()
        {
        }

        /// <summary>Hands the key that starts the edit to an editor that shows no text box, as the keyboard would.</summary>
        internal virtual void PressKey(char key)
        {
        }

        /// <summary>Whether the key that starts the edit enters the editor's text, as the editor's own control takes keys.</summary>
        internal virtual bool TakesKey(char key)
        {
            return true;
        }

        public virtual bool EndEdit()
        {
            return true;
        }

        protected abstract RadElement CreateEditorElement();

        /// <summary>Called before the value changes; setting Cancel keeps the old value.</summary>
        protected virtual void OnValueChanging(ValueChangingEventArgs e)
        {
        }

        protected virtual void OnValueChanged()
        {
            IsModified = true;
        }

        internal void RaiseValueChanged()
        {
            OnValueChanged();
        }
    }

    /// <summary>The element of an editor that hosts one control.</summary>
    internal sealed class HostedEditorElement : RadHostItem
    {
        internal HostedEditorElement(Control control)
            : base(control)
        {
            StretchHorizontally = true;
            StretchVertically = true;
        }
    }

    /// <summary>The default editor of a text cell: a text box.</summary>
    internal sealed class GridTextBoxEditor : BaseGridEditor
    {
        private readonly RadTextBoxItem item = new RadTextBoxItem();

        internal GridTextBoxEditor()
        {
            item.StretchHorizontally = true;
            item.StretchVertically = true;
            item.TextChanged += (s, e) => RaiseValueChanged();
        }

        internal override bool RoutesKeysToGrid => true;

        internal bool Multiline
        {
            get { return item.Multiline; }
            set { item.Multiline = value; }
        }

        public override object Value
        {
            get { return item.Text; }
            set { item.TextBox.SetTextSilently(value == null || value is DBNull ? string.Empty : Convert.ToString(value, CultureInfo.CurrentCulture)); }
        }

        public override void BeginEdit()
        {
            item.SelectAll();
        }

        protected override RadElement CreateEditorElement()
        {
            return item;
        }
    }

    /// <summary>A numeric up-down editor with minimum, maximum and decimal places.</summary>
    public class GridSpinEditor : BaseGridEditor
    {
        private readonly NumericUpDown spin = new NumericUpDown();

        public GridSpinEditor()
        {
            spin.Minimum = decimal.MinValue;
            spin.Maximum = decimal.MaxValue;
            spin.TextAlign = HorizontalAlignment.Right;
            spin.ValueChanged += (s, e) => RaiseValueChanged();
            // The spin box refuses a key that is no part of a number before it raises KeyPress.
            spin.KeyPress += (s, e) => IsModified |= !e.Handled;
        }

        internal override bool RoutesKeysToGrid => true;

        internal override bool TakesKey(char key)
        {
            NumberFormatInfo format = CultureInfo.CurrentCulture.NumberFormat;
            return char.IsDigit(key) || key.ToString() == format.NumberDecimalSeparator || key.ToString() == format.NegativeSign;
        }

        public decimal MinValue
        {
            get { return spin.Minimum; }
            set { spin.Minimum = value; }
        }

        public decimal MaxValue
        {
            get { return spin.Maximum; }
            set { spin.Maximum = value; }
        }

        public int DecimalPlaces
        {
            get { return spin.DecimalPlaces; }
            set { spin.DecimalPlaces = value; }
        }

        public override Type DataType => typeof(decimal);

        public override object Value
        {
            get
            {
                decimal typed;
                if (decimal.TryParse(spin.Text, NumberStyles.Number, CultureInfo.CurrentCulture, out typed))
                {
                    return Math.Min(spin.Maximum, Math.Max(spin.Minimum, typed));
                }
                return spin.Text.Trim().Length == 0 ? (object)DBNull.Value : spin.Value;
            }
            set
            {
                decimal number;
                if (value == null || value is DBNull || !decimal.TryParse(Convert.ToString(value, CultureInfo.CurrentCulture), NumberStyles.Any, CultureInfo.CurrentCulture, out number))
                {
                    // An empty cell's box stays empty, so that nothing the user did not type joins the digits
                    // (the spin box turns its own empty text into a number at once).
                    spin.Controls.OfType<TextBox>().Single().Text = string.Empty;
                    return;
                }
                spin.Value = Math.Min(spin.Maximum, Math.Max(spin.Minimum, number));
            }
        }

        public override void BeginEdit()
        {
            spin.Select(0, spin.Text.Length);
        }

        protected override RadElement CreateEditorElement()
        {
            return new HostedEditorElement(spin);
        }
    }

    /// <summary>A drop-down list editor; its element is given its items (DataSource) when the edit begins.</summary>
    public class RadDropDownListEditor : BaseGridEditor
    {
        private readonly RadDropDownListEditorElement element = new RadDropDownListEditorElement();

        public RadDropDownListEditor()
        {
            element.StretchHorizontally = true;
            element.StretchVertically = true;
            element.Binder.Combo.SelectedIndexChanged += (s, e) => RaiseValueChanged();
            element.Binder.Combo.TextUpdate += (s, e) => RaiseValueChanged();
        }

        internal override bool RoutesKeysToGrid => true;

        public override object Value
        {
            get
            {
                RadListDataItem item = element.Binder.SelectedItem;
                if (item == null)
                {
                    return element.DropDownStyle == RadDropDownStyle.DropDown ? element.Binder.Combo.Text : null;
                }
                return item.Value;
            }
            set
            {
                int index = element.Binder.IndexOfValue(value);
                if (index < 0)
                {
                    string text = Convert.ToString(value);
                    for (int i = 0; i < element.Binder.Items.Count && index < 0; i++)
                    {
                        if (element.Binder.Items[i].Text == text)
                        {
                            index = i;
                        }
                    }
                }
                element.Binder.SelectedIndex = index;
                if (index < 0 && element.DropDownStyle == RadDropDownStyle.DropDown)
                {
                    element.Binder.Combo.Text = value == null || value is DBNull ? string.Empty : Convert.ToString(value);
                }
            }
        }

        protected override RadElement CreateEditorElement()
        {
            return element;
        }
    }

    /// <summary>A date editor in the format CustomFormat gives.</summary>
    public class RadDateTimeEditor : BaseGridEditor
    {
        private readonly DatePicker picker = new DatePicker();

        public RadDateTimeEditor()
        {
            picker.Format = DateTimePickerFormat.Short;
            picker.ValueChanged += (s, e) => RaiseValueChanged();
        }

        internal override bool RoutesKeysToGrid => true;

        public string CustomFormat
        {
            get { return picker.CustomFormat; }
            set
            {
                picker.CustomFormat = value;
                picker.Format = string.IsNullOrEmpty(value) ? DateTimePickerFormat.Short : DateTimePickerFormat.Custom;
            }
        }

        public override Type DataType => typeof(DateTime);

        public override object Value
        {
            get { return picker.Value; }
            set
            {
                DateTime date;
                if (value is DateTime)
                {
                    date = (DateTime)value;
                }
                else if (value == null || value is DBNull || !DateTime.TryParse(Convert.ToString(value, CultureInfo.CurrentCulture), CultureInfo.CurrentCulture, DateTimeStyles.None, out date))
                {
                    date = DateTime.Today;
                }
                if (date < picker.MinDate)
                {
                    date = picker.MinDate;
                }
                if (date > picker.MaxDate)
                {
                    date = picker.MaxDate;
                }
                picker.Value = date;
            }
        }

        protected override RadElement CreateEditorElement()
        {
            return new HostedEditorElement(picker);
        }

        internal override void PressKey(char key)
        {
            picker.PressKey(key);
        }

        /// <summary>A date picker that takes a key as the character message of the keyboard.</summary>
        private sealed class DatePicker : DateTimePicker
        {
            internal void PressKey(char key)
            {
                Message message = Message.Create(Handle, 0x0102, (IntPtr)key, IntPtr.Zero);
                WndProc(ref message);
            }
        }
    }

    public class EditorRequiredEventArgs : EventArgs
    {
        public EditorRequiredEventArgs(Type editorType)
        {
            EditorType = editorType;
        }

        public Type EditorType { get; set; }

        public BaseGridEditor Editor { get; set; }
    }

    public delegate void EditorRequiredEventHandler(object sender, EditorRequiredEventArgs e);
}
