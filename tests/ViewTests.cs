/*
 * Drives the View and Help menus. It covers stay on top with its Leave button, stepping through
 * tabs with wrap-around, read-only mode and moving the caret to the bottom and top. It also covers
 * the About box and the Alt shortcuts that open the menus under the Menu button.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace pimnote.Tests
{
    public class ViewTests
    {
        [Fact]
        public void View_menu_stays_on_top_steps_through_tabs_locks_and_moves_the_caret()
        {
            using (Pim p = new Pim())
            {
                p.Click("stayOnTopToolStripMenuItem");
                // Stay on top also shows statusStrip3, and its Leave button turns off both.
                Assert.True(p.Do(() => p.Form.TopMost && p.Get<StatusStrip>("statusStrip3").Visible));
                p.Click("toolStripDropDownButton3"); // Leave
                Assert.False(p.Do(() => p.Form.TopMost || p.Get<StatusStrip>("statusStrip3").Visible));
                p.Click("stayOnTopToolStripMenuItem"); // after Leave, one press stays on top again
                Assert.True(p.Do(() => p.Form.TopMost && p.Get<StatusStrip>("statusStrip3").Visible));

                // With new1, new2 and new3 open and new3 selected, Next wraps to new1 and Previous
                // wraps back to new3.
                for (int i = 0; i < 3; i++) p.Click("newToolStripMenuItem");
                Func<string> current = () => p.Do(() => p.Tabs.SelectedTab.Name);
                p.Click("nextTabToolStripMenuItem");
                Assert.Equal("new1", current());
                p.Click("previousTabToolStripMenuItem");
                Assert.Equal("new3", current());
                // From the middle tab, Last jumps to new3.
                p.Do(() => p.Tabs.SelectedIndex = 1);
                p.Click("lastTabToolStripMenuItem");
                Assert.Equal("new3", current());

                p.Click("readOnlyToolStripMenuItem");
                // Read-only also colours the text box with the system tooltip background.
                Assert.True(p.Do(() => p.Text.ReadOnly && p.Text.BackColor == SystemColors.Info));
                p.Click("readOnlyToolStripMenuItem");
                Assert.False(p.Do(() => p.Text.ReadOnly));

                p.Do(() => p.Text.Text = "a\nb\nc");
                p.Click("goToBottomToolStripMenuItem");
                // The bottom of "a\nb\nc" is after its five characters.
                Assert.Equal(5, p.Do(() => p.Text.SelectionStart));
                p.Click("goToTopToolStripMenuItem");
                Assert.Equal(0, p.Do(() => p.Text.SelectionStart));
            }
        }

        [Fact]
        public void About_shows_the_version_and_Alt_keys_open_the_menus()
        {
            using (Pim p = new Pim())
            {
                Func<string> box = p.Answer("OK");
                p.Click("aboutToolStripMenuItem");
                // The message box text starts with the version line.
                Assert.StartsWith("Version 1.2.0", box());

                var keys = new[] { Tuple.Create(Keys.F, "fileToolStripMenuItem"), Tuple.Create(Keys.E, "editToolStripMenuItem"), Tuple.Create(Keys.V, "viewToolStripMenuItem"), Tuple.Create(Keys.H, "helpToolStripMenuItem") };
                foreach (var k in keys)
                {
                    p.Do(() =>
                    {
                        // ProcessCmdKey is called directly with an empty Message and Alt plus the
                        // letter; each key must open both the Menu button's drop-down and the
                        // matching submenu.
                        Message m = new Message();
                        object[] args = { m, Keys.Alt | k.Item1 };
                        typeof(Form1).GetMethod("ProcessCmdKey", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(p.Form, args);
                    });
                    Assert.True(p.Do(() => p.Get<ToolStripDropDownButton>("toolStripDropDownButton1").DropDown.Visible && p.Get<ToolStripMenuItem>(k.Item2).DropDown.Visible));
                    // The drop-down is closed before the next key, so each check starts from
                    // closed menus.
                    p.Do(() => p.Get<ToolStripDropDownButton>("toolStripDropDownButton1").HideDropDown());
                }
            }
        }
    }
}
