// Stands in for Backup.exe, the publisher's companion program that the editor starts (MainForm3.RunScheduledProcess)
// with /source "<company database>" /target "<zip>" /time "<yyyy-MM-dd HH:mm:ss>": it writes the source into the
// target zip, dated with the time given, through SharpZipLib.
using System;
using System.Globalization;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

internal static class Backup
{
    private static int Main(string[] args)
    {
        string source = Argument(args, "/source");
        string target = Argument(args, "/target");
        DateTime time = DateTime.ParseExact(Argument(args, "/time"), "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        using (ZipOutputStream zip = new ZipOutputStream(File.Create(target)))
        using (FileStream input = new FileStream(source, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
        {
            zip.PutNextEntry(new ZipEntry(Path.GetFileName(source)) { DateTime = time });
            input.CopyTo(zip);
        }
        return 0;
    }

    private static string Argument(string[] args, string name)
    {
        int index = Array.IndexOf(args, name);
        return args[index + 1];
    }
}
