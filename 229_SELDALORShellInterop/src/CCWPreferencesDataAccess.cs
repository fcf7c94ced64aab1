/*
 * Exposes the preferences to add-ons as static properties, each backed by a short-lived
 * preferences dialog page. Every getter asks CCWPreferencesDialogUtility.GetPreferencesDialog for
 * a page, reads one of its properties and disposes the page when the using block ends. Every
 * setter assigns the page property, then calls SaveSettingsToStorage, then disposes the page. No
 * state is kept in this class between calls, so each access goes back to the page afresh.
 */
using System.Windows.Forms;

namespace SELDALOR.ShellInterop
{
    /// <summary>CCW Preferences Data Access assembly to be exposed to Add-Ons</summary>
    public static class CCWPreferencesDataAccess
    {
        /// <summary>
        /// Latest firmware revision data access.
        /// </summary>
        public static bool LatestFirmwareRevision
        {
            get
            {
                // The value is copied out of the page before the using block disposes it; a bool
                // is a value type, so the result stays valid after disposal.
                using (var preferencesDialog = CCWPreferencesDialogUtility.GetPreferencesDialog())
                {
                    return preferencesDialog.LatestFirmwareRevision;
                }
            }
            set
            {
                using (var preferencesDialog = CCWPreferencesDialogUtility.GetPreferencesDialog())
                {
                    // On the page LatestFirmwareRevision is a plain auto-property, so only the
                    // following SaveSettingsToStorage carries the new value beyond this page
                    // instance.
                    preferencesDialog.LatestFirmwareRevision = value;
                    // The save must follow the assignment; saving first would persist the old
                    // value, and the page is disposed right after.
                    preferencesDialog.SaveSettingsToStorage();
                }
            }
        }

        /// <summary>
        /// Default project folder path
        /// </summary>
        public static string DefaultProjectFolder
        {
            get
            {
                using (var preferencesDialog = CCWPreferencesDialogUtility.GetPreferencesDialog())
                {
                    // On the page this path is loaded from AppRegUtils the first time it is read,
                    // while its cached field is still null.
                    return preferencesDialog.DefaultProjectFolder;
                }
            }
            set
            {
                using (var preferencesDialog = CCWPreferencesDialogUtility.GetPreferencesDialog())
                {
                    // On the page this setter passes the value through ReplaceSpecialFolder and
                    // writes the result to AppRegUtils, so the stored path can differ from the
                    // value given here.
                    preferencesDialog.DefaultProjectFolder = value;
                    preferencesDialog.SaveSettingsToStorage();
                }
            }
        }

        /// <summary>
        /// Specifies if the start page is to be shown.
        /// </summary>
        public static bool ShowQuickStart
        {
            get
            {
                using (var preferencesDialog = CCWPreferencesDialogUtility.GetPreferencesDialog())
                {
                    // ShowQuickStart reads and writes the page's ShowStartPage, which the page
                    // constructor sets to true.
                    return preferencesDialog.ShowStartPage;
                }
            }
            set
            {
                using (var preferencesDialog = CCWPreferencesDialogUtility.GetPreferencesDialog())
                {
                    preferencesDialog.ShowStartPage = value;
                    preferencesDialog.SaveSettingsToStorage();
                }
            }
        }

        /// <summary>
        /// Should device graphics be displayed in CCW
        /// </summary>
        public static bool ShowDeviceGraphics
        {
            get
            {
                using (var preferencesDialog = CCWPreferencesDialogUtility.GetPreferencesDialog())
                {
                    // The page constructor gives ShowDeviceGraphics no value, so a page built
                    // without loading settings reports false.
                    return preferencesDialog.ShowDeviceGraphics;
                }
            }
            set
            {
                using (var preferencesDialog = CCWPreferencesDialogUtility.GetPreferencesDialog())
                {
                    preferencesDialog.ShowDeviceGraphics = value;
                    preferencesDialog.SaveSettingsToStorage();
                }
            }
        }

        /// <summary>Upload Datalog files to Project Path data access</summary>
        public static bool UploadDatalogFilesToProject
        {
            get
            {
                using (var preferencesDialog = CCWPreferencesDialogUtility.GetPreferencesDialog())
                {
                    // On the page this getter rereads AppRegUtils on every call, so the result
                    // reflects that store rather than a cached field.
                    return preferencesDialog.UploadDatalogFilesToProject;
                }
            }
            set
            {
                using (var preferencesDialog = CCWPreferencesDialogUtility.GetPreferencesDialog())
                {
                    // The page setter writes AppRegUtils at once, before SaveSettingsToStorage
                    // runs.
                    preferencesDialog.UploadDatalogFilesToProject = value;
                    preferencesDialog.SaveSettingsToStorage();
                }
            }
        }

        /// <summary>
        /// Path datalog files to custom folder
        /// </summary>
        public static string DatalogFolderPath
        {
            get
            {
                using (var preferencesDialog = CCWPreferencesDialogUtility.GetPreferencesDialog())
                {
                    // Read through the page's lazily loaded cache, which is filled from
                    // AppRegUtils when still null.
                    return preferencesDialog.DatalogFolderPath;
                }
            }
            set
            {
                using (var preferencesDialog = CCWPreferencesDialogUtility.GetPreferencesDialog())
                {
                    // As with DefaultProjectFolder, the page normalizes the path with
                    // ReplaceSpecialFolder and stores it in AppRegUtils.
                    preferencesDialog.DatalogFolderPath = value;
                    preferencesDialog.SaveSettingsToStorage();
                }
            }
        }

        /// <summary>
        /// Upload recipe files to Project Path data access
        /// </summary>
        public static bool UploadReceipeFilesToProject
        {
            get
            {
                using (var preferencesDialog = CCWPreferencesDialogUtility.GetPreferencesDialog())
                {
                    // Like the datalog flag, the page rereads this one from AppRegUtils on each
                    // get.
                    return preferencesDialog.UploadReceipeFilesToProject;
                }
            }
            set
            {
                using (var preferencesDialog = CCWPreferencesDialogUtility.GetPreferencesDialog())
                {
                    preferencesDialog.UploadReceipeFilesToProject = value;
                    preferencesDialog.SaveSettingsToStorage();
                }
            }
        }

        /// <summary>
        /// Path recipe files to custom folder
        /// </summary>
        public static string RecipeFolderPath
        {
            get
            {
                using (var preferencesDialog = CCWPreferencesDialogUtility.GetPreferencesDialog())
                {
                    // Read through the page's cache, filled from AppRegUtils when null.
                    return preferencesDialog.RecipeFolderPath;
                }
            }
            set
            {
                using (var preferencesDialog = CCWPreferencesDialogUtility.GetPreferencesDialog())
                {
                    // The page normalizes this path with ReplaceSpecialFolder before storing it in
                    // AppRegUtils.
                    preferencesDialog.RecipeFolderPath = value;
                    preferencesDialog.SaveSettingsToStorage();
                }
            }
        }

        /// <summary>
        /// Getter and setter for Automatic Reference Update
        /// </summary>
        public static bool AutomaticReferenceUpdate
        {
            get
            {
                using (var preferencesDialog = CCWPreferencesDialogUtility.GetPreferencesDialog())
                {
                    // The page constructor sets AutomaticReferenceUpdate to true, and no
                    // AppRegUtils store backs it.
                    return preferencesDialog.AutomaticReferenceUpdate;
                }
            }
            set
            {
                using (var preferencesDialog = CCWPreferencesDialogUtility.GetPreferencesDialog())
                {
                    preferencesDialog.AutomaticReferenceUpdate = value;
                    preferencesDialog.SaveSettingsToStorage();
                }
            }
        }
    }
}
