/*
 * Drives the Player form against a local URxServer process to check the enterprise connection
 * check, enterprise status reporting, and centralized profile download and upload, and to check
 * that the Create Account links open a browser. Each test builds a Server first, which gets a
 * private folder with an accounts file, picks a free loopback port and starts the server under
 * mono. It then installs a fresh app, writes the server URL and the encrypted credentials into the
 * General section of the config file, and only then starts the Player, so that start-up work
 * already sees them. Some settings are changed again between clicks. Results are read from the
 * message boxes TestApp captures, from the form's log box, and from files the server writes under
 * its folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using WavPlayer;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Enterprise mode, the centralized profile and the Create Account links, through the Player
    /// form against the URxServer stand-in of the web service, started here on a free port.
    /// </summary>
    public class EnterpriseServerTests
    {
        /// <summary>The stand-in server with its own folder: Accounts.ini, Files/, Reports.txt.</summary>
        sealed class Server : IDisposable
        {
            /// <summary>
            /// Each Server gets a fresh scratch folder, so accounts, uploaded files and reports
            /// never carry over between tests.
            /// </summary>
            public readonly string Folder = TestFolders.NewScratch();
            /// <summary>
            /// Base URL that the tests write into the config; it has no trailing slash and carries
            /// the port picked in the constructor.
            /// </summary>
            public readonly string Url;
            private readonly Process m_pServer;

            /// <summary>
            /// Order matters here: the accounts file must exist before the process starts, and the
            /// constructor returns only after the server has written its first line of output, so
            /// the Player's first request does not race the server's start-up.
            /// </summary>
            public Server()
            {
                // Two accounts in INI form; the tests log in with the second one only.
                File.WriteAllText(Path.Combine(Folder, "Accounts.ini"), "[Accounts]\nbob=pw\nalice=secret\n");
                // Binding to port 0 lets the OS choose an unused loopback port; the listener is
                // stopped right away so the server can bind the same number.
                TcpListener tlFree = new TcpListener(IPAddress.Loopback, 0);
                tlFree.Start();
                int nPort = ((IPEndPoint)tlFree.LocalEndpoint).Port;
                tlFree.Stop();
                Url = "http://127.0.0.1:" + nPort;
                // The server executable is found relative to the parent of the app's folder, under
                // stubs/URxServer/bin.
                string sExe = Path.Combine(Path.GetDirectoryName(TestFolders.AppFolder), "stubs", "URxServer", "bin", "URxServer.exe");
                // Arguments are the quoted executable path, the quoted data folder and then the
                // port; UseShellExecute must be off for the output redirection below.
                ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + sExe + "\" \"" + Folder + "\" " + nPort);
                psi.UseShellExecute = false;
                psi.RedirectStandardOutput = true;
                m_pServer = Process.Start(psi);
                // Blocks until the server prints its first line, which serves as the ready signal;
                // the text itself is discarded.
                m_pServer.StandardOutput.ReadLine();
            }

            /// <summary>
            /// One entry per status report the server has stored, or an empty array before the
            /// first report creates Reports.txt, so polling with Until works from the start.
            /// </summary>
            public string[] Reports()
            {
                string sFile = Path.Combine(Folder, "Reports.txt");
                return File.Exists(sFile) ? File.ReadAllLines(sFile) : new string[0];
            }

            /// <summary>
            /// Path of a file in the test account's folder under Files, used both to seed files the
            /// Player downloads and to read back files it uploaded.
            /// </summary>
            public string AccountFile(string Name)
            {
                return Path.Combine(Folder, "Files", "alice", Name);
            }

            /// <summary>
            /// Can run twice: one test disposes the server early to cut the connection, and the
            /// using block disposes it again, when HasExited skips the Kill; the wait for exit is
            /// bounded to five seconds.
            /// </summary>
            public void Dispose()
            {
                if (!m_pServer.HasExited)
                    m_pServer.Kill();
                m_pServer.WaitForExit(5000);
            }
        }

        /// <summary>
        /// Writes a key into the General section of the app's config file, where the Player reads
        /// the server URLs, account names and switches these tests set.
        /// </summary>
        static void SetConfig(string Key, string Value)
        {
            IniFile.WriteString(AppVars.CONFIG_FILE, "General", Key, Value);
        }

        /// <summary>
        /// Uses the app's own key, so the stored password is what the Player decrypts when it logs
        /// in.
        /// </summary>
        static string Encrypted(string Password)
        {
            return new EncryptDecrypt(AppVars.EncryptionKey).Encrypt(Password);
        }

        /// <summary>
        /// Pumps messages for 200 ms first, so log lines appended by queued work reach the text box
        /// before it is read.
        /// </summary>
        static string Log(Player p)
        {
            TestApp.Pump(200);
            return TestApp.Field<TextBox>(p, "LogTextBox").Text;
        }

        /// <summary>
        /// Closes the form as the user does. The box's polling timer would outlive it in this test
        /// process (the program's own process ends there), so it is stopped.
        /// </summary>
        static void Close(Player p)
        {
            // Close raises the closing events; the 300 ms pump lets the work queued by them run
            // before the form is disposed.
            p.Close();
            TestApp.Pump(300);
            p.Dispose();
            TestApp.StopPolling(p);
        }

        [Fact]
        public void CheckConnectionTellsRightFromWrongCredentialsAndSendsNoReportWhenOff()
        {
            // One Player makes three checks in turn: a wrong password, the right password, then no
            // server at all; each adds exactly one message box, and the counts are cumulative.
            using (Server srv = new Server())
            {
                TestApp.Install();
                SetConfig("EnterpriseServerURL", srv.Url);
                SetConfig("EnterpriseServerUserName", "alice");
                // Only the password is wrong, with a valid URL and user name, so the refusal must
                // come from the login and not from the connection.
                SetConfig("EnterpriseServerPassword", Encrypted("wrong"));
                Player p = TestApp.StartPlayer();
                try
                {
                    TestApp.Click(p, "EnterpriseCheckConnectionBtn_Click");
                    Assert.True(TestApp.Until(() => TestApp.MessageBoxes.Count == 1, 3000));
                    Assert.Contains("Wrong user name or password for the enterprise server.", TestApp.MessageBoxes[0]);

                    // The setting changes while the form runs, and the second click succeeds, so
                    // the password is read from the config at each check.
                    SetConfig("EnterpriseServerPassword", Encrypted("secret"));
                    TestApp.Click(p, "EnterpriseCheckConnectionBtn_Click");
                    Assert.True(TestApp.Until(() => TestApp.MessageBoxes.Count == 2, 3000));
                    Assert.Contains("Connected to the enterprise server.", TestApp.MessageBoxes[1]);
                    Assert.Contains("Enterprise Server connection check completed successfuly.", Log(p));

                    // Kills the server process; the using block's Dispose later finds it exited
                    // and skips Kill.
                    srv.Dispose();
                    TestApp.Click(p, "EnterpriseCheckConnectionBtn_Click");
                    // Five seconds instead of three, leaving room for the failed connection
                    // attempt to time out.
                    Assert.True(TestApp.Until(() => TestApp.MessageBoxes.Count == 3, 5000));
                    Assert.Contains("Failed to connect to the enterprise server.", TestApp.MessageBoxes[2]);
                    Assert.Contains("Enterprise Server connection check failed", Log(p));
                }
                finally
                {
                    Close(p);
                }
                // EnableEnterpriseMode is off (as shipped): neither the start nor the close reported.
                Assert.Empty(srv.Reports());
            }
        }

        [Fact]
        public void EnterpriseModeReportsEachPlayerStatusWithHostIdAndBoxAddress()
        {
            using (Server srv = new Server())
            {
                TestApp.Install();
                // With EnableEnterpriseMode on, the Player reports every status change to the
                // server, starting with IDLE/INITIALIZED at start-up.
                SetConfig("EnableEnterpriseMode", "True");
                SetConfig("EnterpriseServerURL", srv.Url);
                SetConfig("EnterpriseServerUserName", "alice");
                SetConfig("EnterpriseServerPassword", Encrypted("secret"));
                Player p = TestApp.StartPlayer();
                // Read before the try block, so the host ID is still at hand to build the expected
                // report lines after the form is closed.
                string sHostId = TestApp.Field<TextBox>(p, "HostIDTextBox").Text;
                try
                {
                    Assert.Matches("^[0-9A-F]{16}$", sHostId);
                    // Each pass records one source: the record button starts, pause pauses, the
                    // same record button resumes and stop ends, which gives four reports per
                    // source.
                    foreach (string sRecord in new[] { "RecordBtn_Click", "RecordRoomBtn_Click" })
                    {
                        TestApp.Click(p, sRecord);
                        TestApp.Pump(1200);
                        TestApp.Click(p, "RecordPauseBtn_Click");
                        TestApp.Pump(1200);
                        TestApp.Click(p, sRecord);
                        TestApp.Pump(1200);
                        TestApp.Click(p, "RecordStopBtn_Click");
                        TestApp.Pump(500);
                    }
                    // Both passes must have left one file each in Recordings; the first is then
                    // played, paused, resumed and stopped for four more reports.
                    string[] asRecordings = Directory.GetFiles(Path.Combine(AppVars.STARTUP_PATH, "Recordings"), "*.wav");
                    Assert.Equal(2, asRecordings.Length);
                    p.LoadFile(asRecordings[0]);
                    TestApp.Click(p, "PlayBtn_Click");
                    TestApp.Pump(700);
                    TestApp.Click(p, "PauseBtn_Click");
                    TestApp.Pump(500);
                    TestApp.Click(p, "PlayBtn_Click");
                    TestApp.Pump(500);
                    TestApp.Click(p, "StopBtn_Click");
                }
                finally
                {
                    Close(p);
                }
                // Expected status and event for each report, in order: 1 from start-up, 8 from the
                // two recordings, 4 from playback and 1 from closing, 14 in all.
                string[] asExpected = {
                    "IDLE\tINITIALIZED",
                    "RECORDING_PHONE\tRECORD_PHONE_START", "RECORDING_PHONE_PAUSED\tRECORD_PHONE_PAUSE",
                    "RECORDING_PHONE\tRECORD_PHONE_RESUME", "IDLE\tRECORD_PHONE_END",
                    "RECORDING_ROOM\tRECORD_ROOM_START", "RECORDING_ROOM_PAUSED\tRECORD_ROOM_PAUSE",
                    "RECORDING_ROOM\tRECORD_ROOM_RESUME", "IDLE\tRECORD_ROOM_END",
                    "PLAYING\tPLAY_START", "PLAYING_PAUSED\tPLAY_PAUSE", "PLAYING\tPLAY_RESUME", "IDLE\tPLAY_END",
                    "CLOSED\tCLOSING" };
                // Reports arrive asynchronously, so the test waits for at least 14 before reading;
                // the exact-count assert after it then rejects any extra report.
                Assert.True(TestApp.Until(() => srv.Reports().Length >= asExpected.Length, 3000));
                string[] asReports = srv.Reports();
                Assert.Equal(asExpected.Length, asReports.Length);
                for (int i = 0; i < asExpected.Length; i++)
                {
                    // Field 0 of each line is not compared; fields 1 to 5 must be the user name,
                    // the host ID, the literal 1, the status and the event, so a line ending in
                    // "\t<user>\t<host>\t1\tIDLE\tINITIALIZED" matches the first entry.
                    string[] asFields = asReports[i].Split('\t');
                    Assert.Equal("alice\t" + sHostId + "\t1\t" + asExpected[i], string.Join("\t", asFields, 1, 5));
                }
            }
        }

        [Fact]
        public void ProfileStartReplacesChangedDataFilesOnlyInsideData()
        {
            using (Server srv = new Server())
            {
                TestApp.Install();
                // Centralized profile update is switched on and pointed at the server, with the
                // account's correct password.
                SetConfig("EnableCentralizedProfileUpdate", "True");
                SetConfig("ProfileUpdateSite", srv.Url);
                SetConfig("CPUserName", "alice");
                SetConfig("CPPassword", Encrypted("secret"));
                // Local recorded versions are Config.ini at 3 and Users.ini at 1; at start-up they
                // are compared against Versions.txt on the server.
                IniFile.WriteString(AppVars.VARS_FILE, "FilesVersions", "Config.ini", "3");
                IniFile.WriteString(AppVars.VARS_FILE, "FilesVersions", "Users.ini", "1");
                // Creates the account's folder; the name "x" only serves to derive the path.
                Directory.CreateDirectory(Path.GetDirectoryName(srv.AccountFile("x")));
                // The server's Config.ini would switch the feature off, so finding it still on
                // afterwards proves this file was not taken.
                File.WriteAllText(srv.AccountFile("Config.ini"), "[General]\nEnableCentralizedProfileUpdate=False\n");
                File.WriteAllText(srv.AccountFile("Users.ini"), "[Admin]\nUserRole=Admin\n[Carol]\nUserRole=User\n");
                File.WriteAllText(srv.AccountFile("Outside.ini"), "[Outside]\n");
                // Lines are name|version. Config.ini at the same version 3 must be kept, and
                // Users.ini at 2 is newer than the local 1 and must be fetched. Both relative
                // paths that lead out of the data folder must be skipped, and Roles.ini is listed
                // though the server has no file for it.
                File.WriteAllText(srv.AccountFile("Versions.txt"), "Config.ini|3\nUsers.ini|2\n..\\Outside.ini|1\n../Outside.ini|1\nRoles.ini|2\n");
                // The update runs during start-up, so every server file must be in place before
                // the Player starts.
                Player p = TestApp.StartPlayer();
                try
                {
                    Assert.Contains("Updating file Users.ini from Centralized Profile Server...", Log(p));
                    Assert.Contains("Skipping file ..\\Outside.ini", Log(p));
                }
                finally
                {
                    Close(p);
                }
                // The section holding this role exists only in the server's Users.ini, so reading
                // it proves the download replaced the local file.
                Assert.Equal("User", IniFile.GetString(AppVars.USERS_FILE, "Carol", "UserRole"));
                // The local version now follows the server's, so the same file is not fetched
                // again at the next start.
                Assert.Equal("2", IniFile.GetString(AppVars.VARS_FILE, "FilesVersions", "Users.ini"));
                // Same version: Config.ini is the local one, not the server's.
                Assert.Equal("True", IniFile.GetString(AppVars.CONFIG_FILE, "General", "EnableCentralizedProfileUpdate"));
                // Neither relative path wrote Outside.ini next to the data folder, and no version
                // was recorded under the skipped name.
                Assert.False(File.Exists(Path.Combine(AppVars.STARTUP_PATH, "Outside.ini")));
                Assert.Equal("", IniFile.GetString(AppVars.VARS_FILE, "FilesVersions", "..\\Outside.ini"));
                // Listed, but the server has no content for it: no version is kept, so the next start fetches it again.
                Assert.Equal("", IniFile.GetString(AppVars.VARS_FILE, "FilesVersions", "Roles.ini"));
            }
        }

        [Fact]
        public void UpdateServerNowSendsConfigAndUsersOnlyWithRightCredentials()
        {
            using (Server srv = new Server())
            {
                TestApp.Install();
                // Only the site and the credentials are set; the feature switch stays as
                // installed, because the button starts the upload.
                SetConfig("ProfileUpdateSite", srv.Url);
                SetConfig("CPUserName", "alice");
                SetConfig("CPPassword", Encrypted("wrong"));
                Player p = TestApp.StartPlayer();
                try
                {
                    TestApp.Click(p, "UpdateServerNowBtn_Click");
                    Assert.True(TestApp.Until(() => TestApp.MessageBoxes.Count == 1, 3000));
                    Assert.Contains("Wrong user name or password for the centralized profile server.", TestApp.MessageBoxes[0]);
                    // Rejected credentials must stop the upload before anything reaches the
                    // account folder; Versions.txt serves as the marker.
                    Assert.False(File.Exists(srv.AccountFile("Versions.txt")));

                    SetConfig("CPPassword", Encrypted("secret"));
                    TestApp.Click(p, "UpdateServerNowBtn_Click");
                    Assert.True(TestApp.Until(() => TestApp.MessageBoxes.Count == 2, 3000));
                    Assert.Contains("The centralized profile was updated.", TestApp.MessageBoxes[1]);
                    Assert.Contains("Centralized Profile updated successfuly.", Log(p));
                    // After a successful upload, the server's copies must match the local config
                    // and users files as text.
                    Assert.Equal(File.ReadAllText(AppVars.CONFIG_FILE), File.ReadAllText(srv.AccountFile("Config.ini")));
                    Assert.Equal(File.ReadAllText(AppVars.USERS_FILE), File.ReadAllText(srv.AccountFile("Users.ini")));
                    // A first upload lists both files at version 1, as name|version lines ending
                    // in \n.
                    Assert.Equal("Config.ini|1\nUsers.ini|1\n", File.ReadAllText(srv.AccountFile("Versions.txt")));
                }
                finally
                {
                    Close(p);
                }
            }
        }

        [Fact]
        public void CreateAccountLinksOpenTheSitePageThroughXdgOpen()
        {
            // The fake browser and its log live in a scratch folder; the script appends its first
            // argument, the URL it was handed, as one line.
            string sBrowserLog = Path.Combine(TestFolders.NewScratch(), "browser.log");
            string sBrowser = Path.Combine(Path.GetDirectoryName(sBrowserLog), "browser");
            File.WriteAllText(sBrowser, "#!/bin/sh\necho \"$1\" >> '" + sBrowserLog + "'\n");
            // The script needs the execute bit before it can be launched.
            Process.Start("chmod", "+x " + sBrowser).WaitForExit();
            // BROWSER is saved so the finally block can restore it for later tests in the same
            // process.
            string sOldBrowser = Environment.GetEnvironmentVariable("BROWSER");
            Environment.SetEnvironmentVariable("BROWSER", sBrowser);
            TestApp.Install();
            // Port 1 is never contacted; these URLs only serve as the base the Create Account
            // links are built from.
            SetConfig("EnterpriseServerURL", "http://127.0.0.1:1/ent");
            SetConfig("ProfileUpdateSite", "http://127.0.0.1:1/cp");
            Player p = TestApp.StartPlayer();
            try
            {
                // The handlers are called directly with a null sender and null arguments.
                TestApp.Call(p, "EnterpriseCreateAccountLink_LinkClicked", null, null);
                // The browser runs in a separate process, so the log is polled; the first URL must
                // appear before the second link is clicked, which keeps the order of the lines
                // fixed.
                Assert.True(TestApp.Until(() => File.Exists(sBrowserLog), 5000));
                TestApp.Call(p, "CreateAccountLink_LinkClicked", null, null);
                Assert.True(TestApp.Until(() => File.ReadAllLines(sBrowserLog).Length == 2, 5000));
                // Each link appends /USBRecorderWebSite/CreateAccount.aspx to its own site URL:
                // the enterprise link uses the enterprise server URL, and the other uses the
                // profile update site.
                Assert.Equal(new[] { "http://127.0.0.1:1/ent/USBRecorderWebSite/CreateAccount.aspx", "http://127.0.0.1:1/cp/USBRecorderWebSite/CreateAccount.aspx" },
                    File.ReadAllLines(sBrowserLog));
            }
            finally
            {
                Environment.SetEnvironmentVariable("BROWSER", sOldBrowser);
                Close(p);
            }
        }
    }
}
