/*
 * Builds the page for ten digital inputs. Each input gets a row in the parameter list view and a
 * writable enumerated parameter bound to that row. Every parameter gets the same list of
 * assignable functions, subscribes to one shared change handler and is added to K3Params. The
 * constructor that takes the wizard adds the parameters first, then the status entries at monitor
 * address 1012, and starts the monitor thread last. When any input raises OperationEvent,
 * CompareFunction runs for that parameter against all ten inputs.
 */
using System;
using System.Windows.Forms;
using System.Resources;

using Kinetix3_Configuration_Wizard.My.Resources;

using RADrvWizardControls;
using Kinetix3_Configuration_Wizard;

namespace Kinetix3_Configuration_Wizard
{
    public partial class K3DigInputPage : K3Page
    {
        //数字输入1
        private K3ListViewItem m_digInput1ViewItem;
        /// <summary>
        /// Enumerated parameter for input 1, paired with the view item above, which is the row it
        /// is bound to; only AddDigitalInput1 sets both. Inputs 2 to 10 below use the same pairing.
        /// </summary>
        private K3ParameterEnumExtend m_digInput1;

        //数字输入2
        private K3ListViewItem m_digInput2ViewItem;
        private K3ParameterEnumExtend m_digInput2;

        //数字输入3
        private K3ListViewItem m_digInput3ViewItem;
        private K3ParameterEnumExtend m_digInput3;

        //数字输入4
        private K3ListViewItem m_digInput4ViewItem;
        private K3ParameterEnumExtend m_digInput4;

        //数字输入5
        private K3ListViewItem m_digInput5ViewItem;
        private K3ParameterEnumExtend m_digInput5;

        //数字输入6
        private K3ListViewItem m_digInput6ViewItem;
        private K3ParameterEnumExtend m_digInput6;

        //数字输入7
        private K3ListViewItem m_digInput7ViewItem;
        private K3ParameterEnumExtend m_digInput7;

        //数字输入8
        private K3ListViewItem m_digInput8ViewItem;
        private K3ParameterEnumExtend m_digInput8;

        //数字输入9
        private K3ListViewItem m_digInput9ViewItem;
        private K3ParameterEnumExtend m_digInput9;

        //数字输入10
        private K3ListViewItem m_digInput10ViewItem;
        private K3ParameterEnumExtend m_digInput10;

        /// <summary>
        /// Builds only the controls, with no parameters, status rows or monitor thread, so all ten
        /// input fields stay null.
        /// </summary>
        public K3DigInputPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The wizard goes to the base constructor; AddParameters then reads
        /// ParentWizardsForm.DeviceAccessObj for every input.
        /// </summary>
        public K3DigInputPage(K3ConfigurationWizard parentForm)
        : base(parentForm)
        {
            InitializeComponent();
            
            AddParameters();

            // 1012 goes to the AddStatus override below, which passes it to the base and then
            // calls SetupStatusHidden.
            AddStatus(1012);

            // Started last, once every parameter and status entry has been created.
            InitMonitorThread();
        }

        /// <summary>
        /// Fills one input's list with 35 options, from Unassigned through StartIndexing. In every
        /// call the third number is the second minus one, so Unassigned pairs 0 with -1 and
        /// StartIndexing pairs 36 with 35. The second numbers run 0 to 22 and then jump to 25, so
        /// 23 and 24 (third numbers 22 and 23) are not in the list. All ten inputs get this same
        /// list.
        /// </summary>
        private void AdddigInputEnumItems(K3ParameterEnumExtend digInput)
        { 
            digInput.AddEnumItem(Resources.Unassigned, 0, -1);
            digInput.AddEnumItem(Resources.DriveEnable, 1, 0);
            digInput.AddEnumItem(Resources.OvertravelPositive, 2, 1);
            digInput.AddEnumItem(Resources.OvertravelNegative, 3, 2);
            digInput.AddEnumItem(Resources.IntegratorInhibit, 4, 3);
            digInput.AddEnumItem(Resources.FaultReset, 5, 4);
            digInput.AddEnumItem(Resources.CurrentLimitNegative, 6, 5);
            digInput.AddEnumItem(Resources.CurrentLimitPositive, 7, 6);
            digInput.AddEnumItem(Resources.OperationModeOverride, 8, 7);
            digInput.AddEnumItem(Resources.VelocityDirection, 9, 8);
            digInput.AddEnumItem(Resources.PresetSelect1, 10, 9);
            digInput.AddEnumItem(Resources.PresetSelect2, 11, 10);
            digInput.AddEnumItem(Resources.PresetSelect3, 12, 11);
            digInput.AddEnumItem(Resources.ZeroSpdClampEnable, 13, 12);
            digInput.AddEnumItem(Resources.PauseFollower, 14, 13);
            digInput.AddEnumItem(Resources.AlternateGainSelect, 15, 14);
            digInput.AddEnumItem(Resources.PositionClear, 16, 15);
            digInput.AddEnumItem(Resources.PositionStrobe, 17, 16);
            digInput.AddEnumItem(Resources.MovingEnable, 18, 17);
            digInput.AddEnumItem(Resources.AnSpdCmdEnable, 19, 18);
            digInput.AddEnumItem(Resources.SecEleGearBankSel, 20, 19);
            digInput.AddEnumItem(Resources.ResetMultiData, 21, 20);
            digInput.AddEnumItem(Resources.GainBankSelect, 22, 21);
            digInput.AddEnumItem(Resources.HomeSensor, 25, 24);
            digInput.AddEnumItem(Resources.StartHoming, 26, 25);
            digInput.AddEnumItem(Resources.StopIndexing, 27, 26);
            digInput.AddEnumItem(Resources.PauseIndexing, 28, 27);
            digInput.AddEnumItem(Resources.Index0Input, 29, 28);
            digInput.AddEnumItem(Resources.Index1Input, 30, 29);
            digInput.AddEnumItem(Resources.Index2Input, 31, 30);
            digInput.AddEnumItem(Resources.Index3Input, 32, 31);
            digInput.AddEnumItem(Resources.Index4Input, 33, 32);
            digInput.AddEnumItem(Resources.Index5Input, 34, 33);
            digInput.AddEnumItem(Resources.StopHoming, 35, 34);
            digInput.AddEnumItem(Resources.StartIndexing, 36, 35);



        }

        /// <summary>
        /// All ten inputs subscribe to this handler, so a change on any one of them runs
        /// CompareFunction against each of the ten, itself included. The cast uses as, so a
        /// parameter of another type arrives as null.
        /// </summary>
        public void digitalInputs_OperationEvent(K3Parameter K3Param)
        {
            CompareFunction(K3Param as K3ParameterEnumExtend, m_digInput1);
            CompareFunction(K3Param as K3ParameterEnumExtend, m_digInput2);
            CompareFunction(K3Param as K3ParameterEnumExtend, m_digInput3);
            CompareFunction(K3Param as K3ParameterEnumExtend, m_digInput4);
            CompareFunction(K3Param as K3ParameterEnumExtend, m_digInput5);
            CompareFunction(K3Param as K3ParameterEnumExtend, m_digInput6);
            CompareFunction(K3Param as K3ParameterEnumExtend, m_digInput7);
            CompareFunction(K3Param as K3ParameterEnumExtend, m_digInput8);
            CompareFunction(K3Param as K3ParameterEnumExtend, m_digInput9);
            CompareFunction(K3Param as K3ParameterEnumExtend, m_digInput10);
           
        }

        #region  ***********************Add Parameters****************************
        /// <summary>
        /// AddParamListView gets the row field by ref and runs before the parameter constructor,
        /// which also takes it by ref, so the parameter binds to whatever row that call left in the
        /// field. 11 is the same first number for all ten inputs, and the second number is the
        /// input's own number. Enum items and the handler are attached before the parameter joins
        /// K3Params. AddDigitalInput2 to AddDigitalInput10 repeat this with their own label, fields
        /// and number.
        /// </summary>
        private void AddDigitalInput1()
        {
            AddParamListView(ref m_digInput1ViewItem, Resources.Input1, "", 1);
            m_digInput1 = new K3ParameterEnumExtend(ParentWizardsForm.DeviceAccessObj, 11, 1, ParamAccessType.Write, ref m_digInput1ViewItem, ParamUnitType.NoUnit, true);
            AdddigInputEnumItems(m_digInput1);
            m_digInput1.OperationEvent += new OperationHandler(digitalInputs_OperationEvent);
            K3Params.Add(m_digInput1);
        }

        private void AddDigitalInput2()
        {
            AddParamListView(ref m_digInput2ViewItem, Resources.Input2, "", 1);
            m_digInput2 = new K3ParameterEnumExtend(ParentWizardsForm.DeviceAccessObj, 11, 2, ParamAccessType.Write, ref m_digInput2ViewItem, ParamUnitType.NoUnit, true);
            AdddigInputEnumItems(m_digInput2);
            m_digInput2.OperationEvent += new OperationHandler(digitalInputs_OperationEvent);
            K3Params.Add(m_digInput2);
        }

        private void AddDigitalInput3()
        {
            AddParamListView(ref m_digInput3ViewItem, Resources.Input3, "", 1);
            m_digInput3 = new K3ParameterEnumExtend(ParentWizardsForm.DeviceAccessObj, 11, 3, ParamAccessType.Write, ref m_digInput3ViewItem, ParamUnitType.NoUnit, true);
            AdddigInputEnumItems(m_digInput3);
            m_digInput3.OperationEvent += new OperationHandler(digitalInputs_OperationEvent);
            K3Params.Add(m_digInput3);
        }

        private void AddDigitalInput4()
        {
            AddParamListView(ref m_digInput4ViewItem, Resources.Input4, "", 1);
            m_digInput4 = new K3ParameterEnumExtend(ParentWizardsForm.DeviceAccessObj, 11, 4, ParamAccessType.Write, ref m_digInput4ViewItem, ParamUnitType.NoUnit, true);
            AdddigInputEnumItems(m_digInput4);
            m_digInput4.OperationEvent += new OperationHandler(digitalInputs_OperationEvent);
            K3Params.Add(m_digInput4);
        }

        private void AddDigitalInput5()
        {
            AddParamListView(ref m_digInput5ViewItem, Resources.Input5, "", 1);
            m_digInput5 = new K3ParameterEnumExtend(ParentWizardsForm.DeviceAccessObj, 11, 5, ParamAccessType.Write, ref m_digInput5ViewItem, ParamUnitType.NoUnit, true);
            AdddigInputEnumItems(m_digInput5);
            m_digInput5.OperationEvent += new OperationHandler(digitalInputs_OperationEvent);
            K3Params.Add(m_digInput5);
        }

        private void AddDigitalInput6()
        {
            AddParamListView(ref m_digInput6ViewItem, Resources.Input6, "", 1);
            m_digInput6 = new K3ParameterEnumExtend(ParentWizardsForm.DeviceAccessObj, 11, 6, ParamAccessType.Write, ref m_digInput6ViewItem, ParamUnitType.NoUnit, true);
            AdddigInputEnumItems(m_digInput6);
            m_digInput6.OperationEvent += new OperationHandler(digitalInputs_OperationEvent);
            K3Params.Add(m_digInput6);
        }

        private void AddDigitalInput7()
        {
            AddParamListView(ref m_digInput7ViewItem, Resources.Input7, "", 1);
            m_digInput7 = new K3ParameterEnumExtend(ParentWizardsForm.DeviceAccessObj, 11, 7, ParamAccessType.Write, ref m_digInput7ViewItem, ParamUnitType.NoUnit, true);
            AdddigInputEnumItems(m_digInput7);
            m_digInput7.OperationEvent += new OperationHandler(digitalInputs_OperationEvent);
            K3Params.Add(m_digInput7);
        }

        private void AddDigitalInput8()
        {
            AddParamListView(ref m_digInput8ViewItem, Resources.Input8, "", 1);
            m_digInput8 = new K3ParameterEnumExtend(ParentWizardsForm.DeviceAccessObj, 11, 8, ParamAccessType.Write, ref m_digInput8ViewItem, ParamUnitType.NoUnit, true);
            AdddigInputEnumItems(m_digInput8);
            m_digInput8.OperationEvent += new OperationHandler(digitalInputs_OperationEvent);
            K3Params.Add(m_digInput8);
        }

        private void AddDigitalInput9()
        {
            AddParamListView(ref m_digInput9ViewItem, Resources.Input9, "", 1);
            m_digInput9 = new K3ParameterEnumExtend(ParentWizardsForm.DeviceAccessObj, 11, 9, ParamAccessType.Write, ref m_digInput9ViewItem, ParamUnitType.NoUnit, true);
            AdddigInputEnumItems(m_digInput9);
            m_digInput9.OperationEvent += new OperationHandler(digitalInputs_OperationEvent);
            K3Params.Add(m_digInput9);
        }

        /// <summary>
        /// Last input; 10 is the top of the 1 to 10 range these methods pass as the second
        /// constructor number.
        /// </summary>
        private void AddDigitalInput10()
        {
            AddParamListView(ref m_digInput10ViewItem, Resources.Input10, "", 1);
            m_digInput10 = new K3ParameterEnumExtend(ParentWizardsForm.DeviceAccessObj, 11, 10, ParamAccessType.Write, ref m_digInput10ViewItem, ParamUnitType.NoUnit, true);
            AdddigInputEnumItems(m_digInput10);
            m_digInput10.OperationEvent += new OperationHandler(digitalInputs_OperationEvent);
            K3Params.Add(m_digInput10);
        }


        #endregion
        #region  ***********************Add Status****************************
        /// <summary>
        /// Makes every member of DiInputsGroup visible again.
        /// </summary>
        public override void SetupStatus()
        {
            DiInputsGroup.SetAllMemberHidden(false);
        }

        /// <summary>
        /// SetupStatusHidden runs only after the base call for monitorAdr has returned.
        /// </summary>
        public override void AddStatus(Int32 monitorAdr)
        {
            base.AddStatus(monitorAdr);
            SetupStatusHidden();
        }


        #endregion
        #region  ***********************Add All Parameters****************************
        /// <summary>
        /// Inputs are created in order 1 to 10, so their rows and K3Params entries are made in that
        /// order.
        /// </summary>
        public override void AddParameters()
        {
            AddDigitalInput1();
            AddDigitalInput2();
            AddDigitalInput3();
            AddDigitalInput4();
            AddDigitalInput5();
            AddDigitalInput6();
            AddDigitalInput7();
            AddDigitalInput8();
            AddDigitalInput9();
            AddDigitalInput10();
        }
        #endregion
    }
}
