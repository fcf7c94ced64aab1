/*
 * Binds one monitored variable to up to three OPC Data Access items: Item carries the logical
 * value, PhysicalValueItem the physical value and LockItem the lock flag. Connect validates and
 * activates these items, and Disconnect deactivates them and then fills the variable with Waiting
 * or Bad placeholder values. One shared state-transition handler drops an item's cached ValueQT
 * once that item leaves the activated state, and the read-time and quality getters depend on that
 * cache. Reads and writes run synchronously through the items. A write converts the incoming text
 * to the OPC type for the data type, retries once after a reconnect, reads back, and then stamps a
 * write time. Changes of the online status raise StatusChange.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Diagnostics.CodeAnalysis;
using Softing.OPCToolbox;
using Softing.OPCToolbox.Client;


using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.DeviceManagement;
using ZalveLia.Acf.Fieldbus.Monitor;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.Acf.Core.Shell;
using ZalveLia.Acf.Core.Rights;
using System.Threading;
using ZalveLia.Acf;
using Amib.Threading;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.ObviFen.DeviceManagement
{
    /// <summary>
    /// Keeps the logical value, physical value, lock flag, activity flag and data type in private
    /// fields behind the base class's protected Core hooks. The OPC items supply timestamps and
    /// qualities, and the write methods supply the write times.
    /// </summary>
    public class Isa5MonitoringSubscription : AcfMonitoringSubscription, IISa5MonitoringSubscription, IAcfMonitoringSubscription, IAcfMonitoringStatus, IAcfVariableAccess, IAcfElementAccess,
        IAcfExpression, IAcfExpressionPart, IAcfXmlElementProvider, IAcfTextBufferLocationPartProvider, IAcfExpressionCollectionProvider, IAcfCollectionProvider, IAcfElement, IAcfVerifiablePart, IAcfCommentedPart, IAcfNotifyChange, System.ComponentModel.INotifyPropertyChanging, System.ComponentModel.INotifyPropertyChanged, IAcfViewpointProvider, IAcfPartFactory, IAcfFactory, IAcfOnlineSession, IAcfSession, IAcfPart, IServiceProvider
    {
        /// <summary>
        /// One logger is shared by all instances. It is used only for the Debug traces written when
        /// a quality getter falls back to QUALITY_BAD_NOT_CONNECTED.
        /// </summary>
        protected static log4net.ILog logger = ZalveLia.ObviFen.Utilities.Isa5Logger.Logger;

        /// <summary>
        /// These are local clock times of the last successful write of the logical value, lock
        /// value and physical value. Each stays at DateTime.MinValue until its write method gets
        /// through both the write and the read-back.
        /// </summary>
        private DateTime lastWriteTime;
        private DateTime lockValueLastWriteTime;
        private DateTime physicalValueLastWriteTime;

        /// <summary>
        /// Set by SetLockedCore, WriteLockCore and ReadLockCore. WritePhysicalValueCore reads it to
        /// decide whether a locked IO output is written through Item rather than PhysicalValueItem.
        /// </summary>
        private bool locked;
        /// <summary>
        /// While this is false, every quality getter reports QUALITY_BAD_NOT_CONNECTED.
        /// SetIsActiveCore changes it only on a real change.
        /// </summary>
        private bool isActive;

        /// <summary>
        /// SetLogicalValueCore writes this with a change notification. ReadCore assigns it
        /// directly, so a read raises no notification.
        /// </summary>
        private IAcfValue logicalValue;
        private IAcfValue physicalValue;

        /// <summary>
        /// Null until SetDataTypeCore is called. ReadCore and ReadPhysicalValueCore wrap the data
        /// they read with this type.
        /// </summary>
        private IAcfDataType datatype;
        /// <summary>
        /// Synchronous options with a zero context. Every write and read-back in the write methods
        /// uses them, so each call returns only after the server has answered.
        /// </summary>
        private ExecutionOptions executionOptions;

        #region Items

        private DaItem _item;
        /// <summary>
        /// The setter moves the PerformStateTransitionCompleted handler from the old item to the
        /// new one, so only the current item reports transitions here. Assigning the same item
        /// again first removes and then re-adds the handler, so the handler is never attached
        /// twice.
        /// </summary>
        public DaItem Item
        {
            get
            {
                return _item;
            }
            set
            {
                if (_item != null)
                {
                    _item.PerformStateTransitionCompleted -= new PerformStateTransitionEventHandler(PerformStateTransitionCompleted);
                }
                _item = value;
                if (_item != null)
                {
                    _item.PerformStateTransitionCompleted += new PerformStateTransitionEventHandler(PerformStateTransitionCompleted);
                }
            }
        }

        private DaItem _physicalValueItem;
        /// <summary>
        /// Uses the same handler pattern as Item. All three item properties attach the one shared
        /// handler, which tells the items apart by comparing the sender.
        /// </summary>
        public DaItem PhysicalValueItem
        {
            get
            {
                return _physicalValueItem;
            }
            set
            {
                if (_physicalValueItem != null)
                {
                    _physicalValueItem.PerformStateTransitionCompleted -= new PerformStateTransitionEventHandler(PerformStateTransitionCompleted);
                }
                _physicalValueItem = value;
                if (_physicalValueItem != null)
                {
                    _physicalValueItem.PerformStateTransitionCompleted += new PerformStateTransitionEventHandler(PerformStateTransitionCompleted);
                }
            }
        }

        private DaItem _lockItem;
        /// <summary>
        /// Uses the same handler pattern as Item. ReadLockCore parses this item's data as a
        /// Boolean, and WriteLockCore sends the flag as text.
        /// </summary>
        public DaItem LockItem
        {
            get
            {
                return _lockItem;
            }
            set
            {
                if (_lockItem != null)
                {
                    _lockItem.PerformStateTransitionCompleted -= new PerformStateTransitionEventHandler(PerformStateTransitionCompleted);
                }
                _lockItem = value;
                if (_lockItem != null)
                {
                    _lockItem.PerformStateTransitionCompleted += new PerformStateTransitionEventHandler(PerformStateTransitionCompleted);
                }
            }
        }

        /// <summary>
        /// The constructor sets this to null. This class does not otherwise assign it.
        /// </summary>
        public IWorkItemResult Thread { get; set; }
        #endregion

        /// <summary>
        /// The online status starts at NONE, so the first Connect validates the item. Assigning the
        /// field directly skips SetStatusCore, so no StatusChange is raised and
        /// lastStatusUpdateTime keeps its default.
        /// </summary>
        public Isa5MonitoringSubscription()
            : base()
        {
            this.onlineStatus = AcfOnlineStatus.NONE;
            this.Thread = null;
            this.executionOptions = new ExecutionOptions(EnumExecutionType.SYNCHRONOUS, 0);
        }

        /// <summary>
        /// Returns the same field as GetLogicalValueReal. WriteCore and ValidateCore use the Real
        /// accessor to find the data type that a write is checked and converted against.
        /// </summary>
        protected override IAcfValue GetLogicalValueCore()
        {
            return logicalValue;
        }

        protected override IAcfValue GetLogicalValueReal()
        {
            return logicalValue;
        }

        /// <summary>
        /// Raises a "LogicalValue" notification on every call, even when the value is unchanged.
        /// </summary>
        protected override void SetLogicalValueCore(IAcfValue value)
        {
            logicalValue = value;
            NotifyPropertyChanged("LogicalValue");
        }

        protected override IAcfValue GetPhysicalValueCore()
        {
            return physicalValue;
        }

        /// <summary>
        /// Raises a "PhysicalValue" notification on every call, even when the value is unchanged.
        /// </summary>
        protected override void SetPhysicalValueCore(IAcfValue value)
        {
            physicalValue = value;
            NotifyPropertyChanged("PhysicalValue");
        }

        /// <summary>
        /// Without a VariableAccess, the value is stored here and mirrored onto Variable when that
        /// is a VariableFieldModel. With a VariableAccess, the value goes only to the
        /// VariableAccess, and this subscription's own field keeps its old value.
        /// </summary>
        public void UpdateLogicalValue(AcfValue value)
        {
            if (this.VariableAccess == null)
            {
                this.LogicalValue = value;
                if (this.Variable is ZalveLia.ObviFen.Viewpoints.Dictionary.VariableFieldModel)
                {
                    ((ZalveLia.ObviFen.Viewpoints.Dictionary.VariableFieldModel)this.Variable).LogicalValue = value;
                }
            }
            else
            {
                this.VariableAccess.LogicalValue = value;
            }
        }

        /// <summary>
        /// Follows the same routing as UpdateLogicalValue, applied to the physical value.
        /// </summary>
        public void UpdatePhysicalValue(AcfValue value)
        {
            if (this.VariableAccess == null)
            {
                this.PhysicalValue = value;
                if (this.Variable is ZalveLia.ObviFen.Viewpoints.Dictionary.VariableFieldModel)
                {
                    ((ZalveLia.ObviFen.Viewpoints.Dictionary.VariableFieldModel)this.Variable).PhysicalValue = value;
                }
            }
            else
            {
                this.VariableAccess.PhysicalValue = value;
            }
        }

        /// <summary>
        /// An active subscription gets the Waiting text typed with DataType. Its physical value
        /// gets the same text only if a physical item exists and the variable is locked or is IO.
        /// An inactive subscription is marked Bad only when a VariableAccess is set. An inactive
        /// one without a VariableAccess keeps its current values.
        /// </summary>
        public void UpdateValuesToWait()
        {
            if (this.IsActive)
            {
                UpdateLogicalValue(new AcfValue(ZalveLia.ObviFen.Globalization.DeviceManagement.Waiting, this.DataType));
                if (PhysicalValueItem != null)
                {
                    // Picks the variable the same way Connect does: the one behind VariableAccess
                    // when present, otherwise Variable.
                    IAcfVariable v = this.VariableAccess != null ? this.VariableAccess.Variable : this.Variable;
                    if (this.Locked || Isa5OnlineSessionManager.IsIo(v))
                    {
                        UpdatePhysicalValue(new AcfValue(ZalveLia.ObviFen.Globalization.DeviceManagement.Waiting, this.DataType));
                    }
                }
            }
            else
            {
                if (this.VariableAccess != null)
                {
                    UpdateLogicalValue(new AcfValue(ZalveLia.ObviFen.Globalization.DeviceManagement.Bad, this.DataType));
                    if (PhysicalValueItem != null)
                    {
                        UpdatePhysicalValue(new AcfValue(ZalveLia.ObviFen.Globalization.DeviceManagement.Bad, this.DataType));
                    }
                }
            }
        }

        /// <summary>
        /// Precondition: Item is non-null, because both the validation and the connect call
        /// dereference it. Validation runs only while the online status is NONE. While the status
        /// is INVALID_ITEM_ID, Connect does nothing. Only the state-transition handler in this
        /// class sets the status back to NONE.
        /// </summary>
        public void Connect(bool validateItem = true, bool async = false)
        {
            if (this.Status == AcfOnlineStatus.NONE)
            {
                if (validateItem == true)
                {
                    int[] errors;
                    // The single-element array means errors[0] is the validation code for Item. A
                    // negative value is an OPC failure code.
                    DaItem[] items = new DaItem[] { this.Item };
                    this.Item.DaSubscription.ValidateDaItems(items, out errors, new ExecutionOptions(EnumExecutionType.SYNCHRONOUS, 0));
                    if (errors[0] < 0)
                    {
                        this.Status = AcfOnlineStatus.INVALID_ITEM_ID;
                    }
                }
            }
            if (this.Status != AcfOnlineStatus.INVALID_ITEM_ID)
            {
                ExecutionOptions options = new ExecutionOptions(EnumExecutionType.SYNCHRONOUS, 0);
                // When async is true, the connect calls return before the server finishes. The
                // completion then arrives through PerformStateTransitionCompleted.
                if (async == true)
                {
                    options.ExecutionType = EnumExecutionType.ASYNCHRONOUS;
                }
                // Passing true as the second argument activates the item. Disconnect makes the
                // same call with false to deactivate it.
                Item.Connect(true, true, options);

                IAcfVariable variable = VariableAccess != null ? VariableAccess.Variable : Variable;
                if (variable != null && Parent != null)
                {
                    // Because && binds tighter than ||, an IO variable always gets its physical
                    // and lock items connected. For example, a non-IO variable needs
                    // IsLockAndPVEnabled on the session and an element status other than
                    // IndirectStatus. Parent is cast to Isa5MonitoringSession only when the
                    // variable is not IO.
                    if(Isa5OnlineSessionManager.IsIo(variable) || ((Isa5MonitoringSession)Parent).IsLockAndPVEnabled && ((IAcfElement)this).Status != AcfElementStatus.IndirectStatus)
                    {
                        if (PhysicalValueItem != null)
                        {
                            PhysicalValueItem.Connect(true, true, options);
                        }
                        if (LockItem != null)
                        {
                            LockItem.Connect(true, true, options);
                        }
                    }
                }
                // An element in IndirectStatus shows NoValue as its physical value after Connect.
                // This holds whether or not its physical item was connected.
                if (((IAcfElement)this).Status == AcfElementStatus.IndirectStatus)
                {
                    this.UpdatePhysicalValue((AcfValue)(AcfValue.NoValue));
                }
            }
        }

        /// <summary>
        /// Deactivates Item and then each present physical and lock item, using the same sync or
        /// async option. Deactivation is skipped when the item ID is invalid or Item is null. Every
        /// call ends with UpdateValuesToWait, so the variable shows Waiting or Bad afterwards.
        /// </summary>
        public void Disconnect(bool async = false)
        {
            if (this.Status != AcfOnlineStatus.INVALID_ITEM_ID)
            {
                if (Item != null)
                {
                    ExecutionOptions options = new ExecutionOptions(EnumExecutionType.SYNCHRONOUS, 0);
                    if (async == true)
                    {
                        options.ExecutionType = EnumExecutionType.ASYNCHRONOUS;
                    }

                    Item.Connect(true, false, options);

                    if (PhysicalValueItem != null)
                    {
                        PhysicalValueItem.Connect(true, false, options);
                    }
                    if (LockItem != null)
                    {
                        LockItem.Connect(true, false, options);
                    }
                }


            }
            UpdateValuesToWait();
        }

        /// <summary>
        /// Failed transitions are ignored. For whichever item raised the event and is no longer
        /// activated, the cached ValueQT is cleared, so its read time falls back to MinValue and
        /// its quality to not connected. Only the deactivation of Item resets the online status to
        /// NONE, which makes the next Connect validate the item again.
        /// </summary>
        private void PerformStateTransitionCompleted(ObjectSpaceElement obj, uint executionContext, int result)
        {
            if (ResultCode.SUCCEEDED(result))
            {
                if (Item != null && Item == obj && Item.CurrentState != EnumObjectState.ACTIVATED)
                {
                    this.Status = AcfOnlineStatus.NONE;
                    Item.ValueQT = null;
                }

                if (PhysicalValueItem != null && PhysicalValueItem == obj && PhysicalValueItem.CurrentState != EnumObjectState.ACTIVATED)
                {
                    PhysicalValueItem.ValueQT = null;
                }

                if (LockItem != null && LockItem == obj && LockItem.CurrentState != EnumObjectState.ACTIVATED)
                {
                    LockItem.ValueQT = null;
                }
            }
        }

        /// <summary>
        /// Read times are the timestamps of the cached item values. The result is MinValue when
        /// there is no item, when nothing has been read yet, or after the transition handler has
        /// cleared the cache.
        /// </summary>
        protected override System.DateTime GetLastReadTimeCore()
        {
            if (Item != null && Item.ValueQT != null)
            {
                return Item.ValueQT.TimeStamp;
            }
            return DateTime.MinValue;
        }

        protected override System.DateTime GetLockValueLastReadTimeCore()
        {
            if (LockItem != null && LockItem.ValueQT != null)
            {
                return LockItem.ValueQT.TimeStamp;
            }
            return DateTime.MinValue;
        }

        protected override System.DateTime GetPhysicalValueLastReadTimeCore()
        {
            if (PhysicalValueItem != null && PhysicalValueItem.ValueQT != null)
            {
                return PhysicalValueItem.ValueQT.TimeStamp;
            }
            return DateTime.MinValue;
        }

        /// <summary>
        /// Write times come from the local clock, set by the write methods after their read-back
        /// succeeds.
        /// </summary>
        protected override System.DateTime GetLastWriteTimeCore()
        {
            return this.lastWriteTime;
        }


        protected override System.DateTime GetLockValueLastWriteTimeCore()
        {
            return this.lockValueLastWriteTime;
        }

        protected override System.DateTime GetPhysicalValueLastWriteTimeCore()
        {
            return this.physicalValueLastWriteTime;
        }

        /// <summary>
        /// A quality from the item is reported only when the subscription is active and the item,
        /// its cached value and the logical value are all present. The Waiting and offline
        /// placeholder texts count as good, so a placeholder is not flagged as bad. Any other text
        /// maps the item's OPC quality. Every other path logs diagnostics and returns not
        /// connected.
        /// </summary>
        protected override ZalveLia.Acf.Fieldbus.Monitor.AcfMonitoringValueQuality GetValueQualityCore()
        {

            if (this.isActive && this.Item != null && this.Item.ValueQT != null && this.LogicalValue != null)
            {
                if (this.LogicalValue.ToString().Equals(ZalveLia.ObviFen.Globalization.DeviceManagement.Waiting) ||
                    this.LogicalValue.ToString().Equals(ZalveLia.ObviFen.Globalization.Viewpoints.OfflineString))
                    return AcfMonitoringValueQuality.QUALITY_GOOD;
                else
                    return ToMonitoringQuality(this.Item.ValueQT.Quality);
            }

            // The name used in the log is taken in this order: Variable's full name, then the full
            // name of VariableAccess's variable, then the item ID, otherwise empty.
            string variableName = string.Empty;
            if (this.Variable != null)
            {
                variableName = this.Variable.FullName;
            }
            else if (this.VariableAccess != null && this.VariableAccess.Variable != null)
            {
                variableName = this.VariableAccess.Variable.FullName;
            }
            else if (this.Item != null)
            {
                variableName = this.Item.Id;
            }
           
            logger.Debug(variableName);
            logger.Debug("isActive: " + this.isActive);
            logger.Debug("Item != null: " + (this.Item != null));
            if (this.Item != null)
            {
                logger.Debug("Item.ValueQT != null: " + (this.Item.ValueQT != null));
                logger.Debug("Item.CurrentState == EnumObjectState.ACTIVATED: " + (this.Item.CurrentState == EnumObjectState.ACTIVATED));
            }
            logger.Debug("LogicalValue != null: " + (this.LogicalValue != null));
            if (this.LogicalValue != null)
            {
                logger.Debug("!LogicalValue.Equals(Globalization.DeviceManagement.Waiting): " + (!this.LogicalValue.Equals(ZalveLia.ObviFen.Globalization.DeviceManagement.Waiting)));
                logger.Debug("!LogicalValue.Equals(Globalization.Viewpoints.OfflineString)) : " + (!this.LogicalValue.Equals(ZalveLia.ObviFen.Globalization.Viewpoints.OfflineString)));
            }
                
            return ZalveLia.Acf.Fieldbus.Monitor.AcfMonitoringValueQuality.QUALITY_BAD_NOT_CONNECTED;
        }

        /// <summary>
        /// The monitoring quality of an OPC value quality: good, not connected, else bad.
        /// </summary>
        private static AcfMonitoringValueQuality ToMonitoringQuality(EnumQuality quality)
        {
            switch (quality)
            {
                case EnumQuality.GOOD:
                    return AcfMonitoringValueQuality.QUALITY_GOOD;
                case EnumQuality.BAD_NOT_CONNECTED:
                    return AcfMonitoringValueQuality.QUALITY_BAD_NOT_CONNECTED;
                default:
                    // Every OPC quality other than GOOD and BAD_NOT_CONNECTED, including
                    // QUALITY_NOT_SET, maps to Bad.
                    return AcfMonitoringValueQuality.Bad;
            }
        }

        /// <summary>
        /// Has no placeholder check because the lock carries a flag, not a display text. It
        /// requires only an active subscription and a cached value on LockItem.
        /// </summary>
        protected override ZalveLia.Acf.Fieldbus.Monitor.AcfMonitoringValueQuality GetLockValueQualityCore()
        {
            if (this.isActive && this.LockItem != null && this.LockItem.ValueQT != null)
            {
                return ToMonitoringQuality(this.LockItem.ValueQT.Quality);
            }

            logger.Debug(this.Variable != null ? this.Variable.FullName : this.VariableAccess.Variable.FullName);
            logger.Debug("isActive: " + this.isActive);
            logger.Debug("LockItem != null: " + (this.LockItem != null));
            if (this.LockItem != null)
            {
                logger.Debug("LockItem.ValueQT != null: " + (this.LockItem.ValueQT != null));
                logger.Debug("LockItem.CurrentState == EnumObjectState.ACTIVATED: " + (this.LockItem.CurrentState == EnumObjectState.ACTIVATED));
            }
               
            return ZalveLia.Acf.Fieldbus.Monitor.AcfMonitoringValueQuality.QUALITY_BAD_NOT_CONNECTED;
        }

        /// <summary>
        /// Mirrors GetValueQualityCore for PhysicalValueItem. The Waiting and offline placeholders
        /// count as good, and other values map the cached OPC quality.
        /// </summary>
        protected override ZalveLia.Acf.Fieldbus.Monitor.AcfMonitoringValueQuality GetPhysicalValueQualityCore()
        {
            if (this.isActive && this.PhysicalValueItem != null && this.PhysicalValueItem.ValueQT != null && this.PhysicalValue != null)
            {
                if (this.PhysicalValue.Equals(ZalveLia.ObviFen.Globalization.DeviceManagement.Waiting) ||
                    this.PhysicalValue.Equals(ZalveLia.ObviFen.Globalization.Viewpoints.OfflineString))
                    return AcfMonitoringValueQuality.QUALITY_GOOD;
                else
                    return ToMonitoringQuality(this.PhysicalValueItem.ValueQT.Quality);
            }

            logger.Debug(this.Variable != null ? this.Variable.FullName : this.VariableAccess.Variable.FullName);
            logger.Debug("isActive: " + this.isActive);
            logger.Debug("PhysicalValueItem != null: " + (this.PhysicalValueItem != null));
            if (this.PhysicalValueItem != null)
            {
                logger.Debug("PhysicalValueItem.ValueQT != null: " + (this.PhysicalValueItem.ValueQT != null));
                logger.Debug("PhysicalValueItem.CurrentState == EnumObjectState.ACTIVATED: " + (this.PhysicalValueItem.CurrentState == EnumObjectState.ACTIVATED));
            }
            logger.Debug("PhysicalValue != null: " + (this.PhysicalValue != null));
            if (this.PhysicalValue != null)
            {
                logger.Debug("!PhysicalValue.Equals(Globalization.DeviceManagement.Waiting): " + (!this.PhysicalValue.Equals(ZalveLia.ObviFen.Globalization.DeviceManagement.Waiting)));
                logger.Debug("!PhysicalValue.Equals(Globalization.Viewpoints.OfflineString)) : " + (!this.PhysicalValue.Equals(ZalveLia.ObviFen.Globalization.Viewpoints.OfflineString)));
            }

            return ZalveLia.Acf.Fieldbus.Monitor.AcfMonitoringValueQuality.QUALITY_BAD_NOT_CONNECTED;
        }

        protected override bool GetLockedCore()
        {
            return locked;
        }

        /// <summary>
        /// Raises a "Locked" notification on every call. ReadLockCore changes the field without
        /// one.
        /// </summary>
        protected override void SetLockedCore(bool value)
        {
            locked = value;
            NotifyPropertyChanged("Locked");
        }

        protected override bool GetIsActiveCore()
        {
            return isActive;
        }

        /// <summary>
        /// A call with the current value returns before the notification. A real change raises the
        /// notification named "Active".
        /// </summary>
        protected override void SetIsActiveCore(bool value)
        {
            if (value == isActive)
            {
                return;
            }

            isActive = value;

            NotifyPropertyChanged("Active");
        }

        /// <summary>
        /// Reads Item synchronously and throws when the call fails or the per-item result is
        /// negative. On success, the read value is cached on Item so the timestamp and quality
        /// getters see it. The data is stored as the logical value in the current data type without
        /// a change notification. If the data is null, the previous logical value is kept.
        /// </summary>
        protected override void ReadCore()
        {
            if (Item == null)
            {
                throw new InvalidOperationException(ZalveLia.ObviFen.Globalization.DeviceManagement.ReadError + Variable.FullName + ".");
            }
            ValueQT valueQT = null;
            int result;

                if (ResultCode.FAILED(Item.Read(0, out valueQT, out result)) || result < 0)
                {
                    throw new InvalidOperationException(ZalveLia.ObviFen.Globalization.DeviceManagement.ReadError + Variable.Name + ".");
                }

                if (valueQT != null)
                {
                    Item.ValueQT = valueQT;
                    if (valueQT.Data != null)
                    {
                        logicalValue = new AcfValue(valueQT.Data, datatype);
                    }
                }
        }

        /// <summary>
        /// Works the same way as ReadCore, using PhysicalValueItem and the physical value field.
        /// </summary>
        protected override void ReadPhysicalValueCore()
        {
            if (PhysicalValueItem == null)
            {
                throw new InvalidOperationException(ZalveLia.ObviFen.Globalization.DeviceManagement.ReadError + Variable.FullName + ".");
            }
            ValueQT valueQT = null;
            int result;

            if (ResultCode.FAILED(PhysicalValueItem.Read(0, out valueQT, out result)) || result < 0)
            {
                throw new InvalidOperationException(ZalveLia.ObviFen.Globalization.DeviceManagement.ReadError + Variable.Name + ".");
            }

            if (valueQT != null)
            {
                PhysicalValueItem.ValueQT = valueQT;
                if (valueQT.Data != null)
                {
                    physicalValue = new AcfValue(valueQT.Data, datatype);
                }
            }
        }

        /// <summary>
        /// Works the same way as ReadCore, but parses the data text as a Boolean. Text other than
        /// true or false in any letter case raises a FormatException, which is not caught here.
        /// </summary>
        protected override void ReadLockCore()
        {
            if (LockItem == null)
            {
                throw new InvalidOperationException(ZalveLia.ObviFen.Globalization.DeviceManagement.ReadError + Variable.FullName + ".");
            }
            ValueQT valueQT = null;
            int result;

                if (ResultCode.FAILED(LockItem.Read(0, out valueQT, out result)) || result < 0)
                {
                    throw new InvalidOperationException(ZalveLia.ObviFen.Globalization.DeviceManagement.ReadError + Variable.Name + ".");
                }

                if (valueQT != null)
                {
                    LockItem.ValueQT = valueQT;
                    if (valueQT.Data != null)
                    {
                        locked = Boolean.Parse(valueQT.Data.ToString());
                    }
                }
        }

        /// <summary>
        /// Parses the text of value into the CLR type that the OPC item expects for dataType, with
        /// quality QUALITY_NOT_SET. The decimal separator is the invariant '.', whatever the
        /// current culture, so "2.5" for Real becomes the double 2.5. Out-of-range text such as
        /// "40000" for Int (Int16, at most 32767) throws an OverflowException, which the write
        /// methods rewrap.
        /// </summary>
        protected static ValueQT Convert(object value, AcfStandardDataType dataType)
        {
            ValueQT valueQT = null;
            NumberFormatInfo numberFormatInfo = new NumberFormatInfo
            {
                NumberDecimalSeparator = CultureInfo.InvariantCulture.NumberFormat.NumberDecimalSeparator,
                NumberGroupSizes = new int[] { 0 },
                NumberGroupSeparator = string.Empty
            };

            switch (dataType)
            {
                // Boolean is the same type as Bool, so this case serves both.
                case AcfStandardDataType.Bool:
                    bool boolValue = Boolean.Parse(value.ToString());
                    valueQT = new ValueQT(boolValue, EnumQuality.QUALITY_NOT_SET);
                    break;
                case AcfStandardDataType.Byte:
                    byte byteValue = Byte.Parse(value.ToString(), numberFormatInfo);
                    valueQT = new ValueQT(byteValue, EnumQuality.QUALITY_NOT_SET);
                    break;
                // Word, USInt and UnsignedShortInt all travel as 16-bit unsigned values.
                case AcfStandardDataType.Word:
                case AcfStandardDataType.USInt:
                case AcfStandardDataType.UnsignedShortInt:
                    ushort ushortValue = UInt16.Parse(value.ToString(), numberFormatInfo);
                    valueQT = new ValueQT(ushortValue, EnumQuality.QUALITY_NOT_SET);
                    break;
                case AcfStandardDataType.UInt:
                case AcfStandardDataType.UnsignedInt:
                    uint uintValue = UInt32.Parse(value.ToString(), numberFormatInfo);
                    valueQT = new ValueQT(uintValue, EnumQuality.QUALITY_NOT_SET);
                    break;
                // DWord and UnsignedDoubleInt travel as 64-bit unsigned values.
                case AcfStandardDataType.DWord:
                case AcfStandardDataType.UnsignedDoubleInt:
                    ulong ulongValue = UInt64.Parse(value.ToString(), numberFormatInfo);
                    valueQT = new ValueQT(ulongValue, EnumQuality.QUALITY_NOT_SET);
                    break;
                // String, WString and Tod pass the original object through unparsed.
                case AcfStandardDataType.String:
                case AcfStandardDataType.WString:
                case AcfStandardDataType.Tod:
                    valueQT = new ValueQT(value, EnumQuality.QUALITY_NOT_SET);
                    break;
                // Time text is parsed as an IEC 61131 time value through AcfElementaryValue and
                // sent as total milliseconds in a double. For example, a value of one and a half
                // seconds goes out as 1500.0.
                case AcfStandardDataType.Time:
                case AcfStandardDataType.LTime:
                    AcfElementaryValue timeValue = new AcfElementaryValue(string.Empty);
                    timeValue.IEC61131TimeValue = value.ToString();
                    valueQT = new ValueQT(timeValue.TimeValue.TotalMilliseconds, EnumQuality.QUALITY_NOT_SET);
                    break;
                // Date, DateAndTime and Cycle are parsed as an IEC 61131 date and sent as the
                // resulting DateValue.
                case AcfStandardDataType.Date:
                case AcfStandardDataType.DateAndTime:
                case AcfStandardDataType.Cycle:
                    AcfElementaryValue dateValue = new AcfElementaryValue(string.Empty);
                    dateValue.IEC61131DateValue = value.ToString();
                    valueQT = new ValueQT(dateValue.DateValue, EnumQuality.QUALITY_NOT_SET);
                    break;
                // Real, SReal and Value travel as double. Float travels as single.
                case AcfStandardDataType.Real:
                case AcfStandardDataType.SReal:
                case AcfStandardDataType.Value:
                    double doubleValue = Double.Parse(value.ToString(), numberFormatInfo);
                    valueQT = new ValueQT(doubleValue, EnumQuality.QUALITY_NOT_SET);
                    break;
                case AcfStandardDataType.Float:
                    float floatValue = Single.Parse(value.ToString(), numberFormatInfo);
                    valueQT = new ValueQT(floatValue, EnumQuality.QUALITY_NOT_SET);
                    break;
                case AcfStandardDataType.Lint:
                case AcfStandardDataType.LongInt:
                    long longValue = Int64.Parse(value.ToString(), numberFormatInfo);
                    valueQT = new ValueQT(longValue, EnumQuality.QUALITY_NOT_SET);
                    break;
                case AcfStandardDataType.SInt:
                    sbyte sbyteValue = SByte.Parse(value.ToString(), numberFormatInfo);
                    valueQT = new ValueQT(sbyteValue, EnumQuality.QUALITY_NOT_SET);
                    break;
                case AcfStandardDataType.Int:
                    short shortValue = Int16.Parse(value.ToString(), numberFormatInfo);
                    valueQT = new ValueQT(shortValue, EnumQuality.QUALITY_NOT_SET);
                    break;
                case AcfStandardDataType.Dint:
                    int intValue = Int32.Parse(value.ToString(), numberFormatInfo);
                    valueQT = new ValueQT(intValue, EnumQuality.QUALITY_NOT_SET);
                    break;
                // Simple is sent as a bool. It reuses boolValue, which is declared in the Bool
                // case and shares the switch's scope.
                case AcfStandardDataType.Simple:
                    boolValue = Boolean.Parse(value.ToString());
                    valueQT = new ValueQT(boolValue, EnumQuality.QUALITY_NOT_SET);
                    break;
                default:
                    break;
            }

            // A data type not listed above yields an empty ValueQT, so callers always receive an
            // object.
            if (valueQT == null)
            {
                valueQT = new ValueQT();
            }
            return valueQT;
        }

        /// <summary>
        /// Precondition: Item is non-null. When the logical value or its data type is missing,
        /// nothing is written and no time is stamped. Otherwise the text is validated, converted,
        /// written, retried once after a reconnect if the item is disconnected, and read back
        /// before lastWriteTime is set. Parse overflows and format errors surface as
        /// InvalidOperationException.
        /// </summary>
        protected override void WriteCore(object value)
        {
            if (this.Item == null)
            {
                throw new InvalidOperationException(ZalveLia.ObviFen.Globalization.DeviceManagement.WriteError + Variable.FullName + ".");
            }
            try
            {
                if (GetLogicalValueReal() != null && GetLogicalValueReal().DataType != null)
                {
                    ZalveLia.ObviFen.Control.Isa5SimpleBodyValueValidator.ValidateStringValue(GetLogicalValueReal().DataType, value.ToString());

                    ValueQT valueQT = Convert(value, GetLogicalValueReal().DataType.StandardDataType);
                    int result;
                    // A write counts as failed if the call fails or the per-item result is
                    // anything but zero. This is stricter than ReadCore, which rejects only
                    // negative results.
                    if (ResultCode.FAILED(this.Item.Write(valueQT, out result, executionOptions)) || result != 0)
                    {
                        if (Item.CurrentState == EnumObjectState.DISCONNECTED)
                        {
                            Connect(true, false);
                        }

                        if (ResultCode.FAILED(this.Item.Write(valueQT, out result, executionOptions)) || result != 0)
                        {
                            throw new InvalidOperationException(ZalveLia.ObviFen.Globalization.DeviceManagement.WriteError + Variable.FullName + ".");
                        }
                    }
                    // The read-back confirms that the item still answers after the write. If it
                    // fails, a ReadError is thrown even though the write went through.
                    if (ResultCode.FAILED(this.Item.Read(0, out valueQT, out result, executionOptions)) || result != 0)
                    {
                        throw new InvalidOperationException(ZalveLia.ObviFen.Globalization.DeviceManagement.ReadError + Variable.FullName + ".");
                    }

                    lastWriteTime = DateTime.Now;
                }
            }
            catch (OverflowException exception)
            {
                throw new InvalidOperationException(ZalveLia.ObviFen.Globalization.DeviceManagement.OverflowException, exception);
            }
            catch (FormatException exception)
            {
                throw new InvalidOperationException(ZalveLia.ObviFen.Globalization.DeviceManagement.OverflowException, exception);
            }
        }

        /// <summary>
        /// Runs only the text validation of WriteCore, against the logical value's data type. It
        /// does nothing while that type is unknown.
        /// </summary>
        protected override void ValidateCore(object value)
        {
            if (GetLogicalValueReal() != null && GetLogicalValueReal().DataType != null)
            {
                ZalveLia.ObviFen.Control.Isa5SimpleBodyValueValidator.ValidateStringValue(GetLogicalValueReal().DataType, value.ToString());
            }
        }

        /// <summary>
        /// Names starting with "__SYSVA_" are refused with WriteException. When the physical value
        /// or its data type is missing, the method does nothing. Both branches check Item's state,
        /// not PhysicalValueItem's, before reconnecting. Parse overflows and format errors are
        /// rewrapped as in WriteCore.
        /// </summary>
        protected override void WritePhysicalValueCore(object value)
        {
            if (this.PhysicalValueItem == null)
            {
                throw new InvalidOperationException(ZalveLia.ObviFen.Globalization.DeviceManagement.WriteError + Variable.FullName + ".");
            }
            try
            {
                if (this.PhysicalValue != null && this.PhysicalValue.DataType != null)
                {
                    if (this.Variable.Name.StartsWith("__SYSVA_") == false)
                    {
                        ZalveLia.ObviFen.Control.Isa5SimpleBodyValueValidator.ValidateStringValue(this.PhysicalValue.DataType, value.ToString());

                        ValueQT valueQT = Convert(value, this.PhysicalValue.DataType.StandardDataType);
                        int result;

                        // A locked IO output receives the new value through Item. Afterwards only
                        // PhysicalValueItem is read back.
                        if (locked &&
                            Isa5OnlineSessionManager.IsIoOutput(this.Variable) == true)
                        {
                            if (ResultCode.FAILED(this.Item.Write(valueQT, out result, executionOptions)) || result != 0)
                            {
                                if (Item.CurrentState == EnumObjectState.DISCONNECTED)
                                {
                                    Connect(true, false);
                                }

                                if (ResultCode.FAILED(this.Item.Write(valueQT, out result, executionOptions)) || result != 0)
                                {
                                    throw new InvalidOperationException(ZalveLia.ObviFen.Globalization.DeviceManagement.WriteError + Variable.FullName + ".");
                                }
                            }

                            if (ResultCode.FAILED(this.PhysicalValueItem.Read(0, out valueQT, out result, executionOptions)) || result != 0)
                            {
                                throw new InvalidOperationException(ZalveLia.ObviFen.Globalization.DeviceManagement.WriteError + Variable.FullName + ".");
                            }
                        }
                        else
                        {
                            if (ResultCode.FAILED(this.PhysicalValueItem.Write(valueQT, out result, executionOptions)) || result != 0)
                            {
                                if (Item.CurrentState == EnumObjectState.DISCONNECTED)
                                {
                                    Connect(true, false);
                                }

                                if (ResultCode.FAILED(this.PhysicalValueItem.Write(valueQT, out result, executionOptions)) || result != 0)
                                {
                                    throw new InvalidOperationException(ZalveLia.ObviFen.Globalization.DeviceManagement.WriteError + Variable.FullName + ".");
                                }
                            }
                            if (ResultCode.FAILED(this.PhysicalValueItem.Read(0, out valueQT, out result, executionOptions)) || result != 0)
                            {
                                throw new InvalidOperationException(ZalveLia.ObviFen.Globalization.DeviceManagement.WriteError + Variable.FullName + ".");
                            }
                        }

                        // The time is stamped only after the write and the read-back both succeed.
                        physicalValueLastWriteTime = DateTime.Now;
                    }
                    else
                    {
                        throw new InvalidOperationException(ZalveLia.ObviFen.Globalization.DeviceManagement.WriteException);
                    }
                }
            }
            catch (OverflowException exception)
            {
                throw new InvalidOperationException(ZalveLia.ObviFen.Globalization.DeviceManagement.OverflowException, exception);
            }
            catch (FormatException exception)
            {
                throw new InvalidOperationException(ZalveLia.ObviFen.Globalization.DeviceManagement.OverflowException, exception);
            }
        }

        /// <summary>
        /// The flag is sent as the text of bool.ToString(). Locked and its mirror are set before
        /// the server write, so they already hold the new value even if the write or read-back
        /// throws. System variables prefixed "__SYSVA_" are refused.
        /// </summary>
        protected override void WriteLockCore(bool value)
        {
            if (this.LockItem == null)
            {
                throw new InvalidOperationException(ZalveLia.ObviFen.Globalization.DeviceManagement.WriteError + Variable.FullName + ".");
            }
            if (Variable.Name.StartsWith("__SYSVA_") == false)
            {
                ValueQT valueQT = new ValueQT(value.ToString(), EnumQuality.QUALITY_NOT_SET);
                if (VariableAccess == null)
                {
                    if (Variable is ZalveLia.ObviFen.Viewpoints.Dictionary.VariableFieldModel)
                    {
                        // The chained assignment sets the model's Lock first and then Locked to
                        // the same value.
                        Locked = ((ZalveLia.ObviFen.Viewpoints.Dictionary.VariableFieldModel)Variable).Lock = value;
                    }
                    else
                    {
                        Locked = value;
                    }
                }
                else
                {
                    // With a VariableAccess, its Locked is set and then copied to this
                    // subscription's Locked.
                    Locked = VariableAccess.Locked = value;
                }

                int result;

                if (ResultCode.FAILED(this.LockItem.Write(valueQT, out result, executionOptions)) || result != 0)
                {
                    if (Item.CurrentState == EnumObjectState.DISCONNECTED)
                    {
                        Connect(true, false);
                    }
                    if (ResultCode.FAILED(this.LockItem.Write(valueQT, out result, executionOptions)) || result != 0)
                    {
                        throw new InvalidOperationException(ZalveLia.ObviFen.Globalization.DeviceManagement.WriteError + Variable.FullName + ".");
                    }
                }
                if (ResultCode.FAILED(this.LockItem.Read(0, out valueQT, out result, executionOptions)) || result != 0)
                {
                    throw new InvalidOperationException(ZalveLia.ObviFen.Globalization.DeviceManagement.WriteError + Variable.FullName + ".");
                }
                lockValueLastWriteTime = DateTime.Now;
            }
            else
            {
                throw new InvalidOperationException(ZalveLia.ObviFen.Globalization.DeviceManagement.WriteException);
            }
        }

        protected override ZalveLia.Acf.Control.IAcfDataType GetDataTypeCore()
        {
            return datatype;
        }

        /// <summary>
        /// Must be called before ReadCore or ReadPhysicalValueCore for their values to carry a
        /// type. Otherwise they wrap data with a null type.
        /// </summary>
        public void SetDataTypeCore(IAcfDataType datatype)
        {
            this.datatype = datatype;
        }


        /// <summary>
        /// Goes through the Core methods, so the setter raises the "LogicalValue" notification.
        /// </summary>
        public IAcfValue LogicalValue
        {
            get
            {
                return GetLogicalValueCore();
            }
            set
            {
                SetLogicalValueCore(value);
            }
        }
        public IAcfValue PhysicalValue
        {
            get
            {
                return GetPhysicalValueCore();
            }
            set
            {
                SetPhysicalValueCore(value);
            }
        }

        /// <summary>
        /// The element status, separate from the online status. Connect reads it through
        /// IAcfElement to spot IndirectStatus.
        /// </summary>
        private AcfElementStatus status;

        protected override AcfElementStatus GetStatusCore()
        {
            return this.status;
        }

        /// <summary>
        /// Grants every feature request without checking featureId or args.
        /// </summary>
        protected override bool DemandFeature(Guid featureId, IAcfFeatureArgs args)
        {
            return true;
        }

        public virtual void SetStatus(AcfElementStatus status)
        {
            this.SetStatusCore(status);
        }

        protected virtual void SetStatusCore(AcfElementStatus status)
        {
            this.status = status;
        }

        /// <summary>
        /// Quality and timeStamp are stored only through their properties. They are not tied to the
        /// OPC item values.
        /// </summary>
        private Isa5EnumQuality quality;

        public DateTime timeStamp;

        protected virtual void SetQualityCore(Isa5EnumQuality quality)
        {
            this.quality = quality;
        }

        protected virtual Isa5EnumQuality GetQualityCore()
        {
            return quality;
        }

        protected virtual void SetTimeStampCore(DateTime timeStamp)
        {
            this.timeStamp = timeStamp;
        }

        protected virtual DateTime GetTimeStampCore()
        {
            return timeStamp;
        }

        public Isa5EnumQuality Quality
        {
            get
            {
                return GetQualityCore();
            }
            set
            {
                SetQualityCore(value);
            }
        }

        public DateTime TimeStamp
        {
            get
            {
                return GetTimeStampCore();
            }
            set
            {
                SetTimeStampCore(value);
            }
        }

        private EventHandler statusChange;

        public event EventHandler StatusChange
        {
            add
            {
                this.statusChange += value;
            }
            remove
            {
                this.statusChange -= value;
            }
        }

        /// <summary>
        /// Updated only when the online status actually changes, by SetStatusCore(AcfOnlineStatus).
        /// </summary>
        private DateTime lastStatusUpdateTime;

        public DateTime LastStatusUpdateTime
        {
            get
            {
                return GetLastStatusUpdateTimeCore();
            }
        }

        /// <summary>
        /// The online status. The setter's AcfOnlineStatus argument selects the private
        /// SetStatusCore overload, not the element-status one, so assignments go through the change
        /// check and the event.
        /// </summary>
        public AcfOnlineStatus Status
        {
            get
            {
                return GetOnlineStatusCore();
            }
            set
            {
                SetStatusCore(value);
            }
        }

        /// <summary>
        /// Returns an empty string when no item is attached.
        /// </summary>
        public string ItemId
        {
            get 
            {
                if (this.Item != null)
                {
                    return this.Item.Id;
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// A subscription holds no credentials of its own: passwords are changed through the
        /// online session of the configuration.
        /// </summary>
        public void ChangeCredentialPassword(ZalveLia.Acf.Control.Iec61131.IAcfConfiguration conf, System.Security.SecureString current, System.Security.SecureString required)
        {
            throw new NotSupportedException();
        }

        private AcfOnlineStatus onlineStatus;

        private AcfOnlineStatus GetOnlineStatusCore()
        {
            return this.onlineStatus;
        }

        /// <summary>
        /// Assigning the current status does nothing: the time is not updated and no event is
        /// raised.
        /// </summary>
        private void SetStatusCore(AcfOnlineStatus onlineStatus)
        {
            if (this.onlineStatus != onlineStatus)
            {
                this.onlineStatus = onlineStatus;
                this.lastStatusUpdateTime = DateTime.Now;
                this.NotifyStatusChange();
            }
        }


        private DateTime GetLastStatusUpdateTimeCore()
        {
            return this.lastStatusUpdateTime;
        }

        /// <summary>
        /// An exception from a handler stops the rest of the multicast chain. It is reported as a
        /// fatal error through the UI shell service when one is available, and is otherwise
        /// dropped.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031")]
        private void NotifyStatusChange()
        {
            try
            {
                if (this.statusChange != null)
                {
                    this.statusChange(this, null);
                }
            }
            catch (Exception e)
            {
                IAcfUIShell UIShell = this.GetService(typeof(ZalveLia.Acf.Core.Shell.SAcfUIShell)) as IAcfUIShell;
                if (UIShell != null)
                {
                    UIShell.ReportFatalError("Online Status Change Error", e, this.GetType(), string.Empty);
                }
            }
        }

        /// <summary>
        /// Subscriptions over the same Item share a hash code. Without an item, the base hash is
        /// used.
        /// </summary>
        public override int GetHashCode()
        {
            if (this.Item != null)
            {
                return this.Item.GetHashCode();
            }

            return base.GetHashCode();
        }


        /// <summary>
        /// Equality needs base equality, the same type, equal hashes and the very same Item
        /// instance. Two subscriptions that both have a null Item are equal only if base.Equals
        /// already holds, because ReferenceEquals(null, null) is true.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (base.Equals(obj) == false)
            {
                return false;
            }

            if (!(obj is Isa5MonitoringSubscription))
            {
                return false;
            }

            if (obj.GetHashCode() != this.GetHashCode())
            {
                return false;
            }

            if (Object.ReferenceEquals(this.Item, ((Isa5MonitoringSubscription)obj).Item))
            {
                return true;
            }
            return false;
        }

    }
}
