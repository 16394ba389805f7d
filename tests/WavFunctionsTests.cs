/*
 * Checks WavFunctions by writing a known 16-bit PCM tone, encoding it to mu-law, GSM 6.10 or MP3,
 * and decoding it back. The decoded samples are compared with the original by normalized
 * correlation. GetAudioFileFormat is checked on both the PCM input and the coded file. Separate
 * tests cover a GSM length that ends inside a block's first frame and the exact mu-law header
 * layout.
 */
using System;
using System.IO;
using WavPlayer;
using Xunit;

namespace Tests
{
    /// <summary>WavFunctions' format detection and real conversions, 8 kHz mono.</summary>
    public class WavFunctionsTests
    {
        private static short[] Tone()
        {
            // One second at 8 kHz: 8000 samples of a 440 Hz sine at amplitude 8000, well inside
            // the 16-bit range.
            short[] aSamples = new short[8000];
            for (int i = 0; i < aSamples.Length; i++)
                aSamples[i] = (short)(8000 * Math.Sin(2 * Math.PI * 440 * i / 8000.0));
            return aSamples;
        }

        private static void WritePcm(string FileName, short[] Samples)
        {
            using (BinaryWriter bw = new BinaryWriter(File.Create(FileName)))
            {
                bw.Write("RIFF".ToCharArray());
                // This is the canonical 44-byte header, where the RIFF size counts everything
                // after its own 8 bytes: 36 header bytes plus 2 bytes per sample, so 8000 samples
                // give 16036.
                bw.Write(36 + Samples.Length * 2);
                bw.Write("WAVEfmt ".ToCharArray());
                bw.Write(16);
                // Format tag 1 (PCM), one channel, 8000 Hz, a byte rate of 16000 = 8000 × 2 bytes,
                // block align 2 and 16 bits per sample.
                bw.Write((short)1);
                bw.Write((short)1);
                bw.Write(8000);
                bw.Write(16000);
                bw.Write((short)2);
                bw.Write((short)16);
                bw.Write("data".ToCharArray());
                bw.Write(Samples.Length * 2);
                foreach (short n in Samples)
                    bw.Write(n);
            }
        }

        private static short[] ReadPcm(string FileName)
        {
            byte[] aFile = File.ReadAllBytes(FileName);
            // Offset 20 is the format tag, so the decoded file must be plain PCM, and the samples
            // are then taken from byte 44 on, which assumes the same 44-byte header layout.
            Assert.Equal(1, BitConverter.ToInt16(aFile, 20));
            short[] aSamples = new short[(aFile.Length - 44) / 2];
            Buffer.BlockCopy(aFile, 44, aSamples, 0, aSamples.Length * 2);
            return aSamples;
        }

        /// <summary>The best correlation of Actual with Expected over a small lag range.</summary>
        private static double Correlation(short[] Expected, short[] Actual, int MaxLag)
        {
            double fBest = -1;
            for (int nLag = 0; nLag <= MaxLag; nLag++)
            {
                double fXY = 0, fXX = 0, fYY = 0;
                // Samples 1000 to 6999 skip both ends of the signal, and the loop stops early when
                // a shifted index runs past a shorter decoded file.
                for (int i = 1000; i < 7000 && i + nLag < Actual.Length; i++)
                {
                    fXY += Expected[i] * (double)Actual[i + nLag];
                    fXX += Expected[i] * (double)Expected[i];
                    fYY += Actual[i + nLag] * (double)Actual[i + nLag];
                }
                // The +1 keeps the division finite when either signal is silent, and a value near
                // 1 means the shapes match at that lag.
                fBest = Math.Max(fBest, fXY / Math.Sqrt(fXX * fYY + 1));
            }
            return fBest;
        }

        [Theory]
        [InlineData("ulaw", "CCITT u-Law", 0)]
        [InlineData("gsm", "GSM 6.10", 0)]
        [InlineData("mp3", "MP3", 1500)]
        public void ConvertsEachWayAndDetectsTheFormat(string Codec, string Format, int MaxLag)
        {
            string sDir = TestFolders.NewScratch();
            string sPcm = Path.Combine(sDir, "tone.wav");
            string sCoded = Path.Combine(sDir, "coded." + (Codec == "mp3" ? "mp3" : "wav"));
            string sBack = Path.Combine(sDir, "back.wav");
            WritePcm(sPcm, Tone());
            Assert.Equal("PCM", WavFunctions.GetAudioFileFormat(sPcm));

            bool bEncoded = Codec == "ulaw" ? WavFunctions.PCM2ULAW(sPcm, sCoded) : Codec == "gsm" ? WavFunctions.PCM2GSM(sPcm, sCoded) : WavFunctions.PCM2MP3(sPcm, sCoded);
            Assert.True(bEncoded);
            Assert.Equal(Format, WavFunctions.GetAudioFileFormat(sCoded));
            bool bDecoded = Codec == "ulaw" ? WavFunctions.ULaw2PCM(sCoded, sBack) : Codec == "gsm" ? WavFunctions.GSM2PCM(sCoded, sBack) : WavFunctions.MP32PCM(sCoded, sBack);
            Assert.True(bDecoded);

            Assert.True(Correlation(Tone(), ReadPcm(sBack), MaxLag) > 0.95);
        }

        [Fact]
        public void GsmCompressesALengthThatEndsInTheFirstFrameOfABlock()
        {
            string sDir = TestFolders.NewScratch();
            // GSM 6.10 in WAV packs two 160-sample frames per block, 320 samples in all, and 8064
            // = 25 × 320 + 64, so the last block ends 64 samples into its first frame; the tail
            // past 8000 stays zero.
            short[] aSamples = new short[8064];
            Array.Copy(Tone(), aSamples, 8000);
            WritePcm(Path.Combine(sDir, "tone.wav"), aSamples);

            Assert.True(WavFunctions.PCM2GSM(Path.Combine(sDir, "tone.wav"), Path.Combine(sDir, "g.wav")));
            Assert.True(WavFunctions.GSM2PCM(Path.Combine(sDir, "g.wav"), Path.Combine(sDir, "back.wav")));
            Assert.True(Correlation(Tone(), ReadPcm(Path.Combine(sDir, "back.wav")), 0) > 0.95);
        }

        [Fact]
        public void MuLawOutputCarriesTheBoxHeaderWithPatchedSizes()
        {
            string sDir = TestFolders.NewScratch();
            WritePcm(Path.Combine(sDir, "tone.wav"), Tone());
            Assert.True(WavFunctions.PCM2ULAW(Path.Combine(sDir, "tone.wav"), Path.Combine(sDir, "u.wav")));

            byte[] aFile = File.ReadAllBytes(Path.Combine(sDir, "u.wav"));
            // The file holds 58 header bytes plus one byte per sample. Offset 4 must equal the
            // file length minus 8, offsets 46 and 54 both carry the count 8000, and the format tag
            // at offset 20 is 7, which is mu-law.
            Assert.Equal(58 + 8000, aFile.Length);
            Assert.Equal(aFile.Length - 8, BitConverter.ToInt32(aFile, 4));
            Assert.Equal(8000, BitConverter.ToInt32(aFile, 46));
            Assert.Equal(8000, BitConverter.ToInt32(aFile, 54));
            Assert.Equal(7, BitConverter.ToInt16(aFile, 20));
        }
    }
}
