/*
 * Drives the Edit menu, both right-click menus and the indent keys end to end: each test opens a
 * new tab holding typed text, sets selection or clipboard, clicks items by control name, then
 * checks the text or which items are enabled.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace pimnote.Tests
{
    public class EditTests
    {
        /// <summary>
        /// Inserts the text at the caret of a fresh tab rather than setting Text, so it counts as
        /// an edit and Undo is enabled at the start of the first test.
        /// </summary>
        static Pim typed(string text)
        {
            Pim p = new Pim();
            p.Click("newToolStripMenuItem");
            p.Do(() => { p.Text.Focus(); p.Text.SelectedText = text; });
            return p;
        }

        static bool[] enabled(Pim p, params string[] items)
        {
            return p.WhileMenuOpen(() => items.Select(i => p.Get<ToolStripItem>(i).Enabled).ToArray());
        }

        [Fact]
        public void Edit_menu_cuts_copies_pastes_selects_and_undoes_in_the_document()
        {
            using (Pim p = typed("hello world"))
            {
                p.Do(() => Clipboard.Clear());
                // Nothing selected and an empty clipboard: cut, copy and paste are off, while Undo
                // is on after the typing.
                Assert.Equal(new[] { false, false, false, true }, enabled(p, "cutToolStripMenuItem", "copyToolStripMenuItem", "pasteToolStripMenuItem", "undoToolStripMenuItem"));
                p.Do(() => p.Text.Select(0, 6));
                Assert.Equal(new[] { true, true }, enabled(p, "cutToolStripMenuItem", "copyToolStripMenuItem"));
                p.Click("cutToolStripMenuItem");
                Assert.Equal("world", p.Text.Text);
                Assert.True(enabled(p, "pasteToolStripMenuItem")[0]);
                p.Do(() => p.Text.SelectionStart = 5);
                p.Click("pasteToolStripMenuItem");
                // The caret at 5 is the end of "world", so the cut text goes after it.
                Assert.Equal("worldhello ", p.Text.Text);
                p.Click("selectAllToolStripMenuItem");
                Assert.Equal(11, p.Do(() => p.Text.SelectionLength));
                p.Click("copyToolStripMenuItem");
                // Select all covers all 11 characters; pasting the copy at 11 doubles the text to
                // 22, and one Undo removes only that paste.
                p.Do(() => p.Text.SelectionStart = 11);
                p.Click("pasteToolStripMenuItem");
                Assert.Equal("worldhello worldhello ", p.Text.Text);
                p.Click("undoToolStripMenuItem");
                Assert.Equal("worldhello ", p.Text.Text);
            }
        }

        [Fact]
        public void Right_click_menus_follow_the_selection_the_clipboard_and_read_only()
        {
            using (Pim p = typed("ab\nc"))
            {
                ContextMenuStrip doc = p.Get<ContextMenuStrip>("contextMenuStrip1");
                Func<bool[]> items = () => p.Do(() => doc.Items.Cast<ToolStripItem>().Where(i => !(i is ToolStripSeparator)).Select(i => i.Enabled).ToArray());
                p.Do(() => Clipboard.SetText("x"));
                p.Raise(doc, "OnOpening", new System.ComponentModel.CancelEventArgs());
                Assert.Equal(new[] { false, false, true, true, false }, items()); // cut copy paste select-all count
                // In the four-character text, Select(1, 3) takes the last three, turning on cut,
                // copy and count.
                p.Do(() => p.Text.Select(1, 3));
                p.Raise(doc, "OnOpening", new System.ComponentModel.CancelEventArgs());
                Assert.Equal(new[] { true, true, true, true, true }, items());
                Func<string> box = p.Answer("OK");
                p.Click("countCharactersToolStripMenuItem1");
                Assert.Equal("3", box()); // b, the line break, c
                // Read-only turns off Save, Date and Time; in the right-click menu Skip(1).Take(2)
                // picks copy and paste.
                p.Click("readOnlyToolStripMenuItem");
                Assert.Equal(new[] { false, false, false }, enabled(p, "saveToolStripMenuItem", "dateToolStripMenuItem", "timeToolStripMenuItem"));
                p.Raise(doc, "OnOpening", new System.ComponentModel.CancelEventArgs());
                Assert.Equal(new[] { true, false }, items().Skip(1).Take(2)); // copy, not paste

                ToolStripTextBox find = p.Get<ToolStripTextBox>("toolStripTextBox1");
                ContextMenuStrip boxes = p.Get<ContextMenuStrip>("contextMenuStrip2");
                p.Do(() => { find.Focus(); find.Text = "term"; find.SelectAll(); });
                System.Drawing.Point at = p.Do(() => find.TextBox.PointToScreen(new System.Drawing.Point(5, 5)));
                System.Diagnostics.Process.Start("xdotool", "mousemove " + at.X + " " + at.Y + " click 3 mousemove 0 0").WaitForExit(); // a real right-click; the pointer leaves, or it stays over the next test's toolbar
                p.Until(() => boxes.Visible); // the program's own menu, not the text box's
                // The whole search term is selected, so cut empties the box and paste brings the
                // term back from the clipboard.
                p.Click("cutToolStripMenuItem2");
                Assert.Equal("", p.Do(() => find.Text));
                p.Click("pasteToolStripMenuItem2");
                Assert.Equal("term", p.Do(() => find.Text));
            }
        }

        [Fact]
        public void Paste_into_a_tab_that_is_not_UTF_16_passes_the_text_through_its_encoding()
        {
            using (Pim p = typed(""))
            {
                p.Do(() => Clipboard.SetText("caf\u00e9 \u263a")); // a new tab is ANSI, which has é and not ☺
                p.Click("pasteToolStripMenuItem");
                // é exists in the tab's encoding and comes through; the smiley comes back as a
                // question mark.
                Assert.Equal("caf\u00e9 ?", p.Text.Text);
            }
        }

        [Fact]
        public void Case_date_and_time_change_the_selection()
        {
            using (Pim p = typed("Mixed Case"))
            {
                p.Do(() => p.Text.Select(0, 5));
                p.Click("uPPERCASEToolStripMenuItem");
                Assert.Equal("MIXED Case", p.Text.Text);
                p.Do(() => p.Text.SelectAll());
                p.Click("lowercaseToolStripMenuItem");
                Assert.Equal("mixed case", p.Text.Text);

                p.Do(() => p.Text.Select(0, 5));
                p.Click("dateToolStripMenuItem");
                // Date replaces the selected "mixed" with the part of DateTime.Now.ToString()
                // before its first space, so the expectation follows the current culture.
                Assert.Equal(DateTime.Now.ToString().Split(' ')[0] + " case", p.Text.Text);
                p.Do(() => p.Text.SelectAll());
                p.Click("timeToolStripMenuItem");
                Assert.Equal(DateTime.Now.ToString("HH:mm"), p.Text.Text);
            }
        }

        [Fact]
        public void Tab_and_Shift_Tab_indent_and_unindent_the_selected_lines()
        {
            using (Pim p = typed("a\n  b\n    c"))
            {
                Action<string> key = k => Pim.Press("new1 - PimNote", k);
                p.Do(() => p.Text.SelectAll());
                key("Tab");
                // Tab with every line selected puts a tab before each line and keeps all of them
                // selected.
                p.Until(() => p.Text.Text == "\ta\n\t  b\n\t    c");
                Assert.Equal(p.Text.Text, p.Do(() => p.Text.SelectedText));
                // Start 3 is the tab before b, and the length reaches past the 14-character end,
                // so lines two and three are selected.
                p.Do(() => p.Text.Select(3, 12));
                key("shift+Tab");
                p.Until(() => p.Text.Text == "\ta\n  b\n    c");
                key("shift+Tab");
                // The lines now start without a tab, so the second Shift+Tab takes two spaces from
                // each: "  b" becomes "b" and "    c" becomes "  c".
                p.Until(() => p.Text.Text == "\ta\nb\n  c");
            }
        }
    }
}
