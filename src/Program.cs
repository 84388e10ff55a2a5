 /*
  * Starts the program. A recognized command-line switch makes it write an encrypted timestamp file
  * when activation state loads, then exit. Otherwise it sets the edition, visual styles and
  * Telerik type resolution, and shows an activation dialog if activation state does not load. When
  * support or override is enabled, it then either opens a borderless editor from positional
  * arguments or runs a splash form.
  */
 using System;
 using System.Linq;
 using System.Windows.Forms;
 using System.IO;
 using Telerik.WinControls;
 
 static class Program
 {
       [STAThread]
     static void Main()
     {
         // GetCommandLineArgs puts the executable path at index 0, so positional values start at
         // args[1]; the loop compares every entry, index 0 included, after ToUpper.
         string[] args = Environment.GetCommandLineArgs();
         for (int i = 0; i < args.Length; i++)
         {
             if (args[i].ToUpper() == StringResolver.ResolveString(-1195678679))
             {
                 if (ActivationManager.LoadActivationState())
                 {
                     // The file path joins the temp directory, a resolved prefix, the update URL
                     // value and a resolved suffix; the content is the current time formatted
                     // twice around a resolved separator, then passed through
                     // ValueConverter.Encrypt.
                     File.WriteAllText(Path.GetTempPath() + StringResolver.ResolveString(-1195678715) + AppConfig.GetUpdateUrl() + StringResolver.ResolveString(-1195678711), ValueConverter.Encrypt(DateTime.Now.ToString(StringResolver.ResolveString(-1195676166)) + StringResolver.ResolveString(-1195678466) + DateTime.Now.ToString(StringResolver.ResolveString(-1195676166))));
                 }
                 // Exits whether or not activation loaded, so this switch never shows any form.
                 Application.Exit();
                 return;
             }
         }
         // A marker file beside the executable changes the edition before any form is created.
         if (File.Exists(Application.StartupPath + StringResolver.ResolveString(-1195676181)))
         {
             AppConfig.SetEdition(StringResolver.ResolveString(-1195676218));
         }
        
         Application.EnableVisualStyles();
         Application.SetCompatibleTextRenderingDefault(false);
         RadTypeResolver.Instance.ResolveTypesInCurrentAssembly = true;
         // The dialog is modal, and execution continues after it closes whatever its outcome.
         if (ActivationManager.LoadActivationState()==false)
         {
             ApplicationForm ds = new ApplicationForm();
             ds.ShowDialog();
         }
        
         if ((AppConfig.IsSupportEnabled == true) || (AppConfig.IsOverrideEnabled == true))
         {
             // The length check covers only args[1], yet the code below reads entries up to
             // args[7].
             if ((args.Length > 1) && (args[1].ToUpper() == StringResolver.ResolveString(-1195676234)))
             {
                 AppConfig.LoadConfiguration();
                 if ((args[1].ToUpper() == StringResolver.ResolveString(-1195676234)))
                 {
                     DataAccessFactory.Create();
                     DirectoryInfo instDir = new DirectoryInfo(AppConfig.GetDataDirectory());
                     DirectoryInfo[] instSubDirs = instDir.GetDirectories();
                     foreach (DirectoryInfo instSubDir in instSubDirs)
                     {
                         // Each data subdirectory is probed for a file named after the default
                         // server; if several match args[7], the last one enumerated becomes the
                         // export directory.
                         String instFullPath = Path.Combine(instSubDir.FullName, AppConfig.GetDefaultServerName());
                         if (File.Exists(instFullPath))
                         {
                             // args[7] is matched against the path after one resolved substring is
                             // replaced by another.
                             if (instFullPath.Replace(StringResolver.ResolveString(-1195682301), StringResolver.ResolveString(-1195676231)).Contains(args[7]))
                             {
                                 AppConfig.SetExportDirectory(instFullPath);
                             }
                         }
 
                     }
 
                     MainForm3 editor = new MainForm3(args[2], args[3]);
                     // The editor is built from args[2] and args[3] and shown only if it is not
                     // dirty after construction.
                     if (editor.IsDirty == false)
                     {
                         // The title joins args[4], args[6] and args[5] in that order, each with
                         // the reverse substitution applied.
                         editor.Text = args[4].Replace(StringResolver.ResolveString(-1195676231), StringResolver.ResolveString(-1195682301)) + StringResolver.ResolveString(-1195676253) + args[6].Replace(StringResolver.ResolveString(-1195676231), StringResolver.ResolveString(-1195682301)) + StringResolver.ResolveString(-1195682301) + args[5].Replace(StringResolver.ResolveString(-1195676231), StringResolver.ResolveString(-1195682301));
                         editor.ShowInTaskbar = true;
                         if (Environment.OSVersion.Platform == PlatformID.Unix)
                         {
                             // Mono cannot put the window into the host's (EmbeddedProcessForm): it fills the screen as it would fill the host.
                             editor.WindowState = FormWindowState.Maximized;
                         }
                         else
                         {
                             // Without a border the window can sit inside a host form.
                             editor.FormBorderStyle = FormBorderStyle.None;
                         }
                         Application.Run(editor);
                     }
                 }
             }
             else
             {
                 // Application.Run blocks until the splash closes, then the process whose id is
                 // AppConfig.StatusCode is killed; any exception, such as a missing process, is
                 // swallowed.
                 Application.Run(new StartupSplashForm());
                 try
                 {
                     System.Diagnostics.Process.GetProcessById(AppConfig.StatusCode).Kill();
                 }
                 catch
                 { }
             }
         }
     }
 }
