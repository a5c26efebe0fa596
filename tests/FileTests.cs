/*
 * Checks opening and saving files end to end: files are written to disk as text or exact bytes,
 * opened through the form's create_tab or a WM_COPYDATA message, and the tests compare the
 * encoding and line-end labels, the text, tab names, message boxes and the bytes written back.
 * Dialogs are answered by p.Answer, p.Choose and p.When set up before the click that opens them,
 * and the font test starts the program a second time to see the settings kept.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace pimnote.Tests
{
    public class FileTests
    {
        readonly Files files = new Files();

        /// <summary>
        /// Returns the encoding label, the line-end label and the text, with the menu open while
        /// they are read.
        /// </summary>
        static string[] shown(Pim p)
        {
            return p.WhileMenuOpen(() => new[] { p.Get<ToolStripMenuItem>("noEncodingToolStripMenuItem").Text, p.Get<ToolStripMenuItem>("noEOLToolStripMenuItem").Text, p.Text.Text });
        }

        static void open(Pim p, string f)
        {
            int n = p.Do(() => p.Tabs.TabCount);
            p.Call("create_tab", f);
            p.Until(() => p.Tabs.TabCount == n + 1);
        }

        /// <summary>
        /// Overwrites the made file with exact bytes, so no text encoding or byte order mark is
        /// added.
        /// </summary>
        string bytes(string name, params byte[] content)
        {
            string f = files.Make(name, "");
            File.WriteAllBytes(f, content);
            return f;
        }

        [Fact]
        public void Open_picks_the_encoding_and_the_line_ends()
        {
            using (Pim p = new Pim())
            {
                open(p, files.Make("unix.txt", "one\ntwo\nthree"));
                Assert.Equal(new[] { "ANSI", "Unix", "one\ntwo\nthree" }, shown(p));
                open(p, files.Make("windows.txt", "one\r\ntwo"));
                // CRLF is shown as a single line break; the line-end label keeps it as Windows.
                Assert.Equal(new[] { "ANSI", "Windows", "one\ntwo" }, shown(p));
                open(p, files.Make("mac.txt", "one\rtwo\rthree"));
                Assert.Equal(new[] { "ANSI", "Mac", "one\ntwo\nthree" }, shown(p));
                // A UTF-8 mark followed by é; with no line break in the file the label reads
                // Windows.
                open(p, bytes("bom8.txt", 0xEF, 0xBB, 0xBF, 0xC3, 0xA9));
                Assert.Equal(new[] { "UTF-8", "Windows", "é" }, shown(p));
                // No mark, but the bytes form valid UTF-8 pairs for é and è, so the file reads as
                // UTF-8 rather than ANSI.
                open(p, bytes("plain8.txt", 0x61, 0xC3, 0xA9, 0xC3, 0xA8, 0x0A, 0x62));
                Assert.Equal(new[] { "UTF-8", "Unix", "aéè\nb" }, shown(p));
                // FF FE starts little-endian UTF-16: h, i and CR LF, giving "hi" and one line
                // break.
                open(p, bytes("utf16.txt", 0xFF, 0xFE, 0x68, 0, 0x69, 0, 0x0D, 0, 0x0A, 0));
                Assert.Equal(new[] { "UTF-16", "Windows", "hi\n" }, shown(p));
                // This file also begins FF FE, but the two zero bytes after it make it UTF-32 and
                // one four-byte h.
                open(p, bytes("utf32.txt", 0xFF, 0xFE, 0, 0, 0x68, 0, 0, 0));
                Assert.Equal(new[] { "UTF-32", "Windows", "h" }, shown(p));
            }
        }

        [Fact]
        public void Open_from_a_second_start_an_open_file_a_missing_one_and_a_read_only_one()
        {
            string a = files.Make("a.txt", "alpha");
            using (Pim p = new Pim())
            {
                // A second start hands the path to this window as WM_COPYDATA.
                Form1.COPYDATASTRUCT cds = new Form1.COPYDATASTRUCT { lpData = a, cbData = a.Length + 1 };
                // The structure is copied into unmanaged memory so its pointer can travel as the
                // message's lParam.
                IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(cds));
                Marshal.StructureToPtr(cds, data, false);
                p.Do(() =>
                {
                    Message m = Message.Create(p.Form.Handle, 0x004A, IntPtr.Zero, data);
                    // WndProc is protected, so reflection on Form finds it; invoking it on the
                    // form runs the form's own handling of message 0x004A.
                    typeof(Form).GetMethod("WndProc", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(p.Form, new object[] { m });
                });
                p.Until(() => p.Tabs.TabCount == 1);
                Assert.Equal(a, p.Do(() => p.Tabs.SelectedTab.Name));

                p.Call("create_tab", a);
                // Opening the same path again adds no tab, and with nothing to wait for the test
                // sleeps before counting.
                System.Threading.Thread.Sleep(500);
                Assert.Equal(1, p.Do(() => p.Tabs.TabCount));

                Func<string> box = p.Answer("OK");
                p.Call("create_tab", a + ".gone");
                Assert.Equal(a + ".gone doesn't exist.", box());

                string ro = files.Make("ro.txt", "fixed");
                // The read-only attribute makes the open show a message, lock the text and turn
                // off Save.
                new FileInfo(ro).IsReadOnly = true;
                box = p.Answer("OK");
                open(p, ro);
                Assert.Equal("Read-only file " + ro, box());
                Assert.True(p.Do(() => p.Text.ReadOnly));
                Assert.False(p.WhileMenuOpen(() => p.Get<ToolStripMenuItem>("saveToolStripMenuItem").Enabled));
            }
        }

        [Fact]
        public void Save_keeps_the_encoding_and_line_ends_and_asks_after_an_outside_change()
        {
            string unix = files.Make("unix.txt", "one\ntwo");
            string utf16 = bytes("utf16.txt", 0xFF, 0xFE, 0x68, 0, 0x0D, 0, 0x0A, 0);
            using (Pim p = new Pim())
            {
                open(p, unix);
                // Position 7 is the end of the seven-character text, so "!" is appended.
                p.Do(() => { p.Text.SelectionStart = 7; p.Text.SelectedText = "!"; });
                p.Click("saveToolStripMenuItem");
                p.Until(() => !p.Form.Text.StartsWith("*")); // saved: the changed mark goes
                // The LF line end is written back unchanged and no byte order mark is added.
                Assert.Equal(Encoding.ASCII.GetBytes("one\ntwo!"), File.ReadAllBytes(unix)); // no BOM
                Assert.Equal("unix.txt - PimNote", p.Do(() => Path.GetFileName(p.Form.Text)));

                open(p, utf16);
                p.Do(() => { p.Text.SelectionStart = 0; p.Text.SelectedText = "A"; });
                p.Click("saveToolStripMenuItem");
                p.Until(() => !p.Form.Text.StartsWith("*"));
                // The saved bytes keep the FF FE mark and CR LF, with A as 41 00 in front of h.
                Assert.Equal(new byte[] { 0xFF, 0xFE, 0x41, 0, 0x68, 0, 0x0D, 0, 0x0A, 0 }, File.ReadAllBytes(utf16));

                p.Do(() => p.Text.SelectedText = "B");
                // Setting the write time back five minutes makes the file look changed from
                // outside, and Cancel leaves the 10 bytes of the last save.
                File.SetLastWriteTime(utf16, DateTime.Now.AddMinutes(-5));
                Func<string> box = p.Answer("Cancel");
                p.Click("saveToolStripMenuItem");
                Assert.Equal("File was changed from outside. Save anyway?", box());
                Assert.Equal(10, File.ReadAllBytes(utf16).Length);
            }
        }

        [Fact]
        public void An_ANSI_file_opens_and_saves_in_its_code_page()
        {
            // E9 alone isn't valid UTF-8, so the file opens as ANSI and the code page shows it as
            // é.
            string cafe = bytes("cafe.txt", 0x63, 0x61, 0x66, 0xE9);
            using (Pim p = new Pim())
            {
                open(p, cafe);
                Assert.Equal(new[] { "ANSI", "Windows", "caf\u00e9" }, shown(p));
                p.Do(() => { p.Text.SelectionStart = 4; p.Text.SelectedText = "!"; });
                p.Click("saveToolStripMenuItem");
                p.Until(() => !p.Form.Text.StartsWith("*"));
                Assert.Equal(new byte[] { 0x63, 0x61, 0x66, 0xE9, 0x21 }, File.ReadAllBytes(cafe));
            }
        }

        [Fact]
        public void Save_As_gives_a_new_tab_its_path_and_refuses_a_path_open_in_another_tab()
        {
            string taken = files.Make("taken.txt", "taken");
            string chosen = Path.Combine(Path.GetDirectoryName(taken), "chosen.txt");
            using (Pim p = new Pim())
            {
                open(p, taken);
                p.Click("newToolStripMenuItem");
                p.Do(() => p.Text.SelectedText = "draft");

                // Answers are set up before the click: the file dialog returns the taken path and
                // an overwrite prompt gets OK.
                Func<string> dialog = p.Choose(taken);
                Func<string> overwrite = p.Answer("OK", "overwrite");
                Func<string> box = p.Answer("OK", "Tab");
                p.Click("saveAsToolStripMenuItem");
                dialog();
                // A path already open in another tab is refused, and the new tab keeps its name.
                Assert.Equal("Cannot save. Tab exists.", box());
                Assert.Equal("new1", p.Do(() => p.Tabs.SelectedTab.Name));

                dialog = p.Choose(chosen);
                p.Click("saveAsToolStripMenuItem");
                dialog();
                // A free path becomes the tab's Name, its file name the tab's label, and the file
                // the other tab holds is untouched.
                Assert.Equal(chosen, p.Do(() => p.Tabs.SelectedTab.Name));
                Assert.Equal("chosen.txt", p.Do(() => p.Tabs.SelectedTab.Text));
                // EndsWith checks only that the file closes with the typed word.
                Assert.EndsWith("draft", File.ReadAllText(chosen));
                Assert.Equal("taken", File.ReadAllText(taken));
            }
        }

        [Fact]
        public void Close_tab_asks_for_a_changed_file_saves_new_text_through_Save_As_and_keeps_the_file_in_recent()
        {
            string a = files.Make("a.txt", "alpha");
            using (Pim p = new Pim())
            {
                open(p, a);
                p.Do(() => p.Text.SelectedText = "edit ");
                Func<string> box = p.Answer("Cancel");
                p.Click("closeTabToolStripMenuItem");
                Assert.Equal("Save changes to a.txt before close?", box());
                Assert.Equal(1, p.Do(() => p.Tabs.TabCount));

                box = p.Answer("Yes");
                p.Click("closeTabToolStripMenuItem");
                box();
                // Yes saves before closing; the text was typed at the caret at the start, hence
                // "edit alpha".
                Assert.Equal(0, p.Do(() => p.Tabs.TabCount));
                p.Until(() => File.ReadAllText(a).EndsWith("edit alpha"));
                // The closed file heads the recent box, and with no tab left Save is off.
                Assert.Equal(a, p.Do(() => p.Get<ComboBox>("comboBox2").Items[0]));
                Assert.False(p.Do(() => p.Get<ToolStripMenuItem>("saveToolStripMenuItem").Enabled));

                open(p, a);
                p.Do(() => p.Text.SelectedText = "more ");
                box = p.Answer("No");
                p.Click("closeTabToolStripMenuItem");
                box();
                Assert.Equal(0, p.Do(() => p.Tabs.TabCount));
                // No closes without writing, so "more " never reaches the file.
                Assert.EndsWith("edit alpha", File.ReadAllText(a));

                p.Click("newToolStripMenuItem");
                p.Click("closeTabToolStripMenuItem");
                Assert.Equal(0, p.Do(() => p.Tabs.TabCount));

                p.Click("newToolStripMenuItem");
                p.Do(() => p.Text.SelectedText = "keep me");
                Func<string> dialog = p.When(f => f.Text == "Save As", f => { Pim.Press(f, "Cancel"); return f.Text; });
                p.Click("closeTabToolStripMenuItem");
                // A new tab with text opens Save As on close; cancelling that dialog keeps the
                // tab.
                Assert.Equal("Save As", dialog());
                Assert.Equal(new[] { "new1" }, p.TabNames);

                // Saved through Save As, the file goes to the recent list under its path and opens again.
                string saved = Path.Combine(Path.GetDirectoryName(a), "n.txt");
                dialog = p.Choose(saved);
                p.Click("closeTabToolStripMenuItem");
                dialog();
                Assert.Equal(0, p.Do(() => p.Tabs.TabCount));
                // Choosing a path closes the tab and puts that path first in the recent box, and
                // reopening shows the saved text.
                Assert.Equal(saved, p.Do(() => p.Get<ComboBox>("comboBox2").Items[0]));
                open(p, saved);
                Assert.Equal("keep me", p.Text.Text);
            }
        }

        static Func<string> font_ok(Pim p, string size)
        {
            return p.When(f => f.Text == "Font", f =>
            {
                // Selects the given size in the Font dialog's list that holds it, then presses OK.
                Pim.all(f).OfType<ListBox>().First(l => l.Items.Contains(size)).SelectedItem = size;
                Pim.Press(f, "OK");
                return f.Text;
            });
        }

        // The Menu button stands at the toolbar's right end, after the recent box and inside the toolbar.
        static bool menu_button_shown(Pim p)
        {
            Rectangle button = p.Do(() => p.Get<ToolStripDropDownButton>("toolStripDropDownButton1").Bounds);
            return button.X >= p.Do(() => p.Get<ToolStripTextBox>("toolStripTextBox2").Bounds.Right) && button.Right <= p.Do(() => p.Get<ToolStrip>("toolStrip1").Width);
        }

        [Fact]
        public void Fonts_apply_cancel_and_keep_for_the_next_start()
        {
            using (Pim p = new Pim())
            {
                p.Click("newToolStripMenuItem");
                float size = p.Do(() => p.Text.Font.Size);
                float applied = 0;
                Func<string> dialog = p.When(f => f.Text == "Font", f =>
                {
                    Pim.all(f).OfType<ListBox>().First(l => l.Items.Contains("14")).SelectedItem = "14";
                    Pim.Press(f, "Apply");
                    // The size is read between Apply and Cancel, while the dialog is still open.
                    applied = p.Text.Font.Size;
                    Pim.Press(f, "Cancel");
                    return f.Text;
                });
                p.Click("fontDocumentToolStripMenuItem");
                dialog();
                Assert.Equal(14, applied);
                // Cancel after Apply puts back the size the tab had before.
                Assert.Equal(size, p.Do(() => p.Text.Font.Size));

                dialog = font_ok(p, "14");
                p.Click("fontDocumentToolStripMenuItem");
                dialog();
                Assert.Equal(14, p.Do(() => p.Text.Font.Size));
                Assert.Equal(14, Properties.Settings.Default.FontText.Size);

                dialog = font_ok(p, "20");
                p.Click("fontMenuToolStripMenuItem");
                dialog();
                Assert.Equal(20, p.Do(() => p.Get<ToolStrip>("toolStrip1").Font.Size));
                Assert.Equal(20, Properties.Settings.Default.FontMenu.Size);
                Assert.True(menu_button_shown(p));
            }
            // A second start reads the stored fonts: 14 for the text and 20 for the find box on
            // the toolbar.
            using (Pim p = new Pim())
            {
                p.Click("newToolStripMenuItem");
                Assert.Equal(14, p.Do(() => p.Text.Font.Size));
                Assert.Equal(20, p.Do(() => p.Get<ToolStripTextBox>("toolStripTextBox1").Font.Size));
                Assert.True(menu_button_shown(p));
            }
            // Reset puts the settings back to their defaults for the tests after this one.
            Properties.Settings.Default.Reset();
        }
    }
}
