// Stand-in for the Alvas.Audio library: only what USBRecorder.cs calls. WaveReader reads the
// format of a WAV header into an unmanaged WAVEFORMATEX; ChangeVolume really rescales the samples
// of that format (mu-law: decode, scale, encode; 8- and 16-bit PCM likewise; others unchanged).
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Alvas.Audio
{
    /// <summary>
    /// WaveReader skips the 12-byte RIFF header and walks the even-padded chunks to "fmt ", which
    /// it copies into unmanaged memory, zero-padded to 18 bytes. ChangeVolume reads the format tag
    /// at offset 0 and the bits per sample at offset 14 of that block to choose how samples are
    /// handled. It clamps each scaled sample to 16 bits and returns a new array, leaving Data as it
    /// was.
    /// </summary>
    public interface IAudioReader
    {
        IntPtr ReadFormat();
        void Close();
    }

    public class WaveReader : IAudioReader
    {
        private readonly Stream m_sStream;

        public WaveReader(Stream stream)
        {
            m_sStream = stream;
        }

        /// <summary>
        /// A handle to the WAVEFORMATEX of the header's "fmt " chunk (at least 18 bytes).
        /// </summary>
        public IntPtr ReadFormat()
        {
            BinaryReader br = new BinaryReader(m_sStream);
            m_sStream.Seek(12, SeekOrigin.Begin);
            while (m_sStream.Position + 8 <= m_sStream.Length)
            {
                string sId = new string(br.ReadChars(4));
                int nSize = br.ReadInt32();
                if (sId == "fmt ")
                {
                    byte[] aFormat = new byte[Math.Max(nSize, 18)];
                    br.Read(aFormat, 0, nSize);
                    IntPtr pFormat = Marshal.AllocHGlobal(aFormat.Length);
                    Marshal.Copy(aFormat, 0, pFormat, aFormat.Length);
                    return pFormat;
                }
                m_sStream.Seek(nSize + (nSize & 1), SeekOrigin.Current);
            }
            throw new InvalidDataException("No format chunk in the WAV header.");
        }

        public void Close()
        {
            m_sStream.Close();
        }
    }

    public static class AudioCompressionManager
    {
        /// <summary>Scales every sample of Data, in the given format, by Percent.</summary>
        public static byte[] ChangeVolume(IntPtr Format, byte[] Data, int Percent)
        {
            short nTag = Marshal.ReadInt16(Format, 0);
            short nBits = Marshal.ReadInt16(Format, 14);
            byte[] aResult = new byte[Data.Length];
            if (nTag == 7)
            {
                for (int i = 0; i < Data.Length; i++)
                    aResult[i] = LinearToMuLaw(Scale(MuLawToLinear(Data[i]), Percent));
            }
            else if (nTag == 1 && nBits == 16)
            {
                for (int i = 0; i + 1 < Data.Length; i += 2)
                {
                    short n = Scale(BitConverter.ToInt16(Data, i), Percent);
                    aResult[i] = (byte)(n & 0xFF);
                    aResult[i + 1] = (byte)((n >> 8) & 0xFF);
                }
            }
            else if (nTag == 1 && nBits == 8)
            {
                for (int i = 0; i < Data.Length; i++)
                    aResult[i] = (byte)(Scale((short)((Data[i] - 128) << 8), Percent) / 256 + 128);
            }
            else
                Array.Copy(Data, aResult, Data.Length);
            return aResult;
        }

        private static short Scale(int Sample, int Percent)
        {
            return (short)Math.Max(short.MinValue, Math.Min(short.MaxValue, Sample * Percent / 100));
        }

        private static short MuLawToLinear(byte MuLaw)
        {
            int u = ~MuLaw & 0xFF;
            int t = (((u & 0x0F) << 3) + 0x84) << ((u & 0x70) >> 4);
            return (short)((u & 0x80) != 0 ? 0x84 - t : t - 0x84);
        }

        private static byte LinearToMuLaw(short Sample)
        {
            int nSign = Sample < 0 ? 0x80 : 0;
            int n = Math.Min(Math.Abs((int)Sample), 32635) + 0x84;
            int nExponent = 7;
            for (int nMask = 0x4000; (n & nMask) == 0 && nExponent > 0; nMask >>= 1)
                nExponent--;
            int nMantissa = (n >> (nExponent + 3)) & 0x0F;
            return (byte)~(nSign | (nExponent << 4) | nMantissa);
        }
    }
}
