/*
 * Keeps the player's recordings list, the bookmark sidecar files and the grids that show them in
 * step. Each audio file may have a same-named .inf sidecar. It holds a header, "{Bookmark @
 * [seconds] title}" lines and, after "<Begin Comments Body>", comment blocks closed by "<End>";
 * LoadBookmarks parses it into BookmarksGrid and SaveINF writes the grid back in that layout. Rows
 * of PlaylistGrid are backed by RecordingsList.xml in the folder m_sPath, which removing or
 * renaming a file edits with bounded retries while it is locked. LoadRow sets m_grLoadedRow and
 * m_sLoadedFile, which SaveINF, SaveRow and RemoveFile read later, and work that may arrive off
 * the UI thread reaches the controls through BeginInvoke.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Security.Permissions;
using System.Threading;
using System.IO;
using System.Net.Mail;
using System.Xml;
using System.Management;

namespace WavPlayer
{
    public partial class Player : Form
    { 
        /// <summary>
        /// Runs for the file watcher's change events. The audio file is found by swapping the
        /// changed file's extension, first for .wav and then for .mp3, so a change to any
        /// same-named file leads to its recording; at most one of the two is queued.
        /// </summary>
        private void fswListWatcher_Changed(object sender, FileSystemEventArgs e)
        {
            // Update the list of recordings and reload the opened file, if appropriate

            // Only do this if the file has more than a few bytes or it might be locked
            if ((new FileInfo(e.FullPath)).Length > 0)
            {
                // Update the list of recordings
                if (File.Exists(e.FullPath.Replace((new FileInfo(e.FullPath)).Extension, ".wav")))
                {
                    // Watcher events may be raised off the UI thread, so the list and grid update
                    // is queued to the form's thread with BeginInvoke and runs later, not before
                    // this handler returns.
                    AddSingleFileToXMLListDelegate del = new AddSingleFileToXMLListDelegate(AddSingleFileToXMLList);
                    this.BeginInvoke(del, new object[] { m_sPath + "\\RecordingsList.xml", e.FullPath.Replace((new FileInfo(e.FullPath)).Extension, ".wav"), this.PlaylistGrid });
                }
                else
                {
                    // Reached only when no .wav file exists; if neither exists nothing is queued.
                    if (File.Exists(e.FullPath.Replace((new FileInfo(e.FullPath)).Extension, ".mp3")))
                    {
                        AddSingleFileToXMLListDelegate del = new AddSingleFileToXMLListDelegate(AddSingleFileToXMLList);
                        this.BeginInvoke(del, new object[] { m_sPath + "\\RecordingsList.xml", e.FullPath.Replace((new FileInfo(e.FullPath)).Extension, ".mp3"), this.PlaylistGrid });
                    }
                }
            }
        }

        /// <summary>
        /// Fills BookmarksGrid from the audio file's .inf sidecar and then rewrites that sidecar
        /// from the grid. With no sidecar it returns before the clear, so the grid keeps its
        /// previous rows.
        /// </summary>
        private void LoadBookmarks(string AudioFile)
        {
            // If has bookmarks, it will have an .inf same name of file.
            string sINFFile = AudioFile.Replace((new FileInfo(AudioFile)).Extension, ".inf");

            if (!File.Exists(sINFFile))
                return;

            string[] sLines = null;
            bool Done = false;
            // Retries every 10 ms, with no limit on tries, until the read succeeds, for instance
            // while another process holds the file open; DoEvents keeps the window responsive
            // meanwhile.
            while (!Done)
            {
                try
                {
                    sLines = File.ReadAllLines(sINFFile);
                    Done = true;
                }
                catch (Exception)
                {
                    Thread.Sleep(10);
                    Application.DoEvents();
                }
            }
            int iTm = 0;
            int iBeginBookmarks = 0;
            string sTitle = "";
            string sComment = "";
            string sTm = "";

            // Rows are cleared only after the sidecar has been read.
            BookmarksGrid.Rows.Clear();
            for (int i = 0; i < sLines.Length; i++)
            {
                // Header lines beginning "{Bookmark" or "{Comment" each become one row. For
                // "{Bookmark @ [   125] Intro}" the bracketed text trims to 125, and the title is
                // what follows "]" with one leading space dropped, up to "}", giving "Intro".
                if (sLines[i].IndexOf("{Bookmark") == 0 ||
                    sLines[i].IndexOf("{Comment") == 0)
                {
                    // parse bookmark
                    sTm = sLines[i].Substring(sLines[i].IndexOf('[') + 1);
                    sTm = sTm.Substring(0, sTm.IndexOf(']'));
                    sTm = sTm.Trim();
                    iTm = Convert.ToInt32(sTm);
                    sTitle = sLines[i].Substring(sLines[i].IndexOf("]") + 1);
                    if (sTitle[0] == ' ')
                        sTitle = sTitle.Substring(1);
                    sTitle = sTitle.Substring(0, sTitle.IndexOf('}'));
                    // Seconds become hh:mm:ss with two-digit fields: 125 gives "00:02:05", 3725
                    // gives "01:02:05". Hours are not wrapped, so 360000 seconds gives
                    // "100:00:00".
                    sTm = (iTm / 3600).ToString().PadLeft(2, '0') + ":" + (iTm % 3600 / 60).ToString().PadLeft(2, '0') + ":" + (iTm % 60).ToString().PadLeft(2, '0');
                    sComment = "";

                    // Searches for the comment whose time matches this bookmark. iBeginBookmarks
                    // keeps the index of "<Begin Comments Body>" once it is found, so later
                    // bookmarks start their search there instead of at the top; while it is still
                    // 0, no comment can match.
                    for (int j = iBeginBookmarks; j < sLines.Length; j++)
                    {
                        if (sLines[j].IndexOf("<Begin Comments Body>") > -1)
                            iBeginBookmarks = j;

                        if (iBeginBookmarks > 0)
                        {
                            // Find comment with the same time as the bookmark
                            if (sLines[j].IndexOf("<Comment") == 0 &&
                                sLines[j].IndexOf('[') > 0 &&
                                sLines[j].IndexOf(']') > 0)
                            {
                                // The bracketed text of "<Comment @ [   125]>" is trimmed and
                                // compared as a string with the bookmark's seconds, so "125"
                                // matches but a value written with leading zeros would not.
                                if (iTm.ToString() == sLines[j].Substring(0, sLines[j].IndexOf(']')).Substring(sLines[j].IndexOf('[') + 1).Trim())
                                {
                                    j++; // skip comment marker
                                    // Collects the lines after the marker up to the "<End>" line,
                                    // each ended with CRLF. The loop also stops at the file's last
                                    // line without reading it.
                                    while (j < sLines.Length - 1 && sLines[j].IndexOf("<End>") != 0)
                                    {
                                        sComment += sLines[j].Trim('\r', '\n') + "\r\n";      // Concatenate comment
                                        j++;
                                    }
                                    // Only the first matching comment block is used for a
                                    // bookmark.
                                    break;
                                }
                            }
                        }
                    }

                    BookmarksGrid.Rows.Add(sTm, sTitle, sComment);
                }

                // Parsing of rows stops at the comments body, so lines there never become rows
                // themselves.
                if (sLines[i].IndexOf("<Begin Comments Body>") > -1)
                    break;
            }

            // Rewrites the sidecar in SaveINF's layout from the rows just loaded. The null Type
            // and the current time only matter when no playlist row is loaded, since only that
            // branch reads them.
            SaveINF(AudioFile, null, DateTime.Now);

            // Rows are sorted by the hh:mm:ss text; the zero padding makes text order match time
            // order while hours stay two digits.
            BookmarksGrid.Sort(BookmarksGrid.Columns["BookmarkTime"], ListSortDirection.Ascending);
        }

        /// <summary>
        /// Writes the .inf sidecar for AudioFile from the text boxes and BookmarksGrid. The first
        /// line comes from the loaded playlist row when there is one; otherwise it is built from
        /// the file name, FileDateTime, Type and the current user. The second line holds subject
        /// and source, followed by the bookmark list and the comments body that LoadBookmarks reads
        /// back.
        /// </summary>
        private void SaveINF(string AudioFile, string Type, DateTime FileDateTime)
        {
            // If recording in progress do not save .inf file since the file will be locked
            if (RecordSimulation.Enabled)
                return;

            string sINFFile = AudioFile.Replace((new FileInfo(AudioFile)).Extension, ".inf");

            // Build the INF file
            string sINF = "";
            string[] TimeParts;
            int iTm;
            string TitleSeparator;
            string Description;

            // A row no longer in a grid has Index -1, so it counts as no row and the header is
            // built from the file instead.
            if (m_grLoadedRow != null && m_grLoadedRow.Index > -1)
            {
                sINF = sINF + "{FileName " + FileNameTextBox.Text + "} " +
                              "{Date " + m_grLoadedRow.Cells["Date"].Value.ToString() + "} " +
                              "{Xfrom " + m_grLoadedRow.Cells["Type"].Value.ToString() + "} " +
                              "{User " + m_grLoadedRow.Cells["User"].Value.ToString() + "} " +
                              "{Tm [" + m_grLoadedRow.Cells["Length"].Value.ToString() + "]}";
            }
            else
            {
                // Build some stuff that we wouldn't need if we were working from the list view
                // The name part follows the user prefix's '-', as LoadRow shows it; without a
                // prefix it is the whole name.
                string[] asName = (new FileInfo(AudioFile)).Name.Split('.')[0].Split('-');
                // Only the text before the first dot counts, so "a.b.wav" gives "a".
                sINF = sINF + "{FileName " + asName[asName.Length > 1 ? 1 : 0] + "} ";

                // Written as MM/dd/yy HH:mm:ss. Month, day and time come from FileDateTime, but
                // the two-digit year is the file's creation year minus 2000, so a creation year of
                // 2021 gives "21".
                sINF = sINF + "{Date " + FileDateTime.Month.ToString().PadLeft(2, '0') + "/" +
                              FileDateTime.Day.ToString().PadLeft(2, '0') + "/" +
                              ((new FileInfo(AudioFile)).CreationTime.Year - 2000).ToString().PadLeft(2, '0') + " " +
                              FileDateTime.Hour.ToString().PadLeft(2, '0') + ":" +
                              FileDateTime.Minute.ToString().PadLeft(2, '0') + ":" +
                              FileDateTime.Second.ToString().PadLeft(2, '0') + "} ";

                sINF = sINF + "{Xfrom " + Type + "} ";

                // The value passed to SecondsToTimeString is (file length - 58) / 8000.0, so an
                // 80,058-byte file gives 10.0.
                sINF = sINF + "{User " + AppVars.User + "} " +
                              "{Tm [" + GeneralFunctions.SecondsToTimeString(((new FileInfo(AudioFile)).Length - 58) / 8000.0, true) + "]}";
            }

            sINF += "\r\n";

            sINF = sINF + "{Subject " + SubjectTextBox.Text + "}" +
                          "{Source " + SourceTextBox.Text + "}";

            sINF += "\r\n";
            sINF += "<Begin Bookmarks and Comments>";
            sINF += "\r\n";
            // Rows whose time cell is null are skipped in both loops.
            for (int i = 0; i < BookmarksGrid.Rows.Count; i++)
            {
                if (BookmarksGrid.Rows[i].Cells["BookmarkTime"].Value != null)
                {
                    TimeParts = BookmarksGrid.Rows[i].Cells["BookmarkTime"].Value.ToString().Split(':');
                    // "00:02:05" becomes 2*60+5 = 125, padded to six characters as "   125". A
                    // title gets one separating space, so an empty title writes "{Bookmark @ [
                    // 125]}".
                    iTm = Convert.ToInt32(TimeParts[0]) * 3600 + Convert.ToInt32(TimeParts[1]) * 60 + Convert.ToInt32(TimeParts[2]);
                    TitleSeparator = "";
                    if (BookmarksGrid.Rows[i].Cells["BookmarkTitle"].Value.ToString() != "")
                        TitleSeparator = " ";

                    sINF += "{Bookmark @ [" + iTm.ToString().PadLeft(6, ' ') + "]" + TitleSeparator + BookmarksGrid.Rows[i].Cells["BookmarkTitle"].Value.ToString() + "}";
                    sINF += "\r\n";
                }
            }
            // The body marker is always written, even with no comments, and it ends the bookmark
            // list for LoadBookmarks.
            sINF += "<Begin Comments Body>\r\n";
            for (int i = 0; i < BookmarksGrid.Rows.Count; i++)
            {
                // Only rows with a non-empty comment get a block. Trailing line breaks are
                // trimmed, so each block ends with exactly one CRLF before "<End>".
                if (BookmarksGrid.Rows[i].Cells["BookmarkTime"].Value != null && 
                    BookmarksGrid.Rows[i].Cells["BookmarkComment"].Value != null &&
                    BookmarksGrid.Rows[i].Cells["BookmarkComment"].Value.ToString() != "")
                {
                    TimeParts = BookmarksGrid.Rows[i].Cells["BookmarkTime"].Value.ToString().Split(':');
                    iTm = Convert.ToInt32(TimeParts[0]) * 3600 + Convert.ToInt32(TimeParts[1]) * 60 + Convert.ToInt32(TimeParts[2]);
                    sINF += "<Comment @ [" + iTm.ToString().PadLeft(6, ' ') + "]>\r\n";
                    Description = BookmarksGrid.Rows[i].Cells["BookmarkComment"].Value.ToString();
                    sINF += Description.TrimEnd('\n', '\r') + "\r\n<End>";
                    sINF += "\r\n";
                }
            }

            bool bDone = false;
            int iRetries = 0;
            // Up to 10 write attempts, 100 ms apart; if all of them fail, the user sees a message.
            while (!bDone && iRetries < 10)
            {
                try
                {
                    File.WriteAllText(sINFFile, sINF);
                    bDone = true;
                }
                catch (Exception)
                {
                    iRetries++;
                    Application.DoEvents();
                    Thread.Sleep(100);
                }
            }
            if (!bDone)
                MessageBox.Show(IniFile.GetString(AppVars.STRINGS_FILE, "Errors", "FailedToSaveINF"), this.Text);
        }

        /// <summary>
        /// Passes one file to AddSingleFileToXMLList with the folder's list file and the playlist
        /// grid on the calling thread, unlike the queued call in the watcher handler.
        /// </summary>
        private void AddRowToList(string AudioFile)
        {
            AddSingleFileToXMLList(m_sPath + "\\RecordingsList.xml", AudioFile, this.PlaylistGrid);
        }

        /// <summary>
        /// Makes GridRow the loaded row, optionally opens its audio, fills the record fields and
        /// loads its bookmarks. With ActuallyLoadFile false the player is not touched, but the
        /// state fields, text boxes and bookmarks still change.
        /// </summary>
        private void LoadRow(DataGridViewRow GridRow, bool ActuallyLoadFile)
        {
            m_grLoadedRow = GridRow;
            m_sLoadedFile = m_sPath + "\\" + m_grLoadedRow.Cells["FileName"].Value.ToString();
            
            if (ActuallyLoadFile)
                LoadFile(m_sLoadedFile);

            // The part after the first '-' is shown as the name: "bob-meeting.wav" gives
            // "meeting". With more dashes only the second piece is kept, so "bob-a-b.wav" gives
            // "a".
            string sFileName = (new FileInfo(m_sPath + "\\" + m_grLoadedRow.Cells["FileName"].Value.ToString())).Name;
            sFileName = sFileName.Replace((new FileInfo(m_sPath + "\\" + m_grLoadedRow.Cells["FileName"].Value.ToString())).Extension, "");
            if (sFileName.IndexOf('-') > -1)
                sFileName = sFileName.Split('-')[1];

            FileNameTextBox.Text = sFileName;

            // "+" characters are dropped from the Type cell for this label.
            OriginalFileNameValue.Text = sFileName + " (RCD " + m_grLoadedRow.Cells["Type"].Value.ToString().Replace("+", "") + ", on " + m_grLoadedRow.Cells["Date"].Value.ToString() + ")";
            SubjectTextBox.Text = m_grLoadedRow.Cells["Subject"].Value.ToString();
            SourceTextBox.Text = m_grLoadedRow.Cells["Source"].Value.ToString();

            // LoadBookmarks ends by rewriting the sidecar from m_grLoadedRow and the subject and
            // source boxes, so it has to run after they are set above.
            LoadBookmarks(m_sLoadedFile);
        }

        /// <summary>
        /// Clears the tooltip label after DelayMSec with a timer of its own; overlapping calls each
        /// start a timer, and each one clears the label when it fires.
        /// </summary>
        private void HideToolTip(int DelayMSec)
        {
            System.Windows.Forms.Timer tTimer = new System.Windows.Forms.Timer();
            tTimer.Tick += new EventHandler(tTimer_Tick);
            tTimer.Interval = DelayMSec;
            tTimer.Start();
        }

        /// <summary>
        /// Disposing the timer stops it, which is what makes it fire only once.
        /// </summary>
        private void tTimer_Tick(object sender, EventArgs e)
        {
            ToolTipLabel.Text = "";
            System.Windows.Forms.Timer tTimer = (System.Windows.Forms.Timer)sender;
            tTimer.Dispose();
        }
        
        private void PlaylistGrid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Ignores header clicks, and double-clicks on a row whose column 1 cell is being
            // edited.
            if (e.RowIndex < 0 || PlaylistGrid.Rows[e.RowIndex].Cells[1].IsInEditMode)
                return;

            // Playback is refused while the USB recorder is recording; a message shows for 1.5
            // seconds instead.
            if (urUSBRecorder.Recording)
            {
                ToolTipLabel.Text = IniFile.GetString(AppVars.STRINGS_FILE, "General", "StopRecordingFirst");
                HideToolTip(1500);
                return;
            }

            if (e.RowIndex < 0)
                return;

            // Loads the row with its audio, starts playback and switches to the recording data
            // tab.
            LoadRow(PlaylistGrid.Rows[e.RowIndex], true);
            Play();
            TabControl.SelectedTab = RecDataTabPage;
        }

        /// <summary>
        /// Whether the dialog is confirmed or cancelled, its SelectedPath becomes the folder, the
        /// open file is closed with LoadFile(null) and the list is reloaded.
        /// </summary>
        private void ChooseBtn_Click(object sender, EventArgs e)
        {
            folderBrowserDialog1.SelectedPath = FolderTextBox.Text;
            folderBrowserDialog1.ShowDialog();
            FolderTextBox.Text = folderBrowserDialog1.SelectedPath;
            m_sPath = folderBrowserDialog1.SelectedPath;
            LoadFile(null);
            LoadFiles(true, false);
        }

        /// <summary>
        /// Adds a bookmark at PositionSeconds unless one with the same hh:mm:ss already exists;
        /// 3725 seconds gives "01:02:05". The new row has an empty title and no comment, and it is
        /// scrolled into view and selected alone.
        /// </summary>
        public void AddBookmark(int PositionSeconds)
        {
            if (!m_bSmallPlayer)
                MaximizeBtn_Click(null, null);

            TabControl.SelectedTab = RecDataTabPage;

            string TimeString = (PositionSeconds / 3600).ToString().PadLeft(2, '0') + ":" +
                                (PositionSeconds % 3600 / 60).ToString().PadLeft(2, '0') + ":" +
                                (PositionSeconds % 60).ToString().PadLeft(2, '0');

            for (int i = 0; i < BookmarksGrid.Rows.Count; i++)
            {
                if (BookmarksGrid.Rows[i].Cells["BookmarkTime"].Value.ToString() == TimeString)
                    return;
            }

            BookmarksGrid.FirstDisplayedScrollingRowIndex = BookmarksGrid.Rows.Add(TimeString, "");
            BookmarksGrid.ClearSelection();
            BookmarksGrid.Rows[BookmarksGrid.Rows.Count - 1].Selected = true;
        }

        private void BookmarksGrid_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            // Do nothing
        }

        private void BookmarksGrid_UserDeletedRow(object sender, DataGridViewRowEventArgs e)
        {

        }
        
        private void BookmarksGrid_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
        }

        /// <summary>
        /// Double-clicking a bookmark seeks there: "01:02:05" becomes 3725 seconds passed to
        /// Playlist_PositionSelected.
        /// </summary>
        private void BookmarksGrid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
                return;

            // Clicked, move to position
            string[] TimeParts = BookmarksGrid.Rows[e.RowIndex].Cells["BookmarkTime"].Value.ToString().Split(':');
            int Position = Convert.ToInt32(TimeParts[0]) * 3600 + 
                           Convert.ToInt32(TimeParts[1]) * 60 +
                           Convert.ToInt32(TimeParts[2]);
            
            Playlist_PositionSelected(Position);
        }

        /// <summary>
        /// Opens a new mail item with a fixed subject and body and the file attached by value at
        /// position 1 under its own name. Display(false) shows it without blocking this form.
        /// </summary>
        private void SendUsingOutlook(string FileName)
        {
            // Email
            Microsoft.Office.Interop.Outlook.Application oApp = new Microsoft.Office.Interop.Outlook.Application();

            // Create a new mail message.
            Microsoft.Office.Interop.Outlook.MailItem oMsg =
               (Microsoft.Office.Interop.Outlook.MailItem)oApp.CreateItem(Microsoft.Office.Interop.Outlook.OlItemType.olMailItem);
            oMsg.Subject = "Recording";
            oMsg.Body = "Listen to this!";
            int iPosition = 1;

            oMsg.Attachments.Add(FileName, Microsoft.Office.Interop.Outlook.OlAttachmentType.olByValue, iPosition, new FileInfo(FileName).Name);
            oMsg.Display(false);
        }

        private void emailUsingOutlookToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Both email handlers build one full path in m_sPath per selected row; they differ
            // only in the flag given to SendEmail, which is true for the Outlook item.
            string[] sFileNames = new string[PlaylistGrid.SelectedRows.Count];
            for (int i = 0; i < PlaylistGrid.SelectedRows.Count; i++)
            {
                sFileNames[i] = m_sPath + "\\" + PlaylistGrid.SelectedRows[i].Cells["FileName"].Value.ToString();
            }
            
            new SendEmail(sFileNames, true).Show();
        }

        private void emailToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string[] sFileNames = new string[PlaylistGrid.SelectedRows.Count];
            for (int i = 0; i < PlaylistGrid.SelectedRows.Count; i++)
            {
                sFileNames[i] = m_sPath + "\\" + PlaylistGrid.SelectedRows[i].Cells["FileName"].Value.ToString();
            }

            new SendEmail(sFileNames, false).Show();
        }

        /// <summary>
        /// Finds the playlist row whose FileName cell equals FileName's bare name, ignoring its
        /// folder, and removes it through the row overload. The row created here belongs to no
        /// grid, so its Index stays -1 and a missing match does nothing.
        /// </summary>
        private void RemoveFile(string FileName, bool NoConfirmNeeded, bool RemoveFromGrid)
        {
            DataGridViewRow grRow = new DataGridViewRow();

            for (int i = 0; i < PlaylistGrid.Rows.Count; i++)
            {
                if (PlaylistGrid.Rows[i].Cells["FileName"].Value.ToString() == (new FileInfo(FileName)).Name)
                {
                    grRow = PlaylistGrid.Rows[i];
                    break;
                }
            }

            if (grRow.Index > -1)
            {
                RemoveFile(grRow, NoConfirmNeeded, RemoveFromGrid);
            }
        }

        /// <summary>
        /// After confirmation, unless NoConfirmNeeded, deletes the audio file and its .inf sidecar
        /// and drops the file's Recording entry from RecordingsList.xml. If RemoveFromGrid is set,
        /// it also queues the row's removal from the playlist grid.
        /// </summary>
        private void RemoveFile(DataGridViewRow Row, bool NoConfirmNeeded, bool RemoveFromGrid)
        {
            if (NoConfirmNeeded || MessageBox.Show(IniFile.GetString(AppVars.STRINGS_FILE, this.Name, "RemoveFileConfirmationText"), IniFile.GetString(AppVars.STRINGS_FILE, this.Name, "RemoveFileConfirmationTitle"), MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                // If this is the open file, LoadFile("") is queued to the UI thread to close it
                // rather than run here.
                if (m_sPath + "\\" + Row.Cells["FileName"].Value.ToString() == m_sLoadedFile)
                {
                    LoadFileDelegate del = new LoadFileDelegate(LoadFile);
                    this.BeginInvoke(del, new object[] { "" });
                }

                string sAudioFile = m_sPath + "\\" + Row.Cells["FileName"].Value.ToString();
                if (File.Exists(sAudioFile))
                {
                    // The log entry is queued before the delete, so it is written even if
                    // File.Delete throws.
                    this.LogTextBox.BeginInvoke(new UpdateLog(AddToLog), new object[] { "File deleted: " + m_sPath + "\\" + Row.Cells["FileName"].Value.ToString() });
                    File.Delete(m_sPath + "\\" + Row.Cells["FileName"].Value.ToString());
                }

                if (File.Exists(sAudioFile.Replace((new FileInfo(sAudioFile)).Extension, ".inf")))
                    File.Delete(sAudioFile.Replace((new FileInfo(sAudioFile)).Extension, ".inf"));

                XmlDocument xmlList = new XmlDocument();
                bool Done = false;
                int iRetries = 0;
                // The list file is loaded and saved in loops of at most 10 tries, 100 ms apart,
                // while the shared file is locked or missing.
                while (!Done && iRetries++ < 10)
                {
                    try
                    {
                        xmlList.Load(m_sPath + "\\RecordingsList.xml");
                        Done = true;
                    }
                    catch (Exception ex)
                    {
                        Thread.Sleep(100);
                        Application.DoEvents();
                    }
                }

                // Matches the Recording element whose FileName child equals the bare file name;
                // RemoveAll clears its children before it is detached from its parent.
                XmlNode xnRecording = xmlList.SelectSingleNode("Recordings/Recording[FileName=\"" + (new FileInfo(sAudioFile)).Name + "\"]");

                if (xnRecording != null)
                {
                    xnRecording.RemoveAll();
                    xnRecording.ParentNode.RemoveChild(xnRecording);
                }

                Done = false;
                iRetries = 0;
                // Saving uses the same retry scheme as loading.
                while (!Done && iRetries++ < 10)
                {
                    try
                    {
                        xmlList.Save(m_sPath + "\\RecordingsList.xml");
                        Done = true;
                    }
                    catch (Exception ex)
                    {
                        Thread.Sleep(100);
                        Application.DoEvents();
                    }
                }

                // Queued with BeginInvoke, so the row leaves the grid only after the current UI
                // work returns.
                if (RemoveFromGrid)
                {
                    RemoveRowFromGrid del = new RemoveRowFromGrid(RemoveRow);
                    PlaylistGrid.BeginInvoke(del, new object[] { Row });
                }
            }
        }

        /// <summary>
        /// Delegate target for the queued row removal in RemoveFile.
        /// </summary>
        private void RemoveRow(DataGridViewRow grRow)
        {
            PlaylistGrid.Rows.Remove(grRow);
        }

        private void removeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (PlaylistGrid.SelectedRows.Count == 0)
                return;

            // A single selected row gets its own confirmation prompt and is removed from the grid
            // by RemoveFile.
            if (PlaylistGrid.SelectedRows.Count == 1)
            {
                RemoveFile(PlaylistGrid.SelectedRows[0], false, true);
                return;
            }

            if (MessageBox.Show(IniFile.GetString(AppVars.STRINGS_FILE, this.Name, "RemoveFilesConfirmationText"), IniFile.GetString(AppVars.STRINGS_FILE, this.Name, "RemoveFilesConfirmationTitle"), MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                // For several rows one prompt covers all of them. Files are removed without
                // further prompts and without touching the grid, and only after that are the rows
                // removed.
                for (int i = 0; i < PlaylistGrid.SelectedRows.Count; i++)
                {
                    RemoveFile(PlaylistGrid.SelectedRows[i], true, false);
                }

                // Goes backwards because each removal shrinks SelectedRows; going forwards would
                // skip rows or run past the end.
                for (int i = PlaylistGrid.SelectedRows.Count - 1; i >= 0; i--)
                {
                    PlaylistGrid.Rows.Remove(PlaylistGrid.SelectedRows[i]);
                }
            }
        }

        /// <summary>
        /// Writes TaskValue under TaskKey plus "." and the process id in the tasks file's "Tasks"
        /// section, unless an existing entry has the same first two '|' fields. "FTP|x.wav|True"
        /// therefore counts as a duplicate of "FTP|x.wav|False".
        /// </summary>
        private void AddToTaskList(string TaskKey, string TaskValue)
        {
            // Check if this file already exists in the list of tasks (maybe it didn't take this
            // time and the user is trying again).
            List<string> Keys = IniFile.GetKeys(AppVars.TASKS_FILE, "Tasks");
            if (Keys.Count > 0)
            {
                for (int i = 0; i < Keys.Count; i++)
                {
                    // Index [1] needs at least one '|' in every stored value and in TaskValue.
                    if (IniFile.GetString(AppVars.TASKS_FILE, "Tasks", Keys[i]).Split('|')[0] + "|" + IniFile.GetString(AppVars.TASKS_FILE, "Tasks", Keys[i]).Split('|')[1] ==
                        TaskValue.Split('|')[0] + "|" + TaskValue.Split('|')[1])
                    {
                        // This task is already in the tasks list, don't add it again.
                        return;
                    }
                }
            }

            IniFile.WriteString(AppVars.TASKS_FILE, "Tasks", TaskKey + "." + System.Diagnostics.Process.GetCurrentProcess().Id, TaskValue);
        }

        private void FTPSelectedFiles(bool DeleteAfter)
        {
            for (int i = 0; i < PlaylistGrid.SelectedRows.Count; i++)
            {
                // Ticks plus the loop index keep keys distinct even when several rows get the same
                // tick.
                string TaskKey = AppVars.User + "_" + DateTime.Now.Ticks + "_" + i;
                // Values take the form "FTP|<full path>|True" or "FTP|<full path>|False", with
                // DeleteAfter as the third field.
                string TaskValue = "FTP|" + m_sPath + "\\" + PlaylistGrid.SelectedRows[i].Cells["FileName"].Value.ToString() + "|" + DeleteAfter.ToString();
                AddToTaskList(TaskKey, TaskValue);
            }
        }

        private void fTPToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FTPSelectedFiles(false);
        }

        /// <summary>
        /// Renames the loaded recording when the name box differs from its name part, then replaces
        /// its entry in RecordingsList.xml. With bReload the grid is passed on and the list is
        /// reloaded; otherwise only the XML changes.
        /// </summary>
        private void SaveRow(bool bReload)
        {
            if (m_grLoadedRow == null)
                return;

            // Rename WAV file if required
            string sNewName = FileNameTextBox.Text;

            string sExistingPathAndFileName = new FileInfo(m_sPath + "\\" + m_grLoadedRow.Cells["FileName"].Value.ToString()).FullName;

            string sExistingFileName = (new FileInfo(sExistingPathAndFileName)).Name;
            sExistingFileName = sExistingFileName.Replace((new FileInfo(sExistingPathAndFileName)).Extension, "");
            // The name part starts after the user prefix's '-', if there is one.
            int iNamePartStart = sExistingPathAndFileName.Length - (new FileInfo(sExistingPathAndFileName)).Name.Length + sExistingFileName.IndexOf('-') + 1;
            DataGridViewRow loadedRow = m_grLoadedRow;
            if (sExistingFileName.IndexOf('-') > -1)
                sExistingFileName = sExistingFileName.Split('-')[1];

            // An empty box or an unchanged name part skips the rename.
            if (FileNameTextBox.Text != "" && FileNameTextBox.Text != sExistingFileName)
            {
                // The position is kept only while playing, so the file can be reopened at the same
                // point; -1 means it was not playing.
                double dPos = -1;
                if (wpWavPlayer.Playing)
                    dPos = wpWavPlayer.Position;
                
                // Close current file and rename
                Playlist_FileSelected(null);

                // The new path replaces only the name part of the file name. If the move fails,
                // the old name and path are kept and the rest of the method uses them.
                string sNewPathAndFileName = sExistingPathAndFileName.Remove(iNamePartStart, sExistingFileName.Length).Insert(iNamePartStart, sNewName);
                try
                {
                    File.Move(sExistingPathAndFileName, sNewPathAndFileName);
                }
                catch (Exception exFile)
                {
                    MessageBox.Show(IniFile.GetString(AppVars.STRINGS_FILE, "Errors", "FileAlreadyExists"), this.Text);
                    FileNameTextBox.Text = sExistingFileName;
                    sNewName = sExistingFileName;
                    sNewPathAndFileName = sExistingPathAndFileName;
                }

                try
                {
                    // A sidecar at the target name is deleted only when the audio file moved.
                    if (sNewPathAndFileName != sExistingPathAndFileName && File.Exists(sNewPathAndFileName.Replace((new FileInfo(sExistingPathAndFileName)).Extension, ".inf")))
                        File.Delete(sNewPathAndFileName.Replace((new FileInfo(sExistingPathAndFileName)).Extension, ".inf"));

                    // The sidecar follows the audio file to the new name; failures here, such as a
                    // missing sidecar, are ignored.
                    File.Move(sExistingPathAndFileName.Replace((new FileInfo(sExistingPathAndFileName)).Extension, ".inf"),
                                 sNewPathAndFileName.Replace((new FileInfo(sExistingPathAndFileName)).Extension, ".inf"));
                }
                catch (Exception exINF)
                {
                    // No file to move
                }

                // Reopen file and start playing if it was before closing it.
                Playlist_FileSelected(sNewPathAndFileName);
                // Play is called before the position is set, so playback resumes at dPos.
                if (dPos > -1)
                {
                    Play();
                    wpWavPlayer.Position = dPos;
                }
            }

            // Restores the row captured on entry, so the rest of the method uses it whatever the
            // close and reopen calls set m_grLoadedRow to.
            m_grLoadedRow = loadedRow;
            OriginalFileNameValue.Text = sNewName + " (RCD " + m_grLoadedRow.Cells["Type"].Value.ToString().Replace("+", "") + ", on " + m_grLoadedRow.Cells["Date"].Value.ToString() + ")";

            // Update the XML
            if (!(IniFile.GetString(AppVars.USERS_FILE, AppVars.User, "DontUpdateList") == "True" &&
                  IniFile.GetString(AppVars.USERS_FILE, AppVars.User, "HideFiles") == "True"))
            {
                // Remove this file from the list
                XmlDocument xmlList = new XmlDocument();
                // This block is skipped only when both DontUpdateList and HideFiles are "True" for
                // the user.
                bool Done = false;
                int iRetries = 0;
                while (!Done && iRetries++ < 10)
                {
                    try
                    {
                        xmlList.Load(m_sPath + "\\RecordingsList.xml");
                        Done = true;
                    }
                    catch (Exception ex)
                    {
                        Thread.Sleep(100);
                        Application.DoEvents();
                    }
                }

                // The lookup uses the name from before any rename, so the old entry is the one
                // removed.
                XmlNode xnRecording = xmlList.SelectSingleNode("Recordings/Recording[FileName=\"" + (new FileInfo(sExistingPathAndFileName)).Name + "\"]");

                if (xnRecording != null)
                {
                    xnRecording.RemoveAll();
                    xnRecording.ParentNode.RemoveChild(xnRecording);
                }

                Done = false;
                iRetries = 0;
                while (!Done && iRetries++ < 10)
                {
                    try
                    {
                        xmlList.Save(m_sPath + "\\RecordingsList.xml");
                        Done = true;
                    }
                    catch (Exception ex)
                    {
                        Thread.Sleep(100);
                        Application.DoEvents();
                    }
                }
            }

            // Adds the entry for m_sLoadedFile; the grid is passed only when reloading.
            AddSingleFileToXMLList(m_sPath + "\\RecordingsList.xml", m_sLoadedFile, bReload ? this.PlaylistGrid : null);

            if (bReload)
            {
                // Reload list
                LoadFiles(false, false);
            }
        }

        /// <summary>
        /// Cancels the menu when nothing is selected, then enables items for the selection. FTP
        /// needs a non-empty server, taken from the user's own setting when CustomFTPSettings is
        /// "True" and from the global one otherwise; it is off whenever EnableFTPOperation is not
        /// "True".
        /// </summary>
        private void FilesGridContextMenu_Opening(object sender, CancelEventArgs e)
        {
            if (PlaylistGrid.SelectedRows.Count < 1)
            {
                e.Cancel = true;
                return;
            }

            string GlobalFTPServer = IniFile.GetString(AppVars.CONFIG_FILE, "General", "GlobalFTPServer");
            if (IniFile.GetString(AppVars.USERS_FILE, AppVars.User, "CustomFTPSettings") == "True")
                GlobalFTPServer = IniFile.GetString(AppVars.USERS_FILE, AppVars.User, "FTPServer");
            if (IniFile.GetString(AppVars.CONFIG_FILE, "General", "EnableFTPOperation") != "True")
                GlobalFTPServer = "";

            this.FilesGridContextMenu.Items["loadToolStripMenuItem"].Enabled = (PlaylistGrid.SelectedRows.Count == 1);
            this.FilesGridContextMenu.Items["locateOnDiskToolStripMenuItem"].Enabled = (PlaylistGrid.SelectedRows.Count == 1);
            this.FilesGridContextMenu.Items["fTPToolStripMenuItem"].Enabled = (GlobalFTPServer != "");
            this.FilesGridContextMenu.Items["emailToolStripMenuItem"].Enabled = true;
            this.FilesGridContextMenu.Items["joinToolStripMenuItem"].Enabled = PlaylistGrid.SelectedRows.Count > 1;
            // With one row, compress needs WAV and decompress needs GSM or MP3; with several rows
            // both are enabled without checking formats. SelectedRows[0] exists here because an
            // empty selection returned above.
            this.FilesGridContextMenu.Items["compressToolStripMenuItem"].Enabled = PlaylistGrid.SelectedRows.Count > 1 || PlaylistGrid.SelectedRows[0].Cells["Format"].Value.ToString() == "WAV";
            this.FilesGridContextMenu.Items["decompressToolStripMenuItem"].Enabled = PlaylistGrid.SelectedRows.Count > 1 || PlaylistGrid.SelectedRows[0].Cells["Format"].Value.ToString() == "GSM" || PlaylistGrid.SelectedRows[0].Cells["Format"].Value.ToString() == "MP3";
        }
    }
}
