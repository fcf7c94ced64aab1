/*
 * Builds the follower page: command type, controller input type, when the first gear ratio may
 * change, two gear ratios, and a collapsible group of three digital filter cutoff settings. The
 * first five follow the common pattern of AddParamListView, then a parameter bound by ref to its
 * row, then K3Params.Add. The cutoff settings differ: each one creates its own K3ListViewItem and
 * joins a K3ParameterGroup through AddMemberItem, and is never passed to K3Params.Add here. All
 * three cutoff settings share one fixed list of eight choices from AddEnumItes. Construction order
 * is InitializeComponent, then AddParameters, then InitMonitorThread.
 */
using Kinetix3_Configuration_Wizard.My.Resources;

namespace Kinetix3_Configuration_Wizard
{
    public partial class K3FollowerPage : K3Page
    {
        /// <summary>
        /// Each field pair holds a row and the parameter bound to it; the group members' rows are
        /// created inside their Add methods rather than by AddParamListView.
        /// </summary>
        private K3ListViewItem m_commandTypeViewItem;
        private K3ParameterEnum m_commandType;
        private K3ListViewItem m_controllerTypeViewItem;
        private K3ParameterEnum m_controllerType;
        private K3ListViewItem m_firsGearRatioChangeViewItem;
        private K3ParameterEnum m_firsGearRatioChange;
        private K3ListViewItem m_firstGearRatioViewItem;
        private K3ParameterRatio m_firstGearRatio;
        private K3ListViewItem m_secondGearRatioViewItem;
        private K3ParameterRatio m_secondGearRatio;
        private K3ListViewItem m_lineDriverInputViewItem;
        private K3ParameterEnum m_lineDriverInput;
        private K3ListViewItem m_openCollectorInViewItem;
        private K3ParameterEnum m_openCollectorIn;
        private K3ListViewItem m_highFreqLineDriveInViewItem;
        private K3ParameterEnum m_highFreqLineDriveIn;

        public K3FollowerPage()
        {
            InitializeComponent();
        }

        public K3FollowerPage(K3ConfigurationWizard parentForm)
            : base(parentForm)
        {
            InitializeComponent();
            // Runs after InitializeComponent and before InitMonitorThread, so every parameter
            // exists before monitoring starts.
            AddParameters();
            InitMonitorThread();                        // REL-2187
        }

        private void AddCommandType()
        {
            AddParamListView(ref m_commandTypeViewItem, Resources.CommandType, "", 1);
            // The seven command types map, in order, to values 0 through 6; AuxiliaryX4, for
            // example, stores 6.
            m_commandType = new K3ParameterEnum(ParentWizardsForm.DeviceAccessObj,
                                                300, 0, 1,
                                                ParamAccessType.Write, ref m_commandTypeViewItem, ParamUnitType.NoUnit);
            m_commandType.AddEnumItem(Resources.StepUpDownPosLog, 0);
            m_commandType.AddEnumItem(Resources.StepUpDownNegLog, 1);
            m_commandType.AddEnumItem(Resources.StepDirectionPosLog, 2);
            m_commandType.AddEnumItem(Resources.StepDirectionNegLog, 3);
            m_commandType.AddEnumItem(Resources.AuxiliaryX1, 4);
            m_commandType.AddEnumItem(Resources.AuxiliaryX2, 5);
            m_commandType.AddEnumItem(Resources.AuxiliaryX4, 6);
            K3Params.Add(m_commandType);
        }

        private void AddControllerType()
        {
            AddParamListView(ref m_controllerTypeViewItem, Resources.ControllerOutputType, "", 1);
            m_controllerType = new K3ParameterEnum(ParentWizardsForm.DeviceAccessObj,
                                                   300, 1, 1,
                                                   ParamAccessType.Write, ref m_controllerTypeViewItem, ParamUnitType.NoUnit);
            // These three input types, with values 0, 1 and 2, appear in the same order as the
            // three cutoff settings, whose second constructor numbers are also 0, 1 and 2; nothing
            // in this file links a choice here to a member of that group.
            m_controllerType.AddEnumItem(Resources.LineDriveInput, 0);
            m_controllerType.AddEnumItem(Resources.OpenCollectorInput, 1);
            m_controllerType.AddEnumItem(Resources.HighFreqLineDriveInput, 2);
            K3Params.Add(m_controllerType);
        }

        private void AddFirsGearRatioChange()
        {
            AddParamListView(ref m_firsGearRatioChangeViewItem, Resources.FirstGearRatioChange, "", 1);
            m_firsGearRatioChange = new K3ParameterEnum(ParentWizardsForm.DeviceAccessObj,
                                                        300, 3, 1,
                                                        ParamAccessType.Write, ref m_firsGearRatioChangeViewItem, ParamUnitType.NoUnit);
            m_firsGearRatioChange.AddEnumItem(Resources.EnOnlyDriveDisable, 0);
            m_firsGearRatioChange.AddEnumItem(Resources.AlwaysEnable, 1);
            K3Params.Add(m_firsGearRatioChange);
        }

        private void AddFirstGearRatio()
        {
            AddParamListView(ref m_firstGearRatioViewItem, Resources.FirstGearRatio, Resources.MasterCntVFollowerCnt, 0);
            // Both gear ratios pass the larger number first (302 then 301, 306 then 305); keep the
            // argument order as written when changing them.
            m_firstGearRatio = new K3ParameterRatio(ParentWizardsForm.DeviceAccessObj,
                                                    302,
                                                    301,
                                                    ParamAccessType.Write, ref m_firstGearRatioViewItem, ParamUnitType.FixUnit);
            // Each gear ratio accepts values from 1 to 65535.
            m_firstGearRatio.SetMaxMinValue(65535, 1);
            K3Params.Add(m_firstGearRatio);
        }


        private void AddSecondGearRatio()
        {
            AddParamListView(ref m_secondGearRatioViewItem, Resources.SecondGearRatio, Resources.MasterCntVFollowerCnt, 0);
            m_secondGearRatio = new K3ParameterRatio(ParentWizardsForm.DeviceAccessObj,
                                                     306,
                                                     305,
                                                     ParamAccessType.Write, ref m_secondGearRatioViewItem, ParamUnitType.FixUnit);
            m_secondGearRatio.SetMaxMinValue(65535, 1);
            K3Params.Add(m_secondGearRatio);
        }

        /// <summary>
        /// The choices are literal strings, not localized resources, and map in order to values 0
        /// through 7; picking "1.000", for example, stores 3, and picking "0.525" stores 7.
        /// </summary>
        private void AddEnumItes(K3ParameterEnum item)
        {
            item.AddEnumItem("3.000", 0);
            item.AddEnumItem("1.750", 1);
            item.AddEnumItem("1.500", 2);
            item.AddEnumItem("1.000", 3);
            item.AddEnumItem("0.750", 4);
            item.AddEnumItem("0.625", 5);
            item.AddEnumItem("0.562", 6);
            item.AddEnumItem("0.525", 7);
        }

        private void AddLineDriverInput(K3ParameterGroup group)
        {
            // The row is built directly rather than through AddParamListView, so it appears only
            // through the collapsible group and is not added to the page list the way the other
            // rows are.
            m_lineDriverInputViewItem = new K3ListViewItem(1, Resources.LineDriverInput, Resources.MHz,
                false);
            m_lineDriverInput = new K3ParameterEnum(ParentWizardsForm.DeviceAccessObj,
                                                    308, 0, 1,
                                                    ParamAccessType.Write, ref m_lineDriverInputViewItem, ParamUnitType.FixUnit);
            AddEnumItes(m_lineDriverInput);
            // Registered with the group instead of K3Params.Add, unlike every parameter outside
            // the group.
            group.AddMemberItem(m_lineDriverInput);
        }

        private void AddOpenCollectorInput(K3ParameterGroup group)
        {
            m_openCollectorInViewItem = new K3ListViewItem(1, Resources.OpenCollectorInput, Resources.MHz,
                false);
            m_openCollectorIn = new K3ParameterEnum(ParentWizardsForm.DeviceAccessObj,
                                                    308, 1, 1,
                                                    ParamAccessType.Write, ref m_openCollectorInViewItem, ParamUnitType.FixUnit);
            AddEnumItes(m_openCollectorIn);
            group.AddMemberItem(m_openCollectorIn);
        }

        private void AddHighFreqLineDriverInput(K3ParameterGroup group)     // AUX-1949
        {
            m_highFreqLineDriveInViewItem = new K3ListViewItem(1, Resources.HighFreqLineDriveInput, Resources.MHz,
                false);
            m_highFreqLineDriveIn = new K3ParameterEnum(ParentWizardsForm.DeviceAccessObj,
                                                        308, 2, 1,
                                                        ParamAccessType.Write, ref m_highFreqLineDriveInViewItem, ParamUnitType.FixUnit);
            AddEnumItes(m_highFreqLineDriveIn);
            group.AddMemberItem(m_highFreqLineDriveIn);
        }

        private void AddDigitalFiCutOffFreqGroup()
        {
            // The group title is created first, and each of the three cutoff members is then
            // attached to it in call order: line driver, open collector, high frequency line
            // driver.
            K3ParameterGroup group = CreateCollapseGroupTitle(Resources.DigitalFilterCutoffFreq);
            AddLineDriverInput(group);
            AddOpenCollectorInput(group);
            AddHighFreqLineDriverInput(group);     // AUX-1949
        }

        public override void AddParameters()
        {
            // The gear ratio settings follow the command and controller types, and the collapsible
            // cutoff group is built last.
            AddCommandType();
            AddControllerType();
            AddFirsGearRatioChange();
            AddFirstGearRatio();
            AddSecondGearRatio();
            AddDigitalFiCutOffFreqGroup();
        }
    }
}
