using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI;

// The dashboard's Account dialog: whether this copy is activated and with which code, how its licence is
// held, where the companies' data is kept, and the subscription history the licence server last sent.
public sealed class AccountForm : Telerik.WinControls.UI.RadForm {
    private System.ComponentModel.IContainer components;
    private Telerik.WinControls.UI.RadPanel detailsPanel;
    private Telerik.WinControls.UI.RadLabel activationLabel;
    private Telerik.WinControls.UI.RadLabel codeLabel;
    private Telerik.WinControls.UI.RadLabel licenceLabel;
    private Telerik.WinControls.UI.RadLabel dataLabel;
    private Telerik.WinControls.UI.RadLabel subscriptionLabel;
    private Telerik.WinControls.UI.RadGridView historyGridView;
    private Telerik.WinControls.UI.RadPanel buttonPanel;
    private Telerik.WinControls.UI.RadButton closeButton;
    private MainForm owner;
    public AccountForm(MainForm owner) {
        this.owner = owner;
        InitializeComponent();
    }
    private void AccountForm_Load(object sender, EventArgs e) {
        activationLabel.Text = AppConfig.IsOverrideEnabled ? "This copy is activated." : "This copy is not activated: it runs in demo mode.";
        codeLabel.Text = "Activation code: " + (AppConfig.PendingMessage.Length > 0 ? AppConfig.PendingMessage : "none");
        licenceLabel.Text = "Licence: " + (AppConfig.DetermineLicenseMode() == AppConfig.LicenseMode.Licensed ? "data may be kept on a network drive" : "data kept on this computer");
        dataLabel.Text = "Data folder: " + AppConfig.GetDataDirectory();
        if (owner.historyTable.Rows.Count == 0) {
            subscriptionLabel.Text = "Subscription: no history received from the licence server.";
        } else if (owner.HasOverlap || owner.MaxDays <= 0) {
            subscriptionLabel.Text = "Subscription: active.";
        } else {
            subscriptionLabel.Text = "Subscription: ended " + owner.MaxDays + " days ago.";
        }
        historyGridView.DataSource = owner.historyTable;
    }
    protected override void Dispose(bool disposing) {
        if (disposing && (components != null)) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    private void InitializeComponent() {
        detailsPanel = new Telerik.WinControls.UI.RadPanel();
        activationLabel = new Telerik.WinControls.UI.RadLabel();
        codeLabel = new Telerik.WinControls.UI.RadLabel();
        licenceLabel = new Telerik.WinControls.UI.RadLabel();
        dataLabel = new Telerik.WinControls.UI.RadLabel();
        subscriptionLabel = new Telerik.WinControls.UI.RadLabel();
        historyGridView = new Telerik.WinControls.UI.RadGridView();
        buttonPanel = new Telerik.WinControls.UI.RadPanel();
        closeButton = new Telerik.WinControls.UI.RadButton();
        ((System.ComponentModel.ISupportInitialize)detailsPanel).BeginInit();
        detailsPanel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)activationLabel).BeginInit();
        ((System.ComponentModel.ISupportInitialize)codeLabel).BeginInit();
        ((System.ComponentModel.ISupportInitialize)licenceLabel).BeginInit();
        ((System.ComponentModel.ISupportInitialize)dataLabel).BeginInit();
        ((System.ComponentModel.ISupportInitialize)subscriptionLabel).BeginInit();
        ((System.ComponentModel.ISupportInitialize)historyGridView).BeginInit();
        ((System.ComponentModel.ISupportInitialize)historyGridView.MasterTemplate).BeginInit();
        ((System.ComponentModel.ISupportInitialize)buttonPanel).BeginInit();
        buttonPanel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)closeButton).BeginInit();
        ((System.ComponentModel.ISupportInitialize)this).BeginInit();
        SuspendLayout();
        activationLabel.Font = new Font("Segoe UI", 9f, FontStyle.Bold);
        activationLabel.Location = new Point(10, 10);
        activationLabel.Name = "activationLabel";
        activationLabel.TabIndex = 0;
        codeLabel.Location = new Point(10, 34);
        codeLabel.Name = "codeLabel";
        codeLabel.TabIndex = 1;
        licenceLabel.Location = new Point(10, 56);
        licenceLabel.Name = "licenceLabel";
        licenceLabel.TabIndex = 2;
        dataLabel.Location = new Point(10, 78);
        dataLabel.Name = "dataLabel";
        dataLabel.TabIndex = 3;
        subscriptionLabel.Location = new Point(10, 100);
        subscriptionLabel.Name = "subscriptionLabel";
        subscriptionLabel.TabIndex = 4;
        detailsPanel.Controls.Add(activationLabel);
        detailsPanel.Controls.Add(codeLabel);
        detailsPanel.Controls.Add(licenceLabel);
        detailsPanel.Controls.Add(dataLabel);
        detailsPanel.Controls.Add(subscriptionLabel);
        detailsPanel.Dock = DockStyle.Top;
        detailsPanel.Location = new Point(0, 0);
        detailsPanel.Name = "detailsPanel";
        detailsPanel.Size = new Size(520, 126);
        detailsPanel.TabIndex = 0;
        historyGridView.Dock = DockStyle.Fill;
        historyGridView.Location = new Point(0, 126);
        historyGridView.MasterTemplate.AllowAddNewRow = false;
        historyGridView.MasterTemplate.AllowDeleteRow = false;
        historyGridView.MasterTemplate.AllowEditRow = false;
        historyGridView.MasterTemplate.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;
        historyGridView.MasterTemplate.EnableGrouping = false;
        historyGridView.MasterTemplate.ShowRowHeaderColumn = false;
        historyGridView.Name = "historyGridView";
        historyGridView.ReadOnly = true;
        historyGridView.Size = new Size(520, 124);
        historyGridView.TabIndex = 1;
        closeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        closeButton.DialogResult = DialogResult.Cancel;
        closeButton.Location = new Point(442, 3);
        closeButton.Name = "closeButton";
        closeButton.Size = new Size(72, 24);
        closeButton.TabIndex = 0;
        closeButton.Text = "Close";
        buttonPanel.Controls.Add(closeButton);
        buttonPanel.Dock = DockStyle.Bottom;
        buttonPanel.Location = new Point(0, 250);
        buttonPanel.Name = "buttonPanel";
        buttonPanel.Size = new Size(520, 30);
        buttonPanel.TabIndex = 2;
        AutoScaleMode = AutoScaleMode.None;
        CancelButton = closeButton;
        ClientSize = new Size(520, 280);
        Controls.Add(historyGridView);
        Controls.Add(detailsPanel);
        Controls.Add(buttonPanel);
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "AccountForm";
        RootElement.ApplyShapeToControl = true;
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterScreen;
        Text = "Account";
        Load += new EventHandler(AccountForm_Load);
        ((System.ComponentModel.ISupportInitialize)detailsPanel).EndInit();
        detailsPanel.ResumeLayout(false);
        detailsPanel.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)activationLabel).EndInit();
        ((System.ComponentModel.ISupportInitialize)codeLabel).EndInit();
        ((System.ComponentModel.ISupportInitialize)licenceLabel).EndInit();
        ((System.ComponentModel.ISupportInitialize)dataLabel).EndInit();
        ((System.ComponentModel.ISupportInitialize)subscriptionLabel).EndInit();
        ((System.ComponentModel.ISupportInitialize)historyGridView.MasterTemplate).EndInit();
        ((System.ComponentModel.ISupportInitialize)historyGridView).EndInit();
        ((System.ComponentModel.ISupportInitialize)buttonPanel).EndInit();
        buttonPanel.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)closeButton).EndInit();
        ((System.ComponentModel.ISupportInitialize)this).EndInit();
        ResumeLayout(false);
    }
}
