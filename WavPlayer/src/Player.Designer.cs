using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WavPlayer
{
    /// <summary>
    /// <para>
    /// This class displays the actual Window
    /// </para>
    /// </summary>
    public partial class Player : Form 
    {
        /// <summary>
        /// Build the form and its contents
        /// </summary>
        private void InitializeComponent() 
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Player));
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.TrackPositionTimer = new System.Windows.Forms.Timer(this.components);
            this.PositionText = new System.Windows.Forms.Label();
            this.FileNameLabel = new System.Windows.Forms.Label();
            this.PlayerTitle = new System.Windows.Forms.Label();
            this.PlayBtn = new System.Windows.Forms.PictureBox();
            this.RecordBtn = new System.Windows.Forms.PictureBox();
            this.StopBtn = new System.Windows.Forms.PictureBox();
            this.StartBtn = new System.Windows.Forms.PictureBox();
            this.EndBtn = new System.Windows.Forms.PictureBox();
            this.VolumeBtn = new System.Windows.Forms.PictureBox();
            this.BookmarkBtn = new System.Windows.Forms.PictureBox();
            this.ExitBtn = new System.Windows.Forms.PictureBox();
            this.MaximizeBtn = new System.Windows.Forms.PictureBox();
            this.MinimizeBtn = new System.Windows.Forms.PictureBox();
            this.ZoomBtn = new System.Windows.Forms.PictureBox();
            this.RecRoomCheckbox = new System.Windows.Forms.CheckBox();
            this.TrayIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.TrayIconContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.TopButtonsFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.VersionLabel = new System.Windows.Forms.Label();
            this.PauseBtn = new System.Windows.Forms.PictureBox();
            this.FFBtn = new System.Windows.Forms.PictureBox();
            this.RWBtn = new System.Windows.Forms.PictureBox();
            this.DurationText = new System.Windows.Forms.Label();
            this.TasksTimer = new System.Windows.Forms.Timer(this.components);
            this.RecordRoomBtn = new System.Windows.Forms.PictureBox();
            this.Playlist = new System.Windows.Forms.Panel();
            this.TabControlPanel = new System.Windows.Forms.Panel();
            this.TabControl = new System.Windows.Forms.TabControl();
            this.QueryTabPage = new System.Windows.Forms.TabPage();
            this.DeleteQueryBtn = new System.Windows.Forms.PictureBox();
            this.SaveQueryBtn = new System.Windows.Forms.PictureBox();
            this.Separator9 = new System.Windows.Forms.PictureBox();
            this.ExecuteQueryBtn = new System.Windows.Forms.Button();
            this.QueryPanel = new System.Windows.Forms.Panel();
            this.ClearQueryBtn = new System.Windows.Forms.PictureBox();
            this.TypeComboBox = new System.Windows.Forms.ComboBox();
            this.BookmarkContainsTextBox = new System.Windows.Forms.TextBox();
            this.SourceContainsTextBox = new System.Windows.Forms.TextBox();
            this.SubjectContainsTextBox = new System.Windows.Forms.TextBox();
            this.FileNameContainsTextBox = new System.Windows.Forms.TextBox();
            this.DatePicker2 = new System.Windows.Forms.DateTimePicker();
            this.LengthPicker2 = new System.Windows.Forms.DateTimePicker();
            this.LengthPicker1 = new System.Windows.Forms.DateTimePicker();
            this.TimePicker2 = new System.Windows.Forms.DateTimePicker();
            this.TimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.BetweenLengthsAndLabel = new System.Windows.Forms.Label();
            this.DatePicker1 = new System.Windows.Forms.DateTimePicker();
            this.BetweenHoursAndLabel = new System.Windows.Forms.Label();
            this.BetweenDatesAndLabel = new System.Windows.Forms.Label();
            this.BookmarkContainsCheckbox = new System.Windows.Forms.CheckBox();
            this.TypeCheckbox = new System.Windows.Forms.CheckBox();
            this.SourceContainsCheckbox = new System.Windows.Forms.CheckBox();
            this.SubjectContainsCheckbox = new System.Windows.Forms.CheckBox();
            this.FileNameContainsCheckbox = new System.Windows.Forms.CheckBox();
            this.BetweenLengthCheckbox = new System.Windows.Forms.CheckBox();
            this.QueryHeader = new System.Windows.Forms.Label();
            this.BetweenHoursCheckbox = new System.Windows.Forms.CheckBox();
            this.QueryTodayCheckbox = new System.Windows.Forms.CheckBox();
            this.BetweenDatesCheckbox = new System.Windows.Forms.CheckBox();
            this.QueriesGridView = new WavPlayerHelpers.DataGridViewEx();
            this.QueryName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.QueryComment = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SaveQueryTextBox = new System.Windows.Forms.TextBox();
            this.SaveQueryLabel = new System.Windows.Forms.Label();
            this.ListTabPage = new System.Windows.Forms.TabPage();
            this.Separator7 = new System.Windows.Forms.PictureBox();
            this.ListedItemsValue = new System.Windows.Forms.Label();
            this.ListedItemsLabel = new System.Windows.Forms.Label();
            this.FolderLabel = new System.Windows.Forms.Label();
            this.StopQueryBtn = new System.Windows.Forms.Button();
            this.RecoverBtn = new System.Windows.Forms.Button();
            this.ChooseBtn = new System.Windows.Forms.Button();
            this.FolderTextBox = new System.Windows.Forms.TextBox();
            this.FilesGridContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.loadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.locateOnDiskToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.emailToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.emailUsingOutlookToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.backupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.backupAndRemoveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fTPToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.compressToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.decompressToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.joinToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.regenerateFileListToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.RecDataTabPage = new System.Windows.Forms.TabPage();
            this.Separator8 = new System.Windows.Forms.PictureBox();
            this.BookmarkCommentLabel = new System.Windows.Forms.Label();
            this.BookmarkCommentTextBox = new System.Windows.Forms.TextBox();
            this.SourceTextBox = new System.Windows.Forms.TextBox();
            this.SubjectTextBox = new System.Windows.Forms.TextBox();
            this.FileNameTextBox = new System.Windows.Forms.TextBox();
            this.BookmarksLabel = new System.Windows.Forms.Label();
            this.BookmarksGrid = new System.Windows.Forms.DataGridView();
            this.BookmarkTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.BookmarkTitle = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.BookmarkComment = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SourceLabel = new System.Windows.Forms.Label();
            this.SubjectLabel = new System.Windows.Forms.Label();
            this.OriginalFileNameValue = new System.Windows.Forms.Label();
            this.CompressedLabel = new System.Windows.Forms.Label();
            this.OriginalFileNameLabel = new System.Windows.Forms.Label();
            this.NewFileNameLabel = new System.Windows.Forms.Label();
            this.ApplyChangesBtn = new System.Windows.Forms.PictureBox();
            this.BookmarkDeleteBtn = new System.Windows.Forms.PictureBox();
            this.ClearBookmarksBtn = new System.Windows.Forms.PictureBox();
            this.CompressBtn = new System.Windows.Forms.PictureBox();
            this.FTPBtn = new System.Windows.Forms.PictureBox();
            this.BackupBtn = new System.Windows.Forms.PictureBox();
            this.BackupAndRemoveBtn = new System.Windows.Forms.PictureBox();
            this.ListPrevBtn = new System.Windows.Forms.PictureBox();
            this.RemoveBtn = new System.Windows.Forms.PictureBox();
            this.SendByEmailBtn = new System.Windows.Forms.PictureBox();
            this.ListNextBtn = new System.Windows.Forms.PictureBox();
            this.AutoPlayBtn = new System.Windows.Forms.PictureBox();
            this.DeviceControlTabPage = new System.Windows.Forms.TabPage();
            this.DeviceControlTabControl = new System.Windows.Forms.TabControl();
            this.DeviceTabPage = new System.Windows.Forms.TabPage();
            this.DeviceButtonsPanel = new System.Windows.Forms.Panel();
            this.NavRightDeviceBtn = new System.Windows.Forms.Button();
            this.RecRoomLED = new System.Windows.Forms.Panel();
            this.RecRoomDeviceBtn = new System.Windows.Forms.Button();
            this.RecPhoneLED = new System.Windows.Forms.Panel();
            this.RecPhoneDeviceBtn = new System.Windows.Forms.Button();
            this.PlayStopLED = new System.Windows.Forms.Panel();
            this.PlayStopDeviceBtn = new System.Windows.Forms.Button();
            this.NavLED = new System.Windows.Forms.Panel();
            this.NavLeftDeviceBtn = new System.Windows.Forms.Button();
            this.USBValueLabel = new System.Windows.Forms.Label();
            this.USBLabel = new System.Windows.Forms.Label();
            this.RecordingGainLabel = new System.Windows.Forms.Label();
            this.SparkyGainTextBox = new System.Windows.Forms.NumericUpDown();
            this.LogTabPage = new System.Windows.Forms.TabPage();
            this.LogTextBox = new System.Windows.Forms.TextBox();
            this.Separator10 = new System.Windows.Forms.PictureBox();
            this.AdminTabPage = new System.Windows.Forms.TabPage();
            this.AdminTabs = new System.Windows.Forms.TabControl();
            this.GeneralTabPage = new System.Windows.Forms.TabPage();
            this.OpenToTrayCheckbox = new System.Windows.Forms.CheckBox();
            this.AutoSelectDeviceCheckbox = new System.Windows.Forms.CheckBox();
            this.CloseToTrayCheckbox = new System.Windows.Forms.CheckBox();
            this.BackupToFTPRadioBtn = new System.Windows.Forms.RadioButton();
            this.BackupToFolderRadioBtn = new System.Windows.Forms.RadioButton();
            this.DesignModeBtn = new System.Windows.Forms.Button();
            this.LogToFileCheckbox = new System.Windows.Forms.CheckBox();
            this.Separator2 = new System.Windows.Forms.PictureBox();
            this.Separator1 = new System.Windows.Forms.PictureBox();
            this.BackupFolderChooseBtn = new System.Windows.Forms.Button();
            this.AdminChooseFolderBtn = new System.Windows.Forms.Button();
            this.GlobalFTPUserNameLabel = new System.Windows.Forms.Label();
            this.HostIDLabel = new System.Windows.Forms.Label();
            this.GeneralServerLabel = new System.Windows.Forms.Label();
            this.BackupToLabel = new System.Windows.Forms.Label();
            this.MainDataLocationLabel = new System.Windows.Forms.Label();
            this.GlobalFTPServerLabel = new System.Windows.Forms.Label();
            this.GlobalFTPUserNameTextBox = new System.Windows.Forms.TextBox();
            this.HostIDTextBox = new System.Windows.Forms.TextBox();
            this.GeneralServerTextBox = new System.Windows.Forms.TextBox();
            this.BackupFolderTextBox = new System.Windows.Forms.TextBox();
            this.MainDataLocationTextBox = new System.Windows.Forms.TextBox();
            this.GlobalFTPServerTextBox = new System.Windows.Forms.TextBox();
            this.GlobalFTPPathTextBox = new System.Windows.Forms.TextBox();
            this.GlobalFTPPasswordTextBox = new System.Windows.Forms.TextBox();
            this.AutoBackupCheckbox = new System.Windows.Forms.CheckBox();
            this.AutoStartMultipleInstancesCheckbox = new System.Windows.Forms.CheckBox();
            this.LoginNeededCheckbox = new System.Windows.Forms.CheckBox();
            this.EnableForeignIntegrationCheckbox = new System.Windows.Forms.CheckBox();
            this.EnableFTPOperationCheckbox = new System.Windows.Forms.CheckBox();
            this.UsersTabPage = new System.Windows.Forms.TabPage();
            this.UseUserBeforeLogin = new System.Windows.Forms.CheckBox();
            this.UserTabControl = new System.Windows.Forms.TabControl();
            this.UserProfileTabPage = new System.Windows.Forms.TabPage();
            this.UserPasswordLabel = new System.Windows.Forms.Label();
            this.PasswordTextBox = new System.Windows.Forms.TextBox();
            this.EmailPasswordTextBox = new System.Windows.Forms.TextBox();
            this.UserPathTextBox = new System.Windows.Forms.TextBox();
            this.SMTPServerTextBox = new System.Windows.Forms.TextBox();
            this.EmailAddressTextBox = new System.Windows.Forms.TextBox();
            this.UserPathLabel = new System.Windows.Forms.Label();
            this.UserPathChooseBtn = new System.Windows.Forms.Button();
            this.EmailPasswordLabel = new System.Windows.Forms.Label();
            this.Separator3 = new System.Windows.Forms.PictureBox();
            this.SMTPServerLabel = new System.Windows.Forms.Label();
            this.Separator4 = new System.Windows.Forms.PictureBox();
            this.EmailAddressLabel = new System.Windows.Forms.Label();
            this.FTPUserNameLabel = new System.Windows.Forms.Label();
            this.CustomFTPSettingsCheckbox = new System.Windows.Forms.CheckBox();
            this.FTPServerLabel = new System.Windows.Forms.Label();
            this.FTPPasswordTextBox = new System.Windows.Forms.TextBox();
            this.FTPPathTextBox = new System.Windows.Forms.TextBox();
            this.FTPUserNameTextBox = new System.Windows.Forms.TextBox();
            this.FTPServerTextBox = new System.Windows.Forms.TextBox();
            this.UserSettingsTabPage = new System.Windows.Forms.TabPage();
            this.SensitivityRoomLabel = new System.Windows.Forms.Label();
            this.RoomVoiceActivationStartEndLabel = new System.Windows.Forms.Label();
            this.DontUpdateListCheckbox = new System.Windows.Forms.CheckBox();
            this.HideFilesCheckbox = new System.Windows.Forms.CheckBox();
            this.CompressToMP3Checkbox = new System.Windows.Forms.CheckBox();
            this.ViewListLIFOCheckbox = new System.Windows.Forms.CheckBox();
            this.SensitivityRoomTextBox = new System.Windows.Forms.TextBox();
            this.EmptyContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.DisableBoxKeysCheckbox = new System.Windows.Forms.CheckBox();
            this.MinRoomRecLengthTextBox = new System.Windows.Forms.TextBox();
            this.MinPhoneRecLengthTextBox = new System.Windows.Forms.TextBox();
            this.StartWithSmallPlayerCheckbox = new System.Windows.Forms.CheckBox();
            this.RoomVoiceActivationEndsTextBox = new System.Windows.Forms.TextBox();
            this.CompressRecordingsCheckbox = new System.Windows.Forms.CheckBox();
            this.RoomVoiceActivationStartTextBox = new System.Windows.Forms.TextBox();
            this.AutoUploadToFTPCheckbox = new System.Windows.Forms.CheckBox();
            this.Separator5 = new System.Windows.Forms.PictureBox();
            this.MinRecLengthLabel = new System.Windows.Forms.Label();
            this.UseOutlookToSendMailCheckbox = new System.Windows.Forms.CheckBox();
            this.SensitivityPhoneLabel = new System.Windows.Forms.Label();
            this.AutoPhoneRecordingCheckbox = new System.Windows.Forms.CheckBox();
            this.PhoneVoiceActivationStartEndLabel = new System.Windows.Forms.Label();
            this.AutoRoomRecordingCheckbox = new System.Windows.Forms.CheckBox();
            this.FFIntervalLabel = new System.Windows.Forms.Label();
            this.RWIntervalTextBox = new System.Windows.Forms.TextBox();
            this.RWIntervalLabel = new System.Windows.Forms.Label();
            this.FFIntervalTextBox = new System.Windows.Forms.TextBox();
            this.SensitivityPhoneTextBox = new System.Windows.Forms.TextBox();
            this.PhoneVoiceActivationStartTextBox = new System.Windows.Forms.TextBox();
            this.PhoneVoiceActivationEndsTextBox = new System.Windows.Forms.TextBox();
            this.UsersGrid = new WavPlayerHelpers.DataGridViewEx();
            this.UserId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.UserFullName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.UserRole = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.UserRecordingPrefix = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.UserLastLogin = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RolesTabPage = new System.Windows.Forms.TabPage();
            this.RoleSpecificSettings = new System.Windows.Forms.Panel();
            this.HideRecordingsCheckbox = new System.Windows.Forms.CheckBox();
            this.AdminMenuCheckbox = new System.Windows.Forms.CheckBox();
            this.RolesGrid = new System.Windows.Forms.DataGridView();
            this.Role = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CentralizedProfileTabPage = new System.Windows.Forms.TabPage();
            this.EnterprisePanel = new System.Windows.Forms.Panel();
            this.EnterpriseCheckConnectionBtn = new System.Windows.Forms.Button();
            this.EnterpriseServerURLTextBox = new System.Windows.Forms.TextBox();
            this.EnterpriseCreateAccountLink = new System.Windows.Forms.LinkLabel();
            this.EnterpriseServerURLLabel = new System.Windows.Forms.Label();
            this.EnterpriseServerUserNameLabel = new System.Windows.Forms.Label();
            this.EnterpriseServerPasswordTextBox = new System.Windows.Forms.TextBox();
            this.EnterpriseServerPasswordLabel = new System.Windows.Forms.Label();
            this.EnterpriseServerUserNameTextBox = new System.Windows.Forms.TextBox();
            this.CentralizedProfilePanel = new System.Windows.Forms.Panel();
            this.UpdateServerNowBtn = new System.Windows.Forms.Button();
            this.ProfileUpdateSiteTextBox = new System.Windows.Forms.TextBox();
            this.CreateAccountLink = new System.Windows.Forms.LinkLabel();
            this.CPServerURLLabel = new System.Windows.Forms.Label();
            this.CPUserNameLabel = new System.Windows.Forms.Label();
            this.CPPasswordTextBox = new System.Windows.Forms.TextBox();
            this.CPPasswordLabel = new System.Windows.Forms.Label();
            this.CPUserNameTextBox = new System.Windows.Forms.TextBox();
            this.EnableEnterpriseModeCheckbox = new System.Windows.Forms.CheckBox();
            this.EnableCentralizedProfileUpdateCheckbox = new System.Windows.Forms.CheckBox();
            this.AutoUpdateTabPage = new System.Windows.Forms.TabPage();
            this.CheckForUpdatesNowBtn = new System.Windows.Forms.Button();
            this.AutoUpdateCheckbox = new System.Windows.Forms.CheckBox();
            this.CheckForUpdatesEveryXDaysTextbox = new System.Windows.Forms.NumericUpDown();
            this.CheckForUpdatesEveryXDaysLabel = new System.Windows.Forms.Label();
            this.InterfacingTabPage = new System.Windows.Forms.TabPage();
            this.InterfacingPanel = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.InterfacingPathChooseBtn = new System.Windows.Forms.Button();
            this.UpdateInterfaceOnRecordCheckbox = new System.Windows.Forms.CheckBox();
            this.UpdateInterfaceOnPlayCheckbox = new System.Windows.Forms.CheckBox();
            this.UpdateInterfaceApplicationIdleCheckbox = new System.Windows.Forms.CheckBox();
            this.UpdateInterfaceLoadingFileCheckbox = new System.Windows.Forms.CheckBox();
            this.UpdateInterfaceApplicationClosesCheckbox = new System.Windows.Forms.CheckBox();
            this.UpdateInterfaceApplicationStartsCheckbox = new System.Windows.Forms.CheckBox();
            this.InterfacePathTextBox = new System.Windows.Forms.TextBox();
            this.InterfacingPathLabel = new System.Windows.Forms.Label();
            this.EnableInterfacingCheckbox = new System.Windows.Forms.CheckBox();
            this.ToolTipLabel = new System.Windows.Forms.Label();
            this.StatusBarLabel = new System.Windows.Forms.Label();
            this.AutoPlayCheckbox = new System.Windows.Forms.CheckBox();
            this.PlayHeadsetCheckbox = new System.Windows.Forms.CheckBox();
            this.PlayPhoneCheckbox = new System.Windows.Forms.CheckBox();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.LockBtn = new System.Windows.Forms.PictureBox();
            this.ShowListBtn = new System.Windows.Forms.PictureBox();
            this.OpenFileBtn = new System.Windows.Forms.PictureBox();
            this.RecordPauseBtn = new System.Windows.Forms.PictureBox();
            this.RecordStopBtn = new System.Windows.Forms.PictureBox();
            this.RecordSimulation = new System.Windows.Forms.Timer(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.AnimationTimer = new System.Windows.Forms.Timer(this.components);
            this.PlayPhoneBtn = new System.Windows.Forms.PictureBox();
            this.PlayHeadsetBtn = new System.Windows.Forms.PictureBox();
            this.SmallPlayerPanel = new System.Windows.Forms.Panel();
            this.SmallBookmarkBtn = new System.Windows.Forms.PictureBox();
            this.SmallExitBtn = new System.Windows.Forms.PictureBox();
            this.SmallMinimizeBtn = new System.Windows.Forms.PictureBox();
            this.SmallZoomBtn = new System.Windows.Forms.PictureBox();
            this.SmallStopBtn = new System.Windows.Forms.PictureBox();
            this.SmallRecordBtn = new System.Windows.Forms.PictureBox();
            this.SmallRecordRoomBtn = new System.Windows.Forms.PictureBox();
            this.SmallPositionText = new System.Windows.Forms.Label();
            this.SmallDurationText = new System.Windows.Forms.Label();
            this.SmallPlayBtn = new System.Windows.Forms.PictureBox();
            this.SmallRecordPauseBtn = new System.Windows.Forms.PictureBox();
            this.SmallRecordStopBtn = new System.Windows.Forms.PictureBox();
            this.SmallPauseBtn = new System.Windows.Forms.PictureBox();
            this.SmallFileNameLabel = new System.Windows.Forms.Label();
            this.SmallPlayHeadsetBtn = new System.Windows.Forms.PictureBox();
            this.SmallPlayPhoneBtn = new System.Windows.Forms.PictureBox();
            this.TrimBtn = new System.Windows.Forms.PictureBox();
            this.TrimContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.trimStartToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.trimEndToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.VolumeTrackBar = new EConTech.Windows.MACUI.MACTrackBar();
            this.PositionTrackBar = new EConTech.Windows.MACUI.MACTrackBar();
            this.AutoRecordingTimer = new System.Windows.Forms.Timer(this.components);
            this.PlaylistGrid = new WavPlayerHelpers.DataGridViewEx();
            this.Type = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FileName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Format = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Date = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Length = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Subject = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Source = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.User = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.PlayBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RecordBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.StopBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.StartBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.EndBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.VolumeBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BookmarkBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ExitBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MaximizeBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MinimizeBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ZoomBtn)).BeginInit();
            this.TrayIconContextMenu.SuspendLayout();
            this.TopButtonsFlowLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PauseBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.FFBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RWBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RecordRoomBtn)).BeginInit();
            this.Playlist.SuspendLayout();
            this.TabControlPanel.SuspendLayout();
            this.TabControl.SuspendLayout();
            this.QueryTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DeleteQueryBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SaveQueryBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Separator9)).BeginInit();
            this.QueryPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ClearQueryBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.QueriesGridView)).BeginInit();
            this.ListTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Separator7)).BeginInit();
            this.FilesGridContextMenu.SuspendLayout();
            this.RecDataTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Separator8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BookmarksGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ApplyChangesBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BookmarkDeleteBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ClearBookmarksBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CompressBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.FTPBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BackupBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BackupAndRemoveBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ListPrevBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RemoveBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SendByEmailBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ListNextBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.AutoPlayBtn)).BeginInit();
            this.DeviceControlTabPage.SuspendLayout();
            this.DeviceControlTabControl.SuspendLayout();
            this.DeviceTabPage.SuspendLayout();
            this.DeviceButtonsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SparkyGainTextBox)).BeginInit();
            this.LogTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Separator10)).BeginInit();
            this.AdminTabPage.SuspendLayout();
            this.AdminTabs.SuspendLayout();
            this.GeneralTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Separator2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Separator1)).BeginInit();
            this.UsersTabPage.SuspendLayout();
            this.UserTabControl.SuspendLayout();
            this.UserProfileTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Separator3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Separator4)).BeginInit();
            this.UserSettingsTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Separator5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.UsersGrid)).BeginInit();
            this.RolesTabPage.SuspendLayout();
            this.RoleSpecificSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.RolesGrid)).BeginInit();
            this.CentralizedProfileTabPage.SuspendLayout();
            this.EnterprisePanel.SuspendLayout();
            this.CentralizedProfilePanel.SuspendLayout();
            this.AutoUpdateTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CheckForUpdatesEveryXDaysTextbox)).BeginInit();
            this.InterfacingTabPage.SuspendLayout();
            this.InterfacingPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LockBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ShowListBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.OpenFileBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RecordPauseBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RecordStopBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PlayPhoneBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PlayHeadsetBtn)).BeginInit();
            this.SmallPlayerPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SmallBookmarkBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SmallExitBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SmallMinimizeBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SmallZoomBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SmallStopBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SmallRecordBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SmallRecordRoomBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SmallPlayBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SmallRecordPauseBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SmallRecordStopBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SmallPauseBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SmallPlayHeadsetBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SmallPlayPhoneBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TrimBtn)).BeginInit();
            this.TrimContextMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PlaylistGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // TrackPositionTimer
            // 
            this.TrackPositionTimer.Tick += new System.EventHandler(this.TrackPositionTimer_Tick);
            // 
            // PositionText
            // 
            this.PositionText.AutoSize = true;
            this.PositionText.BackColor = System.Drawing.Color.Transparent;
            this.PositionText.Font = new System.Drawing.Font("Arial", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PositionText.Location = new System.Drawing.Point(245, 32);
            this.PositionText.Name = "PositionText";
            this.PositionText.Size = new System.Drawing.Size(118, 24);
            this.PositionText.TabIndex = 2;
            this.PositionText.Text = "00:00:00.00";
            this.PositionText.ForeColorChanged += new System.EventHandler(this.PositionText_ForeColorChanged);
            this.PositionText.TextChanged += new System.EventHandler(this.PositionText_TextChanged);
            // 
            // FileNameLabel
            // 
            this.FileNameLabel.BackColor = System.Drawing.Color.Transparent;
            this.FileNameLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.FileNameLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.FileNameLabel.ForeColor = System.Drawing.Color.White;
            this.FileNameLabel.Location = new System.Drawing.Point(127, 96);
            this.FileNameLabel.Name = "FileNameLabel";
            this.FileNameLabel.Size = new System.Drawing.Size(392, 20);
            this.FileNameLabel.TabIndex = 3;
            this.FileNameLabel.Text = "No audio file loaded.";
            this.FileNameLabel.ForeColorChanged += new System.EventHandler(this.FileNameLabel_ForeColorChanged);
            this.FileNameLabel.TextChanged += new System.EventHandler(this.FileNameLabel_TextChanged);
            this.FileNameLabel.Click += new System.EventHandler(this.FileNameLabel_Click);
            // 
            // PlayerTitle
            // 
            this.PlayerTitle.AutoSize = true;
            this.PlayerTitle.BackColor = System.Drawing.Color.Transparent;
            this.PlayerTitle.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.PlayerTitle.ForeColor = System.Drawing.Color.White;
            this.PlayerTitle.Location = new System.Drawing.Point(10, 8);
            this.PlayerTitle.Name = "PlayerTitle";
            this.PlayerTitle.Size = new System.Drawing.Size(96, 18);
            this.PlayerTitle.TabIndex = 3;
            this.PlayerTitle.Text = "Audio Player";
            this.PlayerTitle.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Background_MouseDown);
            this.PlayerTitle.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Background_MouseMove);
            this.PlayerTitle.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Background_MouseUp);
            // 
            // PlayBtn
            // 
            this.PlayBtn.BackColor = System.Drawing.Color.Transparent;
            this.PlayBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.PlayBtn.Location = new System.Drawing.Point(14, 71);
            this.PlayBtn.Name = "PlayBtn";
            this.PlayBtn.Size = new System.Drawing.Size(48, 48);
            this.PlayBtn.TabIndex = 6;
            this.PlayBtn.TabStop = false;
            this.PlayBtn.EnabledChanged += new System.EventHandler(this.PlayBtn_EnabledChanged);
            this.PlayBtn.Click += new System.EventHandler(this.PlayBtn_Click);
            // 
            // RecordBtn
            // 
            this.RecordBtn.BackColor = System.Drawing.Color.Transparent;
            this.RecordBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.RecordBtn.Location = new System.Drawing.Point(14, 24);
            this.RecordBtn.Name = "RecordBtn";
            this.RecordBtn.Size = new System.Drawing.Size(48, 48);
            this.RecordBtn.TabIndex = 6;
            this.RecordBtn.TabStop = false;
            this.RecordBtn.EnabledChanged += new System.EventHandler(this.RecordBtn_EnabledChanged);
            this.RecordBtn.Click += new System.EventHandler(this.RecordBtn_Click);
            // 
            // StopBtn
            // 
            this.StopBtn.BackColor = System.Drawing.Color.Transparent;
            this.StopBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.StopBtn.Location = new System.Drawing.Point(61, 71);
            this.StopBtn.Name = "StopBtn";
            this.StopBtn.Size = new System.Drawing.Size(48, 48);
            this.StopBtn.TabIndex = 6;
            this.StopBtn.TabStop = false;
            this.StopBtn.EnabledChanged += new System.EventHandler(this.StopBtn_EnabledChanged);
            this.StopBtn.Click += new System.EventHandler(this.StopBtn_Click);
            // 
            // StartBtn
            // 
            this.StartBtn.BackColor = System.Drawing.Color.Transparent;
            this.StartBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.StartBtn.Location = new System.Drawing.Point(112, 119);
            this.StartBtn.Name = "StartBtn";
            this.StartBtn.Size = new System.Drawing.Size(48, 24);
            this.StartBtn.TabIndex = 6;
            this.StartBtn.TabStop = false;
            this.StartBtn.Click += new System.EventHandler(this.FirstBtn_Click);
            // 
            // EndBtn
            // 
            this.EndBtn.BackColor = System.Drawing.Color.Transparent;
            this.EndBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.EndBtn.Location = new System.Drawing.Point(253, 119);
            this.EndBtn.Name = "EndBtn";
            this.EndBtn.Size = new System.Drawing.Size(48, 24);
            this.EndBtn.TabIndex = 6;
            this.EndBtn.TabStop = false;
            this.EndBtn.Click += new System.EventHandler(this.LastBtn_Click);
            // 
            // VolumeBtn
            // 
            this.VolumeBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.VolumeBtn.BackColor = System.Drawing.Color.Transparent;
            this.VolumeBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.VolumeBtn.Location = new System.Drawing.Point(515, 119);
            this.VolumeBtn.Name = "VolumeBtn";
            this.VolumeBtn.Size = new System.Drawing.Size(48, 24);
            this.VolumeBtn.TabIndex = 6;
            this.VolumeBtn.TabStop = false;
            this.VolumeBtn.Click += new System.EventHandler(this.VolumeBtn_Click);
            // 
            // BookmarkBtn
            // 
            this.BookmarkBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BookmarkBtn.BackColor = System.Drawing.Color.Transparent;
            this.BookmarkBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.BookmarkBtn.Location = new System.Drawing.Point(557, 49);
            this.BookmarkBtn.Name = "BookmarkBtn";
            this.BookmarkBtn.Size = new System.Drawing.Size(32, 32);
            this.BookmarkBtn.TabIndex = 6;
            this.BookmarkBtn.TabStop = false;
            this.BookmarkBtn.Click += new System.EventHandler(this.BookmarkBtn_Click);
            // 
            // ExitBtn
            // 
            this.ExitBtn.BackColor = System.Drawing.Color.Transparent;
            this.ExitBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ExitBtn.Location = new System.Drawing.Point(72, 3);
            this.ExitBtn.Margin = new System.Windows.Forms.Padding(1, 3, 1, 3);
            this.ExitBtn.Name = "ExitBtn";
            this.ExitBtn.Size = new System.Drawing.Size(16, 16);
            this.ExitBtn.TabIndex = 6;
            this.ExitBtn.TabStop = false;
            this.ExitBtn.Click += new System.EventHandler(this.ExitBtn_Click);
            // 
            // MaximizeBtn
            // 
            this.MaximizeBtn.BackColor = System.Drawing.Color.Transparent;
            this.MaximizeBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.MaximizeBtn.Location = new System.Drawing.Point(54, 3);
            this.MaximizeBtn.Margin = new System.Windows.Forms.Padding(1, 3, 1, 3);
            this.MaximizeBtn.Name = "MaximizeBtn";
            this.MaximizeBtn.Size = new System.Drawing.Size(16, 16);
            this.MaximizeBtn.TabIndex = 6;
            this.MaximizeBtn.TabStop = false;
            this.MaximizeBtn.Click += new System.EventHandler(this.MaximizeBtn_Click);
            // 
            // MinimizeBtn
            // 
            this.MinimizeBtn.BackColor = System.Drawing.Color.Transparent;
            this.MinimizeBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.MinimizeBtn.Location = new System.Drawing.Point(36, 3);
            this.MinimizeBtn.Margin = new System.Windows.Forms.Padding(1, 3, 1, 3);
            this.MinimizeBtn.Name = "MinimizeBtn";
            this.MinimizeBtn.Size = new System.Drawing.Size(16, 16);
            this.MinimizeBtn.TabIndex = 6;
            this.MinimizeBtn.TabStop = false;
            this.MinimizeBtn.Click += new System.EventHandler(this.MinimizeBtn_Click);
            // 
            // ZoomBtn
            // 
            this.ZoomBtn.BackColor = System.Drawing.Color.Transparent;
            this.ZoomBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ZoomBtn.Location = new System.Drawing.Point(18, 3);
            this.ZoomBtn.Margin = new System.Windows.Forms.Padding(1, 3, 1, 3);
            this.ZoomBtn.Name = "ZoomBtn";
            this.ZoomBtn.Size = new System.Drawing.Size(16, 16);
            this.ZoomBtn.TabIndex = 6;
            this.ZoomBtn.TabStop = false;
            this.ZoomBtn.Click += new System.EventHandler(this.ZoomBtn_Click);
            // 
            // RecRoomCheckbox
            // 
            this.RecRoomCheckbox.AutoSize = true;
            this.RecRoomCheckbox.BackColor = System.Drawing.Color.Transparent;
            this.RecRoomCheckbox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.RecRoomCheckbox.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.RecRoomCheckbox.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.RecRoomCheckbox.ForeColor = System.Drawing.Color.White;
            this.RecRoomCheckbox.Location = new System.Drawing.Point(662, 158);
            this.RecRoomCheckbox.Name = "RecRoomCheckbox";
            this.RecRoomCheckbox.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.RecRoomCheckbox.Size = new System.Drawing.Size(84, 18);
            this.RecRoomCheckbox.TabIndex = 7;
            this.RecRoomCheckbox.Text = "Rec. Room";
            this.RecRoomCheckbox.UseVisualStyleBackColor = false;
            // 
            // TrayIcon
            // 
            this.TrayIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("TrayIcon.Icon")));
            this.TrayIcon.Text = "USB Recorder";
            this.TrayIcon.Visible = true;
            this.TrayIcon.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.TrayIcon_MouseDoubleClick);
            // 
            // TrayIconContextMenu
            // 
            this.TrayIconContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripMenuItem,
            this.toolStripMenuItem1,
            this.exitToolStripMenuItem});
            this.TrayIconContextMenu.Name = "TrayIconContextMenu";
            this.TrayIconContextMenu.Size = new System.Drawing.Size(104, 54);
            this.TrayIconContextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.TrayIconContextMenu_Opening);
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Size = new System.Drawing.Size(103, 22);
            this.openToolStripMenuItem.Text = "Open";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(100, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(103, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // TopButtonsFlowLayoutPanel
            // 
            this.TopButtonsFlowLayoutPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.TopButtonsFlowLayoutPanel.BackColor = System.Drawing.Color.Transparent;
            this.TopButtonsFlowLayoutPanel.Controls.Add(this.ExitBtn);
            this.TopButtonsFlowLayoutPanel.Controls.Add(this.MaximizeBtn);
            this.TopButtonsFlowLayoutPanel.Controls.Add(this.MinimizeBtn);
            this.TopButtonsFlowLayoutPanel.Controls.Add(this.ZoomBtn);
            this.TopButtonsFlowLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.TopButtonsFlowLayoutPanel.Location = new System.Drawing.Point(539, 3);
            this.TopButtonsFlowLayoutPanel.Name = "TopButtonsFlowLayoutPanel";
            this.TopButtonsFlowLayoutPanel.Size = new System.Drawing.Size(89, 23);
            this.TopButtonsFlowLayoutPanel.TabIndex = 11;
            // 
            // VersionLabel
            // 
            this.VersionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.VersionLabel.AutoSize = true;
            this.VersionLabel.BackColor = System.Drawing.Color.White;
            this.VersionLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.VersionLabel.ForeColor = System.Drawing.Color.DarkSlateGray;
            this.VersionLabel.Location = new System.Drawing.Point(440, 10);
            this.VersionLabel.Name = "VersionLabel";
            this.VersionLabel.Size = new System.Drawing.Size(158, 14);
            this.VersionLabel.TabIndex = 3;
            this.VersionLabel.Text = "Version 3.0, build 2012.01.06XX";
            // 
            // PauseBtn
            // 
            this.PauseBtn.BackColor = System.Drawing.Color.Transparent;
            this.PauseBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.PauseBtn.Location = new System.Drawing.Point(14, 71);
            this.PauseBtn.Name = "PauseBtn";
            this.PauseBtn.Size = new System.Drawing.Size(48, 48);
            this.PauseBtn.TabIndex = 12;
            this.PauseBtn.TabStop = false;
            this.PauseBtn.EnabledChanged += new System.EventHandler(this.PauseBtn_EnabledChanged);
            this.PauseBtn.Click += new System.EventHandler(this.PauseBtn_Click);
            // 
            // FFBtn
            // 
            this.FFBtn.BackColor = System.Drawing.Color.Transparent;
            this.FFBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.FFBtn.Location = new System.Drawing.Point(206, 119);
            this.FFBtn.Name = "FFBtn";
            this.FFBtn.Size = new System.Drawing.Size(48, 24);
            this.FFBtn.TabIndex = 6;
            this.FFBtn.TabStop = false;
            this.FFBtn.Click += new System.EventHandler(this.FFBtn_Click);
            // 
            // RWBtn
            // 
            this.RWBtn.BackColor = System.Drawing.Color.Transparent;
            this.RWBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.RWBtn.Location = new System.Drawing.Point(159, 119);
            this.RWBtn.Name = "RWBtn";
            this.RWBtn.Size = new System.Drawing.Size(48, 24);
            this.RWBtn.TabIndex = 6;
            this.RWBtn.TabStop = false;
            this.RWBtn.EnabledChanged += new System.EventHandler(this.RWBtn_EnabledChanged);
            this.RWBtn.Click += new System.EventHandler(this.RWBtn_Click);
            // 
            // DurationText
            // 
            this.DurationText.AutoSize = true;
            this.DurationText.BackColor = System.Drawing.Color.Transparent;
            this.DurationText.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.DurationText.ForeColor = System.Drawing.Color.Black;
            this.DurationText.Location = new System.Drawing.Point(359, 34);
            this.DurationText.Name = "DurationText";
            this.DurationText.Size = new System.Drawing.Size(119, 21);
            this.DurationText.TabIndex = 2;
            this.DurationText.Text = "/ 00:00:00.00";
            this.DurationText.TextChanged += new System.EventHandler(this.DurationText_TextChanged);
            // 
            // TasksTimer
            // 
            this.TasksTimer.Enabled = true;
            this.TasksTimer.Interval = 1000;
            this.TasksTimer.Tick += new System.EventHandler(this.TasksTimer_Tick);
            // 
            // RecordRoomBtn
            // 
            this.RecordRoomBtn.BackColor = System.Drawing.Color.Transparent;
            this.RecordRoomBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.RecordRoomBtn.Location = new System.Drawing.Point(61, 24);
            this.RecordRoomBtn.Name = "RecordRoomBtn";
            this.RecordRoomBtn.Size = new System.Drawing.Size(48, 48);
            this.RecordRoomBtn.TabIndex = 6;
            this.RecordRoomBtn.TabStop = false;
            this.RecordRoomBtn.EnabledChanged += new System.EventHandler(this.RecordRoomBtn_EnabledChanged);
            this.RecordRoomBtn.Click += new System.EventHandler(this.RecordRoomBtn_Click);
            // 
            // Playlist
            // 
            this.Playlist.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Playlist.Controls.Add(this.TabControlPanel);
            this.Playlist.Controls.Add(this.ToolTipLabel);
            this.Playlist.Controls.Add(this.StatusBarLabel);
            this.Playlist.Controls.Add(this.AutoPlayCheckbox);
            this.Playlist.Controls.Add(this.PlayHeadsetCheckbox);
            this.Playlist.Controls.Add(this.PlayPhoneCheckbox);
            this.Playlist.Location = new System.Drawing.Point(0, 148);
            this.Playlist.Name = "Playlist";
            this.Playlist.Size = new System.Drawing.Size(640, 397);
            this.Playlist.TabIndex = 13;
            // 
            // TabControlPanel
            // 
            this.TabControlPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TabControlPanel.AutoScroll = true;
            this.TabControlPanel.BackColor = System.Drawing.Color.White;
            this.TabControlPanel.Controls.Add(this.TabControl);
            this.TabControlPanel.Location = new System.Drawing.Point(14, 15);
            this.TabControlPanel.Margin = new System.Windows.Forms.Padding(0);
            this.TabControlPanel.Name = "TabControlPanel";
            this.TabControlPanel.Size = new System.Drawing.Size(613, 356);
            this.TabControlPanel.TabIndex = 18;
            // 
            // TabControl
            // 
            this.TabControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TabControl.Controls.Add(this.QueryTabPage);
            this.TabControl.Controls.Add(this.ListTabPage);
            this.TabControl.Controls.Add(this.RecDataTabPage);
            this.TabControl.Controls.Add(this.DeviceControlTabPage);
            this.TabControl.Controls.Add(this.AdminTabPage);
            this.TabControl.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TabControl.Location = new System.Drawing.Point(0, 0);
            this.TabControl.Name = "TabControl";
            this.TabControl.SelectedIndex = 0;
            this.TabControl.Size = new System.Drawing.Size(610, 355);
            this.TabControl.TabIndex = 6;
            this.TabControl.SelectedIndexChanged += new System.EventHandler(this.TabControl_SelectedIndexChanged);
            // 
            // QueryTabPage
            // 
            this.QueryTabPage.Controls.Add(this.DeleteQueryBtn);
            this.QueryTabPage.Controls.Add(this.SaveQueryBtn);
            this.QueryTabPage.Controls.Add(this.Separator9);
            this.QueryTabPage.Controls.Add(this.ExecuteQueryBtn);
            this.QueryTabPage.Controls.Add(this.QueryPanel);
            this.QueryTabPage.Controls.Add(this.QueriesGridView);
            this.QueryTabPage.Controls.Add(this.SaveQueryTextBox);
            this.QueryTabPage.Controls.Add(this.SaveQueryLabel);
            this.QueryTabPage.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.QueryTabPage.Location = new System.Drawing.Point(4, 22);
            this.QueryTabPage.Name = "QueryTabPage";
            this.QueryTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.QueryTabPage.Size = new System.Drawing.Size(602, 329);
            this.QueryTabPage.TabIndex = 5;
            this.QueryTabPage.Text = "Query";
            this.QueryTabPage.UseVisualStyleBackColor = true;
            // 
            // DeleteQueryBtn
            // 
            this.DeleteQueryBtn.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.DeleteQueryBtn.BackColor = System.Drawing.Color.Transparent;
            this.DeleteQueryBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.DeleteQueryBtn.Location = new System.Drawing.Point(564, 36);
            this.DeleteQueryBtn.Name = "DeleteQueryBtn";
            this.DeleteQueryBtn.Size = new System.Drawing.Size(32, 32);
            this.DeleteQueryBtn.TabIndex = 25;
            this.DeleteQueryBtn.TabStop = false;
            this.DeleteQueryBtn.Click += new System.EventHandler(this.DeleteQueryBtn_Click);
            // 
            // SaveQueryBtn
            // 
            this.SaveQueryBtn.BackColor = System.Drawing.Color.Transparent;
            this.SaveQueryBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.SaveQueryBtn.Location = new System.Drawing.Point(384, 291);
            this.SaveQueryBtn.Name = "SaveQueryBtn";
            this.SaveQueryBtn.Size = new System.Drawing.Size(32, 32);
            this.SaveQueryBtn.TabIndex = 24;
            this.SaveQueryBtn.TabStop = false;
            this.SaveQueryBtn.Click += new System.EventHandler(this.SaveQueryBtn_Click);
            // 
            // Separator9
            // 
            this.Separator9.Location = new System.Drawing.Point(5, 27);
            this.Separator9.Name = "Separator9";
            this.Separator9.Size = new System.Drawing.Size(591, 7);
            this.Separator9.TabIndex = 23;
            this.Separator9.TabStop = false;
            // 
            // ExecuteQueryBtn
            // 
            this.ExecuteQueryBtn.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.ExecuteQueryBtn.Location = new System.Drawing.Point(483, 2);
            this.ExecuteQueryBtn.Name = "ExecuteQueryBtn";
            this.ExecuteQueryBtn.Size = new System.Drawing.Size(113, 23);
            this.ExecuteQueryBtn.TabIndex = 22;
            this.ExecuteQueryBtn.Text = "Execute Query";
            this.ExecuteQueryBtn.UseVisualStyleBackColor = true;
            this.ExecuteQueryBtn.Click += new System.EventHandler(this.ExecuteQueryBtn_Click);
            // 
            // QueryPanel
            // 
            this.QueryPanel.Controls.Add(this.ClearQueryBtn);
            this.QueryPanel.Controls.Add(this.TypeComboBox);
            this.QueryPanel.Controls.Add(this.BookmarkContainsTextBox);
            this.QueryPanel.Controls.Add(this.SourceContainsTextBox);
            this.QueryPanel.Controls.Add(this.SubjectContainsTextBox);
            this.QueryPanel.Controls.Add(this.FileNameContainsTextBox);
            this.QueryPanel.Controls.Add(this.DatePicker2);
            this.QueryPanel.Controls.Add(this.LengthPicker2);
            this.QueryPanel.Controls.Add(this.LengthPicker1);
            this.QueryPanel.Controls.Add(this.TimePicker2);
            this.QueryPanel.Controls.Add(this.TimePicker1);
            this.QueryPanel.Controls.Add(this.BetweenLengthsAndLabel);
            this.QueryPanel.Controls.Add(this.DatePicker1);
            this.QueryPanel.Controls.Add(this.BetweenHoursAndLabel);
            this.QueryPanel.Controls.Add(this.BetweenDatesAndLabel);
            this.QueryPanel.Controls.Add(this.BookmarkContainsCheckbox);
            this.QueryPanel.Controls.Add(this.TypeCheckbox);
            this.QueryPanel.Controls.Add(this.SourceContainsCheckbox);
            this.QueryPanel.Controls.Add(this.SubjectContainsCheckbox);
            this.QueryPanel.Controls.Add(this.FileNameContainsCheckbox);
            this.QueryPanel.Controls.Add(this.BetweenLengthCheckbox);
            this.QueryPanel.Controls.Add(this.QueryHeader);
            this.QueryPanel.Controls.Add(this.BetweenHoursCheckbox);
            this.QueryPanel.Controls.Add(this.QueryTodayCheckbox);
            this.QueryPanel.Controls.Add(this.BetweenDatesCheckbox);
            this.QueryPanel.Location = new System.Drawing.Point(0, 122);
            this.QueryPanel.Name = "QueryPanel";
            this.QueryPanel.Size = new System.Drawing.Size(596, 165);
            this.QueryPanel.TabIndex = 10;
            // 
            // ClearQueryBtn
            // 
            this.ClearQueryBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ClearQueryBtn.BackColor = System.Drawing.Color.Transparent;
            this.ClearQueryBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ClearQueryBtn.Location = new System.Drawing.Point(563, 27);
            this.ClearQueryBtn.Name = "ClearQueryBtn";
            this.ClearQueryBtn.Size = new System.Drawing.Size(32, 32);
            this.ClearQueryBtn.TabIndex = 20;
            this.ClearQueryBtn.TabStop = false;
            this.ClearQueryBtn.Click += new System.EventHandler(this.ClearQueryBtn_Click);
            // 
            // TypeComboBox
            // 
            this.TypeComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.TypeComboBox.ForeColor = System.Drawing.Color.MidnightBlue;
            this.TypeComboBox.FormattingEnabled = true;
            this.TypeComboBox.Items.AddRange(new object[] {
            "Phone",
            "Room"});
            this.TypeComboBox.Location = new System.Drawing.Point(445, 117);
            this.TypeComboBox.Name = "TypeComboBox";
            this.TypeComboBox.Size = new System.Drawing.Size(150, 21);
            this.TypeComboBox.TabIndex = 18;
            // 
            // BookmarkContainsTextBox
            // 
            this.BookmarkContainsTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BookmarkContainsTextBox.ForeColor = System.Drawing.Color.MidnightBlue;
            this.BookmarkContainsTextBox.Location = new System.Drawing.Point(146, 141);
            this.BookmarkContainsTextBox.Name = "BookmarkContainsTextBox";
            this.BookmarkContainsTextBox.Size = new System.Drawing.Size(449, 21);
            this.BookmarkContainsTextBox.TabIndex = 20;
            // 
            // SourceContainsTextBox
            // 
            this.SourceContainsTextBox.ForeColor = System.Drawing.Color.MidnightBlue;
            this.SourceContainsTextBox.Location = new System.Drawing.Point(146, 117);
            this.SourceContainsTextBox.Name = "SourceContainsTextBox";
            this.SourceContainsTextBox.Size = new System.Drawing.Size(163, 21);
            this.SourceContainsTextBox.TabIndex = 16;
            // 
            // SubjectContainsTextBox
            // 
            this.SubjectContainsTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.SubjectContainsTextBox.ForeColor = System.Drawing.Color.MidnightBlue;
            this.SubjectContainsTextBox.Location = new System.Drawing.Point(445, 93);
            this.SubjectContainsTextBox.Name = "SubjectContainsTextBox";
            this.SubjectContainsTextBox.Size = new System.Drawing.Size(150, 21);
            this.SubjectContainsTextBox.TabIndex = 14;
            // 
            // FileNameContainsTextBox
            // 
            this.FileNameContainsTextBox.ForeColor = System.Drawing.Color.MidnightBlue;
            this.FileNameContainsTextBox.Location = new System.Drawing.Point(146, 93);
            this.FileNameContainsTextBox.Name = "FileNameContainsTextBox";
            this.FileNameContainsTextBox.Size = new System.Drawing.Size(163, 21);
            this.FileNameContainsTextBox.TabIndex = 12;
            // 
            // DatePicker2
            // 
            this.DatePicker2.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.DatePicker2.Location = new System.Drawing.Point(284, 22);
            this.DatePicker2.Name = "DatePicker2";
            this.DatePicker2.Size = new System.Drawing.Size(96, 21);
            this.DatePicker2.TabIndex = 3;
            // 
            // LengthPicker2
            // 
            this.LengthPicker2.CustomFormat = "HH:mm:ss";
            this.LengthPicker2.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.LengthPicker2.Location = new System.Drawing.Point(284, 70);
            this.LengthPicker2.Name = "LengthPicker2";
            this.LengthPicker2.ShowUpDown = true;
            this.LengthPicker2.Size = new System.Drawing.Size(96, 21);
            this.LengthPicker2.TabIndex = 10;
            this.LengthPicker2.Value = new System.DateTime(2009, 5, 28, 0, 0, 0, 0);
            // 
            // LengthPicker1
            // 
            this.LengthPicker1.CustomFormat = "HH:mm:ss";
            this.LengthPicker1.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.LengthPicker1.Location = new System.Drawing.Point(146, 70);
            this.LengthPicker1.Name = "LengthPicker1";
            this.LengthPicker1.ShowUpDown = true;
            this.LengthPicker1.Size = new System.Drawing.Size(98, 21);
            this.LengthPicker1.TabIndex = 9;
            this.LengthPicker1.Value = new System.DateTime(2009, 5, 28, 0, 0, 0, 0);
            // 
            // TimePicker2
            // 
            this.TimePicker2.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.TimePicker2.Location = new System.Drawing.Point(284, 46);
            this.TimePicker2.Name = "TimePicker2";
            this.TimePicker2.ShowUpDown = true;
            this.TimePicker2.Size = new System.Drawing.Size(96, 21);
            this.TimePicker2.TabIndex = 7;
            // 
            // TimePicker1
            // 
            this.TimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.TimePicker1.Location = new System.Drawing.Point(146, 46);
            this.TimePicker1.Name = "TimePicker1";
            this.TimePicker1.ShowUpDown = true;
            this.TimePicker1.Size = new System.Drawing.Size(98, 21);
            this.TimePicker1.TabIndex = 6;
            // 
            // BetweenLengthsAndLabel
            // 
            this.BetweenLengthsAndLabel.AutoSize = true;
            this.BetweenLengthsAndLabel.Location = new System.Drawing.Point(250, 74);
            this.BetweenLengthsAndLabel.Name = "BetweenLengthsAndLabel";
            this.BetweenLengthsAndLabel.Size = new System.Drawing.Size(28, 13);
            this.BetweenLengthsAndLabel.TabIndex = 1;
            this.BetweenLengthsAndLabel.Text = "and";
            // 
            // DatePicker1
            // 
            this.DatePicker1.CalendarForeColor = System.Drawing.SystemColors.Desktop;
            this.DatePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.DatePicker1.Location = new System.Drawing.Point(146, 22);
            this.DatePicker1.Name = "DatePicker1";
            this.DatePicker1.Size = new System.Drawing.Size(98, 21);
            this.DatePicker1.TabIndex = 2;
            // 
            // BetweenHoursAndLabel
            // 
            this.BetweenHoursAndLabel.AutoSize = true;
            this.BetweenHoursAndLabel.Location = new System.Drawing.Point(250, 50);
            this.BetweenHoursAndLabel.Name = "BetweenHoursAndLabel";
            this.BetweenHoursAndLabel.Size = new System.Drawing.Size(28, 13);
            this.BetweenHoursAndLabel.TabIndex = 1;
            this.BetweenHoursAndLabel.Text = "and";
            // 
            // BetweenDatesAndLabel
            // 
            this.BetweenDatesAndLabel.AutoSize = true;
            this.BetweenDatesAndLabel.Location = new System.Drawing.Point(250, 26);
            this.BetweenDatesAndLabel.Name = "BetweenDatesAndLabel";
            this.BetweenDatesAndLabel.Size = new System.Drawing.Size(28, 13);
            this.BetweenDatesAndLabel.TabIndex = 1;
            this.BetweenDatesAndLabel.Text = "and";
            // 
            // BookmarkContainsCheckbox
            // 
            this.BookmarkContainsCheckbox.AutoSize = true;
            this.BookmarkContainsCheckbox.Location = new System.Drawing.Point(5, 145);
            this.BookmarkContainsCheckbox.Name = "BookmarkContainsCheckbox";
            this.BookmarkContainsCheckbox.Size = new System.Drawing.Size(139, 17);
            this.BookmarkContainsCheckbox.TabIndex = 19;
            this.BookmarkContainsCheckbox.Text = "Bookmark Contains:";
            this.BookmarkContainsCheckbox.UseVisualStyleBackColor = true;
            // 
            // TypeCheckbox
            // 
            this.TypeCheckbox.AutoSize = true;
            this.TypeCheckbox.Location = new System.Drawing.Point(315, 121);
            this.TypeCheckbox.Name = "TypeCheckbox";
            this.TypeCheckbox.Size = new System.Drawing.Size(57, 17);
            this.TypeCheckbox.TabIndex = 17;
            this.TypeCheckbox.Text = "Type:";
            this.TypeCheckbox.UseVisualStyleBackColor = true;
            // 
            // SourceContainsCheckbox
            // 
            this.SourceContainsCheckbox.AutoSize = true;
            this.InitializeComponentPart2();
            this.InitializeComponentPart3();
            this.InitializeComponentPart4();
        }
    }
}
