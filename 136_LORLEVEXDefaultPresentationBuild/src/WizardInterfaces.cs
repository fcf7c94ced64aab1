namespace LORLEVEX.DefaultPresentationBuilders
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using LORLEVEX.DrivePresentationModels;
  using LORLEVEX.DrivePresentationModels.PresentationModels;
  using LORLEVEX.Model.Core;
  using LORLEVEX.Model.StdDrive;
  using LORLEVEX.Model.StdDrive.Node;
  using LORLEVEX.PresentationModels.Models;
  using LORLEVEX.PresentationModels.Repository;
  using LORLEVEX.Utilities;
  using LORLEVEX.Utilities.Message;
  using IMod = LORLEVEX.Model.Core.IModule;

  /// <summary>
  /// The Wizards Builder.
  /// Contains the logic to instantiate wizards.
  /// </summary>
  public class WizardsBuilder : IRepositoryItemBuilder
  {
    #region IRepositoryItemBuilder Interface

    public IRepositoryItem Create(object source)
    {
      return new WizardsModel((INode)source);
    }

    public Type GetInterfaceItemType
    {
      get
      {
        return typeof(IWizardModel);
      }
    }

    #endregion
  }

  /// <summary>
  /// The wizards model.
  /// Contains the wizard model including the node and the wizard browser.
  /// </summary>
  public class WizardsModel : IWizardModel, IPropertyChangedModel, IRepositoryItem
  {
    /// <summary>
    /// The m_node.
    /// </summary>
    private INode m_node;

    /// <summary>
    /// The m_wizard browser object.
    /// </summary>
    private IWizardBrowser m_wizardBrowser;

    /// <summary>
    /// The m_wizard list.
    /// </summary>
    private List<IWizardInstance> m_wizardList;

    /// <summary>
    /// Gets the wizards list.
    /// </summary>
    public List<IWizardInstance> WizardsList
    {
      get
      {
        return this.GetListOfWizards();
      }
    }

    /// <summary>
    /// The m_model changed event.
    /// </summary>
    private WeakEvent<EventArgs> m_modelChangedEvent = new WeakEvent<EventArgs>();

    /// <summary>
    /// Initializes a new instance of the <see cref="WizardsModel"/> class.
    /// </summary>
    /// <param name="node">
    /// The node.
    /// </param>
    public WizardsModel(INode node)
    {
      // The cast throws for a node that is not an IStdDriveNode, so the later as-casts in this
      // class always succeed.
      this.m_node = (IStdDriveNode)node;
      this.m_wizardBrowser = WizardBrowseReference.GetWizardBrowser();

      // Both subscriptions forward to ModelChanged so listeners can re-query the read-only and
      // control state.
      m_node.CanWriteRefreshed += this.CanWriteRefreshed;
      ((IStdDriveNode)node).Control.IsControllingChanged += this.IsControllingChanged;
    }

    /// <summary>
    /// Gets the list of wizards.
    /// </summary>
    /// <returns>
    /// The list of wizards.
    /// </returns>
    private List<IWizardInstance> GetListOfWizards()
    {
      this.m_wizardList = new List<IWizardInstance>();
      UdcHostAppType hostAppType = this.DetermineHostAppType();
      List<ICompatibleWizard> tempWizardList;
      // The list is fetched from the browser on every read of WizardsList, so each read builds new
      // instances.
      this.m_wizardBrowser.GetListOfWizards(this.m_node.PrimaryModule, (int)ClientLevelFlags.All, hostAppType, true, out tempWizardList);

      foreach (var wiz in tempWizardList)
      {
        // filtering out unsupported wizards
        if ((!wiz.Assembly.Contains("DataLoggingWizard")) && (!wiz.Assembly.Contains("TechSupportWizard")))
        {
          IList<WizardPort> tempWizardPortList = this.UpdatePortsList(wiz.PortsList);
          IWizardInstance wizard = new WizardInstance(
            wiz.Description,
            wiz.DescriptionTip,
            wiz.WizardType,
            wiz.Assembly,
            wiz.Class,
            wiz.SupportedConnections,
            tempWizardPortList,
            wiz.AccessMode);
          this.m_wizardList.Add(wizard);
        }
      }

      // Sorted by list group, then by name using the current culture, so the order can differ
      // between locales.
      this.m_wizardList = this.m_wizardList.OrderBy(x => x.ListGroup).ThenBy(y => y.Name, StringComparer.CurrentCulture).ToList();
      return this.m_wizardList;
    }

    /// <summary>
    /// Launches a wizard.
    /// </summary>
    /// <param name="wizard">
    /// The wizard.
    /// </param>
    /// <param name="selectedPort">
    /// The selected port.
    /// </param>
    public void LaunchWizard(IWizardInstance wizard, byte selectedPort)
    {
      IMod selectedModule = this.FindMatchingPortModule(selectedPort);
      // An unknown port number launches nothing and reports nothing.
      if (selectedModule != null)
      {
        UdcHostAppType hostAppType = this.DetermineHostAppType();
        int wizardInstanceId;
        this.m_wizardBrowser.LaunchWizard(null, selectedModule, hostAppType, wizard, out wizardInstanceId);
      }
    }

    /// <summary>
    /// Determines the UDC host app type.
    /// </summary>
    /// <returns>
    /// The host app type.
    /// </returns>
    public UdcHostAppType DetermineHostAppType()
    {
      // The add-on-profile host gets its own type; every other host is treated as the workbench.
      if (UdcHost.HostId.BaseIdType == HostType.DrivesAop)
      {
        return UdcHostAppType.AddOnProfile;
      }

      return UdcHostAppType.CCW;
    }

    /// <summary>
    /// Determines if the node is online.
    /// </summary>
    /// <returns>
    /// The is online flag.
    /// </returns>
    public bool IsOnline()
    {
      return !this.m_node.Connection.IsOffline();
    }

    /// <summary>
    /// Determines whether the node is in read only mode.
    /// </summary>
    /// <returns>
    /// A flag indicating whether the node is in read only mode.
    /// </returns>
    public bool IsReadOnlyMode()
    {
      return !this.m_node.CanWrite(null).IsSuccess();
    }

    /// <summary>
    /// Determines ifthe node is controlled.
    /// </summary>
    /// <returns>
    /// A member indicating whether the node is control enabled.
    /// </returns>
    public bool IsControlled()
    {
      var temp = this.m_node as IStdDriveNode;
      return temp.IsNotNull() && temp.Control.IsControlling;
    }

    /// <summary>
    /// The can write refreshed.
    /// handles the write refreshed event.
    /// </summary>
    /// <param name="sender">
    /// The sender.
    /// </param>
    /// <param name="e">
    /// The e.
    /// </param>
    private void CanWriteRefreshed(object sender, EventArgs e)
    {
      // Raised with this model as sender rather than the node, so listeners do not need to know
      // the source.
      this.m_modelChangedEvent?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// The is controlling changed.
    /// Called when changes the indicating it has taken control. 
    /// </summary>
    /// <param name="sender">
    /// The sender.
    /// </param>
    /// <param name="e">
    /// The e.
    /// </param>
    private void IsControllingChanged(object sender, EventArgs e)
    {
      this.m_modelChangedEvent?.Invoke(this, EventArgs.Empty);
    }

    #region IWizardModel Interface

    /// <summary>
    /// The model changed event.
    /// </summary>
    public event EventHandler<EventArgs> ModelChanged
    {
      add
      {
        this.m_modelChangedEvent.Add(value);
      }

      remove
      {
        this.m_modelChangedEvent.Remove(value);
      }
    }

    #endregion

    #region Helper Methods

    /// <summary>
    /// Finds the module with a specific port number.
    /// </summary>
    /// <param name="selectedPort">
    /// The selected port.
    /// </param>
    /// <returns>
    /// The matching port module.
    /// </returns>
    private IMod FindMatchingPortModule(byte selectedPort)
    {
      IStdDriveModule module = null;
      (this.m_node as IStdDriveNode).Ports.TryGetValue(selectedPort, out module);

      return module;
    }

    /// <summary>
    /// Updates the ports list.
    /// </summary>
    /// <param name="portsList">
    /// The ports list.
    /// </param>
    /// <returns>
    /// Returns a list of wizard ports.
    /// </returns>
    private IList<WizardPort> UpdatePortsList(List<byte> portsList)
    {
      IList<WizardPort> wizardPorts = new List<WizardPort>();

      IStdDriveNode nd = this.m_node as IStdDriveNode;

      if (nd.IsNull())
      {
        return new List<WizardPort>();
      }

      if (portsList != null)
      {
        foreach (byte id in portsList)
        {
          // Indexes the ports directly, so a wizard listing a port the node lacks throws here.
          var tempInfo = nd.Ports[id].DeviceInfo;
          wizardPorts.Add(new WizardPort(nd.Utility.GetDescription(nd.Ports[id]), id));
        }
      }
      return wizardPorts;
    }
    #endregion
  }
}
