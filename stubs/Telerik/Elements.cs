// Stands in for Telerik UI for WinForms (Telerik.WinControls.UI): the visual elements that the Rad
// controls are made of. They hold what is set; items that host a real control pass it on to that control.
using System;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.Primitives;

namespace Telerik.WinControls.UI
{
    /// <summary>An element with a text, an image and a fill that can be switched on and reset.</summary>
    public class LightVisualElement : RadItem
    {
        public static readonly RadProperty DrawFillProperty = new RadProperty("DrawFill", false);

        public static readonly RadProperty NumberOfColorsProperty = new RadProperty("NumberOfColors", 4);

        public bool DrawFill
        {
            get { return (bool)GetValue(DrawFillProperty); }
            set { SetValue(DrawFillProperty, value); }
        }

        public int NumberOfColors
        {
            get { return (int)GetValue(NumberOfColorsProperty); }
            set { SetValue(NumberOfColorsProperty, value); }
        }

        public Image Image { get; set; }

        public ContentAlignment TextAlignment { get; set; } = ContentAlignment.MiddleLeft;

        public ContentAlignment ImageAlignment { get; set; } = ContentAlignment.MiddleLeft;

        public TextImageRelation TextImageRelation { get; set; } = TextImageRelation.Overlay;

        public bool DisableHTMLRendering { get; set; } = true;

        /// <summary>The fill colour to paint with, or empty when nothing is to be filled.</summary>
        internal Color EffectiveFill => DrawFill && HasLocalValue(VisualElement.BackColorProperty) ? BackColor : Color.Empty;

        /// <summary>The text as shown: markup such as "&lt;html&gt;&lt;b&gt;..." is shown without its tags.</summary>
        internal string DisplayText => TextMarkup.ToPlain(Text);
    }

    /// <summary>Telerik's "html-like" text: a text that starts with &lt;html&gt; is shown without its tags.</summary>
    internal static class TextMarkup
    {
        internal static string ToPlain(string text)
        {
            if (string.IsNullOrEmpty(text) || !text.TrimStart().StartsWith("<html>", StringComparison.OrdinalIgnoreCase))
            {
                return text ?? string.Empty;
            }
            System.Text.StringBuilder plain = new System.Text.StringBuilder();
            bool inTag = false;
            foreach (char c in text)
            {
                if (c == '<')
                {
                    inTag = true;
                }
                else if (c == '>')
                {
                    inTag = false;
                }
                else if (!inTag)
                {
                    plain.Append(c);
                }
            }
            return plain.ToString().Replace("&lt;", "<").Replace("&gt;", ">").Replace("&amp;", "&");
        }
    }

    /// <summary>Lays its children out in a row.</summary>
    public class StackLayoutElement : LightVisualElement
    {
    }

    /// <summary>A button element: inside a control it is the control's button; inside a grid cell it is painted and clicked there.</summary>
    public class RadButtonElement : LightVisualElement
    {
        private Button button;

        /// <summary>Whether the button shows its image, its text or both.</summary>
        public DisplayStyle DisplayStyle { get; set; } = DisplayStyle.ImageAndText;

        public RadButtonElement()
        {
            ButtonFillElement = new FillPrimitive();
            TextElement = new TextPrimitive();
            BorderElement = new BorderPrimitive();
            Children.Add(ButtonFillElement);
            Children.Add(TextElement);
            Children.Add(BorderElement);
            Padding = new Padding(2);
        }

        public RadButtonElement(string text)
            : this()
        {
            Text = text;
        }

        public FillPrimitive ButtonFillElement { get; }

        public TextPrimitive TextElement { get; }

        public BorderPrimitive BorderElement { get; }

        /// <summary>The control whose look this element is, when it is a control's main element.</summary>
        internal Control BoundControl { get; set; }

        public override string Text
        {
            get { return BoundControl != null ? BoundControl.Text : base.Text; }
            set
            {
                if (BoundControl != null)
                {
                    BoundControl.Text = TextMarkup.ToPlain(value);
                    return;
                }
                base.Text = value;
            }
        }

        protected internal override void OnElementPropertyChanged(string propertyName)
        {
            Control target = BoundControl ?? button;
            if (target != null)
            {
                switch (propertyName)
                {
                    case "Text":
                        if (target == button)
                        {
                            button.Text = DisplayText;
                        }
                        break;
                    case "ForeColor":
                        target.ForeColor = ForeColor;
                        break;
                    case "Font":
                        target.Font = Font;
                        break;
                    case "Enabled":
                        target.Enabled = Enabled;
                        break;
                    case "Visibility":
                        if (target == button)
                        {
                            target.Visible = IsShown;
                        }
                        break;
                }
            }
            base.OnElementPropertyChanged(propertyName);
        }

        /// <summary>Where the element is hosted outside a cell (an editor), it shows as a real button.</summary>
        internal override Control GetHostedControl()
        {
            if (BoundControl != null)
            {
                return null;
            }
            if (button == null)
            {
                button = new ElementButton();
                button.Text = DisplayText;
                button.Image = Image;
                button.TextImageRelation = TextImageRelation;
                button.Click += (s, e) => RaiseClick(e);
                button.MouseEnter += (s, e) => RaiseMouseEnter();
                button.MouseLeave += (s, e) => RaiseMouseLeave();
            }
            button.Image = Image;
            button.Text = DisplayText;
            return button;
        }

        protected override SizeF MeasureOverride(SizeF availableSize)
        {
            Size textSize = Text.Length == 0 ? Size.Empty : TextRenderer.MeasureText(DisplayText, Font);
            int width = textSize.Width;
            int height = textSize.Height;
            if (Image != null)
            {
                width += Image.Width + (textSize.Width > 0 ? 2 : 0);
                height = Math.Max(height, Image.Height);
            }
            return new SizeF(width + Padding.Horizontal + 4, Math.Max(height, Control.DefaultFont.Height) + Padding.Vertical + 2);
        }

        /// <summary>Paints the element as a button in the rectangle given (grid cells).</summary>
        internal void Paint(Graphics g, Rectangle rect, bool hot)
        {
            if (!IsShown || rect.Width <= 0 || rect.Height <= 0)
            {
                return;
            }
            Color fill = ButtonFillElement.HasLocalValue(VisualElement.BackColorProperty) ? ButtonFillElement.BackColor : SystemColors.Control;
            if (fill.A > 0)
            {
                using (SolidBrush brush = new SolidBrush(hot ? ControlPaint.Light(fill) : fill))
                {
                    g.FillRectangle(brush, rect);
                }
            }
            BorderElement.Paint(g, rect, SystemColors.ControlDark);
            Rectangle content = new Rectangle(rect.X + Padding.Left, rect.Y + Padding.Top, Math.Max(0, rect.Width - Padding.Horizontal), Math.Max(0, rect.Height - Padding.Vertical));
            bool showImage = Image != null && DisplayStyle != DisplayStyle.Text && DisplayStyle != DisplayStyle.None;
            bool showText = Text.Length > 0 && DisplayStyle != DisplayStyle.Image && DisplayStyle != DisplayStyle.None;
            if (showImage)
            {
                Rectangle imageRect = AlignRect(content, Image.Size, !showText ? ContentAlignment.MiddleCenter : ImageAlignment);
                if (TextImageRelation == TextImageRelation.ImageBeforeText && showText)
                {
                    imageRect.X = content.X;
                    content = new Rectangle(content.X + Image.Width + 2, content.Y, Math.Max(0, content.Width - Image.Width - 2), content.Height);
                }
                g.DrawImage(Image, imageRect);
            }
            if (showText)
            {
                TextRenderer.DrawText(g, DisplayText, Font, content, Enabled ? ForeColor : SystemColors.GrayText, Flags(TextAlignment) | TextFormatFlags.EndEllipsis);
            }
        }

        internal static Rectangle AlignRect(Rectangle bounds, Size size, ContentAlignment alignment)
        {
            int x = bounds.X;
            int y = bounds.Y;
            if ((alignment & (ContentAlignment.TopCenter | ContentAlignment.MiddleCenter | ContentAlignment.BottomCenter)) != 0)
            {
                x = bounds.X + (bounds.Width - size.Width) / 2;
            }
            else if ((alignment & (ContentAlignment.TopRight | ContentAlignment.MiddleRight | ContentAlignment.BottomRight)) != 0)
            {
                x = bounds.Right - size.Width;
            }
            if ((alignment & (ContentAlignment.MiddleLeft | ContentAlignment.MiddleCenter | ContentAlignment.MiddleRight)) != 0)
            {
                y = bounds.Y + (bounds.Height - size.Height) / 2;
            }
            else if ((alignment & (ContentAlignment.BottomLeft | ContentAlignment.BottomCenter | ContentAlignment.BottomRight)) != 0)
            {
                y = bounds.Bottom - size.Height;
            }
            return new Rectangle(x, y, size.Width, size.Height);
        }

        internal static TextFormatFlags Flags(ContentAlignment alignment)
        {
            TextFormatFlags flags = TextFormatFlags.SingleLine;
            if ((alignment & (ContentAlignment.TopCenter | ContentAlignment.MiddleCenter | ContentAlignment.BottomCenter)) != 0)
            {
                flags |= TextFormatFlags.HorizontalCenter;
            }
            else if ((alignment & (ContentAlignment.TopRight | ContentAlignment.MiddleRight | ContentAlignment.BottomRight)) != 0)
            {
                flags |= TextFormatFlags.Right;
            }
            if ((alignment & (ContentAlignment.MiddleLeft | ContentAlignment.MiddleCenter | ContentAlignment.MiddleRight)) != 0)
            {
                flags |= TextFormatFlags.VerticalCenter;
            }
            else if ((alignment & (ContentAlignment.BottomLeft | ContentAlignment.BottomCenter | ContentAlignment.BottomRight)) != 0)
            {
                flags |= TextFormatFlags.Bottom;
            }
            return flags;
        }
    }

    /// <summary>A button that does not take the focus, as an element's button inside an editor must not.</summary>
    internal sealed class ElementButton : Button
    {
        internal ElementButton()
        {
            SetStyle(ControlStyles.Selectable, false);
        }
    }

    /// <summary>The main element of a drop-down button, with its arrow and the separator before the arrow.</summary>
    public class RadDropDownButtonElement : RadButtonElement
    {
        public RadDropDownButtonElement()
        {
            ArrowButton = new LightVisualElement();
            ButtonSeparator = new LightVisualElement();
            Children.Add(ButtonSeparator);
            Children.Add(ArrowButton);
        }

        public LightVisualElement ArrowButton { get; }

        public LightVisualElement ButtonSeparator { get; }
    }

    /// <summary>A label element: a text with an image.</summary>
    public class RadLabelElement : LightVisualElement
    {
    }

    /// <summary>The text box inside a RadTextBox or an editor; the text box is hosted, its events are raised by this item.</summary>
    public class HostedTextBoxBase : TextBox
    {
        private string lastText = string.Empty;
        private bool reverting;

        internal RadTextBoxItem Owner { get; set; }

        protected override void OnTextChanged(EventArgs e)
        {
            if (reverting)
            {
                return;
            }
            if (Owner != null && Text != lastText)
            {
                TextChangingEventArgs changing = new TextChangingEventArgs(lastText, Text);
                Owner.RaiseTextChanging(changing);
                if (changing.Cancel)
                {
                    reverting = true;
                    int caret = Math.Max(0, SelectionStart - (Text.Length - lastText.Length));
                    Text = lastText;
                    SelectionStart = Math.Min(caret, Text.Length);
                    reverting = false;
                    return;
                }
            }
            lastText = Text;
            base.OnTextChanged(e);
            Owner?.RaiseTextChanged(e);
        }

        internal void SetTextSilently(string text)
        {
            lastText = text ?? string.Empty;
            reverting = true;
            Text = lastText;
            reverting = false;
        }
    }

    /// <summary>An element that hosts a real control.</summary>
    public class RadHostItem : RadItem
    {
        public RadHostItem(Control c)
        {
            HostedControl = c;
        }

        public Control HostedControl { get; }

        internal override Control GetHostedControl()
        {
            return HostedControl;
        }

        protected override SizeF MeasureOverride(SizeF availableSize)
        {
            return HostedControl.Size;
        }

        protected internal override void OnElementPropertyChanged(string propertyName)
        {
            switch (propertyName)
            {
                case "Visibility":
                    HostedControl.Visible = IsShown;
                    break;
                case "Enabled":
                    HostedControl.Enabled = Enabled;
                    break;
                case "BackColor":
                    HostedControl.BackColor = BackColor;
                    break;
                case "ForeColor":
                    HostedControl.ForeColor = ForeColor;
                    break;
                case "Font":
                    HostedControl.Font = Font;
                    break;
            }
            base.OnElementPropertyChanged(propertyName);
        }
    }

    /// <summary>The text box item: hosts a text box and raises its text and key events as its own.</summary>
    public class RadTextBoxItem : RadHostItem
    {
        public RadTextBoxItem()
            : this(new HostedTextBoxBase())
        {
        }

        internal RadTextBoxItem(HostedTextBoxBase textBox)
            : base(textBox)
        {
            TextBox = textBox;
            textBox.Owner = this;
            textBox.KeyDown += (s, e) => KeyDown?.Invoke(this, e);
        }

        internal HostedTextBoxBase TextBox { get; }

        public bool RouteMessages { get; set; }

        public override string Text
        {
            get { return TextBox.Text; }
            set
            {
                if (TextBox.Text != (value ?? string.Empty))
                {
                    TextBox.Text = value ?? string.Empty;
                }
            }
        }

        public bool Multiline
        {
            get { return TextBox.Multiline; }
            set { TextBox.Multiline = value; }
        }

        public bool AcceptsReturn
        {
            get { return TextBox.AcceptsReturn; }
            set { TextBox.AcceptsReturn = value; }
        }

        public ScrollBars ScrollBars
        {
            get { return TextBox.ScrollBars; }
            set { TextBox.ScrollBars = value; }
        }

        public event TextChangingEventHandler TextChanging;

        public event EventHandler TextChanged;

        public event KeyEventHandler KeyDown;

        public void SelectAll()
        {
            TextBox.SelectAll();
        }

        public void Select(int start, int length)
        {
            TextBox.Select(start, length);
        }

        public bool Focus()
        {
            return TextBox.Focus();
        }

        protected override SizeF MeasureOverride(SizeF availableSize)
        {
            return new SizeF(TextBox.Width, TextBox.PreferredHeight);
        }

        internal void RaiseTextChanging(TextChangingEventArgs e)
        {
            TextChanging?.Invoke(this, e);
        }

        internal void RaiseTextChanged(EventArgs e)
        {
            TextChanged?.Invoke(this, e);
        }
    }

    /// <summary>The element of a RadTextBox: the text box item, its fill and its border.</summary>
    public class RadTextBoxElement : LightVisualElement
    {
        internal RadTextBoxElement(RadTextBoxItem item)
        {
            TextBoxItem = item;
            Fill = new TextBoxFill(item);
            Border = new BorderPrimitive();
            Children.Add(item);
            Children.Add(Fill);
            Children.Add(Border);
        }

        public RadTextBoxItem TextBoxItem { get; }

        /// <summary>The fill behind the text; the text box shows it unless the item has its own back colour.</summary>
        public FillPrimitive Fill { get; }

        internal BorderPrimitive Border { get; }

        public bool Focus()
        {
            return TextBoxItem.Focus();
        }

        public void Select()
        {
            TextBoxItem.TextBox.Select();
        }

        private sealed class TextBoxFill : FillPrimitive
        {
            private readonly RadTextBoxItem item;

            internal TextBoxFill(RadTextBoxItem item)
            {
                this.item = item;
            }

            protected internal override void OnElementPropertyChanged(string propertyName)
            {
                if (propertyName == "BackColor" && !item.HasLocalValue(VisualElement.BackColorProperty))
                {
                    item.HostedControl.BackColor = BackColor;
                }
                base.OnElementPropertyChanged(propertyName);
            }
        }
    }

    /// <summary>An Office 2007 style screen tip: a caption and a main text, shown as a tool tip.</summary>
    public class RadOffice2007ScreenTipElement : LightVisualElement
    {
        public RadOffice2007ScreenTipElement()
        {
            CaptionLabel = new RadLabelElement();
            MainTextLabel = new RadLabelElement();
            Children.Add(CaptionLabel);
            Children.Add(MainTextLabel);
        }

        public RadLabelElement CaptionLabel { get; }

        public RadLabelElement MainTextLabel { get; }

        public bool EnableCustomSize { get; set; }

        /// <summary>The text the tool tip shows: the caption, then the main text under it.</summary>
        internal string TipText
        {
            get
            {
                string caption = CaptionLabel.DisplayText;
                string main = MainTextLabel.DisplayText;
                if (main.Length == 0)
                {
                    return caption;
                }
                return caption.Length == 0 ? main : caption + Environment.NewLine + main;
            }
        }
    }

    /// <summary>Shows the screen tips of a control's items as tool tips when the mouse rests on them.</summary>
    internal sealed class ScreenTipPresenter
    {
        private readonly ToolTip toolTip = new ToolTip();
        private readonly Control control;
        private readonly Func<RadItem> item;
        private readonly Action<ScreenTipNeededEventArgs> raise;

        internal ScreenTipPresenter(Control control, Func<RadItem> item, Action<ScreenTipNeededEventArgs> raise)
        {
            this.control = control;
            this.item = item;
            this.raise = raise;
            control.MouseHover += (s, e) => Show();
            control.MouseLeave += (s, e) => toolTip.Hide(control);
        }

        private void Show()
        {
            RadItem target = item();
            ScreenTipNeededEventArgs args = new ScreenTipNeededEventArgs(target);
            raise(args);
            RadOffice2007ScreenTipElement tip = target.ScreenTip as RadOffice2007ScreenTipElement;
            string text = tip != null ? tip.TipText : target.ToolTipText;
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            toolTip.InitialDelay = args.Delay;
            toolTip.Show(text, control, 0, control.Height + 2, 8000);
        }
    }
}
