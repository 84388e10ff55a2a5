// Stands in for Telerik UI for WinForms (Telerik.WinControls.UI): forms, panels, labels, group boxes,
// buttons, check and toggle buttons, text boxes, track bars and date pickers, on the Windows Forms controls.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Telerik.WinControls.Enumerations;
using Telerik.WinControls.Primitives;

namespace Telerik.WinControls.Enumerations
{
    public enum ToggleState { Off, On }
}

namespace Telerik.WinControls.UI
{
    /// <summary>The base of the Rad controls that are containers or draw themselves: it owns the element tree.</summary>
    public class RadControl : ScrollableControl, ISupportInitialize
    {
        public RadControl()
        {
            ElementTree = new RadElementTree(this);
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
        }

        public RadElementTree ElementTree { get; }

        public RootRadElement RootElement => ElementTree.RootElement;

        public string ThemeName { get; set; }

        public RadElement GetChildAt(int index)
        {
            return RootElement.GetChildAt(index);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            RootElement.Bounds = new Rectangle(Point.Empty, ClientSize);
        }

        public virtual void BeginInit()
        {
        }

        public virtual void EndInit()
        {
        }
    }

    /// <summary>The title bar of a RadForm: what is set on its title is kept; the window shows its own title bar.</summary>
    public class RadFormTitleBarElement : LightVisualElement
    {
        public TextPrimitive TitlePrimitive { get; } = new TextPrimitive();
    }

    public class RadFormElement : LightVisualElement
    {
        public RadFormTitleBarElement TitleBar { get; } = new RadFormTitleBarElement();
    }

    /// <summary>A form with Telerik's element tree; shows and returns its DialogResult as any form.</summary>
    public class RadForm : Form, ISupportInitialize
    {
        public RadForm()
        {
            ElementTree = new RadElementTree(this);
            FormElement = new RadFormElement();
            RootElement.Children.Add(FormElement);
        }

        public RadElementTree ElementTree { get; }

        public RootRadElement RootElement => ElementTree.RootElement;

        public RadFormElement FormElement { get; }

        public string ThemeName { get; set; }

        public bool ShowItemToolTips { get; set; } = true;

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    /// <summary>The element of a panel: its fill, its border and its text.</summary>
    public class RadPanelElement : LightVisualElement
    {
        internal RadPanelElement()
        {
            Fill = new FillPrimitive();
            Border = new BorderPrimitive();
            Children.Add(Fill);
            Children.Add(Border);
        }

        internal FillPrimitive Fill { get; }

        internal BorderPrimitive Border { get; }
    }

    /// <summary>A panel that paints its fill, its border (as its border primitive says) and its text.</summary>
    public class RadPanel : RadControl
    {
        private ContentAlignment textAlignment = ContentAlignment.MiddleLeft;

        public RadPanel()
        {
            PanelElement = new RadPanelElement();
            RootElement.Children.Add(PanelElement);
            ElementTree.TreeChanged += (s, e) => Invalidate();
        }

        public RadPanelElement PanelElement { get; }

        public ContentAlignment TextAlignment
        {
            get { return textAlignment; }
            set
            {
                textAlignment = value;
                Invalidate();
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (PanelElement.Fill.IsShown && PanelElement.Fill.HasLocalValue(VisualElement.BackColorProperty))
            {
                using (SolidBrush brush = new SolidBrush(PanelElement.Fill.BackColor))
                {
                    e.Graphics.FillRectangle(brush, ClientRectangle);
                }
            }
            if (Text.Length > 0)
            {
                Rectangle rect = new Rectangle(Padding.Left, Padding.Top, Math.Max(0, ClientSize.Width - Padding.Horizontal), Math.Max(0, ClientSize.Height - Padding.Vertical));
                TextFormatFlags flags = RadButtonElement.Flags(textAlignment) & ~TextFormatFlags.SingleLine | TextFormatFlags.WordBreak;
                TextRenderer.DrawText(e.Graphics, TextMarkup.ToPlain(Text), Font, rect, ForeColor, flags);
            }
            PanelElement.Border.Paint(e.Graphics, ClientRectangle, SystemColors.ControlDark);
        }
    }

    /// <summary>A panel that scrolls its content, which goes in PanelContainer.</summary>
    public class RadScrollablePanel : RadControl
    {
        public RadScrollablePanel()
        {
            PanelContainer = new Panel();
            PanelContainer.AutoScroll = true;
            PanelContainer.Dock = DockStyle.Fill;
            Controls.Add(PanelContainer);
        }

        public Panel PanelContainer { get; }
    }

    /// <summary>A label that paints its text; it sizes itself to the text unless AutoSize is off.</summary>
    public class RadLabel : RadControl
    {
        private ContentAlignment textAlignment = ContentAlignment.TopLeft;

        public RadLabel()
        {
            LabelElement = new RadLabelElement();
            RootElement.Children.Add(LabelElement);
            SetStyle(ControlStyles.Selectable, false);
            base.AutoSize = true;
        }

        internal RadLabelElement LabelElement { get; }

        [Browsable(true)]
        public override bool AutoSize
        {
            get { return base.AutoSize; }
            set
            {
                base.AutoSize = value;
                FitToText();
            }
        }

        public ContentAlignment TextAlignment
        {
            get { return textAlignment; }
            set
            {
                textAlignment = value;
                Invalidate();
            }
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            Size text = TextRenderer.MeasureText(TextMarkup.ToPlain(Text), Font);
            return new Size(text.Width + Padding.Horizontal + 2, text.Height + Padding.Vertical + 2);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            FitToText();
            Invalidate();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            FitToText();
        }

        private void FitToText()
        {
            if (AutoSize)
            {
                Size = GetPreferredSize(Size.Empty);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle rect = new Rectangle(Padding.Left, Padding.Top, Math.Max(0, ClientSize.Width - Padding.Horizontal), Math.Max(0, ClientSize.Height - Padding.Vertical));
            TextFormatFlags flags = RadButtonElement.Flags(textAlignment) & ~TextFormatFlags.SingleLine | TextFormatFlags.WordBreak;
            TextRenderer.DrawText(e.Graphics, TextMarkup.ToPlain(Text), Font, rect, Enabled ? ForeColor : SystemColors.GrayText, flags);
        }
    }

    /// <summary>The parts of a group box: a header, then the content with its fill and border.</summary>
    internal class GroupBoxContent : LightVisualElement
    {
        internal GroupBoxContent()
        {
            Fill = new FillPrimitive();
            Border = new BorderPrimitive();
            Children.Add(Fill);
            Children.Add(Border);
        }

        internal FillPrimitive Fill { get; }

        internal BorderPrimitive Border { get; }
    }

    internal class RadGroupBoxElement : LightVisualElement
    {
        internal RadGroupBoxElement()
        {
            Header = new RadLabelElement();
            Content = new GroupBoxContent();
            Children.Add(Header);
            Children.Add(Content);
        }

        internal RadLabelElement Header { get; }

        internal GroupBoxContent Content { get; }
    }

    /// <summary>A group box: its header text over a framed, filled content area that holds the child controls.</summary>
    public class RadGroupBox : RadControl
    {
        private readonly RadGroupBoxElement groupElement;

        public RadGroupBox()
        {
            groupElement = new RadGroupBoxElement();
            RootElement.Children.Add(groupElement);
            ElementTree.TreeChanged += (s, e) => Invalidate();
        }

        public string HeaderText
        {
            get { return groupElement.Header.Text; }
            set
            {
                groupElement.Header.Text = value;
                Invalidate();
            }
        }

        public Padding HeaderMargin { get; set; }

        public int HeaderImageIndex { get; set; } = -1;

        public string HeaderImageKey { get; set; } = string.Empty;

        public int FooterImageIndex { get; set; } = -1;

        public string FooterImageKey { get; set; } = string.Empty;

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Size header = TextRenderer.MeasureText(groupElement.Header.DisplayText.Length > 0 ? groupElement.Header.DisplayText : " ", Font);
            Rectangle content = new Rectangle(0, header.Height / 2, Math.Max(0, ClientSize.Width - 1), Math.Max(0, ClientSize.Height - header.Height / 2 - 1));
            FillPrimitive fill = groupElement.Content.Fill;
            if (fill.IsShown && fill.HasLocalValue(VisualElement.BackColorProperty))
            {
                using (SolidBrush brush = new SolidBrush(fill.BackColor))
                {
                    e.Graphics.FillRectangle(brush, content);
                }
            }
            groupElement.Content.Border.Paint(e.Graphics, new Rectangle(content.X, content.Y, content.Width + 1, content.Height + 1), SystemColors.ControlDark);
            if (groupElement.Header.DisplayText.Length > 0)
            {
                Rectangle headerRect = new Rectangle(8 + HeaderMargin.Left, HeaderMargin.Top, header.Width + 4, header.Height);
                using (SolidBrush brush = new SolidBrush(BackColor))
                {
                    e.Graphics.FillRectangle(brush, headerRect);
                }
                TextRenderer.DrawText(e.Graphics, groupElement.Header.DisplayText, Font, headerRect, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
        }
    }

    /// <summary>A push button whose main element (ButtonElement) is bound to it; shows screen tips.</summary>
    public class RadButton : Button, ISupportInitialize
    {
        public RadButton()
        {
            ElementTree = new RadElementTree(this);
            ButtonElement = new RadButtonElement();
            ButtonElement.BoundControl = this;
            RootElement.Children.Add(ButtonElement);
            new ScreenTipPresenter(this, () => ButtonElement, e => ScreenTipNeeded?.Invoke(this, e));
        }

        public RadElementTree ElementTree { get; }

        public RootRadElement RootElement => ElementTree.RootElement;

        public RadButtonElement ButtonElement { get; }

        public string ThemeName { get; set; }

        public event ScreenTipNeededEventHandler ScreenTipNeeded;

        public RadElement GetChildAt(int index)
        {
            return RootElement.GetChildAt(index);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class StateChangedEventArgs : EventArgs
    {
        public StateChangedEventArgs(ToggleState toggleState)
        {
            ToggleState = toggleState;
        }

        public ToggleState ToggleState { get; }
    }

    public delegate void StateChangedEventHandler(object sender, StateChangedEventArgs args);

    public class StateChangingEventArgs : CancelEventArgs
    {
        public StateChangingEventArgs(ToggleState oldValue, ToggleState newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public ToggleState OldValue { get; }

        public ToggleState NewValue { get; }
    }

    public delegate void StateChangingEventHandler(object sender, StateChangingEventArgs args);

    /// <summary>A button that stays pressed: each click asks ToggleStateChanging, then toggles and raises ToggleStateChanged.</summary>
    public class RadToggleButton : CheckBox, ISupportInitialize
    {
        public RadToggleButton()
        {
            ElementTree = new RadElementTree(this);
            Appearance = Appearance.Button;
            AutoCheck = false;
            TextAlign = ContentAlignment.MiddleCenter;
        }

        public RadElementTree ElementTree { get; }

        public RootRadElement RootElement => ElementTree.RootElement;

        public string ThemeName { get; set; }

        public ToggleState ToggleState
        {
            get { return Checked ? ToggleState.On : ToggleState.Off; }
            set
            {
                if (value == ToggleState)
                {
                    return;
                }
                StateChangingEventArgs changing = new StateChangingEventArgs(ToggleState, value);
                ToggleStateChanging?.Invoke(this, changing);
                if (changing.Cancel)
                {
                    return;
                }
                Checked = value == ToggleState.On;
                ToggleStateChanged?.Invoke(this, new StateChangedEventArgs(value));
            }
        }

        public event StateChangingEventHandler ToggleStateChanging;

        public event StateChangedEventHandler ToggleStateChanged;

        protected override void OnClick(EventArgs e)
        {
            ToggleState = ToggleState == ToggleState.On ? ToggleState.Off : ToggleState.On;
            base.OnClick(e);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class RadCheckBox : CheckBox, ISupportInitialize
    {
        public RadCheckBox()
        {
            ElementTree = new RadElementTree(this);
        }

        public RadElementTree ElementTree { get; }

        public RootRadElement RootElement => ElementTree.RootElement;

        public string ThemeName { get; set; }

        /// <summary>Raised after the box is checked or unchecked.</summary>
        public event StateChangedEventHandler ToggleStateChanged;

        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);
            ToggleStateChanged?.Invoke(this, new StateChangedEventArgs(Checked ? ToggleState.On : ToggleState.Off));
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class RadRadioButton : RadioButton, ISupportInitialize
    {
        public RadRadioButton()
        {
            ElementTree = new RadElementTree(this);
        }

        public RadElementTree ElementTree { get; }

        public RootRadElement RootElement => ElementTree.RootElement;

        public string ThemeName { get; set; }

        public bool IsChecked
        {
            get { return Checked; }
            set { Checked = value; }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    /// <summary>A text box; its element tree holds the text box item (hosting this very text box), a fill and a border.</summary>
    public class RadTextBox : HostedTextBoxBase, ISupportInitialize
    {
        public RadTextBox()
        {
            // Like Telerik's, a transparent box shows what is behind it.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            ElementTree = new RadElementTree(this);
            TextBoxElement = new RadTextBoxElement(new RadTextBoxItem(this));
            RootElement.Children.Add(TextBoxElement);
        }

        public RadElementTree ElementTree { get; }

        public RootRadElement RootElement => ElementTree.RootElement;

        public RadTextBoxElement TextBoxElement { get; }

        public string ThemeName { get; set; }

        public event TextChangingEventHandler TextChanging
        {
            add { TextBoxElement.TextBoxItem.TextChanging += value; }
            remove { TextBoxElement.TextBoxItem.TextChanging -= value; }
        }

        public RadElement GetChildAt(int index)
        {
            return RootElement.GetChildAt(index);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    /// <summary>A track bar; the colours of its slider area and ticks are kept.</summary>
    public class RadTrackBar : TrackBar, ISupportInitialize
    {
        public RadTrackBar()
        {
            ElementTree = new RadElementTree(this);
        }

        public RadElementTree ElementTree { get; }

        public RootRadElement RootElement => ElementTree.RootElement;

        public string ThemeName { get; set; }

        public Color SliderAreaColor1 { get; set; }

        public Color SliderAreaColor2 { get; set; }

        public Color TicksColor { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    /// <summary>A date picker; the culture, when set, gives the short format; NullableValue is null when no date is set.</summary>
    public class RadDateTimePicker : DateTimePicker, ISupportInitialize
    {
        private CultureInfo culture = CultureInfo.CurrentCulture;
        private DateTimePickerFormat format = DateTimePickerFormat.Long;

        public RadDateTimePicker()
        {
            ElementTree = new RadElementTree(this);
        }

        public RadElementTree ElementTree { get; }

        public RootRadElement RootElement => ElementTree.RootElement;

        public string ThemeName { get; set; }

        public DateTime NullDate { get; set; }

        public CultureInfo Culture
        {
            get { return culture; }
            set
            {
                culture = value ?? CultureInfo.CurrentCulture;
                ApplyFormat();
            }
        }

        public new DateTimePickerFormat Format
        {
            get { return format; }
            set
            {
                format = value;
                ApplyFormat();
            }
        }

        public new DateTime MinDate
        {
            get { return base.MinDate; }
            set { base.MinDate = value < DateTimePicker.MinimumDateTime ? DateTimePicker.MinimumDateTime : value; }
        }

        public new DateTime MaxDate
        {
            get { return base.MaxDate; }
            set { base.MaxDate = value > DateTimePicker.MaximumDateTime ? DateTimePicker.MaximumDateTime : value; }
        }

        public DateTime? NullableValue
        {
            get { return Value == NullDate ? (DateTime?)null : Value; }
            set { Value = value ?? NullDate; }
        }

        public new DateTime Value
        {
            get { return base.Value; }
            set
            {
                DateTime v = value < MinDate ? MinDate : value > MaxDate ? MaxDate : value;
                base.Value = v;
            }
        }

        private void ApplyFormat()
        {
            if (format == DateTimePickerFormat.Short || format == DateTimePickerFormat.Long)
            {
                base.Format = DateTimePickerFormat.Custom;
                CustomFormat = format == DateTimePickerFormat.Short ? culture.DateTimeFormat.ShortDatePattern : culture.DateTimeFormat.LongDatePattern;
            }
            else
            {
                base.Format = format;
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
