/*
 * Builds the encoder settings page as four editable parameters and one button. Each Add method
 * creates a list-view row with AddParamListView, binds a new parameter object to that row by ref
 * using the parent wizard's DeviceAccessObj, fills in any enum choices, and registers the object
 * in K3Params. Changing the backup battery setting calls ResetDriveEffect, but only while the
 * wizard is online. The button asks the drive to reset the absolute encoder through
 * ProcessOtherFunc and reports an offline drive or a failed reset in a message box.
 */
using System;
using System.Windows.Forms;
using Kinetix3_Configuration_Wizard.My.Resources;

namespace Kinetix3_Configuration_Wizard
{
    public partial class K3EncodersPage : K3Page
    {
        /// <summary>
        /// Each setting is held as a pair: the row that shows it and the parameter object that its
        /// Add method binds to that row.
        /// </summary>
        private K3ListViewItem m_encoderOutFDViewItem;
        private K3ParameterEnum m_encoderOutFD;
        private K3ListViewItem m_outRatioViewItem;
        private K3ParameterRatio m_outRatio;
        private K3ListViewItem m_encoderBatteryViewItem;
        private K3ParameterEnum m_encoderBattery;
        private K3ListViewItem m_increFeedbackLossViewItem;
        private K3ParameterEnum m_IincreFeedbackLoss;

        /// <summary>
        /// Builds only the designer layout; no parameters are added, ParentWizardsForm is not
        /// touched and no monitor thread is started.
        /// </summary>
        public K3EncodersPage()
        {
            InitializeComponent();
        }

        public K3EncodersPage(K3ConfigurationWizard parentForm)
            : base(parentForm)
        {
            InitializeComponent();
            // Parameters are created after InitializeComponent has laid out the page, and before
            // InitMonitorThread, so they already exist in K3Params when monitoring starts.
            AddParameters();
            InitMonitorThread();                        // REL-2187
        }

        private void AddEncoderOutForwDirection()
        {
            AddParamListView(ref m_encoderOutFDViewItem, Resources.EncoderOutput, "", 1);
            // Shares the first constructor number, 300, with the follower page's command and
            // controller type enums; the second number (2 here, 0 and 1 there) is what tells them
            // apart.
            m_encoderOutFD = new K3ParameterEnum(ParentWizardsForm.DeviceAccessObj,
                                                             300, 2, 1,
                                                             ParamAccessType.Write, ref m_encoderOutFDViewItem, ParamUnitType.NoUnit);
            m_encoderOutFD.AddEnumItem(Resources.ALeadsB, 0);
            m_encoderOutFD.AddEnumItem(Resources.BLeadsA, 1);
            K3Params.Add(m_encoderOutFD);
        }

        private void AddOutputRatio()
        {
            AddParamListView(ref m_outRatioViewItem, Resources.OutputRatio, Resources.OutCntMotorCnt, 0);
            m_outRatio = new K3ParameterRatio(ParentWizardsForm.DeviceAccessObj,
                                              303, 304,
                                              ParamAccessType.Write, ref m_outRatioViewItem, ParamUnitType.FixUnit);
            // The output ratio accepts values from 1 to 32768.
            m_outRatio.SetMaxMinValue(32768, 1);
            K3Params.Add(m_outRatio);
        }

        private void AddEncoderBackupBattery()
        {
            AddParamListView(ref m_encoderBatteryViewItem, Resources.EncoderBattery, "", 1);
            m_encoderBattery = new K3ParameterEnum(ParentWizardsForm.DeviceAccessObj,
                                                   6, 0, 1,   // AUX-1660 - KX3 and SERCOS use same xml file
                                                   ParamAccessType.Write, ref m_encoderBatteryViewItem, ParamUnitType.NoUnit);
            m_encoderBattery.AddEnumItem(Resources.Installed, 0);
            m_encoderBattery.AddEnumItem(Resources.NotInstalled, 1);
            // This is the only parameter on this page with an operation handler.
            m_encoderBattery.OperationEvent += new OperationHandler(EncoderBattery_OperationEvent);
            K3Params.Add(m_encoderBattery);
        }

        public void EncoderBattery_OperationEvent(K3Parameter K3Param)
        {
            // When the wizard is offline the handler returns at once, so editing the battery
            // setting offline never calls ResetDriveEffect.
            if (!ParentWizardsForm.IsOnline)
                return;
            ResetDriveEffect();
        }

        private void AddIncreFeedbackLoss()
        {
            AddParamListView(ref m_increFeedbackLossViewItem, Resources.IncrementalLoss, "", 1);
            m_IincreFeedbackLoss = new K3ParameterEnum(ParentWizardsForm.DeviceAccessObj,
                                                       7, 1, 1,
                                                       ParamAccessType.Write, ref m_increFeedbackLossViewItem, ParamUnitType.NoUnit);
            m_IincreFeedbackLoss.AddEnumItem(Resources.Monitored, 0);
            m_IincreFeedbackLoss.AddEnumItem(Resources.Ignored, 1);
            K3Params.Add(m_IincreFeedbackLoss);
        }

        public override void AddParameters()
        {
            AddEncoderOutForwDirection();
            AddOutputRatio();
            AddEncoderBackupBattery();
            AddIncreFeedbackLoss();
        }

        private void AbsoluteBtn_Click(object sender, EventArgs e)
        {
            // An offline drive gets a warning and an early return, so ProcessOtherFunc is never
            // called without a connection.
            if (!ParentWizardsForm.IsOnline)
            {
                MessageBox.Show(Resources.DriveOffline, Resources.MessageBoxTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Only a false result is reported, as an error box; a successful reset shows no
            // message.
            if (!ProcessOtherFunc(OtherFunctionNumber.ResetAbsoluteEncoder))
            {
                MessageBox.Show(Resources.ResetEncoderFail,
                    Resources.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
