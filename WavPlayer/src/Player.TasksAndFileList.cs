/*
 * Runs queued background jobs and fills the recordings list. A timer on the UI thread starts
 * ProcessTasks_Thread whenever the tasks file has keys and no worker is alive. The worker reads
 * each "Tasks" entry (upload, compress, decompress, backup or recorder start) and stops after the
 * first of the first four to succeed, so a busy queue is worked off one job per run. The worker
 * only writes m_sStatusBarText, and each tick copies it to the status bar. LoadFiles picks the
 * folder, then fills PlaylistGrid from the folder's RecordingsList.xml catalogue or from a scan of
 * its .wav and .mp3 files, passing each row through MatchesQuery when a query is active.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Management;
using System.Threading;
using System.Windows.Forms;

using System.Runtime.InteropServices;
using System.Text;
using System.Xml;

using Alvas.Audio;
using USBRecorder;
using Microsoft.Office;

using WavPlayerHelpers;

namespace WavPlayer
{
    public partial class Player : Form
    {
        /// <summary>
        /// Works through the keys of the "Tasks" section in file order. The task type, path and
        /// flags are '|'-separated in the value, and any '.'-suffix on the key is a process id. An
        /// exception in one task is logged by the outer catch and the loop goes on, leaving that
        /// entry in place for a later run.
        /// </summary>
        private void ProcessTasks_Thread()
        {
            // The key list is read once, so entries added or renamed during this run are only seen
            // on the next one.
            List<string> AllTasks = IniFile.GetKeys(AppVars.TASKS_FILE, "Tasks");

            // These locals are shared by all the switch cases and are overwritten for each task.
            string sFile = "";
            string sSubFolder = "";
            bool keepWav = false;
            bool deleteFile = false;

            if (AllTasks.Count > 0)
            {
                for (int a = 0; a < AllTasks.Count; a++)
                {
                    try
                    {
                        // Appending nine '|' makes sure the Split indexes used below exist even
                        // for short values, e.g. "Compress|c:\\a.wav" still yields empty fields 2
                        // and 3.
                        string sValue = IniFile.GetString(AppVars.TASKS_FILE, "Tasks", AllTasks[a]) + "|||||||||";

                        // An entry in comma form is deleted, but sValue already holds its text, so
                        // the checks below still run on it in this pass.
                        if (sValue.Contains(","))
                        { // CLEAR OLD TASK FORMAT
                            IniFile.WriteString(AppVars.TASKS_FILE, "Tasks", AllTasks[a], null);
                        }

                        // A key with a '.' carries the id of the process that queued it. A key
                        // with no '.' belongs to any instance. A suffix that is not a number makes
                        // Convert.ToInt32 throw, which the outer catch logs.
                        if (AllTasks[a].Split('.').Length > 1)
                        {
                            int iPID = Convert.ToInt32(AllTasks[a].Split('.')[1]);

                            // Tasks tagged with the current process id fall through and are run
                            // now.
                            if (iPID != Process.GetCurrentProcess().Id)
                            {
                                // Only processes with this executable's name are searched, so a
                                // reused id held by an unrelated program does not count as the
                                // owner.
                                Process[] AllProcesses = Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName);

                                bool processFound = false;
                                for (int iProcess = 0; iProcess < AllProcesses.Length; iProcess++)
                                {
                                    if (iPID == AllProcesses[iProcess].Id)
                                    {
                                        processFound = true;
                                    }
                                }

                                // When the owning instance is gone, the task is taken over. The
                                // key is deleted and written again with this process's id,
                                // carrying the padded value. The continue below means it runs on a
                                // later pass, when it is re-read under the new key.
                                if (!processFound)
                                {
                                    IniFile.WriteString(AppVars.TASKS_FILE, "Tasks", AllTasks[a], null);
                                    IniFile.WriteString(AppVars.TASKS_FILE, "Tasks", AllTasks[a].Replace("." + iPID, "." + Process.GetCurrentProcess().Id), sValue);
                                }

                                // A task whose owner is still running is left for that instance
                                // and is never touched here.
                                continue;
                            }
                        }

                        // The value is read again from the file, so an entry cleared above, or by
                        // the comma rule, is deleted here and skipped.
                        if (IniFile.GetString(AppVars.TASKS_FILE, "Tasks", AllTasks[a]) == "")
                        {
                            IniFile.WriteString(AppVars.TASKS_FILE, "Tasks", AllTasks[a], null);
                            continue;
                        }

                        bool taskIsDuplicate = false;

                        // Only earlier keys are compared, so the first task for a recording wins.
                        // Two tasks count as the same when their file paths match with the
                        // extension stripped, e.g. "a.wav" and "a.mp3"; tasks without a path
                        // (InitUSBRecorder) match none. Empty earlier entries are cleaned up along
                        // the way.
                        for (int iEarlier = 0; iEarlier < a; iEarlier++)
                        {
                            if (IniFile.GetString(AppVars.TASKS_FILE, "Tasks", AllTasks[iEarlier]) == "")
                            {
                                IniFile.WriteString(AppVars.TASKS_FILE, "Tasks", AllTasks[iEarlier], null);
                            }
                            else
                            {
                                if (sValue.Split('|')[1] != "" && IniFile.GetString(AppVars.TASKS_FILE, "Tasks", AllTasks[iEarlier]).Split('|')[1] != "")
                                {
                                    if (sValue.Split('|')[1].Replace(new FileInfo(sValue.Split('|')[1]).Extension, "") == IniFile.GetString(AppVars.TASKS_FILE, "Tasks", AllTasks[iEarlier]).Split('|')[1].Replace(new FileInfo(IniFile.GetString(AppVars.TASKS_FILE, "Tasks", AllTasks[iEarlier]).Split('|')[1]).Extension, ""))
                                    {
                                        taskIsDuplicate = true;
                                    }
                                }
                            }
                        }

                        // A duplicate is skipped, not deleted. It stays queued and is reconsidered
                        // on later runs once the earlier entry is gone.
                        if (taskIsDuplicate)
                        {
                            continue;
                        }

                        // Field 0 names the job. An unknown type matches no case, so its entry
                        // stays in the file untouched.
                        switch (sValue.Split('|')[0])
                        {
                            case "FTP":
                                sFile = sValue.Split('|')[1];
                                // When the listed file no longer exists but a same-named .mp3
                                // does, for example after it was compressed, the .mp3 is uploaded
                                // instead.
                                if (!(File.Exists(sFile)) && File.Exists(sFile.Replace(new FileInfo(sFile).Extension, ".mp3")))
                                {
                                    sFile = sFile.Replace(new FileInfo(sFile).Extension, ".mp3");
                                }
                                // The part of the key before the first '_' is used as the section
                                // name in the users file, for the per-user FTP settings.
                                sSubFolder = AllTasks[a].Split('_')[0];
                                deleteFile = sValue.Split('|')[2] == "True";
                                // Global FTP settings come from the config file, and the password
                                // is stored encrypted and decrypted with the shared key.
                                string sFTPServer = IniFile.GetString(AppVars.CONFIG_FILE, "General", "GlobalFTPServer");
                                string sFTPUser = IniFile.GetString(AppVars.CONFIG_FILE, "General", "GlobalFTPUserName");
                                string sFTPPass = new EncryptDecrypt(AppVars.EncryptionKey).Decrypt(IniFile.GetString(AppVars.CONFIG_FILE, "General", "GlobalFTPPassword"));
                                string sFTPPath = IniFile.GetString(AppVars.CONFIG_FILE, "General", "GlobalFTPPath");

                                // Only the exact string "True" turns on the per-user override, and
                                // then all four values come from the user's section.
                                if (IniFile.GetString(AppVars.USERS_FILE, sSubFolder, "CustomFTPSettings") == "True")
                                {
                                    sFTPServer = IniFile.GetString(AppVars.USERS_FILE, sSubFolder, "FTPServer");
                                    sFTPUser = IniFile.GetString(AppVars.USERS_FILE, sSubFolder, "FTPUserName");
                                    sFTPPass = new EncryptDecrypt(AppVars.EncryptionKey).Decrypt(IniFile.GetString(AppVars.USERS_FILE, sSubFolder, "FTPPassword"));
                                    sFTPPath = IniFile.GetString(AppVars.USERS_FILE, sSubFolder, "FTPPath");
                                }

                                if (sFile != "")
                                {
                                    // The text is picked up by TasksTimer_Tick. %FILE% becomes the
                                    // file name without folder, and %SERVER% becomes the host.
                                    m_sStatusBarText = IniFile.GetString(AppVars.STRINGS_FILE, "General", "SendingFileFTP").Replace("%FILE%", new FileInfo(sFile).Name).Replace("%SERVER%", sFTPServer);
                                }

                                LogTextBox.BeginInvoke(new UpdateLog(AddToLog), "FTP upload started - File: " + sFile);
                                try
                                {
                                    // Log calls go through BeginInvoke because this runs on the
                                    // worker thread and LogTextBox belongs to the UI thread.
                                    GeneralFunctions.UploadFileToFTPServer(sFTPServer, sFTPUser, sFTPPass, sFTPPath, sFile);

                                    // The .inf bookmark file next to the recording is sent too,
                                    // when one exists. If that second upload throws, the task is
                                    // treated as failed even though the audio was sent.
                                    if (File.Exists(sFile.Replace(new FileInfo(sFile).Extension, ".inf")))
                                    {
                                        GeneralFunctions.UploadFileToFTPServer(sFTPServer, sFTPUser, sFTPPass, sFTPPath, sFile.Replace(new FileInfo(sFile).Extension, ".inf"));
                                    }

                                    LogTextBox.BeginInvoke(new UpdateLog(AddToLog), "FTP upload finished successfully - File: " + sFile);
                                    // The entry is removed before the optional delete, so a
                                    // failure in RemoveFile cannot make the upload run again.
                                    IniFile.WriteString(AppVars.TASKS_FILE, "Tasks", AllTasks[a], null);
                                    m_sStatusBarText = "";
                                    if (deleteFile)
                                    {
                                        RemoveFile(sFile, true, true);
                                    }
                                    return;
                                }
                                catch (Exception ex)
                                {
                                    LogTextBox.BeginInvoke(new UpdateLog(AddToLog), "FTP upload failed - Reason: " + ex.Message);
                                    m_sStatusBarText = "";

                                    // On failure the user is asked to retry. Yes keeps the entry
                                    // and the loop moves on, so the upload is tried again on a
                                    // later run. Any other answer drops the entry and ends this
                                    // run.
                                    if (MessageBox.Show(IniFile.GetString(AppVars.STRINGS_FILE, "General", "FTPFailedTryAgain"), this.Text, MessageBoxButtons.YesNo) != System.Windows.Forms.DialogResult.Yes)
                                    {
                                        IniFile.WriteString(AppVars.TASKS_FILE, "Tasks", AllTasks[a], null);
                                        return;
                                    }
                                }
                                break;
                            case "Compress":
                                // Six more separators are added on top of the nine from above, so
                                // index 3 is always there.
                                sValue += "||||||";

                                sFile = sValue.Split('|')[1];
                                deleteFile = sValue.Split('|')[2] == "True";
                                keepWav = sValue.Split('|')[3] == "True";

                                // When CompressFile returns false, the entry stays queued and the
                                // loop goes on to the next task.
                                if (CompressFile(sFile, deleteFile, keepWav))
                                {
                                    IniFile.WriteString(AppVars.TASKS_FILE, "Tasks", AllTasks[a], null);
                                    m_sStatusBarText = "";
                                    return;
                                }

                                break;
                            case "Decompress":
                                // Field 1 is the path, and field 2 "True" deletes the source
                                // afterwards. The same .mp3 fallback as for uploads applies.
                                sFile = sValue.Split('|')[1];

                                if (!(File.Exists(sFile)) && File.Exists(sFile.Replace(new FileInfo(sFile).Extension, ".mp3")))
                                {
                                    sFile = sFile.Replace(new FileInfo(sFile).Extension, ".mp3");
                                }

                                deleteFile = sValue.Split('|')[2] == "True";

                                // When DecompressFile returns false, the entry stays queued.
                                if (DecompressFile(sFile, deleteFile))
                                {
                                    IniFile.WriteString(AppVars.TASKS_FILE, "Tasks", AllTasks[a], null);
                                    m_sStatusBarText = "";
                                    return;
                                }

                                break;
                            case "Backup":
                                sFile = sValue.Split('|')[1];

                                if (!(File.Exists(sFile)) && File.Exists(sFile.Replace(new FileInfo(sFile).Extension, ".mp3")))
                                {
                                    sFile = sFile.Replace(new FileInfo(sFile).Extension, ".mp3");
                                }

                                // Backup fields: 2 is the target subfolder, 3 is the keep-WAV
                                // flag, and 4 shows a message box when the backup is done.
                                sSubFolder = sValue.Split('|')[2];
                                keepWav = sValue.Split('|')[3] == "True";
                                bool showMessage = sValue.Split('|')[4] == "True";

                                // The entry is removed and the message shown only when BackupFile
                                // reports success. Otherwise it is retried on a later run.
                                if (BackupFile(sFile, sSubFolder, keepWav))
                                {
                                    IniFile.WriteString(AppVars.TASKS_FILE, "Tasks", AllTasks[a], null);
                                    m_sStatusBarText = "";
                                    if (showMessage)
                                    {
                                        MessageBox.Show(IniFile.GetString(AppVars.STRINGS_FILE, "General", "BackupFinished"), this.Text);
                                    }
                                    return;
                                }

                                break;
                            // This case never returns, so the loop goes on to the remaining tasks
                            // after it.
                            case "InitUSBRecorder":
                                try
                                {
                                    // With no recorder object the request is simply dropped.
                                    if (urUSBRecorder == null)
                                    {
                                        IniFile.WriteString(AppVars.TASKS_FILE, "Tasks", AllTasks[a], null);
                                    }
                                    else if (!(urUSBRecorder.Recording) && !(urUSBRecorder.Playing))
                                    {
                                        // The entry is removed before InitUSBRecorder runs, so a
                                        // failure there is logged but not retried. While the
                                        // recorder is recording or playing, the entry is kept and
                                        // checked again on the next run.
                                        IniFile.WriteString(AppVars.TASKS_FILE, "Tasks", AllTasks[a], null);
                                        InitUSBRecorder();
                                    }
                                }
                                catch (Exception ex)
                                {
                                    LogTextBox.BeginInvoke(new UpdateLog(AddToLog), "USB Recorder initialization failed - Reason: " + ex.Message);
                                }
                                break;
                        }
                    }
                    catch (Exception ex)
                    {
                        // The key is part of the log line, so a failing task can be found in the
                        // tasks file. Its entry stays, and it will be tried again.
                        LogTextBox.BeginInvoke(new UpdateLog(AddToLog), "Task " + AllTasks[a] + " failed - Reason: " + ex.Message);
                    }
                }
            }

            // Reached only when no task ended the run early, so text set by a task that failed or
            // was skipped is cleared here.
            m_sStatusBarText = "";
        }

        /// <summary>
        /// Fires on the UI thread. It shows the worker's latest status text and starts a new worker
        /// only when tasks are queued and no earlier worker is still alive, so this method never
        /// runs two workers at once.
        /// </summary>
        private void TasksTimer_Tick(object sender, EventArgs e)
        {
            // The copy happens even when the queue is empty, so the cleared text reaches the
            // status bar as well.
            StatusBarText = m_sStatusBarText;

            List<string> AllTasks = IniFile.GetKeys(AppVars.TASKS_FILE, "Tasks");

            if (AllTasks.Count > 0)
            {
                if (TasksThread == null || !(TasksThread.IsAlive))
                {
                    TasksThread = new Thread(ProcessTasks_Thread);
                    // As a background thread, the worker does not keep the process alive on exit.
                    // Below-normal priority keeps uploads and compression from slowing the UI.
                    TasksThread.IsBackground = true;
                    TasksThread.Priority = ThreadPriority.BelowNormal;
                    TasksThread.Start();
                }
            }
        }

        /// <summary>
        /// Tests one recording against every filter whose checkbox is ticked. The first filter that
        /// fails returns false, and with no boxes ticked every recording matches.
        /// </summary>
        private bool MatchesQuery(RecordingFile Recording)
        {
            if (FileNameContainsCheckbox.Checked)
            {
                if (!GeneralFunctions.CheckString(Recording.FileName, FileNameContainsTextBox.Text))
                {
                    return false;
                }
            }

            if (SubjectContainsCheckbox.Checked)
            {
                if (!GeneralFunctions.CheckString(Recording.Subject, SubjectContainsTextBox.Text))
                {
                    return false;
                }
            }

            if (SourceContainsCheckbox.Checked)
            {
                if (!GeneralFunctions.CheckString(Recording.Source, SourceContainsTextBox.Text))
                {
                    return false;
                }
            }

            // Bookmarks are searched in the .inf file with the recording's name in the current
            // folder. A missing or unreadable file excludes the recording.
            if (BookmarkContainsCheckbox.Checked)
            {
                try
                {
                    string sBookmarks = File.ReadAllText(m_sPath + "\\" + Recording.FileName.Replace(new FileInfo(Recording.FileName).Extension, ".inf"));
                    if (!GeneralFunctions.CheckString(sBookmarks, BookmarkContainsTextBox.Text))
                    {
                        return false;
                    }
                }
                catch (Exception)
                {
                    return false;
                }
            }

            // Only the first letter of the chosen item counts. 'P' keeps phone recordings, 'R'
            // keeps room recordings, and any other letter filters nothing.
            if (TypeCheckbox.Checked)
            {
                if ((TypeComboBox.SelectedItem.ToString()[0] == 'P' && Recording.Type != RecordingFile.RecordingType.Phone) || (TypeComboBox.SelectedItem.ToString()[0] == 'R' && Recording.Type != RecordingFile.RecordingType.Room))
                {
                    return false;
                }
            }

            // Only calendar days are compared and both ends are included, so a recording at 23:59
            // on the end day still matches.
            if (BetweenDatesCheckbox.Checked)
            {
                if ((Recording.Date.Date < DatePicker1.Value.Date) || (Recording.Date.Date > DatePicker2.Value.Date))
                {
                    return false;
                }
            }

            if (BetweenHoursCheckbox.Checked)
            {
                // An end time earlier than the start time is read as a window across midnight.
                // With 22:00–06:00, 23:00 and 05:00 pass, while 12:00 is before 22:00 and after
                // 06:00 and so is excluded.
                if (TimePicker2.Value.TimeOfDay < TimePicker1.Value.TimeOfDay)
                {
                    if ((Recording.Date.TimeOfDay < TimePicker1.Value.TimeOfDay) && (Recording.Date.TimeOfDay > TimePicker2.Value.TimeOfDay))
                    {
                        return false;
                    }
                }
                else
                {
                    // In the normal case both limits are included, so with 09:00–17:00 a recording
                    // at exactly 17:00 matches.
                    if ((Recording.Date.TimeOfDay < TimePicker1.Value.TimeOfDay) || (Recording.Date.TimeOfDay > TimePicker2.Value.TimeOfDay))
                    {
                        return false;
                    }
                }
            }

            if (BetweenLengthCheckbox.Checked)
            {
                // The picker text is read as hh:mm:ss and turned into seconds. "01:02:03" gives
                // 3600 + 120 + 3 = 3723. Text without three ':'-parts throws.
                int iLengthMin = (Convert.ToInt32(LengthPicker1.Text.Split(':')[0]) * 60 * 60) + (Convert.ToInt32(LengthPicker1.Text.Split(':')[1]) * 60) + (Convert.ToInt32(LengthPicker1.Text.Split(':')[2]));
                int iLengthMax = (Convert.ToInt32(LengthPicker2.Text.Split(':')[0]) * 60 * 60) + (Convert.ToInt32(LengthPicker2.Text.Split(':')[1]) * 60) + (Convert.ToInt32(LengthPicker2.Text.Split(':')[2]));

                // Recording.Length is compared in seconds, and both limits are included.
                if ((Recording.Length < iLengthMin) || (Recording.Length > iLengthMax))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Turns one line from a recording's .inf text into the eight grid cells: type, file name,
        /// format, date, length, subject, source and user. It returns null for a blank line or,
        /// when UseQuery is set, for a line that fails MatchesQuery. Each field is read with
        /// ParseKey using '{' and '}'.
        /// </summary>
        private object[] ReadINFLine(string LineString, bool UseQuery)
        {
            RecordingFile Recording = null;

            object[] Values = new object[8];

            // A trailing '\r' is stripped, so lines split on '\n' from CRLF text are handled, and
            // a blank CRLF line counts as empty.
            LineString = LineString.Trim('\r');

            if (LineString == "")
            {
                return null;
            }

            // When the Date field is missing or does not parse, the current time is used, so such
            // recordings match date filters as if made now.
            DateTime dtDate = DateTime.Now;

            try
            {
                string stringDate = GeneralFunctions.ParseKey(LineString, "Date", new char[] { '{', '}' }, ' ');
                dtDate = DateTime.Parse(stringDate);
            }
            catch (Exception ex)
            { }

            RecordingFile.RecordingType type = RecordingFile.RecordingType.Unknown;
            // The type comes from the first letter of Xfrom. "P…" means phone, "R…" means room,
            // and anything else stays Unknown.
            if (GeneralFunctions.ParseKey(LineString, "Xfrom", new char[] { '{', '}' }, ' ').IndexOf('P') == 0)
            {
                type = RecordingFile.RecordingType.Phone;
            }
            if (GeneralFunctions.ParseKey(LineString, "Xfrom", new char[] { '{', '}' }, ' ').IndexOf('R') == 0)
            {
                type = RecordingFile.RecordingType.Room;
            }

            // Tm may be wrapped in square brackets, which are removed first. Fewer than three
            // ':'-parts are treated as zero length.
            string stringLength = GeneralFunctions.ParseKey(LineString, "Tm", new char[] { '{', '}' }, ' ');
            stringLength = stringLength.Trim(new char[] { '[', ']' });
            if (stringLength.Split(':').Length < 3)
            {
                stringLength = "00:00:00.00";
            }
            // With "01:02:03.45": 1·3600 + 2·60 + 3 = 3723, and 45 / 100 is integer division
            // giving 0, so length is 3723. A Tm with three ':'-parts but no '.' throws here, and
            // the exception reaches the caller.
            double length = (Convert.ToInt32(stringLength.Split(':')[0]) * 3600) + (Convert.ToInt32(stringLength.Split(':')[1]) * 60) + (Convert.ToInt32(stringLength.Split(':')[2].Split('.')[0])) + Convert.ToInt32(stringLength.Split('.')[1]) / 100;

            // The file name is built as "<User>-<FileName>.wav", e.g. User "u1" and FileName
            // "0007" give "u1-0007.wav".
            string fileName = GeneralFunctions.ParseKey(LineString, "User", new char[] { '{', '}' }, ' ') + "-" + GeneralFunctions.ParseKey(LineString, "FileName", new char[] { '{', '}' }, ' ') + ".wav";

            Recording = new RecordingFile(fileName, dtDate, type, GeneralFunctions.ParseKey(LineString, "User", new char[] { '{', '}' }, ' '), length, GeneralFunctions.ParseKey(LineString, "Subject", new char[] { '{', '}' }, ' '), GeneralFunctions.ParseKey(LineString, "Source", new char[] { '{', '}' }, ' '));

            if (UseQuery)
            {
                if (!(MatchesQuery(Recording)))
                {
                    return null;
                }
            }

            // Unlike the type test above, this cell is "Rm" only when Xfrom is exactly "R", and
            // "Pn" in every other case.
            Values[0] = GeneralFunctions.ParseKey(LineString, "Xfrom", new char[] { '{', '}' }, ' ') == "R" ? "Rm" : "Pn";
            Values[1] = GeneralFunctions.ParseKey(LineString, "User", new char[] { '{', '}' }, ' ') + "-" + GeneralFunctions.ParseKey(LineString, "FileName", new char[] { '{', '}' }, ' ') + ".wav";
            // The .inf line has no format field, so the format cell always shows "N/A".
            Values[2] = "N/A";
            Values[3] = GeneralFunctions.ParseKey(LineString, "Date", new char[] { '{', '}' }, ' ');
            Values[4] = GeneralFunctions.ParseKey(LineString, "Tm", new char[] { '{', '}' }, ' ').Trim(new char[] { '[', ']' });
            Values[5] = GeneralFunctions.ParseKey(LineString, "Subject", new char[] { '{', '}' }, ' ');
            Values[6] = GeneralFunctions.ParseKey(LineString, "Source", new char[] { '{', '}' }, ' ');
            Values[7] = GeneralFunctions.ParseKey(LineString, "User", new char[] { '{', '}' }, ' ');

            return Values;
        }

        /// <summary>
        /// Maps the four codec names kept in the catalogue to the short labels shown in the grid,
        /// e.g. "CCITT u-Law" shows as "WAV". Any other name is returned unchanged.
        /// </summary>
        private string GetFormatShortName(string FormatName)
        {
            switch (FormatName)
            {
                case "CCITT u-Law":
                    return "WAV";
                case "PCM":
                    return "PCM";
                case "GSM 6.10":
                    return "GSM";
                case "Lame MP3":
                    return "MP3";
            }

            return FormatName;
        }

        /// <summary>
        /// Fills PlaylistGrid for the folder in m_sPath. The catalogue XML is read only when
        /// IgnoreWaveList is false and the folder is the initial one; otherwise a plain scan of
        /// .wav and .mp3 files is listed. UseQuery runs each row through MatchesQuery.
        /// </summary>
        private void LoadFiles(bool IgnoreWaveList, bool UseQuery)
        {
            // An empty path means no folder has been chosen yet. It is then taken from the user's
            // UserPath, the config's MainDataLocation, or the last USB device from the recorder's
            // ini, in that order, and finally from the Recordings folder under the start-up path.
            if (m_sPath == "")
            {
                if (IniFile.GetString(AppVars.USERS_FILE, AppVars.User, "UserPath") != "")
                {
                    m_sPath = IniFile.GetString(AppVars.USERS_FILE, AppVars.User, "UserPath");
                }
                else
                {
                    if (IniFile.GetString(AppVars.CONFIG_FILE, "General", "MainDataLocation") != "")
                    {
                        m_sPath = IniFile.GetString(AppVars.CONFIG_FILE, "General", "MainDataLocation");
                    }
                    else
                    {
                        if (IniFile.GetString("c:\\usbxrec\\userx.ini", "GENERAL", "LASTUSB") != "")
                        {// AUTODETECT USB
                            m_sPath = "c:\\usbxrec\\USB" + IniFile.GetString("c:\\usbxrec\\userx.ini", "GENERAL", "LASTUSB");
                            IniFile.WriteString(AppVars.CONFIG_FILE, "General", "MainDataLocation", m_sPath);
                            MainDataLocationTextBox.Text = m_sPath;
                        }
                    }
                }

                if (m_sPath == "")
                {
                    m_sPath = AppVars.STARTUP_PATH + "\\Recordings";
                }

                // The chosen folder is created if missing, so the watcher and file scans below
                // have a directory to work on.
                if (!(Directory.Exists(m_sPath)))
                {
                    Directory.CreateDirectory(m_sPath);
                }

                // The folder found here is remembered as the initial one. Only that folder's
                // catalogue is read below, while other folders browsed to later are listed by a
                // file scan.
                m_sInitialPath = m_sPath;
            }

            // The watcher reports changes to .inf files in the folder now shown, and replaces the
            // previous folder's. It is given the full path, as the runtime maps the "\\" of m_sPath
            // only there.
            if (fswListWatcher != null)
                fswListWatcher.Dispose();
            fswListWatcher = new FileSystemWatcher(new DirectoryInfo(m_sPath).FullName, "*.inf");
            fswListWatcher.Changed += new FileSystemEventHandler(fswListWatcher_Changed);
            fswListWatcher.EnableRaisingEvents = true;

            // The stop button is shown only while a query is filtering the list.
            StopQueryBtn.Visible = UseQuery;

            RecordingFile Recording = null;

            FolderTextBox.Text = m_sPath;
            // Existing rows are cleared first, so every call, including the nested call below,
            // rebuilds the list from scratch.
            PlaylistGrid.Rows.Clear();
            // One array is reused for every row, since each Rows.Add copies its current values
            // into the new row's cells.
            object[] Values = new object[8];

            bool bFileDeleted = false;

            XmlDocument xmlList = new XmlDocument();

            if (!IgnoreWaveList && (m_sPath == m_sInitialPath))
            {
                // A missing catalogue is built from the folder's contents before loading.
                if (!File.Exists(m_sPath + "\\RecordingsList.xml"))
                {
                    CreateXMLListForFolder(m_sPath + "\\RecordingsList.xml", m_sPath);
                }

                bool xmlOk = false;
                int iRetries = 0;
                // XML errors rebuild the catalogue from the folder. Other errors, such as a locked
                // file, are retried every 100 ms while the UI keeps pumping messages, at most 10
                // times; then the list stays empty.
                while (!xmlOk && iRetries++ < 10)
                {
                    try
                    {
                        xmlList.Load(m_sPath + "\\RecordingsList.xml");
                        xmlOk = true;
                    }
                    catch (Exception ex)
                    {
                        if (ex.Source == "System.Xml")
                        {
                            File.Delete(m_sPath + "\\RecordingsList.xml");
                            CreateXMLListForFolder(m_sPath + "\\RecordingsList.xml", m_sPath);
                        }
                        Thread.Sleep(100);
                        Application.DoEvents();
                    }
                }

                // Each Recording node gives one row, unless its audio file is gone or the query
                // rejects it.
                XmlNodeList RecordsList = xmlList.SelectNodes("Recordings/Recording");
                for (int a = 0; a < RecordsList.Count; a++)
                {
                    // Catalogue entries whose file no longer exists are taken out of the document
                    // in memory. The flag makes the pruned document get saved after the grid is
                    // filled.
                    if (!File.Exists(m_sPath + "\\" + RecordsList[a].SelectSingleNode("FileName").InnerText))
                    {
                        RecordsList[a].RemoveAll();
                        RecordsList[a].ParentNode.RemoveChild(RecordsList[a]);

                        bFileDeleted = true;
                    }
                    else
                    {
                        // An unparsable or missing date falls back to the current time.
                        DateTime dtDate = DateTime.Now;
                        try
                        {
                            string sDate = RecordsList[a].SelectSingleNode("Date").InnerText;
                            // The list's dates are written as MM/dd/yy, whatever the user's culture.
                            dtDate = DateTime.Parse(sDate, System.Globalization.CultureInfo.InvariantCulture);
                        }
                        catch (Exception ex)
                        { }

                        RecordingFile.RecordingType type = RecordingFile.RecordingType.Unknown;
                        if (RecordsList[a].SelectSingleNode("Xfrom").InnerText.IndexOf("P") == 0)
                        {
                            type = RecordingFile.RecordingType.Phone;
                        }
                        if (RecordsList[a].SelectSingleNode("Xfrom").InnerText.IndexOf("R") == 0)
                        {
                            type = RecordingFile.RecordingType.Room;
                        }

                        // Tm in the catalogue is used without bracket trimming and is parsed the
                        // same way as in ReadINFLine, so "00:01:30.50" gives 90 seconds.
                        string stringLength = RecordsList[a].SelectSingleNode("Tm").InnerText;
                        if (stringLength.Split(':').Length < 3)
                        {
                            stringLength = "00:00:00.00";
                        }
                        double length = (Convert.ToInt32(stringLength.Split(':')[0]) * 3600) + (Convert.ToInt32(stringLength.Split(':')[1]) * 60) + (Convert.ToInt32(stringLength.Split(':')[2].Split('.')[0])) + Convert.ToInt32(stringLength.Split('.')[1]) / 100;

                        Recording = new RecordingFile(RecordsList[a].SelectSingleNode("FileName").InnerText, dtDate, type, RecordsList[a].SelectSingleNode("User").InnerText, length, RecordsList[a].SelectSingleNode("Subject").InnerText, RecordsList[a].SelectSingleNode("Source").InnerText);

                        if (UseQuery)
                        {
                            if (!(MatchesQuery(Recording)))
                            {
                                continue;
                            }
                        }

                        // The type cell shows "N/A", "Rm" or "Pn", and a "+" is added when the
                        // Bookmarks node has children, e.g. "Pn+".
                        Values[0] = "N/A";
                        if (type == RecordingFile.RecordingType.Room)
                        {
                            Values[0] = "Rm";
                        }
                        if (type == RecordingFile.RecordingType.Phone)
                        {
                            Values[0] = "Pn";
                        }
                        if (RecordsList[a].SelectSingleNode("Bookmarks").ChildNodes.Count > 0)
                        {
                            Values[0] += "+";
                        }
                        Values[1] = RecordsList[a].SelectSingleNode("FileName").InnerText;
                        // An entry without a Format node makes the whole catalogue be treated as
                        // outdated. The file is deleted and LoadFiles is called again with the
                        // same arguments. That call finds no file, rebuilds it, and starts the
                        // grid over.
                        if (RecordsList[a].SelectSingleNode("Format") != null)
                        {
                            Values[2] = GetFormatShortName(RecordsList[a].SelectSingleNode("Format").InnerText);
                        }
                        else
                        {
                            File.Delete(m_sPath + "\\RecordingsList.xml");
                            this.LoadFiles(IgnoreWaveList, UseQuery);
                            return;
                        }
                        Values[3] = RecordsList[a].SelectSingleNode("Date").InnerText;
                        Values[4] = stringLength;
                        Values[5] = RecordsList[a].SelectSingleNode("Subject").InnerText;
                        Values[6] = RecordsList[a].SelectSingleNode("Source").InnerText;
                        Values[7] = GeneralFunctions.GetXMLKeyOrDefault(RecordsList[a], "User", "N/A");

                        PlaylistGrid.Rows.Add(Values);
                    }
                }
            }
            else
            {
                // Scan mode lists every .wav and then every .mp3 using creation time as the date.
                // Type, length and text fields are empty, so length, type, subject and source
                // filters work on blank values.
                FileInfo[] WAVS = new DirectoryInfo(m_sPath).GetFiles("*.wav");
                for (int a = 0; a < WAVS.Length; a++)
                {
                    // Length 0 means a length filter with a minimum above 00:00:00 rejects every
                    // scanned file.
                    Recording = new RecordingFile(WAVS[a].Name, WAVS[a].CreationTime, RecordingFile.RecordingType.Unknown, "", 0, "", "");

                    if (UseQuery)
                    {
                        if (!(MatchesQuery(Recording)))
                        {
                            continue;
                        }
                    }

                    Values[0] = "";
                    Values[1] = WAVS[a].Name;
                    Values[2] = "";
                    Values[3] = WAVS[a].CreationTime;
                    Values[4] = "N/A";
                    Values[5] = "";
                    Values[6] = "";
                    Values[7] = "N/A";

                    PlaylistGrid.Rows.Add(Values);
                }

                // MP3 rows are marked "MP3" in the format column, while WAV rows leave it blank.
                FileInfo[] MP3S = new DirectoryInfo(m_sPath).GetFiles("*.mp3");
                for (int a = 0; a < MP3S.Length; a++)
                {
                    Recording = new RecordingFile(MP3S[a].Name, MP3S[a].CreationTime, RecordingFile.RecordingType.Unknown, "", 0, "", "");

                    if (UseQuery)
                    {
                        if (!(MatchesQuery(Recording)))
                        {
                            continue;
                        }
                    }

                    Values[0] = "";
                    Values[1] = MP3S[a].Name;
                    Values[2] = "MP3";
                    Values[3] = MP3S[a].CreationTime;
                    Values[4] = "N/A";
                    Values[5] = "";
                    Values[6] = "";
                    Values[7] = "N/A";

                    PlaylistGrid.Rows.Add(Values);
                }
            }

            // The count is taken after filtering, so it shows the rows listed, not the files in
            // the folder.
            ListedItemsValue.Text = PlaylistGrid.Rows.Count.ToString();

            // With ViewListLIFO set to "True" the newest recordings come first; otherwise the
            // oldest come first.
            if (IniFile.GetString(AppVars.USERS_FILE, AppVars.User, "ViewListLIFO") == "True")
            {
                PlaylistGrid.Sort(PlaylistGrid.Columns["Date"], ListSortDirection.Descending);
            }
            else
            {
                PlaylistGrid.Sort(PlaylistGrid.Columns["Date"], ListSortDirection.Ascending);
            }

            // The pruned catalogue is written back only when entries were removed. The same
            // 10-try, 100 ms retry is used, and if every try fails the file keeps its stale
            // entries until the next load prunes them again.
            if (bFileDeleted)
            {
                bool xmlOk = false;
                int iRetries = 0;
                while (!xmlOk && iRetries++ < 10)
                {
                    try
                    {
                        xmlList.Save(m_sPath + "\\RecordingsList.xml");
                        xmlOk = true;
                    }
                    catch (Exception ex)
                    {
                        Thread.Sleep(100);
                        Application.DoEvents();
                    }
                }
            }
        }
    }
}
