using System;
using Telerik.WinControls.UI;
using System.Drawing;
using System.Windows.Forms;

// The dashboard's About dialog: the program and its version, the financial year it covers, whether this
// copy is activated, and where to write for support.
public sealed class AboutForm : Telerik.WinControls.UI.RadForm {
    private System.ComponentModel.IContainer components;
    private Telerik.WinControls.UI.RadButton okButton;
    private Telerik.WinControls.UI.RadPanel radPanel1;
    private Telerik.WinControls.UI.RadLabel titleLabel;
    private Telerik.WinControls.UI.RadLabel yearLabel;
    private Telerik.WinControls.UI.RadLabel licenceLabel;
    private Telerik.WinControls.UI.RadLabel supportLabel;
    public AboutForm() {
        InitializeComponent();
    }
    private void AboutForm_Load(object sender, EventArgs e) {
        titleLabel.Text = AppConfig.GetRemoteUrl();
        yearLabel.Text = "Financial year " + AppConfig.GetTrialStartDate().ToShortDateString() + " - " + AppConfig.GetTrialEndDate().ToShortDateString();
        licenceLabel.Text = AppConfig.IsOverrideEnabled ? "This copy is activated." : "This copy is not activated: it runs in demo mode.";
        supportLabel.Text = "Support: " + AppConfig.ServiceEndpoint;
    }
    private void okButton_Click(object sender, EventArgs e) {
        Close();
    }
    protected override void Dispose(bool disposing) {
        if (disposing && (components != null)) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    private void InitializeComponent() {
        okButton = new Telerik.WinControls.UI.RadButton();
        radPanel1 = new Telerik.WinControls.UI.RadPanel();
        titleLabel = new Telerik.WinControls.UI.RadLabel();
        yearLabel = new Telerik.WinControls.UI.RadLabel();
        licenceLabel = new Telerik.WinControls.UI.RadLabel();
        supportLabel = new Telerik.WinControls.UI.RadLabel();
        ((System.ComponentModel.ISupportInitialize)okButton).BeginInit();
        ((System.ComponentModel.ISupportInitialize)radPanel1).BeginInit();
        radPanel1.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)titleLabel).BeginInit();
        ((System.ComponentModel.ISupportInitialize)yearLabel).BeginInit();
        ((System.ComponentModel.ISupportInitialize)licenceLabel).BeginInit();
        ((System.ComponentModel.ISupportInitialize)supportLabel).BeginInit();
        ((System.ComponentModel.ISupportInitialize)this).BeginInit();
        SuspendLayout();
        okButton.Anchor = AnchorStyles.Bottom;
        okButton.Location = new Point(123, 5);
        okButton.Name = "okButton";
        okButton.Size = new Size(103, 24);
        okButton.TabIndex = 0;
        okButton.Text = "OK";
        okButton.Click += new EventHandler(okButton_Click);
        radPanel1.Controls.Add(okButton);
        radPanel1.Dock = DockStyle.Bottom;
        radPanel1.Location = new Point(0, 130);
        radPanel1.Name = "radPanel1";
        radPanel1.Size = new Size(349, 35);
        radPanel1.TabIndex = 0;
        titleLabel.AutoSize = false;
        titleLabel.Font = new Font("Segoe UI", 12f, FontStyle.Bold);
        titleLabel.Location = new Point(12, 12);
        titleLabel.Name = "titleLabel";
        titleLabel.Size = new Size(325, 28);
        titleLabel.TabIndex = 1;
        titleLabel.TextAlignment = ContentAlignment.MiddleCenter;
        yearLabel.AutoSize = false;
        yearLabel.Location = new Point(12, 48);
        yearLabel.Name = "yearLabel";
        yearLabel.Size = new Size(325, 18);
        yearLabel.TabIndex = 2;
        yearLabel.TextAlignment = ContentAlignment.MiddleCenter;
        licenceLabel.AutoSize = false;
        licenceLabel.Location = new Point(12, 72);
        licenceLabel.Name = "licenceLabel";
        licenceLabel.Size = new Size(325, 18);
        licenceLabel.TabIndex = 3;
        licenceLabel.TextAlignment = ContentAlignment.MiddleCenter;
        supportLabel.AutoSize = false;
        supportLabel.Location = new Point(12, 96);
        supportLabel.Name = "supportLabel";
        supportLabel.Size = new Size(325, 18);
        supportLabel.TabIndex = 4;
        supportLabel.TextAlignment = ContentAlignment.MiddleCenter;
        AcceptButton = okButton;
        AutoScaleDimensions = new SizeF(6f, 13f);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size(349, 165);
        Controls.Add(titleLabel);
        Controls.Add(yearLabel);
        Controls.Add(licenceLabel);
        Controls.Add(supportLabel);
        Controls.Add(radPanel1);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "AboutForm";
        RootElement.ApplyShapeToControl = true;
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterScreen;
        Text = "About";
        Load += new EventHandler(AboutForm_Load);
        ((System.ComponentModel.ISupportInitialize)okButton).EndInit();
        ((System.ComponentModel.ISupportInitialize)radPanel1).EndInit();
        radPanel1.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)titleLabel).EndInit();
        ((System.ComponentModel.ISupportInitialize)yearLabel).EndInit();
        ((System.ComponentModel.ISupportInitialize)licenceLabel).EndInit();
        ((System.ComponentModel.ISupportInitialize)supportLabel).EndInit();
        ((System.ComponentModel.ISupportInitialize)this).EndInit();
        ResumeLayout(false);
    }
}
