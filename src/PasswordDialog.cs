/*
 * Shows a dialog that displays a hash derived from an upper-cased value and asks the user for a
 * key. When the check and the save both succeed, it marks an owning ApplicationForm activated and
 * closes it. Closing the dialog shows its owner again.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Data.OleDb;
using System.Resources;
using System.Xml.Serialization;
using System.Xml.Schema;


/// <summary>
/// Asks the user for a key that is verified against the given value.
/// </summary>
public sealed class PasswordDialog : Telerik.WinControls.UI.RadForm
{
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Private
    /// </summary>
    private Telerik.WinControls.UI.RadPanel radPanel1;

    /// <summary>
    /// Private
    /// </summary>
    private Telerik.WinControls.UI.RadTextBox RadTextBox_ValueToBeGiven;

    /// <summary>
    /// Private
    /// </summary>
    private Telerik.WinControls.UI.RadLabel RadLabel_ValueToBeGiven;

    /// <summary>
    /// Private
    /// </summary>
    private System.Windows.Forms.LinkLabel linkLabel_Support;

    /// <summary>
    /// Private
    /// </summary>
    private Telerik.WinControls.UI.RadButton RadButton_OK_GiveValue;

    /// <summary>
    /// Private
    /// </summary>
    private Telerik.WinControls.UI.RadTextBox RadTextBox_AnswerByUser;

    /// <summary>
    /// Private
    /// </summary>
    private Telerik.WinControls.UI.RadLabel RadLabel_PleaseInputValueMissing;

    /// <summary>
    /// Passed on when the entered key is saved.
    /// </summary>
    public bool Verified;

    /// <summary>
    /// Private
    /// </summary>
    private string _processedvalue = string.Empty;

    /// <summary>
    /// Creates the dialog for the given value.
    /// </summary>
    /// <param name="processedValue">The value the entered key is verified against.</param>
    public PasswordDialog(string processedValue)
    {
        // The value is upper-cased before InitializeComponent, so the hash shown on Load and the
        // verification both use the same form. A null value throws here.
        this._processedvalue = processedValue.ToUpper();

        this.InitializeComponent();
    }

    protected override void Dispose(bool disposing)
    {
        // components is disposed only on an explicit Dispose, not during finalization.
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// The Load handler fills the read-only box with the hash. The support link swallows any
    /// failure to start the mail handler. The closing handler needs an Owner to be set.
    /// </summary>
    private void InitializeComponent()
    {
        this.radPanel1 = new Telerik.WinControls.UI.RadPanel();
        this.RadButton_OK_GiveValue = new Telerik.WinControls.UI.RadButton();
        this.RadTextBox_AnswerByUser = new Telerik.WinControls.UI.RadTextBox();
        this.RadLabel_PleaseInputValueMissing = new Telerik.WinControls.UI.RadLabel();
        this.RadTextBox_ValueToBeGiven = new Telerik.WinControls.UI.RadTextBox();
        this.RadLabel_ValueToBeGiven = new Telerik.WinControls.UI.RadLabel();
        this.linkLabel_Support = new System.Windows.Forms.LinkLabel();
        ((System.ComponentModel.ISupportInitialize)(this.radPanel1)).BeginInit();
        this.radPanel1.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.RadButton_OK_GiveValue)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.RadTextBox_AnswerByUser)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.RadLabel_PleaseInputValueMissing)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.RadTextBox_ValueToBeGiven)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.RadLabel_ValueToBeGiven)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
        this.SuspendLayout();
        // 
        // radPanel1
        // 
        this.radPanel1.Controls.Add(this.RadButton_OK_GiveValue);
        this.radPanel1.Controls.Add(this.RadTextBox_AnswerByUser);
        this.radPanel1.Controls.Add(this.RadLabel_PleaseInputValueMissing);
        this.radPanel1.Controls.Add(this.RadTextBox_ValueToBeGiven);
        this.radPanel1.Controls.Add(this.RadLabel_ValueToBeGiven);
        this.radPanel1.Controls.Add(this.linkLabel_Support);
        this.radPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
        this.radPanel1.Location = new System.Drawing.Point(0, 0);
        this.radPanel1.Name = "radPanel1";
        this.radPanel1.Size = new System.Drawing.Size(317, 160);
        this.radPanel1.TabIndex = 0;
        // 
        // RadButton_OK_GiveValue
        // 
        this.RadButton_OK_GiveValue.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
        this.RadButton_OK_GiveValue.Location = new System.Drawing.Point(115, 130);
        this.RadButton_OK_GiveValue.Name = "RadButton_OK_GiveValue";
        this.RadButton_OK_GiveValue.Size = new System.Drawing.Size(93, 24);
        this.RadButton_OK_GiveValue.TabIndex = 1;
        this.RadButton_OK_GiveValue.Text = "&OK";
        this.RadButton_OK_GiveValue.Click += new System.EventHandler(this.RadButton_OK_GiveValue_Click);
        // 
        // RadTextBox_AnswerByUser
        // 
        this.RadTextBox_AnswerByUser.Anchor = System.Windows.Forms.AnchorStyles.Top;
        this.RadTextBox_AnswerByUser.Location = new System.Drawing.Point(34, 104);
        this.RadTextBox_AnswerByUser.Name = "RadTextBox_AnswerByUser";
        this.RadTextBox_AnswerByUser.Size = new System.Drawing.Size(254, 20);
        this.RadTextBox_AnswerByUser.TabIndex = 0;
        this.RadTextBox_AnswerByUser.TabStop = false;
        // 
        // RadLabel_PleaseInputValueMissing
        // 
        this.RadLabel_PleaseInputValueMissing.Anchor = System.Windows.Forms.AnchorStyles.Top;
        this.RadLabel_PleaseInputValueMissing.AutoSize = false;
        this.RadLabel_PleaseInputValueMissing.Location = new System.Drawing.Point(12, 71);
        this.RadLabel_PleaseInputValueMissing.Name = "RadLabel_PleaseInputValueMissing";
        this.RadLabel_PleaseInputValueMissing.Size = new System.Drawing.Size(293, 30);
        this.RadLabel_PleaseInputValueMissing.TabIndex = 18;
        this.RadLabel_PleaseInputValueMissing.Text = "Please input of element:";
        this.RadLabel_PleaseInputValueMissing.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // RadTextBox_ValueToBeGiven
        // 
        this.RadTextBox_ValueToBeGiven.Anchor = System.Windows.Forms.AnchorStyles.Top;
        this.RadTextBox_ValueToBeGiven.BackColor = System.Drawing.Color.DarkGray;
        this.RadTextBox_ValueToBeGiven.Location = new System.Drawing.Point(34, 45);
        this.RadTextBox_ValueToBeGiven.Name = "RadTextBox_ValueToBeGiven";
        this.RadTextBox_ValueToBeGiven.ReadOnly = true;
        this.RadTextBox_ValueToBeGiven.Size = new System.Drawing.Size(254, 20);
        this.RadTextBox_ValueToBeGiven.TabIndex = 17;
        this.RadTextBox_ValueToBeGiven.TabStop = false;
        ((Telerik.WinControls.UI.RadTextBoxItem)(this.RadTextBox_ValueToBeGiven.GetChildAt(0).GetChildAt(0))).BackColor = System.Drawing.Color.Gainsboro;
        ((Telerik.WinControls.Primitives.FillPrimitive)(this.RadTextBox_ValueToBeGiven.GetChildAt(0).GetChildAt(1))).BackColor = System.Drawing.Color.Gainsboro;
        // 
        // RadLabel_ValueToBeGiven
        // 
        this.RadLabel_ValueToBeGiven.Anchor = System.Windows.Forms.AnchorStyles.Top;
        this.RadLabel_ValueToBeGiven.AutoSize = false;
        this.RadLabel_ValueToBeGiven.Location = new System.Drawing.Point(27, 12);
        this.RadLabel_ValueToBeGiven.Name = "RadLabel_ValueToBeGiven";
        this.RadLabel_ValueToBeGiven.Size = new System.Drawing.Size(268, 29);
        this.RadLabel_ValueToBeGiven.TabIndex = 16;
        this.RadLabel_ValueToBeGiven.Text = "Your XBRL document is incomplete";
        this.RadLabel_ValueToBeGiven.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // linkLabel_Support
        // 
        this.linkLabel_Support.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.linkLabel_Support.AutoSize = true;
        this.linkLabel_Support.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.linkLabel_Support.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
        this.linkLabel_Support.Location = new System.Drawing.Point(243, 145);
        this.linkLabel_Support.Name = "linkLabel_Support";
        this.linkLabel_Support.Size = new System.Drawing.Size(73, 12);
        this.linkLabel_Support.TabIndex = 12;
        this.linkLabel_Support.TabStop = true;
        this.linkLabel_Support.Text = "EMail Support";
        this.linkLabel_Support.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler((object senderr, System.Windows.Forms.LinkLabelLinkClickedEventArgs ee) =>
            {
                string howtoExtractinstanceprocessed_doc = "mailto:" + AppConfig.ServiceEndpoint;
                try
                {
                    System.Diagnostics.Process.Start(howtoExtractinstanceprocessed_doc);
                }
                catch
                {
                }
                return;
            }
        );
        // 
        // InputStringDlg
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(317, 160);
        this.Controls.Add(this.radPanel1);
        this.MaximizeBox = false;
        this.Name = "InputStringDlg";
        this.RootElement.ApplyShapeToControl = true;
        this.ShowIcon = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "InputValue";
        this.ThemeName = "MaterialBlueGrey";
        this.Load += new System.EventHandler((object sender, System.EventArgs e) =>
        {
            RadTextBox_ValueToBeGiven.Text = ActivationManager.ComputeHash(_processedvalue);
            return;
        });
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler((object sender, System.Windows.Forms.FormClosingEventArgs e) =>
            {
                this.Owner.Visible = true;
                return;
            }
        );
        ((System.ComponentModel.ISupportInitialize)(this.radPanel1)).EndInit();
        this.radPanel1.ResumeLayout(false);
        this.radPanel1.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.RadButton_OK_GiveValue)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.RadTextBox_AnswerByUser)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.RadLabel_PleaseInputValueMissing)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.RadTextBox_ValueToBeGiven)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.RadLabel_ValueToBeGiven)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        this.ResumeLayout(false);

    }

    private void RadButton_OK_GiveValue_Click(object sender, EventArgs e)
    {
        if (ActivationManager.VerifyActivation(RadTextBox_AnswerByUser.Text, this._processedvalue))
        {
            // A failed save shows no message and leaves the dialog open.
            if (ActivationManager.SaveActivation(Verified, this._processedvalue, RadTextBox_AnswerByUser.Text, ActivationManager.GetSchemaVersion(), String.Empty))
            {

                if (this.Owner is ApplicationForm)
                {
                    ApplicationForm s = (ApplicationForm)this.Owner;
                    s.IsActivated = true;
                    s.Close();
                }
                else
                {
                    // Without an ApplicationForm owner, only an info message is shown before the
                    // dialog closes.
                    Dialogs.ShowInfo(StringResolver.ResolveString(-1195714687));
                }

                this.Close();

            }
        }
        else
        {
            Dialogs.ShowError(StringResolver.ResolveString(-1195715473));
        }
    }


}
