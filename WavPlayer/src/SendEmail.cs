/*
 * Lets the user email one or more recordings, first converting each file to MP3, to GSM or to
 * u-Law WAV, then sending either over SMTP with the user's stored settings or through Outlook. On
 * load the form shows either the full mail fields or only an Outlook run button, fills the
 * recipient list from the address book, and decides whether the Outlook checkbox is forced on.
 * Clicking send copies the recipient text and the Outlook choice into fields, disables the form
 * and starts a background worker. The worker converts files into the temp folder, sends them and
 * deletes its scratch file, while a timer polls the worker and closes the form once it ends. Mouse
 * handlers let the user drag the borderless form.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Net.Mail;
using System.Net;
using System.Threading;
using System.Drawing;
using System.Diagnostics;

namespace WavPlayer
{
	/// <summary>
	/// Borderless form whose Pink back colour is also its TransparencyKey, so only the white panel1
	/// is visible on screen.
	/// </summary>
	public class SendEmail : Form
	{
		private RadioButton ConvertToMP3;
		private RadioButton ConvertToGSM;
		private RadioButton DontConvert;
		private System.Windows.Forms.Label BeforeSendingLabel;
		private System.Windows.Forms.Label RecipientEmailAddress;
		private System.Windows.Forms.Label SubjectLabel;
		private System.Windows.Forms.TextBox SubjectTextBox;
		private System.Windows.Forms.TextBox MessageTextBox;
		private System.Windows.Forms.Button SendBtn;
		private System.Windows.Forms.Timer ThreadCheckTimer;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.Panel EmailFieldsPanel;
		private System.Windows.Forms.PictureBox ExitBtn;
		private System.Windows.Forms.PictureBox Separator1;
		private System.Windows.Forms.Button RunBtn;
		private TextBox FilesTextBox;
		private Label FilesLabel;
		/// <summary>
		/// Source paths given to the constructor. The worker builds a converted list parallel to it
		/// by index.
		/// </summary>
		private string[] m_asFileNames;
		private ComboBox RecipientEmailAddressComboBox;
        private CheckBox UseOutlookCheckbox;
        private Panel panel1;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Starts as the constructor's value and is OR-ed with the checkbox at send time, so once
        /// true it stays true for this form.
        /// </summary>
        private bool m_bUseOutlook = false;
		/// <summary>
		/// Null until the first send. SendBtn_Click uses it to avoid starting a second worker while
		/// one is still alive.
		/// </summary>
		private Thread SendEmailThread = null;
		/// <summary>
		/// Negated click point in client coordinates, added to the screen cursor position to place
		/// the form. For example, a click at (20,10) with the cursor at screen (500,300) puts the
		/// form at (480,290).
		/// </summary>
		private Point mouseOffset;
        private bool isMouseDown = false;
		/// <summary>
		/// Recipient text copied on the UI thread before the worker starts. It holds entries
		/// separated by ';'.
		/// </summary>
		private string m_sToAddress = "";

		//***************************************
		protected override void Dispose( bool disposing )
		{
			// The components container owns the timer and tooltip, so disposing it releases both.
			if( disposing )
			{
				if (components != null) components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// ConvertToMP3 starts checked, so the files box first lists .mp3 names. RunBtn's click is
		/// wired to SendBtn_Click, so both buttons take the same send path.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.ConvertToMP3 = new System.Windows.Forms.RadioButton();
			this.ConvertToGSM = new System.Windows.Forms.RadioButton();
			this.DontConvert = new System.Windows.Forms.RadioButton();
			this.BeforeSendingLabel = new System.Windows.Forms.Label();
			this.RecipientEmailAddress = new System.Windows.Forms.Label();
			this.SubjectLabel = new System.Windows.Forms.Label();
			this.SubjectTextBox = new System.Windows.Forms.TextBox();
			this.MessageTextBox = new System.Windows.Forms.TextBox();
			this.SendBtn = new System.Windows.Forms.Button();
			this.ThreadCheckTimer = new System.Windows.Forms.Timer(this.components);
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.EmailFieldsPanel = new System.Windows.Forms.Panel();
			this.UseOutlookCheckbox = new System.Windows.Forms.CheckBox();
			this.RecipientEmailAddressComboBox = new System.Windows.Forms.ComboBox();
			this.FilesTextBox = new System.Windows.Forms.TextBox();
			this.FilesLabel = new System.Windows.Forms.Label();
			this.ExitBtn = new System.Windows.Forms.PictureBox();
			this.Separator1 = new System.Windows.Forms.PictureBox();
			this.RunBtn = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.EmailFieldsPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ExitBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Separator1)).BeginInit();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// ConvertToMP3
			// 
			this.ConvertToMP3.AutoSize = true;
			this.ConvertToMP3.BackColor = System.Drawing.Color.Transparent;
			this.ConvertToMP3.Checked = true;
			this.ConvertToMP3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
			this.ConvertToMP3.ForeColor = System.Drawing.Color.DarkSlateGray;
			this.ConvertToMP3.Location = new System.Drawing.Point(30, 33);
			this.ConvertToMP3.Name = "ConvertToMP3";
			this.ConvertToMP3.Size = new System.Drawing.Size(112, 17);
			this.ConvertToMP3.TabIndex = 1;
			this.ConvertToMP3.TabStop = true;
			this.ConvertToMP3.Text = "Convert to MP3";
			this.ConvertToMP3.UseVisualStyleBackColor = false;
			this.ConvertToMP3.CheckedChanged += new System.EventHandler(this.ConvertToMP3_CheckedChanged);
			// 
			// ConvertToGSM
			// 
			this.ConvertToGSM.AutoSize = true;
			this.ConvertToGSM.BackColor = System.Drawing.Color.Transparent;
			this.ConvertToGSM.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
			this.ConvertToGSM.ForeColor = System.Drawing.Color.DarkSlateGray;
			this.ConvertToGSM.Location = new System.Drawing.Point(30, 56);
			this.ConvertToGSM.Name = "ConvertToGSM";
			this.ConvertToGSM.Size = new System.Drawing.Size(113, 17);
			this.ConvertToGSM.TabIndex = 2;
			this.ConvertToGSM.Text = "Convert to GSM";
			this.ConvertToGSM.UseVisualStyleBackColor = false;
			// 
			// DontConvert
			// 
			this.DontConvert.AutoSize = true;
			this.DontConvert.BackColor = System.Drawing.Color.Transparent;
			this.DontConvert.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
			this.DontConvert.ForeColor = System.Drawing.Color.DarkSlateGray;
			this.DontConvert.Location = new System.Drawing.Point(30, 79);
			this.DontConvert.Name = "DontConvert";
			this.DontConvert.Size = new System.Drawing.Size(212, 17);
			this.DontConvert.TabIndex = 3;
			this.DontConvert.Text = "No compression, send as WAV file";
			this.DontConvert.UseVisualStyleBackColor = false;
			// 
			// BeforeSendingLabel
			// 
			this.BeforeSendingLabel.AutoSize = true;
			this.BeforeSendingLabel.BackColor = System.Drawing.Color.Transparent;
			this.BeforeSendingLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
			this.BeforeSendingLabel.ForeColor = System.Drawing.Color.DarkSlateGray;
			this.BeforeSendingLabel.Location = new System.Drawing.Point(9, 12);
			this.BeforeSendingLabel.Name = "BeforeSendingLabel";
			this.BeforeSendingLabel.Size = new System.Drawing.Size(189, 13);
			this.BeforeSendingLabel.TabIndex = 1;
			this.BeforeSendingLabel.Text = "Before sending the recording(s):";
			// 
			// RecipientEmailAddress
			// 
			this.RecipientEmailAddress.AutoSize = true;
			this.RecipientEmailAddress.BackColor = System.Drawing.Color.Transparent;
			this.RecipientEmailAddress.Location = new System.Drawing.Point(57, 10);
			this.RecipientEmailAddress.Name = "RecipientEmailAddress";
			this.RecipientEmailAddress.Size = new System.Drawing.Size(24, 13);
			this.RecipientEmailAddress.TabIndex = 1;
			this.RecipientEmailAddress.Text = "To:";
			// 
			// SubjectLabel
			// 
			this.SubjectLabel.AutoSize = true;
			this.SubjectLabel.BackColor = System.Drawing.Color.Transparent;
			this.SubjectLabel.Location = new System.Drawing.Point(57, 39);
			this.SubjectLabel.Name = "SubjectLabel";
			this.SubjectLabel.Size = new System.Drawing.Size(53, 13);
			this.SubjectLabel.TabIndex = 1;
			this.SubjectLabel.Text = "Subject:";
			// 
			// SubjectTextBox
			// 
			this.SubjectTextBox.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
			this.SubjectTextBox.Location = new System.Drawing.Point(116, 36);
			this.SubjectTextBox.Name = "SubjectTextBox";
			this.SubjectTextBox.Size = new System.Drawing.Size(495, 21);
			this.SubjectTextBox.TabIndex = 6;
			// 
			// MessageTextBox
			// 
			this.MessageTextBox.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
			this.MessageTextBox.Location = new System.Drawing.Point(3, 112);
			this.MessageTextBox.Multiline = true;
			this.MessageTextBox.Name = "MessageTextBox";
			this.MessageTextBox.Size = new System.Drawing.Size(607, 151);
			this.MessageTextBox.TabIndex = 9;
			// 
			// SendBtn
			// 
			this.SendBtn.BackColor = System.Drawing.Color.Transparent;
			this.SendBtn.Location = new System.Drawing.Point(4, 10);
			this.SendBtn.Name = "SendBtn";
			this.SendBtn.Size = new System.Drawing.Size(49, 74);
			this.SendBtn.TabIndex = 4;
			this.SendBtn.Text = "Send";
			this.SendBtn.UseVisualStyleBackColor = false;
			this.SendBtn.Click += new System.EventHandler(this.SendBtn_Click);
			// 
			// ThreadCheckTimer
			// 
			this.ThreadCheckTimer.Tick += new System.EventHandler(this.ThreadCheckTimer_Tick);
			// 
			// EmailFieldsPanel
			// 
			this.EmailFieldsPanel.BackColor = System.Drawing.Color.Transparent;
			this.EmailFieldsPanel.Controls.Add(this.UseOutlookCheckbox);
			this.EmailFieldsPanel.Controls.Add(this.RecipientEmailAddressComboBox);
			this.EmailFieldsPanel.Controls.Add(this.RecipientEmailAddress);
			this.EmailFieldsPanel.Controls.Add(this.MessageTextBox);
			this.EmailFieldsPanel.Controls.Add(this.FilesTextBox);
			this.EmailFieldsPanel.Controls.Add(this.SubjectTextBox);
			this.EmailFieldsPanel.Controls.Add(this.FilesLabel);
			this.EmailFieldsPanel.Controls.Add(this.SendBtn);
			this.EmailFieldsPanel.Controls.Add(this.SubjectLabel);
			this.EmailFieldsPanel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
			this.EmailFieldsPanel.ForeColor = System.Drawing.Color.DarkSlateGray;
			this.EmailFieldsPanel.Location = new System.Drawing.Point(1, 106);
			this.EmailFieldsPanel.Name = "EmailFieldsPanel";
			this.EmailFieldsPanel.Size = new System.Drawing.Size(616, 266);
			this.EmailFieldsPanel.TabIndex = 7;
			// 
			// UseOutlookCheckbox
			// 
			this.UseOutlookCheckbox.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.UseOutlookCheckbox.Location = new System.Drawing.Point(4, 87);
			this.UseOutlookCheckbox.Name = "UseOutlookCheckbox";
			this.UseOutlookCheckbox.Size = new System.Drawing.Size(106, 24);
			this.UseOutlookCheckbox.TabIndex = 8;
			this.UseOutlookCheckbox.Text = "Use Outlook";
			this.UseOutlookCheckbox.UseVisualStyleBackColor = true;
			this.UseOutlookCheckbox.CheckedChanged += new System.EventHandler(this.UseOutlookCheckbox_CheckedChanged);
			// 
			// RecipientEmailAddressComboBox
			// 
			this.RecipientEmailAddressComboBox.FormattingEnabled = true;
			this.RecipientEmailAddressComboBox.Location = new System.Drawing.Point(116, 10);
			this.RecipientEmailAddressComboBox.Name = "RecipientEmailAddressComboBox";
			this.RecipientEmailAddressComboBox.Size = new System.Drawing.Size(495, 21);
			this.RecipientEmailAddressComboBox.TabIndex = 5;
			// 
			// FilesTextBox
			// 
			this.FilesTextBox.BackColor = System.Drawing.SystemColors.Window;
			this.FilesTextBox.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
			this.FilesTextBox.Location = new System.Drawing.Point(116, 63);
			this.FilesTextBox.Name = "FilesTextBox";
			this.FilesTextBox.ReadOnly = true;
			this.FilesTextBox.Size = new System.Drawing.Size(495, 21);
			this.FilesTextBox.TabIndex = 7;
			// 
			// FilesLabel
			// 
			this.FilesLabel.AutoSize = true;
			this.FilesLabel.BackColor = System.Drawing.Color.Transparent;
			this.FilesLabel.Location = new System.Drawing.Point(57, 66);
			this.FilesLabel.Name = "FilesLabel";
			this.FilesLabel.Size = new System.Drawing.Size(35, 13);
			this.FilesLabel.TabIndex = 1;
			this.FilesLabel.Text = "Files:";
			// 
			// ExitBtn
			// 
			this.ExitBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.ExitBtn.BackColor = System.Drawing.Color.Transparent;
			this.ExitBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.ExitBtn.Location = new System.Drawing.Point(599, 3);
			this.ExitBtn.Margin = new System.Windows.Forms.Padding(1, 3, 1, 3);
			this.ExitBtn.Name = "ExitBtn";
			this.ExitBtn.Size = new System.Drawing.Size(16, 16);
			this.ExitBtn.TabIndex = 6;
			this.ExitBtn.TabStop = false;
			this.ExitBtn.Click += new System.EventHandler(this.ExitBtn_Click);
			// 
			// Separator1
			// 
			this.Separator1.Location = new System.Drawing.Point(4, 101);
			this.Separator1.Name = "Separator1";
			this.Separator1.Size = new System.Drawing.Size(607, 10);
			this.Separator1.TabIndex = 15;
			this.Separator1.TabStop = false;
			// 
			// RunBtn
			// 
			this.RunBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.RunBtn.AutoSize = true;
			this.RunBtn.BackColor = System.Drawing.Color.Transparent;
			this.RunBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
			this.RunBtn.ForeColor = System.Drawing.Color.DarkSlateGray;
			this.RunBtn.Location = new System.Drawing.Point(943, 109);
			this.RunBtn.Name = "RunBtn";
			this.RunBtn.Size = new System.Drawing.Size(86, 26);
			this.RunBtn.TabIndex = 6;
			this.RunBtn.Text = "Run Outlook";
			this.RunBtn.UseVisualStyleBackColor = false;
			this.RunBtn.Click += new System.EventHandler(this.SendBtn_Click);
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.White;
			this.panel1.Controls.Add(this.BeforeSendingLabel);
			this.panel1.Controls.Add(this.ExitBtn);
			this.panel1.Controls.Add(this.ConvertToMP3);
			this.panel1.Controls.Add(this.Separator1);
			this.panel1.Controls.Add(this.ConvertToGSM);
			this.panel1.Controls.Add(this.EmailFieldsPanel);
			this.panel1.Controls.Add(this.DontConvert);
			this.panel1.Controls.Add(this.RunBtn);
			this.panel1.Location = new System.Drawing.Point(12, 13);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(616, 375);
			this.panel1.TabIndex = 16;
			// 
			// SendEmail
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Pink;
			this.ClientSize = new System.Drawing.Size(640, 400);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "SendEmail";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "SendEmail";
			this.TransparencyKey = System.Drawing.Color.Pink;
			this.Load += new System.EventHandler(this.SendEmail_Load);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Background_MouseUp);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Background_MouseDown);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Background_MouseMove);
			this.EmailFieldsPanel.ResumeLayout(false);
			this.EmailFieldsPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.ExitBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Separator1)).EndInit();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
		//***************************************
		public SendEmail( string[] FileNames, bool UseOutlook )
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
			m_asFileNames = FileNames;
			m_bUseOutlook = UseOutlook;
		}
		//***************************************
		private void SendEmail_Load(object sender, EventArgs e)
		{
			Design.ProcessDesign( this );
			Design.ProcessStrings( this, null );
			
			// Outlook-only mode hides the mail fields and the Send button and shows the Run
			// Outlook button instead.
			if( m_bUseOutlook )
			{
				EmailFieldsPanel.Visible = false;
				Separator1.Visible = false;
				SendBtn.Visible = false;
				RunBtn.Visible = true;
			}
			else
			{
				EmailFieldsPanel.Visible = true;
				RunBtn.Visible = false;
				
				// Each key is a recipient string that SendBtn_Click saved after an earlier send.
				System.Collections.Generic.List<string> Keys = IniFile.GetKeys( AppVars.ADDRESSBOOK_FILE, AppVars.User );
                
				for( int i = 0; i < Keys.Count; i++ )
				{
                    RecipientEmailAddressComboBox.Items.Add( Keys[i] );
				}
			}
				
			if( ConvertToMP3.Checked )
			{
				FilesTextBox.Text = GetFilesList(".mp3");
			}
			else
			{
				FilesTextBox.Text = GetFilesList(".wav");
			}

			BringToFront();

			// The checkbox is forced on if the user prefers Outlook or any SMTP setting is empty.
			// It is also locked (disabled) when a setting is missing, since SMTP cannot work then.
			// Setting Checked raises UseOutlookCheckbox_CheckedChanged, which may disable the mail
			// fields.
			if( IniFile.GetString( AppVars.USERS_FILE, AppVars.User, "UseOutlookToSendMail" ) == "True" ||
				IniFile.GetString( AppVars.USERS_FILE, AppVars.User, "SMTPServer" ) == "" ||
				IniFile.GetString( AppVars.USERS_FILE, AppVars.User, "EmailAddress" ) == "" ||
				IniFile.GetString( AppVars.USERS_FILE, AppVars.User, "EmailPassword" ) == "" )
			{
				UseOutlookCheckbox.Checked = true;
				
				if( IniFile.GetString( AppVars.USERS_FILE, AppVars.User, "SMTPServer" ) == "" ||
					IniFile.GetString( AppVars.USERS_FILE, AppVars.User, "EmailAddress" ) == "" ||
					IniFile.GetString( AppVars.USERS_FILE, AppVars.User, "EmailPassword" ) == "" )
				{
					UseOutlookCheckbox.Enabled = false;
				}
			}
		}
		//***************************************
		private void SendUsingOutlook( string[] FileNames )
		{
			// Office version 12 goes through the interop path, which carries every attachment and
			// the form's fields. Any other version launches Outlook from the command line. Every
			// failure, including an empty file array, ends in the same error message.
			try
			{
				if( GeneralFunctions.IsOutlookInstalled() )
				{
					if( GeneralFunctions.GetOfficeVersion() == 12 )
					{
						SendUsingOutlook2007( FileNames );
					}
					else
					{
						// The command-line path attaches only FileNames[0], so a notice is shown
						// first when more files were given.
						if( FileNames.Length > 1 )
						{
							MessageBox.Show( IniFile.GetString( AppVars.STRINGS_FILE, "SendEmail", "OldOutlookNotice" ) );
						}

						// The path is quoted so that a path containing spaces stays one argument.
						Process.Start( "Outlook.exe", "/a \"" + FileNames[0] + "\"" );
                    }
				}
				else
				{
					MessageBox.Show( IniFile.GetString( AppVars.STRINGS_FILE, "Errors", "FailedToRunOutlook" ) );
				}
			}
			catch( Exception )
			{
				MessageBox.Show( IniFile.GetString( AppVars.STRINGS_FILE, "Errors", "FailedToRunOutlook" ) );
			}
		}
		//***************************************
		private void SendUsingOutlook2007( string[] FileNames )
		{
			Microsoft.Office.Interop.Outlook.Application OutLookObj = new Microsoft.Office.Interop.Outlook.Application();
			Microsoft.Office.Interop.Outlook.MailItem MailObj = (Microsoft.Office.Interop.Outlook.MailItem)OutLookObj.CreateItem( Microsoft.Office.Interop.Outlook.OlItemType.olMailItem );
								
			// Each ';' entry is trimmed before it is added. For example, "a@x; b@y;" adds "a@x"
			// and "b@y" and skips the final empty entry.
			if( m_sToAddress != "" )
			for( int i = 0; i < m_sToAddress.Split(';').Length; i++ )
			{
				// An empty entry, as after a closing ';', names no one.
				if( m_sToAddress.Split(';')[i].Trim() != "" )
					MailObj.Recipients.Add(m_sToAddress.Split(';')[i].Trim());	
			}

			MailObj.Subject = SubjectTextBox.Text;
			MailObj.Body = MessageTextBox.Text;
			int iAttachmentType = (int)Microsoft.Office.Interop.Outlook.OlAttachmentType.olByValue;
			for( int i = 0; i < FileNames.Length; i++ )
			{
				// Each file is attached by value at position 1, with its file name (without
				// directory) as the display name.
				MailObj.Attachments.Add( FileNames[i], iAttachmentType, 1, new FileInfo( FileNames[i] ).Name );
			}

			// Display(false) opens the mail without blocking, and the user sends it from Outlook.
			MailObj.Display( false );
		}
		//***************************************
		private void SendBtn_Click(object sender, EventArgs e)
		{
			// The checkbox, shown only with the mail fields, is read at send time. In Outlook-only
			// mode (RunBtn) it is hidden and the Outlook choice passed to the constructor stays.
			m_bUseOutlook = m_bUseOutlook || UseOutlookCheckbox.Checked;
			m_sToAddress = RecipientEmailAddressComboBox.Text;
			
			// A click while the worker is still alive starts nothing new, but the recipient below
			// is still saved.
			if( SendEmailThread == null || !SendEmailThread.IsAlive )
			{
				// The form stays disabled until ThreadCheckTimer_Tick sees that the worker has
				// ended.
				this.Enabled = false;
				
				SendEmailThread = new Thread( new ThreadStart( SendEmail_Thread ) );
				// As a background thread, the worker does not keep the process alive on exit.
				SendEmailThread.IsBackground = true;
				SendEmailThread.Priority = ThreadPriority.BelowNormal;
				SendEmailThread.Start();
				
				ThreadCheckTimer.Enabled = true;
			}
			
			if( RecipientEmailAddressComboBox.Text != "" )
			{
				// The whole recipient string becomes one key with an empty value, so several
				// addresses joined by ';' are stored as a single entry.
				IniFile.WriteString( AppVars.ADDRESSBOOK_FILE, AppVars.User, RecipientEmailAddressComboBox.Text, "" );
			}
		}
		//***************************************
		private void SendEmail_Thread()
		{
			//create a temporary file to store the new files that are getting created while 
			//compressing the files.
			string sTempFileName = Path.GetTempFileName();
			
			// The three radio buttons share panel1, so only one of these branches runs. Each
			// branch converts a file through a PCM scratch file only when its detected format
			// differs from the target, and keeps the original path otherwise.
			if( ConvertToMP3.Checked )
			{
				string[] asFileNames = new string[m_asFileNames.Length];
				
				for( int i = 0; i < m_asFileNames.Length; i++ )
				{
					// For example, "C:\rec\call1.wav" in u-Law becomes the temp path plus
					// "\call1.mp3".
					if( WavFunctions.GetAudioFileFormat( m_asFileNames[i]) == "CCITT u-Law" )
					{
                        asFileNames[i] = Path.GetTempPath() + "\\" + new FileInfo( m_asFileNames[i] ).Name.Replace( new FileInfo( m_asFileNames[i] ).Extension, ".mp3" );                        
						WavFunctions.ULaw2PCM( m_asFileNames[i], sTempFileName );
						// The loop body always returns, so on failure it runs at most once: it
						// shows the error, deletes the scratch file and ends without sending
						// anything.
						while( ! WavFunctions.PCM2MP3( sTempFileName, asFileNames[i] ) )
						{
							MessageBox.Show( IniFile.GetString( AppVars.STRINGS_FILE, "Errors", "CompressionFailed" ) );
							File.Delete( sTempFileName );
							return;
						}
					}
					else if( WavFunctions.GetAudioFileFormat( m_asFileNames[i]) == "GSM 6.10" )
                    {
                        asFileNames[i] = Path.GetTempPath() + "\\" + new FileInfo( m_asFileNames[i] ).Name.Replace( new FileInfo( m_asFileNames[i] ).Extension, ".mp3" );                        
                        WavFunctions.GSM2PCM( m_asFileNames[i], sTempFileName );
						while( ! WavFunctions.PCM2MP3( sTempFileName, asFileNames[i] ) )
						{
							MessageBox.Show( IniFile.GetString( AppVars.STRINGS_FILE, "Errors", "CompressionFailed" ) );
							File.Delete( sTempFileName );
							return;
						}
					}
					else
					{
						// Any other format, MP3 included, is attached unchanged.
						asFileNames[i] = m_asFileNames[i];
					}
				}
				if( m_bUseOutlook )
				{
					SendUsingOutlook( asFileNames );
				}
				else
				{
					SendEmailUsingSmtp( asFileNames );
				}

				// The send has already finished, so a failed delete of the scratch file is
				// ignored.
				try
				{
					File.Delete( sTempFileName );
				}
				catch( Exception )
				{
				}
			}
			// u-Law and MP3 files are turned into GSM data under a .wav name, while GSM and other
			// formats are kept as they are.
			if( ConvertToGSM.Checked )
			{
				string[] asFileNames = new string[m_asFileNames.Length];
				
				for( int i = 0; i < m_asFileNames.Length; i++ )
				{
					if( WavFunctions.GetAudioFileFormat( m_asFileNames[i]) == "CCITT u-Law" )
					{
                        asFileNames[i] = Path.GetTempPath() + "\\" + new FileInfo( m_asFileNames[i] ).Name.Replace( new FileInfo( m_asFileNames[i] ).Extension, ".wav" );                        
						WavFunctions.ULaw2PCM( m_asFileNames[i], sTempFileName );
						
						if( ! WavFunctions.PCM2GSM( sTempFileName, asFileNames[i] ) )
						{
							MessageBox.Show( IniFile.GetString( AppVars.STRINGS_FILE, "Errors", "CompressionFailed" ) );
							File.Delete( sTempFileName );
							return;
						}
					}
					else if( WavFunctions.GetAudioFileFormat( m_asFileNames[i]) == "MP3" )
					{
                        asFileNames[i] = Path.GetTempPath() + "\\" + new FileInfo( m_asFileNames[i] ).Name.Replace( new FileInfo( m_asFileNames[i] ).Extension, ".wav" );                        
						WavFunctions.MP32PCM( m_asFileNames[i], sTempFileName );
						while( ! WavFunctions.PCM2GSM( sTempFileName, asFileNames[i] ) )
						{
							MessageBox.Show( IniFile.GetString( AppVars.STRINGS_FILE, "Errors", "CompressionFailed" ) );
							File.Delete( sTempFileName );
							return;
						}
					}
					else
					{
						asFileNames[i] = m_asFileNames[i];
					}
				}
				if( m_bUseOutlook )
				{
					SendUsingOutlook( asFileNames );
				}
				else
				{
					SendEmailUsingSmtp( asFileNames );
				}

				try
				{
					File.Delete( sTempFileName );
				}
				catch( Exception )
				{
				}
			}
			// GSM and MP3 files are turned into u-Law under a .wav name, so "no compression" still
			// produces u-Law rather than PCM.
			if( DontConvert.Checked )
			{
				string[] asFileNames = new string[m_asFileNames.Length];
				
				for( int i = 0; i < m_asFileNames.Length; i++ )
				{
					if( WavFunctions.GetAudioFileFormat( m_asFileNames[i]) == "GSM 6.10" )
					{
                        asFileNames[i] = Path.GetTempPath() + "\\" + new FileInfo( m_asFileNames[i] ).Name.Replace( new FileInfo( m_asFileNames[i] ).Extension, ".wav" );                        
						WavFunctions.GSM2PCM( m_asFileNames[i], sTempFileName );
						
						if( ! WavFunctions.PCM2ULAW( sTempFileName, asFileNames[i] ) )
						{
							MessageBox.Show( IniFile.GetString( AppVars.STRINGS_FILE, "Errors", "CompressionFailed" ) );
							File.Delete( sTempFileName );
							return;
						}
					}
					else if( WavFunctions.GetAudioFileFormat( m_asFileNames[i]) == "MP3" )
					{
                        asFileNames[i] = Path.GetTempPath() + "\\" + new FileInfo( m_asFileNames[i] ).Name.Replace( new FileInfo( m_asFileNames[i] ).Extension, ".wav" );                        
						WavFunctions.MP32PCM( m_asFileNames[i], sTempFileName );
						while( ! WavFunctions.PCM2ULAW( sTempFileName, asFileNames[i] ) )
						{
							MessageBox.Show( IniFile.GetString( AppVars.STRINGS_FILE, "Errors", "CompressionFailed" ) );
							File.Delete( sTempFileName );
							return;
						}
					}
					else
					{
						asFileNames[i] = m_asFileNames[i];
					}
				}
				if( m_bUseOutlook )
				{
					SendUsingOutlook( asFileNames );
				}
				else
				{
					SendEmailUsingSmtp( asFileNames );
				}

				try
				{
					File.Delete( sTempFileName );
				}
				catch( Exception )
				{
				}
			}
		}
		//***************************************
		private void SendEmailUsingSmtp( string[] FileNames )
		{			
			// Both are disposed once the send ends, so the attachments' files are released.
			SmtpClient Smtp = null;
			MailMessage MailObj = null;
			try
			{
                // The stored address is both the sender and the credential user name.
                string FromAddress = IniFile.GetString(AppVars.USERS_FILE, AppVars.User, "EmailAddress");
				string Subject = SubjectTextBox.Text;
				string Body = MessageTextBox.Text;
				
				Smtp = new SmtpClient();

				// The password is stored encrypted in the users file and decrypted with the
				// application key. The SMTP server name is passed as the credential domain.
				NetworkCredential basicCredential = new NetworkCredential( IniFile.GetString( AppVars.USERS_FILE, AppVars.User, "EmailAddress" ),
					new EncryptDecrypt( AppVars.EncryptionKey ).Decrypt( IniFile.GetString( AppVars.USERS_FILE, AppVars.User, "EmailPassword" ) ),
					IniFile.GetString( AppVars.USERS_FILE, AppVars.User, "SMTPServer" ) );

				Smtp.Credentials = basicCredential;
				Smtp.Host = IniFile.GetString( AppVars.USERS_FILE, AppVars.User, "SMTPServer" );
				// The port defaults to "25" when none is stored. A non-numeric value throws, and
				// the catch below then offers Outlook.
				Smtp.Port = Convert.ToInt32( IniFile.GetString( AppVars.USERS_FILE, AppVars.User, "SMTPPort", "25" ) );
				Smtp.UseDefaultCredentials = false;
				Smtp.DeliveryMethod = SmtpDeliveryMethod.Network;
				// The stored password goes only over a connection that STARTTLS has encrypted.
				Smtp.EnableSsl = true;

				// The first ';' entry goes in as given, and the loop below adds the rest trimmed.
				// An exception anywhere from here to the send lands in the catch.
				MailObj = new MailMessage( FromAddress, m_sToAddress.Split(';')[0], Subject, Body);
				for( int nRecipient = 1; nRecipient < m_sToAddress.Split(';').Length; nRecipient++ )
				{
					// An empty entry, as after a closing ';', names no one.
					if( m_sToAddress.Split(';')[nRecipient].Trim() != "" )
						MailObj.To.Add(m_sToAddress.Split(';')[nRecipient].Trim());
				}
				//Attach files
				for( int i = 0; i < FileNames.Length; i++ )
				{
					// Each Attachment opens its file, and disposing MailObj releases it again.
					MailObj.Attachments.Add( new Attachment( FileNames[i] ) );
				}
				//Send the message
				Smtp.Send( MailObj );
				// Both objects are disposed before the message box, so the files are not held
				// while it is open.
				MailObj.Dispose();
				Smtp.Dispose();
				
				MessageBox.Show( IniFile.GetString( AppVars.STRINGS_FILE, "SendEmail", "MessageSent" ) );
			}
			catch( Exception )
			{
				if( MailObj != null ) MailObj.Dispose();
				if( Smtp != null ) Smtp.Dispose();
				// After any failure the user may retry the same files through Outlook.
				if( MessageBox.Show( IniFile.GetString( AppVars.STRINGS_FILE, "SendEmail", "MessageNotSentUseOutlook" ), this.Text, MessageBoxButtons.YesNo ) == DialogResult.Yes )
				{
					SendUsingOutlook( FileNames );
				}
			}
		}
		//***************************************
		private void ThreadCheckTimer_Tick(object sender, EventArgs e)
		{
			// Polled by the timer that SendBtn_Click starts. Close runs on the UI thread once the
			// worker has ended; the form SendBtn_Click disabled is enabled first, since Mono ignores
			// Close on a disabled form.
			if( !SendEmailThread.IsAlive )
			{
				Enabled = true;
				Close();
			}
		}
		//***************************************
		private void ExitBtn_Click(object sender, EventArgs e)
		{
			Close();
		}
		//***************************************
		private string GetFilesList( string Extension )
		{
			// Builds display text with each extension swapped and "; " after every name. For
			// example, {"a\r1.wav","a\r2.wav"} with ".mp3" gives "r1.mp3; r2.mp3; ", and an empty
			// array gives "".
			string sFilesList = "";
				
			for( int i = 0; i < m_asFileNames.Length; i++ )
			{
				sFilesList = sFilesList + new FileInfo( m_asFileNames[i] ).Name.Replace( new FileInfo( m_asFileNames[i] ).Extension, Extension) + "; ";
			}
			
			return sFilesList;
		}
		//***************************************
		private void Background_MouseMove(object sender, MouseEventArgs e)
		{
			if( isMouseDown )
			{
				// MousePosition is in screen coordinates, so adding the offset keeps the clicked
				// point under the cursor.
				Point mousePos = System.Windows.Forms.Control.MousePosition;
				mousePos.Offset( mouseOffset.X, mouseOffset.Y );
				Location = mousePos;
			}		
		}
		//***************************************
		private void Background_MouseUp(object sender, MouseEventArgs e)
		{
			if( e.Button == System.Windows.Forms.MouseButtons.Left )
			{
				isMouseDown = false;
			}
		}
		//***************************************
		private void Background_MouseDown(object sender, MouseEventArgs e)
		{
			if( e.Button == System.Windows.Forms.MouseButtons.Left )
			{
				int xOffset = -e.X;
				int yOffset = -e.Y;
				mouseOffset = new Point( xOffset, yOffset );
                isMouseDown = true;
			}	
		}
		//***************************************
		private void ConvertToMP3_CheckedChanged(object sender, EventArgs e)
		{
			// This fires on both check and uncheck. Unchecking means GSM or no conversion was
			// chosen, and both of those show .wav names.
			if( ConvertToMP3.Checked )
			{
				FilesTextBox.Text = GetFilesList(".mp3");
			}
			else
			{
				FilesTextBox.Text = GetFilesList(".wav");
			}
		}
		//***************************************
		private void UseOutlookCheckbox_CheckedChanged(object sender, EventArgs e)
		{
			// The fields are disabled only when an installed Outlook is not version 12. The
			// command-line path ignores recipients, subject and body, while the version 12 path
			// uses them. Unchecking always re-enables the fields.
			if( UseOutlookCheckbox.Checked )
			{
				if( GeneralFunctions.IsOutlookInstalled() )
				{
					if( GeneralFunctions.GetOfficeVersion() != 12 )
					{
						RecipientEmailAddress.Enabled = false;
						RecipientEmailAddressComboBox.Enabled = false;
						SubjectLabel.Enabled = false;
						SubjectTextBox.Enabled = false;
						MessageTextBox.Enabled = false;
					}
				}
			}
			else
			{
				RecipientEmailAddress.Enabled = true;
				RecipientEmailAddressComboBox.Enabled = true;
				SubjectLabel.Enabled = true;
				SubjectTextBox.Enabled = true;
				MessageTextBox.Enabled = true;
			}
		}
		//***************************************
	}
}
