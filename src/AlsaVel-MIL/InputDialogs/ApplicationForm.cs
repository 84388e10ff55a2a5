using System;
using System.Windows.Forms;
using System.Drawing;


/// <summary>
/// Shown at start when the program is not activated: takes the activation code and asks for its key,
/// or lets the program go on in demo mode.
/// </summary>
public sealed class ApplicationForm : Telerik.WinControls.UI.RadForm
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
    private Telerik.WinControls.UI.RadLabel RadLabel_NotActivated;

    /// <summary>
    /// Private
    /// </summary>
    private Telerik.WinControls.UI.RadLabel RadLabel_ActivationCode;

    /// <summary>
    /// Private
    /// </summary>
    private Telerik.WinControls.UI.RadTextBox RadTextBox_ActivationCode;

    /// <summary>
    /// Private
    /// </summary>
    private Telerik.WinControls.UI.RadButton RadButton_Activate;

    /// <summary>
    /// Private
    /// </summary>
    private Telerik.WinControls.UI.RadButton RadButton_Demo;

    /// <summary>
    /// Set by the key dialog when the entered key is saved.
    /// </summary>
    public bool IsActivated;

    /// <summary>
    /// Creates the dialog.
    /// </summary>
    public ApplicationForm()
    {
        this.InitializeComponent();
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
        this.radPanel1 = new Telerik.WinControls.UI.RadPanel();
        this.RadLabel_NotActivated = new Telerik.WinControls.UI.RadLabel();
        this.RadLabel_ActivationCode = new Telerik.WinControls.UI.RadLabel();
        this.RadTextBox_ActivationCode = new Telerik.WinControls.UI.RadTextBox();
        this.RadButton_Activate = new Telerik.WinControls.UI.RadButton();
        this.RadButton_Demo = new Telerik.WinControls.UI.RadButton();
        ((System.ComponentModel.ISupportInitialize)(this.radPanel1)).BeginInit();
        this.radPanel1.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.RadLabel_NotActivated)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.RadLabel_ActivationCode)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.RadTextBox_ActivationCode)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.RadButton_Activate)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.RadButton_Demo)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
        this.SuspendLayout();
        // 
        // radPanel1
        // 
        this.radPanel1.Controls.Add(this.RadLabel_NotActivated);
        this.radPanel1.Controls.Add(this.RadLabel_ActivationCode);
        this.radPanel1.Controls.Add(this.RadTextBox_ActivationCode);
        this.radPanel1.Controls.Add(this.RadButton_Activate);
        this.radPanel1.Controls.Add(this.RadButton_Demo);
        this.radPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
        this.radPanel1.Location = new System.Drawing.Point(0, 0);
        this.radPanel1.Name = "radPanel1";
        this.radPanel1.Size = new System.Drawing.Size(360, 170);
        this.radPanel1.TabIndex = 0;
        // 
        // RadLabel_NotActivated
        // 
        this.RadLabel_NotActivated.AutoSize = false;
        this.RadLabel_NotActivated.Location = new System.Drawing.Point(12, 12);
        this.RadLabel_NotActivated.Name = "RadLabel_NotActivated";
        this.RadLabel_NotActivated.Size = new System.Drawing.Size(336, 58);
        this.RadLabel_NotActivated.TabIndex = 10;
        this.RadLabel_NotActivated.Text = "This copy of AlsaVel is not activated. Enter the activation code of your licence and press Activate, or go on in demo mode, which keeps one company.";
        // 
        // RadLabel_ActivationCode
        // 
        this.RadLabel_ActivationCode.Location = new System.Drawing.Point(12, 84);
        this.RadLabel_ActivationCode.Name = "RadLabel_ActivationCode";
        this.RadLabel_ActivationCode.Size = new System.Drawing.Size(90, 18);
        this.RadLabel_ActivationCode.TabIndex = 11;
        this.RadLabel_ActivationCode.Text = "Activation code:";
        // 
        // RadTextBox_ActivationCode
        // 
        this.RadTextBox_ActivationCode.Location = new System.Drawing.Point(108, 83);
        this.RadTextBox_ActivationCode.Name = "RadTextBox_ActivationCode";
        this.RadTextBox_ActivationCode.Size = new System.Drawing.Size(240, 20);
        this.RadTextBox_ActivationCode.TabIndex = 0;
        // 
        // RadButton_Activate
        // 
        this.RadButton_Activate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.RadButton_Activate.Location = new System.Drawing.Point(108, 134);
        this.RadButton_Activate.Name = "RadButton_Activate";
        this.RadButton_Activate.Size = new System.Drawing.Size(93, 24);
        this.RadButton_Activate.TabIndex = 1;
        this.RadButton_Activate.Text = "&Activate";
        this.RadButton_Activate.Click += new System.EventHandler(this.RadButton_Activate_Click);
        // 
        // RadButton_Demo
        // 
        this.RadButton_Demo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.RadButton_Demo.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.RadButton_Demo.Location = new System.Drawing.Point(207, 134);
        this.RadButton_Demo.Name = "RadButton_Demo";
        this.RadButton_Demo.Size = new System.Drawing.Size(141, 24);
        this.RadButton_Demo.TabIndex = 2;
        this.RadButton_Demo.Text = "Go on in &demo mode";
        this.RadButton_Demo.Click += new System.EventHandler(this.RadButton_Demo_Click);
        // 
        // ApplicationForm
        // 
        this.AcceptButton = this.RadButton_Activate;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.RadButton_Demo;
        this.ClientSize = new System.Drawing.Size(360, 170);
        this.Controls.Add(this.radPanel1);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "ApplicationForm";
        this.RootElement.ApplyShapeToControl = true;
        this.ShowIcon = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "Activation";
        this.ThemeName = "MaterialBlueGrey";
        ((System.ComponentModel.ISupportInitialize)(this.radPanel1)).EndInit();
        this.radPanel1.ResumeLayout(false);
        this.radPanel1.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.RadLabel_NotActivated)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.RadLabel_ActivationCode)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.RadTextBox_ActivationCode)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.RadButton_Activate)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.RadButton_Demo)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        this.ResumeLayout(false);

    }

    // The key dialog shows the request code of the entered activation code and takes its key;
    // this dialog stays hidden until the key dialog closes.
    private void RadButton_Activate_Click(object sender, EventArgs e)
    {
        PasswordDialog dialog = new PasswordDialog(RadTextBox_ActivationCode.Text);
        this.Visible = false;
        dialog.ShowDialog(this);
    }

    // Without an activation the program goes on in demo mode.
    private void RadButton_Demo_Click(object sender, EventArgs e)
    {
        this.Close();
    }


}
