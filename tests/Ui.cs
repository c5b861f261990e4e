/*
 * Shared harness. Markers snapshots the marker pair and setting.dll before the run and restores
 * them after it. Ui runs each test on an STA thread: Window writes a settings line and starts
 * fresh, Press and Browse click controls found by field name, Dialog answers the modal box a click
 * opens, and Search waits for the result total. Parallel runs are off because every test shares
 * these files and Application.OpenForms.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: AssemblyFixture(typeof(批量搜索大师.Markers))]

namespace 批量搜索大师
{
    /// <summary>
    /// Keeps the licence marker pair and setting.dll as the tests found them, and removes the
    /// folders that the tests made.
    /// </summary>
    public sealed class Markers : IDisposable
    {
        /// <summary>
        /// A file missing at the start leaves a null entry in data, so Dispose deletes whatever a
        /// test created at that path.
        /// </summary>
        static readonly string[] paths = { Ui.Ini, "/ski.del", Ui.Setting };
        readonly byte[][] data = new byte[paths.Length][];
        readonly DateTime[] times = new DateTime[paths.Length];

        public Markers()
        {
            for (int i = 0; i < paths.Length; i++)
            {
                if (File.Exists(paths[i]))
                {
                    data[i] = File.ReadAllBytes(paths[i]);
                    times[i] = File.GetLastWriteTime(paths[i]);
                }
            }
        }

        public void Dispose()
        {
            for (int i = 0; i < paths.Length; i++)
            {
                if (data[i] == null)
                {
                    File.Delete(paths[i]);
                    continue;
                }
                File.WriteAllBytes(paths[i], data[i]);
                // The write time is restored after the bytes, since writing sets it to now and
                // StartTests relies on these times.
                File.SetLastWriteTime(paths[i], times[i]);
            }
            foreach (string root in Ui.Roots)
            {
                Directory.Delete(root, true);
            }
        }
    }

    static class Ui
    {
        public static readonly string Ini = Application.StartupPath + "/《批量搜索大师》用户序号.ini";
        public static readonly string Setting = Application.StartupPath + "/setting.dll";
        public static readonly List<string> Roots = new List<string>();

        /// <summary>Runs a test's body on a thread of its own, as the program's UI thread.</summary>
        public static void Run(Action body)
        {
            Exception error = null;
            // WinForms controls need a single-threaded apartment. The exception is caught here and
            // rethrown on the caller with its stack kept, so the test fails in the usual way.
            Thread thread = new Thread(() =>
            {
                try { body(); }
                catch (Exception e) { error = e; }
                // The forms are copied to a list first, because closing a form removes it from
                // OpenForms while it is being enumerated.
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    form.Close();
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (error != null)
            {
                ExceptionDispatchInfo.Capture(error).Throw();
            }
        }

        /// <summary>Starts the main window with this setting.dll, registering anew.</summary>
        public static frm_main Window(string setting)
        {
            File.WriteAllText(Setting, setting + "\n");
            File.Delete(Ini);
            return Open();
        }

        public static frm_main Open()
        {
            frm_main form = new frm_main();
            form.Show();
            Application.DoEvents();
            return form;
        }

        public static T Get<T>(this Form form, string name)
        {
            // Reads private instance fields of the runtime type, which is where the designer's
            // controls live. An unknown name gives a null field, and GetValue then throws.
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        public static void Press(this Form form, string name)
        {
            object item = form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            // PerformClick is looked up by reflection, so one call serves both Button and
            // ToolStripMenuItem fields.
            item.GetType().GetMethod("PerformClick").Invoke(item, null);
        }

        /// <summary>Runs the action, answers OK to the modal dialog it opens and returns that
        /// message box's text (null when no dialog opened).</summary>
        public static string Dialog(Action action)
        {
            string text = null;
            // The timer ticks on this thread. The modal box runs its own message loop, so ticks
            // still arrive while action is blocked inside it.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (form.Modal)
                    {
                        FieldInfo message = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                        // A form with a msgbox_text field gives that text, and any other modal
                        // form gives its caption. Setting DialogResult closes the form and lets
                        // action return.
                        text = message == null ? form.Text : (string)message.GetValue(form);
                        form.DialogResult = DialogResult.OK;
                        return;
                    }
                }
            };
            timer.Start();
            action();
            timer.Stop();
            // With no dialog, action returns before the first 100 ms tick and text stays null.
            // With several dialogs, the last one answered wins.
            return text;
        }

        /// <summary>Picks a folder with a browse button, as the user does in its dialog.</summary>
        public static void Browse(this Form form, string button, string folder)
        {
            // Set before pressing, so once Dialog answers OK the button's handler finds this
            // folder selected.
            form.Get<FolderBrowserDialog>("folderBrowserDialog1").SelectedPath = folder;
            Dialog(() => form.Press(button));
        }

        /// <summary>Types the keywords and presses 开始, then waits for the search to post its result.</summary>
        public static void Search(this Form form, string keys)
        {
            form.Get<TextBox>("txt_key").Text = keys;
            ToolStripStatusLabel total = form.Get<ToolStripStatusLabel>("label_zj");
            // Cleared so the loop waits for the new total instead of returning on the last
            // search's total.
            total.Text = "";
            form.Press("btn_start");
            DateTime end = DateTime.Now.AddSeconds(10);
            // Pumps messages so the posted results reach the window. After 10 s it gives up, and
            // the caller's assertions fail instead.
            while (total.Text == "" && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public static List<string> Items(this Form form)
        {
            List<string> items = new List<string>();
            foreach (ListViewItem item in form.Get<ListView>("listView1").Items)
            {
                items.Add(item.Text);
            }
            return items;
        }

        /// <summary>Makes a new folder holding these files (relative paths), and returns it.</summary>
        public static string Tree(params string[] files)
        {
            string root = Path.Combine(Path.GetTempPath(), "批量搜索-" + Guid.NewGuid().ToString("N"));
            // Registered before the folder is created, so Markers deletes it even if a later step
            // throws.
            Roots.Add(root);
            Directory.CreateDirectory(root);
            foreach (string file in files)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(root, file)));
                // Each file's content is its own relative path.
                File.WriteAllText(Path.Combine(root, file), file);
            }
            return root;
        }
    }
}
