using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace pimnote.Tests
{
    /// <summary>
    /// Files for a test in a folder of their own under the test run's application-data folder, which
    /// the run removes; they stay while the run goes on, since a tab's checks read them seconds later.
    /// </summary>
    public sealed class Files
    {
        readonly string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "files-" + Guid.NewGuid().ToString("N"));

        public string Make(string name, string text)
        {
            Directory.CreateDirectory(dir);
            string f = Path.Combine(dir, name);
            File.WriteAllText(f, text);
            return f;
        }
    }

    /// <summary>
    /// Form1 started as Program starts it, on its own STA thread with a message loop; the test
    /// drives it through its own controls on that thread.
    /// </summary>
    public sealed class Pim : IDisposable
    {
        public static string Store { get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "PimNote"); } }

        public Form1 Form;
        readonly Thread ui;
        readonly ManualResetEvent shown = new ManualResetEvent(false);

        static Pim()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
        }

        /// <summary>An empty store, for a test that lays its own files there before the start.</summary>
        public static string Clear()
        {
            if (Directory.Exists(Store)) Directory.Delete(Store, true);
            return Directory.CreateDirectory(Store).FullName;
        }

        /// <summary>Starts the window; fresh forgets what an earlier start left in the store.</summary>
        public Pim(bool fresh = true)
        {
            if (fresh) Clear();
            ui = new Thread(() =>
            {
                Form = new Form1();
                Form.Shown += (s, e) => shown.Set();
                Application.Run(Form);
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            if (!shown.WaitOne(20000)) throw new TimeoutException("Form1 did not show");
        }

        public T Do<T>(Func<T> f) { return (T)Form.Invoke(f); }
        public void Do(Action a) { Form.Invoke(a); }

        /// <summary>A control or field of Form1 by its name in the Designer or the code.</summary>
        public T Get<T>(string name)
        {
            return (T)typeof(Form1).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Form);
        }

        /// <summary>Calls a method of Form1 on its thread, as the program's own callers do.</summary>
        public object Call(string method, params object[] args)
        {
            return Do(() => typeof(Form1).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Form, args));
        }

        /// <summary>Raises a protected event method (OnKeyDown, OnSelectionChangeCommitted, …) of a control or item.</summary>
        public void Raise(object target, string method, EventArgs e)
        {
            Do(() => target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null, new[] { e.GetType() }, null).Invoke(target, new object[] { e }));
        }

        public void Key(string item, Keys key) { Raise(Get<object>(item), "OnKeyDown", new KeyEventArgs(key)); }

        public void Click(string item) { Do(() => Get<ToolStripItem>(item).PerformClick()); }

        /// <summary>Reads what the Menu button's drop-down shows while it is open, then closes it.</summary>
        public T WhileMenuOpen<T>(Func<T> read)
        {
            ToolStripDropDownButton menu = Get<ToolStripDropDownButton>("toolStripDropDownButton1");
            Raise(menu, "OnDropDownOpened", EventArgs.Empty);
            T seen = Do(read);
            Raise(menu, "OnDropDownClosed", EventArgs.Empty);
            return seen;
        }

        /// <summary>A real key press, through X, to the window whose title has <paramref name="title"/>.</summary>
        public static void Press(string title, string key)
        {
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("xdotool", "search --name \"" + title + "\" key --window %1 " + key) { UseShellExecute = false }).WaitForExit();
        }

        public TabControl Tabs { get { return Get<TabControl>("tabControl1"); } }
        public RichTextBox Text { get { return Do(() => (RichTextBox)Tabs.SelectedTab.Controls[0]); } }
        public string[] TabNames { get { return Do(() => Tabs.TabPages.Cast<TabPage>().Select(t => t.Name).ToArray()); } }

        /// <summary>Waits until the condition, checked on the form's thread, holds.</summary>
        public void Until(Func<bool> cond, int ms = 10000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (!Do(cond))
            {
                if (DateTime.Now > end) throw new TimeoutException("condition not met; open: " + Do(() => string.Join(" | ", Application.OpenForms.Cast<Form>().Select(f => f.GetType().Name + " " + f.Text))));
                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// Acts on the next modal window (message box or dialog) that <paramref name="which"/> picks,
        /// from the form's thread, and returns what act returns. Call before the action that shows
        /// it; call the result to wait.
        /// </summary>
        public Func<string> When(Func<Form, bool> which, Func<Form, string> act)
        {
            string seen = null;
            Form1 owner = Form;
            Thread t = new Thread(() =>
            {
                DateTime end = DateTime.Now.AddSeconds(15);
                while (seen == null && DateTime.Now < end)
                {
                    Thread.Sleep(100);
                    try
                    {
                        owner.BeginInvoke((MethodInvoker)delegate
                        {
                            Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != owner && f.Visible && which(f));
                            if (box != null && seen == null) seen = act(box);
                        });
                    }
                    catch (InvalidOperationException) { }
                }
            });
            t.IsBackground = true;
            t.Start();
            return () => { t.Join(); return seen; };
        }

        /// <summary>
        /// Answers the next message box (that says <paramref name="containing"/>) with the button of
        /// that text and returns its message.
        /// </summary>
        public Func<string> Answer(string button, string containing = "")
        {
            return When(f => f.GetType().Name.Contains("MessageBox") && message(f).Contains(containing), box =>
            {
                string text = message(box);
                Press(box, button);
                return text;
            });
        }

        static string message(Form box)
        {
            return string.Join("\n", all(box).OfType<Label>().Select(l => l.Text).Concat(new[] { msg_text(box) }).Where(s => !string.IsNullOrEmpty(s)));
        }

        /// <summary>Answers the next Save As dialog with a path and its Save button.</summary>
        public Func<string> Choose(string path)
        {
            return When(f => f.Text == "Save As", box =>
            {
                all(box).OfType<ComboBox>().First(c => c.Text == string.Empty).Text = path;
                Press(box, "Save");
                return path;
            });
        }

        public static void Press(Form box, string button)
        {
            all(box).OfType<Button>().First(b => b.Visible && b.Text.Replace("&", "") == button).PerformClick();
        }

        static string msg_text(Form box)
        {
            FieldInfo f = box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
            return f == null ? null : (string)f.GetValue(box);
        }

        public static System.Collections.Generic.IEnumerable<Control> all(Control c)
        {
            foreach (Control x in c.Controls) { yield return x; foreach (Control y in all(x)) yield return y; }
        }

        /// <summary>Exit as File > Exit does it, which stores the session.</summary>
        public void Exit()
        {
            Click("exitToolStripMenuItem");
            ui.Join(10000);
        }

        public void Dispose()
        {
            if (ui.IsAlive)
            {
                try { Do(() => Form.Close()); } catch (Exception) { }
                ui.Join(10000);
            }
        }
    }
}
