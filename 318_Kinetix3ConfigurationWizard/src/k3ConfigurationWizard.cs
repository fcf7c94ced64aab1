/*
 * A tree-navigated wizard form that configures a drive through DeviceAccessObj. The constructor
 * opens the motor database, checks the motor type and reads the online state. It then saves
 * parameter (0,9), changes the device's adjust settings and builds twelve pages. Selecting a node
 * stops the previous page's updates, loads a page's parameters on its first visit, gives it the
 * next address from a rotating monitor range and starts its updates. Closing restores the saved
 * values and stops every page's monitor thread. Finish asks the device to save and polls until it
 * reports done.
 */
using System;
using System.Windows.Forms;
using System.Resources;
using System.Threading;

using Kinetix3_Configuration_Wizard.My.Resources;

using RADrvWizardControls;
using ZenmeTro;


namespace Kinetix3_Configuration_Wizard
{
    [SupportedClientVersionAttribute("5.02,-1,-1,1.00")]
    [SupportedProtocolsAttribute(ProtocolFlags.All)]
    [SupportedClientLevelsAttribute(ClientLevelFlags.All)]
    [WizardDescTipAttribute("Kinetix3_Configuration_Wizard.Properties.Resources", typeof(K3ConfigurationWizard))]
    [WizardType(WizardTypes.Application)]

    public partial class K3ConfigurationWizard : TreeWizardForm
    {
        /// <summary>
        /// Next monitor address handed to a page; it cycles through 1008 to 1012 by way of
        /// CalculateMonitorNum.
        /// </summary>
        private Int32 m_monitorSelectNum;

        private Int32 m_passwordValue;

        private K3ScaleUnitManager m_scaleUnitManager;

        private K3Page m_selectedPage;

        private K3MotorDatabase m_motorDataBase;

        /// <summary>
        /// Only the constructor sets this, so the indicator and Finish keep the startup state.
        /// </summary>
        private Boolean m_isOnline;

        private K3PropertiesPage m_propertesPage;

        private K3AnalogConfigPage m_analogPage;

        private K3PresetPage m_presetPage;

        private K3FollowerPage m_followerPage;

        private K3IndexingPage m_indexingPage;

        private K3HomingPage m_homingPage;

        private K3MotorPage m_motorPage;

        private K3TuningPage m_tuningPage;

        private K3EncodersPage m_encoderPage;

        private K3DigInputPage m_digInputPage;

        private K3DigOutputPage m_digOutputPage;

        private K3AOutputsPage m_analogOutputPage;

        public K3ScaleUnitManager ScaleUnitManager
        {
            get
            {
                return m_scaleUnitManager;
            }
        }
        public K3MotorDatabase MotorDataBase
        {
            get
            {
                return m_motorDataBase;
            }
        }

        public Boolean IsOnline
        {
            get
            {
                return m_isOnline;
            }
        }

        public K3PropertiesPage PropertyPage
        {
            get
            {
                return m_propertesPage;
            }
        }

        public K3ConfigurationWizard()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Both failure paths close and return before InitializeComponent and SetPasswordJogFlag.
        /// The FormClosing handler is therefore never attached on those paths, and no device value
        /// has been changed.
        /// </summary>
        public K3ConfigurationWizard(DeviceAccess da) : base(da)
        {
            String errorMessage = "";
            m_motorDataBase = new K3MotorDatabase();
            if (m_motorDataBase.OpenDatabase(ref errorMessage) == false)
            {
                MessageBox.Show(errorMessage, Resources.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Close();
                return;
            }
            // 0x3f0 is 1008, the low end of the cycle.
            m_monitorSelectNum = 0x3f0;
            m_scaleUnitManager = new K3ScaleUnitManager(this);
            if (m_scaleUnitManager.MotorType == 1)
            {
                MessageBox.Show(Resources.NoSupportLinear, Resources.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.Close();
                return;
            }
            // Turns off, for the whole process, the WinForms check that throws when a control is
            // used from a thread other than its creator. The page constructors in AddWizardPages
            // start monitor threads.
            Control.CheckForIllegalCrossThreadCalls = false;
 
            InitializeComponent();

            this.Text = Resources.WizardDescription;

            // Must follow InitializeComponent, because UpdateIndicator writes to the Indicator
            // label created there.
            base.DeviceAccessObj.IsDeviceOnline(out m_isOnline);
            UpdateIndicator();

            SetPasswordJogFlag();
            
            AddWizardPages();
        }
        public void UpdateIndicator()
        {
            if (m_isOnline == false)
            {
                this.Indicator.Text = Resources.Offline;
                this.Indicator.BackColor = System.Drawing.Color.Gray;
            }
            else
            {
                this.Indicator.Text = Resources.Online;
                this.Indicator.BackColor = System.Drawing.Color.Green;
            }
        }

        /// <summary>
        /// Reads (0,9) before overwriting it so that FormClosing can write it back. The flag set to
        /// 1 at 0x40B is the address FormClosing clears, written there as 1035.
        /// </summary>
        private void SetPasswordJogFlag()
        {
            //保存密码
            base.DeviceAccessObj.GetParameterValue(0, 9, out m_passwordValue);
            //通知IAS进入调整模式
            base.DeviceAccessObj.SetParameterValue(0, 9, 0x309);
            //设置调整标志
            base.DeviceAccessObj.SetParameterValue(0, 0x40B, 1);
        }

        /// <summary>
        /// Page indices 0 to 11 follow creation order. wizNavTreeView_AfterSelect disables the help
        /// button for 2, 3, 8 and 11, which are the preset, follower, encoders and analog outputs
        /// pages.
        /// </summary>
        private void AddWizardPages()
        {
            m_propertesPage = new K3PropertiesPage(this);
            this.m_propertesPage.Name = "propertesPage";
            this.m_propertesPage.PageIndex = 0;
            AddPage(m_propertesPage);

            m_analogPage = new K3AnalogConfigPage(this);
            this.m_analogPage.PageIndex = 1;
            AddPage(m_analogPage);

            m_presetPage = new K3PresetPage(this);
            this.m_presetPage.PageIndex = 2;
            AddPage(m_presetPage);

            m_followerPage = new K3FollowerPage(this);
            this.m_followerPage.PageIndex = 3;
            AddPage(m_followerPage);

            m_indexingPage = new K3IndexingPage(this);
            this.m_indexingPage.PageIndex = 4;
            AddPage(m_indexingPage);

            m_homingPage = new K3HomingPage(this);
            this.m_homingPage.PageIndex = 5;
            AddPage(m_homingPage);

            m_motorPage = new K3MotorPage(this);
            this.m_motorPage.PageIndex = 6;
            AddPage(m_motorPage);

            m_tuningPage = new K3TuningPage(this);
            this.m_tuningPage.PageIndex = 7;
            AddPage(m_tuningPage);

            m_encoderPage = new K3EncodersPage(this);
            this.m_encoderPage.PageIndex = 8;
            AddPage(m_encoderPage);

            m_digInputPage = new K3DigInputPage(this);
            this.m_digInputPage.PageIndex = 9;
            AddPage(m_digInputPage);

            m_digOutputPage = new K3DigOutputPage(this);
            this.m_digOutputPage.PageIndex = 10;
            AddPage(m_digOutputPage);

            m_analogOutputPage = new K3AOutputsPage(this);
            this.m_analogOutputPage.PageIndex = 11;
            AddPage(m_analogOutputPage);

        }


        /// <summary>
        /// Steps by one and wraps: 1008 gives 1009, 1011 gives 1012, and 1012 or above gives 1008,
        /// so five addresses rotate.
        /// </summary>
        private Int32 CalculateMonitorNum(Int32 number)
        {
            if (number >= 1012)
            {
                return 1008;
            }
            return number + 1;
        }

        /// <summary>
        /// Returns early when the shown page is already selected, so reselecting neither restarts
        /// it nor uses up an address. The old page stops before the new one starts. UpdateAllParams
        /// runs only on a page's first visit, because IsUpdate then stays true.
        /// </summary>
        private void wizNavTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            K3Page nexPage = m_LastShownPage as K3Page;
            if (m_selectedPage == nexPage)
            {
                return;
            }
            if (m_selectedPage != null)
            {
                m_selectedPage.StopUpdateInfo();
            }
            if (nexPage.IsUpdate == false)
            {
                nexPage.UpdateAllParams();
                nexPage.IsUpdate = true;
            }
            m_selectedPage = nexPage;

            // The page gets the current address and the counter advances afterwards, so successive
            // visits get 1008, 1009 and so on, even on a page that was visited before.
            nexPage.SetStatusAddress(m_monitorSelectNum);
 
            m_monitorSelectNum = CalculateMonitorNum(m_monitorSelectNum);
            nexPage.StartUpdateInfo();

            Int32 pageIndex = (m_LastShownPage as K3Page).PageIndex;
            if ((pageIndex == 2) || (pageIndex == 3) || (pageIndex == 8) || (pageIndex == 11))
            {
                hlpButton.Enabled = false;
            }
            else
            {
                hlpButton.Enabled = true;
            }
        }

        public void UpdateParamUnit(ParamUnitType type,String unit)
        {
            for (Int32 i = 0; i < Pages.Count; ++i)
            {
                (Pages[i] as K3Page).UpdateParamUnit(type,unit);
            }
        }

        public void UpdateParamUnitScale()
        {
            for (Int32 i = 0; i < Pages.Count; ++i)
            {
                (Pages[i] as K3Page).UpdateParamUnitScale();
            }
        }

        /// <summary>
        /// 1033 is set back to 1 only when the read succeeds (returns 0) and gives 2. Device values
        /// are restored before updates and monitor threads stop.
        /// </summary>
        private void K3ControlWizard_FormClosing(object sender, FormClosingEventArgs e)
        {
            //恢复点动禁止标志
            Int32 data = 0;
            if ((base.DeviceAccessObj.GetParameterValue(0, 1033, out data) == 0) && (2 == data))
            {
                base.DeviceAccessObj.SetParameterValue(0, 1033, 1);
            }
            //恢复密码
            base.DeviceAccessObj.SetParameterValue(0, 9, m_passwordValue);
            //通知IAS退出调整模式
            base.DeviceAccessObj.SetParameterValue(0, 1035, 0);

            (CurrentPage as K3Page).StopUpdateInfo();
            for (Int32 i = 0; i < Pages.Count; ++i)
            {
                (Pages[i] as K3Page).KillMonitorThead();
            }

            // The parameterless constructor wires this handler without creating the database, so
            // the field can be null here.
            if (m_motorDataBase != null)
            {
                 m_motorDataBase.Dispose();
            }
        }

        private void wizNavTreeView_MouseDown(object sender, MouseEventArgs e)
        {
            (CurrentPage as K3Page).ProcessParamListView(null, null);
        }

        private void hlpButton_Click(object sender, EventArgs e)
        {
            K3SetupStatusForm setupStatusForm = new K3SetupStatusForm(CurrentPage as K3Page);
            setupStatusForm.ShowDialog();
        }

        /// <summary>
        /// A non-zero return from writing 1 to 1031 fails at once; otherwise the method waits for
        /// the device to report a value other than 1.
        /// </summary>
        private Boolean K3SaveParameters()
        {
            //IAS进入可编程状态
            Int32 result = base.DeviceAccessObj.SetParameterValue(0, 1031, 1);
            if (result != 0)
            {
                return false;
            }
            Int32 data = 0;
            Int32 loop = 0;

            // Trace: each pass sleeps 1 s, and loop is checked before it increments. Passes with
            // loop 0 to 4 make five reads, and the sixth pass returns false about 6 s after the
            // write. Any read other than 1 ends the loop with true.
            do
            {//循环5次 每次1秒，驱动器没退出可编程状态则返回失败
                // This sleeps the thread that handled the Finish click, so the form stays
                // unresponsive while it waits.
                Thread.Sleep(1000);
                if (5 == loop++)
                {
                    return false;
                }
                base.DeviceAccessObj.GetParameterValue(0, 1031, out data);
            } while (1 == data);
            
            return true;
        }

        /// <summary>
        /// Does nothing if the device was offline at startup; otherwise it saves and reports only a
        /// failure.
        /// </summary>
        private void finishButton_Click(object sender, EventArgs e)
        {
            if (IsOnline == false)
            {
                return;
            }
            if (K3SaveParameters() == false)
            {
                MessageBox.Show(Resources.SaveFailed, Resources.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
