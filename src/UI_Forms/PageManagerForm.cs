using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI;

// The periods of the open company (its database is AppConfig.GetExportDirectory()): they are added and
// edited through DateRangeDialog.
public sealed class PageManagerForm : Telerik.WinControls.UI.RadForm {
    string _companyCode = string.Empty;
    private System.ComponentModel.IContainer components;
    private Telerik.WinControls.UI.RadGridView periodsGridView;
    private Telerik.WinControls.UI.RadButton addButton;
    private Telerik.WinControls.UI.RadButton editButton;
    private Telerik.WinControls.UI.RadButton closeButton;
    private Telerik.WinControls.UI.RadPanel buttonPanel;
    public PageManagerForm() {
        InitializeComponent();
    }
    private void PageManagerForm_Load(object sender, EventArgs e) {
        IDataGateway gateway = DataAccessFactory.Create();
        DataTable companies = gateway.QueryDataTable(StringResolver.ResolveString(-1195801408));
        if (companies != null && companies.Rows.Count > 0)
            _companyCode = ValueConverter.ToText(companies.Rows[0][StringResolver.ResolveString(-1195729184)]);
        LoadPeriods();
    }
    private void LoadPeriods() {
        IDataGateway gateway = DataAccessFactory.Create();
        periodsGridView.DataSource = gateway.QueryDataTable("SELECT PeriodID, StartDate, EndDate FROM Periods ORDER BY StartDate");
    }
    private void addButton_Click(object sender, EventArgs e) {
        DateRangeDialog dialog = new DateRangeDialog();
        dialog.SetMode(StringResolver.ResolveString(-1195675682));
        dialog.SetAction(StringResolver.ResolveString(-1195675712));
        dialog.SetUserCode(_companyCode);
        dialog.ShowDialog(this);
        LoadPeriods();
    }
    private void editButton_Click(object sender, EventArgs e) {
        if (periodsGridView.CurrentRow == null)
            return;
        DateRangeDialog dialog = new DateRangeDialog();
        dialog.SetMode(StringResolver.ResolveString(-1195675729));
        dialog.SetAction(StringResolver.ResolveString(-1195687104));
        dialog.SetRecordId(ValueConverter.ToText(periodsGridView.CurrentRow.Cells["PeriodID"].Value));
        dialog.ShowDialog(this);
        LoadPeriods();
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
        periodsGridView = new Telerik.WinControls.UI.RadGridView();
        addButton = new Telerik.WinControls.UI.RadButton();
        editButton = new Telerik.WinControls.UI.RadButton();
        closeButton = new Telerik.WinControls.UI.RadButton();
        buttonPanel = new Telerik.WinControls.UI.RadPanel();
        ((System.ComponentModel.ISupportInitialize)periodsGridView).BeginInit();
        ((System.ComponentModel.ISupportInitialize)periodsGridView.MasterTemplate).BeginInit();
        ((System.ComponentModel.ISupportInitialize)addButton).BeginInit();
        ((System.ComponentModel.ISupportInitialize)editButton).BeginInit();
        ((System.ComponentModel.ISupportInitialize)closeButton).BeginInit();
        ((System.ComponentModel.ISupportInitialize)buttonPanel).BeginInit();
        buttonPanel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)this).BeginInit();
        SuspendLayout();
        periodsGridView.Dock = DockStyle.Fill;
        periodsGridView.Location = new Point(0, 0);
        periodsGridView.MasterTemplate.AllowAddNewRow = false;
        periodsGridView.MasterTemplate.AllowDeleteRow = false;
        periodsGridView.MasterTemplate.AllowEditRow = false;
        periodsGridView.MasterTemplate.AutoGenerateColumns = false;
        periodsGridView.MasterTemplate.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;
        column1.FieldName = "PeriodID";
        column1.HeaderText = "Period";
        column1.IsVisible = false;
        column1.Name = "PeriodID";
        column2.FieldName = "StartDate";
        column2.FormatString = "{0:d}";
        column2.HeaderText = "Start date";
        column2.Name = "StartDate";
        column3.FieldName = "EndDate";
        column3.FormatString = "{0:d}";
        column3.HeaderText = "End date";
        column3.Name = "EndDate";
        periodsGridView.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
            column1,
            column2,
            column3});
        periodsGridView.MasterTemplate.EnableGrouping = false;
        periodsGridView.MasterTemplate.ShowRowHeaderColumn = false;
        periodsGridView.Name = "periodsGridView";
        periodsGridView.Size = new Size(314, 200);
        periodsGridView.TabIndex = 0;
        addButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        addButton.Location = new Point(140, 3);
        addButton.Name = "addButton";
        addButton.Size = new Size(52, 24);
        addButton.TabIndex = 0;
        addButton.Text = "Add";
        addButton.Click += new EventHandler(addButton_Click);
        editButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        editButton.Location = new Point(198, 3);
        editButton.Name = "editButton";
        editButton.Size = new Size(52, 24);
        editButton.TabIndex = 1;
        editButton.Text = "Edit";
        editButton.Click += new EventHandler(editButton_Click);
        closeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        closeButton.DialogResult = DialogResult.Cancel;
        closeButton.Location = new Point(256, 3);
        closeButton.Name = "closeButton";
        closeButton.Size = new Size(55, 24);
        closeButton.TabIndex = 2;
        closeButton.Text = "Close";
        buttonPanel.Controls.Add(addButton);
        buttonPanel.Controls.Add(editButton);
        buttonPanel.Controls.Add(closeButton);
        buttonPanel.Dock = DockStyle.Bottom;
        buttonPanel.Location = new Point(0, 200);
        buttonPanel.Name = "buttonPanel";
        buttonPanel.Size = new Size(314, 30);
        buttonPanel.TabIndex = 1;
        AutoScaleMode = AutoScaleMode.None;
        CancelButton = closeButton;
        ClientSize = new Size(314, 230);
        Controls.Add(periodsGridView);
        Controls.Add(buttonPanel);
        MinimizeBox = false;
        Name = "PageManagerForm";
        RootElement.ApplyShapeToControl = true;
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterScreen;
        Text = "Periods";
        Load += new EventHandler(PageManagerForm_Load);
        ((System.ComponentModel.ISupportInitialize)periodsGridView.MasterTemplate).EndInit();
        ((System.ComponentModel.ISupportInitialize)periodsGridView).EndInit();
        ((System.ComponentModel.ISupportInitialize)addButton).EndInit();
        ((System.ComponentModel.ISupportInitialize)editButton).EndInit();
        ((System.ComponentModel.ISupportInitialize)closeButton).EndInit();
        ((System.ComponentModel.ISupportInitialize)buttonPanel).EndInit();
        buttonPanel.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)this).EndInit();
        ResumeLayout(false);
    }
}
