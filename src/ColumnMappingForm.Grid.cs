/*
 * Rebuilds the form's RadGridView from scratch on every call to BuildGrid. The old grid is taken
 * out of footerPanel and disposed, page data is reinitialized, and a new grid is configured, given
 * its event handlers and docked back into footerPanel. Edits in non-fixed columns are screened in
 * CellBeginEdit, where flagged rows are blocked. Some row kinds open a ValueEditDialog whose
 * results are written to the edited row and related rows through SetFactValue, and other rows get
 * a drop-down editor. CellEndEdit normalizes the committed value, then either records it in
 * valueMap or calls RecalculateParents. Header cells of non-fixed columns get hosted text boxes
 * and buttons on each formatting pass, and DisposeHeaderItem releases the old ones. Columns below
 * fixedColumnCount cannot be moved.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Telerik.WinControls;
using Telerik.WinControls.UI;
using Telerik.WinControls.Data;

public sealed partial class ColumnMappingForm : RadForm
{
    /// <summary>
    /// Can be called repeatedly. Each call builds a brand-new grid and attaches the handlers to
    /// that instance only, so handlers never pile up across rebuilds. Anything elsewhere that still
    /// holds the previous DataGrid reference is left pointing at a disposed control.
    /// </summary>
    public void BuildGrid()
    {
        // The grid is detached from its parent before it is disposed, so footerPanel never holds a
        // disposed child. Any exception from the removal is swallowed so the rebuild always
        // continues.
        try
        {
            this.footerPanel.Controls.Remove(DataGrid);
        }
        catch
        {
            // Ignore
        }
        // On a first build where DataGrid is still null, the Dispose call throws
        // NullReferenceException. The catch absorbs it, and the field is already null in that case
        // anyway.
        try
        {
            DataGrid.Dispose();
            DataGrid = null;
        }
        catch
        {
            //Ignore
        }
        // Runs while no live grid exists, so none of the grid handlers below can fire during it.
        InitializePageData();
        DataGrid = new RadGridView();
        this.DataGrid.BackColor = Color.FromArgb(233, 240, 249);
        this.DataGrid.Cursor = Cursors.Default;
        this.DataGrid.Dock = DockStyle.Fill;
        // The font family name comes from a resolved string; only the 8.25-point size is fixed
        // here.
        this.DataGrid.Font = new System.Drawing.Font(StringResolver.ResolveString(-1195683784), 8.25F);
        this.DataGrid.ForeColor = Color.Black;
        this.DataGrid.ImeMode = ImeMode.NoControl;
        this.DataGrid.Location = new System.Drawing.Point(0, 0);
        // There is no blank new-row line, so rows come only from the data source. Column
        // reordering is enabled on both the template and the grid, but the CollectionChanging
        // handler further down still cancels any move that touches the fixed columns.
        this.DataGrid.MasterTemplate.AllowAddNewRow = false;
        this.DataGrid.MasterTemplate.AllowDragToGroup = false;
        this.DataGrid.MasterTemplate.AllowColumnReorder = true;
        this.DataGrid.AllowColumnReorder = true;
        this.DataGrid.MasterTemplate.EnableFiltering = true;
        // gridTemplate becomes a child template of the master template. This is the hierarchy that
        // ExpandCollapse opens for the first row after binding.
        this.DataGrid.MasterTemplate.Templates.AddRange(new GridViewTemplate[] { gridTemplate });
        this.DataGrid.Name = StringResolver.ResolveString(-1195686814);
        this.DataGrid.RightToLeft = RightToLeft.No;
        this.DataGrid.RootElement.ForeColor = Color.Black;
        this.DataGrid.ShowGroupPanel = false;
        // Because Dock is Fill, the parent's layout decides the real size once the grid is added
        // to footerPanel.
        this.DataGrid.Size = new System.Drawing.Size(643, 584);
        this.DataGrid.TabIndex = 0;
        this.DataGrid.Text = StringResolver.ResolveString(-1195683046);
        this.DataGrid.Click += new System.EventHandler(this.HidePopupTrees);
        // After each data binding, the first row is expanded and its values are loaded.
        // NavigateToRow with Prefix and Mode runs only when IsConfirmed is true.
        this.DataGrid.DataBindingComplete += (sender, e) =>
        {
            // An empty grid returns at once, so Rows[0] is never read when there are no rows and
            // no navigation happens.
            if (DataGrid.Rows.Count == 0)
            {
                return;
            }
            ExpandCollapse(DataGrid.Rows[0], true);
            // LoadRowValues runs inside DeferRefresh, so the grid repaints once when the scope is
            // disposed rather than after every cell change.
            using (var defer = DataGrid.DeferRefresh())
            {
                LoadRowValues(DataGrid.Rows[0]);
            }
            if (IsConfirmed)
            {
                NavigateToRow(Prefix, Mode);
            }
        };
        this.DataGrid.MouseMove += new System.Windows.Forms.MouseEventHandler(this.DataGrid_MouseMove);
        // Only columns at or after fixedColumnCount are handled; fixed columns fall through to the
        // grid's normal editing. Checks run in this order: the cell Tag test with a warning, the
        // silent row-flag cancellation, three dialog branches chosen by the row's type text, and
        // finally the drop-down editor setup.
        this.DataGrid.CellBeginEdit += (sender, e) =>
        {
            if (e.Column.Index >= fixedColumnCount)
            {
                // When the cell's Tag text equals the resolved marker, the user is warned and the
                // edit is cancelled before any bound row data is read.
                if (ValueConverter.ToText(e.Row.Cells[e.ColumnIndex].Tag) == StringResolver.ResolveString(-1195673964))
                {
                    Dialogs.ShowWarning(StringResolver.ResolveString(-1195673959));
                    e.Cancel = true;
                    return;
                }

                string colNm = e.Column.Name;

                // A direct cast is used, so a null bound item stays null and is caught by the test
                // below. A bound item of another type would throw InvalidCastException here
                // instead.
                DataRowView dr = (DataRowView)e.Row.DataBoundItem;

                // Because && binds tighter than ||, the test reads A || B || (C && !D) ||
                // token-type. The type check therefore stands on its own and is not tied to the
                // third flag. For example, with the third flag true, the fourth true and a
                // non-token type, editing goes on. The same four flag columns pick the row colours
                // in RowFormatting.
                if (dr == null
                    || ValueConverter.ToBoolean(dr[StringResolver.ResolveString(-1195675212)])
                    || ValueConverter.ToBoolean(dr[StringResolver.ResolveString(-1195675227)])
                    || (ValueConverter.ToBoolean(dr[StringResolver.ResolveString(-1195675221)]) && !ValueConverter.ToBoolean(dr[StringResolver.ResolveString(-1195675259)])
                        || TaxonomyLoader.IsTokenType(ValueConverter.ToText(dr[StringResolver.ResolveString(-1195674004)]))))
                {
                    e.Cancel = true;
                }
                else if (ValueConverter.ToText(dr[StringResolver.ResolveString(-1195686680)]).ToString() == StringResolver.ResolveString(-1195673734))
                {
                    // Cancelling stops the inline editor from opening; the dialog below takes its
                    // place. None of the dialog branches add to valueMap or call
                    // RecalculateParents themselves.
                    e.Cancel = true;

                    GridViewRowInfo rowX = null;
                    GridViewRowInfo rowDeb = null;
                    // Either out row may come back null. A missing row contributes an empty string
                    // to the dialog and is skipped when results are written.
                    FindTotalRows(e.Row, out rowX, out rowDeb);

                    string strX, strDeb;
                    strX = rowX != null ? ValueConverter.ToText(rowX.Cells[colNm].Value) : string.Empty;
                    strDeb = rowDeb != null ? ValueConverter.ToText(rowDeb.Cells[colNm].Value) : string.Empty;

                    // The arguments go in the order current value, then strDeb, then strX, which
                    // is not the order the rows were found in.
                    ValueEditDialog f_keynew = new ValueEditDialog(ValueEditDialog.EditDialogKind.PreAdjust, ValueConverter.ToText(e.Row.Cells[colNm].Value), strDeb, strX);
                    DialogResult dlgRes = f_keynew.ShowDialog();
                    Dictionary<string, string> diKeys = f_keynew.ResultValues;

                    // Yes writes only the edited row. OK also writes rowX and rowDeb, each from
                    // its own result key in diKeys.
                    if (dlgRes == DialogResult.Yes || dlgRes == DialogResult.OK)
                    {
                        // The grid cell is updated first and then the backing fact through
                        // SetFactValue. SetFactValue gets the row's integer id column, BaseTable,
                        // two text columns, the column name and the value. The last two arguments
                        // are null here, whereas CellEndEdit passes two row values in those
                        // places.
                        e.Row.Cells[colNm].Value = diKeys[StringResolver.ResolveString(-1195686665)];

                        SetFactValue(ValueConverter.ToInteger(dr[StringResolver.ResolveString(-1195682983)]), DataStore.BaseTable
                            , ValueConverter.ToText(dr[StringResolver.ResolveString(-1195686680)]), ValueConverter.ToText(dr[StringResolver.ResolveString(-1195686015)]), colNm, diKeys[StringResolver.ResolveString(-1195686665)], null, null);

                        if (dlgRes == DialogResult.OK)
                        {
                            if (rowX != null)
                            {
                                // The related rows are read through their grid cells, not a
                                // DataRowView, so their id and text columns must exist as grid
                                // columns.
                                SetFactValue(ValueConverter.ToInteger(rowX.Cells[StringResolver.ResolveString(-1195682983)].Value), DataStore.BaseTable
                                    , ValueConverter.ToText(rowX.Cells[StringResolver.ResolveString(-1195686680)].Value), ValueConverter.ToText(rowX.Cells[StringResolver.ResolveString(-1195686015)].Value), colNm, diKeys[StringResolver.ResolveString(-1195673792)], null, null);
                                rowX.Cells[colNm].Value = diKeys[StringResolver.ResolveString(-1195673792)];
                            }

                            if (rowDeb != null)
                            {
                                SetFactValue(ValueConverter.ToInteger(rowDeb.Cells[StringResolver.ResolveString(-1195682983)].Value), DataStore.BaseTable
                                    , ValueConverter.ToText(rowDeb.Cells[StringResolver.ResolveString(-1195686680)].Value), ValueConverter.ToText(rowDeb.Cells[StringResolver.ResolveString(-1195686015)].Value), colNm, diKeys[StringResolver.ResolveString(-1195673803)], null, null);
                                rowDeb.Cells[colNm].Value = diKeys[StringResolver.ResolveString(-1195673803)];
                            }
                        }
                    }
                }
                else if (TaxonomyLoader.IsDurationType(ValueConverter.ToText(dr[StringResolver.ResolveString(-1195674004)])))
                {
                    // Same flow as the previous branch, with two differences: the related rows
                    // come from FindSpecialChildRows and the dialog is opened as MoneyType.
                    e.Cancel = true;

                    GridViewRowInfo rowX = null;
                    GridViewRowInfo rowDeb = null;
                    FindSpecialChildRows(e.Row, out rowX, out rowDeb);

                    string strX, strDeb;
                    strX = rowX != null ? ValueConverter.ToText(rowX.Cells[colNm].Value) : string.Empty;
                    strDeb = rowDeb != null ? ValueConverter.ToText(rowDeb.Cells[colNm].Value) : string.Empty;

                    ValueEditDialog f_keynew = new ValueEditDialog(ValueEditDialog.EditDialogKind.MoneyType, ValueConverter.ToText(e.Row.Cells[colNm].Value), strDeb, strX);
                    DialogResult dlgRes = f_keynew.ShowDialog();
                    Dictionary<string, string> diKeys = f_keynew.ResultValues;

                    if (dlgRes == DialogResult.Yes || dlgRes == DialogResult.OK)
                    {
                        e.Row.Cells[colNm].Value = diKeys[StringResolver.ResolveString(-1195686665)];

                        SetFactValue(ValueConverter.ToInteger(dr[StringResolver.ResolveString(-1195682983)]), DataStore.BaseTable
                            , ValueConverter.ToText(dr[StringResolver.ResolveString(-1195686680)]), ValueConverter.ToText(dr[StringResolver.ResolveString(-1195686015)]), colNm, diKeys[StringResolver.ResolveString(-1195686665)], null, null);

                        // When the edited row's column equals the resolved value, the accepted
                        // value is kept in DataStore.LastEditedValue. The date-type branch below
                        // passes that value as its dialog's first argument.
                        if (ValueConverter.ToText(dr[StringResolver.ResolveString(-1195686680)]) == StringResolver.ResolveString(-1195673797))
                        {
                            DataStore.LastEditedValue = diKeys[StringResolver.ResolveString(-1195686665)];
                        }

                        if (dlgRes == DialogResult.OK)
                        {
                            if (rowX != null)
                            {
                                SetFactValue(ValueConverter.ToInteger(rowX.Cells[StringResolver.ResolveString(-1195682983)].Value), DataStore.BaseTable
                                    , ValueConverter.ToText(rowX.Cells[StringResolver.ResolveString(-1195686680)].Value), ValueConverter.ToText(rowX.Cells[StringResolver.ResolveString(-1195686015)].Value), colNm, diKeys[StringResolver.ResolveString(-1195673792)], null, null);
                                rowX.Cells[colNm].Value = diKeys[StringResolver.ResolveString(-1195673792)];
                            }

                            // rowDeb is written only while DataStore.CascadeSetting is 0. For any
                            // other setting it keeps its old value even when OK is chosen.
                            if (rowDeb != null && DataStore.CascadeSetting == 0)
                            {
                                SetFactValue(ValueConverter.ToInteger(rowDeb.Cells[StringResolver.ResolveString(-1195682983)].Value), DataStore.BaseTable
                                    , ValueConverter.ToText(rowDeb.Cells[StringResolver.ResolveString(-1195686680)].Value), ValueConverter.ToText(rowDeb.Cells[StringResolver.ResolveString(-1195686015)].Value), colNm, diKeys[StringResolver.ResolveString(-1195673803)], null, null);
                                rowDeb.Cells[colNm].Value = diKeys[StringResolver.ResolveString(-1195673803)];
                            }
                        }
                    }
                }
                else if (TaxonomyLoader.IsDateTypeName(ValueConverter.ToText(dr[StringResolver.ResolveString(-1195674004)])))
                {
                    // Up to four related rows are updated here. rowReduction's value is passed to
                    // the dialog on its own. rowX and rowDeb are joined by the resolved separator
                    // and trimmed at both ends, then the separator and strAddition are appended.
                    // For example, "a", "b" and "c" become "a" + sep + "b" + sep + "c".
                    e.Cancel = true;

                    GridViewRowInfo rowX = null;
                    GridViewRowInfo rowDeb = null;
                    GridViewRowInfo rowAddition = null;
                    GridViewRowInfo rowReduction = null;
                    FindChildRowsByKey(e.Row, out rowX, out rowDeb, out rowAddition, out rowReduction);

                    string strX, strDeb, strAddition, strReduction;
                    strX = rowX != null ? ValueConverter.ToText(rowX.Cells[colNm].Value) : string.Empty;
                    strDeb = rowDeb != null ? ValueConverter.ToText(rowDeb.Cells[colNm].Value) : string.Empty;
                    strAddition = rowAddition != null ? ValueConverter.ToText(rowAddition.Cells[colNm].Value) : string.Empty;
                    strReduction = rowReduction != null ? ValueConverter.ToText(rowReduction.Cells[colNm].Value) : string.Empty;

                    // DataStore.LastEditedValue holds whatever the duration branch last stored, or
                    // its starting value if that branch has not accepted an edit yet.
                    ValueEditDialog f_keynew = new ValueEditDialog(DataStore.LastEditedValue, ValueConverter.ToText(e.Row.Cells[colNm].Value), strReduction
                        , (strX + StringResolver.ResolveString(-1195682301) + strDeb).Trim() + StringResolver.ResolveString(-1195682301) + strAddition);
                    DialogResult dlgRes = f_keynew.ShowDialog();
                    Dictionary<string, string> diKeys = f_keynew.ResultValues;

                    if (dlgRes == DialogResult.Yes || dlgRes == DialogResult.OK)
                    {
                        e.Row.Cells[colNm].Value = diKeys[StringResolver.ResolveString(-1195686665)];

                        SetFactValue(ValueConverter.ToInteger(dr[StringResolver.ResolveString(-1195682983)]), DataStore.BaseTable
                            , ValueConverter.ToText(dr[StringResolver.ResolveString(-1195686680)]), ValueConverter.ToText(dr[StringResolver.ResolveString(-1195686015)]), colNm, diKeys[StringResolver.ResolveString(-1195686665)], null, null);

                        if (dlgRes == DialogResult.OK)
                        {
                            if (rowX != null)
                            {
                                // When rowX exists but neither rowDeb nor rowAddition does, rowX
                                // receives the three results from the rowX, rowDeb and rowAddition
                                // keys, joined by the separator and trimmed. The values that had
                                // no row of their own are thus folded into rowX. The reduction
                                // result is never folded in.
                                if (rowDeb == null && rowAddition == null)
                                {
                                    string strCombined = ((diKeys[StringResolver.ResolveString(-1195673849)] + StringResolver.ResolveString(-1195682301) + diKeys[StringResolver.ResolveString(-1195673845)]).Trim()
                                        + StringResolver.ResolveString(-1195682301) + diKeys[StringResolver.ResolveString(-1195673601)]).Trim();
                                    SetFactValue(ValueConverter.ToInteger(rowX.Cells[StringResolver.ResolveString(-1195682983)].Value), DataStore.BaseTable
                                        , ValueConverter.ToText(rowX.Cells[StringResolver.ResolveString(-1195686680)].Value), ValueConverter.ToText(rowX.Cells[StringResolver.ResolveString(-1195686015)].Value), colNm
                                        , strCombined, null, null);
                                    rowX.Cells[colNm].Value = strCombined;
                                }
                                else
                                {
                                    SetFactValue(ValueConverter.ToInteger(rowX.Cells[StringResolver.ResolveString(-1195682983)].Value), DataStore.BaseTable
                                        , ValueConverter.ToText(rowX.Cells[StringResolver.ResolveString(-1195686680)].Value), ValueConverter.ToText(rowX.Cells[StringResolver.ResolveString(-1195686015)].Value), colNm, diKeys[StringResolver.ResolveString(-1195673849)], null, null);
                                    rowX.Cells[colNm].Value = diKeys[StringResolver.ResolveString(-1195673849)];
                                }
                            }

                            // Each related row that was found receives its own diKeys entry;
                            // rowReduction reads a key that none of the other rows use.
                            if (rowDeb != null)
                            {
                                SetFactValue(ValueConverter.ToInteger(rowDeb.Cells[StringResolver.ResolveString(-1195682983)].Value), DataStore.BaseTable
                                    , ValueConverter.ToText(rowDeb.Cells[StringResolver.ResolveString(-1195686680)].Value), ValueConverter.ToText(rowDeb.Cells[StringResolver.ResolveString(-1195686015)].Value), colNm, diKeys[StringResolver.ResolveString(-1195673845)], null, null);
                                rowDeb.Cells[colNm].Value = diKeys[StringResolver.ResolveString(-1195673845)];
                            }

                            if (rowAddition != null)
                            {
                                SetFactValue(ValueConverter.ToInteger(rowAddition.Cells[StringResolver.ResolveString(-1195682983)].Value), DataStore.BaseTable
                                    , ValueConverter.ToText(rowAddition.Cells[StringResolver.ResolveString(-1195686680)].Value), ValueConverter.ToText(rowAddition.Cells[StringResolver.ResolveString(-1195686015)].Value), colNm, diKeys[StringResolver.ResolveString(-1195673601)], null, null);
                                rowAddition.Cells[colNm].Value = diKeys[StringResolver.ResolveString(-1195673601)];
                            }

                            if (rowReduction != null)
                            {
                                SetFactValue(ValueConverter.ToInteger(rowReduction.Cells[StringResolver.ResolveString(-1195682983)].Value), DataStore.BaseTable
                                    , ValueConverter.ToText(rowReduction.Cells[StringResolver.ResolveString(-1195686680)].Value), ValueConverter.ToText(rowReduction.Cells[StringResolver.ResolveString(-1195686015)].Value), colNm, diKeys[StringResolver.ResolveString(-1195673629)], null, null);
                                rowReduction.Cells[colNm].Value = diKeys[StringResolver.ResolveString(-1195673629)];
                            }
                        }
                    }
                }
                else
                {
                    // The pre-edit value is kept so CellEndEdit can tell whether the committed
                    // value differs before it applies scope scaling.
                    lastValue = e.Row.Cells[colNm].Value;

                    // This step applies only when the editor chosen for the cell is a drop-down.
                    // The list is bound to editorItems, and when that is a DataTable its first
                    // column is shown. DropDownList style allows only picking from the list, not
                    // typing free text.
                    RadDropDownListEditor editor = DataGrid.ActiveEditor as RadDropDownListEditor;
                    if (editor != null)
                    {
                        RadDropDownListEditorElement ddlEd = (RadDropDownListEditorElement)editor.EditorElement;
                        ddlEd.DataSource = editorItems;

                        if (editorItems is DataTable)
                        {
                            ddlEd.DisplayMember = ((DataTable)editorItems).Columns[0].ColumnName;
                        }
                        ddlEd.DropDownStyle = RadDropDownStyle.DropDownList;
                    }
                }
            }
        };

        // The whole handler runs inside DeferRefresh, so the several cell changes below cause a
        // single repaint.
        this.DataGrid.CellEndEdit += (sender, e) =>
        {
            using (var defer = DataGrid.DeferRefresh())
            {
                isEditing = true;
                // Records the vertical scroll position at the time of the edit. DataStore.IsDirty2
                // is set for every ended edit, including ones in fixed columns and ones that did
                // not change the value.
                editIndex = this.DataGrid.TableElement.VScrollBar.Value;
                DataStore.IsDirty2 = true;

                if (e.Column.Index >= fixedColumnCount)
                {
                    // Any exception in this block is swallowed, and that includes a
                    // NullReferenceException from a null dr. In that case the cell keeps whatever
                    // the steps before the failure left, and the recalculation step is skipped.
                    try
                    {
                        DataRowView dr = e.Row.DataBoundItem as DataRowView;

                        // For this type the value is read as a date. A result in year 1800 or
                        // earlier, such as year 0001, clears the cell to DBNull. Later dates are
                        // rewritten using the resolved format string.
                        if (TaxonomyLoader.IsNoFlag(ValueConverter.ToText(dr[StringResolver.ResolveString(-1195674004)])))
                        {
                            DateTime dtParsed = ValueConverter.ToDateTime(e.Value);

                            if (dtParsed.Year > 1800)
                            {
                                e.Row.Cells[e.ColumnIndex].Value
                                    = dtParsed.ToString(StringResolver.ResolveString(-1195673635));
                            }
                            else
                            {
                                e.Row.Cells[e.ColumnIndex].Value = System.DBNull.Value;
                            }
                        }
                        else if (TaxonomyLoader.IsStringType(ValueConverter.ToText(dr[StringResolver.ResolveString(-1195674004)])) && ValueConverter.ToInteger(DataStore.ScopeDropDown.SelectedItem.Value) > 1 && !ValueConverter.IsEmpty(e.Value))
                        {
                            // The entered number is multiplied by the scope drop-down's value; for
                            // example, 2.5 with a scope of 1000 becomes 2500. Scaling is skipped
                            // when the value equals lastValue, so a cell committed unchanged is
                            // not multiplied a second time.
                            if (lastValue == null || !lastValue.Equals(e.Value))
                            {
                                e.Row.Cells[e.ColumnIndex].Value
                                    = ValueConverter.ToDecimal(e.Value) * ValueConverter.ToInteger(DataStore.ScopeDropDown.SelectedItem.Value);
                            }
                        }

                        // SetFactValue receives the cell value after the date or scale conversion
                        // above, together with two more columns from the bound row.
                        SetFactValue(ValueConverter.ToInteger(dr[StringResolver.ResolveString(-1195682983)]), DataStore.BaseTable
                            , ValueConverter.ToText(dr[StringResolver.ResolveString(-1195686680)]), ValueConverter.ToText(dr[StringResolver.ResolveString(-1195686015)]), e.Column.Name, e.Row.Cells[e.ColumnIndex].Value
                            , dr[StringResolver.ResolveString(-1195686861)], dr[StringResolver.ResolveString(-1195686870)]);

                        // In details mode the change is only recorded in valueMap under id,
                        // FilterText and column name joined by a separator; otherwise parent
                        // totals are recalculated at once. The lock button handler rebuilds keys
                        // of this same shape to remove a column's entries.
                        if (dataAccess.GetShowDetails())
                        {
                            valueMap.Add(
                                ValueConverter.ToText(dr[StringResolver.ResolveString(-1195682983)]) + StringResolver.ResolveString(-1195673652) + FilterText + StringResolver.ResolveString(-1195673652) + e.Column.Name
                                , FilterText + StringResolver.ResolveString(-1195673676) + e.Column.Name
                            );
                        }
                        else
                        {
                            RecalculateParents(ValueConverter.ToInteger(dr[StringResolver.ResolveString(-1195682983)]), PageTable, DataStore.BaseTable, FilterText
                                , e.Column.Name);
                        }
                    }
                    catch
                    {
                        // do nothing
                    }
                }
            }
        };

        this.DataGrid.CellFormatting += new Telerik.WinControls.UI.CellFormattingEventHandler(DataGrid_CellFormatting);
        this.DataGrid.EditorRequired += new EditorRequiredEventHandler(DataGrid_EditorRequired);

        // Grid row elements are reused while scrolling, so every path here either sets or resets
        // the local fill. Without that, a colour from one row would carry over to another.
        this.DataGrid.RowFormatting += (sender, parameters) =>
        {
            // Hot-tracked, current and selected rows drop any local fill so the theme's highlight
            // shows through.
            if (parameters.RowElement.RowVisualState == GridRowElement.RowVisualStates.HotTracking || parameters.RowElement.RowVisualState == GridRowElement.RowVisualStates.Current || parameters.RowElement.RowVisualState == GridRowElement.RowVisualStates.Selected)
            {
                parameters.RowElement.ResetValue(LightVisualElement.DrawFillProperty, Telerik.WinControls.ValueResetFlags.Local);
                parameters.RowElement.ResetValue(LightVisualElement.NumberOfColorsProperty, Telerik.WinControls.ValueResetFlags.Local);
                parameters.RowElement.ResetValue(VisualElement.BackColorProperty, Telerik.WinControls.ValueResetFlags.Local);
            }
            else
            {
                // Priority runs gray, then pink, then cyan. A row with both the fourth and third
                // flags set to 1 is pink because the fourth flag is checked first. Rows with none
                // of the flags lose any local colour.
                if (ValueConverter.ToInteger(parameters.RowElement.RowInfo.Cells[StringResolver.ResolveString(-1195675212)].Value) == 1 ||
                    ValueConverter.ToInteger(parameters.RowElement.RowInfo.Cells[StringResolver.ResolveString(-1195675227)].Value) == 1)
                {
                    parameters.RowElement.DrawFill = true;
                    parameters.RowElement.NumberOfColors = 1;
                    parameters.RowElement.BackColor = Color.FromArgb(242, 242, 242);
                }
                else if (ValueConverter.ToInteger(parameters.RowElement.RowInfo.Cells[StringResolver.ResolveString(-1195675259)].Value) == 1)
                {
                    parameters.RowElement.DrawFill = true;
                    parameters.RowElement.NumberOfColors = 1;
                    parameters.RowElement.BackColor = Color.FromArgb(254, 236, 244);
                }
                else if (ValueConverter.ToInteger(parameters.RowElement.RowInfo.Cells[StringResolver.ResolveString(-1195675221)].Value) == 1)
                {
                    parameters.RowElement.DrawFill = true;
                    parameters.RowElement.NumberOfColors = 1;
                    parameters.RowElement.BackColor = Color.LightCyan;
                }
                else
                {
                    parameters.RowElement.ResetValue(LightVisualElement.DrawFillProperty, Telerik.WinControls.ValueResetFlags.Local);
                    parameters.RowElement.ResetValue(LightVisualElement.NumberOfColorsProperty, Telerik.WinControls.ValueResetFlags.Local);
                    parameters.RowElement.ResetValue(VisualElement.BackColorProperty, Telerik.WinControls.ValueResetFlags.Local);
                }
            }
        };

        this.DataGrid.CellDoubleClick += new GridViewCellEventHandler(DataGrid_CellClick);

        this.DataGrid.ViewCellFormatting += (sender, e) =>
        {
            // Everything past the first two child elements is removed and disposed before new
            // items are added. Because cell elements are reused and this handler adds fresh hosted
            // controls on each pass, leaving out this step would stack controls in the header on
            // every repaint.
            for (int itm = e.CellElement.Children.Count - 1; itm >= 2; itm--)
            {
                RadElement removed = e.CellElement.Children[itm];
                e.CellElement.Children.RemoveAt(itm);
                DisposeHeaderItem(removed);
            }

            // The column name is compared in lower case, so the match ignores the column's casing.
            if (e.Column.Name.ToLower() == StringResolver.ResolveString(-1195674504) && e.CellElement is GridHeaderCellElement)
            {
                RadButton rbt = new RadButton();
                rbt.Text = StringResolver.ResolveString(-1195674518);

                RadHostItem item = new RadHostItem(rbt);
                item.PositionOffset = new SizeF(new PointF(0, 0));
                e.CellElement.Children.Add(item);
            }
            else if (e.Column.Index >= fixedColumnCount
                && e.CellElement is GridHeaderCellElement && e.CellElement.Children.Count == 2)
            {
                string strHeader = ValueConverter.ToText(e.CellElement.Value).TrimStart();

                string[] objPages = strHeader.Split('\n');

                // One read-only text box is made for each of levelCount levels, holding the
                // matching line of the header text, or empty when the header has fewer lines. Box
                // k sits at y = k*20 + 28, so levels 0, 1 and 2 land at 28, 48 and 68.
                for (int cur = 0; cur < levelCount; cur++)
                {
                    RadTextBox rtb = new RadTextBox();
                    rtb.Width = 75;

                    rtb.Text = cur < objPages.Length ? objPages[cur] : string.Empty;
                    rtb.Text = rtb.Text;
                    // A level whose text starts with the resolved prefix is shown in green.
                    if (rtb.Text.StartsWith(StringResolver.ResolveString(-1195674946)))
                    {
                        rtb.TextBoxElement.TextBoxItem.ForeColor = Color.Green;
                    }

                    // to show Full text in ToolTip
                    rtb.TextBoxElement.TextBoxItem.ToolTipText = rtb.Text;

                    rtb.ReadOnly = true;
                    RadHostItem item = new RadHostItem(rtb);
                    item.PositionOffset = new SizeF(new PointF(0, (float)(cur * 20 + 28)));
                    item.BringToFront();
                    e.CellElement.Children.Add(item);
                }

                RadButton rbDel = new RadButton();
                // The button's text, tooltip and image all follow the column's AllowResize state.
                // Unlike the other header buttons, its Tag holds only the column name.
                rbDel.Text = e.Column.AllowResize ? StringResolver.ResolveString(-1195674547) : StringResolver.ResolveString(-1195674555);
                rbDel.ButtonElement.ToolTipText = e.Column.AllowResize ? StringResolver.ResolveString(-1195674591) : StringResolver.ResolveString(-1195674571);
                rbDel.Image = e.Column.AllowResize ? iconList.Images[1] : iconList.Images[2];
                rbDel.TextImageRelation = TextImageRelation.ImageBeforeText;
                rbDel.Height = 16;
                rbDel.Width = 16;
                rbDel.Click += new EventHandler(OnToggleResizeClick);
                rbDel.Tag = e.Column.Name;

                RadButton rbLock = new RadButton();
                rbLock.Text = string.Empty;
                rbLock.Image = iconList.Images[0];
                rbLock.TextImageRelation = TextImageRelation.ImageBeforeText;
                rbLock.Height = 16;
                rbLock.Width = 16;
                // Runs only after the user confirms with Yes. It removes the column from the grid,
                // marks the matching BaseTable rows and saves a lock record that lists the
                // remaining non-fixed columns.
                rbLock.Click += (clickSender, clickArgs) =>
                {
                    if (Dialogs.AskYesNoInfo(StringResolver.ResolveString(-1195674205)) == DialogResult.Yes)
                    {
                        DataStore.IsDirty2 = true;

                        string[] resArr = new string[] { };
                        if (clickSender is RadButton)
                        {
                            // The Tag is split on '|', so resArr[1] is the text after the first
                            // '|'. Both a RadButton sender and a RadButtonElement sender are
                            // handled.
                            resArr = ValueConverter.ToText(((RadButton)clickSender).Tag).Split('|');
                        }
                        else
                        {
                            resArr = ValueConverter.ToText(((RadButtonElement)clickSender).Tag).Split('|');
                        }

                        DataTable dt = DataStore.BaseTable;

                        this.DataGrid.Columns.Remove(resArr[1]);

                        // The filter is built from resolved fragments, with the column name,
                        // FilterText and Key each passed through SqlEscaper.Escape before being
                        // joined in.
                        DataRow[] drRows = dt.Select(StringResolver.ResolveString(-1195672982) + SqlEscaper.Escape(resArr[1])
                            + StringResolver.ResolveString(-1195675053) + SqlEscaper.Escape(FilterText)
                            + StringResolver.ResolveString(-1195674862) + SqlEscaper.Escape(Key)
                            + StringResolver.ResolveString(-1195674653));
                        for (int idx = 0; idx < drRows.Length; idx++)
                        {
                            // Any pending valueMap entry for the row and column is dropped before
                            // the row's flag column is set to 1.
                            if (valueMap.ContainsKey(ValueConverter.ToText(drRows[idx][StringResolver.ResolveString(-1195673020)]) + StringResolver.ResolveString(-1195673652) + FilterText + StringResolver.ResolveString(-1195673652) + resArr[1]))
                            {
                                valueMap.Remove(ValueConverter.ToText(drRows[idx][StringResolver.ResolveString(-1195673020)]) + StringResolver.ResolveString(-1195673652) + FilterText + StringResolver.ResolveString(-1195673652) + resArr[1]);
                            }

                            drRows[idx][StringResolver.ResolveString(-1195674720)] = 1;
                        }

                        DataRow drInsert = dataAccess.FindFirstRow(DataStore.BaseTable, StringResolver.ResolveString(-1195675039) + SqlEscaper.Escape(Category)
                            + StringResolver.ResolveString(-1195675053) + SqlEscaper.Escape(FilterText)
                            + StringResolver.ResolveString(-1195684427) + SqlEscaper.Escape(Key)
                            + StringResolver.ResolveString(-1195684435));

                        // When no record exists for Category, FilterText and Key, a new one is
                        // added to BaseTable before its fields are filled. It gets a new GUID
                        // string, Category, a value of 1, Key, the current user and FilterText.
                        if (drInsert == null)
                        {
                            drInsert = DataStore.BaseTable.NewRow();
                            DataStore.BaseTable.Rows.Add(drInsert);

                            drInsert[StringResolver.ResolveString(-1195675061)] = System.Guid.NewGuid().ToString();
                            drInsert[StringResolver.ResolveString(-1195686680)] = Category;
                            drInsert[StringResolver.ResolveString(-1195675077)] = 1;
                            drInsert[StringResolver.ResolveString(-1195675116)] = Key;
                            drInsert[StringResolver.ResolveString(-1195675131)] = DataStore.CurrentUser;
                            drInsert[StringResolver.ResolveString(-1195683505)] = FilterText;
                        }

                        // get all columns, that should be locked
                        string strLockColumn = string.Empty;
                        // This runs after the column has been removed, so the removed column is
                        // not listed. Each remaining non-fixed column name is followed by the
                        // resolved separator, and '|' is then trimmed from both ends before the
                        // list is stored and SaveMappings is called.
                        for (int cur = fixedColumnCount; cur < DataGrid.ColumnCount; cur++)
                        {
                            strLockColumn += DataGrid.Columns[cur].Name + StringResolver.ResolveString(-1195674890);
                        }

                        strLockColumn = strLockColumn.Trim('|');
                        drInsert[StringResolver.ResolveString(-1195686665)] = strLockColumn;
                        SaveMappings();
                    }
                };
                // rbLock, rbShow, rbAutoFit and rbHamChange all carry the column index and name
                // joined by the resolved separator. The click handlers read the index back from
                // the text before the first '|'.
                rbLock.Tag = e.ColumnIndex + StringResolver.ResolveString(-1195674890) + e.Column.Name;
                rbLock.ButtonElement.ToolTipText = StringResolver.ResolveString(-1195674596);
                rbLock.Left = 16;

                RadButton rbShow = new RadButton();
                rbShow.Text = string.Empty;
                rbShow.Image = iconList.Images[3];
                rbShow.TextImageRelation = TextImageRelation.ImageBeforeText;
                rbShow.Height = 16;
                rbShow.Width = 16;
                rbShow.Click += (clickSender, clickArgs) =>
                {
                    RadButton theURL = (RadButton)clickSender;
                    // The selection panel is shown before the index check, so it opens even when
                    // the handler then returns for a fixed column.
                    ShowSelectionPanel(true);

                    string strTag = ValueConverter.ToText(theURL.Tag);
                    int intColumnPos = ValueConverter.ToInteger(strTag.Substring(0, strTag.IndexOf('|')));
                    activeRowIndex = intColumnPos;
                    if (activeRowIndex < fixedColumnCount)
                    {
                        return;
                    }

                    string hdr = DataGrid.Columns[intColumnPos].HeaderText;
                    hdr = hdr.Trim();

                    string[] hdrPages = hdr.Split('\n');

                    // Header line k is searched in the tree registered under key k+1. For example,
                    // a header "X\nY" looks up "X" in level 1 and "Y" in level 2, and levels with
                    // no drop-down are skipped. levelTrees must hold every key that levelDropDowns
                    // holds, or the indexer fails.
                    for (int cur = 0; cur < hdrPages.Length; cur++)
                    {
                        string strHdrSingle = hdrPages[cur];

                        if (levelDropDowns.ContainsKey(cur + 1))
                        {
                            RadDropDownList ddlDisplayValues = levelDropDowns[cur + 1];
                            RadTreeView tvDisplayValues = levelTrees[cur + 1];
                            RadTreeNode rdNode = tvDisplayValues.Find(strHdrSingle);
                            if (rdNode != null)
                            {
                                rdNode.Selected = true;
                                ddlDisplayValues.Text = rdNode.Text;
                            }
                        }
                    }
                };
                rbShow.Tag = e.ColumnIndex + StringResolver.ResolveString(-1195674890) + e.Column.Name;
                rbShow.ButtonElement.ToolTipText = StringResolver.ResolveString(-1195674616);
                rbShow.Left = 32;

                RadButton rbShowHidden = new RadButton();
                rbShowHidden.Text = string.Empty;
                rbShowHidden.Image = iconList.Images[7];
                rbShowHidden.TextImageRelation = TextImageRelation.ImageBeforeText;
                rbShowHidden.Height = 16;
                rbShowHidden.Width = 16;
                rbShowHidden.Click += (clickSender, clickArgs) =>
                {
                    RadButton theURL = (RadButton)clickSender;

                    // FilterPanel is emptied first and then refilled by AddTreeColumns for this
                    // column. When nothing was added, a single entry with column index -1 is
                    // shown. LayoutColumnList then arranges the list against the clicked button.
                    this.FilterPanel.Controls.Clear();

                    string[] strTag = ValueConverter.ToText(theURL.Tag).Split('|');

                    int intColumnPos = ValueConverter.ToInteger(strTag[0]);
                    string strColHeader = strTag[1].Trim();
                    string strColName = strTag[2].Trim();

                    AddTreeColumns(strColName, strColHeader, intColumnPos);

                    if (this.FilterPanel.Controls.Count <= 0)
                    {
                        AddColumnEntry(StringResolver.ResolveString(-1195673055), StringResolver.ResolveString(-1195673048), -1, string.Empty);
                    }

                    LayoutColumnList(theURL);
                };
                // This Tag carries three parts, index, header text and column name, and the click
                // handler reads them by position.
                rbShowHidden.Tag = e.ColumnIndex + StringResolver.ResolveString(-1195674890) + e.Column.HeaderText + StringResolver.ResolveString(-1195674890) + e.Column.Name;
                rbShowHidden.ButtonElement.ToolTipText = StringResolver.ResolveString(-1195674397);
                rbShowHidden.Left = 48;

                RadButton rbAutoFit = new RadButton();
                rbAutoFit.Text = string.Empty;
                rbAutoFit.Image = iconList.Images[4];
                rbAutoFit.TextImageRelation = TextImageRelation.ImageBeforeText;
                rbAutoFit.Height = 16;
                rbAutoFit.Width = 16;
                rbAutoFit.Click += new EventHandler(OnRowNavigateClick);
                rbAutoFit.Tag = e.ColumnIndex + StringResolver.ResolveString(-1195674890) + e.Column.Name;
                rbAutoFit.ButtonElement.ToolTipText = StringResolver.ResolveString(-1195674417);
                rbAutoFit.Left = 64;

                // For the selected group column the button gets a different image, tooltip and a
                // fixed resolved Tag, so OnRowNavigateClick sees that marker instead of index and
                // name.
                if (e.ColumnIndex == selectedGroupIndex)
                {
                    rbAutoFit.Image = iconList.Images[6];
                    rbAutoFit.Tag = StringResolver.ResolveString(-1195674456);

                    rbAutoFit.ButtonElement.ToolTipText = StringResolver.ResolveString(-1195674469);
                }

                RadButton rbHamChange = new RadButton();
                rbHamChange.Text = string.Empty;
                rbHamChange.Image = iconList.Images[5];
                rbHamChange.TextImageRelation = TextImageRelation.ImageBeforeText;
                rbHamChange.Height = 16;
                rbHamChange.Width = 16;
                rbHamChange.Click += (clickSender, clickArgs) =>
                {
                    RadButton theURL = (RadButton)clickSender;

                    string strTag = ValueConverter.ToText(theURL.Tag);

                    int intColumnPos = ValueConverter.ToInteger(strTag.Substring(0, strTag.IndexOf('|')));
                    selectedNodeIndex = intColumnPos;

                    Point point = GetControlLocation(theURL);

                    this.bottomPanel.Visible = true;
                    this.bottomPanel.Top = point.Y + 18;
                    // Keeps bottomPanel inside the form. For example, with a form width of 800, a
                    // panel width of 300 and a button at x = 600, 600 + 300 exceeds 800, so Left
                    // becomes 500.
                    this.bottomPanel.Left = point.X + this.bottomPanel.Width > this.Width ? this.Width - this.bottomPanel.Width : point.X;
                };

                rbHamChange.Tag = e.ColumnIndex + StringResolver.ResolveString(-1195674890) + e.Column.Name;
                rbHamChange.ButtonElement.ToolTipText = StringResolver.ResolveString(-1195674251);
                // rbHamChange shares the 64-pixel slot with rbAutoFit. Once selectedGroupIndex
                // points at a non-fixed column, every other non-fixed column shows rbHamChange
                // there and hides rbAutoFit.
                rbHamChange.Left = 64;
                rbHamChange.Visible = false;

                if (selectedGroupIndex >= fixedColumnCount)
                {
                    if (e.ColumnIndex != selectedGroupIndex)
                    {
                        rbHamChange.Visible = true;
                        rbAutoFit.Visible = false;
                    }
                }

                RadTextBox rtb1 = new RadTextBox();

                rtb1.TextBoxElement.Children[2].Visibility = ElementVisibility.Collapsed;
                rtb1.Height = 20;
                rtb1.Width = 60;
                rtb1.BackColor = Color.Transparent;
                rtb1.Font = new System.Drawing
                        .Font(rtb1.Font.FontFamily, 5, FontStyle.Regular);

                // The strip behind the buttons is green-yellow only for the column at
                // selectedColumnIndex.
                if (e.ColumnIndex == selectedColumnIndex)
                {
                    rtb1.TextBoxElement.Fill.BackColor = Color.GreenYellow;
                }
                else
                {
                    rtb1.TextBoxElement.Fill.BackColor = Color.FromArgb(226, 234, 252);
                }

                rtb1.Controls.Clear();
                rtb1.Controls.Add(rbLock);
                rtb1.Controls.Add(rbDel);
                rtb1.Controls.Add(rbShow);
                rtb1.Controls.Add(rbShowHidden);
                rtb1.Controls.Add(rbAutoFit);
                rtb1.Controls.Add(rbHamChange);

                System.Windows.Forms.Label lblCounter = new System.Windows.Forms.Label();
                lblCounter.BackColor = Color.Transparent;
                // Shows the column's 1-based position among the non-fixed columns, so the column
                // at fixedColumnCount shows "1". It is placed about 10 pixels per digit from the
                // right edge: a 120-pixel column showing "12" puts it at 95.
                lblCounter.Text = (e.ColumnIndex - fixedColumnCount + 1).ToString();
                lblCounter.Anchor = AnchorStyles.Left;
                lblCounter.Left = e.Column.Width - (lblCounter.Text.Length * 10 + 5);
                lblCounter.Top = 0;
                lblCounter.Font = new System.Drawing.Font(lblCounter.Font.Name, 10, FontStyle.Bold);

                rtb1.Controls.Add(lblCounter);

                RadHostItem item1 = new RadHostItem(rtb1);

                // The button strip sits at y = 12, above the first level text box at 28.
                item1.PositionOffset = new SizeF(new PointF(0, 12));
                e.CellElement.Children.Add(item1);

                rbShow.MouseMove -= new MouseEventHandler(DataGrid_MouseMove);
                rbLock.MouseMove -= new MouseEventHandler(DataGrid_MouseMove);
                rbDel.MouseMove -= new MouseEventHandler(DataGrid_MouseMove);

                // Moving the mouse over header buttons runs the same DataGrid_MouseMove handler as
                // moving over the grid body.
                rbShow.MouseMove += new MouseEventHandler(DataGrid_MouseMove);
                rbLock.MouseMove += new MouseEventHandler(DataGrid_MouseMove);
                rbDel.MouseMove += new MouseEventHandler(DataGrid_MouseMove);
                rbAutoFit.MouseMove += new MouseEventHandler(DataGrid_MouseMove);
                rbHamChange.MouseMove += new MouseEventHandler(DataGrid_MouseMove);
                rbShowHidden.MouseMove += new MouseEventHandler(DataGrid_MouseMove);
            }
        };

        this.DataGrid.ContextMenuOpening += new Telerik.WinControls.UI.ContextMenuOpeningEventHandler(OnContextMenuOpening);
        this.DataGrid.ToolTipTextNeeded += DataGrid_ToolTipTextNeeded;
        // DataGrid_Scroll is driven by the table element's LayoutUpdated event rather than by a
        // scroll-bar event.
        this.DataGrid.TableElement.LayoutUpdated += new EventHandler(DataGrid_Scroll);

        this.DataGrid.Columns.CollectionChanging += (sender, e) =>
        {
            if (e.Action == NotifyCollectionChangedAction.Move)
            {
                // A move is cancelled when either the source or target index falls in the fixed
                // range. For example, with fixedColumnCount at 3, moving column 5 to index 2 is
                // refused but moving it to index 3 is allowed.
                if (e.OldStartingIndex < fixedColumnCount || e.NewStartingIndex < fixedColumnCount)
                {
                    e.Cancel = true;
                }
            }
        };
        this.DataGrid.Columns.CollectionChanged += new NotifyCollectionChangedEventHandler(Columns_CollectionChanged);

        this.footerPanel.Controls.Add(this.DataGrid);
        // Index 0 puts the grid at the front of the z-order. WinForms docks that control last, so
        // the Fill-docked grid takes the space left after any other docked siblings.
        this.footerPanel.Controls.SetChildIndex(this.DataGrid, 0);
        Hide_AdvHeaderButtons();

        this.DataGrid.EnableFastScrolling = true;
        // Leaves room for all level text boxes; for example, 3 levels give a 90-pixel header.
        this.DataGrid.GridElement.TableHeaderHeight = levelCount * 20 + 30;
    }

    /// <summary>
    /// Disposes the control hosted by a removed header element. Fonts of Label children, and the
    /// host's own font when such a label exists, are collected first and disposed only after the
    /// control. That case matches the button strip, whose font and label font are created per pass.
    /// Hosts without label children, such as the level text boxes, keep their fonts.
    /// </summary>
    private static void DisposeHeaderItem(RadElement element)
    {
        RadHostItem host = element as RadHostItem;
        if (host == null || host.HostedControl == null)
        {
            return;
        }
        Control hosted = host.HostedControl;
        List<Font> fonts = new List<Font>();
        foreach (Control child in hosted.Controls)
        {
            if (child is System.Windows.Forms.Label)
            {
                fonts.Add(child.Font);
            }
        }
        if (fonts.Count > 0)
        {
            fonts.Add(hosted.Font);
        }
        hosted.Dispose();
        foreach (Font font in fonts)
        {
            font.Dispose();
        }
    }

    /// <summary>
    /// Hides FilterPanel and bottomPanel, the two panels that the header buttons open.
    /// </summary>
    private void Hide_AdvHeaderButtons()
    {
        this.FilterPanel.Visible = false;
        this.bottomPanel.Visible = false;
    }
}
