/*
 * Handles two jobs: writing the active project settings into the OPC server's XML configuration
 * file, and running OPC DA status monitoring through the shared DaSession. UpdateOPCConfig finds
 * the file through a registry value and rewrites its ProjectPath, TargetType and MultipleProject
 * entries. StartStatusMonitoring builds a monitoring session from two DA subscriptions, one for
 * values and one for locks. RegisterVariables and RegisterSystemValues then fill the session's
 * hashtable, which maps each DaItem to the monitoring subscription that owns it, so the
 * DataChanged handler can route updates. logTimer_Elapsed reports on the subscriptions in the
 * background, and DisconnectDaSession tears down DaSession and the log timer.
 */
namespace ZalveLia.ObviFen.DeviceManagement
{
    using global::ZalveLia.Acf;
    using global::ZalveLia.Acf.Core.Authoring;
    using global::ZalveLia.Acf.Core.Shell;
    using global::ZalveLia.Acf.DeviceManagement;
    using global::ZalveLia.Acf.Control;
    using global::ZalveLia.Acf.Control.Imperative;
    using global::ZalveLia.Acf.Fieldbus.Monitor;
    using global::ZalveLia.Acf.Fieldbus.Aam.Monitor;
    using global::ZalveLia.DotNet.Util;
    using global::ZalveLia.ObviFen.Control;
    using global::ZalveLia.ObviFen.Control.Iec61131;
    using global::ZalveLia.ObviFen.Control.Iec61499;
    using global::ZalveLia.ObviFen.Globalization;
    using global::ZalveLia.ObviFen.Viewpoints.Dictionary;
    using global::ZalveLia.Setup;
    using global::Softing.OPCToolbox.Client;
    using global::Softing.OPCToolbox;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Timers;
    using System.Windows;
    using System.Xml;
    using log4net;
    using log4net.Appender;
    using log4net.Core;
    using log4net.Layout;
    using log4net.Repository;
    using log4net.Repository.Hierarchy;
    using Microsoft.Win32;
    using ZalveLia.Acf.Control.Network;

    /// <summary>
    /// Describes a set of utilitites for the device management of ObviFen.
    /// </summary>
    public partial class Isa5OnlineSessionManager : AcfOnlineSessionManager, IIsa5OnlineSessionManager
    {
        /// <summary>
        /// Updates the OPC Server configuration file (OPCConfig.xml) with the active Zalvelia configuration.
        /// </summary>
        /// <param name="resource">Resource selected.</param>
        /// <param name="download">To know how is the type of client.</param>
        private void UpdateOPCConfig(IAcfResource resource, bool download)
        {
            // Only the exception types caught below are logged and swallowed; the
            // InvalidOperationExceptions thrown inside the try are not among them, so a missing
            // file or a blocked download reaches the caller.
            try
            {
                if (null != resource)
                {
                    resource.GetService(typeof(Isa5Configuration));
                    // The project directory is taken from the library moniker and later written
                    // into the config as ProjectPath.
                    string Projectpath = Path.GetDirectoryName(_library.Moniker);
                    RegistryKey key = null;
                    // The registry key must exist, because the file's folder is read from one of
                    // its values.
                    key = RegistryUtility.OpenSubKeyRecursive(Isa5OnlineSessionManager.BaseRegistryKeyname);

                    // Retrieving logging path
                    if ((null != key) && (null != Projectpath))
                    {
                        // The config file sits in the folder named by the registry value Logpath,
                        // under the file name Opcconfig.
                        string logpath = (string)key.GetValue(Logpath, "");
                        string fullpath = Path.Combine(logpath, Opcconfig);
                        // A missing file is raised as an error rather than created, so the
                        // server's own file must already exist before this runs.
                        if (!File.Exists(fullpath))
                        {
                            throw new InvalidOperationException(ObviFen.Globalization.DeviceManagement.OPCServerConfigFileNotFound);
                        }

                        // Load the logger configuration
                        XmlDocument doc = new XmlDocument();
                        // With no resolver, loading the file cannot pull in external DTDs or
                        // entities.
                        doc.XmlResolver = null;
                        doc.Load(fullpath);

                        if (null != doc.DocumentElement)
                        {
                            // ProjectPath is the anchor node: when it is absent, nothing in the
                            // file is changed and only the error below is logged.
                            XmlNode node = doc.DocumentElement.SelectSingleNode("/Config/ProjectPath");

                            if (null != node)
                            {
                                // InnerXml is parsed as markup, so the path is escaped first. A
                                // trailing separator is also added, so a folder "C:\P" is written
                                // as "C:\P\".
                                node.InnerXml = this.FixXmlString(Projectpath + Path.DirectorySeparatorChar);
                                // The target type stays -1 when no branch below picks a value;
                                // that -1 is then written to TargetType.
                                int type = -1;
                                IAcfSolution2 solution = (IAcfSolution2)resource.GetService(typeof(IAcfSolution2));
                                // The name of the active configuration is compared below with the
                                // localized "Simulation" and "Online" names.
                                string confGroupDownload = solution.GetActiveConfigurationName(resource);

                                //Get localizated String
                                string confGroupSimulation = global::ZalveLia.Acf.Globalization.Debugger.Simulation;
                                string confGroupOnline = global::ZalveLia.Acf.Globalization.Debugger.Online;
                                // Download path: a SIMULATOR configuration or structured C code is
                                // refused with an exception. Tic code gives type 1, and any other
                                // code type leaves -1. Only the first entry in CodeTypes is
                                // checked.
                                if (download)  //We are downloading project.
                                {
                                    if (resource.GetThreadElements<Isa5Configuration>().FirstOrDefault().Info.Name.Equals("SIMULATOR"))
                                    {
                                        throw new InvalidOperationException(ObviFen.Globalization.DeviceManagement.DownloadNotAvailableSimulator);
                                    }
                                    else if (((Isa5Resource)resource).CodeTypes.Any() && ((Isa5Resource)resource).CodeTypes.First().CodeType.Equals(Isa5CodeType.TicCode))
                                    {
                                        // Download of Tic code maps to type 1, the same value the
                                        // non-download Tic branch uses.
                                        type = 1;
                                    }
                                    else if (((Isa5Resource)resource).CodeTypes.Any() && ((Isa5Resource)resource).CodeTypes.First().CodeType.Equals(Isa5CodeType.StructuredCSourceCode))
                                    {
                                        // Thrown before the file is saved, so a refused download
                                        // leaves the config unchanged.
                                        throw new InvalidOperationException(ObviFen.Globalization.DeviceManagement.DownloadNotAvailableStructuredCCode);
                                    }
                                }
                                else
                                {
                                    //Checking debug mode
                                    //Selected configuration is 'Simulator'
                                    //Selected target is Simulator
                                    //Selected configuration is 'Online'
                                    if ((this._startingDebug && ((confGroupDownload.Equals(confGroupSimulation)) || (resource.GetThreadElements<Isa5Configuration>().FirstOrDefault().Info.Name.Equals("SIMULATOR"))))) //Simulation.
                                    {
                                        // Debug start with a Simulation configuration, or with a
                                        // configuration named SIMULATOR, gives type 0 whatever the
                                        // code type is.
                                        type = (0);
                                    }
                                    else if ((confGroupDownload.Equals(confGroupOnline)) || (!this._startingDebug))  //Client type.
                                    {
                                        // Reached when the configuration is Online or no debug
                                        // session is starting. Tic code gives 1 and structured C
                                        // gives 2. For example, an Online configuration with
                                        // structured C code writes TargetType 2.
                                        if (((Isa5Resource)resource).CodeTypes.Any() && ((Isa5Resource)resource).CodeTypes.First().CodeType.Equals(Isa5CodeType.TicCode))
                                        {
                                            type = 1;
                                        }
                                        else if (((Isa5Resource)resource).CodeTypes.Any() && ((Isa5Resource)resource).CodeTypes.First().CodeType.Equals(Isa5CodeType.StructuredCSourceCode))
                                        {
                                            // Structured C is allowed here, unlike on the download
                                            // path, which throws for it.
                                            type = (2);
                                        }
                                    }
                                }


                                //Targettype
                                node = doc.DocumentElement.SelectSingleNode("/Config/TargetType");
                                // An existing TargetType node is overwritten; otherwise a new
                                // element is appended to the root, so the entry is always present
                                // after saving.
                                if (null != node)
                                {
                                    node.InnerXml = type.ToString();
                                }
                                else
                                {
                                    // Appended as the last child of the root element.
                                    XmlElement targettype = doc.CreateElement("TargetType");
                                    targettype.InnerText = type.ToString();
                                    if (null != doc.DocumentElement)
                                    {
                                        doc.DocumentElement.AppendChild(targettype);
                                    }
                                }
                                if (null != doc.DocumentElement)
                                {
                                    // The same lookup-or-append pattern is used for the
                                    // multiple-project flag, but here the element name comes from
                                    // the Multipleproject constant.
                                    node = doc.DocumentElement.SelectSingleNode("/Config/MultipleProject");
                                }
                                if (null != node)
                                {
                                    // Written as the text that multipleProjectMode's ToString
                                    // returns.
                                    node.InnerXml = this.multipleProjectMode.ToString();
                                }
                                else
                                {
                                    XmlElement multipleprojectmode = doc.CreateElement(Isa5OnlineSessionManager.Multipleproject);
                                    multipleprojectmode.InnerText = this.multipleProjectMode.ToString();
                                    if (null != doc.DocumentElement)
                                    {
                                        doc.DocumentElement.AppendChild(multipleprojectmode);
                                    }
                                }

                                // Saves back over the same file that was loaded.
                                doc.Save(fullpath);

                                // Access rights are set only after the save, so they apply to the
                                // file as rewritten.
                                SetFileAccessFullControl(fullpath);
                            }
                            else
                            {
                                // A missing ProjectPath node, a missing root element or a missing
                                // registry key are each only logged, and the method then returns
                                // without touching the file.
                                Log(new Exception(ObviFen.Globalization.DeviceManagement.OPCServerRegistryError));
                            }
                        }
                        else
                        {
                            Log(new Exception(ObviFen.Globalization.DeviceManagement.OPCServerRegistryError));
                        }
                    }
                    else
                    {
                        Log(new Exception(ObviFen.Globalization.DeviceManagement.OPCServerRegistryError));
                    }
                }
            }
            catch (System.Security.SecurityException sec_ex)
            {
                // Each caught failure is logged only; the caller gets no sign that the config was
                // not updated.
                Log(sec_ex);
            }
            catch (ObjectDisposedException obj_ex)
            {
                Log(obj_ex);
            }
            catch (IOException io_ex)
            {
                Log(io_ex);
            }
            catch (UnauthorizedAccessException uaccess_ex)
            {
                Log(uaccess_ex);
            }
            catch (ArgumentNullException arg_ex)
            {
                Log(arg_ex);
            }
            catch (ArgumentException arg_ex)
            {
                Log(arg_ex);
            }
            catch (XmlException arg_ex)
            {
                Log(arg_ex);
            }
        }

        /// <summary>
        /// Escapes the five XML special characters so that text can be assigned through InnerXml. A
        /// null input throws.
        /// </summary>
        internal string FixXmlString(string input)
        {
            string newString = string.Empty;
            // The ampersand is replaced first so the ampersands of the entities added later are
            // not escaped again. For example, "a&b<c" becomes "a&amp;b&lt;c".
            newString = input.Replace("&", "&amp;");
            newString = newString.Replace("'", "&apos;");
            newString = newString.Replace("\"", "&quot;");
            newString = newString.Replace(">", "&gt;");
            newString = newString.Replace("<", "&lt;");
            return newString;
        }

        [SuppressMessage("Microsoft.Design", "CA1031")]
        protected void logTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                //For optimization, if there aren't new logs it exits from the function
                if (logger.IsDebugEnabled)
                {
                    // The flag allows at most one monitoring-log thread per elapsed event
                    // sequence. Ticks that arrive while a thread is running do nothing.
                    if (MonitoringLogThreadStarted == false)
                    {
                        // Set before the thread starts and cleared by the thread itself at its
                        // end.
                        MonitoringLogThreadStarted = true;
                        ThreadStart threadStart = new ThreadStart(() =>
                        {
                            try
                            {
                                // Nothing is logged unless a DA session exists and holds at least
                                // one subscription.
                                if ((null != this.DaSession) && (this.DaSession.SubscriptionList.Length > 0))
                                {
                                    try
                                    {
                                        // Log enviromental configuration
                                        string information = Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE");
                                        logger.Debug("PROCESSOR_ARCHITECTURE:" + information);
                                    }
                                    catch (ArgumentNullException exc)
                                    {
                                        Log(exc);
                                    }
                                    catch (System.Security.SecurityException exc)
                                    {
                                        Log(exc);
                                    }

                                    logger.Debug("SUBSCRIPTIONS:");
                                    for (int i = 0; i < this.DaSession.SubscriptionList.Length; ++i)
                                    {
                                        DaSubscription subscription = this.DaSession.SubscriptionList[i];

                                        // A subscription whose name begins with a digit is removed
                                        // from the session instead of being logged. Names such as
                                        // "LOCK ..." start with a letter, so they are kept. An
                                        // empty name throws here and ends up in the general catch
                                        // below.
                                        if (char.IsNumber(subscription.Name[0]))
                                        {
                                            //temp subscriptions
                                            if (ResultCode.FAILED(this.DaSession.RemoveDaSubscription(subscription)))
                                            {
                                                logger.Debug(ObviFen.Globalization.DeviceManagement.RemoveDaSubcriptionError);
                                            }
                                        }
                                        else
                                        {
                                            // For each kept subscription, the log shows its name,
                                            // its revised update rate, and how many items are
                                            // activated and how many are not.
                                            logger.Debug("\t" + subscription.Name + " " + subscription.RevisedUpdateRate + " ");
                                            logger.Debug("\t\t Active: " + subscription.ItemList.Count(item => item.CurrentState == EnumObjectState.ACTIVATED));
                                            logger.Debug("\t\t Inactive: " + subscription.ItemList.Count(item => item.CurrentState != EnumObjectState.ACTIVATED));
                                        }
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // Any failure inside the thread goes to the UI shell's error
                                // report, when a shell service is available, rather than escaping
                                // the thread.
                                IAcfUIShell shell = this._library.GetService(typeof(SAcfUIShell)) as IAcfUIShell;
                                if (shell != null)
                                {
                                    shell.ReportError("Log Timer Thread Error", ex, this.GetType(), string.Empty);
                                }
                            }
                            // This runs after the catch, so the flag is cleared even when the
                            // thread failed and the next tick can start a new thread.
                            MonitoringLogThreadStarted = false;
                        }
                        );

                        // A separate named thread at below-normal priority keeps the logging work
                        // off the timer callback.
                        Thread t = new Thread(threadStart);
                        t.Priority = ThreadPriority.BelowNormal;
                        t.Name = "ZalveLiaMonitoring.log";
                        t.Start();
                    }
                }
            }
            catch (ArgumentNullException arg_ex)
            {
                Log(arg_ex);
            }
            catch (InvalidOperationException obj_ex)
            {
                Log(obj_ex);
            }
            catch (ThreadStateException thr_ex)
            {
                Log(thr_ex);
            }
            catch (OutOfMemoryException out_ex)
            {
                Log(out_ex);
            }
        }

        /// <summary>
        /// Disconnects DaSession.
        /// </summary>
        public void DisconnectDaSession()
        {
            // While external sessions are registered, the DA session is left connected and only
            // the count is logged.
            if ((this._externalSessionList != null) && (this._externalSessionList.Count > 0))
            {
                if (logger != null)
                {
                    logger.Debug("Disconned DaSession  External session =" + this._externalSessionList.Count);
                }

                return;
            }


            if (null != DaSession)
            {
                if (null != logger)
                {
                    logger.Debug("Delete DaSession");
                }

                // A failed removal is logged only; the session reference is still cleared, and the
                // timer is still stopped.
                if (ResultCode.FAILED(global::Softing.OPCToolbox.Client.Application.Instance.RemoveDaSession(DaSession)) && (null != logger))
                {
                    logger.Error(ObviFen.Globalization.DeviceManagement.DisconnectDaSessionError);
                }

                // Cleared so that a later connect creates a new session.
                DaSession = null;

                if (null != logTimer)
                {
                    logTimer.Stop();
                    // The handler is detached before disposal so a pending tick cannot reach
                    // logTimer_Elapsed after disconnect.
                    logTimer.Elapsed -= new ElapsedEventHandler(this.logTimer_Elapsed);
                    logTimer.Dispose();
                }

                if (null != logger)
                {
                    logger.Info("OPC client disconnected");
                }
                // The started flag changes only on this path, not when the method returns early
                // for external sessions.
                this._opcServerIsStarted = false;
            }
        }

        /// <summary>
        /// Starts the status monitoring.
        /// </summary>
        /// <param name="variables">The variables.</param>
        /// <param name="context">Context of subscription name.</param>
        /// <param name="updateRate">The update rate.</param>
        /// <returns>Returns a Monitoring session.</returns>
        public IAcfMonitoringSession StartStatusMonitoring(ICollection<IAcfVariable> variables, ICollection<string> systemValues, uint updateRate, string context, bool physicalValueEnabled, bool lockValueEnabled)
        {
            // The session is returned even when nothing gets registered. It is marked Connected
            // and active only at the end of a complete setup.
            Isa5MonitoringSession monitoringSession = new Isa5MonitoringSession(this);

            try
            {
                #region Variable Status Monitoring
                // With no variables, no subscriptions are created and the system values are
                // ignored as well, so an inactive session is returned.
                if (null != variables && variables.Any())
                {
                    IAcfElement var = variables.First().GetViewpoint(AcfViewpoint.Aam) as IAcfElement;
                    Isa5Resource resource = AcfUtility.SearchInParent<Isa5Resource>(var as IAcfElement);

                    if (null != resource && null != var)
                    {
                        // The resource for the first variable's Aam viewpoint must be found;
                        // otherwise the session stays empty. The value subscription uses the
                        // caller's update rate and takes context as its name.
                        monitoringSession.DaSubscription = new DaSubscription(updateRate, this.DaSession);
                        monitoringSession.DaSubscription.Name = context;

                        logger.Debug("Start Monitoring \"" + context + "\"");

                        #region Subscription variable valid and connected
                        string itemId = monitoringSession.DaSubscription.Name;
                        // Connect failures are thrown as InvalidOperationException, which this
                        // method does not catch, so they propagate to the caller.
                        if (ResultCode.FAILED(monitoringSession.DaSubscription.Connect(true, true, null)))
                        {
                            throw new InvalidOperationException(ObviFen.Globalization.DeviceManagement.SubscriptionConnectError + itemId);
                        }

                        // MonitoringHashtable links each DA subscription to the session's item
                        // table, which is how data changes find their monitoring subscription.
                        MonitoringHashtable.Add(monitoringSession.DaSubscription, monitoringSession.Hashtable);

                        // DataChanged is wired only for a valid subscription; an invalid one
                        // aborts setup with an exception.
                        if (monitoringSession.DaSubscription.Valid)
                        {
                            monitoringSession.DaSubscription.DataChanged += new DataChangedEventHandler(this.monitoringDaSubscription_DataChanged);
                        }
                        else
                        {
                            throw new InvalidOperationException(ObviFen.Globalization.DeviceManagement.InvalidSubscription);
                        }
                        #endregion

                        // Create DA Subsriptions (variables)
                        //Variable status
                        #region Variable status
                        //lock and physical value monitoring
                        monitoringSession.IsLockAndPVEnabled = false;

                        // Create DA Subsriptions (lock)
                        monitoringSession.LockDaSubscription = new DaSubscription(2000, this.DaSession);
                        // The lock subscription always polls every 2000, whatever updateRate was
                        // requested, and its name is "LOCK " plus the context.
                        monitoringSession.LockDaSubscription.Name = "LOCK " + context;

                        logger.Debug("Start Monitoring \"LOCK " + context + "\"");
                        itemId = monitoringSession.LockDaSubscription.Name;
                        if (ResultCode.FAILED(monitoringSession.LockDaSubscription.Connect(true, true, null)))
                        {
                            throw new InvalidOperationException(ObviFen.Globalization.DeviceManagement.SubscriptionConnectError + itemId);
                        }

                        // Both subscriptions share the same session hashtable, so lock items and
                        // value items are looked up in one table.
                        MonitoringHashtable.Add(monitoringSession.LockDaSubscription, monitoringSession.Hashtable);

                        if ((monitoringSession.LockDaSubscription).Valid)
                        {
                            monitoringSession.LockDaSubscription.DataChanged += new DataChangedEventHandler(this.monitoringDaSubscription_DataChanged);
                        }
                        else
                        {
                            throw new InvalidOperationException(ObviFen.Globalization.DeviceManagement.InvalidSubscription);
                        }

                        // IsLockAndPVEnabled was set false just above, so in this call only I/O
                        // variables receive physical-value and lock items.
                        RegisterVariables(variables, physicalValueEnabled, lockValueEnabled, monitoringSession);
                        #endregion
                        // systemValues must not be null here, since its Count is read.
                        RegisterSystemValues(systemValues, physicalValueEnabled, lockValueEnabled, monitoringSession);


                        // Reached only when both subscriptions connected and all registration
                        // finished without an exception.
                        monitoringSession.Status = AcfOnlineStatus.Connected;
                        monitoringSession.IsActive = true;
                    }
                }
                #endregion
            }
            catch (ArgumentNullException ex)
            {
                Log(ex);
            }
            catch (ArgumentOutOfRangeException arg_ex)
            {
                Log(arg_ex);
            }

            // On a caught argument exception, the partly built session is returned without
            // Connected status or the active flag.
            return monitoringSession;
        }

        /// <summary>
        /// For each variable, creates a monitoring subscription and adds DaItems for its value and,
        /// where they apply, for its physical value and lock. Each item is recorded in the session
        /// hashtable with the subscription as its value.
        /// </summary>
        internal virtual void RegisterVariables(ICollection<IAcfVariable> variables, bool physicalValueEnabled, bool lockValueEnabled, Isa5MonitoringSession monitoringSession)
        {

            for (int i = 0; i < variables.Count; i++)
            {
                IAcfVariable variable = variables.ElementAt(i);
                // Micro variables, and variables without a parent, get no subscription at all.
                if (!IsMicro(variable))
                {
                    if (variable.Parent != null)
                    {
                        IAcfFieldCollectionProvider variableWithFields = variable as IAcfFieldCollectionProvider;
                        // A VariableFieldModel that has fields is not monitored directly. It only
                        // shows "..." for both values, and no item is created.
                        if (variableWithFields != null && variableWithFields.Fields.Count > 0)
                        {
                            VariableFieldModel variableFieldModelDecorator = variable as VariableFieldModel;
                            if (null != variableFieldModelDecorator)
                            {
                                variableFieldModelDecorator.LogicalValue = new AcfValue("...");
                                variableFieldModelDecorator.PhysicalValue = new AcfValue("...");

                                continue;
                            }
                        }

                        // Each subscription reports property changes to
                        // monitoringSubscription_PropertyChanged.
                        Isa5MonitoringSubscription variableMonitoringSubscription = this.CreateSubscription();
                        variableMonitoringSubscription.PropertyChanged += new PropertyChangedEventHandler(this.monitoringSubscription_PropertyChanged);
                        variableMonitoringSubscription.Variable = variable;

                        variableMonitoringSubscription.SetDataTypeCore(variable.DataType);

                        string monitoringVariableName;
                        // A subfield whose parent is typed takes its item name from the parent's
                        // data type. Every other variable takes its name from the subscription.
                        if (variable is VariableSubFieldModelBase && variable.Parent is IAcfTypedElement)
                        {
                            monitoringVariableName = GetMonitoringLocalVariableFieldName(variable, ((IAcfTypedElement)variable.Parent).DataType);
                        }
                        else
                        {
                            monitoringVariableName = GetMonitoringVariableName(variableMonitoringSubscription);
                        }
                        // Logical and physical values start at the data type's initial value until
                        // the first data change arrives.
                        variableMonitoringSubscription.LogicalValue = new AcfValue(variableMonitoringSubscription.DataType.InitialValue, variableMonitoringSubscription.DataType);
                        variableMonitoringSubscription.PhysicalValue = new AcfValue(variableMonitoringSubscription.DataType.InitialValue, variableMonitoringSubscription.DataType);
                        variableMonitoringSubscription.Locked = false;
                        // The value item always belongs to the main subscription, whose rate is
                        // the caller's.
                        variableMonitoringSubscription.Item = new DaItem(monitoringVariableName, monitoringSession.DaSubscription);
                        // A duplicate item key is skipped, so the first subscription registered
                        // for that item keeps it in the table.
                        if (!monitoringSession.Hashtable.ContainsKey(variableMonitoringSubscription.Item))
                        {
                            monitoringSession.Hashtable.Add(variableMonitoringSubscription.Item, variableMonitoringSubscription);
                        }

                        variableMonitoringSubscription.SetStatus(AcfElementStatus.Valid);

                        // An FB input combined with the _isResCapsNewArrayAndFbSynced flag gets
                        // neither a physical-value item nor a lock item; its physical value shows
                        // the not-applicable text.
                        bool isFbInput = IsFbInput(variableMonitoringSubscription);
                        bool isResCapsNewArrayAndFbSynced = isFbInput && _isResCapsNewArrayAndFbSynced;

                        // Physical Values - I/O and 7.35.10 Array FB I/O in "Offline data exchange following monitoring" mode
                        if (IsIo(variable) || monitoringSession.IsLockAndPVEnabled) // lock and physical value monitoring  
                        {
                            // The last dotted segment is tested to see whether it is an array
                            // element index.
                            int lastIndex = monitoringVariableName.LastIndexOf(".");
                            string variableName = monitoringVariableName.Substring(lastIndex + 1);
                            byte idx = 0xFF;
                            // Only values 0 to 255 count as an index, because the segment is
                            // parsed as a byte. For example, "A.B.3" is an element, while
                            // "A.B.300" and "A.B.X" are not.
                            bool res = byte.TryParse(variableName, out idx);

                            string monitoringPhysicalValueName, monitoringLockName;

                            // When the last segment is not an index, both suffixes are appended to
                            // the full name. For example, "A.B.X" gives "A.B.X" plus Physicalvalue
                            // and "A.B.X" plus Lock.
                            if (!res)
                            {
                                monitoringPhysicalValueName = monitoringVariableName + Physicalvalue;
                                monitoringLockName = monitoringVariableName + Lock;
                            }
                            else
                            {
                                // For an element such as "A.B.3", the physical name is "A.B.3"
                                // plus Physicalvalue without its first character, and the lock
                                // name is "A.B" plus Lock. So every element of one array shares a
                                // single lock item.
                                monitoringPhysicalValueName = monitoringVariableName.Substring(0, lastIndex) + "." + variableName + Physicalvalue.Substring(1);
                                monitoringLockName = monitoringVariableName.Substring(0, monitoringVariableName.LastIndexOf('.')) + Lock;
                            }

                            // Physical values are read through the main subscription, at the
                            // caller's rate.
                            if (physicalValueEnabled && !isResCapsNewArrayAndFbSynced)
                            {
                                variableMonitoringSubscription.PhysicalValueItem = new DaItem(monitoringPhysicalValueName, monitoringSession.DaSubscription);
                                if (!monitoringSession.Hashtable.ContainsKey(variableMonitoringSubscription.PhysicalValueItem))
                                {
                                    monitoringSession.Hashtable.Add(variableMonitoringSubscription.PhysicalValueItem, variableMonitoringSubscription);
                                }
                            }
                            else
                            {
                                // When physical values are disabled, the not-applicable text is
                                // shown instead; it is mirrored onto the field-model decorator
                                // when there is one.
                                variableMonitoringSubscription.PhysicalValue = new AcfValue(ObviFen.Globalization.DeviceManagement.NotApplicableAbreviation);

                                VariableFieldModel variableFieldModelDecorator = variableMonitoringSubscription.Variable as VariableFieldModel;
                                if (null != variableFieldModelDecorator)
                                {
                                    variableFieldModelDecorator.PhysicalValue = variableMonitoringSubscription.PhysicalValue;
                                }
                            }

                            // Lock items use the lock subscription, so locks refresh every 2000
                            // rather than at the caller's rate.
                            if (lockValueEnabled && !isResCapsNewArrayAndFbSynced)
                            {
                                // Several array elements can produce the same lock item name. Each
                                // gets its own DaItem, and the containment check below is applied
                                // to each one.
                                variableMonitoringSubscription.LockItem = new DaItem(monitoringLockName, monitoringSession.LockDaSubscription);

                                if (!monitoringSession.Hashtable.ContainsKey(variableMonitoringSubscription.LockItem))
                                {
                                    monitoringSession.Hashtable.Add(variableMonitoringSubscription.LockItem, variableMonitoringSubscription);
                                }
                            }
                        }
                        else
                        {
                            variableMonitoringSubscription.PhysicalValue = new AcfValue(ObviFen.Globalization.DeviceManagement.NotApplicableAbreviation);
                            VariableFieldModel variableFieldModelDecorator = variableMonitoringSubscription.Variable as VariableFieldModel;
                            if (null != variableFieldModelDecorator)
                            {
                                variableFieldModelDecorator.PhysicalValue = variableMonitoringSubscription.PhysicalValue;
                            }
                        }

                        // Added to the session even when some of its items were skipped as
                        // duplicates.
                        monitoringSession.Subscriptions.Add(variableMonitoringSubscription);
                    }
                }
            }
        }

        /// <summary>
        /// Registers each system value string directly as an item name on the main subscription.
        /// System values get no physical-value or lock items, whatever the two flags say.
        /// </summary>
        internal virtual void RegisterSystemValues(ICollection<string> systemValues, bool physicalValueEnabled, bool lockValueEnabled, Isa5MonitoringSession monitoringSession)
        {
            for (int i = 0; i < systemValues.Count; i++)
            {
                string system = systemValues.ElementAt(i);

                #region Monitoring System variable
                // Create DA Subsriptions (System variables)
                #region System variable
                Isa5MonitoringSubscription systemMonitoringSubscription = this.CreateSubscription();
                systemMonitoringSubscription.PropertyChanged += new PropertyChangedEventHandler(this.monitoringSubscription_PropertyChanged);

                // System values start as empty strings, because no data type is known for them.
                systemMonitoringSubscription.LogicalValue = new AcfValue(string.Empty);
                systemMonitoringSubscription.PhysicalValue = new AcfValue(string.Empty);
                systemMonitoringSubscription.Locked = false;
                // The system value string is used unchanged as the OPC item name.
                systemMonitoringSubscription.Item = new global::Softing.OPCToolbox.Client.DaItem(system, monitoringSession.DaSubscription);
                if (!monitoringSession.Hashtable.ContainsKey(systemMonitoringSubscription.Item))
                {
                    monitoringSession.Hashtable.Add(systemMonitoringSubscription.Item, systemMonitoringSubscription);
                }
                systemMonitoringSubscription.SetStatus(AcfElementStatus.Valid);
                // Like variables, each system value is added to the session list even when its
                // item key was already in the table.
                monitoringSession.Subscriptions.Add(systemMonitoringSubscription);
                #endregion
                #endregion
            }
        }
    }
}
