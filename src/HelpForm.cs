using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI;

// The findings of a validation of the report (InstanceValidator.Validate, or the editor's duplicate check), a row each.
// A double-click on a finding takes the editor to the fact it is about.
public sealed class HelpForm : Telerik.WinControls.UI.RadForm {
    private System.ComponentModel.IContainer components;
    private Telerik.WinControls.UI.RadGridView resultsGridView;
    private MainForm3 editor;
    private ReportFactory.ReportType reportType;
    private bool allowNavigation;
    public HelpForm(DataTable results, bool allowNavigation, MainForm3 editor, ReportFactory.ReportType reportType) {
        InitializeComponent();
        this.allowNavigation = allowNavigation;
        this.editor = editor;
        this.reportType = reportType;
        LoadResults(results);
        // The editor shows this window again at each Validate: the user's close hides it, and the editor's close ends it.
        editor.FormClosed += (sender, e) => Dispose();
    }
    protected override void OnFormClosing(FormClosingEventArgs e) {
        base.OnFormClosing(e);
        if (e.CloseReason == CloseReason.UserClosing) {
            e.Cancel = true;
            Hide();
        }
    }
    public void LoadResults(DataTable results) {
        resultsGridView.DataSource = results;
        // Both kinds of finding hold the element's id in ErrorDescription and the message in Element.
        resultsGridView.Columns["ErrorDescription"].HeaderText = "Element";
        resultsGridView.Columns["Element"].HeaderText = "Message";
    }
    private void ResultsGridView_CellDoubleClick(object sender, GridViewCellEventArgs e) {
        DataRowView row = e.Row == null ? null : e.Row.DataBoundItem as DataRowView;
        if (!allowNavigation || row == null) {
            return;
        }
        string id = row.DataView.Table.Columns.Contains(StringResolver.ResolveString(-1195682983)) ? ValueConverter.ToText(row[StringResolver.ResolveString(-1195682983)]) : string.Empty;
        editor.NavigateToCode(reportType, id, ValueConverter.ToText(row["ErrorDescription"]), ValueConverter.ToText(row["Context"]));
    }
    protected override void Dispose(bool disposing) {
        if (disposing && (components != null)) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    private void InitializeComponent() {
        resultsGridView = new Telerik.WinControls.UI.RadGridView();
        ((System.ComponentModel.ISupportInitialize)resultsGridView).BeginInit();
        ((System.ComponentModel.ISupportInitialize)resultsGridView.MasterTemplate).BeginInit();
        ((System.ComponentModel.ISupportInitialize)this).BeginInit();
        SuspendLayout();
        resultsGridView.Dock = DockStyle.Fill;
        resultsGridView.Location = new Point(0, 0);
        resultsGridView.MasterTemplate.AllowAddNewRow = false;
        resultsGridView.MasterTemplate.AllowDeleteRow = false;
        resultsGridView.MasterTemplate.AllowEditRow = false;
        resultsGridView.MasterTemplate.AutoGenerateColumns = true;
        resultsGridView.MasterTemplate.EnableGrouping = false;
        resultsGridView.MasterTemplate.ShowRowHeaderColumn = false;
        resultsGridView.Name = "resultsGridView";
        resultsGridView.Size = new Size(760, 240);
        resultsGridView.TabIndex = 0;
        resultsGridView.CellDoubleClick += new GridViewCellEventHandler(ResultsGridView_CellDoubleClick);
        AutoScaleMode = AutoScaleMode.None;
        ClientSize = new Size(760, 240);
        Controls.Add(resultsGridView);
        MinimizeBox = false;
        Name = "HelpForm";
        RootElement.ApplyShapeToControl = true;
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterScreen;
        Text = "Validation results";
        ((System.ComponentModel.ISupportInitialize)resultsGridView.MasterTemplate).EndInit();
        ((System.ComponentModel.ISupportInitialize)resultsGridView).EndInit();
        ((System.ComponentModel.ISupportInitialize)this).EndInit();
        ResumeLayout(false);
    }
}
