namespace LORLEVEX.DefaultPresentationBuilders
{
  using System;
  using System.Collections.Generic;
  using System.Diagnostics;
  using System.Globalization;
  using System.IO;
  using System.Linq;
  using System.Windows.Input;
  using System.Windows.Media;
  using LORLEVEX.Model.Core;
  using LORLEVEX.Model.Core.AddIns;
  using LORLEVEX.Model.DPI;
  using LORLEVEX.Model.DPI.Node;
  using LORLEVEX.Model.DSI;
  using LORLEVEX.Model.DSI.Node;
  using LORLEVEX.Model.StdDrive;
  using LORLEVEX.Model.StdDrive.DeviceInfo;
  using LORLEVEX.Model.StdDrive.Node;
  using LORLEVEX.PresentationModels;
  using LORLEVEX.PresentationModels.Repository;
  using LORLEVEX.Utilities;
  using LORLEVEX.Utilities.Message;
  using LORLEVEX.Utilities.WPF;
  using PModel = System.Windows.Forms;

  /// <summary>
  /// Class that contains the tools to address software help, drive manuals and technical support. 
  /// </summary>
  /// <remarks>
  /// The online help tab can become offline at any time posing problems if the object's CollectionOfTools is dynamically generated every 
  /// time it is evidenced. This device will generate the list of help tools at the time of construction and will regenerate them when the 
  /// device information becomes available.
  /// </remarks>
  public class HelpDropDownTool : NotifyPropertyChanged, IMultiTool, ITool, IRepositoryItem
  {
    // The m_node member data is used to determine which tools to display in the device-specific help tool module
    private INode m_node;
    /// <summary>
    /// Rebuilds the help tools when the node's port arrangement changes; created only when the
    /// constructor runs with initialize set to true, so it stays null otherwise.
    /// </summary>
    private SingleUpdater m_updater;
    /// <summary>
    /// Interval in seconds passed to the updater, so 5 gives TimeSpan.FromSeconds(5).
    /// </summary>
    private const double m_Interval = 5;

    public bool IsEnabled { get; set; } = true;

    public string Name { get; set; } = Properties.Resources.Help;

    /// <summary>
    /// Initializes a new instance of the <see cref="HelpDropDownTool"/> class.
    /// </summary>
    /// <param name="node">The node to be used for the device specific information.</param>
    /// <param name="initialize">
    /// A flag to determine whether the default information will be generated now.
    /// Setting this argument to false is useful for testing in which the actual volumes of help are not required and could result in invalid
    /// file path errors in the initialization process.
    /// </param>
    public HelpDropDownTool(INode node, bool initialize = true)
    {
      this.m_node = node;
      // With initialize false no updater is created and CollectionOfTools stays null until
      // something else assigns it.
      if (initialize)
      {
        // Requires the node to be an IStdDriveNode; any other node type makes SetUpdaters
        // dereference null.
        this.SetUpdaters();
        this.CollectionOfTools = this.MakeHelpButtonCollection();
      }
    }

    /// <summary>
    /// Set up the updaters.
    /// </summary>
    private void SetUpdaters()
    {
      // The as-cast yields null for a node that is not an IStdDriveNode, and the next line then
      // throws.
      IStdDriveNode node = this.m_node as IStdDriveNode;
      this.m_updater = SingleUpdater.Create(node.PortManagement, TimeSpan.FromSeconds(m_Interval), this.UpdaterUpdate);
      // The callback receives the sender's data, a Datum of FullPortArrangement, which
      // UpdaterUpdate ignores and simply rebuilds the whole list.
      this.m_updater.CallbackData = CallbackData.OnlyChanged;
    }

    /// <summary>
    /// Handles the updater event by rebuilding the help tools.
    /// </summary>
    /// <param name="obj">
    /// The argument.
    /// </param>
    private void UpdaterUpdate(Datum<FullPortArrangement> obj)
    {
      // The collection is replaced rather than edited, so bound views must rebind on the change
      // notification below to see the new list.
      this.CollectionOfTools = this.MakeHelpButtonCollection();
      this.RaisePropertyChanged("CollectionOfTools");
    }

    /// <summary>
    /// Gets or sets the collection of tools.
    /// </summary>
    public virtual ICollection<ITool> CollectionOfTools { get; set; }

    /// <summary>
    /// Makes the collection of help tools. Pieces them together and returns the overall tool collection for the menu bar to display. 
    /// </summary>
    /// <returns>A collection of help tools.</returns>
    private ICollection<ITool> MakeHelpButtonCollection()
    {
      // Order in the menu is fixed: software help, product help, product manuals, then technical
      // support; the two product entries are left out when they have no items.
      ICollection<ITool> helpTools = new List<ITool>();

      // Software help tool
      helpTools.Add(this.MakeSoftwareHelpTool());

      // Product help tools
      IMultiTool productHelpTool = this.MakeProductHelpTool();
      if (productHelpTool.IsNotNull())
      {
        helpTools.Add(productHelpTool);
      }

      // Product manuals tools
      IMultiTool productManualsTool = this.MakeProductManualsTool();
      if (productManualsTool.IsNotNull())
      {
        helpTools.Add(productManualsTool);
      }

      // Technical Support tool
      helpTools.Add(new TechSupportWizard(this.m_node));

      return helpTools;
    }

    /// <summary>
    /// Gets or sets the custom tool tip.
    /// </summary>
    public string CustomToolTip { get; set; }

    /// <summary>
    /// Gets or sets the image of the tool.
    /// </summary>
    public ImageSource Image { get; set; }

    /// <summary>
    /// Makes the software help tool.
    /// </summary>
    /// <returns>The software help class.</returns>
    protected ISingleTool MakeSoftwareHelpTool()
    {
      // Routes to the application-wide WPF Help command with no parameter or target, so whatever
      // handles ApplicationCommands.Help decides what opens.
      return new SingleTool(new RelayCommand(o => ApplicationCommands.Help.Execute(null, null)), Properties.Resources.HelpTool_SoftwareHelp);
    }

    /// <summary>
    /// Makes a help tool for all help files associated with the specific product family.
    /// </summary>
    /// <returns>The multi tool of product help files.</returns>
    private IMultiTool MakeProductHelpTool()
    {
      ICollection<ITool> toolList = new List<ITool>();
      // Only DPI and DSI nodes contribute product help; any other node type ends with an empty
      // list and a null result.
      if (this.m_node is IDpiNode)
      {
        // A DPI port exposes its module through DefaultModule, while the DSI branch below reads
        // the module id and device info from the port itself.
        foreach (var deviceConnectivity in (this.m_node as IDpiNode).Ports.Select(x => x.Value))
        {
          var filePath = ((IStdDriveNode)deviceConnectivity.Node).GetDeviceHelpLocation((DraroVioId)deviceConnectivity.DefaultModule.ModuleId);

          // Devices whose help file is missing on disk are skipped, so no menu entry points at a
          // nonexistent file.
          if (File.Exists(filePath))
          {
            var command = new RelayCommand(o =>
            {
              // A failure to open the help file shows a message naming the path instead of letting
              // the exception escape the command.
              try
              {
                PModel.Help.ShowHelp(null, filePath);
              }
              catch
              {
                new ImageStringMessage(string.Format(CultureInfo.CurrentCulture, Properties.Resources.NotAbleToOpenManualOrHelpFiles, filePath));
              }
            });
            toolList.Add(new SingleTool(command, ((IStdDriveDeviceInfoClass)deviceConnectivity.DefaultModule.DeviceInfo).FamilyText));
          }
        }
      }
      else if (this.m_node is IDsiNode)
      {
        foreach (var deviceConnectivity in (this.m_node as IDsiNode).Ports.Select(x => x.Value))
        {
          var filePath = ((IStdDriveNode)deviceConnectivity.Node).GetDeviceHelpLocation((DraroVioId)deviceConnectivity.ModuleId);

          if (File.Exists(filePath))
          {
            var command = new RelayCommand(o =>
            {
              try
              {
                PModel.Help.ShowHelp(null, filePath);
              }
              catch
              {
                new ImageStringMessage(string.Format(CultureInfo.CurrentCulture, Properties.Resources.NotAbleToOpenManualOrHelpFiles, filePath));
              }
            });
            toolList.Add(new SingleTool(command, ((IStdDriveDeviceInfoClass)deviceConnectivity.DeviceInfo).FamilyText));
          }
        }
      }

      // Returning null rather than an empty multi tool lets the caller omit the product help entry
      // altogether.
      if (toolList.IsNullOrEmpty())
      {
        return null;
      }

      // Make the unique dropdown list
      return new MultiTool((from x in toolList group x by x.Name into y select y.First()).ToList(), Properties.Resources.HelpTool_ProductHelp);
    }

    /// <summary>
    /// Makes a help tool for all product manuals for the specific product 
    /// </summary>
    /// <returns>The multi tool of product help files.</returns>
    private IMultiTool MakeProductManualsTool()
    {
      // get the manual data
      IManualsClass manInstance;
      ICollection<ITool> toolList = new List<ITool>();
      // Same node split as the help tool: DPI reads manual data from the port's DefaultModule, DSI
      // from the port itself.
      if (this.m_node is IDpiNode)
      {
        foreach (var deviceConnectivity in (this.m_node as IDpiNode).Ports.Select(x => x.Value))
        {
          // Ports whose data carries no manuals class are skipped.
          if ((deviceConnectivity.DefaultModule).Data.TryGetValue(out manInstance))
          {
            // The index is a byte, so a manual count above 255 would wrap the counter and never
            // end the loop.
            for (byte i = 0; i < manInstance.NumberOfManuals; i++)
            {
              string manualFilePath = manInstance.GetFilepath(i);
              // Manuals missing on disk get no menu entry.
              if (File.Exists(manualFilePath))
              {
                ICommand command = new RelayCommand(o =>
                {
                  try
                  {
                    // Hands the path to the shell, which opens it with the program registered for
                    // the file type.
                    Process.Start(manualFilePath);
                  }
                  catch
                  {
                    new ImageStringMessage(string.Format(CultureInfo.CurrentCulture, Properties.Resources.NotAbleToOpenManualOrHelpFiles, manualFilePath));
                  }
                });
                // Entry text combines the device family and the manual's menu text through the
                // resource format string.
                toolList.Add(new SingleTool(command, string.Format(CultureInfo.CurrentCulture, Properties.Resources.ProductManualsString, ((IStdDriveDeviceInfoClass)deviceConnectivity.DefaultModule.DeviceInfo).FamilyText, manInstance.GetMenuText(i))));
              }
            }
          }
        }
      }
      else if (this.m_node is IDsiNode)
      {
        foreach (var deviceConnectivity in (this.m_node as IDsiNode).Ports.Select(x => x.Value))
        {
          if (deviceConnectivity.Data.TryGetValue(out manInstance))
          {
            for (byte i = 0; i < manInstance.NumberOfManuals; i++)
            {
              string manualFilePath = manInstance.GetFilepath(i);
              if (File.Exists(manualFilePath))
              {
                ICommand command = new RelayCommand(o =>
                {
                  try
                  {
                    Process.Start(manualFilePath);
                  }
                  catch
                  {
                    new ImageStringMessage(string.Format(CultureInfo.CurrentCulture, Properties.Resources.NotAbleToOpenManualOrHelpFiles, manualFilePath));
                  }
                });
                toolList.Add(new SingleTool(command, string.Format(CultureInfo.CurrentCulture, Properties.Resources.ProductManualsString, ((IStdDriveDeviceInfoClass)deviceConnectivity.DeviceInfo).FamilyText, manInstance.GetMenuText(i))));
              }
            }
          }
        }
      }

      // Null lets the caller drop the manuals entry when no manual file exists.
      if (toolList.IsNullOrEmpty())
      {
        return null;
      }

      // Make the unique dropdown list
      return new MultiTool((from x in toolList group x by x.Name into y select y.First()).ToList(), Properties.Resources.HelpTool_ProductManuals);
    }

    /// <summary>
    /// Class used to construct a help tool. 
    /// Hosts a command, a name, and a flag for if the tool is enabled. 
    /// </summary>
    protected class SingleTool : ISingleTool, ITool
    {
      public SingleTool(ICommand command, string name)
      {
        this.Command = command;
        this.Name = name;
      }

      #region ISingleTool Members

      public ICommand Command { get; set; }

      #endregion ISingleTool Members

      #region IMenuTool Members

      /// <summary>
      /// Gets or sets the custom tool tip.
      /// </summary>
      public string CustomToolTip { get; set; } = string.Empty;

      /// <summary>
      /// Gets or sets the image of the tool.
      /// </summary>
      public ImageSource Image { get; set; }

      /// <summary>
      /// Gets or sets the name of the tool.
      /// </summary>
      public string Name { get; set; }

      /// <summary>
      /// Gets or sets a value indicating whether is this tool enabled.
      /// </summary>
      public bool IsEnabled { get; set; } = true;

      #endregion IMenuTool Members
    }

    /// <summary>
    /// Class that helps define a help multi - tool. 
    /// Contains a collection of tools, a name, a flag for enabled.
    /// </summary>
    protected class MultiTool : IMultiTool, ITool
    {
      public MultiTool(ICollection<ITool> collectionOfTools, string name)
      {
        this.CollectionOfTools = collectionOfTools;
        this.Name = name;
      }

      #region IMultiTool Members

      public ICollection<ITool> CollectionOfTools { get; set; }

      #endregion IMultiTool Members

      #region IMenuTool Members

      /// <summary>
      /// Gets or sets the custom tool tip.
      /// </summary>
      public string CustomToolTip { get; set; }

      /// <summary>
      /// Gets or sets the image of the tool.
      /// </summary>
      public ImageSource Image { get; set; }

      /// <summary>
      /// Gets or sets the name of the tool.
      /// </summary>
      public string Name { get; set; }

      /// <summary>
      /// Gets or sets a value indicating whether is this tool enabled.
      /// </summary>
      public bool IsEnabled { get; set; } = true;

      #endregion IMenuTool Members
    }

    /// <summary>
    /// Class that contains specific constructors for the technical support wizard.
    /// </summary>
    protected class TechSupportWizard : SingleToolWizardBase
    {
      /// <summary>
      /// The search string is handed to the wizard base, which uses it to locate what to launch.
      /// </summary>
      public TechSupportWizard(INode node) : base(node)
      {
        this.Name = Properties.Resources.HelpTool_TechSupportWizard;
        this.IsEnabled = true;
        this.SearchString = "DPIMainForm";
      }
    }
  }
}
