/*
 * Shows one wizard step with the location where the data file will be created. Each time the page
 * becomes active, it clears the page history and fills a read-only text box with a formatted
 * string built from the presenter's data file spec. The button hands this page to the presenter's
 * OnBrowseDataFileDirectory. The page keeps no state of its own, and the displayed text is rebuilt
 * only on activation.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TorvaZa.FactoryTalk.FTAManager.Presenter;

namespace TorvaZa.FactoryTalk.FTAManager.View
{
    /// <summary>
    /// A Create Data File wizard page
    /// </summary>
    public class PageCreateDataFile : PageBaseStepper
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parentPage">Parent UI component</param>
        /// <param name="actionHandler">The action handler, which is the presenter</param>
        public PageCreateDataFile(PageBase parentPage, IUserActionHandler actionHandler)
            : base(parentPage, actionHandler)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Page title for navigation
        /// </summary>
        public override string PageNavigationTitle
        {
            get
            {
                return Strings.NavTitleCreateDataFile;
            }
        }

        /// <summary>
        /// Page ID
        /// </summary>
        public override PageID GetPageID
        {
            get
            {
                return PageID.GetNewActivationStepCreateDataFile;
            }
        }

        /// <summary>
        /// Called when this page becomes active
        /// Good idea to override this and set up initial state for the page
        /// </summary>
        public override void PageDidBecomeActive()
        {
            this.ClearHistory();
            // The location is fetched from the presenter on every activation, so a value changed
            // elsewhere in the wizard appears here the next time the page is shown.
            this.textBoxLocation.Text = string.Format(Strings.DataFileLocationText, this.actionHandler.OnGetDataFileSpec());
        }

        private void buttonGoToLocation_Click(object sender, EventArgs e)
        {
            // Only the presenter is called. The location text box is not updated by this handler
            // and changes only on the next activation.
            actionHandler.OnBrowseDataFileDirectory(this);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Form Designer Generated Code

        private IContainer components;
        private Label label1;
        private GrowableTextBox textBoxLocation;
        private FlowLayoutPanel flowLayoutPanelOuter;
        private Button buttonGoToLocation;
        private Label label2;
        private Label label3;

        /// <summary>
        /// The flow panel adds label2, the location box, label1, the button and label3 in that
        /// order, which sets their visual order. The location box is read-only, has a white
        /// background, and is skipped by the Tab key.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PageCreateDataFile));
            this.label1 = new Label();
            this.textBoxLocation = new GrowableTextBox();
            this.flowLayoutPanelOuter = new FlowLayoutPanel();
            this.label2 = new Label();
            this.buttonGoToLocation = new Button();
            this.label3 = new Label();
            this.flowLayoutPanelOuter.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // textBoxLocation
            // 
            resources.ApplyResources(this.textBoxLocation, "textBoxLocation");
            this.textBoxLocation.BackColor = Color.White;
            this.textBoxLocation.Name = "textBoxLocation";
            this.textBoxLocation.ReadOnly = true;
            this.textBoxLocation.TabStop = false;
            // 
            // flowLayoutPanelOuter
            // 
            this.flowLayoutPanelOuter.Controls.Add(this.label2);
            this.flowLayoutPanelOuter.Controls.Add(this.textBoxLocation);
            this.flowLayoutPanelOuter.Controls.Add(this.label1);
            this.flowLayoutPanelOuter.Controls.Add(this.buttonGoToLocation);
            this.flowLayoutPanelOuter.Controls.Add(this.label3);
            resources.ApplyResources(this.flowLayoutPanelOuter, "flowLayoutPanelOuter");
            this.flowLayoutPanelOuter.Name = "flowLayoutPanelOuter";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // buttonGoToLocation
            // 
            resources.ApplyResources(this.buttonGoToLocation, "buttonGoToLocation");
            this.buttonGoToLocation.BackColor = SystemColors.ButtonFace;
            this.buttonGoToLocation.Name = "buttonGoToLocation";
            this.buttonGoToLocation.UseVisualStyleBackColor = false;
            this.buttonGoToLocation.Click += new EventHandler(this.buttonGoToLocation_Click);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // PageCreateDataFile
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.flowLayoutPanelOuter);
            this.Name = "PageCreateDataFile";
            this.flowLayoutPanelOuter.ResumeLayout(false);
            this.flowLayoutPanelOuter.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
