using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI;

// Shown by the dashboard instead of opening a company when the subscription history sent by the licence
// server says the subscription has ended (MaxDays days ago) and no renewal covers today: the history rows.
public sealed class ComparisonDialog : Telerik.WinControls.UI.RadForm {
    private System.ComponentModel.IContainer components;
    private Telerik.WinControls.UI.RadLabel messageLabel;
    private Telerik.WinControls.UI.RadGridView historyGridView;
    private Telerik.WinControls.UI.RadPanel buttonPanel;
    private Telerik.WinControls.UI.RadButton closeButton;
    public int MaxDays;
    public DataTable HistoryTable;
    public ComparisonDialog(MainForm owner) {
        InitializeComponent();
    }
    private void ComparisonDialog_Load(object sender, EventArgs e) {
        messageLabel.Text = "The subscription of this copy ended " + MaxDays + " days ago and has not been renewed: please renew it to go on opening companies.";
        historyGridView.DataSource = HistoryTable;
    }
    protected override void Dispose(bool disposing) {
        if (disposing && (components != null)) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    private void InitializeComponent() {
        messageLabel = new Telerik.WinControls.UI.RadLabel();
        historyGridView = new Telerik.WinControls.UI.RadGridView();
        buttonPanel = new Telerik.WinControls.UI.RadPanel();
        closeButton = new Telerik.WinControls.UI.RadButton();
        ((System.ComponentModel.ISupportInitialize)messageLabel).BeginInit();
        ((System.ComponentModel.ISupportInitialize)historyGridView).BeginInit();
        ((System.ComponentModel.ISupportInitialize)historyGridView.MasterTemplate).BeginInit();
        ((System.ComponentModel.ISupportInitialize)buttonPanel).BeginInit();
        buttonPanel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)closeButton).BeginInit();
        ((System.ComponentModel.ISupportInitialize)this).BeginInit();
        SuspendLayout();
        messageLabel.AutoSize = false;
        messageLabel.Dock = DockStyle.Top;
        messageLabel.Font = new Font("Segoe UI", 9f, FontStyle.Bold);
        messageLabel.ForeColor = Color.Firebrick;
        messageLabel.Location = new Point(0, 0);
        messageLabel.Name = "messageLabel";
        messageLabel.Padding = new Padding(6);
        messageLabel.Size = new Size(520, 56);
        messageLabel.TabIndex = 0;
        historyGridView.Dock = DockStyle.Fill;
        historyGridView.Location = new Point(0, 56);
        historyGridView.MasterTemplate.AllowAddNewRow = false;
        historyGridView.MasterTemplate.AllowDeleteRow = false;
        historyGridView.MasterTemplate.AllowEditRow = false;
        historyGridView.MasterTemplate.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;
        historyGridView.MasterTemplate.EnableGrouping = false;
        historyGridView.MasterTemplate.ShowRowHeaderColumn = false;
        historyGridView.Name = "historyGridView";
        historyGridView.ReadOnly = true;
        historyGridView.Size = new Size(520, 144);
        historyGridView.TabIndex = 1;
        closeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        closeButton.DialogResult = DialogResult.Cancel;
        closeButton.Location = new Point(442, 3);
        closeButton.Name = "closeButton";
        closeButton.Size = new Size(72, 24);
        closeButton.TabIndex = 1;
        closeButton.Text = "Close";
        buttonPanel.Controls.Add(closeButton);
        buttonPanel.Dock = DockStyle.Bottom;
        buttonPanel.Location = new Point(0, 200);
        buttonPanel.Name = "buttonPanel";
        buttonPanel.Size = new Size(520, 30);
        buttonPanel.TabIndex = 2;
        AutoScaleMode = AutoScaleMode.None;
        CancelButton = closeButton;
        ClientSize = new Size(520, 230);
        Controls.Add(historyGridView);
        Controls.Add(messageLabel);
        Controls.Add(buttonPanel);
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "ComparisonDialog";
        RootElement.ApplyShapeToControl = true;
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        Text = "Subscription";
        Load += new EventHandler(ComparisonDialog_Load);
        ((System.ComponentModel.ISupportInitialize)messageLabel).EndInit();
        ((System.ComponentModel.ISupportInitialize)historyGridView.MasterTemplate).EndInit();
        ((System.ComponentModel.ISupportInitialize)historyGridView).EndInit();
        ((System.ComponentModel.ISupportInitialize)buttonPanel).EndInit();
        buttonPanel.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)closeButton).EndInit();
        ((System.ComponentModel.ISupportInitialize)this).EndInit();
        ResumeLayout(false);
    }
}
