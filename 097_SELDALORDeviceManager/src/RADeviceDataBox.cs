/*
 * Serializable envelope that holds only IDFNodeData. The add methods discard their input, the get
 * methods return empty sequences, Schema returns a default Guid, and CreateAnnexedData and the
 * explicit IAcfEnvelope.GetAnnexedData throw NotSupportedException.
 */
using System;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.DistributedComponents;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Runtime.Serialization;

namespace SELDALOR.DeviceManager
{
    /// <summary>
    /// The envelop of every control program.
    /// </summary>
    [Serializable]
    public class RADeviceDataBox : IAcfEnvelope
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="RADeviceDataBox"/> class.
        /// </summary>
        public RADeviceDataBox()
        {

        }
        protected RADeviceDataBox(SerializationInfo info, StreamingContext context)
        {
        }
        #region IAcfEnvelope Members

        /// <summary>
        /// Gets or sets the ID F DCP data.
        /// </summary>
        /// <value>The ID F DCP data.</value>
        public byte[] IDFNodeData {get;set;}


        public void AddAnnexedData(IAcfElement element, object data)
        {
        }

        /// <summary>
        /// Returns an empty sequence, unlike the explicit interface version, which throws when
        /// called through an IAcfEnvelope reference.
        /// </summary>
        public IEnumerable<object> GetAnnexedData(IAcfElement element)
        {
            return Enumerable.Empty<object>();
        }

        public IEnumerable<IAcfElement> GetRootElements(IAcfSymbolicElementTable symbolTable)
        {
            return Enumerable.Empty<IAcfElement>();
        }

        public IEnumerable<IAcfElement> GetRootElements()
        {
            return Enumerable.Empty<IAcfElement>();
        }

        public Guid Schema
        {
            get {
                // A new Guid each time, equal to the default Guid value.
                return new Guid();
            }
        }

        public void AddAnnexedData(IAcfElement element, IAcfAnnexedData data)
        {
        }

        public IAcfAnnexedData CreateAnnexedData(Guid serviceId)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Callers typed as IAcfEnvelope reach this method rather than the public overload above.
        /// </summary>
        IEnumerable<IAcfAnnexedData> IAcfEnvelope.GetAnnexedData(IAcfElement element)
        {
            throw new NotSupportedException();
        }

        #endregion

        /// <summary>
        /// The data is dropped, so GetElementData always returns an empty sequence.
        /// </summary>
        public void AddElementData(System.Xml.Linq.XElement data)
        {
        }

        public IEnumerable<System.Xml.Linq.XElement> GetElementData()
        {
            return Enumerable.Empty<System.Xml.Linq.XElement>();
        }
    }
}
