/*
 * Backs up, trims and converts recordings for the Player form, keeps a compact player panel in
 * step with the main controls, and handles volume, the query panel and the centralized profile
 * upload. Folder backups, FTP backups and decompression run as pipe-separated task strings passed
 * to AddToTaskList, keyed by user, tick count and an index or random number. BackupFile takes the
 * same file, target folder and delete flag that a Backup task string carries. State shared across
 * these handlers includes m_sPath (the playlist folder), m_grLoadedRow, wpWavPlayer and
 * urUSBRecorder. A trim stops the player, calls LoadFile(null), rewrites the file, then reloads
 * the row and saves bookmarks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Net.Mail;
using System.Runtime.InteropServices;
using Microsoft.DirectX.AudioVideoPlayback;

namespace WavPlayer {
    public partial class Player : Form {

        /// <summary>
        /// Queues one Backup task per selected row. With no BackupFolder in the config, the user
        /// picks a folder, starting in m_sPath. The method returns false on cancel, or when the
        /// choice equals m_sPath ignoring case, because a backup would then overwrite its own
        /// source. It returns true once the tasks are queued.
        /// </summary>
        private bool BackupSelectedFiles(bool DeleteAfter) {
            string BackupPath = "";
            if (IniFile.GetString(AppVars.CONFIG_FILE, "General", "BackupFolder") == "") {
                folderBrowserDialog1.SelectedPath = m_sPath;
                if (folderBrowserDialog1.ShowDialog() != DialogResult.OK)
                    return false;
                if (folderBrowserDialog1.SelectedPath.ToUpper() == m_sPath.ToUpper()) {
                    MessageBox.Show(IniFile.GetString(AppVars.STRINGS_FILE, "General", "SelectOtherFolder"), this.Text);
                    return false;
                }
                BackupPath = folderBrowserDialog1.SelectedPath;
            } else {
                // An empty target tells BackupFile to use the configured folder plus a per-user
                // subfolder instead of a chosen path.
                BackupPath = "";
            }
            // Rows are queued from last to first, so the final field is "True" only on the last
            // task queued. With two rows selected, i = 1 is queued with "False" and then i = 0
            // with "True". Adding i to the key keeps keys apart when two tasks get the same tick
            // count.
            for (int i = PlaylistGrid.SelectedRows.Count - 1; i >= 0; i--) {
                string FileName = PlaylistGrid.SelectedRows[i].Cells["FileName"].Value.ToString();
                AddToTaskList(AppVars.User + "_" + DateTime.Now.Ticks + "_" + i, "Backup|" + m_sPath + "\\" + FileName + "|" + BackupPath + "|" + DeleteAfter + "|" + ((i == 0)?"True":"False"));
            }
            return true;
        }

        /// <summary>
        /// After the user confirms, the selected files are backed up with the delete flag set. This
        /// goes by FTP, to a folder, or both, depending on which config flags read "True". If
        /// neither flag is set, nothing happens.
        /// </summary>
        private void backupAndRemoveToolStripMenuItem_Click(object sender, EventArgs e) {
            if (MessageBox.Show(IniFile.GetString(AppVars.STRINGS_FILE, this.Name, "RemoveFileConfirmationText"), IniFile.GetString(AppVars.STRINGS_FILE, this.Name, "RemoveFileConfirmationTitle"), MessageBoxButtons.YesNo) == DialogResult.Yes) {
                if (IniFile.GetString(AppVars.CONFIG_FILE, "General", "BackupToFTP") == "True") {
                    FTPSelectedFiles(true);
                }
                if (IniFile.GetString(AppVars.CONFIG_FILE, "General", "BackupToFolder") == "True") {
                    BackupSelectedFiles(true);
                }
            }
        }

        /// <summary>
        /// Copies one recording and its .inf sidecar into the backup folder, overwriting files
        /// already there, and optionally removes the recording afterwards. An empty BackupPath
        /// means the configured folder plus a subfolder named after AppVars.User. The method
        /// returns false only when that folder is not configured. A non-empty path is used as
        /// given, with no user subfolder. m_sStatusBarText shows progress and is cleared at the
        /// end.
        /// </summary>
        private bool BackupFile(string FileName, string BackupPath, bool DeleteAfter) {
            string BackupFolder = "";
            if (BackupPath == "") {
                if (IniFile.GetString(AppVars.CONFIG_FILE, "General", "BackupFolder") == "") {
                    return false;
                }
                BackupFolder = IniFile.GetString(AppVars.CONFIG_FILE, "General", "BackupFolder");
                if (!Directory.Exists(BackupFolder))
                    Directory.CreateDirectory(BackupFolder);
                BackupFolder = BackupFolder + "\\" + AppVars.User;
            } else {
                BackupFolder = BackupPath;
            }
            // The status text comes from a template in which %FILE% becomes the bare file name and
            // %PATH% becomes the target folder.
            m_sStatusBarText = IniFile.GetString(AppVars.STRINGS_FILE, "General", "BackupFileStatus").Replace("%FILE%", new FileInfo(FileName).Name).Replace("%PATH%", BackupFolder);
            if (!Directory.Exists(BackupFolder))
                Directory.CreateDirectory(BackupFolder);
            string sRelativeFileName = new FileInfo(FileName).Name;
            string sFileFullName = new FileInfo(FileName).FullName;
            // The sidecar path is the full path with its extension swapped, so C:\rec\a.wav gives
            // C:\rec\a.inf.
            string sInfFile = sFileFullName.Replace(new FileInfo(sFileFullName).Extension, ".inf");
            if (File.Exists(sFileFullName)) {
                File.Copy(sFileFullName, BackupFolder + "\\" + sRelativeFileName, true);
                // BeginInvoke queues the log line onto LogTextBox's UI thread, so this call also
                // works from a thread other than the UI thread.
                LogTextBox.BeginInvoke(new UpdateLog(AddToLog), new object[] { "Backup: file " + sFileFullName + " was copied to " + BackupFolder });
            }
            if (File.Exists(sInfFile)) {
                File.Copy(sInfFile, BackupFolder + "\\" + new FileInfo(sInfFile).Name, true);
            }
            // Removal comes after both copies, so a copy that throws leaves the recording in
            // place.
            if (DeleteAfter)
                RemoveFile(FileName, true, true);
            m_sStatusBarText = "";
            // True is returned even if neither the recording nor the .inf existed to copy.
            return true;
        }

        /// <summary>
        /// Narrows the selection to the loaded row, then reuses the menu handler, so the same
        /// confirmation and config flags apply to that single file.
        /// </summary>
        private void BackupAndRemoveBtn_Click(object sender, EventArgs e) {
            if (m_grLoadedRow == null)
                return;
            PlaylistGrid.ClearSelection();
            m_grLoadedRow.Selected = true;
            backupAndRemoveToolStripMenuItem_Click(null, null);
        }

        /// <summary>
        /// The dialog starts at the current text, or at the startup path when the text box is
        /// empty. Its result is not checked: the text box takes whatever SelectedPath holds
        /// afterwards.
        /// </summary>
        private void BackupFolderChooseBtn_Click(object sender, EventArgs e) {
            if (BackupFolderTextBox.Text != "")
                folderBrowserDialog1.SelectedPath = BackupFolderTextBox.Text;
            else
                folderBrowserDialog1.SelectedPath = AppVars.STARTUP_PATH;
            folderBrowserDialog1.ShowDialog();
            BackupFolderTextBox.Text = folderBrowserDialog1.SelectedPath;
        }

        /// <summary>
        /// Same routing as backup-and-remove, but without confirmation and with the delete flag
        /// off. The FTP path goes through the FTP menu handler.
        /// </summary>
        private void backupToolStripMenuItem_Click(object sender, EventArgs e) {
            if (IniFile.GetString(AppVars.CONFIG_FILE, "General", "BackupToFTP") == "True") {
                fTPToolStripMenuItem_Click(null, null);
            }
            if (IniFile.GetString(AppVars.CONFIG_FILE, "General", "BackupToFolder") == "True") {
                BackupSelectedFiles(false);
            }
        }

        /// <summary>
        /// Puts each timestamped entry at the top of the log box, so the newest entry shows first.
        /// When LogToFile is "True", the entry is also appended to the log file. Any exception is
        /// swallowed, so a logging failure never interrupts the caller.
        /// </summary>
        public void AddToLog(string Text) {
            try {
                string output = DateTime.Now.ToString() + " - " + Text + "\r\n";
                LogTextBox.Text = output + LogTextBox.Text;
                if (IniFile.GetString(AppVars.CONFIG_FILE, "General", "LogToFile") == "True") {
                    File.AppendAllText(AppVars.LOG_FILE, output);
                }
            } catch (Exception) {
            }
        }

        #region Small Player

        /// <summary>
        /// The handlers in this region mirror each main-player control's text, colour or enabled
        /// state onto its counterpart in SmallPlayerPanel.
        /// </summary>
        private void PositionText_TextChanged(object sender, EventArgs e) {
            SmallPositionText.Text = PositionText.Text;
        }

        private void DurationText_TextChanged(object sender, EventArgs e) {
            SmallDurationText.Text = DurationText.Text;
        }

        private void StopBtn_EnabledChanged(object sender, EventArgs e) {
            SmallStopBtn.Enabled = StopBtn.Enabled;
        }

        private void PlayBtn_EnabledChanged(object sender, EventArgs e) {
            SmallPlayBtn.Enabled = PlayBtn.Enabled;
            // The trim button follows Play's enabled state, so trimming is offered only when
            // playback is possible.
            TrimBtn.Enabled = PlayBtn.Enabled;
        }

        private void FileNameLabel_TextChanged(object sender, EventArgs e) {
            SmallFileNameLabel.Text = FileNameLabel.Text;
        }

        private void FileNameLabel_ForeColorChanged(object sender, EventArgs e) {
            SmallFileNameLabel.ForeColor = FileNameLabel.ForeColor;
        }

        private void PositionText_ForeColorChanged(object sender, EventArgs e) {
            SmallPositionText.ForeColor = PositionText.ForeColor;
        }

        /// <summary>
        /// Switches to the compact player. The form shrinks to the panel's size, the panel is
        /// brought to the front, and the main transport and record buttons are hidden.
        /// m_bSmallPlayer records the mode.
        /// </summary>
        private void ZoomBtn_Click(object sender, EventArgs e) {
            ShowListBtn.Enabled = true;
            SmallPlayerPanel.Visible = true;
            this.Size = SmallPlayerPanel.Size;
            SmallPlayerPanel.BringToFront();
            m_bSmallPlayer = true;
            PlayBtn.Visible = false;
            PauseBtn.Visible = false;
            StopBtn.Visible = false;
            RecordBtn.Visible = false;
            RecordRoomBtn.Visible = false;
            RecordPauseBtn.Visible = false;
            RecordStopBtn.Visible = false;
        }

        /// <summary>
        /// Leaves compact mode by restoring the form to the background image's size and showing the
        /// transport and record buttons again.
        /// </summary>
        private void SmallZoomBtn_Click(object sender, EventArgs e) {
            SmallPlayerPanel.Visible = false;
            this.Size = BackgroundImage.Size;
            m_bSmallPlayer = false;
            PlayBtn.Visible = true;
            PauseBtn.Visible = true;
            StopBtn.Visible = true;
            RecordBtn.Visible = true;
            RecordRoomBtn.Visible = true;
            RecordPauseBtn.Visible = true;
            RecordStopBtn.Visible = true;
        }

        /// <summary>
        /// Loads the row above the loaded one and makes it the only selection, playing it when
        /// auto-play is checked. Nothing happens on the first row or when no row is loaded.
        /// </summary>
        private void ListPrevBtn_Click(object sender, EventArgs e) {
            if (m_grLoadedRow != null) {
                if (m_grLoadedRow.Index > 0) {
                    int i = m_grLoadedRow.Index - 1;
                    LoadRow(PlaylistGrid.Rows[i], true);
                    PlaylistGrid.ClearSelection();
                    PlaylistGrid.Rows[i].Selected = true;
                    if (AutoPlayCheckbox.Checked) {
                        PlayBtn_Click(null, null);
                    }
                }
            }
        }

        private void ListNextBtn_Click(object sender, EventArgs e) {
            if (m_grLoadedRow != null) {
                // The bound is Count - 1, so on the last row the button does nothing.
                if (m_grLoadedRow.Index < PlaylistGrid.Rows.Count - 1) {
                    int i = m_grLoadedRow.Index + 1;
                    LoadRow(PlaylistGrid.Rows[i], true);
                    PlaylistGrid.ClearSelection();
                    PlaylistGrid.Rows[i].Selected = true;
                    if (AutoPlayCheckbox.Checked) {
                        PlayBtn_Click(null, null);
                    }
                }
            }
        }

        /// <summary>
        /// Toggles auto-play and swaps the button image. The checked image defaults to the design
        /// file's normal image. The control's Tag can replace it through a CheckedImage key, but
        /// only if that file exists under the startup path. When unchecked, the design file's image
        /// is always shown.
        /// </summary>
        private void AutoPlayBtn_Click(object sender, EventArgs e) {
            Control c = (Control)sender;
            AutoPlayCheckbox.Checked = !AutoPlayCheckbox.Checked;
            string sCheckedImage = IniFile.GetString(AppVars.DESIGN_FILE, "Player", "AutoPlayBtn.BackgroundImage");
            if (c.Tag != null && GeneralFunctions.ParseKey(c.Tag.ToString(), "CheckedImage") != "")
                if (File.Exists(AppVars.STARTUP_PATH + "\\" + GeneralFunctions.ParseKey(c.Tag.ToString(), "CheckedImage")))
                    sCheckedImage = GeneralFunctions.ParseKey(c.Tag.ToString(), "CheckedImage");
            AutoPlayBtn.BackgroundImage = (!AutoPlayCheckbox.Checked ? GeneralFunctions.GetImage(IniFile.GetString(AppVars.DESIGN_FILE, "Player", "AutoPlayBtn.BackgroundImage")) : GeneralFunctions.GetImage(sCheckedImage));
        }

        /// <summary>
        /// Does nothing while no row is selected or while cell 1 of the first selected row is being
        /// edited, so typing in a cell is not taken as a command. Enter loads and plays the first
        /// selected row. SuppressKeyPress keeps the key from also being passed on as a key press.
        /// </summary>
        private void PlaylistGrid_KeyDown(object sender, KeyEventArgs e) {
            if (PlaylistGrid.SelectedRows.Count < 1 || PlaylistGrid.SelectedRows[0].Cells[1].IsInEditMode)
                return;
            if (PlaylistGrid.SelectedRows.Count > 0 && e.KeyCode == Keys.Return) {
                LoadRow(PlaylistGrid.SelectedRows[0], true);
                PlayBtn_Click(null, null);
                e.SuppressKeyPress = true;
            }
        }

        private void locateOnDiskToolStripMenuItem_Click(object sender, EventArgs e) {
            if (PlaylistGrid.SelectedRows.Count == 0)
                return;
            // Explorer's /select, switch opens the folder with the file highlighted. The quotes
            // keep paths with spaces intact.
            System.Diagnostics.Process.Start("Explorer.exe", "/select,\"" + m_sPath + "\\" + PlaylistGrid.SelectedRows[0].Cells["FileName"].Value.ToString() + "\"");
        }

        /// <summary>
        /// Cuts a u-Law recording at the current play position, dropping everything after it. The
        /// code treats audio as 8000 bytes per second after a 58-byte header. At 3.5 s, the file is
        /// set to 3.5 × 8000 + 58 = 28058 bytes. The RIFF size at offset 4 becomes 28050, and
        /// offsets 46 and 54 each become the 28000 audio bytes. Files in other formats are refused
        /// with a message.
        /// </summary>
        private void TrimEnd() {
            if (urUSBRecorder.Recording || wpWavPlayer == null)
                return;
            string SelectedFile = wpWavPlayer.FileName;
            if (WavFunctions.GetAudioFileFormat(SelectedFile) != "CCITT u-Law") {
                MessageBox.Show(IniFile.GetString(AppVars.STRINGS_FILE, this.Name, "FileAlreadyCompressed"), this.Text);
                return;
            }
            // The position and row are captured before StopBtn_Click and LoadFile(null) run, and
            // the file is only opened for writing after both calls.
            double dTrimPosition = wpWavPlayer.Position;
            DataGridViewRow grRow = m_grLoadedRow;
            StopBtn_Click(null, null);
            LoadFile(null);
            FileStream file = new FileStream(SelectedFile, FileMode.Open);
            BinaryWriter w = new BinaryWriter(file);
            // SetLength truncates the file in place. The header fields are then rewritten to agree
            // with the new length.
            w.BaseStream.SetLength(Convert.ToInt64(dTrimPosition * 8000 + 58));
            w.Seek(4, SeekOrigin.Begin);
            w.Write((int)(w.BaseStream.Length - 8));
            w.Seek(46, SeekOrigin.Begin);
            w.Write((int)(w.BaseStream.Length - 58));
            w.Seek(54, SeekOrigin.Begin);
            w.Write((int)(w.BaseStream.Length - 58));
            w.Close();
            file.Close();
            // The new duration is read back from the file itself and shown in the row's Length
            // cell before the row is reloaded.
            Audio oAudio = new Audio(SelectedFile);
            double dDuration = oAudio.Duration;
            grRow.Cells["Length"].Value = GeneralFunctions.SecondsToTimeString(dDuration, true);
            oAudio.Dispose();
            LoadRow(grRow, true);
            // Bookmark times are parsed as h:m:s, so "0:01:05" is 65 s. Any bookmark past the new
            // duration is dropped. The loop runs backwards so that RemoveAt does not shift rows
            // still to be visited. SaveINF and SaveRow then persist the result.
            for (int i = BookmarksGrid.Rows.Count - 1; i >= 0; i--) {
                string sBookmarkTime = BookmarksGrid.Rows[i].Cells["BookmarkTime"].Value.ToString();
                double dBookmarkTime = Convert.ToInt32(sBookmarkTime.Split(':')[0]) * 3600 + Convert.ToInt32(sBookmarkTime.Split(':')[1]) * 60 + Convert.ToInt32(sBookmarkTime.Split(':')[2]);
                if (dBookmarkTime > dDuration) {
                    BookmarksGrid.Rows.RemoveAt(i);
                }
            }
            SaveINF(SelectedFile, "", DateTime.Now);
            SaveRow(false);
        }

        /// <summary>
        /// Drops the audio before the current position. The whole file is read into memory, then
        /// FileMode.Create recreates it, so the original bytes survive only in vBytes until the
        /// rewrite ends. The same format check and header offsets as TrimEnd apply.
        /// </summary>
        private void TrimStart() {
            if (urUSBRecorder.Recording || wpWavPlayer == null)
                return;
            string SelectedFile = wpWavPlayer.FileName;
            if (WavFunctions.GetAudioFileFormat(SelectedFile) != "CCITT u-Law") {
                MessageBox.Show(IniFile.GetString(AppVars.STRINGS_FILE, this.Name, "FileAlreadyCompressed"), this.Text);
                return;
            }
            double dTrimPosition = wpWavPlayer.Position;
            DataGridViewRow grRow = m_grLoadedRow;
            StopBtn_Click(null, null);
            LoadFile(null);
            byte[] vBytes = File.ReadAllBytes(SelectedFile);
            FileStream file = new FileStream(SelectedFile, FileMode.Create);
            BinaryWriter w = new BinaryWriter(file);
            // A fresh header from USBRecorder.WavULawHeader replaces the old one. Only the bytes
            // after the trim point are then copied in. Trimming at 2 s skips the 58-byte header
            // plus 16000 audio bytes.
            w.Write(USBRecorder.USBRecorder.WavULawHeader);
            // Convert.ToInt32 rounds the byte offset to the nearest integer. A trim at 1.23456 s
            // gives 9934.48, so the copy starts at byte 9934.
            w.Write(vBytes, Convert.ToInt32(dTrimPosition * 8000 + 58), vBytes.Length - Convert.ToInt32(dTrimPosition * 8000 + 58));
            // The header fields are sized from the new file. A 100058-byte file trimmed at 2 s
            // keeps 84000 audio bytes: offset 4 holds 84050, and offsets 46 and 54 hold 84000.
            w.Seek(4, SeekOrigin.Begin);
            w.Write((int)(w.BaseStream.Length - 8));
            w.Seek(46, SeekOrigin.Begin);
            w.Write((int)(w.BaseStream.Length - 58));
            w.Seek(54, SeekOrigin.Begin);
            w.Write((int)(w.BaseStream.Length - 58));
            w.Close();
            file.Close();
            file.Dispose();
            Audio oAudio = new Audio(SelectedFile);
            double dDuration = oAudio.Duration;
            grRow.Cells["Length"].Value = GeneralFunctions.SecondsToTimeString(dDuration, true);
            oAudio.Dispose();
            LoadRow(grRow, true);
            // Bookmarks before the trim point are removed, and later ones are shifted back by the
            // trimmed time. A bookmark at 0:00:10 after a 2 s trim becomes 8 s.
            for (int i = BookmarksGrid.Rows.Count - 1; i >= 0; i--) {
                string sBookmarkTime = BookmarksGrid.Rows[i].Cells["BookmarkTime"].Value.ToString();
                double dBookmarkTime = Convert.ToInt32(sBookmarkTime.Split(':')[0]) * 3600 + Convert.ToInt32(sBookmarkTime.Split(':')[1]) * 60 + Convert.ToInt32(sBookmarkTime.Split(':')[2]);
                if (dBookmarkTime < dTrimPosition) {
                    BookmarksGrid.Rows.RemoveAt(i);
                } else {
                    BookmarksGrid.Rows[i].Cells["BookmarkTime"].Value = GeneralFunctions.SecondsToTimeString(dBookmarkTime - dTrimPosition, false);
                }
            }
            SaveINF(SelectedFile, "", DateTime.Now);
            SaveRow(false);
        }

        private void trimEndToolStripMenuItem_Click(object sender, EventArgs e) {
            TrimEnd();
        }

        private void trimStartToolStripMenuItem_Click(object sender, EventArgs e) {
            TrimStart();
        }

        /// <summary>
        /// Offers the trim choices at the button's top-left corner, but only when not recording and
        /// a player exists.
        /// </summary>
        private void TrimBtn_Click(object sender, EventArgs e) {
            if (urUSBRecorder.Recording || wpWavPlayer == null)
                return;
            TrimContextMenu.Show(TrimBtn, new Point(0, 0));
        }

        /// <summary>
        /// Picking phone or headset output restores the stored phone volume (default 10) and sets
        /// the recorder volume to ten times that value. Otherwise the general volume (default 100)
        /// is restored. If audio is playing, it is paused and restarted through Play(). With phone
        /// output, the recorder's playback position is synced to the player; otherwise recorder
        /// playback stops.
        /// </summary>
        private void PlayPhoneCheckbox_CheckedChanged(object sender, EventArgs e) {
            if (PlayHeadsetCheckbox.Checked || PlayPhoneCheckbox.Checked) {
                VolumeTrackBar.Value = Convert.ToInt32(IniFile.GetString(AppVars.VARS_FILE, "General", "VolumePhone", "10"));
                urUSBRecorder.Volume = VolumeTrackBar.Value * 10;
            } else {
                VolumeTrackBar.Value = Convert.ToInt32(IniFile.GetString(AppVars.VARS_FILE, "General", "Volume", "100"));
            }
            if (wpWavPlayer == null || urUSBRecorder.Recording)
                return;
            if (wpWavPlayer.Playing || urUSBRecorder.Playing) {
                PauseBtn_Click(null, null);
                Play();
                if (PlayPhoneCheckbox.Checked) {
                    urUSBRecorder.PlaybackPosition = wpWavPlayer.Position;
                } else {
                    urUSBRecorder.StopPlay();
                }
            }
        }

        #endregion

        /// <summary>
        /// Acts only when the text differs from the stored MainDataLocation. m_sPath is cleared
        /// before LoadFiles reloads the list.
        /// </summary>
        private void MainDataLocationTextBox_Leave(object sender, EventArgs e) {
            if (IniFile.GetString(AppVars.CONFIG_FILE, "General", "MainDataLocation") != MainDataLocationTextBox.Text) {
                GeneralTextBox_TextChanged(sender, e);
                m_sPath = "";
                LoadFiles(false, false);
            }
        }

        private void ToolTipLabel_TextChanged(object sender, EventArgs e) {

        }

        /// <summary>
        /// Converts a GSM or MP3 recording to u-Law in place. It returns false when the file is the
        /// one in m_sLoadedFile or when an exception occurs. It returns true otherwise, including
        /// for a file already in u-Law or a failed PCM-to-u-Law step, both of which show a message.
        /// Any format whose name contains "MP3" goes through MP32PCM and ends up with a .wav name.
        /// Everything else goes through GSM2PCM and keeps its name.
        /// </summary>
        private bool DecompressFile(string FileName, bool NoWarning) {
            try {
                string sFileName = FileName;
                if (m_sLoadedFile == sFileName)
                    return false;
                LogTextBox.BeginInvoke(new UpdateLog(AddToLog), new object[] { "Decompressing file: " + FileName });
                string sFormat = WavFunctions.GetAudioFileFormat(sFileName);
                if (sFormat == "CCITT u-Law") {
                    if (!NoWarning)
                        MessageBox.Show(IniFile.GetString(AppVars.STRINGS_FILE, this.Name, "FileAlreadyDecompressed"), this.Text);
                    return true;
                } else {
                    string sTempFilePCM = Path.GetTempFileName();
                    string sTempFileOut = Path.GetTempPath() + "\\" + new FileInfo(FileName).Name;
                    string OriginalFile = sFileName;
                    if (sFormat.IndexOf("MP3") < 0) {
                        WavFunctions.GSM2PCM(sFileName, sTempFilePCM);
                    } else {
                        sTempFilePCM = sTempFilePCM.Replace(new FileInfo(sTempFilePCM).Extension, ".wav");
                        sTempFileOut = sTempFileOut.Replace(new FileInfo(sTempFileOut).Extension, ".wav");
                        WavFunctions.MP32PCM(sFileName, sTempFilePCM);
                        // For an MP3 the destination changes extension, so C:\rec\a.mp3 becomes
                        // C:\rec\a.wav and the .mp3 is deleted after the copy.
                        sFileName = sFileName.Replace(new FileInfo(sFileName).Extension, ".wav");
                    }
                    if (WavFunctions.PCM2ULAW(sTempFilePCM, sTempFileOut) == false) {
                        MessageBox.Show(IniFile.GetString(AppVars.STRINGS_FILE, this.Name, "DecompressionFailed"), this.Text);
                        return true;
                    }
                    // The converted temp file is copied into the original folder, possibly with
                    // the new .wav name, and only then is an original of another name deleted, so
                    // a failed copy leaves the recording.
                    File.Copy(sTempFileOut, sFileName, true);
                    if (sFileName != OriginalFile)
                        File.Delete(OriginalFile);
                    File.Delete(sTempFileOut);
                    string newFormat = WavFunctions.GetAudioFileFormat(sFileName);
                    // Both grid lookups use the old file name, which the FileName cell still
                    // holds. Format is therefore set before FileName is changed, or the second
                    // lookup would not find the row.
                    PlaylistGrid.FindRow(new FileInfo(FileName).Name, "FileName").Cells["Format"].Value = GetFormatShortName(newFormat);
                    PlaylistGrid.FindRow(new FileInfo(FileName).Name, "FileName").Cells["FileName"].Value = sFileName.Substring(sFileName.LastIndexOf('\\') + 1);
                    // RecordingsList.xml sits beside the recording: C:\rec\a.mp3 gives
                    // C:\rec\RecordingsList.xml. As in the grid, Format is updated before FileName
                    // because both XPath queries match the old name.
                    SetXMLNodeValue(FileName.Replace(new FileInfo(FileName).Name, "RecordingsList.xml"), "Recordings/Recording[FileName=\"" + new FileInfo(FileName).Name + "\"]/Format", newFormat);
                    SetXMLNodeValue(FileName.Replace(new FileInfo(FileName).Name, "RecordingsList.xml"), "Recordings/Recording[FileName=\"" + new FileInfo(FileName).Name + "\"]/FileName", sFileName.Substring(sFileName.LastIndexOf('\\') + 1));
                    return true;
                }
            } catch (Exception ex) {
                LogTextBox.BeginInvoke(new UpdateLog(AddToLog), new object[] { "Decompressing failed - Reason: " + ex.Message });
                return false;
            }
        }

        /// <summary>
        /// Queues a Decompress task for each selected row. The last field carries the user's
        /// CompressToMP3 setting. DecompressFile skips a path equal to m_sLoadedFile, so for the
        /// loaded row the user is first offered the option to unload it.
        /// </summary>
        private void decompressToolStripMenuItem_Click(object sender, EventArgs e) {
            for (int i = 0; i < PlaylistGrid.SelectedRows.Count; i++) {
                if (PlaylistGrid.SelectedRows[i] == m_grLoadedRow) {
                    if (MessageBox.Show(IniFile.GetString(AppVars.STRINGS_FILE, "General", "ProcessingLoadedFile"), this.Text, MessageBoxButtons.YesNo) == DialogResult.Yes)
                        LoadFile(null);
                }
                AddToTaskList(AppVars.User + "_" + DateTime.Now.Ticks + "_" + i, "Decompress|" + m_sPath + "\\" + PlaylistGrid.SelectedRows[i].Cells["FileName"].Value.ToString()
                    + "|True|" + IniFile.GetString(AppVars.USERS_FILE, AppVars.User, "CompressToMP3"));
            }
        }

        /// <summary>
        /// Backs up only the loaded row. When BackupToFTP is on, only an FTP task is queued.
        /// Otherwise the folder is chosen, or taken from config, and both it and its per-user
        /// subfolder are created. This happens before BackupToFolder is checked, and a Backup task
        /// is queued only if that flag is "True". Rand.Next() in place of an index keeps the key
        /// distinct.
        /// </summary>
        private void BackupBtn_Click(object sender, EventArgs e) {
            if (IniFile.GetString(AppVars.CONFIG_FILE, "General", "BackupToFTP") == "True") {
                AddToTaskList(AppVars.User + "_" + DateTime.Now.Ticks + "_" + Rand.Next(), "FTP|" + m_sPath + "\\" + m_grLoadedRow.Cells["FileName"].Value.ToString() + "|False");
            } else {
                string BackupFolder = "";
                if (IniFile.GetString(AppVars.CONFIG_FILE, "General", "BackupFolder") == "") {
                    folderBrowserDialog1.SelectedPath = m_sPath;
                    if (folderBrowserDialog1.ShowDialog() != DialogResult.OK)
                        return;
                    if (folderBrowserDialog1.SelectedPath.ToUpper() == m_sPath.ToUpper()) {
                        MessageBox.Show(IniFile.GetString(AppVars.STRINGS_FILE, "General", "SelectOtherFolder"), this.Text);
                        return;
                    }
                    BackupFolder = folderBrowserDialog1.SelectedPath;
                } else {
                    BackupFolder = IniFile.GetString(AppVars.CONFIG_FILE, "General", "BackupFolder");
                }
                if (!Directory.Exists(BackupFolder))
                    Directory.CreateDirectory(BackupFolder);
                BackupFolder = BackupFolder + "\\" + AppVars.User;
                if (!Directory.Exists(BackupFolder))
                    Directory.CreateDirectory(BackupFolder);
                if (IniFile.GetString(AppVars.CONFIG_FILE, "General", "BackupToFolder") == "True") {
                    AddToTaskList(AppVars.User + "_" + DateTime.Now.Ticks + "_" + Rand.Next(), "Backup|" + m_sPath + "\\" + m_grLoadedRow.Cells["FileName"].Value.ToString() + "|" + BackupFolder + "|False|True");
                }
            }
        }

        /// <summary>
        /// In u-Law with phone or headset output, the value is saved as VolumePhone and sent to the
        /// recorder ×10, so 7 becomes 70. Otherwise it is saved as Volume and mapped to the
        /// player's scale, where 0 is full volume and -10000 is silence. The value is mapped to
        /// 30–100 and then squared. At 50, Vol is 65, and (3.5)² × -100 gives -1225. At 100 the
        /// result is 0. The minimum goes straight to -10000.
        /// </summary>
        private void VolumeTrackBar_ValueChanged(object sender, decimal value) {
            if (m_sFormat == "CCITT u-Law" && (PlayPhoneCheckbox.Checked || PlayHeadsetCheckbox.Checked)) {
                IniFile.WriteString(AppVars.VARS_FILE, "General", "VolumePhone", VolumeTrackBar.Value.ToString());
                if (wpWavPlayer != null) {
                    urUSBRecorder.Volume = VolumeTrackBar.Value * 10;
                }
            } else {
                IniFile.WriteString(AppVars.VARS_FILE, "General", "Volume", VolumeTrackBar.Value.ToString());
                if (wpWavPlayer != null) {
                    if (VolumeTrackBar.Value == VolumeTrackBar.Minimum) {
                        wpWavPlayer.Volume = -10000;
                    } else {
                        double Vol = VolumeTrackBar.Value;
                        Vol = Vol * 70 / 100 + 30;
                        wpWavPlayer.Volume = Convert.ToInt32((100 - Vol) / 10 * ((100 - Vol) / 10) * -100);
                    }
                }
            }
        }

        /// <summary>
        /// Resets the query controls by exact runtime type name, so a subclass of these control
        /// types is left untouched. DateTimePickers whose names start with "Length" go to 00:00:00;
        /// the others get empty text.
        /// </summary>
        private void ClearQueryBtn_Click(object sender, EventArgs e) {
            for (int i = 0; i < QueryPanel.Controls.Count; i++) {
                switch (QueryPanel.Controls[i].GetType().Name) {
                    case "TextBox":
                        QueryPanel.Controls[i].Text = "";
                        break;
                    case "CheckBox":
                        CheckBox cb = (CheckBox)QueryPanel.Controls[i];
                        cb.Checked = false;
                        break;
                    case "ComboBox":
                        QueryPanel.Controls[i].Text = "";
                        break;
                    case "DateTimePicker":
                        if (QueryPanel.Controls[i].Name.IndexOf("Length") == 0) {
                            QueryPanel.Controls[i].Text = "00:00:00";
                        } else {
                            QueryPanel.Controls[i].Text = "";
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Acts only with exactly one query selected and after confirmation. It writes null key and
        /// value under the query's name in the queries file, then removes the grid row.
        /// </summary>
        private void DeleteQueryBtn_Click(object sender, EventArgs e) {
            if (QueriesGridView.SelectedRows.Count != 1)
                return;
            if (MessageBox.Show(IniFile.GetString(AppVars.STRINGS_FILE, "Queries", "DeleteConfirmation"), IniFile.GetString(AppVars.STRINGS_FILE, "Queries", "DeleteConfirmationTitle"), MessageBoxButtons.YesNo) == DialogResult.Yes) {
                IniFile.WriteString(AppVars.QUERIES_FILE, QueriesGridView.SelectedRows[0].Cells["QueryName"].Value.ToString(), null, null);
                QueriesGridView.Rows.Remove(QueriesGridView.SelectedRows[0]);
            }
        }

        /// <summary>
        /// The position slider is usable only while the rewind button is.
        /// </summary>
        private void RWBtn_EnabledChanged(object sender, EventArgs e) {
            PositionTrackBar.Enabled = RWBtn.Enabled;
        }

        /// <summary>
        /// Uploads the config and users files to the profile web service under ProfileUpdateSite,
        /// using the stored user name and the decrypted stored password. A TryLogin result below
        /// zero stops with a credentials message. Line breaks become %NewLine% and carriage returns
        /// are dropped, so "a\r\nb" is sent as "a%NewLine%b". Any exception is logged and reported
        /// in a message.
        /// </summary>
        private void UpdateServerNowBtn_Click(object sender, EventArgs e) {
            try {
                URxWebService.Service xrwService = new global::WavPlayer.URxWebService.Service();
                xrwService.Url = IniFile.GetString(AppVars.CONFIG_FILE, "General", "ProfileUpdateSite") + "/USBRecorderWebService/Service.asmx";
                string Username = IniFile.GetString(AppVars.CONFIG_FILE, "General", "CPUserName");
                string Password = new EncryptDecrypt(AppVars.EncryptionKey).Decrypt(IniFile.GetString(AppVars.CONFIG_FILE, "General", "CPPassword"));
                if (xrwService.TryLogin(Username, Password) < 0) {
                    MessageBox.Show(IniFile.GetString(AppVars.STRINGS_FILE, "Errors", "CentralizedProfileWrongCredentials"), this.Text);
                    return;
                }
                xrwService.SetDataContent(Username, Password, new FileInfo(AppVars.CONFIG_FILE).Name, File.ReadAllText(AppVars.CONFIG_FILE).Replace("\n", "%NewLine%").Replace("\r", ""));
                xrwService.SetDataContent(Username, Password, new FileInfo(AppVars.USERS_FILE).Name, File.ReadAllText(AppVars.USERS_FILE).Replace("\n", "%NewLine%").Replace("\r", ""));
                MessageBox.Show(IniFile.GetString(AppVars.STRINGS_FILE, "General", "CentralizedProfileUpdatedSuccessfuly"), this.Text);
                LogTextBox.BeginInvoke(new UpdateLog(AddToLog), new object[] { "Centralized Profile updated successfuly." });
            } catch (Exception ex) {
                LogTextBox.BeginInvoke(new UpdateLog(AddToLog), new object[] { "Centralized Profile update failed - Reason: " + ex.Message });
                MessageBox.Show(IniFile.GetString(AppVars.STRINGS_FILE, "Errors", "FailedToUpdateCentralizedProfile"), this.Text);
            }
        }

        private void CreateAccountLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            // On non-Unix platforms, the URL itself is passed as the program with empty arguments,
            // so it opens with whatever handler the shell has for it.
            string sURL = IniFile.GetString(AppVars.CONFIG_FILE, "General", "ProfileUpdateSite") + "/USBRecorderWebSite/CreateAccount.aspx";
            // Mono's shell execute on Linux gives up after finding xdg-open, so the URL goes to xdg-open there.
            System.Diagnostics.Process.Start(Environment.OSVersion.Platform == PlatformID.Unix ? "xdg-open" : sURL, Environment.OSVersion.Platform == PlatformID.Unix ? sURL : "");
        }

    }
}
