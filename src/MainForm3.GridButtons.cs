public sealed partial class MainForm3 : Telerik.WinControls.UI.RadForm
{
	/// <summary>
	/// Cell-formatting handler for the main grid. It styles two kinds of columns and keeps button
	/// elements inside their cells. Cell elements are reused as the grid scrolls and refreshes, so
	/// every branch sets or clears its styling and buttons on each call rather than assuming a
	/// fresh element.
	/// </summary>
	private void FormatCell2(object sender, Telerik.WinControls.UI.CellFormattingEventArgs e)
	{
		// Header and other unbound rows have no column or no DataRowView, so they get no custom
		// formatting.
		if (e.Column == null)
			return;
		System.Data.DataRowView rowView = e.Row.DataBoundItem as System.Data.DataRowView;
		if (rowView == null)
			return;
		string prefix, originalText, trimmedText, formattedText;
		Telerik.WinControls.UI.RadButtonElement linkButton;
		Telerik.WinControls.UI.StackLayoutElement stack;
		int buttonWidth, i;
		Telerik.WinControls.UI.RadButtonElement editButton, mappingButton;
		// Branch for the single name column: bold font, an optional HTML prefix, and an optional
		// link button.
		if (e.Column.Name == StringResolver.ResolveString(-1195685930))
		{
			// The font is set in both cases because a reused cell element keeps the font that was
			// set for its previous row.
			if (ValueConverter.ToBoolean(rowView[StringResolver.ResolveString(-1195675221)]))
				e.CellElement.Font = new System.Drawing.Font(MainGrid.Font, System.Drawing.FontStyle.Bold);
			else
				e.CellElement.Font = new System.Drawing.Font(MainGrid.Font, System.Drawing.FontStyle.Regular);
			if (rowView != null && !ValueConverter.IsEmpty(e.CellElement.Text))
			{
				// A prefix is added only when one row field ends with the text of another;
				// ExtractNodeLabel builds the prefix from the pair.
				if (ValueConverter.ToText(rowView[StringResolver.ResolveString(-1195702661)]).EndsWith(ValueConverter.ToText(rowView[StringResolver.ResolveString(-1195686680)])))
				{
					prefix = ExtractNodeLabel(ValueConverter.ToText(rowView[StringResolver.ResolveString(-1195702661)]), ValueConverter.ToText(rowView[StringResolver.ResolveString(-1195686680)]));
					if (prefix == StringResolver.ResolveString(-1195690752))
						prefix = StringResolver.ResolveString(-1195688958);
					// The Contains check stops the prefix being wrapped in again each time
					// formatting runs on the same cell.
					if (prefix != string.Empty && !e.CellElement.Text.Contains(StringResolver.ResolveString(-1195674758) + prefix + StringResolver.ResolveString(-1195674766)))
					{
						// HTML rendering has to be switched on before the text is rewritten with
						// markup, or the tags would show as plain text.
						e.CellElement.DisableHTMLRendering = false;
						originalText = e.CellElement.Text;
						trimmedText = e.CellElement.Text.Trim();
						// Replacing the trimmed text inside the original text keeps any leading or
						// trailing spaces. The extra suffix is appended only when the prefix was
						// swapped for the substitute value.
						formattedText = originalText.Replace(trimmedText, StringResolver.ResolveString(-1195695621) + prefix + StringResolver.ResolveString(-1195695658) + trimmedText) + (prefix == StringResolver.ResolveString(-1195688958) ? StringResolver.ResolveString(-1195695668) : string.Empty);
						// The marker is put in front of the whole text so the cell renders it as
						// HTML.
						e.CellElement.Text = StringResolver.ResolveString(-1195673371) + formattedText;
					}
				}
				// A positive integer in this field turns the name into a clickable link button
				// that covers the cell text.
				if (ValueConverter.ToInteger(rowView[StringResolver.ResolveString(-1195702753)]) > 0)
				{
					linkButton = null;
					// Child 0 is expected to be the cell's own layout element, so the link button
					// lives at index 1. A cell with at most one child gets a new button with hover
					// and click handlers. Otherwise the button already attached is reused, so the
					// handlers are not attached a second time.
					if (e.CellElement.Children.Count <= 1)
					{
						linkButton = new Telerik.WinControls.UI.RadButtonElement();
						linkButton.MouseEnter += new System.EventHandler(OnButtonMouseEnter);
						linkButton.MouseLeave += new System.EventHandler(OnButtonMouseLeave);
						linkButton.Click += new System.EventHandler(HandleButtonClick);
						e.CellElement.Children.Add(linkButton);
					}
					else
						linkButton = e.CellElement.Children[1] as Telerik.WinControls.UI.RadButtonElement;
					// The tag's prefix is what OnButtonMouseEnter and OnButtonMouseLeave look for
					// to switch link colours. HandleButtonClick splits a button tag on '|' and
					// reads parts[1] and parts[2].
					linkButton.Tag = StringResolver.ResolveString(-1195695740) + ValueConverter.ToInteger(rowView[StringResolver.ResolveString(-1195702753)]) + StringResolver.ResolveString(-1195674890) + ValueConverter.ToText(rowView[StringResolver.ResolveString(-1195702732)]);
					linkButton.Text = e.CellElement.Text;
					// The cell's own text is made transparent so only the button's copy of it
					// shows. The first child is kept black.
					e.CellElement.ForeColor = System.Drawing.Color.Transparent;
					stack = e.CellElement.Children[0] as Telerik.WinControls.UI.StackLayoutElement;
					if (stack != null)
						stack.ForeColor = System.Drawing.Color.Black;
					linkButton.AutoSize = false;
					System.Drawing.Size textSize = System.Windows.Forms.TextRenderer.MeasureText(e.CellElement.Text, e.CellElement.Font);
					buttonWidth = textSize.Width + 20;
					// The width is the measured text plus 20, capped at the column width less the
					// first child's width. Example: text 80 wide gives 100; with a 150 column and
					// a 40-wide child the cap is 110, so 100 stays; text 120 wide gives 140, cut
					// to 110.
					buttonWidth = buttonWidth > e.Column.Width - e.CellElement.Children[0].Size.Width ? e.Column.Width - e.CellElement.Children[0].Size.Width : buttonWidth;
					linkButton.Size = new System.Drawing.Size(buttonWidth, 20);
					linkButton.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
					// A transparent solid fill and a collapsed border make the button look like
					// underlined blue link text.
					linkButton.ButtonFillElement.BackColor = System.Drawing.Color.Transparent;
					linkButton.ButtonFillElement.NumberOfColors = 1;
					linkButton.ButtonFillElement.GradientStyle = Telerik.WinControls.GradientStyles.Solid;
					linkButton.Font = new System.Drawing.Font(linkButton.Font, System.Drawing.FontStyle.Underline);
					linkButton.ForeColor = System.Drawing.Color.Blue;
					// Mouse input is passed on to the cell, so grid selection still works when the
					// button is clicked.
					linkButton.NotifyParentOnMouseInput = true;
					linkButton.BorderElement.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
				}
			}
			// Rows without a positive value lose any link button left on the reused element. Only
			// the first button found is removed, and the method then returns.
			if (rowView == null || ValueConverter.ToInteger(rowView[StringResolver.ResolveString(-1195702753)]) <= 0)
			{
				e.CellElement.ForeColor = System.Drawing.Color.Black;
				for (i = 0; i < e.CellElement.Children.Count; i++)
					if (e.CellElement.Children[i] is Telerik.WinControls.UI.RadButtonElement)
					{
						e.CellElement.Children.RemoveAt(i);
						return;
					}
				return;
			}
		}
		else if (e.Column.Name.StartsWith(StringResolver.ResolveString(-1195702538)))
		{
			// Sibling flag columns are found by swapping this column's name prefix for another
			// prefix. When the first flag is set, the background is chosen by priority: the pink
			// tint if one field is 1, else light cyan if the bold field is 1, else white.
			if (ValueConverter.ToBoolean(rowView[e.Column.Name.Replace(StringResolver.ResolveString(-1195702538), StringResolver.ResolveString(-1195702602))]))
			{
				e.CellElement.DrawFill = true;
				e.CellElement.NumberOfColors = 1;
				if (ValueConverter.ToInteger(rowView[StringResolver.ResolveString(-1195675259)]) == 1)
					e.CellElement.BackColor = System.Drawing.Color.FromArgb(254, 236, 244);
				else if (ValueConverter.ToInteger(rowView[StringResolver.ResolveString(-1195675221)]) == 1)
					e.CellElement.BackColor = System.Drawing.Color.LightCyan;
				else
					e.CellElement.BackColor = System.Drawing.Color.White;
			}
			else if (ValueConverter.ToBoolean(rowView[e.Column.Name.Replace(StringResolver.ResolveString(-1195702538), StringResolver.ResolveString(-1195702620))]) || !ValueConverter.IsBlank(rowView[StringResolver.ResolveString(-1195682996)]))
			{
				// A set second flag or a non-blank field gives the cell a mid grey, which takes
				// precedence over the light grey below.
				e.CellElement.DrawFill = true;
				e.CellElement.NumberOfColors = 1;
				e.CellElement.BackColor = System.Drawing.Color.FromArgb(220, 220, 220);
			}
			else if (ValueConverter.ToInteger(rowView[StringResolver.ResolveString(-1195675212)]) != 1 && ValueConverter.ToInteger(rowView[StringResolver.ResolveString(-1195675227)]) != 1)
			{
				// Light grey when neither of the two fields equals 1.
				e.CellElement.DrawFill = true;
				e.CellElement.NumberOfColors = 1;
				e.CellElement.BackColor = System.Drawing.Color.FromArgb(242, 242, 242);
			}
			else
			{
				// Clearing the local values lets the theme's fill apply again. Without this, a
				// reused element would keep the colour set for an earlier row.
				e.CellElement.ResetValue(Telerik.WinControls.UI.LightVisualElement.DrawFillProperty, Telerik.WinControls.ValueResetFlags.Local);
				e.CellElement.ResetValue(Telerik.WinControls.UI.LightVisualElement.NumberOfColorsProperty, Telerik.WinControls.ValueResetFlags.Local);
				e.CellElement.ResetValue(Telerik.WinControls.UI.LightVisualElement.BackColorProperty, Telerik.WinControls.ValueResetFlags.Local);
			}
			// The font is reset on every call because the element may have been bold for another
			// row.
			if (ValueConverter.ToBoolean(rowView[StringResolver.ResolveString(-1195675221)]))
				e.CellElement.Font = new System.Drawing.Font(MainGrid.Font, System.Drawing.FontStyle.Bold);
			else
				e.CellElement.Font = new System.Drawing.Font(MainGrid.Font, System.Drawing.FontStyle.Regular);
			// The edit button is shown only when the second flag is unset, the field is blank, and
			// TaxonomyLoader accepts the row's type text. This branch is checked before the
			// mapping branch, so a row that meets both gets the edit button.
			if (rowView != null && !ValueConverter.ToBoolean(rowView[e.Column.Name.Replace(StringResolver.ResolveString(-1195702538), StringResolver.ResolveString(-1195702620))]) && ValueConverter.IsBlank(rowView[StringResolver.ResolveString(-1195682996)]) && TaxonomyLoader.IsTokenType(ValueConverter.ToText(rowView[StringResolver.ResolveString(-1195674004)])))
			{
				// A mapping button left on the reused element, recognised by its text, is removed
				// so the edit button can take its place.
				if (e.CellElement.Children.Count == 1 && e.CellElement.Children[0] is Telerik.WinControls.UI.RadButtonElement && ((Telerik.WinControls.UI.RadButtonElement)e.CellElement.Children[0]).Text == StringResolver.ResolveString(-1195695736))
					e.CellElement.Children.Clear();
				editButton = null;
				if (e.CellElement.Children.Count == 0)
				{
					editButton = new Telerik.WinControls.UI.RadButtonElement();
					editButton.Text = StringResolver.ResolveString(-1195686750);
					e.CellElement.Children.Add(editButton);
					editButton.MouseEnter += new System.EventHandler(OnButtonMouseEnter);
					editButton.MouseLeave += new System.EventHandler(OnButtonMouseLeave);
					editButton.Click += new System.EventHandler(HandleButtonClick);
				}
				else
					editButton = e.CellElement.Children[0] as Telerik.WinControls.UI.RadButtonElement;
				// The tag carries a prefix, the row's integer key and the full column name.
				// HandleButtonClick removes the column prefix from the name again before opening
				// the editor.
				editButton.Tag = StringResolver.ResolveString(-1195673666) + ValueConverter.ToInteger(rowView[StringResolver.ResolveString(-1195682983)]) + StringResolver.ResolveString(-1195674890) + e.Column.Name;
				// Green marks a cell whose first flag is set.
				if (ValueConverter.ToBoolean(rowView[e.Column.Name.Replace(StringResolver.ResolveString(-1195702538), StringResolver.ResolveString(-1195702602))]))
					editButton.ForeColor = System.Drawing.Color.Green;
				else
					editButton.ForeColor = System.Drawing.Color.Black;
				editButton.NotifyParentOnMouseInput = true;
				return;
			}
			// The mapping button is offered when the row's type text matches a value, compared
			// case-insensitively, and the second flag is unset.
			if (rowView != null && ValueConverter.ToText(rowView[StringResolver.ResolveString(-1195694466)]).ToLower() == StringResolver.ResolveString(-1195694481).ToLower() && !ValueConverter.ToBoolean(rowView[e.Column.Name.Replace(StringResolver.ResolveString(-1195702538), StringResolver.ResolveString(-1195702620))]))
			{
				// An edit button left on the reused element is removed first, matched by the edit
				// button's text.
				if (e.CellElement.Children.Count == 1 && e.CellElement.Children[0] is Telerik.WinControls.UI.RadButtonElement && ((Telerik.WinControls.UI.RadButtonElement)e.CellElement.Children[0]).Text == StringResolver.ResolveString(-1195686750))
					e.CellElement.Children.Clear();
				mappingButton = null;
				if (e.CellElement.Children.Count == 0)
				{
					mappingButton = new Telerik.WinControls.UI.RadButtonElement();
					mappingButton.Text = StringResolver.ResolveString(-1195695736);
					e.CellElement.Children.Add(mappingButton);
					mappingButton.Click += new System.EventHandler(OpenRecordEditor);
					mappingButton.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
					mappingButton.Image = TreeImages.Images[9];
					mappingButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
					mappingButton.TextElement.Alignment = System.Drawing.ContentAlignment.MiddleLeft;
				}
				else
					mappingButton = e.CellElement.Children[0] as Telerik.WinControls.UI.RadButtonElement;
				// OpenRecordEditor splits this tag on '|': parts[0] is the fact table key and
				// parts[1] is the column name without its prefix, used as the editor's filter
				// text.
				mappingButton.Tag = ValueConverter.ToInteger(rowView[StringResolver.ResolveString(-1195703908)]) + StringResolver.ResolveString(-1195674890) + e.Column.Name.Replace(StringResolver.ResolveString(-1195702538), string.Empty);
				mappingButton.ForeColor = System.Drawing.Color.Black;
				mappingButton.NotifyParentOnMouseInput = true;
				return;
			}
			// Cells that need no button drop a single leftover button from the element's earlier
			// use.
			if (e.CellElement.Children.Count == 1 && e.CellElement.Children[0] is Telerik.WinControls.UI.RadButtonElement)
				e.CellElement.Children.Clear();
		}
	}
	/// <summary>
	/// Shows a hand cursor over any cell button. Only buttons whose tag contains the link prefix
	/// also turn red and lose the underline while hovered.
	/// </summary>
	private void OnButtonMouseEnter(object sender, System.EventArgs e)
	{
		MainGrid.Cursor = System.Windows.Forms.Cursors.Hand;
		Telerik.WinControls.UI.RadButtonElement button = sender as Telerik.WinControls.UI.RadButtonElement;
		if (ValueConverter.ToText(button.Tag).Contains(StringResolver.ResolveString(-1195695740)))
		{
			button.ForeColor = System.Drawing.Color.Red;
			button.Font = new System.Drawing.Font(button.Font, System.Drawing.FontStyle.Regular);
		}
	}
	/// <summary>
	/// Undoes OnButtonMouseEnter: the default cursor comes back and link buttons return to blue
	/// underlined text.
	/// </summary>
	private void OnButtonMouseLeave(object sender, System.EventArgs e)
	{
		MainGrid.Cursor = System.Windows.Forms.Cursors.Default;
		Telerik.WinControls.UI.RadButtonElement button = sender as Telerik.WinControls.UI.RadButtonElement;
		if (ValueConverter.ToText(button.Tag).Contains(StringResolver.ResolveString(-1195695740)))
		{
			button.ForeColor = System.Drawing.Color.Blue;
			button.Font = new System.Drawing.Font(button.Font, System.Drawing.FontStyle.Underline);
		}
	}
	/// <summary>
	/// Click handler of the mapping button. It finds the fact row named by the tag and shows the
	/// matching ColumnMappingForm as a modeless window owned by this form.
	/// </summary>
	private void OpenRecordEditor(object sender, System.EventArgs e)
	{
		string tagText = ValueConverter.ToText(((Telerik.WinControls.UI.RadButtonElement)sender).Tag);
		string[] parts;
		System.Data.DataRow factRow;
		ColumnMappingForm form;
		parts = tagText.Split(new char[] { '|' });
		factRow = Owner.GetFactTable().Rows.Find(ValueConverter.ToInteger(parts[0]));
		// The key and category come from the fact row, and the filter is the column name from the
		// tag. The option argument is always false here.
		form = FindOrCreateEditor(ValueConverter.ToText(factRow[StringResolver.ResolveString(-1195684606)]), ValueConverter.ToText(factRow[StringResolver.ResolveString(-1195685980)]), parts[1], false);
		if (form != null)
		{
			// An editor that is already visible is only brought forward. Calling Show on it again
			// is not needed.
			if (form.Visible)
			{
				form.BringToFront();
				form.Activate();
				return;
			}
			form.BringToFront();
			form.Activate();
			form.Show(this);
		}
	}
	/// <summary>
	/// Returns one editor form and reuses any open ColumnMappingForm before creating a new one. An
	/// empty filter shows a warning and returns null, so callers must check for null.
	/// </summary>
	private ColumnMappingForm FindOrCreateEditor(string key, string category, string filterText, bool option)
	{
		if (filterText == string.Empty)
		{
			Dialogs.ShowWarning(StringResolver.ResolveString(-1195694501));
			return null;
		}
		string nodeName;
		// Open forms are scanned from the newest to the oldest. The first ColumnMappingForm found
		// is returned whether or not its arguments match, so at most one such form is reused.
		for (int i = System.Windows.Forms.Application.OpenForms.Count - 1; i >= 0; i--)
		{
			ColumnMappingForm openForm = System.Windows.Forms.Application.OpenForms[i] as ColumnMappingForm;
			if (openForm != null)
			{
				// With identical category, filter and key, the form is returned untouched and
				// keeps its current state.
				if (openForm.Category == category && openForm.FilterText == filterText && openForm.Key == key)
					return openForm;
				// Otherwise the open form is reloaded with the new arguments, and its title is
				// replaced with a fixed prefix plus the node name.
				openForm.LoadDocument(this, key, category, filterText, option);
				nodeName = LookupNodeName(key);
				openForm.Text = StringResolver.ResolveString(-1195694552) + nodeName;
				return openForm;
			}
		}
		// A new form is built only when no ColumnMappingForm is open. Its title gets the node name
		// appended only when a name was found.
		ColumnMappingForm newForm = new ColumnMappingForm(this, key, category, filterText, option);
		nodeName = LookupNodeName(key);
		if (nodeName != string.Empty)
			newForm.Text = newForm.Text + StringResolver.ResolveString(-1195694591) + nodeName;
		return newForm;
	}
	/// <summary>
	/// Returns a text field of the first DataSource row matching the escaped key, or string.Empty
	/// when no row matches.
	/// </summary>
	private string LookupNodeName(string key)
	{
		string result = string.Empty;
		System.Data.DataRow[] rows = DataSource.Select(StringResolver.ResolveString(-1195694581) + SqlEscaper.Escape(key) + StringResolver.ResolveString(-1195674986));
		if (rows.Length > 0)
			result = ValueConverter.ToText(rows[0][StringResolver.ResolveString(-1195674504)]);
		return result;
	}
	/// <summary>
	/// Click handler for grid buttons. It dispatches on the first '|' separated part of the tag:
	/// one kind opens the HTML editor for a row's cell, and the other navigates the tree to a
	/// linked row.
	/// </summary>
	private void HandleButtonClick(object sender, System.EventArgs e)
	{
		string tagText = ValueConverter.ToText(((Telerik.WinControls.UI.RadButtonElement)sender).Tag);
		string[] parts;
		int recordId;
		string columnName;
		System.Data.DataRow row;
		HtmlEditorForm editor;
		bool hasContent;
		int i, targetId;
		System.Data.DataRow targetRow;
		Telerik.WinControls.UI.RadTreeNode targetNode, currentNode;
		parts = tagText.Split(new char[] { '|' });
		if (parts[0] == StringResolver.ResolveString(-1195686750))
		{
			recordId = ValueConverter.ToInteger(parts[1]);
			columnName = ValueConverter.ToText(parts[2]).Replace(StringResolver.ResolveString(-1195702538), string.Empty);
			// parts[1] must hold DataSource's primary key value; an unknown key does nothing.
			row = DataSource.Rows.Find(recordId);
			if (row != null)
			{
				editor = new HtmlEditorForm(row, columnName, false);
				editor.Text = StringResolver.ResolveString(-1195674186) + ValueConverter.ToText(row[StringResolver.ResolveString(-1195685930)]);
				// The row is marked changed only when the modal editor closes with OK.
				if (editor.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				{
					IsDirty2 = true;
					hasContent = false;
					// hasContent becomes true when any column whose name starts with the flag
					// prefix is true in this row. The tree node is highlighted from that result.
					for (i = 0; i < DataSource.Columns.Count; i++)
						if (DataSource.Columns[i].ColumnName.StartsWith(StringResolver.ResolveString(-1195702602)) && ValueConverter.ToBoolean(row[DataSource.Columns[i].ColumnName]))
							hasContent = true;
					HighlightNodeByName(ValueConverter.ToText(row[StringResolver.ResolveString(-1195702732)]), hasContent);
					return;
				}
			}
		}
		else if (parts[0] == StringResolver.ResolveString(-1195694383))
		{
			targetId = ValueConverter.ToInteger(parts[1]);
			targetRow = FindRow(DataSource, StringResolver.ResolveString(-1195694374) + targetId);
			if (targetRow != null)
			{
				targetNode = FindNode(ValueConverter.ToText(targetRow[StringResolver.ResolveString(-1195702732)]));
				if (targetNode != null)
				{
					// The node of the clicked row, named by parts[2], is pushed onto the history
					// before moving to the target node.
					currentNode = FindNode(parts[2]);
					if (currentNode != null)
						PushHistory(currentNode);
					NavigateToNode(targetNode);
					// The cursor set to Hand by OnButtonMouseEnter is reset here after navigation.
					MainGrid.Cursor = System.Windows.Forms.Cursors.Default;
				}
			}
		}
	}
	/// <summary>
	/// New grid rows get the current user and a new GUID string, but only in fields that are still
	/// empty, so existing values are kept.
	/// </summary>
	private void OnRowAdded(object sender, Telerik.WinControls.UI.GridViewRowEventArgs e)
	{
		System.Data.DataRowView rowView = (System.Data.DataRowView)e.Row.DataBoundItem;
		if (rowView != null)
		{
			if (ValueConverter.IsEmpty(rowView[StringResolver.ResolveString(-1195695575)]))
				rowView[StringResolver.ResolveString(-1195695575)] = CurrentUser;
			if (ValueConverter.IsEmpty(rowView[StringResolver.ResolveString(-1195695556)]))
				rowView[StringResolver.ResolveString(-1195695556)] = System.Guid.NewGuid().ToString();
		}
	}
	/// <summary>
	/// Clicking the name cell selects the row's node in the tree and shows its element definition
	/// in the detail grid.
	/// </summary>
	private void OnNameCellClick(object sender, Telerik.WinControls.UI.GridViewCellEventArgs e)
	{
		if (e.Column.Name == StringResolver.ResolveString(-1195685930))
		{
			System.Data.DataRowView rowView = e.Row.DataBoundItem as System.Data.DataRowView;
			if (rowView == null)
				return;
			// The tree's selection handler is detached while the node is selected from code, so
			// OnConceptTreeSelected does not run for this change. It is attached again afterwards.
			NavigationTree.SelectedNodeChanged -= new Telerik.WinControls.UI.RadTreeView.RadTreeViewEventHandler(OnConceptTreeSelected);
			Telerik.WinControls.UI.RadTreeNode node = FindNode(ValueConverter.ToText(rowView[StringResolver.ResolveString(-1195702732)]));
			if (node != null)
			{
				NavigateToNode(node);
				// The fact row key is taken from the node name by GetNodeSegment5.
				System.Data.DataRow factRow = Owner.GetFactTable().Rows.Find(GetNodeSegment5(node.Name));
				detailGrid.SelectedObject = BuildElementDefinition(factRow);
			}
			NavigationTree.SelectedNodeChanged += new Telerik.WinControls.UI.RadTreeView.RadTreeViewEventHandler(OnConceptTreeSelected);
		}
	}
	/// <summary>
	/// Supplies tooltips with a 20000 ms (20 second) display time.
	/// </summary>
	private void OnToolTipNeeded(object sender, Telerik.WinControls.ToolTipTextNeededEventArgs e)
	{
		System.Windows.Forms.ToolTip toolTip = MainGrid.ElementTree.ComponentTreeHandler.Behavior.ToolTip;
		toolTip.AutoPopDelay = 20000;
		Telerik.WinControls.UI.GridDataCellElement cell = sender as Telerik.WinControls.UI.GridDataCellElement;
		if (cell != null)
		{
			string text = cell.Text;
			// Text that starts with the marker is cut to what follows the last occurrence of the
			// second marker. The +1 drops one character at that position.
			if (text.StartsWith(StringResolver.ResolveString(-1195674281)))
				text = text.Substring(text.LastIndexOf(StringResolver.ResolveString(-1195682260)) + 1);
			e.ToolTipText = text;
		}
	}
	/// <summary>
	/// Saves all tables, then stores each fact's source and mapped workbook cell and reloads
	/// LookupTable. It returns true only when GetConnectionString returns an empty string
	/// afterwards; that text is shown as the error otherwise.
	/// </summary>
	private bool SyncData(bool silent)
	{
		int result = 0;
		int attempts = 0;
		result = database.SaveTables(MasterTable, DataSource, BaseTable, ChildTable, DetailTable2, ExtraLabels, null);
		// A result of -199 is retried up to three more times, 250 ms apart: at most four attempts
		// and about 750 ms of waiting.
		while (result == -199 && attempts < 3)
		{
			attempts++;
			System.Threading.Thread.Sleep(250);
			result = database.SaveTables(MasterTable, DataSource, BaseTable, ChildTable, DetailTable2, ExtraLabels, null);
		}
		// The source of a value: typed by hand, or the cell of the workbook that it is mapped to (the cell's kind Element).
		if (result == 1)
			database.CountRows("UPDATE Facts SET Source = '" + StringResolver.ResolveString(-1195694108) + "' WHERE ReportID = '" + SqlEscaper.Escape(CurrentUser) + "'");
		// Every data row is paired with every period row, and the column names are built from a
		// prefix plus the period code. The updates run only when the save returned 1 and the
		// cell-reference column is filled.
		foreach (System.Data.DataRow row in DataSource.Rows)
			foreach (System.Data.DataRow period in ChildTable.Rows)
			{
				string code = ValueConverter.ToText(period[StringResolver.ResolveString(-1195675901)]);
				if (result == 1 && !ValueConverter.IsEmpty(row[StringResolver.ResolveString(-1195702636) + code]))
					database.CountRows("UPDATE Facts SET CellRef = '" + SqlEscaper.Escape(ValueConverter.ToText(row[StringResolver.ResolveString(-1195702636) + code])) + "', RowNo = " + ValueConverter.ToInteger(row[StringResolver.ResolveString(-1195702655) + code]) + ", ColumnNo = " + ValueConverter.ToInteger(row[StringResolver.ResolveString(-1195702646) + code]) + ", Source = '" + StringResolver.ResolveString(-1195694312) + "' WHERE FactID = '" + SqlEscaper.Escape(ValueConverter.ToText(row[StringResolver.ResolveString(-1195702586) + code])) + "'");
			}
		// The workbook's sheet of the report's values is written from what has just been saved.
		if (result == 1)
			LookupTable = database.QueryDataTable(StringResolver.ResolveString(-1195696698) + SqlText(CurrentUser) + StringResolver.ResolveString(-1195674986));
		// The -199 message is shown only when all retries failed.
		if (result == -199)
			Dialogs.ShowError(StringResolver.ResolveString(-1195694391));
		else if (database.GetConnectionString() == string.Empty)
		{
			// An empty result from GetConnectionString counts as success: the changes are marked
			// saved, and the message is skipped when silent is true.
			IsDirty2 = false;
			if (!silent)
				Dialogs.ShowInfo(StringResolver.ResolveString(-1195694221));
		}
		else if (database.GetConnectionString() != string.Empty)
			Dialogs.ShowError(database.GetConnectionString());
		// The return value depends only on GetConnectionString, not on the save result.
		return database.GetConnectionString() == string.Empty;
	}
	/// <summary>
	/// Rebuilds five named sheets from scratch and writes LookupTable and DetailTable2 into two of
	/// them, then saves the workbook to cachedPath. The other three sheets are left empty.
	/// </summary>
	public void ExportToExcel()
	{
		FarPoint.Win.Spread.SheetView firstSheet = spreadSheet.Sheets.Find(StringResolver.ResolveString(-1195694256));
		FarPoint.Win.Spread.SheetView lookupSheet = spreadSheet.Sheets.Find(StringResolver.ResolveString(-1195702357));
		FarPoint.Win.Spread.SheetView thirdSheet = spreadSheet.Sheets.Find(StringResolver.ResolveString(-1195694261));
		FarPoint.Win.Spread.SheetView detailSheet = spreadSheet.Sheets.Find(StringResolver.ResolveString(-1195702388));
		FarPoint.Win.Spread.SheetView fifthSheet = spreadSheet.Sheets.Find(StringResolver.ResolveString(-1195703199));
		// Removing the sheets and adding new ones with the same names clears all earlier content
		// and puts the five sheets in this order after any other sheets.
		spreadSheet.Sheets.Remove(firstSheet);
		spreadSheet.Sheets.Remove(lookupSheet);
		spreadSheet.Sheets.Remove(thirdSheet);
		spreadSheet.Sheets.Remove(detailSheet);
		spreadSheet.Sheets.Remove(fifthSheet);
		// Each sheet is recreated under the same name it was found under.
		firstSheet = new FarPoint.Win.Spread.SheetView(StringResolver.ResolveString(-1195694256));
		lookupSheet = new FarPoint.Win.Spread.SheetView(StringResolver.ResolveString(-1195702357));
		thirdSheet = new FarPoint.Win.Spread.SheetView(StringResolver.ResolveString(-1195694261));
		detailSheet = new FarPoint.Win.Spread.SheetView(StringResolver.ResolveString(-1195702388));
		fifthSheet = new FarPoint.Win.Spread.SheetView(StringResolver.ResolveString(-1195703199));
		spreadSheet.Sheets.Add(firstSheet);
		spreadSheet.Sheets.Add(lookupSheet);
		spreadSheet.Sheets.Add(thirdSheet);
		spreadSheet.Sheets.Add(detailSheet);
		spreadSheet.Sheets.Add(fifthSheet);
		// A LookupTable row's source value decides its output. The value SyncData writes for
		// mapped facts gets BuildReference formulas in the three cell-reference columns and plain
		// text in the others. The value SyncData writes for all facts of the report gets plain
		// text in every column. Rows with any other source are left blank.
		for (int rowIndex = 0; rowIndex < LookupTable.Rows.Count; rowIndex++)
		{
			System.Data.DataRow row = LookupTable.Rows[rowIndex];
			for (int col = 0; col < LookupTable.Columns.Count; col++)
				if (ValueConverter.ToText(row[StringResolver.ResolveString(-1195694295)]) == StringResolver.ResolveString(-1195694312))
					if (LookupTable.Columns[col].ColumnName == StringResolver.ResolveString(-1195703206))
						lookupSheet.Cells[rowIndex, col].Formula = BuildReference(ValueConverter.ToInteger(row[StringResolver.ResolveString(-1195703244)]), ValueConverter.ToInteger(row[StringResolver.ResolveString(-1195703234)]), StringResolver.ResolveString(-1195695363), ValueConverter.ToText(row[StringResolver.ResolveString(-1195703206)]));
					else if (LookupTable.Columns[col].ColumnName == StringResolver.ResolveString(-1195703244))
						lookupSheet.Cells[rowIndex, col].Formula = BuildReference(ValueConverter.ToInteger(row[StringResolver.ResolveString(-1195703244)]), ValueConverter.ToInteger(row[StringResolver.ResolveString(-1195703234)]), StringResolver.ResolveString(-1195694321), ValueConverter.ToText(row[StringResolver.ResolveString(-1195703206)]));
					else if (LookupTable.Columns[col].ColumnName == StringResolver.ResolveString(-1195703234))
						lookupSheet.Cells[rowIndex, col].Formula = BuildReference(ValueConverter.ToInteger(row[StringResolver.ResolveString(-1195703244)]), ValueConverter.ToInteger(row[StringResolver.ResolveString(-1195703234)]), StringResolver.ResolveString(-1195694095), ValueConverter.ToText(row[StringResolver.ResolveString(-1195703206)]));
					else
					{
						// The formula is cleared before a plain value is written.
						lookupSheet.Cells[rowIndex, col].ResetFormula();
						lookupSheet.Cells[rowIndex, col].Value = ValueConverter.ToText(row[col]);
					}
				else if (ValueConverter.ToText(row[StringResolver.ResolveString(-1195694295)]) == StringResolver.ResolveString(-1195694108))
					lookupSheet.Cells[rowIndex, col].Value = ValueConverter.ToText(row[col]);
		}
		// DetailTable2 is copied cell by cell as text, with the same row and column indexes.
		for (int detailIndex = 0; detailIndex < DetailTable2.Rows.Count; detailIndex++)
		{
			System.Data.DataRow detailRow = DetailTable2.Rows[detailIndex];
			for (int detailCol = 0; detailCol < DetailTable2.Columns.Count; detailCol++)
				detailSheet.Cells[detailIndex, detailCol].Value = ValueConverter.ToText(detailRow[detailCol]);
		}
		// A path with the matching extension, compared in lower case, is saved in the OOXML
		// format; any other path uses the library's default Excel format.
		if (cachedPath.ToLower().EndsWith(StringResolver.ResolveString(-1195694102)))
			spreadSheet.SaveExcel(cachedPath, FarPoint.Excel.ExcelSaveFlags.UseOOXMLFormat);
		else
			spreadSheet.SaveExcel(cachedPath);
	}
	/// <summary>
	/// Toggles the filter panel and gives it focus, including when it has just been hidden.
	/// </summary>
	private void ToggleSidePanel(object sender, System.EventArgs e)
	{
		FilterPanel.Visible = !FilterPanel.Visible;
		FilterPanel.Focus();
	}
}
