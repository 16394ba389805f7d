/*
 * Handles events on the main player form for routing playback output, renaming and joining
 * playlist files, enterprise server reporting, the interface-file export and keeping UI controls
 * in step. Several handlers share form state. m_sPath is the recordings folder, and m_grLoadedRow
 * and m_sLoadedFile hold the loaded item. m_sCellBeforeEdit carries the full file name from
 * PlaylistGrid_CellBeginEdit to PlaylistGrid_CellEndEdit. The folder's RecordingsList.xml is
 * loaded and saved with up to ten 100 ms retries per attempt, and settings come from INI files
 * through IniFile. Calls to the enterprise web service run on a background thread started by
 * EnterpriseReport, and log lines reach LogTextBox through BeginInvoke.
 */
#region Using directives

using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Web.Services.Protocols;
using System.Windows.Forms;
using System.Xml;


using WavPlayer.URxWebService;

using EConTech.Windows.MACUI;
using USBRecorder;
using Alvas.Audio;
using System.Security.Principal;

#endregion

namespace WavPlayer
{
	public partial class Player : System.Windows.Forms.Form
	{
		#region Recorder Events
		/// <summary>
		/// Switches output between headset and speaker, reloads the volume saved for that output
		/// and, if something is playing and the device is not recording, restarts playback on the
		/// new route.
		/// </summary>
		private void PlayHeadsetCheckbox_CheckedChanged(object sender, System.EventArgs e)
		{
			urUSBRecorder.UseHeadset = PlayHeadsetCheckbox.Checked;
			// u-Law files sent to headset or phone use the VolumePhone setting (default 10), and
			// the recorder volume is ten times the track bar value; otherwise the general Volume
			// (default 100) is loaded and the recorder volume is not touched here.
			if (m_sFormat == "CCITT u-Law" && (PlayHeadsetCheckbox.Checked || PlayPhoneCheckbox.Checked))
			{
				VolumeTrackBar.Value = System.Convert.ToInt32(IniFile.GetString(AppVars.VARS_FILE, "General", "VolumePhone", "10"));
				// For example, a stored VolumePhone of 7 sets the track bar to 7 and the recorder
				// volume to 70.
				urUSBRecorder.Volume = VolumeTrackBar.Value * 10;
			}
			else
			{
				VolumeTrackBar.Value = System.Convert.ToInt32(IniFile.GetString(AppVars.VARS_FILE, "General", "Volume", "100"));
			}
			// Nothing is restarted while the device is recording.
			if (wpWavPlayer != null && !urUSBRecorder.Recording)
			{
				if (wpWavPlayer.Playing || urUSBRecorder.Playing)
				{
					// Playback is paused and Play is called again; then with the headset selected
					// the device's playback position is set to the software player's position,
					// otherwise the device's own playback is stopped.
					PauseBtn_Click(null, null);
					Play();

					if (PlayHeadsetCheckbox.Checked)
					{
						urUSBRecorder.PlaybackPosition = wpWavPlayer.Position;
					}
					else
					{
						urUSBRecorder.StopPlay();
					}
				}
			}
		}
		#endregion

		private void AdminTabs_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			TabControlPanel.ScrollControlIntoView(TabControl);
		}

		#region Playlist Events
		/// <summary>
		/// Builds a RecordingFile for each selected row and opens the Join dialog, which reports
		/// the joined file's path back through AppVars.Temp; an empty value after the dialog closes
		/// means the join was aborted.
		/// </summary>
		private void joinToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			RecordingFile[] stFiles = new RecordingFile[PlaylistGrid.SelectedRows.Count];
			for (int i = 0; i < PlaylistGrid.SelectedRows.Count; i++)
			{
				// If the loaded file is among those selected, it is unloaded by selecting null
				// before the join.
				if (PlaylistGrid.SelectedRows[i] == m_grLoadedRow)
				{
					Playlist_FileSelected(null);
				}
				RecordingFile.RecordingType rtType = RecordingFile.RecordingType.Unknown;
				string sType = (string)PlaylistGrid.SelectedRows[i].Cells["Type"].Value;
				// The Type cell's prefix decides the type: text starting "Pn" is Phone, text
				// starting "Rm" is Room, and anything else stays Unknown.
				if (sType.IndexOf("Pn") == 0)
				{
					rtType = RecordingFile.RecordingType.Phone;
				}
				if (sType.IndexOf("Rm") == 0)
				{
					rtType = RecordingFile.RecordingType.Room;
				}

				// The Date cell must be a string that DateTime.Parse accepts under the current
				// culture; the remaining fields are passed as empty strings or zero.
				stFiles[i] = new RecordingFile((string)PlaylistGrid.SelectedRows[i].Cells["FileName"].Value, DateTime.Parse((string)PlaylistGrid.SelectedRows[i].Cells["Date"].Value), rtType, "", 0, "", "");
			}
			LogTextBox.BeginInvoke(new UpdateLog(AddToLog), new object[] {"Opening Join dialog."});
			// Cleared before the dialog, so a path left by an earlier use cannot be mistaken for a
			// new result.
			AppVars.Temp = "";
			(new Join(stFiles, m_sPath)).ShowDialog();
			if (AppVars.Temp != "")
			{
				LogTextBox.BeginInvoke(new UpdateLog(AddToLog), new object[] {"Join process finished successfuly - joined file: " + AppVars.Temp});
				// The joined file is added to the grid as a new row.
				AddRowToList(AppVars.Temp);
			}
			else
			{
				LogTextBox.BeginInvoke(new UpdateLog(AddToLog), new object[] {"Join process aborted."});
			}
		}

		private void CheckForUpdatesEveryXDaysTextbox_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Remember autoupdate settings
			IniFile.WriteString(AppVars.CONFIG_FILE, "AutoUpdate", "CheckForUpdatesEveryXDays", CheckForUpdatesEveryXDaysTextbox.Text);
		}

		/// <summary>
		/// Finishes a rename in the FileName column. The cell was cut to its middle part by
		/// CellBeginEdit, so the prefix before '-' and the extension after '.' are taken from
		/// m_sCellBeforeEdit and placed around the typed text. Example: before-edit "Pn-Call12.wav"
		/// with typed "Meeting" gives sNew "Pn-Meeting.wav", and sFileName ends as "Call12".
		/// </summary>
		private void PlaylistGrid_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			if (e.ColumnIndex == 1)
			{
				string	sNew = "";
				string	sFileName = m_sCellBeforeEdit;

				if (sFileName.IndexOf('-') > -1)
				{
					sNew += sFileName.Split('-')[0] + "-";
					sFileName = sFileName.Split('-')[1];
				}
				sNew += PlaylistGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString();
				if (sFileName.IndexOf('.') > -1)
				{
					sNew += "." + sFileName.Split('.')[1];
				}
				sFileName = sFileName.Split('.')[0];

				// Unchanged text just restores the full original name, and no file is touched.
				if (sFileName == PlaylistGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString())
				{
					PlaylistGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = m_sCellBeforeEdit;
				}
				else
				{
					bool	bStop = false;
					double	fPlayPos = -1;
					// When the renamed file is the loaded one, its position is saved if it is
					// playing, it is unloaded before the move, and bStop marks it for reloading
					// afterwards.
					if (m_grLoadedRow != null)
					{
						if (m_grLoadedRow.Index == e.RowIndex)
						{
							fPlayPos = -1;
							if (wpWavPlayer.Playing)
							{
								fPlayPos = wpWavPlayer.Position;
							}
							Playlist_FileSelected(null);
							bStop = true;
						}
					}

					// If the new name already exists, the rename stops with a message and the old
					// name is restored.
					if (File.Exists(m_sPath + "\\" + sNew))
					{
						MessageBox.Show(IniFile.GetString(AppVars.STRINGS_FILE, "Errors", "FileAlreadyExists"), this.Text);
						PlaylistGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = m_sCellBeforeEdit;
					}
					else
					{
						// Update File and Entry
						File.Move(m_sPath + "\\" + m_sCellBeforeEdit, m_sPath + "\\" + sNew);
						// An .inf file already at the new name is deleted first, because File.Move
						// throws when the destination exists.
						if (File.Exists(m_sPath + "\\" + sNew.Replace(new FileInfo(sNew).Extension, ".inf")))
						{
							File.Delete(m_sPath + "\\" + sNew.Replace(new FileInfo(sNew).Extension, ".inf"));
						}
						// The .inf follows when there is one; the row and the list entry always do.
						{
							if (File.Exists(m_sPath + "\\" + m_sCellBeforeEdit.Replace(new FileInfo(m_sCellBeforeEdit).Extension, ".inf")))
							{
								File.Move(m_sPath + "\\" + m_sCellBeforeEdit.Replace(new FileInfo(m_sCellBeforeEdit).Extension, ".inf"), m_sPath + "\\" + sNew.Replace(new FileInfo(sNew).Extension, ".inf"));
								// Inside the moved .inf, the text "FileName <old middle part>}"
								// becomes the new middle part, e.g. "FileName Call12}" turns into
								// "FileName Meeting}".
								File.WriteAllText(m_sPath + "\\" + sNew.Replace(new FileInfo(sNew).Extension, ".inf"), File.ReadAllText(m_sPath + "\\" + sNew.Replace(new FileInfo(sNew).Extension, ".inf")).Replace("FileName " + sFileName + "}", "FileName " + PlaylistGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value + "}"));
							}
							// The cell goes back to showing the full new name.
							PlaylistGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = sNew;
							// Remove Old Entry
							XmlDocument	xnDoc = new XmlDocument();
							xnDoc.XmlResolver = null;
							bool		bDone = false;
							int			iRetries = 0;
							// Retry until the list loads, for example while another writer has it
							// open, at most 10 times. DoEvents keeps the UI responsive.
							while (!bDone && iRetries++ < 10)
							{
								try
								{
									xnDoc.Load(m_sPath + "\\RecordingsList.xml");
									bDone = true;
								}
								catch (Exception ex)
								{
									Thread.Sleep(100);
									Application.DoEvents();
								}
							}
							// The old entry is found by its bare file name under
							// Recordings/Recording and removed from the document.
							XmlNode	xnSource = xnDoc.SelectSingleNode("Recordings/Recording[" + "FileName=\"" + new FileInfo(m_sCellBeforeEdit).Name + "\"" + "]");
							if (xnSource != null)
							{
								xnSource.RemoveAll();
								xnSource.ParentNode.RemoveChild(xnSource);
							}
							// Saving gets its own up to ten tries, with the same 100 ms wait
							// between them.
							bDone = false;
							iRetries = 0;
							while (!bDone && iRetries++ < 10)
							{
								try
								{
									xnDoc.Save(m_sPath + "\\RecordingsList.xml");
									bDone = true;
								}
								catch (Exception ex)
								{
									Thread.Sleep(100);
									Application.DoEvents();
								}
							}
							// Add new entry
							this.AddSingleFileToXMLList(m_sPath + "\\RecordingsList.xml", m_sPath + "\\" + sNew, null);
							// A file that was loaded before the rename is reloaded under its new
							// name, and playback resumes at the saved position when it had been
							// playing.
							if (bStop)
							{
								Playlist_FileSelected(m_sPath + "\\" + sNew);
								if (fPlayPos > -1)
								{
									Play();
									wpWavPlayer.Position = fPlayPos;
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Saves the full name in m_sCellBeforeEdit and cuts the cell to the text between the first
		/// '-' and the first '.', e.g. "Pn-Call12.wav" shows "Call12"; CellEndEdit rebuilds the
		/// full name from this.
		/// </summary>
		private void PlaylistGrid_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
		{
			if (e.ColumnIndex == 1)
			{
				string	sFileName = PlaylistGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString();
				m_sCellBeforeEdit = sFileName;

				if (sFileName.IndexOf('-') > -1)
				{
					sFileName = sFileName.Split('-')[1];
				}
				sFileName = sFileName.Split('.')[0];
				PlaylistGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = sFileName;
			}
		}
		#endregion
		
		/// <summary>
		/// Once the device is initialized, each tick sends Buttons.None through
		/// urUSBRecorder_OnBtnClick, so that handler runs without any button being pressed.
		/// </summary>
		private void AutoRecordingTimer_Tick(object sender, System.EventArgs e)
		{
			if (urUSBRecorder.DeviceInitialized)
			{
				urUSBRecorder_OnBtnClick(USBRecorder.USBRecorder.Buttons.None);
			}
		}

		/// <summary>
		/// The gain goes to the device as a byte, so Convert.ToByte needs a value from 0 to 255. It
		/// is saved per user even when there is no recorder.
		/// </summary>
		private void SparkyGainTextBox_ValueChanged(object sender, System.EventArgs e)
		{
			if (urUSBRecorder != null)
			{
				urUSBRecorder.SetGainValue(System.Convert.ToByte(SparkyGainTextBox.Value));
			}
			IniFile.WriteString(AppVars.USERS_FILE, AppVars.User, "SparkyPlusGain", SparkyGainTextBox.Value.ToString());
		}

		#region Device Buttons Actions
		/// <summary>
		/// Each on-screen device button passes its Buttons value to urUSBRecorder_OnBtnClick, the
		/// same handler the auto-recording timer uses.
		/// </summary>
		private void NavLeftDeviceBtn_Click(object sender, System.EventArgs e)
		{
			urUSBRecorder_OnBtnClick(USBRecorder.USBRecorder.Buttons.NavLeft);
		}

		private void NavRightDeviceBtn_Click(object sender, System.EventArgs e)
		{
			urUSBRecorder_OnBtnClick(USBRecorder.USBRecorder.Buttons.NavRight);
		}

		private void PlayStopDeviceBtn_Click(object sender, System.EventArgs e)
		{
			urUSBRecorder_OnBtnClick(USBRecorder.USBRecorder.Buttons.PlayStop);
		}

		private void RecPhoneDeviceBtn_Click(object sender, System.EventArgs e)
		{
			urUSBRecorder_OnBtnClick(USBRecorder.USBRecorder.Buttons.RecPhone);
		}

		private void RecRoomDeviceBtn_Click(object sender, System.EventArgs e)
		{
			urUSBRecorder_OnBtnClick(USBRecorder.USBRecorder.Buttons.RecRoom);
		}
		#endregion

		#region License Actions
		/// <summary>
		/// Builds the service URL from the configured server base plus the fixed service path,
		/// decrypts the stored password with AppVars.EncryptionKey and tries to log in. A negative
		/// TryLogin result means wrong credentials and any other value means success; any exception
		/// is logged and shown as a connection failure.
		/// </summary>
		private void EnterpriseCheckConnectionBtn_Click(object sender, System.EventArgs e)
		{
			try
			{
				global::WavPlayer.URxWebService.Service	xrwService = new global::WavPlayer.URxWebService.Service();
				xrwService.Url = IniFile.GetString(AppVars.CONFIG_FILE, "General", "EnterpriseServerURL") + "/USBRecorderWebService/Service.asmx";
				string									sUserName = IniFile.GetString(AppVars.CONFIG_FILE, "General", "EnterpriseServerUserName");
				string									sPassword = new EncryptDecrypt(AppVars.EncryptionKey).Decrypt(
										IniFile.GetString(AppVars.CONFIG_FILE, "General", "EnterpriseServerPassword"));

				if (xrwService.TryLogin(sUserName, sPassword) < 0)
				{
					MessageBox.Show(IniFile.GetString(AppVars.STRINGS_FILE, "Errors", "EnterpriseWrongCredentials"), this.Text);
				}
				else
				{
					MessageBox.Show(IniFile.GetString(AppVars.STRINGS_FILE, "General", "EnterpriseServerConnectedSuccessfuly"), this.Text);
					LogTextBox.BeginInvoke(new UpdateLog(AddToLog), new object[] {"Enterprise Server connection check completed successfuly."});
				}
			}
			catch (Exception ex)
			{
				LogTextBox.BeginInvoke(new UpdateLog(AddToLog), new object[] {"Enterprise Server connection check failed - Reason: " + ex.Message});
				MessageBox.Show(IniFile.GetString(AppVars.STRINGS_FILE, "Errors", "FailedToConnectToEnterpriseServer"), this.Text);
			}
		}

		private void EnterpriseCreateAccountLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// The account page lives under the same configured server base as the web service.
			string		sURL = IniFile.GetString(AppVars.CONFIG_FILE, "General", "EnterpriseServerURL") + "/USBRecorderWebSite/CreateAccount.aspx";
			// Mono's shell execute on Linux gives up after finding xdg-open, so the URL goes to xdg-open there.
			Process.Start(Environment.OSVersion.Platform == PlatformID.Unix ? "xdg-open" : sURL, Environment.OSVersion.Platform == PlatformID.Unix ? sURL : "");
		}
		
		/// <summary>
		/// Runs on the thread started by EnterpriseReport, and Parameters is the two-element array
		/// {status, action}. Errors are logged through BeginInvoke because a worker thread must not
		/// touch the text box directly.
		/// </summary>
		private void EnterpriseReport_Thread(object Parameters)
		{
			if (!EnableEnterpriseModeCheckbox.Checked)
			{
				return;
			}
			try
			{
				Object[]												arrParameters = (Object[])Parameters;
				RecorderStatus											rsStatus = (RecorderStatus)arrParameters[0];
				RecorderAction											raAction = (RecorderAction)arrParameters[1];
				global::WavPlayer.URxWebService.Service	xrwService = new global::WavPlayer.URxWebService.Service();
				xrwService.Url = IniFile.GetString(AppVars.CONFIG_FILE, "General", "EnterpriseServerURL") + "/USBRecorderWebService/Service.asmx";
				string													sUserName = IniFile.GetString(AppVars.CONFIG_FILE, "General", "EnterpriseServerUserName");
				string													sPassword = new EncryptDecrypt(AppVars.EncryptionKey).Decrypt(
										IniFile.GetString(AppVars.CONFIG_FILE, "General", "EnterpriseServerPassword"));

				// Sends the credentials, host id, recorder address, status and action, with the
				// last argument left empty.
				xrwService.SendRecorderStatus(sUserName, sPassword,
									HostIDTextBox.Text, AppVars.USBRecorderAddress, 
									rsStatus, raAction, "");
			}
			catch (Exception ex)
			{
				LogTextBox.BeginInvoke(new UpdateLog(AddToLog), new object[] {"Enterprise Server connection failed - Reason: " + ex.Message});
			}
		}

		/// <summary>
		/// Sends the report on a below-normal background thread, so the caller does not wait for
		/// the server and the thread does not keep the process alive at exit. Nothing is sent while
		/// enterprise mode is off.
		/// </summary>
		private void EnterpriseReport(RecorderStatus Status, RecorderAction Action)
		{
			if (!EnableEnterpriseModeCheckbox.Checked)
			{
				return;
			}
			Object[]				arrParameters = new Object[2] {Status, Action};
			Thread					thrReport = new Thread(EnterpriseReport_Thread);
			thrReport.IsBackground = true;
			thrReport.Priority = ThreadPriority.BelowNormal;
			thrReport.Start(arrParameters);
		}
		#endregion

		/// <summary>
		/// Rebuilds RecordingsList.xml from the folder shown in FolderTextBox, then reloads the
		/// grid.
		/// </summary>
		private void regenerateFileListToolStripMenuItem_Click(object sender, EventArgs e)
		{
			CreateXMLListForFolder(FolderTextBox.Text + "\\" + "RecordingsList.xml", FolderTextBox.Text);
			LoadFiles(false, false);
		}

		/// <summary>
		/// Applies the user settings through UserTextBox_TextChanged, then compares the effective
		/// folder (the user's UserPath, or MainDataLocation when that is empty) with m_sPath,
		/// ignoring case. If they differ, m_sPath is cleared before LoadFiles is called.
		/// </summary>
		private void UserPathTextBox_Leave(object sender, EventArgs e)
		{
			UserTextBox_TextChanged(sender, e);
			if (IniFile.GetString(AppVars.USERS_FILE, AppVars.User, "UserPath") != "")
			{
				if (IniFile.GetString(AppVars.USERS_FILE, AppVars.User, "UserPath").ToLower() != m_sPath.ToLower())
				{
					m_sPath = "";
					LoadFiles(false, false);
				}
			}
			else
			{
				if (IniFile.GetString(AppVars.CONFIG_FILE, "General", "MainDataLocation").ToLower() != m_sPath.ToLower())
				{
					m_sPath = "";
					LoadFiles(false, false);
				}
			}
		}

		#region PictureBox Buttons
		private void NumericTextBox_KeyDown(object sender, KeyEventArgs e)
		{
			// Lets through control keys (codes below 32), top-row digits (48–57) and numpad digits
			// (96–105). Every other key is suppressed, including the arrows (37–40) and Delete
			// (46).
			if (!(
				(e.KeyValue < 32) ||
				(e.KeyValue > 47 && e.KeyValue < 58) ||
				(e.KeyValue > 95 && e.KeyValue < 106)
				))
			{
				e.SuppressKeyPress = true;
			}
		}

		/// <summary>
		/// Each large record or pause button copies its Enabled state to its small twin.
		/// </summary>
		private void RecordRoomBtn_EnabledChanged(object sender, System.EventArgs e)
		{
			SmallRecordRoomBtn.Enabled = RecordRoomBtn.Enabled;
		}

		private void RecordBtn_EnabledChanged(object sender, System.EventArgs e)
		{
			SmallRecordBtn.Enabled = RecordBtn.Enabled;
		}

		private void RecordPauseBtn_EnabledChanged(object sender, System.EventArgs e)
		{
			SmallRecordPauseBtn.Enabled = RecordPauseBtn.Enabled;
		}

		private void RecordStopBtn_EnabledChanged(object sender, System.EventArgs e)
		{
			SmallRecordStopBtn.Enabled = RecordStopBtn.Enabled;
		}

		private void PauseBtn_EnabledChanged(object sender, System.EventArgs e)
		{
			SmallPauseBtn.Enabled = PauseBtn.Enabled;
		}

		#endregion

		#region Grid Sorting

		/// <summary>
		/// Only the Date column gets a custom comparison; for other columns e.Handled stays false
		/// and the grid's default sort applies.
		/// </summary>
		private void PlaylistGrid_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
		{
			if (e.Column == PlaylistGrid.Columns["Date"])
			{
				try
				{
					// Dates are compared as DateTime so sorting is chronological rather than by
					// text. If either value fails to parse, the two rows count as equal. Text
					// dates are MM/dd/yy as the list writes them; a scanned file's is a DateTime.
					e.SortResult = DateTime.Compare(Convert.ToDateTime(e.CellValue1, System.Globalization.CultureInfo.InvariantCulture), 
											Convert.ToDateTime(e.CellValue2, System.Globalization.CultureInfo.InvariantCulture));
				}
				catch (Exception)
				{
					e.SortResult = 0;
				}
				e.Handled = true;
			}
		}
		#endregion

		#region Users Manager

		/// <summary>
		/// This option cannot be turned off: unchecking it checks it again, which runs this handler
		/// and saves. When checked, the selected row's UserId is stored as UserBeforeLogin, or an
		/// empty string unless exactly one row with a non-null id is selected.
		/// </summary>
		private void UseUserBeforeLogin_CheckedChanged(object sender, EventArgs e)
		{
			if (UseUserBeforeLogin.Checked)
			{
				string		sSelectedUser = "";

				if (UsersGrid.SelectedRows.Count == 1)
				{
					if (UsersGrid.SelectedRows[0].Cells["UserId"].Value != null)
					{
						sSelectedUser = UsersGrid.SelectedRows[0].Cells["UserId"].Value.ToString();
					}
				}
				IniFile.WriteString(AppVars.VARS_FILE, "General", "UserBeforeLogin", sSelectedUser);
			}
			else
			{
				UseUserBeforeLogin.Checked = true;
			}
		}
		
		#endregion

		#region Tray Icon
		/// <summary>
		/// Exit is offered in the tray menu only while a user is logged in.
		/// </summary>
		private void TrayIconContextMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			TrayIconContextMenu.Items["exitToolStripMenuItem"].Enabled = AppVars.LoggedIn;
		}
		#endregion

		#region Installation
		/// <summary>
		/// Emails a notice of a new installation with OS, platform, Windows account name, host id,
		/// software version and the client IP as reported by the profile-update web service. The IP
		/// lookup has its own try block, so if it fails the mail is sent without that line.
		/// SendAsync returns before delivery, and NewInstallation is written as False at once,
		/// whether or not delivery later succeeds; any earlier exception leaves the flag unchanged.
		/// </summary>
		private void SendNewInstallationEmail()
		{
			try
			{
				System.Net.Mail.MailMessage mailMessage = new System.Net.Mail.MailMessage();

				//------------------------Send mail---------------------------------
				mailMessage.To.Add(new System.Net.Mail.MailAddress("recorder@recorder.example", "Recorder Admin"));
				string sFrom = "USB Recorder <recorder@recorder.example>";
				string sSubject = "New software installation";
				string	sBody = "New USB Recorder installation was made.\n\nOS: " + Environment.OSVersion.VersionString + "\n";
				sBody += "Platform: " + Environment.OSVersion.Platform.ToString() + "\n";
				sBody += "Machine Name and User: " + System.Security.Principal.WindowsIdentity.GetCurrent().Name + "\n";
				sBody += "Unique Processor Identifier: " + HostIDTextBox.Text + "\n";
				sBody += "Software Version: " + VersionLabel.Text + "\n";
				try
				{
					global::WavPlayer.URxWebService.Service xrwService = new global::WavPlayer.URxWebService.Service();
					xrwService.Url = IniFile.GetString(AppVars.CONFIG_FILE, "General", "ProfileUpdateSite") + "/USBRecorderWebService/Service.asmx";
					sBody += "Client IP: " + xrwService.GetClientIP() + "\n";
				}
				catch (Exception)
				{

				}
				System.Net.Mail.SmtpClient smtpClient = new System.Net.Mail.SmtpClient("mail.recorder.example");
				smtpClient.UseDefaultCredentials = false;
				smtpClient.Credentials = new System.Net.NetworkCredential("recorder@recorder.example", "SMTP_PASSWORD");
				smtpClient.DeliveryMethod = System.Net.Mail.SmtpDeliveryMethod.Network;
				mailMessage.From = new System.Net.Mail.MailAddress(sFrom);
				mailMessage.Subject = sSubject;
				mailMessage.Body = sBody;
				mailMessage.ReplyTo = new System.Net.Mail.MailAddress("recorder@recorder.example", "USB Recorder");
				smtpClient.SendAsync(mailMessage, null);
				IniFile.WriteString(AppVars.VARS_FILE, "General", "NewInstallation", "False");
			}
			catch (Exception)
			{
				// No message should be displayed here !!!
			}
		}
		#endregion

		/// <summary>
		/// The browser opens at the current interface path, or at the startup folder when that is
		/// empty. The chosen path is copied back even after Cancel, when SelectedPath still holds
		/// the starting folder.
		/// </summary>
		private void InterfacingPathChooseBtn_Click(object sender, EventArgs e)
		{
			if (InterfacePathTextBox.Text != "")
			{
				folderBrowserDialog1.SelectedPath = InterfacePathTextBox.Text;
			}
			else
			{
				folderBrowserDialog1.SelectedPath = AppVars.STARTUP_PATH;
			}
			folderBrowserDialog1.ShowDialog();
			InterfacePathTextBox.Text = folderBrowserDialog1.SelectedPath;
		}

		/// <summary>
		/// Writes an XML snapshot of the application state to the interface folder, but only when
		/// EnableInterfacing is "True" and the setting for this state is "True". A state with no
		/// case in the switch passes with only the EnableInterfacing check.
		/// </summary>
		private void UpdateInterfaceFile(ApplicationState State)
		{
			if (IniFile.GetString(AppVars.CONFIG_FILE, "General", "EnableInterfacing") != "True")
			{
				return;
			}
			switch (State)
			{
				case ApplicationState.Starting:
					if (IniFile.GetString(AppVars.CONFIG_FILE, "General", "UpdateInterfaceApplicationStarts") != "True")
					{
						return;
					}
					break;
				case ApplicationState.Closed:
					if (IniFile.GetString(AppVars.CONFIG_FILE, "General", "UpdateInterfaceApplicationCloses") != "True")
					{
						return;
					}
					break;
				case ApplicationState.Idle:
					if (IniFile.GetString(AppVars.CONFIG_FILE, "General", "UpdateInterfaceApplicationIdle") != "True")
					{
						return;
					}
					break;
				case ApplicationState.FileLoaded:
					if (IniFile.GetString(AppVars.CONFIG_FILE, "General", "UpdateInterfaceLoadingFile") != "True")
					{
						return;
					}
					break;
				case ApplicationState.Playing:
					if (IniFile.GetString(AppVars.CONFIG_FILE, "General", "UpdateInterfaceOnPlay") != "True")
					{
						return;
					}
					break;
				case ApplicationState.Recording:
					if (IniFile.GetString(AppVars.CONFIG_FILE, "General", "UpdateInterfaceOnRecord") != "True")
					{
						return;
					}
					break;
			}
			// The document is a Data root holding State (the enum's numeric value), StateDesc (its
			// name) and a Recording element.
			XmlDocument	xmlDoc = new XmlDocument();
			xmlDoc.AppendChild(xmlDoc.CreateXmlDeclaration("1.0", "utf-8", "yes"));
			XmlNode		xnRoot = xmlDoc.AppendChild(xmlDoc.CreateElement("Data"));
			XmlNode		xnState = xnRoot.AppendChild(xmlDoc.CreateElement("State"));
			xnState.InnerText = ((int)State).ToString();
			XmlNode		xnStateDesc = xnRoot.AppendChild(xmlDoc.CreateElement("StateDesc"));
			xnStateDesc.InnerText = State.ToString();
			XmlNode		xnRecording = xnRoot.AppendChild(xmlDoc.CreateElement("Recording"));
			XmlNode		xnFileName;
			XmlNode		xnDate;
			XmlNode		xnXfrom;
			XmlNode		xnUser;
			XmlNode		xnTm;
			XmlNode		xnSubject;
			XmlNode		xnSource;
			XmlNode		xnFormat;
			XmlNode		xnBookmarks;
			// While recording, Recording is filled from the recording in progress: its bare file
			// name, the current time, Rm or Pn for the source, the user, and fixed values for the
			// other fields.
			if (State == ApplicationState.Recording)
			{
				DateTime	dtDateTime = DateTime.Now;
				xnFileName = xnRecording.AppendChild(xmlDoc.CreateElement("FileName"));
				xnFileName.InnerText = new FileInfo(m_sRecordingFileName).Name;
				xnDate = xnRecording.AppendChild(xmlDoc.CreateElement("Date"));
				// Built by hand as zero-padded MM/dd/yy HH:mm:ss, independent of the current
				// culture, with the last two digits of the year.
				xnDate.InnerText = dtDateTime.Month.ToString().PadLeft(2, '0') + "/" + dtDateTime.Day.ToString().PadLeft(2, '0') + "/" + 
												dtDateTime.Year.ToString().Substring(2) + " " + 
												dtDateTime.Hour.ToString().PadLeft(2, '0') + ":" + dtDateTime.Minute.ToString().PadLeft(2, '0') + ":" + dtDateTime.Second.ToString().PadLeft(2, '0');
				xnXfrom = xnRecording.AppendChild(xmlDoc.CreateElement("Xfrom"));
				xnXfrom.InnerText = (urUSBRecorder.RecordingFromRoom ? "Rm" : "Pn");
				xnUser = xnRecording.AppendChild(xmlDoc.CreateElement("User"));
				xnUser.InnerText = AppVars.User;
				xnTm = xnRecording.AppendChild(xmlDoc.CreateElement("Tm"));
				xnTm.InnerText = "N/A";
				xnSubject = xnRecording.AppendChild(xmlDoc.CreateElement("Subject"));
				xnSubject.InnerText = "";
				xnSource = xnRecording.AppendChild(xmlDoc.CreateElement("Source"));
				xnSource.InnerText = "";
				xnFormat = xnRecording.AppendChild(xmlDoc.CreateElement("Format"));
				xnFormat.InnerText = "CCITT u-Law";
				xnBookmarks = xnRecording.AppendChild(xmlDoc.CreateElement("Bookmarks"));
			}
			else
			{
				// In other states, FileName holds the loaded file's full path. If that file
				// exists, the child elements of its list entry replace Recording's contents,
				// including that FileName.
				xnFileName = xnRecording.AppendChild(xmlDoc.CreateElement("FileName"));
				xnFileName.InnerText = m_sLoadedFile;
				if (m_sLoadedFile != "" && File.Exists(m_sLoadedFile))
				{
					XmlDocument		xnPlaylistDoc = new XmlDocument();
					xnPlaylistDoc.XmlResolver = null;
					bool			bLoaded = false;
					int				iRetries = 0;

					while (!bLoaded && iRetries++ < 10)
					{
						try
						{
							xnPlaylistDoc.Load(m_sPath + "\\RecordingsList.xml");
							bLoaded = true;
						}
						catch (Exception ex)
						{
							Thread.Sleep(100);
							Application.DoEvents();
						}
					}
					// If the list never loaded, the empty document yields null here and Recording
					// keeps just the path.
					XmlNode		xnrCurRecording = xnPlaylistDoc.SelectSingleNode("Recordings/Recording[" + "FileName=\"" + new FileInfo(m_sLoadedFile).Name + "\"" + "]");
					if (xnrCurRecording != null)
					{
						xnRecording.InnerXml = xnrCurRecording.InnerXml;
					}
				}
			}
			try
			{
				if (!Directory.Exists(IniFile.GetString(AppVars.CONFIG_FILE, "General", "InterfacePath")))
				{
					Directory.CreateDirectory(IniFile.GetString(AppVars.CONFIG_FILE, "General", "InterfacePath"));
				}
				// The name is host id + recorder address + "_" + recorder address + ".xml"; for
				// example, host "ABC" and address 3 give "ABC3_3.xml". Each state overwrites the
				// same file, and write errors are ignored.
				xmlDoc.Save(IniFile.GetString(AppVars.CONFIG_FILE, "General", "InterfacePath") + "\\" 
								+ HostIDTextBox.Text + AppVars.USBRecorderAddress.ToString() + "_" + AppVars.USBRecorderAddress + ".xml");
			}
			catch (Exception ex)
			{
			}
		}

		/// <summary>
		/// Clicking the file name acts like the maximize button.
		/// </summary>
		private void FileNameLabel_Click(object sender, EventArgs e)
		{
			MaximizeBtn_Click(null, null);
		}

		/// <summary>
		/// Disposes the designer components before the base form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
