using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;

public sealed class SelectionDialog : RadForm
{
    private DataGridViewTextBoxColumn chk_select;
    private DataGridViewTextBoxColumn colCategory;
    private IContainer components;
    private DataGridViewTextBoxColumn colXMLChildName;
    private RadButton radButtonCancel;
    private RadButton radButtonOk;
    private RadPanel radPanelBottom;
    private RadPanel radPanelMainBody;
    private RadGridView radTreeListView1;
    private RadButton rbtn_help;
    public SelectionDialog()
    {
        this.InitializeComponent();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (this.components != null))
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }
    
    private void InitializeComponent()
    {

        this.radButtonOk = new Telerik.WinControls.UI.RadButton();
        this.radButtonCancel = new Telerik.WinControls.UI.RadButton();
        this.radPanelBottom = new Telerik.WinControls.UI.RadPanel();
        this.radPanelMainBody = new Telerik.WinControls.UI.RadPanel();
        this.radTreeListView1 = new Telerik.WinControls.UI.RadGridView();
        GridViewTextBoxColumn gridViewTextBoxColumn1 = new GridViewTextBoxColumn();
        GridViewCheckBoxColumn gridViewCheckBoxColumn1 = new GridViewCheckBoxColumn();
        GridViewTextBoxColumn gridViewTextBoxColumn2 = new GridViewTextBoxColumn();
        this.rbtn_help = new Telerik.WinControls.UI.RadButton();
        ((System.ComponentModel.ISupportInitialize)(this.radButtonOk)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.radButtonCancel)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.radPanelBottom)).BeginInit();
        this.radPanelBottom.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.radPanelMainBody)).BeginInit();
        this.radPanelMainBody.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.radTreeListView1)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.radTreeListView1.MasterTemplate)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.rbtn_help)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
        this.SuspendLayout();

        this.radButtonOk.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
        this.radButtonOk.Location = new System.Drawing.Point(195, 2);
        this.radButtonOk.Name = "radButtonOk";
        this.radButtonOk.Size = new System.Drawing.Size(52, 24);
        this.radButtonOk.TabIndex = 0;
        this.radButtonOk.Text = "Ok";

            this.radButtonOk.ThemeName = "Office2010Blue";
        this.radButtonOk.Click += new System.EventHandler(this.radButtonOk_Click);

        this.radButtonCancel.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
        this.radButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.radButtonCancel.Location = new System.Drawing.Point(253, 2);
        this.radButtonCancel.Name = "radButtonCancel";
        this.radButtonCancel.Size = new System.Drawing.Size(52, 24);
        this.radButtonCancel.TabIndex = 1;
        this.radButtonCancel.Text = "Cancel";

            this.radButtonCancel.ThemeName = "Office2010Blue";
        this.radButtonCancel.Click += new System.EventHandler(this.radButtonCancel_Click);

        this.radPanelBottom.Controls.Add(this.rbtn_help);
        this.radPanelBottom.Controls.Add(this.radButtonOk);
        this.radPanelBottom.Controls.Add(this.radButtonCancel);
        this.radPanelBottom.Dock = DockStyle.Bottom;
        this.radPanelBottom.Location = new System.Drawing.Point(0, 258);
        this.radPanelBottom.Name = "radPanelBottom";
        this.radPanelBottom.Size = new System.Drawing.Size(310, 29);
        this.radPanelBottom.TabIndex = 0;

        this.radPanelMainBody.Controls.Add(this.radTreeListView1);
        this.radPanelMainBody.Dock = DockStyle.Fill;
        this.radPanelMainBody.Location = new System.Drawing.Point(0, 0);
        this.radPanelMainBody.Name = "radPanelMainBody";
        this.radPanelMainBody.Size = new System.Drawing.Size(310, 258);
        this.radPanelMainBody.TabIndex = 6;
        this.radTreeListView1.BackColor = Color.FromArgb(191, 219, 255);
        this.radTreeListView1.Cursor = Cursors.Default;
        this.radTreeListView1.Dock = DockStyle.Fill;
        this.radTreeListView1.Font = new System.Drawing.Font("MS UI Gothic", 8.25f);
        this.radTreeListView1.ForeColor = Color.Black;
        this.radTreeListView1.ImeMode = ImeMode.NoControl;
        this.radTreeListView1.Location = new System.Drawing.Point(0, 0);
        this.radTreeListView1.MasterTemplate.AllowAddNewRow = false;
        this.radTreeListView1.MasterTemplate.AllowCellContextMenu = false;
        this.radTreeListView1.MasterTemplate.AllowColumnHeaderContextMenu = false;
        this.radTreeListView1.MasterTemplate.AllowColumnReorder = false;
        this.radTreeListView1.MasterTemplate.AllowColumnResize = false;
        this.radTreeListView1.MasterTemplate.AllowDeleteRow = false;
        this.radTreeListView1.MasterTemplate.AllowDragToGroup = false;
        this.radTreeListView1.MasterTemplate.AllowRowResize = false;
        this.radTreeListView1.MasterTemplate.AutoGenerateColumns = false;
        this.radTreeListView1.MasterTemplate.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;
        gridViewTextBoxColumn1.AllowFiltering = false;
        gridViewTextBoxColumn1.AllowGroup = false;
        gridViewTextBoxColumn1.AllowResize = false;
        gridViewTextBoxColumn1.EnableExpressionEditor = false;
        gridViewTextBoxColumn1.FieldName = "colCategory";
        gridViewTextBoxColumn1.HeaderText = "Category";
        gridViewTextBoxColumn1.Name = "Category";
        gridViewTextBoxColumn1.ReadOnly = true;
        gridViewTextBoxColumn1.Width = 250;
        gridViewCheckBoxColumn1.AllowGroup = false;
        gridViewCheckBoxColumn1.AllowResize = false;
        gridViewCheckBoxColumn1.AllowSort = false;
        gridViewCheckBoxColumn1.EnableExpressionEditor = false;
        gridViewCheckBoxColumn1.FieldName = "chk_select";
        gridViewCheckBoxColumn1.HeaderText = "Select";
        gridViewCheckBoxColumn1.MaxWidth = 60;
        gridViewCheckBoxColumn1.MinWidth = 60;
        gridViewCheckBoxColumn1.Name = "Select";
        gridViewCheckBoxColumn1.Width = 60;
        gridViewTextBoxColumn2.EnableExpressionEditor = false;
        gridViewTextBoxColumn2.FieldName = "colXMLChildName";
        gridViewTextBoxColumn2.HeaderText = "colXMLChildName";
        gridViewTextBoxColumn2.IsVisible = false;
        gridViewTextBoxColumn2.Name = "colXMLChildName";
        this.radTreeListView1.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
            gridViewTextBoxColumn1,
            gridViewCheckBoxColumn1,
            gridViewTextBoxColumn2});
        this.radTreeListView1.MasterTemplate.EnableGrouping = false;
        this.radTreeListView1.MasterTemplate.ShowRowHeaderColumn = false;
        this.radTreeListView1.Name = "radTreeListView1";
        this.radTreeListView1.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.radTreeListView1.RootElement.ForeColor = System.Drawing.Color.Black;
        this.radTreeListView1.Size = new System.Drawing.Size(310, 258);
        this.radTreeListView1.TabIndex = 1;
        this.radTreeListView1.Text = "radGridView1";

            this.radTreeListView1.ThemeName = "Office2010Blue";
        this.rbtn_help.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        this.rbtn_help.Font = new System.Drawing.Font("Corbel", 10f, FontStyle.Bold);
        this.rbtn_help.Location = new System.Drawing.Point(4, 5);
        this.rbtn_help.Name = "rbtn_help";
        this.rbtn_help.Size = new System.Drawing.Size(24, 20);
        this.rbtn_help.TabIndex = 0x12;
        this.rbtn_help.Text = "?";
        this.rbtn_help.ScreenTipNeeded += new ScreenTipNeededEventHandler(this.rbtn_help_ScreenTipNeeded);

        this.AcceptButton = this.radButtonOk;
        this.AutoScaleDimensions = new SizeF(6f, 13f);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.BackColor = Color.FromArgb(191, 219, 255);
        this.CancelButton = this.radButtonCancel;
        this.ClientSize = new System.Drawing.Size(310, 287);
        this.Controls.Add(this.radPanelMainBody);
        this.Controls.Add(this.radPanelBottom);
        this.MinimizeBox = false;
        this.Name = "Category";
        base.RootElement.ApplyShapeToControl = true;
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.CenterScreen;
        this.Text = "Category";

            this.ThemeName = "Office2010Blue";
        base.Load += (e, args) =>
        {
            IDataGateway clib = DataAccessFactory.Create();
            string strQuery = "Select XMLChildName AS colCategory, CASE WHEN SILINDI = 'CategorySelect' THEN 1 ELSE 0 END AS chk_select, XMLChildName AS colXMLChildName from STTblFeatRegHeader where 1=1";
            DataTable dtCategory = clib.QueryDataTable(strQuery);
            this.radTreeListView1.DataSource = dtCategory;
            return;
        };
        ((System.ComponentModel.ISupportInitialize) (this.radButtonOk)).EndInit();
        ((System.ComponentModel.ISupportInitialize) (this.radButtonCancel)).EndInit();
        ((System.ComponentModel.ISupportInitialize) (this.radPanelBottom)).EndInit();
        this.radPanelBottom.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize) (this.radPanelMainBody)).EndInit();
        this.radPanelMainBody.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize) (this.radTreeListView1.MasterTemplate)).EndInit();
        ((System.ComponentModel.ISupportInitialize) (this.radTreeListView1)).EndInit();
        ((System.ComponentModel.ISupportInitialize) (this.rbtn_help)).EndInit();
        ((System.ComponentModel.ISupportInitialize) (this)).EndInit();
        this.ResumeLayout(false);
    }

    private void radButtonCancel_Click(object sender, EventArgs e)
    {
        base.Close();
    }
    
    private void radButtonOk_Click(object sender, EventArgs e)
    {
        string value = string.Empty;
        string str2 = string.Empty;
        string str3 = string.Empty;
        string text1 = "STTblFeatRegHeader";
        string xMLChildName = "XMLChildName";
        for (int i = 0; i < this.radTreeListView1.Rows.Count; i++)
        {
            if (ValueConverter.ToBoolean(this.radTreeListView1.Rows[i].Cells["Select"].Value))
            {
                str2 = str2 + "'" + ValueConverter.ToSqlText(this.radTreeListView1.Rows[i].Cells["colXMLChildName"].Value) +
                       "',";
            }
            else
            {
                str3 = str3 + "'" + ValueConverter.ToSqlText(this.radTreeListView1.Rows[i].Cells["colXMLChildName"].Value) +
                       "',";
            }
        }
        string str5 = str2;
        char[] trimChars = new char[] {','};
        str2 = str5.Trim(trimChars);
        string str6 = str3;
        char[] chArray2 = new char[] {','};
        str3 = str6.Trim(chArray2);
        value = "CategorySelect";
        if (str2 != string.Empty)
        {
            ReportHelpers.UpdateFlag(value, str2, text1, xMLChildName, "IN");
        }
        if (str3 != string.Empty)
        {
            value = "CategoryDeselect";
            ReportHelpers.UpdateFlag(value, str3, text1, xMLChildName, "IN");
        }
        base.Close();
    }
    
    private void rbtn_help_ScreenTipNeeded(object sender, ScreenTipNeededEventArgs e)
    {
        e.Delay = 100;
        RadOffice2007ScreenTipElement element = new RadOffice2007ScreenTipElement();
        element.CaptionLabel.Margin = new System.Windows.Forms.Padding(3);
        element.MainTextLabel.ImageAlignment = ContentAlignment.MiddleCenter;
        element.MainTextLabel.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
        element.MainTextLabel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
        string value = "If a Mandatory Category is deselected \r\nthen all remaining attributes / values within the category will be deleted";
        element.CaptionLabel.Text = value;
        element.MainTextLabel.Text = string.Empty;
        element.EnableCustomSize = false;
        e.Item.ScreenTip = element;
    }
}
