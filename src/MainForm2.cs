/*
 * Hosts a maximized MDI parent window with one child work form that fills its client area. On
 * load, it colors the MDI client, shows the child hidden, sizes it, then reveals it, and shows a
 * startup dialog once. On closing, after confirmation, it swaps a pending database copy into
 * place, keeps the old one as a fallback, and may launch a backup program.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Telerik.WinControls.UI;

public sealed partial class MainForm2 : RadForm
{
    private System.ComponentModel.IContainer components = null;
    /// <summary>
    /// Ensures the startup dialog is shown only on the first Load.
    /// </summary>
    private bool _eventRaized = false;
    private System.Windows.Forms.MdiClient mdiClient;
    private MainForm frmWorkArea = new MainForm();

    public MainForm2()
    {
        InitializeComponent();
    }
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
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
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm2));
        ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
        this.SuspendLayout();
        //
        // iexForms
        //
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(767, 640);
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.IsMdiContainer = true;
        this.Name = "iexForms";
        this.RootElement.ApplyShapeToControl = true;
        this.Text = "AlsaVel Processor 2012";
        this.ThemeName = "ControlDefault";
        this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
        this.Load += new System.EventHandler(this.iexForms_Load);
        this.FormClosing += new FormClosingEventHandler((f, ee) =>
        {
            DialogResult dlr = DialogResult.Yes;
            string message
                = "(Data will be written to the central database http://www.reports.example/upload.aspx)\r\nDo you want to close this program?";
            dlr = Dialogs.AskYesNoInfo(message);
            if (dlr == System.Windows.Forms.DialogResult.No)
            {
                ee.Cancel = true;
                return;
            }
            if (File.Exists(System.Windows.Forms.Application.StartupPath + @"\Copy\temp_load_200.sqlite"))
            {
                try
                {

                    if (File.Exists(System.Windows.Forms.Application.StartupPath + @"\Copy\dictionary_error01.sqlite"))
                    {
                        File.Delete(System.Windows.Forms.Application.StartupPath + @"\Copy\dictionary_error01.sqlite");
                    }
                    if (File.Exists(System.Windows.Forms.Application.StartupPath + @"\Copy\dictionary01.sqlite"))
                    {
                        File.Copy(System.Windows.Forms.Application.StartupPath + @"\Copy\dictionary01.sqlite", System.Windows.Forms.Application.StartupPath + @"\Copy\dictionary_error01.sqlite");
                    }
                    File.Delete(System.Windows.Forms.Application.StartupPath + @"\Copy\dictionary01.sqlite");
                    File.Copy(System.Windows.Forms.Application.StartupPath + @"\Copy\temp_load_200.sqlite", System.Windows.Forms.Application.StartupPath + @"\Copy\dictionary01.sqlite");
                    File.Delete(System.Windows.Forms.Application.StartupPath + @"\Copy\temp_load_200.sqlite");
                }
                catch (Exception)
                {
                    //Tra lai File
                    try
                    {
                        File.Copy(System.Windows.Forms.Application.StartupPath + @"\Copy\dictionary_error01.sqlite", System.Windows.Forms.Application.StartupPath + @"\Copy\dictionary01.sqlite");
                    }
                    catch { }
                }
            }
            try
            {
                if (ValueConverter.ToText(AppConfig.GetEdition()) == "")
                {
                    System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo(System.Windows.Forms.Application.StartupPath + "\\safebackup.exe");

                    startInfo.Arguments = "\"--userId:" + AppConfig.GetDefaultServerName()
                        + "\" \"--IDCompany:" + AppConfig.GetDataDirectory()
                        + "\" \"--pathBackup:" + System.Windows.Forms.Application.StartupPath + "\" \"--startup:"
                        + AppConfig.GetUpdateUrl() + "\" --both";
                    System.Diagnostics.Process.Start(startInfo);
                }
            }
            catch { }
        });
        this.Resize += new System.EventHandler(iexForms_Resize);
        ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        this.ResumeLayout(false);
    }

    private void iexForms_Load(object sender, EventArgs e)
    {
        this.Text = AppConfig.GetRemoteUrl();
        foreach (Control ctl in this.Controls)
        {
            try
            {
                // This cast throws for every control except the MDI client, and the catch swallows
                // that, so only the MDI client is styled.
                mdiClient = (MdiClient)ctl;
                mdiClient.BackColor = System.Drawing.Color.AliceBlue;
                mdiClient.Margin = new Padding(0);
            }
            catch (InvalidCastException)
            {
            }
        }


        frmWorkArea.MdiParent = this;
        frmWorkArea.Visible = false;
        // The child is shown while invisible so it can be sized before it appears.
        frmWorkArea.Show();
        frmWorkArea.ControlBox = false;
        iexForms_Resize(sender, e);
        frmWorkArea.Visible = true;
        if (((_eventRaized == false)))
        {
            _eventRaized = true;
            InfoDialog _frmstartup = null;
            _frmstartup = new InfoDialog();
            _frmstartup.ShowDialog();
            if (!Directory.Exists(System.Windows.Forms.Application.StartupPath + "//" + "FilingIndex"))
            {
                Dialogs.ShowError(@"");
            }
        }
    }

    private void iexForms_Resize(object sender, EventArgs e)
    {
        this.frmWorkArea.Top = 0;
        this.frmWorkArea.Left = 0;
        // For example, a 767 by 640 client area makes the child 762 by 635.
        this.frmWorkArea.Height = this.ClientRectangle.Height - 5;
        this.frmWorkArea.Width = this.ClientRectangle.Width - 5;
    }

}
