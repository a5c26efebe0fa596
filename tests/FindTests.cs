/*
 * Tests the toolbar search: text typed into the find box marks every match, the label counts them,
 * Enter and the step buttons move through them with wrap-around questions, and past searches come
 * from find.list in Pim.Store.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace pimnote.Tests
{
    public class FindTests
    {
        static Pim with_text(string text, Pim p)
        {
            p.Click("newToolStripMenuItem");
            p.Do(() => p.Text.Text = text);
            return p;
        }

        static string label(Pim p) { return p.Do(() => p.Get<ToolStripLabel>("toolStripLabel1").Text); }

        void type(Pim p, string text)
        {
            ToolStripTextBox find = p.Get<ToolStripTextBox>("toolStripTextBox1");
            p.Do(() => { find.Focus(); find.Text = text; });
            p.Do(() => p.Get<ComboBox>("comboBox1").DroppedDown = false); // the list closes, the matches are marked
        }

        /// <summary>
        /// Counts pure yellow pixels in the text box's top 40 rows, where the first lines are
        /// drawn, as a sign of the match marks.
        /// </summary>
        static int yellow(Pim p)
        {
            return p.Do(() =>
            {
                using (Bitmap b = new Bitmap(p.Text.Width, p.Text.Height))
                {
                    p.Text.DrawToBitmap(b, new Rectangle(0, 0, b.Width, b.Height));
                    int n = 0;
                    for (int x = 0; x < b.Width; x++) for (int y = 0; y < 40; y++) if (b.GetPixel(x, y).ToArgb() == Color.Yellow.ToArgb()) n++;
                    return n;
                }
            });
        }

        [Fact]
        public void Find_marks_every_match_and_steps_through_them()
        {
            using (Pim p = with_text("say hello world\nsecond Hello line", new Pim()))
            {
                type(p, "hello");
                Assert.Equal("Found 2", label(p));
                Assert.True(yellow(p) > 20);
                p.Key("toolStripTextBox1", Keys.Enter);
                Assert.Equal("Match 1 of 2", label(p));
                // "hello" starts at 4 after "say "; the second match, Hello, starts at 23, past
                // the 15-character first line, its break and "second ".
                Assert.Equal(4, p.Do(() => p.Text.SelectionStart));
                // The selection stays visible while focus is in the find box.
                Assert.False(p.Do(() => p.Text.HideSelection));
                p.Click("toolStripButton2");
                Assert.Equal("Match 2 of 2", label(p));
                Assert.Equal(23, p.Do(() => p.Text.SelectionStart));
                p.Key("toolStripTextBox1", Keys.Enter | Keys.Shift);
                Assert.Equal("Match 1 of 2", label(p));

                p.Click("toolStripButton5"); // case sensitive
                // With case sensitivity on, only the lowercase hello counts.
                Assert.Equal("Found 1", label(p));
                type(p, "");
                // An empty search clears every mark.
                Assert.Equal(0, yellow(p));
            }
        }

        [Fact]
        public void Typing_a_search_keeps_the_recent_box_and_the_menu_on_the_toolbar()
        {
            using (Pim p = with_text("xyz", new Pim()))
            {
                ToolStripTextBox find = p.Get<ToolStripTextBox>("toolStripTextBox1");
                p.Do(() => find.Focus());
                // A mouse-down into the box, then real key presses: Escape, abc and Escape again;
                // xyz holds no abc.
                p.Raise(find.TextBox, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                foreach (string k in new[] { "Escape", "a", "b", "c", "Escape" })
                    Pim.Press("new1 - PimNote", k);
                p.Until(() => label(p) == "Not Found");
                // The recent box stays right of the case button and the menu button right of the
                // recent box.
                Assert.True(p.Do(() => p.Get<ToolStripItem>("toolStripTextBox2").Bounds.Left > p.Get<ToolStripItem>("toolStripButton5").Bounds.Right
                    && p.Get<ToolStripItem>("toolStripDropDownButton1").Bounds.Left > p.Get<ToolStripItem>("toolStripTextBox2").Bounds.Right));
            }
        }

        [Fact]
        public void Find_past_the_last_match_asks_and_goes_on_from_the_top()
        {
            using (Pim p = with_text("hello once, hello twice", new Pim()))
            {
                type(p, "hello");
                p.Click("toolStripButton2");
                p.Click("toolStripButton2");
                Assert.Equal("Match 2 of 2", label(p));
                Func<string> box = p.Answer("OK");
                p.Click("toolStripButton2");
                // A third step past the second of two matches asks, and OK continues at the first.
                Assert.Equal("Reach the End. Continue from the Top?", box());
                Assert.Equal("Match 1 of 2", label(p));
                box = p.Answer("OK");
                p.Click("toolStripButton3");
                // Going back from the first match asks the same way and OK continues at the last.
                Assert.Equal("Reach the Top. Continue from the Bottom?", box());
                Assert.Equal("Match 2 of 2", label(p));
            }
        }

        [Fact]
        public void Past_searches_are_offered_newest_first_and_filtered_by_what_is_typed()
        {
            // Writes three past searches, one per line with the newest last, and starts with
            // fresh: false.
            Pim.Clear();
            File.WriteAllText(Path.Combine(Pim.Store, "find.list"), "hello\r\nworld\r\nhelp");
            using (Pim p = with_text("hello help", new Pim(fresh: false)))
            {
                ComboBox list = p.Get<ComboBox>("comboBox1");
                ToolStripTextBox find = p.Get<ToolStripTextBox>("toolStripTextBox1");
                p.Do(() => { find.Focus(); find.Text = "hel"; });
                // Typing hel offers only the entries matching it, newest first, so world is left
                // out.
                Assert.Equal(new[] { "help", "hello" }, p.Do(() => list.Items.Cast<string>().ToArray()));
                Assert.True(p.Do(() => list.DroppedDown));
                p.Do(() => find.Text = "hello");
                p.Key("toolStripTextBox1", Keys.Enter);
                p.Exit();
            }
            // Searching hello again moves it to the end without a second copy; TrimStart allows a
            // byte order mark at the file's start.
            Assert.Equal("world\r\nhelp\r\nhello", File.ReadAllText(Path.Combine(Pim.Store, "find.list")).TrimStart('\uFEFF'));
        }
    }
}
