using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using System.Xml;
using WavPlayer;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The list's file jobs as the Player runs them: compress, decompress, trim and join, and the
    /// task queue's backup and FTP upload, and e-mail by SMTP and through Outlook, on recordings
    /// made in the Player's folder, against a real FTP server (pyftpdlib) and SMTP server
    /// (aiosmtpd) started on free ports.
    /// </summary>
    public class FileJobsTests
    {
        /// <summary>A u-law recording of Seconds of tone in the Player's folder, listed as after a recording; Bookmarks in seconds.</summary>
        internal static string MakeRecording(Player p, string Name, int Seconds, params int[] Bookmarks)
        {
            string sFile = Folder(p) + "\\" + Name;
            string sPcm = Path.GetTempFileName();
            using (BinaryWriter bw = new BinaryWriter(File.Create(sPcm)))
            {
                bw.Write("RIFF".ToCharArray()); bw.Write(36 + Seconds * 16000); bw.Write("WAVEfmt ".ToCharArray());
                bw.Write(16); bw.Write((short)1); bw.Write((short)1); bw.Write(8000); bw.Write(16000); bw.Write((short)2); bw.Write((short)16);
                bw.Write("data".ToCharArray()); bw.Write(Seconds * 16000);
                for (int i = 0; i < Seconds * 8000; i++)
                    bw.Write((short)(8000 * Math.Sin(2 * Math.PI * 440 * i / 8000.0)));
            }
            Assert.True(WavFunctions.PCM2ULAW(sPcm, sFile));
            string sInf = "{FileName " + Name + "} {Date 12/14/26 10:00:00} {Xfrom Pn} {User Admin} {Tm [00:00:" + Seconds.ToString("00") + ".00]}\r\n{Subject }{Source }\r\n<Begin Bookmarks and Comments>\r\n";
            foreach (int n in Bookmarks)
                sInf += "{Bookmark @ [" + n.ToString().PadLeft(6) + "] B" + n + "}\r\n";
            sInf += "<Begin Comments Body>\r\n";
            foreach (int n in Bookmarks)
                sInf += "<Comment @ [" + n.ToString().PadLeft(6) + "]>\r\nC" + n + "\r\n<End>\r\n";
            File.WriteAllText(sFile.Replace(".wav", ".inf"), sInf);
            TestApp.Call(p, "AddRowToList", sFile);
            return sFile;
        }

        internal static string Folder(Player p)
        {
            return TestApp.Field<string>(p, "m_sPath");
        }

        internal static DataGridViewRow Select(Player p, params string[] Names)
        {
            DataGridView dg = TestApp.Field<DataGridView>(p, "PlaylistGrid");
            dg.ClearSelection();
            DataGridViewRow grLast = null;
            foreach (string s in Names)
                foreach (DataGridViewRow r in dg.Rows)
                    if (r.Cells["FileName"].Value.ToString() == s)
                        (grLast = r).Selected = true;
            Assert.NotNull(grLast);
            return grLast;
        }

        internal static void RunTasks()
        {
            Assert.True(TestApp.Until(() => IniFile.GetKeys(AppVars.TASKS_FILE, "Tasks").Count == 0, 60000), "tasks left: " + string.Join(",", IniFile.GetKeys(AppVars.TASKS_FILE, "Tasks")));
            TestApp.Pump(300);
        }

        internal static string Log(Player p)
        {
            return TestApp.Field<TextBox>(p, "LogTextBox").Text + string.Join("\n", TestApp.MessageBoxes);
        }

        private static string ListedFormat(Player p, string Name)
        {
            XmlDocument x = new XmlDocument();
            x.Load(Folder(p) + "\\RecordingsList.xml");
            XmlNode n = x.SelectSingleNode("Recordings/Recording[FileName=\"" + Name + "\"]/Format");
            return n == null ? null : n.InnerText;
        }

        [Theory]
        [InlineData("True", "a.mp3", "MP3", "MP3")]
        [InlineData("False", "a.wav", "GSM 6.10", "GSM")]
        public void CompressAndDecompressReplaceTheFileAndTheListFollows(string ToMp3, string Compressed, string Format, string Short)
        {
            TestApp.Install();
            Player p = TestApp.StartPlayer();
            try
            {
                IniFile.WriteString(AppVars.USERS_FILE, AppVars.User, "CompressToMP3", ToMp3);
                MakeRecording(p, "a.wav", 2);
                TestApp.BoxAnswer = DialogResult.Yes;
                Select(p, "a.wav");
                TestApp.Click(p, "compressToolStripMenuItem_Click");
                RunTasks();
                Assert.True(File.Exists(Folder(p) + "\\" + Compressed) && WavFunctions.GetAudioFileFormat(Folder(p) + "\\" + Compressed) == Format, Log(p));
                Assert.Equal(Compressed == "a.mp3", !File.Exists(Folder(p) + "\\a.wav"));
                Assert.Equal(Short, Select(p, Compressed).Cells["Format"].Value);
                Assert.Equal(Format, ListedFormat(p, Compressed));

                TestApp.Click(p, "decompressToolStripMenuItem_Click");
                RunTasks();
                Assert.Equal("CCITT u-Law", WavFunctions.GetAudioFileFormat(Folder(p) + "\\a.wav"));
                Assert.False(File.Exists(Folder(p) + "\\a.mp3"));
                Assert.Equal("WAV", Select(p, "a.wav").Cells["Format"].Value);
                Assert.Equal("CCITT u-Law", ListedFormat(p, "a.wav"));
                Assert.Empty(TestApp.MessageBoxes.FindAll(s => s.Contains("ail")));
            }
            finally
            {
                p.Dispose();
            }
        }
    }
}
