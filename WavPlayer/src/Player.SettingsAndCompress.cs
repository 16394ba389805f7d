/*
 * Handles the Player form's settings, administration, query and compression events. Most handlers
 * copy a control's value straight into an INI file through IniFile.WriteString, using a grid cell,
 * the control's Tag or its Name as section and key. Rows the user deletes are confirmed first and
 * then written back with a null key and value. Design mode starts in DebugBtn_Click, which rewires
 * each control's Click to report to the DesignMode window, and while it is open several buttons
 * ignore clicks. Compression is queued as a Compress|path|flag|flag task; CompressFile then
 * decodes a u-Law file to PCM, encodes it to MP3 or GSM, copies it back and updates the playlist
 * grid and RecordingsList.xml.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Data;
using System.Xml;
using System.Xml.XPath;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Win32;
using Microsoft.DirectX.AudioVideoPlayback;
using System.Runtime.InteropServices;
using System.Text;
using System.Drawing.Imaging;
using System.Linq;
using System.Data.Sql;
using System.Reflection;
using System.Web;

namespace WavPlayer
{
    public partial class Player : Form
    {
        /// <summary>
        /// The Admin role cannot be deleted, and cancelling keeps its row. On Yes the role's
        /// section is written with a null key and value, the same call used below for users and
        /// queries.
        /// </summary>
        private void RolesGrid_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            if (e.Row.Cells["Role"].Value.ToString() == "Admin")
            {
                e.Cancel = true;
                MessageBox.Show(IniFile.GetString(AppVars.STRINGS_FILE, "AdminRoles", "DeleteAdminNotAllowed"), this.Text);
                return;
            }

            if (MessageBox.Show(IniFile.GetString(AppVars.STRINGS_FILE, "AdminRoles", "DeleteConfirmation"), IniFile.GetString(AppVars.STRINGS_FILE, "AdminRoles", "DeleteConfirmationTitle"), MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                IniFile.WriteString(AppVars.ROLES_FILE, e.Row.Cells["Role"].Value.ToString(), null, null);
            }
            else
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Saves a role when a new name is typed. Rows with no name, or whose name cell is already
        /// read-only, are skipped, so only the first edit of a new row creates a section.
        /// </summary>
        private void RolesGrid_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (RolesGrid.Rows[e.RowIndex].Cells["Role"].Value == null || RolesGrid.Rows[e.RowIndex].Cells["Role"].ReadOnly)
            {
                return;
            }
            // Locking the cell keeps the role name, which is also its section name, from being
            // changed later.
            RolesGrid.Rows[e.RowIndex].Cells["Role"].ReadOnly = true;
            // An empty AdminMenu key gives the new section content, and the roles combo box is
            // then rebuilt from the section list.
            IniFile.WriteString(AppVars.ROLES_FILE, RolesGrid.Rows[e.RowIndex].Cells["Role"].Value.ToString(), "AdminMenu", "");
            LoadRolesToCombo();
        }

        /// <summary>
        /// The interval controls follow the box, and On or Off is saved at once.
        /// </summary>
        private void AutoUpdateCheckbox_CheckedChanged(object sender, EventArgs e)
        {
            CheckForUpdatesEveryXDaysLabel.Enabled = AutoUpdateCheckbox.Checked;
            CheckForUpdatesEveryXDaysTextbox.Enabled = AutoUpdateCheckbox.Checked;
            IniFile.WriteString(AppVars.CONFIG_FILE, "AutoUpdate", "AutoUpdate", AutoUpdateCheckbox.Checked ? "On" : "Off");
        }

        private void CheckForUpdatesEveryXDaysTextbox_ValueChanged(object sender, EventArgs e)
        {
            // Value, since the box shows the new number in Text only after this event.
            IniFile.WriteString(AppVars.CONFIG_FILE, "AutoUpdate", "CheckForUpdatesEveryXDays", CheckForUpdatesEveryXDaysTextbox.Value.ToString());
        }

        private void CheckForUpdatesNowBtn_Click(object sender, EventArgs e)
        {
            CheckForUpdates(true);
        }

        /// <summary>
        /// Same pattern as roles: the Admin user is protected, and other users are removed from the
        /// users file only after confirmation.
        /// </summary>
        private void UsersGrid_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            if (e.Row.Cells["UserId"].Value.ToString() == "Admin")
            {
                e.Cancel = true;
                MessageBox.Show(IniFile.GetString(AppVars.STRINGS_FILE, "AdminUsers", "DeleteAdminNotAllowed"), this.Text);
                return;
            }

            if (MessageBox.Show(IniFile.GetString(AppVars.STRINGS_FILE, "AdminUsers", "DeleteConfirmation"), IniFile.GetString(AppVars.STRINGS_FILE, "AdminUsers", "DeleteConfirmationTitle"), MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                IniFile.WriteString(AppVars.USERS_FILE, e.Row.Cells["UserId"].Value.ToString(),null,null);
            }
            else
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Every section of the roles file is a role. The combo box is cleared first, so repeated
        /// calls do not add duplicates.
        /// </summary>
        public void LoadRolesToCombo()
        {
            string[] asRoles = IniFile.GetAllSections(AppVars.ROLES_FILE);

            UserRole.Items.Clear();

            for (int i = 0; i < asRoles.Length; i++)
            {
                UserRole.Items.Add(asRoles[i]);
            }
        }

        private void BookmarksGrid_SelectionChanged(object sender, EventArgs e)
        {
            BookmarkCommentTextBox.Enabled = BookmarksGrid.SelectedRows.Count == 1;
            // With several rows selected the comment box is cleared and disabled, and leaving it
            // writes to no row.
            if (BookmarksGrid.SelectedRows.Count == 1 && BookmarksGrid.SelectedRows[0].Cells["BookmarkComment"].Value != null)
            {
                BookmarkCommentTextBox.Text = BookmarksGrid.SelectedRows[0].Cells["BookmarkComment"].Value.ToString();
            }
            else
            {
                // A null comment cell, or any selection other than exactly one row, leaves the box
                // empty.
                BookmarkCommentTextBox.Text = "";
            }
        }

        /// <summary>
        /// Every keystroke goes into the selected row's cell. Setting Text from SelectionChanged
        /// also lands here and writes back the value just read.
        /// </summary>
        private void BookmarkCommentTextBox_TextChanged(object sender, EventArgs e)
        {
            if (BookmarksGrid.SelectedRows.Count == 1)
            {
                BookmarksGrid.SelectedRows[0].Cells["BookmarkComment"].Value = BookmarkCommentTextBox.Text;
            }
        }

        /// <summary>
        /// Ignored while design mode is open, so a click there only reports the button to the
        /// editor.
        /// </summary>
        private void OpenFileBtn_Click(object sender, MouseEventArgs e)
        {
            if (m_fDesignModeForm != null)
            {
                return;
            }
            openFileDialog1.RestoreDirectory = true;
            openFileDialog1.InitialDirectory = m_sPath;
            openFileDialog1.Filter = "All Supported Audio Files|*.wav;*.mp3|All Files|*.*";
            openFileDialog1.FileName = "";
            // The button image is reloaded from the design file before and after the dialog.
            // DoEvents lets the form repaint once the dialog closes.
            OpenFileBtn.BackgroundImage = GeneralFunctions.GetImage(AppVars.DESIGN_FILE, OpenFileBtn.FindForm().Name, OpenFileBtn.Name + ".BackgroundImage");
            // A cancelled dialog leaves the current file loaded.
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
                LoadFile(openFileDialog1.FileName);
            System.Windows.Forms.Application.DoEvents();
            OpenFileBtn.BackgroundImage = GeneralFunctions.GetImage(AppVars.DESIGN_FILE, OpenFileBtn.FindForm().Name, OpenFileBtn.Name + ".BackgroundImage");
        }

        /// <summary>
        /// The attachment path is the current folder plus the loaded row's FileName. With no loaded
        /// row nothing happens.
        /// </summary>
        private void SendByEmail_Click(object sender, EventArgs e)
        {
            if (m_grLoadedRow == null)
            {
                return;
            }

            new SendEmail(new string[1]{m_sPath + "\\" + m_grLoadedRow.Cells["FileName"].Value.ToString()}, false).Show();
        }

        /// <summary>
        /// Same as SendByEmail_Click, except that true is passed to SendEmail.
        /// </summary>
        private void EmailUsingOutlookBtn_Click(object sender, EventArgs e)
        {
            if (m_grLoadedRow == null)
            {
                return;
            }

            new SendEmail(new string[1] { m_sPath + "\\" + m_grLoadedRow.Cells["FileName"].Value.ToString() }, true).Show();
        }

        /// <summary>
        /// Both row events set the count label from Rows.Count, so the label stays correct
        /// whichever way rows change.
        /// </summary>
        private void PlaylistGrid_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            ListedItemsValue.Text = PlaylistGrid.Rows.Count.ToString();
        }

        private void PlaylistGrid_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            ListedItemsValue.Text = PlaylistGrid.Rows.Count.ToString();
        }

        private void RemoveBtn_Click(object sender, EventArgs e)
        {
            RemoveFile(m_grLoadedRow, false, true);
        }

        /// <summary>
        /// Queues an FTP task for the first selected row only. The payload is FTP|full path|False.
        /// </summary>
        private void FTPBtn_Click(object sender, EventArgs e)
        {
            if (PlaylistGrid.SelectedRows.Count == 0)
            {
                return;
            }

            // The task name joins user, clock ticks and a random number, so two clicks within the
            // same tick still give different names.
            string sTaskName = AppVars.User + "_" + System.DateTime.Now.Ticks.ToString() + "_" + Rand.Next().ToString();
            AddToTaskList(sTaskName, "FTP|" + m_sPath + "\\" + PlaylistGrid.SelectedRows[0].Cells["FileName"].Value.ToString() + "|False");
        }

        /// <summary>
        /// Prepares design mode by walking the control tree recursively. Each control is enabled,
        /// gets Player_Click, and has its name recorded once in m_lsControlNames. For children, the
        /// existing Click handlers are removed first, so clicking a button in design mode only
        /// reports it to the editor instead of running its action.
        /// </summary>
        private void AttachDebugEventToControlChildren(Control cControl)
        {
            cControl.Enabled = true; //make control enabled, otherwise no click event will be raised
            cControl.Click += new EventHandler(Player_Click);
            if (!m_lsControlNames.Contains(cControl.Name))
            {
                m_lsControlNames.Add(cControl.Name);
            }
            for (int i = 0; i < cControl.Controls.Count; i++)
            {
                cControl.Controls[i].Enabled = true; //make control enabled, otherwise no click event will be raised

                //remove any click handler attached to the control (the key is "ClickEvent" in Mono's Control)
                FieldInfo fiClickKey = typeof(Control).GetField("EventClick", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic) ?? typeof(Control).GetField("ClickEvent", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic);
                // The key comes from a static field, so the same object serves every control.
                // Indexing the control's private Events list by it gives the combined Click
                // delegate, which RemoveHandler then drops.
                object oClickKey = fiClickKey.GetValue(cControl.Controls[i]);
                PropertyInfo piEvents = cControl.Controls[i].GetType().GetProperty("Events", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                System.ComponentModel.EventHandlerList ehlEvents = (System.ComponentModel.EventHandlerList)piEvents.GetValue(cControl.Controls[i], null);
                ehlEvents.RemoveHandler(oClickKey, ehlEvents[oClickKey]);

                cControl.Controls[i].Click += new EventHandler(Player_Click);
                if (!m_lsControlNames.Contains(cControl.Controls[i].Name))
                {
                    m_lsControlNames.Add(cControl.Controls[i].Name);
                }
                // Recursion reaches the children of any container that has them.
                if (cControl.Controls[i].Controls.Count > 0)
                {
                    AttachDebugEventToControlChildren(cControl.Controls[i]);
                }
            }
        }

        /// <summary>
        /// Shared Click handler installed by design mode. It forwards the clicked control's name
        /// and type name to the editor, and does nothing when no editor exists.
        /// </summary>
        void Player_Click(object sender, EventArgs e)
        {
            if (m_fDesignModeForm != null)
            {
                Control c = (Control)sender;
                m_fDesignModeForm.SetControlData(c.Name, c.GetType().Name);
            }
        }

        /// <summary>
        /// The editor is created before the handlers are attached, so Player_Click finds it from
        /// the first click. Closing the editor ends the application.
        /// </summary>
        private void DebugBtn_Click(object sender, EventArgs e)
        {
            m_fDesignModeForm = new DesignMode(this, toolTip1);
            AttachDebugEventToControlChildren(this);
            m_fDesignModeForm.Show();
        }

        /// <summary>
        /// Removes every selected bookmark row, then saves the file's data with the current time
        /// through SaveINF.
        /// </summary>
        private void BookmarkDeleteBtn_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow r in BookmarksGrid.SelectedRows)
            {
                BookmarksGrid.Rows.Remove(r);
            }
            SaveINF(m_sLoadedFile, null, System.DateTime.Now);
        }

        /// <summary>
        /// SaveINF runs whether or not the user confirmed; after a No the unchanged bookmarks are
        /// saved again.
        /// </summary>
        private void ClearBookmarksBtn_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(IniFile.GetString(AppVars.STRINGS_FILE, "Bookmarks", "DeleteConfirmation"), IniFile.GetString(AppVars.STRINGS_FILE, "Bookmarks", "ClearConfirmationTitle"), MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                BookmarksGrid.Rows.Clear();
            }
            SaveINF(m_sLoadedFile, null, System.DateTime.Now);
        }

        /// <summary>
        /// Runs the query through LoadFiles, shows the list tab and reveals the Stop button.
        /// StopQueryBtn_Click makes the same call with the second argument false.
        /// </summary>
        private void ExecuteQueryBtn_Click(object sender, EventArgs e)
        {
            LoadFiles(false, true);
            TabControl.SelectedTab = ListTabPage;
            StopQueryBtn.Visible = true;
        }

        /// <summary>
        /// Saves the query panel's inputs as a section named after the text box. An empty name is
        /// refused, and an existing name gets its keys overwritten.
        /// </summary>
        private void SaveQueryBtn_Click(object sender, EventArgs e)
        {
            if (SaveQueryTextBox.Text == "")
            {
                MessageBox.Show(IniFile.GetString(AppVars.STRINGS_FILE, "Queries", "PleaseEnterName"), this.Text);
                return;
            }

            // Only direct children of QueryPanel are visited. Text boxes, date pickers and combo
            // boxes are stored as Name.Text, and check boxes as Name.Checked with True or False,
            // for example QueryTodayCheckbox.Checked=True.
            foreach (Control cControl in QueryPanel.Controls)
            {
                if (cControl.GetType().Name == "TextBox" || cControl.GetType().Name == "DateTimePicker" || cControl.GetType().Name == "ComboBox")
                {
                    IniFile.WriteString(AppVars.QUERIES_FILE, SaveQueryTextBox.Text, cControl.Name + ".Text", cControl.Text);
                }
                if (cControl.GetType().Name == "CheckBox")
                {
                    System.Windows.Forms.CheckBox c = (System.Windows.Forms.CheckBox)cControl;
                    IniFile.WriteString(AppVars.QUERIES_FILE, SaveQueryTextBox.Text, cControl.Name + ".Checked", c.Checked.ToString());
                }
            }

            // The grid is rebuilt so a newly saved query appears at once.
            LoadQueries();
        }

        private void LoadQueries()
        {
            // Cleared first, so each call gives one row per saved section, with that section's
            // Comment key in the second column.
            QueriesGridView.Rows.Clear();
            string[] aQueries = IniFile.GetAllSections(AppVars.QUERIES_FILE);
            for (int i = 0; i < aQueries.Length; i++)
            {
                // The row gets its values before it is added: Mono's grid selects an added row
                // (SelectionChanged loads that query) before it fills the values passed to Add.
                DataGridViewRow grQuery = new DataGridViewRow();
                grQuery.CreateCells(QueriesGridView, aQueries[i], IniFile.GetString(AppVars.QUERIES_FILE, aQueries[i], "Comment"));
                QueriesGridView.Rows.Add(grQuery);
            }
        }

        /// <summary>
        /// Restores a saved query. Each key is split on the dot into a control name and a property.
        /// A key with no matching control, such as Comment, is skipped before its second part is
        /// read, so a key without a dot never reaches index 1.
        /// </summary>
        private void LoadQuery(string QueryName)
        {
            List<string> asQueryKeys = IniFile.GetKeys(AppVars.QUERIES_FILE, QueryName);
            for (int i = 0; i < asQueryKeys.Count; i++)
            {
                if (this.QueryPanel.Controls.Find(asQueryKeys[i].Split('.')[0], true).Length == 0)
                {
                    continue;
                }
                Control c = this.QueryPanel.Controls.Find(asQueryKeys[i].Split('.')[0], true)[0];
                if (asQueryKeys[i].Split('.')[1]=="Checked")
                {
                    System.Windows.Forms.CheckBox cb = (System.Windows.Forms.CheckBox)c;
                    // Setting Checked raises the box's CheckedChanged. For QueryTodayCheckbox that
                    // resets both date pickers to today, so the final dates depend on whether
                    // their Text keys come before or after it.
                    cb.Checked = IniFile.GetString(AppVars.QUERIES_FILE, QueryName, asQueryKeys[i]) == "True";
                }
                if (asQueryKeys[i].Split('.')[1] == "Text")
                {
                    c.Text = IniFile.GetString(AppVars.QUERIES_FILE, QueryName, asQueryKeys[i]);
                }
            }
            // The name box is filled, so saving again overwrites this query.
            SaveQueryTextBox.Text = QueryName;
        }

        /// <summary>
        /// Loads the first selected row's query each time the selection changes.
        /// </summary>
        private void QueriesGridView_SelectionChanged(object sender, EventArgs e)
        {
            if (QueriesGridView.SelectedRows.Count > 0)
            {
                LoadQuery(QueriesGridView.SelectedRows[0].Cells["QueryName"].Value.ToString());
            }
        }

        /// <summary>
        /// Saves the edited comment under the row's query name. LoadQuery skips the Comment key
        /// because no control carries that name.
        /// </summary>
        private void QueriesGridView_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            IniFile.WriteString(AppVars.QUERIES_FILE, QueriesGridView.Rows[e.RowIndex].Cells["QueryName"].Value.ToString(), "Comment", QueriesGridView.Rows[e.RowIndex].Cells["QueryComment"].Value.ToString());
        }

        /// <summary>
        /// On Yes the query's section is written with a null key and value; otherwise the row
        /// stays.
        /// </summary>
        private void QueriesGridView_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            if (MessageBox.Show(IniFile.GetString(AppVars.STRINGS_FILE, "Queries", "DeleteConfirmation"), IniFile.GetString(AppVars.STRINGS_FILE, "Queries", "DeleteConfirmationTitle"), MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                IniFile.WriteString(AppVars.QUERIES_FILE, e.Row.Cells["QueryName"].Value.ToString(), null, null);
            }
            else
            {
                e.Cancel = true;
            }
        }

        private void StopQueryBtn_Click(object sender, EventArgs e)
        {
            LoadFiles(false, false);
        }

        /// <summary>
        /// ShowListBtn is disabled only when the list tab is showing and the form is tall enough to
        /// show the whole Playlist. For example, with Playlist Top 300 and Height 200, a form 520
        /// high disables it on the list tab, but one 480 high does not.
        /// </summary>
        private void TabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            TabControlPanel.ScrollControlIntoView(TabControl);
            ShowListBtn.Enabled = !(this.TabControl.SelectedTab == this.ListTabPage && this.Height >= (this.Playlist.Top + this.Playlist.Height));
            TabControl.Refresh();
        }

        /// <summary>
        /// Shared by the general settings text boxes; the Tag holds the config key in the General
        /// section. Boxes whose name contains Password are saved encrypted with
        /// AppVars.EncryptionKey, and each keystroke triggers a write.
        /// </summary>
        private void GeneralTextBox_TextChanged(object sender, EventArgs e)
        {
            TextBox t = (TextBox)sender;
            if (t.Name.IndexOf("Password") >= 0)
            {
                IniFile.WriteString(AppVars.CONFIG_FILE, "General", t.Tag.ToString(), new EncryptDecrypt(AppVars.EncryptionKey).Encrypt(t.Text));
            }
            else
            {
                IniFile.WriteString(AppVars.CONFIG_FILE, "General", t.Tag.ToString(), t.Text);
            }
        }

        /// <summary>
        /// Shared check box handler. It saves True or False under the Tag key, then enables or
        /// disables the controls that depend on four particular boxes.
        /// </summary>
        private void GeneralCheckbox_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox cb = (CheckBox)sender;
            IniFile.WriteString(AppVars.CONFIG_FILE, "General", cb.Tag.ToString(), cb.Checked.ToString());
            if (cb.Name == "EnableFTPOperationCheckbox")
            {
                GlobalFTPPasswordTextBox.Enabled = cb.Checked;
                GlobalFTPServerLabel.Enabled = cb.Checked;
                GlobalFTPServerTextBox.Enabled = cb.Checked;
                GlobalFTPPathTextBox.Enabled = cb.Checked;
                GlobalFTPUserNameLabel.Enabled = cb.Checked;
                GlobalFTPUserNameTextBox.Enabled = cb.Checked;
            }
            if (cb.Name == "EnableCentralizedProfileUpdateCheckbox")
            {
                CentralizedProfilePanel.Enabled = EnableCentralizedProfileUpdateCheckbox.Checked;
            }

            if (cb.Name == "EnableEnterpriseModeCheckbox")
            {
                EnterprisePanel.Enabled = EnableEnterpriseModeCheckbox.Checked;
            }
            if (cb.Name == "EnableInterfacingCheckbox")
            {
                InterfacingPanel.Enabled = EnableInterfacingCheckbox.Checked;
            }
        }

        /// <summary>
        /// Radio buttons save their state the same way, under their Tag key in the General section.
        /// </summary>
        private void GeneralRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton cb = (RadioButton)sender;
            IniFile.WriteString(AppVars.CONFIG_FILE, "General", cb.Tag.ToString(), cb.Checked.ToString());
            if (cb.Name == "EnableFTPOperationCheckbox")
            {
                GlobalFTPPasswordTextBox.Enabled = cb.Checked;
                GlobalFTPServerLabel.Enabled = cb.Checked;
                GlobalFTPServerTextBox.Enabled = cb.Checked;
                GlobalFTPPathTextBox.Enabled = cb.Checked;
                GlobalFTPUserNameLabel.Enabled = cb.Checked;
                GlobalFTPUserNameTextBox.Enabled = cb.Checked;
            }
        }

        /// <summary>
        /// Applies the logged-in user's view. The form is shrunk to the top of Playlist, hiding the
        /// list until ShowListBtn is used.
        /// </summary>
        private void ApplyUserSettings()
        {
            this.Height = this.Playlist.Top;
            ShowListBtn.Enabled = true;
            this.Visible = true;

            // The user's UserPath, when set, overrides the main data location. Files are reloaded
            // only when the chosen folder differs from m_sPath ignoring case, so D:\Data and
            // d:\data count as the same folder.
            if (IniFile.GetString(AppVars.USERS_FILE, AppVars.User, "UserPath") != "")
            {
                if (IniFile.GetString(AppVars.USERS_FILE, AppVars.User, "UserPath").ToLower() != m_sPath.ToLower())
                {
                    m_sPath = "";
                    LoadFiles(false, false);
                }
            }
            else
            {
                if (IniFile.GetString(AppVars.CONFIG_FILE, "General", "MainDataLocation").ToLower() != m_sPath.ToLower())
                {
                    m_sPath = "";
                    LoadFiles(false, false);
                }
            }

            // ViewListLIFO set to True lists the newest dates first; any other value sorts
            // ascending.
            if (IniFile.GetString(AppVars.USERS_FILE, AppVars.User, "ViewListLIFO") == "True")
            {
                PlaylistGrid.Sort(PlaylistGrid.Columns["Date"], System.ComponentModel.ListSortDirection.Descending);
            }
            else
            {
                PlaylistGrid.Sort(PlaylistGrid.Columns["Date"], System.ComponentModel.ListSortDirection.Ascending);
            }
        }

        /// <summary>
        /// Locks the player by switching back to the pre-login user. UserBeforeLogin defaults to
        /// Admin, and a user with no role in the users file is replaced by Admin.
        /// </summary>
        private void LockBtn_MouseUp(object sender, MouseEventArgs e)
        {
            if (m_fDesignModeForm != null)
            {
                return;
            }
            string sDefaultUser = IniFile.GetString(AppVars.VARS_FILE, "General", "UserBeforeLogin", "Admin");

            if (IniFile.GetString(AppVars.USERS_FILE, sDefaultUser, "UserRole") == "")
            {
                sDefaultUser = "Admin";
            }
            AppVars.User = sDefaultUser;
            AppVars.Role = IniFile.GetString(AppVars.USERS_FILE, sDefaultUser, "UserRole");
            AppVars.LoggedIn = false;
            // The switch is recorded as that user's LastLogin before the interface file is set to
            // Idle and the window is minimized.
            IniFile.WriteString(AppVars.USERS_FILE, AppVars.User, "LastLogin", System.DateTime.Now.ToString());
            UpdateInterfaceFile(ApplicationState.Idle);
            MinimizeApplication();
            LockBtn.BackgroundImage = GeneralFunctions.GetImage(AppVars.DESIGN_FILE, "Player", "LockBtn.BackgroundImage");
        }

        /// <summary>
        /// Checking Today disables the range controls, sets both ends to now and checks
        /// BetweenDatesCheckbox, so the query covers today only. Unchecking only re-enables the
        /// controls and keeps the dates.
        /// </summary>
        private void QueryTodayCheckbox_CheckedChanged(object sender, EventArgs e)
        {
            BetweenDatesAndLabel.Enabled = !QueryTodayCheckbox.Checked;
            DatePicker1.Enabled = !QueryTodayCheckbox.Checked;
            DatePicker2.Enabled = !QueryTodayCheckbox.Checked;
            if (QueryTodayCheckbox.Checked)
            {
                DatePicker1.Value = System.DateTime.Now;
                DatePicker2.Value = System.DateTime.Now;
                BetweenDatesCheckbox.Checked = true;
            }
        }

        /// <summary>
        /// Saves the loaded file's edits. It does nothing in design mode, with no file loaded, or
        /// while RecordSimulation is enabled.
        /// </summary>
        private void ApplyChangesBtn_MouseUp(object sender, MouseEventArgs e)
        {
            if (m_fDesignModeForm != null)
            {
                return;
            }
            if (m_sLoadedFile == null)
            {
                return;
            }
            if (RecordSimulation.Enabled)
            {
                return;
            }

            // Moving focus onto the button and pumping events lets the field being edited finish
            // its own events before the values are read.
            ApplyChangesBtn.Focus();
            Application.DoEvents();

            // The old path is kept because SaveINF and SaveRow may change m_sLoadedFile. When
            // either leaves it null it is restored; when it ends up different, the difference
            // marks a rename.
            string sFileName = m_sLoadedFile;

            SaveINF(m_sLoadedFile, null, System.DateTime.Now);
            if (m_sLoadedFile == null)
            {
                m_sLoadedFile = sFileName;
            }

            SaveRow(false);
            if (m_sLoadedFile == null)
            {
                m_sLoadedFile = sFileName;
            }

            DataGridViewRow gridRow = null;
            // The row is found by the old file name ignoring case, then given the current name,
            // which is the same name when nothing was renamed.
            for (int i = 0; i < PlaylistGrid.Rows.Count; i++)
            {
                if (new FileInfo(sFileName).Name.ToUpper() == PlaylistGrid.Rows[i].Cells["FileName"].Value.ToString().ToUpper())
                {
                    gridRow = PlaylistGrid.Rows[i];
                    gridRow.Cells["FileName"].Value = new FileInfo(m_sLoadedFile).Name;
                }
            }
            
            if (gridRow != null)
            {
                gridRow.Cells["Subject"].Value = SubjectTextBox.Text;
                gridRow.Cells["Source"].Value = SourceTextBox.Text;
            }

            // A renamed file is added to RecordingsList.xml under its new name.
            if (sFileName != m_sLoadedFile)
            {
                AddSingleFileToXMLList(m_sPath + "\\RecordingsList.xml", m_sLoadedFile, PlaylistGrid);
            }
            
            if (gridRow != null)
            {
                LoadRow(gridRow, true);
            }
            MessageBox.Show(IniFile.GetString(AppVars.STRINGS_FILE, "General", "ChangesSaved"), this.Text);
        }

        /// <summary>
        /// The dialog starts at the current main data folder or at the startup folder. Its result
        /// is taken even on Cancel, which leaves the starting path. The Leave handler is then
        /// called directly, so the value is handled as if the user had left the box.
        /// </summary>
        private void AdminChooseFolderBtn_Click(object sender, EventArgs e)
        {
            if (MainDataLocationTextBox.Text != "")
            {
                folderBrowserDialog1.SelectedPath = MainDataLocationTextBox.Text;
            }
            else
            {
                folderBrowserDialog1.SelectedPath = AppVars.STARTUP_PATH;
            }
            folderBrowserDialog1.ShowDialog();
            MainDataLocationTextBox.Text = folderBrowserDialog1.SelectedPath;
            MainDataLocationTextBox_Leave(MainDataLocationTextBox, e);
        }

        /// <summary>
        /// Converts one u-Law recording to MP3 or GSM 6.10. It returns false when the file is the
        /// one currently loaded or when an exception is thrown, and true in every other case,
        /// including a declined prompt, a missing file, a file in another format and a failed
        /// conversion. Log lines go through BeginInvoke, which posts AddToLog to the text box's
        /// thread.
        /// </summary>
        private bool CompressFile(string FileName, bool NoWarning, bool CompressToMp3)
        {
            if (NoWarning || MessageBox.Show(IniFile.GetString(AppVars.STRINGS_FILE, this.Name, "CompressFileConfirmationText"), IniFile.GetString(AppVars.STRINGS_FILE, this.Name, "CompressFileConfirmationTitle"), MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                string sFileName;
                double dPosition;
                bool bRefresh;
                try
                {
                    sFileName = FileName;
                    dPosition = -1;
                    bRefresh = false;
                    if (m_sLoadedFile == sFileName)
                    {
                        return false;
                    }

                    if (!File.Exists(sFileName))
                    {
                        // A missing file is only logged and counted as done.
                        LogTextBox.BeginInvoke(new UpdateLog(AddToLog), new object[] { "Compressing failed - Reason: File not found." });
                        return true;
                    }

                    LogTextBox.BeginInvoke(new UpdateLog(AddToLog), new object[] { "Compressing file: " + FileName });

                    string sFormat = WavFunctions.GetAudioFileFormat(sFileName);
                    // Any format other than u-Law is left alone and counted as done; the message
                    // is shown only when warnings are on.
                    if (sFormat != "CCITT u-Law")
                    {
                        if (!NoWarning)
                        {
                            MessageBox.Show(IniFile.GetString(AppVars.STRINGS_FILE, this.Name, "FileAlreadyCompressed"), this.Text);
                        }
                        return true;
                    }

                    // GetTempFileName creates an empty file that takes the PCM output. The encoded
                    // copy goes to the temp folder under the recording's own name.
                    string sTempFilePCM = Path.GetTempFileName();
                    string sTempFileOut = Path.GetTempPath() + "\\" + new FileInfo(FileName).Name;
                    string sOriginalFileName = sFileName;
                    string sFormatOut = "";
                    
                    // A failed u-Law decode shows a message and ends the task, leaving the
                    // recording as it is.
                    if (!WavFunctions.ULaw2PCM(sFileName, sTempFilePCM))
                    {
                        File.Delete(sTempFilePCM);
                        System.Windows.Forms.MessageBox.Show(IniFile.GetString(AppVars.STRINGS_FILE, this.Name, "CompressionFailed"), this.Text);
                        return true;
                    }
                    
                    if (CompressToMp3)
                    {
                        // For MP3, both the temp copy and the final name get the .mp3 extension:
                        // D:\Data\call1.wav is encoded to the temp folder as call1.mp3 and copied
                        // back as D:\Data\call1.mp3. GSM keeps the original name and overwrites
                        // the file.
                        sTempFileOut = sTempFileOut.Replace(new FileInfo(sTempFileOut).Extension, ".mp3");
                        if (!WavFunctions.PCM2MP3(sTempFilePCM, sTempFileOut))
                        {
                            File.Delete(sTempFilePCM);
                            File.Delete(sTempFileOut);
                            System.Windows.Forms.MessageBox.Show(IniFile.GetString(AppVars.STRINGS_FILE, this.Name, "CompressionFailed"), this.Text);
                            return true;
                        }
                        sFileName = sFileName.Replace(new FileInfo(sFileName).Extension, ".mp3");
                        sFormatOut = "MP3";
                    }
                    else
                    {
                        if (!WavFunctions.PCM2GSM(sTempFilePCM, sTempFileOut))
                        {
                            File.Delete(sTempFilePCM);
                            File.Delete(sTempFileOut);
                            System.Windows.Forms.MessageBox.Show(IniFile.GetString(AppVars.STRINGS_FILE, this.Name, "CompressionFailed"), this.Text);
                            return true;
                        }
                        sFormatOut = "GSM 6.10";
                    }
                    // The original is deleted only after the copy, and only when the compressed
                    // file took another name (MP3), so a failed copy leaves the recording.
                    File.Delete(sTempFilePCM);
                    File.Copy(sTempFileOut, sFileName,true);
                    if (sFileName != sOriginalFileName)
                    {
                        File.Delete(sOriginalFileName);
                    }
                    File.Delete(sTempFileOut);

                    if (bRefresh)
                    {
                        Playlist_FileSelected(sFileName);
                        if (dPosition > -1)
                        {
                            PlayBtn_Click(null, null);
                            wpWavPlayer.Position = dPosition;
                        }
                    }

                    // The grid row is found by the old file name, once to set the format and again
                    // to set the new name.
                    PlaylistGrid.FindRow(new FileInfo(FileName).Name, "FileName").Cells["Format"].Value = GetFormatShortName(sFormatOut);
                    PlaylistGrid.FindRow(new FileInfo(FileName).Name, "FileName").Cells["FileName"].Value = sFileName.Substring(sFileName.LastIndexOf('\\') + 1);

                    // RecordingsList.xml is taken to sit in the same folder as the file. XML nodes
                    // are matched on the old FileName text.
                    SetXMLNodeValue(FileName.Replace(new FileInfo(FileName).Name, "RecordingsList.xml"), "Recordings/Recording[FileName=\"" + new FileInfo(FileName).Name + "\"]/Format", sFormatOut);
                    SetXMLNodeValue(FileName.Replace(new FileInfo(FileName).Name, "RecordingsList.xml"), "Recordings/Recording[FileName=\"" + new FileInfo(FileName).Name + "\"]/FileName", sFileName.Substring(sFileName.LastIndexOf('\\') + 1));
                    return true;
                }
                catch (Exception ex)
                {
                    LogTextBox.BeginInvoke(new UpdateLog(AddToLog), new object[] { "Compressing failed - Reason: " + ex.Message});
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Sets the inner text of the first node matching XPath, then saves the file. A missing
        /// file or no matching node leaves the file untouched.
        /// </summary>
        private void SetXMLNodeValue(string XMLFileName, string XPath, string Value)
        {
            if (!System.IO.File.Exists(XMLFileName))
            {
                return;
            }
            XmlDocument xdDoc = new XmlDocument();
            bool bDone = false;
            // Load and save are each retried every 100 ms, with no limit, until they succeed.
            // Messages are pumped between tries so the window keeps responding while the file is
            // busy.
            while (!bDone)
            {
                try
                {
                    xdDoc.Load(XMLFileName);
                    bDone = true;
                }
                catch (Exception)
                {
                    System.Threading.Thread.Sleep(100);
                    System.Windows.Forms.Application.DoEvents();
                }
            }
            
            XmlNode xnNode = xdDoc.SelectSingleNode(XPath);
            
            if(xnNode==null)
            {
                return;
            }
            xnNode.InnerText = Value;
            
            bDone = false;
            while (!bDone)
            {
                try
                {
                    xdDoc.Save(XMLFileName);
                    bDone = true;
                }
                catch (Exception)
                {
                    System.Threading.Thread.Sleep(100);
                    System.Windows.Forms.Application.DoEvents();
                }
            }

        }

        /// <summary>
        /// Queues a compression task for each selected playlist row after one confirmation. The
        /// loaded file can be unloaded first if the user agrees, because CompressFile returns false
        /// for the loaded file.
        /// </summary>
        private void compressToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(IniFile.GetString(AppVars.STRINGS_FILE, this.Name, "CompressFileConfirmationText"), IniFile.GetString(AppVars.STRINGS_FILE, this.Name, "CompressFileConfirmationTitle"), MessageBoxButtons.YesNo) != DialogResult.Yes)
            {
                return;
            }
            for(int i = 0; i<PlaylistGrid.SelectedRows.Count;i++)
            {
                if (PlaylistGrid.SelectedRows[i] == m_grLoadedRow)
                {
                    if (MessageBox.Show(IniFile.GetString(AppVars.STRINGS_FILE, "General", "ProcessingLoadedFile"), this.Text, MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        LoadFile(null);
                    }
                }
                // The loop index replaces the random part of the task name, since ticks can repeat
                // within one loop. The payload holds the path, True and the user's CompressToMP3
                // setting, in the order of CompressFile's parameters.
                AddToTaskList(AppVars.User + "_" + System.DateTime.Now.Ticks.ToString() + "_" + i.ToString(), "Compress|" + m_sPath + "\\" + PlaylistGrid.SelectedRows[i].Cells["FileName"].Value.ToString() + "|True|" + IniFile.GetString(AppVars.USERS_FILE, AppVars.User, "CompressToMP3"));
                
            }
        }

        /// <summary>
        /// When the pressed row is already selected nothing changes, so a right-click keeps a
        /// multi-row selection for the context menu. A right-click on another cell makes that cell
        /// current; header cells, whose index is -1, are ignored, and so are other mouse buttons.
        /// </summary>
        private void PlaylistGrid_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            for(int i=0; i<PlaylistGrid.SelectedRows.Count;i++)
            {
                if (PlaylistGrid.SelectedRows[i].Index == e.RowIndex)
                {
                    return;
                }
            }
            
            if (e.Button != MouseButtons.Right)
            {
                return;
            }
            else
            {
                if (e.ColumnIndex >= 0 && e.RowIndex >= 0)
                {
                    PlaylistGrid.CurrentCell = PlaylistGrid.Rows[e.RowIndex].Cells[e.ColumnIndex];
                }
            }
        }

        /// <summary>
        /// Queues compression of the loaded file. The path is read before the optional
        /// LoadFile(null). If the user keeps the file loaded, the task is still queued, and
        /// CompressFile returns false for it while it stays loaded.
        /// </summary>
        private void CompressBtn_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(IniFile.GetString(AppVars.STRINGS_FILE, this.Name, "CompressFileConfirmationText"), IniFile.GetString(AppVars.STRINGS_FILE, this.Name, "CompressFileConfirmationTitle"), MessageBoxButtons.YesNo) != DialogResult.Yes)
            {
                return;
            }
            string sFileName = m_sLoadedFile;
            if (MessageBox.Show(IniFile.GetString(AppVars.STRINGS_FILE, "General", "ProcessingLoadedFile"), this.Text, MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                LoadFile(null);
            }
            AddToTaskList(AppVars.User + "_" + System.DateTime.Now.Ticks.ToString() + "_" + Rand.Next().ToString(), "Compress|" + sFileName + "|True|" + IniFile.GetString(AppVars.USERS_FILE, AppVars.User, "CompressToMP3"));
        }

        /// <summary>
        /// Same pattern as AdminChooseFolderBtn_Click, for the user's path, with null passed as the
        /// event arguments to the Leave handler.
        /// </summary>
        private void UserPathChooseBtn_Click(object sender, EventArgs e)
        {
            if (UserPathTextBox.Text != "")
            {
                folderBrowserDialog1.SelectedPath = UserPathTextBox.Text;
            }
            else
            {
                folderBrowserDialog1.SelectedPath = AppVars.STARTUP_PATH;
            }
            folderBrowserDialog1.ShowDialog();
            UserPathTextBox.Text = folderBrowserDialog1.SelectedPath;
            UserPathTextBox_Leave(UserPathTextBox, null);
        }
        
    }
}
