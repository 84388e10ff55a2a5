using System;
using System.Diagnostics;

internal static class Logger
{
    // A statement about to be sent to the database.
    public static void LogQuery(string sql)
    {
        Trace.WriteLine(sql, "SQL");
    }

    // What the statement returned: a row or table count, -99 when there was none.
    public static void LogResult(int count)
    {
        Trace.WriteLine(count, "SQL result");
    }

    // A database error.
    public static void LogError(Exception ex)
    {
        Trace.WriteLine(ex, "SQL error");
    }
}
