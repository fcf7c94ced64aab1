namespace JALROTIX.PVcCommonLibrary.Designtime
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class VariableTextDialog : Form
    {
        /// <summary>
        /// Fixed tokens that need no settings; number and string tokens carry their settings after
        /// the prefix and come back from their sub-dialogs.
        /// </summary>
        private const string VAR_TIME = "/*T*/";
        private const string VAR_SHORT_DATE = "/*D:S*/";
        private const string VAR_LONG_DATE = "/*D:L*/";

        /// <summary>
        /// Kind of a variable, found from its token text; VAR_UNKNOWN means no editor is opened.
        /// </summary>
        private enum VarTypeEnum
        {
            VAR_UNKNOWN = 0,
            VAR_SHORT_DATE,
            VAR_LONG_DATE,
            VAR_TIME,
            VAR_NUMBER,
            VAR_STRING
        };

        /// <summary>
        /// Tag names handed to the number and string sub-dialogs.
        /// </summary>
        private readonly List<string> m_TagList;

        /// <summary>
        /// Color of every variable span, both when inserted and when recolored.
        /// </summary>
        private readonly Color m_VarColor = Color.Blue;

        private IContainer components;
        private Button m_CancelButton;
        private Button m_OKButton;
        private Label label1;
        private Button m_DateButton;
        private Button m_TimeButton;
        private Button m_NumberButton;
        private RichTextBox m_RichTextBox;
        private ContextMenuStrip m_InsVarMnuStrip;
        private ToolStripMenuItem m_InsDateMnuItem;
        private ToolStripMenuItem m_ShortDateMnuItem;
        private ToolStripMenuItem m_LongDateMnuItem;
        private ToolStripMenuItem m_InsTimeMnuItem;
        private ToolStripMenuItem m_TimeMnuItem;
        private ToolStripMenuItem m_InsNumMnuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem m_InsStrMnuItem;
        private Button m_StringButton;

        #region Plugin Code

        public VariableTextDialog(string text, List<string> tagList)
        {
            // ReadOnly only takes effect in OnLoad, so a caller can still change it after
            // construction as long as the form has not been shown.
            ReadOnly = false;
            InitializeComponent();

            m_TagList = tagList;

            m_RichTextBox.Text = text;

            // Colors the variables already in the given text blue.
            RefreshVariableColor();

            m_RichTextBox.Focus();
        }

        public string Result
        {
            get
            {
                string value = m_RichTextBox.Text;
                return value;
            }
        }

        #endregion

        private void m_OKButton_Click(object sender, EventArgs e)
        {
            // Sets DialogResult before Close so ShowDialog returns OK; Result is then read from
            // the text box.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void m_LongDateMnuItem_Click(object sender, EventArgs e)
        {
            InsertVariable(VAR_LONG_DATE);
        }

        private void m_ShortDateMnuItem_Click(object sender, EventArgs e)
        {
            InsertVariable(VAR_SHORT_DATE);
        }

        private void m_TimeMnuItem_Click(object sender, EventArgs e)
        {
            InsertVariable(VAR_TIME);
        }

        private void m_InsNumMnuItem_Click(object sender, EventArgs e)
        {
            ShowNumberVarDialog(null);
        }

        private void m_InsStrMnuItem_Click(object sender, EventArgs e)
        {
            ShowStringVarDialog(null);
        }

        private void m_RichTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            //The DELETE key deletes the next character of the text. 
            //If the current selection includes one or more whole contiguous variable string, delete will remove all the whole strings.
            //The BACKSPACE key deletes the previous character of the text. 
            //If the current selection includes one or more whole contiguous variable string, backspace will remove all the whole strings.

            m_RichTextBox.SelectionColor = Color.Black;

            int caretPos = m_RichTextBox.SelectionStart;
            int varStart = 0;
            int varEnd = 0;

            bool hitVar = false;

            if (e.KeyCode == Keys.Delete)
            {
                if (IsVariable(caretPos + 1, out varStart, out varEnd))
                {
                    hitVar = true;
                }
            }
            else if (e.KeyCode == Keys.Back)
            {
                if (m_RichTextBox.SelectionLength == 0 && IsVariable(caretPos - 1, out varStart, out varEnd))
                {
                    // The selection has to start at the variable for Backspace, because the caret
                    // sits after it.
                    m_RichTextBox.SelectionStart = varStart;

                    hitVar = true;
                }
            }
            else if (e.KeyCode == Keys.V && e.Control)
            {
                // Blocks the built-in paste, which could bring in formatting; KeyUp pastes plain
                // text instead.
                e.SuppressKeyPress = true;
            }

            // An existing selection is left alone, so the key removes exactly what the user
            // selected.
            if (hitVar && m_RichTextBox.SelectionLength == 0)
            {
                m_RichTextBox.SelectionLength = varEnd - varStart;
            }
        }

        private void InsertVariable(string variable)
        {
            m_RichTextBox.Focus();

            // Setting the color before SelectedText colors the new variable blue, and resetting it
            // afterwards keeps later typing black.
            m_RichTextBox.SelectionColor = m_VarColor;

            // Replaces any selection, which is how an edited variable overwrites the old span
            // selected in MouseClick.
            m_RichTextBox.SelectedText = variable;
            m_RichTextBox.SelectionColor = Color.Black;
        }

        private bool IsVariable(int caretPos, out int varStartIndex, out int varEndIndex)
        {
            bool isVariable = false;
            varStartIndex = 0;
            varEndIndex = 0;

            if (caretPos > m_RichTextBox.Text.Length || caretPos < 0)
            {
                return isVariable;
            }

            int startIndex = m_RichTextBox.Text.LastIndexOf("/*", caretPos);
            int lastEndIndex = m_RichTextBox.Text.LastIndexOf("*/", caretPos);

            int endIndex = m_RichTextBox.Text.IndexOf("*/", caretPos);
            int nextStartIndex = m_RichTextBox.Text.IndexOf("/*", caretPos);

            if (caretPos > 0 && caretPos < m_RichTextBox.Text.Length)
            {
                if ((m_RichTextBox.Text[caretPos - 1] == '/') && (m_RichTextBox.Text[caretPos] == '*') && endIndex >= 0)
                {
                    startIndex = caretPos - 1;
                    isVariable = true;
                }
                else if ((m_RichTextBox.Text[caretPos - 1] == '*') && (m_RichTextBox.Text[caretPos] == '/') && startIndex >= 0)
                {
                    endIndex = caretPos - 1;
                    isVariable = true;
                }
                else if (startIndex >= 0 && endIndex >= 0)
                {
                    if (lastEndIndex >= 0)
                    {
                        if (startIndex > lastEndIndex)
                        {
                            isVariable = true;
                        }
                    }
                    else
                    {
                        isVariable = true;
                    }

                    if (nextStartIndex >= 0)
                    {
                        if (endIndex < nextStartIndex)
                        {
                            isVariable = true;
                        }
                    }
                    else
                    {
                        isVariable = true;
                    }
                }
            }

            if (isVariable)
            {
                varStartIndex = startIndex;
                varEndIndex = endIndex + 2;
            }

            return isVariable;
        }

        private VarTypeEnum GetVariableType(string variable)
        {
            VarTypeEnum varType = VarTypeEnum.VAR_UNKNOWN;

            // Fixed tokens must match exactly, while number and string tokens are recognized by
            // prefix alone; null or anything else stays VAR_UNKNOWN.
            if (variable != null)
            {
                if (variable == VAR_TIME)
                {
                    varType = VarTypeEnum.VAR_TIME;
                }
                else if (variable == VAR_SHORT_DATE)
                {
                    varType = VarTypeEnum.VAR_SHORT_DATE;
                }
                else if (variable == VAR_LONG_DATE)
                {
                    varType = VarTypeEnum.VAR_LONG_DATE;
                }
                else if (variable.StartsWith("/*N:"))
                {
                    varType = VarTypeEnum.VAR_NUMBER;
                }
                else if (variable.StartsWith("/*S:"))
                {
                    varType = VarTypeEnum.VAR_STRING;
                }
            }

            return varType;
        }

        /// <summary>
        /// Moves a caret that has landed inside a variable to the variable's start, or to its end
        /// when moveLeftIfFound is false.
        /// </summary>
        private void EnsureCaretNotInVariable(bool moveLeftIfFound)
        {
            int caretPos = m_RichTextBox.SelectionStart;
            int varStart;
            int varEnd;

            bool isVariable = IsVariable(caretPos, out varStart, out varEnd);

            if (isVariable)
            {
                if (moveLeftIfFound)
                {
                    m_RichTextBox.SelectionStart = varStart;
                }
                else
                {
                    m_RichTextBox.SelectionStart = varEnd;
                }
            }
        }

        #region Events

        private void m_RichTextBox_MouseClick(object sender, MouseEventArgs e)
        {
            int varStart;
            int varEnd;

            // Selects the clicked variable before opening its editor, so an OK replaces it in
            // place; after Cancel, the span stays selected.
            if (IsVariable(m_RichTextBox.SelectionStart, out varStart, out varEnd))
            {
                string variable = m_RichTextBox.Text.Substring(varStart, varEnd - varStart);
                VarTypeEnum varType = GetVariableType(variable);

                m_RichTextBox.Select(varStart, varEnd - varStart);
                ShowVarDialog(varType, variable);
            }
        }

        private void m_RichTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.V)
            {
                // Pastes only the "Text" clipboard format, which completes the paste blocked in
                // KeyDown.
                m_RichTextBox.Paste(DataFormats.GetFormat("Text"));
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Left || e.KeyCode == Keys.Right || e.KeyCode == Keys.Down)
            {
                // Only Right moves the caret to the end of a variable; Left, Up and Down move it
                // to the start.
                EnsureCaretNotInVariable((e.KeyCode == Keys.Right) ? false : true);
            }

            // KeyData includes modifiers, so only plain Backspace or Delete reaches this test.
            if (e.KeyData == Keys.Back || e.KeyData == Keys.Delete)
            {
                // Recoloring runs only when a selection remains after the key.
                if (m_RichTextBox.SelectionLength > 0)
                {
                    RefreshVariableColor();
                }
            }
        }

        private void RefreshVariableColor()
        {
            // Selection-based coloring moves the caret, so its position is saved and restored
            // afterwards.
            m_RichTextBox.SuspendLayout();

            int caretPos = m_RichTextBox.SelectionStart;

            m_RichTextBox.SelectAll();
            m_RichTextBox.SelectionColor = Color.Black;

            int index = 0;
            do
            {
                index = m_RichTextBox.Text.IndexOf("/*", index);

                if (index >= 0)
                {
                    int end = m_RichTextBox.Text.IndexOf("*/", index);

                    if (end > 0)
                    {
                        m_RichTextBox.SelectionStart = index;
                        m_RichTextBox.SelectionLength = (end - index) + 2;
                        m_RichTextBox.SelectionColor = m_VarColor;

                        index = end;
                    }
                    else
                    {
                        index = m_RichTextBox.Text.Length;
                    }
                }
                else
                {
                    index = m_RichTextBox.Text.Length;
                }
            } while (index < m_RichTextBox.Text.Length);

            m_RichTextBox.SelectionStart = caretPos;
            m_RichTextBox.SelectionLength = 0;
            m_RichTextBox.ResumeLayout();
        }

        private void m_TimeButton_Click(object sender, EventArgs e)
        {
            ShowTimeVarDialog(null);
        }

        private void m_DateButton_Click(object sender, EventArgs e)
        {
            ShowDateVarDialog(null);
        }

        private void m_NumberButton_Click(object sender, EventArgs e)
        {
            ShowNumberVarDialog(null);
        }

        private void m_StringButton_Click(object sender, EventArgs e)
        {
            ShowStringVarDialog(null);
        }

        #endregion //Events

        /// <summary>
        /// VAR_UNKNOWN matches no case, so nothing opens for a span that is not a known variable.
        /// </summary>
        private void ShowVarDialog(VarTypeEnum varType, string variable)
        {
            switch (varType)
            {
                case VarTypeEnum.VAR_SHORT_DATE:
                    ShowDateVarDialog(variable);
                    break;

                case VarTypeEnum.VAR_LONG_DATE:
                    ShowDateVarDialog(variable);
                    break;

                case VarTypeEnum.VAR_TIME:
                    ShowTimeVarDialog(variable);
                    break;

                case VarTypeEnum.VAR_NUMBER:
                    ShowNumberVarDialog(variable);
                    break;

                case VarTypeEnum.VAR_STRING:
                    ShowStringVarDialog(variable);
                    break;
            }
        }

        /// <summary>
        /// A null defaultVar opens an empty editor for a new variable. The result is inserted only
        /// on OK, and the dialog is disposed either way.
        /// </summary>
        private void ShowNumberVarDialog(string defaultVar)
        {
            NumberVarDialog dialog = new NumberVarDialog(defaultVar, m_TagList);

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                InsertVariable(dialog.Variable);
            }

            dialog.Dispose();
        }

        private void ShowStringVarDialog(string defaultVar)
        {
            StringVarDialog dialog = new StringVarDialog(defaultVar, m_TagList);

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                InsertVariable(dialog.Variable);
            }

            dialog.Dispose();
        }

        private void ShowDateVarDialog(string defaultVar)
        {
            DateVarDialog dialog = new DateVarDialog(defaultVar);

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                InsertVariable(dialog.Variable);
            }

            dialog.Dispose();
        }

        private void ShowTimeVarDialog(string defaultVar)
        {
            TimeVarDialog dialog = new TimeVarDialog(defaultVar);

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                InsertVariable(dialog.Variable);
            }

            dialog.Dispose();
        }

        public void SetText(string value)
        {
            Text = value;
        }

        public bool ReadOnly
        {
            get;
            set;
        }

        /// <summary>
        /// Only the text box and the four buttons follow ReadOnly.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            m_RichTextBox.ReadOnly = ReadOnly;

            m_DateButton.Enabled = !ReadOnly;
            m_TimeButton.Enabled = !ReadOnly;
            m_NumberButton.Enabled = !ReadOnly;
            m_StringButton.Enabled = !ReadOnly;

            base.OnLoad(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer layout: texts and positions come from the form's resources, the Cancel button
        /// closes with Cancel through CancelButton, the context menu is attached to the text box,
        /// and URL detection is off.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(VariableTextDialog));
            m_StringButton = new Button();
            m_CancelButton = new Button();
            m_OKButton = new Button();
            label1 = new Label();
            m_DateButton = new Button();
            m_TimeButton = new Button();
            m_NumberButton = new Button();
            m_RichTextBox = new RichTextBox();
            m_InsVarMnuStrip = new ContextMenuStrip(components);
            m_InsDateMnuItem = new ToolStripMenuItem();
            m_ShortDateMnuItem = new ToolStripMenuItem();
            m_LongDateMnuItem = new ToolStripMenuItem();
            m_InsTimeMnuItem = new ToolStripMenuItem();
            m_TimeMnuItem = new ToolStripMenuItem();
            toolStripSeparator1 = new ToolStripSeparator();
            m_InsNumMnuItem = new ToolStripMenuItem();
            m_InsStrMnuItem = new ToolStripMenuItem();
            m_InsVarMnuStrip.SuspendLayout();
            SuspendLayout();
            // 
            // m_StringButton
            // 
            m_StringButton.AccessibleDescription = null;
            m_StringButton.AccessibleName = null;
            resources.ApplyResources(m_StringButton, "m_StringButton");
            m_StringButton.BackgroundImage = null;
            m_StringButton.Font = null;
            m_StringButton.Name = "m_StringButton";
            m_StringButton.UseVisualStyleBackColor = true;
            m_StringButton.Click += new EventHandler(m_StringButton_Click);
            // 
            // m_CancelButton
            // 
            m_CancelButton.AccessibleDescription = null;
            m_CancelButton.AccessibleName = null;
            resources.ApplyResources(m_CancelButton, "m_CancelButton");
            m_CancelButton.BackgroundImage = null;
            m_CancelButton.DialogResult = DialogResult.Cancel;
            m_CancelButton.Font = null;
            m_CancelButton.Name = "m_CancelButton";
            m_CancelButton.UseVisualStyleBackColor = true;
            // 
            // m_OKButton
            // 
            m_OKButton.AccessibleDescription = null;
            m_OKButton.AccessibleName = null;
            resources.ApplyResources(m_OKButton, "m_OKButton");
            m_OKButton.BackgroundImage = null;
            m_OKButton.Font = null;
            m_OKButton.Name = "m_OKButton";
            m_OKButton.UseVisualStyleBackColor = true;
            m_OKButton.Click += new EventHandler(m_OKButton_Click);
            // 
            // label1
            // 
            label1.AccessibleDescription = null;
            label1.AccessibleName = null;
            resources.ApplyResources(label1, "label1");
            label1.Font = null;
            label1.Name = "label1";
            // 
            // m_DateButton
            // 
            m_DateButton.AccessibleDescription = null;
            m_DateButton.AccessibleName = null;
            resources.ApplyResources(m_DateButton, "m_DateButton");
            m_DateButton.BackgroundImage = null;
            m_DateButton.Font = null;
            m_DateButton.Name = "m_DateButton";
            m_DateButton.UseVisualStyleBackColor = true;
            m_DateButton.Click += new EventHandler(m_DateButton_Click);
            // 
            // m_TimeButton
            // 
            m_TimeButton.AccessibleDescription = null;
            m_TimeButton.AccessibleName = null;
            resources.ApplyResources(m_TimeButton, "m_TimeButton");
            m_TimeButton.BackgroundImage = null;
            m_TimeButton.Font = null;
            m_TimeButton.Name = "m_TimeButton";
            m_TimeButton.UseVisualStyleBackColor = true;
            m_TimeButton.Click += new EventHandler(m_TimeButton_Click);
            // 
            // m_NumberButton
            // 
            m_NumberButton.AccessibleDescription = null;
            m_NumberButton.AccessibleName = null;
            resources.ApplyResources(m_NumberButton, "m_NumberButton");
            m_NumberButton.BackgroundImage = null;
            m_NumberButton.Font = null;
            m_NumberButton.Name = "m_NumberButton";
            m_NumberButton.UseVisualStyleBackColor = true;
            m_NumberButton.Click += new EventHandler(m_NumberButton_Click);
            // 
            // m_RichTextBox
            // 
            m_RichTextBox.AccessibleDescription = null;
            m_RichTextBox.AccessibleName = null;
            resources.ApplyResources(m_RichTextBox, "m_RichTextBox");
            m_RichTextBox.BackgroundImage = null;
            m_RichTextBox.ContextMenuStrip = m_InsVarMnuStrip;
            m_RichTextBox.DetectUrls = false;
            m_RichTextBox.Font = null;
            m_RichTextBox.Name = "m_RichTextBox";
            m_RichTextBox.KeyDown += new KeyEventHandler(m_RichTextBox_KeyDown);
            m_RichTextBox.MouseClick += new MouseEventHandler(m_RichTextBox_MouseClick);
            m_RichTextBox.KeyUp += new KeyEventHandler(m_RichTextBox_KeyUp);
            // 
            // m_InsVarMnuStrip
            // 
            m_InsVarMnuStrip.AccessibleDescription = null;
            m_InsVarMnuStrip.AccessibleName = null;
            resources.ApplyResources(m_InsVarMnuStrip, "m_InsVarMnuStrip");
            m_InsVarMnuStrip.BackgroundImage = null;
            m_InsVarMnuStrip.Font = null;
            m_InsVarMnuStrip.Items.AddRange(new ToolStripItem[] {
                m_InsDateMnuItem,
                m_InsTimeMnuItem,
                toolStripSeparator1,
                m_InsNumMnuItem,
                m_InsStrMnuItem});
            m_InsVarMnuStrip.Name = "m_InsVarMnuStrip";
            // 
            // m_InsDateMnuItem
            // 
            m_InsDateMnuItem.AccessibleDescription = null;
            m_InsDateMnuItem.AccessibleName = null;
            resources.ApplyResources(m_InsDateMnuItem, "m_InsDateMnuItem");
            m_InsDateMnuItem.BackgroundImage = null;
            m_InsDateMnuItem.DropDownItems.AddRange(new ToolStripItem[] {
                m_ShortDateMnuItem,
                m_LongDateMnuItem});
            m_InsDateMnuItem.Name = "m_InsDateMnuItem";
            m_InsDateMnuItem.ShortcutKeyDisplayString = null;
            // 
            // m_ShortDateMnuItem
            // 
            m_ShortDateMnuItem.AccessibleDescription = null;
            m_ShortDateMnuItem.AccessibleName = null;
            resources.ApplyResources(m_ShortDateMnuItem, "m_ShortDateMnuItem");
            m_ShortDateMnuItem.BackgroundImage = null;
            m_ShortDateMnuItem.Name = "m_ShortDateMnuItem";
            m_ShortDateMnuItem.ShortcutKeyDisplayString = null;
            m_ShortDateMnuItem.Click += new EventHandler(m_ShortDateMnuItem_Click);
            // 
            // m_LongDateMnuItem
            // 
            m_LongDateMnuItem.AccessibleDescription = null;
            m_LongDateMnuItem.AccessibleName = null;
            resources.ApplyResources(m_LongDateMnuItem, "m_LongDateMnuItem");
            m_LongDateMnuItem.BackgroundImage = null;
            m_LongDateMnuItem.Name = "m_LongDateMnuItem";
            m_LongDateMnuItem.ShortcutKeyDisplayString = null;
            m_LongDateMnuItem.Click += new EventHandler(m_LongDateMnuItem_Click);
            // 
            // m_InsTimeMnuItem
            // 
            m_InsTimeMnuItem.AccessibleDescription = null;
            m_InsTimeMnuItem.AccessibleName = null;
            resources.ApplyResources(m_InsTimeMnuItem, "m_InsTimeMnuItem");
            m_InsTimeMnuItem.BackgroundImage = null;
            m_InsTimeMnuItem.DropDownItems.AddRange(new ToolStripItem[] {
                m_TimeMnuItem});
            m_InsTimeMnuItem.Name = "m_InsTimeMnuItem";
            m_InsTimeMnuItem.ShortcutKeyDisplayString = null;
            // 
            // m_TimeMnuItem
            // 
            m_TimeMnuItem.AccessibleDescription = null;
            m_TimeMnuItem.AccessibleName = null;
            resources.ApplyResources(m_TimeMnuItem, "m_TimeMnuItem");
            m_TimeMnuItem.BackgroundImage = null;
            m_TimeMnuItem.Name = "m_TimeMnuItem";
            m_TimeMnuItem.ShortcutKeyDisplayString = null;
            m_TimeMnuItem.Click += new EventHandler(m_TimeMnuItem_Click);
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.AccessibleDescription = null;
            toolStripSeparator1.AccessibleName = null;
            resources.ApplyResources(toolStripSeparator1, "toolStripSeparator1");
            toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // m_InsNumMnuItem
            // 
            m_InsNumMnuItem.AccessibleDescription = null;
            m_InsNumMnuItem.AccessibleName = null;
            resources.ApplyResources(m_InsNumMnuItem, "m_InsNumMnuItem");
            m_InsNumMnuItem.BackgroundImage = null;
            m_InsNumMnuItem.Name = "m_InsNumMnuItem";
            m_InsNumMnuItem.ShortcutKeyDisplayString = null;
            m_InsNumMnuItem.Click += new EventHandler(m_InsNumMnuItem_Click);
            // 
            // m_InsStrMnuItem
            // 
            m_InsStrMnuItem.AccessibleDescription = null;
            m_InsStrMnuItem.AccessibleName = null;
            resources.ApplyResources(m_InsStrMnuItem, "m_InsStrMnuItem");
            m_InsStrMnuItem.BackgroundImage = null;
            m_InsStrMnuItem.Name = "m_InsStrMnuItem";
            m_InsStrMnuItem.ShortcutKeyDisplayString = null;
            m_InsStrMnuItem.Click += new EventHandler(m_InsStrMnuItem_Click);
            // 
            // VariableTextDialog
            // 
            AccessibleDescription = null;
            AccessibleName = null;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            BackgroundImage = null;
            CancelButton = m_CancelButton;
            Controls.Add(m_RichTextBox);
            Controls.Add(label1);
            Controls.Add(m_StringButton);
            Controls.Add(m_NumberButton);
            Controls.Add(m_CancelButton);
            Controls.Add(m_OKButton);
            Controls.Add(m_TimeButton);
            Controls.Add(m_DateButton);
            Font = null;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Icon = null;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "VariableTextDialog";
            ShowIcon = false;
            ShowInTaskbar = false;
            m_InsVarMnuStrip.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
