/*
 * Implements the security, settings, system-info and part of the tag-manager members of the bridge
 * service by turning each call into a JSON command sent through m_LocalSvc.SendBridgeCommand to a
 * URL under "/Applications/{m_AppId}". Most methods build the URL and a JSON argument string, send
 * it, check the reply with IsResponseError, and parse the reply with Newtonsoft JObject. Generic
 * property reads and writes go through SetProperty, GetProperty and GetRuntimePropName. Many
 * methods that change the application call SetApplicationInvalid after success and fire tag or
 * right-list events. Exceptions are mostly caught and written to Debug, so callers see only a
 * false result.
 */
#region Using directives

using System;
using System.Text;
using System.Linq;
using System.Globalization;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Threading;

using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;

using JALROTIX.CommonLibrary.Runtime;
using JALROTIX.CommonLibrary.Runtime.SecurityManager;
using JALROTIX.PVcBridgePackage.Interfaces;
using JALROTIX.PVcBridgePackage.Interfaces.PVcEventPublisher;
using JALROTIX.PVcBridgePackage.Interfaces.PVcLocalServices;
using JALROTIX.PVcBridgePackage.Interfaces.PVcScreenManager;
using JALROTIX.PVcBridgePackage.Interfaces.PVcSecurityManager;
using JALROTIX.PVcBridgePackage.Interfaces.PVcTagManager;
using JALROTIX.PVcBridgePackage.Interfaces.PVcSystemInfo;
using JALROTIX.PVcBridgePackage.Interfaces.PVcApplicationManager;

using JALROTIX.CommonLibrary.Designtime.ComponentModel;

using System.Xml.Schema;
using System.Windows.Forms;
using JALROTIX.CommonLibrary.Runtime.SettingsManager;
using JALROTIX.CommonLibrary.Runtime.TagManager;
using JALROTIX.CommonLibrary.Designtime.Events;
using Newtonsoft.Json.Linq;
using System.Diagnostics;

#endregion

namespace JALROTIX.PVcBridgePackage.Services
{
    // ===============================================================================================
    /// <summary>
    /// PVc Bridge Services class
    /// </summary>
    // ===============================================================================================
    public partial class PVcBridgeServices : global::PVcBridgePackage.Interfaces.IPVcAlarmManager,
                                     global::PVcBridgePackage.Interfaces.IPVcCommunicationManager,
                                     global::PVcBridgePackage.Interfaces.IPVcLocaleManager,
                                     JALROTIX.PVcBridgePackage.Interfaces.PVcRecipeManager.IPVcRecipeManager,
                                     IPVcScreenManager,
                                     JALROTIX.PVcBridgePackage.Interfaces.PanelDevices.IPVcPanelDevices,
                                     IPVcApplicationManager,
                                     IPVcEventPublisher,
                                     SPVcBridgeServices,
                                     IPVcSecurityManager,
                                     global::PVcBridgePackage.Interfaces.IPVcSettingsManager,
                                     IPVcSystemInfo,
                                     IPVcTagManager
    {
        #region PVcSecurityManager Interfaces

        /// <summary>
        /// Builds the full user list by enumerating user devices and reading each one with GetUser.
        /// It is all or nothing: if any single read fails, the loop stops, the method returns false
        /// and the finally block empties the list.
        /// </summary>
        bool IPVcSecurityManager.GetUsers(out List<User> users)
        {
            bool ret = false;
            // The cast is needed because GetUser is an explicit interface member, which C# can
            // only call through the interface type.
            IPVcSecurityManager pvcsecmgr = (IPVcSecurityManager)this;
            users = new List<User>();

            try
            {
                bool goodUserList = true;
                // For example, with m_AppId 3 this gives "/Applications/3/SecuritySession/Users".
                // The invariant culture keeps the digits free of locale formatting.
                string url = string.Format("/Applications/{0}{1}", m_AppId.ToString(CultureInfo.InvariantCulture), "/SecuritySession/Users");

                List<Device> devices;
                if (EnumDevices(url, out devices))
                {
                    foreach (Device device in devices)
                    {
                        User user = new User();
                        if (!pvcsecmgr.GetUser(device.Id, ref user))
                        {
                            goodUserList = false;
                            break;
                        }
                        users.Add(user);
                    }

                    if (goodUserList)
                    {
                        ret = true;
                    }
                }
            }
            catch (Exception exc)
            {
                Debug.WriteLine(exc);
            }
            finally
            {
                // Runs on both the failure path and the exception path, so a caller never receives
                // a partly filled list alongside false.
                if (!ret) { users.Clear(); }
            }

            return ret;
        }

        /// <summary>
        /// Creates the user in two steps. It first adds an empty user, then writes the password and
        /// the modifiable flag as separate properties. id stays 0 unless the add command succeeds.
        /// </summary>
        bool IPVcSecurityManager.AddUser(string userName, string password, bool passwordModifiable, out int id)
        {
            bool ret = false;
            id = 0;

            try
            {
                string url = string.Format("/Applications/{0}{1}", m_AppId.ToString(CultureInfo.InvariantCulture), "/SecuritySession/Users");

                string strUserNameJsonValue = ConvertToJsonValue(userName);
                // Only the name is sent in the add command; the two nulls leave the other slots
                // empty, and those values are set afterwards by property writes. For example, user
                // "op" gives ["op",null,null] (assuming ConvertToJsonValue quotes strings).
                string strArg = "[" + strUserNameJsonValue + ",null," + "null]";
                string res = m_LocalSvc.SendBridgeCommand(url, CMD_ADD, strArg, REQ_POST);

                if (!IsResponseError(res))
                {
                    // New user object has been successfully created
                    // Get its Id
                    JObject jobj = JObject.Parse(res);
                    // The new user's id is read from the first device entry in the reply. A reply
                    // without that token makes the cast throw, and the catch then returns false.
                    id = (int)jobj.SelectToken("devices[0].devId");

                    // Set password & PasswordModifiable
                    string propPath = url + "/" + id.ToString(CultureInfo.InvariantCulture);
                    string password_label = "Password";
                    string passwordModifiable_label = "PasswordModifiable";

                    ret = this.SetProperty(propPath, password_label, password);
                    // SetProperty sits left of && so it always runs even when the password write
                    // failed. The result is true only if both writes succeed.
                    ret = this.SetProperty(propPath, passwordModifiable_label, passwordModifiable) && ret;

                    // Called once the user object exists, whatever the two property writes
                    // returned.
                    SetApplicationInvalid();
                }
            }
            catch (Exception exc)
            {
                Debug.WriteLine(exc);
            }

            return ret;
        }

        /// <summary>
        /// Deletes one user by id through a remove command. On success it marks the application
        /// invalid; any error reply or exception gives false.
        /// </summary>
        bool IPVcSecurityManager.RemoveUser(int id)
        {
            bool ret = false;

            try
            {
                string url = string.Format("/Applications/{0}" + "/SecuritySession/Users/{1}", m_AppId.ToString(CultureInfo.InvariantCulture), id.ToString(CultureInfo.InvariantCulture));
                string strArg = "[false]";
                string res = m_LocalSvc.SendBridgeCommand(url, CMD_REMOVE, strArg, REQ_POST);

                if (!IsResponseError(res))
                {
                    // Delete has been succeeded
                    SetApplicationInvalid();
                    ret = true;
                }
            }
            catch (Exception exc)
            {
                Debug.WriteLine(exc);
            }

            return ret;
        }

        /// <summary>
        /// Translates the caller's User property name into its runtime path with
        /// GetRuntimePropName, then writes it with the generic SetProperty on that user's URL.
        /// </summary>
        bool IPVcSecurityManager.SetUserProperty(int id, string propName, object propValue)
        {
            string url = string.Format("/Applications/{0}/SecuritySession/Users/{1}", m_AppId.ToString(CultureInfo.InvariantCulture), id.ToString(CultureInfo.InvariantCulture));
            string propPath;

            GetRuntimePropName(typeof(User), propName, out propPath);

            return SetProperty(url, propPath, propValue);
        }

        /// <summary>
        /// Reads a single user property the same way SetUserProperty writes one, mapping the name
        /// through the User type first.
        /// </summary>
        bool IPVcSecurityManager.GetUserProperty(int id, string propName, out object propValue)
        {
            string url = string.Format("/Applications/{0}/SecuritySession/Users/{1}", m_AppId.ToString(CultureInfo.InvariantCulture), id.ToString(CultureInfo.InvariantCulture));
            string propPath;

            GetRuntimePropName(typeof(User), propName, out propPath);

            return GetProperty(url, propPath, out propValue);
        }

        /// <summary>
        /// Changes a password, taking account of whether the user allows password changes. An id of
        /// zero or below or a null password is rejected before any request is sent.
        /// </summary>
        bool IPVcSecurityManager.SetUserPassword(int id, string password)
        {
            if (id <= 0 || password == null)
            {
                return false;
            }

            IPVcSecurityManager pvcsecmgr = this;
            User user = new User();
            // The user is read first only to learn PasswordModifiable. If the user cannot be read,
            // the method returns false with nothing changed.
            bool ret = pvcsecmgr.GetUser(id, ref user);

            if (!ret) { return false; }

            string url = string.Format("/Applications/{0}/SecuritySession/Users/{1}", m_AppId.ToString(CultureInfo.InvariantCulture), id.ToString(CultureInfo.InvariantCulture));
            string password_label = "Password";
            string passwordModifiable_label = "PasswordModifiable";

            // A modifiable password needs only a plain property write.
            if (user.PasswordModifiable)
            {
                return SetProperty(url, password_label, password);
            }
            else
            {
                // - Unlock the password temporarily, update the password and re-lock the password
                string strArg = "[[\"" + passwordModifiable_label + "\",\"" + password_label + "\",\"" + passwordModifiable_label + "\"],[true,\"" + password.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"" + ",false]]";
                // One SETPROPERTY command carries three paths and three values: unlock, set the
                // password, relock. The change therefore happens in a single request rather than
                // three. Backslashes are escaped before quotes so that the backslashes added for
                // quotes are not doubled; a"b\ is sent as a\"b\\.
                string res = m_LocalSvc.SendBridgeCommand(url, CMD_SETPROPERTY, strArg, REQ_POST);

                if (!IsResponseError(res))
                {
                    SetApplicationInvalid();
                }

                // The reply is checked twice: once to decide on invalidation and once for the
                // return value.
                return !IsResponseError(res);
            }
        }
        /// <summary>
        /// Reads the comma-joined RightList property of the security session into rightList.
        /// rightList must be a non-null list because it is cleared in place. It is left untouched
        /// when the read fails or the value is not a string.
        /// </summary>
        bool IPVcSecurityManager.GetRightList(ref List<string> rightList)
        {
            string url = string.Format("/Applications/{0}/SecuritySession", m_AppId.ToString(CultureInfo.InvariantCulture));
            string propPath = "RightList";
            object propValue;
            bool ret = GetProperty(url, propPath, out propValue);
            string rights = propValue as string;

            if (!ret || rights == null) { return false; }

            rightList.Clear();

            // An empty property yields an empty list rather than one empty entry; "op,admin"
            // yields ["op","admin"].
            if (rights.Length > 0)
            {
                rightList.AddRange(rights.Split(new char[] { ',' }));
            }

            return true;
        }

        /// <summary>
        /// Writes the right list as one comma-joined string, so any entry that itself contains a
        /// comma is refused: it could not be split back apart by GetRightList.
        /// </summary>
        bool IPVcSecurityManager.SetRightList(List<string> rightList)
        {
            if (rightList == null) { return false; }

            foreach (string s in rightList)
            {
                if (s.Contains(','))
                {
                    return false;
                }
            }

            // Write Property
            string url = string.Format("/Applications/{0}/SecuritySession", m_AppId.ToString(CultureInfo.InvariantCulture));
            string propPath = "RightList";

            string rightListString = string.Empty;
            // An empty list leaves rightListString empty, which GetRightList reads back as an
            // empty list.
            if (rightList.Count > 0)
            {
                rightListString = rightList[0];
                for (int i = 1; i < rightList.Count; i++)
                {
                    // Every entry is sent as given. For
                    // example [op, admin, guest] is written as "op,admin,guest".
                    rightListString = rightListString + "," + (rightList[i]);
                }
            }

            bool res = SetProperty(url, propPath, rightListString);

            if (!res) { return false; }

            // Listeners are told about the new right list only after the write succeeded.
            m_PVcSecurityManagerEventPublisher.FireRightListChangedEvent();
            return true;
        }

        /// <summary>
        /// Renames a right by writing "from,to" to the RenameRight property. Both names are trimmed
        /// first, and the request is refused for null, empty or comma-containing names or when the
        /// two names are equal by ordinal comparison.
        /// </summary>
        bool IPVcSecurityManager.RenameRight(string fromName, string toName)
        {
            if (fromName == null || toName == null) { return false; }

            fromName = fromName.Trim();
            toName = toName.Trim();
            if (fromName.Contains(",") || toName.Contains(",") || fromName.Length == 0 || toName.Length == 0 ||
                string.Compare(fromName, toName, StringComparison.Ordinal) == 0) { return false; }

            // Write Property
            string url = string.Format("/Applications/{0}/SecuritySession", m_AppId.ToString(CultureInfo.InvariantCulture));
            // For example, " admin " renamed to "super" is sent as "admin,super".
            string propValue = fromName + "," + toName;

            this.SetProperty(url, "RenameRight", propValue);

            return true;
        }
        /// <summary>
        /// Checks a user name and password against the application given by appId, not against
        /// m_AppId. The credentials go as a two-element JSON array, and any error reply or
        /// exception counts as a failed login.
        /// </summary>
        bool IPVcSecurityManager.Authenticate(int appId, string userName, string password)
        {
            bool ret = false;

            string url = string.Format("/Applications/{0}", appId.ToString(CultureInfo.InvariantCulture));
            try
            {
                StringBuilder strArg = new StringBuilder();
                strArg.Append("[");
                strArg.Append(ConvertToJsonValue(userName));
                strArg.Append(",");
                strArg.Append(ConvertToJsonValue(password));
                strArg.Append("]");
                // With name "op" and password "pw" the argument is ["op","pw"] (assuming
                // ConvertToJsonValue quotes strings).
                string strArgforAuthenticateSubscription = strArg.ToString();

                string res = m_LocalSvc.SendBridgeCommand(url, CMD_AUTHENTICATE, strArgforAuthenticateSubscription, REQ_POST);

                ret = !IsResponseError(res);
            }
            catch (Exception exc)
            {
                Debug.WriteLine(exc);
            }
            finally
            {
                // Login fail
                if (!ret)
                {
                    // Every failed login, including one that ended in an exception, is held back
                    // for half a second before false is returned.
                    Thread.Sleep(500);
                }
            }
            return ret;
        }

        #endregion

        #region PVcSettingsManager Interfaces

        /// <summary>
        /// Each settings wrapper below casts this to the settings interface because the generic
        /// helpers are explicit interface members. It then picks the settings class that selects
        /// the URL.
        /// </summary>
        bool global::PVcBridgePackage.Interfaces.IPVcSettingsManager.GetDesigntimeProperties(ref DesigntimeSettings designtimeSettings)
        {
            return ((global::PVcBridgePackage.Interfaces.IPVcSettingsManager)this).GetSettingProperties(ref designtimeSettings);
        }

        bool global::PVcBridgePackage.Interfaces.IPVcSettingsManager.GetRuntimeProperties(ref ApplicationConfigService appConfigService)
        {
            return ((global::PVcBridgePackage.Interfaces.IPVcSettingsManager)this).GetSettingProperties(ref appConfigService);
        }

        bool global::PVcBridgePackage.Interfaces.IPVcSettingsManager.SetDesigntimeProperty(string propName, object propValue)
        {
            return ((global::PVcBridgePackage.Interfaces.IPVcSettingsManager)this).SetSettingProperties<DesigntimeSettings>(propName, propValue);
        }

        bool global::PVcBridgePackage.Interfaces.IPVcSettingsManager.SetRuntimeProperty(string propName, object propValue)
        {
            return ((global::PVcBridgePackage.Interfaces.IPVcSettingsManager)this).SetSettingProperties<ApplicationConfigService>(propName, propValue);
        }

        /// <summary>
        /// The helper's bool result is dropped here, so a failed read is seen only as whatever
        /// value propValue was given.
        /// </summary>
        void global::PVcBridgePackage.Interfaces.IPVcSettingsManager.GetRuntimeProperty(string propName, out object propValue)
        {
            ((global::PVcBridgePackage.Interfaces.IPVcSettingsManager)this).GetSettingProperties<ApplicationConfigService>(propName, out propValue);
        }

        bool global::PVcBridgePackage.Interfaces.IPVcSettingsManager.GetFTPProperties(ref FTPSettings ftpSettings)
        {
            return ((global::PVcBridgePackage.Interfaces.IPVcSettingsManager)this).GetSettingProperties(ref ftpSettings);
        }

        /// <summary>
        /// Fills t with every property found under the URL named by the RuntimePropertyAttribute on
        /// T: "/Applications/{m_AppId}/{Name}". Types without that attribute return false without
        /// any request. When several attributes are found, only the first one is used.
        /// </summary>
        bool global::PVcBridgePackage.Interfaces.IPVcSettingsManager.GetSettingProperties<T>(ref T t)
        {
            try
            {
                Type type = typeof(T);
                object[] obj = type.GetCustomAttributes(typeof(RuntimePropertyAttribute), true);
                if (obj.Length < 1) { return false; }
                string url_label = ((RuntimePropertyAttribute)obj[0]).Name;
                string url = "/Applications/" + m_AppId.ToString() + "/" + url_label;
                return this.GetPropertiesByRef<T>(url, ref t);
            }
            catch (Exception exc)
            {
                Debug.WriteLine(exc);
            }

            return false;
        }

        bool global::PVcBridgePackage.Interfaces.IPVcSettingsManager.SetFTPProperty(string propName, object propValue)
        {
            return ((global::PVcBridgePackage.Interfaces.IPVcSettingsManager)this).SetSettingProperties<FTPSettings>(propName, propValue);
        }

        /// <summary>
        /// Writes one setting. The URL is taken from T's RuntimePropertyAttribute, and propName is
        /// mapped to its runtime path through T, so the same helper serves designtime, runtime, FTP
        /// and e-mail settings.
        /// </summary>
        bool global::PVcBridgePackage.Interfaces.IPVcSettingsManager.SetSettingProperties<T>(string propName, object propValue)
        {
            Type _type = typeof(T);
            object[] obj = _type.GetCustomAttributes(typeof(RuntimePropertyAttribute), true);
            if (obj.Length < 1) { return false; }
            string url_label = ((RuntimePropertyAttribute)obj[0]).Name;
            string url = "/Applications/" + m_AppId.ToString() + "/" + url_label;

            string propPath;
            GetRuntimePropName(typeof(T), propName, out propPath);

            return SetProperty(url, propPath, propValue);
        }

        /// <summary>
        /// The read counterpart of SetSettingProperties. propValue is set to null first so it is
        /// defined when T has no attribute.
        /// </summary>
        bool global::PVcBridgePackage.Interfaces.IPVcSettingsManager.GetSettingProperties<T>(string propName, out object propValue)
        {
            propValue = null;
            Type type = typeof(T);
            object[] obj = type.GetCustomAttributes(typeof(RuntimePropertyAttribute), true);

            if (obj.Length < 1) { return false; }
            string url_label = ((RuntimePropertyAttribute)obj[0]).Name;
            string url = "/Applications/" + m_AppId.ToString() + "/" + url_label;

            string propPath;
            GetRuntimePropName(typeof(T), propName, out propPath);

            return GetProperty(url, propPath, out propValue);
        }

        bool global::PVcBridgePackage.Interfaces.IPVcSettingsManager.GetEmailProperties(ref EmailSettings emailSettings)
        {
            return ((global::PVcBridgePackage.Interfaces.IPVcSettingsManager)this).GetSettingProperties(ref emailSettings);
        }

        bool global::PVcBridgePackage.Interfaces.IPVcSettingsManager.SetEmailProperty(string propName, object propValue)
        {
            return ((global::PVcBridgePackage.Interfaces.IPVcSettingsManager)this).SetSettingProperties<EmailSettings>(propName, propValue);
        }

        bool global::PVcBridgePackage.Interfaces.IPVcSettingsManager.GetFTPProperty(string propName, out object propValue)
        {
            return ((global::PVcBridgePackage.Interfaces.IPVcSettingsManager)this).GetSettingProperties<FTPSettings>(propName, out propValue);
        }

        bool global::PVcBridgePackage.Interfaces.IPVcSettingsManager.GetEmailProperty(string propertyName, out object value)
        {
            return ((global::PVcBridgePackage.Interfaces.IPVcSettingsManager)this).GetSettingProperties<EmailSettings>(propertyName, out value);
        }
        #endregion

        #region PVcSystemInfo.IPVcSystemInfo Interfaces

        /// <summary>
        /// Uses m_LocalSvc when set, or else asks the service provider for the local services. It
        /// returns an empty string when neither gives one.
        /// </summary>
        string IPVcSystemInfo.GetSoftwareVersion()
        {
            IPVcLocalServices localSvc = m_LocalSvc ?? m_ServiceProvider.GetService(typeof(SPVcBridgeServicesLocal)) as IPVcLocalServices;
            if (localSvc == null)
            {
                return "";
            }

            return localSvc.GetSoftwareVersion();
        }

        /// <summary>
        /// Rebuilds the platform version from the first two dot-separated parts of the local
        /// version string. format 0 prints minor as is; any other format pads it to three digits.
        /// For example, "2.5" becomes "2.5" or "2.005". Leading zeros are lost by the number
        /// conversion.
        /// </summary>
        string JALROTIX.PVcBridgePackage.Interfaces.PVcSystemInfo.IPVcSystemInfo.GetPlatformVersion(int format)
        {
            IPVcLocalServices localSvc = m_LocalSvc ?? m_ServiceProvider.GetService(typeof(SPVcBridgeServicesLocal)) as IPVcLocalServices;
            if (localSvc == null)
            {
                return "";
            }

            string[] platformVersionStr = localSvc.GetPlatformVersion().Split('.');
            // A string with fewer than two parts or non-numeric parts makes these conversions
            // throw; nothing here catches that.
            uint major = Convert.ToUInt32(platformVersionStr[0]);
            uint minor = Convert.ToUInt32(platformVersionStr[1]);

            if (format == 0)
            {
                return String.Format("{0}.{1}", major, minor);
            }

            return String.Format("{0}.{1:000}", major, minor);
        }

        /// <summary>
        /// Returns the local service's major version, or the fixed value 4 when no local service
        /// can be found.
        /// </summary>
        long JALROTIX.PVcBridgePackage.Interfaces.PVcSystemInfo.IPVcSystemInfo.GetPlatfomrMajorVersion()
        {
            IPVcLocalServices localSvc = m_LocalSvc ?? m_ServiceProvider.GetService(typeof(SPVcBridgeServicesLocal)) as IPVcLocalServices;
            if (localSvc != null)
            {
                return localSvc.GetPlatfomrMajorVersion();
            }

            return 4;
        }

        /// <summary>
        /// Same fallback pattern as the major version, with 11 returned when no local service is
        /// available.
        /// </summary>
        long JALROTIX.PVcBridgePackage.Interfaces.PVcSystemInfo.IPVcSystemInfo.GetPlatfomrMinorVersion()
        {
            IPVcLocalServices localSvc = m_LocalSvc ?? m_ServiceProvider.GetService(typeof(SPVcBridgeServicesLocal)) as IPVcLocalServices;
            if (localSvc != null)
            {
                return localSvc.GetPlatfomrMinorVersion();
            }

            return 11;
        }

        /// <summary>
        /// Asks the bridge root (empty URL) for the FontList property and copies each returned name
        /// into fontList, with any double quotes removed. fontList is always a new list, empty on
        /// failure.
        /// </summary>
        bool JALROTIX.PVcBridgePackage.Interfaces.PVcSystemInfo.IPVcSystemInfo.GetFontList(out List<string> fontList)
        {
            bool ret = false;
            fontList = new List<string>();
            try
            {
                StringBuilder propPaths = new StringBuilder();
                propPaths.Append("[[\"");
                propPaths.Append("FontList");
                propPaths.Append("\"]]");

                string strArg = propPaths.ToString();
                string res = m_LocalSvc.SendBridgeCommand("", CMD_GETPROPERTY, strArg, REQ_POST);

                if (!IsResponseError(res))
                {
                    JObject ans = JObject.Parse(res);

                    // ["arial","Arial Black",......]
                    JArray propvals = (JArray)ans["propvals"];
                    // The reply holds one value per requested path; the font array is the first
                    // and only one.
                    JArray retjobj = (JArray)propvals[0];

                    for (int i = 0; i < retjobj.Count; i++)
                    {
                        JTokenType jtype = retjobj.Type;
                        if (jtype != JTokenType.Object)
                        {
                            // Convert '"Arial Black"' to 'Arial Black' 
                            JValue jval = (JValue)retjobj[i];
                            string font = jval.Value.ToString().Replace("\"", "");
                            fontList.Add(font);
                        }
                    }
                    ret = true;
                }
            }
            catch (Exception exc)
            {
                Debug.WriteLine(exc);
            }
            return ret;
        }

        /// <summary>
        /// Reads the SystemImages property of the application and returns each child of the first
        /// value as a string. Returns false with an empty list on an error reply or exception.
        /// </summary>
        bool JALROTIX.PVcBridgePackage.Interfaces.PVcSystemInfo.IPVcSystemInfo.GetSystemImageList(out List<string> imageList)
        {
            imageList = new List<string>();
            bool ret = false;
            try
            {
                string url = string.Format("/Applications/{0}", m_AppId.ToString());
                string strArg = "[[\"SystemImages\"]]";
                string res = m_LocalSvc.SendBridgeCommand(url, CMD_GETPROPERTY, strArg, REQ_POST);

                if (!IsResponseError(res))
                {
                    JObject ansJObj = JObject.Parse(res);
                    JArray ansJArray = (JArray)ansJObj["propvals"];

                    foreach (JToken child in ansJArray[0].Children())
                    {
                        imageList.Add((string)child);
                    }
                    ret = true;
                }
            }
            catch (Exception exc)
            {
                Debug.WriteLine(exc);
            }
            return ret;
        }

        /// <summary>
        /// Identical to GetSystemImageList except that it asks for the AppImages property.
        /// </summary>
        bool JALROTIX.PVcBridgePackage.Interfaces.PVcSystemInfo.IPVcSystemInfo.GetAppImageList(out List<string> imageList)
        {
            imageList = new List<string>();
            bool ret = false;
            try
            {
                string url = string.Format("/Applications/{0}", m_AppId.ToString());
                string strArg = "[[\"AppImages\"]]";
                string res = m_LocalSvc.SendBridgeCommand(url, CMD_GETPROPERTY, strArg, REQ_POST);

                if (!IsResponseError(res))
                {
                    JObject ansJObj = JObject.Parse(res);
                    JArray ansJArray = (JArray)ansJObj["propvals"];

                    foreach (JToken child in ansJArray[0].Children())
                    {
                        imageList.Add((string)child);
                    }
                    ret = true;
                }
            }
            catch (Exception exc)
            {
                Debug.WriteLine(exc);
            }
            return ret;
        }

        /// <summary>
        /// Reads RTEProcessCount from the bridge root and returns it as an int. A reply containing
        /// an "error" key gives 0.
        /// </summary>
        int IPVcSystemInfo.GetMvRTEProcessNumber()
        {
            int ret = 0;

            StringBuilder propPaths = new StringBuilder();
            propPaths.Append("[[\"");
            propPaths.Append("RTEProcessCount");
            propPaths.Append("\"]]");

            string strArg = propPaths.ToString();

            string ans = m_LocalSvc.SendBridgeCommand("", CMD_GETPROPERTY, strArg, REQ_POST);

            JObject jobj = JObject.Parse(ans);

            JToken errjobj;
            // The reply is checked directly for an "error" member here rather than through
            // IsResponseError.
            bool hasError = jobj.TryGetValue("error", out errjobj);

            if (!hasError)
            {
                JArray retjobj = (JArray)jobj["propvals"];
                JValue jval = (JValue)retjobj[0];
                ret = jval.Value<int>();
            }

            return ret;
        }

        #endregion

        #region PVcTagManager Interfaces

        /// <summary>
        /// Removes several tags of one kind in a single block-remove request and reports success
        /// per id in results, in the same order as ids. results is pre-filled with false, so an
        /// unsupported tag type, an error reply or an exception leaves every entry false.
        /// </summary>
        private void DeleteTags(TagEnum tagType, List<int> ids, out List<bool> results)
        {
            results = new List<bool>();
            for (int i = 0; i < ids.Count; ++i)
            {
                results.Add(false);
            }

            try
            {
                string url;
                if (tagType == TagEnum.ExternalTag)
                {
                    url = "/Applications/" + m_AppId.ToString(CultureInfo.InvariantCulture) + "/TagManager/ExternalTags";
                }
                else if (tagType == TagEnum.MemoryTag)
                {
                    url = "/Applications/" + m_AppId.ToString(CultureInfo.InvariantCulture) + "/TagManager/MemoryTags";
                }
                else
                {
                    return;
                }

                StringBuilder strArg = new StringBuilder();
                // Each id becomes one sub-request; ids [3,7] produce
                // [{"params":[],"blockRequests":[{"subElem":3,"cmdData":[false]},{"subElem":7,"cmdData":[false]}]}].
                strArg.Append("[{\"params\":[],\"blockRequests\":[");

                bool first = true;
                foreach (int id in ids)
                {
                    // The first flag puts commas only between entries, never before the first.
                    if (first)
                    {
                        first = false;
                    }
                    else
                    {
                        strArg.Append(",");
                    }
                    strArg.Append("{\"subElem\":" + id.ToString(CultureInfo.InvariantCulture) + ",\"cmdData\":[false]}");
                }

                strArg.Append("]}]");

                string strArgRemove = strArg.ToString();
                string res = m_LocalSvc.SendBridgeCommand(url, CMD_BLOCK_REMOVE, strArgRemove, REQ_POST);

                if (!IsResponseError(res))
                {
                    // Deletion has been succeeded
                    JObject jobj = JObject.Parse(res);
                    JArray blockResponsesJArray = (JArray)jobj["blockResponses"];

                    // Block responses are matched to ids by position. Each response's cmdData is
                    // checked as its own reply, so a single id can fail while the others succeed.
                    for (int i = 0; i < blockResponsesJArray.Count; i++)
                    {
                        JToken jtok = blockResponsesJArray[i].SelectToken("cmdData");
                        string ans = jtok.ToString();
                        results[i] = !IsResponseError(ans);
                    }

                    // Invalidation and the tag-list event follow any accepted block request, even
                    // if some individual removals failed.
                    SetApplicationInvalid();
                    m_PVcTagManagerEventPublisher.FireTagListChangedEvent();
                }
            }
            catch (Exception exc)
            {
                Debug.WriteLine(exc);
            }
        }

        /// <summary>
        /// Writes one property of an external or memory tag. The tag kind picks both the URL and
        /// the class used to map propName to its runtime path. Any other kind returns false at
        /// once.
        /// </summary>
        private bool SetTagProperty(TagEnum tagType, int id, string propName, object propValue)
        {
            bool ret = false;
            try
            {
                string url;
                Type type;
                if (tagType == TagEnum.ExternalTag)
                {
                    url = "/Applications/" + m_AppId.ToString(CultureInfo.InvariantCulture) + "/TagManager/ExternalTags/" + id.ToString(CultureInfo.InvariantCulture);
                    type = typeof(ExternalTag);
                }
                else if (tagType == TagEnum.MemoryTag)
                {
                    url = "/Applications/" + m_AppId.ToString(CultureInfo.InvariantCulture) + "/TagManager/MemoryTags/" + id.ToString(CultureInfo.InvariantCulture);
                    type = typeof(MemoryTag);
                }
                else
                {
                    return false;
                }

                string proppath;
                GetRuntimePropName(type, propName, out proppath);
                ret = this.SetProperty(url, proppath, propValue);
                // Runs after every write attempt that was not interrupted by an exception,
                // whatever its result.
                SetApplicationInvalid();

                // Only a successful rename fires the tag-list event; other property changes do
                // not.
                if (ret && propName == "Name")
                {
                    m_PVcTagManagerEventPublisher.FireTagListChangedEvent();
                }
            }
            catch (Exception exc)
            {
                Debug.WriteLine(exc);
            }

            return ret;
        }

        /**
        *  \Brief     Add a External Tag.
        *
        *  \Param    tag             External Tag to add.
        *              id       New created ExternalTag Id to return
        *
        *  \Return   bool
        */
        public bool AddExternalTag(ExternalTag tag, out Int32 id)
        {
            // id stays 0 and the result false unless the add command succeeds.
            bool ret = false;
            id = 0;

            try
            {
                string url = "/Applications/" + m_AppId.ToString(CultureInfo.InvariantCulture) + "/TagManager/ExternalTags";
                string res = string.Empty;

                Type TypeExternalTag = tag.GetType();
                StringBuilder strArgProps = new StringBuilder();
                StringBuilder strArgVals = new StringBuilder();

                //ExternalTagAttrList contains only runtime property
                List<string> ExternalTagAttrList = new List<string>();
                // These ten names are the runtime properties copied from tag into the add command.
                // A property left out of this list is not sent when the tag is created.
                ExternalTagAttrList.Add("Name");
                ExternalTagAttrList.Add("Description");
                ExternalTagAttrList.Add("Address");
                ExternalTagAttrList.Add("MaxValue");
                ExternalTagAttrList.Add("MinValue");
                ExternalTagAttrList.Add("Scaling");
                ExternalTagAttrList.Add("RawMin");
                ExternalTagAttrList.Add("RawMax");
                ExternalTagAttrList.Add("ScaledMin");
                ExternalTagAttrList.Add("ScaledMax");

                List<string> propNames;
                GetRuntimePropNameList(TypeExternalTag, ExternalTagAttrList, out propNames);
                string strProp = ConvertCommaSeparatedString<string>(propNames);
                strArgProps.Append("[");
                strArgProps.Append(strProp);
                strArgProps.Append("]");

                List<object> propValues;
                // Values are read from tag in the order of propNames, so the two arrays line up
                // position by position.
                GetRuntimePropValueList(tag, TypeExternalTag, propNames, out propValues);
                string strPropVal = ConvertCommaSeparatedString<object>(propValues);
                strArgVals.Append("[");
                strArgVals.Append(strPropVal);
                strArgVals.Append("]");
                // The command argument is ["", [names...], [values...]], with an empty first
                // element followed by the parallel name and value arrays.
                string strArg = "[\"\"," + strArgProps.ToString() + "," + strArgVals.ToString() + "]";
                res = m_LocalSvc.SendBridgeCommand(url, CMD_ADD, strArg, REQ_POST);

                if (!IsResponseError(res))
                {
                    // New user tag has been successfully created
                    // Get its Id
                    JObject jobj = JObject.Parse(res);
                    // As with users, the new tag's id is read from the first device entry of the
                    // reply.
                    id = (int)jobj.SelectToken("devices[0].devId");

                    ret = true;

                    // The tag-list event is fired before the application is marked invalid.
                    m_PVcTagManagerEventPublisher.FireTagListChangedEvent();
                    SetApplicationInvalid();
                }
            }
            catch (Exception exc)
            {
                Debug.WriteLine(exc);
            }

            return ret;
        }

        /**
        *  \Brief     Get External Tag properties..
        *
        *  \Param    id       External Tag unique id to query
        *               tag            Tag variable to set properties
        *
        *  \Return   bool
        */
        public bool GetExternalTag(Int32 id, out ExternalTag tag)
        {
            // Reads every property of the tag at its id URL into a new ExternalTag.
            string url = "/Applications/" + m_AppId.ToString(CultureInfo.InvariantCulture) + "/TagManager/ExternalTags/" + id.ToString(CultureInfo.InvariantCulture);
            bool ret = this.GetProperties<ExternalTag>(url, out tag);
            if (!ret)
            {
                return false;
            }
            (tag).Id = id;
            // Id is assigned from the argument after the read, and only when the read succeeded.
            return true;
        }

        /**
        *  \Brief     Set External Tag property.
        *
        *  \Param    id            External Tag unique id to query
        *              propName    Property name (Should be same with Runtime property name)
        *              propValue   A property value
        *
        *  \Return   bool
        */
        public bool SetExternalTagProperty(Int32 id, string propName, object propValue)
        {
            // Delegates to SetTagProperty, so a successful change of Name also fires the tag-list
            // event.
            return this.SetTagProperty(TagEnum.ExternalTag, id, propName, propValue);
        }

        #endregion
    }
}
