using Kinetix3_Configuration_Wizard.My.Resources;

namespace Kinetix3_Configuration_Wizard
{
    public partial class K3DigOutputPage : K3Page
    {
        /// <summary>
        /// Each output pairs a list row with a parameter. Both are filled in by AddDigitalOutputN,
        /// and both are passed by ref so the parameter is bound to this field.
        /// </summary>
        private K3ListViewItem m_digOutput1ViewItem;
        private K3ParameterEnumExtend m_digOutput1;	// DiOutputGroup-CONCERN (REL-1481). Changed K3ParameterEnum to K3ParameterEnumExtend
        private K3ListViewItem m_digOutput2ViewItem;
        private K3ParameterEnumExtend m_digOutput2;	// DiOutputGroup-CONCERN (REL-1481). Changed K3ParameterEnum to K3ParameterEnumExtend
        private K3ListViewItem m_digOutput3ViewItem;
        private K3ParameterEnumExtend m_digOutput3;	// DiOutputGroup-CONCERN (REL-1481). Changed K3ParameterEnum to K3ParameterEnumExtend
        private K3ListViewItem m_digOutput4ViewItem;
        private K3ParameterEnumExtend m_digOutput4;	// DiOutputGroup-CONCERN (REL-1481). Changed K3ParameterEnum to K3ParameterEnumExtend
        private K3ListViewItem m_digOutput5ViewItem;
        private K3ParameterEnumExtend m_digOutput5;	// DiOutputGroup-CONCERN (REL-1481). Changed K3ParameterEnum to K3ParameterEnumExtend
        private K3ListViewItem m_digOutput6ViewItem;
        private K3ParameterEnumExtend m_digOutput6;	// DiOutputGroup-CONCERN (REL-1481). Changed K3ParameterEnum to K3ParameterEnumExtend
        private K3ListViewItem m_brakeInactiveDelayViewItem;
        private K3ParameterFloat m_brakeInactiveDelay;
        private K3ListViewItem m_brakeActiveDelayViewItem;
        private K3ParameterFloat m_brakeActiveDelay;

        /// <summary>
        /// Parameterless constructor only builds the controls. It adds no parameters, no status and
        /// no monitor thread.
        /// </summary>
        public K3DigOutputPage()
        {
            InitializeComponent();
        }

        public K3DigOutputPage(K3ConfigurationWizard parentForm)
            : base(parentForm)
        {
            InitializeComponent();

            // Parameters must be created before the status rows and before the monitor thread
            // starts, because the thread may read K3Params.
            AddParameters();							// AUX-1809
            AddStatus(1012);	// Only add status items that will never change!
                                // Individual items may be hidden/made visible
                                // via .SetVisible method - see SetupStatus()

            InitMonitorThread();                        // REL-2187
        }

        /// <summary>
        /// The same item list is applied to all six outputs, so every output offers the same
        /// choices. The second number is the stored value and the third is always one less, so
        /// Unassigned pairs 0 with -1. Values 11 and 12 are skipped, so InMotion jumps to 13/12,
        /// and the values stay aligned with the device's label table.
        /// </summary>
        private void AddDigOutputEnumItems(K3ParameterEnumExtend digOutput)	// DiOutputGroup-CONCERN (REL-1481). Changed argument to K3ParameterEnumExtend
        {
            // DiOutputGroup - New Outputs added (REL-1481)
            // Make sure text and bit mask values match those in DiOutputGroup.lbl for each localization
            digOutput.AddEnumItem(Resources.Unassigned, 0, -1);    // AUX-1346  
            digOutput.AddEnumItem(Resources.WithinPosWin, 1, 0);
            digOutput.AddEnumItem(Resources.UptoSpeed, 2, 1);
            digOutput.AddEnumItem(Resources.Brake, 3, 2);
            digOutput.AddEnumItem(Resources.WithinSpeedWindow, 4, 3);
            digOutput.AddEnumItem(Resources.CurrentLimited, 5, 4);
            digOutput.AddEnumItem(Resources.VelocityLimited, 6, 5);
            digOutput.AddEnumItem(Resources.WithinNearWin, 7, 6);
            digOutput.AddEnumItem(Resources.Warning, 8, 7);
            digOutput.AddEnumItem(Resources.AbsolutePosValid, 9, 8);
            digOutput.AddEnumItem(Resources.Ready, 10, 9);
            // Keep this gap. Renumbering the following items would shift every later value written
            // to the device.
            digOutput.AddEnumItem(Resources.InMotion, 13, 12);	// Index number in DiOutputGraoup-CL.xml due to gap
            digOutput.AddEnumItem(Resources.InDwell, 14, 13);
            digOutput.AddEnumItem(Resources.AxisHomed, 15, 14);
            digOutput.AddEnumItem(Resources.IndexSelect0Output, 16, 15);
            digOutput.AddEnumItem(Resources.IndexSelect1Output, 17, 16);
            digOutput.AddEnumItem(Resources.IndexSelect2Output, 18, 17);
            digOutput.AddEnumItem(Resources.IndexSelect3Output, 19, 18);
            digOutput.AddEnumItem(Resources.IndexSelect4Output, 20, 19);
            digOutput.AddEnumItem(Resources.IndexSelect5Output, 21, 20);
            digOutput.AddEnumItem(Resources.EndofSequence, 22, 21);
        }

        /// <summary>
        /// All six outputs share parameter 23. The sub-index 1..6 selects the output, so Output1
        /// writes 23/1 and Output6 writes 23/6.
        /// </summary>
        private void AddDigitalOutput1()
        {
            AddParamListView(ref m_digOutput1ViewItem, Resources.Output1, "", 1);
            m_digOutput1 = new K3ParameterEnumExtend(ParentWizardsForm.DeviceAccessObj,  // DiOutputGroup-CONCERN (REL-1481). Changed created object to K3ParameterEnumExtend
                                                23, 1,
                                                ParamAccessType.Write, ref m_digOutput1ViewItem, ParamUnitType.NoUnit);
    
            AddDigOutputEnumItems(m_digOutput1);
            // Every output uses the same handler, so a change on any one of them is checked
            // against all six.
            m_digOutput1.OperationEvent += new OperationHandler(digitalOutputs_OperationEvent);  // DiOutputGroup - CONCERN - Related bit masks for "Output1" thru "Output6" register should be ORed together
            K3Params.Add(m_digOutput1);
        }

        private void AddDigitalOutput2()
        {
            AddParamListView(ref m_digOutput2ViewItem, Resources.Output2, "", 1);
            m_digOutput2 = new K3ParameterEnumExtend(ParentWizardsForm.DeviceAccessObj,     // DiOutputGroup-CONCERN (REL-1481). Changed created object to K3ParameterEnumExtend
                                                23, 2,
                                                ParamAccessType.Write, ref m_digOutput2ViewItem, ParamUnitType.NoUnit);

            AddDigOutputEnumItems(m_digOutput2);
            m_digOutput2.OperationEvent += new OperationHandler(digitalOutputs_OperationEvent);  // DiOutputGroup - CONCERN - Related bit masks for "Output1" thru "Output6" register should be ORed together
            K3Params.Add(m_digOutput2);
        }

        private void AddDigitalOutput3()
        {
            AddParamListView(ref m_digOutput3ViewItem, Resources.Output3, "", 1);
            m_digOutput3 = new K3ParameterEnumExtend(ParentWizardsForm.DeviceAccessObj,     // DiOutputGroup-CONCERN (REL-1481). Changed created object to K3ParameterEnumExtend
                                                23, 3,
                                                ParamAccessType.Write, ref m_digOutput3ViewItem, ParamUnitType.NoUnit);

            AddDigOutputEnumItems(m_digOutput3);
            m_digOutput3.OperationEvent += new OperationHandler(digitalOutputs_OperationEvent);  // DiOutputGroup - CONCERN - Related bit masks for "Output1" thru "Output6" register should be ORed together
            K3Params.Add(m_digOutput3);
        }

        private void AddDigitalOutput4()
        {
            AddParamListView(ref m_digOutput4ViewItem, Resources.Output4, "", 1);
            m_digOutput4 = new K3ParameterEnumExtend(ParentWizardsForm.DeviceAccessObj,     // DiOutputGroup-CONCERN (REL-1481). Changed created object to K3ParameterEnumExtend
                                                23, 4,
                                                ParamAccessType.Write, ref m_digOutput4ViewItem, ParamUnitType.NoUnit);

            AddDigOutputEnumItems(m_digOutput4);
            m_digOutput4.OperationEvent += new OperationHandler(digitalOutputs_OperationEvent);  // DiOutputGroup - CONCERN - Related bit masks for "Output1" thru "Output6" register should be ORed together
            K3Params.Add(m_digOutput4);
        }

        private void AddDigitalOutput5()
        {
            AddParamListView(ref m_digOutput5ViewItem, Resources.Output5, "", 1);
            m_digOutput5 = new K3ParameterEnumExtend(ParentWizardsForm.DeviceAccessObj, // DiOutputGroup-CONCERN (REL-1481). Changed created object to K3ParameterEnumExtend
                                                23, 5,
                                                ParamAccessType.Write, ref m_digOutput5ViewItem, ParamUnitType.NoUnit);

            AddDigOutputEnumItems(m_digOutput5);
            m_digOutput5.OperationEvent += new OperationHandler(digitalOutputs_OperationEvent);  // DiOutputGroup - CONCERN - Related bit masks for "Output1" thru "Output6" register should be ORed together
            K3Params.Add(m_digOutput5);
        }

        private void AddDigitalOutput6()
        {
            AddParamListView(ref m_digOutput6ViewItem, Resources.Output6, "", 1);
            m_digOutput6 = new K3ParameterEnumExtend(ParentWizardsForm.DeviceAccessObj, // DiOutputGroup-CONCERN (REL-1481). Changed created object to K3ParameterEnumExtend
                                                23, 6,
                                                ParamAccessType.Write, ref m_digOutput6ViewItem, ParamUnitType.NoUnit);

            AddDigOutputEnumItems(m_digOutput6);
            m_digOutput6.OperationEvent += new OperationHandler(digitalOutputs_OperationEvent);  // DiOutputGroup - REL-1481 - Related bit masks for "Output1" thru "Output6" register should be ORed together
            K3Params.Add(m_digOutput6);
        }

        /// <summary>
        /// The cast assumes the sender is one of the six K3ParameterEnumExtend outputs. Only those
        /// subscribe here, and any other parameter type would throw InvalidCastException. The
        /// changed output is also compared with itself, because all six are passed in.
        /// </summary>
        public void digitalOutputs_OperationEvent(K3Parameter K3Param) // DiOutputGroup - REL-1481
        {
            // DiOutputGroup - All outputs may be set to the same function except for brake (which allows multiple outputs to be set to brake) (REL-1481)

            CompareFunction((K3ParameterEnumExtend)K3Param, m_digOutput1);
            CompareFunction((K3ParameterEnumExtend)K3Param, m_digOutput2);
            CompareFunction((K3ParameterEnumExtend)K3Param, m_digOutput3);
            CompareFunction((K3ParameterEnumExtend)K3Param, m_digOutput4);
            CompareFunction((K3ParameterEnumExtend)K3Param, m_digOutput5);
            CompareFunction((K3ParameterEnumExtend)K3Param, m_digOutput6);

        }

        /// <summary>
        /// Delay in milliseconds, kept between 0 and 10000. It is written to parameter 506, while
        /// the active delay uses 508.
        /// </summary>
        private void AddBrakeInactiveDelay()
        {
            AddParamListView(ref m_brakeInactiveDelayViewItem, Resources.BrakeInactiveDelay, Resources.MilSec, 0);

            m_brakeInactiveDelay = new K3ParameterFloat(ParentWizardsForm.DeviceAccessObj,
                                                        506, 1,   // AUX-1956
                                                        ParamAccessType.Write, ref m_brakeInactiveDelayViewItem, 1, ParamUnitType.FixUnit);

            // The arguments are (max, min), so valid values run from 0 to 10000 inclusive.
            m_brakeInactiveDelay.SetMaxMinValue(10000, 0);	// Default to "min" case (float)
            K3Params.Add(m_brakeInactiveDelay);
        }

        private void AddBrakeActiveDelay()
        {
            AddParamListView(ref m_brakeActiveDelayViewItem, Resources.BrakeActiveDelay, Resources.MilSec, 0);

            m_brakeActiveDelay = new K3ParameterFloat(ParentWizardsForm.DeviceAccessObj,
                                                      508, 1, // AUX-1956
                                                      ParamAccessType.Write, ref m_brakeActiveDelayViewItem, 1, ParamUnitType.FixUnit);

            m_brakeActiveDelay.SetMaxMinValue(10000, 0);	// Default to "min" case (float)
            K3Params.Add(m_brakeActiveDelay);
        }

        /// <summary>
        /// The call order sets the order of rows in the list: six outputs first, then the two brake
        /// delays.
        /// </summary>
        public override void AddParameters()
        {
            AddDigitalOutput1();
            AddDigitalOutput2();
            AddDigitalOutput3();
            AddDigitalOutput4();
            AddDigitalOutput5();
            AddDigitalOutput6();
            AddBrakeInactiveDelay();
            AddBrakeActiveDelay();
        }

        /// <summary>
        /// Called when visibility may change. The status group is made visible again here, after
        /// the hidden state set in AddStatus.
        /// </summary>
        public override void SetupStatus()	// Place all code that appears/disappears/appears/disappears in here
        {
            // *** Messy using separate methods but the hide method must be called AFTER the SetVisible method or it does not get hidden *** 
            DiOutputsGroup.SetAllMemberHidden(false);
        }

        public override void AddStatus(int monitorAdr)
        {
            // The base status rows must exist before they can be hidden, so SetupStatusHidden runs
            // second.
            base.AddStatus(monitorAdr);
            SetupStatusHidden();	// AUX-1788 - Hide status items that may change
        }
    }
}
