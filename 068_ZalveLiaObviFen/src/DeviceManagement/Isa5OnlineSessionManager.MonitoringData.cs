/*
 * Turns OPC DA data-change callbacks into monitoring values for the online session. The first
 * handler queues each batch as a work item. For every changed item it finds the
 * Isa5MonitoringSubscription through MonitoringHashtable, keyed first by subscription and then by
 * item, and sorts the item by its Id suffix into physical value, lock or logical value. It then
 * maps the OPC quality to real data, the Bad text or the Invalid text, and copies the result to
 * the subscription and to its VariableFieldModel or VariableAccess. The second handler runs inside
 * the callback itself: it reads a comma-separated lock list and passes the names to the matching
 * Isa5LockMonitoringSession. Both handlers skip a subscription until its hashtable entry exists,
 * and GetMonitoringLocalVariableName builds the lower-case resource.pou/variable path used for
 * monitored locals.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using Softing.OPCToolbox;
using Softing.OPCToolbox.Client;

using log4net;
using Amib.Threading;
using System.Management;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;


using ZalveLia.Acf.Core.Shell;
using ZalveLia.Acf.VsxBase.Utility;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Control.Network;
using ZalveLia.Acf.DeviceManagement;
using ZalveLia.Acf.Fieldbus.Monitor;
using ZalveLia.Acf.Fieldbus.Debug;

using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Imperative;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.Viewpoints.Dictionary;

using ZalveLia.Acf.Fieldbus.Aam.Monitor;
using ZalveLia.Acf;
using ZalveLia.ObviFen.Globalization;
using ISa5 = ZalveLia.ObviFen;
namespace ZalveLia.ObviFen.DeviceManagement
{
    public partial class Isa5OnlineSessionManager : AcfOnlineSessionManager, IIsa5OnlineSessionManager, IAcfLockMonitoringSessionProvider
    {
        #region Monitoring Daitem changed callback

        /// <summary>
        /// Handles data changes of a monitoring subscription. Each batch of items, values and
        /// results arrives as parallel arrays: items[i] pairs with values[i], and results is not
        /// read. The work is queued on ThreadPool rather than done in the callback, so the
        /// subscription state below is updated after the handler returns.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031")] // Do not catch general exception types
        private void monitoringDaSubscription_DataChanged(DaSubscription aDaSubscription, DaItem[] items, ValueQT[] values, int[] results)
        {
            // The delegate's string parameter is never read; the empty string passed at the end
            // only fills the QueueWorkItem signature.
            ThreadPool.QueueWorkItem(
                new Action<string>(
                    delegate(string unusedArgument)
                    {
                        // One try covers the whole batch, so the first exception ends processing
                        // of the remaining items and goes to the UI report in the catch below.
                        try
                        {
                            // Items are processed in array order. When a batch holds both the lock
                            // item and the physical value item of one variable, the later item
                            // sees the Locked state the earlier one set.
                            for (int item = 0; item < items.Length; item++)
                            {
                                #region Assert
                                // The registration check is repeated for each item. If the
                                // subscription was never added to MonitoringHashtable, or was
                                // removed before the queued work ran, every item of the batch is
                                // dropped without a log entry.
                                if (MonitoringHashtable != null && MonitoringHashtable.ContainsKey(aDaSubscription) == true)
                                {
                                    // A null slot is logged and skipped, and the loop carries on
                                    // with the next item of the same batch.
                                    if (items[item] == null)
                                    {
                                        logger.Error("Null DataChanged in " + aDaSubscription.Name);
                                        continue;
                                    }
                                    #endregion
                                    // The inner dictionary maps each DaItem of this subscription
                                    // to the monitoring subscription that owns it. Physical value,
                                    // lock and logical items of one variable all map to the same
                                    // object.
                                    Dictionary<DaItem, Isa5MonitoringSubscription> daitemhashtable = MonitoringHashtable[aDaSubscription];
                                    // The indexer throws KeyNotFoundException for an item that is
                                    // not in the inner dictionary. That exception ends the whole
                                    // batch in the catch below.
                                    Isa5MonitoringSubscription monitoringSubscription = daitemhashtable[items[item]];

                                    // A null value or an inactive subscription is ignored
                                    // completely: not even the stored ValueQT is refreshed, so the
                                    // last accepted sample stays visible.
                                    if (values[item].Data != null && monitoringSubscription.IsActive)
                                    {
                                        #region Update VariableAccess
                                        // Three shapes are handled. A subscription with no
                                        // VariableAccess but with a Variable is a dictionary
                                        // variable. One with neither is a plain OPC item. One with
                                        // a VariableAccess whose Variable is set is a read-only
                                        // variable. A VariableAccess without a Variable matches no
                                        // branch and changes nothing.
                                        if (monitoringSubscription.VariableAccess == null)
                                        {
                                            // from Monitoring Dictionary refresh var
                                            if (monitoringSubscription.Variable != null)
                                            {
                                                // Starts true and is cleared only by the proxy check
                                                // below. On a non-GOOD physical value the check is
                                                // not run, so the Bad or Invalid text always reaches
                                                // the field model.
                                                bool valideProxy = true;
                                                // The suffix test is case-sensitive and compares
                                                // against Physicalvalue without its first character.
                                                // Physical value items are matched first, then lock
                                                // items, and everything else is a logical value.
                                                if (items[item].Id.EndsWith(Physicalvalue.Substring(1)))
                                                {
                                                    // The raw ValueQT is stored before quality is
                                                    // examined, so the item keeps the latest sample even
                                                    // when the quality leaves PhysicalValue unchanged.
                                                    monitoringSubscription.PhysicalValueItem.ValueQT = values[item];
                                                    if (values[item].Quality == EnumQuality.GOOD)
                                                    {
                                                        // The proxy is looked up on the Aam viewpoint. A
                                                        // variable without such a proxy skips the first
                                                        // test, and so does a proxy whose Remote is not an
                                                        // Isa5Symbol. For such a variable only the category
                                                        // tests could clear valideProxy, and those tests run
                                                        // only when a proxy was found.
                                                        IIsa5Proxy ip = monitoringSubscription.Variable.GetViewpoint(AcfViewpoint.Aam) as IIsa5Proxy;
                                                        //if own the var (readonly)
                                                        if (ip != null)
                                                        {
                                                            Isa5Symbol symbol = ip.Remote as Isa5Symbol;
                                                            // The physical value is withheld (valideProxy false)
                                                            // in two cases: an unlocked symbol with LocalProject
                                                            // direction, or a variable whose category is
                                                            // SystemVariable or UserSystemVariable. A variable
                                                            // that is not an IIsa5Variable yields null through
                                                            // ?. and fails both category tests.
                                                            if (
                                                                (
                                                                    (symbol != null) && (symbol.Direction == Isa5Direction.LocalProject) && ((monitoringSubscription.Locked == false))
                                                                ) ||
                                                                ((monitoringSubscription.Variable as IIsa5Variable)?.Category == Isa5VariableCategories.SystemVariable) ||
                                                                ((monitoringSubscription.Variable as IIsa5Variable)?.Category == Isa5VariableCategories.UserSystemVariable)
                                                            )
                                                            {
                                                                /// spacial case PLC DEBUG
                                                                /// --> update of variable can modify the coherence of a running project 
                                                                /// --> actually this case is impossible by construction 
                                                                valideProxy = false;
                                                            }
                                                        }
                                                        // Time values arrive as a number of milliseconds and
                                                        // are parsed from their string form. For example,
                                                        // Data 1500 becomes
                                                        // TimeSpan.FromMilliseconds(1500.0), which is 1.5
                                                        // seconds. Text that does not parse throws
                                                        // FormatException into the batch catch.
                                                        if (monitoringSubscription.Variable.DataType.StandardDataType == AcfStandardDataType.Time)
                                                        {
                                                            monitoringSubscription.PhysicalValue = new AcfElementaryValue(TimeSpan.FromMilliseconds(double.Parse(values[item].Data.ToString())), monitoringSubscription.DataType);
                                                        }
                                                        else
                                                        {
                                                            // Any other standard type wraps the OPC data
                                                            // unchanged with the subscription's DataType.
                                                            monitoringSubscription.PhysicalValue = new AcfElementaryValue(values[item].Data, monitoringSubscription.DataType);
                                                        }

                                                    }
                                                    else if (values[item].Quality == EnumQuality.BAD || values[item].Quality == EnumQuality.BAD_CONFIG_ERROR || values[item].Quality == EnumQuality.BAD_DEVICE_FAILURE ||
                                                        values[item].Quality == EnumQuality.BAD_COMM_FAILURE || values[item].Quality == (EnumQuality)IsaSrvCmdRqEcatStop || values[item].Quality == EnumQuality.UNCERTAIN_LAST_USABLE)
                                                    {
                                                        // This group of qualities is treated as bad
                                                        // throughout the file: BAD, BAD_CONFIG_ERROR,
                                                        // BAD_DEVICE_FAILURE, BAD_COMM_FAILURE, the quality
                                                        // cast from IsaSrvCmdRqEcatStop, and
                                                        // UNCERTAIN_LAST_USABLE. The value becomes the
                                                        // localized Bad text. Status is not touched on
                                                        // physical value items.
                                                        monitoringSubscription.PhysicalValue = new AcfValue(ISa5.Globalization.DeviceManagement.Bad, monitoringSubscription.DataType);
                                                    }
                                                    else if (values[item].Quality == EnumQuality.UNCERTAIN_SUB_NORMAL)
                                                    {
                                                        // UNCERTAIN_SUB_NORMAL shows the Invalid text. Any
                                                        // quality outside the GOOD, bad and sub-normal cases
                                                        // leaves PhysicalValue as it was.
                                                        monitoringSubscription.PhysicalValue = new AcfValue(ISa5.Globalization.DeviceManagement.Invalid, monitoringSubscription.DataType);
                                                    }
                                                    // Only variables that are VariableFieldModel
                                                    // instances get the displayed value pushed to them.
                                                    // Other variable types keep it on the subscription
                                                    // alone.
                                                    VariableFieldModel varFieldModel = monitoringSubscription.Variable as VariableFieldModel;
                                                    if (varFieldModel != null)
                                                    {
                                                        if (valideProxy)
                                                        {
                                                            varFieldModel.PhysicalValue = monitoringSubscription.PhysicalValue;
                                                        }
                                                        else
                                                        {
                                                            // When the proxy check withheld the value, the field
                                                            // model shows NoValue while the subscription still
                                                            // holds the real physical value.
                                                            varFieldModel.PhysicalValue = AcfValue.NoValue;
                                                        }
                                                    }

                                                }
                                                else if ((items[item].Id.EndsWith(Lock)) && (values[item].Quality == EnumQuality.GOOD))
                                                {
                                                    // A lock item reaches this branch only with GOOD
                                                    // quality. A lock item with any other quality fails
                                                    // this test and continues to the final else.
                                                    monitoringSubscription.LockItem.ValueQT = values[item];
                                                    // bool.Parse accepts only "True" or "False",
                                                    // ignoring case and surrounding spaces. Any other
                                                    // text throws FormatException and ends the batch.
                                                    monitoringSubscription.Locked = bool.Parse(values[item].Data.ToString());

                                                    VariableFieldModel varFieldModel = monitoringSubscription.Variable as VariableFieldModel;
                                                    if (varFieldModel != null)
                                                    {
                                                        // The field model's lock flag mirrors the parsed
                                                        // value at once, before the value displayed for the
                                                        // variable is re-evaluated.
                                                        varFieldModel.Lock = monitoringSubscription.Locked;
                                                    }
                                                    //always the item locked can be monitored


                                                    IIsa5Proxy ip = monitoringSubscription.Variable.GetViewpoint(AcfViewpoint.Aam) as IIsa5Proxy;
                                                    // The proxy test is repeated because Locked has just
                                                    // changed. For example, an unlocked LocalProject
                                                    // symbol that becomes locked now passes its stored
                                                    // physical value to the field model instead of
                                                    // NoValue.
                                                    if (ip != null)
                                                    {
                                                        Isa5Symbol symbol = ip.Remote as Isa5Symbol;
                                                        if (
                                                            (
                                                                (symbol != null) && (symbol.Direction == Isa5Direction.LocalProject) && ((monitoringSubscription.Locked == false))
                                                            ) ||
                                                            ((monitoringSubscription.Variable as IIsa5Variable)?.Category == Isa5VariableCategories.SystemVariable) ||
                                                            ((monitoringSubscription.Variable as IIsa5Variable)?.Category == Isa5VariableCategories.UserSystemVariable)
                                                        )
                                                        {
                                                            /// spacial case PLC DEBUG
                                                            /// --> update of variable can modify the coherence of a running project 
                                                            /// --> actually this case is impossible by construction 
                                                            valideProxy = false;
                                                        }
                                                    }
                                                    // The stored PhysicalValue from the last physical
                                                    // sample is pushed again, so a lock change alone
                                                    // updates the display without a new physical value.
                                                    if (varFieldModel != null)
                                                    {
                                                        if (valideProxy)
                                                        {
                                                            varFieldModel.PhysicalValue = monitoringSubscription.PhysicalValue;
                                                        }
                                                        else
                                                        {
                                                            varFieldModel.PhysicalValue = AcfValue.NoValue;
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // Logical value path for a dictionary variable. The
                                                    // raw sample is stored whatever its quality.
                                                    monitoringSubscription.Item.ValueQT = values[item];
                                                    VariableFieldModel varFieldModel = monitoringSubscription.Variable as VariableFieldModel;
                                                    if (values[item].Quality == EnumQuality.GOOD)
                                                    {
                                                        // Status follows quality only here and in the bad
                                                        // case below. Invalid and unlisted qualities keep
                                                        // the previous Status.
                                                        monitoringSubscription.Status = AcfOnlineStatus.Normal;
                                                        if (monitoringSubscription.Variable.DataType.StandardDataType == AcfStandardDataType.Time)
                                                        {
                                                            // Same millisecond conversion as the physical value:
                                                            // a Data of 250 gives a LogicalValue of 0.25
                                                            // seconds.
                                                            monitoringSubscription.LogicalValue = new AcfElementaryValue(TimeSpan.FromMilliseconds(double.Parse(values[item].Data.ToString())), monitoringSubscription.DataType);
                                                        }
                                                        else
                                                        {

                                                            monitoringSubscription.LogicalValue = new AcfElementaryValue(values[item].Data, monitoringSubscription.DataType);

                                                        }

                                                    }
                                                    else if (values[item].Quality == EnumQuality.BAD || values[item].Quality == EnumQuality.BAD_CONFIG_ERROR || values[item].Quality == EnumQuality.BAD_DEVICE_FAILURE ||
                                                        values[item].Quality == EnumQuality.BAD_COMM_FAILURE || values[item].Quality == (EnumQuality)IsaSrvCmdRqEcatStop || values[item].Quality == EnumQuality.UNCERTAIN_LAST_USABLE)
                                                    {
                                                        // The bad group sets Errored together with the Bad
                                                        // text, so the UI can tell an error state from a
                                                        // stale value.
                                                        monitoringSubscription.Status = AcfOnlineStatus.Errored;
                                                        monitoringSubscription.LogicalValue = new AcfValue(ISa5.Globalization.DeviceManagement.Bad, monitoringSubscription.DataType);

                                                    }
                                                    else if (values[item].Quality == EnumQuality.UNCERTAIN_SUB_NORMAL)
                                                    {
                                                        monitoringSubscription.LogicalValue = new AcfValue(ISa5.Globalization.DeviceManagement.Invalid, monitoringSubscription.DataType);

                                                    }
                                                    // The field model gets the LogicalValue even when an
                                                    // unlisted quality left it unchanged, which resends
                                                    // the previous value.
                                                    if (varFieldModel != null)
                                                    {
                                                        varFieldModel.LogicalValue = monitoringSubscription.LogicalValue;
                                                    }
                                                }
                                            }
                                            // the physicalValue item for an OPCItem that doesn't have a variable
                                            else if (items[item].Id.EndsWith(Physicalvalue.Substring(1)))
                                            {
                                                // Plain OPC items have no variable, so these values
                                                // carry no DataType and no field model is updated.
                                                monitoringSubscription.PhysicalValueItem.ValueQT = values[item];
                                                if (values[item].Quality == EnumQuality.GOOD)
                                                {
                                                    // Under GOOD quality the raw data is wrapped as is;
                                                    // Time-typed data is not converted for plain items.
                                                    monitoringSubscription.PhysicalValue = new AcfValue((values[item].Data));
                                                }
                                                else if (values[item].Quality == EnumQuality.BAD || values[item].Quality == EnumQuality.BAD_CONFIG_ERROR || values[item].Quality == EnumQuality.BAD_DEVICE_FAILURE ||
                                                    values[item].Quality == EnumQuality.BAD_COMM_FAILURE || values[item].Quality == (EnumQuality)IsaSrvCmdRqEcatStop || values[item].Quality == EnumQuality.UNCERTAIN_LAST_USABLE)
                                                {
                                                    // Only GOOD and the bad group change PhysicalValue
                                                    // here. UNCERTAIN_SUB_NORMAL and other qualities
                                                    // leave it as it was.
                                                    monitoringSubscription.PhysicalValue = new AcfValue(ISa5.Globalization.DeviceManagement.Bad);

                                                }
                                            }
                                            // a OPCItem without an AcfVariable in Monitoring Dictionary (Communications, External inputs) (normal case)
                                            else
                                            {
                                                // Logical path for a plain item. It follows the same
                                                // quality rules as a dictionary variable, but the
                                                // values carry no DataType.
                                                monitoringSubscription.Item.ValueQT = values[item];
                                                if (values[item].Quality == EnumQuality.GOOD)
                                                {
                                                    monitoringSubscription.Status = AcfOnlineStatus.Normal;
                                                    monitoringSubscription.LogicalValue = new AcfValue(values[item].Data);
                                                }
                                                else if (values[item].Quality == EnumQuality.BAD || values[item].Quality == EnumQuality.BAD_CONFIG_ERROR || values[item].Quality == EnumQuality.BAD_DEVICE_FAILURE ||
                                                    values[item].Quality == EnumQuality.BAD_COMM_FAILURE || values[item].Quality == (EnumQuality)IsaSrvCmdRqEcatStop || values[item].Quality == EnumQuality.UNCERTAIN_LAST_USABLE)
                                                {
                                                    monitoringSubscription.Status = AcfOnlineStatus.Errored;
                                                    monitoringSubscription.LogicalValue = new AcfValue(ISa5.Globalization.DeviceManagement.Bad);
                                                }
                                                else if (values[item].Quality == EnumQuality.UNCERTAIN_SUB_NORMAL)
                                                {
                                                    monitoringSubscription.LogicalValue = new AcfValue(ISa5.Globalization.DeviceManagement.Invalid);
                                                }
                                            }
                                        }
                                        /// readonly VAR 
                                        else if (monitoringSubscription.VariableAccess.Variable != null)
                                        {
                                            // from Monitoring Dictionary
                                            if (items[item].Id.EndsWith(Physicalvalue.Substring(1)))
                                            {
                                                // For a read-only variable, each chained assignment
                                                // below writes the same value object to both the
                                                // subscription and its VariableAccess, so the two
                                                // stay in step.
                                                monitoringSubscription.PhysicalValueItem.ValueQT = values[item];
                                                if (values[item].Quality == EnumQuality.GOOD)
                                                {
                                                    // The Time check reads the type from
                                                    // VariableAccess.Variable, not from the
                                                    // subscription's own Variable.
                                                    if (monitoringSubscription.VariableAccess.Variable.DataType.StandardDataType == AcfStandardDataType.Time)
                                                    {
                                                        monitoringSubscription.PhysicalValue = monitoringSubscription.VariableAccess.PhysicalValue = new AcfElementaryValue(TimeSpan.FromMilliseconds(double.Parse(values[item].Data.ToString())), monitoringSubscription.DataType);
                                                    }
                                                    else
                                                    {
                                                        monitoringSubscription.PhysicalValue = monitoringSubscription.VariableAccess.PhysicalValue = new AcfElementaryValue(values[item].Data, monitoringSubscription.DataType);
                                                    }
                                                }
                                                else if (values[item].Quality == EnumQuality.BAD || values[item].Quality == EnumQuality.BAD_CONFIG_ERROR || values[item].Quality == EnumQuality.BAD_DEVICE_FAILURE ||
                                                    values[item].Quality == EnumQuality.BAD_COMM_FAILURE || values[item].Quality == (EnumQuality)IsaSrvCmdRqEcatStop || values[item].Quality == EnumQuality.UNCERTAIN_LAST_USABLE)
                                                {
                                                    // There is no Invalid case for physical values here,
                                                    // so UNCERTAIN_SUB_NORMAL leaves both PhysicalValue
                                                    // properties unchanged.
                                                    monitoringSubscription.PhysicalValue = monitoringSubscription.VariableAccess.PhysicalValue = new AcfValue(ISa5.Globalization.DeviceManagement.Bad, monitoringSubscription.Variable.DataType);
                                                }
                                            }
                                            else if ((items[item].Id.EndsWith(Lock)) && (values[item].Quality == EnumQuality.GOOD))
                                            {
                                                // As in the dictionary branch, only a GOOD lock
                                                // sample gets here, and the parsed flag is written
                                                // to the subscription and the VariableAccess
                                                // together.
                                                monitoringSubscription.LockItem.ValueQT = values[item];
                                                /// il faut pouvoir mettre à jour le lock du variableAccess. Sinon tout les forces sont bloqués et on ne peut plus rien faire !!!! 
                                                monitoringSubscription.Locked = monitoringSubscription.VariableAccess.Locked = bool.Parse(values[item].Data.ToString());
                                            }
                                            else
                                            {
                                                // Logical value of a read-only variable. Status
                                                // changes only on the subject, while the value is
                                                // copied to the VariableAccess as well.
                                                monitoringSubscription.Item.ValueQT = values[item];
                                                if (values[item].Quality == EnumQuality.GOOD)
                                                {

                                                    monitoringSubscription.Status = AcfOnlineStatus.Normal;
                                                    if (monitoringSubscription.VariableAccess.Variable.DataType.StandardDataType == AcfStandardDataType.Time)
                                                    {
                                                        monitoringSubscription.LogicalValue = monitoringSubscription.VariableAccess.LogicalValue = new AcfElementaryValue(TimeSpan.FromMilliseconds(double.Parse(values[item].Data.ToString())), monitoringSubscription.DataType);
                                                    }
                                                    else
                                                    {
                                                        monitoringSubscription.LogicalValue = monitoringSubscription.VariableAccess.LogicalValue = new AcfElementaryValue(values[item].Data, monitoringSubscription.DataType);
                                                    }
                                                }
                                                else if (values[item].Quality == EnumQuality.BAD || values[item].Quality == EnumQuality.BAD_CONFIG_ERROR || values[item].Quality == EnumQuality.BAD_DEVICE_FAILURE ||
                                                    values[item].Quality == EnumQuality.BAD_COMM_FAILURE || values[item].Quality == (EnumQuality)IsaSrvCmdRqEcatStop || values[item].Quality == EnumQuality.UNCERTAIN_LAST_USABLE)
                                                {
                                                    monitoringSubscription.Status = AcfOnlineStatus.Errored;
                                                    monitoringSubscription.LogicalValue = monitoringSubscription.VariableAccess.LogicalValue = new AcfValue(ISa5.Globalization.DeviceManagement.Bad, monitoringSubscription.DataType);
                                                }
                                                else if (values[item].Quality == EnumQuality.UNCERTAIN_SUB_NORMAL)
                                                {
                                                    monitoringSubscription.LogicalValue = monitoringSubscription.VariableAccess.LogicalValue = new AcfValue(ISa5.Globalization.DeviceManagement.Invalid, monitoringSubscription.DataType);
                                                }
                                            }
                                        }
                                        #endregion
                                    }

                                }

                            }
                        }
                        catch (Exception ex)
                        {
                            // The UI shell is looked up only when an error occurs. If the library
                            // has no shell service, the exception is dropped without any report or
                            // log entry.
                            IAcfUIShell ui = _library.GetService(typeof(SAcfUIShell)) as IAcfUIShell;
                            if (ui != null)
                            {
                                // The empty final argument is passed as is; the handler's type
                                // identifies the reporting source.
                                ui.ReportError("MonitoringDaSubscription_DataChanged Error", ex, GetType(), string.Empty);

                            }
                        }
                    }), "");

        }
        #endregion

        /// <summary>
        /// Handles data changes of a lock monitoring subscription inline on the calling thread,
        /// unlike the queued monitoring handler. It turns the lock-list item into a list of
        /// variable names for the session registered in LockMonitoringHashtable.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031")] // Do not catch general exception types
        private void LockmonitoringDaSubscription_DataChanged(DaSubscription aDaSubscription, DaItem[] items, ValueQT[] values, int[] results)
        {
            try
            {
                // Each item is checked on its own; only items whose Id ends with the lower-cased
                // Getlocklist are acted on.
                for (int item = 0; item < items.Length; item++)
                {
                    #region Assert
                    // Items of a subscription that is not in LockMonitoringHashtable are skipped
                    // without logging, so the session must be registered before its subscription
                    // is activated.
                    if (LockMonitoringHashtable != null && LockMonitoringHashtable.ContainsKey(aDaSubscription) == true)
                    {
                        if (items[item] == null)
                        {
                            logger.Error("Null DataChanged in " + aDaSubscription.Name);
                            continue;
                        }
                        #endregion
                        // Because of the ContainsKey test above, this indexer always finds the
                        // session.
                        Isa5LockMonitoringSession monitoringGroup = LockMonitoringHashtable[aDaSubscription];
                        // Getlocklist is lowered before the comparison, but the item Id is not, so
                        // the suffix matches only an Id whose ending is lower case.
                        if (items[item].Id.EndsWith(Getlocklist.ToLower()))
                        {
                            if (values[item].Quality == EnumQuality.GOOD)
                            {
                                // The value is a comma-separated list that ends with a comma. For
                                // example, "a,b," splits into "a", "b" and an empty entry, and
                                // dropping the last entry leaves a and b.
                                List<string> lockedVariables = new List<string>();
                                string lockedVariablesee = values[item].Data.ToString();
                                lockedVariables.AddRange(lockedVariablesee.Split(','));
                                // Split always returns at least one entry, so RemoveAt never
                                // fails. An empty string splits into one empty entry and yields an
                                // empty list, which reports that no variable is locked.
                                lockedVariables.RemoveAt(lockedVariables.Count - 1);
                                // The whole list is passed on each update, so the session receives
                                // the complete current set and not a change relative to the last
                                // one.
                                monitoringGroup.UpdateLockedVariables(lockedVariables);
                            }
                            // This second test runs after the GOOD case and can only match a
                            // non-GOOD value. It uses the same bad group as the monitoring
                            // handler.
                            if (values[item].Quality == EnumQuality.BAD || values[item].Quality == EnumQuality.BAD_CONFIG_ERROR || values[item].Quality == EnumQuality.BAD_DEVICE_FAILURE ||
                                values[item].Quality == EnumQuality.BAD_COMM_FAILURE || values[item].Quality == (EnumQuality)IsaSrvCmdRqEcatStop || values[item].Quality == EnumQuality.UNCERTAIN_LAST_USABLE)
                            {
                                // A bad lock list marks the session's own monitoring subscription
                                // as Errored with the Bad text. The locked-variable list is left
                                // as it last was.
                                monitoringGroup.MonitoringSubscription.Status = AcfOnlineStatus.Errored;
                                monitoringGroup.MonitoringSubscription.LogicalValue = new AcfValue(ISa5.Globalization.DeviceManagement.Bad);
                            }

                        }

                    }



                }

            }
            catch (NullReferenceException nullEx)
            {
                // Only a NullReferenceException is also reported through ReportLocalError, with
                // this method's name. The other caught types are only logged. Exception types not
                // caught here propagate to the OPC caller.
                ZalveLia.Acf.VsxBase.Utility.Utilities.ReportLocalError(GetType(), System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, "Important crash in: " + System.Reflection.MethodBase.GetCurrentMethod().Name, nullEx, string.Empty);
                Log(nullEx);
            }
            catch (ArgumentNullException argEx)
            {
                // ArgumentNullException must be caught before ArgumentException, which it derives
                // from; in the other order the compiler rejects the later clause.
                Log(argEx);
            }
            catch (ArgumentException argsEx)
            {
                Log(argsEx);
            }
            catch (FormatException formEx)
            {
                Log(formEx);
            }
            catch (OverflowException overflowEx)
            {
                Log(overflowEx);
            }
        }

        /// <summary>
        /// Builds the lower-case monitoring path of a variable declared in a POU: resource name,
        /// ".", POU name, "/", then the variable's name relative to the POU. Example in
        /// single-project mode: resource "Proj.Res1", POU "Prog1" with full name "Proj.Res1.Prog1",
        /// and variable "Proj.Res1.Prog1.Counter" give "res1.prog1/counter". The result is an empty
        /// string when no POU or resource is found or a caught exception occurs.
        /// </summary>
        internal string GetMonitoringLocalVariableName(IAcfVariable variable)
        {
            // Empty is the result for every path that does not reach the final concatenation.
            string localVar = string.Empty;

            try
            {
                IAcfPou parenpou = null;
                IAcfResource parentres = null;
                // The search starts from the variable's Aam viewpoint. If that viewpoint is not an
                // IAcfElement, a null element is passed to SearchInParent.
                parenpou = AcfUtility.SearchInParent<IAcfPou>(variable.GetViewpoint(AcfViewpoint.Aam) as IAcfElement);
                if (parenpou != null)
                {
                    // The resource is searched from the POU, not from the variable, so only a
                    // variable nested in a POU that is itself under a resource gets a path.
                    parentres = AcfUtility.SearchInParent<IAcfResource>(parenpou);
                    if (parentres != null)
                    {
                        if (multipleProjectMode)
                        {
                            // In multiple-project mode the resource's full name is kept whole, for
                            // example "proj.res1", so that paths stay distinct across projects.
                            localVar = (parentres).FullName.ToLower();
                        }
                        else
                        {
                            // Otherwise everything up to and including the first dot is dropped:
                            // "Proj.Res1" gives "res1". With no dot, IndexOf returns -1, the start
                            // becomes 0 and the whole name is kept.
                            localVar = (parentres).FullName.Substring((parentres).FullName.IndexOf(".") + 1).ToLower();
                        }
                        // The relative part skips the POU's full name plus one separator
                        // character. A variable full name shorter than that throws
                        // ArgumentOutOfRangeException, which is caught below and leaves the
                        // resource part alone in localVar.
                        localVar = localVar + "." + (parenpou).Name.ToLower() + "/" + variable.FullName.Substring((parenpou).FullName.Length + 1).ToLower(); // var start with ISa.5 prefix
                    }
                }
            }

            catch (ArgumentNullException argEx)
            {
                Log(argEx);
            }
            catch (InvalidOperationException opEx)
            {
                Log(opEx);
            }
            catch (ArgumentOutOfRangeException rangeEx)
            {

                // ArgumentOutOfRangeException is listed before ArgumentException because it
                // derives from it. A Substring overrun is logged here, and the value built so far
                // is returned.
                Log(rangeEx);
            }
            catch (ArgumentException argsEx)
            {
                Log(argsEx);
            }
            catch (NotSupportedException notSupEx)
            {
                Log(notSupEx);
            }
            catch (InvalidCastException invEx)
            {
                Log(invEx);
            }
            // A null variable raises NullReferenceException, which none of the clauses above
            // catch, so it reaches the caller instead of producing an empty result.
            return localVar;

        }
    }
}
