using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace WavPlayer
{
    /// <summary>
    /// Reads and writes the Data\*.ini files through kernel32's profile calls, as the Updater does.
    /// Names match without regard to case and a missing file reads as empty. One lock serves the
    /// UI thread and the task thread.
    /// </summary>
    public static class IniFile
    {
        private const int BUFFER_SIZE = 65536;
        private static readonly object m_oLock = new object();

        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);
        [DllImport("KERNEL32.DLL", EntryPoint = "GetPrivateProfileStringW", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern int GetPrivateProfileString(string lpAppName, string lpKeyName, string lpDefault, [Out] char[] lpReturnString, int nSize, string lpFilename);

        public static string GetString(string FileName, string Section, string Key)
        {
            return GetString(FileName, Section, Key, "");
        }

        public static string GetString(string FileName, string Section, string Key, string Default)
        {
            char[] acBuffer = new char[BUFFER_SIZE];
            int nLength;
            lock (m_oLock)
            {
                nLength = GetPrivateProfileString(Section, Key, Default, acBuffer, BUFFER_SIZE, FileName);
            }
            return new string(acBuffer, 0, nLength);
        }

        /// <summary>
        /// A null Value deletes the key and a null Key deletes the section.
        /// </summary>
        public static void WriteString(string FileName, string Section, string Key, string Value)
        {
            lock (m_oLock)
            {
                WritePrivateProfileString(Section, Key, Value, FileName);
            }
        }

        public static List<string> GetKeys(string FileName, string Section)
        {
            return new List<string>(GetList(Section, FileName));
        }

        public static string[] GetAllSections(string FileName)
        {
            return GetList(null, FileName);
        }

        /// <summary>
        /// The names come back ended by '\0' each, the list by a second '\0'.
        /// </summary>
        private static string[] GetList(string Section, string FileName)
        {
            char[] acBuffer = new char[BUFFER_SIZE];
            int nLength;
            lock (m_oLock)
            {
                nLength = GetPrivateProfileString(Section, null, null, acBuffer, BUFFER_SIZE, FileName);
            }
            if (nLength == 0)
                return new string[0];
            return new string(acBuffer, 0, nLength - 1).Split('\0');
        }
    }
}
