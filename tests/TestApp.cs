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
        /// <summary>The button the watch answers a message box with.</summary>
        public static DialogResult BoxAnswer = DialogResult.Cancel;
        private static System.Windows.Forms.Timer m_tBoxWatch;

        public static string Install()
        {
            string sApp = TestFolders.NewScratch();
            CopyFolder(Path.Combine(TestFolders.AppFolder, "Data"), Path.Combine(sApp, "Data"));
            CopyFolder(Path.Combine(TestFolders.AppFolder, "Images"), Path.Combine(sApp, "Images"));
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
            BoxAnswer = DialogResult.Cancel;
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
            WatchMessageBoxes();
            Player p = new Player();
            p.Show();
            Pump(1500);
            return p;
        }

        /// <summary>Disposes the Player and stops its recorder's polling, which would go on reading the CyUSB stand-in in later tests.</summary>
        public static void Close(Player p)
        {
            USBRecorder.USBRecorder ur = Field<USBRecorder.USBRecorder>(p, "urUSBRecorder");
            if (ur != null)
                Field<System.Windows.Forms.Timer>(ur, "m_tPollingTimer")?.Stop();
            p.Dispose();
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
                        f.DialogResult = BoxAnswer;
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
    }
}
