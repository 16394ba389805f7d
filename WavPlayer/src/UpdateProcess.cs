/*
 * Downloads a newline-separated list of files one at a time into a target folder, shows per-file
 * and overall progress, and then hands off to an Updater executable. Each entry is
 * comma-separated, and field [3] holds the MD5 hash the download is checked against. Shown parses
 * the list, and DownloadNextFile starts one async WebClient download. Its completion handler
 * verifies the file, advances the index and calls DownloadNextFile again, so the chain runs until
 * the index passes the entry count. A forced update cannot be cancelled; otherwise Cancel sets a
 * flag that the completion handler reads.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;

namespace WavPlayer
{
    public partial class UpdateProcess : Form
    {
        //Array Index
        //[0] = Path
        //[1] = Length
        //[2] = Last Modified
        private string[] m_asFilesToUpdate;

        /// <summary>
        /// Raw list text, kept until Shown splits it into m_asFilesToUpdate.
        /// </summary>
        private string m_sFilesToUpdate = "";
        private string m_sTargetPath = "";
        /// <summary>
        /// Sum of field [1] over all entries and the denominator of the progress bar; while it is
        /// zero the bar is left untouched.
        /// </summary>
        private long m_nTotalSize = 0;
        /// <summary>
        /// Bytes of finished entries; entries skipped by IsInsideTargetPath are never added, so the
        /// bar can stay below 100.
        /// </summary>
        private long m_nTotalDownloaded = 0;
        /// <summary>
        /// Shared by UpdateDownloadStatus and both WebClient handlers, so it advances only after a
        /// download has completed.
        /// </summary>
        private int m_nCurrentFileIndex = 0;
        /// <summary>
        /// Counts entries only up to the first empty line, so a trailing newline adds no entry.
        /// </summary>
        private int m_nTotalFiles = 0;
        private bool m_bForcedUpdate = false;
        private bool m_bCanceled = false;
        private WebClient m_oWebClient = null;
        
        public UpdateProcess(string FilesToUpdate, string TargetPath, bool ForcedUpdate)
        {
            InitializeComponent();

            m_sFilesToUpdate = FilesToUpdate;
            m_sTargetPath = TargetPath;
            m_bForcedUpdate = ForcedUpdate;
        }


        private void DownloadNextFile()
        {
            // The index has passed the last entry, so every download has finished.
            if (m_nCurrentFileIndex > (m_nTotalFiles - 1))
            {
                if (File.Exists(m_sTargetPath + "\\Updater.exe"))
                {
                    // A downloaded Updater.exe replaces the copy in the startup folder only if its
                    // hash still matches its entry.
                    for (int i = 0; i < m_asFilesToUpdate.Length; i++)
                    {
                        if (m_asFilesToUpdate[i] == "")
                        {
                            break;
                        }

                        if (m_asFilesToUpdate[i].Split(',')[0] == "\\Updater.exe")
                        {
                            if (m_asFilesToUpdate[i].Split(',')[3] == GeneralFunctions.GetFileMD5(m_sTargetPath + "\\Updater.exe"))
                            {
                                File.Delete(AppVars.STARTUP_PATH + "\\Updater.exe");
                                File.Move(m_sTargetPath + "\\Updater.exe", AppVars.STARTUP_PATH + "\\Updater.exe");
                            }
                        }     
                    }
                }

                try
                {
                    if (!m_bCanceled)
                    {
                        Process.Start(Path.Combine(AppVars.STARTUP_PATH, "Updater.exe"), Process.GetCurrentProcess().ProcessName + " " +
                            new FileInfo(Application.ExecutablePath).Name);
                        Application.Exit();
                        // Under Mono, Application.Exit from inside these modal dialogs ends only the
                        // innermost message loop, so the process is ended here for the Updater.
                        Environment.Exit(0);
                    }
                }
                catch (Exception)
                {
                    // Any failure while starting the Updater is reported, and the form then
                    // closes.
                    MessageBox.Show(IniFile.GetString(AppVars.STRINGS_FILE, "AutoUpdate", "AutoUpdateFailed"));
                }

                this.Close();
            }
            else
            {
                // Entries that resolve outside the target folder are skipped without a download
                // and without counting their bytes.
                if (!IsInsideTargetPath(m_asFilesToUpdate[m_nCurrentFileIndex].Split(',')[0]))
                {
                    m_nCurrentFileIndex++;
                    DownloadNextFile();
                    return;
                }

                string vPath = m_sTargetPath + m_asFilesToUpdate[m_nCurrentFileIndex].Split(',')[0];
                // Relative paths begin with a backslash because they are appended directly to the
                // target path.
                string sFolder = new FileInfo(vPath).DirectoryName;

                if (!Directory.Exists(sFolder))
                {
                    // The folder must exist before DownloadFileAsync can write into it.
                    Directory.CreateDirectory(sFolder);
                }

                UpdateDownloadStatus(0);

                m_oWebClient = new WebClient();

                m_oWebClient.DownloadProgressChanged += oWebClient_DownloadProgressChanged;
                m_oWebClient.DownloadFileCompleted += oWebClient_DownloadFileCompleted;

                // The URL is the configured base path plus the relative path with its backslashes
                // turned into slashes.
                m_oWebClient.DownloadFileAsync(new Uri(IniFile.GetString(AppVars.CONFIG_FILE, "AutoUpdate", "UpdateFilesBasePath")
                            + "/" + m_asFilesToUpdate[m_nCurrentFileIndex].Split(',')[0].Replace('\\', '/')),
                            m_sTargetPath + m_asFilesToUpdate[m_nCurrentFileIndex].Split(',')[0]);
            }
        }

        private void oWebClient_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // A new WebClient is created for each file and disposed once that file completes.
            m_oWebClient.Dispose();

            if (e.Error != null || m_bCanceled)
            {
                // Removes any partial file left by an error or a cancel.
                if (File.Exists(m_sTargetPath + m_asFilesToUpdate[m_nCurrentFileIndex].Split(',')[0]))
                {
                    File.Delete(m_sTargetPath + m_asFilesToUpdate[m_nCurrentFileIndex].Split(',')[0]);
                }

                // A failed download ends the update, which is reported and not handed to the
                // Updater; a cancelled one's form is already gone.
                if (!m_bCanceled)
                {
                    MessageBox.Show(IniFile.GetString(AppVars.STRINGS_FILE, "AutoUpdate", "AutoUpdateFailed"));
                    this.Close();
                }
                return;
            }
            else
            {
                // A hash mismatch deletes the file, but the chain still moves on and the entry's
                // length still counts as downloaded.
                if (GeneralFunctions.GetFileMD5(m_sTargetPath + m_asFilesToUpdate[m_nCurrentFileIndex].Split(',')[0])
                    != m_asFilesToUpdate[m_nCurrentFileIndex].Split(',')[3])
                {
                    File.Delete(m_sTargetPath + m_asFilesToUpdate[m_nCurrentFileIndex].Split(',')[0]);
                }
                else
                {
                    // Field [2] is read as DateTime ticks.
                    File.SetLastWriteTime(m_sTargetPath + m_asFilesToUpdate[m_nCurrentFileIndex].Split(',')[0],
                        new DateTime(Convert.ToInt64(m_asFilesToUpdate[m_nCurrentFileIndex].Split(',')[2])));
                }
            }

            // Lets the form repaint between files.
            Application.DoEvents();

            UpdateDownloadStatus(Convert.ToInt64(m_asFilesToUpdate[m_nCurrentFileIndex].Split(',')[1]));

            this.m_nTotalDownloaded += Convert.ToInt64(m_asFilesToUpdate[m_nCurrentFileIndex].Split(',')[1]);

            m_nCurrentFileIndex++;

            DownloadNextFile();
        }

        /// <summary>
        /// Both paths go through GetFullPath, so ".." segments collapse first. With target C:\App,
        /// "\..\x.dll" becomes C:\x.dll, which does not start with "C:\App\" and is rejected. The
        /// length check rejects a path equal to the folder itself, and malformed paths throw and
        /// return false.
        /// </summary>
        private bool IsInsideTargetPath(string RelativePath)
        {
            try
            {
                string sBase = Path.GetFullPath(m_sTargetPath + "\\");
                string sFull = Path.GetFullPath(m_sTargetPath + RelativePath);
                return sFull.StartsWith(sBase, StringComparison.OrdinalIgnoreCase) && sFull.Length > sBase.Length;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private void oWebClient_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            UpdateDownloadStatus(e.BytesReceived);
        }
        
        private void UpdateDownloadStatus(Int64 CurrentFileBytesReceived)
        {
            DownloadStatus.Text = m_asFilesToUpdate[m_nCurrentFileIndex].Split(',')[0] + ", " + CurrentFileBytesReceived.ToString()
                + " / " + m_asFilesToUpdate[m_nCurrentFileIndex].Split(',')[1];

            //Update the bar
            if (m_nTotalSize != 0)
            {
                // With a total of 1000, 400 bytes done and 150 of the current file received, the
                // bar shows 55. The result is clamped to 0–100.
                progressBar1.Value = Math.Max(Math.Min(Convert.ToInt32(((m_nTotalDownloaded + CurrentFileBytesReceived) * 100.0 / m_nTotalSize)), 100), 0); 
            }
        }

        private void DownloadingPleaseWait_Load(object sender, EventArgs e)
        {
            CancelBtn.Enabled = false;
        }


        private void CancelBtn_Click(object sender, EventArgs e)
        {
            // During a forced update the click does nothing.
            if (!m_bForcedUpdate)
            {
                m_bCanceled = true;
                m_oWebClient.CancelAsync();
                this.Dispose();
                this.Close();
            }
        }

        private void UpdateProcess_Shown(object sender, EventArgs e)
        {
            // The list is split on '\n' only.
            m_asFilesToUpdate = m_sFilesToUpdate.Split('\n');

            for (int i = 0; i < m_asFilesToUpdate.Length; i++)
            {
                if (m_asFilesToUpdate[i] == "")
                {
                    break;
                }

                m_nTotalFiles++;
                // Field [1] must parse as a long, or Convert throws.
                m_nTotalSize += Convert.ToInt64(m_asFilesToUpdate[i].Split(',')[1]);
            }

            DownloadNextFile();
        }

        private void LoadAppearance()
        {
            // These texts come from the strings INI file's AutoUpdate section and replace the
            // designer defaults.
            DownloadingLabel.Text = IniFile.GetString(AppVars.STRINGS_FILE, "AutoUpdate", "DownloadingLabel");
            CancelBtn.Text = IniFile.GetString(AppVars.STRINGS_FILE, "AutoUpdate", "BtnCancel");

            this.Text = IniFile.GetString(AppVars.STRINGS_FILE, "AutoUpdate", "UpdateProcessTitle");
        }

        private void UpdateProcess_Load(object sender, EventArgs e)
        {
            LoadAppearance();
        }
    }
}
