#region Using Directives

using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Telerik.WinControls.Enumerations;

#endregion

public sealed partial class MainForm3 : RadForm
{
    #region Private Methods

    public void ExportToExcel2()
    {
        string excelFile = System.IO.Path.GetTempPath() + StringResolver.ResolveString(-1195694061) + System.DateTime.Now.ToString(StringResolver.ResolveString(-1195678031)) + StringResolver.ResolveString(-1195682104);
        DataTable table = new DataTable();
        DataRow[] dr = null;
        string filter = string.Empty;
        table = this.DataSource.Copy();

        for (int i = 0; i < this.ChildTable.Rows.Count; i++)
        {
            filter += StringResolver.ResolveString(-1195702602) + ValueConverter.ToText(this.ChildTable.Rows[i][StringResolver.ResolveString(-1195675901)]) + StringResolver.ResolveString(-1195694065);
        }
        if (filter.Length > 0)
        {
            filter = filter.Substring(0, filter.Length - 5);
        }
        filter += StringResolver.ResolveString(-1195693831);
        dr = table.Select(filter);

        for (int i = 0; i < dr.GetLength(0); i++)
            dr[i].Delete();

        table.AcceptChanges();
        table.Columns.Add(StringResolver.ResolveString(-1195693869), typeof(bool));

        for (int i = 0; i < table.Rows.Count; i++)
        {
            table.Rows[i][StringResolver.ResolveString(-1195693869)] = false;
            if (ValueConverter.ToBoolean(table.Rows[i][StringResolver.ResolveString(-1195675227)]))
                table.Rows[i][StringResolver.ResolveString(-1195675212)] = true;
        }
        table.AcceptChanges();

        int cnt = 0;
        for (int i = 0; i < table.Rows.Count; i++)
        {
            if (ValueConverter.ToBoolean(table.Rows[i][StringResolver.ResolveString(-1195690872)]) && !ValueConverter.ToBoolean(table.Rows[i][StringResolver.ResolveString(-1195693869)]))
            {
                cnt = CountDescendants(table, ValueConverter.ToInteger(table.Rows[i][StringResolver.ResolveString(-1195673020)]));
                if (cnt > 0)
                    table.Rows[i][StringResolver.ResolveString(-1195693869)] = true;
            }
        }
        table.AcceptChanges();
        dr = table.Select(StringResolver.ResolveString(-1195693888));
        for (int i = 0; i < dr.GetLength(0); i++)
            dr[i].Delete();
        table.AcceptChanges();

        FarPoint.Win.Spread.FpSpread Spread = new FarPoint.Win.Spread.FpSpread();
        Spread.Sheets.Count = 1;
        FarPoint.Win.Spread.SheetView sheet = Spread.Sheets[0];
        sheet.Protect = false;
        table.DefaultView.Sort = StringResolver.ResolveString(-1195693911);
        sheet.Rows.Count = table.DefaultView.Count + 2;
        sheet.Rows[0].Font = new Font(FontFamily.GenericSansSerif, 12f, FontStyle.Bold);
        sheet.Cells[0, 0].Value = ValueConverter.ToText(this.CompanyInfo.Rows[0][StringResolver.ResolveString(-1195689688)]);
        sheet.Cells[0, 0].ColumnSpan = 3;
        sheet.Rows[1].Font = new Font(FontFamily.GenericSansSerif, 10f, FontStyle.Bold);
        int row = 0;
        sheet.Cells[1, row].Value = StringResolver.ResolveString(-1195698428);
        for (int i = 0; i < this.ChildTable.Rows.Count; i++)
        {
            sheet.Cells[1, ++row].Value = ValueConverter.ToText(this.ChildTable.Rows[i][StringResolver.ResolveString(-1195684733)]);
        }
        sheet.Cells[1, ++row].Value = StringResolver.ResolveString(-1195686870);
        sheet.Cells[1, ++row].Value = StringResolver.ResolveString(-1195686861);
        sheet.Cells[0, 0].ColumnSpan = row + 1;
        int r = 2;

        bool isBold;
        int depth;
        for (int i = 0; i < table.DefaultView.Count; i++)
        {
            row = 0;
            depth = ValueConverter.ToInteger(table.DefaultView[i][StringResolver.ResolveString(-1195675180)]);
            if (depth == 0)
            {
                r++;
            }
            if (sheet.Rows.Count < r + 1)
                sheet.Rows.Count = r + 1;
            isBold = ValueConverter.ToBoolean(table.DefaultView[i][StringResolver.ResolveString(-1195675212)]);
            sheet.Cells[r, row].TextIndent = 8 * depth;
            sheet.SetText(r, row, ValueConverter.ToText(table.DefaultView[i][StringResolver.ResolveString(-1195685930)]));

            for (int j = 0; j < this.ChildTable.Rows.Count; j++)
            {
                sheet.SetText(r, ++row, ValueConverter.ToText(table.DefaultView[i][StringResolver.ResolveString(-1195702538) + ValueConverter.ToText(this.ChildTable.Rows[j][StringResolver.ResolveString(-1195675901)])]));
            }
            DataRow detailRow = FindRow(this.DetailTable, StringResolver.ResolveString(-1195693926) + SqlEscaper.Escape(ValueConverter.ToText(table.DefaultView[i][StringResolver.ResolveString(-1195686870)])) + StringResolver.ResolveString(-1195674986));
            if (detailRow != null)
            {
                sheet.Cells[r, ++row].Value = ValueConverter.ToText(detailRow[StringResolver.ResolveString(-1195673135)]);
            }
            else
            {
                row++;
            }
            sheet.Cells[r, ++row].Value = ValueConverter.ToText(table.DefaultView[i][StringResolver.ResolveString(-1195686861)]);
            float fontSize = 12.0F + (-1.0F * depth);
            fontSize = fontSize < 8.5F ? 8.5F : fontSize;
            sheet.Rows[r].Font = new Font(FontFamily.GenericSansSerif, fontSize, isBold ? FontStyle.Bold : FontStyle.Regular);
            r++;
        }
        sheet.Columns[0].Width = 400;
        row = 0;
        for (int i = 0; i < this.ChildTable.Rows.Count; i++)
        {
            sheet.Columns[++row].Width = 100;
        }
        sheet.Columns[++row].Width = 100;
        sheet.Columns[++row].Width = 100;
        Spread.SaveExcel(excelFile);
        Dialogs.OpenTarget(excelFile, false);
    }
    public int CountDescendants(DataTable table, int pcn)
    {
        DataRow[] drs = null;
        DataRow[] drs1 = null;
        drs = table.Select(StringResolver.ResolveString(-1195693709) + pcn + StringResolver.ResolveString(-1195693831));
        drs1 = table.Select(StringResolver.ResolveString(-1195693709) + pcn + StringResolver.ResolveString(-1195693725));
        int cnt1 = 0;
        int cnt2 = 0;
        for (int i = 0; i < drs1.Length; i++)
        {
            cnt1 = CountDescendants(table, ValueConverter.ToInteger(drs1[i][StringResolver.ResolveString(-1195673020)]));
            if (cnt1 > 0)
                drs1[i][StringResolver.ResolveString(-1195693869)] = true;
            cnt2 = cnt2 + cnt1;
        }
        return drs.Length + cnt2;
    }
    private void ApplyZoom(object sender, EventArgs e)
    {
        spreadSheet.ZoomFactor = columnWidths[zoomTrackBar.Value];
    }
    private void ShowZoomTrackBar(object sender, EventArgs e)
    {
        zoomTrackBar.Left = exitButton.Left - 15;
        zoomTrackBar.Visible = true;
        zoomTrackBar.BringToFront();
        zoomTrackBar.Focus();
    }
    public void FindLinkedRows(DataRow drFact, out DataRow _drMatched, out DataRow _drPaired)
    {
        DataRow drParent = drFact.GetParentRow(StringResolver.ResolveString(-1195675313));
        _drMatched = null;
        _drPaired = null;
        if (drParent == null)
            return;
        DataRow[] drsChildren = drParent.GetChildRows(StringResolver.ResolveString(-1195675313));
        string strTmp = string.Empty;
        this.ParentLookup.TryGetValue(ValueConverter.ToText(drParent[StringResolver.ResolveString(-1195686680)]) + StringResolver.ResolveString(-1195682260) + ValueConverter.ToText(drFact[StringResolver.ResolveString(-1195686680)]), out strTmp);
        if (ValueConverter.IsEmpty(strTmp))
            return;
        string strOW = strTmp;
        string[] arrow = strOW.Split(new char[] { '|' });

        for (int i = 0; i < drsChildren.Length; i++)
        {
            for (int j = 0; j < arrow.Length; j++)
            {
                if (arrow[j] == ValueConverter.ToText(drsChildren[i][StringResolver.ResolveString(-1195686680)]))
                {
                    if (arrow[j].ToLower().Contains(StringResolver.ResolveString(-1195672558)))
                    {
                        _drMatched = drsChildren[i];
                        break;
                    }
                    else if (arrow[j] != StringResolver.ResolveString(-1195672575))
                    {
                        break;
                    }
                    else
                    {
                        _drPaired = drsChildren[i];
                        break;
                    }
                }
            }
            if (_drMatched != null && _drPaired != null)
                return;
        }
    }
    public void FindMatchingRows(DataRow drFact, out DataRow _drFirst, out DataRow _drSecond)
    {
        DataRow drItem = drFact.GetParentRow(StringResolver.ResolveString(-1195675313));
        _drFirst = null;
        _drSecond = null;
        if (drItem == null)
            return;
        DataRow[] drsChildren = drItem.GetChildRows(StringResolver.ResolveString(-1195675313));
        for (int i = 0; i < drsChildren.Length; i++)
        {
            if (ValueConverter.ToText(drsChildren[i][StringResolver.ResolveString(-1195686680)]) == StringResolver.ResolveString(-1195672362))
            {
                _drFirst = drsChildren[i];
            }
            if (ValueConverter.ToText(drsChildren[i][StringResolver.ResolveString(-1195686680)]) == StringResolver.ResolveString(-1195672385))
            {
                _drSecond = drsChildren[i];
            }
            if (_drFirst != null && _drSecond != null)
                return;
        }
    }
    public void FindRelatedRows(DataRow drFact, out DataRow _drFirst, out DataRow _drSecond, out DataRow _drThird, out DataRow _drFourth)
    {
        _drFirst = null;
        _drSecond = null;
        _drThird = null;
        _drFourth = null;
        DataRow drParent = drFact.GetParentRow(StringResolver.ResolveString(-1195675313));
        if (drParent == null)
            return;
        DataRow[] drsChildren = drParent.GetChildRows(StringResolver.ResolveString(-1195675313));
        string strTmp = string.Empty;
        this.Aliases.TryGetValue(ValueConverter.ToText(drParent[StringResolver.ResolveString(-1195686680)]) + StringResolver.ResolveString(-1195682260) + ValueConverter.ToText(drFact[StringResolver.ResolveString(-1195686680)]), out strTmp);
        if (ValueConverter.IsEmpty(strTmp))
            return;
        string strOW = strTmp;
        string[] arrow = strOW.Split(new char[] { '|' });

        for (int i = 0; i < drsChildren.Length; i++)
        {
            for (int j = 0; j < arrow.Length; j++)
            {
                if (arrow[j] == ValueConverter.ToText(drsChildren[i][StringResolver.ResolveString(-1195686680)]))
                {
                    if (arrow[j] == StringResolver.ResolveString(-1195693734))
                    {
                        _drFirst = drsChildren[i];
                        break;
                    }
                    if (arrow[j] != StringResolver.ResolveString(-1195693767))
                    {
                        break;
                    }
                    _drFourth = drsChildren[i];
                    break;
                }
                if (arrow[j].Contains(ValueConverter.ToText(drsChildren[i][StringResolver.ResolveString(-1195686680)]) + StringResolver.ResolveString(-1195682260)) && _drFirst == null)
                {
                    DataRow[] drChilds = drsChildren[i].GetChildRows(StringResolver.ResolveString(-1195675313));
                    for (int j1 = 0; j1 < drChilds.Length; j1++)
                    {
                        string childName = ValueConverter.ToText(drChilds[j1][StringResolver.ResolveString(-1195686680)]);
                        if (childName == StringResolver.ResolveString(-1195672080))
                        {
                            _drFirst = drChilds[j1];
                        }
                        else if (childName == StringResolver.ResolveString(-1195672112))
                        {
                            _drSecond = drChilds[j1];
                        }
                        else if (childName == StringResolver.ResolveString(-1195672141))
                        {
                            _drThird = drChilds[j1];
                        }
                    }
                    break;
                }
            }
        }
    }
    public void SelectTreeNode(int conceptNumber)
    {
        DataRow[] drFact = this.DataSource.Select(StringResolver.ResolveString(-1195693376) + conceptNumber);
        if (drFact.Length > 0)
        {
            string nodeKey = ValueConverter.ToText(drFact[0][StringResolver.ResolveString(-1195702732)]);
            if (drFact.Length > 1)
            {
                for (int i = 0; i < drFact.Length; i++)
                {
                    if (ValueConverter.ToText(drFact[i][StringResolver.ResolveString(-1195686712)]) != StringResolver.ResolveString(-1195673683))
                    {
                        nodeKey = ValueConverter.ToText(drFact[i][StringResolver.ResolveString(-1195702732)]);
                        break;
                    }
                }
            }
            RadTreeNode node = FindNode(nodeKey);
            if (node == null)
                return;
            NavigateToNode(node);
        }
    }
    private DataTable BuildExportTable(bool isFilter)
    {
        DataTable preTable = this.DataSource.Copy();
        preTable.TableName = StringResolver.ResolveString(-1195688296);
        if (columnSuffix != string.Empty)
        {
            preTable.Columns[StringResolver.ResolveString(-1195702538) + columnSuffix].ColumnName = StringResolver.ResolveString(-1195693797);
            preTable.Columns[StringResolver.ResolveString(-1195702586) + columnSuffix].ColumnName = StringResolver.ResolveString(-1195693577);
            preTable.Columns[StringResolver.ResolveString(-1195702569) + columnSuffix].ColumnName = StringResolver.ResolveString(-1195693588);
            preTable.Columns[StringResolver.ResolveString(-1195702602) + columnSuffix].ColumnName = StringResolver.ResolveString(-1195693628);
        }
        else
        {
            preTable.Columns.Add(StringResolver.ResolveString(-1195693797));
            preTable.Columns.Add(StringResolver.ResolveString(-1195693577));
            preTable.Columns.Add(StringResolver.ResolveString(-1195693588));
            preTable.Columns.Add(StringResolver.ResolveString(-1195693628), typeof(bool));
        }
        if (!isFilter)
        {
            DataRow[] drsTmpPre = this.DataSource.Select(StringResolver.ResolveString(-1195693645) + SqlEscaper.Escape(CurrentCode) + StringResolver.ResolveString(-1195692447));
            List<int> reportDecimals = new List<int>();
            for (int i = 0; i < drsTmpPre.Length; i++)
            {
                DataRow drPre = drsTmpPre[i];
                if (ValueConverter.ToBoolean(drPre[StringResolver.ResolveString(-1195702602) + CurrentCode]))
                {
                    DataRow[] drsMatches = preTable.Select(StringResolver.ResolveString(-1195675039) + SqlEscaper.Escape(ValueConverter.ToText(drPre[StringResolver.ResolveString(-1195686680)])) + StringResolver.ResolveString(-1195692460) + SqlEscaper.Escape(ValueConverter.ToText(drPre[StringResolver.ResolveString(-1195686015)])) + StringResolver.ResolveString(-1195674986));
                    for (int j = 0; j < drsMatches.Length; j++)
                    {
                        DataRow c = drsMatches[j];
                        if (!ValueConverter.ToBoolean(c[StringResolver.ResolveString(-1195693628)]))
                        {
                            c.BeginEdit();
                            reportDecimals.Add(ValueConverter.ToInteger(c[StringResolver.ResolveString(-1195682983)]));
                            c[StringResolver.ResolveString(-1195693577)] = Guid.NewGuid().ToString();
                            c[StringResolver.ResolveString(-1195693797)] = ValueConverter.ToDecimal(drPre[StringResolver.ResolveString(-1195702538) + CurrentCode]);
                            c[StringResolver.ResolveString(-1195693628)] = true;
                            c.EndEdit();
                        }
                    }
                }
            }
            for (int i = 0; i < reportDecimals.Count; i++)
            {
                RecalculateRow(reportDecimals[i], preTable, StringResolver.ResolveString(-1195688296));
            }
            preTable.AcceptChanges();
        }
        return preTable;
    }

    private DataTable BuildLinkedTable(bool isFilter)
    {
        DataTable filterTable = this.BaseTable;
        if (!isFilter && !ValueConverter.ToBoolean(MasterTable.Rows[0][StringResolver.ResolveString(-1195692466)]))
        {
            filterTable = this.BaseTable.Copy();
            for (int i = 0; i < filterTable.Rows.Count; i++)
            {
                if (ValueConverter.ToText(filterTable.Rows[i][StringResolver.ResolveString(-1195692507)]) == columnSuffix)
                {
                    filterTable.Rows[i][StringResolver.ResolveString(-1195692507)] = StringResolver.ResolveString(-1195688296);
                }
            }

            ColumnMappingForm mapping = new ColumnMappingForm(true, this, string.Empty, string.Empty, StringResolver.ResolveString(-1195688296));
            DataRow[] drTmp = filterTable.Select(StringResolver.ResolveString(-1195692523) + SqlEscaper.Escape(CurrentCode) + StringResolver.ResolveString(-1195674986));
            List<string[]> pending = new List<string[]>();
            for (int i = 0; i < drTmp.Length; i++)
            {
                DataRow drFil = drTmp[i];
                DataRow[] arrDR = filterTable.Select(
                    StringResolver.ResolveString(-1195692348) + SqlEscaper.Escape(ValueConverter.ToText(drFil[StringResolver.ResolveString(-1195686680)]))
                    + StringResolver.ResolveString(-1195674869) + SqlEscaper.Escape(CurrentCode)
                    + StringResolver.ResolveString(-1195674862) + SqlEscaper.Escape(ValueConverter.ToText(drFil[StringResolver.ResolveString(-1195675116)]))
                    + StringResolver.ResolveString(-1195692460) + SqlEscaper.Escape(ValueConverter.ToText(drFil[StringResolver.ResolveString(-1195686015)]))
                    + StringResolver.ResolveString(-1195674118) + SqlEscaper.Escape(ValueConverter.ToText(drFil[StringResolver.ResolveString(-1195692380)]))
                    + StringResolver.ResolveString(-1195674986));
                for (int j = 0; j < arrDR.Length; j++)
                {
                    pending.Add(new string[]
                    {
                        ValueConverter.ToText(arrDR[j][StringResolver.ResolveString(-1195682983)]),
                        ValueConverter.ToText(drFil[StringResolver.ResolveString(-1195672010)]),
                        ValueConverter.ToText(drFil[StringResolver.ResolveString(-1195675116)]),
                        ValueConverter.ToText(drFil[StringResolver.ResolveString(-1195692380)])
                    });
                    mapping.Label = mapping.Category = ValueConverter.ToText(drFil[StringResolver.ResolveString(-1195672010)]);
                    mapping.Key = ValueConverter.ToText(drFil[StringResolver.ResolveString(-1195675116)]);
                    mapping.SetFactValue(ValueConverter.ToInteger(arrDR[j][StringResolver.ResolveString(-1195682983)]), filterTable, ValueConverter.ToText(drFil[StringResolver.ResolveString(-1195686680)]), ValueConverter.ToText(arrDR[j][StringResolver.ResolveString(-1195686015)]), ValueConverter.ToText(drFil[StringResolver.ResolveString(-1195692380)]), drFil[StringResolver.ResolveString(-1195686665)], drFil[StringResolver.ResolveString(-1195686861)], drFil[StringResolver.ResolveString(-1195686870)]);
                }
            }
            for (int i = 0; i < pending.Count; i++)
            {
                mapping.Label = mapping.Category = pending[i][1];
                mapping.Key = pending[i][2];
                mapping.RecalculateParents(ValueConverter.ToInteger(pending[i][0]), DataSource, filterTable, StringResolver.ResolveString(-1195688296), pending[i][3]);
            }
            filterTable.AcceptChanges();
        }
        return filterTable;
    }

    private void LoadRelatedFlags(DataTable table)
    {
        keyPairs = LookupTables2.GetTertiaryCodeMap();
        table.BeginLoadData();
        List<int> changedRows = new List<int>();
        foreach (KeyValuePair<string, string> pair in keyPairs)
        {
            DataRow[] drsSource = table.Select(StringResolver.ResolveString(-1195689197) + SqlEscaper.Escape(pair.Value) + StringResolver.ResolveString(-1195674986));
            DataRow[] drsTarget = table.Select(StringResolver.ResolveString(-1195689197) + SqlEscaper.Escape(pair.Key) + StringResolver.ResolveString(-1195692396));
            for (int i = 0; i < ChildTable.Rows.Count; i++)
            {
                string suffix = ValueConverter.ToText(ChildTable.Rows[i][StringResolver.ResolveString(-1195675901)]);
                bool flagged = false;
                for (int j = 0; j < drsSource.Length; j++)
                {
                    if (ValueConverter.ToBoolean(drsSource[j][StringResolver.ResolveString(-1195702602) + suffix]))
                    {
                        flagged = true;
                        break;
                    }
                }
                if (flagged)
                {
                    for (int j = 0; j < drsTarget.Length; j++)
                    {
                        if (ValueConverter.IsEmpty(drsTarget[j][StringResolver.ResolveString(-1195702538) + suffix]))
                        {
                            drsTarget[j][StringResolver.ResolveString(-1195702538) + suffix] = 0;
                            drsTarget[j][StringResolver.ResolveString(-1195702602) + suffix] = true;
                            changedRows.Add(ValueConverter.ToInteger(drsTarget[j][StringResolver.ResolveString(-1195682983)]));
                        }
                    }
                }
            }
        }
        table.EndLoadData();
        for (int i = 0; i < changedRows.Count; i++)
        {
            RecalculateRow(changedRows[i], table, string.Empty);
        }
        table.AcceptChanges();
    }

    #endregion

    #region Events

    private void BuildContextMenu()
    {
        for (int i = 0; i < ChildTable.Rows.Count; i++)
        {
            DataRow calDr = ChildTable.Rows[i];
            RadMenuItem menuItem = new RadMenuItem(ValueConverter.ToText(calDr[StringResolver.ResolveString(-1195704153)]), ValueConverter.ToText(calDr[StringResolver.ResolveString(-1195702555)]));
            menuItem.Click += new EventHandler(OnMenuItemClick);
            gridMenu.Items.Add(menuItem);
        }
        RadMenuItem clearItem = new RadMenuItem(StringResolver.ResolveString(-1195672510), StringResolver.ResolveString(-1195673055));
        clearItem.Click += new EventHandler(OnMenuItemClick);
        gridMenu.Items.Add(clearItem);
    }

    private void ShowHeaderMenu(object sender, FarPoint.Win.Spread.CellClickEventArgs e)
    {
        if (e.Button == MouseButtons.Right && e.ColumnHeader && headerToggle.ToggleState == ToggleState.On)
        {
            selectedCell = spreadSheet.ActiveSheet.ColumnHeader.Cells[e.Row, e.Column];
            GetAbsoluteLocation(this);
            for (int i = 0; i < this.gridMenu.Items.Count; i++)
            {
                this.gridMenu.Items[i].Enabled = true;
            }
            for (int i = 0; i < this.spreadSheet.ActiveSheet.ColumnCount; i++)
            {
                string tag = ValueConverter.ToText(this.spreadSheet.ActiveSheet.ColumnHeader.Cells[0, i].Tag);
                if (tag != string.Empty)
                {
                    for (int j = 0; j < this.gridMenu.Items.Count - 1; j++)
                    {
                        if (ValueConverter.ToText(this.gridMenu.Items[j].Tag) == tag)
                        {
                            this.gridMenu.Items[j].Enabled = false;
                        }
                    }
                }
            }
            this.gridMenu.Show(Cursor.Position);
        }
    }

    private void OnMenuItemClick(object sender, EventArgs e)
    {
        RadMenuItem menuItem = sender as RadMenuItem;
        if (selectedCell != null)
        {
            if (ValueConverter.ToText(menuItem.Tag) == StringResolver.ResolveString(-1195673055))
            {
                ClearCell(selectedCell);
                return;
            }
            MarkCell(selectedCell, ValueConverter.ToText(menuItem.Tag), menuItem.Text);
        }
    }

    private void ResetAndEnableTree(object sender, EventArgs e)
    {
        CaptureSheetTags();
        ContextTree.Enabled = true;
    }
    private void DisableTree(object sender, EventArgs e)
    {
        ContextTree.Enabled = false;
    }
    private void GuardHeaderToggle(object sender, StateChangingEventArgs args)
    {
        if (headerToggle.Focused && args.NewValue == ToggleState.Off)
        {
            args.Cancel = true;
        }
    }
    private void GuardGroupToggle(object sender, StateChangingEventArgs args)
    {
        if (groupToggle.Focused && args.NewValue == ToggleState.Off)
        {
            args.Cancel = true;
        }
    }
    private void SyncGroupToggleOff(object sender, StateChangedEventArgs args)
    {
        if (groupToggle.ToggleState == ToggleState.On)
        {
            headerToggle.ToggleStateChanged -= new StateChangedEventHandler(SyncHeaderToggleOff);
            headerToggle.ToggleState = ToggleState.Off;
            headerToggle.ToggleStateChanged += new StateChangedEventHandler(SyncHeaderToggleOff);
        }
    }
    private void SyncHeaderToggleOff(object sender, StateChangedEventArgs args)
    {
        if (headerToggle.ToggleState == ToggleState.On)
        {
            groupToggle.ToggleStateChanged -= new StateChangedEventHandler(SyncGroupToggleOff);
            groupToggle.ToggleState = ToggleState.Off;
            groupToggle.ToggleStateChanged += new StateChangedEventHandler(SyncGroupToggleOff);
            FlashHeaders(!ApplyStoredTags());
        }
    }
    private void ConfigureScreenTip(object sender, ScreenTipNeededEventArgs args)
    {
        args.Delay = 50;
        RadOffice2007ScreenTipElement screenTip = new RadOffice2007ScreenTipElement();
        screenTip.CaptionLabel.Margin = new System.Windows.Forms.Padding(3);
        screenTip.MainTextLabel.ImageAlignment = ContentAlignment.MiddleCenter;
        screenTip.MainTextLabel.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
        screenTip.MainTextLabel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);

        screenTip.CaptionLabel.Text = StringResolver.ResolveString(-1195692194);
        screenTip.MainTextLabel.Text = string.Empty;
        screenTip.EnableCustomSize = false;
        args.Item.ScreenTip = screenTip;
    }

    #endregion

    private void CaptureSheetTags()
    {
        sheetTags = new Dictionary<string, Dictionary<int, string>>();
        for (int i = 0; i < spreadSheet.Sheets.Count; i++)
        {
            FarPoint.Win.Spread.SheetView sheetView = spreadSheet.Sheets[i];
            sheetView.ColumnHeader.Rows[0].ResetBackColor();
            Dictionary<int, string> sheetPinnedColumns = new Dictionary<int, string>();
            for (int j = 0; j < sheetView.Columns.Count; j++)
            {
                string tag = ValueConverter.ToText(sheetView.ColumnHeader.Cells[0, j].Tag);
                if (tag != string.Empty)
                {
                    sheetPinnedColumns[j] = tag + StringResolver.ResolveString(-1195674890) + ValueConverter.ToText(sheetView.ColumnHeader.Cells[0, j].Text);
                    ClearCell(sheetView.ColumnHeader.Cells[0, j]);
                }
            }
            sheetTags[sheetView.SheetName] = sheetPinnedColumns;
        }
    }
    private bool ApplyStoredTags()
    {
        bool isApplied = false;
        foreach (string sheetName in sheetTags.Keys)
        {
            FarPoint.Win.Spread.SheetView sheetView = spreadSheet.Sheets[sheetName];
            if (sheetView != null)
            {
                Dictionary<int, string> sheetPinnedColumns = sheetTags[sheetName];
                foreach (int columnIndex in sheetPinnedColumns.Keys)
                {
                    string sValue = sheetPinnedColumns[columnIndex];
                    string[] arr = sValue.Split(new Char[] { '|' });
                    if (arr.Length >= 2)
                    {
                        MarkCell(sheetView.ColumnHeader.Cells[0, columnIndex], arr[0], arr[1]);
                        isApplied = true;
                    }
                }
            }
        }
        return isApplied;
    }

    private void ClearCell(FarPoint.Win.Spread.Cell column)
    {
        column.ResetText();
        column.Tag = null;
        column.ResetFont();
        column.ResetForeColor();
        column.ResetHorizontalAlignment();
        column.ResetVerticalAlignment();
    }
    private void MarkCell(FarPoint.Win.Spread.Cell column, string key, string name)
    {
        column.Text = name;
        column.Tag = key;
        column.ForeColor = Color.DarkGreen;
        column.Font = new Font(this.Font, FontStyle.Bold);
        column.HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Left;
        column.VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Top;
    }
    private void FlashHeaders(bool isBlink)
    {
        if (isBlink)
        {
            for (int i = 0; i < 5; i++)
            {
                if (i % 2 == 0)
                {
                    spreadSheet.ActiveSheet.ColumnHeader.Rows[0].BackColor = Color.Yellow;
                }
                else
                {
                    spreadSheet.ActiveSheet.ColumnHeader.Rows[0].ResetBackColor();
                }
                Application.DoEvents();
                System.Threading.Thread.Sleep(200);
            }
        }
        for (int i = 0; i < spreadSheet.Sheets.Count; i++)
        {
            spreadSheet.Sheets[i].ColumnHeader.Rows[0].BackColor = Color.Yellow;
        }
    }

    private void OnFormLoad(object sender, EventArgs e)
    {
    }

    private void OnLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        SettingsDialog frmSettings = new SettingsDialog();
        frmSettings.ShowDialog();
    }

    private void OnPlaceholderClick(object sender, EventArgs e)
    {
    }

    private void OnConfirmChanged(object sender, EventArgs e)
    {
        if (!confirmCheckBox.Checked)
        {
            CommitPendingChanges();
        }
        this.Owner.SetShowDetails(confirmCheckBox.Checked);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
}
