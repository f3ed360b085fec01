/*
 * Checks that four menu options are stored in the settings key as "True" and that a new window
 * shows them checked again. It also checks that these options steer a backup: with
 * keep-newer-destination on, a source older than its backup leaves the backup untouched, counts as
 * newer, and the run is written to the log file. Turning that option off stores "False" and lets
 * the next run overwrite the backup.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace dallenia.Tests
{
    public class OptionsTests : Scope
    {
        [Fact]
        public void Options_are_stored_read_back_by_a_new_window_and_steer_the_run()
        {
            Write("src/a.txt", "source");
            // The source is made a day old, so the backup written next is the newer file.
            File.SetLastWriteTime(Path.Combine(Root, "src/a.txt"), DateTime.Now.AddDays(-1));
            Write("bk/a.txt", "newer backup");
            Pair(Root + "/src", Root + "/bk");
            string[] items = { "logToolStripMenuItem", "migratoryToolStripMenuItem", "damagedSourceToolStripMenuItem", "keepNewerDestinationFilesToolStripMenuItem" };
            TransferDisplay f = Open();
            foreach (string item in items) Click(f, item);
            foreach (string name in new[] { "LogAction", "Migratory", "DamagedSource", "keepNewerDest" })
                Assert.Equal("True", Registry.GetValue(AppReg, name, null));
            // The first window is disposed so that the second one's checked states can only come
            // from what it reads back.
            f.Dispose();

            TransferDisplay g = Open();
            foreach (string item in items) Assert.True(Get<ToolStripMenuItem>(g, item).Checked);
            ClickButton(g, "bt_start");
            Assert.True(Wait(g));
            Assert.Equal("newer backup", Read("bk/a.txt"));
            Assert.Equal(1, g.result_data.total_newer);
            // Read looks under Root, which Scope also sets as the working folder.
            Assert.Contains("Sync .." + Root + "/src", Read("Hyperlog.txt"));

            Click(g, "keepNewerDestinationFilesToolStripMenuItem");
            Assert.Equal("False", Registry.GetValue(AppReg, "keepNewerDest", null));
            ClickButton(g, "bt_start");
            Assert.True(Wait(g));
            Assert.Equal("source", Read("bk/a.txt"));
        }
    }
}
