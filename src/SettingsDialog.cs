/*
 * Shows a fixed dialog with a multiline text area above a single Load button. When the form loads,
 * the text is cleared and the button takes focus. Clicking the button closes the dialog with an OK
 * result.
 */
using PrjEvnolixIXBRLRegDLL;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;

public sealed class SettingsDialog : RadForm
{
    private System.ComponentModel.IContainer components;
    private RadPanel pHead;
    private RadPanel pFoot;
    private RadButton button2;
    private RadTextBox rtbActivate;
    public SettingsDialog()
    {
        this.InitializeComponent();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    private void InitializeComponent()
    {
        this.pHead = new Telerik.WinControls.UI.RadPanel();
        this.rtbActivate = new Telerik.WinControls.UI.RadTextBox();
        this.pFoot = new Telerik.WinControls.UI.RadPanel();
        this.button2 = new Telerik.WinControls.UI.RadButton();
        ((System.ComponentModel.ISupportInitialize)(this.pHead)).BeginInit();
        this.pHead.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.rtbActivate)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.pFoot)).BeginInit();
        this.pFoot.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.button2)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
        this.SuspendLayout();
        this.pHead.Controls.Add(this.rtbActivate);
        this.pHead.Dock = System.Windows.Forms.DockStyle.Fill;
        this.pHead.Location = new System.Drawing.Point(0, 0);
        this.pHead.Name = "pHead";
        this.pHead.Size = new System.Drawing.Size(699, 349);
        this.pHead.TabIndex = 0;
        this.rtbActivate.Dock = System.Windows.Forms.DockStyle.Fill;
        this.rtbActivate.Font = new System.Drawing.Font("Consolas", 9.5F, System.Drawing.FontStyle.Bold);
        this.rtbActivate.Location = new System.Drawing.Point(0, 0);
        this.rtbActivate.Multiline = true;
        this.rtbActivate.Name = "rtbActivate";
        this.rtbActivate.RootElement.StretchVertically = true;
        this.rtbActivate.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
        this.rtbActivate.Size = new System.Drawing.Size(699, 349);
        this.rtbActivate.TabIndex = 0;
        this.rtbActivate.TabStop = false;
        this.rtbActivate.GetChildAt(0).StretchVertically = true;
        this.rtbActivate.GetChildAt(0).GetChildAt(0).StretchVertically = true;
        this.rtbActivate.GetChildAt(0).GetChildAt(0).BackColor = System.Drawing.Color.Ivory;
        this.rtbActivate.GetChildAt(0).GetChildAt(0).Font = new System.Drawing.Font("Consolas", 9.5F, System.Drawing.FontStyle.Bold);
        this.rtbActivate.GetChildAt(0).GetChildAt(1).BackColor = System.Drawing.Color.WhiteSmoke;
        this.pFoot.Controls.Add(this.button2);
        this.pFoot.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.pFoot.Location = new System.Drawing.Point(0, 349);
        this.pFoot.Name = "pFoot";
        this.pFoot.Size = new System.Drawing.Size(699, 30);
        this.pFoot.TabIndex = 1;
        this.button2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.button2.Location = new System.Drawing.Point(617, 3);
        this.button2.Name = "button2";
        this.button2.Size = new System.Drawing.Size(79, 24);
        this.button2.TabIndex = 1;
        this.button2.Text = "Load";
        this.button2.Click += new System.EventHandler(this.button2_Click);
        this.AcceptButton = this.button2;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(699, 379);
        this.ControlBox = false;
        this.Controls.Add(this.pHead);
        this.Controls.Add(this.pFoot);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MinimizeBox = false;
        this.Name = "frmSens";
        this.RootElement.ApplyShapeToControl = true;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "Evnolix deactivation request";
        this.ThemeName = "VS2012Dark";
        this.Load += new System.EventHandler(this.frmSens_Load);
        ((System.ComponentModel.ISupportInitialize)(this.pHead)).EndInit();
        this.pHead.ResumeLayout(false);
        this.pHead.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.rtbActivate)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.pFoot)).EndInit();
        this.pFoot.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.button2)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        this.ResumeLayout(false);
    }

    private void frmSens_Load(object sender, EventArgs e)
    {
        string t = "";

        // This overwrites any text set on the text box before the form was shown.
        rtbActivate.Text = t;
        button2.Select();
        button2.Focus();
    }
    private void button2_Click(object sender, EventArgs e)
    {
        // A ShowDialog caller reads OK from this. Enter does the same because the button is also
        // the AcceptButton.
        this.DialogResult = DialogResult.OK;
        this.Close();
    }
}
