/*
 * Drives the forms through their own event handlers to check login, user management, general
 * settings and design mode against the INI files they write. Each test calls TestApp.Install for a
 * fresh setup, seeds Users, Roles, Config or Vars entries through IniFile, and then starts a
 * Player. Login dialogs that open during start are answered by the AnswerLogins timer, which must
 * exist before StartPlayer and be disposed afterwards. Handlers are invoked by name through
 * TestApp.Call and TestApp.Click, and the users grid is driven with Edit and ClickRow. Every
 * Player is released through Shut in a finally block.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using WavPlayer;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Login and users, the admin settings, role privileges and design mode, through the Player
    /// and DesignMode forms as the program builds them (under Xvfb).
    /// </summary>
    public class LoginUsersDesignTests
    {
        /// <summary>Answers each Login dialog that opens with the next (user, password); a null user cancels.</summary>
        private static System.Windows.Forms.Timer AnswerLogins(params string[] UserThenPassword)
        {
            // The queue holds user and password alternately, so arguments must come in pairs; with
            // an odd count, the second Dequeue throws once the last user has been taken.
            Queue<string> qAnswers = new Queue<string>(UserThenPassword);
            System.Windows.Forms.Timer t = new System.Windows.Forms.Timer();
            // A Windows Forms timer ticks on the UI thread, and a modal dialog's message loop
            // keeps it ticking. That is how answers reach a Login dialog while the code that
            // opened it waits.
            t.Interval = 150;
            t.Tick += (s, e) =>
            {
                // Only the first open Login is answered on each tick. Ticks with no dialog open
                // use up no answers, so the remaining pairs wait for the next dialog.
                Login l = Application.OpenForms.OfType<Login>().FirstOrDefault();
                // The wrong-password box is modal over the dialog: wait until it has been closed.
                if (l == null || qAnswers.Count == 0 || Application.OpenForms.Cast<Form>().Any(f => f.GetType().Name.Contains("MessageBox")))
                    return;
                string sUser = qAnswers.Dequeue();
                string sPassword = qAnswers.Dequeue();
                // A null user closes the dialog as Cancel without pressing OK; its paired password
                // has already been dequeued and is ignored.
                if (sUser == null)
                {
                    // Setting DialogResult on a modal form closes it and returns Cancel to the
                    // code that showed it.
                    l.DialogResult = DialogResult.Cancel;
                    return;
                }
                // The name is set as typed text, so matching it against the stored users, such as
                // 'bob' against 'Bob', is left to OkBtn_Click.
                TestApp.Field<ComboBox>(l, "UserComboBox").Text = sUser;
                TestApp.Field<TextBox>(l, "PasswordTextBox").Text = sPassword;
                // A wrong pair leaves the dialog open behind a message box, and the guard above
                // holds back the next pair until that box has closed.
                TestApp.Call(l, "OkBtn_Click", null, EventArgs.Empty);
            };
            // The timer keeps running until the caller disposes it; once the queue is empty, later
            // ticks return at once.
            t.Start();
            return t;
        }

        /// <summary>
        /// Disposes the Player and stops its recorder's polling, which a disposed form would
        /// otherwise go on receiving button clicks from.
        /// </summary>
        private static void Shut(Player p)
        {
            TestApp.StopPolling(p);
            p.Dispose();
        }

        /// <summary>
        /// Reads a key exactly as stored, without decrypting, so password keys come back encrypted.
        /// </summary>
        private static string Ini(string File, string Section, string Key)
        {
            return IniFile.GetString(File, Section, Key);
        }

        /// <summary>
        /// Stores a user the way the Login dialog checks one: a section named after the user,
        /// holding UserRole in plain text and Password encrypted with AppVars.EncryptionKey.
        /// </summary>
        private static void AddUser(string User, string Role, string Password)
        {
            IniFile.WriteString(AppVars.USERS_FILE, User, "UserRole", Role);
            IniFile.WriteString(AppVars.USERS_FILE, User, "Password", new EncryptDecrypt(AppVars.EncryptionKey).Encrypt(Password));
        }

        [Fact]
        public void LoginOnceRefusesAWrongPasswordThenTakesTheUserAndClearsItself()
        {
            TestApp.Install();
            AddUser("Bob", "Normal", "secret");
            // LoginNeededOnce asks for a login at this start only; the asserts below check that it
            // is reset to False after a successful login.
            IniFile.WriteString(AppVars.CONFIG_FILE, "General", "LoginNeededOnce", "True");
            // The first attempt fails and raises the wrong-password box. The second types 'bob' in
            // lower case and is accepted, with the stored spelling 'Bob' becoming the current
            // user.
            System.Windows.Forms.Timer t = AnswerLogins("Bob", "wrong", "bob", "secret");
            Player p = TestApp.StartPlayer();
            try
            {
                // TestApp.MessageBoxes records the text of each message box shown, so the refused
                // attempt is checked by its message.
                Assert.Contains(TestApp.MessageBoxes, m => m.Contains("Wrong user name or password"));
                Assert.Equal("Bob", AppVars.User);
                Assert.Equal("Normal", AppVars.Role);
                Assert.True(AppVars.LoggedIn);
                // The accepted name is kept as the last user in the Vars file's Login section,
                // which a later start without login reads back.
                Assert.Equal("Bob", Ini(AppVars.VARS_FILE, "Login", "UserName"));
                Assert.Equal("False", Ini(AppVars.CONFIG_FILE, "General", "LoginNeededOnce"));
                // Role privileges: Normal has no admin menu.
                Assert.DoesNotContain(TestApp.Field<TabPage>(p, "AdminTabPage"), TestApp.Field<TabControl>(p, "TabControl").TabPages.Cast<TabPage>());
            }
            finally
            {
                // The timer is disposed first, so it stops looking for Login dialogs once the test
                // is over.
                t.Dispose();
                Shut(p);
            }
        }

        [Fact]
        public void CancelledLoginEndsTheProgram()
        {
            TestApp.Install();
            // LoginNeeded asks on every start, unlike LoginNeededOnce, and must survive a
            // cancelled login unchanged.
            IniFile.WriteString(AppVars.CONFIG_FILE, "General", "LoginNeeded", "True");
            // A single null pair cancels the first Login dialog.
            System.Windows.Forms.Timer t = AnswerLogins(null, null);
            Player p = TestApp.StartPlayer();
            try
            {
                // Either a disposed or a hidden form counts as the program having ended; the state
                // is polled for up to 3 seconds.
                Assert.True(TestApp.Until(() => p.IsDisposed || !p.Visible, 3000));
                Assert.False(AppVars.LoggedIn);
                Assert.Equal("True", Ini(AppVars.CONFIG_FILE, "General", "LoginNeeded"));
            }
            finally
            {
                t.Dispose();
                Shut(p);
            }
        }

        [Fact]
        public void WithoutLoginTheLastUserIsTakenWithTheRolesPrivileges()
        {
            TestApp.Install();
            // Bob is a Normal user, and the Roles entry below sets HideRecordings for that role.
            AddUser("Bob", "Normal", "");
            IniFile.WriteString(AppVars.ROLES_FILE, "Normal", "HideRecordings", "True");
            // No login is configured, so the start takes the user named here as the last one
            // logged in.
            IniFile.WriteString(AppVars.VARS_FILE, "Login", "UserName", "Bob");
            Player p = TestApp.StartPlayer();
            try
            {
                Assert.Equal("Bob", AppVars.User);
                Assert.True(AppVars.LoggedIn);
                Assert.DoesNotContain(TestApp.Field<TabPage>(p, "AdminTabPage"), TestApp.Field<TabControl>(p, "TabControl").TabPages.Cast<TabPage>());
                // With HideRecordings set for Normal, the maximize button is hidden; the Admin run
                // below shows it again.
                Assert.False(TestApp.Field<Control>(p, "MaximizeBtn").Visible);
                // Choosing users in the grid writes nothing under an empty or the current user.
                Assert.DoesNotContain("", IniFile.GetAllSections(AppVars.USERS_FILE));
            }
            finally
            {
                Shut(p);
            }
            // An unknown last user falls back to Admin, who sees everything.
            IniFile.WriteString(AppVars.VARS_FILE, "Login", "UserName", "Gone");
            // The second start reuses the files installed above, so only the last-user name
            // differs.
            p = TestApp.StartPlayer();
            try
            {
                // The Users file has no 'Gone' section, so the start falls back to the Admin user.
                Assert.Equal("Admin", AppVars.User);
                Assert.Contains(TestApp.Field<TabPage>(p, "AdminTabPage"), TestApp.Field<TabControl>(p, "TabControl").TabPages.Cast<TabPage>());
                Assert.True(TestApp.Field<Control>(p, "MaximizeBtn").Visible);
            }
            finally
            {
                Shut(p);
            }
        }

        [Fact]
        public void OpenToTrayStartsAsUserBeforeLoginAndRestoringAsksForALoginLockGoesBack()
        {
            TestApp.Install();
            // Bob, with an empty password, is the user the tray start runs as; Ann, an Admin, is
            // who logs in later.
            AddUser("Bob", "Normal", "");
            AddUser("Ann", "Admin", "pw");
            IniFile.WriteString(AppVars.CONFIG_FILE, "General", "LoginNeeded", "True");
            IniFile.WriteString(AppVars.CONFIG_FILE, "General", "OpenToTray", "True");
            // UserBeforeLogin names the user who is active while nobody has logged in.
            IniFile.WriteString(AppVars.VARS_FILE, "General", "UserBeforeLogin", "Bob");
            // No answering timer exists yet, so this start is expected to open straight to the
            // tray without showing a Login dialog.
            Player p = TestApp.StartPlayer();
            System.Windows.Forms.Timer t = null;
            try
            {
                ContextMenuStrip cms = TestApp.Field<ContextMenuStrip>(p, "TrayIconContextMenu");
                Assert.Equal("Bob", AppVars.User);
                Assert.False(AppVars.LoggedIn);
                // Opening to the tray leaves the form either out of the taskbar or not in its
                // normal window state.
                Assert.False(p.ShowInTaskbar && p.WindowState == FormWindowState.Normal);
                // The Opening handler is called directly, as it would run before the menu shows,
                // so item states can be read without displaying the menu.
                TestApp.Call(p, "TrayIconContextMenu_Opening", cms, new CancelEventArgs());
                // Exit stays disabled until someone has logged in.
                Assert.False(cms.Items["exitToolStripMenuItem"].Enabled);

                // The timer is started before Open, so the Login dialog that Open shows is
                // answered as Ann.
                t = AnswerLogins("Ann", "pw");
                TestApp.Click(p, "openToolStripMenuItem_Click");
                Assert.Equal("Ann", AppVars.User);
                Assert.True(AppVars.LoggedIn);
                Assert.True(p.ShowInTaskbar);
                TestApp.Call(p, "TrayIconContextMenu_Opening", cms, new CancelEventArgs());
                Assert.True(cms.Items["exitToolStripMenuItem"].Enabled);

                // Locking reverts to the user before login, Bob with his Normal role, and marks
                // nobody as logged in.
                TestApp.Call(p, "LockBtn_MouseUp", null, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                Assert.Equal("Bob", AppVars.User);
                Assert.Equal("Normal", AppVars.Role);
                Assert.False(AppVars.LoggedIn);
            }
            finally
            {
                // t is still null if an assert failed before the tray login.
                if (t != null)
                    t.Dispose();
                Shut(p);
            }
        }

        /// <summary>Types a value into a cell as the user does: the cell made current, edited, then Enter.</summary>
        private static void Edit(DataGridView Grid, int Row, string Column, string Value)
        {
            // Making the target cell current means BeginEdit opens that cell; BeginEdit(true)
            // selects its existing text, which the next line replaces.
            Grid.CurrentCell = Grid.Rows[Row].Cells[Column];
            Grid.BeginEdit(true);
            // EditingControl is non-null only while a cell is in edit mode, so the target cell
            // must be editable.
            Grid.EditingControl.Text = Value;
            // EndEdit commits the value and raises the grid's end-edit event, where the program
            // writes the Users file. Pumping for 200 ms lets the resulting messages run.
            Grid.EndEdit();
            TestApp.Pump(200);
        }

        /// <summary>A left click on a row's User Name cell.</summary>
        private static void ClickRow(DataGridView Grid, int Row)
        {
            // The click lands 5 pixels inside the User Name cell's displayed rectangle. The row
            // must therefore be on screen, or the rectangle is empty.
            System.Drawing.Rectangle rc = Grid.GetCellDisplayRectangle(Grid.Columns["UserFullName"].Index, Row, false);
            MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, rc.X + 5, rc.Y + 5, 0);
            // The protected OnMouseDown and OnMouseUp are called through reflection so that the
            // grid's own selection logic runs, as it does for a real click.
            TestApp.Call(Grid, "OnMouseDown", e);
            TestApp.Call(Grid, "OnMouseUp", e);
            TestApp.Pump(200);
        }

        [Fact]
        public void UsersAreAddedEditedWithEncryptedSettingsAndDeletedButNotAdmin()
        {
            TestApp.Install();
            // carol, with password c1, sits in row 1 below Admin and is used to check that
            // switching rows leaves passwords alone.
            AddUser("carol", "Normal", "c1");
            Player p = TestApp.StartPlayer();
            try
            {
                // Both tabs are selected so that the users page is shown and its grid filled
                // before it is used.
                TestApp.Field<TabControl>(p, "TabControl").SelectedTab = TestApp.Field<TabPage>(p, "AdminTabPage");
                TestApp.Field<TabControl>(p, "AdminTabs").SelectedTab = TestApp.Field<TabPage>(p, "UsersTabPage");
                TestApp.Pump(300);
                DataGridView g = TestApp.Field<DataGridView>(p, "UsersGrid");
                // Roles come from Roles.ini.
                Assert.Equal(new[] { "Admin", "Normal" }, TestApp.Field<DataGridViewComboBoxColumn>(p, "UserRole").Items.Cast<object>().Select(o => o.ToString()).ToArray());
                // Delete keeps Admin.
                ClickRow(g, 0);
                // Row 0 is the Admin user; Delete on it must raise the refusal and leave both the
                // row and the Users entry in place.
                TestApp.PressDelete(g);
                Assert.Contains(TestApp.MessageBoxes, m => m.Contains("Admin user cannot be deleted"));
                Assert.Equal("Admin", g.Rows[0].Cells["UserId"].Value);
                Assert.Equal("Admin", Ini(AppVars.USERS_FILE, "Admin", "UserRole"));

                // An id typed in the new row stores the user at once (Admin, empty password).
                int nRow = g.NewRowIndex;
                // NewRowIndex is the grid's blank row. Once the id is committed, Bob keeps this
                // index, which the later steps reuse.
                Edit(g, nRow, "UserId", "Bob");
                // A new user starts as Admin with an empty password until it is edited.
                Assert.Equal("Admin", Ini(AppVars.USERS_FILE, "Bob", "UserRole"));
                Assert.Equal("", Ini(AppVars.USERS_FILE, "Bob", "Password"));
                // Each column is edited in turn: the role becomes Normal, and the others get 'x'
                // plus the column name, for example 'xUserFullName'.
                foreach (string sColumn in new[] { "UserFullName", "UserRole", "UserRecordingPrefix" })
                    Edit(g, nRow, sColumn, sColumn == "UserRole" ? "Normal" : "x" + sColumn);
                Assert.Equal("xUserFullName", Ini(AppVars.USERS_FILE, "Bob", "UserFullName"));
                Assert.Equal("Normal", Ini(AppVars.USERS_FILE, "Bob", "UserRole"));
                Assert.Equal("xUserRecordingPrefix", Ini(AppVars.USERS_FILE, "Bob", "UserRecordingPrefix"));

                // A second "Bob" is refused and blanked.
                int nDup = g.Rows.Add();
                // A row added in code bypasses editing, so the value is set directly and the
                // end-edit handler is called by hand, with column 0 as the edited cell.
                g.Rows[nDup].Cells["UserId"].Value = "Bob";
                TestApp.Call(p, "UsersGrid_CellEndEdit", g, new DataGridViewCellEventArgs(0, nDup));
                Assert.Contains(TestApp.MessageBoxes, m => m.Contains("must be unique"));
                // The duplicate id is blanked but its row stays, so the test removes the row
                // itself to keep the grid as it was.
                Assert.Equal("", g.Rows[nDup].Cells["UserId"].Value);
                g.Rows.RemoveAt(nDup);

                // The selected user's settings pages write under that user; passwords encrypted.
                ClickRow(g, nRow);
                // Selecting Bob's row binds the settings controls to Bob's section, and each
                // change below is written at once.
                TestApp.Field<TextBox>(p, "PasswordTextBox").Text = "b1";
                TestApp.Field<TextBox>(p, "FTPPasswordTextBox").Text = "ftp-secret";
                TestApp.Field<TextBox>(p, "FTPServerTextBox").Text = "127.0.0.1";
                TestApp.Field<CheckBox>(p, "AutoPhoneRecordingCheckbox").Checked = true;
                TestApp.Field<CheckBox>(p, "UseUserBeforeLogin").Checked = true;
                // FTPPassword is stored encrypted: the raw value must differ from what was typed,
                // yet decrypt back to it with the same key.
                string sStored = Ini(AppVars.USERS_FILE, "Bob", "FTPPassword");
                Assert.NotEqual("ftp-secret", sStored);
                Assert.Equal("ftp-secret", new EncryptDecrypt(AppVars.EncryptionKey).Decrypt(sStored));
                Assert.Equal("127.0.0.1", Ini(AppVars.USERS_FILE, "Bob", "FTPServer"));
                Assert.Equal("True", Ini(AppVars.USERS_FILE, "Bob", "AutoPhoneRecording"));
                // Admin's section stays empty, which shows that the settings went only to the
                // selected user.
                Assert.Equal("", Ini(AppVars.USERS_FILE, "Admin", "FTPServer"));
                // Checking UseUserBeforeLogin stores the selected user as the user before login.
                Assert.Equal("Bob", Ini(AppVars.VARS_FILE, "General", "UserBeforeLogin"));
                // Choosing no user keeps it (the grid is cleared on each reload).
                g.ClearSelection();
                Assert.Equal("Bob", Ini(AppVars.VARS_FILE, "General", "UserBeforeLogin"));

                // Clicking carol's row above Bob's (Mono has both selected for a moment) leaves
                // their passwords as they were.
                ClickRow(g, nRow);
                // Bob is clicked first, then carol in row 1; after the second click carol must be
                // the first selected row.
                ClickRow(g, 1);
                Assert.Equal("carol", g.SelectedRows[0].Cells["UserId"].Value);
                // carol keeps c1 and Bob keeps b1, the password typed earlier, so moving the
                // selection copied no password between them.
                Assert.Equal("c1", new EncryptDecrypt(AppVars.EncryptionKey).Decrypt(Ini(AppVars.USERS_FILE, "carol", "Password")));
                Assert.Equal("b1", new EncryptDecrypt(AppVars.EncryptionKey).Decrypt(Ini(AppVars.USERS_FILE, "Bob", "Password")));

                // Delete removes Bob once confirmed.
                TestApp.Answer = DialogResult.Yes;
                // TestApp.Answer is the reply given to the next question box, which here confirms
                // the delete.
                ClickRow(g, nRow);
                TestApp.PressDelete(g);
                // Only the Admin and carol sections remain in the Users file.
                Assert.Equal(new[] { "Admin", "carol" }, IniFile.GetAllSections(AppVars.USERS_FILE));
                // The grid's blank new row is left out of the count.
                Assert.Equal(2, g.Rows.Cast<DataGridViewRow>().Count(r => !r.IsNewRow));
            }
            finally
            {
                Shut(p);
            }
        }

        [Fact]
        public void GeneralSettingsWriteUnderTheirTagsEncryptPasswordsAndEnableTheirPanels()
        {
            TestApp.Install();
            Player p = TestApp.StartPlayer();
            try
            {
                CheckBox cbFTP = TestApp.Field<CheckBox>(p, "EnableFTPOperationCheckbox");
                // The global FTP fields stay disabled until FTP operation is switched on.
                Assert.False(TestApp.Field<TextBox>(p, "GlobalFTPServerTextBox").Enabled);
                // Each checkbox change is written to the Config file's General section at once,
                // and it enables its dependent controls.
                cbFTP.Checked = true;
                Assert.Equal("True", Ini(AppVars.CONFIG_FILE, "General", "EnableFTPOperation"));
                Assert.True(TestApp.Field<TextBox>(p, "GlobalFTPServerTextBox").Enabled);
                TestApp.Field<CheckBox>(p, "EnableInterfacingCheckbox").Checked = true;
                Assert.True(TestApp.Field<Panel>(p, "InterfacingPanel").Enabled);
                TestApp.Field<CheckBox>(p, "LoginNeededCheckbox").Checked = true;
                Assert.Equal("True", Ini(AppVars.CONFIG_FILE, "General", "LoginNeeded"));
                // Like the per-user FTP password, the global one is written encrypted with
                // AppVars.EncryptionKey.
                TestApp.Field<TextBox>(p, "GlobalFTPPasswordTextBox").Text = "g-secret";
                string sStored = Ini(AppVars.CONFIG_FILE, "General", "GlobalFTPPassword");
                Assert.NotEqual("g-secret", sStored);
                Assert.Equal("g-secret", new EncryptDecrypt(AppVars.EncryptionKey).Decrypt(sStored));
                // Text boxes also write on every change, with no separate save step.
                TestApp.Field<TextBox>(p, "BackupFolderTextBox").Text = "/tmp/backup";
                Assert.Equal("/tmp/backup", Ini(AppVars.CONFIG_FILE, "General", "BackupFolder"));
            }
            finally
            {
                Shut(p);
            }
        }

        /// <summary>A changed property as the PropertyGrid reports it.</summary>
        private class ChangedItem : GridItem
        {
            /// <summary>
            /// Label and Value carry the change; the other members return null or fixed answers.
            /// </summary>
            private readonly string m_sLabel;
            private readonly object m_oValue;
            public ChangedItem(string Label, object Value) { m_sLabel = Label; m_oValue = Value; }
            public override GridItemCollection GridItems { get { return null; } }
            public override GridItemType GridItemType { get { return GridItemType.Property; } }
            public override string Label { get { return m_sLabel; } }
            public override GridItem Parent { get { return null; } }
            public override PropertyDescriptor PropertyDescriptor { get { return null; } }
            public override object Value { get { return m_oValue; } }
            /// <summary>
            /// Reports success without selecting anything.
            /// </summary>
            public override bool Select() { return true; }
        }

        [Fact]
        public void DesignModePicksAControlAppliesAndStoresChangesAndTheNextStartShowsThem()
        {
            TestApp.Install();
            Player p = TestApp.StartPlayer();
            // Captures what the design window prints through Trace.
            StringWriter swPrinted = new StringWriter();
            TextWriterTraceListener tl = new TextWriterTraceListener(swPrinted);
            try
            {
                // Opens the DesignMode window over the Player; Single asserts that exactly one is
                // open.
                TestApp.Click(p, "DesignModeBtn_Click");
                DesignMode d = Application.OpenForms.OfType<DesignMode>().Single();
                ComboBox cbList = TestApp.Field<ComboBox>(d, "ControlListComboBox");
                Assert.Contains("ListedItemsLabel", cbList.Items.Cast<object>().Select(o => o.ToString()));
                Control ctrlLabel = TestApp.Field<Control>(p, "ListedItemsLabel");
                // Clicking the control picks it.
                TestApp.Call(ctrlLabel, "OnClick", EventArgs.Empty);
                // Calling the protected OnClick raises Click as a user click would, and design
                // mode answers by picking that control in its list.
                TestApp.Pump(200);
                Assert.Equal("ListedItemsLabel", cbList.Text);
                // The property grid edits a LabelDesignClass object for the label, not the Label
                // control itself.
                Assert.IsType<LabelDesignClass>(TestApp.Field<PropertyGrid>(d, "propertyGrid1").SelectedObject);

                // Each change goes through the grid's PropertyValueChanged handler as if it had
                // been edited in the grid, with null passed as the old value.
                foreach (ChangedItem ci in new[] { new ChangedItem("Text", "Items:"), new ChangedItem("X", 30), new ChangedItem("ForeColor", System.Drawing.Color.Red), new ChangedItem("Visible", false) })
                    TestApp.Call(d, "propertyGrid1_PropertyValueChanged", null, new PropertyValueChangedEventArgs(ci, null));
                // The changes reach the live label at once. Text is written to the Strings file
                // and ForeColor to the Design file, both keyed 'ControlName.Property' under the
                // Player section.
                Assert.Equal("Items:", ctrlLabel.Text);
                Assert.Equal(30, ctrlLabel.Left);
                Assert.Equal("Items:", Ini(AppVars.STRINGS_FILE, "Player", "ListedItemsLabel.Text"));
                // Colours are stored as ARGB hex: Color.Red is alpha FF, red FF, green 00 and blue
                // 00, which gives 0xFFFF0000.
                Assert.Equal("0xFFFF0000", Ini(AppVars.DESIGN_FILE, "Player", "ListedItemsLabel.ForeColor"));

                // The listener is added just before the copy, so only the copy's output is
                // captured.
                Trace.Listeners.Add(tl);
                TestApp.Click(d, "btnCopySizes_Click");
                // The listener is flushed before the StringWriter is read.
                tl.Flush();
                Assert.Contains("TabControlPanel.Width = ", swPrinted.ToString());

                // Closing the window ends the program.
                d.Close();
                TestApp.Pump(300);
                // After the close has been pumped, a 'Design mode ended' message is shown and the
                // Player closes within 3 seconds.
                Assert.Contains(TestApp.MessageBoxes, m => m.Contains("Design mode ended"));
                Assert.True(TestApp.Until(() => p.IsDisposed || !p.Visible, 3000));
            }
            finally
            {
                // Removed so that later Trace output in this process does not go to this writer.
                Trace.Listeners.Remove(tl);
                Shut(p);
            }
            // A fresh start reads the stored design and strings back, which shows that the changes
            // outlive the program.
            p = TestApp.StartPlayer();
            try
            {
                Control ctrlLabel = TestApp.Field<Control>(p, "ListedItemsLabel");
                Assert.Equal("Items:", ctrlLabel.Text);
                Assert.Equal(30, ctrlLabel.Left);
                // Colours are compared as ARGB because Color equality also compares the name, and
                // a colour read back from its stored value is not the named Red.
                Assert.Equal(System.Drawing.Color.Red.ToArgb(), ctrlLabel.ForeColor.ToArgb());
                // Visible false was stored as well, so the label starts hidden.
                Assert.False(ctrlLabel.Visible);
            }
            finally
            {
                Shut(p);
            }
        }
    }
}
