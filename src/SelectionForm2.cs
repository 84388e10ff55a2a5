/*
 * Lets the user pick a platform code and a comparison entry, then runs three update statements
 * through the data gateway and closes both this dialog and the owning main form. The constructor
 * binds the first list to the main form's child table. The load step turns that table's keys into
 * a quoted list, runs a filtered query, and fills the second list with code-to-dates pairs. Apply
 * reads the selected values of both lists. The dialog closes without showing anything useful if
 * the main form's IsDirty2 flag is set or if the load query returns no rows.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using Telerik.WinControls.UI;

public sealed partial class SelectionForm2 : RadForm
{
    #region "variables"
    /// <summary>
    /// The owning main form supplies the child table, the CurrentUser value and the IsDirty2 flag,
    /// and is closed after a successful apply.
    /// </summary>
    private MainForm3 gps = null;
    /// <summary>
    /// Static fields are initialized before any instance exists, so ConnectionString is ready here
    /// even though it is declared further down.
    /// </summary>
    IDataGateway objCon = DataAccessFactory.Create(ConnectionString);
    DataTable dataSoucePl = null;
    DataTable dataSoucePlExp = null;
    string query1 = string.Empty;
    /// <summary>
    /// Holds the main form's CurrentUser value, not a choice made in this dialog; it fills the last
    /// slot of every Apply statement.
    /// </summary>
    private string selectedPlatform = string.Empty;
    #endregion

    public SelectionForm2(MainForm3 mainForm)
    {
        InitializeComponent();
        gps = mainForm;
        // The main form's table is bound by reference, not copied; the load step reads the same
        // rows to build its filter.
        dataSoucePl = mainForm.ChildTable;
        selectedPlatform = mainForm.CurrentUser;
        comboPl.DisplayMember = StringResolver.ResolveString(-1195704153);
        comboPl.ValueMember = StringResolver.ResolveString(-1195702555);
        comboPl.DataSource = dataSoucePl;
    }

    private static string ConnectionString = StringResolver.ResolveString(-1195751594) + AppConfig.GetExportDirectory() + StringResolver.ResolveString(-1195751633);

    /// <summary>
    /// Doubles single quotes so a value can sit inside a quoted SQL literal, e.g. O'Brien becomes
    /// O''Brien. Null passes through, and concatenating a null string adds nothing.
    /// </summary>
    private static string EscapeSql(string value)
    {
        return value == null ? null : value.Replace("'", "''");
    }

    private void Cancle_Click(object sender, System.EventArgs e)
    {
        this.Close();

    }

    private void button1_Click(object sender, EventArgs e)
    {
        string platform_code = string.Empty;
        string platform_example_code = string.Empty;

        platform_code = ValueConverter.ToText(comboPl.SelectedValue);
        platform_example_code = ValueConverter.ToText(radDropDownList1.SelectedValue);
        try
        {
            // Answering No returns before any statement is built, so nothing is written.
            if (Dialogs.AskYesNoInfo("Confirm to apply or not?") == DialogResult.No)
            {
                return;
            }

            query1 = string.Empty;
            // Each statement is a resolved fragment, the escaped example code, a fragment, the
            // escaped platform code, a fragment, the escaped user value and a closing quote. An
            // exception from any call skips the statements after it.
            query1 += StringResolver.ResolveString(-1195785913) + EscapeSql(platform_example_code) + StringResolver.ResolveString(-1195785954) + EscapeSql(platform_code) + StringResolver.ResolveString(-1195785729) + EscapeSql(selectedPlatform) + "'";
            objCon.GetValue(query1);
            query1 = string.Empty;
            query1 += StringResolver.ResolveString(-1195785774) + EscapeSql(platform_example_code) + StringResolver.ResolveString(-1195785821) + EscapeSql(platform_code) + StringResolver.ResolveString(-1195785729) + EscapeSql(selectedPlatform) + "'";
            objCon.GetValue(query1);
            query1 = string.Empty;
            query1 += StringResolver.ResolveString(-1195785850) + EscapeSql(platform_example_code) + StringResolver.ResolveString(-1195785821) + EscapeSql(platform_code) + StringResolver.ResolveString(-1195785729) + EscapeSql(selectedPlatform) + "'";
            objCon.GetValue(query1);
            // Closing only happens when GetConnectionString returns an empty string; otherwise the
            // dialog stays open with no message.
            if (objCon.GetConnectionString() == string.Empty)
            {
                this.Close();
                Dialogs.ShowInfo("Update Successful.");
                Dialogs.ShowInfo("Update Successful.");
                // Closed once this dialog's own loop has ended, so that the editor's program ends with it.
                gps.BeginInvoke(new MethodInvoker(gps.Close));
            }
        }
        catch (Exception ex)
        {
            Dialogs.ShowWarning(ex.Message);
        }
    }

    private void PlatformMapping_Load(object sender, EventArgs e)
    {
        // Checked first so no query runs while the main form's IsDirty2 flag is set.
        if (gps.IsDirty2)
        {
            Dialogs.ShowWarning("You are offline. Please connect portal.example.");
            this.Close();
            return;
        }
        string platform_code = string.Empty;
        string platform_code_example = string.Empty;
        if (dataSoucePl.Rows.Count > 0)
        {
            platform_code = string.Empty;
            for (int i = 0; i < dataSoucePl.Rows.Count; i++)
            {
                // Each key is wrapped as a quote, its escaped text and a resolved suffix; an empty
                // table leaves the list empty.
                platform_code = platform_code + "'" + EscapeSql(ValueConverter.ToText(dataSoucePl.Rows[i][StringResolver.ResolveString(-1195702555)])) + StringResolver.ResolveString(-1195786214);
            }
        }

        try
        {

            query1 = string.Empty;
            query1 = StringResolver.ResolveString(-1195786228) + platform_code.TrimEnd(',') + StringResolver.ResolveString(-1195674766);
            dataSoucePlExp = objCon.QueryDataTable(query1);
            if (dataSoucePlExp.Rows.Count > 0)
            {
                platform_code_example = string.Empty;

                // Keyed by platform_code; Add throws on a duplicate key, the empty catch swallows
                // it, and the second list is left unbound. Hashtable enumeration order is not the
                // query's row order.
                Hashtable combolist = new Hashtable();
                radDropDownList1.Items.Clear();

                for (int i = 0; i < dataSoucePlExp.Rows.Count; i++)
                {
                    DateTime firstDate = ValueConverter.ToDateTime(dataSoucePlExp.Rows[i][StringResolver.ResolveString(-1195684474)]);
                    // The display text is two date columns formatted with the same resolved format
                    // and joined by a resolved separator.
                    platform_code_example = ValueConverter.ToText(firstDate.ToString(StringResolver.ResolveString(-1195675018)) + StringResolver.ResolveString(-1195702421) + ValueConverter.ToDateTime(dataSoucePlExp.Rows[i][StringResolver.ResolveString(-1195675875)]).ToString(StringResolver.ResolveString(-1195675018)));
                    combolist.Add(ValueConverter.ToText(dataSoucePlExp.Rows[i]["platform_code"]), platform_code_example);
                }
                // key and value name the Key and Value of each DictionaryEntry in the Hashtable,
                // so SelectedValue is the platform_code read by Apply.
                radDropDownList1.DisplayMember = "value";
                radDropDownList1.ValueMember = "key";
                radDropDownList1.DataSource = combolist;
            }
            else
            {
                // With no rows the dialog closes first and then shows the message.
                this.Close();
                Dialogs.ShowInfo("There is no comparison item!");
            }

        }


        catch { }

    }
}
