/*
 * Gathers catalog providers listed in the development environment's configuration registry into
 * two lists ordered by priority, one of device catalogs and one of trend catalogs, and acts as a
 * single catalog that forwards each request to them. Item listing, parameter hand-off and drag or
 * selection events go to every provider that supports them. Creation requests go to the first
 * provider, in ascending key order, whose CamType matches or that accepts the data. Creation paths
 * follow one sequence: offer to stop a running debugger, make a fresh numbered solution folder if
 * none is open, hand off to a provider, and turn known file-system exceptions into specific
 * messages through ExceptionHandler. The constructor also reads installed dependent products from
 * the machine registry, and provider CatalogUpdated events are raised again through this object's
 * own event.
 */
using EnvDTE;
using ZalveLia.Acf.VsxBase.Utility;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.Win32;
using SELDALOR.CatalogService;
using LORLEVEX.Comm;
using LORLEVEX.Utilities;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using CCWUtilities = TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using Microsoft.VisualStudio.Shell;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace SELDALOR.CatalogPackage
{
    /// <summary>
    /// The aggregate answers every catalog interface member, so callers can treat all registered
    /// providers as one catalog. Provider order is fixed when the lists are built in the
    /// constructor and is not changed afterwards.
    /// </summary>
    public class CcwCatalogManager : ICatalogService, IDeviceCatalog3, IDeviceCatalog2, IDeviceCatalog, IDeviceCatalogDragEvents, ITrendCatalog, IDisposable
    {
        /// <summary>
        /// Machine-wide registry subkey read by GetInstalledProducts. Each of its subkeys is named
        /// by a product code GUID and holds UpgradeCode, Version and RequiredCCWVersionProductName
        /// values.
        /// </summary>
        private const string ProductInfoSubKey = "SOFTWARE\\Fenlevio Automation\\CCW\\DependentProducts";
        /// <summary>
        /// One logger shared by all instances, named after the declaring type found by reflection
        /// when the type is initialised.
        /// </summary>
        private static SELDALOR.Logger.CCWLogger Logger = SELDALOR.Logger.CCWLogger.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Device providers keyed by ten times their registry priority, moved up to the next free
        /// key on collisions. SortedList enumerates keys in ascending order, which decides which
        /// provider is asked first. Null when no provider could be created.
        /// </summary>
        private SortedList<uint, IDeviceCatalog> deviceCatalogProviders;
        /// <summary>
        /// Trend providers, keyed by the same rule; CreateTrend uses the first non-null entry in
        /// key order.
        /// </summary>
        private SortedList<uint, ITrendCatalog> trendCatalogProviders;

        /// <summary>
        /// Read-only view over the Values of deviceCatalogProviders. It is set only when the
        /// constructor kept at least one provider and is otherwise left null.
        /// </summary>
        private readonly ReadOnlyCollection<IDeviceCatalog> readOnlyCatalogProviders;
        /// <summary>
        /// Read-only view over the trend provider values, set under the same rule as the device
        /// view.
        /// </summary>
        private readonly ReadOnlyCollection<ITrendCatalog> readOnlyTrendCatalogProviders;
        /// <summary>
        /// Replaced as a whole by each GetInstalledProducts call; after such a call it is not null,
        /// though it may be empty.
        /// </summary>
        private ReadOnlyCollection<InstalledProduct> installedProducts;
        /// <summary>
        /// Folder of the solution made by the last successful MakeNewSolution call; DoCleanUp
        /// deletes it. It is reset to null before each new attempt so that cleanup acts only on a
        /// folder made by the current request.
        /// </summary>
        private string newSolutionPath;

        /// <summary>
        /// In future if you need to add a product to this list be careful these numbers have ties to CCWProductEnum.cs
        /// </summary>
       private readonly Dictionary<Guid, SELDALOR.CatalogService.CCWProductEnum> productDictionary= new Dictionary<Guid, SELDALOR.CatalogService.CCWProductEnum>(){
                                                                                                  {new Guid("A588A043-AF07-4ECD-8242-33A0E9876440"), SELDALOR.CatalogService.CCWProductEnum.Kinetix_5700},
                                                                                                  {new Guid("1F1A9158-3E48-4E35-81EA-2DD07D785280"), SELDALOR.CatalogService.CCWProductEnum.Compact_5000},
                                                                                                  {new Guid("C11F5C1C-00F2-4A47-B509-710652B61E90"), SELDALOR.CatalogService.CCWProductEnum.Kinetix_7000},
                                                                                                  {new Guid("B11E68C1-6103-46E0-AC1D-EDDDD2EEFD47"), SELDALOR.CatalogService.CCWProductEnum.iDevice_Explorer},
                                                                                                  {new Guid("8C78BF0D-11FF-4D56-B73E-74B0822F5CB6"), SELDALOR.CatalogService.CCWProductEnum.Integrated_Motion_Advanced}
                                                                                                            };
        /// <summary>
        /// Subscriber store for CatalogUpdated; it is raised from clientCatalog_CatalogUpdated and
        /// closed in Dispose.
        /// </summary>
        private WeakEvent<EventArgs> catalogUpdated = new WeakEvent<EventArgs>();

        /// <summary>
        /// The device list is built before the trend list, and both read the same registry key, so
        /// each registered class that loads is instantiated once by each builder. Installed
        /// products are read afterwards.
        /// </summary>
        public CcwCatalogManager()
        {
            // A false result leaves readOnlyCatalogProviders null, so CatalogProviders then
            // returns null rather than an empty collection.
            if (CreateDeviceCatalogTypes())
                this.readOnlyCatalogProviders = new ReadOnlyCollection<IDeviceCatalog>(deviceCatalogProviders.Values);

            if (CreateTrendCatalogTypes())
                this.readOnlyTrendCatalogProviders = new ReadOnlyCollection<ITrendCatalog>(trendCatalogProviders.Values);

            // Runs independently of the provider lists and assigns installedProducts even when
            // reading the registry fails.
            GetInstalledProducts();
        }

        /// <summary>
        /// Only the field initialisers run here. No providers are loaded, both read-only views stay
        /// null, and installedProducts stays null until GetInstalledProducts is called.
        /// </summary>
        public CcwCatalogManager(object obj)
        {
        }

        /// <summary>
        /// Null when construction kept no device provider.
        /// </summary>
        public ReadOnlyCollection<IDeviceCatalog> CatalogProviders
        {
            [DebuggerStepThrough]
            get
            {
                return readOnlyCatalogProviders;
            }
        }
        /// <summary>
        /// Null when construction kept no trend provider.
        /// </summary>
        public ReadOnlyCollection<ITrendCatalog> TrendCatalogProviders
        {
            [DebuggerStepThrough]
            get
            {
                return readOnlyTrendCatalogProviders;
            }
        }

        /// <summary>
        /// Null until GetInstalledProducts has run; the parameterless constructor runs it.
        /// </summary>
        public ReadOnlyCollection<InstalledProduct> InstalledProducts
        {
            get { return installedProducts; }
        }

        /// <summary>
        /// Needs installedProducts to have been set by GetInstalledProducts. Returns true when at
        /// least one installed entry maps to the given product.
        /// </summary>
        public bool IsProductInstalled(CCWProductEnum product)
        {
            return installedProducts.Any(x => x.Product == product);
        }
        
        /// <summary>
        /// Joins every provider's items in ascending key order. A provider that returns null or an
        /// empty list adds nothing, and one that throws is logged and skipped so the others still
        /// contribute. With no providers the result is an empty list, not null.
        /// </summary>
        public List<IDeviceCatalogItem> GetCatalogItems()
        {
            List<IDeviceCatalogItem> retList = new List<IDeviceCatalogItem>();

            if (deviceCatalogProviders != null && deviceCatalogProviders.Count > 0)
            {
                foreach (KeyValuePair<uint, IDeviceCatalog> kvp in deviceCatalogProviders)
                {
                    IDeviceCatalog deviceCatalog = kvp.Value;
                    try
                    {
                        List<IDeviceCatalogItem> deviceCatalogList = deviceCatalog.GetCatalogItems();
                        if (deviceCatalogList != null && deviceCatalogList.Count > 0)
                            retList.AddRange(deviceCatalogList);
                    }
                    catch(Exception e)
                    {
                        Logger.ErrorFormat("CcwCatalogManager.GetCatalogItems: Unexpected exception thrown in catalog implementation {0}" , e);
                    }
                }
            }

            return retList;
        }

        /// <summary>
        /// Routes a catalog item to the provider whose CamType is the same Type as the item's,
        /// after making sure a solution is open. A not-found message is shown when no provider
        /// matches.
        /// </summary>
        public void CreateFromCatalogItem(IDeviceCatalogItem catalogItem)
        {
            // Runs before the status bar is touched, so a declined debugger stop returns without
            // starting the animation.
            if (IsDebuggerRunning())
                return;
            // Show animation on status bar while loading catalog
            IVsStatusbar statusbar = Package.GetGlobalService(typeof(SVsStatusbar)) as IVsStatusbar;
            // The same boxed value is passed by reference to both the start and the stop Animation
            // calls.
            object icon = (short)0;
            try
            {
                if (statusbar != null)
                {
                    statusbar.Animation(1, ref icon);
                    statusbar.SetText(Resources.LoadingCatalog);
                }
                if (deviceCatalogProviders != null)
                {
                    DTE dte = (DTE)Package.GetGlobalService(typeof(DTE));
                    if (dte != null)
                    {

                        // A new numbered solution is made only when none is open; an open solution
                        // is used as it is.
                        if (!dte.Solution.IsOpen)
                        {
                            // Compared by full type name string. An item of that catalog type does
                            // nothing when no solution is open, and no message is shown.
                            if (catalogItem.CamType.ToString() == "SELDALOR.IOFramework.CCWModuleCatalog")
                                return;
                            if (!MakeNewSolution())
                                return;
                        }
                        // Providers are scanned in ascending key order and only the first with an
                        // equal CamType is used. When two providers handle the same type, the one
                        // with the lower registry priority wins.
                        foreach (KeyValuePair<uint, IDeviceCatalog> kvp in deviceCatalogProviders)
                        {
                            IDeviceCatalog deviceCatalog = kvp.Value;

                            if (deviceCatalog.CamType == catalogItem.CamType)
                            {
                                deviceCatalog.CreateFromCatalogItem(catalogItem);
                                return;
                            }
                        }
                    }
                    else
                    {
                        CatalogPackage.CcwCatalogManager.Logger.Error("dte is null, Failure to create new project in CcwCatalogManager.CreateFromCatalog");

                        MessageBox.Show(Resources.ErrCatalogProjectCreationFail,
                            Resources.ErrCatalog, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }

                // Reached both when deviceCatalogProviders is null and when the loop found no
                // matching provider.
                MessageBox.Show(Resources.ErrMatchingDeviceNotFound,
                        Resources.ErrCatalog, MessageBoxButtons.OK, MessageBoxIcon.Error);
            
            }
            catch (Exception ex)
            {
                // ExceptionHandler returns true after showing its own message for known path and
                // I/O errors. Only other exceptions get the generic dump, log entry and message
                // here.
                if (!ExceptionHandler(ex))
                {
                    CCWUtilities.DumpFile.CreateMiniDump(this.ToString(), null);
                    VsOutput.PrintToDebugOutputWindow(ex.Message, true);
                    CatalogPackage.CcwCatalogManager.Logger.ErrorFormat("Exception caught by CcwCatalogManager.CreateFromCatalogItem: {0}", ex);

                    MessageBox.Show(Resources.ErrCatalogProjectCreationFail,
                                    Resources.ErrCatalog, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

            }
            finally
            {
                // Runs on every exit from the try, including the early returns inside it, so an
                // animation started above is stopped again.
                if (statusbar != null)
                {
                    statusbar.Animation(0, ref icon);
                    statusbar.SetText(Resources.CatalogReady);
                }
            }
        }

        /// <summary>
        /// Same flow as the one-argument overload, but only providers that implement
        /// IDeviceCatalog3 can match. The selected version and connection path are passed on to
        /// that provider.
        /// </summary>
        public void CreateFromCatalogItem(IDeviceCatalogItem catalogItem, Version selectedVersion, string connectionPath)
        {
            if (IsDebuggerRunning())
                return;
            // Show animation on status bar while loading catalog
            IVsStatusbar statusbar = Package.GetGlobalService(typeof(SVsStatusbar)) as IVsStatusbar;
            object icon = (short)0;
            try
            {
                if (statusbar != null)
                {
                    statusbar.Animation(1, ref icon);
                    statusbar.SetText(Resources.LoadingCatalog);
                }
                if (deviceCatalogProviders != null)
                {
                    DTE dte = (DTE)Package.GetGlobalService(typeof(DTE));
                    if (dte != null)
                    {

                        if (!dte.Solution.IsOpen)
                        {
                            if (catalogItem.CamType.ToString() == "SELDALOR.IOFramework.CCWModuleCatalog")
                                return;
                            if (!MakeNewSolution())
                                return;
                        }
                        foreach (KeyValuePair<uint, IDeviceCatalog> kvp in deviceCatalogProviders)
                        {
                            // A provider whose CamType matches but which lacks IDeviceCatalog3 is
                            // passed over here. Such an item then ends in the not-found message,
                            // while the one-argument overload would have routed it.
                            IDeviceCatalog3 deviceCatalog3 = kvp.Value as IDeviceCatalog3;

                            if (deviceCatalog3 != null && deviceCatalog3.CamType == catalogItem.CamType)
                            {
                                deviceCatalog3.CreateFromCatalogItem(catalogItem, selectedVersion, connectionPath);
                                return;
                            }
                        }
                    }
                    else
                    {
                        CatalogPackage.CcwCatalogManager.Logger.Error("dte is null, Failure to create new project in CcwCatalogManager.CreateFromCatalog");

                        MessageBox.Show(Resources.ErrCatalogProjectCreationFail,
                            Resources.ErrCatalog, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }

                MessageBox.Show(Resources.ErrMatchingDeviceNotFound,
                        Resources.ErrCatalog, MessageBoxButtons.OK, MessageBoxIcon.Error);
            
            }
            catch (Exception ex)
            {
                if (!ExceptionHandler(ex))
                {
                    // Unlike the one-argument overload, exceptions not recognised by
                    // ExceptionHandler are reported here without writing a minidump.
                    VsOutput.PrintToDebugOutputWindow(ex.Message, true);
                    CatalogPackage.CcwCatalogManager.Logger.ErrorFormat("Exception caught by CcwCatalogManager.CreateFromCatalogItem: {0}", ex);

                    MessageBox.Show(Resources.ErrCatalogProjectCreationFail,
                                    Resources.ErrCatalog, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

            }
            finally
            {
                if (statusbar != null)
                {
                    statusbar.Animation(0, ref icon);
                    statusbar.SetText(Resources.CatalogReady);
                }
            }
        }

        public void SetAdditionalParameters(List<KeyValuePair<object, object>> additionalParams)
        {
            // The parameters are handed on to every provider that takes them; a provider that
            // throws is logged and skipped, as in GetCatalogItems.
            if (deviceCatalogProviders == null)
                return;
            foreach (KeyValuePair<uint, IDeviceCatalog> kvp in deviceCatalogProviders)
            {
                IDeviceCatalog3 deviceCatalog3 = kvp.Value as IDeviceCatalog3;
                if (deviceCatalog3 == null)
                    continue;
                try
                {
                    deviceCatalog3.SetAdditionalParameters(additionalParams);
                }
                catch (Exception e)
                {
                    Logger.ErrorFormat("CcwCatalogManager.SetAdditionalParameters: Unexpected exception thrown in catalog implementation {0}", e);
                }
            }
        }

        /// <summary>
        /// The aggregate itself reports false; the check against each provider happens inside
        /// CreateFromCommResponse.
        /// </summary>
        public bool CanCreateFromCommResponse(CommConnection commResponseData)
        {
            return false;
        }

        /// <summary>
        /// Hands a communication response to the first provider whose CanCreateFromCommResponse
        /// returns true, making a new solution first if none is open. Ownership of commResponseData
        /// passes to that provider only when its CreateFromCommResponse returns normally. On every
        /// other path after the debugger check, this method disposes the response itself.
        /// </summary>
        public void CreateFromCommResponse(CommConnection commResponseData)
        {
            // Records whether this call made the solution, so the NullReferenceException path
            // removes only a solution created here.
            bool solutionCreated = false;
            // Cleared so that DoCleanUp cannot act on a folder left from an earlier request.
            newSolutionPath = null;

            if (IsDebuggerRunning())
                return;

            if (deviceCatalogProviders != null)
            {
                bool handleCreation = false;
                IDeviceCatalog deviceCatalog;
                // Providers are probed in ascending key order. A provider whose
                // CanCreateFromCommResponse throws is logged and skipped, as if it had answered
                // false.
                foreach (KeyValuePair<uint, IDeviceCatalog> kvp in deviceCatalogProviders)
                {
                    deviceCatalog = kvp.Value;
                    handleCreation = false;

                    CatalogPackage.CcwCatalogManager.Logger.Debug("Searching for catalog provider that supports creating from a comm response.");

                    try
                    {
                        handleCreation = deviceCatalog.CanCreateFromCommResponse(commResponseData);
                    }
                    catch (Exception ex)
                    {
                        CatalogPackage.CcwCatalogManager.Logger.ErrorFormat(string.Format("CcwCatalogManager.CreateFromCommResponse: Unexpected exception thrown from CanCreateFromCommResponse in catalog implementation {0}", deviceCatalog.GetType().ToString()), ex);
                        continue;
                    }

                    // Only the first willing provider is tried. Whatever happens inside, the
                    // method returns after it, so later providers are not asked.
                    if (handleCreation)
                    {
                        CatalogPackage.CcwCatalogManager.Logger.Debug("Calling CreateFromCommResponse");
                        // Set only after the provider's CreateFromCommResponse returns, which
                        // tells the finally block that the provider now owns the response.
                        bool fullDispose = false;
                        try
                        {
                            DTE dte = (DTE)Package.GetGlobalService(typeof(DTE));
                            if ( dte != null )
                            {
                                // If MakeNewSolution fails, the return below still passes through
                                // the finally block, which disposes the response.
                                if (!dte.Solution.IsOpen)
                                {
                                    {
                                        if (!MakeNewSolution())
                                        {
                                            return;
                                        }
                                        solutionCreated = true;
                                    }
                                }

                                // The response object is handed over here; if this call throws,
                                // fullDispose stays false and the response is disposed below.
                                deviceCatalog.CreateFromCommResponse(commResponseData);
                                fullDispose = true;
                            }
                            else
                            {
                                CatalogPackage.CcwCatalogManager.Logger.Error("dte is null, Failure to create new project in CcwCatalogManager.CreateFromCommResponse:");

                                MessageBox.Show(Resources.ErrDeviceSelectedProjectFail,
                                    Resources.ErrCatalog, MessageBoxButtons.OK, MessageBoxIcon.Error);

                            }
                        }
                        catch (COMException coExp)
                        {
                            if (coExp.ErrorCode != -2147467260)     // COM error encountered when operation is cancelled through "Save New Project" dialog
                            {
                                VsOutput.PrintToDebugOutputWindow(coExp.Message, true);
                                CatalogPackage.CcwCatalogManager.Logger.ErrorFormat("Exception caught by CcwCatalogManager.CreateFromCommResponse:", coExp);
                                MessageBox.Show(Resources.ErrCatalogProjectCreationFail,
                                                Resources.ErrCatalog, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                        catch (NullReferenceException exp)
                        {
                            CatalogPackage.CcwCatalogManager.Logger.Error(exp.Message);
                            // DoCleanUp closes the open solution and deletes newSolutionPath,
                            // which MakeNewSolution set earlier in this same call.
                            if (solutionCreated)
                            {
                                DoCleanUp();
                            }
                            MessageBox.Show(string.Format(Resources.ErrFailToConnect, commResponseData.ConnectionPath),
                                            Resources.ErrConnection, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        catch (Exception ex)
                        {
                            if (!ExceptionHandler(ex))
                            {
                                VsOutput.PrintToDebugOutputWindow(ex.Message, true);
                                CatalogPackage.CcwCatalogManager.Logger.ErrorFormat("Exception caught by CcwCatalogManager.CreateFromCommResponse:", ex);
                                MessageBox.Show(Resources.ErrCatalogProjectCreationFail,
                                                Resources.ErrCatalog, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                        finally
                        {
                            // Disposes the response on every path that did not hand it over,
                            // including a failed MakeNewSolution, a null DTE and any caught
                            // exception.
                            if (!fullDispose)
                                commResponseData.Dispose();
                        }
                        return;
                    }
                }
                // No provider accepted the response, so the message includes its connection path;
                // the response is disposed below.
                MessageBox.Show(string.Format(Resources.ErrFailToConnect, commResponseData.ConnectionPath), Resources.ErrConnection, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                CatalogPackage.CcwCatalogManager.Logger.InfoFormat("No Items in Calaog list");
            }
            // Reached when no provider accepted the response or when there is no provider list;
            // the handled cases returned earlier.
            commResponseData.Dispose();
        }

        /// <summary>
        /// Returns true only when the debugger is not in design mode and the user declines to stop
        /// it, and callers then abandon their request. If the user agrees, the debugged processes
        /// are terminated, debugging is stopped and false lets the caller continue. Errors while
        /// stopping are logged and also give false, and a missing DTE service counts as not
        /// debugging.
        /// </summary>
        private bool IsDebuggerRunning()
        {
            DTE dte = (DTE)Package.GetGlobalService(typeof(DTE));
            if (dte != null && dte.Debugger.CurrentMode != dbgDebugMode.dbgDesignMode)
            {
                if (MessageBox.Show(Resources.StopDebugPrompt, Resources.ConnectedComponentsWorkbench, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                {
                    return true;
                }
                else
                {
                    try
                    {
                        // Debugged processes are terminated before the session is stopped;
                        // Stop(true) waits for the debugger to return to design mode.
                        dte.Debugger.TerminateAll();
                        dte.Debugger.Stop(true);
                    }
                    catch (Exception exp)
                    {
                        CatalogPackage.CcwCatalogManager.Logger.ErrorFormat("Exception while stopping the debugger.", exp);
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Here the solution is made before the debugger check, the reverse of the order used by
        /// the other creation methods.
        /// </summary>
        public void CreateFromObject(object o, Type type)
        {
            try
            {
                DTE dte = (DTE)Package.GetGlobalService(typeof(DTE));
                if (dte != null && !dte.Solution.IsOpen)
                {
                    if (!MakeNewSolution())
                    {
                        return;
                    }
                }
                if (IsDebuggerRunning())
                    return;

                // The first provider whose CamType equals type handles the object, and the method
                // returns. The error message below is shown whenever no provider handled it,
                // whether no type matched or an exception was caught.
                foreach (KeyValuePair<uint, IDeviceCatalog> kvp in deviceCatalogProviders)
                {
                    IDeviceCatalog deviceCatalog = kvp.Value;

                    if (deviceCatalog.CamType == type)
                    {
                        deviceCatalog.CreateFromObject(o, type);
                        return;
                    }
                }
            }
            catch (Exception exp)
            {
                VsOutput.PrintToDebugOutputWindow(exp.Message, true);
                CatalogPackage.CcwCatalogManager.Logger.ErrorFormat("Exception caught by CcwCatalogManager.CreateFromObject:", exp);
            }
            MessageBox.Show(Resources.ErrCreateNewProjectObject,
                            Resources.ErrCatalog, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /* This is never called for a collection of catalogs. It is implemented as defined by the interface
         * (i.e., is the CamType that this collection handles). Null is returned since the various catalog providers in
         * the collection will each handle different CamTypes
         */
        public Type CamType
        {
            get { return null; }
        }
        
        /// <summary>
        /// Event raised when the allowed nodes need to be updated.  This will be raised when a catalog that did not support a certain node originally
        /// added the capability to support the node. In addition, if all the project nodes were hidden using the IDeviceCatalog interface, but the
        /// catalog needs to show (one or more) subnodes, this will be raised to force a notification that the node needs to be shown.
        /// Note: we won't show these each time a project is selected because it would add too much overhead for this class to maintain
        /// a list of whether or not each catalog could support a new node.
        /// </summary>
        public event EventHandler<EventArgs> CatalogUpdated
        {
            // Subscribers are stored in catalogUpdated. They are notified, with this manager as
            // sender, whenever an IDeviceCatalog2 provider raises its own CatalogUpdated.
            add { catalogUpdated.Add(value); }
            remove { catalogUpdated.Remove(value); }
        }

        /// <summary>
        /// Returns true as soon as one IDeviceCatalog2 provider accepts the data, checked in
        /// ascending key order. Providers that throw are logged and treated as refusing, and when
        /// none accepts the result is false.
        /// </summary>
        public bool CanUseClipboardData(IDataObject clipboardData)
        {
            foreach (KeyValuePair<uint, IDeviceCatalog> kvp in deviceCatalogProviders)
            {
                SELDALOR.CatalogPackage.CcwCatalogManager.Logger.Debug("Searching for catalog provider that supports the passed data");
                IDeviceCatalog2 deviceCatalog2 = kvp.Value as IDeviceCatalog2;
                if (deviceCatalog2 != null)
                {
                    bool canHandleData = false;

                    try
                    {
                        canHandleData = deviceCatalog2.CanUseClipboardData(clipboardData);
                    }
                    catch (Exception ex)
                    {
                        CatalogPackage.CcwCatalogManager.Logger.ErrorFormat(string.Format("CcwCatalogManager.CanUseClipboardData: Unexpected exception thrown from CanUseClipboardData in catalog implementation {0}", deviceCatalog2.GetType().ToString()), ex);
                        continue;
                    }

                    if (canHandleData)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Repeats the CanUseClipboardData probe and gives the data only to the first provider that
        /// accepts it; nothing happens if none accepts. Exceptions from the chosen provider's
        /// SetClipboardData are not caught here and reach the caller.
        /// </summary>
        public void SetClipboardData(IDataObject clipboardData)
        {
            foreach (KeyValuePair<uint, IDeviceCatalog> kvp in deviceCatalogProviders)
            {
                IDeviceCatalog2 deviceCatalog2 = kvp.Value as IDeviceCatalog2;
                if (deviceCatalog2 != null)
                {
                    bool canHandleData = false;

                    try
                    {
                        canHandleData = deviceCatalog2.CanUseClipboardData(clipboardData);
                    }
                    catch (Exception ex)
                    {
                        CatalogPackage.CcwCatalogManager.Logger.ErrorFormat(string.Format("CcwCatalogManager.SetClipboardData: Unexpected exception thrown from CanUseClipboardData in catalog implementation {0}", deviceCatalog2.GetType().ToString()), ex);
                        continue;
                    }

                    if (canHandleData)
                    {
                        CatalogPackage.CcwCatalogManager.Logger.Debug("Calling SetClipboardData");
                        deviceCatalog2.SetClipboardData(clipboardData);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Sends the event to every provider implementing IDeviceCatalogDragEvents, in key order.
        /// Each call is isolated, so one provider's exception is logged and the rest still receive
        /// the event.
        /// </summary>
        public void BeginDragEventRaised(ItemDragEventArgs e)
        {
            foreach (KeyValuePair<uint, IDeviceCatalog> kvp in deviceCatalogProviders)
            {
                IDeviceCatalogDragEvents dragDropEventSupporter = kvp.Value as IDeviceCatalogDragEvents;
                try
                {
                    if (dragDropEventSupporter != null)
                    {
                        dragDropEventSupporter.BeginDragEventRaised(e);
                    }
                }
                catch (Exception ex)
                {
                    CatalogPackage.CcwCatalogManager.Logger.ErrorFormat(string.Format("CcwCatalogManager.BeginDragEventRaised: Unexpected exception thrown from catalog implementation {0}.  Please handle your own exceptions.", dragDropEventSupporter.GetType().ToString()), ex);
                }
            }
        }

        /// <summary>
        /// Sent to every provider implementing IDeviceCatalogDragEvents under the same rule as
        /// BeginDragEventRaised.
        /// </summary>
        public void EndDragEventRaised(ItemDragEventArgs e)
        {
            foreach (KeyValuePair<uint, IDeviceCatalog> kvp in deviceCatalogProviders)
            {
                IDeviceCatalogDragEvents dragDropEventSupporter = kvp.Value as IDeviceCatalogDragEvents;
                try
                {
                    if (dragDropEventSupporter != null)
                    {
                        dragDropEventSupporter.EndDragEventRaised(e);
                    }
                }
                catch (Exception ex)
                {
                    CatalogPackage.CcwCatalogManager.Logger.ErrorFormat(string.Format("CcwCatalogManager.EndDragEventRaised: Unexpected exception thrown from catalog implementation {0}.  Please handle your own exceptions.", dragDropEventSupporter.GetType().ToString()), ex);
                }
            }
        }

        /// <summary>
        /// Selection changes are sent to the same providers in key order, each call isolated as in
        /// the drag handlers.
        /// </summary>
        public void ItemAfterSelectEventRaised(TreeViewEventArgs e)
        {
            foreach (KeyValuePair<uint, IDeviceCatalog> kvp in deviceCatalogProviders)
            {
                IDeviceCatalogDragEvents dragDropEventSupporter = kvp.Value as IDeviceCatalogDragEvents;
                try
                {
                    if (dragDropEventSupporter != null)
                    {
                        dragDropEventSupporter.ItemAfterSelectEventRaised(e);
                    }
                }
                catch (Exception ex)
                {
                    CatalogPackage.CcwCatalogManager.Logger.ErrorFormat(string.Format("CcwCatalogManager.ItemAfterSelectEventRaised: Unexpected exception thrown from catalog implementation {0}.  Please handle your own exceptions.", dragDropEventSupporter.GetType().ToString()), ex);
                }
            }
        }

        /// <summary>
        /// Asks the first trend provider in ascending key order to create a trend, after the
        /// debugger check and, when needed, a new solution. A not-found message is shown when there
        /// is no trend provider list.
        /// </summary>
        public void CreateTrend()
        {
            if (IsDebuggerRunning())
                return;
            // Show animation on status bar while loading catalog
            IVsStatusbar statusbar = Package.GetGlobalService(typeof(SVsStatusbar)) as IVsStatusbar;
            object icon = (short)0;
            try
            {
                if (statusbar != null)
                {
                    statusbar.Animation(1, ref icon);
                    statusbar.SetText(Resources.LoadingCatalog);
                }
                if (trendCatalogProviders != null)
                {
                    DTE dte = (DTE)Package.GetGlobalService(typeof(DTE));
                    if (dte != null)
                    {

                        if (!dte.Solution.IsOpen)
                        {
                            if (!MakeNewSolution())
                                return;
                        }
                        // Only one trend provider is used, the one with the lowest key; the others
                        // are not called.
                        foreach (KeyValuePair<uint, ITrendCatalog> kvp in trendCatalogProviders)
                        {
                            ITrendCatalog trendCatalog = kvp.Value;

                            if (trendCatalog != null)
                            {
                                trendCatalog.CreateTrend();
                                return;
                            }
                        }
                    }
                    else
                    {
                        CatalogPackage.CcwCatalogManager.Logger.Error("dte is null, Failure to create new project in CcwCatalogManager.CreateFromCatalog");

                        MessageBox.Show(Resources.ErrCatalogProjectCreationFail,
                            Resources.ErrCatalog, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                }

                MessageBox.Show(Resources.ErrMatchingDeviceNotFound,
                        Resources.ErrCatalog, MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
            catch (Exception ex)
            {
                ExceptionHandler(ex);
                CCWUtilities.DumpFile.CreateMiniDump(this.ToString(), null);
                VsOutput.PrintToDebugOutputWindow(ex.Message, true);
                CatalogPackage.CcwCatalogManager.Logger.ErrorFormat("Exception caught by CcwCatalogManager.CreateTrend: {0}", ex);

                MessageBox.Show(Resources.ErrCatalogProjectCreationFail,
                                Resources.ErrCatalog, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                if (statusbar != null)
                {
                    statusbar.Animation(0, ref icon);
                    statusbar.SetText(Resources.CatalogReady);
                }
            }
        }

        /// <summary>
        /// For a set of path and file-system exception types, writes a minidump, logs, shows a
        /// specific creation-failure message and returns true. Any other type returns false with
        /// nothing done, leaving the reporting to the caller.
        /// </summary>
        private bool ExceptionHandler(Exception e)
        {
            // The order of these tests matters. ArgumentOutOfRangeException and
            // ArgumentNullException derive from ArgumentException, and PathTooLongException and
            // DirectoryNotFoundException derive from IOException. Each is therefore tested before
            // its base type, which would otherwise catch it with a more general message.
            if (e is ArgumentOutOfRangeException)
            {
                CCWUtilities.DumpFile.CreateMiniDump(this.ToString(), null);
                VsOutput.PrintToDebugOutputWindow(e.Message, true);
                CatalogPackage.CcwCatalogManager.Logger.ErrorFormat("Exception caught by CcwCatalogManager.CreateFromCatalogItem: {0}", e);
                MessageBox.Show(Resources.FailedToCreateProject + Resources.ErrCatalogProjectCreationFail_TooManySimilarProjectFilePath,
                                Resources.ErrCatalog, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return true;
            }
            else if (e is UnauthorizedAccessException)
            {
                CCWUtilities.DumpFile.CreateMiniDump(this.ToString(), null);
                VsOutput.PrintToDebugOutputWindow(e.Message, true);
                CatalogPackage.CcwCatalogManager.Logger.ErrorFormat("Exception caught by CcwCatalogManager.CreateFromCatalogItem: {0}", e);
                MessageBox.Show(Resources.FailedToCreateProject + Resources.ErrCatalogProjectCreationFail_AccessDenied,
                                Resources.ErrCatalog, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return true;
            }
            else if (e is ArgumentNullException)
            {
                CCWUtilities.DumpFile.CreateMiniDump(this.ToString(), null);
                VsOutput.PrintToDebugOutputWindow(e.Message, true);
                CatalogPackage.CcwCatalogManager.Logger.ErrorFormat("Exception caught by CcwCatalogManager.CreateFromCatalogItem: {0}", e);
                MessageBox.Show(Resources.FailedToCreateProject + Resources.ErrCatalogProjectCreationFail_NullFilePath,
                                Resources.ErrCatalog, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return true;
            }
            else if (e is PathTooLongException)
            {
                CCWUtilities.DumpFile.CreateMiniDump(this.ToString(), null);
                VsOutput.PrintToDebugOutputWindow(e.Message, true);
                CatalogPackage.CcwCatalogManager.Logger.ErrorFormat("Exception caught by CcwCatalogManager.CreateFromCatalogItem: {0}", e);
                MessageBox.Show(Resources.FailedToCreateProject + Resources.ErrCatalogProjectCreationFail_PathTooLong,
                                Resources.ErrCatalog, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return true;
            }
            else if (e is DirectoryNotFoundException)
            {
                CCWUtilities.DumpFile.CreateMiniDump(this.ToString(), null);
                VsOutput.PrintToDebugOutputWindow(e.Message, true);
                CatalogPackage.CcwCatalogManager.Logger.ErrorFormat("Exception caught by CcwCatalogManager.CreateFromCatalogItem: {0}", e);
                MessageBox.Show(Resources.FailedToCreateProject + Resources.ErrCatalogProjectCreationFail_FilePathNotFound,
                                Resources.ErrCatalog, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return true;
            }
            else if (e is NotSupportedException)
            {
                CCWUtilities.DumpFile.CreateMiniDump(this.ToString(), null);
                VsOutput.PrintToDebugOutputWindow(e.Message, true);
                CatalogPackage.CcwCatalogManager.Logger.ErrorFormat("Exception caught by CcwCatalogManager.CreateFromCatalogItem: {0}", e);
                MessageBox.Show(Resources.FailedToCreateProject + Resources.ErrCatalogProjectCreationFail_FilePathNotSupport,
                                Resources.ErrCatalog, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return true;
            }
            else if (e is ArgumentException)
            {
                CCWUtilities.DumpFile.CreateMiniDump(this.ToString(), null);
                VsOutput.PrintToDebugOutputWindow(e.Message, true);
                CatalogPackage.CcwCatalogManager.Logger.ErrorFormat("Exception caught by CcwCatalogManager.CreateFromCatalogItem: {0}", e);
                MessageBox.Show(Resources.FailedToCreateProject + Resources.ErrCatalogProjectCreationFail_FilePathInvalid,
                                Resources.ErrCatalog, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return true;
            }
            else if (e is IOException)
            {
                CCWUtilities.DumpFile.CreateMiniDump(this.ToString(), null);
                VsOutput.PrintToDebugOutputWindow(e.Message, true);
                CatalogPackage.CcwCatalogManager.Logger.ErrorFormat("Exception caught by CcwCatalogManager.CreateFromCatalogItem: {0}", e);
                MessageBox.Show(Resources.FailedToCreateProject + Resources.ErrCatalogProjectCreationFail_InvalidIO,
                                Resources.ErrCatalog, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Lists dependent products under ProductInfoSubKey, keeping only subkeys whose UpgradeCode
        /// value is a key of productDictionary and mapping each to its enum value. The subkey name
        /// is parsed as the product code GUID and the Version value with Version.Parse. Any
        /// exception, such as a missing value or a string that is not a GUID or version, is logged
        /// and ends the scan. installedProducts is still replaced afterwards, so it is not null
        /// after this call.
        /// </summary>
        public void GetInstalledProducts()
        {
            List<InstalledProduct> products = new List<InstalledProduct>();
            try
            {
                // Opened read-only; a missing key gives null and leaves the list empty.
                using (RegistryKey prodInfoRoot = Registry.LocalMachine.OpenSubKey(ProductInfoSubKey, false))
                {
                    if (prodInfoRoot != null)
                    {
                        // The query is lazy and runs inside AddRange. The UpgradeCode value is
                        // read and parsed separately in the filter and in the projection.
                        products.AddRange(prodInfoRoot.GetSubKeyNames()
                            .Select(key => new { key, productKey = prodInfoRoot.OpenSubKey(key, false) })
                            .Where(c => c.productKey != null && productDictionary.ContainsKey(Guid.Parse((string)c.productKey.GetValue("UpgradeCode"))) )
                            .Select(c => new InstalledProduct()
                            {
                                ProductName = (string)c.productKey.GetValue("RequiredCCWVersionProductName"),
                                Version = Version.Parse((string)c.productKey.GetValue("Version")),
                                ProductCode = Guid.Parse(c.key),
                                UpgradeCode = Guid.Parse((string)c.productKey.GetValue("UpgradeCode")),
                                Product=productDictionary[Guid.Parse((string)c.productKey.GetValue("UpgradeCode"))]
                            }));
                    }
                }
            }
            catch(Exception exp)
            { 
                CatalogPackage.CcwCatalogManager.Logger.ErrorFormat("Exception while creating product collection",exp);
            }
            installedProducts = new ReadOnlyCollection<InstalledProduct>(products);
        }
        
        /// <summary>
        /// Builds the device provider list from the configuration registry subkey named by
        /// CcwCatalogServiceAttribute.RegKeyName, keeping a provider only if its CamType is not
        /// null. Returns false, leaving deviceCatalogProviders null, when the key is missing or no
        /// provider was kept. On success, each provider implementing IDeviceCatalog2 has its
        /// CatalogUpdated wired to clientCatalog_CatalogUpdated.
        /// </summary>
        private bool CreateDeviceCatalogTypes()
        {
            using (RegistryKey root = VSRegistry.RegistryRoot(__VsLocalRegistryType.RegType_Configuration))
            using (RegistryKey deviceCatalogKey = root.OpenSubKey(CcwCatalogServiceAttribute.RegKeyName, false))
            {
                SortedList<uint, IDeviceCatalog> deviceCatalogs = new SortedList<uint, IDeviceCatalog>();

                if (!CreateCatalogTypes(deviceCatalogKey, (iThinkThisIsIt, val) =>
                {
                    // A registered class that does not implement IDeviceCatalog throws on this
                    // cast. CreateCatalogTypes catches the exception, so that class is simply left
                    // out of this list.
                    var deviceCatalog = (IDeviceCatalog)Activator.CreateInstance(iThinkThisIsIt);
                    if (deviceCatalog.CamType != null)
                    {
                        // Equal keys are resolved by taking the next free value. Three providers
                        // of priority 2 get keys 20, 21 and 22, in the order the registry returns
                        // their subkeys.
                        while (deviceCatalogs.ContainsKey(val))
                            val++;
                        deviceCatalogs.Add(val, deviceCatalog);
                    }
                }))
                    return false;

                // An empty result counts as failure, so the provider list and its read-only view
                // are never set to an empty collection.
                if (!deviceCatalogs.Any())
                    return false;

                deviceCatalogProviders = deviceCatalogs;

                // Wiring happens after the list is final, so only kept providers can raise
                // CatalogUpdated through this manager.
                foreach (KeyValuePair<uint, IDeviceCatalog> kvp in deviceCatalogProviders)
                    if (kvp.Value as IDeviceCatalog2 != null)
                        (kvp.Value as IDeviceCatalog2).CatalogUpdated += new EventHandler<EventArgs>(clientCatalog_CatalogUpdated);

                return true;
            }
        }

        /// <summary>
        /// Uses the same registry key and steps as CreateDeviceCatalogTypes, so every registered
        /// class is also tried as a trend provider. Classes that do not implement ITrendCatalog
        /// fail the cast and are skipped. There is no CamType filter and no CatalogUpdated wiring
        /// for trend providers.
        /// </summary>
        private bool CreateTrendCatalogTypes()
        {
            using (RegistryKey root = VSRegistry.RegistryRoot(__VsLocalRegistryType.RegType_Configuration))
            using (RegistryKey trendCatalogKey = root.OpenSubKey(CcwCatalogServiceAttribute.RegKeyName, false))
            {
                SortedList<uint, ITrendCatalog> trendCatalogs = new SortedList<uint, ITrendCatalog>();

                if (!CreateCatalogTypes(trendCatalogKey, (iThinkThisIsIt, val) =>
                {
                    var trendCatalog = (ITrendCatalog)Activator.CreateInstance(iThinkThisIsIt);
                    // Same collision rule as the device list: the next free key above ten times
                    // the priority.
                    while (trendCatalogs.ContainsKey(val))
                        val++;
                    trendCatalogs.Add(val, trendCatalog);
                }))
                    return false;

                if (!trendCatalogs.Any())
                    return false;

                trendCatalogProviders = trendCatalogs;
            }

            return true;
        }

        /// <summary>
        /// Reads one registered class per subkey from its Class, Assembly and Priority values,
        /// loads the assembly, resolves the type and passes it to action with its key. Any failure
        /// for one subkey, including a missing value or a failing action, is logged at debug level
        /// and that subkey is skipped. Returns false only when nodeTypeKey is null; a present key
        /// with no usable subkeys still returns true, and the callers check for an empty list.
        /// </summary>
        private bool CreateCatalogTypes(RegistryKey nodeTypeKey, Action<Type, uint> action)
        {
            if (nodeTypeKey == null)
                return false;
            foreach (string subKeyName in nodeTypeKey.GetSubKeyNames())
            {
                using (RegistryKey classificationKey = nodeTypeKey.OpenSubKey(subKeyName))
                {
                    try
                    {
                        string type = classificationKey.GetValue("Class").ToString();
                        string asm = classificationKey.GetValue("Assembly").ToString();
                        ushort priority = 0;
                        // A Priority value that does not parse as an unsigned 16-bit number leaves
                        // priority at 0. A missing value throws on ToString, and that subkey is
                        // skipped.
                        ushort.TryParse(classificationKey.GetValue("Priority").ToString(), out priority);
                        Assembly assembly = Assembly.Load(asm);
                        // Assembly.GetType returns null for an unknown type name.
                        // Activator.CreateInstance then throws inside the action, and the subkey
                        // is skipped.
                        Type iThinkThisIsIt = assembly.GetType(type);

                        // Priority 3 gives key 30 and priority 4 gives 40, leaving 31 to 39 for
                        // collisions within priority 3. The largest priority, 65535, gives 655350,
                        // which fits in a uint.
                        uint val = priority;
                        val *= 10;//please notice the variable here, the priority from the registry can be all the same. In order to make them effective, each of them need to be multiply by 10, that is why this 'val' exist.

                        action(iThinkThisIsIt, val);
                    }
                    catch (Exception ex)
                    {
                        CatalogPackage.CcwCatalogManager.Logger.DebugFormat("Unexpected Exception while loading device catalog types", ex);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Passes any IDeviceCatalog2 provider's update on to CatalogUpdated subscribers with this
        /// manager as sender and new EventArgs, so subscribers cannot tell which provider changed.
        /// </summary>
        private void clientCatalog_CatalogUpdated(object sender, EventArgs e)
        {
            catalogUpdated.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Creates an unused folder named Project followed by the lowest free number under the
        /// default project location, then asks SolutionItemsUtil to create a solution there. A
        /// return code of zero counts as success and records the folder in newSolutionPath. Any
        /// other code is logged, an error box is shown and false is returned.
        /// </summary>
        private bool MakeNewSolution()
        {
            newSolutionPath = null;
            CatalogPackage.CcwCatalogManager.Logger.Debug("Making new solution");
            bool solutionCreated = false;

            string rootFolder;
            using (RegistryKey root = VSRegistry.RegistryRoot(__VsLocalRegistryType.RegType_UserSettings))
            {
                string tmp = (string)root.GetValue("DefaultNewProjectLocation");
                // Falls back to a subfolder of the user's Personal folder when the user settings
                // give no location.
                if (string.IsNullOrEmpty(tmp))
                    tmp = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\CCW";
                rootFolder = tmp;
            }

            // Counting starts at 1: if Project1 and Project2 exist, Project3 is created and used.
            // Only directories are checked, and the loop ends at the first missing name.
            int i = 1;
            string parentPath;
            string solutionName;
            while (true)
            {
                solutionName = "Project" + i;
                parentPath = Path.Combine(rootFolder, solutionName);

                if (!Directory.Exists(parentPath))
                {
                    Directory.CreateDirectory(parentPath);
                    break;
                }
                i++;
            }

            // The folder already exists at this point, whether or not solution creation succeeds.
            int returnCode = SolutionItemsUtil.CreateSolution(parentPath, solutionName);
            if (returnCode != 0)
            {
                CatalogPackage.CcwCatalogManager.Logger.Error("Failed to create new solution.  Error = " + returnCode);
            }
            else
            {
                solutionCreated = true;
            }

            if (!solutionCreated)
            {
                MessageBox.Show(Resources.ErrCreateNewProject, Resources.ErrCatalog, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                newSolutionPath = parentPath;
            }
            return solutionCreated;
        }

        /// <summary>
        /// Removes the folder made by the last successful MakeNewSolution, first closing the open
        /// solution. Does nothing when no path was recorded or the folder is already gone.
        /// Directory.Delete without the recursive flag removes only an empty directory and throws
        /// IOException otherwise.
        /// </summary>
        private void DoCleanUp()
        {
            if (newSolutionPath != null)
            {
                if (Directory.Exists(newSolutionPath))
                {
                    DTE dte = (DTE)Package.GetGlobalService(typeof(DTE));
                    if ((dte != null) && (dte.Solution.IsOpen))
                    {
                        // Close(false) closes without saving, so nothing is written into the
                        // folder that is about to be deleted.
                        dte.Solution.Close(false);
                    }
                    Directory.Delete(newSolutionPath);
                }
            }
        }
        
        /// <summary>
        /// Standard dispose pattern: the managed cleanup runs through Dispose(true), and
        /// finalisation is then suppressed.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// catalogUpdated is closed only when called with disposing true, as Dispose does.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.catalogUpdated.Close();
            }
        }
    }
}
