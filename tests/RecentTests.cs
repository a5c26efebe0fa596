/*
 * Tests the recent-files drop-down, which is fed from a recent.list written into the store before
 * the window starts. Entries come newest first and open at their stored caret. They can be picked
 * with the mouse or the keys, are filtered by typed text, and leave out files that are already
 * open.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace pimnote.Tests
{
    public class RecentTests
    {
        readonly Files files = new Files();

        [Fact]
        public void Recent_files_drop_down_newest_first_and_open_at_their_caret()
        {
            string a = files.Make("alpha.txt", "alpha text");
            string b = files.Make("beta.txt", "beta text");
            Pim.Clear();
            // Each line is path|caret with the last line newest, so the list shows b before a, and
            // opening b puts its caret at 5.
            File.WriteAllText(Path.Combine(Pim.Store, "recent.list"), a + "|0\r\n" + b + "|5");
            // fresh: false keeps the list just written, since Clear above already emptied the rest
            // of the store.
            using (Pim p = new Pim(fresh: false))
            {
                ComboBox list = p.Get<ComboBox>("comboBox2");
                p.Click("recentFilesToolStripMenuItem");
                Assert.True(p.Do(() => list.DroppedDown));
                Assert.Equal(new[] { b, a }, p.Do(() => list.Items.Cast<string>().ToArray()));

                p.Do(() => list.SelectedIndex = 0);
                // Raising the commit event, as a user's pick would, opens the chosen entry.
                p.Raise(list, "OnSelectionChangeCommitted", EventArgs.Empty);
                p.Until(() => p.Tabs.TabCount == 1);
                Assert.Equal(b, p.Do(() => p.Tabs.SelectedTab.Name));
                Assert.Equal(5, p.Do(() => p.Text.SelectionStart));

                // With the keyboard: Down highlights the first entry, Enter opens it.
                p.Click("recentFilesToolStripMenuItem");
                // Down goes to the text box and Enter to the combo box; b is open now and so left
                // out, which makes a the first entry.
                p.Key("toolStripTextBox2", Keys.Down);
                p.Key("comboBox2", Keys.Enter);
                p.Until(() => p.Tabs.TabCount == 2);
                Assert.Equal(a, p.Do(() => p.Tabs.SelectedTab.Name));
            }
        }

        [Fact]
        public void Recent_files_are_filtered_by_what_is_typed_and_leave_out_open_ones()
        {
            string a = files.Make("alpha.txt", "alpha");
            string b = files.Make("beta.txt", "beta");
            string c = files.Make("gamma.txt", "gamma");
            Pim.Clear();
            File.WriteAllText(Path.Combine(Pim.Store, "recent.list"), a + "|0\r\n" + b + "|0\r\n" + c + "|0");
            using (Pim p = new Pim(fresh: false))
            {
                p.Call("create_tab", c);
                p.Until(() => p.Tabs.TabCount == 1);
                ComboBox list = p.Get<ComboBox>("comboBox2");
                ToolStripTextBox recent = p.Get<ToolStripTextBox>("toolStripTextBox2");
                // "A.T" matches alpha.txt and beta.txt regardless of case; gamma.txt also matches
                // but is open in a tab, so it is left out.
                p.Do(() => { recent.Focus(); recent.Text = "A.T"; });
                Assert.Equal(new[] { b, a }, p.Do(() => list.Items.Cast<string>().ToArray()));
                p.Do(() => recent.Text = "alpha");
                Assert.Equal(new[] { a }, p.Do(() => list.Items.Cast<string>().ToArray()));
                // Enter on a full path in the box opens that file directly.
                p.Do(() => recent.Text = a);
                p.Key("toolStripTextBox2", Keys.Enter);
                p.Until(() => p.Tabs.TabCount == 2);
                Assert.Equal(a, p.Do(() => p.Tabs.SelectedTab.Name));
            }
        }
    }
}
