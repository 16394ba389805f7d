/*
 * Configures the rest of the Player form's controls, including settings tabs, the compact player,
 * the playlist grid and the form itself, then completes their initialization and resumes layout.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net.Mail;
using System.IO.Ports;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Forms;
using System.Management;
using System.Timers;
using System.Data.Common;
using Alvas.Audio;
using Microsoft.Office.Interop.Outlook;
using System.Dynamic;


namespace WavPlayer
{
    public partial class Player : System.Windows.Forms.Form
    {

        /// <summary>
        /// The form's pink BackColor matches its TransparencyKey, so the background draws
        /// see-through.
        /// </summary>
        private void InitializeComponentPart4()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Player));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            this.ProfileUpdateSiteTextBox.Location = new System.Drawing.Point(99, 3);
            this.ProfileUpdateSiteTextBox.Name = "ProfileUpdateSiteTextBox";
            this.ProfileUpdateSiteTextBox.Size = new System.Drawing.Size(448, 21);
            this.ProfileUpdateSiteTextBox.TabIndex = 21;
            this.ProfileUpdateSiteTextBox.Tag = "ProfileUpdateSite";
            this.ProfileUpdateSiteTextBox.TextChanged += new System.EventHandler(this.GeneralTextBox_TextChanged);
            // 
            // CreateAccountLink
            // 
            this.CreateAccountLink.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.CreateAccountLink.AutoSize = true;
            this.CreateAccountLink.Location = new System.Drawing.Point(455, 35);
            this.CreateAccountLink.Name = "CreateAccountLink";
            this.CreateAccountLink.Size = new System.Drawing.Size(94, 13);
            this.CreateAccountLink.TabIndex = 27;
            this.CreateAccountLink.TabStop = true;
            this.CreateAccountLink.Text = "Create Account";
            this.CreateAccountLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.CreateAccountLink_LinkClicked);
            // 
            // CPServerURLLabel
            // 
            this.CPServerURLLabel.AutoSize = true;
            this.CPServerURLLabel.Location = new System.Drawing.Point(0, 6);
            this.CPServerURLLabel.Name = "CPServerURLLabel";
            this.CPServerURLLabel.Size = new System.Drawing.Size(73, 13);
            this.CPServerURLLabel.TabIndex = 22;
            this.CPServerURLLabel.Text = "Server URL:";
            // 
            // CPUserNameLabel
            // 
            this.CPUserNameLabel.AutoSize = true;
            this.CPUserNameLabel.Location = new System.Drawing.Point(0, 35);
            this.CPUserNameLabel.Name = "CPUserNameLabel";
            this.CPUserNameLabel.Size = new System.Drawing.Size(71, 13);
            this.CPUserNameLabel.TabIndex = 24;
            this.CPUserNameLabel.Text = "User Name:";
            // 
            // CPPasswordTextBox
            // 
            this.CPPasswordTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.CPPasswordTextBox.BackColor = System.Drawing.Color.White;
            this.CPPasswordTextBox.Location = new System.Drawing.Point(321, 30);
            this.CPPasswordTextBox.Name = "CPPasswordTextBox";
            this.CPPasswordTextBox.PasswordChar = '*';
            this.CPPasswordTextBox.Size = new System.Drawing.Size(114, 21);
            this.CPPasswordTextBox.TabIndex = 26;
            this.CPPasswordTextBox.Tag = "CPPassword";
            this.CPPasswordTextBox.TextChanged += new System.EventHandler(this.GeneralTextBox_TextChanged);
            // 
            // CPPasswordLabel
            // 
            this.CPPasswordLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.CPPasswordLabel.AutoSize = true;
            this.CPPasswordLabel.Location = new System.Drawing.Point(251, 35);
            this.CPPasswordLabel.Name = "CPPasswordLabel";
            this.CPPasswordLabel.Size = new System.Drawing.Size(64, 13);
            this.CPPasswordLabel.TabIndex = 23;
            this.CPPasswordLabel.Text = "Password:";
            // 
            // CPUserNameTextBox
            // 
            this.CPUserNameTextBox.BackColor = System.Drawing.Color.White;
            this.CPUserNameTextBox.Location = new System.Drawing.Point(99, 30);
            this.CPUserNameTextBox.Name = "CPUserNameTextBox";
            this.CPUserNameTextBox.Size = new System.Drawing.Size(114, 21);
            this.CPUserNameTextBox.TabIndex = 25;
            this.CPUserNameTextBox.Tag = "CPUserName";
            this.CPUserNameTextBox.TextChanged += new System.EventHandler(this.GeneralTextBox_TextChanged);
            // 
            // EnableEnterpriseModeCheckbox
            // 
            this.EnableEnterpriseModeCheckbox.AutoSize = true;
            this.EnableEnterpriseModeCheckbox.Location = new System.Drawing.Point(6, 149);
            this.EnableEnterpriseModeCheckbox.Name = "EnableEnterpriseModeCheckbox";
            this.EnableEnterpriseModeCheckbox.Size = new System.Drawing.Size(158, 17);
            this.EnableEnterpriseModeCheckbox.TabIndex = 20;
            this.EnableEnterpriseModeCheckbox.Tag = "EnableEnterpriseMode";
            this.EnableEnterpriseModeCheckbox.Text = "Enable Enterprise Mode";
            this.EnableEnterpriseModeCheckbox.UseVisualStyleBackColor = true;
            this.EnableEnterpriseModeCheckbox.CheckedChanged += new System.EventHandler(this.GeneralCheckbox_CheckedChanged);
            // 
            // EnableCentralizedProfileUpdateCheckbox
            // 
            this.EnableCentralizedProfileUpdateCheckbox.AutoSize = true;
            this.EnableCentralizedProfileUpdateCheckbox.Location = new System.Drawing.Point(6, 8);
            this.EnableCentralizedProfileUpdateCheckbox.Name = "EnableCentralizedProfileUpdateCheckbox";
            this.EnableCentralizedProfileUpdateCheckbox.Size = new System.Drawing.Size(213, 17);
            this.EnableCentralizedProfileUpdateCheckbox.TabIndex = 20;
            this.EnableCentralizedProfileUpdateCheckbox.Tag = "EnableCentralizedProfileUpdate";
            this.EnableCentralizedProfileUpdateCheckbox.Text = "Enable Centralized Profile Update";
            this.EnableCentralizedProfileUpdateCheckbox.UseVisualStyleBackColor = true;
            this.EnableCentralizedProfileUpdateCheckbox.CheckedChanged += new System.EventHandler(this.GeneralCheckbox_CheckedChanged);
            // 
            // AutoUpdateTabPage
            // 
            this.AutoUpdateTabPage.Controls.Add(this.CheckForUpdatesNowBtn);
            this.AutoUpdateTabPage.Controls.Add(this.AutoUpdateCheckbox);
            this.AutoUpdateTabPage.Controls.Add(this.CheckForUpdatesEveryXDaysTextbox);
            this.AutoUpdateTabPage.Controls.Add(this.CheckForUpdatesEveryXDaysLabel);
            this.AutoUpdateTabPage.Location = new System.Drawing.Point(4, 22);
            this.AutoUpdateTabPage.Name = "AutoUpdateTabPage";
            this.AutoUpdateTabPage.Size = new System.Drawing.Size(585, 290);
            this.AutoUpdateTabPage.TabIndex = 3;
            this.AutoUpdateTabPage.Text = "Auto Update";
            this.AutoUpdateTabPage.UseVisualStyleBackColor = true;
            // 
            // CheckForUpdatesNowBtn
            // 
            this.CheckForUpdatesNowBtn.Location = new System.Drawing.Point(6, 64);
            this.CheckForUpdatesNowBtn.Name = "CheckForUpdatesNowBtn";
            this.CheckForUpdatesNowBtn.Size = new System.Drawing.Size(409, 23);
            this.CheckForUpdatesNowBtn.TabIndex = 8;
            this.CheckForUpdatesNowBtn.Text = "Check for updates now!";
            this.CheckForUpdatesNowBtn.UseVisualStyleBackColor = true;
            this.CheckForUpdatesNowBtn.Click += new System.EventHandler(this.CheckForUpdatesNowBtn_Click);
            // 
            // AutoUpdateCheckbox
            // 
            this.AutoUpdateCheckbox.AutoSize = true;
            this.AutoUpdateCheckbox.Location = new System.Drawing.Point(6, 8);
            this.AutoUpdateCheckbox.Name = "AutoUpdateCheckbox";
            this.AutoUpdateCheckbox.Size = new System.Drawing.Size(144, 17);
            this.AutoUpdateCheckbox.TabIndex = 5;
            this.AutoUpdateCheckbox.Text = "Auto Update Enabled";
            this.AutoUpdateCheckbox.UseVisualStyleBackColor = true;
            this.AutoUpdateCheckbox.CheckedChanged += new System.EventHandler(this.AutoUpdateCheckbox_CheckedChanged);
            // 
            // CheckForUpdatesEveryXDaysTextbox
            // 
            this.CheckForUpdatesEveryXDaysTextbox.Location = new System.Drawing.Point(168, 31);
            this.CheckForUpdatesEveryXDaysTextbox.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.CheckForUpdatesEveryXDaysTextbox.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.CheckForUpdatesEveryXDaysTextbox.Name = "CheckForUpdatesEveryXDaysTextbox";
            this.CheckForUpdatesEveryXDaysTextbox.Size = new System.Drawing.Size(40, 21);
            this.CheckForUpdatesEveryXDaysTextbox.TabIndex = 9;
            this.CheckForUpdatesEveryXDaysTextbox.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.CheckForUpdatesEveryXDaysTextbox.ValueChanged += new System.EventHandler(this.CheckForUpdatesEveryXDaysTextbox_ValueChanged);
            this.CheckForUpdatesEveryXDaysTextbox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.CheckForUpdatesEveryXDaysTextbox_MouseUp);
            // 
            // CheckForUpdatesEveryXDaysLabel
            // 
            this.CheckForUpdatesEveryXDaysLabel.AutoSize = true;
            this.CheckForUpdatesEveryXDaysLabel.Location = new System.Drawing.Point(22, 33);
            this.CheckForUpdatesEveryXDaysLabel.Name = "CheckForUpdatesEveryXDaysLabel";
            this.CheckForUpdatesEveryXDaysLabel.Size = new System.Drawing.Size(220, 13);
            this.CheckForUpdatesEveryXDaysLabel.TabIndex = 6;
            this.CheckForUpdatesEveryXDaysLabel.Text = "Check for updates every                days";
            // 
            // InterfacingTabPage
            // 
            this.InterfacingTabPage.Controls.Add(this.InterfacingPanel);
            this.InterfacingTabPage.Controls.Add(this.EnableInterfacingCheckbox);
            this.InterfacingTabPage.Location = new System.Drawing.Point(4, 22);
            this.InterfacingTabPage.Name = "InterfacingTabPage";
            this.InterfacingTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.InterfacingTabPage.Size = new System.Drawing.Size(585, 290);
            this.InterfacingTabPage.TabIndex = 5;
            this.InterfacingTabPage.Text = "Interfacing";
            this.InterfacingTabPage.UseVisualStyleBackColor = true;
            // 
            // InterfacingPanel
            // 
            this.InterfacingPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.InterfacingPanel.Controls.Add(this.label1);
            this.InterfacingPanel.Controls.Add(this.InterfacingPathChooseBtn);
            this.InterfacingPanel.Controls.Add(this.UpdateInterfaceOnRecordCheckbox);
            this.InterfacingPanel.Controls.Add(this.UpdateInterfaceOnPlayCheckbox);
            this.InterfacingPanel.Controls.Add(this.UpdateInterfaceApplicationIdleCheckbox);
            this.InterfacingPanel.Controls.Add(this.UpdateInterfaceLoadingFileCheckbox);
            this.InterfacingPanel.Controls.Add(this.UpdateInterfaceApplicationClosesCheckbox);
            this.InterfacingPanel.Controls.Add(this.UpdateInterfaceApplicationStartsCheckbox);
            this.InterfacingPanel.Controls.Add(this.InterfacePathTextBox);
            this.InterfacingPanel.Controls.Add(this.InterfacingPathLabel);
            this.InterfacingPanel.Enabled = false;
            this.InterfacingPanel.Location = new System.Drawing.Point(22, 30);
            this.InterfacingPanel.Name = "InterfacingPanel";
            this.InterfacingPanel.Size = new System.Drawing.Size(551, 218);
            this.InterfacingPanel.TabIndex = 31;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(0, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(158, 13);
            this.label1.TabIndex = 31;
            this.label1.Text = "Update interface file when:";
            // 
            // InterfacingPathChooseBtn
            // 
            this.InterfacingPathChooseBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.InterfacingPathChooseBtn.Location = new System.Drawing.Point(479, 1);
            this.InterfacingPathChooseBtn.Name = "InterfacingPathChooseBtn";
            this.InterfacingPathChooseBtn.Size = new System.Drawing.Size(72, 23);
            this.InterfacingPathChooseBtn.TabIndex = 29;
            this.InterfacingPathChooseBtn.Text = "Select...";
            this.InterfacingPathChooseBtn.UseVisualStyleBackColor = true;
            this.InterfacingPathChooseBtn.Click += new System.EventHandler(this.InterfacingPathChooseBtn_Click);
            // 
            // UpdateInterfaceOnRecordCheckbox
            // 
            this.UpdateInterfaceOnRecordCheckbox.AutoSize = true;
            this.UpdateInterfaceOnRecordCheckbox.Location = new System.Drawing.Point(22, 167);
            this.UpdateInterfaceOnRecordCheckbox.Name = "UpdateInterfaceOnRecordCheckbox";
            this.UpdateInterfaceOnRecordCheckbox.Size = new System.Drawing.Size(113, 17);
            this.UpdateInterfaceOnRecordCheckbox.TabIndex = 30;
            this.UpdateInterfaceOnRecordCheckbox.Tag = "UpdateInterfaceOnRecord";
            this.UpdateInterfaceOnRecordCheckbox.Text = "Recording a file";
            this.UpdateInterfaceOnRecordCheckbox.UseVisualStyleBackColor = true;
            this.UpdateInterfaceOnRecordCheckbox.CheckedChanged += new System.EventHandler(this.GeneralCheckbox_CheckedChanged);
            // 
            // UpdateInterfaceOnPlayCheckbox
            // 
            this.UpdateInterfaceOnPlayCheckbox.AutoSize = true;
            this.UpdateInterfaceOnPlayCheckbox.Location = new System.Drawing.Point(22, 144);
            this.UpdateInterfaceOnPlayCheckbox.Name = "UpdateInterfaceOnPlayCheckbox";
            this.UpdateInterfaceOnPlayCheckbox.Size = new System.Drawing.Size(97, 17);
            this.UpdateInterfaceOnPlayCheckbox.TabIndex = 30;
            this.UpdateInterfaceOnPlayCheckbox.Tag = "UpdateInterfaceOnPlay";
            this.UpdateInterfaceOnPlayCheckbox.Text = "Playing a file";
            this.UpdateInterfaceOnPlayCheckbox.UseVisualStyleBackColor = true;
            this.UpdateInterfaceOnPlayCheckbox.CheckedChanged += new System.EventHandler(this.GeneralCheckbox_CheckedChanged);
            // 
            // UpdateInterfaceApplicationIdleCheckbox
            // 
            this.UpdateInterfaceApplicationIdleCheckbox.AutoSize = true;
            this.UpdateInterfaceApplicationIdleCheckbox.Location = new System.Drawing.Point(22, 98);
            this.UpdateInterfaceApplicationIdleCheckbox.Name = "UpdateInterfaceApplicationIdleCheckbox";
            this.UpdateInterfaceApplicationIdleCheckbox.Size = new System.Drawing.Size(124, 17);
            this.UpdateInterfaceApplicationIdleCheckbox.TabIndex = 30;
            this.UpdateInterfaceApplicationIdleCheckbox.Tag = "UpdateInterfaceApplicationIdle";
            this.UpdateInterfaceApplicationIdleCheckbox.Text = "Application is idle";
            this.UpdateInterfaceApplicationIdleCheckbox.UseVisualStyleBackColor = true;
            this.UpdateInterfaceApplicationIdleCheckbox.CheckedChanged += new System.EventHandler(this.GeneralCheckbox_CheckedChanged);
            // 
            // UpdateInterfaceLoadingFileCheckbox
            // 
            this.UpdateInterfaceLoadingFileCheckbox.AutoSize = true;
            this.UpdateInterfaceLoadingFileCheckbox.Location = new System.Drawing.Point(22, 121);
            this.UpdateInterfaceLoadingFileCheckbox.Name = "UpdateInterfaceLoadingFileCheckbox";
            this.UpdateInterfaceLoadingFileCheckbox.Size = new System.Drawing.Size(100, 17);
            this.UpdateInterfaceLoadingFileCheckbox.TabIndex = 30;
            this.UpdateInterfaceLoadingFileCheckbox.Tag = "UpdateInterfaceLoadingFile";
            this.UpdateInterfaceLoadingFileCheckbox.Text = "Loading a file";
            this.UpdateInterfaceLoadingFileCheckbox.UseVisualStyleBackColor = true;
            this.UpdateInterfaceLoadingFileCheckbox.CheckedChanged += new System.EventHandler(this.GeneralCheckbox_CheckedChanged);
            // 
            // UpdateInterfaceApplicationClosesCheckbox
            // 
            this.UpdateInterfaceApplicationClosesCheckbox.AutoSize = true;
            this.UpdateInterfaceApplicationClosesCheckbox.Location = new System.Drawing.Point(22, 75);
            this.UpdateInterfaceApplicationClosesCheckbox.Name = "UpdateInterfaceApplicationClosesCheckbox";
            this.UpdateInterfaceApplicationClosesCheckbox.Size = new System.Drawing.Size(127, 17);
            this.UpdateInterfaceApplicationClosesCheckbox.TabIndex = 30;
            this.UpdateInterfaceApplicationClosesCheckbox.Tag = "UpdateInterfaceApplicationCloses";
            this.UpdateInterfaceApplicationClosesCheckbox.Text = "Application closes";
            this.UpdateInterfaceApplicationClosesCheckbox.UseVisualStyleBackColor = true;
            this.UpdateInterfaceApplicationClosesCheckbox.CheckedChanged += new System.EventHandler(this.GeneralCheckbox_CheckedChanged);
            // 
            // UpdateInterfaceApplicationStartsCheckbox
            // 
            this.UpdateInterfaceApplicationStartsCheckbox.AutoSize = true;
            this.UpdateInterfaceApplicationStartsCheckbox.Location = new System.Drawing.Point(22, 52);
            this.UpdateInterfaceApplicationStartsCheckbox.Name = "UpdateInterfaceApplicationStartsCheckbox";
            this.UpdateInterfaceApplicationStartsCheckbox.Size = new System.Drawing.Size(126, 17);
            this.UpdateInterfaceApplicationStartsCheckbox.TabIndex = 30;
            this.UpdateInterfaceApplicationStartsCheckbox.Tag = "UpdateInterfaceApplicationStarts";
            this.UpdateInterfaceApplicationStartsCheckbox.Text = "Application starts";
            this.UpdateInterfaceApplicationStartsCheckbox.UseVisualStyleBackColor = true;
            this.UpdateInterfaceApplicationStartsCheckbox.CheckedChanged += new System.EventHandler(this.GeneralCheckbox_CheckedChanged);
            // 
            // InterfacePathTextBox
            // 
            this.InterfacePathTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.InterfacePathTextBox.BackColor = System.Drawing.Color.White;
            this.InterfacePathTextBox.Location = new System.Drawing.Point(108, 3);
            this.InterfacePathTextBox.Name = "InterfacePathTextBox";
            this.InterfacePathTextBox.Size = new System.Drawing.Size(365, 21);
            this.InterfacePathTextBox.TabIndex = 21;
            this.InterfacePathTextBox.Tag = "InterfacePath";
            this.InterfacePathTextBox.TextChanged += new System.EventHandler(this.GeneralTextBox_TextChanged);
            // 
            // InterfacingPathLabel
            // 
            this.InterfacingPathLabel.AutoSize = true;
            this.InterfacingPathLabel.Location = new System.Drawing.Point(0, 6);
            this.InterfacingPathLabel.Name = "InterfacingPathLabel";
            this.InterfacingPathLabel.Size = new System.Drawing.Size(102, 13);
            this.InterfacingPathLabel.TabIndex = 22;
            this.InterfacingPathLabel.Text = "Interfacing Path:";
            // 
            // EnableInterfacingCheckbox
            // 
            this.EnableInterfacingCheckbox.AutoSize = true;
            this.EnableInterfacingCheckbox.Location = new System.Drawing.Point(6, 8);
            this.EnableInterfacingCheckbox.Name = "EnableInterfacingCheckbox";
            this.EnableInterfacingCheckbox.Size = new System.Drawing.Size(129, 17);
            this.EnableInterfacingCheckbox.TabIndex = 30;
            this.EnableInterfacingCheckbox.Tag = "EnableInterfacing";
            this.EnableInterfacingCheckbox.Text = "Enable Interfacing";
            this.EnableInterfacingCheckbox.UseVisualStyleBackColor = true;
            this.EnableInterfacingCheckbox.CheckedChanged += new System.EventHandler(this.GeneralCheckbox_CheckedChanged);
            // 
            // ToolTipLabel
            // 
            this.ToolTipLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ToolTipLabel.BackColor = System.Drawing.Color.Transparent;
            this.ToolTipLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ToolTipLabel.Location = new System.Drawing.Point(15, 370);
            this.ToolTipLabel.Name = "ToolTipLabel";
            this.ToolTipLabel.Size = new System.Drawing.Size(600, 13);
            this.ToolTipLabel.TabIndex = 9;
            this.ToolTipLabel.Visible = false;
            this.ToolTipLabel.TextChanged += new System.EventHandler(this.ToolTipLabel_TextChanged);
            // 
            // StatusBarLabel
            // 
            this.StatusBarLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.StatusBarLabel.AutoSize = true;
            this.StatusBarLabel.BackColor = System.Drawing.Color.Transparent;
            this.StatusBarLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.StatusBarLabel.Location = new System.Drawing.Point(15, 370);
            this.StatusBarLabel.Name = "StatusBarLabel";
            this.StatusBarLabel.Size = new System.Drawing.Size(0, 13);
            this.StatusBarLabel.TabIndex = 8;
            // 
            // AutoPlayCheckbox
            // 
            this.AutoPlayCheckbox.AutoSize = true;
            this.AutoPlayCheckbox.BackColor = System.Drawing.Color.White;
            this.AutoPlayCheckbox.FlatAppearance.BorderSize = 0;
            this.AutoPlayCheckbox.Location = new System.Drawing.Point(435, 3);
            this.AutoPlayCheckbox.Name = "AutoPlayCheckbox";
            this.AutoPlayCheckbox.Size = new System.Drawing.Size(80, 17);
            this.AutoPlayCheckbox.TabIndex = 7;
            this.AutoPlayCheckbox.Text = "Auto Play";
            this.AutoPlayCheckbox.UseVisualStyleBackColor = false;
            this.AutoPlayCheckbox.Visible = false;
            // 
            // PlayHeadsetCheckbox
            // 
            this.PlayHeadsetCheckbox.AutoSize = true;
            this.PlayHeadsetCheckbox.BackColor = System.Drawing.Color.White;
            this.PlayHeadsetCheckbox.FlatAppearance.BorderSize = 0;
            this.PlayHeadsetCheckbox.Location = new System.Drawing.Point(521, 3);
            this.PlayHeadsetCheckbox.Name = "PlayHeadsetCheckbox";
            this.PlayHeadsetCheckbox.Size = new System.Drawing.Size(100, 17);
            this.PlayHeadsetCheckbox.TabIndex = 7;
            this.PlayHeadsetCheckbox.Text = "Play Headset";
            this.PlayHeadsetCheckbox.UseVisualStyleBackColor = false;
            this.PlayHeadsetCheckbox.Visible = false;
            this.PlayHeadsetCheckbox.CheckedChanged += new System.EventHandler(this.PlayHeadsetCheckbox_CheckedChanged);
            // 
            // PlayPhoneCheckbox
            // 
            this.PlayPhoneCheckbox.AutoSize = true;
            this.PlayPhoneCheckbox.BackColor = System.Drawing.Color.White;
            this.PlayPhoneCheckbox.FlatAppearance.BorderSize = 0;
            this.PlayPhoneCheckbox.Location = new System.Drawing.Point(335, 3);
            this.PlayPhoneCheckbox.Name = "PlayPhoneCheckbox";
            this.PlayPhoneCheckbox.Size = new System.Drawing.Size(88, 17);
            this.PlayPhoneCheckbox.TabIndex = 7;
            this.PlayPhoneCheckbox.Text = "Play Phone";
            this.PlayPhoneCheckbox.UseVisualStyleBackColor = false;
            this.PlayPhoneCheckbox.Visible = false;
            this.PlayPhoneCheckbox.CheckedChanged += new System.EventHandler(this.PlayPhoneCheckbox_CheckedChanged);
            // 
            // LockBtn
            // 
            this.LockBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.LockBtn.BackColor = System.Drawing.Color.Transparent;
            this.LockBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.LockBtn.Location = new System.Drawing.Point(562, 119);
            this.LockBtn.Name = "LockBtn";
            this.LockBtn.Size = new System.Drawing.Size(48, 24);
            this.LockBtn.TabIndex = 6;
            this.LockBtn.TabStop = false;
            // 
            // ShowListBtn
            // 
            this.ShowListBtn.BackColor = System.Drawing.Color.Transparent;
            this.ShowListBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ShowListBtn.Location = new System.Drawing.Point(407, 119);
            this.ShowListBtn.Name = "ShowListBtn";
            this.ShowListBtn.Size = new System.Drawing.Size(48, 24);
            this.ShowListBtn.TabIndex = 6;
            this.ShowListBtn.TabStop = false;
            this.ShowListBtn.Click += new System.EventHandler(this.ShowListBtn_Click);
            // 
            // OpenFileBtn
            // 
            this.OpenFileBtn.BackColor = System.Drawing.Color.Transparent;
            this.OpenFileBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.OpenFileBtn.Location = new System.Drawing.Point(360, 119);
            this.OpenFileBtn.Name = "OpenFileBtn";
            this.OpenFileBtn.Size = new System.Drawing.Size(48, 24);
            this.OpenFileBtn.TabIndex = 6;
            this.OpenFileBtn.TabStop = false;
            // 
            // RecordPauseBtn
            // 
            this.RecordPauseBtn.BackColor = System.Drawing.Color.Transparent;
            this.RecordPauseBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.RecordPauseBtn.Location = new System.Drawing.Point(14, 24);
            this.RecordPauseBtn.Name = "RecordPauseBtn";
            this.RecordPauseBtn.Size = new System.Drawing.Size(48, 48);
            this.RecordPauseBtn.TabIndex = 15;
            this.RecordPauseBtn.TabStop = false;
            this.RecordPauseBtn.EnabledChanged += new System.EventHandler(this.RecordPauseBtn_EnabledChanged);
            this.RecordPauseBtn.Click += new System.EventHandler(this.RecordPauseBtn_Click);
            // 
            // RecordStopBtn
            // 
            this.RecordStopBtn.BackColor = System.Drawing.Color.Transparent;
            this.RecordStopBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.RecordStopBtn.Location = new System.Drawing.Point(61, 24);
            this.RecordStopBtn.Name = "RecordStopBtn";
            this.RecordStopBtn.Size = new System.Drawing.Size(48, 48);
            this.RecordStopBtn.TabIndex = 14;
            this.RecordStopBtn.TabStop = false;
            this.RecordStopBtn.EnabledChanged += new System.EventHandler(this.RecordStopBtn_EnabledChanged);
            this.RecordStopBtn.Click += new System.EventHandler(this.RecordStopBtn_Click);
            // 
            // RecordSimulation
            // 
            this.RecordSimulation.Tick += new System.EventHandler(this.RecordSimulation_Tick);
            // 
            // AnimationTimer
            // 
            this.AnimationTimer.Interval = 30;
            this.AnimationTimer.Tick += new System.EventHandler(this.AnimationTimer_Tick);
            // 
            // PlayPhoneBtn
            // 
            this.PlayPhoneBtn.BackColor = System.Drawing.Color.Transparent;
            this.PlayPhoneBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.PlayPhoneBtn.Location = new System.Drawing.Point(26, 119);
            this.PlayPhoneBtn.Name = "PlayPhoneBtn";
            this.PlayPhoneBtn.Size = new System.Drawing.Size(24, 24);
            this.PlayPhoneBtn.TabIndex = 6;
            this.PlayPhoneBtn.TabStop = false;
            this.PlayPhoneBtn.Click += new System.EventHandler(this.PlayPhoneBtn_Click);
            // 
            // PlayHeadsetBtn
            // 
            this.PlayHeadsetBtn.BackColor = System.Drawing.Color.Transparent;
            this.PlayHeadsetBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.PlayHeadsetBtn.Location = new System.Drawing.Point(73, 119);
            this.PlayHeadsetBtn.Name = "PlayHeadsetBtn";
            this.PlayHeadsetBtn.Size = new System.Drawing.Size(24, 24);
            this.PlayHeadsetBtn.TabIndex = 6;
            this.PlayHeadsetBtn.TabStop = false;
            this.PlayHeadsetBtn.Click += new System.EventHandler(this.PlayHeadsetBtn_Click);
            // 
            // SmallPlayerPanel
            // 
            this.SmallPlayerPanel.Controls.Add(this.SmallBookmarkBtn);
            this.SmallPlayerPanel.Controls.Add(this.SmallExitBtn);
            this.SmallPlayerPanel.Controls.Add(this.SmallMinimizeBtn);
            this.SmallPlayerPanel.Controls.Add(this.SmallZoomBtn);
            this.SmallPlayerPanel.Controls.Add(this.SmallStopBtn);
            this.SmallPlayerPanel.Controls.Add(this.SmallRecordBtn);
            this.SmallPlayerPanel.Controls.Add(this.SmallRecordRoomBtn);
            this.SmallPlayerPanel.Controls.Add(this.SmallPositionText);
            this.SmallPlayerPanel.Controls.Add(this.SmallDurationText);
            this.SmallPlayerPanel.Controls.Add(this.SmallPlayBtn);
            this.SmallPlayerPanel.Controls.Add(this.SmallRecordPauseBtn);
            this.SmallPlayerPanel.Controls.Add(this.SmallRecordStopBtn);
            this.SmallPlayerPanel.Controls.Add(this.SmallPauseBtn);
            this.SmallPlayerPanel.Controls.Add(this.SmallFileNameLabel);
            this.SmallPlayerPanel.Controls.Add(this.SmallPlayHeadsetBtn);
            this.SmallPlayerPanel.Controls.Add(this.SmallPlayPhoneBtn);
            this.SmallPlayerPanel.Location = new System.Drawing.Point(0, 0);
            this.SmallPlayerPanel.Name = "SmallPlayerPanel";
            this.SmallPlayerPanel.Size = new System.Drawing.Size(323, 104);
            this.SmallPlayerPanel.TabIndex = 16;
            this.SmallPlayerPanel.Visible = false;
            this.SmallPlayerPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Background_MouseDown);
            this.SmallPlayerPanel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Background_MouseMove);
            this.SmallPlayerPanel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Background_MouseUp);
            // 
            // SmallBookmarkBtn
            // 
            this.SmallBookmarkBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.SmallBookmarkBtn.BackColor = System.Drawing.Color.Transparent;
            this.SmallBookmarkBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.SmallBookmarkBtn.Location = new System.Drawing.Point(281, 35);
            this.SmallBookmarkBtn.Name = "SmallBookmarkBtn";
            this.SmallBookmarkBtn.Size = new System.Drawing.Size(24, 24);
            this.SmallBookmarkBtn.TabIndex = 6;
            this.SmallBookmarkBtn.TabStop = false;
            this.SmallBookmarkBtn.Click += new System.EventHandler(this.BookmarkBtn_Click);
            // 
            // SmallExitBtn
            // 
            this.SmallExitBtn.BackColor = System.Drawing.Color.Transparent;
            this.SmallExitBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.SmallExitBtn.Location = new System.Drawing.Point(300, 2);
            this.SmallExitBtn.Margin = new System.Windows.Forms.Padding(1, 3, 1, 3);
            this.SmallExitBtn.Name = "SmallExitBtn";
            this.SmallExitBtn.Size = new System.Drawing.Size(16, 16);
            this.SmallExitBtn.TabIndex = 18;
            this.SmallExitBtn.TabStop = false;
            this.SmallExitBtn.Click += new System.EventHandler(this.ExitBtn_Click);
            // 
            // SmallMinimizeBtn
            // 
            this.SmallMinimizeBtn.BackColor = System.Drawing.Color.Transparent;
            this.SmallMinimizeBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.SmallMinimizeBtn.Location = new System.Drawing.Point(284, 2);
            this.SmallMinimizeBtn.Margin = new System.Windows.Forms.Padding(1, 3, 1, 3);
            this.SmallMinimizeBtn.Name = "SmallMinimizeBtn";
            this.SmallMinimizeBtn.Size = new System.Drawing.Size(16, 16);
            this.SmallMinimizeBtn.TabIndex = 17;
            this.SmallMinimizeBtn.TabStop = false;
            this.SmallMinimizeBtn.Click += new System.EventHandler(this.MinimizeBtn_Click);
            // 
            // SmallZoomBtn
            // 
            this.SmallZoomBtn.BackColor = System.Drawing.Color.Transparent;
            this.SmallZoomBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.SmallZoomBtn.Location = new System.Drawing.Point(268, 2);
            this.SmallZoomBtn.Margin = new System.Windows.Forms.Padding(1, 3, 1, 3);
            this.SmallZoomBtn.Name = "SmallZoomBtn";
            this.SmallZoomBtn.Size = new System.Drawing.Size(16, 16);
            this.SmallZoomBtn.TabIndex = 16;
            this.SmallZoomBtn.TabStop = false;
            this.SmallZoomBtn.Click += new System.EventHandler(this.SmallZoomBtn_Click);
            // 
            // SmallStopBtn
            // 
            this.SmallStopBtn.BackColor = System.Drawing.Color.Transparent;
            this.SmallStopBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.SmallStopBtn.Location = new System.Drawing.Point(29, 50);
            this.SmallStopBtn.Name = "SmallStopBtn";
            this.SmallStopBtn.Size = new System.Drawing.Size(24, 24);
            this.SmallStopBtn.TabIndex = 10;
            this.SmallStopBtn.TabStop = false;
            this.SmallStopBtn.Click += new System.EventHandler(this.StopBtn_Click);
            // 
            // SmallRecordBtn
            // 
            this.SmallRecordBtn.BackColor = System.Drawing.Color.Transparent;
            this.SmallRecordBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.SmallRecordBtn.Location = new System.Drawing.Point(4, 25);
            this.SmallRecordBtn.Name = "SmallRecordBtn";
            this.SmallRecordBtn.Size = new System.Drawing.Size(24, 24);
            this.SmallRecordBtn.TabIndex = 8;
            this.SmallRecordBtn.TabStop = false;
            this.SmallRecordBtn.Click += new System.EventHandler(this.RecordBtn_Click);
            // 
            // SmallRecordRoomBtn
            // 
            this.SmallRecordRoomBtn.BackColor = System.Drawing.Color.Transparent;
            this.SmallRecordRoomBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.SmallRecordRoomBtn.Location = new System.Drawing.Point(29, 25);
            this.SmallRecordRoomBtn.Name = "SmallRecordRoomBtn";
            this.SmallRecordRoomBtn.Size = new System.Drawing.Size(24, 24);
            this.SmallRecordRoomBtn.TabIndex = 7;
            this.SmallRecordRoomBtn.TabStop = false;
            this.SmallRecordRoomBtn.Click += new System.EventHandler(this.RecordRoomBtn_Click);
            // 
            // SmallPositionText
            // 
            this.SmallPositionText.AutoSize = true;
            this.SmallPositionText.BackColor = System.Drawing.Color.Transparent;
            this.SmallPositionText.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold);
            this.SmallPositionText.Location = new System.Drawing.Point(104, 21);
            this.SmallPositionText.Name = "SmallPositionText";
            this.SmallPositionText.Size = new System.Drawing.Size(84, 18);
            this.SmallPositionText.TabIndex = 2;
            this.SmallPositionText.Text = "00:00:00.00";
            // 
            // SmallDurationText
            // 
            this.SmallDurationText.AutoSize = true;
            this.SmallDurationText.BackColor = System.Drawing.Color.Transparent;
            this.SmallDurationText.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.SmallDurationText.ForeColor = System.Drawing.Color.Black;
            this.SmallDurationText.Location = new System.Drawing.Point(185, 23);
            this.SmallDurationText.Name = "SmallDurationText";
            this.SmallDurationText.Size = new System.Drawing.Size(78, 15);
            this.SmallDurationText.TabIndex = 2;
            this.SmallDurationText.Text = "/ 00:00:00.00";
            // 
            // SmallPlayBtn
            // 
            this.SmallPlayBtn.BackColor = System.Drawing.Color.Transparent;
            this.SmallPlayBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.SmallPlayBtn.Location = new System.Drawing.Point(4, 50);
            this.SmallPlayBtn.Name = "SmallPlayBtn";
            this.SmallPlayBtn.Size = new System.Drawing.Size(24, 24);
            this.SmallPlayBtn.TabIndex = 9;
            this.SmallPlayBtn.TabStop = false;
            this.SmallPlayBtn.Click += new System.EventHandler(this.PlayBtn_Click);
            // 
            // SmallRecordPauseBtn
            // 
            this.SmallRecordPauseBtn.BackColor = System.Drawing.Color.Transparent;
            this.SmallRecordPauseBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.SmallRecordPauseBtn.Location = new System.Drawing.Point(4, 25);
            this.SmallRecordPauseBtn.Name = "SmallRecordPauseBtn";
            this.SmallRecordPauseBtn.Size = new System.Drawing.Size(24, 24);
            this.SmallRecordPauseBtn.TabIndex = 15;
            this.SmallRecordPauseBtn.TabStop = false;
            this.SmallRecordPauseBtn.Click += new System.EventHandler(this.RecordPauseBtn_Click);
            // 
            // SmallRecordStopBtn
            // 
            this.SmallRecordStopBtn.BackColor = System.Drawing.Color.Transparent;
            this.SmallRecordStopBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.SmallRecordStopBtn.Location = new System.Drawing.Point(29, 25);
            this.SmallRecordStopBtn.Name = "SmallRecordStopBtn";
            this.SmallRecordStopBtn.Size = new System.Drawing.Size(24, 24);
            this.SmallRecordStopBtn.TabIndex = 14;
            this.SmallRecordStopBtn.TabStop = false;
            this.SmallRecordStopBtn.Click += new System.EventHandler(this.RecordStopBtn_Click);
            // 
            // SmallPauseBtn
            // 
            this.SmallPauseBtn.BackColor = System.Drawing.Color.Transparent;
            this.SmallPauseBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.SmallPauseBtn.Location = new System.Drawing.Point(4, 50);
            this.SmallPauseBtn.Name = "SmallPauseBtn";
            this.SmallPauseBtn.Size = new System.Drawing.Size(24, 24);
            this.SmallPauseBtn.TabIndex = 12;
            this.SmallPauseBtn.TabStop = false;
            this.SmallPauseBtn.Click += new System.EventHandler(this.PauseBtn_Click);
            // 
            // SmallFileNameLabel
            // 
            this.SmallFileNameLabel.BackColor = System.Drawing.Color.Transparent;
            this.SmallFileNameLabel.Font = new System.Drawing.Font("Tahoma", 6.5F, System.Drawing.FontStyle.Bold);
            this.SmallFileNameLabel.ForeColor = System.Drawing.Color.White;
            this.SmallFileNameLabel.Location = new System.Drawing.Point(64, 67);
            this.SmallFileNameLabel.Name = "SmallFileNameLabel";
            this.SmallFileNameLabel.Size = new System.Drawing.Size(253, 15);
            this.SmallFileNameLabel.TabIndex = 3;
            this.SmallFileNameLabel.Text = "No audio file loaded.";
            // 
            // SmallPlayHeadsetBtn
            // 
            this.SmallPlayHeadsetBtn.BackColor = System.Drawing.Color.Transparent;
            this.SmallPlayHeadsetBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.SmallPlayHeadsetBtn.Location = new System.Drawing.Point(29, 76);
            this.SmallPlayHeadsetBtn.Name = "SmallPlayHeadsetBtn";
            this.SmallPlayHeadsetBtn.Size = new System.Drawing.Size(24, 24);
            this.SmallPlayHeadsetBtn.TabIndex = 6;
            this.SmallPlayHeadsetBtn.TabStop = false;
            this.SmallPlayHeadsetBtn.Click += new System.EventHandler(this.PlayHeadsetBtn_Click);
            // 
            // SmallPlayPhoneBtn
            // 
            this.SmallPlayPhoneBtn.BackColor = System.Drawing.Color.Transparent;
            this.SmallPlayPhoneBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.SmallPlayPhoneBtn.Location = new System.Drawing.Point(4, 76);
            this.SmallPlayPhoneBtn.Name = "SmallPlayPhoneBtn";
            this.SmallPlayPhoneBtn.Size = new System.Drawing.Size(24, 24);
            this.SmallPlayPhoneBtn.TabIndex = 6;
            this.SmallPlayPhoneBtn.TabStop = false;
            this.SmallPlayPhoneBtn.Click += new System.EventHandler(this.PlayPhoneBtn_Click);
            // 
            // TrimBtn
            // 
            this.TrimBtn.BackColor = System.Drawing.Color.Transparent;
            this.TrimBtn.ContextMenuStrip = this.TrimContextMenu;
            this.TrimBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.TrimBtn.Location = new System.Drawing.Point(219, 31);
            this.TrimBtn.Name = "TrimBtn";
            this.TrimBtn.Size = new System.Drawing.Size(24, 24);
            this.TrimBtn.TabIndex = 6;
            this.TrimBtn.TabStop = false;
            this.TrimBtn.Click += new System.EventHandler(this.TrimBtn_Click);
            // 
            // TrimContextMenu
            // 
            this.TrimContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.trimStartToolStripMenuItem,
            this.trimEndToolStripMenuItem});
            this.TrimContextMenu.Name = "TrimContextMenu";
            this.TrimContextMenu.Size = new System.Drawing.Size(133, 48);
            // 
            // trimStartToolStripMenuItem
            // 
            this.trimStartToolStripMenuItem.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.trimStartToolStripMenuItem.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(136)))));
            this.trimStartToolStripMenuItem.Name = "trimStartToolStripMenuItem";
            this.trimStartToolStripMenuItem.Size = new System.Drawing.Size(132, 22);
            this.trimStartToolStripMenuItem.Text = "Trim Start";
            this.trimStartToolStripMenuItem.Click += new System.EventHandler(this.trimStartToolStripMenuItem_Click);
            // 
            // trimEndToolStripMenuItem
            // 
            this.trimEndToolStripMenuItem.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.trimEndToolStripMenuItem.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(136)))));
            this.trimEndToolStripMenuItem.Name = "trimEndToolStripMenuItem";
            this.trimEndToolStripMenuItem.Size = new System.Drawing.Size(132, 22);
            this.trimEndToolStripMenuItem.Text = "Trim End";
            this.trimEndToolStripMenuItem.Click += new System.EventHandler(this.trimEndToolStripMenuItem_Click);
            // 
            // VolumeTrackBar
            // 
            this.VolumeTrackBar.BackColor = System.Drawing.Color.Transparent;
            this.VolumeTrackBar.BorderColor = System.Drawing.SystemColors.ActiveBorder;
            this.VolumeTrackBar.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.VolumeTrackBar.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(123)))), ((int)(((byte)(125)))), ((int)(((byte)(123)))));
            this.VolumeTrackBar.IndentHeight = 6;
            this.VolumeTrackBar.Location = new System.Drawing.Point(525, 29);
            this.VolumeTrackBar.Maximum = 100;
            this.VolumeTrackBar.Minimum = 0;
            this.VolumeTrackBar.Name = "VolumeTrackBar";
            this.VolumeTrackBar.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.VolumeTrackBar.Size = new System.Drawing.Size(24, 88);
            this.VolumeTrackBar.TabIndex = 17;
            this.VolumeTrackBar.TextTickStyle = System.Windows.Forms.TickStyle.None;
            this.VolumeTrackBar.TickColor = System.Drawing.Color.FromArgb(((int)(((byte)(148)))), ((int)(((byte)(146)))), ((int)(((byte)(148)))));
            this.VolumeTrackBar.TickHeight = 4;
            this.VolumeTrackBar.TickStyle = System.Windows.Forms.TickStyle.None;
            this.VolumeTrackBar.TrackerColor = System.Drawing.Color.FromArgb(((int)(((byte)(198)))), ((int)(((byte)(30)))), ((int)(((byte)(24)))));
            this.VolumeTrackBar.TrackerSize = new System.Drawing.Size(12, 12);
            this.VolumeTrackBar.TrackLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(90)))), ((int)(((byte)(93)))), ((int)(((byte)(90)))));
            this.VolumeTrackBar.TrackLineHeight = 3;
            this.VolumeTrackBar.Value = 70;
            this.VolumeTrackBar.Visible = false;
            this.VolumeTrackBar.ValueChanged += new EConTech.Windows.MACUI.ValueChangedHandler(this.VolumeTrackBar_ValueChanged);
            // 
            // PositionTrackBar
            // 
            this.PositionTrackBar.BackColor = System.Drawing.Color.Transparent;
            this.PositionTrackBar.BorderColor = System.Drawing.SystemColors.ActiveBorder;
            this.PositionTrackBar.Enabled = false;
            this.PositionTrackBar.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PositionTrackBar.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(123)))), ((int)(((byte)(125)))), ((int)(((byte)(123)))));
            this.PositionTrackBar.IndentHeight = 6;
            this.PositionTrackBar.Location = new System.Drawing.Point(214, 71);
            this.PositionTrackBar.Maximum = 100;
            this.PositionTrackBar.Minimum = 0;
            this.PositionTrackBar.Name = "PositionTrackBar";
            this.PositionTrackBar.Size = new System.Drawing.Size(262, 24);
            this.PositionTrackBar.TabIndex = 17;
            this.PositionTrackBar.TextTickStyle = System.Windows.Forms.TickStyle.None;
            this.PositionTrackBar.TickColor = System.Drawing.Color.FromArgb(((int)(((byte)(148)))), ((int)(((byte)(146)))), ((int)(((byte)(148)))));
            this.PositionTrackBar.TickHeight = 4;
            this.PositionTrackBar.TickStyle = System.Windows.Forms.TickStyle.None;
            this.PositionTrackBar.TrackerColor = System.Drawing.Color.FromArgb(((int)(((byte)(198)))), ((int)(((byte)(30)))), ((int)(((byte)(24)))));
            this.PositionTrackBar.TrackerSize = new System.Drawing.Size(6, 12);
            this.PositionTrackBar.TrackLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(90)))), ((int)(((byte)(93)))), ((int)(((byte)(90)))));
            this.PositionTrackBar.TrackLineHeight = 3;
            this.PositionTrackBar.Value = 0;
            this.PositionTrackBar.Visible = false;
            this.PositionTrackBar.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PositionTrackBar_MouseDown);
            this.PositionTrackBar.MouseUp += new System.Windows.Forms.MouseEventHandler(this.PositionTrackBar_MouseUp);
            // 
            // AutoRecordingTimer
            // 
            this.AutoRecordingTimer.Interval = 500;
            this.AutoRecordingTimer.Tick += new System.EventHandler(this.AutoRecordingTimer_Tick);
            // 
            // PlaylistGrid
            // 
            this.PlaylistGrid.AllowUserToAddRows = false;
            this.PlaylistGrid.AllowUserToDeleteRows = false;
            this.PlaylistGrid.AllowUserToResizeRows = false;
            dataGridViewCellStyle7.BackColor = System.Drawing.Color.White;
            this.PlaylistGrid.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle7;
            this.PlaylistGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.PlaylistGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.PlaylistGrid.BackgroundColor = System.Drawing.Color.GhostWhite;
            this.PlaylistGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.PlaylistGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Type,
            this.FileName,
            this.Format,
            this.Date,
            this.Length,
            this.Subject,
            this.Source,
            this.User});
            this.PlaylistGrid.ContextMenuStrip = this.FilesGridContextMenu;
            this.PlaylistGrid.Location = new System.Drawing.Point(5, 36);
            this.PlaylistGrid.Name = "PlaylistGrid";
            this.PlaylistGrid.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            dataGridViewCellStyle8.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(245)))), ((int)(((byte)(250)))));
            this.PlaylistGrid.RowsDefaultCellStyle = dataGridViewCellStyle8;
            this.PlaylistGrid.RowTemplate.Height = 18;
            this.PlaylistGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.PlaylistGrid.Size = new System.Drawing.Size(591, 287);
            this.PlaylistGrid.TabIndex = 7;
            this.PlaylistGrid.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.PlaylistGrid_CellBeginEdit);
            this.PlaylistGrid.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.PlaylistGrid_CellDoubleClick);
            this.PlaylistGrid.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.PlaylistGrid_CellEndEdit);
            this.PlaylistGrid.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.PlaylistGrid_CellMouseDown);
            this.PlaylistGrid.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.PlaylistGrid_RowsAdded);
            this.PlaylistGrid.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler(this.PlaylistGrid_RowsRemoved);
            this.PlaylistGrid.SortCompare += new System.Windows.Forms.DataGridViewSortCompareEventHandler(this.PlaylistGrid_SortCompare);
            this.PlaylistGrid.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PlaylistGrid_KeyDown);
            // 
            // Type
            // 
            this.Type.FillWeight = 9F;
            this.Type.HeaderText = "Type";
            this.Type.Name = "Type";
            this.Type.ReadOnly = true;
            // 
            // FileName
            // 
            this.FileName.FillWeight = 20F;
            this.FileName.HeaderText = "FileName";
            this.FileName.Name = "FileName";
            // 
            // Format
            // 
            this.Format.FillWeight = 11F;
            this.Format.HeaderText = "Format";
            this.Format.Name = "Format";
            this.Format.ReadOnly = true;
            // 
            // Date
            // 
            this.Date.FillWeight = 24F;
            this.Date.HeaderText = "Date";
            this.Date.Name = "Date";
            this.Date.ReadOnly = true;
            // 
            // Length
            // 
            this.Length.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.Length.FillWeight = 6F;
            this.Length.HeaderText = "Length";
            this.Length.Name = "Length";
            this.Length.ReadOnly = true;
            this.Length.Width = 80;
            // 
            // Subject
            // 
            this.Subject.FillWeight = 15F;
            this.Subject.HeaderText = "Subject";
            this.Subject.Name = "Subject";
            this.Subject.ReadOnly = true;
            // 
            // Source
            // 
            this.Source.FillWeight = 15F;
            this.Source.HeaderText = "Source";
            this.Source.Name = "Source";
            this.Source.ReadOnly = true;
            // 
            // User
            // 
            this.User.HeaderText = "User";
            this.User.Name = "User";
            this.User.Visible = false;
            // 
            // Player
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Pink;
            this.ClientSize = new System.Drawing.Size(640, 545);
            this.Controls.Add(this.SmallPlayerPanel);
            this.Controls.Add(this.PositionText);
            this.Controls.Add(this.DurationText);
            this.Controls.Add(this.StopBtn);
            this.Controls.Add(this.Playlist);
            this.Controls.Add(this.PlayerTitle);
            this.Controls.Add(this.TopButtonsFlowLayoutPanel);
            this.Controls.Add(this.FileNameLabel);
            this.Controls.Add(this.VolumeTrackBar);
            this.Controls.Add(this.FFBtn);
            this.Controls.Add(this.VolumeBtn);
            this.Controls.Add(this.BookmarkBtn);
            this.Controls.Add(this.OpenFileBtn);
            this.Controls.Add(this.StartBtn);
            this.Controls.Add(this.TrimBtn);
            this.Controls.Add(this.LockBtn);
            this.Controls.Add(this.EndBtn);
            this.Controls.Add(this.ShowListBtn);
            this.Controls.Add(this.PlayPhoneBtn);
            this.Controls.Add(this.PositionTrackBar);
            this.Controls.Add(this.RecRoomCheckbox);
            this.Controls.Add(this.PlayHeadsetBtn);
            this.Controls.Add(this.RWBtn);
            this.Controls.Add(this.RecordBtn);
            this.Controls.Add(this.RecordPauseBtn);
            this.Controls.Add(this.PlayBtn);
            this.Controls.Add(this.PauseBtn);
            this.Controls.Add(this.RecordRoomBtn);
            this.Controls.Add(this.RecordStopBtn);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.DarkSlateGray;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Player";
            this.Text = "WAV Player";
            this.TransparencyKey = System.Drawing.Color.Pink;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Player_FormClosing);
            this.Load += new System.EventHandler(this.Player_Load);
            this.Shown += new System.EventHandler(this.Player_Shown);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Background_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Background_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Background_MouseUp);
            ((System.ComponentModel.ISupportInitialize)(this.PlayBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RecordBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.StopBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.StartBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.EndBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.VolumeBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BookmarkBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ExitBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MaximizeBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MinimizeBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ZoomBtn)).EndInit();
            this.TrayIconContextMenu.ResumeLayout(false);
            this.TopButtonsFlowLayoutPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PauseBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.FFBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RWBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RecordRoomBtn)).EndInit();
            this.Playlist.ResumeLayout(false);
            this.Playlist.PerformLayout();
            this.TabControlPanel.ResumeLayout(false);
            this.TabControl.ResumeLayout(false);
            this.QueryTabPage.ResumeLayout(false);
            this.QueryTabPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DeleteQueryBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SaveQueryBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Separator9)).EndInit();
            this.QueryPanel.ResumeLayout(false);
            this.QueryPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ClearQueryBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.QueriesGridView)).EndInit();
            this.ListTabPage.ResumeLayout(false);
            this.ListTabPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Separator7)).EndInit();
            this.FilesGridContextMenu.ResumeLayout(false);
            this.RecDataTabPage.ResumeLayout(false);
            this.RecDataTabPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Separator8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BookmarksGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ApplyChangesBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BookmarkDeleteBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ClearBookmarksBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CompressBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.FTPBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BackupBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BackupAndRemoveBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ListPrevBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RemoveBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SendByEmailBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ListNextBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.AutoPlayBtn)).EndInit();
            this.DeviceControlTabPage.ResumeLayout(false);
            this.DeviceControlTabPage.PerformLayout();
            this.DeviceControlTabControl.ResumeLayout(false);
            this.DeviceTabPage.ResumeLayout(false);
            this.DeviceTabPage.PerformLayout();
            this.DeviceButtonsPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.SparkyGainTextBox)).EndInit();
            this.LogTabPage.ResumeLayout(false);
            this.LogTabPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Separator10)).EndInit();
            this.AdminTabPage.ResumeLayout(false);
            this.AdminTabs.ResumeLayout(false);
            this.GeneralTabPage.ResumeLayout(false);
            this.GeneralTabPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Separator2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Separator1)).EndInit();
            this.UsersTabPage.ResumeLayout(false);
            this.UsersTabPage.PerformLayout();
            this.UserTabControl.ResumeLayout(false);
            this.UserProfileTabPage.ResumeLayout(false);
            this.UserProfileTabPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Separator3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Separator4)).EndInit();
            this.UserSettingsTabPage.ResumeLayout(false);
            this.UserSettingsTabPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Separator5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.UsersGrid)).EndInit();
            this.RolesTabPage.ResumeLayout(false);
            this.RoleSpecificSettings.ResumeLayout(false);
            this.RoleSpecificSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.RolesGrid)).EndInit();
            this.CentralizedProfileTabPage.ResumeLayout(false);
            this.CentralizedProfileTabPage.PerformLayout();
            this.EnterprisePanel.ResumeLayout(false);
            this.EnterprisePanel.PerformLayout();
            this.CentralizedProfilePanel.ResumeLayout(false);
            this.CentralizedProfilePanel.PerformLayout();
            this.AutoUpdateTabPage.ResumeLayout(false);
            this.AutoUpdateTabPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CheckForUpdatesEveryXDaysTextbox)).EndInit();
            this.InterfacingTabPage.ResumeLayout(false);
            this.InterfacingTabPage.PerformLayout();
            this.InterfacingPanel.ResumeLayout(false);
            this.InterfacingPanel.PerformLayout();

            ((System.ComponentModel.ISupportInitialize)(this.LockBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ShowListBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.OpenFileBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RecordPauseBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RecordStopBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PlayPhoneBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PlayHeadsetBtn)).EndInit();
            this.SmallPlayerPanel.ResumeLayout(false);
            this.SmallPlayerPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SmallBookmarkBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SmallExitBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SmallMinimizeBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SmallZoomBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SmallStopBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SmallRecordBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SmallRecordRoomBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SmallPlayBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SmallRecordPauseBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SmallRecordStopBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SmallPauseBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SmallPlayHeadsetBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SmallPlayPhoneBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TrimBtn)).EndInit();
            this.TrimContextMenu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PlaylistGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }



    }
}
