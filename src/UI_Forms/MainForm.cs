/*
 * Main window that lists records in a grid with per-row command buttons and routes the user to
 * edit, delete or open a record, plus backup, restore, file copies, page dialogs and help links.
 * When AppConfig.IsOverrideEnabled is set, construction starts an asynchronous online license
 * request; its encrypted reply is decrypted, parsed as XML and sets an auto-start flag, a license
 * mode and the history table that later gates OpenRecord. Row selection, double-click and command
 * clicks write the selected row's directory into AppConfig's export directory, and later handlers
 * read it back, so the current row decides which folder they act on. ReloadRecords rebuilds the
 * table, BindRecords rebinds it, and CellFormatting and CellElement_MouseEnter together show the
 * command buttons only on the row under the pointer.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;
using System.Xml;
using System.Runtime.InteropServices;
using Telerik.WinControls;
using Telerik.WinControls.UI;

public sealed partial class MainForm
	: RadForm
{

	/// <summary>
	/// Created lazily by the first CellFormatting call from that row's font and then shared by
	/// every cell, so it is built once per form.
	/// </summary>
	private Font boldFont;
	/// <summary>
	/// Stays false until the pointer first enters a cell; while false, CellFormatting collapses
	/// every command button. BindRecords resets it, so after a rebind the buttons stay hidden until
	/// the next hover.
	/// </summary>
	private bool cellHovered;
	/// <summary>
	/// Cell in the row whose command buttons are currently shown; CellElement_MouseEnter collapses
	/// that row's buttons when the pointer moves into a different row.
	/// </summary>
	private GridVirtualizedCellElement hoveredCell;
	/// <summary>
	/// SkipHistory, HasOverlap and MaxDays, together with historyTable, decide in OpenRecord
	/// whether ComparisonDialog is shown instead of the record browser.
	/// </summary>
	public bool SkipHistory;
	/// <summary>
	/// Set by LoadHistoryRows when a history row's reference date falls inside that row's lower and
	/// upper bound dates.
	/// </summary>
	public bool HasOverlap;
	/// <summary>
	/// Largest value of the second computed day-count column seen by LoadHistoryRows; it stays 0
	/// when no history arrives.
	/// </summary>
	public int MaxDays;
	private IContainer components;

	private RadPanel radPanel1;
	private RadPanel radPanel2;
	private RadPanel radPanel3;
	private RadPanel radPanel4;
	private RadGroupBox radGroupBox1;
	private RadPanel radPanel5;
	private RadGroupBox actionsGroupBox;
	private RadGroupBox radGroupBox2;
	private RadGridView recordsGrid;
	private ImageList gridImages;
	private RadGridView secondaryGrid;
	private RadButton radButton1;
	private ImageList buttonImages;
	private RadButton radButton2;
	private RadButton radButton3;
	private RadButton radButton4;
	private RadButton radButton5;
	private RadPanel radPanel6;
	private RadButton radButton6;
	private RadButton radButton7;
	private RadButton radButton8;
	private RadButton radButton9;
	private RadButton radButton10;
	private LinkLabel websiteLink;
	private LinkLabel emailLink;
	private RadLabel releaseLabel;
	private RadLabel radLabel1;
	private RadLabel radLabel2;
	private RadLabel radLabel3;
	private RadLabel radLabel4;
	private RadLabel radLabel5;
	private RadLabel radLabel6;
	private RadLabel statusLabel;
	private RadButton radButton11;
	private FlowLayoutPanel flowLayoutPanel1;
	private FlowLayoutPanel recordActionsPanel;
	private FlowLayoutPanel flowLayoutPanel2;
	private FlowLayoutPanel flowLayoutPanel3;
	private FlowLayoutPanel linksPanel;
	private LinkLabel linkLabel1;
	private LinkLabel linkLabel2;
	private LinkLabel linkLabel3;
	private LinkLabel linkLabel4;
	private Panel panel1;
	private RadButton radButton12;
	private RadButton radButton13;
	private RadButton radButton14;
	private LinkLabel linkLabel5;
	private RadButton radButton15;
	private FlowLayoutPanel helpLinksPanel;
	private LinkLabel linkLabel6;
	private LinkLabel linkLabel7;
	private LinkLabel linkLabel8;
	private RadButton radButton16;
	private RadPanel usagePanel;
	private RadLabel radLabel7;
	private RadLabel radLabel8;
	private RadLabel radLabel9;
	private RadLabel radLabel10;
	private LinkLabel linkLabel9;
	private RadLabel remainingCountLabel;
	private RadLabel usedCountLabel;
	private RadLabel totalCountLabel;
	private RadLabel radLabel11;
	private RadButton reportFileButton;
	private LinkLabel linkLabel10;
	private RadButton radButton17;
	private LinkLabel linkLabel11;
	private LinkLabel linkLabel12;
	private LinkLabel linkLabel13;
	private LinkLabel linkLabel14;
	private LinkLabel linkLabel15;
	private LinkLabel linkLabel16;
	private LinkLabel linkLabel17;
	private LinkLabel linkLabel18;
	private LinkLabel linkLabel19;
	private LinkLabel linkLabel20;
	private RadButton tempFileButton;
	private LinkLabel linkLabel21;
	private RadLabel selectedRecordLabel;
	private RadButton radButton18;

	/// <summary>
	/// Grid data source; ReloadRecords replaces the instance, while EntryForm and the delete branch
	/// change it in place, so BindRecords is needed afterwards.
	/// </summary>
	private DataTable recordsTable = new DataTable();
	/// <summary>
	/// Created by the field initializer, so it already exists when the constructor body calls
	/// CheckLicenseOnline; ReloadRecords replaces it.
	/// </summary>
	private IDataGateway dataGateway = DataAccessFactory.Create();
	/// <summary>
	/// Filled from the license reply by LoadHistoryRows; its columns are defined by the first
	/// history node.
	/// </summary>
	public DataTable historyTable = new DataTable();
	/// <summary>
	/// Shared client for the license request; CheckLicenseOnline attaches the completion handler
	/// before posting.
	/// </summary>
	private WebClient webClient = new WebClient();

	/// <summary>
	/// The license check runs before InitializeComponent and only starts an asynchronous upload, so
	/// construction continues without waiting. LoadButtonDetails must follow InitializeComponent
	/// because it appends to button texts created there.
	/// </summary>
	public MainForm()
		: base()
	{

		if (AppConfig.IsOverrideEnabled) {
			CheckLicenseOnline();
		}

		InitializeComponent();
		LoadButtonDetails();
	}

	private void MainForm_Load(object sender, EventArgs e)
	{

		// The window title is set to the configured remote URL value.
		Text = AppConfig.GetRemoteUrl();

		// This visibility is provisional; RefreshUsageStatus, called below, sets statusLabel again
		// whenever usage is limited or not.
		statusLabel.Visible = AppConfig.IsSupportEnabled;

		releaseLabel.Text = (AppConfig.ReleaseFileName);

		RefreshUsageStatus();

		if (AppConfig.IsTrialBuild) {
			tempFileButton.Visible = false;
		}

		if (AppConfig.IsBetaBuild) {
			reportFileButton.Visible = false;
		}

		// Records are loaded before the splash forms are hidden, so the splash stays up while the
		// table is fetched.
		ReloadRecords();

		StartupSplashForm.HideSplashForms();
	}
	private void MainForm_Shown(object sender, EventArgs e)
	{
	}

	/// <summary>
	/// Recreates the data gateway, fetches a fresh record table and rebinds the grid; used after
	/// migration and after a restore the user confirms.
	/// </summary>
	public void ReloadRecords()
	{

		dataGateway = DataAccessFactory.Create();

		recordsTable = SqlEscaper.GetRecordTable();

		BindRecords();
	}

	/// <summary>
	/// Rebinds the grid to recordsTable and resets hover state.
	/// </summary>
	private void BindRecords()
	{

		cellHovered = false;
		// Clearing the source first forces the grid to rebuild even when recordsTable is the same
		// instance that a dialog just edited.
		recordsGrid.DataSource = null;
		recordsGrid.DataSource = recordsTable;

		recordsGrid.MasterTemplate.Refresh();

		// Record actions are usable only with at least one row; an empty table disables the whole
		// panel.
		recordActionsPanel.Enabled = recordsTable.Rows.Count > 0;
	}
	/// <summary>
	/// Called for each cell element as the grid paints it; the grid reuses elements, so every
	/// handler is removed before it is added, which keeps exactly one subscription per element.
	/// </summary>
	private void RecordsGrid_CellFormatting(object sender, CellFormattingEventArgs e)
	{

		e.CellElement.MouseEnter -= CellElement_MouseEnter;
		e.CellElement.MouseEnter += CellElement_MouseEnter;

		if (boldFont == null) {
			boldFont = new Font(e.CellElement.RowElement.Font.FontFamily, e.CellElement.RowElement.Font.Size,
				FontStyle.Bold);
		}

		e.CellElement.TableElement.BackColor = Color.Transparent;
		e.CellElement.TableElement.ForeColor = Color.FromArgb(21, 66, 139);

		e.CellElement.Font = boldFont;

		e.CellElement.DrawBorder = false;

		// Column 0 and a grid with no images get only the common styling; from column 1 on, every
		// cell is cast to a command cell, so those columns must be command columns.
		if (e.ColumnIndex < 1 || gridImages.Images.Count <= 0) {
			return;
		}

		var button = ((GridCommandCellElement)e.CellElement).CommandButton;

		button.DisplayStyle = DisplayStyle.Image;
		button.ImageAlignment = ContentAlignment.MiddleCenter;

		button.BorderElement.Visibility = ElementVisibility.Hidden;

		// Before any hover, command buttons are collapsed and get cursor handlers; once a cell has
		// been entered, visibility is left to CellElement_MouseEnter.
		if (!cellHovered) {

			button.MouseEnter -= CommandButton_MouseEnter;
			button.MouseLeave -= CommandButton_MouseLeave;
			button.MouseEnter += CommandButton_MouseEnter;
			button.MouseLeave += CommandButton_MouseLeave;

			button.Visibility = ElementVisibility.Collapsed;

		}

		// Buttons in this column are hidden and tagged with a marker that CellElement_MouseEnter
		// checks so the button is never shown.
		if (e.Column.Name == StringResolver.ResolveString(-1195675682)) {

			button.Visibility = ElementVisibility.Hidden;
			button.Tag = StringResolver.ResolveString(-1195820190);

		} else if (e.Column.Name == StringResolver.ResolveString(-1195675729)) {

			// The three visible command columns take images 1, 2 and 3 of the image list and their
			// tooltips from resolved text.
			button.Image = gridImages.Images[1];
			button.ToolTipText = StringResolver.ResolveString(-1195675729);

		} else if (e.Column.Name == StringResolver.ResolveString(-1195810852)) {
			button.Image = gridImages.Images[2];
			button.ToolTipText = StringResolver.ResolveString(-1195810852);

		} else if (e.Column.Name == StringResolver.ResolveString(-1195820201)) {
			button.Image = gridImages.Images[3];
			button.ToolTipText = StringResolver.ResolveString(-1195820220);
		}
	}
	/// <summary>
	/// Works per row: entering a cell in a different row than hoveredCell shows the buttons in
	/// cells 1 to 4 of the new row and collapses those of the old row. Moving within the same row
	/// changes nothing. Example: pointer goes from row A to row B, B's buttons appear, A's collapse
	/// and hoveredCell becomes B's cell.
	/// </summary>
	private void CellElement_MouseEnter(object sender, EventArgs e)
	{

		cellHovered = true;

		GridVirtualizedCellElement cell = ((GridVirtualizedCellElement)sender);

		if (hoveredCell == null || ((GridCellElement)cell).RowElement != ((GridCellElement)hoveredCell).RowElement) {

			// Only row elements with more than three child cells are touched; the first child of
			// each cell is its command button.
			if (((GridCellElement)cell).Parent != null && ((GridCellElement)cell).Parent.Children.Count > 3) {

				((GridCellElement)cell).Parent.Children[4].Children[0].Visibility = ElementVisibility.Visible;
				((GridCellElement)cell).Parent.Children[3].Children[0].Visibility = ElementVisibility.Visible;
				((GridCellElement)cell).Parent.Children[2].Children[0].Visibility = ElementVisibility.Visible;

				// The cell at index 1 holds the marked column, so its button stays hidden while
				// the other three are shown.
				if (ValueConverter.ToText(((GridCellElement)cell).Parent.Children[1].Children[0].Tag) !=
					StringResolver.ResolveString(-1195820190)) {
					((GridCellElement)cell).Parent.Children[1].Children[0].Visibility =
						ElementVisibility.Visible;
				}
			}

			// The previous row's buttons, including the marked one, are collapsed so only one row
			// shows buttons at a time.
			if (hoveredCell != null && ((GridCellElement)hoveredCell).Parent != null && ((GridCellElement)hoveredCell).Parent.Children.Count >
				3) {

				((GridCellElement)hoveredCell).Parent.Children[4].Children[0].Visibility = ElementVisibility.Collapsed;
				((GridCellElement)hoveredCell).Parent.Children[3].Children[0].Visibility = ElementVisibility.Collapsed;
				((GridCellElement)hoveredCell).Parent.Children[2].Children[0].Visibility = ElementVisibility.Collapsed;
				((GridCellElement)hoveredCell).Parent.Children[1].Children[0].Visibility = ElementVisibility.Collapsed;
			}

			hoveredCell = cell;

		}
	}

	/// <summary>
	/// Reads owner code, folder name and directory from the clicked row and stores the directory as
	/// the export directory before acting on the column, so the delete branch works on this row's
	/// folder.
	/// </summary>
	private void RecordsGrid_CommandCellClick(object sender, EventArgs e)
	{

		if (recordsGrid.CurrentRow is GridViewDataRowInfo) {

			DataRowView row = recordsGrid.CurrentRow.DataBoundItem as DataRowView;

			string ownerCode = ValueConverter.ToText(row[StringResolver.ResolveString(-1195729184)]);
			string folderName =
				ValueConverter.ToText(row[StringResolver.ResolveString(-1195683374)]);
			AppConfig.SetExportDirectory(ValueConverter.ToText(row[StringResolver.ResolveString(-1195750708)]));

			// The marked column has a hidden button, so a click there does nothing.
			if (recordsGrid.CurrentColumn.Name == StringResolver.ResolveString(-1195675682)) {
				return;

			} else if (recordsGrid.CurrentColumn.Name == StringResolver.ResolveString(-1195675729)) {

				// The wait cursor covers only the construction of EntryForm, not the time the
				// dialog is open.
				Cursor = Cursors.WaitCursor;
				EntryForm entryForm = new EntryForm();
				Cursor = Cursors.Default;
				// Opens the entry form in an edit mode for this owner code over the shared table,
				// then rebinds so edits made in the modal dialog appear.
				entryForm.SetMode(StringResolver.ResolveString(-1195687104));
				entryForm.SetUserName(ownerCode);
				entryForm.SetEntryTable(recordsTable);
				entryForm.ShowDialog();
				BindRecords();

				return;
			} else if (recordsGrid.CurrentColumn.Name == StringResolver.ResolveString(-1195810852)) {

				// A row with child rows cannot be deleted; the user is warned and nothing changes.
				if (recordsGrid.CurrentRow.ChildRows.Count > 0) {
					Dialogs.ShowWarning(StringResolver.ResolveString(-1195820252));
					return;
				}

				if (Dialogs.AskYesNoInfo(StringResolver.ResolveString(-1195820056)) == DialogResult.Yes) {
					try {
						// Deletes the parent of the stored path recursively, e.g.
						// "C:\Data\Rec1\Files" removes "C:\Data\Rec1" and all below it. If the
						// delete throws, the row is kept because the removal is never reached.
						Directory.Delete(Path.GetDirectoryName(AppConfig.GetExportDirectory()), true);
						recordsTable.Rows.Remove(((DataRowView)recordsGrid.CurrentRow.DataBoundItem).Row);
						recordActionsPanel.Enabled = recordsTable.Rows.Count > 0;
						// When removing the row leaves no current row, the export directory is
						// cleared so later handlers do not point at the deleted folder.
						if (recordsGrid.CurrentRow == null) {
							AppConfig.SetExportDirectory(string.Empty);
						}
					} catch (Exception ex) {
						Dialogs.ShowException(ex);
					}
				}

			} else if (recordsGrid.CurrentColumn.Name == StringResolver.ResolveString(-1195820201) && recordsGrid.Rows.Count > 0) {

				// The open column opens the record only while the grid has rows.
				OpenRecord(ownerCode, folderName);

			}

		}
	}
	/// <summary>
	/// Double-clicking a row opens it like the open command, after storing its directory as the
	/// export directory.
	/// </summary>
	private void RecordsGrid_CellDoubleClick(object sender, GridViewCellEventArgs e)
	{

		if (recordsGrid.CurrentRow != null) {

			DataRowView row = recordsGrid.CurrentRow.DataBoundItem as DataRowView;
			AppConfig.SetExportDirectory(ValueConverter.ToText(row[StringResolver.ResolveString(-1195750708)]));

			OpenRecord(ValueConverter.ToText(row[StringResolver.ResolveString(-1195729184)]), ValueConverter.ToText(row[StringResolver.ResolveString(-1195683374)]));
		}
	}
	private void CommandButton_MouseEnter(object sender, EventArgs e)
	{
		// Hand cursor while over a command button; CommandButton_MouseLeave restores the default.
		recordsGrid.Cursor = Cursors.Hand;
	}
	private void CommandButton_MouseLeave(object sender, EventArgs e)
	{
		recordsGrid.Cursor = Cursors.Default;
	}

	/// <summary>
	/// Refuses to open when the auto-start flag is set, which ApplyLicenseResponse can turn on.
	/// Otherwise it either shows ComparisonDialog or opens the record browser.
	/// </summary>
	private void OpenRecord(string ownerCode, string folderName)
	{

		if (AppConfig.IsAutoStartEnabled()) {
			Dialogs.ShowError(StringResolver.ResolveString(-1195820944));
			return;
		}
		// Comparison dialog shows only when history exists, SkipHistory is off, MaxDays is above 0
		// and no row overlapped. Example: MaxDays 12 and HasOverlap false gives the dialog; one
		// overlapping row lets the browser open.
		if (historyTable.Rows.Count > 0 && !SkipHistory && MaxDays > 0 && !HasOverlap) {
			var dialog = new ComparisonDialog(this);
			dialog.MaxDays = MaxDays;
			dialog.HistoryTable = historyTable;
			dialog.ShowDialog(this);
			return;
		}

		// The browser opens modeless and owned by this form, and the actions group is disabled
		// after it opens; SetActionsEnabled(true) turns it back on.
		Cursor = Cursors.WaitCursor;
		RecordBrowserForm browser = new RecordBrowserForm();
		Cursor = Cursors.Default;
		browser.SetOwnerCode(ownerCode);
		browser.SetFolderName(folderName);
		browser.Text = folderName + StringResolver.ResolveString(-1195820976);
		browser.Show(this);
		SetActionsEnabled(false);
	}

	/// <summary>
	/// Builds a request from the build suffix, a pending message, a machine string and a location,
	/// encrypts it through the registration COM object and posts it asynchronously;
	/// LicenseCheck_UploadCompleted handles the reply. Every exception is swallowed, so a failure
	/// leaves the application running without license data.
	/// </summary>
	public void CheckLicenseOnline()
	{
		try {
			webClient.UploadStringCompleted += LicenseCheck_UploadCompleted;
			PrjEvnolixIXBRLRegDLL.ClsEvnolixRegClass registration = new PrjEvnolixIXBRLRegDLL.ClsEvnolixRegClass();
			string location = string.Empty;
			DataAccessFactory.Create();
			string key = StringResolver.ResolveString(-1195821004);

			// By default the location is a count read from the data gateway under a resolved key,
			// e.g. 7 gives "7".
			int count = ValueConverter.ToInteger(dataGateway.GetValue(key));
			location = count.ToString();

			// Joins the pending message, machine name and domain name with the same resolved
			// separator.
			string machine = AppConfig.PendingMessage + StringResolver.ResolveString(-1195674890) +
				ValueConverter.ToText(Environment.MachineName) + StringResolver.ResolveString(-1195674890) +
				ValueConverter.ToText(Environment.UserDomainName);

			// For an unlicensed install whose data directory is on a network path, the location
			// becomes a prefix plus the export directory instead of the count.
			if (AppConfig.DetermineLicenseMode() == AppConfig.LicenseMode.Unlicensed && AppConfig.IsNetworkPath(AppConfig.GetDataDirectory())) {
				location = StringResolver.ResolveString(-1195821027) + AppConfig.GetExportDirectory();
			}

			string request = StringResolver.ResolveString(-1195821048) + AppConfig.GetBuildSuffix() + StringResolver.ResolveString(-1195681123) + AppConfig.PendingMessage + StringResolver.ResolveString(-1195820857) + machine + StringResolver.ResolveString(-1195820890) + location;

			string cipherKey = "ENCRYPTION_KEY_PLACEHOLDER";

			// A null method makes WebClient use POST; the result arrives later on
			// UploadStringCompleted.
			webClient.UploadStringAsync(new Uri(StringResolver.ResolveString(-1195820906)), null, ValueConverter.ToText(registration.NetDataEncrypt1(
						ref request, ref cipherKey)), StringResolver.ResolveString(-1195820718));
		} catch {
		}
	}

	/// <summary>
	/// e.Result throws when the request failed or was cancelled; that exception, like any other
	/// here, is swallowed and nothing is applied.
	/// </summary>
	private void LicenseCheck_UploadCompleted(object sender, UploadStringCompletedEventArgs e)
	{

		try {

			string response = e.Result;

			string cipherKey = "ENCRYPTION_KEY_PLACEHOLDER";

			PrjEvnolixIXBRLRegDLL.ClsEvnolixRegClass registration = new PrjEvnolixIXBRLRegDLL.ClsEvnolixRegClass();

			// Keeps only the text before the first end marker; if the marker is missing, IndexOf
			// returns -1, Substring throws and the reply is ignored.
			response = response.Substring(0, response.IndexOf(StringResolver.ResolveString(-1195820734))).Trim();
			response = ValueConverter.ToText(registration.NetDataDecrypt1(ref response, ref cipherKey));
			// The COM object is released right after decrypting instead of waiting for garbage
			// collection.
			Marshal.ReleaseComObject(registration);

			ApplyLicenseResponse(response);
		} catch {
		}
	}
	/// <summary>
	/// Ignores replies that lack a required marker. Otherwise it parses the reply as XML and
	/// applies three element groups: history rows, the auto-start flag and the license mode.
	/// </summary>
	private void ApplyLicenseResponse(string response)
	{

		if (!response.Contains(StringResolver.ResolveString(-1195820739))) {
			return;
		}

		try {

			XmlDocument document = new XmlDocument();
			// A null resolver stops the parser from fetching external DTDs or entities referenced
			// by the reply.
			document.XmlResolver = null;
			document.InnerXml = response;

			XmlNodeList nodes = document.GetElementsByTagName(StringResolver.ResolveString(-1195820754));
			LoadHistoryRows(nodes);

			nodes = document.GetElementsByTagName(StringResolver.ResolveString(-1195820793));
			if (nodes != null && nodes.Count > 0) {

				// Only the first matching element counts; its lowercased text containing the token
				// turns auto-start on, and any other text turns it off.
				if (ValueConverter.ToText(nodes[0].InnerText).ToLower().Contains(StringResolver.ResolveString(-1195820789))) {
					AppConfig.SetAutoStartEnabled(true);
				} else {
					AppConfig.SetAutoStartEnabled(false);
				}
			}

			nodes = document.GetElementsByTagName(StringResolver.ResolveString(-1195758273));
			if (nodes != null && nodes.Count > 0) {
				// The same token sets Licensed and a second token sets Unlicensed; text with
				// neither leaves the saved mode unchanged.
				if (ValueConverter.ToText(nodes[0].InnerText).ToLower().Contains(StringResolver.ResolveString(-1195820789))) {
					AppConfig.SaveLicenseMode(AppConfig.LicenseMode.Licensed);
				} else if (ValueConverter.ToText(nodes[0].InnerText).ToLower().Contains(StringResolver.ResolveString(-1195740168))) {
					AppConfig.SaveLicenseMode(AppConfig.LicenseMode.Unlicensed);
				}
			}

		} catch {
		}
	}
	/// <summary>
	/// Each node's first child holds pipe-separated "name=value" pairs. The first node defines the
	/// columns in order, and two integer day-count columns are added after them; later nodes are
	/// matched by position, so their pairs must come in the same order. Example: "A=1|B=2" gives
	/// columns A and B plus the two counts, filled with "1" and "2".
	/// </summary>
	public void LoadHistoryRows(XmlNodeList nodes)
	{
		try {

			string[] fields = null;
			int fieldIndex = 0;
			DataRow row = null;
			int columnIndex = 0;

			for (int nodeIndex = 0; nodeIndex <= nodes.Count - 1; nodeIndex++) {

				fields = nodes[nodeIndex].ChildNodes[0].InnerText.Split('|');

				if (nodeIndex == 0) {
					for (fieldIndex = 0; fieldIndex <= fields.Length - 1; fieldIndex++) {
						historyTable.Columns.Add(fields[fieldIndex].Split('=')[0].Trim());
					}

					// The computed columns come after all parsed ones, so by the time the loop
					// reaches them the date values they read are already in the row.
					historyTable.Columns.Add(StringResolver.ResolveString(-1195698107), typeof(int));
					historyTable.Columns.Add(StringResolver.ResolveString(-1195697956), typeof(int));
				}

				row = historyTable.NewRow();

				for (columnIndex = 0; columnIndex <= historyTable.Columns.Count - 1; columnIndex++) {

					if (historyTable.Columns[columnIndex].ColumnName == StringResolver.ResolveString(-1195698107)) {
						// Whole days between the reference date and another date; TimeSpan.Days
						// drops the remainder, so 10 days and 3 hours gives 10.
						row[columnIndex] = ValueConverter.ToDateTime(row[StringResolver.ResolveString(-1195820547)]).Subtract(ValueConverter.ToDateTime(row[StringResolver.ResolveString(-1195697209)])).Days;

					} else if (historyTable.Columns[columnIndex].ColumnName == StringResolver.ResolveString(-1195697956)) {
						row[columnIndex] = ValueConverter.ToDateTime(row[StringResolver.ResolveString(-1195820547)]).Subtract(ValueConverter.ToDateTime(row[StringResolver.ResolveString(-1195698152)])).Days;
						// MaxDays keeps the largest second count across all rows; OpenRecord shows
						// the comparison dialog only when it is above 0.
						if (MaxDays < ValueConverter.ToInteger(row[columnIndex])) {
							MaxDays = ValueConverter.ToInteger(row[columnIndex]);
						}
					} else {
						row[columnIndex] = fields[columnIndex].Split('=')[1].Trim();
					}

				}

				historyTable.Rows.Add(row);

				// A row overlaps when both bounds are present and lower bound <= reference date <=
				// upper bound; one such row sets HasOverlap for good.
				if (!ValueConverter.IsBlank(row[StringResolver.ResolveString(-1195820563)]) && !ValueConverter.IsBlank(row[StringResolver.ResolveString(-1195820581)])) {
					if (ValueConverter.ToDateTime(row[StringResolver.ResolveString(-1195820563)]) <= ValueConverter.ToDateTime(row[StringResolver.ResolveString(-1195820547)]) && ValueConverter.ToDateTime(
						row[StringResolver.ResolveString(-1195820581)]) >= ValueConverter.ToDateTime(row[StringResolver.ResolveString(-1195820547)])) {
						HasOverlap = true;
					}
				}
			}

		} catch {
		}
	}

	public void SetActionsEnabled(bool enabled)
	{
		actionsGroupBox.Enabled = enabled;
		return;
	}

	/// <summary>
	/// Needs a selected row; it stores that row's directory as the export directory before the page
	/// dialog opens, and titles the dialog from another column plus a resolved suffix.
	/// </summary>
	private void SelectPagesButton_Click(object sender, EventArgs e)
	{

		if (recordsGrid.CurrentRow == null) {
			Dialogs.ShowWarning(StringResolver.ResolveString(-1195820617));
			return;
		}

		DataRowView row = (DataRowView)(recordsGrid.CurrentRow.DataBoundItem);

		AppConfig.SetExportDirectory(row[StringResolver.ResolveString(-1195750708)].ToString());

		PageSelectDialog dialog = new PageSelectDialog();
		dialog.Text = ValueConverter.ToText(row[StringResolver.ResolveString(-1195689688)]) + StringResolver.ResolveString(-1195820646);
		dialog.ShowDialog();
	}
	/// <summary>
	/// Same flow as SelectPagesButton_Click, but it opens the page manager form.
	/// </summary>
	private void ManagePagesButton_Click(object sender, EventArgs e)
	{

		if (recordsGrid.CurrentRow == null) {
			Dialogs.ShowWarning(StringResolver.ResolveString(-1195820617));
			return;
		}

		DataRowView row = (DataRowView)(recordsGrid.CurrentRow.DataBoundItem);
		AppConfig.SetExportDirectory(row[StringResolver.ResolveString(-1195750708)].ToString());

		PageManagerForm form = new PageManagerForm();
		form.Text = ValueConverter.ToText(row[StringResolver.ResolveString(-1195689688)]) + StringResolver.ResolveString(-1195819393);
		form.ShowDialog();
	}

	private void SelectionButton_Click(object sender, EventArgs e)
	{
		SelectionDialog dialog = new SelectionDialog();
		dialog.ShowDialog();
	}
	private void LaunchButton_Click(object sender, EventArgs e)
	{
		LaunchDialog dialog = new LaunchDialog();
		// Opened modeless and owned by this form.
		dialog.Show(this);
	}

	/// <summary>
	/// When support is enabled only one record is allowed, so with one or more rows the user is
	/// warned and no form opens.
	/// </summary>
	private void NewEntryButton_Click(object sender, EventArgs e)
	{

		if (AppConfig.IsSupportEnabled && recordsGrid.Rows.Count >= 1) {
			Dialogs.ShowWarning(StringResolver.ResolveString(-1195819410));
			return;
		}

		Cursor = Cursors.WaitCursor;
		EntryForm entryForm = new EntryForm();
		Cursor = Cursors.Default;
		// Opens the entry form in a create mode over the shared table, then rebinds to show the
		// added row.
		entryForm.SetMode(StringResolver.ResolveString(-1195819482));
		entryForm.SetEntryTable(recordsTable);
		entryForm.ShowDialog();
		BindRecords();
	}

	/// <summary>
	/// After confirmation, migrates directories that match the table's records; on success the
	/// table is reloaded from its source, otherwise it stays as it is.
	/// </summary>
	private void MigrateButton_Click(object sender, EventArgs e)
	{

		if (Dialogs.AskYesNo(StringResolver.ResolveString(-1195819500)) != DialogResult.Yes) {
			return;
		}

		Cursor = Cursors.WaitCursor;
		Bootstrapper bootstrapper = new Bootstrapper();
		bool migrated = bootstrapper.MigrateMatchingDirectories(recordsTable);
		Cursor = Cursors.Default;

		if (migrated) {
			Dialogs.ShowInfo(StringResolver.ResolveString(-1195819390));
			ReloadRecords();

		} else {
			Dialogs.ShowInfo(StringResolver.ResolveString(-1195819195));
		}
	}
	private void InfoButton_Click(object sender, EventArgs e)
	{

		InfoDialog dialog = new InfoDialog();
		dialog.Show();
	}

	private void EmailLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
		try {
			// A resolved prefix plus the link text is handed to the shell; failures are ignored.
			Process.Start(StringResolver.ResolveString(-1195819230) + emailLink.Text);
		} catch {
		}
	}
	private void WebsiteLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
		try {
			Process.Start(websiteLink.Text);
		} catch {
		}
	}

	private void AboutButton_Click(object sender, EventArgs e)
	{
		AboutForm form = new AboutForm();
		form.ShowDialog();
	}

	/// <summary>
	/// Starts the same helper executable from the startup folder three times, each with a different
	/// file argument and the update URL. None of the processes is awaited, so they run at once; an
	/// exception stops the remaining launches and is shown to the user.
	/// </summary>
	private void UpdateButton_Click(object sender, EventArgs e)
	{
		try {
			ProcessStartInfo startInfo = new ProcessStartInfo();
			startInfo.FileName = Application.StartupPath + StringResolver.ResolveString(-1195697535);
			startInfo.Arguments = StringResolver.ResolveString(-1195697283) + AppConfig.ReleaseFileName + StringResolver.ResolveString(-1195697311) + AppConfig.GetUpdateUrl();
			Process.Start(startInfo);

			startInfo = new ProcessStartInfo();
			startInfo.FileName = Application.StartupPath + StringResolver.ResolveString(-1195697535);
			startInfo.Arguments = StringResolver.ResolveString(-1195697283) + AppConfig.ReadSettingsFile() + StringResolver.ResolveString(-1195697324) + AppConfig.GetUpdateUrl();
			Process.Start(startInfo);

			startInfo = new ProcessStartInfo();
			startInfo.FileName = Application.StartupPath + StringResolver.ResolveString(-1195697535);
			startInfo.Arguments = StringResolver.ResolveString(-1195697283) + AppConfig.ReadProfileFile() + StringResolver.ResolveString(-1195697320) + AppConfig.GetUpdateUrl();
			Process.Start(startInfo);

		} catch (Exception ex) {
			Dialogs.ShowException(ex);
		}
	}

	private void AccountButton_Click(object sender, EventArgs e)
	{
		AccountForm form = new AccountForm(this);
		form.ShowDialog();
	}

	private void ToggleLinksButton_Click(object sender, EventArgs e)
	{

		// Each click flips the links panel between shown and hidden.
		linksPanel.Visible = !linksPanel.Visible;

	}
	/// <summary>
	/// Shared by several links: each link's Tag holds a file name that is appended to the startup
	/// path and a fixed resolved segment.
	/// </summary>
	private void DocumentLink_Click(object sender, EventArgs e)
	{

		LinkLabel link = (sender as LinkLabel);
		if (link != null) {

			try {
				Process.Start(Application.StartupPath + StringResolver.ResolveString(-1195819248) + ValueConverter.ToText(link.Tag));
			} catch {
			}
		}
	}
	private void ExportFilesButton_Click(object sender, EventArgs e)
	{

		// The wait cursor is reset only after the modal dialog closes, so it covers the whole
		// export session.
		Cursor = Cursors.WaitCursor;
		FileExportForm form = new FileExportForm();
		form.LoadNodes(AppConfig.GetExportDirectory(), string.Empty);
		form.ShowDialog();
		Cursor = Cursors.Default;
	}
	private void BackupButton_Click(object sender, EventArgs e)
	{

		SaveFileDialog dialog = new SaveFileDialog();
		dialog.Title = StringResolver.ResolveString(-1195752045);
		dialog.DefaultExt = StringResolver.ResolveString(-1195750810);
		dialog.Filter = StringResolver.ResolveString(-1195750807);
		// The default name is on the desktop and contains the current time in a resolved format,
		// so repeated backups get different names.
		dialog.FileName = Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + StringResolver.ResolveString(-1195750845) + DateTime.Now.ToString(StringResolver.ResolveString(-1195675018)) + StringResolver.ResolveString(-1195750849);

		if (dialog.ShowDialog() == DialogResult.OK) {
			// Compresses the current export directory, which is the selected row's folder, into
			// the chosen file.
			ZipHelper.CompressFile(AppConfig.GetExportDirectory(), dialog.FileName);
		}
	}
	private void RestoreButton_Click(object sender, EventArgs e)
	{

		OpenFileDialog dialog = new OpenFileDialog();

		dialog.Title = StringResolver.ResolveString(-1195819257);
		dialog.DefaultExt = StringResolver.ResolveString(-1195750810);
		dialog.Filter = StringResolver.ResolveString(-1195819051);
		dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);

		if (dialog.ShowDialog() == DialogResult.OK) {

			Cursor = Cursors.WaitCursor;
			FileExportForm form = new FileExportForm();
			// The chosen archive is loaded with a resolved mode string; records are reloaded only
			// when the dialog returns Yes.
			form.LoadNodes(dialog.FileName, StringResolver.ResolveString(-1195751795));

			if (form.ShowDialog() == DialogResult.Yes) {
				ReloadRecords();
			}

			Cursor = Cursors.Default;
		}
	}

	private void ToolsButton_Click(object sender, EventArgs e)
	{
	}
	private void GuideButton_Click(object sender, EventArgs e)
	{
		GuideForm form = new GuideForm();
		form.Show(this);
	}
	private void ManualButton_Click(object sender, EventArgs e)
	{
		try {
			// Opens a file under the startup folder through the shell and shows any failure to the
			// user.
			Process.Start(Application.StartupPath + StringResolver.ResolveString(-1195819077));
		} catch (Exception
			ex) {
			Dialogs.ShowException(ex);
		}
	}
	private void ToggleHelpLinksButton_Click(object sender, EventArgs e)
	{

		helpLinksPanel.Visible = !helpLinksPanel.Visible;

	}
	private void HelpDocumentLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
		try {
			System.Diagnostics.Process.Start(System.Windows.Forms.Application.StartupPath + StringResolver.ResolveString(-1195819111));
		} catch (Exception ex) {
			Dialogs.ShowException(ex);
		}
	}
	private void OnlineHelpButton_Click(object sender, EventArgs e)
	{
		try {
			Process.Start(StringResolver.ResolveString(-1195819935));
		} catch (Exception
			ex) {
			Dialogs.ShowException(ex);
		}
	}
	private void TutorialLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
		try {
			Process.Start(Application.StartupPath + StringResolver.ResolveString(-1195677783));
		} catch (Exception
			ex) {
			Dialogs.ShowException(ex);
		}
	}

	private void ReleaseNotesLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
		try {
			Process.Start(Application.StartupPath + StringResolver.ResolveString(-1195820016));
		} catch (Exception
			ex) {
			Dialogs.ShowException(ex);
		}
	}
	private void SampleLink1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
		// Opens a sample file under the startup folder through Dialogs.OpenTarget with false as
		// its second argument.
		Dialogs.OpenTarget(Application.StartupPath + StringResolver.ResolveString(-1195819779), false);
	}
	private void WebLink1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
		Dialogs.OpenTarget(StringResolver.ResolveString(-1195819840), false);
	}
	/// <summary>
	/// Opens a resolved web address through the shell; failures are ignored.
	/// </summary>
	private void WebLink2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
		try {
			Process.Start(StringResolver.ResolveString(-1195819658));
		} catch {
		}
	}

	private void SampleLink2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
		Dialogs.OpenTarget(Application.StartupPath + StringResolver.ResolveString(-1195819707), false);
	}
	/// <summary>
	/// Offers a copy of the report file: the suggested name swaps one resolved substring for
	/// another, FilterIndex 2 preselects the second filter (1-based), and the copy overwrites an
	/// existing file and is then opened.
	/// </summary>
	private void SaveReportFileButton_Click(object sender, EventArgs e)
	{

		SaveFileDialog dialog = new SaveFileDialog();

		dialog.Title = StringResolver.ResolveString(-1195819736);
		dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
		dialog.FileName = Path.GetFileName(AppConfig.GetReportFilePath()).Replace(StringResolver.ResolveString(-1195819524),
			StringResolver.ResolveString(-1195682104));
		dialog.Filter = StringResolver.ResolveString(-1195819552);
		dialog.FilterIndex = 2;
		dialog.RestoreDirectory = true;

		if (dialog.ShowDialog() == DialogResult.OK) {
			try {
				File.Copy(AppConfig.GetReportFilePath(), dialog.FileName, true);
				Process.Start(dialog.FileName);
			} catch (Exception ex) {
				Dialogs.ShowException(ex);
			}
		}
	}
	/// <summary>
	/// Same flow as SaveReportFileButton_Click for the temp file.
	/// </summary>
	private void SaveTempFileButton_Click(object sender, EventArgs e)
	{

		SaveFileDialog dialog = new SaveFileDialog();

		dialog.Title = StringResolver.ResolveString(-1195819736);
		dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
		dialog.FileName = Path.GetFileName(AppConfig.GetTempFilePath()).Replace(StringResolver.ResolveString(-1195819524),
			StringResolver.ResolveString(-1195682104));
		dialog.Filter = StringResolver.ResolveString(-1195819552);
		dialog.FilterIndex = 2;
		dialog.RestoreDirectory = true;

		if (dialog.ShowDialog() == DialogResult.OK) {
			try {
				File.Copy(AppConfig.GetTempFilePath(), dialog.FileName, true);
				Process.Start(dialog.FileName);
			} catch (Exception ex) {
				Dialogs.ShowException(ex);
			}
		}
	}
	/// <summary>
	/// Appends details from companion text files to the report and temp button captions; each
	/// file's path is the main file path with one substring replaced. If the first read throws, the
	/// second is skipped and both captions get an empty suffix. Text is appended, so each call adds
	/// another suffix.
	/// </summary>
	private void LoadButtonDetails()
	{
		string reportDetails = string.Empty;
		string tempDetails = string.Empty;

		try {
			reportDetails = File.ReadAllText(AppConfig.GetReportFilePath().Replace(StringResolver.ResolveString(-1195819524), StringResolver.ResolveString(-1195819570)));
			tempDetails = File.ReadAllText(AppConfig.GetTempFilePath().Replace(StringResolver.ResolveString(-1195819524),
				StringResolver.ResolveString(-1195819570)));
		} catch {
		}
		reportFileButton.Text += StringResolver.ResolveString(-1195682301) + reportDetails;

		// Both tooltips show the trial start and end years between resolved fragments and differ
		// only in their final text.
		this.reportFileButton.ButtonElement.ToolTipText = StringResolver.ResolveString(-1195819597) + AppConfig.GetTrialStartDate().Year + StringResolver.ResolveString(-1195674547) +
			AppConfig.GetTrialEndDate().Year + StringResolver.ResolveString(-1195819620);

		tempFileButton.Text += StringResolver.ResolveString(-1195682301) + tempDetails;
		this.tempFileButton.ButtonElement.ToolTipText = StringResolver.ResolveString(-1195819597) + AppConfig.GetTrialStartDate().Year + StringResolver.ResolveString(-1195674547) +
			AppConfig.GetTrialEndDate().Year + StringResolver.ResolveString(-1195826591);
	}
	/// <summary>
	/// With limited usage, the status label always shows; the beta text takes precedence over the
	/// trial text, and both override the default. Remaining is batch size minus retry count, e.g.
	/// 50 and 12 show 38.
	/// </summary>
	public void RefreshUsageStatus()
	{
		if (AppConfig.IsUsageLimited) {
			// The usage panel is shown only in debug mode, even when usage is limited.
			usagePanel.Visible = AppConfig.IsDebugMode;

			statusLabel.Visible = true;
			statusLabel.Text = StringResolver.ResolveString(-1195826639);

			if (AppConfig.IsBetaBuild) {
				statusLabel.Text = StringResolver.ResolveString(-1195826654);
			} else if (AppConfig.IsTrialBuild) {
				statusLabel.Text = StringResolver.ResolveString(-1195826677);
			}

			totalCountLabel.Text = AppConfig.GetBatchSize().ToString();
			usedCountLabel.Text = AppConfig.GetRetryCount().ToString();
			remainingCountLabel.Text = (AppConfig.GetBatchSize() - AppConfig.GetRetryCount()).ToString();

		} else {
			statusLabel.Visible = false;
			usagePanel.Visible = false;
		}
	}
	private void CounterLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
		// Usage labels are refreshed after the counter form closes, since it may change the
		// counts.
		CounterForm form = new CounterForm();
		form.ShowDialog();
		RefreshUsageStatus();
	}
	private void SampleLink3_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
		Dialogs.OpenTarget(Application.StartupPath + StringResolver.ResolveString(-1195826472), false);
	}
	private void SampleLink4_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
		Dialogs.OpenTarget(Application.StartupPath + StringResolver.ResolveString(-1195826497), false);
	}
	private void SampleLink5_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
		Dialogs.OpenTarget(Application.StartupPath + StringResolver.ResolveString(-1195826543), false);
	}
	private void SampleLink6_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
		Dialogs.OpenTarget(Application.StartupPath + StringResolver.ResolveString(-1195826550), false);
	}
	private void SampleLink7_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
		Dialogs.OpenTarget(Application.StartupPath + StringResolver.ResolveString(-1195826327), false);
	}
	private void SampleLink8_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
		Dialogs.OpenTarget(Application.StartupPath + StringResolver.ResolveString(-1195826360), false);
	}
	private void WebLink3_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
		Dialogs.OpenTarget(StringResolver.ResolveString(-1195826389), false);
	}
	private void SampleLink9_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
		Dialogs.OpenTarget(Application.StartupPath + StringResolver.ResolveString(-1195826183), false);
	}

	/// <summary>
	/// Keeps the export directory in step with the selected row and shows that row's folder name.
	/// Nothing is cleared when the current row becomes null.
	/// </summary>
	private void RecordsGrid_CurrentRowChanged(object sender, CurrentRowChangedEventArgs e)
	{

		if (recordsGrid.CurrentRow != null) {
			AppConfig.SetExportDirectory(ValueConverter.ToText(((DataRowView)recordsGrid.CurrentRow.DataBoundItem)[StringResolver.ResolveString(-1195750708)]));
			selectedRecordLabel.Text = ValueConverter.ToText(((DataRowView)recordsGrid.CurrentRow.DataBoundItem)[StringResolver.ResolveString(-1195683374)]);
			selectedRecordLabel.Visible = true;
			// Width is limited to the panel width minus 10 and height to 50, so long names wrap
			// inside the actions panel.
			selectedRecordLabel.MaximumSize = new Size(recordActionsPanel.Width - 10, 50);
		}
	}

	/// <summary>
	/// Same flow as SaveReportFileButton_Click for the export file.
	/// </summary>
	private void SaveExportFileButton_Click(object sender, EventArgs e)
	{

		SaveFileDialog dialog = new SaveFileDialog();

		dialog.Title = StringResolver.ResolveString(-1195819736);
		dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
		dialog.FileName = Path.GetFileName(AppConfig.GetExportFilePath()).Replace(StringResolver.ResolveString(-1195819524),
			StringResolver.ResolveString(-1195682104));
		dialog.Filter = StringResolver.ResolveString(-1195819552);
		dialog.FilterIndex = 2;
		dialog.RestoreDirectory = true;

		if (dialog.ShowDialog() == DialogResult.OK) {
			try {
				File.Copy(AppConfig.GetExportFilePath(), dialog.FileName, true);
				Process.Start(dialog.FileName);
			} catch (Exception ex) {
				Dialogs.ShowException(ex);
			}
		}
	}

	/// <summary>
	/// Disposes the designer component container, then the base form.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null) {
			components.Dispose();
		}
		base.Dispose(disposing);
	}

}
