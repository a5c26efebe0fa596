/*
 * Checks that File > New names a tab one past the highest open new number. After new1 is closed,
 * new2 is left open, so the next tab is new3 rather than new1 again.
 */
using Xunit;

namespace pimnote.Tests
{
    public class NewTabTests
    {
        [Fact]
        public void File_New_numbers_tabs_one_past_the_highest_open_new()
        {
            using (Pim p = new Pim())
            {
                p.Click("newToolStripMenuItem");
                Assert.Equal(new[] { "new1" }, p.TabNames);
                p.Click("newToolStripMenuItem");
                p.Do(() => p.Tabs.SelectedIndex = 0);
                p.Click("closeTabToolStripMenuItem");
                p.Click("newToolStripMenuItem");
                Assert.Equal(new[] { "new2", "new3" }, p.TabNames);
            }
        }
    }
}
