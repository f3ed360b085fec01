/*
 * Drives a folder-pair backup window: pairs and option flags come from HKEY_CURRENT_USER, and
 * Backup, Analyze and Restore each start one worker thread that walks the folder trees. Backup
 * copies source files whose timestamp or size differs into the matching place under the
 * destination, deletes backup files with no source counterpart, then writes fixed registry subkeys
 * to .reg files. Restore copies the other way, and Analyze only counts and logs. The worker sets
 * SourcePath and DestPath per pair and polls StopCopy and skipFile, which the UI thread sets, and
 * it updates the screen only through Set* helpers that marshal with Invoke.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Security.Principal;
using System.IO;
using System.Threading;
using Microsoft.Win32;

namespace dallenia
{
    public partial class TransferDisplay : Form
    {
        /// <summary>
        /// Run counters incremented by CopyFolder, CleanFolder, RestoreFolder and SafeCopy on the
        /// worker thread. Each run handler calls reset() on it before starting, and the Results
        /// menu hands this same instance to frmResult.
        /// </summary>
        public reportdata result_data = new reportdata();
        /// <summary>
        /// Roots of the pair being processed, assigned by CopySource or RestoreSource before each
        /// walk. The recursive walks map every file path relative to these roots, not to the folder
        /// they were called with, so they must stay fixed during a walk. They are also passed to
        /// dlgFilePaths.
        /// </summary>
        public string DestPath = ""; 
        public string SourcePath = "";
        /// <summary>
        /// Set by Stop, Close and form closing on the UI thread, and cleared when a run starts. The
        /// walks check it after each file and before descending into subfolders, and SafeCopy
        /// checks it after each 5 second retry wait, so a stop lands at the next file boundary.
        /// </summary>
        bool StopCopy = false;
        /// <summary>
        /// Set by clicking the skip label during a SafeCopy retry wait. SafeCopy clears it after
        /// every file, so one click skips at most the file being retried.
        /// </summary>
        bool skipFile = false;
        /// <summary>
        /// When true, the walks count and, if logging is on, log what they would copy or delete,
        /// but call neither SafeCopy nor File.Delete.
        /// </summary>
        bool AnalyzeOnly = false;
        
        private IContainer components;        
        private Thread fcopy;
        /// <summary>
        /// Full key path with the hive, as Registry.GetValue and SetValue need. appRegPath below is
        /// the same key without the hive and is handed to the path dialogs.
        /// </summary>
        private const string appReg = "HKEY_CURRENT_USER\\Software\\BriviFen\\FileSyncronizer";
        private const string appRegPath = "Software\\BriviFen\\FileSyncronizer";
        /// <summary>
        /// Folder names matched by case-sensitive substring anywhere in a full folder path, so any
        /// folder beneath a match is skipped too.
        /// </summary>
        string[] exclusionList = new string[] { "$RECYCLE.BIN", "System Volume Information", 
            "WindowsImageBackup", "RECYCLER","workstation1.example"};
        /// <summary>
        /// Substrings matched against a full file path, so "~$" also matches when it appears in a
        /// folder name along the path.
        /// </summary>
        string[] exclusionFileList = new string[] { "Thumbs.db", "Desktop.ini", "~$" };
        string[] backuplist = new string[] { "HLM_backup\\documents",
                                             "HLM_backup\\desktop",
                                             "HLM_backup\\favorites",
                                             "HLM_backup\\Avaya1X",
                                             "\\Application Data\\Avaya\\Avaya IP Agent",
                                             "HLM_backup\\lotus",
                                             "HLM_backup\\sabre",
                                             "HLM_backup\\apollo",
                                             "HLM_backup\\AvayaCMS"
                                            
                                           };
        /// <summary>
        /// Option flags mirrored by checkable menu items and stored in the registry as text.
        /// Migratory stops CopySource from calling CleanFolder, so stale backup files are kept.
        /// </summary>
        bool Migratory = false;
        /// <summary>
        /// Makes SafeCopy give up on an IOException at once instead of waiting and retrying.
        /// </summary>
        bool DamagedSource = false;
        /// <summary>
        /// Stops a copy when the target file's timestamp is later than the file being copied, even
        /// if the sizes differ.
        /// </summary>
        bool keepNewerDest = false;
        /// <summary>
        /// Marks that exitThis has begun, so the FormClosing raised by Application.Exit does not
        /// run it a second time.
        /// </summary>
        bool menu_exit = false;
        /// <summary>
        /// Relative path, so the log lands in the process's current directory.
        /// </summary>
        String LogFile = "Hyperlog.txt";
        /// <summary>
        /// Holds true until the constructor reads the stored value, so an initialization error
        /// raised before that point is still logged.
        /// </summary>
        bool LogAction = true;

        /// <summary>
        /// Keyed by source folder and holding FolderPath values. Hashtable order is unspecified, so
        /// folder pairs are processed in no fixed order, not in registry index order. The runs walk
        /// a copy of it, since File > Paths and Backup Selection may change it during a run.
        /// </summary>
        public System.Collections.Hashtable copyFolders = new System.Collections.Hashtable();
          
        /// <summary>
        /// Builds the controls, clears the designer placeholder texts and loads the folder pairs,
        /// then reads the four flags. All flags are read inside one try, so a value that fails
        /// bool.Parse leaves that flag and every later one at its field default, with its menu item
        /// unchecked, and the error is only logged.
        /// </summary>
        public TransferDisplay()
        {
            this.InitializeComponent();
            // The progress and error labels start empty, and the skip label stays hidden until
            // SafeCopy enters a retry wait.
            workingStat.Text = "";
            errorReport.Text = "";
            skipFileSync.Visible = false;
            // Runs outside the try below, so a registry read or PathType parse failure here
            // propagates out of the constructor.
            GetRegPaths();
            try
            {

                // GetValue returns the default false, a bool, when the key exists without this
                // value, and null when the key is missing. The menu handlers store the flag
                // through SetValue as the text "True" or "False", so only a stored value reaches
                // bool.Parse. Example: stored "True" gives LogAction true, and an absent value
                // gives false.
                object o = Registry.GetValue(appReg, "LogAction", false);
                if (o != null && !o.GetType().FullName.Equals("System.Boolean"))
                {
                    LogAction = bool.Parse((String)o);
                }
                else
                {
                    LogAction = false;
                }
                logToolStripMenuItem.Checked = LogAction;

                // Unlike LogAction, an absent value leaves Migratory at its field default, and the
                // same holds for the two flags below.
                o = Registry.GetValue(appReg, "Migratory", false);
                if (o != null)
                {
                    if (!o.GetType().FullName.Equals("System.Boolean"))
                    {
                        Migratory = bool.Parse((String)o);
                    }
                }
                migratoryToolStripMenuItem.Checked = Migratory;

                o = Registry.GetValue(appReg, "keepNewerDest", false);
                if (o != null)
                {
                    if (!o.GetType().FullName.Equals("System.Boolean"))
                    {
                        keepNewerDest = bool.Parse((String)o);
                    }
                }
                keepNewerDestinationFilesToolStripMenuItem.Checked = keepNewerDest;

                o = Registry.GetValue(appReg, "DamagedSource", false);
                if (o != null) 
                { 
                    if (!o.GetType().FullName.Equals("System.Boolean"))
                    {
                        DamagedSource = bool.Parse((String)o);
                    }
                }
                damagedSourceToolStripMenuItem.Checked = DamagedSource;
            }
            catch (Exception e)
            {
                // Written only if LogAction is still true at this point, so a failure after
                // logging was read as off is silent.
                LogOutput("Initialization error : " + e.Message + " @ " + DateTime.Now.ToString());
            }
        }
        /// <summary>
        /// Backup handler, also reached from the Start Backup menu item and, in immediate mode,
        /// from load_click on a helper thread.
        /// </summary>
        private void bt_start_Click(object sender, EventArgs e)
        {
            // A second run would share the paths and flags of the one in progress.
            if (fcopy != null && fcopy.IsAlive) { return; }
            StopCopy = false;
            AnalyzeOnly = false;
            result_data.reset();
            // fcopy is the only handle exitThis waits on, so every run is started through it.
            fcopy = new Thread(new ThreadStart(this.CopySource));
            LogOutput("Starting Thread " + DateTime.Now.ToString());
            fcopy.Start();
            // In immediate mode the caller waits for the run and then quits. Reached through
            // load_click, the wait blocks only that helper thread, which leaves the UI thread free
            // to serve the worker's Invoke calls.
            if (Properties.Settings.Default.now)
            {
                if (fcopy != null)
                {
                    fcopy.Join();
                }
                
                Application.Exit();
            }
        }

        /// <summary>
        /// Writes a .reg file for the pair's ptype into destPath, creating the folder first. Each
        /// branch points the From and To labels at the key and file, then exports one or two fixed
        /// HKEY_CURRENT_USER subkeys in turn into the same writer. A ptype that matches no branch
        /// writes nothing.
        /// </summary>
        private void RegistryBackup(string destPath, ptype _Type)
        {
            // Header line of the .reg format, followed by blank lines before the first key
            // section.
            string heading = "Windows Registry Editor Version 5.00\n\r\n\r";
            if (_Type == ptype.AvayaIP)
            {
                String backupKey = destPath + "\\AvayaIP.reg";
                FileInfo f = new FileInfo(backupKey);
                if (!f.Directory.Exists) { f.Directory.Create(); }

                // new StreamWriter(path) truncates an existing file, so each run replaces the
                // previous export.
                StreamWriter out_file = new StreamWriter(backupKey);
                out_file.WriteLine(heading);

                SetFrom(@"HKEY_CURRENT_USER\Software\Avaya\Avaya IP Agent");
                SetTo(backupKey);
                outputRegistryGroup("HKEY_CURRENT_USER", "Software\\Avaya\\Avaya IP Agent", out_file);
                
                SetFrom(@"HKEY_CURRENT_USER\Software\Avaya\iClarity");
                SetTo(backupKey);
                outputRegistryGroup("HKEY_CURRENT_USER", "Software\\Avaya\\iClarity", out_file);
                
                out_file.Close();
            }
            if (_Type == ptype.Avaya1X)
            {
                String backupKey = destPath + "\\Avaya1X.reg";
                FileInfo f = new FileInfo(backupKey);

                if (!f.Directory.Exists) { f.Directory.Create(); }

                StreamWriter out_file = new StreamWriter(backupKey);
                out_file.WriteLine(heading);

                SetFrom(@"HKEY_CURRENT_USER\Software\Avaya\Avaya one-X Agent");
                SetTo(backupKey);
                outputRegistryGroup("HKEY_CURRENT_USER", "Software\\Avaya\\Avaya one-X Agent", out_file);

                SetFrom(@"HKEY_CURRENT_USER\Software\Avaya\iClarity");
                SetTo(backupKey);
                outputRegistryGroup("HKEY_CURRENT_USER", "Software\\Avaya\\iClarity", out_file);

                out_file.Close();
            }
            if (_Type == ptype.AvayaCommunicator)
            {
                String backupKey = destPath + "\\AvayaCOMM.reg";
                FileInfo f = new FileInfo(backupKey);
                if (!f.Directory.Exists) { f.Directory.Create(); }

                StreamWriter out_file = new StreamWriter(backupKey);
                out_file.WriteLine(heading);

                SetFrom(@"HKEY_CURRENT_USER\Software\Avaya\Avaya one-X Communicator");
                SetTo(backupKey);
                outputRegistryGroup("HKEY_CURRENT_USER", "Software\\Avaya\\Avaya one-X Communicator", out_file);

                SetFrom(@"HKEY_CURRENT_USER\Software\Avaya\iClarity");
                SetTo(backupKey);
                outputRegistryGroup("HKEY_CURRENT_USER", "Software\\Avaya\\iClarity", out_file);

                out_file.Close();
            }
            if (_Type == ptype.AvayaCMS)
            {
                String backupKey = destPath + "\\AvayaCMS.reg";
                FileInfo f = new FileInfo(backupKey);
                if (!f.Directory.Exists) { f.Directory.Create(); }

                StreamWriter out_file = new StreamWriter(backupKey);
                out_file.WriteLine(heading);

                SetFrom("HKEY_CURRENT_USER\\Software\\Avaya\\Supervisor");
                SetTo(backupKey);
                outputRegistryGroup("HKEY_CURRENT_USER", "Software\\Avaya\\Supervisor", out_file);

                out_file.Close();
            }
        }

        /// <summary>
        /// Exports one key and, by recursion, its subkeys as .reg text. RegKey names the hive and
        /// RegLocation the path beneath it, and an unrecognized hive name or a key that cannot be
        /// opened writes nothing. A section header is written only when the key has values, but its
        /// subkeys are visited either way, so a parent without values appears only through its
        /// children.
        /// </summary>
        private void outputRegistryGroup(string RegKey, string RegLocation, StreamWriter out_file)
        {
            // Section header of the form [HKEY_CURRENT_USER\Software\X].
            string header = "[" + RegKey + "\\" + RegLocation + "]";
            string results = "";
            string[] value_names,subkey_names;
            RegistryKey theKey = null;
            RegistryKey theSubKey = null;
            RegistryValueKind thisType;

            if (RegKey == "HKEY_CURRENT_USER") { theKey = Microsoft.Win32.Registry.CurrentUser; } 
            if (RegKey == "HKEY_LOCAL_MACHINE") { theKey = Microsoft.Win32.Registry.LocalMachine; }
            if (RegKey == "HKEY_USERS") { theKey = Microsoft.Win32.Registry.Users; }
            if (RegKey == "HKEY_CURRENT_CONFIG") { theKey = Microsoft.Win32.Registry.CurrentConfig; }
            if (RegKey == "HKEY_CLASSES_ROOT") { theKey = Microsoft.Win32.Registry.ClassesRoot; }
            
            int sub_key = 0;
            int value_key_count = 0;
            int subkey_count = 0;
            if (theKey != null)
            {
                // OpenSubKey with one argument opens the key read-only, which is all an export
                // needs.
                theKey = theKey.OpenSubKey(RegLocation);
                if (theKey == null) { return; }
                subkey_names = theKey.GetSubKeyNames();
                subkey_count = theKey.SubKeyCount;
                value_key_count = theKey.ValueCount;

                if (subkey_count > 0 || value_key_count > 0)
                {
                    if (value_key_count > 0)
                    {
                        out_file.WriteLine(header);
                        value_names = theKey.GetValueNames();
                        for (sub_key = 0; sub_key < value_key_count; ++sub_key)
                        {
 
                            results = "";
                            // Only DWORD and String values are written. Other kinds, such as
                            // QWord, Binary, MultiString and ExpandString, leave results empty and
                            // are dropped.
                            thisType = theKey.GetValueKind(value_names[sub_key]);
                            string type = thisType.ToString().ToLower();
                            if (type == "dword")
                            {
                                results = @"""" + value_names[sub_key] + @"""" + "=";
                                results += "DWORD:";
                                // The value is unboxed as int and printed as eight hex digits:
                                // 8080 gives "Name"=DWORD:00001F90, and -1 gives FFFFFFFF.
                                results += string.Format("{0:X8}", (int)theKey.GetValue(value_names[sub_key]));
                            }
                            if (type == "string")
                            {
                                results = @"""" + value_names[sub_key] + @"""" + "=";
                                // Backslashes and quotes are escaped, as .reg files expect.
                                results += @"""" + theKey.GetValue(value_names[sub_key]).ToString().Replace("\\", "\\\\").Replace("\"", "\\\"") + @"""";
                            }
                            if (results.Length > 0) { out_file.WriteLine(results); }
                        }
                        // Ends the value block of this section before any subkey sections follow.
                        out_file.WriteLine("\n\r");
                    }
                    for (sub_key = 0; sub_key < subkey_count; ++sub_key)
                    {
                        theSubKey = theKey.OpenSubKey(subkey_names[sub_key]);
                        // Subkeys with neither values nor children produce no section.
                        if (theSubKey.SubKeyCount > 0 || theSubKey.ValueCount > 0)
                        {
                            // RegistryKey.Name holds the full path including the hive, so the text
                            // after the first backslash is the path under the hive:
                            // "HKEY_CURRENT_USER\Software\A\B" gives "Software\A\B", which the
                            // recursive call reopens from the hive root.
                            String name = theSubKey.Name.Substring(theSubKey.Name.IndexOf('\\') + 1);
                            outputRegistryGroup(RegKey, name, out_file);
                        }
                        // Each child handle is closed after its recursion, which opens its own
                        // handle.
                        theSubKey.Close();
                    }
                }
                theKey.Close();
            }
        }

        /// <summary>
        /// Restore thread body: for each pair it walks the backup folder and copies files back
        /// toward the source. Unlike CopySource it deletes nothing and exports no registry data.
        /// </summary>
        public void RestoreSource()
        {
            String tmp = "";
            // bt_stop is enabled for the run and disabled at the end. The designer leaves it
            // enabled, so the first run only disables it on completion.
            if (bt_stop.Enabled == false) { ToggleStop(); }
            foreach (FolderPath p in new System.Collections.ArrayList(copyFolders.Values))
            {
                SourcePath = p.src_folder;
                DestPath = p.dest_folder;
                tmp = "Starting Folder ";
                if (AnalyzeOnly == true) { tmp += "(analyze) "; }
                tmp += "restore..." + DestPath + " to " + SourcePath + " @ " + DateTime.Now.ToString();
                LogOutput(tmp);

                // The walk starts at the backup root, and RestoreFolder maps each backup file onto
                // SourcePath.
                RestoreFolder(DestPath);
            }
            if (bt_stop.Enabled == true) { ToggleStop(); }
            SetStatus("Done.");
            LogOutput("> Done @ " + DateTime.Now.ToString());
        }
        
        /// <summary>
        /// Thread body for backup and analyse. For each pair it copies source to destination, then
        /// removes stale backup files unless Migratory is set or the source folder is missing, then
        /// exports the registry.
        /// </summary>
        public void CopySource() 
        {
            String tmp = "";
            if (bt_stop.Enabled == false) { ToggleStop(); }
            foreach (FolderPath p in new System.Collections.ArrayList(copyFolders.Values))
            {
                SourcePath = p.src_folder;
                DestPath = p.dest_folder;
                tmp = "Starting Folder ";
                if (AnalyzeOnly == true) { tmp += "(analyze) "; }
                tmp += "Sync .." + SourcePath + " to " + DestPath + " @ " + DateTime.Now.ToString();
                LogOutput(tmp);

                CopyFolder(SourcePath);
                // A source folder that cannot be reached, such as an unplugged drive, would make
                // every backup file look stale, so the backup is cleaned only when it exists.
                if (Migratory == false && Directory.Exists(SourcePath))
                {
                    CleanFolder(DestPath);
                }
                // The export is tied to a reachable source folder, as the cleanup is, and its
                // errors are reported without ending the loop over the remaining pairs.
                if (Directory.Exists(SourcePath))
                {
                    try { RegistryBackup(DestPath, p.thisType); }
                    catch (Exception e)
                    {
                        SetError(e.Message);
                        LogOutput("Error : " + e.Message + " @ " + DateTime.Now.ToString());
                    }
                }
            }
            if (bt_stop.Enabled == true) { ToggleStop(); }
            // Done is shown even when the run ended through StopCopy.
            SetStatus("Done.");
            LogOutput("> Done @ " + DateTime.Now.ToString());
        }
       
        /// <summary>
        /// Adds up file lengths in d and all folders below it by recursion. Hidden and excluded
        /// folders are counted too, and any folder that cannot be listed throws out of the whole
        /// call.
        /// </summary>
        public static long DirSize(DirectoryInfo d)
        {
            long Size = 0;
            FileInfo[] fis = d.GetFiles();
            foreach (FileInfo fi in fis)
            {
                Size += fi.Length;
            }
            DirectoryInfo[] dis = d.GetDirectories();
            foreach (DirectoryInfo di in dis)
            {
                Size += DirSize(di);
            }
            return (Size);
        }

        /// <summary>
        /// Deletes backup files under DestFolder whose counterpart under SourcePath no longer
        /// exists, removes DestFolder itself if it is left with no files and no subfolders, then
        /// recurses into visible, non-excluded subfolders. In analyze mode it only counts and logs.
        /// </summary>
        public void CleanFolder(string DestFolder)
        {
            string file = "";
            string tmp_last_file = "";
           
            bool perform = true;
            try
            {
                // A folder that cannot be listed throws here before file is set, so the catch
                // below shows nothing for it.
                string[] filePaths = Directory.GetFiles(DestFolder);
                
                SetStatus("Scanning and cleaning up...");
                foreach (string filePath in filePaths)
                {
                    // tmp_last_file becomes the backup root with one leading backslash and any
                    // drive prefix removed, the same treatment the file path gets, so the two can
                    // be compared as prefixes.
                    tmp_last_file = DestPath;
                    if (filePath.Length > 0)
                    {
                        if (StopCopy == false)
                        {
                            if (exclusionCheck(filePath, true) == false)
                            {
                                string src = filePath, dest = SourcePath;
                                file = filePath;
                               
                                if (tmp_last_file.StartsWith("\\"))
                                {
                                    tmp_last_file = tmp_last_file.Substring(1);
                                }
                                if (tmp_last_file.Contains(":"))
                                {
                                    tmp_last_file = DestPath.Substring(DestPath.IndexOf(":") + 1);
                                }
                                if (src.StartsWith("\\"))
                                {
                                    src = src.Substring(1);
                                }
                                if (src.Contains(":"))
                                {
                                    src = filePath.Substring(filePath.IndexOf(":") + 1);
                                }
                                // A file outside the backup root ends this folder's file pass.
                                // Example: DestPath E:\bk and file E:\bk\sub\a.txt reduce to \bk
                                // and \bk\sub\a.txt, leaving sub\a.txt, so dest becomes
                                // SourcePath, a backslash and sub\a.txt.
                                if (src.StartsWith(tmp_last_file) == false) { break; }
                                src = src.Substring(tmp_last_file.Length);
                                if (src.StartsWith("\\")) { src = src.Substring(1); }
                                if (dest.EndsWith("\\") == false) { dest += "\\"; }
                                dest += src;

                                // Only existence matters here, not timestamps. Each missing
                                // counterpart counts as an item and as a missing source, while
                                // total_removed rises only for an actual delete.
                                if (System.IO.File.Exists(dest) == false)
                                {
                                    result_data.total_missingsrc++;
                                    result_data.total_items++;
                                    if (AnalyzeOnly == false)
                                    {
                                        LogOutput("Removing old file " + filePath + " @ " + DateTime.Now.ToString());
                                        // If File.Delete throws, for example on a read-only file,
                                        // control jumps to the catch and the remaining files in
                                        // this folder are not checked.
                                        File.Delete(filePath);
                                        result_data.total_removed++;
                                    }
                                    else if (AnalyzeOnly == true && LogAction == true)
                                    {
                                        LogOutput("Synchronization would purge:");
                                        LogFileData(dest, filePath);
                                    }
                                    
                                }
                            }
                        }
                    }
                    if (StopCopy == true) { break; }
                }

                if (Directory.Exists(DestFolder) == true)
                {
                    // This check runs before the subfolder pass below, so a folder that holds only
                    // subfolders emptied in this same pass is removed on a later run, not this
                    // one.
                    if (Directory.GetFiles(DestFolder).Length < 1 && Directory.GetDirectories(DestFolder).Length < 1)
                    {
                        if (AnalyzeOnly == false)
                        {
                            try
                            {
                                Directory.Delete(DestFolder);
                                LogOutput("Purged folder:" + DestFolder);
                            }
                            catch (Exception e)
                            {
                                SetError(e.Message);
                                SetProgress("Could not remove folder.");
                                LogOutput(e.ToString() + " : " + e.Message + " @ " + DateTime.Now.ToString());
                            }
                        }
                        else if (LogAction == true)
                        {
                            LogOutput("Synchronization would purge folder:" + DestFolder);
                        }
                    }
                }
                
            }
            catch (Exception r)
            {
                // Errors are reported only once a file has passed the exclusion check. Earlier
                // failures stay silent.
                if (file.Length > 0)
                {
                    SetError(r.Message);
                    LogOutput("Error : " + r.Message + " @ " + DateTime.Now.ToString());
                    Console.WriteLine("File Issue...");
                }
            }
            if (StopCopy == false)
            {
                try
                {
                    string[] subdirectoryEntries = Directory.GetDirectories(DestFolder);                    

                    foreach (string subdirectory in subdirectoryEntries)
                    {
                        if (exclusionCheck(subdirectory) == false)
                        {
                            tmp_last_file = subdirectory;
                            if (subdirectory.Length > 0)
                            {
                                perform = true;
                                // Hidden or system subfolders of the backup are not descended
                                // into.
                                FileAttributes attributes = File.GetAttributes(subdirectory);

                                if ((attributes & FileAttributes.Hidden) == FileAttributes.Hidden
                                        || (attributes & FileAttributes.System) == FileAttributes.System)
                                { perform = false; }

                                if (perform == true) { CleanFolder(subdirectory); }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    if (tmp_last_file.Length > 0)
                    {
                        SetError(e.Message);
                        LogOutput("Error : " + e.Message + " @ " + DateTime.Now.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Restore counterpart of CopyFolder: walks the backup tree under DestFolder and copies
        /// each file to the matching place under SourcePath. The same timestamp, size and
        /// keepNewerDest rules decide each copy, with the backup file as the source and the live
        /// file as the target.
        /// </summary>
        public void RestoreFolder(string DestFolder)
        {
            string file = "";
            string tmp_last_file = "";
            bool perform = true;
            try
            {
                string[] filePaths = Directory.GetFiles(DestFolder);
                SetStatus("Scanning and restoring...");
                foreach (string filePath in filePaths)
                {
                    tmp_last_file = DestPath;
                    if (filePath.Length > 0)
                    {
                        if (StopCopy == false)
                        {
                            if (exclusionCheck(filePath, true) == false)
                            {
                                // Unlike CleanFolder, every non-excluded file counts as an item
                                // before its path is mapped.
                                result_data.total_items++;
                                string src = filePath, dest = SourcePath;
                                file = filePath;
                                if (tmp_last_file.StartsWith("\\"))
                                {
                                    tmp_last_file = tmp_last_file.Substring(1);
                                }
                                if (tmp_last_file.Contains(":"))
                                {
                                    tmp_last_file = DestPath.Substring(DestPath.IndexOf(":") + 1);
                                }
                                if (src.StartsWith("\\"))
                                {
                                    src = src.Substring(1);
                                }
                                if (src.Contains(":"))
                                {
                                    src = filePath.Substring(filePath.IndexOf(":") + 1);
                                }
                                if (src.StartsWith(tmp_last_file) == false) { break; }
                                src = src.Substring(tmp_last_file.Length);
                                if (src.StartsWith("\\")) { src = src.Substring(1); }
                                if (dest.EndsWith("\\") == false) { dest += "\\"; }
                                dest += src;
                                SetFrom(filePath);
                                SetTo("");

                                perform = true;
                                FileAttributes attributes = File.GetAttributes(filePath);
                                FileInfo src_f = new FileInfo(filePath);
                                FileInfo dest_f = null;
                                // A live file that does not exist is always restored and counted
                                // as a missing source, whatever the backup's attributes.
                                if (System.IO.File.Exists(dest) == true)
                                {
                                    dest_f = new FileInfo(dest);

                                    if ((attributes & FileAttributes.Hidden) == FileAttributes.Hidden || (attributes & FileAttributes.System) == FileAttributes.System) 
                                    {
                                        perform = false;
                                    }
                                    else
                                    {
                                        if (File.GetLastWriteTime(filePath).Equals(File.GetLastWriteTime(dest))) 
                                        { 
                                            perform = false;
                                        }
                                        if (src_f.Length != dest_f.Length) { perform = true; }
                                        if (dest_f.Length < 1) { result_data.total_invalid++; }
                                        // Here newer means the live file is later than its backup,
                                        // and with keepNewerDest set such files keep the live
                                        // version.
                                        if (File.GetLastWriteTime(filePath) < File.GetLastWriteTime(dest)) 
                                        {
                                            result_data.total_newer++;
                                            if (keepNewerDest == true) { perform = false; }
                                        }
                                        if (File.GetLastWriteTime(filePath) > File.GetLastWriteTime(dest)) { result_data.total_older++; }
                                    }
                                }
                                else { result_data.total_missingsrc++; }
                                if (perform == true)
                                {
                                    if (AnalyzeOnly == false)
                                    {
                                        LogOutput("Starting restore " + filePath + " to " + dest + " @ " + DateTime.Now.ToString());
                                        SafeCopy(filePath, dest);
                                    }
                                    else if (AnalyzeOnly == true && LogAction == true)
                                    {
                                        LogOutput("Restore would update:");
                                        LogFileData(filePath, dest);
                                    }
                                }
                            }
                        }
                    }
                    if (StopCopy == true) { break; }
                }
            }
            catch (Exception e)
            {
                if (file.Length > 0)
                {
                    SetError(e.Message);
                    LogOutput("Error : " + e.Message + " @ " + DateTime.Now.ToString());
                    Console.WriteLine("File Issue...");
                }
            }
            if (StopCopy == false)
            {
                try
                {
                    string[] subdirectoryEntries = Directory.GetDirectories(DestFolder);
                    
                    foreach (string subdirectory in subdirectoryEntries)
                    {
                        if (exclusionCheck(subdirectory) == false)
                        {
                            tmp_last_file = subdirectory;

                            if (subdirectory.Length > 0)
                            {
                                perform = true;
                                FileAttributes attributes = File.GetAttributes(subdirectory);
                                if ((attributes & FileAttributes.Hidden) == FileAttributes.Hidden || (attributes & FileAttributes.System) == FileAttributes.System)
                                { perform = false; }
                                if (perform == true) { RestoreFolder(subdirectory); }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    if (tmp_last_file.Length > 0)
                    {
                        SetError(e.Message);
                        LogOutput("Error : " + e.Message + " @ " + DateTime.Now.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Backup walk for one folder: maps each file under SourcePath to the same relative place
        /// under DestPath and copies it through SafeCopy when the rules below allow, then recurses
        /// into visible, non-excluded subfolders. Every level maps against the pair roots, not
        /// against SourceFolder.
        /// </summary>
        public void CopyFolder(string SourceFolder)
        {
            String file = "";
            bool perform;
            try
            {
                string[] filePaths = Directory.GetFiles(SourceFolder);
                DateTime src_date;

                SetStatus("Scanning...");
                foreach (string filePath in filePaths )
                {
                    perform = true;
                    src_date = File.GetLastWriteTime(filePath);
                    file = filePath;
                    if (filePath.Length > 0)
                    {
                        if (StopCopy == false) 
                        {
                            if (exclusionCheck(filePath, true) == false) 
                            {
                                result_data.total_items++;
                                // src and tmp get the same treatment: one leading backslash
                                // dropped and everything up to a colon removed, so a drive letter
                                // does not block the prefix test.
                                string src = SourcePath, dest = DestPath;
                                string tmp = filePath;
                                if (src.StartsWith("\\"))
                                {
                                    src = src.Substring(1);
                                }
                                if (src.Contains(":"))
                                {
                                    src = SourcePath.Substring(SourcePath.IndexOf(":") + 1);
                                }
                                if (tmp.StartsWith("\\"))
                                {
                                    tmp = tmp.Substring(1);
                                }
                                if (tmp.Contains(":"))
                                {
                                    tmp = filePath.Substring(filePath.IndexOf(":") + 1);
                                }
                                // A path that does not lie under SourcePath ends the file pass for
                                // this folder.
                                if (tmp.StartsWith(src) == false) { break; }
                                tmp = tmp.Substring(src.Length);
                                if (tmp.StartsWith("\\")) { tmp = tmp.Substring(1); }
                                if (dest.EndsWith("\\") == false) { dest += "\\"; }
                                // Example: SourcePath C:\Data, file C:\Data\sub\a.txt and DestPath
                                // E:\bk give src \Data and tmp \Data\sub\a.txt. Cutting the prefix
                                // leaves \sub\a.txt, then sub\a.txt, so dest is E:\bk\sub\a.txt.
                                dest += tmp;
                                SetFrom(filePath);
                                SetTo("");
                                
                                perform = true;
                                FileAttributes attributes = File.GetAttributes(filePath);
                                FileInfo dest_f = null;
                                FileInfo src_f = new FileInfo(filePath);
                                // A file with no copy in the backup is copied whatever its
                                // attributes and counted as a missing destination.
                                if (File.Exists(dest)==true)
                                {
                                    dest_f = new FileInfo(dest);
                                    // With a copy present, hidden or system source files are left
                                    // alone and are not counted as newer, older or invalid.
                                    if ((attributes & FileAttributes.Hidden) == FileAttributes.Hidden || (attributes & FileAttributes.System) == FileAttributes.System)
                                    { perform = false; }
                                    else
                                    {
                                        // Equal timestamps skip the file unless the sizes differ.
                                        // Example: both stamped 10:00 but 100 and 120 bytes long,
                                        // so perform ends true and the file is copied.
                                        if (File.GetLastWriteTime(filePath).Equals(File.GetLastWriteTime(dest))) 
                                        { 
                                            perform = false; 
                                        }
                                        if (src_f.Length != dest_f.Length) { perform = true; }
                                        // A zero-length backup copy is counted as invalid, and it
                                        // is rewritten only when its size or timestamp differs
                                        // from the source.
                                        if (dest_f.Length < 1) { result_data.total_invalid++; }                                        
                                        // A backup later than the source is counted as newer.
                                        // Without keepNewerDest it is still overwritten, since
                                        // only equal timestamps clear perform. Example: source
                                        // 10:00, backup 11:00, same size: copied unless
                                        // keepNewerDest is set.
                                        if (File.GetLastWriteTime(filePath) < File.GetLastWriteTime(dest)) 
                                        {
                                            result_data.total_newer++;
                                            if (keepNewerDest == true) { perform = false; }                                            
                                        }
                                        // An older backup needs no extra test, since unequal
                                        // timestamps already leave perform true.
                                        if (File.GetLastWriteTime(filePath) > File.GetLastWriteTime(dest)) { result_data.total_older++; }
                                    }
                                }
                                else { result_data.total_missingdest++; }

                                if (perform == true)
                                {                                    
                                    if (AnalyzeOnly == false)
                                    {
                                        LogOutput("Starting Copy " + filePath + " to " + dest + " @ " + DateTime.Now.ToString());
                                        SafeCopy(filePath, dest);
                                    }
                                    else if (AnalyzeOnly == true && LogAction == true)
                                    {
                                        LogOutput("Synchronization would update:");
                                        LogFileData(filePath, dest);
                                    }
                                }
                            }
                        }
                    }
                    // Checked after every file, excluded ones included, so a stop set during a
                    // SafeCopy wait ends the pass as soon as that call returns.
                    if (StopCopy == true) { break; }

                }
            }
            catch (Exception e)
            {
                // Errors from the file pass are shown and logged, and the remaining files in this
                // folder are skipped.
                if (file.Length > 0) 
                {
                    SetError(e.Message);
                    LogOutput("Error : " + e.Message + " @ " + DateTime.Now.ToString());
                    Console.WriteLine("File Issue...");
                }
            }
            // After a stop no subfolders are visited, which unwinds the whole recursion.
            if (StopCopy == false)
            {
                try
                {
                    string[] subdirectoryEntries = Directory.GetDirectories(SourceFolder);
                    
                    foreach (string subdirectory in subdirectoryEntries)
                    {
                        if (exclusionCheck(subdirectory) == false)
                        {
                            // Set so that a failure in the subfolder pass is reported even when
                            // this folder had no files.
                            file = subdirectory;

                            if (subdirectory.Length > 0)
                            {
                                perform = true;
                                FileAttributes attributes = File.GetAttributes(subdirectory);

                                if ((attributes & FileAttributes.Hidden) == FileAttributes.Hidden || (attributes & FileAttributes.System) == FileAttributes.System)
                                { perform = false; }
                                if (perform == true) { CopyFolder(subdirectory); }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    if (file.Length > 0)
                    {
                        SetError(e.Message);
                        LogOutput("Error : " + e.Message + " @ " + DateTime.Now.ToString());
                    }
                }
            }
        }



        /// <summary>
        /// Writes one log line describing both files with size and last write time, or "not
        /// located" for a missing side. Analyze runs use it to show what would change.
        /// </summary>
        private void LogFileData(string src_file, string dest_file)
        {
            FileInfo dest_f = null;
            FileInfo src_f = null;
            String str_tmp = "";

            if (File.Exists(src_file))
            {
                src_f = new FileInfo(src_file);
                str_tmp = "Source File: " + src_file + " " + src_f.Length.ToString() + " " + File.GetLastWriteTime(src_file).ToString();
            }
            else
            {
                str_tmp = "Source File: " + src_file + " not located.";
            }
            str_tmp += " ";
            if (File.Exists(dest_file))
            {
                dest_f = new FileInfo(dest_file);
                str_tmp += "Destination File: " + dest_file + " " + dest_f.Length.ToString() + " " + File.GetLastWriteTime(dest_file).ToString() + " ";
            }
            else
            {
                str_tmp += "Destination File: " + dest_file + " not located.";
            }
            str_tmp += "@ " + DateTime.Now.ToString ();
            LogOutput(str_tmp);

        }

        /// <summary>
        /// Copies one file, overwriting the target and creating its folder first. It returns true
        /// only when the copy succeeds. An IOException, such as a locked file, is retried every 5
        /// seconds until Skip, Stop or DamagedSource ends the wait. Other exceptions, and those for
        /// a missing file or a full disk, give up on the file at once.
        /// </summary>
        bool SafeCopy(string src_file, string dest_file)
        {
            
            // Stays false unless File.Copy completes.
            bool return_status = false;

            // Only an IOException that is neither lasting nor cut short by Skip, Stop or
            // DamagedSource loops back through continue. Every other path reaches a break.
            while (true)
            {
                try
                {
                    SetProgress("");
                    SetError("");
                    FileInfo fl = new FileInfo(src_file);
                    // Names beginning with ~$ are also refused here by name, returning false
                    // without a copy.
                    if (fl.Name.StartsWith("~$")) 
                    {
                        LogOutput("processing WorkFile skipped : " + fl.Name);
                        SetProgress("Skipping work file..." + fl.Name);
                        return_status = false; 
                        break;
                    }
                    SetTo(dest_file);
                    SetProgress("in progress...");
                    fl = new FileInfo(dest_file);
                    // Creates the whole missing target folder chain, so the backup tree is built
                    // as files are copied.
                    if (!fl.Directory.Exists) { fl.Directory.Create(); }
                    // Overwrite is true, so an existing target is replaced.
                    System.IO.File.Copy(src_file, dest_file, true);
                    // Only successful copies count as updated.
                    result_data.total_updated++;
                    SetProgress("success...");
                    SetError("");
                    LogOutput("Successfully Copied File : " + src_file + " to " + dest_file + " @ " + DateTime.Now.ToString ());
                    return_status = true;             
                    
                }
                catch (System.IO.IOException e)
                {
                    SetError(e.Message);
                    LogOutput(e.ToString() + " : " + e.Message + " @ " + DateTime.Now.ToString());
                    SetProgress("");
                    // A missing file or a full disk (Windows error 112 or 39, errno 28 under Mono)
                    // does not clear up by waiting, so it is given up at once.
                    bool lasting = e is FileNotFoundException || e is DirectoryNotFoundException || e.HResult == 28
                        || e.HResult == unchecked((int)0x80070070) || e.HResult == unchecked((int)0x80070027);
                    // The skip label is shown while the thread sleeps, so a click during the wait
                    // takes effect at the check just below.
                    if (DamagedSource == false && lasting == false)
                    {
                        SetSkipVisible(true);
                        System.Threading.Thread.Sleep(5000);
                    }
                    // Any of these flags, or a lasting error, ends the retry loop with false.
                    if (DamagedSource == true || StopCopy == true || skipFile == true || lasting == true)
                    {
                        SetProgress("in progress...Skipping file...");
                        break;
                    }
                    else
                    {
                        continue;
                    }
                }
                catch (System.UnauthorizedAccessException e)
                {
                    // Access-denied errors are not IOExceptions, so they skip the file at once
                    // with no retry.
                    SetError(e.Message);
                    SetProgress("in progress...Skipping file...");
                    LogOutput(e.ToString() + " : " + e.Message + " @ " + DateTime.Now.ToString());
                }
                catch (Exception e)
                {
                    SetError(e.Message);
                    SetProgress("in progress...Skipping file...");
                    LogOutput(e.ToString() + " : " + e.Message + " @ " + DateTime.Now.ToString());
                }
                break;
            }
            // Reset here so a skip request never carries over to the next file.
            skipFile = false;
            SetSkipVisible(false);
            SetProgress("");

            return return_status;
        }

        /// <summary>
        /// Folder check: true when any exclusionList entry occurs in the path.
        /// </summary>
        private bool exclusionCheck(String file)
        {
            bool skip = false ;
            foreach (String ex in exclusionList)
            { 
                if (file.Contains(ex))
                {
                    skip = true;
                    break;
                }
            }
            return skip;
        }

        /// <summary>
        /// File check against exclusionFileList. file_chk only selects this overload and is not
        /// read.
        /// </summary>
        private bool exclusionCheck(String file, bool file_chk)
        {
            bool skip = false;
            foreach (String ex in exclusionFileList)
            {
                if (file.Contains(ex))
                {
                    skip = true;
                    break;
                }
            }
            return skip;
        }

        /// <summary>
        /// Called from the worker thread. Off the UI thread it re-invokes itself there through
        /// Invoke, which blocks the worker until the label is set.
        /// </summary>
        private void SetTo(string to)
        {
            if (this.field_to.InvokeRequired)
            {
                SetTextCallback d = new SetTextCallback(SetTo);
                this.Invoke(d, new object[] { to });
            }
            else
            {
                this.field_to.Text = to;
            }
        }
        /// <summary>
        /// Delegate shapes for the marshalling helpers.
        /// </summary>
        private delegate void SetCallback();
        private delegate void SetTextCallback(string text);
        private void SetFrom(string from)
        {
            if (this.field_from.InvokeRequired)
            {
                SetTextCallback d = new SetTextCallback(SetFrom);
                this.Invoke(d, new object[] { from });
            }
            else
            {
                this.field_from.Text = from;
            }

        }
        /// <summary>
        /// Flips bt_stop.Enabled on the UI thread. Callers check the current state first so the run
        /// leaves it disabled.
        /// </summary>
        private void ToggleStop()
        {
            if (this.bt_stop.InvokeRequired)
            {
                SetCallback d = new SetCallback(ToggleStop);
                this.Invoke(d);
            }
            else
            {
                this.bt_stop.Enabled = !this.bt_stop.Enabled;
            }
        }



        /// <summary>
        /// Tests field_to.InvokeRequired rather than its own label. Any control of this form gives
        /// the same answer, since all were created on the UI thread.
        /// </summary>
        private void SetProgress(string stat)
        {
            if (this.field_to.InvokeRequired)
            {
                SetTextCallback d = new SetTextCallback(SetProgress);
                this.Invoke(d, new object[] { stat });
            }
            else
            {
                this.workingStat.Text = stat;
            }

        }

        private void SetError(string error)
        {
            if (this.field_to.InvokeRequired)
            {
                SetTextCallback d = new SetTextCallback(SetError);
                this.Invoke(d, new object[] { error });
            }
            else
            {
                this.errorReport.Text = error;
            }
        }

        private delegate void SetVisibleCallback(bool visible);
        /// <summary>
        /// Shows or hides the skip label from the worker during SafeCopy's retry wait.
        /// </summary>
        private void SetSkipVisible(bool visible)
        {
            if (this.field_to.InvokeRequired)
            {
                SetVisibleCallback d = new SetVisibleCallback(SetSkipVisible);
                this.Invoke(d, new object[] { visible });
            }
            else
            {
                this.skipFileSync.Visible = visible;
            }
        }

        private void SetStatus(string status)
        {
            if (this.field_to.InvokeRequired)
            {
                SetTextCallback d = new SetTextCallback(SetStatus);
                this.Invoke(d, new object[] { status });
            }
            else
            {
                this.statStrip.Text = status;
            }
        }

        /// <summary>
        /// Only raises the flag. The worker stops at its next check, and the status text is
        /// replaced by Done when it finishes.
        /// </summary>
        private void bt_stop_Click(object sender, EventArgs e)
        {
            StopCopy = true;
            statStrip.Text = "Stopping...";
        }

        private void bt_exit_Click(object sender, EventArgs e)
        {
            menu_exit = true;
            exitThis();    
        }

        /// <summary>
        /// Raises StopCopy, waits for the worker to end, then exits. A worker in a SafeCopy retry
        /// wait breaks out after its current 5 second sleep once it sees StopCopy.
        /// </summary>
        private void exitThis()
        {
            StopCopy = true;
            if (fcopy != null)
            {
                // The worker sets its texts through Invoke, so messages are handled while waiting.
                while (!fcopy.Join(100)) { Application.DoEvents(); }
            }      
            Application.Exit();
            
        }

        private void stopToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The Stop handler ignores its arguments, so a string sender is enough.
            bt_stop_Click("stopToolStripMenuItem_Click", null);
        }

        private void startToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bt_start_Click("startToolStripMenuItem_Click", null);
        }

        private void closeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            menu_exit = true;
            exitThis();
        }

        /// <summary>
        /// Opens the selection dialog modally, then rereads the pairs so a run started afterwards
        /// sees the changes.
        /// </summary>
        private void pathsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmBackupSelector f = new frmBackupSelector();
            f.appReg = appReg;
            f.appRegPath = appRegPath;
            f.ShowDialog();
            GetRegPaths();
        }


        /// <summary>
        /// Reads pairs from SourcePathN, DestPathN and PathTypeN, starting at 0 and stopping at the
        /// first missing SourcePathN. Example: indexes 0, 1 and 3 load only 0 and 1. Pairs are
        /// keyed by source folder, so a later index with the same source replaces an earlier one,
        /// and this method only adds or replaces entries, never removes them.
        /// </summary>
        private void GetRegPaths()
        {
            object o;
            FolderPath p;
            int counter = 0;
            while (true)
            {
                p = new FolderPath();
                o = Registry.GetValue(appReg, "SourcePath" + counter.ToString(), null);
                if (o == null) { break; }
                p.src_folder = (String)o;
                o = Registry.GetValue(appReg, "DestPath" + counter.ToString(), null);
                // A missing DestPathN or PathTypeN leaves FolderPath's own default for that field.
                if (o != null) { p.dest_folder = (String)o; }
                o = Registry.GetValue(appReg, "PathType" + counter.ToString(), null);
                // The stored text must name a ptype member, or Enum.Parse throws.
                if (o != null) { p.thisType = (ptype)Enum.Parse(typeof(ptype), (String)o); }
                if (copyFolders.ContainsKey(p.src_folder) == true)
                {
                    copyFolders[p.src_folder] = p;
                }
                else
                {
                    copyFolders.Add(p.src_folder, p);
                }
                counter++;
            }
        }

        /// <summary>
        /// In immediate mode the form is shown and painted first, then the backup is started from a
        /// helper thread so this handler returns and the message loop keeps running.
        /// </summary>
        private void TransferDisplay_Load(object sender, EventArgs e)
        {
            String debugMsg = "Initiallization with immediate action = " + Properties.Settings.Default.now;
            Application.DoEvents();
            LogOutput(debugMsg);
            if (Properties.Settings.Default.now == true)
            {
                Show();
                Application.DoEvents();                
                System.Threading.Thread newthread = new System.Threading.Thread(new System.Threading.ThreadStart(load_click));
                newthread.Start();
            }
        }

        /// <summary>
        /// Runs on that helper thread, so the Join in bt_start_Click waits there rather than on the
        /// UI thread.
        /// </summary>
        private void load_click()
        {
            bt_start_Click("TransferDisplay_Load", null);
        }

        /// <summary>
        /// Opens the file, appends one line and closes it on each call, from either thread. Nothing
        /// is written while LogAction is false.
        /// </summary>
        private void LogOutput(string outstr)
        {
            if (LogAction == true)
            {
                StreamWriter out_file;
                if (System.IO.File.Exists(LogFile))
                {
                    out_file = System.IO.File.AppendText(LogFile);
                }
                else
                {
                    out_file = System.IO.File.CreateText(LogFile);
                }
                out_file.WriteLine(outstr);
                out_file.Close();
            }

        }

        /// <summary>
        /// CheckOnClick has already flipped Checked when this runs, so the flag takes the new state
        /// and is stored as text for the constructor to parse on the next start. The other option
        /// toggles below work the same way.
        /// </summary>
        private void logToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LogAction = logToolStripMenuItem.Checked;
            Registry.SetValue(appReg, "LogAction", LogAction);
        }

        /// <summary>
        /// Runs on the UI thread while SafeCopy sleeps. Hiding the label prevents a second click
        /// for the same file.
        /// </summary>
        private void skipFileSync_Click(object sender, EventArgs e)
        {
            skipFile = true;
            skipFileSync.Visible = false;
        }

        private void migratoryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Migratory = migratoryToolStripMenuItem.Checked;
            Registry.SetValue(appReg, "Migratory", Migratory);
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Shown modeless, so each click opens a new window.
            frmAbout a = new frmAbout();
            a.Show();
        }

        /// <summary>
        /// Hands the dialog the current roots and the same Hashtable instance, not a copy.
        /// </summary>
        private void directlyUpdatePathsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dlgFilePaths f = new dlgFilePaths();
            f.appReg = appReg;
            f.appRegPath = appRegPath;
            f.SourcePath = SourcePath;
            f.DestPath = DestPath;
            f.copyFolders_ = copyFolders;

            // Show returns at once, so GetRegPaths here reads the registry as it is before the
            // dialog is used.
            f.Show();
            GetRegPaths();
        }

        private void damagedSourceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DamagedSource = damagedSourceToolStripMenuItem.Checked;
            Registry.SetValue(appReg, "DamagedSource", DamagedSource);
        }

        /// <summary>
        /// Analyze handler: same as Backup but with AnalyzeOnly set, so CopySource's walks only
        /// count and log.
        /// </summary>
        private void bt_compare_Click(object sender, EventArgs e)
        {
            // A second run would share the paths and flags of the one in progress.
            if (fcopy != null && fcopy.IsAlive) { return; }
            StopCopy = false;
            AnalyzeOnly = true;
            result_data.reset();
            fcopy = new Thread(new ThreadStart(this.CopySource));
            LogOutput("Starting Thread " + DateTime.Now.ToString());
            fcopy.Start();
            if (Properties.Settings.Default.now)
            {
                if (fcopy != null)
                {
                    fcopy.Join();
                }

                Application.Exit();
            }

        }

        /// <summary>
        /// Starts RestoreSource on the worker. The menu items call it with a string sender that
        /// selects a real or an analyze restore.
        /// </summary>
        private void bt_restore_Click(object sender, EventArgs e)
        {
            // A second run would share the paths and flags of the one in progress.
            if (fcopy != null && fcopy.IsAlive) { return; }
            StopCopy = false;
            AnalyzeOnly = false;
            // Only the Analyze Restore menu item passes this text. The Restore button passes
            // itself, whose ToString differs, and Start Restore passes its own name, so both of
            // those restore for real.
            if (sender.ToString().Equals("compareRestoreToolStripMenuItem_Click")) { AnalyzeOnly = true; }
            result_data.reset();
            fcopy = new Thread(new ThreadStart(this.RestoreSource));
            LogOutput("Starting Thread " + DateTime.Now.ToString());
            fcopy.Start();
            if (Properties.Settings.Default.now)
            {
                if (fcopy != null)
                {
                    fcopy.Join();
                }
                
                Application.Exit();
            }
        }

        private void resultStripMenuItem1_Click(object sender, EventArgs e)
        {
            ShowResults();
        }

        /// <summary>
        /// Opens a modeless window on result_data itself, so a window opened during a run sees the
        /// object the worker is updating.
        /// </summary>
        private void ShowResults()
        {
            frmResult r;
            r = new frmResult();
            r.result_display = result_data;
            r.Show();
        }

        private void keepNewerDestinationFilesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            keepNewerDest = keepNewerDestinationFilesToolStripMenuItem.Checked;
            Registry.SetValue(appReg, "keepNewerDest", keepNewerDest);
                
        }

        private void startRestoreToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bt_restore_Click("startRestoreToolStripMenuItem_Click", null);
        }

        private void compareSynchronizationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bt_compare_Click("compareSynchronizationToolStripMenuItem_Click", null);
        }

        private void compareRestoreToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bt_restore_Click("compareRestoreToolStripMenuItem_Click", null);
        }

        /// <summary>
        /// Runs the shutdown sequence once for a close from the title bar. When exitThis has
        /// already run, Application.Exit raises this event again and menu_exit makes it return at
        /// once.
        /// </summary>
        private void TransferDisplay_FormClosing(object sender, FormClosingEventArgs e)
        {

            if (menu_exit == false) { menu_exit = true; exitThis(); }            
        }
    }
}
