/*
 * Hosts a spreadsheet control on a form that opens a workbook from the application folder and
 * behaves according to the mode given to the constructor. In Input mode it shows four sheets and
 * fills formula-free cells from values stored under tableCode. On apply it imports the workbook
 * into the main form's data, recalculates the rows the import reports and stores the formula-free
 * cells back. In MetricsDefinition mode ShowItemSheet shows only the sheet for ItemCode, and
 * LoadItemValues lays out one column pair per period label and records each label's position in
 * periodIndexes. ApplyItemValues later reads periodIndexes to relabel rows and add fact copies, so
 * ShowItemSheet must run before apply. Typed numbers are scaled by a unit factor, and closing in
 * that mode only hides the form.
 */
using FarPoint.Win;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.Layouts;
using Telerik.WinControls.Primitives;
using Telerik.WinControls.UI;
public sealed partial class SpreadsheetForm : RadForm
{
	private IContainer components;

	private RadPanel mainPanel;

	private FpSpread spread;

	private SheetView defaultSheet;

	private RadPanel buttonPanel;

	private RadButton applyButton;

	private RadButton closeButton;

	private RadButton zoomButton;

	private ImageList imageList;

	private RadTrackBar zoomTrackBar;

	private RadLabel captionLabel;

	private RadLabel hintLabel;

	/// <summary>
	/// Owner form whose data source, tree nodes and grid this form reads and rewrites; set once in
	/// the constructor.
	/// </summary>
	private MainForm3 mainForm;

	/// <summary>
	/// Sheet chosen by ShowItemSheet; stays null until then, and every item-sheet method
	/// dereferences it.
	/// </summary>
	private SheetView itemSheet;

	/// <summary>
	/// Created when the form is constructed; LoadSavedValues reads stored cells through it and
	/// SaveValues writes them.
	/// </summary>
	private IDataGateway dataGateway = DataAccessFactory.Create();

	/// <summary>
	/// Holds Load only until the constructor replaces it with the caller's mode.
	/// </summary>
	private FormMode mode = FormMode.Load;

	/// <summary>
	/// Key under which Input-mode cell values are queried and inserted.
	/// </summary>
	private string tableCode = string.Empty;

	public string ItemCode = string.Empty;

	public string ReportTitle = string.Empty;

	/// <summary>
	/// An empty value selects the unfiltered branch in every Select built from ItemCode.
	/// </summary>
	public string SubFilter = string.Empty;

	public string Notes = string.Empty;

	/// <summary>
	/// Maps each period label to its zero-based position, and that position picks the column pair
	/// FirstPeriodColumn + 2 * index. For example, index 2 lands in FirstPeriodColumn + 4 and the
	/// next column.
	/// </summary>
	private Dictionary<string, int> periodIndexes = new Dictionary<string, int>();

	/// <summary>
	/// Indexed directly by the track bar's Value, so the bar's range must stay within these 14
	/// entries; index 7 is 100 percent.
	/// </summary>
	private float[] zoomFactors = new float[14]
	{
		0.65f,
		0.71f,
		0.78f,
		0.85f,
		0.9f,
		0.95f,
		0.98f,
		1f,
		1.1f,
		1.2f,
		1.28f,
		1.38f,
		1.55f,
		2.05f
	};

	public SpreadsheetForm(FormMode formMode, MainForm3 placeObject, string tableCode)
	{
		InitializeComponent();
		// Kept hidden until the Load handler has positioned it against the spread.
		zoomButton.Visible = false;
		mode = formMode;
		mainForm = placeObject;
		this.tableCode = tableCode;
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void SpreadsheetForm_Load(object sender, EventArgs e)
	{
		// Setup is skipped entirely in this mode when the spread already holds more than five
		// sheets.
		if (mode == FormMode.MetricsDefinition && spread.Sheets.Count > 5)
		{
			return;
		}
		if (mode == FormMode.Input)
		{
			base.Text = StringResolver.ResolveString(-1195775709) + mainForm.Text;
		}
		else if (mode == FormMode.MetricsDefinition)
		{
			base.Text = StringResolver.ResolveString(-1195775737) + ReportTitle;
		}
		else
		{
			base.Text = StringResolver.ResolveString(-1195650507);
		}
		// Both controls are anchored to the spread's bottom-right corner, with the track bar 20
		// pixels above the button.
		zoomButton.Location = new Point(spread.Left + spread.Width - zoomButton.Width - 3, spread.Top + spread.Height - zoomButton.Height - 3);
		zoomTrackBar.Location = new Point(spread.Left + spread.Width - zoomTrackBar.Width, spread.Top + spread.Height - zoomTrackBar.Height - 23);
		zoomTrackBar.TicksColor = Color.White;
		zoomTrackBar.SliderAreaColor1 = Color.White;
		zoomTrackBar.SliderAreaColor2 = Color.White;
		spread.TabStripInsertTab = false;
		// The workbook comes from a path relative to the executable folder, and every sheet lookup
		// below depends on its sheet names.
		spread.OpenExcel(Application.StartupPath + StringResolver.ResolveString(-1195775491));
		spread.TabStripInsertTab = false;
		if (mode == FormMode.Input)
		{
			SheetView sheetView = spread.Sheets[StringResolver.ResolveString(-1195775546)];
			SheetView sheetView2 = spread.Sheets[StringResolver.ResolveString(-1195775580)];
			SheetView sheetView3 = spread.Sheets[StringResolver.ResolveString(-1195775611)];
			SheetView sheetView4 = spread.Sheets[StringResolver.ResolveString(-1195774363)];
			sheetView.Visible = true;
			sheetView2.Visible = true;
			sheetView3.Visible = true;
			sheetView4.Visible = true;
			// Runs after the workbook is open and its sheets are visible, because FindCell locates
			// target cells by sheet name.
			LoadSavedValues();
		}
		else if (mode == FormMode.MetricsDefinition)
		{
			ShowItemSheet();
		}
		// Applied after OpenExcel so the key setup acts on the loaded sheets.
		SpreadKeyConfigurator.ConfigureSpread(spread);
		zoomButton.Visible = true;
	}

	/// <summary>
	/// In MetricsDefinition mode closing is cancelled and the form is hidden, so the instance, its
	/// itemSheet and periodIndexes survive for the next ShowItemSheet. Other modes close normally.
	/// </summary>
	private void SpreadsheetForm_FormClosing(object sender, FormClosingEventArgs e)
	{
		if (mode == FormMode.MetricsDefinition)
		{
			e.Cancel = true;
			Hide();
		}
	}

	/// <summary>
	/// Input mode imports and saves only after the user confirms; MetricsDefinition mode delegates
	/// to ApplyItemValues. Both paths mark the main form dirty and bring this form back to the
	/// front.
	/// </summary>
	private void ApplyButton_Click(object sender, EventArgs e)
	{
		base.Cursor = Cursors.WaitCursor;
		if (mode == FormMode.Input)
		{
			if (Dialogs.AskYesNoInfo(StringResolver.ResolveString(-1195774396)) == DialogResult.Yes)
			{
				SheetView sheetView = spread.Sheets[StringResolver.ResolveString(-1195774217)];
				SheetView sheetView2 = spread.Sheets[StringResolver.ResolveString(-1195774256)];
				ReportExporter exporter = new ReportExporter();
				List<int> referenceIndexes = new List<int>();
				exporter.Initialize(spread, mainForm.Owner, mainForm.CompanyInfo, mainForm.MasterTable, mainForm.ChildTable, mainForm.CodeList, mainForm.DetailTable, mainForm.DetailTable2, mainForm.Dimensions, mainForm.DataSource);
				// The exporter fills referenceIndexes with the rows it touched, and those rows are
				// recalculated one by one below.
				exporter.ImportWorkbook(null, string.Empty, false, string.Empty, string.Empty, true, StringResolver.ResolveString(-1195774276), StringResolver.ResolveString(-1195774088), string.Empty, referenceIndexes, null);
				for (int i = 0; i < referenceIndexes.Count; i++)
				{
					mainForm.DataSource.Rows.Find(referenceIndexes[i]);
					mainForm.RecalculateRow(referenceIndexes[i], mainForm.DataSource, string.Empty);
				}
				// Only these two sheets are persisted, although four were made visible on load.
				SaveValues(new SheetView[2]
				{
					sheetView,
					sheetView2
				});
				mainForm.RecreateGrid();
			}
		}
		else if (mode == FormMode.MetricsDefinition)
		{
			ApplyItemValues();
		}
		mainForm.IsDirty2 = true;
		BringToFront();
		Focus();
		Activate();
		base.Cursor = Cursors.Default;
	}

	private void CloseButton_Click(object sender, EventArgs e)
	{
		Close();
	}

	/// <summary>
	/// Hides every sheet, then finds the owner's element row for ItemCode and shows the sheet whose
	/// name MakeSheetName derives from it. A matching element row and sheet must exist, or the
	/// indexing below fails. Columns up to the description column are frozen and rows are trimmed
	/// after the last data row. The header description cell is unlocked and made a hyperlink before
	/// the values are loaded.
	/// </summary>
	public void ShowItemSheet()
	{
		base.Text = StringResolver.ResolveString(-1195775737) + ReportTitle;
		for (int i = 0; i < spread.Sheets.Count; i++)
		{
			spread.Sheets[i].Visible = false;
		}
		DataRow dataRow = FindFirstRow(mainForm.Owner.GetElementTable(), StringResolver.ResolveString(-1195684483) + ItemCode + StringResolver.ResolveString(-1195674986));
		itemSheet = spread.Sheets.Find(MakeSheetName(ValueConverter.ToText(dataRow[StringResolver.ResolveString(-1195682961)])));
		itemSheet.FrozenColumnCount = ReportExporter.DescriptionColumn + 1;
		itemSheet.RowCount = itemSheet.GetLastNonEmptyRow(NonEmptyItemFlag.Data) + 1;
		itemSheet.Visible = true;
		itemSheet.Cells[ReportExporter.FirstDataRow, ReportExporter.DescriptionColumn].Locked = false;
		HyperLinkCellType hyperLinkCellType = new HyperLinkCellType();
		hyperLinkCellType.Text = StringResolver.ResolveString(-1195773992);
		itemSheet.Cells[ReportExporter.FirstDataRow, ReportExporter.DescriptionColumn].CellType = hyperLinkCellType;
		LoadItemValues();
	}

	/// <summary>
	/// Removes two substrings and trims, then keeps names of at most 31 characters, the Excel
	/// sheet-name limit. A longer name becomes its first 24 characters, a separator and its last 3.
	/// For a 40-character name that is characters 0 to 23, the separator, then characters 37 to 39.
	/// </summary>
	public string MakeSheetName(string name)
	{
		name = name.Replace(StringResolver.ResolveString(-1195729038), string.Empty).Replace(StringResolver.ResolveString(-1195702308), string.Empty).Trim();
		string result = string.Empty;
		if (name.Length <= 31)
		{
			result = name;
		}
		else
		{
			result = name.Substring(0, 24) + StringResolver.ResolveString(-1195686728) + name.Substring(name.Length - 3);
		}
		return result;
	}

	/// <summary>
	/// Runs in two passes over the item rows, starting two rows below FirstDataRow and stopping at
	/// the first empty description. The first pass blanks every period cell and hides columns past
	/// SecondPeriodColumn, leaving one pair visible. The second pass fills each row's cells from
	/// matching data-source rows.
	/// </summary>
	private void LoadItemValues()
	{
		SheetView sheetView = itemSheet;
		int num = ReportExporter.FirstDataRow + 1;
		for (int i = num + 1; i < sheetView.RowCount; i++)
		{
			if (ValueConverter.IsEmpty(sheetView.Cells[i, ReportExporter.DescriptionColumn].Value))
			{
				break;
			}
			for (int j = ReportExporter.FirstPeriodColumn; j < sheetView.ColumnCount; j++)
			{
				if (j > ReportExporter.SecondPeriodColumn)
				{
					sheetView.Columns[j].Visible = false;
				}
				sheetView.Cells[i, j].Value = null;
			}
		}
		periodIndexes = new Dictionary<string, int>();
		// Works on a clone holding only this item's rows, so sorting its view leaves the main data
		// source untouched.
		DataTable dataTable = mainForm.DataSource.Clone();
		dataTable.BeginLoadData();
		if (SubFilter == string.Empty)
		{
			mainForm.DataSource.Select(StringResolver.ResolveString(-1195689197) + ItemCode + StringResolver.ResolveString(-1195674986)).CopyToDataTable(dataTable, LoadOption.OverwriteChanges);
		}
		else
		{
			mainForm.DataSource.Select(StringResolver.ResolveString(-1195689197) + SqlEscaper.Escape(ItemCode) + StringResolver.ResolveString(-1195774022) + SqlEscaper.Escape(SubFilter) + StringResolver.ResolveString(-1195688992)).CopyToDataTable(dataTable, LoadOption.OverwriteChanges);
		}
		dataTable.EndLoadData();
		dataTable.DefaultView.Sort = StringResolver.ResolveString(-1195774055);
		// Duplicate labels collapse into one key. For example, labels A, B, A, C give the keys A,
		// B and C.
		for (int k = 0; k < dataTable.DefaultView.Count; k++)
		{
			periodIndexes[mainForm.ExtractNodeLabel(ValueConverter.ToText(dataTable.DefaultView[k][StringResolver.ResolveString(-1195702661)]), ItemCode)] = 0;
		}
		List<string> list = new List<string>();
		foreach (string key in periodIndexes.Keys)
		{
			list.Add(key);
		}
		// Positions follow the order the dictionary enumerates its keys. Each label after the
		// first reveals one more column pair, so A, B, C get 0, 1 and 2 and two extra pairs.
		for (int l = 0; l < list.Count; l++)
		{
			periodIndexes[list[l]] = l;
			if (l > 0)
			{
				ShowNextPeriodColumns();
			}
		}
		DataTable source = mainForm.DataSource;
		string currentKey = mainForm.CurrentKey;
		string currentCode = mainForm.CurrentCode;
		for (int m = num + 1; m < sheetView.RowCount; m++)
		{
			if (ValueConverter.IsEmpty(sheetView.Cells[m, ReportExporter.DescriptionColumn].Value))
			{
				// An empty description ends the whole method, not just this pass.
				return;
			}
			string code = ValueConverter.ToText(sheetView.Cells[m, ReportExporter.CodeColumn].Value);
			string name = ValueConverter.ToText(sheetView.Cells[m, ReportExporter.NameColumn].Value);
			string text = ValueConverter.ToText(sheetView.Cells[m, ReportExporter.TypeColumn].Value);
			string text2 = ValueConverter.ToText(sheetView.Cells[m, ReportExporter.ValueColumn].Value);
			string text3 = ValueConverter.ToText(sheetView.Cells[m, ReportExporter.FormatColumn].Value);
			// Rows whose code or first period cell holds either marker are hidden and left
			// unfilled.
			if (code == StringResolver.ResolveString(-1195772402) || ValueConverter.ToText(sheetView.Cells[m, ReportExporter.FirstPeriodColumn].Value) == StringResolver.ResolveString(-1195770568))
			{
				sheetView.Rows[m].Visible = false;
				continue;
			}
			DataRow[] array = new DataRow[0];
			array = ((!(SubFilter == string.Empty)) ? source.Select(StringResolver.ResolveString(-1195675039) + SqlEscaper.Escape(code) + StringResolver.ResolveString(-1195674350) + SqlEscaper.Escape(text) + StringResolver.ResolveString(-1195689350) + SqlEscaper.Escape(name) + StringResolver.ResolveString(-1195689390) + SqlEscaper.Escape(text2) + StringResolver.ResolveString(-1195774022) + SqlEscaper.Escape(SubFilter) + StringResolver.ResolveString(-1195688992)) : source.Select(StringResolver.ResolveString(-1195675039) + SqlEscaper.Escape(code) + StringResolver.ResolveString(-1195674350) + SqlEscaper.Escape(text) + StringResolver.ResolveString(-1195689350) + SqlEscaper.Escape(name) + StringResolver.ResolveString(-1195689390) + SqlEscaper.Escape(text2) + StringResolver.ResolveString(-1195684526)));
			DataRow[] array2 = array;
			foreach (DataRow dataRow in array2)
			{
				// Data rows with either flag set are skipped.
				if (!ValueConverter.ToBoolean(dataRow[StringResolver.ResolveString(-1195675212)]) && !ValueConverter.ToBoolean(dataRow[StringResolver.ResolveString(-1195675227)]))
				{
					// The left cell of a pair takes the value for currentKey and the right cell
					// takes the value for currentCode, each only when its columns exist and its
					// flag is set.
					int num2 = ReportExporter.FirstPeriodColumn + 2 * periodIndexes[mainForm.ExtractNodeLabel(ValueConverter.ToText(dataRow[StringResolver.ResolveString(-1195702661)]), ItemCode)];
					if (source.Columns.Contains(StringResolver.ResolveString(-1195702538) + currentKey) && ValueConverter.ToBoolean(dataRow[StringResolver.ResolveString(-1195702602) + currentKey]))
					{
						sheetView.Cells[m, num2].Value = GetCellValue(text3, currentKey, dataRow);
					}
					if (currentCode != string.Empty && source.Columns.Contains(StringResolver.ResolveString(-1195702538) + currentCode) && ValueConverter.ToBoolean(dataRow[StringResolver.ResolveString(-1195702602) + currentCode]))
					{
						sheetView.Cells[m, num2 + 1].Value = GetCellValue(text3, currentCode, dataRow);
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns null when the column's flag is false. A format that passes IsNoFlag yields a
	/// DateTime, or null when empty; a numeric format yields a double; anything else returns the
	/// raw field.
	/// </summary>
	private object GetCellValue(string text, string column, DataRow dataRow)
	{
		if (!ValueConverter.ToBoolean(dataRow[StringResolver.ResolveString(-1195702602) + column]))
		{
			return null;
		}
		if (TaxonomyLoader.IsNoFlag(text))
		{
			if (!ValueConverter.IsEmpty(dataRow[StringResolver.ResolveString(-1195702538) + column]))
			{
				return ValueConverter.ToDateTime(dataRow[StringResolver.ResolveString(-1195702538) + column]);
			}
			return null;
		}
		if (TaxonomyLoader.IsNumericType(text))
		{
			return ValueConverter.ToDouble(dataRow[StringResolver.ResolveString(-1195702538) + column]);
		}
		return dataRow[StringResolver.ResolveString(-1195702538) + column];
	}

	/// <summary>
	/// Detaches the grid and clears history, then removes every item node except the first, last to
	/// first, shifting ordinals down by one per removal. It makes the first node current, adds one
	/// fact copy per visible column pair after SecondPeriodColumn and re-imports the sheet. The
	/// sorted view must hold at least one row, because index 0 is read after the loop.
	/// </summary>
	private void SaveItemValues()
	{
		DataTable dataTable = null;
		SheetView sheetView = itemSheet;
		DataTable dataTable2 = mainForm.DataSource.Clone();
		dataTable2.BeginLoadData();
		if (SubFilter == string.Empty)
		{
			mainForm.DataSource.Select(StringResolver.ResolveString(-1195689197) + ItemCode + StringResolver.ResolveString(-1195674986)).CopyToDataTable(dataTable2, LoadOption.OverwriteChanges);
		}
		else
		{
			mainForm.DataSource.Select(StringResolver.ResolveString(-1195689197) + SqlEscaper.Escape(ItemCode) + StringResolver.ResolveString(-1195774022) + SqlEscaper.Escape(SubFilter) + StringResolver.ResolveString(-1195688992)).CopyToDataTable(dataTable2, LoadOption.OverwriteChanges);
		}
		dataTable2.EndLoadData();
		dataTable2.DefaultView.Sort = StringResolver.ResolveString(-1195774055);
		mainForm.ClearHistory();
		mainForm.MainGrid.DataSource = null;
		if (dataTable2.DefaultView.Count > 1)
		{
			for (int num = dataTable2.DefaultView.Count - 1; num >= 1; num--)
			{
				mainForm.CurrentNode = mainForm.FindNode(ValueConverter.ToText(dataTable2.DefaultView[num][StringResolver.ResolveString(-1195702732)]));
				mainForm.ShiftOrdinals(-1);
				mainForm.RemoveNode(mainForm.CurrentNode);
			}
		}
		mainForm.CurrentNode = mainForm.FindNode(ValueConverter.ToText(dataTable2.DefaultView[0][StringResolver.ResolveString(-1195702732)]));
		// Steps two columns at a time and stops at the first hidden column. Each header cell,
		// optionally prefixed by SubFilter, plus ItemCode names the fact copy.
		for (int i = ReportExporter.SecondPeriodColumn + 1; i < sheetView.ColumnCount && sheetView.Columns[i].Visible; i += 2)
		{
			string column = ((SubFilter != string.Empty) ? (SubFilter + StringResolver.ResolveString(-1195682260)) : string.Empty) + ValueConverter.ToText(sheetView.Cells[ReportExporter.FirstDataRow, i].Value) + StringResolver.ResolveString(-1195682236) + ItemCode;
			mainForm.AddFactCopy(column);
		}
		ReportExporter exporter = new ReportExporter();
		List<int> referenceIndexes = new List<int>();
		exporter.Initialize(spread, mainForm.Owner, mainForm.CompanyInfo, mainForm.MasterTable, mainForm.ChildTable, mainForm.CodeList, mainForm.DetailTable, mainForm.DetailTable2, mainForm.Dimensions, mainForm.DataSource);
		exporter.ImportWorkbook(null, string.Empty, false, string.Empty, string.Empty, true, sheetView.SheetName, string.Empty, SubFilter, referenceIndexes, null);
		if (dataTable != null)
		{
			mainForm.DataSource.Merge(dataTable);
		}
		base.Cursor = Cursors.WaitCursor;
		mainForm.RecreateGrid();
	}

	/// <summary>
	/// Relabels every item row by its period position, for example index 0 becomes 1 in the new tag
	/// text. Labels are first written with a marker prefix so a new label cannot match a later
	/// iteration's Select on an old label. A second pass strips the marker from the rows its filter
	/// selects. New period columns then get fact copies before the sheet is re-imported and the
	/// form hides.
	/// </summary>
	private void ApplyItemValues()
	{
		SheetView sheetView = itemSheet;
		DataRow[] array = new DataRow[0];
		array = ((SubFilter == string.Empty) ? mainForm.DataSource.Select(StringResolver.ResolveString(-1195689197) + ItemCode + StringResolver.ResolveString(-1195674986)) : mainForm.DataSource.Select(StringResolver.ResolveString(-1195689197) + SqlEscaper.Escape(ItemCode) + StringResolver.ResolveString(-1195774022) + SqlEscaper.Escape(SubFilter) + StringResolver.ResolveString(-1195688992)));
		mainForm.ClearHistory();
		mainForm.MainGrid.DataSource = null;
		DataRow[] array2 = new DataRow[0];
		for (int i = 0; i < array.Length; i++)
		{
			string text = mainForm.ExtractNodeLabel(ValueConverter.ToText(array[i][StringResolver.ResolveString(-1195702661)]), ItemCode);
			// Rows carrying this special label keep their label and node tag.
			if (!(text == StringResolver.ResolveString(-1195690752)))
			{
				// Reads periodIndexes filled by LoadItemValues, so each label found here must have
				// been seen there.
				string text2 = StringResolver.ResolveString(-1195688982) + (periodIndexes[text] + 1) + StringResolver.ResolveString(-1195682236) + ItemCode;
				RadTreeNode radTreeNode = mainForm.FindNode(ValueConverter.ToText(array[i][StringResolver.ResolveString(-1195702732)]));
				if (radTreeNode != null)
				{
					radTreeNode.Tag = text2;
				}
				DataRow[] array3 = mainForm.DataSource.Select(StringResolver.ResolveString(-1195774859) + SqlEscaper.Escape(ValueConverter.ToText(array[i][StringResolver.ResolveString(-1195702661)])) + StringResolver.ResolveString(-1195674986));
				foreach (DataRow dataRow in array3)
				{
					dataRow[StringResolver.ResolveString(-1195702661)] = (StringResolver.ResolveString(-1195774873) + text2);
				}
			}
		}
		array2 = mainForm.DataSource.Select(StringResolver.ResolveString(-1195774871));
		for (int j = 0; j < array2.Length; j++)
		{
			array2[j][StringResolver.ResolveString(-1195702661)] = ValueConverter.ToText(array2[j][StringResolver.ResolveString(-1195702661)]).Replace(StringResolver.ResolveString(-1195774873), string.Empty);
		}
		// The item must have at least one row, because array[0] is read here.
		mainForm.CurrentNode = mainForm.FindNode(ValueConverter.ToText(array[0][StringResolver.ResolveString(-1195702732)]));
		bool flag = false;
		// Each pass advances two columns, k++ in the body plus the loop's own. Periods the item
		// already has are skipped. Only the first new period moves CurrentNode with
		// FindNodeAtLevel, and each new one adds a fact copy.
		for (int k = ReportExporter.SecondPeriodColumn + 1; k < sheetView.ColumnCount; k++)
		{
			if (!sheetView.Columns[k].Visible)
			{
				break;
			}
			string column = ((SubFilter != string.Empty) ? (SubFilter + StringResolver.ResolveString(-1195682260)) : string.Empty) + ValueConverter.ToText(sheetView.Cells[ReportExporter.FirstDataRow, k].Value) + StringResolver.ResolveString(-1195682236) + ItemCode;
			if (ContainsPeriod(array, ValueConverter.ToText(sheetView.Cells[ReportExporter.FirstDataRow, k].Value)))
			{
				k++;
				continue;
			}
			if (!flag)
			{
				mainForm.CurrentNode = mainForm.FindNodeAtLevel(mainForm.CurrentNode, ValueConverter.ToText(sheetView.Cells[ReportExporter.FirstDataRow, k].Value));
				flag = true;
			}
			mainForm.AddFactCopy(column);
			k++;
		}
		ReportExporter exporter = new ReportExporter();
		List<int> referenceIndexes = new List<int>();
		exporter.Initialize(spread, mainForm.Owner, mainForm.CompanyInfo, mainForm.MasterTable, mainForm.ChildTable, mainForm.CodeList, mainForm.DetailTable, mainForm.DetailTable2, mainForm.Dimensions, mainForm.DataSource);
		exporter.ImportWorkbook(null, string.Empty, false, string.Empty, string.Empty, true, sheetView.SheetName, string.Empty, SubFilter, referenceIndexes, null);
		base.Cursor = Cursors.WaitCursor;
		mainForm.RecreateGrid();
		Hide();
	}

	/// <summary>
	/// Linear search for a row whose extracted label equals the argument. The parameter shadows the
	/// tableCode field, which is not consulted.
	/// </summary>
	private bool ContainsPeriod(DataRow[] dataRows, string tableCode)
	{
		for (int i = 0; i < dataRows.Length; i++)
		{
			if (mainForm.ExtractNodeLabel(ValueConverter.ToText(dataRows[i][StringResolver.ResolveString(-1195702661)]), ItemCode) == tableCode)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Finds the first hidden column at or after FirstPeriodColumn, falling back to
	/// SecondPeriodColumn when none is hidden. That column and the next are revealed only if
	/// another column follows it and the cell under the header row contains the checked text,
	/// case-insensitively. For example, with columns visible through FirstPeriodColumn + 3, the
	/// candidate is FirstPeriodColumn + 4.
	/// </summary>
	private void ShowNextPeriodColumns()
	{
		int num = ReportExporter.SecondPeriodColumn;
		for (int i = ReportExporter.FirstPeriodColumn; i < itemSheet.Columns.Count; i++)
		{
			if (!itemSheet.Columns[i].Visible)
			{
				num = i;
				break;
			}
		}
		if (num < itemSheet.Columns.Count - 1 && ValueConverter.ToText(itemSheet.Cells[ReportExporter.FirstDataRow + 1, num].Value).ToLower().Contains(StringResolver.ResolveString(-1195774899)))
		{
			itemSheet.Columns[num].Visible = true;
			itemSheet.Columns[num + 1].Visible = true;
		}
	}

	/// <summary>
	/// For each non-null sheet, rows from 6 to the end and columns 2 to 16 each get their own
	/// two-decimal number cell type, bounded just under plus or minus ten trillion.
	/// </summary>
	private void ApplyNumberFormat(SheetView[] sheetViews)
	{
		for (int i = 0; i < sheetViews.Length; i++)
		{
			if (sheetViews[i] != null)
			{
				SheetView sheetView = sheetViews[i];
				for (int j = 6; j < sheetView.RowCount; j++)
				{
					for (int k = 2; k < 17; k++)
					{
						NumberCellType numberCellType = new NumberCellType();
						numberCellType.DecimalPlaces = 2;
						numberCellType.MaximumValue = 9.99999999999999E+12;
						numberCellType.MinimumValue = -9.99999999999999E+12;
						sheetView.Cells[j, k].CellType = numberCellType;
					}
				}
			}
		}
	}

	/// <summary>
	/// Each stored row names a cell address and a value. The value is written only when FindCell
	/// resolves the address and the cell has no formula, so workbook formulas are never
	/// overwritten. A null result table leaves the sheets unchanged.
	/// </summary>
	private void LoadSavedValues()
	{
		string filterString = StringResolver.ResolveString(-1195774922) + SqlEscaper.Escape(tableCode) + StringResolver.ResolveString(-1195674986);
		DataTable dataTable = dataGateway.QueryDataTable(filterString);
		if (dataTable != null)
		{
			for (int i = 0; i < dataTable.Rows.Count; i++)
			{
				DataRow dataRow = dataTable.Rows[i];
				Cell cell = FindCell(ValueConverter.ToText(dataRow[StringResolver.ResolveString(-1195703206)]));
				if (cell != null && ValueConverter.IsBlank(cell.Formula))
				{
					cell.Value = ValueConverter.ToText(dataRow[StringResolver.ResolveString(-1195777365)]);
				}
			}
		}
	}

	/// <summary>
	/// Scans the fixed block of rows 6 to 41 and columns 0 to 16 of each non-null sheet. It
	/// collects formula-free, non-blank cells as address and text pairs and inserts them in one
	/// call under tableCode. The addresses must stay in the form FindCell parses for
	/// LoadSavedValues.
	/// </summary>
	private void SaveValues(SheetView[] sheetViews)
	{
		DataTable dataTable = new DataTable();
		dataTable.Columns.Add(StringResolver.ResolveString(-1195703206));
		dataTable.Columns.Add(StringResolver.ResolveString(-1195777365));
		for (int i = 0; i < sheetViews.Length; i++)
		{
			if (sheetViews[i] == null)
			{
				continue;
			}
			for (int j = 6; j < 42; j++)
			{
				for (int k = 0; k < 17; k++)
				{
					if (ValueConverter.IsBlank(sheetViews[i].Cells[j, k].Formula) && !ValueConverter.IsBlank(sheetViews[i].Cells[j, k].Value))
					{
						DataRowCollection rows = dataTable.Rows;
						object[] obj = new object[2]
						{
							GetCellAddress(sheetViews[i].Cells[j, k]),
							ValueConverter.ToText(sheetViews[i].Cells[j, k].Value)
						};
						rows.Add(obj);
					}
				}
			}
		}
		dataGateway.InsertRows(dataTable, tableCode, null);
	}

	/// <summary>
	/// Returns the first row matching the filter, or null when none match.
	/// </summary>
	private DataRow FindFirstRow(DataTable tableIn, string filterString)
	{
		DataRow[] array = tableIn.Select(filterString);
		if (array != null && array.Length > 0)
		{
			return array[0];
		}
		return null;
	}

	/// <summary>
	/// Builds the sheet name, a separator, the one-based row, a second separator and the one-based
	/// column. For example, row index 6 and column index 3 give the sheet name, the separator, 7,
	/// the second separator and 4.
	/// </summary>
	private string GetCellAddress(Cell cell)
	{
		string text = ((SheetView)cell.Parent.Parent).SheetName;
		object[] obj = new object[5]
		{
			text,
			StringResolver.ResolveString(-1195695590),
			cell.Row.Index + 1,
			StringResolver.ResolveString(-1195685515),
			null
		};
		int num = cell.Column.Index + 1;
		obj[4] = num;
		return string.Concat(obj);
	}

	/// <summary>
	/// Takes the sheet name from GetSheetName, then removes that prefix and one more substring. It
	/// splits the rest on the same row/column separator GetCellAddress writes and converts both
	/// parts to zero-based indexes, so 7 and 4 become row 6 and column 3. An unknown sheet, a
	/// missing name or a non-positive index returns null.
	/// </summary>
	private Cell FindCell(string ApplyIndex)
	{
		string text = GetSheetName(ApplyIndex);
		if (ValueConverter.IsEmpty(text))
		{
			return null;
		}
		SheetView sheetView = spread.Sheets.Find(text);
		if (sheetView != null)
		{
			ApplyIndex = ApplyIndex.Replace(text + StringResolver.ResolveString(-1195695603), string.Empty).Replace(StringResolver.ResolveString(-1195695371), string.Empty);
			int row = ValueConverter.ToInteger(ApplyIndex.Substring(0, ApplyIndex.IndexOf(StringResolver.ResolveString(-1195685515)))) - 1;
			ApplyIndex = ApplyIndex.Substring(ApplyIndex.IndexOf(StringResolver.ResolveString(-1195685515)) + 1);
			int col = ValueConverter.ToInteger(ApplyIndex) - 1;
			if (row >= 0 && col >= 0)
			{
				return sheetView.Cells[row, col];
			}
			return null;
		}
		return null;
	}

	/// <summary>
	/// Returns the text before the first separator, or an empty string when the separator is
	/// absent, which makes FindCell return null.
	/// </summary>
	private string GetSheetName(string id)
	{
		string text = id;
		if (text.Contains(StringResolver.ResolveString(-1195695603)))
		{
			text = text.Substring(0, text.IndexOf(StringResolver.ResolveString(-1195695603)));
			return text;
		}
		return string.Empty;
	}

	private void ZoomTrackBar_ValueChanged(object sender, EventArgs e)
	{
		spread.ZoomFactor = zoomFactors[zoomTrackBar.Value];
	}

	private void ZoomTrackBar_Leave(object sender, EventArgs e)
	{
		// The track bar hides itself once focus leaves it.
		zoomTrackBar.Visible = false;
	}

	private void ZoomButton_Click(object sender, EventArgs e)
	{
		// Shown 15 pixels left of the button and focused, so the Leave handler hides it after the
		// next click elsewhere.
		zoomTrackBar.Left = zoomButton.Left - 15;
		zoomTrackBar.Visible = true;
		zoomTrackBar.BringToFront();
		zoomTrackBar.Focus();
	}

	/// <summary>
	/// Rewrites an edited cell as its number times the factor of the unit in row 1, column 12. The
	/// factor is looked up in DropDownTable and defaults to 1, so with a factor of 1000 a typed 2.5
	/// becomes 2500. Input mode ignores columns 0 and 1 and rows 0 to 5. MetricsDefinition mode
	/// handles only period columns below the header rows whose row format is numeric.
	/// </summary>
	private void Spread_Change(object sender, ChangeEventArgs e)
	{
		if (mode == FormMode.Input)
		{
			if (e.Column <= 1 || e.Row <= 5)
			{
				return;
			}
			string unit = ValueConverter.ToText(spread.ActiveSheet.Cells[1, 12].Value);
			double num = 1.0;
			DataRow[] array = mainForm.DropDownTable.Select(StringResolver.ResolveString(-1195774964) + SqlEscaper.Escape(unit) + StringResolver.ResolveString(-1195674986));
			if (array.Length > 0)
			{
				num = ValueConverter.ToDouble(array[0][StringResolver.ResolveString(-1195774722)]);
			}
			string cellText = ValueConverter.ToText(spread.ActiveSheet.Cells[e.Row, e.Column].Value);
			spread.ActiveSheet.Cells[e.Row, e.Column].Value = ValueConverter.ToDouble(cellText) * num;
			return;
		}
		if (mode != FormMode.MetricsDefinition || e.Column < ReportExporter.FirstPeriodColumn || e.Row <= ReportExporter.FirstDataRow + 1)
		{
			return;
		}
		string format = ValueConverter.ToText(spread.ActiveSheet.Cells[e.Row, ReportExporter.FormatColumn].Value);
		if (TaxonomyLoader.IsNumericType(format))
		{
			string unit2 = ValueConverter.ToText(spread.ActiveSheet.Cells[1, 12].Value);
			double num2 = 1.0;
			DataRow[] array2 = mainForm.DropDownTable.Select(StringResolver.ResolveString(-1195774964) + SqlEscaper.Escape(unit2) + StringResolver.ResolveString(-1195674986));
			if (array2.Length > 0)
			{
				num2 = ValueConverter.ToDouble(array2[0][StringResolver.ResolveString(-1195774722)]);
			}
			string cellText2 = ValueConverter.ToText(spread.ActiveSheet.Cells[e.Row, e.Column].Value);
			spread.ActiveSheet.Cells[e.Row, e.Column].Value = ValueConverter.ToDouble(cellText2) * num2;
		}
	}

	private void Spread_EditChange(object sender, EditorNotifyEventArgs e)
	{
	}

	private void Spread_HyperLinkClicked(object sender, HyperLinkClickedEventArgs e)
	{
	}

	private void Spread_Error(object sender, ErrorEventArgs e)
	{
	}

	private void Spread_CellClick(object sender, CellClickEventArgs e)
	{
	}
}
