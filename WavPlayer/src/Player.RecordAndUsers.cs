/*
 * Drives the form's recording controls for the USB recorder and edits the per-user and per-role
 * settings kept in INI files. Starting a phone or room recording names the file from the start
 * time, starts or resumes the device, and lays the pause and stop buttons over the record buttons.
 * A timer shows the length recorded so far while a recording runs. Stopping renames the file,
 * deletes it if it is shorter than the user's minimum, or otherwise files it in the playlist and
 * queues the compress, upload and backup tasks. The user and role handlers read and write
 * USERS_FILE and ROLES_FILE entries, using each control's Tag as the key.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Media;

using WavPlayer.URxWebService;

namespace WavPlayer
{
	public partial class Player : System.Windows.Forms.Form
	{
		#region Event_handlers
		// Record with usb record device from phone
		private void RecordBtn_Click(object sender, System.EventArgs e)
		{
			//stop playing if playing something
			if (wpWavPlayer != null)
			{
				// Playback is stopped and the file unloaded first, so the player is idle before
				// the recorder starts.
				StopPlay();
				LoadFile(null);
			}
			// Returning here leaves the recorder untouched: nothing is logged or reported, but
			// playback has already stopped.
			if (urUSBRecorder.DeviceInitialized == false)
			{
				return; //record button should be disabled if device is not connected!
			}
			// m_bPaused decides whether the log and the enterprise report say "resumed" or
			// "started"; the same test is made twice, once for each.
			if (m_bPaused)
				LogTextBox.BeginInvoke(new UpdateLog(this.AddToLog), new object[] { "Record phone resumed" });
			else
				LogTextBox.BeginInvoke(new UpdateLog(this.AddToLog), new object[] { "Record phone started" });

			if (m_bPaused)
				EnterpriseReport(RecorderStatus.RECORDING_PHONE, RecorderAction.RECORD_PHONE_RESUME);
			else
				EnterpriseReport(RecorderStatus.RECORDING_PHONE, RecorderAction.RECORD_PHONE_START);

			// Auto recording is switched off only when a new manual recording begins; a paused
			// recording or one started automatically leaves it as it is. RecordStopBtn_Click
			// switches it back on according to the user's AutoRoomRecording and AutoPhoneRecording
			// settings.
			if (!urUSBRecorder.RecordingPaused && !m_bIsAutoRecording)
				urUSBRecorder.SwitchAutoRecording(false, false); //forbid auto phone recording, until auto room (if defined) becomes active OR until the end of this manual recording

			// RecordStopBtn_Click finds the row again afterwards by looking up the new file's name
			// in PlaylistGrid.
			m_grLoadedRow = null; //because now I record on top of the file finding probably deleted GOTCHA!!

			// A recorder that is not recording starts a new file. A recorder that is already
			// recording can only be resumed from pause.
			if (!urUSBRecorder.Recording)
			{
				// m_dtRecordStart supplies the file name here and is later passed to SaveINF when
				// the recording stops.
				m_dtRecordStart = DateTime.Now;
				//generate a filename using special prefix for this user (or no prefix)
				string sPrefix = IniFile.GetString(AppVars.USERS_FILE, AppVars.User, "UserRecordingPrefix", "")+"-";
				// With no prefix configured the lookup returns "" and the string becomes "-", so
				// it is cleared to avoid a leading dash; a prefix "ab" becomes "ab-".
				if(sPrefix=="-") sPrefix="";
				// The name is [prefix-]yyMMdd!HHmmss_address.wav of the start time, with every field
				// zero-padded to two digits. The year is taken modulo the century by subtracting 2000.
				string sFileName = sPrefix + (m_dtRecordStart.Year - 2000).ToString().PadLeft(2, '0') + m_dtRecordStart.Month.ToString().PadLeft(2, '0') + m_dtRecordStart.Day.ToString().PadLeft(2, '0') + "!" + m_dtRecordStart.Hour.ToString().PadLeft(2, '0') + m_dtRecordStart.Minute.ToString().PadLeft(2, '0') + m_dtRecordStart.Second.ToString().PadLeft(2, '0') + "_" + urUSBRecorder.USBAddress + ".wav";
                // The full path is kept in m_sRecordingFileName, which the stop, rename and task
                // code all use.
                m_sRecordingFileName = m_sPath + "\\" + sFileName;
                sFileName = sFileName.Replace(".wav", "");
                // The name shown drops the extension and, when there is a dash, keeps only the
                // second dash-separated segment. For example "ab-NAME" shows as "NAME", and a name
                // with no dash is shown whole.
                OriginalFileNameValue.Text = sFileName.Split('-').Length <= 1 ? sFileName : sFileName.Split('-')[1];
                // FileNameTextBox starts out equal to the name without its prefix.
                // RecordStopBtn_Click renames the file only if the user has changed this text.
                FileNameTextBox.Text = OriginalFileNameValue.Text;
				// Phone recording takes the headset checkbox as its second argument.
				urUSBRecorder.RecordFromPhone(m_sRecordingFileName, PlayHeadsetCheckbox.Checked);

				SetStatusText();
				UpdateInterfaceFile(ApplicationState.Recording);
			}
			else
			{
                // If the recorder is recording and not paused, the handler returns before any
                // button or timer changes, so the layout of the recording already in progress
                // stays as it is.
                if (urUSBRecorder.RecordingPaused)
                    urUSBRecorder.ResumeRecord();
                else
                    return;     // error starting second record while recording is in progress!
            }

            // The timer drives RecordSimulation_Tick, which refreshes the time display.
            // RecordPauseBtn_Click and RecordStopBtn_Click turn it off again.
            RecordSimulation.Enabled = true;

			// modify record button
			RecordPauseBtn.Location = RecordBtn.Location; RecordPauseBtn.BringToFront(); 

			// modify small record button
			SmallRecordPauseBtn.Location = SmallRecordBtn.Location; SmallRecordPauseBtn.BringToFront(); 

			// modify record room button
			RecordStopBtn.Location = RecordRoomBtn.Location; RecordStopBtn.BringToFront(); 

			// modify small record room button
			SmallRecordStopBtn.Location = SmallRecordRoomBtn.Location; SmallRecordStopBtn.BringToFront(); 

			//disable the play button,
			PlayBtn.Enabled = false;
			PauseBtn.Enabled = false;
			StopBtn.Enabled = false;
			LockBtn.Enabled = false;
			// Bookmarks stay available while recording, but playback and lock controls do not.
			BookmarkBtn.Enabled = true;

			//and enable the data page
            EnableRecDataPage();
			UpdateButtonsState();
			// The data tab opens with Source focused so details can be typed while recording;
			// RecordStopBtn_Click keeps these typed values when it reloads the row.
			TabControl.SelectedTab = RecDataTabPage;
			SourceTextBox.Focus();
		}

		// Record with usb record device from room
		private void RecordRoomBtn_Click(object sender, System.EventArgs e)
		{
			//stop playing if playing something
			if (wpWavPlayer != null)
			{
				// Same sequence as RecordBtn_Click, but for the room input.
				StopPlay();
				LoadFile(null);
			}

			// Returning here leaves the recorder untouched, although any playback has already been
			// stopped.
			if (urUSBRecorder.DeviceInitialized == false) return; //record button should be disabled if device is not connected!

			if (m_bPaused)
			{
				LogTextBox.BeginInvoke(new UpdateLog(this.AddToLog), new object[] { "Record room resumed" });
			}
			else
				LogTextBox.BeginInvoke(new UpdateLog(this.AddToLog), new object[] { "Record room started" });


			// The report carries room status and either the resume or the start action, chosen by
			// m_bPaused.
			if (m_bPaused)
				EnterpriseReport(RecorderStatus.RECORDING_ROOM, RecorderAction.RECORD_ROOM_RESUME);
			else
				EnterpriseReport(RecorderStatus.RECORDING_ROOM, RecorderAction.RECORD_ROOM_START);

			// The same rule as for phone recording: auto recording is switched off only for a new
			// manual recording, and RecordStopBtn_Click switches it back on from the user's
			// settings.
			if (!urUSBRecorder.RecordingPaused && !m_bIsAutoRecording)
				urUSBRecorder.SwitchAutoRecording(false, false); //forbid auto phone recording, until auto room (if defined) becomes active OR until the end of this manual recording

			// RecordStopBtn_Click finds the row again afterwards by file name.
			m_grLoadedRow = null; //because now I record on top of the file finding probably deleted GOTCHA!!

			if (!urUSBRecorder.Recording)
			{
				m_dtRecordStart = DateTime.Now;
				//generate a filename using special prefix for this user (or no prefix)
				string sPrefix = IniFile.GetString(AppVars.USERS_FILE, AppVars.User, "UserRecordingPrefix", "") + "-";
				if (sPrefix == "-") sPrefix = "";
				string sFileName = sPrefix + (m_dtRecordStart.Year - 2000).ToString().PadLeft(2, '0') + m_dtRecordStart.Month.ToString().PadLeft(2, '0') + m_dtRecordStart.Day.ToString().PadLeft(2, '0') + "!" + m_dtRecordStart.Hour.ToString().PadLeft(2, '0') + m_dtRecordStart.Minute.ToString().PadLeft(2, '0') + m_dtRecordStart.Second.ToString().PadLeft(2, '0') + "_" + urUSBRecorder.USBAddress + ".wav";
                m_sRecordingFileName = m_sPath + "\\" + sFileName;
                sFileName = sFileName.Replace(".wav", "");
                OriginalFileNameValue.Text = sFileName.Split('-').Length <= 1 ? sFileName : sFileName.Split('-')[1];
                FileNameTextBox.Text = OriginalFileNameValue.Text;
				// Room recording takes no headset argument, unlike RecordFromPhone.
				urUSBRecorder.RecordFromRoom(m_sRecordingFileName);

				SetStatusText();
				UpdateInterfaceFile(ApplicationState.Recording);
			}
			else
			{
                // A paused recording is resumed. One that is still running causes an early return
                // with no UI change.
                if (urUSBRecorder.RecordingPaused)
                    urUSBRecorder.ResumeRecord();
                else
                    return;     // error starting second record while recording is in progress!
            }

            // Unlike the phone handler, this one puts the pause buttons over the room buttons and
            // the stop buttons over the phone buttons. RecordStopBtn_Click tags the file "Rm" when
            // RecordStopBtn sits at RecordBtn's location, and RecordPauseBtn_Click uses the pause
            // button's location to decide which record buttons to raise.
            RecordSimulation.Enabled = true;

			// modify record button
			RecordPauseBtn.Location = RecordRoomBtn.Location; RecordPauseBtn.BringToFront(); 

			// modify small record button
			SmallRecordPauseBtn.Location = SmallRecordRoomBtn.Location; SmallRecordPauseBtn.BringToFront(); 

			// modify record room button
			RecordStopBtn.Location = RecordBtn.Location; RecordStopBtn.BringToFront(); 

			// modify small record room button
			SmallRecordStopBtn.Location = SmallRecordBtn.Location; SmallRecordStopBtn.BringToFront(); 

			//disable the play button,
			PlayBtn.Enabled = false;
			PauseBtn.Enabled = false;
			StopBtn.Enabled = false;
			LockBtn.Enabled = false;
			// Bookmarks stay available while recording, but playback and lock controls do not.
			BookmarkBtn.Enabled = true;

			//and enable the data page
            EnableRecDataPage();

			UpdateButtonsState();
			// The data tab opens with Source focused, as for phone recording.
			TabControl.SelectedTab = RecDataTabPage;
			SourceTextBox.Focus();
		}

		// Stop record
		private void RecordStopBtn_Click(object sender, System.EventArgs e)
		{
			// An empty m_sRecordingFileName means there is no recording to finish, so the click is
			// ignored.
			if (m_sRecordingFileName == "")
			{
				return;
			}

			LogTextBox.BeginInvoke(new UpdateLog(this.AddToLog), new object[] { "Record stopped" });

			UpdateInterfaceFile(ApplicationState.FileLoaded);

			// RecordingFromRoom is read before StopRecord, to choose between the room-end and
			// phone-end reports.
			if (urUSBRecorder.RecordingFromRoom)
				EnterpriseReport(RecorderStatus.IDLE, RecorderAction.RECORD_ROOM_END);
			else
				EnterpriseReport(RecorderStatus.IDLE, RecorderAction.RECORD_PHONE_END);

			// Clears the auto-recording and energy flags so the next start counts as a fresh one.
			m_bIsAutoRecording = false;
			m_bEnergyOn = false;
			m_bEnergyOff = true;

            RecordSimulation.Enabled = false;
			// Length in whole seconds, read before StopRecord: RecordingLength 80058 gives (80058
			// - 58) / 8000 = 10. RecordSimulation_Tick uses the same formula for its display.
			int nLength = (int)Math.Floor( (double)((urUSBRecorder.RecordingLength - 58) / 8000) );

			urUSBRecorder.StopRecord();

			// Auto room recording and auto phone recording are re-armed only if the current user's
			// settings say "True". This undoes the switch-off made when the manual recording
			// started.
			if (IniFile.GetString(AppVars.USERS_FILE, AppVars.User, "AutoRoomRecording") == "True")
				urUSBRecorder.SwitchAutoRecording(true, true);

			if (IniFile.GetString(AppVars.USERS_FILE, AppVars.User, "AutoPhoneRecording") == "True")
				urUSBRecorder.SwitchAutoRecording(false, true);

			// move buttons back in place
            RecordBtn.BringToFront();
            RecordRoomBtn.BringToFront();
            SmallRecordBtn.BringToFront();
            SmallRecordRoomBtn.BringToFront();

			//rename file if requested
			if (FileNameTextBox.Text != "")
			{
				try
				{
					// For a file name of the form "pre-NAME.wav", the extension is dropped and the
					// part after the dash is kept, giving "NAME" to compare with the typed name.
					string sOldName = m_sRecordingFileName;
					string sStartTimeStamp = new FileInfo(sOldName).Name;
					sStartTimeStamp = sStartTimeStamp.Replace(new FileInfo(sOldName).Extension, "");
					if (sStartTimeStamp.IndexOf('-') > -1)
						sStartTimeStamp = sStartTimeStamp.Split('-')[1];
					if (sStartTimeStamp != FileNameTextBox.Text)
					{

						// The file is moved only when the typed name differs. The new path
						// replaces that part of the old path with the typed text, so any prefix
						// stays.
						File.Move(m_sRecordingFileName, sOldName.Replace(sStartTimeStamp, FileNameTextBox.Text));
						m_sRecordingFileName = sOldName.Replace(sStartTimeStamp, FileNameTextBox.Text);
						// The box is cleared only after a successful rename. An unchanged name is
						// left in it and is restored after LoadRow further down.
						FileNameTextBox.Text = "";
					}
				}
				catch (Exception ex)
				{
					// Any failure of the move is reported as the "file already exists" message,
					// and the recording keeps its old name.
					MessageBox.Show(IniFile.GetString(AppVars.STRINGS_FILE, "Errors", "FileAlreadyExists"), this.Text);
					FileNameTextBox.Text = "";
				}
			}

			//Enable the play button, and other file-related things
			PlayBtn.Enabled = true;
			PauseBtn.Enabled = true;
			StopBtn.Enabled = true;
			LockBtn.Enabled = true;

			double nMinLength;

			if (urUSBRecorder.RecordingFromRoom)
			{
				// The minimum length in seconds comes from the user's setting for the input that
				// was used. A missing entry defaults to "0", so a recording of zero seconds or
				// more is kept.
				nMinLength = Convert.ToDouble(IniFile.GetString(AppVars.USERS_FILE, AppVars.User, "MinRoomRecLength", "0"));
			}
			else
			{
				nMinLength = Convert.ToDouble(IniFile.GetString(AppVars.USERS_FILE, AppVars.User, "MinPhoneRecLength", "0"));
			}

			// A recording shorter than the minimum is deleted instead of filed. For example, with
			// MinPhoneRecLength "5" a 3-second phone recording is removed.
			// Playlist_FileSelected(null) then clears the selection.
			if (nLength < nMinLength)
			{
				m_nRecordPosition = 0;
                try
                {
				    File.Delete(m_sRecordingFileName);
                }
                catch (Exception ex)
                {
                    // A failed delete is only logged; the form still resets its selection.
                    LogTextBox.BeginInvoke(new UpdateLog(this.AddToLog), new object[] { "Failed to delete file: " + m_sRecordingFileName });
                }
				Playlist_FileSelected(null);
				UpdateButtonsState();

            }
			else
			{
				m_nRecordPosition = 0;
				// "Rm" is chosen when the stop button covers RecordBtn, which only the room
				// handler does; otherwise "Pn". The same SaveINF call is repeated after the row
				// has been saved below.
				SaveINF(m_sRecordingFileName, RecordStopBtn.Location==RecordBtn.Location?"Rm":"Pn", m_dtRecordStart);

                AddRowToList(m_sRecordingFileName);

                //compress, upload and back up the new recording if requested
                string sUploadFileName = m_sRecordingFileName;
                if (IniFile.GetString(AppVars.USERS_FILE, AppVars.User, "CompressRecordings") == "True")
                {
                    // Each task gets a key of user, tick count and a random number. The command
                    // string is pipe-separated: Compress|path|True|CompressToMP3 setting.
                    AddToTaskList(AppVars.User + "_" + DateTime.Now.Ticks.ToString() + "_" + Rand.Next().ToString(), "Compress|" + m_sRecordingFileName + "|True|" + IniFile.GetString(AppVars.USERS_FILE, AppVars.User, "CompressToMP3"));
                    // With MP3 compression on, the upload and backup tasks are given the .mp3 name
                    // in place of the recorded extension.
                    if (IniFile.GetString(AppVars.USERS_FILE, AppVars.User, "CompressToMP3") == "True")
                        sUploadFileName = sUploadFileName.Replace(new FileInfo(sUploadFileName).Extension, ".mp3");
                }

                // The FTP upload uses sUploadFileName, which is the MP3 name when compression to
                // MP3 is on.
                if (IniFile.GetString(AppVars.USERS_FILE, AppVars.User, "AutoUploadToFTP") == "True")
                    AddToTaskList(AppVars.User + "_" + DateTime.Now.Ticks.ToString() + "_" + Rand.Next().ToString(), "FTP|" + sUploadFileName + "|False");

                // Backup is a machine-wide CONFIG_FILE setting, not a per-user one. It can queue
                // an FTP task, a folder backup task, or both.
                if (IniFile.GetString(AppVars.CONFIG_FILE, "General", "AutoBackup") == "True")
                {
                    if (IniFile.GetString(AppVars.CONFIG_FILE, "General", "BackupToFTP") == "True")
                        AddToTaskList(AppVars.User + "_" + DateTime.Now.Ticks.ToString() + "_" + Rand.Next().ToString(), "FTP|" + sUploadFileName + "|False");

                    if (IniFile.GetString(AppVars.CONFIG_FILE, "General", "BackupToFolder") == "True")
                    {
                        // If no backup folder is set, the user sees an error and no folder task is
                        // queued.
                        if (IniFile.GetString(AppVars.CONFIG_FILE, "General", "BackupFolder") == "")
                            MessageBox.Show(IniFile.GetString(AppVars.STRINGS_FILE, "Errors", "BackupFolderNotDefined"), this.Text);
                        else
                            AddToTaskList(AppVars.User + "_" + DateTime.Now.Ticks.ToString() + "_" + Rand.Next().ToString(), "Backup|" + sUploadFileName + "||False|False");
                    }
                }

                //Reload file info into playlistgrid record
                for (int i = 0; i < PlaylistGrid.Rows.Count; i++)
                {
                    // The loop has no break, so if several rows share the new file's name, the
                    // last one is used.
                    if (PlaylistGrid.Rows[i].Cells["FileName"].Value.ToString() == new FileInfo(m_sRecordingFileName).Name)
                        m_grLoadedRow = PlaylistGrid.Rows[i];
                }

                // LoadRow refills the form from the row, so the subject, source and name typed
                // during recording are saved first and written back, then SaveRow stores them.
                string sSubject = SubjectTextBox.Text;
                string sSource = SourceTextBox.Text;
                string sFileName = FileNameTextBox.Text;
                if (m_grLoadedRow != null && m_grLoadedRow.Index > -1)
                    LoadRow(m_grLoadedRow, true);
                if (sFileName != "")
                    FileNameTextBox.Text = sFileName;
                SubjectTextBox.Text = sSubject;
                SourceTextBox.Text = sSource;
                m_sLoadedFile = m_sRecordingFileName;
                // SaveRow stores the restored values and runs before the new row is selected
                // below.
                SaveRow(false);

                //select the new row in the list
                for (int i = 0; i < PlaylistGrid.Rows.Count; i++)
                {
                    if (PlaylistGrid.Rows[i].Cells["FileName"].Value.ToString() == new FileInfo(m_sRecordingFileName).Name)
                    {
                        m_grLoadedRow = PlaylistGrid.Rows[i];
                        // Deselection runs from the end because unselecting a row removes it from
                        // SelectedRows.
                        for (int j = PlaylistGrid.SelectedRows.Count - 1; j >= 0; j--)
                            PlaylistGrid.SelectedRows[j].Selected = false;
                        PlaylistGrid.Rows[i].Selected = true;
                        break;
                    }
                }
                // Rows whose Index is -1 are not loaded.
                if (m_grLoadedRow != null && m_grLoadedRow.Index > -1)
                    LoadRow(m_grLoadedRow, true);

                SaveINF(m_sRecordingFileName, RecordStopBtn.Location == RecordBtn.Location ? "Rm" : "Pn", m_dtRecordStart);

                UpdateButtonsState();

                // Clearing the name makes further stop clicks do nothing until a new recording
                // starts.
                m_sRecordingFileName = "";

                LogTextBox.BeginInvoke(new UpdateLog(this.AddToLog), new object[] { "Idle (ready to record)." });
            }
		}

		// Pause recording
		private void RecordPauseBtn_Click(object sender, System.EventArgs e)
		{
            // Turning off the timer freezes the displayed length while the recording is paused.
            RecordSimulation.Enabled = false;
			urUSBRecorder.PauseRecord();

			// Room or phone decides which paused status and action are reported.
			if (urUSBRecorder.RecordingFromRoom)
				EnterpriseReport(RecorderStatus.RECORDING_ROOM_PAUSED, RecorderAction.RECORD_ROOM_PAUSE);
			else
				EnterpriseReport(RecorderStatus.RECORDING_PHONE_PAUSED, RecorderAction.RECORD_PHONE_PAUSE);

			// move buttons back in place
			if (RecordPauseBtn.Location==RecordBtn.Location)
			{
				// A pause button at RecordBtn's location marks a phone recording, so the phone
				// record buttons are raised. Clicking one then runs RecordBtn_Click, which resumes
				// because the recorder is still recording and paused.
				RecordBtn.BringToFront(); 
				SmallRecordBtn.BringToFront(); 
			}
			else
			{
				// Otherwise it was a room recording, so the room record buttons are raised to
				// resume through RecordRoomBtn_Click.
				RecordRoomBtn.BringToFront(); 
				SmallRecordRoomBtn.BringToFront();
			}
			UpdateButtonsState(); SetStatusText();
        }
        
		private void RecordSimulation_Tick(object sender, System.EventArgs e)
		{
			// m_nRecordPosition counts timer ticks and is reset to 0 when the recording stops.
			m_nRecordPosition++; 
			// Uses the same offset and divisor as the length check in RecordStopBtn_Click, so the
			// displayed time matches the length tested against the minimum.
			// While recording, the position and the duration are both the length recorded so far.
			string sLength = GeneralFunctions.SecondsToTimeString((urUSBRecorder.RecordingLength - 58) / 8000.0, true);
			PositionText.Text = sLength;
			DurationText.Text = "/ " + sLength;
			SetStatusText();
		}

		#endregion Event_handlers

        private void ShowListBtn_Click(object sender, System.EventArgs e)
        {
            // The form is maximized first. The tab then depends on whether a recording is running.
            MaximizeBtn_Click(null, null);
            if (!urUSBRecorder.Recording)
            {
                // The list tab may have been removed from TabControl, in which case the data tab
                // is shown instead.
                if (TabControl.Contains(ListTabPage))
                {
                    TabControl.SelectedTab = ListTabPage;
                }
                else
                {
                    TabControl.SelectedTab = RecDataTabPage;
                }
            }
            else
            {
                // While recording, the data tab with Source focused is shown, as when recording
                // starts.
                TabControl.SelectedTab = RecDataTabPage;
                SourceTextBox.Focus();
            }

            ShowListBtn.Enabled = false;
        }

        private void UserTextBox_TextChanged(object sender, System.EventArgs e)
		{
			// Shared by the user settings text boxes. Nothing is written unless exactly one user
			// row with a UserId is selected. The box's Tag names the INI key under that user's
			// section, and the value is written on every change.
			if (UsersGrid.SelectedRows.Count != 1 || UsersGrid.SelectedRows[0].Cells["UserId"].Value == null) 
				return;
			TextBox sent = (TextBox)sender;
			
			//validation
			if (sent.Name=="SensitivityPhoneTextBox" || sent.Name=="SensitivityRoomTextBox")
			{
				int nSensitivity;
				// An empty value is accepted. Anything that is not an integer from 0 to 254 is
				// rejected and the box is reset to the stored value; for example "300" or "abc" is
				// refused.
				if (sent.Text != "" && (!int.TryParse(sent.Text, out nSensitivity) || nSensitivity < 0 || nSensitivity > 254))
				{
					MessageBox.Show(IniFile.GetString(AppVars.STRINGS_FILE, "General", "SensitivityWrongValue", "Value must be a number between 0 and 254"));
					sent.Text = IniFile.GetString(AppVars.USERS_FILE, UsersGrid.SelectedRows[0].Cells["UserId"].Value.ToString(), sent.Tag.ToString());
					return;
				}
			}

			// Boxes whose name contains "Password" are stored encrypted with
			// AppVars.EncryptionKey; the rest are stored as plain text. UsersGrid_SelectionChanged
			// decrypts passwords when it fills the boxes.
			if (sent.Name.IndexOf("Password") <0)
				IniFile.WriteString(AppVars.USERS_FILE, UsersGrid.SelectedRows[0].Cells["UserId"].Value.ToString(), sent.Tag.ToString(), sent.Text);
			else
				IniFile.WriteString(AppVars.USERS_FILE, UsersGrid.SelectedRows[0].Cells["UserId"].Value.ToString(), sent.Tag.ToString(), new EncryptDecrypt(AppVars.EncryptionKey).Encrypt(sent.Text));

			//refresh the recorder initialization in case sensitivity settings were changed
			if ((sent.Name == "SensitivityPhoneTextBox" && AutoPhoneRecordingCheckbox.Checked) ||
				(sent.Name == "SensitivityRoomTextBox" && AutoRoomRecordingCheckbox.Checked))
				AddToTaskList(AppVars.User + "_" + DateTime.Now.Ticks.ToString() + "_" + Rand.Next().ToString(), "InitUSBRecorder|");
		}

		private void UserCheckbox_CheckedChanged(object sender, System.EventArgs e)
		{
			if (UsersGrid.SelectedRows.Count != 1 || UsersGrid.SelectedRows[0].Cells["UserId"].Value == null) 
				return;
			CheckBox sent = (CheckBox)sender;
			// Checked.ToString() writes "True" or "False", the exact strings the rest of the code
			// compares against.
			IniFile.WriteString(AppVars.USERS_FILE, UsersGrid.SelectedRows[0].Cells["UserId"].Value.ToString(), sent.Tag.ToString(), sent.Checked.ToString());
			if (sent.Name == "HideFilesCheckbox")
			{
				// DontUpdateList can only be set while HideFiles is set. Unchecking HideFiles also
				// clears DontUpdateList, matching the rule UsersGrid_SelectionChanged enforces.
				DontUpdateListCheckbox.Enabled = sent.Checked;
				if (!sent.Checked) DontUpdateListCheckbox.Checked = false;
			}
			if (sent.Name == "CustomFTPSettingsCheckbox")
			{
				FTPPasswordTextBox.Enabled = sent.Checked;
				FTPServerLabel.Enabled = sent.Checked;
				FTPServerTextBox.Enabled = sent.Checked;
				FTPPathTextBox.Enabled = sent.Checked;
				FTPUserNameLabel.Enabled = sent.Checked;
				FTPUserNameTextBox.Enabled = sent.Checked;
			}
			if (sent.Name == "AutoPhoneRecordingCheckbox") 
			{
				// Auto phone recording and auto room recording cannot both be on, so checking one
				// unchecks the other. Either change queues a recorder re-initialization.
				if (sent.Checked) AutoRoomRecordingCheckbox.Checked = false;
				AddToTaskList(AppVars.User + "_" + DateTime.Now.Ticks.ToString() + "_" + Rand.Next().ToString(), "InitUSBRecorder|");
			}
			if (sent.Name == "AutoRoomRecordingCheckbox") 
			{
				if (sent.Checked) AutoPhoneRecordingCheckbox.Checked = false;
				AddToTaskList(AppVars.User + "_" + DateTime.Now.Ticks.ToString() + "_" + Rand.Next().ToString(), "InitUSBRecorder|");
			}
			if (sent.Name == "ViewListLIFOCheckbox") 
			{
				// The sort direction is read from the ViewListLIFO entry of AppVars.User: "True"
				// sorts by date descending, and anything else sorts ascending.
				if (IniFile.GetString(AppVars.USERS_FILE, AppVars.User, "ViewListLIFO") == "True")
					PlaylistGrid.Sort(PlaylistGrid.Columns["Date"], ListSortDirection.Descending);
					
				else
					PlaylistGrid.Sort(PlaylistGrid.Columns["Date"], ListSortDirection.Ascending);

			}

		}


		//update properties of selected user
		private void UsersGrid_SelectionChanged(object sender, System.EventArgs e)
		{
			// sUser stays "" unless exactly one row with a UserId is selected. In that case the
			// controls are filled from the "" section and then disabled.
			string sUser = "";
			if (UsersGrid.SelectedRows.Count == 1 && UsersGrid.SelectedRows[0].Cells["UserId"].Value != null) 
				sUser = UsersGrid.SelectedRows[0].Cells["UserId"].Value.ToString();
			else
			{
				// Detached as below: the handler would check the box again and store no user.
				UseUserBeforeLogin.CheckedChanged -=new EventHandler(UseUserBeforeLogin_CheckedChanged);
				UseUserBeforeLogin.Checked = false;
				UseUserBeforeLogin.CheckedChanged +=new EventHandler(UseUserBeforeLogin_CheckedChanged);
				// Unchecked and disabled, because there is no selected user to store as the user
				// before login.
				UseUserBeforeLogin.Enabled = false;
			}
			//clear menu controls
			for (int i=0; i<UserTabControl.TabCount; i++)
			{
				// Every control is re-enabled first, so states left disabled by the last
				// selection, such as DontUpdateList, start fresh.
				for (int j=0; j<UserTabControl.TabPages[i].Controls.Count; j++)
				{
					UserTabControl.TabPages[i].Controls[j].Enabled = true; 
				}
			}
			//fill menu controls
			for (int i=0; i<UserTabControl.TabCount; i++)
			{
				for (int j=0; j<UserTabControl.TabPages[i].Controls.Count; j++)
				{
					// The type's full name is split on dots and the fourth segment is used, so
					// "System.Windows.Forms.CheckBox" gives "CheckBox". Controls of any other type
					// are skipped.
					switch(UserTabControl.TabPages[i].Controls[j].GetType().ToString().Split('.')[3])
					{
						case "CheckBox":
							CheckBox chk = (CheckBox)UserTabControl.TabPages[i].Controls[j];
							if (chk.Tag.ToString() == "DontUpdateList")
							{
								// DontUpdateList only makes sense together with HideFiles, so it
								// is forced off and locked when HideFiles is not set, for the
								// selected user (none selected: nothing is written).
								if (IniFile.GetString(AppVars.USERS_FILE, sUser, "HideFiles") != "True")
								{
									if (sUser != "")
										IniFile.WriteString(AppVars.USERS_FILE, sUser, "DontUpdateList", "False");
									chk.Enabled = false;
								}
							}
							// A box is checked only when the stored value is exactly "True".
							chk.Checked = IniFile.GetString(AppVars.USERS_FILE, sUser, chk.Tag.ToString()) == "True";
							if (chk.Name == "CustomFTPSettingsCheckbox") 
							{
                                FTPPasswordTextBox.Enabled = chk.Checked;
                                FTPServerLabel.Enabled = chk.Checked;
                                FTPServerTextBox.Enabled = chk.Checked;
                                FTPPathTextBox.Enabled = chk.Checked;
                                FTPUserNameLabel.Enabled = chk.Checked;
                                FTPUserNameTextBox.Enabled = chk.Checked;
                            }
							break;
						case "TextBox":
							TextBox txt = (TextBox)UserTabControl.TabPages[i].Controls[j];
							// Passwords are stored encrypted and decrypted for display; other text
							// boxes show the stored string as it is.
							if (txt.Name.IndexOf("Password") <0)
								txt.Text = IniFile.GetString(AppVars.USERS_FILE, sUser, txt.Tag.ToString());
							else
							{
								txt.Text = new EncryptDecrypt(AppVars.EncryptionKey).Decrypt(IniFile.GetString(AppVars.USERS_FILE, sUser, txt.Tag.ToString()));
							}
							
							break;
						default: break;

					}
					// With no single user selected, each control is disabled after being filled.
					if (UsersGrid.SelectedRows.Count != 1 || UsersGrid.SelectedRows[0].Cells["UserId"].Value == null) 
						UserTabControl.TabPages[i].Controls[j].Enabled = false;
				}
			}

			if (sUser != "")
			{
				UseUserBeforeLogin.Enabled = true;
				UseUserBeforeLogin.CheckedChanged -=new EventHandler(UseUserBeforeLogin_CheckedChanged);
				// The box is checked when VARS_FILE's UserBeforeLogin equals this user, with
				// "Admin" as the default. The handler is detached while the value is set, so
				// setting it writes nothing.
				UseUserBeforeLogin.Checked = IniFile.GetString(AppVars.VARS_FILE, "General", "UserBeforeLogin", "Admin") ==  sUser;
				UseUserBeforeLogin.CheckedChanged +=new EventHandler(UseUserBeforeLogin_CheckedChanged);
			}
		}

		//a grid cell edit end event handler
		private void UsersGrid_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			//validation of cell contents
			for (int i=0; i<UsersGrid.Rows.Count; i++)
			{
				// Compares this row's UserId with every other row's. On a duplicate, the new id is
				// blanked and nothing is saved.
				if (i != e.RowIndex && object.Equals(UsersGrid.Rows[i].Cells["UserId"].Value, UsersGrid.Rows[e.RowIndex].Cells["UserId"].Value))
				{
					MessageBox.Show(IniFile.GetString(AppVars.STRINGS_FILE, "General", "UserNameMustBeUnique"), this.Text);
					UsersGrid.Rows[e.RowIndex].Cells["UserId"].Value = "";
					return;
				}
			}

			//save info to file
			if (UsersGrid.Rows[e.RowIndex].Cells["UserId"].Value != null && !UsersGrid.Rows[e.RowIndex].Cells["UserId"].ReadOnly)
			{
				UsersGrid.Rows[e.RowIndex].Cells["UserId"].ReadOnly = true;
				UsersGrid.Rows[e.RowIndex].Cells["UserRole"].Value = "Admin";
				IniFile.WriteString(AppVars.USERS_FILE, UsersGrid.Rows[e.RowIndex].Cells["UserId"].Value.ToString(), "Password", "");
				IniFile.WriteString(AppVars.USERS_FILE, UsersGrid.Rows[e.RowIndex].Cells["UserId"].Value.ToString(), "UserRole", "Admin");
			}

			// The edited cell is saved under the user's section, with the column name as the key.
			// An empty cell is written as "".
			if (UsersGrid.Rows[e.RowIndex].Cells["UserId"].Value != null && UsersGrid.Rows[e.RowIndex].Cells["UserId"].Value.ToString() != "" )
			{
				if (UsersGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value != null)
					IniFile.WriteString(AppVars.USERS_FILE, UsersGrid.Rows[e.RowIndex].Cells["UserId"].Value.ToString(), UsersGrid.Columns[e.ColumnIndex].Name, UsersGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString());
				else
					IniFile.WriteString(AppVars.USERS_FILE, UsersGrid.Rows[e.RowIndex].Cells["UserId"].Value.ToString(), UsersGrid.Columns[e.ColumnIndex].Name, "");
			}
		}

		//update role-related security settings tabs
		private void RoleCheckbox_CheckedChanged(object sender, System.EventArgs e)
		{
 			CheckBox sent = (CheckBox)sender;
			// Saves the checkbox under the selected role's section, with its Tag as the key.
			// SelectedRows[0] is used with no count check.
			IniFile.WriteString(AppVars.ROLES_FILE, RolesGrid.SelectedRows[0].Cells["Role"].Value.ToString(), sent.Tag.ToString(), sent.Checked.ToString());
		}

		//selected security role in list handler
		private void RolesGrid_SelectionChanged(object sender, System.EventArgs e)
		{
			// Role settings are usable only with exactly one role selected. With none selected,
			// the handler leaves the checkboxes unchanged.
			RoleSpecificSettings.Enabled = RolesGrid.SelectedRows.Count == 1;
			if (RolesGrid.SelectedRows.Count< 1) return;

			if (RolesGrid.SelectedRows[0].Cells["Role"].Value == null)
			{
				RoleSpecificSettings.Enabled = false;
			}
			else
			{

				//fill admin menu checkbox
				AdminMenuCheckbox.Checked = IniFile.GetString(AppVars.ROLES_FILE, RolesGrid.SelectedRows[0].Cells["Role"].Value.ToString(), "AdminMenu") =="True";
				// Each box is checked only when the stored value is exactly "True".
				HideRecordingsCheckbox.Checked = IniFile.GetString(AppVars.ROLES_FILE, RolesGrid.SelectedRows[0].Cells["Role"].Value.ToString(), "HideRecordings") =="True";

				//Admin role always gets an admin menu
				if (RolesGrid.SelectedRows[0].Cells["Role"].Value.ToString() == "Admin") 
				{
					// For the Admin role, the admin menu is forced on and cannot be unchecked,
					// whatever ROLES_FILE says.
					AdminMenuCheckbox.Enabled = false; AdminMenuCheckbox.Checked = true;
				}
				else
				{
					AdminMenuCheckbox.Enabled = true;
				}
			}
		}
	}
}
