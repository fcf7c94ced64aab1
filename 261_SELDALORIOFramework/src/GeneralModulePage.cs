/*
 * Shows a module's vendor, description, product type and revision, and lets the user pick a major
 * revision, minor revision and series from the manager's supported revisions. On load,
 * UpdateModuleTypeInfo decodes the current revision word, ParseRevisionList groups the supported
 * words by major, and InitComboxItems fills and selects the three combo boxes. The selection
 * handlers confirm each change with a Yes/No prompt, cascade the change down (major, then minor,
 * then series) and call OnModuleRevisionChanged. That method re-encodes the revision word and
 * raises ModuleRevisionChanged. The inherited suspendIsDirtyChangedEvent flag and the
 * showMessageBox field are shared by these methods to silence handlers during programmatic
 * changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using SELDALOR.IOFramework.Globalization;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;

namespace SELDALOR.IOFramework
{
    /// <summary>
    /// General page for I/O Module Configuration
    /// </summary>
    public class GeneralModulePage : ConfigPageBase
    {
        /// <summary>
        /// Distinct major revisions, as strings, in the order first seen in SupportedRevs; used as
        /// the major combo's items.
        /// </summary>
        private List<string> majorRevLists;
        /// <summary>
        /// Maps each major revision string to its (minor, series) pairs, one pair per supported
        /// revision word, so one minor can appear with several series.
        /// </summary>
        private Dictionary<string, List<KeyValuePair<string, string>>> revisionLists;
        /// <summary>
        /// Current major revision as a string, compared against combo items and parsed back to a
        /// byte in OnModuleRevisionChanged.
        /// </summary>
        private string curMajorValue;
        private string curMinorValue;
        private string curSeriesValue;
        /// <summary>
        /// Baud rate decoded from the current revision; the user cannot change it, and it is fed
        /// back unchanged when the revision word is rebuilt.
        /// </summary>
        private byte curBaudRate;
        /// <summary>
        /// While false, the three selection handlers return without prompting; it is cleared while
        /// a confirmed change is cascading to the other combos.
        /// </summary>
        private bool showMessageBox;
        /// <summary>
        /// Designer container; disposed in Dispose when disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblDesCaption;
        private System.Windows.Forms.Label lblProTypeCaption;
        private System.Windows.Forms.Label lblVendorIDCaption;
        private System.Windows.Forms.Label lblSeriesCaption;
        private System.Windows.Forms.Label lblDesValue;
        private System.Windows.Forms.Label lblProTypeValue;
        private System.Windows.Forms.Label lblVendorIDValue;
        private System.Windows.Forms.ComboBox cbMajorRevValue;
        private System.Windows.Forms.ComboBox cbMinorRevValue;
        private System.Windows.Forms.ComboBox cbSeriesValue;
        private System.Windows.Forms.PictureBox picBoxInformation;
        private System.Windows.Forms.Label lblInformation;
        private System.Windows.Forms.Label lblRevisionCaption;
        private System.Windows.Forms.Label lblRevisionValue;
        private System.Windows.Forms.Label lblSeriesValue;
        private System.Windows.Forms.TableLayoutPanel topLayoutPnl;
        /// <summary>
        /// Constructor
        /// </summary>.
        public GeneralModulePage(IModuleConfigPageMgr mgr)
            : base(mgr)
        {
            // Must run first because it creates every control that UpdateControlStatus and later
            // methods touch.
            InitializeComponent();
            // Leaves only the major combo enabled, so users change minor and series only through
            // the cascade from a major change.
            UpdateControlStatus();
        }
        #region properties
        /// <summary>
        /// Event to indicate module revision changed for rgs related locking.
        /// </summary>
        public event EventHandler<ModuleRevChangedEventArgs> ModuleRevisionChanged;
        
        /// <summary>
        ///  Return a list of supported revisions for this module
        /// </summary>
        public List<UInt16> SupportedRevs
        {
            get
            {
                // Without a manager the property yields null, and ParseRevisionList would then
                // fail on its foreach, so a manager is a precondition for loading.
                if (mgr_ != null)
                {
                    return mgr_.SupportedRevisions;
                }
                else
                {
                    return null;
                }
            }

        }
        #endregion
        #region protected methods
        /// <summary>
        /// set VendorID, Description, Product Type, Revision;
        /// </summary>
        protected virtual void UpdateModuleTypeInfo()
        {
            //set the captions
            lblVendorIDCaption.Text = IOFrameworkSDK.IOFrameworkVendorNameCaption;
            lblDesCaption.Text = IOFrameworkSDK.IOFrameworkDescriptionCaption;
            lblProTypeCaption.Text = IOFrameworkSDK.IOFrameworkProductTypeCaption;
            lblRevisionCaption.Text = IOFrameworkSDK.IOFrameworkRevisionCaption;
            lblSeriesCaption.Text = IOFrameworkSDK.IOFrameworkSeriesCaption;

            //set the contents
            lblDesValue.Text = mgr_.Description;
            // The raw ProdType code is turned into display text by GetProductType; codes with no
            // named case show the default text.
            lblProTypeValue.Text = GetProductType(mgr_.ProdType);
            lblVendorIDValue.Text = GetVendorName(mgr_.VendorID);
            string curseries;
            byte curmajor;
            byte curminor;
            byte baudRate;
            // Splits the manager's current revision word into series, major, minor and baud-rate
            // parts through out parameters.
            Utilities.ParseSeriesRevisionWord(mgr_.CurrentRevision, out curseries, out curmajor, out curminor, out baudRate);
            // The parts are cached as strings because the combo items are strings and all later
            // comparisons are string comparisons.
            curMajorValue = curmajor.ToString();
            curMinorValue = curminor.ToString();
            curSeriesValue = curseries;
            curBaudRate = baudRate;
            // The byte parts are widened to ushort for the MajorMinorRevision constructor.
            var rev = new MajorMinorRevision((ushort)curmajor, (ushort)curminor);
            // The revision label always shows the current major revision, whatever the series.
            lblRevisionValue.Text = rev.MajorRev.ToString();
            lblSeriesValue.Text = curSeriesValue;
            // Arms the confirmation prompts before the combos are filled.
            showMessageBox = true;
            // ParseRevisionList must run before InitComboxItems, which reads majorRevLists and
            // revisionLists.
            ParseRevisionList();
            InitComboxItems();
        }

        /// <summary>
        /// Disables the minor and series combos.
        /// </summary>
        private void UpdateControlStatus()
        {
            cbMinorRevValue.Enabled = false;
            cbSeriesValue.Enabled = false;
        }
        #endregion
        #region private methods
        /// <summary>
        /// helper method to return vendor name from vendor code
        /// </summary>
        private string GetVendorName(UInt16 vendor)
        {
            // Only code 1 maps to a named vendor; every other code, including 0, gets the
            // unknown-vendor caption.
            if (vendor == 1)
            {
                return IOFrameworkSDK.IOFrameWorkVendorNameAllenBrandleyCaption;
            }
            else
            {
                return IOFrameworkSDK.IOFrameWorkVendorNameUnknownCaption;
            }
        }

        /// <summary>
        /// get product type
        /// </summary>
        private string GetProductType(UInt16 prodType)
        {
            // The ushort is cast to the enum, so any value without a matching case falls through
            // to the default text.
            switch ((ProductType)prodType)
            {
                case ProductType.GeneralModule:
                    return Resource.IOFrameworkSDKProdTypeGeneral;
                case ProductType.DigitalModule:
                    return Resource.IOFrameworkSDKProdTypeDescrit;
                case ProductType.AnalogModule:
                    return Resource.IOFrameworkSDKProdTypeAnalog;
                case ProductType.CommunicateModule:
                    return Resource.IOFrameworkSDKProdTypeComms;
                default:
                    return Resource.IOFrameworkSDKProdTypeDef;
            }
        }

        /// <summary>
        /// Online-state changes leave this page unchanged.
        /// </summary>
        public override void OnIsOnlineChanged(OnlineStateChangeEventArgs e)
        {
        }
        /// <summary>
        /// Parse Revision List
        /// </summary>
        private void ParseRevisionList()
        {
            // The flag is raised for the duration of the rebuild and cleared at the end.
            suspendIsDirtyChangedEvent = true;
            majorRevLists = new List<string>();
            revisionLists = new Dictionary<string, List<KeyValuePair<string, string>>>();
            // Example: words decoding to (A,1,1), (B,1,2), (A,2,1) give majorRevLists ["1","2"]
            // and revisionLists {"1": [("1","A"),("2","B")], "2": [("1","A")]}.
            foreach (UInt16 item in SupportedRevs)
            {
                string series;
                byte major;
                byte minor;
                byte baudRate;
                Utilities.ParseSeriesRevisionWord(item, out series, out major, out minor, out baudRate);
                // Contains keeps each major once even when several words share it.
                if (!majorRevLists.Contains(major.ToString()))
                {
                    majorRevLists.Add(major.ToString());
                }
                var revisionPair = new KeyValuePair<string, string>(minor.ToString(), series);
                if (revisionLists.ContainsKey(major.ToString()))
                {
                    revisionLists[major.ToString()].Add(revisionPair);
                }
                else
                {
                    var minorList = new List<KeyValuePair<string, string>>();
                    minorList.Add(revisionPair);
                    revisionLists.Add(major.ToString(), minorList);
                }
            }
            suspendIsDirtyChangedEvent = false;
        }

        private void InitComboxItems()
        {
            // Assigning SelectedIndex below raises SelectedIndexChanged; the flag makes each
            // handler return at once, so initialization neither prompts nor raises
            // ModuleRevisionChanged.
            suspendIsDirtyChangedEvent = true;
            List<string> minorList = new List<string>();
            List<string> seriesList = new List<string>();
            // Added in majorRevLists order; if no item matches curMajorValue the combo stays
            // unselected.
            cbMajorRevValue.Items.AddRange(majorRevLists.ToArray());
            //set cbMajorRevValue
            for (var i = 0; i < cbMajorRevValue.Items.Count; i++)
            {
                string majorRev = cbMajorRevValue.Items[i] as string;
                if (majorRev != null && string.Equals(majorRev, curMajorValue, StringComparison.OrdinalIgnoreCase))
                {
                    cbMajorRevValue.SelectedIndex = i;
                    break;
                }
            }
            // Precondition: curMajorValue must be a key in revisionLists, that is, the current
            // revision must share its major with a supported revision, or the indexer throws
            // KeyNotFoundException.
            foreach (var item in revisionLists[curMajorValue])
            {
                minorList.Add(item.Key);
                // Only series paired with the current minor go into the series list, so the series
                // combo offers exactly the series valid for the current major and minor.
                if (string.Equals(item.Key, curMinorValue, StringComparison.OrdinalIgnoreCase))
                {
                    seriesList.Add(item.Value);
                }
            }
            //set cbMinorRevValue
            cbMinorRevValue.Items.AddRange(minorList.ToArray());
            for (var i = 0; i < cbMinorRevValue.Items.Count; i++)
            {
                string minorRev = cbMinorRevValue.Items[i] as string;
                if (minorRev != null && string.Equals(minorRev, curMinorValue, StringComparison.OrdinalIgnoreCase))
                {
                    cbMinorRevValue.SelectedIndex = i;
                    break;
                }
            }
            cbSeriesValue.Items.AddRange(seriesList.ToArray());
            for (var i = 0; i < cbSeriesValue.Items.Count; i++)
            {
                string series = cbSeriesValue.Items[i] as string;
                if (series != null && string.Equals(series, curSeriesValue, StringComparison.OrdinalIgnoreCase))
                {
                    cbSeriesValue.SelectedIndex = i;
                    break;
                }
            }
            suspendIsDirtyChangedEvent = false;
        }

        /// <summary>
        /// Rebuilds the minor combo from the chosen major's pairs, removing duplicate minors, and
        /// selects the first entry. Example: pairs ("9","A"), ("10","A"), ("9","B") give items
        /// "10","9" because the strings sort character by character.
        /// </summary>
        private void UpdateMinorControlValue(string curMajorRev)
        {
            List<string> minorList = new List<string>();
            foreach (var item in revisionLists[curMajorRev])
            {
                if (!minorList.Contains(item.Key))
                {
                    minorList.Add(item.Key);
                    minorList.Sort();
                }
            }
            cbMinorRevValue.Items.Clear();
            cbMinorRevValue.Items.AddRange(minorList.ToArray());
            if (cbMinorRevValue.Items.Count > 0)
            {
                // The index is set before curMinorValue is updated, so the minor handler fires
                // while the old value is still stored; it stays silent only because the caller has
                // cleared showMessageBox.
                cbMinorRevValue.SelectedIndex = 0;
                curMinorValue = cbMinorRevValue.SelectedItem as string;
            }
        }

        /// <summary>
        /// Reads the curMajorValue field rather than taking a major argument, so callers must store
        /// the new major before calling; the major handler does this first.
        /// </summary>
        private void UpdateSeriesControlValue(string curMinorRev)
        {
            List<string> seriesList = new List<string>();
            foreach (var item in revisionLists[curMajorValue])
            {
                // Keeps each series once, only for pairs whose minor matches, then sorts them.
                if (string.Equals(item.Key, curMinorRev, StringComparison.OrdinalIgnoreCase) && !seriesList.Contains(item.Value))
                {
                    seriesList.Add(item.Value);
                    seriesList.Sort();
                }
            }
            cbSeriesValue.Items.Clear();
            cbSeriesValue.Items.AddRange(seriesList.ToArray());
            if (cbSeriesValue.Items.Count > 0)
            {
                cbSeriesValue.SelectedIndex = 0;
                curSeriesValue = cbSeriesValue.SelectedItem as string;
            }
        }

        /// <summary>
        /// Reselects the item equal to curMajorValue after a declined change; if none matches, the
        /// selection is left as it is.
        /// </summary>
        private void RestoreMajorRevItem()
        {
            for (var i = 0; i < cbMajorRevValue.Items.Count; i++)
            {
                string majorRev = cbMajorRevValue.Items[i] as string;
                if (majorRev != null && string.Equals(majorRev, curMajorValue, StringComparison.OrdinalIgnoreCase))
                {
                    cbMajorRevValue.SelectedIndex = i;
                    return;
                }
            }
        }

        /// <summary>
        /// Reselects the item equal to curMinorValue after a declined change; if none matches, the
        /// selection is left as it is.
        /// </summary>
        private void RestoreMinorRevItem()
        {
            for (var i = 0; i < cbMinorRevValue.Items.Count; i++)
            {
                string minorRev = cbMinorRevValue.Items[i] as string;
                if (minorRev != null && string.Equals(minorRev, curMinorValue, StringComparison.OrdinalIgnoreCase))
                {
                    cbMinorRevValue.SelectedIndex = i;
                    return;
                }
            }
        }

        /// <summary>
        /// Reselects the item equal to curSeriesValue after a declined change; if none matches, the
        /// selection is left as it is.
        /// </summary>
        private void RestoreSeriesItem()
        {
            for (var i = 0; i < cbSeriesValue.Items.Count; i++)
            {
                string series = cbSeriesValue.Items[i] as string;
                if (series != null && string.Equals(series, curSeriesValue, StringComparison.OrdinalIgnoreCase))
                {
                    cbSeriesValue.SelectedIndex = i;
                    return;
                }
            }
        }
        #endregion
        #region inherited methods
        /// <summary>
        /// No configuration data is read into this page.
        /// </summary>
        protected override void InitializeConfigData(SELDALOR.DataAccessor.IConfigDataAccessor dataAccessor)
        {        }
        /// <summary>
        /// Initialize pageID
        /// </summary>
        protected override Guid InitializePageID()
        {
            // The ID is stored in the inherited field and also returned.
            pageID_ = CommDefs.GeneralPageID;
            return pageID_;
        }
        /// <summary>
        /// Initialize pageName
        /// </summary>
        protected override string InitializedPageName()
        {
            // The manager's catalog name fills the resource format string, so a manager is
            // required here too.
            pageName_ = string.Format(Resource.GeneralPageName, mgr_.CatalogName);
            return pageName_;
        }

        /// <summary>
        /// Handle Module Rev Changed
        /// </summary>
        private void OnModuleRevisionChanged()
        {
            // Returning while the flag is set keeps initialization from broadcasting a revision
            // change.
            if (suspendIsDirtyChangedEvent)
            {
                return;
            }
            // Stays 0 and no event is raised if either cached value fails to parse as a byte, for
            // example when it is null after a combo was cleared.
            UInt16 moduleRev = 0;
            byte majorRev;
            bool isMajorNum = byte.TryParse(curMajorValue, out majorRev);
            byte minorRev;
            bool isMinorNum = byte.TryParse(curMinorValue, out minorRev);
            if (isMajorNum && isMinorNum)
            {
                // Re-encodes the current series, major and minor with the baud rate decoded at
                // load, so the baud-rate part of the word is carried over unchanged.
                moduleRev = Utilities.GenerateSeriesRevisionWord(curSeriesValue, majorRev, minorRev, curBaudRate);
                // Reads the delegate once into a local, so the null check and the call below use
                // the same handler list even if subscribers change in between.
                EventHandler<ModuleRevChangedEventArgs> moduleRevChanged = Interlocked.CompareExchange(ref ModuleRevisionChanged, null, null);
                if (moduleRevChanged != null)
                {
                    moduleRevChanged(this, new ModuleRevChangedEventArgs(mgr_.IOModuleObj, moduleRev));
                }
            }
        }
        #endregion
        #region event handler for ui events
        /// <summary>
        /// Handle Major Rev Value Change
        /// </summary>
        private void cbMajorRevValue_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Returns at once while combos are filled programmatically.
            if (suspendIsDirtyChangedEvent)
            {
                return;
            }
            ComboBox comboBox = sender as ComboBox;
            string value = string.Empty;
            if (comboBox != null)
            {
                // SelectedItem is null when nothing is selected, and value is then null.
                value = comboBox.SelectedItem as string;
            }
            // An equal value means the selection was restored programmatically, and that needs no
            // prompt.
            if (value == curMajorValue)
            {
                return;
            }
            if (!showMessageBox)
            {
                return;
            }
            var actionResult = MessageBox.Show(Resource.ModulePageRevisionChangeMessage,
                Resource.ModulePageGeneralCaption,
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question);
            // Cleared before the cascade because UpdateMinorControlValue and RestoreMajorRevItem
            // change SelectedIndex and re-enter the handlers; with the flag false those nested
            // calls return without a second prompt.
            showMessageBox = false;
            if (actionResult == DialogResult.Yes)
            {
                // Stored before the cascade because UpdateSeriesControlValue reads the field.
                curMajorValue = value;
                //Update minor and series comboBox's value
                UpdateMinorControlValue(curMajorValue);
                UpdateSeriesControlValue(curMinorValue);
                //Update module rev
                OnModuleRevisionChanged();
            }
            else
            {//Restore to the earlier Major Value
                RestoreMajorRevItem();
            }
            // Re-arms prompts only after all nested selection events have run.
            showMessageBox = true;
        }

        /// <summary>
        /// Handle Minor Rev Value Change
        /// </summary>
        private void cbMinorRevValue_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (suspendIsDirtyChangedEvent)
            {
                return;
            }
            ComboBox comboBox = sender as ComboBox;
            string value = string.Empty;
            if (comboBox != null)
            {
                value = comboBox.SelectedItem as string;
            }
            if (value == curMinorValue)
            {
                return;
            }
            if (!showMessageBox)
            {
                return;
            }
            var actionResult = MessageBox.Show(Resource.ModulePageRevisionChangeMessage,
                Resource.ModulePageGeneralCaption,
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question);
            // Cleared so the series cascade and the restore below do not open nested prompts.
            showMessageBox = false;
            if (actionResult == DialogResult.Yes)
            {
                curMinorValue = value;
                //Update series comboBox's value
                UpdateSeriesControlValue(curMinorValue);
                //Update module rev
                OnModuleRevisionChanged();
            }
            else
            {//Restore to the earlier MinorRevValue
                RestoreMinorRevItem();
            }
            showMessageBox = true;
        }

        /// <summary>
        /// Handle Series Value Change
        /// </summary>
        private void cbSeriesValue_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (suspendIsDirtyChangedEvent)
            {
                return;
            }
            ComboBox comboBox = sender as ComboBox;
            string value = string.Empty;
            if (comboBox != null)
            {
                value = comboBox.SelectedItem as string;
            }
            if (value == curSeriesValue)
            {
                return;
            }
            if (!showMessageBox)
            {
                return;
            }
            var actionResult = MessageBox.Show(Resource.ModulePageRevisionChangeMessage,
                              Resource.ModulePageGeneralCaption,
                              MessageBoxButtons.YesNo,
                              MessageBoxIcon.Question);
            // No showMessageBox toggle is needed here: RestoreSeriesItem re-raises this handler
            // with the stored value, and the equality check above returns early.
            if (actionResult == DialogResult.Yes)
            {
                curSeriesValue = value;
                //Update module rev
                OnModuleRevisionChanged();
            }
            else
            {
                //Restore to the earlier Series Value
                RestoreSeriesItem();
            }
        }

        /// <summary>
        /// Populates labels and combos before base.OnLoad raises the Load event, so Load
        /// subscribers see filled controls.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            UpdateModuleTypeInfo();
            base.OnLoad(e);
        }
        #endregion
        #region Dispose Components
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // Drops all subscribers, so a disposed page no longer calls outside handlers.
            ModuleRevisionChanged = null;

            base.Dispose(disposing);
        }
        #endregion
        #region Component Designer generated code
        /// <summary>
        /// Places every control in an eight-row table of 12.5% rows, with captions in column 0 and
        /// values in column 2. The three combos, the series labels and the information controls
        /// start hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblDesCaption = new System.Windows.Forms.Label();
            this.lblProTypeCaption = new System.Windows.Forms.Label();
            this.lblVendorIDCaption = new System.Windows.Forms.Label();
            this.lblSeriesCaption = new System.Windows.Forms.Label();
            this.lblDesValue = new System.Windows.Forms.Label();
            this.lblProTypeValue = new System.Windows.Forms.Label();
            this.lblVendorIDValue = new System.Windows.Forms.Label();
            this.cbMajorRevValue = new System.Windows.Forms.ComboBox();
            this.cbMinorRevValue = new System.Windows.Forms.ComboBox();
            this.cbSeriesValue = new System.Windows.Forms.ComboBox();
            this.picBoxInformation = new System.Windows.Forms.PictureBox();
            this.lblInformation = new System.Windows.Forms.Label();
            this.lblRevisionCaption = new System.Windows.Forms.Label();
            this.lblRevisionValue = new System.Windows.Forms.Label();
            this.lblSeriesValue = new System.Windows.Forms.Label();
            this.topLayoutPnl = new System.Windows.Forms.TableLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxInformation)).BeginInit();
            this.topLayoutPnl.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblDesCaption
            // 
            this.lblDesCaption.AutoSize = true;
            this.lblDesCaption.Location = new System.Drawing.Point(3, 32);
            this.lblDesCaption.Name = "lblDesCaption";
            this.lblDesCaption.Size = new System.Drawing.Size(63, 13);
            this.lblDesCaption.TabIndex = 2;
            this.lblDesCaption.Text = "Description:";
            // 
            // lblProTypeCaption
            // 
            this.lblProTypeCaption.AutoSize = true;
            this.lblProTypeCaption.Location = new System.Drawing.Point(3, 64);
            this.lblProTypeCaption.Name = "lblProTypeCaption";
            this.lblProTypeCaption.Size = new System.Drawing.Size(74, 13);
            this.lblProTypeCaption.TabIndex = 3;
            this.lblProTypeCaption.Text = "Product Type:";
            // 
            // lblVendorIDCaption
            // 
            this.lblVendorIDCaption.AutoSize = true;
            this.lblVendorIDCaption.Location = new System.Drawing.Point(3, 0);
            this.lblVendorIDCaption.Name = "lblVendorIDCaption";
            this.lblVendorIDCaption.Size = new System.Drawing.Size(58, 13);
            this.lblVendorIDCaption.TabIndex = 4;
            this.lblVendorIDCaption.Text = "Vendor ID:";
            // 
            // lblSeriesCaption
            // 
            this.lblSeriesCaption.AutoSize = true;
            this.lblSeriesCaption.Location = new System.Drawing.Point(3, 128);
            this.lblSeriesCaption.Name = "lblSeriesCaption";
            this.lblSeriesCaption.Size = new System.Drawing.Size(39, 13);
            this.lblSeriesCaption.TabIndex = 7;
            this.lblSeriesCaption.Text = "Series:";
            this.lblSeriesCaption.Visible = false;
            // 
            // lblDesValue
            // 
            this.lblDesValue.AutoSize = true;
            this.lblDesValue.Location = new System.Drawing.Point(113, 32);
            this.lblDesValue.Name = "lblDesValue";
            this.lblDesValue.Size = new System.Drawing.Size(186, 13);
            this.lblDesValue.TabIndex = 9;
            this.lblDesValue.Text = "16-channel universal DC input module";
            // 
            // lblProTypeValue
            // 
            this.lblProTypeValue.AutoSize = true;
            this.lblProTypeValue.Location = new System.Drawing.Point(113, 64);
            this.lblProTypeValue.Name = "lblProTypeValue";
            this.lblProTypeValue.Size = new System.Drawing.Size(30, 13);
            this.lblProTypeValue.TabIndex = 10;
            this.lblProTypeValue.Text = "0x07";
            // 
            // lblVendorIDValue
            // 
            this.lblVendorIDValue.AutoSize = true;
            this.lblVendorIDValue.Location = new System.Drawing.Point(113, 0);
            this.lblVendorIDValue.Name = "lblVendorIDValue";
            this.lblVendorIDValue.Size = new System.Drawing.Size(68, 13);
            this.lblVendorIDValue.TabIndex = 11;
            this.lblVendorIDValue.Text = "Sample Vendor";
            // 
            // cbMajorRevValue
            // 
            this.cbMajorRevValue.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMajorRevValue.FormattingEnabled = true;
            this.cbMajorRevValue.Location = new System.Drawing.Point(113, 163);
            this.cbMajorRevValue.Name = "cbMajorRevValue";
            this.cbMajorRevValue.Size = new System.Drawing.Size(50, 21);
            this.cbMajorRevValue.TabIndex = 13;
            this.cbMajorRevValue.Visible = false;
            this.cbMajorRevValue.SelectedIndexChanged += new System.EventHandler(this.cbMajorRevValue_SelectedIndexChanged);
            // 
            // cbMinorRevValue
            // 
            this.cbMinorRevValue.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMinorRevValue.FormattingEnabled = true;
            this.cbMinorRevValue.Location = new System.Drawing.Point(113, 195);
            this.cbMinorRevValue.Name = "cbMinorRevValue";
            this.cbMinorRevValue.Size = new System.Drawing.Size(50, 21);
            this.cbMinorRevValue.TabIndex = 15;
            this.cbMinorRevValue.Visible = false;
            this.cbMinorRevValue.SelectedIndexChanged += new System.EventHandler(this.cbMinorRevValue_SelectedIndexChanged);
            // 
            // cbSeriesValue
            // 
            this.cbSeriesValue.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSeriesValue.FormattingEnabled = true;
            this.cbSeriesValue.Location = new System.Drawing.Point(113, 227);
            this.cbSeriesValue.Name = "cbSeriesValue";
            this.cbSeriesValue.Size = new System.Drawing.Size(50, 21);
            this.cbSeriesValue.TabIndex = 17;
            this.cbSeriesValue.Visible = false;
            this.cbSeriesValue.SelectedIndexChanged += new System.EventHandler(this.cbSeriesValue_SelectedIndexChanged);
            // 
            // picBoxInformation
            // 
            this.picBoxInformation.Location = new System.Drawing.Point(335, 0);
            this.picBoxInformation.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.picBoxInformation.Name = "picBoxInformation";
            this.picBoxInformation.Size = new System.Drawing.Size(32, 30);
            this.picBoxInformation.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picBoxInformation.TabIndex = 18;
            this.picBoxInformation.TabStop = false;
            this.picBoxInformation.Visible = false;
            // 
            // lblInformation
            // 
            this.lblInformation.Location = new System.Drawing.Point(373, 0);
            this.lblInformation.Name = "lblInformation";
            this.topLayoutPnl.SetRowSpan(this.lblInformation, 4);
            this.lblInformation.Size = new System.Drawing.Size(180, 112);
            this.lblInformation.TabIndex = 19;
            this.lblInformation.Visible = false;
            // 
            // lblRevisionCaption
            // 
            this.lblRevisionCaption.AutoSize = true;
            this.lblRevisionCaption.Location = new System.Drawing.Point(3, 96);
            this.lblRevisionCaption.Name = "lblRevisionCaption";
            this.lblRevisionCaption.Size = new System.Drawing.Size(51, 13);
            this.lblRevisionCaption.TabIndex = 20;
            this.lblRevisionCaption.Text = "Revision:";
            // 
            // lblRevisionValue
            // 
            this.lblRevisionValue.AutoSize = true;
            this.lblRevisionValue.Location = new System.Drawing.Point(113, 96);
            this.lblRevisionValue.Name = "lblRevisionValue";
            this.lblRevisionValue.Size = new System.Drawing.Size(37, 13);
            this.lblRevisionValue.TabIndex = 21;
            this.lblRevisionValue.Text = "01. 01";
            // 
            // lblSeriesValue
            // 
            this.lblSeriesValue.AutoSize = true;
            this.lblSeriesValue.Location = new System.Drawing.Point(113, 128);
            this.lblSeriesValue.Name = "lblSeriesValue";
            this.lblSeriesValue.Size = new System.Drawing.Size(20, 13);
            this.lblSeriesValue.TabIndex = 23;
            this.lblSeriesValue.Text = "0A";
            this.lblSeriesValue.Visible = false;
            // 
            // topLayoutPnl
            // 
            this.topLayoutPnl.ColumnCount = 7;
            this.topLayoutPnl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.topLayoutPnl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.topLayoutPnl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.topLayoutPnl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.topLayoutPnl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.topLayoutPnl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.topLayoutPnl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.topLayoutPnl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.topLayoutPnl.Controls.Add(this.lblVendorIDCaption, 0, 0);
            this.topLayoutPnl.Controls.Add(this.picBoxInformation, 4, 0);
            this.topLayoutPnl.Controls.Add(this.lblSeriesValue, 2, 4);
            this.topLayoutPnl.Controls.Add(this.cbSeriesValue, 2, 7);
            this.topLayoutPnl.Controls.Add(this.lblInformation, 5, 0);
            this.topLayoutPnl.Controls.Add(this.cbMinorRevValue, 2, 6);
            this.topLayoutPnl.Controls.Add(this.lblRevisionValue, 2, 3);
            this.topLayoutPnl.Controls.Add(this.cbMajorRevValue, 2, 5);
            this.topLayoutPnl.Controls.Add(this.lblVendorIDValue, 2, 0);
            this.topLayoutPnl.Controls.Add(this.lblDesValue, 2, 1);
            this.topLayoutPnl.Controls.Add(this.lblProTypeValue, 2, 2);
            this.topLayoutPnl.Controls.Add(this.lblDesCaption, 0, 1);
            this.topLayoutPnl.Controls.Add(this.lblProTypeCaption, 0, 2);
            this.topLayoutPnl.Controls.Add(this.lblRevisionCaption, 0, 3);
            this.topLayoutPnl.Controls.Add(this.lblSeriesCaption, 0, 4);
            this.topLayoutPnl.Location = new System.Drawing.Point(8, 20);
            this.topLayoutPnl.Name = "topLayoutPnl";
            this.topLayoutPnl.RowCount = 8;
            this.topLayoutPnl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.5F));
            this.topLayoutPnl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.5F));
            this.topLayoutPnl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.5F));
            this.topLayoutPnl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.5F));
            this.topLayoutPnl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.5F));
            this.topLayoutPnl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.5F));
            this.topLayoutPnl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.5F));
            this.topLayoutPnl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.5F));
            this.topLayoutPnl.Size = new System.Drawing.Size(632, 262);
            this.topLayoutPnl.TabIndex = 24;
            // 
            // GeneralModulePage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.topLayoutPnl);
            this.Name = "GeneralModulePage";
            this.Size = new System.Drawing.Size(667, 313);
            ((System.ComponentModel.ISupportInitialize)(this.picBoxInformation)).EndInit();
            this.topLayoutPnl.ResumeLayout(false);
            this.topLayoutPnl.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
