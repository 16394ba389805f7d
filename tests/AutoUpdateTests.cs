/*
 * Runs the player's auto update against the UpdateServer stub, which each test starts as a mono
 * child process on a free port with its own scratch folder. Server lays out files under the
 * project "Proj" and points a Config.ini at itself, and Local writes the matching files into the
 * app folder. Check runs one asynchronous check and waits for the result that OnCheckFinished
 * reports. Tests count list calls and downloads in the server's console log, and compare message
 * boxes with texts from Strings.ini, so they hold in any language. Some tests hold a request open
 * with a TcpListener that accepts connections but never answers.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using WavPlayer;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Auto update as the program joins it: Admin's check, AutoUpdate's list rules, UpdateProcess's
    /// downloads and the Updater's restart, against the update server stand-in (stubs/UpdateServer)
    /// that each test starts on a free port.
    /// </summary>
    public class AutoUpdateTests
    {
        /// <summary>
        /// Owns one update server process. Its Files folder is the server's root, and "Proj" under
        /// it is the only project the tests use.
        /// </summary>
        private sealed class Server : IDisposable
        {
            public readonly string Files = TestFolders.NewScratch();
            /// <summary>
            /// Gets the server's console lines from the output-reading thread, so all access goes
            /// through lock (Log).
            /// </summary>
            public readonly List<string> Log = new List<string>();
            public readonly int Port;
            private readonly Process m_pServer;

            public Server()
            {
                Directory.CreateDirectory(Path.Combine(Files, "Proj"));
                // Binds port 0 so the OS picks a free port, then releases it for the server to
                // bind.
                TcpListener oFree = new TcpListener(IPAddress.Loopback, 0);
                oFree.Start();
                Port = ((IPEndPoint)oFree.LocalEndpoint).Port;
                oFree.Stop();
                string sExe = Path.Combine(TestFolders.AppFolder, "..", "stubs", "UpdateServer", "bin", "UpdateServer.exe");
                ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + sExe + "\" " + Port + " \"" + Files + "\"");
                psi.UseShellExecute = false;
                psi.RedirectStandardOutput = true;
                m_pServer = Process.Start(psi);
                // A null Data marks the end of the output stream, so only real lines are logged.
                m_pServer.OutputDataReceived += (s, e) => { lock (Log) { if (e.Data != null) Log.Add(e.Data); } };
                m_pServer.BeginOutputReadLine();
                // The stub prints this line once its HttpListener has started, so requests made
                // after this point find it listening. The wait lasts up to 20 seconds.
                Assert.True(TestApp.Until(() => Count("Update server on") == 1, 20000), "update server did not start");
            }

            /// <summary>
            /// Counts logged lines containing Text. The stub writes one "GET &lt;path&gt;" line per
            /// download and one "GetFilesList(&lt;project&gt;)" line per list call, so counts show
            /// how often a file or the list was requested.
            /// </summary>
            public int Count(string Text)
            {
                lock (Log)
                    return Log.Count(s => s.Contains(Text));
            }

            /// <summary>
            /// Writes Text to a file under Proj and sets its last write time AgeDays back from now.
            /// For example, AgeDays 1 makes it a day older than a local copy written now, and the
            /// time goes into the list the server sends.
            /// </summary>
            public string Put(string Relative, string Text, int AgeDays = 0)
            {
                string sFile = Path.Combine(Files, "Proj", Relative);
                Directory.CreateDirectory(Path.GetDirectoryName(sFile));
                File.WriteAllText(sFile, Text);
                File.SetLastWriteTime(sFile, DateTime.Now.AddDays(-AgeDays));
                return sFile;
            }

            /// <summary>Points the app's Config.ini at this server.</summary>
            public void Configure(string ConfigFile)
            {
                // The stub answers any POST whatever its path, so "/Service1.asmx" only gives the
                // client the URL form it expects. Downloads go to the base path plus the relative
                // path from the list.
                IniFile.WriteString(ConfigFile, "AutoUpdate", "UpdateServer", "http://127.0.0.1:" + Port + "/Service1.asmx");
                IniFile.WriteString(ConfigFile, "AutoUpdate", "UpdateProject", "Proj");
                IniFile.WriteString(ConfigFile, "AutoUpdate", "UpdateFilesBasePath", "http://127.0.0.1:" + Port + "/Proj");
            }

            public void Dispose()
            {
                m_pServer.Kill();
                m_pServer.WaitForExit(5000);
            }
        }

        /// <summary>
        /// Writes the app folder's copy of a file, with its time set AgeDays back, to compare with
        /// the server's copy.
        /// </summary>
        private static void Local(string App, string Relative, string Text, int AgeDays)
        {
            string sFile = Path.Combine(App, Relative);
            Directory.CreateDirectory(Path.GetDirectoryName(sFile));
            File.WriteAllText(sFile, Text);
            File.SetLastWriteTime(sFile, DateTime.Now.AddDays(-AgeDays));
        }

        /// <summary>
        /// Reads the localized message text, so assertions match the texts that the player shows.
        /// </summary>
        private static string Str(string Key)
        {
            return IniFile.GetString(AppVars.STRINGS_FILE, "AutoUpdate", Key);
        }

        /// <summary>Job 1: Admin → Auto update → Check for updates now.</summary>
        [Fact]
        public void CheckNowShowsWaitFormThenUpToDateOrOffer()
        {
            string sApp = TestApp.Install();
            using (Server oServer = new Server())
            {
                Player p = TestApp.StartPlayer();
                try
                {
                    // A server that never answers keeps the wait form up; its Cancel closes it.
                    TcpListener oSilent = new TcpListener(IPAddress.Loopback, 0);
                    oSilent.Start();
                    IniFile.WriteString(AppVars.CONFIG_FILE, "AutoUpdate", "UpdateServer", "http://127.0.0.1:" + ((IPEndPoint)oSilent.LocalEndpoint).Port + "/Service1.asmx");
                    bool bWaitShown = false;
                    // A WinForms Timer ticks on the UI thread, so it fires only while the click's
                    // handler pumps messages. It polls every 300 ms until the wait form is
                    // visible, then presses that form's Cancel once.
                    Timer tCancel = new Timer();
                    tCancel.Interval = 300;
                    tCancel.Tick += (s, e) =>
                    {
                        CheckForUpdates fWait = TestApp.Field<CheckForUpdates>(p, "fPleaseWaitForm");
                        if (fWait.Visible)
                        {
                            tCancel.Stop();
                            bWaitShown = true;
                            TestApp.Call(fWait, "CancelBtn_Click", null, EventArgs.Empty);
                        }
                    };
                    tCancel.Start();
                    TestApp.Click(p, "CheckForUpdatesNowBtn_Click");
                    tCancel.Stop();
                    // The cancelled request ends in an error once the silent server goes away.
                    AutoUpdate.UpdateStatus tLate = AutoUpdate.UpdateStatus.CHECK_NEEDED;
                    AutoUpdate.CheckFinished oLate = r => tLate = r;
                    AutoUpdate.OnCheckFinished += oLate;
                    // Stopping the listener drops the held connection, so the cancelled request
                    // fails and reports late. Waiting for that result keeps it from mixing into
                    // the checks that follow. The wait's outcome is not asserted.
                    oSilent.Stop();
                    TestApp.Until(() => tLate != AutoUpdate.UpdateStatus.CHECK_NEEDED, 30000);
                    AutoUpdate.OnCheckFinished -= oLate;
                    Assert.True(bWaitShown);
                    Assert.False(TestApp.Field<CheckForUpdates>(p, "fPleaseWaitForm").Visible);

                    // With the real server and an empty Proj folder, the list is empty, so the
                    // check must report the version as up to date.
                    oServer.Configure(AppVars.CONFIG_FILE);
                    TestApp.MessageBoxes.Clear();
                    TestApp.Click(p, "CheckForUpdatesNowBtn_Click");
                    Assert.Contains(TestApp.MessageBoxes, m => m.Contains(Str("VersionUpToDate")));

                    // An offer the user declines downloads nothing.
                    oServer.Put(@"Docs\new.txt", "new");
                    TestApp.MessageBoxes.Clear();
                    TestApp.Click(p, "CheckForUpdatesNowBtn_Click");
                    Assert.Contains(TestApp.MessageBoxes, m => m.Contains(Str("UpdateAvailable")));
                    Assert.False(Directory.Exists(Path.Combine(sApp, "UpdatedFiles")));
                }
                finally
                {
                    p.Close();
                }
            }
        }

        /// <summary>
        /// Jobs 2 and 3 as a user meets them: an installed app folder with AutoUpdate On checks at
        /// start, takes the mandatory update, hands over to the Updater and comes back up with
        /// -afterupdate, which does not check again.
        /// </summary>
        [Fact]
        public void MandatoryUpdateAtStartIsAppliedAndPlayerRestarts()
        {
            // Copies the built app into a scratch folder and ages every file a day, so files the
            // server writes now count as newer.
            string sApp = TestFolders.NewScratch();
            foreach (string sFile in Directory.GetFiles(TestFolders.AppFolder, "*", SearchOption.AllDirectories))
            {
                string sTo = sApp + sFile.Substring(TestFolders.AppFolder.Length);
                Directory.CreateDirectory(Path.GetDirectoryName(sTo));
                File.Copy(sFile, sTo);
                File.SetLastWriteTime(sTo, DateTime.Now.AddDays(-1));
            }
            string sConfig = Path.Combine(sApp, "Data", "Config.ini");
            // Marks the install as not new and turns on a check every 0 days, so the check is due
            // as soon as the player starts.
            IniFile.WriteString(Path.Combine(sApp, "Data", "Vars.ini"), "General", "NewInstallation", "False");
            IniFile.WriteString(sConfig, "AutoUpdate", "AutoUpdate", "On");
            IniFile.WriteString(sConfig, "AutoUpdate", "CheckForUpdatesEveryXDays", "0");
            Process pRestarted = null;
            // Appends four bytes to the installed Updater.exe. The server's copy then differs from
            // the local one, and the final byte comparison proves the new Updater.exe was put in
            // place.
            byte[] abUpdater = File.ReadAllBytes(Path.Combine(sApp, "Updater.exe")).Concat(new byte[] { 0, 0, 0, 2 }).ToArray();
            using (Server oServer = new Server())
            {
                oServer.Configure(sConfig);
                // The flag makes the update mandatory, so the player takes it without asking. The
                // final assertion expects the flag not to be copied into the app folder.
                oServer.Put("forceupdate.flag", "");
                oServer.Put(@"Docs\notes.txt", "release notes");
                oServer.Put(@"Data\Strings.ini", File.ReadAllText(Path.Combine(sApp, "Data", "Strings.ini")).Replace("Update now?", "Update now to v2?"));
                // An update script that edits Config.ini. After the update, General/UpdatedBy must
                // be "v2".
                oServer.Put("script.xml", "<script><statements><statement><type>EditKeyInSection</type><file>Data\\Config.ini</file>" +
                    "<sectionname>General</sectionname><keyword>UpdatedBy</keyword><value>v2</value></statement></statements></script>");
                File.WriteAllBytes(Path.Combine(oServer.Files, "Proj", "Updater.exe"), abUpdater);

                // Runs the real player as its own process, because it must exit and be restarted
                // by the Updater. MONO_IOMAP=all lets Mono resolve paths written in Windows style,
                // with backslashes and any letter case.
                ProcessStartInfo psi = new ProcessStartInfo("mono", "WavPlayer.exe");
                psi.WorkingDirectory = sApp;
                psi.UseShellExecute = false;
                psi.EnvironmentVariables["MONO_IOMAP"] = "all";
                try
                {
                    using (Process pPlayer = Process.Start(psi))
                    {
                        // The player must exit within 90 seconds to hand over to the Updater. If
                        // it does not, it is killed so it can't outlive the test.
                        bool bExited = pPlayer.WaitForExit(90000);
                        if (!bExited)
                            pPlayer.Kill();
                        Assert.True(bExited, "the player did not exit for the update");
                    }
                    // The Updater's restart is a new process, found by its command line with
                    // -afterupdate, waited for up to 60 seconds.
                    Assert.True(TestApp.Until(() => (pRestarted = FindPlayer(sApp, "-afterupdate")) != null, 60000), "the player was not restarted");
                    // Gives the restarted player 8 seconds to run. Exactly one list call means the
                    // restarted instance did not check again, and it must still be running.
                    TestApp.Pump(8000);
                    Assert.Equal(1, oServer.Count("GetFilesList(Proj)"));
                    Assert.False(pRestarted.HasExited);
                }
                finally
                {
                    if (pRestarted != null && !pRestarted.HasExited)
                        pRestarted.Kill();
                }
            }
            Assert.Equal("release notes", File.ReadAllText(Path.Combine(sApp, "Docs", "notes.txt")));
            Assert.Contains("Update now to v2?", File.ReadAllText(Path.Combine(sApp, "Data", "Strings.ini")));
            // BeforeUpdate must keep the old Strings.ini, without the new prompt text.
            Assert.DoesNotContain("Update now to v2?", File.ReadAllText(Path.Combine(sApp, "BeforeUpdate", "Data", "Strings.ini")));
            Assert.Equal(abUpdater, File.ReadAllBytes(Path.Combine(sApp, "Updater.exe")));
            Assert.Equal("v2", IniFile.GetString(sConfig, "General", "UpdatedBy"));
            Assert.False(File.Exists(Path.Combine(sApp, "forceupdate.flag")));
        }

        /// <summary>
        /// Finds a process by its command line under Linux /proc. Only numeric entries are
        /// processes. cmdline holds the arguments separated by NUL bytes, which are turned into
        /// spaces for matching. A process can end between listing and reading, so a read error just
        /// skips that entry.
        /// </summary>
        private static Process FindPlayer(string App, string Argument)
        {
            foreach (string sProc in Directory.GetDirectories("/proc"))
            {
                int nPid;
                string sCmd;
                if (!int.TryParse(Path.GetFileName(sProc), out nPid))
                    continue;
                try { sCmd = File.ReadAllText(Path.Combine(sProc, "cmdline")).Replace('\0', ' '); }
                catch (Exception) { continue; }
                if (sCmd.Contains(Path.Combine(App, "WavPlayer.exe")) && sCmd.Contains(Argument))
                    return Process.GetProcessById(nPid);
            }
            return null;
        }

        /// <summary>
        /// Runs one forced check and returns its result. The immediate return must be CHECK_NEEDED,
        /// meaning the result is still pending. The real result arrives through OnCheckFinished
        /// within 30 seconds. The handler is removed in finally, so it can't catch results from
        /// later checks.
        /// </summary>
        private static AutoUpdate.UpdateStatus Check()
        {
            AutoUpdate.UpdateStatus tResult = AutoUpdate.UpdateStatus.CHECK_NEEDED;
            AutoUpdate.CheckFinished oDone = r => tResult = r;
            AutoUpdate.OnCheckFinished += oDone;
            try
            {
                Assert.Equal(AutoUpdate.UpdateStatus.CHECK_NEEDED, AutoUpdate.CheckForUpdatesAsync(true));
                Assert.True(TestApp.Until(() => tResult != AutoUpdate.UpdateStatus.CHECK_NEEDED, 30000));
                return tResult;
            }
            finally
            {
                AutoUpdate.OnCheckFinished -= oDone;
            }
        }

        /// <summary>Which lines of the server's list become updates.</summary>
        [Fact]
        public void ListLinesBecomeUpdatesByPresenceTimeSizeAndMD5()
        {
            string sApp = TestApp.Install();
            using (Server oServer = new Server())
            {
                oServer.Configure(AppVars.CONFIG_FILE);
                // Each case is one server/local pair. missing.txt has no local copy. In
                // newer-local.txt the local copy is written after the server's, so it is newer
                // despite other content. In other-size.txt and other-md5.txt the server copy is a
                // day newer and the content differs. In same.txt the server copy is a day newer
                // but the bytes are the same. So only the first and the two differing files may be
                // listed, and a newer time alone never makes an update.
                oServer.Put(@"Docs\missing.txt", "m");
                oServer.Put("newer-local.txt", "server");
                Local(sApp, "newer-local.txt", "local!", 0);
                oServer.Put("other-size.txt", "server", 1);
                Local(sApp, "other-size.txt", "local!", 2);
                oServer.Put("other-md5.txt", "server", 1);
                Local(sApp, "other-md5.txt", "SERVER", 2);
                oServer.Put("same.txt", "same", 1);
                Local(sApp, "same.txt", "same", 2);
                Assert.Equal(AutoUpdate.UpdateStatus.AVAILABLE, Check());
                // Keeps each list line's path, the text before its first comma, sorted so the
                // order of the server's listing doesn't matter.
                string[] asNames = AutoUpdate.FilesToUpdate.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(s => s.Split(',')[0]).OrderBy(s => s).ToArray();
                Assert.Equal(new[] { @"\Docs\missing.txt", @"\other-md5.txt", @"\other-size.txt" }, asNames);

                // The flag changes the status to MANDATORY but is never itself a file to update.
                oServer.Put("forceupdate.flag", "");
                Assert.Equal(AutoUpdate.UpdateStatus.MANDATORY, Check());
                Assert.DoesNotContain("forceupdate.flag", AutoUpdate.FilesToUpdate);

                // Deletes from the server every file that was listed. Substring(1) drops the
                // leading backslash before joining the path. That leaves only the unchanged files
                // and the flag, so the check reports NOT_NEEDED_FORCED.
                foreach (string sName in asNames)
                    File.Delete(Path.Combine(oServer.Files, "Proj", sName.Substring(1).Replace('\\', Path.DirectorySeparatorChar)));
                Assert.Equal(AutoUpdate.UpdateStatus.NOT_NEEDED_FORCED, Check());
            }

            // Only paths inside the app folder count, even with ".." or a sibling folder's prefix.
            MethodInfo miInside = typeof(AutoUpdate).GetMethod("IsInsideStartupPath", BindingFlags.NonPublic | BindingFlags.Static);
            Assert.True((bool)miInside.Invoke(null, new object[] { sApp, sApp + @"\Data\Config.ini" }));
            Assert.False((bool)miInside.Invoke(null, new object[] { sApp, sApp + @"\..\outside.txt" }));
            Assert.False((bool)miInside.Invoke(null, new object[] { sApp, sApp + @"2\x.txt" }));
        }

        /// <summary>
        /// UpdateProcess keeps only files whose MD5 matches the list, with the list's time, skips
        /// paths outside its folder, and reports a failed hand-over when no Updater.exe is there.
        /// </summary>
        [Fact]
        public void UpdateProcessDownloadsCheckedFilesAndReportsMissingUpdater()
        {
            string sApp = TestApp.Install();
            using (Server oServer = new Server())
            {
                oServer.Configure(AppVars.CONFIG_FILE);
                oServer.Put(@"Docs\good.txt", "good", 3);
                oServer.Put("bad.txt", "bad");
                Assert.Equal(AutoUpdate.UpdateStatus.AVAILABLE, Check());
                // Edits the real list. bad.txt gets the checksum "0000", which its download can't
                // match. A line for "\..\outside.txt" is added, pointing outside the target
                // folder.
                string sList = AutoUpdate.FilesToUpdate;
                string sBad = sList.Split('\n').First(s => s.StartsWith(@"\bad.txt"));
                sList = sList.Replace(sBad, sBad.Substring(0, sBad.LastIndexOf(',')) + ",0000") + @"\..\outside.txt,7,0,00" + "\n";
                // The downloaded copy must take this time from the list, not the time of the
                // download.
                long nGoodTicks = File.GetLastWriteTime(Path.Combine(oServer.Files, "Proj", "Docs", "good.txt")).Ticks;

                TestApp.WatchMessageBoxes();
                // Runs the download form modally until it ends. The target is UpdatedFiles inside
                // the app, which holds no Updater.exe, so the hand-over must fail and be reported.
                UpdateProcess fUpdate = new UpdateProcess(sList, sApp + @"\UpdatedFiles", false);
                fUpdate.ShowDialog();
                fUpdate.Dispose();

                string sGood = Path.Combine(sApp, "UpdatedFiles", "Docs", "good.txt");
                Assert.Equal("good", File.ReadAllText(sGood));
                Assert.Equal(nGoodTicks, File.GetLastWriteTime(sGood).Ticks);
                Assert.False(File.Exists(Path.Combine(sApp, "UpdatedFiles", "bad.txt")));
                // No "outside" line in the server log means the escaping path was never requested.
                Assert.Equal(0, oServer.Count("outside"));
                Assert.Contains(TestApp.MessageBoxes, m => m.Contains(Str("AutoUpdateFailed")));

                // A file the server no longer has ends the update there: it is reported, and no
                // later file is fetched.
                Directory.Delete(Path.Combine(sApp, "UpdatedFiles"), true);
                TestApp.MessageBoxes.Clear();
                // gone.txt is not on the server, so its request gets a 404 and must end the run
                // before good.txt. The server logged good.txt once in the first run, so a count
                // still at 1 after a 500 ms pause means it was not fetched again.
                fUpdate = new UpdateProcess(@"\gone.txt,4,0,00" + "\n" + sList.Split('\n').First(s => s.StartsWith(@"\Docs\good.txt")) + "\n", sApp + @"\UpdatedFiles", false);
                fUpdate.ShowDialog();
                fUpdate.Dispose();
                Assert.True(TestApp.Until(() => oServer.Count("gone.txt") == 1, 5000));
                TestApp.Pump(500);
                Assert.Equal(1, oServer.Count("good.txt"));
                Assert.False(File.Exists(sGood));
                Assert.Contains(TestApp.MessageBoxes, m => m.Contains(Str("AutoUpdateFailed")));

                // Cancel while a file downloads stops the download, and the cancelled form
                // fetches nothing more.
                TcpListener oSilent = new TcpListener(IPAddress.Loopback, 0);
                oSilent.Start();
                IniFile.WriteString(AppVars.CONFIG_FILE, "AutoUpdate", "UpdateFilesBasePath", "http://127.0.0.1:" + ((IPEndPoint)oSilent.LocalEndpoint).Port + "/Proj");
                fUpdate = new UpdateProcess(sList, sApp + @"\UpdatedFiles", false);
                Timer tCancel = new Timer { Interval = 100 };
                tCancel.Tick += (s, e) =>
                {
                    if (oSilent.Pending())
                    {
                        tCancel.Stop();
                        TestApp.Call(fUpdate, "CancelBtn_Click", null, EventArgs.Empty);
                    }
                };
                tCancel.Start();
                fUpdate.ShowDialog();
                bool bDropped = false;
                // Accepts the held connection after the form closes. A read returning 0 means the
                // client closed it, so the download was dropped. If the client is still open, the
                // 5 second timeout throws IOException and bDropped stays false.
                using (TcpClient oRequest = oSilent.AcceptTcpClient())
                {
                    oRequest.ReceiveTimeout = 5000;
                    try
                    {
                        while (oRequest.GetStream().Read(new byte[4096], 0, 4096) > 0)
                        {
                        }
                        bDropped = true;
                    }
                    catch (IOException)
                    {
                    }
                }
                // After a one second pause, no new connection may be waiting, so the cancelled
                // form made no further request.
                TestApp.Pump(1000);
                Assert.True(bDropped, "the cancelled download went on");
                Assert.False(oSilent.Pending());
                oSilent.Stop();
            }
        }

        /// <summary>Job 3: the settings and when the check at start is due.</summary>
        [Fact]
        public void SettingsWriteConfigAndDecideTheCheckAtStart()
        {
            TestApp.Install();
            Player p = TestApp.StartPlayer();
            try
            {
                // Changing the controls must write the settings to Config.ini at once, with no
                // save step.
                TestApp.Field<CheckBox>(p, "AutoUpdateCheckbox").Checked = true;
                Assert.Equal("On", IniFile.GetString(AppVars.CONFIG_FILE, "AutoUpdate", "AutoUpdate"));
                TestApp.Field<NumericUpDown>(p, "CheckForUpdatesEveryXDaysTextbox").Value = 12;
                Assert.Equal("12", IniFile.GetString(AppVars.CONFIG_FILE, "AutoUpdate", "CheckForUpdatesEveryXDays"));
            }
            finally
            {
                p.Close();
            }

            // Nothing has recorded a LastUpdateCheck, so a check is due. With a 12-day interval, a
            // check 11 days ago is not yet due, while one 13 days ago is. With AutoUpdate Off, no
            // check is needed, whatever the dates.
            Assert.Equal(AutoUpdate.UpdateStatus.CHECK_NEEDED, AutoUpdate.IsCheckNeeded());
            IniFile.WriteString(AppVars.VARS_FILE, "AutoUpdate", "LastUpdateCheck", DateTime.Now.AddDays(-11).Ticks.ToString());
            Assert.Equal(AutoUpdate.UpdateStatus.NOT_NEEDED, AutoUpdate.IsCheckNeeded());
            IniFile.WriteString(AppVars.VARS_FILE, "AutoUpdate", "LastUpdateCheck", DateTime.Now.AddDays(-13).Ticks.ToString());
            Assert.Equal(AutoUpdate.UpdateStatus.CHECK_NEEDED, AutoUpdate.IsCheckNeeded());
            IniFile.WriteString(AppVars.CONFIG_FILE, "AutoUpdate", "AutoUpdate", "Off");
            Assert.Equal(AutoUpdate.UpdateStatus.NOT_NEEDED, AutoUpdate.IsCheckNeeded());
        }
    }
}
