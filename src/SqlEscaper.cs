internal static partial class SqlEscaper
{
    // A text to put between single quotes in SQL or in a DataTable filter: its quotes doubled.
    public static string Escape(string value)
    {
        return value == null ? string.Empty : value.Replace("'", "''");
    }
}
