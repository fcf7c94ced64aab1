/*
 * Wizard page where the user picks a motor model from the motor database, turns automatic motor
 * identification on or off, and sets the load inertia or mass ratio, each as a drive parameter.
 * The constructor needs a fixed order: create the motor list, add the editable parameters,
 * register the same parameter objects as statuses, then start monitoring. Choosing a model checks
 * that the identification switch agrees with the motor, then, when online and confirmed, writes
 * that motor's values and resets the drive. The refresh button reloads the database and rebuilds
 * the model choices while keeping the selected index where it is still valid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Kinetix3_Configuration_Wizard
{
    public class K3MotorPage : K3Page
    {
        private K3ListViewItem       m_autoMotorIdenViewItem;
        private K3ParameterEnum      m_autoMotorIden;
        /// <summary>
        /// Filled from the database. An index into this list is also the enum value of
        /// m_motorModel, so the two must be rebuilt together.
        /// </summary>
        private List<MotorObject> m_motorList;
        private K3ListViewItem    m_motorModelViewItem;
        private K3ParameterEnumString m_motorModel;

        private K3ListViewItem    m_ratioViewItem;
        private K3ParameterFloat  m_ratio;       

        private IContainer  components;

        #region Initialize Editable Parameters

        /// <summary>
        /// Enum parameter for automatic motor identification, with value 0 for disable and 1 for
        /// enable. Both event handlers and the refresh button read its SelectIndex.
        /// </summary>
        private void AddAutoMotorIden()
        {
            // listview item string has been initilised.
            AddParamListView(ref m_autoMotorIdenViewItem,
                My.Resources.Resources.AutoMotorIden, "", 1);

            m_autoMotorIden = new K3ParameterEnum(ParentWizardsForm.DeviceAccessObj,
                                                 7,
                                                 0,
                                                 1,
                                                 ParamAccessType.Write, ref m_autoMotorIdenViewItem,
                                                 ParamUnitType.NoUnit);

            // Enable the parameters.
            m_autoMotorIden.AddEnumItem(My.Resources.Resources.DisableText, 0);
            m_autoMotorIden.AddEnumItem(My.Resources.Resources.EnableText, 1);

            // add parameter to parameter list
            K3Params.Add(m_autoMotorIden);
            // The handler reacts only when the drive is online and the value 1 is chosen.
            m_autoMotorIden.OperationEvent += new OperationHandler(m_autoMotorIden_OperationEvent);
        }

        /// <summary>
        /// Needs ParentWizardsForm.MotorDataBase to be open already, and m_motorList must not be
        /// null, which the constructor ensures.
        /// </summary>
        private void AddMotorModel()
        {
            // Read all the motors from the Access database
            ParentWizardsForm.MotorDataBase.GetMotorList(ref m_motorList);

            // listview item string has been initilised.
            AddParamListView(ref m_motorModelViewItem,
                My.Resources.Resources.MotorModel, "", 1);

            m_motorModel = new K3ParameterEnumString(ParentWizardsForm.DeviceAccessObj,
                                                 858,
                                                 16,
                                                 ParamAccessType.Write, ref m_motorModelViewItem,
                                                 ParamUnitType.NoUnit);

            // Enable the parameters.
            for (int motorIndex = 0; motorIndex < m_motorList.Count; motorIndex++)
            {
                // The motor's list index is used as its enum value. This is what lets
                // SetMotorParameters map SelectIndex straight back into m_motorList.
                m_motorModel.AddEnumItem(m_motorList[motorIndex].MotorModel, motorIndex);
            }
            m_motorModel.OperationEvent += new OperationHandler(m_motorModel_OperationEvent);
            K3Params.Add(m_motorModel);
        }

        /// <summary>
        /// The label depends on the motor type known when the page is built: 0 gives the
        /// inertia-ratio text and any other value gives the mass-ratio text. SetMotorParameters
        /// relabels it later if the chosen motor's type differs.
        /// </summary>
        private void AddInertiaRatio()
        {
            string ratio_str = My.Resources.Resources.MassRatio;
            // rotary motor
            if (0 == ParentWizardsForm.ScaleUnitManager.MotorType)
            {
                ratio_str = My.Resources.Resources.InertiaRatio;
            }

            // listview item string has been initilised.
            AddParamListView(ref m_ratioViewItem, ratio_str,
                My.Resources.Resources.LoadPerMotor, 0);

            m_ratio = new K3ParameterFloat(ParentWizardsForm.DeviceAccessObj,
                                                 5,
                                                 1,
                                                 ParamAccessType.Write, ref m_ratioViewItem, 100,
                                                 ParamUnitType.FixUnit);
            
            // Upper bound first, then lower bound.
            m_ratio.SetMaxMinValue(6000, 0);
            K3Params.Add(m_ratio);
        }

        /// <summary>
        /// Order matters: AddInertiaRatio and the handlers rely on m_autoMotorIden already
        /// existing, and AddStatus later adds all three objects to the status list.
        /// </summary>
        public override void AddParameters()
        {
            AddAutoMotorIden();
            AddMotorModel();
            AddInertiaRatio();
        }
        #endregion

        #region Initialize Status Parameters
        /// <summary>
        /// Must run after AddParameters, because it adds the same three parameter objects to
        /// K3Statuses. If it ran first, null entries would be added.
        /// </summary>
        public override void AddStatus(int monitorAdr)
        {
            base.AddStatus(monitorAdr);

            // Runs before the three statuses are added, and SetupStatusHidden runs after them.
            ShowALLMotorParameters();

            // add parameter to status list
            K3Statuses.Add(m_autoMotorIden);
            K3Statuses.Add(m_motorModel);
            K3Statuses.Add(m_ratio);

            SetupStatusHidden();
        }
        #endregion

        private Button RefreshDataBtn;
        /// <summary>
        /// Constructor without a parent form: it only lays out controls. m_motorList stays null and
        /// no parameters are created.
        /// </summary>
        public K3MotorPage()
        {
            InitializeComponent();
        }

        public K3MotorPage(K3ConfigurationWizard parentForm) : base(parentForm)
        {
            // config the WizardsForm 
            InitializeComponent();

            // The list is created before AddParameters, because AddMotorModel passes it by
            // reference to GetMotorList.
            m_motorList = new List<MotorObject>();
            AddParameters();
            AddStatus(1009);

            // Monitor start
            InitMonitorThread();
        }

        /// <summary>
        /// Reloading is refused while automatic identification is enabled. Otherwise the database
        /// is reloaded, the model choices are rebuilt, and a non-standard selected motor has its
        /// values written again.
        /// </summary>
        private void RefreshDataBtn_Click(object sender, EventArgs e)
        {
            // Calls the base page's list-view processing before SelectIndex is read below.
            ProcessParamListView(null, null);

            // When the switch is enabled the handler warns and returns before the database is
            // touched.
            if (1 == m_autoMotorIden.SelectIndex)
            {
                MessageBox.Show(Kinetix3_Configuration_Wizard.My.Resources.Resources.RefreshMessage,
                    My.Resources.Resources.MessageBoxTitle, MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                        
                return;
            }
            
            // On a failed reload the message is shown and the old list and enum items are left as
            // they were.
            string exceptionStr = "";
            if (!ParentWizardsForm.MotorDataBase.UpdateDataSet(ref exceptionStr))
            {
                MessageBox.Show(exceptionStr, My.Resources.Resources.MessageBoxTitle,
                MessageBoxButtons.OK,
                MessageBoxIcon.Error);
                return;
            }

            ParentWizardsForm.MotorDataBase.GetMotorList(ref m_motorList);
            // The enum items are rebuilt from the new list, so each value again matches a list
            // index.
            m_motorModel.EnumItemList.Clear();
            for (int motorIndex = 0; motorIndex < m_motorList.Count; motorIndex++)
            {
                m_motorModel.AddEnumItem(m_motorList[motorIndex].MotorModel, motorIndex);
            }

            // The old SelectIndex is kept only if it still points inside the new list. For
            // example, index 5 with 3 motors loaded resets to -1. A kept index refers to whatever
            // motor now sits at that position.
            if (-1 == m_motorModel.SelectIndex
                    || 0 == m_motorList.Count
                    || m_motorModel.SelectIndex >= m_motorList.Count)
            {
                m_motorModel.SelectIndex = -1;
                return;
            }            

            // Values are written again only for motors whose StandardMotor flag is false.
            if (!m_motorList[m_motorModel.SelectIndex].MotorFlag)
            {
                SetMotorParameters(m_motorModel);
            }
        }
        
        /// <summary>
        /// Does nothing offline. Online, choosing the value 1 calls ResetDriveEffect. Choosing 0
        /// does nothing further.
        /// </summary>
        public void m_autoMotorIden_OperationEvent(K3Parameter K3Param)
        {
            if (!ParentWizardsForm.IsOnline) return;

            if (1 == ((K3ParameterEnum)K3Param).SelectIndex)
            {
                ResetDriveEffect();
            }
        }

        /// <summary>
        /// Has no bounds check of its own. Both callers first confirm that SelectIndex is inside
        /// m_motorList.
        /// </summary>
        private void SetMotorParameters(K3Parameter K3Param)
        {
            // The enum value is a list index, as set up in AddMotorModel and in the refresh
            // handler.
            MotorObject curMotor = m_motorList[((K3ParameterEnum)K3Param).SelectIndex];

            // set Automotor identity
            curMotor.SetAutoMotorIden(m_autoMotorIden);

            //refresh ratio text, maybe the motor type has been changed.
            if (0 == curMotor.MotorType)
            {
                // The ratio label follows the chosen motor: type 0 gets the inertia text and any
                // other type gets the mass text.
                m_ratioViewItem.SetNameString(My.Resources.Resources.InertiaRatio);
            }
            else
            {
                m_ratioViewItem.SetNameString(My.Resources.Resources.MassRatio);
            }

            // Writes the chosen motor's values after the identification switch and the label have
            // been updated.
            SetMotorParameterValue(curMotor);
        }

        /// <summary>
        /// Ignores out-of-range selections. It warns when the identification switch does not match
        /// the motor, where MotorAutoIdent wants it enabled and any other motor wants it disabled.
        /// The warnings do not block the change.
        /// </summary>
        public void m_motorModel_OperationEvent(K3Parameter K3Param)
        {
            // Wrong index number
            if (((K3ParameterEnum)K3Param).SelectIndex < 0
                    || ((K3ParameterEnum)K3Param).SelectIndex >= m_motorList.Count) return;            

            // motor has been identified, the parameters will be written into the EEPROM.
            if(m_motorList[((K3ParameterEnum)K3Param).SelectIndex].MotorAutoIdent)
            {
                // remind the customer to select the motor iden enable.
                if (0 == m_autoMotorIden.SelectIndex)
                {
                    MessageBox.Show(Kinetix3_Configuration_Wizard.My.Resources.Resources.AutoMotorIdenEnable,
                        My.Resources.Resources.MessageBoxTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                }
                
            }
            else
            {// other customized motors
                // For a motor without MotorAutoIdent, an enabled identification switch triggers
                // this warning.
                if (1 == m_autoMotorIden.SelectIndex)
                {
                    MessageBox.Show(Kinetix3_Configuration_Wizard.My.Resources.Resources.AutoMotorIdenDisable,
                    My.Resources.Resources.MessageBoxTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                }
            }

            // Online, nothing is written unless the user answers Yes, and then the drive is reset
            // straight after the values are written.
            if (ParentWizardsForm.IsOnline)
            {
                DialogResult dr = MessageBox.Show(Kinetix3_Configuration_Wizard.My.Resources.Resources.ResetDriveEffect,
                    My.Resources.Resources.MessageBoxTitle, MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question);
                if (DialogResult.Yes == dr)
                {
                    SetMotorParameters(K3Param);
                    ResetK3Drive();
                }
            }
            else
            {
                // Offline, the values are applied without asking and without a reset.
                SetMotorParameters(K3Param);  
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is never assigned in this class, so the check usually skips the call and
            // only the base disposal runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(K3MotorPage));
            this.RefreshDataBtn = new System.Windows.Forms.Button();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_K3ParamListView
            // 
            resources.ApplyResources(this.m_K3ParamListView, "m_K3ParamListView");
            // 
            // m_k3StatusListView
            // 
            resources.ApplyResources(this.m_k3StatusListView, "m_k3StatusListView");
            // 
            // splitContainer2
            // 
            resources.ApplyResources(this.splitContainer2, "splitContainer2");
            // 
            // splitContainer1
            // 
            this.splitContainer1.Panel2.Controls.Add(this.RefreshDataBtn);
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            // 
            // RefreshDataBtn
            // 
            resources.ApplyResources(this.RefreshDataBtn, "RefreshDataBtn");
            this.RefreshDataBtn.Name = "RefreshDataBtn";
            this.RefreshDataBtn.UseVisualStyleBackColor = true;
            this.RefreshDataBtn.Click += new System.EventHandler(this.RefreshDataBtn_Click);
            // 
            // K3MotorPage
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "K3MotorPage";
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
