/*
 * Handles start-up, USB recorder device handling, transport buttons and shutdown for the main
 * player form. Player_Load runs once: it hooks the update-check callback, starts the check and
 * calls InitApplication, which syncs data files, logs in and applies appearance.
 * InitApplicationPartTwo then loads files, creates urUSBRecorder, picks and initializes a device,
 * hooks its events and enables controls from DeviceInitialized. The connect and disconnect
 * handlers rebuild or clear the same shared state: AppVars.USBRecorderAddress, fswWatcher,
 * DeviceButtonsPanel and USBValueLabel. Player_FormClosing returns the device to idle and saves
 * the window position, and log lines are queued through LogTextBox.BeginInvoke.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using Microsoft.Win32;
using WavPlayer.URxWebService;
using System.Management;

namespace WavPlayer {
    public partial class Player : Form {

        /// <summary>
        /// Reads and writes StatusBarLabel.Text directly, so a set from a non-UI thread is not
        /// marshalled.
        /// </summary>
        public string StatusBarText {
            get { return StatusBarLabel.Text; }
            set { StatusBarLabel.Text = value; }
        }

        /// <summary>
        /// Runs in three stages: an optional data-file sync with the profile server, the login
        /// section that sets AppVars.User, Role and LoggedIn, then appearance and the small-player
        /// choice for the resulting user.
        /// </summary>
        private void InitApplication() {
            LogTextBox.BeginInvoke(new UpdateLog(AddToLog), new object[] { "Initializing Application..." });

            FileNameLabel.Text = IniFile.GetString(AppVars.STRINGS_FILE, "General", "Initializing");
            FileNameLabel.Font = new Font(FileNameLabel.Font, FontStyle.Bold);
            
            #region Centralized Profile Check
            // Only the exact string "True" enables the sync; any other value, or a missing key,
            // skips the whole region.
            if (IniFile.GetString(AppVars.CONFIG_FILE, "General", "EnableCentralizedProfileUpdate") == "True") {
                LogTextBox.BeginInvoke(new UpdateLog(AddToLog), new object[] { "Checking data file versions against Centralized Profile Server..." });

                try {
                    URxWebService.Service wsProfileService = new URxWebService.Service();
                    wsProfileService.Url = IniFile.GetString(AppVars.CONFIG_FILE, "General", "ProfileUpdateSite") + "/USBRecorderWebService/Service.asmx";

                    string User = IniFile.GetString(AppVars.CONFIG_FILE, "General", "CPUserName");
                    // The password is kept encrypted in the config file and is decrypted with
                    // AppVars.EncryptionKey for each start.
                    string Password = new EncryptDecrypt(AppVars.EncryptionKey).Decrypt(IniFile.GetString(AppVars.CONFIG_FILE, "General", "CPPassword"));

                    // Result is read as newline-separated "name|version" lines; for example
                    // "a.ini|3\nb.ini|5\n" splits into three pieces, the last one blank.
                    string Result = wsProfileService.GetAllDataFilesVersions(User, Password);

                    //Parse Centralized Profile Versions
                    for (int i = 0; i < Result.Split('\n').Length; i++) {
                        // Skips blank pieces, such as the one after a trailing newline, which
                        // would otherwise fail the '|' split below.
                        if (Result.Split('\n')[i] == "")
                            continue;

                        // A file is fetched only when the version stored under FilesVersions
                        // differs from the server's; a line without '|' throws here and ends the
                        // loop through the catch below.
                        if (IniFile.GetString(AppVars.VARS_FILE, "FilesVersions", Result.Split('\n')[i].Split('|')[0]) != Result.Split('\n')[i].Split('|')[1]) {
                            string DataFolderPath = Path.GetFullPath(AppVars.DATA_FOLDER + @"\");
                            string DataFilePath = Path.GetFullPath(AppVars.DATA_FOLDER + @"\" + Result.Split('\n')[i].Split('|')[0]);

                            // Keeps downloads inside the data folder. With DATA_FOLDER
                            // "C:\App\Data", a name "..\x.ini" resolves to "C:\App\x.ini", which
                            // lacks the "C:\App\Data\" prefix and is skipped. A name that resolves
                            // to the folder itself matches on length and is skipped too.
                            if (!DataFilePath.StartsWith(DataFolderPath, StringComparison.OrdinalIgnoreCase) || DataFilePath.Length == DataFolderPath.Length) {
                                LogTextBox.BeginInvoke(new UpdateLog(AddToLog), new object[] { "Skipping file " + Result.Split('\n')[i].Split('|')[0] + " from Centralized Profile Server - not inside the data folder." });
                                continue;
                            }

                            LogTextBox.BeginInvoke(new UpdateLog(AddToLog), new object[] { "Updating file " + Result.Split('\n')[i].Split('|')[0] + " from Centralized Profile Server..." });
                            
                            // The new version is recorded only after the content is written. If
                            // GetDataContent or the write throws, the stored version still differs
                            // and the file is fetched again on the next start.
                            File.WriteAllText(DataFilePath, wsProfileService.GetDataContent(User, Password, Result.Split('\n')[i].Split('|')[0]));
                            IniFile.WriteString(AppVars.VARS_FILE, "FilesVersions", Result.Split('\n')[i].Split('|')[0], Result.Split('\n')[i].Split('|')[1]);
                        }
                    }
                }
                catch (Exception ex) {
                    // Any failure abandons the remaining lines, but files already written keep
                    // their newly recorded versions.
                    LogTextBox.BeginInvoke(new UpdateLog(AddToLog), new object[] { "Update from Centralized Profile failed - Reason: " + ex.Message });
                }
            }
            #endregion Centralized Profile Check

            #region Login
            // Automatic login happens only when neither LoginNeeded nor LoginNeededOnce is "True".
            // The stored user name is used if that user has a role in USERS_FILE; otherwise the
            // session falls back to Admin.
            if (IniFile.GetString(AppVars.CONFIG_FILE, "General", "LoginNeeded") != "True" && IniFile.GetString(AppVars.CONFIG_FILE, "General", "LoginNeededOnce") != "True") {
                if (IniFile.GetString(AppVars.USERS_FILE, IniFile.GetString(AppVars.VARS_FILE, "Login", "UserName"), "UserRole") == "") {
                    AppVars.User = "Admin";
                    AppVars.Role = "Admin";
                }
                else {
                    AppVars.User = IniFile.GetString(AppVars.VARS_FILE, "Login", "UserName", "Admin");
                    AppVars.Role = IniFile.GetString(AppVars.USERS_FILE, IniFile.GetString(AppVars.VARS_FILE, "Login", "UserName"), "UserRole", "Admin");
                }
                
                AppVars.LoggedIn = true;
                IniFile.WriteString(AppVars.USERS_FILE, AppVars.User, "LastLogin", DateTime.Now.ToString());
            }
            else {
                #region First Login (Opening from tray)
                if (IniFile.GetString(AppVars.CONFIG_FILE, "General", "OpenToTray") == "True") {
                    string User = IniFile.GetString(AppVars.VARS_FILE, "General", "UserBeforeLogin", "Admin");

                    if (IniFile.GetString(AppVars.USERS_FILE, User, "UserRole") == "") { // If this user doesn't exist anymore or it's <None>
                        User = "Admin";
                    }

                    AppVars.User = User;
                    AppVars.Role = IniFile.GetString(AppVars.USERS_FILE, User, "UserRole");
                    // Left false so that RestoreApplication asks for a login when the window is
                    // first opened from the tray.
                    AppVars.LoggedIn = false;
                    IniFile.WriteString(AppVars.USERS_FILE, AppVars.User, "LastLogin", DateTime.Now.ToString());
                }
                #endregion First Login (Opening from tray) 
                #region First Login (Not opening from tray)
                else {
                    Login CurForm = new Login();
                    // Cancelling the dialog exits, and the early return also leaves
                    // LoginNeededOnce unchanged, so the forced login is asked for again on the
                    // next start.
                    if (CurForm.ShowDialog() != DialogResult.OK) {
                        Application.Exit();
                        return;
                    }
                }
                #endregion First Login (Not opening from tray)
            }

            // Cleared after any successful path through the login region, so a one-time forced
            // login applies to a single start only.
            IniFile.WriteString(AppVars.CONFIG_FILE, "General", "LoginNeededOnce", "False");
            #endregion Login

            LoadAppearance();

            // Button handlers are called directly with null sender and args here and below, so
            // they must not depend on those parameters.
            if (IniFile.GetString(AppVars.USERS_FILE, AppVars.User, "StartWithSmallPlayer") == "True") {
                ZoomBtn_Click(null, null);  // Zoom Out
            }
        }

        /// <summary>
        /// The recorder object must exist before ChooseUSBRecorder and InitUSBRecorder use it. Its
        /// events are attached only after that first setup, and the start-up path enables the
        /// device controls itself from DeviceInitialized.
        /// </summary>
        private void InitApplicationPartTwo() {
            LogTextBox.BeginInvoke(new UpdateLog(AddToLog), new object[] { "Loading files..." });
            LoadFiles(false, false);                   
            LoadQueries();

            #region Init Tabs         
            try {
                
                // Falls back to the recording-data tab when the list tab has been removed from the
                // control; any error from the selection is ignored.
                if (TabControl.Contains(ListTabPage))
                    TabControl.SelectedTab = ListTabPage;
                else
                    TabControl.SelectedTab = RecDataTabPage;
            }
            catch (Exception Ex) {
                
            }
            #endregion Init Tabs

            #region Init Identifications
            try {
                string processorIdentifier = string.Empty;
                // Takes the processorID of the first win32_processor instance found through WMI; a
                // missing WMI class or a null property value ends in the catch and the box stays
                // unchanged.
                ManagementClass managementClass = new ManagementClass("win32_processor");
                ManagementObjectCollection managementObjectCollection = managementClass.GetInstances();

                foreach (ManagementObject managementObject in managementObjectCollection) {
                    if (processorIdentifier == "") {
                        processorIdentifier = managementObject.Properties["processorID"].Value.ToString();
                        break;
                    }
                }

                HostIDTextBox.Text = processorIdentifier;
            }

            catch(Exception Ex) {
                LogTextBox.BeginInvoke(new UpdateLog(AddToLog), new object[] { "Failed to get CPU information" });
            }
            #endregion Init Identifications

            DisableRecDataPage();

            #region Events Hooking      
            LockBtn.MouseUp += new MouseEventHandler(LockBtn_MouseUp);
            OpenFileBtn.MouseUp += new MouseEventHandler(OpenFileBtn_Click);
            #endregion Events Hooking

            #region USB Recorder Init
            LogTextBox.BeginInvoke(new UpdateLog(AddToLog), new object[] { "Initializing USB Recorder..." });

            // A fresh USBRecorder is created here, replacing any earlier reference held in
            // urUSBRecorder.
            urUSBRecorder = new USBRecorder.USBRecorder();   
            ChooseUSBRecorder();
            urUSBRecorder.SetState((int)USBRecorder.USBRecorder.DeviceStates.Idle);
            InitUSBRecorder();
    
            urUSBRecorder.OnBtnClick += new USBRecorder.USBRecorder.BtnClick(urUSBRecorder_OnBtnClick);
            urUSBRecorder.OnPlaybackStop += new USBRecorder.USBRecorder.PlaybackStopped(urUSBRecorder_OnPlaybackStop);
            urUSBRecorder.OnDeviceConnected += new USBRecorder.USBRecorder.DeviceConnected(urUSBRecorder_OnDeviceConnected);
            urUSBRecorder.OnDeviceDisconnected += new USBRecorder.USBRecorder.DeviceDisconnected(urUSBRecorder_OnDeviceDisconnected);
            urUSBRecorder.OnLEDSet += new USBRecorder.USBRecorder.LEDSet(urUSBRecorder_OnLEDSet);
            urUSBRecorder.OnStateChanged += new USBRecorder.USBRecorder.StateChanged(urUSBRecorder_OnStateChanged);

            // Paired with the Idle state written at the end, so the interface file reads Starting
            // for the whole initialization.
            UpdateInterfaceFile(ApplicationState.Starting);

            if (!urUSBRecorder.DeviceInitialized) {
                LogTextBox.BeginInvoke(new UpdateLog(AddToLog), new object[] { "USB Recorder was not initialized successfully! (not connected?)" }); 
            }
            else
                LogTextBox.BeginInvoke(new UpdateLog(AddToLog), new object[] { "USB Recorder was initialized successfully." });                        
            #endregion USB Recorder Init

            FileNameLabel.Text = IniFile.GetString(AppVars.STRINGS_FILE, "Player", "NoAudioFile");
            FileNameLabel.Font = new Font(FileNameLabel.Font, FontStyle.Bold);

            #region Init Data Panel       
            // Recording and device-playback controls follow DeviceInitialized, while volume, lock,
            // open-file and list buttons are enabled in every case.
            RecordBtn.Enabled = urUSBRecorder.DeviceInitialized;
            RecordRoomBtn.Enabled = urUSBRecorder.DeviceInitialized;
            
            PlayPhoneCheckbox.Enabled = urUSBRecorder.DeviceInitialized;
            PlayHeadsetCheckbox.Enabled = urUSBRecorder.DeviceInitialized;
            
            PlayPhoneBtn.Enabled = urUSBRecorder.DeviceInitialized;
            SmallPlayPhoneBtn.Enabled = urUSBRecorder.DeviceInitialized;
            PlayHeadsetBtn.Enabled = urUSBRecorder.DeviceInitialized;
            SmallPlayHeadsetBtn.Enabled = urUSBRecorder.DeviceInitialized;
            
            VolumeBtn.Enabled = true;
            LockBtn.Enabled = true;
            OpenFileBtn.Enabled = true;
            ShowListBtn.Enabled = true;
            
            MainDataLocationTextBox.Leave += new EventHandler(MainDataLocationTextBox_Leave);
            #endregion Init Data Panel

            // The stored volume defaults to "100"; a non-numeric value throws FormatException, and
            // a number outside the track bar's range throws ArgumentOutOfRangeException, neither
            // of which is caught here.
            VolumeTrackBar.Value = Convert.ToInt32(IniFile.GetString(AppVars.VARS_FILE, "General", "Volume", "100"));
            BringToFront();
            Activate();

            // Shrinks the playlist to fit the screen's working area with 20 pixels to spare. With
            // a working height of 1000, Top 700 and Height 400, the bottom at 1100 overflows and
            // the height becomes 280.
            if (Screen.FromControl(this).WorkingArea.Height < Playlist.Height + Playlist.Top){
                Playlist.Height = Screen.FromControl(this).WorkingArea.Height - Playlist.Top - 20;
            }

            // Restores the user's saved headset mode by running the headset button handler once.
            if (IniFile.GetString(AppVars.USERS_FILE, AppVars.User, "HeadsetMode") == "On") {
                PlayHeadsetBtn_Click(null, null);
            }

            SparkyGainTextBox.Value = Convert.ToInt32(IniFile.GetString(AppVars.USERS_FILE, AppVars.User, "SparkyPlusGain", "0"));
            this.folderBrowserDialog1.Description = IniFile.GetString(AppVars.STRINGS_FILE, "General", "PleaseSelectFolder");

            // Report start-up
            EnterpriseReport(RecorderStatus.IDLE, RecorderAction.INITIALIZED);

            LogTextBox.BeginInvoke(new UpdateLog(AddToLog), new object[] { "Application ready." });

            // A missing NewInstallation key counts as "True", so the email is sent in that case as
            // well.
            if (IniFile.GetString(AppVars.VARS_FILE, "General", "NewInstallation", "True") == "True") {
                SendNewInstallationEmail();
            }

            UpdateInterfaceFile(ApplicationState.Idle);
        }

        void urUSBRecorder_OnStateChanged(int StateCode) {
        }

        /// <summary>
        /// Results are shown to the user only while the please-wait form is open; otherwise the
        /// outcome is dropped without a log line or message.
        /// </summary>
        void AutoUpdate_OnCheckFinished(AutoUpdate.UpdateStatus Result) {
            if (!fPleaseWaitForm.Visible) // Auto check on startup
                return;

            fPleaseWaitForm.Close();
            // Lets the closed wait form finish repainting away before any message box or update
            // dialog appears.
            Application.DoEvents();

            switch (Result) {
                case AutoUpdate.UpdateStatus.ERROR:
                    MessageBox.Show(IniFile.GetString(AppVars.STRINGS_FILE, "AutoUpdate", "AutoUpdateFailed"), this.Text);
                    LogTextBox.BeginInvoke(new UpdateLog(AddToLog), new object[] { "An error has occured while trying to perform an application update!" });
                    break;
                case AutoUpdate.UpdateStatus.AVAILABLE:
                    LogTextBox.BeginInvoke(new UpdateLog(AddToLog), new object[] { "Update available." });
                    // UpdateProcess gets false for an optional update the user accepts and true
                    // for a mandatory one, which starts without asking.
                    if (MessageBox.Show(IniFile.GetString(AppVars.STRINGS_FILE, "AutoUpdate", "UpdateAvailable"), IniFile.GetString(AppVars.STRINGS_FILE, "AutoUpdate", "UpdateConfirmationTitle"), MessageBoxButtons.YesNo) == DialogResult.Yes) {
                        LogTextBox.BeginInvoke(new UpdateLog(AddToLog), new object[] { "User accepted update. Starting download..." });
                        (new UpdateProcess(AutoUpdate.FilesToUpdate, AppVars.STARTUP_PATH + @"\UpdatedFiles", false)).ShowDialog();
                    }
                    else{
                        LogTextBox.BeginInvoke(new UpdateLog(AddToLog), new object[] { "User declined update." });
                    }
                    break;
                case AutoUpdate.UpdateStatus.MANDATORY:
                    LogTextBox.BeginInvoke(new UpdateLog(AddToLog), new object[] { "Mandatory update available. Starting download..." });
                    (new UpdateProcess(AutoUpdate.FilesToUpdate, AppVars.STARTUP_PATH + @"\UpdatedFiles", true)).ShowDialog();
                    break;
                case AutoUpdate.UpdateStatus.NOT_NEEDED:
                    LogTextBox.BeginInvoke(new UpdateLog(AddToLog), new object[] { "No update found." });
                    break;
                // Differs from NOT_NEEDED only by also showing an up-to-date message box.
                case AutoUpdate.UpdateStatus.NOT_NEEDED_FORCED:
                    LogTextBox.BeginInvoke(new UpdateLog(AddToLog), new object[] { "No update found." });
                    MessageBox.Show(IniFile.GetString(AppVars.STRINGS_FILE, "AutoUpdate", "VersionUpToDate"), this.Text);
                    break;
            }
        }

        /// <summary>
        /// Any status whose integer value is above zero paints the LED red; zero or below paints it
        /// dark gray. LEDs not listed in the switch are ignored.
        /// </summary>
        void urUSBRecorder_OnLEDSet(USBRecorder.USBRecorder.LEDs LED, USBRecorder.USBRecorder.LEDStatus Status) {
            switch (LED) {
                case USBRecorder.USBRecorder.LEDs.Nav:
                    NavLED.BackColor = (int)Status > 0 ? Color.Red : Color.FromArgb(64, 64, 64);
                    break;
                case USBRecorder.USBRecorder.LEDs.PlayStop:
                    PlayStopLED.BackColor = (int)Status > 0 ? Color.Red : Color.FromArgb(64, 64, 64);
                    break;
                case USBRecorder.USBRecorder.LEDs.RecPhone:
                    RecPhoneLED.BackColor = (int)Status > 0 ? Color.Red : Color.FromArgb(64, 64, 64);
                    break;
                case USBRecorder.USBRecorder.LEDs.RecRoom:
                    RecRoomLED.BackColor = (int)Status > 0 ? Color.Red : Color.FromArgb(64, 64, 64);
                    break;
            }
        }

        /// <summary>
        /// Keeps trying to delete the newly created file every 500 ms until it no longer exists,
        /// swallowing errors such as a locked file. The calling thread is blocked for as long as
        /// the file remains.
        /// </summary>
        void fswWatcher_Created(object sender, System.IO.FileSystemEventArgs e) {
            while (File.Exists(e.FullPath)) {
                try {
                    File.Delete(e.FullPath);
                }
                catch (Exception) { }

                Thread.Sleep(500);
            }
        }

        /// <summary>
        /// With one device it is chosen and initialized at once. With several, the ChooseRecorder
        /// dialog is expected to set AppVars.USBRecorderAddress, and a device is initialized only
        /// if the address is above -1. With none, the address is left as it was and no watcher is
        /// made.
        /// </summary>
        private void ChooseUSBRecorder() {
            #region Choose USB Recorder
            USBRecorder.USBRecorderDevice[] devices = urUSBRecorder.GetDevices();
            if (devices.Length > 0) {
                if (devices.Length == 1) {
                    AppVars.USBRecorderAddress = devices[0].USBAddress;
                    urUSBRecorder.InitDevice(AppVars.USBRecorderAddress);
                }
                else {                    
                    new ChooseRecorder(devices).ShowDialog();
                    if (AppVars.USBRecorderAddress > -1) {
                        urUSBRecorder.InitDevice(AppVars.USBRecorderAddress);
                    }

                }
                // Removes any leftover file before watching, because the watcher reports only
                // files created after it starts.
                if (File.Exists(Path.GetTempPath() + @"\USB" + AppVars.USBRecorderAddress + ".USB")) {
                    File.Delete(Path.GetTempPath() + @"\USB" + AppVars.USBRecorderAddress + ".USB");
                }
                

                // Watches the temp folder for "USB<address>.USB"; for example, address 2 gives
                // "USB2.USB". A new watcher is created on each call, and the disconnect handler
                // disposes it.
                fswWatcher = new FileSystemWatcher(Path.GetTempPath(), "USB" + AppVars.USBRecorderAddress + ".USB");
                fswWatcher.Created += new FileSystemEventHandler(fswWatcher_Created);
                fswWatcher.EnableRaisingEvents = true;
            }

            // The label and panel reflect the current AppVars.USBRecorderAddress, where -1 means
            // no device is chosen.
            USBValueLabel.Text = AppVars.USBRecorderAddress > -1 ? "USB " + AppVars.USBRecorderAddress : "<None>";
            DeviceButtonsPanel.Enabled = AppVars.USBRecorderAddress > -1;
            #endregion Choose USB Recorder
        }

        /// <summary>
        /// Registers are reset first so that only the current user's auto-recording settings stay
        /// active.
        /// </summary>
        private void InitUSBRecorder() {
            urUSBRecorder.ResetRegisters();
        
            if (IniFile.GetString(AppVars.USERS_FILE, AppVars.User, "AutoRoomRecording") == "True") {
                // Sensitivity defaults to 127; Convert.ToByte throws for values above 255 or
                // non-numeric text.
                urUSBRecorder.SetEnergySensitivity(Convert.ToByte(IniFile.GetString(AppVars.USERS_FILE, AppVars.User, "SensitivityRoom", "127")));                
                urUSBRecorder.SwitchAutoRecording(true, true);
            }            
                      
            // One sensitivity setter is shared by both channels, so when room and phone
            // auto-recording are both on, the phone value is the last one sent to the device.
            if (IniFile.GetString(AppVars.USERS_FILE, AppVars.User, "AutoPhoneRecording") == "True") {
                urUSBRecorder.SetEnergySensitivity(Convert.ToByte(IniFile.GetString(AppVars.USERS_FILE, AppVars.User, "SensitivityPhone", "127")));
                urUSBRecorder.SwitchAutoRecording(false, true);
            }
        }

        /// <summary>
        /// Recording is stopped, the log tab is shown, and the watcher created by ChooseUSBRecorder
        /// (none when no box was found) is disposed. Headset playback is switched off because the device that carried it is
        /// gone.
        /// </summary>
        private void urUSBRecorder_OnDeviceDisconnected() {
            LogTextBox.BeginInvoke(new UpdateLog(AddToLog), new object []{ "Device Disconnected" });
            // Recording is stopped through the button handler before the button states are
            // refreshed.
            if (urUSBRecorder.Recording)
                RecordStopBtn_Click(null, null);
            UpdateButtonsState();
            TabControl.SelectedTab = DeviceControlTabPage;
            DeviceControlTabControl.SelectedTab = LogTabPage;
           
            if (fswWatcher != null)
                fswWatcher.Dispose();
            DeviceButtonsPanel.Enabled = false;
            USBValueLabel.Text = "<None>";

            if (PlayHeadsetCheckbox.Checked) {
                ToggleHeadsetStatus(false);
            }
        }

        /// <summary>
        /// Re-runs device selection and register setup, which reapplies the current user's
        /// auto-recording settings.
        /// </summary>
        private void urUSBRecorder_OnDeviceConnected() {
            ChooseUSBRecorder();
            InitUSBRecorder();
            UpdateButtonsState();                       

            if (urUSBRecorder.DeviceInitialized)
                LogTextBox.BeginInvoke(new UpdateLog(AddToLog), new object[] { "Device Connected: USB Recorder was initialized successfully." }); 
            else
                LogTextBox.BeginInvoke(new UpdateLog(AddToLog), new object[] { "Device Connected" });
            
            DeviceButtonsPanel.Enabled = AppVars.USBRecorderAddress > -1;
            USBValueLabel.Text = AppVars.USBRecorderAddress > -1 ? "USB " + AppVars.USBRecorderAddress : "<None>";

            if (urUSBRecorder != null) {
                // The headset button handler runs only when the checkbox and the saved HeadsetMode
                // disagree. For example, after the disconnect handler clears headset playback, a
                // user with mode "On" has it restored here.
                if ((IniFile.GetString(AppVars.USERS_FILE, AppVars.User, "HeadsetMode") == "On" && !PlayHeadsetCheckbox.Checked) ||
                    (IniFile.GetString(AppVars.USERS_FILE, AppVars.User, "HeadsetMode") != "On" && PlayHeadsetCheckbox.Checked)) {
                    PlayHeadsetBtn_Click(null, null);
                }
            }
        }

        /// <summary>
        /// Acts only when playback goes to the phone or headset; StopPlay is queued to the form's
        /// thread with BeginInvoke.
        /// </summary>
        private void urUSBRecorder_OnPlaybackStop() {
            if (!PlayPhoneCheckbox.Checked && !PlayHeadsetCheckbox.Checked)
                return;

            if (wpWavPlayer != null && wpWavPlayer.Position != 0)
                this.BeginInvoke(new StopPlayDelegate(StopPlay));
        }       

        /// <summary>
        /// Mono raises Load again each time the window is made anew (ShowInTaskbar changes),
        /// which would start the program and its login over.
        /// </summary>
        bool m_bLoaded = false;

        private void Player_Load(object sender, EventArgs e) {
            if (m_bLoaded)
                return;
            m_bLoaded = true;
            // The callback is attached before the check starts, so a check that finishes quickly
            // is still handled.
            AutoUpdate.OnCheckFinished += new AutoUpdate.CheckFinished(AutoUpdate_OnCheckFinished);
            CheckForUpdates(false);

            InitApplication();  
            
            // The roles page is removed on every load, so it is never shown from this form.
            AdminTabs.TabPages.Remove(RolesTabPage);
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e) {
            // Runs the device shutdown and position saving before exit; the closing handler does
            // not read its arguments, so nulls are accepted.
            Player_FormClosing(null, null);
            Application.Exit();
        }       

        private void RestoreApplication() {
            
            #region CheckUserLogin
            // Only a session started in the tray without a login reaches this dialog. Cancelling
            // it returns with the window still hidden.
            if (!AppVars.LoggedIn) {
                string BeforeUserLogin = AppVars.User;

                Login CurForm = new Login(true);

                if (CurForm.ShowDialog() != DialogResult.OK) {
                    return;
                }

                // RecordStopBtn_Click runs with AppVars.User temporarily set back to the user from
                // before the login, so anything it keys on AppVars.User applies to that user. The
                // new user is restored right after.
                string AfterUserLogin = AppVars.User;
                AppVars.User = BeforeUserLogin;
                RecordStopBtn_Click(null, null);
                AppVars.User = AfterUserLogin;

                // Stop play/unload file
                if (wpWavPlayer != null) {
                    StopPlay();
                    LoadFile(null);
                    UpdateButtonsState();
                }

                // The grid, privileges and settings are reloaded for the user who has just logged
                // in.
                LoadUsersToGrid();
                ApplyUserPrivileges();
                ApplyUserSettings();
            }
            #endregion CheckUserLogin

            ShowInTaskbar = true;
            WindowState = FormWindowState.Normal;
            BringToFront();
            Activate();
            this.Refresh();
        }

        private void openToolStripMenuItem_Click(object sender, EventArgs e) {
            RestoreApplication();
        }

        private void TrayIcon_MouseDoubleClick(object sender, MouseEventArgs e) {
            if (TrayIcon.ContextMenuStrip == null) {
                // Ignore graceful exit
                return;
            }
            else
                RestoreApplication();
        }

        private void MaximizeBtn_Click(object sender, EventArgs e) {
            #region Up/Down for big player

            // Grows the form so its height reaches at least the playlist's bottom. For example,
            // with Playlist.Top 300 and Height 400, a form 600 high becomes 700.
            if (this.Height < Playlist.Top + Playlist.Height)
                this.Height = Playlist.Top + Playlist.Height;
            TabControlPanel.ScrollControlIntoView(TabControl);

            ShowListBtn.Enabled = TabControl.SelectedTab != ListTabPage;
            #endregion
        }

        /// <summary>
        /// Seeks and plays only when the position lies within the loaded file. With a duration of
        /// 120, a request for 150 is ignored.
        /// </summary>
        private void Playlist_PositionSelected(int PositionSeconds) {
            if (wpWavPlayer == null)
                return;
            if (wpWavPlayer.Duration >= PositionSeconds) {
                wpWavPlayer.Position = PositionSeconds;
                Play();
            }
        }

        /// <summary>
        /// Outside record simulation the bookmark uses the player position. During simulation it is
        /// derived from the recording length, so a length of 80058 gives (80058 - 58) / 8000 = 10.
        /// </summary>
        private void BookmarkBtn_Click(object sender, EventArgs e) {
            if (wpWavPlayer == null && !RecordSimulation.Enabled)
                return;

            if (!RecordSimulation.Enabled)
                AddBookmark(Convert.ToInt32(wpWavPlayer.Position));
            else
                AddBookmark(Convert.ToInt32((urUSBRecorder.RecordingLength - 58) / 8000));
        }

        private void PauseBtn_Click(object sender, EventArgs e) {
            
            if (wpWavPlayer == null)
                return;

            // The local player is paused only while it is playing and not at its end; otherwise
            // pausing falls through to device playback, if the device is playing.
            if (wpWavPlayer.Playing && wpWavPlayer.Position < wpWavPlayer.Duration) {
                PlayBtn.BringToFront();
                SmallPlayBtn.BringToFront();
                wpWavPlayer.Pause();
                LogTextBox.BeginInvoke(new UpdateLog(AddToLog), new object[] { "Playback paused" });
                EnterpriseReport(RecorderStatus.PLAYING_PAUSED, RecorderAction.PLAY_PAUSE);
            }
            else {
                if (urUSBRecorder.Playing) {                  
                    PlayBtn.BringToFront();
                    SmallPlayBtn.BringToFront();
                    urUSBRecorder.PausePlayback();
                    LogTextBox.BeginInvoke(new UpdateLog(AddToLog), new object[] { "Playback paused" });
                    EnterpriseReport(RecorderStatus.PLAYING_PAUSED, RecorderAction.PLAY_PAUSE);
                }
            }
        }

        private void FFBtn_Click(object sender, EventArgs e) {
            if (wpWavPlayer == null) 
                return;

            // The skip interval comes from the user's FFInterval, default 10, and is clamped to
            // the duration. Position 115 with duration 120 gives 120. The device position is
            // clamped against the same file duration.
            wpWavPlayer.Position = Math.Min(wpWavPlayer.Position + Convert.ToInt32(IniFile.GetString(AppVars.USERS_FILE, AppVars.User, "FFInterval", "10")), wpWavPlayer.Duration);
            urUSBRecorder.PlaybackPosition = Math.Min(urUSBRecorder.PlaybackPosition + Convert.ToInt32(IniFile.GetString(AppVars.USERS_FILE, AppVars.User, "FFInterval", "10")), wpWavPlayer.Duration);
        }

        private void RWBtn_Click(object sender, EventArgs e) {
            if (wpWavPlayer == null) 
                return;

            // Clamped at zero, so position 4 with the default interval of 10 becomes 0; a
            // non-numeric interval throws FormatException.
            wpWavPlayer.Position = Math.Max(wpWavPlayer.Position - Convert.ToInt32(IniFile.GetString(AppVars.USERS_FILE, AppVars.User, "RWInterval", "10")), 0);
            urUSBRecorder.PlaybackPosition = Math.Max(urUSBRecorder.PlaybackPosition - Convert.ToInt32(IniFile.GetString(AppVars.USERS_FILE, AppVars.User, "RWInterval", "10")), 0);
        }

        private void Player_FormClosing(object sender, FormClosingEventArgs e) {
            if (urUSBRecorder != null) {
                // Stop errors are swallowed so that the LED, state and register resets below still
                // run.
                if (urUSBRecorder.Recording) {
                    try { urUSBRecorder.StopRecord(); }
                    catch (Exception eProblem) { }
                }

                if (urUSBRecorder.Playing) {
                    try { urUSBRecorder.StopPlay(); }
                    catch (Exception eProblem) { }
                }

                // Ends with the RecRoom, RecPhone and PlayStop LEDs off and the Nav LED on, then
                // returns the device to idle, resets its registers and releases it.
                urUSBRecorder.SetLED(USBRecorder.USBRecorder.LEDs.RecRoom, USBRecorder.USBRecorder.LEDStatus.Off);
                urUSBRecorder.SetLED(USBRecorder.USBRecorder.LEDs.RecPhone, USBRecorder.USBRecorder.LEDStatus.Off);
                urUSBRecorder.SetLED(USBRecorder.USBRecorder.LEDs.PlayStop, USBRecorder.USBRecorder.LEDStatus.Off);
                urUSBRecorder.SetLED(USBRecorder.USBRecorder.LEDs.Nav, USBRecorder.USBRecorder.LEDStatus.On);

                urUSBRecorder.SetState((int)USBRecorder.USBRecorder.DeviceStates.Idle);
                urUSBRecorder.ResetRegisters();
                urUSBRecorder.DisposeDevices();
            }

            // The position is saved only when the window is not minimized, since a minimized
            // window's Top and Left do not describe where it is restored.
            if (WindowState != FormWindowState.Minimized) {
                IniFile.WriteString(AppVars.VARS_FILE, "General", "LastTopPosition", Top.ToString());
                IniFile.WriteString(AppVars.VARS_FILE, "General", "LastLeftPosition", Left.ToString());
            }

            LogTextBox.BeginInvoke(new UpdateLog(AddToLog), new object[] { "Closing application." });

            // The report is sent by calling the thread routine directly on this thread with its
            // argument array.
            EnterpriseReport_Thread(new object[] { RecorderStatus.CLOSED, RecorderAction.CLOSING });

            UpdateInterfaceFile(ApplicationState.Closed);
        }
    }
}
