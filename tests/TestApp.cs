using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using WavPlayer;

namespace Tests
{
    /// <summary>
    /// An installed copy of the app's Data and Images in a scratch folder that AppVars points at,
    /// the Player form as the program builds it, and a watch that closes message boxes and keeps
    /// their texts, so a test sees them and never hangs on one.
    /// </summary>
    static class TestApp
    {
        public static readonly List<string> MessageBoxes = new List<string>();
        /// <summary>What the watch answers a message box with (Yes for a confirmation).</summary>
        public static DialogResult Answer = DialogResult.Cancel;
        private static System.Windows.Forms.Timer m_tBoxWatch;

        /// <summary>
        /// Mono still sends paint and mouse messages to a Player whose window a test's login or
        /// tray step made anew before disposing it, even during later tests; unhandled, the
        /// ObjectDisposedException makes Mono end "the program", closing the later test's Player.
        /// </summary>
        static TestApp()
        {
            Application.ThreadException += (s, e) =>
            {
                if (!(e.Exception is ObjectDisposedException))
                    throw e.Exception;
            };
        }

        public static string Install()
        {
            // Earlier Players go first, so that nothing they still run sees this test's AppVars.
            StopStrays();
            string sApp = TestFolders.NewScratch();
            CopyFolder(Path.Combine(TestFolders.AppFolder, "..", "WavPlayer", "Data"), Path.Combine(sApp, "Data"));
            CopyFolder(Path.Combine(TestFolders.AppFolder, "..", "WavPlayer", "Images"), Path.Combine(sApp, "Images"));
            AppVars.STARTUP_PATH = sApp;
            AppVars.IMAGES_FOLDER = sApp + @"\Images";
            AppVars.BACKUPIMAGES_FOLDER = sApp + @"\Images\Backup";
            AppVars.DATA_FOLDER = sApp + @"\Data";
            AppVars.DESIGN_FILE = AppVars.DATA_FOLDER + @"\Design.ini";
            AppVars.STRINGS_FILE = AppVars.DATA_FOLDER + @"\Strings.ini";
            AppVars.CONFIG_FILE = AppVars.DATA_FOLDER + @"\Config.ini";
            AppVars.USERS_FILE = AppVars.DATA_FOLDER + @"\Users.ini";
            AppVars.ROLES_FILE = AppVars.DATA_FOLDER + @"\Roles.ini";
            AppVars.VARS_FILE = AppVars.DATA_FOLDER + @"\Vars.ini";
            AppVars.TASKS_FILE = AppVars.DATA_FOLDER + @"\Tasks.ini";
            AppVars.QUERIES_FILE = AppVars.DATA_FOLDER + @"\Queries.ini";
            AppVars.ADDRESSBOOK_FILE = AppVars.DATA_FOLDER + @"\AddressBook.ini";
            AppVars.LOG_FILE = AppVars.DATA_FOLDER + @"\Log.txt";
            // No test mails the new-installation notice to the host the code names.
            IniFile.WriteString(AppVars.VARS_FILE, "General", "NewInstallation", "False");
            AppVars.User = "";
            AppVars.Role = "";
            AppVars.LoggedIn = false;
            MessageBoxes.Clear();
            Answer = DialogResult.Cancel;
            return sApp;
        }

        private static void CopyFolder(string From, string To)
        {
            Directory.CreateDirectory(To);
            foreach (string sFile in Directory.GetFiles(From))
                File.Copy(sFile, Path.Combine(To, Path.GetFileName(sFile)));
            foreach (string sDir in Directory.GetDirectories(From))
                CopyFolder(sDir, Path.Combine(To, Path.GetFileName(sDir)));
        }

        /// <summary>Creates and shows the Player form and lets its start run.</summary>
        public static Player StartPlayer()
        {
            // The test host's own folder is not the app folder, so Mono would bind the player to the
            // framework's System.Management (no WMI) instead of the app's stand-in beside the tests.
            Assembly.LoadFrom(Path.Combine(Path.GetDirectoryName(typeof(TestApp).Assembly.Location), "System.Management.dll"));
            WatchMessageBoxes();
            StopStrays();
            Player p = new Player();
            m_lStarted.Add(p);
            p.Show();
            Pump(1500);
            return p;
        }

        /// <summary>
        /// Closes the form as the user would; its recorder's button polling, which outlives a
        /// closed form, is stopped so that it takes no button words from later tests.
        /// </summary>
        public static void Close(Player p)
        {
            p.Close();
            StopPolling(p);
            p.Dispose();
        }

        /// <summary>
        /// Stops the Player's timers (a disposed form's tick still runs its login, tray and list
        /// code against AppVars) and its recorder's button polling, which outlive the form.
        /// </summary>
        public static void StopPolling(Player p)
        {
            foreach (FieldInfo fi in typeof(Player).GetFields(BindingFlags.NonPublic | BindingFlags.Instance))
                if (fi.FieldType == typeof(System.Windows.Forms.Timer) && fi.GetValue(p) != null)
                    ((System.Windows.Forms.Timer)fi.GetValue(p)).Enabled = false;
            StopPolling(Field<USBRecorder.USBRecorder>(p, "urUSBRecorder"));
        }

        /// <summary>Stops a recorder's button polling, which outlives its test and the box it shares.</summary>
        public static void StopPolling(USBRecorder.USBRecorder ur)
        {
            System.Windows.Forms.Timer t = ur != null ? Field<System.Windows.Forms.Timer>(ur, "m_tPollingTimer") : null;
            if (t != null)
                t.Enabled = false;
        }

        private static readonly List<Player> m_lStarted = new List<Player>();

        /// <summary>
        /// Stops the button polling of every Player an earlier test started, which outlives its
        /// form, so that none of them takes the box's button words from a later test.
        /// </summary>
        public static void StopStrays()
        {
            foreach (Player p in m_lStarted)
            {
                StopPolling(p);
                p.Dispose();
            }
            // Mono still delivers messages to a Player whose window a test made anew (tray, login)
            // before disposing it; they are let through here, with what they throw, before the
            // next test starts.
            DateTime dtEnd = DateTime.Now.AddMilliseconds(m_lStarted.Count > 0 ? 300 : 0);
            while (DateTime.Now < dtEnd)
            {
                try
                {
                    Application.DoEvents();
                }
                catch (Exception)
                {
                }
                Thread.Sleep(10);
            }
            m_lStarted.Clear();
        }

        public static void WatchMessageBoxes()
        {
            if (m_tBoxWatch != null)
                return;
            m_tBoxWatch = new System.Windows.Forms.Timer();
            m_tBoxWatch.Interval = 100;
            m_tBoxWatch.Tick += (s, e) =>
            {
                foreach (Form f in new List<Form>(EnumerateOpenForms()))
                {
                    if (f.GetType().Name.Contains("MessageBox"))
                    {
                        FieldInfo fi = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                        MessageBoxes.Add(f.Text + ": " + (fi != null ? fi.GetValue(f) : ""));
                        f.DialogResult = Answer;
                        f.Close();
                    }
                }
            };
            m_tBoxWatch.Start();
        }

        private static IEnumerable<Form> EnumerateOpenForms()
        {
            foreach (Form f in Application.OpenForms)
                yield return f;
        }

        public static void Pump(int Milliseconds)
        {
            Until(() => false, Milliseconds);
        }

        /// <summary>Runs the message loop until the condition holds or the time is up.</summary>
        public static bool Until(Func<bool> Condition, int Milliseconds)
        {
            DateTime dtEnd = DateTime.Now.AddMilliseconds(Milliseconds);
            while (!Condition())
            {
                if (DateTime.Now > dtEnd)
                    return false;
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return true;
        }

        /// <summary>A private member of the form: field value or method call.</summary>
        public static T Field<T>(object Target, string Name)
        {
            return (T)Target.GetType().GetField(Name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static).GetValue(Target);
        }

        public static object Call(object Target, string Name, params object[] Args)
        {
            return Target.GetType().GetMethod(Name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static).Invoke(Target, Args);
        }

        /// <summary>Clicks a handler of the form the way its control would.</summary>
        public static void Click(object Target, string Handler)
        {
            Call(Target, Handler, null, EventArgs.Empty);
            Pump(200);
        }

        /// <summary>The Delete key pressed with the grid focused.</summary>
        public static void PressDelete(DataGridView Grid)
        {
            Call(Grid, "OnKeyDown", new KeyEventArgs(Keys.Delete));
            Pump(200);
        }
    }
}
