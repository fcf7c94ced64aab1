using System;
using System.Linq;

using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationServiceInterface;

namespace TorvaZa.ConnectedComponentsWorkbench.InfoModelBase
{
    /// <summary>
    /// A CIP configurable is an object that supports reading and writing attributes.  It
    /// also is associated with a DCS configuration service proxy that is not serialized with
    /// the object.
    /// 
    /// Any object that implements this interface must also support the serializable custom
    /// attribute (System.SerializableAttribute).
    /// </summary>
    public interface ICIPConfigObject : IConfigObject, ICIPObject
    {
        /// <summary>
        /// Invoked on the object right before it is serialized to disk.  This is useful for
        /// converting internal data into a user-defined or UI type for easier serialization.
        /// 
        /// Objects that are serialized using the XmlSerializer SHOULD implement this method
        /// and the PostXmlDeserialization method.
        /// </summary>
        void PreXmlSerialization();

        /// <summary>
        /// Invoked on the object right after it is deserialized from file.  This is useful for
        /// converting user-defined or UI types into internal data types.
        /// 
        /// Objects that are serialized using the XmlSerializer SHOULD implement this method
        /// and the PreXmlSerialization method.
        /// </summary>
        void PostXmlDeserialization();

        /// <summary>
        /// Before data is downloaded or compared, this method is invoked.  It allows
        /// API 2.0 objects to convert UI quantities into device quantities.
        /// </summary>
        void PreDownload();
    }
}
