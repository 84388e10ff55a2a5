using System;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI;

// The start-up splash, the form the program's message loop runs in normal mode: it loads the configuration,
// opens the shell (MainForm2) and closes with it. The dashboard hides it once it has loaded.
public sealed class StartupSplashForm : Telerik.WinControls.UI.RadForm {
    private System.ComponentModel.IContainer components;
    private Telerik.WinControls.UI.RadPanel radPanel1;
    private Telerik.WinControls.UI.RadLabel titleLabel;
    private Telerik.WinControls.UI.RadLabel loadingLabel;
    private MainForm2 shell;
    public StartupSplashForm() {
        InitializeComponent();
    }
    public static void HideSplashForms() {
        for (int i = Application.OpenForms.Count - 1; i >= 0; i--) {
            StartupSplashForm splash = Application.OpenForms[i] as StartupSplashForm;
            if (splash != null) {
                splash.Hide();
            }
        }
    }
    private void StartupSplashForm_Load(object sender, EventArgs e) {
        titleLabel.Text = AppConfig.GetRemoteUrl();
    }
    private void StartupSplashForm_Shown(object sender, EventArgs e) {
        Refresh();
        AppConfig.LoadConfiguration();
        shell = new MainForm2();
        shell.FormClosed += new FormClosedEventHandler(shell_FormClosed);
        shell.Show();
    }
    private void shell_FormClosed(object sender, FormClosedEventArgs e) {
        Close();
    }
    protected override void Dispose(bool disposing) {
        if (disposing && (components != null)) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    private void InitializeComponent() {
        radPanel1 = new Telerik.WinControls.UI.RadPanel();
        titleLabel = new Telerik.WinControls.UI.RadLabel();
        loadingLabel = new Telerik.WinControls.UI.RadLabel();
        ((System.ComponentModel.ISupportInitialize)radPanel1).BeginInit();
        radPanel1.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)titleLabel).BeginInit();
        ((System.ComponentModel.ISupportInitialize)loadingLabel).BeginInit();
        ((System.ComponentModel.ISupportInitialize)this).BeginInit();
        SuspendLayout();
        titleLabel.AutoSize = false;
        titleLabel.Font = new Font("Segoe UI", 14f, FontStyle.Bold);
        titleLabel.ForeColor = Color.FromArgb(21, 66, 139);
        titleLabel.Location = new Point(12, 40);
        titleLabel.Name = "titleLabel";
        titleLabel.Size = new Size(356, 32);
        titleLabel.TabIndex = 0;
        titleLabel.Text = "AlsaVel";
        titleLabel.TextAlignment = ContentAlignment.MiddleCenter;
        loadingLabel.AutoSize = false;
        loadingLabel.Location = new Point(12, 90);
        loadingLabel.Name = "loadingLabel";
        loadingLabel.Size = new Size(356, 18);
        loadingLabel.TabIndex = 1;
        loadingLabel.Text = "Loading...";
        loadingLabel.TextAlignment = ContentAlignment.MiddleCenter;
        radPanel1.Controls.Add(titleLabel);
        radPanel1.Controls.Add(loadingLabel);
        radPanel1.Dock = DockStyle.Fill;
        radPanel1.Location = new Point(0, 0);
        radPanel1.Name = "radPanel1";
        radPanel1.Size = new Size(380, 150);
        radPanel1.TabIndex = 0;
        AutoScaleDimensions = new SizeF(6f, 13f);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size(380, 150);
        Controls.Add(radPanel1);
        FormBorderStyle = FormBorderStyle.None;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "StartupSplashForm";
        RootElement.ApplyShapeToControl = true;
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterScreen;
        Text = "AlsaVel";
        Load += new EventHandler(StartupSplashForm_Load);
        Shown += new EventHandler(StartupSplashForm_Shown);
        ((System.ComponentModel.ISupportInitialize)radPanel1).EndInit();
        radPanel1.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)titleLabel).EndInit();
        ((System.ComponentModel.ISupportInitialize)loadingLabel).EndInit();
        ((System.ComponentModel.ISupportInitialize)this).EndInit();
        ResumeLayout(false);
    }
}
