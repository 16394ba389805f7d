/*
 * Lays out the general, user, role and centralized-profile settings controls and wires their
 * change handlers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using Microsoft.DirectX.AudioVideoPlayback;
using USBRecorder;

namespace WavPlayer
{
	public partial class Player : Form
	{
		/// <summary>
		/// Never constructs these controls, so they must already exist before this runs.
		/// </summary>
		private void InitializeComponentPart3()
		{
			System.Windows.Forms.DataGridViewCellStyle DataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle DataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle DataGridViewCellStyle14 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle DataGridViewCellStyle15 = new System.Windows.Forms.DataGridViewCellStyle();

			this.BackupToLabel.Name = "BackupToLabel";
			this.BackupToLabel.Size = new System.Drawing.Size(66, 13);
			this.BackupToLabel.TabIndex = 10;
			this.BackupToLabel.Text = "Backup to:";

			this.MainDataLocationLabel.AutoSize = true;
			this.MainDataLocationLabel.Location = new System.Drawing.Point(4, 66);
			this.MainDataLocationLabel.Name = "MainDataLocationLabel";
			this.MainDataLocationLabel.Size = new System.Drawing.Size(118, 13);
			this.MainDataLocationLabel.TabIndex = 10;
			this.MainDataLocationLabel.Text = "Main Data Location:";

			this.GlobalFTPUserNameTextBox.BackColor = System.Drawing.Color.White;
			this.GlobalFTPUserNameTextBox.Location = new System.Drawing.Point(165, 204);
			this.GlobalFTPUserNameTextBox.Name = "GlobalFTPUserNameTextBox";
			this.GlobalFTPUserNameTextBox.Size = new System.Drawing.Size(108, 21);
			this.GlobalFTPUserNameTextBox.TabIndex = 12;
			this.GlobalFTPUserNameTextBox.Tag = "GlobalFTPUserName";
			this.GlobalFTPUserNameTextBox.TextChanged += new System.EventHandler(this.GeneralTextBox_TextChanged);

			this.HostIDTextBox.BackColor = System.Drawing.Color.White;
			this.HostIDTextBox.Location = new System.Drawing.Point(393, 244);
			this.HostIDTextBox.Name = "HostIDTextBox";
			this.HostIDTextBox.ReadOnly = true;
			this.HostIDTextBox.Size = new System.Drawing.Size(186, 21);
			this.HostIDTextBox.TabIndex = 15;
			this.HostIDTextBox.Tag = "";

			this.GlobalFTPServerLabel.AutoSize = true;
			this.GlobalFTPServerLabel.Location = new System.Drawing.Point(22, 182);
			this.GlobalFTPServerLabel.Name = "GlobalFTPServerLabel";
			this.GlobalFTPServerLabel.Size = new System.Drawing.Size(103, 13);
			this.GlobalFTPServerLabel.TabIndex = 10;
			this.GlobalFTPServerLabel.Text = "FTP Server/Path:";

			this.GlobalFTPServerTextBox.BackColor = System.Drawing.Color.White;
			this.GlobalFTPServerTextBox.Location = new System.Drawing.Point(165, 179);
			this.GlobalFTPServerTextBox.Name = "GlobalFTPServerTextBox";
			this.GlobalFTPServerTextBox.Size = new System.Drawing.Size(219, 21);
			this.GlobalFTPServerTextBox.TabIndex = 10;
			this.GlobalFTPServerTextBox.Tag = "GlobalFTPServer";
			this.GlobalFTPServerTextBox.TextChanged += new System.EventHandler(this.GeneralTextBox_TextChanged);

			this.GlobalFTPPathTextBox.BackColor = System.Drawing.Color.White;
			this.GlobalFTPPathTextBox.Location = new System.Drawing.Point(390, 179);
			this.GlobalFTPPathTextBox.Name = "GlobalFTPPathTextBox";
			this.GlobalFTPPathTextBox.Size = new System.Drawing.Size(189, 21);
			this.GlobalFTPPathTextBox.TabIndex = 11;
			this.GlobalFTPPathTextBox.Tag = "GlobalFTPPath";
			this.GlobalFTPPathTextBox.TextChanged += new System.EventHandler(this.GeneralTextBox_TextChanged);

			this.GlobalFTPPasswordTextBox.BackColor = System.Drawing.Color.White;
			this.GlobalFTPPasswordTextBox.Location = new System.Drawing.Point(279, 204);
			this.GlobalFTPPasswordTextBox.Name = "GlobalFTPPasswordTextBox";
			this.GlobalFTPPasswordTextBox.PasswordChar = '*';
			this.GlobalFTPPasswordTextBox.Size = new System.Drawing.Size(105, 21);
			this.GlobalFTPPasswordTextBox.TabIndex = 13;
			this.GlobalFTPPasswordTextBox.Tag = "GlobalFTPPassword";
			this.GlobalFTPPasswordTextBox.TextChanged += new System.EventHandler(this.GeneralTextBox_TextChanged);

			this.AutoBackupCheckbox.AutoSize = true;
			this.AutoBackupCheckbox.Location = new System.Drawing.Point(6, 128);
			this.AutoBackupCheckbox.Name = "AutoBackupCheckbox";
			this.AutoBackupCheckbox.Size = new System.Drawing.Size(129, 17);
			this.AutoBackupCheckbox.TabIndex = 8;
			this.AutoBackupCheckbox.Tag = "AutoBackup";
			this.AutoBackupCheckbox.Text = "Automatic Backup";
			this.AutoBackupCheckbox.UseVisualStyleBackColor = true;
			this.AutoBackupCheckbox.CheckedChanged += new System.EventHandler(this.GeneralCheckbox_CheckedChanged);

			this.EnableFTPOperationCheckbox.AutoSize = true;
			this.EnableFTPOperationCheckbox.Location = new System.Drawing.Point(6, 160);
			this.EnableFTPOperationCheckbox.Name = "EnableFTPOperationCheckbox";
			this.EnableFTPOperationCheckbox.Size = new System.Drawing.Size(145, 17);
			this.EnableFTPOperationCheckbox.TabIndex = 9;
			this.EnableFTPOperationCheckbox.Tag = "EnableFTPOperation";
			this.EnableFTPOperationCheckbox.Text = "Enable FTP Operation";
			this.EnableFTPOperationCheckbox.UseVisualStyleBackColor = true;
			this.EnableFTPOperationCheckbox.CheckedChanged += new System.EventHandler(this.GeneralCheckbox_CheckedChanged);

			this.BackupFolderTextBox.BackColor = System.Drawing.Color.White;
			this.BackupFolderTextBox.Location = new System.Drawing.Point(145, 87);
			this.BackupFolderTextBox.Name = "BackupFolderTextBox";
			this.BackupFolderTextBox.Size = new System.Drawing.Size(346, 21);
			this.BackupFolderTextBox.TabIndex = 5;
			this.BackupFolderTextBox.Tag = "BackupFolder";
			this.BackupFolderTextBox.TextChanged += new System.EventHandler(this.GeneralTextBox_TextChanged);

			this.MainDataLocationTextBox.BackColor = System.Drawing.Color.White;
			this.MainDataLocationTextBox.Location = new System.Drawing.Point(145, 63);
			this.MainDataLocationTextBox.Name = "MainDataLocationTextBox";
			this.MainDataLocationTextBox.Size = new System.Drawing.Size(346, 21);
			this.MainDataLocationTextBox.TabIndex = 2;
			this.MainDataLocationTextBox.Tag = "MainDataLocation";

			this.GeneralServerTextBox.BackColor = System.Drawing.Color.White;
			this.GeneralServerTextBox.Location = new System.Drawing.Point(107, 349);
			this.GeneralServerTextBox.Name = "GeneralServerTextBox";
			this.GeneralServerTextBox.Size = new System.Drawing.Size(367, 21);
			this.GeneralServerTextBox.TabIndex = 5;
			this.GeneralServerTextBox.Tag = "GeneralServer";
			this.GeneralServerTextBox.Visible = false;
			this.GeneralServerTextBox.TextChanged += new System.EventHandler(this.GeneralTextBox_TextChanged);

			this.AutoStartMultipleInstancesCheckbox.AutoSize = true;
			this.AutoStartMultipleInstancesCheckbox.Location = new System.Drawing.Point(6, 31);
			this.AutoStartMultipleInstancesCheckbox.Name = "AutoStartMultipleInstancesCheckbox";
			this.AutoStartMultipleInstancesCheckbox.Size = new System.Drawing.Size(400, 17);
			this.AutoStartMultipleInstancesCheckbox.TabIndex = 1;
			this.AutoStartMultipleInstancesCheckbox.Tag = "AutoStartMultipleInstances";
			this.AutoStartMultipleInstancesCheckbox.Text = "Automatically start multiple instances (one per connected device)";
			this.AutoStartMultipleInstancesCheckbox.UseVisualStyleBackColor = true;
			this.AutoStartMultipleInstancesCheckbox.CheckedChanged += new System.EventHandler(this.GeneralCheckbox_CheckedChanged);

			this.LoginNeededCheckbox.AutoSize = true;
			this.LoginNeededCheckbox.Location = new System.Drawing.Point(6, 8);
			this.LoginNeededCheckbox.Name = "LoginNeededCheckbox";
			this.LoginNeededCheckbox.Size = new System.Drawing.Size(101, 17);
			this.LoginNeededCheckbox.TabIndex = 1;
			this.LoginNeededCheckbox.Tag = "LoginNeeded";
			this.LoginNeededCheckbox.Text = "Login Needed";
			this.LoginNeededCheckbox.UseVisualStyleBackColor = true;
			this.LoginNeededCheckbox.CheckedChanged += new System.EventHandler(this.GeneralCheckbox_CheckedChanged);

			this.EnableForeignIntegrationCheckbox.AutoSize = true;
			this.EnableForeignIntegrationCheckbox.Location = new System.Drawing.Point(336, 378);
			this.EnableForeignIntegrationCheckbox.Name = "EnableForeignIntegrationCheckbox";
			this.EnableForeignIntegrationCheckbox.Size = new System.Drawing.Size(176, 17);
			this.EnableForeignIntegrationCheckbox.TabIndex = 3;
			this.EnableForeignIntegrationCheckbox.Tag = "EnableForeign Integration";
			this.EnableForeignIntegrationCheckbox.Visible = false;
			this.EnableForeignIntegrationCheckbox.Text = "Enable Foreign Integration";
			this.EnableForeignIntegrationCheckbox.UseVisualStyleBackColor = true;
			this.EnableForeignIntegrationCheckbox.CheckedChanged += new System.EventHandler(this.GeneralCheckbox_CheckedChanged);

			this.UsersTabPage.Controls.Add(this.UseUserBeforeLogin);
			this.UsersTabPage.Controls.Add(this.UserTabControl);
			this.UsersTabPage.Controls.Add(this.UsersGrid);
			this.UsersTabPage.Location = new System.Drawing.Point(4, 22);
			this.UsersTabPage.Name = "UsersTabPage";
			this.UsersTabPage.Padding = new System.Windows.Forms.Padding(3);
			this.UsersTabPage.Size = new System.Drawing.Size(585, 290);
			this.UsersTabPage.TabIndex = 1;
			this.UsersTabPage.Text = "Users";
			this.UsersTabPage.UseVisualStyleBackColor = true;

			this.UseUserBeforeLogin.AutoSize = true;
			this.UseUserBeforeLogin.Location = new System.Drawing.Point(417, 87);
			this.UseUserBeforeLogin.Name = "UseUserBeforeLogin";
			this.UseUserBeforeLogin.Size = new System.Drawing.Size(169, 17);
			this.UseUserBeforeLogin.TabIndex = 19;
			this.UseUserBeforeLogin.Tag = "CloseToTray";
			this.UseUserBeforeLogin.Text = "Use this user before login";
			this.UseUserBeforeLogin.UseVisualStyleBackColor = true;
			this.UseUserBeforeLogin.CheckedChanged += new System.EventHandler(this.UseUserBeforeLogin_CheckedChanged);

			this.UserTabControl.Controls.Add(this.UserProfileTabPage);
			this.UserTabControl.Controls.Add(this.UserSettingsTabPage);
			this.UserTabControl.Location = new System.Drawing.Point(5, 89);
			this.UserTabControl.Name = "UserTabControl";
			this.UserTabControl.SelectedIndex = 0;
			this.UserTabControl.Size = new System.Drawing.Size(577, 195);
			this.UserTabControl.TabIndex = 10;

			this.UserProfileTabPage.Controls.Add(this.UserPasswordLabel);
			this.UserProfileTabPage.Controls.Add(this.PasswordTextBox);
			this.UserProfileTabPage.Controls.Add(this.EmailPasswordTextBox);
			this.UserProfileTabPage.Controls.Add(this.UserPathTextBox);
			this.UserProfileTabPage.Controls.Add(this.SMTPServerTextBox);
			this.UserProfileTabPage.Controls.Add(this.EmailAddressTextBox);
			this.UserProfileTabPage.Controls.Add(this.UserPathLabel);
			this.UserProfileTabPage.Controls.Add(this.UserPathChooseBtn);
			this.UserProfileTabPage.Controls.Add(this.EmailPasswordLabel);
			this.UserProfileTabPage.Controls.Add(this.Separator3);
			this.UserProfileTabPage.Controls.Add(this.SMTPServerLabel);
			this.UserProfileTabPage.Controls.Add(this.Separator4);
			this.UserProfileTabPage.Controls.Add(this.EmailAddressLabel);
			this.UserProfileTabPage.Controls.Add(this.FTPUserNameLabel);
			this.UserProfileTabPage.Controls.Add(this.CustomFTPSettingsCheckbox);
			this.UserProfileTabPage.Controls.Add(this.FTPServerLabel);
			this.UserProfileTabPage.Controls.Add(this.FTPPasswordTextBox);
			this.UserProfileTabPage.Controls.Add(this.FTPPathTextBox);
			this.UserProfileTabPage.Controls.Add(this.FTPUserNameTextBox);
			this.UserProfileTabPage.Controls.Add(this.FTPServerTextBox);
			this.UserProfileTabPage.Location = new System.Drawing.Point(4, 22);
			this.UserProfileTabPage.Name = "UserProfileTabPage";
			this.UserProfileTabPage.Padding = new System.Windows.Forms.Padding(3);
			this.UserProfileTabPage.Size = new System.Drawing.Size(569, 169);
			this.UserProfileTabPage.TabIndex = 0;
			this.UserProfileTabPage.Text = "Profile";
			this.UserProfileTabPage.UseVisualStyleBackColor = true;

			this.UserPasswordLabel.AutoSize = true;
			this.UserPasswordLabel.Location = new System.Drawing.Point(2, 12);
			this.UserPasswordLabel.Name = "UserPasswordLabel";
			this.UserPasswordLabel.Size = new System.Drawing.Size(64, 13);
			this.UserPasswordLabel.TabIndex = 4;
			this.UserPasswordLabel.Text = "Password:";

			this.PasswordTextBox.BackColor = System.Drawing.Color.White;
			this.PasswordTextBox.Location = new System.Drawing.Point(68, 9);
			this.PasswordTextBox.Name = "PasswordTextBox";
			this.PasswordTextBox.PasswordChar = '*';
			this.PasswordTextBox.Size = new System.Drawing.Size(141, 21);
			this.PasswordTextBox.TabIndex = 2;
			this.PasswordTextBox.Tag = "Password";
			this.PasswordTextBox.TextChanged += new System.EventHandler(this.UserTextBox_TextChanged);

			this.EmailPasswordTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right))));
			this.EmailPasswordTextBox.BackColor = System.Drawing.Color.White;
			this.EmailPasswordTextBox.Location = new System.Drawing.Point(285, 50);
			this.EmailPasswordTextBox.Name = "EmailPasswordTextBox";
			this.EmailPasswordTextBox.PasswordChar = '*';
			this.EmailPasswordTextBox.Size = new System.Drawing.Size(81, 21);
			this.EmailPasswordTextBox.TabIndex = 6;
			this.EmailPasswordTextBox.Tag = "EmailPassword";
			this.EmailPasswordTextBox.TextChanged += new System.EventHandler(this.UserTextBox_TextChanged);

			this.UserPathTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right))));
			this.UserPathTextBox.BackColor = System.Drawing.Color.White;
			this.UserPathTextBox.Location = new System.Drawing.Point(285, 9);
			this.UserPathTextBox.Name = "UserPathTextBox";
			this.UserPathTextBox.Size = new System.Drawing.Size(200, 21);
			this.UserPathTextBox.TabIndex = 3;
			this.UserPathTextBox.Tag = "UserPath";
			this.UserPathTextBox.Leave += new System.EventHandler(this.UserPathTextBox_Leave);

			this.SMTPServerTextBox.BackColor = System.Drawing.Color.White;
			this.SMTPServerTextBox.Location = new System.Drawing.Point(454, 50);
			this.SMTPServerTextBox.Name = "SMTPServerTextBox";
			this.SMTPServerTextBox.Size = new System.Drawing.Size(109, 21);
			this.SMTPServerTextBox.TabIndex = 7;
			this.SMTPServerTextBox.Tag = "SMTPServer";
			this.SMTPServerTextBox.TextChanged += new System.EventHandler(this.UserTextBox_TextChanged);

			this.EmailAddressTextBox.BackColor = System.Drawing.Color.White;
			this.EmailAddressTextBox.Location = new System.Drawing.Point(68, 50);
			this.EmailAddressTextBox.Name = "EmailAddressTextBox";
			this.EmailAddressTextBox.Size = new System.Drawing.Size(141, 21);
			this.EmailAddressTextBox.TabIndex = 5;
			this.EmailAddressTextBox.Tag = "EmailAddress";
			this.EmailAddressTextBox.TextChanged += new System.EventHandler(this.UserTextBox_TextChanged);

			this.UserPathLabel.AutoSize = true;
			this.UserPathLabel.Location = new System.Drawing.Point(215, 12);
			this.UserPathLabel.Name = "UserPathLabel";
			this.UserPathLabel.Size = new System.Drawing.Size(65, 13);
			this.UserPathLabel.TabIndex = 4;
			this.UserPathLabel.Text = "User Path:";

			this.UserPathChooseBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.UserPathChooseBtn.Location = new System.Drawing.Point(491, 9);
			this.UserPathChooseBtn.Name = "UserPathChooseBtn";
			this.UserPathChooseBtn.Size = new System.Drawing.Size(72, 23);
			this.UserPathChooseBtn.TabIndex = 4;
			this.UserPathChooseBtn.Text = "Select...";
			this.UserPathChooseBtn.UseVisualStyleBackColor = true;
			this.UserPathChooseBtn.Click += new System.EventHandler(this.UserPathChooseBtn_Click);

			this.EmailPasswordLabel.AutoSize = true;
			this.EmailPasswordLabel.Location = new System.Drawing.Point(215, 55);
			this.EmailPasswordLabel.Name = "EmailPasswordLabel";
			this.EmailPasswordLabel.Size = new System.Drawing.Size(64, 13);
			this.EmailPasswordLabel.TabIndex = 4;
			this.EmailPasswordLabel.Text = "Password:";

			this.Separator3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right))));
			this.Separator3.Location = new System.Drawing.Point(5, 36);
			this.Separator3.Name = "Separator3";
			this.Separator3.Size = new System.Drawing.Size(557, 7);
			this.Separator3.TabIndex = 15;
			this.Separator3.TabStop = false;

			this.SMTPServerLabel.AutoSize = true;
			this.SMTPServerLabel.Location = new System.Drawing.Point(369, 55);
			this.SMTPServerLabel.Name = "SMTPServerLabel";
			this.SMTPServerLabel.Size = new System.Drawing.Size(82, 13);
			this.SMTPServerLabel.TabIndex = 4;
			this.SMTPServerLabel.Text = "SMTP Server:";

			this.Separator4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right))));
			this.Separator4.Location = new System.Drawing.Point(5, 77);
			this.Separator4.Name = "Separator4";
			this.Separator4.Size = new System.Drawing.Size(557, 7);
			this.Separator4.TabIndex = 15;
			this.Separator4.TabStop = false;

			this.EmailAddressLabel.AutoSize = true;
			this.EmailAddressLabel.Location = new System.Drawing.Point(2, 55);
			this.EmailAddressLabel.Name = "EmailAddressLabel";
			this.EmailAddressLabel.Size = new System.Drawing.Size(40, 13);
			this.EmailAddressLabel.TabIndex = 4;
			this.EmailAddressLabel.Text = "Email:";

			this.FTPUserNameLabel.AutoSize = true;
			this.FTPUserNameLabel.Location = new System.Drawing.Point(21, 144);
			this.FTPUserNameLabel.Name = "FTPUserNameLabel";
			this.FTPUserNameLabel.Size = new System.Drawing.Size(128, 13);
			this.FTPUserNameLabel.TabIndex = 4;
			this.FTPUserNameLabel.Text = "Username/Password:";

			this.CustomFTPSettingsCheckbox.AutoSize = true;
			this.CustomFTPSettingsCheckbox.Location = new System.Drawing.Point(5, 90);
			this.CustomFTPSettingsCheckbox.Name = "CustomFTPSettingsCheckbox";
			this.CustomFTPSettingsCheckbox.Size = new System.Drawing.Size(164, 17);
			this.CustomFTPSettingsCheckbox.TabIndex = 17;
			this.CustomFTPSettingsCheckbox.Tag = "CustomFTPSettings";
			this.CustomFTPSettingsCheckbox.Text = "Use custom FTP settings";
			this.CustomFTPSettingsCheckbox.UseVisualStyleBackColor = true;
			this.CustomFTPSettingsCheckbox.CheckedChanged += new System.EventHandler(this.UserCheckbox_CheckedChanged);

			this.FTPServerLabel.AutoSize = true;
			this.FTPServerLabel.Location = new System.Drawing.Point(21, 116);
			this.FTPServerLabel.Name = "FTPServerLabel";
			this.FTPServerLabel.Size = new System.Drawing.Size(103, 13);
			this.FTPServerLabel.TabIndex = 4;
			this.FTPServerLabel.Text = "FTP Server/Path:";

			this.FTPPasswordTextBox.BackColor = System.Drawing.Color.White;
			this.FTPPasswordTextBox.Location = new System.Drawing.Point(273, 141);
			this.FTPPasswordTextBox.Name = "FTPPasswordTextBox";
			this.FTPPasswordTextBox.PasswordChar = '*';
			this.FTPPasswordTextBox.Size = new System.Drawing.Size(104, 21);
			this.FTPPasswordTextBox.TabIndex = 21;
			this.FTPPasswordTextBox.Tag = "FTPPassword";
			this.FTPPasswordTextBox.TextChanged += new System.EventHandler(this.UserTextBox_TextChanged);

			this.FTPPathTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right))));
			this.FTPPathTextBox.BackColor = System.Drawing.Color.White;
			this.FTPPathTextBox.Location = new System.Drawing.Point(383, 113);
			this.FTPPathTextBox.Name = "FTPPathTextBox";
			this.FTPPathTextBox.Size = new System.Drawing.Size(179, 21);
			this.FTPPathTextBox.TabIndex = 19;
			this.FTPPathTextBox.Tag = "FTPPath";
			this.FTPPathTextBox.TextChanged += new System.EventHandler(this.UserTextBox_TextChanged);

			this.FTPUserNameTextBox.BackColor = System.Drawing.Color.White;
			this.FTPUserNameTextBox.Location = new System.Drawing.Point(163, 141);
			this.FTPUserNameTextBox.Name = "FTPUserNameTextBox";
			this.FTPUserNameTextBox.Size = new System.Drawing.Size(104, 21);
			this.FTPUserNameTextBox.TabIndex = 20;
			this.FTPUserNameTextBox.Tag = "FTPUserName";
			this.FTPUserNameTextBox.TextChanged += new System.EventHandler(this.UserTextBox_TextChanged);

			this.FTPServerTextBox.BackColor = System.Drawing.Color.White;
			this.FTPServerTextBox.Location = new System.Drawing.Point(163, 113);
			this.FTPServerTextBox.Name = "FTPServerTextBox";
			this.FTPServerTextBox.Size = new System.Drawing.Size(214, 21);
			this.FTPServerTextBox.TabIndex = 18;
			this.FTPServerTextBox.Tag = "FTPServer";
			this.FTPServerTextBox.TextChanged += new System.EventHandler(this.UserTextBox_TextChanged);

			this.UserSettingsTabPage.Controls.Add(this.SensitivityRoomLabel);
			this.UserSettingsTabPage.Controls.Add(this.RoomVoiceActivationStartEndLabel);
			this.UserSettingsTabPage.Controls.Add(this.DontUpdateListCheckbox);
			this.UserSettingsTabPage.Controls.Add(this.HideFilesCheckbox);
			this.UserSettingsTabPage.Controls.Add(this.CompressToMP3Checkbox);
			this.UserSettingsTabPage.Controls.Add(this.ViewListLIFOCheckbox);
			this.UserSettingsTabPage.Controls.Add(this.SensitivityRoomTextBox);
			this.UserSettingsTabPage.Controls.Add(this.DisableBoxKeysCheckbox);
			this.UserSettingsTabPage.Controls.Add(this.MinRoomRecLengthTextBox);
			this.UserSettingsTabPage.Controls.Add(this.MinPhoneRecLengthTextBox);
			this.UserSettingsTabPage.Controls.Add(this.StartWithSmallPlayerCheckbox);
			this.UserSettingsTabPage.Controls.Add(this.RoomVoiceActivationEndsTextBox);
			this.UserSettingsTabPage.Controls.Add(this.CompressRecordingsCheckbox);
			this.UserSettingsTabPage.Controls.Add(this.RoomVoiceActivationStartTextBox);
			this.UserSettingsTabPage.Controls.Add(this.AutoUploadToFTPCheckbox);
			this.UserSettingsTabPage.Controls.Add(this.Separator5);
			this.UserSettingsTabPage.Controls.Add(this.MinRecLengthLabel);
			this.UserSettingsTabPage.Controls.Add(this.UseOutlookToSendMailCheckbox);
			this.UserSettingsTabPage.Controls.Add(this.SensitivityPhoneLabel);
			this.UserSettingsTabPage.Controls.Add(this.AutoPhoneRecordingCheckbox);
			this.UserSettingsTabPage.Controls.Add(this.PhoneVoiceActivationStartEndLabel);
			this.UserSettingsTabPage.Controls.Add(this.AutoRoomRecordingCheckbox);
			this.UserSettingsTabPage.Controls.Add(this.FFIntervalLabel);
			this.UserSettingsTabPage.Controls.Add(this.RWIntervalTextBox);
			this.UserSettingsTabPage.Controls.Add(this.RWIntervalLabel);
			this.UserSettingsTabPage.Controls.Add(this.FFIntervalTextBox);
			this.UserSettingsTabPage.Controls.Add(this.SensitivityPhoneTextBox);
			this.UserSettingsTabPage.Controls.Add(this.PhoneVoiceActivationStartTextBox);
			this.UserSettingsTabPage.Controls.Add(this.PhoneVoiceActivationEndsTextBox);
			this.UserSettingsTabPage.Location = new System.Drawing.Point(4, 22);
			this.UserSettingsTabPage.Name = "UserSettingsTabPage";
			this.UserSettingsTabPage.Padding = new System.Windows.Forms.Padding(3);
			this.UserSettingsTabPage.Size = new System.Drawing.Size(569, 169);
			this.UserSettingsTabPage.TabIndex = 1;
			this.UserSettingsTabPage.Text = "Settings";
			this.UserSettingsTabPage.UseVisualStyleBackColor = true;

			this.SensitivityRoomLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.SensitivityRoomLabel.AutoSize = true;
			this.SensitivityRoomLabel.Location = new System.Drawing.Point(437, 108);
			this.SensitivityRoomLabel.Name = "SensitivityRoomLabel";
			this.SensitivityRoomLabel.Size = new System.Drawing.Size(70, 13);
			this.SensitivityRoomLabel.TabIndex = 20;
			this.SensitivityRoomLabel.Text = "Sensitivity:";

			this.RoomVoiceActivationStartEndLabel.AutoSize = true;
			this.RoomVoiceActivationStartEndLabel.Location = new System.Drawing.Point(166, 108);
			this.RoomVoiceActivationStartEndLabel.Name = "RoomVoiceActivationStartEndLabel";
			this.RoomVoiceActivationStartEndLabel.Size = new System.Drawing.Size(159, 13);
			this.RoomVoiceActivationStartEndLabel.TabIndex = 21;
			this.RoomVoiceActivationStartEndLabel.Text = "Voice Activation Start/End:";

			this.DontUpdateListCheckbox.AutoSize = true;
			this.DontUpdateListCheckbox.Location = new System.Drawing.Point(408, 49);
			this.DontUpdateListCheckbox.Name = "DontUpdateListCheckbox";
			this.DontUpdateListCheckbox.Size = new System.Drawing.Size(123, 17);
			this.DontUpdateListCheckbox.TabIndex = 12;
			this.DontUpdateListCheckbox.Tag = "DontUpdateList";
			this.DontUpdateListCheckbox.Text = "Don't Update List";
			this.DontUpdateListCheckbox.UseVisualStyleBackColor = true;
			this.DontUpdateListCheckbox.CheckedChanged += new System.EventHandler(this.UserCheckbox_CheckedChanged);

			this.HideFilesCheckbox.AutoSize = true;
			this.HideFilesCheckbox.Location = new System.Drawing.Point(408, 30);
			this.HideFilesCheckbox.Name = "HideFilesCheckbox";
			this.HideFilesCheckbox.Size = new System.Drawing.Size(79, 17);
			this.HideFilesCheckbox.TabIndex = 12;
			this.HideFilesCheckbox.Tag = "HideFiles";
			this.HideFilesCheckbox.Text = "Hide Files";
			this.HideFilesCheckbox.UseVisualStyleBackColor = true;
			this.HideFilesCheckbox.CheckedChanged += new System.EventHandler(this.UserCheckbox_CheckedChanged);

			this.CompressToMP3Checkbox.AutoSize = true;
			this.CompressToMP3Checkbox.Location = new System.Drawing.Point(191, 30);
			this.CompressToMP3Checkbox.Name = "CompressToMP3Checkbox";
			this.CompressToMP3Checkbox.Size = new System.Drawing.Size(124, 17);
			this.CompressToMP3Checkbox.TabIndex = 11;
			this.CompressToMP3Checkbox.Tag = "CompressToMP3";
			this.CompressToMP3Checkbox.Text = "Compress to MP3";
			this.CompressToMP3Checkbox.UseVisualStyleBackColor = true;
			this.CompressToMP3Checkbox.CheckedChanged += new System.EventHandler(this.UserCheckbox_CheckedChanged);

			this.ViewListLIFOCheckbox.AutoSize = true;
			this.ViewListLIFOCheckbox.Location = new System.Drawing.Point(408, 11);
			this.ViewListLIFOCheckbox.Name = "ViewListLIFOCheckbox";
			this.ViewListLIFOCheckbox.Size = new System.Drawing.Size(103, 17);
			this.ViewListLIFOCheckbox.TabIndex = 11;
			this.ViewListLIFOCheckbox.Tag = "ViewListLIFO";
			this.ViewListLIFOCheckbox.Text = "View List LIFO";
			this.ViewListLIFOCheckbox.UseVisualStyleBackColor = true;
			this.ViewListLIFOCheckbox.CheckedChanged += new System.EventHandler(this.UserCheckbox_CheckedChanged);

			this.SensitivityRoomTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.SensitivityRoomTextBox.BackColor = System.Drawing.Color.White;
			this.SensitivityRoomTextBox.ContextMenuStrip = this.EmptyContextMenu;
			this.SensitivityRoomTextBox.Location = new System.Drawing.Point(513, 105);
			this.SensitivityRoomTextBox.Name = "SensitivityRoomTextBox";
			this.SensitivityRoomTextBox.Size = new System.Drawing.Size(51, 21);
			this.SensitivityRoomTextBox.TabIndex = 29;
			this.SensitivityRoomTextBox.Tag = "SensitivityRoom";
			this.SensitivityRoomTextBox.TextChanged += new System.EventHandler(this.UserTextBox_TextChanged);
			this.SensitivityRoomTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.NumericTextBox_KeyDown);

			this.EmptyContextMenu.Name = "EmptyContextMenu";
			this.EmptyContextMenu.Size = new System.Drawing.Size(61, 4);

			this.DisableBoxKeysCheckbox.AutoSize = true;
			this.DisableBoxKeysCheckbox.Location = new System.Drawing.Point(6, 30);
			this.DisableBoxKeysCheckbox.Name = "DisableBoxKeysCheckbox";
			this.DisableBoxKeysCheckbox.Size = new System.Drawing.Size(121, 17);
			this.DisableBoxKeysCheckbox.TabIndex = 14;
			this.DisableBoxKeysCheckbox.Tag = "DisableBoxKeys";
			this.DisableBoxKeysCheckbox.Text = "Disable Box Keys";
			this.DisableBoxKeysCheckbox.UseVisualStyleBackColor = true;
			this.DisableBoxKeysCheckbox.CheckedChanged += new System.EventHandler(this.UserCheckbox_CheckedChanged);

			this.MinRoomRecLengthTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.MinRoomRecLengthTextBox.BackColor = System.Drawing.Color.White;
			this.MinRoomRecLengthTextBox.ContextMenuStrip = this.EmptyContextMenu;
			this.MinRoomRecLengthTextBox.Location = new System.Drawing.Point(540, 142);
			this.MinRoomRecLengthTextBox.Name = "MinRoomRecLengthTextBox";
			this.MinRoomRecLengthTextBox.Size = new System.Drawing.Size(24, 21);
			this.MinRoomRecLengthTextBox.TabIndex = 33;
			this.MinRoomRecLengthTextBox.Tag = "MinRoomRecLength";
			this.MinRoomRecLengthTextBox.TextChanged += new System.EventHandler(this.UserTextBox_TextChanged);
			this.MinRoomRecLengthTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.NumericTextBox_KeyDown);

			this.MinPhoneRecLengthTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.MinPhoneRecLengthTextBox.BackColor = System.Drawing.Color.White;
			this.MinPhoneRecLengthTextBox.ContextMenuStrip = this.EmptyContextMenu;
			this.MinPhoneRecLengthTextBox.Location = new System.Drawing.Point(513, 142);
			this.MinPhoneRecLengthTextBox.Name = "MinPhoneRecLengthTextBox";
			this.MinPhoneRecLengthTextBox.Size = new System.Drawing.Size(24, 21);
			this.MinPhoneRecLengthTextBox.TabIndex = 32;
			this.MinPhoneRecLengthTextBox.Tag = "MinPhoneRecLength";
			this.MinPhoneRecLengthTextBox.TextChanged += new System.EventHandler(this.UserTextBox_TextChanged);
			this.MinPhoneRecLengthTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.NumericTextBox_KeyDown);

			this.StartWithSmallPlayerCheckbox.AutoSize = true;
			this.StartWithSmallPlayerCheckbox.Location = new System.Drawing.Point(6, 11);
			this.StartWithSmallPlayerCheckbox.Name = "StartWithSmallPlayerCheckbox";
			this.StartWithSmallPlayerCheckbox.Size = new System.Drawing.Size(157, 17);
			this.StartWithSmallPlayerCheckbox.TabIndex = 10;
			this.StartWithSmallPlayerCheckbox.Tag = "StartWithSmallPlayer";
			this.StartWithSmallPlayerCheckbox.Text = "Start With Small Player";
			this.StartWithSmallPlayerCheckbox.UseVisualStyleBackColor = true;
			this.StartWithSmallPlayerCheckbox.CheckedChanged += new System.EventHandler(this.UserCheckbox_CheckedChanged);

			this.RoomVoiceActivationEndsTextBox.BackColor = System.Drawing.Color.White;
			this.RoomVoiceActivationEndsTextBox.ContextMenuStrip = this.EmptyContextMenu;
			this.RoomVoiceActivationEndsTextBox.Location = new System.Drawing.Point(356, 105);
			this.RoomVoiceActivationEndsTextBox.Name = "RoomVoiceActivationEndsTextBox";
			this.RoomVoiceActivationEndsTextBox.Size = new System.Drawing.Size(22, 21);
			this.RoomVoiceActivationEndsTextBox.TabIndex = 28;
			this.RoomVoiceActivationEndsTextBox.Tag = "RoomVoiceActivationEnds";
			this.RoomVoiceActivationEndsTextBox.TextChanged += new System.EventHandler(this.UserTextBox_TextChanged);
			this.RoomVoiceActivationEndsTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.NumericTextBox_KeyDown);

			this.CompressRecordingsCheckbox.AutoSize = true;
			this.CompressRecordingsCheckbox.Location = new System.Drawing.Point(191, 11);
			this.CompressRecordingsCheckbox.Name = "CompressRecordingsCheckbox";
			this.CompressRecordingsCheckbox.Size = new System.Drawing.Size(148, 17);
			this.CompressRecordingsCheckbox.TabIndex = 15;
			this.CompressRecordingsCheckbox.Tag = "CompressRecordings";
			this.CompressRecordingsCheckbox.Text = "Compress Recordings";
			this.CompressRecordingsCheckbox.UseVisualStyleBackColor = true;
			this.CompressRecordingsCheckbox.CheckedChanged += new System.EventHandler(this.UserCheckbox_CheckedChanged);

			this.RoomVoiceActivationStartTextBox.BackColor = System.Drawing.Color.White;
			this.RoomVoiceActivationStartTextBox.ContextMenuStrip = this.EmptyContextMenu;
			this.RoomVoiceActivationStartTextBox.Location = new System.Drawing.Point(332, 105);
			this.RoomVoiceActivationStartTextBox.Name = "RoomVoiceActivationStartTextBox";
			this.RoomVoiceActivationStartTextBox.Size = new System.Drawing.Size(22, 21);
			this.RoomVoiceActivationStartTextBox.TabIndex = 27;
			this.RoomVoiceActivationStartTextBox.Tag = "RoomVoiceActivationStart";
			this.RoomVoiceActivationStartTextBox.TextChanged += new System.EventHandler(this.UserTextBox_TextChanged);
			this.RoomVoiceActivationStartTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.NumericTextBox_KeyDown);

			this.AutoUploadToFTPCheckbox.AutoSize = true;
			this.AutoUploadToFTPCheckbox.Location = new System.Drawing.Point(191, 49);
			this.AutoUploadToFTPCheckbox.Name = "AutoUploadToFTPCheckbox";
			this.AutoUploadToFTPCheckbox.Size = new System.Drawing.Size(185, 17);
			this.AutoUploadToFTPCheckbox.TabIndex = 16;
			this.AutoUploadToFTPCheckbox.Tag = "AutoUploadToFTP";
			this.AutoUploadToFTPCheckbox.Text = "Upload Automatically to FTP";
			this.AutoUploadToFTPCheckbox.UseVisualStyleBackColor = true;
			this.AutoUploadToFTPCheckbox.CheckedChanged += new System.EventHandler(this.UserCheckbox_CheckedChanged);

			this.Separator5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right))));
			this.Separator5.Location = new System.Drawing.Point(6, 70);
			this.Separator5.Name = "Separator5";
			this.Separator5.Size = new System.Drawing.Size(557, 7);
			this.Separator5.TabIndex = 15;
			this.Separator5.TabStop = false;

			this.MinRecLengthLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.MinRecLengthLabel.AutoSize = true;
			this.MinRecLengthLabel.Location = new System.Drawing.Point(371, 145);
			this.MinRecLengthLabel.Name = "MinRecLengthLabel";
			this.MinRecLengthLabel.Size = new System.Drawing.Size(133, 13);
			this.MinRecLengthLabel.TabIndex = 4;
			this.MinRecLengthLabel.Text = "Min Rec. Length (P/R):";

			this.UseOutlookToSendMailCheckbox.AutoSize = true;
			this.UseOutlookToSendMailCheckbox.Location = new System.Drawing.Point(6, 49);
			this.UseOutlookToSendMailCheckbox.Name = "UseOutlookToSendMailCheckbox";
			this.UseOutlookToSendMailCheckbox.Size = new System.Drawing.Size(166, 17);
			this.UseOutlookToSendMailCheckbox.TabIndex = 13;
			this.UseOutlookToSendMailCheckbox.Tag = "UseOutlookToSendMail";
			this.UseOutlookToSendMailCheckbox.Text = "Use Outlook to Send Mail";
			this.UseOutlookToSendMailCheckbox.UseVisualStyleBackColor = true;
			this.UseOutlookToSendMailCheckbox.CheckedChanged += new System.EventHandler(this.UserCheckbox_CheckedChanged);

			this.SensitivityPhoneLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.SensitivityPhoneLabel.AutoSize = true;
			this.SensitivityPhoneLabel.Location = new System.Drawing.Point(437, 84);
			this.SensitivityPhoneLabel.Name = "SensitivityPhoneLabel";
			this.SensitivityPhoneLabel.Size = new System.Drawing.Size(70, 13);
			this.SensitivityPhoneLabel.TabIndex = 4;
			this.SensitivityPhoneLabel.Text = "Sensitivity:";

			this.AutoPhoneRecordingCheckbox.AutoSize = true;
			this.AutoPhoneRecordingCheckbox.Location = new System.Drawing.Point(6, 83);
			this.AutoPhoneRecordingCheckbox.Name = "AutoPhoneRecordingCheckbox";
			this.AutoPhoneRecordingCheckbox.Size = new System.Drawing.Size(151, 17);
			this.AutoPhoneRecordingCheckbox.TabIndex = 22;
			this.AutoPhoneRecordingCheckbox.Tag = "AutoPhoneRecording";
			this.AutoPhoneRecordingCheckbox.Text = "Auto Phone Recording";
			this.AutoPhoneRecordingCheckbox.UseVisualStyleBackColor = true;
			this.AutoPhoneRecordingCheckbox.CheckedChanged += new System.EventHandler(this.UserCheckbox_CheckedChanged);

			this.PhoneVoiceActivationStartEndLabel.AutoSize = true;
			this.PhoneVoiceActivationStartEndLabel.Location = new System.Drawing.Point(166, 84);
			this.PhoneVoiceActivationStartEndLabel.Name = "PhoneVoiceActivationStartEndLabel";
			this.PhoneVoiceActivationStartEndLabel.Size = new System.Drawing.Size(159, 13);
			this.PhoneVoiceActivationStartEndLabel.TabIndex = 4;
			this.PhoneVoiceActivationStartEndLabel.Text = "Voice Activation Start/End:";

			this.AutoRoomRecordingCheckbox.AutoSize = true;
			this.AutoRoomRecordingCheckbox.Location = new System.Drawing.Point(6, 107);
			this.AutoRoomRecordingCheckbox.Name = "AutoRoomRecordingCheckbox";
			this.AutoRoomRecordingCheckbox.Size = new System.Drawing.Size(149, 17);
			this.AutoRoomRecordingCheckbox.TabIndex = 26;
			this.AutoRoomRecordingCheckbox.Tag = "AutoRoomRecording";
			this.AutoRoomRecordingCheckbox.Text = "Auto Room Recording";
			this.AutoRoomRecordingCheckbox.UseVisualStyleBackColor = true;
			this.AutoRoomRecordingCheckbox.CheckedChanged += new System.EventHandler(this.UserCheckbox_CheckedChanged);

			this.FFIntervalLabel.AutoSize = true;
			this.FFIntervalLabel.Location = new System.Drawing.Point(190, 145);
			this.FFIntervalLabel.Name = "FFIntervalLabel";
			this.FFIntervalLabel.Size = new System.Drawing.Size(134, 13);
			this.FFIntervalLabel.TabIndex = 4;
			this.FFIntervalLabel.Text = "Fast-Forward Interval:";

			this.RWIntervalTextBox.BackColor = System.Drawing.Color.White;
			this.RWIntervalTextBox.ContextMenuStrip = this.EmptyContextMenu;
			this.RWIntervalTextBox.Location = new System.Drawing.Point(128, 142);
			this.RWIntervalTextBox.Name = "RWIntervalTextBox";
			this.RWIntervalTextBox.Size = new System.Drawing.Size(22, 21);
			this.RWIntervalTextBox.TabIndex = 30;
			this.RWIntervalTextBox.Tag = "RWInterval";
			this.RWIntervalTextBox.TextChanged += new System.EventHandler(this.UserTextBox_TextChanged);
			this.RWIntervalTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.NumericTextBox_KeyDown);

			this.RWIntervalLabel.AutoSize = true;
			this.RWIntervalLabel.Location = new System.Drawing.Point(22, 145);
			this.RWIntervalLabel.Name = "RWIntervalLabel";
			this.RWIntervalLabel.Size = new System.Drawing.Size(100, 13);
			this.RWIntervalLabel.TabIndex = 4;
			this.RWIntervalLabel.Text = "Rewind Interval:";

			this.FFIntervalTextBox.BackColor = System.Drawing.Color.White;
			this.FFIntervalTextBox.ContextMenuStrip = this.EmptyContextMenu;
			this.FFIntervalTextBox.Location = new System.Drawing.Point(332, 142);
			this.FFIntervalTextBox.Name = "FFIntervalTextBox";
			this.FFIntervalTextBox.Size = new System.Drawing.Size(22, 21);
			this.FFIntervalTextBox.TabIndex = 31;
			this.FFIntervalTextBox.Tag = "FFInterval";
			this.FFIntervalTextBox.TextChanged += new System.EventHandler(this.UserTextBox_TextChanged);
			this.FFIntervalTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.NumericTextBox_KeyDown);

			this.SensitivityPhoneTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.SensitivityPhoneTextBox.BackColor = System.Drawing.Color.White;
			this.SensitivityPhoneTextBox.ContextMenuStrip = this.EmptyContextMenu;
			this.SensitivityPhoneTextBox.Location = new System.Drawing.Point(513, 81);
			this.SensitivityPhoneTextBox.Name = "SensitivityPhoneTextBox";
			this.SensitivityPhoneTextBox.Size = new System.Drawing.Size(51, 21);
			this.SensitivityPhoneTextBox.TabIndex = 25;
			this.SensitivityPhoneTextBox.Tag = "SensitivityPhone";
			this.SensitivityPhoneTextBox.TextChanged += new System.EventHandler(this.UserTextBox_TextChanged);
			this.SensitivityPhoneTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.NumericTextBox_KeyDown);

			this.PhoneVoiceActivationStartTextBox.BackColor = System.Drawing.Color.White;
			this.PhoneVoiceActivationStartTextBox.ContextMenuStrip = this.EmptyContextMenu;
			this.PhoneVoiceActivationStartTextBox.Location = new System.Drawing.Point(332, 81);
			this.PhoneVoiceActivationStartTextBox.Name = "PhoneVoiceActivationStartTextBox";
			this.PhoneVoiceActivationStartTextBox.Size = new System.Drawing.Size(22, 21);
			this.PhoneVoiceActivationStartTextBox.TabIndex = 23;
			this.PhoneVoiceActivationStartTextBox.Tag = "PhoneVoiceActivationStart";
			this.PhoneVoiceActivationStartTextBox.TextChanged += new System.EventHandler(this.UserTextBox_TextChanged);
			this.PhoneVoiceActivationStartTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.NumericTextBox_KeyDown);

			this.PhoneVoiceActivationEndsTextBox.BackColor = System.Drawing.Color.White;
			this.PhoneVoiceActivationEndsTextBox.ContextMenuStrip = this.EmptyContextMenu;
			this.PhoneVoiceActivationEndsTextBox.Location = new System.Drawing.Point(356, 81);
			this.PhoneVoiceActivationEndsTextBox.Name = "PhoneVoiceActivationEndsTextBox";
			this.PhoneVoiceActivationEndsTextBox.Size = new System.Drawing.Size(22, 21);
			this.PhoneVoiceActivationEndsTextBox.TabIndex = 24;
			this.PhoneVoiceActivationEndsTextBox.Tag = "PhoneVoiceActivationEnds";
			this.PhoneVoiceActivationEndsTextBox.TextChanged += new System.EventHandler(this.UserTextBox_TextChanged);
			this.PhoneVoiceActivationEndsTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.NumericTextBox_KeyDown);

			this.UsersGrid.AllowUserToResizeRows = false;
			DataGridViewCellStyle12.BackColor = System.Drawing.Color.White;
			this.UsersGrid.AlternatingRowsDefaultCellStyle = DataGridViewCellStyle12;
			this.UsersGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.UsersGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.UsersGrid.BackgroundColor = System.Drawing.Color.GhostWhite;
			this.UsersGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.UsersGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {this.UserId, this.UserFullName, this.UserRole, this.UserRecordingPrefix, this.UserLastLogin});
			this.UsersGrid.Location = new System.Drawing.Point(5, 6);
			this.UsersGrid.MultiSelect = false;
			this.UsersGrid.Name = "UsersGrid";
			this.UsersGrid.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
			DataGridViewCellStyle13.BackColor = System.Drawing.Color.FromArgb((int)(241), (int)(245), (int)(250));
			this.UsersGrid.RowsDefaultCellStyle = DataGridViewCellStyle13;
			this.UsersGrid.RowTemplate.Height = 18;
			this.UsersGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.UsersGrid.Size = new System.Drawing.Size(574, 76);
			this.UsersGrid.TabIndex = 1;
			this.UsersGrid.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.UsersGrid_CellEndEdit);
			this.UsersGrid.SelectionChanged += new System.EventHandler(this.UsersGrid_SelectionChanged);
			this.UsersGrid.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.UsersGrid_UserDeletingRow);

			this.UserId.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.UserId.FillWeight = 8.0f;
			this.UserId.HeaderText = "User ID";
			this.UserId.Name = "UserId";

			this.UserFullName.FillWeight = 10.0f;
			this.UserFullName.HeaderText = "User Name";
			this.UserFullName.Name = "UserFullName";

			this.UserRole.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.UserRole.FillWeight = 8.0f;
			this.UserRole.HeaderText = "Role";
			this.UserRole.Items.AddRange(new object[] {"Normal", "Admin"});
			this.UserRole.Name = "UserRole";
			this.UserRole.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.UserRole.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;

			this.UserRecordingPrefix.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.UserRecordingPrefix.FillWeight = 9.0f;
			this.UserRecordingPrefix.HeaderText = "Rec. Prefix";
			this.UserRecordingPrefix.Name = "UserRecordingPrefix";

			this.UserLastLogin.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.UserLastLogin.FillWeight = 14.30148f;
			this.UserLastLogin.HeaderText = "Last Login";
			this.UserLastLogin.Name = "UserLastLogin";
			this.UserLastLogin.ReadOnly = true;

			this.RolesTabPage.Controls.Add(this.RoleSpecificSettings);
			this.RolesTabPage.Controls.Add(this.RolesGrid);
			this.RolesTabPage.Location = new System.Drawing.Point(4, 22);
			this.RolesTabPage.Name = "RolesTabPage";
			this.RolesTabPage.Padding = new System.Windows.Forms.Padding(3);
			this.RolesTabPage.Size = new System.Drawing.Size(585, 290);
			this.RolesTabPage.TabIndex = 2;
			this.RolesTabPage.Text = "Roles";
			this.RolesTabPage.UseVisualStyleBackColor = true;

			this.RoleSpecificSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Right)));
			this.RoleSpecificSettings.Controls.Add(this.HideRecordingsCheckbox);
			this.RoleSpecificSettings.Controls.Add(this.AdminMenuCheckbox);
			this.RoleSpecificSettings.Location = new System.Drawing.Point(328, 3);
			this.RoleSpecificSettings.Name = "RoleSpecificSettings";
			this.RoleSpecificSettings.Size = new System.Drawing.Size(243, 362);
			this.RoleSpecificSettings.TabIndex = 12;

			this.HideRecordingsCheckbox.AutoSize = true;
			this.HideRecordingsCheckbox.Location = new System.Drawing.Point(3, 25);
			this.HideRecordingsCheckbox.Name = "HideRecordingsCheckbox";
			this.HideRecordingsCheckbox.Size = new System.Drawing.Size(117, 17);
			this.HideRecordingsCheckbox.TabIndex = 11;
			this.HideRecordingsCheckbox.Tag = "HideRecordings";
			this.HideRecordingsCheckbox.Text = "Hide Recordings";
			this.HideRecordingsCheckbox.UseVisualStyleBackColor = true;
			this.HideRecordingsCheckbox.CheckedChanged += new System.EventHandler(this.RoleCheckbox_CheckedChanged);

			this.AdminMenuCheckbox.AutoSize = true;
			this.AdminMenuCheckbox.Location = new System.Drawing.Point(3, 2);
			this.AdminMenuCheckbox.Name = "AdminMenuCheckbox";
			this.AdminMenuCheckbox.Size = new System.Drawing.Size(96, 17);
			this.AdminMenuCheckbox.TabIndex = 10;
			this.AdminMenuCheckbox.Tag = "AdminMenu";
			this.AdminMenuCheckbox.Text = "Admin Menu";
			this.AdminMenuCheckbox.UseVisualStyleBackColor = true;
			this.AdminMenuCheckbox.CheckedChanged += new System.EventHandler(this.RoleCheckbox_CheckedChanged);

			this.RolesGrid.AllowUserToResizeRows = false;
			DataGridViewCellStyle14.BackColor = System.Drawing.Color.White;
			this.RolesGrid.AlternatingRowsDefaultCellStyle = DataGridViewCellStyle14;
			this.RolesGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.RolesGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.RolesGrid.BackgroundColor = System.Drawing.Color.GhostWhite;
			this.RolesGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.RolesGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {this.Role});
			this.RolesGrid.Location = new System.Drawing.Point(3, 3);
			this.RolesGrid.MultiSelect = false;
			this.RolesGrid.Name = "RolesGrid";
			this.RolesGrid.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
			DataGridViewCellStyle15.BackColor = System.Drawing.Color.FromArgb((int)(241), (int)(245), (int)(250));
			this.RolesGrid.RowsDefaultCellStyle = DataGridViewCellStyle15;
			this.RolesGrid.RowTemplate.Height = 18;
			this.RolesGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.RolesGrid.Size = new System.Drawing.Size(316, 362);
			this.RolesGrid.TabIndex = 9;
			this.RolesGrid.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.RolesGrid_CellEndEdit);
			this.RolesGrid.SelectionChanged += new System.EventHandler(this.RolesGrid_SelectionChanged);
			this.RolesGrid.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.RolesGrid_UserDeletingRow);

			this.Role.HeaderText = "Role";
			this.Role.Name = "Role";

			this.CentralizedProfileTabPage.Controls.Add(this.EnterprisePanel);
			this.CentralizedProfileTabPage.Controls.Add(this.CentralizedProfilePanel);
			this.CentralizedProfileTabPage.Controls.Add(this.EnableEnterpriseModeCheckbox);
			this.CentralizedProfileTabPage.Controls.Add(this.EnableCentralizedProfileUpdateCheckbox);
			this.CentralizedProfileTabPage.Location = new System.Drawing.Point(4, 22);
			this.CentralizedProfileTabPage.Name = "CentralizedProfileTabPage";
			this.CentralizedProfileTabPage.Padding = new System.Windows.Forms.Padding(3);
			this.CentralizedProfileTabPage.Size = new System.Drawing.Size(585, 290);
			this.CentralizedProfileTabPage.TabIndex = 4;
			this.CentralizedProfileTabPage.Text = "Centralized Profile";
			this.CentralizedProfileTabPage.UseVisualStyleBackColor = true;

			this.EnterprisePanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right))));
			this.EnterprisePanel.Controls.Add(this.EnterpriseCheckConnectionBtn);
			this.EnterprisePanel.Controls.Add(this.EnterpriseServerURLTextBox);
			this.EnterprisePanel.Controls.Add(this.EnterpriseCreateAccountLink);
			this.EnterprisePanel.Controls.Add(this.EnterpriseServerURLLabel);
			this.EnterprisePanel.Controls.Add(this.EnterpriseServerUserNameLabel);
			this.EnterprisePanel.Controls.Add(this.EnterpriseServerPasswordTextBox);
			this.EnterprisePanel.Controls.Add(this.EnterpriseServerPasswordLabel);
			this.EnterprisePanel.Controls.Add(this.EnterpriseServerUserNameTextBox);
			this.EnterprisePanel.Enabled = false;
			this.EnterprisePanel.Location = new System.Drawing.Point(22, 172);
			this.EnterprisePanel.Name = "EnterprisePanel";
			this.EnterprisePanel.Size = new System.Drawing.Size(551, 100);
			this.EnterprisePanel.TabIndex = 29;

			this.EnterpriseCheckConnectionBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.EnterpriseCheckConnectionBtn.Location = new System.Drawing.Point(300, 69);
			this.EnterpriseCheckConnectionBtn.Name = "EnterpriseCheckConnectionBtn";
			this.EnterpriseCheckConnectionBtn.Size = new System.Drawing.Size(247, 23);
			this.EnterpriseCheckConnectionBtn.TabIndex = 28;
			this.EnterpriseCheckConnectionBtn.Text = "Check connection to Enterprise Server";
			this.EnterpriseCheckConnectionBtn.UseVisualStyleBackColor = true;
			this.EnterpriseCheckConnectionBtn.Click += new System.EventHandler(this.EnterpriseCheckConnectionBtn_Click);

			this.EnterpriseServerURLTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right))));
			this.EnterpriseServerURLTextBox.BackColor = System.Drawing.Color.White;
			this.EnterpriseServerURLTextBox.Location = new System.Drawing.Point(99, 3);
			this.EnterpriseServerURLTextBox.Name = "EnterpriseServerURLTextBox";
			this.EnterpriseServerURLTextBox.Size = new System.Drawing.Size(448, 21);
			this.EnterpriseServerURLTextBox.TabIndex = 21;
			this.EnterpriseServerURLTextBox.Tag = "EnterpriseServerURL";
			this.EnterpriseServerURLTextBox.TextChanged += new System.EventHandler(this.GeneralTextBox_TextChanged);

			this.EnterpriseCreateAccountLink.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.EnterpriseCreateAccountLink.AutoSize = true;
			this.EnterpriseCreateAccountLink.Location = new System.Drawing.Point(455, 35);
			this.EnterpriseCreateAccountLink.Name = "EnterpriseCreateAccountLink";
			this.EnterpriseCreateAccountLink.Size = new System.Drawing.Size(94, 13);
			this.EnterpriseCreateAccountLink.TabIndex = 27;
			this.EnterpriseCreateAccountLink.TabStop = true;
			this.EnterpriseCreateAccountLink.Text = "Create Account";
			this.EnterpriseCreateAccountLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.EnterpriseCreateAccountLink_LinkClicked);

			this.EnterpriseServerURLLabel.AutoSize = true;
			this.EnterpriseServerURLLabel.Location = new System.Drawing.Point(0, 6);
			this.EnterpriseServerURLLabel.Name = "EnterpriseServerURLLabel";
			this.EnterpriseServerURLLabel.Size = new System.Drawing.Size(73, 13);
			this.EnterpriseServerURLLabel.TabIndex = 22;
			this.EnterpriseServerURLLabel.Text = "Server URL:";

			this.EnterpriseServerUserNameLabel.AutoSize = true;
			this.EnterpriseServerUserNameLabel.Location = new System.Drawing.Point(0, 35);
			this.EnterpriseServerUserNameLabel.Name = "EnterpriseServerUserNameLabel";
			this.EnterpriseServerUserNameLabel.Size = new System.Drawing.Size(71, 13);
			this.EnterpriseServerUserNameLabel.TabIndex = 24;
			this.EnterpriseServerUserNameLabel.Text = "User Name:";

			this.EnterpriseServerPasswordTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.EnterpriseServerPasswordTextBox.BackColor = System.Drawing.Color.White;
			this.EnterpriseServerPasswordTextBox.Location = new System.Drawing.Point(321, 30);
			this.EnterpriseServerPasswordTextBox.Name = "EnterpriseServerPasswordTextBox";
			this.EnterpriseServerPasswordTextBox.PasswordChar = '*';
			this.EnterpriseServerPasswordTextBox.Size = new System.Drawing.Size(114, 21);
			this.EnterpriseServerPasswordTextBox.TabIndex = 26;
			this.EnterpriseServerPasswordTextBox.Tag = "EnterpriseServerPassword";
			this.EnterpriseServerPasswordTextBox.TextChanged += new System.EventHandler(this.GeneralTextBox_TextChanged);

			this.EnterpriseServerPasswordLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.EnterpriseServerPasswordLabel.AutoSize = true;
			this.EnterpriseServerPasswordLabel.Location = new System.Drawing.Point(251, 35);
			this.EnterpriseServerPasswordLabel.Name = "EnterpriseServerPasswordLabel";
			this.EnterpriseServerPasswordLabel.Size = new System.Drawing.Size(64, 13);
			this.EnterpriseServerPasswordLabel.TabIndex = 23;
			this.EnterpriseServerPasswordLabel.Text = "Password:";

			this.EnterpriseServerUserNameTextBox.BackColor = System.Drawing.Color.White;
			this.EnterpriseServerUserNameTextBox.Location = new System.Drawing.Point(99, 30);
			this.EnterpriseServerUserNameTextBox.Name = "EnterpriseServerUserNameTextBox";
			this.EnterpriseServerUserNameTextBox.Size = new System.Drawing.Size(114, 21);
			this.EnterpriseServerUserNameTextBox.TabIndex = 25;
			this.EnterpriseServerUserNameTextBox.Tag = "EnterpriseServerUserName";
			this.EnterpriseServerUserNameTextBox.TextChanged += new System.EventHandler(this.GeneralTextBox_TextChanged);

			this.CentralizedProfilePanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right))));
			this.CentralizedProfilePanel.Controls.Add(this.UpdateServerNowBtn);
			this.CentralizedProfilePanel.Controls.Add(this.ProfileUpdateSiteTextBox);
			this.CentralizedProfilePanel.Controls.Add(this.CreateAccountLink);
			this.CentralizedProfilePanel.Controls.Add(this.CPServerURLLabel);
			this.CentralizedProfilePanel.Controls.Add(this.CPUserNameLabel);
			this.CentralizedProfilePanel.Controls.Add(this.CPPasswordTextBox);
			this.CentralizedProfilePanel.Controls.Add(this.CPPasswordLabel);
			this.CentralizedProfilePanel.Controls.Add(this.CPUserNameTextBox);
			this.CentralizedProfilePanel.Enabled = false;
			this.CentralizedProfilePanel.Location = new System.Drawing.Point(22, 30);
			this.CentralizedProfilePanel.Name = "CentralizedProfilePanel";
			this.CentralizedProfilePanel.Size = new System.Drawing.Size(551, 100);
			this.CentralizedProfilePanel.TabIndex = 29;

			this.UpdateServerNowBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.UpdateServerNowBtn.Location = new System.Drawing.Point(300, 69);
			this.UpdateServerNowBtn.Name = "UpdateServerNowBtn";
			this.UpdateServerNowBtn.Size = new System.Drawing.Size(247, 23);
			this.UpdateServerNowBtn.TabIndex = 28;
			this.UpdateServerNowBtn.Text = "Update Server Now With Local Files";
			this.UpdateServerNowBtn.UseVisualStyleBackColor = true;
			this.UpdateServerNowBtn.Click += new System.EventHandler(this.UpdateServerNowBtn_Click);

			this.ProfileUpdateSiteTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right))));
			this.ProfileUpdateSiteTextBox.BackColor = System.Drawing.Color.White;
		}
	}
}
