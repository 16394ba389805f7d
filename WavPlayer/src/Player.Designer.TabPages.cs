/*
 * Lays out the Player form's tab pages and wires their events: query filters, file list and menu,
 * recording data, device buttons, admin settings.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.IO;
using System.Resources;
using System.Drawing.Drawing2D;
using System.Media;
using System.Timers;

using Microsoft.DirectX.AudioVideoPlayback;
using USBRecorder;
using System.Collections.Generic;

namespace WavPlayer
{
    public partial class Player : Form
    {
        /// <summary>
        /// Every control it touches must already exist, or the first property assignment throws;
        /// each of the two grids gets separate row and alternating-row styles.
        /// </summary>
        private void InitializeComponentPart2()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            // 
            // SourceContainsCheckbox
            // 
            this.SourceContainsCheckbox.Location = new System.Drawing.Point(5, 121);
            this.SourceContainsCheckbox.Name = "SourceContainsCheckbox";
            this.SourceContainsCheckbox.Size = new System.Drawing.Size(120, 17);
            this.SourceContainsCheckbox.TabIndex = 15;
            this.SourceContainsCheckbox.Text = "Source Contains:";
            this.SourceContainsCheckbox.UseVisualStyleBackColor = true;
            // 
            // SubjectContainsCheckbox
            // 
            this.SubjectContainsCheckbox.AutoSize = true;
            this.SubjectContainsCheckbox.Location = new System.Drawing.Point(315, 97);
            this.SubjectContainsCheckbox.Name = "SubjectContainsCheckbox";
            this.SubjectContainsCheckbox.Size = new System.Drawing.Size(124, 17);
            this.SubjectContainsCheckbox.TabIndex = 13;
            this.SubjectContainsCheckbox.Text = "Subject Contains:";
            this.SubjectContainsCheckbox.UseVisualStyleBackColor = true;
            // 
            // FileNameContainsCheckbox
            // 
            this.FileNameContainsCheckbox.AutoSize = true;
            this.FileNameContainsCheckbox.Location = new System.Drawing.Point(5, 97);
            this.FileNameContainsCheckbox.Name = "FileNameContainsCheckbox";
            this.FileNameContainsCheckbox.Size = new System.Drawing.Size(135, 17);
            this.FileNameContainsCheckbox.TabIndex = 11;
            this.FileNameContainsCheckbox.Text = "File Name Contains:";
            this.FileNameContainsCheckbox.UseVisualStyleBackColor = true;
            // 
            // BetweenLengthCheckbox
            // 
            this.BetweenLengthCheckbox.AutoSize = true;
            this.BetweenLengthCheckbox.Location = new System.Drawing.Point(5, 73);
            this.BetweenLengthCheckbox.Name = "BetweenLengthCheckbox";
            this.BetweenLengthCheckbox.Size = new System.Drawing.Size(126, 17);
            this.BetweenLengthCheckbox.TabIndex = 8;
            this.BetweenLengthCheckbox.Text = "Between Lengths:";
            this.BetweenLengthCheckbox.UseVisualStyleBackColor = true;
            // 
            // QueryHeader
            // 
            this.QueryHeader.AutoSize = true;
            this.QueryHeader.Location = new System.Drawing.Point(2, 5);
            this.QueryHeader.Name = "QueryHeader";
            this.QueryHeader.Size = new System.Drawing.Size(75, 13);
            this.QueryHeader.TabIndex = 1;
            this.QueryHeader.Text = "Show items:";
            // 
            // BetweenHoursCheckbox
            // 
            this.BetweenHoursCheckbox.AutoSize = true;
            this.BetweenHoursCheckbox.Location = new System.Drawing.Point(5, 49);
            this.BetweenHoursCheckbox.Name = "BetweenHoursCheckbox";
            this.BetweenHoursCheckbox.Size = new System.Drawing.Size(114, 17);
            this.BetweenHoursCheckbox.TabIndex = 5;
            this.BetweenHoursCheckbox.Text = "Between Hours:";
            this.BetweenHoursCheckbox.UseVisualStyleBackColor = true;
            // 
            // QueryTodayCheckbox
            // 
            this.QueryTodayCheckbox.AutoSize = true;
            this.QueryTodayCheckbox.ForeColor = System.Drawing.Color.DarkSlateGray;
            this.QueryTodayCheckbox.Location = new System.Drawing.Point(384, 25);
            this.QueryTodayCheckbox.Name = "QueryTodayCheckbox";
            this.QueryTodayCheckbox.Size = new System.Drawing.Size(61, 17);
            this.QueryTodayCheckbox.TabIndex = 4;
            this.QueryTodayCheckbox.Tag = "QueryToday";
            this.QueryTodayCheckbox.Text = "Today";
            this.QueryTodayCheckbox.UseVisualStyleBackColor = true;
            this.QueryTodayCheckbox.CheckedChanged += new System.EventHandler(this.QueryTodayCheckbox_CheckedChanged);
            // 
            // BetweenDatesCheckbox
            // 
            this.BetweenDatesCheckbox.AutoSize = true;
            this.BetweenDatesCheckbox.Location = new System.Drawing.Point(5, 25);
            this.BetweenDatesCheckbox.Name = "BetweenDatesCheckbox";
            this.BetweenDatesCheckbox.Size = new System.Drawing.Size(114, 17);
            this.BetweenDatesCheckbox.TabIndex = 1;
            this.BetweenDatesCheckbox.Text = "Between Dates:";
            this.BetweenDatesCheckbox.UseVisualStyleBackColor = true;
            // 
            // QueriesGridView
            // 
            this.QueriesGridView.AllowUserToAddRows = false;
            this.QueriesGridView.AllowUserToResizeRows = false;
            dataGridViewCellStyle6.BackColor = System.Drawing.Color.White;
            this.QueriesGridView.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle6;
            this.QueriesGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.QueriesGridView.BackgroundColor = System.Drawing.Color.GhostWhite;
            this.QueriesGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.QueriesGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.QueryName,
            this.QueryComment});
            this.QueriesGridView.Location = new System.Drawing.Point(5, 36);
            this.QueriesGridView.MultiSelect = false;
            this.QueriesGridView.Name = "QueriesGridView";
            this.QueriesGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            dataGridViewCellStyle7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(245)))), ((int)(((byte)(250)))));
            this.QueriesGridView.RowsDefaultCellStyle = dataGridViewCellStyle7;
            this.QueriesGridView.RowTemplate.Height = 18;
            this.QueriesGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.QueriesGridView.Size = new System.Drawing.Size(552, 86);
            this.QueriesGridView.TabIndex = 9;
            this.QueriesGridView.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.QueriesGridView_CellEndEdit);
            this.QueriesGridView.SelectionChanged += new System.EventHandler(this.QueriesGridView_SelectionChanged);
            this.QueriesGridView.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.QueriesGridView_UserDeletingRow);
            // 
            // QueryName
            // 
            this.QueryName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.QueryName.FillWeight = 30F;
            this.QueryName.HeaderText = "Query Name";
            this.QueryName.Name = "QueryName";
            this.QueryName.ReadOnly = true;
            // 
            // QueryComment
            // 
            this.QueryComment.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.QueryComment.FillWeight = 70F;
            this.QueryComment.HeaderText = "Comment";
            this.QueryComment.Name = "QueryComment";
            this.QueryComment.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // SaveQueryTextBox
            // 
            this.SaveQueryTextBox.ForeColor = System.Drawing.Color.MidnightBlue;
            this.SaveQueryTextBox.Location = new System.Drawing.Point(146, 297);
            this.SaveQueryTextBox.Name = "SaveQueryTextBox";
            this.SaveQueryTextBox.Size = new System.Drawing.Size(234, 21);
            this.SaveQueryTextBox.TabIndex = 21;
            // 
            // SaveQueryLabel
            // 
            this.SaveQueryLabel.AutoSize = true;
            this.SaveQueryLabel.Location = new System.Drawing.Point(21, 300);
            this.SaveQueryLabel.Name = "SaveQueryLabel";
            this.SaveQueryLabel.Size = new System.Drawing.Size(92, 13);
            this.SaveQueryLabel.TabIndex = 1;
            this.SaveQueryLabel.Text = "Save Query As:";
            // 
            // ListTabPage
            // 
            this.ListTabPage.Controls.Add(this.Separator7);
            this.ListTabPage.Controls.Add(this.ListedItemsValue);
            this.ListTabPage.Controls.Add(this.ListedItemsLabel);
            this.ListTabPage.Controls.Add(this.FolderLabel);
            this.ListTabPage.Controls.Add(this.StopQueryBtn);
            this.ListTabPage.Controls.Add(this.RecoverBtn);
            this.ListTabPage.Controls.Add(this.ChooseBtn);
            this.ListTabPage.Controls.Add(this.FolderTextBox);
            this.ListTabPage.Controls.Add(this.PlaylistGrid);
            this.ListTabPage.Location = new System.Drawing.Point(4, 22);
            this.ListTabPage.Name = "ListTabPage";
            this.ListTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.ListTabPage.Size = new System.Drawing.Size(602, 329);
            this.ListTabPage.TabIndex = 0;
            this.ListTabPage.Text = "List";
            this.ListTabPage.UseVisualStyleBackColor = true;
            // 
            // Separator7
            // 
            this.Separator7.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
            this.Separator7.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Separator7.Location = new System.Drawing.Point(5, 27);
            this.Separator7.Name = "Separator7";
            this.Separator7.Size = new System.Drawing.Size(591, 7);
            this.Separator7.TabIndex = 15;
            this.Separator7.TabStop = false;
            // 
            // ListedItemsValue
            // 
            this.ListedItemsValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ListedItemsValue.Location = new System.Drawing.Point(442, 4);
            this.ListedItemsValue.Name = "ListedItemsValue";
            this.ListedItemsValue.Size = new System.Drawing.Size(50, 21);
            this.ListedItemsValue.TabIndex = 8;
            this.ListedItemsValue.Text = "0";
            this.ListedItemsValue.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ListedItemsLabel
            // 
            this.ListedItemsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ListedItemsLabel.AutoSize = true;
            this.ListedItemsLabel.Location = new System.Drawing.Point(364, 8);
            this.ListedItemsLabel.Name = "ListedItemsLabel";
            this.ListedItemsLabel.Size = new System.Drawing.Size(81, 13);
            this.ListedItemsLabel.TabIndex = 8;
            this.ListedItemsLabel.Text = "Listed Items:";
            // 
            // FolderLabel
            // 
            this.FolderLabel.AutoSize = true;
            this.FolderLabel.Location = new System.Drawing.Point(85, 8);
            this.FolderLabel.Name = "FolderLabel";
            this.FolderLabel.Size = new System.Drawing.Size(45, 13);
            this.FolderLabel.TabIndex = 2;
            this.FolderLabel.Text = "Folder:";
            this.FolderLabel.Visible = false;
            // 
            // StopQueryBtn
            // 
            this.StopQueryBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.StopQueryBtn.Location = new System.Drawing.Point(501, 3);
            this.StopQueryBtn.Name = "StopQueryBtn";
            this.StopQueryBtn.Size = new System.Drawing.Size(96, 23);
            this.StopQueryBtn.TabIndex = 6;
            this.StopQueryBtn.Text = "Stop Query";
            this.StopQueryBtn.UseVisualStyleBackColor = true;
            this.StopQueryBtn.Click += new System.EventHandler(this.StopQueryBtn_Click);
            // 
            // RecoverBtn
            // 
            this.RecoverBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.RecoverBtn.Location = new System.Drawing.Point(8, 5);
            this.RecoverBtn.Name = "RecoverBtn";
            this.RecoverBtn.Size = new System.Drawing.Size(75, 23);
            this.RecoverBtn.TabIndex = 6;
            this.RecoverBtn.Text = "Recover";
            this.RecoverBtn.UseVisualStyleBackColor = true;
            this.RecoverBtn.Visible = false;
            this.RecoverBtn.Click += new System.EventHandler(this.RecoverBtn_Click);
            // 
            // ChooseBtn
            // 
            this.ChooseBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ChooseBtn.Location = new System.Drawing.Point(257, 4);
            this.ChooseBtn.Name = "ChooseBtn";
            this.ChooseBtn.Size = new System.Drawing.Size(75, 23);
            this.ChooseBtn.TabIndex = 6;
            this.ChooseBtn.Text = "Select...";
            this.ChooseBtn.UseVisualStyleBackColor = true;
            this.ChooseBtn.Visible = false;
            this.ChooseBtn.Click += new System.EventHandler(this.ChooseBtn_Click);
            // 
            // FolderTextBox
            // 
            this.FolderTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.FolderTextBox.BackColor = System.Drawing.Color.White;
            this.FolderTextBox.Location = new System.Drawing.Point(130, 5);
            this.FolderTextBox.Name = "FolderTextBox";
            this.FolderTextBox.ReadOnly = true;
            this.FolderTextBox.Size = new System.Drawing.Size(138, 21);
            this.FolderTextBox.TabIndex = 5;
            this.FolderTextBox.Visible = false;
            // 
            // FilesGridContextMenu
            // 
            this.FilesGridContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.loadToolStripMenuItem,
            this.locateOnDiskToolStripMenuItem,
            this.emailToolStripMenuItem,
            this.emailUsingOutlookToolStripMenuItem,
            this.removeToolStripMenuItem,
            this.backupToolStripMenuItem,
            this.backupAndRemoveToolStripMenuItem,
            this.fTPToolStripMenuItem,
            this.compressToolStripMenuItem,
            this.decompressToolStripMenuItem,
            this.joinToolStripMenuItem,
            this.regenerateFileListToolStripMenuItem});
            this.FilesGridContextMenu.Name = "FilesGridContextMenu";
            this.FilesGridContextMenu.Size = new System.Drawing.Size(190, 268);
            this.FilesGridContextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.FilesGridContextMenu_Opening);
            // 
            // loadToolStripMenuItem
            // 
            this.loadToolStripMenuItem.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.loadToolStripMenuItem.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(136)))));
            this.loadToolStripMenuItem.Name = "loadToolStripMenuItem";
            this.loadToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.loadToolStripMenuItem.Text = "Load";
            this.loadToolStripMenuItem.Click += new System.EventHandler(this.loadToolStripMenuItem_Click);
            // 
            // locateOnDiskToolStripMenuItem
            // 
            this.locateOnDiskToolStripMenuItem.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.locateOnDiskToolStripMenuItem.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(136)))));
            this.locateOnDiskToolStripMenuItem.Name = "locateOnDiskToolStripMenuItem";
            this.locateOnDiskToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.locateOnDiskToolStripMenuItem.Text = "Locate on Disk";
            this.locateOnDiskToolStripMenuItem.Click += new System.EventHandler(this.locateOnDiskToolStripMenuItem_Click);
            // 
            // emailToolStripMenuItem
            // 
            this.emailToolStripMenuItem.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.emailToolStripMenuItem.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(136)))));
            this.emailToolStripMenuItem.Name = "emailToolStripMenuItem";
            this.emailToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.emailToolStripMenuItem.Text = "Email";
            this.emailToolStripMenuItem.Click += new System.EventHandler(this.emailToolStripMenuItem_Click);
            // 
            // emailUsingOutlookToolStripMenuItem
            // 
            this.emailUsingOutlookToolStripMenuItem.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.emailUsingOutlookToolStripMenuItem.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(136)))));
            this.emailUsingOutlookToolStripMenuItem.Name = "emailUsingOutlookToolStripMenuItem";
            this.emailUsingOutlookToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.emailUsingOutlookToolStripMenuItem.Text = "Email using Outlook";
            this.emailUsingOutlookToolStripMenuItem.Visible = false;
            this.emailUsingOutlookToolStripMenuItem.Click += new System.EventHandler(this.emailUsingOutlookToolStripMenuItem_Click);
            // 
            // removeToolStripMenuItem
            // 
            this.removeToolStripMenuItem.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.removeToolStripMenuItem.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(136)))));
            this.removeToolStripMenuItem.Name = "removeToolStripMenuItem";
            this.removeToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.removeToolStripMenuItem.Text = "Remove";
            this.removeToolStripMenuItem.Click += new System.EventHandler(this.removeToolStripMenuItem_Click);
            // 
            // backupToolStripMenuItem
            // 
            this.backupToolStripMenuItem.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.backupToolStripMenuItem.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(136)))));
            this.backupToolStripMenuItem.Name = "backupToolStripMenuItem";
            this.backupToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.backupToolStripMenuItem.Text = "Backup";
            this.backupToolStripMenuItem.Click += new System.EventHandler(this.backupToolStripMenuItem_Click);
            // 
            // backupAndRemoveToolStripMenuItem
            // 
            this.backupAndRemoveToolStripMenuItem.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.backupAndRemoveToolStripMenuItem.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(136)))));
            this.backupAndRemoveToolStripMenuItem.Name = "backupAndRemoveToolStripMenuItem";
            this.backupAndRemoveToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.backupAndRemoveToolStripMenuItem.Text = "Backup and Remove";
            this.backupAndRemoveToolStripMenuItem.Click += new System.EventHandler(this.backupAndRemoveToolStripMenuItem_Click);
            // 
            // fTPToolStripMenuItem
            // 
            this.fTPToolStripMenuItem.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.fTPToolStripMenuItem.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(136)))));
            this.fTPToolStripMenuItem.Name = "fTPToolStripMenuItem";
            this.fTPToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.fTPToolStripMenuItem.Text = "FTP";
            this.fTPToolStripMenuItem.Click += new System.EventHandler(this.fTPToolStripMenuItem_Click);
            // 
            // compressToolStripMenuItem
            // 
            this.compressToolStripMenuItem.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.compressToolStripMenuItem.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(136)))));
            this.compressToolStripMenuItem.Name = "compressToolStripMenuItem";
            this.compressToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.compressToolStripMenuItem.Text = "Compress";
            this.compressToolStripMenuItem.Click += new System.EventHandler(this.compressToolStripMenuItem_Click);
            // 
            // decompressToolStripMenuItem
            // 
            this.decompressToolStripMenuItem.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.decompressToolStripMenuItem.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(136)))));
            this.decompressToolStripMenuItem.Name = "decompressToolStripMenuItem";
            this.decompressToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.decompressToolStripMenuItem.Text = "Decompress";
            this.decompressToolStripMenuItem.Click += new System.EventHandler(this.decompressToolStripMenuItem_Click);
            // 
            // joinToolStripMenuItem
            // 
            this.joinToolStripMenuItem.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.joinToolStripMenuItem.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(136)))));
            this.joinToolStripMenuItem.Name = "joinToolStripMenuItem";
            this.joinToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.joinToolStripMenuItem.Text = "Join Selected Files";
            this.joinToolStripMenuItem.Click += new System.EventHandler(this.joinToolStripMenuItem_Click);
            // 
            // regenerateFileListToolStripMenuItem
            // 
            this.regenerateFileListToolStripMenuItem.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.regenerateFileListToolStripMenuItem.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(136)))));
            this.regenerateFileListToolStripMenuItem.Name = "regenerateFileListToolStripMenuItem";
            this.regenerateFileListToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.regenerateFileListToolStripMenuItem.Text = "Regenerate File List";
            this.regenerateFileListToolStripMenuItem.Click += new System.EventHandler(this.regenerateFileListToolStripMenuItem_Click);
            // 
            // RecDataTabPage
            // 
            this.RecDataTabPage.Controls.Add(this.Separator8);
            this.RecDataTabPage.Controls.Add(this.BookmarkCommentLabel);
            this.RecDataTabPage.Controls.Add(this.BookmarkCommentTextBox);
            this.RecDataTabPage.Controls.Add(this.SourceTextBox);
            this.RecDataTabPage.Controls.Add(this.SubjectTextBox);
            this.RecDataTabPage.Controls.Add(this.FileNameTextBox);
            this.RecDataTabPage.Controls.Add(this.BookmarksLabel);
            this.RecDataTabPage.Controls.Add(this.BookmarksGrid);
            this.RecDataTabPage.Controls.Add(this.SourceLabel);
            this.RecDataTabPage.Controls.Add(this.SubjectLabel);
            this.RecDataTabPage.Controls.Add(this.OriginalFileNameValue);
            this.RecDataTabPage.Controls.Add(this.CompressedLabel);
            this.RecDataTabPage.Controls.Add(this.OriginalFileNameLabel);
            this.RecDataTabPage.Controls.Add(this.NewFileNameLabel);
            this.RecDataTabPage.Controls.Add(this.ApplyChangesBtn);
            this.RecDataTabPage.Controls.Add(this.BookmarkDeleteBtn);
            this.RecDataTabPage.Controls.Add(this.ClearBookmarksBtn);
            this.RecDataTabPage.Controls.Add(this.CompressBtn);
            this.RecDataTabPage.Controls.Add(this.FTPBtn);
            this.RecDataTabPage.Controls.Add(this.BackupBtn);
            this.RecDataTabPage.Controls.Add(this.BackupAndRemoveBtn);
            this.RecDataTabPage.Controls.Add(this.ListPrevBtn);
            this.RecDataTabPage.Controls.Add(this.RemoveBtn);
            this.RecDataTabPage.Controls.Add(this.SendByEmailBtn);
            this.RecDataTabPage.Controls.Add(this.ListNextBtn);
            this.RecDataTabPage.Controls.Add(this.AutoPlayBtn);
            this.RecDataTabPage.Location = new System.Drawing.Point(4, 22);
            this.RecDataTabPage.Name = "RecDataTabPage";
            this.RecDataTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.RecDataTabPage.Size = new System.Drawing.Size(602, 329);
            this.RecDataTabPage.TabIndex = 1;
            this.RecDataTabPage.Text = "Rec. Data";
            this.RecDataTabPage.UseVisualStyleBackColor = true;
            // 
            // Separator8
            // 
            this.Separator8.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
            this.Separator8.Location = new System.Drawing.Point(5, 27);
            this.Separator8.Name = "Separator8";
            this.Separator8.Size = new System.Drawing.Size(591, 7);
            this.Separator8.TabIndex = 15;
            this.Separator8.TabStop = false;
            // 
            // BookmarkCommentLabel
            // 
            this.BookmarkCommentLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.BookmarkCommentLabel.AutoSize = true;
            this.BookmarkCommentLabel.Location = new System.Drawing.Point(2, 235);
            this.BookmarkCommentLabel.Name = "BookmarkCommentLabel";
            this.BookmarkCommentLabel.Size = new System.Drawing.Size(126, 13);
            this.BookmarkCommentLabel.TabIndex = 10;
            this.BookmarkCommentLabel.Text = "Bookmark Comment:";
            // 
            // BookmarkCommentTextBox
            // 
            this.BookmarkCommentTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BookmarkCommentTextBox.BackColor = System.Drawing.Color.WhiteSmoke;
            this.BookmarkCommentTextBox.Enabled = false;
            this.BookmarkCommentTextBox.ForeColor = System.Drawing.Color.MidnightBlue;
            this.BookmarkCommentTextBox.Location = new System.Drawing.Point(4, 251);
            this.BookmarkCommentTextBox.Multiline = true;
            this.BookmarkCommentTextBox.Name = "BookmarkCommentTextBox";
            this.BookmarkCommentTextBox.Size = new System.Drawing.Size(549, 65);
            this.BookmarkCommentTextBox.TabIndex = 4;
            this.BookmarkCommentTextBox.Leave += new System.EventHandler(this.BookmarkCommentTextBox_TextChanged);
            // 
            // SourceTextBox
            // 
            this.SourceTextBox.Location = new System.Drawing.Point(92, 66);
            this.SourceTextBox.Name = "SourceTextBox";
            this.SourceTextBox.Size = new System.Drawing.Size(305, 21);
            this.SourceTextBox.TabIndex = 1;
            // 
            // SubjectTextBox
            // 
            this.SubjectTextBox.Location = new System.Drawing.Point(92, 93);
            this.SubjectTextBox.Name = "SubjectTextBox";
            this.SubjectTextBox.Size = new System.Drawing.Size(305, 21);
            this.SubjectTextBox.TabIndex = 2;
            // 
            // FileNameTextBox
            // 
            this.FileNameTextBox.Location = new System.Drawing.Point(92, 39);
            this.FileNameTextBox.Name = "FileNameTextBox";
            this.FileNameTextBox.Size = new System.Drawing.Size(305, 21);
            this.FileNameTextBox.TabIndex = 0;
            // 
            // BookmarksLabel
            // 
            this.BookmarksLabel.AutoSize = true;
            this.BookmarksLabel.Location = new System.Drawing.Point(2, 123);
            this.BookmarksLabel.Name = "BookmarksLabel";
            this.BookmarksLabel.Size = new System.Drawing.Size(74, 13);
            this.BookmarksLabel.TabIndex = 13;
            this.BookmarksLabel.Text = "Bookmarks:";
            // 
            // BookmarksGrid
            // 
            this.BookmarksGrid.AllowUserToAddRows = false;
            this.BookmarksGrid.AllowUserToResizeRows = false;
            dataGridViewCellStyle8.BackColor = System.Drawing.Color.White;
            this.BookmarksGrid.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle8;
            this.BookmarksGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
            this.BookmarksGrid.BackgroundColor = System.Drawing.Color.WhiteSmoke;
            this.BookmarksGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.BookmarksGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.BookmarkTime,
            this.BookmarkTitle,
            this.BookmarkComment});
            this.BookmarksGrid.GridColor = System.Drawing.Color.WhiteSmoke;
            this.BookmarksGrid.Location = new System.Drawing.Point(4, 139);
            this.BookmarksGrid.Name = "BookmarksGrid";
            this.BookmarksGrid.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            dataGridViewCellStyle9.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(245)))), ((int)(((byte)(250)))));
            this.BookmarksGrid.RowsDefaultCellStyle = dataGridViewCellStyle9;
            this.BookmarksGrid.RowTemplate.Height = 18;
            this.BookmarksGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.BookmarksGrid.Size = new System.Drawing.Size(549, 93);
            this.BookmarksGrid.TabIndex = 3;
            this.BookmarksGrid.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.BookmarksGrid_CellDoubleClick);
            this.BookmarksGrid.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.BookmarksGrid_CellEndEdit);
            this.BookmarksGrid.SelectionChanged += new System.EventHandler(this.BookmarksGrid_SelectionChanged);
            this.BookmarksGrid.UserDeletedRow += new System.Windows.Forms.DataGridViewRowEventHandler(this.BookmarksGrid_UserDeletedRow);
            this.BookmarksGrid.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.BookmarksGrid_UserDeletingRow);
            // 
            // BookmarkTime
            // 
            this.BookmarkTime.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.BookmarkTime.FillWeight = 20F;
            this.BookmarkTime.HeaderText = "Time";
            this.BookmarkTime.MinimumWidth = 80;
            this.BookmarkTime.Name = "BookmarkTime";
            this.BookmarkTime.ReadOnly = true;
            // 
            // BookmarkTitle
            // 
            this.BookmarkTitle.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.BookmarkTitle.FillWeight = 80F;
            this.BookmarkTitle.HeaderText = "Title";
            this.BookmarkTitle.Name = "BookmarkTitle";
            this.BookmarkTitle.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // BookmarkComment
            // 
            this.BookmarkComment.HeaderText = "Comment";
            this.BookmarkComment.Name = "BookmarkComment";
            this.BookmarkComment.Visible = false;
            // 
            // SourceLabel
            // 
            this.SourceLabel.AutoSize = true;
            this.SourceLabel.Location = new System.Drawing.Point(2, 69);
            this.SourceLabel.Name = "SourceLabel";
            this.SourceLabel.Size = new System.Drawing.Size(49, 13);
            this.SourceLabel.TabIndex = 0;
            this.SourceLabel.Text = "Source:";
            // 
            // SubjectLabel
            // 
            this.SubjectLabel.AutoSize = true;
            this.SubjectLabel.Location = new System.Drawing.Point(2, 96);
            this.SubjectLabel.Name = "SubjectLabel";
            this.SubjectLabel.Size = new System.Drawing.Size(53, 13);
            this.SubjectLabel.TabIndex = 0;
            this.SubjectLabel.Text = "Subject:";
            // 
            // OriginalFileNameValue
            // 
            this.OriginalFileNameValue.AutoSize = true;
            this.OriginalFileNameValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.OriginalFileNameValue.ForeColor = System.Drawing.Color.Blue;
            this.OriginalFileNameValue.Location = new System.Drawing.Point(92, 11);
            this.OriginalFileNameValue.Name = "OriginalFileNameValue";
            this.OriginalFileNameValue.Size = new System.Drawing.Size(0, 13);
            this.OriginalFileNameValue.TabIndex = 0;
            // 
            // CompressedLabel
            // 
            this.CompressedLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.CompressedLabel.AutoSize = true;
            this.CompressedLabel.Location = new System.Drawing.Point(423, 11);
            this.CompressedLabel.Name = "CompressedLabel";
            this.CompressedLabel.Size = new System.Drawing.Size(87, 13);
            this.CompressedLabel.TabIndex = 0;
            this.CompressedLabel.Text = "(Compressed)";
            this.CompressedLabel.Visible = false;
            // 
            // OriginalFileNameLabel
            // 
            this.OriginalFileNameLabel.AutoSize = true;
            this.OriginalFileNameLabel.Location = new System.Drawing.Point(2, 11);
            this.OriginalFileNameLabel.Name = "OriginalFileNameLabel";
            this.OriginalFileNameLabel.Size = new System.Drawing.Size(64, 13);
            this.OriginalFileNameLabel.TabIndex = 0;
            this.OriginalFileNameLabel.Text = "File Name:";
            // 
            // NewFileNameLabel
            // 
            this.NewFileNameLabel.AutoSize = true;
            this.NewFileNameLabel.Location = new System.Drawing.Point(2, 42);
            this.NewFileNameLabel.Name = "NewFileNameLabel";
            this.NewFileNameLabel.Size = new System.Drawing.Size(90, 13);
            this.NewFileNameLabel.TabIndex = 0;
            this.NewFileNameLabel.Text = "New File Name:";
            // 
            // ApplyChangesBtn
            // 
            this.ApplyChangesBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ApplyChangesBtn.BackColor = System.Drawing.Color.Transparent;
            this.ApplyChangesBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ApplyChangesBtn.Location = new System.Drawing.Point(560, 251);
            this.ApplyChangesBtn.Name = "ApplyChangesBtn";
            this.ApplyChangesBtn.Size = new System.Drawing.Size(32, 32);
            this.ApplyChangesBtn.TabIndex = 6;
            this.ApplyChangesBtn.TabStop = false;
            this.ApplyChangesBtn.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ApplyChangesBtn_MouseUp);
            // 
            // BookmarkDeleteBtn
            // 
            this.BookmarkDeleteBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BookmarkDeleteBtn.BackColor = System.Drawing.Color.Transparent;
            this.BookmarkDeleteBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.BookmarkDeleteBtn.Location = new System.Drawing.Point(560, 177);
            this.BookmarkDeleteBtn.Name = "BookmarkDeleteBtn";
            this.BookmarkDeleteBtn.Size = new System.Drawing.Size(32, 32);
            this.BookmarkDeleteBtn.TabIndex = 6;
            this.BookmarkDeleteBtn.TabStop = false;
            this.BookmarkDeleteBtn.Click += new System.EventHandler(this.BookmarkDeleteBtn_Click);
            // 
            // ClearBookmarksBtn
            // 
            this.ClearBookmarksBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ClearBookmarksBtn.BackColor = System.Drawing.Color.Transparent;
            this.ClearBookmarksBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ClearBookmarksBtn.Location = new System.Drawing.Point(560, 139);
            this.ClearBookmarksBtn.Name = "ClearBookmarksBtn";
            this.ClearBookmarksBtn.Size = new System.Drawing.Size(32, 32);
            this.ClearBookmarksBtn.TabIndex = 6;
            this.ClearBookmarksBtn.TabStop = false;
            this.ClearBookmarksBtn.Click += new System.EventHandler(this.ClearBookmarksBtn_Click);
            // 
            // CompressBtn
            // 
            this.CompressBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.CompressBtn.BackColor = System.Drawing.Color.Transparent;
            this.CompressBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.CompressBtn.Location = new System.Drawing.Point(560, 77);
            this.CompressBtn.Name = "CompressBtn";
            this.CompressBtn.Size = new System.Drawing.Size(32, 32);
            this.CompressBtn.TabIndex = 6;
            this.CompressBtn.TabStop = false;
            this.CompressBtn.Click += new System.EventHandler(this.CompressBtn_Click);
            // 
            // FTPBtn
            // 
            this.FTPBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.FTPBtn.BackColor = System.Drawing.Color.Transparent;
            this.FTPBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.FTPBtn.Location = new System.Drawing.Point(560, 39);
            this.FTPBtn.Name = "FTPBtn";
            this.FTPBtn.Size = new System.Drawing.Size(32, 32);
            this.FTPBtn.TabIndex = 6;
            this.FTPBtn.TabStop = false;
            this.FTPBtn.Click += new System.EventHandler(this.FTPBtn_Click);
            // 
            // BackupBtn
            // 
            this.BackupBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BackupBtn.BackColor = System.Drawing.Color.Transparent;
            this.BackupBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.BackupBtn.Location = new System.Drawing.Point(486, 77);
            this.BackupBtn.Name = "BackupBtn";
            this.BackupBtn.Size = new System.Drawing.Size(32, 32);
            this.BackupBtn.TabIndex = 6;
            this.BackupBtn.TabStop = false;
            this.BackupBtn.Click += new System.EventHandler(this.BackupBtn_Click);
            // 
            // BackupAndRemoveBtn
            // 
            this.BackupAndRemoveBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BackupAndRemoveBtn.BackColor = System.Drawing.Color.Transparent;
            this.BackupAndRemoveBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.BackupAndRemoveBtn.Location = new System.Drawing.Point(523, 77);
            this.BackupAndRemoveBtn.Name = "BackupAndRemoveBtn";
            this.BackupAndRemoveBtn.Size = new System.Drawing.Size(32, 32);
            this.BackupAndRemoveBtn.TabIndex = 6;
            this.BackupAndRemoveBtn.TabStop = false;
            this.BackupAndRemoveBtn.Click += new System.EventHandler(this.BackupAndRemoveBtn_Click);
            // 
            // ListPrevBtn
            // 
            this.ListPrevBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ListPrevBtn.BackColor = System.Drawing.Color.Transparent;
            this.ListPrevBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ListPrevBtn.Location = new System.Drawing.Point(512, 1);
            this.ListPrevBtn.Name = "ListPrevBtn";
            this.ListPrevBtn.Size = new System.Drawing.Size(24, 24);
            this.ListPrevBtn.TabIndex = 6;
            this.ListPrevBtn.TabStop = false;
            this.ListPrevBtn.Click += new System.EventHandler(this.ListPrevBtn_Click);
            // 
            // RemoveBtn
            // 
            this.RemoveBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.RemoveBtn.BackColor = System.Drawing.Color.Transparent;
            this.RemoveBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.RemoveBtn.Location = new System.Drawing.Point(523, 39);
            this.RemoveBtn.Name = "RemoveBtn";
            this.RemoveBtn.Size = new System.Drawing.Size(32, 32);
            this.RemoveBtn.TabIndex = 6;
            this.RemoveBtn.TabStop = false;
            this.RemoveBtn.Click += new System.EventHandler(this.RemoveBtn_Click);
            // 
            // SendByEmailBtn
            // 
            this.SendByEmailBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.SendByEmailBtn.BackColor = System.Drawing.Color.Transparent;
            this.SendByEmailBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.SendByEmailBtn.Location = new System.Drawing.Point(486, 39);
            this.SendByEmailBtn.Name = "SendByEmailBtn";
            this.SendByEmailBtn.Size = new System.Drawing.Size(32, 32);
            this.SendByEmailBtn.TabIndex = 6;
            this.SendByEmailBtn.TabStop = false;
            this.SendByEmailBtn.Click += new System.EventHandler(this.SendByEmail_Click);
            // 
            // ListNextBtn
            // 
            this.ListNextBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ListNextBtn.BackColor = System.Drawing.Color.Transparent;
            this.ListNextBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ListNextBtn.Location = new System.Drawing.Point(539, 1);
            this.ListNextBtn.Name = "ListNextBtn";
            this.ListNextBtn.Size = new System.Drawing.Size(24, 24);
            this.ListNextBtn.TabIndex = 6;
            this.ListNextBtn.TabStop = false;
            this.ListNextBtn.Click += new System.EventHandler(this.ListNextBtn_Click);
            // 
            // AutoPlayBtn
            // 
            this.AutoPlayBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.AutoPlayBtn.BackColor = System.Drawing.Color.Transparent;
            this.AutoPlayBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.AutoPlayBtn.Location = new System.Drawing.Point(566, 1);
            this.AutoPlayBtn.Name = "AutoPlayBtn";
            this.AutoPlayBtn.Size = new System.Drawing.Size(24, 24);
            this.AutoPlayBtn.TabIndex = 6;
            this.AutoPlayBtn.TabStop = false;
            this.AutoPlayBtn.Click += new System.EventHandler(this.AutoPlayBtn_Click);
            // 
            // DeviceControlTabPage
            // 
            this.DeviceControlTabPage.Controls.Add(this.DeviceControlTabControl);
            this.DeviceControlTabPage.Controls.Add(this.Separator10);
            this.DeviceControlTabPage.Controls.Add(this.VersionLabel);
            this.DeviceControlTabPage.Location = new System.Drawing.Point(4, 22);
            this.DeviceControlTabPage.Name = "DeviceControlTabPage";
            this.DeviceControlTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.DeviceControlTabPage.Size = new System.Drawing.Size(602, 329);
            this.DeviceControlTabPage.TabIndex = 2;
            this.DeviceControlTabPage.Text = "Device Control";
            this.DeviceControlTabPage.UseVisualStyleBackColor = true;
            // 
            // DeviceControlTabControl
            // 
            this.DeviceControlTabControl.Controls.Add(this.DeviceTabPage);
            this.DeviceControlTabControl.Controls.Add(this.LogTabPage);
            this.DeviceControlTabControl.Location = new System.Drawing.Point(7, 40);
            this.DeviceControlTabControl.Name = "DeviceControlTabControl";
            this.DeviceControlTabControl.SelectedIndex = 0;
            this.DeviceControlTabControl.Size = new System.Drawing.Size(590, 283);
            this.DeviceControlTabControl.TabIndex = 27;
            // 
            // DeviceTabPage
            // 
            this.DeviceTabPage.Controls.Add(this.DeviceButtonsPanel);
            this.DeviceTabPage.Controls.Add(this.USBValueLabel);
            this.DeviceTabPage.Controls.Add(this.USBLabel);
            this.DeviceTabPage.Controls.Add(this.RecordingGainLabel);
            this.DeviceTabPage.Controls.Add(this.SparkyGainTextBox);
            this.DeviceTabPage.Location = new System.Drawing.Point(4, 22);
            this.DeviceTabPage.Name = "DeviceTabPage";
            this.DeviceTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.DeviceTabPage.Size = new System.Drawing.Size(582, 257);
            this.DeviceTabPage.TabIndex = 0;
            this.DeviceTabPage.Text = "Device";
            this.DeviceTabPage.UseVisualStyleBackColor = true;
            // 
            // DeviceButtonsPanel
            // 
            this.DeviceButtonsPanel.Controls.Add(this.NavRightDeviceBtn);
            this.DeviceButtonsPanel.Controls.Add(this.RecRoomLED);
            this.DeviceButtonsPanel.Controls.Add(this.RecRoomDeviceBtn);
            this.DeviceButtonsPanel.Controls.Add(this.RecPhoneLED);
            this.DeviceButtonsPanel.Controls.Add(this.RecPhoneDeviceBtn);
            this.DeviceButtonsPanel.Controls.Add(this.PlayStopLED);
            this.DeviceButtonsPanel.Controls.Add(this.PlayStopDeviceBtn);
            this.DeviceButtonsPanel.Controls.Add(this.NavLED);
            this.DeviceButtonsPanel.Controls.Add(this.NavLeftDeviceBtn);
            this.DeviceButtonsPanel.Location = new System.Drawing.Point(3, 70);
            this.DeviceButtonsPanel.Name = "DeviceButtonsPanel";
            this.DeviceButtonsPanel.Size = new System.Drawing.Size(122, 132);
            this.DeviceButtonsPanel.TabIndex = 29;
            // 
            // NavRightDeviceBtn
            // 
            this.NavRightDeviceBtn.BackColor = System.Drawing.Color.LightGreen;
            this.NavRightDeviceBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.NavRightDeviceBtn.Font = new System.Drawing.Font("Arial", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NavRightDeviceBtn.Location = new System.Drawing.Point(46, 11);
            this.NavRightDeviceBtn.Name = "NavRightDeviceBtn";
            this.NavRightDeviceBtn.Size = new System.Drawing.Size(38, 23);
            this.NavRightDeviceBtn.TabIndex = 27;
            this.NavRightDeviceBtn.Text = "►";
            this.NavRightDeviceBtn.UseVisualStyleBackColor = false;
            this.NavRightDeviceBtn.Click += new System.EventHandler(this.NavRightDeviceBtn_Click);
            // 
            // RecRoomLED
            // 
            this.RecRoomLED.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.RecRoomLED.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.RecRoomLED.Location = new System.Drawing.Point(94, 105);
            this.RecRoomLED.Name = "RecRoomLED";
            this.RecRoomLED.Size = new System.Drawing.Size(18, 10);
            this.RecRoomLED.TabIndex = 28;
            // 
            // RecRoomDeviceBtn
            // 
            this.RecRoomDeviceBtn.BackColor = System.Drawing.Color.Yellow;
            this.RecRoomDeviceBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.RecRoomDeviceBtn.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.RecRoomDeviceBtn.Location = new System.Drawing.Point(7, 98);
            this.RecRoomDeviceBtn.Name = "RecRoomDeviceBtn";
            this.RecRoomDeviceBtn.Size = new System.Drawing.Size(77, 23);
            this.RecRoomDeviceBtn.TabIndex = 27;
            this.RecRoomDeviceBtn.Text = "Rec Room";
            this.RecRoomDeviceBtn.UseVisualStyleBackColor = false;
            this.RecRoomDeviceBtn.Click += new System.EventHandler(this.RecRoomDeviceBtn_Click);
            // 
            // RecPhoneLED
            // 
            this.RecPhoneLED.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.RecPhoneLED.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.RecPhoneLED.Location = new System.Drawing.Point(94, 76);
            this.RecPhoneLED.Name = "RecPhoneLED";
            this.RecPhoneLED.Size = new System.Drawing.Size(18, 10);
            this.RecPhoneLED.TabIndex = 28;
            // 
            // RecPhoneDeviceBtn
            // 
            this.RecPhoneDeviceBtn.BackColor = System.Drawing.Color.HotPink;
            this.RecPhoneDeviceBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.RecPhoneDeviceBtn.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.RecPhoneDeviceBtn.Location = new System.Drawing.Point(7, 69);
            this.RecPhoneDeviceBtn.Name = "RecPhoneDeviceBtn";
            this.RecPhoneDeviceBtn.Size = new System.Drawing.Size(77, 23);
            this.RecPhoneDeviceBtn.TabIndex = 27;
            this.RecPhoneDeviceBtn.Text = "Rec Phone";
            this.RecPhoneDeviceBtn.UseVisualStyleBackColor = false;
            this.RecPhoneDeviceBtn.Click += new System.EventHandler(this.RecPhoneDeviceBtn_Click);
            // 
            // PlayStopLED
            // 
            this.PlayStopLED.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.PlayStopLED.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.PlayStopLED.Location = new System.Drawing.Point(94, 47);
            this.PlayStopLED.Name = "PlayStopLED";
            this.PlayStopLED.Size = new System.Drawing.Size(18, 10);
            this.PlayStopLED.TabIndex = 28;
            // 
            // PlayStopDeviceBtn
            // 
            this.PlayStopDeviceBtn.BackColor = System.Drawing.Color.CornflowerBlue;
            this.PlayStopDeviceBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.PlayStopDeviceBtn.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PlayStopDeviceBtn.Location = new System.Drawing.Point(7, 40);
            this.PlayStopDeviceBtn.Name = "PlayStopDeviceBtn";
            this.PlayStopDeviceBtn.Size = new System.Drawing.Size(77, 23);
            this.PlayStopDeviceBtn.TabIndex = 27;
            this.PlayStopDeviceBtn.Text = "Play/Stop";
            this.PlayStopDeviceBtn.UseVisualStyleBackColor = false;
            this.PlayStopDeviceBtn.Click += new System.EventHandler(this.PlayStopDeviceBtn_Click);
            // 
            // NavLED
            // 
            this.NavLED.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.NavLED.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.NavLED.Location = new System.Drawing.Point(94, 18);
            this.NavLED.Name = "NavLED";
            this.NavLED.Size = new System.Drawing.Size(18, 10);
            this.NavLED.TabIndex = 28;
            // 
            // NavLeftDeviceBtn
            // 
            this.NavLeftDeviceBtn.BackColor = System.Drawing.Color.LightGreen;
            this.NavLeftDeviceBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.NavLeftDeviceBtn.Font = new System.Drawing.Font("Arial", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NavLeftDeviceBtn.Location = new System.Drawing.Point(7, 11);
            this.NavLeftDeviceBtn.Name = "NavLeftDeviceBtn";
            this.NavLeftDeviceBtn.Size = new System.Drawing.Size(38, 23);
            this.NavLeftDeviceBtn.TabIndex = 27;
            this.NavLeftDeviceBtn.Text = "◄";
            this.NavLeftDeviceBtn.UseVisualStyleBackColor = false;
            this.NavLeftDeviceBtn.Click += new System.EventHandler(this.NavLeftDeviceBtn_Click);
            // 
            // USBValueLabel
            // 
            this.USBValueLabel.AutoSize = true;
            this.USBValueLabel.Location = new System.Drawing.Point(104, 42);
            this.USBValueLabel.Name = "USBValueLabel";
            this.USBValueLabel.Size = new System.Drawing.Size(0, 13);
            this.USBValueLabel.TabIndex = 26;
            // 
            // USBLabel
            // 
            this.USBLabel.AutoSize = true;
            this.USBLabel.Location = new System.Drawing.Point(6, 42);
            this.USBLabel.Name = "USBLabel";
            this.USBLabel.Size = new System.Drawing.Size(32, 13);
            this.USBLabel.TabIndex = 26;
            this.USBLabel.Text = "USB:";
            // 
            // RecordingGainLabel
            // 
            this.RecordingGainLabel.AutoSize = true;
            this.RecordingGainLabel.Location = new System.Drawing.Point(6, 12);
            this.RecordingGainLabel.Name = "RecordingGainLabel";
            this.RecordingGainLabel.Size = new System.Drawing.Size(95, 13);
            this.RecordingGainLabel.TabIndex = 26;
            this.RecordingGainLabel.Text = "Recording Gain:";
            // 
            // SparkyGainTextBox
            // 
            this.SparkyGainTextBox.Location = new System.Drawing.Point(107, 6);
            this.SparkyGainTextBox.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.SparkyGainTextBox.Name = "SparkyGainTextBox";
            this.SparkyGainTextBox.Size = new System.Drawing.Size(56, 21);
            this.SparkyGainTextBox.TabIndex = 25;
            this.SparkyGainTextBox.ValueChanged += new System.EventHandler(this.SparkyGainTextBox_ValueChanged);
            // 
            // LogTabPage
            // 
            this.LogTabPage.Controls.Add(this.LogTextBox);
            this.LogTabPage.Location = new System.Drawing.Point(4, 22);
            this.LogTabPage.Name = "LogTabPage";
            this.LogTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.LogTabPage.Size = new System.Drawing.Size(582, 257);
            this.LogTabPage.TabIndex = 1;
            this.LogTabPage.Text = "Log";
            this.LogTabPage.UseVisualStyleBackColor = true;
            // 
            // LogTextBox
            // 
            this.LogTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LogTextBox.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LogTextBox.Location = new System.Drawing.Point(6, 6);
            this.LogTextBox.Multiline = true;
            this.LogTextBox.Name = "LogTextBox";
            this.LogTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.LogTextBox.Size = new System.Drawing.Size(570, 245);
            this.LogTextBox.TabIndex = 4;
            // 
            // Separator10
            // 
            this.Separator10.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
            this.Separator10.Location = new System.Drawing.Point(5, 27);
            this.Separator10.Name = "Separator10";
            this.Separator10.Size = new System.Drawing.Size(591, 7);
            this.Separator10.TabIndex = 24;
            this.Separator10.TabStop = false;
            // 
            // AdminTabPage
            // 
            this.AdminTabPage.Controls.Add(this.AdminTabs);
            this.AdminTabPage.Location = new System.Drawing.Point(4, 22);
            this.AdminTabPage.Name = "AdminTabPage";
            this.AdminTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.AdminTabPage.Size = new System.Drawing.Size(602, 329);
            this.AdminTabPage.TabIndex = 4;
            this.AdminTabPage.Text = "Admin";
            this.AdminTabPage.UseVisualStyleBackColor = true;
            // 
            // AdminTabs
            // 
            this.AdminTabs.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
            this.AdminTabs.Controls.Add(this.GeneralTabPage);
            this.AdminTabs.Controls.Add(this.UsersTabPage);
            this.AdminTabs.Controls.Add(this.RolesTabPage);
            this.AdminTabs.Controls.Add(this.CentralizedProfileTabPage);
            this.AdminTabs.Controls.Add(this.AutoUpdateTabPage);
            this.AdminTabs.Controls.Add(this.InterfacingTabPage);
            this.AdminTabs.Location = new System.Drawing.Point(6, 7);
            this.AdminTabs.Name = "AdminTabs";
            this.AdminTabs.SelectedIndex = 0;
            this.AdminTabs.Size = new System.Drawing.Size(593, 316);
            this.AdminTabs.TabIndex = 2;
            this.AdminTabs.SelectedIndexChanged += new System.EventHandler(this.AdminTabs_SelectedIndexChanged);
            // 
            // GeneralTabPage
            // 
            this.GeneralTabPage.Controls.Add(this.OpenToTrayCheckbox);
            this.GeneralTabPage.Controls.Add(this.AutoSelectDeviceCheckbox);
            this.GeneralTabPage.Controls.Add(this.CloseToTrayCheckbox);
            this.GeneralTabPage.Controls.Add(this.BackupToFTPRadioBtn);
            this.GeneralTabPage.Controls.Add(this.BackupToFolderRadioBtn);
            this.GeneralTabPage.Controls.Add(this.DesignModeBtn);
            this.GeneralTabPage.Controls.Add(this.LogToFileCheckbox);
            this.GeneralTabPage.Controls.Add(this.Separator2);
            this.GeneralTabPage.Controls.Add(this.Separator1);
            this.GeneralTabPage.Controls.Add(this.BackupFolderChooseBtn);
            this.GeneralTabPage.Controls.Add(this.AdminChooseFolderBtn);
            this.GeneralTabPage.Controls.Add(this.GlobalFTPUserNameLabel);
            this.GeneralTabPage.Controls.Add(this.HostIDLabel);
            this.GeneralTabPage.Controls.Add(this.GeneralServerLabel);
            this.GeneralTabPage.Controls.Add(this.BackupToLabel);
            this.GeneralTabPage.Controls.Add(this.MainDataLocationLabel);
            this.GeneralTabPage.Controls.Add(this.GlobalFTPServerLabel);
            this.GeneralTabPage.Controls.Add(this.GlobalFTPUserNameTextBox);
            this.GeneralTabPage.Controls.Add(this.HostIDTextBox);
            this.GeneralTabPage.Controls.Add(this.GeneralServerTextBox);
            this.GeneralTabPage.Controls.Add(this.BackupFolderTextBox);
            this.GeneralTabPage.Controls.Add(this.MainDataLocationTextBox);
            this.GeneralTabPage.Controls.Add(this.GlobalFTPServerTextBox);
            this.GeneralTabPage.Controls.Add(this.GlobalFTPPathTextBox);
            this.GeneralTabPage.Controls.Add(this.GlobalFTPPasswordTextBox);
            this.GeneralTabPage.Controls.Add(this.AutoBackupCheckbox);
            this.GeneralTabPage.Controls.Add(this.AutoStartMultipleInstancesCheckbox);
            this.GeneralTabPage.Controls.Add(this.LoginNeededCheckbox);
            this.GeneralTabPage.Controls.Add(this.EnableForeignIntegrationCheckbox);
            this.GeneralTabPage.Controls.Add(this.EnableFTPOperationCheckbox);
            this.GeneralTabPage.Location = new System.Drawing.Point(4, 22);
            this.GeneralTabPage.Name = "GeneralTabPage";
            this.GeneralTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.GeneralTabPage.Size = new System.Drawing.Size(585, 290);
            this.GeneralTabPage.TabIndex = 0;
            this.GeneralTabPage.Text = "General";
            this.GeneralTabPage.UseVisualStyleBackColor = true;
            // 
            // OpenToTrayCheckbox
            // 
            this.OpenToTrayCheckbox.AutoSize = true;
            this.OpenToTrayCheckbox.Location = new System.Drawing.Point(126, 8);
            this.OpenToTrayCheckbox.Name = "OpenToTrayCheckbox";
            this.OpenToTrayCheckbox.Size = new System.Drawing.Size(147, 17);
            this.OpenToTrayCheckbox.TabIndex = 17;
            this.OpenToTrayCheckbox.Tag = "OpenToTray";
            this.OpenToTrayCheckbox.Text = "Open To System Tray";
            this.OpenToTrayCheckbox.UseVisualStyleBackColor = true;
            this.OpenToTrayCheckbox.CheckedChanged += new System.EventHandler(this.GeneralCheckbox_CheckedChanged);
            // 
            // AutoSelectDeviceCheckbox
            // 
            this.AutoSelectDeviceCheckbox.AutoSize = true;
            this.AutoSelectDeviceCheckbox.Location = new System.Drawing.Point(447, 8);
            this.AutoSelectDeviceCheckbox.Name = "AutoSelectDeviceCheckbox";
            this.AutoSelectDeviceCheckbox.Size = new System.Drawing.Size(132, 17);
            this.AutoSelectDeviceCheckbox.TabIndex = 18;
            this.AutoSelectDeviceCheckbox.Tag = "AutoSelectDevice";
            this.AutoSelectDeviceCheckbox.Text = "Auto Select Device";
            this.AutoSelectDeviceCheckbox.UseVisualStyleBackColor = true;
            this.AutoSelectDeviceCheckbox.CheckedChanged += new System.EventHandler(this.GeneralCheckbox_CheckedChanged);
            // 
            // CloseToTrayCheckbox
            // 
            this.CloseToTrayCheckbox.AutoSize = true;
            this.CloseToTrayCheckbox.Location = new System.Drawing.Point(285, 8);
            this.CloseToTrayCheckbox.Name = "CloseToTrayCheckbox";
            this.CloseToTrayCheckbox.Size = new System.Drawing.Size(148, 17);
            this.CloseToTrayCheckbox.TabIndex = 18;
            this.CloseToTrayCheckbox.Tag = "CloseToTray";
            this.CloseToTrayCheckbox.Text = "Close To System Tray";
            this.CloseToTrayCheckbox.UseVisualStyleBackColor = true;
            this.CloseToTrayCheckbox.CheckedChanged += new System.EventHandler(this.GeneralCheckbox_CheckedChanged);
            // 
            // BackupToFTPRadioBtn
            // 
            this.BackupToFTPRadioBtn.AutoSize = true;
            this.BackupToFTPRadioBtn.Location = new System.Drawing.Point(76, 109);
            this.BackupToFTPRadioBtn.Name = "BackupToFTPRadioBtn";
            this.BackupToFTPRadioBtn.Size = new System.Drawing.Size(298, 17);
            this.BackupToFTPRadioBtn.TabIndex = 7;
            this.BackupToFTPRadioBtn.TabStop = true;
            this.BackupToFTPRadioBtn.Tag = "BackupToFTP";
            this.BackupToFTPRadioBtn.Text = "FTP Server (as defined below or in user settings)";
            this.BackupToFTPRadioBtn.UseVisualStyleBackColor = true;
            this.BackupToFTPRadioBtn.CheckedChanged += new System.EventHandler(this.GeneralRadioButton_CheckedChanged);
            // 
            // BackupToFolderRadioBtn
            // 
            this.BackupToFolderRadioBtn.AutoSize = true;
            this.BackupToFolderRadioBtn.Location = new System.Drawing.Point(76, 88);
            this.BackupToFolderRadioBtn.Name = "BackupToFolderRadioBtn";
            this.BackupToFolderRadioBtn.Size = new System.Drawing.Size(63, 17);
            this.BackupToFolderRadioBtn.TabIndex = 4;
            this.BackupToFolderRadioBtn.TabStop = true;
            this.BackupToFolderRadioBtn.Tag = "BackupToFolder";
            this.BackupToFolderRadioBtn.Text = "Folder:";
            this.BackupToFolderRadioBtn.UseVisualStyleBackColor = true;
            this.BackupToFolderRadioBtn.CheckedChanged += new System.EventHandler(this.GeneralRadioButton_CheckedChanged);
            // 
            // DesignModeBtn
            // 
            this.DesignModeBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.DesignModeBtn.Font = new System.Drawing.Font("Tahoma", 6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DesignModeBtn.Location = new System.Drawing.Point(464, 271);
            this.DesignModeBtn.Name = "DesignModeBtn";
            this.DesignModeBtn.Size = new System.Drawing.Size(115, 16);
            this.DesignModeBtn.TabIndex = 16;
            this.DesignModeBtn.Text = "Initiate Design Mode";
            this.DesignModeBtn.UseVisualStyleBackColor = true;
            this.DesignModeBtn.Click += new System.EventHandler(this.DesignModeBtn_Click);
            // 
            // LogToFileCheckbox
            // 
            this.LogToFileCheckbox.AutoSize = true;
            this.LogToFileCheckbox.Location = new System.Drawing.Point(6, 249);
            this.LogToFileCheckbox.Name = "LogToFileCheckbox";
            this.LogToFileCheckbox.Size = new System.Drawing.Size(165, 17);
            this.LogToFileCheckbox.TabIndex = 14;
            this.LogToFileCheckbox.Tag = "LogToFile";
            this.LogToFileCheckbox.Text = "Write log to file (Log.txt)";
            this.LogToFileCheckbox.UseVisualStyleBackColor = true;
            this.LogToFileCheckbox.CheckedChanged += new System.EventHandler(this.GeneralCheckbox_CheckedChanged);
            // 
            // Separator2
            // 
            this.Separator2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
            this.Separator2.Location = new System.Drawing.Point(7, 231);
            this.Separator2.Name = "Separator2";
            this.Separator2.Size = new System.Drawing.Size(573, 7);
            this.Separator2.TabIndex = 14;
            this.Separator2.TabStop = false;
            // 
            // Separator1
            // 
            this.Separator1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
            this.Separator1.Location = new System.Drawing.Point(7, 148);
            this.Separator1.Name = "Separator1";
            this.Separator1.Size = new System.Drawing.Size(573, 7);
            this.Separator1.TabIndex = 14;
            this.Separator1.TabStop = false;
            // 
            // BackupFolderChooseBtn
            // 
            this.BackupFolderChooseBtn.Location = new System.Drawing.Point(493, 86);
            this.BackupFolderChooseBtn.Name = "BackupFolderChooseBtn";
            this.BackupFolderChooseBtn.Size = new System.Drawing.Size(86, 23);
            this.BackupFolderChooseBtn.TabIndex = 6;
            this.BackupFolderChooseBtn.Text = "Select...";
            this.BackupFolderChooseBtn.UseVisualStyleBackColor = true;
            this.BackupFolderChooseBtn.Click += new System.EventHandler(this.BackupFolderChooseBtn_Click);
            // 
            // AdminChooseFolderBtn
            // 
            this.AdminChooseFolderBtn.Location = new System.Drawing.Point(493, 62);
            this.AdminChooseFolderBtn.Name = "AdminChooseFolderBtn";
            this.AdminChooseFolderBtn.Size = new System.Drawing.Size(86, 23);
            this.AdminChooseFolderBtn.TabIndex = 3;
            this.AdminChooseFolderBtn.Text = "Select...";
            this.AdminChooseFolderBtn.UseVisualStyleBackColor = true;
            this.AdminChooseFolderBtn.Click += new System.EventHandler(this.AdminChooseFolderBtn_Click);
            // 
            // GlobalFTPUserNameLabel
            // 
            this.GlobalFTPUserNameLabel.AutoSize = true;
            this.GlobalFTPUserNameLabel.Location = new System.Drawing.Point(22, 207);
            this.GlobalFTPUserNameLabel.Name = "GlobalFTPUserNameLabel";
            this.GlobalFTPUserNameLabel.Size = new System.Drawing.Size(128, 13);
            this.GlobalFTPUserNameLabel.TabIndex = 9;
            this.GlobalFTPUserNameLabel.Text = "Username/Password:";
            // 
            // HostIDLabel
            // 
            this.HostIDLabel.AutoSize = true;
            this.HostIDLabel.Location = new System.Drawing.Point(335, 247);
            this.HostIDLabel.Name = "HostIDLabel";
            this.HostIDLabel.Size = new System.Drawing.Size(52, 13);
            this.HostIDLabel.TabIndex = 10;
            this.HostIDLabel.Text = "Host ID:";
            // 
            // GeneralServerLabel
            // 
            this.GeneralServerLabel.AutoSize = true;
            this.GeneralServerLabel.Location = new System.Drawing.Point(10, 352);
            this.GeneralServerLabel.Name = "GeneralServerLabel";
            this.GeneralServerLabel.Size = new System.Drawing.Size(95, 13);
            this.GeneralServerLabel.TabIndex = 10;
            this.GeneralServerLabel.Text = "General Server:";
            this.GeneralServerLabel.Visible = false;
            // 
            // BackupToLabel
            // 
            this.BackupToLabel.AutoSize = true;
            this.BackupToLabel.Location = new System.Drawing.Point(4, 91);
        }
    }
}
