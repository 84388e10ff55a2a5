public sealed class PageSelectDialog : Telerik.WinControls.UI.RadForm
{
    private System.ComponentModel.IContainer components;

    private Telerik.WinControls.UI.RadGridView booksGridView;
    private Telerik.WinControls.UI.RadButton okButton;
    private Telerik.WinControls.UI.RadButton cancelButton;
    private Telerik.WinControls.UI.RadDropDownList scopeDropDownList;
    private Telerik.WinControls.UI.RadLabel scopeLabel;
    private Telerik.WinControls.UI.RadPanel buttonPanel;
    private Telerik.WinControls.UI.RadPanel gridPanel;
    private Telerik.WinControls.UI.RadPanel headerPanel;

    public PageSelectDialog()
    {
        this.InitializeComponent();
        booksGridView.EnableSorting = true;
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
        Telerik.WinControls.UI.GridViewTextBoxColumn column1 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
        Telerik.WinControls.UI.GridViewTextBoxColumn column2 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
        Telerik.WinControls.UI.GridViewCheckBoxColumn column3 = new Telerik.WinControls.UI.GridViewCheckBoxColumn();
        Telerik.WinControls.UI.RadListDataItem dataItem1 = new Telerik.WinControls.UI.RadListDataItem();
        Telerik.WinControls.UI.RadListDataItem dataItem2 = new Telerik.WinControls.UI.RadListDataItem();
        this.booksGridView = new Telerik.WinControls.UI.RadGridView();
        this.okButton = new Telerik.WinControls.UI.RadButton();
        this.cancelButton = new Telerik.WinControls.UI.RadButton();
        this.scopeDropDownList = new Telerik.WinControls.UI.RadDropDownList();
        this.scopeLabel = new Telerik.WinControls.UI.RadLabel();
        this.buttonPanel = new Telerik.WinControls.UI.RadPanel();
        this.gridPanel = new Telerik.WinControls.UI.RadPanel();
        this.headerPanel = new Telerik.WinControls.UI.RadPanel();
        ((System.ComponentModel.ISupportInitialize)(this.booksGridView)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.booksGridView.MasterTemplate)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.okButton)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.cancelButton)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.scopeDropDownList)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.scopeLabel)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.buttonPanel)).BeginInit();
        this.buttonPanel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.gridPanel)).BeginInit();
        this.gridPanel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.headerPanel)).BeginInit();
        this.headerPanel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
        this.SuspendLayout();
        // 
        // booksGridView
        // 
        this.booksGridView.AllowDrop = true;
        this.booksGridView.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
        this.booksGridView.Cursor = System.Windows.Forms.Cursors.Default;
        this.booksGridView.Dock = System.Windows.Forms.DockStyle.Fill;
        this.booksGridView.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
        this.booksGridView.ForeColor = System.Drawing.Color.Black;
        this.booksGridView.ImeMode = System.Windows.Forms.ImeMode.NoControl;
        this.booksGridView.Location = new System.Drawing.Point(0, 0);
        this.booksGridView.MasterTemplate.AllowAddNewRow = false;
        this.booksGridView.MasterTemplate.AllowCellContextMenu = false;
        this.booksGridView.MasterTemplate.AllowColumnHeaderContextMenu = false;
        this.booksGridView.MasterTemplate.AllowColumnReorder = false;
        this.booksGridView.MasterTemplate.AllowColumnResize = false;
        this.booksGridView.MasterTemplate.AllowDeleteRow = false;
        this.booksGridView.MasterTemplate.AllowDragToGroup = false;
        this.booksGridView.MasterTemplate.AllowRowReorder = true;
        this.booksGridView.MasterTemplate.AllowRowResize = false;
        this.booksGridView.MasterTemplate.AutoGenerateColumns = false;
        this.booksGridView.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
        column1.EnableExpressionEditor = false;
        column1.FieldName = "HESAP";
        column1.HeaderText = "Güncellenen Defterler";
        column1.Name = "HESAP";
        column1.Width = 84;
        column2.AllowGroup = false;
        column2.EnableExpressionEditor = false;
        column2.FieldName = "HESAP_ADI";
        column2.FormatString = "";
        column2.HeaderText = "Defterin Adı";
        column2.Name = "HESAP_ADI";
        column2.ReadOnly = true;
        column2.Width = 261;
        column3.AllowGroup = false;
        column3.EnableExpressionEditor = false;
        column3.FieldName = "DURUM";
        column3.HeaderText = "Seçiniz";
        column3.MaxWidth = 70;
        column3.MinWidth = 70;
        column3.Name = "Seçiniz";
        column3.Width = 70;
        this.booksGridView.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
            column1,
            column2,
            column3});
        this.booksGridView.MasterTemplate.EnableFiltering = true;
        this.booksGridView.MasterTemplate.EnableGrouping = false;
        this.booksGridView.MasterTemplate.EnableSorting = false;
        this.booksGridView.MasterTemplate.ShowRowHeaderColumn = false;
        this.booksGridView.Name = "radGridView";
        this.booksGridView.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.booksGridView.RootElement.ForeColor = System.Drawing.Color.Black;
        this.booksGridView.ShowItemToolTips = false;
        this.booksGridView.Size = new System.Drawing.Size(414, 320);
        this.booksGridView.TabIndex = 0;
        this.booksGridView.Text = "radGridView";
        // 
        // okButton
        // 
        this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.okButton.Location = new System.Drawing.Point(300, 3);
        this.okButton.Name = "radButton_OK";
        this.okButton.Size = new System.Drawing.Size(52, 24);
        this.okButton.TabIndex = 1;
        this.okButton.Text = "Tamam";
        this.okButton.Click += new System.EventHandler(this.OkButton_Click);
        // 
        // cancelButton
        // 
        this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.cancelButton.Location = new System.Drawing.Point(357, 3);
        this.cancelButton.Name = "radButton2";
        this.cancelButton.Size = new System.Drawing.Size(52, 24);
        this.cancelButton.TabIndex = 2;
        this.cancelButton.Text = "İptal";
        this.cancelButton.Click += new System.EventHandler(this.CancelButton_Click);
        // 
        // scopeDropDownList
        // 
        this.scopeDropDownList.DropDownAnimationEnabled = true;
        this.scopeDropDownList.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
        dataItem1.Text = "BÜTÜN DEFTERLER";
        dataItem1.TextWrap = true;
        dataItem2.Text = "SADECE ÖZEL HESAPLAR";
        dataItem2.TextWrap = true;
        this.scopeDropDownList.Items.Add(dataItem1);
        this.scopeDropDownList.Items.Add(dataItem2);
        this.scopeDropDownList.Location = new System.Drawing.Point(73, 7);
        this.scopeDropDownList.Name = "radDropDownList2";
        this.scopeDropDownList.ShowImageInEditorArea = true;
        this.scopeDropDownList.Size = new System.Drawing.Size(148, 20);
        this.scopeDropDownList.TabIndex = 3;
        this.scopeDropDownList.SelectedIndexChanged += delegate(object sender, Telerik.WinControls.UI.Data.PositionChangedEventArgs ek)
{
    string scope = ValueConverter.ToText(this.scopeDropDownList.SelectedItem.Text);

    IDataGateway gateway = DataAccessFactory.Create();
    string sql = "SELECT  HESAP, HESAP_ADI, SILINDI DURUM ";
    sql += "FROM MY_DIGER_FIRMA_DONEM WHERE ";
    sql += "(  SILINDI IN ('0','1') ) and (DEGISTIREN_BIRIM_KODU='" + ValueConverter.ToSqlText(scope) + "') ORDER BY HESAP";

    System.Data.DataTable pages = gateway.QueryDataTable(sql);

    this.booksGridView.DataSource = pages;
};
        ((Telerik.WinControls.UI.RadDropDownListElement)(this.scopeDropDownList.GetChildAt(0))).DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
        ((Telerik.WinControls.RadElement)((Telerik.WinControls.UI.RadDropDownListElement)(this.scopeDropDownList.GetChildAt(0)))).CanFocus = false;
        // 
        // scopeLabel
        // 
        this.scopeLabel.Location = new System.Drawing.Point(3, 7);
        this.scopeLabel.Name = "radLabel1";
        this.scopeLabel.Size = new System.Drawing.Size(54, 18);
        this.scopeLabel.TabIndex = 4;
        this.scopeLabel.Text = "Deftere Ait:";
        // 
        // buttonPanel
        // 
        this.buttonPanel.Controls.Add(this.okButton);
        this.buttonPanel.Controls.Add(this.cancelButton);
        this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.buttonPanel.Location = new System.Drawing.Point(0, 354);
        this.buttonPanel.Name = "panel1";
        this.buttonPanel.Size = new System.Drawing.Size(414, 30);
        this.buttonPanel.TabIndex = 5;
        // 
        // gridPanel
        // 
        this.gridPanel.Controls.Add(this.booksGridView);
        this.gridPanel.Dock = System.Windows.Forms.DockStyle.Fill;
        this.gridPanel.Location = new System.Drawing.Point(0, 34);
        this.gridPanel.Name = "panel2";
        this.gridPanel.Size = new System.Drawing.Size(414, 320);
        this.gridPanel.TabIndex = 6;
        // 
        // headerPanel
        // 
        this.headerPanel.Controls.Add(this.scopeLabel);
        this.headerPanel.Controls.Add(this.scopeDropDownList);
        this.headerPanel.Dock = System.Windows.Forms.DockStyle.Top;
        this.headerPanel.Location = new System.Drawing.Point(0, 0);
        this.headerPanel.Name = "panel4";
        this.headerPanel.Size = new System.Drawing.Size(414, 34);
        this.headerPanel.TabIndex = 7;
        // 
        // PageSelectDialog
        // 
        this.AcceptButton = this.okButton;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.cancelButton;
        this.ClientSize = new System.Drawing.Size(414, 384);
        this.Controls.Add(this.gridPanel);
        this.Controls.Add(this.headerPanel);
        this.Controls.Add(this.buttonPanel);
        this.Margin = new System.Windows.Forms.Padding(2);
        this.MinimizeBox = false;
        this.Name = "bilgikutuphaneleri_getir";
        this.RootElement.ApplyShapeToControl = true;
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "Güncellenmiş Defterleri Getir";
        this.Load += new System.EventHandler(delegate(object sender, System.EventArgs ek)
        {
            this.scopeDropDownList.SelectedIndex = 0;
        });
        ((System.ComponentModel.ISupportInitialize)(this.booksGridView.MasterTemplate)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.booksGridView)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.okButton)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.cancelButton)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.scopeDropDownList)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.scopeLabel)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.buttonPanel)).EndInit();
        this.buttonPanel.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.gridPanel)).EndInit();
        this.gridPanel.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.headerPanel)).EndInit();
        this.headerPanel.ResumeLayout(false);
        this.headerPanel.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        this.ResumeLayout(false);

    }

    private static string EscapeSql(string value)
    {
        return value == null ? value : value.Replace("'", "''");
    }

    private void OkButton_Click(object sender, System.EventArgs hh)
    {
        string chosen = string.Empty;
        string hesaplar = string.Empty;
        string hesaplar_iptal = string.Empty;

        string muh_kodu = "MY_DIGER_FIRMA_DONEM";

        string hesap = "HESAP";
        for (int i = 0; i < this.booksGridView.Rows.Count; i++)
        {
            if (ValueConverter.ToBoolean(this.booksGridView.Rows[i].Cells["Seçiniz"].Value))
            {
                hesaplar += "'" + EscapeSql(ValueConverter.ToText(this.booksGridView.Rows[i].Cells["HESAP"].Value)) + "'" + ",";
            }
            else
            {
                hesaplar_iptal += "'" + EscapeSql(ValueConverter.ToText(this.booksGridView.Rows[i].Cells["HESAP"].Value)) + "'" + ",";
            }
        }

        hesaplar = hesaplar.Trim(',');

        hesaplar_iptal = hesaplar_iptal.Trim(',');

        if (hesaplar != string.Empty)
        {
            chosen = "1";
            ReportHelpers.UpdateFlag(chosen, hesaplar, muh_kodu, hesap, "IN");
        }

        if (hesaplar_iptal != string.Empty)
        {
            chosen = "0";
            ReportHelpers.UpdateFlag(chosen, hesaplar_iptal, muh_kodu, hesap, "IN");
        }

        this.Close();
    }

    private void CancelButton_Click(object sender, System.EventArgs hh)
    {
        this.Close();
    }
}
