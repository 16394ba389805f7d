/*
 * Drives USBRecorder against the box seen through the CyUSB classes, steered by environment
 * variables that name files for input audio, output audio, control lines and button words. Each
 * test makes a new recorder with NewRecorder, sets the variables its step needs and clears them
 * afterwards, and waits on files or events with WaitUntil, which pumps messages while it waits.
 * Dispose stops the recorder's button polling, so later tests do not lose button words to an
 * earlier recorder. The WAV checks read chunk sizes at fixed offsets of the 58-byte header.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    /// <summary>USBRecorder driving the recorder box through the CyUSB stand-in.</summary>
    public class USBRecorderTests : IDisposable
    {
        /// <summary>
        /// The last recorder made, kept so that Dispose can stop its polling.
        /// </summary>
        private USBRecorder.USBRecorder m_urRecorder;

        private USBRecorder.USBRecorder NewRecorder()
        {
            // Stops recorders left running by earlier tests before a new one takes the box.
            TestApp.StopStrays();
            m_urRecorder = new USBRecorder.USBRecorder();
            // Uses the first device that GetDevices reports, and the next line checks that setup
            // succeeded.
            m_urRecorder.InitDevice(m_urRecorder.GetDevices()[0].USBAddress);
            Assert.True(m_urRecorder.DeviceInitialized);
            return m_urRecorder;
        }

        /// <summary>
        /// Stops the recorder's button polling, which outlives the test and would take the button
        /// words of later tests from the box they share.
        /// </summary>
        public void Dispose()
        {
            // Stops the recorder made by this test's NewRecorder.
            TestApp.StopPolling(m_urRecorder);
        }

        /// <summary>
        /// Waits until the condition holds or the time runs out, pumping messages every 5 ms so
        /// events raised through the form loop arrive; it gives no sign of a timeout, so callers
        /// check the condition again themselves.
        /// </summary>
        private static void WaitUntil(Func<bool> Condition, int Milliseconds)
        {
            DateTime dtEnd = DateTime.Now.AddMilliseconds(Milliseconds);
            while (!Condition() && DateTime.Now < dtEnd)
            {
                Application.DoEvents();
                Thread.Sleep(5);
            }
        }

        private static bool IsClosed(string FileName)
        {
            try
            {
                // Opening with FileShare.None succeeds only when no other handle is open, so true
                // means the recorder has finished with the file.
                using (new FileStream(FileName, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                    return true;
            }
            catch (IOException)
            {
                return false;
            }
        }

        [Fact]
        public void PhoneRecordingGivesTheInputAsMuLawWavWithPatchedSizesWhileItsLengthIsRead()
        {
            string sDir = TestFolders.NewScratch();
            // 40000 bytes whose values differ from a plain repeating ramp, so a shifted or
            // repeated block would not compare equal.
            byte[] aInput = Enumerable.Range(0, 40000).Select(i => (byte)(i * 7 + i / 251)).ToArray();
            File.WriteAllBytes(Path.Combine(sDir, "input.ul"), aInput);
            // The box's input audio is read from this file while it is named here.
            Environment.SetEnvironmentVariable("CYUSB_INPUT", Path.Combine(sDir, "input.ul"));
            string sFile = Path.Combine(sDir, "rec.wav");
            USBRecorder.USBRecorder ur = NewRecorder();

            // Records to sFile, with false as the second argument.
            ur.RecordFromPhone(sFile, false);
            // The Player's timer reads the length all through a recording, from another thread.
            DateTime dtEnd = DateTime.Now.AddMilliseconds(2000);
            // Reads RecordingLength in a tight loop for two seconds while recording goes on, as
            // the Player's timer does from another thread; it must never read below 58.
            while (DateTime.Now < dtEnd)
                Assert.True(ur.RecordingLength >= 58);
            ur.StopRecord();
            // Waits until the file exists and nothing still holds it open, so the patched sizes
            // have been written.
            WaitUntil(() => File.Exists(sFile) && IsClosed(sFile), 5000);
            Environment.SetEnvironmentVariable("CYUSB_INPUT", null);

            byte[] aWav = File.ReadAllBytes(sFile);
            // More than the 58-byte header plus ten 64-byte blocks.
            Assert.True(aWav.Length > 58 + 64 * 10);
            // The audio is written in whole 64-byte blocks.
            Assert.Equal(0, (aWav.Length - 58) % 64);
            // Offset 20 is the format tag, 7, the same μ-law tag the Wav helper in the list tests
            // writes.
            Assert.Equal(7, BitConverter.ToInt16(aWav, 20));
            // Offset 4 is the RIFF size, the file length minus 8.
            Assert.Equal(aWav.Length - 8, BitConverter.ToInt32(aWav, 4));
            // Offset 46 is the fact chunk's sample count, equal to the data bytes at one byte per
            // sample.
            Assert.Equal(aWav.Length - 58, BitConverter.ToInt32(aWav, 46));
            // Offset 54 is the data chunk size; the audio starts at 58.
            Assert.Equal(aWav.Length - 58, BitConverter.ToInt32(aWav, 54));
            int nData = Math.Min(aWav.Length - 58, aInput.Length);
            // The data is the input from its first byte onwards, up to whichever of the two is
            // shorter.
            Assert.Equal(aInput.Take(nData), aWav.Skip(58).Take(nData));
        }

        [Fact]
        public void PhonePlaybackSendsTheFileAudioToTheBox()
        {
            string sDir = TestFolders.NewScratch();
            string sFile = Path.Combine(sDir, "play.wav");
            byte[] aAudio = Enumerable.Range(0, 1000).Select(i => (byte)(i * 3)).ToArray();
            // A file built from the recorder's own μ-law header followed by 1000 bytes of audio.
            File.WriteAllBytes(sFile, USBRecorder.USBRecorder.WavULawHeader.Concat(aAudio).ToArray());
            string sOut = Path.Combine(sDir, "out.ul");
            // Bytes sent to the box are written to this file while it is named here.
            Environment.SetEnvironmentVariable("CYUSB_OUTPUT", sOut);
            USBRecorder.USBRecorder ur = NewRecorder();
            bool bStopped = false;
            // Playback ends by raising OnPlaybackStop, which the waits below poll for.
            ur.OnPlaybackStop += () => bStopped = true;

            ur.PlayPhone(sFile);
            WaitUntil(() => bStopped, 5000);
            Environment.SetEnvironmentVariable("CYUSB_OUTPUT", null);

            Assert.True(bStopped);
            // The box receives exactly the file's bytes after the 58-byte header.
            Assert.Equal(File.ReadAllBytes(sFile).Skip(58), File.ReadAllBytes(sOut));

            // A file that is not there ends its playback at once.
            bStopped = false;
            // The flag was reset just above, so only this call can set it again.
            ur.PlayPhone(Path.Combine(sDir, "missing.wav"));
            WaitUntil(() => bStopped, 3000);
            Assert.True(bStopped);
            Assert.False(ur.Playing);
        }

        [Fact]
        public void SetStateSendsOnlyTheSwitchBytesThatChangedSinceTheBoxWasInitialised()
        {
            string sLog = Path.Combine(TestFolders.NewScratch(), "control.txt");
            USBRecorder.USBRecorder ur = NewRecorder();
            // Sets a state before logging begins, so the log shows only the bytes that change from
            // state 2 to state 8.
            ur.SetState(2);
            Environment.SetEnvironmentVariable("CYUSB_CONTROL", sLog);

            ur.SetState(8);
            // Keeps the text after the first space of each logged line.
            string[] aSent = File.ReadAllLines(sLog).Select(l => l.Substring(l.IndexOf(' ') + 1)).ToArray();
            // Two of the four switch bytes differ between these two states, and only those two are
            // sent.
            Assert.Equal(new[] { "179 3", "180 0" }, aSent);

            // A box plugged in again and initialised gets all its switch bytes.
            bool bConnected = false;
            ur.OnDeviceConnected += () => bConnected = true;
            // Unplugging the box makes the recorder drop its initialised state, which the wait
            // below checks.
            CyUSB.USBDeviceList.Unplug(ur.USBAddress);
            WaitUntil(() => !ur.DeviceInitialized, 3000);
            CyUSB.USBDeviceList.PlugIn();
            // Plugging in raises OnDeviceConnected, and the device is initialised again only after
            // that.
            WaitUntil(() => bConnected, 3000);
            Assert.True(bConnected);
            ur.InitDevice(ur.GetDevices()[0].USBAddress);
            // Deletes the earlier log so that only what follows the re-initialisation is read.
            File.Delete(sLog);
            ur.SetState(8);
            Environment.SetEnvironmentVariable("CYUSB_CONTROL", null);
            aSent = File.ReadAllLines(sLog).Select(l => l.Substring(l.IndexOf(' ') + 1)).ToArray();
            // After a new InitDevice all four switch bytes are sent, even though the state is the
            // same 8 as before.
            Assert.Equal(new[] { "179 3", "180 0", "181 0", "182 0" }, aSent);
        }

        [Fact]
        public void PolledButtonWordRaisesOnBtnClick()
        {
            string sButtons = Path.Combine(TestFolders.NewScratch(), "buttons.txt");
            USBRecorder.USBRecorder ur = NewRecorder();
            // Null until a click arrives, so the wait below can tell whether any did.
            USBRecorder.USBRecorder.Buttons? bClicked = null;
            ur.OnBtnClick += b => bClicked = b;
            Environment.SetEnvironmentVariable("CYUSB_BUTTONS", sButtons);
            // Written after the handler is attached; the polling reads this word and the assert
            // below expects it to come through as PlayStop.
            File.WriteAllText(sButtons, "0x04\n");

            WaitUntil(() => bClicked != null, 3000);
            Environment.SetEnvironmentVariable("CYUSB_BUTTONS", null);

            Assert.Equal(USBRecorder.USBRecorder.Buttons.PlayStop, bClicked);
        }
    }
}
