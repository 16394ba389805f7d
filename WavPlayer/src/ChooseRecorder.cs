/*
 * Lets the user, or the config's AutoSelectDevice setting, pick one USB recorder from the devices
 * passed in, and stores its address in AppVars.USBRecorderAddress. When shown, the dialog takes a
 * lock file in the temp folder, writes a marker file for each device and starts a 200 ms timer.
 * Each tick redraws the list from the markers: a device whose marker still exists is checking or
 * available, and one whose marker is gone is used. After ten ticks the list is enabled for a
 * choice, or the lowest available address is chosen automatically. SetDevice then deletes every
 * marker and the lock and closes the dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace WavPlayer
{
	public class ChooseRecorder : System.Windows.Forms.Form
	{
		public delegate void RefreshListDelegate();

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		private System.Windows.Forms.ListView DevicesListView;
		private System.Windows.Forms.ColumnHeader DeviceName;
		private System.Windows.Forms.ColumnHeader USBAddress;
		private System.Windows.Forms.Button OkBtn;
		private System.ComponentModel.IContainer components = null;
		private USBRecorder.USBRecorderDevice[] m_urdDevices = null;
		private System.Windows.Forms.ColumnHeader Status;
		private System.Windows.Forms.Timer RefreshTimer;
		private System.Windows.Forms.Panel PleaseWaitPanel;
		private System.Windows.Forms.Label PleaseWaitLabel;
		/// <summary>
		/// Counts timer ticks; ten ticks at the 200 ms interval give about two seconds of checking
		/// before the statuses become final.
		/// </summary>
		private int m_nRefreshCounter = 0;
		/// <summary>
		/// Set by FormClosing so the lock wait in ChooseRecorder_Shown stops and returns without
		/// checking.
		/// </summary>
		private bool m_bClosed = false;
		private bool m_bHoldsCheckLock = false;
		public ChooseRecorder(USBRecorder.USBRecorderDevice[] Devices)
		{
			// Kept before InitializeComponent; every later step indexes this array, and an empty
			// one leads to the no-recorder message on the first tick.
			m_urdDevices = Devices;
			InitializeComponent();
		}
		private void ChooseRecorder_Shown(object sender, System.EventArgs e)
		{
			if (IniFile.GetString(AppVars.CONFIG_FILE, "General", "AutoSelectDevice") == "True")
			{
				this.PleaseWaitPanel.Visible = true;
				this.DevicesListView.Visible = false;
				// Shrinks the form so that only the wait panel shows while the choice is made
				// automatically.
				this.Width = 474;
				this.Height = 76;
				
			}
			// A BUSYCHECKING.USB file younger than one minute means another copy is checking, so
			// wait for it; an older one is treated as left behind and overwritten. Any IO failure
			// retries the whole wait. A dialog closed while it waits checks nothing.
			bool bFinishedPreCheck = false;
			while (!bFinishedPreCheck)
			{
				try
				{
					while (!m_bClosed && System.IO.File.Exists(System.IO.Path.GetTempPath()+"\\BUSYCHECKING.USB") 
						&& (new System.IO.FileInfo(System.IO.Path.GetTempPath()+"\\BUSYCHECKING.USB").LastWriteTime > DateTime.Now.AddMinutes(-1)))
					{
						System.Threading.Thread.Sleep(200);
						Application.DoEvents();
					}
					if (m_bClosed)
					{
						return;
					}
					System.IO.File.WriteAllText(System.IO.Path.GetTempPath()+"\\BUSYCHECKING.USB", "delete me");
					m_bHoldsCheckLock = true;
					bFinishedPreCheck = true;
				}
				catch (Exception)
				{
					bFinishedPreCheck = false;
				}
			}

			for (int i=0; i<m_urdDevices.Length; i++)
			{
				string[] sTemp = new string[3];
				sTemp[0] = m_urdDevices[i].Name;
				sTemp[1] = m_urdDevices[i].USBAddress.ToString();
				sTemp[2] = "Checking...";
				// RefreshList and the automatic choice later read whether this marker exists; once
				// it is deleted the device shows as Used.
				System.IO.File.WriteAllText(System.IO.Path.GetTempPath()+"\\USB"+m_urdDevices[i].USBAddress.ToString()+".USB", "delete me!");
				System.Windows.Forms.ListViewItem newItemTemp = new System.Windows.Forms.ListViewItem(sTemp);
				this.DevicesListView.Items.Add(newItemTemp);
			}
			// Enabled only after the lock and all markers exist, so the first tick sees every
			// marker.
			RefreshTimer.Enabled = true;
		}

		private void RefreshList(bool StillChecking)
		{
			bool bFoundOne = false;
			this.DevicesListView.Items.Clear();
			for (int i=0; i<m_urdDevices.Length; i++)
			{
				string[] sTemp = new string[3];
				sTemp[0] = m_urdDevices[i].Name;
				sTemp[1] = m_urdDevices[i].USBAddress.ToString();
				// Example: with StillChecking false, a present marker gives "Available" and a
				// missing one gives "Used".
				sTemp[2] = (System.IO.File.Exists(System.IO.Path.GetTempPath()+"\\USB"+m_urdDevices[i].USBAddress.ToString()+".USB") ?
					(StillChecking ? "Checking..." : "Available" ) : "Used");
				if (sTemp[2] != "Used")
				{
					bFoundOne = true;
				}
				System.Windows.Forms.ListViewItem newItemTemp = new System.Windows.Forms.ListViewItem(sTemp);
				this.DevicesListView.Items.Add(newItemTemp);
			}
			// Every device is Used, or the array is empty, so no choice is possible and the dialog
			// closes itself.
			if (!bFoundOne)
			{
				this.RefreshTimer.Enabled = false;
				MessageBox.Show(IniFile.GetString(AppVars.STRINGS_FILE, "Errors", "NoAvailableRecorder"));
				this.Close();
			}
		}

		private void SetDevice(int nDeviceId)
		{
			// Set before the cleanup; a failure to delete any marker is ignored so the dialog
			// still closes.
			AppVars.USBRecorderAddress = nDeviceId;
			for (int i=0; i<m_urdDevices.Length; i++)
			{
				try
				{
					if (System.IO.File.Exists(System.IO.Path.GetTempPath()+"\\USB"+m_urdDevices[i].USBAddress.ToString()+".USB"))
					{
						System.IO.File.Delete(System.IO.Path.GetTempPath()+"\\USB"+m_urdDevices[i].USBAddress.ToString()+".USB");
					}
				}
				catch (Exception)
				{
				}
			}
			// Deletes the lock whichever copy wrote it; FormClosing then finds no file to delete.
			if (System.IO.File.Exists(System.IO.Path.GetTempPath()+"\\BUSYCHECKING.USB"))
			{
				try
				{
					System.IO.File.Delete(System.IO.Path.GetTempPath()+"\\BUSYCHECKING.USB");
				}
				catch (Exception)
				{}
			}
			this.Close();
		}
		
		private void OkBtn_Click(object sender, System.EventArgs e)
		{
			if (DevicesListView.SelectedItems.Count < 1)
			{
				MessageBox.Show(IniFile.GetString(AppVars.STRINGS_FILE, "ChooseRecorder", "PleaseChooseRecorder"));
				return;
			}
			// Only "Available" is accepted, so "Checking..." rows are refused until the timer's
			// final refresh.
			if (DevicesListView.SelectedItems[0].SubItems[2].Text != "Available")
			{
				MessageBox.Show(IniFile.GetString(AppVars.STRINGS_FILE, "ChooseRecorder", "ChooseAvailableRecorder"));
				return;
			}
			// The address is read back from the list's second column, the text written from
			// USBAddress.
			SetDevice(Convert.ToInt32(DevicesListView.SelectedItems[0].SubItems[1].Text));
		}

		private void RefreshTimer_Tick(object sender, System.EventArgs e)
		{
			// Ticks with the counter at 0 to 9 refresh as checking; the eleventh tick, with the
			// counter at 10, makes the statuses final and stops the timer.
			if (m_nRefreshCounter < 10)
			{
				RefreshList(true);
				m_nRefreshCounter++;
			}
			else
			{
				RefreshList(false);
				this.DevicesListView.Enabled = true;
				this.RefreshTimer.Enabled = false;
				if (IniFile.GetString(AppVars.CONFIG_FILE, "General", "AutoSelectDevice") == "True")
				{
					// 9999 marks that none was found: with markers for addresses 5 and 3 it
					// becomes 5, then 3, and SetDevice(3) runs; with no markers it stays 9999 and
					// nothing is chosen.
					int nUsbAddress = 9999;
					for (int i=0; i<m_urdDevices.Length; i++)
					{
						if (System.IO.File.Exists(System.IO.Path.GetTempPath()+"\\USB"+m_urdDevices[i].USBAddress.ToString()+".USB"))
						{
							if (nUsbAddress > m_urdDevices[i].USBAddress)
							{
								nUsbAddress = m_urdDevices[i].USBAddress;
							}
						}
					}
					if (nUsbAddress < 9999)
					{
						SetDevice(nUsbAddress);
					}
				}
			}
		}

		/// <summary>
		/// Releases this copy's check lock even when the dialog closes without a choice; a lock
		/// that another copy holds while this one waits stays. A closed dialog checks no more.
		/// </summary>
		private void ChooseRecorder_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			m_bClosed = true;
			RefreshTimer.Enabled = false;
			if (m_bHoldsCheckLock && System.IO.File.Exists(System.IO.Path.GetTempPath()+"\\BUSYCHECKING.USB"))
			{
				System.IO.File.Delete(System.IO.Path.GetTempPath()+"\\BUSYCHECKING.USB");
			}
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChooseRecorder));
			this.DevicesListView = new System.Windows.Forms.ListView();
			this.DeviceName = new System.Windows.Forms.ColumnHeader();
			this.USBAddress = new System.Windows.Forms.ColumnHeader();
			this.Status = new System.Windows.Forms.ColumnHeader();
			this.OkBtn = new System.Windows.Forms.Button();
			this.RefreshTimer = new System.Windows.Forms.Timer(this.components);
			this.PleaseWaitPanel = new System.Windows.Forms.Panel();
			this.PleaseWaitLabel = new System.Windows.Forms.Label();
			this.PleaseWaitPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// DevicesListView
			// 
			this.DevicesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
									this.DeviceName,
									this.USBAddress,
									this.Status});
			this.DevicesListView.Enabled = false;
			this.DevicesListView.FullRowSelect = true;
			this.DevicesListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.DevicesListView.Location = new System.Drawing.Point(12, 12);
			this.DevicesListView.MultiSelect = false;
			this.DevicesListView.Name = "DevicesListView";
			this.DevicesListView.Size = new System.Drawing.Size(434, 211);
			this.DevicesListView.TabIndex = 0;
			this.DevicesListView.UseCompatibleStateImageBehavior = false;
			this.DevicesListView.View = System.Windows.Forms.View.Details;
			// 
			// DeviceName
			// 
			this.DeviceName.Text = "Name";
			this.DeviceName.Width = 280;
			// 
			// USBAddress
			// 
			this.USBAddress.Text = "USB Address";
			this.USBAddress.Width = 80;
			// 
			// Status
			// 
			this.Status.Text = "Status";
			this.Status.Width = 70;
			// 
			// OkBtn
			// 
			this.OkBtn.Location = new System.Drawing.Point(371, 229);
			this.OkBtn.Name = "OkBtn";
			this.OkBtn.Size = new System.Drawing.Size(75, 23);
			this.OkBtn.TabIndex = 1;
			this.OkBtn.Text = "Ok";
			this.OkBtn.UseVisualStyleBackColor = true;
			this.OkBtn.Click += new System.EventHandler(this.OkBtn_Click);
			// 
			// RefreshTimer
			// 
			this.RefreshTimer.Interval = 200;
			this.RefreshTimer.Tick += new System.EventHandler(this.RefreshTimer_Tick);
			// 
			// PleaseWaitPanel
			// 
			this.PleaseWaitPanel.Controls.Add(this.PleaseWaitLabel);
			this.PleaseWaitPanel.Location = new System.Drawing.Point(12, 12);
			this.PleaseWaitPanel.Name = "PleaseWaitPanel";
			this.PleaseWaitPanel.Size = new System.Drawing.Size(458, 41);
			this.PleaseWaitPanel.TabIndex = 2;
			this.PleaseWaitPanel.Visible = false;
			// 
			// PleaseWaitLabel
			// 
			this.PleaseWaitLabel.AutoSize = true;
			this.PleaseWaitLabel.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
			this.PleaseWaitLabel.Location = new System.Drawing.Point(4, 4);
			this.PleaseWaitLabel.Name = "PleaseWaitLabel";
			this.PleaseWaitLabel.Size = new System.Drawing.Size(433, 14);
			this.PleaseWaitLabel.TabIndex = 0;
			this.PleaseWaitLabel.Text = "Please wait while the application automatically chooses an available recorder...";
			// 
			// ChooseRecorder
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(458, 262);
			this.Controls.Add(this.PleaseWaitPanel);
			this.Controls.Add(this.OkBtn);
			this.Controls.Add(this.DevicesListView);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "ChooseRecorder";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Choose USB Recorder";
			this.Shown += new System.EventHandler(this.ChooseRecorder_Shown);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ChooseRecorder_FormClosing);
			this.PleaseWaitPanel.ResumeLayout(false);
			this.PleaseWaitPanel.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
