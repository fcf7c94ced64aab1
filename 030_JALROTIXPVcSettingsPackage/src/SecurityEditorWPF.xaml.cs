/*
 * A WPF user control for editing security settings. It edits idle timeout, password masking,
 * keypad preference, design-environment security and whether empty passwords are accepted, and it
 * also edits a table of users and their rights in a hosted Windows Forms DataGridView. The
 * constructor builds the WinForms controls, gets the security manager from the global services,
 * fills the timeout list, subscribes to application close and save events, and calls
 * InitializeEditor, which loads the session, refreshes the WPF controls and builds the grid
 * columns. Each settings handler sends one property to the service and either mirrors it into
 * m_SecuritySession or, on failure, calls UpdateUI to restore the controls from that session. User
 * and right edits go through UserRightsVM, and grid row 0 is locked by InitUserGridViewRow0, which
 * must run again after every rebinding of the grid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;

using Windows = System.Windows;
using Controls = System.Windows.Controls;
using DataGridView = System.Windows.Forms.DataGridView;
using DataRow = System.Data.DataRow;
using DataTable = System.Data.DataTable;
using DataGridViewComboBoxColumn = System.Windows.Forms.DataGridViewComboBoxColumn;
using DataGridViewTextBoxColumn = System.Windows.Forms.DataGridViewTextBoxColumn;
using Microsoft.VisualStudio.Shell; //global services
using System.Windows.Input;
using System.Windows.Media;

using JALROTIX.PVcBridgePackage.Interfaces;
using JALROTIX.PVcBridgePackage.Interfaces.PVcSecurityManager;
using JALROTIX.CommonLibrary.Runtime.SecurityManager;


using JALROTIX.PVcSettingsPackage.Security;
using JALROTIX.PVcSettingsPackage.Security.VM;
using JALROTIX.PVcSettingsPackage.Security.DataGridView;

using JALROTIX.PVcGlobalDataService.Interfaces;
using JALROTIX.PVcPrjOrgPackage.Interfaces;
using System.Windows.Forms;

namespace JALROTIX.PVcSettingsPackage
{
    public partial class SecurityEditorWPF : Controls.UserControl, IDisposable
    {
        /// <summary>
        /// Pairs a display string with a timeout in milliseconds; the combo box shows Display and
        /// reports Value as its SelectedValue.
        /// </summary>
        private class IdleTimeoutLength
        {
            public IdleTimeoutLength(string display, int value)
            {
                Display = display;
                Value = value;
            }
            public string Display
            { get; set; }

            public int Value
            { get; set; }
        }
        /// <summary>
        /// WinForms controls created in InitalizeWinformComponent and placed inside WinformPanel,
        /// the panel hosted in the WPF tree.
        /// </summary>
        private DataGridView m_UserGridView;
        private Button m_AddRightButton;
        private Button m_DeleteRightButton;
        private Button m_DeleteUsersButton;
        private Button m_AddUserButton;
        private Label m_DefaultUsersMsg;

        private TableLayoutPanel tableLayoutPanel1 = new TableLayoutPanel();
        private TableLayoutPanel tableLayoutPanel2 = new TableLayoutPanel();
        /// <summary>
        /// Marks columns created for editable rights; the delete and selection handlers compare
        /// against this tag with an ordinal compare to tell rights columns from the fixed user,
        /// password and DESIGN columns.
        /// </summary>
        private readonly string m_userRightColTag = "UR_TAG";
        private const int RIGHTS_DEFAULT_COL_WIDTH = 110;

        private readonly IPVcSecurityManager m_Service;
        private SecuritySession m_SecuritySession;
        /// <summary>
        /// True while code itself writes control values, so the click and selection handlers ignore
        /// the events this raises and do not push those values back to the service.
        /// </summary>
        private bool m_Initializing;
        /// <summary>
        /// Timeouts kept in ascending order; InitializeEditor depends on that order to pick the
        /// next larger value and to treat the last entry as the maximum.
        /// </summary>
        private readonly List<IdleTimeoutLength> m_IdleTimeoutLengthList;

        /// <summary>
        /// The WinForms controls are created first because InitializeEditor adds columns to
        /// m_UserGridView, and their event handlers are already attached, so button states update
        /// while the grid is built.
        /// </summary>
        public SecurityEditorWPF()
        {
            InitializeComponent();
            InitalizeWinformComponent();

            // Setting ItemsSource can raise SelectionChanged; with the flag set, that handler
            // returns without reading SelectedValue.
            m_Initializing = true;

            // The cast yields null if the service is missing or does not implement
            // IPVcSecurityManager, and every later use checks for null.
            m_Service = Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcSecurityManager;
            // Passed by ref to GetSecuritySession, which fills it; if there is no service, it
            // keeps the values it was constructed with.
            m_SecuritySession = new SecuritySession();

            m_IdleTimeoutLengthList = new List<IdleTimeoutLength>();
            m_IdleTimeoutLengthList.Add(new IdleTimeoutLength(PVcSettingsPkgStrRes.Disabled, 0));
            // Values are milliseconds: 5 × 60 × 1000 = 300000, and so on up to 1800000 for 30
            // minutes.
            m_IdleTimeoutLengthList.Add(new IdleTimeoutLength(PVcSettingsPkgStrRes.Minutes5, 300000 /*5m*/));
            m_IdleTimeoutLengthList.Add(new IdleTimeoutLength(PVcSettingsPkgStrRes.Minutes10, 600000 /*10m*/));
            m_IdleTimeoutLengthList.Add(new IdleTimeoutLength(PVcSettingsPkgStrRes.Minutes15, 900000 /*15m*/));
            m_IdleTimeoutLengthList.Add(new IdleTimeoutLength(PVcSettingsPkgStrRes.Minutes20, 1200000 /*20m*/));
            m_IdleTimeoutLengthList.Add(new IdleTimeoutLength(PVcSettingsPkgStrRes.Minutes25, 1500000 /*25m*/));
            m_IdleTimeoutLengthList.Add(new IdleTimeoutLength(PVcSettingsPkgStrRes.Minutes30, 1800000 /*30m*/));

            m_IdleTimeoutLenCboBox.ItemsSource = m_IdleTimeoutLengthList;
            m_IdleTimeoutLenCboBox.DisplayMemberPath = "Display";
            m_IdleTimeoutLenCboBox.SelectedValuePath = "Value";

            m_Initializing = false;
            // Close and save events discard any uncommitted grid edit through
            // CleanupDirtyGridData; if the organizer service is missing, no subscription is made.
            IPVcPrjOrgService appService = Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if(appService != null)
            {
                EventHandler<EventArgs> applicationClosedHandler = new EventHandler<EventArgs>(OnApplicationClosed);
                EventHandler<EventArgs> applicationSavedHandler = new EventHandler<EventArgs>(OnApplicationSaved);
                appService.SubscribePVcProjectOrganizerEvent<EventArgs>(PVcProjectOrganizerEventType.PVcApplicationClosed, applicationClosedHandler);
                appService.SubscribePVcProjectOrganizerEvent<EventArgs>(PVcProjectOrganizerEventType.PVcApplicationSaved, applicationSavedHandler);
            }

            InitializeEditor();
        }

        /// <summary>
        /// Public so the editor can be reloaded: it pulls the session from the service, normalizes
        /// the timeout, refreshes the WPF controls and rebuilds the grid from scratch.
        /// </summary>
        public void InitializeEditor()
        {
            if (m_Service != null)
            {
                m_Service.GetSecuritySession(ref m_SecuritySession);

                // A negative timeout becomes 0, which matches the Disabled entry.
                m_SecuritySession.SessionTimeout = m_SecuritySession.SessionTimeout < 0 ? 0 : m_SecuritySession.SessionTimeout;
                // A timeout that is not in the list is rounded up to the next listed value. For
                // example, 420000 (7 minutes) becomes 600000. For 2000000, no value is larger,
                // FirstOrDefault returns 0 and the last entry, 1800000, is used. A real result of
                // 0 cannot occur here because a match must be greater than a value that is at
                // least 0, so 0 only ever means "none found".
                if (!m_IdleTimeoutLengthList.Select(x => x.Value).Contains(m_SecuritySession.SessionTimeout))
                {
                    int iNextAvailableIdleTimeoutLen = m_IdleTimeoutLengthList.Select(x => x.Value).FirstOrDefault(y => y > m_SecuritySession.SessionTimeout);
                    m_SecuritySession.SessionTimeout = (iNextAvailableIdleTimeoutLen == 0) ?
                        m_IdleTimeoutLengthList.Select(x => x.Value).Last() : iNextAvailableIdleTimeoutLen;
                    // The adjusted value is written back so the service holds the same value the
                    // combo box will show.
                    m_Service.SetSecuritySessionProperty("SessionTimeout", m_SecuritySession.SessionTimeout);
                }
            }

            // UpdateUI runs under m_Initializing, so setting the combo box here does not send the
            // value to the service again.
            UpdateUI();

            InitializeUserGridView();
        }

        /// <summary>
        /// Rebuilds all columns. Their order is relied on elsewhere: index 0 is the user name, 1
        /// the password reset button, 2 password modifiable, and then one column per right.
        /// CellClick uses index 1, the dirty-state handler commits for indices above 1, and
        /// InitUserGridViewRow0 locks indices 0 to 3.
        /// </summary>
        private void InitializeUserGridView()
        {
            m_UserGridView.Columns.Clear();
            m_UserGridView.AutoGenerateColumns = false;
            m_UserGridView.AllowUserToDeleteRows = false;
            m_UserGridView.AllowUserToAddRows = false;
            // The grid is unbound so the columns can be rebuilt; with AutoGenerateColumns off,
            // only the columns added below appear once it is rebound.
            m_UserGridView.DataSource = null;

            // Called before Rights and Users are read below.
            UserRightsVM.Initialize();

            DataGridViewTextBoxColumn UserCol = new DataGridViewTextBoxColumn();
            UserCol.HeaderText = PVcSettingsPkgStrRes.User;
            UserCol.DataPropertyName = "Name";
            UserCol.MaxInputLength = UserRightsVM.USER_NAME_MAXLENGTH;
            UserCol.Width = 100;
            UserCol.MinimumWidth = 100;
            UserCol.Frozen = true;
            UserCol.SortMode = DataGridViewColumnSortMode.NotSortable;
            m_UserGridView.Columns.Add(UserCol);

            DataGridViewDisableButtonColumn PwdResetCol = new DataGridViewDisableButtonColumn();
            PwdResetCol.HeaderText = PVcSettingsPkgStrRes.PasswordReset;
            PwdResetCol.Width = 155;
            PwdResetCol.MinimumWidth = 110;
            PwdResetCol.CellTemplate = new DataGridViewDisableButtonCell();
            m_UserGridView.Columns.Add(PwdResetCol);

            DataGridViewDisableCheckBoxColumn PwdModCol = new DataGridViewDisableCheckBoxColumn();
            PwdModCol.HeaderText = PVcSettingsPkgStrRes.PasswordModifiable;
            PwdModCol.DataPropertyName = "PasswordModifiable";
            PwdModCol.Width = 155;
            PwdModCol.MinimumWidth = 140;
            PwdModCol.CellTemplate = new DataGridViewDisableCheckBoxCell();
            m_UserGridView.Columns.Add(PwdModCol);

            // Each right's key becomes the header text and its value the bound property name.
            foreach (KeyValuePair<string, string> right in UserRightsVM.Rights)
            {
                // The DESIGN right gets a localized header, a cell that can be disabled, and no
                // tag. It therefore never counts as a deletable right, and InitUserGridViewRow0
                // can disable it when it falls at index 3. Every other right gets an
                // editable-header checkbox column with the rights tag.
                if (right.Key == "DESIGN")
                {
                    DataGridViewDisableCheckBoxColumn Col = new DataGridViewDisableCheckBoxColumn();
                    Col.HeaderText = PVcSettingsPkgStrRes.DesignRights;
                    Col.DataPropertyName = right.Value;
                    Col.Width = RIGHTS_DEFAULT_COL_WIDTH;
                    Col.MinimumWidth = RIGHTS_DEFAULT_COL_WIDTH;
                    Col.CellTemplate = new DataGridViewDisableCheckBoxCell();

                    m_UserGridView.Columns.Add(Col);
                }
                else
                {
                    DataGridViewEditableCheckBoxColumn Col = new DataGridViewEditableCheckBoxColumn();
                    Col.HeaderText = right.Key;
                    Col.DataPropertyName = right.Value;
                    Col.Width = RIGHTS_DEFAULT_COL_WIDTH;
                    Col.MinimumWidth = RIGHTS_DEFAULT_COL_WIDTH;
                    Col.Tag = m_userRightColTag;

                    m_UserGridView.Columns.Add(Col);
                }
            }

            // The grid is bound only after all columns exist, so each column's DataPropertyName
            // attaches to the bound items.
            m_UserGridView.DataSource = UserRightsVM.Users;

            InitUserGridViewRow0();
        }

        /// <summary>
        /// Locks the permanent first row by making cells 0 to 3 read-only. The reset button,
        /// password modifiable and fourth cells are also greyed when they have the disable-capable
        /// cell types; a cell of another type fails the as cast and gets only ReadOnly. The code
        /// needs at least one row and four columns to index into.
        /// </summary>
        private void InitUserGridViewRow0()
        {
            //Permanent users
            for (int i = 0; i < 4; i++)
            {
                m_UserGridView.Rows[0].Cells[i].ReadOnly = true;
            }
            var userRowCell = m_UserGridView.Rows[0].Cells[1] as DataGridViewDisableButtonCell;
            if (userRowCell != null)
            {
                // Besides being greyed, row 0's reset button is also skipped by CellClick, which
                // only reacts to rows above 0.
                userRowCell.Enabled = false;
            }
            var pwdRowCell = m_UserGridView.Rows[0].Cells[2] as DataGridViewDisableCheckBoxCell;
            if (pwdRowCell != null)
            {
                pwdRowCell.Enabled = false;
            }
            // Cell 3 is the DESIGN column only when DESIGN is the first entry in Rights; otherwise
            // the cast gives null and the cell is only made read-only.
            var designCell = m_UserGridView.Rows[0].Cells[3] as DataGridViewDisableCheckBoxCell;
            if (designCell != null)
            {
                designCell.Enabled = false;
            }
        }

        /// <summary>
        /// Copies every field of m_SecuritySession into the WPF controls while m_Initializing is
        /// set. The settings handlers also call it after a rejected change to put the controls
        /// back.
        /// </summary>
        private void UpdateUI()
        {
            m_Initializing = true;
            // Any exception from setting SelectedValue is ignored, so the remaining controls are
            // still refreshed.
            try
            {
                m_IdleTimeoutLenCboBox.SelectedValue = m_SecuritySession.SessionTimeout;
            }
            catch(Exception)
            {
            }

            if (m_SecuritySession.MaskPasswordEntry)
            {
                m_MaskPwdEntryTrueRdoBtn.IsChecked = true;
            }
            else
            {
                m_MaskPwdEntryFalseRdoBtn.IsChecked = true;
            }            

            if (m_SecuritySession.PreferNumeric)
            {
               m_NumKeypadRdoBtn.IsChecked = true;
            }
            else
            {
                m_AlphaNumKeypadRdoBtn.IsChecked = true;
            }

            // The check box shows the session's design-environment setting.
            m_DesignEnvSecureChkBox.IsChecked = m_SecuritySession.DesignEnvironmentSecure;
            
            //Reject Empty Password is only available to PV800 applications.
            if (IsPV800App())
            {
               
                // The reject buttons show the inverse of AllowEmptyPwd: if empty passwords are
                // allowed, the false button is checked.
                m_RejectEmptyPwdLabel.IsEnabled = true;
                m_RejectEmptyPwdTrueRdoBtn.IsEnabled = true;
                m_RejectEmptyPwdTrueRdoBtn.IsChecked = !m_SecuritySession.AllowEmptyPwd;
                m_RejectEmptyPwdFalseRdoBtn.IsEnabled = true;
                m_RejectEmptyPwdFalseRdoBtn.IsChecked = m_SecuritySession.AllowEmptyPwd;
            }
            //Disable the accept/reject radio buttons.
            else
            {
                // For any other series, both reject buttons and their label are disabled and both
                // buttons are unchecked, so neither shows a value.
                m_RejectEmptyPwdLabel.IsEnabled = false;
                m_RejectEmptyPwdTrueRdoBtn.IsEnabled = false;
                m_RejectEmptyPwdTrueRdoBtn.IsChecked = false;
                m_RejectEmptyPwdFalseRdoBtn.IsEnabled = false;
                m_RejectEmptyPwdFalseRdoBtn.IsChecked = false;
            }
            m_Initializing = false;
        }

        /// <summary>
        /// Asks the global data service for the current application series. A missing service or
        /// any exception leaves the series at 0.
        /// </summary>
        private bool IsPV800App()
        {
            int appSeries = 0;
            try
            {
                IPVcGlobalDataService globalDataWS = Package.GetGlobalService(typeof(SPVcGlobalDataService)) as IPVcGlobalDataService;
                if(globalDataWS != null)
                {
                    globalDataWS.GetCurrentApplicationSeries(ref appSeries);
                }
               
            }
            catch(Exception)
            {
                appSeries = 0;
            }

            // Returns true only when the reported series equals 1.
            return (1 == appSeries); 
        }

        /// <summary>
        /// The dialog receives the current Users collection; the user is added only when the dialog
        /// returns OK, and the dialog is disposed in either case.
        /// </summary>
        private void m_AddUserButton_Click(object sender, EventArgs e)
        {
            AddUserDialog userDialog = new AddUserDialog(UserRightsVM.Users);
            if (userDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                UserRightsVM.AddUser(userDialog.UserName, userDialog.Password, userDialog.IsPasswordModifiable);
            }
            userDialog.Dispose();
        }

        /// <summary>
        /// After confirmation, removes the bound VMUser of each selected row through the view
        /// model.
        /// </summary>
        private void m_DeleteUsersButton_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(PVcSettingsPkgStrRes.ConfirmDeleteUsers, PVcSettingsPkgStrRes.Confirm,
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                foreach (DataGridViewRow dgv in m_UserGridView.SelectedRows)
                {
                    VMUser deletedUser = (VMUser)dgv.DataBoundItem;
                    UserRightsVM.RemoveUser(deletedUser);
                }
            }
        }

        /// <summary>
        /// UserRightsVM chooses the header and property name and returns false when no right is
        /// added. The grid is unbound before the column is added and then rebound, so the new
        /// column binds to its property. Rebinding recreates the rows, which is why the row 0 lock
        /// is applied again. Finally the view scrolls to the new column and opens its header text
        /// box so the user can name the right at once.
        /// </summary>
        private void m_AddRightButton_Click(object sender, EventArgs e)
        {
            string colHeaderName, dataPropertyName;
            if (UserRightsVM.AddRight(out colHeaderName, out dataPropertyName))
            {
                m_UserGridView.DataSource = null;
                DataGridViewEditableCheckBoxColumn newRight = new DataGridViewEditableCheckBoxColumn();
                newRight.HeaderText = colHeaderName;
                newRight.DataPropertyName = dataPropertyName;
                newRight.Width = RIGHTS_DEFAULT_COL_WIDTH;
                newRight.MinimumWidth = RIGHTS_DEFAULT_COL_WIDTH;
                newRight.Tag = m_userRightColTag;

                int addedColIndex = m_UserGridView.Columns.Add(newRight);

                m_UserGridView.DataSource = UserRightsVM.Users;

                InitUserGridViewRow0();

                EditableDataGridViewColumnHeaderCell headerCell = m_UserGridView.Columns[addedColIndex].HeaderCell
                            as EditableDataGridViewColumnHeaderCell;
                if (headerCell != null)
                {
                    m_UserGridView.FirstDisplayedScrollingColumnIndex = addedColIndex;
                    headerCell.ShowHeaderTextBox();
                }
            }
        }

        /// <summary>
        /// After confirmation, each selected column is removed only if it has the rights tag and
        /// RemoveRight accepts its header text. UpdateUserRights then runs once, and only if at
        /// least one column was removed.
        /// </summary>
        private void m_DeleteRightButton_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(PVcSettingsPkgStrRes.ConfirmDeleteRights, PVcSettingsPkgStrRes.Confirm,
                 MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                bool IsRemoved = false;
                foreach (DataGridViewColumn column in m_UserGridView.SelectedColumns)
                {
                    string tag = column.Tag as string;
                    if (tag != null && string.CompareOrdinal(tag, m_userRightColTag) == 0
                        && UserRightsVM.RemoveRight(column.HeaderText))
                    {
                        m_UserGridView.Columns.Remove(column);
                        IsRemoved = true;
                    }
                }
                if (IsRemoved)
                {
                    UserRightsVM.UpdateUserRights();
                }
            }

        }

        /// <summary>
        /// Add Right stays enabled while the number of rights is at most MAX_RIGHTS; the check runs
        /// on every column removal and addition, including each column added in
        /// InitializeUserGridView.
        /// </summary>
        private void m_UserGridView_ColumnRemoved(object sender, DataGridViewColumnEventArgs e)
        {
            m_AddRightButton.Enabled = (UserRightsVM.Rights.Count <= UserRightsVM.MAX_RIGHTS);
        }

        private void m_UserGridView_ColumnAdded(object sender, DataGridViewColumnEventArgs e)
        {
            m_AddRightButton.Enabled = (UserRightsVM.Rights.Count <= UserRightsVM.MAX_RIGHTS);
        }

        /// <summary>
        /// One grid serves both kinds of deletion. A click on a row header, with column -1 and a
        /// row of 0 or more, switches to row selection for deleting users. A click on a column
        /// header, with row -1, switches to column selection for deleting rights. Clicks on cells
        /// or on the top-left corner leave the mode unchanged.
        /// </summary>
        private void m_UserGridView_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            DataGridView.HitTestInfo hit = m_UserGridView.HitTest(e.X, e.Y);
            if (hit.ColumnIndex == -1 && hit.RowIndex >= 0)
            {
                if (m_UserGridView.SelectionMode != DataGridViewSelectionMode.RowHeaderSelect)
                {
                    m_UserGridView.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
                }
            }
            else if (hit.RowIndex == -1 && hit.ColumnIndex >= 0)
            {
                if (m_UserGridView.SelectionMode != DataGridViewSelectionMode.ColumnHeaderSelect)
                {
                    m_UserGridView.SelectionMode = DataGridViewSelectionMode.ColumnHeaderSelect;
                }
            }
        }

        /// <summary>
        /// Rows.Count includes the permanent row 0, and AllowUserToAddRows is off, so no
        /// placeholder row is counted; Add User stays enabled while that count is at most
        /// MAX_USERS.
        /// </summary>
        private void m_UserGridView_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            m_AddUserButton.Enabled = (m_UserGridView.Rows.Count <= UserRightsVM.MAX_USERS);
        }

        private void m_UserGridView_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            m_AddUserButton.Enabled = (m_UserGridView.Rows.Count <= UserRightsVM.MAX_USERS);
        }

        /// <summary>
        /// Delete Users is enabled for two or more selected rows, or for a single selected row
        /// other than row 0, so row 0 alone can never be deleted. Delete Right is enabled when any
        /// selected column carries the rights tag.
        /// </summary>
        private void m_UserGridView_SelectionChanged(object sender, EventArgs e)
        {
            if (m_UserGridView.SelectedRows.Count >= 2)
            {
                m_DeleteUsersButton.Enabled = true;
            }
            else if(m_UserGridView.SelectedRows.Count == 1 
                && !m_UserGridView.SelectedRows.Contains(m_UserGridView.Rows[0]))
            {
                m_DeleteUsersButton.Enabled = true;
            }
            else
            {
                m_DeleteUsersButton.Enabled = false;
            }

            bool IsRightSelected = false;
            foreach (DataGridViewColumn col in m_UserGridView.SelectedColumns)
            {
                string tag = col.Tag as string;
                if (tag != null && string.CompareOrdinal(tag, m_userRightColTag) == 0)
                {
                    IsRightSelected = true;
                    break;
                }
            }
            m_DeleteRightButton.Enabled = IsRightSelected;
        }

        /// <summary>
        /// Only the password reset column (index 1) reacts, and RowIndex above 0 excludes both the
        /// header row (-1) and the permanent row 0. On OK, the new password is applied by user Id,
        /// a failure shows an error box, and the dialog is disposed.
        /// </summary>
        private void m_UserGridView_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == 1 && e.RowIndex > 0)
            {
                VMUser curUser = m_UserGridView.Rows[e.RowIndex].DataBoundItem as VMUser;
                if (curUser != null)
                {
                    ResetPasswordDialog rpDlg = new ResetPasswordDialog(curUser.Name);
                    if (rpDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        if (!UserRightsVM.ResetUserPassword(curUser.Id, rpDlg.Password))
                        {
                            MessageBox.Show(PVcSettingsPkgStrRes.ResetPasswordFailed,
                                PVcSettingsPkgStrRes.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    rpDlg.Dispose();
                }
            }
        }

        /// <summary>
        /// For columns above index 1, the checkbox and rights columns, the edit is committed as
        /// soon as the cell becomes dirty, so a toggle updates the bound user at once instead of
        /// when the cell loses focus. Name edits in column 0 are still committed normally.
        /// </summary>
        private void m_UserGridView_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            DataGridViewCell cell = m_UserGridView.CurrentCell;
            if (cell.ColumnIndex > 1
                && m_UserGridView.IsCurrentCellDirty)
            {
                m_UserGridView.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        //Handling applicaton close event.
        private void OnApplicationClosed(object sender, EventArgs args)
        {
            CleanupDirtyGridData();
        }

        //Handling application save event
        private void OnApplicationSaved(object sender, EventArgs args)
        {
            CleanupDirtyGridData();
        }

        /// <summary>
        /// An edit that is still pending is reverted by CancelEdit, and EndEdit then leaves edit
        /// mode, so a close or save never sees partial input. Checkbox changes are already
        /// committed, so this mainly affects a name being typed.
        /// </summary>
        private void CleanupDirtyGridData()
        {
            if (m_UserGridView.IsCurrentCellDirty)
            {
                m_UserGridView.CancelEdit();
                m_UserGridView.EndEdit();
            }
        }

        /// <summary>
        /// Replaces the table panels created by the field initializers, creates the grid and
        /// buttons, and attaches every grid and button handler. Both panels are added to
        /// WinformPanel, the panel hosted by windowsFormsHost1.
        /// </summary>
        private void InitalizeWinformComponent() {
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.tableLayoutPanel2 = new TableLayoutPanel();
            this.m_AddUserButton = new System.Windows.Forms.Button();
            m_DeleteUsersButton = new System.Windows.Forms.Button();
            m_AddRightButton = new System.Windows.Forms.Button();
            m_DeleteRightButton = new System.Windows.Forms.Button();
            m_DefaultUsersMsg = new Label();
            m_UserGridView = new DataGridView();
            m_UserGridView.AllowUserToResizeRows = false;
            this.m_UserGridView.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.m_UserGridView_CellClick);
            this.m_UserGridView.SelectionChanged += new System.EventHandler(this.m_UserGridView_SelectionChanged);
            this.m_UserGridView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_UserGridView_MouseDown);
            this.m_UserGridView.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.m_UserGridView_RowsAdded);
            this.m_UserGridView.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler(this.m_UserGridView_RowsRemoved);
            this.m_UserGridView.ColumnAdded += new System.Windows.Forms.DataGridViewColumnEventHandler(this.m_UserGridView_ColumnAdded);
            this.m_UserGridView.ColumnRemoved += new System.Windows.Forms.DataGridViewColumnEventHandler(this.m_UserGridView_ColumnRemoved);
            this.m_UserGridView.CurrentCellDirtyStateChanged += new System.EventHandler(this.m_UserGridView_CurrentCellDirtyStateChanged);
            // AddUser
            this.m_AddUserButton.Text = PVcSettingsPkgStrRes.AddUser;
            // DeleteUsers
            this.m_DeleteUsersButton.Text = PVcSettingsPkgStrRes.DeleteUsers;
            // AddRight
            this.m_AddRightButton.Text = PVcSettingsPkgStrRes.AddRight;
            // DeleteRight
            this.m_DeleteRightButton.Text = PVcSettingsPkgStrRes.DeleteRight;
            // DefaultUsersMsg
            m_DefaultUsersMsg.Text = PVcSettingsPkgStrRes.DefaultUsers;
            m_DefaultUsersMsg.AutoSize = true;
            m_DefaultUsersMsg.Margin = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.m_AddUserButton.AutoSize = true;
            this.m_DeleteUsersButton.AutoSize = true;
            this.m_AddRightButton.AutoSize = true;
            this.m_DeleteRightButton.AutoSize = true;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 46);
            this.tableLayoutPanel1.Height = 35;
            this.tableLayoutPanel2.Height = 200;
            this.m_UserGridView.Height = 175;

            this.m_AddUserButton.Click += new System.EventHandler(this.m_AddUserButton_Click);
            this.m_DeleteUsersButton.Click += new System.EventHandler(this.m_DeleteUsersButton_Click);
            this.m_AddRightButton.Click += new System.EventHandler(this.m_AddRightButton_Click);
            this.m_DeleteRightButton.Click += new System.EventHandler(this.m_DeleteRightButton_Click);

            this.tableLayoutPanel1.Controls.Add(this.m_AddUserButton, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_DeleteUsersButton, 1, 0);
            // The button row uses columns 0, 1, 3 and 4, leaving column 2 empty between the user
            // buttons and the rights buttons.
            this.tableLayoutPanel1.Controls.Add(this.m_AddRightButton, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_DeleteRightButton, 4, 0);
            this.tableLayoutPanel2.Controls.Add(this.m_UserGridView);
            this.tableLayoutPanel2.Controls.Add(this.m_DefaultUsersMsg);
            this.WinformPanel.Controls.Add(this.tableLayoutPanel1);
            this.WinformPanel.Controls.Add(this.tableLayoutPanel2);


        }

        /// <summary>
        /// Sends the chosen timeout to the service, for example 600000 for 10 minutes. On success
        /// it is stored in the session; if the service is missing or rejects it, UpdateUI puts the
        /// combo box back on the stored value.
        /// </summary>
        private void m_IdleTimeoutLenCboBox_SelectionChanged(object sender, Controls.SelectionChangedEventArgs e)
        {
            if (!m_Initializing)
            {
                int newIdleTimeoutLen = (int)m_IdleTimeoutLenCboBox.SelectedValue;

                if (m_Service != null && m_Service.SetSecuritySessionProperty("SessionTimeout", newIdleTimeoutLen))
                {
                    m_SecuritySession.SessionTimeout = newIdleTimeoutLen;
                }
                else
                {
                    UpdateUI();
                }
            }
        }

        /// <summary>
        /// Masks password entry. The local session is updated only after the service accepts the
        /// change; otherwise the radio buttons are restored.
        /// </summary>
        private void m_MaskPwdEntryTrueRdoBtn_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (!m_Initializing)
            {
                if (m_Service != null && m_Service.SetSecuritySessionProperty("MaskPasswordEntry", true))
                {
                    m_SecuritySession.MaskPasswordEntry = true;
                }
                else
                {
                    UpdateUI();
                }
            }
        }

        /// <summary>
        /// Chooses the alphanumeric keypad by setting PreferNumeric to false, using the same
        /// accept-or-restore pattern.
        /// </summary>
        private void m_AlphaNumKeypadRdoBtn_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (!m_Initializing)
            {
                if (m_Service != null && m_Service.SetSecuritySessionProperty("PreferNumeric", false))
                {
                    m_SecuritySession.PreferNumeric = false;
                }
                else
                {
                    UpdateUI();
                }
            }
        }

        /// <summary>
        /// Sends the design-environment setting to the security manager. Only after it accepts does
        /// the session change and the project organizer receive the same value through
        /// SetApplicationSecure; otherwise the check box is restored.
        /// </summary>
        private void m_DesignEnvSecureChkBox_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (!m_Initializing)
            {
                // IsChecked is a nullable bool, so an indeterminate state counts as false.
                bool newSetting = (m_DesignEnvSecureChkBox.IsChecked == true);

                if (m_Service != null && m_Service.SetSecuritySessionProperty("DesignEnvironmentSecure", newSetting))
                {
                    m_SecuritySession.DesignEnvironmentSecure = newSetting;
                    IPVcPrjOrgService appService = Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
                    if (appService != null)
                    {
                        appService.SetApplicationSecure(newSetting);
                    }
                }
                else
                {
                    UpdateUI();
                }
            }
        }

        /// <summary>
        /// Turns password masking off, using the same accept-or-restore pattern as the true button.
        /// </summary>
        private void m_MaskPwdEntryFalseRdoBtn_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (!m_Initializing)
            {
                if (m_Service != null && m_Service.SetSecuritySessionProperty("MaskPasswordEntry", false))
                {
                    m_SecuritySession.MaskPasswordEntry = false;
                }
                else
                {
                    UpdateUI();
                }
            }
        }

        /// <summary>
        /// Chooses the numeric keypad by setting PreferNumeric to true, using the same
        /// accept-or-restore pattern.
        /// </summary>
        private void m_NumKeypadRdoBtn_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (!m_Initializing)
            {
                if (m_Service != null && m_Service.SetSecuritySessionProperty("PreferNumeric", true))
                {
                    m_SecuritySession.PreferNumeric = true;
                }
                else
                {
                    UpdateUI();
                }
            }
        }

        /// <summary>
        /// Sizes the WinForms content to the host grid, with the panels 20 smaller and the grid 25
        /// smaller. For example, an ActualWidth of 800 gives a host and panel of 800, table panels
        /// of 780 and a grid of 775.
        /// </summary>
        private void Host_Grid_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
        {
            this.windowsFormsHost1.Width = (int)Host_Grid.ActualWidth;
            this.WinformPanel.Width = (int)Host_Grid.ActualWidth;
            this.tableLayoutPanel1.Width = (int)Host_Grid.ActualWidth - 20;
            this.tableLayoutPanel2.Width = (int)Host_Grid.ActualWidth - 20;
            this.m_UserGridView.Width = (int)Host_Grid.ActualWidth - 25;
        }

        /// <summary>
        /// Loaded can fire more than once for a WPF control, so the row 0 lock is applied again
        /// each time.
        /// </summary>
        private void UserControl_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            if (m_UserGridView != null)
            {
                InitUserGridViewRow0();
            }
        }
        /// <summary>
        /// Disposes the WinForms controls, the host and the hosted panel when called with true;
        /// false does nothing.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (tableLayoutPanel1 != null)
                {
                    tableLayoutPanel1.Dispose();
                }
                if (tableLayoutPanel2 != null)
                {
                    tableLayoutPanel2.Dispose();
                }
                if (m_UserGridView != null)
                {
                    m_UserGridView.Dispose();
                }
                if (m_AddRightButton != null)
                {
                    m_AddRightButton.Dispose();
                }
                if (m_DeleteRightButton != null)
                {
                    m_DeleteRightButton.Dispose();
                }
                if (m_DeleteUsersButton != null)
                {
                    m_DeleteUsersButton.Dispose();
                }
                if (m_AddUserButton != null)
                {
                    m_AddUserButton.Dispose();
                }
                if (m_DefaultUsersMsg != null)
                {
                    m_DefaultUsersMsg.Dispose();
                }
                if (windowsFormsHost1 != null)
                {
                    windowsFormsHost1.Dispose();
                }
                if (WinformPanel != null)
                {
                    WinformPanel.Dispose();
                }
            }
            
            
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Rejecting empty passwords means AllowEmptyPwd is false, so the value passed is the
        /// inverse of the button's meaning.
        /// </summary>
        private void m_RejectEmptyPwdTrueRdoBtn_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            SetAcceptEmptyPwd(false);
        }

        private void m_RejectEmptyPwdFalseRdoBtn_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            SetAcceptEmptyPwd(true);
        }

        /// <summary>
        /// Skipped while m_Initializing is set. Otherwise it sends AllowEmptyPwd to the service,
        /// stores the value on success, and calls UpdateUI to restore both radio buttons on failure
        /// or when there is no service.
        /// </summary>
        private void SetAcceptEmptyPwd(bool isAccept)
        {
            if(m_Initializing)
            {
                return;
            }

            if (m_Service != null && m_Service.SetSecuritySessionProperty("AllowEmptyPwd", isAccept))
            {
                m_SecuritySession.AllowEmptyPwd = isAccept;
            }
            else
            {
                UpdateUI();
            }
        }
    }
}
