using System;
using System.Windows.Forms;
using ZenmeTro;
using RADrvWizardControls;

namespace RegenConverterWizard
{
   [ZenmeTro.SupportedClientVersionAttribute("6.00,5.01,2.01,2.00")]
   [ZenmeTro.SupportedProtocolsAttribute(ProtocolFlags.DPI)]
   [ZenmeTro.WizardType(WizardTypes.Application)]
   [ZenmeTro.SupportedClientLevelsAttribute(ClientLevelFlags.All)]
   [ZenmeTro.WizardDescTipAttribute("RegenConverterWizard.Properties.Resources", typeof(RegenConverterWizard))]
   public partial class RegenConverterWizard : TreeWizardForm
   {
      /// <summary>
      /// Parameterless constructor for designer support; it adds no pages, so a wizard built this
      /// way has nothing to show.
      /// </summary>
      public RegenConverterWizard()
      {
         InitializeComponent();
      }

      /// <summary>
      /// Builds the form around the given device connection and adds the single converter setup
      /// page.
      /// </summary>
      public RegenConverterWizard(DeviceAccess da)
         : base(da)
      {
         InitializeComponent();
         // If creating the page throws, the error is shown and the wizard opens with no pages.
         try
         {
            AddPage(new RegenSetupPage());
         }
         catch (Exception ex)
         {
            MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
         }
      }

      // See Appendix A: Wizard Strings of the RADrv Interface Guide for
      // a description of this property.
      public string WizardDescription
      {
         get
         {
            return global::RegenConverterWizard.Properties.Resources.WizardDescription;
         }
      }

      // See Appendix A: Wizard Strings of the RADrv Interface Guide for
      // a description of this property.
      public string WizardToolTips
      {
         get
         {
            return global::RegenConverterWizard.Properties.Resources.WizardToolTips;
         }
      }
      protected override void OnLoad(EventArgs e)
      {
         // Verify that port 13 is a bicap with a regen converter.
         int portType;
         int group;
         int bicapType;
         bool isLicensed;
         string modelString;
         string serialNumber;
         // Port 13 is queried because the converter option is expected there; only the group
         // output decides whether the wizard continues.
         DeviceAccessObj.GetPortDeviceInfo(13, out portType, out group, out bicapType, out isLicensed, out modelString, out serialNumber);
         string regenPortType = "163";
         // Group 163 identifies the regen converter; any other group, including an empty port,
         // shows the message and closes the form.
         if (group != System.Convert.ToInt32(regenPortType))
         {
            MessageBox.Show(global::RegenConverterWizard.Properties.Resources.Port13MissingText);
            Close();
            // Returning before base.OnLoad keeps the wizard from loading its pages once the form
            // is closing.
            return;
         
         }
         base.OnLoad(e);
         // Set after base.OnLoad so the loaded wizard keeps the title without the page count.
         ShowPageOfInTitle = false;
      }
   }
}
