/*
 * Checks a resource's capability bits, read over the OPC DA session, against the features of its
 * target, and builds and tears down monitoring subscriptions for variables and their fields.
 * IsCapabilitiesSync and Is1850Enabled derive the same item path from the resource name and mask
 * bits out of the integer value that is read. StartMonitoringField walks a field tree and creates
 * one subscription per leaf variable. Each subscription's DA items are registered in the session
 * hashtable, and lock and physical-value items are added where IsIo or the session's lock setting
 * calls for them. IsFbInput can mark a subscription indirect, which changes that choice.
 * StopMonitoringCore undoes this by detaching handlers and removing both DA subscriptions from the
 * session and from MonitoringHashtable.
 */
namespace ZalveLia.ObviFen.DeviceManagement
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using ZalveLia.Acf;
    using ZalveLia.Acf.Control;
    using ZalveLia.Acf.Control.Imperative;
    using ZalveLia.Acf.Control.Iec61131;
    using ZalveLia.Acf.Control.Network;
    using ZalveLia.Acf.Core.Authoring;
    using ZalveLia.Acf.DeviceManagement;
    using ZalveLia.Acf.Fieldbus.Monitor;
    using ZalveLia.ObviFen.Control.Iec61131;
    using ZalveLia.ObviFen.Viewpoints.Dictionary;
    using log4net;
    using Amib.Threading;
    using Softing.OPCToolbox;
    using Softing.OPCToolbox.Client;

    /// <summary>
    /// Inherits from AcfOnlineSessionManager.
    /// Contains the extension code for the ZalveLia 5 specific Online Session Manager Part.
    /// </summary>
    public partial class Isa5OnlineSessionManager : AcfOnlineSessionManager, IIsa5OnlineSessionManager
    {
        /// <summary>
        /// Dispatches given feature list read after resource reading completion.
        /// </summary>
        /// <param name="resource">Resource for Capabilities synchronisation.</param>
        public virtual void IsCapabilitiesSync(IAcfResource resource)
        {
            // Only the three argument exception types are caught and logged. Any other exception
            // reaches the caller, including the InvalidOperationException thrown on a feature
            // mismatch.
            try
            {
                // A resource without an Isa5Configuration service is not checked at all.
                Isa5Configuration isa5Configuration = resource.GetService(typeof(Isa5Configuration)) as Isa5Configuration;

                if (isa5Configuration == null)
                {
                    return;
                }

                // This is null when Info is not an IIsa5Target, unless the simulator lookup below
                // replaces it.
                IIsa5Target isa5Target = isa5Configuration.Info as IIsa5Target;
                IAcfSolution2 solution = (IAcfSolution2) resource.GetService(typeof(IAcfSolution2));
                string currentConfigurationName = solution.GetActiveConfigurationName(resource);

                // In the Simulation configuration, outside DOWNLOAD state, the resource's bits are
                // compared with the features of the device info named SIMULATOR instead of the
                // configured target.
                if (currentConfigurationName == ZalveLia.Acf.Globalization.Debugger.Simulation && OnlineSessionManagerState != EnumOnlineSessionManagerState.DOWNLOAD)
                {
                    IAcfDeviceInfoCollectionProvider deviceInfoProvider = resource.GetService(typeof(IAcfDeviceInfoCollectionProvider)) as IAcfDeviceInfoCollectionProvider;
                    if (deviceInfoProvider != null)
                    {
                        // This gives null when no device info has that name or it is not an
                        // Isa5Target, and the method then returns at the next check.
                        isa5Target = deviceInfoProvider.DeviceInfos.Where(x => x.Name == "SIMULATOR").FirstOrDefault() as Isa5Target;
                    }
                }

                if (isa5Target == null)
                {
                    return;
                }

                // In single-project mode the text up to and including the first dot is dropped, so
                // "proj.res1" becomes "res1". A name without a dot is kept whole, because IndexOf
                // returns -1 and Substring(0) follows.
                string strObjectId = multipleProjectMode ? 
                        resource.FullName.ToLower() 
                        : resource.FullName.Substring(resource.FullName.IndexOf(".") + 1).ToLower();

                // The lowercased object id plus the lowercased Getresourcecapabilities suffix is
                // the single item path read below.
                logger.Debug("Start reading from " + strObjectId + Getresourcecapabilities.ToLower());
                int[] intResults;
                ValueQT[] valueQTs;
                // This holds one entry, matching the single item path passed to Read.
                string[] strReadValue = new string[1];

                // readvalue to Get Resource Capabilities.
                if (ResultCode.SUCCEEDED(DaSession.Read(
                    0,
                    new string[] { strObjectId + Getresourcecapabilities.ToLower() },
                    strReadValue,
                    out valueQTs,
                    out intResults,
                    null))
                    && valueQTs[0] != null && valueQTs[0].Quality == EnumQuality.GOOD && valueQTs[0].Data != null)
                {
                    // The cast requires Data to be a boxed int. Any other type throws
                    // InvalidCastException, which is not among the caught types and so reaches the
                    // caller.
                    int iReadOut = (int)valueQTs[0].Data;
                    // Each mask keeps a single bit, so the masked value is either zero or the mask
                    // itself. For example, a read of 0x000A0000 leaves iFlagsControl at 0x00020000
                    // and iFlagsTarget at 0x00080000, and all the others at zero.
                    int iFlagsControl = (int)(0x00020000 & iReadOut);
                    int iFlagsTarget = (int)(0x00080000 & iReadOut);
                    int iFlagsPowerpack = (int)(0x00100000 & iReadOut);
                    int iFlagsSnapshot = (int)(0x00200000 & iReadOut);
                    int iFlagsArrayInput = (int)(0x00004000 & iReadOut);
                    int iFlagsINTRPT = (int)(0x00008000 & iReadOut);
                    int iFlagsSelectableTime = (int)(0x00001000 & iReadOut);

                    // Each flag is true exactly when its bit is set. The bits are checked against
                    // these features: 0x00020000 against Pow350, 0x00080000 against BigPOUs,
                    // 0x00100000 against SnapshotConfig, 0x00200000 against NetworkInstance,
                    // 0x00004000 against ArInProf, 0x00008000 against Intrpt and 0x00001000
                    // against Selectabletime.
                    bool Powerpack350Control = iFlagsControl.Equals(0x00020000);
                    bool BigPousControl = iFlagsTarget.Equals(0x00080000);
                    bool ComplexSVconnectedToIOChannelControl = iFlagsPowerpack.Equals(0x00100000);
                    bool NetworkInstanceControl = iFlagsSnapshot.Equals(0x00200000);
                    bool ARINPROFControl = iFlagsArrayInput.Equals(0x00004000);
                    bool INTRPTControl = iFlagsINTRPT.Equals(0x00008000);
                    bool iFlagsControlByte = iFlagsSelectableTime.Equals(0x00001000);

                    // The double negation cancels, so this is a plain XOR that throws when the
                    // resource bit and the target feature disagree in either direction. A set bit
                    // with an unsupported feature throws, and so does a clear bit with a supported
                    // one, while both false passes. Because the checks run in order, only the
                    // first mismatch is reported.
                    if (!(!(Powerpack350Control ^ isa5Target.IsFeatureSupported(Isa5TargetFeatureDefinition.Pow350))))
                    {
                        // The message is TargetFeatureMismatch followed by the label of the
                        // feature that differs.
                        throw new InvalidOperationException(ZalveLia.ObviFen.Globalization.DeviceManagement.TargetFeatureMismatch + ZalveLia.ObviFen.Globalization.DeviceView.SFCPRIO);
                    }

                    if (!(!(BigPousControl ^ isa5Target.IsFeatureSupported(Isa5TargetFeatureDefinition.BigPOUs))))
                    {
                        throw new InvalidOperationException(ZalveLia.ObviFen.Globalization.DeviceManagement.TargetFeatureMismatch + ZalveLia.ObviFen.Globalization.DeviceView.BIGPOUS);
                    }

                    if (!(!(ComplexSVconnectedToIOChannelControl ^ isa5Target.IsFeatureSupported(Isa5TargetFeatureDefinition.SnapshotConfig))))
                    {
                        throw new InvalidOperationException(ZalveLia.ObviFen.Globalization.DeviceManagement.TargetFeatureMismatch + ZalveLia.ObviFen.Globalization.DeviceView.COMPLEXSUBVARCONNECTEDTOIOCHAN);
                    }

                    if (!(!(ARINPROFControl ^ isa5Target.IsFeatureSupported(Isa5TargetFeatureDefinition.ArInProf))))
                    {
                        throw new InvalidOperationException(ZalveLia.ObviFen.Globalization.DeviceManagement.TargetFeatureMismatch + ZalveLia.ObviFen.Globalization.DeviceView.ARINPRF);
                    }

                    if (!(!(INTRPTControl ^ isa5Target.IsFeatureSupported(Isa5TargetFeatureDefinition.Intrpt))))
                    {
                        throw new InvalidOperationException(ZalveLia.ObviFen.Globalization.DeviceManagement.TargetFeatureMismatch + ZalveLia.ObviFen.Globalization.DeviceView.INTRPT);
                    }

                    if (!(!(NetworkInstanceControl ^ isa5Target.IsFeatureSupported(Isa5TargetFeatureDefinition.NetworkInstance))))
                    {
                        throw new InvalidOperationException(ZalveLia.ObviFen.Globalization.DeviceManagement.TargetFeatureMismatch + ZalveLia.ObviFen.Globalization.DeviceView.NETWORKINST);
                    }

                    // The selectable-time mismatch is tolerated in the Simulation configuration
                    // and raises an exception only in other configurations.
                    if (!(!(iFlagsControlByte ^ isa5Target.IsFeatureSupported(Isa5TargetFeatureDefinition.Selectabletime))) && currentConfigurationName != ZalveLia.Acf.Globalization.Debugger.Simulation)
                    {
                        throw new InvalidOperationException(ZalveLia.ObviFen.Globalization.DeviceManagement.TargetFeatureMismatch + ZalveLia.ObviFen.Globalization.DeviceView.MICROCYCTIME);
                    }
                }
                else
                {
                    // A failed read, a quality other than GOOD or null data only logs an error, so
                    // no feature check runs and nothing is thrown.
                    logger.Error(ZalveLia.ObviFen.Globalization.DeviceManagement.GetResourceCapabilitiesReadError);
                }

                // This line is reached only when no mismatch was thrown.
                logger.Debug("End reading from " + strObjectId + Getresourcecapabilities.ToLower());
            }
            catch (ArgumentNullException obj)
            {
                Log(obj);
            }
            catch (ArgumentOutOfRangeException obj)
            {
                Log(obj);
            }
            catch (ArgumentException obj)
            {
                Log(obj);
            }
        }

        /// <summary>
        /// Gets the IEC 61850 enable status.
        /// </summary>
        /// <param name="resource">An ACF resource.</param>
        /// <returns>A boolean.</returns>
        protected bool Is1850Enabled(IAcfResource resource)
        {
            // False is returned for a null resource, a failed or bad-quality read, and any of the
            // caught argument exceptions.
            bool is1850Enabled = false;

            try
            {
                if (resource == null)
                {
                    return is1850Enabled;
                }

                string strObjectId;
                ValueQT[] valueQTs = null;
                string[] strReadValue = new string[1];

                // The object id is derived exactly as in IsCapabilitiesSync, so both methods read
                // the same capabilities item.
                if (this.multipleProjectMode)
                {
                    strObjectId = resource.FullName.ToLower();
                }
                else
                {
                    strObjectId = resource.FullName.Substring(resource.FullName.IndexOf(".") + 1).ToLower();
                }

                int[] intResults;
                logger.Debug("Start reading from " + strObjectId + Getresourcecapabilities.ToLower());

                // readvalue to Get Resource Capabilities                
                if (ResultCode.SUCCEEDED(this.DaSession.Read(
                    Convert.ToUInt32(0),
                    new string[] { strObjectId + Getresourcecapabilities.ToLower() },
                    strReadValue,
                    out valueQTs,
                    out intResults,
                    null))
                    && valueQTs[0] != null && valueQTs[0].Quality == EnumQuality.GOOD && valueQTs[0].Data != null)
                {
                    // Change the value to int
                    int iReadOut = (int)valueQTs[0].Data;
                    // Only bit 0x00040000 decides the result. For example, a read of 0x00060000
                    // yields true, and a read of 0x00020000 yields false.
                    int iFlagsIEC1850 = (int)(0x00040000 & iReadOut);
                    is1850Enabled = iFlagsIEC1850.Equals(0x00040000);
                }
                else
                {
                    logger.Error(ZalveLia.ObviFen.Globalization.DeviceManagement.GetResourceCapabilitiesReadError);
                }

                logger.Debug("End reading from " + strObjectId + Getresourcecapabilities.ToLower());
            }
            catch (ArgumentNullException excep)
            {
                Log(excep);
            }
            catch (ArgumentOutOfRangeException excep)
            {
                Log(excep);
            }
            catch (ArgumentException excep)
            {
                Log(excep);
            }

            return is1850Enabled;
        }

        /// <summary>
        /// Gets the value that indicates if the variable is included in the input or output branch of the IO tree or not.
        /// </summary>
        /// <param name="variable">An ACF variable.</param>
        /// <returns>A boolean.</returns>
        public static bool IsIo(IAcfVariable variable)
        {
            // A null variable yields false.
            bool isIo = false;

            if (variable != null)
            {
                // A variable that has its own channel is I/O. Otherwise the parent chain decides.
                if (variable.Channel != null)
                {
                    isIo = true;
                }
                else
                {
                    var parentVbl = variable;
                    // The loop climbs parents while each one is an IAcfVariable. It stops with
                    // true at the first parent that has a channel, and with false at a null or
                    // non-variable parent, so a field nested in a channel-bound structure counts
                    // as I/O.
                    while (true)
                    {
                        var parent = parentVbl.Parent;
                        if (parent != null && parent is IAcfVariable)
                        {
                            parentVbl = parent as IAcfVariable;
                            if (parentVbl.Channel != null)
                            {
                                isIo = true;
                                break;
                            }
                        }
                        else
                        {
                            break;
                        }
                    }
                }
            }

            return isIo;
        }

        /// <summary>
        /// Gets the value that indicates if the io variable is an output or not.
        /// </summary>
        /// <param name="variable">An io variable.</param>
        /// <returns>A boolean.</returns>
        public static bool IsIoOutput(IAcfVariable variable)
        {
            bool isIoOutput = false;

            if (variable != null)
            {
                // Only the variable's own channel is inspected, unlike IsIo. A sub-field whose
                // channel sits on a parent therefore returns false here even though IsIo returns
                // true.
                if (variable.Channel != null && variable.Channel.Location == AcfDirectVariableLocation.Output)
                {
                    isIoOutput = true;
                }
            }

            return isIoOutput;
        }

        /// <summary>
        /// Returns TRUE if we are in simulation, a resource whose the name hold __SYSVA_MICRO and we are looking for
        /// the Selectable time but not for its lsb that have to be in bytes
        /// </summary>
        /// <param name="variable">I/O variable to check</param>
        /// <returns>boolean</returns>
        private bool IsMicro(IAcfVariable variable)
        {
            // Names that do not contain the substring return false without consulting the
            // solution.
            if (variable.Name.IndexOf("__SYSVA_MICRO") != -1)
            {
                IAcfSolution2 solution = (IAcfSolution2)variable.GetService(typeof(IAcfSolution2));
                // The active configuration is resolved for the Aam viewpoint of the variable's
                // root. The casts require the root to provide viewpoints and that viewpoint to be
                // an IAcfElement.
                string currentConfigurationName = solution.GetActiveConfigurationName((IAcfElement)((IAcfViewpointProvider)variable.Root).GetViewpoint(AcfViewpoint.Aam));
                string simulation = ZalveLia.Acf.Globalization.Debugger.Simulation;
                // The result is true only when the active configuration is exactly the Simulation
                // name.
                return currentConfigurationName.Equals(simulation);
            }

            return false;
        }

        /// <summary>
        /// Start Monitoring of all variable fields in the fields collection of the field collection provider.
        /// </summary>
        /// <param name="fieldCollectionProvider">Field ollection provider.</param>
        /// <param name="monitoringSession">Monitoring session object.</param>
        /// <param name="dataType">Datatype of a field.</param>
        private void StartMonitoringField(IAcfFieldCollectionProvider fieldCollectionProvider, Isa5MonitoringSession monitoringSession, IAcfDataType dataType)
        {
            // A caught exception ends the whole walk. Subscriptions added before the failure stay
            // in the session.
            try
            {
                for (int i = 0; i < fieldCollectionProvider.Fields.Count; i++)
                {
                    IAcfVariable variable = fieldCollectionProvider.Fields[i] as IAcfVariable;

                    // Fields that are not variables get no subscription.
                    if (variable == null)
                    {
                        continue;
                    }

                    IAcfFieldCollectionProvider nestedFieldProvider = variable as IAcfFieldCollectionProvider;

                    // A variable with its own fields is an aggregate. It gets "..." placeholders
                    // for both values, and its fields are monitored recursively with the
                    // aggregate's data type, but it gets no subscription itself. If it is not a
                    // VariableFieldModel, its fields are skipped.
                    if (nestedFieldProvider != null && nestedFieldProvider.Fields.Count > 0)
                    {
                        VariableFieldModel vfm = variable as VariableFieldModel;

                        if (vfm != null)
                        {
                            // aggregate datatypes are not logical values
                            vfm.LogicalValue = new AcfValue("...");
                            vfm.PhysicalValue = new AcfValue("...");
                            // The recursion passes the aggregate's data type, so each nested field
                            // name is built relative to the type that owns it.
                            this.StartMonitoringField(nestedFieldProvider, monitoringSession, vfm.DataType);
                        }

                        continue;
                    }

                    // One subscription is created for each leaf variable. Its PropertyChanged
                    // handler is detached again in StopMonitoringCore.
                    Isa5MonitoringSubscription monitoringSubscription = this.CreateSubscription();

                    // hook up property changed event to monitoring subscription. 
                    // when monitoring property has been changed, this event will be fired
                    monitoringSubscription.PropertyChanged += this.monitoringSubscription_PropertyChanged;

                    // Initialise monitoring subscription object. 
                    monitoringSubscription.Variable = variable;

                    // converts datatype into retrieve parameter value supported variable name
                    string localVariableFieldName = GetMonitoringLocalVariableFieldName(variable, dataType);

                    // A name whose array index is itself a variable cannot be subscribed to. The
                    // loop moves on before the subscription gets a status, items or a place in the
                    // session.
                    if ((localVariableFieldName.Contains("[") &&
                        localVariableFieldName.Contains("]")) &&
                        IsArrayIndexAVariable(localVariableFieldName))
                    {
                        // variable with variable array index not supported
                        continue;
                    }

                    // Bound must be set before IsFbInput, which may overwrite it with
                    // IndirectStatus.
                    monitoringSubscription.SetStatus(AcfElementStatus.Bound);

                    // This call is made for its side effect on the subscription's status, which
                    // the lock and physical-value condition below reads. Its return value is not
                    // used.
                    IsFbInput(monitoringSubscription);

                    // set initial logial value of the variable access
                    monitoringSubscription.LogicalValue = new AcfValue(((IAcfInitializedData)variable.DataType).InitialValue, variable.DataType);
                    // The initial value cast requires the variable's data type to implement
                    // IAcfInitializedData. The value item belongs to the session's main
                    // DaSubscription.
                    monitoringSubscription.Item = new DaItem(localVariableFieldName, monitoringSession.DaSubscription);

                    // The hashtable maps DA items back to subscriptions. Add throws on an existing
                    // key, so a key that is already present keeps its first subscription.
                    if (!monitoringSession.Hashtable.ContainsKey(monitoringSubscription.Item))
                    {
                        // logic value Item is unique
                        monitoringSession.Hashtable.Add(monitoringSubscription.Item, monitoringSubscription);
                    }

                    // Because && binds tighter than ||, this means IsIo(variable) ||
                    // (IsLockAndPVEnabled && status != IndirectStatus). I/O variables always get
                    // the extra items. Other variables get them only when lock and physical value
                    // are enabled and IsFbInput left the status alone.
                    if (Isa5OnlineSessionManager.IsIo(variable) || monitoringSession.IsLockAndPVEnabled && ((IAcfElement)monitoringSubscription).Status != AcfElementStatus.IndirectStatus)
                    {
                        // The Physicalvalue and Lock suffixes are appended to the value item name
                        // to form the two extra item paths.
                        string localVariableFieldPhysivalValue = localVariableFieldName + Physicalvalue;
                        string localVariableFieldLock = localVariableFieldName + Lock;

                        // io variable has extra physical value field, which must be read
                        // io variable is v-w-r-f
                        monitoringSubscription.PhysicalValue = new AcfValue(((IAcfInitializedData)variable.DataType).InitialValue, variable.DataType);
                        monitoringSubscription.Locked = false;
                        monitoringSubscription.PhysicalValueItem = new DaItem(localVariableFieldPhysivalValue, monitoringSession.DaSubscription);
                        // The lock item is created on LockDaSubscription rather than the value
                        // subscription, which is why StopMonitoringCore removes both DA
                        // subscriptions.
                        monitoringSubscription.LockItem = new DaItem(localVariableFieldLock, monitoringSession.LockDaSubscription);

                        if (!monitoringSession.Hashtable.ContainsKey(monitoringSubscription.PhysicalValueItem))
                        {
                            // phsical value item is unique
                            monitoringSession.Hashtable.Add(monitoringSubscription.PhysicalValueItem, monitoringSubscription);
                        }

                        if (!monitoringSession.Hashtable.ContainsKey(monitoringSubscription.LockItem))
                        {
                            // lock item is unique
                            monitoringSession.Hashtable.Add(monitoringSubscription.LockItem, monitoringSubscription);
                        }
                    }
                    else
                    {
                        // A variable without the extra items shows the not-applicable abbreviation
                        // as its physical value, and the field model mirrors it.
                        monitoringSubscription.PhysicalValue = new AcfValue(ZalveLia.ObviFen.Globalization.DeviceManagement.NotApplicableAbreviation);
                        VariableFieldModel vfm = monitoringSubscription.Variable as VariableFieldModel;

                        if (vfm != null)
                        {
                            vfm.PhysicalValue = monitoringSubscription.PhysicalValue;
                        }
                    }

                    // Only subscriptions that reach this point are part of the session.
                    monitoringSession.Subscriptions.Add(monitoringSubscription);
                }
            }
            catch (NotSupportedException excep)
            {
                Log(excep);
            }
            catch (ArgumentNullException excep)
            {
                Log(excep);
            }
            catch (ArgumentException excep)
            {
                Log(excep);
            }
        }

        /// <summary>
        /// Get whether a monitoring subscription is associated with an FB.
        /// </summary>
        /// <param name="monitoringSubscription">The monitored subscription variable.</param>
        /// <returns>true if the monitoring subscription is associated with an FB, false otherwise.</returns>
        private static bool IsFbInput(Isa5MonitoringSubscription monitoringSubscription)
        {
            // The owning Isa5Resource is searched for among the parents first. The fallback is a
            // Dictionary-viewpoint Resource mapped to its Aam viewpoint.
            Isa5Resource resource =
                AcfUtility.SearchInParent<Isa5Resource>(monitoringSubscription.Variable);
            if (resource == null)
            {
                ZalveLia.ObviFen.Viewpoints.Dictionary.Resource dicoRes =
                    AcfUtility.SearchInParent<ZalveLia.ObviFen.Viewpoints.Dictionary.Resource>(monitoringSubscription.Variable);
                if (dicoRes != null)
                {
                    resource = ((AcfElement)dicoRes).GetViewpoint(AcfViewpoint.Aam) as Isa5Resource;
                }
            }
            // Without a resource, or without a configuration above it, the status is left
            // unchanged and false is returned.
            if (resource == null)
            {
                return false;
            }

            Isa5Configuration configuration = AcfUtility.SearchInParent<Isa5Configuration>(resource);
            if (configuration == null)
            {
                return false;
            }

            IAcfSolution2 solution =
                (IAcfSolution2)monitoringSubscription.Variable.GetService(typeof(IAcfSolution2));
            string currentConfigurationName =
                solution.GetActiveConfigurationName(resource);

            // The complement file is looked for in the resource's configuration folder.
            string symbolsComplementPath =
                resource.GetFileSystemPath(AcfFileSystemBindingKind.Configuration).FullName;

            // The complement file name is [ResourceName]_SymbolsComplement.ttc|tws.
            string symbolsComplementFileName =
                Path.Combine(
                    symbolsComplementPath,
                    string.Format("{0}_SymbolsComplement.", resource.Name));

            // For a resource R1, Online gives R1_SymbolsComplement.ttc and Simulation gives
            // R1_SymbolsComplement.tws. Any other configuration leaves the name ending in a dot.
            if (currentConfigurationName.Equals(ZalveLia.Acf.Globalization.Debugger.Online))
            {
                symbolsComplementFileName += "ttc";
            }
            else if (currentConfigurationName.Equals(ZalveLia.Acf.Globalization.Debugger.Simulation))
            {
                symbolsComplementFileName += "tws";
            }

            bool fbInput = false;
            // Without the complement file nothing is marked indirect.
            if (File.Exists(symbolsComplementFileName))
            {
                logger.Debug("File " + symbolsComplementFileName + " was found");
                if (monitoringSubscription.Variable != null)
                {
                    // Only VarInput and VarInOut variables can be FB inputs.
                    if (monitoringSubscription.Variable.Kind == AcfVariableKind.VarInput
                        || monitoringSubscription.Variable.Kind == AcfVariableKind.VarInOut)
                    {
                        // If any thread element of the variable is typed by a POU instance type,
                        // the subscription is marked IndirectStatus and counted as an FB input.
                        IEnumerable<IAcfTypedElement> fbinsts = monitoringSubscription.Variable.GetThreadElements<IAcfTypedElement>()
                            .Where(element => element.DataType is IAcfPouInstanceType);
                        if (fbinsts.Any())
                        {
                            monitoringSubscription.SetStatus(AcfElementStatus.IndirectStatus);
                            fbInput = true;
                        }
                    }
                }
            }

            return fbInput;
        }

        /// <summary>
        /// Stop Monitoring, delete all monitoring subscription objects,
        /// clear all daitem handles in daitem hashtables,
        /// delete Dasubscription object from hashtable of subscriptions.
        /// </summary>
        /// <param name="monitoringSession">Monitoring session object.</param>
        protected override void StopMonitoringCore(IAcfMonitoringSession monitoringSession)
        {
            // Only ArgumentNullException is caught. The cast below throws InvalidCastException for
            // any session that is not an Isa5MonitoringSession.
            try
            {
                Isa5MonitoringSession isa5MonitoringSession = (Isa5MonitoringSession)monitoringSession;

                if (monitoringSession.Subscriptions != null)
                {
                    // The collection-change handler is detached first, so changes to the
                    // subscriptions made during teardown are no longer handled here.
                    monitoringSession.Subscriptions.CollectionChanged -= this.Subscriptions_CollectionChanged;
                }

                foreach (Isa5MonitoringSubscription monitoringSubscription in isa5MonitoringSession.Subscriptions)
                {
                    // A running thread is cancelled and then cleared, so a second stop does not
                    // cancel it again.
                    if (monitoringSubscription.Thread != null)
                    {
                        monitoringSubscription.Thread.Cancel();
                        monitoringSubscription.Thread = null;
                    }

                    monitoringSubscription.PropertyChanged -= this.monitoringSubscription_PropertyChanged;
                }

                // delete all daitems handles and remove all daitem object ref.
                if (isa5MonitoringSession.DaSubscription != null)
                {
                    // DataChanged is detached before the DA subscription leaves the session and
                    // MonitoringHashtable, so no further data events reach this manager.
                    isa5MonitoringSession.DaSubscription.DataChanged -= this.monitoringDaSubscription_DataChanged;

                    this.RemoveDaSubscription(isa5MonitoringSession.DaSubscription);
                    this.MonitoringHashtable.Remove(isa5MonitoringSession.DaSubscription);
                    logger.Debug("Stop Monitoring " + isa5MonitoringSession.DaSubscription.Name);
                }

                // The lock DA subscription is removed in the same way, since the lock items were
                // created on it.
                if (isa5MonitoringSession.LockDaSubscription != null)
                {
                    isa5MonitoringSession.LockDaSubscription.DataChanged -= this.monitoringDaSubscription_DataChanged;

                    this.RemoveDaSubscription(isa5MonitoringSession.LockDaSubscription);
                    this.MonitoringHashtable.Remove(isa5MonitoringSession.LockDaSubscription);
                    logger.Debug("Stop Monitoring " + isa5MonitoringSession.LockDaSubscription.Name);
                }
            }
            catch (ArgumentNullException excep)
            {
                Log(excep);
            }
        }

        /// <summary>
        /// Remove Da Subscription.
        /// </summary>
        /// <param name="daSubscription">Da subscription object.</param>
        /// <returns>Result code.</returns>
        private int RemoveDaSubscription(DaSubscription daSubscription)
        {
            // The result is 0 when there is no session or the session's SubscriptionList does not
            // hold the subscription. Otherwise it is the session's own result code, which
            // StopMonitoringCore does not inspect.
            int resultCode = 0;

            if (this.DaSession != null && this.DaSession.SubscriptionList.Contains(daSubscription))
            {
                resultCode = this.DaSession.RemoveDaSubscription(daSubscription);
            }

            return resultCode;
        }
    }
}
