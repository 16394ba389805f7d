/*
 * Finds the bin folder the build fills under the solution root and makes fresh temporary folders;
 * the assembly attribute runs all tests one at a time.
 */
using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>The app folder the build fills (bin/ at the root) and fresh scratch folders.</summary>
    static class TestFolders
    {
        /// <summary>
        /// Walks up from the test assembly's folder until one holds USBRecorder.sln, then returns
        /// its bin subfolder.
        /// </summary>
        public static string AppFolder
        {
            get
            {
                DirectoryInfo di = new DirectoryInfo(Path.GetDirectoryName(typeof(TestFolders).Assembly.Location));
                while (!File.Exists(Path.Combine(di.FullName, "USBRecorder.sln")))
                    di = di.Parent;
                return Path.Combine(di.FullName, "bin");
            }
        }

        public static string NewScratch()
        {
            // A GUID in "N" form gives 32 hex digits with no hyphens, so each call gets its own
            // new folder.
            string sPath = Path.Combine(Path.GetTempPath(), "usbrec-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(sPath);
            return sPath;
        }
    }
}
