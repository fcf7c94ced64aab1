using System;
using System.Globalization;
using System.IO;
using LORLEVEX.Utilities.Logging;
using SR = System.Runtime;

namespace LORLEVEX.Utilities.Message
{
    /// <summary>
    /// Represents a generic Dpi message that encapsulates of a single service invokation to a single CIA on a node at a 
    /// given path
    /// </summary>
    /// <remarks>
    /// DPI Messages live for one service:CIA invokation only and must be completed during a single transaction
    /// </remarks>
    [SR::InteropServices.Guid("aede0de9-9b90-4583-9b60-7713d6307192")]
    public class DpiMessage : OnlineMessage
    {
        /// <summary>
        /// Gets or sets the byte path that describes how the message gets to its destination device node
        /// <remarks>Make sure your message path includes the header for addressing the message ot the DPI network, 
        /// or consider using a DpiNetworkMessage instead
        /// </remarks>
        /// </summary>
        /// <seealso cref="DpiNetworkMessage"/>
        public byte[] Path { get; set; }

        /// <summary>
        /// Gets or sets the code that indicates which type of service to call within the CIA that is specified in the rest of message
        /// </summary>
        public DpiService ServiceType { get; set; }

        /// <summary>
        /// Gets or sets the code that identifies the class part of the Class-Instance-Attribute address of the data 
        /// that is being addressed/accessed within a device
        /// </summary>
        public byte ClassNumber { get; set; }

        /// <summary>
        /// Gets or sets the code that identifies the instance part of the Class-Instance-Attribute address of the data that is 
        /// being addressed/accessed within a device
        /// </summary>
        public ushort InstanceNumber { get; set; }

        /// <summary>
        /// Gets or sets the code that identifies the attribute part of the Class-Instance-Attribute address of the data that 
        /// is being addressed/accessed within a specified class and instance within a device
        /// </summary>
        public byte AttributeNumber { get; set; }

        /// <summary>
        /// Gets or sets codified service parameters to pass to the specified class-instance-attribute for the specified 
        /// service.  This should not include any of the DPI header elements or request ids because those are handled by 
        /// different subsystems within forwarding the message to a device.
        /// </summary>
        public byte[] ServiceData { get; set; }

        
        /// <summary>
        /// This method tells the logging system to write this message to a text log for being output.
        /// </summary>
        /// <param name="writer">the destinations for writing the logging data to</param>
        protected internal override void WriteLoggingMessage(TextWriter writer)
        {
            // The base class writes first, so the DPI details appear after the common message
            // fields.
            base.WriteLoggingMessage(writer);

            writer.WriteLine();
            // A null Path causes ToByteString to be called with a null target here, and also in
            // ToString.
            writer.Write(string.Format(CultureInfo.InvariantCulture, "{0} @ {1}", ServiceType, Path.ToByteString()));
            writer.WriteLine();
            writer.Write(string.Format(CultureInfo.InvariantCulture, "CIA={0}.{1}.{2}; sent: ", ClassNumber, InstanceNumber, AttributeNumber));
            // An empty ServiceData is logged the same way as a null one.
            if (ServiceData == null || ServiceData.Length == 0) { writer.Write("No Data"); }
            else { writer.Write(ServiceData.ToByteString()); }
        }

        /// <summary>
        /// This method gets the string that represents this message.
        /// </summary>
        /// <returns>the string that represents this message</returns>
        /// <remarks>
        /// Explicit Messages (online interface) are of the following form:
        /// Path (a byte array that is typically for the port from the device interface hardware to the device connected
        /// to that port or the route from the hardware interface to a given device on the network that travels through
        /// multiple network nodes)
        /// ServiceType (an enumerated value specifying the type of service is being called)
        /// ClassID (2 bytes), InstanceID (2 bytes), and AttributeID (1 byte)
        /// Some number of bytes of arbitrary service data specified by the service that was last specified
        /// </remarks>
        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "DPI: {0} :: {1}.{2}.{3}", Path.ToByteString(), ClassNumber, InstanceNumber, AttributeNumber);
        }

        /// <summary>
        /// If this object is a DPI Message, then this method tells whether or not this object is equal
        /// to the value passed in.
        /// </summary>
        /// <param name="obj"> the parameter must be null or be a <see cref="DpiMessage"/> </param>
        /// <returns>returns a value stating if this message is equal to the value passed in or not</returns>
        public override bool Equals(object obj)
        {
#pragma warning disable IDE0019 // Use pattern matching
            DpiMessage dpi = obj as DpiMessage;
#pragma warning restore IDE0019 // Use pattern matching
            // This returns false when obj is null or is not a DpiMessage, because the as cast
            // yields null in both cases.
            if (dpi.RefEquals((DpiMessage)null)) { return false; }
            // The non-short-circuit & evaluates every comparison; Path and ServiceData are
            // compared element by element instead of by reference.
            return (Path.SequenceEqual2(dpi.Path) & Priority == dpi.Priority
                & ServiceType == dpi.ServiceType & ClassNumber == dpi.ClassNumber & InstanceNumber == dpi.InstanceNumber
                & AttributeNumber == dpi.AttributeNumber & ServiceData.SequenceEqual2(dpi.ServiceData) & Timeout == dpi.Timeout);
        }

        /// <summary>
        /// This method gets a hash value for this DPI message so that it can be used in structures that compare
        /// hash codes for objects.  The hash code is the same for two objects of the same value.
        /// </summary>
        /// <returns>the hash value for object</returns>
        public override int GetHashCode()
        {
            // The hash uses the same fields as Equals, including sequence hashes of the arrays, so
            // messages that compare equal also hash equal.
            return IntHashAlgorithm.GetHashCode(AttributeNumber, ClassNumber, InstanceNumber,
                IntHashAlgorithm.GetSequenceHash(Path), Priority,
                IntHashAlgorithm.GetSequenceHash(ServiceData), ServiceType, Timeout);
        }
    }
}
