using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Telerik.WinControls.UI;

// Shown by ReportForm's Continue button: the document it was given, and the cover page values
// (document type, remark, full name) that ReportForm.ExportReportToPdf writes into the order form.
public sealed class ReportViewerForm : Telerik.WinControls.UI.RadForm {
    private System.ComponentModel.IContainer components;
    private Telerik.WinControls.UI.RadTextBox documentTextBox;
    private Telerik.WinControls.UI.RadPanel coverPanel;
    private Telerik.WinControls.UI.RadLabel documentTypeLabel;
    private Telerik.WinControls.UI.RadTextBox documentTypeTextBox;
    private Telerik.WinControls.UI.RadLabel remarkLabel;
    private Telerik.WinControls.UI.RadTextBox remarkTextBox;
    private Telerik.WinControls.UI.RadLabel fullNameLabel;
    private Telerik.WinControls.UI.RadTextBox fullNameTextBox;
    private Telerik.WinControls.UI.RadButton createButton;
    private Telerik.WinControls.UI.RadButton cancelButton;
    private readonly XmlDocument document;
    private readonly ReportForm reportForm;
    public ReportViewerForm(XmlDocument document, ReportForm reportForm) {
        this.document = document;
        this.reportForm = reportForm;
        InitializeComponent();
    }
    private void ReportViewerForm_Load(object sender, EventArgs e) {
        if (document == null) {
            return;
        }
        using (StringWriter writer = new StringWriter()) {
            using (XmlTextWriter xmlWriter = new XmlTextWriter(writer)) {
                xmlWriter.Formatting = Formatting.Indented;
                document.WriteTo(xmlWriter);
            }
            documentTextBox.Text = writer.ToString();
        }
    }
    private void createButton_Click(object sender, EventArgs e) {
        DialogResult = DialogResult.OK;
        Close();
        reportForm.ExportReportToPdf(documentTypeTextBox.Text, remarkTextBox.Text, fullNameTextBox.Text);
    }
    protected override void Dispose(bool disposing) {
        if (disposing && (components != null)) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    private void InitializeComponent() {
        documentTextBox = new Telerik.WinControls.UI.RadTextBox();
        coverPanel = new Telerik.WinControls.UI.RadPanel();
        documentTypeLabel = new Telerik.WinControls.UI.RadLabel();
        documentTypeTextBox = new Telerik.WinControls.UI.RadTextBox();
        remarkLabel = new Telerik.WinControls.UI.RadLabel();
        remarkTextBox = new Telerik.WinControls.UI.RadTextBox();
        fullNameLabel = new Telerik.WinControls.UI.RadLabel();
        fullNameTextBox = new Telerik.WinControls.UI.RadTextBox();
        createButton = new Telerik.WinControls.UI.RadButton();
        cancelButton = new Telerik.WinControls.UI.RadButton();
        ((System.ComponentModel.ISupportInitialize)documentTextBox).BeginInit();
        ((System.ComponentModel.ISupportInitialize)coverPanel).BeginInit();
        coverPanel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)documentTypeLabel).BeginInit();
        ((System.ComponentModel.ISupportInitialize)documentTypeTextBox).BeginInit();
        ((System.ComponentModel.ISupportInitialize)remarkLabel).BeginInit();
        ((System.ComponentModel.ISupportInitialize)remarkTextBox).BeginInit();
        ((System.ComponentModel.ISupportInitialize)fullNameLabel).BeginInit();
        ((System.ComponentModel.ISupportInitialize)fullNameTextBox).BeginInit();
        ((System.ComponentModel.ISupportInitialize)createButton).BeginInit();
        ((System.ComponentModel.ISupportInitialize)cancelButton).BeginInit();
        ((System.ComponentModel.ISupportInitialize)this).BeginInit();
        SuspendLayout();
        documentTextBox.Dock = DockStyle.Fill;
        documentTextBox.Location = new Point(0, 0);
        documentTextBox.Multiline = true;
        documentTextBox.Name = "documentTextBox";
        documentTextBox.ReadOnly = true;
        documentTextBox.ScrollBars = ScrollBars.Both;
        documentTextBox.Size = new Size(520, 260);
        documentTextBox.TabIndex = 1;
        documentTextBox.WordWrap = false;
        documentTypeLabel.Location = new Point(6, 9);
        documentTypeLabel.Name = "documentTypeLabel";
        documentTypeLabel.Size = new Size(84, 18);
        documentTypeLabel.TabIndex = 0;
        documentTypeLabel.Text = "Document type";
        documentTypeTextBox.Location = new Point(100, 6);
        documentTypeTextBox.Name = "documentTypeTextBox";
        documentTypeTextBox.Size = new Size(414, 20);
        documentTypeTextBox.TabIndex = 1;
        remarkLabel.Location = new Point(6, 35);
        remarkLabel.Name = "remarkLabel";
        remarkLabel.Size = new Size(84, 18);
        remarkLabel.TabIndex = 2;
        remarkLabel.Text = "Remark";
        remarkTextBox.Location = new Point(100, 32);
        remarkTextBox.Name = "remarkTextBox";
        remarkTextBox.Size = new Size(414, 20);
        remarkTextBox.TabIndex = 3;
        fullNameLabel.Location = new Point(6, 61);
        fullNameLabel.Name = "fullNameLabel";
        fullNameLabel.Size = new Size(84, 18);
        fullNameLabel.TabIndex = 4;
        fullNameLabel.Text = "Full name";
        fullNameTextBox.Location = new Point(100, 58);
        fullNameTextBox.Name = "fullNameTextBox";
        fullNameTextBox.Size = new Size(414, 20);
        fullNameTextBox.TabIndex = 5;
        createButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        createButton.Location = new Point(348, 86);
        createButton.Name = "createButton";
        createButton.Size = new Size(105, 24);
        createButton.TabIndex = 6;
        createButton.Text = "&Create PDF";
        createButton.Click += new EventHandler(createButton_Click);
        cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        cancelButton.DialogResult = DialogResult.Cancel;
        cancelButton.Location = new Point(459, 86);
        cancelButton.Name = "cancelButton";
        cancelButton.Size = new Size(55, 24);
        cancelButton.TabIndex = 7;
        cancelButton.Text = "Cancel";
        coverPanel.Controls.Add(documentTypeLabel);
        coverPanel.Controls.Add(documentTypeTextBox);
        coverPanel.Controls.Add(remarkLabel);
        coverPanel.Controls.Add(remarkTextBox);
        coverPanel.Controls.Add(fullNameLabel);
        coverPanel.Controls.Add(fullNameTextBox);
        coverPanel.Controls.Add(createButton);
        coverPanel.Controls.Add(cancelButton);
        coverPanel.Dock = DockStyle.Bottom;
        coverPanel.Location = new Point(0, 260);
        coverPanel.Name = "coverPanel";
        coverPanel.Size = new Size(520, 116);
        coverPanel.TabIndex = 0;
        AcceptButton = createButton;
        AutoScaleMode = AutoScaleMode.None;
        CancelButton = cancelButton;
        ClientSize = new Size(520, 376);
        Controls.Add(documentTextBox);
        Controls.Add(coverPanel);
        MinimizeBox = false;
        Name = "ReportViewerForm";
        RootElement.ApplyShapeToControl = true;
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        Text = "Registration document";
        Load += new EventHandler(ReportViewerForm_Load);
        ((System.ComponentModel.ISupportInitialize)documentTextBox).EndInit();
        ((System.ComponentModel.ISupportInitialize)documentTypeLabel).EndInit();
        ((System.ComponentModel.ISupportInitialize)documentTypeTextBox).EndInit();
        ((System.ComponentModel.ISupportInitialize)remarkLabel).EndInit();
        ((System.ComponentModel.ISupportInitialize)remarkTextBox).EndInit();
        ((System.ComponentModel.ISupportInitialize)fullNameLabel).EndInit();
        ((System.ComponentModel.ISupportInitialize)fullNameTextBox).EndInit();
        ((System.ComponentModel.ISupportInitialize)createButton).EndInit();
        ((System.ComponentModel.ISupportInitialize)cancelButton).EndInit();
        ((System.ComponentModel.ISupportInitialize)coverPanel).EndInit();
        coverPanel.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)this).EndInit();
        ResumeLayout(false);
    }
}
