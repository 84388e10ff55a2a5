using System.Text;

// The log of a workbook import or export: the lines written while it runs, shown to the user at its end.
public sealed class ExportLog
{
    private readonly StringBuilder lines = new StringBuilder();

    public void Write(string message)
    {
        lines.AppendLine(message);
    }

    public void Display()
    {
        Dialogs.ShowInfo(lines.ToString());
    }
}
