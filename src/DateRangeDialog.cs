/*
 * Lets the user pick a start and an end date and saves them as a new row or into an existing one.
 * The caller sets mode, action, record id and user code through the setter methods before showing
 * the form, since both the Load handler and the OK handler read them. Load fills both pickers from
 * configured defaults and, for one mode and action pair, replaces them with the record's stored
 * dates. OK then runs an insert or an update built from the two dates and closes the form.
 */
using System;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Telerik.WinControls.UI;

public sealed class DateRangeDialog : Telerik.WinControls.UI.RadForm {
    string _mode;
    string _action;
    string _recordId;
    string _userCode;
    private System.ComponentModel.IContainer components;
    private Telerik.WinControls.UI.RadDateTimePicker radDateTimePickerTarih1;
    private Telerik.WinControls.UI.RadDateTimePicker radDateTimePickerTarih2;
    private Telerik.WinControls.UI.RadLabel radLabel1;
    private Telerik.WinControls.UI.RadLabel radLabel2;
    private Telerik.WinControls.UI.RadButton rbok;
    private Telerik.WinControls.UI.RadButton rbiptal;
    private Telerik.WinControls.UI.RadPanel radPanel1;
    public DateRangeDialog() {
        InitializeComponent();
    }
    public string GetMode() { return _mode; }
    public void SetMode(string value) { _mode = value; }
    public string GetAction() { return _action; }
    public void SetAction(string value) { _action = value; }
    public string GetRecordId() { return _recordId; }
    public void SetRecordId(string value) { _recordId = value; }
    public string GetUserCode() { return _userCode; }
    public void SetUserCode(string value) { _userCode = value; }
    private void DateRangeDialog_Load(object sender, EventArgs e) {
        // OK is disabled when the record id, read as a number, is above 2000 and not above the
        // number formed by joining two config strings; for example, if the joined text converts to
        // 3000, id 2500 disables OK, while 1500 and 3500 leave it enabled.
        if (ValueConverter.ToDouble(GetRecordId()) > 2000d && ValueConverter.ToDouble(GetRecordId()) <= ValueConverter.ToDouble(AppConfig.GetUpdateUrl() + AppConfig.GetSupportPageUrl()))
            rbok.Enabled = false;
        Text = GetMode() + StringResolver.ResolveString(-1195752548);
        // Only the first picker gets an upper bound; these config values replace the values set in
        // InitializeComponent.
        radDateTimePickerTarih1.Value = AppConfig.GetTrialStartDate();
        radDateTimePickerTarih1.MaxDate = AppConfig.GetLicenseExpiryDate();
        radDateTimePickerTarih2.Value = AppConfig.GetTrialEndDate();
        if (GetMode() == StringResolver.ResolveString(-1195675729) && GetAction() == StringResolver.ResolveString(-1195687104)) {
            IDataGateway gateway = DataAccessFactory.Create();
            string query = StringResolver.ResolveString(-1195752574) + ValueConverter.ToText(GetRecordId()) + StringResolver.ResolveString(-1195674986);
            DataTable table = gateway.QueryDataTable(query);
            // With no matching row the pickers keep the configured defaults.
            if (table.Rows.Count > 0) {
                radDateTimePickerTarih1.Value = ValueConverter.ToDateTime(table.Rows[0][StringResolver.ResolveString(-1195684474)]);
                radDateTimePickerTarih2.Value = ValueConverter.ToDateTime(table.Rows[0][StringResolver.ResolveString(-1195675875)]);
            }
        }
    }
    private void rbok_Click(object sender, EventArgs e) {
        DateTime value = radDateTimePickerTarih1.Value;
        DateTime value2 = radDateTimePickerTarih2.Value;
        IDataGateway gateway = DataAccessFactory.Create();
        // Insert branch: the new row gets a fresh key from CreateUniqueKey along with both dates
        // and the user code.
        if (GetMode() == StringResolver.ResolveString(-1195675682) && GetAction() == StringResolver.ResolveString(-1195675712)) {
            string key = CreateUniqueKey();
            string insertSql = StringResolver.ResolveString(-1195753378) + ValueConverter.ToText(key) + StringResolver.ResolveString(-1195753463) + ValueConverter.ToDateTime(value).ToString(StringResolver.ResolveString(-1195753229)) + StringResolver.ResolveString(-1195753235) + ValueConverter.ToDateTime(value2).ToString(StringResolver.ResolveString(-1195753229)) + StringResolver.ResolveString(-1195753257) + ValueConverter.ToText(GetUserCode()) + StringResolver.ResolveString(-1195753255);
            // The statement runs through CountRows; its return value is not used.
            gateway.CountRows(insertSql);
            Close();
            return;
        }
        // When neither mode and action pair matches, OK does nothing and the form stays open.
        if (GetMode() == StringResolver.ResolveString(-1195675729) && GetAction() == StringResolver.ResolveString(-1195687104)) {
            string updateSql = StringResolver.ResolveString(-1195753280) + ValueConverter.ToDateTime(value).ToString(StringResolver.ResolveString(-1195753229)) + StringResolver.ResolveString(-1195753301) + ValueConverter.ToDateTime(value2).ToString(StringResolver.ResolveString(-1195753229)) + StringResolver.ResolveString(-1195753339) + ValueConverter.ToText(GetRecordId()) + StringResolver.ResolveString(-1195674986);
            gateway.CountRows(updateSql);
            Close();
        }
    }
    /// <summary>
    /// The Cancel button is also the form's CancelButton, so pressing Escape reaches this handler
    /// too.
    /// </summary>
    private void rbiptal_RbCancel(object sender, EventArgs e) {
        Close();
    }
    /// <summary>
    /// Reads the first 8 bytes of a new GUID as a signed 64-bit number, so the text may start with
    /// a minus sign, then appends the current time in a resolved format.
    /// </summary>
    public static string CreateUniqueKey() {
        byte[] data = Guid.NewGuid().ToByteArray();
        return ValueConverter.ToText(BitConverter.ToInt64(data, 0)) + DateTime.Now.ToString(StringResolver.ResolveString(-1195753095));
    }
    protected override void Dispose(bool disposing) {
        if (disposing && (components != null)) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    private void InitializeComponent() {
        radDateTimePickerTarih1 = new Telerik.WinControls.UI.RadDateTimePicker();
        radDateTimePickerTarih2 = new Telerik.WinControls.UI.RadDateTimePicker();
        radLabel1 = new Telerik.WinControls.UI.RadLabel();
        radLabel2 = new Telerik.WinControls.UI.RadLabel();
        rbok = new Telerik.WinControls.UI.RadButton();
        rbiptal = new Telerik.WinControls.UI.RadButton();
        radPanel1 = new Telerik.WinControls.UI.RadPanel();
        ((System.ComponentModel.ISupportInitialize)radDateTimePickerTarih1).BeginInit();
        ((System.ComponentModel.ISupportInitialize)radDateTimePickerTarih2).BeginInit();
        ((System.ComponentModel.ISupportInitialize)radLabel1).BeginInit();
        ((System.ComponentModel.ISupportInitialize)radLabel2).BeginInit();
        ((System.ComponentModel.ISupportInitialize)rbok).BeginInit();
        ((System.ComponentModel.ISupportInitialize)rbiptal).BeginInit();
        ((System.ComponentModel.ISupportInitialize)radPanel1).BeginInit();
        radPanel1.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)this).BeginInit();
        SuspendLayout();
        radDateTimePickerTarih1.Culture = new CultureInfo(StringResolver.ResolveString(-1195753108));
        radDateTimePickerTarih1.Format = DateTimePickerFormat.Short;
        radDateTimePickerTarih1.Location = new Point(105, 21);
        radDateTimePickerTarih1.MaxDate = new DateTime(9998, 12, 31, 0, 0, 0, 0);
        radDateTimePickerTarih1.MinDate = new DateTime(0L);
        radDateTimePickerTarih1.Name = StringResolver.ResolveString(-1195753136);
        radDateTimePickerTarih1.NullableValue = new DateTime?(new DateTime(2011, 8, 1, 0, 0, 0, 0));
        radDateTimePickerTarih1.NullDate = new DateTime(0L);
        radDateTimePickerTarih1.Size = new Size(150, 20);
        radDateTimePickerTarih1.TabIndex = 0;
        radDateTimePickerTarih1.TabStop = false;
        radDateTimePickerTarih1.Value = new DateTime(2011, 8, 1, 0, 0, 0, 0);
        radDateTimePickerTarih2.Culture = new CultureInfo(StringResolver.ResolveString(-1195753108));
        radDateTimePickerTarih2.CustomFormat = string.Empty;
        radDateTimePickerTarih2.Format = DateTimePickerFormat.Short;
        radDateTimePickerTarih2.Location = new Point(105, 67);
        radDateTimePickerTarih2.MaxDate = new DateTime(9998, 12, 31, 0, 0, 0, 0);
        radDateTimePickerTarih2.MinDate = new DateTime(0L);
        radDateTimePickerTarih2.Name = StringResolver.ResolveString(-1195753140);
        radDateTimePickerTarih2.NullableValue = new DateTime?(new DateTime(2011, 8, 1, 0, 0, 0, 0));
        radDateTimePickerTarih2.NullDate = new DateTime(0L);
        radDateTimePickerTarih2.Size = new Size(150, 20);
        radDateTimePickerTarih2.TabIndex = 1;
        radDateTimePickerTarih2.TabStop = false;
        radDateTimePickerTarih2.Value = new DateTime(2011, 8, 1, 0, 0, 0, 0);
        radLabel1.Location = new Point(9, 23);
        radLabel1.Name = StringResolver.ResolveString(-1195753154);
        radLabel1.Size = new Size(56, 18);
        radLabel1.TabIndex = 4;
        radLabel1.Text = StringResolver.ResolveString(-1195753174);
        radLabel2.Location = new Point(9, 67);
        radLabel2.Name = StringResolver.ResolveString(-1195753211);
        radLabel2.Size = new Size(52, 18);
        radLabel2.TabIndex = 5;
        radLabel2.Text = StringResolver.ResolveString(-1195752969);
        rbok.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        rbok.Location = new Point(160, 3);
        rbok.Name = StringResolver.ResolveString(-1195752988);
        rbok.Size = new Size(52, 24);
        rbok.TabIndex = 0;
        rbok.Text = StringResolver.ResolveString(-1195698501);
        rbok.Click += new EventHandler(rbok_Click);
        rbiptal.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        rbiptal.DialogResult = DialogResult.Cancel;
        rbiptal.Location = new Point(218, 3);
        rbiptal.Name = StringResolver.ResolveString(-1195675943);
        rbiptal.Size = new Size(52, 24);
        rbiptal.TabIndex = 1;
        rbiptal.Text = StringResolver.ResolveString(-1195675960);
        rbiptal.Click += new EventHandler(rbiptal_RbCancel);
        radPanel1.Controls.Add(rbok);
        radPanel1.Controls.Add(rbiptal);
        radPanel1.Dock = DockStyle.Bottom;
        radPanel1.Location = new Point(0, 117);
        radPanel1.Name = StringResolver.ResolveString(-1195683215);
        radPanel1.Size = new Size(273, 30);
        radPanel1.TabIndex = 8;
        AcceptButton = rbok;
        AutoScaleMode = AutoScaleMode.None;
        CancelButton = rbiptal;
        ClientSize = new Size(273, 147);
        Controls.Add(radPanel1);
        Controls.Add(radLabel2);
        Controls.Add(radLabel1);
        Controls.Add(radDateTimePickerTarih2);
        Controls.Add(radDateTimePickerTarih1);
        MinimizeBox = false;
        Name = StringResolver.ResolveString(-1195686819);
        RootElement.ApplyShapeToControl = true;
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterScreen;
        Text = StringResolver.ResolveString(-1195686819);
        ThemeName = StringResolver.ResolveString(-1195683687);
        Load += new EventHandler(DateRangeDialog_Load);
        ((System.ComponentModel.ISupportInitialize)radDateTimePickerTarih1).EndInit();
        ((System.ComponentModel.ISupportInitialize)radDateTimePickerTarih2).EndInit();
        ((System.ComponentModel.ISupportInitialize)radLabel1).EndInit();
        ((System.ComponentModel.ISupportInitialize)radLabel2).EndInit();
        ((System.ComponentModel.ISupportInitialize)rbok).EndInit();
        ((System.ComponentModel.ISupportInitialize)rbiptal).EndInit();
        ((System.ComponentModel.ISupportInitialize)radPanel1).EndInit();
        radPanel1.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)this).EndInit();
        ResumeLayout(false);
        PerformLayout();
    }
}
