/*
 * Gathers everything the about box shows and exposes it as bindable properties. The constructor
 * reads product name, edition, title and version from the registry key the shell names, reads the
 * licensed user and organization from a fixed registry key, takes the serial number from a native
 * call, and then builds a flat, indented component list from the catalog providers. The component
 * list comes from a depth-first walk of each provider's help-about tree, and each entry records
 * its nesting level. CopyInfo writes the same data as plain text to the clipboard, and
 * CopyInfoCommand is built around this view model.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Text;
using System.Windows.Input;
using Microsoft.Win32;
using ZalveLia.Acf.Core.Shell;
using SELDALOR.ActivationPkg;
using SELDALOR.CatalogService;
using SELDALOR.Core.Globalization;
using SELDALOR.Logger;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;

namespace SELDALOR.AboutBox
{
   /// <summary>
   /// This class represents the ViewModel in the MVVM pattern for the about box
   /// </summary>
   public class AboutBoxViewModel : INotifyPropertyChanged
   {
// *************** Member variables ***************************
      #region Member Variables

      private const string UserInfoBase = @"SOFTWARE\Fenlevio Automation\CCW\UserInfo";
      private const string CCWProductWebsite = "http://www.vendor.example/programmable-controllers/connected-components-workbench-software";

      private const string DefaultLongTitle = "Connected Components Workbench";

      private ICatalogService _catalogService;


      #endregion Member Variables

// *************** Static member variables ******************************
      #region Static member variables

      private static SELDALOR.Logger.CCWLogger Logger =
            SELDALOR.Logger.CCWLogger.GetLogger(
                System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

      #endregion Static member variables
// *************** Member functions ******************************
      #region Member Functions

      public AboutBoxViewModel(IAcfShell shellService, ICatalogService catalogSvc)
      {
         // Must be stored before SetComponentInfo runs, because that method reads it and returns
         // early when it is null.
         _catalogService = catalogSvc;

         SetProductInfo(shellService);
         SetLicenseInfo();
         SetComponentInfo();
      }


      /// <summary>
      /// Assigned only at the end of SetComponentInfo, after both provider loops succeed, so it
      /// stays null when the catalog service is missing or gathering throws.
      /// </summary>
      public ICommand CopyInfoCommand { get; set; }

      #endregion




// *************** Member Collections ******************************
      #region Data Bindings          
      private ObservableCollection<Component> componentInfo = new ObservableCollection<Component>();

      #endregion Data Bindings

// *************** Member Data ******************************
      #region Data Bindings
      public string WindowTitle { get; private set; }
      /// <summary>
      /// ProductName, ProductEdition, WindowTitle and Version are set only when the registry value
      /// AppName is non-empty; otherwise they remain null.
      /// </summary>
      public string ProductName { get; private set; }
      public string ProductEdition { get; private set; }

      public string Version { get; private set; }
      public string LicensedUserName { get; private set; }
      public string LicensedOrganizationName { get; private set; }
      public string SerialNumber { get; private set; }
      /// <summary>
      /// Builds a new absolute Uri from the localized caption on every read, so a caption that is
      /// not an absolute address makes the getter throw UriFormatException.
      /// </summary>
      public Uri SupportURL { get { return new Uri(AboutBoxRes.AboutBoxSupportLinkCaption, UriKind.Absolute); } }

      /// <summary>
      /// Read from the activation feature matrix on each access, and used in SetProductInfo to pick
      /// the edition caption.
      /// </summary>
      public bool IsDeveloperEdition
      {
         get { return SELDALOR.ActivationPkg.FeatureMatrix.IsDeveloperEditionInstall; }
      }

      public ObservableCollection<Component> ComponentInfo
      {
         get { return componentInfo; }
      }

      #endregion Data Bindings

      #region Public methods

      public void CopyInfo()
      {
         System.Text.StringBuilder infoBuilder = new System.Text.StringBuilder();

         infoBuilder.AppendLine(ProductName);
         infoBuilder.AppendLine(AboutBoxRes.AboutBoxVersionCaption + " " + Version + " - " + ProductEdition);
         infoBuilder.AppendLine(CCWProductWebsite);
         infoBuilder.AppendLine(AboutBoxRes.AboutBoxCopyRightCaption);
         infoBuilder.AppendLine(AboutBoxRes.AboutBoxAllrightsCaption);
         infoBuilder.AppendLine();
         infoBuilder.AppendLine(AboutBoxRes.AboutBoxInstalledComponentsCaption);

         // Each Component.ToString already ends with a newline, so AppendLine adds another and
         // leaves a blank line between components.
         foreach (Component componet in ComponentInfo)
         {
            infoBuilder.AppendLine(componet.ToString());
         }

         // copy the string to the clipboard
         System.Windows.Clipboard.SetText(infoBuilder.ToString(), System.Windows.TextDataFormat.UnicodeText);
      }
      #endregion Public methods

// *************** events ***************
      #region Events

      public event PropertyChangedEventHandler PropertyChanged;

      protected void NotifyPropertyChanged(string propertyName)
      {
         // Copying the delegate to a local first means a handler removed after the null check
         // cannot cause a call through null.
         PropertyChangedEventHandler handler = PropertyChanged;

         if (handler != null)
         {
            PropertyChangedEventArgs e = new PropertyChangedEventArgs(propertyName);
            handler(this, e);
         }
      }

      #endregion Events


// *************** Private Functions ***************
      #region Private Functions   
      private void SetProductInfo(IAcfShell shellService)
      {
         // Opens the product key under HKLM at the path the shell supplies; if the key is missing,
         // all product fields are skipped.
         using (RegistryKey productKey = Registry.LocalMachine.OpenSubKey(shellService.LocalRegistryRoot))
         {
            if (productKey != null)
            {
               string productName = productKey.GetValue("AppName") as string;

               if (String.IsNullOrEmpty(productName) == false)
               {
                  WindowTitle = String.Format(AboutBoxRes.AboutBoxTitleCaption, productName);
                  ProductName = productName;

                  ProductEdition = IsDeveloperEdition ? AboutBoxRes.AboutBoxDeveloperEditionCaption : AboutBoxRes.AboutBoxStandardEditionCaption;
               }
               if (String.IsNullOrEmpty(productName) == false)
               {
                  Version = ProductInfo.GetProductVersion();
               }
            }
         }
      }

      private void SetLicenseInfo()
      {
         // Name and Company under the fixed UserInfo key supply the licensed user and
         // organization; if the key is absent, both stay null.
         RegistryKey componentKey = Registry.LocalMachine.OpenSubKey(UserInfoBase);
         if (componentKey != null)
         {
            LicensedUserName = componentKey.GetValue("Name").ToString();
            LicensedOrganizationName = componentKey.GetValue("Company").ToString();
            componentKey.Close();
         }

         // The native call returns a pointer to an ANSI string, which is copied into a managed
         // string before being released with FreeCoTaskMem, since reading it after the free would
         // touch released memory.
         IntPtr pString = GetSerialNumber();
         SerialNumber = Marshal.PtrToStringAnsi(pString);
         Marshal.FreeCoTaskMem(pString);
      }

      [DllImport("FTASecurityClient.dll", EntryPoint = "GetSerialNumber")]
      static extern IntPtr GetSerialNumber();

      private void SetComponentInfo()
      {
         if (_catalogService == null)
         {
            Logger.Debug("Failed to set component info. Catalog service is NULL");
            return;
         }

         try
         {
            // Only providers implementing IHelpAbout are asked. Ordinary catalog providers are
            // listed before trend catalog providers, and every provider's root entries start at
            // level 0.
            foreach (var catalogProvider in _catalogService.CatalogProviders.Where(a => a is IHelpAbout))
            {
               foreach (IHelpAboutInformation componentInfo in ((IHelpAbout)catalogProvider).GetHelpAboutInformation())
               {
                  AddComponent(0, componentInfo);
               }
            }

            foreach (var catalogProvider in _catalogService.TrendCatalogProviders.Where(a => a is IHelpAbout))
            {
               foreach (IHelpAboutInformation componentInfo in ((IHelpAbout)catalogProvider).GetHelpAboutInformation())
               {
                  AddComponent(0, componentInfo);
               }
            }

            this.CopyInfoCommand = new CopyInfoCommand(this);
         }
         catch (Exception ex)
         {
            // Only the message is logged. Components added before the exception stay in the list,
            // and CopyInfoCommand is left unset.
            Logger.ErrorFormat("Error while gathering IHelpAboutInformation from CcwCatalogManager {0}.", ex.Message);
         }
      }

      /// <summary>
      /// Adds the item, then recurses into its subcomponents with the level raised by one, so each
      /// parent comes before its children: a root at 0, its child at 1, and that child's child at
      /// 2.
      /// </summary>
      private void AddComponent(int componentLevel, IHelpAboutInformation item)
      {
         componentInfo.Add(new Component()
         {
            Name = item.Name,
            ComponentLevel = componentLevel,
            Url = item.Url,
            Copyright = item.Copyright,
            FullVersion = item.Version
         });

         foreach (IHelpAboutInformation subItem in item.SubcomponentHelpAboutInformation)
         {
            AddComponent(componentLevel + 1, subItem);
         }
      }

      #endregion
   }
}
