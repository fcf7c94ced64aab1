using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using System.Globalization;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ZenmeTro;
using RADrvWizardControls;

namespace DataLoggingWizard
{
    /// <summary>
    /// These attributes tell the host which protocols, client levels and client versions this
    /// wizard supports, and that it only reads from the device.
    /// </summary>
    [ZenmeTro.SupportedProtocols(ProtocolFlags.DPI)]
    [SupportedClientLevels(ClientLevelFlags.All)]
    [WizardType(WizardTypes.Diagnostic)]
    [SupportedClientVersion("5.02,-1,-1,1.00")]
    [WizardDescTip("DataLoggingWizard.DataLoggingWizard2_Resources.DataLoggingWizard2", typeof(DataLogging_Wizard))]
    public class DataLogging_Wizard : TreeWizardForm
    {
        /// <summary>
        /// The order matches the AddPage order, giving welcome 0, choice 1 and progress 2.
        /// </summary>
        private enum pages : int
        {
            welcome,
            choice,
            progress
        }
        /// <summary>
        /// This is the amount of time between reads.
        /// </summary>
        private TimeSpan m_ReadPeriod = new TimeSpan(0);
        /// <summary>
        /// This is the amount of time used to get all chosen parameters.
        /// </summary>
        private TimeSpan m_ReadTime;
        /// <summary>
        /// This is a list of all the parameters to read.
        /// </summary>
        public List<ParameterData> m_AllParametersToRead = new List<ParameterData>();

        private System.ComponentModel.IContainer components;

        public TimeSpan ReadPeriod
        {
            [DebuggerStepThrough]
            get { return m_ReadPeriod; }
            [DebuggerStepThrough]
            set { m_ReadPeriod = value; }
        }
        public TimeSpan ReadTime
        {
            [DebuggerStepThrough]
            get { return m_ReadTime; }
            [DebuggerStepThrough]
            set { m_ReadTime = value; }
        }

        protected ProgressPage m_ProgressPage;
        protected ParamChoice m_ChoicePage;
        private bool m_bIsLogging = false;

        public DataLogging_Wizard(DeviceAccess da)
            : base(da)
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();
            WelcomePage welcomePage = new WelcomePage();
            // The choice and progress pages get the wizard so they can update the chosen
            // parameters, the timing and the logging state.
            m_ChoicePage = new ParamChoice(this);
            m_ProgressPage = new ProgressPage(this);

            this.AddPage(welcomePage);
            this.AddPage(m_ChoicePage);
            this.AddPage(m_ProgressPage);
        }

        // returns the localized description of this wizard
        public string WizardDescription
        {
            get { return My.Resources.DataLoggingWizard2.WizardDescription;}
        }
        // returns the localized tooltips of this wizard
        public string WizardToolTips
        {
            get { return My.Resources.DataLoggingWizard2.WizardToolTips;}
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            bool bIsClosing = true;
            // Any DialogResult other than Cancel is taken as a finish. The progress page decides
            // in both cases whether the form may close, so logging can hold the form open.
            if (this.DialogResult != DialogResult.Cancel)
            {
                // This means that the form is closing because wizard is finishing
                bIsClosing = m_ProgressPage.Closing();
            }
            else
            {
                // This means that the form is closing because user canceled the wizard
                bIsClosing = m_ProgressPage.Canceling();
            }

            // The base handler runs only when closing goes ahead, so its closing logic is never
            // reached for a close that was vetoed.
            if (bIsClosing == false)
            {
                // Force to stay open if needed.
                e.Cancel = true;
            }
            else
            {
                base.OnFormClosing(e);
            }
        }
        /// <summary>
        /// determine button state based on pages
        /// </summary>
        /// <remarks>overriden for this wizard</remarks>
        public override void SetActiveButtons()
        {
            if (this.InvokeRequired)
            {
                // Marshals to the UI thread, so logging code may call this from a worker thread.
                // The call blocks until the buttons are updated.
                this.Invoke(new System.Threading.ThreadStart(SetActiveButtons));
            }
            else
            {
                // Cancel is re-enabled on every pass before the base logic and the per-page rules
                // run. A page that disabled it earlier does not stay disabled after leaving that
                // state.
                cancelBtn.Enabled = true;

                // call the normal SetActiveButton logic
                base.SetActiveButtons();


                // These indices follow the order of the AddPage calls in the constructor and the
                // order of the pages enum. Reordering pages means updating all three together.
                switch (this.Pages.IndexOf(this.CurrentPage))
                {
                    case 0:
                        // on welcome page
                        this.finishButton.Enabled = false;
                        break;
                    case 1:
                        this.finishButton.Enabled = false;

                        if (0 < m_AllParametersToRead.Count)
                        {
                            if (0.0 < ReadTime.TotalMilliseconds)
                            {
                                // Next is enabled only when the period is positive and fits at
                                // least once into the capture time. For example, a 10 s capture
                                // with a 1 s period gives ten reads; a 20 s period against a 10 s
                                // capture keeps Next disabled.
                                if ((0 < ReadPeriod.TotalMilliseconds) && ReadTime >= ReadPeriod)
                                {
                                    this.nextButton.Enabled = true;
                                }
                                else
                                    this.nextButton.Enabled = false;
                            }
                            else
                                this.nextButton.Enabled = false;
                        }
                        else
                            this.nextButton.Enabled = false;
                        break;
                    case 2:
                        // While logging, Back is blocked. Once logging is over, Cancel is blocked,
                        // so only Finish or Back remain.
                        if (this.m_bIsLogging)
                        {
                            this.backButton.Enabled = false;
                        }
                        else
                        {
                            this.cancelBtn.Enabled = false;
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        private delegate void EndLoggingDel();

        /// <summary>
        /// Lets the wizard know that logging has started.
        /// </summary>
        public void StartingLogging()
        {
            // The flag is set before the button refresh so the progress-page rule sees the new
            // state. SetActiveButtons marshals itself, so this is safe from any thread.
            this.m_bIsLogging = true;
            this.SetActiveButtons();
        }
        /// <summary>
        /// Lets the Wizard know that logging has ended.
        /// </summary>
        public void EndLogging()
        {
            if (this.InvokeRequired)
            {
                // Re-enters on the UI thread so the flag change and the button refresh happen
                // there together.
                this.Invoke(new EndLoggingDel(EndLogging));
            }
            else
            {
                this.m_bIsLogging = false;
                this.SetActiveButtons();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Windows Form Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataLogging_Wizard));
            this.treePagePanel.SuspendLayout();
            this.buttonPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.wizardInfoProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.wizardErrorProvider)).BeginInit();
            this.SuspendLayout();
            //
            // wizardToolTip overridden
            // 
            this.wizardToolTip.SetToolTip(this.cancelBtn, resources.GetString("cancelBtn.ToolTip"));
            this.wizardToolTip.SetToolTip(this.hlpButton, resources.GetString("hlpButton.ToolTip"));
            this.wizardToolTip.SetToolTip(this.nextButton, resources.GetString("nextButton.ToolTip"));
            this.wizardToolTip.SetToolTip(this.finishButton, resources.GetString("finishButton.ToolTip"));
            // 
            // treePagePanel
            // 
            resources.ApplyResources(this.treePagePanel, "treePagePanel");
            // 
            // pagePanel
            // 
            resources.ApplyResources(this.pagePanel, "pagePanel");
            // 
            // wizNavTreeViewPanel
            // 
            resources.ApplyResources(this.wizNavTreeViewPanel, "wizNavTreeViewPanel");
            // 
            // wizNavTreeView
            // 
            this.wizNavTreeView.LineColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.wizNavTreeView, "wizNavTreeView");
            this.wizardToolTip.SetToolTip(this.wizNavTreeView, resources.GetString("wizNavTreeView.ToolTip"));
            // 
            // buttonPanel
            //
            resources.ApplyResources(this.buttonPanel, "buttonPanel");
            // 
            // buttonPanelTopBorderGroupBox
            // 
            resources.ApplyResources(this.buttonPanelTopBorderGroupBox, "buttonPanelTopBorderGroupBox");
            this.wizardToolTip.SetToolTip(this.backButton, resources.GetString("backButton.ToolTip"));            
            // 
            // wizNavTreeViewImageList
            // 
            this.wizNavTreeViewImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("wizNavTreeViewImageList.ImageStream"))) ?? this.wizNavTreeViewImageList.ImageStream;
            this.wizNavTreeViewImageList.Images.SetKeyName(0, "");
            this.wizNavTreeViewImageList.Images.SetKeyName(1, "");
            this.wizNavTreeViewImageList.Images.SetKeyName(2, "");
            this.wizNavTreeViewImageList.Images.SetKeyName(3, "");
            this.wizNavTreeViewImageList.Images.SetKeyName(4, "");
            this.wizNavTreeViewImageList.Images.SetKeyName(5, "");
            this.wizNavTreeViewImageList.Images.SetKeyName(6, "");
            this.wizNavTreeViewImageList.Images.SetKeyName(7, "");
            this.wizNavTreeViewImageList.Images.SetKeyName(8, "");
            this.wizNavTreeViewImageList.Images.SetKeyName(9, "");
            this.wizNavTreeViewImageList.Images.SetKeyName(10, "");
            // 
            // DataLogging_Wizard
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ForceSequentialPages = true;
            this.Name = "DataLogging_Wizard";
            this.ShowNavigationTree = false;
            this.WritePagesOnFinish = false;
            this.treePagePanel.ResumeLayout(false);
            this.buttonPanel.ResumeLayout(false);
            this.buttonPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.wizardInfoProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.wizardErrorProvider)).EndInit();
            this.ResumeLayout(false);
        }
    }

    /// <summary>
    /// Information on what is going to be read from the device.
    /// </summary>
    public class ParameterData
    {
        /// <summary>
        /// Information on the given parameter.
        /// </summary>
        public ParamInfo ParameterInformation;
        /// <summary>
        /// Which bit to read.
        /// </summary>
        public int BitToRead;
    }

    /// <summary>
    /// This is the data that is stored to/read from a file.
    /// </summary>
    [Serializable()]
    public class SavingData : ISerializable
    {
        private const uint m_Version = 1;
        private const string m_Version_NAME = "v";
        private const string m_InstanceList_NAME = "il";
        private const string m_SampleInterval_NAME = "si";
        private const string m_SizeOfCapture_NAME = "soc";
        private const string m_UseSamples_NAME = "us";

        /// <summary>
        /// This is the amount of time between reads.
        /// </summary>
        public TimeSpan SampleInterval;
        /// <summary>
        /// This is the length of time to collect data.
        /// </summary>
        public TimeSpan SizeOfCapture;
        /// <summary>
        /// Determines if we should use uploaded data or the sample interval.
        /// </summary>
        public bool UseSamples;
        /// <summary>
        /// This is the list of all the parameter information.
        /// </summary>
        public List<SavingInstanceData> InstanceData = new List<SavingInstanceData>();
        /// <summary>
        /// Initializes a new Saving data
        /// </summary>
        /// <param name="instanceData"></param>
        /// <param name="sampleInterval"></param>
        /// <param name="sizeOfCapture"></param>
        /// <param name="useSamples"></param>
        public SavingData(ICollection<SavingInstanceData> instanceData, TimeSpan sampleInterval, TimeSpan sizeOfCapture, bool useSamples)
        {
            // Copies the given collection, so later changes to the caller's collection don't
            // affect this object.
            InstanceData = new List<SavingInstanceData>(instanceData);
            SampleInterval = sampleInterval;
            SizeOfCapture = sizeOfCapture;
            UseSamples = useSamples;
        }

        /// <summary> Formatter ctor </summary>
        protected SavingData(SerializationInfo info, StreamingContext context)
        {
            if (null == info)
                throw new ArgumentException("info");
            //With verion 1
            if (info.GetUInt32(m_Version_NAME) > m_Version)
            {
                throw new VersionException();
            }
            InstanceData = (List<SavingInstanceData>)info.GetValue(m_InstanceList_NAME, typeof(List<SavingInstanceData>));
            SampleInterval = (TimeSpan)info.GetValue(m_SampleInterval_NAME, typeof(TimeSpan));
            SizeOfCapture = (TimeSpan)info.GetValue(m_SizeOfCapture_NAME, typeof(TimeSpan));
            UseSamples = info.GetBoolean(m_UseSamples_NAME);
        }

        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
                throw new ArgumentException("info");
            // The version is written first under its own key, and the formatter constructor checks
            // it before reading anything else.
            info.AddValue(m_Version_NAME, m_Version);
            info.AddValue(m_InstanceList_NAME, InstanceData, typeof(List<SavingInstanceData>));
            info.AddValue(m_SampleInterval_NAME, SampleInterval, typeof(TimeSpan));
            info.AddValue(m_SizeOfCapture_NAME, SizeOfCapture, typeof(TimeSpan));
            info.AddValue(m_UseSamples_NAME, UseSamples);
        }

        /// <summary>
        /// Saves the file
        /// </summary>
        /// <param name="writer">The xml writer to save with</param>
        internal void Save(System.Xml.XmlWriter writer)
        {
            writer.WriteStartElement("DataLoggingWizardSettings");
            writer.WriteAttributeString("Version", m_Version.ToString(System.Globalization.CultureInfo.InvariantCulture));
            // Written with TimeSpan's default format, which TimeSpan.Parse reads back in Load.
            writer.WriteAttributeString("SampleInterval", this.SampleInterval.ToString());
            writer.WriteAttributeString("SizeOfCapture", this.SizeOfCapture.ToString());
            // Written as "True" or "False", which bool.Parse accepts when the file is loaded.
            writer.WriteAttributeString("UseSamples", this.UseSamples.ToString());

            writer.WriteStartElement("Parameters");
            foreach (SavingInstanceData data in this.InstanceData)
            {
                writer.WriteStartElement("Item");
                writer.WriteAttributeString("Port", data.Port.ToString(System.Globalization.CultureInfo.InvariantCulture));
                writer.WriteAttributeString("Number", data.Number.ToString(System.Globalization.CultureInfo.InvariantCulture));
                writer.WriteAttributeString("Bit", data.Bit.ToString(System.Globalization.CultureInfo.InvariantCulture));
                // Written as the enum member name, which Enum.Parse in Load turns back into the
                // value. Renaming a member breaks files that were saved with the old name.
                writer.WriteAttributeString("ParameterType", data.Type.ToString());
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        /// <summary>
        /// Loads the data from the file
        /// </summary>
        /// <param name="document">The XML document to load from</param>
        /// <returns>A data file</returns>
        internal static SavingData Load(System.Xml.XmlDocument document)
        {
            // A load starts from empty defaults; any attribute missing from the file keeps zero or
            // false.
            SavingData data = new SavingData(new List<SavingInstanceData>(), TimeSpan.Zero, TimeSpan.Zero, false);
            // Reads the second top-level node of the document as the settings element, so the file
            // is expected to hold one node, such as the XML declaration, before it. The root's
            // Version attribute is not checked here.
            System.Xml.XmlNode entireConfigNode = document.ChildNodes[1];
            foreach (System.Xml.XmlAttribute Attrib in entireConfigNode.Attributes)
            {
                switch (Attrib.Name)
                {
                    case "SampleInterval":
                        // A malformed value throws here, and the whole load fails rather than
                        // falling back to zero.
                        data.SampleInterval = TimeSpan.Parse(Attrib.Value);
                        break;
                    case "SizeOfCapture":
                        data.SizeOfCapture = TimeSpan.Parse(Attrib.Value);
                        break;
                    case "UseSamples":
                        data.UseSamples = bool.Parse(Attrib.Value);
                        break;
                }
            }

            //This is the parameter information that was read.
            System.Xml.XmlNode paramNode = entireConfigNode.SelectSingleNode("Parameters");
            // A file without a Parameters element loads with an empty list.
            if (null != paramNode)
            {
                foreach (System.Xml.XmlNode paramNode2 in paramNode.ChildNodes)
                {
                    // Only Item children are read; other nodes are skipped.
                    if (paramNode2.Name == "Item")
                    {
                        //default values
                        SavingInstanceData sId = new SavingInstanceData(ParameterType.RealParameter, 0, 1, -2);
                        foreach (System.Xml.XmlAttribute Attrib in paramNode2.Attributes)
                        {
                            switch (Attrib.Name)
                            {
                                case "Port":
                                    // Parsed with the invariant culture to match how Save wrote
                                    // them.
                                    sId.Port = Int32.Parse(Attrib.Value, CultureInfo.InvariantCulture);
                                    break;
                                case "Number":
                                    sId.Number = Int32.Parse(Attrib.Value, CultureInfo.InvariantCulture);
                                    break;
                                case "Bit":
                                    sId.Bit = Int32.Parse(Attrib.Value, CultureInfo.InvariantCulture);
                                    break;
                                case "ParameterType":
                                    sId.Type = (ParameterType)Enum.Parse(typeof(ParameterType), Attrib.Value);
                                    break;
                            }
                        }
                        data.InstanceData.Add(sId);
                    }
                }
            }
            return data;
        }
    }

    /// <summary>
    /// This is the saved data inside of a file.
    /// </summary>
    [Serializable()]
    public class SavingInstanceData : ISerializable
    {
        private const uint m_Version = 1;

        private const string m_type_NAME = "t";
        //Name is odd because of Port is a reserved ditty on the capi.
        private const string m_port_NAME = "P";
        /// <summary>
        /// These short keys are the stored names in serialized data. Changing one makes existing
        /// data unreadable.
        /// </summary>
        private const string m_number_NAME = "P#";
        private const string m_Version_NAME = "v";
        private const string m_bit_NAME = "b";
        /// <summary>
        /// The parameter port number. Valid values are 0 - 65535.
        /// </summary>
        public int Port;
        /// <summary>
        /// The parameter number. Valid values are 0 - 65535. 
        /// </summary>
        public int Number;
        /// <summary>
        /// The sub parameter number. Valid values are -2 - 31 or SubparameterNone.
        /// </summary>
        public int Bit;
        /// <summary>
        /// The type of parameter (TCAN1512's)
        /// </summary>
        public ParameterType Type = ParameterType.RealParameter;

        /// <summary>
        /// Creates a new SavingInstanceData.
        /// </summary>
        /// <param name="type">The type of parameter (TCAN1512's)</param>
        /// <param name="port">The parameter port number. Valid values are 0 - 65535.</param>
        /// <param name="number">The parameter number. Valid values are 0 - 65535. </param>
        /// <param name="bit">The sub parameter number. Valid values are -2 - 31 or SubparameterNone. </param>
        public SavingInstanceData(ParameterType type, int port, int number, int bit)
        {
            Type = type;
            Port = port;
            Number = number;
            Bit = bit;
        }

        /// <summary> Formatter ctor </summary>
        protected SavingInstanceData(SerializationInfo info, StreamingContext context)
        {
            if (null == info)
                throw new ArgumentException("info");
            // The same rule as SavingData applies: a newer version is refused, and the same or an
            // older one is read.
            if (info.GetUInt32(m_Version_NAME) > m_Version)
            {
                throw new Exception();
            }
            Type = (ParameterType)info.GetValue(m_type_NAME, typeof(ParameterType));
            Port = info.GetInt32(m_port_NAME);
            Number = info.GetInt32(m_number_NAME);
            Bit = info.GetInt32(m_bit_NAME);
        }

        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (null == info)
                throw new ArgumentException("info");
            info.AddValue(m_Version_NAME, m_Version);
            info.AddValue(m_type_NAME, this.Type);
            info.AddValue(m_port_NAME, this.Port);
            info.AddValue(m_number_NAME, this.Number);
            info.AddValue(m_bit_NAME, this.Bit);
        }
    }

    public class VersionException : Exception
    {
        /// <summary>
        /// A new Version Exception.
        /// </summary>
        public VersionException()
        {

        }
    }
}
