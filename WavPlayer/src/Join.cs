/*
 * Lets the user order a set of recordings and joins them into one u-Law WAV file plus an INF file
 * that merges their bookmarks and comments. The list box mirrors the recordings array row for row.
 * The move and remove handlers edit that array and then rebuild the list. JoinBtn_Click reads the
 * array in its current order and does all of the work in one pass: it checks the name, converts
 * each recording and appends its samples, patches the header sizes, and writes the INF file. The
 * Join button's Enabled state also serves as the busy flag that blocks edits while a join runs.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace WavPlayer
{
    /// <summary>
    /// Lets the user reorder or remove recordings, then writes them as one WAV file under the given
    /// folder plus a matching INF file with merged bookmarks and comments.
    /// </summary>
    public class Join : Form
    {
        private IContainer components = null;
        /// <summary>
        /// Stored as passed in, so reordering writes into the caller's array; removal swaps in a
        /// new array.
        /// </summary>
        private RecordingFile[] m_arfRecordingFiles;
        /// <summary>
        /// Folder that holds the source recordings and receives the joined files; a backslash is
        /// placed between it and each name.
        /// </summary>
        private string m_sPath;
        private ListBox FilesList;
        private TextBox OutputFileNameTextBox;
        private PictureBox MoveUpBtn;
        private PictureBox MoveDownBtn;
        private PictureBox PlayStopBtn;
        private PictureBox JoinBtn;
        private Label label1;
        private ProgressBar progressBar1;
        private PictureBox RemoveBtn;

        /// <summary>
        /// FileName values are taken as relative to Path; the join prefixes Path to each of them.
        /// </summary>
        public Join(RecordingFile[] RecordingFiles, string Path)
        {
            this.m_arfRecordingFiles = RecordingFiles;
            this.m_sPath = Path;
            // Builds the controls and wires the click and Load handlers, so the list exists before
            // Join_Load fills it.
            this.InitializeComponent();
        }

        /// <summary>
        /// Runs once before the form is first shown: it applies design and strings to the controls
        /// and then fills the list.
        /// </summary>
        private void Join_Load(object sender, EventArgs e)
        {
            Design.ProcessDesign(this);
            Design.ProcessStrings(this, null);
            this.LoadItems();
        }

        /// <summary>
        /// List rows are rebuilt in array order, so a list index always equals an array index.
        /// </summary>
        private void LoadItems()
        {
            // Cleared first, because this runs again after every move or removal and would
            // otherwise add rows twice.
            this.FilesList.Items.Clear();
            for (int i = 0; i < this.m_arfRecordingFiles.Length; i++)
            {
                // Only the bare name is shown, e.g. a FileName of C:\rec\a.wav appears as a.wav.
                this.FilesList.Items.Add(new FileInfo(this.m_arfRecordingFiles[i].FileName).Name);
            }
        }

        /// <summary>
        /// Swaps the selected recording with the one above it, in both the array and the list.
        /// </summary>
        private void MoveUpBtn_Click(object sender, EventArgs e)
        {
            // Index 0 is excluded because the top row has nothing above it; -1 (no selection) also
            // fails this test.
            if (FilesList.SelectedIndex > 0 && JoinBtn.Enabled)
            {
                // Saved because LoadItems clears the list, which drops the selection.
                int iInd = FilesList.SelectedIndex;

                RecordingFile recTmp = m_arfRecordingFiles[FilesList.SelectedIndex - 1];
                m_arfRecordingFiles[FilesList.SelectedIndex - 1] = m_arfRecordingFiles[FilesList.SelectedIndex];
                m_arfRecordingFiles[FilesList.SelectedIndex] = recTmp;

                LoadItems();

                // Reselects the moved row at its new place so repeated clicks keep moving the same
                // recording, e.g. row 2 becomes row 1.
                FilesList.SelectedIndex = iInd - 1;
            }
        }

        /// <summary>
        /// Mirror of MoveUpBtn_Click: swaps the selected recording with the one below it.
        /// </summary>
        private void MoveDownBtn_Click(object sender, EventArgs e)
        {
            if (this.FilesList.SelectedIndex >= 0 && this.JoinBtn.Enabled)
            {
                // The last row has nothing below it, so it is left where it is.
                if (this.FilesList.SelectedIndex < (this.FilesList.Items.Count - 1))
                {
                    int selectedIndex = this.FilesList.SelectedIndex;
                    RecordingFile file = this.m_arfRecordingFiles[this.FilesList.SelectedIndex + 1];
                    this.m_arfRecordingFiles[this.FilesList.SelectedIndex + 1] = this.m_arfRecordingFiles[this.FilesList.SelectedIndex];
                    this.m_arfRecordingFiles[this.FilesList.SelectedIndex] = file;
                    this.LoadItems();
                    // Selection follows the moved recording, e.g. row 1 becomes row 2.
                    this.FilesList.SelectedIndex = selectedIndex + 1;
                }
            }
        }

        /// <summary>
        /// Removing down to fewer than two recordings closes the form, since nothing remains to
        /// join. Like moving, it does nothing while a join runs, when the Join button is disabled.
        /// </summary>
        private void RemoveBtn_Click(object sender, EventArgs e)
        {
            if (this.FilesList.SelectedIndex >= 0 && this.JoinBtn.Enabled)
            {
                // One slot shorter than before, because exactly one entry at SelectedIndex is
                // skipped.
                RecordingFile[] arfRemaining = new RecordingFile[this.m_arfRecordingFiles.Length - 1];
                // Next free slot in the new array; it trails i by one once the selected entry has
                // been passed.
                int nNext = 0;
                for (int i = 0; i < this.m_arfRecordingFiles.Length; i++)
                {
                    if (i != this.FilesList.SelectedIndex)
                    {
                        arfRemaining[nNext] = this.m_arfRecordingFiles[i];
                        nNext++;
                    }
                }

                this.m_arfRecordingFiles = arfRemaining;
                this.LoadItems();

                // With three recordings, one removal leaves two and the form stays open; a second
                // removal leaves one and closes it.
                if (this.m_arfRecordingFiles.Length < 2)
                {
                    this.Close();
                }
            }
        }

        /// <summary>
        /// Does the whole join in one pass. It checks the name and builds the output path, appends
        /// each recording's u-Law samples after one fixed header, patches the header sizes, and
        /// then writes the merged INF file. After any attempt that gets past the name checks, the
        /// form closes.
        /// </summary>
        private void JoinBtn_Click(object sender, EventArgs e)
        {
            // Disabled for the whole run, so a second click cannot start another join; each early
            // exit enables it again.
            this.JoinBtn.Enabled = false;
            // Only a bare name is accepted; a dot is rejected too, since ".wav" is appended below.
            if ((this.OutputFileNameTextBox.Text.IndexOf('\\') > -1) || (this.OutputFileNameTextBox.Text.IndexOf('/') > -1) || (this.OutputFileNameTextBox.Text.IndexOf('.') > -1))
            {
                // The prompt text comes from the strings file, section Join.
                MessageBox.Show(IniFile.GetString(AppVars.STRINGS_FILE, "Join", "PleaseEnterFileNotPath"));
                this.JoinBtn.Enabled = true;
            }
            else
            {
                try
                {
                    int index;
                    // An empty array returns at once, with the button enabled again and the form
                    // left open.
                    if (this.m_arfRecordingFiles.Length < 1)
                    {
                        this.JoinBtn.Enabled = true;
                        return;
                    }
                    else
                    {
                        // An empty name skips to the else branch below, which re-enables the
                        // button and returns without closing the form.
                        if (this.OutputFileNameTextBox.Text != "")
                        {
                            // With no prefix set the result is just "-", which is cleared so the
                            // name does not begin with a dash.
                            string sPrefix = IniFile.GetString(AppVars.USERS_FILE, AppVars.User, "UserRecordingPrefix", "") + "-";
                            if (sPrefix == "-")
                            {
                                sPrefix = "";
                            }
                            if (this.OutputFileNameTextBox.Text != "")
                            {
                                // With Path D:\rec, prefix ab and name call, the result is
                                // D:\rec\ab-call.wav.
                                string sOutputFile = this.m_sPath + @"\" + sPrefix + this.OutputFileNameTextBox.Text + @".wav";
                                // An existing file is never overwritten; the user can change the
                                // name and click again.
                                if (File.Exists(sOutputFile))
                                {
                                    MessageBox.Show(IniFile.GetString(AppVars.STRINGS_FILE, "Join", "FileAlreadyExists"));
                                    this.JoinBtn.Enabled = true;
                                    return;
                                }
                                // Summed source sizes are the denominator of the progress bar.
                                long nTotalLength = 0L;
                                // Runs before the output file is created, so a source that is
                                // already gone makes FileInfo.Length throw here, and the outer
                                // catch reports it and closes the form.
                                int nFile = 0;
                                while (nFile < this.m_arfRecordingFiles.Length)
                                {
                                    // Rewrites each FileName in place to a full path from its bare
                                    // name, so a retry after an early return prefixes the folder once.
                                    this.m_arfRecordingFiles[nFile].FileName = this.m_sPath + @"\" + new FileInfo(this.m_arfRecordingFiles[nFile].FileName).Name;
                                    nTotalLength += new FileInfo(this.m_arfRecordingFiles[nFile].FileName).Length;
                                    nFile++;
                                }
                                
                                // Declared outside the try blocks so the later blocks can use
                                // them; writerInf starts as null so the catch below can tell
                                // whether it was opened.
                                BinaryWriter writer;
                                FileStream output;
                                TextWriter writerInf = null;
                                try 
                                {
                                    // FileMode.Create would replace an existing file, but the
                                    // existence check above has already ruled that out.
                                    output = new FileStream(sOutputFile, FileMode.Create);
                                    writer = new BinaryWriter(output);
                                    // The fixed header comes first; its size fields are patched
                                    // once all data is written.
                                    writer.Write(USBRecorder.USBRecorder.WavULawHeader);
                                }
                                catch (Exception)
                                {
                                    // %FILE% in the message is replaced by the full output path.
                                    MessageBox.Show(IniFile.GetString(AppVars.STRINGS_FILE, "Join", "InvalidFileName").Replace("%FILE%", sOutputFile));
                                    this.JoinBtn.Enabled = true;
                                    return;
                                }
                                try
                                {   
                                    // Holds each recording's length in seconds, in join order; the
                                    // INF loop later adds these up as time offsets.
                                    double[] adSeconds = new double[this.m_arfRecordingFiles.Length];
                                    for (index = 0; index < this.m_arfRecordingFiles.Length; index++)
                                    {
                                        // On a missing source the partial output is closed and
                                        // deleted and the form stays open for another try.
                                        if (!File.Exists(this.m_arfRecordingFiles[index].FileName))
                                        {
                                            MessageBox.Show(IniFile.GetString(AppVars.STRINGS_FILE, "Join", "FileMissing").Replace("%FILE%", this.m_arfRecordingFiles[index].FileName));
                                            try
                                            {
                                                // Closing the writer closes its stream too, which
                                                // must happen before the file can be deleted; any
                                                // failure here is ignored.
                                                writer.Close();
                                                File.Delete(sOutputFile);
                                            }
                                            catch (Exception)
                                            {
                                            }
                                            this.JoinBtn.Enabled = true;
                                            return;
                                        }

                                        string fileName = this.m_arfRecordingFiles[index].FileName;
                                        // The returned format name is compared against fixed
                                        // strings: u-Law is used as it is, and every other format
                                        // is converted.
                                        string audioFileFormat = WavFunctions.GetAudioFileFormat(this.m_arfRecordingFiles[index].FileName);
                                        // Recordings not already u-Law are decoded to PCM, from
                                        // MP3 or otherwise as GSM, then encoded to u-Law in
                                        // temporary files.
                                        if (audioFileFormat != "CCITT u-Law")
                                        {
                                            // Both temporary names come from Path.GetTempFileName,
                                            // which creates an empty file for each.
                                            string tempFileName = Path.GetTempFileName();
                                            string outFileName = Path.GetTempFileName();
                                            if (audioFileFormat == "MP3")
                                            {
                                                WavFunctions.MP32PCM(fileName, tempFileName);
                                            }
                                            else
                                            {
                                                WavFunctions.GSM2PCM(fileName, tempFileName);
                                            }
                                            // PCM2ULAW reports success as a bool; on failure the
                                            // partial joined file is closed and deleted.
                                            if (!WavFunctions.PCM2ULAW(tempFileName, outFileName))
                                            {
                                                // The section name is the form's Name, which is
                                                // Join.
                                                MessageBox.Show(IniFile.GetString(AppVars.STRINGS_FILE, this.Name, "DecompressionFailed"));
                                                try
                                                {
                                                    writer.Close();
                                                    File.Delete(sOutputFile);
                                                }
                                                catch (Exception)
                                                {
                                                }
                                                this.JoinBtn.Enabled = true;
                                                return;
                                            }
                                            File.Delete(tempFileName);
                                            // From here on the converted copy is read in place of
                                            // the source.
                                            fileName = outFileName;
                                            // Swaps the source size in the progress total for the
                                            // converted size, so the percentage follows the bytes
                                            // actually written.
                                            nTotalLength += new FileInfo(fileName).Length - new FileInfo(this.m_arfRecordingFiles[index].FileName).Length;
                                        }
                                        // The whole recording is read into memory before its
                                        // samples are appended.
                                        byte[] bytes = File.ReadAllBytes(fileName);
                                        // Only a converted temporary copy differs from the source
                                        // path, so only that copy is deleted; source recordings
                                        // stay.
                                        if (fileName != this.m_arfRecordingFiles[index].FileName)
                                        {
                                            File.Delete(fileName);
                                        }

                                        // Each input's own 58-byte header is dropped and only its
                                        // sample data is appended.
                                        writer.Write(bytes, 58, bytes.Length - 58);
                                        // At 8000 one-byte samples per second, a 160,058-byte
                                        // input gives 160,000 data bytes, which is 20 seconds.
                                        adSeconds[index] = (bytes.Length - 58) / 8000.0;
                                        // Capped at 100 in case the written total passes the
                                        // estimate.
                                        this.progressBar1.Value = Math.Min(Convert.ToInt32(writer.BaseStream.Length * 100.0 / nTotalLength), 100);
                                        // Lets the bar repaint and input run mid-join; the move
                                        // and remove handlers still do nothing because the Join
                                        // button is disabled.
                                        Application.DoEvents();
                                    }

                                    // RIFF chunk size is the file length minus the 8 bytes of the
                                    // RIFF id and size field.
                                    writer.Seek(4, SeekOrigin.Begin);
                                    // E.g. an 80,058-byte file gets a RIFF size of 80,050.
                                    writer.Write((int)(writer.BaseStream.Length - 8L));

                                    // Offsets 46 and 54 both receive the data length, which is the
                                    // file length less the 58-byte header; e.g. a 80,058-byte file
                                    // gives 80,000.
                                    writer.Seek(46, SeekOrigin.Begin);
                                    writer.Write((int)(writer.BaseStream.Length - 58L));

                                    writer.Seek(54, SeekOrigin.Begin);
                                    writer.Write((int)(writer.BaseStream.Length - 58L));

                                    // The writer is closed before the INF is written, so the
                                    // FileInfo length read for the duration below sees the whole
                                    // file.
                                    writer.Close();

                                    output.Close();
                                    output.Dispose();

                                    // The INF file shares the WAV's name and folder, differing
                                    // only in extension.
                                    string sInfFile = sOutputFile.Replace(new FileInfo(sOutputFile).Extension, ".inf");
                                    writerInf = File.CreateText(sInfFile);
                                    DateTime now = DateTime.Now;
                                    // Date written as MM/dd/yy HH:mm:ss with zero padding, e.g.
                                    // 03/07/24 09:05:02.
                                    string sDate = now.Month.ToString().PadLeft(2, '0') + @"/" + now.Day.ToString().PadLeft(2, '0') + @"/" + now.Year.ToString().Substring(2) + " " + now.Hour.ToString().PadLeft(2, '0') + ":" + now.Minute.ToString().PadLeft(2, '0') + ":" + now.Second.ToString().PadLeft(2, '0');
                                    // Duration assumes one byte per sample at 8000 per second:
                                    // 80,000 data bytes give 10 seconds.
                                    string sInfHeader = @"{FileName " + this.OutputFileNameTextBox.Text + @"} {Date " + sDate + @"} {Xfrom " + this.m_arfRecordingFiles[0].Type + @"} {User " + AppVars.User + @"} {Tm [" + GeneralFunctions.SecondsToTimeString((new FileInfo(sOutputFile).Length - 58L) / 8000.0, true) + "]}";
                                    // Keeps the new WAV path in the shared AppVars.Temp after the
                                    // join.
                                    AppVars.Temp = sOutputFile;
                                    writerInf.WriteLine(sInfHeader);
                                    writerInf.WriteLine("{Subject }{Source }");
                                    // Bookmarks and comments are built in two separate strings, so
                                    // in the output every bookmark comes before every comment,
                                    // whatever order the sources used.
                                    string sBookmarks = "<Begin Bookmarks and Comments>\r\n";
                                    string sComments = "<Begin Comments Body>\r\n";
                                    double dOffsetSeconds = 0.0;
                                    // Each source INF has its bookmark and comment times moved by
                                    // the length of the recordings that come before it in join
                                    // order.
                                    for (int i = 0; i < this.m_arfRecordingFiles.Length; i++)
                                    {
                                        // Each source's INF file sits next to it with the same
                                        // name and an .inf extension.
                                        string sSourceInfFile = this.m_arfRecordingFiles[i].FileName.Replace(new FileInfo(this.m_arfRecordingFiles[i].FileName).Extension, ".inf");
                                        if (File.Exists(sSourceInfFile))
                                        {
                                            TextReader reader = File.OpenText(sSourceInfFile);
                                            // Split on LF with any CR removed afterwards, so both
                                            // CRLF and LF files are read.
                                            string[] asLines = reader.ReadToEnd().Split(new char[] { '\n' });
                                            reader.Close();
                                            for (index = 0; index < asLines.Length; index++)
                                            {
                                                asLines[index] = asLines[index].Replace("\r", "").Replace("\n", "");
                                            }
                                            for (index = 0; index < asLines.Length; index++)
                                            {
                                                string sText;
                                                // Only lines that begin with {Bookmark are taken;
                                                // other lines of the source INF, such as its header,
                                                // are dropped.
                                                if (asLines[index].IndexOf("{Bookmark") == 0)
                                                {
                                                    // The time is the number between the first '[' and
                                                    // the following ']'; Convert.ToInt32 throws on any
                                                    // other text, ending the join in the catch below.
                                                    string sTime = asLines[index].Substring(asLines[index].IndexOf('[') + 1);
                                                    sTime = sTime.Substring(0, sTime.IndexOf(']'));
                                                    sTime = sTime.Trim();
                                                    int nTime = Convert.ToInt32(sTime);
                                                    // Convert.ToInt32 rounds the double offset to the
                                                    // nearest whole second, and halves go to the even
                                                    // neighbour, e.g. 12.5 gives 12 and 13.5 gives 14.
                                                    nTime += Convert.ToInt32(dOffsetSeconds);
                                                    // Everything after the first ']' is kept unchanged
                                                    // as the bookmark text.
                                                    sText = asLines[index].Substring(asLines[index].IndexOf(']') + 1);
                                                    // Bookmark times are right-aligned to width six in
                                                    // the merged file.
                                                    sBookmarks = sBookmarks + @"{Bookmark @ [" + Convert.ToString(nTime).PadLeft(6, ' ') + "]" + sText + "\r\n";
                                                }
                                                // A comment line starts a block whose body is copied
                                                // line by line below.
                                                if (asLines[index].IndexOf("<Comment") == 0)
                                                {
                                                    string sTime = asLines[index].Substring(asLines[index].IndexOf('[') + 1);
                                                    sTime = sTime.Substring(0, sTime.IndexOf(']'));
                                                    sTime = sTime.Trim();
                                                    int nTime = Convert.ToInt32(sTime);
                                                    nTime += Convert.ToInt32(dOffsetSeconds);
                                                    // Collects the comment body with CRLF endings to
                                                    // match the rest of the merged file.
                                                    sText = "";
                                                    // Collects every line after the comment header up to
                                                    // and including "<End>", or to the end of the file
                                                    // when "<End>" is missing.
                                                    while ((asLines[index] != "<End>") && (index < (asLines.Length - 1)))
                                                    {
                                                        // index is the loop counter of the outer scan, so
                                                        // the body lines are consumed here and not scanned
                                                        // again as bookmarks or comments.
                                                        index++;
                                                        sText = sText + asLines[index] + "\r\n";
                                                    }
                                                    // The new header keeps only the shifted time; any
                                                    // text after ']' on the source header line is not
                                                    // copied.
                                                    sComments = sComments + "<Comment @ [" + Convert.ToString(nTime).PadLeft(6, ' ') + "]>\r\n";
                                                    sComments = sComments + sText;
                                                }
                                            }
                                        }
                                        // Offset grows by each recording's u-Law data written above,
                                        // whether or not it has an INF file.
                                        dOffsetSeconds += adSeconds[i];
                                    }
                                    // Both sections are written only after every source has been
                                    // read, bookmarks first.
                                    writerInf.Write(sBookmarks);
                                    writerInf.Write(sComments);

                                    writerInf.Close();
                                }
                                catch (Exception ex)
                                {
                                    // The merged INF keeps the lines written before the error.
                                    if (writerInf != null)
                                    {
                                        // Closing flushes what was written so far and releases the
                                        // INF file; the form then closes below.
                                        writerInf.Close();
                                    }
                                    // The exception's message is appended to the localized error
                                    // text.
                                    MessageBox.Show(IniFile.GetString(AppVars.STRINGS_FILE, "Join", "JoinGenericError") + ex.Message);
                                }
                            }
                        }
                        else
                        {
                            // Reached only for an empty name; the form stays open for another try.
                            this.JoinBtn.Enabled = true;
                            return;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Catches errors from the size pass and anything else thrown outside the inner
                    // try, and shows the exception's message.
                    MessageBox.Show(IniFile.GetString(AppVars.STRINGS_FILE, "Join", "JoinGenericError") + ex.Message);
                }
                // Reached after success or any error caught here, so the form always closes once a
                // join was attempted.
                this.Close();
            }
        }

        /// <summary>
        /// Disposes the components container when it has been set, then the form's own resources
        /// through the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates, places and wires the controls; the move, remove and join images get click
        /// handlers, and the form's Load event runs Join_Load.
        /// </summary>
        private void InitializeComponent()
        {
            this.FilesList = new System.Windows.Forms.ListBox();
            this.OutputFileNameTextBox = new System.Windows.Forms.TextBox();
            this.MoveUpBtn = new System.Windows.Forms.PictureBox();
            this.MoveDownBtn = new System.Windows.Forms.PictureBox();
            this.PlayStopBtn = new System.Windows.Forms.PictureBox();
            this.JoinBtn = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.RemoveBtn = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.MoveUpBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MoveDownBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PlayStopBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.JoinBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RemoveBtn)).BeginInit();
            this.SuspendLayout();
            // 
            // FilesList
            // 
            this.FilesList.FormattingEnabled = true;
            this.FilesList.Location = new System.Drawing.Point(12, 12);
            this.FilesList.Name = "FilesList";
            this.FilesList.Size = new System.Drawing.Size(230, 173);
            this.FilesList.TabIndex = 0;
            // 
            // OutputFileNameTextBox
            // 
            this.OutputFileNameTextBox.Location = new System.Drawing.Point(76, 192);
            this.OutputFileNameTextBox.Name = "OutputFileNameTextBox";
            this.OutputFileNameTextBox.Size = new System.Drawing.Size(166, 20);
            this.OutputFileNameTextBox.TabIndex = 1;
            // 
            // MoveUpBtn
            // 
            this.MoveUpBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.MoveUpBtn.BackColor = System.Drawing.Color.Transparent;
            this.MoveUpBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.MoveUpBtn.Location = new System.Drawing.Point(248, 12);
            this.MoveUpBtn.Name = "MoveUpBtn";
            this.MoveUpBtn.Size = new System.Drawing.Size(32, 32);
            this.MoveUpBtn.TabIndex = 7;
            this.MoveUpBtn.TabStop = false;
            this.MoveUpBtn.Click += new System.EventHandler(this.MoveUpBtn_Click);
            // 
            // MoveDownBtn
            // 
            this.MoveDownBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.MoveDownBtn.BackColor = System.Drawing.Color.Transparent;
            this.MoveDownBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.MoveDownBtn.Location = new System.Drawing.Point(248, 50);
            this.MoveDownBtn.Name = "MoveDownBtn";
            this.MoveDownBtn.Size = new System.Drawing.Size(32, 32);
            this.MoveDownBtn.TabIndex = 7;
            this.MoveDownBtn.TabStop = false;
            this.MoveDownBtn.Click += new System.EventHandler(this.MoveDownBtn_Click);
            // 
            // PlayStopBtn
            // 
            this.PlayStopBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.PlayStopBtn.BackColor = System.Drawing.Color.Transparent;
            this.PlayStopBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.PlayStopBtn.Location = new System.Drawing.Point(248, 153);
            this.PlayStopBtn.Name = "PlayStopBtn";
            this.PlayStopBtn.Size = new System.Drawing.Size(32, 32);
            this.PlayStopBtn.TabIndex = 7;
            this.PlayStopBtn.TabStop = false;
            this.PlayStopBtn.Visible = false;
            // 
            // JoinBtn
            // 
            this.JoinBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.JoinBtn.BackColor = System.Drawing.Color.Transparent;
            this.JoinBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.JoinBtn.Location = new System.Drawing.Point(210, 218);
            this.JoinBtn.Name = "JoinBtn";
            this.JoinBtn.Size = new System.Drawing.Size(32, 32);
            this.JoinBtn.TabIndex = 7;
            this.JoinBtn.TabStop = false;
            this.JoinBtn.Click += new System.EventHandler(this.JoinBtn_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 195);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(61, 13);
            this.label1.TabIndex = 8;
            this.label1.Text = "Output File:";
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(0, 258);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(284, 23);
            this.progressBar1.TabIndex = 9;
            // 
            // RemoveBtn
            // 
            this.RemoveBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.RemoveBtn.BackColor = System.Drawing.Color.Transparent;
            this.RemoveBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.RemoveBtn.Location = new System.Drawing.Point(248, 88);
            this.RemoveBtn.Name = "RemoveBtn";
            this.RemoveBtn.Size = new System.Drawing.Size(32, 32);
            this.RemoveBtn.TabIndex = 7;
            this.RemoveBtn.TabStop = false;
            this.RemoveBtn.Click += new System.EventHandler(this.RemoveBtn_Click);
            // 
            // Join
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 281);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.JoinBtn);
            this.Controls.Add(this.PlayStopBtn);
            this.Controls.Add(this.RemoveBtn);
            this.Controls.Add(this.MoveDownBtn);
            this.Controls.Add(this.MoveUpBtn);
            this.Controls.Add(this.OutputFileNameTextBox);
            this.Controls.Add(this.FilesList);
            this.Name = "Join";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Join";
            this.Load += new System.EventHandler(this.Join_Load);
            ((System.ComponentModel.ISupportInitialize)(this.MoveUpBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MoveDownBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PlayStopBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.JoinBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RemoveBtn)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
