// Stands in for Telerik UI for WinForms (Telerik.WinControls): the element tree behind the Rad controls.
// Elements are plain objects that hold what is set; a control reads them when it lays out and paints.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Telerik.WinControls
{
    public enum ElementVisibility { Visible, Hidden, Collapsed }

    public enum ValueResetFlags { Local }

    public enum RadDropDownStyle { DropDown, DropDownList }

    public enum RadAutoSizeMode { FitToAvailableSize, WrapAroundChildren }

    public enum GradientStyles { Solid, Linear }

    public enum BorderBoxStyle { SingleBorder, FourBorders }

    public enum DisplayStyle { None, Text, Image, ImageAndText }

    /// <summary>A property of an element whose local value can be reset.</summary>
    public sealed class RadProperty
    {
        internal RadProperty(string name, object defaultValue)
        {
            Name = name;
            DefaultValue = defaultValue;
        }

        public string Name { get; }

        internal object DefaultValue { get; }
    }

    public class RadElementCollection : Collection<RadElement>
    {
        private readonly RadElement owner;

        internal RadElementCollection(RadElement owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, RadElement item)
        {
            item.Parent?.Children.Remove(item);
            base.InsertItem(index, item);
            item.Parent = owner;
            owner.OnChildrenChanged();
        }

        protected override void RemoveItem(int index)
        {
            RadElement item = this[index];
            base.RemoveItem(index);
            item.Parent = null;
            owner.OnChildrenChanged();
        }

        protected override void ClearItems()
        {
            foreach (RadElement item in this)
            {
                item.Parent = null;
            }
            base.ClearItems();
            owner.OnChildrenChanged();
        }

        protected override void SetItem(int index, RadElement item)
        {
            this[index].Parent = null;
            base.SetItem(index, item);
            item.Parent = owner;
            owner.OnChildrenChanged();
        }

        internal void MoveTo(RadElement item, int index)
        {
            int at = IndexOf(item);
            if (at < 0 || at == index)
            {
                return;
            }
            Items.RemoveAt(at);
            Items.Insert(index, item);
            owner.OnChildrenChanged();
        }
    }

    /// <summary>A node of a control's element tree: layout, look and mouse notifications.</summary>
    public class RadElement
    {
        private readonly Dictionary<RadProperty, object> localValues = new Dictionary<RadProperty, object>();
        private ElementVisibility visibility = ElementVisibility.Visible;
        private bool enabled = true;
        private Size size;
        private Padding padding;
        internal RadElementTree tree;

        internal static readonly RadProperty ForeColorProperty = new RadProperty("ForeColor", Color.Empty);
        internal static readonly RadProperty FontProperty = new RadProperty("Font", null);
        internal static readonly RadProperty BackColorLocalProperty = new RadProperty("BackColor", Color.Empty);

        public RadElement()
        {
            Children = new RadElementCollection(this);
            AutoSize = true;
            CreateChildElements();
        }

        public RadElementCollection Children { get; }

        public RadElement Parent { get; internal set; }

        public RadElementTree ElementTree => tree ?? Parent?.ElementTree;

        public object Tag { get; set; }

        public string Name { get; set; }

        public string AccessibleName { get; set; }

        public string AccessibleDescription { get; set; }

        public bool CanFocus { get; set; }

        public bool StretchVertically { get; set; }

        internal bool StretchHorizontally { get; set; }

        public bool AutoSize { get; set; }

        public RadAutoSizeMode AutoSizeMode { get; set; }

        public bool NotifyParentOnMouseInput { get; set; }

        public SizeF PositionOffset { get; set; }

        public Size MinSize { get; set; }

        public Padding Margin { get; set; }

        public Padding Padding
        {
            get { return padding; }
            set
            {
                padding = value;
                OnElementPropertyChanged("Padding");
            }
        }

        public ElementVisibility Visibility
        {
            get { return visibility; }
            set
            {
                visibility = value;
                OnElementPropertyChanged("Visibility");
            }
        }

        public bool Enabled
        {
            get { return enabled && (Parent == null || Parent.Enabled); }
            set
            {
                enabled = value;
                OnElementPropertyChanged("Enabled");
            }
        }

        public Color BackColor
        {
            get { return (Color)GetValue(BackColorLocalProperty); }
            set { SetValue(BackColorLocalProperty, value); }
        }

        public Color ForeColor
        {
            get
            {
                object local;
                if (localValues.TryGetValue(ForeColorProperty, out local))
                {
                    return (Color)local;
                }
                if (Parent != null)
                {
                    return Parent.ForeColor;
                }
                Control control = ElementTree?.Control;
                return control != null ? control.ForeColor : SystemColors.ControlText;
            }
            set { SetValue(ForeColorProperty, value); }
        }

        public Font Font
        {
            get
            {
                object local;
                if (localValues.TryGetValue(FontProperty, out local))
                {
                    return (Font)local;
                }
                if (Parent != null)
                {
                    return Parent.Font;
                }
                Control control = ElementTree?.Control;
                return control != null ? control.Font : Control.DefaultFont;
            }
            set { SetValue(FontProperty, value); }
        }

        /// <summary>Bounds relative to the parent element, set by Arrange.</summary>
        internal Rectangle Bounds { get; set; }

        public Size Size
        {
            get { return Bounds.Size.IsEmpty ? size : Bounds.Size; }
            set
            {
                size = value;
                Bounds = new Rectangle(Bounds.Location, value);
                OnElementPropertyChanged("Size");
            }
        }

        public SizeF DesiredSize { get; private set; }

        /// <summary>Bounds in the coordinates of the control that hosts the tree.</summary>
        internal Rectangle ControlBoundingRectangle
        {
            get
            {
                Point location = Bounds.Location;
                for (RadElement p = Parent; p != null; p = p.Parent)
                {
                    location.Offset(p.Bounds.Location);
                }
                location.Offset(Point.Round(new PointF(PositionOffset.Width, PositionOffset.Height)));
                return new Rectangle(location, Bounds.Size);
            }
        }

        internal bool IsShown
        {
            get
            {
                for (RadElement e = this; e != null; e = e.Parent)
                {
                    if (e.visibility != ElementVisibility.Visible)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        public event EventHandler Click;

        public event EventHandler MouseEnter;

        public event EventHandler MouseLeave;

        public RadElement GetChildAt(int index)
        {
            return Children[index];
        }

        public void ResetValue(RadProperty property, ValueResetFlags flags)
        {
            if (localValues.Remove(property))
            {
                OnElementPropertyChanged(property.Name);
            }
        }

        internal object GetValue(RadProperty property)
        {
            object value;
            return localValues.TryGetValue(property, out value) ? value : property.DefaultValue;
        }

        internal void SetValue(RadProperty property, object value)
        {
            localValues[property] = value;
            OnElementPropertyChanged(property.Name);
        }

        internal bool HasLocalValue(RadProperty property)
        {
            return localValues.ContainsKey(property);
        }

        public void BringToFront()
        {
            Parent?.Children.MoveTo(this, Parent.Children.Count - 1);
        }

        public void SendToBack()
        {
            Parent?.Children.MoveTo(this, 0);
        }

        public Point LocationToControl()
        {
            return ControlBoundingRectangle.Location;
        }

        internal void Measure(SizeF availableSize)
        {
            SizeF desired = MeasureOverride(availableSize);
            if (!AutoSize && !size.IsEmpty)
            {
                desired = size;
            }
            DesiredSize = new SizeF(desired.Width + Margin.Horizontal, desired.Height + Margin.Vertical);
        }

        public void Arrange(RectangleF finalRect)
        {
            Bounds = Rectangle.Round(finalRect);
            ArrangeOverride(finalRect.Size);
        }

        protected virtual void CreateChildElements()
        {
        }

        protected virtual SizeF MeasureOverride(SizeF availableSize)
        {
            SizeF result = SizeF.Empty;
            SizeF inner = new SizeF(Math.Max(0, availableSize.Width - Padding.Horizontal), Math.Max(0, availableSize.Height - Padding.Vertical));
            foreach (RadElement child in Children)
            {
                if (child.Visibility == ElementVisibility.Collapsed)
                {
                    continue;
                }
                child.Measure(inner);
                result = new SizeF(Math.Max(result.Width, child.DesiredSize.Width), Math.Max(result.Height, child.DesiredSize.Height));
            }
            return new SizeF(result.Width + Padding.Horizontal, result.Height + Padding.Vertical);
        }

        protected virtual SizeF ArrangeOverride(SizeF finalSize)
        {
            foreach (RadElement child in Children)
            {
                ArrangeElement(child, finalSize);
            }
            return finalSize;
        }

        protected RectangleF GetClientRectangle(SizeF finalSize)
        {
            return new RectangleF(Padding.Left, Padding.Top, Math.Max(0, finalSize.Width - Padding.Horizontal), Math.Max(0, finalSize.Height - Padding.Vertical));
        }

        /// <summary>Places a child in the client area: stretched, or at its desired size where it does not stretch.</summary>
        protected void ArrangeElement(RadElement element, SizeF finalSize)
        {
            RectangleF client = GetClientRectangle(finalSize);
            float width = element.StretchHorizontally || element.AutoSizeMode == RadAutoSizeMode.FitToAvailableSize ? client.Width : Math.Min(client.Width, element.DesiredSize.Width);
            float height = element.StretchVertically || element.AutoSizeMode == RadAutoSizeMode.FitToAvailableSize ? client.Height : Math.Min(client.Height, element.DesiredSize.Height);
            if (width <= 0)
            {
                width = client.Width;
            }
            if (height <= 0)
            {
                height = client.Height;
            }
            element.Arrange(new RectangleF(client.Left + element.Margin.Left, client.Top + element.Margin.Top, Math.Max(0, width - element.Margin.Horizontal), Math.Max(0, height - element.Margin.Vertical)));
        }

        /// <summary>Measures and arranges this element in the given rectangle, as a control does when it lays out.</summary>
        internal void Layout(Rectangle bounds)
        {
            Measure(bounds.Size);
            Arrange(bounds);
        }

        internal virtual void OnChildrenChanged()
        {
            ElementTree?.OnTreeChanged();
        }

        /// <summary>Called when a property that shows changes; hosted items and control-bound elements pass it on.</summary>
        protected internal virtual void OnElementPropertyChanged(string propertyName)
        {
            ElementTree?.OnTreeChanged();
        }

        /// <summary>The real control this element shows, where it hosts one.</summary>
        internal virtual Control GetHostedControl()
        {
            return null;
        }

        internal RadElement HitTest(Point point)
        {
            if (!IsShown)
            {
                return null;
            }
            for (int i = Children.Count - 1; i >= 0; i--)
            {
                RadElement found = Children[i].HitTest(point);
                if (found != null)
                {
                    return found;
                }
            }
            return ControlBoundingRectangle.Contains(point) ? this : null;
        }

        internal void RaiseClick(EventArgs e)
        {
            OnClick(e);
        }

        protected virtual void OnClick(EventArgs e)
        {
            if (Enabled)
            {
                Click?.Invoke(this, e);
            }
        }

        internal void RaiseMouseEnter()
        {
            MouseEnter?.Invoke(this, EventArgs.Empty);
        }

        internal void RaiseMouseLeave()
        {
            MouseLeave?.Invoke(this, EventArgs.Empty);
        }

        internal IEnumerable<RadElement> Descendants()
        {
            foreach (RadElement child in Children)
            {
                yield return child;
                foreach (RadElement inner in child.Descendants())
                {
                    yield return inner;
                }
            }
        }
    }

    public class VisualElement : RadElement
    {
        public static readonly RadProperty BackColorProperty = BackColorLocalProperty;

        public SmoothingMode SmoothingMode { get; set; }
    }

    /// <summary>An element that the user acts on: it has a text, a tool tip and a screen tip, and can be clicked.</summary>
    public class RadItem : VisualElement
    {
        private string text = string.Empty;

        public virtual string Text
        {
            get { return text; }
            set
            {
                text = value ?? string.Empty;
                OnElementPropertyChanged("Text");
            }
        }

        public string ToolTipText { get; set; }

        public RadElement ScreenTip { get; set; }

        internal void PerformClick()
        {
            OnClick(EventArgs.Empty);
        }

        protected override SizeF MeasureOverride(SizeF availableSize)
        {
            SizeF children = base.MeasureOverride(availableSize);
            Size textSize = Text.Length == 0 ? Size.Empty : TextRenderer.MeasureText(Text, Font);
            return new SizeF(Math.Max(children.Width, textSize.Width + Padding.Horizontal), Math.Max(children.Height, textSize.Height + Padding.Vertical));
        }
    }

    /// <summary>The root of a control's element tree; what is set on it goes to the control.</summary>
    public class RootRadElement : RadItem
    {
        public bool ApplyShapeToControl { get; set; }

        protected internal override void OnElementPropertyChanged(string propertyName)
        {
            Control control = ElementTree?.Control;
            if (control != null)
            {
                switch (propertyName)
                {
                    case "ForeColor":
                        control.ForeColor = ForeColor;
                        break;
                    case "BackColor":
                        control.BackColor = BackColor;
                        break;
                    case "Font":
                        control.Font = Font;
                        break;
                    case "Padding":
                        control.Padding = Padding;
                        break;
                }
            }
            base.OnElementPropertyChanged(propertyName);
        }
    }

    /// <summary>The control a tree belongs to, with the tool tip it shows.</summary>
    public interface IComponentTreeHandler
    {
        ComponentBehavior Behavior { get; }
    }

    public sealed class ComponentBehavior
    {
        internal ComponentBehavior()
        {
        }

        public ToolTip ToolTip { get; } = new ToolTip();
    }

    /// <summary>The element tree of one control.</summary>
    public sealed class RadElementTree : IComponentTreeHandler
    {
        private readonly ComponentBehavior behavior = new ComponentBehavior();

        internal RadElementTree(Control control)
        {
            Control = control;
            RootElement = new RootRadElement();
            RootElement.tree = this;
        }

        public Control Control { get; }

        public RootRadElement RootElement { get; }

        public IComponentTreeHandler ComponentTreeHandler => this;

        ComponentBehavior IComponentTreeHandler.Behavior => behavior;

        internal event EventHandler TreeChanged;

        public RadElement GetElementAtPoint(Point point)
        {
            return RootElement.HitTest(point);
        }

        internal void OnTreeChanged()
        {
            TreeChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>Resolves the types that themes name; the themes are names and nothing more.</summary>
    public sealed class RadTypeResolver
    {
        private RadTypeResolver()
        {
        }

        public static RadTypeResolver Instance { get; } = new RadTypeResolver();

        public bool ResolveTypesInCurrentAssembly { get; set; }
    }

    public class TextChangingEventArgs : CancelEventArgs
    {
        public TextChangingEventArgs(string oldValue, string newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public string OldValue { get; }

        public string NewValue { get; }
    }

    public delegate void TextChangingEventHandler(object sender, TextChangingEventArgs e);

    public class ScreenTipNeededEventArgs : EventArgs
    {
        public ScreenTipNeededEventArgs(RadItem item)
        {
            Item = item;
        }

        public RadItem Item { get; }

        public int Delay { get; set; }
    }

    public delegate void ScreenTipNeededEventHandler(object sender, ScreenTipNeededEventArgs e);

    public class ToolTipTextNeededEventArgs : EventArgs
    {
        public ToolTipTextNeededEventArgs(string toolTipText)
        {
            ToolTipText = toolTipText;
        }

        public string ToolTipText { get; set; }
    }

    public delegate void ToolTipTextNeededEventHandler(object sender, ToolTipTextNeededEventArgs e);
}

namespace Telerik.WinControls
{
    /// <summary>A rounded rectangle shape that a control can take.</summary>
    public class RoundRectShape : Component
    {
    }
}

namespace Telerik.WinControls.Layouts
{
    /// <summary>A panel of an element's layout (the parts of a menu item are laid out in such panels).</summary>
    public class LayoutPanel : RadElement
    {
    }
}
