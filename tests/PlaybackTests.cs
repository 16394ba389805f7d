/*
 * Plays generated test recordings through the Player form and checks what its sound-card player
 * and USB recorder report back. StartWithRecordings writes a 16-bit PCM tone and converts it to
 * u-Law, GSM and MP3 copies in the install's Recordings folder before starting a Player. Each test
 * then drives the form's handlers by name and reads its wpWavPlayer and urUSBRecorder fields,
 * finding rows by file name through Row. Every test releases its Player through Close in a finally
 * block. The last test uses WavPlayer and USBRecorder directly, without a form, to check how
 * positions map to seconds.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using WavPlayer;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Playing recordings from the list through the sound card (the DirectX stand-in) and through
    /// the recorder box (the CyUSB stand-in), the volume slider, moving through the list and the
    /// window, on the Player form as the program builds it.
    /// </summary>
    public class PlaybackTests
    {
        /// <summary>
        /// Installs the app with PCM, u-Law (PCM2ULAW), GSM and MP3 recordings of a tone of the
        /// given length in Recordings\ and starts the Player on them.
        /// </summary>
        private static Player StartWithRecordings(int Seconds)
        {
            // TestApp.Install returns the install folder, under which the Player lists the
            // Recordings folder.
            string sDir = Path.Combine(TestApp.Install(), "Recordings");
            Directory.CreateDirectory(sDir);
            string sPcm = Path.Combine(sDir, "a-pcm.wav");
            // There is one 16-bit sample per 1/8000 s, so 3 seconds give 24000 samples. The sine
            // has amplitude 8000 and advances 0.3 radians a sample, about 382 Hz.
            short[] aSamples = Enumerable.Range(0, Seconds * 8000).Select(i => (short)(8000 * Math.Sin(i * 0.3))).ToArray();
            using (BinaryWriter bw = new BinaryWriter(File.Create(sPcm)))
            {
                // This is a 44-byte canonical WAV header. The RIFF size is 36 plus the data bytes,
                // for example 36 + 48000 for 3 seconds.
                bw.Write("RIFF".ToCharArray()); bw.Write(36 + aSamples.Length * 2); bw.Write("WAVEfmt ".ToCharArray());
                // The fmt chunk is 16 bytes: format 1 (PCM), 1 channel, 8000 samples a second,
                // 16000 bytes a second, 2-byte blocks and 16 bits a sample.
                bw.Write(16); bw.Write((short)1); bw.Write((short)1); bw.Write(8000); bw.Write(16000); bw.Write((short)2); bw.Write((short)16);
                bw.Write("data".ToCharArray()); bw.Write(aSamples.Length * 2);
                foreach (short n in aSamples)
                    bw.Write(n);
            }
            // Each conversion must report success, so a failing encoder stops the test here rather
            // than later as a missing row.
            Assert.True(WavFunctions.PCM2ULAW(sPcm, Path.Combine(sDir, "b-ulaw.wav")));
            Assert.True(WavFunctions.PCM2GSM(sPcm, Path.Combine(sDir, "c-gsm.wav")));
            Assert.True(WavFunctions.PCM2MP3(sPcm, Path.Combine(sDir, "d-mp3.mp3")));
            Player p = TestApp.StartPlayer();
            // After earlier tests in this process ended "the program" (Application.Exit) in design
            // mode and the tray, Mono may leave a new Player's first list empty; it is loaded again
            // the way Regenerate does, which the program itself never needs.
            if (!TestApp.Until(() => TestApp.Field<DataGridView>(p, "PlaylistGrid").Rows.Count > 0, 2000))
                TestApp.Call(p, "LoadFiles", true, false);
            return p;
        }

        /// <summary>Disposes the form and stops its recorder polling the box, so no later test loses button words to it.</summary>
        private static void Close(Player p)
        {
            p.Dispose();
            TestApp.StopPolling(p);
        }

        /// <summary>
        /// Returns the grid index of the row showing FileName, waiting up to 3 seconds for it to
        /// appear; if it never appears, First throws.
        /// </summary>
        private static int Row(Player p, string FileName)
        {
            DataGridView dg = TestApp.Field<DataGridView>(p, "PlaylistGrid");
            // Cells with no value yet read as empty during the wait, so the search cannot fail on
            // null.
            TestApp.Until(() => dg.Rows.Cast<DataGridViewRow>().Any(r => (r.Cells["FileName"].Value ?? "").ToString() == FileName), 3000);
            return dg.Rows.Cast<DataGridViewRow>().First(r => r.Cells["FileName"].Value.ToString() == FileName).Index;
        }

        private static void DoubleClickRow(Player p, string FileName)
        {
            // The double-click handler is called directly with the row found by name, and then 300
            // ms are pumped so that playback can start.
            TestApp.Call(p, "PlaylistGrid_CellDoubleClick", null, new DataGridViewCellEventArgs(2, Row(p, FileName)));
            TestApp.Pump(300);
        }

        /// <summary>
        /// global:: is needed because WavPlayer names both the namespace and a class inside it.
        /// </summary>
        private static global::WavPlayer.WavPlayer Audio(Player p)
        {
            return TestApp.Field<global::WavPlayer.WavPlayer>(p, "wpWavPlayer");
        }

        private static string Text(Player p, string Control)
        {
            return TestApp.Field<Control>(p, Control).Text;
        }

        [Fact]
        public void SoundCardPlaysPausesSeeksAndStopsAtTheEnd()
        {
            // 25 seconds leaves room for the 10-second jumps below without reaching the end.
            Player p = StartWithRecordings(25);
            try
            {
                DataGridView dg = TestApp.Field<DataGridView>(p, "PlaylistGrid");
                foreach (string sFile in new[] { "b-ulaw.wav", "a-pcm.wav", "c-gsm.wav", "d-mp3.mp3" })
                {
                    // The MP3 is started with Enter on its selected row instead of a double-click,
                    // which covers the keyboard path.
                    if (sFile == "d-mp3.mp3")
                    {
                        dg.ClearSelection();
                        dg.Rows[Row(p, sFile)].Selected = true;
                        TestApp.Call(p, "PlaylistGrid_KeyDown", dg, new KeyEventArgs(Keys.Return));
                        TestApp.Pump(300);
                    }
                    else
                        DoubleClickRow(p, sFile);
                    // Starting another file replaces the one playing. The file name is the assert
                    // message, so a failure shows which format failed.
                    Assert.True(Audio(p).Playing, sFile);
                    Assert.StartsWith("Playing: " + sFile, Text(p, "FileNameLabel"));
                    // The first 11 characters run from '/ ' through whole seconds to the dot, so
                    // every format must report exactly 25 whole seconds.
                    Assert.Equal("/ 00:00:25.", Text(p, "DurationText").Substring(0, 11));
                }
                TestApp.Click(p, "PauseBtn_Click");
                Assert.True(Audio(p).Paused);
                TestApp.Pump(200);
                // The label's prefix follows the state: 'Playing:', 'Paused:' and, once stopped,
                // 'Loaded:'.
                Assert.StartsWith("Paused: d-mp3.mp3", Text(p, "FileNameLabel"));
                TestApp.Click(p, "PlayBtn_Click");
                Assert.True(Audio(p).Playing);

                // The open file dialog, last used for this file, is cancelled: the file keeps playing.
                OpenFileDialog dlgOpen = TestApp.Field<OpenFileDialog>(p, "openFileDialog1");
                // The dialog starts on the file that is playing.
                dlgOpen.FileName = Audio(p).FileName;
                // The dialog's private cancelButton field is read through reflection, so a timer
                // can press it while the dialog runs modally.
                Button btnCancel = (Button)typeof(FileDialog).GetField("cancelButton", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(dlgOpen);
                // The timer ticks inside the dialog's modal loop and presses Cancel once the
                // button is visible. The using block disposes it after LoadBtn_Click returns.
                using (Timer tCancel = new Timer { Interval = 100 })
                {
                    tCancel.Tick += (s, e) =>
                    {
                        if (btnCancel.Visible)
                            btnCancel.PerformClick();
                    };
                    tCancel.Start();
                    TestApp.Click(p, "LoadBtn_Click");
                }
                Assert.True(Audio(p).Playing);

                // Positions are in seconds, and each jump is measured from dAt.
                double dAt = Audio(p).Position;
                // Fast-forward moves 10 seconds; the range allows for playback running on in the
                // meantime.
                TestApp.Click(p, "FFBtn_Click");
                Assert.InRange(Audio(p).Position - dAt, 9.9, 10.6);
                // Setting RWInterval to 4 before the click makes rewind go back 4 seconds: dAt +
                // 10 − 4 = dAt + 6.
                IniFile.WriteString(AppVars.USERS_FILE, "Admin", "RWInterval", "4");
                TestApp.Click(p, "RWBtn_Click");
                Assert.InRange(Audio(p).Position - dAt, 5.9, 6.8);
                // First jumps back to the start.
                TestApp.Click(p, "FirstBtn_Click");
                Assert.InRange(Audio(p).Position, 0, 0.5);

                var tb = TestApp.Field<EConTech.Windows.MACUI.MACTrackBar>(p, "PositionTrackBar");
                // MouseDown and MouseUp bracket the slider change, as a drag would, so the change
                // is taken as the user's seek.
                TestApp.Call(p, "PositionTrackBar_MouseDown", tb, null);
                // The asserts treat the value as a percentage: 40 of a 25-second file is 10
                // seconds.
                tb.Value = 40;
                TestApp.Call(p, "PositionTrackBar_MouseUp", tb, null);
                Assert.InRange(Audio(p).Position, 9.9, 10.6);
                TestApp.Pump(300);
                Assert.StartsWith("00:00:10", Text(p, "PositionText"));

                // Last jumps to the end, so playback stops within 5 seconds and the position
                // resets to zero.
                TestApp.Click(p, "LastBtn_Click");
                Assert.True(TestApp.Until(() => !Audio(p).Playing, 5000));
                TestApp.Pump(300);
                Assert.Equal("00:00:00.00", Text(p, "PositionText"));
                Assert.StartsWith("Loaded: d-mp3.mp3", Text(p, "FileNameLabel"));
                // The tray icon has an image, and no message box was shown during the whole run.
                Assert.NotNull(TestApp.Field<NotifyIcon>(p, "TrayIcon").Icon);
                Assert.Empty(TestApp.MessageBoxes);
            }
            finally
            {
                Close(p);
            }
        }
            /// <summary>
            /// Returns the form's USB recorder, through which phone and headset playback go.
            /// </summary>
            private static USBRecorder.USBRecorder Box(Player p)
        {
            return TestApp.Field<USBRecorder.USBRecorder>(p, "urUSBRecorder");
        }

        /// <summary>
        /// Calling a handler by name runs it even for a disabled control. The control is therefore
        /// asserted enabled first, since only then could a user click it.
        /// </summary>
        private static void ClickEnabled(Player p, string Control, string Handler)
        {
            Assert.True(TestApp.Field<Control>(p, Control).Enabled, Control);
            TestApp.Click(p, Handler);
        }

        /// <summary>
        /// Selects only the named row and loads it through the list's context menu.
        /// </summary>
        private static void LoadFromMenu(Player p, string FileName)
        {
            DataGridView dg = TestApp.Field<DataGridView>(p, "PlaylistGrid");
            dg.ClearSelection();
            dg.Rows[Row(p, FileName)].Selected = true;
            TestApp.Click(p, "loadToolStripMenuItem_Click");
        }

        [Fact]
        public void PhoneAndHeadsetPlayTheRecordingThroughTheBox()
        {
            // The test reads the bytes the box plays back from the file that CYUSB_OUTPUT names.
            // The variable is cleared in finally so later tests do not write that file.
            string sOut = Path.Combine(TestFolders.NewScratch(), "out.ul");
            Environment.SetEnvironmentVariable("CYUSB_OUTPUT", sOut);
            Player p = StartWithRecordings(3);
            try
            {
                string sFile = Path.Combine(AppVars.STARTUP_PATH, "Recordings", "b-ulaw.wav");
                LoadFromMenu(p, "b-ulaw.wav");
                // Phone mode is switched on and its checkbox follows, so Play then goes to the box
                // instead of the sound card.
                ClickEnabled(p, "PlayPhoneBtn", "PlayPhoneBtn_Click");
                Assert.True(TestApp.Field<CheckBox>(p, "PlayPhoneCheckbox").Checked);
                ClickEnabled(p, "PlayBtn", "PlayBtn_Click");
                Assert.True(Box(p).Playing);
                Assert.False(Audio(p).Playing);
                TestApp.Click(p, "PauseBtn_Click");
                Assert.True(Box(p).PlaybackPaused);
                // While playback is paused, the output file must not grow over 300 ms.
                long lPaused = new FileInfo(sOut).Length;
                TestApp.Pump(300);
                Assert.Equal(lPaused, new FileInfo(sOut).Length);
                TestApp.Click(p, "PlayBtn_Click");
                // Resuming plays to the end, allowing up to 6 seconds for a 3-second file.
                Assert.True(TestApp.Until(() => !Box(p).Playing && !Box(p).PlaybackPaused, 6000));
                TestApp.Pump(300);
                byte[] aOut = File.ReadAllBytes(sOut);
                // 3 seconds at 8000 bytes a second is 24000 bytes, and the range allows a small
                // shortfall at the end.
                Assert.InRange(aOut.Length, 23900, 24002);
                // The played bytes must equal the file's bytes after its first 58, in order, for
                // as many bytes as were played.
                Assert.Equal(File.ReadAllBytes(sFile).Skip(58).Take(aOut.Length), aOut);
                Assert.StartsWith("Loaded: b-ulaw.wav", Text(p, "FileNameLabel"));

                // The headset, at half the volume, from the middle of the file.
                ClickEnabled(p, "PlayHeadsetBtn", "PlayHeadsetBtn_Click");
                // Switching the headset on clears the phone checkbox and stores HeadsetMode On for
                // the Admin user.
                Assert.False(TestApp.Field<CheckBox>(p, "PlayPhoneCheckbox").Checked);
                Assert.Equal("On", IniFile.GetString(AppVars.USERS_FILE, "Admin", "HeadsetMode"));
                TestApp.Click(p, "VolumeBtn_Click");
                // With the headset on, the slider sets the box's volume and is kept as
                // VolumePhone; 5 is half of the default 10.
                TestApp.Field<EConTech.Windows.MACUI.MACTrackBar>(p, "VolumeTrackBar").Value = 5;
                Assert.Equal("5", IniFile.GetString(AppVars.VARS_FILE, "General", "VolumePhone"));
                TestApp.Click(p, "PlayBtn_Click");
                // Playback is stopped at once so that the position can be moved. This brief run's
                // output is deleted below, so only the next run is measured.
                TestApp.Click(p, "StopBtn_Click");
                Assert.True(TestApp.Until(() => !Box(p).Playing, 2000));
                TestApp.Pump(100);
                File.Delete(sOut);
                var tb = TestApp.Field<EConTech.Windows.MACUI.MACTrackBar>(p, "PositionTrackBar");
                TestApp.Call(p, "PositionTrackBar_MouseDown", tb, null);
                // 50 of a 3-second file is 1.5 seconds, which is 12000 bytes into the data.
                tb.Value = 50;
                TestApp.Call(p, "PositionTrackBar_MouseUp", tb, null);
                TestApp.Click(p, "PlayBtn_Click");
                Assert.True(TestApp.Until(() => !Box(p).Playing, 4000));
                TestApp.Pump(300);
                aOut = File.ReadAllBytes(sOut);
                // Half the file remains, about 12000 bytes.
                Assert.InRange(aOut.Length, 11900, 12100);
                // The mean loudness of the played half must be about half that of the file from
                // byte 12058 (58 + 12000), matching volume 5 of 10.
                Assert.InRange(Level(aOut) / Level(File.ReadAllBytes(sFile).Skip(12058).ToArray()), 0.45, 0.55);

                // Compressed files are refused with their messages.
                LoadFromMenu(p, "c-gsm.wav");
                // With the headset still on, the GSM file is refused with a message and nothing
                // plays.
                TestApp.Click(p, "PlayBtn_Click");
                Assert.Contains(TestApp.MessageBoxes, m => m.Contains("cannot be played through the headset"));
                Assert.False(Audio(p).Playing);
                // The headset button is clicked again before the phone is tried. The phone also
                // refuses the GSM file and leaves its checkbox cleared.
                TestApp.Click(p, "PlayHeadsetBtn_Click");
                ClickEnabled(p, "PlayPhoneBtn", "PlayPhoneBtn_Click");
                Assert.Contains(TestApp.MessageBoxes, m => m.Contains("cannot be played through the phone"));
                Assert.False(TestApp.Field<CheckBox>(p, "PlayPhoneCheckbox").Checked);
            }
            finally
            {
                Environment.SetEnvironmentVariable("CYUSB_OUTPUT", null);
                Close(p);
            }
        }

        [Fact]
        public void PreviousNextAndTheBoxKeysLoadTheNeighbouringRecording()
        {
            Player p = StartWithRecordings(3);
            try
            {
                DataGridView dg = TestApp.Field<DataGridView>(p, "PlaylistGrid");
                // The first three rows are used by index, so sThis has a neighbour on each side
                // whatever order the grid shows the files in.
                string sPrev = dg.Rows[0].Cells["FileName"].Value.ToString();
                string sThis = dg.Rows[1].Cells["FileName"].Value.ToString();
                string sNext = dg.Rows[2].Cells["FileName"].Value.ToString();
                LoadFromMenu(p, sThis);

                // Next loads the following row and selects it, but does not start playing.
                TestApp.Click(p, "ListNextBtn_Click");
                Assert.Equal(sNext, Path.GetFileName(Audio(p).FileName));
                Assert.True(dg.Rows[2].Selected);
                Assert.False(Audio(p).Playing);

                // The box's keys, as the recorder reports them (and the Device Control tab sends them).
                TestApp.Click(p, "NavLeftDeviceBtn_Click");
                // From row 2, two left presses reach row 0, and one right press returns to row 1.
                TestApp.Click(p, "NavLeftDeviceBtn_Click");
                Assert.Equal(sPrev, Path.GetFileName(Audio(p).FileName));
                TestApp.Click(p, "NavRightDeviceBtn_Click");
                Assert.Equal(sThis, Path.GetFileName(Audio(p).FileName));

                // AutoPlay is switched on, so the next neighbour that is loaded also starts
                // playing.
                TestApp.Call(p, "AutoPlayBtn_Click", TestApp.Field<Control>(p, "AutoPlayBtn"), EventArgs.Empty);
                TestApp.Click(p, "ListPrevBtn_Click");
                Assert.Equal(sPrev, Path.GetFileName(Audio(p).FileName));
                Assert.True(Audio(p).Playing);

                // While a file plays, the box's right key fast-forwards instead.
                TestApp.Click(p, "NavRightDeviceBtn_Click");
                // Fast-forward jumps 10 seconds, past the end of this 3-second file, so playback
                // ends while the same file stays loaded.
                Assert.True(TestApp.Until(() => !Audio(p).Playing, 3000));
                Assert.Equal(sPrev, Path.GetFileName(Audio(p).FileName));
            }
            finally
            {
                Close(p);
            }
        }

        [Fact]
        public void SmallPlayerTrayDragAndExit()
        {
            Player p = StartWithRecordings(3);
            try
            {
                // The full size is kept to check the bookmark step below.
                Size szFull = p.Size;
                Control cPanel = TestApp.Field<Control>(p, "SmallPlayerPanel");
                // Zoom shrinks the form to the small player panel and hides the full controls;
                // SmallZoom restores the size of the background image.
                TestApp.Click(p, "ZoomBtn_Click");
                Assert.Equal(cPanel.Size, p.Size);
                Assert.True(cPanel.Visible);
                Assert.False(TestApp.Field<Control>(p, "PlayBtn").Visible);
                TestApp.Click(p, "SmallZoomBtn_Click");
                Assert.Equal(p.BackgroundImage.Size, p.Size);
                Assert.True(TestApp.Field<Control>(p, "PlayBtn").Visible);

                // Back in the full player, a bookmark opens the list again.
                LoadFromMenu(p, "b-ulaw.wav");
                TestApp.Click(p, "BookmarkBtn_Click");
                Assert.Equal(szFull.Height, p.Height);

                // Minimize is clicked twice, and only the final state is checked.
                TestApp.Click(p, "MinimizeBtn_Click");
                TestApp.Click(p, "MinimizeBtn_Click");
                // Without a window manager under Xvfb the window stays drawn; the taskbar entry goes.
                Assert.False(p.ShowInTaskbar);
                // Double-clicking the tray icon restores the normal window and its taskbar entry.
                TestApp.Call(p, "TrayIcon_MouseDoubleClick", null, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
                TestApp.Pump(200);
                Assert.Equal(FormWindowState.Normal, p.WindowState);
                Assert.True(p.ShowInTaskbar);

                // Dragged by the title: the grabbed point stays under the cursor.
                Control cTitle = TestApp.Field<Control>(p, "PlayerTitle");
                // The grab point is (40, 10) inside the title, which sits at (Left, Top) in the
                // form.
                TestApp.Call(p, "Background_MouseDown", cTitle, new MouseEventArgs(MouseButtons.Left, 1, 40, 10, 0));
                // The expected location uses Cursor.Position as read back. With the cursor at
                // (500, 300), the form goes to (460 − Left, 290 − Top).
                Cursor.Position = new Point(500, 300);
                TestApp.Call(p, "Background_MouseMove", cTitle, new MouseEventArgs(MouseButtons.None, 0, 0, 0, 0));
                TestApp.Call(p, "Background_MouseUp", cTitle, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                Assert.Equal(new Point(Cursor.Position.X - 40 - cTitle.Left, Cursor.Position.Y - 10 - cTitle.Top), p.Location);

                // With CloseToTray set, Exit removes the taskbar entry but keeps the window and
                // the program.
                IniFile.WriteString(AppVars.CONFIG_FILE, "General", "CloseToTray", "True");
                TestApp.Click(p, "ExitBtn_Click");
                Assert.False(p.ShowInTaskbar);
                Assert.True(p.Visible);
            }
            finally
            {
                Close(p);
            }
        }

        [Fact]
        public void VolumeSliderSetsTheSoundCardVolumeAndIsKept()
        {
            Player p = StartWithRecordings(3);
            try
            {
                var tbVolume = TestApp.Field<EConTech.Windows.MACUI.MACTrackBar>(p, "VolumeTrackBar");
                LoadFromMenu(p, "a-pcm.wav");
                ClickEnabled(p, "VolumeBtn", "VolumeBtn_Click");
                Assert.True(tbVolume.Visible);
                // The slider maps 0, 50 and 100 to -10000, -1225 and 0, which is not linear: a
                // straight line would give -5000 at 50. The value is also kept as Volume.
                tbVolume.Value = 50;
                Assert.Equal(-1225, Audio(p).Volume);
                Assert.Equal("50", IniFile.GetString(AppVars.VARS_FILE, "General", "Volume"));
                tbVolume.Value = 100;
                Assert.Equal(0, Audio(p).Volume);
                tbVolume.Value = 0;
                Assert.Equal(-10000, Audio(p).Volume);
                // Loading another file keeps the current volume.
                LoadFromMenu(p, "d-mp3.mp3");
                Assert.Equal(-10000, Audio(p).Volume);
                // The volume button toggles the slider's visibility.
                TestApp.Click(p, "VolumeBtn_Click");
                Assert.False(tbVolume.Visible);

                // With the headset on, a u-Law file plays at the box's own kept volume (VolumePhone, default 10).
                TestApp.Click(p, "PlayHeadsetBtn_Click");
                LoadFromMenu(p, "b-ulaw.wav");
                Assert.Equal(10, tbVolume.Value);
                Assert.Equal(100, Box(p).Volume);
                Assert.Equal("0", IniFile.GetString(AppVars.VARS_FILE, "General", "Volume"));
            }
            finally
            {
                Close(p);
            }
        }

        [Fact]
        public void WithoutABoxThePhoneAndHeadsetButtonsStayOff()
        {
            Player p = StartWithRecordings(3);
            try
            {
                // The u-Law file starts on the sound card before the box is unplugged.
                DoubleClickRow(p, "b-ulaw.wav");
                // The box is unplugged: the stand-in's plug-and-play callback for this recorder.
                TestApp.Call(Box(p), "PnP_Event_Handler", CyUSB.CyConst.DBT_DEVICEREMOVECOMPLETE, new IntPtr(1));
                TestApp.Pump(300);
                Assert.False(Box(p).DeviceInitialized);
                // Unplugging the box leaves sound-card playback running.
                Assert.True(Audio(p).Playing);
                TestApp.Click(p, "StopBtn_Click");
                // After playback stops, the buttons that need the box are disabled.
                Assert.False(TestApp.Field<Control>(p, "PlayPhoneBtn").Enabled);
                Assert.False(TestApp.Field<Control>(p, "PlayHeadsetBtn").Enabled);
            }
            finally
            {
                Close(p);
            }
        }

        [Fact]
        public void PositionsAreSecondsOfTheFile()
        {
            string sDir = TestFolders.NewScratch();
            string sFile = Path.Combine(sDir, "u.wav");
            // 24000 data bytes after the recorder's u-Law header are 3 seconds at 8000 bytes a
            // second.
            File.WriteAllBytes(sFile, USBRecorder.USBRecorder.WavULawHeader.Concat(new byte[24000]).ToArray());
            global::WavPlayer.WavPlayer wp = new global::WavPlayer.WavPlayer(sFile);
            Assert.Equal(3.0, wp.Duration, 3);
            wp.Position = 1.5;
            Assert.Equal(1.5, wp.Position, 2);
            // A position past the 3-second end is ignored, and the previous 1.5 is kept.
            wp.Position = 5;
            Assert.Equal(1.5, wp.Position, 2);

            // A file the player cannot open is estimated at 8000 bytes a second.
            File.WriteAllText(Path.Combine(sDir, "x.wav"), new string('x', 80000));
            // 80000 bytes of text divided by 8000 gives the 10-second estimate; the player neither
            // plays the file nor reports a volume.
            global::WavPlayer.WavPlayer wpBad = new global::WavPlayer.WavPlayer(Path.Combine(sDir, "x.wav"));
            Assert.Equal(10, wpBad.Duration);
            Assert.False(wpBad.Playing);
            Assert.Equal(0, wpBad.Volume);

            // The box counts 8000 bytes a second from byte 58, never before it.
            USBRecorder.USBRecorder ur = new USBRecorder.USBRecorder();
            // A position of 2.5 seconds is taken as set, and a negative position is clamped to 0.
            ur.PlaybackPosition = 2.5;
            Assert.Equal(2.5, ur.PlaybackPosition);
            ur.PlaybackPosition = -1;
            Assert.Equal(0, ur.PlaybackPosition);
        }

        /// <summary>The mean loudness of mu-law bytes.</summary>
        private static double Level(byte[] MuLaw)
        {
            // Each byte is decoded as a G.711 mu-law magnitude: the bits are inverted, the low
            // four give the mantissa and bits 4 to 6 the exponent. The sign bit is ignored, so
            // both halves of the wave add to the loudness.
            return MuLaw.Average(b =>
            {
                int u = ~b & 0xFF;
                // For 0xFF, u is 0 and the result is 132 − 132 = 0, which is silence. For 0x80, u
                // is 0x7F, the mantissa 15 and the exponent 7, giving (120 + 132) × 128 − 132 =
                // 32124.
                return (double)((((u & 0x0F) << 3) + 0x84) << ((u & 0x70) >> 4)) - 0x84;
            });
        }
    }
}
