// Makes the workbook that the reports window's export fills and its import reads back (Templates/Report.xls,
// AppConfig.GetReportFilePath), in the plainest form ReportExporter takes: the version sheet, the contents sheet,
// and a sheet for each group the export offers, with the rows and columns ReportExporter looks for on it.
// Its names and marks are those of the string table. Arguments: the string table, the workbook to write, the
// workbook of the editor's tuple copies (Templates/Input.xls), and the data-entry workbooks Templates/Export.xls,
// Details.xls and DataEntry.xls to write.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

static class MakeTemplates
{
    private static readonly Dictionary<int, string> strings = new Dictionary<int, string>();

    private static string R(int id)
    {
        return strings[id];
    }

    private static void Set(ISheet sheet, int row, int column, string value)
    {
        (sheet.GetRow(row) ?? sheet.CreateRow(row)).CreateCell(column).SetCellValue(value);
    }

    // A workbook with the version sheet (the version in B1, the mark if any in C1) and the contents sheet.
    private static IWorkbook NewWorkbook(string version, string mark)
    {
        IWorkbook book = new HSSFWorkbook();
        ISheet versionSheet = book.CreateSheet(R(-1195770960));
        Set(versionSheet, 0, 1, R(-1195676694) + version);
        if (mark != null)
        {
            Set(versionSheet, 0, 2, mark);
        }
        Set(book.CreateSheet(R(-1195690263)), 1, 0, R(-1195773501));
        return book;
    }

    // The column headings of an element's row (element, role, label role, parent tuple, data type) in the given row.
    private static void SetHeadings(ISheet sheet, int row)
    {
        string[] headings = { R(-1195686680), R(-1195703925), R(-1195686015), R(-1195702677), R(-1195674004) };
        for (int column = 0; column < headings.Length; column++)
        {
            Set(sheet, row, column, headings[column]);
        }
    }

    // The version and contents sheets, hidden sheets up to ReportExporter.FirstReportSheetIndex, then a sheet of elements
    // for two roles of the sample taxonomy: "Elements" in A1, the column headings in row 4 with "Description" in K4 and
    // the period marks over the value columns L and M, an element a row from row 5 down (element, role, label role,
    // parent tuple, data type and, in K, its label).
    private static void MakeDataEntry(string path, string version, string mark)
    {
        IWorkbook book = NewWorkbook(version, mark);
        foreach (int hidden in new[] { -1195773621, -1195773638, -1195773655, -1195773686, -1195773482, -1195683037, -1195773669 })
        {
            book.CreateSheet(R(hidden));
            book.SetSheetHidden(book.NumberOfSheets - 1, SheetState.Hidden);
        }
        string label = "http://www.xbrl.org/2003/role/label";
        string role = "http://www.alsavel.example/taxonomy/2016/role/";
        string[][][] sheets =
        {
            new[]
            {
                new[] { "Balance sheet" },
                new[] { "sample_ShareCapital", "BalanceSheet", "monetaryItemType", "Share capital" },
                new[] { "sample_Reserves", "BalanceSheet", "monetaryItemType", "Reserves and surplus" },
                new[] { "sample_ShareholdersFunds", "BalanceSheet", "monetaryItemType", "Shareholders funds" }
            },
            new[]
            {
                new[] { "Profit and loss" },
                new[] { "sample_Revenue", "ProfitLoss", "monetaryItemType", "Revenue from operations" },
                new[] { "sample_Expenses", "ProfitLoss", "monetaryItemType", "Total expenses" },
                new[] { "sample_ProfitLoss", "ProfitLoss", "monetaryItemType", "Profit (loss) for the period" },
                new[] { "sample_EarningsPerShare", "ProfitLoss", "perShareItemType", "Basic earnings per share" },
                new[] { "sample_DividendRate", "ProfitLoss", "percentItemType", "Rate of dividend" }
            }
        };
        foreach (string[][] rows in sheets)
        {
            ISheet sheet = book.CreateSheet(rows[0][0]);
            Set(sheet, 0, 0, R(-1195772330));
            SetHeadings(sheet, 3);
            Set(sheet, 3, 10, R(-1195698428));
            Set(sheet, 3, 11, R(-1195772368));
            Set(sheet, 3, 12, R(-1195772371));
            for (int row = 1; row < rows.Length; row++)
            {
                string[] item = rows[row];
                string[] cells = { item[0], role + item[1], label, string.Empty, item[2] };
                for (int column = 0; column < cells.Length; column++)
                {
                    Set(sheet, 3 + row, column, cells[column]);
                }
                Set(sheet, 3 + row, 10, item[3]);
            }
            sheet.SetColumnWidth(10, 40 * 256);
        }
        using (FileStream file = File.Create(path))
        {
            book.Write(file);
        }
    }

    static void Main(string[] args)
    {
        foreach (string line in File.ReadAllLines(args[0]))
        {
            int tab = line.IndexOf('\t');
            if (tab < 0)
            {
                continue;
            }
            StringBuilder value = new StringBuilder();
            for (int i = tab + 1; i < line.Length; i++)
            {
                char c = line[i];
                if (c == '\\' && i + 1 < line.Length)
                {
                    c = line[++i];
                    c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c;
                }
                value.Append(c);
            }
            strings[int.Parse(line.Substring(0, tab))] = value.ToString();
        }

        // The version the import accepts (AppConfig.GetUpdateUrl() + ".1"), and the title of the contents sheet.
        IWorkbook book = NewWorkbook(R(-1195771893), null);
        // The groups of RecordBrowserForm's export: the category in A2, the value columns from D2 on up to a blank one,
        // each headed by the element it holds (a group sheet is of one period: a sheet named "... Previous" or
        // "... PY" takes the previous one), the key column marked in row 3, the values from row 5 down to the row
        // marked "Sr. No", where the table starts.
        foreach (string group in new[] { "GroupKPIHomeCurrency", "MortgageLoanDisclosureTable", "DMTotalAssetTotalUSDAmount", "TreasuryAndInterbankLoans", R(-1195822983).TrimEnd(',') })
        {
            ISheet sheet = book.CreateSheet(group);
            Set(sheet, 1, 0, group);
            Set(sheet, 1, 3, "sample_Revenue");
            Set(sheet, 1, 4, "sample_Expenses");
            Set(sheet, 2, 2, R(-1195777280));
            Set(sheet, 3, 2, "Item");
            Set(sheet, 16, 0, R(-1195777262));
            sheet.SetColumnWidth(0, 40 * 256);
            for (int column = 2; column <= 5; column++)
            {
                sheet.SetColumnWidth(column, 16 * 256);
            }
        }
        Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(args[1])));
        using (FileStream file = File.Create(args[1]))
        {
            book.Write(file);
        }

        // The data-entry workbooks that ReportExporter reads (ImportWorkbook) and fills (SaveTemplateCopy): the dashboard's
        // "Data entry workbook" (Templates/Export.xls, the fourth argument) and the editor's input template
        // (Templates/DataEntry.xls, the sixth), and the dashboard's "Cost audit template" (Templates/Details.xls, the fifth),
        // which the import of an auditor's report takes only with the version 2016.1C and the mark CAR.
        MakeDataEntry(args[3], R(-1195771893), null);
        MakeDataEntry(args[4], R(-1195771835), R(-1195701701));
        MakeDataEntry(args[5], R(-1195771893), null);

        // The workbook of the editor's tuple copies (SpreadsheetForm, Templates/Input.xls, the third argument): the
        // version and contents sheets, and a sheet for the sample taxonomy's tuple, named after it and laid out as
        // ReportExporter.BuildSpreadsheet lays out a tuple's sheet: the copies in row 4, two columns each from column
        // L on, the periods under them in row 5 with the column headings, an item of the tuple a row from row 6 down.
        IWorkbook input = NewWorkbook(R(-1195771893), null);
        ISheet tuple = input.CreateSheet("DirectorDetails");
        Set(tuple, 0, 0, R(-1195772330));
        Set(tuple, 2, 10, "Details of directors");
        for (int copy = 0; copy < 100; copy++)
        {
            Set(tuple, 3, 11 + 2 * copy, R(-1195688982) + (copy + 1));
            Set(tuple, 4, 11 + 2 * copy, R(-1195772368));
            Set(tuple, 4, 12 + 2 * copy, R(-1195772371));
        }
        string[][] items =
        {
            new[] { "sample_NameOfDirector", "http://www.alsavel.example/taxonomy/2016/role/Directors", "http://www.xbrl.org/2003/role/label", "sample_DirectorDetails", "stringItemType", "Name of director" },
            new[] { "sample_DirectorIdentificationNumber", "http://www.alsavel.example/taxonomy/2016/role/Directors", "http://www.xbrl.org/2003/role/label", "sample_DirectorDetails", "stringItemType", "Director identification number" }
        };
        SetHeadings(tuple, 4);
        for (int column = 0; column < 5; column++)
        {
            for (int item = 0; item < items.Length; item++)
            {
                Set(tuple, 5 + item, column, items[item][column]);
            }
        }
        Set(tuple, 4, 10, R(-1195698428));
        // The items are strings: their cells in the copies' columns are of the Text format, so that digits stay text.
        ICellStyle text = input.CreateCellStyle();
        text.DataFormat = input.CreateDataFormat().GetFormat("@");
        for (int item = 0; item < items.Length; item++)
        {
            Set(tuple, 5 + item, 10, items[item][5]);
            for (int column = 11; column < 11 + 2 * 100; column++)
            {
                tuple.GetRow(5 + item).CreateCell(column).CellStyle = text;
            }
        }
        tuple.SetColumnWidth(10, 40 * 256);
        // The technical columns are hidden, as ReportExporter.HideTechnicalColumns hides them: the copies' sheet freezes
        // the columns up to the description, and only the description may take room from the copies.
        for (int column = 0; column < 10; column++)
        {
            tuple.SetColumnHidden(column, true);
        }
        using (FileStream file = File.Create(args[2]))
        {
            input.Write(file);
        }
    }
}
