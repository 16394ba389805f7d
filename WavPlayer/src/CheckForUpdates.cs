using System;
using System.Drawing;
using System.Windows.Forms;

namespace WavPlayer
{
	/// <summary>
	/// Description of CheckForUpdates.
	/// </summary>
	public class CheckForUpdates : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label CheckingLabel;
		private System.Windows.Forms.Button CancelBtn;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Status dialog shown while an update check runs; it holds no checking logic itself.
		/// </summary>
		public CheckForUpdates()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
		}
		
		
		/// <summary>
		/// Captions come from the strings file at load, so the designer texts below are only
		/// defaults.
		/// </summary>
		void CheckForUpdates_Load(object sender, System.EventArgs e)
		{
			CheckingLabel.Text = IniFile.GetString(AppVars.STRINGS_FILE, "AutoUpdate", "CheckingForUpdates");
			this.Text = IniFile.GetString(AppVars.STRINGS_FILE, "AutoUpdate", "UpdateProcessTitle");
			CancelBtn.Text = IniFile.GetString(AppVars.STRINGS_FILE, "AutoUpdate", "CancelBtn");
		}
		/// <summary>
		/// Cancel is reported to the caller through DialogResult.
		/// </summary>
		void CancelBtn_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}



		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CheckForUpdates));
			this.CheckingLabel = new System.Windows.Forms.Label();
			this.CancelBtn = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// CheckingLabel
			// 
			this.CheckingLabel.AutoSize = true;
			this.CheckingLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
			this.CheckingLabel.Location = new System.Drawing.Point(13, 13);
			this.CheckingLabel.Name = "CheckingLabel";
			this.CheckingLabel.Size = new System.Drawing.Size(244, 24);
			this.CheckingLabel.TabIndex = 0;
			this.CheckingLabel.Text = "Checking for new updates...";
			// 
			// CancelBtn
			// 
			this.CancelBtn.Location = new System.Drawing.Point(192, 48);
			this.CancelBtn.Name = "CancelBtn";
			this.CancelBtn.Size = new System.Drawing.Size(75, 23);
			this.CancelBtn.TabIndex = 1;
			this.CancelBtn.Text = "Cancel";
			this.CancelBtn.UseVisualStyleBackColor = true;
			this.CancelBtn.Click += new System.EventHandler(this.CancelBtn_Click);
			// 
			// CheckForUpdates
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(279, 83);
			this.Controls.Add(this.CancelBtn);
			this.Controls.Add(this.CheckingLabel);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "CheckForUpdates";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "CheckForUpdates";
			this.Load += new System.EventHandler(this.CheckForUpdates_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		
		
	}
}
