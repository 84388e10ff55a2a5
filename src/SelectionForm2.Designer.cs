partial class SelectionForm2
{
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.radButton1 = new Telerik.WinControls.UI.RadButton();
        this.comboPl = new Telerik.WinControls.UI.RadDropDownList();
        this.radPanel1 = new Telerik.WinControls.UI.RadPanel();
        this.radDropDownList1 = new Telerik.WinControls.UI.RadDropDownList();
        this.radLabel4 = new Telerik.WinControls.UI.RadLabel();
        this.radLabel3 = new Telerik.WinControls.UI.RadLabel();
        this.radLabel2 = new Telerik.WinControls.UI.RadLabel();
        this.radPanel2 = new Telerik.WinControls.UI.RadPanel();
        this.radButton2 = new Telerik.WinControls.UI.RadButton();
        ((System.ComponentModel.ISupportInitialize)(this.radButton1)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.comboPl)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.radPanel1)).BeginInit();
        this.radPanel1.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.radDropDownList1)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.radLabel4)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.radLabel3)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.radLabel2)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.radPanel2)).BeginInit();
        this.radPanel2.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.radButton2)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
        this.SuspendLayout();
        // 
        // radButton1
        // 
        this.radButton1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.radButton1.Location = new System.Drawing.Point(120, 3);
        this.radButton1.Name = "radButton1";
        this.radButton1.Size = new System.Drawing.Size(130, 24);
        this.radButton1.TabIndex = 0;
        this.radButton1.Text = "Apply";
        this.radButton1.Click += new System.EventHandler(this.button1_Click);
        // 
        // comboPl
        // 
        this.comboPl.DropDownAnimationEnabled = true;
        this.comboPl.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
        this.comboPl.Location = new System.Drawing.Point(126, 34);
        this.comboPl.Name = "comboPl";
        this.comboPl.ShowImageInEditorArea = true;
        this.comboPl.Size = new System.Drawing.Size(182, 20);
        this.comboPl.TabIndex = 0;
        this.comboPl.Text = "radDropDownList1";
        // 
        // radPanel1
        // 
        this.radPanel1.Controls.Add(this.radDropDownList1);
        this.radPanel1.Controls.Add(this.radLabel4);
        this.radPanel1.Controls.Add(this.radLabel3);
        this.radPanel1.Controls.Add(this.radLabel2);
        this.radPanel1.Controls.Add(this.comboPl);
        this.radPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
        this.radPanel1.Location = new System.Drawing.Point(0, 0);
        this.radPanel1.Name = "radPanel1";
        this.radPanel1.Size = new System.Drawing.Size(326, 106);
        this.radPanel1.TabIndex = 2;
        // 
        // radDropDownList1
        // 
        this.radDropDownList1.DropDownAnimationEnabled = true;
        this.radDropDownList1.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
        this.radDropDownList1.Location = new System.Drawing.Point(126, 60);
        this.radDropDownList1.Name = "radDropDownList1";
        this.radDropDownList1.ShowImageInEditorArea = true;
        this.radDropDownList1.Size = new System.Drawing.Size(182, 20);
        this.radDropDownList1.TabIndex = 3;
        this.radDropDownList1.Text = "radDropDownList1";
        // 
        // radLabel4
        // 
        this.radLabel4.BackColor = System.Drawing.Color.Transparent;
        this.radLabel4.Location = new System.Drawing.Point(11, 60);
        this.radLabel4.Name = "radLabel4";
        this.radLabel4.Size = new System.Drawing.Size(106, 18);
        this.radLabel4.TabIndex = 2;
        this.radLabel4.Text = "Platform Example";
        // 
        // radLabel3
        // 
        this.radLabel3.BackColor = System.Drawing.Color.Transparent;
        this.radLabel3.Location = new System.Drawing.Point(11, 36);
        this.radLabel3.Name = "radLabel3";
        this.radLabel3.Size = new System.Drawing.Size(101, 18);
        this.radLabel3.TabIndex = 2;
        this.radLabel3.Text = "Platform With Code";
        // 
        // radLabel2
        // 
        this.radLabel2.BackColor = System.Drawing.Color.Transparent;
        this.radLabel2.Location = new System.Drawing.Point(32, 9);
        this.radLabel2.Name = "radLabel2";
        this.radLabel2.Size = new System.Drawing.Size(122, 18);
        this.radLabel2.TabIndex = 1;
        this.radLabel2.Text = "Apply";
        // 
        // radPanel2
        // 
        this.radPanel2.Controls.Add(this.radButton2);
        this.radPanel2.Controls.Add(this.radButton1);
        this.radPanel2.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.radPanel2.Location = new System.Drawing.Point(0, 106);
        this.radPanel2.Name = "radPanel2";
        this.radPanel2.Size = new System.Drawing.Size(326, 30);
        this.radPanel2.TabIndex = 3;
        // 
        // radButton2
        // 
        this.radButton2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.radButton2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.radButton2.Location = new System.Drawing.Point(254, 3);
        this.radButton2.Name = "radButton2";
        this.radButton2.Size = new System.Drawing.Size(66, 24);
        this.radButton2.TabIndex = 1;
        this.radButton2.Text = "Cancel";
        this.radButton2.Click += new System.EventHandler(this.Cancle_Click);
        // 
        // GoodToUpdate
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(326, 136);
        this.Controls.Add(this.radPanel1);
        this.Controls.Add(this.radPanel2);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
        this.Name = "GoodToUpdate";
        this.RootElement.ApplyShapeToControl = true;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "GoodToUpdate";
        this.ThemeName = "ControlDefault";
        this.Load += new System.EventHandler(this.PlatformMapping_Load);
        ((System.ComponentModel.ISupportInitialize)(this.radButton1)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.comboPl)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.radPanel1)).EndInit();
        this.radPanel1.ResumeLayout(false);
        this.radPanel1.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.radDropDownList1)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.radLabel4)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.radLabel3)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.radLabel2)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.radPanel2)).EndInit();
        this.radPanel2.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.radButton2)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        this.ResumeLayout(false);

    }

    #endregion

    private Telerik.WinControls.UI.RadButton radButton1;
    private Telerik.WinControls.UI.RadDropDownList comboPl;
    private Telerik.WinControls.UI.RadPanel radPanel1;
    private Telerik.WinControls.UI.RadLabel radLabel2;
    private Telerik.WinControls.UI.RadPanel radPanel2;
    private Telerik.WinControls.UI.RadButton radButton2;
    private Telerik.WinControls.UI.RadDropDownList radDropDownList1;
    private Telerik.WinControls.UI.RadLabel radLabel4;
    private Telerik.WinControls.UI.RadLabel radLabel3;
}
