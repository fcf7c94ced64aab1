/*
 * Backs a dialog for adding devices: it builds a category tree of catalog devices, lets the user
 * pick a leaf node or browse to an online device, collects the chosen devices in a cart, and
 * creates them through the catalog service. The constructor builds the tree from ICatalogService
 * items and subscribes to the static DeviceBrowserUtil response event, which UnInitializeEvents
 * removes again. Picking a node runs OnSelectedItemChanged, which sets selectedTreeNode and raises
 * change notifications for the detail properties that read it. Before a node enters the cart,
 * ValidateSelectedDevices checks per-type limits against the open solution and the cart, and
 * reports failures through ErrorMessage. AddDevice closes the passed window and then creates every
 * cart item in cart order.
 */
using SELDALOR.Logger;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities.AddDevice;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Collections.ObjectModel;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using LORLEVEX.Utilities;
using LORLEVEX.Comm;
using SELDALOR.CatalogService;
using SELDALOR.UI.Framework;
using SELDALOR.CatalogPackage;


namespace SELDALOR.AddDevice.ViewModel
{
    /// <summary>
    /// Exposes tree, detail, cart and command state for WPF binding; most detail properties are
    /// computed from selectedTreeNode, so they only update when Refresh or a setter raises
    /// PropertyChanged.
    /// </summary>
    public class AddDeviceViewModel : INotifyPropertyChanged
    {
        #region Fields

        #region Private Fields

        // Logger object to get logs.
        private static readonly CCWLogger Logger = CCWLogger.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        // Root nodes of the device catalog tree.
        private readonly ObservableCollection<DeviceNode> roots;

        /// <summary>
        /// Cursor used only while SetCatalogCollection builds the tree; it points at the node that
        /// the next category segment or device is attached under.
        /// </summary>
        private DeviceNode parentTreeNodeViewModel;

        /// <summary>
        /// Leaf node whose details are shown; null when nothing or a category node is selected, and
        /// reset to null after it is added to the cart.
        /// </summary>
        private DeviceNode selectedTreeNode;

        // Path used to connect to the browsed device.
        private string connectionPath = string.Empty;

        // Error message to display in case of invalid device
        private string errorMessage = String.Empty;

        // Separator for the device category hierarchy.
        private const char CategorySeparator = '/';

        // Catalog entries indexed by device name.
        private readonly Dictionary<String, DeviceNode> catalogDictionary;

        /// <summary>
        /// Supplied by the constructor and may be null, in which case the tree stays empty and
        /// AddSelectedCatalogsIntoSolution creates nothing.
        /// </summary>
        private readonly ICatalogService catalogService;

        /// <summary>
        /// Created on first access through CatalogDetailsProviderInstance; the constructor's
        /// SearchTags call triggers that first access.
        /// </summary>
        private ICatalogDetailsProvider catalogDetailsProviderInstance = null;

        private ICommand addDeviceCommand;

        private ICommand addToCartCommand;

        private ICommand deleteItemFromCartCommand;

        private ICommand clearSelectionCommand;

        private ICommand browseConnectionCommand;

        /// <summary>
        /// Display names taken from resources, used in error messages for the three single-instance
        /// CAM types below.
        /// </summary>
        private readonly string Controller = Resources.Controller;

        private readonly string Pvc = Resources.GraphicsTerminal;

        private readonly string Gsr = Resources.GuardMaster;

        /// <summary>
        /// Full CAM type names that ValidateSelectedDevicesWithDeviceCatalogItem2Way limits to one
        /// device, and that GetDeviceCatalogName maps to display names; they are const so the
        /// switch can use them as case labels.
        /// </summary>
        private const string Micro800Cam_Type = "SELDALOR.Micro800CamLibrary.Micro800CamLibrary";

        private const string PvcCam_Type = "SELDALOR.PVC.vsx.PvcLibrary";

        private const string GsrCam_Type = "TORLELIX.Vsx.GSRLibrary";

        /// <summary>
        /// Sentinel for MaxDeviceCatalogItemsInSolution or MaxDeviceCatalogItemsInProject meaning
        /// no upper limit is checked.
        /// </summary>
        private const int NoLimitedProjectNumber = -1;

        /// <summary>
        /// Set to true after a browsed device passes validation and goes into the cart.
        /// </summary>
        private bool isOnlineDeviceSelected;

        private bool isDeviceSelected;

        /// <summary>
        /// Product IDs ending in this suffix, in any case, need an exact catalog key match instead
        /// of a substring match.
        /// </summary>
        private static string SimulatorCatalogNameSuffix = "-SIM";

        #endregion

        #region Public Events

        // Event to notify UI component to invoke Property Changed event of Interface.
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #endregion

        #region Constructor and Destructor

        /// <summary>
        /// Order matters: the dictionaries and roots must exist before SetCatalogCollection fills
        /// them. SelectedDevices stays null until the line after the tree is built, and the cart
        /// helpers handle null.
        /// </summary>
        public AddDeviceViewModel(ICatalogService catalogSvc)
        {
            catalogService = catalogSvc;
            catalogDictionary = new Dictionary<string, DeviceNode>();
            roots = new ObservableCollection<DeviceNode>();

            // Fills roots and catalogDictionary; if this fails the error is only logged and the
            // dialog shows a partial or empty tree.
            SetCatalogCollection();

            SearchTags = CatalogDetailsProviderInstance.GetAllKeywordsAndMerge();

            SelectedDevices = new ObservableCollection<CartItemViewModel>();

            // The event is static, so removing before adding keeps this instance from being
            // subscribed twice; the subscription also keeps the view model referenced until
            // UnInitializeEvents runs.
            DeviceBrowserUtil.OnResponseReceived -= OnResponseReceived;
            DeviceBrowserUtil.OnResponseReceived += OnResponseReceived;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Created on first access and cached, so bindings always receive the same command
        /// instance; the other command properties follow the same pattern.
        /// </summary>
        public ICommand AddDeviceCommand
        {
            get
            {
                // Enabled only while the cart holds items; a node that is selected but not yet
                // added to the cart is not created.
                return addDeviceCommand ?? (addDeviceCommand = new RelayCommand(AddDevice, CanExecuteAddDeviceCommand));
            }
        }

        public ICommand AddToCartCommand
        {
            get
            {
                // CanExecuteAddToCart runs validation, so every WPF requery also refreshes
                // ErrorMessage.
                return addToCartCommand ?? (addToCartCommand = new RelayCommand(AddDeviceToCart, CanExecuteAddToCart));
            }
        }

        public ICommand DeleteItemFromCartCommand
        {
            get
            {
                return deleteItemFromCartCommand ??
                       (deleteItemFromCartCommand = new RelayCommand(
                           DeleteItemFromCart,
                           CanExecute 
                           ));

            }
        }


        public ICommand ClearSelectionCommand
        {
            get
            {
                return clearSelectionCommand ??
                           (clearSelectionCommand = new RelayCommand(
                               ClearSelection,
                               CanExecute
                               ));
            }
        }

        public ICommand BrowseConnectionCommand
        {
            get
            {
                return browseConnectionCommand ??
                   (browseConnectionCommand = new RelayCommand(
                    BrowseDevice,
                    CanExecute
                    ));

            }
        }
        

        /// <summary>
        /// Lazily creates the provider on first access and returns the same instance afterwards.
        /// </summary>
        public ICatalogDetailsProvider CatalogDetailsProviderInstance
        {
            get 
            {
                if (catalogDetailsProviderInstance == null)
                {
                    catalogDetailsProviderInstance = new CatalogDetailsProvider();
                }
                return catalogDetailsProviderInstance;
            }
        }

        public string ConnectionPath
        {
            get
            {
                return connectionPath;
            }
            set
            {
                // The comparison ignores case, so a value that differs only in letter case neither
                // replaces the stored path nor raises a notification.
                if (value.Equals(connectionPath, StringComparison.OrdinalIgnoreCase))
                {
                    return;
                }

                connectionPath = value;
                OnPropertyChanged("ConnectionPath");
            }
        }

        public bool IsOnlineDeviceSelected
        {
            get
            {
                return isOnlineDeviceSelected;
            }

            set
            {
                if (isOnlineDeviceSelected == value)
                {
                    return;
                }

                isOnlineDeviceSelected = value;
                OnPropertyChanged("IsOnlineDeviceSelected");
            }
        }
        /// <summary>
        /// Keyword tags gathered from the catalog details provider when the view model is
        /// constructed.
        /// </summary>
        public ObservableCollection<SearchTag> SearchTags { get; set; }

        public ObservableCollection<CartItemViewModel> SelectedDevices { get; set; }

        /// <summary>
        /// Exposed as IEnumerable; the ObservableCollection behind it still raises
        /// collection-change events for the tree view.
        /// </summary>
        public IEnumerable<DeviceNode> Roots
        {
            get
            {
                return roots;
            }
        }

        public string AdditionalDescription
        {
            get 
            {
                // Empty when no leaf is selected, so bindings never receive null.
                return selectedTreeNode == null ? string.Empty : selectedTreeNode.AdditionalDescription;
            }
        }


        public string Description
        {
            get 
            {
                // Falls back to fixed text both when nothing is selected and when the node's
                // description is empty.
                return selectedTreeNode != null && !selectedTreeNode.Description.Equals(String.Empty) ? selectedTreeNode.Description : "This is default description.";
            }
        }


        /// <summary>
        /// The setter also notifies IsItemSelctedOrAdded, because that property is derived from
        /// this one.
        /// </summary>
        public bool IsDeviceSelected
        {
            get
            {
                return isDeviceSelected;
            }
            set
            {
                if (value == isDeviceSelected)
                {
                    return;
                }

                isDeviceSelected = value;
                OnPropertyChanged("IsDeviceSelected");
                OnPropertyChanged("IsItemSelctedOrAdded");
            }
        }

        public Image DeviceImage
        {
            get
            {
                // Prefers the node's device image and uses its catalog image when that is null; it
                // is null when no leaf is selected.
                return selectedTreeNode == null ? null : selectedTreeNode.DeviceImage ?? selectedTreeNode.CatalogImage;
            }
        }

        /// <summary>
        /// Returns a new list on every read, so the binding sees a fresh copy each time.
        /// </summary>
        public List<Version> SupportedVersionList
        {
            get
            {
                if (selectedTreeNode == null || selectedTreeNode.SupportedVersions == null)
                {
                    return (null);   
                }
                else
                {
                    return selectedTreeNode.SupportedVersions.ToList();
                }
            }
        }

        public Version SelectedProjectVersion
        {
            get
            {
                if (selectedTreeNode == null || selectedTreeNode.SupportedVersions == null) return null;

                // The node's selected version is expected to be one of its supported versions;
                // LINQ First throws InvalidOperationException when none matches.
                return selectedTreeNode.SupportedVersions.First(
                                            x => x.Equals(selectedTreeNode.SelectedProjectVersion));
            }

            set
            {
                // The setter only applies when a leaf is selected, the new value is non-null, the
                // node already has a selected version, and that version differs from the new one.
                if (selectedTreeNode != null && value != null &&
                    selectedTreeNode.SelectedProjectVersion != null && !selectedTreeNode.SelectedProjectVersion.Equals(value))
                {
                    selectedTreeNode.SelectedProjectVersion = value;
                    OnPropertyChanged("SelectedProjectVersion");
                }
            }
        }

        public string DeviceName
        {
            get 
            {
                return selectedTreeNode != null ? selectedTreeNode.DisplayName : string.Empty;
            }
        }
        
        public bool VersionSupport
        {
            get
            {
                return selectedTreeNode != null && selectedTreeNode.IsSupportVersioning;
            }
        }

        /// <summary>
        /// The setter raises a notification on every assignment, even when the text is unchanged,
        /// and the validators assign it on each run.
        /// </summary>
        public string ErrorMessage
        {
            get
            {
                return errorMessage;
            }
            set
            {
                errorMessage = value;
                OnPropertyChanged("ErrorMessage");
            }
        }

        /// <summary>
        /// Tolerates a null cart, which is the case while the constructor is still running.
        /// </summary>
        public bool HasCartItems
        {
            get
            {
                return SelectedDevices != null && SelectedDevices.Count > 0;
            }
        }

        /// <summary>
        /// Enables UI that needs either a current selection or a non-empty cart.
        /// </summary>
        public bool IsItemSelctedOrAdded
        {
            get
            {
                return this.IsDeviceSelected || this.HasCartItems;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Validation sets ErrorMessage as a side effect, so the error shown follows the current
        /// selection each time WPF requeries the command.
        /// </summary>
        public bool CanExecuteAddToCart(Object parameter)
        {
            return selectedTreeNode != null && SelectedDevices != null && ValidateSelectedDevices(selectedTreeNode);
        }

        /// <summary>
        /// Moves the current selection into the cart and clears it; setting IsDeviceSelected to
        /// false also notifies IsItemSelctedOrAdded.
        /// </summary>
        public void AddDeviceToCart(Object parameter)
        {
            SelectedDevices.Add(new CartItemViewModel(selectedTreeNode));
            selectedTreeNode.IsItemSelected = false;
            IsDeviceSelected = false;
            selectedTreeNode = null;
        }

        /// <summary>
        /// Raised by every tree node's Selected event. A category node clears the selection, and
        /// the connection path is cleared because a manual pick is not tied to a browsed device.
        /// </summary>
        private void OnSelectedItemChanged(object sender, EventArgs e)
        {
            if (sender is DeviceNode)
            {
                DeviceNode d = sender as DeviceNode;
                ConnectionPath = string.Empty;
                this.selectedTreeNode = d.IsLeaf ? d : null;
                // Refresh runs before IsDeviceSelected changes, so the detail bindings already
                // reflect the new node when visibility flips.
                this.Refresh();
                this.IsDeviceSelected = selectedTreeNode != null;
            }
        }

        private bool CanExecuteAddDeviceCommand(Object parameter)
        {
            return SelectedDevices != null && SelectedDevices.Count > 0;
        }

        /// <summary>
        /// Delete, clear and browse commands are always enabled.
        /// </summary>
        private bool CanExecute(Object parameter)
        {
            return true;
        }

        /// <summary>
        /// Does nothing when no leaf is selected; otherwise it deselects the node in the tree and
        /// drops it from the details.
        /// </summary>
        private void ClearSelection(object paramater)
        {
            if (selectedTreeNode != null)
            {
                selectedTreeNode.IsItemSelected = false;
                IsDeviceSelected = false;
                selectedTreeNode = null;
            }
        }

        /// <summary>
        /// RelayCommand calls this to remove an item from the cart.
        /// </summary>
        /// <param name="parameter">The cart item to remove.</param>
        private void DeleteItemFromCart(Object parameter)
        {
            // The cart item is matched by reference against the command parameter.
            SelectedDevices.RemoveFirst(x => x == parameter);
            // Removing an item can empty the cart, which changes the derived IsItemSelctedOrAdded.
            OnPropertyChanged("IsItemSelctedOrAdded");
        }

        /// <summary>
        /// The current selection is cleared before browsing; the browse result is handled by
        /// OnResponseReceived, which the constructor subscribed.
        /// </summary>
        private void BrowseDevice(object parameter)
        {
            try
            {
                ClearSelection(null);
                DeviceBrowserUtil.BrowseAndGetDeviceDetails(MainWindowWrapper.GetMainWindow());
            }
            catch (Exception ex)
            {
                // Browse failures are only logged; the user sees no message from this path.
                Logger.ErrorFormat("AddDeviceViewModel.BrowseDevice - Error in browsing device: " + ex.Message);
            }
        }

        /// <summary>
        /// For example "ABC-SIM" and "abc-sim" both return true; null or whitespace returns false.
        /// </summary>
        private bool IsSimulatorCatalogName(string onlineControllerProductName)
        {
            return !string.IsNullOrWhiteSpace(onlineControllerProductName) && onlineControllerProductName.EndsWith(SimulatorCatalogNameSuffix, StringComparison.OrdinalIgnoreCase);
        }

        private string GetControllerCatalogID(string productName)
        {
            return CatalogDetailsProviderInstance.GetDeviceCatalogIdByProductName(productName);
        }

        /// <summary>
        /// Handles a browse response by mapping the product name to a catalog node. A valid node
        /// goes straight into the cart; an invalid one is shown as the selection so its
        /// ErrorMessage is visible.
        /// </summary>
        private void OnResponseReceived(string productName,int majorVersion, string connectionPath)
        {
            // An empty product name is treated as a failed connection.
            if ( string.IsNullOrEmpty(productName) )
            {
                CCWMessageBox.ShowError(string.Format(Resources.UnableToConnectErrorMessage, Environment.NewLine), Resources.AddDeviceWindowTitle);
                return;
            }

            // Map the online device type ID to the catalog ID
            string productCatalogID = GetControllerCatalogID(productName);
            // No catalog ID for this product, so the raw product name is matched against catalog
            // keys instead.
            if (string.IsNullOrWhiteSpace(productCatalogID))
            {
                // No match found so continue to use the original productName
                productCatalogID = productName;
            }

            // Simulator IDs need an exact, trimmed, case-insensitive key match; other IDs match
            // every key they contain as a case-sensitive substring. For example, the ID "AB-12X"
            // matches the keys "AB" and "AB-12".
            List<KeyValuePair<string, DeviceNode>> deviceCatalogEntries = IsSimulatorCatalogName(productCatalogID) ?
                    catalogDictionary.Where(x => productCatalogID.Trim().Equals(x.Key, StringComparison.OrdinalIgnoreCase)).ToList() :
                     catalogDictionary.Where(x => productCatalogID.Contains(x.Key)).ToList();

            if (deviceCatalogEntries.Any())
            {
                // Prefer the longest matching catalog name.
                var p = deviceCatalogEntries.OrderByDescending(s => s.Key.Length).First();

                // Validation is done here itself after device browsing because the device catalog item node is available here.  
                if (ValidateSelectedDevices(p.Value))
                {
                    // The browsed major version is applied to the node before the cart add; it
                    // becomes "major.0", e.g. 10 gives 10.0. As in the SelectedProjectVersion
                    // setter, a node without a selected version keeps none.
                    if (p.Value.SelectedProjectVersion != null)
                    {
                        p.Value.SelectedProjectVersion = new Version(majorVersion, 0);
                    }
                    this.SelectedDevices.Add(new CartItemViewModel(p.Value));
                    IsOnlineDeviceSelected = true;
                    OnPropertyChanged("IsItemSelctedOrAdded");
                }
                else
                {
                    // Validation failed, so the node becomes the selection and the ErrorMessage
                    // set by validation stays visible. The Selected event is bypassed, so
                    // ConnectionPath is not cleared here.
                    this.selectedTreeNode = p.Value.IsLeaf ? p.Value : null;
                    this.Refresh();
                    this.IsDeviceSelected = selectedTreeNode != null;
                }             
                // Set after the selection change so the browsed path is what remains shown.
                ConnectionPath = connectionPath;

                if (p.Value != null)
                {
                    // Stores the browsed path on the catalog node itself, for later use by that
                    // node.
                    p.Value.ConnectionPath = connectionPath;
                }
                CommandManager.InvalidateRequerySuggested();              // WPF is supposed to invalidate these automatically, but it does not.
            }
            else
            {
                // No catalog key matched, so the device is reported as not supported using the
                // original product name.
                CCWMessageBox.ShowError(string.Format(Resources.DeviceNotSupportedErrorMessage, productName), Resources.AddDeviceWindowTitle);
            }
        }

        /// <summary>
        /// RelayCommand calls this to Add Selected Devices from the Catalog.
        /// </summary>
        /// <param name="parameter">optional, the window to close.</param>
        private void AddDevice(Object parameter)
        {
            try
            {
                // The window is closed before the devices are created; a non-Window parameter just
                // skips the close.
                var containingWindow = parameter as Window;
                if (containingWindow != null)
                {
                    containingWindow.Close();
                }

                AddSelectedCatalogsIntoSolution(catalogService, this.SelectedDevices);
              
            }
            catch (Exception ex)
            {
                // Failures, including any thrown while creating a cart item, are only logged, and
                // the remaining cart items are skipped.
                Logger.Error("AddDeviceViewModel.AddDevice: Error in adding device in solution " + ex.Message);
            }
        }

        /// <summary>
        /// Must be called when the dialog is finished, because the static event otherwise keeps
        /// calling this instance.
        /// </summary>
        public void UnInitializeEvents()
        {
            DeviceBrowserUtil.OnResponseReceived -= OnResponseReceived;
        }

        /// <summary>
        /// Creates the devices one by one in cart order; an exception stops the loop, and AddDevice
        /// catches it.
        /// </summary>
        private void AddSelectedCatalogsIntoSolution(ICatalogService catSvc, IEnumerable<CartItemViewModel> selectedDevices)
        {
            foreach (var device in selectedDevices)
            {
                AddToProjectFromSelectedCatalog(catSvc, device);
            }
        }


        private static void AddToProjectFromSelectedCatalog(ICatalogService catalogManager, CartItemViewModel device)
        {
            // Null service or null cart item means nothing is created.
            if (catalogManager == null || device == null) return;


            // Cart items without a catalog item are resolved by name against the service's
            // catalog; LINQ Single throws unless exactly one item has that name.
            if (device.CatalogItem == null)
            {
                // Add from Cache.
                var item = catalogManager.GetCatalogItems().Single(x => x.Name.Equals(device.Name));
                catalogManager.CreateFromCatalogItem(item);
            }
            else
            {
                // Only versioned items pass the chosen project version and the connection path to
                // creation.
                if (device.IsSupportVersioning)
                {
                    catalogManager.CreateFromCatalogItem(device.CatalogItem, device.SelectedProjectVersion, device.ConnectionPath);
                }
                else
                {
                    catalogManager.CreateFromCatalogItem(device.CatalogItem);
                }   
            }
        }

        /// <summary>
        /// Chooses the validation rule: no catalog item is always valid, items that do not
        /// implement IDeviceCatalogItem3 use the single-instance CAM type rule, and the rest use
        /// configured count limits.
        /// </summary>
        private bool ValidateSelectedDevices(DeviceNode selectedDeviceNode)
        {
            if (selectedDeviceNode.CatalogItem == null)
            {
                ErrorMessage = String.Empty;
                return true;
            }

            IDeviceCatalogItem3 deviceCatalogItems3 = selectedDeviceNode.CatalogItem as IDeviceCatalogItem3;
            if (deviceCatalogItems3 == null)
            {
                return ValidateSelectedDevicesWithDeviceCatalogItem2Way(selectedDeviceNode);
            }
            return ValidateSelectedDevicesWithDeviceCatalogItem3Way(selectedDeviceNode, deviceCatalogItems3);         
        }

        /// <summary>
        /// New CAM project items are limited per solution; other items are limited per project.
        /// </summary>
        private bool ValidateSelectedDevicesWithDeviceCatalogItem3Way(DeviceNode selectedDeviceNode, IDeviceCatalogItem3 deviceCatalogItems3)
        {
            if (deviceCatalogItems3.NewDeviceCatalogItemType == CreateDeviceCatalogItemType.NewCamProject)
            {
                return ValidateSelectedDevicesNewCamProject(selectedDeviceNode, deviceCatalogItems3);
            }
            else
            {
                return ValidateSelectedDevicesAddIntoProject(selectedDeviceNode, deviceCatalogItems3);
            }
        }

        private bool ValidateSelectedDevicesNewCamProject(DeviceNode selectedDeviceNode, IDeviceCatalogItem3 deviceCatalogItems3)
        {
            // Cleared first, so a valid result never leaves an earlier error visible.
            ErrorMessage = String.Empty;

            if (deviceCatalogItems3.MaxDeviceCatalogItemsInSolution == NoLimitedProjectNumber)
            {
                return true;
            }

            int currentSameCamProjectInSolution = GetCurrentSameCamProjectInSolution(selectedDeviceNode);
            int SameCamDeviceInCart = GetCurrentSelectedDeviceSameCamNameNumber(selectedDeviceNode);
            // Counts the existing ones plus those already in the cart, so one more would exceed
            // the limit once the sum reaches the maximum. For example, with a maximum of 2, one in
            // the solution and one in the cart gives 1+1 >= 2, so the node is rejected.
            if (currentSameCamProjectInSolution + SameCamDeviceInCart >= deviceCatalogItems3.MaxDeviceCatalogItemsInSolution)
            {
                // The display name is empty for CAM types other than the three known constants.
                ErrorMessage = string.Format(Resources.AddDeviceNumExceedMaximumNumErrorMessage, deviceCatalogItems3.MaxDeviceCatalogItemsInSolution,
                                                GetDeviceCatalogName(selectedDeviceNode.CatalogItem.CamType.FullName));
            }

            // Validity is decided by whether an error message was produced.
            return string.IsNullOrWhiteSpace(ErrorMessage);
        }

        private bool ValidateSelectedDevicesAddIntoProject(DeviceNode selectedDeviceNode, IDeviceCatalogItem3 deviceCatalogItems3)
        {
            ErrorMessage = String.Empty;

            if (deviceCatalogItems3.MaxDeviceCatalogItemsInProject == NoLimitedProjectNumber)
            {
                return true;
            }

            // Same check as the new-project case, but against configurations within one CAM
            // project: with a maximum of 3, two existing plus one in the cart gives 3 >= 3 and is
            // rejected.
            int currentConfigNumInProject = GetCurrentConfigNumInProject(selectedDeviceNode);
            int SameCamDeviceInCart = GetCurrentSelectedDeviceSameCamNameNumber(selectedDeviceNode);
            if (currentConfigNumInProject + SameCamDeviceInCart >= deviceCatalogItems3.MaxDeviceCatalogItemsInProject)
            {
                ErrorMessage = string.Format(Resources.AddDeviceNumExceedMaximumNumErrorMessage, deviceCatalogItems3.MaxDeviceCatalogItemsInProject,
                                                GetDeviceCatalogName(selectedDeviceNode.CatalogItem.CamType.FullName));
            }

            return string.IsNullOrWhiteSpace(ErrorMessage);
        }

        /// <summary>
        /// Returns 0 when no solution is open, so only cart items count toward the limit.
        /// </summary>
        private int GetCurrentSameCamProjectInSolution(DeviceNode selectedDeviceNode)
        {
            int SameCamProjectNum = 0;

            if (SolutionItemsUtil.IsSolutionOpen())
            {
                SameCamProjectNum = SolutionItemsUtil.GetNumOfCamProjectWithSameType(selectedDeviceNode.CatalogItem.CamType.FullName);
            }

            return SameCamProjectNum;
        }

        /// <summary>
        /// Also returns 0 without an open solution.
        /// </summary>
        private int GetCurrentConfigNumInProject(DeviceNode selectedDeviceNode)
        {
            int currentConfigNumInProject = 0;

            if (SolutionItemsUtil.IsSolutionOpen())
            {
                currentConfigNumInProject = SolutionItemsUtil.GetConfigNumberWithInOneCamProject(selectedDeviceNode.CatalogItem.CamType.FullName);
            }

            return currentConfigNumInProject;
        }

        /// <summary>
        /// Counts cart items whose CAM type full name equals the node's, ignoring case; cart items
        /// without a catalog item are skipped.
        /// </summary>
        private int GetCurrentSelectedDeviceSameCamNameNumber(DeviceNode selectedDeviceNode)
        {
            if (SelectedDevices == null) return 0;

            String selectedDeviceNodeCamTypeName = selectedDeviceNode.CatalogItem.CamType.FullName;

            return SelectedDevices.Where<CartItemViewModel>(selectedDevice =>
                            selectedDevice.CatalogItem != null &&
                            String.Equals(selectedDevice.CatalogItem.CamType.FullName, selectedDeviceNodeCamTypeName, System.StringComparison.OrdinalIgnoreCase)).Count();
        }

        /// <summary>
        /// Only the three known CAM types are restricted: one is rejected if the open solution
        /// already has that device or the cart already holds the same CAM type. Other types always
        /// pass and clear ErrorMessage.
        /// </summary>
        private bool ValidateSelectedDevicesWithDeviceCatalogItem2Way(DeviceNode selectedDeviceNode)
        {
            string deviceName = string.Empty;
            string error = string.Empty;
            if (OnlySingleDeviceSupportCamType(selectedDeviceNode.CatalogItem.CamType.FullName, ref deviceName))
            {
                if (SolutionItemsUtil.IsSolutionOpen() && SolutionItemsUtil.IsDeviceAlreadyPresent(selectedDeviceNode.CatalogItem.CamType.FullName))
                {
                    error = string.Format(Resources.AddDeviceErrorMessage, deviceName);
                }
                else if (this.SelectedDevices != null)
                {
                    foreach (var device in this.SelectedDevices)
                    {
                        // This comparison is case-sensitive, unlike the cart count used by the
                        // limit checks.
                        if (device.CatalogItem != null && 
                            device.CatalogItem.CamType.FullName != null &&
                            device.CatalogItem.CamType.FullName.Equals(selectedDeviceNode.CatalogItem.CamType.FullName))
                        {
                            error = string.Format(Resources.AddDeviceErrorMessage, deviceName);
                        }
                    } 
                }
             }

            ErrorMessage = error;
            return error.Equals(string.Empty);
        }

        /// <summary>
        /// Exact, case-sensitive match against the three constants; on a match it writes the
        /// display name into camType for the error message.
        /// </summary>
        private bool OnlySingleDeviceSupportCamType(string selectedDeviceCamType, ref string camType)
        {
            if (selectedDeviceCamType.Equals(AddDeviceViewModel.Micro800Cam_Type))
            {
                camType = Controller;
                return true;
            }
            else if (selectedDeviceCamType.Equals(AddDeviceViewModel.PvcCam_Type))
            {
                camType = Pvc;
                return true;
            }
            else if (selectedDeviceCamType.Equals(AddDeviceViewModel.GsrCam_Type))
            {
                camType = Gsr;
                return true;
            }
            return false;
        }


        /// <summary>
        /// Returns the display name for a known CAM type and an empty string for any other.
        /// </summary>
        private string GetDeviceCatalogName(string selectedDeviceCamType)
        {
            switch (selectedDeviceCamType)
            {
                case Micro800Cam_Type:
                    return Controller;
                case PvcCam_Type:
                    return Pvc;
                case GsrCam_Type:
                    return Gsr;                    
                default:
                    return String.Empty;
            }
        }

        /// <summary>
        /// The detail properties read selectedTreeNode directly, so after it changes every one of
        /// them must be notified, or the bindings keep showing the previous node.
        /// </summary>
        private void Refresh()
        {
            OnPropertyChanged("DeviceName");
            OnPropertyChanged("AdditionalDescription");
            OnPropertyChanged("Description");
            OnPropertyChanged("DeviceImage");
            OnPropertyChanged("SupportedVersionList");
            OnPropertyChanged("SelectedProjectVersion");
            OnPropertyChanged("VersionSupport");
            OnPropertyChanged("HasCartItems");
            OnPropertyChanged("IsItemSelctedOrAdded");
            OnPropertyChanged("IsOnlineDeviceSelected");
        }

        /// <summary>
        /// Initializes the catalog collection.
        /// </summary>
        private void SetCatalogCollection()
        {
            // Without a service the tree stays empty and the constructor continues.
            if (catalogService == null)
            {
                Logger.Debug("Failed to set catalog collection, the catalog service is unavailable");
                return;
            }

            try
            {
                var catalogCollection = catalogService.GetCatalogItems();

                // Zero-based position in the catalog collection, counting skipped external
                // modules; every node created for one item receives the same index.
                int indexHelper = -1;
                foreach (IDeviceCatalogItem item in catalogCollection)
                {
                    ++indexHelper;

                    if (IsExternalModule(item))
                    {
                        continue;
                    }

                    // The category path of each catalog item is split into its parts; the first part is a root node,
                    // the catalog item itself is attached as a leaf node below its category.
                    char[] hierarchy = {
                        CategorySeparator
                    };

                    // For example "A/B/C" gives three segments, and the device becomes a leaf
                    // under C; a category with no separator gives one segment, and the device sits
                    // directly under that root.
                    var categoryHierachy = item.Category.Split(hierarchy);

                    if (categoryHierachy.Length == 1)
                    {
                        // Root names are compared with case-sensitive Equals, so categories that
                        // differ in case produce separate roots.
                        if (roots.Any(x => x.Name.Equals(item.Category)))
                        {
                            parentTreeNodeViewModel = roots.First(x => x.Name.Equals(item.Category));
                        }
                        else
                        {
                            // A new root carries the catalog item and index of the first item that
                            // created it.
                            var category = new DeviceNode(item.Category, item, indexHelper);
                            category.Selected += OnSelectedItemChanged;
                            roots.Add(category);
                            parentTreeNodeViewModel = category;
                        }

                        var deviceCatalogItem = new DeviceNode(item.Name, item, indexHelper);
                        // Only the first node for an item name enters the dictionary; later items
                        // with the same name still appear in the tree but browse lookups never
                        // find them.
                        AddToCatalogDictionary(item.Name, deviceCatalogItem);
                        deviceCatalogItem.Selected += OnSelectedItemChanged;
                        parentTreeNodeViewModel.Children.Add(deviceCatalogItem);
                    }
                    else
                    {
                        for (var i = 0; i < categoryHierachy.Length; i++)
                        {
                            if (i == 0)
                            {
                                if (roots.Any(x => x.Name.Equals(categoryHierachy[i])))
                                {
                                    // The first segment reuses an existing root with that name, so
                                    // items sharing a top category end up under one root.
                                    parentTreeNodeViewModel = roots.First(x => x.Name.Equals(categoryHierachy[i]));
                                }
                                else
                                {
                                    var category = new DeviceNode(categoryHierachy[i], item, indexHelper);
                                    category.Selected += OnSelectedItemChanged;
                                    roots.Add(category);
                                    parentTreeNodeViewModel = category;
                                }
                            }
                            else
                            {
                                // Later segments reuse an existing child with that name or
                                // create one, and parentTreeNodeViewModel advances to it; the
                                // device is attached once, under the last segment.
                                var categorySibling = new DeviceNode(categoryHierachy[i], item, indexHelper);
                                categorySibling.Selected += OnSelectedItemChanged;
                                if (parentTreeNodeViewModel.Children.Any(x => x.Name.Equals(categoryHierachy[i])))
                                {
                                    var nextParent = parentTreeNodeViewModel.Children.First(x => x.Name.Equals(categoryHierachy[i]));
                                    if (i == categoryHierachy.Length - 1)
                                    {
                                        var deviceCatalogItem = new DeviceNode(item.Name, item, indexHelper);
                                        AddToCatalogDictionary(item.Name, deviceCatalogItem);
                                        deviceCatalogItem.Selected += OnSelectedItemChanged;
                                        nextParent.Children.Add(deviceCatalogItem);
                                    }
                                    parentTreeNodeViewModel = nextParent;
                                }
                                else
                                {
                                    if (i == categoryHierachy.Length - 1)
                                    {
                                        var deviceCatalogItem = new DeviceNode(item.Name, item, indexHelper);
                                        AddToCatalogDictionary(item.Name, deviceCatalogItem);
                                        deviceCatalogItem.Selected += OnSelectedItemChanged;
                                        categorySibling.Children.Add(deviceCatalogItem);
                                    }
                                    parentTreeNodeViewModel.Children.Add(categorySibling);
                                    parentTreeNodeViewModel = categorySibling;
                                }
                            }
                            
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure stops the build and leaves whatever nodes were already added.
                Logger.Error("AddDeviceViewMode.SetCatalogCollection: Error in getting catalog collection " + ex.Message);
            }
        }

        /// <summary>
        /// Adds the item to catalog dictionary.
        /// </summary>
        /// <param name="itemName">Name of the item.</param>
        /// <param name="nodeToAdd">The node to add.</param>
        private void AddToCatalogDictionary(String itemName, DeviceNode nodeToAdd)
        {
           // Checks to ensure that only one instance of a device catalog is added to catalog tree
            if (catalogDictionary.Any(x => x.Key.Equals(itemName)))
                return;

            catalogDictionary.Add(itemName, nodeToAdd);
        }

        /// <summary>
        /// Determines whether the specified item should be hidden from the UI tree.
        /// External module items should not be shown.
        /// </summary>
        /// <param name="item">Device catalog item to test for visibility</param>
        /// <returns>true if the item should not appear in the tree, false otherwise</returns>
        private bool IsExternalModule(IDeviceCatalogItem item)
        {
            try
            {
                // Only items whose CAM type full name is exactly this module catalog type are
                // hidden; a null or blank CAM type keeps the item.
                return item.CamType != null
                    && !String.IsNullOrWhiteSpace(item.CamType.FullName)
                    && item.CamType.FullName.Equals("SELDALOR.IOFramework.CCWModuleCatalog");
            }
            catch (Exception)
            {
                // Assume the catalog item is visible and continue if there
                // are any issues trying to reference the CamType
                return false;
            }
        }

        protected void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate first means a handler removed between the null check and the
            // call cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

    }
}
