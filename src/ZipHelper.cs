/*
 * Packs one file into a one-entry zip and unpacks a zip over a target file, reporting each outcome
 * with an info or error dialog instead of a return value. RestoreArchive keeps a copy of the
 * target beside it and copies that back when extraction fails.
 */
using ICSharpCode.SharpZipLib.Zip;
using System;
using System.IO;

internal sealed class ZipHelper {
    public ZipHelper() { }
    public static void CompressFile(string sourcePath, string zipPath) {
        try {
            // File.Create replaces any existing file at zipPath; the source is copied in 4096-byte
            // chunks at compression level 5.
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
            Dialogs.ShowInfo(StringResolver.ResolveString(-1195735271));
        } catch (Exception) {
            Dialogs.ShowError(StringResolver.ResolveString(-1195735045));
        }
    }
    internal static void RestoreArchive(string zipPath, string targetPath) {
        // The copy's name has no timestamp, so each restore replaces the copy left by the previous
        // one.
        string backupPath = Path.GetDirectoryName(targetPath) + StringResolver.ResolveString(-1195682220) + Path.GetFileNameWithoutExtension(targetPath) + StringResolver.ResolveString(-1195735079);
        try {
            if (File.Exists(backupPath)) {
                File.Delete(backupPath);
            }
            File.Copy(targetPath, backupPath);
            File.Delete(targetPath);
            using (ZipInputStream zipStream = new ZipInputStream(File.OpenRead(zipPath))) {
                // Each entry recreates targetPath, so only the last entry's content is kept.
                while (zipStream.GetNextEntry() != null) {
                    using (FileStream targetStream = File.Create(targetPath)) {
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
            Dialogs.ShowInfo(StringResolver.ResolveString(-1195735102));
        } catch (Exception) {
            Dialogs.ShowError(StringResolver.ResolveString(-1195735121));
            try {
                // Runs without checking that the copy exists; any error here is swallowed after
                // the error dialog has already been shown.
                File.Copy(backupPath, targetPath, true);
            } catch {
            }
        }
    }
}
