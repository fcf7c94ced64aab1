using ZalveLia.Acf.Core.Shell;
using Microsoft.VisualStudio.Shell;
using System;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Interop;
using SELDALOR.CatalogService;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;

namespace SELDALOR.AboutBox
{
   /// <summary>
   /// This is the class that implements the package exposed by this assembly.
   ///
   /// The minimum requirement for a class to be considered a valid package for Visual Studio
   /// is to implement the IVsPackage interface and register itself with the shell.
   /// This package uses the helper classes defined inside the Managed Package Framework (MPF)
   /// (the two helper classes are Package and ProvideMenuResourceAttribute) to do it: 
   /// it derives from the Package class in the MPF
   /// and registers with the shell using the attributes on this class.
   /// In the Initialize method that is called by the shell after loading the package, 
   /// it registers the AboutBox command. 
   /// The package exposes only one command and its command set is AboutBoxCmdSet.
   /// The command is specified in VSPackage.vsct file.
   /// </summary>
   [Microsoft.VisualStudio.Shell.PackageRegistrationAttribute(UseManagedResourcesOnly = true)]
   [Microsoft.VisualStudio.Shell.InstalledProductRegistrationAttribute("#110", "#112", "1.0", IconResourceID = 400)]
   [Microsoft.VisualStudio.Shell.ProvideMenuResourceAttribute("VSPackage.ctmenu", 2)]  
   [Guid(GuidList.guidAboutBoxPkgString)]
   public sealed class SELDALORAboutBoxPackage : Package
   {
      /// <summary>
      /// Default constructor of the package.
      /// Inside this method you can place any initialization code that does not require 
      /// any Visual Studio service because at this point the package object is created but 
      /// not sited yet inside Visual Studio environment. The place to do all the other 
      /// initialization is the Initialize method.
      /// </summary>
      public SELDALORAboutBoxPackage()
      {
         Trace.WriteLine(string.Format(CultureInfo.CurrentCulture, "Entering constructor for: {0}", this.ToString()));
      }

      ///////////////////////////////////////////////////////////////////////////
      // Overriden Package Implementation
      #region Package Members

      /// <summary>
      /// Initialization of the package; this method is called right after the package is sited, so this is the place
      /// where you can put all the initialization code that relies on services provided by Visual Studio.
      /// </summary>
      protected override void Initialize()
      {
         Trace.WriteLine(string.Format(CultureInfo.CurrentCulture, "Entering Initialize() of: {0}", this.ToString()));
         // Base initialization must run first, because GetService below needs the package to be
         // sited.
         base.Initialize();

         OleMenuCommandService mcs = GetService(typeof(IMenuCommandService)) as OleMenuCommandService;
         // When the command service is missing, the About command is never added and the menu item
         // has no handler.
         if (null != mcs)
         {
            // This GUID and ID pair has to match the command defined in the vsct menu resource, or
            // the click is never routed here.
            CommandID aboutBoxID = new CommandID(GuidList.guidAboutBoxCmdSet, 0x100);
            MenuCommand menuItem = new MenuCommand(MenuItemCallback, aboutBoxID);
            mcs.AddCommand(menuItem);
         }
      }

      #endregion


      /// <summary>
      /// This function is the callback used to execute a command when the a menu item is clicked.
      /// See the Initialize method to see how the menu item is associated to this function using
      /// the OleMenuCommandService service and the MenuCommand class.
      /// </summary>
      /// <param name="sender">object sender</param>
      /// <param name="e">event arguemnets</param>

      private void MenuItemCallback(object sender, EventArgs e)
      {
         IAcfShell shellService = (IAcfShell)GetService(typeof(IAcfShell));

         // It may be null; the view model then logs it and lists no components.
         ICatalogService catalogService = GetService(typeof(SCatalogService)) as ICatalogService;

         SELDALOR.AboutBox.AboutBox aboutBox = new AboutBox();

         // The DataContext is set before the window is shown, so Frame_Navigated can pass it on to
         // the first page.
         aboutBox.DataContext = new AboutBoxViewModel(shellService, catalogService);

         WindowInteropHelper helper = new WindowInteropHelper(aboutBox);
         // Setting the native owner keeps the WPF dialog modal over, and centered on, the host
         // main window, which is not a WPF Window.
         helper.Owner = MainWindowWrapper.GetMainWindow().Handle;
         // Against a maximized host, centering on the screen and on the owner give the same
         // result, so CenterScreen is used there.
         if (TorvaZa.ConnectedComponentsWorkbench.Utilities.Utility.GetApplicationObject().MainWindow.WindowState == EnvDTE.vsWindowState.vsWindowStateMaximize)
         {
            aboutBox.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
         }
         else { aboutBox.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner; }
         // This call blocks until the dialog closes, for example through Escape.
         aboutBox.ShowDialog();
      }
   }
}
