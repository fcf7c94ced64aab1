using System.Collections.Generic;
using System.IO;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.AddIns.NameDescription;
using LORLEVEX.Model.Core.UseComm;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using System.Xml;
using System.Globalization;
using System.Linq;
using LORLEVEX.Model.StdDrive.DeviceInfo;

namespace LORLEVEX.Model.StdDrive.Node
{
    /// <summary>
    /// An abstract implementation of the IStdDriveNodeUtility interface.
    /// </summary>
    public abstract class StdDriveNodeUtility : IStdDriveNodeUtility
    {
        #region Create Methods

        /// <summary>
        /// Initialize the Node Utility from the catalog XML node.
        /// </summary>
        /// <param name="catalogData">Catalog data for the node.</param>
        public abstract void Initialize(XmlNode catalogData);

        #endregion

        #region INodeUtility Implementation

        /// <summary>
        /// Gets the description of the module node
        /// </summary>
        /// <param name="module">The module to describe.</param>
        /// <returns>String containing the description of the module</returns>
        public string GetDescription(IModule module)
        {
            return GetDescription(module, true);
        }

        /// <summary>
        /// Get the description of the module node from ID.
        /// </summary>
        /// <param name="id">ID to describe.</param>
        /// <returns>Node description.</returns>
        public string GetDescription(ModuleId id)
        {
            // IDs that are not DraroVioId get an empty description rather than an exception.
            return (id is DraroVioId) ? GetDescription((DraroVioId)id, true) : string.Empty;
        }

        /// <summary>
        /// Gets an image for the module node
        /// </summary>
        /// <param name="module">The module to get an image for.</param>
        /// <returns>An image for the node</returns>
        public System.Drawing.Image GetImage(IModule module)
        {
            Guard.ArgumentNotNull(module, "module");
            // Throws if the module has no IStdDriveDeviceInfoClass data; no fallback to the
            // catalog image is tried.
            return module.Data.GetValue<IStdDriveDeviceInfoClass>().Image;
        }

        /// <summary>
        /// Gets an image for the given module ID from the catalog image folder.
        /// </summary>
        /// <param name="id">The ID to get an image for.</param>
        /// <returns>An image for the ID, or null if none was found.</returns>
        public virtual System.Drawing.Image GetImage(ModuleId id)
        {
            try
            {
                // A cast failure for a non-DraroVioId is caught below and yields null.
                DraroVioId dpiId = (DraroVioId)id;

        		string imagePath = ObjectCatalog.Default.BasePath + "T3\\Images\\";

                // A missing image folder returns null without logging.
                if (!Directory.Exists(imagePath))
                {
                    return null;
                }

                // File names are tried from most to least specific. For brand 0x01, family 0x22,
                // custom 0x0345, config 0x07 the order is 0122034507.gif, 01220345.gif, 0122.gif,
                // then 01.gif. Invariant culture keeps the hex names the same on every machine.
                string newFileName = string.Format(
                    CultureInfo.InvariantCulture,
                    "{0:X2}{1:X2}{2:X4}{3:X2}.gif",
                    (byte)dpiId.BrandCode,
                    dpiId.FamilyCode,
                    dpiId.CustomCode,
                    dpiId.ConfigCode);
                FileInfo file = new FileInfo(imagePath + newFileName);
                if (file.Exists)
                {
                    // Image.FromFile keeps the file open for the image's lifetime.
                    return System.Drawing.Image.FromFile(file.FullName);
                }

                newFileName = string.Format(
                    CultureInfo.InvariantCulture,
                    "{0:X2}{1:X2}{2:X4}.gif",
                    (byte)dpiId.BrandCode,
                    dpiId.FamilyCode,
                    dpiId.CustomCode);
                file = new FileInfo(imagePath + newFileName);
                if (file.Exists)
                {
                    return System.Drawing.Image.FromFile(file.FullName);
                }

                newFileName = string.Format(
                    CultureInfo.InvariantCulture,
                    "{0:X2}{1:X2}.gif",
                    (byte)dpiId.BrandCode,
                    dpiId.FamilyCode);
                file = new FileInfo(imagePath + newFileName);
                if (file.Exists)
                {
                    return System.Drawing.Image.FromFile(file.FullName);
                }

                newFileName = string.Format(
                    CultureInfo.InvariantCulture,
                    "{0:X2}.gif",
                    (byte)dpiId.BrandCode);
                file = new FileInfo(imagePath + newFileName);
                if (file.Exists)
                {
                    return System.Drawing.Image.FromFile(file.FullName);
                }
            }
            catch (System.Exception exc)
            {
                // Any failure, including a bad cast or unreadable image, is logged and ends the
                // search with null.
                Logger.Instance.Error("Unexpected exception: GetImage", exc);
            }

            return null;
        }

        #endregion

        #region IStdDriveNodeUtility Implementation

        /// <summary>
        /// Gets the module name.
        /// </summary>
        /// <param name="port">The port.</param>
        /// <returns></returns>
        public string GetModuleName(IModule port)
        {
            // A non-empty device name, including one still pending, wins over the generated
            // description.
            if (port.Data.TryGetValue(out INameDescriptionClass nameDesc))
            {
                string name = nameDesc.DeviceName.GetDataOrPendingText();
                if (name.HasContent())
                {
                    return name;
                }
            }

            // Falls back to the description with the rating included.
            return GetDescription(port);
        }

        /// <summary>
        /// Gets the proper ID
        /// </summary>
        /// <param name="id">ID to get proper id of</param>
        /// <returns></returns>
        public abstract ModuleId GetProperId(ModuleId id);

        /// <summary>
        /// Gets a list of new power supplies in the device catalog
        /// </summary>
        /// <returns></returns>
        public abstract IList<INewDeviceData> GetNewNodes();

        /// <summary>
        /// Gets the TELVEVIO Standard Drive ID for the power supply that has a populated database. Approximate match.
        /// </summary>
        /// <param name="id">ID of the TELVEVIO Standard Drive to get an existing database item for.</param>
        /// <param name="idWithDatabase">OUT - ID with existing Database of the TELVEVIO Standard Drive.</param>
        /// <returns>True if a database was found; otherwise false.</returns>
        public abstract bool TryGetApproxExistingDb(DraroVioId id, out DraroVioId idWithDatabase);


        /// <summary>
        /// Gets the description of the module node
        /// </summary>
        /// <param name="port">The port to describe.</param>
        /// <param name="includeRating">Whehter the drive needs to include the power supply rating in the description</param>
        /// <returns>String containing the description of the module</returns>
        public abstract string GetDescription(IModule port, bool includeRating);

        /// <summary>
        /// Gets the description of the module node
        /// </summary>
        /// <param name="id">The id to describe.</param>
        /// <param name="includeRating">Whehter the drive needs to include the power supply rating in the description</param>
        /// <returns>String containing the description of the module</returns>
        public abstract string GetDescription(DraroVioId id, bool includeRating);
        public abstract string GetCatalogDescription(DraroVioId id, bool includeRating);

        /// <summary>
        /// This creates language databases for the different languages specified by streaming DPI catalog numbers to the drive.
        /// This is currently only functional on a TCP/IP connection.
        /// </summary>
        /// <param name="token">Task token for the operation.</param>
        /// <param name="connection">Connection that should be used for the database creation.</param>
        /// <param name="langs">Languages that should be requested.</param>
        /// <param name="forceRecreate">True if the tool should delete any existing databases before generating new ones.</param>
        public abstract void CreateLanguageDbs(
            TaskToken token,
            IConnection connection,
            IList<StdDriveLanguage> langs,
            bool forceRecreate);

        /// <summary>
        /// Returns true if the ID passed in has multiple options for the configuration code.
        /// </summary>
        /// <param name="id">ID of the drive in question.</param>
        /// <returns>True if the ID has multiple options for the configuration code; false if it does not. </returns>
        public abstract bool IdHasMultipleConfigCodes(DraroVioId id);

        /// <summary>
        /// Checks to see whether the two different Ids are compatible.
        /// </summary>
        /// <param name="moduleId1">First module ID to compare against.</param>
        /// <param name="moduleId2">Second module ID to compare against.</param>
        /// <returns>True if compatible; false if not or if the two nodes are not Std Drive Node type ID's.</returns>
        public abstract bool AreIdsCompatible(ModuleId moduleId1, ModuleId moduleId2);

        #endregion

        #region Statics

        /// <summary>
        /// Call to create the language databases on a drive over the network.
        /// </summary>
        /// <param name="token">Task token for the operation.</param>
        /// <param name="connection">Connection for the network communications.</param>
        /// <param name="langs">Language requested for the databasess.</param>
        /// <param name="forceRecreate">Flag that determines whether the drive should be cleared before creating additional databases.</param>
        public static void CreateLanguageDatabases(
            TaskToken token,
            IConnection connection,
            IList<StdDriveLanguage> langs,
            bool forceRecreate)
        {
            // Get the ID for streaming.
            CommNodeCreator idCreator = new CommNodeCreator();
            ModuleId id;
            // Determines the drive's ID from the live connection; ThrowIfEnding aborts if the
            // token has been cancelled or the lookup failed.
            idCreator.SetPrimaryConnectionType(connection, out id).ThrowIfEnding(token);

            // Get the utility and the utility object for the ID.
            IStdDriveNodeUtility utility = (IStdDriveNodeUtility)ObjectCatalog.Default.GetNodeUtility(id).GetIfValid(token);

            // Create the databases.
            utility.CreateLanguageDbs(token, connection, langs, forceRecreate);
        }

        /// <summary>
        /// Get a list of items from another list which were validated.  If item was not validated, its prior
        /// arrangement will be used.  If index to evaluate was not validated, it will be included anyway.
        /// </summary>
        /// <typeparam name="T">Type of items in list.</typeparam>
        /// <param name="originalList">Original list of the data.</param>
        /// <param name="validatedList">Validated list of results to use.</param>
        /// <param name="currentArrangementIndex">Current arrangement index to use for items we need to retain in freeform.</param>
        /// <returns>Subset of items whose arrangement could be changed to the new value.</returns>
        public static List<T> GetListFromValidated<T>(List<T> originalList, List<ValidateResponse<FullPortArrangement>> validatedList, int currentArrangementIndex)
            where T : IArrangementData
        {
            List<T> items = new List<T>();

            // Need to check each original item with a validated item pulled from the precedence data
            // for changing the arrangements.
            for (int i = 0; i < originalList.Count; i++)
            {
                // validatedList must be at least as long as originalList and in the same order;
                // index i of one describes index i of the other.
                ValidateResponse<FullPortArrangement> valResult = validatedList[i];
                T item = originalList[i];

                // If the item was successful, update the data and include the item in the list.
                if (valResult.Result.IsSuccess())
                {
                    // Items are changed in place, so the caller's originals receive the validated
                    // arrangement too.
                    item.Arrangement = valResult.Data;
                    items.Add(item);
                }

                // Otherwise, if we want to try to change the item anyway, include it.
                else if (i == currentArrangementIndex)
                {
                    // The item at currentArrangementIndex is kept even when validation failed,
                    // with its arrangement left unchanged; other failed items are dropped.
                    items.Add(item);
                }
            }

            return items;
        }

        #endregion
    }
}
