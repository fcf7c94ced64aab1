using System;
using System.Linq;

using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Fieldbus.Monitor;
using ZalveLia.Acf.Globalization;

namespace ZalveLia.Acf.DeviceManagement
{
    /// <summary>
    /// Represents a subscription for monitoring a variable.
    /// </summary>
    public class AcfMonitoringSubscription : AcfVariableAccess, IAcfMonitoringSubscription
    {
        /// <summary>
        /// These fields are plain storage for the Core overrides below. Setting or getting them
        /// never reads from or writes to the device.
        /// </summary>
        private IAcfVariable variable;
        private IAcfValue logicalValue;
        private IAcfValue physicalValue;
        private IAcfVariableAccess variableAccess;

        #region IAcfMonitoringStatus Members
        /// <summary>
        /// When overridden in a derived class, gets the
        /// most recent time at which the variable was read or updated
        /// if the monitoring is active.
        /// </summary>
        protected virtual DateTime GetLastReadTimeCore()
        {
            // DateTime.MinValue stands for "no time". The typed getters below also return it for a
            // value type they do not map, so the two cases look the same to a caller.
            return DateTime.MinValue;
        }
        /// <summary>
        /// When overridden in a derived class, gets the
        /// most recent time at which the variable was read or updated
        /// if the monitoring is active.
        /// </summary>
        protected virtual DateTime GetLockValueLastReadTimeCore()
        {
            return DateTime.MinValue;
        }
        /// <summary>
        /// When overridden in a derived class, gets the
        /// most recent time at which the variable was read or updated
        /// if the monitoring is active.
        /// </summary>
        protected virtual DateTime GetPhysicalValueLastReadTimeCore()
        {
            return DateTime.MinValue;
        }

        /// <summary>
        /// When overridden in a derived class, gets the
        /// most recent time at which the variable was written too
        /// if the monitoring is active.
        /// </summary>
        protected virtual DateTime GetLastWriteTimeCore()
        {
            return DateTime.MinValue;
        }
        /// <summary>
        /// When overridden in a derived class, gets the
        /// most recent time at which the variable was written too
        /// if the monitoring is active.
        /// </summary>
        protected virtual DateTime GetLockValueLastWriteTimeCore()
        {
            return DateTime.MinValue;
        }
        /// <summary>
        /// When overridden in a derived class, gets the
        /// most recent time at which the variable was written too
        /// if the monitoring is active.
        /// </summary>
        protected virtual DateTime GetPhysicalValueLastWriteTimeCore()
        {
            return DateTime.MinValue;
        }

        /// <summary>
        /// When overridden in a derived class, gets the
        /// quality of the monitored variable value, indicating
        /// whether the value represents a known state of the resource.
        /// </summary>
        protected virtual AcfMonitoringValueQuality GetValueQualityCore()
        {
            // The base quality is Unauthorized for the logical, lock and physical values alike. A
            // subscription without overrides therefore never reports a usable value.
            return AcfMonitoringValueQuality.Unauthorized;
        }
        /// <summary>
        /// When overridden in a derived class, gets the quality
        /// of the locked monitored variable value.
        /// </summary>
        protected virtual AcfMonitoringValueQuality GetLockValueQualityCore()
        {
            return AcfMonitoringValueQuality.Unauthorized;
        }
        /// <summary>
        /// When overridden in a derived class, gets the quality
        /// of the physical monitored variable value.
        /// </summary>
        protected virtual AcfMonitoringValueQuality GetPhysicalValueQualityCore()
        {
            return AcfMonitoringValueQuality.Unauthorized;
        }

        /// <summary>
        /// When overridden in a derived class, gets a value
        /// indicating whether the monitoring is active.
        /// </summary>
        protected virtual bool GetIsActiveCore()
        {
            // The IsActive setter calls SetIsActiveCore, which discards its argument here. Setting
            // IsActive to true has no effect until a derived class stores the flag.
            return false;
        }
        /// <summary>
        /// When overridden in a derived class, sets a value
        /// indicating whether the monitoring is active.
        /// </summary>
        /// <param name="value">A flag that determines whether the monitoring is active.</param>
        protected virtual void SetIsActiveCore(bool value)
		{
		}

        /// <summary>
        /// When overriden in a derived class, updates the status
        /// of the logical value from the device.
        /// </summary>
        protected virtual void ReadCore()
        {
        }
        /// <summary>
        /// When overriden in a derived class, updates the status
        /// of the physical value from the device.
        /// </summary>
        protected virtual void ReadPhysicalValueCore()
        {
        }
        /// <summary>
        /// When overriden in a derived class, updates the status
        /// of the locked value from the device.
        /// </summary>
        protected virtual void ReadLockCore()
        {
        }
        /// <summary>
        /// When overriden in a derived class, writes a new
        /// logical value to the physical device.
        /// </summary>
        /// <param name="value">A new logical value.</param>
        protected virtual void WriteCore(object value)
        {
        }
        /// <summary>
        /// When overriden in a derived class, writes a new
        /// physical value to the physical device.
        /// </summary>
        /// <param name="value">A new physical value.</param>
        protected virtual void WritePhysicalValueCore(object value)
        {
        }
        /// <summary>
        /// When overriden in a derived class, writes a new
        /// lock logical value to the physical device.
        /// </summary>
        /// <param name="value">A new lock logical value.</param>
        protected virtual void WriteLockCore(bool value)
        {
        }
        /// <summary>
        /// When overriden in a derived class, validates a new
        /// logical value for the physical device.
        /// </summary>
        /// <param name="value">A new logical m_value.</param>
        protected virtual void ValidateCore(object value)
        {
        }

        #region Set Properties

        /// <summary>
        /// When overridden in a derived class, sets the variable
        /// of the monitored variable.
        /// </summary>
        /// <param name="variable">A variable of the monitored variable.</param>
        protected override void SetVariableCore(IAcfVariable variable)
        {
            this.variable = variable;
        }

        /// <summary>
        /// When overridden in a derived class, sets the logical value
        /// of the monitored variable.
        /// </summary>
        /// <param name="value">A logical value of the monitored variable.</param>
        protected override void SetLogicalValueCore(IAcfValue value)
        {
            // The reference is stored as given, null included. Both GetLogicalValueCore and
            // GetLogicalValueReal then return it.
            this.logicalValue = value;
        }

		/// <summary>
		/// When overridden in a derived class, sets the physical value
		/// of the monitored variable.
		/// </summary>
		/// <param name="value">A physical value of the monitored variable.</param>
		protected override void SetPhysicalValueCore(IAcfValue value)
        {
            this.physicalValue = value;
        }

        #endregion


        #region Get Properties

        /// <summary>
        /// When overridden in a derived class, gets the variable
        /// of the monitored variable.
        /// </summary>
        /// <returns>A variable of the monitored variable.</returns>
        protected override IAcfVariable GetVariableCore()
        {
            return this.variable;
        }

        /// <summary>
        /// When overridden in a derived class, gets the logical value
        /// of the monitored variable.
        /// </summary>
        /// <returns>A logical value of the monitored variable.</returns>
        protected override IAcfValue GetLogicalValueCore()
        {
            return this.logicalValue;
        }

        /// <summary>
        /// When overridden in a derived class, gets the logical value
        /// of the monitored variable.
        /// </summary>
        /// <returns>A logical m_value of the monitored variable.</returns>
        protected override IAcfValue GetLogicalValueReal()
        {
            // This returns the same field as GetLogicalValueCore, so the two agree unless a
            // derived class overrides only one of them.
            return this.logicalValue;
        }

        /// <summary>
        /// When overridden in a derived class, gets a value of the variable access.
        /// </summary>
        /// <returns>A value of the variable access.</returns>
        protected virtual IAcfVariableAccess GetVariableAccessCore()
		{
			return this.variableAccess;
		}

		/// <summary>
		/// When overridden in a derived class, sets a value of the variable access.
		/// </summary>
		/// <param name="variableAccess">A value of the variable access.</param>
		protected virtual void SetVariableAccessCore(IAcfVariableAccess variableAccess)
        {
            // The reference is stored as given, null included, and VariableAccess returns it
            // unchanged.
            this.variableAccess = variableAccess;
        }

        /// <summary>
		/// When overridden in a derived class, gets the physical value
		/// of the monitored variable.
		/// </summary>
		/// <returns>A physical value of the monitored variable.</returns>
		protected override IAcfValue GetPhysicalValueCore()
        {
            return this.physicalValue;
        }
        
        /// <summary>
        /// When overridden in a derived class, gets the value
        /// of the monitored variable.
        /// </summary>
        /// <returns>A value of the monitored variable.</returns>
        protected override IAcfValue GetValueCore()
        {
            // This always returns null, whatever is stored in the logical and physical value
            // fields.
            return null;
        }
        #endregion
        #endregion

        #region IAcfMonitoringStatus Members
        /// <summary>
        /// Gets the most recent time at which the variable was read
        /// or updated by the resource representation.
        /// </summary>
        public DateTime LastReadTime { get { return this.GetLastReadTimeCore(); } }

        /// <summary>
        /// Gets the most recent time at which the variable was written
        /// by the client.
        /// </summary>
        public DateTime LastWriteTime { get { return this.GetLastWriteTimeCore(); } }

        /// <summary>
        /// Gets the quality of the monitored variable value,
        /// indicating whether the value represents a known state of the
        /// resource.
        /// </summary>
        public AcfMonitoringValueQuality ValueQuality { get { return GetValueQualityCore(); } }

        /// <summary>
        /// Updates the status of the monitored variable.
        /// </summary>
        public void Read()
        {
            // Read() and Read(AcfMonitoringValueType.Logical) both end in ReadCore.
            this.ReadCore();
        }

        /// <summary>
        /// Updates the status of the physical monitored variable.
        /// </summary>
        public void ReadPhysicalValue()
        {
            this.ReadPhysicalValueCore();
        }

        /// <summary>
        /// Updates the status of the locked monitored variable.
        /// </summary>
        public void ReadLock()
        {
            this.ReadLockCore();
        }

        /// <summary>
        /// Writes a new value to the monitored variable
        /// when the monitoring session is not active.
        /// </summary>
        /// <param name="value">A new variable value.</param>
        public void Write(object value)
        {
            // No IsActive check is made here; WriteCore receives the value unconditionally.
            this.WriteCore(value);
        }

        /// <summary>
        /// Writes a new value to the monitored variable
        /// when the monitoring session is not active.
        /// </summary>
        /// <param name="value">A new variable value.</param>
        public void WritePhysicalValue(object value)
        {
            this.WritePhysicalValueCore(value);
        }

        /// <summary>
        /// Sets a lock value to the monitored variable.
        /// </summary>
        /// <param name="value">A locked value.</param>
        public void WriteLock(bool value)
        {
            this.WriteLockCore(value);
        }
                
        /// <summary>
        /// Gets or sets a variable access for this instance.
        /// </summary>
        public IAcfVariableAccess VariableAccess { get { return this.GetVariableAccessCore(); } set { this.SetVariableAccessCore(value); } }

		/// <summary>
		/// Gets the most recent time at which the value was read.
		/// </summary>
		/// <param name="type">A value of the monitored variable.</param>
		/// <returns>A time instance of the most recent time at which the value was read; or DateTime.MinValue if error.</returns>
		public DateTime GetLastReadTime(AcfMonitoringValueType type)
        {
            // Each value type maps to its own hook. Validation and any unmapped value return
            // DateTime.MinValue, the same result as a value that was never read.
            switch (type)
            {
                case AcfMonitoringValueType.Lock:
                    return GetLockValueLastReadTimeCore();
                case AcfMonitoringValueType.Logical:
                    return GetLastReadTimeCore();
                case AcfMonitoringValueType.Physical:
                    return GetPhysicalValueLastReadTimeCore();
                default:
                    return DateTime.MinValue;
            }
        }

		/// <summary>
		/// Gets the most recent time at which the value was written.
		/// </summary>
		/// <param name="type">A enumerated value defines the type of property to be written.</param>
		/// <returns>A time instance of the most recent time at which the variable was written; or DateTime.MinValue if error.</returns>
		public DateTime GetLastWriteTime(AcfMonitoringValueType type)
        {
            // The mapping matches GetLastReadTime: Validation and unmapped values return
            // DateTime.MinValue.
            switch (type)
            {
                case AcfMonitoringValueType.Lock:
                    return GetLockValueLastWriteTimeCore();
                case AcfMonitoringValueType.Logical:
                    return GetLastWriteTimeCore();
                case AcfMonitoringValueType.Physical:
                    return GetPhysicalValueLastWriteTimeCore();
                default:
                    return DateTime.MinValue;
            }
        }

		/// <summary>
		/// Gets the quality of the monitored variable value,
		/// indicating whether the value represents a known state of the
		/// resource.
		/// </summary>
		/// <param name="type">A value of the monitored variable.</param>
		/// <returns>An enumerated value indicating whether the value represents a known state of the resource.</returns>
		public AcfMonitoringValueQuality GetValueQuality(AcfMonitoringValueType type)
        {
            switch (type)
            {
                case AcfMonitoringValueType.Lock:
                    return GetLockValueQualityCore();
                case AcfMonitoringValueType.Logical:
                    return GetValueQualityCore();
                case AcfMonitoringValueType.Physical:
                    return GetPhysicalValueQualityCore();
                default:
                    return AcfMonitoringValueQuality.Good;
            }
        }

		/// <summary>
		/// Updates the monitored variable.
		/// </summary>
		/// <param name="type">A value of the monitored variable.</param>
		public void Read(AcfMonitoringValueType type)
        {
            // The Physical case goes through the public ReadPhysicalValue wrapper, while the
            // others call their Core hooks directly; all of them reach the same overrides.
            // Validation and unmapped values are ignored without error.
            switch (type)
            {
                case AcfMonitoringValueType.Lock:
                    this.ReadLockCore();
                    break;
                case AcfMonitoringValueType.Logical:
                    this.ReadCore();
                    break;
                case AcfMonitoringValueType.Physical:
                    this.ReadPhysicalValue();
                    break;
                default:
                    break;
            }
        }

		/// <summary>
		/// Writes a new value to the monitored variable.
		/// </summary>
		/// <param name="value">A new variable value.</param>
		/// <param name="type">A value of the monitored variable.</param>
		public void Write(object value, AcfMonitoringValueType type)
        {
            switch (type)
            {
                case AcfMonitoringValueType.Lock:
                    // The unboxing cast throws NullReferenceException for a null value and
                    // InvalidCastException for any value that is not a boxed bool.
                    this.WriteLockCore((bool)value);
                    break;
                case AcfMonitoringValueType.Logical:
                    this.WriteCore(value);
                    break;
                // Validation only passes the value to ValidateCore; nothing is written.
                case AcfMonitoringValueType.Validation:
                    this.ValidateCore(value);
                    break;
                case AcfMonitoringValueType.Physical:
                    this.WritePhysicalValue(value);
                    break;
                default:
                    break;
            }
        }

		/// <summary>
		/// Gets a value indicating if the monitoring is active.
		/// </summary>
		public bool IsActive { get { return GetIsActiveCore(); } set { SetIsActiveCore(value); } }

        #endregion
    }
}
