using System;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI;

// The designer half of SpreadsheetForm: its controls, their layout and events, and the modes the form opens in.
public sealed partial class SpreadsheetForm
{
	public enum FormMode
	{
		Load,
		Input,
		MetricsDefinition
	}

	private void InitializeComponent()
	{
		components = new System.ComponentModel.Container();
		mainPanel = new Telerik.WinControls.UI.RadPanel();
		spread = new FarPoint.Win.Spread.FpSpread();
		defaultSheet = new FarPoint.Win.Spread.SheetView("Sheet1");
		buttonPanel = new Telerik.WinControls.UI.RadPanel();
		applyButton = new Telerik.WinControls.UI.RadButton();
		closeButton = new Telerik.WinControls.UI.RadButton();
		zoomButton = new Telerik.WinControls.UI.RadButton();
		imageList = new System.Windows.Forms.ImageList(components);
		zoomTrackBar = new Telerik.WinControls.UI.RadTrackBar();
		captionLabel = new Telerik.WinControls.UI.RadLabel();
		hintLabel = new Telerik.WinControls.UI.RadLabel();
		((System.ComponentModel.ISupportInitialize)mainPanel).BeginInit();
		mainPanel.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)buttonPanel).BeginInit();
		buttonPanel.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)applyButton).BeginInit();
		((System.ComponentModel.ISupportInitialize)closeButton).BeginInit();
		((System.ComponentModel.ISupportInitialize)zoomButton).BeginInit();
		((System.ComponentModel.ISupportInitialize)zoomTrackBar).BeginInit();
		((System.ComponentModel.ISupportInitialize)captionLabel).BeginInit();
		((System.ComponentModel.ISupportInitialize)hintLabel).BeginInit();
		((System.ComponentModel.ISupportInitialize)this).BeginInit();
		SuspendLayout();
		spread.Dock = DockStyle.Fill;
		spread.Location = new Point(0, 0);
		spread.Name = "spread";
		spread.Sheets.Add(defaultSheet);
		spread.Size = new Size(900, 560);
		spread.TabIndex = 0;
		spread.CellClick += Spread_CellClick;
		spread.Change += Spread_Change;
		spread.EditChange += Spread_EditChange;
		spread.HyperLinkClicked += Spread_HyperLinkClicked;
		spread.Error += Spread_Error;
		imageList.ColorDepth = ColorDepth.Depth32Bit;
		imageList.ImageSize = new Size(16, 16);
		imageList.TransparentColor = Color.Transparent;
		zoomButton.Location = new Point(844, 536);
		zoomButton.Name = "zoomButton";
		zoomButton.Size = new Size(50, 20);
		zoomButton.TabIndex = 1;
		zoomButton.Text = "Zoom";
		zoomButton.Click += new EventHandler(ZoomButton_Click);
		zoomTrackBar.LargeChange = 1;
		zoomTrackBar.Location = new Point(750, 490);
		zoomTrackBar.Maximum = 13;
		zoomTrackBar.Minimum = 0;
		zoomTrackBar.Name = "zoomTrackBar";
		zoomTrackBar.Size = new Size(150, 45);
		zoomTrackBar.TabIndex = 2;
		zoomTrackBar.Value = 7;
		zoomTrackBar.Visible = false;
		zoomTrackBar.ValueChanged += new EventHandler(ZoomTrackBar_ValueChanged);
		zoomTrackBar.Leave += new EventHandler(ZoomTrackBar_Leave);
		mainPanel.Controls.Add(zoomButton);
		mainPanel.Controls.Add(zoomTrackBar);
		mainPanel.Controls.Add(spread);
		mainPanel.Dock = DockStyle.Fill;
		mainPanel.Location = new Point(0, 0);
		mainPanel.Name = "mainPanel";
		mainPanel.Size = new Size(900, 560);
		mainPanel.TabIndex = 0;
		captionLabel.Location = new Point(6, 3);
		captionLabel.Name = "captionLabel";
		captionLabel.Size = new Size(600, 18);
		captionLabel.TabIndex = 0;
		captionLabel.Text = "Enter the values in the cells, then click Apply to take them into the report.";
		hintLabel.Location = new Point(6, 21);
		hintLabel.Name = "hintLabel";
		hintLabel.Size = new Size(600, 18);
		hintLabel.TabIndex = 1;
		hintLabel.Text = "Ctrl+PgUp / Ctrl+PgDn: previous / next sheet    Ctrl+A: whole sheet    Delete: clear the cells";
		applyButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		applyButton.Location = new Point(752, 8);
		applyButton.Name = "applyButton";
		applyButton.Size = new Size(68, 24);
		applyButton.TabIndex = 2;
		applyButton.Text = "Apply";
		applyButton.Click += new EventHandler(ApplyButton_Click);
		closeButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		closeButton.Location = new Point(826, 8);
		closeButton.Name = "closeButton";
		closeButton.Size = new Size(68, 24);
		closeButton.TabIndex = 3;
		closeButton.Text = "Close";
		closeButton.Click += new EventHandler(CloseButton_Click);
		buttonPanel.Controls.Add(captionLabel);
		buttonPanel.Controls.Add(hintLabel);
		buttonPanel.Controls.Add(applyButton);
		buttonPanel.Controls.Add(closeButton);
		buttonPanel.Dock = DockStyle.Bottom;
		buttonPanel.Location = new Point(0, 560);
		buttonPanel.Name = "buttonPanel";
		buttonPanel.Size = new Size(900, 40);
		buttonPanel.TabIndex = 1;
		AutoScaleMode = AutoScaleMode.None;
		ClientSize = new Size(900, 600);
		Controls.Add(mainPanel);
		Controls.Add(buttonPanel);
		Name = "SpreadsheetForm";
		RootElement.ApplyShapeToControl = true;
		ShowIcon = false;
		StartPosition = FormStartPosition.CenterScreen;
		Text = "Workbook";
		FormClosing += new FormClosingEventHandler(SpreadsheetForm_FormClosing);
		Load += new EventHandler(SpreadsheetForm_Load);
		((System.ComponentModel.ISupportInitialize)mainPanel).EndInit();
		mainPanel.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)buttonPanel).EndInit();
		buttonPanel.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)applyButton).EndInit();
		((System.ComponentModel.ISupportInitialize)closeButton).EndInit();
		((System.ComponentModel.ISupportInitialize)zoomButton).EndInit();
		((System.ComponentModel.ISupportInitialize)zoomTrackBar).EndInit();
		((System.ComponentModel.ISupportInitialize)captionLabel).EndInit();
		((System.ComponentModel.ISupportInitialize)hintLabel).EndInit();
		((System.ComponentModel.ISupportInitialize)this).EndInit();
		ResumeLayout(false);
	}
}
