/*
 * A tabbed plain-text editor window. Each tab's page Name holds the file's full path, or "newN"
 * for an unsaved document, and that string keys a set of per-tab dictionaries (change state, line
 * ending, encoding, save time, find state, read-only flag, outside-change alert) that add_var and
 * remove_var keep in step. Opening and saving run on background threads that check the file and
 * then return to the UI thread through Invoke, while a one-second timer shows a status strip if
 * the thread is still pending. On close every tab is written with a header line into an "unsaved"
 * folder, and Form1_Load rebuilds the tabs from it. FileSystemWatchers report outside edits, which
 * either reload unedited text or raise a conflict panel, and Find highlights every match in yellow
 * and then steps through them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Security.Principal;
using System.Threading;
using System.Resources;
using System.Runtime.InteropServices;

namespace pimnote
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Message that another process sends to hand this window a file path; WndProc opens the
        /// path it carries as a tab.
        /// </summary>
        private const int WM_COPYDATA = 0x004A;
        /// <summary>
        /// Replaces the current selection with a string, or inserts it at the caret if nothing is
        /// selected; date_time passes wParam 1 so the insertion can be undone.
        /// </summary>
        private const int EM_REPLACESEL = 0x00C2;
        private const int WM_USER = 0x0400;
        /// <summary>
        /// With wParam 1 the text box hides its selection highlight and with 0 shows it;
        /// hilite_text and press_find toggle it around their selection changes.
        /// </summary>
        private const int EM_HIDESELECTION = WM_USER + 63;

        /// <summary>
        /// Overload that passes lParam as a wide string. It carries EM_REPLACESEL text and the
        /// label strings given to the two tool strip text boxes in Form1_Load.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
        private static extern int SendMessage(IntPtr hWnd, int msg, int wParam, [MarshalAs(UnmanagedType.LPWStr)] string lParam);

        /// <summary>
        /// Integer overload, used for EM_HIDESELECTION, where both parameters are plain numbers.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, int wParam, int lParam);

        /// <summary>
        /// Asks the system to restore one mapped drive connection without UI; reconnect_drive
        /// returns its result, and file_exist treats 0 as success.
        /// </summary>
        [DllImport("mpr.dll", EntryPoint = "WNetRestoreSingleConnectionW", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern int WNetRestoreSingleConnection(IntPtr windowHandle, [MarshalAs(UnmanagedType.LPWStr)] string localDrive, [MarshalAs(UnmanagedType.Bool)] bool useUI);

        // my global variable
        // this is tab name for array variables instead of variable property "myfile"
        Dictionary<string, int> tab_change = new Dictionary<string, int>();
        /// <summary>
        /// Line ending to write for each tab. The text box always holds "\n", and write_file and
        /// FormClosing turn "\n" back into this value.
        /// </summary>
        Dictionary<string, string> tab_eol = new Dictionary<string, string>();
        /// <summary>
        /// Encoding detected when the file was read, used again to write it and to round-trip
        /// pasted clipboard text.
        /// </summary>
        Dictionary<string, Encoding> tab_encoding = new Dictionary<string, Encoding>();
        /// <summary>
        /// Last write time of the file as recorded at open, reload or save. DateTime.MinValue means
        /// unknown, which makes write_file skip its outside-change prompt.
        /// </summary>
        Dictionary<string, DateTime> tab_save = new Dictionary<string, DateTime>();
        /// <summary>
        /// One watcher per open file path; added by watcher_add once the delayed read-only check in
        /// read_file succeeds, disposed by watcher_remove.
        /// </summary>
        Dictionary<string, FileSystemWatcher> watch_file = new Dictionary<string, FileSystemWatcher>();
        /// <summary>
        /// Two strings per tab: [0] the highlighted search term and [1] the label text ("Found n",
        /// "Match i of n", "Not Found"); tab switches restore the find box from it.
        /// </summary>
        Dictionary<string, string[]> tab_find = new Dictionary<string, string[]>();
        /// <summary>
        /// Outside-change state per tab: -1 nothing pending, 0 the file changed while unedited and
        /// the tab wasn't shown (show_alert reloads it later), 1 both the file and the tab were
        /// edited, which shows the conflict panel.
        /// </summary>
        Dictionary<string, int> alert_overwrite = new Dictionary<string, int>();
        /// <summary>
        /// True when the file on disk has the read-only attribute; apply_readonly then disables the
        /// Read-Only menu item so the tab can't be made editable.
        /// </summary>
        Dictionary<string, bool> file_readonly = new Dictionary<string, bool>();

        /// <summary>
        /// Entries "path|caretPosition", oldest first, so the last entry is the most recent; saved
        /// to recent.list on close.
        /// </summary>
        List<string> recent_list = new List<string>();
        /// <summary>
        /// Search terms, oldest first; press_find moves a reused term to the end.
        /// </summary>
        List<string> find_list = new List<string>();

        /// <summary>
        /// Starting folder for the open and save dialogs, updated from the latest recent entry, tab
        /// switches, reads and saves.
        /// </summary>
        string last_directory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

        // The system ANSI code page. Mono's Encoding.Default is UTF-8 under a UTF-8 locale, where Windows-1252 stands in.
        static readonly Encoding ansi = Encoding.Default.CodePage == 65001 ? Encoding.GetEncoding(1252) : Encoding.Default;

        /// <summary>
        /// Window title captured in Form1_Load and reused in captions and in "path - title" window
        /// text.
        /// </summary>
        string app_name;
        /// <summary>
        /// AppData folder for the editor, ending in a backslash, so the names of data files and
        /// folders are appended directly.
        /// </summary>
        string file_path;
        string recent_file;
        string find_file;
        FontDialog font_doc;
        FontDialog font_menu;
        /// <summary>
        /// Time of this program's own last write; fileChanged ignores watcher events within one
        /// second of it.
        /// </summary>
        DateTime last_write;
        /// <summary>
        /// Shared by fileChanged and OnDeleted to drop a second event that arrives within one
        /// second of the previous one.
        /// </summary>
        DateTime last_trigger;

        // this is for files that are unable to open or write. to make the tabs easy to access, stop trying
        Dictionary<string, Thread> thread_opening = new Dictionary<string, Thread>();
        /// <summary>
        /// Save threads keyed by path. Presence means a save is pending, which blocks another save
        /// of the same file and feeds the "Waiting to write" strip.
        /// </summary>
        Dictionary<string, Thread> thread_writing = new Dictionary<string, Thread>();

        // This is to make some operation not triggered when is set from script. 
        bool ignore_readonly = false; // for readonly
        /// <summary>
        /// Set by font_Apply so that cancelling the font dialog afterwards restores the previous
        /// font on the current tab.
        /// </summary>
        bool font_applied = false; // for document font
        /// <summary>
        /// Same role for the menu font dialog and font_menu_Apply.
        /// </summary>
        bool font2_applied = false; // for menu font
        /// <summary>
        /// One-shot flag: the next TextChanged of the recent box clears it and skips filtering
        /// unless the box became empty.
        /// </summary>
        bool ignore_recent = false;
        string recent_txt = string.Empty;
        int recent_pos = 0;

        /// <summary>
        /// Tabs in order of last visit, most recent last; Last Tab and close_tab pick the previous
        /// tab from it.
        /// </summary>
        List<TabPage> switch_tabs = new List<TabPage>();
        /// <summary>
        /// Per-file five-second timer, enabled by watcher_Error, that runs restore_watcher until
        /// the watcher is working again.
        /// </summary>
        Dictionary<string, System.Timers.Timer> file_timer = new Dictionary<string, System.Timers.Timer>();

        /// <summary>
        /// Tabs other than the shown one that have an unresolved conflict; button4 jumps to the
        /// first one.
        /// </summary>
        List<TabPage> conflict_list = new List<TabPage>(); // whenever tab is closed, then tabPage does not exist anymore, but this is recorded
        
        /// <summary>
        /// One-shot flag for the find box's TextChanged, set wherever code changes that text so the
        /// change isn't handled as typing.
        /// </summary>
        bool ignore_find = false;
        /// <summary>
        /// One-shot flag: the next tab_TextChanged consumes it instead of marking the tab edited.
        /// It is set before font, highlight and reload changes.
        /// </summary>
        bool ignore_hilite = false;
        /// <summary>
        /// Start of the last match that press_find selected, or -1. When the caret is still there,
        /// the next forward search starts after that match.
        /// </summary>
        int caret_position = -1;
        int print_line = 0; // the first line of the next printed page
        string[] print_lines; // the printed text's lines, split at its first page
        /// <summary>
        /// Start indices of all matches from the last hilite_text on each tab; press_find turns a
        /// match index into "Match i of n".
        /// </summary>
        Dictionary<string, List<int>> found_list = new Dictionary<string, List<int>>();

        public Form1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The base handler runs first; only WM_COPYDATA with a zero WParam and a non-null LParam
        /// is taken as a path from another instance.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == WM_COPYDATA)
            {
                // IF the MSG is from my application that launched the primary instance
                if (m.WParam == IntPtr.Zero && m.LParam != IntPtr.Zero)
                {
                    // Convert lngParam back into a COPYDATASTRUCT
                    COPYDATASTRUCT oCDS = (COPYDATASTRUCT)System.Runtime.InteropServices.Marshal.PtrToStructure(
                   m.LParam, typeof(COPYDATASTRUCT));

                    // my own app's msg
                    string myfile = oCDS.lpData;
                    // An empty string opens nothing; any other path goes through create_tab, which
                    // drops paths already loading or open.
                    if (myfile == string.Empty) return;
                    create_tab(myfile);
                }
            }
        }

        /// <summary>
        /// Managed copy of the structure that WM_COPYDATA points to; PtrToStructure fills the
        /// fields in declaration order, so their order must match what the sender wrote.
        /// </summary>
        public struct COPYDATASTRUCT
        {
            public IntPtr dwData;           // Value to Pass, we dont really need it, so dont set it
            public int cbData;              // Length of Value, as i dont use dwdata me length is 0
            public string lpData;              // The data we wanna pass
        }

        /// <summary>
        /// Startup order matters: window bounds, the data folder and list files, handler wiring,
        /// restoring tabs from backups, reselecting the last tab, fonts and combo sizes, then the
        /// command-line file. Most event handlers are wired here, not in the designer code.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            // restore last window size and position
            WindowState = Properties.Settings.Default.WindowState;
            // A window saved as minimized would open out of sight, so it comes back as Normal.
            if (WindowState == FormWindowState.Minimized) WindowState = FormWindowState.Normal;
            Location = Properties.Settings.Default.Location;
            Size = Properties.Settings.Default.Size;

            this.Resize += new System.EventHandler(this.Form1_Resize);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);

            // No tab exists yet, so most commands start disabled; add_tab re-enables them when the
            // first tab appears.
            disable_menu();
            toolStripDropDownButton4.Click += new System.EventHandler(this.toolStripDropDownButton4_Click);
            toolStripDropDownButton5.Click += new System.EventHandler(this.toolStripDropDownButton5_Click);
            app_name = this.Text;
            file_path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\PimNote\";
            string unsaved = file_path + "unsaved";
            // CreateDirectory does nothing if the folder exists. If it still isn't there, loading
            // stops before any handler is wired.
            Directory.CreateDirectory(unsaved);
            if (!Directory.Exists(unsaved))
            {
                MessageBox.Show(this, unsaved + " not found", app_name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            recent_file = file_path + "recent.list";
            find_file = file_path + "find.list";
            // Empty list files are created so the reads below and the writes in FormClosing always
            // find them.
            if (!File.Exists(recent_file))
            {
                FileStream fs = File.Create(recent_file);
                fs.Close();
            }
            if (!File.Exists(find_file))
            {
                FileStream fs = File.Create(find_file);
                fs.Close();
            }

            string[] recent_log = new string[] {};
            // A read failure leaves the empty array, so startup goes on with no history.
            try
            {
                recent_log = File.ReadAllLines(recent_file);
            }
            catch (Exception)
            {
            }
            
            string[] find_log = new string[] { };
            try {
                find_log = File.ReadAllLines(find_file);
            }
            catch
            {
            }
            
            // The last entry is the most recent file. For "C:\notes\a.txt|42" the split drops the
            // caret position and last_directory becomes "C:\notes".
            recent_list = recent_log.ToList();
            if (recent_list.Count > 0) {
                string last_last_direc = recent_list[recent_list.Count - 1];
                string[] array1 = last_last_direc.Split('|');
                FileInfo last_last_f = new FileInfo(array1[0]);
                last_directory = last_last_f.DirectoryName;
            }
            else this.ActiveControl = null;
            // Clicking the recent box with the left button shows the list; typing filters it;
            // choosing an entry opens the file.
            toolStripTextBox2.TextBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.toolStripTextBox2_MouseDown);
            toolStripTextBox2.TextChanged += new System.EventHandler(this.toolStripTextBox2_TextChanged);
            comboBox2.SelectionChangeCommitted += new System.EventHandler(this.comboBox2_SelectionChangeCommitted);
            // Enter on the highlighted entry commits it as on Windows: Mono's ComboBox only closes the list.
            comboBox2.KeyDown += (s, ev) => { if (ev.KeyCode == Keys.Enter && comboBox2.SelectedIndex > -1) comboBox2_SelectionChangeCommitted(s, ev); };
            // Closing the list returns focus to the recent text box.
            comboBox2.DropDownClosed += new System.EventHandler(this.comboBox2_DropDownClosed);
            toolStripTextBox2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.toolStripTextBox2_KeyDown);

            // The drop-down list is tall enough for 15 entries before it scrolls.
            comboBox2.DropDownHeight = 15 * comboBox2.ItemHeight;

            // context menu on right click
            toolStripTextBox2.TextBox.ContextMenuStrip = contextMenuStrip2;
            toolStripTextBox2.TextBox.ContextMenu = null; // Mono's TextBox shows a menu of its own before the strip
            SendMessage(toolStripTextBox2.TextBox.Handle, 0x1501, 0, "Recent Files");

            // for find
            tabControl1.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.tabControl1_DrawItem);
            tabControl1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tabControl1_MouseDown);
            tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);

            // find_list stays oldest first for saving, while the reversed copy fills comboBox1
            // newest first.
            find_list = find_log.ToList();
            Array.Reverse(find_log);

            // comboBox1 sits behind the find text box (toolStrip1 was added to Controls earlier,
            // so it is drawn above), and only its drop-down is seen, as a suggestion list for that
            // box.
            comboBox1.Width = toolStripTextBox1.Width;
            comboBox1.Items.AddRange(find_log);
            toolStripTextBox1.TextBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.toolStripTextBox1_MouseDown);
            toolStripTextBox1.TextChanged += new System.EventHandler(this.toolStripTextBox1_TextChanged);
            comboBox1.SelectionChangeCommitted += new System.EventHandler(this.comboBox1_SelectionChangeCommitted);
            toolStripTextBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.toolStripTextBox1_KeyDown);
            comboBox1.DropDownHeight = 15 * comboBox1.ItemHeight;
            comboBox1.DropDownClosed += new System.EventHandler(this.comboBox1_DropDownClosed);
            // Entering a non-empty find box selects its text, so typing replaces the old term.
            toolStripTextBox1.Enter += new System.EventHandler(this.toolStripTextBox1_Enter);

            // context menu on textbox
            toolStripTextBox1.TextBox.ContextMenuStrip = contextMenuStrip2;
            toolStripTextBox1.TextBox.ContextMenu = null; // as for the recent box
            // buttons and hide
            toolStripButton2.Click += new System.EventHandler(this.toolStripButton2_Click);
            toolStripButton3.Click += new System.EventHandler(this.toolStripButton3_Click);
            toolStripButton5.Click += new System.EventHandler(this.toolStripButton5_Click);
            toolStripButton6.Click += new System.EventHandler(this.toolStripButton6_Click);
            SendMessage(toolStripTextBox1.TextBox.Handle, 0x1501, 0, "Find");

            // Each backup file in "unsaved" becomes a tab again. FormClosing writes them in tab
            // order, so sorting by write time restores that order.
            DirectoryInfo di = new DirectoryInfo(file_path + "unsaved");
            FileSystemInfo[] fsi = di.GetFileSystemInfos();
            var sorted_fsi = from f in fsi orderby f.LastWriteTime select f;
            foreach (var file2 in sorted_fsi)
            {
                string oldfile = file_path + "unsaved/" + file2.Name;

                string first_line = string.Empty;
                using (StreamReader sr = new StreamReader(oldfile))
                {
                    first_line = sr.ReadLine();
                }

                // The first line is "path|caret|change|saved|". For "new1|5|1|T|" Split gives five
                // parts, the last one empty; fewer parts means the header is malformed.
                string[] ilog = first_line.Split('|');
                if (ilog.Count() < 5) // need at least 4 bars in [newfile|selection|change|saved|]
                {
                    string msg = "Cannot open " + oldfile + ". Incorrect format. Delete it manually.";
                    // The warning runs on its own thread so the remaining backups still load.
                    Thread t2 = new Thread(() => MessageBox.Show(msg, app_name, MessageBoxButtons.OK, MessageBoxIcon.Warning));
                    t2.Start();
                }
                else
                {
                    string newfile = ilog[0];
                    int myselection = Convert.ToInt32(ilog[1]);
                    int change = Convert.ToInt32(ilog[2]);
                    // The stamp uses the same 21-digit pattern that FormClosing writes, so
                    // ParseExact reads it back exactly.
                    DateTime saved = DateTime.ParseExact(ilog[3], "yyyyMMddHHmmssfffffff", null);
                    add_tab(newfile);
                    // The backup's bytes are read, but encoding, line ending and recent-list data
                    // are stored under the real path newfile.
                    read_file(oldfile, newfile);
                    RichTextBox tb2 = (RichTextBox)this.tabControl1.SelectedTab.Controls[0];
                    
                    // Header length in characters: the four fields, four bars and the "\n". For
                    // "new1|5|1|" and a 21-digit stamp, that is 9 + 21 + 1 + 1 = 32 characters
                    // removed from the front.
                    int header_size = newfile.Length + 1 + ilog[1].Length + 1 + ilog[2].Length + 1 + ilog[3].Length + 1 + 1; // newfile|selection|change|saved|\n
                    tb2.Text = tb2.Text.Remove(0, header_size);
                    tb2.SelectionStart = myselection;

                    // Loading and stripping the header both raise TextChanged, which leaves the
                    // tab marked as edited; an unedited tab is reset here, with its undo history
                    // cleared.
                    if (change == 0)
                    {
                        tab_change[newfile] = 0;
                        tb2.ClearUndo();
                        this.Text = newfile + " - " + app_name;
                    }
                    // The saved time from the backup, not the file's current time, so an outside
                    // edit made since is still noticed.
                    tab_save[newfile] = saved;
                    // An untitled document exists only as its backup, so the file is kept; Save As
                    // or closing an empty tab deletes it.
                    if (newfile.StartsWith("new"))
                    {
                        // no need to delete this
                        continue;
                    }
                    // For a real file the backup has been loaded into the tab and is no longer
                    // needed.
                    File.Delete(oldfile);
                    
                    // Reload the file if it was changed from outside while the content was unedited
                    TabPage tab = tabControl1.SelectedTab;
                    // Off the UI thread, because the file may sit on a slow or disconnected drive.
                    // If the tab was unedited and the file's time differs from the saved one, the
                    // tab reloads from disk.
                    System.Threading.Thread t3 = new Thread(() =>
                    {
                        try
                        {
                            DateTime lastwrite = File.GetLastWriteTime(newfile);
                            if (change == 0 && saved != lastwrite) this.Invoke((MethodInvoker)delegate () { replace_content(tab); });
                        }
                        catch
                        {
                        }
                    });
                    t3.IsBackground = true; // background means no need to close thread
                    t3.Start();
                }
            }

            // FormClosing writes this file only when two or more tabs were open; the tab with that
            // path is selected and the file removed.
            string lp = file_path + "lasttab";
            if (File.Exists(lp)) {
                string myfile = File.ReadAllText(lp, Encoding.UTF8);
                foreach (TabPage t in tabControl1.TabPages) {
                    if (t.Name != myfile) continue;
                    tabControl1.SelectedTab = t;
                    break;
                }
                File.Delete(lp);
            }

            // menu item
            newToolStripMenuItem.Click += new System.EventHandler(this.newtoolStripMenuItem_Click);
            openToolStripMenuItem.Click += new System.EventHandler(this.opentoolStripMenuItem_Click);
            saveToolStripMenuItem.Click += new System.EventHandler(this.savetoolStripMenuItem_Click);
            saveAsToolStripMenuItem.Click += new System.EventHandler(this.saveAsToolStripMenuItem_Click);
            recentFilesToolStripMenuItem.Click += new System.EventHandler(this.recentFilesToolStripMenuItem_Click);
            closeTabToolStripMenuItem.Click += new System.EventHandler(this.closeTabToolStripMenuItem_Click);

            printToolStripMenuItem.Click += new System.EventHandler(this.printToolStripMenuItem_Click);

            undoToolStripMenuItem.Click += new System.EventHandler(this.undoToolStripMenuItem_Click);
            redoToolStripMenuItem.Click += new System.EventHandler(this.redoToolStripMenuItem_Click);
            findToolStripMenuItem.Click += new System.EventHandler(this.findToolStripMenuItem_Click);

            cutToolStripMenuItem.Click += new System.EventHandler(this.cutToolStripMenuItem_Click);
            copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            pasteToolStripMenuItem.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
            selectAllToolStripMenuItem.Click += new System.EventHandler(this.selectAllToolStripMenuItem_Click);

            exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);

            uPPERCASEToolStripMenuItem.Click += new System.EventHandler(this.uPPERCASEToolStripMenuItem_Click);
            lowercaseToolStripMenuItem.Click += new System.EventHandler(this.lowercaseToolStripMenuItem_Click);

            dateToolStripMenuItem.Click += new System.EventHandler(this.dateToolStripMenuItem_Click);
            timeToolStripMenuItem.Click += new System.EventHandler(this.timeToolStripMenuItem_Click);

            fontDocumentToolStripMenuItem.Click += new System.EventHandler(this.fontDocumentToolStripMenuItem_Click);
            fontMenuToolStripMenuItem.Click += new System.EventHandler(this.fontMenuToolStripMenuItem_Click);

            aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);

            stayOnTopToolStripMenuItem.CheckedChanged += new System.EventHandler(this.stayOnTopToolStripMenuItem_CheckedChanged); // use CheckedChanged not Click
            goToCaretToolStripMenuItem.Click += new System.EventHandler(this.goToCaretToolStripMenuItem_Click);
            readOnlyToolStripMenuItem.CheckedChanged += new System.EventHandler(this.readOnlyToolStripMenuItem_CheckedChanged);
            nextTabToolStripMenuItem.Click += new System.EventHandler(this.nextTabToolStripMenuItem_Click);
            previousTabToolStripMenuItem.Click += new System.EventHandler(this.previousTabToolStripMenuItem_Click);
            lastTabToolStripMenuItem.Click += new System.EventHandler(this.lastTabToolStripMenuItem_Click);
            goToTopToolStripMenuItem.Click += new System.EventHandler(this.goToTopToolStripMenuItem_Click);
            goToBottomToolStripMenuItem.Click += new System.EventHandler(this.goToBottomToolStripMenuItem_Click);

            // To edit menu item everytime dropdown is opened
            toolStripDropDownButton1.DropDownOpened += new System.EventHandler(this.toolStripDropDownButton1_DropDownOpened);
            toolStripDropDownButton1.DropDownClosed += new System.EventHandler(this.toolStripDropDownButton1_DropDownClosed);

            // context menu
            contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);

            cutToolStripMenuItem1.Click += new System.EventHandler(this.cutToolStripMenuItem1_Click);
            copyToolStripMenuItem1.Click += new System.EventHandler(this.copyToolStripMenuItem1_Click);
            pasteToolStripMenuItem1.Click += new System.EventHandler(this.pasteToolStripMenuItem1_Click);
            selectAllToolStripMenuItem1.Click += new System.EventHandler(this.selectAllToolStripMenuItem1_Click);
            countCharactersToolStripMenuItem1.Click += new System.EventHandler(this.countCharactersToolStripMenuItem1_Click);

            contextMenuStrip2.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip2_Opening);

            undoToolStripMenuItem2.Click += new System.EventHandler(this.undoToolStripMenuItem2_Click);
            cutToolStripMenuItem2.Click += new System.EventHandler(this.cutToolStripMenuItem2_Click);
            copyToolStripMenuItem2.Click += new System.EventHandler(this.copyToolStripMenuItem2_Click);
            pasteToolStripMenuItem2.Click += new System.EventHandler(this.pasteToolStripMenuItem2_Click);
            selectAllToolStripMenuItem2.Click += new System.EventHandler(this.selectAllToolStripMenuItem2_Click);

            button1.Click += new System.EventHandler(this.button1_Click);
            button4.Click += new System.EventHandler(this.button4_Click);
            toolTip1.SetToolTip(button1, "Click to close");
            toolTip1.SetToolTip(button4, "Click to go to the tab");

            button2.Click += new System.EventHandler(this.button2_Click);
            button3.Click += new System.EventHandler(this.button3_Click);

            toolStripDropDownButton2.Click += new System.EventHandler(this.toolStripDropDownButton2_Click);
            toolStripDropDownButton3.Click += new System.EventHandler(this.toolStripDropDownButton3_Click);

            // font change on menu item and comboboxes
            Font fm = Properties.Settings.Default.FontMenu;
            // Width in the menu font of the widest recent entry, measured with its "|caret"
            // suffix. It starts at 1 so an empty list keeps the default width.
            int maxRecent = 1;
            foreach (string v in recent_list) {
                string t = v;
                int tsize = TextRenderer.MeasureText(t, fm).Width;
                if (tsize > maxRecent) maxRecent = tsize;
            }
            // Windows never makes the list narrower than its box; Mono would, so only a wider list is set.
            if (maxRecent > comboBox2.Width) comboBox2.DropDownWidth = maxRecent;

            int maxFind = 1;
            foreach (string v in find_list)
            {
                string t = v;
                int tsize = TextRenderer.MeasureText(t, fm).Width;
                if (tsize > maxFind) maxFind = tsize;
            }
            // Twenty pixels are added to the widest search term before it is compared with the
            // combo width.
            if (maxFind + 20 > comboBox1.Width) comboBox1.DropDownWidth = maxFind + 20;

            // The saved menu font goes to every top-level control; the tool strip text boxes are
            // set separately.
            foreach (Control c in Controls)
            {
                c.Font = fm;
            }
            toolStripTextBox1.Font = fm;
            toolStripTextBox2.Font = fm;

            // Positions the hidden combos under their text boxes now that fonts and button
            // visibility are final.
            resize_recent();
            

            // Argument 1 is a file to open, argument 2 an optional "normal" or "maximized" window
            // state.
            string[] arguments = Environment.GetCommandLineArgs();
            int alen = arguments.Length;
            if (alen > 1) {
                string myfile = arguments[1];
                // Opened once the window shows: a tab made while Mono maps the window is never painted.
                this.Shown += (s, ev) => create_tab(myfile);
            }
            if (alen > 2)
            {
                if (arguments[2] == "normal") WindowState = FormWindowState.Normal;
                else if (arguments[2] == "maximized") WindowState = FormWindowState.Maximized;
            }
        }

        private void newtoolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Null asks add_tab for a new untitled "newN" document.
            add_tab(null);
        }

        private void opentoolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            
            // The dialog starts in the folder of the most recently used file.
            openFileDialog1.InitialDirectory = last_directory;

            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                String myfile = openFileDialog1.FileName;
                create_tab(myfile);
            }
        }

        /// <summary>
        /// Runs on background threads. Untitled names always pass. A missing path gets one
        /// reconnect attempt for a mapped network drive, then a warning on the UI thread, and false
        /// is returned.
        /// </summary>
        private bool file_exist(string myfile)
        {
            if (myfile.StartsWith("new")) return true;

            DateTime tStart = DateTime.Now;

            if (File.Exists(myfile)) return true;
            int recon = reconnect_drive(myfile);
            if (recon == 0 && File.Exists(myfile)) return true;

            remove_opening(myfile);
            string message = myfile + " doesn't exist.";

            TimeSpan timeDiff = DateTime.Now - tStart;
            // When the failure came within a second and the path is in the recent combo, the user
            // may drop it from history; a slower failure, such as a long network timeout, only
            // shows a warning.
            if (comboBox2.Items.Contains(myfile) && timeDiff.TotalMilliseconds < 1000) // < 1s 
            {
                MethodInvoker mi = () =>
                {
                    DialogResult result = MessageBox.Show(this, message + " Delete from Recent List?", app_name, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                    if (result == DialogResult.OK)
                    {
                        comboBox2.Items.Remove(myfile);
                        // To remove again if myfile still exists in recent_list
                        int remIndex = recent_list.FindIndex(x => x.StartsWith(myfile + "|"));
                        if (remIndex > -1) recent_list.RemoveAt(remIndex);
                    }
                };
                // The message box must run on the UI thread, because the caller is a worker
                // thread.
                this.Invoke(mi);
            }
            else
            {
                MethodInvoker mi = () =>
                {
                    MessageBox.Show(this, message, app_name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                };
                this.Invoke(mi);
            }
            return false;
        }

        /// <summary>
        /// One loader thread per path; its entry in thread_opening blocks duplicates until
        /// remove_opening drops it, whether loading succeeded or not.
        /// </summary>
        private void create_tab(string myfile)
        {
            if (thread_opening.ContainsKey(myfile)) return;

            Thread t = new Thread(() =>
            {
                // Checked in this order: the file exists, it can be opened for reading, and no tab
                // has it yet. Only then is the tab built, on the UI thread.
                if (file_exist(myfile) && check_readable(myfile) && !tab_exist(myfile))
                {
                    this.Invoke((MethodInvoker)delegate ()
                    {
                        add_tab(myfile);
                        read_file(myfile, "");
                    });
                    // Records the disk time after the tab is loaded, as the base for
                    // outside-change checks in write_file and fileChanged.
                    if (!myfile.StartsWith("new")) tab_save[myfile] = File.GetLastWriteTime(myfile);
                }
                remove_opening(myfile);
            });
            t.IsBackground = true;
            thread_opening.Add(myfile, t);
            t.Start();

            // One-shot timer: if the loader still runs after one second, delay_opening shows the
            // "Opening file" strip.
            System.Timers.Timer timer = new System.Timers.Timer();
            timer.Elapsed += (sender, e) => delay_opening(sender, e, myfile);
            timer.Interval = 1000; // in ms  = 1s
            timer.AutoReset = false;
            timer.Enabled = true;
        }

        /// <summary>
        /// Tries a shared read open. On failure it drops the path from thread_opening, shows the
        /// exception text on the UI thread and returns false. Untitled names pass without a check.
        /// </summary>
        private bool check_readable(string myfile)
        {
            if (myfile.StartsWith("new")) return true;

            try
            {
                using (FileStream fs = new FileStream(myfile, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    if (fs.CanRead) return true;
                }
            }
            catch (Exception ex)
            {
                MethodInvoker mi = () =>
                {
                    MessageBox.Show(this, ex.Message, app_name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                };
                remove_opening(myfile);
                this.Invoke(mi);
            }
            return false;
        }

        /// <summary>
        /// Removes the path and hides the strip when nothing is left loading; otherwise the strip
        /// lists the remaining paths.
        /// </summary>
        private void remove_opening(string myfile)
        {
            // Loader threads call this too; the list changes on the UI thread, which reads it.
            this.Invoke((MethodInvoker)delegate ()
            {
                thread_opening.Remove(myfile);
                if (thread_opening.Count == 0) statusStrip2.Visible = false;
                else
                {
                    toolStripStatusLabel3.Text = "Opening file " + string.Join(" ", thread_opening.Keys.ToArray());
                    toolStripStatusLabel3.ToolTipText = toolStripStatusLabel3.Text;
                }
            });
        }

        /// <summary>
        /// Runs on a timer thread and only acts if the path is still loading after a second.
        /// </summary>
        private void delay_opening(object source, System.Timers.ElapsedEventArgs e, string myfile)
        {
            if (thread_opening.ContainsKey(myfile)) this.Invoke((MethodInvoker)delegate ()
            {
                toolStripStatusLabel3.Text = "Opening file " + string.Join(" ", thread_opening.Keys.ToArray());
                toolStripStatusLabel3.ToolTipText = toolStripStatusLabel3.Text;
                statusStrip2.Visible = true;
            });
        }

        /// <summary>
        /// Abort aborts every pending loader thread and forgets them; FormClosing also calls it.
        /// </summary>
        private void toolStripDropDownButton4_Click(object sender, EventArgs e)
        {
            foreach (Thread t in thread_opening.Values) t.Abort();
            thread_opening.Clear();
            statusStrip2.Visible = false;
        }

        /// <summary>
        /// Compares with page Names, which hold full paths or "newN", using exact, case-sensitive
        /// string equality.
        /// </summary>
        private bool tab_exist(string myfile)
        {
            foreach (TabPage t in tabControl1.TabPages)
            {
                if (myfile.Equals(t.Name))
                {
                    return true;
                }
            }
            return false;
        }

        private void savetoolStripMenuItem_Click(object sender, EventArgs e)
        {
            // 0 saves in place; 1 asks for a new path (menu_save forces 1 for untitled documents).
            menu_save(0);
        }

        private void saveAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            menu_save(1);
        }

        private void recentFilesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Rebuilds the list for the current filter before showing it, and leaves focus in the
            // box for typing.
            filter_recent();
            drop_recent();
            toolStripTextBox2.Focus();
        }

        private void closeTabToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // -1 means the selected tab.
            close_tab(-1);
        }

        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (tabControl1.SelectedTab == null) return;

            // Adding document name
            printDocument1.PrintPage -= new System.Drawing.Printing.PrintPageEventHandler(printDocument1_PrintPage); // once, however often Print is chosen
            // Removing first keeps exactly one PrintPage subscription however often Print is
            // chosen, so pages aren't drawn twice.
            printDocument1.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(printDocument1_PrintPage);
            printDialog1.Document = printDocument1;
            printDocument1.DocumentName = tabControl1.SelectedTab.Text + " - " + app_name;
            // Reset so that the first PrintPage call splits the current text again.
            print_line = 0;
            if (printDialog1.ShowDialog() == DialogResult.OK) printDocument1.Print();
        }

        /// <summary>
        /// Called once per page. With a margin height of 900 and a line height of 18, a page takes
        /// 50 lines, so 120 lines print as pages of 50, 50 and 20, and HasMorePages turns false
        /// after the third.
        /// </summary>
        private void printDocument1_PrintPage(Object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            Font font = Properties.Settings.Default.FontText;
            RichTextBox tb = (RichTextBox)this.tabControl1.SelectedTab.Controls[0];
            // A page takes the lines that fit its margin height, and the rest go on the next pages.
            // Mono draws a page in points, and the font at its screen size.
            float line = Type.GetType("Mono.Runtime") == null ? font.GetHeight(e.Graphics) : font.GetHeight() * 100 / 72;
            // The text is split only on the first page; later pages continue from print_line in
            // the same array.
            if (print_line == 0) print_lines = tb.Text.Split('\n');
            // At least one line per page, so printing always moves forward even when a line is
            // taller than the margin; the last page takes only the lines left.
            int count = Math.Min(Math.Max(1, (int)(e.MarginBounds.Height / line)), print_lines.Length - print_line);
            e.Graphics.DrawString(string.Join("\n", print_lines, print_line, count), font, Brushes.Black, 10, 10);
            print_line += count;
            e.HasMorePages = print_line < print_lines.Length;
        }

        /// <summary>
        /// Undo goes to whichever box has focus: the find box, the recent box, or the tab's text.
        /// </summary>
        private void undoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (toolStripTextBox1.Focused) toolStripTextBox1.Undo();
            else if (toolStripTextBox2.Focused) toolStripTextBox2.Undo();
            else
            {
                if (tabControl1.SelectedTab == null) return;
                string myfile = tabControl1.SelectedTab.Name;
                RichTextBox tb = (RichTextBox)this.tabControl1.SelectedTab.Controls[0];
                if (tb.Focused)
                {
                    tb.Undo();
                    tb.Invalidate(); // Mono's RichTextBox changes its text on Undo without repainting
                    // Once nothing is left to undo, the tab counts as unedited again and the title
                    // loses its "*".
                    if (!tb.CanUndo)
                    {
                        tab_change[myfile] = 0;
                        this.Text = myfile + " - " + app_name;
                    }
                }
            }
        }

        private void redoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (toolStripTextBox1.Focused) toolStripTextBox1.Undo();
            else if (toolStripTextBox2.Focused) toolStripTextBox2.Undo();
            else
            {
                if (tabControl1.SelectedTab == null) return;
                RichTextBox tb = (RichTextBox)this.tabControl1.SelectedTab.Controls[0];
                if (tb.Focused)
                {
                    // Redo leaves tab_change as it is.
                    tb.Redo();
                    tb.Invalidate(); // as after Undo
                }
            }
        }

        private void findToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // comboBox1 is enabled only while a tab exists, so Find does nothing with no tabs.
            if (!comboBox1.Enabled) return;
            if (!toolStripTextBox1.Focused) toolStripTextBox1.Focus();
            // With a term already typed nothing more happens; an empty box shows the search
            // history.
            if (toolStripTextBox1.Text != string.Empty) return;

            filter_find();
            drop_find();
        }

        private void cutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Both helpers check focus, so only the focused box is cut.
            toolstrip_cut();
            tb_cut();
        }

        private void tb_cut()
        {
            if (tabControl1.SelectedTab == null) return;
            RichTextBox tb = (RichTextBox)this.tabControl1.SelectedTab.Controls[0];
            if (tb.Focused) tb.Cut();
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            toolstrip_copy();
            tb_copy();
        }

        private void tb_copy()
        {
            if (tabControl1.SelectedTab == null) return;
            RichTextBox tb = (RichTextBox)this.tabControl1.SelectedTab.Controls[0];
            if (tb.Focused) tb.Copy();
        }

        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {           
            toolstrip_paste();
            tb_paste();
        }

        private void tb_paste()
        {
            if (tabControl1.SelectedTab == null) return;
            RichTextBox tb = (RichTextBox)this.tabControl1.SelectedTab.Controls[0];
            if (tb.Focused)
            {
                // The clipboard is re-encoded through the tab's encoding before the paste, so the
                // tab gets only text that the encoding can save.
                convert_clipboard();
                tb.Paste();
                // Marks the tab edited and updates the title.
                detect_change(tabControl1.SelectedTab.Name);
            }
        }

        private void selectAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            toolstrip_selectall();
            tb_selectall();
        }

        private void uPPERCASEToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (tabControl1.SelectedTab == null) return;
            RichTextBox tb = (RichTextBox)this.tabControl1.SelectedTab.Controls[0];
            // ToUpper uses the current culture; with no selection an empty string replaces the
            // empty selection.
            tb.SelectedText = tb.SelectedText.ToUpper();
        }

        private void lowercaseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (tabControl1.SelectedTab == null) return;
            RichTextBox tb = (RichTextBox)this.tabControl1.SelectedTab.Controls[0];
            tb.SelectedText = tb.SelectedText.ToLower();
        }

        private void dateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            date_time("date");
        }
        private void timeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            date_time("time");
        }

        /// <summary>
        /// The date is the first space-separated part of DateTime.Now's default string, so its
        /// format follows the current culture; the time is always 24-hour HH:mm.
        /// </summary>
        private void date_time(string format)
        {
            if (tabControl1.SelectedTab == null) return;

            DateTime now = DateTime.Now;
            string[] array1 = now.ToString().Split(' ');
            string txt = string.Empty;

            if (format == "date")
                txt = array1[0];
            else if (format == "time")
                txt = now.ToString("HH:mm");

            RichTextBox tb = (RichTextBox)this.tabControl1.SelectedTab.Controls[0];
            // EM_REPLACESEL with wParam 1 inserts at the caret and keeps the insertion undoable.
            SendMessage(tb.Handle, EM_REPLACESEL, 1, txt);
        }

        private void stayOnTopToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            // The "Staying on Top" strip is shown while the window stays above others, and its
            // Leave button clears the mode.
            if (stayOnTopToolStripMenuItem.Checked)
            {
                TopMost = true; // stay on top
                statusStrip3.Visible = true;
                resize_recent();
            }
            else
            {
                TopMost = false;
                statusStrip3.Visible = false;
                resize_recent();
            }
        }

        private void toolStripDropDownButton3_Click(object sender, EventArgs e)
        {
            // Unchecking also raises CheckedChanged, which repeats the same changes.
            stayOnTopToolStripMenuItem.Checked = false; // Leave also unchecks the View menu item
            TopMost = false;
            statusStrip3.Visible = false;
            resize_recent();
        }

        private void goToCaretToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (tabControl1.SelectedTab == null) return;
            RichTextBox tb = (RichTextBox)this.tabControl1.SelectedTab.Controls[0];
            tb.Focus();
            // Focus comes first so the caret is active when the box scrolls to it.
            tb.ScrollToCaret();
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            String message = "Version 1.2.0\r\nby notes-author.example\r\nFree for personal use.";
            MessageBox.Show(message, "About " + app_name, MessageBoxButtons.OK);
        }

        // for file
        private bool menu_save(int saveas)
        {
            // Returns false when there is no tab, the dialog is cancelled or writing fails;
            // close_tab depends on this. A plain save only starts a background write and returns
            // true at once.
            if (tabControl1.SelectedTab == null) return false;

            string myfile = tabControl1.SelectedTab.Name;
            string newfile = myfile;

            RichTextBox tb = (RichTextBox)this.tabControl1.SelectedTab.Controls[0];

            // An untitled document has no path yet, so it always goes through Save As.
            if (myfile.StartsWith("new")) saveas = 1;
            if (saveas == 1)
            {
                SaveFileDialog saveFileDialog1 = new SaveFileDialog();

                saveFileDialog1.Filter = "Text Files (.txt)|*.txt|All Files (*.*)|*.*";
                saveFileDialog1.Title = "Save As";

                // For "new1" FileInfo gives a relative folder, so last_directory is used instead.
                FileInfo f1 = new FileInfo(myfile);
                saveFileDialog1.InitialDirectory = f1.DirectoryName;
                if (myfile.StartsWith("new")) saveFileDialog1.InitialDirectory = last_directory;

                if (saveFileDialog1.ShowDialog() == DialogResult.OK) // user does not cancel save file
                {
                    newfile = saveFileDialog1.FileName;

                    // To detect "new2" file must be renamed to "new2.txt"
                    if (tab_exist(newfile))
                    {
                        MessageBox.Show("Cannot save. Tab exists.", app_name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }

                    // MinValue skips the outside-change prompt, since the target is a new path,
                    // and leaves tab_save for the code below.
                    System.DateTime oldSave = DateTime.MinValue;
                    if (write_file(newfile, tab_encoding[myfile], tab_eol[myfile], oldSave) == false) return false;
                    
                    // Per-tab state is copied to the new key before remove_var deletes the old
                    // one; add_var doesn't add tab_change, so it is added here.
                    add_var(newfile);
                    tab_change.Add(newfile, 0);
                    tab_eol[newfile] = tab_eol[myfile];
                    tab_encoding[newfile] = tab_encoding[myfile];

                    // Base time for later outside-change checks on the new file.
                    tab_save[newfile] = File.GetLastWriteTime(newfile);
                    
                    file_readonly[newfile] = file_readonly[myfile];

                    // The new file gets its own watcher, while remove_var disposes the old path's
                    // watcher.
                    watcher_add(newfile);
                    remove_var(myfile);
                    // The untitled document's backup is no longer needed once it is saved.
                    if (myfile.StartsWith("new")) File.Delete(file_path + "unsaved\\" + myfile);
                    
                    FileInfo f2 = new FileInfo(newfile);
                    last_directory = f2.DirectoryName;
                    string tabname = f2.Name;

                    // Renaming the page moves the tab to its new key; every dictionary lookup
                    // after this uses newfile.
                    tabControl1.SelectedTab.Name = newfile;
                    this.Text = newfile + " - " + app_name;
                    tabControl1.SelectedTab.Text = tabname; // renamed new1 tab name here

                    // The old real path can be reopened from the recent list.
                    if (!myfile.StartsWith("new")) comboBox2.Items.Insert(0, myfile);
                    // Any older entry for the new path is dropped, and the path goes to the end as
                    // the most recent, with the current caret position.
                    int index = recent_list.FindIndex(x => x.StartsWith(newfile + "|"));
                    if (index > -1) recent_list.RemoveAt(index);
                    recent_list.Add(newfile + "|" + tb.SelectionStart);

                    // read only
                    if (file_readonly[newfile])
                    {
                        // The file just written is treated as writable, so the read-only lock and
                        // its menu states are lifted.
                        file_readonly[newfile] = false;
                        readOnlyToolStripMenuItem.Enabled = true;
                        saveToolStripMenuItem.Enabled = true;
                        readOnlyToolStripMenuItem.Checked = false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // For multiple click on a save button until Thread ends
                if (thread_writing.ContainsKey(myfile)) return false;

                // The write thread first tests that the file can be opened for writing. If that
                // open stalls, as on an unavailable drive, the timer below shows the "Waiting to
                // write" strip with its Abort button.
                Thread t = new Thread(() =>
                {
                    if (check_writable(myfile)) this.Invoke((MethodInvoker)delegate ()
                    {
                        // The tab may have been closed while waiting, so it is checked again.
                        // write_file reads the selected tab's text.
                        if (tab_exist(myfile) && write_file(myfile, tab_encoding[myfile], tab_eol[myfile], tab_save[myfile]))
                        {
                            tab_change[myfile] = 0;
                            this.Text = myfile + " - " + app_name;
                        }
                    });
                });
                t.IsBackground = true;
                // Registered before Start, so the thread's remove_writing calls always find the
                // entry.
                thread_writing.Add(myfile, t);
                t.Start();

                System.Timers.Timer timer = new System.Timers.Timer();
                timer.Elapsed += (sender, e) => delay_writing(sender, e, myfile);
                timer.Interval = 1000; // in ms  = 1s
                timer.AutoReset = false;
                timer.Enabled = true;
            }
            // Once a save starts, the reload notice and the conflict panel are hidden.
            if (button1.Visible) button1.Visible = false;
            if (panel1.Visible) panel1.Visible = false;
            return true;
        }

        /// <summary>
        /// FileMode.Open requires the file to exist; the open only tests access and writes nothing.
        /// On failure the pending entry is removed and the exception text is shown.
        /// </summary>
        private bool check_writable(string myfile)
        {
            try
            {
                using (FileStream fs = new FileStream(myfile, FileMode.Open, FileAccess.Write, FileShare.Write))
                {
                    if (fs.CanWrite) return true;
                }
            }
            catch (Exception ex)
            {
                MethodInvoker mi = () =>
                {
                    MessageBox.Show(this, ex.Message, app_name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                };

                if (ex.Message == "Thread was being aborted.") return false;
                remove_writing(myfile);
                this.Invoke(mi);
            }
            return false;
        }

        /// <summary>
        /// Timer callback: if the save is still pending after a second, lists every path waiting to
        /// be written.
        /// </summary>
        private void delay_writing(object source, System.Timers.ElapsedEventArgs e, string myfile)
        {
            if (thread_writing.ContainsKey(myfile)) this.Invoke((MethodInvoker)delegate ()
            {
                toolStripStatusLabel4.Text = "File not available. Waiting to write " + string.Join(" ", thread_writing.Keys.ToArray());
                toolStripStatusLabel4.ToolTipText = toolStripStatusLabel4.Text;
                statusStrip4.Visible = true;
            });
        }

        /// <summary>
        /// Abort aborts every pending save thread and clears the list; FormClosing calls this too.
        /// </summary>
        private void toolStripDropDownButton5_Click(object sender, EventArgs e)
        {
            foreach (Thread t in thread_writing.Values) t.Abort();
            thread_writing.Clear();
            statusStrip4.Visible = false;
        }

        /// <summary>
        /// Removes the path and hides the strip when no save is pending; otherwise the strip lists
        /// the rest.
        /// </summary>
        private void remove_writing(string myfile)
        {
            // as in remove_opening
            this.Invoke((MethodInvoker)delegate ()
            {
                thread_writing.Remove(myfile);
                if (thread_writing.Count == 0) statusStrip4.Visible = false;
                else
                {
                    toolStripStatusLabel4.Text = "File not available. Waiting to write " + string.Join(" ", thread_writing.Keys.ToArray());
                    toolStripStatusLabel4.ToolTipText = toolStripStatusLabel4.Text;
                }
            });
        }

        // close tab with close button click (i = tab index) or the current tab (i = -1)
        private void close_tab(int i)
        {
            // i comes from the close-icon hit test in tabControl1_MouseDown; -1 closes the
            // selected tab.
            TabPage tab;
            if (i > -1)
            {
                tab = tabControl1.TabPages[i];
            }
            else
            {
                if (tabControl1.SelectedTab == null) return;
                tab = tabControl1.SelectedTab;
            }
            // The path is kept in an anonymous object so it can be replaced after Save As renames
            // the tab.
            RichTextBox tb = (RichTextBox)tab.Controls[0];
            // This is to save file before closing
            var arg = new { myfile = tab.Name };
            if (arg.myfile.StartsWith("new"))
            {
                // An empty untitled document is dropped with its backup. A non-empty one must be
                // saved under a name first, and cancelling that stops the close.
                if (tb.Text == string.Empty)
                {
                    File.Delete(file_path + "unsaved\\" + arg.myfile);
                }
                else
                {
                    if (menu_save(1) == false) return; // save as new file
                    arg = new { myfile = tab.Name }; // Save As renamed the tab to its new path
                }
            }
            else if (tab_change[arg.myfile] == 1)
            {
                // Named tabs with unsaved edits ask Yes, No or Cancel; No closes and discards the
                // edits.
                FileInfo f3 = new FileInfo(arg.myfile);
                string fname = f3.Name;

                MessageBoxButtons messageButtons = MessageBoxButtons.YesNoCancel;
                var result = MessageBox.Show("Save changes to " + fname + " before close?", app_name, messageButtons);

                // Written here, before the tab goes: menu_save(0) writes later from its thread, when
                // the tab no longer exists. write_file takes the selected tab's text.
                if (result == DialogResult.Yes)
                {
                    // Selected first because write_file takes the selected tab's text; a failed
                    // write keeps the tab open.
                    tabControl1.SelectedTab = tab;
                    if (!write_file(arg.myfile, tab_encoding[arg.myfile], tab_eol[arg.myfile], tab_save[arg.myfile])) return;
                }
                else if (result == DialogResult.Cancel) return;
            }

            // The closed file appears at the top of the recent combo.
            if (!arg.myfile.StartsWith("new")) comboBox2.Items.Insert(0, arg.myfile);
            // The existing recent entry moves to the end with the current caret, so reopening
            // returns there.
            int index = recent_list.FindIndex(x => x.StartsWith(arg.myfile + "|"));
            if (index > -1)
            {
                recent_list.RemoveAt(index);
                recent_list.Add(arg.myfile + "|" + tb.SelectionStart);
            }

            // Set up to switch deleted tab
            switch_tabs.Remove(tab);
            // Switching to the last visited tab before removing this one decides which tab the
            // control shows next.
            int switch_tabs_last = switch_tabs.Count - 1;
            if (switch_tabs_last >= 0) tabControl1.SelectedTab = switch_tabs[switch_tabs_last];

            tabControl1.TabPages.Remove(tab);

            // The reconnect strip belonged to this file, so it is hidden.
            if (file_timer.ContainsKey(arg.myfile)) statusStrip1.Visible = false;
            // Drops all per-tab state and the watcher, and any pending open or save entry for the
            // path.
            remove_var(arg.myfile);
            remove_opening(arg.myfile);
            remove_writing(arg.myfile);
            if (tab == tabControl1.SelectedTab) panel1.Visible = false;
            else if (conflict_list.Contains(tab)) conflict_list.Remove(tab);

            // For last tab
            if (tabControl1.SelectedTab == null)
            {
                // With no tabs left, the title is reset, the find box is cleared without
                // triggering a search, and menus return to their no-document state.
                tabControl1.Focus(); // the closed text box had the focus, and Mono leaves it nowhere
                this.Text = this.app_name;
                ignore_find = true;
                toolStripTextBox1.Text = string.Empty;
                show_find();
                toolStripTextBox1.Enabled = false;
                comboBox1.Enabled = false;

                if (button1.Visible) button1.Visible = false;

                disable_menu();
                if (readOnlyToolStripMenuItem.Checked)
                {
                    // The flag keeps the handler from acting on a text box that is gone.
                    ignore_readonly = true;
                    readOnlyToolStripMenuItem.Checked = false;
                }
            }
        }

        /// <summary>
        /// File keeps New, Open, Recent Files and Exit enabled; the whole Edit menu is disabled;
        /// View keeps Stay on Top.
        /// </summary>
        private void disable_menu() {
            string[] exceptnames = new string[] { "newToolStripMenuItem", "openToolStripMenuItem", "recentFilesToolStripMenuItem", "exitToolStripMenuItem" };
            foreach (object myf in fileToolStripMenuItem.DropDownItems)
            {
                ToolStripItem f = (ToolStripItem)myf;
                if (!exceptnames.Contains(f.Name)) f.Enabled = false;
            }
            foreach (object myf in editToolStripMenuItem.DropDownItems)
            {
                ToolStripItem f = (ToolStripItem)myf;
                f.Enabled = false;
            }
            exceptnames = new string[] { "stayOnTopToolStripMenuItem", "minimizeToolStripMenuItem" };
            foreach (object myf in viewToolStripMenuItem.DropDownItems)
            {
                ToolStripItem f = (ToolStripItem)myf;
                if (!exceptnames.Contains(f.Name)) f.Enabled = false;
            }
        }

        /// <summary>
        /// Every open tab is saved as a backup so the next start can restore it, edited or not.
        /// Without the "unsaved" folder the close is cancelled.
        /// </summary>
        private void Form1_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            string unsaved = file_path + "unsaved\\";
            if (!Directory.Exists(unsaved))
            {
                MessageBox.Show(unsaved + " does not exist. Manually create this folder.");
                e.Cancel = true;
                return;
            }

            // The selected tab is remembered only when there is more than one tab.
            if (tabControl1.TabCount > 1)
            {
                using (StreamWriter outputFile = new StreamWriter(file_path + "lasttab"))
                {
                    outputFile.Write(tabControl1.SelectedTab.Name);
                }
            }

            foreach (TabPage t in tabControl1.TabPages)
            {
                string myfile = t.Name;
                string dir, fname;
                dir = myfile;
                FileInfo f1 = new FileInfo(myfile);
                fname = f1.Name;

                string thisfile = unsaved + fname;
                // Two open files can share a name in different folders. If that backup name was
                // already written in this loop, the hex MD5 of the full path is appended, so
                // "a.txt" becomes "a.txt." followed by 32 hex digits.
                if (!myfile.StartsWith("new") && File.Exists(thisfile))
                {
                    byte[] hashbytes = new System.Security.Cryptography.MD5CryptoServiceProvider().ComputeHash(Encoding.UTF8.GetBytes(myfile));
                    string encryptstr = BitConverter.ToString(hashbytes).Replace("-", "");
                    thisfile = thisfile + "." + encryptstr;
                }

                // StreamWriter with only a path writes UTF-8 without a byte-order mark.
                using (StreamWriter outputFile = new StreamWriter(thisfile))
                {
                    RichTextBox tb = (RichTextBox)t.Controls[0];
                    string cont = tb.Text;
                    // The body gets the tab's own line endings back; the header line always ends
                    // in "\n", which is what Form1_Load's header length counts.
                    if (tab_eol[myfile] != "\n") cont = cont.Replace("\n", tab_eol[myfile]);
                    // Header fields: path, caret, change state (-1, 0 or 1) and the saved time as
                    // 21 digits; Form1_Load parses them in the same order.
                    outputFile.Write(myfile + "|" + tb.SelectionStart + "|" + tab_change[myfile] + "|" + tab_save[myfile].ToString("yyyyMMddHHmmssfffffff") + "|" + "\n" + cont);

                }
                // Also disposes the file's watcher and retry timer.
                remove_var(myfile);
            }

            // Save the recent list 
            string recent_newcont = string.Join("\r\n", recent_list.ToArray());
            // Lists are written with CRLF separators and a UTF-8 byte-order mark; ReadAllLines in
            // Form1_Load reads both.
            using (StreamWriter outputFile = new StreamWriter(recent_file, false, Encoding.UTF8))
            {
                outputFile.Write(recent_newcont);
            }
            string find_newcont = string.Join("\r\n", find_list.ToArray());
            using (StreamWriter outputFile = new StreamWriter(find_file, false, Encoding.UTF8))
            {
                outputFile.Write(find_newcont);
            }

            // save last window size and position
            Properties.Settings.Default.WindowState = WindowState;
            if (WindowState == FormWindowState.Normal) // applied when WindowState was maximized or minimized
            {
                Properties.Settings.Default.Location = Location;
                Properties.Settings.Default.Size = Size;
            }
            else
            {
                // When maximized or minimized, the normal-state bounds are saved so the next
                // restore has a sensible size.
                Properties.Settings.Default.Location = RestoreBounds.Location;
                Properties.Settings.Default.Size = RestoreBounds.Size;
            }

            Properties.Settings.Default.Save();

            // task cancel
            toolStripDropDownButton4_Click(sender, e);
            // Pending open and save threads are aborted so they don't touch the closing form.
            toolStripDropDownButton5_Click(sender, e);
        }

        /// <summary>
        /// Programmatic changes of the check set ignore_readonly first, and the handler then only
        /// clears the flag. A user toggle sets the text box's read-only state and marks it with the
        /// Info background (Gainsboro is used for files whose attribute is read-only).
        /// </summary>
        private void readOnlyToolStripMenuItem_CheckedChanged(object sender, EventArgs e) // trigger
        {
            if (ignore_readonly == true) ignore_readonly = false;
            else
            {
                if (tabControl1.SelectedTab == null) return; // That means disable_menu()
                RichTextBox tb = (RichTextBox)this.tabControl1.SelectedTab.Controls[0];
                string myfile = tabControl1.SelectedTab.Name;
                if (readOnlyToolStripMenuItem.Checked)
                {
                    tb.ReadOnly = true;
                    tb.BackColor = SystemColors.Info;
                }
                else
                {
                    tb.ReadOnly = false;
                    tb.BackColor = SystemColors.Window;
                }
                // Syncs the menu item states, including disabling date, time and save while
                // read-only.
                apply_readonly(myfile);
            }
        }
        private void nextTabToolStripMenuItem_Click(object sender, EventArgs e)
        {
            next_tab();
        }

        private void previousTabToolStripMenuItem_Click(object sender, EventArgs e)
        {
            prev_tab();
        }

        /// <summary>
        /// Wraps around: with three tabs, index 2 goes to 0.
        /// </summary>
        private void next_tab()
        {
            if (tabControl1.SelectedTab == null) return;
            int i = tabControl1.SelectedIndex;
            int last = tabControl1.TabCount - 1;
            if (i == last) i = 0;
            else i = i + 1;
            tabControl1.SelectedTab = tabControl1.TabPages[i];
        }

        private void prev_tab()
        {
            if (tabControl1.SelectedTab == null) return;
            int i = tabControl1.SelectedIndex;
            int last = tabControl1.TabCount - 1;
            // Wraps the other way: index 0 goes to the last tab.
            if (i == 0) i = last;
            else i = i - 1;
            tabControl1.SelectedTab = tabControl1.TabPages[i];
        }

        private void lastTabToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (tabControl1.SelectedTab == null) return;
            // The last entry of switch_tabs is the current tab, so the one before it is the
            // previous visit.
            int last = switch_tabs.Count - 2;
            if (last >= 0)
            {
                tabControl1.SelectedTab = switch_tabs[last];
            }
        }

        private void goToTopToolStripMenuItem_Click(object sender, EventArgs e)
        {
            go_top();
        }

        private void goToBottomToolStripMenuItem_Click(object sender, EventArgs e)
        {
            go_bottom();
        }

        private void go_top()
        {
            if (tabControl1.SelectedTab == null) return;
            RichTextBox tb = (RichTextBox)this.tabControl1.SelectedTab.Controls[0];
            tb.Focus();
            tb.SelectionStart = 0;
        }

        private void go_bottom()
        {
            if (tabControl1.SelectedTab == null) return;
            RichTextBox tb = (RichTextBox)this.tabControl1.SelectedTab.Controls[0];
            tb.Focus();
            tb.SelectionStart = tb.Text.Length;
        }

        // For menu item display control
        private void toolStripDropDownButton1_DropDownOpened(object sender, EventArgs e)
        {
            // The check follows TopMost; setting it raises CheckedChanged, which applies the same
            // state again.
            if (TopMost) stayOnTopToolStripMenuItem.Checked = true;
            else stayOnTopToolStripMenuItem.Checked = false;

            if (tabControl1.SelectedTab == null) return;
            RichTextBox tb = (RichTextBox)this.tabControl1.SelectedTab.Controls[0];
            string myfile = tabControl1.SelectedTab.Name;

            // Each command is enabled only if the focused box can do it: undo for any of the three
            // boxes, redo only for the tab text.
            undoToolStripMenuItem.Enabled = false; // options menu
            redoToolStripMenuItem.Enabled = false;
            if (toolStripTextBox1.Focused && toolStripTextBox1.CanUndo || toolStripTextBox2.Focused && toolStripTextBox2.CanUndo || tb.Focused && tb.CanUndo) undoToolStripMenuItem.Enabled = true;
            if (tb.Focused && tb.CanRedo) redoToolStripMenuItem.Enabled = true;

            // These four need selected text in the focused box.
            ToolStripMenuItem[] NeedsActionMenuItems = new ToolStripMenuItem[] { cutToolStripMenuItem, copyToolStripMenuItem, uPPERCASEToolStripMenuItem, lowercaseToolStripMenuItem };
            foreach (ToolStripItem mi in NeedsActionMenuItems)
            {
                if ((toolStripTextBox1.Focused && toolStripTextBox1.SelectionLength > 0) || (toolStripTextBox2.Focused && toolStripTextBox2.SelectionLength > 0) || (tb.Focused && tb.SelectionLength > 0)) mi.Enabled = true;
                else mi.Enabled = false;
            }
            if (Clipboard.GetText().Length > 0) pasteToolStripMenuItem.Enabled = true;
            else pasteToolStripMenuItem.Enabled = false;
            if ((toolStripTextBox1.Focused && toolStripTextBox1.TextLength > 0) || (toolStripTextBox2.Focused && toolStripTextBox2.TextLength > 0) || (tb.Focused && tb.TextLength > 0)) selectAllToolStripMenuItem.Enabled = true;
            else selectAllToolStripMenuItem.Enabled = false;

            // Switching tabs needs at least two tabs.
            ToolStripMenuItem[] NeedsTabMenuItems = new ToolStripMenuItem[] { nextTabToolStripMenuItem, previousTabToolStripMenuItem, lastTabToolStripMenuItem };
            foreach (ToolStripItem mi in NeedsTabMenuItems)
            {
                if (tabControl1.TabPages.Count > 1) mi.Enabled = true;
                else mi.Enabled = false;
            }

            // The Encoding and EOL submenus show the current tab's values as text only.
            noEncodingToolStripMenuItem.Text = encoding_show(tab_encoding[myfile]);
            string eolv = tab_eol[myfile];
            if (eolv == "\r\n") eolv = "Windows";
            else if (eolv == "\r") eolv = "Mac";
            else if (eolv == "\n") eolv = "Unix";
            else eolv = "Unknown";
            noEOLToolStripMenuItem.Text = eolv;
            // Runs last so that read-only tabs keep date, time and save disabled after the
            // enabling above.
            apply_readonly(myfile);
        }

        private void toolStripDropDownButton1_DropDownClosed(object sender, EventArgs e)
        {
            // To enable menu items that were disabled by drop down open event
            enable_menu();

            if (tabControl1.TabPages.Count == 0) return;
            if (tabControl1.SelectedTab == null) return;
            string myfile = tabControl1.SelectedTab.Name;
            apply_readonly(myfile);
        }
        
        /// <summary>
        /// Apply previews the font on the current tab only. OK sets it on every tab and saves it,
        /// while Cancel after an Apply restores the old font.
        /// </summary>
        private void fontDocumentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (tabControl1.SelectedTab == null) return;
            font_doc = new FontDialog();
            font_doc.ShowApply = true; // true = there is an apply button
            font_doc.Apply += new EventHandler(this.font_Apply);

            RichTextBox tb = (RichTextBox)this.tabControl1.SelectedTab.Controls[0];
            font_doc.Font = tb.Font;
            Font old_doc = tb.Font;

            // A font change may raise TextChanged, so the flag keeps it from marking the tab
            // edited; it is set again for each tab.
            ignore_hilite = true;
            if (font_doc.ShowDialog() == DialogResult.OK)
            {
                foreach (TabPage t in tabControl1.TabPages)
                {
                    ignore_hilite = true;
                    t.Controls[0].Font = font_doc.Font;
                }
                Properties.Settings.Default.FontText = font_doc.Font;
                Properties.Settings.Default.Save();
            }
            else if (font_applied)
            {
                ignore_hilite = true;
                tb.Font = old_doc;
            }
            font_applied = false;
        }

        private void font_Apply(Object sender, EventArgs e)
        {
            if (tabControl1.SelectedTab == null) return;
            RichTextBox tb = (RichTextBox)this.tabControl1.SelectedTab.Controls[0];
            ignore_hilite = true;
            tb.Font = font_doc.Font;
            font_applied = true;
        }

        /// <summary>
        /// Same Apply, OK and Cancel pattern for the font of the controls, tool strip text boxes
        /// and combos.
        /// </summary>
        private void fontMenuToolStripMenuItem_Click(object sender, EventArgs e)
        {
            font_menu = new FontDialog();
            font_menu.Font = toolStrip1.Font;
            Font old_menu = toolStrip1.Font;
            font_menu.ShowApply = true;
            font_menu.Apply += new EventHandler(this.font_menu_Apply);

            if (font_menu.ShowDialog() == DialogResult.OK)
            {
                font_menu_Apply(sender, e);
                Properties.Settings.Default.FontMenu = font_menu.Font;
                Properties.Settings.Default.Save();
            }
            else if (font2_applied)
            {
                foreach (Control c in Controls) c.Font = old_menu;
                // The one-shot flags keep the font change on the two boxes from triggering find or
                // recent handling.
                ignore_find = true;
                toolStripTextBox1.Font = old_menu;
                ignore_recent = true;
                toolStripTextBox2.Font = old_menu;
                resize_recent();
            }
            font2_applied = false;
        }

        private void font_menu_Apply(Object sender, EventArgs e)
        {
            
            // Applied to all top-level controls; the positions of the hidden combos are recomputed
            // for the new sizes.
            foreach (Control c in Controls)
            {
                c.Font = font_menu.Font;
            }
            ignore_find = true;
            toolStripTextBox1.Font = font_menu.Font;
            ignore_recent = true;
            toolStripTextBox2.Font = font_menu.Font;
            font2_applied = true;
            
            resize_recent();
        }

        /// <summary>
        /// Cut, Copy and Count need a selection, Cut and Paste need an editable box, Paste needs
        /// text on the clipboard, and Select All needs some text.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            if (tabControl1.SelectedTab == null) return; // this check applies later code too
            RichTextBox tb = (RichTextBox)this.tabControl1.SelectedTab.Controls[0];
            if (tb.SelectionLength > 0)
            {
                if (!tb.ReadOnly) cutToolStripMenuItem1.Enabled = true; // copy enabled even when text is not editable
                copyToolStripMenuItem1.Enabled = true;
                countCharactersToolStripMenuItem1.Enabled = true;
            }
            else
            {
                cutToolStripMenuItem1.Enabled = false;
                copyToolStripMenuItem1.Enabled = false;
                countCharactersToolStripMenuItem1.Enabled = false;
            }
            
            if (tb.Text.Length > 0) selectAllToolStripMenuItem1.Enabled = true;
            else selectAllToolStripMenuItem1.Enabled = false;

            if (tb.ReadOnly || Clipboard.GetText().Length == 0) pasteToolStripMenuItem1.Enabled = false;
            else pasteToolStripMenuItem1.Enabled = true;
        }

        // Context menu for TextArea of tab
        private void cutToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            tb_cut();
        }

        private void copyToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            tb_copy();
        }

        private void pasteToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            tb_paste();
        }

        private void selectAllToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            tb_selectall();
        }

        private void tb_selectall()
        {
            if (tabControl1.SelectedTab == null) return;
            RichTextBox tb = (RichTextBox)this.tabControl1.SelectedTab.Controls[0];
            if (tb.Focused) tb.SelectAll();
        }

        // Context menu for Find and Recent Files
        private void contextMenuStrip2_Opening(object sender, CancelEventArgs e)
        {
            // Everything starts disabled and is enabled only for whichever of the two tool strip
            // boxes has focus.
            undoToolStripMenuItem2.Enabled = false;
            cutToolStripMenuItem2.Enabled = false;
            copyToolStripMenuItem2.Enabled = false;
            pasteToolStripMenuItem2.Enabled = false;
            selectAllToolStripMenuItem2.Enabled = false;

            if ((toolStripTextBox1.Focused && toolStripTextBox1.CanUndo) || (toolStripTextBox2.Focused && toolStripTextBox2.CanUndo)) undoToolStripMenuItem2.Enabled = true;
            ToolStripTextBox f;
            if (toolStripTextBox1.Focused) f = toolStripTextBox1;
            else if (toolStripTextBox2.Focused) f = toolStripTextBox2;
            else return;
            if (f.SelectedText.Length > 0) {
                cutToolStripMenuItem2.Enabled = true;
                copyToolStripMenuItem2.Enabled = true;
            }
            if (f.Text.Length > 0) selectAllToolStripMenuItem2.Enabled = true;
            if (Clipboard.GetText().Length > 0) pasteToolStripMenuItem2.Enabled = true;
        }
        private void undoToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            if (toolStripTextBox1.Focused)
            {
                toolStripTextBox1.Undo();
                
            }
            else if (toolStripTextBox2.Focused)
            {
                toolStripTextBox2.Undo();
            }
        }
        private void cutToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            toolstrip_cut();
        }

        private void toolstrip_cut()
        {
            // The flag keeps the cut's TextChanged from re-filtering; in the find box the refresh
            // button appears, since the highlights belong to the old term.
            ToolStripTextBox f;
            if (toolStripTextBox1.Focused)
            {
                ignore_find = true;
                if (toolStripTextBox1.Text != string.Empty) toolStripButton6.Visible = true;
                f = toolStripTextBox1;
            }
            else if (toolStripTextBox2.Focused)
            {
                ignore_recent = true;
                f = toolStripTextBox2;
            }
            else return;

            // Nothing is cut without a selection, so the one-shot flag stays set until the next
            // text change.
            if (f.SelectionLength == 0) return;
            f.TextBox.Cut();
        }
        private void copyToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            toolstrip_copy();
        }
        private void toolstrip_copy()
        {
            ToolStripTextBox f;
            if (toolStripTextBox1.Focused)
            {
                f = toolStripTextBox1;
            }
            else if (toolStripTextBox2.Focused)
            {
                f = toolStripTextBox2;
            }
            else return;

            if (f.SelectionLength > 0) f.TextBox.Copy();
        }
        private void pasteToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            toolstrip_paste();
        }

        private void toolstrip_paste()
        {
            ToolStripTextBox f;
            // Flags are cleared so the paste's TextChanged filters and shows suggestions as typing
            // would.
            if (toolStripTextBox1.Focused)
            {
                ignore_find = false; // to trigger textchanged event
                f = toolStripTextBox1;
            }
            else if (toolStripTextBox2.Focused)
            {
                ignore_recent = false; // to trigger textchanged event
                f = toolStripTextBox2;
            }
            else return;

            f.TextBox.Paste();
        }

        /// <summary>
        /// Re-encodes the clipboard text through the tab's encoding. In a Windows-1252 tab,
        /// characters that code page can't hold come back as the encoding's fallback text, so the
        /// paste matches what a save would write. UTF-16 tabs skip this.
        /// </summary>
        private void convert_clipboard()
        {
            if (tabControl1.SelectedTab == null) return;
            string myfile = tabControl1.SelectedTab.Name;
            if (tab_encoding[myfile] == Encoding.Unicode) return;

            IDataObject dat = Clipboard.GetDataObject();
            if (!dat.GetDataPresent(DataFormats.UnicodeText)) return;

            string mystr = Clipboard.GetText();
            if (mystr == string.Empty) return;

            byte[] bytes = Encoding.Unicode.GetBytes(mystr);
            byte[] tobytes = Encoding.Convert(Encoding.Unicode, tab_encoding[myfile], bytes);
            Clipboard.SetText(tab_encoding[myfile].GetString(tobytes));
        }

        private void selectAllToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            toolstrip_selectall();
        }
        private void toolstrip_selectall()
        {
            ToolStripTextBox f;
            if (toolStripTextBox1.Focused)
            {
                f = toolStripTextBox1;
            }
            else if (toolStripTextBox2.Focused)
            {
                f = toolStripTextBox2;
            }
            else return;
            f.SelectAll();
        }

        // For tab content
        private void countCharactersToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            RichTextBox tb = (RichTextBox)this.tabControl1.SelectedTab.Controls[0];
            // Counts the characters of the selected text.
            string mysel = tb.SelectedText.Length.ToString(); // Mono counts a line break in SelectionLength twice
            MessageBox.Show(mysel, app_name, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Alt+M opens the Menu drop-down, and Alt+F, E, V and H open it with the File, Edit,
            // View or Help submenu; the browser back and forward keys switch tabs. Handled keys
            // return true so they go no further.
            if (keyData == (Keys.Alt | Keys.M))
            {
                toolStripDropDownButton1.ShowDropDown();
                return true;
            }
            else if (keyData == (Keys.Alt | Keys.F))
            {
                // for options
                toolStripDropDownButton1.ShowDropDown();
                fileToolStripMenuItem.ShowDropDown();
                return true;
            }
            else if (keyData == (Keys.Alt | Keys.E))
            {
                // for options
                toolStripDropDownButton1.ShowDropDown();
                editToolStripMenuItem.ShowDropDown();
                return true;
            }
            else if (keyData == (Keys.Alt | Keys.V))
            {
                // for options
                toolStripDropDownButton1.ShowDropDown();
                viewToolStripMenuItem.ShowDropDown();
                return true;
            }
            else if (keyData == (Keys.Alt | Keys.H))
            {
                // for options
                toolStripDropDownButton1.ShowDropDown();
                helpToolStripMenuItem.ShowDropDown();
                return true;
            }
            else if (keyData == (Keys.BrowserForward))
            {
                next_tab();
                return true;
            }
            else if (keyData == (Keys.BrowserBack))
            { 
                prev_tab();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        // This occur when user is typing in textbox
        private void toolStripTextBox2_TextChanged(object sender, EventArgs e)
        {
            // After a one-shot ignore, filtering is skipped unless the box became empty, in which
            // case the full list is rebuilt but not shown.
            if (ignore_recent == true)
            {
                ignore_recent = false;
                if (toolStripTextBox2.Text != string.Empty) return;
            }
            filter_recent();
            if (toolStripTextBox2.Text == string.Empty) return;

            drop_recent();
        }

        /// <summary>
        /// Rebuilds the suggestion list from recent_list. Each entry is removed and, if it matches,
        /// inserted at the top, so the newest file ends up first: [a|0, b|3] gives b, a. Files open
        /// in a tab are left out.
        /// </summary>
        private void filter_recent()
        {
            List<string> tablist = new List<string>();
            foreach (TabPage t in tabControl1.TabPages) if (!t.Name.StartsWith("new")) tablist.Add(t.Name);

            string filterstr = toolStripTextBox2.Text;
            int maxRecent = 1;
            foreach (string v in recent_list)
            {
                string[] mylog = v.Split('|');
                string recent_file = mylog[0];
                if (comboBox2.Items.Contains(recent_file)) comboBox2.Items.Remove(recent_file);
                // A case-insensitive substring match anywhere in the path; an empty filter matches
                // every entry.
                if (filterstr == string.Empty || recent_file.IndexOf(filterstr, StringComparison.OrdinalIgnoreCase) > -1)
                {
                    if (tablist.Contains(recent_file)) continue; // not add opened tabFile
                    comboBox2.Items.Insert(0, recent_file);
                }
            }
            
            // A single empty item is kept so the list still opens when nothing matches.
            if (comboBox2.Items.Count == 0) comboBox2.Items.Add("");
        }

        // Mousedown applies to click and right-click
        private void toolStripTextBox2_MouseDown(object sender, MouseEventArgs e)
        {
            // The right button opens the context menu instead; the list is offered only for an
            // empty box.
            if (e.Button == MouseButtons.Right) return;
            if (toolStripTextBox2.Text != string.Empty) return;
            filter_recent();
            drop_recent();
        }

        private void drop_recent()
        {
            // Opening an already open list again is skipped; the cursor is reset because opening
            // the drop-down can change it.
            if (comboBox2.DroppedDown) return;
            comboBox2.DroppedDown = true;
            Cursor.Current = Cursors.Default;
        }

        private void comboBox2_SelectionChangeCommitted(object o, EventArgs eventArgs)
        {
            // Opens the chosen path and clears the filter text.
            if (comboBox2.SelectedItem == null) return;
            string myfile = comboBox2.SelectedItem.ToString();

            create_tab(myfile);
            toolStripTextBox2.Text = string.Empty;
        }

        private void comboBox2_DropDownClosed(object sender, EventArgs e)
        {
            // Resets an out-of-range index and returns focus to the text box.
            if (comboBox2.SelectedIndex >= comboBox2.Items.Count) comboBox2.SelectedIndex = -1;
            toolStripTextBox2.Focus();
        }

        private void toolStripTextBox2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                string myfile = toolStripTextBox2.Text;
                // For first character not being "enter"
                if (myfile == string.Empty || !comboBox2.Items.Contains(myfile)) return;
                create_tab(myfile);
            }
            else if (e.KeyCode == Keys.Back) // because toolStripTextBox2Text autocompelted next part remains, backspace needed enabled
            {
                // Editing keys set the one-shot flag, so the next change doesn't re-filter or drop
                // the list.
                ignore_recent = true;
            }
            else if (e.KeyCode == Keys.Delete)
            {
                ignore_recent = true;
            }
            else if (e.KeyCode == Keys.Escape) // this works fine but escape does not work after this
            {
                if (comboBox2.DroppedDown) comboBox2.DroppedDown = false;
            }
            else if (e.KeyCode == Keys.Down)
            {
                // Down moves into the list and selects its first item when nothing is selected.
                comboBox2.Focus();
                if (comboBox2.SelectedIndex == -1) comboBox2.SelectedIndex = 0;
                if (comboBox2.DroppedDown) return;

                filter_recent();
                drop_recent();
            }
        }

        private void Form1_Resize(System.Object sender, System.EventArgs e)
        {
            resize_recent();
        }

        /// <summary>
        /// Places each hidden combo under its text box. With Find Next (61), Previous (56), Case
        /// sensitive (84) and three 6-pixel separators visible, find_x = 10 + 219 = 229 and
        /// recent_x = 229 + 130 + 2 = 361. On an 800-pixel form with a 51-pixel Menu button, the
        /// recent box gets 800 - 361 - 51 - 10 - 10 = 368.
        /// </summary>
        private void resize_recent()
        {
            int buffer = 10;
            int find_x = buffer;
            comboBox1.Location = new Point(find_x, 0);
            if (toolStripLabel1.Visible) find_x = find_x + toolStripLabel1.Width;
            if (toolStripButton2.Visible) find_x = find_x + toolStripButton2.Width;
            if (toolStripButton3.Visible) find_x = find_x + toolStripButton3.Width;
            if (toolStripButton5.Visible) find_x = find_x + toolStripButton5.Width;
            if (toolStripButton6.Visible) find_x = find_x + toolStripButton6.Width;
            if (toolStripSeparator1.Visible) find_x = find_x + toolStripSeparator1.Width;
            if (toolStripSeparator2.Visible) find_x = find_x + toolStripSeparator2.Width;
            if (toolStripSeparator3.Visible) find_x = find_x + toolStripSeparator3.Width;
            int recent_x = find_x + toolStripTextBox1.Width + 2;
            comboBox2.Location = new Point(recent_x, 0);
            toolStrip1.PerformLayout(); // the Menu button's width for the current font: Mono sizes it at layout
            int recent_width = this.Width - recent_x - toolStripDropDownButton1.Width - buffer - 10;
            // Mono lays a ToolStripTextBox out at its TextBox's preferred width, which the minimum sets.
            toolStripTextBox2.TextBox.MinimumSize = new Size(recent_width, 0);
            toolStripTextBox2.Width = recent_width;
            comboBox2.Width = toolStripTextBox2.Width;
            toolStrip1.PerformLayout(); // Mono skips it when the width was already set by the minimum
        }

        /// <summary>
        /// Null makes the next untitled name: the highest "newN" open plus one, so with new1 and
        /// new3 open the next is new4. Every untitled-document check in the code relies on this
        /// "new" prefix.
        /// </summary>
        private void add_tab(string myfile)
        {
            string tabname;
            // new file and tabpage Add / not open file
            if (myfile == null)
            {
                int i = 0;
                for (int j = 0; j < tabControl1.TabCount; j++)
                {
                    string t = tabControl1.TabPages[j].Name;
                    if (t.StartsWith("new"))
                    {
                        t = t.Replace("new", "");
                        int n = Convert.ToInt32(t);
                        if (n > i) i = n;
                    }
                }

                i = i + 1;
                myfile = "new" + i;
                tabname = myfile;
                // Untitled documents start unedited (0). A file starts at -1, so the TextChanged
                // from loading its text is not counted as an edit.
                tab_change.Add(myfile, 0);
            }
            else
            {
                FileInfo f1 = new FileInfo(myfile);
                tabname = f1.Name;
                // Display name only; the full path stays in the page Name.
                tab_change.Add(myfile, -1);
            }
            
            this.Text = myfile + " - " + app_name;
            // add_var requires that the path has no state yet, because Dictionary.Add throws on an
            // existing key.
            add_var(myfile);

            TabPage tp = new TabPage();
            RichTextBox tb = new RichTextBox();
            tb.Dock = DockStyle.Fill;
            tb.Font = Properties.Settings.Default.FontText;
            tb.ReadOnly = false; // once it becomes readonly cannot be false... so don't set it readonly when opening file.
            tb.MaxLength = 102400000;

            // To enable tab key
            tb.AcceptsTab = true;
            // The text box is left out of the Tab-key focus order.
            tb.TabStop = false;

            // Each text box is created here, and code elsewhere finds it as the page's first
            // control.
            tb.ContextMenuStrip = contextMenuStrip1;
            tb.TextChanged += new EventHandler(this.tab_TextChanged);
            tb.MouseMove += new System.Windows.Forms.MouseEventHandler(this.tab_MouseMove);
            tb.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tab_KeyPress);
            // Tab on a selection is handled at its KeyDown: Mono inserts the tab there, and sends no
            // KeyPress for Shift+Tab.
            tb.KeyDown += (s, ev) => { if (ev.KeyCode == Keys.Tab && tb.SelectionLength > 0) { tab_KeyPress(s, new KeyPressEventArgs('\t')); ev.SuppressKeyPress = true; } };

            tp.Controls.Add(tb);
            tp.Name = myfile;
            tabControl1.TabPages.Add(tp);
            
            // Names over 30 characters are cut to 27 characters plus "..." (30 in all), and the
            // full name goes in the tooltip.
            if (tabname.Length > 30)
            {
                tp.Text = tabname.Substring(0, 27) + "...";
                tp.ToolTipText = tabname;
            }
            else tp.Text = tabname;
            
            SetDoubleBuffering(tp, true); // no flickering when hovering
            tabControl1.SelectedTab = tp;
            // The new tab is recorded as the latest visit for Last Tab and close_tab.
            if (!switch_tabs.Contains(tabControl1.SelectedTab)) switch_tabs.Add(tp);
            
            if (!toolStripTextBox1.Enabled) toolStripTextBox1.Enabled = true;
            if (!comboBox1.Enabled) comboBox1.Enabled = true;
            // The first tab after none restores the commands that disable_menu turned off.
            if (tabControl1.TabPages.Count == 1) enable_menu();
            tb.Focus();
        }

        /// <summary>
        /// Defaults for a new key: the system newline, the ANSI encoding, no known save time, an
        /// empty find state, writable, and no alert. Callers add tab_change themselves.
        /// </summary>
        private void add_var(string myfile)
        {
            tab_eol.Add(myfile, Environment.NewLine);
            tab_encoding.Add(myfile, ansi);
            tab_save.Add(myfile, DateTime.MinValue);
            tab_find.Add(myfile, new string[] { string.Empty, string.Empty });
            found_list.Add(myfile, new List<int>());
            file_readonly.Add(myfile, false);
            alert_overwrite.Add(myfile, -1);
        }

        /// <summary>
        /// Removing a missing key is a no-op, so this is safe to repeat; the watcher is disposed on
        /// a background thread.
        /// </summary>
        private void remove_var(string myfile)
        {
            tab_change.Remove(myfile);
            tab_eol.Remove(myfile);
            tab_encoding.Remove(myfile);
            tab_save.Remove(myfile);
            tab_find.Remove(myfile);
            found_list.Remove(myfile);
            alert_overwrite.Remove(myfile);

            file_readonly.Remove(myfile);

            watcher_remove(myfile);
        }

        /// <summary>
        /// Enables every item of the three submenus, with no check of tab state.
        /// </summary>
        private void enable_menu()
        {
            foreach (object myf in fileToolStripMenuItem.DropDownItems)
            {
                ToolStripItem f = (ToolStripItem)myf;
                f.Enabled = true;
            }
            foreach (object myf in editToolStripMenuItem.DropDownItems)
            {
                ToolStripItem f = (ToolStripItem)myf;
                f.Enabled = true;
            }
            foreach (object myf in viewToolStripMenuItem.DropDownItems)
            {
                ToolStripItem f = (ToolStripItem)myf;
                f.Enabled = true;
            }
        }

        // This applies with ctrl+s too
        private void tab_TextChanged(object sender, EventArgs e)
        {
            // Consumes the one-shot flag instead of counting the change. Otherwise the change is
            // credited to the selected tab.
            if (ignore_hilite)
            {
                ignore_hilite = false;
            }
            else
            {
                if (tabControl1.SelectedTab == null) return;
                string myfile = tabControl1.SelectedTab.Name;
                detect_change(myfile);
            }
        }

        /// <summary>
        /// State machine for tab_change: -1 (just loaded) becomes 0 and clears undo so the load
        /// itself can't be undone; 0 becomes 1 and the title gains "*"; 1 stays 1.
        /// </summary>
        private void detect_change(string myfile)
        {
            if (tab_change[myfile] == -1)
            {
                tab_change[myfile] = 0;
                RichTextBox tb = (RichTextBox)this.tabControl1.SelectedTab.Controls[0];
                tb.ClearUndo();
            }
            else if (tab_change[myfile] == 0)
            {
                this.Text = "* " + myfile + " - " + app_name;
                tab_change[myfile] = 1;
            }
        }

        /// <summary>
        /// Restores the per-tab view on every switch: last folder, find term and label, window
        /// title, alerts, read-only menu state and visit order.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tabControl1.SelectedTab == null) return;

            string myfile = tabControl1.SelectedTab.Name;
            RichTextBox tb = (RichTextBox)this.tabControl1.SelectedTab.Controls[0];

            if (!myfile.StartsWith("new"))
            {
                FileInfo f1 = new FileInfo(myfile);
                last_directory = f1.DirectoryName;
            }

            // for completely other tab
            comboBox1.Items.Clear();
            // A single empty item keeps the suggestion list openable after the previous tab's
            // terms are cleared.
            comboBox1.Items.Add("");
            // Loading the tab's saved term must not run the search again.
            ignore_find = true;
            toolStripTextBox1.Text = tab_find[myfile][0];
            toolStripLabel1.Text = tab_find[myfile][1];
            toolStripLabel1.ToolTipText = tab_find[myfile][0];

            this.Text = myfile + " - " + app_name;
            if (tab_change[myfile] == 1) this.Text = "* " + myfile + " - " + app_name;

            // must be called after setting find_results
            show_find(); 
            // Runs after the find state is restored; it may reload the tab if the file changed
            // while the tab was in the background.
            show_alert();

            // for read only
            apply_readonly(myfile);

            // using tab_switch_last in close_tab
            switch_tabs.Remove(tabControl1.SelectedTab);
            // Moving the tab to the end makes it the most recent visit.
            if (!switch_tabs.Contains(tabControl1.SelectedTab)) switch_tabs.Add(tabControl1.SelectedTab);

            tb.Focus();
        }

        /// <summary>
        /// The menu item is disabled when the file's attribute is read-only. The check mark follows
        /// the text box without firing its handler, and date, time and save follow the read-only
        /// state.
        /// </summary>
        private void apply_readonly(string myfile)
        {
            if (!tab_exist(myfile)) return;
            if (file_readonly.ContainsKey(myfile) && file_readonly[myfile]) readOnlyToolStripMenuItem.Enabled = false;
            else readOnlyToolStripMenuItem.Enabled = true;
            
            if (tabControl1.SelectedTab == null) return;
            RichTextBox tb = (RichTextBox)this.tabControl1.SelectedTab.Controls[0];

            if (tb.ReadOnly)
            {
                if (!readOnlyToolStripMenuItem.Checked)
                {
                    ignore_readonly = true;
                    readOnlyToolStripMenuItem.Checked = true;
                }

                dateToolStripMenuItem.Enabled = false;
                timeToolStripMenuItem.Enabled = false;
                saveToolStripMenuItem.Enabled = false;
            }
            else
            {
                if (readOnlyToolStripMenuItem.Checked)
                {
                    ignore_readonly = true;
                    readOnlyToolStripMenuItem.Checked = false;
                }

                dateToolStripMenuItem.Enabled = true;
                timeToolStripMenuItem.Enabled = true;
                saveToolStripMenuItem.Enabled = true;
            }
        }

        /// <summary>
        /// An empty term hides all find buttons and turns off case sensitivity; a term shows them,
        /// and the match label too if it has text. Positions are then recomputed.
        /// </summary>
        private void show_find()
        {
            if (toolStripTextBox1.Text == string.Empty)
            {
                toolStripButton2.Visible = false;
                toolStripButton3.Visible = false;
                toolStripLabel1.Visible = false;
                toolStripSeparator1.Visible = false;
                toolStripSeparator2.Visible = false;
                toolStripSeparator3.Visible = false;
                toolStripButton5.Checked = false;
                toolStripButton5.Visible = false;
            }
            else
            {
                toolStripButton2.Visible = true;
                toolStripButton3.Visible = true;
                toolStripSeparator1.Visible = true;
                toolStripSeparator2.Visible = true;
                toolStripSeparator3.Visible = true;
                toolStripButton5.Visible = true;
                
                if (toolStripLabel1.Text != string.Empty)
                {
                    toolStripLabel1.Visible = true;
                    
                }
            }
            resize_recent();
        }

        /// <summary>
        /// Shows the selected tab's outside-change state. 1 shows the conflict panel and takes the
        /// tab off conflict_list; 0 reloads the file now and shows the notice once, then sets -1.
        /// The reconnect and waiting-to-write strips follow this tab's timers and threads.
        /// </summary>
        private void show_alert()
        {
            if (tabControl1.SelectedTab == null) return;
            TabPage t = tabControl1.SelectedTab;
            string myfile = t.Name;

            panel1.Visible = false;
            button4.Visible = false;
            button1.Visible = false;

            if (alert_overwrite[myfile] == 1)
            {
                panel1.Visible = true;
                // need not to add conflict list because current tab has the alert
                if (conflict_list.Contains(t)) conflict_list.Remove(t);
            }
            else
            {
                if (conflict_list.Count > 0)
                {
                    button4.Visible = true;
                }
                if (alert_overwrite[myfile] == 0)
                {
                    // If the reload fails, the strip updates below are skipped.
                    if (replace_content(t) == false) return; // return if failed
                    button1.Visible = true; // only at first appearance, not every time go back to the tab
                    alert_overwrite[myfile] = -1;
                }
            }
            if (file_timer.ContainsKey(myfile) && file_timer[myfile].Enabled) statusStrip1.Visible = true;
            else statusStrip1.Visible = false;
            if (thread_writing.ContainsKey(t.Name)) statusStrip4.Visible = true;
            else statusStrip4.Visible = false;
        }
    

        // Close button in tab
        private void tabControl1_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Owner-drawn tabs: the selected tab gets a green background, the close icon sits at
            // the right edge, centered vertically, and the title is drawn over the whole
            // rectangle.
            System.Drawing.Rectangle r = e.Bounds;

            if (e.Index == this.tabControl1.SelectedIndex)
                using (SolidBrush brush = new SolidBrush(Color.FromArgb(153, 255, 0))) e.Graphics.FillRectangle(brush, r);

            Bitmap bmp = Properties.Resources.close; // a new bitmap on each read, disposed below
            e.Graphics.DrawImage(bmp, r.Right - (bmp.Width), r.Top + ((r.Height - bmp.Height) / 2)); // For higher resolution
            bmp.Dispose();

            TabPage tabPage = tabControl1.TabPages[e.Index];
            TextRenderer.DrawText(e.Graphics, tabPage.Text, tabPage.Font, r, tabPage.ForeColor);
        }

        /// <summary>
        /// Hit-tests the same rectangle that DrawItem uses for the icon; the two must change
        /// together or clicks will miss the drawn icon.
        /// </summary>
        private void tabControl1_MouseDown(object sender, MouseEventArgs e)
        {
            for (int i = 0; i < this.tabControl1.TabPages.Count; i++)
            {
                Rectangle r = this.tabControl1.GetTabRect(i);
                Bitmap bmp = Properties.Resources.close;
                // e.location is relative value not screen position
                Rectangle closeButton = new Rectangle(r.Right - bmp.Width, r.Top + ((r.Height - bmp.Height) / 2), bmp.Width, bmp.Height);
                bmp.Dispose();
                if (closeButton.Contains(e.Location))
                {
                    close_tab(i);
                    break;
                }
            }
        }

        private void tab_MouseMove(object sender, MouseEventArgs e)
        {
            // switch back because RichTextBox sets Hand cursor at link positions
            if (Cursor.Current == Cursors.Hand) Cursor.Current = Cursors.IBeam;
        }

        /// <summary>
        /// Only acts with a selection: Tab indents every selected line and Shift+Tab removes
        /// indentation.
        /// </summary>
        private void tab_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (tabControl1.SelectedTab == null) return;
            RichTextBox tb = (RichTextBox)this.tabControl1.SelectedTab.Controls[0];

            if (tb.SelectionLength > 0)
            {
                if ((ModifierKeys & Keys.Shift) == Keys.Shift && e.KeyChar == (char)Keys.Tab)
                {
                    tab_indent("back", e);
                }
                else if (e.KeyChar == (char)Keys.Tab)
                {
                    tab_indent("next", e);
                }
            }
        }

        /// <summary>
        /// Splits the selection at "\n", or "\r" if there is no "\n". "next" puts a tab before each
        /// line. "back" removes the same number of leading whitespace characters from each line: 1
        /// if any line starts with a tab, else the smallest leading run. "\tA" and "  B" become "A"
        /// and " B"; "    A" and "  B" become "  A" and "B".
        /// </summary>
        private bool tab_indent(string direction, KeyPressEventArgs e)
        {
            RichTextBox tb = (RichTextBox)this.tabControl1.SelectedTab.Controls[0];
            string seltext = tb.SelectedText;
            string eolseparator = string.Empty;
            if (seltext.Contains("\n")) eolseparator = "\n";
            else if (seltext.Contains("\r")) eolseparator = "\r";
            // Marks the key handled so the text box doesn't also insert a tab.
            e.Handled = true;
            int mysel = tb.SelectionStart;
            string[] lines = new string[] { seltext };
            if (eolseparator != string.Empty) lines = Regex.Split(seltext, eolseparator);
            List<string> newcontent = new List<string>();
            if (direction == "next")
            {
                foreach (string l in lines) newcontent.Add(l.Insert(0, "\t"));
            }
            else if (direction == "back")
            {
                int mindelete = tb.SelectionLength;
                foreach (string l in lines)
                {
                    if (Regex.IsMatch(l, @"^\t"))
                    {
                        mindelete = 1;
                        break;
                    }
                    else if (Regex.IsMatch(l, @"^\s"))
                    {
                        Match m = Regex.Match(l, @"^\s+");
                        int indelete = m.Length;
                        if (indelete < mindelete) mindelete = indelete;
                    }
                }
                foreach (string l in lines)
                {
                    string newl = string.Empty;
                    // Lines no longer than the amount to remove are kept as they are, so a short
                    // whitespace-only line isn't emptied.
                    if (Regex.IsMatch(l, @"^\s") && l.Length > mindelete)
                    {
                        newl = l.Remove(0, mindelete);
                    }
                    else
                    {
                        newl = l;
                    }
                    newcontent.Add(newl);
                }
            }
            string newcontenttext = string.Join(eolseparator, newcontent.ToArray());
            tb.SelectedText = newcontenttext;
            // Selects the changed block again so it can be indented again.
            tb.Select(mysel, newcontenttext.Length);
            return true;
        }

        /// <summary>
        /// Reads oldfile, which may be a backup, but stores every result under newfile; an empty
        /// newfile means the file's own path.
        /// </summary>
        private void read_file(string oldfile, string newfile)
        {
            byte[] bytes = new byte[0];

            try
            {
                using (var stream = new FileStream(oldfile, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    int len = (int)stream.Length;
                    bytes = new byte[len];
                    stream.Read(bytes, 0, len); // for byte content, it's quicker not to read content two times - byte and text.
                }
            }
            catch (Exception ex)
            {
                remove_opening(oldfile);
                MessageBox.Show(ex.Message, app_name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            Encoding enc = ansi;
            // A byte-order mark decides the encoding and is removed from the bytes; without one,
            // detect_utf8 chooses between UTF-8 and the ANSI code page.
            if (!detect_bom(ref bytes, ref enc)) enc = detect_utf8(bytes);
            string mycontent = enc.GetString(bytes);

            if (newfile == string.Empty) newfile = oldfile;
            RichTextBox tb = (RichTextBox)this.tabControl1.SelectedTab.Controls[0];

            tb.Text = Regex.Replace(mycontent, "\r\n?", "\n"); // RichTextBox keeps "\n" line ends (Mono keeps them as read)
            tab_encoding[newfile] = enc;

            // Current eol applies to write content. NewLine infomation in file applies when opening file in the instance.
            tab_eol[newfile] = detect_eol(mycontent);

            // Clears the find box and match label for the new tab without starting a search.
            ignore_find = true;
            toolStripTextBox1.Text = string.Empty; 
            toolStripLabel1.Text = string.Empty;

            // A file in the recent list gets its caret back; focus must come first so the jump
            // takes effect. Its path leaves the recent combo because it is now open.
            int index = recent_list.FindIndex(x => x.StartsWith(newfile + "|"));
            if (index > -1)
            {
                string[] array1 = recent_list[index].Split('|');

                tb.Focus(); // This must be applied before cursor position jump
                tb.SelectionStart = Convert.ToInt32(array1[1]);

                if (comboBox2.Items.Contains(newfile)) comboBox2.Items.Remove(newfile);
            }
            else if (index == -1)
            {
                // The first opening of a real file creates its entry with caret 0.
                if (!newfile.StartsWith("new")) recent_list.Add(newfile + "|0");
            }
            FileInfo f2 = new FileInfo(newfile);
            last_directory = f2.DirectoryName;

            // check read-only state and start monitoring the file
            Thread t = new Thread(() =>
            {
                // Two seconds after loading, it checks again that the file is there, readable and
                // still open in a tab, then applies the file's read-only attribute and starts the
                // watcher. Untitled documents skip this.
                Thread.Sleep(2000);
                if (file_exist(newfile) && check_readable(newfile) && tab_exist(newfile))
                {
                    this.Invoke((MethodInvoker)delegate ()
                    {
                        if (f2.IsReadOnly)
                        {
                            tb.ReadOnly = true;
                            file_readonly[newfile] = true;
                            tb.BackColor = Color.Gainsboro;
                            this.Text = newfile + " - " + app_name;
                            remove_opening(newfile);
                            MessageBox.Show("Read-only file " + newfile, app_name, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        apply_readonly(newfile);
                    });
                    watcher_add(newfile);
                }
            });
            t.IsBackground = true;
            if (!newfile.StartsWith("new")) t.Start();
        }

        // To check EOL inside the file. Checking the number of matches of regex pattern is better
        private string detect_eol(string text)
        {
            // Counts CRLF, LF without a preceding CR, and CR without a following LF, and takes the
            // most frequent; ties and text with no line breaks give "\r\n". "a\nb\nc\r\n" has one
            // CRLF and two LF, so "\n" wins.
            string myeol = "\r\n";
            int log = System.Text.RegularExpressions.Regex.Matches(text, "\r\n").Count; // windows \r\n
            int log2 = System.Text.RegularExpressions.Regex.Matches(text, "[^\r]\n").Count; // linux
            if (log2 > log)
            {
                log = log2;
                myeol = "\n";
            }
            int log3 = System.Text.RegularExpressions.Regex.Matches(text, "\r[^\n]").Count; // mac
            if (log3 > log)
            {
                log = log2;
                myeol = "\r";
            }
            return myeol;
        }

        /// <summary>
        /// Writes the selected tab's text with the given encoding and line ending. A known saved
        /// time that differs from the file's current time means an outside change, which needs
        /// confirmation first. Returns false if cancelled or if writing fails.
        /// </summary>
        private bool write_file(string myfile, Encoding enc, string eol, DateTime saved)
        {
            // A process which had been done and aborted doesn't remove tab from thread_writing, so remove here
            remove_writing(myfile);

            string cont = tabControl1.SelectedTab.Controls[0].Text;
            DateTime oldDate = File.GetLastWriteTime(myfile);
            string message;
            if (saved != DateTime.MinValue && saved != File.GetLastWriteTime(myfile))
            {
                message = "File was changed from outside. Save anyway?";
                DialogResult result = MessageBox.Show(message, app_name, MessageBoxButtons.OKCancel, MessageBoxIcon.Information);
                if (result != DialogResult.OK) return false;
            }

            // convert eol from "\n"
            if (eol != "\n") cont = cont.Replace("\n", eol);

            Cursor.Current = Cursors.WaitCursor;

            try
            {
                // The writer puts the encoding's preamble first when it has one; Encoding.UTF8 and
                // Encoding.Unicode do, so those files are written with a byte-order mark.
                using (StreamWriter outputFile = new StreamWriter(myfile, false, enc))
                {
                    outputFile.Write(cont);
                }
            }
            catch (Exception ex)
            {
                message = ex.Message + " File is not saved. Backup or check this file before closing this tab.";
                MessageBox.Show(this, message, app_name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            Thread.Sleep(50);
            Cursor.Current = Cursors.Default;
            // Marks this write so that fileChanged ignores the watcher event it causes.
            last_write = DateTime.Now;
            // After the write, the file's new time becomes the base for the next outside-change
            // check.
            if (saved != DateTime.MinValue) tab_save[myfile] = File.GetLastWriteTime(myfile);
            return true;
        }


        // watcher
        private void watcher_add(string myfile)
        {
            // Watches the file's folder, filtered to its name, for name and last-write changes.
            // SynchronizingObject brings the events to the UI thread. Any exception during setup
            // shows the connection warning and skips the retry timer.
            try
            {
                watch_file.Add(myfile, new FileSystemWatcher());

                FileInfo f1 = new FileInfo(myfile);
                watch_file[myfile].Path = f1.DirectoryName;
                watch_file[myfile].Filter = f1.Name;

                watch_file[myfile].NotifyFilter = NotifyFilters.FileName | NotifyFilters.LastWrite;

                watch_file[myfile].Changed += new FileSystemEventHandler(fileChanged);
                watch_file[myfile].Deleted += new FileSystemEventHandler(this.OnDeleted);
                watch_file[myfile].Renamed += new RenamedEventHandler(this.OnRenamed);

                watch_file[myfile].EnableRaisingEvents = true;

                watch_file[myfile].SynchronizingObject = this;
                // to deal with error events
                watch_file[myfile].Error += new ErrorEventHandler((sender, e) => watcher_Error(sender, e, myfile));
            }
            catch
            {
                string message = "Connection problem. Cannot monitor file change for " + myfile + ". Check connection and reopen this file or application.";
                this.Invoke((MethodInvoker)(() => { MessageBox.Show(this, message, app_name, MessageBoxButtons.OK, MessageBoxIcon.Warning); }));
                return;
            }

            try
            {
                // To monitor interval errors
                file_timer.Add(myfile, new System.Timers.Timer());
                file_timer[myfile].Elapsed += new System.Timers.ElapsedEventHandler((sender, e) => restore_watcher(sender, e, myfile));
                file_timer[myfile].Interval = 5000; // 5sec
                file_timer[myfile].AutoReset = true;
                file_timer[myfile].Enabled = false;
            }
            catch (Exception ex)
            {
                this.Invoke((MethodInvoker)delegate ()
                {
                    string message = "File monitoring stopped on " + myfile + " due to Windows problem " + ex.Message + " Reopen this file to fix the problem.";
                    MessageBox.Show(this, message, app_name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                });
            }
        }

        /// <summary>
        /// Runs on the UI thread. Events within a second of this program's own write, or of the
        /// previous event, are dropped. After that, an edited tab becomes a conflict, the selected
        /// unedited tab reloads after a second, and another unedited tab is marked for reload when
        /// next shown.
        /// </summary>
        private void fileChanged(object sender, FileSystemEventArgs e)
        {
            // ignore changes caused by own write within 1sec
            TimeSpan difference = DateTime.Now - last_write;
            if (difference.TotalMilliseconds < 1000) return;

            // double trigger from change from outside
            DateTime now = DateTime.Now;
            TimeSpan diff = now - last_trigger;
            last_trigger = now;
            if (diff.TotalMilliseconds < 1000) return; // simply different with write evaluation period

            // For multi-tab and multi-tab change from outside cases
            if (tabControl1.SelectedTab == null) return;
            TabPage tab = tabControl1.SelectedTab;

            // The watcher's FullPath is used directly as the tab key, so it matches only when it
            // is spelled like the path the tab was opened with.
            if (tab_change[e.FullPath] == 1)
            {
                // upserting is alway fine because this is initial
                alert_overwrite[e.FullPath] = 1;

                // If this file is shown, the conflict panel appears now; otherwise the tab is
                // queued for button4.
                if (tab.Name == e.FullPath)
                {
                    panel1.Visible = true;
                    button1.Visible = false;
                }
                else
                {
                    foreach (TabPage t in tabControl1.TabPages)
                    {
                        if (t.Name == e.FullPath)
                        {
                            tab = t;
                            break;
                        }
                    }
                    button4.Visible = true;
                    button1.Visible = false;
                    if (!conflict_list.Contains(tab)) conflict_list.Add(tab);
                }
            }
            else
            {
                // for Notepad++ writes file several times... and without last_write this would be false detection
                if (tab.Name == e.FullPath)
                {
                    // Reloading a second later lets an outside editor finish writes that come in
                    // several steps.
                    System.Timers.Timer timer = new System.Timers.Timer();
                    timer.Elapsed += (sender2, e2) => delay_replace(sender2, e2, tab);
                    timer.Interval = 1000; // in ms  = 1s
                    timer.AutoReset = false;
                    timer.Enabled = true;
                }
                else alert_overwrite[e.FullPath] = 0;
            }
        }

        private void delay_replace(object source, System.Timers.ElapsedEventArgs x, TabPage tab)
        {
            // Timer callbacks run off the UI thread, so the reload is marshalled with Invoke; the
            // notice appears only if it worked.
            this.Invoke((MethodInvoker)delegate ()
            {
                if (replace_content(tab)) button1.Visible = true;
            });
        }

        /// <summary>
        /// Dismisses the reload notice and clears the tab's alert.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (tabControl1.SelectedTab == null) return;
            button1.Visible = false;
            alert_overwrite[tabControl1.SelectedTab.Name] = -1;
        }

        /// <summary>
        /// Goes to the oldest queued conflict; switching there shows its panel through show_alert.
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            if (tabControl1.SelectedTab == null) return;
            if (conflict_list.Count > 0)
            {
                TabPage tab = conflict_list[0];
                tabControl1.SelectedTab = tab;
                button4.Visible = false;
                conflict_list.Remove(tab);
            }
        }

        /// <summary>
        /// "Replace here" discards the tab's edits and loads the file from disk; the panel stays up
        /// if the read fails.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            if (tabControl1.SelectedTab == null) return;
            alert_overwrite[tabControl1.SelectedTab.Name] = -1;
            if (replace_content(tabControl1.SelectedTab)) panel1.Visible = false;
        }

        /// <summary>
        /// "Don't replace" keeps the edits. tab_save still holds the old time, so the next save
        /// asks before overwriting.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            if (tabControl1.SelectedTab == null) return;
            alert_overwrite[tabControl1.SelectedTab.Name] = -1;
            panel1.Visible = false;
        }

        /// <summary>
        /// Reloads a tab from disk with the same encoding and line-ending detection as read_file,
        /// keeps the caret where possible, and marks the tab unedited with a fresh save time.
        /// Returns false and changes nothing if the file can't be read.
        /// </summary>
        private bool replace_content(TabPage tab)
        {
            // The Text assignment below would otherwise count as an edit.
            ignore_hilite = true;
            RichTextBox tb = (RichTextBox)tab.Controls[0];
            string myfile = tab.Name;

            int myselection = tb.SelectionStart;

            byte[] bytes = new byte[0];
            try
            {
                using (var stream = new FileStream(myfile, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    int len = (int)stream.Length;
                    bytes = new byte[len];
                    stream.Read(bytes, 0, len); // for byte content, it's quicker not to read content two times - byte and text.
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, app_name);
                return false;
            }
            Encoding enc = ansi;
            if (!detect_bom(ref bytes, ref enc)) enc = detect_utf8(bytes);
            tab_encoding[myfile] = enc;
            string mycontent = enc.GetString(bytes);

            // eol and body
            tb.Text = Regex.Replace(mycontent, "\r\n?", "\n"); // RichTextBox keeps "\n" line ends (Mono keeps them as read)
            tab_eol[myfile] = detect_eol(mycontent);
            tab_change[myfile] = 0;
            this.Text = myfile + " - " + app_name;

            tb.SelectionStart = myselection;
            tb.Focus();
            tab_save[myfile] = File.GetLastWriteTime(myfile);

            return true;
        }

        /// <summary>
        /// Shares last_trigger with fileChanged, so a delete within a second of another event, as
        /// when a file is replaced by a rename, shows no message.
        /// </summary>
        private void OnDeleted(object sender, FileSystemEventArgs e)
        {
            // For change with rename of original file, deleted event is sent, but for keeping watcher after restoring filename
            DateTime now = DateTime.Now;
            TimeSpan diff = now - last_trigger;
            last_trigger = now;
            if (diff.TotalMilliseconds < 1000) return;

            MessageBox.Show(this, e.FullPath + " was deleted from outside.", app_name);
        }

        private void OnRenamed(object sender, FileSystemEventArgs e)
        {
            MessageBox.Show(this, e.FullPath + " was renamed from outside.", app_name);
        }

        /// <summary>
        /// Acts only when the watcher's EnableRaisingEvents is false and the tab still exists; it
        /// then starts the five-second retry and shows the reconnect strip if this file is shown.
        /// </summary>
        private void watcher_Error(object sender, ErrorEventArgs e, string myfile)
        {
            if (watch_file[myfile].EnableRaisingEvents) return;
            if (!tab_exist(myfile)) return;
            file_timer[myfile].Enabled = true;
            if (tabControl1.SelectedTab == null) return;
            if (tabControl1.SelectedTab.Name == myfile) statusStrip1.Visible = true;
        }

        /// <summary>
        /// "Stop" ends the reconnect attempts for the shown file; the watcher stays without events.
        /// </summary>
        private void toolStripDropDownButton2_Click(object sender, EventArgs e)
        {
            if (tabControl1.SelectedTab == null) return;
            string myfile = tabControl1.SelectedTab.Name;
            file_timer[myfile].Enabled = false;
            statusStrip1.Visible = false;
        }

        private void watcher_remove(string myfile)
        {
            // Dispose can block on a remote directory when the network drive was disconnected
            new Thread(() =>
            {
                // Each dictionary is checked before its entry is disposed, so the method can run
                // when either one is missing.
                if (watch_file.ContainsKey(myfile))
                {
                    watch_file[myfile].Dispose();
                    watch_file.Remove(myfile);
                }
                if (file_timer.ContainsKey(myfile))
                {
                    file_timer[myfile].Dispose();
                    file_timer.Remove(myfile);
                }
            }
            ) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Runs every five seconds on a timer thread. Once the file can be reached again, events
        /// are switched back on, the timer stops and the strip is hidden for the shown tab.
        /// </summary>
        private void restore_watcher(object source, System.Timers.ElapsedEventArgs e, string myfile)
        {
            if (!File.Exists(myfile)) return; // re-opening automatically not yet checked.

            watch_file[myfile].EnableRaisingEvents = true;
            file_timer[myfile].Enabled = false;

            this.Invoke((MethodInvoker)delegate ()
            {
                if (tab_exist(myfile) && tabControl1.SelectedTab.Name == myfile) statusStrip1.Visible = false;
            });
        }

        // To reconnect a mapped network drive whose connection is temporarily broken
        private int reconnect_drive(string myfile)
        {
            // UNC paths have no drive letter to restore, so -1 is returned. Only drives that are
            // network drives or have no root directory are tried: for "Z:\notes\a.txt" the drive
            // name "Z:\" becomes "Z:". 0 means the connection was restored.
            if (myfile.StartsWith(@"\\")) return -1;
            DriveInfo f1 = new DriveInfo(myfile);
            if (f1.DriveType != DriveType.NoRootDirectory && f1.DriveType != DriveType.Network) return -1;
            string drive = f1.Name.Replace(@"\", "");
            IntPtr windowHandle = new IntPtr(0);
            int returnValue = -1;
            returnValue = WNetRestoreSingleConnection(windowHandle, drive, false);
            return returnValue;
        }

        private void toolStripTextBox1_Enter(object sender, EventArgs e)
        {
            // Entering the box selects its text so a new term replaces it.
            if (toolStripTextBox1.Text.Length == 0) return;
            toolStripTextBox1.SelectAll();
        }
        private void toolStripTextBox1_MouseDown(object sender, MouseEventArgs e)
        {
            // A left click on an empty find box shows the whole history.
            if (e.Button == MouseButtons.Right) return;
            if (toolStripTextBox1.Text != string.Empty) return;
            filter_find();
            drop_find();
        }

        private void toolStripTextBox1_TextChanged(object sender, EventArgs e)
        {
            // After a one-shot ignore the handler stops there unless the box is empty; only the
            // emptied case goes on.
            if (ignore_find)
            {
                ignore_find = false;
                if (toolStripTextBox1.Text == string.Empty) toolStripButton6.Visible = false;
                else return;
            }
            // An empty box removes the previous highlights, since hilite_text clears them and then
            // returns; a new term isn't highlighted until Enter or the list closes.
            if (toolStripTextBox1.Text == string.Empty) hilite_text(); // not add to tab_find yet!
            toolStripButton6.Visible = false;
            show_find();
            filter_find();
            if (toolStripTextBox1.Text == string.Empty) return;
            drop_find();
        }

        /// <summary>
        /// Fills comboBox1 newest first with terms containing the text, ignoring case. With no
        /// history the list is left unchanged.
        /// </summary>
        private void filter_find()
        {
            // To protect find filter "" which doesn't include any find_list items
            if (find_list.Count == 0) return;

            string filterstr = toolStripTextBox1.Text;
            comboBox1.Items.Clear();
            int maxFind = 1;

            foreach (string v in find_list)
            {
                if (v.IndexOf(filterstr, StringComparison.OrdinalIgnoreCase) > -1)
                {
                    comboBox1.Items.Insert(0, v);
                }
            }
        }


        private void comboBox1_SelectionChangeCommitted(object o, EventArgs eventArgs)
        {
            if (comboBox1.SelectedItem == null) return;
            // Putting the term in the box raises TextChanged; the list is then reduced to one
            // empty item.
            toolStripTextBox1.Text = comboBox1.SelectedItem.ToString();
            comboBox1.Items.Clear(); comboBox1.Items.Add(""); // to hide comboBox1 after selected. to be shown again
        }

        private void toolStripTextBox1_KeyDown(object sender, KeyEventArgs e)
        {
            // Shift+Enter searches backward and Enter forward; Backspace and Delete show the
            // refresh button and suppress the next suggestion update; Down moves into the
            // suggestion list.
            if (e.Shift && e.KeyCode == Keys.Enter)
            {
                press_find("prev");
                e.SuppressKeyPress = true; // To avoid "Ding" sound
            }
            else if (e.KeyCode == Keys.Enter)
            {
                press_find("next");
                e.SuppressKeyPress = true; // to avoid "Ding" sound
            }
            else if (e.KeyCode == Keys.Back) // because toolStripTextBox1Text autocompelted next part remains, backspace needed enabled
            {
                show_refresh();
            }
            else if (e.KeyCode == Keys.Delete)
            {
                show_refresh();
            }
            else if (e.KeyCode == Keys.Escape) // this works fine but escape does not work after this
            {
                if (comboBox1.DroppedDown) comboBox1.DroppedDown = false;
            }
            else if (e.KeyCode == Keys.Down)
            {
                comboBox1.Focus();
                if (comboBox1.SelectedIndex == -1) comboBox1.SelectedIndex = 0;
                if (comboBox1.DroppedDown) return;
                filter_find();
                drop_find();
            }
        }

        /// <summary>
        /// The refresh button shows that the highlights belong to an older term; the flag makes the
        /// coming TextChanged skip suggestions.
        /// </summary>
        private void show_refresh()
        {
            if (toolStripTextBox1.Text != string.Empty)
            {
                toolStripButton6.Visible = true;
                resize_recent();
            }
            ignore_find = true;
        }

        /// <summary>
        /// Finds the next or previous match from the caret and selects it. A term different from
        /// the highlighted one is highlighted first, which rebuilds found_list. A term is kept in
        /// history only if it is already there or has matches.
        /// </summary>
        private void press_find(string direction)
        {
            if (tabControl1.SelectedTab == null) return;
            string myfile = tabControl1.SelectedTab.Name;

            string findtxt = toolStripTextBox1.Text;
            // for item selection after find item is selected and changed
            if (tab_find[myfile][0] != findtxt) hilite_text();

            toolStripButton6.Visible = false; 
            if (comboBox1.DroppedDown) comboBox1.DroppedDown = false;

            // record the search term as most recent
            if (find_list.Contains(findtxt))
            {
                find_list.Remove(findtxt);
                find_list.Add(findtxt);
            }
            else if (found_list[myfile].Count > 0)
            {
                find_list.Add(findtxt);
            }

            // For consecutive same keyword search, skip is needed for the next index of the same keyword
            RichTextBox tb = (RichTextBox)this.tabControl1.SelectedTab.Controls[0];

            int index = -1;
            StringComparison comp = StringComparison.OrdinalIgnoreCase;
            if (toolStripButton5.Checked) comp = StringComparison.Ordinal;


            if (direction == "next")
            {
                // If the caret still sits on the last match, the search starts after it: "ab"
                // found at 10 with the caret still at 10 searches from 12. A moved caret searches
                // from the caret.
                if (caret_position == -1 || caret_position != tb.SelectionStart) caret_position = tb.SelectionStart;
                else caret_position = tb.SelectionStart + findtxt.Length; // for consecutive hilites
                index = tb.Text.IndexOf(findtxt, caret_position, comp);
            }
            else if (direction == "prev")
            {
                caret_position = tb.SelectionStart;
                index = tb.Text.LastIndexOf(findtxt, caret_position, comp);
            }
            bool findloop = false;

            if (index > -1)
            {
                findloop = true;
            }
            else
            {
                string loopmsg = string.Empty;
                string notmath = string.Empty;
                // found_list is empty only when the current term matched nothing, so no wrap
                // prompt is offered.
                if (found_list[myfile].Count == 0)
                {
                    MessageBox.Show("Not found", app_name, MessageBoxButtons.OK); // No icon and sound
                    return;
                }
                if (direction == "next") loopmsg = "Reach the End. Continue from the Top?";
                else if (direction == "prev") loopmsg = "Reach the Top. Continue from the Bottom?";

                DialogResult mr = MessageBox.Show(loopmsg, app_name, MessageBoxButtons.OKCancel, MessageBoxIcon.Information);
                if (mr == DialogResult.OK)
                {
                    // After confirmation the search restarts from the top, or from the end for a
                    // backward search.
                    if (direction == "next") index = tb.Text.IndexOf(findtxt, 0, comp);
                    else if (direction == "prev") index = tb.Text.LastIndexOf(findtxt, tb.Text.Length, comp);
                    findloop = true;
                }
            }
            if (findloop)
            {
                SendMessage(tb.Handle, EM_HIDESELECTION, 0, 0); // keep the selection visible
                tb.Select(index, findtxt.Length);
                caret_position = index;
                // Position of the match in found_list, counting from 1: with [4, 20, 37], index 20
                // gives "Match 2 of 3".
                int achk = found_list[myfile].IndexOf(index) + 1;
                toolStripLabel1.Text = "Match " + achk + " of " + found_list[myfile].Count;
                // Stored so that switching back to this tab restores the term and the label.
                tab_find[myfile] = new string[] { toolStripTextBox1.Text, toolStripLabel1.Text };
            }

            // resize textBox2
            resize_recent();
        }

        private void comboBox1_DropDownClosed(object sender, EventArgs e)
        {
            // Resets an out-of-range index. A term picked from the list is highlighted when the
            // list closes.
            if (comboBox1.SelectedIndex >= comboBox1.Items.Count) comboBox1.SelectedIndex = -1;
            if (tabControl1.SelectedTab == null) return;
            string myfile = tabControl1.SelectedTab.Name;
            if (tab_find[myfile][0] != toolStripTextBox1.Text) hilite_text();
            show_find();
            toolStripTextBox1.Focus();
        }
        private void drop_find()
        {
            // Opening an already open list again is skipped; the cursor is reset because opening
            // the drop-down can change it.
            if (comboBox1.DroppedDown) return;
            comboBox1.DroppedDown = true;
            Cursor.Current = Cursors.Default;
        }
        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            press_find("next");
        }

        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            press_find("prev");
        }

        /// <summary>
        /// Removes the tab's old highlights by painting all text in the box's background colour,
        /// then paints each literal match of the find box text yellow and records the match starts.
        /// The caret is put back afterwards, and the label shows "Found n" or "Not Found".
        /// </summary>
        private void hilite_text()
        {
            if (tabControl1.SelectedTab == null) return;

            RichTextBox tb = (RichTextBox)this.tabControl1.SelectedTab.Controls[0];
            string myfile = tabControl1.SelectedTab.Name;
            toolStripTextBox1.Focus();

            SendMessage(tb.Handle, EM_HIDESELECTION, 1, 0); // to disable highlight disappear/restore on focus move
            int seltxt = tb.SelectionStart; 
            // Old highlights are cleared only if this tab has a highlighted term, so untouched
            // text is not repainted.
            if (tab_find[myfile][0] != string.Empty)
            {
                tb.SelectAll();
                ignore_hilite = true;
                tb.SelectionBackColor = tb.BackColor;
                mono_selection_back(tb, tb.BackColor);
                tb.DeselectAll();
                tb.SelectionStart = seltxt;
                found_list[myfile].Clear();
                toolStripLabel1.Text = string.Empty;
                tab_find[myfile] = new string[] { string.Empty, string.Empty };
            }
            if (toolStripTextBox1.Text == string.Empty) return;
            
            // special character applied
            string pattern = Regex.Escape(toolStripTextBox1.Text);
            // Regex.Escape makes the term match as literal text; each highlight covers the term's
            // length from the match start.
            int matchHiLite = toolStripTextBox1.Text.Length;
            RegexOptions ropt = RegexOptions.IgnoreCase;
            // The Case sensitive button turns off IgnoreCase.
            if (toolStripButton5.Checked) ropt = RegexOptions.None;
            MatchCollection mc = Regex.Matches(tb.Text, pattern, ropt);
            if (mc.Count == 0)
            {
                toolStripLabel1.Text = "Not Found";
                tab_find[myfile] = new string[] { toolStripTextBox1.Text, toolStripLabel1.Text };
            }
            else
            {
                foreach (System.Text.RegularExpressions.Match m in mc)
                {
                    found_list[myfile].Add(m.Index);
                    tb.Select(m.Index, matchHiLite);
                    // Each colour change may raise TextChanged, so the one-shot flag is set before
                    // every one.
                    ignore_hilite = true;
                    tb.SelectionBackColor = Color.Yellow;
                    mono_selection_back(tb, Color.Yellow);
                }

                tb.DeselectAll();
                tb.SelectionStart = seltxt;
                string achk = mc.Count.ToString();
                toolStripLabel1.Text = "Found " + achk;
                tab_find[myfile] = new string[] { toolStripTextBox1.Text, toolStripLabel1.Text };
                toolStripLabel1.ToolTipText = tab_find[myfile][0];
            }
        }

        // Mono's RichTextBox keeps SelectionBackColor without drawing it. Its text document draws the
        // back colour that FormatText gives the selection, as Mono's own SelectionColor does.
        private static void mono_selection_back(RichTextBox tb, Color color)
        {
            // CharIndexToLineTag gives its results through out parameters; Invoke writes them back
            // into the start and end arrays, so [1] holds the line and [3] the position within it.
            System.Reflection.BindingFlags all = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public;
            System.Reflection.FieldInfo field = typeof(TextBoxBase).GetField("document", all);
            if (field == null) return; // .NET Framework draws SelectionBackColor itself
            object doc = field.GetValue(tb);
            Type line = typeof(TextBoxBase).Assembly.GetType("System.Windows.Forms.Line");
            Type specified = typeof(TextBoxBase).Assembly.GetType("System.Windows.Forms.FormatSpecified");
            object[] start = { tb.SelectionStart, null, null, 0 };
            object[] end = { tb.SelectionStart + tb.SelectedText.Length, null, null, 0 };
            doc.GetType().GetMethod("CharIndexToLineTag", all).Invoke(doc, start);
            doc.GetType().GetMethod("CharIndexToLineTag", all).Invoke(doc, end);
            doc.GetType().GetMethod("FormatText", all, null, new[] { line, typeof(int), line, typeof(int), typeof(Font), typeof(Color), typeof(Color), specified }, null)
                .Invoke(doc, new object[] { start[1], (int)start[3] + 1, end[1], (int)end[3] + 1, null, Color.Empty, color, Enum.Parse(specified, "BackColor") });
            doc.GetType().GetMethod("UpdateView", all, null, new[] { line, typeof(int) }, null).Invoke(doc, new object[] { start[1], 0 });
        }

        private void toolStripButton5_Click(object sender, EventArgs e)
        {
            // Toggling case sensitivity highlights the same term again under the new setting.
            hilite_text();
        }

        private void toolStripButton6_Click(object sender, EventArgs e)
        {
            // Refresh highlights the box's current term and hides itself.
            hilite_text();
            toolStripButton6.Visible = false;
            resize_recent();
        }

        // Detect encoding
        private string encoding_show(Encoding enc)
        {
            // Maps the encoding's type name to a menu label; the comparison with ansi catches the
            // ANSI code page when its type name isn't one of those listed.
            string s = enc.ToString();
            if (s == "System.Text.UTF8Encoding") return "UTF-8";
            else if (s == "System.Text.SBCSCodePageEncoding" || enc == ansi) return "ANSI";
            else if (s == "System.Text.UnicodeEncoding") return "UTF-16";
            else if (s == "System.Text.UTF32Encoding") return "UTF-32";
            
            else return "Unknown (no record)";
        }

        private bool detect_bom(ref byte[] bytes, ref Encoding enc)
        {
            // Checks the first bytes for a byte-order mark. FF FE begins both UTF-16 LE and UTF-32
            // LE (FF FE 00 00), so UTF-8 and UTF-32 are tried before UTF-16. For example, FF FE 41
            // 00 gives UTF-16 LE and FF FE 00 00 gives UTF-32 LE. Fewer than two bytes return
            // false and leave enc unchanged.
            if (bytes.Count() < 2) return false;
            string bom2 = String.Format("{0:X2}", bytes[0]), bom3 = String.Format("{0:X2}", bytes[1]);
            
            // UTF-16 FE FF
            // UTF-32 FF FE 00 00
            bool utf16 = bom2 == "FE" && bom3 == "FF" || bytes.Count() < 4 && bom2 == "FF" && bom3 == "FE";
            if (!utf16)
            {
                if (bytes.Count() < 3) return false;
                string bom4 = String.Format("{0:X2}", bytes[2]);
                if (bom2 == "EF" && bom3 == "BB" && bom4 == "BF")
                {
                    enc = Encoding.UTF8;
                    bytes = bytes.Skip(3).ToArray();
                    return true;
                }
                else if (bytes.Count() < 4) return false;
                string bom5 = String.Format("{0:X2}", bytes[3]);
                if (bom2 == "00" && bom3 == "00" && bom4 == "FE" && bom5 == "FF"
                    || bom2 == "FF" && bom3 == "FE" && bom4 == "00" && bom5 == "00")
                {
                    enc = bom2 == "00" ? new UTF32Encoding(true, true) : Encoding.UTF32; // 00 00 FE FF is big-endian
                    bytes = bytes.Skip(4).ToArray(); return true;
                }
            }

            // UTF-16
            if (bom2 == "FE" && bom3 == "FF" || bom2 == "FF" && bom3 == "FE")
            {
                enc = bom2 == "FE" ? Encoding.BigEndianUnicode : Encoding.Unicode; // FE FF is big-endian
                bytes = bytes.Skip(2).ToArray();
                return true;
            }
            return false;
        }

        // encoding detecting UTF-8 if utf-8 count > default count
        // https://en.wikipedia.org/wiki/UTF-8#Codepage_layout
        private Encoding detect_utf8(byte[] bytes)
        {
            // Walks the bytes and, at each non-ASCII byte, checks whether a valid 2-, 3- or 4-byte
            // UTF-8 sequence starts there. ds[2..4] count those sequences and ds[1] counts other
            // high bytes; a valid sequence is skipped whole. ASCII (ds[0]) takes no part in the
            // vote, and UTF-8 wins only if a multi-byte count is the largest.
            int clen = bytes.Count();
            int[] ds = new int[5];
            int i = 0, chars;
            for (chars = 0; chars < clen; chars = chars + i)
            {
                i = 0; // rest after each char loop
                string x = String.Format("{0:X2}", bytes[chars]);
                // Bytes 00 to 7F are single ASCII characters.
                if (Regex.IsMatch(x, "[0-7][0-F]"))
                {
                    ds[0]++; i = 1; continue;
                }
                else if (Regex.IsMatch(x, "[8-F][0-F]")) i = 1;
                int c1 = chars + 1;
                if (c1 < clen)
                {
                    string y = String.Format("{0:X2}", bytes[c1]);
                    // A C2 to DF lead with one 80 to BF continuation byte is a 2-byte sequence.
                    // The 3- and 4-byte checks below can raise i further.
                    if ((Regex.IsMatch(x, "C[2-F]|D[0-F]"))
                        && Regex.IsMatch(y, "[8-B][0-F]")) i = 2;
                    int c2 = chars + 2;
                    if (c2 < clen)
                    {
                        string z = String.Format("{0:X2}", bytes[c2]);
                        if (x == "E0" && Regex.IsMatch(y, "[A-B][0-F]") && Regex.IsMatch(z, "[8-B][0-F]")
                            || Regex.IsMatch(x, "E[1-CEF]") && Regex.IsMatch(y, "[8-B][0-F]") && Regex.IsMatch(z, "[8-B][0-F]")
                            || x == "ED" && Regex.IsMatch(y, "[8-9][0-F]") && Regex.IsMatch(z, "[8-B][0-F]")) i = 3;
                        int c3 = chars + 3;
                        if (c3 < clen)
                        {
                            string w = String.Format("{0:X2}", bytes[c3]);
                            if (x == "F0" && Regex.IsMatch(y, "[9-B][0-F]") && Regex.IsMatch(z, "[8-B][0-F]") && Regex.IsMatch(w, "[8-B][0-F]")
                                || Regex.IsMatch(x, "F[1-3]") && Regex.IsMatch(y, "[8-B][0-F]") && Regex.IsMatch(z, "[8-B][0-F]") && Regex.IsMatch(w, "[8-B][0-F]")
                                || x == "F4" && Regex.IsMatch(y, "8[0-F]") && Regex.IsMatch(z, "[8-B][0-F]") && Regex.IsMatch(w, "[8-B][0-F]")) i = 4;
                        }
                    }
                }
                // i is at least 1 here, so the loop always moves forward.
                if (i > 0) ds[i]++; else if (i == 0) i = 1;
            }
            int dcount = 0;
            int mindex = 0;
            for (i = 1; i < ds.Length; i++)
            {
                if (ds[i] > dcount)
                {
                    dcount = ds[i];
                    mindex = i;
                }
            }
            // "café" in UTF-8 is 63 61 66 C3 A9: C3 A9 counts in ds[2], so UTF-8 wins. In
            // Windows-1252 it ends in a lone E9, counted in ds[1], so ANSI wins. Pure ASCII leaves
            // every count at 0 and returns ANSI, and a tie goes to the lower index.
            if (mindex > 1) return Encoding.UTF8;
            else return ansi;
        }

        /// <summary>
        /// DoubleBuffered is a protected property, so reflection is the only way to set it on an
        /// existing control from outside.
        /// </summary>
        public static void SetDoubleBuffering(Control control, bool value)
        {
            System.Reflection.PropertyInfo controlProperty = typeof(Control).GetProperty("DoubleBuffered", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            controlProperty.SetValue(control, value, null);
        }
    }
}
