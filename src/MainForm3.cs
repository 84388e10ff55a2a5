using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.XPath;
using FarPoint.Excel;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Telerik.WinControls;
using Telerik.WinControls.Data;
using Telerik.WinControls.Enumerations;
using Telerik.WinControls.Primitives;
using Telerik.WinControls.UI;

public sealed partial class MainForm3 : RadForm
{
	private void ConfigureResultsGrid()
	{
		((Collection<GridViewTemplate>)MainGrid.Templates).Clear();
		MainGrid.AllowColumnHeaderContextMenu = false;
		MainGrid.AllowCellContextMenu = true;
		((GridViewTemplate)MainGrid.MasterTemplate).AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;
		((GridViewTemplate)MainGrid.MasterTemplate).AllowEditRow = true;
		((GridViewTemplate)MainGrid.MasterTemplate).EnableSorting = true;
		MainGrid.AutoGenerateColumns = false;
		((GridViewTemplate)MainGrid.MasterTemplate).AllowColumnResize = true;
		((Collection<GridViewDataColumn>)((GridViewTemplate)MainGrid.MasterTemplate).Columns).Clear();
		((GridViewTemplate)MainGrid.MasterTemplate).AllowDeleteRow = false;
		((GridViewTemplate)MainGrid.MasterTemplate).AllowCellContextMenu = true;
		((GridViewTemplate)MainGrid.MasterTemplate).ShowFilteringRow = false;
		((GridViewTemplate)MainGrid.MasterTemplate).AllowColumnReorder = false;
		((GridViewTemplate)MainGrid.MasterTemplate).Columns.Add(StringResolver.ResolveString(-1195682983), StringResolver.ResolveString(-1195682983), StringResolver.ResolveString(-1195682983));
		((GridViewTemplate)MainGrid.MasterTemplate).Columns.Add(StringResolver.ResolveString(-1195675298), StringResolver.ResolveString(-1195675298), StringResolver.ResolveString(-1195675298));
		((GridViewTemplate)MainGrid.MasterTemplate).Columns.Add(StringResolver.ResolveString(-1195685930), StringResolver.ResolveString(-1195675381), StringResolver.ResolveString(-1195685930));
		((GridViewTemplate)MainGrid.MasterTemplate).Columns.Add(StringResolver.ResolveString(-1195675164), StringResolver.ResolveString(-1195675164), StringResolver.ResolveString(-1195675164));
		((GridViewTemplate)MainGrid.MasterTemplate).Columns.Add(StringResolver.ResolveString(-1195675180), StringResolver.ResolveString(-1195675180), StringResolver.ResolveString(-1195675180));
		((GridViewTemplate)MainGrid.MasterTemplate).Columns.Add(StringResolver.ResolveString(-1195675196), StringResolver.ResolveString(-1195675196), StringResolver.ResolveString(-1195675196));
		((GridViewTemplate)MainGrid.MasterTemplate).Columns.Add(StringResolver.ResolveString(-1195675212), StringResolver.ResolveString(-1195675212), StringResolver.ResolveString(-1195675212));
		((GridViewTemplate)MainGrid.MasterTemplate).Columns.Add(StringResolver.ResolveString(-1195675227), StringResolver.ResolveString(-1195675227), StringResolver.ResolveString(-1195675227));
		((GridViewTemplate)MainGrid.MasterTemplate).Columns.Add(StringResolver.ResolveString(-1195675221), StringResolver.ResolveString(-1195675221), StringResolver.ResolveString(-1195675221));
		((GridViewTemplate)MainGrid.MasterTemplate).Columns.Add(StringResolver.ResolveString(-1195675259), StringResolver.ResolveString(-1195675259), StringResolver.ResolveString(-1195675259));
		((GridViewColumn)((GridViewTemplate)MainGrid.MasterTemplate).Columns[StringResolver.ResolveString(-1195682983)]).IsVisible = false;
		((GridViewColumn)((GridViewTemplate)MainGrid.MasterTemplate).Columns[StringResolver.ResolveString(-1195675298)]).IsVisible = false;
		((GridViewColumn)((GridViewTemplate)MainGrid.MasterTemplate).Columns[StringResolver.ResolveString(-1195685930)]).ReadOnly = true;
		((GridViewColumn)((GridViewTemplate)MainGrid.MasterTemplate).Columns[StringResolver.ResolveString(-1195685930)]).Width = 350;
		((GridViewTemplate)MainGrid.MasterTemplate).Columns[StringResolver.ResolveString(-1195685930)].AllowFiltering = false;
		((GridViewColumn)((GridViewTemplate)MainGrid.MasterTemplate).Columns[StringResolver.ResolveString(-1195685930)]).AllowSort = false;
		((GridViewColumn)((GridViewTemplate)MainGrid.MasterTemplate).Columns[StringResolver.ResolveString(-1195675164)]).IsVisible = false;
		((GridViewColumn)((GridViewTemplate)MainGrid.MasterTemplate).Columns[StringResolver.ResolveString(-1195675180)]).IsVisible = false;
		((GridViewColumn)((GridViewTemplate)MainGrid.MasterTemplate).Columns[StringResolver.ResolveString(-1195675196)]).IsVisible = false;
		((GridViewColumn)((GridViewTemplate)MainGrid.MasterTemplate).Columns[StringResolver.ResolveString(-1195675212)]).IsVisible = false;
		((GridViewColumn)((GridViewTemplate)MainGrid.MasterTemplate).Columns[StringResolver.ResolveString(-1195675227)]).IsVisible = false;
		((GridViewColumn)((GridViewTemplate)MainGrid.MasterTemplate).Columns[StringResolver.ResolveString(-1195675221)]).IsVisible = false;
		((GridViewColumn)((GridViewTemplate)MainGrid.MasterTemplate).Columns[StringResolver.ResolveString(-1195675259)]).IsVisible = false;
		((GridViewTemplate)MainGrid.MasterTemplate).SortDescriptors.Add(StringResolver.ResolveString(-1195675180), ListSortDirection.Ascending);
		((GridViewTemplate)MainGrid.MasterTemplate).SortDescriptors.Add(StringResolver.ResolveString(-1195675196), ListSortDirection.Ascending);
		for (int i = 0; i < ChildTable.Rows.Count; i++)
		{
			DataRow dataRow = ChildTable.Rows[i];
			GridViewTextBoxColumn gridViewTextBoxColumn = new GridViewTextBoxColumn(StringResolver.ResolveString(-1195702538) + ValueConverter.ToText(dataRow[StringResolver.ResolveString(-1195702555)]), StringResolver.ResolveString(-1195702538) + ValueConverter.ToText(dataRow[StringResolver.ResolveString(-1195702555)]));
			((GridViewColumn)gridViewTextBoxColumn).HeaderText = ValueConverter.ToText(dataRow[StringResolver.ResolveString(-1195704153)]);
			((GridViewColumn)gridViewTextBoxColumn).Width = 70;
			((GridViewColumn)gridViewTextBoxColumn).TextAlignment = ContentAlignment.MiddleRight;
			((GridViewColumn)gridViewTextBoxColumn).AllowResize = true;
			((GridViewColumn)gridViewTextBoxColumn).AutoSizeMode = BestFitColumnMode.HeaderCells;
			((GridViewColumn)gridViewTextBoxColumn).AllowSort = false;
			((GridViewColumn)gridViewTextBoxColumn).ReadOnly = false;
			((Collection<GridViewDataColumn>)((GridViewTemplate)MainGrid.MasterTemplate).Columns).Add((GridViewDataColumn)gridViewTextBoxColumn);
			gridViewTextBoxColumn = new GridViewTextBoxColumn(StringResolver.ResolveString(-1195702602) + ValueConverter.ToText(dataRow[StringResolver.ResolveString(-1195702555)]), StringResolver.ResolveString(-1195702602) + ValueConverter.ToText(dataRow[StringResolver.ResolveString(-1195702555)]));
			((GridViewColumn)gridViewTextBoxColumn).IsVisible = false;
			((Collection<GridViewDataColumn>)((GridViewTemplate)MainGrid.MasterTemplate).Columns).Add((GridViewDataColumn)gridViewTextBoxColumn);
			gridViewTextBoxColumn = new GridViewTextBoxColumn(StringResolver.ResolveString(-1195702586) + ValueConverter.ToText(dataRow[StringResolver.ResolveString(-1195702555)]), StringResolver.ResolveString(-1195702586) + ValueConverter.ToText(dataRow[StringResolver.ResolveString(-1195702555)]));
			((GridViewColumn)gridViewTextBoxColumn).IsVisible = false;
			((Collection<GridViewDataColumn>)((GridViewTemplate)MainGrid.MasterTemplate).Columns).Add((GridViewDataColumn)gridViewTextBoxColumn);
		}
		if (WorkingDataSet.Tables.Count == 0)
		{
			BuildFactView();
		}
		MainGrid.DataSource = WorkingDataSet;
		MainGrid.DataMember = StringResolver.ResolveString(-1195689013);
		MainGrid.AutoGenerateHierarchy = true;
		MainGrid.TableElement.ShowSelfReferenceLines = true;
		activeFilter.Operator = FilterOperator.IsEqualTo;
		activeFilter.IsFilterEditor = true;
		string nodeLongNames = string.Empty;
		if (NavigationTree.SelectedNode.Parent == null)
		{
			nodeLongNames = GetNodeSegment2(NavigationTree.SelectedNode.Name);
		}
		else
		{
			nodeLongNames = GetNodeSegment2(NavigationTree.SelectedNode.RootNode.Name);
		}
		activeFilter.Value = nodeLongNames;
		if (((GridViewTemplate)MainGrid.MasterTemplate).DataView.Count <= 0)
		{
			return;
		}
		((GridViewTemplate)MainGrid.MasterTemplate).DataView[0].IsExpanded = true;
		for (int j = 0; j < ((GridViewTemplate)MainGrid.MasterTemplate).DataView[0].ChildRows.Count; j++)
		{
			((GridViewTemplate)MainGrid.MasterTemplate).DataView[0].ChildRows[j].IsExpanded = true;
		}
	}

	private void ConfigureSummaryGrid()
	{
		dataGrid.AutoGenerateColumns = false;
		((GridViewTemplate)dataGrid.MasterTemplate).AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;
		dataGrid.DataSource = ExtraLabels;
	}

	private void RevealControl(object e, EventArgs @as)
	{
		((Control)StatusPanel).Visible = true;
		((Control)StatusPanel).BringToFront();
		((Control)StatusPanel).Focus();
		for (Control control = ((Control)StatusPanel).Parent; control != null; control = control.Parent)
		{
			control.Visible = true;
		}
	}

	private void OpenSpreadsheet(object e, EventArgs @as)
	{
		openDialog.Filter = StringResolver.ResolveString(-1195689053);
		openDialog.FileName = string.Empty;
		if (openDialog.ShowDialog() != DialogResult.OK)
		{
			return;
		}
		((Control)nameBox).Text = openDialog.FileName;
		cachedPath = openDialog.FileName;
		this.Cursor = Cursors.WaitCursor;
		try
		{
			spreadSheet.OpenExcel(cachedPath, (ExcelOpenFlags)1024);
			SpreadKeyConfigurator.ConfigureSpread(spreadSheet);
			groupToggle.ToggleState = ToggleState.On;
			((Control)ContextTree).Enabled = true;
			sheetTags = new Dictionary<string, Dictionary<int, string>>();
			try
			{
				if (spreadSheet.Sheets.Count > 0)
				{
					for (int i = 0; i < spreadSheet.Sheets.Count; i++)
					{
						int num = spreadSheet.Sheets[i].GetLastNonEmptyRow(NonEmptyItemFlag.Data) + 1;
						int num2 = spreadSheet.Sheets[i].GetLastNonEmptyColumn(NonEmptyItemFlag.Data) + 1;
						for (int j = 0; j < num; j++)
						{
							for (int k = 0; k < num2; k++)
							{
								if (spreadSheet.Sheets[i].Cells[j, k].Formula.Contains(StringResolver.ResolveString(-1195689884)))
								{
									spreadSheet.Sheets[i].Cells[j, k].Formula = string.Empty;
								}
							}
						}
					}
					spreadSheet.Sheets[0].AutoCalculation = true;
				}
			}
			catch (Exception)
			{
			}
			ApplyCellHighlights();
		}
		catch (Exception ex)
		{
			Dialogs.ShowError(ex.Message + StringResolver.ResolveString(-1195689879));
		}
		this.Cursor = Cursors.Default;
		((Control)spreadSheet).AllowDrop = true;
		spreadSheet.AllowDragDrop = false;
	}

	private void CommitPendingChanges()
	{
		this.Cursor = Cursors.WaitCursor;
		foreach (KeyValuePair<string, string> item in PendingChanges)
		{
			RecalculateRow(ValueConverter.ToInteger(item.Key.Split('@')[0]), DataSource, item.Value);
			if (ColumnMap != null)
			{
				RecalculateRow(ValueConverter.ToInteger(item.Key.Split('@')[0]), ColumnMap, item.Value);
			}
		}
		PendingChanges.Clear();
		this.Cursor = Cursors.Default;
	}

	private void RunScheduledProcess(object e, EventArgs @as)
	{
		CommitPendingChanges();
		this.Cursor = Cursors.WaitCursor;
		SyncData(false);
		IsDirty2 = false;
		this.Cursor = Cursors.Default;
		if (!(ValueConverter.ToText(AppConfig.GetEdition()) == string.Empty) || !(AppConfig.GetGracePeriodDays() > -2))
		{
			return;
		}
		DateTime now = DateTime.Now;
		if (!(now.Subtract(lastSaved).TotalMinutes >= (double)AppConfig.GetGracePeriodDays()))
		{
			return;
		}
		lastSaved = DateTime.Now;
		string text = DateTime.Now.ToString(StringResolver.ResolveString(-1195689949));
		Process.Start(new ProcessStartInfo(Application.StartupPath + StringResolver.ResolveString(-1195689980))
		{
			Arguments = StringResolver.ResolveString(-1195689737) + AppConfig.GetExportDirectory() + StringResolver.ResolveString(-1195689763) + Application.StartupPath + StringResolver.ResolveString(-1195689781) + AppConfig.GetUpdateUrl() + StringResolver.ResolveString(-1195689819) + text + StringResolver.ResolveString(-1195682244)
		});
	}

	private void HandleExitClick(object e, EventArgs @as)
	{
		if (Debugger.IsAttached)
		{
			string[] commandLineArgs = Environment.GetCommandLineArgs();
			IntPtr windowHandle = (IntPtr)ValueConverter.ToInteger(commandLineArgs[commandLineArgs.Length - 1]);
			SetWindowText(windowHandle, AppConfig.GetRemoteUrl());
		}
		if (IsDirty2)
		{
			switch (Dialogs.AskYesNoCancel(StringResolver.ResolveString(-1195692006)))
			{
			case DialogResult.Yes:
				CommitPendingChanges();
				if (SyncData(true))
				{
					this.Close();
				}
				break;
			case DialogResult.No:
				IsDirty2 = false;
				this.Close();
				break;
			}
		}
		else
		{
			this.Close();
		}
	}

	private void OpenFromRibbonItem(object e, EventArgs @as)
	{
		CommitPendingChanges();
		this.Cursor = Cursors.WaitCursor;
		ShowReportView(ParseReportType(((RadElement)copyMenuItem).Tag));
	}

	private void OpenFromSecondaryItem(object e, EventArgs @as)
	{
		CommitPendingChanges();
		ClearPreview();
		this.Cursor = Cursors.WaitCursor;
		ShowReportView(ParseReportType(((RadElement)pasteMenuItem).Tag));
	}

	public void ShowReportView(ReportFactory.ReportType e)
	{
		string tempPath = Path.GetTempPath();
		DateTime now = DateTime.Now;
		string text = tempPath + StringResolver.ResolveString(-1195689837) + now.ToString(StringResolver.ResolveString(-1195678031)) + StringResolver.ResolveString(-1195689850);
		if (GenerateReport(sendFile: true, e, text))
		{
			this.Cursor = Cursors.WaitCursor;
			DataTable dataTable = BuildResultTable(e);
			if (dataTable.Rows.Count <= 0)
			{
				InstanceValidator validator = ReportFactory.CreateReport(Taxonomy, OutputPath, text, ValueConverter.ToDateTime(MasterTable.Rows[0][StringResolver.ResolveString(-1195696650)]), ValueConverter.ToDateTime(MasterTable.Rows[0][StringResolver.ResolveString(-1195696672)]), e);
				dataTable = validator.Validate();
			}
			if (dataTable != null && dataTable.Rows.Count > 0)
			{
				if (exporter == null)
				{
					exporter = new HelpForm(dataTable, true, this, e);
					exporter.Show(((Form)this).Owner);
				}
				else
				{
					exporter.Show();
					exporter.LoadResults(dataTable);
					exporter.Activate();
					exporter.BringToFront();
				}
				this.Cursor = Cursors.Default;
			}
			else
			{
				if (exporter != null)
				{
					ClearPreview();
				}
				this.Cursor = Cursors.Default;
				MessageBox.Show(StringResolver.ResolveString(-1195689845), StringResolver.ResolveString(-1195689637), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}
		this.Cursor = Cursors.Default;
	}

	private void SetDefaultMenuItem(RadMenuItem e)
	{
		printSplitButton.DefaultItem = e;
		((Control)printSplitButton).Text = ((RadItem)e).Text;
		if (ValueConverter.ToText(((RadElement)e).Tag) == StringResolver.ResolveString(-1195689677))
		{
			((RadDropDownButton)printSplitButton).ImageIndex = 5;
		}
		else
		{
			((RadDropDownButton)printSplitButton).ImageIndex = 2;
		}
	}

	private void ShowSettingsDialog(object e, EventArgs @as)
	{
		CommitPendingChanges();
		((Control)StatusPanel).Hide();
		new SelectionForm(DetailTable, CurrentUser, this).ShowDialog();
	}

	public void ApplySelection(int taxonomyId)
	{
		string[] array = null;
		array = SelectedFile.Split(',');
		for (int i = 0; i < DataSource.Rows.Count; i++)
		{
			DataRow dataRow = DataSource.Rows[i];
			if (IsModified && TaxonomyLoader.IsStringType(ValueConverter.ToText(dataRow[StringResolver.ResolveString(-1195674004)])))
			{
				dataRow.BeginEdit();
				dataRow[StringResolver.ResolveString(-1195686870)] = taxonomyId;
				continue;
			}
			if (!TaxonomyLoader.IsStringType(ValueConverter.ToText(dataRow[StringResolver.ResolveString(-1195674004)])))
			{
				continue;
			}
			int num = 0;
			while (num < array.Length)
			{
				if (!(ValueConverter.ToText(array[num]) == string.Empty) && ValueConverter.ToText(dataRow[StringResolver.ResolveString(-1195675164)]) == ValueConverter.ToText(array[num]))
				{
					dataRow.BeginEdit();
					dataRow[StringResolver.ResolveString(-1195686870)] = taxonomyId;
				}
				num++;
			}
		}
		for (int j = 0; j < BaseTable.Rows.Count; j++)
		{
			DataRow dataRow = BaseTable.Rows[j];
			if (IsModified)
			{
				DataRow dataRow2 = Owner.GetElementTable().Rows.Find(ValueConverter.ToText(dataRow[StringResolver.ResolveString(-1195686680)]));
				if (dataRow2 != null && TaxonomyLoader.IsStringType(ValueConverter.ToText(dataRow2[StringResolver.ResolveString(-1195674004)])))
				{
					dataRow[StringResolver.ResolveString(-1195686870)] = taxonomyId;
				}
				continue;
			}
			DataRow dataRow3 = FindRow(DataSource, StringResolver.ResolveString(-1195689197) + ValueConverter.ToText(dataRow[StringResolver.ResolveString(-1195674076)]) + StringResolver.ResolveString(-1195674986));
			if (dataRow3 == null)
			{
				continue;
			}
			string obj = ValueConverter.ToText(dataRow[StringResolver.ResolveString(-1195689669)]).ToLower();
			int num2 = 0;
			while (num2 < array.Length)
			{
				if (!(ValueConverter.ToText(array[num2]) == string.Empty) && TaxonomyLoader.IsStringType(ValueConverter.ToText(dataRow3[StringResolver.ResolveString(-1195674004)])))
				{
					string text = array[num2].ToLower();
					string text2 = ((obj.Length > text.Length && obj.Length - text.Length <= 1) ? obj.Substring(0, text.Length) : obj);
					string text3 = ((text.Length > obj.Length && text.Length - obj.Length <= 1) ? text.Substring(0, obj.Length) : text);
					if (obj == text || text2 == text3)
					{
						dataRow[StringResolver.ResolveString(-1195686870)] = taxonomyId;
					}
				}
				num2++;
			}
		}
		RecreateGrid();
		ExpandAndSelectGridRow();
	}

	private void RecalculateWithErrorHandling(object e, EventArgs @as)
	{
		CommitPendingChanges();
		this.Cursor = Cursors.WaitCursor;
		try
		{
			ExportToExcel2();
		}
		catch (Exception ex)
		{
			Dialogs.ShowException(ex);
		}
		this.Cursor = Cursors.Default;
	}

	private void ShowCustomDialog(object e, EventArgs @as)
	{
		SpreadsheetForm obj = new SpreadsheetForm(SpreadsheetForm.FormMode.Input, this, CurrentUser);
		((Control)StatusPanel).Visible = false;
		this.Cursor = Cursors.WaitCursor;
		((Control)obj).Show();
		this.Cursor = Cursors.Default;
	}

	private void ShowHelpDialog(object e, EventArgs @as)
	{
		CommitPendingChanges();
		((Control)StatusPanel).Hide();
		new SelectionForm2(this).ShowDialog();
	}

	private void ShowInfoDialog(object e, EventArgs @as)
	{
		CommitPendingChanges();
		((Control)StatusPanel).Hide();
		new ResultsForm(this).ShowDialog();
	}

	private void ExportAndOpenPrimary(object e, EventArgs @as)
	{
		CommitPendingChanges();
		SetDefaultMenuItem(refreshMenuItem);
		string tempPath = Path.GetTempPath();
		DateTime now = DateTime.Now;
		string text = tempPath + StringResolver.ResolveString(-1195689837) + now.ToString(StringResolver.ResolveString(-1195678031)) + StringResolver.ResolveString(-1195689850);
		if (text == string.Empty)
		{
			return;
		}
		if (GenerateReport(sendFile: false, ParseReportType(((RadElement)refreshMenuItem).Tag), text))
		{
			Process.Start(text);
		}
		this.Cursor = Cursors.Default;
	}

	private void ExportAndOpenSecondary(object e, EventArgs @as)
	{
		CommitPendingChanges();
		SetDefaultMenuItem(viewMenuItem);
		string tempPath = Path.GetTempPath();
		DateTime now = DateTime.Now;
		string text = tempPath + StringResolver.ResolveString(-1195689837) + now.ToString(StringResolver.ResolveString(-1195678031)) + StringResolver.ResolveString(-1195689850);
		if (text == string.Empty)
		{
			return;
		}
		if (GenerateReport(sendFile: false, ParseReportType(((RadElement)viewMenuItem).Tag), text))
		{
			Process.Start(text);
		}
		this.Cursor = Cursors.Default;
	}

	private void ExportAndOpenChecked(object e, EventArgs @as)
	{
		CommitPendingChanges();
		SetDefaultMenuItem(primaryMenuItem);
		string text = PromptSavePath(ParseReportType(((RadElement)primaryMenuItem).Tag));
		if (text == string.Empty)
		{
			return;
		}
		if (!ActivationManager.ActivateEntry(ValueConverter.ToText(CompanyInfo.Rows[0][StringResolver.ResolveString(-1195704107)]), ValueConverter.ToText(CompanyInfo.Rows[0][StringResolver.ResolveString(-1195689688)])))
		{
			return;
		}
		for (int num = Application.OpenForms.Count - 1; num >= 0; num--)
		{
			if (Application.OpenForms[num] is MainForm mainForm)
			{
				mainForm.RefreshUsageStatus();
				break;
			}
		}
		this.Cursor = Cursors.WaitCursor;
		if (GenerateReport(sendFile: false, ParseReportType(((RadElement)primaryMenuItem).Tag), text))
		{
			Process.Start(text);
		}
		this.Cursor = Cursors.Default;
	}

	private void ExportAndOpenVerified(object e, EventArgs @as)
	{
		CommitPendingChanges();
		SetDefaultMenuItem(secondaryMenuItem);
		string text = PromptSavePath(ParseReportType(((RadElement)secondaryMenuItem).Tag));
		if (text == string.Empty)
		{
			return;
		}
		if (!ActivationManager.ActivateEntry(ValueConverter.ToText(CompanyInfo.Rows[0][StringResolver.ResolveString(-1195704107)]), ValueConverter.ToText(CompanyInfo.Rows[0][StringResolver.ResolveString(-1195689688)])))
		{
			return;
		}
		for (int num = Application.OpenForms.Count - 1; num >= 0; num--)
		{
			if (Application.OpenForms[num] is MainForm mainForm)
			{
				mainForm.RefreshUsageStatus();
				break;
			}
		}
		this.Cursor = Cursors.WaitCursor;
		if (GenerateReport(sendFile: false, ParseReportType(((RadElement)secondaryMenuItem).Tag), text))
		{
			Process.Start(text);
		}
		this.Cursor = Cursors.Default;
	}

	private void ShowEditionDialog(object e, EventArgs @as)
	{
		if (AppConfig.GetProfile() == AppConfig.UserProfile.Standard)
		{
			new LaunchDialog
			{
				UseAlternatePath = false
			}.Show((IWin32Window)(object)this);
		}
		else if (AppConfig.GetProfile() == AppConfig.UserProfile.Alternate)
		{
			new LaunchDialog
			{
				UseAlternatePath = true
			}.Show((IWin32Window)(object)this);
		}
		else
		{
			Dialogs.ShowInfo(StringResolver.ResolveString(-1195689701));
		}
	}

	private string PromptSavePath(ReportFactory.ReportType e)
	{
		string text = Description.Replace(StringResolver.ResolveString(-1195682220), string.Empty).Replace(StringResolver.ResolveString(-1195682212), string.Empty).Replace(StringResolver.ResolveString(-1195682236), string.Empty).Replace(StringResolver.ResolveString(-1195682228), string.Empty)
			.Replace(StringResolver.ResolveString(-1195682252), string.Empty)
			.Replace(StringResolver.ResolveString(-1195682244), string.Empty)
			.Replace(StringResolver.ResolveString(-1195682268), string.Empty)
			.Replace(StringResolver.ResolveString(-1195682260), string.Empty);
		SaveFileDialog saveFileDialog = new SaveFileDialog();
		saveFileDialog.Title = StringResolver.ResolveString(-1195689512);
		if (Directory.Exists(Author))
		{
			saveFileDialog.InitialDirectory = Author;
		}
		else
		{
			saveFileDialog.InitialDirectory = StringResolver.ResolveString(-1195682206);
		}
		SaveFileDialog saveFileDialog2 = saveFileDialog;
		string obj = text;
		string arg = StringResolver.ResolveString(-1195682301);
		string arg2 = (e == ReportFactory.ReportType.BalanceSheet || e == ReportFactory.ReportType.PL) ? ((CascadeSetting != ReportFactory.ConsolidationLevel.Consolidated) ? StringResolver.ResolveString(-1195682293) : StringResolver.ResolveString(-1195682075)) : string.Empty;
		saveFileDialog2.FileName = obj + arg + arg2 + e.ToString() + StringResolver.ResolveString(-1195682301) + DateTime.Now.ToString(StringResolver.ResolveString(-1195675018)) + StringResolver.ResolveString(-1195689850);
		saveFileDialog.Filter = StringResolver.ResolveString(-1195689537);
		saveFileDialog.FilterIndex = 2;
		saveFileDialog.RestoreDirectory = true;
		if (saveFileDialog.ShowDialog() == DialogResult.OK)
		{
			return saveFileDialog.FileName;
		}
		return string.Empty;
	}

	private bool GenerateReport(bool sendFile, ReportFactory.ReportType e, string filePath)
	{
		columnSuffix = string.Empty;
		string text = StringResolver.ResolveString(-1195689595);
		if (!sendFile && AppConfig.IsSupportEnabled)
		{
			Dialogs.ShowWarning(text);
		}
		if (AppConfig.IsTrialBuild && ValueConverter.ToBoolean(MasterTable.Rows[0][StringResolver.ResolveString(-1195674019)]))
		{
			Dialogs.ShowError(StringResolver.ResolveString(-1195703136));
			IsDirty = true;
			return false;
		}
		if (AppConfig.IsBetaBuild && !ValueConverter.ToBoolean(MasterTable.Rows[0][StringResolver.ResolveString(-1195674019)]))
		{
			Dialogs.ShowError(StringResolver.ResolveString(-1195703136));
			IsDirty = true;
			return false;
		}
		this.Cursor = Cursors.WaitCursor;
		string text2 = string.Empty;
		ExtraLabels.AcceptChanges();
		DetailTable2.AcceptChanges();
		MasterTable.AcceptChanges();
		DataTable dataTable = ChildTable.Copy();
		DataRow obj = dataTable.NewRow();
		obj[StringResolver.ResolveString(-1195675901)] = StringResolver.ResolveString(-1195688296);
		DataRow dataRow = dataTable.Rows[dataTable.Rows.Count - 1];
		string text3 = CurrentCode;
		bool reuseLastRow = false;
		if (dataRow[StringResolver.ResolveString(-1195688306)].Equals(dataRow[StringResolver.ResolveString(-1195688066)]) && dataTable.Rows.Count > 1)
		{
			DateTime dateTime = ValueConverter.ToDateTime(dataTable.Rows[dataTable.Rows.Count - 2][StringResolver.ResolveString(-1195684474)]);
			DateTime dateTime2 = dateTime.AddDays(-1.0);
			if (dateTime2.Equals(dataRow[StringResolver.ResolveString(-1195688306)]))
			{
				columnSuffix = dataRow[StringResolver.ResolveString(-1195675901)].ToString();
				obj = dataRow;
				dataRow = dataTable.Rows[dataTable.Rows.Count - 2];
				Owner.PeriodEnd = CurrentCode = dataRow[StringResolver.ResolveString(-1195675901)].ToString();
				reuseLastRow = true;
			}
		}
		if (!reuseLastRow)
		{
			dataTable.Rows.Add(obj);
		}
		obj[StringResolver.ResolveString(-1195675901)] = StringResolver.ResolveString(-1195688296);
		obj[StringResolver.ResolveString(-1195675875)] = ValueConverter.ToDateTime(dataRow[StringResolver.ResolveString(-1195684474)]).AddDays(-1.0);
		obj[StringResolver.ResolveString(-1195684474)] = ValueConverter.ToDateTime(dataRow[StringResolver.ResolveString(-1195684474)]).AddYears(-1);
		obj[StringResolver.ResolveString(-1195704175)] = StringResolver.ResolveString(-1195688296);
		DataTable dataTable2 = BuildExportTable(sendFile);
		DataTable dataTable3 = BuildLinkedTable(sendFile);
		LoadRelatedFlags(dataTable2);
		Owner.NamespacePrefix = ValueConverter.ToText(MasterTable.Rows[0][StringResolver.ResolveString(-1195688084)]);
		if (ValueConverter.ToBoolean(MasterTable.Rows[0][StringResolver.ResolveString(-1195696688)]))
		{
			e = ReportFactory.ReportType.FinancialStatements;
		}
		Owner.ExportReport(sendFile, dataTable2, dataTable3, dataTable, CodeList, DetailTable2, Taxonomy, LastEditedValue, e, autoExpandBox.Checked, filePath, out text2);
		Owner.PeriodEnd = CurrentCode = text3;
		obj.Delete();
		ChildTable.DefaultView.RowFilter = string.Empty;
		CodeList.DefaultView.RowFilter = string.Empty;
		DetailTable.DefaultView.RowFilter = string.Empty;
		LookupTable.DefaultView.RowFilter = string.Empty;
		DetailTable2.DefaultView.RowFilter = string.Empty;
		ExtraLabels.DefaultView.RowFilter = string.Empty;
		if (!(text2 != string.Empty))
		{
			return true;
		}
		this.Cursor = Cursors.Default;
		Dialogs.ShowError(text2);
		this.Cursor = Cursors.WaitCursor;
		return false;
	}

	private void RunDataExport(object e, EventArgs @as)
	{
		this.Cursor = Cursors.WaitCursor;
		ReportExporter obj = new ReportExporter();
		obj.Initialize(null, Owner, CompanyInfo, MasterTable, ChildTable, CodeList, DetailTable, DetailTable2, Dimensions, DataSource);
		string text = obj.SaveTemplateCopy();
		Dialogs.OpenTarget(text, false);
		this.Cursor = Cursors.Default;
	}
}
