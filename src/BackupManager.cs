/*
 * Zips a single file into a one-entry archive and extracts archives back over a target file,
 * keeping a copy of the target so it can be put back if extraction fails. BackupFile and
 * CompressToArchive differ only in where the archive goes, and both report success through the
 * static succeeded field. RestoreBackup copies the target aside, deletes it, then writes the
 * archive's content in its place and shows a message either way. LoadDataTable extracts an archive
 * the same way and queries the extracted file through a gateway whose connection string names it.
 */
using System;
using System.Data;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

internal sealed class BackupManager {
    /// <summary>
    /// Each instance gets a gateway from the parameterless factory overload, so its type follows
    /// the configured value at construction time.
    /// </summary>
    private IDataGateway dataGateway = DataAccessFactory.Create();
    public BackupManager() {
    }
    /// <summary>
    /// Both BackupFile and CompressToArchive write this just before returning it.
    /// </summary>
    private static Boolean succeeded = false;
    private static SyncLock syncLock = new SyncLock();
    public static Boolean BackupFile(string filePath) {
        try {
            DirectoryInfo directory = new DirectoryInfo(Path.GetDirectoryName(filePath));
            // The archive name joins the startup folder, the configured update URL value, the
            // source's parent folder name and the current time in a resolved format; an existing
            // archive with that name is deleted first.
            string archivePath = System.Windows.Forms.Application.StartupPath + StringResolver.ResolveString(-1195689781) + AppConfig.GetUpdateUrl() + StringResolver.ResolveString(-1195735160) + directory.Name + StringResolver.ResolveString(-1195682301) + DateTime.Now.ToString(StringResolver.ResolveString(-1195678031)) + StringResolver.ResolveString(-1195735963);
            if (File.Exists(archivePath)) {
                File.Delete(archivePath);
            }
            using (ZipOutputStream zipStream = new ZipOutputStream(File.Create(archivePath))) {
                zipStream.SetLevel(5);
                byte[] buffer = new byte[4096];
                ZipEntry entry = new ZipEntry(Path.GetFileName(filePath));
                entry.DateTime = DateTime.Now;
                zipStream.PutNextEntry(entry);
                using (FileStream sourceStream = File.OpenRead(filePath)) {
                    int bytesRead;
                    // Copies in 4096-byte chunks; the last pass reads 0 bytes and writes nothing
                    // before the loop ends.
                    do {
                        bytesRead = sourceStream.Read(buffer, 0, buffer.Length);
                        zipStream.Write(buffer, 0, bytesRead);
                    } while (bytesRead > 0);
                }
                zipStream.Finish();
                zipStream.Close();
            }
            succeeded = true;
        } catch {
            succeeded = false;
        }
        return succeeded;
    }
    public static Boolean CompressToArchive(string sourcePath, string zipPath) {
        try {
            // File.Create truncates an existing file at zipPath, so no delete step is needed here.
            using (ZipOutputStream zipStream = new ZipOutputStream(File.Create(zipPath))) {
                zipStream.SetLevel(5);
                byte[] buffer = new byte[4096];
                ZipEntry entry = new ZipEntry(Path.GetFileName(sourcePath));
                entry.DateTime = DateTime.Now;
                zipStream.PutNextEntry(entry);
                using (FileStream sourceStream = File.OpenRead(sourcePath)) {
                    int bytesRead;
                    do {
                        bytesRead = sourceStream.Read(buffer, 0, buffer.Length);
                        zipStream.Write(buffer, 0, bytesRead);
                    } while (bytesRead > 0);
                }
                zipStream.Finish();
                zipStream.Close();
            }
            succeeded = true;
        } catch {
            succeeded = false;
        }
        return succeeded;
    }
    internal static void RestoreBackup(string zipPath, string targetPath) {
        // The safety copy sits beside the target with the current time in its name, so copies made
        // at other times are kept.
        string backupPath = Path.GetDirectoryName(targetPath) + StringResolver.ResolveString(-1195682220) + Path.GetFileNameWithoutExtension(targetPath) + StringResolver.ResolveString(-1195735953) + DateTime.Now.ToString(StringResolver.ResolveString(-1195735972)) + StringResolver.ResolveString(-1195735079);
        try {
            if (File.Exists(backupPath)) {
                File.Delete(backupPath);
            }
            // Order matters: the target is copied aside before it is deleted, so the catch block
            // has something to restore.
            File.Copy(targetPath, backupPath);
            File.Delete(targetPath);
            using (ZipInputStream zipStream = new ZipInputStream(File.OpenRead(zipPath))) {
                // Every entry is written to the same targetPath through File.Create, so with
                // several entries only the last one's bytes remain.
                while (zipStream.GetNextEntry() != null) {
                    using (FileStream targetStream = File.Create(targetPath)) {
                        int bytesRead = 2048;
                        byte[] buffer = new byte[2048];
                        while (true) {
                            bytesRead = zipStream.Read(buffer, 0, buffer.Length);
                            if (bytesRead <= 0) {
                                break;
                            }
                            targetStream.Write(buffer, 0, bytesRead);
                        }
                    }
                }
            }
            Dialogs.ShowInfo(StringResolver.ResolveString(-1195736012));
        } catch (Exception) {
            Dialogs.ShowInfo(StringResolver.ResolveString(-1195736048));
            // Errors while putting the copy back are swallowed, so the message above is the only
            // sign of failure.
            try {
                if (File.Exists(backupPath)) {
                    File.Copy(backupPath, targetPath, true);
                }
            } catch {
            }
        }
    }
    /// <summary>
    /// Returns the query result when sourceType matches, else the default table; extractedPath
    /// stays empty when the archive has no entries.
    /// </summary>
    internal static DataTable LoadDataTable(string zipPath, string targetPath, out string extractedPath, string sourceType) {
        string connectionString = string.Empty;
        DataTable table = new DataTable();
        extractedPath = string.Empty;
        string fallbackPath = string.Empty;
        try {
            if (sourceType == StringResolver.ResolveString(-1195751795)) {
                using (ZipInputStream zipStream = new ZipInputStream(File.OpenRead(zipPath))) {
                    while (zipStream.GetNextEntry() != null) {
                        extractedPath = targetPath;
                        using (FileStream targetStream = File.Create(extractedPath)) {
                            int bytesRead = 2048;
                            byte[] buffer = new byte[2048];
                            while (true) {
                                bytesRead = zipStream.Read(buffer, 0, buffer.Length);
                                if (bytesRead > 0) {
                                    targetStream.Write(buffer, 0, bytesRead);
                                } else {
                                    break;
                                }
                            }
                        }
                    }
                }
                // The connection string wraps the extracted file's path between two resolved
                // fragments, and the gateway type still follows the configured value inside the
                // factory.
                connectionString = StringResolver.ResolveString(-1195751594) + extractedPath + StringResolver.ResolveString(-1195751633);
                {
                    IDataGateway gateway = DataAccessFactory.Create(connectionString);
                    table = gateway.QueryDataTable(StringResolver.ResolveString(-1195735812));
                }
            } else {
                table = SqlEscaper.CreateDefaultTable();
            }
        } catch (Exception) {
            // On failure the returned table is whatever was assigned before the exception, or the
            // empty table from the start if nothing was.
            try {
                File.Copy(fallbackPath, targetPath);
            } catch {
            }
        }
        return table;
    }
}
