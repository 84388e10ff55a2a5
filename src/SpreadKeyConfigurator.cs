/// <summary>
/// Adjusts a Spread control's editing and keyboard behaviour. ConfigureSpread makes typing replace
/// cell contents, stops text from overflowing into neighbouring cells, binds Ctrl+PageUp,
/// Ctrl+PageDown and Ctrl+A to sheet navigation and sheet selection, and attaches OnSpreadKeyDown,
/// which clears the selected cells when Delete is pressed outside edit mode.
/// </summary>
internal sealed class SpreadKeyConfigurator {
    public SpreadKeyConfigurator() {
    }

    public static void ConfigureSpread(FarPoint.Win.Spread.FpSpread spread) {
        if (spread == null) {
            return;
        }
        spread.EditModeReplace = true;
        spread.AllowCellOverflow = false;
        // These bindings apply while the focus is anywhere inside the control, not only on the
        // control itself.
        FarPoint.Win.Spread.InputMap inputMap = spread.GetInputMap(FarPoint.Win.Spread.InputMapMode.WhenAncestorOfFocused);
        spread.KeyDown += new System.Windows.Forms.KeyEventHandler(OnSpreadKeyDown);
        inputMap.Put(new FarPoint.Win.Spread.Keystroke(System.Windows.Forms.Keys.Prior, System.Windows.Forms.Keys.Control), FarPoint.Win.Spread.SpreadActions.MoveToPreviousSheet);
        inputMap.Put(new FarPoint.Win.Spread.Keystroke(System.Windows.Forms.Keys.Next, System.Windows.Forms.Keys.Control), FarPoint.Win.Spread.SpreadActions.MoveToNextSheet);
        inputMap.Put(new FarPoint.Win.Spread.Keystroke(System.Windows.Forms.Keys.A, System.Windows.Forms.Keys.Control), FarPoint.Win.Spread.SpreadActions.SelectSheet);
    }

    private static void OnSpreadKeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
        FarPoint.Win.Spread.FpSpread spread = (FarPoint.Win.Spread.FpSpread)sender;
        // Delete inside an active cell editor keeps its normal text-editing behaviour.
        if (e.KeyCode != System.Windows.Forms.Keys.Delete || spread.EditMode) {
            return;
        }
        FarPoint.Win.Spread.SheetView sheet = spread.ActiveSheet;
        FarPoint.Win.Spread.Model.CellRange[] selections = sheet.GetSelections();
        foreach (FarPoint.Win.Spread.Model.CellRange selection in selections) {
            // A negative start is treated as 0, and a negative count as the whole sheet. For a
            // full-column selection on a sheet of 50,000 rows, this clears rows 0 to 9,999, since
            // rows are capped at 10,000 and columns are not capped.
            int firstRow = System.Math.Max(selection.Row, 0);
            int firstColumn = System.Math.Max(selection.Column, 0);
            int rowCount = selection.RowCount < 0 ? sheet.RowCount : selection.RowCount;
            rowCount = System.Math.Min(rowCount, 10000);
            int columnCount = selection.ColumnCount < 0 ? sheet.ColumnCount : selection.ColumnCount;
            for (int row = firstRow; row < firstRow + rowCount; row++) {
                for (int column = firstColumn; column < firstColumn + columnCount; column++) {
                    FarPoint.Win.Spread.Cell cell = sheet.Cells[row, column];
                    // A cell is cleared only when it is not locked on a protected sheet and
                    // ValueConverter.IsBlank reports its formula as blank, so formula cells keep
                    // their contents.
                    if ((!sheet.Protect || !cell.Locked) && ValueConverter.IsBlank(cell.Formula)) {
                        cell.Value = null;
                    }
                }
            }
        }
    }
}
