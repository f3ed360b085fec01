/*
 * Covers restore and the removal of orphaned backups. The restore test sets up three files: one
 * deleted from the source, one edited in the source, and one with the same content and time stamp
 * on both sides. It checks that analyze-restore only counts, and that restore copies the first two
 * back while leaving the equal file alone. The second test runs a backup twice over two pairs, one
 * of them with a source folder that does not exist. With Migratory on nothing is removed; with it
 * off the orphaned backup folder goes, while the pair without a source folder keeps its backup.
 */
using System;
using System.IO;
using Xunit;

namespace dallenia.Tests
{
    public class RestoreTests : Scope
    {
        [Fact]
        public void Analyze_Restore_counts_and_Restore_brings_back_deleted_and_changed_files()
        {
            // One fixed time stamp for both copies of equal.txt, so that they compare as equal.
            DateTime t = new DateTime(2020, 1, 2, 3, 4, 5);
            Write("bk/sub/deleted.txt", "d");
            Write("bk/sub/changed.txt", "backup text");
            Write("src/sub/changed.txt", "edited");
            string equal = Write("src/equal.txt", "e");
            File.SetLastWriteTime(Write("bk/equal.txt", "e"), t);
            File.SetLastWriteTime(equal, t);
            Pair(Root + "/src", Root + "/bk");
            TransferDisplay f = Open();

            Click(f, "compareRestoreToolStripMenuItem");
            Assert.True(Wait(f));
            Assert.Equal(3, f.result_data.total_items);
            Assert.Equal(1, f.result_data.total_missingsrc);
            // The edited source copy is written after its backup, which is the case this counter
            // records.
            Assert.Equal(1, f.result_data.total_newer);
            Assert.Null(Read("src/sub/deleted.txt"));
            Assert.Equal("edited", Read("src/sub/changed.txt"));

            Click(f, "startRestoreToolStripMenuItem");
            Assert.True(Wait(f));
            Assert.Equal("d", Read("src/sub/deleted.txt"));
            Assert.Equal("backup text", Read("src/sub/changed.txt"));
            // An unchanged time stamp shows that equal.txt was not copied over.
            Assert.Equal(t, File.GetLastWriteTime(equal));
            Assert.Equal(2, f.result_data.total_updated);
        }

        [Fact]
        public void Backup_removes_files_whose_source_is_gone_unless_Migratory_is_on()
        {
            Write("src/a.txt", "a");
            Write("bk/gone/old.txt", "o");
            Write("unplugged-bk/kept.txt", "k");
            Pair(Root + "/src", Root + "/bk");
            Pair(Root + "/unplugged", Root + "/unplugged-bk");
            TransferDisplay f = Open();

            // Turns Migratory on; the click before the second run turns it off again.
            Click(f, "migratoryToolStripMenuItem");
            ClickButton(f, "bt_start");
            Assert.True(Wait(f));
            Assert.Equal("o", Read("bk/gone/old.txt"));

            Click(f, "migratoryToolStripMenuItem");
            ClickButton(f, "bt_start");
            Assert.True(Wait(f));
            Assert.False(Directory.Exists(Path.Combine(Root, "bk/gone")));
            Assert.Equal("a", Read("bk/a.txt"));
            Assert.Equal(1, f.result_data.total_removed);
            // The pair whose source folder was never created keeps its backup even with Migratory
            // off.
            Assert.Equal("k", Read("unplugged-bk/kept.txt"));
        }
    }
}
