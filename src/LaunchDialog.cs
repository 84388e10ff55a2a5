/*
 * A fixed-size tool window that shows a text from resources in a scrollable panel. The bold button
 * opens the profile file when UseAlternatePath is set and the settings file otherwise, using that
 * file's folder as the working directory. Any exception is shown in a dialog, and the dialog
 * closes either way.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Telerik.WinControls.UI;

public sealed class LaunchDialog : RadForm
{
	/// <summary>
	/// Set before the dialog is shown; it chooses which file the open button starts.
	/// </summary>
	public bool UseAlternatePath;

	private IContainer components;

	private RadPanel buttonPanel;

	private RadButton closeButton;

	private RadButton openButton;

	private RadPanel messagePanel;

	private RadScrollablePanel scrollPanel;

	public LaunchDialog()
	{
		InitializeComponent();
	}

	private void OnCloseClick(object sender, EventArgs e)
	{
		Close();
	}

	private void OnOpenClick(object sender, EventArgs e)
	{
		try
		{
			string filePath = (UseAlternatePath ? AppConfig.GetProfileFilePath() : AppConfig.GetSettingsFilePath());
			ProcessStartInfo startInfo = new ProcessStartInfo(filePath);
			startInfo.WorkingDirectory = Path.GetDirectoryName(UseAlternatePath ? AppConfig.GetProfileFilePath() : AppConfig.GetSettingsFilePath());
			Process.Start(startInfo);
		}
		catch (Exception exception)
		{
			Dialogs.ShowException(exception);
		}
		Close();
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
		ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(LaunchDialog));
		buttonPanel = new RadPanel();
		closeButton = new RadButton();
		openButton = new RadButton();
		messagePanel = new RadPanel();
		scrollPanel = new RadScrollablePanel();
		((ISupportInitialize)buttonPanel).BeginInit();
		buttonPanel.SuspendLayout();
		((ISupportInitialize)closeButton).BeginInit();
		((ISupportInitialize)openButton).BeginInit();
		((ISupportInitialize)messagePanel).BeginInit();
		((ISupportInitialize)scrollPanel).BeginInit();
		scrollPanel.PanelContainer.SuspendLayout();
		scrollPanel.SuspendLayout();
		((ISupportInitialize)this).BeginInit();
		SuspendLayout();
		buttonPanel.Controls.Add(closeButton);
		buttonPanel.Controls.Add(openButton);
		buttonPanel.Dock = DockStyle.Bottom;
		buttonPanel.Location = new Point(0, 314);
		buttonPanel.Name = StringResolver.ResolveString(-1195683215);
		buttonPanel.Size = new Size(649, 30);
		buttonPanel.TabIndex = 0;
		closeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		closeButton.Location = new Point(584, 3);
		closeButton.Name = StringResolver.ResolveString(-1195687043);
		closeButton.Size = new Size(62, 24);
		closeButton.TabIndex = 1;
		closeButton.Text = StringResolver.ResolveString(-1195687059);
		closeButton.Click += delegate
		{
			Close();
		};
		openButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		openButton.Font = new Font(StringResolver.ResolveString(-1195683784), 8.25f, FontStyle.Bold);
		openButton.Location = new Point(420, 3);
		openButton.Name = StringResolver.ResolveString(-1195683628);
		openButton.Size = new Size(160, 24);
		openButton.TabIndex = 0;
		openButton.Text = StringResolver.ResolveString(-1195835028);
		openButton.Click += OnOpenClick;
		messagePanel.BackColor = Color.White;
		messagePanel.Location = new Point(1, 2);
		messagePanel.Name = StringResolver.ResolveString(-1195681347);
		messagePanel.Padding = new Padding(10, 10, 5, 5);
		messagePanel.RootElement.Padding = new Padding(10, 10, 5, 5);
		messagePanel.Size = new Size(629, 530);
		messagePanel.TabIndex = 1;
		messagePanel.Text = componentResourceManager.GetString(StringResolver.ResolveString(-1195835057));
		messagePanel.TextAlignment = ContentAlignment.TopLeft;
		scrollPanel.AutoScroll = true;
		scrollPanel.AutoScrollMargin = new Size(0, 0);
		scrollPanel.AutoScrollMinSize = new Size(0, 0);
		scrollPanel.Dock = DockStyle.Top;
		scrollPanel.Location = new Point(0, 0);
		scrollPanel.Name = StringResolver.ResolveString(-1195835078);
		scrollPanel.Padding = new Padding(1);
		scrollPanel.PanelContainer.AutoScroll = true;
		scrollPanel.PanelContainer.Controls.Add(messagePanel);
		scrollPanel.PanelContainer.Dock = DockStyle.Fill;
		scrollPanel.PanelContainer.Location = new Point(1, 1);
		scrollPanel.PanelContainer.Name = StringResolver.ResolveString(-1195835108);
		scrollPanel.PanelContainer.Size = new Size(630, 309);
		scrollPanel.PanelContainer.TabIndex = 0;
		scrollPanel.RootElement.Padding = new Padding(1);
		scrollPanel.Size = new Size(649, 311);
		scrollPanel.TabIndex = 2;
		scrollPanel.Text = StringResolver.ResolveString(-1195835078);
		AutoScaleDimensions = new SizeF(6f, 13f);
		AutoScaleMode = AutoScaleMode.Font;
		ClientSize = new Size(649, 344);
		Controls.Add(scrollPanel);
		Controls.Add(buttonPanel);
		FormBorderStyle = FormBorderStyle.FixedToolWindow;
		MaximizeBox = false;
		Name = StringResolver.ResolveString(-1195835125);
		RootElement.ApplyShapeToControl = true;
		ShowIcon = false;
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterScreen;
		Text = StringResolver.ResolveString(-1195834887);
		ThemeName = StringResolver.ResolveString(-1195683687);
		((ISupportInitialize)buttonPanel).EndInit();
		buttonPanel.ResumeLayout(false);
		((ISupportInitialize)closeButton).EndInit();
		((ISupportInitialize)openButton).EndInit();
		((ISupportInitialize)messagePanel).EndInit();
		scrollPanel.PanelContainer.ResumeLayout(false);
		((ISupportInitialize)scrollPanel).EndInit();
		scrollPanel.ResumeLayout(false);
		scrollPanel.PerformLayout();
		((ISupportInitialize)this).EndInit();
		ResumeLayout(false);
	}
}
