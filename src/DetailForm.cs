using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI;

// The notes (footnotes) of one value of the report: its rows of the notes table, typed in or taken from a text marked on the workbook, edited and deleted.
public sealed class DetailForm : Telerik.WinControls.UI.RadForm {
    private System.ComponentModel.IContainer components;
    private Telerik.WinControls.UI.RadGridView notesGridView;
    private Telerik.WinControls.UI.RadGridView markedGridView;
    private Telerik.WinControls.UI.RadLabel markedLabel;
    private Telerik.WinControls.UI.RadTextBox noteTextBox;
    private Telerik.WinControls.UI.RadButton addButton;
    private Telerik.WinControls.UI.RadButton deleteButton;
    private Telerik.WinControls.UI.RadButton closeButton;
    private Telerik.WinControls.UI.RadPanel notePanel;
    private Telerik.WinControls.UI.RadPanel buttonPanel;
    private string user = string.Empty;
    private string factId = string.Empty;
    private string periodType = string.Empty;
    private DataTable mappingTable;
    private DataView detailView;
    public DetailForm() {
        InitializeComponent();
    }
    public void SetUser(string user) {
        this.user = user;
    }
    public void SetFieldId(string factId) {
        this.factId = factId;
    }
    public void SetPeriodType(string periodType) {
        this.periodType = periodType;
    }
    public void SetMappingTable(DataTable mappingTable) {
        this.mappingTable = mappingTable;
    }
    public void SetDetailView(DataView detailView) {
        this.detailView = detailView;
    }
    private void DetailForm_Load(object sender, EventArgs e) {
        if (periodType != string.Empty) {
            Text = Text + " (" + periodType + ")";
        }
        notesGridView.DataSource = detailView;
        markedGridView.DataSource = mappingTable;
    }
    private void MarkedGridView_CellDoubleClick(object sender, GridViewCellEventArgs e) {
        DataRowView row = e.Row == null ? null : e.Row.DataBoundItem as DataRowView;
        if (row != null) {
            noteTextBox.Text = ValueConverter.ToText(row[StringResolver.ResolveString(-1195686750)]);
        }
    }
    private void AddButton_Click(object sender, EventArgs e) {
        if (detailView == null || ValueConverter.IsBlank(noteTextBox.Text)) {
            return;
        }
        DataRow row = detailView.Table.NewRow();
        row[StringResolver.ResolveString(-1195695556)] = Guid.NewGuid().ToString();
        row[StringResolver.ResolveString(-1195695575)] = user;
        row[StringResolver.ResolveString(-1195646483)] = factId;
        row[StringResolver.ResolveString(-1195695539)] = 0;
        row[StringResolver.ResolveString(-1195686750)] = noteTextBox.Text.Trim();
        detailView.Table.Rows.Add(row);
        noteTextBox.Text = string.Empty;
    }
    private void DeleteButton_Click(object sender, EventArgs e) {
        DataRowView row = notesGridView.CurrentRow == null ? null : notesGridView.CurrentRow.DataBoundItem as DataRowView;
        if (row == null) {
            return;
        }
        row.Row.Delete();
        detailView.Table.AcceptChanges();
    }
    protected override void Dispose(bool disposing) {
        if (disposing && (components != null)) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    private void InitializeComponent() {
        Telerik.WinControls.UI.GridViewTextBoxColumn noteColumn = new Telerik.WinControls.UI.GridViewTextBoxColumn();
        Telerik.WinControls.UI.GridViewTextBoxColumn markedColumn = new Telerik.WinControls.UI.GridViewTextBoxColumn();
        notesGridView = new Telerik.WinControls.UI.RadGridView();
        markedGridView = new Telerik.WinControls.UI.RadGridView();
        markedLabel = new Telerik.WinControls.UI.RadLabel();
        noteTextBox = new Telerik.WinControls.UI.RadTextBox();
        addButton = new Telerik.WinControls.UI.RadButton();
        deleteButton = new Telerik.WinControls.UI.RadButton();
        closeButton = new Telerik.WinControls.UI.RadButton();
        notePanel = new Telerik.WinControls.UI.RadPanel();
        buttonPanel = new Telerik.WinControls.UI.RadPanel();
        ((System.ComponentModel.ISupportInitialize)notesGridView).BeginInit();
        ((System.ComponentModel.ISupportInitialize)notesGridView.MasterTemplate).BeginInit();
        ((System.ComponentModel.ISupportInitialize)markedGridView).BeginInit();
        ((System.ComponentModel.ISupportInitialize)markedGridView.MasterTemplate).BeginInit();
        ((System.ComponentModel.ISupportInitialize)markedLabel).BeginInit();
        ((System.ComponentModel.ISupportInitialize)noteTextBox).BeginInit();
        ((System.ComponentModel.ISupportInitialize)addButton).BeginInit();
        ((System.ComponentModel.ISupportInitialize)deleteButton).BeginInit();
        ((System.ComponentModel.ISupportInitialize)closeButton).BeginInit();
        ((System.ComponentModel.ISupportInitialize)notePanel).BeginInit();
        notePanel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)buttonPanel).BeginInit();
        buttonPanel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)this).BeginInit();
        SuspendLayout();
        notesGridView.Dock = DockStyle.Fill;
        notesGridView.Location = new Point(0, 0);
        notesGridView.MasterTemplate.AllowAddNewRow = false;
        notesGridView.MasterTemplate.AllowDeleteRow = false;
        notesGridView.MasterTemplate.AllowEditRow = true;
        notesGridView.MasterTemplate.AutoGenerateColumns = false;
        notesGridView.MasterTemplate.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;
        noteColumn.FieldName = StringResolver.ResolveString(-1195686750);
        noteColumn.HeaderText = "Notes of the value";
        noteColumn.Name = "Note";
        notesGridView.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
            noteColumn});
        notesGridView.MasterTemplate.EnableGrouping = false;
        notesGridView.MasterTemplate.ShowRowHeaderColumn = false;
        notesGridView.Name = "notesGridView";
        notesGridView.Size = new Size(520, 150);
        notesGridView.TabIndex = 0;
        markedLabel.Location = new Point(6, 6);
        markedLabel.Name = "markedLabel";
        markedLabel.Size = new Size(500, 18);
        markedLabel.TabIndex = 0;
        markedLabel.Text = "Texts marked on the workbook (double-click one to take its text):";
        markedGridView.Location = new Point(6, 28);
        markedGridView.MasterTemplate.AllowAddNewRow = false;
        markedGridView.MasterTemplate.AllowDeleteRow = false;
        markedGridView.MasterTemplate.AllowEditRow = false;
        markedGridView.MasterTemplate.AutoGenerateColumns = false;
        markedGridView.MasterTemplate.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;
        markedColumn.FieldName = StringResolver.ResolveString(-1195686750);
        markedColumn.HeaderText = "Marked text";
        markedColumn.Name = "Note";
        markedGridView.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
            markedColumn});
        markedGridView.MasterTemplate.EnableGrouping = false;
        markedGridView.MasterTemplate.ShowRowHeaderColumn = false;
        markedGridView.Name = "markedGridView";
        markedGridView.Size = new Size(508, 90);
        markedGridView.TabIndex = 1;
        markedGridView.CellDoubleClick += new GridViewCellEventHandler(MarkedGridView_CellDoubleClick);
        noteTextBox.AcceptsReturn = true;
        noteTextBox.Location = new Point(6, 124);
        noteTextBox.Multiline = true;
        noteTextBox.Name = "noteTextBox";
        noteTextBox.Size = new Size(430, 60);
        noteTextBox.TabIndex = 2;
        addButton.Location = new Point(442, 124);
        addButton.Name = "addButton";
        addButton.Size = new Size(72, 24);
        addButton.TabIndex = 3;
        addButton.Text = "Add";
        addButton.Click += new EventHandler(AddButton_Click);
        notePanel.Controls.Add(markedLabel);
        notePanel.Controls.Add(markedGridView);
        notePanel.Controls.Add(noteTextBox);
        notePanel.Controls.Add(addButton);
        notePanel.Dock = DockStyle.Bottom;
        notePanel.Location = new Point(0, 150);
        notePanel.Name = "notePanel";
        notePanel.Size = new Size(520, 190);
        notePanel.TabIndex = 1;
        deleteButton.Location = new Point(6, 3);
        deleteButton.Name = "deleteButton";
        deleteButton.Size = new Size(72, 24);
        deleteButton.TabIndex = 0;
        deleteButton.Text = "Delete";
        deleteButton.Click += new EventHandler(DeleteButton_Click);
        closeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        closeButton.DialogResult = DialogResult.Cancel;
        closeButton.Location = new Point(442, 3);
        closeButton.Name = "closeButton";
        closeButton.Size = new Size(72, 24);
        closeButton.TabIndex = 1;
        closeButton.Text = "Close";
        buttonPanel.Controls.Add(deleteButton);
        buttonPanel.Controls.Add(closeButton);
        buttonPanel.Dock = DockStyle.Bottom;
        buttonPanel.Location = new Point(0, 340);
        buttonPanel.Name = "buttonPanel";
        buttonPanel.Size = new Size(520, 30);
        buttonPanel.TabIndex = 2;
        AutoScaleMode = AutoScaleMode.None;
        CancelButton = closeButton;
        ClientSize = new Size(520, 370);
        Controls.Add(notesGridView);
        Controls.Add(notePanel);
        Controls.Add(buttonPanel);
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "DetailForm";
        RootElement.ApplyShapeToControl = true;
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        Text = "Notes";
        Load += new EventHandler(DetailForm_Load);
        ((System.ComponentModel.ISupportInitialize)notesGridView.MasterTemplate).EndInit();
        ((System.ComponentModel.ISupportInitialize)notesGridView).EndInit();
        ((System.ComponentModel.ISupportInitialize)markedGridView.MasterTemplate).EndInit();
        ((System.ComponentModel.ISupportInitialize)markedGridView).EndInit();
        ((System.ComponentModel.ISupportInitialize)markedLabel).EndInit();
        ((System.ComponentModel.ISupportInitialize)noteTextBox).EndInit();
        ((System.ComponentModel.ISupportInitialize)addButton).EndInit();
        ((System.ComponentModel.ISupportInitialize)deleteButton).EndInit();
        ((System.ComponentModel.ISupportInitialize)closeButton).EndInit();
        ((System.ComponentModel.ISupportInitialize)notePanel).EndInit();
        notePanel.ResumeLayout(false);
        notePanel.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)buttonPanel).EndInit();
        buttonPanel.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)this).EndInit();
        ResumeLayout(false);
    }
}
