using System;
using System.IO;
using System.Text;
using System.Net;
using System.Xml;
using System.Globalization;
using System.Windows.Forms;
using System.Drawing;
using System.Resources;
using System.Management;
using System.Security.Cryptography;
using Microsoft.Win32;
using Microsoft.DirectX.AudioVideoPlayback;

namespace WavPlayer
{
    class GeneralFunctions
    {
        /// <summary>
        /// Converts a double value for seconds to a string separated by ':'.
        /// For example, the string will be [HH:MM:SS] or [HH:MM:SS:HH]
        /// </summary>
        /// <param name="Seconds">Double value for seconds</param>
        /// <param name="AddMSec">True if milliseconds should also be included</param>
        /// <returns>The value as a string with the format [HH:MM:SS:HH]</returns>
        public static string SecondsToTimeString(double Seconds, bool AddMSec)
        {
            // Hours are not wrapped at 24, so 90000 gives "25:00:00". For 3725.5 the parts are
            // 3725.5/3600 = 1, floor(3725.5/60) % 60 = 62 % 60 = 2 and 3725.5 % 60 = 5, giving
            // "01:02:05".
            string s = (Convert.ToInt32(Math.Floor(Seconds / 3600)))
                                .ToString().PadLeft(2, '0') + ":" + ((Convert.ToInt32(Math.Floor(Seconds / 60) % 60)))
                                .ToString().PadLeft(2, '0') + ":" + ((Convert.ToInt32(Math.Floor((Seconds % 60)))))
                                .ToString().PadLeft(2, '0');

            if (AddMSec)
            {
                // The fraction is hundredths, joined with '.', not ':'. For 3725.5, 372550 % 100 =
                // 50, so the result is "01:02:05.50".
                s += "." + ((Convert.ToInt32(Math.Floor(Seconds * 100 % 100))))
                                .ToString().PadLeft(2, '0');
            }

            return s;
        }

        /// <summary>
        /// Returns an image from file using the params from the ini file
        /// </summary>
        /// <param name="ConfigFile">Full path to the ini file</param>
        /// <param name="Section">Ini file section</param>
        /// <param name="Keyword">Ini file keyword</param>
        /// <returns>The image represented by the keyword</returns>
        public static Image GetImage (string ConfigFile, string Section, string Keyword) {

            // The ini value is a path relative to the application folder. A missing file returns
            // null instead of throwing.
            if (File.Exists(AppVars.STARTUP_PATH+"\\"+IniFile.GetString(ConfigFile, Section, Keyword))) {
                return Image.FromStream(new MemoryStream(File.ReadAllBytes(AppVars.STARTUP_PATH+"\\"+IniFile.GetString(ConfigFile, Section, Keyword))));
            } else {
                return null;
            }
            
        }

        /// <summary>
        /// Returns an image from file using the filename of the image
        /// </summary>
        /// <param name="ImageFileName">Filename of the image including extention</param>
        /// <returns>The image represented by the keyword</returns>
        public static Image GetImage(string ImageFileName)
        {

            if (File.Exists(AppVars.STARTUP_PATH + "\\" + ImageFileName))
            {
                return Image.FromStream(new MemoryStream(File.ReadAllBytes(AppVars.STARTUP_PATH + "\\" + ImageFileName)));
            }
            else
            {
                return null;
            }

        }

        /// <summary>
        /// Returns an icon from file using the params from the ini file
        /// </summary>
        /// <param name="ConfigFile">Full path to the ini file</param>
        /// <param name="Section">Ini file section</param>
        /// <param name="Keyword">Ini file keyword</param>
        /// <returns>The icon represented by the keyword</returns>
        public static Icon GetIcon(string ConfigFile, string Section, string Keyword)
        {

            try
            {
                if (File.Exists(AppVars.STARTUP_PATH + "\\" + IniFile.GetString(ConfigFile, Section, Keyword)))
                {
                    Image img = Image.FromStream(new MemoryStream(File.ReadAllBytes(AppVars.STARTUP_PATH + "\\" + IniFile.GetString(ConfigFile, Section, Keyword))));
                    // The image is drawn onto a new bitmap of the same size, and the icon handle
                    // is taken from that bitmap.
                    System.Drawing.Bitmap bitmp = new Bitmap(img.Width, img.Height);
                    using (Graphics gph = Graphics.FromImage(bitmp))
                        gph.DrawImage(img, new Point(0, 0));

                    // The icon handle is a copy, so the image and the bitmap are released here.
                    Icon icIcon = Icon.FromHandle(bitmp.GetHicon());
                    img.Dispose();
                    bitmp.Dispose();
                    return icIcon;
                }
                return null;
            }
            catch (Exception)
            {
                // Any failure while loading or converting the image returns null.
                return null;
            }
            
        }

        /// <summary>
        /// Returns a color from an ini keyword formatted as HEX value
        /// </summary>
        /// <param name="ConfigFile">Full path to the ini file</param>
        /// <param name="Section">Ini file section</param>
        /// <param name="Keyword">Ini file keyword</param>
        /// <returns>The color represented by the keyword</returns>
        public static Color GetColor(string ConfigFile, string Section, string Keyword)
        {

            try
            {
                // The hex text is read as ARGB. "FF0000FF" is opaque blue, while a six-digit
                // "0000FF" has alpha 0 and is fully transparent.
                return Color.FromArgb(Convert.ToInt32(IniFile.GetString(ConfigFile, Section, Keyword), 16));
            }
            catch (Exception)
            {

                // A bad value shows a message naming the keyword and falls back to white, so the
                // caller never receives an exception.
                MessageBox.Show("Wrong color value at keyword " + Keyword + " - " + IniFile.GetString(ConfigFile, Section, Keyword));
                return Color.White;
            }
        }

        /// <summary>
        /// Returns an int value from a keyword
        /// </summary>
        /// <param name="ConfigFile">Full path to the ini file</param>
        /// <param name="Section">Ini file section</param>
        /// <param name="Keyword">Ini file keyword</param>
        /// <returns>The int value represented by the keyword</returns>
        public static int GetInt(string ConfigFile, string Section, string Keyword)
        {

            try
            {
                return Convert.ToInt32(IniFile.GetString(ConfigFile, Section, Keyword));
            }
            catch (Exception)
            {

                // A bad value shows a message and returns 0.
                MessageBox.Show("Wrong integer value at keyword " + Keyword + " - " + IniFile.GetString(ConfigFile, Section, Keyword));
                return 0;
            }
        }

        /// <summary>
        /// Returns the MD5 result that was calculated from the file given
        /// </summary>
        /// <param name="FileName">Filename to check</param>
        /// <returns>A string representing the hash as a Base 16 number</returns>
        public static string GetFileMD5(string FileName)
        {

            // FileShare.Read lets other readers open the file while it is being hashed.
            FileStream file = new System.IO.FileStream(FileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read, 8192);
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            try
            {
                md5.ComputeHash(file);
            }
            finally
            {
                file.Close();
            }

            StringBuilder sb = new StringBuilder();
            foreach (byte b in md5.Hash)
            {
                // Each byte is written as uppercase hex with at least one digit, so bytes below
                // 0x10 give a single character. CheckForUpdates compares this text with the hash
                // in the server list, so both sides must use the same format.
                sb.Append(string.Format("{0:X1}",b));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Parses SourceString formatted with AspString parameters (XX=YY&ZZ=ZZ) for requested keyword
        /// </summary>
        /// <param name="SourceString">String to search for value of keyword i.e. "AA=BB&CC=DD"</param>
        /// <param name="Keyword">Keyword to search in the source string i.e. "AA"</param>
        /// <returns>The value for the keyword</returns>
        public static string ParseKey(string SourceString, string Keyword)
        {
            return ParseKey(SourceString, Keyword, new char[] { '&' }, '=');
        }

        /// <summary>
        /// Parses SourceString for a keyword according to the params given
        /// </summary>
        /// <param name="SourceString">String to search for value of keyword</param>
        /// <param name="Keyword">Keyword to search in the source string</param>
        /// <param name="Delimiter">Keywords seperator</param>
        /// <param name="EqualsChar">Keyword value seperator</param>
        /// <returns>The value for the keyword</returns>
        public static string ParseKey(string SourceString, string Keyword, char [] Delimiter, char EqualsChar)
        {
            // The first pair whose key matches exactly, case included, wins. The value is
            // everything after the first EqualsChar, so "AA=B=C" gives "B=C" for "AA".
            for (int i = 0; i < SourceString.Split(Delimiter).Length; i++)
            {
                if (SourceString.Split(Delimiter)[i].Split(new char[] { EqualsChar })[0] == Keyword)
                {
                    if (SourceString.Split(Delimiter)[i].IndexOf(EqualsChar) + 1 < SourceString.Split(Delimiter)[i].Length)
                    {

                        return SourceString.Split(Delimiter)[i].Substring(SourceString.Split(Delimiter)[i].IndexOf(EqualsChar) + 1);
                    }
                    else
                    {
                        return "";
                    }
                }
            }
            // A missing key and an empty value both return "".
            return "";
        }

        /// <summary>
        /// Uploads a filename to an FTP server
        /// </summary>
        /// <param name="UserName">FTP Username</param>
        /// <param name="Password">FTP Password</param>
        /// <param name="Path">On destination server</param>
        /// <param name="Filename">Local full filename</param>
        public static void UploadFileToFTPServer(string ServerAddress, string UserName, string Password, string Path, string Filename)
        {

            // The upload reads from a temporary copy, but the remote name is taken from the
            // original file name.
            string tempFileName = System.IO.Path.GetTempFileName();
            File.Copy(Filename, tempFileName, true);


            // Get the object used to communicate with the server.
            ServerAddress = ServerAddress.TrimEnd(new char[] { '/' });
            // Trailing slashes are trimmed so the URL joins to Server/Path/Name with single
            // slashes.
            Path = Path.TrimEnd(new char[] { '/' });
            Path = Path.TrimEnd(new char[] { '\\' });

            FtpWebRequest request = (FtpWebRequest)WebRequest.Create(ServerAddress + "/" + Path + "/" + new FileInfo(Filename).Name);
            request.Method = "STOR";

            FileStream fs = new System.IO.FileStream(tempFileName, FileMode.Open);
            BinaryReader reader = new BinaryReader(fs);

            request.Credentials = new NetworkCredential(UserName, Password);

            byte[] b = reader.ReadBytes((int)new FileInfo(Filename).Length);
            reader.Close();
            // Copy the contents of the file to the request stream.
            request.ContentLength = b.Length;

            // The temporary copy is deleted whether or not the upload succeeds.
            try
            {
                using (Stream sr = request.GetRequestStream())
                {
                    sr.Write(b, 0, b.Length);
                }

                FtpWebResponse response = (FtpWebResponse)request.GetResponse();
                response.Close();
            }
            finally
            {
                fs.Close();
                File.Delete(tempFileName);
            }
        }


        /// <summary>
        /// Return true is InputString in within boundaries of SearchString
        /// </summary>
        /// <param name="InputString">String being searched by SearchString</param>
        /// <param name="SearchString">String that acts as a filter</param>
        /// <returns>Boolen result</returns>
        public static bool CheckString(string InputString, string SearchString)
        {

            // A blank filter matches everything.
            if ((SearchString.Trim()) == "")
            {
                return true;
            }
            else
            {

                EvalMathExpression.Initialize();
                // The spaces around AND and OR are consumed here, so terms are split without them.
                // Parentheses stay in the expression for the evaluator.
                SearchString = SearchString.Replace(" AND ", "*");
                SearchString = SearchString.Replace(" OR ", "+");

                // The operators and parentheses are kept as pieces of their own, so each term is
                // replaced where it stands, never inside another term that contains it.
                string[] theSearch = System.Text.RegularExpressions.Regex.Split(SearchString, @"([()*+])");

                for (int i = 0; i < theSearch.Length; i++)
                {
                    if ("()*+".Contains(theSearch[i]))
                    {
                        continue;
                    }
                    // Each term becomes "1" if the input contains it, ignoring case, and "0"
                    // otherwise. For input "Dog and cat" and filter "cat AND dog", the expression
                    // becomes "1*1" = 1, so the result is true.
                    theSearch[i] = (InputString.ToUpper().IndexOf(theSearch[i].ToUpper()) > -1) ? "1" : "0";
                }

                return (EvalMathExpression.EvaluateStringAsDouble(string.Concat(theSearch)) > 0);
            }

        }

        /// <summary>
        /// Checks if outlook version >= 2000 is installed
        /// </summary>
        /// <returns>Boolean result</returns>
        public static bool IsOutlookInstalled()
        {

            // If Outlook.Application exists, then the client has Outlook.
            Type outlookType = GetTypeFromProgID("Outlook.Application");

            // The version-specific ProgID is only tried when the generic one is not registered.
            if (outlookType == null)
            {
                // Outlook.Application doesn't exist, check if Outlook version specific exists
                RegistryKey key = null;
                try
                {
                    key = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Office", false);
                    if (key != null)
                    {
                        double high = 0;
                        double current = 0;
                        string[] names = key.GetSubKeyNames();


                        for (int i = 0; i < names.Length; i++)
                        {

                            current = 0;
                            try
                            {
                                // Subkey names are parsed with en-US rules so "16.0" reads the
                                // same under any locale. Names that are not numbers stay 0 and are
                                // ignored.
                                current = Convert.ToDouble(names[i], CultureInfo.CreateSpecificCulture("en-US").NumberFormat);
                            }
                            catch
                            {
                            }

                            if (current > high)
                                high = current;
                        }
                        key.Close();

                        // ToString uses the current culture, so a decimal comma is changed to '.'.
                        // For example, 16 gives "Outlook.Application.16".
                        if (high != 0)
                            outlookType = GetTypeFromProgID("Outlook.Application." + high.ToString().Replace(",", "."));
                    }
                }
                catch
                {
                    if (key != null)
                        key.Close();
                }
            }

            return outlookType != null;
        }

        /// <summary>
        /// Type.GetTypeFromProgID. Where there is no COM (Mono throws NotImplementedException), a
        /// ProgID registered under HKEY_CLASSES_ROOT, as Outlook's setup registers it, stands for
        /// the Application class of the Outlook interop assembly.
        /// </summary>
        private static Type GetTypeFromProgID(string ProgID)
        {
            try
            {
                return Type.GetTypeFromProgID(ProgID, false);
            }
            catch (NotImplementedException)
            {
                RegistryKey key = Registry.ClassesRoot.OpenSubKey(ProgID, false);
                if (key == null)
                {
                    return null;
                }
                key.Close();
                return typeof(Microsoft.Office.Interop.Outlook.Application);
            }
        }

        /// <summary>
        /// Returns the installed Outlook version as registered under Outlook.Application\CurVer
        /// </summary>
        /// <returns>The major version number, or 9 if it can't be determined</returns>
        public static int GetOfficeVersion()
        {

            RegistryKey key = null;
            try
            {
                key = Registry.ClassesRoot.OpenSubKey(@"Outlook.Application\CurVer", false);
                if (key != null)
                {
                    // Value template is "Outlook.Application<.Version>", assuming default is Office 2000

                    string version = key.GetValue("", "Outlook.Application.9").ToString();
                    key.Close();

                    // "Outlook.Application.16" becomes 16. A value with no dot, a missing key or a
                    // parse error falls through to 9.
                    int i = version.LastIndexOf(".");

                    if (i >= 0)
                    {
                        version = version.Remove(0, i + 1);
                        return Convert.ToInt32(version);
                    }

                }
            }
            catch (Exception)
            {

            }
            return 9;
        }

        /// <summary>
        /// returns an XML tag retreived from a given XML path or a default string if that path doesnt exist
        /// </summary>
        /// <param name="XmlDoc">Root XML object to serach</param>
        /// <param name="XPath">XPath String</param>
        /// <param name="Default">Defualt value returned if XML node doesn't exist</param>
        /// <returns>Returns the result string</returns>
        public static string GetXMLKeyOrDefault(XmlDocument XmlDoc, string XPath, string Default)
        {

            try
            {
                // An invalid XPath also returns Default, through the catch.
                if (XmlDoc.SelectSingleNode(XPath) != null)
                {
                    return XmlDoc.SelectSingleNode(XPath).InnerText;
                }
                else
                {
                    return Default;
                }
            }
            catch (Exception)
            {
                return Default;
            }

        }

        /// <summary>
        /// returns an XML tag retreived from a given XML path or a default string if that path doesnt exist
        /// </summary>
        /// <param name="XmlNode">Root XmlNode object to serach</param>
        /// <param name="Key">Xml node to search</param>
        /// <param name="Default">Defualt value returned if XML node doesn't exist</param>
        /// <returns>Returns the result string</returns>
        public static string GetXMLKeyOrDefault(XmlNode XmlNode, string Key, string Default)
        {

            try
            {
                if (XmlNode.SelectSingleNode(Key) != null)
                {

                    return XmlNode.SelectSingleNode(Key).InnerText;
                }
                else
                {
                    return Default;
                }
            }
            catch (Exception)
            {
                return Default;
            }


        }


    } // End GeneralFunctions

    public class WavPlayer
    {

        public delegate void Stopping();
        public event Stopping OnStopping;
        public delegate void Ending();
        public event Ending OnEnding;


        #region Local page-level variables

        public Audio audMyAudio = null; // Instantiate object

        private double m_dPosition = 0;
        private string m_sFileName = "";

        #endregion

        /// <summary>
        /// If the file cannot be opened, audMyAudio stays null. Most members below then fall back
        /// to defaults instead of failing.
        /// </summary>
        public WavPlayer(string FileName)
        {

            m_sFileName = FileName;

            try
            {
                audMyAudio = new Audio(FileName);

                audMyAudio.Stopping += new EventHandler(audMyAudio_Stopping);
                audMyAudio.Ending += new EventHandler(audMyAudio_Ending);
            }
            catch (Exception)
            {
            }

            
        }

        void audMyAudio_Ending(object sender, EventArgs e)
        {
            // Playback is stopped and OnEnding raised only when a listener is attached.
            if (OnEnding != null)
            {
                audMyAudio.Stop();
                OnEnding();
            }
        }

        void audMyAudio_Stopping(object sender, EventArgs e)
        {
            if (OnStopping != null)
            {
                OnStopping();
            }
        }

        public double Position
        {
            get
            {
                if (audMyAudio != null)
                {
                    m_dPosition = audMyAudio.CurrentPosition;
                }
                return m_dPosition;
            }
            set
            {
                m_dPosition = value;
                if (audMyAudio != null)
                {
                    // An out-of-range value is stored but not applied. The getter then replaces it
                    // with the real position.
                    if (value <= audMyAudio.Duration && value >= 0)
                        audMyAudio.CurrentPosition = m_dPosition;
                }

            }
        }

        public string FileName
        {
            get
            {
                return m_sFileName;
            }
        }

        public int Volume
        {
            get
            {
                if (audMyAudio != null)
                {
                    return audMyAudio.Volume;
                }
                else
                {
                    // 0, full volume, as the sound card starts.
                    return 0;
                }
            }
            set
            {
                if (audMyAudio != null)
                {
                    audMyAudio.Volume = value;
                }
            }
        }

        public bool Playing
        {
            get
            {
                if (audMyAudio != null)
                {
                    return audMyAudio.Playing;
                }
                else
                {
                    return false;
                }
            }
        }

        public bool Paused
        {
            get
            {
                if (audMyAudio != null)
                {
                    return audMyAudio.Paused;
                }
                else
                {
                    return false;
                }
            }
        }

        public bool Stopped
        {
            get
            {
                if (audMyAudio != null)
                {
                    return audMyAudio.Stopped;
                }
                else
                {
                    // With no audio loaded, Playing, Paused and Stopped all return false.
                    return false;
                }
            }
        }

        public StateFlags State
        {
            get
            {
                if (audMyAudio != null)
                {
                    return audMyAudio.State;
                }
                else
                {
                    // 0 means no state flags are set.
                    return 0;
                }
            }
        }

        public double Duration
        {
            get
            {
                if (audMyAudio != null)
                {
                    return audMyAudio.Duration;
                }
                else
                {
                    // With no audio loaded, the length is estimated as file bytes / 8000 using
                    // integer division, so an 80000-byte file gives 10; a missing file gives 0.
                    return File.Exists(m_sFileName) ? (new FileInfo(m_sFileName).Length / 8000) : 0;
                }
            }
        }

        public void Play()
        {

            if (audMyAudio != null)
            {
                audMyAudio.Play();
            }
        }

        public void Stop()
        {
            if (audMyAudio != null)
            {
                audMyAudio.Stop();
            }
        }

        public void Pause()
        {
            if (audMyAudio != null)
            {
                audMyAudio.Pause();
            }
        }


    } // END WavPlayer

    internal class AutoUpdate
    {

        public enum UpdateStatus
        {
            ERROR = -1,
            NOT_NEEDED = 0,
            AVAILABLE = 1,
            MANDATORY = 2,
            CHECK_NEEDED = 3,
            NOT_NEEDED_FORCED = 5
        }

        public delegate void CheckFinished(UpdateStatus Result);
        public static event CheckFinished OnCheckFinished;


        public static UpdateStatus IsCheckNeeded()
        {

            // Only the exact text "On" enables checking. Any other value, including an empty one,
            // turns it off.
            if (IniFile.GetString(AppVars.CONFIG_FILE, "AutoUpdate", "AutoUpdate") != "On")
            {
                return UpdateStatus.NOT_NEEDED;
            }

            // A start with -afterupdate, matched case-insensitively, never triggers another check.
            for (int i = 0; i < Environment.GetCommandLineArgs().Length; i++)
            {
                if (Environment.GetCommandLineArgs()[i].ToLower() == "-afterupdate")
                {
                    return UpdateStatus.NOT_NEEDED;
                }
            }

            string sLastUpdateDate = IniFile.GetString(AppVars.VARS_FILE, "AutoUpdate", "LastUpdateCheck");
            bool bCheckNeeded = false;

            if (sLastUpdateDate == "")
            {
                bCheckNeeded = true;
            }
            else
            {
                // LastUpdateCheck holds DateTime ticks, as written by the check methods.
                DateTime LastUpdateCheck = new DateTime(Convert.ToInt64(sLastUpdateDate));
                // "0" is prefixed so an empty interval parses as 0. The check is then due on every
                // start, and "7" becomes "07", which is 7.
                if (LastUpdateCheck.AddDays(Convert.ToInt32("0" + IniFile.GetString(AppVars.CONFIG_FILE, "AutoUpdate", "CheckForUpdatesEveryXDays"))) < DateTime.Now)
                {
                    bCheckNeeded = true;
                }
            }
            if (!bCheckNeeded)
            {
                return UpdateStatus.NOT_NEEDED;
            }
            return UpdateStatus.CHECK_NEEDED;
        }

        private static string m_sFilesToUpdate = "";
        /// <summary>
        /// These fields are static. The async completion handler reads m_bForcedCheck when it runs,
        /// so a later call made before completion changes the result.
        /// </summary>
        private static bool m_bForcedCheck = false;

        private static bool IsInsideStartupPath(string StartUpPath, string FileToCheck)
        {
            try
            {
                // The trailing separator stops a sibling folder from matching by prefix. With a
                // base of "C:\App", the path "C:\App2\x" fails because the base becomes "C:\App\".
                // GetFullPath resolves ".." before the comparison.
                string basePath = Path.GetFullPath(StartUpPath).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
                string fullPath = Path.GetFullPath(FileToCheck);
                return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                // Any path that cannot be resolved counts as outside, so its list entry is
                // skipped.
                return false;
            }
        }

        public static UpdateStatus CheckForUpdates(bool ForceCheck)
        {
            m_bForcedCheck = ForceCheck;

            if (!ForceCheck)
            {
                if (IsCheckNeeded() == UpdateStatus.NOT_NEEDED)
                {
                    return UpdateStatus.NOT_NEEDED;
                }
            }

            // The timestamp is written before the service is contacted, so a failed request still
            // postpones the next scheduled check.
            IniFile.WriteString(AppVars.VARS_FILE, "AutoUpdate", "LastUpdateCheck", DateTime.Now.Ticks.ToString());
            global::WavPlayer.AUWebService.Service1 oAUWebService = new global::WavPlayer.AUWebService.Service1();
            
            oAUWebService.Url = IniFile.GetString(AppVars.CONFIG_FILE, "AutoUpdate", "UpdateServer");

            
            string[] theLines;
            try
            {
                // Each line is expected as "relative path,size,last write ticks,MD5". Empty lines
                // are skipped below.
                theLines = oAUWebService.GetFilesList(IniFile.GetString(AppVars.CONFIG_FILE, "AutoUpdate", "UpdateProject")).Split('\n');
            }
            catch (Exception)
            {
                return UpdateStatus.ERROR;
            }

            string StartUpPath = AppVars.STARTUP_PATH;
            string FileToCheck = "";
            string sUpdates = "";
            bool bForced = false;

            for (int i = 0; i < theLines.Length; i++)
            {
                if (theLines[i] == "")
                {
                    continue;
                }

                // The relative path is appended directly to STARTUP_PATH, which has no trailing
                // separator, so list entries must start with one.
                FileToCheck = StartUpPath + theLines[i].Split(',')[0];

                // A line naming forceupdate.flag only marks the update as mandatory. It is never
                // added to the list of files to update.
                if (theLines[i].Split(',')[0].IndexOf("forceupdate.flag") > -1)
                {
                    bForced = true;
                    continue;
                }

                if (!IsInsideStartupPath(StartUpPath, FileToCheck))
                {
                    continue;
                }

                if (!File.Exists(FileToCheck))
                {
                    sUpdates = sUpdates + theLines[i] + "\n";
                    continue;
                }

                // A local file with the same or a newer write time is skipped without any size or
                // hash check.
                if (new FileInfo(FileToCheck).LastWriteTime.Ticks >= Convert.ToInt64(theLines[i].Split(',')[2]))
                {
                    continue;
                }

                // A size mismatch is enough to require an update, so the slower MD5 step runs only
                // when the sizes match.
                if (new FileInfo(FileToCheck).Length.ToString() != theLines[i].Split(',')[1])
                {
                    sUpdates = sUpdates + theLines[i] + "\n";
                    continue;
                }

                if (GeneralFunctions.GetFileMD5(FileToCheck) == theLines[i].Split(',')[3])
                {
                    continue;
                }
                else
                {
                    sUpdates = sUpdates + theLines[i] + "\n";
                }
            }

            // The list is replaced on every completed check, not merged with earlier results.
            m_sFilesToUpdate = sUpdates;

            if (sUpdates != "")
            {
                if (bForced)
                {
                    return UpdateStatus.MANDATORY;
                }
                else
                {
                    return UpdateStatus.AVAILABLE;
                }
            }
            else
                return UpdateStatus.NOT_NEEDED;
            
        }
        /// <summary>
        /// A CHECK_NEEDED return here means the request was started. The actual result arrives
        /// through OnCheckFinished.
        /// </summary>
        public static UpdateStatus CheckForUpdatesAsync(bool ForceCheck)
        {
            m_bForcedCheck = ForceCheck;

            if (!ForceCheck)
            {
                if (IsCheckNeeded() == UpdateStatus.NOT_NEEDED)
                {
                    return UpdateStatus.NOT_NEEDED;
                }
            }

            IniFile.WriteString(AppVars.VARS_FILE, "AutoUpdate", "LastUpdateCheck", DateTime.Now.Ticks.ToString());
            global::WavPlayer.AUWebService.Service1 oAUWebService = new global::WavPlayer.AUWebService.Service1();
            oAUWebService.Url = IniFile.GetString(AppVars.CONFIG_FILE, "AutoUpdate", "UpdateServer");

            try
            {
                // The handler is attached to a new service instance on each call, so each request
                // raises OnCheckFinished once.
                oAUWebService.GetFilesListCompleted+=new global::WavPlayer.AUWebService.GetFilesListCompletedEventHandler(oAUWebService_GetFilesListCompleted);
                oAUWebService.GetFilesListAsync(IniFile.GetString(AppVars.CONFIG_FILE, "AutoUpdate", "UpdateProject"));
                return UpdateStatus.CHECK_NEEDED;
            }
            catch (Exception)
            {
                return UpdateStatus.ERROR;
            }
            
        }

        private static void oAUWebService_GetFilesListCompleted(object sender, global::WavPlayer.AUWebService.GetFilesListCompletedEventArgs e)
        {
            // On a failed request m_sFilesToUpdate keeps its previous value.
            if (e.Error != null)
            {
                if (OnCheckFinished != null)
                {
                    OnCheckFinished(UpdateStatus.ERROR);
                }
                return;
            }

            string[] theLines = e.Result.Split('\n');


            string StartUpPath = AppVars.STARTUP_PATH;
            string FileToCheck = "";
            string sUpdates = "";
            bool bForced = false;

            for (int i = 0; i < theLines.Length; i++)
            {
                if (theLines[i] == "")
                {
                    continue;
                }

                FileToCheck = StartUpPath + theLines[i].Split(',')[0];

                if (theLines[i].Split(',')[0].IndexOf("forceupdate.flag") > -1)
                {
                    bForced = true;
                    continue;
                }

                if (!IsInsideStartupPath(StartUpPath, FileToCheck))
                {
                    continue;
                }

                if (!File.Exists(FileToCheck))
                {
                    sUpdates = sUpdates + theLines[i] + "\n";
                    continue;
                }

                if (new FileInfo(FileToCheck).LastWriteTime.Ticks >= Convert.ToInt64(theLines[i].Split(',')[2]))
                {
                    continue;
                }

                if (new FileInfo(FileToCheck).Length.ToString() != theLines[i].Split(',')[1])
                {
                    sUpdates = sUpdates + theLines[i] + "\n";
                    continue;
                }

                if (GeneralFunctions.GetFileMD5(FileToCheck) == theLines[i].Split(',')[3])
                {
                    continue;
                }
                else
                {
                    sUpdates = sUpdates + theLines[i] + "\n";
                }
            }

            UpdateStatus tRet = UpdateStatus.NOT_NEEDED;

            // NOT_NEEDED_FORCED is only produced by the async path, when a forced check finds
            // nothing to update.
            if (m_bForcedCheck)
            {
                tRet = UpdateStatus.NOT_NEEDED_FORCED;
            }

            m_sFilesToUpdate = sUpdates;

            if (sUpdates != "")
            {
                if (bForced)
                {
                    tRet = UpdateStatus.MANDATORY;
                }
                else
                {
                    tRet = UpdateStatus.AVAILABLE;
                }
            }

            if (OnCheckFinished != null)
            {
                OnCheckFinished(tRet);
            }

        }

        public static string FilesToUpdate
        {
            get {
                return m_sFilesToUpdate;
            }
        }


    } // End AutoUpdate


    public static class AppVars
   {
        public static string User
        {
            get
            {
                return m_sUser;
            }
            set
            {
                m_sUser = value;
            }
        }

        public static string Role
        {
            get
            {
                return m_sRole;
            }
            set
            {
                m_sRole = value;
            }
        }

        public static bool LoggedIn
        {
            get
            {
                return m_bLoggedIn;
            }
            set
            {
                m_bLoggedIn = value;
            }
        }

        public static string Temp
        {
            get
            {
                return m_sTemp;
            }
            set
            {
                m_sTemp = value;
            }
        }

        public static int USBRecorderAddress
        {
            get
            {
                return m_nUSBRecorderAddress;
            }
            set
            {
                m_nUSBRecorderAddress = value;
            }
        }

        private static string m_sUser = "";
        private static string m_sRole = "";
        private static bool m_bLoggedIn = false;
        private static string m_sTemp = "";
        /// <summary>
        /// The address is -1 until it is assigned.
        /// </summary>
        private static int m_nUSBRecorderAddress = -1;

        /// <summary>
        /// This is computed once, when the class is first used, and has no trailing separator.
        /// Callers add "\\" themselves.
        /// </summary>
        public static string STARTUP_PATH = new FileInfo(Application.ExecutablePath).DirectoryName;
        public static string IMAGES_FOLDER = STARTUP_PATH + @"\Images";
        public static string BACKUPIMAGES_FOLDER = STARTUP_PATH + @"\Images\Backup";
        public static string DATA_FOLDER = STARTUP_PATH + @"\Data";
        public static string DESIGN_FILE = DATA_FOLDER + @"\Design.ini";
        public static string STRINGS_FILE = DATA_FOLDER + @"\Strings.ini";
        public static string CONFIG_FILE = DATA_FOLDER + @"\Config.ini";
        public static string USERS_FILE = DATA_FOLDER + @"\Users.ini";
        public static string ROLES_FILE = DATA_FOLDER + @"\Roles.ini";
        /// <summary>
        /// Vars.ini holds values the program writes at run time, such as LastUpdateCheck, while
        /// Config.ini holds the settings read by the update check.
        /// </summary>
        public static string VARS_FILE = DATA_FOLDER + @"\Vars.ini";
        public static string TASKS_FILE = DATA_FOLDER + @"\Tasks.ini";
        public static string QUERIES_FILE = DATA_FOLDER + @"\Queries.ini";
        public static string ADDRESSBOOK_FILE = DATA_FOLDER + @"\AddressBook.ini";
        
        public static string EncryptionKey = "CHANGEME";
        public static string LOG_FILE = DATA_FOLDER + @"\Log.txt";
    }

}
