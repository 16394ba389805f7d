/*
 * Declares the player form's application states and the delegate signatures for its file-list,
 * grid, playback and log operations.
 */
using System.Windows.Forms;
using USBRecorder;


namespace WavPlayer
{
	public partial class Player : Form
	{
		/// <summary>
		/// Idle has value 0, so an unassigned field of this type reads as Idle.
		/// </summary>
		private enum ApplicationState
		{
			Idle = 0,
			Closed = 999,
            Starting = 998,
			FileLoaded = 1,
			Playing = 2,
			Recording = 3
		}

		public delegate void AddSingleFileToXMLListDelegate(string XMLFileName, string WAVFileName, DataGridView GridToUpdate);
		public delegate void LoadFileDelegate(string FileName);
		public delegate void RemoveRowFromGrid(DataGridViewRow grRow);
		public delegate void StopPlayDelegate();
		public delegate void UpdateLog(string Message);
    }
}
