// Stands in for Telerik UI for WinForms (Telerik.WinControls.UI): page views, split containers and split
// panels, laid out on Windows Forms panels.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    /// <summary>The tab of a page in a page view; collapsing it hides the tab.</summary>
    public class RadPageViewItem : LightVisualElement
    {
        internal RadPageViewItem(RadPageViewPage page)
        {
            Page = page;
            Header = new RadioButton();
            Header.Appearance = Appearance.Button;
            Header.AutoSize = true;
            Header.TextAlign = ContentAlignment.MiddleCenter;
            Header.Text = page.Text;
            Header.Click += (s, e) => Page.Owner?.SetSelectedPage(Page);
        }

        internal RadPageViewPage Page { get; }

        internal RadioButton Header { get; }

        protected internal override void OnElementPropertyChanged(string propertyName)
        {
            if (propertyName == "Visibility")
            {
                Header.Visible = Visibility == ElementVisibility.Visible;
            }
            base.OnElementPropertyChanged(propertyName);
        }
    }

    /// <summary>A page of a page view: a panel with its tab (Item).</summary>
    public class RadPageViewPage : Panel
    {
        public RadPageViewPage()
        {
            Item = new RadPageViewItem(this);
        }

        public RadPageViewItem Item { get; }

        internal RadPageView Owner => Parent as RadPageView;

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Item.Header.Text = Text;
            Item.Text = Text;
        }
    }

    /// <summary>A page view: a row of tabs over the selected page.</summary>
    public class RadPageView : RadControl
    {
        private readonly FlowLayoutPanel strip = new FlowLayoutPanel();
        private RadPageViewPage selectedPage;

        public RadPageView()
        {
            strip.Dock = DockStyle.Top;
            strip.AutoSize = true;
            strip.WrapContents = false;
            strip.Padding = new Padding(0);
            Controls.Add(strip);
        }

        public RadPageViewPage SelectedPage
        {
            get { return selectedPage; }
            set { SetSelectedPage(value); }
        }

        internal void SetSelectedPage(RadPageViewPage page)
        {
            if (page != null && page.Parent != this)
            {
                return;
            }
            selectedPage = page;
            foreach (Control control in Controls)
            {
                RadPageViewPage each = control as RadPageViewPage;
                if (each != null)
                {
                    each.Visible = each == page;
                    each.Item.Header.Checked = each == page;
                }
            }
            page?.BringToFront();
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            RadPageViewPage page = e.Control as RadPageViewPage;
            if (page == null)
            {
                return;
            }
            page.Dock = DockStyle.Fill;
            strip.Controls.Add(page.Item.Header);
            page.Item.Header.Visible = page.Item.Visibility == ElementVisibility.Visible;
            if (selectedPage == null)
            {
                SetSelectedPage(page);
            }
            else
            {
                page.Visible = false;
            }
            page.BringToFront();
        }

        protected override void OnControlRemoved(ControlEventArgs e)
        {
            base.OnControlRemoved(e);
            RadPageViewPage page = e.Control as RadPageViewPage;
            if (page == null)
            {
                return;
            }
            strip.Controls.Remove(page.Item.Header);
            if (page == selectedPage)
            {
                RadPageViewPage next = null;
                foreach (Control control in Controls)
                {
                    next = next ?? control as RadPageViewPage;
                }
                SetSelectedPage(next);
            }
        }
    }

    /// <summary>A panel of a split container; a collapsed panel is hidden and the others take its room.</summary>
    public class SplitPanel : RadControl
    {
        private bool collapsed;

        public bool Collapsed
        {
            get { return collapsed; }
            set
            {
                collapsed = value;
                Visible = !value;
                (Parent as RadSplitContainer)?.PerformLayout();
            }
        }

        /// <summary>The size the panel keeps along the container's orientation (0: it shares what is left).</summary>
        internal int FixedExtent { get; set; }
    }

    /// <summary>Lays its split panels out side by side (or one above the other), with splitters to drag between them.</summary>
    public class RadSplitContainer : SplitPanel
    {
        private const int SplitterWidth = 4;
        private Orientation orientation = Orientation.Vertical;
        private int dragIndex = -1;
        private int dragStart;
        private int dragExtent;

        public Orientation Orientation
        {
            get { return orientation; }
            set
            {
                orientation = value;
                PerformLayout();
            }
        }

        private List<SplitPanel> ShownPanels()
        {
            List<SplitPanel> panels = new List<SplitPanel>();
            for (int i = 0; i < Controls.Count; i++)
            {
                SplitPanel panel = Controls[i] as SplitPanel;
                if (panel != null && !panel.Collapsed && panel.Visible)
                {
                    panels.Add(panel);
                }
            }
            return panels;
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            SplitPanel panel = e.Control as SplitPanel;
            if (panel != null)
            {
                panel.Dock = DockStyle.None;
                panel.VisibleChanged += (s, a) => PerformLayout();
            }
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            List<SplitPanel> panels = ShownPanels();
            if (panels.Count == 0)
            {
                return;
            }
            bool sideBySide = orientation == Orientation.Vertical;
            int total = (sideBySide ? ClientSize.Width : ClientSize.Height) - SplitterWidth * (panels.Count - 1);
            int fixedTotal = 0;
            int sharing = 0;
            foreach (SplitPanel panel in panels)
            {
                if (panel.FixedExtent > 0)
                {
                    fixedTotal += panel.FixedExtent;
                }
                else
                {
                    sharing++;
                }
            }
            int share = sharing == 0 ? 0 : Math.Max(0, (total - fixedTotal) / sharing);
            int position = 0;
            for (int i = 0; i < panels.Count; i++)
            {
                SplitPanel panel = panels[i];
                int extent = panel.FixedExtent > 0 ? panel.FixedExtent : share;
                if (i == panels.Count - 1)
                {
                    extent = Math.Max(0, total + SplitterWidth * (panels.Count - 1) - position);
                }
                panel.Bounds = sideBySide ? new Rectangle(position, 0, extent, ClientSize.Height) : new Rectangle(0, position, ClientSize.Width, extent);
                position += extent + SplitterWidth;
            }
        }

        private int SplitterAt(Point point)
        {
            List<SplitPanel> panels = ShownPanels();
            for (int i = 0; i < panels.Count - 1; i++)
            {
                int edge = orientation == Orientation.Vertical ? panels[i].Right : panels[i].Bottom;
                int at = orientation == Orientation.Vertical ? point.X : point.Y;
                if (at >= edge && at < edge + SplitterWidth)
                {
                    return i;
                }
            }
            return -1;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            dragIndex = SplitterAt(e.Location);
            if (dragIndex >= 0)
            {
                SplitPanel panel = ShownPanels()[dragIndex];
                dragStart = orientation == Orientation.Vertical ? e.X : e.Y;
                dragExtent = orientation == Orientation.Vertical ? panel.Width : panel.Height;
                Capture = true;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (dragIndex >= 0)
            {
                int at = orientation == Orientation.Vertical ? e.X : e.Y;
                ShownPanels()[dragIndex].FixedExtent = Math.Max(10, dragExtent + at - dragStart);
                PerformLayout();
                return;
            }
            Cursor = SplitterAt(e.Location) >= 0 ? (orientation == Orientation.Vertical ? Cursors.VSplit : Cursors.HSplit) : Cursors.Default;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            dragIndex = -1;
            Capture = false;
        }
    }
}
