/*
 * Decodes every supported input into one common form, a short array of 8 kHz mono samples, and
 * encodes from that form into each output format. ReadSamples is the single reading path: it
 * checks for a RIFF header, picks a decoder from the fmt format tag or falls back to the MP3
 * decoder, and passes the result through ToMono8k to fix rate and channels. The writers either
 * build their own RIFF layout through WriteWav or, for u-Law, patch a copy of the recorder's
 * header. GSM and MP3 work uses native libgsm and LAME handles that are created per call and
 * released in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using NLayer;

namespace WavPlayer
{
    /// <summary>
    /// Tells the audio format of a recording and converts recordings between u-Law, PCM, GSM 6.10
    /// and MP3. Every conversion goes through 8 kHz mono 16-bit PCM. The converters answer false
    /// when the conversion fails.
    /// </summary>
    public static class WavFunctions
    {
        /// <summary>
        /// Option number passed to gsm_option to switch libgsm into WAV-49 framing, where frames
        /// are packed in pairs into 65-byte blocks.
        /// </summary>
        private const int GSM_OPT_WAV49 = 4;
        private const int LAME_MODE_MONO = 3;
        /// <summary>
        /// Every decoded stream is resampled to this rate, and every encoder writes at it.
        /// </summary>
        private const int SAMPLE_RATE = 8000;

        /// <summary>
        /// A libgsm handle carries codec state from frame to frame, so each file feeds all its
        /// frames, in order, through one handle.
        /// </summary>
        [DllImport("libgsm.so.1")] private static extern IntPtr gsm_create();
        [DllImport("libgsm.so.1")] private static extern int gsm_option(IntPtr Handle, int Option, ref int Value);
        [DllImport("libgsm.so.1")] private static extern void gsm_encode(IntPtr Handle, short[] Source, [Out] byte[] Frame);
        [DllImport("libgsm.so.1")] private static extern int gsm_decode(IntPtr Handle, byte[] Frame, [Out] short[] Target);
        [DllImport("libgsm.so.1")] private static extern void gsm_destroy(IntPtr Handle);

        /// <summary>
        /// The LAME setters must all run before lame_init_params, which fixes the configuration
        /// used for encoding.
        /// </summary>
        [DllImport("libmp3lame.so.0")] private static extern IntPtr lame_init();
        [DllImport("libmp3lame.so.0")] private static extern int lame_set_in_samplerate(IntPtr Handle, int Rate);
        [DllImport("libmp3lame.so.0")] private static extern int lame_set_num_channels(IntPtr Handle, int Channels);
        [DllImport("libmp3lame.so.0")] private static extern int lame_set_mode(IntPtr Handle, int Mode);
        [DllImport("libmp3lame.so.0")] private static extern int lame_set_brate(IntPtr Handle, int Kbps);
        [DllImport("libmp3lame.so.0")] private static extern int lame_set_bWriteVbrTag(IntPtr Handle, int Write);
        [DllImport("libmp3lame.so.0")] private static extern int lame_init_params(IntPtr Handle);
        [DllImport("libmp3lame.so.0")] private static extern int lame_encode_buffer(IntPtr Handle, short[] Left, short[] Right, int Samples, [Out] byte[] Mp3Buffer, int Size);
        [DllImport("libmp3lame.so.0")] private static extern int lame_encode_flush(IntPtr Handle, [Out] byte[] Mp3Buffer, int Size);
        [DllImport("libmp3lame.so.0")] private static extern int lame_close(IntPtr Handle);

        /// <summary>
        /// Answers "CCITT u-Law" (the recorder box's files), "PCM", "GSM 6.10" or "MP3" (a .mp3
        /// file or MPEG data in a WAV), and "Unknown" for anything else or an unreadable file.
        /// </summary>
        public static string GetAudioFileFormat(string FileName)
        {
            // Any failure to open or read the file lands in the empty catch and yields Unknown.
            try
            {
                // Only the first 4096 bytes are read, so a fmt chunk placed after larger chunks is
                // not found and the file reports as Unknown.
                byte[] vHeader = new byte[4096];
                int nRead;
                using (FileStream fsFile = File.OpenRead(FileName))
                {
                    nRead = fsFile.Read(vHeader, 0, vHeader.Length);
                }
                // At least 12 bytes are needed for the RIFF id, size and WAVE id, because
                // FindChunk starts scanning at offset 12.
                if (nRead >= 12 && Encoding.ASCII.GetString(vHeader, 0, 4) == "RIFF")
                {
                    int nSize;
                    int nFmt = FindChunk(vHeader, nRead, "fmt ", out nSize);
                    // The format tag is the first 16-bit field of the fmt contents; a missing fmt
                    // chunk maps to -1, which matches no case and falls through to Unknown.
                    switch (nFmt < 0 ? -1 : BitConverter.ToInt16(vHeader, nFmt))
                    {
                        case 7:
                            return "CCITT u-Law";
                        case 1:
                            return "PCM";
                        case 0x31:
                            return "GSM 6.10";
                        case 0x55:
                            return "MP3";
                    }
                }
                else if (Path.GetExtension(FileName).ToLower() == ".mp3")
                {
                    return "MP3";
                }
            }
            catch (Exception)
            {
            }
            return "Unknown";
        }

        /// <summary>
        /// The three decoders share ToPCM, which reads whichever format the source is in and
        /// writes 8 kHz mono 16-bit PCM.
        /// </summary>
        public static bool ULaw2PCM(string Source, string Destination)
        {
            // All three run the same code because ReadSamples picks the decoder from the file
            // itself, so, for example, ULaw2PCM given a GSM file still succeeds.
            return ToPCM(Source, Destination);
        }

        public static bool GSM2PCM(string Source, string Destination)
        {
            return ToPCM(Source, Destination);
        }

        public static bool MP32PCM(string Source, string Destination)
        {
            return ToPCM(Source, Destination);
        }

        /// <summary>
        /// Writes the samples as u-Law behind the recorder box's own 58-byte header, with its
        /// sizes at offsets 4, 46 and 54 set, as Trim and Join expect.
        /// </summary>
        public static bool PCM2ULAW(string Source, string Destination)
        {
            try
            {
                // Whatever the source format, the samples arrive as 8 kHz mono, and each becomes
                // one u-Law byte.
                short[] vSamples = ReadSamples(Source);
                // Cloned so that the shared header array is never modified.
                byte[] vHeader = (byte[])USBRecorder.USBRecorder.WavULawHeader.Clone();
                byte[] vData = new byte[vSamples.Length];
                for (int i = 0; i < vSamples.Length; i++)
                {
                    vData[i] = LinearToULaw(vSamples[i]);
                }
                // The RIFF size is the file length minus 8; for 1000 samples behind the 58-byte
                // header that is 58 + 1000 - 8 = 1050.
                Array.Copy(BitConverter.GetBytes(vHeader.Length + vData.Length - 8), 0, vHeader, 4, 4);
                Array.Copy(BitConverter.GetBytes(vData.Length), 0, vHeader, 46, 4);
                Array.Copy(BitConverter.GetBytes(vData.Length), 0, vHeader, 54, 4);
                using (FileStream fsOut = File.Create(Destination))
                {
                    fsOut.Write(vHeader, 0, vHeader.Length);
                    fsOut.Write(vData, 0, vData.Length);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Writes a WAV-49 file (GSM 6.10, 65-byte blocks of 320 samples) through libgsm.
        /// </summary>
        public static bool PCM2GSM(string Source, string Destination)
        {
            // Starts at zero so that finally only destroys a handle that was actually created.
            IntPtr hGsm = IntPtr.Zero;
            try
            {
                short[] vSamples = ReadSamples(Source);
                // Rounds up to whole 320-sample blocks; for example, 1000 samples give 4 blocks
                // and 260 bytes, and the last block is padded with silence.
                int nBlocks = (vSamples.Length + 319) / 320;
                byte[] vData = new byte[nBlocks * 65];
                // One GSM frame is 160 samples, and the 33-byte buffer fits the larger of the two
                // coded frames.
                short[] vFrame = new short[160];
                byte[] vCoded = new byte[33];
                hGsm = gsm_create();
                int nOn = 1;
                gsm_option(hGsm, GSM_OPT_WAV49, ref nOn);
                // In WAV-49 mode the two frames of a block come out as 32 and then 33 bytes.
                for (int nFrame = 0; nFrame < nBlocks * 2; nFrame++)
                {
                    // Cleared each time so that padding past the end of the input is silence
                    // rather than the previous frame's samples.
                    Array.Clear(vFrame, 0, 160);
                    // Copies up to 160 samples starting at nFrame * 160, with the offset clamped
                    // to the array length and the count clamped to zero; with 1000 samples, frame
                    // 6 copies 40 and frame 7 copies none.
                    Array.Copy(vSamples, Math.Min(nFrame * 160, vSamples.Length), vFrame, 0, Math.Max(0, Math.Min(160, vSamples.Length - nFrame * 160)));
                    gsm_encode(hGsm, vFrame, vCoded);
                    // Frames land at block * 65 plus 0 for even frames or 32 for odd ones; frame 3
                    // goes to 65 + 32 = 97.
                    Array.Copy(vCoded, 0, vData, nFrame / 2 * 65 + nFrame % 2 * 32, 32 + nFrame % 2);
                }
                // The 20-byte GSM fmt holds the tag, one channel, the rate, bytes per second (8000
                // * 65 / 320 = 1625), block align 65, an extra size of 2, and 320 samples per
                // block.
                byte[] vFmt = new byte[20];
                BitConverter.GetBytes((short)0x31).CopyTo(vFmt, 0);
                BitConverter.GetBytes((short)1).CopyTo(vFmt, 2);
                BitConverter.GetBytes(SAMPLE_RATE).CopyTo(vFmt, 4);
                BitConverter.GetBytes(SAMPLE_RATE * 65 / 320).CopyTo(vFmt, 8);
                BitConverter.GetBytes((short)65).CopyTo(vFmt, 12);
                BitConverter.GetBytes((short)2).CopyTo(vFmt, 16);
                BitConverter.GetBytes((short)320).CopyTo(vFmt, 18);
                // The fact chunk records the true sample count, because the data is padded to
                // whole blocks.
                WriteWav(Destination, vFmt, vSamples.Length, vData);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                if (hGsm != IntPtr.Zero)
                {
                    gsm_destroy(hGsm);
                }
            }
        }

        /// <summary>
        /// Writes an 8 kHz mono MP3 through LAME.
        /// </summary>
        public static bool PCM2MP3(string Source, string Destination)
        {
            // Starts at zero so that finally only closes a handle that was actually created.
            IntPtr hLame = IntPtr.Zero;
            try
            {
                short[] vSamples = ReadSamples(Source);
                // Leaves 1.25 bytes per input sample plus 7200 bytes of room; for 8000 samples
                // that is 17200 bytes.
                byte[] vMp3 = new byte[vSamples.Length * 5 / 4 + 7200];
                hLame = lame_init();
                lame_set_in_samplerate(hLame, SAMPLE_RATE);
                lame_set_num_channels(hLame, 1);
                lame_set_mode(hLame, LAME_MODE_MONO);
                // Bitrate in kbit/s.
                lame_set_brate(hLame, 16);
                // The Info frame is only filled in by lame_mp3_tags_fid, so none is written.
                lame_set_bWriteVbrTag(hLame, 0);
                // A negative result means LAME rejected the settings; the handle is still closed
                // in finally.
                if (lame_init_params(hLame) < 0)
                {
                    return false;
                }
                // Encodes all samples in one call; the result is the number of bytes written into
                // vMp3, and a negative value means an error.
                int nLength = lame_encode_buffer(hLame, vSamples, vSamples, vSamples.Length, vMp3, vMp3.Length);
                if (nLength < 0)
                {
                    return false;
                }
                byte[] vTail = new byte[7200];
                // The flush writes out frames still buffered inside LAME; a negative count is
                // treated as zero bytes.
                int nTail = lame_encode_flush(hLame, vTail, vTail.Length);
                using (FileStream fsOut = File.Create(Destination))
                {
                    fsOut.Write(vMp3, 0, nLength);
                    fsOut.Write(vTail, 0, Math.Max(0, nTail));
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                if (hLame != IntPtr.Zero)
                {
                    lame_close(hLame);
                }
            }
        }

        /// <summary>
        /// Writes any source ReadSamples knows as an 8 kHz mono 16-bit PCM WAV.
        /// </summary>
        private static bool ToPCM(string Source, string Destination)
        {
            try
            {
                // Any exception from reading, decoding or writing turns into false.
                WritePCM(Destination, ReadSamples(Source));
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Decodes a u-Law, PCM, GSM 6.10 or MPEG WAV, or an MP3 file, to 8 kHz mono samples.
        /// Throws for anything else.
        /// </summary>
        private static short[] ReadSamples(string FileName)
        {
            // The whole file is read into memory, unlike the 4096-byte header read in
            // GetAudioFileFormat.
            byte[] vBytes = File.ReadAllBytes(FileName);
            // Anything that does not start with RIFF goes to the MP3 decoder, which throws when it
            // finds no MPEG audio.
            if (vBytes.Length < 12 || Encoding.ASCII.GetString(vBytes, 0, 4) != "RIFF")
            {
                return DecodeMP3(new MemoryStream(vBytes));
            }
            int nFmtSize, nSize;
            int nFmt = FindChunk(vBytes, vBytes.Length, "fmt ", out nFmtSize);
            // Apart from u-Law, the declared data size is capped at the bytes actually present, so
            // a truncated file still decodes.
            int nData = FindChunk(vBytes, vBytes.Length, "data", out nSize);
            if (nFmt < 0 || nData < 0)
            {
                throw new InvalidDataException("No fmt or data chunk.");
            }
            // Fields of the fmt contents: tag at 0, channels at 2, rate at 4, bits per sample at
            // 14.
            int nTag = BitConverter.ToInt16(vBytes, nFmt);
            int nChannels = BitConverter.ToInt16(vBytes, nFmt + 2);
            int nRate = BitConverter.ToInt32(vBytes, nFmt + 4);
            int nBits = BitConverter.ToInt16(vBytes, nFmt + 14);
            // The recorder box writes its sizes only when it stops, so its u-Law data is taken to
            // the end of the file, as Trim and Join do.
            int nLength = nTag == 7 ? vBytes.Length - nData : Math.Min(nSize, vBytes.Length - nData);
            float[] vSamples;
            switch (nTag)
            {
                case 1:
                    // The sample count is the byte length divided by bytes per sample; 8-bit data
                    // is unsigned around 128, 16-bit data is signed little-endian, and both are
                    // scaled to -1..1.
                    vSamples = new float[nLength / (nBits / 8)];
                    for (int i = 0; i < vSamples.Length; i++)
                    {
                        // For 8-bit data, byte 0 becomes -1 and byte 255 becomes 0.9921875; for
                        // 16-bit data, -32768 becomes -1.
                        vSamples[i] = nBits == 8 ? (vBytes[nData + i] - 128) / 128f : BitConverter.ToInt16(vBytes, nData + i * 2) / 32768f;
                    }
                    break;
                case 7:
                    // One u-Law byte per sample.
                    vSamples = new float[nLength];
                    for (int i = 0; i < nLength; i++)
                    {
                        vSamples[i] = ULawToLinear(vBytes[nData + i]) / 32768f;
                    }
                    break;
                case 0x31:
                    // GSM output keeps the file's channel count and rate until ToMono8k below.
                    vSamples = DecodeGSM(vBytes, nData, nLength);
                    break;
                case 0x55:
                    // MPEG in a WAV is decoded from the data chunk alone, and channels and rate
                    // then come from the MPEG stream instead of the fmt chunk.
                    return DecodeMP3(new MemoryStream(vBytes, nData, nLength));
                default:
                    throw new InvalidDataException("Unsupported format " + nTag);
            }
            // The fmt chunk's channel count and rate drive the downmix and resampling.
            return ToMono8k(vSamples, nChannels, nRate);
        }

        /// <summary>
        /// Decodes WAV-49 blocks of 65 bytes (a 33-byte and a 32-byte frame) to 320 samples each.
        /// </summary>
        private static float[] DecodeGSM(byte[] Bytes, int Offset, int Length)
        {
            // A trailing partial block is dropped; for example, 200 bytes give 3 blocks and 960
            // samples.
            int nBlocks = Length / 65;
            float[] vSamples = new float[nBlocks * 320];
            short[] vFrame = new short[160];
            byte[] vCoded = new byte[33];
            IntPtr hGsm = gsm_create();
            try
            {
                int nOn = 1;
                gsm_option(hGsm, GSM_OPT_WAV49, ref nOn);
                for (int nFrame = 0; nFrame < nBlocks * 2; nFrame++)
                {
                    // Even frames read 33 bytes from block offset 0, and odd frames read 32 bytes
                    // from offset 33.
                    Array.Copy(Bytes, Offset + nFrame / 2 * 65 + nFrame % 2 * 33, vCoded, 0, 33 - nFrame % 2);
                    // A negative result from gsm_decode aborts the whole file.
                    if (gsm_decode(hGsm, vCoded, vFrame) < 0)
                    {
                        throw new InvalidDataException("Bad GSM frame.");
                    }
                    for (int i = 0; i < 160; i++)
                    {
                        vSamples[nFrame * 160 + i] = vFrame[i] / 32768f;
                    }
                }
            }
            finally
            {
                // The handle is released even when a frame fails.
                gsm_destroy(hGsm);
            }
            return vSamples;
        }

        private static short[] DecodeMP3(Stream Input)
        {
            // MpegFile yields interleaved float samples, which the loop collects until ReadSamples
            // returns 0.
            using (MpegFile mfFile = new MpegFile(Input))
            {
                List<float> lSamples = new List<float>();
                float[] vBuffer = new float[4096];
                int nRead;
                while ((nRead = mfFile.ReadSamples(vBuffer, 0, vBuffer.Length)) > 0)
                {
                    lSamples.AddRange(new ArraySegment<float>(vBuffer, 0, nRead));
                }
                // An empty result is taken as no MPEG audio at all, which is how a non-audio file
                // fails in ReadSamples.
                if (lSamples.Count == 0)
                {
                    throw new InvalidDataException("No MPEG audio.");
                }
                return ToMono8k(lSamples.ToArray(), mfFile.Channels, mfFile.SampleRate);
            }
        }

        /// <summary>
        /// Mixes interleaved samples (-1..1) down to mono and to 8 kHz by averaging the input
        /// samples that fall within each output sample.
        /// </summary>
        private static short[] ToMono8k(float[] Samples, int Channels, int Rate)
        {
            // For example, 44100 Hz input gives a ratio of 5.5125.
            double dRatio = (double)Rate / SAMPLE_RATE;
            int nFrames = Samples.Length / Channels;
            // The output length truncates; one second of 44.1 kHz stereo (88200 values, 44100
            // frames) gives 8000 samples.
            short[] vOut = new short[(int)(nFrames / dRatio)];
            for (int i = 0; i < vOut.Length; i++)
            {
                int nStart = (int)(i * dRatio);
                // Output sample i averages input frames from floor(i * ratio) up to, but not
                // including, floor((i + 1) * ratio), always at least one frame and never past the
                // end; at ratio 5.5125, i = 1 covers frames 5 to 10, and below 8 kHz input frames
                // repeat.
                int nEnd = Math.Max(nStart + 1, Math.Min(nFrames, (int)((i + 1) * dRatio)));
                double dSum = 0;
                // Samples are interleaved, so multiplying the frame range by Channels covers every
                // channel of those frames in the same sum.
                for (int j = nStart * Channels; j < nEnd * Channels; j++)
                {
                    dSum += Samples[j];
                }
                // The average is scaled back to 16 bits and clamped, because +1.0 would give
                // 32768, one past the largest short.
                vOut[i] = (short)Math.Max(-32768, Math.Min(32767, Math.Round(dSum / ((nEnd - nStart) * Channels) * 32768)));
            }
            return vOut;
        }

        private static void WritePCM(string FileName, short[] Samples)
        {
            // The 16-byte PCM fmt holds tag 1, one channel, 8000 Hz, 16000 bytes per second, block
            // align 2 and 16 bits per sample.
            byte[] vFmt = new byte[16];
            BitConverter.GetBytes((short)1).CopyTo(vFmt, 0);
            BitConverter.GetBytes((short)1).CopyTo(vFmt, 2);
            BitConverter.GetBytes(SAMPLE_RATE).CopyTo(vFmt, 4);
            BitConverter.GetBytes(SAMPLE_RATE * 2).CopyTo(vFmt, 8);
            BitConverter.GetBytes((short)2).CopyTo(vFmt, 12);
            BitConverter.GetBytes((short)16).CopyTo(vFmt, 14);
            byte[] vData = new byte[Samples.Length * 2];
            Buffer.BlockCopy(Samples, 0, vData, 0, vData.Length);
            // Passing -1 leaves out the fact chunk.
            WriteWav(FileName, vFmt, -1, vData);
        }

        /// <summary>
        /// Writes a RIFF WAVE file; the fact chunk is left out when FactSamples is negative.
        /// </summary>
        private static void WriteWav(string FileName, byte[] Fmt, int FactSamples, byte[] Data)
        {
            // RIFF chunks are word-aligned, so an odd data length gets one pad byte, counted in
            // the RIFF size but not in the data size.
            int nPad = Data.Length % 2;
            using (BinaryWriter bwOut = new BinaryWriter(File.Create(FileName)))
            {
                bwOut.Write(Encoding.ASCII.GetBytes("RIFF"));
                // The RIFF size counts everything after itself: WAVE, the fmt header and contents,
                // the optional 12-byte fact chunk, the data header, the data and the pad; a
                // 16-byte fmt and 1000 data bytes give 4 + 8 + 16 + 8 + 1000 = 1036.
                bwOut.Write(4 + 8 + Fmt.Length + (FactSamples < 0 ? 0 : 12) + 8 + Data.Length + nPad);
                // The WAVE id and the fmt id are written together as one 8-byte string.
                bwOut.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
                bwOut.Write(Fmt.Length);
                bwOut.Write(Fmt);
                if (FactSamples >= 0)
                {
                    bwOut.Write(Encoding.ASCII.GetBytes("fact"));
                    bwOut.Write(4);
                    bwOut.Write(FactSamples);
                }
                bwOut.Write(Encoding.ASCII.GetBytes("data"));
                bwOut.Write(Data.Length);
                bwOut.Write(Data);
                bwOut.Write(new byte[nPad]);
            }
        }

        /// <summary>
        /// Finds a RIFF chunk by id and answers the offset of its contents, or -1.
        /// </summary>
        private static int FindChunk(byte[] Bytes, int Length, string Id, out int Size)
        {
            Size = 0;
            // The scan starts after the 12-byte RIFF header and steps over each chunk's 8-byte
            // header, its contents and a pad byte for odd sizes; a 5-byte chunk at 12 puts the
            // next one at 12 + 8 + 5 + 1 = 26.
            for (int nPos = 12; nPos + 8 <= Length; nPos += 8 + Size + (Size & 1))
            {
                // Size is read before the id check so that the caller receives the size of the
                // chunk found.
                Size = BitConverter.ToInt32(Bytes, nPos + 4);
                if (Encoding.ASCII.GetString(Bytes, nPos, 4) == Id)
                {
                    return nPos + 8;
                }
                // A negative size would make the step go backwards or stall, so the scan stops.
                if (Size < 0)
                {
                    break;
                }
            }
            return -1;
        }

        /// <summary>
        /// G.711 u-Law to 16-bit linear.
        /// </summary>
        private static short ULawToLinear(byte ULaw)
        {
            // After inverting the stored byte, bit 7 is the sign, bits 4 to 6 the exponent and
            // bits 0 to 3 the mantissa.
            int nValue = ~ULaw & 0xFF;
            // The mantissa is shifted in with the 0x84 bias and scaled by the exponent, and the
            // bias is removed again below; byte 0xFF gives 0, and byte 0x00 gives 0x84 - (252 <<
            // 7) = -32124.
            int nLinear = (((nValue & 0x0F) << 3) + 0x84) << ((nValue & 0x70) >> 4);
            return (short)((nValue & 0x80) != 0 ? 0x84 - nLinear : nLinear - 0x84);
        }

        /// <summary>
        /// 16-bit linear to G.711 u-Law.
        /// </summary>
        private static byte LinearToULaw(short Sample)
        {
            int nSample = Sample;
            int nSign = 0;
            if (nSample < 0)
            {
                nSample = -nSample;
                nSign = 0x80;
            }
            // The magnitude is clipped to 32635 so that adding the 0x84 bias stays within 15 bits
            // (32635 + 132 = 32767).
            nSample = Math.Min(nSample, 32635) + 0x84;
            int nExponent = 7;
            // The exponent comes from the highest set bit from bit 14 down to bit 7, counting 7 at
            // bit 14; 1000 plus the bias is 1132, whose top bit is 10, giving exponent 3 and
            // mantissa 1.
            for (int nMask = 0x4000; (nSample & nMask) == 0 && nExponent > 0; nMask >>= 1)
            {
                nExponent--;
            }
            int nMantissa = (nSample >> (nExponent + 3)) & 0x0F;
            // Sign, exponent and mantissa are combined and inverted; 1000 becomes ~0x31 = 0xCE,
            // and -1000 becomes ~0xB1 = 0x4E.
            return (byte)~(nSign | (nExponent << 4) | nMantissa);
        }
    }
}
