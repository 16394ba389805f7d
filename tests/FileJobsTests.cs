/*
 * Exercises the recording list's file jobs inside a running Player: compress and decompress, trim,
 * join, backup, FTP upload, e-mail by SMTP and through Outlook, and the task queue's ownership
 * rules. MakeRecording synthesizes a tone as 16-bit PCM, converts it to u-law in the Player's
 * folder, writes a matching .inf and adds a list row. Select then picks rows by file name, so that
 * a menu handler clicked through TestApp acts on them. Jobs queued in the tasks file are awaited
 * with RunTasks, and modal dialogs are driven by OnForm, which must be armed before the click that
 * opens them. External servers run as python3 child processes on free loopback ports and are
 * killed on Dispose.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using System.Xml;
using WavPlayer;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The list's file jobs as the Player runs them: compress, decompress, trim and join, and the
    /// task queue's backup and FTP upload, and e-mail by SMTP and through Outlook, on recordings
    /// made in the Player's folder, against a real FTP server (pyftpdlib) and SMTP server
    /// (aiosmtpd) started on free ports.
    /// </summary>
    public class FileJobsTests
    {
        /// <summary>A u-law recording of Seconds of tone in the Player's folder, listed as after a recording; Bookmarks in seconds.</summary>
        internal static string MakeRecording(Player p, string Name, int Seconds, params int[] Bookmarks)
        {
            // The name is joined to the Player's folder with a backslash, the same form the Player
            // uses for its own paths.
            string sFile = Folder(p) + "\\" + Name;
            string sPcm = Path.GetTempFileName();
            using (BinaryWriter bw = new BinaryWriter(File.Create(sPcm)))
            {
                // A 44-byte PCM WAV header for mono, 8000 Hz, 16-bit audio, which is 16000 bytes
                // per second; for Seconds = 2 the data chunk holds 32000 bytes and the RIFF size
                // is 36 + 32000.
                bw.Write("RIFF".ToCharArray()); bw.Write(36 + Seconds * 16000); bw.Write("WAVEfmt ".ToCharArray());
                bw.Write(16); bw.Write((short)1); bw.Write((short)1); bw.Write(8000); bw.Write(16000); bw.Write((short)2); bw.Write((short)16);
                bw.Write("data".ToCharArray()); bw.Write(Seconds * 16000);
                // Writes one 16-bit sample every 1/8000 s of a 440 Hz sine at amplitude 8000, well
                // inside the range of short.
                for (int i = 0; i < Seconds * 8000; i++)
                    bw.Write((short)(8000 * Math.Sin(2 * Math.PI * 440 * i / 8000.0)));
            }
            // Converts the PCM temp file into the u-law recording at one byte per sample, so
            // Seconds of tone become Seconds * 8000 data bytes, which is what AssertUlaw later
            // expects.
            Assert.True(WavFunctions.PCM2ULAW(sPcm, sFile));
            // The .inf carries the file name, a fixed date, the user Admin and the length written
            // as [00:00:SS.00], so the length field only covers Seconds up to 59.
            string sInf = "{FileName " + Name + "} {Date 12/14/26 10:00:00} {Xfrom Pn} {User Admin} {Tm [00:00:" + Seconds.ToString("00") + ".00]}\r\n{Subject }{Source }\r\n<Begin Bookmarks and Comments>\r\n";
            // Each bookmark second n becomes a bookmark line labelled Bn at a six-wide
            // right-aligned position, plus a comment block with the body Cn, so trims and joins
            // can be checked by looking for these labels.
            foreach (int n in Bookmarks)
                sInf += "{Bookmark @ [" + n.ToString().PadLeft(6) + "] B" + n + "}\r\n";
            sInf += "<Begin Comments Body>\r\n";
            foreach (int n in Bookmarks)
                sInf += "<Comment @ [" + n.ToString().PadLeft(6) + "]>\r\nC" + n + "\r\n<End>\r\n";
            File.WriteAllText(sFile.Replace(".wav", ".inf"), sInf);
            // Adds the row the way a finished recording does, so menu handlers find the file in
            // the list.
            TestApp.Call(p, "AddRowToList", sFile);
            return sFile;
        }

        internal static string Folder(Player p)
        {
            return TestApp.Field<string>(p, "m_sPath");
        }

        /// <summary>
        /// Clears the selection, then selects every row whose FileName equals one of Names; the
        /// returned row is the last match in Names order, and at least one match is required.
        /// </summary>
        internal static DataGridViewRow Select(Player p, params string[] Names)
        {
            DataGridView dg = TestApp.Field<DataGridView>(p, "PlaylistGrid");
            dg.ClearSelection();
            DataGridViewRow grLast = null;
            foreach (string s in Names)
                foreach (DataGridViewRow r in dg.Rows)
                    if (r.Cells["FileName"].Value.ToString() == s)
                        (grLast = r).Selected = true;
            Assert.NotNull(grLast);
            return grLast;
        }

        internal static void RunTasks()
        {
            // Waits up to 60 s for the Tasks section of the tasks file to empty, which means every
            // queued job has finished; on timeout the message lists the keys still queued. The
            // short pump afterwards lets the form show the results of the last task.
            Assert.True(TestApp.Until(() => IniFile.GetKeys(AppVars.TASKS_FILE, "Tasks").Count == 0, 60000), "tasks left: " + string.Join(",", IniFile.GetKeys(AppVars.TASKS_FILE, "Tasks")));
            TestApp.Pump(300);
        }

        internal static string Log(Player p)
        {
            // Log text followed by every captured message box, passed as the assert message so
            // that a failure shows what the Player reported.
            return TestApp.Field<TextBox>(p, "LogTextBox").Text + string.Join("\n", TestApp.MessageBoxes);
        }

        private static string ListedFormat(Player p, string Name)
        {
            // Reads the list file from disk rather than the grid, to check that the stored Format
            // follows the file; returns null when no Recording has that FileName.
            XmlDocument x = new XmlDocument();
            x.Load(Folder(p) + "\\RecordingsList.xml");
            XmlNode n = x.SelectSingleNode("Recordings/Recording[FileName=\"" + Name + "\"]/Format");
            return n == null ? null : n.InnerText;
        }

        /// <summary>
        /// With CompressToMP3 on, compression writes a.mp3 and removes a.wav; with it off, a.wav is
        /// rewritten in place as GSM 6.10. Short is what the grid's Format column should then show.
        /// </summary>
        [Theory]
        [InlineData("True", "a.mp3", "MP3", "MP3")]
        [InlineData("False", "a.wav", "GSM 6.10", "GSM")]
        public void CompressAndDecompressReplaceTheFileAndTheListFollows(string ToMp3, string Compressed, string Format, string Short)
        {
            TestApp.Install();
            Player p = TestApp.StartPlayer();
            try
            {
                // The compression target is a per-user setting in the users file, so it is written
                // before the click.
                IniFile.WriteString(AppVars.USERS_FILE, AppVars.User, "CompressToMP3", ToMp3);
                MakeRecording(p, "a.wav", 2);
                // Yes is the answer given to any confirmation the Player asks for during these
                // jobs.
                TestApp.Answer = DialogResult.Yes;
                Select(p, "a.wav");
                TestApp.Click(p, "compressToolStripMenuItem_Click");
                RunTasks();
                Assert.True(File.Exists(Folder(p) + "\\" + Compressed) && WavFunctions.GetAudioFileFormat(Folder(p) + "\\" + Compressed) == Format, Log(p));
                // a.wav is gone exactly when the result went into a new .mp3 file.
                Assert.Equal(Compressed == "a.mp3", !File.Exists(Folder(p) + "\\a.wav"));
                Assert.Equal(Short, Select(p, Compressed).Cells["Format"].Value);
                Assert.Equal(Format, ListedFormat(p, Compressed));

                // Decompress acts on the row that the Format check above left selected.
                TestApp.Click(p, "decompressToolStripMenuItem_Click");
                RunTasks();
                // Both cases return to a u-law a.wav, and the grid and the list file report it
                // again.
                Assert.Equal("CCITT u-Law", WavFunctions.GetAudioFileFormat(Folder(p) + "\\a.wav"));
                Assert.False(File.Exists(Folder(p) + "\\a.mp3"));
                Assert.Equal("WAV", Select(p, "a.wav").Cells["Format"].Value);
                Assert.Equal("CCITT u-Law", ListedFormat(p, "a.wav"));
                // No message so far may contain "ail", which matches any fail or Failed text.
                Assert.Empty(TestApp.MessageBoxes.FindAll(s => s.Contains("ail")));

                if (ToMp3 == "True")
                {
                    // A full disk (b.mp3 a link to /dev/full) fails the copy of the compressed
                    // file: the recording is kept, and the task is tried again.
                    string sB = MakeRecording(p, "b.wav", 1);
                    // The link path uses forward slashes because ln runs outside the app, which
                    // builds backslash paths here.
                    Process.Start("ln", "-s /dev/full " + (Folder(p) + "/b.mp3").Replace('\\', '/')).WaitForExit();
                    Select(p, "b.wav");
                    TestApp.Click(p, "compressToolStripMenuItem_Click");
                    // Waits for the failure in the log instead of calling RunTasks, because the
                    // failed task stays queued and the queue would not empty.
                    Assert.True(TestApp.Until(() => Log(p).Contains("Compressing failed - Reason"), 20000), Log(p));
                    Assert.True(File.Exists(sB));
                    // Deleting the link lets the retried task write a real file; the queue then
                    // empties and b.wav is replaced.
                    File.Delete(Folder(p) + "\\b.mp3");
                    RunTasks();
                    Assert.False(File.Exists(sB));
                    Assert.Equal("MP3", WavFunctions.GetAudioFileFormat(Folder(p) + "\\b.mp3"));
                }

                // A recording cut off before its data can't be decoded: one message, nothing is
                // encoded and the file stays as it was.
                string sCut = Folder(p) + "\\cut.wav";
                // Takes only the first 50 bytes of the recorder's u-law header, so the file ends
                // before any audio data.
                byte[] aCut = new byte[50];
                Array.Copy(USBRecorder.USBRecorder.WavULawHeader, aCut, 50);
                File.WriteAllBytes(sCut, aCut);
                TestApp.Call(p, "AddRowToList", sCut);
                Select(p, "cut.wav");
                TestApp.Click(p, "compressToolStripMenuItem_Click");
                RunTasks();
                // Exactly one CompressionFailed message is allowed; its text is looked up in the
                // strings file, so it matches whatever text is installed.
                Assert.Single(TestApp.MessageBoxes.FindAll(s => s.Contains(IniFile.GetString(AppVars.STRINGS_FILE, "Player", "CompressionFailed"))));
                Assert.Equal(aCut, File.ReadAllBytes(sCut));
            }
            finally
            {
                TestApp.Close(p);
            }
        }

        [Fact]
        public void TrimStartAndEndCutAtThePlayPositionPatchTheHeaderAndMoveTheBookmarks()
        {
            TestApp.Install();
            Player p = TestApp.StartPlayer();
            try
            {
                // A ten-second recording with bookmarks at 2, 6 and 9 s; LoadRow loads it so that
                // the player position applies to it.
                string sFile = MakeRecording(p, "t.wav", 10, 2, 6, 9);
                TestApp.Call(p, "LoadRow", Select(p, "t.wav"), true);
                // Cutting the start at 4 s leaves 6 s (48000 bytes); the bookmark at 2 is dropped,
                // and those at 6 and 9 move back to 2 and 5.
                TestApp.Field<global::WavPlayer.WavPlayer>(p, "wpWavPlayer").Position = 4;
                TestApp.Click(p, "trimStartToolStripMenuItem_Click");
                AssertUlaw(sFile, 6 * 8000);
                string sInf = File.ReadAllText(sFile.Replace(".wav", ".inf"));
                Assert.DoesNotContain("B2", sInf);
                Assert.Contains("[     2] B6}", sInf);
                Assert.Contains("[     5] B9}", sInf);

                // Cutting the end at 3 s then keeps 3 s (24000 bytes): the bookmark at 2 stays,
                // the one at 5 is dropped, and the grid length shows 00:00:03.00.
                TestApp.Field<global::WavPlayer.WavPlayer>(p, "wpWavPlayer").Position = 3;
                TestApp.Click(p, "trimEndToolStripMenuItem_Click");
                AssertUlaw(sFile, 3 * 8000);
                sInf = File.ReadAllText(sFile.Replace(".wav", ".inf"));
                Assert.Contains("[     2] B6}", sInf);
                Assert.DoesNotContain("B9", sInf);
                Assert.Equal("00:00:03.00", Select(p, "t.wav").Cells["Length"].Value);
            }
            finally
            {
                TestApp.Close(p);
            }
        }

        private static void AssertUlaw(string File_, int DataBytes)
        {
            // Checks the header against the data size: the total length is 58 + DataBytes, the
            // RIFF size at offset 4 is the length minus 8, and the 32-bit fields at offsets 46 and
            // 54 both equal DataBytes, so a trim or join must patch each of them.
            byte[] a = File.ReadAllBytes(File_);
            Assert.Equal(58 + DataBytes, a.Length);
            Assert.Equal(a.Length - 8, BitConverter.ToInt32(a, 4));
            Assert.Equal(DataBytes, BitConverter.ToInt32(a, 46));
            Assert.Equal(DataBytes, BitConverter.ToInt32(a, 54));
            Assert.Equal("CCITT u-Law", WavFunctions.GetAudioFileFormat(File_));
        }

        /// <summary>Runs Script once on the first open form of type T, from the message loop (also inside ShowDialog).</summary>
        internal static void OnForm<T>(Action<T> Script) where T : Form
        {
            // A WinForms timer ticks on the message loop, including the nested loop inside
            // ShowDialog, so it must be started before the call that opens the dialog and blocks.
            Timer t = new Timer { Interval = 100 };
            t.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms)
                    if (f is T && f.Visible)
                    {
                        // The timer is stopped and disposed before Script runs, so Script runs
                        // once even if it pumps messages; only a visible form of type T counts.
                        t.Stop();
                        t.Dispose();
                        Script((T)f);
                        return;
                    }
            };
            t.Start();
        }

        [Fact]
        public void JoinConvertsEverySourceShiftsTheBookmarksAndRefusesBadNames()
        {
            TestApp.Install();
            Player p = TestApp.StartPlayer();
            try
            {
                // Sources for the join: j1 is 3 s with a bookmark at 1, j2 is 2 s with no .inf and
                // re-encoded to GSM, j3 is 2 s with a bookmark at 1, and j4 is 1 s.
                MakeRecording(p, "j1.wav", 3, 1);
                string sGsm = MakeRecording(p, "j2.wav", 2);
                File.Delete(sGsm.Replace(".wav", ".inf"));
                string sPcm = Path.GetTempFileName();
                // j2 goes through PCM to GSM 6.10, so the join must convert a source that is not
                // u-law.
                Assert.True(WavFunctions.ULaw2PCM(sGsm, sPcm) && WavFunctions.PCM2GSM(sPcm, sGsm));
                MakeRecording(p, "j3.wav", 2, 1);
                MakeRecording(p, "j4.wav", 1);
                DataGridViewRow r = Select(p, "j1.wav", "j2.wav", "j3.wav", "j4.wav");
                // A right click on a selected row, to open the list menu, keeps the selection.
                System.Drawing.Rectangle rc = r.DataGridView.GetCellDisplayRectangle(1, r.Index, false);
                // OnMouseDown is protected, so it is called through TestApp.Call; the point lies 5
                // px inside column 1 of the last selected row.
                TestApp.Call(r.DataGridView, "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, rc.X + 5, rc.Y + 5, 0));
                Assert.Equal(4, r.DataGridView.SelectedRows.Count);
                TestApp.Answer = DialogResult.OK;
                // Armed before the menu click, because Join is shown modally and the click does
                // not return until the form closes.
                OnForm<Join>(j =>
                {
                    ListBox lb = TestApp.Field<ListBox>(j, "FilesList");
                    string[] asOrder = { "j1.wav", "j2.wav", "j3.wav", "j4.wav" };
                    // For each position t, the wanted name is moved up one step at a time from its
                    // current index c until it reaches t, which gives j1 to j4 whatever order the
                    // form listed them in.
                    for (int t = 0; t < asOrder.Length; t++)
                        for (int c = lb.Items.IndexOf(asOrder[t]); c > t; c--)
                        {
                            lb.SelectedIndex = c;
                            TestApp.Call(j, "MoveUpBtn_Click", null, EventArgs.Empty);
                        }
                    TextBox tb = TestApp.Field<TextBox>(j, "OutputFileNameTextBox");
                    // With the order fixed, index 3 holds j4, so only j1, j2 and j3 are joined.
                    lb.SelectedIndex = 3;
                    TestApp.Call(j, "RemoveBtn_Click", null, EventArgs.Empty);
                    // A directory named joined.wav takes the output name for the third attempt.
                    Directory.CreateDirectory(Folder(p) + "\\joined.wav");
                    // Three refused attempts come first: a path, the name of an existing
                    // recording, and a name taken by that directory; each attempt pumps so its
                    // message box is recorded.
                    foreach (string sName in new[] { "x/y", "j1", "joined" })
                    {
                        tb.Text = sName;
                        TestApp.Call(j, "JoinBtn_Click", null, EventArgs.Empty);
                        TestApp.Pump(300);
                    }
                    Directory.Delete(Folder(p) + "\\joined.wav");
                    // With the directory gone, the fourth attempt performs the join.
                    TestApp.Call(j, "JoinBtn_Click", null, EventArgs.Empty);
                });
                TestApp.Call(p, "joinToolStripMenuItem_Click", null, EventArgs.Empty);

                // Three messages in all: the path refusal, the existing file, and one that names
                // joined.wav.
                Assert.True(3 == TestApp.MessageBoxes.Count, Log(p));
                Assert.Contains(IniFile.GetString(AppVars.STRINGS_FILE, "Join", "PleaseEnterFileNotPath"), TestApp.MessageBoxes[0]);
                Assert.Contains(IniFile.GetString(AppVars.STRINGS_FILE, "Join", "FileAlreadyExists"), TestApp.MessageBoxes[1]);
                Assert.Contains("joined.wav", TestApp.MessageBoxes[2]);
                string sJoined = Folder(p) + "\\joined.wav";
                // The output holds 3 + 2 + 2 = 7 s of u-law audio.
                AssertUlaw(sJoined, 7 * 8000);
                string sInf = File.ReadAllText(sJoined.Replace(".wav", ".inf"));
                // j1's bookmark stays at 1, and j3's moves by the 5 s of j1 and j2 to 6, taking
                // its comment with it.
                Assert.Contains("{Bookmark @ [     1] B1}", sInf);
                Assert.Contains("{Bookmark @ [     6] B1}", sInf);
                Assert.Contains("<Comment @ [     6]>\r\nC1\r\n<End>", sInf);
                Assert.Equal("WAV", Select(p, "joined.wav").Cells["Format"].Value);
            }
            finally
            {
                TestApp.Close(p);
            }
        }

        /// <summary>A Debian-packaged server (python3-pyftpdlib, python3-aiosmtpd), a module or a script of it, on a free port of 127.0.0.1, ended on Dispose.</summary>
        internal sealed class Server : IDisposable
        {
            public readonly int Port;
            private readonly Process m_pServer;

            public Server(string Module, string Args)
            {
                // Same free-port step as in the other tests: the OS picks a port, the listener
                // releases it, and the child binds it.
                TcpListener tl = new TcpListener(IPAddress.Loopback, 0);
                tl.Start();
                Port = ((IPEndPoint)tl.LocalEndpoint).Port;
                tl.Stop();
                // A name ending in .py is run as a script and anything else as a module with -m;
                // PORT in Args is replaced by the chosen port.
                m_pServer = Process.Start(new ProcessStartInfo("/usr/bin/python3", (Module.EndsWith(".py") ? "" : "-m ") + Module + " " + Args.Replace("PORT", Port.ToString())) { UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true });
                // Standard error is read asynchronously and dropped.
                m_pServer.ErrorDataReceived += (s, e) => { };
                m_pServer.BeginErrorReadLine();
                // Ready means a TCP connect succeeds, polled for up to 15 s; the client is closed
                // at once.
                Assert.True(TestApp.Until(() => { try { new TcpClient("127.0.0.1", Port).Close(); return true; } catch (SocketException) { return false; } }, 15000), Module + " did not start");
            }

            public void Dispose()
            {
                // The server is killed outright, and the wait for its exit is bounded to 5 s.
                m_pServer.Kill();
                m_pServer.WaitForExit(5000);
            }
        }

        [Fact]
        public void BackupToAFolderCopiesTheFileAndItsInfAndBackupAndRemoveDropsTheOriginal()
        {
            TestApp.Install();
            Player p = TestApp.StartPlayer();
            try
            {
                string sBackup = TestFolders.NewScratch();
                // Backups go to <BackupFolder>/<user>/, which is Admin here.
                IniFile.WriteString(AppVars.CONFIG_FILE, "General", "BackupFolder", sBackup);
                // b.wav gets a bookmark at 0, so it has an .inf with content to copy along.
                string sFile = MakeRecording(p, "b.wav", 1, 0);
                MakeRecording(p, "c.wav", 1);
                Select(p, "b.wav");
                TestApp.Click(p, "backupToolStripMenuItem_Click");
                RunTasks();
                Assert.Equal(File.ReadAllBytes(sFile), File.ReadAllBytes(sBackup + "/Admin/b.wav"));
                Assert.True(File.Exists(sBackup + "/Admin/b.inf"));
                // A plain backup leaves the original in place; the message check uses the
                // installed BackupFinished text.
                Assert.True(File.Exists(sFile));
                Assert.Contains(IniFile.GetString(AppVars.STRINGS_FILE, "General", "BackupFinished"), string.Join("|", TestApp.MessageBoxes));

                // Yes confirms removing the original after the backup.
                TestApp.Answer = DialogResult.Yes;
                Select(p, "c.wav");
                TestApp.Click(p, "backupAndRemoveToolStripMenuItem_Click");
                RunTasks();
                Assert.True(File.Exists(sBackup + "/Admin/c.wav"));
                Assert.False(File.Exists(Folder(p) + "\\c.wav"));
                Assert.False(File.Exists(Folder(p) + "\\c.inf"));
                // Only b.wav remains listed once c.wav is removed.
                Assert.Equal(1, TestApp.Field<DataGridView>(p, "PlaylistGrid").Rows.Count);
            }
            finally
            {
                TestApp.Close(p);
            }
        }

        [Fact]
        public void AfterARecordingTheQueueCompressesUploadsAndBacksUpAndTheMenuUploadsToTheUsersOwnServer()
        {
            TestApp.Install();
            string sRoot = TestFolders.NewScratch(), sBackup = TestFolders.NewScratch();
            Directory.CreateDirectory(sRoot + "/global");
            Directory.CreateDirectory(sRoot + "/mine");
            // pyftpdlib with -w allows writes; -d sets the root that holds global/ and mine/, and
            // a single user is defined for login.
            using (Server ftp = new Server("pyftpdlib", "-i 127.0.0.1 -p PORT -w -d " + sRoot + " -u rec -P secret"))
            {
                Player p = TestApp.StartPlayer();
                try
                {
                    // The config stores FTP passwords encrypted with the app key, the form the
                    // Player decrypts.
                    string sPass = new EncryptDecrypt(AppVars.EncryptionKey).Encrypt("secret");
                    // Each entry is split at its first '=' only, so an encrypted value that
                    // contains '=' keeps it; global settings go to the config's General section
                    // and the user's own settings to the users file under Admin.
                    foreach (string s in new[] { "GlobalFTPServer=ftp://127.0.0.1:" + ftp.Port, "GlobalFTPUserName=rec", "GlobalFTPPassword=" + sPass, "GlobalFTPPath=global/", "AutoBackup=True", "BackupFolder=" + sBackup })
                        IniFile.WriteString(AppVars.CONFIG_FILE, "General", s.Split('=')[0], s.Substring(s.IndexOf('=') + 1));
                    foreach (string s in new[] { "CompressRecordings=True", "CompressToMP3=True", "AutoUploadToFTP=True", "FTPServer=ftp://127.0.0.1:" + ftp.Port, "FTPUserName=rec", "FTPPassword=" + sPass, "FTPPath=mine" })
                        IniFile.WriteString(AppVars.USERS_FILE, "Admin", s.Split('=')[0], s.Substring(s.IndexOf('=') + 1));
                    // A 2 s recording; the compress, upload and backup tasks then follow from the
                    // settings above.
                    TestApp.Click(p, "RecordBtn_Click");
                    TestApp.Pump(2000);
                    TestApp.Click(p, "RecordStopBtn_Click");
                    // The recording's name comes from the loaded file; after MP3 compression it
                    // ends in .mp3.
                    string sName = new FileInfo(TestApp.Field<string>(p, "m_sLoadedFile")).Name.Replace(".wav", ".mp3");
                    // The loaded recording is compressed once it is no longer loaded.
                    TestApp.Call(p, "LoadFile", new object[] { null });
                    RunTasks();
                    Assert.Equal("MP3", WavFunctions.GetAudioFileFormat(Folder(p) + "\\" + sName));
                    // The same MP3 bytes and its .inf must be found both in the global FTP folder
                    // and in the user's backup folder.
                    foreach (string s in new[] { sRoot + "/global/", sBackup + "/Admin/" })
                    {
                        Assert.Equal(File.ReadAllBytes(Folder(p) + "\\" + sName), File.ReadAllBytes(s + sName));
                        Assert.True(File.Exists(s + sName.Replace(".mp3", ".inf")));
                    }

                    // With CustomFTPSettings on, the menu upload uses the user's own FTP entries
                    // and the path mine.
                    IniFile.WriteString(AppVars.USERS_FILE, "Admin", "CustomFTPSettings", "True");
                    Select(p, sName);
                    TestApp.Click(p, "fTPToolStripMenuItem_Click");
                    RunTasks();
                    Assert.True(File.Exists(sRoot + "/mine/" + sName), Log(p));
                    Assert.Empty(TestApp.MessageBoxes);
                }
                finally
                {
                    TestApp.Close(p);
                }
            }
        }

        /// <summary>Opens SendEmail from the list menu item Handler on Names, fills and sends it, and waits until it closes.</summary>
        private static void SendFromList(Player p, string Handler, string To, string Convert, params string[] Names)
        {
            // The rows are selected before the click, so the handler sees them.
            Select(p, Names);
            SendEmail fSend = null;
            // The form script fills in the recipients, subject and body, checks the chosen
            // conversion radio button, then presses Send.
            OnForm<SendEmail>(f =>
            {
                fSend = f;
                TestApp.Field<ComboBox>(f, "RecipientEmailAddressComboBox").Text = To;
                TestApp.Field<TextBox>(f, "SubjectTextBox").Text = "Calls";
                TestApp.Field<TextBox>(f, "MessageTextBox").Text = "Two calls";
                TestApp.Field<RadioButton>(f, Convert).Checked = true;
                TestApp.Call(f, "SendBtn_Click", null, EventArgs.Empty);
            });
            TestApp.Click(p, Handler);
            // Returns once the form is disposed; 30 s leaves room for conversion and delivery.
            Assert.True(TestApp.Until(() => fSend != null && fSend.IsDisposed, 30000), Log(p));
        }

        [Fact]
        public void EmailBySmtpSendsTheConvertedFilesToEveryRecipientAndRemembersTheAddress()
        {
            TestApp.Install();
            string sMaildir = TestFolders.NewScratch() + "/mail";
            // The server (tests/smtpd.py) takes the login and the mail only after STARTTLS, with a
            // certificate made for it that this test alone trusts.
            string sSmtp = TestFolders.NewScratch() + "/smtpd";
            Process.Start(new ProcessStartInfo("openssl", "req -x509 -newkey rsa:2048 -nodes -days 2 -subj /CN=127.0.0.1 -addext subjectAltName=IP:127.0.0.1 -keyout " + sSmtp + ".key -out " + sSmtp + ".pem") { UseShellExecute = false, RedirectStandardError = true }).WaitForExit();
            // The raw certificate bytes are kept so the validation callback can compare
            // certificates exactly.
            byte[] abCert = new System.Security.Cryptography.X509Certificates.X509Certificate2(sSmtp + ".pem").RawData;
            // smtpd.py takes the port, the maildir, the certificate and key, then the login
            // address and password it accepts.
            using (Server smtp = new Server(Path.Combine(TestFolders.AppFolder, "..", "tests", "smtpd.py"), "PORT " + sMaildir + " " + sSmtp + ".pem " + sSmtp + ".key me@example.com pw"))
            {
                Player p = TestApp.StartPlayer();
                try
                {
                    // The callback is process-wide and accepts only this exact certificate; the
                    // finally block clears it so later tests get default validation.
                    ServicePointManager.ServerCertificateValidationCallback = (s, c, ch, e) => c != null && System.Linq.Enumerable.SequenceEqual(c.GetRawCertData(), abCert);
                    IniFile.WriteString(AppVars.USERS_FILE, "Admin", "SMTPServer", "127.0.0.1");
                    IniFile.WriteString(AppVars.USERS_FILE, "Admin", "SMTPPort", smtp.Port.ToString());
                    IniFile.WriteString(AppVars.USERS_FILE, "Admin", "EmailAddress", "me@example.com");
                    IniFile.WriteString(AppVars.USERS_FILE, "Admin", "EmailPassword", new EncryptDecrypt(AppVars.EncryptionKey).Encrypt("pw"));
                    MakeRecording(p, "e1.wav", 1);
                    MakeRecording(p, "e2.wav", 1);
                    // Two recipients separated by "; ", with both files converted to GSM.
                    SendFromList(p, "emailToolStripMenuItem_Click", "a@example.com; b@example.com", "ConvertToGSM", "e1.wav", "e2.wav");

                    // The maildir's new folder holds one file per delivered message, so both
                    // recipients must share a single message.
                    string[] asMails = Directory.GetFiles(sMaildir + "/new");
                    Assert.True(asMails.Length == 1, Log(p));
                    string sMail = File.ReadAllText(asMails[0]);
                    Assert.Contains("a@example.com", sMail);
                    Assert.Contains("b@example.com", sMail);
                    Assert.Contains("Subject: Calls", sMail);
                    foreach (string sName in new[] { "e1.wav", "e2.wav" })
                    {
                        // Each attachment's base64 body starts after the blank line that follows
                        // its filename header and ends at the next "--" boundary; decoded, it must
                        // be GSM 6.10 while keeping its .wav name.
                        int n = sMail.IndexOf("\n\n", sMail.IndexOf("filename=" + sName)) + 2;
                        string sAttached = Path.GetTempFileName();
                        File.WriteAllBytes(sAttached, System.Convert.FromBase64String(sMail.Substring(n, sMail.IndexOf("--", n) - n)));
                        Assert.Equal("GSM 6.10", WavFunctions.GetAudioFileFormat(sAttached));
                    }
                    // The whole recipient string is stored as one key under Admin in the address
                    // book.
                    Assert.Contains("a@example.com; b@example.com", IniFile.GetKeys(AppVars.ADDRESSBOOK_FILE, "Admin"));
                    Assert.Contains(IniFile.GetString(AppVars.STRINGS_FILE, "SendEmail", "MessageSent"), string.Join("|", TestApp.MessageBoxes));
                }
                finally
                {
                    TestApp.Close(p);
                    ServicePointManager.ServerCertificateValidationCallback = null;
                }
            }
        }

        [Fact]
        public void EmailThroughOutlookHandsTheMessageToTheRegisteredOutlook()
        {
            TestApp.Install();
            string sOutbox = TestFolders.NewScratch();
            // OUTLOOK_OUTBOX is where the mail handed to Outlook is read back from below;
            // MONO_REGISTRY_PATH points Mono's registry at a scratch folder, so the key written
            // next lands there.
            Environment.SetEnvironmentVariable("OUTLOOK_OUTBOX", sOutbox);
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", TestFolders.NewScratch());
            // Outlook 2007's setup registers its ProgID and current version so.
            Microsoft.Win32.RegistryKey k = Microsoft.Win32.Registry.ClassesRoot.CreateSubKey(@"Outlook.Application\CurVer");
            k.SetValue("", "Outlook.Application.12");
            k.Close();
            Player p = TestApp.StartPlayer();
            try
            {
                IniFile.WriteString(AppVars.USERS_FILE, "Admin", "UseOutlookToSendMail", "True");
                MakeRecording(p, "o1.wav", 1);
                MakeRecording(p, "o2.wav", 1);
                SendFromList(p, "emailToolStripMenuItem_Click", "a@example.com; b@example.com", "ConvertToMP3", "o1.wav", "o2.wav");
                string[] asMails = Directory.GetFiles(sOutbox, "Mail_*.txt");
                Assert.True(asMails.Length == 1, Log(p));
                string sMail = File.ReadAllText(asMails[0]);
                foreach (string sPart in new[] { "a@example.com", "b@example.com", "Calls", "Two calls", "o1.mp3", "o2.mp3" })
                    Assert.Contains(sPart, sMail);
                // The MP3 conversion leaves o1.mp3 next to the mail text.
                Assert.Equal("MP3", WavFunctions.GetAudioFileFormat(Path.Combine(sOutbox, "o1.mp3")));
                Assert.Empty(TestApp.MessageBoxes);

                // "E-mail using Outlook" (its Run Outlook button) opens Outlook even when the user's
                // SMTP settings are complete and Outlook is not the user's choice.
                foreach (string s in new[] { "UseOutlookToSendMail=False", "SMTPServer=127.0.0.1", "EmailAddress=me@example.com", "EmailPassword=" + new EncryptDecrypt(AppVars.EncryptionKey).Encrypt("pw") })
                    IniFile.WriteString(AppVars.USERS_FILE, "Admin", s.Split('=')[0], s.Substring(s.IndexOf('=') + 1));
                // The recipient is left empty for this hand-off.
                SendFromList(p, "emailUsingOutlookToolStripMenuItem_Click", "", "ConvertToMP3", "o1.wav");
                // The second hand-off adds a second mail file.
                Assert.True(Directory.GetFiles(sOutbox, "Mail_*.txt").Length == 2, Log(p));
                Assert.Empty(TestApp.MessageBoxes);
            }
            finally
            {
                TestApp.Close(p);
                // Removes the ProgID tree again.
                Microsoft.Win32.Registry.ClassesRoot.DeleteSubKeyTree("Outlook.Application");
            }
        }

        [Fact]
        public void TaskQueueAdoptsTasksOfEndedOwnersAndAWaitingRecorderTaskHoldsNoOtherBack()
        {
            TestApp.Install();
            Player p = TestApp.StartPlayer();
            try
            {
                string sBackup = TestFolders.NewScratch();
                IniFile.WriteString(AppVars.CONFIG_FILE, "General", "BackupFolder", sBackup);
                string sX = MakeRecording(p, "x.wav", 1), sY = MakeRecording(p, "y.wav", 1);
                USBRecorder.USBRecorder ur = TestApp.Field<USBRecorder.USBRecorder>(p, "urUSBRecorder");
                // Keeps the recorder busy with a room recording to a temp file, so an
                // InitUSBRecorder task has to wait.
                ur.RecordFromRoom(Path.GetTempFileName());
                int nPid = Process.GetCurrentProcess().Id;
                // Task keys end in the pid of their owner. Task 1 belongs to this process and
                // waits for the recorder, task 2 names a pid of no running process so the Player
                // must adopt it, and task 3 is an ordinary backup queued behind the waiting task.
                IniFile.WriteString(AppVars.TASKS_FILE, "Tasks", "Admin_1_0." + nPid, "InitUSBRecorder|");
                IniFile.WriteString(AppVars.TASKS_FILE, "Tasks", "Admin_2_0.99999999", "Backup|" + sX + "||False|False");
                IniFile.WriteString(AppVars.TASKS_FILE, "Tasks", "Admin_3_0." + nPid, "Backup|" + sY + "||False|False");
                // Within 20 s everything except the waiting task must run: both backups exist, and
                // only InitUSBRecorder remains, unchanged.
                Assert.True(TestApp.Until(() => IniFile.GetKeys(AppVars.TASKS_FILE, "Tasks").Count == 1, 20000), string.Join(",", IniFile.GetKeys(AppVars.TASKS_FILE, "Tasks")));
                Assert.True(File.Exists(sBackup + "/Admin/x.wav") && File.Exists(sBackup + "/Admin/y.wav"));
                Assert.Equal("InitUSBRecorder|", IniFile.GetString(AppVars.TASKS_FILE, "Tasks", "Admin_1_0." + nPid));
                // Stopping the recording frees the recorder, so the remaining task runs and the
                // queue empties.
                ur.StopRecord();
                RunTasks();
            }
            finally
            {
                TestApp.Close(p);
            }
        }
    }
}
