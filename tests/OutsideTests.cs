/*
 * Tests how an open tab reacts when another program rewrites its file. A clean tab reloads and
 * shows a notice, while an edited tab shows a panel that offers to replace or keep its text.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace pimnote.Tests
{
    public class OutsideTests
    {
        readonly Files files = new Files();

        /// <summary>
        /// Opens the file in a tab of a fresh window and returns only once writes made after it are
        /// taken as outside changes.
        /// </summary>
        static Pim watching(string f)
        {
            Pim p = new Pim();
            p.Call("create_tab", f);
            p.Until(() => p.Tabs.TabCount == 1);
            System.Threading.Thread.Sleep(2500); // the watcher starts 2 s after the file opens
            return p;
        }

        [Fact]
        public void A_clean_tab_reloads_a_file_written_from_outside_and_says_so()
        {
            string a = files.Make("a.txt", "before");
            using (Pim p = watching(a))
            {
                File.WriteAllText(a, "after");
                p.Until(() => p.Text.Text == "after");
                // button1 is the notice of the reload; clicking it hides it, and the title then
                // shows the path with no star.
                Assert.True(p.Do(() => p.Get<Button>("button1").Visible));
                p.Do(() => p.Get<Button>("button1").PerformClick());
                Assert.False(p.Do(() => p.Get<Button>("button1").Visible));
                Assert.Equal(a + " - PimNote", p.Do(() => p.Form.Text));
            }
        }

        [Fact]
        public void An_edited_tab_asks_before_it_takes_the_outside_change()
        {
            string a = files.Make("a.txt", "before");
            using (Pim p = watching(a))
            {
                // Typing into the tab makes it edited, so the outside write must ask before it
                // replaces anything.
                p.Do(() => p.Text.SelectedText = "mine ");
                File.WriteAllText(a, "theirs");
                p.Until(() => p.Get<Panel>("panel1").Visible);
                p.Do(() => p.Get<Button>("button3").PerformClick()); // Don't replace
                Assert.Equal("mine before", p.Text.Text);
                Assert.False(p.Do(() => p.Get<Panel>("panel1").Visible));

                // The second write comes over a second after the first, so the panel is raised
                // again for it.
                System.Threading.Thread.Sleep(1100);
                File.WriteAllText(a, "theirs again");
                p.Until(() => p.Get<Panel>("panel1").Visible);
                p.Do(() => p.Get<Button>("button2").PerformClick()); // Replace here
                Assert.Equal("theirs again", p.Text.Text);
                Assert.False(p.Do(() => p.Get<Panel>("panel1").Visible));
            }
        }
    }
}
