/*
 * Forwards application-management requests from the designer to the runtime engine and routes
 * event subscriptions to publisher objects, as one part of the PVcBridgeServices class. Each query
 * or update resolves a local bridge service, builds a parameter string of property names and, for
 * writes, their values, and sends it with SendBridgeCommand to a resource path built from an
 * application id. Reads then take their results by position from the "propvals" array of the
 * reply. The methods share m_AppId, the two service sources m_ServiceProvider and m_LocalSvc, the
 * cached flag m_bIsValid and the event publisher fields. The generic Subscribe and Unsubscribe
 * methods map an event-type enum value onto one concrete publisher event and attach or detach the
 * caller's delegate only when its argument type matches that event.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PVcBridgePackage.Interfaces;
using JALROTIX.CommonLibrary.Designtime;
using JALROTIX.CommonLibrary.Designtime.Events;
using JALROTIX.CommonLibrary.Runtime;
using JALROTIX.CommonLibrary.Runtime.ApplicationManager;
using JALROTIX.PVcBridgePackage.Interfaces;
using JALROTIX.PVcBridgePackage.Interfaces.PanelDevices;
using JALROTIX.PVcBridgePackage.Interfaces.PVcApplicationManager;
using JALROTIX.PVcBridgePackage.Interfaces.PVcEventPublisher;
using JALROTIX.PVcBridgePackage.Interfaces.PVcLocalServices;
using JALROTIX.PVcBridgePackage.Interfaces.PVcRecipeManager;
using JALROTIX.PVcBridgePackage.Interfaces.PVcScreenManager;
using JALROTIX.PVcBridgePackage.Interfaces.PVcSecurityManager;
using JALROTIX.PVcBridgePackage.Interfaces.PVcSystemInfo;
using JALROTIX.PVcBridgePackage.Interfaces.PVcTagManager;


namespace JALROTIX.PVcBridgePackage.Services
{
    public partial class PVcBridgeServices : IPVcAlarmManager, IPVcCommunicationManager, IPVcLocaleManager, 
        IPVcRecipeManager, IPVcScreenManager, IPVcPanelDevices, IPVcApplicationManager, 
        IPVcEventPublisher, SPVcBridgeServices, IPVcSecurityManager, IPVcSettingsManager, 
        IPVcSystemInfo, IPVcTagManager
    {
        #region whole class

        #region Application Methods

        /// <summary>
        /// Reads the "ApplicationName" property of the application identified by m_AppId. When no
        /// bridge can be resolved or the reply is an error, the out value stays empty and the
        /// result is false; otherwise the first element of "propvals" is returned. Parsing is
        /// outside any try block, so a reply that is not JSON or that lacks "propvals" raises an
        /// exception to the caller.
        /// </summary>
        bool IPVcApplicationManager.GetApplicationName(out string applicationName)
        {
            bool bRetVal = false;
            // Set before any early return because an out parameter must be assigned on every path.
            applicationName = string.Empty;

            IPVcLocalServices Bridge = null;
            // Bridge resolution: the service provider wins whenever it is set, even if GetService
            // yields null or an object that is not IPVcLocalServices. m_LocalSvc is consulted only
            // when m_ServiceProvider itself is null. Every method in this file that uses this
            // pattern returns false when both are null.
            if (m_ServiceProvider != null)
            {
                Bridge = m_ServiceProvider.GetService(typeof(SPVcBridgeServicesLocal)) as IPVcLocalServices;
            }
            else if (m_LocalSvc != null)
            {
                Bridge = m_LocalSvc;
            }

            if (Bridge != null)
            {
                // For example, m_AppId 5 gives "/Applications/5".
                string resource = "/Applications/" + m_AppId.ToString();
                string result;

                StringBuilder ars = new StringBuilder();
                List<string> args = new List<string>();
                args.Add("ApplicationName");
                // With the single name in args the loop body never runs, and param becomes
                // [["ApplicationName"]], a nested array holding the property names to read. Names
                // are wrapped in quotes but not escaped, so they must not contain quote
                // characters.
                ars.Append("[["); ars.Append("\"" + args[0] + "\"");
                for (int i = 1; i < args.Count; i++) { ars.Append(","); ars.Append("\"" + args[i] + "\""); }
                ars.Append("]]");
                String param = ars.ToString();
                // Reads go out as POST with CMD_GETPROPERTY and carry the name list in param;
                // within this file only the thumbnail request uses REQ_GET.
                result = Bridge.SendBridgeCommand(resource, CMD_GETPROPERTY, param, REQ_POST);
                // Returning here leaves applicationName as the empty string set above.
                if (IsResponseError(result)) { return false; }

                JObject response = JObject.Parse(result);
                JArray vals = (JArray)response["propvals"];
                // Reply values come back in the same order as the requested names, so index 0 is
                // the application name; a JSON null yields a null string.
                applicationName = (string)vals[0];
                bRetVal = true;
            }
            return bRetVal;
        }

        /// <summary>
        /// Fills MonitorWidth and MonitorHeight of the caller's application value. Other members
        /// are left as they were, and nothing is written when no bridge is found or the reply is an
        /// error.
        /// </summary>
        bool IPVcApplicationManager.GetMonitorSize(ref JALROTIX.CommonLibrary.Runtime.ApplicationManager.PVcApplication application)
        {
            IPVcLocalServices Bridge = null;
            if (m_ServiceProvider != null)
            {
                Bridge = m_ServiceProvider.GetService(typeof(SPVcBridgeServicesLocal)) as IPVcLocalServices;
            }
            else if (m_LocalSvc != null)
            {
                Bridge = m_LocalSvc;
            }

            if (Bridge != null)
            {
                StringBuilder ars = new StringBuilder();
                List<string> args = new List<string>();
                args.Add("MonitorWidth");
                args.Add("MonitorHeight");
                // Two names give [["MonitorWidth","MonitorHeight"]]: the first name is written
                // before the loop, and the loop adds a comma before each later name.
                ars.Append("[["); ars.Append("\"" + args[0] + "\"");
                for (int i = 1; i < args.Count; i++) { ars.Append(","); ars.Append("\"" + args[i] + "\""); }
                ars.Append("]]");
                String param = ars.ToString();
                // An empty resource string is sent instead of an /Applications/ path, so this
                // query is not tied to m_AppId.
                string result = Bridge.SendBridgeCommand(string.Empty, CMD_GETPROPERTY, param, REQ_POST);
                if (IsResponseError(result))
                {
                    return false;
                }
                JObject response = JObject.Parse(result);
                JArray vals = (JArray)response["propvals"];
                // Positions follow the request order: propvals[0] is the width and propvals[1] the
                // height, so "propvals":[800,480] sets width 800 and height 480. The int casts
                // throw if a value is missing or not numeric, and nothing in this method catches
                // that.
                application.MonitorWidth = (int)vals[0];
                application.MonitorHeight = (int)vals[1];
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reads the boolean "Modified" property of the application identified by m_AppId. Unlike
        /// GetApplicationName it has no early return: on an error reply bRetVal stays false and
        /// isModified stays false. Callers must check the return value before trusting isModified.
        /// </summary>
        bool IPVcApplicationManager.IsApplicationModified(out bool isModified)
        {
            bool bRetVal = false;
            isModified = false;

            IPVcLocalServices Bridge = null;
            if (m_ServiceProvider != null)
            {
                Bridge = m_ServiceProvider.GetService(typeof(SPVcBridgeServicesLocal)) as IPVcLocalServices;
            }
            else if (m_LocalSvc != null)
            {
                Bridge = m_LocalSvc;
            }

            if (Bridge != null)
            {
                string resource = "/Applications/" + m_AppId.ToString();
                string param = "[[\"Modified\"]]";
                // Apart from m_AppId, resource and param are fixed strings, so the result depends
                // only on which application is current.
                string result = Bridge.SendBridgeCommand(resource, CMD_GETPROPERTY, param, REQ_POST);
                if (!IsResponseError(result))
                {
                    JObject response = JObject.Parse(result);
                    JArray vals = (JArray)response["propvals"];
                    // A token that is not a boolean throws from this cast, and no try block wraps
                    // this method.
                    isModified = (bool)vals[0];
                    bRetVal = true;
                }
            }
            return bRetVal;
        }


        /// <summary>
        /// Uses the same request shape as IsApplicationModified, but for "PreviouslySaved". On any
        /// failure both the return value and isPreviouslySaved are false.
        /// </summary>
        bool IPVcApplicationManager.IsApplicationPreviouslySaved(out bool isPreviouslySaved)
        {
            bool bRetVal = false;
            isPreviouslySaved = false;

            IPVcLocalServices Bridge = null;
            if (m_ServiceProvider != null)
            {
                Bridge = m_ServiceProvider.GetService(typeof(SPVcBridgeServicesLocal)) as IPVcLocalServices;
            }
            else if (m_LocalSvc != null)
            {
                Bridge = m_LocalSvc;
            }

            if (Bridge != null)
            {
                string resource = "/Applications/" + m_AppId.ToString();
                string param = "[[\"PreviouslySaved\"]]";
                string result = Bridge.SendBridgeCommand(resource, CMD_GETPROPERTY, param, REQ_POST);
                if (!IsResponseError(result))
                {
                    JObject response = JObject.Parse(result);
                    JArray vals = (JArray)response["propvals"];
                    isPreviouslySaved = (bool)vals[0];
                    bRetVal = true;
                }
            }
            return bRetVal;
        }


        /// <summary>
        /// Delegates to SetRTEApplicationStatus with the caller's appId rather than m_AppId, so it
        /// can target an application other than the current one.
        /// </summary>
        bool IPVcApplicationManager.SetApplicationStatus(int appId, ApplicationStatusEnum status)
        {
            return SetRTEApplicationStatus(appId, status);
        }


        /// <summary>
        /// Unloads by setting the Status property to APPLICATION_STATUS_UNLOADED through the same
        /// helper that SetApplicationStatus uses, always for m_AppId. Any exception from the bridge
        /// calls in the try block is swallowed and reported only as false.
        /// </summary>
        bool IPVcApplicationManager.UnloadApplication()
        {
            bool bRet = false;
            try
            {
                bool oldValid = false;
                IPVcApplicationManager manager = this as IPVcApplicationManager;
                manager.IsApplicationPreviouslySaved(out oldValid);

                //now try to unload the application
                IPVcLocalServices Bridge = null;
                if (m_ServiceProvider != null)
                {
                    Bridge = m_ServiceProvider.GetService(typeof(SPVcBridgeServicesLocal)) as IPVcLocalServices;
                }
                else if (m_LocalSvc != null)
                {
                    Bridge = m_LocalSvc;
                }

                // The bridge is resolved here only to decide whether to go on;
                // SetRTEApplicationStatus resolves it again on its own.
                if (Bridge != null)
                {
                    // The status is written for the current m_AppId.
                    bRet = SetRTEApplicationStatus(m_AppId, ApplicationStatusEnum.APPLICATION_STATUS_UNLOADED);
                }
            }
            catch (Exception) { }
            return bRet;
        }

        /// <summary>
        /// Requests a thumbnail for one image of the current application with a GET. The result is
        /// true whenever the call returns without throwing, because the reply is not passed through
        /// IsResponseError here.
        /// </summary>
        bool IPVcApplicationManager.GetImageThumbnail(string imageName, out string imagePath)
        {
            bool bRetVal = false;

            string resource = string.Empty;
            string tempPath = string.Empty;
            string bmpBase64 = string.Empty;
            imagePath = string.Empty;

            try
            {
                // For example, m_AppId 5 and imageName "logo" give "/Applications/5/Images/logo".
                // The name is appended as given, with no encoding.
                resource = "/Applications/" + m_AppId.ToString() + "/Images/" + imageName;
                // Uses m_LocalSvc directly instead of the service-provider lookup. If it is null,
                // the NullReferenceException is caught and the method returns false with an empty
                // imagePath.
                bmpBase64 = m_LocalSvc.SendBridgeCommand(resource, CMD_GETTHUMBNAIL, "", REQ_GET);
                // The reply string is stored in imagePath unchanged; no decoding or file writing
                // happens in this method.
                imagePath = bmpBase64;
                bRetVal = true;
            }
            catch (Exception) { }
            return bRetVal;
        }


        /// <summary>
        /// Writes the "Modified" property; for example, isModified true sends
        /// [["Modified"],[true]]. The first inner array names the properties and the second holds
        /// their values in the same order.
        /// </summary>
        bool IPVcApplicationManager.SetApplicationModified(bool isModified)
        {
            bool bRetVal = false;

            try
            {
                string resource = "/Applications/" + m_AppId.ToString();
                string param = isModified ? "[[\"Modified\"],[true]]" : "[[\"Modified\"],[false]]";
                // Like the thumbnail request, this write goes through m_LocalSvc only. A null
                // service ends up in the catch below and the method returns false.
                string result = m_LocalSvc.SendBridgeCommand(resource, CMD_SETPROPERTY, param, REQ_POST);
                if (!IsResponseError(result))
                {
                    // Runs after every successful write, whether isModified is true or false.
                    SetApplicationInvalid();
                    bRetVal = true;
                }
            }
            catch (Exception) { }
            return bRetVal;
        }


        /// <summary>
        /// Reads the "Valid" property and stores it in m_bIsValid as well as in the out parameter.
        /// Exceptions from sending or parsing are caught here, unlike in the other readers in this
        /// file, and yield false with isValid false.
        /// </summary>
        bool IPVcApplicationManager.IsApplicationValid(out bool isValid)
        {
            bool bRetVal = false;
            isValid = false;
            try
            {
                IPVcLocalServices Bridge = null;
                if (m_ServiceProvider != null)
                {
                    Bridge = m_ServiceProvider.GetService(typeof(SPVcBridgeServicesLocal)) as IPVcLocalServices;
                }
                else if (m_LocalSvc != null)
                {
                    Bridge = m_LocalSvc;
                }

                if (Bridge != null)
                {
                    string resource = "/Applications/" + m_AppId.ToString();
                    StringBuilder resultBuilder = new StringBuilder();
                    string param = "[[\"Valid\"]]";
                    string result = Bridge.SendBridgeCommand(resource, CMD_GETPROPERTY, param, REQ_POST);
                    // An error reply returns before m_bIsValid is touched, so the field keeps its
                    // previous value.
                    if (IsResponseError(result))
                    {
                        return false;
                    }
                    JObject response = JObject.Parse(result);
                    JArray vals = (JArray)response["propvals"];
                    isValid = (bool)vals[0];
                    // The field is updated only here, after a successful read.
                    m_bIsValid = isValid;
                    bRetVal = true;
                }
            }
            catch (Exception)
            {
            }
            return bRetVal;
        }


        /// <summary>
        /// Writes "Valid" through m_LocalSvc using the same [[names],[values]] layout as
        /// SetApplicationModified, but triggers nothing else on success. m_bIsValid is not updated
        /// here; it changes only on the next successful IsApplicationValid call.
        /// </summary>
        bool IPVcApplicationManager.SetApplicationValidity(bool isApplicationValid)
        {
            bool bRetVal = false;
            try
            {
                string resource = "/Applications/" + m_AppId.ToString();
                string param = isApplicationValid ? "[[\"Valid\"],[true]]" : "[[\"Valid\"],[false]]";
                string result = m_LocalSvc.SendBridgeCommand(resource, CMD_SETPROPERTY, param, REQ_POST);
                if (!IsResponseError(result))
                {
                    bRetVal = true;
                }
            }
            catch (Exception e)
            {
                // Exceptions are written to the configured trace listeners with message and stack,
                // then reported as false.
                Trace.WriteLine("SetApplicationValidity Method: " + e.Message);
                Trace.WriteLine(e.StackTrace);
            }
            return bRetVal;
        }

        /// <summary>
        /// Informs the Bridge that Cmx is enabled or disabled
        /// </summary>
        bool IPVcApplicationManager.SetCmxSupportValue(JALROTIX.CommonLibrary.Runtime.CMXSupport CmxSupport)
        {
            bool bRetVal = false;
            try
            {
                string resource = "/Applications/" + m_AppId.ToString();
                // The enum is converted to its number through ushort and concatenated into the
                // value array; for example, a value of 2 gives [["CMXSupport"],[2]].
                ushort val = (ushort)CmxSupport;
                string param = "[[\"CMXSupport\"],["+ val +"]]";
                string result = m_LocalSvc.SendBridgeCommand(resource, CMD_SETPROPERTY, param, REQ_POST);
                if (!IsResponseError(result))
                {
                    bRetVal = true;
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine("SetCmxSupportValue Method: " + e.Message);
                Trace.WriteLine(e.StackTrace);
            }
            return bRetVal;
        }


        /// <summary>
        /// Only raises the publisher's download-begin event; no command is sent to the bridge.
        /// </summary>
        void IPVcApplicationManager.DownloadBegin()
        {
            // fire the event
            m_PVcApplicationManagerEventPublisher.FireDownloadBeginEvent();
        }


        /// <summary>
        /// The counterpart of DownloadBegin: it raises the end event and sends nothing to the
        /// bridge.
        /// </summary>
        void IPVcApplicationManager.DownloadEnd()
        {
            // fire the event
            m_PVcApplicationManagerEventPublisher.FireDownloadEndEvent();
        }

        #endregion

        #region Application Helper Methods

        /// <summary>
        /// Shared by SetApplicationStatus and UnloadApplication. The enum's integer value becomes
        /// the Status property; for example, appId 3 with a status whose value is 2 sends
        /// [["Status"],[2]] to "/Applications/3". Returns false when no bridge is found or the
        /// reply is an error. Exceptions from the send are not caught here and reach the caller.
        /// </summary>
        private bool SetRTEApplicationStatus(int appId, ApplicationStatusEnum applicationStatus)
        {
            bool bRetVal = false;

            IPVcLocalServices Bridge = null;
            if (m_ServiceProvider != null)
            {
                Bridge = m_ServiceProvider.GetService(typeof(SPVcBridgeServicesLocal)) as IPVcLocalServices;
            }
            else if (m_LocalSvc != null)
            {
                Bridge = m_LocalSvc;
            }

            if (Bridge != null)
            {
                int val = (int)applicationStatus;
                string resource = "/Applications/" + appId.ToString();
                // The status is written as the enum's number, not its name, so its numeric values
                // are what the engine receives.
                string param = "[[\"Status\"],["+ val +"]]";
                string result = Bridge.SendBridgeCommand(resource, CMD_SETPROPERTY, param, REQ_POST);
                if (!IsResponseError(result))
                {
                    bRetVal = true;
                }
            }
            return bRetVal;
        }

        /// <summary>
        /// Sets the "AppEngineMode" property of the application identified by m_AppId from the
        /// enum's integer value. It follows the same resolve, send and check steps as
        /// SetRTEApplicationStatus.
        /// </summary>
        private bool SetApplicationMode(ApplicationModeEnum applicationMode)
        {
            bool bRetVal = false;

            IPVcLocalServices Bridge = null;
            if (m_ServiceProvider != null)
            {
                Bridge = m_ServiceProvider.GetService(typeof(SPVcBridgeServicesLocal)) as IPVcLocalServices;
            }
            else if (m_LocalSvc != null)
            {
                Bridge = m_LocalSvc;
            }

            if (Bridge != null)
            {
                int val = (int)applicationMode;
                string resource = "/Applications/" + m_AppId.ToString();
                string param = "[[\"AppEngineMode\"],[" + val + "]]";
                string result = Bridge.SendBridgeCommand(resource, CMD_SETPROPERTY, param, REQ_POST);
                if (!IsResponseError(result))
                {
                    bRetVal = true;
                }
            }
            return bRetVal;
        }
        #endregion

        #region IPVcScreenManager methods

        /// <summary>
        /// Subscribes the specified handler to the PVcScreenManagerEvent of the specified type.
        /// </summary>
        /// <typeparam name="T">The type of the event args that the handler accepts.</typeparam>
        /// <param name="eventType">The type of event to which to subscribe.</param>
        /// <param name="handler">The handler to subscribe to the event.</param>
        public void SubscribePVcScreenManagerEvent<T>(PVcScreenManagerEventType eventType, EventHandler<T> handler)
            where T : EventArgs
        {
            // Each case casts the caller's delegate to the concrete type its event needs.
            // EventHandler<T> is not variant, so the cast succeeds only when T is exactly
            // ScreenEventArgs for the screen events or NameEventArgs for the UDO events. A wrong
            // T, a null handler or an unlisted event type does nothing and reports nothing.
            switch (eventType)
            {
                case PVcScreenManagerEventType.ScreenNumberChanged:
                    {
                        var screenHandler = handler as EventHandler<ScreenEventArgs>;
                        if (screenHandler != null)
                        {
                            // Adding the same delegate twice makes it run twice per raise, because
                            // event += appends to the invocation list.
                            m_PVcScreenManagerEventPublisher.ScreenNumberChangedEvent += screenHandler;
                        }
                        break;
                    }
                case PVcScreenManagerEventType.ScreenNameChanged:
                    {
                        var screenHandler = handler as EventHandler<ScreenEventArgs>;
                        if (screenHandler != null)
                        {
                            m_PVcScreenManagerEventPublisher.ScreenNameChangedEvent += screenHandler;
                        }
                        break;
                    }
                case PVcScreenManagerEventType.ScreenAdded:
                    {
                        var screenHandler = handler as EventHandler<ScreenEventArgs>;
                        if (screenHandler != null)
                        {
                            m_PVcScreenManagerEventPublisher.ScreenAddedEvent += screenHandler;
                        }
                        break;
                    }
                case PVcScreenManagerEventType.ScreenDeleted:
                    {
                        var screenHandler = handler as EventHandler<ScreenEventArgs>;
                        if (screenHandler != null)
                        {
                            m_PVcScreenManagerEventPublisher.ScreenDeletedEvent += screenHandler;
                        }
                        break;
                    }
                // The UDO events carry NameEventArgs, so a handler typed for ScreenEventArgs that
                // is passed with this event type is dropped.
                case PVcScreenManagerEventType.UDOAdded:
                    {
                        var screenHandler = handler as EventHandler<NameEventArgs>;
                        if (screenHandler != null)
                        {
                            m_PVcScreenManagerEventPublisher.UDOAddedEvent += screenHandler;
                        }
                        break;
                    }
                case PVcScreenManagerEventType.UDODeleted:
                    {
                        var screenHandler = handler as EventHandler<NameEventArgs>;
                        if (screenHandler != null)
                        {
                            m_PVcScreenManagerEventPublisher.UDODeletedEvent += screenHandler;
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Unsubscribes the specified handler from the PVcScreenManagerEvent of the specified type.
        /// </summary>
        /// <typeparam name="T">The type of the event args that the handler accepts.</typeparam>
        /// <param name="eventType">The type of event from which to unsubscribe.</param>
        /// <param name="handler">The handler to unsubscribe from the event.</param>
        public void UnsubscribePVcScreenManagerEvent<T>(PVcScreenManagerEventType eventType, EventHandler<T> handler)
            where T : EventArgs
        {
            // Mirrors the subscribe method case for case. Removing a delegate that was never added
            // has no effect, and one call removes only one copy of a delegate that was added
            // twice.
            switch (eventType)
            {
                case PVcScreenManagerEventType.ScreenNumberChanged:
                    {
                        var Handler = handler as EventHandler<ScreenEventArgs>;
                        if (Handler != null)
                        {
                            m_PVcScreenManagerEventPublisher.ScreenNumberChangedEvent -= Handler;
                        }
                        break;
                    }
                case PVcScreenManagerEventType.ScreenNameChanged:
                    {
                        var Handler = handler as EventHandler<ScreenEventArgs>;
                        if (Handler != null)
                        {
                            m_PVcScreenManagerEventPublisher.ScreenNameChangedEvent -= Handler;
                        }
                        break;
                    }
                case PVcScreenManagerEventType.ScreenAdded:
                    {
                        var Handler = handler as EventHandler<ScreenEventArgs>;
                        if (Handler != null)
                        {
                            m_PVcScreenManagerEventPublisher.ScreenAddedEvent -= Handler;
                        }
                        break;
                    }
                case PVcScreenManagerEventType.ScreenDeleted:
                    {
                        var Handler = handler as EventHandler<ScreenEventArgs>;
                        if (Handler != null)
                        {
                            m_PVcScreenManagerEventPublisher.ScreenDeletedEvent -= Handler;
                        }
                        break;
                    }
                case PVcScreenManagerEventType.UDOAdded:
                    {
                        var Handler = handler as EventHandler<NameEventArgs>;
                        if (Handler != null)
                        {
                            m_PVcScreenManagerEventPublisher.UDOAddedEvent -= Handler;
                        }
                        break;
                    }
                case PVcScreenManagerEventType.UDODeleted:
                    {
                        var Handler = handler as EventHandler<NameEventArgs>;
                        if (Handler != null)
                        {
                            m_PVcScreenManagerEventPublisher.UDODeletedEvent -= Handler;
                        }
                        break;
                    }
            }
        }
        #endregion
        #region IPVcTagManager methods

        /// <summary>
        /// Subscribes the specified handler to the PVcTagManagerEvent of the specified type.
        /// </summary>
        /// <typeparam name="T">The type of the event args that the handler accepts.</typeparam>
        /// <param name="eventType">The type of event to which to subscribe.</param>
        /// <param name="handler">The handler to subscribe to the event.</param>
        public void SubscribePVcTagManagerEvent<T>(PVcTagManagerEventType eventType, EventHandler<T> handler)
            where T : EventArgs
        {
            // Only TagListChanged is mapped, and it needs T to be exactly EventArgs. A handler
            // declared with a derived argument type fails the cast and is not attached.
            switch (eventType)
            {
                case PVcTagManagerEventType.TagListChanged:
                    {
                        var tagHandler = handler as EventHandler<EventArgs>;
                        if (tagHandler != null)
                        {
                            m_PVcTagManagerEventPublisher.TagListChangedEvent += tagHandler;
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Unsubscribes the specified handler from the PVcTagManagerEvent of the specified type.
        /// </summary>
        /// <typeparam name="T">The type of the event args that the handler accepts.</typeparam>
        /// <param name="eventType">The type of event from which to unsubscribe.</param>
        /// <param name="handler">The handler to unsubscribe from the event.</param>
        public void UnsubscribePVcTagManagerEvent<T>(PVcTagManagerEventType eventType, EventHandler<T> handler)
            where T : EventArgs
        {
            // A handler is detached only if it equals the subscribed delegate, meaning the same
            // method and target, and passes the same exact-type cast.
            switch (eventType)
            {
                case PVcTagManagerEventType.TagListChanged:
                    {
                        var tagHandler = handler as EventHandler<EventArgs>;
                        if (tagHandler != null)
                        {
                            m_PVcTagManagerEventPublisher.TagListChangedEvent -= tagHandler;
                        }
                        break;
                    }
            }
        }
        #endregion
        #region IPVcApplicationManager methods

        /// <summary>
        /// Subscribes the specified handler to the PVcApplicationManagerEvent of the specified type.
        /// </summary>
        /// <typeparam name="T">The type of the event args that the handler accepts.</typeparam>
        /// <param name="eventType">The type of event to which to subscribe.</param>
        /// <param name="handler">The handler to subscribe to the event.</param>
        public void SubscribePVcApplicationManagerEvent<T>(PVcApplicationManagerEventType eventType, EventHandler<T> handler)
            where T : EventArgs
        {
            // The four validation and modification events take plain EventArgs, while
            // ApplicationDownload takes NameEventArgs. T must match the chosen event exactly, or
            // the call does nothing.
            switch (eventType)
            {
                case PVcApplicationManagerEventType.RuntimeValidationStarted:
                    {
                        var validateHandler = handler as EventHandler<EventArgs>;
                        if (validateHandler != null)
                        {
                            m_PVcApplicationManagerEventPublisher.ValidationStartedEvent += validateHandler;
                        }
                        break;
                    }
                case PVcApplicationManagerEventType.RuntimeValidationComplete:
                    {
                        var validateHandler = handler as EventHandler<EventArgs>;
                        if (validateHandler != null)
                        {
                            m_PVcApplicationManagerEventPublisher.ValidationCompleteEvent += validateHandler;
                        }
                        break;
                    }
                case PVcApplicationManagerEventType.ApplicationInvalid:
                    {
                        var validateHandler = handler as EventHandler<EventArgs>;
                        if (validateHandler != null)
                        {
                            m_PVcApplicationManagerEventPublisher.ApplicationInvalidEvent += validateHandler;
                        }
                        break;
                    }
                case PVcApplicationManagerEventType.ApplicationModified:
                    {
                        var validateHandler = handler as EventHandler<EventArgs>;
                        if (validateHandler != null)
                        {
                            m_PVcApplicationManagerEventPublisher.ApplicationModifiedEvent += validateHandler;
                        }
                        break;
                    }
                // DownloadEvent is a different publisher event from the begin and end events
                // raised by DownloadBegin and DownloadEnd.
                case PVcApplicationManagerEventType.ApplicationDownload:
                    {
                        var downloadHandler = handler as EventHandler<NameEventArgs>;
                        if (downloadHandler != null)
                        {
                            m_PVcApplicationManagerEventPublisher.DownloadEvent += downloadHandler;
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Unsubscribes the specified handler from the PVcApplicationManagerEvent of the specified type.
        /// </summary>
        /// <typeparam name="T">The type of the event args that the handler accepts.</typeparam>
        /// <param name="eventType">The type of event from which to unsubscribe.</param>
        /// <param name="handler">The handler to unsubscribe from the event.</param>
        public void UnsubscribePVcApplicationManagerEvent<T>(PVcApplicationManagerEventType eventType, EventHandler<T> handler)
            where T : EventArgs
        {
            // Detaches with the same type matching as the subscribe method, so it must be called
            // with the same T and event type used at subscription.
            switch (eventType)
            {
                case PVcApplicationManagerEventType.RuntimeValidationStarted:
                    {
                        var validateHandler = handler as EventHandler<EventArgs>;
                        if (validateHandler != null)
                        {
                            m_PVcApplicationManagerEventPublisher.ValidationStartedEvent -= validateHandler;
                        }
                        break;
                    }
                case PVcApplicationManagerEventType.RuntimeValidationComplete:
                    {
                        var validateHandler = handler as EventHandler<EventArgs>;
                        if (validateHandler != null)
                        {
                            m_PVcApplicationManagerEventPublisher.ValidationCompleteEvent -= validateHandler;
                        }
                        break;
                    }
                case PVcApplicationManagerEventType.ApplicationInvalid:
                    {
                        var validateHandler = handler as EventHandler<EventArgs>;
                        if (validateHandler != null)
                        {
                            m_PVcApplicationManagerEventPublisher.ApplicationInvalidEvent -= validateHandler;
                        }
                        break;
                    }
                case PVcApplicationManagerEventType.ApplicationModified:
                    {
                        var validateHandler = handler as EventHandler<EventArgs>;
                        if (validateHandler != null)
                        {
                            m_PVcApplicationManagerEventPublisher.ApplicationModifiedEvent -= validateHandler;
                        }
                        break;
                    }
                case PVcApplicationManagerEventType.ApplicationDownload:
                    {
                        var downloadHandler = handler as EventHandler<NameEventArgs>;
                        if (downloadHandler != null)
                        {
                            m_PVcApplicationManagerEventPublisher.DownloadEvent -= downloadHandler;
                        }
                        break;
                    }
            }
        }

        #endregion

        #region IPVcSecurityManager methods

        /// <summary>
        /// Subscribes the specified handler to the PVcSecurityManagerEvent of the specified type.
        /// </summary>
        /// <typeparam name="T">The type of the event args that the handler accepts.</typeparam>
        /// <param name="eventType">The type of event to which to subscribe.</param>
        /// <param name="handler">The handler to subscribe to the event.</param>
        public void SubscribePVcSecurityManagerEvent<T>(PVcSecurityManagerEventType eventType, EventHandler<T> handler)
            where T : EventArgs
        {
            // Only RightListChanged is mapped, and it needs a handler typed exactly for EventArgs;
            // any other T or event type is ignored.
            switch (eventType)
            {
                case PVcSecurityManagerEventType.RightListChanged:
                    {
                        var secHandler = handler as EventHandler<EventArgs>;
                        if (secHandler != null)
                        {
                            m_PVcSecurityManagerEventPublisher.RightListChangedEvent += secHandler;
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Unsubscribes the specified handler from the PVcSecurityManagerEvent of the specified type.
        /// </summary>
        /// <typeparam name="T">The type of the event args that the handler accepts.</typeparam>
        /// <param name="eventType">The type of event from which to unsubscribe.</param>
        /// <param name="handler">The handler to unsubscribe from the event.</param>
        public void UnsubscribePVcSecurityManagerEvent<T>(PVcSecurityManagerEventType eventType, EventHandler<T> handler)
            where T : EventArgs
        {
            // Mirrors the security subscribe method; an unmatched delegate or event type leaves
            // the invocation list unchanged.
            switch (eventType)
            {
                case PVcSecurityManagerEventType.RightListChanged:
                    {
                        var secHandler = handler as EventHandler<EventArgs>;
                        if (secHandler != null)
                        {
                            m_PVcSecurityManagerEventPublisher.RightListChangedEvent -= secHandler;
                        }
                        break;
                    }
            }
        }

        #endregion

        #region IPVcLocaleManager methods

        /// <summary>
        /// Subscribes the specified handler to the PVcLocaleManager event of the specified type.
        /// </summary>
        /// <typeparam name="T">The type of the event args that the handler accepts.</typeparam>
        /// <param name="eventType">The type of event to which to subscribe.</param>
        /// <param name="handler">The handler to subscribe to the event.</param>
        public void SubscribePVcLocaleManagerEvent<T>(PVcLocaleManagerEventType eventType, EventHandler<T> handler)
            where T : EventArgs
        {
            // The three locale events all need T to be exactly EventArgs. Subscribing the same
            // delegate twice makes it run twice each time the event is raised.
            switch (eventType)
            {
                case PVcLocaleManagerEventType.AppLanguageChanged:
                    {
                        var localHandler = handler as EventHandler<EventArgs>;
                        if (localHandler != null)
                        {
                            m_PVcLocaleManagerEventPublisher.AppLanguageChangedEvent += localHandler;
                        }
                        break;
                    }
                case PVcLocaleManagerEventType.AppLanguageTextChanged:
                {
                    var localHandler = handler as EventHandler<EventArgs>;
                    if (localHandler != null)
                    {
                        m_PVcLocaleManagerEventPublisher.AppLanguageTextChangedEvent += localHandler;
                    }
                    break;
                }
                case PVcLocaleManagerEventType.LocalePreferenceListChanged:
                    {
                        var localHandler = handler as EventHandler<EventArgs>;
                        if (localHandler != null)
                        {
                            m_PVcLocaleManagerEventPublisher.LocalePreferenceListChangedEvent += localHandler;
                        }
                        break;
                    }
            }
        }
        #endregion

        #endregion

    }
}
