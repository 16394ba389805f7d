/*
 * Applies an update to the folder it runs from: it can first kill a named running program, then
 * moves every file under the UpdatedFiles subfolder into the matching place in that folder, runs a
 * one-time XML script of file and INI edits, and restarts a program. Main sets the two path fields
 * that MoveFiles and ResolveScriptPath read, so it must run before them. MoveFiles walks the
 * update tree and keeps a copy of each replaced file under BeforeUpdate. ProcessScript sends each
 * statement's file through ResolveScriptPath, then to the edit helpers, which read INI sections
 * and keys through the Windows profile API.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;

namespace Updater
{
    class Program
    {
        /// <summary>
        /// Root of the update tree: BaseDirectory plus "UpdatedFiles", with no trailing separator.
        /// MoveFiles strips it from each folder path to get that folder's part relative to the
        /// root.
        /// </summary>
        private static string m_sUpdatedFilesPath = "";
        /// <summary>
        /// The application folder, taken from BaseDirectory. File moves, BeforeUpdate backups,
        /// script.xml and every script path are built on it.
        /// </summary>
        private static string m_sTargetPath = "";

        /// <summary>
        /// Sets one key in a section for AddKeyToSection and EditKeyInSection; its return value is
        /// not checked.
        /// </summary>
        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);
        /// <summary>
        /// With a null key the API fills the buffer with a section's key names, and with a null
        /// section it lists all section names, each ended by '\0'. GetKeys and GetSections pass a
        /// preallocated string as that buffer and split it afterwards.
        /// </summary>
        [DllImport("KERNEL32.DLL", EntryPoint = "GetPrivateProfileStringW", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern int GetPrivateProfileString(string lpAppName, string lpKeyName, string lpDefault, string lpReturnString, int nSize, string lpFilename);

        /// <summary>
        /// Moves the files directly in Path, then recurses into each subfolder, so the whole tree
        /// under the update root lands in the same relative places under m_sTargetPath. The source
        /// folders themselves remain.
        /// </summary>
        private static void MoveFiles(string BasePath, string Path)
        {
            DirectoryInfo source_di = new DirectoryInfo(Path);
            FileInfo[] files = source_di.GetFiles();

            foreach (FileInfo fi in files)
            {
                // The relative part is Path with the update root removed. It is empty for the root
                // itself. For C:\App\UpdatedFiles\bin with base C:\App\ it is \bin, so x.dll there
                // resolves to C:\App\bin\x.dll.
                string newPath = m_sTargetPath + "\\" + Path.Replace(m_sUpdatedFilesPath, "") + "\\" + fi.Name;

                // A file being replaced is first moved to the same relative place under
                // BeforeUpdate, so the old version stays available. An older backup of that name
                // is deleted first, because File.Move fails when the destination exists.
                if (System.IO.File.Exists(newPath))
                {
                    if (!System.IO.Directory.Exists(m_sTargetPath + "\\BeforeUpdate\\" + Path.Replace(m_sUpdatedFilesPath, "")))
                    {
                        System.IO.Directory.CreateDirectory(m_sTargetPath + "\\BeforeUpdate\\" + Path.Replace(m_sUpdatedFilesPath, ""));
                    }
                    if (System.IO.File.Exists(m_sTargetPath + "\\BeforeUpdate\\" + Path.Replace(m_sUpdatedFilesPath, "") + "\\" + fi.Name))
                    {
                        System.IO.File.Delete(m_sTargetPath + "\\BeforeUpdate\\" + Path.Replace(m_sUpdatedFilesPath, "") + "\\" + fi.Name);
                    }
                    System.IO.File.Move(newPath, m_sTargetPath + "\\BeforeUpdate\\" + Path.Replace(m_sUpdatedFilesPath, "") + "\\" + fi.Name);
                }
                // A folder new with this update is created before its first file moves in.
                System.IO.Directory.CreateDirectory(m_sTargetPath + "\\" + Path.Replace(m_sUpdatedFilesPath, ""));

                // This move would fail if newPath still existed, which is why the old file was
                // moved away above. Moving rather than copying empties the update tree of files,
                // so a second run moves nothing again.
                System.IO.File.Move(fi.FullName, newPath);

                System.Console.WriteLine("Moving File: " + fi.FullName + " to " + newPath);
            }

            // Subfolders are handled after the folder's own files, depth first.
            DirectoryInfo[] subdirs = source_di.GetDirectories();

            foreach (DirectoryInfo subdir in subdirs)
            {
                MoveFiles(BasePath, subdir.FullName);
            }
        }

        /// <summary>
        /// searchText is a regular expression pattern, and replaceText may use substitutions such
        /// as $1. Every match is replaced, and the whole file is rewritten even when nothing
        /// matched.
        /// </summary>
        private static void ReplaceInFile(string filePath, string searchText, string replaceText)
        {
            System.IO.StreamReader reader = new System.IO.StreamReader(filePath);
            string content = reader.ReadToEnd();
            reader.Close();

            content = System.Text.RegularExpressions.Regex.Replace(content, searchText, replaceText);

            System.IO.StreamWriter writer = new System.IO.StreamWriter(filePath);
            writer.Write(content);
            writer.Close();
        }

        /// <summary>
        /// Creates the file holding only the section header when it is missing. Otherwise it
        /// appends a blank line and the header, unless GetSections already lists a name exactly
        /// equal, case included. An existing section is left untouched.
        /// </summary>
        private static void AddSection(string FileName, string SectionName)
        {
            System.IO.StreamWriter tw = null;
            if (!System.IO.File.Exists(FileName))
            {
                tw = System.IO.File.CreateText(FileName);
                tw.WriteLine("[" + SectionName + "]");
                tw.Close();
            }
            else if (!GetSections(FileName).Exists(s => s == SectionName))
            {
                tw = System.IO.File.AppendText(FileName);
                tw.WriteLine("");
                tw.WriteLine("[" + SectionName + "]");
                tw.Close();
            }
        }

        /// <summary>
        /// The result is read back from returnString after the call. Example: keys a and b leave
        /// a\0b\0\0 followed by unused spaces, which splits into a, b, an empty string and the
        /// spaces; RemoveRange drops those last two.
        /// </summary>
        public static List<string> GetKeys(string iniFile, string category)
        {
            var returnString = new string(' ', 32768);
            GetPrivateProfileString(category, null, null, returnString, 32768, iniFile);
            List<string> result = new List<string>(returnString.Split('\0'));
            result.RemoveRange(result.Count - 2, 2);
            return result;
        }

        /// <summary>
        /// Same parsing as GetKeys, but with a null section so every section name is listed, and
        /// with twice the buffer.
        /// </summary>
        private static List<string> GetSections(string iniFile)
        {
            var returnString = new string(' ', 65536);
            GetPrivateProfileString(null, null, null, returnString, 65536, iniFile);
            List<string> result = new List<string>(returnString.Split('\0'));
            result.RemoveRange(result.Count - 2, 2);
            return result;
        }

        /// <summary>
        /// Adds the key only when the section lists no key of exactly that name, so an existing
        /// value is never changed. A missing file is first created holding the section header.
        /// </summary>
        private static void AddKeyToSection(string FileName, string SectionName, string KeyName, string KeyValue)
        {
            if (!System.IO.File.Exists(FileName))
            {
                AddSection(FileName, SectionName);
            }
            if (GetKeys(FileName, SectionName).Exists(s => s == KeyName))
            {
                //Do nothing...
            }
            else
            {
                WritePrivateProfileString(SectionName, KeyName, KeyValue, FileName);
            }
        }

        /// <summary>
        /// Unlike AddKeyToSection, this always writes, so an existing value is replaced and a
        /// missing key is added.
        /// </summary>
        private static void EditKeyInSection(string FileName, string SectionName, string KeyName, string KeyValue)
        {
            if (!System.IO.File.Exists(FileName))
            {
                AddSection(FileName, SectionName);
            }

            WritePrivateProfileString(SectionName, KeyName, KeyValue, FileName);
        }

        /// <summary>
        /// Returns the absolute path for a script-relative path, or null when the path can't be
        /// resolved or lands outside m_sTargetPath. Example with C:\App\: config\a.ini gives
        /// C:\App\config\a.ini, while ..\x.ini gives C:\x.ini and is rejected.
        /// </summary>
        private static string ResolveScriptPath(string RelativePath)
        {
            string baseFull;
            string full;
            try
            {
                baseFull = System.IO.Path.GetFullPath(m_sTargetPath);
                // The relative path is appended with its '\\' taken as this system's separator,
                // so that ".." is resolved. m_sTargetPath already ends with a separator, since it
                // comes from BaseDirectory.
                full = System.IO.Path.GetFullPath(m_sTargetPath + RelativePath.Replace('\\', System.IO.Path.DirectorySeparatorChar));
            }
            catch (Exception)
            {
                // Anything GetFullPath throws on is rejected the same way as an outside path.
                return null;
            }

            // The trailing separator makes the prefix test match whole folder names, so
            // C:\AppData\x does not pass for base C:\App.
            if (!baseFull.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
            {
                baseFull += System.IO.Path.DirectorySeparatorChar;
            }

            // Case is ignored, as Windows file names are case-insensitive.
            if (!full.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }
            return full;
        }

        /// <summary>
        /// Runs script.xml only once. A processed element with text "true" makes it return at once,
        /// and after all statements it sets or adds that element and saves the file. Each
        /// statement's type is compared with all five names, and an unknown type does nothing.
        /// </summary>
        private static void ProcessScript(string FileName)
        {
            XmlDocument script = new XmlDocument();
            script.Load(FileName);

            if (script.SelectSingleNode("script/processed") != null)
            {
                if (script.SelectSingleNode("script/processed").InnerText == "true")
                {
                    return;
                }
            }

            XmlNodeList statements = script.SelectNodes("script/statements/statement");
            for (int i = 0; i < statements.Count; i++)
            {
                // A file that doesn't resolve or doesn't exist is skipped silently, here and for
                // ReplaceString.
                if (statements[i].SelectSingleNode("type").InnerText == "DeleteFile")
                {
                    string target = ResolveScriptPath(statements[i].SelectSingleNode("file").InnerText);
                    if (target != null && System.IO.File.Exists(target))
                    {
                        System.IO.File.Delete(target);
                    }
                }

                if (statements[i].SelectSingleNode("type").InnerText == "ReplaceString")
                {
                    string target = ResolveScriptPath(statements[i].SelectSingleNode("file").InnerText);
                    if (target != null && System.IO.File.Exists(target))
                    {
                        ReplaceInFile(target, statements[i].SelectSingleNode("searchtext").InnerText, statements[i].SelectSingleNode("replacetext").InnerText);
                    }
                }

                // The INI statements only need the path to resolve. A missing file is created.
                if (statements[i].SelectSingleNode("type").InnerText == "AddSection")
                {
                    string target = ResolveScriptPath(statements[i].SelectSingleNode("file").InnerText);
                    if (target != null)
                    {
                        AddSection(target, statements[i].SelectSingleNode("sectionname").InnerText);
                    }
                }

                if (statements[i].SelectSingleNode("type").InnerText == "AddKeyToSection")
                {
                    string target = ResolveScriptPath(statements[i].SelectSingleNode("file").InnerText);
                    if (target != null)
                    {
                        AddKeyToSection(target, statements[i].SelectSingleNode("sectionname").InnerText, statements[i].SelectSingleNode("keyword").InnerText, statements[i].SelectSingleNode("value").InnerText);
                    }
                }

                if (statements[i].SelectSingleNode("type").InnerText == "EditKeyInSection")
                {
                    string target = ResolveScriptPath(statements[i].SelectSingleNode("file").InnerText);
                    if (target != null)
                    {
                        EditKeyInSection(target, statements[i].SelectSingleNode("sectionname").InnerText, statements[i].SelectSingleNode("keyword").InnerText, statements[i].SelectSingleNode("value").InnerText);
                    }
                }
            }
            // Marking happens only after every statement has run. A statement lacking a child its
            // type reads throws above, which leaves processed unset, so the whole script runs
            // again on the next start.
            if (script.SelectSingleNode("script/processed") != null)
            {
                script.SelectSingleNode("script/processed").InnerText = "true";
            }
            else
            {
                script.SelectSingleNode("script").AppendChild(script.CreateNode(XmlNodeType.Element, "processed", "")).InnerText = "true";
            }
            script.Save(FileName);
        }

        /// <summary>
        /// args[0] names the process to stop. args[1], if given, is a program path relative to the
        /// application folder, started afterwards in place of the stopped one.
        /// </summary>
        static void Main(string[] args)
        {
            Console.Title = "USB Recorder";

            m_sUpdatedFilesPath = AppDomain.CurrentDomain.BaseDirectory + "UpdatedFiles";
            m_sTargetPath = AppDomain.CurrentDomain.BaseDirectory;

            Console.WriteLine("");
            Console.WriteLine("USB Recorder Updater v1.7");
            Console.WriteLine("------------------------------------------------");
            Console.WriteLine("");

            string processToStart = "";
            bool running = true;

            if (args.Length > 0)
            {
                Console.WriteLine("Shutting down " + args[0]);

                // Each pass kills every process with that name and waits a second after each.
                // Passes repeat until one finds none, so processes that start meanwhile are caught
                // too. processToStart keeps the executable path of the last one killed.
                while (running)
                {
                    running = false;

                    // One lookup per pass, so each index names the same process for both calls.
                    Process[] processes = Process.GetProcessesByName(args[0]);
                    for (int i = 0; i < processes.Length; i++)
                    {
                        processToStart = processes[i].MainModule.FileName;
                        processes[i].Kill();
                        Thread.Sleep(1000);
                        running = true;
                    }
                }

                // Waits five more seconds once no such process is left, before MoveFiles touches
                // the application folder.
                Thread.Sleep(5000);
            }

            Console.WriteLine("Update Folder: " + m_sUpdatedFilesPath);
            Console.WriteLine("Application Folder: " + m_sTargetPath);

            // Files are moved before the script runs, so a script.xml delivered with this update
            // replaces the old one and is the one processed.
            MoveFiles(m_sUpdatedFilesPath, m_sUpdatedFilesPath);

            if (System.IO.File.Exists(m_sTargetPath + "script.xml"))
            {
                ProcessScript(m_sTargetPath + "script.xml");
            }

            // args[1] overrides the path taken from the killed process. With neither, nothing is
            // started.
            if (args.Length > 1)
            {
                processToStart = AppDomain.CurrentDomain.BaseDirectory + args[1];
            }

            if (processToStart != "")
            {
                Console.WriteLine("Starting " + processToStart);
                // The started program receives -afterupdate as its only argument.
                Process.Start(processToStart, "-afterupdate");
            }
        }
    }
}
