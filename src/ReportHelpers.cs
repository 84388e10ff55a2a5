using System.Windows.Forms;
using Telerik.WinControls.UI;

internal sealed class ReportHelpers
{
	public static void UpdateFlag(string flag, string values, string table, string column, string condition)
	{
		IDataGateway dataGateway = DataAccessFactory.Create();
		string strSql = string.Concat(new string[]
		{
			StringResolver.ResolveString(-1195679222),
			EscapeSqlText(table),
			StringResolver.ResolveString(-1195678984),
			EscapeSqlText(flag),
			StringResolver.ResolveString(-1195679024),
			EscapeSqlText(column),
			StringResolver.ResolveString(-1195682301),
			EscapeSqlText(condition),
			StringResolver.ResolveString(-1195674758),
			values,
			StringResolver.ResolveString(-1195674766)
		});
		dataGateway.CountRows(strSql);
	}

	private static string EscapeSqlText(string strValue)
	{
		return strValue == null ? null : strValue.Replace("'", "''");
	}

	public static void PopulateDropDown(Control ctlTarget, bool blnSelectItem, string[] arrItems)
	{
		if (ctlTarget is RadDropDownList)
		{
			RadDropDownList dropDownList = (RadDropDownList)ctlTarget;
			for (int i = arrItems.Length - 1; i > 0; i -= 2)
			{
				RadListDataItem item = new RadListDataItem(arrItems[i - 1], arrItems[i]);
				dropDownList.Items.Insert(0, item);
			}
			if (blnSelectItem && dropDownList.Items.Count > 0)
			{
				dropDownList.SelectedIndex = 0;
			}
		}
	}

	public static void LogStartupMessages()
	{
		IDataGateway dataGateway = DataAccessFactory.Create();
		string strSql = StringResolver.ResolveString(-1195679034);
		dataGateway.CountRows(strSql);
		strSql = StringResolver.ResolveString(-1195679067);
		dataGateway.CountRows(strSql);
		strSql = StringResolver.ResolveString(-1195679078);
		dataGateway.CountRows(strSql);
		strSql = StringResolver.ResolveString(-1195678868);
		dataGateway.CountRows(strSql);
		strSql = StringResolver.ResolveString(-1195678898);
		dataGateway.CountRows(strSql);
	}
}
