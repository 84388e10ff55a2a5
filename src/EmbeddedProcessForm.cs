using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

public sealed class EmbeddedProcessForm : Form
{
    [DllImport("user32.dll", EntryPoint = "SetParent")]
    public static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);

    [DllImport("user32.dll", EntryPoint = "MoveWindow", SetLastError=true)]
    public static extern bool MoveWindow(IntPtr hWnd, int X, int Y, int nWidth, int nHeight, bool bRepaint);
    private BackgroundWorker backgroundWorker1 = new BackgroundWorker();
    private IContainer components;
    private string[] da;
    public string ReportId;
    public string CompanyId;
    public string ReportName;
    private Label label1;
    public string FolderName;
    private Panel panel1;
    private PictureBox pictureBox1;
    private Process Process;
    private IntPtr ProcessMainHwnd;
    private IntPtr ProcessRepeat;
    public string ReportNature;
    public string ExportDirectory;
    private IntPtr XbrlMainHwnd;

    public EmbeddedProcessForm(string[] data)
    {
        this.da = data;
        this.InitializeComponent();
    }

    public EmbeddedProcessForm(string reportId, string companyId, string folderName, string reportName, string reportNature, string exportDirectory)
    {
        this.ReportId = reportId;
        this.CompanyId = companyId;
        this.FolderName = folderName;
        this.ReportName = reportName;
        this.ReportNature = reportNature;
        this.ExportDirectory = exportDirectory;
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

    private void DoProcessAsync(string reportId, string companyId, string folderName, string reportName, string reportNature, string exportDirectory)
    {
        try
        {
            if (this.ProcessMainHwnd == IntPtr.Zero)
            {
                this.ProcessMainHwnd = IntPtr.Zero;
                int width = 0;
                int height = 0;
                for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
                {
                    if (Application.OpenForms[i].Name.ToUpper() == "Form1".ToUpper())
                    {
                        this.XbrlMainHwnd = Application.OpenForms[i].Handle;
                        width = Application.OpenForms[i].Width;
                        height = Application.OpenForms[i].Height;
                    }
                    if (Application.OpenForms[i].Name.ToUpper() == "FRM_ALSAVEL_PROCESS".ToUpper())
                    {
                        this.ProcessRepeat = Application.OpenForms[i].Handle;
                    }
                }
                ProcessStartInfo info2 = new ProcessStartInfo();
                info2.FileName = Application.ExecutablePath;
                ProcessStartInfo info = info2;
                info.Arguments = "\"False\"" + "÷" +
                                 reportId + "÷" +
                                 companyId + "÷" +
                                 folderName + "÷" +
                                 reportName + "÷" +
                                 reportNature + "÷" +
                                 exportDirectory.Replace("÷", "ï") + "÷" +
                                 ProcessRepeat;
                info.Arguments = info.Arguments.Replace("÷", " ");
                this.Process = System.Diagnostics.Process.Start(info);
                while (this.ProcessMainHwnd == IntPtr.Zero && Environment.OSVersion.Platform != PlatformID.Unix)
                {
                    Application.DoEvents();
                    this.Process.WaitForInputIdle(1000);
                    this.Process.Refresh();
                    Application.DoEvents();
                    if (this.Process.HasExited)
                    {
                        return;
                    }
                    this.ProcessMainHwnd = this.Process.MainWindowHandle;
                }
                if (this.ProcessMainHwnd != IntPtr.Zero)
                {
                    SetParent(this.ProcessMainHwnd, this.XbrlMainHwnd);
                    MoveWindow(this.ProcessMainHwnd, 0, 0, width, height, true);
                }
                AppConfig.StatusCode = this.Process.Id;
                this.Close();
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            this.Close();
        }
        base.Cursor = Cursors.Default;
    }
    
    private void InitializeComponent()
    {
        ComponentResourceManager resources = new ComponentResourceManager(typeof(EmbeddedProcessForm));
        this.label1 = new Label();
        this.pictureBox1 = new PictureBox();
        this.panel1 = new Panel();
        ((ISupportInitialize)this.pictureBox1).BeginInit();
        this.panel1.SuspendLayout();
        base.SuspendLayout();
        this.label1.AutoSize = true;
        this.label1.Font = new Font("Segoe UI Semibold", 16f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
        this.label1.Location = new Point(0x4e, 0x63);
        this.label1.Name = "label1";
        this.label1.Size = new Size(0x4e, 20);
        this.label1.TabIndex = 0;
        this.label1.Text = "Loading...";
        this.pictureBox1.Image = (Image)resources.GetObject("pictureBox1.Image");
        this.pictureBox1.Location = new Point(0x52, 0x21);
        this.pictureBox1.Name = "pictureBox1";
        this.pictureBox1.Size = new Size(0x3d, 0x3a);
        this.pictureBox1.TabIndex = 1;
        this.pictureBox1.TabStop = false;
        this.panel1.BorderStyle = BorderStyle.FixedSingle;
        this.panel1.Controls.Add(this.pictureBox1);
        this.panel1.Controls.Add(this.label1);
        this.panel1.Location = new Point(0, 0);
        this.panel1.Name = "panel1";
        this.panel1.Size = new Size(0xe2, 0x94);
        this.panel1.TabIndex = 2;
        this.AutoScaleDimensions = new SizeF(6f, 13f);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.BackColor = Color.White;
        base.ClientSize = new Size(0xe6, 150);
        base.Controls.Add(this.panel1);
        base.FormBorderStyle = FormBorderStyle.None;
        this.Name = "FRM_ALSAVEL_PROCESS";
        base.StartPosition = FormStartPosition.CenterParent;
        this.Text = "AlsaVel";
        base.Load += (sender, args) =>
        {
            this.backgroundWorker1.DoWork += this.backgroundWorker1_DoWork;
            this.backgroundWorker1.RunWorkerCompleted += (s, e) =>
            {
                this.DoProcessAsync(this.ReportId, this.CompanyId, this.FolderName, this.ReportName,
                    this.ReportNature, this.ExportDirectory);
                return;

            };
            this.backgroundWorker1.RunWorkerAsync();
            Application.DoEvents();
            return;
        };
        ((ISupportInitialize)this.pictureBox1).EndInit();
        this.panel1.ResumeLayout(false);
        this.panel1.PerformLayout();
        base.ResumeLayout(false);
    }
    private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
    {
        Thread.Sleep(0xbb8);
    }
}
