using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI;

// The dashboard's guide: the steps from a new company to a filed XBRL document, in a window that stays open
// beside the dashboard.
public sealed class GuideForm : RadForm
{
	private IContainer components;

	private RadPanel buttonPanel;

	private RadButton closeButton;

	private RadPanel guidePanel;

	private RadScrollablePanel scrollPanel;

	public GuideForm()
	{
		InitializeComponent();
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
		buttonPanel = new RadPanel();
		closeButton = new RadButton();
		guidePanel = new RadPanel();
		scrollPanel = new RadScrollablePanel();
		((ISupportInitialize)buttonPanel).BeginInit();
		buttonPanel.SuspendLayout();
		((ISupportInitialize)closeButton).BeginInit();
		((ISupportInitialize)guidePanel).BeginInit();
		((ISupportInitialize)scrollPanel).BeginInit();
		scrollPanel.PanelContainer.SuspendLayout();
		scrollPanel.SuspendLayout();
		((ISupportInitialize)this).BeginInit();
		SuspendLayout();
		buttonPanel.Controls.Add(closeButton);
		buttonPanel.Dock = DockStyle.Bottom;
		buttonPanel.Location = new Point(0, 314);
		buttonPanel.Name = "buttonPanel";
		buttonPanel.Size = new Size(549, 30);
		buttonPanel.TabIndex = 0;
		closeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		closeButton.Location = new Point(484, 3);
		closeButton.Name = "closeButton";
		closeButton.Size = new Size(62, 24);
		closeButton.TabIndex = 0;
		closeButton.Text = "Close";
		closeButton.Click += delegate
		{
			Close();
		};
		guidePanel.BackColor = Color.White;
		guidePanel.Location = new Point(1, 2);
		guidePanel.Name = "guidePanel";
		guidePanel.Padding = new Padding(10, 10, 5, 5);
		guidePanel.RootElement.Padding = new Padding(10, 10, 5, 5);
		guidePanel.Size = new Size(529, 420);
		guidePanel.TabIndex = 1;
		guidePanel.Text = "1. Create a company on the dashboard. AlsaVel keeps each company in a database of its own, in a folder of the data directory.\r\n\r\n2. Check the periods of the company: the financial year of this version is there; add the other periods that its reports need.\r\n\r\n3. Choose the pages and the categories of values that the company's reports hold.\r\n\r\n4. Open the company to list its reports, add a report and open it in the report editor.\r\n\r\n5. Fill in the values of the report in the grid, or map the cells of an Excel workbook to them; add the notes and the text blocks.\r\n\r\n6. Generate the XBRL document and validate it; correct what the validation lists, then file the document.\r\n\r\n7. Back up the company's database from the dashboard from time to time; a backup can be restored later.";
		guidePanel.TextAlignment = ContentAlignment.TopLeft;
		scrollPanel.AutoScroll = true;
		scrollPanel.Dock = DockStyle.Top;
		scrollPanel.Location = new Point(0, 0);
		scrollPanel.Name = "scrollPanel";
		scrollPanel.Padding = new Padding(1);
		scrollPanel.PanelContainer.AutoScroll = true;
		scrollPanel.PanelContainer.Controls.Add(guidePanel);
		scrollPanel.PanelContainer.Dock = DockStyle.Fill;
		scrollPanel.PanelContainer.Location = new Point(1, 1);
		scrollPanel.PanelContainer.Name = "PanelContainer";
		scrollPanel.PanelContainer.Size = new Size(530, 309);
		scrollPanel.PanelContainer.TabIndex = 0;
		scrollPanel.RootElement.Padding = new Padding(1);
		scrollPanel.Size = new Size(549, 311);
		scrollPanel.TabIndex = 1;
		AutoScaleDimensions = new SizeF(6f, 13f);
		AutoScaleMode = AutoScaleMode.Font;
		ClientSize = new Size(549, 344);
		Controls.Add(scrollPanel);
		Controls.Add(buttonPanel);
		FormBorderStyle = FormBorderStyle.FixedToolWindow;
		MaximizeBox = false;
		Name = "GuideForm";
		RootElement.ApplyShapeToControl = true;
		ShowIcon = false;
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterScreen;
		Text = "Guide";
		((ISupportInitialize)buttonPanel).EndInit();
		buttonPanel.ResumeLayout(false);
		((ISupportInitialize)closeButton).EndInit();
		((ISupportInitialize)guidePanel).EndInit();
		scrollPanel.PanelContainer.ResumeLayout(false);
		((ISupportInitialize)scrollPanel).EndInit();
		scrollPanel.ResumeLayout(false);
		scrollPanel.PerformLayout();
		((ISupportInitialize)this).EndInit();
		ResumeLayout(false);
	}
}
