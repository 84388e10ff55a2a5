// Stands in for Telerik UI for WinForms (Telerik.WinControls.UI.Docking): RadDock with its tool and document
// windows, shown as tabbed panels in split containers.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Telerik.WinControls.UI.Docking
{
    public class DockWindowEventArgs : EventArgs
    {
        public DockWindowEventArgs(DockWindow dockWindow)
        {
            DockWindow = dockWindow;
        }

        public DockWindow DockWindow { get; }
    }

    public delegate void DockWindowEventHandler(object sender, DockWindowEventArgs e);

    public class SelectedTabChangedEventArgs : EventArgs
    {
    }

    public delegate void SelectedTabChangedEventHandler(object sender, SelectedTabChangedEventArgs e);

    public class ContextMenuDisplayingEventArgs : CancelEventArgs
    {
    }

    /// <summary>A window of a dock: a panel shown as a tab of its tab strip; Show and Hide put it in and out.</summary>
    public class DockWindow : Panel
    {
        private bool shown = true;

        internal DockTabStrip Strip => Parent as DockTabStrip;

        /// <summary>The window's height; in a strip laid out one above another, the strip keeps it.</summary>
        public new int Height
        {
            get { return base.Height; }
            set
            {
                base.Height = value;
                DockTabStrip strip = Strip;
                if (strip != null && (strip.Parent as RadSplitContainer)?.Orientation == Orientation.Horizontal)
                {
                    strip.FixedExtent = value;
                    strip.Parent.PerformLayout();
                }
            }
        }

        internal bool IsShownInStrip => shown;

        public new void Show()
        {
            shown = true;
            Strip?.ShowWindow(this);
        }

        public new void Hide()
        {
            shown = false;
            Strip?.HideWindow(this);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Strip?.RefreshTabs();
        }
    }

    public class ToolWindow : DockWindow
    {
    }

    public class DocumentWindow : DockWindow
    {
    }

    /// <summary>A split panel that shows its windows as tabs, one at a time; tool windows can be closed from their tab.</summary>
    public class DockTabStrip : SplitPanel
    {
        private readonly ToolStrip tabs = new ToolStrip();
        private DockWindow selected;

        public DockTabStrip()
        {
            tabs.Dock = DockStyle.Top;
            tabs.GripStyle = ToolStripGripStyle.Hidden;
            Controls.Add(tabs);
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            DockWindow window = e.Control as DockWindow;
            if (window != null)
            {
                window.Dock = DockStyle.Fill;
                if (window.IsShownInStrip)
                {
                    Select(window);
                }
                else
                {
                    window.Visible = false;
                }
                RefreshTabs();
            }
        }

        internal void ShowWindow(DockWindow window)
        {
            Collapsed = false;
            Select(window);
            RefreshTabs();
        }

        internal void HideWindow(DockWindow window)
        {
            window.Visible = false;
            if (selected == window)
            {
                DockWindow next = null;
                foreach (Control control in Controls)
                {
                    DockWindow other = control as DockWindow;
                    if (other != null && other != window && other.IsShownInStrip)
                    {
                        next = other;
                    }
                }
                selected = null;
                if (next != null)
                {
                    Select(next);
                }
            }
            RefreshTabs();
            if (selected == null)
            {
                Collapsed = true;
            }
        }

        private void Select(DockWindow window)
        {
            if (selected == window)
            {
                window.Visible = true;
                return;
            }
            foreach (Control control in Controls)
            {
                DockWindow other = control as DockWindow;
                if (other != null)
                {
                    other.Visible = other == window;
                }
            }
            selected = window;
            window.BringToFront();
            Dock()?.OnSelectedTabChanged();
        }

        private RadDock Dock()
        {
            for (Control c = Parent; c != null; c = c.Parent)
            {
                RadDock dock = c as RadDock;
                if (dock != null)
                {
                    return dock;
                }
            }
            return null;
        }

        internal void RefreshTabs()
        {
            tabs.Items.Clear();
            foreach (Control control in Controls)
            {
                DockWindow window = control as DockWindow;
                if (window == null || !window.IsShownInStrip)
                {
                    continue;
                }
                ToolStripButton tab = new ToolStripButton(window.Text);
                tab.Checked = window == selected;
                tab.Click += (s, e) => Select(window);
                tabs.Items.Add(tab);
                if (window is ToolWindow)
                {
                    ToolStripButton close = new ToolStripButton("\u00D7");
                    close.Click += (s, e) =>
                    {
                        window.Hide();
                        Dock()?.OnDockWindowClosed(window);
                    };
                    tabs.Items.Add(close);
                }
            }
        }
    }

    public class ToolTabStrip : DockTabStrip
    {
    }

    public class DocumentTabStrip : DockTabStrip
    {
    }

    /// <summary>The part of a dock that holds the document tab strips.</summary>
    public class DocumentContainer : RadSplitContainer
    {
    }

    /// <summary>A dock: a split container of tool tab strips and the document container.</summary>
    public class RadDock : RadSplitContainer
    {
        public event DockWindowEventHandler DockWindowClosed;

        public event SelectedTabChangedEventHandler SelectedTabChanged;

        internal void OnDockWindowClosed(DockWindow window)
        {
            DockWindowClosed?.Invoke(this, new DockWindowEventArgs(window));
        }

        internal void OnSelectedTabChanged()
        {
            SelectedTabChanged?.Invoke(this, new SelectedTabChangedEventArgs());
        }
    }
}
