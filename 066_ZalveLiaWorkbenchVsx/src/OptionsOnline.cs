/*
 * Windows Forms control for the online Tools Options page that keeps its widgets in step with a
 * WbOptionsPageOnline. Assigning OptionsPage subscribes to the page's PropertyChanged and loads
 * every value into the controls, and each control event writes its value back to the page. Format
 * combo boxes hold localized text, so loading maps stored option strings to that text and saving
 * maps the selected text back to a stored string through the format converters. The download
 * setting is stored as the combo's index.
 */
namespace ZalveLia.Workbench.Vsx
{
  using System;
  using System.Windows.Forms;
  using System.ComponentModel;
  using ZalveLia.Workbench.Globalization;
  using ZalveLia.Acf.Aam.Util.Option;

  /// <summary>
  /// Summary description for OptionsOnline.
  /// </summary>
  public class OptionsOnline : System.Windows.Forms.UserControl
    {
        private CheckBox   checkboxLockConfirmation;
        /// <summary>
        /// Null until OptionsPage is set; every handler checks it, so events raised before a page
        /// is assigned do nothing.
        /// </summary>
        private WbOptionsPageOnline customOptionsPage;
        private GroupBox   groupBoxNumericalDisplay;
        private Label      labelReal;
        private ComboBox   comboBoxReal;
        private Label      labelInt;
        private ComboBox   comboBoxInt;
        private Label      labelOnDownload;
        private ComboBox   comboBoxOnDownload;
        private Label      labelLReal;
        private ComboBox   comboBoxLReal;
        private ComboBox   comboBoxBoolDisplayFormat;
        private GroupBox   groupBoxBoolDisplayFormat;
        private System.ComponentModel.Container components = null;

        public OptionsOnline()
        {
            InitializeComponent();

            checkboxLockConfirmation.Text    = ResDebugVariableControl.ToolsOptionLockConfirmation;
            groupBoxNumericalDisplay.Text    = Common.OptionNumericalDisplay;
            labelLReal.Text                  = Common.OptionLReal;
            labelReal.Text                   = Common.OptionReal;
            labelInt.Text                    = Common.OptionInteger;
            labelOnDownload.Text             = Common.OptionOnDownload;
            groupBoxBoolDisplayFormat.Text   = Common.OptionBoolDisplayFormat;
            
            comboBoxBoolDisplayFormat.Items.Add(Common.OptionBoolDisplayFormat_0);
            comboBoxBoolDisplayFormat.Items.Add(Common.OptionBoolDisplayFormat_1);
            comboBoxBoolDisplayFormat.Items.Add(Common.OptionBoolDisplayFormat_2);
            comboBoxBoolDisplayFormat.SelectedIndexChanged += new EventHandler(ComboBoxcBoolDisplayFormatSelectedIndexChanged);

            // Item order defines the stored value: the page keeps the selected index, so
            // AlwaysBuild is 0, NeverBuild 1 and Prompt 2.
            comboBoxOnDownload.Items.Add(Common.OptionOnDownload_AlwaysBuild);
            comboBoxOnDownload.Items.Add(Common.OptionOnDownload_NeverBuild);
            comboBoxOnDownload.Items.Add(Common.OptionOnDownload_Prompt);

            comboBoxInt.Items.Add(Common.OptionIntegerDisplay_Decimal);
            comboBoxInt.Items.Add(Common.OptionIntegerDisplay_HexaDecimal);
            comboBoxInt.Items.Add(Common.OptionIntegerDisplay_Octal);
            comboBoxInt.Items.Add(Common.OptionIntegerDisplay_Binary);
            comboBoxInt.SelectedIndexChanged +=new EventHandler(ComboBoxIntSelectedIndexChanged);

            // Selection is matched by text, not position, so this order only decides how the list
            // appears.
            comboBoxReal.Items.AddRange(new object[] 
              { 
                 Common.OptionRealDisplay_0,
                 Common.OptionRealDisplay_1,Common.OptionRealDisplay_6,
                 Common.OptionRealDisplay_5,Common.OptionRealDisplay_4,
                 Common.OptionRealDisplay_3,Common.OptionRealDisplay_2
              }
            );
            comboBoxReal.SelectedIndexChanged +=new EventHandler(ComboBoxRealSelectedIndexChanged);

            // Same text-based matching as the REAL list, using the LREAL option texts after the
            // shared first item.
            comboBoxLReal.Items.AddRange(new object[] 
              { 
                Common.OptionRealDisplay_0,
                Common.OptionLRealDisplay_1, Common.OptionLRealDisplay_14,
                Common.OptionLRealDisplay_13, Common.OptionLRealDisplay_12,
                Common.OptionLRealDisplay_11, Common.OptionLRealDisplay_10,
                Common.OptionLRealDisplay_9,  Common.OptionLRealDisplay_8,
                Common.OptionLRealDisplay_7,  Common.OptionLRealDisplay_6,
                Common.OptionLRealDisplay_5,  Common.OptionLRealDisplay_4,
                Common.OptionLRealDisplay_3,  Common.OptionLRealDisplay_2
              }
            );
            comboBoxLReal.SelectedIndexChanged +=new EventHandler(ComboBoxLRealSelectedIndexChanged);

            return;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // The page's event holds a reference to this control; detaching drops it and stops
            // later notifications from touching a disposed control.
            if (disposing)
            {
                if (this.customOptionsPage != null)
                {
                    this.customOptionsPage.PropertyChanged -= HandleCustomEvent;
                }

                if (components != null)
                {
                    components.Dispose();
                }
                GC.SuppressFinalize(this);
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.checkboxLockConfirmation = new System.Windows.Forms.CheckBox();
            this.groupBoxNumericalDisplay = new System.Windows.Forms.GroupBox();
            this.labelLReal = new System.Windows.Forms.Label();
            this.comboBoxLReal = new System.Windows.Forms.ComboBox();
            this.labelReal = new System.Windows.Forms.Label();
            this.comboBoxReal = new System.Windows.Forms.ComboBox();
            this.labelInt = new System.Windows.Forms.Label();
            this.comboBoxInt = new System.Windows.Forms.ComboBox();
            this.labelOnDownload = new System.Windows.Forms.Label();
            this.comboBoxOnDownload = new System.Windows.Forms.ComboBox();
            this.comboBoxBoolDisplayFormat = new System.Windows.Forms.ComboBox();
            this.groupBoxBoolDisplayFormat = new System.Windows.Forms.GroupBox();
            this.groupBoxNumericalDisplay.SuspendLayout();
            this.groupBoxBoolDisplayFormat.SuspendLayout();
            this.SuspendLayout();
            // 
            // checkboxLockConfirmation
            // 
            this.checkboxLockConfirmation.Location = new System.Drawing.Point(6, 3);
            this.checkboxLockConfirmation.Name = "checkboxLockConfirmation";
            this.checkboxLockConfirmation.Size = new System.Drawing.Size(289, 24);
            this.checkboxLockConfirmation.TabIndex = 0;
            this.checkboxLockConfirmation.Text = "&Prompt for Lock or Unlock";
            this.checkboxLockConfirmation.Click += new System.EventHandler(this.OnLockConfirmationClick);
            // 
            // groupBoxNumericalDisplay
            // 
            this.groupBoxNumericalDisplay.Controls.Add(this.labelLReal);
            this.groupBoxNumericalDisplay.Controls.Add(this.comboBoxLReal);
            this.groupBoxNumericalDisplay.Controls.Add(this.labelReal);
            this.groupBoxNumericalDisplay.Controls.Add(this.comboBoxReal);
            this.groupBoxNumericalDisplay.Controls.Add(this.labelInt);
            this.groupBoxNumericalDisplay.Controls.Add(this.comboBoxInt);
            this.groupBoxNumericalDisplay.Location = new System.Drawing.Point(6, 147);
            this.groupBoxNumericalDisplay.Name = "groupBoxNumericalDisplay";
            this.groupBoxNumericalDisplay.Size = new System.Drawing.Size(407, 197);
            this.groupBoxNumericalDisplay.TabIndex = 3;
            this.groupBoxNumericalDisplay.TabStop = false;
            this.groupBoxNumericalDisplay.Text = "Numerical Display";
            // 
            // labelLReal
            // 
            this.labelLReal.AutoSize = true;
            this.labelLReal.Location = new System.Drawing.Point(6, 138);
            this.labelLReal.Name = "labelLReal";
            this.labelLReal.Size = new System.Drawing.Size(150, 17);
            this.labelLReal.TabIndex = 4;
            this.labelLReal.Text = "&LREAL Display Format";
            // 
            // comboBoxLReal
            // 
            this.comboBoxLReal.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLReal.FormattingEnabled = true;
            this.comboBoxLReal.Location = new System.Drawing.Point(5, 158);
            this.comboBoxLReal.Name = "comboBoxLReal";
            this.comboBoxLReal.Size = new System.Drawing.Size(390, 24);
            this.comboBoxLReal.TabIndex = 5;
            // 
            // labelReal
            // 
            this.labelReal.AutoSize = true;
            this.labelReal.Location = new System.Drawing.Point(6, 80);
            this.labelReal.Name = "labelReal";
            this.labelReal.Size = new System.Drawing.Size(142, 17);
            this.labelReal.TabIndex = 2;
            this.labelReal.Text = "&REAL Display Format";
            // 
            // comboBoxReal
            // 
            this.comboBoxReal.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxReal.FormattingEnabled = true;
            this.comboBoxReal.Location = new System.Drawing.Point(5, 100);
            this.comboBoxReal.Name = "comboBoxReal";
            this.comboBoxReal.Size = new System.Drawing.Size(390, 24);
            this.comboBoxReal.TabIndex = 3;
            // 
            // labelInt
            // 
            this.labelInt.AutoSize = true;
            this.labelInt.Location = new System.Drawing.Point(6, 22);
            this.labelInt.Name = "labelInt";
            this.labelInt.Size = new System.Drawing.Size(167, 17);
            this.labelInt.TabIndex = 0;
            this.labelInt.Text = "&INTEGER Display Format";
            // 
            // comboBoxInt
            // 
            this.comboBoxInt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxInt.FormattingEnabled = true;
            this.comboBoxInt.Location = new System.Drawing.Point(5, 42);
            this.comboBoxInt.Name = "comboBoxInt";
            this.comboBoxInt.Size = new System.Drawing.Size(390, 24);
            this.comboBoxInt.TabIndex = 1;
            // 
            // labelOnDownload
            // 
            this.labelOnDownload.AutoSize = true;
            this.labelOnDownload.Location = new System.Drawing.Point(3, 35);
            this.labelOnDownload.Name = "labelOnDownload";
            this.labelOnDownload.Size = new System.Drawing.Size(289, 17);
            this.labelOnDownload.TabIndex = 1;
            this.labelOnDownload.Text = "On &Download, when projects are out of date:";
            this.labelOnDownload.Visible = false;
            // 
            // comboBoxOnDownload
            // 
            this.comboBoxOnDownload.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxOnDownload.FormattingEnabled = true;
            this.comboBoxOnDownload.Location = new System.Drawing.Point(11, 55);
            this.comboBoxOnDownload.Name = "comboBoxOnDownload";
            this.comboBoxOnDownload.Size = new System.Drawing.Size(390, 24);
            this.comboBoxOnDownload.TabIndex = 2;
            this.comboBoxOnDownload.Visible = false;
            this.comboBoxOnDownload.SelectedIndexChanged += new System.EventHandler(this.ComboBoxOnDownloadSelectedIndexChanged);
            // 
            // comboBoxBoolDisplayFormat
            // 
            this.comboBoxBoolDisplayFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBoolDisplayFormat.FormattingEnabled = true;
            this.comboBoxBoolDisplayFormat.Location = new System.Drawing.Point(6, 21);
            this.comboBoxBoolDisplayFormat.Name = "comboBoxBoolDisplayFormat";
            this.comboBoxBoolDisplayFormat.Size = new System.Drawing.Size(389, 24);
            this.comboBoxBoolDisplayFormat.TabIndex = 5;
            // 
            // groupBoxBoolDisplayFormat
            // 
            this.groupBoxBoolDisplayFormat.Controls.Add(this.comboBoxBoolDisplayFormat);
            this.groupBoxBoolDisplayFormat.Location = new System.Drawing.Point(6, 85);
            this.groupBoxBoolDisplayFormat.Name = "groupBoxBoolDisplayFormat";
            this.groupBoxBoolDisplayFormat.Size = new System.Drawing.Size(407, 56);
            this.groupBoxBoolDisplayFormat.TabIndex = 6;
            this.groupBoxBoolDisplayFormat.TabStop = false;
            this.groupBoxBoolDisplayFormat.Text = "Bool display format";
            // 
            // OptionsOnline
            // 
            this.AllowDrop = true;
            this.AutoScroll = true;
            this.Controls.Add(this.groupBoxBoolDisplayFormat);
            this.Controls.Add(this.groupBoxNumericalDisplay);
            this.Controls.Add(this.comboBoxOnDownload);
            this.Controls.Add(this.labelOnDownload);
            this.Controls.Add(this.checkboxLockConfirmation);
            this.Name = "OptionsOnline";
            this.Size = new System.Drawing.Size(463, 442);
            this.groupBoxNumericalDisplay.ResumeLayout(false);
            this.groupBoxNumericalDisplay.PerformLayout();
            this.groupBoxBoolDisplayFormat.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Click fires after an auto-check box has toggled, so Checked already holds the new state,
        /// stored as 1 or 0. Setting Checked from code raises no Click, so loading values doesn't
        /// write back.
        /// </summary>
        private void OnLockConfirmationClick(object sender, EventArgs e)
        {
            if (this.customOptionsPage != null)
            {
                this.customOptionsPage.LockConfirmation = checkboxLockConfirmation.Checked ? 1 : 0;
            }
        }

        public WbOptionsPageOnline OptionsPage
        {
            get { return this.customOptionsPage; }
            set
            {
                // Reassigning the same page does nothing; otherwise the old page is detached
                // before the new one is attached, so one control never listens to two pages.
                if (this.customOptionsPage != value)
                {
                    if (this.customOptionsPage != null)
                    {
                        this.customOptionsPage.PropertyChanged -= HandleCustomEvent;
                    }
                    this.customOptionsPage = value;
                    if (this.customOptionsPage != null)
                    {
                        this.customOptionsPage.PropertyChanged += HandleCustomEvent;
                    }
                    // An empty property name forces a full load of the controls from the new page;
                    // with a null page the controls keep their values.
                    HandleCustomEvent(this, new PropertyChangedEventArgs(string.Empty));
                }
            }
        }

        /// <summary>
        /// Ignores which property changed and reloads every control from the page. Setting a
        /// selection here raises the matching SelectedIndexChanged handler, which writes the same
        /// value back; the page's setters ignore equal values, so this doesn't loop.
        /// </summary>
        private void HandleCustomEvent(object sender, PropertyChangedEventArgs e)
        {
        if (this.customOptionsPage == null)
        {
          return;
        }
        checkboxLockConfirmation.Checked = (this.customOptionsPage.LockConfirmation == 0 ? false : true);
        // Throws if the stored index is outside -1 to 2, the range of the three items.
        comboBoxOnDownload.SelectedIndex = this.customOptionsPage.OnDownloadAction;
        // The enum is passed by name to the same text converter used for integers.
        comboBoxBoolDisplayFormat.SelectedItem = FormatIntegerOptionConverter.ToGlobalizedText(this.customOptionsPage.BoolDisplayFormatOption.ToString());
        comboBoxInt.SelectedItem = FormatIntegerOptionConverter.ToGlobalizedText(this.customOptionsPage.IntegerFormatOption);
        comboBoxReal.SelectedItem =  FormatRealOptionConverter.ToGlobalizedText(this.customOptionsPage.RealFormatOption);
        comboBoxLReal.SelectedItem = FormatRealOptionConverter.ToGlobalizedText(this.customOptionsPage.LRealFormatOption);
        return;
      }

      /// <summary>
      /// The selected position is the stored value, matching the item order set in the constructor.
      /// </summary>
      private void ComboBoxOnDownloadSelectedIndexChanged(object sender, EventArgs e)
      {
        if (this.customOptionsPage != null)
        {
          this.customOptionsPage.OnDownloadAction = this.comboBoxOnDownload.SelectedIndex;
        }
        return;
      }

      private void ComboBoxcBoolDisplayFormatSelectedIndexChanged(object sender, EventArgs e)
      {
           if (this.customOptionsPage != null)
           {
                // Item text goes back to its stored string, then to the enum; if parsing fails the
                // page keeps its old value.
                string s= FormatOptionConverter.ToRegistryValue(comboBoxBoolDisplayFormat.SelectedItem as string);
                FormatOptions.BoolDisplayFormat format;
                   if (Enum.TryParse<FormatOptions.BoolDisplayFormat>(s, out format))
                    {
                      this.customOptionsPage.BoolDisplayFormatOption = format;
                    }
               
             }
       return;
      }

        /// <summary>
        /// Stores the stored-string form of the chosen item, not its localized text.
        /// </summary>
        private void ComboBoxIntSelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.customOptionsPage != null)
            {
                this.customOptionsPage.IntegerFormatOption = FormatOptionConverter.ToRegistryValue(comboBoxInt.SelectedItem as string);
            }
            return;
        }

        private void ComboBoxRealSelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.customOptionsPage != null)
            {
                string ComboBoxRealSelect=FormatOptionConverter.ToRegistryValue(comboBoxReal.SelectedItem as string);
                this.customOptionsPage.RealFormatOption = ComboBoxRealSelect;
                 
              }
            return;
        }

        private void ComboBoxLRealSelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.customOptionsPage != null)
            {
                this.customOptionsPage.LRealFormatOption = FormatOptionConverter.ToRegistryValue(comboBoxLReal.SelectedItem as string);
            }
            return;
        }


    }
}
