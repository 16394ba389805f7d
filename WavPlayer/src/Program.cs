using System;
using System.Windows.Forms;

namespace WavPlayer
{
    static class Program
    {
        /// <summary>
        /// Starts the player. The "-afterupdate" argument the Updater passes is read by
        /// AutoUpdate through Environment.GetCommandLineArgs, so Main takes none.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Player());
        }
    }
}
