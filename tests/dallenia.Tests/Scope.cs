/*
 * Base class for the window tests. It isolates each test's registry settings and files, and
 * provides helpers that write and read files under a temporary root, store folder pairs, open the
 * main window and press its controls through reflection. Controls are reached by their private
 * field names, so renaming a field in TransferDisplay breaks the tests when they run, not when
 * they compile. Clicks and waits pump messages with Application.DoEvents, because no message loop
 * is running on the test thread that owns the window. Parallel runs are turned off because every
 * test shares one registry key and changes the process working folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace dallenia.Tests
{
    /// <summary>
    /// Each test runs on an empty settings key and in a folder of its own; the key's earlier
    /// values, the working folder and the open windows are put back afterwards.
    /// </summary>
    public abstract class Scope : IDisposable
    {
        /// <summary>
        /// Must match the key the program uses. AppReg is the full name used by Registry.GetValue
        /// and SetValue; AppRegPath is the same key below the current-user hive, for OpenSubKey.
        /// </summary>
        protected const string AppReg = "HKEY_CURRENT_USER\\Software\\BriviFen\\FileSyncronizer";
        protected const string AppRegPath = "Software\\BriviFen\\FileSyncronizer";
        /// <summary>
        /// The name, data and kind of each value found before the test, so that Dispose can rewrite
        /// them with their original types.
        /// </summary>
        readonly List<Tuple<string, object, RegistryValueKind>> saved = new List<Tuple<string, object, RegistryValueKind>>();
        readonly string oldDirectory = Environment.CurrentDirectory;
        /// <summary>
        /// A fresh GUID-named folder per instance; xUnit creates a new instance for every test, so
        /// no two tests share a root.
        /// </summary>
        protected readonly string Root = Path.Combine(Path.GetTempPath(), "dallenia-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The next pair index. It starts at 0 because the constructor empties the key, which
        /// matches the program's scan starting at SourcePath0.
        /// </summary>
        int pairs;

        protected Scope()
        {
            using (RegistryKey k = Registry.CurrentUser.OpenSubKey(AppRegPath))
                if (k != null)
                    foreach (string name in k.GetValueNames())
                        saved.Add(Tuple.Create(name, k.GetValue(name), k.GetValueKind(name)));
            // Passing false means no exception is thrown when the key does not exist.
            Registry.CurrentUser.DeleteSubKeyTree(AppRegPath, false);
            Directory.CreateDirectory(Root);
            Environment.CurrentDirectory = Root;
        }

        public virtual void Dispose()
        {
            // The forms are copied to a list first, because disposing one removes it from
            // OpenForms while it is being enumerated.
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) f.Dispose();
            Registry.CurrentUser.DeleteSubKeyTree(AppRegPath, false);
            // The key is recreated only if it had values, so a machine that lacked it is left
            // without it.
            if (saved.Count > 0)
                using (RegistryKey k = Registry.CurrentUser.CreateSubKey(AppRegPath))
                    foreach (var v in saved) k.SetValue(v.Item1, v.Item2, v.Item3);
            // The working folder is moved out of Root before the recursive delete, which would
            // otherwise hit the folder in use.
            Environment.CurrentDirectory = oldDirectory;
            Directory.Delete(Root, true);
        }

        /// <summary>Stores the next folder pair, as the program's Apply does.</summary>
        protected void Pair(string src, string dest, string type = null)
        {
            Registry.SetValue(AppReg, "SourcePath" + pairs, src);
            Registry.SetValue(AppReg, "DestPath" + pairs, dest);
            // Without a type, no PathTypeN value is written at all.
            if (type != null) Registry.SetValue(AppReg, "PathType" + pairs, type);
            pairs++;
        }

        protected string Write(string relative, string text)
        {
            string path = Path.Combine(Root, relative);
            // Creates every missing parent folder, so a path like src/sub/deep/b.txt needs no
            // setup.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            return path;
        }

        protected string Read(string relative)
        {
            string path = Path.Combine(Root, relative);
            // Returns null rather than throwing for a missing file, so tests can assert absence
            // with Assert.Null.
            return File.Exists(path) ? File.ReadAllText(path) : null;
        }

        protected static TransferDisplay Open()
        {
            TransferDisplay f = new TransferDisplay();
            f.Show();
            // Handles the messages queued by Show before the test starts pressing controls.
            Application.DoEvents();
            return f;
        }

        protected static T Get<T>(object o, string field)
        {
            // Finds instance fields, public or not, by exact name. A wrong name gives a null
            // FieldInfo and so a NullReferenceException.
            return (T)o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        protected static void Click(object o, string field)
        {
            Get<ToolStripItem>(o, field).PerformClick();
            Application.DoEvents();
        }

        protected static void ClickButton(object o, string field)
        {
            Get<Button>(o, field).PerformClick();
            Application.DoEvents();
        }

        /// <summary>Pumps the window's messages until its run ends or the time is up.</summary>
        protected static bool Wait(TransferDisplay f, int seconds = 30)
        {
            // The run is over once the window's fcopy thread is no longer alive; a null field
            // makes IsAlive throw.
            return Until(() => !Get<Thread>(f, "fcopy").IsAlive, seconds);
        }

        protected static bool Until(Func<bool> done, int seconds)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            // Polls every 10 ms while pumping messages, so work posted to the window thread still
            // runs during the wait; returns false once the deadline passes.
            while (!done())
            {
                if (DateTime.Now > end) return false;
                Application.DoEvents();
                Thread.Sleep(10);
            }
            // One last pump after completion lets final updates, such as the status text, reach
            // the controls before the test reads them.
            Application.DoEvents();
            return true;
        }

        protected static T Window<T>() where T : Form
        {
            // Takes the last match in OpenForms; Last throws when no form of that type is open.
            return Application.OpenForms.OfType<T>().Last();
        }
    }
}
