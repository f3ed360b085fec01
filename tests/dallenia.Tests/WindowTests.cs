/*
 * Drives the program's windows through their named controls and checks the results in the
 * registry, in the copied files and on screen. Each test stores source and destination pairs with
 * Pair, opens the main window, then clicks menu items and buttons by name. Dialogs that block
 * inside a click are answered by a WinForms Timer, whose ticks still run inside the modal loop;
 * the timer stops itself before it acts. Settings that must outlive the test (an environment
 * variable, a registry branch) are put back in finally blocks.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace dallenia.Tests
{
    public class WindowTests : Scope
    {
        /// <summary>
        /// List entries begin with their source followed by "{", so a prefix match finds the pair.
        /// FindIndex gives -1 when nothing matches, and that clears the selection instead of
        /// throwing.
        /// </summary>
        static void Select(ListBox list, string source)
        {
            list.SelectedIndex = list.Items.Cast<string>().ToList().FindIndex(s => s.StartsWith(source + "{"));
        }

        [Fact]
        public void Paths_Add_Update_Remove_and_Apply_reach_the_registry()
        {
            Pair(Root + "/one", Root + "/bk1", "AvayaCMS");
            Pair(Root + "/two", Root + "/bk2");
            TransferDisplay f = Open();
            Click(f, "directlyUpdatePathsToolStripMenuItem");
            dlgFilePaths d = Window<dlgFilePaths>();
            Button add = Get<Button>(d, "bt_add");
            ListBox list = Get<ListBox>(d, "copyFolders");
            TextBox source = Get<TextBox>(d, "tb_sourcepath"), drive = Get<TextBox>(d, "tb_destinationdrive"), path = Get<TextBox>(d, "tb_destinationpath");

            // Add starts disabled while the three text boxes are still empty.
            Assert.False(add.Enabled);
            source.Text = Root + "/three";
            drive.Text = Root + "/";
            path.Text = "bk3";
            ClickButton(d, "bt_add");
            // Points the second pair's source at a source that is already listed, which is the
            // duplicate case for Update.
            Select(list, Root + "/two");
            source.Text = Root + "/one";
            ClickButton(d, "bt_update");
            Select(list, Root + "/one");
            drive.Text = Root + "/";
            path.Text = "bk1new";
            ClickButton(d, "bt_update");
            Select(list, Root + "/two");
            ClickButton(d, "bt_remove");
            ClickButton(d, "bt_apply");

            // The preset path is what the browser hands back once its accept button is pressed.
            Get<FolderBrowserDialog>(d, "folderBrowserDialog1").SelectedPath = "H:\\HLM_backup\\sub";
            Timer t = new Timer { Interval = 50 };
            t.Tick += delegate
            {
                // The browser shows up in Application.OpenForms and is found by its caption; a
                // tick that finds nothing leaves the timer running for the next try.
                Form browse = Application.OpenForms.Cast<Form>().FirstOrDefault(w => w.Text == "Browse For Folder");
                if (browse != null) { t.Stop(); ((Button)browse.AcceptButton).PerformClick(); }
            };
            t.Start();
            ClickButton(d, "bt_destSel");
            t.Dispose();
            // The picked folder is split between the drive and path boxes, so only their joined
            // text must equal the full selection.
            Assert.Equal("H:\\HLM_backup\\sub", drive.Text + path.Text);

            // A new window is built so that these asserts see the stored pairs and not the open
            // dialog's memory.
            TransferDisplay g = new TransferDisplay();
            Assert.Equal(new[] { Root + "/one", Root + "/three" }, g.copyFolders.Keys.Cast<string>().OrderBy(s => s));
            Assert.Equal(Root + "/bk1new", ((FolderPath)g.copyFolders[Root + "/one"]).dest_folder);
            Assert.Equal(Root + "/bk3", ((FolderPath)g.copyFolders[Root + "/three"]).dest_folder);
            // Three pairs less one removal leaves two, numbered 0 and 1, so nothing may remain at
            // index 2.
            Assert.Null(Registry.GetValue(AppReg, "SourcePath2", null));
        }

        [Fact]
        public void Paths_Apply_keeps_each_pairs_agent_type_when_it_renumbers_or_updates_them()
        {
            Pair(Root + "/one", Root + "/bk1");
            Pair(Root + "/two", Root + "/bk2", "Avaya1X");
            TransferDisplay f = Open();
            Click(f, "directlyUpdatePathsToolStripMenuItem");
            dlgFilePaths d = Window<dlgFilePaths>();
            ListBox list = Get<ListBox>(d, "copyFolders");
            // Removing the first pair moves the second to index 0 at Apply. The asserts below
            // check that its type moves along with it, next to the updated destination.
            Select(list, Root + "/one");
            ClickButton(d, "bt_remove");
            Select(list, Root + "/two");
            Get<TextBox>(d, "tb_destinationdrive").Text = Root + "/";
            Get<TextBox>(d, "tb_destinationpath").Text = "bk2new";
            ClickButton(d, "bt_update");
            ClickButton(d, "bt_apply");

            Assert.Equal(Root + "/two", Registry.GetValue(AppReg, "SourcePath0", null));
            Assert.Equal(Root + "/bk2new", Registry.GetValue(AppReg, "DestPath0", null));
            Assert.Equal("Avaya1X", Registry.GetValue(AppReg, "PathType0", null));
        }

        [Fact]
        public void Backup_Selection_stores_checked_sets_after_the_stored_pairs_skips_a_stored_source_and_the_window_backs_them_up()
        {
            string oldConfig = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            // Moves the per-user config folder under Root, which is why the expected agent source
            // below starts with Root/config.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Root + "/config");
            try
            {
                Write("config/Avaya/Avaya IP Agent/ip.txt", "i");
                Pair(Root + "/other", Root + "/bk");
                // The stored source equals the path that the checked second box would propose, so
                // the selector must skip it.
                Pair(Root + "/config\\Avaya\\Supervisor", Root + "/cms");
                TransferDisplay f = Open();
                object[] stored = null;
                Timer t = new Timer { Interval = 50 };
                t.Tick += delegate
                {
                    frmBackupSelector s = Application.OpenForms.OfType<frmBackupSelector>().FirstOrDefault();
                    if (s == null) return;
                    t.Stop();
                    Get<CheckBox>(s, "cb_avayaIP").Checked = true;
                    Get<CheckBox>(s, "cb_avayaCMS").Checked = true;
                    Get<TextBox>(s, "tb_destinationroot").Text = Root + "/backup";
                    ClickButton(s, "bt_apply");
                    // Read inside the tick, after Apply and before Done closes the modal selector.
                    // The stored pairs stay at 0 and 1, the new set lands at 2, and index 3 must
                    // be empty.
                    stored = new[] { "DestPath1", "SourcePath2", "DestPath2", "PathType2", "SourcePath3" }.Select(n => Registry.GetValue(AppReg, n, null)).ToArray();
                    ClickButton(s, "bt_done");
                };
                t.Start();
                Click(f, "pathsToolStripMenuItem");
                t.Dispose();

                Assert.Equal(new object[] { Root + "/cms", Root + "/config\\Avaya\\Avaya IP Agent", Root + "/backup\\AvayaIP", "AvayaIP", null }, stored);
                // A run after the selector closes must copy the newly stored set into its
                // destination.
                ClickButton(f, "bt_start");
                Assert.True(Wait(f));
                Assert.Equal("i", Read("backup/AvayaIP/ip.txt"));
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", oldConfig);
            }
        }

        [Fact]
        public void Backup_of_an_agent_pair_writes_that_agents_reg_file()
        {
            const string agent = "Software\\Avaya\\Supervisor";
            string key = agent + "\\dallenia-test-" + Guid.NewGuid().ToString("N");
            // Records the highest key this test creates: the whole Software\Avaya branch, the
            // agent key, or only the unique subkey. The finally block then deletes just what was
            // added.
            string made = Registry.CurrentUser.OpenSubKey("Software\\Avaya") == null ? "Software\\Avaya"
                : Registry.CurrentUser.OpenSubKey(agent) == null ? agent : key;
            try
            {
                using (RegistryKey k = Registry.CurrentUser.CreateSubKey(key))
                {
                    k.SetValue("Name", "agent one");
                    // 255 must be exported in .reg DWORD form as eight hex digits, 000000FF.
                    k.SetValue("Port", 255, RegistryValueKind.DWord);
                    // The quotes and the backslash check escaping: each is written with a
                    // preceding backslash in the .reg text.
                    k.SetValue("Path", "C:\\Agent \"one\"");
                }
                Write("src/cms.txt", "c");
                Write("file", "not a folder");
                Directory.CreateDirectory(Path.Combine(Root, "src2"));
                Pair(Root + "/src", Root + "/bk", "AvayaCMS");
                // This destination lies under a regular file, yet the status asserted below must
                // still read Done.
                Pair(Root + "/src2", Root + "/file/bk", "AvayaCMS");
                TransferDisplay f = Open();
                ClickButton(f, "bt_start");
                Assert.True(Wait(f));
                Assert.Equal("Done.", Get<ToolStripItem>(f, "statStrip").Text);

                string reg = Read("bk/AvayaCMS.reg");
                Assert.StartsWith("Windows Registry Editor Version 5.00", reg);
                // Compared without regard to case, so only the key path matters and not its casing
                // in the export.
                Assert.Contains("[HKEY_CURRENT_USER\\" + key + "]", reg, StringComparison.OrdinalIgnoreCase);
                Assert.Contains("\"Name\"=\"agent one\"", reg);
                Assert.Contains("\"Port\"=DWORD:000000FF", reg);
                Assert.Contains("\"Path\"=\"C:\\\\Agent \\\"one\\\"\"", reg);
            }
            finally
            {
                Registry.CurrentUser.DeleteSubKeyTree(made);
            }
        }

        [Fact]
        public void Results_shows_the_counters_of_the_last_run()
        {
            Write("src/a.txt", "a");
            Write("src/b.txt", "b");
            Pair(Root + "/src", Root + "/bk");
            TransferDisplay f = Open();
            ClickButton(f, "bt_start");
            Assert.True(Wait(f));

            Click(f, "resultStripMenuItem1");
            frmResult r = Window<frmResult>();
            // After a first run into an empty destination, each of the two files counts as an
            // item, as updated and as missing at the destination.
            Assert.Equal("2", Get<Label>(r, "val_items").Text);
            Assert.Equal("2", Get<Label>(r, "val_updated").Text);
            Assert.Equal("2", Get<Label>(r, "val_missingdest").Text);
            Assert.Equal("0", Get<Label>(r, "val_removed").Text);
            Assert.Equal("Missing destination", Get<Label>(r, "lbl_missingdest").Text);
        }

        [Fact]
        public void About_shows_the_four_part_version_and_closes_on_a_click()
        {
            TransferDisplay f = Open();
            Click(f, "aboutToolStripMenuItem");
            frmAbout a = Window<frmAbout>();
            Assert.Equal("version 1.0.0 revision 0", Get<Label>(a, "lblProgram").Text);
            // Showing About must not leave an error report in the working directory.
            Assert.False(File.Exists("ErrorReport.txt"));
            // OnClick is protected on Control, so it is called through reflection. The click must
            // dispose the form.
            typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(a, new object[] { EventArgs.Empty });
            Assert.True(a.IsDisposed);
        }

        [Fact]
        public void With_now_set_the_program_backs_up_at_load_and_exits()
        {
            string built = AppDomain.CurrentDomain.BaseDirectory;
            string bin = Path.Combine(Root, "bin");
            Directory.CreateDirectory(bin);
            // Runs a copy of the built program from its own folder, so changing its config cannot
            // touch the test's own config.
            foreach (string file in Directory.GetFiles(built, "*.dll").Concat(new[] { Path.Combine(built, "dallenia.exe") }))
                File.Copy(file, Path.Combine(bin, Path.GetFileName(file)));
            string config = File.ReadAllText(Path.Combine(built, "dallenia.exe.config"));
            // Turns every False setting in the copied config to True, which is how the test sets
            // the option named in its title.
            File.WriteAllText(Path.Combine(bin, "dallenia.exe.config"), config.Replace("<value>False</value>", "<value>True</value>"));
            Write("src/sub/a.txt", "a");
            Pair(Root + "/src", Root + "/bk");
            // Flushes the stored pairs so that the separate process can read them.
            Registry.CurrentUser.OpenSubKey(AppRegPath).Flush();

            using (Process p = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(bin, "dallenia.exe") + "\"") { UseShellExecute = false, WorkingDirectory = Root }))
            {
                // Waits at most 60 seconds. A process that hangs is killed before the assert
                // fails, so it cannot outlive the test.
                bool exited = p.WaitForExit(60000);
                if (!exited) p.Kill();
                Assert.True(exited);
            }
            // The nested file shows that subfolders are copied by the load-time backup.
            Assert.Equal("a", Read("bk/sub/a.txt"));
        }
    }
}
