using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.DeviceManagement;

namespace ZalveLia.ObviFen.Control
{
    /// <summary>
    /// A configured instance of an I/O device type, with its direct variables, OEM parameter values
    /// and member device references.
    /// </summary>
    public interface IIsa5IODeviceInstance : IAcfDocumentedPart, IIsa5DirectVariableCollectionProvider, IIsa5OemParameterValueCollectionProvider, IIsa5ComplexInstanceListCollectionProvider, IIsa5OrderedElement
    {
        // Device Instance Informations


        IIsa5IODevice IODevice { get; set; }

        // Device Instance Index
        int Index { get; set; }

        // Is device a member of a complex device instance
        bool IsMemberDevice { get; }

        // For complex device : If IsMemeberDevice is false, this indicates
        // the number of channels that this complex device can contain.
        int NbOfChannels { get; set; }

        // For simple device : True if the device is virtual. For complex device instance member : mirror of the complex device instance member.
        bool Virtual { get; set; }

        // An alias for the device.
        string Alias { get; set; }

        /// <summary>
        /// Creates one value for each OEM parameter of the device type.
        /// </summary>
        void CreateAllOemParameters();

        [System.Obsolete("Redundant with the collection method.")]
        void RemoveAllOemParameters();

        /// <summary>
        /// The overloads number the variables by instance, by simple device index, or by complex
        /// device index and member order.
        /// </summary>
        void CreateAllDirectVariables();
        void CreateAllDirectVariables(int simpleDeviceIndex);
        void CreateAllDirectVariables(int complexDeviceIndex, int simpleDeviceOrder);
        void RemoveAllDirectVariables();

        /// <summary>
        /// For a complex device, creates the member device instances.
        /// </summary>
        void CreateAllSubIoDeviceInstances();

        /// <summary>
        /// Returns false when the index cannot be changed.
        /// </summary>
        bool ChangeDeviceIndex(int newIndex);

        /// <summary>
        /// Removes the channels from the start index onward, and returns false on failure.
        /// </summary>
        bool RemoveDeviceChannels(int startChannelIndex);

        /// <summary>
        /// Inserts the given count of channels at the start index, and returns false on failure.
        /// </summary>
        bool AddDeviceChannels(int startChannelIndex, int channelChannelNumbers);
    }
}
