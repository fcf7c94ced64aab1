using System;
using System.Collections.ObjectModel;
using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.Common;
using TORLELIX.ModelInterface.View;
using TORLELIX.ModuleExtensionInterface;
using TORLELIX.ModuleExtensionFramework;
using TORLELIX.ServicesProvider;
using TORLELIX.UIFramework.ScannerTask;
using TORLELIX.Utility;

namespace TORLELIX.DeviceDetailsViewModel
{
	/// <summary>
	/// State and logic used by the hot spot view.
	/// </summary>
	public class HotSpotViewModel : ViewModelBase
	{

		#region Private Members

		private int slotCount_;
		private ObservableCollection<string> pluginImages_;
		private bool ethernetPortEnabled_ = true;
		private bool isConflicting_;

		#endregion

		#region Construction

		/// <summary>
		/// Initializes a new instance of the HotSpotViewModel class.
		/// </summary>
		/// <param name="configuration"></param>
		public HotSpotViewModel(IDeviceConfiguration configuration, IDeviceMetaData metaData)
			: base(configuration, metaData)
		{
			// We need to populate the hot spot page data
			// and make sure we create enough place holders in the plugin section
			// to fit all the slots.
			InitializeData(metaData);
			// This call must follow InitializeData, because slotCount_ sets how many image
			// placeholders are created. SetPluginModuleBindings writes only into slots that
			// already exist.
			InitializePlugin();
			InitializeScanner();

			// A module could already be installed in the configuration that 
			// we are displaying. Lets set up the image bindings for any installed
			// modules.
			SetPluginModuleBindings();
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Plugin Configuration.
		/// </summary>
		private IPluginConfiguration PluginConfiguration
		{
			get
			{
				IModuleExtensionManager pluginModuleManager = GsrServicesProvider.Instance.GetServiceProvider(typeof(IModuleExtensionManager)) as IModuleExtensionManager;
				if (pluginModuleManager != null)
					return pluginModuleManager.ActiveConfig;
				else
					return null;
			}
		}

		/// <summary>
		/// View factory for the plugins
		/// </summary>
		private IPluginViewFactory PluginViewFactory
		{
			get
			{
				if (ModuleMgr != null)
					return ModuleMgr.ActiveFactory;
				return null;
			}
		}

		/// <summary>
		/// View factory for the device views.
		/// </summary>
		private IDeviceViewFactory ViewFactory
		{
			get
			{
				IDeviceViewManager viewManager = GsrServicesProvider.Instance.GetServiceProvider(typeof(IDeviceViewManager)) as IDeviceViewManager;
				if (viewManager != null)
					return viewManager.ActiveDeviceViewFactory;
				return null;
			}
		}

		/// <summary>
		/// Get/Sets the selected hot spot.
		/// </summary>
		public HotSpotCategory SelectedHotSpot
		{
			get
			{
				// The selection lives in the shared device view factory, so every hot spot view
				// sees the same value. This throws if no view manager is registered.
				return ViewFactory.HotSpotSelection;
			}
			set
			{
				if (ViewFactory.HotSpotSelection != value)
				{
					ViewFactory.HotSpotSelection = value;
					NotifyPropertyChanged("SelectedHotSpot");
				}
			}
		}

		/// <summary>
		/// Image array used for plugins.
		/// </summary>
		public ObservableCollection<string> PluginImages
		{
			get { return pluginImages_; }
			set
			{
				if (pluginImages_ != value)
				{
					pluginImages_ = value;
				}
			}
		}

		public bool EthernetPortEnabled
		{
			get
			{
				return ethernetPortEnabled_;
			}
			set
			{
				if (ethernetPortEnabled_ != value)
				{
					ethernetPortEnabled_ = value;
					OnPropertyChanged("EthernetPortEnabled");
					OnPropertyChanged("IsOnline");
				}
			}
		}

		public bool IsConflicting
		{
			get
			{
				return isConflicting_;
			}
			set
			{
				if (isConflicting_ != value)
				{
					isConflicting_ = value;
					OnPropertyChanged("IsConflicting");
					OnPropertyChanged("IsOnline");
				}

			}
		}

		#endregion

		#region Scanner

		/// <summary>
		/// This task is used for retrieving and monitoring the Ethernet link and address conflict status
		/// </summary>
		private MonitorEthernetTask EthernetTask { get; set; }

		#endregion

		#region Private Methods

		/// <summary>
		/// Setup the hot spot data.
		/// </summary>
		private void InitializeData(IDeviceMetaData metadata)
		{
			IsDirtyTriggerEnabled = true;

			// Set the inital hot spot selection to be standard.
			SelectedHotSpot = HotSpotCategory.None;

			// Remember  how many slots we have.
			slotCount_ = metadata.SlotCount;

			// We'll handle device view changing now.
			ViewFactory.SelectedHotSpotChanged += new EventHandler(ViewFactory_SelectionChanged);

		}

		/// <summary>
		/// Setup the plugin data
		/// </summary>
		private void InitializePlugin()
		{
			// Setup the plugin slots
			PluginImages = new ObservableCollection<string>();

			// Initialize all slots to have an empty image path
			for (var index = 0; index < slotCount_; index++)
			{
				PluginImages.Add(string.Empty);
			}

			// Setup an event to monitor for when a plugin is added or removed from the
			// active configuration.
			PluginViewFactory.PluginViewChanged += OnPluginViewChanged;
		}

		/// <summary>
		/// Setup the Scanner Tasks
		/// </summary>
		private void InitializeScanner()
		{
			// If the monitor task manager has no Ethernet task, the link and conflict state keep
			// their defaults: enabled and not conflicting.
			EthernetTask = ViewMgr.ActiveDeviceViewFactory.MonitorTaskManager.GetScanTask<MonitorEthernetTask>();

			if (EthernetTask != null)
			{
				// event for updating link status(enabled or disabled)
				EthernetTask.TaskActions += UpdateEthernetStatus;

				// event for updating acd status(conflicting or not conlicting)
				EthernetTask.ACDStatusUpdated += UpdateACDStatus;
			}
		}

		#region Event Handler Actions

		/// <summary>
		/// The device view changed to another view.  
		/// </summary>
		private void ViewFactory_SelectionChanged(object sender, EventArgs e)
		{
			// Let the UI pick this change up.
			NotifyPropertyChanged("SelectedHotSpot");
		}

		/// <summary>
		/// A plugin was added or removed from the active plugin configuration.
		/// </summary>
		private void OnPluginViewChanged(object sender, PluginEventArgs e)
		{
			if (e.Module != null)
			{
				SetSlotPluginImageName(e.SlotIndex, e.Module.DeviceDetailImage);
			}
			else
			{
				// The plugin slot is empty.  Clear the image.
				SetSlotPluginImageName(e.SlotIndex, string.Empty);
			}
		}

		/// <summary>
		/// Setup module bindings for any modules that have already been installed in
		/// the active configuration.
		/// </summary>
		private void SetPluginModuleBindings()
		{
			// Every slot is rewritten, so a module that has been removed from the configuration
			// has its image cleared.
			if (PluginConfiguration != null)
			{
				for (var slotIndex = 0; slotIndex < slotCount_; slotIndex++)
				{
					PluginModule module = PluginConfiguration.GetModule(slotIndex) as PluginModule;
					if (module != null)
					{
						SetSlotPluginImageName(slotIndex, module.DeviceDetailImage);
					}
					else
					{
						SetSlotPluginImageName(slotIndex, string.Empty);
					}
				}
			}
		}

		/// <summary>
		/// Set the plugin slot image name.  This allows the UI actor to get the image binding
		/// for a plugin -- for the slot.
		/// </summary>
		/// <param name="slotIndex">Slot defining the location of the plugin.</param>
		/// <param name="moduleName">Name of the module image. String.Empty, the slot is empty.</param>
		private void SetSlotPluginImageName(int slotIndex, string moduleName)
		{
			// Slot indexes must lie between 0 and slotCount_ - 1. A higher index throws.
			if (PluginImages.Count > slotIndex)
			{
				PluginImages[slotIndex] = moduleName;
			}
			else
			{
				throw new Exception(String.Format("The slot index {0} is over the slot count", slotIndex));
			}
		}

		/// <summary>
		/// Update the Ethernet link status
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void UpdateEthernetStatus(object sender, EventArgs e)
		{
			if (EthernetTask.LinkObj != null)
			{
				// The port counts as enabled only in the admin normal state, and any other state
				// shows it as disabled. Each CIP object is checked separately, so a missing object
				// leaves its flag unchanged.
				AdminState state = (AdminState)CIPUtil.GetCIPObjectValue<byte>(EthernetTask.LinkObj, EthernetLinkObjectFullNames.AdminState);
				EthernetPortEnabled = (state == AdminState.Enabled);
			}
			if (EthernetTask.TCPIPObj != null)
			{
				AcdStatus acdStatus = (AcdStatus)CIPUtil.GetCIPObjectValue<byte>(EthernetTask.TCPIPObj, TCPIPObjectFullNames.AcdStatus);
				IsConflicting = (acdStatus == AcdStatus.Conflict);
			}
		}

		/// <summary>
		/// Update IP address conflicting  status
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void UpdateACDStatus(object sender, BoolEventArgs e)
		{
			if (e != null)
			{
				IsConflicting = e.Data;
			}

		}

		#endregion

		#endregion

		#region Overrides

		/// <summary>
		/// Handler for when the working configuration changes
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected override void WorkingConfig_ConfigurationChanged(object sender, EventArgs e)
		{
			base.WorkingConfig_ConfigurationChanged(sender, e);

			// Look at the working configuration, see if we have plugin items installed at this time.
			SetPluginModuleBindings();
		}

		protected override void Cleanup()
		{
			// Handlers are removed so the shared factories and the scan task stop holding this
			// view model and stop calling it after cleanup.
			base.Cleanup();
			// Disassemble the event handlers
			if (PluginViewFactory != null)
			{
				PluginViewFactory.PluginViewChanged -= OnPluginViewChanged;
			}
			if (ViewFactory != null)
			{
				// Removing a new delegate instance works, because delegates compare equal by
				// target and method.
				ViewFactory.SelectedHotSpotChanged -= new EventHandler(ViewFactory_SelectionChanged);
			}
			if (this.EthernetTask != null)
			{
				this.EthernetTask.TaskActions -= this.UpdateEthernetStatus;
				this.EthernetTask.ACDStatusUpdated -= this.UpdateACDStatus;
			}

		}

		#endregion

	}
}
