/*
 * Reports a feature the device's firmware lacks, carrying the minimum revision that supports it;
 * FirmwareUpdateService formats that number into its error message.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace SELDALOR.ControlFlash
{
    [Serializable]
    public class FeatureNotSupportedException : Exception
    {
        private readonly int _minimumRevisionSupport;

        public FeatureNotSupportedException(string message, int revision)
            : base(message)
        {
            _minimumRevisionSupport = revision;
        }

        /// <summary>
        /// Restores the revision from the "MinimumRevisionSupport" entry written by GetObjectData;
        /// a null info leaves it zero.
        /// </summary>
        protected FeatureNotSupportedException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            if (info != null)
            {
                _minimumRevisionSupport = info.GetInt16("MinimumRevisionSupport");
            }
        }

        public int MinimumRevisionSupport
        {
            get
            {
                return _minimumRevisionSupport;
            }
        }

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            // This key name must match the one read in the serialization constructor.
            info.AddValue("MinimumRevisionSupport", _minimumRevisionSupport);
           
        }
    }
}
