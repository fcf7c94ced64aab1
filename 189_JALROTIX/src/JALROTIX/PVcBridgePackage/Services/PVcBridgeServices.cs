using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PVcBridgePackage.Interfaces;
using JALROTIX.CommonLibrary.Designtime.Events;
using JALROTIX.CommonLibrary.Runtime;
using JALROTIX.CommonLibrary.Runtime.AlarmManager;
using JALROTIX.CommonLibrary.Runtime.LocaleManager;
using JALROTIX.CommonLibrary.Runtime.RecipeManager;
using JALROTIX.CommonLibrary.Runtime.SecurityManager;
using JALROTIX.CommonLibrary.Runtime.SettingsManager;
using JALROTIX.CommonLibrary.Runtime.TagManager;
using JALROTIX.PVcBridgePackage.Interfaces;
using JALROTIX.PVcBridgePackage.Interfaces.PanelDevices;
using JALROTIX.PVcBridgePackage.Interfaces.PVcApplicationManager;
using JALROTIX.PVcBridgePackage.Interfaces.PVcEventPublisher;
using JALROTIX.PVcBridgePackage.Interfaces.PVcRecipeManager;
using JALROTIX.PVcBridgePackage.Interfaces.PVcScreenManager;
using JALROTIX.PVcBridgePackage.Interfaces.PVcSecurityManager;
using JALROTIX.PVcBridgePackage.Interfaces.PVcSystemInfo;
using JALROTIX.PVcBridgePackage.Interfaces.PVcTagManager;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;
using JALROTIX.PVcGlobalDataService.Interfaces;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace JALROTIX.PVcBridgePackage.Services
{
    public partial class PVcBridgeServices :
        IPVcSettingsManager,
        IPVcRecipeManager,
        IPVcAlarmManager, IPVcSystemInfo, IPVcPanelDevices, IPVcLocaleManager, IPVcEventPublisher, IPVcTagManager, IPVcScreenManager,
        IPVcSecurityManager, IPVcCommunicationManager, IPVcApplicationManager, SPVcBridgeServices
    {
        #region IPVcLocaleManager Members

        public bool GetTextRecords(List<int> ids, out List<TextRecord> textRecords)
        {
            bool success = false;

            textRecords = new List<TextRecord>();

            try
            {
                string devPath = string.Concat("/Applications/", m_AppId.ToString(CultureInfo.InvariantCulture),
                    "/TextManager/TextRecords");

                List<Device> devices;

                // A null id list means read every text record the bridge enumerates; an empty list
                // is not null and sends an empty device list instead.
                if (ids == null)
                {
                    if (!EnumDevices(devPath, out devices))
                    {
                        return false;
                    }
                }
                else
                {
                    devices = new List<Device>();
                    foreach (var id in ids)
                    {
                        // Each requested id becomes a device entry of the text record type, so the
                        // block read can address records without enumerating them first.
                        devices.Add(new Device(id, "IMvTextRecord"));
                    }
                }

                // The order of names here fixes the order of values in each result row: index 0 is
                // the location type and index 1 is the text, as read further down.
                List<string> propNames = new List<string>();
                string propName;

                // Text Type
                GetRuntimePropName(typeof(TextRecord), "TextLocType", out propName);
                propNames.Add(propName);

                // Text
                GetRuntimePropName(typeof(TextRecord), "Text", out propName);
                propNames.Add(propName);

                string response;

                if (GetPropertyBlock(devPath, devices, propNames, out response) && !IsResponseError(response))
                {
                    var hResult = JObject.Parse(response);

                    var valBlock = (JArray) hResult["valBlock"];

                    for (int index = 0; index < valBlock.Count; index++)
                    {
                        var textRecord = new TextRecord();

                        JArray hResultValue = (JArray) valBlock[index];

                        // Results are matched to devices by position, so valBlock must come back
                        // in the same order as the devices list that was sent; entry N belongs to
                        // devices[N].
                        textRecord.Id = devices[index].Id;

                        int textLocTypeInt = (int) hResultValue[0];
                        textRecord.TextLocType = (EnumTextLocationType) textLocTypeInt;

                        textRecord.Text = (string) hResultValue[1];

                        textRecords.Add(textRecord);
                    }

                    success = true;
                }
            }
            catch (Exception)
            {
            }

            // Any failure, including an exception partway through the loop, empties the list so
            // callers never get a partial set alongside a false return.
            if (!success)
            {
                textRecords.Clear();
            }

            return success;
        }

        public bool SetTextString(int id, string textString)
        {
            string propPath = string.Concat("/Applications/", m_AppId.ToString(CultureInfo.InvariantCulture),
                "/TextManager/TextRecords/", id.ToString(CultureInfo.InvariantCulture));

            string propName = "TextString";

            bool success = SetProperty(propPath, propName, textString);
            if (!success)
            {
                return false;
            }

            // If we're setting the application language we need to fire text event

            if (m_AppLanguage == m_LanguageFilter)
            {
                m_PVcLocaleManagerEventPublisher.FireAppLanguageTextChangedEvent();
            }

            return true;
        }

        public bool SetTextProperty(int id, string rtPropName, object value)
        {
            string propPath = string.Concat("/Applications/", m_AppId.ToString(CultureInfo.InvariantCulture),
                "/TextManager/TextRecords/", id.ToString(CultureInfo.InvariantCulture));

            bool success = SetProperty(propPath, rtPropName, value);
            if (!success)
            {
                return false;
            }

            // If we're setting the application language we need to fire text event

            if (m_AppLanguage == m_LanguageFilter)
            {
                m_PVcLocaleManagerEventPublisher.FireAppLanguageTextChangedEvent();
            }

            return true;
        }

        public void GetTextProperty(int id, string rtPropName, out object value)
        {
            string propPath = string.Concat("/Applications/", m_AppId.ToString(CultureInfo.InvariantCulture),
                "/TextManager/TextRecords/", id.ToString(CultureInfo.InvariantCulture));

            GetProperty(propPath, rtPropName, out value);
        }

        /// <summary>
        /// Defaults to English when the read fails or returns null; the cache is only updated on a
        /// successful non-null read.
        /// </summary>
        public bool GetApplicationLanguage(out EnumLanguage language)
        {
            bool success;

            language = EnumLanguage.ENGLISH_UNITED_STATES;

            try
            {
                // Call our GetProperty
                string devPath = string.Concat("/Applications/", m_AppId.ToString(CultureInfo.InvariantCulture));

                string propName = ("Locale");

                object value;

                success = GetProperty(devPath, propName, out value);

                if (success && value != null)
                {
                    // The runtime returns the locale as a number, cast straight to the enum
                    // without a range check.
                    language = (EnumLanguage) Convert.ToInt32(value);

                    // Cache the language (used in set app text)
                    m_AppLanguage = language;
                }
            }
            catch (Exception)
            {
                success = false;
            }

            return success;
        }

        public bool SetApplicationLanguage(EnumLanguage language)
        {
            string devPath = string.Concat("/Applications/", m_AppId.ToString(CultureInfo.InvariantCulture));
            string propName = "Locale";

            // The cache and the change event are updated only after the runtime accepts the new
            // locale, so a failed write leaves both as they were.
            bool success = SetProperty(devPath, propName, language);
            if (!success)
            {
                return false;
            }

            // Cache the app language (for text)

            m_AppLanguage = language;

            m_PVcLocaleManagerEventPublisher.FireAppLanguageChangedEvent();

            return true;
        }

        #endregion IPVcLocaleManager Members

        #region IPVCRecipeManager Members

        /// <summary>
        /// Adds a new product; the runtime assigns the id, which is taken from the first entry of
        /// the returned device list.
        /// </summary>
        bool IPVcRecipeManager.CreateRecipe(out int recipeId)
        {
            bool success = false;
            recipeId = 0;

            try
            {
                // Build our device path
                string devPath = string.Concat(
                    "/Applications/",
                    m_AppId.ToString(CultureInfo.InvariantCulture),
                    "/RecipeManager/Products");

                // Bridge doesn't map to any properties for recipe manager

                string propValues = "[null, null]";

                string response = m_LocalSvc.SendBridgeCommand(devPath, CMD_ADD, propValues, REQ_POST);

                if (!IsResponseError(response))
                {
                    JObject resp = JObject.Parse(response);

                    // There is only a single instance of recipe for add recipe

                    recipeId = (int) resp.SelectToken("devices[0].devId");

                    success = true;

                    // Adding, removing or restructuring recipe objects marks the application
                    // invalid so it is rebuilt before running; property edits through SetProperty
                    // do not do this here.
                    SetApplicationInvalid();
                }
            }
            catch (Exception)
            {
                // ignored
            }

            return success;
        }

        bool IPVcRecipeManager.GetRecipeCount(out int recipeCount)
        {
            bool success = false;
            recipeCount = 0;

            try
            {
                // Build our device path
                string devPath = string.Concat(
                    "/Applications/",
                    m_AppId.ToString(CultureInfo.InvariantCulture),
                    "/RecipeManager/Products");

                // Bridge doesn't map to any properties for recipe manager

                string propValues = "[null, null]";

                string response = m_LocalSvc.SendBridgeCommand(devPath, CMD_ENUM, propValues, REQ_POST);

                if (!IsResponseError(response))
                {
                    JObject resp = JObject.Parse(response);

                    // We expect only one result here (EndIndex indicates number of devices found)

                    recipeCount = (int) resp.SelectToken("endIndex");

                    success = true;
                }
            }
            catch (Exception)
            {
                // ignored
            }

            return success;
        }

        /// <summary>
        /// Returns false with an empty list if any single recipe fails to read; with zero recipes
        /// found success stays false even though nothing went wrong.
        /// </summary>
        bool IPVcRecipeManager.GetRecipes(out List<Recipe> recipes)
        {
            bool success = false;
            recipes = new List<Recipe>();

            try
            {
                // First enum recipes

                string devPath = string.Concat(
                    "/Applications/",
                    m_AppId.ToString(CultureInfo.InvariantCulture),
                    "/RecipeManager/Products");

                // Bridge doesn't map to any properties for recipe manager

                string propValues = "[null, null]";

                string response = m_LocalSvc.SendBridgeCommand(devPath, CMD_ENUM, propValues, REQ_POST);

                // If there's an error here it's likely a bad device path or non existent device, cannot continue

                if (!IsResponseError(response))
                {
                    JObject resp = JObject.Parse(response);

                    int endIndex = (int) resp.SelectToken("endIndex");

                    for (int index = 0; index < endIndex; index++)
                    {
                        // Process each found know we know devices we can query for properties
                        int foundId = (int) resp.SelectToken(string.Concat("devices[", index.ToString(CultureInfo.InvariantCulture), "].devId"));

                        // Add the id to the device path to collect all info on the object

                        devPath = string.Concat(
                            "/Applications/",
                            m_AppId.ToString(CultureInfo.InvariantCulture),
                            "/RecipeManager/Products/",
                            foundId.ToString(CultureInfo.InvariantCulture));

                        // Create our recipe then populate

                        Recipe recipe;

                        // This method uses reflection to parse an object type and automatically populate props

                        success = GetProperties(devPath, out recipe);

                        // Any failure is considered a bad read and we bail out

                        if (success)
                        {
                            // The id is set after reflection fills the other properties, since it
                            // comes from the enumeration and not from the property read.
                            recipe.Id = foundId;

                            recipes.Add(recipe);
                        }
                        else
                        {
                            recipes.Clear();

                            return false;
                        }
                    }
                }
            }
            catch (Exception)
            {
                // ignored
            }

            return success;
        }

        bool IPVcRecipeManager.GetRecipe(int recipeId, out Recipe recipe)
        {
            bool success = false;
            recipe = null;

            try
            {
                string devPath = string.Concat("/Applications/", m_AppId.ToString(CultureInfo.InvariantCulture),
                    "/RecipeManager/Products/", recipeId.ToString(CultureInfo.InvariantCulture));

                // This method uses reflection to parse an object type and automatically populate props

                success = GetProperties(devPath, out recipe);

                if (success)
                {
                    recipe.Id = recipeId;
                }
            }
            catch (Exception)
            {
                // ignored
            }

            return success;
        }

        bool IPVcRecipeManager.SetRecipeProperty(int recipeId, string propName, object propValue)
        {
            bool success = false;

            try
            {
                // Get the runtime property name (the property on the remote app) from the design time name

                string devPath = string.Concat(
                    "/Applications/",
                    m_AppId.ToString(CultureInfo.InvariantCulture),
                    "/RecipeManager/Products/",
                    recipeId.ToString(CultureInfo.InvariantCulture));

                Type controlType = typeof (Recipe);

                // Property names are passed by their design-time name and mapped to the runtime
                // name before sending; propName is overwritten by the mapped name.
                GetRuntimePropName(controlType, propName, out propName);

                // Call our SetProperty with the new value

                success = SetProperty(devPath, propName, propValue);

            }
            catch (Exception)
            {
                // ignored
            }

            return success;
        }

        bool IPVcRecipeManager.DeleteRecipe(int recipeId)
        {
            bool success = false;

            try
            {
                // Build our device path
                string devPath = string.Concat(
                    "/Applications/",
                    m_AppId.ToString(CultureInfo.InvariantCulture),
                    "/RecipeManager/Products/",
                    recipeId.ToString(CultureInfo.InvariantCulture));

                // Bridge doesn't map to any properties for recipe manager

                string propValues = "[false]";

                string response = m_LocalSvc.SendBridgeCommand(devPath, CMD_REMOVE, propValues, REQ_POST);

                if (!IsResponseError(response))
                {
                    success = true;

                    SetApplicationInvalid();
                }
            }
            catch (Exception)
            {
                // ignored
            }

            return success;
        }


        // Ingredient methods

        bool IPVcRecipeManager.AddIngredient(int recipeId, out int ingredientId)
        {
            bool success = false;
            ingredientId = 0;

            try
            {
                // Build our device path
                string devPath = string.Concat(
                    "/Applications/",
                    m_AppId.ToString(CultureInfo.InvariantCulture),
                    "/RecipeManager/Products/",
                    recipeId.ToString(CultureInfo.InvariantCulture),
                    "/Ingredients");

                // Bridge doesn't map to any properties for recipe manager

                string propValues = "[null, null]";

                string response = m_LocalSvc.SendBridgeCommand(devPath, CMD_ADD, propValues, REQ_POST);

                if (!IsResponseError(response))
                {
                    JObject resp = JObject.Parse(response);

                    ingredientId = (int) resp.SelectToken("devices[0].devId");

                    SetApplicationInvalid();

                    success = true;
                }
            }
            catch (Exception)
            {
                // ignored
            }

            return success;
        }

        bool IPVcRecipeManager.GetIngredientCount(int recipeId, out int recipeCount)
        {
            bool success = false;
            recipeCount = 0;

            try
            {
                // Build our device path
                string devPath = string.Concat(
                    "/Applications/",
                    m_AppId.ToString(CultureInfo.InvariantCulture),
                    "/RecipeManager/Products/",
                    recipeId.ToString(CultureInfo.InvariantCulture),
                    "/Ingredients");

                // Bridge doesn't map to any properties for recipe manager

                string propValues = "[null, null]";

                string response = m_LocalSvc.SendBridgeCommand(devPath, CMD_ENUM, propValues, REQ_POST);

                if (!IsResponseError(response))
                {
                    JObject resp = JObject.Parse(response);

                    // We expect only one result here (EndIndex indicates number of devices found)

                    recipeCount = (int) resp.SelectToken("endIndex");

                    success = true;
                }
            }
            catch (Exception)
            {
                // ignored
            }

            return success;
        }

        /// <summary>
        /// Each ingredient also gets one value per dataset of the recipe, so reading N ingredients
        /// with M datasets costs N times (M plus 1) extra bridge calls on top of the property
        /// reads.
        /// </summary>
        bool IPVcRecipeManager.GetIngredients(int recipeId, out List<Ingredient> ingredients)
        {
            bool success = false;
            ingredients = new List<Ingredient>();

            try
            {
                // First enum ingredients

                string devPath = string.Concat(
                    "/Applications/",
                    m_AppId.ToString(CultureInfo.InvariantCulture),
                    "/RecipeManager/Products/",
                    recipeId.ToString(CultureInfo.InvariantCulture),
                    "/Ingredients");

                // Bridge doesn't map to any properties for recipe manager, enum ingredients here

                string propValues = "[null, null]";

                string response = m_LocalSvc.SendBridgeCommand(devPath, CMD_ENUM, propValues, REQ_POST);

                // If there's an error here it's likely a bad device path or non existent device, cannot continue

                if (!IsResponseError(response))
                {
                    JObject resp = JObject.Parse(response);

                    int endIndex = (int) resp.SelectToken("endIndex");

                    for (int index = 0; index < endIndex; index++)
                    {
                        // Process each found know we know devices we can query for properties
                        int foundId = (int) resp.SelectToken(string.Concat("devices[", index.ToString(CultureInfo.InvariantCulture), "].devId"));

                        // Add the id to the device path to collect all info on the object

                        devPath = string.Concat(
                            "/Applications/",
                            m_AppId.ToString(CultureInfo.InvariantCulture),
                            "/RecipeManager/Products/",
                            recipeId.ToString(CultureInfo.InvariantCulture),
                            "/Ingredients/",
                            foundId.ToString(CultureInfo.InvariantCulture));

                        // Create our ingredient then populate

                        Ingredient ingredient;

                        // This method uses reflection to parse an object type and automatically populate props

                        success = GetProperties(devPath, out ingredient);

                        // Any failure is considered a bad read and we bail out

                        if (success)
                        {
                            ingredient.Id = foundId;

                            // The dataset helpers are explicit interface members, so they are
                            // reached through an interface-typed reference to this instance.
                            IPVcRecipeManager inst = this;

                            List<object> datasetValues = new List<object>();

                            int totalDatasets;

                            // Manually collect our value dataset properties from the proxy (get count then values)

                            inst.GetDatasetCount(recipeId, out totalDatasets);

                            for (int valueIndex = 0; valueIndex < totalDatasets; valueIndex++)
                            {
                                object propVal;

                                // Dataset values are addressed by a 1-based index under
                                // RecipeValueproxy, so loop index 0 reads proxy 1; with three
                                // datasets the proxies read are 1, 2 and 3.
                                inst.GetDatasetValue(recipeId, foundId, valueIndex + 1, out propVal);

                                datasetValues.Add(propVal);
                            }

                            ingredient.DatasetValues = datasetValues;

                            ingredients.Add(ingredient);
                        }
                        else
                        {
                            ingredients.Clear();

                            return false;
                        }
                    }
                }
            }
            catch (Exception)
            {
                // ignored
            }

            return success;
        }

        bool IPVcRecipeManager.GetIngredient(int recipeId, int ingredientId, out Ingredient ingredient)
        {
            bool success = false;
            ingredient = null;

            try
            {
                // Add the id to the device path to collect all info on the object

                string devPath = string.Concat(
                    "/Applications/",
                    m_AppId.ToString(CultureInfo.InvariantCulture),
                    "/RecipeManager/Products/",
                    recipeId.ToString(CultureInfo.InvariantCulture),
                    "/Ingredients/",
                    ingredientId.ToString(CultureInfo.InvariantCulture));

                // Create our ingredient then populate

                // This method uses reflection to parse an object type and automatically populate props

                success = GetProperties(devPath, out ingredient);

                if (success)
                {
                    ingredient.Id = ingredientId;

                    IPVcRecipeManager inst = this;

                    List<object> datasetValues = new List<object>();

                    int totalDatasets;

                    // Manually collect our value dataset properties from the proxy (get count then values)

                    inst.GetDatasetCount(recipeId, out totalDatasets);

                    for (int valueIndex = 0; valueIndex < totalDatasets; valueIndex++)
                    {
                        object propVal;

                        inst.GetDatasetValue(recipeId, ingredientId, valueIndex + 1, out propVal);

                        datasetValues.Add(propVal);
                    }

                    ingredient.DatasetValues = datasetValues;
                }
            }
            catch (Exception)
            {
                // ignored
            }

            return success;
        }

        bool IPVcRecipeManager.SetIngredientProperty(int recipeId, int ingredientId, string propName, object propValue)
        {
            bool success = false;

            try
            {
                // Get the runtime property name (the property on the remote app) from the design time name

                string devPath = string.Concat(
                    "/Applications/",
                    m_AppId.ToString(CultureInfo.InvariantCulture),
                    "/RecipeManager/Products/",
                    recipeId.ToString(CultureInfo.InvariantCulture),
                    "/Ingredients/",
                    ingredientId.ToString(CultureInfo.InvariantCulture));

                Type controlType = typeof (Ingredient);

                GetRuntimePropName(controlType, propName, out propName);

                // Call our SetProperty with the new value

                success = SetProperty(devPath, propName, propValue);

            }
            catch (Exception)
            {
                // ignored
            }

            return success;
        }

        /// <summary>
        /// Unlike the other accessors, exceptions here are not caught and propagate to the caller.
        /// </summary>
        bool IPVcRecipeManager.GetIngredientProperty(int recipeId, int ingredientId, string propName, out object propValue)
        {
            // Get the runtime property name (the property on the remote app) from the design time name

            string devPath = string.Concat(
                "/Applications/",
                m_AppId.ToString(CultureInfo.InvariantCulture),
                "/RecipeManager/Products/",
                recipeId.ToString(CultureInfo.InvariantCulture),
                "/Ingredients/",
                ingredientId.ToString(CultureInfo.InvariantCulture));

            Type controlType = typeof (Ingredient);

            GetRuntimePropName(controlType, propName, out propName);

            // Call our GetProperty to read the value

            return GetProperty(devPath, propName, out propValue);
        }

        bool IPVcRecipeManager.DeleteIngredient(int recipeId, int ingredientId)
        {
            bool success = false;

            try
            {
                // Build our device path
                string devPath = string.Concat("/Applications/",
                    m_AppId.ToString(CultureInfo.InvariantCulture),
                    "/RecipeManager/Products/",
                    recipeId.ToString(CultureInfo.InvariantCulture), "/Ingredients/",
                    ingredientId.ToString(CultureInfo.InvariantCulture));

                // Bridge doesn't map to any properties for recipe manager

                string propValues = "[false]";

                string response = m_LocalSvc.SendBridgeCommand(devPath, CMD_REMOVE, propValues, REQ_POST);

                if (!IsResponseError(response))
                {
                    success = true;

                    SetApplicationInvalid();
                }
            }
            catch (Exception)
            {
                // ignored
            }

            return success;
        }

        /// <summary>
        /// Datasets live under the Recipes path of a product; the runtime assigns the id from the
        /// first returned device.
        /// </summary>
        bool IPVcRecipeManager.AddDataset(int recipeId, out int datasetId)
        {
            bool success = false;
            datasetId = 0;

            try
            {
                // Build our device path
                string devPath = string.Concat("/Applications/", m_AppId.ToString(CultureInfo.InvariantCulture),
                    "/RecipeManager/Products/", recipeId.ToString(CultureInfo.InvariantCulture), "/Recipes");

                // Bridge doesn't map to any properties for recipe manager

                string propValues = "[null, null]";

                string response = m_LocalSvc.SendBridgeCommand(devPath, CMD_ADD, propValues, REQ_POST);

                if (!IsResponseError(response))
                {
                    JObject resp = JObject.Parse(response);

                    datasetId = (int) resp.SelectToken("devices[0].devId");

                    SetApplicationInvalid();

                    success = true;
                }
            }
            catch (Exception)
            {
                // ignored
            }

            return success;
        }

        bool IPVcRecipeManager.GetDatasetCount(int recipeId, out int datasetCount)
        {
            bool success = false;

            datasetCount = 0;

            try
            {
                // Build our device path
                string devPath = string.Concat("/Applications/", m_AppId.ToString(CultureInfo.InvariantCulture),
                    "/RecipeManager/Products/", recipeId.ToString(CultureInfo.InvariantCulture), "/Recipes");

                // Bridge doesn't map to any properties for recipe manager

                string propValues = "[null, null]";

                string response = m_LocalSvc.SendBridgeCommand(devPath, CMD_ENUM, propValues, REQ_POST);

                if (!IsResponseError(response))
                {
                    JObject resp = JObject.Parse(response);

                    // We expect only one result here (EndIndex indicates number of devices found)

                    datasetCount = (int) resp.SelectToken("endIndex");

                    success = true;
                }
            }
            catch (Exception)
            {
                // ignored
            }

            return success;
        }

        bool IPVcRecipeManager.DeleteDataset(int recipeId, int datasetId)
        {
            bool success = false;

            try
            {
                // Build our device path
                string devPath = string.Concat("/Applications/",
                    m_AppId.ToString(CultureInfo.InvariantCulture),
                    "/RecipeManager/Products/",
                    recipeId.ToString(CultureInfo.InvariantCulture), "/Recipes/",
                    datasetId.ToString(CultureInfo.InvariantCulture));

                // Bridge doesn't map to any properties for recipe manager

                string propValues = "[false]";

                string response = m_LocalSvc.SendBridgeCommand(devPath, CMD_REMOVE, propValues, REQ_POST);

                if (!IsResponseError(response))
                {
                    success = true;

                    SetApplicationInvalid();
                }
            }
            catch (Exception)
            {
                // ignored
            }

            return success;
        }

        /// <summary>
        /// With zero datasets success stays false, so an empty list with a false result does not by
        /// itself mean a read error.
        /// </summary>
        bool IPVcRecipeManager.GetDatasets(int recipeId, out List<Dataset> datasets)
        {
            bool success = false;
            datasets = new List<Dataset>();

            try
            {
                // First enum datasets

                string devPath = string.Concat(
                    "/Applications/",
                    m_AppId.ToString(CultureInfo.InvariantCulture),
                    "/RecipeManager/Products/",
                    recipeId.ToString(CultureInfo.InvariantCulture),
                    "/Recipes");

                // Bridge doesn't map to any properties for recipe manager

                string propValues = "[null, null]";

                string response = m_LocalSvc.SendBridgeCommand(devPath, CMD_ENUM, propValues, REQ_POST);

                // If there's an error here it's likely a bad device path or non existent device, cannot continue

                if (!IsResponseError(response))
                {
                    JObject resp = JObject.Parse(response);

                    int endIndex = (int) resp.SelectToken("endIndex");

                    for (int index = 0; index < endIndex; index++)
                    {
                        // Process each found know we know devices we can query for properties

                        int foundId = (int) resp.SelectToken(string.Concat("devices[", index.ToString(CultureInfo.InvariantCulture), "].devId"));

                        // Add the id to the device path to collect all info on the object

                        devPath = string.Concat(
                            "/Applications/",
                            m_AppId.ToString(CultureInfo.InvariantCulture),
                            "/RecipeManager/Products/",
                            recipeId.ToString(CultureInfo.InvariantCulture),
                            "/Recipes/",
                            foundId.ToString(CultureInfo.InvariantCulture));

                        // Create our dataset then populate

                        Dataset dataset;

                        // This method uses reflection to parse an object type and automatically populate props

                        success = GetProperties(devPath, out dataset);

                        // Any failure is considered a bad read and we bail out

                        if (success)
                        {
                            dataset.Id = foundId;

                            datasets.Add(dataset);
                        }
                        else
                        {
                            datasets.Clear();

                            return false;
                        }
                    }
                }
            }
            catch (Exception)
            {
                // ignored
            }

            return success;
        }

        bool IPVcRecipeManager.GetDataset(int recipeId, int datasetId, out Dataset dataset)
        {
            bool success = false;
            dataset = null;

            try
            {
                string devPath = string.Concat(
                    "/Applications/",
                    m_AppId.ToString(CultureInfo.InvariantCulture),
                    "/RecipeManager/Products/",
                    recipeId.ToString(CultureInfo.InvariantCulture),
                    "/Recipes/",
                    datasetId.ToString(CultureInfo.InvariantCulture));

                // This method uses reflection to parse an object type and automatically populate props

                success = GetProperties(devPath, out dataset);

                if (success)
                {
                    dataset.Id = datasetId;
                }
            }
            catch (Exception)
            {
                // ignored
            }

            return success;
        }

        bool IPVcRecipeManager.SetDatasetName(int recipeId, int datasetId, string datasetName)
        {
            bool success = false;
            try
            {
                // First get the runtime property name (the property on the remote app) from the design time name

                string devPath = string.Concat("/Applications/",
                    m_AppId.ToString(CultureInfo.InvariantCulture),
                    "/RecipeManager/Products/",
                    recipeId.ToString(CultureInfo.InvariantCulture),
                    "/Recipes/",
                    datasetId.ToString(CultureInfo.InvariantCulture));

                Type controlType = typeof (Dataset);

                string propName;
                GetRuntimePropName(controlType, "Name", out propName);

                // Call our SetProperty with the new value

                success = SetProperty(devPath, propName, datasetName);

            }
            catch (Exception)
            {
                // ignored
            }

            return success;
        }

        bool IPVcRecipeManager.SetDatasetValue(int recipeId, int ingredientId, int datasetIndex, object datasetValue)
        {
            bool success = false;

            try
            {
                // Dataset values are stored per ingredient, addressed by the 1-based dataset index
                // rather than by a dataset id.
                string devPath = string.Concat("/Applications/",
                    m_AppId.ToString(CultureInfo.InvariantCulture),
                    "/RecipeManager/Products/",
                    recipeId.ToString(CultureInfo.InvariantCulture),
                    "/Ingredients/",
                    ingredientId.ToString(CultureInfo.InvariantCulture),
                    "/RecipeValueproxy/",
                    datasetIndex.ToString(CultureInfo.InvariantCulture));

                success = SetProperty(devPath, "Value", datasetValue);

            }
            catch (Exception)
            {
                // ignored
            }

            return success;
        }

        bool IPVcRecipeManager.GetDatasetValue(int recipeId, int ingredientId, int datasetIndex, out object datasetValue)
        {
            bool success = false;
            datasetValue = null;

            try
            {

                // Bridge doesn't map to any properties for recipe manager, request the value property here

                string propValues = "[[\"Value\"]]";

                string devPath = string.Concat("/Applications/",
                    m_AppId.ToString(CultureInfo.InvariantCulture),
                    "/RecipeManager/Products/",
                    recipeId.ToString(CultureInfo.InvariantCulture),
                    "/Ingredients/",
                    ingredientId.ToString(CultureInfo.InvariantCulture),
                    "/RecipeValueproxy/",
                    datasetIndex.ToString(CultureInfo.InvariantCulture));

                string response = m_LocalSvc.SendBridgeCommand(devPath, CMD_GETPROPERTY, propValues, REQ_POST);

                // If there's an error here it's likely a bad device path or non existent device, cannot continue

                if (!IsResponseError(response))
                {
                    var hResult = JObject.Parse(response);

                    var valueArray = (JArray) hResult["propvals"];

                    // A property the bridge has no value for comes back as an empty JSON object,
                    // not null; in that case datasetValue stays null but the read still counts as
                    // a success, so callers cannot tell an empty value from a missing one by the
                    // return value alone.
                    if (valueArray[0].ToString().Trim() != "{}")
                    {
                        var objectVal = (JValue) valueArray[0];

                        datasetValue = objectVal.Value;
                    }
                    success = true;
                }
            }
            catch (Exception)
            {
                // ignored
            }

            return success;
        }

        #endregion IPVCRecipeManager Members
    }
}
