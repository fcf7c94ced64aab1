namespace SELDALOR.DeviceManager
{
  using System;
  using System.ComponentModel.Design;
  using System.Diagnostics;
  using System.Diagnostics.CodeAnalysis;
  using System.IO;
  using SELDALOR.CatalogService;
  using Microsoft.VisualStudio;
  using Microsoft.VisualStudio.Shell;
  using LORLEVEX.Model.Core;
  using LORLEVEX.Utilities;
  using LORLEVEX.PresentationModels;

  /// <summary>
  /// Command handler
  /// </summary>
  internal sealed class ImportDno
  {
    /// <summary>
    ///  Command ID.
    /// </summary>
    public const int CommandId = 0x1000;

    /// <summary>
    /// Owner package.
    /// </summary>
    private readonly Package package;

    /// <summary>
    /// Reference to DeviceCatalog
    /// </summary>
    private IDeviceCatalog m_deviceCatalog;

    /// <summary>
    /// Initializes a new instance of the <see cref="ImportDno"/> class and registers
    /// its menu command with the <see cref="Microsoft.VisualStudio.Shell.OleMenuCommandService"/>.
    /// </summary>
    /// <param name="package">Owner package, not null.</param>
    private ImportDno(Package package)
    {
      if (package == null)
      {
        throw new ArgumentNullException("package");
      }

      this.package = package;
      // The catalog is created once per command instance and reused for every import.
      this.m_deviceCatalog = new UdcCatalogService();

      // The service is looked up through the owner package; if it is not available the command is
      // simply never added, so the menu item does nothing rather than throwing.
      var commandService = this.ServiceProvider.GetService(typeof(IMenuCommandService)) as OleMenuCommandService;
      if (commandService != null)
      {
        var menuCommandID = new CommandID(CommandSet, ImportDno.CommandId);
        var menuItem = new MenuCommand(this.MenuItemCallback, menuCommandID);
        commandService.AddCommand(menuItem);
      }
    }

    /// <summary>
    /// Gets the instance of the command.
    /// </summary>
    public static ImportDno Instance
    {
      get;
      private set;
    }

    /// <summary>
    /// Gets the service provider from the owner package.
    /// </summary>
    private IServiceProvider ServiceProvider
    {
      [DebuggerStepThrough]
      get
      {
        return this.package;
      }
    }

    /// <summary>
    /// Command set GUID.
    /// </summary>
    public static readonly Guid CommandSet = Guid.Parse("ABDD2A2C-494E-4535-BAD8-A2513688545B");

    /// <summary>
    /// Initializes the singleton instance of the command.
    /// </summary>
    /// <param name="package">Owner package, not null.</param>
    public static void Initialize(Package package)
    {
      // Each call replaces the previous instance; the old instance's menu command stays registered
      // with the service.
      ImportDno.Instance = new ImportDno(package);
    }

    /// <summary>
    /// This function is the callback used to execute the command when the menu item is clicked.
    /// See the constructor to see how the menu item is associated with this function using
    /// OleMenuCommandService service and MenuCommand class.
    /// </summary>
    /// <param name="sender">Event sender.</param>
    /// <param name="e">Event args.</param>
    private void MenuItemCallback(object sender, EventArgs e)
    {
      this.ImportFile();
    }


    private void ImportFile()
    {
      // Use OpenFileDialog to Browse the DNO file.
      var openFileDialog = new System.Windows.Forms.OpenFileDialog();
      openFileDialog.Filter = FileImportExport.ImportFileFilter;
      openFileDialog.CheckFileExists = true;
      openFileDialog.Multiselect = false;

      // The dialog is parented to the current process window so it stays modal over the shell; any
      // result other than OK leaves the catalog untouched.
      if (openFileDialog.ShowDialog(LORLEVEX.Utilities.WinForms.Win32WindowWrapper.CurrentProcessWindow) ==
          System.Windows.Forms.DialogResult.OK)
      {

        var file = new FileInfo(openFileDialog.FileName);
        // The file is handed to the catalog as an IdfCamLibrary object; CheckFileExists means the
        // path existed when the dialog closed.
        this.m_deviceCatalog.CreateFromObject(file, typeof(IdfCamLibrary));
      }
    }


  }
}
