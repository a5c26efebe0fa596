/*
 * Prints a 150-line tab twice through the default printer and reads the resulting PDFs back as
 * text. It checks that every line arrives and that both prints break into the same number of
 * pages, more than one.
 */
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
        public void Print_sends_the_tab_text_to_the_printer_page_by_page()
        {
            string pdfs = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "PDF");
            Directory.CreateDirectory(pdfs);
            // One second back, so a PDF whose write time rounds down to the start still counts.
            DateTime start = DateTime.Now.AddSeconds(-1);
            string[] printed = new string[2];
            using (Pim p = new Pim())
            {
                p.Click("newToolStripMenuItem");
                p.Do(() => p.Text.SelectedText = string.Join("\n", Enumerable.Range(1, 150).Select(i => "line " + i)));
                // A second print in the same run pages the text as the first did.
                for (int n = 0; n < 2; n++)
                {
                    // The watcher must be set before the click, because the Print dialog is modal
                    // and the click does not return until the dialog closes.
                    Func<string> dialog = p.When(f => f.Text == "Print", f => { Pim.Press(f, "OK"); return f.Text; });
                    p.Click("printToolStripMenuItem");
                    dialog();
                    string pdf = null;
                    // Polls up to 100 times at 200 ms, about 20 s, for a non-empty PDF newer than
                    // start; on the second pass the first print's file is skipped.
                    for (int i = 0; i < 100 && pdf == null; i++)
                    {
                        System.Threading.Thread.Sleep(200);
                        pdf = new DirectoryInfo(pdfs).GetFiles("*.pdf").Where(f => f.LastWriteTime >= start && f.Length > 0 && f.FullName != printed[0]).Select(f => f.FullName).FirstOrDefault();
                    }
                    Assert.NotNull(pdf);
                    printed[n] = pdf;
                }
            }
            string[] text = printed.Select(pdf =>
            {
                // A short pause before each file is read, in case the printer is still writing it.
                System.Threading.Thread.Sleep(500);
                Process totext = Process.Start(new ProcessStartInfo("pdftotext", "\"" + pdf + "\" -") { UseShellExecute = false, RedirectStandardOutput = true });
                return totext.StandardOutput.ReadToEnd();
            }).ToArray();
            foreach (int i in Enumerable.Range(1, 150)) Assert.Contains("line " + i + "\n", text[1]);
            // pdftotext ends each page with a form feed, so counting form feeds counts pages.
            int pages = text[0].Count(c => c == '\f');
            Assert.True(pages > 1);
            Assert.Equal(pages, text[1].Count(c => c == '\f'));
        }
    }
}
