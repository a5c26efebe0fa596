using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace pimnote.Tests
{
    public class PrintTests
    {
        // The printer is CUPS's PDF printer, set up as the default by .ci/run: it writes ~/PDF/*.pdf.
        [Fact]
        public void Print_sends_the_tab_text_to_the_printer()
        {
            string pdfs = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "PDF");
            Directory.CreateDirectory(pdfs);
            DateTime start = DateTime.Now.AddSeconds(-1);
            using (Pim p = new Pim())
            {
                p.Click("newToolStripMenuItem");
                p.Do(() => p.Text.SelectedText = "printed by PimNote");
                Func<string> dialog = p.When(f => f.Text == "Print", f => { Pim.Press(f, "OK"); return f.Text; });
                p.Click("printToolStripMenuItem");
                dialog();
            }
            string pdf = null;
            for (int i = 0; i < 100 && pdf == null; i++)
            {
                System.Threading.Thread.Sleep(200);
                pdf = new DirectoryInfo(pdfs).GetFiles("*.pdf").Where(f => f.LastWriteTime >= start && f.Length > 0).Select(f => f.FullName).FirstOrDefault();
            }
            Assert.NotNull(pdf);
            System.Threading.Thread.Sleep(500);
            Process text = Process.Start(new ProcessStartInfo("pdftotext", "\"" + pdf + "\" -") { UseShellExecute = false, RedirectStandardOutput = true });
            Assert.Contains("printed by PimNote", text.StandardOutput.ReadToEnd());
        }
    }
}
