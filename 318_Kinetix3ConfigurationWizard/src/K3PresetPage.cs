using System.ComponentModel;
using System.Windows.Forms;
using RADrvWizardControls;
using ZenmeTro;

namespace Kinetix3_Configuration_Wizard
{
    /// <summary>
    /// porvider a specific created page for preset velocity.
    /// </summary>
    public class K3PresetPage : K3Page
    {
        /// <summary>
        /// define the group listview item to PresetVelocity for #1.
        /// </summary>
        K3ListViewItem m_presetVel1ViewItem;

        /// <summary>
        /// define the group Parameter to PresetVelocity for #1.
        /// </summary>
        K3ParameterFloat m_presetVel1;

        /// <summary>
        /// define the group listview item to PresetVelocity for #2.
        /// </summary>
        K3ListViewItem m_presetVel2ViewItem;

        /// <summary>
        /// define the group Parameter to PresetVelocity for #2.
        /// </summary>
        K3ParameterFloat m_presetVel2;


        /// <summary>
        /// define the group listview item to PresetVelocity for #3.
        /// </summary>
        K3ListViewItem m_presetVel3ViewItem;

        /// <summary>
        /// define the group Parameter to PresetVelocity for #3.
        /// </summary>
        K3ParameterFloat m_presetVel3;

        /// <summary>
        /// define the group listview item to PresetVelocity for #4.
        /// </summary>
        K3ListViewItem m_presetVel4ViewItem;

        /// <summary>
        /// define the group Parameter to PresetVelocity for #4.
        /// </summary>
        K3ParameterFloat m_presetVel4;


        /// <summary>
        /// define the group listview item to PresetVelocity for #5.
        /// </summary>
        K3ListViewItem m_presetVel5ViewItem;

        /// <summary>
        /// define the group Parameter to PresetVelocity for #5.
        /// </summary>
        K3ParameterFloat m_presetVel5;


        /// <summary>
        /// define the group listview item to PresetVelocity for #6.
        /// </summary>
        K3ListViewItem m_presetVel6ViewItem;

        /// <summary>
        /// define the group Parameter to PresetVelocity for #6.
        /// </summary>
        K3ParameterFloat m_presetVel6;


        /// <summary>
        /// define the group listview item to PresetVelocity for #7.
        /// </summary>
        K3ListViewItem m_presetVel7ViewItem;

        /// <summary>
        /// define the group Parameter to PresetVelocity for #7.
        /// </summary>
        K3ParameterFloat m_presetVel7;

        /// <summary>
        /// designer components.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// constructor
        /// </summary>
        public K3PresetPage()
        {
            // This constructor only builds the layout. It adds no parameters and starts no monitor
            // thread.
            InitializeComponent();
        }

        /// <summary>
        /// constructor.
        /// </summary>
        /// <param name="parentForm"></param>
        public K3PresetPage(K3ConfigurationWizard parentForm)
            : base(parentForm)
        {
            InitializeComponent();

            // The parameters must be added before the monitor thread starts, so the thread sees
            // all seven parameters in K3Params.
            AddParameters();
            InitMonitorThread();
        }


        /// <summary>
        /// add preset velocity 1.
        /// </summary>
        private void AddPresetVelocity1()
        {
            // Creates the list item first, because the parameter constructor binds to this item by
            // reference.
            AddParamListView(ref m_presetVel1ViewItem,
                             My.Resources.Resources.PresetVelocity + " 1", "", 0);

            // Preset velocities 1 to 7 use consecutive parameter addresses 207 to 213. Each is a
            // single writable word with a scale of 1.
            m_presetVel1 = new K3ParameterFloat(
                            ((RADrvAPIForm)ParentWizardsForm).DeviceAccessObj,
                            207,
                            1,
                            ParamAccessType.Write,
                            ref m_presetVel1ViewItem,
                            1,
                            ParamUnitType.VelocityUnit);

            // Entries are limited to -6000 to 6000, inclusive at both ends. Values outside this
            // range are rejected before anything is written.
            m_presetVel1.SetMaxMinValue(6000,
                                        -6000);
            // The unit text is set at creation from the wizard's current motor type, and must be
            // refreshed if that type changes.
            m_presetVel1.UpdateParamUnitScale(ParentWizardsForm);
            // Adding the parameter to K3Params includes it in page-wide updates and monitoring.
            K3Params.Add(m_presetVel1);
        }

        /// <summary>
        ///  add preset velocity 2.
        /// </summary>
        private void AddPresetVelocity2()
        {
            AddParamListView(ref m_presetVel2ViewItem,
                             My.Resources.Resources.PresetVelocity + " 2", "", 0);

            // Same layout as preset 1, at address 208.
            m_presetVel2 = new K3ParameterFloat(
                ((RADrvAPIForm)ParentWizardsForm).DeviceAccessObj,
                208,
                1,
                ParamAccessType.Write,
                ref m_presetVel2ViewItem,
                1,
                ParamUnitType.VelocityUnit);
            m_presetVel2.SetMaxMinValue(6000,
                                        -6000);
            m_presetVel2.UpdateParamUnitScale(ParentWizardsForm);
            K3Params.Add(m_presetVel2);
        }

        /// <summary>
        ///  preset velocity 3.
        /// </summary>
        private void AddPresetVelocity3()
        {
            AddParamListView(ref m_presetVel3ViewItem,
                            My.Resources.Resources.PresetVelocity + " 3", "", 0);

            // Same layout as preset 1, at address 209.
            m_presetVel3 = new K3ParameterFloat(
                ((RADrvAPIForm)ParentWizardsForm).DeviceAccessObj,
                209,
                1,
                ParamAccessType.Write,
                ref m_presetVel3ViewItem,
                1,
                ParamUnitType.VelocityUnit);
            m_presetVel3.SetMaxMinValue(6000,
                                        -6000);
            m_presetVel3.UpdateParamUnitScale(ParentWizardsForm);
            K3Params.Add(m_presetVel3);
        }

        /// <summary>
        ///  preset velocity 4.
        /// </summary>
        private void AddPresetVelocity4()
        {
            AddParamListView(ref m_presetVel4ViewItem,
                             My.Resources.Resources.PresetVelocity + " 4", "", 0);

            // Same layout as preset 1, at address 210.
            m_presetVel4 = new K3ParameterFloat(
                        ((RADrvAPIForm)ParentWizardsForm).DeviceAccessObj,
                        210,
                        1,
                        ParamAccessType.Write,
                        ref m_presetVel4ViewItem,
                        1,
                        ParamUnitType.VelocityUnit);
            m_presetVel4.SetMaxMinValue(6000,
                                        -6000);
            m_presetVel4.UpdateParamUnitScale(ParentWizardsForm);
            K3Params.Add(m_presetVel4);

        }

        /// <summary>
        /// preset velocity 5.
        /// </summary>
        private void AddPresetVelocity5()
        {
            AddParamListView(ref m_presetVel5ViewItem,
                             My.Resources.Resources.PresetVelocity + " 5", "", 0);

            // Same layout as preset 1, at address 211.
            m_presetVel5 = new K3ParameterFloat(
                ((RADrvAPIForm)ParentWizardsForm).DeviceAccessObj,
                211,
                1,
                ParamAccessType.Write,
                ref m_presetVel5ViewItem,
                1,
                ParamUnitType.VelocityUnit);

            m_presetVel5.SetMaxMinValue(6000,
                                        -6000);
            m_presetVel5.UpdateParamUnitScale(ParentWizardsForm);
            K3Params.Add(m_presetVel5);
        }

        /// <summary>
        ///  preset velocity 6.
        /// </summary>
        private void AddPresetVelocity6()
        {
            AddParamListView(ref m_presetVel6ViewItem,
                             My.Resources.Resources.PresetVelocity + " 6", "", 0);

            // Same layout as preset 1, at address 212.
            m_presetVel6 = new K3ParameterFloat(
                ((RADrvAPIForm)ParentWizardsForm).DeviceAccessObj,
                212,
                1,
                ParamAccessType.Write,
                ref m_presetVel6ViewItem,
                1,
                ParamUnitType.VelocityUnit);

            m_presetVel6.SetMaxMinValue(6000,
                                        -6000);
            m_presetVel6.UpdateParamUnitScale(ParentWizardsForm);
            K3Params.Add(m_presetVel6);
        }

        /// <summary>
        /// preset velocity 7.
        /// </summary>
        private void AddPresetVelocity7()
        {
            AddParamListView(ref m_presetVel7ViewItem,
                             My.Resources.Resources.PresetVelocity + " 7", "", 0);

            // Same layout as preset 1, at address 213.
            m_presetVel7 = new K3ParameterFloat(
                        ((RADrvAPIForm)ParentWizardsForm).DeviceAccessObj,
                        213,
                        1,
                        ParamAccessType.Write,
                        ref m_presetVel7ViewItem,
                        1,
                        ParamUnitType.VelocityUnit);

            m_presetVel7.SetMaxMinValue(6000,
                                        -6000);
            m_presetVel7.UpdateParamUnitScale(ParentWizardsForm);
            K3Params.Add(m_presetVel7);
        }

        /// <summary>
        /// add all paramters in this page.
        /// </summary>
        public override void AddParameters()
        {
            // The call order sets the row order in the list view, from preset 1 down to preset 7.
            AddPresetVelocity1();
            AddPresetVelocity2();
            AddPresetVelocity3();
            AddPresetVelocity4();
            AddPresetVelocity5();
            AddPresetVelocity6();
            AddPresetVelocity7();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base page is disposed even when there are no designer components.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(K3PresetPage));
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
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
            // splitContainer2.Panel1
            // 
            resources.ApplyResources(this.splitContainer2.Panel1, "splitContainer2.Panel1");
            // 
            // splitContainer2.Panel2
            // 
            resources.ApplyResources(this.splitContainer2.Panel2, "splitContainer2.Panel2");
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            // 
            // splitContainer1.Panel1
            // 
            resources.ApplyResources(this.splitContainer1.Panel1, "splitContainer1.Panel1");
            // 
            // splitContainer1.Panel2
            // 
            resources.ApplyResources(this.splitContainer1.Panel2, "splitContainer1.Panel2");
            // 
            // K3PresetPage
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "K3PresetPage";
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }

}
