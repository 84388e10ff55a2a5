/*
 * Modal dialog that edits an HTML fragment and hands it back in one of two ways. In note mode the
 * result goes to SavedHtml; otherwise it is written into the supplied DataRow's value column for
 * one context. If building the editor throws FileNotFoundException, the user is offered a prompt
 * and the form cancels itself as soon as it loads. On load the editor is filled from SavedHtml or
 * from the row, but only when a row was supplied, so note mode also needs a non-null row to show
 * existing text. Apply validates numeric entries and reports OK, while Cancel reports Cancel.
 */
#region

using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using MSDN.Html.Editor;
using Telerik.WinControls.UI;

#endregion

public sealed class HtmlEditorForm : RadForm
{
    #region Variables And Objects

    private System.ComponentModel.IContainer components;
    private RadPanel pnlContainer;
    private RadButton btnCancel;
    private RadButton btnApply;
    private RadPanel pnlEditor;
    private HtmlEditorControl txtFootnote;
    /// <summary>
    /// Set only when building the editor throws FileNotFoundException, and checked on load so that
    /// the form closes immediately.
    /// </summary>
    private bool _fileNotAvailable;
    private readonly bool _noteMode;
    public ColumnMappingForm ParentContext;
    private DataRow _drCurrent;

    /// <summary>
    /// Callers read SavedHtml after an OK result in note mode, and may set it before showing the
    /// form to pre-fill the editor.
    /// </summary>
    public string FirstText = string.Empty;

    public string SecondText = string.Empty;
    public string SavedHtml = string.Empty;
    private string ContextNo = string.Empty;

    #endregion

    #region Constructor

    /// <summary>
    /// Exceptions other than FileNotFoundException are caught without setting the flag, so the form
    /// still opens. The row and context are stored after the try block and are used by both Load
    /// and Apply.
    /// </summary>
    public HtmlEditorForm(DataRow drCurrent, string iContextNumber, bool noteMode)
    {
        _noteMode = noteMode;
        try
        {
            txtFootnote = new HtmlEditorControl();
            _InitializeComponent();
        }
        catch (Exception ex)
        {
            if (ex is FileNotFoundException)
            {
                if (Dialogs.AskYesNo(StringResolver.ResolveString(-1195748740)) == DialogResult.Yes)
                {
                    Dialogs.ShowInfo(StringResolver.ResolveString(-1195748634));
                    Dialogs.OpenTarget(StringResolver.ResolveString(-1195748689), false);
                }

                _fileNotAvailable = true;
            }
        }

        _drCurrent = drCurrent;
        ContextNo = iContextNumber;
    }
    #endregion

    #region Dispose Method

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    #endregion

    #region Windows Form Designer generated code

    private void _InitializeComponent()
    {
        pnlContainer = new RadPanel();
        btnApply = new RadButton();
        btnCancel = new RadButton();
        pnlEditor = new RadPanel();
        txtFootnote = new HtmlEditorControl();
        ((System.ComponentModel.ISupportInitialize)(pnlContainer)).BeginInit();
        pnlContainer.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(btnApply)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(btnCancel)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(pnlEditor)).BeginInit();
        pnlEditor.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
        SuspendLayout();
        // 
        // pnlContainer
        // 
        pnlContainer.Controls.Add(btnApply);
        pnlContainer.Controls.Add(btnCancel);
        pnlContainer.Dock = DockStyle.Bottom;
        pnlContainer.Location = new System.Drawing.Point(0, 324);
        pnlContainer.Name = StringResolver.ResolveString(-1195682825);
        pnlContainer.Size = new System.Drawing.Size(559, 30);
        pnlContainer.TabIndex = 0;
        // 
        // btnApply
        // 
        btnApply.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        btnApply.Location = new System.Drawing.Point(451, 3);
        btnApply.Name = StringResolver.ResolveString(-1195661225);
        btnApply.Size = new System.Drawing.Size(49, 24);
        btnApply.TabIndex = 0;
        btnApply.Text = StringResolver.ResolveString(-1195661241);
        btnApply.Click += new EventHandler(BtnApplyClick);
        // 
        // btnCancel
        // 
        btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        btnCancel.Location = new System.Drawing.Point(506, 3);
        btnCancel.Name = StringResolver.ResolveString(-1195687043);
        btnCancel.Size = new System.Drawing.Size(49, 24);
        btnCancel.TabIndex = 1;
        btnCancel.Text = StringResolver.ResolveString(-1195675960);
        btnCancel.Click += new EventHandler(BtnCancelClick);
        // 
        // pnlEditor
        // 
        pnlEditor.Controls.Add(txtFootnote);
        pnlEditor.Dock = DockStyle.Fill;
        pnlEditor.Location = new System.Drawing.Point(0, 0);
        pnlEditor.Name = StringResolver.ResolveString(-1195683215);
        pnlEditor.Size = new System.Drawing.Size(559, 324);
        pnlEditor.TabIndex = 2;
        // 
        // txtFootnote
        // 
        txtFootnote.BackColor = System.Drawing.Color.AliceBlue;
        txtFootnote.Dock = DockStyle.Fill;
        txtFootnote.InnerText = null;
        txtFootnote.Location = new System.Drawing.Point(0, 0);
        txtFootnote.Name = StringResolver.ResolveString(-1195659873);
        txtFootnote.Size = new System.Drawing.Size(559, 324);
        txtFootnote.TabIndex = 0;
        // 
        // HtmlEditorForm
        // 
        AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new System.Drawing.Size(559, 354);
        Controls.Add(pnlEditor);
        Controls.Add(pnlContainer);
        Name = StringResolver.ResolveString(-1195659892);
        RootElement.ApplyShapeToControl = true;
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterScreen;
        Text = string.Empty;
        ThemeName = StringResolver.ResolveString(-1195683687);
        Load += new EventHandler(HtmlEditorFormLoad);
        ((System.ComponentModel.ISupportInitialize)(pnlContainer)).EndInit();
        pnlContainer.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(btnApply)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(btnCancel)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(pnlEditor)).EndInit();
        pnlEditor.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        ResumeLayout(false);
    }

    #endregion
    #region Cancel Button
    private void BtnCancelClick(object sender, EventArgs e)
    {
        DialogResult = DialogResult.Cancel;
        Close();
    }
    #endregion

    #region Apply Button
    /// <summary>
    /// In note mode, an editor with no visible text yields an empty SavedHtml even if markup
    /// remains. In row mode, numeric types must parse as decimal from the plain text; on failure an
    /// error is shown and the dialog stays open. Valid numbers are stored as the decimal's string,
    /// and other types store the HTML, or empty when there is no visible text. The context's flag
    /// column is then set to true.
    /// </summary>
    private void BtnApplyClick(object sender, EventArgs e)
    {
        if (_noteMode)
        {
            SavedHtml = ValueConverter.IsEmpty(txtFootnote.InnerText) ? string.Empty : ValueConverter.ToText(txtFootnote.InnerHtml);
        }
        else
        {
            if (_drCurrent != null)
            {
                _drCurrent.BeginEdit();

                var ansString = ValueConverter.ToText(txtFootnote.InnerHtml);

                if (TaxonomyLoader.IsNumericType(ValueConverter.ToText(_drCurrent[StringResolver.ResolveString(-1195674004)])))
                {
                    ansString = ValueConverter.ToText(txtFootnote.InnerText);
                    decimal tempDec = 0;
                    if (!decimal.TryParse(ansString, out tempDec))
                    {
                        Dialogs.ShowError(StringResolver.ResolveString(-1195748502));
                        return;
                    }

                    _drCurrent[StringResolver.ResolveString(-1195702569) + ContextNo] = tempDec.ToString();
                }
                else
                {
                    _drCurrent[StringResolver.ResolveString(-1195702569) + ContextNo] = ValueConverter.IsEmpty(txtFootnote.InnerText) ? string.Empty : ansString;
                }

                _drCurrent[StringResolver.ResolveString(-1195702602) + ContextNo] = true;
                _drCurrent.EndEdit();
            }
        }

        DialogResult = DialogResult.OK;
        Close();
    }
    #endregion

    #region Form Load()

    /// <summary>
    /// Cancels immediately when the editor could not be created; otherwise it loads existing
    /// content and gives the editor focus.
    /// </summary>
    private void HtmlEditorFormLoad(object sender, EventArgs e)
    {
        if (_fileNotAvailable)
        {
            DialogResult = DialogResult.Cancel;
            Close();
            return;
        }

        if (txtFootnote == null)
        {
            return;
        }

        if (_drCurrent != null)
        {
            if (_noteMode)
            {
                txtFootnote.InnerHtml = SavedHtml;
            }
            else
            {
                txtFootnote.InnerHtml = ValueConverter.ToText(_drCurrent[StringResolver.ResolveString(-1195702569) + ContextNo]);
            }
        }

        txtFootnote.Select();
        txtFootnote.Focus();
    }

    #endregion
}
