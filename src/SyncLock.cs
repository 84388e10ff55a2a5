using System;
using System.Windows.Forms;
using Telerik.WinControls.UI;

/// <summary>
/// The confirmation dialog of a save over an existing document: Yes overrides it, No saves a copy beside it,
/// OK saves at the selected location and Cancel (Abort) leaves it.
/// </summary>
public sealed class SyncLock : RadForm
{
    private System.ComponentModel.IContainer components = null;
    private RadLabel messageLabel;
    private RadCheckBox applyToAllCheckBox;
    private RadPanel buttonPanel;
    private RadButton yesButton;
    private RadButton noButton;
    private RadButton okButton;
    private RadButton abortButton;

    public SyncLock()
    {
        InitializeComponent();
    }

    public void LableDisplayMsg(string message)
    {
        messageLabel.Text = message;
    }

    public void ToCheckBoxVisible(int visible)
    {
        applyToAllCheckBox.Visible = visible != 0;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.messageLabel = new Telerik.WinControls.UI.RadLabel();
        this.applyToAllCheckBox = new Telerik.WinControls.UI.RadCheckBox();
        this.buttonPanel = new Telerik.WinControls.UI.RadPanel();
        this.yesButton = new Telerik.WinControls.UI.RadButton();
        this.noButton = new Telerik.WinControls.UI.RadButton();
        this.okButton = new Telerik.WinControls.UI.RadButton();
        this.abortButton = new Telerik.WinControls.UI.RadButton();
        ((System.ComponentModel.ISupportInitialize)(this.messageLabel)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.applyToAllCheckBox)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.buttonPanel)).BeginInit();
        this.buttonPanel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.yesButton)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.noButton)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.okButton)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.abortButton)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
        this.SuspendLayout();
        // 
        // messageLabel
        // 
        this.messageLabel.AutoSize = false;
        this.messageLabel.Location = new System.Drawing.Point(12, 12);
        this.messageLabel.Name = "messageLabel";
        this.messageLabel.Size = new System.Drawing.Size(396, 48);
        this.messageLabel.TabIndex = 0;
        // 
        // applyToAllCheckBox
        // 
        this.applyToAllCheckBox.Location = new System.Drawing.Point(12, 66);
        this.applyToAllCheckBox.Name = "applyToAllCheckBox";
        this.applyToAllCheckBox.Size = new System.Drawing.Size(200, 18);
        this.applyToAllCheckBox.TabIndex = 1;
        this.applyToAllCheckBox.Text = "Apply to all documents";
        // 
        // buttonPanel
        // 
        this.buttonPanel.Controls.Add(this.yesButton);
        this.buttonPanel.Controls.Add(this.noButton);
        this.buttonPanel.Controls.Add(this.okButton);
        this.buttonPanel.Controls.Add(this.abortButton);
        this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.buttonPanel.Location = new System.Drawing.Point(0, 92);
        this.buttonPanel.Name = "buttonPanel";
        this.buttonPanel.Size = new System.Drawing.Size(420, 34);
        this.buttonPanel.TabIndex = 2;
        // 
        // yesButton
        // 
        this.yesButton.DialogResult = System.Windows.Forms.DialogResult.Yes;
        this.yesButton.Location = new System.Drawing.Point(6, 5);
        this.yesButton.Name = "yesButton";
        this.yesButton.Size = new System.Drawing.Size(96, 24);
        this.yesButton.TabIndex = 0;
        this.yesButton.Text = "Override";
        // 
        // noButton
        // 
        this.noButton.DialogResult = System.Windows.Forms.DialogResult.No;
        this.noButton.Location = new System.Drawing.Point(108, 5);
        this.noButton.Name = "noButton";
        this.noButton.Size = new System.Drawing.Size(96, 24);
        this.noButton.TabIndex = 1;
        this.noButton.Text = "Save as new";
        // 
        // okButton
        // 
        this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.okButton.Location = new System.Drawing.Point(210, 5);
        this.okButton.Name = "okButton";
        this.okButton.Size = new System.Drawing.Size(96, 24);
        this.okButton.TabIndex = 2;
        this.okButton.Text = "Save here";
        // 
        // abortButton
        // 
        this.abortButton.DialogResult = System.Windows.Forms.DialogResult.Abort;
        this.abortButton.Location = new System.Drawing.Point(312, 5);
        this.abortButton.Name = "abortButton";
        this.abortButton.Size = new System.Drawing.Size(96, 24);
        this.abortButton.TabIndex = 3;
        this.abortButton.Text = "Cancel";
        // 
        // SyncLock
        // 
        this.AcceptButton = this.yesButton;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.abortButton;
        this.ClientSize = new System.Drawing.Size(420, 126);
        this.Controls.Add(this.applyToAllCheckBox);
        this.Controls.Add(this.messageLabel);
        this.Controls.Add(this.buttonPanel);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "SyncLock";
        this.RootElement.ApplyShapeToControl = true;
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "Document exists";
        ((System.ComponentModel.ISupportInitialize)(this.messageLabel)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.applyToAllCheckBox)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.buttonPanel)).EndInit();
        this.buttonPanel.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.yesButton)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.noButton)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.okButton)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.abortButton)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
