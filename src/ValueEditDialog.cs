using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI;

// A value of the grid edited with the values it carries to its related rows (a name and an address, or three address lines and a category), which a code can look up; Yes keeps them to this cell, OK writes the related rows too.
public sealed class ValueEditDialog : Telerik.WinControls.UI.RadForm {
    public enum EditDialogKind {
        PreAdjust,
        MoneyType
    }
    private System.ComponentModel.IContainer components;
    private Telerik.WinControls.UI.RadLabel codeLabel;
    private Telerik.WinControls.UI.RadTextBox codeTextBox;
    private Telerik.WinControls.UI.RadButton lookupButton;
    private Telerik.WinControls.UI.RadLabel nameLabel;
    private Telerik.WinControls.UI.RadTextBox nameTextBox;
    private Telerik.WinControls.UI.RadLabel addressLabel;
    private Telerik.WinControls.UI.RadTextBox addressTextBox;
    private Telerik.WinControls.UI.RadLabel address1Label;
    private Telerik.WinControls.UI.RadTextBox address1TextBox;
    private Telerik.WinControls.UI.RadLabel address2Label;
    private Telerik.WinControls.UI.RadTextBox address2TextBox;
    private Telerik.WinControls.UI.RadLabel address3Label;
    private Telerik.WinControls.UI.RadTextBox address3TextBox;
    private Telerik.WinControls.UI.RadLabel categoryLabel;
    private Telerik.WinControls.UI.RadTextBox categoryTextBox;
    private Telerik.WinControls.UI.RadLabel valueLabel;
    private Telerik.WinControls.UI.RadTextBox valueTextBox;
    private Telerik.WinControls.UI.RadButton cellButton;
    private Telerik.WinControls.UI.RadButton relatedButton;
    private Telerik.WinControls.UI.RadButton cancelButton;
    private Telerik.WinControls.UI.RadPanel buttonPanel;
    private bool addressLines;
    private EditDialogKind kind;
    public Dictionary<string, string> ResultValues = new Dictionary<string, string>();
    public ValueEditDialog(EditDialogKind kind, string value, string second, string first) {
        InitializeComponent();
        this.kind = kind;
        address1Label.Visible = address1TextBox.Visible = false;
        address2Label.Visible = address2TextBox.Visible = false;
        address3Label.Visible = address3TextBox.Visible = false;
        categoryLabel.Visible = categoryTextBox.Visible = false;
        nameTextBox.Text = first;
        addressTextBox.Text = second;
        valueTextBox.Text = value;
        if (kind == EditDialogKind.MoneyType) {
            Text = "Company's name and address";
            codeTextBox.Text = value;
            valueLabel.Visible = valueTextBox.Visible = false;
        } else {
            Text = "Auditor's name and address";
        }
    }
    public ValueEditDialog(string lastValue, string value, string fourth, string combined) {
        InitializeComponent();
        addressLines = true;
        nameLabel.Visible = nameTextBox.Visible = false;
        addressLabel.Visible = addressTextBox.Visible = false;
        Text = "Company's address and category";
        codeTextBox.Text = lastValue;
        address1TextBox.Text = combined.Trim();
        categoryTextBox.Text = fourth;
        valueTextBox.Text = value;
    }
    private void LookupButton_Click(object sender, EventArgs e) {
        string code = codeTextBox.Text.Trim();
        if (code == string.Empty) {
            return;
        }
        Cursor = Cursors.WaitCursor;
        Dictionary<string, string> details;
        if (addressLines) {
            details = LookupService.FetchExtendedDetails(code, string.Empty, string.Empty);
        } else if (kind == EditDialogKind.MoneyType) {
            details = LookupService.FetchBasicDetails(code);
        } else {
            details = LookupService.FetchSgmlDetails(code);
        }
        Cursor = Cursors.Default;
        if (details == null) {
            Dialogs.ShowInfo("No details were found for this code. Enter them by hand.");
            return;
        }
        SetText(details, StringResolver.ResolveString(-1195673792), nameTextBox);
        SetText(details, StringResolver.ResolveString(-1195673803), addressTextBox);
        SetText(details, StringResolver.ResolveString(-1195673849), address1TextBox);
        SetText(details, StringResolver.ResolveString(-1195673845), address2TextBox);
        SetText(details, StringResolver.ResolveString(-1195673601), address3TextBox);
        SetText(details, StringResolver.ResolveString(-1195673629), categoryTextBox);
    }
    private void SetText(Dictionary<string, string> details, string key, RadTextBox textBox) {
        if (details.ContainsKey(key) && details[key] != string.Empty) {
            textBox.Text = details[key];
        }
    }
    private void ApplyButton_Click(object sender, EventArgs e) {
        ResultValues = new Dictionary<string, string>();
        ResultValues[StringResolver.ResolveString(-1195686665)] = kind == EditDialogKind.MoneyType && !addressLines ? codeTextBox.Text.Trim() : valueTextBox.Text.Trim();
        ResultValues[StringResolver.ResolveString(-1195673792)] = nameTextBox.Text.Trim();
        ResultValues[StringResolver.ResolveString(-1195673803)] = addressTextBox.Text.Trim();
        ResultValues[StringResolver.ResolveString(-1195673849)] = address1TextBox.Text.Trim();
        ResultValues[StringResolver.ResolveString(-1195673845)] = address2TextBox.Text.Trim();
        ResultValues[StringResolver.ResolveString(-1195673601)] = address3TextBox.Text.Trim();
        ResultValues[StringResolver.ResolveString(-1195673629)] = categoryTextBox.Text.Trim();
    }
    protected override void Dispose(bool disposing) {
        if (disposing && (components != null)) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    private void InitializeComponent() {
        codeLabel = new Telerik.WinControls.UI.RadLabel();
        codeTextBox = new Telerik.WinControls.UI.RadTextBox();
        lookupButton = new Telerik.WinControls.UI.RadButton();
        nameLabel = new Telerik.WinControls.UI.RadLabel();
        nameTextBox = new Telerik.WinControls.UI.RadTextBox();
        addressLabel = new Telerik.WinControls.UI.RadLabel();
        addressTextBox = new Telerik.WinControls.UI.RadTextBox();
        address1Label = new Telerik.WinControls.UI.RadLabel();
        address1TextBox = new Telerik.WinControls.UI.RadTextBox();
        address2Label = new Telerik.WinControls.UI.RadLabel();
        address2TextBox = new Telerik.WinControls.UI.RadTextBox();
        address3Label = new Telerik.WinControls.UI.RadLabel();
        address3TextBox = new Telerik.WinControls.UI.RadTextBox();
        categoryLabel = new Telerik.WinControls.UI.RadLabel();
        categoryTextBox = new Telerik.WinControls.UI.RadTextBox();
        valueLabel = new Telerik.WinControls.UI.RadLabel();
        valueTextBox = new Telerik.WinControls.UI.RadTextBox();
        cellButton = new Telerik.WinControls.UI.RadButton();
        relatedButton = new Telerik.WinControls.UI.RadButton();
        cancelButton = new Telerik.WinControls.UI.RadButton();
        buttonPanel = new Telerik.WinControls.UI.RadPanel();
        ((System.ComponentModel.ISupportInitialize)codeLabel).BeginInit();
        ((System.ComponentModel.ISupportInitialize)codeTextBox).BeginInit();
        ((System.ComponentModel.ISupportInitialize)lookupButton).BeginInit();
        ((System.ComponentModel.ISupportInitialize)nameLabel).BeginInit();
        ((System.ComponentModel.ISupportInitialize)nameTextBox).BeginInit();
        ((System.ComponentModel.ISupportInitialize)addressLabel).BeginInit();
        ((System.ComponentModel.ISupportInitialize)addressTextBox).BeginInit();
        ((System.ComponentModel.ISupportInitialize)address1Label).BeginInit();
        ((System.ComponentModel.ISupportInitialize)address1TextBox).BeginInit();
        ((System.ComponentModel.ISupportInitialize)address2Label).BeginInit();
        ((System.ComponentModel.ISupportInitialize)address2TextBox).BeginInit();
        ((System.ComponentModel.ISupportInitialize)address3Label).BeginInit();
        ((System.ComponentModel.ISupportInitialize)address3TextBox).BeginInit();
        ((System.ComponentModel.ISupportInitialize)categoryLabel).BeginInit();
        ((System.ComponentModel.ISupportInitialize)categoryTextBox).BeginInit();
        ((System.ComponentModel.ISupportInitialize)valueLabel).BeginInit();
        ((System.ComponentModel.ISupportInitialize)valueTextBox).BeginInit();
        ((System.ComponentModel.ISupportInitialize)cellButton).BeginInit();
        ((System.ComponentModel.ISupportInitialize)relatedButton).BeginInit();
        ((System.ComponentModel.ISupportInitialize)cancelButton).BeginInit();
        ((System.ComponentModel.ISupportInitialize)buttonPanel).BeginInit();
        buttonPanel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)this).BeginInit();
        SuspendLayout();
        codeLabel.Location = new Point(12, 14);
        codeLabel.Name = "codeLabel";
        codeLabel.Size = new Size(90, 18);
        codeLabel.TabIndex = 0;
        codeLabel.Text = "Code";
        codeTextBox.Location = new Point(110, 12);
        codeTextBox.Name = "codeTextBox";
        codeTextBox.Size = new Size(220, 20);
        codeTextBox.TabIndex = 1;
        lookupButton.Location = new Point(336, 11);
        lookupButton.Name = "lookupButton";
        lookupButton.Size = new Size(82, 22);
        lookupButton.TabIndex = 2;
        lookupButton.Text = "Look up";
        lookupButton.Click += new EventHandler(LookupButton_Click);
        nameLabel.Location = new Point(12, 44);
        nameLabel.Name = "nameLabel";
        nameLabel.Size = new Size(90, 18);
        nameLabel.TabIndex = 3;
        nameLabel.Text = "Name";
        nameTextBox.Location = new Point(110, 42);
        nameTextBox.Name = "nameTextBox";
        nameTextBox.Size = new Size(308, 20);
        nameTextBox.TabIndex = 4;
        addressLabel.Location = new Point(12, 74);
        addressLabel.Name = "addressLabel";
        addressLabel.Size = new Size(90, 18);
        addressLabel.TabIndex = 5;
        addressLabel.Text = "Address";
        addressTextBox.AcceptsReturn = true;
        addressTextBox.Location = new Point(110, 72);
        addressTextBox.Multiline = true;
        addressTextBox.Name = "addressTextBox";
        addressTextBox.Size = new Size(308, 80);
        addressTextBox.TabIndex = 6;
        address1Label.Location = new Point(12, 44);
        address1Label.Name = "address1Label";
        address1Label.Size = new Size(90, 18);
        address1Label.TabIndex = 7;
        address1Label.Text = "Address line 1";
        address1TextBox.Location = new Point(110, 42);
        address1TextBox.Name = "address1TextBox";
        address1TextBox.Size = new Size(308, 20);
        address1TextBox.TabIndex = 8;
        address2Label.Location = new Point(12, 74);
        address2Label.Name = "address2Label";
        address2Label.Size = new Size(90, 18);
        address2Label.TabIndex = 9;
        address2Label.Text = "Address line 2";
        address2TextBox.Location = new Point(110, 72);
        address2TextBox.Name = "address2TextBox";
        address2TextBox.Size = new Size(308, 20);
        address2TextBox.TabIndex = 10;
        address3Label.Location = new Point(12, 104);
        address3Label.Name = "address3Label";
        address3Label.Size = new Size(90, 18);
        address3Label.TabIndex = 11;
        address3Label.Text = "Address line 3";
        address3TextBox.Location = new Point(110, 102);
        address3TextBox.Name = "address3TextBox";
        address3TextBox.Size = new Size(308, 20);
        address3TextBox.TabIndex = 12;
        categoryLabel.Location = new Point(12, 134);
        categoryLabel.Name = "categoryLabel";
        categoryLabel.Size = new Size(90, 18);
        categoryLabel.TabIndex = 13;
        categoryLabel.Text = "Category";
        categoryTextBox.Location = new Point(110, 132);
        categoryTextBox.Name = "categoryTextBox";
        categoryTextBox.Size = new Size(308, 20);
        categoryTextBox.TabIndex = 14;
        valueLabel.Location = new Point(12, 164);
        valueLabel.Name = "valueLabel";
        valueLabel.Size = new Size(90, 18);
        valueLabel.TabIndex = 15;
        valueLabel.Text = "This cell";
        valueTextBox.Location = new Point(110, 162);
        valueTextBox.Name = "valueTextBox";
        valueTextBox.Size = new Size(308, 20);
        valueTextBox.TabIndex = 16;
        cellButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        cellButton.DialogResult = DialogResult.Yes;
        cellButton.Location = new Point(110, 6);
        cellButton.Name = "cellButton";
        cellButton.Size = new Size(100, 24);
        cellButton.TabIndex = 0;
        cellButton.Text = "This cell only";
        cellButton.Click += new EventHandler(ApplyButton_Click);
        relatedButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        relatedButton.DialogResult = DialogResult.OK;
        relatedButton.Location = new Point(216, 6);
        relatedButton.Name = "relatedButton";
        relatedButton.Size = new Size(120, 24);
        relatedButton.TabIndex = 1;
        relatedButton.Text = "With related rows";
        relatedButton.Click += new EventHandler(ApplyButton_Click);
        cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        cancelButton.DialogResult = DialogResult.Cancel;
        cancelButton.Location = new Point(342, 6);
        cancelButton.Name = "cancelButton";
        cancelButton.Size = new Size(76, 24);
        cancelButton.TabIndex = 2;
        cancelButton.Text = "Cancel";
        buttonPanel.Controls.Add(cellButton);
        buttonPanel.Controls.Add(relatedButton);
        buttonPanel.Controls.Add(cancelButton);
        buttonPanel.Dock = DockStyle.Bottom;
        buttonPanel.Location = new Point(0, 194);
        buttonPanel.Name = "buttonPanel";
        buttonPanel.Size = new Size(430, 36);
        buttonPanel.TabIndex = 17;
        AcceptButton = relatedButton;
        AutoScaleMode = AutoScaleMode.None;
        CancelButton = cancelButton;
        ClientSize = new Size(430, 230);
        Controls.Add(codeLabel);
        Controls.Add(codeTextBox);
        Controls.Add(lookupButton);
        Controls.Add(nameLabel);
        Controls.Add(nameTextBox);
        Controls.Add(addressLabel);
        Controls.Add(addressTextBox);
        Controls.Add(address1Label);
        Controls.Add(address1TextBox);
        Controls.Add(address2Label);
        Controls.Add(address2TextBox);
        Controls.Add(address3Label);
        Controls.Add(address3TextBox);
        Controls.Add(categoryLabel);
        Controls.Add(categoryTextBox);
        Controls.Add(valueLabel);
        Controls.Add(valueTextBox);
        Controls.Add(buttonPanel);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "ValueEditDialog";
        RootElement.ApplyShapeToControl = true;
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        Text = "Value";
        ((System.ComponentModel.ISupportInitialize)codeLabel).EndInit();
        ((System.ComponentModel.ISupportInitialize)codeTextBox).EndInit();
        ((System.ComponentModel.ISupportInitialize)lookupButton).EndInit();
        ((System.ComponentModel.ISupportInitialize)nameLabel).EndInit();
        ((System.ComponentModel.ISupportInitialize)nameTextBox).EndInit();
        ((System.ComponentModel.ISupportInitialize)addressLabel).EndInit();
        ((System.ComponentModel.ISupportInitialize)addressTextBox).EndInit();
        ((System.ComponentModel.ISupportInitialize)address1Label).EndInit();
        ((System.ComponentModel.ISupportInitialize)address1TextBox).EndInit();
        ((System.ComponentModel.ISupportInitialize)address2Label).EndInit();
        ((System.ComponentModel.ISupportInitialize)address2TextBox).EndInit();
        ((System.ComponentModel.ISupportInitialize)address3Label).EndInit();
        ((System.ComponentModel.ISupportInitialize)address3TextBox).EndInit();
        ((System.ComponentModel.ISupportInitialize)categoryLabel).EndInit();
        ((System.ComponentModel.ISupportInitialize)categoryTextBox).EndInit();
        ((System.ComponentModel.ISupportInitialize)valueLabel).EndInit();
        ((System.ComponentModel.ISupportInitialize)valueTextBox).EndInit();
        ((System.ComponentModel.ISupportInitialize)cellButton).EndInit();
        ((System.ComponentModel.ISupportInitialize)relatedButton).EndInit();
        ((System.ComponentModel.ISupportInitialize)cancelButton).EndInit();
        ((System.ComponentModel.ISupportInitialize)buttonPanel).EndInit();
        buttonPanel.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)this).EndInit();
        ResumeLayout(false);
        PerformLayout();
    }
}
