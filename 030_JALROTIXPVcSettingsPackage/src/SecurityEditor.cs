/*
 * Hosts the security settings page: it shows the security session's idle-timeout,
 * password-masking, keypad and design-security options, plus a user grid with one checkbox column
 * per right. The constructor builds the timeout list, wires events and subscribes to
 * project-organizer save and close events; InitializeEditor then loads and normalizes the session,
 * pushes it into the controls and builds the grid. Each option handler writes one named property
 * through the security manager service and copies it into m_SecuritySession only when the service
 * accepts it; otherwise UpdateUI puts the controls back. The m_Initializing flag keeps UpdateUI's
 * own control changes from being sent back to the service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Microsoft.VisualStudio.Shell;

using JALROTIX.CommonLibrary.Runtime.SecurityManager;
using JALROTIX.PVcBridgePackage.Interfaces;
using JALROTIX.PVcBridgePackage.Interfaces.PVcSecurityManager;
using JALROTIX.PVcPrjOrgPackage.Interfaces;
using JALROTIX.PVcSettingsPackage.Security;
using JALROTIX.PVcSettingsPackage.Security.DataGridView;
using JALROTIX.PVcSettingsPackage.Security.VM;


namespace JALROTIX.PVcSettingsPackage
{
    /// <summary>
    /// セキュリティエディタUI
    /// </summary>
    public partial class SecurityEditor : UserControl
    {
        /// <summary>
        /// One idle-timeout choice for the combo box, which binds to it through the property names
        /// "Display" and "Value", so renaming either property breaks that binding.
        /// </summary>
        private class IdleTimeoutLength
        {
            public IdleTimeoutLength(string display, int value)
            {
                Display = display;
                Value = value;
            }

            public string Display { get; set; }
            public int Value { get; set; }            
        }


        #region 定数
        /// <summary>
        /// 権限項目の仮置き幅
        /// </summary>
        private const int RIGHTS_DEFAULT_COL_WIDTH = 90;

        #endregion

        #region メンバー変数
        /// <summary>
        /// セキュリティマネージャサービス
        /// </summary>
        private readonly IPVcSecurityManager m_Service;

        /// <summary>
        /// 初期化中フラグ
        /// </summary>
        private bool m_Initializing;
        #endregion

        #region プロパティ

        /// <summary>
        /// セキュリティセッション
        /// </summary>
        private SecuritySession m_SecuritySession;

        /// <summary>
        /// ユーザー名列挙タグ
        /// </summary>
        private readonly string USER_RIGHT_COL_TAG = "UR_TAG";

        /// <summary>
        /// Kept in ascending order of Value with 0 first; InitializeEditor depends on this to round
        /// an unlisted timeout up and to use Last() as the largest value.
        /// </summary>
        private readonly List<IdleTimeoutLength> m_IdleTimeoutLengthList;
        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SecurityEditor()
        {
            // 初期化を開始します
            m_Initializing = true;

            // コンポーネントを初期化します
            InitializeComponent();

            // 連携モジュールを実体化します
            m_Service = Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcSecurityManager;

            // セキュリティセッションを実体化します
            m_SecuritySession = new SecuritySession();

            // アイドルタイムアウト期間リストを作成します
            m_IdleTimeoutLengthList = new List<IdleTimeoutLength>
            {
                new IdleTimeoutLength(PVcSettingsPkgStrRes.Disabled, 0),
                new IdleTimeoutLength(PVcSettingsPkgStrRes.Minutes5, 300000),
                new IdleTimeoutLength(PVcSettingsPkgStrRes.Minutes10, 600000),
                new IdleTimeoutLength(PVcSettingsPkgStrRes.Minutes15, 900000),
                new IdleTimeoutLength(PVcSettingsPkgStrRes.Minutes20, 1200000),
                new IdleTimeoutLength(PVcSettingsPkgStrRes.Minutes25, 1500000),
                new IdleTimeoutLength(PVcSettingsPkgStrRes.Minutes30, 1800000)
            };

            // DataSource is set before the SelectedIndexChanged handler is attached, so the
            // selection changes caused by binding cannot reach the service.
            m_IdleTimeoutLenCboBox.DataSource = m_IdleTimeoutLengthList;
            m_IdleTimeoutLenCboBox.DisplayMember = "Display";
            m_IdleTimeoutLenCboBox.ValueMember = "Value";
            // Values pair with the labels as milliseconds: for example 300000 / 60000 = 5 minutes.
            m_IdleTimeoutLenCboBox.SelectedIndexChanged += m_IdleTimeoutLenCboBox_SelectedIndexChanged;

            // イベントハンドラを登録する
            m_MaskPwdEntryTrueRdoBtn.CheckedChanged += m_MaskPwdEntryTrueRdoBtn_CheckedChanged;
            // Only one radio button of each pair has a handler; in a shared container, checking
            // either button unchecks the other, so the handler sees both transitions.
            m_NumKeypadRdoBtn.CheckedChanged += m_NumKeypadRdoBtn_CheckedChanged;
            m_DesignEnvSecureChkBox.CheckedChanged += m_DesignEnvSecureChkBox_CheckedChanged;

            // 初期化を終了します
            m_Initializing = false;


            // The grid events below keep the Add, Delete User and Delete Right buttons in step
            // with the row count, the rights count and the current selection.
            m_UserGridView.AllowUserToResizeRows = false;
            m_UserGridView.CellClick += m_UserGridView_CellClick;
            m_UserGridView.SelectionChanged += m_UserGridView_SelectionChanged;
            m_UserGridView.MouseDown += m_UserGridView_MouseDown;
            m_UserGridView.RowsAdded += m_UserGridView_RowsAdded;
            m_UserGridView.RowsRemoved += m_UserGridView_RowsRemoved;
            m_UserGridView.ColumnAdded += m_UserGridView_ColumnAdded;
            m_UserGridView.ColumnRemoved += m_UserGridView_ColumnRemoved;
            m_UserGridView.CurrentCellDirtyStateChanged += m_UserGridView_CurrentCellDirtyStateChanged;


            // プロジェクトオーガナイザサービスを取得する
            IPVcPrjOrgService service = Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;

            // プロジェクトオーガナイザが存在していれば
            if (service != null)
            {
                // アプリケーションが閉じられたイベントに紐付ける
                EventHandler<EventArgs> closedHandler = OnApplicationClosed;
                // With no project organizer service, neither subscription is made and unfinished
                // cell edits are not cleaned up on save or close.
                service.SubscribePVcProjectOrganizerEvent(PVcProjectOrganizerEventType.PVcApplicationClosed, closedHandler);

                // アプリケーションが保存されたイベントに紐付ける
                EventHandler<EventArgs> savedHandler = OnApplicationSaved;
                service.SubscribePVcProjectOrganizerEvent(PVcProjectOrganizerEventType.PVcApplicationSaved, savedHandler);
            }
        }


        /// <summary>
        /// アプリケーションが閉じられたイベントが発生したときに呼ばれる
        /// </summary>
        /// <param name="sender">送ってきたオブジェクト</param>
        /// <param name="args">イベント引数</param>
        private void OnApplicationClosed(object sender, EventArgs args)
        {
            // Drops any pending cell edit before the application closes.
            CleanupDirtyGridData();
        }

        /// <summary>
        /// アプリケーションが保存されたイベントが発生したときに呼ばれる
        /// </summary>
        /// <param name="sender">送ってきたオブジェクト</param>
        /// <param name="args">イベント引数</param>
        private void OnApplicationSaved(object sender, EventArgs args)
        {
            // Drops any pending cell edit so that a half-edited cell is not in the middle of
            // editing when the application is saved.
            CleanupDirtyGridData();
        }


        /// <summary>
        /// CancelEdit discards the uncommitted cell value and EndEdit then leaves edit mode, so the
        /// bound user keeps its last committed value instead of the typed one.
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
        /// アプリケーション設定エディタを初期化します
        /// </summary>
        public void InitializeEditor()
        {
            // Without the service, the session keeps its constructor defaults and only the UI and
            // grid are initialized.
            if (m_Service != null)
            {
                // Passed by ref, so the service may fill in the existing session or replace the
                // instance that the handlers later modify.
                m_Service.GetSecuritySession(ref m_SecuritySession);

                // 念のためValueを確認し、異常ならデフォルト値を設定する
                m_SecuritySession.SessionTimeout = (m_SecuritySession.SessionTimeout < 0) ? 0 : m_SecuritySession.SessionTimeout;

                // A timeout that is not one of the listed values would leave the combo box with
                // nothing it can select, so it is snapped to a listed value and written back.
                if (m_IdleTimeoutLengthList.Select(x => x.Value).Contains(m_SecuritySession.SessionTimeout) == false)
                {
                    // Picks the first listed value larger than the current one. Because the
                    // timeout is at least 0 here, 0 can never qualify, so 0 means nothing was
                    // larger. Example: 450000 becomes 600000, while 2000000 finds nothing and
                    // falls back to 1800000.
                    int t = m_IdleTimeoutLengthList.Select(x => x.Value).FirstOrDefault(y => y > m_SecuritySession.SessionTimeout);
                    m_SecuritySession.SessionTimeout = t == 0 ? m_IdleTimeoutLengthList.Select(x => x.Value).Last() : t;
                    // Stores the corrected timeout in the service so that it matches what the
                    // combo box will show.
                    m_Service.SetSecuritySessionProperty("SessionTimeout", m_SecuritySession.SessionTimeout);
                }
            }

            // UpdateUI runs before the grid is built, and both depend on the session that was just
            // loaded.
            UpdateUI();

            // Rebuilds the whole grid each time the editor is initialized.
            InitializeUserGridView();
        }

        /// <summary>
        /// Builds the grid columns in a fixed order: 0 user name, 1 password reset, 2 password
        /// modifiable, then one column per right. CellClick, CurrentCellDirtyStateChanged and
        /// InitUserGridViewRow0 rely on these indexes.
        /// </summary>
        private void InitializeUserGridView()
        {
            // Remove all columns and rows.
            m_UserGridView.Columns.Clear();

            // Set DataGridView properties.
            m_UserGridView.AutoGenerateColumns = false;
            // Users are added and removed only through the buttons, never by direct grid editing.
            m_UserGridView.AllowUserToDeleteRows = false;
            m_UserGridView.AllowUserToAddRows = false;


            // Releasing references to currently bound list.
            m_UserGridView.DataSource = null;

            // Must run before UserRightsVM.Rights and UserRightsVM.Users are read below.
            UserRightsVM.Initialize();


            //
            // Username column.
            //
            DataGridViewTextBoxColumn userNameColumn = new DataGridViewTextBoxColumn()
            {
                HeaderText = PVcSettingsPkgStrRes.User,
                DataPropertyName = "Name",
                MaxInputLength = UserRightsVM.USER_NAME_MAXLENGTH,
                Width = 100,
                MinimumWidth = 100,
                Frozen = true,
                SortMode = DataGridViewColumnSortMode.NotSortable
            };

            // Frozen, so the user name stays visible while the right columns scroll horizontally.
            m_UserGridView.Columns.Add(userNameColumn);


            //
            // Password reset column.
            //
            DataGridViewDisableButtonColumn resetPasswordButtonColumn = new DataGridViewDisableButtonColumn()
            {
                HeaderText = PVcSettingsPkgStrRes.PasswordReset,
                Width = 110,
                MinimumWidth = 110,
                // Override cell template with custom column cell.
                CellTemplate = new DataGridViewDisableButtonCell()
            };

            // Has no DataPropertyName, so the column is unbound; clicks on it are handled in
            // CellClick.
            m_UserGridView.Columns.Add(resetPasswordButtonColumn);


            //
            // IsPasswordModifiable column.
            //
            DataGridViewDisableCheckBoxColumn passwordModifiableCheckBox = new DataGridViewDisableCheckBoxColumn()
            {
                HeaderText = PVcSettingsPkgStrRes.PasswordModifiable,
                DataPropertyName = "PasswordModifiable",
                Width = 140,
                MinimumWidth = 140,
                // Override cell template with custom column cell.
                CellTemplate = new DataGridViewDisableCheckBoxCell()
            };

            // Bound to the user's PasswordModifiable property; edits are committed at once by
            // CurrentCellDirtyStateChanged.
            m_UserGridView.Columns.Add(passwordModifiableCheckBox);


            //
            // Generate user right columns.
            //
            foreach (var right in UserRightsVM.Rights)
            {
                // The DESIGN right gets a localized header and the disableable cell type, and no
                // tag, so Delete Right never removes it; every other right gets a header named by
                // its key and the tag that marks it as deletable.
                if (right.Key == "DESIGN")
                {
                    DataGridViewDisableCheckBoxColumn designColumn
                        = new DataGridViewDisableCheckBoxColumn()
                        {
                            HeaderText = PVcSettingsPkgStrRes.DesignRights,
                            DataPropertyName = right.Value,
                            Width = RIGHTS_DEFAULT_COL_WIDTH,
                            MinimumWidth = RIGHTS_DEFAULT_COL_WIDTH,
                            // Override cell template with custom column cell.
                            CellTemplate = new DataGridViewDisableCheckBoxCell()
                        };
                    m_UserGridView.Columns.Add(designColumn);
                }
                else
                {
                    // Tagged with USER_RIGHT_COL_TAG; both the Delete Right button's enabling and
                    // the delete loop look for this tag.
                    DataGridViewEditableCheckBoxColumn rightColumn
                       = new DataGridViewEditableCheckBoxColumn()
                       {
                           HeaderText = right.Key,
                           DataPropertyName = right.Value,
                           Width = RIGHTS_DEFAULT_COL_WIDTH,
                           MinimumWidth = RIGHTS_DEFAULT_COL_WIDTH,
                           Tag = USER_RIGHT_COL_TAG
                       };

                    m_UserGridView.Columns.Add(rightColumn);
                }
            }

            // Bind data to UserGridView.
            m_UserGridView.DataSource = UserRightsVM.Users;

            // Must follow the binding, because row 0 exists only after DataSource is set.
            InitUserGridViewRow0();
        }

        /// <summary>
        /// Disable edit of ADMINISTRATOR
        /// </summary>
        private void InitUserGridViewRow0()
        {
            // Makes cells 0 to 3 of row 0 read-only: name, reset button, modifiable flag and the
            // first right column. At least one bound row is required, or Rows[0] throws.
            for (int i = 0; i < 4; i++)
            {
                // ReadOnly blocks editing, and the Enabled flags below are set as well on the
                // custom cell types.
                m_UserGridView.Rows[0].Cells[i].ReadOnly = true;
            }

            // Overriden DataGridViewCell should be used to disable appropriate cell's ReadOnly property.
            DataGridViewDisableButtonCell resetPasswordButtonCell
                        = m_UserGridView.Rows[0].Cells[1] as DataGridViewDisableButtonCell;

            // The cast yields null when the cell is not of the custom type, so the Enabled flag is
            // then skipped.
            if (resetPasswordButtonCell != null)
            {
                resetPasswordButtonCell.Enabled = false;
            }

            // Column 2 is the password-modifiable column built with
            // DataGridViewDisableCheckBoxCell.
            DataGridViewDisableCheckBoxCell modifiablePasswordCell
                = m_UserGridView.Rows[0].Cells[2] as DataGridViewDisableCheckBoxCell;

            if (modifiablePasswordCell != null)
            {
                modifiablePasswordCell.Enabled = false;
            }

            // Column 3 is the first column generated from Rights; the cast succeeds only if that
            // column uses DataGridViewDisableCheckBoxCell, as the DESIGN column does.
            DataGridViewDisableCheckBoxCell designRightCell
                = m_UserGridView.Rows[0].Cells[3] as DataGridViewDisableCheckBoxCell;

            if (designRightCell != null)
            {
                designRightCell.Enabled = false;
            }
        }

        /// <summary>
        /// 画面表示時に呼び出される処理
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            // ADMINISTRATORのユーザー権限を無効にする
            // Disable edit of ADMINISTRATOR/Reset Password for ADMINISTRATOR
            InitUserGridViewRow0();

            // Row 0 restrictions are applied again at load time, and row 0 must exist by then.
            base.OnLoad(e);
        }


        /// <summary>
        /// Copies the session into the controls. m_Initializing stays true throughout, so the
        /// change handlers this triggers do not write back to the service.
        /// </summary>
        private void UpdateUI()
        {
            // 初期化を開始します
            m_Initializing = true;

            // UI更新
            try
            {
                // Any exception from setting SelectedValue is ignored, so the remaining controls
                // are still updated.
                m_IdleTimeoutLenCboBox.SelectedValue = m_SecuritySession.SessionTimeout;
            }
            catch (Exception)
            {
            }

            // Checking one radio button unchecks its partner, so setting only one button per pair
            // is enough.
            if (m_SecuritySession.MaskPasswordEntry)
            {
                m_MaskPwdEntryTrueRdoBtn.Checked = true;
            }
            else
            {
                m_MaskPwdEntryFalseRdoBtn.Checked = true;
            }

            if (m_SecuritySession.PreferNumeric)
            {
                m_NumKeypadRdoBtn.Checked = true;
            }
            else
            {
                m_AlphaNumKeypadRdoBtn.Checked = true;
            }

            m_DesignEnvSecureChkBox.Checked = m_SecuritySession.DesignEnvironmentSecure;

            // 初期化を終了します
            m_Initializing = false;
        }


        /// <summary>
        /// Sends the newly chosen timeout to the service; on rejection, UpdateUI reselects the
        /// previously accepted value.
        /// </summary>
        private void m_IdleTimeoutLenCboBox_SelectedIndexChanged(Object sender, EventArgs e)
        {
            // Ignores changes made by UpdateUI or the constructor.
            if (m_Initializing == false)
            {
                // セキュリティセッションインスタンスの参照を取得
                SecuritySession session = m_SecuritySession;

                // The cast relies on ValueMember "Value" being an int.
                int timeoutValue         = (int)m_IdleTimeoutLenCboBox.SelectedValue;

                // プロパティ設定
                if (m_Service != null && m_Service.SetSecuritySessionProperty("SessionTimeout", timeoutValue))
                {
                    // session refers to the same object as m_SecuritySession, so the field is
                    // updated here, and only after the service accepted the value.
                    session.SessionTimeout = timeoutValue;
                }
                else
                {
                    // UI更新
                    UpdateUI();
                }
            }
        }

        /// <summary>
        /// Runs for both buttons of the pair, because checking the False button unchecks this one;
        /// Checked then says which button is selected.
        /// </summary>
        private void m_MaskPwdEntryTrueRdoBtn_CheckedChanged(object sender, System.EventArgs e)
        {
            if (m_Initializing == false)
            {
                // セキュリティセッションインスタンスの参照を取得
                SecuritySession session = m_SecuritySession;

                // True when masking is selected, false when the False button took over.
                bool maskedPwdEntry     = m_MaskPwdEntryTrueRdoBtn.Checked;

                // プロパティ設定
                if (m_Service != null && m_Service.SetSecuritySessionProperty("MaskPasswordEntry", maskedPwdEntry))
                {
                    session.MaskPasswordEntry = maskedPwdEntry;
                }
                else
                {
                    // UI更新
                    UpdateUI();
                }
            }
        }

        /// <summary>
        /// Like the masking pair, this fires when either keypad button is chosen, and Checked tells
        /// which one.
        /// </summary>
        private void m_NumKeypadRdoBtn_CheckedChanged(object sender, System.EventArgs e)
        {
            if (m_Initializing == false)
            {
                // セキュリティセッションインスタンスの参照を取得
                SecuritySession session = m_SecuritySession;

                bool numericKeypadMode = m_NumKeypadRdoBtn.Checked;

                // プロパティ設定
                if (m_Service != null && m_Service.SetSecuritySessionProperty("PreferNumeric", numericKeypadMode))
                {
                    session.PreferNumeric = numericKeypadMode;
                }
                else
                {
                    // UI更新
                    UpdateUI();
                }
            }
        }


        /// <summary>
        /// Sends the design-environment security flag to the service and, if it is accepted, also
        /// to the project organizer.
        /// </summary>
        private void m_DesignEnvSecureChkBox_CheckedChanged(Object sender, EventArgs e)
        {
            if (m_Initializing == false)
            {
                // セキュリティセッションインスタンスの参照を取得
                SecuritySession session = m_SecuritySession;

                bool designSecure       = m_DesignEnvSecureChkBox.Checked;

                // プロパティ設定
                if (m_Service != null && m_Service.SetSecuritySessionProperty("DesignEnvironmentSecure", designSecure))
                {
                    // The session is updated before the organizer is told, and only after the
                    // service accepts the change.
                    session.DesignEnvironmentSecure = designSecure;

                    // ソリューションのセキュアモードを変更します
                    IPVcPrjOrgService prjOrgService = Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;

                    if (prjOrgService != null)
                    {
                        // Skipped when no project organizer service is available; the session
                        // change still stands.
                        prjOrgService.SetApplicationSecure(designSecure);
                    }
                }
                else
                {
                    // UI更新
                    UpdateUI();
                }
            }
        }

        /// <summary>
        /// [Add ...] user.
        /// </summary>
        private void m_AddUserButton_Click(object sender, EventArgs e)
        {
            // The dialog receives the current user list; the user is added only when the dialog
            // returns OK.
            AddUserDialog addUserDialog = new AddUserDialog(UserRightsVM.Users);

            if (addUserDialog.ShowDialog() == DialogResult.OK)
            {
                UserRightsVM.AddUser( addUserDialog.UserName,
                                      addUserDialog.Password,
                                      addUserDialog.IsPasswordModifiable );
            }

            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here.
            addUserDialog.Dispose();
        }

        /// <summary>
        /// Removes every selected row's bound user after confirmation. SelectionChanged enables
        /// this button for any selection of two or more rows, including selections that contain row
        /// 0.
        /// </summary>
        private void m_DeleteUsersButton_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(
                PVcSettingsPkgStrRes.ConfirmDeleteUsers,
                PVcSettingsPkgStrRes.Confirm,
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question) == DialogResult.Yes)
            {
                DataGridViewSelectedRowCollection SelectedUsers = m_UserGridView.SelectedRows;

                foreach (DataGridViewRow row in m_UserGridView.SelectedRows)
                {
                    // Requires each selected row to be bound to a VMUser; any other item makes the
                    // cast throw.
                    VMUser deleting = (VMUser)row.DataBoundItem;
                    UserRightsVM.RemoveUser(deleting);
                }
            }
        }

        /// <summary>
        /// AddRight yields the header text and bound property name of the new right; it returns
        /// false when no right was added, and then the grid is left alone.
        /// </summary>
        private void m_AddRightButton_Click(object sender, EventArgs e)
        {
            string rightDisp, rightProp;

            // The grid is unbound, given the new column and rebound, so that the new column binds
            // to rightProp.
            if (UserRightsVM.AddRight(out rightDisp, out rightProp))
            {
                // Releasing references to currently bound list.
                m_UserGridView.DataSource = null;

                DataGridViewEditableCheckBoxColumn rightColumn
                        = new DataGridViewEditableCheckBoxColumn()
                        {
                            HeaderText = rightDisp,
                            DataPropertyName = rightProp,
                            Width = RIGHTS_DEFAULT_COL_WIDTH,
                            MinimumWidth = RIGHTS_DEFAULT_COL_WIDTH,
                            Tag = USER_RIGHT_COL_TAG
                        };

                // Columns.Add returns the new column's index, which is used again after rebinding.
                int columnIndex = m_UserGridView.Columns.Add(rightColumn);

                // Rebinding data to UserGridView once new right added.
                m_UserGridView.DataSource = UserRightsVM.Users;


                // Disable edit of ADMINISTRATOR
                InitUserGridViewRow0();

                // Rebinding rebuilds the rows, so row 0 restrictions are applied again first. The
                // new column is then scrolled into view and ShowHeaderTextBox is called on its
                // header cell when that cell is an EditableDataGridViewColumnHeaderCell.
                EditableDataGridViewColumnHeaderCell editRightColumn
                        = m_UserGridView.Columns[columnIndex].HeaderCell as EditableDataGridViewColumnHeaderCell;

                if (editRightColumn != null)
                {
                    m_UserGridView.FirstDisplayedScrollingColumnIndex = columnIndex;

                    editRightColumn.ShowHeaderTextBox();
                }
            }
        }

        /// <summary>
        /// Deletes the selected right columns after confirmation, but only those tagged
        /// USER_RIGHT_COL_TAG, so the user, reset, modifiable and DESIGN columns are kept.
        /// </summary>
        private void m_DeleteRightButton_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(
                PVcSettingsPkgStrRes.ConfirmDeleteRights,
                PVcSettingsPkgStrRes.Confirm,
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question) == DialogResult.Yes)
            {
                bool isRightsChanged = false;

                foreach (DataGridViewColumn column in m_UserGridView.SelectedColumns)
                {
                    string columnTag = column.Tag as string;

                    if (columnTag != null
                        && String.Compare(columnTag, USER_RIGHT_COL_TAG) == 0)
                    {
                        // The right is looked up by the column's HeaderText, and the column is
                        // removed only when RemoveRight succeeds.
                        if (UserRightsVM.RemoveRight(column.HeaderText))
                        {
                            m_UserGridView.Columns.Remove(column);
                            isRightsChanged = true;
                        }
                    }
                }

                // UpdateUserRights is called once after all removals, and only if at least one
                // removal succeeded.
                if (isRightsChanged)
                {
                    UserRightsVM.UpdateUserRights();
                }
            }
        }

        private void m_UserGridView_ColumnRemoved(object sender, DataGridViewColumnEventArgs e)
        {
            // Add Right stays enabled while the number of rights is at most MAX_RIGHTS.
            m_AddRightButton.Enabled = (UserRightsVM.Rights.Count <= UserRightsVM.MAX_RIGHTS);
        }

        private void m_UserGridView_ColumnAdded(object sender, DataGridViewColumnEventArgs e)
        {
            m_AddRightButton.Enabled = (UserRightsVM.Rights.Count <= UserRightsVM.MAX_RIGHTS);
        }

        /// <summary>
        /// Clicking a row header switches to row selection and clicking a column header switches to
        /// column selection, so whole users or whole rights can be selected for the delete buttons.
        /// The top-left corner cell, where both indexes are -1, changes nothing.
        /// </summary>
        private void m_UserGridView_MouseDown(object sender, MouseEventArgs e)
        {
            DataGridView.HitTestInfo hitTest = m_UserGridView.HitTest(e.X, e.Y);

            // RowSelect.
            if (hitTest.ColumnIndex == -1 && hitTest.RowIndex >= 0)
            {
                if (m_UserGridView.SelectionMode != DataGridViewSelectionMode.RowHeaderSelect)
                {
                    m_UserGridView.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
                }
            }
            // ColumnSelect.
            else if (hitTest.RowIndex == -1 && hitTest.ColumnIndex >= 0)
            {
                if (m_UserGridView.SelectionMode != DataGridViewSelectionMode.ColumnHeaderSelect)
                {
                    m_UserGridView.SelectionMode = DataGridViewSelectionMode.ColumnHeaderSelect;
                }
            }

        }

        private void m_UserGridView_RowsAdded(Object sender, DataGridViewRowsAddedEventArgs e)
        {
            // Add User stays enabled while the row count is at most MAX_USERS. The check runs
            // again on every add and every remove.
            m_AddUserButton.Enabled = (m_UserGridView.Rows.Count <= UserRightsVM.MAX_USERS);
        }

        private void m_UserGridView_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            m_AddUserButton.Enabled = (m_UserGridView.Rows.Count <= UserRightsVM.MAX_USERS);
        }

        /// <summary>
        /// Delete User is enabled for two or more selected rows, or for exactly one row that is not
        /// row 0. Delete Right is enabled when any selected column carries the right tag.
        /// </summary>
        private void m_UserGridView_SelectionChanged(Object sender, EventArgs e)
        {
            // Example: selecting only row 0 disables Delete User, while selecting rows 0 and 1
            // enables it.
            if (m_UserGridView.SelectedRows.Count >= 2)
            {
                m_DeleteUsersButton.Enabled = true;
            }
            else if (m_UserGridView.SelectedRows.Count == 1 &&
                !(m_UserGridView.SelectedRows.Contains(m_UserGridView.Rows[0])))
            {
                m_DeleteUsersButton.Enabled = true;
            }
            else
            {
                m_DeleteUsersButton.Enabled = false;
            }


            bool enableDeleteRights = false;

            foreach (DataGridViewColumn column in m_UserGridView.SelectedColumns)
            {
                string columnTag = column.Tag as string;

                if (columnTag != null
                    && String.Compare(columnTag, USER_RIGHT_COL_TAG) == 0)
                {
                    enableDeleteRights = true;
                    break;
                }
            }

            m_DeleteRightButton.Enabled = enableDeleteRights;
        }

        /// <summary>
        /// Column 1 is the reset-password column. RowIndex &gt; 0 excludes both the header row (-1)
        /// and row 0, so that row's password cannot be reset from here.
        /// </summary>
        private void m_UserGridView_CellClick(Object sender, DataGridViewCellEventArgs e)
        {
            // Reset password column.
            if (e.ColumnIndex == 1 && e.RowIndex > 0)
            {
                VMUser user = m_UserGridView.Rows[e.RowIndex].DataBoundItem as VMUser;

                if (user != null)
                {
                    ResetPasswordDialog resetPasswordDialog = new ResetPasswordDialog(user.Name);

                    if (resetPasswordDialog.ShowDialog() == DialogResult.OK)
                    {
                        // The password is reset by user Id, and the error box appears only when
                        // the reset returns false.
                        if (!UserRightsVM.ResetUserPassword(user.Id, resetPasswordDialog.Password))
                        {
                            MessageBox.Show(
                                PVcSettingsPkgStrRes.ResetPasswordFailed,
                                PVcSettingsPkgStrRes.Error,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                        }
                    }

                    // Disposed whether or not the user confirmed the dialog.
                    resetPasswordDialog.Dispose();
                }
            }
        }

        /// <summary>
        /// A checkbox change normally stays pending until the cell loses focus. Committing at once
        /// for columns above 1 (modifiable and right columns) pushes the value into the bound user
        /// immediately; the name column stays in normal text editing.
        /// </summary>
        private void m_UserGridView_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            DataGridViewCell dirtyCell = m_UserGridView.CurrentCell;
            
            // Commit directly while CellDirtyState changed after users edit CheckBox cell.
            if (dirtyCell.ColumnIndex > 1 && m_UserGridView.IsCurrentCellDirty)
            {
                m_UserGridView.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }
    }
}
