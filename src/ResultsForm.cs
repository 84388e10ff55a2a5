using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI;

// The values entered in the report open in the editor, a row per concept and period that has one.
public sealed class ResultsForm : Telerik.WinControls.UI.RadForm {
    private System.ComponentModel.IContainer components;
    private Telerik.WinControls.UI.RadGridView valuesGridView;
    private Telerik.WinControls.UI.RadLabel countLabel;
    private Telerik.WinControls.UI.RadButton closeButton;
    private Telerik.WinControls.UI.RadPanel buttonPanel;
    private MainForm3 editor;
    public ResultsForm(MainForm3 editor) {
        InitializeComponent();
        this.editor = editor;
    }
    private void ResultsForm_Load(object sender, EventArgs e) {
        DataTable values = new DataTable();
        values.Columns.Add("Label");
        values.Columns.Add("Element");
        values.Columns.Add("Period");
        values.Columns.Add("Value");
        for (int i = 0; i < editor.DataSource.Rows.Count; i++) {
            DataRow row = editor.DataSource.Rows[i];
            for (int j = 0; j < editor.ChildTable.Rows.Count; j++) {
                string period = ValueConverter.ToText(editor.ChildTable.Rows[j][StringResolver.ResolveString(-1195702555)]);
                if (!editor.DataSource.Columns.Contains(StringResolver.ResolveString(-1195702602) + period) || !ValueConverter.ToBoolean(row[StringResolver.ResolveString(-1195702602) + period])) {
                    continue;
                }
                string value = TaxonomyLoader.IsTokenType(ValueConverter.ToText(row[StringResolver.ResolveString(-1195674004)])) ? ValueConverter.ToText(row[StringResolver.ResolveString(-1195702569) + period]) : ValueConverter.ToText(row[StringResolver.ResolveString(-1195702538) + period]);
                values.Rows.Add(ValueConverter.ToText(row[StringResolver.ResolveString(-1195685930)]), ValueConverter.ToText(row[StringResolver.ResolveString(-1195686680)]), ValueConverter.ToText(editor.ChildTable.Rows[j][StringResolver.ResolveString(-1195704153)]), value);
            }
        }
        valuesGridView.DataSource = values;
        countLabel.Text = "Values entered: " + values.Rows.Count;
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
        valuesGridView = new Telerik.WinControls.UI.RadGridView();
        countLabel = new Telerik.WinControls.UI.RadLabel();
        closeButton = new Telerik.WinControls.UI.RadButton();
        buttonPanel = new Telerik.WinControls.UI.RadPanel();
        ((System.ComponentModel.ISupportInitialize)valuesGridView).BeginInit();
        ((System.ComponentModel.ISupportInitialize)valuesGridView.MasterTemplate).BeginInit();
        ((System.ComponentModel.ISupportInitialize)countLabel).BeginInit();
        ((System.ComponentModel.ISupportInitialize)closeButton).BeginInit();
        ((System.ComponentModel.ISupportInitialize)buttonPanel).BeginInit();
        buttonPanel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)this).BeginInit();
        SuspendLayout();
        valuesGridView.Dock = DockStyle.Fill;
        valuesGridView.Location = new Point(0, 0);
        valuesGridView.MasterTemplate.AllowAddNewRow = false;
        valuesGridView.MasterTemplate.AllowDeleteRow = false;
        valuesGridView.MasterTemplate.AllowEditRow = false;
        valuesGridView.MasterTemplate.AutoGenerateColumns = false;
        valuesGridView.MasterTemplate.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;
        column1.FieldName = "Label";
        column1.HeaderText = "Concept";
        column1.Name = "Label";
        column2.FieldName = "Element";
        column2.HeaderText = "Element";
        column2.Name = "Element";
        column3.FieldName = "Period";
        column3.HeaderText = "Period";
        column3.Name = "Period";
        column4.FieldName = "Value";
        column4.HeaderText = "Value";
        column4.Name = "Value";
        valuesGridView.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
            column1,
            column2,
            column3,
            column4});
        valuesGridView.MasterTemplate.EnableGrouping = false;
        valuesGridView.MasterTemplate.ShowRowHeaderColumn = false;
        valuesGridView.Name = "valuesGridView";
        valuesGridView.Size = new Size(760, 370);
        valuesGridView.TabIndex = 0;
        countLabel.Location = new Point(6, 6);
        countLabel.Name = "countLabel";
        countLabel.Size = new Size(300, 18);
        countLabel.TabIndex = 1;
        closeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        closeButton.DialogResult = DialogResult.Cancel;
        closeButton.Location = new Point(698, 3);
        closeButton.Name = "closeButton";
        closeButton.Size = new Size(55, 24);
        closeButton.TabIndex = 0;
        closeButton.Text = "Close";
        buttonPanel.Controls.Add(countLabel);
        buttonPanel.Controls.Add(closeButton);
        buttonPanel.Dock = DockStyle.Bottom;
        buttonPanel.Location = new Point(0, 370);
        buttonPanel.Name = "buttonPanel";
        buttonPanel.Size = new Size(760, 30);
        buttonPanel.TabIndex = 1;
        AutoScaleMode = AutoScaleMode.None;
        CancelButton = closeButton;
        ClientSize = new Size(760, 400);
        Controls.Add(valuesGridView);
        Controls.Add(buttonPanel);
        MinimizeBox = false;
        Name = "ResultsForm";
        RootElement.ApplyShapeToControl = true;
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterScreen;
        Text = "Values of the report";
        Load += new EventHandler(ResultsForm_Load);
        ((System.ComponentModel.ISupportInitialize)valuesGridView.MasterTemplate).EndInit();
        ((System.ComponentModel.ISupportInitialize)valuesGridView).EndInit();
        ((System.ComponentModel.ISupportInitialize)countLabel).EndInit();
        ((System.ComponentModel.ISupportInitialize)closeButton).EndInit();
        ((System.ComponentModel.ISupportInitialize)buttonPanel).EndInit();
        buttonPanel.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)this).EndInit();
        ResumeLayout(false);
    }
}
