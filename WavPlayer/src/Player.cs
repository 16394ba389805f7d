/*
 * Receives events from a USB recorder device and turns them into the form's player and recorder
 * actions, inside a main window that holds a large set of playback, recording, query and settings
 * controls. The device's front-panel keys are routed to the form's own click handlers, such as
 * record, stop, play and list navigation. The device's energy-on and energy-off signals drive
 * voice-activated recording. Recording starts or stops once the energy state has lasted for a
 * per-user delay, and these delays are read from AppVars.USERS_FILE on every event. The energy
 * flags, their start times and m_bIsAutoRecording carry the state between calls, and
 * AutoRecordingTimer is switched on while a start or stop is still waiting for its delay. The form
 * also asks Windows for composited painting to reduce flicker.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;
using WavPlayerHelpers;

namespace WavPlayer
{
    public partial class Player : Form
    {
        #region Properties
        /// <summary>
        /// Windows reads CreateParams when the form's window handle is created, so the extra style
        /// is in place from the first paint. Changing what this returns later has an effect only if
        /// the handle is recreated.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                 // Starting from base.CreateParams keeps the usual form styles, and the OR sets
                 // one extended-style bit while leaving every other bit unchanged. With
                 // WS_EX_COMPOSITED, Windows paints the form and all its child controls bottom to
                 // top with double buffering, which reduces flicker among the many picture boxes
                 // and panels.
                 CreateParams cp = base.CreateParams;
                 cp.ExStyle |= 0x02000000;    // Turn on WS_EX_COMPOSITED
                 return cp;
            }
        }
        #endregion

        #region Controls
        private IContainer components = null;
        private OpenFileDialog openFileDialog1;
        private Timer TrackPositionTimer;
        private Label PositionText;
        private Label FileNameLabel;
        private Label PlayerTitle;
        private PictureBox PlayBtn;
        private PictureBox RecordBtn;
        private PictureBox StopBtn;
        private PictureBox StartBtn;
        private PictureBox EndBtn;
        private PictureBox VolumeBtn;
        private PictureBox BookmarkBtn;
        private PictureBox ExitBtn;
        private PictureBox MaximizeBtn;
        private PictureBox MinimizeBtn;
        private PictureBox ZoomBtn;
        private CheckBox RecRoomCheckbox;
        private NotifyIcon TrayIcon;
        private ContextMenuStrip TrayIconContextMenu;
        private ToolStripMenuItem openToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem exitToolStripMenuItem;
        private FlowLayoutPanel TopButtonsFlowLayoutPanel;
        private Label VersionLabel;
        private PictureBox PauseBtn;
        private PictureBox FFBtn;
        private PictureBox RWBtn;
        private Label DurationText;
        private Timer TasksTimer;
        private PictureBox RecordRoomBtn;
        private Panel Playlist;
        private FolderBrowserDialog folderBrowserDialog1;
        private ContextMenuStrip FilesGridContextMenu;
        private ToolStripMenuItem emailToolStripMenuItem;
        private ToolStripMenuItem removeToolStripMenuItem;
        private ToolStripMenuItem backupAndRemoveToolStripMenuItem;
        private ToolStripMenuItem fTPToolStripMenuItem;
        private PictureBox LockBtn;
        private PictureBox ShowListBtn;
        private PictureBox OpenFileBtn;
        private PictureBox RecordPauseBtn;
        private PictureBox RecordStopBtn;
        private Timer RecordSimulation;
        private TabControl TabControl;
        private TabPage QueryTabPage;
        private TabPage ListTabPage;
        private Label FolderLabel;
        private Button ChooseBtn;
        private TextBox FolderTextBox;
        private TabPage RecDataTabPage;
        private Label BookmarkCommentLabel;
        private TextBox BookmarkCommentTextBox;
        private TextBox SourceTextBox;
        private TextBox SubjectTextBox;
        private TextBox FileNameTextBox;
        private Label BookmarksLabel;
        private DataGridView BookmarksGrid;
        private Label SourceLabel;
        private Label SubjectLabel;
        private Label OriginalFileNameValue;
        private Label OriginalFileNameLabel;
        private Label NewFileNameLabel;
        private TabPage DeviceControlTabPage;
        private TabPage AdminTabPage;
        private TabControl AdminTabs;
        private TabPage GeneralTabPage;
        private CheckBox LoginNeededCheckbox;
        private TabPage UsersTabPage;
        private Label FFIntervalLabel;
        private Label FTPUserNameLabel;
        private Label EmailAddressLabel;
        private Label FTPServerLabel;
        private Label SMTPServerLabel;
        private Label RWIntervalLabel;
        private Label EmailPasswordLabel;
        private TextBox FTPUserNameTextBox;
        private Label UserPasswordLabel;
        private TextBox FTPServerTextBox;
        private TextBox EmailAddressTextBox;
        private TextBox SMTPServerTextBox;
        private TextBox FFIntervalTextBox;
        private TextBox FTPPathTextBox;
        private TextBox FTPPasswordTextBox;
        private TextBox RWIntervalTextBox;
        private TextBox EmailPasswordTextBox;
        private TextBox PasswordTextBox;
        private DataGridViewEx UsersGrid;
        private TabPage RolesTabPage;
        private Panel RoleSpecificSettings;
        private CheckBox HideRecordingsCheckbox;
        private CheckBox AdminMenuCheckbox;
        private DataGridView RolesGrid;
        private DataGridViewTextBoxColumn Role;
        private TabPage AutoUpdateTabPage;
        private Button CheckForUpdatesNowBtn;
        private CheckBox AutoUpdateCheckbox;
        private NumericUpDown CheckForUpdatesEveryXDaysTextbox;
        private Label CheckForUpdatesEveryXDaysLabel;
        private PictureBox SendByEmailBtn;
        private Label ListedItemsLabel;
        private Label ListedItemsValue;
        private PictureBox FTPBtn;
        private PictureBox BackupAndRemoveBtn;
        private PictureBox RemoveBtn;
        private PictureBox CompressBtn;
        private ToolTip toolTip1;
        private PictureBox ClearBookmarksBtn;
        private PictureBox BookmarkDeleteBtn;
        private DataGridViewTextBoxColumn BookmarkTime;
        private DataGridViewTextBoxColumn BookmarkTitle;
        private DataGridViewTextBoxColumn BookmarkComment;
        private Panel QueryPanel;
        private DataGridViewEx QueriesGridView;
        private DateTimePicker DatePicker2;
        private DateTimePicker DatePicker1;
        private Label BetweenDatesAndLabel;
        private Label QueryHeader;
        private CheckBox BetweenDatesCheckbox;
        private CheckBox BetweenHoursCheckbox;
        private DateTimePicker TimePicker2;
        private DateTimePicker TimePicker1;
        private Label BetweenHoursAndLabel;
        private DateTimePicker LengthPicker2;
        private DateTimePicker LengthPicker1;
        private Label BetweenLengthsAndLabel;
        private CheckBox BetweenLengthCheckbox;
        private CheckBox FileNameContainsCheckbox;
        private ComboBox TypeComboBox;
        private TextBox SubjectContainsTextBox;
        private TextBox FileNameContainsTextBox;
        private CheckBox SourceContainsCheckbox;
        private CheckBox SubjectContainsCheckbox;
        private Button ExecuteQueryBtn;
        private TextBox SaveQueryTextBox;
        private Label SaveQueryLabel;
        private CheckBox TypeCheckbox;
        private TextBox SourceContainsTextBox;
        private DataGridViewTextBoxColumn QueryName;
        private DataGridViewTextBoxColumn QueryComment;
        private PictureBox ApplyChangesBtn;
        private Button StopQueryBtn;
        private Label GlobalFTPUserNameLabel;
        private Label GlobalFTPServerLabel;
        private TextBox GlobalFTPUserNameTextBox;
        private TextBox GlobalFTPServerTextBox;
        private TextBox GlobalFTPPathTextBox;
        private TextBox GlobalFTPPasswordTextBox;
        private CheckBox CustomFTPSettingsCheckbox;
        private Button AdminChooseFolderBtn;
        private Label MainDataLocationLabel;
        private TextBox MainDataLocationTextBox;
        private PictureBox Separator1;
        private Label GeneralServerLabel;
        private TextBox GeneralServerTextBox;
        private PictureBox Separator2;
        private Label HostIDLabel;
        private TextBox HostIDTextBox;
        private CheckBox EnableForeignIntegrationCheckbox;
        private CheckBox EnableFTPOperationCheckbox;
        private PictureBox Separator5;
        private Label PhoneVoiceActivationStartEndLabel;
        private TextBox PhoneVoiceActivationStartTextBox;
        private CheckBox AutoPhoneRecordingCheckbox;
        private CheckBox AutoRoomRecordingCheckbox;
        private PictureBox Separator4;
        private Label MinRecLengthLabel;
        private Label SensitivityPhoneLabel;
        private TextBox SensitivityPhoneTextBox;
        private TextBox PhoneVoiceActivationEndsTextBox;
        private CheckBox UseOutlookToSendMailCheckbox;
        private CheckBox CompressRecordingsCheckbox;
        private CheckBox StartWithSmallPlayerCheckbox;
        private CheckBox DisableBoxKeysCheckbox;
        private CheckBox ViewListLIFOCheckbox;
        private PictureBox Separator3;
        private CheckBox QueryTodayCheckbox;
        private TextBox BookmarkContainsTextBox;
        private CheckBox BookmarkContainsCheckbox;
        private ToolStripMenuItem compressToolStripMenuItem;
        private Button UserPathChooseBtn;
        private Label UserPathLabel;
        private TextBox UserPathTextBox;
        private Button RecoverBtn;
        private Timer AnimationTimer;
        private PictureBox Separator7;
        private PictureBox Separator8;
        private Label SensitivityRoomLabel;
        private Label RoomVoiceActivationStartEndLabel;
        private TextBox SensitivityRoomTextBox;
        private TextBox RoomVoiceActivationEndsTextBox;
        private TextBox RoomVoiceActivationStartTextBox;
        private TextBox MinRoomRecLengthTextBox;
        private TextBox MinPhoneRecLengthTextBox;
        private CheckBox PlayPhoneCheckbox;
        private DataGridViewEx PlaylistGrid;
        private DataGridViewTextBoxColumn UserId;
        private DataGridViewTextBoxColumn UserFullName;
        private DataGridViewComboBoxColumn UserRole;
        private DataGridViewTextBoxColumn UserRecordingPrefix;
        private DataGridViewTextBoxColumn UserLastLogin;
        private PictureBox PlayPhoneBtn;
        private CheckBox PlayHeadsetCheckbox;
        private PictureBox PlayHeadsetBtn;
        private Button DesignModeBtn;
        private ToolStripMenuItem loadToolStripMenuItem;
        private ToolStripMenuItem emailUsingOutlookToolStripMenuItem;
        private Label StatusBarLabel;
        private Button BackupFolderChooseBtn;
        private Label BackupToLabel;
        private TextBox BackupFolderTextBox;
        private ToolStripMenuItem backupToolStripMenuItem;
        private CheckBox AutoUploadToFTPCheckbox;
        private TextBox LogTextBox;
        private Panel SmallPlayerPanel;
        private PictureBox SmallPlayBtn;
        private PictureBox SmallStopBtn;
        private PictureBox SmallRecordRoomBtn;
        private PictureBox SmallRecordBtn;
        private PictureBox SmallRecordPauseBtn;
        private PictureBox SmallRecordStopBtn;
        private PictureBox SmallPauseBtn;
        private Label SmallPositionText;
        private Label SmallDurationText;
        private PictureBox SmallBookmarkBtn;
        private Label SmallFileNameLabel;
        private PictureBox SmallExitBtn;
        private PictureBox SmallMinimizeBtn;
        private PictureBox SmallZoomBtn;
        private CheckBox LogToFileCheckbox;
        private PictureBox ListPrevBtn;
        private PictureBox ListNextBtn;
        private PictureBox SmallPlayHeadsetBtn;
        private PictureBox SmallPlayPhoneBtn;
        private PictureBox AutoPlayBtn;
        private CheckBox AutoPlayCheckbox;
        private PictureBox Separator9;
        private PictureBox Separator10;
        private RadioButton BackupToFTPRadioBtn;
        private RadioButton BackupToFolderRadioBtn;
        private CheckBox AutoBackupCheckbox;
        private ToolStripMenuItem locateOnDiskToolStripMenuItem;
        private PictureBox TrimBtn;
        private ContextMenuStrip TrimContextMenu;
        private ToolStripMenuItem trimStartToolStripMenuItem;
        private ToolStripMenuItem trimEndToolStripMenuItem;
        private Label ToolTipLabel;
        private Label CompressedLabel;
        private ToolStripMenuItem decompressToolStripMenuItem;
        private PictureBox BackupBtn;
        private EConTech.Windows.MACUI.MACTrackBar VolumeTrackBar;
        private EConTech.Windows.MACUI.MACTrackBar PositionTrackBar;
        private PictureBox SaveQueryBtn;
        private PictureBox ClearQueryBtn;
        private PictureBox DeleteQueryBtn;
        private Panel TabControlPanel;
        private TabPage CentralizedProfileTabPage;
        private Label CPServerURLLabel;
        private TextBox ProfileUpdateSiteTextBox;
        private CheckBox EnableCentralizedProfileUpdateCheckbox;
        private Label CPUserNameLabel;
        private Label CPPasswordLabel;
        private TextBox CPUserNameTextBox;
        private TextBox CPPasswordTextBox;
        private Button UpdateServerNowBtn;
        private LinkLabel CreateAccountLink;
        private Panel CentralizedProfilePanel;
        private ToolStripMenuItem joinToolStripMenuItem;
        private TabControl UserTabControl;
        private TabPage UserProfileTabPage;
        private TabPage UserSettingsTabPage;
        private Timer AutoRecordingTimer;
        private Label RecordingGainLabel;
        private NumericUpDown SparkyGainTextBox;
        private TabControl DeviceControlTabControl;
        private TabPage DeviceTabPage;
        private TabPage LogTabPage;
        private Label USBValueLabel;
        private Label USBLabel;
        private Button RecRoomDeviceBtn;
        private Button NavLeftDeviceBtn;
        private Button PlayStopDeviceBtn;
        private Button RecPhoneDeviceBtn;
        private Button NavRightDeviceBtn;
        private Panel PlayStopLED;
        private Panel NavLED;
        private Panel RecRoomLED;
        private Panel RecPhoneLED;
        private Panel DeviceButtonsPanel;
        private CheckBox EnableEnterpriseModeCheckbox;
        private Panel EnterprisePanel;
        private Button EnterpriseCheckConnectionBtn;
        private TextBox EnterpriseServerURLTextBox;
        private LinkLabel EnterpriseCreateAccountLink;
        private Label EnterpriseServerURLLabel;
        private Label EnterpriseServerUserNameLabel;
        private TextBox EnterpriseServerPasswordTextBox;
        private Label EnterpriseServerPasswordLabel;
        private TextBox EnterpriseServerUserNameTextBox;
        private ToolStripMenuItem regenerateFileListToolStripMenuItem;
        private ContextMenuStrip EmptyContextMenu;
        private CheckBox OpenToTrayCheckbox;
        private CheckBox CloseToTrayCheckbox;
        private CheckBox UseUserBeforeLogin;
        private CheckBox AutoSelectDeviceCheckbox;
        private CheckBox AutoStartMultipleInstancesCheckbox;
        private CheckBox CompressToMP3Checkbox;
        private DataGridViewTextBoxColumn Type;
        private DataGridViewTextBoxColumn FileName;
        private DataGridViewTextBoxColumn Format;
        private DataGridViewTextBoxColumn Date;
        private DataGridViewTextBoxColumn Length;
        private DataGridViewTextBoxColumn Subject;
        private DataGridViewTextBoxColumn Source;
        private DataGridViewTextBoxColumn User;
        private TabPage InterfacingTabPage;
        private Panel InterfacingPanel;
        private TextBox InterfacePathTextBox;
        private Label InterfacingPathLabel;
        private CheckBox EnableInterfacingCheckbox;
        private Button InterfacingPathChooseBtn;
        private CheckBox UpdateInterfaceApplicationStartsCheckbox;
        private Label label1;
        private CheckBox UpdateInterfaceOnRecordCheckbox;
        private CheckBox UpdateInterfaceOnPlayCheckbox;
        private CheckBox UpdateInterfaceLoadingFileCheckbox;
        private CheckBox UpdateInterfaceApplicationClosesCheckbox;
        private CheckBox UpdateInterfaceApplicationIdleCheckbox;
        private CheckBox HideFilesCheckbox;
        private CheckBox DontUpdateListCheckbox;
        #endregion

        #region Data Members
        /// <summary>
        /// This stays null until a device object is assigned. urUSBRecorder_OnBtnClick returns at
        /// once while it is null, so no key or energy event is acted on until then.
        /// </summary>
        private USBRecorder.USBRecorder urUSBRecorder = null;
        /// <summary>
        /// This can be null while urUSBRecorder is set. The handler tests it before reading
        /// Playing, and its navigation branches treat a null player as not playing.
        /// </summary>
        private WavPlayer wpWavPlayer = null;

        private Point mouseOffset;
        private bool bMovingTrackBar = false;
        private bool isMouseDown = false;

        System.Threading.Thread TasksThread = null;
        string m_sPath = "";
        string m_sInitialPath = "";
        string m_sLoadedFile = "";
        string m_sRecordingFileName = "";
        DataGridViewRow m_grLoadedRow = null;
        int m_nRecordPosition = 0;
        string m_sStatusBarText = "";
        string m_sFormat = "";
        Random Rand = new Random();
        private string m_sCellBeforeEdit = "";

        System.IO.FileSystemWatcher fswWatcher = null;
        System.IO.FileSystemWatcher fswListWatcher = null;

        /// <summary>
        /// Each EnergyOff or EnergyOn event sets its own flag and clears the other. Both flags are
        /// false before the first energy event, and afterwards exactly one of them is true.
        /// </summary>
        bool m_bEnergyOff = false;
        bool m_bEnergyOn = false;
        /// <summary>
        /// These record when the off or on state began. Each is set only when its flag was not
        /// already set, so repeated reports in the same state keep the first time, and the
        /// activation delay counts from the real change of state.
        /// </summary>
        DateTime m_dtEnergyOffStart;
        DateTime m_dtEnergyOnStart;
        /// <summary>
        /// This is true while a recording that the handler started automatically is running. It
        /// blocks a second automatic start, and the handler stops a recording on energy off only
        /// when this flag and urUSBRecorder.Recording are both true.
        /// </summary>
        bool m_bIsAutoRecording = false;
        DateTime m_dtRecordStart;

        bool m_bSmallPlayer = false;

        bool m_bFadeOut = false;
        bool m_bFadeIn = false;
        public FontFamily font;

        bool m_bPlaying = false;
        bool m_bRecording = false;
        bool m_bRecordingRoom = false;
        bool m_bPaused = false;

        /// <summary>
        /// As a field initializer, this creates a CheckForUpdates form for each Player before the
        /// constructor body runs.
        /// </summary>
        CheckForUpdates fPleaseWaitForm = new CheckForUpdates();
        DesignMode m_fDesignModeForm = null;
        List<string> m_lsControlNames = new List<string>();
        #endregion

        /// <summary>
        /// Every control field above starts out null, so InitializeComponent must run before any
        /// handler touches a control.
        /// </summary>
        public Player()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The handler receives a set of Buttons flags and tests each one with a bitwise AND. One
        /// call carrying several flags therefore runs several branches, in this order: room, phone,
        /// play/stop, left, right, and then the energy handling. Key actions reuse the form's click
        /// handlers with a null sender and null event arguments, so those handlers must accept
        /// nulls.
        /// </summary>
        private void urUSBRecorder_OnBtnClick(USBRecorder.USBRecorder.Buttons BtnClicked)
        {
            // The handler returns at once when AppVars.User is empty. This check comes before the
            // device null check, so no key action and no energy tracking happens until a user is
            // set.
            if (AppVars.User == "")
                return;

            // Every branch below reads urUSBRecorder without a further null test, so this return
            // protects all of them.
            if (urUSBRecorder == null) return;

            // Any value other than "True", including a missing key, leaves the box keys active,
            // and only "True" skips the five key branches. The energy handling further down runs
            // either way.
            if (IniFile.GetString(AppVars.USERS_FILE, AppVars.User, "DisableBoxKeys") != "True")
            {
                // Room Button
                if ((BtnClicked & USBRecorder.USBRecorder.Buttons.RecRoom) > 0)
                {
                    // BeginInvoke queues AddToLog on the thread that owns LogTextBox and returns
                    // without waiting, so the log line may appear after the action below has
                    // already begun.
                    LogTextBox.BeginInvoke(new UpdateLog(AddToLog), new object[] { "USB Recorder Rec Room button pressed" });
                    // The room key works as a toggle. It starts a room recording when the device
                    // is idle, and it stops whatever recording is running, room or phone, when the
                    // device is busy.
                    if (!urUSBRecorder.Recording)
                        RecordRoomBtn_Click(null, null);
                    else
                        RecordStopBtn_Click(null, null);
                }

                // Phone Button
                if ((BtnClicked & USBRecorder.USBRecorder.Buttons.RecPhone) > 0)
                {
                    LogTextBox.BeginInvoke(new UpdateLog(AddToLog), new object[] { "USB Recorder Rec Phone button pressed" });
                    // The phone key works like the room key. Pressed during a room recording, it
                    // stops that recording rather than starting a phone recording.
                    if (!urUSBRecorder.Recording)
                        RecordBtn_Click(null, null);
                    else
                        RecordStopBtn_Click(null, null);
                }

                // Play/Stop Button
                if ((BtnClicked & USBRecorder.USBRecorder.Buttons.PlayStop) > 0)
                {
                    LogTextBox.BeginInvoke(new UpdateLog(AddToLog), new object[] { "USB Recorder Play/Stop button pressed" });
                    // The checks run in priority order. A running recording is stopped first. If
                    // nothing is recording, playback on either the player or the device is
                    // stopped. Playback starts only when neither of them is playing.
                    if (urUSBRecorder.Recording)
                        RecordStopBtn_Click(null, null);
                    else
                        if ((wpWavPlayer != null && wpWavPlayer.Playing) || urUSBRecorder.Playing)
                            StopBtn_Click(null, null);
                        else
                            PlayBtn_Click(null, null);
                }

                // Left Button
                if ((BtnClicked & USBRecorder.USBRecorder.Buttons.NavLeft) > 0)
                {
                    LogTextBox.BeginInvoke(new UpdateLog(AddToLog), new object[] { "USB Recorder left navigation button pressed" });
                    // When there is no player object or nothing is playing, left moves to the
                    // previous list entry; during playback it rewinds instead. For example, while
                    // wpWavPlayer.Playing is true, a left press calls RWBtn_Click.
                    if (wpWavPlayer == null || (!wpWavPlayer.Playing && !urUSBRecorder.Playing))
                        ListPrevBtn_Click(null, null);
                    else
                        RWBtn_Click(null, null);
                }

                // Right Button
                if ((BtnClicked & USBRecorder.USBRecorder.Buttons.NavRight) > 0)
                {
                    LogTextBox.BeginInvoke(new UpdateLog(AddToLog), new object[] { "USB Recorder right navigation button pressed" });
                    // The right key follows the same rule as the left key. It moves to the next
                    // list entry when idle and fast-forwards during playback.
                    if (wpWavPlayer == null || (!wpWavPlayer.Playing && !urUSBRecorder.Playing))
                        ListNextBtn_Click(null, null);
                    else
                        FFBtn_Click(null, null);
                }
            }

            // Energy events matter only when at least one of the two auto-recording options is
            // "True" for the current user. Otherwise the handler stops here, and the energy flags
            // and times keep their last values.
            if (IniFile.GetString(AppVars.USERS_FILE, AppVars.User, "AutoRoomRecording") != "True" &&
                IniFile.GetString(AppVars.USERS_FILE, AppVars.User, "AutoPhoneRecording") != "True")
                return;

            // Playback suspends voice activation, because no energy flag or time is updated while
            // playing. When wpWavPlayer is null this test is false, so playback on the device
            // alone does not block the energy handling.
            if (wpWavPlayer != null && (wpWavPlayer.Playing || urUSBRecorder.Playing))
               return;

            // Energy bit Off
            if ((BtnClicked & USBRecorder.USBRecorder.Buttons.EnergyOff) > 0)
            {
                LogTextBox.BeginInvoke(new UpdateLog(AddToLog), new object[] { "Energy bit off" });
                if(!m_bEnergyOff)
                    m_dtEnergyOffStart = DateTime.Now;
                m_bEnergyOff = true;
                m_bEnergyOn = false;
            }

            // When one call carries both EnergyOff and EnergyOn, this block runs second, so the on
            // state is the one left in place.
            if ((BtnClicked & USBRecorder.USBRecorder.Buttons.EnergyOn) > 0)
            {
                LogTextBox.BeginInvoke(new UpdateLog(AddToLog), new object[] { "Energy bit on" });
                if (!m_bEnergyOn)
                   m_dtEnergyOnStart = DateTime.Now;
                m_bEnergyOn = true;
                m_bEnergyOff = false;
            }

            // If not recording yet and the line is 1
            if (m_bEnergyOn)
            {
                // A start is considered only when the device is idle and no automatic recording is
                // flagged. A manual recording in progress therefore prevents an automatic one.
                if (!urUSBRecorder.Recording && !m_bIsAutoRecording)
                {
                    // The timer stays enabled while a start delay is still pending, and it is
                    // disabled as soon as an automatic recording begins.
                    AutoRecordingTimer.Enabled = true;

                    if (IniFile.GetString(AppVars.USERS_FILE, AppVars.User, "AutoRoomRecording") == "True")
                    {
                        // The delay is the user's RoomVoiceActivationStart value in seconds, or
                        // "1" when the key is missing, and a non-numeric value makes
                        // Convert.ToInt32 throw. For example, with energy on at second 0 and a
                        // value of 3, calls before second 3 leave the start pending, and the first
                        // call at or after second 3 starts the room recording.
                        if (m_dtEnergyOnStart.AddSeconds(Convert.ToInt32(IniFile.GetString(AppVars.USERS_FILE, AppVars.User, "RoomVoiceActivationStart", "1"))) <= DateTime.Now)
                        {
                            RecordRoomBtn_Click(null, null);
                            AutoRecordingTimer.Enabled = false;
                            m_bIsAutoRecording = true;
                        }
                    }

                    // The phone check runs only if the room check above started no recording.
                    if (!m_bIsAutoRecording && IniFile.GetString(AppVars.USERS_FILE, AppVars.User, "AutoPhoneRecording") == "True")
                    {
                        // The phone delay comes from PhoneVoiceActivationStart in the same way.
                        // When both modes are on and the room delay has not yet passed, a shorter
                        // phone delay can still start a phone recording. For example, with room 5
                        // and phone 2, a call between seconds 2 and 5 after energy on starts a
                        // phone recording.
                        if (m_dtEnergyOnStart.AddSeconds(Convert.ToInt32(IniFile.GetString(AppVars.USERS_FILE, AppVars.User, "PhoneVoiceActivationStart", "1"))) <= DateTime.Now)
                        {
                            RecordBtn_Click(null, null);
                            AutoRecordingTimer.Enabled = false;
                            m_bIsAutoRecording = true;
                        }
                    }
                }
            }

            // If recording and the line is 0                        
            if (m_bEnergyOff)
            {
                // A stop is considered only for a recording that this handler started, so a manual
                // recording keeps running through energy off. When the device is idle or the
                // recording was not started automatically, the flag is cleared instead. This way
                // an automatic recording that ended some other way no longer blocks the next
                // automatic start.
                if (urUSBRecorder.Recording && m_bIsAutoRecording)
                {
                    AutoRecordingTimer.Enabled = true;

                    if (IniFile.GetString(AppVars.USERS_FILE, AppVars.User, "AutoRoomRecording") == "True")
                    {
                        // The end delay used depends on which auto modes are enabled, not on
                        // whether the running recording is room or phone. With both modes on,
                        // whichever of RoomVoiceActivationEnds and PhoneVoiceActivationEnds is
                        // shorter stops it. For example, with energy off at second 0, room 4 and
                        // phone 6, the first call at or after second 4 stops the recording through
                        // this room branch.
                        if (m_dtEnergyOffStart.AddSeconds(Convert.ToInt32(IniFile.GetString(AppVars.USERS_FILE, AppVars.User, "RoomVoiceActivationEnds", "1"))) <= DateTime.Now)
                        {
                            RecordStopBtn_Click(null, null);
                            AutoRecordingTimer.Enabled = false;
                            m_bIsAutoRecording = false;

                            // After the stop, the device's auto-recording is switched with (true,
                            // true) here and with (false, true) in the phone branch. The choice
                            // depends on which branch did the stop.
                            urUSBRecorder.SwitchAutoRecording(true, true);
                        }
                    }

                    // The phone check runs only if the room check above stopped nothing.
                    if (m_bIsAutoRecording && IniFile.GetString(AppVars.USERS_FILE, AppVars.User, "AutoPhoneRecording") == "True")
                    {
                        if (m_dtEnergyOffStart.AddSeconds(Convert.ToInt32(IniFile.GetString(AppVars.USERS_FILE, AppVars.User, "PhoneVoiceActivationEnds", "1"))) <= DateTime.Now)
                        {
                            RecordStopBtn_Click(null, null);
                            AutoRecordingTimer.Enabled = false;
                            m_bIsAutoRecording = false;

                            urUSBRecorder.SwitchAutoRecording(false, true);
                        }
                    }
                }
                else
                    m_bIsAutoRecording = false;
            }
        }
    }
}
