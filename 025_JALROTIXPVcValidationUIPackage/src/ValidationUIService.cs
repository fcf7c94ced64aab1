/*
 * The class connects a Visual Studio package's validation results tool window to runtime
 * validation events and layers design-time checks on top of what the runtime reports. Validate
 * opens every screen, shows the results window, saves changed comms settings, records whether the
 * application was already modified, and then asks the application manager to validate. When the
 * runtime signals completion, OnRuntimeValidationComplete fetches its messages and runs a chain of
 * checks: comms configuration (with CompactLogix 5300 limits), tag addresses, email, images and
 * animation. Each check runs only if the one before it succeeded. The email stage fills
 * m_MetaobjectList and m_ScreenNameList, which the image and animation stages then read, so that
 * order must be kept. Results go to the window, and a ValidationComplete event is raised for
 * subscribers.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using System.Diagnostics;
using System.ComponentModel;
using System.Windows.Forms;
using System.Linq;
using Microsoft.VisualStudio.PlatformUI;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio;
using JALROTIX.PVcScreenEditorPackage;
using JALROTIX.PVcTagEditorPackage;
using JALROTIX.PVcBridgePackage.Interfaces;
using JALROTIX.PVcBridgePackage.Interfaces.PVcApplicationManager;
using JALROTIX.PVcPrjOrgPackage.Interfaces;
using JALROTIX.PVcValidationUIPackage.Interfaces;
using JALROTIX.PVcValidationUIPackage.Interfaces.Events;
using JALROTIX.CommonLibrary.Runtime;
using JALROTIX.CommonLibrary.Runtime.TagManager;
using JALROTIX.CommonLibrary.Runtime.AlarmManager;
using JALROTIX.PVcValidationLibrary;
using JALROTIX.CommonLibrary.Utility;
using JALROTIX.PVcBridgePackage.Interfaces.PVcTagManager;
using JALROTIX.PVcValidationLibrary.Enumerations;
using System.Text;
using JALROTIX.PVcValidationLibrary.TypeConverters;
using JALROTIX.PVcBridgePackage.Interfaces.PVcScreenManager;
using PVcBridgePackage.Interfaces;
using JALROTIX.PVcBridgePackage.Interfaces.PVcEventPublisher;
using JALROTIX.PVcSettingsPackage;
using JALROTIX.CommonLibrary;
using System.Text.RegularExpressions;
using JALROTIX.PanelDeviceLibrary.MetaObjects;
using JALROTIX.CommonLibrary.Runtime.SettingsManager;
using JALROTIX.PVcGlobalDataService.Interfaces;

namespace JALROTIX.PVcValidationUIPackage
{
    /// <summary>
    /// ValidationUIService provides methods to open/close the results window,
    /// set the results list, and clear the previous results.
    /// It implements the IValidationUIService interface.
    /// </summary>
    public class ValidationUIService : IValidationUIService, SValidationUIService
    {
        #region Constructor

        /// <summary>
        /// Stores the package and shell, and creates the publisher that the subscribe methods and
        /// event handlers share. The runtime started and complete events are subscribed only when
        /// the bridge services object can be cast to IPVcEventPublisher. If it cannot,
        /// OnRuntimeValidationStarted and OnRuntimeValidationComplete are never called, and
        /// subscribers never receive ValidationStarted or ValidationComplete from the runtime.
        /// </summary>
        public ValidationUIService(Package package, IVisualStudioShell vsShellInstance)
        {
            m_Package = package;
            m_curVSShellInstance = vsShellInstance;
            m_PVcValidationUIPackageEventPublisher = new PVcValidationUIPackageEventPublisher();

            // The same SPVcBridgeServices object is cast to different interfaces throughout the
            // class: event publisher, application manager, tag, screen, alarm and settings
            // manager. Each cast can fail on its own and yield null.
            IPVcEventPublisher iEventPublisher = Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcEventPublisher;

            //this event is fired forwarding message received from runtime
            if (iEventPublisher != null)
            {
                // The method group is converted to an explicit EventHandler<EventArgs> because
                // SubscribePVcApplicationManagerEvent is generic over the argument type.
                EventHandler<EventArgs> rTeValidationStartedHandler = OnRuntimeValidationStarted;
                //subscribe runtime validation started event
                iEventPublisher.SubscribePVcApplicationManagerEvent<EventArgs>(PVcApplicationManagerEventType.RuntimeValidationStarted, rTeValidationStartedHandler);

                // The completion handler is where results are gathered and published. The Validate
                // call only starts the runtime validation.
                EventHandler<EventArgs> rTeValidationCompletedHandler = OnRuntimeValidationComplete;
                //subscribe runtime validation complete event
                iEventPublisher.SubscribePVcApplicationManagerEvent<EventArgs>(PVcApplicationManagerEventType.RuntimeValidationComplete, rTeValidationCompletedHandler);
            }
        }
        #endregion Constructor

        #region IValidationUIService Interface

        /// <summary>
        /// OpenValidationResults method is used to show the validation results.
        /// It will create and initialize the window if it does not already exist.
        /// </summary>
        void IValidationUIService.OpenValidationResults()
        {
            // Passing true as the create argument makes FindToolWindow create instance 0 if it
            // does not exist yet. A null window or a missing frame is treated as fatal and raises
            // NotSupportedException with the resource text.
            ValidationToolWindow window = m_Package.FindToolWindow(typeof(ValidationToolWindow), 0, true) as ValidationToolWindow;
            if ((null == window) || (null == window.Frame))
            {
                throw new NotSupportedException(Resources.CanNotCreateWindow);
            }

            // Show the Results tool window
            IVsWindowFrame windowFrame = (IVsWindowFrame)window.Frame;
            // ThrowOnFailure turns a failing HRESULT from Show into an exception, so the selection
            // tracking below is skipped if showing fails.
            ErrorHandler.ThrowOnFailure(windowFrame.Show());

            // Selection tracking is optional. If the project organisation service is missing, the
            // window is still shown but not tied to any hierarchy node.
            IPVcPrjOrgService svc = (Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService);
            if (svc != null)
            {
                IVsHierarchy hier;
                uint nodeId;

                // The window is tied to the settings node of the project hierarchy. The hierarchy
                // and node id come back as out values and are passed straight through.
                svc.GetNodeHierarchy(PVcNodeHierarchy.PVcSettingsNodeHierarchy, out hier, out nodeId);
                window.TrackNodeSelection(hier, nodeId);
            }
        }

        /// <summary>
        /// CloseValidationResults method is used to hide the validation results.
        /// </summary>
        void IValidationUIService.CloseValidationResults()
        {
            // Get user control and check if it is not already closed
            ToolWindowPane window = m_Package.FindToolWindow(typeof(ValidationToolWindow), 0, false);
            // This lookup passes false as the create argument, so closing a window that was never
            // created does nothing, instead of creating it just to hide it.
            if (null != window)
            {
                // Hide the results window
                IVsWindowFrame windowFrame = (IVsWindowFrame)window.Frame;
                // A failing HRESULT from Hide becomes an exception for the caller.
                ErrorHandler.ThrowOnFailure(windowFrame.Hide());
            }
        }

        /// <summary>
        /// SetValidationResults method is used to show the validation results in the window.
        /// This method is called from the client to set the results.
        /// </summary>
        /// <param name="valResultList">Validation Message List</param>
        /// <returns>true if validation message is added,false otherwise</returns>
        bool IValidationUIService.SetValidationResults(List<ValidationMsg> valResultList)
        {
            bool bRet = false;
            // Unlike ClearValidationResults, this lookup may create the window so that results are
            // never lost. The window is not shown, though; only OpenValidationResults shows it.
            ValidationToolWindow window = m_Package.FindToolWindow(typeof(ValidationToolWindow), 0, true) as ValidationToolWindow;
            if ((null == window) || (null == window.Frame))
            {
                // Returns false when the window cannot be obtained. False is also returned when
                // its content is not a ValidationControl; otherwise the result is whatever the
                // control's SetValidationResults reports.
                return bRet;
            }

            ValidationControl control = window.Window as ValidationControl;
            if (control != null)
            {
                // Set the results
                bRet = control.SetValidationResults(valResultList);
            }

            return bRet;
        }

        /// <summary>
        /// ClearValidationResults method is used to clear the validation results in the window.
        /// This method is called from the client to reset the validation results.
        /// </summary>
        void IValidationUIService.ClearValidationResults()
        {
            // Passing false means no window is created just to clear it. If the window does not
            // exist yet, there is nothing to clear and the method returns quietly.
            ValidationToolWindow window = m_Package.FindToolWindow(typeof(ValidationToolWindow), 0, false) as ValidationToolWindow;
            if ((null == window) || (null == window.Frame))
            {
                return;
            }

            ValidationControl control = window.Window as ValidationControl;
            if (control != null)
            {
                // Remove the validation messages from the window
                control.ClearResults();
            }
        }

        /// <summary>
        /// <see cref="IValidationUIService.SubscribePVcValidationEvent{T}"/>
        /// </summary>
        void IValidationUIService.SubscribePVcValidationEvent<T>(PVcValidationUIPackageEventType eventType, EventHandler<T> handler)
        {
            EventHandler<EventArgs> nHandler;

            // Only handlers that can be cast to EventHandler<EventArgs> are attached. A handler of
            // any other delegate type casts to null and is ignored without an error, and event
            // types other than the two handled cases are also ignored.
            switch (eventType)
            {
                case PVcValidationUIPackageEventType.ValidationStarted:

                    // The generic handler is cast to the concrete delegate type that the
                    // publisher's events use. The publisher's events are declared with EventArgs,
                    // so this cast is what lets the generic interface method feed them.
                    nHandler = handler as EventHandler<EventArgs>;
                    if (null != nHandler)
                    {
                        //add event specific handler to the subscriber list in the event publisher
                        m_PVcValidationUIPackageEventPublisher.ValidationStartedEvent += nHandler;
                    }
                    break;

                case PVcValidationUIPackageEventType.ValidationComplete:

                    nHandler = handler as EventHandler<EventArgs>;
                    if (null != nHandler)
                    {
                        //add event specific handler to the subscriber list in the event publisher
                        m_PVcValidationUIPackageEventPublisher.ValidationCompleteEvent += nHandler;
                    }
                    break;
            }
        }

        /// <summary>
        /// <see cref="IValidationUIService.UnsubscribePVcValidationEvent{T}"/>
        /// </summary>
        void IValidationUIService.UnsubscribePVcValidationEvent<T>(PVcValidationUIPackageEventType eventType, EventHandler<T> handler)
        {
            EventHandler<EventArgs> nHandler;

            // This mirrors SubscribePVcValidationEvent. Removing a handler that was never added
            // leaves the event's invocation list unchanged, and handlers of other types are
            // ignored.
            switch (eventType)
            {
                case PVcValidationUIPackageEventType.ValidationStarted:

                    nHandler = handler as EventHandler<EventArgs>;
                    if (null != nHandler)
                    {
                        //remove event specific handler from the subscriber list in the event publisher
                        m_PVcValidationUIPackageEventPublisher.ValidationStartedEvent -= nHandler;
                    }
                    break;

                case PVcValidationUIPackageEventType.ValidationComplete:

                    nHandler = handler as EventHandler<EventArgs>;
                    if (null != nHandler)
                    {
                        //remove event specific handler from the subscriber list in the event publisher
                        m_PVcValidationUIPackageEventPublisher.ValidationCompleteEvent -= nHandler;
                    }
                    break;
            }
        }
        /// <summary>
        /// This method is called from the client to start the validation.
        /// </summary>
        /// <returns>true if validation succeeds, false otherwise</returns>
        bool IValidationUIService.Validate()
        {
            // The order matters. Screens are opened and the results window is shown before
            // anything is validated, and comms settings are saved before the runtime is asked to
            // validate. If the project organisation service is missing, nothing happens and false
            // is returned. A missing settings or application manager service returns false after
            // the window has already been shown.
            IPVcPrjOrgService svc = m_curVSShellInstance.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (svc == null)
            {
                return false;
            }
            //Open Screens
            svc.OpenScreenEditor();
            // Opens the screen editor and then every screen before validation continues; the
            // screen editor service's GetPannelDeviceMetaObjectFromScreen is what later supplies
            // the screen objects to GetMetaobjectList.
            svc.OpenAllScreens();

            IValidationUIService iValidationUIInst = this;
            // The call goes through the interface reference because OpenValidationResults is
            // implemented explicitly and cannot be called on this directly. It throws if the
            // window cannot be created.
            iValidationUIInst.OpenValidationResults();

            ISettingsService iSettingSvc = Package.GetGlobalService(typeof(SSettingsService)) as ISettingsService;

            if (iSettingSvc == null)
            {
                return false;
            }

            // So that the Settigns Editor's comms validation will be strictly controlled by the Settings Package.
            if (iSettingSvc.IsCommsModified())
            {
                // Pending comms edits are pushed to the runtime only when the settings package
                // reports them as modified. This way the runtime validates the current comms
                // settings.
                iSettingSvc.SaveCommsToRuntime();
            }

            IPVcApplicationManager appMgr = Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcApplicationManager;
            if (appMgr == null)
            {
                return false;
            }

            // Captures the modified flag before validation starts. ResetAppModifiedAndValidity
            // later compares against this value to decide whether to clear the modified flag
            // again. The boolean result of the query itself is not checked.
            appMgr.IsApplicationModified(out bAppModifyStateBefVald);

            // The return value only reports whether ValidateRTE succeeded. The validation messages
            // are collected later in OnRuntimeValidationComplete, when the runtime complete event
            // arrives.
            return appMgr.ValidateRTE();
        }

        /// <summary>
        /// Holds the application's modified state as read by the most recent Validate call. It
        /// stays false if Validate has never run, so ResetAppModifiedAndValidity then treats the
        /// application as unmodified before validation.
        /// </summary>
        bool bAppModifyStateBefVald;
        #endregion IValidationUIPackageService

        #region Event Handling Methods

        /// <summary>
        /// OnRuntimeValidationStarted method used to handles runtime validation started event.
        /// </summary>
        private void OnRuntimeValidationStarted(object sender, EventArgs args)
        {
            // Forwards the runtime's start notification unchanged to this package's
            // ValidationStarted subscribers.
            m_PVcValidationUIPackageEventPublisher.FireValidationStartedEvent();
        }

        /// <summary>
        /// OnRuntimeValidationComplete method used to handles runtime validation completed event.
        /// It calls IPVcApplicationManager::GetValidationMessages() method to get the validation results
        /// from the TE (Initiator). Then it binds the window controls to the validation messages list before
        /// passing the messages onto the client.
        /// </summary>
        private void OnRuntimeValidationComplete(object sender, EventArgs args)
        {
            // The stages are nested so that each runs only after the previous one returned true.
            // Every early return inside try still passes through finally, so results are always
            // pushed to the window and ValidationComplete is always raised. For example, if the
            // application manager is missing, bValidationSucceeded stays false and finally
            // replaces the list with a single 9003 error before publishing it.
            string sCurrProtocol="";
            bool bValidationSucceeded = false;
            ValidationErrors eRefValidationErrno = ValidationErrors.None;
            // The list starts empty so that finally has a non-null list to clear and publish even
            // when the runtime is never queried.
            List<ValidationMsg> valMsgList = new List<ValidationMsg>();
            
            try
            {
                // Get the validation messages from the TE
                IPVcApplicationManager iApplicationManager = Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcApplicationManager;
                if (iApplicationManager == null)
                {
                    eRefValidationErrno = ValidationErrors.ServiceNullError;
                    return;
                }

                // GetValidationMessages replaces valMsgList through its out parameter. Its boolean
                // result decides whether any design-time checks run at all.
                bValidationSucceeded = iApplicationManager.GetValidationMessages(out valMsgList);

                if (bValidationSucceeded)
                {
                    ISettingsService iSettingSvc = Package.GetGlobalService(typeof(SSettingsService)) as ISettingsService;
                    if (iSettingSvc == null)
                    {
                        eRefValidationErrno = ValidationErrors.ServiceNullError;
                        return;
                    }
                    
                    // The current protocol comes back as a string and has to be converted to
                    // EnumProtocol, because every later stage and the address validation library
                    // need the enum value.
                    iSettingSvc.GetCurrentProtocol(out sCurrProtocol);

                    ProtocolEnumConverter protocolConvert = new ProtocolEnumConverter();
                    EnumProtocol eProtocol;
                    try
                    {
                        // An ArgumentException from the converter is handled here as an exception
                        // error. Any other exception type falls through to the outer catch, which
                        // records the same error code.
                        eProtocol = (EnumProtocol)protocolConvert.ConvertFrom(sCurrProtocol);
                    }
                    catch (ArgumentException)
                    {
                        bValidationSucceeded = false;
                        eRefValidationErrno = ValidationErrors.ExceptionError;
                        return;
                    }

                    //CommsConfigValidation Validation Starts
                    bValidationSucceeded = CommsConfigValidation(iSettingSvc, eProtocol, ref valMsgList);
                    if (!bValidationSucceeded)
                    {
                        eRefValidationErrno = ValidationErrors.CommsConfigValidationError;
                    }
                    else
                    {
                        //TagAddressValidation
                        bValidationSucceeded = TagAddressValidation(iSettingSvc, eProtocol, ref valMsgList);
                        if (!bValidationSucceeded)
                        {
                            eRefValidationErrno = ValidationErrors.TagAddressValidationError;
                        }
                        else
                        {
                            // Email Config Validate
                            bValidationSucceeded = EmailConfigValidation(iSettingSvc, eProtocol, ref valMsgList);
                            if (!bValidationSucceeded)
                            {
                                eRefValidationErrno = ValidationErrors.EmailConfigValidationError;
                            }
                            else
                            {
                                // Image Config Validate
                                IPVcGlobalDataService iGlbDataService = Package.GetGlobalService(typeof(SPVcGlobalDataService)) as IPVcGlobalDataService;
                                // A missing global data service makes ValidateImageMetaObject
                                // return false, and the run then counts as an image configuration
                                // failure.
                                bValidationSucceeded = ValidateImageMetaObject(iGlbDataService, ref valMsgList);
                                // If the image stage succeeds, the animation stage runs last, and
                                // its boolean result is ignored. Its messages are kept, but it can
                                // never turn the run into a failure.
                                if (!bValidationSucceeded)
                                {
                                    eRefValidationErrno = ValidationErrors.ImageConfigValidationError;
                                }
                                else
                                {
                                    //Animation Config validate
                                    ValidateAnimationMetaObject(ref valMsgList);
                                }

                            }
                        }
                    }//if(!CommsConfigValidation)
                }
                else
                {
                    // The runtime's own report of failure skips every design-time check. The
                    // finally block then replaces everything with the generic failure message.
                    eRefValidationErrno = ValidationErrors.RunTimeValidationError;
                    Trace.WriteLine("OnRuntimeValidationComplete *** IPVcApplicationManager.GetValidationMessages Returned Failure ***");
                }
            }
            catch (Exception ex)
            {
                bValidationSucceeded = false;
                eRefValidationErrno = ValidationErrors.ExceptionError;
                Trace.WriteLine("OnRuntimeValidationComplete Ex=" + ex.Message);
            }
            finally
            {
                // Any failure discards every collected message, including those from the runtime
                // and from earlier stages that passed. It leaves only one 9003 error under the
                // "ValidationResults" location, so the specific cause reaches the trace output and
                // nowhere else.
                if (!bValidationSucceeded)
                {
                    {
                        Trace.WriteLine("OnRuntimeValidationComplete Failed due to =" + eRefValidationErrno);
                        valMsgList.Clear();
                        // A null args argument produces an empty Args string in the message.
                        AddValidationMsg(valMsgList, 9003, (int)PVcValidationMsgType.Error, "ValidationResults", null);
                    }
                }
                // Add the messages to the results window
                IValidationUIService iValidationUIInst = this;
                // SetValidationResults may create the window if it is missing. Its result is
                // ignored here.
                iValidationUIInst.SetValidationResults(valMsgList);

                // Fire the validation completed event
                m_PVcValidationUIPackageEventPublisher.FireValidationCompleteEvent();
            }
        }
        
        #endregion Event Handling Methods

        #region Private Methods
        /// <summary>
        /// Builds the extra argument that ValidationLibrary.ValidateAddress expects, and its shape
        /// depends on the protocol and controller. Modbus protocols get a comma-separated flag
        /// string, CompactLogix 5300 and MicroLogix 1100 get the controller address string, and SLC
        /// controllers get an SLCControllerSettings object. Anything else gets null, and a missing
        /// settings service gets an empty string. Protocol checks come first, so a Modbus protocol
        /// always yields a flag string whatever the controller is.
        /// </summary>
        private object GetAdvancedRules(string controllerName, EnumProtocol eProtocol, EnumController eController)
        {
            // Get setting service object
            ISettingsService iSettingSvc = Package.GetGlobalService(typeof(SSettingsService)) as ISettingsService;
            if (iSettingSvc == null)
            {
                // Returning an empty string rather than null keeps the argument non-null for the
                // library when the settings service is missing.
                return ""; //just return empty string if the service is null, this will be an error already handled in ValidateAddress functions
            }

            if(eProtocol == EnumProtocol.MODBUS || eProtocol == EnumProtocol.MODBUS_ASCII)
            {
                bool bUse10x;
                bool bUse1x;
                iSettingSvc.GetModbusSerialAddressingRules(controllerName, out bUse10x, out bUse1x);
                // Each flag is inverted: true becomes "0" and false becomes "1". For example,
                // bUse10x true and bUse1x false give "0,1".
                object rules = bUse10x ? "0," : "1,";
                rules += bUse1x ? "0" : "1";       // validation library expects it - backwards
                return rules;
            }

            if(eProtocol == EnumProtocol.MODBUS_UNSOLICITED)
            {
                int iNumInputs;
                bool bRemote10xReg;
                iSettingSvc.GetModbusUnsolicitedAddressingRules(controllerName, out iNumInputs, out bRemote10xReg);
                // Not supposed to count the holding registers in the number of inputs related to 4x validation
                object rules = bRemote10xReg ? "0,0," : "1,0,";
                rules += iNumInputs.ToString();
                return rules;
            }

            if(eProtocol == EnumProtocol.MODBUS_ETHERNET)
            {
                bool bUse10x;
                bool bUse1x;
                string modbusTCPIP_IPAddress;

                iSettingSvc.GetModbusEthernetAddressingRules(controllerName, out bUse10x, out bUse1x, out modbusTCPIP_IPAddress);

                // Uses the same inverted flags as serial Modbus, followed by the controller's IP
                // address string. For example, both flags true give "0,0," followed by the
                // address.
                object rules = bUse10x ? "0," : "1,";
                rules += bUse1x ? "0," : "1,";       // validation library expects it - backwards

                rules += modbusTCPIP_IPAddress;

                return rules;
            }

            // CompactLogix 5300 returns here with its controller address. MicroLogix 1100 gets the
            // same kind of result from the check below.
            switch(eController)
            {
                case EnumController.COMPACT_LOGIX_5300:
                {
                    string IPPath;
                    iSettingSvc.GetControllerAddress(controllerName, out IPPath);
                    return IPPath;
                }
                default:
                    break;
            }

            if(eController == EnumController.COMPACT_LOGIX_5300 ||
                eController == EnumController.MICROLOGIX_1100)
            {
                string IPPath;
                iSettingSvc.GetControllerAddress(controllerName, out IPPath);
                return IPPath;
            }

            // SLC controllers are recognised by the text of the enum name, not by explicit enum
            // values. Any controller whose EnumController name contains "SLC" takes this path.
            if(eController.ToString().Contains("SLC"))
            {
                string IPPath;
                iSettingSvc.GetControllerAddress(controllerName, out IPPath);

                List<SLCSlotConfigData> list;
                iSettingSvc.GetSLCSlotConfigData(controllerName, out list);

                // The SLC rules bundle the slot configuration list with the controller address,
                // and the validation library receives them as one object.
                SLCControllerSettings settings = new SLCControllerSettings();
                settings.listSLCConfigData = list;
                settings.controllerAddress = IPPath;

                return settings;
            }

            return null; //hopefully we never get here for an MVE driver
        }

        /// <summary>
        /// <c>TagAddressValidation</c>
        /// Validates the Tag address.
        /// </summary>
        /// <param name="settingSvc">Settings service.</param>
        /// <param name="eProtcol">Current protocol.</param>
        /// <param name="validMsgColl">refrence to list that will accumulate the validation messages.</param>
        /// <returns><c>true</c> if all test pass. <c>false</c> otherwise.</returns>
        private bool TagAddressValidation(ISettingsService settingSvc, EnumProtocol eProtcol, ref List<ValidationMsg> validMsgColl)
        {
            // Checks every external tag that has an address and appends an error for each bad one.
            // It returns false only for a missing argument or service, a failed tag fetch or an
            // exception. Error messages alone still return true, so address problems do not count
            // as a stage failure. A protocol value of 0 is treated as not set.
            try
            {
                if (null == settingSvc || (eProtcol == 0) || (null == validMsgColl))
                {
                    Trace.WriteLine("TagAddressValidation *** Triggered null condition of  " +
                    "ISettingSvc or validMsgColl or eProtcol == 0");
                    return false;
                }

                IPVcTagManager svc = Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcTagManager;
                if (null == svc)
                {
                    return false;
                }

                List<ExternalTag> extTagList;
                bool bRet = svc.GetExternalTags(out extTagList);
                if (!bRet)
                {
                    return false;
                }

                string sControllerType = null;
                // Each tag resolves its own controller. Tags with no controller use the default
                // controller name, and the controller type is looked up again for every tag.
                foreach (ExternalTag extTag in extTagList)
                {
                    string sAddress = extTag.Address;
                    if (sAddress != string.Empty)
                    {
                        // Validate Address
                        string sController = extTag.Controller;
                        if (string.IsNullOrEmpty(sController))
                        {
                            settingSvc.GetDefaultControllerName(out sController);
                        }
                        settingSvc.GetControllerTypeFromName(sController, out sControllerType);

                        int iRetVal;
                        if (string.IsNullOrEmpty(sControllerType))
                        {
                            // 3015 is reported when the controller name maps to no controller
                            // type, and the address library is not called at all.
                            iRetVal = 3015;
                        }
                        else
                        {
                            ControllerEnumConverter controllerConvert = new ControllerEnumConverter();
                            EnumController eController;
                            try
                            {
                                eController = (EnumController)controllerConvert.ConvertFrom(sControllerType);
                            }
                            catch (ArgumentException)
                            {
                                // If the controller type cannot be converted, this tag is
                                // skipped and the loop goes on to the next tag.
                                continue;
                            }

                            // The rules are rebuilt for each tag from that tag's controller. This
                            // means tags on different controllers of one project are validated
                            // with their own settings.
                            object pAdvancedStuff = GetAdvancedRules(sController, eProtcol, eController);

                            iRetVal = ValidationLibrary.ValidateAddress(sAddress, eProtcol, eController, (EnumPVcDataType)extTag.DataType, pAdvancedStuff);

                            // A result of 1 leaves the foreach over all tags. The remaining tags
                            // are not checked, no message is added for this tag, and the method
                            // still returns true.
                            if (iRetVal == 1)
                                break;

                        }

                        // Any other non-zero code becomes an error under the "Tags" location. Its
                        // Args field holds the tag name and address joined by a comma, for example
                        // "Tag1,N7:0".
                        if (iRetVal != 0)
                        {
                            // Create a validation msg and add to collection
                            // It is expected that locID will be the name of the table that the tag is in - therefore, 
                            // the locationID will need to be updated if the name of the table changes
                            AddValidationMsg(validMsgColl, iRetVal, (int)PVcValidationMsgType.Error, "Tags", new object[] { extTag.Name, extTag.Address });
                        }
                    }
                } // end of foreach TagList
            }
            catch (Exception ex)
            {
                Trace.WriteLine("TagAddressValidation Ex=" + ex.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// <c>CommsConfigValidation</c>
        /// Validates the Comms Config.
        /// </summary>
        /// <param name="settingSvc">Settings service.</param>
        /// <param name="eProtcol">Current protocol.</param>
        /// <param name="validateMsgColl">refrence to list that will accumulate the validation messages.</param>
        /// <returns><c>true</c> if all test pass. <c>false</c> otherwise.</returns>
        private bool CommsConfigValidation(ISettingsService settingSvc, EnumProtocol eProtcol, ref List<ValidationMsg> validateMsgColl)
        {
            // Only DF1 and MODBUS_ETHERNET are examined; every other protocol passes at once. Each
            // configured controller with an empty address string adds a 9001 error. CompactLogix
            // 5300 controllers are counted, and their non-empty addresses are collected for
            // L1Validations, whose result becomes this method's result.
            try
            {
                if (null == settingSvc || (eProtcol == 0) || (null == validateMsgColl))
                {
                    Trace.WriteLine("CommsConfigValidation *** Triggered null condition of  " +
                    "ISettingSvc or validateMsgColl or eProtcol == 0");
                    return false;
                }

                if (eProtcol != EnumProtocol.DF1 &&
                    eProtcol != EnumProtocol.DF1 &&
                    eProtcol != EnumProtocol.DF1 &&
                    eProtcol != EnumProtocol.MODBUS_ETHERNET)
                {
                    return true;
                }

                List<CommsConfigControllerInfo> controllerInfoList;
                // A failure to read the controller list fails the whole comms stage, and with it
                // the whole run.
                bool bRetVal = settingSvc.GetCurrCommsControlInformation(out controllerInfoList);
                if (!bRetVal)
                {
                    Trace.WriteLine("CommsConfigValidation *** ISettingsService.GetCurrCommsControlInformation Returned Failure ***");
                    return false;
                }

                ushort L1Count = 0;
                List<string> L1ControllerAddressCollection=new List<string>();
                foreach (CommsConfigControllerInfo controller in controllerInfoList)
                {
                    string controllerAddress = controller.ControllerAddress;
                    // The controller type is matched by its display string "CompactLogix 5300",
                    // not by an enum.
                    if (controller.ControllerType.Equals("CompactLogix 5300"))
                    {
                        L1Count++;

                        ///////////////////////////////////Collect all L1 address///////////////////////////////////////
                        if (!string.IsNullOrEmpty(controllerAddress))
                        {
                            L1ControllerAddressCollection.Add(controllerAddress);
                        }
                    }

                    // Only an exactly empty address string adds 9001.
                    if (controllerAddress == string.Empty)
                    {
                        AddValidationMsg(validateMsgColl, 9001, (int)PVcValidationMsgType.Error, "CommunicationSettings", null);
                    }
                }

                return L1Validations(validateMsgColl, L1Count, L1ControllerAddressCollection);
            }
            catch (Exception ex)
            {
                Trace.WriteLine("CommsConfigValidation Ex=" + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Returns true at once when there is no CompactLogix 5300 controller. Otherwise it adds
        /// warnings when there is more than one such controller, when an address does not match the
        /// pattern, or when there are more than 50 user screens, 400 external tags or 400 alarms.
        /// bValidationSucceed becomes true whenever a warning is added, and in that case
        /// ResetAppModifiedAndValidity decides the return value. A missing screen, tag or alarm
        /// service, or a failed alarm fetch, returns false.
        /// </summary>
        private bool L1Validations(List<ValidationMsg> validateMsgColl, ushort uiL1Count, List<string> L1ControllerAddressCollection)
        {
            try
            {
                bool bValidationSucceed = false;

                //Logix L1 controller count check
                if (uiL1Count > 1)
                {
                    // The count check runs before the zero check, so two or more L1 controllers
                    // add 9002 before the address checks.
                    AddValidationMsg(validateMsgColl, 9002, (int)PVcValidationMsgType.Warning, "CommunicationSettings", null);
                    bValidationSucceed = true;
                }

                if (uiL1Count <= 0)
                {
                    return true;
                }
                
                //L1 Comms address check
                foreach (string stL1Address in L1ControllerAddressCollection)
                {

                   //regular expression for lengthy or exceptional L1 address
                    string pattern = @"^(?#IPAndPath)[\w.]+?,\d{1,3},\d{1,3}$";

                    bool bIsValid = Regex.IsMatch(stL1Address, pattern, RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
                    if (!bIsValid)
                    {
                        AddValidationMsg(validateMsgColl, 9007, (int)PVcValidationMsgType.Warning, "CommunicationSettings", null);
                        bValidationSucceed = true;
                    }
                }
                
                //Get Screen Count
                IPVcScreenManager iScreenManager = Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcScreenManager;
                if (iScreenManager == null)
                {
                    Trace.WriteLine("L1Validations *** IPVcScreenManager Service is NULL ***");
                    return false;
                }
                else
                {
                    List<Device> listDevice;
                    bool bRetVal = iScreenManager.GetScreens(out listDevice);
                    if ((bRetVal) && (listDevice != null))
                    {
                        // Two entries returned by GetScreens are subtracted as the system and
                        // template screens. For example, 55 entries give 53 user screens, which
                        // exceeds 50 and adds 9004 with Args "50,53".
                        int totalScreenCnt = listDevice.Count - 2; //Hide the system screen and template screen
                        if (totalScreenCnt > 50)
                        {
                           AddValidationMsg(validateMsgColl, 9004, (int)PVcValidationMsgType.Warning, "Screens", new object[] { 50, totalScreenCnt });
                            bValidationSucceed = true;
                        }
                    } else
                    {
                        // A failed screen fetch is only traced and does not fail the stage, unlike
                        // a failed alarm fetch below.
                        Trace.WriteLine("L1Validations *** IPVcScreenManager GetScreens Method Fails ***");
                    }
                }

                //Get Tag Count
                IPVcTagManager iTagManager = Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcTagManager;
                if (iTagManager == null)
                {
                    Trace.WriteLine("L1Validations *** IPVcTagManager Service is NULL ***");
                    return false;
                }
                else
                {
                    List<ExternalTag> listTag;
                    bool bRetVal = iTagManager.GetExternalTags(out listTag);
                    if ((bRetVal) && (listTag != null))
                    {
                        int tagCnt = listTag.Count;
                        // More than 400 external tags adds 9005, with the limit and the actual
                        // count as arguments; exactly 400 passes.
                        if (tagCnt > 400)
                        {
                            AddValidationMsg(validateMsgColl, 9005, (int)PVcValidationMsgType.Warning, "Tags", new object[] { 400, tagCnt });
                            bValidationSucceed = true;
                        }
                    }
                    else
                    {
                        Trace.WriteLine("L1Validations *** IPVcTagManager GetExternalTags method fails  ***");
                    }
                }

                //Get Alarm Count
                IPVcAlarmManager iAlarmManager = Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcAlarmManager;
                if (iAlarmManager == null)
                {
                    Trace.WriteLine("L1Validations *** IPVcAlarmManager Service is NULL ***");
                    return false;
                }
                else
                {
                    List<AlarmConfigSpec> listAlarm;
                    bool bRetVal = iAlarmManager.GetAlarmConfigSpecs(out listAlarm);
                    if ((bRetVal == false) || (listAlarm == null))
                    {
                        Trace.WriteLine("L1Validations *** IPVcAlarmManager GetAlarmConfigSpecs method fails  ***");
                        // This fetch failure returns false, so it fails the comms stage. Failed
                        // screen and tag fetches above do not.
                        return false;
                    }

                    int alarmCnt = listAlarm.Count;
                    if (alarmCnt > 400)
                    {
                        AddValidationMsg(validateMsgColl, 9006, (int)PVcValidationMsgType.Warning, "Alarms", new object[] { 400, alarmCnt }); 
                        bValidationSucceed = true;
                    }
                }

                if (bValidationSucceed)
                {
                    // Warnings were added, so the application's valid and modified state is
                    // adjusted. A failure there makes the comms stage fail.
                    return ResetAppModifiedAndValidity();
                }

                return true;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("L1Validations Ex=" + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// <c>AddValidationMsg</c>
        /// Adds a validation message to the list.
        /// </summary>
        /// <param name="validateMsgColl">Validation message list.</param>
        /// <param name="msgId">Message id.</param>
        /// <param name="msgType">Message type.</param>
        /// <param name="locID">Location id.</param>
        /// <param name="args">Optional arguments to obtain the exact validation message.</param>
        private void AddValidationMsg(List<ValidationMsg> validateMsgColl, int msgId, int msgType, string locID, params object[] args)
        {
            // A message is dropped without any error when the list is null or the location is
            // empty. Only the trace records it.
            if ((null == validateMsgColl) || (string.IsNullOrEmpty(locID)))
            {
                Trace.WriteLine("AddValidationMsg *** validateMsgColl is NULL or LocID string is empty  ***");
                return;
            }

            const string delimeter = ",";

            ValidationMsg objValidMsg = new ValidationMsg();
            StringBuilder sbArgs = new StringBuilder();

            // Arguments are joined with commas and no trailing comma. For example, { "Btn1",
            // "Main" } gives "Btn1,Main". A null args array gives an empty string, and a null
            // element contributes nothing but its separator.
            if (null != args)
            {
                int iLength = args.Length;
                int i = 0;
                foreach (object obj in args)
                {
                    sbArgs.Append(obj);
                    if ((i + 1) < iLength)
                    {
                        sbArgs.Append(delimeter);
                    }
                    i++;
                }
            }
            objValidMsg.Args = sbArgs.ToString();
            objValidMsg.MsgId = msgId;
            objValidMsg.MsgType = msgType;
            objValidMsg.LocationID = locID;
            validateMsgColl.Add(objValidMsg);
        }

        /// <summary>
        /// <c>ResetAppModifiedAndValidity</c>
        /// Set windows title text to modified state and validity state to false
        /// and do not upgrade the validity state to true forever automatically even though there is comms, image
        /// and other type errors.
        /// </summary>
        /// <returns>true - if the operation of the wanted states is succeed,otherwise - false</returns>
        private bool ResetAppModifiedAndValidity()
        {
           // Returns false if the application manager is missing or either state query fails. If
           // the application is already invalid, nothing is changed and true is returned.
           // Otherwise the application is marked invalid. The modified flag is cleared only when
           // it is now set but was clear when Validate recorded it, which restores the
           // pre-validation state.
           IPVcApplicationManager iApplicationManager = Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcApplicationManager;
           if (iApplicationManager == null)
           {
               return false;
           }

           bool bIsAppValid;
           bool bRet = iApplicationManager.IsApplicationValid(out bIsAppValid);
           if (bRet == false)
           {
               Trace.WriteLine("L1Validations *** IPVcApplicationManager.IsApplicationValid Returned Failure ***");
               return false;
           }

           if (bIsAppValid == false)
           {
               return true;
           }

           iApplicationManager.SetApplicationValidity(false);

           bool bIsAppModified;

           bRet = iApplicationManager.IsApplicationModified(out bIsAppModified);
           if (bRet == false)
           {
               Trace.WriteLine("L1Validations *** IPVcApplicationManager.IsApplicationModified Returned Failure ***");
               return false;
           }

           // For example, unmodified before Validate and modified now: the flag is cleared.
           // Modified before Validate: the flag is left set.
           if ((bIsAppModified==true) && (bAppModifyStateBefVald == false))
           {
               iApplicationManager.SetApplicationModified(false);
           }

           return true;
        }

        /// <summary>
        /// Loads the screen objects into the shared fields first, and both the image and animation
        /// stages depend on that. Both object checks always run, because each is a separate
        /// statement. The email server settings are checked only when at least one of them returned
        /// true, and the alarm recipients are checked only when alarm emails are in use. Warnings
        /// and errors from these checks do not make the stage fail.
        /// </summary>
        public bool EmailConfigValidation(ISettingsService settingSvc, EnumProtocol eProtcol, ref List<ValidationMsg> validateMsgColl)
        {
            try
            {
                if (null == settingSvc)
                {
                    Trace.WriteLine("EmailConfigValidation *** Triggered null condition of  " +
                    "ISettingSvc or validateMsgColl or eProtcol == 0");
                    return false;
                }

                // This call fills m_MetaobjectList and m_ScreenNameList. If it fails, the email
                // stage fails and the whole run collapses to the generic 9003 message.
                bool bRet = GetMetaobjectList();

                if (!bRet)
                {
                    return false;
                }

                // Validate the email object recipient
                bool isEmailRecipientValid = ValidateEmailMetaObject(settingSvc, ref validateMsgColl);

                // Validate the alarm for email subject
                bool isAlarmSubjectValid = ValidateAlarmForEmailMetaObject(ref validateMsgColl);

                /*if either object validation error occurs, validate the email settings 
                (serveraddress, smtpport, sender's email address and recipient email address) */
                if( !(isEmailRecipientValid || isAlarmSubjectValid) )
                {
                    return true;
                }

                bRet = ValidateEmailSetting(settingSvc, ref validateMsgColl, isAlarmSubjectValid);

                if (bRet == false)
                {
                    return false;
                }

            }
            catch (Exception ex)
            {
                Trace.WriteLine("EmailConfigValidation Ex=" + ex.Message);
                return false;
            }

            return true;
        }
        #endregion Private Methods

        #region Email Config Validation Methods

        /// <summary>
        /// Retrieves the metaobject list and the screen name list 
        /// </summary>
        List<MetaObject> m_MetaobjectList;
        //Metaobject list from screen
        public List<MetaObject> MetaobjectList
        {
            get { return m_MetaobjectList; }
            set { m_MetaobjectList = value; }
        }
 
        /// <summary>
        /// Holds the screen names. Each entry is read at the same index as the object in
        /// m_MetaobjectList when messages are built, so the two lists are used as parallel lists.
        /// </summary>
        List<string> m_ScreenNameList;
        //Screen name list
        public List<string> ScreenNameList
        {
            get { return m_ScreenNameList; }
            set { m_ScreenNameList = value; }
        }

        /// <summary>
        ///Gets the pannel device meta object from screen.
        /// </summary>
        public bool GetMetaobjectList()
        {
            // The screen editor service is obtained through the shell instance. Its out parameters
            // write directly into both backing fields, replacing any earlier lists.
            IScreenEditorService svc = m_curVSShellInstance.GetGlobalService(typeof(SScreenEditorService)) as IScreenEditorService;
            if (svc == null)
            {
                return false;
            }

            return svc.GetPannelDeviceMetaObjectFromScreen(out m_MetaobjectList, out m_ScreenNameList);
        }

        /// <summary>
        /// Validate the alarm for email object.
        /// </summary>
        /// <param name="validateMsgColl">ValidationMsg</param>
        /// <returns><c>true</c> if at least one alarm requires an email. <c>false</c> otherwise.</returns>
        public bool ValidateAlarmForEmailMetaObject(ref List<ValidationMsg> validateMsgColl)
        {
            // Returns true when any alarm has EmailReq set, and false when the alarm manager is
            // missing or no alarm requires email. The first email-enabled alarm with an empty
            // title adds one 10009 error and ends the scan. That means at most one such message is
            // added, even if several alarms lack a title.
            bool bValidateSucceeded = false;

            IPVcAlarmManager svc = Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcAlarmManager;
            if (svc != null)
            {
                List<AlarmConfigSpec> alarmConfigSpecList;
                // The boolean result of GetAlarmConfigSpecs is not checked; only the out list is
                // used.
                svc.GetAlarmConfigSpecs(out alarmConfigSpecList);
                
                for(int i=0;i<alarmConfigSpecList.Count;i++)
                {
                    if (alarmConfigSpecList[i].EmailReq == true)
                    {
                        if(!bValidateSucceeded)
                        {
                            bValidateSucceeded = true;
                        }

                        if(alarmConfigSpecList[i].EmailTitle == string.Empty)
                        {
                            AddValidationMsg(validateMsgColl, ValidateAlarmEmailSubject, (int)PVcValidationMsgType.Error, "Alarms", null);
                            break;
                        }
                    }
                }
            }

            return bValidateSucceeded;
        }

        /// <summary>
        /// Validate the Email object.
        /// </summary>
        /// <param name="settingSvc">ISettingSvc</param>
        /// <param name="validateMsgColl">ValidationMsg</param>
        /// <returns><c>true</c> if MOEmail is configured and the current driver is not CompactLogix. <c>false</c> otherwise.</returns>
        public bool ValidateEmailMetaObject(ISettingsService settingSvc, ref List<ValidationMsg> validateMsgColl)
        {
            // Only objects whose runtime type is exactly MOEmail are examined, so derived types
            // are skipped. Under the "Allen-Bradley CompactLogix" driver, each email object gets
            // only a 10006 warning and the method returns false. Under other drivers, each object
            // is checked for recipients (warning), body (error) and subject (error). True means at
            // least one email object exists and the driver is not CompactLogix.
            if (null == settingSvc)
            {
                Trace.WriteLine("EmailConfigValidation *** Triggered null condition of  " +
                "ISettingSvc or validateMsgColl or eProtcol == 0");
                return false;
            }

            if (m_MetaobjectList == null)
            {
                return false;
            }

            bool bValidateSucceeded = false;
        
            // The driver name is read once and compared later by exact string equality.
            String stCurControllerTypeName = settingSvc.GetCurrentCHMIDriverName();
        
            for (int i = 0; i < m_MetaobjectList.Count(); i++)
            {
                if (m_MetaobjectList[i].GetType().Equals(typeof(MOEmail)))
                {
                    bValidateSucceeded = true;

                    MOEmail emailObject = (MOEmail)m_MetaobjectList[i];

                    if (stCurControllerTypeName.Equals("Allen-Bradley CompactLogix"))
                    {
                        AddValidationMsg(validateMsgColl, ValidateEmailBtnWhenCompactLogixMgsID, (int)PVcValidationMsgType.Warning, "EmailSettings", new object[] { emailObject.Name, m_ScreenNameList[i] });
                    }
                    else
                    {
                        // The recipient warning is raised only when To, Cc and Bcc are all empty;
                        // any one of them filled is enough.
                        if (emailObject.To == string.Empty && emailObject.Cc == string.Empty && emailObject.Bcc == string.Empty)
                        {
                            AddValidationMsg(validateMsgColl, ValidaterecipientMgsID, (int)PVcValidationMsgType.Warning, "Screens", new object[] { emailObject.Name, m_ScreenNameList[i] });
                        }

                        if (emailObject.Body == string.Empty)
                        {
                            AddValidationMsg(validateMsgColl, ValidateBodyMgsID, (int)PVcValidationMsgType.Error, "Screens", new object[] { emailObject.Name, m_ScreenNameList[i] });
                        }

                        if (emailObject.Subject == string.Empty)
                        {
                            AddValidationMsg(validateMsgColl, ValidateSubjectMgsID, (int)PVcValidationMsgType.Error, "Screens", new object[] { emailObject.Name, m_ScreenNameList[i] });
                        }
                    }
                }
            }

            if (false == bValidateSucceeded || stCurControllerTypeName.Equals("Allen-Bradley CompactLogix"))
            {
                return false;
            }
            return true;
        }

        EmailSettings m_emailSettings;
        /// <summary>
        /// The getter creates a default EmailSettings on first read, so it never returns null
        /// unless a caller assigns null.
        /// </summary>
        public EmailSettings EmailSettings
        {
            get
            {
                if (null == m_emailSettings)
                {
                    m_emailSettings = new EmailSettings();
                }
                return m_emailSettings;
            }
            set { m_emailSettings = value; }
        }

        /// <summary>
        /// Validate the EmailSetting object.
        /// </summary>
        public bool ValidateEmailSetting(ISettingsService settingSvc, ref List<ValidationMsg> validateMsgColl, bool bValidateRecipient = false)
        {
            if (null == settingSvc)
            {
                Trace.WriteLine("EmailConfigValidation *** Triggered null condition of  " +
                "ISettingSvc or validateMsgColl or eProtcol == 0");
                return false;
            }

            // Returns false when the settings service is null or the settings manager cannot be
            // obtained. It also returns false when the email properties cannot be read. Otherwise
            // it adds warnings and returns true, whatever was found.
            IPVcSettingsManager serviceProvider = m_curVSShellInstance.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcSettingsManager;
            if (serviceProvider == null)
            {
                return false;
            }

            // Reading the property triggers its lazy creation, so m_emailSettings is non-null
            // before it is passed by ref to GetEmailProperties.
            EmailSettings = this.EmailSettings;

            bool bRet = serviceProvider.GetEmailProperties(ref m_emailSettings);

            if (bRet == false)
            {
                return false;
            }
        
            if (m_emailSettings.EmailServerAddress == string.Empty)
            {
                AddValidationMsg(validateMsgColl, ValidateSeverAddressMgsID, (int)PVcValidationMsgType.Warning, "EmailSettings", null);
            }

            // The SMTP port must lie between 1 and 65535. For example, 0 or 70000 adds the 10002
            // warning, while 25 passes.
            if (m_emailSettings.EmailSMTPPort <= 0 || m_emailSettings.EmailSMTPPort > MaxSMTPPort)
            {
                AddValidationMsg(validateMsgColl, ValidateSMTPPortMgsID, (int)PVcValidationMsgType.Warning, "EmailSettings", null);
            }

            // The sender address is checked only for the presence of an '@' character.
            if (!m_emailSettings.EmailSenderName.Contains("@"))
            {
                AddValidationMsg(validateMsgColl, ValidateEmailAddressMgsID, (int)PVcValidationMsgType.Warning, "EmailSettings", null);
            }

            // Alarm recipients matter only when alarm emails are configured, so this check depends
            // on the flag from ValidateAlarmForEmailMetaObject.
            if (bValidateRecipient && (m_emailSettings.EmailAlarmTo == string.Empty) && (m_emailSettings.EmailAlarmCc == string.Empty) && (m_emailSettings.EmailAlarmBcc == string.Empty))
            {
                AddValidationMsg(validateMsgColl, ValidateAlarmRecipientMgsID, (int)PVcValidationMsgType.Warning, "EmailSettings", null);
            }

            return true;
        }

        #endregion Email Config Validation Methods

        #region Image Config Validation Method

        /// <summary>
        /// Validate the image tag ValidateImageMetaObject 
        /// </summary>
        /// <param name="validateMsgColl">ValidationMsg</param>
        /// <returns>true if  all test pass. false otherwise</returns>
        public bool ValidateImageMetaObject(IPVcGlobalDataService glbDataService, ref List<ValidationMsg> validateMsgColl)
        {
            // Returns false only when the data service or the shared object list is missing.
            // Missing images add 4204 errors but still return true, so they never fail the image
            // stage. Each object's properties are scanned by reflection, and the first property
            // found named ImageName or States decides the check. An object that has both is
            // checked only for whichever one GetProperties returns first.
            if (null == glbDataService)
            {
                Trace.WriteLine("ImageConfigValidation *** Triggered null condition of IPVcGlobalDataService or validateMsgColl");
                return false;
            }

            if (m_MetaobjectList == null)
            {
                return false;
            }

            for (int i = 0; i < m_MetaobjectList.Count(); i++)
            {
                if (m_MetaobjectList[i] != null)
                {
                    // get the metaObject instance
                    PropertyInfo[] retPropertyInfos = m_MetaobjectList[i].GetType().GetProperties();

                    foreach (var property in retPropertyInfos)
                    {
                        if (property.Name == ImageNamePropertyNameInPanelDevice)
                        {
                            // A single image name is checked against the application and system
                            // image lists. Args hold the object name, the image name and the
                            // screen name at the same index.
                            string imageName = property.GetValue(m_MetaobjectList[i]).ToString();
                            if (!CheckImageExist(glbDataService, imageName))
                            {
                                AddValidationMsg(validateMsgColl, ValidateImageNameExistsID, (int)PVcValidationMsgType.Error, "Screens", new object[] { m_MetaobjectList[i].Name, imageName, m_ScreenNameList[i] });
                            }

                            break;
                        }

                        if (property.Name == StatesPropertyNameInPanelDevice)
                        {
                            // Within one object, each missing image name is reported once. For
                            // example, states using A, B, A with all three missing give two
                            // messages, one for A and one for B.
                            List<string> imageNameListInStates = new List<string>();
                            foreach (var imageName in GetStatesImageNameList(m_MetaobjectList[i]))
                            {
                                if (!CheckImageExist(glbDataService, imageName) && !imageNameListInStates.Contains(imageName))
                                {
                                    AddValidationMsg(validateMsgColl, ValidateImageNameExistsID, (int)PVcValidationMsgType.Error, "Screens",
                                        new object[] { m_MetaobjectList[i].Name, imageName, m_ScreenNameList[i] });
                                }

                                imageNameListInStates.Add(imageName);
                            }

                            break;
                        }
                    }
                }
                else
                {
                    continue;
                }
            }

            return true;
        }

        /// <summary>
        /// Lazily yields the non-empty image names from the object's States items. It yields
        /// nothing if the object is null, has no States property, or that property does not hold a
        /// States instance.
        /// </summary>
        private IEnumerable<string> GetStatesImageNameList(MetaObject metaObject)
        {
            if (null == metaObject)
            {
                yield break;
            }

            PropertyInfo retStatesPropertyInfo = metaObject.GetType().GetProperty(StatesPropertyNameInPanelDevice);

            if (null == retStatesPropertyInfo)
            {
                yield break;
            }

            States states = retStatesPropertyInfo.GetValue(metaObject) as States;

            if (null == states)
            {
                yield break;
            }

            foreach (State item in states.Items)
            {
                // if the image name is empty, bypass it 
                if(!string.IsNullOrEmpty(item.ImageName))
                {
                    yield return item.ImageName;
                }
            }
        }

        /// <summary>
        /// A null service or an empty name counts as existing, so such cases never produce a
        /// message. The application images are searched first, then the system images. Both lists
        /// are fetched again on every call.
        /// </summary>
        private bool CheckImageExist(IPVcGlobalDataService svc, string imageName)
        {
            if (null == svc || string.IsNullOrEmpty(imageName))
            {
                return true;
            }

            List<string> imgDataList;
            svc.GetAppImageList(out imgDataList);

            if (imgDataList.Contains(imageName))
            {
                return true;
            }

            imgDataList.Clear();
            svc.GetSystemImageList(out imgDataList);

            return imgDataList.Contains(imageName);
        }

        #endregion Validate Image Method


        #region Animation Config Validation Methods

        /// <summary>
        /// These four IDs line up by index with the width, height, X and Y tag names in
        /// ValidateAnimationMetaObject.
        /// </summary>
        private const int ValidateAnimationWidthTagDataTypeID = 4300;
        private const int ValidateAnimationHeightTagDataTypeID = 4301;
        private const int ValidateAnimationHorizontalTagDataTypeID = 4302;
        private const int ValidateAnimationVerticalTagDataTypeID = 4303;

        /// <summary>
        /// The location under which animation messages are listed.
        /// </summary>
        private const string ValidateResultCatelog = "Screens";

        /// <summary>
        /// Validate the Animation tag meta object
        /// </summary>
        /// <param name="validateMsgColl">ValidationMsg</param>
        /// <returns>true if  all test pass. <c>false</c> otherwise.</returns>
        public bool ValidateAnimationMetaObject(ref List<ValidationMsg> validateMsgColl)
        {
            // For each non-null object, the four animation tag names are looked up by name in the
            // external, then memory, then system tag lists, and the first match wins. A tag that
            // is not found, or an empty name, adds no message. A found tag whose data type is not
            // one of the six integer VarTypeEnum values gets an error with the matching ID. For
            // example, a non-integer height tag adds 4301 with Args holding the tag, object and
            // screen names.
            if (m_MetaobjectList == null)
            {
                return false;
            }

            IPVcTagManager iTagManager = m_curVSShellInstance.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcTagManager;
            if (iTagManager == null)
            {
                return false;
            }

            List<ExternalTag> externalTagList;
            // The boolean results of these three fetches are not checked, and the out lists are
            // used as they are.
            iTagManager.GetExternalTags(out externalTagList);
            List<MemoryTag> memoryTagList;
            iTagManager.GetMemoryTags(out memoryTagList);
            List<SystemTag> systemTagList;
            iTagManager.GetSystemTags(out systemTagList);

            for (int i = 0; i < m_MetaobjectList.Count; i++)
            {
                if (m_MetaobjectList[i] != null)
                {
                    List<string> tagNameList = new List<string>() { m_MetaobjectList[i].AnimationAbsWidth, m_MetaobjectList[i].AnimationAbsHeight, m_MetaobjectList[i].AnimationAbsX, m_MetaobjectList[i].AnimationAbsY };
                    List<int> errorMessageId = new List<int>() { ValidateAnimationWidthTagDataTypeID, ValidateAnimationHeightTagDataTypeID, ValidateAnimationHorizontalTagDataTypeID, ValidateAnimationVerticalTagDataTypeID };
                    for (int j = 0; j < tagNameList.Count; j++)
                    {
                        //get one tag name of external, memory, and system tag list
                        string tagValue = tagNameList[j];
                        if (tagValue == "")
                        {
                            continue;
                        }
                        // Projecting to int? makes FirstOrDefault return null when there is no
                        // match. That lets ?? fall through to the next list, and a real data type
                        // of 0 still counts as found.
                        int? curTagDataType = externalTagList.Where(x => x.Name == tagValue).Select(x => (int?)x.DataType).FirstOrDefault()
                            ?? memoryTagList.Where(x => x.Name == tagValue).Select(x => (int?)x.DataType).FirstOrDefault()
                            ?? systemTagList.Where(x => x.Name == tagValue).Select(x => (int?)x.DataType).FirstOrDefault();

                        if (curTagDataType != null)
                        {
                            switch ((VarTypeEnum)curTagDataType.Value)
                            {
                                case VarTypeEnum.MvVT_UI1:
                                case VarTypeEnum.MvVT_I4:
                                case VarTypeEnum.MvVT_I2:
                                case VarTypeEnum.MvVT_UI4:
                                case VarTypeEnum.MvVT_I1:
                                case VarTypeEnum.MvVT_UI2:
                                    break;
                                default:
                                    AddValidationMsg(validateMsgColl, errorMessageId[j], (int)PVcValidationMsgType.Error, ValidateResultCatelog, new object[] { tagValue, m_MetaobjectList[i].Name, m_ScreenNameList[i] });
                                    break;
                            }
                        }
                    }
                }
                else
                {
                    continue;
                }
            }

            // Returns true whenever the object list and tag manager exist, even if errors were
            // added. The caller ignores this value anyway.
            return true;
        }

        #endregion
        #region Private Data Members

        /// <summary>
        /// Used to find the validation tool window. The shell instance below supplies other global
        /// services.
        /// </summary>
        private Package m_Package;
        private IVisualStudioShell m_curVSShellInstance;
        /// <summary>
        /// The single publisher shared by the subscribe and unsubscribe methods and by both runtime
        /// event handlers.
        /// </summary>
        private PVcValidationUIPackageEventPublisher m_PVcValidationUIPackageEventPublisher;

        // Message IDs
        private const int ValidateSeverAddressMgsID = 10001;
        /// <summary>
        /// The 10001–10009 IDs are the email-related message codes added by the email checks.
        /// </summary>
        private const int ValidateSMTPPortMgsID = 10002;
        private const int ValidaterecipientMgsID = 10003;
        private const int ValidateBodyMgsID = 10004;
        private const int ValidateSubjectMgsID = 10005;
        private const int ValidateEmailBtnWhenCompactLogixMgsID = 10006;
        /// <summary>
        /// The largest valid TCP port number, used as the inclusive upper bound of the SMTP port
        /// check.
        /// </summary>
        private const int MaxSMTPPort = 65535;
        private const int ValidateEmailAddressMgsID = 10007;
        private const int ValidateAlarmRecipientMgsID = 10008;
        private const int ValidateAlarmEmailSubject = 10009;

        /// <summary>
        /// Error code for an image referenced on a screen that exists in neither the application
        /// nor the system image list.
        /// </summary>
        private const int ValidateImageNameExistsID = 4204;

        /// <summary>
        /// Property names looked up by reflection on screen objects, so the metaobject types must
        /// expose properties with exactly these names.
        /// </summary>
        private const string StatesPropertyNameInPanelDevice = "States";
        private const string ImageNamePropertyNameInPanelDevice = "ImageName";

        #endregion Private Data Members

        /// <summary>
        /// Written only to the trace output in OnRuntimeValidationComplete. Every value other than
        /// None leads to the same single 9003 message in the results window.
        /// </summary>
        private enum ValidationErrors
        {
            None = 0,
            ServiceNullError = 1,
            RunTimeValidationError = 2,
            ExceptionError = 3,
            CommsConfigValidationError = 4,
            TagAddressValidationError = 5,
            EmailConfigValidationError = 6,
            ImageConfigValidationError = 7,
        }
    }
}
