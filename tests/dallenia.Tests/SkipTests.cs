/*
 * Exercises what a backup does when a source file cannot be opened. A FileStream opened with
 * FileShare.None keeps the program from reading the file. RetryingOn starts a backup against such
 * a file and returns once the Skip item is visible, handing the held stream to the test to
 * release. The tests check that the run keeps retrying until Skip is clicked, and that Damaged
 * Source skips the file at once. They also check that deleting the held file ends the retrying,
 * that Compare is ignored and Stop ends the run early, and that Exit stops the thread and hides
 * the window.
 */
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace dallenia.Tests
{
    public class SkipTests : Scope
    {
        /// <summary>
        /// Holds the file unshared, starts a backup and waits until it retries the file, whose
        /// Skip link the window's own thread shows.
        /// </summary>
        static FileStream RetryingOn(TransferDisplay f, string held)
        {
            FileStream hold = new FileStream(held, FileMode.Open, FileAccess.Read, FileShare.None);
            bool fromWorker = false;
            // VisibleChanged is raised on whichever thread changes Visible, and InvokeRequired is
            // true only off the window's thread, so fromWorker records any change made by another
            // thread.
            Get<ToolStripItem>(f, "skipFileSync").VisibleChanged += delegate { fromWorker |= f.InvokeRequired; };
            ClickButton(f, "bt_start");
            Assert.True(Until(() => Get<ToolStripItem>(f, "skipFileSync").Visible, 20));
            Assert.False(fromWorker);
            return hold;
        }

        [Fact]
        public void A_held_source_file_is_retried_until_Skip_is_clicked()
        {
            string held = Write("src/held.txt", "h");
            Write("src/free.txt", "f");
            Pair(Root + "/src", Root + "/bk");
            TransferDisplay f = Open();
            using (RetryingOn(f, held))
            {
                // This six-second wait has to time out: the file stays held, so the run is still
                // retrying.
                Assert.False(Wait(f, 6));
                // Opening this item mid-run must not end or break the run, because the wait after
                // Skip still has to succeed.
                Click(f, "directlyUpdatePathsToolStripMenuItem");
                Click(f, "skipFileSync");
                Assert.True(Wait(f, 20));
            }
            Assert.Equal("Done.", Get<ToolStripItem>(f, "statStrip").Text);
            // The skipped file is not copied, while the free file in the same folder still is.
            Assert.Null(Read("bk/held.txt"));
            Assert.Equal("f", Read("bk/free.txt"));
        }

        [Fact]
        public void With_Damaged_Source_a_held_file_is_skipped_at_once()
        {
            string held = Write("src/held.txt", "h");
            Write("src/free.txt", "f");
            Pair(Root + "/src", Root + "/bk");
            TransferDisplay f = Open();
            Click(f, "damagedSourceToolStripMenuItem");
            using (new FileStream(held, FileMode.Open, FileAccess.Read, FileShare.None))
            {
                ClickButton(f, "bt_start");
                // This wait is far shorter than the others, so any retrying on the held file would
                // fail the test.
                Assert.True(Wait(f, 4));
            }
            Assert.Null(Read("bk/held.txt"));
            Assert.Equal("f", Read("bk/free.txt"));
        }

        [Fact]
        public void A_source_file_deleted_while_it_is_retried_is_given_up()
        {
            string held = Write("src/held.txt", "h");
            Pair(Root + "/src", Root + "/bk");
            TransferDisplay f = Open();
            // The hold is released and the file deleted at once, so the next retry finds the file
            // missing rather than locked.
            RetryingOn(f, held).Dispose();
            File.Delete(held);
            Assert.True(Wait(f, 10));
        }

        [Fact]
        public void Stop_ends_the_run_after_the_file_in_progress()
        {
            string held = Write("src/held.txt", "h");
            Write("src/sub/later.txt", "l");
            Pair(Root + "/src", Root + "/bk");
            TransferDisplay f = Open();
            using (RetryingOn(f, held))
            {
                // The thread is taken before Compare is pressed, so Assert.Same can prove that
                // Compare did not start a second run.
                Thread run = Get<Thread>(f, "fcopy");
                ClickButton(f, "bt_compare");
                Assert.Same(run, Get<Thread>(f, "fcopy"));
                ClickButton(f, "bt_stop");
                Assert.True(Wait(f, 20));
            }
            // src/sub/later.txt was never copied, so the run ended before it reached the sub
            // folder.
            Assert.False(Directory.Exists(Path.Combine(Root, "bk/sub")));
        }

        [Fact]
        public void Close_ends_a_run_in_progress_and_closes_the_window()
        {
            string held = Write("src/held.txt", "h");
            Pair(Root + "/src", Root + "/bk");
            TransferDisplay f = Open();
            using (RetryingOn(f, held))
            {
                // Exit is pressed while the file is still held, so closing has to end a run that
                // is stuck retrying.
                ClickButton(f, "bt_exit");
            }
            // This is checked right after the click with no Wait, so Exit itself must have ended
            // the thread.
            Assert.False(Get<System.Threading.Thread>(f, "fcopy").IsAlive);
            Assert.False(f.Visible);
        }
    }
}
