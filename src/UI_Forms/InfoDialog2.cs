using System;
using Telerik.WinControls.UI;
using System.Drawing;
using System.Windows.Forms;

// The information of the dashboard's Info button: the notice that the program shows at start, in a window
// that stays open beside the dashboard.
public sealed class InfoDialog2 : Telerik.WinControls.UI.RadForm {
    private System.ComponentModel.IContainer components;
    private Telerik.WinControls.UI.RadButton closeButton;
    private Telerik.WinControls.UI.RadPanel radPanel1;
    private Telerik.WinControls.UI.RadLabel radLabel1;
    public InfoDialog2() {
        InitializeComponent();
    }
    private void closeButton_Click(object sender, EventArgs e) {
        Close();
    }
    private void InfoDialog2_Load(object sender, EventArgs e) {
        radLabel1.Text = StringResolver.ResolveString(-1195699176);
    }
    protected override void Dispose(bool disposing) {
        if (disposing && (components != null)) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    private void InitializeComponent() {
        closeButton = new Telerik.WinControls.UI.RadButton();
        radPanel1 = new Telerik.WinControls.UI.RadPanel();
        radLabel1 = new Telerik.WinControls.UI.RadLabel();
        ((System.ComponentModel.ISupportInitialize)closeButton).BeginInit();
        ((System.ComponentModel.ISupportInitialize)radPanel1).BeginInit();
        radPanel1.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)radLabel1).BeginInit();
        ((System.ComponentModel.ISupportInitialize)this).BeginInit();
        SuspendLayout();
        closeButton.Anchor = AnchorStyles.Bottom;
        closeButton.Location = new Point(123, 5);
        closeButton.Name = "closeButton";
        closeButton.Size = new Size(103, 24);
        closeButton.TabIndex = 0;
        closeButton.Text = "Close";
        closeButton.Click += new EventHandler(closeButton_Click);
        radPanel1.Controls.Add(closeButton);
        radPanel1.Dock = DockStyle.Bottom;
        radPanel1.Location = new Point(0, 220);
        radPanel1.Name = "radPanel1";
        radPanel1.Size = new Size(349, 35);
        radPanel1.TabIndex = 0;
        radLabel1.AutoSize = false;
        radLabel1.BackColor = Color.FromArgb(234, 239, 255);
        radLabel1.Dock = DockStyle.Fill;
        radLabel1.Location = new Point(0, 0);
        radLabel1.Name = "radLabel1";
        radLabel1.Padding = new Padding(10);
        radLabel1.Size = new Size(349, 220);
        radLabel1.TabIndex = 1;
        radLabel1.TextAlignment = ContentAlignment.MiddleCenter;
        AcceptButton = closeButton;
        AutoScaleDimensions = new SizeF(6f, 13f);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size(349, 255);
        Controls.Add(radLabel1);
        Controls.Add(radPanel1);
        FormBorderStyle = FormBorderStyle.FixedToolWindow;
        Name = "InfoDialog2";
        RootElement.ApplyShapeToControl = true;
        StartPosition = FormStartPosition.CenterScreen;
        Text = "Information";
        Load += new EventHandler(InfoDialog2_Load);
        ((System.ComponentModel.ISupportInitialize)closeButton).EndInit();
        ((System.ComponentModel.ISupportInitialize)radPanel1).EndInit();
        radPanel1.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)radLabel1).EndInit();
        ((System.ComponentModel.ISupportInitialize)this).EndInit();
        ResumeLayout(false);
    }
}
