/*
 * Drives a backup run and an analyze run end to end through a TransferDisplay window, using the
 * folder pair and helpers from Scope. The first test checks that a nested tree is copied in full,
 * and that a second run, started from the menu item rather than the button, copies only the
 * changed file. The second test checks that analyze counts missing, older and orphaned destination
 * files without writing or deleting anything.
 */
using System;
using System.IO;
using Xunit;

namespace dallenia.Tests
{
    public class BackupTests : Scope
    {
        [Fact]
        public void Backup_copies_a_nested_tree_then_only_what_changed()
        {
            Write("src/a.txt", "a");
            Write("src/sub/deep/b.txt", "b");
            Pair(Root + "/src", Root + "/bk");
            TransferDisplay f = Open();

            ClickButton(f, "bt_start");
            Assert.True(Wait(f));
            Assert.Equal("a", Read("bk/a.txt"));
            Assert.Equal("b", Read("bk/sub/deep/b.txt"));
            Assert.Equal(2, f.result_data.total_updated);

            Write("src/sub/deep/b.txt", "changed");
            Click(f, "startToolStripMenuItem");
            Assert.True(Wait(f));
            Assert.Equal("changed", Read("bk/sub/deep/b.txt"));
            // a.txt is unchanged, so the second run still counts it as an item but does not update
            // it.
            Assert.Equal(2, f.result_data.total_items);
            Assert.Equal(1, f.result_data.total_updated);
        }

        [Fact]
        public void Analyze_counts_what_a_backup_would_do_and_changes_nothing()
        {
            Write("src/a.txt", "a");
            Write("src/sub/b.txt", "b");
            Write("bk/a.txt", "older copy");
            // Backdating the copy makes the destination older than its source, which puts it under
            // total_older.
            File.SetLastWriteTime(Path.Combine(Root, "bk/a.txt"), DateTime.Now.AddDays(-1));
            Write("bk/gone.txt", "g");
            Pair(Root + "/src", Root + "/bk");
            TransferDisplay f = Open();

            ClickButton(f, "bt_compare");
            Assert.True(Wait(f));
            // The three items are a.txt (older), sub/b.txt (no destination) and gone.txt (no
            // source).
            Assert.Equal(3, f.result_data.total_items);
            Assert.Equal(1, f.result_data.total_missingdest);
            Assert.Equal(1, f.result_data.total_older);
            Assert.Equal(1, f.result_data.total_missingsrc);
            Assert.Equal(0, f.result_data.total_updated + f.result_data.total_removed);
            Assert.Equal("older copy", Read("bk/a.txt"));
            Assert.Equal("g", Read("bk/gone.txt"));
            // Not even the sub folder is created, so analyze makes no directories.
            Assert.False(Directory.Exists(Path.Combine(Root, "bk/sub")));
        }
    }
}
