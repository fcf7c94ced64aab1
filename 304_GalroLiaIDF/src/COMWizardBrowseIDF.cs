/*
 * Gives host applications access to device wizards and diagrams for a module. Each operation
 * creates a DeviceAccessIDF from the module and host type, usually inside a using block, and hands
 * it to a BrowserForm or DiagramForm. It reports the outcome through a ResultInfo. Most operations
 * turn exceptions into a failed result carrying the exception text and stack trace.
 * CompatibleWizard wraps the GalroLia wizard record given to callers. CoWizardBrowseIDF3_01 maps
 * IWizardBrowser onto the base methods at Full client level and discards errors.
 * CoWizardBrowseIDF3_02 adds IWizardBrowser2 overloads that also pass an IUDCHost when creating
 * device access.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using RA.IDF.BasicObjects;
using RA.IDF.ActionButton.Wizards;
using Module = LORLEVEX.Model.Core.IModule;
using UdcHostAppType = LORLEVEX.DrivePresentationModels.PresentationModels.UdcHostAppType;
using ZenmeTro;
using TalroMex;
using GalroLia;
using ValnoZa;
using DiagramWizard;
using System.Diagnostics;
using RA.IDF.GUI.IBaseUserControl;

namespace GalroLiaIDF
{
    /// <summary>
    /// Passed to BrowserForm.SetClientLevel as its int value; All is the bitwise union of both
    /// levels, 1 | 2 = 3.
    /// </summary>
    public enum ClientLevelFlags
    {
        Lite = 1,
        Full = 2,
        All = Lite | Full
    }

    /// <summary>
    /// Converted by numeric value to and from UdcHostAppType and passed to the browser as an int,
    /// so each number here must match the value the other side uses for the same application.
    /// </summary>
    public enum eClientApp
    {
        Undefined = 0,
        DriveExplorer = 1,
        DriveTools = 2,
        AddOnProfile = 3,
        NewApp = 4,
        IDF = 5
    }

    /// <summary>
    /// Read-only view of a GalroLia.CompatibleWizard. Each property reads through to the wrapped
    /// object on every access rather than keeping copies, so a wrapper around null throws
    /// NullReferenceException on its first property read.
    /// </summary>
    public class CompatibleWizard
    {
        #region Variables
        GalroLia.CompatibleWizard m_wizard;
        #endregion // Variables

        #region Public Interface
        public string Assembly
        {
            get
            {
                return this.m_wizard.Assembly;
            }
        }
        public string Class
        {
            get
            {
                return this.m_wizard.Class;
            }
        }
        public string Description
        {
            get
            {
                return this.m_wizard.Description;
            }
        }
        public string DescriptionTip
        {
            get
            {
                return this.m_wizard.DescriptionTip;
            }
        }
        public bool SupportedClientVersion
        {
            get
            {
                return this.m_wizard.SupportedClientVersion;
            }
        }
        public string WizardType
        {
            get
            {
                return this.m_wizard.WizardType;
            }
        }
        #endregion // Public Interface

        #region Constructors
        /// <summary>
        /// Internal, so wrappers come only from this assembly, as the list and browse methods below
        /// create them.
        /// </summary>
        internal CompatibleWizard(GalroLia.CompatibleWizard wizard)
        {
            this.m_wizard = wizard;
        }
        #endregion // Constructors
    }

    /// <summary>
    /// Every method here that creates a DeviceAccessIDF returns a failed ResultInfo, not an
    /// exception, when CreateInstance yields null.
    /// </summary>
    public class CoWizardBrowseIDF
    {
        #region Public Interface
        /// <summary>
        /// Lists compatible wizards for the module in a browser tied to the chosen window handle.
        /// launchIfSelected and nWizardReturn pass straight through to BrowserForm.ListWizardsHWND,
        /// and a non-zero return code becomes a failed result whose text includes that code.
        /// </summary>
        public ResultInfo ListWizards(
            IWin32Window owner,
            Module module,
            eClientApp clientApp,
            ClientLevelFlags clientInstallLevel,
            bool launchIfSelected,
            out CompatibleWizard selectedWizard,
            out int nWizardReturn
            )
        {
            // C# requires out parameters to be assigned on every path, and the catch and null
            // paths return without touching them again, so they are set first.
            selectedWizard = null;
            nWizardReturn = 0;
            try
            {
                IntPtr wnd;
                // With no owner, or with no ForegroundWindow instance, the handle comes from
                // GalroLia.ForegroundWindow. When Instance is null, that read throws and
                // the catch below turns it into a failed result.
                if (owner == null || ForegroundWindow.Instance == null)
                {
                    wnd = GalroLia.ForegroundWindow.Instance.Handle;
                }
                else
                {
                    wnd = owner.Handle;
                }

                // The using block disposes the device access when the method returns, so the
                // BrowserForm built on it is only used inside this block.
                using (DeviceAccessIDF deviceAccessIDF = DeviceAccessIDF.CreateInstance(module, (UdcHostAppType)clientApp))
                {
                    if (deviceAccessIDF == null)
                    {
                        return new ResultInfo(false, new ResultInfoErrorText(string.Empty, "ListOfWizards() 001 deviceAccess ==null "));
                    }
                    DeviceAccess deviceAccess = (ZenmeTro.DeviceAccess)deviceAccessIDF;

                    // clientApp reaches ListWizardsHWND below through GetHashCode, which for an
                    // enum gives its underlying int; for example, DriveTools gives 2.
                    BrowserForm browserForm = new BrowserForm(ref deviceAccess);
                    // Applied before ListWizardsHWND, so that call runs with the device's
                    // read-only state and the requested client level.
                    browserForm.SetDeviceAsReadOnly( deviceAccessIDF.IsDeviceReadOnly() );
                    browserForm.SetClientLevel((int)clientInstallLevel);

                    // Call the "from window" level of API
                    int nRet = browserForm.ListWizardsHWND(
                        wnd.ToInt32(),
                        clientApp.GetHashCode(),
                        launchIfSelected,
                        out nWizardReturn);

                    // Assigned before nRet is checked, so the caller gets a wrapper around the
                    // browser's SelectedWizard even when the call failed.
                    selectedWizard = new CompatibleWizard(browserForm.SelectedWizard);
                    if (nRet != 0)
                    {
                        return new ResultInfo(false, new ResultInfoErrorText(string.Empty, "ListWizardsHWND nRet = " + nRet.ToString()));
                    }
                    return ResultInfo.GetSuccessResult();
                }
            }
            catch (Exception exc)
            {
                // Any exception, including the one from a missing ForegroundWindow instance, ends
                // here as a failed result with the exception text and stack trace.
                return new ResultInfo(false, new ResultInfoErrorText(exc.ToString(), exc.StackTrace));
            }
        }

        /// <summary>
        /// Same flow as the overload above, except that the device access is created with the given
        /// IUDCHost.
        /// </summary>
        public ResultInfo ListWizards(
            IWin32Window owner,
            Module module,
            eClientApp clientApp,
            IUDCHost udcHost,
            ClientLevelFlags clientInstallLevel,
            bool launchIfSelected,
            out CompatibleWizard selectedWizard,
            out int nWizardReturn
            )
        {
            selectedWizard = null;
            nWizardReturn = 0;
            try
            {
                IntPtr wnd;
                // Chooses the window handle the same way as the first overload.
                if (owner == null || ForegroundWindow.Instance == null)
                {
                    wnd = GalroLia.ForegroundWindow.Instance.Handle;
                }
                else
                {
                    wnd = owner.Handle;
                }

                using (DeviceAccessIDF deviceAccessIDF = DeviceAccessIDF.CreateInstance(module, (UdcHostAppType)clientApp, udcHost))
                {
                    if (deviceAccessIDF == null)
                    {
                        return new ResultInfo(false, new ResultInfoErrorText(string.Empty, "ListOfWizards() 001 deviceAccess ==null "));
                    }
                    DeviceAccess deviceAccess = (ZenmeTro.DeviceAccess)deviceAccessIDF;

                    BrowserForm browserForm = new BrowserForm(ref deviceAccess);
                    browserForm.SetDeviceAsReadOnly( deviceAccessIDF.IsDeviceReadOnly() );
                    browserForm.SetClientLevel((int)clientInstallLevel);

                    // Call the "from window" level of API
                    int nRet = browserForm.ListWizardsHWND(
                        wnd.ToInt32(),
                        clientApp.GetHashCode(),
                        launchIfSelected,
                        out nWizardReturn);

                    // As above, the selection is wrapped whatever nRet is.
                    selectedWizard = new CompatibleWizard(browserForm.SelectedWizard);
                    if (nRet != 0)
                    {
                        return new ResultInfo(false, new ResultInfoErrorText(string.Empty, "ListWizardsHWND nRet = " + nRet.ToString()));
                    }
                    return ResultInfo.GetSuccessResult();
                }
            }
            catch (Exception exc)
            {
                return new ResultInfo(false, new ResultInfoErrorText(exc.ToString(), exc.StackTrace));
            }
        }

        /// <summary>
        /// Launches one given wizard, identified by its Assembly and Class, without showing the
        /// list. No client level is set here, unlike the listing methods. A null wizard throws on
        /// its first property read and ends as a failed result.
        /// </summary>
        public ResultInfo LaunchWizard(
            IWin32Window owner,
            Module module,
            eClientApp clientApp,
            CompatibleWizard wizard,
            out int nWizardReturn
            )
        {
            nWizardReturn = 0;
            try
            {
                IntPtr wnd;
                if (owner == null || ForegroundWindow.Instance == null)
                {
                    wnd = GalroLia.ForegroundWindow.Instance.Handle;
                }
                else
                {
                    wnd = owner.Handle;
                }

                using (DeviceAccessIDF deviceAccessIDF = DeviceAccessIDF.CreateInstance(module, (UdcHostAppType)clientApp))
                {
                    if (deviceAccessIDF == null)
                    {
                        return new ResultInfo(false, new ResultInfoErrorText(string.Empty, "LaunchWizard() 001 deviceAccess == null"));
                    }

                    DeviceAccess deviceAccess = deviceAccessIDF;
                    BrowserForm browserForm = new BrowserForm(ref deviceAccess);
                    browserForm.SetDeviceAsReadOnly( deviceAccessIDF.IsDeviceReadOnly() );

                    // nWizardReturn is filled by LaunchModalFormHWND; a non-zero nRet becomes a
                    // failed result carrying that code.
                    int nRet = browserForm.LaunchModalFormHWND(wnd.ToInt32(), wizard.Assembly, wizard.Class, out nWizardReturn);
                    if (nRet != 0)
                    {
                        return new ResultInfo(false, new ResultInfoErrorText(string.Empty, "LaunchWizard() 002 nRet == " + nRet));
                    }
                    return ResultInfo.GetSuccessResult();
                }
            }
            catch (Exception exc)
            {
                return new ResultInfo(false, new ResultInfoErrorText(exc.ToString(), "LaunchWizard() 003 " + exc.StackTrace));
            }

        }

        /// <summary>
        /// Collects the compatible wizards without any window. wizards is never null on return: it
        /// starts empty and stays empty when device access is missing or GetCompatibleWizards
        /// fails.
        /// </summary>
        public ResultInfo GetListOfWizards(
            Module module,
            ClientLevelFlags clientInstallLevel,
            eClientApp clientApp,
            out List<CompatibleWizard> wizards)
        {
            wizards = new List<CompatibleWizard>();
            try
            {
                using (DeviceAccessIDF deviceAccessIDF = DeviceAccessIDF.CreateInstance(module, (UdcHostAppType)clientApp))
                {
                    if (deviceAccessIDF == null)
                    {
                        return new ResultInfo(false, new ResultInfoErrorText(string.Empty, "GetListOfWizards() 001 deviceAccess == null"));
                    }
                    DeviceAccess deviceAccess = (ZenmeTro.DeviceAccess)deviceAccessIDF;

                    BrowserForm browserForm = new BrowserForm(ref deviceAccess);
                    browserForm.SetDeviceAsReadOnly( deviceAccessIDF.IsDeviceReadOnly() );
                    browserForm.SetClientLevel((int)clientInstallLevel);

                    CompatibleWizardCollection wizardCollection = new CompatibleWizardCollection();
                    int nRet = browserForm.GetCompatibleWizards((int)clientApp, ref wizardCollection, false);
                    if (nRet != 0)
                    {
                        return new ResultInfo(false, new ResultInfoErrorText(string.Empty, "GetListOfWizards() 002 nRet = " + nRet));
                    }
                    // Each element is cast to GalroLia.CompatibleWizard. Any other element type
                    // throws InvalidCastException and ends as a failed result, while wizards keeps
                    // the entries already added.
                    foreach (Object o in wizardCollection)
                    {
                        GalroLia.CompatibleWizard wizard = (GalroLia.CompatibleWizard)o;
                        wizards.Add(new CompatibleWizard(wizard));
                    }
                    return ResultInfo.GetSuccessResult();
                }
            }
            catch (Exception exc)
            {
                return new ResultInfo(false, new ResultInfoErrorText(exc.ToString(), "GetListOfWizards() 003 " + exc.StackTrace));
            }
        }

        /// <summary>
        /// Reads the device's port number and asks a CoCOMDiagramWizardIDF whether that port has
        /// diagrams. The return code of GetPortHasDiagrams is ignored, so a failure there still
        /// gives success with hasDiagrams false. Unlike its neighbours, this method rethrows
        /// exceptions to the caller.
        /// </summary>
        public ResultInfo GetDiagrams(Module module, eClientApp clientApp, out bool hasDiagrams)
        {
            hasDiagrams = false;
            try
            {
                using (DeviceAccessIDF deviceAccessIDF = DeviceAccessIDF.CreateInstance(module, (UdcHostAppType)clientApp))
                {
                    if (deviceAccessIDF == null)
                    {
                        return new ResultInfo(false, new ResultInfoErrorText(string.Empty, "GetDiagrams() 001 deviceAccess == null"));
                    }
                    DeviceAccess deviceAccess = (ZenmeTro.DeviceAccess)deviceAccessIDF;
                    
                    int nll = 0;
                    // The port number comes from the device access itself, not from the caller.
                    deviceAccess.GetPortValue(out nll);
                    CoCOMDiagramWizardIDF coCOMDiagramWizardIDF = new CoCOMDiagramWizardIDF(deviceAccessIDF);
                    coCOMDiagramWizardIDF.GetPortHasDiagrams(nll, out hasDiagrams);
                    return ResultInfo.GetSuccessResult();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Shows a DiagramForm modally over owner. ShowDialog returns only after the form closes,
        /// so the using block disposes the device access only once the form is done with it.
        /// </summary>
        public ResultInfo LaunchDiagrams(
            IWin32Window owner,
            Module module,
            eClientApp clientApp)
        {
            try
            {
                IntPtr wnd;
                if (owner == null || ForegroundWindow.Instance == null)
                {
                    wnd = GalroLia.ForegroundWindow.Instance.Handle;
                }
                else
                {
                    wnd = owner.Handle;
                }

                using (DeviceAccessIDF deviceAccessIDF = DeviceAccessIDF.CreateInstance(module, (UdcHostAppType)clientApp))
                {
                    if (deviceAccessIDF == null)
                    {
                        return new ResultInfo(false, new ResultInfoErrorText(string.Empty, "LaunchDiagrams() 001 deviceAccess == null"));
                    }

                    DiagramForm diagramForm = new DiagramForm(deviceAccessIDF);
                    diagramForm.ShowDialog(owner);

                    return ResultInfo.GetSuccessResult();
                }
            }
            catch (Exception exc)
            {
                return new ResultInfo(false, new ResultInfoErrorText(exc.ToString(), "LaunchDiagrams() 003 " + exc.StackTrace));
            }
        }

        /// <summary>
        /// Builds a DiagramForm for the caller to host, without showing it.
        /// </summary>
        public ResultInfo GetDiagramsForm(
            Module module,
            eClientApp clientApp,
            out System.Windows.Forms.Form diagramForm)
        {
            diagramForm = null;
            try
            {
                // Not in a using block, because the returned form is built on this device access
                // and outlives the call; disposing it here would leave the form holding a disposed
                // object.
                DeviceAccessIDF deviceAccessIDF = DeviceAccessIDF.CreateInstance(module, (UdcHostAppType)clientApp);

                if (deviceAccessIDF == null)
                {
                    return new ResultInfo(false, new ResultInfoErrorText(string.Empty, "LaunchDiagrams() 001 deviceAccess == null"));
                }

                diagramForm = new DiagramForm(deviceAccessIDF);

                return ResultInfo.GetSuccessResult();
            }
            catch (Exception exc)
            {
                return new ResultInfo(false, new ResultInfoErrorText(exc.ToString(), "LaunchDiagrams() 003 " + exc.StackTrace));
            }
        }

        /// <summary>
        /// Asks BrowserForm to load the wizard libraries and always reports success. With no try
        /// block, any exception reaches the caller.
        /// </summary>
        public ResultInfo LoadWizardDLLs()
        {
            GalroLia.BrowserForm.LoadWizardDlls();
            return ResultInfo.GetSuccessResult();
        }
        #endregion // Public Interface
    }

    //------------------------------------------------------------------

    public class CoWizardBrowseIDF3_01 : CoWizardBrowseIDF, IWizardBrowser
    {
        /// <summary>
        /// Returns a new browser instance on each call.
        /// </summary>
        IWizardBrowser IWizardBrowser.CreateNewBrowser()
        {
            return new CoWizardBrowseIDF3_01();
        }

        /// <summary>
        /// Converts the host type to eClientApp by numeric value. Because GetDiagrams rethrows,
        /// this catch is what turns an exception into false. A failed ResultInfo is ignored and
        /// also reads as false, since hasDiagrams stays at its initial value.
        /// </summary>
        bool IWizardBrowser.HasDiagrams(Module module, UdcHostAppType hostApp)
        {
            try
            {
                bool hasDiagrams = false;
                this.GetDiagrams(module, (eClientApp)hostApp, out hasDiagrams);

                return hasDiagrams;
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Lists at Full client level and reports whether at least one wizard came back. When
        /// device access is missing or GetCompatibleWizards fails, the list is empty and the answer
        /// is false.
        /// </summary>
        bool IWizardBrowser.HasWizards(Module module, UdcHostAppType hostApp)
        {
            try
            {
                List<CompatibleWizard> wizards = new List<CompatibleWizard>();
                this.GetListOfWizards(module, ClientLevelFlags.Full, (eClientApp)hostApp, out wizards);

                return wizards.Count > 0;
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Converts the host type to eClientApp by number and forwards to the public
        /// GetDiagramsForm.
        /// </summary>
        ResultInfo IWizardBrowser.GetDiagramsForm(Module module, UdcHostAppType hostApp, out System.Windows.Forms.Form diagramForm)
        {
            return this.GetDiagramsForm(module, (eClientApp)hostApp, out diagramForm);
        }

        /// <summary>
        /// Opens the browser at Full client level with launchIfSelected true. The ResultInfo, the
        /// selected wizard and nWizardReturn are all discarded, and exceptions are swallowed.
        /// </summary>
        void IWizardBrowser.LaunchWizardBrowser(IWin32Window ownerWindow, Module module, UdcHostAppType hostApp)
        {
            try
            {
                CompatibleWizard wizard;
                int nWizardReturn;
                this.ListWizards(ownerWindow, module, (eClientApp)hostApp, ClientLevelFlags.Full, true, out wizard, out nWizardReturn);
            }
            catch
            {
            }
        }
    }


    //------------------------------------------------------------------
    //------------------------------------------------------------------

    public class CoWizardBrowseIDF3_02 : CoWizardBrowseIDF3_01, IWizardBrowser2, IWizardBrowser
    {
        /// <summary>
        /// IWizardBrowser is listed again on this class, so this explicit implementation replaces
        /// the inherited one and calls through IWizardBrowser create a CoWizardBrowseIDF3_02. Its
        /// other IWizardBrowser members still map to the ones inherited from CoWizardBrowseIDF3_01.
        /// </summary>
        IWizardBrowser IWizardBrowser.CreateNewBrowser()
        {
            return new CoWizardBrowseIDF3_02();
        }

        #region Implement IWizardBrowser2
        /// <summary>
        /// Like the IWizardBrowser form but with an IUDCHost; the catch matters because the
        /// GetDiagrams overload below has no try block.
        /// </summary>
        public bool HasDiagrams(Module module, UdcHostAppType hostApp, IUDCHost udcHost)
        {
            try
            {
                bool hasDiagrams = false;
                this.GetDiagrams(module, hostApp, out hasDiagrams, udcHost);

                return hasDiagrams;
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Has no try block, so exceptions from creating the device access or reading its port
        /// reach the caller. hostApp goes to CreateInstance without conversion. As in the base
        /// version, the return code of GetPortHasDiagrams is ignored.
        /// </summary>
        public ResultInfo GetDiagrams(Module module, UdcHostAppType hostApp, out bool hasDiagrams, IUDCHost udcHost)
        {
            hasDiagrams = false;
            using (DeviceAccessIDF deviceAccessIDF = DeviceAccessIDF.CreateInstance(module, hostApp, udcHost))
            {
                if (deviceAccessIDF == null)
                {
                    return new ResultInfo(false, new ResultInfoErrorText(string.Empty, "GetDiagrams() 001 deviceAccess == null"));
                }
                DeviceAccess deviceAccess = (ZenmeTro.DeviceAccess)deviceAccessIDF;

                CoCOMDiagramWizardIDF coCOMDiagramWizardIDF = new CoCOMDiagramWizardIDF(deviceAccessIDF);
                int portValue;
                deviceAccess.GetPortValue(out portValue);
                coCOMDiagramWizardIDF.GetPortHasDiagrams(portValue, out hasDiagrams);
                return ResultInfo.GetSuccessResult();
            }
        }

        /// <summary>
        /// Reports whether at least one wizard is listed at Full level for this host; any exception
        /// reads as false.
        /// </summary>
        public bool HasWizards(Module module, UdcHostAppType hostApp, IUDCHost udcHost)
        {
            try
            {
                List<CompatibleWizard> wizards;
                this.GetListOfWizards(module, ClientLevelFlags.Full, hostApp, out wizards, udcHost);

                return wizards.Count > 0;
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Same steps as the base GetListOfWizards, except that device access is created with
        /// udcHost and the host type, as an int, selects the wizards.
        /// </summary>
        public ResultInfo GetListOfWizards(
            Module module,
            ClientLevelFlags clientInstallLevel,
            UdcHostAppType hostApp,
            out List<CompatibleWizard> wizards,
            IUDCHost udcHost)
        {
            wizards = new List<CompatibleWizard>();
            try
            {
                using (DeviceAccessIDF deviceAccessIDF = DeviceAccessIDF.CreateInstance(module, hostApp, udcHost))
                {
                    if (deviceAccessIDF == null)
                    {
                        return new ResultInfo(false, new ResultInfoErrorText(string.Empty, "GetListOfWizards() 001 deviceAccess == null"));
                    }
                    DeviceAccess deviceAccess = (ZenmeTro.DeviceAccess)deviceAccessIDF;

                    BrowserForm browserForm = new BrowserForm(ref deviceAccess);
                    browserForm.SetDeviceAsReadOnly( deviceAccessIDF.IsDeviceReadOnly() );
                    browserForm.SetClientLevel((int)clientInstallLevel);

                    CompatibleWizardCollection wizardCollection = new CompatibleWizardCollection();
                    int nRet = browserForm.GetCompatibleWizards((int)hostApp, ref wizardCollection, false);
                    if (nRet != 0)
                    {
                        return new ResultInfo(false, new ResultInfoErrorText(string.Empty, "GetListOfWizards() 002 nRet = " + nRet));
                    }
                    foreach (Object o in wizardCollection)
                    {
                        GalroLia.CompatibleWizard wizard = (GalroLia.CompatibleWizard)o;
                        wizards.Add(new CompatibleWizard(wizard));
                    }
                    return ResultInfo.GetSuccessResult();
                }
            }
            catch (Exception exc)
            {
                return new ResultInfo(false, new ResultInfoErrorText(exc.ToString(), "GetListOfWizards() 003 " + exc.StackTrace));
            }
        }

        /// <summary>
        /// Routes through the ListWizards overload that takes udcHost, converting the host type to
        /// eClientApp; all results and exceptions are discarded.
        /// </summary>
        public void LaunchWizardBrowser(
            IWin32Window ownerWindow, 
            Module module, 
            UdcHostAppType hostApp,
            IUDCHost udcHost)
        {
            try
            {
                CompatibleWizard wizard;
                int nWizardReturn;

                this.ListWizards(ownerWindow, module, (eClientApp)hostApp, udcHost, ClientLevelFlags.Full, true, out wizard, out nWizardReturn);
            }
            catch
            {
            }
        }

        /// <summary>
        /// As in the base GetDiagramsForm, the device access is left undisposed because the
        /// returned form is built on it; on failure diagramForm stays null.
        /// </summary>
        public ResultInfo GetDiagramsForm(Module module, UdcHostAppType hostApp, out System.Windows.Forms.Form diagramForm, IUDCHost udcHost)
        {
            diagramForm = null;

            try
            {
                DeviceAccessIDF deviceAccessIDF = DeviceAccessIDF.CreateInstance(module, hostApp, udcHost);

                if (deviceAccessIDF == null)
                {
                    return new ResultInfo(false, new ResultInfoErrorText(
                        string.Empty, 
                        "LaunchDiagrams() 001 deviceAccess == null"));
                }

                diagramForm = new DiagramForm(deviceAccessIDF);

                return ResultInfo.GetSuccessResult();
            }
            catch(Exception exc)
            {
                return new ResultInfo(
                    false, 
                    new ResultInfoErrorText(
                        exc.ToString(), 
                        "LaunchDiagrams() 003 " + exc.StackTrace));
            }
        }
        #endregion // Implement IWizardBrowser2
    }
}
