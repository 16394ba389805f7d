/*
 * Handles the player window's dragging, playback, file loading and settings screens, using the
 * shared fields wpWavPlayer, urUSBRecorder, m_sFormat, bMovingTrackBar and isMouseDown. LoadFile
 * builds wpWavPlayer and sets m_sFormat, and Play and UpdateButtonsState later rely on both. Play
 * sends a file to the sound card through wpWavPlayer, or to the phone or headset through
 * urUSBRecorder when it is CCITT u-Law and one of those checkboxes is on. Play starts
 * TrackPositionTimer, whose ticks move the trackbar and refresh the text, and StopPlay stops the
 * timer once the end is reached. LoadAppearance fills the design, grids, admin pages and saved
 * window position from the INI files and then disables the transport and record buttons.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Text;
using USBRecorder;
using Alvas.Audio;
using System.Xml.XPath;
using WavPlayer.URxWebService;
using Microsoft.Win32;

namespace WavPlayer
{
    public partial class Player : Form
    {
        /// <summary>
        /// Runs only while a title drag is active. Control.MousePosition is in screen coordinates,
        /// so adding the stored negative grab offset gives the form's new top-left corner, and the
        /// grabbed point stays under the cursor.
        /// </summary>
        private void Background_MouseMove(object sender, MouseEventArgs e)
        {
            if (isMouseDown)
            {// Get the new location.
                Point newlocation = Control.MousePosition;
                newlocation.Offset(mouseOffset.X, mouseOffset.Y);
                this.Location = newlocation;
            }
        }

        /// <summary>
        /// A left release ends the drag and starts AnimationTimer with the fade-in flag set, the
        /// reverse of what MouseDown set.
        /// </summary>
        private void Background_MouseUp(object sender, MouseEventArgs e)
        {// Left button - set flag false
            if (e.Button==MouseButtons.Left)
            {
                isMouseDown = false;

                m_bFadeIn = true; m_bFadeOut = false;
                AnimationTimer.Enabled = true;
            }

            // Right button - do nothing
            else return;          
        }

        /// <summary>
        /// Starts a drag only for a left press in the top 25 pixels. e.Y is measured in the
        /// sender's own coordinates, not the form's.
        /// </summary>
        private void Background_MouseDown(object sender, MouseEventArgs e)
        {
            // Left button - set flag to true, turn OFF menu animation
            if (e.Button == MouseButtons.Left && e.Y <= 25)
            {
                // For example, a press at (40, 10) stores (-40, -10); a later cursor at (500, 300)
                // moves the form to (460, 290).
                // The title label sends points of its own, so the point is taken within the form.
                Point ptGrabbed = PointToClient(((Control)sender).PointToScreen(e.Location));
                mouseOffset = new Point(-ptGrabbed.X, -ptGrabbed.Y);

                isMouseDown = true;

                // turn any current animation OFF
                m_bFadeOut = true; m_bFadeIn = false;
                AnimationTimer.Enabled = true;
            }

            // Right button - do nothing
            else return;    
        }

        /// <summary>
        /// Call this when you want the text at the bottom of the player to reflect the
        /// current position of the SoundPlayer object or the USBRecorder object, if 
        /// we are currently using it for playback.
        /// </summary>
        private void UpdatePositionText()
        {
            // While the USB device plays, its position is copied into wpWavPlayer, so the text
            // below and the trackbar in TrackPositionTimer_Tick read one position for either
            // engine.
            if (urUSBRecorder.Playing)
            {
                wpWavPlayer.Position = urUSBRecorder.PlaybackPosition;
            }
            
            string strDuration;
            string strPosition;
            // With no file loaded, both labels show a zero time.
            if (wpWavPlayer != null)
            {
                strDuration = GeneralFunctions.SecondsToTimeString(wpWavPlayer.Duration, true);
                strPosition = GeneralFunctions.SecondsToTimeString(wpWavPlayer.Position, true);
            }
            else
            {
                strDuration = GeneralFunctions.SecondsToTimeString(0.0, true);
                strPosition = GeneralFunctions.SecondsToTimeString(0.0, true);
            }

            PositionText.Text = strPosition;
            // The "/ " prefix makes the two labels read as position / duration.
            DurationText.Text = "/ "+strDuration;
            SetStatusText();
        }

        /// <summary>
        /// Enabled by Play and disabled by StopPlay. Each tick maps the position onto the 0–100
        /// trackbar scale that PositionTrackBar_MouseUp reads back. For example, 45 s of a 180 s
        /// file gives 25.
        /// </summary>
        private void TrackPositionTimer_Tick(object sender, EventArgs e)
        {
            if (wpWavPlayer == null) return;

            // bMovingTrackBar is set while the user holds the trackbar, so the tick doesn't pull
            // the thumb away during a drag.
            if (!bMovingTrackBar)
            {
                // A zero duration would make the division NaN, and Convert.ToInt32 throws on NaN.
                // That case shows 0 instead.
                if (wpWavPlayer.Duration > 0)
                {
                    PositionTrackBar.Value = Convert.ToInt32(Math.Round((wpWavPlayer.Position / wpWavPlayer.Duration) * 100));
                }
                else
                {
                    PositionTrackBar.Value = 0;
                }
            }
            UpdatePositionText();
            // Reaching the end stops playback, which resets the timer, trackbar and texts, and
            // puts the play buttons back on top.
            if (wpWavPlayer.Position >= wpWavPlayer.Duration)
            {
                StopPlay();
                PlayBtn.BringToFront();
                SmallPlayBtn.BringToFront();
            }

            // Update button state based on "playing" variable
            UpdateButtonsState();
        }

        /// <summary>
        /// The sound card path is taken when the file is not u-Law or when neither the phone nor
        /// the headset checkbox is on. Otherwise the USB device plays it. Returns early while
        /// RecordSimulation runs or when no file is loaded.
        /// </summary>
        private void Play()
        {
            //If we are currently recording, then we should NOT play at this time.
            if (RecordSimulation.Enabled) return;

            if (wpWavPlayer == null) return;

            // Pause buttons go on top before any branch. The declined headset question below puts
            // the play buttons back before it returns.
            PauseBtn.BringToFront();
            SmallPauseBtn.BringToFront();

            //Protection to prevent playing beyond the end of a wav file.
            if (wpWavPlayer.Position >= wpWavPlayer.Duration) StopPlay();

            //Play the file through SoundPlayer, i.e. the computer's play port
            if (m_sFormat != "CCITT u-Law" || (!PlayPhoneCheckbox.Checked && !PlayHeadsetCheckbox.Checked))
            {
                // Reaching here with the headset checked means the file is not u-Law, because a
                // u-Law file with the headset on takes the device branch. The user is asked, and
                // playback goes to the sound card only on Yes.
                if (PlayHeadsetCheckbox.Checked)
                {
                    if (MessageBox.Show(IniFile.GetString(AppVars.STRINGS_FILE, "General", "CannotPlayGSMThroughHeadset"), this.Text, MessageBoxButtons.YesNo)!=DialogResult.Yes)
                    {
                        this.PlayBtn.BringToFront();
                        this.SmallPlayBtn.BringToFront();
                        return;
                    }
                }
                wpWavPlayer.Play();
            }

            //Play the USB's headset speaker OR the phone's speaker
            else
            {
                // A paused device resumes where it stopped. Otherwise the device starts from
                // wpWavPlayer's position, on the phone unless the headset checkbox is on.
                if (!urUSBRecorder.PlaybackPaused)
                {
                    // Copying the position makes the device start where the trackbar or the
                    // buttons placed it, not from zero.
                    urUSBRecorder.PlaybackPosition = wpWavPlayer.Position;
                    if (!PlayHeadsetCheckbox.Checked)
                        urUSBRecorder.PlayPhone(wpWavPlayer.FileName);
                    else
                        urUSBRecorder.PlayHeadset(wpWavPlayer.FileName);
                }
                else
                    urUSBRecorder.ResumePlayback();
            }

            // m_bPaused only chooses the log text and report action; the real resume path depends
            // on the device paused state above. A declined headset question returns before it.
            if (m_bPaused)
            {
                // BeginInvoke queues the log line onto LogTextBox's UI thread and does not wait
                // for it to be written.
                LogTextBox.BeginInvoke(new UpdateLog(AddToLog), new object[] {"Playback resumed"});
                EnterpriseReport(RecorderStatus.PLAYING, RecorderAction.PLAY_RESUME);
            }
            else
            {
                LogTextBox.BeginInvoke(new UpdateLog(AddToLog), new object[] {"Playback started"});
                EnterpriseReport(RecorderStatus.PLAYING, RecorderAction.PLAY_START);
            }

            // Starting the timer here makes the ticks track the position and call StopPlay at the
            // end.
            TrackPositionTimer.Enabled = true;
            UpdateInterfaceFile(ApplicationState.Playing);
            urUSBRecorder.SetLED(USBRecorder.USBRecorder.LEDs.PlayStop, USBRecorder.USBRecorder.LEDStatus.On);
            TrayIcon.Icon = GeneralFunctions.GetIcon(AppVars.DESIGN_FILE, this.Name, "TrayIconPlaying");
        }

        /// <summary>
        /// A disabled button returns at once, and with no file the user is told and nothing plays.
        /// </summary>
        private void PlayBtn_Click(object sender, EventArgs e)
        {
            if (PlayBtn.Enabled == false) return;
            
            else if (wpWavPlayer == null)
            {
                MessageBox.Show(IniFile.GetString(AppVars.STRINGS_FILE, "Errors", "NoAudioFile"), this.Text);
                return;
            }
            Play();
        }

        /// <summary>
        /// Shows an error and returns when no file is loaded. The log line, interface state and
        /// PLAY_END report happen only when the position is past 0, so a stop at the very start
        /// reports nothing.
        /// </summary>
        private void StopPlay()
        {
            if (wpWavPlayer == null)
            {
                MessageBox.Show(IniFile.GetString(AppVars.STRINGS_FILE, "Errors", "NoAudioFile"), this.Text);
                return;
            }

            urUSBRecorder.SetLED(USBRecorder.USBRecorder.LEDs.PlayStop, USBRecorder.USBRecorder.LEDStatus.Off);
            if (wpWavPlayer.Position > 0)
            {
                LogTextBox.BeginInvoke(new UpdateLog(AddToLog), new object[] {"Playback stopped"});
                UpdateInterfaceFile(ApplicationState.FileLoaded);
                EnterpriseReport(RecorderStatus.IDLE, RecorderAction.PLAY_END);
            }

            // stop playing ; ).
            if (urUSBRecorder.Playing || urUSBRecorder.PlaybackPaused)
            {
                urUSBRecorder.StopPlay();
                wpWavPlayer.Position = 0;
            }
            else
            {
                wpWavPlayer.Stop();
            }

            // On Stop -> bring play button to front
            PlayBtn.BringToFront();
            SmallPlayBtn.BringToFront();

            // With the timer off, no later tick can move the trackbar after it is reset to 0.
            TrackPositionTimer.Enabled = false;
            PositionTrackBar.Value = 0;
            UpdatePositionText();
            UpdateButtonsState();
            // Set after UpdateButtonsState, which enables Stop whenever either position is still
            // nonzero. This line overrides that result.
            StopBtn.Enabled = false;
        }

        /// <summary>
        /// Derives every transport, record and output control from the current state. "Playing"
        /// means either the sound card or the device is playing. Play and Pause share a spot, so
        /// BringToFront shows whichever applies.
        /// </summary>
        private void UpdateButtonsState()
        {
            // Play is off while RecordSimulation runs, the same rule Play checks before it starts.
            PlayBtn.Enabled = wpWavPlayer!=null && !RecordSimulation.Enabled;
            PauseBtn.Enabled = wpWavPlayer!=null && (wpWavPlayer.Playing || urUSBRecorder.Playing);
            if (PauseBtn.Enabled)
            {
                PauseBtn.BringToFront();
                SmallPauseBtn.BringToFront();
            }
            else
            {
                PlayBtn.BringToFront();
                SmallPlayBtn.BringToFront();
            }

            // Stop stays available for a paused file. For example, a sound card paused at 12 s has
            // Playing false but Position 12, which enables Stop.
            StopBtn.Enabled = wpWavPlayer!=null && ((wpWavPlayer.Playing || wpWavPlayer.Position != 0 || urUSBRecorder.Playing) || (urUSBRecorder.PlaybackPosition != 0));
            
            //Prev file, rw, ff, next file buttons
            StartBtn.Enabled = wpWavPlayer!=null && (wpWavPlayer.Playing || urUSBRecorder.Playing);
            RWBtn.Enabled = wpWavPlayer != null && (wpWavPlayer.Playing || urUSBRecorder.Playing);
            FFBtn.Enabled = wpWavPlayer != null && (wpWavPlayer.Playing || urUSBRecorder.Playing);
            EndBtn.Enabled = wpWavPlayer != null && (wpWavPlayer.Playing || urUSBRecorder.Playing);


            // Update button state based on "recording" variable
            RecordBtn.Enabled =  urUSBRecorder.DeviceInitialized;
            RecordRoomBtn.Enabled = urUSBRecorder.DeviceInitialized;
            RecordStopBtn.Enabled = urUSBRecorder.DeviceInitialized;
            RecordPauseBtn.Enabled = urUSBRecorder.DeviceInitialized;
            // The phone and headset checkboxes need an initialized device and a u-Law file,
            // because Play only routes u-Law files to the device.
            PlayPhoneCheckbox.Enabled = urUSBRecorder.DeviceInitialized && m_sFormat == "CCITT u-Law";
            PlayHeadsetCheckbox.Enabled = urUSBRecorder.DeviceInitialized && m_sFormat == "CCITT u-Law";
            PlayPhoneBtn.Enabled = urUSBRecorder.DeviceInitialized;
            SmallPlayPhoneBtn.Enabled = urUSBRecorder.DeviceInitialized;
            PlayHeadsetBtn.Enabled = urUSBRecorder.DeviceInitialized;
            SmallPlayHeadsetBtn.Enabled = urUSBRecorder.DeviceInitialized;

            //Icon must signify if we are playing through the USB headset or normal sound card.
            if (wpWavPlayer != null && (wpWavPlayer.Playing || urUSBRecorder.Playing))
            {
                TrayIcon.Icon = GeneralFunctions.GetIcon(AppVars.DESIGN_FILE, this.Name, "TrayIconPlaying");
            }
            else
            {
                if (RecordSimulation.Enabled)
                    TrayIcon.Icon = GeneralFunctions.GetIcon(AppVars.DESIGN_FILE, this.Name, "TrayIconRecording");
                else
                    TrayIcon.Icon = GeneralFunctions.GetIcon(AppVars.DESIGN_FILE, this.Name, "TrayIconIdle");
            }
        }

        private void StopBtn_Click(object sender, EventArgs e)
        {
            //Protection from pressing a hidden invisible button...
            if (StopBtn.Enabled == false) return;
            
            StopPlay();
        }

        /// <summary>
        /// Scroll the position for clip playback or recording.
        /// WARNING: Only does playback scroll since we do not want to allow the recorded clip to be edited before saving.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PositionTrackBar_MouseUp(object sender, MouseEventArgs e)
        {
            if (wpWavPlayer == null) return;
            
            // Seeks on release: the trackbar percentage times the duration. For example, 40 on a
            // 150 s file gives 60 s. Both engines get the position, so whichever plays next starts
            // there.
            wpWavPlayer.Position = PositionTrackBar.Value / 100.0 * wpWavPlayer.Duration;
            urUSBRecorder.PlaybackPosition = PositionTrackBar.Value / 100.0 * wpWavPlayer.Duration;
            // Clearing the flag lets TrackPositionTimer_Tick move the thumb again.
            bMovingTrackBar = false;
        }

        private void PositionTrackBar_MouseDown(object sender, MouseEventArgs e)
        {
            // Holds off the timer's thumb updates until MouseUp applies the seek.
            bMovingTrackBar = true;
        }

        private void ExitBtn_Click(object sender, EventArgs e)
        {
            // The application exits unless the CloseToTray setting is exactly "True". In that case
            // it is minimized instead.
            if (IniFile.GetString(AppVars.CONFIG_FILE, "General", "CloseToTray")!="True")
            {
                Application.Exit();
            }
            else
            {
               MinimizeApplication();
            }
        }

        private void MinimizeApplication()
        {
            // ShowInTaskbar first: Mono recreates the window for it, and waits forever for a
            // minimized one to be mapped.
            this.ShowInTaskbar = false;
            this.WindowState = FormWindowState.Minimized;
            // The 5-second balloon appears only when a minimized text is configured, and the title
            // comes from the same strings section.
            if (IniFile.GetString(AppVars.STRINGS_FILE, "TrayIcon", "MinimizedText") != "")
            {
                TrayIcon.ShowBalloonTip(5000, IniFile.GetString(AppVars.STRINGS_FILE, "TrayIcon", "MinimizedTitle"), IniFile.GetString(AppVars.STRINGS_FILE, "TrayIcon", "MinimizedText"), ToolTipIcon.Info);
            }
        }

        public void EnableRecDataPage()
        {
            // Enables each direct child of RecDataTabPage. Controls nested in a child container
            // follow that container's Enabled state.
            for (int i = 0; i < RecDataTabPage.Controls.Count; i++)
            {
                RecDataTabPage.Controls[i].Enabled = true;
            }
        }

        public void DisableRecDataPage()
        {
            for (int i = 0; i < RecDataTabPage.Controls.Count; i++)
            {
                RecDataTabPage.Controls[i].Enabled = false;
                // The type name must be exactly "TextBox", so controls of classes derived from it
                // keep their text.
                if (RecDataTabPage.Controls[i].GetType().Name == "TextBox")
                {
                    RecDataTabPage.Controls[i].Text = "";
                }
            }
            OriginalFileNameValue.Text = "";
            // Bookmark rows from the previous file are removed along with its text.
            BookmarksGrid.Rows.Clear();
        }

        /// <summary>
        /// A null or empty name unloads the current file and resets the interface. A path that
        /// exists loads a new player. Any other name changes nothing.
        /// </summary>
        public void LoadFile(String FullName)
        {
            if (FullName == "" || FullName==null)
            {
                //Save metadata if needed
                if (wpWavPlayer != null)
                {
                    // StopBtn_Click does nothing while Stop is disabled, so only playback that is
                    // running or away from the start gets stopped.
                    StopBtn_Click(null,null);
                }

                if (m_sLoadedFile != null && m_sLoadedFile != "")
                {
                    LogTextBox.BeginInvoke(new UpdateLog(AddToLog), new object[] { "File unloaded: " + m_sLoadedFile });
                }

                m_sLoadedFile = null;
                m_grLoadedRow = null;

                if (wpWavPlayer!=null && wpWavPlayer.audMyAudio != null)
                {
                    wpWavPlayer.audMyAudio.Dispose();
                }
                // The other methods treat a null wpWavPlayer as "no file loaded".
                wpWavPlayer = null;

                PositionTrackBar.Value = 0;
                UpdatePositionText();
                UpdateInterfaceFile(ApplicationState.Idle);

                FileNameLabel.Text = IniFile.GetString(AppVars.STRINGS_FILE, this.Name, "NoAudioFile");
                FileNameLabel.Font = new System.Drawing.Font(FileNameLabel.Font, FontStyle.Bold);

                DisableRecDataPage();
                PositionTrackBar.Visible = false;
                UpdateButtonsState();
            }

            // File.Exists returns false for null or empty paths, so the unload branch above never
            // goes on into loading.
            if (File.Exists(FullName))
            {
                    //Save metadata if needed
                    if (wpWavPlayer!=null)
                    {
                        StopBtn_Click(null,null);
                    }

                    try
                    {
                        // The previous audio is released before replacing the player. If
                        // construction fails, the catch drops the player that held it.
                        if (wpWavPlayer != null && wpWavPlayer.audMyAudio != null)
                        {
                            wpWavPlayer.audMyAudio.Dispose();
                        }

                        wpWavPlayer = new WavPlayer(FullName);
                    }
                    catch (Exception)
                    {
                        wpWavPlayer = null;
                        MessageBox.Show(IniFile.GetString(AppVars.STRINGS_FILE, "Errors", "FailedToLoadAudioFile"));
                        return;
                    }

                    // m_sFormat is set only after the player is built, and it decides Play's
                    // routing and which controls are enabled.
                    m_sFormat = WavFunctions.GetAudioFileFormat(FullName);
                    // A file that is not u-Law turns the phone output off when it is checked and
                    // restores the saved sound card volume, 100 by default. A u-Law file with
                    // neither output on keeps the current volume.
                    if (m_sFormat != "CCITT u-Law")
                    {

                        if (PlayPhoneCheckbox.Checked)
                        {
                            PlayPhoneBtn_Click(null, null);
                        }
                        VolumeTrackBar.Value = Convert.ToInt32(IniFile.GetString(AppVars.VARS_FILE, "General", "Volume","100"));
                    }
                    // A u-Law file with the phone or headset on takes the box's saved volume.
                    else if (PlayPhoneCheckbox.Checked || PlayHeadsetCheckbox.Checked)
                    {
                        VolumeTrackBar.Value = Convert.ToInt32(IniFile.GetString(AppVars.VARS_FILE, "General", "VolumePhone", "10"));
                    }
                    // Same enabling rule as UpdateButtonsState, applied at once for the new
                    // format.
                    PlayPhoneCheckbox.Enabled = urUSBRecorder.DeviceInitialized && m_sFormat=="CCITT u-Law";
                    PlayPhoneBtn.Enabled = urUSBRecorder.DeviceInitialized;
                    SmallPlayPhoneBtn.Enabled = urUSBRecorder.DeviceInitialized;

                    m_sLoadedFile = FullName;

                LogTextBox.BeginInvoke(new UpdateLog(AddToLog), new object[] { "File loaded: " + m_sLoadedFile });

                    UpdateInterfaceFile(ApplicationState.FileLoaded);

                    // Applies the trackbar volume to the new player even when Value was left
                    // unchanged, as it is for a u-Law file with neither output on.
                    VolumeTrackBar_ValueChanged(null, 0);
                    PlayBtn.Enabled = true;
                    BookmarkBtn.Enabled = true;

                    PositionTrackBar.Value = 0;
                    UpdatePositionText();
                    SetStatusText();

                    
                    // Enables the recording data page, the same as EnableRecDataPage.
                    for (int i = 0; i < RecDataTabPage.Controls.Count; i++)
                    {
                        RecDataTabPage.Controls[i].Enabled = true;
                    }

                    // The compressed label shows for files that are not u-Law, and Compress and
                    // Trim are offered only for u-Law files.
                    CompressedLabel.Visible = (m_sFormat != "CCITT u-Law");
                    CompressBtn.Enabled = m_sFormat == "CCITT u-Law";
                    TrimBtn.Enabled = m_sFormat == "CCITT u-Law";

                    PositionTrackBar.Visible = true;
            }
        }

        private void LastBtn_Click(object sender, EventArgs e)
        {
            if (wpWavPlayer == null) return;
            
            // Jumps to 3 s before the end, or to the start of a file shorter than 3 s.
            wpWavPlayer.Position = Math.Max(0, wpWavPlayer.Duration - 3);
            // For example, a 125 s file goes to 122 s, and a 2 s file gives Max(0, -1) = 0.
            urUSBRecorder.PlaybackPosition = Math.Max(0, wpWavPlayer.Duration - 3);
        }

        private void FirstBtn_Click(object sender, EventArgs e)
        {
            if (wpWavPlayer == null) return;
            
            // Both engines go back to the start, so either one resumes from 0.
            wpWavPlayer.Position = 0;
            urUSBRecorder.PlaybackPosition = 0;
        }

        private void Playlist_FileSelected(string FileName)
        {
            // A playlist choice goes through the same load path as the file dialog.
            LoadFile(FileName);
        }

        private void MinimizeBtn_Click(object sender, EventArgs e)
		{
            // If the form is already shorter than the playlist's bottom edge, it is minimized.
            // Otherwise it is cut to Playlist.Top, which hides the list. For example, with the
            // list at 120 and 200 tall, a 320-pixel form shrinks to 120, and the next press
            // minimizes it.
            if (this.Height < Playlist.Top + Playlist.Height)
            {
                MinimizeApplication();
            }
            else
            {
                this.Height = Playlist.Top;
                ShowListBtn.Enabled = true;
            }
		}

        private void VolumeBtn_Click(object sender, EventArgs e)
        {
            // Each click shows or hides the volume slider.
            VolumeTrackBar.Visible = !VolumeTrackBar.Visible;
        }

        private void LoadBtn_Click(object sender, EventArgs e)
        {
            // RestoreDirectory puts the process's current directory back after the dialog closes.
            // A cancelled dialog leaves the current file loaded.
            openFileDialog1.RestoreDirectory = true;
            // A cancelled dialog leaves the current file loaded.
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
                LoadFile(openFileDialog1.FileName);
        }

        private void ApplyUserPrivileges()
        {
            // The admin tab is shown for the "Admin" role or for a role whose AdminMenu is "True".
            // It is added only when no tab with that key is present, so repeated calls don't
            // duplicate it.
            if (AppVars.Role == "Admin" || IniFile.GetString(AppVars.ROLES_FILE, AppVars.Role, "AdminMenu") == "True")
            {
                if (TabControl.TabPages["AdminTabPage"]==null)
                    TabControl.TabPages.Add(AdminTabPage);
            }
            else
                TabControl.TabPages.Remove(AdminTabPage);
            if (IniFile.GetString(AppVars.USERS_FILE, AppVars.User, "HideFiles")=="True")
            {
                 TabControl.TabPages.Remove(ListTabPage);
                TabControl.TabPages.Remove(QueryTabPage);
            }
            else
            {
                // Each page is inserted at index 0. When both are missing, List goes in first and
                // then Query in front of it, so Query ends up first.
                if (!TabControl.TabPages.Contains(ListTabPage))
                    TabControl.TabPages.Insert(0,ListTabPage);
                if (!TabControl.TabPages.Contains(QueryTabPage))
                    TabControl.TabPages.Insert(0,QueryTabPage);
            }
            
            // The maximize button shows for admins, and otherwise only when the role doesn't have
            // HideRecordings set to "True".
            MaximizeBtn.Visible = (AppVars.Role == "Admin" || IniFile.GetString(AppVars.ROLES_FILE, AppVars.Role, "HideRecordings") != "True");

            // PlayHeadsetBtn_Click is called only when the headset checkbox disagrees with the
            // user's HeadsetMode, so a matching state is left alone.
            if (urUSBRecorder != null && ((IniFile.GetString(AppVars.USERS_FILE, AppVars.User, "HeadsetMode") == "On" && !PlayHeadsetCheckbox.Checked) ||
                                          (IniFile.GetString(AppVars.USERS_FILE, AppVars.User, "HeadsetMode") != "On" && PlayHeadsetCheckbox.Checked)))
            {
                PlayHeadsetBtn_Click(null, null);
            }

            // The user's gain defaults to 0 when none is stored.
            SparkyGainTextBox.Value = Convert.ToInt32(IniFile.GetString(AppVars.USERS_FILE, AppVars.User, "SparkyPlusGain", "0"));
        }

        private void LoadAppearance()
        {
            Design.ProcessDesign(this);
            Design.ProcessStrings(this, toolTip1);
            TrayIcon.Icon = GeneralFunctions.GetIcon(AppVars.DESIGN_FILE, this.Name, "TrayIconIdle");
            // Places the playlist just below the background image. MinimizeBtn_Click uses this top
            // as the collapsed form height.
            Playlist.Top = this.BackgroundImage.Height;
            TrayIcon.ContextMenuStrip = TrayIconContextMenu;
            // With OpenToTray set, the window is minimized before the privileges and grids are
            // filled.
            if (IniFile.GetString(AppVars.CONFIG_FILE, "General", "OpenToTray") == "True")
            {
                MinimizeApplication();
            }
            ApplyUserPrivileges();
            FolderLabel.Text = IniFile.GetString(AppVars.STRINGS_FILE, "List", "Folder");
            ChooseBtn.Text = IniFile.GetString(AppVars.STRINGS_FILE, "List", "Choose");

            // Extra names are ignored, and missing names leave headers unchanged. For example,
            // three names for five columns leave columns 3 and 4 as they were.
            string[] sColumns = IniFile.GetString(AppVars.STRINGS_FILE, "List", "GridColumns").Split(new char[]{','});
            for (int i=0; i<PlaylistGrid.Columns.Count; i++)
            {
                if (sColumns.Length>i)
                {
                    PlaylistGrid.Columns[i].HeaderText = sColumns[i];
                }
            }
            CheckForUpdatesEveryXDaysTextbox.Text = IniFile.GetString(AppVars.CONFIG_FILE, "AutoUpdate", "CheckForUpdatesEveryXDays");
            // Auto update counts as on only for the exact value "On", and the interval controls
            // follow it.
            AutoUpdateCheckbox.Checked = (IniFile.GetString(AppVars.CONFIG_FILE, "AutoUpdate", "AutoUpdate")=="On");
            CheckForUpdatesEveryXDaysLabel.Enabled = AutoUpdateCheckbox.Checked;
            CheckForUpdatesEveryXDaysTextbox.Enabled = AutoUpdateCheckbox.Checked;

            for (int i = 0; i < UsersGrid.Columns.Count; i++)
            {
                UsersGrid.Columns[i].HeaderText = IniFile.GetString(AppVars.STRINGS_FILE, "AdminUsers", "GridColumns").Split(new char[] { ',' })[i];
            }
            LoadUsersToGrid();
            RolesGrid.Rows.Clear();
            // One row is added per section of the roles file, and each name cell is made
            // read-only.
            string[] sTempRoles = IniFile.GetAllSections(AppVars.ROLES_FILE);
            for (int i=0; i<sTempRoles.Length; i++)
            {
                RolesGrid.Rows.Add(new string[] {sTempRoles[i]});
                RolesGrid.Rows[i].Cells[0].ReadOnly = true;
            }
            LoadRolesToCombo();
            // The transport and record buttons start disabled. LoadFile and UpdateButtonsState
            // enable them later from the real state.
            StartBtn.Enabled = false;
            RWBtn.Enabled = false;
            FFBtn.Enabled = false;
            EndBtn.Enabled = false;
            StopBtn.Enabled = false;
            PauseBtn.Enabled = false;
            PlayBtn.Enabled = false;
            BookmarkBtn.Enabled = false;
            RecordBtn.Enabled = false;
            RecordRoomBtn.Enabled = false;
            VolumeBtn.Enabled = false;
            LockBtn.Enabled = false;
            OpenFileBtn.Enabled = false;
            ShowListBtn.Enabled = false;
            RecordStopBtn.Enabled = false;
            RecordPauseBtn.Enabled = false;

            LoadAdminGeneralSettings();
            LoadAdminCentralizedProfileSettings();
            LoadAdminInterfacingSettings();

            // The saved position, 100 by default, is clamped into the working area. For example, a
            // stored top of -50 becomes 0, and a stored 2000 with a 1040-pixel area and a
            // 400-pixel form becomes 640.
            this.Top = Math.Min(Math.Max(Convert.ToInt32(IniFile.GetString(AppVars.VARS_FILE, "General", "LastTopPosition", "100")),0), Screen.FromControl(this).WorkingArea.Height-this.Height);
            this.Left = Math.Min(Math.Max(Convert.ToInt32(IniFile.GetString(AppVars.VARS_FILE, "General", "LastLeftPosition", "100")), 0), Screen.FromControl(this).WorkingArea.Width - this.Width);
        }



        /// <summary>
        /// Adds one row per user section with the name, full name, role, recording prefix and last
        /// login, and makes the name cell read-only. It also sets RolesGrid's headers from the
        /// strings file.
        /// </summary>
        private void LoadUsersToGrid()
        {
            UsersGrid.Rows.Clear();
            string[] sTempUsers = IniFile.GetAllSections(AppVars.USERS_FILE);
            for (int i = 0; i < sTempUsers.Length; i++)
            {
                UsersGrid.Rows.Add(new string[] { sTempUsers[i], IniFile.GetString(AppVars.USERS_FILE, sTempUsers[i], "UserFullName"), IniFile.GetString(AppVars.USERS_FILE, sTempUsers[i], "UserRole"), IniFile.GetString(AppVars.USERS_FILE, sTempUsers[i], "UserRecordingPrefix"), IniFile.GetString(AppVars.USERS_FILE, sTempUsers[i], "LastLogin") });
                UsersGrid.Rows[i].Cells[0].ReadOnly = true;
            }
            for (int i = 0; i < RolesGrid.Columns.Count; i++)
            {
                RolesGrid.Columns[i].HeaderText = IniFile.GetString(AppVars.STRINGS_FILE, "AdminRoles", "GridColumns").Split(new char[] { ',' })[i];
            }
        }

        private void LoadAdminGeneralSettings()
        {
            for (int i = 0; i < GeneralTabPage.Controls.Count; i++)
            {
                // Element 3 of the full type name is the class name. For example,
                // "System.Windows.Forms.CheckBox" splits into System, Windows, Forms and CheckBox.
                // Controls of other types are skipped.
                switch (GeneralTabPage.Controls[i].GetType().ToString().Split(new char[] { '.' })[3])
                {
                    case "CheckBox":
                        CheckBox TempCheckbox = (CheckBox)GeneralTabPage.Controls[i];
                        // Each control's Tag holds its key in the "General" section, and only the
                        // exact value "True" checks a box.
                        TempCheckbox.Checked = IniFile.GetString(AppVars.CONFIG_FILE, "General", TempCheckbox.Tag.ToString()) == "True";
                        // The FTP server, path, user name and password fields follow the stored
                        // state of the FTP checkbox when the page loads.
                        if (TempCheckbox.Name == "EnableFTPOperationCheckbox")
                        {
                            this.GlobalFTPPasswordTextBox.Enabled = TempCheckbox.Checked;
                            this.GlobalFTPServerLabel.Enabled = TempCheckbox.Checked;
                            this.GlobalFTPServerTextBox.Enabled = TempCheckbox.Checked;
                            this.GlobalFTPPathTextBox.Enabled = TempCheckbox.Checked;
                            this.GlobalFTPUserNameLabel.Enabled = TempCheckbox.Checked;
                            this.GlobalFTPUserNameTextBox.Enabled = TempCheckbox.Checked;
                        }
                        break;
                    case "RadioButton":
                        RadioButton TempRadio = (RadioButton)GeneralTabPage.Controls[i];
                        TempRadio.Checked = IniFile.GetString(AppVars.CONFIG_FILE, "General", TempRadio.Tag.ToString()) == "True";
                        break;
                    case "TextBox":
                        TextBox TempTextbox = (TextBox)GeneralTabPage.Controls[i];
                        // Any text box whose name contains "Password" gets its stored value
                        // decrypted with the application key. Other text boxes show the stored
                        // text unchanged.
                        if (TempTextbox.Name.IndexOf("Password") >= 0)
                        {
                            TempTextbox.Text = new EncryptDecrypt(AppVars.EncryptionKey).Decrypt(IniFile.GetString(AppVars.CONFIG_FILE, "General", TempTextbox.Tag.ToString()));
                        }
                        else
                        {
                            TempTextbox.Text = IniFile.GetString(AppVars.CONFIG_FILE, "General", TempTextbox.Tag.ToString());
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Applies the same type switch as LoadAdminGeneralSettings to any control collection and
        /// section, with no FTP special case.
        /// </summary>
        private void LoadSettingsOfControlCollection(Control.ControlCollection acControls, string Section)
        {
            for (int i = 0; i < acControls.Count; i++)
            {
                switch (acControls[i].GetType().ToString().Split(new char[] { '.' })[3])
                {
                    case "CheckBox":
                        CheckBox TempCheckbox = (CheckBox)acControls[i];
                        TempCheckbox.Checked = IniFile.GetString(AppVars.CONFIG_FILE, Section, TempCheckbox.Tag.ToString()) == "True";
                        break;
                    case "RadioButton":
                        RadioButton TempRadio = (RadioButton)acControls[i];
                        TempRadio.Checked = IniFile.GetString(AppVars.CONFIG_FILE, Section, TempRadio.Tag.ToString()) == "True";
                        break;
                    case "TextBox":
                        TextBox TempTextbox = (TextBox)acControls[i];
                        if (TempTextbox.Name.IndexOf("Password") >= 0)
                        {
                            TempTextbox.Text = new EncryptDecrypt(AppVars.EncryptionKey).Decrypt(IniFile.GetString(AppVars.CONFIG_FILE, Section, TempTextbox.Tag.ToString()));
                        }
                        else
                        {
                            TempTextbox.Text = IniFile.GetString(AppVars.CONFIG_FILE, Section, TempTextbox.Tag.ToString());
                        }
                        break;
                }
            }
        }
        private void LoadAdminCentralizedProfileSettings()
        {
            // These two checkboxes sit outside the panels, so they are read by their own Tag
            // before the panel contents.
            EnableCentralizedProfileUpdateCheckbox.Checked = IniFile.GetString(AppVars.CONFIG_FILE, "General", EnableCentralizedProfileUpdateCheckbox.Tag.ToString())=="True";
            EnableEnterpriseModeCheckbox.Checked = IniFile.GetString(AppVars.CONFIG_FILE, "General", EnableEnterpriseModeCheckbox.Tag.ToString()) == "True";
            LoadSettingsOfControlCollection(this.CentralizedProfilePanel.Controls, "General");
            LoadSettingsOfControlCollection(this.EnterprisePanel.Controls, "General");
        }

        private void LoadAdminInterfacingSettings()
        {
            // The interfacing checkbox is read first, then every control in its panel from the
            // "General" section.
            EnableInterfacingCheckbox.Checked = IniFile.GetString(AppVars.CONFIG_FILE, "General", EnableInterfacingCheckbox.Tag.ToString()) == "True";
            LoadSettingsOfControlCollection(this.InterfacingPanel.Controls, "General");
        }

        public void CheckForUpdates(bool ForceCheck)
        {
            // Unless forced, returns when AutoUpdate reports that no check is needed.
            if (!ForceCheck && AutoUpdate.IsCheckNeeded() == AutoUpdate.UpdateStatus.NOT_NEEDED) return;

            LogTextBox.BeginInvoke(new UpdateLog(AddToLog), new object[] { "Checking for application update..." });
            // An ERROR status shows a message, writes a log line and returns without opening the
            // wait form.
            if (AutoUpdate.CheckForUpdatesAsync(ForceCheck) == AutoUpdate.UpdateStatus.ERROR)
            {
                MessageBox.Show(IniFile.GetString(AppVars.STRINGS_FILE, "AutoUpdate", "AutoUpdateFailed"), Text);
                LogTextBox.BeginInvoke(new UpdateLog(AddToLog), new object[] { "An error has occured while trying to perform an application update!" });
                return;
            }

            fPleaseWaitForm = new CheckForUpdates();
            // ShowDialog is modal, so this method returns only after the wait form closes.
            fPleaseWaitForm.ShowDialog();
        }
    }
}
