/*
 * Drives the Player's recording through USBRecorder and the CyUSB device list. Each test installs
 * the app, writes settings into Users.ini or Config.ini and points three environment variables at
 * files: the input bytes the box records, a buttons file the tests append words to, and a control
 * file they read back for what the Player sent. Replug disposes every open device list before
 * plugging boxes in, so recorders left over from earlier tests stop polling. Start and Close must
 * be paired, because Close replugs a single box and clears the variables for whatever runs next.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using CyUSB;
using WavPlayer;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Recording through the box as the Player joins it with USBRecorder and the CyUSB stand-in:
    /// phone and room recordings, the box's buttons and the Device tab, voice activation, several
    /// boxes and plugging.
    /// </summary>
    public class RecordingTests
    {
        /// <summary>
        /// These are the installed app folder and the paths of the buttons and control files. Start
        /// sets them afresh for each test.
        /// </summary>
        private string m_sApp, m_sButtons, m_sControl;
        private byte[] m_aInput;

        /// <summary>Installs the app with these Users.ini/Config.ini settings, plugs in fresh boxes
        /// (no earlier test's recorder polls them) and starts the Player.</summary>
        private Player Start(int Boxes, int Unplugged, params string[] Settings)
        {
            m_sApp = TestApp.Install();
            foreach (string s in Settings)
            {
                // A setting of three parts, such as "General.AutoSelectDevice=True", goes to that
                // section of Config.ini. A setting of two parts, such as
                // "UserRecordingPrefix=ann", goes to the Admin section of Users.ini.
                string[] a = s.Split('=', '.');
                if (a.Length == 3)
                    IniFile.WriteString(AppVars.CONFIG_FILE, a[0], a[1], a[2]);
                else
                    IniFile.WriteString(AppVars.USERS_FILE, "Admin", a[0], a[1]);
            }
            // The formula gives a byte pattern that is not a short repeat, so a shifted or dropped
            // sample fails the comparison with the WAV data. For example, i = 7 gives 91 + 1 = 92.
            m_aInput = Enumerable.Range(0, 40000).Select(i => (byte)(i * 13 + i / 7)).ToArray();
            File.WriteAllBytes(Path.Combine(m_sApp, "input.ul"), m_aInput);
            m_sButtons = Path.Combine(m_sApp, "buttons.txt");
            m_sControl = Path.Combine(m_sApp, "control.txt");
            File.WriteAllText(m_sButtons, "");
            // The recording assertion compares the WAV data with input.ul, the button words are
            // read from buttons.txt and the sent control lines are read from control.txt. Start
            // must therefore set these before plugging in and starting the Player.
            Environment.SetEnvironmentVariable("CYUSB_INPUT", Path.Combine(m_sApp, "input.ul"));
            Environment.SetEnvironmentVariable("CYUSB_BUTTONS", m_sButtons);
            Environment.SetEnvironmentVariable("CYUSB_CONTROL", m_sControl);
            Replug(Boxes, Unplugged);
            return TestApp.StartPlayer();
        }

        private static void Replug(int Boxes, int Unplugged)
        {
            // The private static list holds every device list still open. It is copied to an array
            // before disposing each one, because disposing a list may take it out of the list
            // being iterated.
            IList lLists = (IList)typeof(USBDeviceList).GetField("m_lOpenLists", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            foreach (IDisposable l in lLists.Cast<IDisposable>().ToArray())
                l.Dispose();
            // Addresses 1 to 9 are all unplugged first, so no box from an earlier test stays
            // attached.
            for (int i = 1; i < 10; i++)
                USBDeviceList.Unplug(i);
            for (int i = 0; i < Boxes; i++)
                USBDeviceList.PlugIn();
            // The first Unplugged addresses are removed after plugging in. With three boxes and
            // one unplugged, the chooser test expects boxes 2 and 3 to be the ones left.
            for (int i = 1; i <= Unplugged; i++)
                USBDeviceList.Unplug(i);
        }

        /// <summary>Closes the Player as its window does and every device list left open, and
        /// leaves one fresh box (an unplugged box gives the recorders that still poll it nothing).</summary>
        private static void Close(Player p)
        {
            // Dispose follows Close so that the form's resources are released before the device
            // lists under it are replugged.
            p.Close();
            p.Dispose();
            Replug(1, 0);
            // Setting a variable to null removes it, so a later test without Start sees no input,
            // buttons or control file.
            foreach (string s in new[] { "CYUSB_INPUT", "CYUSB_BUTTONS", "CYUSB_CONTROL" })
                Environment.SetEnvironmentVariable(s, null);
        }

        /// <summary>
        /// Reads the Player's private recorder field, which holds the box it has opened.
        /// </summary>
        private static USBRecorder.USBRecorder Box(Player p)
        {
            return TestApp.Field<USBRecorder.USBRecorder>(p, "urUSBRecorder");
        }

        /// <summary>
        /// Reads the Player's private field that holds the path of the current recording file.
        /// </summary>
        private static string Recording(Player p)
        {
            return TestApp.Field<string>(p, "m_sRecordingFileName");
        }

        private string[] Files(string Pattern)
        {
            // Returns the names only, sorted, so tests can compare them with exact arrays.
            return Directory.GetFiles(Path.Combine(m_sApp, "Recordings"), Pattern).Select(Path.GetFileName).OrderBy(f => f).ToArray();
        }

        /// <summary>Presses a box button once and waits for the condition.</summary>
        private bool Press(string Word, Func<bool> Condition, int Milliseconds)
        {
            // The word is appended once and never removed, so each call adds exactly one line for
            // the box to report.
            File.AppendAllText(m_sButtons, Word + "\n");
            return TestApp.Until(Condition, Milliseconds);
        }

        /// <summary>Holds an energy level: reports the word every 20 ms until the condition holds.</summary>
        private bool Hold(string Word, Func<bool> Condition, int Milliseconds)
        {
            // The word is reported again and again because one press is a single line, while a
            // held level must keep arriving until the Player's delay runs out.
            DateTime dtEnd = DateTime.Now.AddMilliseconds(Milliseconds);
            while (!Condition() && DateTime.Now < dtEnd)
            {
                File.AppendAllText(m_sButtons, Word + "\n");
                TestApp.Pump(20);
            }
            // The condition is checked once more after the loop, so a timeout returns false and a
            // last-moment change still counts.
            return Condition();
        }

        private static void NextSecond()
        {
            // Recording names carry the time to the second, so waiting for the second to change
            // keeps the next recording from getting the same time stamp as the last.
            int nSecond = DateTime.Now.Second;
            TestApp.Until(() => DateTime.Now.Second != nSecond, 1500);
        }

        [Fact]
        public void PhoneAndRoomRecordingsGetTheirInfListRowXmlAndTasks()
        {
            Player p = Start(1, 0, "UserRecordingPrefix=ann", "CompressRecordings=True", "AutoUploadToFTP=True");
            try
            {
                // The path is read straight after the click, because a later recording would
                // replace it.
                TestApp.Click(p, "RecordBtn_Click");
                string sFile = Recording(p);
                TestApp.Field<TextBox>(p, "SourceTextBox").Text = "Alice";
                // Pumping 1.3 s lets more than a second of recording pass, so the position label
                // must have moved off zero.
                TestApp.Pump(1300);
                Assert.NotEqual("00:00:00.00", TestApp.Field<Label>(p, "PositionText").Text);
                TestApp.Click(p, "RecordPauseBtn_Click");
                Assert.True(Box(p).RecordingPaused);
                // Clicking Record while paused resumes the recording rather than starting a new
                // one, as the RecordingPaused check shows.
                TestApp.Click(p, "RecordBtn_Click");
                Assert.False(Box(p).RecordingPaused);
                TestApp.Click(p, "RecordStopBtn_Click");

                // The name is the user prefix, then date and time as six digits each around "!",
                // then "_1".
                Assert.Matches(@"^ann-\d{6}!\d{6}_1\.wav$", Path.GetFileName(sFile));
                byte[] aWav = File.ReadAllBytes(sFile);
                // The RIFF size at offset 4 is the file length minus 8. The data size at offset 54
                // puts the samples at offset 58, so the first 640 bytes there must equal the start
                // of input.ul.
                Assert.Equal(aWav.Length - 8, BitConverter.ToInt32(aWav, 4));
                Assert.Equal(aWav.Length - 58, BitConverter.ToInt32(aWav, 54));
                Assert.Equal(m_aInput.Take(640), aWav.Skip(58).Take(640));
                string sInf = File.ReadAllText(Path.ChangeExtension(sFile, ".inf"));
                Match m = Regex.Match(sFile, @"(\d\d)(\d\d)(\d\d)!(\d\d)(\d\d)(\d\d)_");
                // The name's digits are year, month, day, then hour, minute, second. The .inf file
                // writes them as month/day/year, so the groups appear in the order 2, 3, 1.
                Assert.Contains($"{{Date {m.Groups[2]}/{m.Groups[3]}/{m.Groups[1]} {m.Groups[4]}:{m.Groups[5]}:{m.Groups[6]}}} {{Xfrom Pn}} {{User Admin}}", sInf);
                Assert.Contains("{Source Alice}", sInf);
                Assert.Contains(Path.GetFileName(sFile), File.ReadAllText(Path.Combine(m_sApp, "Recordings", "RecordingsList.xml")));
                Assert.Contains(TestApp.Field<DataGridView>(p, "PlaylistGrid").Rows.Cast<DataGridViewRow>(), r => (string)r.Cells["FileName"].Value == Path.GetFileName(sFile));
                string sTasks = File.ReadAllText(AppVars.TASKS_FILE);
                // CompressRecordings and AutoUploadToFTP each queue a task line naming the
                // recording's full path.
                Assert.Contains("Compress|" + sFile + "|True|", sTasks);
                Assert.Contains("FTP|" + sFile + "|False", sTasks);

                NextSecond();
                TestApp.Click(p, "RecordRoomBtn_Click");
                TestApp.Pump(300);
                string sRoom = Recording(p);
                TestApp.Click(p, "RecordStopBtn_Click");
                // A recording started with the room button is tagged Rm in its .inf file, where
                // the phone recording above is tagged Pn.
                Assert.Contains("{Xfrom Rm}", File.ReadAllText(Path.ChangeExtension(sRoom, ".inf")));
            }
            finally
            {
                Close(p);
            }
        }

        [Fact]
        public void MinimumLengthFollowsTheSourceAndTheNameHasNoPrefixWithoutOne()
        {
            // The room minimum is 1 s and the phone minimum is 0. An immediate stop should
            // therefore drop the room file and keep the phone one.
            Player p = Start(1, 0, "MinRoomRecLength=1", "MinPhoneRecLength=0");
            try
            {
                TestApp.Click(p, "RecordRoomBtn_Click");
                string sRoom = Recording(p);
                TestApp.Click(p, "RecordStopBtn_Click");
                Assert.False(File.Exists(sRoom));

                NextSecond();
                TestApp.Click(p, "RecordBtn_Click");
                string sPhone = Recording(p);
                TestApp.Click(p, "RecordStopBtn_Click");
                // With no UserRecordingPrefix, the name starts directly with the date digits.
                Assert.Matches(@"^\d{6}!\d{6}_1\.wav$", Path.GetFileName(sPhone));
                Assert.True(File.Exists(sPhone));
                // Only the phone recording is left among the WAV files, so the dropped room
                // recording left no WAV behind.
                Assert.Equal(new[] { Path.GetFileName(sPhone) }, Files("*.wav"));
            }
            finally
            {
                Close(p);
            }
        }

        [Fact]
        public void StopRecordReturnsWithTheHeaderSizesPatched()
        {
            Replug(1, 0);
            string sFile = Path.Combine(TestFolders.NewScratch(), "rec.wav");
            // The recorder is used directly without a Player, so StopRecord must have patched both
            // header sizes by the time it returns.
            USBRecorder.USBRecorder ur = new USBRecorder.USBRecorder();
            ur.InitDevice(ur.GetDevices()[0].USBAddress);
            ur.RecordFromRoom(sFile);
            System.Threading.Thread.Sleep(300);
            ur.StopRecord();
            byte[] aWav = File.ReadAllBytes(sFile);
            // The box is replugged before the assertions, so a failure still leaves a fresh box
            // for the next test.
            Replug(1, 0);
            Assert.Equal(aWav.Length - 8, BitConverter.ToInt32(aWav, 4));
            Assert.Equal(aWav.Length - 58, BitConverter.ToInt32(aWav, 54));
        }

        [Fact]
        public void BoxButtonsAndDeviceTabButtonsRecordStopNavigateAndShowTheLeds()
        {
            Player p = Start(1, 0);
            try
            {
                USBRecorder.USBRecorder ur = Box(p);
                // The press is checked by the recorder's state and the red phone LED. The Device
                // tab's stop button is then used to end the recording.
                Assert.True(Press("0x01", () => ur.Recording, 3000));
                Assert.Equal(Color.Red, TestApp.Field<Control>(p, "RecPhoneLED").BackColor);
                TestApp.Pump(300);
                TestApp.Click(p, "PlayStopDeviceBtn_Click");
                Assert.False(ur.Recording);
                Assert.NotEqual(Color.Red, TestApp.Field<Control>(p, "RecPhoneLED").BackColor);

                NextSecond();
                TestApp.Click(p, "RecRoomDeviceBtn_Click");
                Assert.True(ur.RecordingFromRoom && ur.Recording);
                Assert.Equal(Color.Red, TestApp.Field<Control>(p, "RecRoomLED").BackColor);
                TestApp.Pump(300);
                // This time the room recording is started from the Device tab and stopped by a box
                // button. That leaves the two recordings checked next.
                Assert.True(Press("0x02", () => !ur.Recording, 3000));
                string[] aWavs = Files("*.wav");
                Assert.Equal(2, aWavs.Length);

                // The loaded file is remembered so the next press can be seen to move away from it
                // and the one after to come back to it.
                string sLoaded = TestApp.Field<string>(p, "m_sLoadedFile");
                Assert.True(Press("0x10", () => TestApp.Field<string>(p, "m_sLoadedFile") != sLoaded, 3000));
                Assert.True(Press("0x08", () => TestApp.Field<string>(p, "m_sLoadedFile") == sLoaded, 3000));
                // The player's Playing property is read by reflection, so the same press can be
                // shown to start and then stop playback.
                Func<bool> fPlaying = () => (bool)TestApp.Field<object>(p, "wpWavPlayer").GetType().GetProperty("Playing").GetValue(TestApp.Field<object>(p, "wpWavPlayer"));
                Assert.True(Press("0x04", fPlaying, 3000));
                Assert.True(Press("0x04", () => !fPlaying(), 3000));

                TestApp.Field<NumericUpDown>(p, "SparkyGainTextBox").Value = 5;
                // Setting the gain field alone must send the matching line to the box.
                Assert.Contains("1 167 5", File.ReadAllLines(m_sControl));

                // With DisableBoxKeys set, neither a button word nor the Device tab's room button
                // starts a recording during the 500 ms pump.
                IniFile.WriteString(AppVars.USERS_FILE, "Admin", "DisableBoxKeys", "True");
                File.AppendAllText(m_sButtons, "0x01\n");
                TestApp.Click(p, "RecRoomDeviceBtn_Click");
                TestApp.Pump(500);
                Assert.False(ur.Recording);
            }
            finally
            {
                Close(p);
            }
        }

        [Fact]
        public void EnergyReportsStartAndStopARoomRecordingAfterTheDelays()
        {
            Player p = Start(1, 0, "AutoRoomRecording=True", "SensitivityRoom=100", "RoomVoiceActivationStart=2", "RoomVoiceActivationEnds=1");
            try
            {
                USBRecorder.USBRecorder ur = Box(p);
                string[] aSent = File.ReadAllLines(m_sControl);
                // Starting the Player sends the sensitivity setting, and the last line it sent
                // with that prefix carries the end delay of 1.
                Assert.Contains("1 186 100", aSent);
                Assert.Equal("1 181 1", aSent.Last(l => l.StartsWith("1 181 ")));

                DateTime dtStart = DateTime.Now;
                // With a 2 s start delay, one second of raised level must not start recording.
                // Holding on must start it, and only after at least 2 s.
                Assert.False(Hold("0x400", () => ur.Recording, 1000));
                Assert.True(Hold("0x400", () => ur.Recording, 5000));
                Assert.True(DateTime.Now - dtStart >= TimeSpan.FromSeconds(2));
                string sFile = Recording(p);

                // The end delay is 1 s, so 400 ms of low level must not stop the recording, while
                // a longer hold does.
                Assert.False(Hold("0x200", () => !ur.Recording, 400));
                Assert.True(Hold("0x200", () => !ur.Recording, 5000));
                Assert.Contains("{Xfrom Rm}", File.ReadAllText(Path.ChangeExtension(sFile, ".inf")));

                // A recording started by hand is not stopped by the line falling.
                NextSecond();
                TestApp.Click(p, "RecordBtn_Click");
                // A recording started by hand stays on through 1.5 s of low level, which is longer
                // than the 1 s end delay.
                Assert.False(Hold("0x200", () => !ur.Recording, 1500));
                TestApp.Click(p, "RecordStopBtn_Click");

                // With phone auto recording on too, a rise past both delays starts the room recording alone.
                IniFile.WriteString(AppVars.USERS_FILE, "Admin", "AutoPhoneRecording", "True");
                IniFile.WriteString(AppVars.USERS_FILE, "Admin", "PhoneVoiceActivationStart", "2");
                NextSecond();
                // The phone start delay is also 2 s, so both delays run out together, and the log
                // must not show a phone start before the room start.
                Assert.True(Hold("0x400", () => ur.Recording, 5000));
                TestApp.Pump(200);
                Assert.True(ur.RecordingFromRoom);
                string sLog = TestApp.Field<TextBox>(p, "LogTextBox").Text;
                Assert.DoesNotContain("Record phone started", sLog.Substring(0, sLog.IndexOf("Record room started")));
                Assert.True(Hold("0x200", () => !ur.Recording, 5000));
            }
            finally
            {
                Close(p);
            }
        }

        /// <summary>Boxes 2 and 3 (box 1 is the one earlier tests' players watch the marker of).</summary>
        [Fact]
        public void SecondCopyListsTheBoxTheFirstHoldsAsUsedAndAutoSelectTakesTheFirstFree()
        {
            // Three boxes are plugged in and box 1 is removed, leaving boxes 2 and 3. With
            // AutoSelectDevice on, the Player takes box 2.
            Player a = Start(3, 1, "General.AutoSelectDevice=True");
            Player b = null;
            string[] aStatus = null;
            Timer tChooser = new Timer { Interval = 100 };
            // Every 100 ms this waits for an enabled chooser list, records each row's status,
            // selects the second row and clicks OK. That drives the second Player's dialog without
            // a person.
            tChooser.Tick += (s, e) =>
            {
                ChooseRecorder f = Application.OpenForms.OfType<ChooseRecorder>().FirstOrDefault();
                ListView lv = f == null ? null : TestApp.Field<ListView>(f, "DevicesListView");
                if (lv == null || !lv.Enabled)
                    return;
                aStatus = lv.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text + " " + i.SubItems[2].Text).ToArray();
                lv.Items[1].Selected = true;
                TestApp.Call(f, "OkBtn_Click", null, EventArgs.Empty);
            };
            try
            {
                Assert.Equal(2, Box(a).USBAddress);
                Assert.Equal("USB 2", TestApp.Field<Label>(a, "USBValueLabel").Text);

                // Closing the chooser while it waits for another copy's check leaves that copy's
                // lock alone, and the closed chooser marks no box.
                string sLock = Path.GetTempPath() + "/BUSYCHECKING.USB";
                // The lock file is written as if another copy held it, and box 3's mark is
                // deleted. The chooser therefore waits, and any mark it made would show.
                File.WriteAllText(sLock, "other copy");
                File.Delete(Path.GetTempPath() + "/USB3.USB");
                ChooseRecorder fWaiting = new ChooseRecorder(Box(a).GetDevices());
                Timer tClose = new Timer { Interval = 500 };
                // The timer stops itself on its first tick, so it can be started again for the
                // second chooser.
                tClose.Tick += (s, e) => { tClose.Stop(); fWaiting.Close(); };
                tClose.Start();
                fWaiting.ShowDialog();
                TestApp.Pump(500);
                string sLockText = File.ReadAllText(sLock);
                File.Delete(sLock);
                // The lock's text is unchanged, so the closed chooser left the other copy's lock
                // alone.
                Assert.Equal("other copy", sLockText);
                Assert.False(File.Exists(Path.GetTempPath() + "/USB3.USB"));
                // Nor does one closed while it checks pick a box later.
                fWaiting = new ChooseRecorder(Box(a).GetDevices());
                // The lock is gone now, so this chooser gets to its check before it is closed. The
                // 3 s pump gives a late choice time to show up in the address.
                tClose.Start();
                fWaiting.ShowDialog();
                TestApp.Pump(3000);
                Assert.Equal(2, AppVars.USBRecorderAddress);
                // Its marks are gone (a took box 2's) before the next copy's check makes them anew.
                Assert.True(TestApp.Until(() => !File.Exists(Path.GetTempPath() + "/USB2.USB"), 5000));
                File.Delete(Path.GetTempPath() + "/USB3.USB");

                // AutoSelectDevice is turned off so the second Player shows the chooser, which the
                // timer answers with row 2, box 3.
                IniFile.WriteString(AppVars.CONFIG_FILE, "General", "AutoSelectDevice", "False");
                tChooser.Start();
                b = TestApp.StartPlayer();
                Assert.Equal(new[] { "2 Used", "3 Available" }, aStatus);
                Assert.Equal(3, Box(b).USBAddress);
                Assert.True(Box(b).DeviceInitialized);
            }
            finally
            {
                tChooser.Dispose();
                if (b != null)
                    b.Close();
                Close(a);
            }
        }

        [Fact]
        public void UnpluggingStopsTheRecordingAndPluggingInReinitialises()
        {
            // The Player starts with no box, so the recorder is not initialised until a box is
            // plugged in.
            Player p = Start(0, 0);
            try
            {
                USBRecorder.USBRecorder ur = Box(p);
                Assert.False(ur.DeviceInitialized);
                // Calling the disconnect handler directly puts the Player into its
                // waiting-for-a-box state, so the plug-in that follows is picked up.
                TestApp.Call(p, "urUSBRecorder_OnDeviceDisconnected");
                USBDeviceList.PlugIn();
                Assert.True(TestApp.Until(() => ur.DeviceInitialized, 3000));
                Assert.Equal("USB 1", TestApp.Field<Label>(p, "USBValueLabel").Text);

                TestApp.Click(p, "RecordBtn_Click");
                TestApp.Pump(300);
                string sFile = Recording(p);
                // Unplugging mid-recording must stop it, clear the device and show "<None>". The
                // .inf file must still be written for what was recorded.
                USBDeviceList.Unplug(1);
                Assert.True(TestApp.Until(() => !ur.Recording, 3000));
                Assert.False(ur.DeviceInitialized);
                Assert.Equal("<None>", TestApp.Field<Label>(p, "USBValueLabel").Text);
                Assert.True(File.Exists(Path.ChangeExtension(sFile, ".inf")));

                USBDeviceList.PlugIn();
                Assert.True(TestApp.Until(() => ur.DeviceInitialized, 3000));
            }
            finally
            {
                Close(p);
            }
        }
    }
}
