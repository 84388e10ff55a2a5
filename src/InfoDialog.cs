/*
 * Shows a message in a label that fills the form, with one button that closes it. The constructor
 * centers and bolds the title text. The Load handler replaces the label text set in
 * InitializeComponent with another resolved string each time the form loads.
 */
using System;
using Telerik.WinControls.UI;
using System.Drawing;
using System.Windows.Forms;

public sealed class InfoDialog : Telerik.WinControls.UI.RadForm {
    private System.ComponentModel.IContainer components;
    private Telerik.WinControls.UI.RadButton rbiptal;
    private Telerik.WinControls.UI.RadPanel radPanel1;
    private Telerik.WinControls.UI.RadLabel radLabel1;
    public InfoDialog() {
        InitializeComponent();
        base.FormElement.TitleBar.TitlePrimitive.TextAlignment = ContentAlignment.MiddleCenter;
        base.FormElement.TitleBar.TitlePrimitive.AutoSize = false;
        base.FormElement.TitleBar.TitlePrimitive.Size = new Size(Width, 27);
        base.FormElement.TitleBar.TitlePrimitive.Font = new Font(StringResolver.ResolveString(-1195699158), 10f, FontStyle.Bold);
    }
    private void Rbcopyclick1(object sender, EventArgs e) {
        Close();
    }
    /// <summary>
    /// Wired to the Load event, not to a button click, despite its name.
    /// </summary>
    private void RbUpdateRefarrencesdilClicked_Click1(object sender, EventArgs e) {
        radLabel1.Text = StringResolver.ResolveString(-1195699176);
    }
    protected override void Dispose(bool disposing) {
        if (disposing && (components != null)) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    private void InitializeComponent() {
        rbiptal = new Telerik.WinControls.UI.RadButton();
        radPanel1 = new Telerik.WinControls.UI.RadPanel();
        radLabel1 = new Telerik.WinControls.UI.RadLabel();
        ((System.ComponentModel.ISupportInitialize)rbiptal).BeginInit();
        ((System.ComponentModel.ISupportInitialize)radPanel1).BeginInit();
        radPanel1.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)radLabel1).BeginInit();
        ((System.ComponentModel.ISupportInitialize)this).BeginInit();
        SuspendLayout();
        rbiptal.Anchor = AnchorStyles.Bottom;
        rbiptal.Location = new Point(123, 5);
        rbiptal.Name = StringResolver.ResolveString(-1195697581);
        rbiptal.Size = new Size(103, 24);
        rbiptal.TabIndex = 0;
        rbiptal.Text = StringResolver.ResolveString(-1195686478);
        rbiptal.Click += new EventHandler(Rbcopyclick1);
        radPanel1.Controls.Add(rbiptal);
        radPanel1.Dock = DockStyle.Bottom;
        radPanel1.Location = new Point(0, 220);
        radPanel1.Name = StringResolver.ResolveString(-1195683215);
        radPanel1.Size = new Size(349, 35);
        radPanel1.TabIndex = 0;
        radLabel1.AutoSize = false;
        radLabel1.BackColor = Color.FromArgb(234, 239, 255);
        radLabel1.Dock = DockStyle.Fill;
        radLabel1.Font = new Font(StringResolver.ResolveString(-1195683784), 8.5f);
        radLabel1.Location = new Point(0, 0);
        radLabel1.Name = StringResolver.ResolveString(-1195697593);
        radLabel1.Size = new Size(349, 220);
        radLabel1.TabIndex = 1;
        radLabel1.Text = StringResolver.ResolveString(-1195697611);
        radLabel1.TextAlignment = ContentAlignment.MiddleCenter;
        AcceptButton = rbiptal;
        AutoScaleDimensions = new SizeF(6f, 13f);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size(349, 255);
        ControlBox = false;
        Controls.Add(radLabel1);
        Controls.Add(radPanel1);
        Name = StringResolver.ResolveString(-1195697602);
        RootElement.ApplyShapeToControl = true;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterScreen;
        Text = StringResolver.ResolveString(-1195697623);
        ThemeName = StringResolver.ResolveString(-1195683687);
        Load += new EventHandler(RbUpdateRefarrencesdilClicked_Click1);
        ((System.ComponentModel.ISupportInitialize)rbiptal).EndInit();
        ((System.ComponentModel.ISupportInitialize)radPanel1).EndInit();
        radPanel1.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)radLabel1).EndInit();
        ((System.ComponentModel.ISupportInitialize)this).EndInit();
        ResumeLayout(false);
    }
}
