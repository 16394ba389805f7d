/*
 * Keeps a folder's XML list of recordings in step with its audio files and their .inf side files,
 * and drives the form's status label, handset/headset toggles and window fade.
 * AddSingleFileToXMLList builds or replaces one Recording entry from file-system data or from the
 * .inf header, bookmark and comment lines, can mirror it into a grid row, then saves the list.
 * CreateXMLListForFolder rebuilds a list from scratch by calling it for every .wav and then every
 * .mp3 in the folder, and AddSingleFileToXMLList calls CreateXMLListForFolder in turn when the
 * list it loads is not valid XML. File reads and writes are tried up to ten times, with a 100 ms
 * sleep and DoEvents between attempts. SetStatusText recomputes the playing, recording, room and
 * paused flags from the recorder and player objects before it picks label text, colours and font.
 * The handset and headset toggles exclude each other: switching one on first calls the other's
 * click handler to switch it off.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Microsoft.DirectX.AudioVideoPlayback;
using Application = System.Windows.Forms.Application;
using Control = System.Windows.Forms.Control;


namespace WavPlayer
{
	public partial class Player : System.Windows.Forms.Form
    {
        #region Métodos de file I/O
        /// <summary>
        /// Crea una lista XML vacía
        /// </summary>
        /// <param name="XMLFileName">Archivo a crear</param>
        void CreateXMLList(string XMLFileName)
        {
            // Builds a document that holds only the XML declaration and an empty root. Save writes
            // it to the path and replaces any file already there.
            XmlDocument xdRecordingsList = new XmlDocument();

            // Insert the xml version node and the root node
            xdRecordingsList.AppendChild(xdRecordingsList.CreateXmlDeclaration("1.0", "utf-8", "yes"));
            // AddSingleFileToXMLList looks up this "Recordings" root and appends its Recording
            // children to it.
            xdRecordingsList.AppendChild(xdRecordingsList.CreateElement("Recordings"));
        
            // Retries at most 10 times, 100 ms apart, while the file is locked. DoEvents keeps the
            // UI painting during the wait.
            bool bSaved = false;
            int iRetries = 0;
            while(!bSaved && iRetries++ < 10)
            {
                try
                {
                    // Save doc in path created
                    xdRecordingsList.Save(XMLFileName);
                    bSaved = true;
                }
                catch(Exception e)
                {
                    // A failed Save is swallowed. After the tenth failure the loop ends and the
                    // method returns without having written the file.
                    Thread.Sleep(100);
                    Application.DoEvents();
                }
            }
        }
        /// <summary>
        /// Añade un archivo a una lista XML. Si al crear el objeto Bookmarks la grid está en null,
        /// no actualizará nada, sólo el XML. Si el GridToUpdate está cargado, añadirá la información del XML
        /// a la grid.
        /// </summary>
        /// <param name="XMLFileName">Archivo de lista XML</param>
        /// <param name="WAVFileName">Nombre del archivo WAVE Añadir</param>
        void AddSingleFileToXMLList(string XMLFileName, string WAVFileName, DataGridView GridToUpdate)
        {
            // sData holds the .inf lines and stays null when there is no .inf. The strings collect
            // one recording's values, and the XML node and the grid row are both built from them.
            // bHasBookmarks is set only while .inf bookmark lines are parsed, and it adds "+" to
            // the type column.
            string []sData = null;
            string sFileName = "", sDate = "", sFrom="", sUser="",sTime = "", sSubject = "",sSource = "", sFormat = "";
            bool bHasBookmarks = false;
            // For a path that does not exist, neither the list nor the grid is touched.
            if(!File.Exists(WAVFileName)) {return;}
            // The .inf path swaps the extension text. For example, "C:\rec\ext12-0001.wav" gives
            // "C:\rec\ext12-0001.inf".
            string sInfFileName = WAVFileName.Replace(new FileInfo(WAVFileName).Extension, ".inf");
            if(!File.Exists(sInfFileName))
            {
                sFileName = new FileInfo(WAVFileName).Name;
                // Without an .inf the date comes from the file's creation time as MM/dd/yy
                // HH:mm:ss. Each part is zero-padded to two digits, and Substring(2) keeps only
                // the last two digits of the four-digit year.
                sDate = new FileInfo(WAVFileName).CreationTime.Month.ToString().PadLeft(2,'0') + "/" + 
                    new FileInfo(WAVFileName).CreationTime.Day.ToString().PadLeft(2,'0') + "/" + 
                    new FileInfo(WAVFileName).CreationTime.Year.ToString().Substring(2) + " " + 
                    new FileInfo(WAVFileName).CreationTime.Hour.ToString().PadLeft(2,'0') + ":" + 
                    new FileInfo(WAVFileName).CreationTime.Minute.ToString().PadLeft(2,'0') + ":" + 
                    new FileInfo(WAVFileName).CreationTime.Second.ToString().PadLeft(2,'0');
                // "U" is the Xfrom value used when there is no .inf. The grid maps only values
                // starting with "P" or "R" to a type, so this one ends as Unknown and shows "N/A".
                sFrom = "U";
                // The user is the part of the file name before the first '-'. For example,
                // "ext12-0001.wav" gives "ext12", and a name with no '-' gives "N/A".
                sUser = new FileInfo(WAVFileName).Name.Split('-').Length > 1 ? new FileInfo(WAVFileName).Name.Split('-')[0] : "N/A";
                // sTime stays empty in this branch. The duration is read later through the Audio
                // object, when the node is written.
                sFormat = WavFunctions.GetAudioFileFormat(WAVFileName);
            }
            else // INF existe
            {
                // The .inf read gets up to ten attempts, with DoEvents and a 100 ms pause after
                // each failure. If all of them fail, the user sees the ReadingFileFailed message
                // and neither the list nor the grid changes.
                bool bReaded = false;
                int iCont = 0;
                while(!bReaded && iCont < 10)
                {
                    try
                    {
                        sData = File.ReadAllLines(sInfFileName);
                        bReaded = true;
                    }
                    catch(Exception e)
                    {
                        Application.DoEvents();
                        Thread.Sleep(100);
                    }
                    iCont ++;
                }
                if(!bReaded)
                {
                    MessageBox.Show(IniFile.GetString(AppVars.STRINGS_FILE, "Errors", "ReadingFileFailed"), this.Text);
                    return;
                }
                // An empty .inf is deleted and the method calls itself, so that the second call
                // takes the no-.inf branch and uses file-system data instead.
                if(sData.Length == 0)
                {
                    File.Delete(sInfFileName);
                    AddSingleFileToXMLList(XMLFileName, WAVFileName, GridToUpdate);
                    return;
                }
                sFileName = new FileInfo(WAVFileName).Name;
                sDate = GeneralFunctions.ParseKey(sData[0], "Date", new char[]{'{','}'}, ' ');
                sFrom = GeneralFunctions.ParseKey(sData[0], "Xfrom", new char[]{'{','}'}, ' ');
                sUser = GeneralFunctions.ParseKey(sData[0], "User", new char[]{'{','}'}, ' ');
                sTime = GeneralFunctions.ParseKey(sData[0], "Tm", new char[]{'{','}'}, ' ').Trim(new char[]{'[', ']'});
                // A one-line .inf has no source or subject.
                sSource = sData.Length > 1 ? GeneralFunctions.ParseKey(sData[1], "Source", new char[]{'{','}'}, ' ') : "";
                sSubject = sData.Length > 1 ? GeneralFunctions.ParseKey(sData[1], "Subject", new char[]{'{','}'}, ' ') : "";
                sFormat = WavFunctions.GetAudioFileFormat(WAVFileName);
            }
            // bDone and iRetries serve the load loop here and are reset for the save loop at the
            // end of the method.
            bool bDone = false;
            int iRetries = 0;
            XmlDocument xdRecListDoc = new XmlDocument();
            // The list is loaded and edited unless both DontUpdateList and HideFiles are "True"
            // for the current user. The same test guards the final save, so the grid can still be
            // updated while the XML file is left alone and the document stays empty.
            if(IniFile.GetString(AppVars.USERS_FILE, AppVars.User, "DontUpdateList") != "True" || 
                IniFile.GetString(AppVars.USERS_FILE, AppVars.User, "HideFiles") != "True")
            {

                // Creating an empty list first gives Load a file to open.
                if(!File.Exists(XMLFileName))
                {
                    CreateXMLList(XMLFileName);
                }
                // Retries at most 10 times while the list file is locked. DoEvents keeps the UI
                // responsive. A list that is not XML is rebuilt from its folder, as LoadFiles does.
                while(!bDone && iRetries++ < 10)
                {
                    try
                    {
                        xdRecListDoc.Load(XMLFileName);
                        bDone = true;
                    }
                    catch(Exception e)
                    {
                        if(e is XmlException)
                            CreateXMLListForFolder(XMLFileName, new FileInfo(XMLFileName).DirectoryName);
                        Thread.Sleep(100);
                        Application.DoEvents();
                    }
                }

                // An entry whose FileName equals this file's name (the name without its folder) is
                // removed first, so re-adding a file replaces its entry instead of duplicating it.
                // SelectSingleNode returns only the first match, so one earlier entry is removed
                // per call.
                XmlNode ndExisting = xdRecListDoc.SelectSingleNode("Recordings/Recording[FileName=\"" + new FileInfo(WAVFileName).Name + "\"]");
                if(ndExisting != null)
                {
                    ndExisting.RemoveAll();
                    ndExisting.ParentNode.RemoveChild(ndExisting);
                }

                // The new Recording goes at the end of the root, after the entries already there.
                XmlNode ndRec = xdRecListDoc.SelectSingleNode("Recordings").AppendChild(xdRecListDoc.CreateElement("Recording"));
            
                // This branch tests for the .inf file on disk again rather than looking at sData.
                // The two branches write the same children in a different order: here Format
                // follows Bookmarks, while in the .inf branch it comes before Subject.
                if(!File.Exists(sInfFileName))
                {
                    ndRec.AppendChild(xdRecListDoc.CreateElement("FileName")).InnerText = sFileName;
                    ndRec.AppendChild(xdRecListDoc.CreateElement("Date")).InnerText = sDate;
                    ndRec.AppendChild(xdRecListDoc.CreateElement("Xfrom")).InnerText = sFrom;
                    ndRec.AppendChild(xdRecListDoc.CreateElement("User")).InnerText = sUser;
                    try
                    {
                        // The duration comes from opening the file as a DirectX Audio object. The
                        // formatted value is also stored in sTime, so the grid row shows the same
                        // text as the XML.
                        Audio oAudio = new Audio(WAVFileName);
                        ndRec.AppendChild(xdRecListDoc.CreateElement("Tm")).InnerText = sTime = GeneralFunctions.SecondsToTimeString(oAudio.Duration, true);
                    }
                    catch(Exception e)
                    {
                        // sTime stays empty here. The grid code later turns an empty time into
                        // "00:00:00.00", because "" splits into fewer than three parts.
                        ndRec.AppendChild(xdRecListDoc.CreateElement("Tm")).InnerText = "00:00:00.00";
                    }
                    ndRec.AppendChild(xdRecListDoc.CreateElement("Subject")).InnerText = "";
                    ndRec.AppendChild(xdRecListDoc.CreateElement("Source")).InnerText = "";
                    // An empty Bookmarks element is written, so this kind of entry has the same
                    // element as the .inf branch.
                    ndRec.AppendChild(xdRecListDoc.CreateElement("Bookmarks"));
                    ndRec.AppendChild(xdRecListDoc.CreateElement("Format")).InnerText = sFormat;
                }
                else
                {
                    // Hay bookmarks
                    int iBookmarkPosition = 0;
                    // iIndex records the line of "<Begin Comments Body>" once it is seen. It keeps
                    // its value across bookmarks, so later comment searches resume from the body
                    // instead of rescanning the header.
                    int iIndex = 0;
                    string sBookmarkTitle = "";
                    string sBookmarkComment = "";

                    // The position is kept as text for the XML. Its integer form, converted back
                    // to text, is what gets matched against the comment lines.
                    string sBookmarkPosition = "";

                    ndRec.AppendChild(xdRecListDoc.CreateElement("FileName")).InnerText = sFileName;
                    ndRec.AppendChild(xdRecListDoc.CreateElement("Date")).InnerText = sDate;
                    ndRec.AppendChild(xdRecListDoc.CreateElement("Xfrom")).InnerText = sFrom;
                    ndRec.AppendChild(xdRecListDoc.CreateElement("User")).InnerText = sUser;
                    ndRec.AppendChild(xdRecListDoc.CreateElement("Tm")).InnerText = sTime;
                    ndRec.AppendChild(xdRecListDoc.CreateElement("Format")).InnerText = sFormat;
                    ndRec.AppendChild(xdRecListDoc.CreateElement("Subject")).InnerText = sSubject;
                    ndRec.AppendChild(xdRecListDoc.CreateElement("Source")).InnerText = sSource;
                    ndRec.AppendChild(xdRecListDoc.CreateElement("Bookmarks"));

                    // Header lines are scanned until the body marker. Each line that starts with
                    // "{Bookmark" or "{Comment" becomes one Bookmark node, in file order.
                    for(int i=0; i<sData.Length; i++)
                    {
                        if(sData[i].IndexOf("{Bookmark") == 0 || sData[i].IndexOf("{Comment") == 0)
                        {
                            bHasBookmarks = true;
                            // Convertimos el número de posición a int
                            sBookmarkPosition = sData[i].Substring(sData[i].IndexOf('[')+1);
                            sBookmarkPosition = sBookmarkPosition.Substring(0, sBookmarkPosition.IndexOf(']'));
                            sBookmarkPosition = sBookmarkPosition.Trim();
                            iBookmarkPosition = Convert.ToInt32(sBookmarkPosition);

                            // Obtenemos el título del bookmark
                            sBookmarkTitle = sData[i].Substring(sData[i].IndexOf(']')+1);
                            if(sBookmarkTitle[0] == ' ')
                            {
                                sBookmarkTitle = sBookmarkTitle.Substring(1);
                            }
                            sBookmarkTitle = sBookmarkTitle.Substring(0, sBookmarkTitle.IndexOf('}'));
                            
                            // The comment is reset, so a bookmark with no matching comment block
                            // gets an empty Comment element.
                            sBookmarkComment = "";

                            // Buscamos el cuerpo de los comentarios
                            for(int iCont = iIndex; iCont < sData.Length; iCont++)
                            {
                                if(sData[iCont].IndexOf("<Begin Comments Body>") > -1)
                                {
                                    iIndex = iCont;
                                }
                                if(iIndex > 0)
                                {
                                    if(sData[iCont].IndexOf("<Comment") == 0 && sData[iCont].IndexOf('[') > 0 && sData[iCont].IndexOf(']') > 0)
                                    {
                                        // The text between '[' and ']' of the comment line is
                                        // trimmed and compared with the position. For example,
                                        // "<Comment [1234]>" gives "1234", which matches a
                                        // bookmark at 1234.
                                        if(iBookmarkPosition.ToString() == sData[iCont].Substring(0, sData[iCont].IndexOf(']')).Substring(sData[iCont].IndexOf('[')+1).Trim()) // Coincide, es el nuestro!
                                        {
                                            // Buscamos el comentario
                                            iCont++;
                                            // The loop stops at the line starting with "<End>" or
                                            // at the last line, which is never added to the
                                            // comment.
                                            while(iCont < sData.Length - 1 && sData[iCont].IndexOf("<End>") != 0)                                        
                                            {
                                                // Each comment line has CR/LF trimmed and "\r\n"
                                                // appended. For example, body lines "a" and "b"
                                                // become "a\r\nb\r\n".
                                                sBookmarkComment += sData[iCont].Trim(new char[]{'\r', '\n'}) + "\r\n";
                                                iCont ++;
                                            }
                                            // The search stops at the first matching comment
                                            // block, so later blocks with the same number are
                                            // ignored.
                                            break;
                                        }
                                    }
                                }
                            }

                            // Each Bookmark node gets Position as the text read from the line,
                            // plus Title and Comment.
                            XmlNode xnBookmarkNode = ndRec.SelectSingleNode("Bookmarks").AppendChild(xdRecListDoc.CreateElement("Bookmark"));
                            xnBookmarkNode.AppendChild(xdRecListDoc.CreateElement("Position")).InnerText = sBookmarkPosition;
                            xnBookmarkNode.AppendChild(xdRecListDoc.CreateElement("Title")).InnerText = sBookmarkTitle;
                            xnBookmarkNode.AppendChild(xdRecListDoc.CreateElement("Comment")).InnerText = sBookmarkComment; 
                        }
                        // Ending the outer scan at the body marker keeps the lines of comment text
                        // from being examined as bookmark headers.
                        if(sData[i].IndexOf("<Begin Comments Body>") > -1)
                        {
                            break;
                        }
                    }
                }
            }

            // Si nos llega una lista para actualizar la actualizamos
            if(GridToUpdate != null)
            {
                DataGridViewRow grRow = null;

                // Rows are walked from last to first and grRow is overwritten on each match. It
                // therefore ends on the lowest-index row with this file name.
                for(int i=GridToUpdate.Rows.Count-1;i>=0;i--)
                {
                    if(GridToUpdate.Rows[i].Cells["FileName"].Value.ToString() == sFileName)
                    {
                        grRow = GridToUpdate.Rows[i];
                    }
                }

                // dt falls back to the current time when sDate does not parse under the invariant
                // culture. That culture reads the month-first dates built in the no-.inf branch as
                // month/day.
                DateTime dt = DateTime.Now;
                try
                {
                    dt = DateTime.Parse(sDate, System.Globalization.CultureInfo.InvariantCulture);
                }
                catch(Exception e)
                {
                }

                // The type comes from the start of Xfrom: "P…" gives Phone and "R…" gives Room.
                // Anything else, including "U", stays Unknown.
                RecordingFile.RecordingType recType = RecordingFile.RecordingType.Unknown;

                if(sFrom.IndexOf("P") == 0)
                {
                    recType = RecordingFile.RecordingType.Phone;
                }
                if(sFrom.IndexOf("R") == 0)
                {
                    recType = RecordingFile.RecordingType.Room;
                }

                // Any time without three ':'-separated parts, such as an empty one, becomes zero,
                // so the parse below gets all its fields.
                if(sTime.Split(':').Length < 3)
                {
                    sTime = "00:00:00.00";
                }
                // Parses "HH:MM:SS.cc", e.g. "00:01:05.50" gives 3600*0 + 60*1 + 5 + 50/100, here
                // 65.5.
                float fTotalTime = (Convert.ToInt32(sTime.Split(':')[0]) * 3600) + 
                    (Convert.ToInt32(sTime.Split(':')[1]) * 60) +
                    Convert.ToInt32(sTime.Split(':')[2].Split('.')[0]) +
                    Convert.ToInt32(sTime.Split('.')[1])/100f;
                RecordingFile rf = new RecordingFile(sFileName, 
                    dt, 
                    recType,
                    sUser,
                    fTotalTime,
                    sSubject,
                    sSource);

                // The values are in grid column order: type marker, file name, short format, date,
                // time, subject, source, user. The update branch writes them to cells by index, so
                // the grid's first eight columns must keep this order.
                object[] row = {"N/A",
                                   sFileName,
                                   GetFormatShortName(sFormat),
                                   sDate,
                                   sTime,
                                   sSubject,
                                   sSource,
                                   sUser};
                // The type marker is "Rm", "Pn" or "N/A", with "+" appended when bookmarks were
                // found. For example, a room recording with bookmarks shows "Rm+".
                if(recType == RecordingFile.RecordingType.Room)
                {
                    row[0] = "Rm";
                }
                if(recType == RecordingFile.RecordingType.Phone)
                {
                    row[0] = "Pn";
                }
                if(bHasBookmarks)
                {
                    row[0] = (string)row[0] + "+";
                }

                // A new row is added when no row has this file name. Otherwise the existing row's
                // cells are overwritten in place.
                if(grRow == null)
                {
                    GridToUpdate.Rows.Add(row);
                }
                else
                {
                    for(int i=0; i<row.Length; i++)
                    {
                        grRow.Cells[i].Value = row[i];
                    }
                }
                // Re-sorting by the current column and direction puts the new or changed row in
                // place. Any order other than Ascending sorts descending.
                GridToUpdate.Sort(GridToUpdate.SortedColumn, GridToUpdate.SortOrder == SortOrder.Ascending?
                                                                ListSortDirection.Ascending:ListSortDirection.Descending);
            }

            // Saving is skipped under the same user settings that skipped the load above.
            if(IniFile.GetString(AppVars.USERS_FILE, AppVars.User, "DontUpdateList") != "True" ||
                IniFile.GetString(AppVars.USERS_FILE, AppVars.User, "HideFiles") != "True")
            {
                bDone = false;
                iRetries = 0;

                // Up to ten save attempts. If all fail, the file on disk keeps its previous
                // content.
                while(!bDone && iRetries++ < 10)
                {
                    try
                    {
                        xdRecListDoc.Save(XMLFileName);
                        bDone = true;
                    }
                    catch(Exception e)
                    {
                        Thread.Sleep(100);
                        Application.DoEvents();
                    }
                }
            }
        }

        /// <summary>
        /// Crea la lista XML completa para una carpeta determinada
        /// </summary>
        /// <param name="XMLFileName">Lista XML a crear</param>
        /// <param name="Path">Carpeta contenedora</param>
        void CreateXMLListForFolder(String XMLFileName, String Path)
        {
            // The log line is posted through BeginInvoke, so it is appended asynchronously on the
            // log box's thread.
            LogTextBox.BeginInvoke(new UpdateLog(AddToLog),
                                         new object[]{"Recovering data file for folder " + Path});

            // The current label text is saved so it can be put back once the scan finishes.
            string sOldLabelText = FileNameLabel.Text;
            FileNameLabel.Text = IniFile.GetString(AppVars.STRINGS_FILE, "General", "Recovering");
            FileNameLabel.Font = new Font(FileNameLabel.Font, FontStyle.Bold);
            // DoEvents repaints the label before the long file loop begins.
            Application.DoEvents();

            // Any existing list is deleted and replaced by an empty one before the folder is
            // rescanned.
            if(File.Exists(XMLFileName))
            {
                File.Delete(XMLFileName);
            }
            CreateXMLList(XMLFileName);

            // With DontUpdateList set to "True" (the default passed is "False"), the method
            // returns here and the folder keeps an empty list.
            if(IniFile.GetString(AppVars.USERS_FILE, AppVars.User, "DontUpdateList", "False") == "True")
            {
                return;
            }

            // Each .wav is added with a null grid, so only the XML changes, and each call loads
            // and saves the whole list. Progress is computed before i++. For example, with 4 files
            // the label shows 0%, 25%, 50% and 75%, never 100%.
            string[] sFiles = Directory.GetFiles(Path, "*.wav");
            int i=0;
            foreach(string sFile in sFiles)
            {
                AddSingleFileToXMLList(XMLFileName, sFile, null);
                FileNameLabel.Text = IniFile.GetString(AppVars.STRINGS_FILE, "General", "Recovering") +
                    " (" + Convert.ToInt32(((i*100.0)/sFiles.Length)).ToString() + "%)";
                Application.DoEvents();
                i++;
            }
            // The .mp3 pass reuses the label and restarts its percentage at 0.
            sFiles = Directory.GetFiles(Path, "*.mp3");
            i=0;
            foreach(string sFile in sFiles)
            {
                AddSingleFileToXMLList(XMLFileName, sFile, null);
                FileNameLabel.Text = IniFile.GetString(AppVars.STRINGS_FILE, "General", "Recovering") +
                    " (" + Convert.ToInt32(((i*100.0)/sFiles.Length)).ToString() + "%)";
                Application.DoEvents();
                i++;
            }
            // The label text from before the rebuild is put back.
            FileNameLabel.Text = sOldLabelText;
        }

        /// <summary>
        /// Recupera los archivos de la lista XML
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void RecoverBtn_Click(object sender, System.EventArgs e)
        {
            // Rebuilds the fixed-name RecordingsList.xml for the folder typed in the box, then
            // reloads the file list from it.
            CreateXMLListForFolder(FolderTextBox.Text + "\\RecordingsList.xml", FolderTextBox.Text);
            LoadFiles(false, false);
        }
        #endregion
        #region Métodos de control de la app
        void Player_Shown(object sender, System.EventArgs e)
        {
            // Mono raises Shown even after a cancelled login has closed the form.
            if (!IsHandleCreated)
                return;
            // The second start-up stage runs once the form is shown and its window handle exists.
            InitApplicationPartTwo();
        }
        void SetStatusText()
        {
            // All four flags are cleared and recomputed on every call, so they reflect only the
            // current recorder and player state.
            m_bPlaying = false;
            m_bRecording = false;
            m_bRecordingRoom = false;
            m_bPaused = false;
            // Recording takes precedence: while the recorder records, m_bPlaying stays false and
            // only the recording flags are set.
            if(urUSBRecorder.Recording)
            {
                m_bRecording = true;
                m_bRecordingRoom = urUSBRecorder.RecordingFromRoom;
                if(urUSBRecorder.RecordingPaused)
                {
                    m_bPaused = true;
                }
            }
            else
            {
                if(wpWavPlayer != null)
                {
                    // Caso especial para Alvas
                    m_bPlaying = wpWavPlayer.Playing || urUSBRecorder.Playing;
                    if(!m_bPlaying)
                    {
                        // Puede que Alvas se haya parado
                        if(wpWavPlayer.Position != 0)
                        {
                            // Está "parado", pero no era un stop, porque la posición se ha machancado.
                            // Esto es que Alvas se ha parado solo

                            // Marcamos m_bPlaying a true
                            m_bPlaying = true;

                            if(!urUSBRecorder.Playing)
                                m_bPaused = true;
                            else
                                m_bPaused = urUSBRecorder.PlaybackPaused;
                        }
                        else
                        {
                            m_bPlaying = false;
                        }
                    }
                }
                else
                {
                    m_bPlaying = false;
                }
            }

            if(m_bPlaying)
            {
                FileNameLabel.ForeColor = 
                    GeneralFunctions.GetColor(AppVars.DESIGN_FILE, this.Name, "PlayingStatusColor");
                PositionText.ForeColor = 
                    GeneralFunctions.GetColor(AppVars.DESIGN_FILE, this.Name, "PlayingTimerColor");
                if(m_bPaused)
                {
                    FileNameLabel.Text = IniFile.GetString(AppVars.STRINGS_FILE, this.Name, "PlayingPausedStatus") + " " +
                        new FileInfo(wpWavPlayer.FileName).Name + "     " + IniFile.GetString(
                        AppVars.STRINGS_FILE, this.Name, "FileNameInfoLink", "(info)");
                    FileNameLabel.Font = new Font(FileNameLabel.Font, FontStyle.Bold | FontStyle.Underline);
                }
                else
                {
                    // This bold-only font is replaced a few lines later by bold plus underline,
                    // once the text has been set.
                    FileNameLabel.Font = new Font(FileNameLabel.Font, FontStyle.Bold);
                    FileNameLabel.Text = IniFile.GetString(AppVars.STRINGS_FILE, this.Name, "PlayingStatus") + " " +
                        new FileInfo(wpWavPlayer.FileName).Name + "     " + IniFile.GetString(
                        AppVars.STRINGS_FILE, this.Name, "FileNameInfoLink", "(info)");
                    FileNameLabel.Font = new Font(FileNameLabel.Font, FontStyle.Bold | FontStyle.Underline);
                }
            }
            else if(m_bRecording)
            {
                // Recording uses the recorder's file name rather than the player's. It picks one
                // of four texts: room or phone, each running or paused.
                FileNameLabel.ForeColor = 
                    GeneralFunctions.GetColor(AppVars.DESIGN_FILE, this.Name, "RecordingStatusColor");
                PositionText.ForeColor = 
                    GeneralFunctions.GetColor(AppVars.DESIGN_FILE, this.Name, "RecordingTimerColor");
                if(m_bRecordingRoom)
                {
                    if(!m_bPaused)
                    {
                        FileNameLabel.Text = IniFile.GetString(AppVars.STRINGS_FILE, this.Name, "RecordingRoomStatus") + " " +
                            new FileInfo(m_sRecordingFileName).Name + "     " + IniFile.GetString(
                            AppVars.STRINGS_FILE, this.Name, "FileNameInfoLink", "(info)");
                        FileNameLabel.Font = new Font(FileNameLabel.Font, FontStyle.Bold | FontStyle.Underline);
                    }
                    else
                    {
                        FileNameLabel.Text = IniFile.GetString(AppVars.STRINGS_FILE, this.Name, "RecordingRoomPausedStatus") + " " +
                            new FileInfo(m_sRecordingFileName).Name + "     " + IniFile.GetString(
                            AppVars.STRINGS_FILE, this.Name, "FileNameInfoLink", "(info)");
                        FileNameLabel.Font = new Font(FileNameLabel.Font, FontStyle.Bold | FontStyle.Underline);
                    }
                }
                else
                {
                    if(!m_bPaused)
                    {
                        FileNameLabel.Text = IniFile.GetString(AppVars.STRINGS_FILE, this.Name, "RecordingPhoneStatus") + " " +
                            new FileInfo(m_sRecordingFileName).Name + "     " + IniFile.GetString(
                            AppVars.STRINGS_FILE, this.Name, "FileNameInfoLink", "(info)");
                        FileNameLabel.Font = new Font(FileNameLabel.Font, FontStyle.Bold | FontStyle.Underline);
                    }
                    else
                    {
                        FileNameLabel.Text = IniFile.GetString(AppVars.STRINGS_FILE, this.Name, "RecordingPhonePausedStatus") + " " +
                            new FileInfo(m_sRecordingFileName).Name + "     " + IniFile.GetString(
                            AppVars.STRINGS_FILE, this.Name, "FileNameInfoLink", "(info)");
                        FileNameLabel.Font = new Font(FileNameLabel.Font, FontStyle.Bold | FontStyle.Underline);
                    }
                }
            }
            else
            {
                // Idle state: with no player, the interface is set to Idle and the label shows
                // NoAudioFile without underline. Otherwise it is set to FileLoaded and shows the
                // loaded file with the info link.
                FileNameLabel.ForeColor = 
                    GeneralFunctions.GetColor(AppVars.DESIGN_FILE, this.Name, "IdleStatusColor");
                PositionText.ForeColor = 
                    GeneralFunctions.GetColor(AppVars.DESIGN_FILE, this.Name, "IdleTimerColor");
                if(wpWavPlayer == null)
                {
                    UpdateInterfaceFile(Player.ApplicationState.Idle);
                    FileNameLabel.Text = IniFile.GetString(AppVars.STRINGS_FILE, this.Name, "NoAudioFile");
                    FileNameLabel.Font = new Font(FileNameLabel.Font, FontStyle.Bold);
                }
                else
                {
                    UpdateInterfaceFile(Player.ApplicationState.FileLoaded);
                    FileNameLabel.Text = IniFile.GetString(AppVars.STRINGS_FILE, this.Name, "IdleStatus") + " " +
                        new FileInfo(wpWavPlayer.FileName).Name + "     " + IniFile.GetString(
                        AppVars.STRINGS_FILE, this.Name, "FileNameInfoLink", "(info)");
                    FileNameLabel.Font = new Font(FileNameLabel.Font, FontStyle.Bold | FontStyle.Underline);
                }
            }
        }
        /// <summary>
        /// Función que gestiona la transparencia de la ventana cuando se está moviendo
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void AnimationTimer_Tick(object sender, System.EventArgs e)
        {
            // When the config setting is not "True", the tick returns and opacity does not change.
            if(IniFile.GetString(AppVars.CONFIG_FILE, "General", "TransparentWindowWhileDragging") != "True")
                return;
            if(m_bFadeOut)
            {
                // Fade-out lowers opacity by 0.1 per tick until it is at or below 0.6, then turns
                // off its flag and the timer.
                Opacity -= 0.1;
                Application.DoEvents();
                if(Opacity <= 0.6)
                {
                    m_bFadeOut = false;
                    AnimationTimer.Enabled = false;
                }
            }
            if(m_bFadeIn)
            {
                // Fade-in raises opacity by 0.1 per tick until it reaches 1. Both flags are
                // checked on every tick, so if both are set, both changes apply in the same tick.
                Opacity += 0.1;
                Application.DoEvents();
                if(Opacity >= 1)
                {
                    m_bFadeIn = false;
                    AnimationTimer.Enabled = false;
                }
            }
        }
        /// <summary>
        /// Gestiona el iBtn Play Phone cuando el botón se pulsa
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void PlayPhoneBtn_Click(object sender, System.EventArgs e)
        {
            TogglePlayPhone();
        }
        void TogglePlayPhone()
        {
            // Nothing happens when no file is loaded or while a recording is running.
            if(wpWavPlayer == null)
                return;
            if(urUSBRecorder.Recording)
                return;
            // Switching handset mode on requires the loaded format to be "CCITT u-Law". Switching
            // it off is allowed for any format, because the test also requires the box to be
            // unchecked.
            if(m_sFormat != "CCITT u-Law" && !PlayPhoneCheckbox.Checked)
            {
                MessageBox.Show(IniFile.GetString(AppVars.STRINGS_FILE, "General", "CantPlayPhoneCompressedFile"), this.Text);
            }
            else
            {
                // Switching handset mode on while headset mode is on first calls the headset
                // handler, which switches headset off and saves HeadsetMode.
                if(!PlayPhoneCheckbox.Checked && PlayHeadsetCheckbox.Checked)
                {
                    PlayHeadsetBtn_Click(null, null);
                }
                // The checkbox holds the state, and the button images below follow it.
                PlayPhoneCheckbox.Checked = !PlayPhoneCheckbox.Checked;

                string sBigButtonImageLoad = IniFile.GetString(AppVars.DESIGN_FILE, "Player", "PlayPhoneBtn.BackgroundImage");
                string sSmallButtonImageLoad = IniFile.GetString(AppVars.DESIGN_FILE, "Player", "SmallPlayPhoneBtn.BackgroundImage");

                // If the button's Tag has a CheckedImage key whose file exists under STARTUP_PATH,
                // that single image is used in the checked state for both the big and the small
                // button.
                if(PlayPhoneBtn.Tag != null && GeneralFunctions.ParseKey(
                    PlayPhoneBtn.Tag.ToString(), "CheckedImage") != "")
                {
                    if(File.Exists(AppVars.STARTUP_PATH + "\\" + 
                        GeneralFunctions.ParseKey(PlayPhoneBtn.Tag.ToString(), "CheckedImage")))
                    {
                        sBigButtonImageLoad = GeneralFunctions.ParseKey(PlayPhoneBtn.Tag.ToString(), "CheckedImage");
                        sSmallButtonImageLoad = GeneralFunctions.ParseKey(PlayPhoneBtn.Tag.ToString(), "CheckedImage");
                    }
                }

                // Unchecked shows the design-file images. Checked shows the images chosen above.
                PlayPhoneBtn.BackgroundImage = !PlayPhoneCheckbox.Checked?
                    GeneralFunctions.GetImage(IniFile.GetString(AppVars.DESIGN_FILE, "Player", "PlayPhoneBtn.BackgroundImage")):
                    GeneralFunctions.GetImage(sBigButtonImageLoad);                
                SmallPlayPhoneBtn.BackgroundImage = !PlayPhoneCheckbox.Checked?
                    GeneralFunctions.GetImage(IniFile.GetString(AppVars.DESIGN_FILE, "Player", "SmallPlayPhoneBtn.BackgroundImage")):
                    GeneralFunctions.GetImage(sSmallButtonImageLoad);
                
                LogTextBox.BeginInvoke(new UpdateLog(AddToLog),
                                             new object[]{"Handset mode - " + (PlayPhoneCheckbox.Checked?"On":"Off")});
            }
        }
        /// <summary>
        /// Gestiona el Play Headset cuando el Btn se pulsa
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void PlayHeadsetBtn_Click(object sender, System.EventArgs e)
        {
            ToggleHeadsetStatus(true);
        }
        void ToggleHeadsetStatus(bool Save)
        {
            // Unlike the handset toggle, this one is blocked only by an active recording, not by a
            // missing loaded file.
            if(urUSBRecorder.Recording)
                return;
            // Switching headset on while handset mode is on first calls the handset handler, which
            // still applies its own early returns.
            if(PlayPhoneCheckbox.Checked && !PlayHeadsetCheckbox.Checked)
            {
                PlayPhoneBtn_Click(null, null);
            }
            PlayHeadsetCheckbox.Checked = !PlayHeadsetCheckbox.Checked;

            string sBigButtonImageLoad = IniFile.GetString(AppVars.DESIGN_FILE, "Player", "PlayHeadsetBtn.BackgroundImage");
            string sSmallButtonImageLoad = IniFile.GetString(AppVars.DESIGN_FILE, "Player", "SmallPlayHeadsetBtn.BackgroundImage");

            if(PlayHeadsetBtn.Tag != null && GeneralFunctions.ParseKey(
                PlayHeadsetBtn.Tag.ToString(), "CheckedImage") != "")
            {
                if(File.Exists(AppVars.STARTUP_PATH + "\\" + 
                    GeneralFunctions.ParseKey(PlayHeadsetBtn.Tag.ToString(), "CheckedImage")))
                {
                    sBigButtonImageLoad = GeneralFunctions.ParseKey(PlayHeadsetBtn.Tag.ToString(), "CheckedImage");
                    sSmallButtonImageLoad = GeneralFunctions.ParseKey(PlayHeadsetBtn.Tag.ToString(), "CheckedImage");
                }
            }

            PlayHeadsetBtn.BackgroundImage = !PlayHeadsetCheckbox.Checked?
                GeneralFunctions.GetImage(IniFile.GetString(AppVars.DESIGN_FILE, "Player", "PlayHeadsetBtn.BackgroundImage")):
                GeneralFunctions.GetImage(sBigButtonImageLoad);
            SmallPlayHeadsetBtn.BackgroundImage = !PlayHeadsetCheckbox.Checked?
                GeneralFunctions.GetImage(IniFile.GetString(AppVars.DESIGN_FILE, "Player", "SmallPlayHeadsetBtn.BackgroundImage")):
                GeneralFunctions.GetImage(sSmallButtonImageLoad);
                
            // Callers pass false to change the mode without writing HeadsetMode to the users file.
            // The button handler passes true.
            if(Save)
            {
                IniFile.WriteString(AppVars.USERS_FILE, AppVars.User, "HeadsetMode", PlayHeadsetCheckbox.Checked?"On":"Off");
            }
            
            LogTextBox.BeginInvoke(new UpdateLog(AddToLog),
                                         new object[]{"Headset mode - " + (PlayHeadsetCheckbox.Checked?"On":"Off")});
        }
        #endregion
        #region Eventos de form
        private void DesignModeBtn_Click(object sender, EventArgs e)
        {
            // The name list is cleared before AttachDebugEventToControlChildren is run from the
            // form itself. The list is then handed to the new DesignMode window. Each click
            // creates a new window and stores it in the field.
            m_lsControlNames.Clear();
            AttachDebugEventToControlChildren(this);
            m_fDesignModeForm = new DesignMode(this, toolTip1);
            m_fDesignModeForm.OnControlSelected += new DesignMode.ControlSelected(m_fDesignModeForm_OnControlSelected);
            m_fDesignModeForm.SetControlList(m_lsControlNames);
            m_fDesignModeForm.Show();
        }

        private void m_fDesignModeForm_OnControlSelected(string ControlName)
        {
        }
        private void loadToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // With no selected row nothing happens. Otherwise the first selected row is loaded and
            // the recording data tab is shown.
            if (PlaylistGrid.SelectedRows.Count < 1)
                return;
            LoadRow(PlaylistGrid.SelectedRows[0], true);
            TabControl.SelectedTab = RecDataTabPage;
        }
        #endregion
    }
}
