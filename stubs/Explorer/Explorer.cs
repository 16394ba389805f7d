// Stand-in for Windows Explorer (explorer.exe), which the player starts as
// "Explorer.exe /select,"<file>"" to show a recording on disk. It shows nothing: it appends a line
// to the log that EXPLORER_LOG names (default: the temp folder's Explorer.log) with what it was
// asked to show, and whether that file is there.
using System;
using System.IO;

namespace Explorer
{
    public static class Program
    {
        public static int Main(string[] Args)
        {
            string sArgs = string.Join(" ", Args);
            // "/select,<path>" selects <path> in its folder; a bare argument opens that folder.
            string sShow = sArgs.StartsWith("/select,", StringComparison.OrdinalIgnoreCase) ? sArgs.Substring(8) : sArgs;
            sShow = sShow.Trim().Trim('"');
            string sLog = Environment.GetEnvironmentVariable("EXPLORER_LOG");
            if (string.IsNullOrEmpty(sLog))
            {
                sLog = Path.Combine(Path.GetTempPath(), "Explorer.log");
            }
            bool bThere = File.Exists(sShow.Replace('\\', Path.DirectorySeparatorChar)) || Directory.Exists(sShow.Replace('\\', Path.DirectorySeparatorChar));
            File.AppendAllText(sLog, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " show " + sShow + (bThere ? "" : " (not found)") + Environment.NewLine);
            return 0;
        }
    }
}
