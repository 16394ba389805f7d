/*
 * Builds a user folder of three recordings with .wav and .inf files, starts the Player form on it
 * and drives its private handlers by reflection through TestApp, then checks the grid, the
 * RecordingsList.xml kept beside the recordings and the .inf files. Most tests call MakeRecordings
 * first, because it sets m_sRec, which the Wav, Inf, Entry and InfText helpers all read. Several
 * steps hand work to a file watcher or to queued UI messages, so they poll with TestApp.Until or
 * pump with TestApp.Pump before checking results. The query and interface tests also read what the
 * form writes to Queries.ini and to an interface XML file.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using WavPlayer;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The recordings list, the recording's data and bookmarks, queries and the interface file,
    /// through the Player form on a folder of recordings made here (Recordings beside the exe).
    /// </summary>
    public class RecordingsListTests
    {
        /// <summary>
        /// Folder holding the recordings, set by MakeRecordings; every helper below builds its
        /// paths from it, so none of them works before MakeRecordings has run.
        /// </summary>
        private static string m_sRec;

        /// <summary>
        /// Alpha (phone, a bookmark with a comment), Beta (room) with .inf companions, and Gamma
        /// with none, dated now; no RecordingsList.xml; in the user's path.
        /// </summary>
        private static string MakeRecordings()
        {
            // Install returns the app folder; the recordings folder is made inside it, and its
            // name holds a space.
            string sApp = TestApp.Install();
            // The user's path decides the folder before the main data location.
            m_sRec = Path.Combine(sApp, "My Recs");
            // The user's folder is created empty, so only the files written below are in it and no
            // RecordingsList.xml exists yet.
            Directory.CreateDirectory(m_sRec);
            // Admin's UserPath points at the folder just made; the users file is the one AppVars
            // names.
            IniFile.WriteString(AppVars.USERS_FILE, "Admin", "UserPath", m_sRec);
            // The main data location is a fresh empty scratch folder, so recordings shown by the
            // Player can only have come from the user's path.
            IniFile.WriteString(AppVars.CONFIG_FILE, "General", "MainDataLocation", TestFolders.NewScratch());
            // The lengths are 3, 2 and 1 seconds, at 8000 bytes of audio per second in Wav below.
            Wav("Admin-Alpha.wav", 3);
            Wav("Admin-Beta.wav", 2);
            Wav("Gamma.wav", 1);
            // Alpha's bookmark and its comment share position 1, which is how the comment body is
            // tied to that bookmark.
            Inf("Admin-Alpha", "{FileName Alpha} {Date 12/01/20 22:30:00} {Xfrom Pn} {User Admin} {Tm [00:00:03.00]}", "{Subject Budget talk}{Source John}",
                "{Bookmark @ [     1] intro}", "<Comment @ [     1]>\r\nfirst words\r\n<End>");
            // Empty bookmark and comment arguments leave Beta's .inf with its two section markers
            // and nothing after them.
            Inf("Admin-Beta", "{FileName Beta} {Date 01/15/21 09:00:00} {Xfrom Rm} {User Admin} {Tm [00:00:02.00]}", "{Subject Night call}{Source Alice}", "", "");
            return sApp;
        }

        /// <summary>
        /// Writes a 58-byte WAV header and 8000 × Seconds bytes of 0xFF; for Seconds = 2 the file
        /// is 58 + 16000 bytes long.
        /// </summary>
        private static void Wav(string Name, int Seconds)
        {
            // One byte per sample at 8000 samples a second, so the byte count is also the sample
            // count written in the fact chunk.
            byte[] abData = Enumerable.Repeat((byte)0xFF, 8000 * Seconds).ToArray();
            using (BinaryWriter w = new BinaryWriter(File.Create(Path.Combine(m_sRec, Name))))
            {
                // The RIFF size is the whole file minus its first 8 bytes: 58 − 8 = 50, plus the
                // audio.
                w.Write("RIFF".ToCharArray()); w.Write(50 + abData.Length); w.Write("WAVEfmt ".ToCharArray());
                // An 18-byte fmt chunk: format tag 7 (μ-law, which the list later reports as CCITT
                // u-Law), one channel, 8000 Hz, 8000 bytes per second, block 1, 8 bits and a zero
                // extra size.
                w.Write(18); w.Write((short)7); w.Write((short)1); w.Write(8000); w.Write(8000); w.Write((short)1); w.Write((short)8); w.Write((short)0);
                // The fact chunk's one 4-byte field holds the sample count, which equals the data
                // length here.
                w.Write("fact".ToCharArray()); w.Write(4); w.Write(abData.Length);
                // The data chunk begins at offset 50, so the audio starts at byte 58.
                w.Write("data".ToCharArray()); w.Write(abData.Length); w.Write(abData);
            }
        }

        /// <summary>
        /// Writes an .inf as the header line, the subject/source line, the bookmarks marker, the
        /// bookmark lines, the comments marker and the comment blocks, joined with CRLF; an empty
        /// Bookmarks or Comments argument adds no line at all.
        /// </summary>
        private static void Inf(string Name, string Line1, string Line2, string Bookmarks, string Comments)
        {
            File.WriteAllText(Path.Combine(m_sRec, Name + ".inf"), Line1 + "\r\n" + Line2 + "\r\n<Begin Bookmarks and Comments>\r\n" +
                (Bookmarks == "" ? "" : Bookmarks + "\r\n") + "<Begin Comments Body>\r\n" + (Comments == "" ? "" : Comments + "\r\n"));
        }

        /// <summary>
        /// Reads one named column from every grid row as text, in the grid's current order; a cell
        /// holding null would throw here.
        /// </summary>
        private static string[] Column(Player p, string Name)
        {
            return Grid(p).Rows.Cast<DataGridViewRow>().Select(r => r.Cells[Name].Value.ToString()).ToArray();
        }

        private static DataGridView Grid(Player p)
        {
            // The grid is a private field of the form, reached through TestApp.Field.
            return TestApp.Field<DataGridView>(p, "PlaylistGrid");
        }

        private static int Row(Player p, string FileName)
        {
            // Gives −1 when the file is not listed, which makes indexing a row with it fail.
            return Array.IndexOf(Column(p, "FileName"), FileName);
        }

        /// <summary>
        /// Loads RecordingsList.xml from disk on every call, so it shows what the form has saved
        /// rather than what it holds; it returns null when no Recording has that FileName.
        /// </summary>
        private static XmlNode Entry(string FileName)
        {
            XmlDocument xd = new XmlDocument();
            xd.Load(Path.Combine(m_sRec, "RecordingsList.xml"));
            // The name goes into the XPath between double quotes.
            return xd.SelectSingleNode("Recordings/Recording[FileName=\"" + FileName + "\"]");
        }

        private static string InfText(string Name)
        {
            // Reads the .inf whole, so callers can compare it exactly or search it for substrings.
            return File.ReadAllText(Path.Combine(m_sRec, Name + ".inf"));
        }

        /// <summary>
        /// Covers loading, date ordering under a day-first culture, fields taken from .inf files or
        /// the audio, the watcher on the folder, Recover, and scanning a folder that has no list.
        /// </summary>
        [Fact]
        public void ListLoadsFromTheFolderSortsByDateAndFollowsInfChanges()
        {
            MakeRecordings();
            // With ViewListLIFO the list runs newest first; the assert below depends on this and
            // on Gamma's write time being newer than both .inf dates.
            IniFile.WriteString(AppVars.USERS_FILE, "Admin", "ViewListLIFO", "True");
            // A user whose culture writes dates day first still gets the list's MM/dd/yy dates.
            System.Globalization.CultureInfo ciUser = System.Threading.Thread.CurrentThread.CurrentCulture;
            // en-GB reads dates day first; the previous culture is saved just above and restored
            // in finally, since later tests run on this thread.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-GB");
            // The player starts only after the users file and the culture are set, so both apply
            // to the first load.
            Player p = TestApp.StartPlayer();
            try
            {
                // Newest first as dates, not as text ("01/15/21" would sort last as text).
                Assert.Equal(new[] { "Gamma.wav", "Admin-Beta.wav", "Admin-Alpha.wav" }, Column(p, "FileName"));
                // Gamma has no .inf and shows N/A; Alpha's .inf says Pn yet the column shows Pn+,
                // and Alpha is the only recording with a bookmark.
                Assert.Equal(new[] { "N/A", "Rm", "Pn+" }, Column(p, "Type"));
                // The count label agrees with the three rows.
                Assert.Equal("3", TestApp.Field<Label>(p, "ListedItemsValue").Text);
                // Subject comes from the .inf's second line and is saved in the list, which the
                // first load created.
                Assert.Equal("Budget talk", Entry("Admin-Alpha.wav").SelectSingleNode("Subject").InnerText);
                // The bookmark's child nodes hold position, title and comment in that order, and
                // the comment keeps the CRLF that ends its last line.
                Assert.Equal("1|intro|first words\r\n", string.Join("|", Entry("Admin-Alpha.wav").SelectSingleNode("Bookmarks/Bookmark").ChildNodes.Cast<XmlNode>().Select(n => n.InnerText)));
                // Without an .inf: origin U, the user before a '-' (none here), the length read from the audio.
                Assert.Equal("U|N/A|00:00:01.00|CCITT u-Law", string.Join("|", new[] { "Xfrom", "User", "Tm", "Format" }.Select(n => Entry("Gamma.wav").SelectSingleNode(n).InnerText)));

                // An .inf changed on disk updates its row and entry (the file watcher).
                File.WriteAllText(Path.Combine(m_sRec, "Admin-Beta.inf"), InfText("Admin-Beta").Replace("Night call", "Day call"));
                // The watcher reacts asynchronously, so the Subject column is polled for up to 5
                // seconds instead of being read at once.
                Assert.True(TestApp.Until(() => Column(p, "Subject").Contains("Day call"), 5000));
                // The saved list follows the changed .inf as well as the grid.
                Assert.Equal("Day call", Entry("Admin-Beta.wav").SelectSingleNode("Subject").InnerText);

                // Recover rebuilds the list from the files; a new file is then listed, also with
                // an .inf of one line (no source or subject).
                Wav("Delta.wav", 1);
                // Delta's .inf has only the header line, with no subject/source line and no
                // markers.
                File.WriteAllText(Path.Combine(m_sRec, "Delta.inf"), "{FileName Delta} {Date 01/20/21 10:00:00} {Xfrom Rm} {User Admin} {Tm [00:00:01.00]}\r\n");
                // The new .wav is listed by the watcher before Recover is pressed.
                Assert.True(TestApp.Until(() => Column(p, "FileName").Contains("Delta.wav"), 5000));
                // Recover rebuilds the list from the folder, and the assert after it reads Delta's
                // entry from the rebuilt file.
                TestApp.Click(p, "RecoverBtn_Click");
                // Xfrom is taken from the one-line .inf while Subject is empty, giving "Rm|".
                Assert.Equal("Rm|", Entry("Delta.wav").SelectSingleNode("Xfrom").InnerText + "|" + Entry("Delta.wav").SelectSingleNode("Subject").InnerText);
                // Four rows after the rebuild: the three recordings plus Delta.
                Assert.Equal("4", TestApp.Field<Label>(p, "ListedItemsValue").Text);

                // Another folder without a list is scanned (as Choose does), and gets no list.
                string sOther = TestFolders.NewScratch();
                // A copy of Gamma, so the other folder holds one readable audio file and nothing
                // else.
                File.Copy(Path.Combine(m_sRec, "Gamma.wav"), Path.Combine(sOther, "Other.wav"));
                // m_sPath is private, so it is set by reflection, pointing the form at the other
                // folder.
                typeof(Player).GetField("m_sPath", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(p, sOther);
                // Called with the same two flags that Choose uses; the asserts after it show the
                // folder is listed yet no RecordingsList.xml is written there.
                TestApp.Call(p, "LoadFiles", true, false);
                Assert.Equal(new[] { "Other.wav" }, Column(p, "FileName"));
                Assert.False(File.Exists(Path.Combine(sOther, "RecordingsList.xml")));
            }
            finally
            {
                // Put back before closing, so a failed assert still leaves the thread's culture as
                // it was.
                System.Threading.Thread.CurrentThread.CurrentCulture = ciUser;
                TestApp.Close(p);
            }
        }

        /// <summary>
        /// Renames through the grid's name cell, cancels an edit with Escape, opens Explorer on a
        /// selected file, and removes two recordings after one confirmation, checking the files and
        /// the list each time.
        /// </summary>
        [Fact]
        public void RenameRemoveAndLocateFromTheList()
        {
            MakeRecordings();
            Player p = TestApp.StartPlayer();
            try
            {
                // One grid reference is used throughout; rows keep their positions while cells are
                // edited.
                DataGridView g = Grid(p);
                // A list cut short is rebuilt from the folder at the first rename.
                File.WriteAllText(Path.Combine(m_sRec, "RecordingsList.xml"), "<Recordings><Recording>");
                // Rename in the cell: the prefix and extension stay, the .inf follows.
                foreach (string[] asName in new[] { new[] { "Admin-Alpha.wav", "Lunch", "Admin-Lunch" }, new[] { "Gamma.wav", "Solo", "Solo" } })
                {
                    // The row is looked up anew for each pair, since the earlier rename has
                    // changed the names in the grid.
                    int i = Row(p, asName[0]);
                    // Column 1 is the name cell; begin-edit changes the value it shows, as the
                    // Escape check further down confirms.
                    TestApp.Call(p, "PlaylistGrid_CellBeginEdit", g, new DataGridViewCellCancelEventArgs(1, i));
                    // Only the bare new name is typed, without prefix or extension.
                    g.Rows[i].Cells[1].Value = asName[1];
                    // End-edit carries out the rename on disk, in the list and in the .inf.
                    TestApp.Call(p, "PlaylistGrid_CellEndEdit", g, new DataGridViewCellEventArgs(1, i));
                    // The cell shows the full name again: "Admin-" stays for Alpha, and Gamma,
                    // which had no prefix, becomes plain "Solo".
                    Assert.Equal(asName[2] + ".wav", g.Rows[i].Cells[1].Value);
                    Assert.True(File.Exists(Path.Combine(m_sRec, asName[2] + ".wav")));
                    // Entry loads the list file, which was written cut short before the loop, so
                    // finding no old entry and a new one shows the list was rebuilt and saved
                    // rather than read.
                    Assert.Null(Entry(asName[0]));
                    Assert.NotNull(Entry(asName[2] + ".wav"));
                }
                // The .inf follows the rename, and its FileName field holds the bare name without
                // prefix.
                Assert.StartsWith("{FileName Lunch}", InfText("Admin-Lunch"));
                // Beta, never renamed, is still in the rebuilt list.
                Assert.NotNull(Entry("Admin-Beta.wav"));
                // Escape while editing puts the whole name back.
                g.CurrentCell = g.Rows[0].Cells[1];
                string sName = g.CurrentCell.Value.ToString();
                // BeginEdit raises CellBeginEdit, which swaps the shown value for the editable
                // part, so the value differs from the full name.
                g.BeginEdit(true);
                Assert.NotEqual(sName, g.CurrentCell.Value);
                // ProcessDialogKey is protected, so Escape is sent through TestApp.Call;
                // cancelling must restore the whole name, not the shortened one shown while
                // editing.
                TestApp.Call(g, "ProcessDialogKey", Keys.Escape);
                Assert.Equal(sName, g.Rows[0].Cells[1].Value);
                // Alpha's .inf moved with the rename to Lunch, so none is left under the old name.
                Assert.False(File.Exists(Path.Combine(m_sRec, "Admin-Alpha.inf")));

                // Locate on disk starts Explorer.exe (the stand-in in the app folder).
                string sLog = Path.Combine(TestFolders.NewScratch(), "Explorer.log");
                // The Explorer.exe that the menu item starts writes to the log path given here,
                // and the assert below expects the selected file's path to end it.
                Environment.SetEnvironmentVariable("EXPLORER_LOG", sLog);
                string sCwd = Environment.CurrentDirectory;
                // The current directory is the app folder only while the menu item runs, and the
                // previous one is put back on the next line after the click.
                Environment.CurrentDirectory = TestFolders.AppFolder;
                g.ClearSelection();
                g.Rows[Row(p, "Solo.wav")].Selected = true;
                TestApp.Click(p, "locateOnDiskToolStripMenuItem_Click");
                Environment.CurrentDirectory = sCwd;
                // The process runs on its own, so the log file is polled for up to 10 seconds.
                Assert.True(TestApp.Until(() => File.Exists(sLog), 10000));
                Assert.EndsWith("Solo.wav" + Environment.NewLine, File.ReadAllText(sLog));

                // Remove two after one confirmation: files, .inf and entries go.
                TestApp.Answer = DialogResult.Yes;
                g.ClearSelection();
                g.Rows[Row(p, "Admin-Lunch.wav")].Selected = true;
                g.Rows[Row(p, "Admin-Beta.wav")].Selected = true;
                // One click removes both selected rows.
                TestApp.Click(p, "removeToolStripMenuItem_Click");
                Assert.Equal(new[] { "Solo.wav" }, Column(p, "FileName"));
                Assert.Equal("1", TestApp.Field<Label>(p, "ListedItemsValue").Text);
                // Only the list and Solo.wav are left: both .wav files and both .inf files went,
                // and Solo, made from Gamma, never had an .inf.
                Assert.Equal(new[] { "RecordingsList.xml", "Solo.wav" }, Directory.GetFiles(m_sRec).Select(Path.GetFileName).OrderBy(s => s).ToArray());
                Assert.Null(Entry("Admin-Beta.wav"));
            }
            finally
            {
                TestApp.Close(p);
            }
        }

        /// <summary>
        /// Loads Alpha's data and bookmarks into the edit boxes, adds and edits bookmarks, renames
        /// through Apply, refuses a name that is taken, plays from a bookmark, deletes bookmarks
        /// and renames within a folder whose name holds the name part.
        /// </summary>
        [Fact]
        public void RecordingDataAndBookmarksAreKeptInTheInf()
        {
            MakeRecordings();
            // A one-second recording with no .inf, named so that its name part "My" also appears
            // in the folder name "My Recs".
            Wav("Admin-My.wav", 1);
            Player p = TestApp.StartPlayer();
            try
            {
                DataGridView b = TestApp.Field<DataGridView>(p, "BookmarksGrid");
                // A double-click on column 1 loads Alpha into the edit boxes and the bookmarks
                // grid.
                TestApp.Call(p, "PlaylistGrid_CellDoubleClick", Grid(p), new DataGridViewCellEventArgs(1, Row(p, "Admin-Alpha.wav")));
                // The name box shows Alpha without its "Admin-" prefix and extension.
                Assert.Equal("Alpha", TestApp.Field<TextBox>(p, "FileNameTextBox").Text);
                Assert.Equal("John", TestApp.Field<TextBox>(p, "SourceTextBox").Text);
                // Position 1 is shown as 00:00:01, followed by title and comment.
                Assert.Equal("00:00:01|intro|first words\r\n", string.Join("|", b.Rows[0].Cells.Cast<DataGridViewCell>().Select(c => c.Value)));

                // Bookmarks while playing: one a second at most.
                TestApp.Click(p, "BookmarkBtn_Click");
                // The second press comes straight after the first and adds no row: Alpha's one
                // bookmark plus one new one makes two.
                TestApp.Call(p, "BookmarkBtn_Click", null, EventArgs.Empty);
                Assert.Equal(2, b.Rows.Count);
                b.ClearSelection();
                // The new bookmark is row 1 for now; it was taken at position 0, and after the
                // reload below it sorts ahead of intro at 1 second.
                b.Rows[1].Selected = true;
                b.Rows[1].Cells["BookmarkTitle"].Value = "decision";
                TextBox tbComment = TestApp.Field<TextBox>(p, "BookmarkCommentTextBox");
                tbComment.Focus();
                // The comment is typed while its box has focus, so leaving the box is what stores
                // it on the selected bookmark.
                tbComment.Text = "we agree";
                // Selecting both, after leaving the box, clears it; going back into it and out
                // again (on Apply) loses neither comment.
                b.Focus();
                // Adding row 0 leaves two bookmarks selected, and the comment box empties instead
                // of showing either comment.
                b.Rows[0].Selected = true;
                Assert.Equal("", tbComment.Text);
                // Focus goes back into the emptied box, so Apply makes it lose focus again; the
                // asserts below show that neither bookmark's comment is overwritten with the empty
                // text.
                tbComment.Focus();

                TestApp.Field<TextBox>(p, "FileNameTextBox").Text = "Plan";
                TestApp.Field<TextBox>(p, "SubjectTextBox").Text = "Plan 2027";
                TestApp.Field<TextBox>(p, "SourceTextBox").Text = "Jane";
                // Apply runs on mouse-up of the left button, and this call stands in for the
                // click.
                TestApp.Call(p, "ApplyChangesBtn_MouseUp", null, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                // Pumps messages for 300 ms so work Apply has queued, such as the focus change,
                // runs before the checks.
                TestApp.Pump(300);

                // The rename moved the .inf as well, keeping the prefix: Admin-Alpha became
                // Admin-Plan.
                Assert.False(File.Exists(Path.Combine(m_sRec, "Admin-Alpha.inf")));
                string sInf = InfText("Admin-Plan");
                // The header line carries the new name but keeps the original date.
                Assert.StartsWith("{FileName Plan} {Date 12/01/20 22:30:00}", sInf);
                Assert.Contains("{Subject Plan 2027}{Source Jane}", sInf);
                // The new title is written just after its position's closing bracket.
                Assert.Contains("] decision}", sInf);
                // On failure the whole .inf text is shown as the message.
                Assert.True(sInf.Contains("we agree\r\n<End>"), sInf);
                // The comment typed earlier is still written next to the new one.
                Assert.Contains("first words", sInf);
                int i = Row(p, "Admin-Plan.wav");
                // The grid row shows the new source.
                Assert.Equal("Jane", Grid(p).Rows[i].Cells["Source"].Value);
                Assert.Equal("Plan 2027", Entry("Admin-Plan.wav").SelectSingleNode("Subject").InnerText);
                // The list entry holds both bookmarks.
                Assert.Equal(2, Entry("Admin-Plan.wav").SelectNodes("Bookmarks/Bookmark").Count);

                // A name already taken keeps the recording's name, .inf and bookmarks.
                TestApp.Field<TextBox>(p, "FileNameTextBox").Text = "Beta";
                // Beta is taken by Admin-Beta.wav, so this Apply must be refused.
                TestApp.Call(p, "ApplyChangesBtn_MouseUp", null, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                TestApp.Pump(300);
                // TestApp records the texts of message boxes, so the refusal can be checked by its
                // text.
                Assert.Contains(TestApp.MessageBoxes, m => m.Contains("A file with this name already exists."));
                // The name box goes back to the current name.
                Assert.Equal("Plan", TestApp.Field<TextBox>(p, "FileNameTextBox").Text);
                Assert.Contains("] decision}", InfText("Admin-Plan"));
                // Beta's .inf was not overwritten by Plan's data.
                Assert.Contains("Night call", InfText("Admin-Beta"));

                // Read back on load; a double-click on a bookmark plays from it.
                TestApp.Call(p, "LoadRow", Grid(p).Rows[i], true);
                // After reloading, bookmarks are in position order, so the new one at 0 seconds
                // with its title and comment comes first.
                Assert.Equal("00:00:00|decision|we agree\r\n", string.Join("|", b.Rows[0].Cells.Cast<DataGridViewCell>().Select(c => c.Value)));
                // Row 1 is intro at 1 second; playback must start from there.
                TestApp.Call(p, "BookmarksGrid_CellDoubleClick", b, new DataGridViewCellEventArgs(0, 1));
                // The range allows for the player moving on a little between the start and this
                // read.
                Assert.InRange(TestApp.Field<WavPlayer.WavPlayer>(p, "wpWavPlayer").Position, 1.0, 1.5);

                // Delete one, then clear all (after the confirmation).
                b.ClearSelection();
                // Row 1 is intro, so intro goes and decision stays.
                b.Rows[1].Selected = true;
                // Deleting writes the .inf at once; the asserts after it read the file with no
                // Apply.
                TestApp.Click(p, "BookmarkDeleteBtn_Click");
                Assert.DoesNotContain("intro", InfText("Admin-Plan"));
                Assert.Contains("decision", InfText("Admin-Plan"));
                TestApp.Answer = DialogResult.Yes;
                // Answer is Yes, so clearing goes ahead and the .inf keeps no bookmark line.
                TestApp.Click(p, "ClearBookmarksBtn_Click");
                Assert.DoesNotContain("{Bookmark", InfText("Admin-Plan"));

                // Only the name part is renamed, also where the folder's name holds it ("My Recs").
                TestApp.Call(p, "LoadRow", Grid(p).Rows[Row(p, "Admin-My.wav")], true);
                TestApp.Field<TextBox>(p, "FileNameTextBox").Text = "Talk";
                TestApp.Call(p, "ApplyChangesBtn_MouseUp", null, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                TestApp.Pump(300);
                // Only the name part of the file changed; the folder path "My Recs", which holds
                // the same "My", was left alone, and the other recordings are as before.
                Assert.Equal(new[] { "Admin-Beta.wav", "Admin-Plan.wav", "Admin-Talk.wav", "Gamma.wav" }, Directory.GetFiles(m_sRec, "*.wav").Select(Path.GetFileName).OrderBy(n => n).ToArray());
            }
            finally
            {
                TestApp.Close(p);
            }
        }

        /// <summary>
        /// Shorthand for reading one of the form's controls by field name.
        /// </summary>
        private static T Ctl<T>(Player p, string Name) where T : Control
        {
            return TestApp.Field<T>(p, Name);
        }

        /// <summary>
        /// Loads a hand-written .inf with a bookmark lacking a title, a position above an hour and
        /// a two-line comment, then checks the grid and that the file is unchanged afterwards.
        /// </summary>
        [Fact]
        public void InfIsReadIntoTheBookmarksAndWrittenBackInTheSameForm()
        {
            MakeRecordings();
            // The header already has Pn+, matching how a recording with bookmarks is shown;
            // positions are right-aligned in six characters, and the comment at 3725 belongs to
            // the bookmark with no title.
            string sInf = "{FileName Alpha} {Date 12/01/20 22:30:00} {Xfrom Pn+} {User Admin} {Tm [00:00:03.00]}\r\n{Subject Budget talk}{Source John}\r\n" +
                "<Begin Bookmarks and Comments>\r\n{Bookmark @ [     1] intro}\r\n{Bookmark @ [  3725]}\r\n<Begin Comments Body>\r\n" +
                "<Comment @ [  3725]>\r\nline one\r\nline two\r\n<End>\r\n";
            // Replaces the .inf MakeRecordings wrote, before the player starts and lists it.
            File.WriteAllText(Path.Combine(m_sRec, "Admin-Alpha.inf"), sInf);
            Player p = TestApp.StartPlayer();
            try
            {
                // Loads with false as the second argument, unlike the true used in the other
                // tests.
                TestApp.Call(p, "LoadRow", Grid(p).Rows[Row(p, "Admin-Alpha.wav")], false);
                DataGridView b = Ctl<DataGridView>(p, "BookmarksGrid");
                // 3725 s is 3600 + 120 + 5, shown as 01:02:05; the first row has no comment and
                // the second has no title, each joining as an empty field, and the comment keeps
                // both lines with their CRLFs.
                Assert.Equal("00:00:01|intro||01:02:05||line one\r\nline two\r\n", string.Join("|", b.Rows.Cast<DataGridViewRow>().SelectMany(r => r.Cells.Cast<DataGridViewCell>()).Select(c => c.Value)));
                // The file after loading equals the text written, byte for byte, including the
                // padding, markers and comment block.
                Assert.Equal(sInf, InfText("Admin-Alpha"));
            }
            finally
            {
                TestApp.Close(p);
            }
        }

        /// <summary>
        /// Filters the list by subject and bookmark text, stops the query, saves queries with
        /// comments to Queries.ini, reloads one by selecting it, and deletes queries by key and by
        /// button.
        /// </summary>
        [Fact]
        public void QueriesFilterTheListAndAreSavedLoadedAndDeleted()
        {
            string sApp = MakeRecordings();
            Player p = TestApp.StartPlayer();
            try
            {
                Ctl<CheckBox>(p, "SubjectContainsCheckbox").Checked = true;
                // Words match regardless of case: "budget" matches Alpha's subject, and both
                // "night" and "call" match Beta's, so Gamma alone is filtered out.
                Ctl<TextBox>(p, "SubjectContainsTextBox").Text = "budget OR (night AND call)";
                TestApp.Click(p, "ExecuteQueryBtn_Click");
                // Sorted first, since the order of the shown rows is not what is being checked.
                Assert.Equal(new[] { "Admin-Alpha.wav", "Admin-Beta.wav" }, Column(p, "FileName").OrderBy(s => s).ToArray());
                Ctl<CheckBox>(p, "BookmarkContainsCheckbox").Checked = true;
                // Joins the subject condition, and also matches without regard to case: only Alpha
                // has "first words" in a bookmark comment.
                Ctl<TextBox>(p, "BookmarkContainsTextBox").Text = "FIRST words";
                TestApp.Click(p, "ExecuteQueryBtn_Click");
                Assert.Equal(new[] { "Admin-Alpha.wav" }, Column(p, "FileName"));
                // Stopping the query shows all three recordings again, while the filters stay set.
                TestApp.Click(p, "StopQueryBtn_Click");
                Assert.Equal(3, Column(p, "FileName").Length);

                // Saved under a name with a comment (Queries.ini), loaded back by selecting it.
                Ctl<TextBox>(p, "SaveQueryTextBox").Text = "Talks";
                TestApp.Click(p, "SaveQueryBtn_Click");
                DataGridView q = Ctl<DataGridView>(p, "QueriesGridView");
                // A newly saved query becomes row 0 of the queries grid.
                Assert.Equal("Talks", q.Rows[0].Cells["QueryName"].Value);
                q.Rows[0].Cells["QueryComment"].Value = "budget talks";
                // Ending the edit of column 1 saves the comment under the query's own section.
                TestApp.Call(p, "QueriesGridView_CellEndEdit", q, new DataGridViewCellEventArgs(1, 0));
                // Queries.ini is kept in the app folder's Data subfolder.
                string sIni = Path.Combine(sApp, "Data", "Queries.ini");
                Assert.Equal("budget talks", IniFile.GetString(sIni, "Talks", "Comment"));
                // Clear unticks the filters, so the checks after selecting the row show the query
                // was reloaded rather than left in place.
                TestApp.Click(p, "ClearQueryBtn_Click");
                Assert.False(Ctl<CheckBox>(p, "SubjectContainsCheckbox").Checked);
                q.ClearSelection();
                q.Rows[0].Selected = true;
                // The selection is applied through queued messages, so they are pumped before the
                // boxes are read.
                TestApp.Pump(100);
                Assert.True(Ctl<CheckBox>(p, "SubjectContainsCheckbox").Checked);
                Assert.Equal("budget OR (night AND call)", Ctl<TextBox>(p, "SubjectContainsTextBox").Text);

                // The Delete key on a second query's row asks first: No keeps it, Yes removes it.
                Ctl<TextBox>(p, "SaveQueryTextBox").Text = "Nights";
                TestApp.Click(p, "SaveQueryBtn_Click");
                q.ClearSelection();
                q.Rows[1].Selected = true;
                // This first press leaves both rows and both sections in place, which shows its
                // confirmation was not answered Yes.
                TestApp.PressDelete(q);
                Assert.Contains(TestApp.MessageBoxes, m => m.Contains("Delete the selected query?"));
                Assert.Equal(2, q.Rows.Count);
                // Sections are in the order the queries were saved.
                Assert.Equal(new[] { "Talks", "Nights" }, IniFile.GetAllSections(sIni));
                TestApp.Answer = DialogResult.Yes;
                // Answered Yes this time, the same key press removes Nights from the grid and from
                // the file.
                TestApp.PressDelete(q);
                Assert.Equal("Talks", q.Rows.Cast<DataGridViewRow>().Single().Cells["QueryName"].Value);
                Assert.Equal(new[] { "Talks" }, IniFile.GetAllSections(sIni));

                q.Rows[0].Selected = true;
                // Answer is still Yes from the earlier key press; the button removes the last
                // query from the grid and the file.
                TestApp.Click(p, "DeleteQueryBtn_Click");
                Assert.Equal(0, q.Rows.Count);
                Assert.Empty(IniFile.GetAllSections(sIni));
            }
            finally
            {
                TestApp.Close(p);
            }
        }

        /// <summary>
        /// Calls MatchesQuery directly on recordings built in memory, checking each filter alone:
        /// type, inclusive date range, an hour range that wraps past midnight, a length range taken
        /// from time pickers, and today only.
        /// </summary>
        [Fact]
        public void MatchesQueryByTypeDatesHoursAcrossMidnightLengthsAndToday()
        {
            // No recordings are needed, since MatchesQuery is handed each recording rather than
            // reading the folder.
            TestApp.Install();
            Player p = TestApp.StartPlayer();
            try
            {
                // Builds a recording named a.wav with the given date, type and length in seconds,
                // and returns MatchesQuery's answer for it.
                Func<DateTime, RecordingFile.RecordingType, double, bool> fMatch = (dt, t, l) => (bool)TestApp.Call(p, "MatchesQuery", new RecordingFile("a.wav", dt, t, "", l, "", ""));
                DateTime dtDay = new DateTime(2026, 3, 10);
                // Clears all filters first, so each block below checks only the filter it ticks,
                // and unticks it again at its end.
                TestApp.Click(p, "ClearQueryBtn_Click");
                Ctl<CheckBox>(p, "TypeCheckbox").Checked = true;
                Ctl<ComboBox>(p, "TypeComboBox").SelectedItem = "Room";
                Assert.True(fMatch(dtDay, RecordingFile.RecordingType.Room, 0));
                Assert.False(fMatch(dtDay, RecordingFile.RecordingType.Phone, 0));
                Ctl<CheckBox>(p, "TypeCheckbox").Checked = false;

                Ctl<CheckBox>(p, "BetweenDatesCheckbox").Checked = true;
                Ctl<DateTimePicker>(p, "DatePicker1").Value = dtDay;
                Ctl<DateTimePicker>(p, "DatePicker2").Value = dtDay.AddDays(2);
                // The end day counts in full: 23:00 on the second picker's day still matches,
                // while 23:00 the day before the first picker's does not.
                Assert.True(fMatch(dtDay.AddDays(2).AddHours(23), 0, 0));
                Assert.False(fMatch(dtDay.AddDays(-1).AddHours(23), 0, 0));
                Ctl<CheckBox>(p, "BetweenDatesCheckbox").Checked = false;

                Ctl<CheckBox>(p, "BetweenHoursCheckbox").Checked = true;
                Ctl<DateTimePicker>(p, "TimePicker1").Value = dtDay.AddHours(22);
                // The end hour is earlier than the start hour, so the range wraps past midnight:
                // 22:00 to 02:00.
                Ctl<DateTimePicker>(p, "TimePicker2").Value = dtDay.AddHours(2);
                Assert.True(fMatch(dtDay.AddHours(23), 0, 0));
                // 23:00 and 01:00 fall on either side of midnight inside the range; noon falls
                // outside it.
                Assert.True(fMatch(dtDay.AddHours(1), 0, 0));
                Assert.False(fMatch(dtDay.AddHours(12), 0, 0));
                Ctl<DateTimePicker>(p, "TimePicker1").Value = dtDay.AddHours(8);
                // An ordinary range from 08:00 to 10:00, where 09:00 matches and 11:00 does not.
                Ctl<DateTimePicker>(p, "TimePicker2").Value = dtDay.AddHours(10);
                Assert.True(fMatch(dtDay.AddHours(9), 0, 0));
                Assert.False(fMatch(dtDay.AddHours(11), 0, 0));
                Ctl<CheckBox>(p, "BetweenHoursCheckbox").Checked = false;

                Ctl<CheckBox>(p, "BetweenLengthCheckbox").Checked = true;
                Ctl<DateTimePicker>(p, "LengthPicker1").Value = dtDay.AddSeconds(2);
                // Only the time of day in each picker counts: 2 s to 1 min 2 s, which is 62 s.
                Ctl<DateTimePicker>(p, "LengthPicker2").Value = dtDay.AddMinutes(1).AddSeconds(2);
                Assert.True(fMatch(dtDay, 0, 62));
                // Both ends are inclusive: 62 s matches, while 63 s and 1 s are out.
                Assert.False(fMatch(dtDay, 0, 63));
                Assert.False(fMatch(dtDay, 0, 1));
                Ctl<CheckBox>(p, "BetweenLengthCheckbox").Checked = false;

                Ctl<CheckBox>(p, "QueryTodayCheckbox").Checked = true;
                // Today is compared with the clock at the time of the check, so only a recording
                // dated today matches and one dated yesterday does not.
                Assert.True(fMatch(DateTime.Now, 0, 0));
                Assert.False(fMatch(DateTime.Now.AddDays(-1), 0, 0));
            }
            finally
            {
                TestApp.Close(p);
            }
        }

        /// <summary>
        /// Turns on the interface file and checks the state and recording fields it holds as the
        /// player starts, loads, plays, unloads, records and closes.
        /// </summary>
        [Fact]
        public void InterfaceFileFollowsStartLoadPlayRecordAndClose()
        {
            string sApp = MakeRecordings();
            // The folder the player writes its interface XML file to.
            string sOut = Path.Combine(sApp, "Interface");
            IniFile.WriteString(AppVars.CONFIG_FILE, "General", "EnableInterfacing", "True");
            IniFile.WriteString(AppVars.CONFIG_FILE, "General", "InterfacePath", sOut);
            // Only the start state is enabled before the player starts.
            IniFile.WriteString(AppVars.CONFIG_FILE, "General", "UpdateInterfaceApplicationStarts", "True");
            // Loads the one XML file in the folder (Single throws when there is none or more than
            // one) and returns its StateDesc and the named Recording field, joined by "|".
            Func<string, string> fState = (n) => { XmlDocument xd = new XmlDocument(); xd.Load(Directory.GetFiles(sOut, "*.xml").Single()); return xd.SelectSingleNode("Data/StateDesc").InnerText + "|" + xd.SelectSingleNode("Data/Recording/" + n).InnerText; };
            Player p = TestApp.StartPlayer();
            try
            {
                // Only the chosen states are written: start, but not idle after it.
                Assert.Equal("Starting|", fState("FileName"));
                // These settings are written while the player is running, and the states below
                // appear, so they take effect without a restart.
                foreach (string sKey in new[] { "ApplicationIdle", "LoadingFile", "OnPlay", "OnRecord", "ApplicationCloses" })
                    IniFile.WriteString(AppVars.CONFIG_FILE, "General", "UpdateInterface" + sKey, "True");
                TestApp.Call(p, "LoadRow", Grid(p).Rows[Row(p, "Admin-Beta.wav")], true);
                // Loading writes FileLoaded along with the recording's data from its .inf.
                Assert.Equal("FileLoaded|Night call", fState("Subject"));
                TestApp.Click(p, "PlayBtn_Click");
                Assert.Equal("Playing|Night call", fState("Subject"));
                // Wrapped in an object array so null reaches LoadFile as its argument rather than
                // standing for the whole argument array.
                TestApp.Call(p, "LoadFile", new object[] { null });
                // Unloading gives Idle with an empty file name.
                Assert.Equal("Idle|", fState("FileName"));
                TestApp.Click(p, "RecordBtn_Click");
                Assert.StartsWith("Recording|", fState("FileName"));
                // Recording names a new .wav file at once.
                Assert.EndsWith(".wav", fState("FileName"));
                TestApp.Click(p, "RecordStopBtn_Click");
                // Close is called on the form directly, so the closing state is written before the
                // check; the finally block still calls TestApp.Close.
                p.Close();
                Assert.StartsWith("Closed|", fState("FileName"));
            }
            finally
            {
                TestApp.Close(p);
            }
        }
    }
}
