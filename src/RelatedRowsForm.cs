/*
 * Shows taxonomy rows in a hierarchical Telerik grid built on form load. A child table holds one
 * row per entry whose IS_LEVEL is not blank and is linked to the main table through a DataSet
 * relation on STT. The save button marks a matching row in that child table.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Telerik.WinControls.Data;

public sealed class RelatedRowsForm : RadForm
{
    private IContainer container;
    private RadGridView grvCTPC;
    private RadButton btnSAVE;
    #region START LINES
    /// <summary>
    /// Filtered copy of the loaded fact table, used as the grid's main table in the DataSet.
    /// </summary>
    System.Data.DataTable CurrentTable_DATA = new System.Data.DataTable();
    System.Data.DataTable CurrentTable = new System.Data.DataTable();

    public RelatedRowsForm()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Returns the first row matching the Select filter expression, or null when none match.
    /// </summary>
    public DataRow SelectFirstRow(DataTable dtb, string Find)
    {
        DataRow[] foundRows = dtb.Select(Find);
        if (foundRows != null && foundRows.Length > 0)
        {
            return foundRows[0];
        }
        return null;
    }

    private void gridView1_EditorRequired(object sender, EditorRequiredEventArgs e)
    {

    }

    private void gridView1_CellEndEdit(object sender, GridViewCellEventArgs e)
    {

    }

    private void btnSAVE_Click(object sender, System.EventArgs e)
    {
        // Only the first match is changed, and only in memory.
        DataRow[] foundRows = CurrentTable.Select(StringResolver.ResolveString(-1195748311));
        if (foundRows.Length > 0)
        {
            foundRows[0]["STT"] = "SEC";
        }
    }

    #endregion START LINES

    #region AUTO LINES
    protected override void Dispose(bool e)
    {
        if (e && container != null)
        {
            container.Dispose();
        }
        base.Dispose(e);
    }

    /// <summary>
    /// The Load handler fills both tables, hides the first two columns, then rebuilds the columns
    /// of the first generated child template.
    /// </summary>
    private void InitializeComponent()
    {
        Telerik.WinControls.Data.SortDescriptor sortDescriptor1 = new Telerik.WinControls.Data.SortDescriptor();
        this.grvCTPC = new Telerik.WinControls.UI.RadGridView();
        this.btnSAVE = new Telerik.WinControls.UI.RadButton();

        ((System.ComponentModel.ISupportInitialize)(this.grvCTPC)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.grvCTPC.MasterTemplate)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.btnSAVE)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
        this.SuspendLayout();
        // 
        // grvCTPC
        // 
        this.grvCTPC.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
        this.grvCTPC.Cursor = Cursors.Default;
        this.grvCTPC.Font = new Font("Segoe UI", 8.25f);
        this.grvCTPC.ForeColor = System.Drawing.Color.Black;
        this.grvCTPC.ImeMode = ImeMode.NoControl;
        this.grvCTPC.Location = new System.Drawing.Point(0, 0);
        // 
        // grvCTPC.MasterTemplate
        // 
        this.grvCTPC.MasterTemplate.AutoGenerateColumns = false;
        sortDescriptor1.PropertyName = "STT";
        this.grvCTPC.MasterTemplate.SortDescriptors.AddRange(new Telerik.WinControls.Data.SortDescriptor[] {
            sortDescriptor1});
        this.grvCTPC.Name = "grvCTPC";
        this.grvCTPC.RightToLeft = RightToLeft.No;
        this.grvCTPC.RootElement.ForeColor = System.Drawing.Color.Black;
        this.grvCTPC.Size = new System.Drawing.Size(930, 411);
        this.grvCTPC.TabIndex = 0;
        this.grvCTPC.Text = "grvCTPC";
        this.grvCTPC.CellEndEdit += this.gridView1_CellEndEdit;
        // 
        // btnSAVE
        // 
        this.btnSAVE.Location = new System.Drawing.Point(708, 439);
        this.btnSAVE.Name = "btnSAVE";
        this.btnSAVE.Size = new System.Drawing.Size(130, 24);
        this.btnSAVE.TabIndex = 1;
        this.btnSAVE.Text = "btnSAVE";
        this.btnSAVE.Click += this.btnSAVE_Click;


        // 
        // autoForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(930, 522);
        this.Controls.Add(this.btnSAVE);
        this.Controls.Add(this.grvCTPC);
        this.Name = "autoForm";
        this.RootElement.ApplyShapeToControl = true;
        this.Text = "autoForm";
        this.ThemeName = "Breeze";
        this.Load += delegate (object sender, EventArgs e)
        {
            IDisposable iDisposable = grvCTPC.DeferRefresh();
            try
            {
                TaxonomyLoader autolib = new TaxonomyLoader();
                autolib.LoadTaxonomy("AUTO_fPN");
                System.Data.DataTable dtbEnv = autolib.GetFactTable();
                dtbEnv.TableName = "AUTO_fPN";
                dtbEnv.DefaultView.Sort = "STT";
                CurrentTable_DATA = dtbEnv.Clone();
                CurrentTable_DATA.TableName = "AUTO_fPN";
                CurrentTable_DATA.BeginLoadData();
                for (int j = 0; j < dtbEnv.Rows.Count; j++)
                {
                    DataRow iRecord = CurrentTable_DATA.NewRow();
                    DataRow dr = dtbEnv.Rows[j];
                    if (ValueConverter.ToText(dr[StringResolver.ResolveString(-1195645568)]) == "")
                    {
                        for (int k = 0; k < CurrentTable_DATA.Columns.Count; k++)
                        {
                            iRecord[k] = dr[k];
                        }
                        if (!ValueConverter.IsEmpty(dr["FORMULA"]))
                        {
                            DataRow iRow = SelectFirstRow(dtbEnv, "STT=" + SqlEscaper.Escape(ValueConverter.ToText(dr["FORMULA"])) + StringResolver.ResolveString(-1195674986));
                            if (iRow != null)
                            {
                                iRecord["FORMULA_Desc"] = ValueConverter.ToText(iRow["STT"]);
                            }
                        }
                        CurrentTable_DATA.Rows.Add(iRecord);
                    }
                }
                CurrentTable_DATA.EndLoadData();
                /// to create of columns of combobox
                CurrentTable = new System.Data.DataTable();
                CurrentTable.Columns.Add("Value", typeof(int));
                CurrentTable.Columns.Add("Key", typeof(int));
                CurrentTable.Columns.Add("SAVE");
                CurrentTable.Columns.Add("STT");
                /// add record for combobox
                for (int j = 0; j < CurrentTable_DATA.Rows.Count; j++)
                {
                    DataRow dr = CurrentTable_DATA.Rows[j];
                    if (!ValueConverter.IsBlank(dr["IS_LEVEL"]))
                    {
                        DataRow iRecord = CurrentTable.NewRow();
                        iRecord["Value"] = dr["STT"];
                        iRecord["Key"] = dr["STT"];
                        CurrentTable.Rows.Add(iRecord);

                    }
                }
                /// grid 1
                for (int j = 0; j < 2; j++)
                {
                    this.grvCTPC.MasterTemplate.Columns.Add(CurrentTable_DATA.Columns[j].ColumnName, CurrentTable_DATA.Columns[j].ColumnName, CurrentTable_DATA.Columns[j].ColumnName);
                    if (j < 2)
                    {
                        this.grvCTPC.MasterTemplate.Columns[j].IsVisible = false;
                    }
                }
                this.grvCTPC.MasterTemplate.Columns.Add("SAVE", "SAVE", "SAVE");
                this.grvCTPC.MasterTemplate.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;

                /// grid 2
                GridViewTemplate template2 = new GridViewTemplate();
                template2.Columns.Add("Key", "Key", "Key");
                template2.Columns.Add("Value", "Value", "Value");
                template2.Columns.Add("STT", "STT", "STT");
                template2.AutoGenerateColumns = false;
                /// grid about combobox
                DataSet dtsrc = new DataSet();
                dtsrc.Tables.Add(CurrentTable_DATA);
                dtsrc.Tables.Add(CurrentTable);
                dtsrc.Relations.Add(new DataRelation("ParentChildDataRelations",
                    CurrentTable_DATA.Columns["STT"],
                    CurrentTable_DATA.Columns["FORMULA_Desc"]));
                dtsrc.Relations.Add(new DataRelation("ChildGridViewDataRelations",
                    CurrentTable_DATA.Columns["STT"],
                    CurrentTable.Columns["Key"]));

                this.grvCTPC.DataSource = dtsrc;
                this.grvCTPC.DataMember = "AUTO_fPN";
                this.grvCTPC.AutoGenerateHierarchy = true;
                this.grvCTPC.TableElement.ShowSelfReferenceLines = true;

                template2 = this.grvCTPC.Templates[0];

                template2.Columns.Clear();
                template2.Columns.Add("Key", "Key", "Key");
                template2.Columns.Add("Value", "Value", "Value");
                template2.Columns.Add("STT", "STT", "STT");
                template2.Columns.Add(new Telerik.WinControls.UI.GridViewComboBoxColumn());
                template2.Columns.Add(new Telerik.WinControls.UI.GridViewCheckBoxColumn());

                template2.Columns[0].IsVisible = false;
                template2.Columns[1].IsVisible = false;
            }
            finally
            {
                if (iDisposable != null)
                {
                    iDisposable.Dispose();
                }
            }
            return;
        };

        ((System.ComponentModel.ISupportInitialize)(this.grvCTPC.MasterTemplate)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.grvCTPC)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.btnSAVE)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        this.ResumeLayout(false);
    }
    #endregion AUTO LINES
}
