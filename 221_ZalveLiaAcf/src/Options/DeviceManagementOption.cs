/*
 * Stores the Visual Studio options page setting that decides whether to build before a download.
 * All instances share one value through the static Instance: the DownloadOption getter reads it,
 * and the setter writes both the current object and Instance. As a result, the page object Visual
 * Studio creates and code using Instance see the same choice. The Get and Set choice methods call
 * Initialize first, and the setter persists a changed value as text under the user settings
 * registry root. Loading and saving go through the DialogPage base.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using EnvDTE;
using ZalveLia.Acf.Core.Shell;
using Microsoft.VisualStudio.Shell;

namespace ZalveLia.Acf.Options
{
    /// <summary>
    /// These attributes expose the page to COM under a fixed GUID with a dual class interface.
    /// </summary>
    [Guid("72D6C22C-903A-42a5-846C-6F5E94C5078D")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class DeviceManagementOption : DialogPage
    {
        public const string CategoryName = "Projects";
        public const string PageName = "Device Management";
        private bool _isInitialized;


        /// <summary>
        /// The values 0 to 2 are explicit, but WriteValue stores the name produced by ToString,
        /// such as "NeverBuild", not the number.
        /// </summary>
        public enum OnDownloadChoice
        {
            AlwaysBuild = 0,
            PromptToBuild = 1,
            NeverBuild = 2
        }

        public static DeviceManagementOption Instance = new DeviceManagementOption();

        private OnDownloadChoice _DownloadOption = OnDownloadChoice.PromptToBuild;

        public DeviceManagementOption()
        {

        }

        public OnDownloadChoice GetDownloadOptionChoice()
        {
            Initialize();
            return DownloadOption;
        }

        public void SetDownloadOptionChoice(OnDownloadChoice value)
        {
            Initialize();
            // The registry is written only on change, so setting PromptToBuild when it is already
            // PromptToBuild touches nothing.
            if (DownloadOption != value)
            {
                DownloadOption = value;
                WriteValue("DownloadOption", value.ToString());
            }
        }

        private static void WriteValue(string registryKey, string value)
        {
            try
            {
                // The path is the user settings root, then DialogPage, then a subkey named after
                // this class's full type name, which is created when missing. If the root or the
                // DialogPage key cannot be opened, nothing is written.
                using (var key = VSRegistry.RegistryRoot(Microsoft.VisualStudio.Shell.Interop.__VsLocalRegistryType.RegType_UserSettings))
                {
                    if (key != null)
                    {
                        using (var dialogPageKey = key.OpenSubKey("DialogPage", true))
                        {
                            if (dialogPageKey != null)
                            {
                                var registryOptionKey = dialogPageKey.OpenSubKey("ZalveLia.Acf.Options.DeviceManagementOption", true);
                                if (registryOptionKey == null)
                                {
                                    registryOptionKey = dialogPageKey.CreateSubKey("ZalveLia.Acf.Options.DeviceManagementOption");
                                }
                                if (registryOptionKey != null)
                                {
                                    registryOptionKey.SetValue(registryKey, value, Microsoft.Win32.RegistryValueKind.String);
                                }
                            }
                        }
                    }
                }
            }
            catch (ArgumentNullException)
            {
                // Silent exception in case the registry key cannot be set
            }
            catch (System.Security.SecurityException)
            {
                // Silent exception in case the registry key cannot be accessed
            }
            catch (ArgumentException)
            {
                // Silent exception in case the registry key cannot be read
            }
            catch (ObjectDisposedException)
            {
                // Silent exception in case the registry key cannot be read
            }
            catch (UnauthorizedAccessException)
            {
                // Silent exception in case the registry key cannot be read
            }
            catch (System.IO.IOException)
            {
                // Silent exception in case the registry seems corrupted
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031")]
        public void Initialize()
        {
            if (!_isInitialized)
            {
                // The flag is set before the attempt, so a failed lookup is not retried on later
                // calls.
                _isInitialized = true;

                try
                {
                    // Fetches the DTE automation object and indexes its Properties by this page's
                    // category and name. Any exception is reported through the UI shell when that
                    // service exists.
                    var dte = (DTE)Package.GetGlobalService(typeof(DTE));
                    if (dte != null)
                    {
                        //read current value of properties we are interested in
                        var dtePropertyUsedForInitializationPurpose = dte.Properties[CategoryName, PageName];
                    }
                }
                catch (Exception ex)
                {
                    var uiShell = Package.GetGlobalService(typeof(SAcfUIShell)) as IAcfUIShell;
                    if (uiShell != null)
                    {
                        uiShell.ReportError("ACF.Vsx DeviceManagementOption",
                                            ex,
                                            GetType(),
                                            string.Empty);
                    }
                }
            }
        }

        public OnDownloadChoice DownloadOption
        {
            get { return Instance._DownloadOption; }
            // Writing both fields keeps this object and the shared Instance in step. When this
            // object is Instance, both lines set the same field.
            set
            {
                _DownloadOption = value;
                Instance._DownloadOption = value;
            }
        }

        public override void LoadSettingsFromStorage()
        {
            var opt = Instance;
            // Instance is taken first. After the base load, the value DownloadOption returns,
            // which is read from Instance, is written back through Instance's setter.
            base.LoadSettingsFromStorage();
            opt.DownloadOption = DownloadOption;
        }

        public override void SaveSettingsToStorage()
        {
            base.SaveSettingsToStorage();
        }
    }
}
