/*
 * Runs the built Updater under Mono in a fresh scratch folder and checks what one update leaves
 * behind. PrepareAppFolder copies the Updater's own files into that folder, and the test stages an
 * UpdatedFiles tree, existing data files, a restart script and an XML script. RunUpdater then
 * starts the process with the folder as its working directory and fails on a timeout or a non-zero
 * exit. A second run shows that a script already marked processed is skipped.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Tests
{
    /// <summary>The Updater run as its own process in a prepared app folder.</summary>
    public class UpdaterTests
    {
        private static string PrepareAppFolder()
        {
            string sApp = TestFolders.NewScratch();
            foreach (string sFile in new[] { "Updater.exe", "Updater.exe.config", "libkernel32.so" })
                File.Copy(Path.Combine(TestFolders.AppFolder, sFile), Path.Combine(sApp, sFile));
            return sApp;
        }

        private static void RunUpdater(string App, params string[] Args)
        {
            ProcessStartInfo psi = new ProcessStartInfo("mono", "Updater.exe " + string.Join(" ", Args));
            psi.WorkingDirectory = App;
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            psi.RedirectStandardError = true;
            // The script uses Windows-style backslash paths such as Data\Strings.ini, and Mono's
            // IO mapping lets those resolve on a case-sensitive, slash-separated file system.
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process p = Process.Start(psi))
            {
                // Both streams are read to their end before waiting, and they are joined so that a
                // failing exit code shows the Updater's output in the assertion message.
                string sOutput = p.StandardOutput.ReadToEnd() + p.StandardError.ReadToEnd();
                Assert.True(p.WaitForExit(60000));
                Assert.True(p.ExitCode == 0, sOutput);
            }
        }

        [Fact]
        public void UpdateMovesFilesRunsScriptOnceAndRestarts()
        {
            string sApp = PrepareAppFolder();
            // The file sits next to the app folder, not inside it, so the script's ..\ delete
            // points outside the folder.
            string sOutside = sApp + "-outside.txt";
            Directory.CreateDirectory(Path.Combine(sApp, "UpdatedFiles", "Data"));
            Directory.CreateDirectory(Path.Combine(sApp, "UpdatedFiles", "lang"));
            Directory.CreateDirectory(Path.Combine(sApp, "Data"));
            File.WriteAllText(Path.Combine(sApp, "UpdatedFiles", "new.txt"), "new");
            // A folder the application folder does not have yet.
            File.WriteAllText(Path.Combine(sApp, "UpdatedFiles", "lang", "de.xml"), "de");
            // This is the copy the ReplaceString statement must see: "Old title" exists only in
            // the updated file, so finding "New title" later proves the files were moved before
            // the script ran.
            File.WriteAllText(Path.Combine(sApp, "UpdatedFiles", "Data", "Strings.ini"), "[Main]\r\nTitle=Old title\r\n");
            File.WriteAllText(Path.Combine(sApp, "Data", "Strings.ini"), "before");
            File.WriteAllText(Path.Combine(sApp, "Data", "Config.ini"), "[General]\r\nKeep=1\r\n");
            File.WriteAllText(Path.Combine(sApp, "obsolete.txt"), "x");
            File.WriteAllText(sOutside, "outside");
            // The restart script writes its arguments to restarted.txt, so the test can see how
            // the Updater relaunched it.
            File.WriteAllText(Path.Combine(sApp, "restart.sh"), "#!/bin/sh\necho \"$@\" > \"$(dirname \"$0\")/restarted.txt\"\n");
            Process.Start("chmod", "+x \"" + Path.Combine(sApp, "restart.sh") + "\"").WaitForExit();
            File.WriteAllText(Path.Combine(sApp, "script.xml"),
                "<script><statements>" +
                "<statement><type>DeleteFile</type><file>obsolete.txt</file></statement>" +
                "<statement><type>DeleteFile</type><file>..\\" + Path.GetFileName(sOutside) + "</file></statement>" +
                "<statement><type>ReplaceString</type><file>Data\\Strings.ini</file><searchtext>Old (\\w+)</searchtext><replacetext>New $1</replacetext></statement>" +
                "<statement><type>AddSection</type><file>Data\\Config.ini</file><sectionname>Extra</sectionname></statement>" +
                "<statement><type>AddKeyToSection</type><file>Data\\Config.ini</file><sectionname>General</sectionname><keyword>Keep</keyword><value>2</value></statement>" +
                "<statement><type>AddKeyToSection</type><file>Data\\Config.ini</file><sectionname>Extra</sectionname><keyword>Added</keyword><value>A</value></statement>" +
                "<statement><type>EditKeyInSection</type><file>Data\\Config.ini</file><sectionname>General</sectionname><keyword>Edited</keyword><value>E</value></statement>" +
                "</statements></script>");

            // restart.sh, given as the second argument, is what the poll below expects to have
            // been relaunched.
            RunUpdater(sApp, "no-such-process", "restart.sh");

            Assert.Equal("new", File.ReadAllText(Path.Combine(sApp, "new.txt")));
            Assert.Equal("de", File.ReadAllText(Path.Combine(sApp, "lang", "de.xml")));
            // The replaced Data\Strings.ini is kept under BeforeUpdate with its old contents.
            Assert.Equal("before", File.ReadAllText(Path.Combine(sApp, "BeforeUpdate", "Data", "Strings.ini")));
            Assert.Contains("Title=New title", File.ReadAllText(Path.Combine(sApp, "Data", "Strings.ini")));
            Assert.False(File.Exists(Path.Combine(sApp, "obsolete.txt")));
            // The delete that climbs out of the app folder must leave the outside file in place.
            Assert.True(File.Exists(sOutside));
            string sConfig = File.ReadAllText(Path.Combine(sApp, "Data", "Config.ini"));
            // AddKeyToSection leaves an existing key's value alone, so Keep stays 1, while
            // EditKeyInSection adds Edited even though that key was missing.
            Assert.Contains("Keep=1", sConfig);
            Assert.DoesNotContain("Keep=2", sConfig);
            Assert.Contains("[Extra]", sConfig);
            Assert.Contains("Added=A", sConfig);
            Assert.Contains("Edited=E", sConfig);
            Assert.Contains("<processed>true</processed>", File.ReadAllText(Path.Combine(sApp, "script.xml")));
            // The relaunch may finish after the Updater exits, so this polls up to 50 times at 100
            // ms each, five seconds in all.
            for (int i = 0; i < 50 && !File.Exists(Path.Combine(sApp, "restarted.txt")); i++)
                System.Threading.Thread.Sleep(100);
            Assert.Equal("-afterupdate", File.ReadAllText(Path.Combine(sApp, "restarted.txt")).Trim());

            // A processed script is not run again.
            File.WriteAllText(Path.Combine(sApp, "obsolete.txt"), "x");
            // With no arguments and script.xml already marked processed, the recreated
            // obsolete.txt must survive.
            RunUpdater(sApp);
            Assert.True(File.Exists(Path.Combine(sApp, "obsolete.txt")));
            File.Delete(sOutside);
        }
    }
}
