/*
 * A details-view ListView shows parameters in four columns (group symbol, name, value, units) and
 * edits a value in place by placing one text box or one drop-down list over the clicked row's
 * value cell. A mouse-down stores the row in m_lvItem, and processControl picks the editor from
 * the row's control type. Enter or leaving the text box, or a new combo selection, writes the
 * value back through the row's parameter, and errors are reported in message boxes. Scrolling, the
 * mouse wheel, column clicks and column-resize starts hide the editors, or in status mode hand the
 * event to the parent page instead. A nested NativeWindow intercepts the header's messages, and
 * double-clicking a group row expands or collapses it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ZenmeTro;


namespace Kinetix3_Configuration_Wizard
{
    /// <summary>
    /// Extended version of the ListView control that allows 
    /// for automatically generating detailed data, tied to the selection
    /// </summary>
    public class K3ListView : ListView
    {
        /// <summary>
        /// When true, clicks, scrolls and header resizes go to ParentPage.ProcessParamListView
        /// instead of opening or hiding editors; the constructor starts it as false.
        /// </summary>
        private bool m_isStatusList;

        public bool IsStatusList
        {
            get { return m_isStatusList; }
            set { m_isStatusList = value; }
        }

        protected override bool DoubleBuffered
        {
            get { return base.DoubleBuffered; }
            set { base.DoubleBuffered = value; }
        }

        #region Declarations
        private ColumnHeader m_groupSymbHeader;     // Holds the "+/-" icon of a parent group
        private ColumnHeader m_parameterHeader;
        private ColumnHeader valueHeader;
        private ColumnHeader unitsHeader;
        private ComboBox m_comboBox;
        private K3TextBox m_textBox;
        /// <summary>
        /// The row currently targeted for editing, or null when there is none; MouseDown compares
        /// it with the row under the cursor to tell a repeat click from a click on a new row.
        /// </summary>
        private K3ListViewItem m_lvItem;
        /// <summary>
        /// Read only in status mode, where it is dereferenced directly, so it must be set before
        /// IsStatusList is turned on.
        /// </summary>
        private K3Page m_parentPage;

		// For handling the header control messages
		private HeaderControl hdrCtrl;

        public K3Page ParentPage
        {
            get { return m_parentPage; }
            set { m_parentPage = value; }
        }

        #endregion

        #region Parameter List View Methods
        // Parameter List View Methods
        public K3ListView()
            : base()
        {
            // Must run first, because the header and editor objects assigned below are created
            // there.
            InitializeComponent();

            DoubleBuffered = true;

            m_isStatusList = false;

            // Group column header
            m_groupSymbHeader.Text = "";

            // Parameter name column header
            m_parameterHeader.Text = My.Resources.Resources.ParameterText;

            // Parameter value column header
            valueHeader.Text = My.Resources.Resources.ValueText;

            // Engineering units column header
            unitsHeader.Text = My.Resources.Resources.UnitText;

            m_lvItem = null;
        }

        /// <summary>
        /// The header window exists only once the ListView's handle has been created, so the header
        /// hook is attached here rather than in the constructor.
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            // Prepare handlers for the messages of the header control
            hdrCtrl = new HeaderControl(this);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // While an editor is open, Ctrl with key value 107 (Keys.Add) is marked handled so the
            // ListView does not act on it; all other keys are processed normally.
            if (m_comboBox.Visible || m_textBox.Visible)
            {
                if (e.KeyValue == 107 && e.Modifiers == Keys.Control)
                {
                    e.Handled = true;
                    return;
                }
                else
                {
                    base.OnKeyDown(e);
                    return;
                }
            }
            else
            {
                base.OnKeyDown(e);
            }
        }

        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode)]
        protected override void WndProc(ref Message message)
        {
            const int WM_NOTIFY = 0x004E;
            const int WM_HSCROLL = 0x114;
            const int WM_VSCROLL = 0x115;
            const int WM_MOUSEWHEEL = 0x20A;

            // Header notifications sent when a column starts being resized
            const int HDN_BEGINTRACKA = (-306);
            const int HDN_BEGINTRACKW = (-326);

            bool performClickProcessing = true;

            switch (message.Msg)
            {
                // A notify message comes through to listen for.
                case WM_NOTIFY:
                    // The lParam of WM_NOTIFY points to an NMHDR, and its code field identifies
                    // the notification; both the ANSI and the Unicode begin-track codes are
                    // checked.
                    NMHDR nm = (NMHDR)message.GetLParam(typeof(NMHDR));

                    // Let's only deal with the "begin track" that we are looking for.
                    if (nm.code == HDN_BEGINTRACKW || nm.code == HDN_BEGINTRACKA)
                    {
						// The editors were placed from the cell bounds when they opened, so they
						// are hidden before the column width changes and the list is repainted.
						if (m_isStatusList)
						{
							ParentPage.ProcessParamListView(null, null);
						}
						else if (m_comboBox.Visible || m_textBox.Visible)
						{
							HiddenControls();
						}

						Refresh();
                    }
                    break;
				// Scrolling moves the cells but not the overlay editors, which stay at their fixed
				// Location, so the editors are hidden here as well.
				case WM_HSCROLL:
				case WM_VSCROLL:
				case WM_MOUSEWHEEL:
					if (m_isStatusList)
					{
						ParentPage.ProcessParamListView(null, null);
					}
					else if (m_comboBox.Visible || m_textBox.Visible)
					{
						HiddenControls();
					}
                    
					Refresh();
					break;
				default:
                    break;
            }

            // performClickProcessing is never changed in this method, so every message, including
            // the ones handled above, still reaches the base ListView.
            if (performClickProcessing == true)
            {
                // Call base Windows Processing
                base.WndProc(ref message);
            }
        }

        // Intialize the textbox for single cell editing
        private void InitTextBox()
        {
            // The editor takes its X from the value column (SubItems[2]) and its Y from the row;
            // its width matches the value header and its height comes from the row's name cell.
            Point p = new Point(m_lvItem.SubItems[2].Bounds.X, m_lvItem.Bounds.Y);

            m_textBox.Width = valueHeader.Width;
            m_textBox.Height = m_lvItem.SubItems[1].Bounds.Height;
            m_textBox.Location = p;
            // ProcessTextBox later compares the edited text with this same string to decide
            // whether anything changed.
            m_textBox.Text = m_lvItem.GetValueString();
            m_textBox.BringToFront();
            m_textBox.Focus();
            m_textBox.Visible = true;
        }

        private void ProcessTextBox()
        {
            string stmp;

            // Handle the textbox when editing a single LV item
            if (m_lvItem == null)
                return;

            if (m_textBox.Visible == false)
                return;

            if (m_lvItem.GetValueString() == m_textBox.Text)
            {
                return;
            }

            // The outcome of the string write selects the branch: Success hides the box and clears
            // m_lvItem so the next click starts fresh. Every other listed result restores the
            // displayed value and leaves the box open for another attempt; Failure does so without
            // a message.
            ParamWriteResult writeResult = m_lvItem.K3Param.WriteParamValue(m_textBox.Text);
            switch (writeResult)
            {
                case ParamWriteResult.Success:
                    m_textBox.Visible = false;
                    m_lvItem = null;
                    break;
                case ParamWriteResult.Failure:
                    m_textBox.Text = m_lvItem.GetValueString();
                    break;
                case ParamWriteResult.ErrorIntFormat:
                    System.Windows.Forms.MessageBox.Show(My.Resources.Resources.IntFormatError,
                        My.Resources.Resources.MessageBoxTitle,
                        System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    m_textBox.Text = m_lvItem.GetValueString();
                    break;
                case ParamWriteResult.ErrorRatioFormat:
                    System.Windows.Forms.MessageBox.Show(My.Resources.Resources.RatioFormatError,
                        My.Resources.Resources.MessageBoxTitle,
                        System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    m_textBox.Text = m_lvItem.GetValueString();
                    break;
                case ParamWriteResult.ErrorDecimalFormat:
                    System.Windows.Forms.MessageBox.Show(My.Resources.Resources.DecimalFormatError,
                        My.Resources.Resources.MessageBoxTitle,
                        System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    m_textBox.Text = m_lvItem.GetValueString();
                    break;
                case ParamWriteResult.ErrorStringFormat:
                    // The length limit is shown as AddressCount * 2; for example, an AddressCount
                    // of 8 puts "16" between the two resource strings.
                    stmp = (((K3ParameterString)m_lvItem.K3Param).AddressCount * 2).ToString();
                    stmp = My.Resources.Resources.StringLenError + " " + stmp + " " +
                        My.Resources.Resources.CharText;
                    System.Windows.Forms.MessageBox.Show(stmp,
                        My.Resources.Resources.MessageBoxTitle,
                        System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    m_textBox.Text = m_lvItem.GetValueString();
                    break;
                case ParamWriteResult.LessThanMin:
                    // The limit is appended in parentheses, for example the resource text followed
                    // by " (0)".
                    System.Windows.Forms.MessageBox.Show(My.Resources.Resources.OutOfRangeLower + " (" + m_lvItem.K3Param.MinValueStr + ")",
                        My.Resources.Resources.MessageBoxTitle,
                        System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    m_textBox.Text = m_lvItem.GetValueString();
                    break;
                case ParamWriteResult.MoreThanMax:
                    System.Windows.Forms.MessageBox.Show(My.Resources.Resources.OutOfRangeHigher + " (" + m_lvItem.K3Param.MaxValueString + ")",
                        My.Resources.Resources.MessageBoxTitle,
                        System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    m_textBox.Text = m_lvItem.GetValueString();
                    break;
                case ParamWriteResult.ErrorFloatStrFormat:
                    System.Windows.Forms.MessageBox.Show(My.Resources.Resources.MoreThanZero,
                        My.Resources.Resources.MessageBoxTitle,
                        System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    m_textBox.Text = m_lvItem.GetValueString();
                    break;
                // An unlisted result leaves both the text and the box as they are.
                default:
                    break;
            }
        }

        /// <summary>
        /// Textbox Evenet - Enter
        /// If the value is okay, we'll hide the textbox. 
        /// If not, we'll flush out the value
        /// </summary>
        public void m_textBox_KeyDown(Object sender, KeyEventArgs e)
        {
            // Only Return commits; every other key reaches the text box as normal input.
            if (e.KeyCode == Keys.Return)
            {
                ProcessTextBox();
            }
        }

        /// <summary>
        /// when user navigates away from the textbox
        /// If the value is okay, we'll hide the textbox. 
        /// If not, we'll flush out the value
        /// </summary>
        public void m_textBox_Leave(object sender, EventArgs e)
        {
            ProcessTextBox();
        }

        // Initialize our Combobox
        private void InitComboBox()
        {
            Point p = new Point(m_lvItem.SubItems[2].Bounds.X, m_lvItem.Bounds.Y);
            // The list is cleared and refilled from the enum parameter each time the editor opens,
            // so it always reflects that row's choices.
            m_comboBox.Items.Clear();

            m_comboBox.Width = valueHeader.Width;
            m_comboBox.Height = m_lvItem.SubItems[1].Bounds.Height;
            m_comboBox.Location = p;
            List<string> stringList = new List<string>();
			((K3ParameterEnum)m_lvItem.K3Param).GetComboBoxList(stringList);

            for (int i = 0; i < stringList.Count; i++)
            {
                // -- add item to box
                m_comboBox.Items.Add(stringList[i]);
            }

			// Setting SelectedIndex raises SelectedIndexChanged; the handler returns early because
			// the new index equals the parameter's SelectIndex, so opening the editor writes
			// nothing.
			m_comboBox.SelectedIndex = ((K3ParameterEnum)m_lvItem.K3Param).SelectIndex;

            m_comboBox.BringToFront();
            m_comboBox.Focus();
            m_comboBox.Visible = true;
        }

        /// <summary>
        /// Combobox event- Indexchange
        /// </summary>
        public void m_comboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_lvItem == null)
            {
                return;
            }

            // An unchanged selection is skipped, including the one made while the combo is being
            // opened.
            if (((K3ParameterEnum)m_lvItem.K3Param).SelectIndex == m_comboBox.SelectedIndex)
            {
                return;
            }

            // The cell text is updated only when the index write succeeds; on failure the combo
            // keeps its new selection while the cell shows the old text, and in both cases the
            // combo stays open.
            if (m_lvItem.K3Param.WriteParamValue(m_comboBox.SelectedIndex))
            {
                m_lvItem.SetValueString(m_comboBox.Text);
            }
        }

        /// <summary>
        /// Only hides the editors; m_lvItem is left as it is, and callers clear it where that is
        /// needed.
        /// </summary>
        private void HiddenControls()
        {
            m_textBox.Visible = false;
            m_comboBox.Visible = false;
        }

        // Common method to handle mousedown events
        private void processControl(Object sender, MouseEventArgs e)
        {
            if (m_lvItem.K3Param == null)
            {
                HiddenControls();
                return;
            }
            else if (m_lvItem.K3Param.AccessCtrlType == K3ParameterControlType.LABEL_CNTRL)
            {
                HiddenControls();
                return;
            }

            // An editor opens only when X lies strictly between the value column's start and the
            // units column's start. With the initial widths of 20, 190, 190 and 150 and no
            // scrolling, the value cell spans 210 to 400, so a click at X=300 opens an editor and
            // a click at X=100 clears the row.
            if (e.X < m_lvItem.SubItems[3].Bounds.X &&
                e.X > m_lvItem.SubItems[2].Bounds.X)
            {
                HiddenControls();

                switch (m_lvItem.ControlType)
                {
                    // The text box's input type comes from the parameter's runtime type; any type
                    // other than String, StringFloat or Float is given RatioType. Every non-text
                    // control type opens the combo, which casts the parameter to K3ParameterEnum.
                    case K3ParameterControlType.TXT_CNTRL:
                        // Title changes for motor data cal
                        if (m_lvItem.K3Param.GetType() == typeof(K3ParameterString) ||
                            m_lvItem.K3Param.GetType() == typeof(K3ParameterStringFloat))
                        {
                            m_textBox.TextBoxType = K3TextBoxType.StringType;
                        }
                        else if (m_lvItem.K3Param.GetType() == typeof(K3ParameterFloat))
                        {
                            m_textBox.TextBoxType = K3TextBoxType.FloatType;
                        }
                        else // m_lvItem.K3Param.GetType() == typeof(K3ParameterRatio)
                        {
                            m_textBox.TextBoxType = K3TextBoxType.RatioType;
                        }
                        InitTextBox();
                        break;

                    default:
                        InitComboBox();
                        break;
                }
            }
            else
            {
                // A click outside the value cell clears the target row, so the next click is
                // treated as a new selection.
                HiddenControls();
                m_lvItem = null;
            }
        }

        public void K3ListView_ColumnClick(Object sender, ColumnClickEventArgs e)
        {
			// Outside status mode, a column click drops the target row and hides the editors
			// without calling ProcessTextBox.
			if (m_isStatusList)
			{
				ParentPage.ProcessParamListView(null, null);
			}
			else
			{
				m_lvItem = null;
				HiddenControls();
			}
        }

        /// <summary>
        /// Mouse Event. We'll create a child control as needed
        /// 1. Textbox for string
        /// 2. Combobox for enum
        /// For all others, they are readonly
        /// </summary>
        public void K3ListView_MouseDown(Object sender, MouseEventArgs e)
        {
			// Three cases: with no current row, the row under the cursor is taken, and an editor
			// opens only if none is already visible; a click on a different row switches to that
			// row; a repeat click on the same row runs processControl again, which reopens the
			// editor if the value cell was hit.
			if (m_isStatusList)
			{
				ParentPage.ProcessParamListView(null, null);
			}
			else
			{
				if (m_lvItem == null)
				{
					m_lvItem = (K3ListViewItem)this.GetItemAt(e.X, e.Y);
					if (m_lvItem != null && m_textBox.Visible == false && m_comboBox.Visible == false)
					{
						processControl(sender, e);
					}
					else
					{
						m_lvItem = null;
						HiddenControls();
					}
				}
				else if (m_lvItem != (K3ListViewItem)this.GetItemAt(e.X, e.Y))
				{
					m_lvItem = (K3ListViewItem)this.GetItemAt(e.X, e.Y);
					// GetItemAt returns null over empty space, and in that case the target row is
					// cleared and the editors are hidden.
					if (m_lvItem != null)
					{
						processControl(sender, e);
					}
					else
					{
						m_lvItem = null;
						HiddenControls();
					}
				}
				else
				{
					processControl(sender, e);
				}
			}
        }

        private void K3ListView_MouseUp(object sender, MouseEventArgs e)
        {
            // After the mouse is released, the visible text box gets focus with all of its text
            // selected, so typing replaces the old value; an open combo is left as it is.
            if (m_textBox.Visible == true)
            {
                m_textBox.Focus();
                m_textBox.SelectAll();
                return;
            }
            else if (m_comboBox.Visible == true)
            {

                return;
            }

        }

        /// <summary>
        /// The group parameter itself shows or hides its member rows. A local copy is passed
        /// because `this` cannot be passed by ref inside a class.
        /// </summary>
        private void ProcessExpandCollapse(K3ListViewItem item)
        {
            // show/hide appropriate items
            K3ListView thisControl = this;
            ((K3ParameterGroup)item.K3Param).ProcessExpandCollapse(ref thisControl);

        }

        private void K3ListView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // The row under a double-click becomes m_lvItem even when it is not a group.
            m_lvItem = (K3ListViewItem)this.GetItemAt(e.X, e.Y);

            if (m_lvItem != null && m_lvItem.IsGroup)
            {
                ProcessExpandCollapse(m_lvItem);
            }
        }

        public void SetListViewName(string name)
        {
            // Replaces the parameter column header text that the constructor set from resources.
            m_parameterHeader.Text = name;
        }
        #endregion
        // Creation of the controls

        private void InitializeComponent()
        {
            this.m_groupSymbHeader = new System.Windows.Forms.ColumnHeader();
            this.m_parameterHeader = new System.Windows.Forms.ColumnHeader();
            this.valueHeader = new System.Windows.Forms.ColumnHeader();
            this.unitsHeader = new System.Windows.Forms.ColumnHeader();
            this.m_comboBox = new System.Windows.Forms.ComboBox();
            this.m_textBox = new K3TextBox();
            this.SuspendLayout();
            // 
            // m_groupSymbHeader
            // 
            this.m_groupSymbHeader.Width = 20;
            // 
            // m_parameterHeader
            // 
            this.m_parameterHeader.Width = 190;
            // 
            // valueHeader
            // 
            this.valueHeader.Width = 190;
            // 
            // unitsHeader
            // 
            this.unitsHeader.Width = 150;
            // 
            // m_comboBox
            // 
            this.m_comboBox.DropDownHeight = 400;
            this.m_comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.m_comboBox.FormattingEnabled = true;
            this.m_comboBox.IntegralHeight = false;
            this.m_comboBox.Location = new System.Drawing.Point(242, 188);
            this.m_comboBox.Name = "m_comboBox";
            this.m_comboBox.Size = new System.Drawing.Size(2, 21);
            this.m_comboBox.TabIndex = 1;
            this.m_comboBox.Visible = false;
            this.m_comboBox.SelectedIndexChanged += new System.EventHandler(this.m_comboBox_SelectedIndexChanged);
            // 
            // m_textBox
            // 
            this.m_textBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_textBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.m_textBox.Location = new System.Drawing.Point(242, 188);
            this.m_textBox.Name = "m_textBox";
            this.m_textBox.Size = new System.Drawing.Size(2, 16);
            this.m_textBox.TabIndex = 0;
            this.m_textBox.Visible = false;
            this.m_textBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.m_textBox_KeyDown);
            this.m_textBox.Leave += new System.EventHandler(this.m_textBox_Leave);
            // 
            // K3ListView
            // 
            this.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                this.m_groupSymbHeader,
                this.m_parameterHeader,
                this.valueHeader,
                this.unitsHeader});
            this.Controls.Add(this.m_textBox);
            this.Controls.Add(this.m_comboBox);
            this.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FullRowSelect = true;
            this.GridLines = true;
            this.HideSelection = false;
            this.MultiSelect = false;
            this.ShowItemToolTips = true;
            this.View = System.Windows.Forms.View.Details;
            this.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.K3ListView_ColumnClick);
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.K3ListView_MouseDoubleClick);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.K3ListView_MouseDown);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.K3ListView_MouseUp);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// This is a NativeWindow class for getting access to the header control's messages. Since we 
        /// override the ListView's WndProc, we don't see those notifications in our ListView object.
        /// Let's use a custom NativeWindow object to stop the header messages we don't want.
        /// </summary>
        private class HeaderControl : NativeWindow
        {
            // The HWND of the header is requested by this message
            const int LVM_FIRST = 0x1000;
            /// <summary>
            /// LVM_FIRST + 31 is 0x101F; SendMessage with this code returns the header's window
            /// handle.
            /// </summary>
            const int LVM_GETHEADER = (LVM_FIRST + 31);

            [System.Runtime.InteropServices.DllImport("User32.dll", EntryPoint = "SendMessage", CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
            public static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);
            K3ListView parentListView;

            // The constructor needs a reference to the ListView
            public HeaderControl(K3ListView m)
                : base()
            {
                parentListView = m;

                IntPtr hWndHeader = SendMessage(m.Handle, LVM_GETHEADER, IntPtr.Zero, IntPtr.Zero);

                // AssignHandle routes the header's messages through the WndProc below before they
                // reach the header's own procedure.
                this.AssignHandle(hWndHeader);
            }

            // As this is a Sub class of NativeWindow, let's stop the messages we don't want
            // (cursor changes and double clicks on the header)
            protected override void WndProc(ref Message message)
            {
                bool performClickProcessing = true;

                // WM_SETCURSOR is 0x20 and WM_LBUTTONDBLCLK is 0x203 in the Win32 message
                // numbering.
                const int WM_SETCURSOR = 32;
                const int WM_LBUTTONDBLCLK = 515;

                switch (message.Msg)
                {
                    case WM_SETCURSOR:
                    case WM_LBUTTONDBLCLK:
                        // These messages never reach the header's default handling: returning 1
                        // for WM_SETCURSOR keeps the current cursor over the column dividers, and
                        // double-clicks on the header are dropped.
                        performClickProcessing = false;
                        message.Result = (IntPtr)1;
                        break;
                }

                if (performClickProcessing == true)
                {
                    // Call base Windows Processing
                    base.WndProc(ref message);
                }
            }

        }

        /// <summary>
        /// Structure returned by the WM_NOTIFY message
        ///
        /// typedef struct tagNMHDR
        /// {
        ///     HWND  hwndFrom;
        ///     UINT  idFrom;
        ///     UINT  code;
        /// } NMHDR;
        ///
        /// </summary>
        private struct NMHDR
        {
            /// <summary>
            /// The field order must match the native NMHDR layout, because GetLParam marshals the
            /// notification data into this struct.
            /// </summary>
            public IntPtr hwndFrom;
            public int idFrom;
            public int code;
        }
    }
}
