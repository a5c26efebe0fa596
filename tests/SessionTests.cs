/*
 * Tests what the window keeps between runs. Saved bounds come back, and a file named on the
 * command line opens in a tab. File > Exit writes each tab into the store's unsaved folder as a
 * '|'-separated header, then a newline, then the text. The next start rebuilds tabs, caret and
 * active tab from those files, and a stored tab whose header cannot be read is reported in a
 * message box and skipped.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace pimnote.Tests
{
    public class SessionTests
    {
        readonly Files files = new Files();
        string file(string name, string text) { return files.Make(name, text); }

        [Fact]
        public void Start_restores_saved_bounds_and_a_minimized_window_starts_normal()
        {
            // Settings are set before the window starts, so Form1 reads them as a saved session; a
            // minimized state must still come up Normal.
            Properties.Settings s = Properties.Settings.Default;
            s.WindowState = FormWindowState.Minimized;
            s.Location = new Point(40, 30);
            s.Size = new Size(700, 420);
            using (Pim p = new Pim())
            {
                Assert.Equal(FormWindowState.Normal, p.Do(() => p.Form.WindowState));
                Assert.Equal(new Size(700, 420), p.Do(() => p.Form.Size));
                Assert.Equal(new Point(40, 30), p.Do(() => p.Form.Location));
            }
        }

        [Fact]
        public void Start_from_the_command_line_opens_the_file_in_a_tab()
        {
            string a = file("cmd.txt", "from the command line");
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "pimnote.exe");
            Pim.Clear();
            // Runs the real program under mono, so the file path goes through its own argument
            // handling rather than create_tab.
            using (Process pim = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" \"" + a + "\" normal") { UseShellExecute = false }))
            {
                // File > Exit by its key once the window shows; the stored session names the tab.
                Process xdo = Process.Start(new ProcessStartInfo("xdotool", "search --sync --name \"" + a + " - PimNote\" sleep 3 key --window %1 ctrl+q") { UseShellExecute = false });
                // xdotool waits for the title naming the file, pauses 3 s and sends ctrl+q; each
                // process gets up to 30 s to end.
                Assert.True(xdo.WaitForExit(30000) && pim.WaitForExit(30000));
            }
            // The stored copy is named after the file's own name and begins with its full path.
            string stored = File.ReadAllText(Path.Combine(Pim.Store, "unsaved", "cmd.txt"));
            Assert.StartsWith(a + "|", stored);
            Assert.EndsWith("|\nfrom the command line", stored);
        }

        [Fact]
        public void Exit_stores_every_tab_the_lists_and_the_settings()
        {
            string a = file("a.txt", "alpha\r\nbeta");
            using (Pim p = new Pim())
            {
                p.Call("create_tab", a);
                p.Until(() => p.Tabs.TabCount == 1);
                p.Click("newToolStripMenuItem");
                p.Do(() => p.Text.SelectedText = "draft");
                p.Do(() => p.Form.Size = new Size(640, 400));
                p.Exit();
            }
            string unsaved = Path.Combine(Pim.Store, "unsaved");
            // Split on '|', new1's header reads new1, 5 (after the five letters typed), 1, then a
            // 21-character field; the fifth piece is the newline and the text.
            string[] head = File.ReadAllText(Path.Combine(unsaved, "new1")).Split('|');
            Assert.Equal(new[] { "new1", "5", "1" }, head.Take(3));
            Assert.Equal(21, head[3].Length);
            Assert.Equal("\ndraft", head[4]);
            // A file's tab stores its text too, with its CRLF line ends kept.
            Assert.EndsWith("|\nalpha\r\nbeta", File.ReadAllText(Path.Combine(unsaved, "a.txt")));
            // The list file may begin with a byte-order mark, so that is stripped before the
            // compare.
            Assert.Equal(a + "|0", File.ReadAllText(Path.Combine(Pim.Store, "recent.list")).TrimStart('\uFEFF'));
            Assert.Equal("new1", File.ReadAllText(Path.Combine(Pim.Store, "lasttab")));
            Assert.True(File.Exists(Path.Combine(Pim.Store, "find.list")));
            Assert.Equal(new Size(640, 400), Properties.Settings.Default.Size);
        }

        [Fact]
        public void Session_comes_back_in_order_with_text_caret_mark_and_active_tab()
        {
            string a = file("a.txt", "first file");
            string b = file("b.txt", "second file");
            using (Pim p = new Pim())
            {
                p.Call("create_tab", a);
                p.Until(() => p.Tabs.TabCount == 1);
                p.Call("create_tab", b);
                p.Until(() => p.Tabs.TabCount == 2);
                // Caret 7 in "second file" falls after "second "; inserting "edited " gives
                // "second edited file" with the caret at 14, which the next start must restore.
                p.Do(() => { p.Text.SelectionStart = 7; p.Text.SelectedText = "edited "; });
                p.Click("newToolStripMenuItem");
                p.Do(() => p.Text.SelectedText = "unsaved note");
                // Selecting b at index 1 before Exit makes it the tab that comes back active.
                p.Do(() => p.Tabs.SelectedIndex = 1);
                p.Exit();
            }
            File.WriteAllText(a, "first file, changed on disk");
            using (Pim p = new Pim(fresh: false))
            {
                Assert.Equal(new[] { a, b, "new1" }, p.TabNames);
                Assert.Equal(b, p.Do(() => p.Tabs.SelectedTab.Name));
                // The star in the title marks b as edited, since its restored text differs from
                // its file.
                Assert.Equal("* " + b + " - PimNote", p.Do(() => p.Form.Text));
                Assert.Equal("second edited file", p.Text.Text);
                Assert.Equal(14, p.Do(() => p.Text.SelectionStart));
                Assert.Equal("unsaved note", p.Do(() => ((RichTextBox)p.Tabs.TabPages[2].Controls[0]).Text));
                // the clean tab whose file changed while PimNote was closed shows the disk's text
                p.Until(() => p.Tabs.TabPages[0].Controls[0].Text == "first file, changed on disk");
            }
        }

        [Fact]
        public void A_stored_tab_with_a_bad_header_is_reported_and_the_start_goes_on()
        {
            // Two stored tabs are laid out before the start; new1's header lacks a field that
            // new2's has.
            string unsaved = Directory.CreateDirectory(Path.Combine(Pim.Clear(), "unsaved")).FullName;
            File.WriteAllText(Path.Combine(unsaved, "new1"), "new1|0|0|\nno saved time");
            File.WriteAllText(Path.Combine(unsaved, "new2"), "new2|0|1|000101010000000000000|\nkept");
            using (Pim p = new Pim(fresh: false))
            {
                // The error box is answered with OK and its text returned, and new2 still opens.
                Func<string> box = p.Answer("OK");
                Assert.Matches("Cannot open .*new1. Incorrect format. Delete it manually.", box());
                Assert.Equal(new[] { "new2" }, p.TabNames);
                Assert.Equal("kept", p.Text.Text);
            }
        }
    }
}
