using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI;

// The usage of the counted activation keys (ActivationManager.EntryTable, read again from the registry):
// per key, how many companies it allows and how many it has counted, with the totals.
public sealed class CounterForm : Telerik.WinControls.UI.RadForm {
    private System.ComponentModel.IContainer components;
    private Telerik.WinControls.UI.RadGridView entriesGridView;
    private Telerik.WinControls.UI.RadLabel totalsLabel;
    private Telerik.WinControls.UI.RadButton closeButton;
    private Telerik.WinControls.UI.RadPanel buttonPanel;
    public CounterForm() {
        InitializeComponent();
    }
    private void CounterForm_Load(object sender, EventArgs e) {
        ActivationManager.LoadEntries();
        entriesGridView.DataSource = ActivationManager.EntryTable;
        totalsLabel.Text = "Allowed: " + AppConfig.GetBatchSize() + "    Used: " + AppConfig.GetRetryCount() + "    Remaining: " + (AppConfig.GetBatchSize() - AppConfig.GetRetryCount());
    }
    protected override void Dispose(bool disposing) {
        if (disposing && (components != null)) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    private void InitializeComponent() {
        Telerik.WinControls.UI.GridViewTextBoxColumn column1 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
        Telerik.WinControls.UI.GridViewTextBoxColumn column2 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
        Telerik.WinControls.UI.GridViewTextBoxColumn column3 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
        Telerik.WinControls.UI.GridViewTextBoxColumn column4 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
        entriesGridView = new Telerik.WinControls.UI.RadGridView();
        totalsLabel = new Telerik.WinControls.UI.RadLabel();
        closeButton = new Telerik.WinControls.UI.RadButton();
        buttonPanel = new Telerik.WinControls.UI.RadPanel();
        ((System.ComponentModel.ISupportInitialize)entriesGridView).BeginInit();
        ((System.ComponentModel.ISupportInitialize)entriesGridView.MasterTemplate).BeginInit();
        ((System.ComponentModel.ISupportInitialize)totalsLabel).BeginInit();
        ((System.ComponentModel.ISupportInitialize)closeButton).BeginInit();
        ((System.ComponentModel.ISupportInitialize)buttonPanel).BeginInit();
        buttonPanel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)this).BeginInit();
        SuspendLayout();
        entriesGridView.Dock = DockStyle.Fill;
        entriesGridView.Location = new Point(0, 0);
        entriesGridView.MasterTemplate.AllowAddNewRow = false;
        entriesGridView.MasterTemplate.AllowDeleteRow = false;
        entriesGridView.MasterTemplate.AllowEditRow = false;
        entriesGridView.MasterTemplate.AutoGenerateColumns = false;
        entriesGridView.MasterTemplate.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;
        column1.FieldName = "Key";
        column1.HeaderText = "Activation code";
        column1.Name = "Key";
        column2.FieldName = "Multiplier";
        column2.HeaderText = "Allowed";
        column2.Name = "Multiplier";
        column3.FieldName = "Count";
        column3.HeaderText = "Used";
        column3.Name = "Count";
        column4.FieldName = "Input";
        column4.HeaderText = "Companies";
        column4.Name = "Input";
        entriesGridView.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
            column1,
            column2,
            column3,
            column4});
        entriesGridView.MasterTemplate.EnableGrouping = false;
        entriesGridView.MasterTemplate.ShowRowHeaderColumn = false;
        entriesGridView.Name = "entriesGridView";
        entriesGridView.Size = new Size(454, 170);
        entriesGridView.TabIndex = 0;
        totalsLabel.Location = new Point(6, 6);
        totalsLabel.Name = "totalsLabel";
        totalsLabel.Size = new Size(300, 18);
        totalsLabel.TabIndex = 1;
        closeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        closeButton.DialogResult = DialogResult.Cancel;
        closeButton.Location = new Point(396, 3);
        closeButton.Name = "closeButton";
        closeButton.Size = new Size(55, 24);
        closeButton.TabIndex = 0;
        closeButton.Text = "Close";
        buttonPanel.Controls.Add(totalsLabel);
        buttonPanel.Controls.Add(closeButton);
        buttonPanel.Dock = DockStyle.Bottom;
        buttonPanel.Location = new Point(0, 170);
        buttonPanel.Name = "buttonPanel";
        buttonPanel.Size = new Size(454, 30);
        buttonPanel.TabIndex = 1;
        AutoScaleMode = AutoScaleMode.None;
        CancelButton = closeButton;
        ClientSize = new Size(454, 200);
        Controls.Add(entriesGridView);
        Controls.Add(buttonPanel);
        MinimizeBox = false;
        Name = "CounterForm";
        RootElement.ApplyShapeToControl = true;
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterScreen;
        Text = "Usage of the activation keys";
        Load += new EventHandler(CounterForm_Load);
        ((System.ComponentModel.ISupportInitialize)entriesGridView.MasterTemplate).EndInit();
        ((System.ComponentModel.ISupportInitialize)entriesGridView).EndInit();
        ((System.ComponentModel.ISupportInitialize)totalsLabel).EndInit();
        ((System.ComponentModel.ISupportInitialize)closeButton).EndInit();
        ((System.ComponentModel.ISupportInitialize)buttonPanel).EndInit();
        buttonPanel.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)this).EndInit();
        ResumeLayout(false);
    }
}
