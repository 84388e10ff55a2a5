using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

public class ZipHelperTests
{
    [Fact]
    public void CompressFileZipsTheCompanyDatabaseAndSaysSo()
    {
        string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(folder);
        string database = Path.Combine(folder, "company.sdf");
        File.WriteAllText(database, "rows");
        string zip = Path.Combine(folder, "backup.zip");
        using (DialogCloser dialogs = new DialogCloser())
        {
            ZipHelper.CompressFile(database, zip);
            Assert.Equal(new[] { "Backup completed successfully." }, dialogs.Messages);
        }
        using (ZipFile archive = new ZipFile(zip))
        {
            ZipEntry entry = archive.GetEntry("company.sdf");
            Assert.Equal("rows", new StreamReader(archive.GetInputStream(entry)).ReadToEnd());
        }
        Directory.Delete(folder, true);
    }
}
