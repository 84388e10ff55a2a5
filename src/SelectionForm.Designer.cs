using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;

public sealed class SelectionForm : RadForm
{
  private IContainer components;
  private RadPanel mainPanel;
  private RadLabel valueLabel;
  private RadDropDownList valueDropDown;
  private RadPanel buttonPanel;
  private RadButton cancelButton;
  private RadButton okButton;
  private RadRadioButton selectedItemsRadio;
  private RadRadioButton allItemsRadio;
  private RadTreeView itemsTree;
  private MainForm3 mainForm;
  private string targetName = string.Empty;
  
  public SelectionForm(System.Data.DataTable table, string targetName, MainForm3 mainForm)
  {
    this.InitializeComponent();
    this.mainForm = mainForm;
    this.targetName = targetName;
    this.valueDropDown.DisplayMember = StringResolver.ResolveString(-1195673135);
    this.valueDropDown.ValueMember = StringResolver.ResolveString(-1195673139);
    this.valueDropDown.DataSource = (object) table;
  }
  
  protected override void Dispose(bool disposing)
  {
    if (disposing && this.components != null)
      this.components.Dispose();
    base.Dispose(disposing);
  }
  
  private void InitializeComponent()
  {
    this.mainPanel = new RadPanel();
    this.itemsTree = new RadTreeView();
    this.selectedItemsRadio = new RadRadioButton();
    this.allItemsRadio = new RadRadioButton();
    this.valueLabel = new RadLabel();
    this.valueDropDown = new RadDropDownList();
    this.buttonPanel = new RadPanel();
    this.cancelButton = new RadButton();
    this.okButton = new RadButton();
    ((ISupportInitialize) this.mainPanel).BeginInit();
    this.mainPanel.SuspendLayout();
    ((ISupportInitialize) this.itemsTree).BeginInit();
    ((ISupportInitialize) this.selectedItemsRadio).BeginInit();
    ((ISupportInitialize) this.allItemsRadio).BeginInit();
    ((ISupportInitialize) this.valueLabel).BeginInit();
    ((ISupportInitialize) this.valueDropDown).BeginInit();
    ((ISupportInitialize) this.buttonPanel).BeginInit();
    this.buttonPanel.SuspendLayout();
    ((ISupportInitialize) this.cancelButton).BeginInit();
    ((ISupportInitialize) this.okButton).BeginInit();
    ((ISupportInitialize) this).BeginInit();
    this.SuspendLayout();
    this.mainPanel.Controls.Add((Control) this.itemsTree);
    this.mainPanel.Controls.Add((Control) this.selectedItemsRadio);
    this.mainPanel.Controls.Add((Control) this.allItemsRadio);
    this.mainPanel.Controls.Add((Control) this.valueLabel);
    this.mainPanel.Controls.Add((Control) this.valueDropDown);
    this.mainPanel.Dock = DockStyle.Fill;
    this.mainPanel.Location = new System.Drawing.Point(0, 0);
    this.mainPanel.Name = StringResolver.ResolveString(-1195683215);
    this.mainPanel.Size = new Size(617, 264);
    this.mainPanel.TabIndex = 0;
    this.itemsTree.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
    this.itemsTree.CheckBoxes = true;
    this.itemsTree.Cursor = Cursors.Default;
    this.itemsTree.Font = new System.Drawing.Font(StringResolver.ResolveString(-1195683784), 8.25f);
    this.itemsTree.ForeColor = System.Drawing.Color.Black;
    this.itemsTree.Location = new System.Drawing.Point(25, 36);
    this.itemsTree.Name = StringResolver.ResolveString(-1195745957);
    RadTreeNode defaultNode = new RadTreeNode();
    defaultNode.CheckType = CheckType.CheckBox;
    defaultNode.Name = StringResolver.ResolveString(-1195745976);
    defaultNode.Text = StringResolver.ResolveString(-1195745976);
    this.itemsTree.Nodes.AddRange(new RadTreeNode[] { defaultNode });
    this.itemsTree.RightToLeft = RightToLeft.No;
    this.itemsTree.RootElement.ForeColor = System.Drawing.Color.Black;
    this.itemsTree.ShowExpandCollapse = false;
    this.itemsTree.ShowRootLines = false;
    this.itemsTree.Size = new Size(555, 119);
    this.itemsTree.SpacingBetweenNodes = -1;
    this.itemsTree.TabIndex = 4;
    this.itemsTree.Text = StringResolver.ResolveString(-1195684064);
    this.selectedItemsRadio.Location = new System.Drawing.Point(195, 11);
    this.selectedItemsRadio.Name = StringResolver.ResolveString(-1195745988);
    this.selectedItemsRadio.Size = new Size(172, 18);
    this.selectedItemsRadio.TabIndex = 3;
    this.selectedItemsRadio.Text = StringResolver.ResolveString(-1195746002);
    this.selectedItemsRadio.Click += new EventHandler(this.SelectedItemsRadio_Click);
    this.allItemsRadio.Location = new System.Drawing.Point(44, 11);
    this.allItemsRadio.Name = StringResolver.ResolveString(-1195746040);
    this.allItemsRadio.Size = new Size(137, 18);
    this.allItemsRadio.TabIndex = 2;
    this.allItemsRadio.Text = StringResolver.ResolveString(-1195745793);
    this.allItemsRadio.Click += new EventHandler(this.AllItemsRadio_Click);
    this.valueLabel.BackColor = System.Drawing.Color.Transparent;
    this.valueLabel.Location = new System.Drawing.Point(49, 165);
    this.valueLabel.Name = StringResolver.ResolveString(-1195687392);
    this.valueLabel.Size = new Size(238, 18);
    this.valueLabel.TabIndex = 1;
    this.valueLabel.Text = StringResolver.ResolveString(-1195745838);
    this.valueDropDown.DropDownAnimationEnabled = true;
    this.valueDropDown.DropDownStyle = RadDropDownStyle.DropDownList;
    this.valueDropDown.Location = new System.Drawing.Point(72, 189);
    this.valueDropDown.Name = StringResolver.ResolveString(-1195745879);
    this.valueDropDown.ShowImageInEditorArea = true;
    this.valueDropDown.Size = new Size(200, 20);
    this.valueDropDown.TabIndex = 0;
    this.valueDropDown.Text = StringResolver.ResolveString(-1195745889);
    this.buttonPanel.Controls.Add((Control) this.cancelButton);
    this.buttonPanel.Controls.Add((Control) this.okButton);
    this.buttonPanel.Dock = DockStyle.Bottom;
    this.buttonPanel.Location = new System.Drawing.Point(0, 264);
    this.buttonPanel.Name = StringResolver.ResolveString(-1195681347);
    this.buttonPanel.Size = new Size(617, 30);
    this.buttonPanel.TabIndex = 1;
    this.cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
    this.cancelButton.DialogResult = DialogResult.Cancel;
    this.cancelButton.Location = new System.Drawing.Point(548, 3);
    this.cancelButton.Name = StringResolver.ResolveString(-1195687043);
    this.cancelButton.Size = new Size(66, 24);
    this.cancelButton.TabIndex = 1;
    this.cancelButton.Text = StringResolver.ResolveString(-1195687059);
    this.cancelButton.Click += new EventHandler(this.CancelButton_Click);
    this.okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
    this.okButton.Location = new System.Drawing.Point(436, 3);
    this.okButton.Name = StringResolver.ResolveString(-1195686217);
    this.okButton.Size = new Size(108, 24);
    this.okButton.TabIndex = 0;
    this.okButton.Text = StringResolver.ResolveString(-1195752844);
    this.okButton.Click += new EventHandler(this.OkButton_Click);
    this.AutoScaleDimensions = new SizeF(6f, 13f);
    this.AutoScaleMode = AutoScaleMode.Font;
    this.CancelButton = (IButtonControl) this.cancelButton;
    this.ClientSize = new Size(617, 294);
    this.Controls.Add((Control) this.mainPanel);
    this.Controls.Add((Control) this.buttonPanel);
    this.FormBorderStyle = FormBorderStyle.None;
    this.Name = StringResolver.ResolveString(-1195752851);
    this.RootElement.ApplyShapeToControl = true;
    this.ShowInTaskbar = false;
    this.StartPosition = FormStartPosition.CenterScreen;
    this.Text = StringResolver.ResolveString(-1195752851);
    this.ThemeName = StringResolver.ResolveString(-1195683687);
    this.Load += new EventHandler(this.SelectionForm_Load);
    ((ISupportInitialize) this.mainPanel).EndInit();
    this.mainPanel.ResumeLayout(false);
    this.mainPanel.PerformLayout();
    ((ISupportInitialize) this.itemsTree).EndInit();
    ((ISupportInitialize) this.selectedItemsRadio).EndInit();
    ((ISupportInitialize) this.allItemsRadio).EndInit();
    ((ISupportInitialize) this.valueLabel).EndInit();
    ((ISupportInitialize) this.valueDropDown).EndInit();
    ((ISupportInitialize) this.buttonPanel).EndInit();
    this.buttonPanel.ResumeLayout(false);
    ((ISupportInitialize) this.cancelButton).EndInit();
    ((ISupportInitialize) this.okButton).EndInit();
    ((ISupportInitialize) this).EndInit();
    this.ResumeLayout(false);
  }
  
  private void SelectionForm_Load(object sender, EventArgs e)
  {
    this.itemsTree.Nodes.Clear();
    this.itemsTree.FullRowSelect = true;
    RadTreeNode node = (RadTreeNode) null;
    this.allItemsRadio.IsChecked = true;
    int row = 0;
    while (row <= checked (this.mainForm.DataSource.Rows.Count - 1))
    {
      if (ValueConverter.ToText(this.mainForm.DataSource.Rows[row][StringResolver.ResolveString(-1195689355)]).ToLower() == StringResolver.ResolveString(-1195645568))
      {
        node = new RadTreeNode();
        node.Value = (object) ValueConverter.ToText(this.mainForm.DataSource.Rows[row][StringResolver.ResolveString(-1195752891)]);
        node.Text = ValueConverter.ToText(node.Value);
        node.Name = ValueConverter.ToText(this.mainForm.DataSource.Rows[row][StringResolver.ResolveString(-1195675164)]);
        node.Checked = true;
        this.itemsTree.Nodes.Add(node);
      }
      checked { ++row; }
    }
    this.valueLabel.Location = new System.Drawing.Point(45, 50);
    this.valueDropDown.Location = new System.Drawing.Point(65, 75);
    this.itemsTree.Visible = false;
    this.Size = new Size(400, 160);
    this.CenterToParent();
    this.valueLabel.Text = StringResolver.ResolveString(-1195745838);
  }
  
  private void OkButton_Click(object sender, EventArgs e)
  {
    string selectedNames = string.Empty;
    this.Cursor = Cursors.WaitCursor;
    if (this.allItemsRadio.IsChecked)
    {
      if (Dialogs.AskYesNoInfo(StringResolver.ResolveString(-1195752905)) != DialogResult.Yes)
      {
        this.Cursor = Cursors.Default;
        return;
      }
      this.mainForm.IsModified = true;
      string query = StringResolver.ResolveString(-1195752736) + ValueConverter.ToInteger(this.valueDropDown.SelectedItem.Value) + StringResolver.ResolveString(-1195752781) + (this.targetName ?? string.Empty).Replace("'", "''") + StringResolver.ResolveString(-1195674986);
      DataAccessFactory.Create().CountRows(query);
    }
    else
    {
      int index = 0;
      while (index < this.itemsTree.Nodes.Count)
      {
        if (this.itemsTree.Nodes[index].Checked)
          selectedNames = selectedNames + this.itemsTree.Nodes[index].Name + StringResolver.ResolveString(-1195681293);
        checked { ++index; }
      }
      this.mainForm.IsModified = false;
    }
    this.mainForm.SelectedFile = selectedNames.TrimEnd(',');
    this.mainForm.DefaultLength = ValueConverter.ToInteger(this.valueDropDown.SelectedItem.Value);
    this.mainForm.ApplySelection(ValueConverter.ToInteger(this.valueDropDown.SelectedItem.Value));
    this.mainForm.IsDirty2 = true;
    this.Cursor = Cursors.Default;
    this.Close();
  }
  
  private void CancelButton_Click(object sender, EventArgs e)
  {
    this.Close();
  }
  
  private void SelectedItemsRadio_Click(object sender, EventArgs e)
  {
    int index = 0;
    while (index < this.itemsTree.Nodes.Count)
    {
      this.itemsTree.Nodes[index].Checked = false;
      checked { ++index; }
    }
    this.valueLabel.Location = new System.Drawing.Point(49, 165);
    this.valueDropDown.Location = new System.Drawing.Point(72, 189);
    this.itemsTree.Visible = true;
    this.Size = new Size(610, 260);
    this.CenterToParent();
    this.valueLabel.Text = StringResolver.ResolveString(-1195752810);
  }
  
  private void AllItemsRadio_Click(object sender, EventArgs e)
  {
    int index = 0;
    while (index < this.itemsTree.Nodes.Count)
    {
      this.itemsTree.Nodes[index].Checked = true;
      checked { ++index; }
    }
    this.valueLabel.Location = new System.Drawing.Point(45, 50);
    this.valueDropDown.Location = new System.Drawing.Point(65, 75);
    this.itemsTree.Visible = false;
    this.Size = new Size(400, 160);
    this.CenterToParent();
    this.valueLabel.Text = StringResolver.ResolveString(-1195745838);
  }
}
