namespace TORLELIX.DeviceConfiguration
{
    using System;
    using System.Diagnostics;
    using System.Reflection;
    using System.Runtime.Serialization;
    using Logger;
    using ModelInterface.Common;
    using Utility;

    /// <summary>
    /// Base for attributes and data types. Equality and copying are keyed on FullName, so two
    /// elements match only when their paths are equal by ordinal comparison.
    /// </summary>
    public abstract class CIPElement : ICIPElement
    {
        private static GSRLogger logger_;

        /// <summary>
        /// Gets or sets the name of this CIP element. 
        /// </summary>
        public virtual string Name { get; set; }

        /// <summary>
        /// Gets the FullName of this CIP element. 
        /// </summary>
        public abstract string FullName { get; }

        /// <summary>
        /// Gets or sets the value size of this CIP element. 
        /// </summary>
        public abstract int BuffSize { get; set; }

        /// <summary>
        /// Sets the element's value to a specified value.
        /// </summary>
        /// <param name="value">Sets its value with the specified value.</param>
        /// <returns>True is setting the value succeeds, otherwise will return false.</returns>
        public abstract bool SetValue(string value);

        /// <summary>
        /// Gets the element's value.
        /// </summary>
        /// <returns>Return the element's value.</returns>
        public abstract string GetValue();

        /// <summary>
        /// Sets byte array to buffer for this CIP element.
        /// </summary>
        /// <param name="buf">The buffer of CIP element.</param>
        public abstract void SetBuffer(byte[] buf);

        /// <summary>
        /// Gets bytes array from CIP element.
        /// </summary>
        /// <returns>The bytes array.</returns>
        public abstract byte[] GetBuffer();

        /// <summary>
        /// Gets or sets the parent of this element. 
        /// </summary>
        public virtual object Parent { get; set; }

        /// <summary>
        /// Gets or sets the data type of the CIP attribute. 
        /// </summary>
        public virtual ICIPDataType DataType { get; set; }

        /// <summary>
        /// Gets or sets whether this element is read only. 
        /// </summary>
        public virtual bool IsReadOnly { get; set; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static GSRLogger Logger
        {
            get
            {
                // The logger is created lazily on first use. Two threads may both create one, and
                // the last assignment wins.
                if (logger_ == null)
                {
                    // DeclaringType of the current method is CIPElement even when a subclass calls
                    // this, so all subclasses share one logger name.
                    logger_ = GSRLogger.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
                }

                return logger_;
            }
        }
        
        /// <summary>
        /// Raised when value of this element is changed.
        /// </summary>
        public event EventHandler<EventArgs> ValueChanged;

        /// <summary>
        /// Raise the ValueChanged event.
        /// </summary>
        /// <param name="sender">The sender of event.</param>
        /// <param name="args">The args for event.</param>
        public virtual void OnValueChanged(object sender, EventArgs args)
        {
            // With no subscribers the event is null, so raising it without this check would throw.
            if (ValueChanged != null)
            {
                ValueChanged(sender, args);
            }
        }

        /// <summary>
        /// Compares this element to other element whether they are equal.
        /// </summary>
        /// <param name="obj">The other element for compare.</param>
        /// <returns>True for equal, otherwise false.</returns>
        public virtual bool Compare(ICIPElement obj)
        {
            // Only the paths are compared here. Overrides add type and content checks, and obj
            // must not be null.
            return FullName.EqualsOrdinal(obj.FullName);
        }

        /// <summary>
        /// Copies from "this" element to the destination element.
        /// </summary>
        /// <param name="dest">The destination element to be set.</param>
        public virtual void CopyTo(ICIPElement dest)
        {
            // Copying between elements with different paths is refused, so a value can never land
            // on the wrong attribute.
            if (FullName != dest.FullName)
            {
                string errMsg = string.Format("CIP elements are mismatch. Source:{0} Destin:{1}", FullName, dest.FullName);
                Logger.Debug(errMsg);
                throw new Exception(errMsg);
            }

            try
            {
                // The SerializationInfo only carries values from Serialize to Deserialize. The
                // dest element must read the same keys that this element writes.
                SerializationInfo info = new SerializationInfo(typeof(ICIPElement), new FormatterConverter());
                Serialize(info);
                dest.Deserialize(info);
            }
            catch (Exception e)
            {
                Logger.DebugFormat("Copy to failed:{0}.", e.Message);
                // The exception is rethrown after logging, so the caller still sees the original
                // exception.
                throw;
            }
        }

        /// <summary>
        /// Gets the string of the name of CIP element.
        /// </summary>
        /// <returns>Return the name of the CIP element.</returns>
        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Serializes the object data.
        /// </summary>
        /// <param name="info">The serialization output arguement.</param>
        public abstract void Serialize(SerializationInfo info);

        /// <summary>
        /// Deserializes the object data.
        /// </summary>
        /// <param name="info">The deserialization input arguement.</param>
        public abstract void Deserialize(SerializationInfo info);
    }
}
