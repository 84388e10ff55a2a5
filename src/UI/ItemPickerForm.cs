/*
 * Lets the user tick items from one table and appends them as new rows to another table reached
 * through a view. The caller sets the table, view, owner key and owner name before the form loads.
 * On load, the table's default view is copied, filtered by values taken from the view, and bound
 * to the grid. OK turns each ticked grid row into a new row of the view's table, stamped with the
 * owner values, and Cancel only closes.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Resources;
using System.Collections.Generic;
using System.Windows.Forms;

using Telerik.WinControls.UI;

public sealed class ItemPickerForm : RadForm
{
	public ItemPickerForm()
	{
		this.InitializeComponent();
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && this.components != null)
		{
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		Telerik.WinControls.UI.GridViewCheckBoxColumn selectColumn = new Telerik.WinControls.UI.GridViewCheckBoxColumn();
		Telerik.WinControls.UI.GridViewTextBoxColumn codeColumn = new Telerik.WinControls.UI.GridViewTextBoxColumn();
		Telerik.WinControls.UI.GridViewTextBoxColumn descriptionColumn = new Telerik.WinControls.UI.GridViewTextBoxColumn();
		Telerik.WinControls.UI.GridViewTextBoxColumn idColumn = new Telerik.WinControls.UI.GridViewTextBoxColumn();
		this.buttonPanel = new Telerik.WinControls.UI.RadPanel();
		this.okButton = new Telerik.WinControls.UI.RadButton();
		this.cancelButton = new Telerik.WinControls.UI.RadButton();
		this.itemsGrid = new Telerik.WinControls.UI.RadGridView();
		((System.ComponentModel.ISupportInitialize)(this.buttonPanel)).BeginInit();
		this.buttonPanel.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.okButton)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.cancelButton)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.itemsGrid)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.itemsGrid.MasterTemplate)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
		this.SuspendLayout();
		this.buttonPanel.Controls.Add(this.okButton);
		this.buttonPanel.Controls.Add(this.cancelButton);
		this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
		this.buttonPanel.Location = new System.Drawing.Point(0, 255);
		this.buttonPanel.Name = StringResolver.ResolveString(-1195683215);
		this.buttonPanel.Size = new System.Drawing.Size(525, 31);
		this.buttonPanel.TabIndex = 0;
		this.okButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
		this.okButton.Location = new System.Drawing.Point(392, 4);
		this.okButton.Name = StringResolver.ResolveString(-1195661225);
		this.okButton.Size = new System.Drawing.Size(62, 24);
		this.okButton.TabIndex = 0;
		this.okButton.Text = StringResolver.ResolveString(-1195661241);
		this.okButton.Click += new System.EventHandler(this.OnOkClick);
		this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
		this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.cancelButton.Location = new System.Drawing.Point(460, 4);
		this.cancelButton.Name = StringResolver.ResolveString(-1195686451);
		this.cancelButton.Size = new System.Drawing.Size(62, 24);
		this.cancelButton.TabIndex = 1;
		this.cancelButton.Text = StringResolver.ResolveString(-1195675960);
		this.cancelButton.Click += new System.EventHandler(this.OnCancelClick);
		this.itemsGrid.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
		this.itemsGrid.Cursor = System.Windows.Forms.Cursors.Default;
		this.itemsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
		this.itemsGrid.Font = new System.Drawing.Font(StringResolver.ResolveString(-1195683784), 8.25f);
		this.itemsGrid.ForeColor = System.Drawing.Color.Black;
		this.itemsGrid.ImeMode = System.Windows.Forms.ImeMode.NoControl;
		this.itemsGrid.Location = new System.Drawing.Point(0, 0);
		this.itemsGrid.MasterTemplate.AllowAddNewRow = false;
		this.itemsGrid.MasterTemplate.AllowDeleteRow = false;
		this.itemsGrid.MasterTemplate.AllowDragToGroup = false;
		selectColumn.EnableExpressionEditor = false;
		selectColumn.FormatString = string.Empty;
		selectColumn.HeaderText = StringResolver.ResolveString(-1195661259);
		selectColumn.MinWidth = 20;
		selectColumn.Name = StringResolver.ResolveString(-1195661256);
		codeColumn.EnableExpressionEditor = false;
		codeColumn.FieldName = StringResolver.ResolveString(-1195649459);
		codeColumn.FormatString = string.Empty;
		codeColumn.HeaderText = StringResolver.ResolveString(-1195649476);
		codeColumn.Name = StringResolver.ResolveString(-1195649504);
		codeColumn.ReadOnly = true;
		codeColumn.Width = 116;
		descriptionColumn.EnableExpressionEditor = false;
		descriptionColumn.FieldName = StringResolver.ResolveString(-1195686750);
		descriptionColumn.FormatString = string.Empty;
		descriptionColumn.HeaderText = StringResolver.ResolveString(-1195686750);
		descriptionColumn.Name = StringResolver.ResolveString(-1195686762);
		descriptionColumn.ReadOnly = true;
		descriptionColumn.Width = 300;
		idColumn.EnableExpressionEditor = false;
		idColumn.FieldName = StringResolver.ResolveString(-1195695556);
		idColumn.HeaderText = StringResolver.ResolveString(-1195685962);
		idColumn.IsVisible = false;
		idColumn.Name = StringResolver.ResolveString(-1195685987);
		this.itemsGrid.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
            selectColumn,
            codeColumn,
            descriptionColumn,
            idColumn});
		this.itemsGrid.MasterTemplate.EnableFiltering = true;
		this.itemsGrid.Name = StringResolver.ResolveString(-1195649519);
		this.itemsGrid.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.itemsGrid.RootElement.ForeColor = System.Drawing.Color.Black;
		this.itemsGrid.ShowGroupPanel = false;
		this.itemsGrid.Size = new System.Drawing.Size(525, 255);
		this.itemsGrid.TabIndex = 1;
		this.AcceptButton = this.okButton;
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.CancelButton = this.cancelButton;
		this.ClientSize = new System.Drawing.Size(525, 286);
		this.Controls.Add(this.itemsGrid);
		this.Controls.Add(this.buttonPanel);
		this.MinimizeBox = false;
		this.Name = StringResolver.ResolveString(-1195661272);
		this.RootElement.ApplyShapeToControl = true;
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		this.Text = StringResolver.ResolveString(-1195661306);
		base.ThemeName = StringResolver.ResolveString(-1195683687);
		this.Load += new System.EventHandler(this.OnFormLoad);
		((System.ComponentModel.ISupportInitialize)(this.buttonPanel)).EndInit();
		this.buttonPanel.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)(this.okButton)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.cancelButton)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.itemsGrid.MasterTemplate)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.itemsGrid)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this)).EndInit();
		this.ResumeLayout(false);
	}

	public DataTable GetTable()
	{
		return this.table;
	}

	public void SetTable(DataTable value)
	{
		this.table = value;
	}

	public DataView GetView()
	{
		return this.view;
	}

	public void SetView(DataView value)
	{
		this.view = value;
	}

	public string GetOwnerKey()
	{
		return this.ownerKey;
	}

	public void SetOwnerKey(string value)
	{
		this.ownerKey = value;
	}

	public string GetOwnerName()
	{
		return this.ownerName;
	}

	public void SetOwnerName(string value)
	{
		this.ownerName = value;
	}

	private void OnFormLoad(object sender, EventArgs e)
	{
		this.itemsGrid.AutoGenerateColumns = false;
		this.itemsGrid.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
		string filter = string.Empty;
		// ToTable gives a separate copy, so the row filter set below never changes the caller's
		// table or its default view. GetTable and GetView must be non-null here, or this throws.
		DataTable source = this.GetTable().DefaultView.ToTable();
		for (int i = 0; i < this.GetView().Count; i++)
		{
			if (!ValueConverter.IsEmpty(this.GetView()[i][StringResolver.ResolveString(-1195661060)]))
			{
				filter = filter + StringResolver.ResolveString(-1195674986) + ValueConverter.ToText(this.GetView()[i][StringResolver.ResolveString(-1195661060)]) + StringResolver.ResolveString(-1195695518);
			}
		}
		// Only commas at the ends are trimmed. With no non-empty values the filter stays empty, no
		// RowFilter is set and every copied row is shown.
		filter = filter.Trim(new char[] { ',' });
		if (filter != string.Empty)
		{
			source.DefaultView.RowFilter = StringResolver.ResolveString(-1195661075) + filter + StringResolver.ResolveString(-1195674766);
		}
		this.itemsGrid.DataSource = source;
	}

	private void OnCancelClick(object sender, EventArgs e)
	{
		this.Close();
	}

	private void OnOkClick(object sender, EventArgs e)
	{
		for (int i = 0; i < this.itemsGrid.Rows.Count; i++)
		{
			GridViewRowInfo row = this.itemsGrid.Rows[i];
			// selectColumn has no FieldName, so the ticks live only in the grid and are read
			// through the column Name.
			if (ValueConverter.ToBoolean(row.Cells[StringResolver.ResolveString(-1195661256)].Value))
			{
				DataRow newRow = GetView().Table.NewRow();
				newRow[StringResolver.ResolveString(-1195695575)] = this.GetOwnerKey();
				newRow[StringResolver.ResolveString(-1195695556)] = Guid.NewGuid().ToString();
				// One GUID fills both columns, so they start equal. The item's own id from the
				// hidden column goes to a third column, even though that hidden column is bound to
				// the field name that receives the GUID.
				newRow[StringResolver.ResolveString(-1195703206)] = newRow[StringResolver.ResolveString(-1195695556)];
				newRow[StringResolver.ResolveString(-1195646483)] = this.GetOwnerName();
				newRow[StringResolver.ResolveString(-1195649459)] = ValueConverter.ToText(row.Cells[StringResolver.ResolveString(-1195649504)].Value);
				newRow[StringResolver.ResolveString(-1195686750)] = ValueConverter.ToText(row.Cells[StringResolver.ResolveString(-1195686762)].Value);
				newRow[StringResolver.ResolveString(-1195661114)] = ValueConverter.ToText(row.Cells[StringResolver.ResolveString(-1195685987)].Value);
				GetView().Table.Rows.Add(newRow);
			}
		}
		this.Close();
	}

	private IContainer components;
	private RadPanel buttonPanel;
	private RadButton okButton;
	private RadButton cancelButton;
	private RadGridView itemsGrid;
	private DataTable table;
	private DataView view;
	private string ownerKey;
	private string ownerName;

}
