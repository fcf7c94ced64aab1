/*
 * Shows a dialog listing tag path suffixes and returns the tags the user picks. The constructor
 * receives the tag list and a mode flag and fills the list box. In date-time mode every tag is
 * listed; otherwise only REAL tags appear. Ok or a double-click turns the selected suffixes back
 * into tag objects, sets Accepted and closes. Cancel only clears Accepted. Callers read Accepted
 * and SelectedItems after the form closes.
 */
namespace ixmeRex.EnronModbusIXMS
{
    using ixmeRex.ZalveLia;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;

    public class IXMSEnronFieldSelectorForm : Form
    {
        private List<ZalveLiaTag> displayTags;
        private List<ZalveLiaTag> selectedItems;
        /// <summary>
        /// Chosen once in the constructor. PopulateItems reads it only then, so changing it later
        /// would not refill the list.
        /// </summary>
        private bool dateTimeSelectMode;
        private bool accepted;
        private bool allowMultiSelect;

        public bool Accepted
        {
            get { return accepted; }
        }

        /// <summary>
        /// The constructor sets the field to false directly, bypassing this setter. The list box
        /// therefore keeps its designer selection mode until a caller assigns this property.
        /// </summary>
        public bool AllowMultiSelect
        {
            get { return allowMultiSelect; }
            set 
            {
                allowMultiSelect = value;
                if (allowMultiSelect)
                {
                    listField.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
                }
                else
                {
                    listField.SelectionMode = System.Windows.Forms.SelectionMode.One;
                }
            }
        }

        /// <summary>
        /// Null until Accept runs. After Cancel it keeps whatever value an earlier Accept left.
        /// </summary>
        public List<ZalveLiaTag> SelectedItems
        {
            get { return selectedItems; }
        }

        /// <summary>
        /// /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private ListBox listField;
        private Button cmdCancel;
        private Button cmdOk;

        public IXMSEnronFieldSelectorForm(List<ZalveLiaTag> mapDisplayTags, bool mapDateTimeSelectMode)
        {
            InitializeComponent();

            allowMultiSelect = false;
            displayTags = mapDisplayTags;
            dateTimeSelectMode = mapDateTimeSelectMode;
            // Must run after InitializeComponent, because both steps use listField and cmdOk.
            // Nothing is selected yet, so RefreshForm disables Ok.
            PopulateItems();
            RefreshForm();
        }

        private void PopulateItems()
        {
            // Clearing first means a null tag list leaves an empty box and not stale entries.
            listField.Items.Clear();

            if (displayTags == null)
            {
                return;
            }

            foreach (ZalveLiaTag item in displayTags)
            {
                // The two checks are mutually exclusive, so each tag is added at most once. A REAL
                // tag in date-time mode is added only by the first check.
                if (dateTimeSelectMode)
                {
                    listField.Items.Add(item.PathSuffix);
                }

                if ((dateTimeSelectMode == false) && (item.Type == ZalveLiaTagDataType.REAL))
                {
                    listField.Items.Add(item.PathSuffix);
                }
            }
        }


        private void RefreshForm()
        {
            // Ok stays disabled until the user has clicked at least one item. listField_Click
            // calls this again on each click.
            cmdOk.Enabled = (listField.SelectedItems.Count > 0);   
        }

        private void CompileSelectedItems()
        {
            selectedItems = new List<ZalveLiaTag>();

            ZalveLiaTag tagItem;

            // The list box holds only suffix strings, so each one is mapped back to its tag.
            // Suffixes with no matching tag are skipped, which can make the result shorter than
            // the selection.
            foreach (string pathSuffix in listField.SelectedItems)
            {
                tagItem = GetTagFromSuffix(pathSuffix);

                if (tagItem != null)
                {
                    selectedItems.Add(tagItem);
                }

                
            }
        }

        /// <summary>
        /// Linear search returning the first tag whose suffix matches. If two tags share a suffix,
        /// the later one can never be returned.
        /// </summary>
        private ZalveLiaTag GetTagFromSuffix(string pathSuffix)
        {
            if (displayTags == null)
            {
                return null;
            }

            for (int t = 0; t < displayTags.Count; t++)
            {
                if (displayTags[t].PathSuffix == pathSuffix)
                {
                    return displayTags[t];
                }
            }

            return null;
        }

        /// <summary>
        /// The result is built before closing, so SelectedItems is ready when the caller regains
        /// control.
        /// </summary>
        private void Accept()
        {
            CompileSelectedItems();
            accepted = true;
            Close();
        }

        private void Cancel()
        {
            accepted = false;
            Close();
        }

        private void EnronFieldSelectorForm_Load(object sender, EventArgs e)
        {

        }

        private void cmdOk_Click(object sender, EventArgs e)
        {
            Accept();
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            Cancel();
        }

        /// <summary>
        /// Goes straight to Accept without the Ok button's selection check.
        /// </summary>
        private void listField_DoubleClick(object sender, EventArgs e)
        {
            Accept();
        }

        private void listField_Click(object sender, EventArgs e)
        {
            RefreshForm();
        }

        /// <summary>
        /// /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// /// Required method for Designer support - do not modify
        /// /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IXMSEnronFieldSelectorForm));
            this.listField = new System.Windows.Forms.ListBox();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.cmdOk = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // listField
            // 
            this.listField.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listField.FormattingEnabled = true;
            this.listField.ItemHeight = 16;
            this.listField.Location = new System.Drawing.Point(21, 24);
            this.listField.Name = "listField";
            this.listField.Size = new System.Drawing.Size(351, 308);
            this.listField.TabIndex = 0;
            this.listField.Click += new System.EventHandler(this.listField_Click);
            this.listField.DoubleClick += new System.EventHandler(this.listField_DoubleClick);
            // 
            // cmdCancel
            // 
            this.cmdCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.cmdCancel.Location = new System.Drawing.Point(216, 359);
            this.cmdCancel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(92, 28);
            this.cmdCancel.TabIndex = 8;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // cmdOk
            // 
            this.cmdOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.cmdOk.Location = new System.Drawing.Point(94, 359);
            this.cmdOk.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.cmdOk.Name = "cmdOk";
            this.cmdOk.Size = new System.Drawing.Size(92, 28);
            this.cmdOk.TabIndex = 7;
            this.cmdOk.Text = "Ok";
            this.cmdOk.UseVisualStyleBackColor = true;
            this.cmdOk.Click += new System.EventHandler(this.cmdOk_Click);
            // 
            // IXMSEnronFieldSelectorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(399, 408);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOk);
            this.Controls.Add(this.listField);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "IXMSEnronFieldSelectorForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Field Selector";
            this.Load += new System.EventHandler(this.EnronFieldSelectorForm_Load);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
