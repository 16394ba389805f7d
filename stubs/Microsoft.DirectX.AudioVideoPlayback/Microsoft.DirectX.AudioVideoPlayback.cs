// Stand-in for Managed DirectX's Microsoft.DirectX.AudioVideoPlayback (the sound-card player).
// It makes no sound: the position runs with the clock while playing, and the duration is read
// from the file (WAV header, or MP3 frames for .mp3 files and MPEG-in-WAV).
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace Microsoft.DirectX.AudioVideoPlayback
{
    /// <summary>
    /// Playback states, as DirectShow's filter states.
    /// </summary>
    public enum StateFlags
    {
        Stopped = 0,
        Paused = 1,
        Running = 2
    }

    public class Audio : MarshalByRefObject, IDisposable
    {
        public event EventHandler Stopping;
        public event EventHandler Ending;

        private readonly object m_oLock = new object();
        private readonly Stopwatch m_oClock = new Stopwatch();
        private Timer m_tEndTimer;
        private StateFlags m_eState = StateFlags.Stopped;
        private double m_dStartPosition = 0;
        private double m_dDuration;
        private bool m_bEnded = false;
        private int m_nVolume = 0;

        /// <summary>
        /// Opens the file and reads its duration. Throws when the file cannot be read or is
        /// neither a WAV nor an MP3 file.
        /// </summary>
        public Audio(string FileName)
        {
            m_dDuration = ReadDuration(FileName);
        }

        /// <summary>
        /// Length of the file in seconds.
        /// </summary>
        public double Duration
        {
            get { return m_dDuration; }
        }

        /// <summary>
        /// Position in seconds; it runs with the clock while playing and stops at the end.
        /// </summary>
        public double CurrentPosition
        {
            get
            {
                lock (m_oLock)
                {
                    return Math.Min(m_dStartPosition + m_oClock.Elapsed.TotalSeconds, m_dDuration);
                }
            }
            set
            {
                lock (m_oLock)
                {
                    m_dStartPosition = value;
                    m_bEnded = false;
                    if (m_oClock.IsRunning)
                    {
                        m_oClock.Restart();
                    }
                    else
                    {
                        m_oClock.Reset();
                    }
                }
            }
        }

        /// <summary>
        /// Volume in hundredths of a decibel, -10000 (silent) to 0 (full).
        /// </summary>
        public int Volume
        {
            get { return m_nVolume; }
            set { m_nVolume = value; }
        }

        public StateFlags State
        {
            get { return m_eState; }
        }

        public bool Playing
        {
            get { return m_eState == StateFlags.Running; }
        }

        public bool Paused
        {
            get { return m_eState == StateFlags.Paused; }
        }

        public bool Stopped
        {
            get { return m_eState == StateFlags.Stopped; }
        }

        public void Play()
        {
            lock (m_oLock)
            {
                if (m_eState == StateFlags.Running) return;
                m_eState = StateFlags.Running;
                m_oClock.Start();
                if (m_tEndTimer == null)
                {
                    m_tEndTimer = new Timer(EndTimer_Tick, null, 50, 50);
                }
            }
        }

        public void Pause()
        {
            lock (m_oLock)
            {
                m_dStartPosition = CurrentPosition;
                m_oClock.Reset();
                m_eState = StateFlags.Paused;
                StopEndTimer();
            }
        }

        /// <summary>
        /// Stops playing, goes back to the start and raises Stopping.
        /// </summary>
        public void Stop()
        {
            lock (m_oLock)
            {
                m_oClock.Reset();
                m_dStartPosition = 0;
                m_bEnded = false;
                m_eState = StateFlags.Stopped;
                StopEndTimer();
            }
            if (Stopping != null) Stopping(this, EventArgs.Empty);
        }

        public void Dispose()
        {
            lock (m_oLock)
            {
                m_oClock.Reset();
                m_eState = StateFlags.Stopped;
                StopEndTimer();
            }
        }

        private void StopEndTimer()
        {
            if (m_tEndTimer != null)
            {
                m_tEndTimer.Dispose();
                m_tEndTimer = null;
            }
        }

        /// <summary>
        /// Raises Ending once when the position reaches the end while playing. As with DirectShow,
        /// the state stays Running until Stop is called.
        /// </summary>
        private void EndTimer_Tick(object State)
        {
            lock (m_oLock)
            {
                if (m_eState != StateFlags.Running || m_bEnded || CurrentPosition < m_dDuration) return;
                m_bEnded = true;
            }
            if (Ending != null) Ending(this, EventArgs.Empty);
        }

        /// <summary>
        /// WAV: data size / average bytes per second (whole blocks for GSM 6.10), or MP3 frames
        /// for MPEG data. Other files: MP3 frames, after any ID3v2 tag.
        /// </summary>
        private static double ReadDuration(string FileName)
        {
            using (FileStream fsFile = File.OpenRead(FileName))
            {
                BinaryReader brReader = new BinaryReader(fsFile);
                byte[] bHead = brReader.ReadBytes(12);
                if (bHead.Length == 12 && Tag(bHead, 0) == "RIFF" && Tag(bHead, 8) == "WAVE")
                {
                    int nFormat = -1, nAvgBytes = 0, nBlockAlign = 0;
                    while (fsFile.Position + 8 <= fsFile.Length)
                    {
                        string sChunk = Tag(brReader.ReadBytes(4), 0);
                        long lSize = brReader.ReadUInt32();
                        long lStart = fsFile.Position;
                        if (sChunk == "fmt ")
                        {
                            nFormat = brReader.ReadUInt16();
                            brReader.ReadUInt16();
                            brReader.ReadInt32();
                            nAvgBytes = brReader.ReadInt32();
                            nBlockAlign = brReader.ReadUInt16();
                        }
                        else if (sChunk == "data" && nFormat >= 0)
                        {
                            // A header written before the recording ended may claim more than the file holds.
                            lSize = Math.Min(lSize, fsFile.Length - lStart);
                            if (nFormat == 0x55 || nFormat == 0x50)
                            {
                                return Mp3Seconds(brReader.ReadBytes((int)lSize));
                            }
                            if (nAvgBytes <= 0) break;
                            if (nFormat == 0x31 && nBlockAlign > 0)
                            {
                                lSize = lSize / nBlockAlign * nBlockAlign;
                            }
                            return (double)lSize / nAvgBytes;
                        }
                        fsFile.Position = lStart + lSize + (lSize & 1);
                    }
                    throw new InvalidDataException("Unsupported WAV file: " + FileName);
                }

                fsFile.Position = 0;
                byte[] bData = brReader.ReadBytes((int)fsFile.Length);
                double dSeconds = Mp3Seconds(bData);
                if (dSeconds <= 0) throw new InvalidDataException("Unsupported audio file: " + FileName);
                return dSeconds;
            }
        }

        private static string Tag(byte[] Data, int Offset)
        {
            return Data.Length < Offset + 4 ? "" : System.Text.Encoding.ASCII.GetString(Data, Offset, 4);
        }

        private static readonly int[] m_nBitratesV1 = { 0, 32, 40, 48, 56, 64, 80, 96, 112, 128, 160, 192, 224, 256, 320 };
        private static readonly int[] m_nBitratesV2 = { 0, 8, 16, 24, 32, 40, 48, 56, 64, 80, 96, 112, 128, 144, 160 };
        private static readonly int[] m_nSampleRates = { 44100, 48000, 32000 };

        /// <summary>
        /// Adds up the length of the MPEG layer III frames found in Data.
        /// </summary>
        private static double Mp3Seconds(byte[] Data)
        {
            int nPos = 0;
            int nEnd = Data.Length;
            if (nEnd >= 10 && Data[0] == 'I' && Data[1] == 'D' && Data[2] == '3')
            {
                nPos = 10 + (Data[6] << 21 | Data[7] << 14 | Data[8] << 7 | Data[9]) + ((Data[5] & 0x10) != 0 ? 10 : 0);
            }
            if (nEnd >= 128 && Data[nEnd - 128] == 'T' && Data[nEnd - 127] == 'A' && Data[nEnd - 126] == 'G')
            {
                nEnd -= 128;
            }

            double dSeconds = 0;
            while (nPos + 4 <= nEnd)
            {
                int nVersion = (Data[nPos + 1] >> 3) & 3;     // 3 = MPEG 1, 2 = MPEG 2, 0 = MPEG 2.5
                int nLayer = (Data[nPos + 1] >> 1) & 3;       // 1 = layer III
                int nBitrateIndex = Data[nPos + 2] >> 4;
                int nRateIndex = (Data[nPos + 2] >> 2) & 3;
                if (Data[nPos] != 0xFF || (Data[nPos + 1] & 0xE0) != 0xE0 || nVersion == 1 || nLayer != 1
                    || nBitrateIndex == 0 || nBitrateIndex == 15 || nRateIndex == 3)
                {
                    nPos++;
                    continue;
                }
                bool bV1 = nVersion == 3;
                int nSampleRate = m_nSampleRates[nRateIndex] / (bV1 ? 1 : nVersion == 2 ? 2 : 4);
                int nBitrate = (bV1 ? m_nBitratesV1 : m_nBitratesV2)[nBitrateIndex] * 1000;
                int nFrameLength = (bV1 ? 144 : 72) * nBitrate / nSampleRate + ((Data[nPos + 2] >> 1) & 1);
                if (nPos + nFrameLength > nEnd) break;
                dSeconds += (bV1 ? 1152.0 : 576.0) / nSampleRate;
                nPos += nFrameLength;
            }
            return dSeconds;
        }
    }
}
