using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Net;
using System.Resources;
using System.Windows.Forms;
using System.Xml;
using FarPoint.Win.Spread;
using PrjSensysIXBRLRegDLL;
using Telerik.WinControls;
using Telerik.WinControls.Primitives;
using Telerik.WinControls.UI;

public sealed class ReportForm : RadForm
{
	private IContainer components;

	private RadGroupBox grpDocType;

	private RadLabel lblQ4Docs;

	private RadLabel lblNormalDocs;

	private System.Windows.Forms.RadioButton rdbTenK;

	private System.Windows.Forms.RadioButton rdbTenQ;

	private RadLabel lblSubmissionType;

	private RadLabel lblPeriodDate;

	private RadLabel lblRegistrantName;

	private RadLabel lblCIKNo;

	private RadButton btnCancel;

	private RadButton btnContinue;

	private RadPanel radPanel1;

	private RadLabel lblTitle;

	private RadPanel pnlLeft;

	private RadLabel lblLegalAddress;

	private RadLabel lblFinAddress;

	private XmlDocument m_XmlDoc;

	private bool blnRegulatoryMode;

	private string m_strRegistrantCentralIndexKey = string.Empty;

	private string m_strRegistrantName = string.Empty;

	private string m_strDocumentPeriodEndDate = string.Empty;

	private string m_strCIKNumber = string.Empty;

	private WebClient wbcRegistrationClient = new WebClient();

	private string printFilePath = string.Empty;

	public ReportForm(string strRegistrantCentralIndexKey, string strRegistrantName, string strDocumentPeriodEndDate, string strCIKNumber, XmlDocument radXDoc)
	{
		m_strRegistrantCentralIndexKey = strRegistrantCentralIndexKey;
		m_strRegistrantName = strRegistrantName.ToUpper();
		m_strCIKNumber = strCIKNumber;
		m_strDocumentPeriodEndDate = strDocumentPeriodEndDate;
		m_XmlDoc = radXDoc;
		InitializeComponent();
		rdbTenK.Text = AppConfig.GetWarningThreshold().ToString();
		rdbTenQ.Text = AppConfig.GetLimitThreshold().ToString();
		rdbTenQ.Checked = true;
		rdbTenQ_CheckedChanged(rdbTenQ, new EventArgs());
		blnRegulatoryMode = m_strRegistrantName == "SHENZEN" || m_strRegistrantName == "INTEGRATED";
		((Control)lblLegalAddress).Text = m_strDocumentPeriodEndDate;
		((Control)lblFinAddress).Text = m_strCIKNumber;
	}

	[DebuggerNonUserCode]
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	[DebuggerStepThrough]
	private void InitializeComponent()
	{
		checked
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(ReportForm));
			grpDocType = new RadGroupBox();
			rdbTenK = new System.Windows.Forms.RadioButton();
			rdbTenQ = new System.Windows.Forms.RadioButton();
			lblQ4Docs = new RadLabel();
			lblNormalDocs = new RadLabel();
			lblSubmissionType = new RadLabel();
			lblPeriodDate = new RadLabel();
			lblRegistrantName = new RadLabel();
			lblCIKNo = new RadLabel();
			btnCancel = new RadButton();
			btnContinue = new RadButton();
			radPanel1 = new RadPanel();
			pnlLeft = new RadPanel();
			lblLegalAddress = new RadLabel();
			lblFinAddress = new RadLabel();
			lblTitle = new RadLabel();
			((ISupportInitialize)grpDocType).BeginInit();
			grpDocType.SuspendLayout();
			((ISupportInitialize)lblQ4Docs).BeginInit();
			((ISupportInitialize)lblNormalDocs).BeginInit();
			((ISupportInitialize)lblSubmissionType).BeginInit();
			((ISupportInitialize)lblPeriodDate).BeginInit();
			((ISupportInitialize)lblRegistrantName).BeginInit();
			((ISupportInitialize)lblCIKNo).BeginInit();
			((ISupportInitialize)btnCancel).BeginInit();
			((ISupportInitialize)btnContinue).BeginInit();
			((ISupportInitialize)radPanel1).BeginInit();
			radPanel1.SuspendLayout();
			((ISupportInitialize)pnlLeft).BeginInit();
			pnlLeft.SuspendLayout();
			((ISupportInitialize)lblLegalAddress).BeginInit();
			((ISupportInitialize)lblFinAddress).BeginInit();
			((ISupportInitialize)lblTitle).BeginInit();
			((ISupportInitialize)this).BeginInit();
			this.SuspendLayout();
			((Control)grpDocType).AccessibleRole = AccessibleRole.Grouping;
			((Control)grpDocType).Controls.Add(lblQ4Docs);
			((Control)grpDocType).Controls.Add(lblNormalDocs);
			((Control)grpDocType).Controls.Add(rdbTenK);
			((Control)grpDocType).Controls.Add(rdbTenQ);
			grpDocType.FooterImageIndex = -1;
			grpDocType.FooterImageKey = "";
			grpDocType.HeaderImageIndex = -1;
			grpDocType.HeaderImageKey = "";
			grpDocType.HeaderMargin = new Padding(0);
			grpDocType.HeaderText = "Submission Type";
			((Control)grpDocType).Location = new Point(24, 35);
			((Control)grpDocType).Name = "grpDocType";
			((Control)grpDocType).Padding = new Padding(2, 18, 2, 2);
			((RadElement)((RadControl)grpDocType).RootElement).Padding = new Padding(2, 18, 2, 2);
			((Control)grpDocType).Size = new Size(291, 87);
			((Control)grpDocType).TabIndex = 0;
			((Control)grpDocType).Text = "Submission Type";
			((VisualElement)(FillPrimitive)((RadControl)grpDocType).GetChildAt(0).GetChildAt(1).GetChildAt(0)).BackColor = Color.FromArgb(202, 255, 202);
			((VisualElement)(FillPrimitive)((RadControl)grpDocType).GetChildAt(0).GetChildAt(1).GetChildAt(0)).SmoothingMode = SmoothingMode.None;
			((Control)lblQ4Docs).Location = new Point(36, 54);
			((Control)lblQ4Docs).Name = "lblQ4Docs";
			((Control)lblQ4Docs).Size = new Size(120, 18);
			((Control)lblQ4Docs).TabIndex = 3;
			((Control)lblQ4Docs).Text = "10-K";
			((Control)lblNormalDocs).Location = new Point(35, 27);
			((Control)lblNormalDocs).Name = "lblNormalDocs";
			((Control)lblNormalDocs).Size = new Size(125, 18);
			((Control)lblNormalDocs).TabIndex = 2;
			((Control)lblNormalDocs).Text = "10-Q";
			((Control)rdbTenK).AutoSize = true;
			((Control)rdbTenK).Location = new Point(209, 54);
			((Control)rdbTenK).Name = "rdbTenK";
			((Control)rdbTenK).Size = new Size(55, 17);
			((Control)rdbTenK).TabIndex = 1;
			((Control)rdbTenK).Text = "RadioButton2";
			rdbTenK.TextAlign = ContentAlignment.MiddleRight;
			rdbTenK.UseVisualStyleBackColor = true;
			rdbTenK.CheckedChanged += delegate(object sender, EventArgs e)
			{
				((Control)lblPeriodDate).Text = ValueConverter.ToDouble(rdbTenK.Text).ToString();
			};
			((Control)rdbTenQ).AutoSize = true;
			rdbTenQ.Checked = true;
			((Control)rdbTenQ).Location = new Point(210, 27);
			((Control)rdbTenQ).Name = "rdbTenQ";
			((Control)rdbTenQ).Size = new Size(49, 17);
			((Control)rdbTenQ).TabIndex = 0;
			((Control)rdbTenQ).TabStop = true;
			((Control)rdbTenQ).Text = "TenQ";
			rdbTenQ.TextAlign = ContentAlignment.MiddleRight;
			rdbTenQ.UseVisualStyleBackColor = true;
			rdbTenQ.CheckedChanged += rdbTenQ_CheckedChanged;
			((Control)lblSubmissionType).AutoSize = false;
			((Control)lblSubmissionType).Font = new Font("Arial", 8.25f, FontStyle.Bold);
			((Control)lblSubmissionType).Location = new Point(56, 125);
			((Control)lblSubmissionType).Name = "lblSubmissionType";
			((Control)lblSubmissionType).Size = new Size(112, 32);
			((Control)lblSubmissionType).TabIndex = 6;
			((Control)lblSubmissionType).Text = "Submission Type";
			((Control)lblPeriodDate).AutoSize = false;
			((Control)lblPeriodDate).Font = new Font("Arial", 8.25f, FontStyle.Bold);
			((Control)lblPeriodDate).Location = new Point(230, 132);
			((Control)lblPeriodDate).Name = "lblPeriodDate";
			((Control)lblPeriodDate).Size = new Size(54, 18);
			((Control)lblPeriodDate).TabIndex = 9;
			((Control)lblPeriodDate).Text = "PeriodDate";
			lblPeriodDate.TextAlignment = ContentAlignment.MiddleRight;
			((Control)lblRegistrantName).AutoSize = false;
			((Control)lblRegistrantName).BackColor = Color.Black;
			((Control)lblRegistrantName).Location = new Point(224, 128);
			((Control)lblRegistrantName).Name = "lblRegistrantName";
			((Control)lblRegistrantName).Size = new Size(75, 1);
			((Control)lblRegistrantName).TabIndex = 10;
			((Control)lblCIKNo).Font = new Font("Arial", 10f);
			((Control)lblCIKNo).Location = new Point(14, 3);
			((Control)lblCIKNo).Name = "lblCIKNo";
			((Control)lblCIKNo).Size = new Size(377, 21);
			((Control)lblCIKNo).TabIndex = 11;
			((Control)lblCIKNo).Text = "Registration Submission File Creation";
			btnCancel.DialogResult = DialogResult.Cancel;
			((Control)btnCancel).Location = new Point(271, 208);
			((Control)btnCancel).Name = "btnCancel";
			((Control)btnCancel).Size = new Size(62, 24);
			((Control)btnCancel).TabIndex = 1;
			((Control)btnCancel).Text = "&Cancel";
			((Control)btnCancel).Click += delegate
			{
				this.Close();
			};
			((Control)btnContinue).Font = new Font("Arial", 8.25f, FontStyle.Bold);
			((Control)btnContinue).Location = new Point(137, 208);
			((Control)btnContinue).Name = "btnContinue";
			((Control)btnContinue).Size = new Size(130, 24);
			((Control)btnContinue).TabIndex = 0;
			((Control)btnContinue).Text = "&Create Registration File";
			((Control)btnContinue).Click += btnContinue_Click;
			((Control)radPanel1).Controls.Add(btnCancel);
			((Control)radPanel1).Controls.Add(grpDocType);
			((Control)radPanel1).Controls.Add(btnContinue);
			((Control)radPanel1).Controls.Add(lblCIKNo);
			((Control)radPanel1).Controls.Add(lblRegistrantName);
			((Control)radPanel1).Controls.Add(lblSubmissionType);
			((Control)radPanel1).Controls.Add(lblPeriodDate);
			((Control)radPanel1).Dock = DockStyle.Right;
			((Control)radPanel1).Location = new Point(342, 0);
			((Control)radPanel1).Name = "radPanel1";
			((Control)radPanel1).Size = new Size(392, 255);
			((Control)radPanel1).TabIndex = 13;
			((Control)pnlLeft).Controls.Add(lblFinAddress);
			((Control)pnlLeft).Controls.Add(lblLegalAddress);
			((Control)pnlLeft).Controls.Add(lblTitle);
			((Control)pnlLeft).Dock = DockStyle.Left;
			((Control)pnlLeft).Location = new Point(0, 0);
			((Control)pnlLeft).Name = "pnlLeft";
			((Control)pnlLeft).Size = new Size(343, 255);
			((Control)pnlLeft).TabIndex = 14;
			((Control)pnlLeft).Paint += pnlLeft_Paint;
			((Control)lblFinAddress).AutoSize = false;
			((Control)lblFinAddress).Font = new Font("Arial", 10f);
			((Control)lblFinAddress).ForeColor = Color.FromArgb(0, 0, 64);
			((Control)lblFinAddress).Location = new Point(6, 65);
			((Control)lblFinAddress).Name = "lblFinAddress";
			((RadControl)lblFinAddress).RootElement.ForeColor = Color.FromArgb(0, 0, 64);
			((Control)lblFinAddress).Size = new Size(330, 141);
			((Control)lblFinAddress).TabIndex = 14;
			((Control)lblFinAddress).Text = "FinAddress";
			lblFinAddress.TextAlignment = ContentAlignment.TopCenter;
			((Control)lblLegalAddress).AutoSize = false;
			((Control)lblLegalAddress).Font = new Font("Arial", 10f);
			((Control)lblLegalAddress).ForeColor = Color.FromArgb(0, 0, 64);
			((Control)lblLegalAddress).Location = new Point(6, 41);
			((Control)lblLegalAddress).Name = "lblLegalAddress";
			((RadControl)lblLegalAddress).RootElement.ForeColor = Color.FromArgb(0, 0, 64);
			((Control)lblLegalAddress).Size = new Size(330, 21);
			((Control)lblLegalAddress).TabIndex = 13;
			((Control)lblLegalAddress).Text = "LegalAddress";
			lblLegalAddress.TextAlignment = ContentAlignment.MiddleCenter;
			((Control)lblTitle).AutoSize = false;
			((Control)lblTitle).Font = new Font("Arial", 10f);
			((Control)lblTitle).ForeColor = Color.Maroon;
			((Control)lblTitle).Location = new Point(6, 3);
			((Control)lblTitle).Name = "lblTitle";
			((RadControl)lblTitle).RootElement.ForeColor = Color.Maroon;
			((Control)lblTitle).Size = new Size(330, 37);
			((Control)lblTitle).TabIndex = 12;
			((Control)lblTitle).Text = "RegistrantName";
			lblTitle.TextAlignment = ContentAlignment.MiddleCenter;
			this.AcceptButton = btnContinue;
			((ContainerControl)this).AutoScaleDimensions = new SizeF(6f, 13f);
			((ContainerControl)this).AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.FromArgb(202, 255, 202);
			this.CancelButton = btnCancel;
			this.ClientSize = new Size(734, 255);
			this.Controls.Add(pnlLeft);
			this.Controls.Add(radPanel1);
			this.FormBorderStyle = FormBorderStyle.Fixed3D;
			this.Icon = (Icon)resources.GetObject("$this.Icon");
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmCreateNewDocumentParameters";
			base.RootElement.ApplyShapeToControl = true;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Create New Document Parameters";
			base.ThemeName = "ControlDefault";
			this.Load += new EventHandler(frmCreateNewDocumentParameters_Load);
			((ISupportInitialize)grpDocType).EndInit();
			((Control)grpDocType).ResumeLayout(false);
			((Control)grpDocType).PerformLayout();
			((ISupportInitialize)lblQ4Docs).EndInit();
			((ISupportInitialize)lblNormalDocs).EndInit();
			((ISupportInitialize)lblSubmissionType).EndInit();
			((ISupportInitialize)lblPeriodDate).EndInit();
			((ISupportInitialize)lblRegistrantName).EndInit();
			((ISupportInitialize)lblCIKNo).EndInit();
			((ISupportInitialize)btnCancel).EndInit();
			((ISupportInitialize)btnContinue).EndInit();
			((ISupportInitialize)radPanel1).EndInit();
			((Control)radPanel1).ResumeLayout(false);
			((Control)radPanel1).PerformLayout();
			((ISupportInitialize)pnlLeft).EndInit();
			((Control)pnlLeft).ResumeLayout(false);
			((ISupportInitialize)lblFinAddress).EndInit();
			((ISupportInitialize)lblLegalAddress).EndInit();
			((ISupportInitialize)lblTitle).EndInit();
			((ISupportInitialize)this).EndInit();
			this.ResumeLayout(false);
		}
	}

	private void frmCreateNewDocumentParameters_Load(object sender, EventArgs e)
	{
	}

	private void btnContinue_Click(object sender, EventArgs e)
	{
		ReportViewerForm reportViewerForm = new ReportViewerForm(m_XmlDoc, this);
		((Form)reportViewerForm).ShowDialog();
	}

	public void ExportReportToPdf(string strCoverPage_DocumentType, string strCoverPage_DocumentRemark, string strCICFullName)
	{
		checked
		{
			try
			{
				ClsSensysRegClass clsSensysRegClass = new ClsSensysRegClass();
				string str = string.Concat(new string[]
				{
					StringResolver.ResolveString(-1195681108),
					AppConfig.GetBuildSuffix(),
					StringResolver.ResolveString(-1195681123),
					AppConfig.PendingMessage,
					StringResolver.ResolveString(-1195758225),
					AppConfig.GetFeedbackUrl(),
					StringResolver.ResolveString(-1195758263),
					rdbTenQ.Checked ? StringResolver.ResolveString(-1195758289) : StringResolver.ResolveString(-1195758273)
				});
				string str2 = "ENCRYPTION_KEY_PLACEHOLDER";
				string text = wbcRegistrationClient.UploadString(new Uri(string.Concat(StringResolver.ResolveString(-1195681482), AppConfig.ServiceEndpoint, StringResolver.ResolveString(-1195681500))), "POST", ValueConverter.ToText(clsSensysRegClass.NetDataEncrypt1(ref str, ref str2)));
				text = ValueConverter.ToText(clsSensysRegClass.NetDataDecrypt1(ref text, ref str2));
				PrintInfo printInfo = new PrintInfo();
				FpSpread fpSpread = new FpSpread();
				fpSpread.OpenExcel(AppConfig.GetAppDirectoryPath());
				int num = 3;
				int num2 = 2;
				if (fpSpread.Sheets.Count > 0)
				{
					SheetView sheetView = fpSpread.Sheets[0];
					sheetView.Cells[num + 2, num2 + 1].Value = DateTime.Now.ToString("dd MMM yyyy hh:mm:ss");
					sheetView.Cells[num + 2, num2 + 5].Value = StringResolver.ResolveString(-1195758306) + AppConfig.PendingMessage;
					sheetView.Cells[num + 5, num2 + 1].Value = m_strDocumentPeriodEndDate;
					sheetView.Cells[26, 6].Value = m_strDocumentPeriodEndDate;
					sheetView.Cells[num + 5, num2 + 1].Value = m_strDocumentPeriodEndDate;
					sheetView.Cells[num + 11, num2 + 6].Value = (rdbTenK.Checked ? StringResolver.ResolveString(-1195758106) : StringResolver.ResolveString(-1195758092));
					sheetView.Cells[num + 12, num2 + 6].Value = ValueConverter.ToDouble(((Control)lblPeriodDate).Text);
					sheetView.Cells[25, 8].Value = strCICFullName;
					sheetView.Cells[num + 26, num2 + 2].Value = strCoverPage_DocumentType;
					sheetView.Cells[num + 27, num2 + 2].Value = strCoverPage_DocumentRemark;
					sheetView.Cells[46, 4].Value = m_strDocumentPeriodEndDate;
					sheetView.Cells[47, 4].Value = m_strCIKNumber;
					int num3;
					if (!blnRegulatoryMode)
					{
						sheetView.Cells[35, 3].Value = "False";
						num3 = 36;
						do
						{
							sheetView.Rows[num3].Visible = false;
							num3++;
						}
						while (num3 <= 43);
					}
					else if (m_strRegistrantName == "SHENZEN")
					{
						sheetView.Cells[39, 4].Value = "Y";
						sheetView.Cells[40, 4].Value = "";
						sheetView.Cells[41, 4].Value = "017520000";
						sheetView.Cells[42, 4].Value = "N";
					}
					else if (m_strRegistrantName == "INTEGRATED")
					{
						sheetView.Rows[43].Visible = false;
						sheetView.Cells[39, 4].Value = "N";
						sheetView.Cells[40, 4].Value = "10017";
						sheetView.Cells[41, 4].Value = "0";
						sheetView.Cells[42, 4].Value = "Y";
					}
					printInfo.ShowRowHeader = PrintHeader.Hide;
					printInfo.ShowColumnHeader = PrintHeader.Hide;
					printInfo.ShowGrid = false;
					printInfo.ShowShadows = false;
					printInfo.ShowBorder = false;
					printInfo.PrintToPdf = true;
					printInfo.ShowPrintDialog = false;
					printFilePath = Path.GetTempPath() + "r_" + DateTime.Now.ToString("yyyymmddHHmmss") + ".pdf";
					printInfo.PdfFileName = printFilePath;
					fpSpread.Sheets[0].PrintInfo = printInfo;
					fpSpread.PrintSheet(fpSpread.Sheets[0]);
					System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
					timer.Interval = 3000;
					timer.Tick += printTimer_Tick;
					timer.Start();
				}
				this.Close();
			}
			catch (Exception ex)
			{
				Dialogs.ShowException(ex);
			}
		}
	}

	private void printTimer_Tick(object sender, EventArgs e)
	{
		((System.Windows.Forms.Timer)sender).Stop();
		Dialogs.OpenTarget(printFilePath, false);
	}

	private void btnCancel_Click(object sender, EventArgs e)
	{
		this.Close();
	}

	private void rdbTenQ_CheckedChanged(object sender, EventArgs e)
	{
		((Control)lblPeriodDate).Text = ValueConverter.ToDouble(rdbTenQ.Text).ToString();
	}

	private void rdbTenK_CheckedChanged(object sender, EventArgs e)
	{
		((Control)lblPeriodDate).Text = ValueConverter.ToDouble(rdbTenK.Text).ToString();
	}

	private void pnlLeft_Paint(object sender, PaintEventArgs e)
	{
	}
}
