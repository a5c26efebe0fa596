using Xunit;

namespace pimnote.Tests
{
    public class NewTabTests
    {
        [Fact]
        public void File_New_opens_tab_new1()
        {
            using (Pim p = new Pim())
            {
                p.Click("newToolStripMenuItem");
                Assert.Equal(new[] { "new1" }, p.TabNames);
            }
        }
    }
}
