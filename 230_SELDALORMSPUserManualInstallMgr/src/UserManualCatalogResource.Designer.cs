namespace SELDALOR.MSP.UserManualInstallMgr {
    /// <summary>
    /// The help-menu path (levels separated by ";") under which a culture's user manuals of
    /// plug-in and expansion modules are listed.
    /// </summary>
    internal class UserManualCatalogResource {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("SELDALOR.MSP.UserManualInstallMgr.UserManualCatalogResource", typeof(UserManualCatalogResource).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static string EnMenuCatalogPlugIn {
            get { return ResourceManager.GetString("EnMenuCatalogPlugIn", Culture); }
        }

        internal static string DeMenuCatalogPlugIn {
            get { return ResourceManager.GetString("DeMenuCatalogPlugIn", Culture); }
        }

        internal static string EsMenuCatalogPlugIn {
            get { return ResourceManager.GetString("EsMenuCatalogPlugIn", Culture); }
        }

        internal static string ItMenuCatalogPlugIn {
            get { return ResourceManager.GetString("ItMenuCatalogPlugIn", Culture); }
        }

        internal static string FrMenuCatalogPlugIn {
            get { return ResourceManager.GetString("FrMenuCatalogPlugIn", Culture); }
        }

        internal static string ZhMenuCatalogPlugIn {
            get { return ResourceManager.GetString("ZhMenuCatalogPlugIn", Culture); }
        }

        internal static string PtMenuCatalogPlugIn {
            get { return ResourceManager.GetString("PtMenuCatalogPlugIn", Culture); }
        }

        internal static string EnMenuCatalogExp {
            get { return ResourceManager.GetString("EnMenuCatalogExp", Culture); }
        }

        internal static string DeMenuCatalogExp {
            get { return ResourceManager.GetString("DeMenuCatalogExp", Culture); }
        }

        internal static string EsMenuCatalogExp {
            get { return ResourceManager.GetString("EsMenuCatalogExp", Culture); }
        }

        internal static string ItMenuCatalogExp {
            get { return ResourceManager.GetString("ItMenuCatalogExp", Culture); }
        }

        internal static string FrMenuCatalogExp {
            get { return ResourceManager.GetString("FrMenuCatalogExp", Culture); }
        }

        internal static string ZhMenuCatalogExp {
            get { return ResourceManager.GetString("ZhMenuCatalogExp", Culture); }
        }
    }
}
